/*
 * Code-behind for a XAML-compiled StackLayout that shows a title and runs a command when tapped.
 * Title and ButtonCommand are bindable properties, and setting Title pushes the string into
 * TitleLabel.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageLink : StackLayout
    {
        public PageLink()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// The change callback keeps TitleLabel in step with both direct sets and bindings, but it
        /// fires only on a real change, so the label keeps its XAML text until a different value
        /// arrives.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(PageLink), null,
                propertyChanged: (bindable, oldValue, newValue) => ((PageLink)bindable).TitleLabel.Text = (string)newValue);

        /// <summary>
        /// The compiled XAML of a page that sets these properties reads their types from the getters.
        /// </summary>
        public ICommand ButtonCommand
        {
            get { return (ICommand)GetValue(ButtonCommandProperty); }
            set { SetValue(ButtonCommandProperty, value); }
        }

        public static readonly BindableProperty ButtonCommandProperty =
            BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(PageLink), null);

        /// <summary>
        /// The command is read at tap time, so a rebinding takes effect on the next tap. With no
        /// command the tap does nothing, and the parameter is always null.
        /// </summary>
        private void Layout_Tapped(object sender, EventArgs e)
        {
            ((ICommand)GetValue(ButtonCommandProperty))?.Execute(null);
        }
    }
}
