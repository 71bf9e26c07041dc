/*
 * Shows a chip: a Frame whose label mirrors the bindable ChipText, with dismiss paths that ask the
 * bound view model to drop an item. Both the click handler and RemoveFromSelectedCmd cast
 * BindingContext to SubmitSelectDiagnosisViewModel and pass their argument on to its
 * RemoveFromSelectionCmd, so the chip needs that view model as its context.
 */
using System;
using System.Windows.Input;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChipCtrl : Frame
    {
        /// <summary>
        /// The label shows "Example" until a binding supplies text.
        /// </summary>
        public static BindableProperty ChipTextProperty = BindableProperty.Create(
            nameof(ChipText),
            typeof(string),
            typeof(ChipCtrl),
            "Example",
            BindingMode.OneWay);

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only ChipText changes are copied to the label; other property changes leave it
            // alone.
            if (propertyName == ChipTextProperty.PropertyName)
            {
                ChipTextLabel.Text = ChipText;
            }
        }


        public string ChipText
        {
            get { return (string)GetValue(ChipTextProperty); }
            set { SetValue(ChipTextProperty, value); }
        }

        public ChipCtrl()
        {
            InitializeComponent();
        }

        void ChipDismiss_Clicked(System.Object sender, System.EventArgs e)
        {
            var context = (SubmitSelectDiagnosisViewModel) BindingContext;
            context.RemoveFromSelectionCmd.Execute(sender);
        }

        

        /// <summary>
        /// Each read of this property builds a new Command.
        /// </summary>
        public ICommand RemoveFromSelectedCmd => new Command(HandleRemoveFromSelectedCmd);

        void HandleRemoveFromSelectedCmd( object obj)
        {
            var context = (SubmitSelectDiagnosisViewModel) BindingContext;
            context.RemoveFromSelectionCmd.Execute(obj);
            Console.WriteLine("shoudl remove chip class");
        }
    }
}
