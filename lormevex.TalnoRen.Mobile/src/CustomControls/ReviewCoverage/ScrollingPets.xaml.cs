/*
 * A selectable pet tile that binds its XAML to its own properties and passes PetSelectCommand and
 * PetId to the first tap recognizer on MyPetScroller. A tap then runs that command with the pet id
 * as its parameter. IsSelected swaps the colours of the Name label and the scroller background.
 * Each handler runs only when its value actually changes, and it needs InitializeComponent to have
 * built the named elements first.
 */
using System.Linq;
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
			this.InitializeComponent();
			// XAML bindings inside the control resolve against this control's own bindable
			// properties.
			BindingContext = this;
		}
		public ICommand PetSelectCommand
		{
			set
			{
				SetValue(PetSelectCommandProperty, value);
			}
			get
			{
				return (ICommand)GetValue(PetSelectCommandProperty);
			}
		}
		public static readonly BindableProperty PetSelectCommandProperty = BindableProperty.Create(nameof(PetSelectCommand), typeof(ICommand), typeof(ScrollingPets), null, BindingMode.TwoWay, null, PetCommandPropertyChanged);
		private static void PetCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var control = (ScrollingPets)bindable;
			// Only the first recognizer is checked; if it is missing or not a
			// TapGestureRecognizer, the command is silently not attached.
			var tapGestureRecognizer = control.MyPetScroller.GestureRecognizers.FirstOrDefault() as TapGestureRecognizer;
			if (tapGestureRecognizer != null)
				tapGestureRecognizer.Command = (ICommand)newValue;
		}

		public string PetId
		{
			set
			{
				SetValue(PetIdProperty, value);
			}
			get
			{
				// Null if PetId has been set to null; the default is "".
				return (string)GetValue(PetIdProperty);
			}
		}
		public static readonly BindableProperty PetIdProperty = BindableProperty.Create(nameof(PetId), typeof(string), typeof(ScrollingPets), "", BindingMode.TwoWay, null, PetIdPropertyChanged);
        private static void PetIdPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ScrollingPets)bindable;
			var tapGestureRecognizer = control.MyPetScroller.GestureRecognizers.FirstOrDefault() as TapGestureRecognizer;
			// The id becomes the tap's CommandParameter, so the command receives this tile's id
			// string when tapped.
			if (tapGestureRecognizer != null)
				tapGestureRecognizer.CommandParameter = newValue;
        }

	    public bool IsSelected
	    {
		    set
		    {
			    SetValue(IsSelectedProperty, value);
		    }
		    get
		    {
			    return (bool)GetValue(IsSelectedProperty);
		    }
	    }
		/// <summary>
		/// The default is false and the handler fires only on a change, so a new tile keeps its
		/// XAML colours until IsSelected first becomes true.
		/// </summary>
		public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(ScrollingPets), false, BindingMode.TwoWay, null, HandleBindingPropertyChangingDelegate);

		private static void HandleBindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue)
		{
			var control = (ScrollingPets)bindable;
            // Selected gives white text on the teal hex background; unselected flips this to
            // hex-coloured text on white.
            if ((bool)newValue)
            {
                control.Name.TextColor = Color.White;
				control.MyPetScroller.BackgroundColor = Color.FromHex("#00afb3");
            }
            else
            {
                control.Name.TextColor = Color.FromHex("#06838e");
                control.MyPetScroller.BackgroundColor = Color.White;
            }
		}
	}
}
