/*
 * Code-behind for a XAML-compiled StackLayout that holds an image source set through the
 * write-only ImageSource bindable property. Property changes handled by the base class are
 * republished by name on CircleInSquareImageChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircleInSquareImage : StackLayout, INotifyPropertyChanged
    {
        public CircleInSquareImage()
        {
            InitializeComponent();
        }

        #region Bindable Properties

        public event PropertyChangedEventHandler CircleInSquareImageChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            CircleInSquareImageChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Base handling runs first, then every property name goes out on
        /// CircleInSquareImageChanged rather than on the inherited PropertyChanged used for
        /// INotifyPropertyChanged.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Bindings into ImageSource default to one-way, from the source to this control.
        /// </summary>
        public static BindableProperty ImageSourceProperty =
            BindableProperty.Create(propertyName: nameof(ImageSource),
                returnType: typeof(ImageSource),
                defaultBindingMode: BindingMode.OneWay,
                declaringType: typeof(CircleInSquareImage)
            );

        public ImageSource ImageSource
        {
            set { SetValue(ImageSourceProperty, value); }
        }

        #endregion

        private void dbt(object s, EventArgs e)
        {
        }
    }
}
