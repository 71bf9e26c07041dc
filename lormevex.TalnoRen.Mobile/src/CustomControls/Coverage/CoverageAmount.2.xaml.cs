/*
 * Builds a StackLayout from the XAML file named in its path attribute and exposes write-only
 * properties for a command and two boolean flags.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.CustomControls.Coverage {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/Coverage/CoverageAmount.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public class CoverageAmount : StackLayout {
        public CoverageAmount() {
            // Loading the markup is the constructor's only step, so the XAML-declared children
            // exist by the time a caller sets SelectCommand, IsSelected or IsCurrent.
            InitializeComponent();
        }
        public System.Windows.Input.ICommand SelectCommand {
            set { }
        }
        /// <summary>
        /// Its parameters follow the shape Xamarin.Forms uses for bindable-property change
        /// callbacks: the object whose property changed, then the previous value and the new value.
        /// </summary>
        private static void CommandPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
        }
        public bool IsSelected {
            set { }
        }
        private static void HandleBindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue) { }
        public bool IsCurrent {
            set { }
        } 
        protected override void OnSizeAllocated(double width, double height) { }

        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(CoverageAmount));
        }

        static CoverageAmount() {
        }

        private void __InitComponentRuntime() {
        }
    }
}
