using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia.talnoTra
{
    /// <summary>
    /// The Microsoft Advertising connector as its pages and the engine's connector step reach it:
    /// the editor entry (OpenEditor), the argument lines handed to the report page, the customer,
    /// account, campaign and ad-group lists of a signed-in account and the column catalogue of a
    /// report type. Requests go to the API address of the token store (BingAdsOAuth.ApiUrl, a
    /// hidden string) with operation paths and header names that are product strings (empty here)
    /// and the JSON field names of the service's requests and replies.
    /// </summary>
    internal partial class Connector
    {
        /// <summary>The most recently constructed connector.</summary>
        internal static Connector Current;

        /// <summary>The pane whose step the connector serves.</summary>
        internal static WorkbookPane Pane { get; set; }

        /// <summary>Argument lines of the step being edited, read by the report page when it opens.</summary>
        internal static List<string> StepLines { get; set; } = new List<string>();

        internal static List<string> popParams => StepLines;

        /// <summary>
        /// Operation paths of the customer, ad account, campaign and ad-group queries (under
        /// BingAdsOAuth.ApiUrl) and the names of the request headers that carry the customer and the
        /// ad account. They are product strings that are not in the source, so the lists reach no
        /// service until they are given.
        /// </summary>
        internal static string AeCustomersPath = string.Empty;
        internal static string AeAccountsPath = string.Empty;
        internal static string AeCampaignsPath = string.Empty;
        internal static string AeAdGroupsPath = string.Empty;
        internal static string AeCustomerHeader = string.Empty;
        internal static string AeAccountHeader = string.Empty;

        public Connector()
        {
            Current = this;
        }

        public Connector(WorkbookPane pane)
        {
            Current = this;
            Pane = pane;
        }

        /// <summary>
        /// Editor entry of the engine's connector step: keeps the arguments for the page and opens
        /// the report page at the route it declares (the connector has no function names, so every
        /// selector opens it); the page's lines come back (the arguments unchanged when cancelled).
        /// </summary>
        public async Task<List<string>> OpenEditor(string AeVY0kJ, List<string> stepLines, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return stepLines; }
            StepLines = stepLines ?? new List<string>();
            return await Pane.OpenPageAsync(typeof(Reports).GetCustomAttribute<RouteAttribute>().Template, StepLines, 700d, 800d, cts);
        }

        #region lists of the signed-in account

        /// <summary>Customers the account can reach: id to name.</summary>
        internal static Task<Dictionary<string, string>> Ae6k5zx(string account, CancellationTokenSource cts)
            => AeQueryList(account, null, null, AeCustomersPath, "{\"CustomerNameFilter\":\"\",\"TopN\":1000}", "CustomersInfo", cts);

        /// <summary>Ad accounts of a customer: id to name.</summary>
        internal static Task<Dictionary<string, string>> AexXZ(string account, string customerId, CancellationTokenSource cts)
            => AeQueryList(account, customerId, null, AeAccountsPath, "{\"CustomerId\":" + JsonSerializer.Serialize(customerId) + ",\"OnlyParentAccounts\":false}", "AccountsInfo", cts);

        /// <summary>Campaigns of an ad account: id to name.</summary>
        internal static Task<Dictionary<string, string>> Ae2wk(string account, string customerId, string accountId, CancellationTokenSource cts)
            => AeQueryList(account, customerId, accountId, AeCampaignsPath, "{\"AccountId\":" + JsonSerializer.Serialize(accountId) + "}", "Campaigns", cts);

        /// <summary>Ad groups of a campaign: id to name.</summary>
        internal static Task<Dictionary<string, string>> AeWx(string account, string customerId, string accountId, string campaignId, CancellationTokenSource cts)
            => AeQueryList(account, customerId, accountId, AeAdGroupsPath, "{\"CampaignId\":" + JsonSerializer.Serialize(campaignId) + "}", "AdGroups", cts);

        /// <summary>
        /// Posts one query with the account's token and reads the Id and Name of each entry of the
        /// reply's list. An account without a token, an error reply or a cancelled call gives an
        /// empty list.
        /// </summary>
        private static async Task<Dictionary<string, string>> AeQueryList(string account, string customerId, string accountId, string operation, string body, string listName, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(account)) { return result; }
            if (account.StartsWith('*')) { account = account.Substring(1); }
            string token = await BingAdsOAuth.GetTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(token)) { return result; }
            NameValueCollection headers = new NameValueCollection();
            if (!string.IsNullOrEmpty(customerId)) { headers.Add(AeCustomerHeader, customerId); }
            if (!string.IsNullOrEmpty(accountId)) { headers.Add(AeAccountHeader, accountId); }
            string response = await raldaDex.SendRequestAsync("POST", BingAdsOAuth.ApiUrl + operation, token, headers, "application/json", body, false, 100, cts);
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(response) || response.StartsWith('!')) { return result; }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(response))
                {
                    if (document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty(listName, out JsonElement list) && list.ValueKind == JsonValueKind.Array)
                    {
                        foreach (JsonElement entry in list.EnumerateArray())
                        {
                            if (entry.ValueKind == JsonValueKind.Object && entry.TryGetProperty("Id", out JsonElement id))
                            {
                                string key = id.ToString();
                                string name = entry.TryGetProperty("Name", out JsonElement n) ? n.ToString() : key;
                                if (!result.ContainsKey(key)) { result.Add(key, name); }
                            }
                        }
                    }
                }
            }
            catch (JsonException) { }
            return result;
        }

        #endregion

        /// <summary>
        /// Column catalogue of a report type, read from the file of that name in the settings
        /// folder: one column per line (row 0 is the header) with its name, label and kind.
        /// Null when the type has no catalogue.
        /// </summary>
        internal List<ReportField> AeXjyQ(string reportType)
        {
            if (string.IsNullOrEmpty(reportType)) { return null; }
            List<List<string>> lists = raldaDex.AeYwb(raldaDex.CombinePath(raldaDex.UserRoot, reportType));
            if (lists.Count < 3) { return null; }
            List<ReportField> columns = new List<ReportField>();
            for (int i = 1; i < lists[0].Count; i++)
            {
                if (!string.IsNullOrEmpty(lists[0][i]))
                {
                    columns.Add(new ReportField { name = lists[0][i], DisplayName = lists[1][i] ?? lists[0][i], Type = lists[2][i] });
                }
            }
            return columns;
        }
    }
}
