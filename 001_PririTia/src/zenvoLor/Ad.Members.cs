using System.Collections.Generic;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// An ad account as the account lookups of Connector.AdData.cs keep it: its state and the
    /// campaigns, ad sets and ads loaded for it.
    /// </summary>
    internal partial class Ad
    {
        internal string accountStatus { get; set; }

        internal List<AeCampaign> campaigns { get; set; } = new List<AeCampaign>();

        internal List<AdSet> adSets { get; set; } = new List<AdSet>();

        internal List<AeAd> ads { get; set; } = new List<AeAd>();
    }

    internal partial class AdSet
    {
        internal string accountID { get; set; }

        internal string campaignID { get; set; }
    }
}
