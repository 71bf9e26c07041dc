/*
 * Holds one review-status group of a pet's claims, with a header title and a visibility flag bound
 * by the claims page. Tapping a claim maps it to a ClaimStatusViewModel on a background thread and
 * navigates to the status page. Busy state is shown on ParentContext, which the creator sets to
 * the pet item's parent.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;

using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus
{
    public class ClaimsforStatusItem : BaseViewModel
    {
        private System.Collections.ObjectModel.ObservableCollection<Claim> _ClaimsList;
        private string _Status;
        private bool _IsTitleVisible;

        public System.Collections.ObjectModel.ObservableCollection<Claim> ClaimsList
        {
            get
            {
                return _ClaimsList;
            }

            set
            {
                _ClaimsList = value;
                RaisePropertyChanged(nameof(ClaimsList));
            }
        }

        public string Status
        {
            get
            {
                return _Status;
            }

            set
            {
                _Status = value;
                RaisePropertyChanged(nameof(Status));
            }
        }

        public bool IsTitleVisible
        {
            get
            {
                return _IsTitleVisible;
            }
            set
            {
                _IsTitleVisible = value;
                RaisePropertyChanged(nameof(IsTitleVisible));

            }
        }
        private ICommand _claimItemCommand;

        public ICommand ClaimItemCommand
        {
            get
            {
                if (_claimItemCommand == null)
                {
                    _claimItemCommand = new Command(HandleButtonClaimItemCommand, ButtonClaimItemCommandCanExecute);
                }
                return _claimItemCommand;
            }
        }
        public ClaimsforStatusItem()
        {



        }
        /// <summary>
        /// Expects the tapped Claim as the command parameter; ParentContext must be set or the
        /// first line throws.
        /// </summary>
        private async void HandleButtonClaimItemCommand(object obj)
        {
            ParentContext.IsBusy = true;
            ParentContext.IsBusyText = "Loading...";
            // Cleared during navigation and set again once NavigateAsync completes.
            this.CanExecuteCommands = false;

            var claimStatusViewModel = await Task.Run(() =>
            {
                // Null when the parameter is not a Claim.
                return Mapper.Map<Claim, ClaimStatusViewModel>(obj as Claim);
            });

            await NavService.NavigateAsync<ClaimStatusPage, ClaimStatusViewModel>(claimStatusViewModel, true);

            ParentContext.IsBusy = false;
            this.CanExecuteCommands = true;
        }
        private bool _buttonClaimItemCommandCanExecute = true;
        /// <summary>
        /// The backing flag starts true and this class never changes it.
        /// </summary>
        private bool ButtonClaimItemCommandCanExecute(object arg)
        {
            return _buttonClaimItemCommandCanExecute;
        }

        private BaseViewModel _parentContext;
        public BaseViewModel ParentContext
        {
            get
            {
                return _parentContext;
            }
            set
            {
                // Set raises the change notification only when the new parent differs from the
                // current one.
                Set(() => ParentContext, ref _parentContext, value);
            }
        }

    }
}
