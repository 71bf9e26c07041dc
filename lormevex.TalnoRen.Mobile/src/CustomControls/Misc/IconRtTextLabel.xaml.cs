/*
 * Pairs an IconLabel named icon with a text label and exposes their settings as bindable
 * properties of its own. Each property-changed callback copies the new value onto the matching
 * child. LabelText and TextColor go to the label, while IconId and IconColor go to the icon.
 * There, IconLabel's own change handling turns the id into a single displayed character.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
	public partial class IconRtTextLabel : ContentView
	{
		public IconRtTextLabel()
		{
			InitializeComponent();
		}

		#region Bindable Properties

		/// <summary>
		/// Unlike the other properties here it binds OneWay, so changes on this control never flow
		/// back to a bound source.
		/// </summary>
		public static readonly BindableProperty LabelTextProperty = BindableProperty.Create
		(
			propertyName: nameof(LabelText),
			returnType: typeof(string),
			declaringType: typeof(IconRtTextLabel),
			defaultBindingMode: BindingMode.OneWay,
			defaultValue: null,
			propertyChanged: OnLabelTextChanged
		);

		static void OnLabelTextChanged( BindableObject bindable, object oldValue, object newValue )
		{
			IconRtTextLabel ctl = (bindable as IconRtTextLabel);
			// A null value clears the label text instead of throwing, because of the
			// null-conditional ToString.
			ctl.label.Text = newValue?.ToString();
		}

		public string LabelText
		{
			set { SetValue(LabelTextProperty, value); }
			get { return (string)GetValue(LabelTextProperty); }
		}

		public static readonly BindableProperty IconIdProperty = BindableProperty.Create
		(
			propertyName: nameof(IconId),
			returnType: typeof(string),
			declaringType: typeof(IconRtTextLabel),
			defaultBindingMode: BindingMode.TwoWay,
			defaultValue: null,
			propertyChanged: OnIconIdChanged
		);

		static void OnIconIdChanged( BindableObject bindable, object oldValue, object newValue )
		{
			IconRtTextLabel ctl = (bindable as IconRtTextLabel);
			// Passing null or whitespace here makes the inner IconLabel hide its glyph.
			ctl.icon.IconId = newValue?.ToString();
		}

		public string IconId
		{
			set { SetValue(IconIdProperty, value); }
			get { return (string)GetValue(IconIdProperty); }
		}

		public static readonly BindableProperty CommandProperty = BindableProperty.Create
		(
			propertyName: "Command",
			returnType: typeof(ICommand),
			declaringType: typeof(IconRtTextLabel),
			defaultBindingMode: BindingMode.TwoWay,
			defaultValue: null
		);

		public ICommand Command
		{
			set { SetValue(CommandProperty, value); }
			get { return (ICommand)GetValue(CommandProperty); }
		}

		/// <summary>
		/// With the default value the callback does not run, so the label keeps the color from its
		/// markup until a color is set.
		/// </summary>
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create
		(
			propertyName: nameof(TextColor),
			returnType: typeof(Color),
			declaringType: typeof(IconRtTextLabel),
			defaultBindingMode: BindingMode.TwoWay,
			defaultValue: default(Color),
			propertyChanged: OnTextColorChanged
		);

		static void OnTextColorChanged( BindableObject bindable, object oldValue, object newValue )
		{
			IconRtTextLabel ctl = (bindable as IconRtTextLabel);
			// The unboxing cast relies on the property's Color return type, which stops values of
			// other types from being stored.
			ctl.label.TextColor = (Color)newValue;
		}

		public Color TextColor
		{
			set { SetValue(TextColorProperty, value); }
			get { return (Color)GetValue(TextColorProperty); }
		}

		public static readonly BindableProperty IconColorProperty = BindableProperty.Create
		(
			propertyName: nameof(IconColor),
			returnType: typeof(Color),
			declaringType: typeof(IconRtTextLabel),
			defaultBindingMode: BindingMode.TwoWay,
			defaultValue: default(Color),
			propertyChanged: OnIconColorChanged
		);

		static void OnIconColorChanged( BindableObject bindable, object oldValue, object newValue )
		{
			IconRtTextLabel ctl = (bindable as IconRtTextLabel);
			// Setting the child's IconColor raises its property change, which updates the glyph
			// color through IconLabel.OnPropertyChanged.
			ctl.icon.IconColor = (Color)newValue;
		}

		public Color IconColor
		{
			set { SetValue(IconColorProperty, value); }
			get { return (Color)GetValue(IconColorProperty); }
		}
		#endregion
	}
}
