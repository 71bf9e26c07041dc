/*
 * Keeps the claim-details page's vet selector text in step with a SubmitDetailsViewModel. When
 * BindingContext becomes such a view model, the page moves its PropertyChanged subscription onto
 * it. Changes to CurrentProcessingState then copy a clinic name into VetSelector. A text-change
 * handler hands edits back to the view model to show or hide the clinic list.
 */
using System;
using System.ComponentModel;
using lormevex.TalnoRen.Domain.Entities.Api;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Resources.Services;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Mobile.Pages.ChangeEmailPasswordNickname;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitDetailsPage : KeyboardResizingAwareContentPage
    {
        private SubmitDetailsViewModel _submitDetailsViewModel;
        private readonly ILoggingService _logger;

        public SubmitDetailsPage()
        {
            InitializeComponent();

            BindingContextChanged += SubmitDetailsPage_BindingContextChanged;
        }

        /// <summary>
        /// Detaches from the previous view model before attaching to a new one, so only one
        /// instance drives the page. Rebinding the same instance is ignored, which keeps the
        /// handler from being attached twice. A context of any other type, including null, leaves
        /// the current subscription as it is.
        /// </summary>
        private void SubmitDetailsPage_BindingContextChanged(object sender, EventArgs e)
        {
            if (BindingContext is SubmitDetailsViewModel vm)
            {
                if (vm != _submitDetailsViewModel)
                {
                    if (_submitDetailsViewModel != null)
                    {
                        _submitDetailsViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                    }

                    _submitDetailsViewModel = vm;
                    _submitDetailsViewModel.PropertyChanged += ViewModel_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Every property other than CurrentProcessingState is ignored. While existing pet info is
        /// being fetched, the selector shows the selected pet's clinic name if a pet is chosen. On
        /// completion it shows the selected clinic's business name.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is SubmitDetailsViewModel vm &&
                e.PropertyName is nameof(SubmitDetailsViewModel.CurrentProcessingState))
            {
                switch (vm.CurrentProcessingState)
                {
                    case SubmitDetailsViewModel.ProcessingState.FetchingExistingPetInfo:
                        {
                            if (_submitDetailsViewModel.SelectedPet != null)
                            {
                                VetSelector.InputViewText = _submitDetailsViewModel.SelectedPet.VetClinicName;
                            }
                            break;
                        }
                    case SubmitDetailsViewModel.ProcessingState.Completed:
                        {
                            try
                            {
                                // If SelectedVetClinic is null, this line throws. The catch passes
                                // the message to _logger when one is present, and the selector
                                // text keeps its previous value.
                                VetSelector.InputViewText = _submitDetailsViewModel.SelectedVetClinic.BusinessName;
                            }
                            catch(Exception ex)
                            {
                                _logger?.Log(this, nameof(ViewModel_PropertyChanged), $"Unable to select the clinic {_submitDetailsViewModel.SelectedVetClinic?.BusinessName}. {ex.Message}");
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Calls through the cached field, so a SubmitDetailsViewModel must already have been
        /// bound.
        /// </summary>
        private void SpawnSortedVetList(object sender, TextChangedEventArgs e)
        {
            _submitDetailsViewModel.ShowOrHideVeterinaryClinics();
        }
    }
}
