/*
 * Code-behind for a XAML-compiled selectable text row. Its properties are write-only and keep
 * their values in bindable properties that are read back through GetValue. handleTapCommand flips
 * IsSelected and then runs Command with CommandParameter, and every property change is also
 * republished on the class's own PropertyChanged event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RadiobuttonText : ContentView
    {
        public RadiobuttonText()
        {
            InitializeComponent();
        }

        #region Bindable Properties

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The base notification runs first, then the same name is repeated on this class's
        /// PropertyChanged event, so its subscribers see every bindable property change.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            RaisePropertyChanged(propertyName);
        }

        public ICommand Command
        {
            set { SetValue(CommandProperty, value); }
        }

        public string TextSize
        {
            set { SetValue(TextSizeProperty, value); }
        }

        public object CommandParameter
        {
            set { SetValue(CommandParameterProperty, value); }
        }

        public string Text
        {
            set { SetValue(TextProperty, value); }
        }

        private static void OnSelectionChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        public bool IsSelected
        {
            set { SetValue(IsSelectedProperty, value);}
        }
        #endregion

        /// <summary>
        /// The toggle comes before Execute, so the command sees the new state. For example, false
        /// becomes true and then Command runs with CommandParameter; a null command leaves only the
        /// toggle.
        /// </summary>
        private void handleTapCommand(object obj)
        {
            IsSelected = !(bool)GetValue(IsSelectedProperty);
            SetValue(IsSelectedProperty, (bool)GetValue(IsSelectedProperty));
            ((ICommand)GetValue(CommandProperty))?.Execute(GetValue(CommandParameterProperty));
        }
    }
}
