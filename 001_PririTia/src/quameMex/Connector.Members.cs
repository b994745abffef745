using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.quameMex
{
    /// <summary>
    /// The connector's entry points for the engine and the names under which its pieces call each
    /// other. The engine's connector step (WorkbookPane) creates the connector with the pane and calls
    /// RunFunction with the function the step names, as it does for the Facebook Ads connector
    /// (zenvoLor/Connector.Steps.cs); the settings and date helpers of Connector.Settings/.DateRange.cs are declared
    /// under readable names and reached here under the names the report code uses.
    /// </summary>
    partial class Connector
    {
        /// <summary>The pane whose step runs the connector; its settings are the step's settings.</summary>
        public static WorkbookPane Pane { get; set; } = null;

        /// <summary>The first character of the names of the step's settings.</summary>
        private const string ae = "ᴁ";

        /// <summary>The Graph API root the requests are built on (the Facebook Ads connector's).</summary>
        internal static string ApiBaseUrl => zenvoLor.Connector.ApiBaseUrl;

        /// <summary>
        /// Page tokens already known, by page id; a page found here needs no token lookup. Nothing
        /// fills it here, so every run looks the token up.
        /// </summary>
        internal List<FacebookObjectToken> Aej0bWx = new List<FacebookObjectToken>();

        /// <summary>
        /// The step's lines the editor entry point (OpenEditor) was last given; the Pages report page
        /// restores its choices from them when it opens (PageInsights.ReloadAsync).
        /// </summary>
        internal static List<string> StepLines { get; set; } = [];

        public Connector()
        {
        }

        public Connector(WorkbookPane pane)
        {
            Current = this;
            Pane = pane;
        }

        #region the engine's entry points

        /// <summary>
        /// Offers the pane's pick lists for the query types it knows; any other type, or a
        /// cancelled token, gives the list back unchanged.
        /// </summary>
        public async Task<List<string>> OpenEditor(string AeVY0kJ, List<string> stepLines, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return stepLines;
            if (!aeCore.Ae8xbQZ) await aeCore.Ae6k6q7zK;
            Ae1xQv5v = cts;
            StepLines = stepLines;

            if (AeVY0kJ == aeCore.NA)
            {
                return await Pane.OpenPageAsync("Has_a__how_does_it_work?", stepLines, 700, 800, cts);
            }
            else if (AeVY0kJ == aeCore.NAI)
            {
                return await Pane.OpenPageAsync("Has_Date_X-axis?", stepLines, 700, 800, cts);
            }
            else if (AeVY0kJ == aeCore.NAN)
            {
                return await Pane.OpenPageAsync("Has_a_measure?", stepLines, 700, 800, cts);
            }
            return stepLines;
        }

        /// <summary>
        /// Runs the connector function the step names (the account, the page posts or the
        /// insights) and returns its table; an unknown function or a cancelled token gives null.
        /// </summary>
        public Task<object> RunFunction(string AeVY0kJ, string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return Task.FromResult<object>(null);
            Ae1xQv5v = cts;

            // The functions send their requests one after another and show their progress
            // window on the caller's thread.
            object result = null;
            if (AeVY0kJ == aeCore.AeO3q)
                result = RunFunctionAccounts(AeV9jgZ);
            else if (AeVY0kJ == aeCore.AeO7q)
                result = AeQxKJ(AeV9jgZ);
            else if (AeVY0kJ == aeCore.AeO8q)
                result = AejBkZ(AeV9jgZ);
            return Task.FromResult(result);
        }

        #endregion

        #region the editor chooser (Connector.Functions.cs)

        /// <summary>The token source of the editor chooser's current call.</summary>
        private CancellationTokenSource activeCancellation;

        /// <summary>The function lines the editor chooser is working on.</summary>
        private List<string> newLocation;

        /// <summary>True while an account lookup runs, false while arguments are edited.</summary>
        private bool isRunningFunction;

        /// <summary>The pane's page popup under the name the editor chooser uses (WorkbookPane.OpenPageAsync).</summary>
        internal static class QueryBuilder
        {
            internal static Task<List<string>> ChangeBatchInsightadset(string page, List<string> functionLines, double width, double height, CancellationTokenSource cts)
                => Pane.OpenPageAsync(page, functionLines, width, height, cts);
        }

        /// <summary>The account lookups of the other call types: the account the step names (see RunFunctionAccounts).</summary>
        private object AccountsFunMapleads(string arguments) => RunFunctionAccounts(arguments);

        private object AccountsfunFunadvance(string arguments) => RunFunctionAccounts(arguments);

        private object AccountsfunFunRunReportedsearch(string arguments) => RunFunctionAccounts(arguments);

        private object AccountsFunMaplead(string arguments) => RunFunctionAccounts(arguments);

        #endregion

        #region the step's settings (Connector.Settings.cs, Connector.DateRange.cs)

        /// <summary>Fills the open end of a date range from the period setting (see FillDateRange).</summary>
        private void FillDateRangeFromPeriod(ref string startDate, ref string endDate, string dateFormat) => FillDateRange(ref startDate, ref endDate, dateFormat);

        /// <summary>The value of the cell a setting points to, as text (see GetCellReferenceValue).</summary>
        internal string ReadCellReference(string reference) => GetCellReferenceValue(reference);

        #endregion

        #region reports

        /// <summary>Waits for the spacing between API calls (aeCore.WaitForRateLimit).</summary>
        private static Task WaitForRateLimit() => aeCore.WaitForRateLimit();

        /// <summary>
        /// The metric titles: a metric named MetricName is shown as Title. They are the Facebook
        /// field titles the Facebook Ads connector reads from its settings file (LoadAutoNames);
        /// none when that file is missing.
        /// </summary>
        internal MetricTitle[] GetFieldTitles()
        {
            zenvoLor.AutoName[] titles = new zenvoLor.Connector().LoadAutoNames();
            if (titles == null) return [];
            return titles.Select(t => new MetricTitle { MetricName = t.ApiName, Title = t.Title }).ToArray();
        }

        /// <summary>
        /// Keeps one response of a report for inspection while the add-in's debug output is on: the
        /// request and the response, in the debug folder, one file per query and page.
        /// </summary>
        private void Ae8k6gKZ(string name, int queryIndex, int pageIndex, string response, string request)
        {
            if (!aeCore.Ae5k9jqZ) return;
            string fileName = name + queryIndex.ToString() + "_" + pageIndex.ToString() + ".txt";
            aeCore.WriteTextFile(aeCore.CombinePath(aeCore.AeJ2j8b9v, fileName), request + Environment.NewLine + response + Environment.NewLine);
        }

        /// <summary>Seconds from 1 January 1970 (UTC) to the date, as the API's time range takes them.</summary>
        private double Ae6b2w4k(DateTime date)
        {
            return (DateTime.SpecifyKind(date, DateTimeKind.Utc) - DateTime.UnixEpoch).TotalSeconds;
        }

        #endregion
    }
}
