/*
 * Formats phone input against a mask as the user types. Setting Mask records every non-'X'
 * character by its index as a literal, and each text change either trims invalid input or inserts
 * missing literals. Writing entry.Text raises TextChanged again, so the handler reruns on its own
 * output and stops once it makes no change.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Behaviors
{
    public class MaskedPhoneBehavior : Behavior<Entry>
    {
        private IDictionary<int, char> _positions;

        private string _mask = "";
        public string Mask
        {
            get
            {
                return _mask;
            }
            set
            {
                _mask = value;
                SetPositions();

            }
        }

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void SetPositions()
        {
            // An empty or null mask turns formatting off by clearing the literal positions.
            if (string.IsNullOrEmpty(this.Mask))
            {
                _positions = null;
                return;
            }
            var dict = new Dictionary<int, char>();
            for (int i = 0; i < Mask.Length; i++)
            {
                if (Mask[i] != 'X')
                    dict.Add(i, Mask[i]);
            }
            _positions = dict;
        }
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var entry = sender as Entry;
            var entryText = entry.Text;

            if (string.IsNullOrWhiteSpace(entryText) || _positions == null)
                return; //Nothing to do
            //If replacement is too long or last char is not a digit
            if (entryText.Length > _mask.Length || (entryText.Length > 0 && !Char.IsDigit(entryText[entryText.Length - 1])))
            {
                // Drops the last character when the text outgrows the mask or ends in a non-digit.
                // The raised event repeats this, so backspacing "(123) 4" to "(123) " removes the
                // space and then ')', leaving "(123".
                entry.Text = entryText.Remove(entryText.Length - 1);
                return;
            }
            //Add position characters
            foreach (var item in _positions)
            {
                if (entryText.Length >= (item.Key + 1))
                {
                    var maskChar = item.Value.ToString();
                    if (entryText.Substring(item.Key, 1) != maskChar)
                    {
                        // Positions were added in ascending order, and each insert shifts later
                        // characters right; with mask "(XXX) XXX-XXXX", text "(1234" gets ')' at 4
                        // and then ' ' at 5, giving "(123) 4".
                        entryText = entryText.Insert(item.Key, maskChar);
                    }
                }
            }

            //this check avoids a recursion loop
            if (entry.Text != entryText)
                entry.Text = entryText;
        }
    }
}
