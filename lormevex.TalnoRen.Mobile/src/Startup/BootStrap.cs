/*
 * Builds the app's single Autofac container at startup and publishes it through the
 * CommonServiceLocator, so code elsewhere can resolve services, connectors, managers, view models
 * and pages by type. RegisterAssemblies creates the builder and adds the security, cache, dialog,
 * service and logger registrations itself. It then passes the same builder to the four Register
 * helpers, builds it and installs the locator. The helpers only add registrations and resolve
 * nothing, so their call order does not change what gets injected. Lifetimes differ per line:
 * SingleInstance entries are shared for the container's life, and every other type is created anew
 * on each resolve.
 */
using System.Reactive.Linq;
using Acr.UserDialogs;
using Autofac;
using Autofac.Builder;
using Autofac.Extras.CommonServiceLocator;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Contact;
using lormevex.TalnoRen.Mobile.Pages.Coverage;
using lormevex.TalnoRen.Mobile.Pages.CustomizePolicy;
using lormevex.TalnoRen.Mobile.Pages.Home;
using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Mobile.Pages.MyAccount;
using lormevex.TalnoRen.Mobile.Pages.MyPets;
using lormevex.TalnoRen.Mobile.Pages.NewPet;
using lormevex.TalnoRen.Mobile.Pages.Payments;
using lormevex.TalnoRen.Mobile.Pages.PetDetails;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Mobile.Pages.Web;
using lormevex.TalnoRen.Mobile.Services;
using lormevex.TalnoRen.Mobile.Services.Interfaces;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.AppOffline;
using lormevex.TalnoRen.Mobile.ViewModels.ChooseImage;
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using lormevex.TalnoRen.Mobile.ViewModels.Contact;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using lormevex.TalnoRen.Mobile.ViewModels.Documents;
using lormevex.TalnoRen.Mobile.ViewModels.Home;
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using lormevex.TalnoRen.Mobile.ViewModels.MyPets;
using lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using lormevex.TalnoRen.Mobile.ViewModels.PetDetail;
using lormevex.TalnoRen.Mobile.ViewModels.Standard;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using lormevex.TalnoRen.Mobile.ViewModels.Web;
using lormevex.TalnoRen.Service.Connectors;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Logging;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Repositories;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using BraraRa.Models;
using Newtonsoft.Json;

