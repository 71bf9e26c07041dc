/*
 * Tooltip-style view that reaches its parts by name through its control template. LabelText writes
 * the text of the template child lblLabel, and Command adds a tap recognizer to the template child
 * frmParent. LabelColor is only stored. OnTapped also runs the stored command.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    public partial class ToolTipLabel : ContentView
    {
        public ToolTipLabel()
        {
            InitializeComponent();
        }


        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(
                propertyName: "LabelText",
                returnType: typeof(System.String),
                declaringType: typeof(ToolTipLabel),
                defaultValue: "",
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // The label is looked up with GetTemplateChild, so a control template holding
                    // an element named lblLabel must be applied before LabelText is set. A null
                    // value is skipped; otherwise the text is written through Label.TextProperty.
                    var label = (ToolTipLabel)bindable;
                    if (newValue != null)
                    {
                        var value = newValue as System.String;
                        ((BindableObject)label.GetTemplateChild("lblLabel")).SetValue(Label.TextProperty, value);
                    }

                });

        public string LabelText
        {
            set { SetValue(LabelTextProperty, value); }
        }


        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(
                propertyName: "Command",
                returnType: typeof(ICommand),
                declaringType: typeof(ToolTipLabel),
                defaultValue: null,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // Each non-null command adds a new TapGestureRecognizer to frmParent; when the
                    // template has no Frame by that name, the command is not attached.
                    if (newValue != null)
                    {
                        var frame = ((ToolTipLabel) bindable).GetTemplateChild("frmParent") as Frame;
                        if (frame != null)
                        {
                            var value = newValue as ICommand;
                            frame.GestureRecognizers.Add( new TapGestureRecognizer 
                            { 
                                Command = value,
                            });
                        }

                    }
                }
                );

        public ICommand Command
        {
            set { SetValue(CommandProperty, value); }
        }



        public static readonly BindableProperty LabelColorProperty =
            BindableProperty.Create(
                propertyName: "LabelColor",
                returnType: typeof(String),
                declaringType: typeof(ToolTipLabel),
                defaultValue: null);

        public string LabelColor
        {
            set { SetValue(LabelColorProperty, value); }
        }

        /// <summary>
        /// Runs the stored command with a null parameter, or does nothing when none is set.
        /// </summary>
        private void OnTapped(object s, EventArgs e)
        {
            ((ICommand)GetValue(CommandProperty))?.Execute(null);

        }
    }
}
