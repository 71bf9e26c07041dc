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
            set { SetValue(TileProperty, value); }
        }
        /// <summary>
        /// Set-only, so the tap handler reads it back through GetValue.
        /// </summary>
        public ICommand ButtonCommand
        {
            set { SetValue(ButtonCommandProperty, value); }
        }

        /// <summary>
        /// Runs the bound command with a null parameter. If no command is bound, the tap does
        /// nothing.
        /// </summary>
        private void Layout_Tapped(object sender, EventArgs e)
        {
            ((ICommand)GetValue(ButtonCommandProperty))?.Execute(null);
        }
    }
}
