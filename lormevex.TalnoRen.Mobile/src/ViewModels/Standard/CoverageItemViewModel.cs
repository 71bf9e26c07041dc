/*
 * Bindable row for one coverage line, with a Title, a current Value and an OriginalValue.
 * Assigning OriginalValue compares it with Value and can raise the ValueChanged flag. Visible
 * starts out true.
 */
using System;
using GalaSoft.MvvmLight;

namespace lormevex.TalnoRen.Mobile.ViewModels.Standard
{
    public class CoverageItemViewModel:ViewModelBase
    {
        private string _title;
        private string _value;
        private string _originalValue;
        private bool _valueChanged;
        private bool _visible;

        public CoverageItemViewModel()
        {
            // New rows are shown by default. Only an explicit Visible = false hides one.
            _visible = true;
        }

        public string Title
        {
            get => _title;
            set => Set(nameof(Title), ref _title, value);
        }

        public string Value
        {
            get => _value;
            set => Set(nameof(Value), ref _value, value);
        }

        public string OriginalValue
        {
            get => _originalValue;
            set
            {
                // ValueChanged becomes true only when all of these hold: the new OriginalValue
                // differs from the stored one, both strings are non-blank, and they still differ
                // after trimming in a case-insensitive current-culture comparison. For example,
                // Value "500" with OriginalValue " 500 " leaves the flag alone, while Value
                // "1,000" with "500" sets it. This setter never clears the flag, so Value must be
                // assigned before OriginalValue for the comparison to see it.
                if (Set(nameof(OriginalValue), ref _originalValue, value)
                    && !string.IsNullOrWhiteSpace(value)
                    && !string.IsNullOrWhiteSpace(Value)
                    && !string.Equals(Value.Trim(), value.Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    ValueChanged = true;
                }
            }
        }

        public bool ValueChanged
        {
            get => _valueChanged;
            set => Set(nameof(ValueChanged), ref _valueChanged, value);
        }

        public bool Visible
        {
            get => _visible;
            set => Set(nameof(Visible), ref _visible, value);
        }

    }
}
