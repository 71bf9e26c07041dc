/*
 * Shows a validation error: a string set through ErrorText or a binding is stored in the bindable
 * property, and its change callback copies it into the label defined in the XAML.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ValidationMessage : ContentView
    {
        /// <summary>
        /// This is set-only. The text is stored in ErrorTextProperty, so XAML bindings work without
        /// a getter.
        /// </summary>
        public string ErrorText { set => SetValue(ErrorTextProperty, value); }

        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(ValidationMessage), null,
                propertyChanged: ErrorTextPropertyChanged);

        public ValidationMessage ()
        {
            // Creates ErrorLabel from the XAML, which the change callback writes to.
            InitializeComponent ();
        }

        /// <summary>
        /// A null new value casts to null and clears the label text.
        /// </summary>
        static void ErrorTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ValidationMessage)bindable).ErrorLabel.Text = (string)newValue;
        }
    }
}
