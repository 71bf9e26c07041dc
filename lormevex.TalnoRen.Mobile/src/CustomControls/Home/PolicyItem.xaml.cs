/*
 * Lets a tappable frame run a bound command: whenever SelectCommand changes, the new command is
 * handed to the tap gesture recognizer on the inner frame declared in XAML, so tapping the item
 * executes it.
 */
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyItem : Frame
    {
        public static readonly BindableProperty SelectCommandProperty =
            BindableProperty.Create(nameof(SelectCommand), typeof(ICommand), typeof(PolicyItem), null,
                BindingMode.TwoWay,
                propertyChanged: CommandPropertyChanged);

        public PolicyItem()
        {
            InitializeComponent();
            // Sets the control itself as binding context so its XAML can bind to its own
            // properties.
            BindingContext = this;
        }

        public ICommand SelectCommand
        {
            get => (ICommand) GetValue(SelectCommandProperty);

            set => SetValue(SelectCommandProperty, value);
        }

        private static void CommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only the first recognizer is checked; if none exists or it is not a tap recognizer,
            // the command is silently not attached.
            if (((PolicyItem) bindable).frame.GestureRecognizers.FirstOrDefault() is TapGestureRecognizer gesture)
            {
                gesture.Command = (ICommand) newValue;
            }
        }
    }
}
