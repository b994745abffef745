using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.belveVia
{
    internal partial class Connector
    {
        #region Data functions of the step dispatcher

        /// <summary>
        /// The GA4 report run of a step (Get_Specific_Data_From_Family): the step's settings, read
        /// as the Universal Analytics function of the other version reads them (Connector.3.cs),
        /// become one Data API report request per property (BuildReportRequest), paged by
        /// FetchReportAsync. Returns the table, or an error table.
        /// </summary>
        public Task<object> Aew1qk(string connectionName, CancellationTokenSource cts)
        {
            return RunDataRequestAsync(DataRequestKind.Report, cts);
        }

        /// <summary>The funnel run of a step: the same settings, sent as a funnel request (BuildFunnelRequest).</summary>
        public Task<object> Ae8gxZ(string connectionName, CancellationTokenSource cts)
        {
            return RunDataRequestAsync(DataRequestKind.Funnel, cts);
        }

        /// <summary>The user-activity run of a step: the same settings, sent as a user-activity request (BuildUserActivityRequest).</summary>
        public Task<object> AeWq0y(string connectionName, CancellationTokenSource cts)
        {
            return RunDataRequestAsync(DataRequestKind.UserActivity, cts);
        }

        #endregion

        #region Shared run

        private enum DataRequestKind { Report, Funnel, UserActivity }

        /// <summary>
        /// Values of the breakdown dimension a funnel request asks for. The step has no setting
        /// for it; the Data API's runFunnelReport uses 5 when none is given.
        /// </summary>
        private const int funnelBreakdownLimit = 5;

        private async Task<object> RunDataRequestAsync(DataRequestKind kind, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            #region Account

            // The account may be a formula when the step says so; an empty account, or one
            // starting with '*', is the default account.
            string account = Pane.GetSetting(raldaDex.g[580]);
            if (Pane.IsSettingTrue(raldaDex.g[581]) && !String.IsNullOrEmpty(account) && account.Contains(raldaDex.g[190]))
            {
                account = await Pane.GetReferenceValueAsync(account, cts) ?? String.Empty;
            }
            if (String.IsNullOrEmpty(account) || account.StartsWith('*')) account = AnalyticsAccounts.GetDefaultAccount();
            if (!AnalyticsAccounts.HasToken(account)) return raldaDex.ErrorTable(raldaDex.g[3782] + raldaDex.MessageSeparator + account);

            #endregion

            #region Properties

            // A copy, so resolving names does not change the step's own list.
            List<string> propertyIds = Pane.GetSettingList(raldaDex.g[3783]).Where(p => !String.IsNullOrEmpty(p)).ToList();
            bool summariesLoaded = false;
            if (Pane.IsSettingTrue(raldaDex.g[3784]) && propertyIds.Count > 0)
            {
                // Properties may be given by formula, by "account.property" or by name; each
                // becomes the property id found in the account summaries, or stays as written.
                string summaryError = await Load_Account_Summaries(account, cts);
                if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);
                if (!String.IsNullOrEmpty(summaryError)) return raldaDex.ErrorTable(raldaDex.g[3785] + summaryError);
                summariesLoaded = true;
                for (int i = 0; i < propertyIds.Count; i++)
                {
                    string property = propertyIds[i];
                    if (property.Contains(raldaDex.g[190]))
                    {
                        property = await Pane.GetReferenceValueAsync(property, cts) ?? String.Empty;
                    }
                    if (property.Contains('.')) property = property.Substring(property.IndexOf('.') + 1);
                    propertyIds[i] = FindProperty(property)?.Id ?? property;
                }
            }
            if (propertyIds.Count == 0) return raldaDex.ErrorTable(raldaDex.g[3787]);
            if (String.IsNullOrEmpty(propertyIds[0].Trim())) return raldaDex.ErrorTable(raldaDex.g[3786]);

            // Several properties get their id and name columns, so the names are needed.
            if (propertyIds.Count > 1 && !summariesLoaded)
            {
                string summaryError = await Load_Account_Summaries(account, cts);
                if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);
                if (!String.IsNullOrEmpty(summaryError)) return raldaDex.ErrorTable(raldaDex.g[3785] + summaryError);
            }

            #endregion

            #region Fields, filters, sort and options

            List<string> metrics = SplitList(Pane.GetSetting(raldaDex.g[2227]));
            List<string> dimensions = SplitList(Pane.GetSetting(raldaDex.g[3789]));
            if (metrics.Count == 0) return raldaDex.ErrorTable(raldaDex.g[3802]);

            // The text filter is evaluated as an expression; filter lists, when given, take its place.
            string filters = Pane.GetSetting(raldaDex.g[734]);
            if (!String.IsNullOrEmpty(filters))
            {
                filters = await Pane.GetReferenceValueAsync(filters, cts);
            }

            List<string> dimensionFilters = Pane.GetSettingList(raldaDex.g[3794]);
            if (dimensionFilters.Count > 0)
            {
                filters = BuildFilterJson(dimensionFilters, false);
                if (filters == null) return raldaDex.ErrorTable(raldaDex.g[3808]);
            }

            List<string> metricFilters = Pane.GetSettingList(raldaDex.g[3795]);
            if (metricFilters.Count > 0)
            {
                string metricFilter = BuildFilterJson(metricFilters, true);
                if (metricFilter == null) return raldaDex.ErrorTable(raldaDex.g[3809]);
                filters = String.IsNullOrEmpty(filters) ? metricFilter : filters + raldaDex.g[219] + metricFilter;
            }

            List<string> sortOrders = Pane.GetSettingList(raldaDex.g[3796]).ToList();

            // The row limit: zero (or no number) asks for every row.
            if (!Int32.TryParse(Pane.GetSetting(raldaDex.g[3798]), out int maxResults)) maxResults = 0;

            // The two options the other version passes to its pager in these places.
            bool convertDurationToDays = Pane.IsSettingTrue(raldaDex.g[3800]);
            bool datesAsText = Pane.IsSettingTrue(raldaDex.g[3799]);

            #endregion

            #region Dates

            // An automatic period (as the other version names it) takes the place of the step's
            // start and end settings.
            string autoDates = Pane.GetSetting(raldaDex.g[1414]);
            if (!String.IsNullOrEmpty(autoDates)) autoDates = autoDates.ToUpper().Replace(' ', '_');
            bool lastYear = Pane.IsSettingTrue(raldaDex.g[2890]);
            DateTime startDate;
            DateTime endDate;
            if (!String.IsNullOrEmpty(autoDates))
            {
                AutomaticDates(autoDates, lastYear, out startDate, out endDate);
            }
            else
            {
                // The step's start and end settings (as the other connectors read them), then the
                // period length settings for a missing end.
                string startText = await Pane.Ae6j4x3wq("yyyy-MM-dd", cts);
                string endText = await Pane.Aejwz3v("yyyy-MM-dd", cts);
                Pane.AeJg2xY(ref startText, ref endText, "yyyy-MM-dd");
                if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);

                bool startParsed = DateTime.TryParseExact(startText, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out startDate);
                bool endParsed = DateTime.TryParseExact(endText, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out endDate);
                if (!startParsed && !endParsed)
                {
                    if (String.IsNullOrEmpty(startText) || String.IsNullOrEmpty(endText))
                    {
                        return raldaDex.ErrorTable(raldaDex.g[3810] + startText + raldaDex.g[491] + endText);
                    }
                    return raldaDex.ErrorTable(raldaDex.g[3812] + startText + raldaDex.g[491] + endText);
                }
                else if (!startParsed)
                {
                    return raldaDex.ErrorTable(raldaDex.g[3813] + startText);
                }
                else if (!endParsed)
                {
                    return raldaDex.ErrorTable(raldaDex.g[3814] + endText);
                }
            }

            // Reversed dates are swapped, an end in the future becomes today, a start in the
            // future is an error.
            if (startDate > endDate)
            {
                DateTime swap = endDate;
                endDate = startDate;
                startDate = swap;
            }
            if (endDate > DateTime.Today) endDate = DateTime.Today;
            if (startDate > DateTime.Today)
            {
                return raldaDex.ErrorTable(raldaDex.g[3825] + startDate.ToString("yyyy-MM-dd") + raldaDex.g[491] + endDate.ToString("yyyy-MM-dd"));
            }
            string dateRange = "\"startDate\":\"" + startDate.ToString("yyyy-MM-dd") + "\",\"endDate\":\"" + endDate.ToString("yyyy-MM-dd") + "\"";

            #endregion

            #region Requests

            DataFrame result = new DataFrame();
            try
            {
                foreach (string propertyId in propertyIds)
                {
                    if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);

                    // The catalogue tells dimensions from metrics (sort entries) and names the
                    // deprecated fields.
                    string metadataError = await Load_Metadata(account, propertyId, cts);
                    if (!String.IsNullOrEmpty(metadataError) && metadataError.StartsWith('!')) return raldaDex.ErrorTable(metadataError);
                    foreach (string metric in metrics)
                    {
                        if (ApiNamesByDeprecatedName.ContainsKey(metric)) raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3791] + metric);
                    }
                    foreach (string dimension in dimensions)
                    {
                        if (ApiNamesByDeprecatedName.ContainsKey(dimension)) raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3792] + dimension);
                    }

                    StringBuilder url = new StringBuilder();
                    StringBuilder body = new StringBuilder();
                    if (kind == DataRequestKind.Funnel)
                    {
                        BuildFunnelRequest(propertyId, dimensions, funnelBreakdownLimit, metrics, dateRange, maxResults, filters, sortOrders, ref url, ref body);
                    }
                    else if (kind == DataRequestKind.UserActivity)
                    {
                        BuildUserActivityRequest(propertyId, dimensions, metrics, dateRange, maxResults, filters, sortOrders, ref url, ref body);
                    }
                    else
                    {
                        BuildReportRequest(propertyId, dimensions, metrics, dateRange, maxResults, filters, sortOrders, ref url, ref body);
                    }

                    // The finished table (or the error page) is left under group index 0.
                    requestStates.Clear();
                    await FetchReportAsync(account, kind.ToString(), propertyId, url, body, 0, convertDurationToDays, datesAsText, null, maxResults, cts);
                    if (cts.IsCancellationRequested) return raldaDex.ErrorTable(raldaDex.g[48]);
                    if (!requestStates.TryGetValue(0, out DataFrame propertyResult))
                    {
                        // No token, or no reply at all.
                        return raldaDex.ErrorTable("!Error " + raldaDex.g[2098]);
                    }
                    if (propertyResult.Status != null && propertyResult.Status.StartsWith('!')) return raldaDex.ErrorTable(propertyResult.Status);

                    if (propertyIds.Count > 1)
                    {
                        // Rows of several properties are told apart by the property's id and name.
                        string propertyName = FindProperty(propertyId)?.Name ?? raldaDex.g[325];
                        List<string> idColumn = new List<string>();
                        List<string> nameColumn = new List<string>();
                        for (int row = propertyResult.RowCount; row-- > 0;)
                        {
                            idColumn.Add(propertyId);
                            nameColumn.Add(propertyName);
                        }
                        propertyResult.InsertColumn(0, idColumn, raldaDex.g[3851]);
                        propertyResult.InsertColumn(1, nameColumn, raldaDex.g[3852]);
                    }

                    if (result.RowCount == 0) result = propertyResult;
                    else result.Aeqgv7z(propertyResult);
                }
            }
            catch (Exception ex)
            {
                return raldaDex.ErrorTable(raldaDex.g[3853] + raldaDex.MessageSeparator + ex?.Message);
            }

            #endregion

            return result.objects();
        }

        /// <summary>
        /// The range of an automatic period, counted from today (a year back with lastYear), as
        /// the other version's data function counts them; an unknown period is today.
        /// </summary>
        private static void AutomaticDates(string autoDates, bool lastYear, out DateTime startDate, out DateTime endDate)
        {
            endDate = lastYear ? DateTime.Today.AddYears(-1) : DateTime.Today;
            startDate = endDate;
            if (autoDates == raldaDex.g[2892])
            {
                // Yesterday
                startDate = endDate.AddDays(-1);
                endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[2894])
            {
                // Last seven days
                startDate = endDate.AddDays(-7);
                endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3815])
            {
                // Week to date (Monday-based)
                int daysSinceWeekStart = (int)endDate.DayOfWeek - 1;
                if (daysSinceWeekStart < 0) daysSinceWeekStart += 7;
                startDate = endDate.AddDays(-daysSinceWeekStart);
            }
            else if (autoDates == raldaDex.g[3816])
            {
                // Week to yesterday (Sunday-based)
                startDate = endDate.AddDays(-(int)endDate.DayOfWeek);
            }
            else if (autoDates == raldaDex.g[3817])
            {
                // Last week, Monday to Sunday
                int daysSinceWeekStart = (int)endDate.DayOfWeek - 1;
                if (daysSinceWeekStart < 0) daysSinceWeekStart += 7;
                startDate = endDate.AddDays(-daysSinceWeekStart - 7);
                endDate = startDate.AddDays(6);
            }
            else if (autoDates == raldaDex.g[3818])
            {
                // Last full week, Sunday to Saturday
                startDate = endDate.AddDays(-(int)endDate.DayOfWeek - 7);
                endDate = startDate.AddDays(6);
            }
            else if (autoDates == raldaDex.g[2896])
            {
                // Last 28 days
                startDate = endDate.AddDays(-28);
                endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3819])
            {
                // Last 30 days
                startDate = endDate.AddDays(-30);
                endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3820])
            {
                // Last 90 days
                startDate = endDate.AddDays(-90);
                endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3821])
            {
                // Last full month
                DateTime monthStart = new DateTime(endDate.Year, endDate.Month, 1);
                startDate = monthStart.AddMonths(-1);
                endDate = monthStart.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3822])
            {
                // Last 12 months
                startDate = endDate.AddMonths(-12);
                endDate = endDate.AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3823])
            {
                // Last full year
                startDate = new DateTime(endDate.Year - 1, 1, 1);
                endDate = new DateTime(endDate.Year, 1, 1).AddDays(-1);
            }
            else if (autoDates == raldaDex.g[3824])
            {
                // Year to date
                startDate = new DateTime(endDate.Year, 1, 1);
            }
        }

        /// <summary>The property of the loaded account summaries with this id or name, or null.</summary>
        private AnalyticsProperty FindProperty(string idOrName)
        {
            foreach (AnalyticsAccount summary in accountSummaries)
            {
                foreach (AnalyticsProperty property in summary.Properties)
                {
                    if (idOrName == property.Id || idOrName == property.Name) return property;
                }
            }
            return null;
        }

        private static List<string> SplitList(string text)
        {
            if (String.IsNullOrEmpty(text)) return new List<string>();
            return text.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// The Data API filter member ("dimensionFilter" or "metricFilter") of the step's filter
        /// lines, as the other version builds it: each line is "field operation value", an OR
        /// prefix starts a new group and any other line is ANDed onto the current one; the
        /// operation may carry the NOT prefix and (dimensions) the case-sensitive suffix. A line
        /// that cannot be read gives null.
        /// </summary>
        private string BuildFilterJson(List<string> lines, bool isMetric)
        {
            string andPrefix = raldaDex.g[1126];
            string orPrefix = raldaDex.g[3803];
            string orPrefixAlt = raldaDex.g[1127];
            string notPrefix = raldaDex.g[3804];
            string caseSensitiveSuffix = raldaDex.g[3805];
            StringBuilder filterBuilder = new StringBuilder();
            try
            {
                List<string> andGroups = new List<string>();
                List<string> singleExpressions = new List<string>();
                string currentGroup = null;
                bool groupHasAnd = false;
                foreach (string line in lines)
                {
                    bool newGroup = false;
                    bool caseSensitive = false;
                    bool negate = false;
                    string condition = line;
                    if (condition.StartsWith(orPrefix))
                    {
                        newGroup = true;
                        condition = condition.Substring(orPrefix.Length);
                    }
                    else if (condition.StartsWith(orPrefixAlt))
                    {
                        newGroup = true;
                        condition = condition.Substring(orPrefixAlt.Length);
                    }
                    else if (condition.StartsWith(andPrefix))
                    {
                        condition = condition.Substring(andPrefix.Length);
                    }

                    // A line with no space throws here, and the catch gives null.
                    string fieldName = condition.Substring(0, condition.IndexOf(' '));
                    if (ApiNamesByDeprecatedName.ContainsKey(fieldName)) raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3793] + fieldName);
                    string remainder = condition.Substring(condition.IndexOf(' ') + 1);
                    string operation = remainder.Contains(' ') ? remainder.Substring(0, remainder.IndexOf(' ')) : remainder;
                    if (!isMetric && operation.EndsWith(caseSensitiveSuffix))
                    {
                        caseSensitive = true;
                        operation = operation.Replace(caseSensitiveSuffix, string.Empty);
                    }
                    if (operation.StartsWith(notPrefix))
                    {
                        negate = true;
                        operation = operation.Replace(notPrefix, string.Empty);
                    }
                    string filterValue = remainder.Contains(' ') ? remainder.Substring(remainder.IndexOf(' ') + 1) : null;

                    StringBuilder expression = new StringBuilder();
                    expression.Append("{\"filter\":{\"fieldName\":\"").Append(fieldName);
                    if (isMetric)
                    {
                        // The value goes in unquoted, as a number.
                        expression.Append("\",\"numericFilter\":{\"operation\":\"").Append(operation);
                        expression.Append("\",\"value\":{\"doubleValue\":").Append(filterValue);
                        expression.Append(raldaDex.g[220]).Append(raldaDex.g[1312]);
                    }
                    else if (operation == raldaDex.g[3806])
                    {
                        expression.Append("\",\"emptyFilter\":{}}}");
                    }
                    else
                    {
                        expression.Append("\",\"stringFilter\":{\"matchType\":\"").Append(operation);
                        expression.Append("\",\"value\":\"").Append(filterValue?.Replace("\\", "\\\\").Replace("\"", "\\\""));
                        expression.Append("\",\"caseSensitive\":").Append(caseSensitive.ToString().ToLower());
                        expression.Append(raldaDex.g[1312]);
                    }
                    if (negate)
                    {
                        expression.Append(raldaDex.g[220]);
                        expression.Insert(0, "{\"notExpression\":");
                    }

                    if (String.IsNullOrEmpty(currentGroup))
                    {
                        currentGroup = expression.ToString();
                    }
                    else if (newGroup)
                    {
                        if (groupHasAnd) andGroups.Add(currentGroup);
                        else singleExpressions.Add(currentGroup);
                        currentGroup = expression.ToString();
                        groupHasAnd = false;
                    }
                    else
                    {
                        groupHasAnd = true;
                        currentGroup = currentGroup + raldaDex.g[219] + expression.ToString();
                    }
                }
                if (!String.IsNullOrEmpty(currentGroup))
                {
                    if (groupHasAnd) andGroups.Add(currentGroup);
                    else singleExpressions.Add(currentGroup);
                }

                string member = isMetric ? "\"metricFilter\":" : "\"dimensionFilter\":";
                if (andGroups.Count + singleExpressions.Count > 1)
                {
                    // Several groups are ORed.
                    filterBuilder.Append(member).Append("{\"orGroup\":{\"expressions\":[");
                    bool separatorNeeded = false;
                    foreach (string andGroup in andGroups)
                    {
                        if (separatorNeeded) filterBuilder.Append(raldaDex.g[219]);
                        separatorNeeded = true;
                        filterBuilder.Append("{\"andGroup\":{\"expressions\":[").Append(andGroup).Append(raldaDex.g[3807]);
                    }
                    foreach (string singleExpression in singleExpressions)
                    {
                        if (separatorNeeded) filterBuilder.Append(raldaDex.g[219]);
                        separatorNeeded = true;
                        filterBuilder.Append(singleExpression);
                    }
                    filterBuilder.Append(raldaDex.g[3807]);
                }
                else if (andGroups.Count == 1)
                {
                    filterBuilder.Append(member).Append("{\"andGroup\":{\"expressions\":[").Append(andGroups[0]).Append(raldaDex.g[3807]);
                }
                else if (singleExpressions.Count == 1)
                {
                    filterBuilder.Append(member).Append(singleExpressions[0]);
                }
            }
            catch
            {
                return null;
            }
            return filterBuilder.ToString();
        }

        #endregion
    }
}
