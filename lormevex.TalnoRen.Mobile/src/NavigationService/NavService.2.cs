/*
 * Declares NavService as the implementation of INavService in the mobile navigation namespace. Its
 * class body declares no fields, properties or methods, so it holds no state of its own. The using
 * directives import Acr.UserDialogs, the domain and service-interface namespaces, Xamarin.Forms,
 * and the page and view-model namespaces for the loading, welcome, login, registration, password
 * and username recovery, terms, contact, insurance, benefits calculator, medicines, network
 * provider, news and member-cost areas.
 */
using Acr.UserDialogs;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Loading;
using lormevex.TalnoRen.Mobile.MyNews;
using lormevex.TalnoRen.Mobile.Pages.Authenticated.MemberCosts;
using lormevex.TalnoRen.Mobile.Pages.Contact;
using lormevex.TalnoRen.Mobile.Pages.Contact.DevelopmentContact;
using lormevex.TalnoRen.Mobile.Pages.Insurances;
using lormevex.TalnoRen.Mobile.Pages.Insurances.BenefitsCalculator;
using lormevex.TalnoRen.Mobile.Pages.Insurances.BenefitsCalculator.Fully;
using lormevex.TalnoRen.Mobile.Pages.Insurances.BenefitsCalculator.Partial;
using lormevex.TalnoRen.Mobile.Pages.Insurances.Medicines;
using lormevex.TalnoRen.Mobile.Pages.Insurances.Medicines.PersonalMedication;
using lormevex.TalnoRen.Mobile.Pages.Insurances.NetworkProviders;
using lormevex.TalnoRen.Mobile.Pages.NonAuthenticated;
using lormevex.TalnoRen.Mobile.Pages.NonAuthenticated.ForgotPassword;
using lormevex.TalnoRen.Mobile.Pages.NonAuthenticated.ForgotUsername;
using lormevex.TalnoRen.Mobile.Pages.NonAuthenticated.InitialPasswordChange;
using lormevex.TalnoRen.Mobile.Pages.NonAuthenticated.Login;
using lormevex.TalnoRen.Mobile.Pages.NonAuthenticated.Register;
using lormevex.TalnoRen.Mobile.Pages.NonAuthenticated.RegisterPassword;
using lormevex.TalnoRen.Mobile.Pages.Terms;
using lormevex.TalnoRen.Mobile.Pages.Terms.Lormevex;
using lormevex.TalnoRen.Mobile.Pages.Terms.Element;
using lormevex.TalnoRen.Mobile.Pages.Terms.Member;
using lormevex.TalnoRen.Mobile.Pages.Terms.Security;
using lormevex.TalnoRen.Mobile.Pages.Welcome;
using lormevex.TalnoRen.Mobile.ViewModels.Authenticated.MemberCosts;
using lormevex.TalnoRen.Mobile.ViewModels.Contact;
using lormevex.TalnoRen.Mobile.ViewModels.Contact.DevelopmentContact;
using lormevex.TalnoRen.Mobile.ViewModels.Insurances;
using lormevex.TalnoRen.Mobile.ViewModels.Insurances.BenefitsCalculator;
using lormevex.TalnoRen.Mobile.ViewModels.Insurances.BenefitsCalculator.Fully;
using lormevex.TalnoRen.Mobile.ViewModels.Insurances.BenefitsCalculator.Partial;
using lormevex.TalnoRen.Mobile.ViewModels.Insurances.Medicines;
using lormevex.TalnoRen.Mobile.ViewModels.Insurances.Medicines.PersonalMedication;
using lormevex.TalnoRen.Mobile.ViewModels.Insurances.NetworkProviders;
using lormevex.TalnoRen.Mobile.ViewModels.MyNews;
using lormevex.TalnoRen.Mobile.ViewModels.MyNews.MyNewsItem;
using lormevex.TalnoRen.Mobile.ViewModels.NonAuthenticated;
using lormevex.TalnoRen.Mobile.ViewModels.NonAuthenticated.ForgotPassword;
using lormevex.TalnoRen.Mobile.ViewModels.NonAuthenticated.ForgotUsername;
using lormevex.TalnoRen.Mobile.ViewModels.NonAuthenticated.InitialPasswordChange;
using lormevex.TalnoRen.Mobile.ViewModels.NonAuthenticated.Login;
using lormevex.TalnoRen.Mobile.ViewModels.NonAuthenticated.Register;
using lormevex.TalnoRen.Mobile.ViewModels.NonAuthenticated.RegisterPassword;
using lormevex.TalnoRen.Mobile.ViewModels.Terms;
using lormevex.TalnoRen.Mobile.ViewModels.Terms.Lormevex;
using lormevex.TalnoRen.Mobile.ViewModels.Terms.Ess;
using lormevex.TalnoRen.Mobile.ViewModels.Terms.Member;
using lormevex.TalnoRen.Mobile.ViewModels.Terms.Privacy;
using lormevex.TalnoRen.Mobile.ViewModels.Welcome;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.NavigationService
{
    public class NavService : INavService
    {
    }
}
