/*
 * Builds the claims overview screen: the claims passed in are grouped per pet into
 * ClaimsforPetItem entries, then split into an active list and an archived list for binding.
 * InitializeViewModel stores the claims, then loads pet pictures and pet summaries from
 * ClaimsManager. The grouped data is built lazily on the first read of either pet list and then
 * cached, so it reflects only what had loaded by then. The archived-pets command opens a second
 * instance of this view model on ClaimsOverviewPage. That instance's main list is this instance's
 * archived list, and its archived list is empty, which hides its archived button.
 */
using AutoMapper;
using CommonServiceLocator;
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using GalaSoft.MvvmLight;
using Plugin.Media;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus
{
    public class ClaimsOverviewViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts with an empty claims list and the overview title; the button flag set here is
        /// recomputed whenever it is read.
        /// </summary>
        public ClaimsOverviewViewModel()
        {
            IsArchivedPetsButtonVisible = true;
            ViewTitle =  Strings.ClaimsOverview;
            ClaimsList = new System.Collections.ObjectModel.ObservableCollection<Claim>();
        }

        /// <summary>
        /// Runs synchronously up to the first await, so ClaimsList is in place when the caller
        /// continues, while PetPictures and ClaimsPets arrive later, one after the other.
        /// </summary>
        public async void InitializeViewModel(System.Collections.ObjectModel.ObservableCollection<Claim> claimsList)
        {
            ClaimsList = claimsList;
          
            PetPictures = await this.ClaimsManager.GetPetPictures();
            ClaimsPets = await this.ClaimsManager.GetClaimsPets();        }

        ClaimsManager _claimsManager = null;
        /// <summary>
        /// Resolved from the service locator on first use and kept for later calls.
        /// </summary>
        private ClaimsManager ClaimsManager
        {
            get
            {
                if (_claimsManager == null)
                {
                    _claimsManager = ServiceLocator.Current.GetInstance<ClaimsManager>();
                }
                return _claimsManager;
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem> _claimForPetItemData;
        /// <summary>
        /// Built by GetClaimsforPets on the first read of either pet list and never rebuilt, so a
        /// read that happens before ClaimsPets has loaded caches an empty collection.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem> ClaimForPetItemData
        {
            get
            {
                if (_claimForPetItemData == null)
                {
                    _claimForPetItemData = GetClaimsforPets();
                }
                return _claimForPetItemData;
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<Claim> ClaimsList { get; set; }
        private System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem> _ClaimsforPetList;

        public System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem> ClaimsforPetList
        {
            get
            {
                if (_ClaimsforPetList == null)
                {
                    // Assigned through the setter so that the first lazy computation also raises a
                    // change notification; keeps pets whose ArchivedPet is false.
                    ClaimsforPetList = new System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem>(ClaimForPetItemData.Where(c => c.ArchivedPet == false).ToList());
                }
                return _ClaimsforPetList;
            }

            set
            {
                _ClaimsforPetList = value;
                RaisePropertyChanged(nameof(ClaimsforPetList));
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem> _ClaimsforArchivedPetList;

        public System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem> ClaimsforArchivedPetList
        {
            get
            {
                if (_ClaimsforArchivedPetList == null)
                {
                    // Same lazy pattern as ClaimsforPetList, keeping only pets whose ArchivedPet
                    // is true.
                    ClaimsforArchivedPetList = new System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem>(ClaimForPetItemData.Where(c => c.ArchivedPet == true).ToList());
                }
                return _ClaimsforArchivedPetList;
            }

            set
            {
                _ClaimsforArchivedPetList = value;

                RaisePropertyChanged(nameof(ClaimsforArchivedPetList));
            }
        }

        private bool _showArchivedPets;

        public bool ShowArchivedPets
        {
            get
            {
                return _showArchivedPets;
            }
            set
            {
                _showArchivedPets = value;
                RaisePropertyChanged(nameof(ShowArchivedPets));
                // True swaps the main list for the archived list and hides the archived button;
                // false restores the title and button but leaves ClaimsforPetList holding whatever
                // it was last set to.
                if (value == true)
                {
                    IsArchivedPetsButtonVisible = false;
                    ViewTitle = "Previously Insured Pets";
                    ClaimsforPetList = ClaimsforArchivedPetList;
                }
                else
                {
                    ViewTitle = Strings.ClaimsOverview;
                    IsArchivedPetsButtonVisible = true;
                }
            }
        }

        private string _viewTitle;
        public string ViewTitle
        {
            get
            {
                return _viewTitle;
            }
            set
            {
                _viewTitle = value;
                RaisePropertyChanged(nameof(ViewTitle));
            }
        }

        public string ArchivedPetsText
        {
            get
            {
                // Example: two archived pets give "2 Pets", one gives "1 Pet", none gives an empty
                // string.
                if (ClaimsforArchivedPetList != null && ClaimsforArchivedPetList.Count > 0)
                {
                    if (ClaimsforArchivedPetList.Count == 1)
                    {
                        return $"{ClaimsforArchivedPetList.Count} {"Pet"}";

                    }
                    else
                    {
                        return $"{ClaimsforArchivedPetList.Count} {"Pets"}";

                    }
                }
                return "";
            }
        }

        private bool _IsArchivedPetsButtonVisible;
        public bool IsArchivedPetsButtonVisible
        {
            get
            {
                // Each read derives the value from the archived list, true only when that list has
                // entries, and replaces whatever the setter stored; reading it also triggers the
                // lazy pet grouping.
                _IsArchivedPetsButtonVisible = ClaimsforArchivedPetList.Count == 0 ? false : true;
                return _IsArchivedPetsButtonVisible;
            }
            set
            {
                _IsArchivedPetsButtonVisible = value;
                RaisePropertyChanged(nameof(IsArchivedPetsButtonVisible));
            }
        }

        public int ArchivedCount { get; set; }

        private ICommand _viewArchivedPetsCommand;

        public ICommand ViewArchivedPetsCommand
        {
            get
            {
                if (_viewArchivedPetsCommand == null)
                {
                    _viewArchivedPetsCommand = new Command(HandleButtonArchivedPetsCommand, ButtonArchivedPetsCommandCanExecute);
                }
                return _viewArchivedPetsCommand;
            }
        }

        /// <summary>
        /// Opens a new instance of this view model for the archived pets and clears the busy state
        /// once navigation completes.
        /// </summary>
        private async void HandleButtonArchivedPetsCommand(object obj)
        {
            SetBusy(Strings.Loading);
            CanExecuteCommands = false;
            var viewModel = ServiceLocator.Current.GetInstance<ClaimsOverviewViewModel>();


            // Not awaited; the new instance's own picture and pet loads continue in the background
            // while its lists are set directly below.
            viewModel.InitializeViewModel(ClaimsList);
            viewModel.IsArchivedPetsButtonVisible = false;
            viewModel.ViewTitle = Strings.ClaimsForArchivedPets;
            // Hands this instance's archived pets over as the new page's main list; giving it an
            // empty archived list makes its button getter return false and its ArchivedPetsText
            // empty.
            viewModel.ClaimsforPetList = ClaimsforArchivedPetList;
            viewModel.ClaimsforArchivedPetList = new System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem>();
            await NavService.NavigateAsync<ClaimsOverviewPage, ClaimsOverviewViewModel>(viewModel, true);

            IsBusy = false;
            CanExecuteCommands = true;
        }

        private bool _buttonArchivedPetsCommandCanExecute = true;
        private bool ButtonArchivedPetsCommandCanExecute(object arg)
        {
            return _buttonArchivedPetsCommandCanExecute;
        }
        private List<PetDetails> _petPictures;
        public List<PetDetails> PetPictures
        {
            get
            {
                return _petPictures;
            }
            set
            {
                _petPictures = value;
                RaisePropertyChanged(nameof(PetPictures));
            }
        }
        private List<PetSummaryDto> _claimsPets;
        public List<PetSummaryDto> ClaimsPets
        {
            get
            {
                return _claimsPets;
            }
            set
            {
                _claimsPets = value;
                RaisePropertyChanged(nameof(ClaimsPets));
            }
        }
        /// <summary>
        /// Produces one item per pet in ClaimsPets, each holding the claims in ClaimsList whose
        /// PetId equals that pet's id.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem> GetClaimsforPets()
        {
            System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem> petList = new System.Collections.ObjectModel.ObservableCollection<ClaimsforPetItem>();
            var claimsList = ClaimsList;
            var claimsPets = ClaimsPets;
            var petPictures = PetPictures;
            // Lists no pets if ClaimsPets has not loaded yet; one failing pet is logged and skipped
            // without stopping the rest.
            foreach (var pet in claimsPets ?? new List<PetSummaryDto>())
            {
                try
                {
                    List<Claim> filteredClaims = claimsList.Where(c => string.Equals(pet.PetId, c.PetId)).ToList();
                     // SingleOrDefault throws if two pictures share the pet's id; the catch below
                     // then logs it and leaves that pet out.
                     var currentPictureFile = petPictures?.SingleOrDefault(i => i.petId == pet.PetId);
                    ClaimsforPetItem claimsForPet = new ClaimsforPetItem();
                    ImageSource imageSource;
                    // Image precedence: the first matching claim's image, then the stored base64
                    // picture, then a default chosen by species.
                    if(filteredClaims.Any())
                    {
                        imageSource = filteredClaims.First().PetImageSource;

                    }
                    else  if (currentPictureFile != null && currentPictureFile.petImageBase64 != null)
                    {
                        // Decoded once here; each call of the stream factory below wraps the same
                        // bytes in a fresh MemoryStream, so the image can be loaded more than
                        // once.
                        byte[] imageBytes = Convert.FromBase64String(petPictures.Where(a => a.petId == pet.PetId).Select(a => a.petImageBase64).SingleOrDefault());
                        imageSource = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                    }
                    else
                    {
                        imageSource = this.ClaimsManager.GetDefaultPetImage(pet.Species);

                    }
                    // Passes this view model as the parent so the item's commands can drive this
                    // page's busy state.
                    claimsForPet.InitializeViewModel(filteredClaims, pet.Name, pet.IsActive, imageSource, this);

                    petList.Add(claimsForPet);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, GetType().Name, nameof(GetClaimsforPets));
                }
            }
          
            return petList;
        }
    }
}