namespace lormevex.TalnoRen.Mobile.Startup
{
    /// <summary>
    /// Keeps no state of its own; once built, the container lives on only inside the locator
    /// closure set at the end of RegisterAssemblies.
    /// </summary>
    public static class BootStrap
    {
        /// <summary>
        /// Must run before anything reads ServiceLocator.Current, since no locator provider exists
        /// until the last line here. Calling it a second time builds a separate container and swaps
        /// the provider, so singletons already handed out from the first container are not shared
        /// with the new one.
        /// </summary>
        public static void RegisterAssemblies()
        {
            // Every registration goes onto this one builder, and a ContainerBuilder can be built
            // only once, so all helper calls have to come before Build.
            var builder = new ContainerBuilder();

            // Security
            builder.RegisterType<CryptoUtilities>().As<ICrypto>();
            // UsingConstructor makes Autofac use the SecuredStorage constructor whose only
            // parameter is an ICrypto, filled from the CryptoUtilities registration above. If that
            // constructor's signature changes, resolving ISecuredStorage fails.
            builder.RegisterType<SecuredStorage>().As<ISecuredStorage>().UsingConstructor(typeof(ICrypto));

            // Repositories
            builder.RegisterType<CacheRepository>().As<ICacheRepository>();

            // UserDialogs
            builder.RegisterInstance(UserDialogs.Instance).As<IUserDialogs>();

            // Services
            builder.RegisterType<NavService>().As<INavService>().SingleInstance();
            // Like NavService above, these three services are single shared instances, so any
            // state they hold is seen by every view model or manager that injects them.
            builder.RegisterType<Submission>().As<ISubmission>().SingleInstance();
            builder.RegisterType<ChangeCoverageService>().As<IChangeCoverageService>().SingleInstance();
            builder.RegisterType<SubmitAClaimService>().As<ISubmitAClaimService>().SingleInstance();
            // No lifetime call, so each consumer gets its own MessageBoxService; the logger below
            // behaves the same way.
            builder.RegisterType<MessageBoxService>().As<IMessageBoxService>();

            // Logger
            builder.RegisterType<AppCenterLogger>().As<ILogger>();

            RegisterConnectors(builder);
            RegisterViewModels(builder);
            RegisterPages(builder);
            // Registering managers as SingleInstance does not create them here: Autofac runs a
            // constructor on first resolve, so no manager or view model is built during this
            // method.
            RegisterManagers(builder);

            // The container is not stored in a field; the locator created next holds the only
            // reference and keeps it alive.
            var container = builder.Build(ContainerBuildOptions.None);

            // Wraps the container in Autofac's IServiceLocator adapter, so
            // ServiceLocator.Current.GetInstance<T>() resolves from this container.
            var locator = new AutofacServiceLocator(container);
            // The lambda returns the same locator every time ServiceLocator.Current is read, so
            // all callers share one container and its singletons.
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// Each view model is registered as its own concrete class, so it is resolved by class and
        /// not through an interface. Only the three marked SingleInstance keep their state between
        /// navigations, and all the others start fresh on each resolve.
        /// </summary>
        public static void RegisterViewModels(ContainerBuilder builder)
        {
            // Register your ViewModels here...
            builder.RegisterType<LoginViewModel>().As<LoginViewModel>();
            builder.RegisterType<PwdRecoveryViewModel>().As<PwdRecoveryViewModel>();
            builder.RegisterType<PwdAllSetViewModel>().As<PwdAllSetViewModel>();
            builder.RegisterType<RegisterViewModel>().As<RegisterViewModel>();
            // The same HomeViewModel object goes to every resolver for the app's lifetime, along
            // with any per-resolve dependencies it received when it was first built.
            builder.RegisterType<HomeViewModel>().As<HomeViewModel>().SingleInstance();
            builder.RegisterType<PolicyViewModel>().As<PolicyViewModel>();
            builder.RegisterType<WebViewViewModel>().As<WebViewViewModel>();
            builder.RegisterType<SubmitUploadViewModel>().As<SubmitUploadViewModel>();
            builder.RegisterType<SubmitAClaimViewModel>().As<SubmitAClaimViewModel>();
            builder.RegisterType<SubmitDetailsViewModel>().As<SubmitDetailsViewModel>();
            builder.RegisterType<SubmitConfirmImageViewModel>().As<SubmitConfirmImageViewModel>();
            builder.RegisterType<SubmitReviewViewModel>().As<SubmitReviewViewModel>();
            builder.RegisterType<SubmittedViewModel>().As<SubmittedViewModel>();
            builder.RegisterType<SubmitCameraViewModel>().As<SubmitCameraViewModel>();
            builder.RegisterType<SubmitSelectPetsViewModel>().As<SubmitSelectPetsViewModel>();
            builder.RegisterType<SubmitSelectDiagnosisViewModel>().As<SubmitSelectDiagnosisViewModel>();
            builder.RegisterType<MyPetsSummaryViewModel>().As<MyPetsSummaryViewModel>();
            builder.RegisterType<PetDetailViewModel>().As<PetDetailViewModel>();
            builder.RegisterType<UploadPetPictureViewModel>().As<UploadPetPictureViewModel>();
            builder.RegisterType<NewPetViewModel>().As<NewPetViewModel>();
            builder.RegisterType<NewPetCameraViewModel>().As<NewPetCameraViewModel>();
            builder.RegisterType<ReviewCoverageViewModel>().As<ReviewCoverageViewModel>();
            builder.RegisterType<CustomizeCoverageViewModel>().As<CustomizeCoverageViewModel>();
            builder.RegisterType<PaymentsViewModel>().As<PaymentsViewModel>();
            builder.RegisterType<UpdateBillingViewModel>().As<UpdateBillingViewModel>();
            builder.RegisterType<UpdateBillingAddressViewModel>().As<UpdateBillingAddressViewModel>();
            // Shared like HomeViewModel, so values set on it stay in place the next time it is
            // resolved.
            builder.RegisterType<MyAccountViewModel>().As<MyAccountViewModel>().SingleInstance();
            builder.RegisterType<ChangeNameViewModel>().As<ChangeNameViewModel>();
            builder.RegisterType<UpdateBankDetailsViewModel>().As<UpdateBankDetailsViewModel>();
            builder.RegisterType<UpdateCheckPaymentsViewModel>().As<UpdateCheckPaymentsViewModel>();
            builder.RegisterType<ChangePasswordViewModel>().As<ChangePasswordViewModel>();
            builder.RegisterType<ChangeAddressViewModel>().As<ChangeAddressViewModel>();
            builder.RegisterType<AddressReviewViewModel>().As<AddressReviewViewModel>();
            // Also shared: every resolve returns the one DocumentsViewModel created first.
            builder.RegisterType<DocumentsViewModel>().As<DocumentsViewModel>().SingleInstance();
            builder.RegisterType<UploadPolicyDocumentViewModel>().As<UploadPolicyDocumentViewModel>();
            builder.RegisterType<ContactUsViewModel>().As<ContactUsViewModel>();
            builder.RegisterType<SettingsViewModel>().As<SettingsViewModel>();
            builder.RegisterType<AppOfflineViewModel>().As<AppOfflineViewModel>();
            builder.RegisterType<RenewalWarningViewModel>().As<RenewalWarningViewModel>();
            builder.RegisterType<FinalizeCoverageViewModel>().As<FinalizeCoverageViewModel>();
            builder.RegisterType<CoverageConfirmationViewModel>().As<CoverageConfirmationViewModel>();
            builder.RegisterType<ChangeCoverageErrorViewModel>().As<ChangeCoverageErrorViewModel>();
            builder.RegisterType<ClaimsOverviewViewModel>().As<ClaimsOverviewViewModel>();
            builder.RegisterType<ClaimsforPetViewModel>().As<ClaimsforPetViewModel>();
            builder.RegisterType<ClaimStatusViewModel>().As<ClaimStatusViewModel>();
            builder.RegisterType<ClaimSupportViewModel>().As<ClaimSupportViewModel>();
            builder.RegisterType<RegisterConfirmationViewModel>().As<RegisterConfirmationViewModel>();
            builder.RegisterType<ForceNewPasswordViewModel>().As<ForceNewPasswordViewModel>();
            builder.RegisterType<NewPetAckViewModel>().As<NewPetAckViewModel>();
            builder.RegisterType<NetworkOfflineViewModel>().As<NetworkOfflineViewModel>();
            builder.RegisterType<ChooseImageViewModel>().As<ChooseImageViewModel>();
        }

        /// <summary>
        /// Pages have no lifetime call, so each resolve produces a new page object. A page whose
        /// constructor takes one of the shared view models still receives that single instance.
        /// </summary>
        public static void RegisterPages(ContainerBuilder builder)
        {
            // Register your Pages here...
            builder.RegisterType<LoginPage>().As<LoginPage>();
            builder.RegisterType<PrivacyPolicyPage>().As<PrivacyPolicyPage>();
            builder.RegisterType<PwdAllSetPage>().As<PwdAllSetPage>();
            builder.RegisterType<PwdRecoveryPage>().As<PwdRecoveryPage>();
            builder.RegisterType<RegisterPage>().As<RegisterPage>();
            builder.RegisterType<WebViewPage>().As<WebViewPage>();
            builder.RegisterType<HomePage>().As<HomePage>();
            builder.RegisterType<PolicyPage>().As<PolicyPage>();
            builder.RegisterType<SubmitDetailsPage>().As<SubmitDetailsPage>();
            builder.RegisterType<SubmitConfirmImagePage>().As<SubmitConfirmImagePage>();
            builder.RegisterType<SubmitReviewPage>().As<SubmitReviewPage>();
            builder.RegisterType<SubmitAClaimPage>().As<SubmitAClaimPage>();
            builder.RegisterType<SubmittedPage>().As<SubmittedPage>();
            builder.RegisterType<SubmitUploadPage>().As<SubmitUploadPage>();
            builder.RegisterType<SubmitCameraPage>().As<SubmitCameraPage>();
            builder.RegisterType<SubmitSelectPetsPage>().As<SubmitSelectPetsPage>();
            builder.RegisterType<SubmitSelectDiagnosisPage>().As<SubmitSelectDiagnosisPage>();
            builder.RegisterType<MyPetsSummaryPage>().As<MyPetsSummaryPage>();
            builder.RegisterType<PetDetailPage>().As<PetDetailPage>();
            builder.RegisterType<NewPetPage>().As<NewPetPage>();
            builder.RegisterType<CustomizePolicyPage>().As<CustomizePolicyPage>();
            builder.RegisterType<ReviewNewCoveragePage>().As<ReviewNewCoveragePage>();
            builder.RegisterType<PaymentsPage>().As<PaymentsPage>();
            builder.RegisterType<UpdateBillingPage>().As<UpdateBillingPage>();
            builder.RegisterType<UpdateBillingAddressPage>().As<UpdateBillingAddressPage>();
            builder.RegisterType<ContactUsPage>().As<ContactUsPage>();
            builder.RegisterType<MyAccountPage>().As<MyAccountPage>();

            builder.RegisterType<SettingsPage>().As<SettingsPage>();
            builder.RegisterType<UpdateBankDetailsPage>().As<UpdateBankDetailsPage>();
            builder.RegisterType<UpdateCheckPaymentsPage>().As<UpdateCheckPaymentsPage>();
            builder.RegisterType<ChangeNamePage>().As<ChangeNamePage>();
            builder.RegisterType<ChangePasswordPage>().As<ChangePasswordPage>();
            builder.RegisterType<ChangeAddressPage>().As<ChangeAddressPage>();
            builder.RegisterType<AddressReviewPage>().As<AddressReviewPage>();
            builder.RegisterType<RenewalWarningPage>().As<RenewalWarningPage>();
            builder.RegisterType<FinalizeCoveragePage>().As<FinalizeCoveragePage>();
            builder.RegisterType<DocumentsPage>().As<DocumentsPage>();
            builder.RegisterType<UploadPolicyDocumentPage>().As<UploadPolicyDocumentPage>();
            builder.RegisterType<CoverageConfirmationPage>().As<CoverageConfirmationPage>();
            builder.RegisterType<ChangeCoverageErrorPage>().As<ChangeCoverageErrorPage>();
            builder.RegisterType<ClaimsOverviewPage>().As<ClaimsOverviewPage>();
            builder.RegisterType<ClaimsforPetPage>().As<ClaimsforPetPage>();
            builder.RegisterType<ClaimStatusPage>().As<ClaimStatusPage>();
            builder.RegisterType<ClaimSupportPage>().As<ClaimSupportPage>();
            builder.RegisterType<RegisterConfirmationPage>().As<RegisterConfirmationPage>();
            builder.RegisterType<ForceNewPasswordPage>().As<ForceNewPasswordPage>();
            builder.RegisterType<NewPetAckPage>().As<NewPetAckPage>();
            builder.RegisterType<NewPetCameraPage>().As<NewPetCameraPage>();
            builder.RegisterType<UploadPetPicturePage>().As<UploadPetPicturePage>();
            builder.RegisterType<NetworkOfflinePage>().As<NetworkOfflinePage>();
            builder.RegisterType<ChooseImagePage>().As<ChooseImagePage>();
            builder.RegisterType<AppOfflinePage>().As<AppOfflinePage>();
        }

        /// <summary>
        /// The settings object is registered as an instance, so every component that takes
        /// JsonSerializerSettings receives this same object. Changing it at runtime changes
        /// serialization for all of them.
        /// </summary>
        public static void RegisterConnectors(ContainerBuilder builder)
        {
            // NullValueHandling.Ignore leaves out null properties when writing, so an object whose
            // Name is null serializes with no Name key. DateTimeZoneHandling.Local converts
            // DateTime values to the device's local zone. TypeNameHandling.Auto writes a $type
            // entry only where a value's runtime type differs from its declared type, and the
            // Simple format names the assembly without version details.
            // PreserveReferencesHandling.All adds $id to objects and arrays and writes $ref for
            // repeats, so an object reached twice is written once and then referred to.
            var jsonNetSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateTimeZoneHandling = DateTimeZoneHandling.Local,
                TypeNameHandling = TypeNameHandling.Auto,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                PreserveReferencesHandling = PreserveReferencesHandling.All
            };
            // Makes DateTime values read and write as ISO 8601 text.
            jsonNetSettings.Converters.Add(new Newtonsoft.Json.Converters.IsoDateTimeConverter());
            // Because the same reference is registered, the converter added above applies to every
            // consumer that is given these settings.
            builder.RegisterInstance(jsonNetSettings).As<JsonSerializerSettings>();

            // Has no lifetime call, so each connector that takes IZalrivioSerializerForRestSharp
            // gets its own instance. If its constructor asks for JsonSerializerSettings, the
            // container supplies the shared object above.
            builder.RegisterType<ZalrivioSerializerForRestSharp>().As<IZalrivioSerializerForRestSharp>();

            // Each connector is exposed only through its interface, because As<T> replaces
            // Autofac's default registration under the class itself, so resolving AccountConnector
            // by class fails. None of them has a lifetime call, so every consumer gets a fresh
            // connector.
            builder.RegisterType<AccountConnector>().As<IAccountConnector>();
            builder.RegisterType<ActivationConnector>().As<IActivationConnector>();
            builder.RegisterType<AddressChangeConnector>().As<IAddressChangeConnector>();
            builder.RegisterType<BillingConnector>().As<IBillingConnector>();
            builder.RegisterType<ChangeCoverageConnector>().As<IChangeCoverageConnector>();
            builder.RegisterType<ClaimDetailsConnector>().As<IClaimDetailsConnector>();
            builder.RegisterType<ContactClaimsConnector>().As<IContactClaimsConnector>();
            builder.RegisterType<ContactUsConnector>().As<IContactUsConnector>();
            builder.RegisterType<EmailAddressValidationConnector>().As<IEmailAddressValidationConnector>();
            builder.RegisterType<EmailConnector>().As<IEmailConnector>();
            builder.RegisterType<ForgotInfoConnector>().As<IForgotInfoConnector>();
            builder.RegisterType<HomeConnector>().As<IHomeConnector>();
            builder.RegisterType<LoginConnector>().As<ILoginConnector>();
            builder.RegisterType<MyDocsConnector>().As<IMyDocsConnector>();
            builder.RegisterType<PetDetailsConnector>().As<IPetDetailsConnector>();
            builder.RegisterType<PolicyConnector>().As<IPolicyConnector>();
            builder.RegisterType<PortalBaseConnector>().As<IPortalBaseConnector>();
            builder.RegisterType<ProfileConnector>().As<IProfileConnector>();
            builder.RegisterType<RegisterConnector>().As<IRegisterConnector>();
            builder.RegisterType<RegistrationValidationConnector>().As<IRegistrationValidationConnector>();
            builder.RegisterType<ResetPasswordConnector>().As<IResetPasswordConnector>();
            builder.RegisterType<SubmitAClaimConnector>().As<ISubmitAClaimConnector>();
            builder.RegisterType<SubmitDocumentsConnector>().As<ISubmitDocumentsConnector>();
            builder.RegisterType<ViewClaimsConnector>().As<IViewClaimsConnector>();
            builder.RegisterType<WhiskerDocsConnector>().As<IWhiskerDocsConnector>();
            builder.RegisterType<AlertServerConnector>().As<IAlertServerConnector>();
            builder.RegisterType<DiagnosisConnector>().As<IDiagnosisConnector>();
        }

