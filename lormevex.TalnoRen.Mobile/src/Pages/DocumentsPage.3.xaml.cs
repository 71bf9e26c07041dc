/*
 * Constructs a page derived from SelectedTabPage whose XAML markup is compiled at build time and
 * loaded when the page is created.
 */
using lormevex.TalnoRen.Domain.Requests.Documents;
using lormevex.TalnoRen.Domain.Requests.Documents.DocumentLogs;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Model;
using lormevex.TalnoRen.Mobile.Model.Messages;
using lormevex.TalnoRen.Mobile.Utilities;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class DocumentsPage : SelectedTabPage
	{
		public DocumentsPage ()
		{
			// This builds the controls declared in the page's XAML, so named elements stay null
			// until it runs.
			InitializeComponent ();
		}
	}
}
