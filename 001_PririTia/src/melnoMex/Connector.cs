using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia.melnoMex
{
    /// <summary>
    /// The Bing Webmaster connector as its report page and the engine's connector step reach it:
    /// the editor entry (OpenEditor), the argument lines handed to the page, and the sites of an
    /// account key.
    /// </summary>
    internal partial class Connector
    {
        /// <summary>The most recently constructed connector.</summary>
        internal static Connector Current = new Connector();

        /// <summary>The pane whose step the connector serves.</summary>
        internal static WorkbookPane Pane { get; set; }

        /// <summary>Argument lines of the step being edited, read by the report page when it opens.</summary>
        internal static List<string> StepLines { get; set; } = new List<string>();

        internal static List<string> FunctionArguments => StepLines;

        /// <summary>Service address of the Bing Webmaster API.</summary>
        internal static string ApiBaseUrl = string.Empty; // the service address is not in the source (hidden): requests fail here

        /// <summary>
        /// The operation path of the site list under ApiBaseUrl, up to the account key it ends with;
        /// a product string that is not in the source, so the list reaches no service until it is given.
        /// </summary>
        internal static string AeSitesPath = string.Empty;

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
        /// Sites registered for the account key; an unknown key, an error reply or a
        /// cancelled call gives an empty list.
        /// </summary>
        internal async Task<List<string>> Aej4x4wj(string account, CancellationTokenSource cts)
        {
            List<string> sites = new List<string>();
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(account)) { return sites; }
            string key = await BingAccounts.GetTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(key)) { return sites; }
            string response = await raldaDex.SendRequestAsync("GET", ApiBaseUrl + AeSitesPath + raldaDex.AeX7v1b1b(key), null, null, "application/json", null, false, 100, cts);
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(response) || response.StartsWith('!')) { return sites; }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(response))
                {
                    if (document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty("d", out JsonElement list) && list.ValueKind == JsonValueKind.Array)
                    {
                        foreach (JsonElement site in list.EnumerateArray())
                        {
                            if (site.ValueKind == JsonValueKind.Object && site.TryGetProperty("Url", out JsonElement url) && !sites.Contains(url.ToString()))
                            {
                                sites.Add(url.ToString());
                            }
                        }
                    }
                }
            }
            catch (JsonException) { }
            return sites;
        }
    }
}
