namespace PririTia
{
    /// <summary>
    /// An entry of the pages' lists and pickers: the value passed on (Key) and the text shown
    /// (Value). The Facebook Ads report page also keeps, for an entry it writes to the workbook,
    /// the cells it stands on (ReportRange).
    /// </summary>
    public class Item
    {
        public string Key { get; set; }
        public string Value { get; set; }

        internal zenvoLor.ReportRange ReportRange { get; set; }

        /// <summary>An entry whose value is its text (a placeholder line of a list).</summary>
        public Item(string text) : this(text, text)
        {
        }

        public Item(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
