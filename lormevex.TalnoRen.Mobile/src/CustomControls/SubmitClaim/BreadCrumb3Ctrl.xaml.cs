/*
 * A four-step progress indicator. Setting CurrentNumber recolors the icons icon_1 to icon_4 and
 * the three connector bars between them: steps before the current one show a check icon, the
 * current step shows its active icon, and later steps show their plain, grayed icon. A connector
 * is lit when the step on its right has been reached. The four stage titles are bindable strings
 * with defaults, and the control binds to itself so its XAML can read them.
 */
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BreadCrumb3Ctrl : ContentView
    {
        /// <summary>
        /// The default of int.MinValue means any real step number counts as a change and triggers a
        /// redraw. Until a value is set, the icons keep whatever the XAML gives them.
        /// </summary>
        public static readonly BindableProperty CurrentNumberProperty =
            BindableProperty.Create("CurrentNumber", typeof(int), typeof(BreadCrumb3Ctrl), int.MinValue, BindingMode.TwoWay);

        public static readonly BindableProperty Stage1TitleProperty =
            BindableProperty.Create(nameof(Stage1Title), typeof(string), typeof(BreadCrumb3Ctrl), Strings.Details, BindingMode.TwoWay);
        public static readonly BindableProperty Stage2TitleProperty =
            BindableProperty.Create(nameof(Stage2Title), typeof(string), typeof(BreadCrumb3Ctrl), Strings.Upload, BindingMode.TwoWay);
        public static readonly BindableProperty Stage3TitleProperty =
            BindableProperty.Create(nameof(Stage3Title), typeof(string), typeof(BreadCrumb3Ctrl), "Pets", BindingMode.TwoWay);
        public static readonly BindableProperty Stage4TitleProperty =
            BindableProperty.Create(nameof(Stage4Title), typeof(string), typeof(BreadCrumb3Ctrl), Strings.Review, BindingMode.TwoWay);

        /// <summary>
        /// Both colors are read from the application's resource dictionary when the control is
        /// constructed. A missing key, or no current Application, makes construction fail.
        /// </summary>
        private readonly Color on = (Color)Application.Current.Resources["IconLightBlue"];
        private readonly Color off = (Color)Application.Current.Resources["IconGrayed"];

        public BreadCrumb3Ctrl()
        {
            InitializeComponent();

            // Bindings inside the control's XAML resolve against this instance. Bindings placed on
            // the control by a page also resolve against the control unless they name their own
            // source.
            BindingContext = this;
        }
        public int CurrentNumber
        {
            get { return (int)GetValue(CurrentNumberProperty); }
            set { SetValue(CurrentNumberProperty, value); }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only changes to CurrentNumber redraw the control. For example, with a value of 3,
            // step 4 is plain and grayed and the bar between steps 3 and 4 stays off. Step 3 shows
            // its active icon and the bar between steps 2 and 3 is lit. Steps 2 and 1 show checks
            // and the bar between steps 1 and 2 is lit.
            if (propertyName == CurrentNumberProperty.PropertyName)
            {
                // The bars are cleared first because the branches below only ever turn them on.
                // This lets a move back to an earlier step dim them again.
                threeto4.BackgroundColor = off;
                twoto3.BackgroundColor = off;
                oneto2.BackgroundColor = off;

                // Any value above 4 marks every step as done.
                if (CurrentNumber > 4)
                {
                    icon_4.IconId = IcoMoon.IMCircleCheck;
                    icon_4.IconColor = on;
                    threeto4.BackgroundColor = on;
                }
                else if (CurrentNumber == 4)
                {
                    icon_4.IconId = IcoMoon.IMStep4Active;
                    icon_4.IconColor = on;
                    threeto4.BackgroundColor = on;
                }
                else
                {
                    icon_4.IconId = IcoMoon.IMStep4;
                    icon_4.IconColor = off;
                }

                if (CurrentNumber > 3)
                {
                    icon_3.IconId = IcoMoon.IMCircleCheck;
                    icon_3.IconColor = on;
                    twoto3.BackgroundColor = on;
                }
                else if (CurrentNumber == 3)
                {
                    icon_3.IconId = IcoMoon.IMStep3Active;
                    icon_3.IconColor = on;
                    twoto3.BackgroundColor = on;
                }
                else
                {
                    icon_3.IconId = IcoMoon.IMStep3;
                    icon_3.IconColor = off;
                }

                if (CurrentNumber > 2)
                {
                    icon_2.IconId = IcoMoon.IMCircleCheck;
                    icon_2.IconColor = on;
                    oneto2.BackgroundColor = on;
                }
                else if (CurrentNumber == 2)
                {
                    icon_2.IconId = IcoMoon.IMStep2Active;
                    icon_2.IconColor = on;
                    oneto2.BackgroundColor = on;
                }
                else
                {
                    icon_2.IconId = IcoMoon.IMStep2;
                    icon_2.IconColor = off;
                }

                // Step 1 has no connector to its left, so only its icon changes. A value of 0 or
                // below leaves every step plain and grayed.
                if (CurrentNumber > 1)
                {
                    icon_1.IconId = IcoMoon.IMCircleCheck;
                    icon_1.IconColor = on;
                }
                else if (CurrentNumber == 1)
                {
                    icon_1.IconId = IcoMoon.IMStep1Active;
                    icon_1.IconColor = on;
                }
                else
                {
                    icon_1.IconId = IcoMoon.IMStep1;
                    icon_1.IconColor = off;
                }
            }
        }

        /// <summary>
        /// The stage title properties use two-way binding. Their defaults apply until a page sets
        /// them.
        /// </summary>
        public string Stage1Title
        {
            get { return (string)GetValue(Stage1TitleProperty); }
            set { SetValue(Stage1TitleProperty, value); }
        }
        public string Stage2Title
        {
            get { return (string)GetValue(Stage2TitleProperty); }
            set { SetValue(Stage2TitleProperty, value); }
        }
        public string Stage3Title
        {
            get { return (string)GetValue(Stage3TitleProperty); }
            set { SetValue(Stage3TitleProperty, value); }
        }
        public string Stage4Title
        {
            get { return (string)GetValue(Stage4TitleProperty); }
            set { SetValue(Stage4TitleProperty, value); }
        }
    }
}
