/*
 * Refreshes the claim-upload page from the current member each time it appears. The member detail
 * and student view models are reloaded, the student section is shown or hidden by member type,
 * and, for members with both broker flags, a broker section is shown with a one-time explanatory
 * alert. The page view model is refreshed last.
 */
using System;
using Acr.UserDialogs;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models.SmartCode;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Models;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim.SubmitClaimUploadHelper;
using lormevex.TalnoRen.Mobile.Resx;
using lormevex.TalnoRen.Service;
using lormevex.TalnoRen.Service.Member;
using lormevex.TalnoRen.Service.Session;
using lormeVex.Portal.Common.ExtensionMethods;
using PCLStorage;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    /// <summary>
    /// SubmitUploadPage.xaml
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitUploadPage : CustomContentPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
            MemberViewModel member = ServiceLocator.GetInstance<IMemberService>().GetCurrentMember();
            // With no current member the method returns before any refresh, so sections keep their
            // earlier state.
            if (member == null)
            {
                return;
            }

            memberDetailViewModel = ServiceLocator.GetInstance<MemberDetailViewModel>();
            memberDetailViewModel.RefreshModels();
            SetStudentViewModels();

            // Only employees lose the student section; every other member type shows it.
            if (member.Type == MemberType.Employee)
            {
                HideStudentSection();
            }
            else
            {
                ShowStudentSection();
            }

            mustBeStudentLabel.TextColor = Color.Black;

            // Both flags must be true; otherwise the broker frame's visibility is left unchanged
            // here.
            if (member.HasBrokerFusionAccount && member.HasBrokerDocumentAccess)
            {
                brokerFrame.Title = AppResources.SubmitClaimSubTitleWhoWillProcess;
                brokerFrame.IsVisible = true;

                var webUserService = ServiceLocator.GetInstance<IWebUserService>();
                // The alert appears once per web user, because the flag is updated right after
                // showing it.
                if (webUserService.GetWebUser() != null && webUserService.GetWebUser().HasFirstTimeSubmitClaimDocView == false)
                {
                    UserDialogs.Instance.AlertAsync(AppResources.SubmitClaimSubTitleWhoWillProcessMessage);
                    webUserService.UpdateHasFirstTimeSubmitClaimDocView();
                }

                // Prefers the member's broker user name, else the group broker's name, else null.
                brokerNameEntry.Text = member.BrokerUserName ?? member.GroupBroker?.Name;
            }

            vm.RefreshViewModel();
        }

        /// <summary>
        /// Lets an event handler rerun the same refresh that page appearance performs.
        /// </summary>
        public void OnThisPageAppearing(object sender, EventArgs e)
        {
            OnAppearing();
        }
    }
}
