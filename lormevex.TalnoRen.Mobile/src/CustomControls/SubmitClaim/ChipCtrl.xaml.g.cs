namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim {
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using Xamarin.Forms.Xaml;
    using global::Xamarin.Forms;
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/SubmitClaim/ChipCtrl.xaml")]
    public partial class ChipCtrl : global::Xamarin.Forms.Frame {
        private string _chipText;

        public ChipCtrl() {
            InitializeComponent();
        }
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
        }
        public string ChipText { set => this._chipText = value; }
        private void ChipDismiss_Clicked(object sender, global::System.EventArgs e) {
        }
        private void HandleRemoveFromSelectedCmd(object obj) {
            RemoveFromSelectedCmd.Execute(this);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim.ChipCtrl));
        }
    }
}
