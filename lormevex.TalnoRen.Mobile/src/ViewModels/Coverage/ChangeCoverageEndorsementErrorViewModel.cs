/*
 * View model for a coverage-change error screen. InitializeVieWModel fills in the title, two
 * message parts and the bill day, and each setter raises PropertyChanged so bound views refresh.
 * BackToHomeCmd pushes a new HomePage.
 */
using System;
using System.Windows.Input;
using lormevex.TalnoRen.Mobile.Pages;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    public class ChangeCoverageEndorsementErrorViewModel : BaseViewModel
    {
        string _errorMessagefp;
        string _errorMessagesp;
        string _errorTitle;
        string _billDay;

        /// <summary>
        /// Call this after construction. Each property is set separately, so bound views receive
        /// four separate change notifications.
        /// </summary>
        public void InitializeVieWModel(string title, string fpmessage, string spmessage, string billDay) {
            ErrorTitle = title;
            ErrorMessageFP = fpmessage;
            ErrorMessageSP = spmessage;
            BillDay = billDay;
        }

        public string ErrorMessageFP
        {
            get { return _errorMessagefp; }
            set { _errorMessagefp = value; RaisePropertyChanged(nameof(ErrorMessageFP)); }
        }
        public string ErrorMessageSP
        {
            get { return _errorMessagesp; }
            set { _errorMessagesp = value; RaisePropertyChanged(nameof(ErrorMessageSP)); }
        }
        public string ErrorTitle
        {
            get { return _errorTitle; }
            set { _errorTitle = value; RaisePropertyChanged(nameof(ErrorTitle)); }
        }
        public string BillDay
        {
            get { return _billDay; }
            set { _billDay = value; RaisePropertyChanged(nameof(BillDay)); }
        }

        ICommand _backToHomeCmd;
        /// <summary>
        /// The command is created lazily on first read and then cached, so every binding gets the
        /// same instance.
        /// </summary>
        public ICommand BackToHomeCmd => _backToHomeCmd ?? (_backToHomeCmd = new RelayCommand<object>(HandleBackToHomeCmd));

        async void HandleBackToHomeCmd(object obj)
        {
            // Resolves HomeViewModel through the service locator and pushes a new HomePage onto
            // the current main page's stack, rather than returning to an existing one.
            await Application.Current.MainPage.Navigation.PushAsync(new HomePage(CommonServiceLocator.ServiceLocator.Current.GetInstance<HomeViewModel>()));
        }
    }
}
