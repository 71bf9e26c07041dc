namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim {
    using Xamarin.Forms.Xaml;
    using global::Xamarin.Forms;
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/SubmitClaim/BreadCrumb3Ctrl.xaml")]
    public partial class BreadCrumb3Ctrl : global::Xamarin.Forms.ContentView {
        private int _currentNumber;
        private string _stage1Title;
        private string _stage2Title;
        private string _stage3Title;
        private string _stage4Title;

        public BreadCrumb3Ctrl() {
            InitializeComponent();
        }
        public int CurrentNumber { set => this._currentNumber = value; }
        protected override void OnPropertyChanged(string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsVisibleProperty.PropertyName) {
                this.Stage1Text.Color = IsVisible ? Color.Black : Color.Gray;
            }
        }
        public string Stage1Title { set => this._stage1Title = value; }
        public string Stage2Title { set => this._stage2Title = value; }
        public string Stage3Title { set => this._stage3Title = value; }
        public string Stage4Title { set => this._stage4Title = value; }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim.BreadCrumb3Ctrl));
        }
    }
}
