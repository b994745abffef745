using System.Collections.Generic;

namespace PririTia.zenvoLor
{
    internal class AdAccount
    {
        internal string id { get; set; }

        internal string name { get; set; }

        internal string accountId { get; set; }

    }


    /// <summary>
    /// Campaigns, ad sets and ads are flat lists. Their only links are the campaignId and adsetId
    /// strings, not object references.
    /// </summary>
    internal class AccountStructure
	{
        internal string id { get; set; }

        internal string name { get; set; }

        internal string currency { get; set; }

        /// <summary>
        /// Lists start empty, so they can be iterated without a null check unless a setter assigns
        /// null.
        /// </summary>
        internal List<Campaign> campaigns { get; set; } = new List<Campaign>();

        internal List<AdSet> adSets { get; set; } = new List<AdSet>();

        internal List<Ad> ads { get; set; } = new List<Ad>();

    }


    internal class Campaign
	{
        internal string id { get; set; }

        internal string name { get; set; }

        internal string status { get; set; }

        /// <summary>
        /// Times are kept as the text received; nothing here parses them.
        /// </summary>
        internal string createdTime { get; set; }

        internal string objective { get; set; }

        internal string buyingType { get; set; }

    }
    internal partial class AdSet
	{
        internal string id { get; set; }

        internal string name { get; set; }

        internal string status { get; set; }

        internal string campaignId { get; set; }

        internal string createdTime { get; set; }

    }

    internal partial class Ad
	{
        internal string id { get; set; }

        internal string name { get; set; }

        internal string status { get; set; }

        internal string campaignId { get; set; }

        internal string adsetId { get; set; }

        internal string createdTime { get; set; }

    }



    internal class FieldDefinition
    {
        internal string Name { get; set; }

        internal string Label { get; set; }

        internal string DataType { get; set; }

        internal string Description { get; set; }
    }








}
