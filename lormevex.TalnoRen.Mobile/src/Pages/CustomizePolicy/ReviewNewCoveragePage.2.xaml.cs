/*
 * Shows the review of new coverage and hooks its pull-to-refresh gesture to the view model's
 * refresh command and completion.
 */
using lormevex.TalnoRen.Mobile.Controls;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.CustomizePolicy
{
    public partial class ReviewNewCoveragePage : ContentPage
    {
        public ReviewNewCoveragePage(ReviewCoverageViewModel model)
        {
            InitializeComponent();

            // If the root content is any other kind of control, neither hook is set.
            if (Content is PullToRefreshLayout pullToRefreshContent)
            {
                pullToRefreshContent.PullCommand = model.Refresh;
                pullToRefreshContent.TaskCompletion = model.Completion;
            }
        }
    }
}