        /// <summary>
        /// All managers are SingleInstance, so one of each is shared by every view model and
        /// service that injects it. A singleton is built once, so any per-resolve connectors it
        /// receives at that moment stay with it for the container's life.
        /// </summary>
        public static void RegisterManagers(ContainerBuilder builder)
        {
            builder.RegisterType<PolicyManager>().As<PolicyManager>().SingleInstance();
            builder.RegisterType<BillingManager>().As<BillingManager>().SingleInstance();
            builder.RegisterType<PetsManager>().As<PetsManager>().SingleInstance();
            builder.RegisterType<HomeManager>().As<HomeManager>().SingleInstance();
            builder.RegisterType<AccountManager>().As<AccountManager>().SingleInstance();
            builder.RegisterType<ProfileManager>().As<ProfileManager>().SingleInstance();
            builder.RegisterType<ContactUsManager>().As<ContactUsManager>().SingleInstance();
            builder.RegisterType<DocumentsManager>().As<DocumentsManager>().SingleInstance();
            builder.RegisterType<ForgotInfoManager>().As<ForgotInfoManager>().SingleInstance();
            builder.RegisterType<RegistrationManager>().As<RegistrationManager>().SingleInstance();
            // Exposed only as IChangeCoverageManager, so unlike most managers here it cannot be
            // resolved by its class name.
            builder.RegisterType<ChangeCoverageManager>().As<IChangeCoverageManager>().SingleInstance();
            builder.RegisterType<ClaimsManager>().As<ClaimsManager>().SingleInstance();
            // Likewise available only through ISubmitAClaimManager.
            builder.RegisterType<SubmitAClaimManager>().As<ISubmitAClaimManager>().SingleInstance();
            builder.RegisterType<DiagnosisManager>().As<DiagnosisManager>().SingleInstance();
        }
    }
}
