using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia.elvaVo
{
    /// <summary>
    /// The LinkedIn Ads connector as its report page and the engine's connector step reach it: the
    /// editor entry (OpenEditor), the argument lines handed to the page, the field catalogue (field
    /// name to kind) and the ad account, campaign group, campaign and creative lists of an account.
    /// </summary>
    internal partial class Connector
    {
        /// <summary>The most recently constructed connector.</summary>
        internal static Connector Current = new Connector();

        /// <summary>The pane whose step the connector serves.</summary>
        internal static WorkbookPane Pane { get; set; }

        /// <summary>Argument lines of the step being edited, read by the report page when it opens.</summary>
        internal static List<string> StepLines { get; set; } = new List<string>();

        /// <summary>Report fields by name with their kind (g[6108] or another), read from the catalogue file.</summary>
        internal static Dictionary<string, string> FieldKinds { get; set; } = new Dictionary<string, string>();

        /// <summary>Service address of the LinkedIn Marketing API.</summary>
        internal static string ApiBaseUrl = string.Empty; // the service address is not in the source (hidden): requests fail here

        /// <summary>
        /// The protocol header every request sends (name and value), the list of ad accounts, the
        /// path before an ad account's id, and the lists of its campaign groups, campaigns and
        /// creatives after it (operation paths under ApiBaseUrl). They are product strings that are
        /// not in the source, so the lists reach no service until they are given.
        /// </summary>
        internal static string AeProtocolHeader = string.Empty;
        internal static string AeProtocolVersion = string.Empty;
        internal static string AeAccountsPath = string.Empty;
        internal static string AeAccountPath = string.Empty;
        internal static string AeCampaignGroupsPath = string.Empty;
        internal static string AeCampaignsPath = string.Empty;
        internal static string AeCreativesPath = string.Empty;

        public Connector()
        {
        }

        public Connector(WorkbookPane pane)
        {
            Current = this;
            Pane = pane;
        }

        /// <summary>
        /// Editor entry of the engine's connector step: keeps the arguments for the page and opens
        /// the report page at the route it declares (the connector has no function names, so every
        /// selector opens it); the page's lines come back.
        /// </summary>
        public async Task<List<string>> OpenEditor(string AeVY0kJ, List<string> stepLines, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return stepLines; }
            StepLines = stepLines ?? new List<string>();
            return await Pane.OpenPageAsync(typeof(Reports).GetCustomAttribute<RouteAttribute>().Template, StepLines, 700d, 800d, cts);
        }

        /// <summary>
        /// Display header from camel case: a capital starts a new word and a dot becomes a slash,
        /// for example "adGroup.name" becomes "Ad Group/Name".
        /// </summary>
        internal static string DisplayNameFromCamelCase(string text)
        {
            if (text == null) { return null; }
            if (text.Length < 2) { return text.ToUpper(); }
            var result = new StringBuilder();
            result.Append(char.ToUpperInvariant(text[0]));
            bool upperNext = false;
            for (int i = 1; i < text.Length; ++i)
            {
                char ch = text[i];
                if (char.IsUpper(ch))
                {
                    result.Append(' ');
                    result.Append(ch);
                }
                else if (ch == '.')
                {
                    result.Append('/');
                    upperNext = true;
                }
                else if (upperNext)
                {
                    upperNext = false;
                    result.Append(char.ToUpperInvariant(ch));
                }
                else
                {
                    result.Append(ch);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// One list of the account's objects (path under the API address): id to name. An account
        /// without a token, an error reply or a cancelled call gives an empty list.
        /// </summary>
        internal static async Task<Dictionary<string, string>> AeQueryList(string account, string path, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(account)) { return result; }
            if (account.StartsWith('*')) { account = account.Substring(1); }
            string token = await OAuthTokenManager.GetValidAccessTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(token)) { return result; }
            NameValueCollection headers = new NameValueCollection { { AeProtocolHeader, AeProtocolVersion } };
            string response = await raldaDex.SendRequestAsync("GET", ApiBaseUrl + path, token, headers, "application/json", null, false, 100, cts);
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(response) || response.StartsWith('!')) { return result; }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(response))
                {
                    if (document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty("elements", out JsonElement list) && list.ValueKind == JsonValueKind.Array)
                    {
                        foreach (JsonElement entry in list.EnumerateArray())
                        {
                            if (entry.ValueKind == JsonValueKind.Object && entry.TryGetProperty("id", out JsonElement id))
                            {
                                string key = id.ToString();
                                string name = entry.TryGetProperty("name", out JsonElement n) ? n.ToString() : key;
                                if (!result.ContainsKey(key)) { result.Add(key, name); }
                            }
                        }
                    }
                }
            }
            catch (JsonException) { }
            return result;
        }
    }
}
