/*
 * Presents a single pet entry whose tap command and identifier are pushed straight into named
 * child views. PetSelectCommand goes to SendCommand.Command, and PetId goes to the text of ID.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.ReviewCoverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScrollingPets : ContentView
    {
        public ScrollingPets()
        {
            InitializeComponent();
        }

        #region USER ACTION BUTTON PROPERTIES

        /// <summary>
        /// This property is write-only: the command is held only by SendCommand, so any code that
        /// needs it back must read it from there.
        /// </summary>
        public ICommand PetSelectCommand
        {
            set
            {
                SendCommand.Command = value;
            }
        }

        private static void PetCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }
        #endregion

        #region Dependency Property Changed Handlers

        /// <summary>
        /// The identifier is shown only as text, and the control keeps no copy of it.
        /// </summary>
        public string PetId
        {
            set
            {
                this.ID.Text = value;
            }
        }

        private static void PetIdPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

        }


        #endregion

        #region DATA BINDING

        public bool IsSelected
        {
            set
            {
            }
        }

        private static void HandleBindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue)
        {

        }

        #endregion

    }
}
