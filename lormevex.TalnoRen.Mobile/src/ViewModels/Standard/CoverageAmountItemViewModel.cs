/*
 * Bindable item for one coverage amount choice. It holds two text values, Amount and Value, and
 * two flags, IsSelected and IsCurrent. Each setter goes through MvvmLight's Set, so
 * PropertyChanged fires only when the stored value actually changes.
 */
using GalaSoft.MvvmLight;

namespace lormevex.TalnoRen.Mobile.ViewModels.Standard
{
    public class CoverageAmountItemViewModel : ViewModelBase
    {
        private bool _isSelected;
        private string _amount;
        private bool _isCurrent;
        private string _value;

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(nameof(IsSelected), ref _isSelected, value);
        }

        public string Amount
        {
            get => _amount;
            set => Set(nameof(Amount), ref _amount, value);
        }

        public bool IsCurrent
        {
            get => _isCurrent;
            set => Set(nameof(IsCurrent), ref _isCurrent, value);
        }

        public string Value
        {
            get => _value;
            set => Set(nameof(Value), ref _value, value);
        }
    }
}
