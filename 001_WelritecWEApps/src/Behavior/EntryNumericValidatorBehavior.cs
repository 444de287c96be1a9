/*
 * Colours an attached Entry red while its text is not a valid 64-bit integer; the text itself is
 * never altered.
 */
using Xamarin.Forms;

namespace Welritec.WE.Apps.Behavior
{
    public class EntryNumericValidatorBehavior : Behavior<Entry>
	{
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

		void OnEntryTextChanged(object sender, TextChangedEventArgs args)
		{
			// Empty text, decimals and values outside the long range turn red; "-12" passes.
			bool isValid = long.TryParse(args.NewTextValue, out _);

			((Entry)sender).TextColor = isValid ? Color.Default : Color.Red;
		}
	}
}
