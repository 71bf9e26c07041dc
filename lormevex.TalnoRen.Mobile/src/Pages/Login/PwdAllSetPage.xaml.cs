/*
 * A login page that adds no logic beyond loading its compiled XAML layout.
 */
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PwdAllSetPage : BaseLoginPage
    {
        public PwdAllSetPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
