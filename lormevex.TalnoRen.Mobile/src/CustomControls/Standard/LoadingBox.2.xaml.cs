/*
 * Code-behind for a XAML-compiled ContentView; its write-only LoadingText stores each assigned
 * value through SetValue under BasePageProperty, and nothing here reads it back.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingBox : ContentView
    {
        public LoadingBox()
        {
            InitializeComponent();
        }

        private static void OnLoadingTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        public string LoadingText
        {
            set { SetValue(BasePageProperty, value); }
        }
    }
}
