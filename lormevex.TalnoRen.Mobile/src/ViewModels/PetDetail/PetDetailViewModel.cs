/*
 * Backs the pet detail screen. InitializeViewModel stores the pet, decides whether its coverage
 * has ended, fetches the pet's claim summaries and maps them into claims tagged with pet details,
 * and keeps only dated pre-existing conditions. It must run before any command that reads Pet or
 * ClaimsForPet. Each button command is built lazily and guards against repeated taps with a flag
 * that is cleared while its handler runs and restored afterwards. That flag is either a private
 * one or the base class's shared CanExecuteCommands. Handlers show a busy indicator through
 * SetBusy and clear IsBusy when done.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.ViewModels.Web;
using Microsoft.AppCenter.Analytics;
using System.Linq;
using Xamarin.Forms;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using Xamarin.Essentials;
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Extensions;
using AutoMapper;
using lormevex.TalnoRen.Domain.Helpers;
using System.Threading.Tasks;
using CommonServiceLocator;

namespace lormevex.TalnoRen.Mobile.ViewModels.PetDetail
{
    /// <summary>
    /// Pet detail view model.
    /// </summary>
    public class PetDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Supplies the pet's claim summaries during InitializeViewModel.
        /// </summary>
        readonly ClaimsManager _claimsManager;
        /// <summary>
        /// Read for the stored policy-cancelled flag, which can mark coverage as ended.
        /// </summary>
        readonly ISecuredStorage _securedStorage;

        ICommand _startMyClaimBtnCmd;
		ICommand _viewAllClaimsBtnCmd;
		ICommand _changeCoverageBtnCmd;
		ICommand _downloadClaimFormBtnCmd;
		/// <summary>
		/// These start true, so the commands that read them are enabled until a handler first runs.
		/// </summary>
		bool _startMyClaimBtnCmdCanExecute = true;
		bool _viewAllClaimsBtnCmdCanExecute = true;
		bool _changeCoverageBtnCmdCanExecute = true;
		bool _downloadClaimFormBtnCmdCanExecute = true;
        bool _petCoverageEnded;
        ICommand _learnMoreCmd;

        #region Constructors

        public PetDetailViewModel(ClaimsManager claimsManager, ISecuredStorage securedStorage)
        {
            // Starts as an empty list so bindings see no conditions until InitializeViewModel
            // replaces it.
            PreExistingConditionsViewModels = new List<PreExistingConditionsViewModel>();
            _claimsManager = claimsManager;
            _securedStorage = securedStorage;
        }

        #endregion

        #region Public Methods

        public async Task InitializeViewModel(MyPet pet)
        {			
			Pet = pet;

            // Coverage counts as ended when an end date is present and is not DateTime's default,
            // or when secure storage records a cancellation. For example, a null end date with no
            // stored cancellation leaves the flag false. This code only ever sets the flag to true
            // and never resets it.
            if ((pet.PolicyEndDate.HasValue && pet.PolicyEndDate.Value != default) || _securedStorage.GetPolicyCanceled())
            {
                PetCoverageEnded = true;
            }

            // Each summary is mapped to a Claim and stamped with the pet's name and image.
            // ArchivedPet is set when the pet is inactive.
            var claims = await _claimsManager.GetClaimSummary(new GetListOfClaimsModel { PetId = pet.Id });
            var claimsList = new List<Claim>();
            foreach (var claim in claims)
            {
                var mapping = claim.MapClaimSummaryDtoToClaim();
                mapping.PetName = pet.Name;
                mapping.PetImageSource = pet.ImageResource;
                mapping.ArchivedPet = !pet.IsActive;

                claimsList.Add(mapping);
            }

            // Conditions without a FirstNoted date are dropped because the view model needs a
            // non-null date. Two conditions where one lacks a date yield one entry.
            PreExistingConditionsViewModels = pet.PreExistingConditions
                .Where(a => a.FirstNoted.HasValue)
                .Select(a => new PreExistingConditionsViewModel
                {
                    FirstNoted = a.FirstNoted.Value,
                    Condition = a.Condition,
                    Status = a.Status
                })
                .ToList();

            // The claims item receives the mapped claims, the pet's name, active state and image,
            // and this instance.
            ClaimsForPet = new ClaimsforPetItem();
            ClaimsForPet.InitializeViewModel(claimsList, pet.Name, pet.IsActive, pet.ImageResource, this);
        }

        #endregion

        #region Properties

        public MyPet Pet { get; set; }

        public bool PetCoverageEnded
        {
            get => _petCoverageEnded;
            set => Set(() => PetCoverageEnded, ref _petCoverageEnded, value);
        }

        public ClaimsforPetItem ClaimsForPet { get; set; }

        public List<PreExistingConditionsViewModel> PreExistingConditionsViewModels { get; private set; }
        #endregion

        public void LoadMyPet()
        {
        }

		public ICommand StartMyClaimBtnCmd
		{
			get
			{
				// Created on first access and reused after that. The second argument supplies the
				// command's enabled check.
				if (_startMyClaimBtnCmd == null)
				{
                    _startMyClaimBtnCmd = new Command(HandleStartMyClaimBtnCmd, StartMyClaimBtnCmdCanExecute);
				}
				return _startMyClaimBtnCmd;
			}
		}

		private bool StartMyClaimBtnCmdCanExecute(object arg)
		{
			return _startMyClaimBtnCmdCanExecute;
		}

		private async void HandleStartMyClaimBtnCmd(object obj)
		{
			// Disables the command while navigation to the claim submission page is awaited, then
			// enables it again.
			_startMyClaimBtnCmdCanExecute = false;

			await NavService.NavigateAsync<SubmitAClaimPage>(true);

			_startMyClaimBtnCmdCanExecute = true;
		}



		public ICommand ViewAllClaimsBtnCmd
		{
			get
			{
				if (_viewAllClaimsBtnCmd == null)
				{
					_viewAllClaimsBtnCmd = new Command(HandleViewAllClaimsBtnCmd, ViewAllClaimsBtnCmdCanExecute);
				}
				return _viewAllClaimsBtnCmd;
			}
		}

		private bool ViewAllClaimsBtnCmdCanExecute(object arg)
		{
			// Reads the base class's shared flag, which HandleLearnMoreCmd also clears, so either
			// handler running disables this command.
			return CanExecuteCommands;
		}

		async void HandleViewAllClaimsBtnCmd(object obj)
		{
			CanExecuteCommands = false;
			SetBusy(Strings.Loading);

			// Mapping and page setup run off the UI thread, and navigation is queued onto the main
			// thread. The queued call is not awaited, so busy state clears once the queue call
			// returns rather than when navigation finishes.
			await Task.Run(() =>
			{
				var vm = Mapper.Map<ClaimsforPetItem, ClaimsforPetViewModel>(ClaimsForPet);

                //Since ClaimsforPetItem and ClaimsforPetViewModel are the same, we need to set this property to avoid an infinite recursive loop in automapper request.
                vm.ClaimsPetItem.ParentContext = vm;
                vm.InitializeViewModel();
				// The page is resolved from the service locator and bound to the mapped view model
				// before navigation.
				var page = ServiceLocator.Current.GetInstance<ClaimsforPetPage>();
                page.BindingContext = vm;

                MainThread.BeginInvokeOnMainThread(async () =>
					await NavService.NavigateAsync(page, vm, true));
			});

			IsBusy = false;
			CanExecuteCommands = true;

		}


		public ICommand ChangeCoverageBtnCmd
		{
			get
			{
				if (_changeCoverageBtnCmd == null)
				{
					_changeCoverageBtnCmd = new Command(HandleChangeCoverageBtnCmd, ChangeCoverageBtnCmdCanExecute);
				}
				return _changeCoverageBtnCmd;
			}
		}

		private bool ChangeCoverageBtnCmdCanExecute(object arg)
		{
            return _changeCoverageBtnCmdCanExecute;
		}

		private async void HandleChangeCoverageBtnCmd(object obj)
		{
            _changeCoverageBtnCmdCanExecute = false;
			SetBusy(Strings.Loading);

            // Failures from the change-coverage flow are logged and shown as a generic error
            // alert. Because the exception is caught, the flag and busy state below are restored
            // on both paths.
            try
            {
                await Task.Run(async () =>
                {
                    await ChangeCoverageService.EnterChangeCoverage(new EnterChangeCoverageRequest { PetId = Pet.Id, EntryPoint = ChangeCoverageEntryPoint.PetDetails }, false);
                });
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(PetDetailViewModel), nameof(HandleChangeCoverageBtnCmd));

                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error);
            }

			_changeCoverageBtnCmdCanExecute = true;
			IsBusy = false;
		}

        public ICommand LearnMoreCmd
        {
            get
            {
                if (_learnMoreCmd == null)
                {
                    // Built without an enabled check, so this command itself is never disabled.
                    _learnMoreCmd = new Command(HandleLearnMoreCmd);
                }
                return _learnMoreCmd;
            }
        }

        private async void HandleLearnMoreCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            // A new web view model is resolved and marked busy so the page opens in a loading
            // state. It is then pointed at a fixed address and given the learn-more title.
            var viewModel = ServiceLocator.Current.GetInstance<WebViewViewModel>();
            viewModel.SetBusy(Strings.Loading);
            viewModel.Uri = "https://www.insurer.example/coverage/plan/waiting-period";
            viewModel.PageTitle = Strings.LearnMore;
            await NavService.NavigateAsync<Pages.Web.WebViewPage, WebViewViewModel>(viewModel, true);

            CanExecuteCommands = true;
            IsBusy = false;
        }
    }
}
