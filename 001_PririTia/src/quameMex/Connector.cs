/*
 * Builds an ad-insight report for an Excel worksheet function (RunFunctionAccounts only selects an
 * account and returns a message). It resolves an access token and an ad account id from settings
 * or cell references, works out a date window, and finds a per-account token, either from the
 * cached list Aej0bWx or with one lookup request. It then runs one or more query URLs, follows
 * each response's cursor page by page with a rate-limit wait, and shows a status dialog that can
 * cancel or stop. Each query's rows are merged into one table, filtered to rows dated on or after
 * the start, and returned as objects. Every failure is returned as a value through AeJWzb rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ExcelDna.Integration;
using Microsoft.Win32;
using System.Linq;
using System.Security.Cryptography;

// Global Declare
using static PririTia.aeCore;

namespace PririTia.quameMex
{
    partial class Connector
    {
        //----------------------------------------------------------------
        // CLASS PROPERTIES
        //----------------------------------------------------------------
        internal bool AeKWxk = false;

        internal bool Ae4xbbw = false;

        internal bool Ae2x5gGk = false;

        internal bool Aej8gWg = false;

        //----------------------------------------------------------------
        // FIELDS
        const string AebZB3w = "\"";
        internal static Connector Current;
        internal System.Threading.CancellationTokenSource Ae1xQv5v;

        //----------------------------------------------------------------
        // DATA METHODS
        //----------------------------------------------------------------
        // DATA: Account

        public object RunFunctionAccounts(string AeV9jgZ)
        {
            // Get access token
            string accessToken = GetSetting(g[580]);
            // An empty token setting, or one starting with the g[182] prefix, falls back to the
            // account currently chosen in FacebookAccounts.
            if (string.IsNullOrEmpty(accessToken) || accessToken.StartsWith(g[182]))
            {
                accessToken = FacebookAccounts.GetCurrentAccount();
            }
            // The account is stored back as current whether it came from the setting or from the
            // fallback.
            FacebookAccounts.SetCurrentAccount(accessToken);
            
            return AeJWzb(g[2876] + MessageSeparator + accessToken);
        }

        //----------------------------------------------------------------
        // DATA: Insight

        public object AejBkZ(string AeV9jgZ)
        {

            // DEFINE VARIABLES

            // Todays date
            DateTime today = DateTime.UtcNow.Date;

            // Access token 
            string accessToken = null;
            // With the g[581] setting present, a token setting containing g[190] is treated as a
            // cell reference and read from the sheet; otherwise the setting text is used as it
            // stands.
            if(HasSetting(g[581]))
            {
                accessToken = GetSetting(g[580]);
                if(accessToken.Contains(g[190]))
                {
                    accessToken = ReadCellReference(accessToken);
                }
            }
            else
            {
                accessToken = GetSetting(g[580]);
            }
            if (string.IsNullOrEmpty(accessToken) || accessToken.StartsWith(g[182]))
            {
                accessToken = FacebookAccounts.GetCurrentAccount();
            }
            FacebookAccounts.SetCurrentAccount(accessToken);
            
            // The account key is turned into a query token; an empty result stops the call with
            // message g[2877] before any request is made.
            string queryToken = FacebookAccounts.GetAccessToken(accessToken);
            if (string.IsNullOrEmpty(queryToken))
            {
                return AeJWzb(g[2877]);
            }

            // Fetch the ad account id
            string adAccountId = GetSetting(g[2878]);
            // The ad account id follows the same cell-reference rule as the token, but here the
            // g[2879] setting decides it.
            if(HasSetting(g[2879]) && adAccountId.Contains(g[190]))
            {
                adAccountId = ReadCellReference(adAccountId);
            }
            // An empty id ends the call before any request is made.
            if (adAccountId.Length == 0)
            {
                return AeJWzb(g[2880]);
            }

            // Fetch flags
            bool compactFields = HasSetting(g[2881]);
            bool useBreakdowns = HasSetting(g[2882]);
            GetSetting(g[2227]);
            GetSetting(g[2883]);
            HasSetting(g[2884]);
            HasSetting(g[2885]);
            HasSetting(g[2886]);
            GetSetting(g[2887]);
            HasSetting(g[2888]);
            // Of the flags read here, only compactFields, useBreakdowns and these two comparison
            // flags steer the code below; previous-period takes precedence over last-year because
            // the two are tested as if/else-if.
            bool comparePreviousPeriod = HasSetting(g[2889]);
            bool compareLastYear = HasSetting(g[2890]);


            // Set Relative Date Exception
            string relativeDate = GetSetting(g[1414]);

            // Set Start and End Dates
            DateTime startDate = today;
            DateTime endDate = today;

            // An empty relative code means an explicit start and end date must be read and parsed.
            if (string.IsNullOrEmpty(relativeDate))
            {
                // Load start and end date
                string startText = GetStartDate(g[953]);
                string endText = GetEndDate(g[953]);
                // Both texts are passed by ref, so FillDateRangeFromPeriod can replace them before
                // they are parsed.
                FillDateRangeFromPeriod(ref startText, ref endText, g[953]);

                // Parsing is exact against the g[953] format with invariant culture; if either
                // side fails, both texts are echoed back in the error message.
                bool startParsed = DateTime.TryParseExact(startText, g[953], CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate);
                bool endParsed = DateTime.TryParseExact(endText, g[953], CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);

                if (!startParsed || !endParsed)
                {
                    return AeJWzb(g[2891] + startText + g[287] + endText);
                }
            }
            else
            {

                // Both dates default to today, so a relative code that matches no branch gives a
                // one-day window of today.
                startDate = today;
                endDate = today;

                if (relativeDate == g[2892])
                {
                    // Code g[2892] covers yesterday only: with today T, the window is T-1 to T-1.
                    startDate = today.AddDays(-1);
                    endDate = today.AddDays(-1);
                }
                else if (relativeDate == g[2893])
                {
                    // Code g[2893] is a single day four days back, T-4 to T-4.
                    startDate = today.AddDays(-4);
                    endDate = today.AddDays(-4);
                }
                else if (relativeDate == g[2894])
                {
                    // Code g[2894] covers the seven full days before today, T-7 to T-1; the next
                    // two codes do the same for 14 and 28 days.
                    startDate = today.AddDays(-7);
                    endDate = today.AddDays(-1);
                }
                else if (relativeDate == g[2895])
                {
                    startDate = today.AddDays(-14);
                    endDate = today.AddDays(-1);
                }
                else if (relativeDate == g[2896])
                {
                    startDate = today.AddDays(-28);
                    endDate = today.AddDays(-1);
                }
            }

            // Overwrite date range to periods
            if (comparePreviousPeriod)
            {
                if (!string.IsNullOrEmpty(relativeDate))
                {
                    // For relative codes, the comparison window ends the day before the current
                    // start and starts one window-length earlier; for example, g[2894] turns
                    // T-7..T-1 into T-14..T-8, and g[2893] turns T-4 into T-5..T-5.
                    endDate = startDate.AddDays(-1);
                    if (relativeDate == g[2892])
                    {
                        startDate = startDate.AddDays(-1);
                    }
                    else if (relativeDate == g[2893])
                    {
                        startDate = startDate.AddDays(-1);
                    }
                    else if (relativeDate == g[2894])
                    {
                        startDate = startDate.AddDays(-7);
                    }
                    else if (relativeDate == g[2895])
                    {
                        startDate = startDate.AddDays(-14);
                    }
                    else if (relativeDate == g[2896])
                    {
                        startDate = startDate.AddDays(-28);
                    }
                }
                else if (!string.IsNullOrEmpty(GetSetting(g[961])))
                {
                    // For an explicit range, the comparison ends the day before the current start.
                    // FillDateRangeFromPeriod may still rewrite both texts before they are parsed.
                    string periodStartText = g[325];
                    string periodEndText = startDate.AddDays(-1).ToString(g[953]);
                    // A parse failure here is reported with the same message as a failed explicit
                    // range.
                    FillDateRangeFromPeriod(ref periodStartText, ref periodEndText, g[953]);

                    bool startParsed = DateTime.TryParseExact(periodStartText, g[953], CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate);
                    bool endParsed = DateTime.TryParseExact(periodEndText, g[953], CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate);

                    if (!startParsed || !endParsed)
                    {
                        return AeJWzb(g[2891] + periodStartText + g[287] + periodEndText);
                    }
                }
                else
                {
                    // Keeps the window length. For example, start day 10 and end day 16 give a
                    // span of 6 days, so the end becomes day 9 and the start day 3, which is the
                    // same seven inclusive days directly before.
                    TimeSpan span = endDate - startDate;
                    endDate = startDate.AddDays(-1);
                    startDate = (endDate.AddDays(-span.TotalDays));
                }
            }
            else if(compareLastYear)
            {
                // AddYears moves 29 February to 28 February, so a leap-day bound shifts by one
                // day.
                startDate = startDate.AddYears(-1);
                endDate = endDate.AddYears(-1);
            }

            // Check date range
            if (endDate > today)
            {
                // The end is capped at the current UTC date, so no window reaches into the future.
                endDate = today;
            }
            if (startDate > endDate)
            {
                // Reached when the start itself lies after today, for example a last-year shift of
                // a future explicit range that was capped.
                return AeJWzb(g[2897]);
            }

            // Do end of day adjustments after this
            endDate = endDate.AddDays(1); // +1 for non-inc

            // Set query
            // --- --- --- --- --- --- --- --- ---
            // Create name/value pairs for query
            NameValueCollection lookupHeaders = new NameValueCollection();
            StringBuilder lookupBody = new StringBuilder();

            // Get the ad account id
            bool tokenFound = false;
            // A cached account whose id matches and whose AeJV7z3j is non-empty supplies the token
            // directly, which skips the lookup request.
            foreach (var account in Aej0bWx)
            {
                if (adAccountId == account.id && !string.IsNullOrEmpty(account.AeJV7z3j))
                {
                    queryToken = account.AeJV7z3j;
                    tokenFound = true;
                    break;
                }
            }
            if (!tokenFound)
            {
                // The lookup URL is g[2898] plus the account id plus g[2899] plus the current
                // token after AeX7v1b1b; its response is logged through Ae8k6gKZ like every other
                // request.
                StringBuilder lookupQuery = new StringBuilder(g[2898]);
                lookupQuery.Append(adAccountId).Append(g[2899]).Append(AeX7v1b1b(queryToken));

                // Make the query
                string lookupResponse = PagesRequests.Send("GET", lookupQuery, lookupHeaders, lookupBody);
                Ae8k6gKZ(g[2900], 0, 0, lookupResponse, lookupQuery.ToString());

                // Handle the response
                string tokenValue = PagesJson.ReadValue(lookupResponse, g[1]);
                // An empty g[1] value in the lookup response leaves the earlier query token in
                // place.
                if (!string.IsNullOrEmpty(tokenValue))
                {
                    // The new token is passed through EncryptString, so the header below can put
                    // every token through AeX7v1b1b in the same way, whether it came from the
                    // cache, the lookup or GetAccessToken.
                    queryToken = EncryptString(tokenValue);
                }
            }

            WaitForRateLimit();
            // --- --- --- --- --- --- --- --- ---
            //
            // Build query

            // Initialize objects
            int rowLimit = 50000;
            NameValueCollection headers = new NameValueCollection();
            StringBuilder body = new StringBuilder();

            // The authorization header is built once and reused for every page of every query.
            headers.Add(g[183], g[184] + AeX7v1b1b(queryToken));
            List<StringBuilder> queries = new List<StringBuilder>();

            // If we have breakdowns, build all the queries for them
            if (useBreakdowns)
            {
                // With breakdowns, each query holds g[2902] and one field group, giving four
                // queries when compactFields is set and five otherwise; these URLs carry no time
                // range, so only reachedStart and the final row filter limit the dates.
                StringBuilder query = new StringBuilder();
                query.Append(ApiBaseUrl);
                query.Append(adAccountId).Append(g[2901]);
                query.Append(g[2902]);
                query.Append(g[2903]);
                queries.Add(query);

                if (compactFields)
                {
                    query = new StringBuilder();
                    query.Append(ApiBaseUrl);
                    query.Append(adAccountId).Append(g[2901]);
                    query.Append(g[2902]);
                    query.Append(g[2904]);
                    queries.Add(query);
                }
                else
                {
                    query = new StringBuilder();
                    query.Append(ApiBaseUrl);
                    query.Append(adAccountId).Append(g[2901]);
                    query.Append(g[2902]);
                    query.Append(g[2905]);
                    queries.Add(query);

                    query = new StringBuilder();
                    query.Append(ApiBaseUrl);
                    query.Append(adAccountId).Append(g[2901]);
                    query.Append(g[2902]);
                    query.Append(g[2906]);
                    queries.Add(query);
                }
                
                query = new StringBuilder();
                query.Append(ApiBaseUrl);
                query.Append(adAccountId).Append(g[2901]);
                query.Append(g[2902]);
                query.Append(g[2907]);
                queries.Add(query);

                query = new StringBuilder();
                query.Append(ApiBaseUrl);
                query.Append(adAccountId).Append(g[2901]);
                query.Append(g[2902]);
                query.Append(g[2908]);
                queries.Add(query);
            }
            else
            {

                // Without breakdowns, a single query holds every field group plus the g[2910] to
                // g[2912] parts and an explicit time range.
                StringBuilder query = new StringBuilder();
                query.Append(ApiBaseUrl);
                query.Append(adAccountId).Append(g[2901]);
                query.Append(g[2909]);

                if (compactFields)
                {
                    query.Append(g[2904]);
                }
                else
                {
                    query.Append(g[2905]);
                    query.Append(g[2906]);
                }

                query.Append(g[2910]);
                query.Append(g[2911]);
                query.Append(g[2912]);
                
                // The end written here has already been moved one day past the last wanted day, so
                // the range is sent with an exclusive end.
                StringBuilder timeRange = new StringBuilder(g[2913]);
                timeRange.Append(Ae6b2w4k(startDate).ToString(g[2914]));
                timeRange.Append(g[2915]);
                timeRange.Append(Ae6b2w4k(endDate).ToString(g[2914]));

                query.Append(timeRange);

                queries.Add(query);
            }

            // Create table to merge all data into
            aeTable merged = new aeTable();

            // The status dialog is created up front but shown only once a further page has to be
            // fetched.
            QueryStatus status = new QueryStatus();

            try
            {
                // Each query is paged fully into its own table before that table is merged into
                // the running result.
                for (int queryIndex = 0; queryIndex < queries.Count; queryIndex++)
                {
                    // Create object to hold data for query
                    aeTable table = new aeTable();

                    // Query cursor vars
                    StringBuilder cursorQuery = queries[queryIndex];
                    // Paging continues while no row is earlier than startDate and the table has
                    // fewer than 50000 rows; the next request is made only when the response holds
                    // a cursor under g[2921], and that cursor text becomes the whole next URL;
                    // queryIndex and pageIndex label each saved response in Ae8k6gKZ.
                    int pageIndex = 0;

                    // Iterate through cursor query cycle
                    bool reachedStart = false;
                    // WaitForRateLimit runs before every request, including each further page.
                    while (cursorQuery.Length > 0)
                    {
                        WaitForRateLimit();
                        // --- --- --- --- --- --- --- --- ---
                        // Make the request
                        string response = PagesRequests.Send("GET", cursorQuery, headers, body);

                        // Save query info
                        Ae8k6gKZ(g[2916], queryIndex, pageIndex, response, cursorQuery.ToString());

                        // If the query returned an error
                        if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                        {
                            // If we have enough data, stop query and do not treat as error
                            if (table.RowCount > 500)
                            {
                                // An error that arrives after more than 500 rows is set aside: the
                                // response is blanked, so no page is parsed from it and the rows
                                // already collected are kept.
                                response = string.Empty;
                            }
                            else
                            {
                                // Else we have an error that isn't under our control so return an error
                                status.Close();

                                // If it's a bad cursor, post friendly message
                                if (response.Contains(g[2917]))
                                {
                                    // An error text containing g[2917] is replaced with the
                                    // message g[2918]; any other error text is returned as it is.
                                    return AeJWzb(g[2918]);
                                }
                                return AeJWzb(response);
                            }
                        }


                        // --- --- --- --- --- --- --- --- ---
                        // Convert JSON string to an object
                        if (!string.IsNullOrEmpty(response))
                        {
                            // The decoded response becomes one page table, which is then appended
                            // to the table for this query.
                            var json = PagesJson.JsonDecode(response, g[2919], g[325]);

                            // Store response
                            aeTable page = new aeTable(json, true);

                            // Track the cursor dates
                            for (int i = 0; i < page.ColumnNames.Count; i++)
                            {
                                string col = page.ColumnNames[i];

                                // The g[2513] column is converted by Ae6jQ1y so its values land in
                                // DateData; a single row dated before startDate sets reachedStart,
                                // which stops paging after this page.
                                if (col.Equals(g[2513])) // DateStart
                                {
                                    // Change type from obj to dateonly
                                    page.Ae6jQ1y(i, g[2920]);

                                    for (int j = 0; j < page.RowCount; j++)
                                    {
                                        if (page.DateData[i][j] != null)
                                        {
                                            // End the loop if we hit the final day
                                            if (page.DateData[i][j] < startDate)
                                            {
                                                reachedStart = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // Merge data into our main table
                            if (table.RowCount == 0)
                            {
                                // The first non-empty page becomes the table directly, and later
                                // pages are appended to it.
                                table = page;
                            }
                            else
                            {
                                table = table.AppendTableRows(page);
                            }
                        }

                        // Cursor response
                        cursorQuery = new StringBuilder();
                        
                        // Keep paging until the row limit is reached
                        if (!reachedStart && rowLimit > 0 && table.RowCount < rowLimit)
                        {
                            // Get the response cursor
                            string nextCursor = PagesRequests.ReadJsonValue(g[2921], response);

                            // Regenerate the query 
                            if (!string.IsNullOrEmpty(nextCursor))
                            {
                                // Status box output
                                if (queries.Count > 1)
                                {
                                    // With several queries, the status text shows the 1-based
                                    // query number out of the total.
                                    status.Ae9x1xgq(g[2922] + (queryIndex + 1).ToString() + g[59] + queries.Count.ToString());
                                }
                                else
                                {
                                    status.Ae9x1xgq(g[2922]);
                                }
                                status.Ae0xXGZ(table.RowCount.ToString() + g[2342]);
                                // The dialog is shown only while AevVqK is false.
                                if (!status.AevVqK)
                                {
                                    ((Control)status).Show();
                                }
                                // DoEvents pumps window messages, so the dialog's buttons can set
                                // DialogResult during this synchronous loop.
                                Application.DoEvents();

                                // Canceled by the user
                                if (status.DialogResult == DialogResult.Cancel)
                                {
                                    status.Close();
                                    // Cancel discards every row fetched so far and returns the
                                    // g[48] message.
                                    return AeJWzb(g[48]);
                                }

                                // Stopped by the user: keep what we have
                                if (status.DialogResult == DialogResult.Abort)
                                {
                                    // Abort leaves cursorQuery empty, so the loop ends and the
                                    // rows already collected are kept; DialogResult is not reset
                                    // here, so each later query also stops after its first page.
                                    status.Ae9x1xgq(g[2923]);
                                }
                                else
                                {
                                    cursorQuery = new StringBuilder(nextCursor);
                                    pageIndex++;
                                }
                            }
                        }

                        // --- --- --- --- --- --- --- --- ---
                    }

                    // Merge into the combined table
                    if (merged.RowCount > 0)
                    {
                        aeTable combined = new aeTable();
                        // Ae6qq6bQ fills combined from the two tables and returns error text,
                        // which is empty when the merge succeeds.
                        string mergeError = merged.Ae6qq6bQ(table, combined);

                        // Error from merge function
                        if (!string.IsNullOrEmpty(mergeError))
                        {
                            // The error names the query by its zero-based index.
                            return AeJWzb(g[2924] + queryIndex.ToString() + g[287] + mergeError);
                        }

                        merged = combined;
                    }
                    else
                    {
                        // The first query's table is taken as the merged result with no merge
                        // step.
                        merged = table;
                    }
                }
            }
            catch (Exception ex)
            {
                status.Close();
                // Any exception during the requests or merges closes the dialog and becomes an
                // error value that carries the exception message.
                return AeJWzb(g[2925] + ex.Message);
            }

            status.Close();

            // Keep only rows that have a date
            // Create object for new values
            aeTable result = new aeTable();

            // Get list of dated rows
            List<int> rowIndexes = new List<int>();
            // Row indexes are collected from the g[2513] column with type code 3; rows with no
            // date, or dated before startDate, are dropped, which trims pages that ran past the
            // start. If no such column exists, every column in the result ends up with zero rows.
            for (int i = 0; i < merged.ColumnNames.Count; i++)
            {
                if (merged.ColumnNames[i] == g[2513] && merged.ColumnTypeCodes[i] == 3)
                {
                    for (int j = 0; j < merged.RowCount; j++)
                    {
                        // Get the datetime
                        DateTime? rowDate = merged.DateData[i][j];
                        if (rowDate != null && rowDate >= startDate)
                        {
                            // Write new types
                            rowIndexes.Add(j);
                        }
                    }
                }
            }

            for (int i = 0; i < merged.ColumnNames.Count(); i++)
            {
                // Only type codes 1, 2 and 3 are copied, in column order; a column with any other
                // code is left out of the result.
                if (merged.ColumnTypeCodes[i] == 1) // string
                {
                    string[] values = new string[rowIndexes.Count];
                    for (int j = 0; j < rowIndexes.Count; j++)
                    {
                        values[j] = (string)merged.TextData[i][rowIndexes[j]];
                    }

                    result.addColumn(values, merged.ColumnNames[i]);
                }
                else if (merged.ColumnTypeCodes[i] == 2) // double
                {
                    double?[] values = new double?[rowIndexes.Count];
                    for (int j = 0; j < rowIndexes.Count; j++)
                    {
                        values[j] = merged.NumberData[i][rowIndexes[j]];
                    }

                    result.addColumn(values, merged.ColumnNames[i]);
                }
                else if (merged.ColumnTypeCodes[i] == 3) // dateonly
                {
                    DateTime?[] values = new DateTime?[rowIndexes.Count];
                    for (int j = 0; j < rowIndexes.Count; j++)
                    {
                        values[j] = merged.DateData[i][rowIndexes[j]];
                    }

                    result.addColumn(values, merged.ColumnNames[i]);
                }
            }

            // The filtered table is converted to the object form handed back to the worksheet.
            return result.objects();
        }
    }
}
