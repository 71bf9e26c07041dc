/*
 * Contract for anything that can supply an ImageSource for display.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public interface IImageViewer
    {
        ImageSource Image { get; }
	}
}
