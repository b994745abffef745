/*
 * Works out the start and end bounds of a report date range from settings read through AeXW2bZ,
 * and can derive a missing bound from a relative offset. AeQ1bzw and Aeq3gGb return the start and
 * end bounds as nullable DateTime, and AeJ8yYy returns the end bound as text. Each checks a fixed
 * value first, then a preset matched against entries of aeCore.g, then a cell value, which goes
 * through AeQ1kZB when it contains '!'. Ae2jgz3w (strings) and AeQkZ9v (DateTime?) take one known
 * bound and compute the other from an offset count and unit, stepping forward from a start or
 * backward from an end. For every preset key shown, the start method returns the first day of a
 * period relative to DateTime.Today and the end methods return the last day of that same period.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeKy5gY : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// A fixed value is returned as it is, without being checked against dateFormat. A
        /// non-empty preset that matches no branch returns aeCore.g[323] and never looks at the
        /// cell value.
        /// </summary>
        internal async Task<string> AeJ8yYy(string dateFormat, System.Threading.CancellationTokenSource cts)
        {
            // Cancellation is tested only on entry; after that, cts only reaches AeQ1kZB.
            if (cts.IsCancellationRequested) return null;
            // These keys (946 to 949) are the same ones Aeq3gGb reads, so both methods resolve the
            // same end bound, once as text and once as a DateTime.
            string fixedValue = AeXW2bZ(aeCore.g[946]);
            string lrPreselectedOnLoadAdHocStart = AeXW2bZ(aeCore.g[947]);
            // The second cell key is a fallback used only when the first gives null or empty. Both
            // cell lookups pass dateFormat, while the fixed and preset lookups do not.
            string cellValue = AeXW2bZ(aeCore.g[948], dateFormat);
            if (string.IsNullOrEmpty(cellValue)) cellValue = AeXW2bZ(aeCore.g[949], dateFormat);

            // The branch order sets the precedence when several settings are filled: fixed beats
            // preset, and preset beats cell.
            if (!string.IsNullOrEmpty(fixedValue))
            {
                return fixedValue;
            }
            else if (!string.IsNullOrEmpty(lrPreselectedOnLoadAdHocStart))
            {
                // DateTime.Today carries no time of day, so every preset result falls at midnight.
                DateTime t = DateTime.Today;
                // These Equals branches compare ordinally and so are case-sensitive. The
                // StartsWith branches below also accept a preset with trailing text, and the first
                // matching branch in the chain wins.
                if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[422], StringComparison.Ordinal))
                {
                    return t.ToString(dateFormat);

                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[423], StringComparison.Ordinal))
                {
                    // The day before today, formatted.
                    return t.AddDays(-1).ToString(dateFormat);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[424], StringComparison.Ordinal))
                {
                    // DayOfWeek runs from 0 (Sunday) to 6 (Saturday), so u is the number of days
                    // forward to Saturday. On Wednesday (3) u is 3; on Saturday u is 0 and today
                    // is returned.
                    int u = 6 - (int)t.DayOfWeek;
                    if (u < 0) u += 7;
                    return t.AddDays(u).ToString(dateFormat);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[425], StringComparison.Ordinal))
                {
                    // Days forward to Sunday. On Wednesday u starts at -3 and the next line turns
                    // it into 4; on Sunday u stays 0, giving today.
                    int u = 0 - (int)t.DayOfWeek;
                    if (u < 0) u += 7;
                    return t.AddDays(u).ToString(dateFormat);
                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[426], StringComparison.Ordinal))
                {
                    // Taking the first of this month, adding one month and stepping back one day
                    // gives the last day for any month length. In a leap-year February this yields
                    // the 29th.
                    return (new DateTime(t.Year, t.Month, 1)).AddMonths(1).AddDays(-1).ToString(dateFormat);

                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[427], StringComparison.Ordinal))
                {
                    // Months 1–3, 4–6, 7–9 and 10–12 form the calendar quarters, and each test
                    // returns its quarter's last day. May (5) gives 30 June.
                    int u = t.Month;
                    if (u < 4) return new DateTime(t.Year, 3, 31).ToString(dateFormat);
                    if (u < 7) return new DateTime(t.Year, 6, 30).ToString(dateFormat);
                    if (u < 10) return new DateTime(t.Year, 9, 30).ToString(dateFormat);
                    return new DateTime(t.Year, 12, 31).ToString(dateFormat);
                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[428], StringComparison.Ordinal))
                {
                    // The last day of the current year.
                    return new DateTime(t.Year, 12, 31).ToString(dateFormat);

                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[429], StringComparison.Ordinal))
                {
                    // Adding 1 to DayOfWeek steps back past this week's Sunday to the Saturday
                    // before it. Wednesday (3) goes back 4 days; Sunday (0) goes back 1.
                    int u = (int)t.DayOfWeek - 0;
                    u += 1;
                    return t.AddDays(-u).ToString(dateFormat);

                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[430], StringComparison.Ordinal))
                {
                    // Steps back to the latest Sunday before today. Wednesday goes back 3 days,
                    // and on a Sunday u becomes 7, so the result is the previous Sunday rather
                    // than today.
                    int u = (int)t.DayOfWeek - 0;
                    if (u == 0) u = 7;
                    return t.AddDays(-u).ToString(dateFormat);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[431], StringComparison.Ordinal))
                {
                    // The day before the first of this month is the last day of the previous
                    // month. In March this gives 28 or 29 February.
                    return (new DateTime(t.Year, t.Month, 1)).AddDays(-1).ToString(dateFormat);

                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[432], StringComparison.Ordinal))
                {
                    // The end of the previous quarter. In January to March this crosses into 31
                    // December of the prior year.
                    int u = t.Month;
                    if (u < 4) return new DateTime((t.Year - 1), 12, 31).ToString(dateFormat);
                    if (u < 7) return new DateTime(t.Year, 3, 31).ToString(dateFormat);
                    if (u < 10) return new DateTime(t.Year, 6, 30).ToString(dateFormat);
                    return new DateTime(t.Year, 9, 30).ToString(dateFormat);
                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[433], StringComparison.Ordinal))
                {
                    // 31 December of the previous year.
                    return new DateTime((t.Year - 1), 12, 31).ToString(dateFormat);

                }
            }
            else if (!string.IsNullOrEmpty(cellValue))
            {
                // With a '!', the cell text goes to AeQ1kZB together with aeCore.g[945], and its
                // awaited result is returned without parsing. Without a '!', the raw cell text is
                // returned unparsed.
                if (cellValue.Contains('!'))
                {
                    return await AeQ1kZB(cellValue, aeCore.g[945], cts);
                }
                else
                {
                    return cellValue;
                }
            }
            // Reached when no source is set or when a preset matched no branch. The result here is
            // the text aeCore.g[323], not null.
            return aeCore.g[323];
        }
        /// <summary>
        /// Fills in one bound of a text date range from the other, using the offset count from
        /// aeCore.g[784] and the unit from aeCore.g[953], and changes the ref strings in place. A
        /// non-empty startDate takes precedence, and endDate is overwritten from it even if it
        /// already held a value; endDate drives startDate only when startDate is empty.
        /// </summary>
        internal void Ae2jgz3w(ref string startDate, ref string endDate, string dateFormat)
        {
            // The empty catch swallows any exception, such as an impossible date or a result
            // outside DateTime's range. Both strings then keep whatever they held before the
            // failing step.
            try
            {
                // Nothing changes unless dateFormat contains all three of aeCore.g[950],
                // aeCore.g[951] and aeCore.g[952].
                if (dateFormat.Contains(aeCore.g[950]) && dateFormat.Contains(aeCore.g[951]) && dateFormat.Contains(aeCore.g[952]))
                {
                    // Fields are cut out by character position, so each non-empty bound must be
                    // exactly as long as dateFormat. A length mismatch leaves both strings
                    // untouched.
                    if (startDate.Length == 0 || dateFormat.Length == startDate.Length)
                    {
                        if (endDate.Length == 0 || dateFormat.Length == endDate.Length)
                        {
                            string adHocReportRelativeDateOffsetValue = AeXW2bZ(aeCore.g[784]);
                            string adHocReportRelativeDateOffsetUnit = AeXW2bZ(aeCore.g[953]);
                            int inum = 0;
                            int imonth = 0;
                            int iday = 0;
                            // The first 'y', 'M' and 'd' in the format give the read positions,
                            // which assumes fixed-width fields: "yyyy-MM-dd" gives indexes 0, 5
                            // and 8. If a letter is missing, IndexOf returns -1, AsSpan throws and
                            // the catch absorbs it.
                            int yearIndex = dateFormat.IndexOf('y');
                            int monthIndex = dateFormat.IndexOf('M');
                            int dayIndex = dateFormat.IndexOf('d');
                            // An offset that is not an integer changes nothing. A zero or negative
                            // offset is not rejected and goes straight into the arithmetic.
                            if (int.TryParse(adHocReportRelativeDateOffsetValue, out int offsetValue))
                            {
                                if (!string.IsNullOrEmpty(startDate))
                                {
                                    // A field that fails to parse stays 0. new DateTime then
                                    // throws for year, month or day 0, or for an impossible day
                                    // such as 31 April, before any bound is written.
                                    int.TryParse(startDate.AsSpan(yearIndex, 4), out inum);
                                    int.TryParse(startDate.AsSpan(monthIndex, 2), out imonth);
                                    int.TryParse(startDate.AsSpan(dayIndex, 2), out iday);
                                    var d = new DateTime(inum, imonth, iday);
                                    // Every unit counts the start day itself. With 7 days from the
                                    // 1st, the end is the 7th; 2 weeks gives 13 days later; 1
                                    // month from the 15th ends on the 14th of the next month;
                                    // years work like months. This branch compares the unit with
                                    // == (case-sensitive), while the end-driven branch ignores
                                    // case. A unit that matches no branch changes nothing.
                                    if (adHocReportRelativeDateOffsetUnit == aeCore.g[954])
                                    {
                                        // "days"
                                        endDate = d.AddDays(offsetValue - 1).ToString(dateFormat);

                                    }
                                    else if (adHocReportRelativeDateOffsetUnit == aeCore.g[955])
                                    {
                                        // "weeks"
                                        endDate = d.AddDays((offsetValue * 7) - 1).ToString(dateFormat);
                                    }
                                    else if (adHocReportRelativeDateOffsetUnit == aeCore.g[956])
                                    {
                                        // "months"
                                        endDate = d.AddMonths(offsetValue).AddDays(-1).ToString(dateFormat);

                                    }
                                    else if (adHocReportRelativeDateOffsetUnit == aeCore.g[957])
                                    {
                                        // "quarters"
                                        int iy = d.Year;
                                        // Each month maps to its calendar quarter, numbered 1 to
                                        // 4.
                                        int im = d.Month;
                                        int iq = 0;
                                        if (im < 4) iq = 1;
                                        else if (im < 7) iq = 2;
                                        else if (im < 10) iq = 3;
                                        else iq = 4;
                                        // The loop advances offset−1 quarters, so the start's own
                                        // quarter counts as the first. From February with offset 2
                                        // it runs once and reaches quarter 2. An offset of 1 or
                                        // less keeps the start's quarter.
                                        for (int i = 2; i <= offsetValue; i++)
                                        {
                                            iq += 1;
                                            // Moving past quarter 4 wraps to quarter 1 of the next
                                            // year, so November with offset 2 reaches quarter 1 of
                                            // the following year.
                                            if (iq > 4)
                                            {
                                                iq = 1;
                                                iy += 1;
                                            }
                                        }
                                        // The end is the last day of the quarter reached, whatever
                                        // day of its quarter the start fell on.
                                        if (iq == 1) endDate = new DateTime(iy, 3, 31).ToString(dateFormat);
                                        else if (iq == 2) endDate = new DateTime(iy, 6, 30).ToString(dateFormat);
                                        else if (iq == 3) endDate = new DateTime(iy, 9, 30).ToString(dateFormat);
                                        else endDate = new DateTime(iy, 12, 31).ToString(dateFormat);
                                    }
                                    else if (adHocReportRelativeDateOffsetUnit == aeCore.g[958])
                                    {
                                        // "years"
                                        endDate = d.AddYears(offsetValue).AddDays(-1).ToString(dateFormat);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(endDate))
                                {
                                    // Same position-based extraction as for startDate, with the
                                    // same failure behaviour through the catch.
                                    int.TryParse(endDate.AsSpan(yearIndex, 4), out inum);
                                    int.TryParse(endDate.AsSpan(monthIndex, 2), out imonth);
                                    int.TryParse(endDate.AsSpan(dayIndex, 2), out iday);
                                    var d = new DateTime(inum, imonth, iday);
                                    // The backward arithmetic mirrors the forward one and counts
                                    // the end day. For 7 days ending on the 7th, the start is the
                                    // 1st. For months, one day is added before the months are
                                    // subtracted, so an end on 31 January with offset 1 gives 1
                                    // January.
                                    if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[954], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // "days"
                                        startDate = d.AddDays(-(offsetValue - 1)).ToString(dateFormat);

                                    }
                                    else if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[955], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // "weeks"
                                        startDate = d.AddDays(-(offsetValue * 7) + 1).ToString(dateFormat);
                                    }
                                    else if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[956], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // "months"
                                        startDate = d.AddDays(1).AddMonths(-offsetValue).ToString(dateFormat);

                                    }
                                    else if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[957], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // "quarters"
                                        int iy = d.Year;
                                        // Each month maps to its calendar quarter, numbered 1 to
                                        // 4.
                                        int im = d.Month;
                                        int iq = 0;
                                        if (im < 4) iq = 1;
                                        else if (im < 7) iq = 2;
                                        else if (im < 10) iq = 3;
                                        else iq = 4;
                                        // The loop steps back offset−1 quarters, wrapping from
                                        // quarter 1 to quarter 4 of the previous year. An end in
                                        // February with offset 2 reaches quarter 4 of the prior
                                        // year.
                                        for (int i = 2; i <= offsetValue; i++)
                                        {
                                            iq -= 1;
                                            if (iq < 1)
                                            {
                                                iq = 4;
                                                iy -= 1;
                                            }
                                        }
                                        // The start is the first day of the quarter reached.
                                        if (iq == 1) startDate = new DateTime(iy, 1, 1).ToString(dateFormat);
                                        else if (iq == 2) startDate = new DateTime(iy, 4, 1).ToString(dateFormat);
                                        else if (iq == 3) startDate = new DateTime(iy, 7, 1).ToString(dateFormat);
                                        else startDate = new DateTime(iy, 10, 1).ToString(dateFormat);
                                    }
                                    else if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[958], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // "years"
                                        startDate = d.AddDays(1).AddYears(-offsetValue).ToString(dateFormat);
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
        /// Start-bound counterpart of Aeq3gGb, reading keys 941 to 944 for its fixed, preset and
        /// cell values. It returns null on cancellation, when nothing is set, when a preset matches
        /// no branch, or when text fails to parse.
        /// </summary>
        internal async Task<DateTime?> AeQ1bzw(string dateFormat, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string fixedValue = AeXW2bZ(aeCore.g[941]);
            string lrPreselectedOnLoadAdHocStart = AeXW2bZ(aeCore.g[942]);
            string cellValue = AeXW2bZ(aeCore.g[943], dateFormat);
            if (string.IsNullOrEmpty(cellValue)) cellValue = AeXW2bZ(aeCore.g[944], dateFormat);

            if (!string.IsNullOrEmpty(fixedValue))
            {
                // The parse is exact, with invariant culture and no styles, so the text must match
                // dateFormat entirely. A fixed value that fails to parse returns null rather than
                // falling back to the preset or cell value.
                if (DateTime.TryParseExact(fixedValue, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t))
                {
                    return t;
                }
                return null;
            }
            else if (!string.IsNullOrEmpty(lrPreselectedOnLoadAdHocStart))
            {
                DateTime t = DateTime.Today;
                if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[422], StringComparison.Ordinal))
                {
                    return t;
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[423], StringComparison.Ordinal))
                {
                    return t.AddDays(-1);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[424], StringComparison.Ordinal))
                {
                    // Going back DayOfWeek days lands on this week's Sunday; on a Sunday the
                    // result is today. This matches the Saturday end that AeJ8yYy and Aeq3gGb give
                    // for the same key.
                    int u = 0 - (int)t.DayOfWeek;
                    return t.AddDays(u);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[425], StringComparison.Ordinal))
                {
                    // Monday of the current week: on Wednesday u is -2. On a Sunday u would be 1,
                    // which is tomorrow, so the next line subtracts 7 to reach the Monday six days
                    // earlier.
                    int u = 1 - (int)t.DayOfWeek;
                    if (u > 0) u -= 7;
                    return t.AddDays(u);
                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[426], StringComparison.Ordinal))
                {
                    // Going back Day−1 days gives the first of the month.
                    int u = 1 - t.Day;
                    return t.AddDays(u);
                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[427], StringComparison.Ordinal))
                {
                    // The first day of the current quarter: May gives 1 April.
                    int u = t.Month;
                    if (u < 4) return new DateTime(t.Year, 1, 1);
                    if (u < 7) return new DateTime(t.Year, 4, 1);
                    if (u < 10) return new DateTime(t.Year, 7, 1);
                    return new DateTime(t.Year, 10, 1);
                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[428], StringComparison.Ordinal))
                {
                    // 1 January of the current year.
                    return new DateTime(t.Year, 1, 1);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[429], StringComparison.Ordinal))
                {
                    // Sunday of the previous week: Wednesday goes back 3 days plus 7, so 10 days
                    // in all.
                    int u = 0 - (int)t.DayOfWeek;
                    return t.AddDays(u - 7);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[430], StringComparison.Ordinal))
                {
                    // Monday of the previous week: Wednesday goes back 9 days, and Sunday goes
                    // back 13 days.
                    int u = 1 - (int)t.DayOfWeek;
                    if (u > 0) u -= 7;
                    return t.AddDays(u - 7);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[431], StringComparison.Ordinal))
                {
                    // Moving to the 1st before AddMonths(-1) means no day-of-month clamping can
                    // occur, so any day in March gives 1 February.
                    int u = 1 - t.Day;
                    return t.AddDays(u).AddMonths(-1);

                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[432], StringComparison.Ordinal))
                {
                    // The first day of the previous quarter. January to March gives 1 October of
                    // the prior year.
                    int u = t.Month;
                    if (u < 4) return new DateTime(t.Year - 1, 10, 1);
                    if (u < 7) return new DateTime(t.Year, 1, 1);
                    if (u < 10) return new DateTime(t.Year, 4, 1);
                    return new DateTime(t.Year, 7, 1);

                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[433], StringComparison.Ordinal))
                {
                    // 1 January of the previous year.
                    return new DateTime(t.Year - 1, 1, 1);

                }
            }
            else if (!string.IsNullOrEmpty(cellValue))
            {
                if (cellValue.Contains('!'))
                {
                    // The awaited AeQ1kZB result must also parse exactly against dateFormat; if it
                    // does not, the result is null.
                    if (DateTime.TryParseExact(await AeQ1kZB(cellValue, aeCore.g[945], cts), dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dd))
                    {
                        return dd;
                    }
                    return null;
                }
                else
                {
                    // Cell text without '!' is parsed directly against dateFormat.
                    if (DateTime.TryParseExact(cellValue, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dstart))
                    {
                        return dstart;
                    }
                    return null;
                }
            }
            // Reached when no source is set or when a non-empty preset matched no branch.
            return null;
        }
        /// <summary>
        /// End-bound counterpart of AeQ1bzw, with the same preset arithmetic as AeJ8yYy but
        /// returning a DateTime. Unlike AeJ8yYy, it parses the fixed and cell text exactly and
        /// returns null instead of aeCore.g[323] when nothing resolves.
        /// </summary>
        internal async Task<DateTime?> Aeq3gGb(string dateFormat, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string fixedValue = AeXW2bZ(aeCore.g[946]);
            string lrPreselectedOnLoadAdHocStart = AeXW2bZ(aeCore.g[947]);
            string cellValue = AeXW2bZ(aeCore.g[948], dateFormat);
            if (string.IsNullOrEmpty(cellValue)) cellValue = AeXW2bZ(aeCore.g[949], dateFormat);

            if (!string.IsNullOrEmpty(fixedValue))
            {
                // A fixed value that fails to parse returns null without trying the preset or cell
                // value.
                if (DateTime.TryParseExact(fixedValue, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t))
                {
                    return t;
                }
                return null;
            }
            else if (!string.IsNullOrEmpty(lrPreselectedOnLoadAdHocStart))
            {
                DateTime t = DateTime.Today;
                if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[422], StringComparison.Ordinal))
                {
                    return t;
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[423], StringComparison.Ordinal))
                {
                    return t.AddDays(-1);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[424], StringComparison.Ordinal))
                {
                    // The days forward to Saturday, as in AeJ8yYy; on a Saturday u is 0.
                    int u = 6 - (int)t.DayOfWeek;
                    if (u < 0) u += 7;
                    return t.AddDays(u);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[425], StringComparison.Ordinal))
                {
                    // The days forward to Sunday; on a Sunday u stays 0, giving today.
                    int u = 0 - (int)t.DayOfWeek;
                    if (u < 0) u += 7;
                    return t.AddDays(u);
                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[426], StringComparison.Ordinal))
                {
                    // The last day of the current month, for any month length.
                    return (new DateTime(t.Year, t.Month, 1)).AddMonths(1).AddDays(-1);

                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[427], StringComparison.Ordinal))
                {
                    // The last day of the current quarter: August (8) gives 30 September.
                    int u = t.Month;
                    if (u < 4) return new DateTime(t.Year, 3, 31);
                    if (u < 7) return new DateTime(t.Year, 6, 30);
                    if (u < 10) return new DateTime(t.Year, 9, 30);
                    return new DateTime(t.Year, 12, 31);
                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[428], StringComparison.Ordinal))
                {
                    return new DateTime(t.Year, 12, 31);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[429], StringComparison.Ordinal))
                {
                    // The Saturday before this week's Sunday: Sunday goes back 1 day, and Saturday
                    // goes back 7.
                    int u = (int)t.DayOfWeek - 0;
                    u += 1;
                    return t.AddDays(-u);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[430], StringComparison.Ordinal))
                {
                    // The latest Sunday before today; a Sunday maps to the Sunday a week earlier.
                    int u = (int)t.DayOfWeek - 0;
                    if (u == 0) u = 7;
                    return t.AddDays(-u);
                }
                else if (lrPreselectedOnLoadAdHocStart.Equals(aeCore.g[431], StringComparison.Ordinal))
                {
                    // The last day of the previous month.
                    return (new DateTime(t.Year, t.Month, 1)).AddDays(-1);

                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[432], StringComparison.Ordinal))
                {
                    int u = t.Month;
                    // January to March gives 31 December of the prior year; otherwise the result
                    // is the end of the previous quarter in the same year.
                    if (u < 4) return new DateTime(t.Year - 1, 12, 31);
                    if (u < 7) return new DateTime(t.Year, 3, 31);
                    if (u < 10) return new DateTime(t.Year, 6, 30);
                    return new DateTime(t.Year, 9, 30);

                }
                else if (lrPreselectedOnLoadAdHocStart.StartsWith(aeCore.g[433], StringComparison.Ordinal))
                {
                    // 31 December of the previous year.
                    return new DateTime(t.Year - 1, 12, 31);

                }
            }
            else if (!string.IsNullOrEmpty(cellValue))
            {
                if (cellValue.Contains('!'))
                {
                    // The AeQ1kZB result is parsed exactly; if parsing fails, the result is null.
                    if (DateTime.TryParseExact(await AeQ1kZB(cellValue, aeCore.g[945], cts), dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dd))
                    {
                        return dd;
                    }
                    return null;
                }
                else
                {
                    // Cell text without '!' is parsed directly against dateFormat.
                    if (DateTime.TryParseExact(cellValue, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dend))
                    {
                        return dend;
                    }
                    return null;
                }
            }
            // Reached when no source is set or when a preset matched no branch.
            return null;
        }
        /// <summary>
        /// Nullable-DateTime form of Ae2jgz3w with the same arithmetic, so it needs no character
        /// positions. Unlike the text form, it never touches a range whose bounds are both set. The
        /// empty catch leaves the bounds unchanged when arithmetic goes past DateTime's range.
        /// </summary>
        internal void AeQkZ9v(ref DateTime? startDate, ref DateTime? endDate, string dateFormat)
        {
            try
            {
                // dateFormat is only checked here and never used for parsing, yet the three
                // aeCore.g entries must still be present for anything to change.
                if (dateFormat.Contains(aeCore.g[950]) && dateFormat.Contains(aeCore.g[951]) && dateFormat.Contains(aeCore.g[952]))
                {
                    // When both bounds are null there is nothing to derive from, and neither
                    // branch below runs.
                    if (startDate == null || endDate == null)
                    {
                        string adHocReportRelativeDateOffsetValue = AeXW2bZ(aeCore.g[784]);
                        string adHocReportRelativeDateOffsetUnit = AeXW2bZ(aeCore.g[953]);
                        // An offset that is not an integer leaves both bounds as they are.
                        if (int.TryParse(adHocReportRelativeDateOffsetValue, out int offsetValue))
                        {
                            if (startDate is DateTime)
                            {
                                // Here the unit is compared case-sensitively, but the end-driven
                                // branch ignores case. A unit that matches no branch leaves
                                // endDate null.
                                if (adHocReportRelativeDateOffsetUnit == aeCore.g[954])
                                {
                                    // "days"
                                    endDate = startDate.Value.AddDays(offsetValue - 1);

                                }
                                else if (adHocReportRelativeDateOffsetUnit == aeCore.g[955])
                                {
                                    // "weeks"
                                    endDate = startDate.Value.AddDays((offsetValue * 7) - 1);
                                }
                                else if (adHocReportRelativeDateOffsetUnit == aeCore.g[956])
                                {
                                    // "months"
                                    endDate = startDate.Value.AddMonths(offsetValue).AddDays(-1);

                                }
                                else if (adHocReportRelativeDateOffsetUnit == aeCore.g[957])
                                {
                                    // "quarters"
                                    int iy = startDate.Value.Year;
                                    // The quarter of the start month, numbered 1 to 4.
                                    int im = startDate.Value.Month;
                                    int iq = 0;
                                    if (im < 4) iq = 1;
                                    else if (im < 7) iq = 2;
                                    else if (im < 10) iq = 3;
                                    else iq = 4;
                                    // The loop advances offset−1 quarters, wrapping into the next
                                    // year after quarter 4. From October with offset 3 it reaches
                                    // quarter 2 of the next year, ending 30 June.
                                    for (int i = 2; i <= offsetValue; i++)
                                    {
                                        iq += 1;
                                        if (iq > 4)
                                        {
                                            iq = 1;
                                            iy += 1;
                                        }
                                    }
                                    // The end is the last day of the reached quarter, whatever day
                                    // the start fell on.
                                    if (iq == 1) endDate = new DateTime(iy, 3, 31);
                                    else if (iq == 2) endDate = new DateTime(iy, 6, 30);
                                    else if (iq == 3) endDate = new DateTime(iy, 9, 30);
                                    else endDate = new DateTime(iy, 12, 31);
                                }
                                else if (adHocReportRelativeDateOffsetUnit == aeCore.g[958])
                                {
                                    // "years"
                                    endDate = startDate.Value.AddYears(offsetValue).AddDays(-1);
                                }
                            }
                            else if (endDate is DateTime)
                            {
                                // The backward arithmetic counts the end day: 2 weeks ending on
                                // the 14th starts on the 1st.
                                if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[954], StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // "days"
                                    startDate = endDate.Value.AddDays(-(offsetValue - 1));

                                }
                                else if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[955], StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // "weeks"
                                    startDate = endDate.Value.AddDays(-(offsetValue * 7) + 1);
                                }
                                else if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[956], StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // "months"
                                    startDate = endDate.Value.AddDays(1).AddMonths(-offsetValue);

                                }
                                else if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[957], StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // "quarters"
                                    int iy = endDate.Value.Year;
                                    // The quarter of the end month, numbered 1 to 4.
                                    int im = endDate.Value.Month;
                                    int iq = 0;
                                    if (im < 4) iq = 1;
                                    else if (im < 7) iq = 2;
                                    else if (im < 10) iq = 3;
                                    else iq = 4;
                                    // The loop steps back offset−1 quarters, wrapping to quarter 4
                                    // of the previous year before quarter 1. From May with offset
                                    // 3 it reaches quarter 4 of the prior year.
                                    for (int i = 2; i <= offsetValue; i++)
                                    {
                                        iq -= 1;
                                        if (iq < 1)
                                        {
                                            iq = 4;
                                            iy -= 1;
                                        }
                                    }
                                    // The start is the first day of the quarter reached.
                                    if (iq == 1) startDate = new DateTime(iy, 1, 1);
                                    else if (iq == 2) startDate = new DateTime(iy, 4, 1);
                                    else if (iq == 3) startDate = new DateTime(iy, 7, 1);
                                    else startDate = new DateTime(iy, 10, 1);
                                }
                                else if (adHocReportRelativeDateOffsetUnit.Equals(aeCore.g[958], StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // "years"
                                    startDate = endDate.Value.AddDays(1).AddYears(-offsetValue);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }
}
