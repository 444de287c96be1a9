/*
 * Keeps an attached Entry's text at most MaxLength characters long by trimming its end.
 */
using Xamarin.Forms;

namespace Welritec.WE.Apps.Behavior
{
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            // Setting Text raises TextChanged again, so the handler repeats until the length fits.
            // With MaxLength 5, pasting 8 characters trims to 7, then 6, then 5. Null text
            // compares false and is left alone.
            if (entry.Text?.Length > MaxLength)
            {
                string stringToDisplay = entry.Text;
                stringToDisplay = stringToDisplay.Remove(stringToDisplay.Length - 1);
                entry.Text = stringToDisplay;
            }
        }
    }
}
