/*
 * A tappable text option for Xamarin.Forms that exposes its label, text size, selection state and
 * a command as bindable properties. The constructor makes the control its own binding context, so
 * its markup reads these properties directly. A tap flips IsSelected, raises the control's own
 * PropertyChanged event, and then runs the bound Command with CommandParameter. Setting TextSize
 * to the medium value swaps the label style and sets text and icon size to 16.
 */
using lormevex.TalnoRen.Domain;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RadiobuttonText : ContentView
    {
  
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
          propertyName: "Command",
          returnType: typeof(ICommand),
          declaringType: typeof(RadiobuttonText),
          defaultValue: null,
          defaultBindingMode: BindingMode.OneWay,
          propertyChanged: null);

        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(
          propertyName: "TextSize",
          returnType: typeof(string),
          declaringType: typeof(RadiobuttonText),
          defaultValue: null,
          defaultBindingMode: BindingMode.OneWay,
          propertyChanged: null);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
            propertyName: "CommandParameter",
            returnType: typeof(object),
            declaringType: typeof(RadiobuttonText),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: null);

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
           propertyName: "Text",
           returnType: typeof(string),
           declaringType: typeof(RadiobuttonText),
           defaultValue: null,
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: null);

        /// <summary>
        /// Two-way by default, so a toggle made by a tap is written back to whatever source
        /// IsSelected is bound to.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
            propertyName: "IsSelected",
            returnType: typeof(bool),
            declaringType: typeof(RadiobuttonText),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnSelectionChanged);

        /// <summary>
        /// In this class this event is raised only from the tap handler, through
        /// RaisePropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The delegate is copied first so that a handler removed between the null check and
            // the call cannot cause a NullReferenceException.
            var changed = PropertyChanged;
            if (changed != null)
            {
                changed(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only the medium value has an effect. Any other value, including a later change away
            // from medium, leaves the current style and sizes in place.
            if (propertyName == RadiobuttonText.TextSizeProperty.PropertyName && TextSize == Strings.Medium)
            {
                // The style is looked up in the application resources by key, so
                // Application.Current must be set and hold that key, or the indexer throws.
                text.Style = (Style)Application.Current.Resources["mediumPlusRegularDarkTitle"];
                text.FontSize = 16;
                icon.IconSize = 16;
            }
        }

        public RadiobuttonText()
        {
            InitializeComponent();
            // Without this, bindings in the markup would resolve against the context inherited
            // from the parent instead of this control's properties.
            BindingContext = this;
        }

        public ICommand Command
        {
            set { SetValue(CommandProperty, value); }
            get { return (ICommand)GetValue(CommandProperty); }
        }

        public string TextSize
        {
            set { SetValue(TextSizeProperty, value); }
            get { return (string)GetValue(TextSizeProperty); }
        }

        public object CommandParameter
        {
            set { SetValue(CommandParameterProperty, value); }
            get { return GetValue(CommandParameterProperty); }
        }

        public string Text
        {
            set { SetValue(TextProperty, value); }
            get { return (string)GetValue(TextProperty); }
        }

        private static void OnSelectionChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        public bool IsSelected
        {
            set { SetValue(IsSelectedProperty, value); }
            get { return (bool)GetValue(IsSelectedProperty); }
        }

        /// <summary>
        /// A new Command wrapping handleTapCommand is built each time this property is read.
        /// </summary>
        public ICommand TapCommand => new Command(handleTapCommand);

        private void handleTapCommand(Object obj)
        {
            // With no Command bound, a tap does nothing at all, not even a selection change.
            if (Command != null)
            {
                // Each tap toggles, so tapping an option that is already selected clears it. For
                // example, false becomes true on the first tap and false again on the second.
                IsSelected = !IsSelected;
                RaisePropertyChanged(nameof(IsSelected));
                // This runs after the toggle, so the command sees the updated IsSelected value.
                Command.Execute(CommandParameter);
            }
        }
    }
}
