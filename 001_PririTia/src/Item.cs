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

        /// <summary>The key the program works with.</summary>
        public string Key { get; set; }

        /// <summary>The text shown for the key.</summary>
        public string Value { get; set; }
    }
}
