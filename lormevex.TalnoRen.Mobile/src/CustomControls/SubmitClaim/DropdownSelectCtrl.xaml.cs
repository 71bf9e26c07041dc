/*
 * A Xamarin.Forms diagnosis picker built on a StackLayout, with its state held in bindable
 * properties that pages bind to. Focusing the search entry sets DropdownVisible, and
 * OnPropertyChanged mirrors that onto the diagnosisDropdown view. Losing focus hides the dropdown
 * and clears the entry after a short wait. List taps and remove requests go to commands on the
 * BindingContext, which must be a SubmitSelectDiagnosisViewModel or the cast throws. Each change
 * to DropdownTextboxValue runs a static callback that builds a search request from PetId and the
 * new text.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Service.Managers;
using BraraRa.Models.Responses;
using BraraRa.Models.Requests;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DropdownSelectCtrl : StackLayout
    {
        /// <summary>
        /// One-way list of diagnoses for the pet, null until a binding or caller sets it.
        /// </summary>
        public static readonly BindableProperty PetDiagnosisDataProperty = BindableProperty.Create("PetDiagnosisData", typeof(List<DiagnosisList>), typeof(DropdownSelectCtrl), null, BindingMode.OneWay, null, null, null);
        /// <summary>
        /// Has no change callback, so OnPropertyChanged is what keeps the dropdown view in step
        /// with this value.
        /// </summary>
        public static BindableProperty DropdownVisibleProperty = BindableProperty.Create(nameof(DropdownVisible), typeof(bool), typeof(DropdownSelectCtrl), false, BindingMode.TwoWay, propertyChanged: null);
        /// <summary>
        /// Two-way, and every new value runs DiagnosisTextbox_TextChanged, including values pushed
        /// from the view model.
        /// </summary>
        public static BindableProperty DropdownTextboxValueProperty = BindableProperty.Create(nameof(DropdownTextboxValue), typeof(string), typeof(DropdownSelectCtrl), "", BindingMode.TwoWay, propertyChanged: DiagnosisTextbox_TextChanged);
        
        public static BindableProperty AdditionalDetailsValueProperty = BindableProperty.Create(nameof(AdditionalDetailsValue), typeof(string), typeof(DropdownSelectCtrl), "", BindingMode.TwoWay, propertyChanged: null);

        public static BindableProperty PetIdProperty = BindableProperty.Create(nameof(PetId), typeof(Guid), typeof(DropdownSelectCtrl), Guid.Empty, BindingMode.OneWay, null, null, null);
        
        public static BindableProperty DiagnosisSearchResultsProperty = BindableProperty.Create(nameof(DiagnosisSearchResults), typeof(DiagnosisData), typeof(DropdownSelectCtrl), null, BindingMode.TwoWay, null, null, null);
        private readonly DiagnosisManager _diagnosisManager;

        /// <summary>
        /// DropdownVisible is still at its default of false here, so the dropdown starts hidden.
        /// </summary>
        public DropdownSelectCtrl()
        {
            InitializeComponent();
            diagnosisDropdown.IsVisible = DropdownVisible;
        }

        public event EventHandler DiagnosisListViewItemSelected;

        protected virtual void OnDiagnosisListViewItemSelected(EventArgs e)
        {
            DiagnosisListViewItemSelected?.Invoke(this, e);
        }

        /// <summary>
        /// The tapped sender is handed as-is to the view model's AddSelectedDiagnosis command, and
        /// the entry is then unfocused, which also hides the dropdown through
        /// DiagnosisTextbox_Unfocused.
        /// </summary>
        void DiagnosisListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ViewModels.SubmitClaim.SubmitSelectDiagnosisViewModel)BindingContext).AddSelectedDiagnosis.Execute(sender);
            DiagnosisSearchEntry.Unfocus();
        }

        public List<DiagnosisList> PetDiagnosisData
        {
            get { return (List<DiagnosisList>)GetValue(PetDiagnosisDataProperty); }
            set { SetValue(PetDiagnosisDataProperty, value); }
        }

        /// <summary>
        /// Runs for every property change on the control, so the name check limits the visibility
        /// update to DropdownVisible changes.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == DropdownVisibleProperty.PropertyName)
            {
                diagnosisDropdown.IsVisible = DropdownVisible;
            }
        }

        public bool DropdownVisible
        {
            get
            {
                return (bool)GetValue(DropdownVisibleProperty);
            }
            set
            {
                SetValue(DropdownVisibleProperty, value);
            }
        }

        /// <summary>
        /// Opens the dropdown whenever the search entry gets focus.
        /// </summary>
        void DiagnosisTextbox_Focused(object sender, FocusEventArgs e)
        {
            DropdownVisible = true;
        }

        public string DropdownTextboxValue
        {
            get
            {
                return (string)GetValue(DropdownTextboxValueProperty);
            }
            set
            {
                SetValue(DropdownTextboxValueProperty, value);
            }
        }

        public string AdditionalDetailsValue
        {
            get
            {
                return (string)GetValue(AdditionalDetailsValueProperty);
            }
            set
            {
                SetValue(AdditionalDetailsValueProperty, value);
            }
        }


        public Guid PetId
        {
            get
            {
                return (Guid)GetValue(PetIdProperty);
            }
            set
            {
                SetValue(PetIdProperty, value);
            }
        }


        public DiagnosisData DiagnosisSearchResults
        {
            get
            {
                return (DiagnosisData)GetValue(DiagnosisSearchResultsProperty);
            }
            set
            {
                SetValue(DiagnosisSearchResultsProperty, value);
            }
        }

        /// <summary>
        /// Static because BindableProperty callbacks get the owning object as bindable, which is
        /// cast back to reach PetId. When newValue is null, SearchString is null and the console
        /// line prints nothing. PreviousDiagnosisCodes starts as an empty list.
        /// </summary>
        static void DiagnosisTextbox_TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var diagnosisSelectionCtrl = (DropdownSelectCtrl)bindable;
            Console.WriteLine(newValue?.ToString());
            var id = diagnosisSelectionCtrl.PetId;
            DiagnosisRequestModel diagnosisRequest = new DiagnosisRequestModel();
            diagnosisRequest.PetId = id;
            diagnosisRequest.SearchString = newValue?.ToString();
            diagnosisRequest.PreviousDiagnosisCodes = new List<Guid>();
        }

        /// <summary>
        /// Hides the dropdown at once, but clears the entry text only after the await, about 300 ms
        /// later.
        /// </summary>
        async void DiagnosisTextbox_Unfocused(object sender, FocusEventArgs e)
        {
            DropdownVisible = false;
            try
            {
                await Task.Delay(300);
            }
            catch (TaskCanceledException ex)
            {
                return;
            }
            DiagnosisSearchEntry.Text = "";
        }

        /// <summary>
        /// Every read of the property builds a new Command that wraps HandleRemoveFromSelectedCmd.
        /// </summary>
        public ICommand RemoveFromSelectedCmd
        {
            get
            {
                return new Command(HandleRemoveFromSelectedCmd);

            }
        }

        /// <summary>
        /// Passes the command parameter on unchanged to the view model's RemoveFromSelectionCmd,
        /// using the same BindingContext cast as the tap handler.
        /// </summary>
        void HandleRemoveFromSelectedCmd(object obj)
        {
            ((ViewModels.SubmitClaim.SubmitSelectDiagnosisViewModel)BindingContext).RemoveFromSelectionCmd.Execute(obj);
            Console.WriteLine("shoudl remove dx dd class");
        }

 
    }
}
