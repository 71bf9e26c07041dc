/*
 * A label view that runs a command when tapped, with its text and color set through bindable
 * properties. The change callbacks for those properties copy each new value into the inner label.
 * A tap on the layout runs the bound command and passes it the current text.
 */
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToolTipLabel : ContentView
    {
        public ToolTipLabel()
        {
            // This must run first so that layout and lblTitle exist before the gesture is
            // attached.
            InitializeComponent();

            // Add tap gesture recognizer to main layout
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                // execute command if bound
                if (Command != null && Command.CanExecute(null))
                {
                    // The command gets the current LabelText as its parameter.
                    Command.Execute(LabelText);
                }
            };

            layout.GestureRecognizers.Add(tapGestureRecognizer);
        }

        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(
            "LabelText",
            typeof(string),
            typeof(ToolTipLabel),
            (object) null,
            BindingMode.OneWay,
            null,
            (bindable, oldValue, newValue) =>
            {
                var control = bindable as ToolTipLabel;
                // A null value clears the label text.
                control.lblTitle.Text = newValue?.ToString();
            });

        public string LabelText
        {
            get { return (string) GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        /// <summary>
        /// There is no change callback, because Command is only read when a tap happens. A command
        /// bound later is used on the next tap.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            "Command",
            typeof(System.Windows.Input.ICommand),
            typeof(ToolTipLabel),
            (object) null,
            BindingMode.TwoWay);

        public System.Windows.Input.ICommand Command
        {
            get { return (System.Windows.Input.ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty LabelColorProperty = BindableProperty.Create(
            "LabelColor",
            typeof(string),
            typeof(ToolTipLabel),
            (object) null,
            BindingMode.OneWay,
            null,
            (bindable, oldValue, newValue) =>
            {
                var control = bindable as ToolTipLabel;
                // A null color keeps whatever color the label had before.
                if (newValue == null)
                    return;
                // The string is parsed by Color.FromHex, so "#FF0000" gives red.
                control.lblTitle.TextColor = Color.FromHex(newValue.ToString());
            });

        public string LabelColor
        {
            get { return (string) GetValue(LabelColorProperty); }
            set { SetValue(LabelColorProperty, value); }
        }
    }
}
