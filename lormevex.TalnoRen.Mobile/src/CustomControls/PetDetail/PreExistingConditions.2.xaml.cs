/*
 * A Frame-based control whose constructor builds its layout from the XAML through
 * InitializeComponent. The Expand_Tapped handler is private, so it can only be reached through
 * event wiring inside this partial class or its XAML.
 */
using lormevex.TalnoRen.Mobile.Helpers;
using lormevex.TalnoRen.Mobile.Pages.PetDetail;
using lormevex.TalnoRen.Service.Contracts;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.PetDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreExistingConditions : Frame
    {
        public PreExistingConditions()
        {
            InitializeComponent();
        }

        #region Custom Properties

        public bool IsExpanded
        {
            set
            {
            }
        }

        #endregion

        #region Delegated Events

        private void Expand_Tapped(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
