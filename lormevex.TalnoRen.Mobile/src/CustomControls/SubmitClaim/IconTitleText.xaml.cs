/*
 * A tappable item with an icon, a title and a body text, whose write-only properties each forward
 * a value to one named child view, with the command going to SendCommand. OnPropertyChanged hides
 * the title label when a change notification named Title arrives and the label's text is null or
 * empty.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconTitleText : ContentView
    {
        public IconTitleText()
        {
            InitializeComponent();
        }

        #region Dependency Properties

        public ICommand Command
        {
            set
            {
                SendCommand.Command = value;
            }
        }

        public string Text
        {
            set
            {
                Label.Text = value;
            }
        }

        public Color TextColor
        {
            set
            {
                Label.TextColor = value;
            }
        }

        public string Title
        {
            set
            {
                TitleLabel.Text = value;
            }
        }

        public Color TitleColor
        {
            set
            {
                TitleLabel.TextColor = value;

            }
        }

        public string IconId
        {
            set
            {
                IconImage.IconId = value;
            }
        }

        #endregion

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(Title):
                    // The check reads TitleLabel.Text rather than a stored Title value, so it sees
                    // whatever the setter last wrote; a title of "" hides the label.
                    TitleLabel.IsVisible = !string.IsNullOrEmpty(TitleLabel.Text);
                    break;
            }
        }
    }
}
