/*
 * A tappable home-screen tile whose label text, colour, icon and disabled state come from bindable
 * properties. Each property-changed callback pushes its new value straight into the XAML children
 * label, icon and layout. The constructor attaches a tap recognizer to layout that runs Command
 * with Text as its parameter. Disabling the tile greys it out and removes that recognizer.
 */
using System.Windows.Input;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HomePageItem : ContentView
	{
	    public static readonly BindableProperty DisabledProperty = BindableProperty.Create(nameof(Disabled), typeof(bool), typeof(HomePageItem), false, BindingMode.TwoWay, propertyChanged: OnDisabledChanged);
	    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(HomePageItem), null, BindingMode.TwoWay, propertyChanged: OnTextChanged);
	    public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(HomePageItem), new Color(), BindingMode.TwoWay, propertyChanged: OnColorChanged);
	    public static readonly BindableProperty IconIdProperty = BindableProperty.Create(nameof(IconId), typeof(string), typeof(HomePageItem), null, BindingMode.TwoWay, propertyChanged: OnIconIdChanged);
	    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(Command), typeof(HomePageItem), null, BindingMode.TwoWay);
	    
	    public HomePageItem () {
		    // InitializeComponent must run first, because layout, label and icon are only created
		    // there.
		    InitializeComponent ();
			
		    var tapGestureRecognizer = new TapGestureRecognizer();
			// 2. Connect recognizer to event handler method
			tapGestureRecognizer.Tapped += (s, e) => {
			    // CanExecute is asked with null, while Execute receives Text, so a command that
			    // checks its parameter sees null here.
			    if (Command != null && Command.CanExecute(null))
			        Command.Execute(Text);
			};

			// 3. Add gesture recognizer to desired UI element
			layout.GestureRecognizers.Add(tapGestureRecognizer);
		}

	    private static void OnDisabledChanged(BindableObject bindable, object oldValue, object newValue) 
	    {
            // Acts only on a false-to-true change. Setting Disabled back to false leaves the grey
            // colours and the emptied GestureRecognizers as they are, since nothing here re-adds
            // the tap recognizer.
            if ((bool) newValue && !(bool) oldValue)
            {
                ((HomePageItem) bindable).label.TextColor = Color.FromHex("#B2B2B2");
                ((HomePageItem) bindable).icon.IconColor = Color.FromHex("#B2B2B2");
                ((HomePageItem)bindable).layout.GestureRecognizers.Clear();
            }
	    }
	    public bool Disabled
	    {
	        get => (bool)GetValue(DisabledProperty);
	        set => SetValue(DisabledProperty, value);
	    }

        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HomePageItem)bindable).label.Text = newValue?.ToString();
        }
	    public string Text
	    {
	        get => (string)GetValue(TextProperty);
	        set => SetValue(TextProperty, value);
	    }

        private static void OnColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = ((HomePageItem)bindable);
            // The same colour goes to both label and icon. A Color set after disabling therefore
            // replaces the grey.
            item.label.TextColor = (Color)newValue;
            item.icon.IconColor = (Color)newValue;
        }
	    public Color Color
	    {
	        get => (Color)GetValue(ColorProperty);
	        set => SetValue(ColorProperty, value);
	    }

        private static void OnIconIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HomePageItem)bindable).icon.IconId = ((string)newValue)[0].ToString();
        }
        public string IconId
        {
            get => (string) GetValue(IconIdProperty);
            set => SetValue(IconIdProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand) GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }


    }

}
