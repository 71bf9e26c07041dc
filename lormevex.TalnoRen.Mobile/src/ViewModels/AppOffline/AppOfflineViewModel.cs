using lormevex.TalnoRen.Domain.Models;

namespace lormevex.TalnoRen.Mobile.ViewModels.AppOffline
{
    /// <summary>
    /// Shows the alert server's status while the app is offline: its headline and, for a scheduled
    /// downtime, when it is planned.
    /// </summary>
    public class AppOfflineViewModel : BaseViewModel
    {
        private string _headingText;
        private string _subheadingText;

        public string HeadingText
        {
            get => _headingText;
            set { Set(() => HeadingText, ref _headingText, value); }
        }

        public string SubheadingText
        {
            get => _subheadingText;
            set { Set(() => SubheadingText, ref _subheadingText, value); }
        }

        public void InitializeViewModel(AppServerStatus serverStatus)
        {
            HeadingText = serverStatus.StatusHeadline;
            SubheadingText = serverStatus.IsScheduled ? serverStatus.ScheduledDownTime : null;
        }
    }
}
