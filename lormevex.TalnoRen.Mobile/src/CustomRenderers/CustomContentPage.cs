/*
 * Content page with two two-way bindable properties: a bool EnableBackButtonOverride (default
 * false) and a Command BackButtonCommand (default null). This class only stores the values;
 * nothing here reads the flag or runs the command. Values go through GetValue and SetValue, so
 * bindings see each change.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class CustomContentPage : ContentPage
    {
        public static readonly BindableProperty EnableBackButtonOverrideProperty =
            BindableProperty.Create("EnableBackButtonOverride", typeof(bool), typeof(CustomContentPage), false, BindingMode.TwoWay);

        public bool EnableBackButtonOverride { 
            get => (bool)GetValue(EnableBackButtonOverrideProperty); 
            set => SetValue(EnableBackButtonOverrideProperty, value); 
        }

        public static readonly BindableProperty BackButtonCommandProperty =
            BindableProperty.Create("BackButtonCommand", typeof(Command), typeof(CustomContentPage), null, BindingMode.TwoWay);

        public Command BackButtonCommand
        {
            get => (Command)GetValue(BackButtonCommandProperty);
            set => SetValue(BackButtonCommandProperty, value);
        }

    }
}
