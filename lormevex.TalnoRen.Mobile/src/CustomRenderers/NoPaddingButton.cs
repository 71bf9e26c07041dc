/*
 * Button that adds a two-way IsPaddingRequired flag (default false, not read here) and sets its
 * image layout when constructed.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class NoPaddingButton : Button
    {
        public static readonly BindableProperty IsPaddingRequiredProperty =
            BindableProperty.Create("IsPaddingRequired", typeof(bool), typeof(NoPaddingButton), false, BindingMode.TwoWay);

        public bool IsPaddingRequired
        {
            get => (bool)GetValue(IsPaddingRequiredProperty);
            set => SetValue(IsPaddingRequiredProperty, value);
        }

        public NoPaddingButton() :base()
        {
            // The image goes left of the text, with 15 units of spacing on Android and 7 on every
            // other platform. Any later ContentLayout assignment replaces this.
            if (Device.RuntimePlatform == Device.Android)
                ContentLayout = new ButtonContentLayout(ButtonContentLayout.ImagePosition.Left, 15);
            else 
                ContentLayout = new ButtonContentLayout(ButtonContentLayout.ImagePosition.Left, 7);
        }

    }
}
