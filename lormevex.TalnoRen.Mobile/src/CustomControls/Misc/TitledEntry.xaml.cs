/*
 * A composite input with a title label over an entry inside a frame, exposing label text,
 * placeholder, entry text, enabled state, password masking and keyboard as bindable properties.
 * Each property's changed callback looks up a named child with GetTemplateChild and copies the new
 * value onto the label or the inner entry, so values flow from these properties into the children
 * and not back in the shown code. Focus changes on the control itself recolor the frame and hand
 * focus to the inner entry.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitledEntry : ContentView
    {
        /// <summary>
        /// Only loads the XAML; no property value is pushed to the children here, so they show
        /// their XAML values until a property below is set to a new value.
        /// </summary>
        public TitledEntry()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Default is the empty string; when the value changes, the text is copied into the
        /// lblLabel label's Text.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(
                propertyName: "LabelText",
                returnType: typeof(System.String),
                declaringType: typeof(TitledEntry),
                defaultValue: "",
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // Template children are looked up by name, so the XAML names lblLabel,
                    // inputField and grdFrame must stay as written.
                    var label = (TitledEntry)bindable;
                    // A null value is skipped, so setting LabelText to null leaves the label
                    // showing its previous text.
                    if(newValue != null)
                    {
                        var value = newValue as System.String;
                        ((BindableObject)label.GetTemplateChild("lblLabel")).SetValue(Label.TextProperty, value);
                    }
                    
                });

        /// <summary>
        /// Plain wrapper over LabelTextProperty; setting it runs the changed callback above.
        /// </summary>
        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }


        /// <summary>
        /// Default is the empty string; a change is copied into the inner entry's Placeholder, and
        /// null is skipped as with LabelText.
        /// </summary>
        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(
                propertyName: "Placeholder",
                returnType: typeof(System.String),
                declaringType: typeof(TitledEntry),
                defaultValue: "",
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var inputField = (TitledEntry)bindable;
                    if(newValue != null)
                    {
                        var value = newValue as System.String;
                        ((BindableObject)inputField.GetTemplateChild("inputField")).SetValue(Entry.PlaceholderProperty, value);
                    }
                    
                });

        public string Placeholder
        {
            set { SetValue(PlaceholderProperty, value); }
        }


        /// <summary>
        /// The base call keeps normal PropertyChanged notification; the focus handling below runs
        /// after it for every property change but acts only on IsFocused.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // On focus the frame takes the MinTextColor resource and focus is passed to the inner
            // entry; on blur it takes MinTextAllColor. Both keys must exist in the application
            // resources or the lookup throws.
            if (propertyName == "IsFocused")
            {
                // IsFocused is read after the change, so it holds the new focus state.
                if (this.IsFocused)
                {
                    ((BindableObject)this.GetTemplateChild("grdFrame")).SetValue(Grid.BackgroundColorProperty, (Xamarin.Forms.Color)Application.Current.Resources["MinTextColor"]);
                    ((VisualElement)this.GetTemplateChild("inputField")).Focus();
                }
                else
                    ((BindableObject)this.GetTemplateChild("grdFrame")).SetValue(Grid.BackgroundColorProperty, (Xamarin.Forms.Color)Application.Current.Resources["MinTextAllColor"]);

            }

        }


        /// <summary>
        /// Binds two-way by default; the callback writes each non-null new value into the inner
        /// entry's Text.
        /// </summary>
        public static readonly BindableProperty EntryTextProperty =
            BindableProperty.Create(
                propertyName: "EntryText",
                returnType: typeof(System.String),
                declaringType: typeof(TitledEntry),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var inputField = (TitledEntry)bindable;
                    if (newValue != null)
                    {
                        var value = newValue as System.String;
                        ((BindableObject)inputField.GetTemplateChild("inputField")).SetValue(Entry.TextProperty, value);
                    }

                });

        public string EntryText
        {
            set { SetValue(EntryTextProperty, value); }
        }




        /// <summary>
        /// Default is true. For example, setting false gives the inner entry IsEnabled false and
        /// IsReadOnly true; setting true back gives IsEnabled true and IsReadOnly false.
        /// </summary>
        public static readonly BindableProperty EntryEnabledProperty =
            BindableProperty.Create(
                propertyName: "EntryEnabled",
                returnType: typeof(System.Boolean),
                declaringType: typeof(TitledEntry),
                defaultValue: true,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var inputField = (TitledEntry)bindable;
                    // With newValue non-null, value holds the boolean, so the (bool) cast on the
                    // next lines yields it.
                    if (newValue != null)
                    {
                        // Disabling also makes the entry read-only, so it stays uneditable even if
                        // the enabled flag is set elsewhere.
                        var value = newValue as bool?;
                        ((BindableObject)inputField.GetTemplateChild("inputField")).SetValue(Entry.IsEnabledProperty, value);
                        ((BindableObject)inputField.GetTemplateChild("inputField")).SetValue(Entry.IsReadOnlyProperty, !((bool)value));
                    }

                });

        public bool EntryEnabled
        {
            set { SetValue(EntryEnabledProperty, value); }
        }



        /// <summary>
        /// Default is false; a change is copied to the inner entry's IsPassword, which masks the
        /// typed characters when true.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty =
            BindableProperty.Create(
                propertyName: "IsPassword",
                returnType: typeof(System.Boolean),
                declaringType: typeof(TitledEntry),
                defaultValue: false,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var inputField = (TitledEntry)bindable;
                    if (newValue != null)
                    {
                        var value = newValue as bool?;
                        ((BindableObject)inputField.GetTemplateChild("inputField")).SetValue(Entry.IsPasswordProperty, value);
                    }

                });

        public bool IsPassword
        {
            get { return (bool)GetValue(IsPasswordProperty); }
            set { SetValue(IsPasswordProperty, value); }
        }


        /// <summary>
        /// The registered name "KeyboardType" matches the CLR property and the field, which
        /// bindings need.
        /// </summary>
        public static readonly BindableProperty KeyboardTypeProperty =
            BindableProperty.Create(
                propertyName: "KeyboardType",
                returnType: typeof(Keyboard),
                declaringType: typeof(TitledEntry),
                defaultValue: Xamarin.Forms.Keyboard.Default,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var label = (TitledEntry) bindable;
                    if(newValue != null)
                    {
                        // Keyboard is a reference type, so the cast is direct; the null check
                        // above skips a null keyboard.
                        var value = (Keyboard) newValue;
                        ((BindableObject)label.GetTemplateChild("inputField")).SetValue(Entry.KeyboardProperty, value);
                    }
                });


        /// <summary>
        /// Wrapper over KeyboardTypeProperty; for example, setting Keyboard.Numeric passes that
        /// keyboard on to the inner entry through the callback above.
        /// </summary>
        public Keyboard KeyboardType
        {
            get { return (Keyboard)GetValue(KeyboardTypeProperty); }
            set { SetValue(KeyboardTypeProperty, value); }
        }
    }
}
