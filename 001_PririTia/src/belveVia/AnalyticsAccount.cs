using System.Collections.Generic;

namespace PririTia.belveVia
{
    /// <summary>One Google Analytics account of a connection: its id, display name and properties.</summary>
    internal class AnalyticsAccount
    {
        internal string Id;
        internal string Name;
        internal List<AnalyticsProperty> Properties = new List<AnalyticsProperty>();
    }
}
