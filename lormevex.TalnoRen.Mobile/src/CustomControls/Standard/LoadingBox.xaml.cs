/*
 * Shows a piece of loading text in a XAML-built view. Setting the bindable LoadingText property,
 * in code or through a binding, reaches the static change callback, which copies the value into
 * the loadingText element from the markup.
 */
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



using System.IO;

using FFImageLoading.Forms;
using Xamarin.Essentials;
using FFImageLoading.Transformations;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingBox : ContentView
    {
        public LoadingBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default value is null and bindings default to one-way.
        /// </summary>
        public static readonly BindableProperty LoadingTextProperty =
      BindableProperty.Create(nameof(LoadingText), typeof(string), typeof(LoadingBox), default(string), BindingMode.OneWay,
                              propertyChanged: OnLoadingTextChanged
                              );
        /// <summary>
        /// A null new value clears the shown text. A bindable that is not a LoadingBox is ignored.
        /// </summary>
        private static void OnLoadingTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var loadingBox = bindable as LoadingBox;
            if (loadingBox != null)
            {
                loadingBox.loadingText.Text = newValue?.ToString();
            }
        }

        /// <summary>
        /// Goes through SetValue, so bindings and the change callback see each assignment.
        /// </summary>
        public string LoadingText
        {
            get { return (string)GetValue(LoadingTextProperty); }
            set { SetValue(LoadingTextProperty, value); }
        }
    }
}
