/*
 * Code-behind for the network-offline page, which binds the injected NetworkOfflineViewModel.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Standard;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages
{
	public partial class NetworkOfflinePage : ContentPage
	{
		public NetworkOfflinePage(NetworkOfflineViewModel vm)
		{
			InitializeComponent();
			BindingContext = vm;
		}
	}
}
