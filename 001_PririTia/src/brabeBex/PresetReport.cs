namespace PririTia.brabeBex
{
    /// <summary>
    /// One preset report of the Google Ads report page's preset list: its name, which is the
    /// report type the preset loader (AeJmWL) matches, and the group it is listed under.
    /// </summary>
    internal class PresetReport
    {
        public string Name { get; set; }

        public string Category { get; set; }
    }
}
