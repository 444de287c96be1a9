namespace Welritec.WE.Common.DTOs
{
    /// <summary>
    /// List item that stores its key as a string; IntValue reads and writes the same key as a
    /// number.
    /// </summary>
    public class SelectedListItemDto
    {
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
