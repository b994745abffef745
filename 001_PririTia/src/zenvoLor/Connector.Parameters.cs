/*
 * Turns a connector's step settings into typed values, date strings and field lists. The getters
 * read Pane.StepSettings and reduce a null, string, List<string> or other value to one shape.
 * GetStartDate and GetEndDate resolve a date from a range value, from a period keyword counted
 * from today, or from an explicit setting. ApplyPeriodLength takes such a start and end by
 * reference and, from a length and unit setting, rewrites one from the other. LoadAutoNames builds
 * AutoName objects from a file under UserRoot, and ThrottleApiCall spaces callers through a
 * timestamp shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using ExcelDna.Integration;
using System.Threading.Tasks;

using static PririTia.aeCore;


namespace PririTia.zenvoLor
{
    partial class Connector
    {
        /// <summary>
        /// The field initializers below still run, so every instance starts with its own field
        /// arrays and empty collections.
        /// </summary>
        public Connector() { }

        /// <summary>
        /// Builds one AutoName per column after the first, from a file at UserRoot combined with
        /// g[3504]; column 0 holds a row key that picks which property the row fills. A first row
        /// of four cells yields three AutoNames, with row[1] going to the first, row[2] to the
        /// second, and so on. Returns null when the file is missing, has no rows, or holds only the
        /// key column, so callers get null rather than an empty array.
        /// </summary>
        internal AutoName[] LoadAutoNames()
        {
            string path = CombinePath(UserRoot, g[3504]);
            List<List<string>> rows = new List<List<string>>();
            int columnCount = 0;

            if (File.Exists(path))
            {
                // When the file is missing, rows stays an empty list, which leads to the null
                // return below.
                rows = raldaDex.AeqQj(path, g[219], g[1842], false, false);
            }

            if (rows != null && rows.Count > 0 && rows[0] != null)
            {
                // The first row's width sets the column count used to index every later row.
                columnCount = rows[0].Count;
            }

            List<AutoName> tables = new List<AutoName>();

            for (int i = 1; i < columnCount; i++)
            {
                tables.Add(new AutoName());
            }

            foreach (List<string> row in rows)
            {
                string key = row[0];

                // Rows with a null or empty key fill nothing and also skip the Title fallback
                // below.
                if (!string.IsNullOrEmpty(key))
                {
                    // The exact g[3505] key is tested before the suffix keys. Because of the
                    // else-if chain, a row fills at most one property, and a key ending in several
                    // of the suffixes goes to the first one listed.
                    if (key == g[3505])
                    {
                        for (int i = 1; i < columnCount; i++)
                        {
                            tables[i - 1].Category = row[i];
                        }
                    }
                    else if (key.EndsWith(g[2567]))
                    {
                        for (int i = 1; i < columnCount; i++)
                        {
                            tables[i - 1].ApiName = row[i];
                        }
                    }
                    else if (key.EndsWith(g[699]))
                    {
                        for (int i = 1; i < columnCount; i++)
                        {
                            tables[i - 1].Title = row[i];
                        }
                    }
                    else if (key.EndsWith(g[3014]))
                    {
                        for (int i = 1; i < columnCount; i++)
                        {
                            tables[i - 1].AeXZ3q8w = row[i];
                        }
                    }

                    // This runs after every keyed row, so Title falls back to ApiName
                    // whichever row order the file uses. A value set by a later Title row still
                    // overwrites the fallback.
                    for (int i = 1; i < columnCount; i++)
                    {
                        if (string.IsNullOrEmpty(tables[i - 1].Title))
                        {
                            tables[i - 1].Title = tables[i - 1].ApiName;
                        }
                    }
                }
            }

            // tables is empty when columnCount is 0 or 1, because the loop above starts at column
            // 1.
            if (tables.Count > 0)
            {
                return tables.ToArray();
            }

            return null;
        }


        /// <summary>
        /// Waits until at least 350000 ticks have passed since the timestamp in Ae4jbG3w, then
        /// stamps the current time, so callers that await it are spaced apart. The method is static
        /// and works on Ae4jbG3w without an instance, so the spacing is shared by every Connector
        /// in the process.
        /// </summary>
        private static async Task ThrottleApiCall()
        {
            long interval = 350000; //35 ms between subsequent API calls

            // The value is in ticks, which is the unit the TimeSpan(long) constructor below
            // expects. For example, a stamp 10 ms old gives 350000 - 100000 = 250000 ticks, a 25
            // ms wait; a stamp older than 35 ms gives a value of zero or less, and there is no
            // wait.
            long waitTimeMillis = Interlocked.Read(ref Ae4jbG3w) + interval - DateTime.UtcNow.Ticks;  //10,000 Ticks per millisecond

            while (waitTimeMillis > 0)
            {
                await Task.Delay(new TimeSpan(waitTimeMillis));

                // Recomputed after each wait because another caller may have stamped Ae4jbG3w in
                // the meantime, which moves the earliest allowed time later.
                waitTimeMillis = Interlocked.Read(ref Ae4jbG3w) + interval - DateTime.UtcNow.Ticks;
            }

            // Interlocked keeps the 64-bit read and write whole, even in a 32-bit process.
            Interlocked.Exchange(ref Ae4jbG3w, DateTime.UtcNow.Ticks);
        }

        
        /// <summary>
        /// Returns a setting as one string. A missing key or a null value gives an empty string, a
        /// string is returned as is, a List&lt;string&gt; gives its first item (or empty when it
        /// has none), and any other type goes through ToString. The type tests compare GetType()
        /// exactly, so a subclass of List&lt;string&gt; falls through to ToString rather than the
        /// list branch.
        /// </summary>
        internal string GetParameter(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];

                if (value == null)
                {
                    return string.Empty;
                }
                else if (value.GetType() == typeof(string))
                {
                    return (string)value;
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    if (((List<string>)value).Count > 0)
                    {
                        return ((List<string>)value)[0];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    // A DateTime value reaches here and uses its default culture-dependent
                    // ToString; the overload below formats it instead.
                    return value.ToString();
                }
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Follows the same rules as GetParameter(string), except that a DateTime value is
        /// formatted with format. A string value is returned unformatted, even when it holds a date
        /// in another layout.
        /// </summary>
        internal string GetParameter(string name, string format)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];

                if (value == null)
                {
                    return string.Empty;
                }
                else if (value.GetType() == typeof(string))
                {
                    return (string)value;
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    if (((List<string>)value).Count > 0)
                    {
                        return ((List<string>)value)[0];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else if (value.GetType() == typeof(DateTime))
                {
                    return ((DateTime)value).ToString(format);
                }
                else
                {
                    return value.ToString();
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the setting as a list. A missing key or a null value gives a new empty list, a
        /// string becomes a one-item list, and any other non-list type becomes a one-item list of
        /// its ToString. A stored List&lt;string&gt; is returned as the same instance, so adding to
        /// or clearing the result changes the value held in Pane.StepSettings.
        /// </summary>
        internal List<string> GetParameterList(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];
                if (value == null)
                {
                    return new List<string>();
                }

                if (value.GetType() == typeof(string))
                {
                    return new List<string>() { (string)value };
                }

                if (value.GetType() == typeof(List<string>))
                {
                    return (List<string>)value;
                }

                return new List<string>() { value.ToString() };
            }

            return new List<string>();
        }
                

        /// <summary>
        /// True when the key exists and its value, read as a string, equals g[175] ignoring case.
        /// The as-cast turns a List&lt;string&gt; or any other non-string into null rather than
        /// throwing, so unlike GetParameter, list items are never looked at.
        /// </summary>
        internal bool IsParameterTrue(string name)
        {
            if (Pane.StepSettings.ContainsKey(name) && string.Equals(Pane.StepSettings[name] as string, g[175], StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for a present key even when its value is null or empty. This tells an absent
        /// setting apart from a blank one, which GetParameter reports the same way.
        /// </summary>
        internal bool HasParameter(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns 0 for a missing key, a null value, an unparseable string, a list with no
        /// parseable item, or any type other than string, List&lt;string&gt; and int; a long or
        /// double value also gives 0. For a list, the first item that parses wins: {"", "x", "12",
        /// "3"} gives 12.
        /// </summary>
        internal int GetParameterInt(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];

                if (value == null)
                {
                    return 0;
                }
                else if (value.GetType() == typeof(string))
                {
                    int number = 0;

                    if (int.TryParse((string)value, out number))
                    {
                        return number;
                    }

                    return 0;
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    foreach (string w in (List<string>)value)
                    {
                        int number = 0;

                        if (int.TryParse(w, out number))
                        {
                            return number;
                        }
                    }

                    return 0;
                }
                else if (value.GetType() == typeof(int))
                {
                    return (int)value;
                }
            }

            return 0;
        }


        /// <summary>
        /// Resolves the start of a date window in this order: cancellation returns null, then a
        /// non-empty g[949] value is returned as is, then a g[950] period keyword is computed from
        /// DateTime.Today, then an explicit start from g[951], or from g[952] when that is empty.
        /// Anything unresolved returns g[325]. A non-empty period that matches no keyword also ends
        /// at g[325], because the explicit start sits in an else branch and is not consulted.
        /// </summary>
        private async Task<string> GetStartDate(string format, CancellationTokenSource cts)
        {
            if(cts.IsCancellationRequested)
            {
                return null;
            }

            // The range is read with the plain overload, so a DateTime stored there is not
            // formatted with format.
            string range = GetParameter(g[949]);
            string period = GetParameter(g[950]);
            string startDate = GetParameter(g[951], format);
            if (string.IsNullOrEmpty(startDate))
            {
                startDate = GetParameter(g[952], format);
            }

            if (!string.IsNullOrEmpty(range))
            {
                return range;
            }

            if (!string.IsNullOrEmpty(period))
            {
                DateTime today = DateTime.Today;

                // GetEndDate checks the same g[423] to g[434] keywords, each computing the other
                // end of the same window, so one keyword given to both methods yields a matching
                // pair. Here g[423] and g[424] give today and yesterday.
                if (period.Equals(g[423], StringComparison.Ordinal))
                {
                    return today.ToString(format);
                }
                else if (period.Equals(g[424], StringComparison.Ordinal))
                {
                    return today.AddDays(-1).ToString(format);
                }
                else if (period.Equals(g[425], StringComparison.Ordinal))
                {
                    //Last Sunday
                    int offset = 0 - (int)today.DayOfWeek;

                    // DayOfWeek counts Sunday as 0, so subtracting it lands on this week's Sunday.
                    // On a Wednesday (3) the offset is -3; on a Sunday it is 0, which gives today.
                    return today.AddDays(offset).ToString(format);
                }
                else if (period.Equals(g[426], StringComparison.Ordinal))
                {
                    //Last Monday
                    int offset = 1 - (int)today.DayOfWeek;

                    // Gives the Monday that opens a Monday-based week. On a Wednesday the offset
                    // is 1 - 3 = -2. On a Sunday, 1 - 0 = 1 would point to tomorrow, so 7 is taken
                    // off to reach the Monday six days back.
                    if (offset > 0)
                    {
                        offset -= 7;
                    }

                    return today.AddDays(offset).ToString(format);
                }
                else if (period.StartsWith(g[427], StringComparison.Ordinal))
                {
                    // 1 - Day steps back to the first of the month; on the 17th the offset is -16.
                    int offset = 1 - today.Day;

                    return today.AddDays(offset).ToString(format);
                }
                else if (period.StartsWith(g[428], StringComparison.Ordinal))
                {
                    // Picks the first day of the calendar quarter that holds today; a date in May
                    // (month 5) gives 1 April of the same year.
                    int month = today.Month;

                    if (month < 4)
                    {
                        return new DateTime(today.Year, 1, 1).ToString(format);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 4, 1).ToString(format);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 7, 1).ToString(format);
                    }
                    else
                    {
                        return new DateTime(today.Year, 10, 1).ToString(format);
                    }
                }
                else if (period.StartsWith(g[429], StringComparison.Ordinal))
                {
                    // The first of January of the current year.
                    return new DateTime(today.Year, 1, 1).ToString(format);
                }
                else if (period.Equals(g[430], StringComparison.Ordinal))
                {
                    //Last week Sunday
                    int offset = 0 - (int)today.DayOfWeek;

                    // The Sunday seven days before the g[425] result; on a Wednesday the offset is
                    // -3 - 7 = -10.
                    return today.AddDays(offset - 7).ToString(format);
                }
                else if (period.Equals(g[431], StringComparison.Ordinal))
                {
                    //Last week Monday
                    int offset = 1 - (int)today.DayOfWeek;

                    // Makes the same Sunday adjustment as the g[426] branch, then steps back
                    // another week. On a Sunday, 1 becomes -6, and -6 - 7 = -13.
                    if (offset > 0)
                    {
                        offset -= 7;
                    }

                    return today.AddDays(offset - 7).ToString(format);
                }
                else if (period.Equals(g[432], StringComparison.Ordinal))
                {
                    // Takes the first of this month before calling AddMonths, so no day clamping
                    // occurs: on the 31st the result is still the 1st of the previous month.
                    int offset = 1 - today.Day;
                    DateTime firstOfMonth = today.AddDays(offset);
                    return firstOfMonth.AddMonths(-1).ToString(format);
                }
                else if (period.StartsWith(g[433], StringComparison.Ordinal))
                {
                    // The first day of the previous quarter; from January to March this is 1
                    // October of the previous year.
                    int month = today.Month;

                    if (month < 4)
                    {
                        return new DateTime(today.Year - 1, 10, 1).ToString(format);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 1, 1).ToString(format);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 4, 1).ToString(format);
                    }
                    else
                    {
                        return new DateTime(today.Year, 7, 1).ToString(format);
                    }
                }
                else if (period.StartsWith(g[434], StringComparison.Ordinal))
                {
                    // The first of January of the previous year.
                    return new DateTime(today.Year - 1, 1, 1).ToString(format);
                }
            }
            else if (!string.IsNullOrEmpty(startDate))
            {
                // Values containing g[190] are resolved asynchronously by GetReferenceValueAsync instead of
                // being returned as-is.
                if (startDate.Contains(g[190]))
                {
                    return await Pane.GetReferenceValueAsync(startDate, g[953], cts);
                }
                else
                {
                    // Returned unchanged, so an explicit start in another layout reaches
                    // ApplyPeriodLength as is, where a length that differs from format skips the
                    // extension.
                    return startDate;
                }
            }

            // Reached when nothing is set, or when the period matches no keyword.
            return g[325];
        }

        /// <summary>
        /// Mirrors GetStartDate, using the g[954] to g[957] settings and the same precedence, but
        /// computes the last day of the window for each period keyword. Cancellation returns null,
        /// and unresolved input or an unmatched period returns g[325].
        /// </summary>
        private async Task<string> GetEndDate(string format, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string range = GetParameter(g[954]);
            string period = GetParameter(g[955]);
            string endDate = GetParameter(g[956], format);
            if (string.IsNullOrEmpty(endDate))
            {
                endDate = GetParameter(g[957], format);
            }

            if (!string.IsNullOrEmpty(range))
            {
                return range;
            }

            if (!string.IsNullOrEmpty(period))
            {
                DateTime today = DateTime.Today;

                if (period.Equals(g[423], StringComparison.Ordinal))
                {
                    return today.ToString(format);
                }
                else if (period.Equals(g[424], StringComparison.Ordinal))
                {
                    return today.AddDays(-1).ToString(format);
                }
                else if (period.Equals(g[425], StringComparison.Ordinal))
                {
                    //This Saturday
                    int offset = 6 - (int)today.DayOfWeek;

                    // 6 - DayOfWeek lies between 0 and 6, which gives the Saturday that closes the
                    // Sunday-based week: on a Wednesday the offset is 3, on a Saturday it is 0.
                    if (offset < 0)
                    {
                        offset += 7;
                    }

                   return today.AddDays(offset).ToString(format);
                }
                else if (period.Equals(g[426], StringComparison.Ordinal))
                {
                    //This Sunday
                    int offset = 0 - (int)today.DayOfWeek;

                    // A negative offset gains 7, giving 7 - DayOfWeek from Monday to Saturday and
                    // 0 on a Sunday. On a Wednesday this is +4, so together with the g[426] start
                    // of -2 the window spans seven days.
                    if (offset < 0)
                    {
                        offset += 7;
                    }

                    return today.AddDays(offset).ToString(format);
                }
                else if (period.StartsWith(g[427], StringComparison.Ordinal))
                {
                    // The first of the month plus one month, minus one day, is the month's last
                    // day; this includes 29 February in leap years.
                    DateTime lastOfMonth = new DateTime(today.Year, today.Month, 1).AddMonths(1).AddDays(-1);
                    return lastOfMonth.ToString(format);
                }
                else if (period.StartsWith(g[428], StringComparison.Ordinal))
                {
                    // The last day of the quarter that holds today, with the closing days of
                    // March, June, September and December written out.
                    int month = today.Month;

                    if (month < 4)
                    {
                        return new DateTime(today.Year, 3, 31).ToString(format);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 6, 30).ToString(format);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 9, 30).ToString(format);
                    }
                    else
                    {
                        return new DateTime(today.Year, 12, 31).ToString(format);
                    }
                }
                else if (period.StartsWith(g[429], StringComparison.Ordinal))
                {
                    // 31 December of the current year.
                    return new DateTime(today.Year, 12, 31).ToString(format);
                }
                else if (period.Equals(g[430], StringComparison.Ordinal))
                {
                    //Last Saturday
                    int offset = (int)today.DayOfWeek + 1;

                    // DayOfWeek + 1 steps back to the latest Saturday before today: 4 days on a
                    // Wednesday and 1 day on a Sunday. This closes the Sunday-to-Saturday week
                    // that the g[430] start opens.
                    return today.AddDays(-offset).ToString(format);
                }
                else if (period.Equals(g[431], StringComparison.Ordinal))
                {
                    //Last week Sunday
                    int offset = (int)today.DayOfWeek;

                    // On a Sunday, the offset of 0 becomes 7, so the result is the previous Sunday
                    // rather than today. On a Wednesday the offset is 3, which lands six days
                    // after the g[431] start at -9.
                    if (offset == 0)
                    {
                        offset = 7;
                    }

                    return today.AddDays(-offset).ToString(format);
                }
                else if (period.Equals(g[432], StringComparison.Ordinal))
                {
                    // The day before the first of this month is the last day of the previous
                    // month.
                    DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
                    return firstOfMonth.AddDays(-1).ToString(format);
                }
                else if (period.StartsWith(g[433], StringComparison.Ordinal))
                {
                    // The last day of the previous quarter; from January to March this is 31
                    // December of the previous year.
                    int month = today.Month;

                    if (month < 4)
                    {
                        return new DateTime(today.Year - 1, 12, 31).ToString(format);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 3, 31).ToString(format);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 6, 30).ToString(format);
                    }
                    else
                    {
                        return new DateTime(today.Year, 9, 30).ToString(format);
                    }
                }
                else if (period.StartsWith(g[434], StringComparison.Ordinal))
                {
                    // 31 December of the previous year.
                    return new DateTime(today.Year - 1, 12, 31).ToString(format);
                }
            }
            else if (!string.IsNullOrEmpty(endDate))
            {
                // Uses the same reference handling as GetStartDate, with the same g[953] argument.
                if (endDate.Contains(g[190]))
                {
                    return await Pane.GetReferenceValueAsync(endDate, g[953], cts);
                }
                else
                {
                    return endDate;
                }
            }

            // The fallback for no setting or an unmatched period keyword, as in GetStartDate.
            return g[325];
        }


        /// <summary>
        /// Uses a length from g[789] and a unit from g[961] to rewrite one end of a start/end pair
        /// from the other. A non-empty start overwrites endDate; otherwise a non-empty end
        /// overwrites startDate; with both empty nothing changes. Year, month and day are cut from
        /// the date string as 4, 2 and 2 characters at the positions of g[2664], g[2665] and
        /// g[1082] within format.
        /// </summary>
        private void ApplyPeriodLength(ref string startDate, ref string endDate, string format)
        {
            try
            {
                // Does anything only when format contains all three of g[958], g[959] and g[960];
                // otherwise the pair comes back untouched.
                if (format.Contains(g[958]) && format.Contains(g[959]) && format.Contains(g[960]))
                {
                    // A non-empty date must be exactly as long as the format. Keyword results such
                    // as a range string, or a value from GetReferenceValueAsync of a different length, skip the
                    // extension.
                    if (string.IsNullOrEmpty(startDate) || format.Length == startDate.Length)
                    {
                        if (string.IsNullOrEmpty(endDate) || format.Length == endDate.Length)
                        {
                            string periodLength = GetParameter(g[789]);
                            string periodUnit = GetParameter(g[961]);

                            int length = 0, year = 0, month = 0, day = 0;

                            int yearIndex = format.IndexOf(g[2664]);
                            int monthIndex = format.IndexOf(g[2665]);
                            int dayIndex = format.IndexOf(g[1082]);


                            // A non-integer length leaves both dates unchanged. The unit is then
                            // matched against g[962] to g[966], and an unmatched unit also changes
                            // nothing.
                            if (int.TryParse(periodLength, out length))
                            {

                                // The start takes precedence: when it is set, the end is
                                // recomputed even if one was already given.
                                if (!string.IsNullOrEmpty(startDate))
                                {
                                    int.TryParse(startDate.Substring(yearIndex, 4), out year);
                                    int.TryParse(startDate.Substring(monthIndex, 2), out month);
                                    int.TryParse(startDate.Substring(dayIndex, 2), out day);

                                    // A part that failed to parse stays 0, so new DateTime throws
                                    // here; the catch at the end swallows it, and both refs keep
                                    // their values because each is assigned only as a last step.
                                    DateTime start = new DateTime(year, month, day);

                                    if (periodUnit == g[962])
                                    {
                                        // An inclusive day count: a start on the 1st with length 7
                                        // ends on the 7th.
                                        endDate = start.AddDays(length - 1).ToString(format);
                                    }
                                    else if (periodUnit == g[963])
                                    {
                                        // Weeks of 7 days, counted inclusively: length 2 from a
                                        // Monday ends on the Sunday 13 days later.
                                        endDate = start.AddDays((length * 7) - 1).ToString(format);
                                    }
                                    else if (periodUnit == g[964])
                                    {
                                        // Adds whole months, then steps back one day: a start on
                                        // 15 March with length 2 gives 15 May, then 14 May.
                                        endDate = start.AddMonths(length).AddDays(-1).ToString(format);
                                    }
                                    else if (periodUnit == g[965])
                                    {
                                        // The end snaps to the last day of a quarter rather than
                                        // adding three months per unit. The start's quarter counts
                                        // as the first, and the loop below moves forward length -
                                        // 1 quarters, rolling into the next year after the fourth.
                                        // A start in November with length 3 goes Q4, Q1, Q2 and
                                        // ends on 30 June of the following year; a length of 1 or
                                        // less ends with the start's own quarter.
                                        int quarterYear = start.Year;
                                        int startMonth = start.Month;
                                        int quarter = 0;

                                        if (startMonth < 4)
                                        {
                                            quarter = 1;
                                        }
                                        else if (startMonth < 7)
                                        {
                                            quarter = 2;
                                        }
                                        else if (startMonth < 10)
                                        {
                                            quarter = 3;
                                        }
                                        else
                                        {
                                            quarter = 4;
                                        }

                                        for (int i = 2; i <= length; i++)
                                        {
                                            quarter++;
                                            if (quarter > 4)
                                            {
                                                quarter = 1;
                                                quarterYear++;
                                            }
                                        }

                                        if (quarter == 1)
                                        {
                                            endDate = new DateTime(quarterYear, 3, 31).ToString(format);
                                        }
                                        else if (quarter == 2)
                                        {
                                            endDate = new DateTime(quarterYear, 6, 30).ToString(format);
                                        }
                                        else if (quarter == 3)
                                        {
                                            endDate = new DateTime(quarterYear, 9, 30).ToString(format);
                                        }
                                        else
                                        {
                                            endDate = new DateTime(quarterYear, 12, 31).ToString(format);
                                        }
                                    }
                                    else if (periodUnit == g[966])
                                    {
                                        // Whole years minus one day: a start on 1 July with length
                                        // 1 ends on 30 June of the next year.
                                        endDate = start.AddYears(length).AddDays(-1).ToString(format);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(endDate))
                                {
                                    // The same extraction as for the start, applied to the end
                                    // date.
                                    int.TryParse(endDate.Substring(yearIndex, 4), out year);
                                    int.TryParse(endDate.Substring(monthIndex, 2), out month);
                                    int.TryParse(endDate.Substring(dayIndex, 2), out day);

                                    DateTime end = new DateTime(year, month, day);

                                    // In this branch the unit is lowercased before each
                                    // comparison, which the start-based branch above does not do.
                                    if (periodUnit.ToLower() == g[962])
                                    {
                                        // An inclusive count backwards: an end on the 7th with
                                        // length 7 gives a start on the 1st.
                                        startDate = end.AddDays(-(length - 1)).ToString(format);
                                    }
                                    else if (periodUnit.ToLower() == g[963])
                                    {
                                        // A length of 2 weeks ending on a Sunday starts on the
                                        // Monday 13 days earlier.
                                        startDate = end.AddDays(-(length * 7) + 1).ToString(format);
                                    }
                                    else if (periodUnit.ToLower() == g[964])
                                    {
                                        // Moving to the day after the end before subtracting
                                        // months keeps month-end dates aligned: an end on 31 March
                                        // with length 1 becomes 1 April, then 1 March.
                                        startDate = end.AddDays(1).AddMonths(-length).ToString(format);
                                    }
                                    else if (periodUnit.ToLower() == g[965])
                                    {
                                        // Counts quarters backwards from the end's quarter,
                                        // rolling into the previous year below the first, and
                                        // starts on that quarter's first day. An end in February
                                        // with length 2 goes Q1, Q4 and starts on 1 October of the
                                        // previous year.
                                        int quarterYear = end.Year;
                                        int endMonth = end.Month;
                                        int quarter = 0;

                                        if (endMonth < 4)
                                        {
                                            quarter = 1;
                                        }
                                        else if (endMonth < 7)
                                        {
                                            quarter = 2;
                                        }
                                        else if (endMonth < 10)
                                        {
                                            quarter = 3;
                                        }
                                        else
                                        {
                                            quarter = 4;
                                        }

                                        for (int i = 2; i <= length; i++)
                                        {
                                            quarter--;
                                            if (quarter < 1)
                                            {
                                                quarter = 4;
                                                quarterYear--;
                                            }
                                        }

                                        if (quarter == 1)
                                        {
                                            startDate = new DateTime(quarterYear, 1, 1).ToString(format);
                                        }
                                        else if (quarter == 2)
                                        {
                                            startDate = new DateTime(quarterYear, 4, 1).ToString(format);
                                        }
                                        else if (quarter == 3)
                                        {
                                            startDate = new DateTime(quarterYear, 7, 1).ToString(format);
                                        }
                                        else
                                        {
                                            startDate = new DateTime(quarterYear, 10, 1).ToString(format);
                                        }
                                    }
                                    else if (periodUnit.ToLower() == g[966])
                                    {
                                        // The day after the end, minus whole years: an end on 30
                                        // June with length 1 starts on 1 July of the year before.
                                        startDate = end.AddDays(1).AddYears(-length).ToString(format);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// When p starts with g[170] and ends with g[171], cuts one character from each end and
        /// wraps the inner text in curly braces, whatever the length of those markers. Any other
        /// string comes back unchanged.
        /// </summary>
        internal string ToCurlyBraces(string p)
        {
            if (p.StartsWith(g[170]) && p.EndsWith(g[171]))
            {
                return "{" + p.Substring(1, p.Length - 2) + "}";
            }

            return p;
        }

        /// <summary>
        /// Works like ToCurlyBraces, testing g[218] and g[220] and wrapping the inner text in
        /// square brackets instead.
        /// </summary>
        internal string ToSquareBrackets(string p)
        {
            if (p.StartsWith(g[218]) && p.EndsWith(g[220]))
            {
                return "[" + p.Substring(1, p.Length - 2) + "]";
            }

            return p;
        }

        string[] emptyFields = new string[] { };
        /// <summary>
        /// These arrays are built from g when each Connector is created, so every instance holds
        /// its own copies, and allFields repeats many names from the other arrays.
        /// </summary>
        internal string[] insightFields = new string[]{g[3164],g[1267],g[699],g[3165],g[3166],g[3167], g[3168], g[3169], g[3170],g[3171], g[3172], g[3173],g[3174], g[3175], g[3176],g[3177], g[3178], g[3179],g[3180], g[2513], g[3181],g[3182], g[3183], g[3184], g[3185], g[3186], g[3187],g[3188], g[3189], g[3190],g[3191], g[3192], g[3193],g[3194], g[3195], g[3196],g[3197], g[3198], g[3199],g[3200], g[3201], g[3202],g[3203]};
        internal string[] campaignFields = new string[]{g[3164],g[1267],g[699],g[3204],g[3205],g[3206],g[3207], g[3208], g[3209],g[3210], g[3211], g[3177],g[2513], g[2388], g[3212]};
        internal string[] adSetFields = new string[]{g[3164], g[2498], g[1267],g[699],g[3213],g[3214],g[3208], g[2946], g[2388], g[3207],g[3215], g[3216], g[2513],g[3217], g[3218], g[3219],g[3220] };
        internal string[] adFields = new string[]{g[3164], g[2498], g[3221], g[1267],g[699],g[2388],g[3206], g[3207],g[3222] ,g[2513],g[3223], g[3212], g[3224],g[3225], g[3226] };
        internal string[] actionFields = new string[]{g[3179], g[3227], g[3228], g[2273], g[3229], g[3230], g[3231], g[3232], g[3233], g[3234], g[3235], g[3236], g[3237],g[3238], g[3239], g[3240], g[3241], g[3242], g[3243],g[3244], g[3245]};
        internal string[] breakdownFields = new string[]{g[3246], g[3247], g[3248], g[3249], g[3250], g[3251], g[3252], g[3253], g[3254], g[3255], g[3256], g[3257], g[3258], g[3259], g[3260], g[3261], g[3262], g[3263], g[3264], g[3265], g[3266], g[3267], g[3268], g[3269], g[3270], g[3271], g[3272], g[3273], g[3274], g[3275], g[3276], g[3277], g[3278], g[3279], g[3280], g[3281], g[3282], g[3283], g[3284], g[3285], g[3286], g[3287], g[3288], g[3289], g[3290]};
        internal string[] actionBreakdownFields = new string[]{g[3291], g[3292], g[3293], g[3294], g[3295], g[3296], g[3297], g[3298], g[3299], g[3300], g[3301], g[3302], g[3303], g[3304], g[3305], g[3306], g[206]};
        internal string[] allFields = new string[]{g[3307],g[3308],g[3309],g[3310],g[3205],g[3311],g[3311],g[3312],g[3313],g[3314],g[3315],g[3204],g[3316],g[3317],g[2513],g[3212],g[3164],g[3318],g[3221],g[2498],g[3319],g[3320],g[3321],g[3322],g[3323],g[3324],g[3325],g[3326],g[3327],g[3328],g[3329],g[3330],g[3331],g[3332],g[3333],g[3334],g[3335],g[3336],g[3337],g[3179],g[3227],g[3228],g[2273],g[3229],g[3230],g[3231],g[3232], g[3233], g[3234], g[3235], g[3236], g[3237], g[3238], g[3239], g[3240], g[3241], g[3242], g[3243], g[3244], g[3245],g[3338],g[3339],g[3340],g[3341],g[3342],g[3343],g[3344],g[3178],g[3222],g[3216],g[3345],g[3170],g[3173],g[3167],g[3171],g[3168],g[3169],g[3172],g[3180],g[3211],g[3206],g[3165],g[3181],g[3207],g[3182],g[3183],g[3346],g[3347],g[3184],g[3185],g[1267],g[3348],g[3186],g[3187],g[3224],g[3349],g[3188],g[3189],g[3190],g[3191],g[3223],g[3350],g[3192],g[699],g[3204],g[3195],g[3219],g[3196],g[3197],g[3351],g[3352],g[3353],g[3198],g[3354],g[3355],g[3356],g[3357],g[2388],g[3174],g[3199],g[3200],g[3201],g[3166],g[3358],g[3203],g[2765],g[3359],g[3360],g[172]};
        
        JsonTableDecoder helper = new JsonTableDecoder();
        List<string> defaultValues = new List<string>() { g[20], g[21] };
        List<FacebookObjectToken> requestItems = new List<FacebookObjectToken>();
        /// <summary>
        /// These dictionaries use the default string comparer, so key lookups are case-sensitive.
        /// </summary>
        internal Dictionary<string,FacebookAdAccount> packages = new Dictionary<string, FacebookAdAccount>();
        internal Dictionary<string,string> nameMap = new Dictionary<string, string>();
                
    }
}
