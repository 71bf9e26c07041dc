/*
 * Holds one pet's claims for the overview list: InitializeViewModel fills the full claim list, a
 * short preview, the counts, name, image and archived flag. One command opens a page with all the
 * pet's claims by mapping this item to a ClaimsforPetViewModel. Another opens the status page for
 * one tapped claim. Both show progress through ParentContext, which must be set before either
 * command runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus
{
    public class ClaimsforPetItem : BaseViewModel
    {
        private System.Collections.ObjectModel.ObservableCollection<Claim> _ClaimsList;
        private System.Collections.ObjectModel.ObservableCollection<Claim> _OverviewClaimsList;
        /// <summary>
        /// Precondition: claimsForPet is not null; an empty list gives empty collections and zero
        /// counts, and ArchivedPet is the inverse of petActive in both branches.
        /// </summary>
        public void InitializeViewModel(List<Claim> claimsForPet, string petName, bool petActive, ImageSource petImage, BaseViewModel parentContext)
        {




            if (claimsForPet.Count() == 0)
            {
                ClaimsList = new System.Collections.ObjectModel.ObservableCollection<Claim>();
                OverviewClaimsList = new System.Collections.ObjectModel.ObservableCollection<Claim>();
                ActiveClaimsCount = 0;
                CompletedClaimsCount = 0;
                PetName = petName;
                ArchivedPet = !petActive;
                ParentContext = parentContext;
                PetImageSource = petImage;
            }
            else
            {
                System.Collections.ObjectModel.ObservableCollection<Claim> data = new System.Collections.ObjectModel.ObservableCollection<Claim>(claimsForPet);
                ClaimsList = data;
                // Preview of up to three claims whose review status title is not "complete" in any
                // letter case; a claim with no status counts as not complete.
                OverviewClaimsList = new System.Collections.ObjectModel.ObservableCollection<Claim>(data.Where(o => !string.Equals(o?.ReviewStatus?.Title, "Complete".ToLower(), StringComparison.OrdinalIgnoreCase)).Take(3));
                // Example: five claims, four complete and one open, preview just the open one;
                // five claims that are all complete fall back to the first three.
                if (OverviewClaimsList.Count == 0)
                {
                    OverviewClaimsList = new System.Collections.ObjectModel.ObservableCollection<Claim>(data.Take(3));
                }

                // Claims with Active true count as active and those with Active false as
                // completed; IsClaimsVisible reads these two counts.
                ActiveClaimsCount = ClaimsList.Count(c => c.Active == true);
                CompletedClaimsCount = ClaimsList.Count(c => c.Active == false);
                PetName = petName;
                ArchivedPet = !petActive;
                PetImageSource = petImage;
                ParentContext = parentContext;
            }


        }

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

        public System.Collections.ObjectModel.ObservableCollection<Claim> OverviewClaimsList
        {
            get
            {
                return _OverviewClaimsList;
            }
            set
            {
                _OverviewClaimsList = value;
                RaisePropertyChanged(nameof(OverviewClaimsList));
            }
        }

        public string PetName { get; set; }
        public string PetImage { get; set; }
        public bool ArchivedPet { get; set; }
        public Xamarin.Forms.ImageSource PetImageSource { get; set; }
        public int ActiveClaimsCount { get; set; }
        public int CompletedClaimsCount { get; set; }
        /// <summary>
        /// Computed from the two counts; assignments are ignored.
        /// </summary>
        public bool IsClaimsVisible
        {
            get
            {
                return (ActiveClaimsCount > 0 || CompletedClaimsCount > 0);
            }
            set
            {
            }

        }

        public ICommand ViewAllClaimsCommand
        {
            get
            {
                // A new Command is created on each read of this property.
                return new Xamarin.Forms.Command(async () => await ViewAllClaimsClick(null));
            }
        }

        /// <summary>
        /// Mapping and initialisation run off the UI thread before navigating to the pet's full
        /// claims page.
        /// </summary>
        private async Task ViewAllClaimsClick(object obj)
        {
            ParentContext.IsBusy = true;
            ParentContext.IsBusyText = "Loading...";
            this.CanExecuteCommands = false;
            // Captured before the mapping step, which sets the mapped ClaimsPetItem's parent to
            // the new view model; clearing both this and ParentContext afterwards resets the
            // original parent even if that reassignment reached this item.
            var pContext = ParentContext;
            var claims = await Task.Run(() =>
            {
                var mergedItems = Mapper.Map<ClaimsforPetItem, ClaimsforPetViewModel>(this);
                // The new view model becomes the parent that its grouped status items will report
                // busy state to.
                mergedItems.ClaimsPetItem.ParentContext = mergedItems;
                mergedItems.InitializeViewModel();
                return mergedItems;
            });

            await NavService.NavigateAsync<ClaimsforPetPage, ClaimsforPetViewModel>(claims, true);
            ParentContext.IsBusy = false;
            pContext.IsBusy = false;
            this.CanExecuteCommands = true;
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
        /// <summary>
        /// Expects the command parameter to be a Claim; anything else is passed to the mapper as
        /// null.
        /// </summary>
        private async void HandleButtonClaimItemCommand(object obj)
        {
            ParentContext.IsBusy = true;
            ParentContext.IsBusyText = "Loading...";
            // Cleared for the duration of the navigation and restored afterwards;
            // ButtonClaimItemCommandCanExecute returns it.
            this._buttonClaimItemCommandCanExecute = false;


            var claimStatusViewModel = await Task.Run(() =>
            {
                return Mapper.Map<Claim, ClaimStatusViewModel>(obj as Claim);
            });

            await NavService.NavigateAsync<ClaimStatusPage, ClaimStatusViewModel>(claimStatusViewModel, true);

            ParentContext.IsBusy = false;
            this._buttonClaimItemCommandCanExecute = true;
        }
        private bool _buttonClaimItemCommandCanExecute = true;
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
                // MvvmLight's Set stores the value and raises a change notification only when it
                // differs from the current one.
                Set(() => ParentContext, ref _parentContext, value);
            }
        }
    }
}
