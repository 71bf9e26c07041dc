/*
 * Shows one status step as an icon inside a frame, with the icon and ring colors given as hex
 * strings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatusFrameView : ContentView
    {
        public StatusFrameView()
        {
            InitializeComponent();
        }

        public StatusFrameView(string imagestring, string colorcode, string progressRingColor)
        {
            // The colors are set after InitializeComponent, because StatusImageFrame and
            // StatusImage exist only once the XAML has loaded.
            InitializeComponent();
            StatusImageFrame.BorderColor = Color.FromHex(progressRingColor);
            StatusImage.IconId = imagestring;
            StatusImage.IconColor = Color.FromHex(colorcode);
        }

    }
}
