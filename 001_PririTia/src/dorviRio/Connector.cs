using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace PririTia.dorviRio
{
    /// <summary>
    /// The Google Business Profile connector (not in the source) as its report page and the
    /// engine's connector step reach it: the Business Profile accounts of a login account and
    /// their locations (entries "name, separator, id", the page's lists), the editor entry that
    /// opens the page (OpenEditor) and the run of the lines the page writes (RunFunction), written from
    /// the sibling connectors (brabeBex, melnoMex) on the public Business Profile APIs (account
    /// management, business information, performance) with the tokens of the store BusinessProfileAccounts.
    /// </summary>
    internal partial class Connector
    {
        /// <summary>The most recently constructed connector.</summary>
        internal static Connector Current = new Connector();

        /// <summary>The pane whose step the connector serves.</summary>
        internal static WorkbookPane Pane { get; set; }

        /// <summary>
        /// Service addresses of the account management, business information and performance APIs,
        /// the operation paths under them (the accounts list; before and after an account's id for
        /// its locations; before and after a location's id for its daily metrics) and the header of
        /// the report's date column. They are product strings that are not in the source, so the
        /// lists and the run reach no service until they are given.
        /// </summary>
        internal static string AccountsAddress = string.Empty;
        internal static string LocationsAddress = string.Empty;
        internal static string PerformanceAddress = string.Empty;
        internal static string AccountsPath = string.Empty;
        internal static string LocationsPath = string.Empty;
        internal static string LocationsQuery = string.Empty;
        internal static string PerformancePath = string.Empty;
        internal static string PerformanceQuery = string.Empty;
        internal static string DateHeader = string.Empty;

        public Connector()
        {
        }

        public Connector(WorkbookPane pane)
        {
            Current = this;
            Pane = pane;
        }

        /// <summary>
        /// Editor entry of the engine's connector step: opens the report page at the route the page
        /// declares with the step's lines (the names the editor step gives this connector's
        /// functions are not in the source, so every selector opens it); the page's lines come back.
        /// </summary>
        public async Task<List<string>> OpenEditor(string AeVY0kJ, List<string> stepLines, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return stepLines; }
            return await Pane.OpenPageAsync(typeof(PerformanceReport).GetCustomAttribute<RouteAttribute>().Template, stepLines ?? new List<string>(), 700d, 800d, cts);
        }

        /// <summary>
        /// Runs the connector function the step names; the report of the page's lines is the
        /// function the sibling Google connector runs as its report (aeCore.AeO8q). An unknown
        /// function or a cancelled token gives null.
        /// </summary>
        public async Task<object> RunFunction(string AeVY0kJ, string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            object result = null;
            if (AeVY0kJ == aeCore.AeO8q)
            {
                result = await AeRunReportAsync(cts);
            }
            return result;
        }

        /// <summary>
        /// The Business Profile accounts the login account can reach, as "name, separator, id";
        /// no account, no token, a refused request or a cancelled call gives what was read so far.
        /// </summary>
        internal async Task<List<string>> GetBusinessAccountsAsync(string account, CancellationTokenSource cts)
        {
            List<string> entries = new List<string>();
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(account)) { return entries; }
            string token = await BusinessProfileAccounts.GetTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(token)) { return entries; }
            await AeReadListAsync(AccountsAddress + AccountsPath, token, "accounts", "accountName", entries, cts);
            return entries;
        }

        /// <summary>
        /// The locations of a Business Profile account (its id, what follows the separator), as
        /// "title, separator, id"; as GetBusinessAccountsAsync for errors.
        /// </summary>
        internal async Task<List<string>> GetBusinessLocationsAsync(string account, string businessAccountId, CancellationTokenSource cts)
        {
            List<string> entries = new List<string>();
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(account) || string.IsNullOrEmpty(businessAccountId)) { return entries; }
            string token = await BusinessProfileAccounts.GetTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(token)) { return entries; }
            await AeReadListAsync(LocationsAddress + LocationsPath + Uri.EscapeDataString(businessAccountId) + LocationsQuery, token, "locations", "title", entries, cts);
            return entries;
        }

        /// <summary>
        /// Reads every page of a list reply: each item's display field, the separator, and the id
        /// ending its resource name ("accounts/123" gives "123").
        /// </summary>
        private static async Task AeReadListAsync(string url, string token, string listName, string titleName, List<string> entries, CancellationTokenSource cts)
        {
            string pageToken = null;
            do
            {
                await aeCore.WaitForRateLimit();
                string address = pageToken == null ? url : url + "&pageToken=" + Uri.EscapeDataString(pageToken);
                string response = await aeCore.SendRequestAsync("GET", address, token, null, "application/json", null, false, 100, cts);
                if (cts.IsCancellationRequested || string.IsNullOrEmpty(response) || response.StartsWith('!')) { return; }
                pageToken = null;
                try
                {
                    using (JsonDocument document = JsonDocument.Parse(response))
                    {
                        JsonElement root = document.RootElement;
                        if (root.ValueKind != JsonValueKind.Object) { return; }
                        if (root.TryGetProperty(listName, out JsonElement list) && list.ValueKind == JsonValueKind.Array)
                        {
                            foreach (JsonElement item in list.EnumerateArray())
                            {
                                if (item.ValueKind != JsonValueKind.Object || !item.TryGetProperty("name", out JsonElement name)) { continue; }
                                string id = name.ToString();
                                id = id.Substring(id.LastIndexOf('/') + 1);
                                string title = item.TryGetProperty(titleName, out JsonElement text) ? text.ToString() : id;
                                entries.Add(title + aeCore.MessageSeparator + id);
                            }
                        }
                        if (root.TryGetProperty("nextPageToken", out JsonElement next) && !string.IsNullOrEmpty(next.ToString()))
                        {
                            pageToken = next.ToString();
                        }
                    }
                }
                catch (JsonException) { return; }
            } while (pageToken != null);
        }

        /// <summary>
        /// The report of the page's lines: the daily values of the chosen metrics of the chosen
        /// location between the start and end dates, one row a day (a date column, then one
        /// column a metric), or one row of totals when the lines ask for a summary. The account is
        /// the one named, the one in the cell named (flagged by the page), else the default one.
        /// Start and end are read from a date or from a cell; the other date choices (relative
        /// starts, presets, periods) are product strings, so their requests go without that date
        /// and the service's refusal is the step's answer. A refused request gives its error table.
        /// </summary>
        private async Task<object> AeRunReportAsync(CancellationTokenSource cts)
        {
            string account = Pane.GetSetting(aeCore.g[787]);
            if (Pane.HasSetting(aeCore.g[1298]))
            {
                account = await Pane.GetReferenceValueAsync(account, cts) ?? string.Empty;
            }
            if (string.IsNullOrEmpty(account) || account.StartsWith('*'))
            {
                account = BusinessProfileAccounts.GetDefaultAccount();
            }
            string location = Pane.GetSetting(aeCore.g[3844]);
            List<string> metrics = Pane.GetSetting(aeCore.g[2118]).Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            string start = await AeDateAsync(aeCore.g[870], aeCore.g[872], cts);
            string end = await AeDateAsync(aeCore.g[875], aeCore.g[877], cts);
            if (cts.IsCancellationRequested) { return null; }

            StringBuilder url = new StringBuilder(PerformanceAddress);
            url.Append(PerformancePath).Append(Uri.EscapeDataString(location)).Append(PerformanceQuery);
            foreach (string metric in metrics)
            {
                url.Append("dailyMetrics=").Append(Uri.EscapeDataString(metric)).Append('&');
            }
            AeAppendDate(url, "startDate", start);
            AeAppendDate(url, "endDate", end);

            string token = await BusinessProfileAccounts.GetTokenAsync(account, false, cts);
            await aeCore.WaitForRateLimit();
            string response = await aeCore.SendRequestAsync("GET", url.ToString().TrimEnd('&', '?'), token, null, "application/json", null, false, 100, cts);
            if (cts.IsCancellationRequested) { return null; }
            if (string.IsNullOrEmpty(response)) { return aeCore.ErrorTable("!Error " + aeCore.g[2098]); }
            if (response.StartsWith('!')) { return aeCore.ErrorTable(response); }
            return new aeTable().AppendArrayRows(AeReportRows(response, metrics, Pane.HasSetting(aeCore.g[3238])));
        }

        /// <summary>A date setting: the date itself, else the value of the cell the custom setting names ("yyyy-MM-dd").</summary>
        private async Task<string> AeDateAsync(string dateName, string cellName, CancellationTokenSource cts)
        {
            string date = Pane.GetSetting(dateName);
            if (string.IsNullOrEmpty(date) && !string.IsNullOrEmpty(Pane.GetSetting(cellName)))
            {
                date = await Pane.GetReferenceValueAsync(Pane.GetSetting(cellName), "yyyy-MM-dd", cts);
            }
            return date;
        }

        /// <summary>Adds a date of the range as the year, month and day the service takes.</summary>
        private static void AeAppendDate(StringBuilder url, string name, string date)
        {
            if (!DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day)) { return; }
            url.Append("dailyRange.").Append(name).Append(".year=").Append(day.Year).Append('&');
            url.Append("dailyRange.").Append(name).Append(".month=").Append(day.Month).Append('&');
            url.Append("dailyRange.").Append(name).Append(".day=").Append(day.Day).Append('&');
        }

        /// <summary>
        /// The reply's time series as rows under a header row: a date ("yyyy-MM-dd") and the
        /// metrics in the order asked, a day without a value counting 0; with summary, one row of
        /// each metric's total.
        /// </summary>
        private static object[,] AeReportRows(string response, List<string> metrics, bool summary)
        {
            SortedDictionary<string, Dictionary<string, double>> days = new SortedDictionary<string, Dictionary<string, double>>(StringComparer.Ordinal);
            using (JsonDocument document = JsonDocument.Parse(response))
            {
                JsonElement root = document.RootElement;
                if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("multiDailyMetricTimeSeries", out JsonElement groups) && groups.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement group in groups.EnumerateArray())
                    {
                        if (group.ValueKind != JsonValueKind.Object || !group.TryGetProperty("dailyMetricTimeSeries", out JsonElement series) || series.ValueKind != JsonValueKind.Array) { continue; }
                        foreach (JsonElement one in series.EnumerateArray())
                        {
                            if (one.ValueKind != JsonValueKind.Object || !one.TryGetProperty("dailyMetric", out JsonElement metric)) { continue; }
                            if (!metrics.Contains(metric.ToString())) { metrics.Add(metric.ToString()); }
                            if (!one.TryGetProperty("timeSeries", out JsonElement timeSeries) || timeSeries.ValueKind != JsonValueKind.Object
                                || !timeSeries.TryGetProperty("datedValues", out JsonElement values) || values.ValueKind != JsonValueKind.Array) { continue; }
                            foreach (JsonElement value in values.EnumerateArray())
                            {
                                if (value.ValueKind != JsonValueKind.Object || !value.TryGetProperty("date", out JsonElement date) || date.ValueKind != JsonValueKind.Object) { continue; }
                                string day = AePart(date, "year", 4) + "-" + AePart(date, "month", 2) + "-" + AePart(date, "day", 2);
                                double number = 0;
                                if (value.TryGetProperty("value", out JsonElement text))
                                {
                                    double.TryParse(text.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
                                }
                                if (!days.ContainsKey(day)) { days[day] = new Dictionary<string, double>(); }
                                days[day][metric.ToString()] = number;
                            }
                        }
                    }
                }
            }

            int first = summary ? 0 : 1;
            object[,] rows = new object[summary ? 2 : days.Count + 1, metrics.Count + first];
            if (!summary) { rows[0, 0] = DateHeader; }
            for (int column = 0; column < metrics.Count; column++)
            {
                rows[0, column + first] = metrics[column];
                if (summary) { rows[1, column] = days.Values.Sum(day => day.TryGetValue(metrics[column], out double number) ? number : 0); }
            }
            if (!summary)
            {
                int row = 1;
                foreach (KeyValuePair<string, Dictionary<string, double>> day in days)
                {
                    rows[row, 0] = day.Key;
                    for (int column = 0; column < metrics.Count; column++)
                    {
                        rows[row, column + 1] = day.Value.TryGetValue(metrics[column], out double number) ? number : 0d;
                    }
                    row++;
                }
            }
            return rows;
        }

        private static string AePart(JsonElement date, string name, int width)
        {
            return date.TryGetProperty(name, out JsonElement part) ? part.ToString().PadLeft(width, '0') : new string('0', width);
        }
    }
}
