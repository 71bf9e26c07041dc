/*
 * Renders a selectable tile for one coverage amount, with its look and tap behaviour driven by
 * bindable properties. Setting SelectCommand hands the command to the tap recognizer on subframe.
 * Setting IsSelected recolours subframe and lblAmount, while IsCurrent is only stored. After each
 * layout pass, the allocated height is pushed onto ContainerLayout.
 */
using System.Linq;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoverageAmount : StackLayout
    {
        public CoverageAmount()
        {
            InitializeComponent();
            // Making the control its own binding context lets bindings without an explicit source
            // resolve against this control's bindable properties.
            BindingContext = this;
        }

        #region "SelectCommand"
        public static readonly BindableProperty SelectCommandProperty =
          BindableProperty.Create(
            "SelectCommand",
            typeof(ICommand),
            typeof(CoverageAmount),
            default(ICommand),
            BindingMode.OneWay, null,
            CommandPropertyChanged);

        public ICommand SelectCommand
        {
            get { return (ICommand)GetValue(SelectCommandProperty); }
            set { SetValue(SelectCommandProperty, value); }
        }
        private static void CommandPropertyChanged(
          BindableObject bindable,
          object oldValue,
          object newValue)
        {
            CoverageAmount item = (CoverageAmount)bindable;
            // Only the first gesture recognizer is checked; if it is not a TapGestureRecognizer,
            // the command is dropped without notice. InitializeComponent has already run in the
            // constructor, so subframe exists here.
            if (item.subframe.GestureRecognizers.FirstOrDefault()
              is TapGestureRecognizer tapGestureRecognizer)
            {
                tapGestureRecognizer.Command = (ICommand)newValue;
            }
        }
        #endregion

        #region "IsSelected"
        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create("IsSelected", typeof(bool), typeof(CoverageAmount),
                default(bool),
                propertyChanged: HandleBindingPropertyChangingDelegate);

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        private static void HandleBindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue)
        {
            CoverageAmount item = (CoverageAmount)bindable;
            // The callback fires only when the value changes, so the default false keeps the XAML
            // colours until IsSelected first becomes true.
            if ((bool)newValue)
            {
                item.subframe.BackgroundColor = Color.FromHex("#595959");
                item.lblAmount.TextColor = Color.White;
            }
            else
            {
                item.lblAmount.TextColor = Color.Black;
                item.subframe.BackgroundColor =  Color.White;
            }
        }
        #endregion

        #region "IsCurrent"
        /// <summary>
        /// This property has no change callback, so it holds a value for bindings and never
        /// recolours anything in this code.
        /// </summary>
        public static readonly BindableProperty IsCurrentProperty =
          BindableProperty.Create(nameof(IsCurrent),
              typeof(bool),
              typeof(CoverageAmount),
              false);

        public bool IsCurrent
        {
            get { return (bool)GetValue(IsCurrentProperty); }
            set { SetValue(IsCurrentProperty, value); }
        }
        #endregion
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Copies the height the parent allocated onto the inner container after each layout
            // pass.
            ContainerLayout.HeightRequest = height;
        }
    }
}
