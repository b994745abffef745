using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// The names under which the connector's pieces call each other. Most of the connector's
    /// members are declared under readable names (Connector.Json/.AdAccounts/.AdData/.Parameters.cs) while the report code
    /// calls them under the obfuscated names; each name here forwards to the member that does
    /// the job.
    /// </summary>
    internal partial class Connector
    {
        #region the step's settings (Connector.Parameters.cs)

        /// <summary>The step setting as text (see GetParameter).</summary>
        internal string GetSetting(string name) => GetParameter(name);

        /// <summary>True when the step setting holds the "true" value (see IsParameterTrue).</summary>
        internal bool IsSettingTrue(string name) => IsParameterTrue(name);

        /// <summary>A campaign filter setting ("operator~value") as the step holds it.</summary>
        private string Get_Campaign_Filter(string name) => GetParameter(name);

        /// <summary>The report's start date in the format given (see GetStartDate).</summary>
        private Task<string> Aejxw5z(string format, CancellationTokenSource cts) => GetStartDate(format, cts);

        /// <summary>The report's end date in the format given (see GetEndDate).</summary>
        private Task<string> AejWz5k(string format, CancellationTokenSource cts) => GetEndDate(format, cts);

        /// <summary>Fills the open end of a date range from the period setting (see ApplyPeriodLength).</summary>
        private void FillDateRangeFromPeriod(ref string startDate, ref string endDate, string format) => ApplyPeriodLength(ref startDate, ref endDate, format);

        /// <summary>The field titles read from the settings file (see LoadAutoNames).</summary>
        internal AutoName[] GetFieldTitles() => LoadAutoNames();

        #endregion

        #region field lists (Connector.Parameters.cs)

        /// <summary>Keys left out when a response row is flattened: none.</summary>
        internal string[] SkippedFields => emptyFields;

        /// <summary>The ad accounts of the last account listing (Connector.AdData.cs), by id.</summary>
        internal Dictionary<string, Ad> Ae1jBW3v { get; } = new Dictionary<string, Ad>();

        /// <summary>The token source of the last call through OpenEditor.</summary>
        internal CancellationTokenSource Ae1xQv5v;

        /// <summary>The Graph API root the login requests are built on.</summary>
        internal static string aeMe => ApiBaseUrl;

        #endregion

        #region requests (Connector.Execute/.Http/.AdAccounts/.AdData/.Parameters.cs)

        /// <summary>Waits for the spacing between API calls (see ThrottleApiCall).</summary>
        private static Task WaitForRateLimit() => ThrottleApiCall();

        /// <summary>Waits for the spacing between API calls before a download.</summary>
        private static Task acquireConnectionSemaphore() => ThrottleApiCall();

        /// <summary>The text of a JSON value by its key (see GetJsonValue).</summary>
        private static string ReadJsonValue(string key, string json) => GetJsonValue(key, json);

        /// <summary>Flattens one decoded response object into table columns (see FlattenJson).</summary>
        private static void Aej3bJW(object o, ref Dictionary<int, object> rowValues,
                                    ref Dictionary<int, string> columnNames, ref bool hasRow,
                                    ref Dictionary<int, List<string>> textColumns, ref Dictionary<int, List<double?>> numberColumns,
                                    string prefix, bool nested, bool expandRows)
            => FlattenJson(o, ref rowValues, ref columnNames, ref hasRow, ref textColumns, ref numberColumns, prefix, nested, expandRows);

        /// <summary>Flattens one decoded response object into table columns (see FlattenJson).</summary>
        private void getResourceForSubresource(object o, ref Dictionary<int, object> rowValues,
                                    ref Dictionary<int, string> columnNames, ref bool hasRow,
                                    ref Dictionary<int, List<string>> textColumns, ref Dictionary<int, List<double?>> numberColumns,
                                    string prefix, bool nested, bool expandRows)
            => FlattenJson(o, ref rowValues, ref columnNames, ref hasRow, ref textColumns, ref numberColumns, prefix, nested, expandRows);

        #endregion

        #region the report page's load (AdsReports.razor.cs)

        /// <summary>
        /// Loads what the report page needs before it restores a saved report: the campaigns, ad
        /// sets and ads of the ad account the step names, and the titles of its derived fields
        /// (nameMap of the running connector). The account and ad account are read from the step's
        /// settings as Execute reads them (a cell reference when flagged, the current account for
        /// none or '*'). False when cancelled, when the step names no ad account, or when the load
        /// fails.
        /// </summary>
        internal async Task<bool> AeKJ0Y9k(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return false;

            string account = GetSetting(aeCore.g[580]);
            if (IsSettingTrue(aeCore.g[581]) && account.Contains(aeCore.g[190]))
            {
                account = await Pane.GetReferenceValueAsync(account, cts);
            }
            if (string.IsNullOrEmpty(account) || account.StartsWith('*'))
            {
                account = aeFacebookAdsLogin.GetTemplateCustomer();
            }

            string adAccount = GetSetting(aeCore.g[3363]);
            if (IsSettingTrue(aeCore.g[3364]) && adAccount.Contains(aeCore.g[190]))
            {
                adAccount = await Pane.GetReferenceValueAsync(adAccount, cts);
            }
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(adAccount)) return false;

            Connector running = Current ?? this;
            if (!await running.LoadAdAccountObjectsAsync(account, adAccount, true, cts)) return false;
            await running.getPageData(account, adAccount, cts);
            return !cts.IsCancellationRequested;
        }

        #endregion

        #region the engine's entry points (Connector.Steps.cs)

        /// <summary>The account the step names, made the current one (see AeV9xzx).</summary>
        private Task<object> AeQ0q5g5k(string AeV9jgZ, CancellationTokenSource cts) => AeV9xzx(cts);

        /// <summary>Runs the report the step describes (see Execute).</summary>
        private Task<object> Ae7g0jB(string AeV9jgZ, CancellationTokenSource cts) => Execute(AeV9jgZ, cts);

        #endregion
    }
}
