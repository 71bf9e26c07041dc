/*
 * Validates an Entry as a currency amount while the user types. The behavior hooks TextChanged on
 * attach and unhooks it on detach. Each change recomputes IsValid, which flows out to the binding
 * source, and turns the text red when it is invalid.
 */
using System.Globalization;
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Behaviors
{
    public class CurrencyValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            ((Entry)bindable).TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            ((Entry)bindable).TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(bindable);
        }

        public static BindableProperty IsValidProperty = BindableProperty.Create("IsValid", typeof(bool), typeof(CurrencyValidationBehavior), null, BindingMode.OneWayToSource);

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }


        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            decimal test;
            // Text is valid when it is exactly the bare Strings.CurrencySymbol or parses as a
            // decimal under current-culture currency rules; e.g. "12.50" passes, while "12.5.0"
            // and an empty field fail.
            IsValid = args.NewTextValue == Strings.CurrencySymbol.ToString() || decimal.TryParse(
                args.NewTextValue,
                NumberStyles.Currency,
                CultureInfo.CurrentCulture,
                out test);

            ((Entry)sender).TextColor = IsValid ? Color.Default : Color.Red;
        }
    }
}
