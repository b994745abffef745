using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.alleLix
{
    internal partial class Connector
    {
        internal static Connector Current;

        public Connector()
        {
        }

        /// <summary>
        /// The engine's connector step builds the connector with the pane running the step; the
        /// instance and the pane are kept for the pages and the static helpers.
        /// </summary>
        public Connector(WorkbookPane pane)
        {
            Current = this;
            Pane = pane;
        }

        /// <summary>True while a data request runs, false while a list is picked.</summary>
        bool AeXk8v8y { get; set; }

        /// <summary>
        /// The list step of the engine (WorkbookPane's connector method): the selector and list go to
        /// Af, which opens the picker for the selector.
        /// </summary>
        public Task<List<string>> OpenEditor(string AeVY0kJ, List<string> stepLines, CancellationTokenSource cts)
        {
            return Af(stepLines, AeVY0kJ, cts);
        }

        /// <summary>
        /// Runs the connector function the step names (WorkbookPane.Ae5hzd6s): the search analytics
        /// report (AekvJ), the URL inspection of the step's urls on its account and site (Ae9jVwk),
        /// or the PageSpeed lookup of its urls with the PageSpeed page's settings (AeQwjG). The
        /// report's name is taken as the sibling connectors' (AeO8q), the other two have their own
        /// (AeO5q, AeO6q). An unknown function or a cancelled token gives null.
        /// </summary>
        public async Task<object> RunFunction(string AeVY0kJ, string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            AeXk8v8y = true;
            object result = null;
            if (AeVY0kJ == raldaDex.AeO8q)
            {
                result = await AekvJ(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == raldaDex.AeO5q)
            {
                string account = Pane.GetSetting(raldaDex.g[580]);
                if (string.IsNullOrEmpty(account) || account.StartsWith('*')) { account = SearchConsoleAccounts.GetDefaultAccount(); }
                result = (await Ae9jVwk(account, Pane.GetSetting(raldaDex.g[2230]), Pane.GetSettingList(raldaDex.g[902]), Pane.GetSetting(raldaDex.g[4233]), cts)).objects();
            }
            else if (AeVY0kJ == raldaDex.AeO6q)
            {
                result = (await AeQwjG(Pane.GetSettingList(raldaDex.g[902]), Pane.GetSetting(raldaDex.g[3505]), Pane.GetSetting(raldaDex.g[4233]), Pane.GetSetting(raldaDex.g[4234]), Pane.IsSettingTrue(raldaDex.g[4235]), cts)).objects();
            }
            return result;
        }

        /// <summary>Finished request tables by request index.</summary>
        private ConcurrentDictionary<int, DataFrame> requestStates = new ConcurrentDictionary<int, DataFrame>();

        /// <summary>
        /// Friendly headers by dimension name, and header suffixes with their replacements. Their
        /// entries are product strings that are not in the source, so the lists start empty and
        /// headers keep the names the service gives.
        /// </summary>
        internal List<Item> AeJgG3q { get; set; } = new List<Item>();
        internal List<Item> AeXGvq { get; set; } = new List<Item>();

        /// <summary>Expiry check of a stored token, as aeCore makes it for every account store.</summary>
        internal static bool Ae4jxgj(string expiry)
        {
            return raldaDex.Ae4jxgj(expiry);
        }

        /// <summary>
        /// Sends a GET to the url built by the caller with the account's access token and reads
        /// the named list of the response into a table. A missing token or a failed request gives
        /// a one-cell error table.
        /// </summary>
        private async Task<DataFrame> AeQ3kYw(string queryType, System.Text.StringBuilder url, string account, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return raldaDex.ErrorFrame(raldaDex.g[48]);
            string token = await SearchConsoleAccounts.GetTokenAsync(account, false, cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(token)) return raldaDex.ErrorFrame(raldaDex.g[4252] + raldaDex.MessageSeparator + account);
            await WaitForRateLimit().ConfigureAwait(false);
            string response = await raldaDex.SendRequestAsync("GET", url.ToString(), token, null, "application/json", null, false, 100, cts).ConfigureAwait(false);
            if (cts.IsCancellationRequested) return raldaDex.ErrorFrame(raldaDex.g[48]);
            if (string.IsNullOrEmpty(response)) return raldaDex.ErrorFrame("!Error " + raldaDex.g[2098]);
            if (response.StartsWith('!')) return raldaDex.ErrorFrame(response);
            if (Json.JsonDecode(response) is Hashtable)
            {
                object[,] values = new JsonTableDecoder().JsonDecode(response, queryType, string.Empty);
                return new DataFrame(values, true);
            }
            return new DataFrame();
        }

        /// <summary>
        /// One page of the search analytics query: posts the body to the url with the token and
        /// reads the rows into a table whose status (Status) is "OK", or the error text of the
        /// response. Paging and the row offset are handled by the caller (Ae8w2q3g).
        /// </summary>
        static async Task<DataFrame> AeJW8k(string url, string token, string body, bool Ae5xz9xY, CancellationTokenSource cts)
        {
            DataFrame page = new DataFrame();
            if (cts.IsCancellationRequested)
            {
                page.Status = raldaDex.g[48];
                return page;
            }
            await WaitForRateLimit().ConfigureAwait(false);
            string response = await raldaDex.SendRequestAsync("POST", url, token, null, "application/json", body, false, 100, cts).ConfigureAwait(false);
            if (cts.IsCancellationRequested)
            {
                page.Status = raldaDex.g[48];
                return page;
            }
            if (string.IsNullOrEmpty(response))
            {
                page.Status = "!Error " + raldaDex.g[2098];
                return page;
            }
            if (response.StartsWith('!'))
            {
                page.Status = response;
                return page;
            }
            if (Json.JsonDecode(response) is Hashtable)
            {
                object[,] values = new JsonTableDecoder().JsonDecode(response, raldaDex.g[924], string.Empty);
                page = new DataFrame(values, true);
            }
            page.Status = "OK";
            return page;
        }

        /// <summary>The multi-column row sort (ProcessSortCriteria) under the name the report steps use.</summary>
        static string Ae0j7bvb(List<int> oldIdx, DataFrame dt, ref List<int> newIdx, int col, List<int> sortColumns, Dictionary<int, bool> sortAscending)
        {
            return ProcessSortCriteria(oldIdx, dt, ref newIdx, col, sortColumns, sortAscending);
        }

        /// <summary>Swaps two heap entries, and their original positions with them.</summary>
        static void Aex7vwy<T>(int i, int j, ref T[] arr, ref int[] s)
        {
            T value = arr[i];
            arr[i] = arr[j];
            arr[j] = value;
            int position = s[i];
            s[i] = s[j];
            s[j] = position;
        }

        /// <summary>
        /// Resolves one date setting as ResolveDateAsync does, counting relative dates from today.
        /// </summary>
        Task<string> ResolveDateAsync(string dateFormat, CancellationTokenSource cts)
        {
            return ResolveDateAsync(dateFormat, DateTime.Today, cts);
        }

        /// <summary>The start of the report's range (ResolveDateAsync), counted from reportDateTZ.</summary>
        Task<string> Aejxw5z(string dateFormat, DateTime reportDateTZ, CancellationTokenSource cts)
        {
            return ResolveDateAsync(dateFormat, reportDateTZ, cts);
        }

        /// <summary>
        /// The end of the report's range: a literal value, then a relative date name (the last day
        /// of the named period, counted from reportDateTZ except for today and yesterday), then a
        /// custom date text. Otherwise the fallback string.
        /// </summary>
        async Task<string> AejWz5k(string dateFormat, DateTime reportDateTZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            var value = Pane.GetSetting(raldaDex.g[954]);
            var dateText = Pane.GetSetting(raldaDex.g[955]);
            var customDateText = Pane.GetSetting(raldaDex.g[956], dateFormat);
            if (string.IsNullOrEmpty(customDateText))
            {
                customDateText = Pane.GetSetting(raldaDex.g[957], dateFormat);
            }
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            else if (!string.IsNullOrEmpty(dateText))
            {
                var d = DateTime.Today;
                if (dateText.Equals(raldaDex.g[423], StringComparison.Ordinal))
                {
                    return d.ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[4726], StringComparison.Ordinal))
                {
                    return reportDateTZ.ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[424], StringComparison.Ordinal))
                {
                    return d.AddDays(-1).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[425], StringComparison.Ordinal))
                {
                    // Saturday ends a week that starts on Sunday.
                    var offset = 6 - (int)reportDateTZ.DayOfWeek;
                    return reportDateTZ.AddDays(offset).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[426], StringComparison.Ordinal))
                {
                    // Sunday ends a week that starts on Monday; on a Sunday the offset is 0.
                    var offset = (7 - (int)reportDateTZ.DayOfWeek) % 7;
                    return reportDateTZ.AddDays(offset).ToString(dateFormat);
                }
                else if (dateText.StartsWith(raldaDex.g[427], StringComparison.Ordinal))
                {
                    var firstOfMonth = reportDateTZ.AddDays(1 - reportDateTZ.Day);
                    return firstOfMonth.AddMonths(1).AddDays(-1).ToString(dateFormat);
                }
                else if (dateText.StartsWith(raldaDex.g[428], StringComparison.Ordinal))
                {
                    var month = reportDateTZ.Month;
                    if (month < 4)
                    {
                        return new DateTime(reportDateTZ.Year, 3, 31).ToString(dateFormat);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(reportDateTZ.Year, 6, 30).ToString(dateFormat);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(reportDateTZ.Year, 9, 30).ToString(dateFormat);
                    }
                    else
                    {
                        return new DateTime(reportDateTZ.Year, 12, 31).ToString(dateFormat);
                    }
                }
                else if (dateText.StartsWith(raldaDex.g[429], StringComparison.Ordinal))
                {
                    return new DateTime(reportDateTZ.Year, 12, 31).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[430], StringComparison.Ordinal))
                {
                    // The Saturday before the current Sunday-based week.
                    var offset = (int)reportDateTZ.DayOfWeek + 1;
                    return reportDateTZ.AddDays(-offset).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[431], StringComparison.Ordinal))
                {
                    // The Sunday before the current Monday-based week; on a Sunday, a week back.
                    var offset = (int)reportDateTZ.DayOfWeek;
                    if (offset == 0)
                    {
                        offset = 7;
                    }
                    return reportDateTZ.AddDays(-offset).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[432], StringComparison.Ordinal))
                {
                    var firstOfMonth = reportDateTZ.AddDays(1 - reportDateTZ.Day);
                    return firstOfMonth.AddDays(-1).ToString(dateFormat);
                }
                else if (dateText.StartsWith(raldaDex.g[433], StringComparison.Ordinal))
                {
                    var month = reportDateTZ.Month;
                    if (month < 4)
                    {
                        return new DateTime(reportDateTZ.Year - 1, 12, 31).ToString(dateFormat);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(reportDateTZ.Year, 3, 31).ToString(dateFormat);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(reportDateTZ.Year, 6, 30).ToString(dateFormat);
                    }
                    else
                    {
                        return new DateTime(reportDateTZ.Year, 9, 30).ToString(dateFormat);
                    }
                }
                else if (dateText.StartsWith(raldaDex.g[434], StringComparison.Ordinal))
                {
                    return new DateTime(reportDateTZ.Year - 1, 12, 31).ToString(dateFormat);
                }
            }
            else if (!string.IsNullOrEmpty(customDateText))
            {
                if (customDateText.Contains(raldaDex.g[190]))
                {
                    return await Pane.GetReferenceValueAsync(customDateText, "yyyy-MM-dd", cts);
                }
                else
                {
                    return customDateText;
                }
            }
            return raldaDex.g[325];
        }

        /// <summary>
        /// Fills the missing end of a range from the period length and unit settings, counting
        /// from the start when it is there, else back from the end. Dates must have the format's
        /// length; anything that fails to parse leaves both as they were.
        /// </summary>
        void FillDateRangeFromPeriod(ref string startDate, ref string endDate, string format)
        {
            try
            {
                if (format.Contains(raldaDex.g[958]) && format.Contains(raldaDex.g[959]) && format.Contains(raldaDex.g[960]))
                {
                    if (string.IsNullOrEmpty(startDate) || format.Length == startDate.Length)
                    {
                        if (string.IsNullOrEmpty(endDate) || format.Length == endDate.Length)
                        {
                            string periodLength = Pane.GetSetting(raldaDex.g[789]);
                            string periodUnit = Pane.GetSetting(raldaDex.g[961]);

                            int length = 0, year = 0, month = 0, day = 0;
                            int yearIndex = format.IndexOf(raldaDex.g[2664]);
                            int monthIndex = format.IndexOf(raldaDex.g[2665]);
                            int dayIndex = format.IndexOf(raldaDex.g[1082]);

                            if (int.TryParse(periodLength, out length))
                            {
                                if (!string.IsNullOrEmpty(startDate))
                                {
                                    int.TryParse(startDate.Substring(yearIndex, 4), out year);
                                    int.TryParse(startDate.Substring(monthIndex, 2), out month);
                                    int.TryParse(startDate.Substring(dayIndex, 2), out day);
                                    DateTime start = new DateTime(year, month, day);

                                    if (periodUnit == raldaDex.g[962])
                                    {
                                        endDate = start.AddDays(length - 1).ToString(format);
                                    }
                                    else if (periodUnit == raldaDex.g[963])
                                    {
                                        endDate = start.AddDays((length * 7) - 1).ToString(format);
                                    }
                                    else if (periodUnit == raldaDex.g[964])
                                    {
                                        endDate = start.AddMonths(length).AddDays(-1).ToString(format);
                                    }
                                    else if (periodUnit == raldaDex.g[965])
                                    {
                                        // The start's quarter is the first; the end is the last
                                        // day of the length-th quarter.
                                        int quarterYear = start.Year;
                                        int quarter = (start.Month - 1) / 3 + 1;
                                        for (int i = 2; i <= length; i++)
                                        {
                                            quarter++;
                                            if (quarter > 4)
                                            {
                                                quarter = 1;
                                                quarterYear++;
                                            }
                                        }
                                        endDate = new DateTime(quarterYear, quarter * 3, 1).AddMonths(1).AddDays(-1).ToString(format);
                                    }
                                    else if (periodUnit == raldaDex.g[966])
                                    {
                                        endDate = start.AddYears(length).AddDays(-1).ToString(format);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(endDate))
                                {
                                    int.TryParse(endDate.Substring(yearIndex, 4), out year);
                                    int.TryParse(endDate.Substring(monthIndex, 2), out month);
                                    int.TryParse(endDate.Substring(dayIndex, 2), out day);
                                    DateTime end = new DateTime(year, month, day);

                                    if (periodUnit.ToLower() == raldaDex.g[962])
                                    {
                                        startDate = end.AddDays(-(length - 1)).ToString(format);
                                    }
                                    else if (periodUnit.ToLower() == raldaDex.g[963])
                                    {
                                        startDate = end.AddDays(-(length * 7) + 1).ToString(format);
                                    }
                                    else if (periodUnit.ToLower() == raldaDex.g[964])
                                    {
                                        startDate = end.AddDays(1).AddMonths(-length).ToString(format);
                                    }
                                    else if (periodUnit.ToLower() == raldaDex.g[965])
                                    {
                                        // The end's quarter is the last; the start is the first
                                        // day of the quarter length-1 quarters earlier.
                                        int quarterYear = end.Year;
                                        int quarter = (end.Month - 1) / 3 + 1;
                                        for (int i = 2; i <= length; i++)
                                        {
                                            quarter--;
                                            if (quarter < 1)
                                            {
                                                quarter = 4;
                                                quarterYear--;
                                            }
                                        }
                                        startDate = new DateTime(quarterYear, quarter * 3 - 2, 1).ToString(format);
                                    }
                                    else if (periodUnit.ToLower() == raldaDex.g[966])
                                    {
                                        startDate = end.AddDays(1).AddYears(-length).ToString(format);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A parameter of the Ver4 form as text: a string as it is, a list's first item (empty for
        /// an empty list), anything else by ToString; a missing key or null gives the empty string.
        /// </summary>
        internal static string GetSetting(Dictionary<string, object> parameters, string name)
        {
            return GetSetting(parameters, name, null);
        }

        /// <summary>As above; a date value is written with the given format.</summary>
        internal static string GetSetting(Dictionary<string, object> parameters, string name, string format)
        {
            if (parameters.ContainsKey(name) && parameters[name] != null)
            {
                object o = parameters[name];
                if (o is string text)
                {
                    return text;
                }
                else if (o is List<string> list)
                {
                    return list.Count > 0 ? list[0] : string.Empty;
                }
                else if (o is DateTime date && format != null)
                {
                    return date.ToString(format);
                }
                else
                {
                    return o.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>The page's "set name=value" lines as a parameter dictionary (ParseParameters).</summary>
        internal static Dictionary<string, object> Aeq1b0q1w(List<string> arguments)
        {
            return ParseParameters(arguments ?? new List<string>());
        }
    }
}
