namespace PririTia.belveVia
{
    /// <summary>One property of a Google Analytics account: its id and display name.</summary>
    internal class AnalyticsProperty
    {
        internal string Id;
        internal string Name;
    }
}
