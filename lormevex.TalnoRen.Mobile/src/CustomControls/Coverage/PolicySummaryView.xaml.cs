/*
 * Compiled-XAML frame view whose markup bindings resolve against the view itself.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Domain;

namespace lormevex.TalnoRen.Mobile.CustomControls.Coverage {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PolicySummaryView : Frame {
		public PolicySummaryView() {
			InitializeComponent();
			// This replaces any inherited binding context, so the markup binds to this view's
			// properties.
			BindingContext = this;
		}
	}
}
