/*
 * Loads the change-coverage pet details for adding a pet, shows the renewal date, and on Next
 * builds the follow-up pet page from those same details. InitializeViewModel must finish before
 * Next is used, because the Next handler passes the stored response straight to the next view
 * model. The handler checks CanExecuteCommands and clears it while it runs, so a second tap during
 * that work does nothing.
 */
using System;
using System.Threading.Tasks;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages.NewPet;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using System.Windows.Input;
using CommonServiceLocator;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd
{
    public class NewPetAckViewModel : ChangeCoverageBaseViewModel
    {
        private ICommand _nextCommand;
        private GetChangeCoveragePetInformationResponse _data;
        private string _renewalDate;

        #region Commands
        public ICommand NextCommand
        {
            get
            {
                if (_nextCommand == null)
                    _nextCommand = new Command(HandleButtonNextCommand, ButtonNextCommandCanExecute);
                return _nextCommand;
            }
        }

        public async Task InitializeViewModel()
        {
            // The request is fixed: AddPet is set and PetIndex is 0, whatever pets the policy
            // already holds.
            var model = new GetChangeCoveragePetInformationRequest
            {
                AddPet = true,
                PetIndex = 0
            };
            var res = await ChangeCoverageManager.GetPetInformationPageDetails(model);
            // Kept for HandleButtonNextCommand, which passes it unchanged to
            // NewPetViewModel.InitializeViewModel.
            _data = res;
            // The "MM/dd/yy" pattern gives a zero-padded month and day and a two-digit year, so a
            // converted date on the ninth day of the third month shows as 03/09/ followed by the
            // year's last two digits.
            RenewalDate = res.RenewalDate.ConvertToZalrivioDateTime().ToString("MM/dd/yy");
        }

        public string RenewalDate
        {
            get
            {
                return _renewalDate;
            }
            set
            {
                Set(ref _renewalDate, value);
            }
        }

        async void HandleButtonNextCommand(object obj)
        {
            if (CanExecuteCommands)
            {
                // Cleared before any awaiting so that a repeated tap fails the check above until
                // the finally block restores it.
                CanExecuteCommands = false;
                SetBusy(Strings.Loading);
                try
                {
                // The view model and page are resolved and initialized off the UI thread; only the
                // finished page comes back for navigation.
                var res = await Task.Run(async () =>
                {
                    var model = ServiceLocator.Current.GetInstance<NewPetViewModel>();
                    var pg = ServiceLocator.Current.GetInstance<NewPetPage>();
                    await model.InitializeViewModel(data: _data);
                    // The page is bound to the already initialized view model before it is handed
                    // to navigation.
                    pg.BindingContext = model;
                    return pg;
                });
                await NavService.InsertAndGoBack(res);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, nameof(NewPetAckViewModel), nameof(HandleButtonNextCommand));
                }
                finally
                {
                // Runs after success and after a logged failure alike, so the busy indicator is
                // removed and the button works again either way.
                IsBusy = false;
                CanExecuteCommands = true;
                }
            }
        }

        private bool ButtonNextCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        #endregion Commands
    }
}
