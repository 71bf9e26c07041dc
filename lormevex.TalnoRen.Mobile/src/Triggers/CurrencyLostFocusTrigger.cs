/*
 * Trigger action that turns an Entry's text into a non-negative amount with two decimals,
 * stripping leading zeros first.
 */
using System;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Triggers
{
    public class CurrencyLostFocusTrigger : TriggerAction<Entry>
    {
        protected override void Invoke(Entry entry)
        {
            // Only text longer than one character is trimmed, so "007.5" becomes "7.5" and "0.5"
            // becomes ".5" and then "0.5" again.
            if (entry.Text != null && entry.Text.Length > 1)
            {
                if (entry.Text.Substring(0, 1).Equals("0"))
                {
                    entry.Text = entry.Text.TrimStart('0');
                }

                var text = entry.Text;
                if (text.StartsWith("."))
                {
                    entry.Text = "0" + text;
                }
            }
            // Text made only of zeros, such as "00", trims to empty and is left blank.
            if (string.IsNullOrEmpty(entry.Text))
                return;

            decimal formatted;
            // Unparsable text leaves formatted at 0, so it is shown as "0.00".
            decimal.TryParse(entry.Text, out formatted);
            if (formatted < 0)
                formatted = 0;
            entry.Text = formatted.ToString("0.00");
        }
    }
}
