/*
 * Code-behind for the policy document upload page. Both constructors only run InitializeComponent,
 * and BindingContext is not assigned in this file.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.Documents;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages
{
	public partial class UploadPolicyDocumentPage : ContentPage
    {
        public UploadPolicyDocumentPage()
        {
            InitializeComponent();
        }

        public UploadPolicyDocumentPage(UploadPolicyDocumentViewModel vm,
                                         ILogger logger)
        {
            InitializeComponent();
        }
	}
}
