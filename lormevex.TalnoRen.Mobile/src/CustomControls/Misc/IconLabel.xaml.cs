/*
 * Shows one icon glyph whose character, color and font size come from three bindable properties.
 * The OnPropertyChanged override does the work instead of per-property callbacks. It watches for
 * changes to these properties and copies each new value onto the inner icon element. The icon is
 * hidden for a null or whitespace IconId and shown again for any other id.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{

	[XamlCompilation( XamlCompilationOptions.Compile )]
	public partial class IconLabel : ContentView
	{
		public IconLabel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This is separate from the PropertyChanged event that BindableObject already raises, and
		/// it fires only through RaisePropertyChanged.
		/// </summary>
		public event PropertyChangedEventHandler IconLabelPropertyChanged;

		protected virtual void RaisePropertyChanged( [CallerMemberName] string propertyName = null )
		{
			IconLabelPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#region Property Overrides
		protected override void OnPropertyChanged( string propertyName = null )
		{
			base.OnPropertyChanged(propertyName);

			// Each branch handles one property and returns, so a change to any other property
			// reaches only the base implementation.
			if (propertyName == IconLabel.IconIdProperty.PropertyName)
			{
				if (!string.IsNullOrWhiteSpace(this.IconId))
				{
					// Makes the icon visible again after an earlier null or whitespace IconId hid
					// it.
					if (!this.icon.IsVisible)
						this.icon.IsVisible = true;

					// Only the first character is displayed: an IconId of "abc" sets the text to
					// "a".
					this.icon.Text = this.IconId[0].ToString();
				}
				else
				{
					this.icon.IsVisible = false;
				}

				return;
			}

			if (propertyName == IconLabel.IconColorProperty.PropertyName)
			{
				this.icon.TextColor = this.IconColor;
				return;
			}

			if (propertyName == IconLabel.IconSizeProperty.PropertyName)
			{
				this.icon.FontSize = this.IconSize;
				return;
			}
		}
		#endregion

		#region Bindable Properties

		public static readonly BindableProperty IconIdProperty = BindableProperty.Create
		(
			propertyName: "IconId",
			returnType: typeof(string),
			declaringType: typeof(IconLabel),
			defaultBindingMode: BindingMode.TwoWay,
			defaultValue: null
		);

		public string IconId
		{
			set { SetValue(IconLabel.IconIdProperty, value); }
			get { return (string)GetValue(IconLabel.IconIdProperty); }
		}

		public static readonly BindableProperty IconColorProperty = BindableProperty.Create
		(
			propertyName: "IconColor",
			returnType: typeof(Color),
			declaringType: typeof(IconLabel),
			defaultBindingMode: BindingMode.TwoWay,
			defaultValue: default(Color),
			propertyChanged: OnIconColorChanged
		);

		static void OnIconColorChanged( BindableObject bindable, object oldValue, object newValue )
		{
		}

		public Color IconColor
		{
			set { SetValue(IconLabel.IconColorProperty, value); }
			get { return (Color)GetValue(IconLabel.IconColorProperty); }
		}

		public static readonly BindableProperty IconSizeProperty = BindableProperty.Create
		(
			propertyName: "IconSize",
			returnType: typeof(double),
			declaringType: typeof(IconLabel),
			defaultBindingMode: BindingMode.TwoWay,
			defaultValue: (double)0,
			propertyChanged: OnIconSizeChanged
		);

		static void OnIconSizeChanged( BindableObject bindable, object oldValue, object newValue )
		{
		}

		/// <summary>
		/// Lets XAML give the size as a named font size as well as a number. Until a value is set,
		/// the icon keeps the font size from its markup, because the default of 0 never triggers
		/// OnPropertyChanged.
		/// </summary>
		[Xamarin.Forms.TypeConverter(typeof(FontSizeConverter))]
		public double IconSize
		{
			set { SetValue(IconLabel.IconSizeProperty, value); }
			get { return (double)GetValue(IconLabel.IconSizeProperty); }
		}
		#endregion
	}
}
