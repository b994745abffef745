namespace PririTia.zenvoLor
{
    /// <summary>
    /// An ad as the account lookups of Connector.AdData.cs read it.
    /// </summary>
    internal class AeAd
    {
        internal string id { get; set; }

        internal string name { get; set; }

        internal string accountID { get; set; }

        internal string campaignID { get; set; }

        internal string adSetID { get; set; }

        internal string createdTime { get; set; }
    }
}
