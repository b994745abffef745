namespace PririTia.zenvoLor
{
    /// <summary>
    /// A campaign as the account lookups of Connector.AdData.cs read it.
    /// </summary>
    internal class AeCampaign
    {
        internal string id { get; set; }

        internal string name { get; set; }

        internal string accountID { get; set; }

        internal string createdTime { get; set; }

        internal string updatedTime { get; set; }

        internal string bidStrategy { get; set; }
    }
}
