/*
 * A four-step breadcrumb view that restyles its step labels and connector bars whenever
 * CurrentNumber changes. Steps below the current number show a check mark. The current step and
 * later steps show a circle-digit label, colored "on" only for the current step. The view binds to
 * itself, so its XAML can bind straight to its own properties.
 */
using System;
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.NewPet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BreadCrumbCtrl : ContentView
    {

        public BreadCrumbCtrl()
        {
            InitializeComponent();
            this.BindingContext = this;
        }

        /// <summary>
        /// The default of Int32.MinValue lies below every step, so all four steps read as not yet
        /// reached.
        /// </summary>
        public static readonly BindableProperty CurrentNumberProperty =
            BindableProperty.Create(propertyName: nameof(CurrentNumber),
                                     returnType: typeof(int),
                                     defaultValue: Int32.MinValue,
                                     defaultBindingMode: BindingMode.OneWay,
                                     declaringType: typeof(BreadCrumbCtrl),
                                     propertyChanged: null
                                   );

        public int CurrentNumber
        {
            get { return (int)GetValue(CurrentNumberProperty); }
            set { SetValue(CurrentNumberProperty, value); }
        }

        /// <summary>
        /// Both colors are looked up in the application resources when each instance is built, so
        /// those keys must already exist by then.
        /// </summary>
        readonly Color on = (Color)Application.Current.Resources["IconLightBlue"];
        readonly Color off = (Color)Application.Current.Resources["IconGrayed"];


        void TypesetCheckMark(ref Misc.IconLabel lbl, ref SubmitClaim.CircleDigitsLabel cdlbl)
        {
            lbl.IsVisible = true;
            cdlbl.IsVisible = false;
        }

        /// <summary>
        /// Swaps to the digit label and colors it "on" only when isActive is true, which marks the
        /// current step.
        /// </summary>
        void TypesetCircleDigit(ref Misc.IconLabel lbl, ref SubmitClaim.CircleDigitsLabel cdlbl, string dig, bool isActive)
        {
            lbl.IsVisible = false;
            cdlbl.IsVisible = true;
            cdlbl.TextColor = (isActive) ? on : off;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // For example, with CurrentNumber 3, steps 1 and 2 get check marks, step 3 shows an
            // "on" digit and step 4 an "off" digit. Bars oneto2 and twoto3 stay on and threeto4
            // turns off.
            if (propertyName == BreadCrumbCtrl.CurrentNumberProperty.PropertyName)
            {
                // All bars start on, and each else branch below turns off the bar leading out of a
                // step that is not yet passed.
                oneto2.BackgroundColor = on;
                twoto3.BackgroundColor = on;
                threeto4.BackgroundColor = on;

                //If last step
                if (CurrentNumber > 4)
                {
                    // Any value above 4 marks all four steps as done.
                    TypesetCheckMark(ref check_4, ref icon_4);
                }
                else
                {
                    TypesetCircleDigit(ref check_4, ref icon_4, "4", CurrentNumber == 4);
                }

                if (CurrentNumber > 3)
                {
                    TypesetCheckMark(ref check_3, ref icon_3);
                }
                else
                {
                    TypesetCircleDigit(ref check_3, ref icon_3, "3", CurrentNumber == 3);
                    threeto4.BackgroundColor = off;
                }

                if (CurrentNumber > 2)
                {
                    TypesetCheckMark(ref check_2, ref icon_2);
                }
                else
                {
                    TypesetCircleDigit(ref check_2, ref icon_2, "2", CurrentNumber == 2);
                    twoto3.BackgroundColor = off;
                }

                if (CurrentNumber > 1)
                {
                    TypesetCheckMark(ref check_1, ref icon_1);
                }
                else
                {
                    TypesetCircleDigit(ref check_1, ref icon_1, "1", CurrentNumber == 1);
                    oneto2.BackgroundColor = off;
                }
            }
        }
    }
}
