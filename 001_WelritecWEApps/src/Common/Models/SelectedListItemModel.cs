/*
 * A value-and-text pair for pick lists in which the string Value is the only stored key; IntValue
 * is a view over it that parses on read and formats on write, and the constructors fill Value
 * through either path.
 */
namespace Welritec.WE.Apps.Common.Models
{
    public class SelectedListItemModel
    {
        public SelectedListItemModel()
        {
        }

        public SelectedListItemModel(int value, string text)
        {
            IntValue = value;
            Text = text;
        }

        public SelectedListItemModel(int value, string text, string AdditionalValue)
        {
            IntValue = value;
            Text = text;
            this.AdditionalValue = AdditionalValue;
        }

        public SelectedListItemModel(string value, string text)
        {
            Value = value;
            Text = text;
        }

        /// <summary>
        /// Reading parses Value each time: "42" gives 42, while null, "" or "abc" give null;
        /// writing null clears Value.
        /// </summary>
        public int? IntValue
        {
            get
            {
                int result;
                if (int.TryParse(Value, out result))
                {
                    return result;
                }

                return null;
            }
            set
            {
                Value = value.HasValue ? value.ToString() : null;
            }
        }

        public string AdditionalValue { get; set; }

        public string Value { get; set; }

        public string Text { get; set; }
    }
}
