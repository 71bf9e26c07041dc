/*
 * A diagnosis picker made of a text box, a list view inside a frame and an additional-details
 * field, all fed from outside through write-only properties. Search results arrive through
 * DiagnosisSearchResults, which fills the list and shows its frame only while the text box has
 * focus. PetDiagnosisData fills the list directly and sizes it to its row count. Focus changes
 * fade the text box between full and partial opacity, and the pet id is handed on to the
 * DiagnosisSearch child.
 */
using System;
using System.Collections.Generic;
using lormevex.TalnoRen.Mobile.Helpers;
using lormevex.TalnoRen.Mobile.ViewModels;
using BraraRa.Models.Responses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DropdownSelectCtrl : StackLayout
    {
        public DropdownSelectCtrl()
        {
            InitializeComponent();
        }

        #region Event Handlers

        public event EventHandler DiagnosisListViewItemSelected;

        /// <summary>
        /// Raises DiagnosisListViewItemSelected with this control as sender; the null-conditional
        /// call does nothing when there are no subscribers.
        /// </summary>
        protected virtual void OnDiagnosisListViewItemSelected(EventArgs e)
        {
            this.DiagnosisListViewItemSelected?.Invoke(this, e);
        }

        /// <summary>
        /// Clears the selection after each tap so that no row stays highlighted.
        /// </summary>
        private void DiagnosisListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        #endregion

        #region Custom Properties

        public List<DiagnosisList> PetDiagnosisData
        {
            set
            {
                DiagnosisListView.ItemsSource = value;
                // Each row gets 50 units, so 4 diagnoses request a height of 200. The list must
                // not be null, because Count is read after ItemsSource is assigned.
                DiagnosisListView.HeightRequest = 50 * value.Count;
            }
        }

        #endregion

        #region Overrides

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        #endregion

        #region Public Properties

        public bool DropdownVisible
        {
            set
            {
                DiagnosisListViewFrame.IsVisible = value;
            }
        }

        private async void DiagnosisTextbox_Focused(object sender, FocusEventArgs e)
        {
            // Fades to full opacity over 300 ms; the unfocus handler fades back to 0.75 over 650
            // ms.
            await DiagnosisTextbox.FadeTo(1, 300);
        }

        public string DropdownTextboxValue
        {
            set
            {
                DiagnosisTextbox.Text = value;
            }
        }

        public string AdditionalDetailsValue
        {
            set
            {
                AdditionalDetails.Text = value;
            }
        }

        public Guid PetId
        {
            set
            {
                DiagnosisSearch.PetId = value;
            }
        }

        #endregion

        #region Dependency Property Changed Handlers
        public DiagnosisData DiagnosisSearchResults
        {
            set
            {
                // A null result is ignored, so the previous items and the frame's visibility stay
                // as they were.
                if (value != null)
                {
                    DiagnosisListView.ItemsSource = value.Results;

                    // Results that arrive while the text box has no focus still fill the list but
                    // keep its frame hidden.
                    if (this.DiagnosisTextbox.IsFocused == true)
                    {
                        this.DiagnosisListViewFrame.IsVisible = true;
                    }
                    else
                    {
                        this.DiagnosisListViewFrame.IsVisible = false;
                    }

                }
            }
        }

        private static void DiagnosisTextbox_TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        private async void DiagnosisTextbox_Unfocused(object sender, FocusEventArgs e)
        {
            await DiagnosisTextbox.FadeTo(0.75, 650);
        }

        private void HandleRemoveFromSelectedCmd(object obj)
        {
        }

        #endregion
    }
}
