/*
 * Works out date-range limits, orders table rows by a list of layered rules, and sends a mail with
 * one attached file in one of three ways: as MIME text or as a JSON body, both posted through
 * aeCore.Ae6kKZ6v, or over SMTP. Date results are strings written with the caller's format, and
 * GetEndDateLimitAsync may pass a reference on to AeQX6ky, which forwards to Ae3jv1v2y when that
 * object is set. SortByIndexRules recurses level by level and uses AscendingSorting and its heap
 * helpers to order one column at a time. It appends final row numbers to a list the caller owns.
 * The three send methods return null after a send and report failures as returned strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek1b5jw : INotifyPropertyChanged
    {
        /// <summary>
        /// Picks the end limit from three configured strings read through Ae8xyjk, in priority
        /// order. A fixed value is returned as it is. A relative keyword becomes a date counted
        /// from DateTime.Today. A reference is returned or resolved. When none is set, the literal
        /// "NONE" comes back, and a cancelled token gives null before anything is read.
        /// </summary>
        internal async Task<string> GetEndDateLimitAsync(string format, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            string fixedEnd = Ae8xyjk("KWaJNHVMQc5jm63a03Jc9/pkNhCeNsF8K0YYQG6e963Eug==");
            string relativeEnd = Ae8xyjk("eeAGtDu9p712SLZ/Xy6YjA==");
            // The reference value tries a second Ae8xyjk argument, also with format, when the
            // first one gives null or empty.
            string referenceEnd = Ae8xyjk("Ky/56gP4aWcBfURdjB/vU0zaXwZwROAtfN24hL/3iTU=", format);
            if (string.IsNullOrEmpty(referenceEnd)) { referenceEnd = Ae8xyjk("3Hso5oNd8/LY7hInMBq3hg==", format); }

            // The fixed end wins even when a relative or reference value is also set, and it is
            // returned without reformatting.
            if (!string.IsNullOrEmpty(fixedEnd)) { return fixedEnd; }

            // A relative value that matches none of the keywords below leaves this block without
            // returning, so the method ends with "NONE". referenceEnd is not consulted then,
            // because it sits in the else branch.
            if (!string.IsNullOrEmpty(relativeEnd))
            {
                // DateTime.Today is the local date at midnight, so every relative result is a
                // whole day written with format.
                DateTime dt = DateTime.Today;

                // Keyword matches are ordinal and case-sensitive; month, quarter and year keywords
                // use StartsWith, so longer labels beginning with them also match. Week arithmetic
                // uses DayOfWeek with Sunday as 0. On a Wednesday (3), "This Week" adds 6-3 = 3
                // days to reach Saturday and "Last Week" adds -1-3 = -4 days to reach the previous
                // Saturday. "Previous Workday" subtracts 3+1 = 4 days and "Current Workday"
                // subtracts 3 days, landing on Sunday. "This Month" goes to the first, forward a
                // month, back a day, so February 2024 gives 29 February.
                if (relativeEnd.Equals("Today", StringComparison.Ordinal)) { return dt.ToString(format); }
                else if (relativeEnd.Equals("Yesterday", StringComparison.Ordinal)) { DateTime dt2 = dt.AddDays(-1); return dt2.ToString(format); }
                else if (relativeEnd.Equals("This Week", StringComparison.Ordinal)) { int dif = 6 - (int)dt.DayOfWeek; if (dif < 0) { dif += 7; } DateTime dt2 = dt.AddDays(dif); return dt2.ToString(format); }
                else if (relativeEnd.Equals("Last Week", StringComparison.Ordinal)) { int dif = -1 - (int)dt.DayOfWeek; DateTime dt2 = dt.AddDays(dif); return dt2.ToString(format); }
                else if (relativeEnd.StartsWith("This Month", StringComparison.Ordinal)) { DateTime dt0 = new DateTime(dt.Year, dt.Month, 1); DateTime dt1 = dt0.AddMonths(1); DateTime dt2 = dt1.AddDays(-1); return dt2.ToString(format); }
                else if (relativeEnd.StartsWith("This Quarter", StringComparison.Ordinal))
                {
                    // Quarters are calendar quarters keyed on the month: January to March ends on
                    // 31 March, April to June on 30 June, July to September on 30 September, the
                    // rest on 31 December.
                    int monthnow = dt.Month;
                    if (monthnow < 4) { DateTime dt2 = new DateTime(dt.Year, 3, 31); return dt2.ToString(format); }
                    else if (monthnow < 7) { DateTime dt2 = new DateTime(dt.Year, 6, 30); return dt2.ToString(format); }
                    else if (monthnow < 10) { DateTime dt2 = new DateTime(dt.Year, 9, 30); return dt2.ToString(format); }
                    else { DateTime dt2 = new DateTime(dt.Year, 12, 31); return dt2.ToString(format); }
                }
                else if (relativeEnd.StartsWith("This Year", StringComparison.Ordinal)) { DateTime dt2 = new DateTime(dt.Year, 12, 31); return dt2.ToString(format); }
                else if (relativeEnd.Equals("Previous Workday", StringComparison.Ordinal)) { int diff = (int)dt.DayOfWeek - (int)DayOfWeek.Sunday; diff++; DateTime prevday = dt.AddDays(-diff); return prevday.ToString(format); }
                else if (relativeEnd.Equals("Current Workday", StringComparison.Ordinal)) { int diff = (int)dt.DayOfWeek - (int)DayOfWeek.Sunday; DateTime prevday = dt.AddDays(-diff); return prevday.ToString(format); }
                else if (relativeEnd.Equals("Previous Month", StringComparison.Ordinal)) { DateTime dt0 = new DateTime(dt.Year, dt.Month, 1); DateTime dt2 = dt0.AddDays(-1); return dt2.ToString(format); }
                else if (relativeEnd.StartsWith("Previous Calendar Quarter", StringComparison.Ordinal))
                {
                    // Uses the same month buckets as above, but each returns the end of the
                    // quarter before. "Previous Month", just above, takes the day before the first
                    // of the current month, so any day in March 2024 gives 29 February 2024.
                    int monthnow = dt.Month;
                    // January to March steps back a year, so a date in February 2025 yields 31
                    // December 2024.
                    if (monthnow < 4) { DateTime dt2 = new DateTime(dt.Year - 1, 12, 31); return dt2.ToString(format); }
                    else if (monthnow < 7) { DateTime dt2 = new DateTime(dt.Year, 3, 31); return dt2.ToString(format); }
                    else if (monthnow < 10) { DateTime dt2 = new DateTime(dt.Year, 6, 30); return dt2.ToString(format); }
                    else { DateTime dt2 = new DateTime(dt.Year, 9, 30); return dt2.ToString(format); }
                }
                else if (relativeEnd.StartsWith("Previous Calendar Year", StringComparison.Ordinal)) { DateTime dt2 = new DateTime(dt.Year - 1, 12, 31); return dt2.ToString(format); }

            }
            else if (!string.IsNullOrEmpty(referenceEnd))
            {
                // A '!' in the reference means it must be resolved through AeQX6ky.
                // aeCore.Ae2kvJ9x is passed in the format position, not the caller's format. A
                // null from AeQX6ky (cancelled, or Ae3jv1v2y not set) is returned as null.
                if (referenceEnd.Contains('!'))
                {
                    return await AeQX6ky(referenceEnd, aeCore.Ae2kvJ9x, cts);
                }

                // Without '!' the reference is returned as the limit unchanged.
                return referenceEnd;
            }

            return "NONE";
        }
        /// <summary>
        /// Fills whichever range bound is missing from the other by stepping a count of units; both
        /// the count and the unit are read through Ae8xyjk. When startDate is set, endDate is
        /// recomputed from it even if endDate already had a value, and only an empty startDate is
        /// derived from endDate. Any exception is swallowed, including a null date, an unparsable
        /// part or an invalid calendar date. Both refs then keep their old values, because each
        /// branch assigns only after its date is built and formatted.
        /// </summary>
        internal void FillMissingRangeBound(ref string startDate, ref string endDate, string format)
        {
            try
            {
                // The format must name year, month and day so that positions can be taken from it.
                if (format.Contains('y') && format.Contains('M') && format.Contains('d'))
                {
                    // Each date must be empty or exactly as long as the format, which is taken as
                    // the sign that it is in that format. For example "2024-01-15" against
                    // "yyyy-MM-dd" passes, while "2024-1-15" leaves both values alone.
                    if (startDate.Length == 0 || format.Length == startDate.Length) // if empty (no limits) or we are sure date is now in the passed format, then transform
                    {
                        if (endDate.Length == 0 || format.Length == endDate.Length)
                        {
                            // numtis is the count of units to span and date_or_weekday names the
                            // unit; a count that does not parse as an integer skips all work.
                            string numtis = Ae8xyjk("imv6eCyH+LeqGoKA90xwGw==");

                            string date_or_weekday = Ae8xyjk("gxzPExG5RxfJqMO4DUp+vA==");

                            int year = 0, month = 0, day = 0;
                            // Only the first occurrence of each letter is used, and four year
                            // digits and two month and day digits are read from there, so the
                            // format has to use yyyy, MM and dd. A part that fails to parse stays
                            // 0, which makes the DateTime constructor throw into the empty catch.
                            int yearindex = format.IndexOf('y');
                            int monthindex = format.IndexOf('M');
                            int dayindex = format.IndexOf('d');

                            if (int.TryParse(numtis, out int tis))
                            {
                                if (!string.IsNullOrEmpty(startDate))
                                {

                                    int.TryParse(startDate.AsSpan(yearindex, 4), out year);
                                    int.TryParse(startDate.AsSpan(monthindex, 2), out month);
                                    int.TryParse(startDate.AsSpan(dayindex, 2), out day);
                                    DateTime dt = new DateTime(year, month, day);

                                    // Forward unit names are compared with == and are
                                    // case-sensitive, unlike the backward branch. The span
                                    // includes the start day. From 2024-01-15 with a count of 3,
                                    // "Date" gives 2024-01-17 and "Weekday" steps 3×7−1 = 20 days
                                    // to 2024-02-04. "Calendar Month" adds 3 months and backs off
                                    // one day to 2024-04-14, and "Calendar Year" gives 2027-01-14.
                                    // An unknown unit leaves endDate unchanged.
                                    if (date_or_weekday == "Date") { endDate = dt.AddDays(tis - 1).ToString(format); }
                                    else if (date_or_weekday == "Weekday") { endDate = dt.AddDays((tis * 7) - 1).ToString(format); }
                                    else if (date_or_weekday == "Calendar Month") { DateTime tempdt = dt.AddMonths(tis); tempdt = tempdt.AddDays(-1); endDate = tempdt.ToString(format); }
                                    else if (date_or_weekday == "Calendar Quarter")
                                    {
                                        // The start quarter counts as the first one, so the loop
                                        // below advances count−1 quarters, wrapping from 4 to 1
                                        // with a year increment. From 2024-11-05 with a count of
                                        // 2, the quarter goes from 4 to 1 of 2025 and the end is
                                        // 2025-03-31. A count of 1 or less ends on the current
                                        // quarter.
                                        int newyear = dt.Year;
                                        int originmonth = dt.Month;
                                        int newqtr = 0;
                                        if (originmonth < 4) { newqtr = 1; }
                                        else if (originmonth < 7) { newqtr = 2; }
                                        else if (originmonth < 10) { newqtr = 3; }
                                        else { newqtr = 4; }

                                        for (int i = 2; i <= tis; i++)
                                        {
                                            newqtr++;
                                            if (newqtr > 4) { newqtr = 1; newyear++; }
                                        }

                                        if (newqtr == 1) { DateTime tempdt = new DateTime(newyear, 3, 31); endDate = tempdt.ToString(format); }
                                        else if (newqtr == 2) { DateTime tempdt = new DateTime(newyear, 6, 30); endDate = tempdt.ToString(format); }
                                        else if (newqtr == 3) { DateTime tempdt = new DateTime(newyear, 9, 30); endDate = tempdt.ToString(format); }
                                        else { DateTime tempdt = new DateTime(newyear, 12, 31); endDate = tempdt.ToString(format); }
                                    }
                                    else if (date_or_weekday == "Calendar Year") { DateTime tempdt = dt.AddYears(tis); tempdt = tempdt.AddDays(-1); endDate = tempdt.ToString(format); }
                                }
                                else if (!string.IsNullOrEmpty(endDate))
                                {

                                    // Uses the same position-based parsing as above, now on
                                    // endDate; this branch is reached only when startDate is
                                    // empty.
                                    int.TryParse(endDate.AsSpan(yearindex, 4), out year);
                                    int.TryParse(endDate.AsSpan(monthindex, 2), out month);
                                    int.TryParse(endDate.AsSpan(dayindex, 2), out day);
                                    DateTime dt = new DateTime(year, month, day);



                                    // Backward unit names use a culture-invariant,
                                    // case-insensitive comparison. The span includes the end day.
                                    // From 2024-03-31 with a count of 3, "Date" gives 2024-03-29
                                    // and "Weekday" steps back 20 days to 2024-03-11. "Calendar
                                    // Month" moves to 2024-04-01 and then back 3 months to
                                    // 2024-01-01, and "Calendar Year" gives 2021-04-01.
                                    if (date_or_weekday.Equals("Date", StringComparison.InvariantCultureIgnoreCase)) { startDate = dt.AddDays(-(tis - 1)).ToString(format); }
                                    else if (date_or_weekday.Equals("Weekday", StringComparison.InvariantCultureIgnoreCase)) { startDate = dt.AddDays(-(tis * 7) + 1).ToString(format); }
                                    else if (date_or_weekday.Equals("Calendar Month", StringComparison.InvariantCultureIgnoreCase)) { startDate = dt.AddDays(1).AddMonths(-(tis)).ToString(format); }
                                    else if (date_or_weekday.Equals("Calendar Quarter", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Mirrors the forward quarter loop: it takes count−1 steps
                                        // back, wrapping from 1 to 4 with a year decrement, then
                                        // uses the first day of the quarter it reached. From
                                        // 2024-02-10 with a count of 2, the result is 2023-10-01.
                                        int newyear = dt.Year;
                                        int originmonth = dt.Month;
                                        int newqtr = 0;
                                        if (originmonth < 4) { newqtr = 1; }
                                        else if (originmonth < 7) { newqtr = 2; }
                                        else if (originmonth < 10) { newqtr = 3; }
                                        else { newqtr = 4; }

                                        for (int i = 2; i <= tis; i++)
                                        {
                                            newqtr--;
                                            if (newqtr < 1) { newqtr = 4; newyear--; }
                                        }

                                        if (newqtr == 1) { DateTime tempdt = new DateTime(newyear, 1, 1); startDate = tempdt.ToString(format); }
                                        else if (newqtr == 2) { DateTime tempdt = new DateTime(newyear, 4, 1); startDate = tempdt.ToString(format); }
                                        else if (newqtr == 3) { DateTime tempdt = new DateTime(newyear, 7, 1); startDate = tempdt.ToString(format); }
                                        else { DateTime tempdt = new DateTime(newyear, 10, 1); startDate = tempdt.ToString(format); }
                                    }
                                    else if (date_or_weekday.Equals("Calendar Year", StringComparison.InvariantCultureIgnoreCase)) { startDate = dt.AddDays(1).AddYears(-(tis)).ToString(format); }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return;
        }
        /// <summary>
        /// Orders rows by indexRules[level] and hands each run of equal values to the next level,
        /// so sortedRows grows in final order and must be created by the caller. A null
        /// rowPositions means the whole table. Otherwise it holds table row numbers, column values
        /// are fetched in that order, and a sorted index points into rowPositions rather than the
        /// table. Returns null when done, or an error string that each recursive caller passes
        /// straight up.
        /// </summary>
        private string SortByIndexRules(List<string> indexRules, int level, List<int> rowPositions, aeTable table, ref List<int> sortedRows)
        {
            //passing a list of prioritized index rules in a given hierarchy, sort by the current level and pass groups of equal values to the next level
            //return null if successful; return error if fail
            if (level >= indexRules.Count)
            {
                //level is starting from 0. When equal to the size of indexRules, all index levels are used up
                //the remaining rows keep their original sequence
                if (rowPositions != null && rowPositions.Count > 0)
                {
                    // Heap sort does not keep ties in place, so rows equal on every rule are put
                    // back into ascending table order here.
                    rowPositions.Sort();
                    sortedRows.AddRange(rowPositions);
                }
                return null;
            }

            string rulewithorder = indexRules[level] ?? string.Empty;
            // An empty rule skips its level. For a whole-table call, the list 0..AeK3jk7k−1 built
            // here makes the next level treat every row as one group.
            if (string.IsNullOrEmpty(rulewithorder)) { return SortByIndexRules(indexRules, level + 1, rowPositions ?? Enumerable.Range(0, table.AeK3jk7k).ToList(), table, ref sortedRows); }

            if (rulewithorder.EndsWith(char.ToString(' ') + "♦")) { rulewithorder += ' '; } //if the field name ends with blank + ♦, it will get trimmed later, add an extra blank to resolve the problem

            bool mutated = false, casesensitive = false;
            string tableandrule = string.Empty;
            string order = string.Empty;
            bool tryKeywordIndex = false;
            // Rule parts by position are the field name, an order token, a part whose prefix sets
            // tryKeywordIndex, and an optional fourth part choosing lookup and case mode. More
            // than four parts selects both the aeCore lookup and case sensitivity. With fewer than
            // three parts, the field name and order stay empty.
            string[] rulewithorderarray = rulewithorder.Split(new string[] { aeCore.Ae2kvJ9x }, StringSplitOptions.None); //must use the same splitter that we are using
            if (rulewithorderarray.Length > 4) { mutated = true; casesensitive = true; }
            else if (rulewithorderarray.Length > 3 && rulewithorderarray[3] == "RDwmCTPk11wX+m1FmQ0WzA==") { mutated = true; casesensitive = false; }
            else if (rulewithorderarray.Length > 3 && rulewithorderarray[3] == "jst6aNMmsMhR6U8kkrobSw==") { mutated = false; casesensitive = true; }
            else { mutated = false; casesensitive = false; }

            if (rulewithorderarray.Length > 2) { tableandrule = rulewithorderarray[0]; order = rulewithorderarray[1]; tryKeywordIndex = rulewithorderarray[2].StartsWith("8J4bR4CR2UnJZ328YN4Lbw==", StringComparison.OrdinalIgnoreCase); }

            int fieldID = -1;

            // In mutated mode the field index comes from aeCore.AeJWgg. Otherwise the table's
            // field names are scanned case-insensitively and the first match wins.
            if (mutated)
            {
                fieldID = aeCore.AeJWgg(tableandrule);
            }
            else
            {
                for (int i = 0, h = table.AeJ3vvx.Count; i < h; i++)
                {
                    if (table.AeK0z1bW(i).Equals(tableandrule, StringComparison.OrdinalIgnoreCase)) { fieldID = i; break; }
                }
            }

            // An unknown field stops the whole sort. The error constant and the field name, joined
            // by aeCore.Ae2kvJ9x, travel back up through every level, and sortedRows keeps
            // whatever was already appended.
            if (fieldID == -1) { return "RzqxKmi7n6rojqHbk5GsWA==" + aeCore.Ae2kvJ9x + tableandrule; }

            // Ae1xQ5zk decides the column kind. A value of 1 lets the order token choose a string,
            // int, text-from-'@' or double view of the field. Values 2 and 3 sort as nullable
            // doubles from different accessors. Anything else sorts as raw strings with no
            // lowercasing, so case stays significant whatever the rule says.
            int valueType = table.Ae1xQ5zk(fieldID);
            List<int> nextstack = new List<int>();

            string[] masterstring = Array.Empty<string>();
            int[] masterint = Array.Empty<int>();
            double?[] masterdouble = Array.Empty<double?>();

            int typecode = 0; //0 undecided;1 string;2 double; 4int. Decides how to compare records

            if (valueType == 1)
            {
                if (order.Equals("sSstY5pYJtjMW+1EOLdjcw==", StringComparison.OrdinalIgnoreCase))
                {
                    typecode = 1;
                    if (rowPositions == null) { masterstring = (string[])table.AeX3qqQ(fieldID).Clone(); } //the string arrays need to be a copy because lower cases are assigned in the next step
                    else { masterstring = table.AeQVkY(fieldID, rowPositions); }

                    int count = masterstring.Length; //lower case all so comparison will be case insensitive
                    if (!casesensitive)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            if (masterstring[i] != null)
                            {
                                masterstring[i] = masterstring[i].ToLowerInvariant(); //lowercase
                            }
                        }
                    }

                    // AscendingSorting reorders masterstring in place through ref and returns the
                    // original positions in the same order, which the grouping loop below depends
                    // on.
                    nextstack = AscendingSorting(ref masterstring, tryKeywordIndex);
                }
                else if (order.Equals("b97c0Y0Zj+5+EJf5h47fJA==", StringComparison.OrdinalIgnoreCase))
                {
                    typecode = 4;
                    if (rowPositions == null) { masterint = (int[])table.AeqQzQ(fieldID).Clone(); } //the source needs to stay intact, so sort a copy
                    else { masterint = table.AeXX2g(fieldID, rowPositions); }
                    nextstack = AscendingSorting(ref masterint, tryKeywordIndex);
                }
                else if (order.Equals("fNmIa4Tm32p/tsE8rqGLTg==", StringComparison.OrdinalIgnoreCase))
                {
                    typecode = 1;
                    if (rowPositions == null) { masterstring = (string[])table.AeX3qqQ(fieldID).Clone(); } else { masterstring = table.AeQVkY(fieldID, rowPositions); }
                    int count = masterstring.Length;

                    //only the part starting at '@' is compared
                    for (int i = 0; i < count; i++)
                    {
                        string thisstring = masterstring[i];
                        if (thisstring != null)
                        {
                            // Each value is cut to start at its first '@', so values that share
                            // the text from '@' onward form one group for the next level; values
                            // without '@' are compared whole.
                            if (thisstring.Contains('@'))
                            {
                                if (casesensitive) { masterstring[i] = thisstring.Substring(thisstring.IndexOf('@'), thisstring.Length - thisstring.IndexOf('@')); }
                                else { masterstring[i] = thisstring.Substring(thisstring.IndexOf('@'), thisstring.Length - thisstring.IndexOf('@')).ToLowerInvariant(); }
                            }
                            else
                            {
                                if (casesensitive) { masterstring[i] = thisstring; }
                                else { masterstring[i] = thisstring.ToLowerInvariant(); }
                            }

                        }
                    }

                    nextstack = AscendingSorting(ref masterstring, tryKeywordIndex);
                }
                else if (order.Equals("kc5pzkZgT5UXtRRTPeLUaQ==", StringComparison.OrdinalIgnoreCase))
                {
                    typecode = 2;
                    if (rowPositions == null) { masterdouble = (double?[])table.AejZgQ(fieldID).Clone(); } else { masterdouble = table.AewvQ(fieldID, rowPositions); }
                    nextstack = AscendingSorting(ref masterdouble, tryKeywordIndex);
                }

            }
            else if (valueType == 2)
            {
                typecode = 2;

                if (rowPositions == null) { masterdouble = (double?[])table.Ae6j7k3v2y(fieldID).Clone(); } //Clone is important since the sort will alter the sequence
                else { masterdouble = table.AeqqzB(fieldID, rowPositions); } //this one creates a new copy already
                nextstack = AscendingSorting(ref masterdouble, tryKeywordIndex);
            }
            else if (valueType == 3) //bool is considered as double, i.e., false = 0; true = 1
            {
                typecode = 2;
                if (rowPositions == null) { masterdouble = (double?[])table.AejZgQ(fieldID).Clone(); } else { masterdouble = table.AewvQ(fieldID, rowPositions); }
                nextstack = AscendingSorting(ref masterdouble, tryKeywordIndex);
            }
            else
            {
                typecode = 1;
                if (rowPositions == null) { masterstring = (string[])table.AeX3qqQ(fieldID).Clone(); } else { masterstring = table.AeQVkY(fieldID, rowPositions); }
                nextstack = AscendingSorting(ref masterstring, tryKeywordIndex);
            }


            // Walks the sorted values once and collects each run of equal neighbours. Example: a
            // whole-table call with column values b, a, b in rows 0 to 2. Ascending, the sorted
            // positions are 1 followed by 0 and 2 in some order. Row 1 is unique and goes straight
            // to sortedRows, and rows 0 and 2 form a group sorted by the next level.
            List<int> newRowPositions = new List<int>();
            for (int i = 0; i < nextstack.Count; i++)
            {
                bool issamevalue = false;
                // Strings are compared with ==, which is ordinal, while the heap sort used
                // Comparer<T>.Default, which is culture-aware for strings. Nullable doubles
                // compare equal when both are null.
                if (i < nextstack.Count - 1)
                {
                    if (typecode == 1)
                    {
                        if (masterstring[i] == masterstring[i + 1]) { issamevalue = true; }
                    }
                    else if (typecode == 2)
                    {
                        double? currdbl = masterdouble[i];
                        double? nextdbl = masterdouble[i + 1];
                        if (currdbl == nextdbl) { issamevalue = true; }
                    }
                    else if (typecode == 4) //int type
                    {
                        if (masterint[i] == masterint[i + 1]) { issamevalue = true; }
                    }
                }

                // Positions are mapped back through rowPositions, so the next level always
                // receives table row numbers.
                if (issamevalue) //same, add this one, continue to next
                {
                    if (rowPositions == null) { newRowPositions.Add(nextstack[i]); }
                    else { newRowPositions.Add(rowPositions[nextstack[i]]); }
                }
                else //either different from the next one, or already at end-of-list
                {
                    // The last member of a run is recognised by differing from its successor or by
                    // being last in the list. It is added, and the run is sorted by the next level
                    // before the scan continues, which keeps the group in its sorted place within
                    // sortedRows.
                    if (newRowPositions.Count > 0) //add the current value to the group of equal values, then sort the group by the next level
                    {
                        if (rowPositions == null) { newRowPositions.Add(nextstack[i]); }
                        else { newRowPositions.Add(rowPositions[nextstack[i]]); }

                        string calcresult = SortByIndexRules(indexRules, level + 1, newRowPositions, table, ref sortedRows);
                        if (!string.IsNullOrEmpty(calcresult)) { return calcresult; }
                        // A new list starts the next run; the old one was handed to the finished
                        // call, which may have sorted it in place.
                        newRowPositions = new List<int>();

                    }
                    else
                    {
                        // A value with no equal neighbour needs no further levels and is appended
                        // directly.
                        if (rowPositions == null) { sortedRows.Add(nextstack[i]); }
                        else { sortedRows.Add(rowPositions[nextstack[i]]); }
                    }
                }
            }
            return null;

        }
        /// <summary>
        /// Heap sort that also returns original positions. tryKeywordIndex arrives here as
        /// caseinsensitive and only chooses the direction through mustBeORGreaterThan. True builds
        /// a max-heap and gives ascending order, false gives descending order, and nulls end up
        /// last either way. The callers rely on values being reordered in step with the returned
        /// positions, which is why they pass copies.
        /// </summary>
        private List<int> AscendingSorting<T>(ref T[] values, bool caseinsensitive)
        {
            //heap sort, returning the original positions in sorted sequence
            int arrayLength = values.GetLength(0);

            // Position i starts as i, so after the sort entry k names the original index of the
            // k-th value.
            int[] curarrayseq = new int[arrayLength];
            for (int i = 0; i < arrayLength; i++) { curarrayseq[i] = i; }

            // Builds the heap bottom-up from the last parent, n/2−1; with 5 values that is index
            // 1, then index 0.
            for (int i = arrayLength / 2 - 1; i >= 0; i--)
            {
                getMaxHeap(i, arrayLength, ref values, ref curarrayseq, caseinsensitive);
            }
            // Each pass moves the current root to the end of the shrinking range and restores the
            // heap over the rest, so the result fills from the back.
            for (int i = arrayLength - 1; i >= 1; i--)
            {
                AeX6kqZ(0, i, ref values, ref curarrayseq);
                getMaxHeap(0, i, ref values, ref curarrayseq, caseinsensitive);
            }
            return curarrayseq.ToList();
        }
        /// <summary>
        /// Sift-down of the element at i within the first n entries. The favoured child, as judged
        /// by mustBeORGreaterThan, is swapped up while it beats the parent, and i follows it down.
        /// </summary>
        private void getMaxHeap<T>(int i, int n, ref T[] values, ref int[] curarrayseq, bool caseinsensitive)
        {
            int max_x;
            // Children of i sit at 2i+1 and 2i+2. A left index at or past n means i is a leaf, and
            // the loop stops.
            int leftIndex = 2 * i + 1;
            int rightIndex = leftIndex + 1;
            while (true)
            {
                try
                {
                    if (leftIndex >= n) { break; }

                    if (rightIndex >= n)
                    {
                        max_x = leftIndex;
                    }
                    else if (mustBeORGreaterThan(values[rightIndex], values[leftIndex], caseinsensitive))
                    {
                        max_x = rightIndex;
                    }
                    else
                    {
                        max_x = leftIndex;
                    }
                    // Equal non-null values satisfy neither comparison direction, so ties stop the
                    // sift early; two nulls still count as favoured and are swapped.
                    if (mustBeORGreaterThan(values[max_x], values[i], caseinsensitive))
                    {
                        AeX6kqZ(i, max_x, ref values, ref curarrayseq);
                        i = max_x;
                        leftIndex = 2 * i + 1;
                        rightIndex = leftIndex + 1;
                    }
                    else { break; }
                }
                catch { }
            }


            return;
        }
        /// <summary>
        /// Returns whether x1 should rise above x2 in the heap. A null x1 rises over anything, and
        /// a non-null x1 does not rise over a null x2. Otherwise Comparer&lt;T&gt;.Default decides:
        /// the flag selects x1 &gt; x2 when true and x1 &lt; x2 when false.
        /// </summary>
        private bool mustBeORGreaterThan<T>(T x1, T x2, bool caseinsensitive)
        {
            if ((object)x1 == null) { return true; }
            else if ((object)x2 == null) { return false; }



            int comparisonResult1a = Comparer<T>.Default.Compare(x1, x2);
            if (caseinsensitive) { if (comparisonResult1a > 0) { return true; } else { return false; } }
            else { if (comparisonResult1a < 0) { return true; } else { return false; } }

        }
        /// <summary>
        /// Builds a MailMessage with one attached file, converts it to MIME text with MimeKit, and
        /// posts that text through aeCore.Ae6kKZ6v with accessToken. Returns null when cancelled
        /// before starting or when the post result does not start with '!'. Returns a constant when
        /// cancelled during the post, and otherwise the first 200 characters of the '!'-prefixed
        /// result.
        /// </summary>
        internal static async Task<string> SendGraphMimeMailAsync(string accessToken, string fromAddress, List<string> toAddresses, string bccAddress, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {

            if (cts.IsCancellationRequested) { return null; }

            try
            {
                // Disposing the message at the end of the try also disposes its attachments, which
                // releases the file opened by the Attachment constructor.
                using var message = new System.Net.Mail.MailMessage();
                message.From = new System.Net.Mail.MailAddress(fromAddress);

                foreach (string to in toAddresses)
                {
                    // Blank or whitespace-only recipients are skipped, but the untrimmed value is
                    // what gets added; a null entry throws and becomes the exception result.
                    if (!string.IsNullOrEmpty(to.Trim()))
                    {
                        message.To.Add(to);
                    }
                }

                if (!string.IsNullOrEmpty(bccAddress))
                {
                    message.Bcc.Add(bccAddress);
                }

                message.Subject = subject;
                message.Body = body;
                if (isHtml == true)
                {
                    message.IsBodyHtml = true;
                }

                // The Attachment constructor opens the file, so a null or missing path throws into
                // the catch.
                Attachment attachment = new Attachment(attachmentPath);

                // The disposition dates, file name and size come from aeCore helpers applied to
                // the same path as the attachment.
                ContentDisposition disposition = attachment.ContentDisposition;
                disposition.CreationDate = aeCore.AeQ8g3qB(attachmentPath);
                disposition.ModificationDate = aeCore.AeQy6jg(attachmentPath);
                disposition.ReadDate = aeCore.Ae0q4vxk(attachmentPath);
                disposition.FileName = aeCore.Ae0qg2qy(attachmentPath);
                disposition.Size = aeCore.Aex0yZK(attachmentPath);
                disposition.DispositionType = "attachment";
                message.Attachments.Add(attachment);

                MimeKit.MimeMessage emsg = MimeKit.MimeMessage.CreateFromMailMessage(message);

                string url = "sUKKaExkH11QOTduf8+I1VSBPf9OxPXQaYoIcCaQnFaghqrguNDs80AhxKde+l0H";
                // The MIME text is appended to a constant prefix and sent as the request body.
                string post = "WlBAWVOObkITcTPIU9Z1PQ==" + emsg.ToString();
                string httpResult = await aeCore.Ae6kKZ6v("POST", url, accessToken, null, "0BSeue5rM2qiMz7A1V1sAk==", post, true, 100, cts).ConfigureAwait(false);

                // Cancellation is checked again after the post and reported as a constant rather
                // than null, so it is not mistaken for a completed send.
                if (cts.IsCancellationRequested) { return "7552a67xn3+8UVsAMmZYDg=="; }

                // A leading '!' is the failure marker, shared with the exception path below, so
                // callers can test one character; the result is cut to 200 characters.
                if (!string.IsNullOrEmpty(httpResult) && httpResult.StartsWith('!'))
                {
                    if (httpResult.Length > 200) { return httpResult.Substring(0, 200); } else { return httpResult; } //at most 200 characters
                }

                return null;

            }
            catch (Exception ex)
            {

                // The exception message is joined to a constant and aeCore.Ae2kvJ9x, and the
                // result keeps the "!" prefix used for failures.
                return "!Exception " + "+bP4QKbioYAc/C/f/596h0cFvaOVbwOM6ELvOxF1aDo6sWoDLlSVwjKAcWrPXB1g" + aeCore.Ae2kvJ9x + ex?.Message;

            }


        }
        /// <summary>
        /// Sends the same kind of message as a JSON body instead of MIME. The attached file is read
        /// in full and base64-encoded, the JSON is assembled by hand in a StringBuilder, and the
        /// result is posted as application/json. Return values follow the MIME variant, plus a
        /// constant when aeCore.AekZ9b3x rejects the attachment path.
        /// </summary>
        internal static async Task<string> SendGraphJsonMailAsync(string accessToken, string fromAddress, List<string> toAddresses, string bccAddress, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            try
            {
                // Create the JSON payload for Graph API
                if (!aeCore.AekZ9b3x(attachmentPath))
                {
                    return "34h5ctHPUB+8eiSc/1jsaA==";
                }

                // The whole file is loaded into memory, and base64 makes the text about a third
                // larger than the file.
                string attachmentBase64;
                attachmentBase64 = Convert.ToBase64String(File.ReadAllBytes(attachmentPath));


                // The finished text has the shape {"message": {"subject", "body": {"contentType",
                // "content"}, "toRecipients": [...], "bccRecipients": [...], "attachments":
                // [...]}}. The bcc and attachments parts appear only when given.
                StringBuilder emailContentBuilder = new StringBuilder();
                emailContentBuilder.Append("{\"message\": {");
                // Subject, content and addresses go through JsonEncodedText, so quotes and control
                // characters are escaped inside the string literals.
                emailContentBuilder.Append("\"subject\": \"").Append(JsonEncodedText.Encode(subject ?? string.Empty).ToString());
                emailContentBuilder.Append("\", ");
                emailContentBuilder.Append("\"body\": {");
                if (isHtml == true)
                {
                    emailContentBuilder.Append("\"contentType\": \"html\",");
                }
                else
                {
                    emailContentBuilder.Append("\"contentType\": \"text\",");
                }
                emailContentBuilder.Append("\"content\": \"");
                emailContentBuilder.Append(JsonEncodedText.Encode(body ?? string.Empty).ToString()); // Escape the body to avoid breaking the JSON
                emailContentBuilder.Append("\"},");
                // Each non-empty recipient is written followed by a comma. The trailing comma is
                // removed after the loop, and with no recipients the array stays "[]".
                emailContentBuilder.Append("\"toRecipients\": [");

                foreach (string to in toAddresses)
                {
                    if (!string.IsNullOrEmpty(to))
                    {
                        emailContentBuilder.Append("{\"emailAddress\": {");
                        emailContentBuilder.Append("\"address\": \"").Append(JsonEncodedText.Encode(to).ToString());
                        emailContentBuilder.Append("\"}");
                        emailContentBuilder.Append("},");
                    }
                }
                if (emailContentBuilder[emailContentBuilder.Length - 1] == ',') { emailContentBuilder.Length--; }
                emailContentBuilder.Append("],");

                // Only one bcc address is taken, and it is written as a one-element array.
                if (!string.IsNullOrEmpty(bccAddress))
                {
                    emailContentBuilder.Append("\"bccRecipients\": [");

                    emailContentBuilder.Append("{\"emailAddress\": {");
                    emailContentBuilder.Append("\"address\": \"").Append(JsonEncodedText.Encode(bccAddress).ToString());
                    emailContentBuilder.Append("\"}");
                    emailContentBuilder.Append('}');

                    emailContentBuilder.Append("],");
                }



                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    emailContentBuilder.Append("\"attachments\": [{");
                    emailContentBuilder.Append("\"@odata.type\": \"#microsoft.graph.fileAttachment\",");
                    emailContentBuilder.Append("\"name\": \"").Append(aeCore.Ae0qg2qy(attachmentPath));

                    emailContentBuilder.Append("\",");
                    // The content type is chosen from the extension alone: a name ending in ".pdf"
                    // in any case gets application/pdf, and any other file is labelled
                    // application/vnd.ms-excel.
                    if (attachmentPath.ToLower().EndsWith(".pdf"))
                    {
                        emailContentBuilder.Append("\"contentType\": \"application/pdf\",");
                    }
                    else
                    {
                        emailContentBuilder.Append("\"contentType\": \"application/vnd.ms-excel\",");
                    }
                    emailContentBuilder.Append("\"contentBytes\": \"").Append(attachmentBase64);
                    emailContentBuilder.Append('"');
                    emailContentBuilder.Append("}],");
                }

                // Whichever section came last left a trailing comma, which is removed before both
                // objects are closed.
                if (emailContentBuilder[emailContentBuilder.Length - 1] == ',') { emailContentBuilder.Length--; }
                emailContentBuilder.Append("}}");

                string url = "0E0pzQahGpqMZccp6SbSVw6ckVeRg2ZDp7mspo138fSPPq79+GirmT00dKPUVJUP";

                string httpResult = await aeCore.Ae6kKZ6v("POST", url, accessToken, null, "application/json", emailContentBuilder.ToString(), true, 100, cts).ConfigureAwait(false);

                if (cts.IsCancellationRequested) { return "7552a67xn3+8UVsAMmZYDg=="; }

                if (!string.IsNullOrEmpty(httpResult) && httpResult.StartsWith('!'))
                {
                    if (httpResult.Length > 200) { return httpResult.Substring(0, 200); } else { return httpResult; } //at most 200 characters
                }

                return null;

            }
            catch (Exception ex)
            {

                return "!Exception " + "MYSYoT0KmmaCXRu0q/320bcFvaOVbwOM6ELvOxF1aDo6sWoDLlSVwjKAcWrPXB1g" + aeCore.Ae2kvJ9x + ex?.Message;

            }
        }
        /// <summary>
        /// Sends one message with one attached file over SMTP, using MailMessage and SmtpClient.
        /// The flag parameters are strings. isHtml and ignoreCertificateErrors act only when
        /// exactly "true", while useCredentials acts on any non-empty value. Returns null after a
        /// send and an "!Exception" string otherwise, including cancellation through cts.Token,
        /// which arrives as an exception.
        /// </summary>
        internal static async Task<string> SendSmtpMailAsync(string smtpHost, string fromAddress, string subject, string body, string isHtml, string fromName, List<string> toAddresses, bool bccSender, string attachmentPath, string ignoreCertificateErrors, int port, string useCredentials, string userName, string password, CancellationTokenSource cts)
        {
            string recString = null;
            // Kept outside the try so the finally block can unregister it whatever happens.
            System.Net.Security.RemoteCertificateValidationCallback certificateCallback = null;

            try
            {
                // Both the message, with its attachment, and the client are disposed when the
                // block ends.
                using (MailMessage message = new MailMessage())
                using (var client = new System.Net.Mail.SmtpClient(smtpHost))
                {
                    message.From = new System.Net.Mail.MailAddress(fromAddress, fromName);

                    // Recipients are added without a blank check, so an empty address throws and
                    // is reported as the exception string.
                    foreach (string to in toAddresses)
                    {
                        message.To.Add(to);
                    }

                    // With bccSender, the sender's own address is added as bcc.
                    if (bccSender == true)
                    {
                        message.Bcc.Add(fromAddress);
                    }

                    message.Subject = subject;
                    message.Body = body;
                    if (isHtml == "true")
                    {
                        message.IsBodyHtml = true;
                    }

                    Attachment attachment = new Attachment(attachmentPath);

                    ContentDisposition disposition = attachment.ContentDisposition;
                    disposition.CreationDate = aeCore.AeQ8g3qB(attachmentPath);
                    disposition.ModificationDate = aeCore.AeQy6jg(attachmentPath);
                    disposition.ReadDate = aeCore.Ae0q4vxk(attachmentPath);
                    disposition.FileName = aeCore.Ae0qg2qy(attachmentPath);
                    disposition.Size = aeCore.Aex0yZK(attachmentPath);
                    disposition.DispositionType = "attachment";
                    message.Attachments.Add(attachment);



                    // Any port above 25 turns on SSL; 25 and below send without it.
                    client.Port = port;
                    if (port > 25)
                    {
                        client.EnableSsl = true;

                        if (ignoreCertificateErrors == "true")
                        {
                            // The callback accepts a certificate with no policy errors. It accepts
                            // one with errors only when the sender is an SslStream whose target
                            // host equals smtpHost, compared ignoring case.
                            certificateCallback = (sender, certificate, chain, sslPolicyErrors) =>
                            {
                                if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None) { return true; }
                                return sender is System.Net.Security.SslStream stream && string.Equals(stream.TargetHostName, smtpHost, StringComparison.OrdinalIgnoreCase);
                            };
                            // ServicePointManager.ServerCertificateValidationCallback is a static,
                            // process-wide setting, so the handler is removed in the finally block
                            // rather than left registered.
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += certificateCallback;
                        }
                    }

                    if (!string.IsNullOrEmpty(useCredentials))
                    {
                        client.Credentials = new System.Net.NetworkCredential(userName, password);
                    }

                    await client.SendMailAsync(message, cts.Token);

                }
            }
            catch (Exception ex)
            {
                // Unlike the two posting variants, no separator is placed between the constant and
                // the exception message.
                recString = "!Exception " + "WVQ/9L/Guyi7/361KgkJUArXCF4oIOsO3V9FrD1s6GUmZ3UJKTUsDDIYOEus0Y4h" + ex?.Message;
            }
            finally
            {
                if (certificateCallback != null)
                {
                    System.Net.ServicePointManager.ServerCertificateValidationCallback -= certificateCallback;
                }
            }

            return recString;

        }
        /// <summary>
        /// Returns aeCore.Aex6vgv, falling back to aeCore.AeK7j7kg when that is null or empty.
        /// </summary>
        public string AejX1gJ
        {
            get
            {
                if (string.IsNullOrEmpty(aeCore.Aex6vgv)) { return aeCore.AeK7j7kg; }
                return aeCore.Aex6vgv;
            }
        }
        /// <summary>
        /// Resolves a reference by forwarding to Ae3jv1v2y.Ae5wVj. It returns null without calling
        /// it when cts is already cancelled or Ae3jv1v2y is null, so callers cannot tell those
        /// cases from a null result of Ae5wVj.
        /// </summary>
        public async Task<string> AeQX6ky(string reference, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            if (Ae3jv1v2y == null) { return null; }

            return await Ae3jv1v2y.Ae5wVj(reference, cts);
        }
        /// <summary>
        /// Has the same guards as the two-argument overload but also forwards format;
        /// GetEndDateLimitAsync calls this one with aeCore.Ae2kvJ9x in that position.
        /// </summary>
        public async Task<string> AeQX6ky(string reference, string format, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            if (Ae3jv1v2y == null) { return null; }

            return await Ae3jv1v2y.Ae5wVj(reference, format, cts);
        }

    }
}
