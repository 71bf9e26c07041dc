/*
 * Frame-based item that turns a bound SelectCommand into a tap on its inner parent element.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Home
{
    public partial class PolicyItem : Frame
    {
        public PolicyItem()
        {
            InitializeComponent();
        }
       
        public static readonly BindableProperty SelectCommandProperty = BindableProperty.Create(
            propertyName: "SelectCommand",
            returnType: typeof(ICommand),
            declaringType: typeof(PolicyItem),
            defaultValue: null,
            propertyChanged: CommandPropertyChanged);

        public ICommand SelectCommand
        {
            set { SetValue(SelectCommandProperty, value); }
        }

        /// <summary>
        /// Attaches the new command by adding a TapGestureRecognizer to the parent element, so
        /// tapping anywhere in it runs the command. A null command, or a bindable that is not a
        /// PolicyItem, adds nothing, and recognizers that were already added are not removed here.
        /// </summary>
        private static void CommandPropertyChanged (BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as PolicyItem;
            
            if(control != null)
            {
                var command = newValue as ICommand;
                if(command != null)
                {
                    control.parent.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = command
                    });
                }
                    
            }
             
        }
    }
}
