using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia.belveVia
{
    internal partial class Connector
    {
        internal static Connector Current;

        public static WorkbookPane Pane { get; set; } = null;

        public static string ServiceName { get; } = "Google Analytics";

        /// <summary>
        /// Base addresses of the Admin and Data services. They are product strings that are not
        /// in the source, so requests built on them fail until they are given.
        /// </summary>
        internal static string AeQQ9z1j = string.Empty;
        internal static string Ae1g7yz = string.Empty;
        internal static string Ae0qj8kY = string.Empty;

        /// <summary>Rows per page that the request builders cap at (maxResults, the page-size limit).</summary>
        private int PageSizeLimit => maxResults;

        /// <summary>Account summaries by connection name, kept for the session.</summary>
        internal static Dictionary<string, List<AnalyticsAccount>> AccountSummariesByConnection = new Dictionary<string, List<AnalyticsAccount>>();

        /// <summary>Metadata of the property loaded last: items by API name, and deprecated names to new names.</summary>
        internal static Dictionary<string, MetadataField> MetadataByApiName = new Dictionary<string, MetadataField>();
        internal static Dictionary<string, string> ApiNamesByDeprecatedName = new Dictionary<string, string>();
        internal static string AeQX3gG;

        /// <summary>
        /// Connector options (name to value), kept in the options file of the data folder; the
        /// report page reads it as Connector.ConnectorOptions (custom metric names).
        /// </summary>
        internal static Dictionary<string, string> ConnectorOptions = new Dictionary<string, string>();

        /// <summary>Name of the options file; a product string that is not in the source.</summary>
        private string AeX7x2jV = string.Empty;

        /// <summary>True while a flattened JSON row has cells not yet committed.</summary>
        private bool AexKV6g;

        /// <summary>Last request time (UTC ticks) of the Data API throttle.</summary>
        private static long Ae4jbG3w = 0;

        /// <summary>Id of the property whose quota was read last (the runs pass the property as the query id).</summary>
        internal string Aejb3yQ;

        /// <summary>Property quota left after the last report: tokens per day, per hour, concurrent requests, server errors.</summary>
        internal double AeQvJB;
        internal double AeQX8bx;
        internal double Aex5zJ;
        internal double AeyJ;

        /// <summary>
        /// The engine's connector step (WorkbookPane.Ae5hzd6s) builds the connector with the pane and
        /// calls RunFunction, as for the other connectors; this version's dispatcher is
        /// Get_Specific_Data_From_Family.
        /// </summary>
        public Task<object> RunFunction(string AeVY0kJ, string AeV9jgZ, CancellationTokenSource cts) => Get_Specific_Data_From_Family(AeVY0kJ, AeV9jgZ, cts);

        /// <summary>
        /// The editor entry of the engine's connector step (WorkbookPane.Connectors calls it on every connector
        /// by its type name): the step's lines go to the report page's settings loader
        /// (GA4Reports.Ae8kg5g5y, read by GA4Reports.SavedParameters.razor.cs) and the report page opens with
        /// them at the route it declares; the page's lines come back. The names the editor step
        /// gives this connector's functions are not in the source (those Get_Specific_Data_From_Family
        /// compares are the run's), so every selector opens the page.
        /// </summary>
        public async Task<List<string>> OpenEditor(string AeVY0kJ, List<string> stepLines, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return stepLines; }
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            GA4Reports.Ae8kg5g5y = stepLines;
            return await Pane.OpenPageAsync(typeof(GA4Reports).GetCustomAttribute<RouteAttribute>().Template, stepLines ?? new List<string>(), 700d, 800d, cts);
        }

        /// <summary>The dimension and metric catalogue of a property (Load_Metadata).</summary>
        internal Task<string> AejzqW(string connectionName, string propertyId, CancellationTokenSource cts) => Load_Metadata(connectionName, propertyId, cts);

        /// <summary>As above, on a token (the report page's settings loader has one).</summary>
        internal Task<string> AejzqW(string connectionName, string propertyId, CancellationToken token) => Load_Metadata(connectionName, propertyId, CancellationTokenSource.CreateLinkedTokenSource(token));

        /// <summary>
        /// The chosen dimensions and metrics as the step's setting lines ("set name=value", the
        /// form the report page writes), dimensions first; the page copies them to the clipboard.
        /// </summary>
        internal static string AeywX(List<string> dimensions, List<string> metrics)
        {
            return "set " + raldaDex.g[3789] + "=" + string.Join(",", dimensions) + Environment.NewLine
                + "set " + raldaDex.g[2227] + "=" + string.Join(",", metrics);
        }

        /// <summary>The compatibility check of the chosen fields (CheckCompatibilityAsync).</summary>
        internal Task<string> Aejq1kb(string connectionName, string propertyId, List<string> dimensions, List<string> metrics, string dimensionFilter, string metricFilter, CancellationTokenSource cts)
            => CheckCompatibilityAsync(connectionName, propertyId, dimensions, metrics, dimensionFilter, metricFilter, cts);

        /// <summary>Expiry check of a stored token, as aeCore makes it for every account store.</summary>
        internal static bool Ae4jxgj(string expiry) => raldaDex.Ae4jxgj(expiry);

        /// <summary>A field of a JSON text (GetJsonValue).</summary>
        private static string ReadJsonValue(string key, string json) => GetJsonValue(key, json);

        /// <summary>The cell of a decoded table by column name (GetCellValue).</summary>
        private static string AeJq4gj(Dictionary<string, int> columns, object[,] table, string key, int row) => GetCellValue(columns, table, key, row);

        /// <summary>The Admin service throttle (ThrottleAsync).</summary>
        private static Task WaitForRateLimit() => ThrottleAsync();

        /// <summary>Swaps two heap entries, and their original positions with them.</summary>
        private static void Aex7vwy<T>(int i, int j, ref T[] values, ref int[] index)
        {
            T value = values[i];
            values[i] = values[j];
            values[j] = value;
            int position = index[i];
            index[i] = index[j];
            index[j] = position;
        }

        /// <summary>
        /// Makes the connection named in the step (or the default one, for an empty name or one
        /// starting with '*') the default connection.
        /// </summary>
        public async Task<object> AeQ0q5g5k(string connectionName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            string profile = Pane.GetSetting(raldaDex.g[580]);
            if (string.IsNullOrEmpty(profile) || profile.StartsWith('*'))
            {
                profile = AnalyticsAccounts.GetDefaultAccount();
            }
            AnalyticsAccounts.SetDefaultAccount(profile);
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            return raldaDex.ErrorTable($"{raldaDex.g[3529]}{raldaDex.MessageSeparator}{profile}");
        }
    }
}
