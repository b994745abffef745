namespace PririTia
{
    /// <summary>
    /// A list entry of the report pages' field pickers: the value (Id), the text shown (Name) and
    /// the group it is listed under (Category).
    /// </summary>
    public class PickerItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }

        /// <summary>The Facebook Ads report page's pending text for the entry: written to the
        /// workbook when its picker closes (AdsReports.AebvG), then cleared.</summary>
        public string Ae72q0xy { get; set; }

        public PickerItem()
        {
        }

        public PickerItem(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public PickerItem(string id, string name, string category)
        {
            Id = id;
            Name = name;
            Category = category;
        }
    }
}
