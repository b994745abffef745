namespace PririTia
{
    /// <summary>
    /// A key and the text shown for it: the entries of the connectors' lists and pickers (friendly
    /// names of dimensions and values, accounts, report choices).
    /// </summary>
    public class Item
    {
        public Item(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>An entry whose key is its text (the Google Sheets editors' loading line).</summary>
        public Item(string text) : this(text, text)
        {
        }

        /// <summary>The key the program works with.</summary>
        public string Key { get; set; }

        /// <summary>The text shown for the key.</summary>
        public string Value { get; set; }

        /// <summary>The cells the Facebook Ads report page writes the entry to (AdsReports.AebvG).</summary>
        internal zenvoLor.ReportRange ReportRange { get; set; }
    }
}
