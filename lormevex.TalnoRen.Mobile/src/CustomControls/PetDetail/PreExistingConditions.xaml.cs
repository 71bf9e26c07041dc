/*
 * A collapsible frame that shows or hides its conditions grid on each tap and flips the chevron
 * glyph to match.
 */
using System;
using lormevex.TalnoRen.Domain;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.PetDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]    
    public partial class PreExistingConditions : Frame
    {
        public bool IsExpanded { get; set; }

        public PreExistingConditions()
        {
            InitializeComponent();
            BindingContext = this;
            // IsExpanded defaults to false, so the grid starts hidden.
            gridPreexistings.IsVisible = IsExpanded;
        }

        private void Expand_Tapped(object sender, EventArgs e)
        {
            // Any glyph other than the down chevron becomes the down chevron.
            lblExpandIcon.Text = lblExpandIcon.Text == IcoMoon.IMChevronDown ? IcoMoon.IMChevronUp : IcoMoon.IMChevronDown;
            IsExpanded = !IsExpanded;
            // Setting IsExpanded directly does not update the grid; only this handler does.
            gridPreexistings.IsVisible = IsExpanded;
        }
    }
}
