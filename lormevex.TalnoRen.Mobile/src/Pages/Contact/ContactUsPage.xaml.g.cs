namespace lormevex.TalnoRen.Mobile.Pages.Contact {
    using System;
    using Xamarin.Forms.Xaml;
    using Xamarin.Essentials;
    using global::Xamarin.Forms;
    using lormevex.TalnoRen.Service.Interfaces;
    using lormevex.TalnoRen.Mobile.Pages.Contact;
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Pages/Contact/ContactUsPage.xaml")]
    public partial class ContactUsPage : global::Xamarin.Forms.ContentPage {
        private readonly ILogger logger;

        public ContactUsPage(global::lormevex.TalnoRen.Mobile.ViewModels.Contact.ContactUsViewModel vm, ILogger logger) {
            InitializeComponent();
            ViewModel = vm;
            this.logger = logger;
            BackButtonCommand = new Command(obj => GoBackCommand(obj));
            CrossPageMessageService.MessageReceived += (object sender, CrossPageMessaging msg) => {
                if (msg.Command == ContactUsCommands.MakeCall) {
                    HandleMakeCallCommand(msg.Data);
                }
            };
        }
        
        private void HandleMakeCallCommand(object obj) {
            try {
                var contactNumber = (String)obj;
                this.logger.Info(LoggingEvent.MakeCallToUs, $"Start, contactNumber='{contactNumber}'");
                
                PhoneDialer.Open(contactNumber);
                
                this.logger.Info(LoggingEvent.MakeCallToUs, "End");
            } catch (Exception e) {
                this.logger.Error(LoggingEvent.MakeCallToUs, $"Encountered an exception:'{e.Message}'");
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::lormevex.TalnoRen.Mobile.Pages.Contact.ContactUsPage));
        }
    }
}
