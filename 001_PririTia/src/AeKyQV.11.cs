/*
 * Works out the start and end dates of a reporting period from settings read through Ae7xY5gk,
 * then fills in whichever side of the range is missing, using a length and a unit. Each resolver
 * checks three sources in a fixed order: an explicit setting value, a named relative period such
 * as "Last Quarter", and an area value. When the area value contains '!', it is passed to AeqxW1z
 * and that result is used instead. AejY8x6q returns the end as formatted text, while AeQVw6z and
 * Ae6qgB5k return the start and end as nullable dates parsed with the invariant culture. AeJW4vW
 * and Ae1qxy2g take an already resolved pair by reference, read the count from "TbPeriodVal" and
 * the unit from "CboPeriod", and derive the other side; if anything throws, they swallow it and
 * leave both references unchanged.
 */
#pragma warning disable
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;

namespace PririTia
{
    public partial class AeKyQV : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Works out the period end as text in the given format. Returns null when the token is
        /// already cancelled on entry. Otherwise it returns the value of the first non-empty
        /// source. It returns "BlankTxt" when no source applies, including when a built-in name is
        /// non-empty but matches none of the branches below.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> AejY8x6q(string format,System.Threading.CancellationTokenSource cts)
        {
            // Cancellation is checked only here. Nothing later looks at the token again, except
            // through the call to AeqxW1z.
            if (cts.IsCancellationRequested)
                return null;
            // All three sources are read up front, even though only the first non-empty one is
            // used below.
            string periodSetting = Ae7xY5gk("EndPeriodSetting");
            string periodBuiltin = Ae7xY5gk("EndPeriodBuiltin");
            // The area lookups also take the format. When the first area key gives nothing, the
            // "Outside" key is tried as a fallback.
            string periodArea = Ae7xY5gk("EndPeriodSettingArea", format);
            if (string.IsNullOrEmpty(periodArea))
            {
                periodArea = Ae7xY5gk("EndPeriodSettingAreaOutside", format);
            }
            // An explicit setting wins over the other two sources and is returned exactly as
            // stored, without being checked against the format.
            if (!string.IsNullOrEmpty(periodSetting))
            {
                return periodSetting;
            }
            else if (!string.IsNullOrEmpty(periodBuiltin))
            {
                // Built-in names are compared ordinally, so case and spacing must match exactly.
                // DayOfWeek counts Sunday as 0 through Saturday as 6, which all the weekday
                // arithmetic below relies on.
                DateTime today = DateTime.Today;
                if (periodBuiltin.Equals("Today", StringComparison.Ordinal))
                {
                    // ToString gets no culture here, so month and day names in the format come out
                    // in the current culture.
                    return today.ToString(format);
                }
                else if (periodBuiltin.Equals("Yesterday", StringComparison.Ordinal))
                {
                    DateTime yesterday = today.AddDays(-1);
                    return yesterday.ToString(format);
                }
                else if (periodBuiltin.Equals("This Saturday", StringComparison.Ordinal))
                {
                    // Six minus the weekday number is the number of days forward to Saturday. For
                    // example, a Wednesday (3) gives 3 days ahead, and a Saturday gives 0, which
                    // keeps today.
                    int daysAhead = 6 - (int)today.DayOfWeek;
                    if (daysAhead < 0)
                        daysAhead += 7;
                    DateTime saturday = today.AddDays(daysAhead);
                    return saturday.ToString(format);
                }
                else if (periodBuiltin.Equals("This Sunday", StringComparison.Ordinal))
                {
                    // A negative distance back to Sunday is moved into the next week. A Wednesday
                    // gives -3 + 7 = 4 days ahead, and a Sunday gives 0, so it stays on today.
                    int daysAhead = 0 - (int)today.DayOfWeek;
                    if (daysAhead < 0)
                        daysAhead += 7;
                    DateTime sunday = today.AddDays(daysAhead);
                    return sunday.ToString(format);
                }
                else if (periodBuiltin.StartsWith("This Month", StringComparison.Ordinal))
                {
                    // StartsWith lets any name beginning with "This Month" pick this branch. The
                    // first of the month, plus one month, minus one day, is the month's last day;
                    // in February 2024 that is 1 March minus a day, which is 29 February.
                    DateTime monthEnd = new DateTime(today.Year, today.Month, 1);
                    monthEnd = monthEnd.AddMonths(1);
                    monthEnd = monthEnd.AddDays(-1);
                    return monthEnd.ToString(format);
                }
                else if (periodBuiltin.StartsWith("This Quarter", StringComparison.Ordinal))
                {
                    // Months 1–3, 4–6, 7–9 and 10–12 map to quarters ending 31 March, 30 June, 30
                    // September and 31 December of the current year.
                    int month = today.Month;
                    if (month < 4)
                    {
                        DateTime periodEnd = new DateTime(today.Year, 3, 31);
                        return periodEnd.ToString(format);
                    }
                    else if (month < 7)
                    {
                        DateTime periodEnd = new DateTime(today.Year, 6, 30);
                        return periodEnd.ToString(format);
                    }
                    else if (month < 10)
                    {
                        DateTime periodEnd = new DateTime(today.Year, 9, 30);
                        return periodEnd.ToString(format);
                    }
                    else
                    {
                        DateTime periodEnd = new DateTime(today.Year, 12, 31);
                        return periodEnd.ToString(format);
                    }
                }
                else if (periodBuiltin.StartsWith("This Year", StringComparison.Ordinal))
                {
                    DateTime periodEnd = new DateTime(today.Year, 12, 31);
                    return periodEnd.ToString(format);
                }
                else if (periodBuiltin.Equals("Last Saturday", StringComparison.Ordinal))
                {
                    // Going back one day more than the weekday number lands on the Saturday just
                    // before the most recent Sunday. Wednesday (3) goes 4 days back, Sunday (0)
                    // goes 1 day back, and a Saturday (6) goes 7 days back instead of staying on
                    // today.
                    int daysBack = (int)today.DayOfWeek - 0;
                    daysBack++;
                    DateTime saturday = today.AddDays(-1 * daysBack);
                    return saturday.ToString(format);
                }
                else if (periodBuiltin.Equals("Last Sunday", StringComparison.Ordinal))
                {
                    // Going back by the weekday number reaches the most recent Sunday, which is
                    // today itself when today is a Sunday.
                    int daysBack = (int)today.DayOfWeek - 0;
                    DateTime sunday = today.AddDays(-1 * daysBack);
                    return sunday.ToString(format);
                }
                else if (periodBuiltin.Equals("Last Month", StringComparison.Ordinal))
                {
                    // The day before the first of the current month is the last day of the
                    // previous month. In January this crosses into 31 December of the previous
                    // year.
                    DateTime monthEnd = new DateTime(today.Year, today.Month, 1);
                    monthEnd = monthEnd.AddDays(-1);
                    return monthEnd.ToString(format);
                }
                else if (periodBuiltin.StartsWith("Last Quarter", StringComparison.Ordinal))
                {
                    // Each quarter maps to the last day of the quarter before it. January to March
                    // wraps to 31 December of the previous year.
                    int month = today.Month;
                    if (month < 4)
                    {
                        DateTime periodEnd = new DateTime(today.Year - 1, 12, 31);
                        return periodEnd.ToString(format);
                    }
                    else if (month < 7)
                    {
                        DateTime periodEnd = new DateTime(today.Year, 3, 31);
                        return periodEnd.ToString(format);
                    }
                    else if (month < 10)
                    {
                        DateTime periodEnd = new DateTime(today.Year, 6, 30);
                        return periodEnd.ToString(format);
                    }
                    else
                    {
                        DateTime periodEnd = new DateTime(today.Year, 9, 30);
                        return periodEnd.ToString(format);
                    }
                }
                else if (periodBuiltin.StartsWith("Last Year", StringComparison.Ordinal))
                {
                    DateTime periodEnd = new DateTime(today.Year - 1, 12, 31);
                    return periodEnd.ToString(format);
                }
            }
            else if (!string.IsNullOrEmpty(periodArea))
            {
                // A '!' in the area value sends it to AeqxW1z with the "StartDateSettingOutside"
                // key and the same token, and the returned text is passed on without parsing.
                // Without a '!', the area text itself is returned.
                if (periodArea.Contains('!'))
                {
                    return await AeqxW1z(periodArea, "StartDateSettingOutside", cts);
                }
                else
                {
                    return periodArea;
                }
            }
            // Reached when every source is empty, or when a built-in name falls through all of the
            // branches above.
            return "BlankTxt";
        }
        /// <summary>
        /// Fills one side of a text date range from the other, using the count in "TbPeriodVal" and
        /// the unit in "CboPeriod". Dates are sliced by position: a four-digit year at the first
        /// 'y' in the format, and two-digit month and day at the first 'M' and 'd', so the slices
        /// assume a layout like "yyyy-MM-dd". When startDate is non-empty it drives the result and
        /// overwrites endDate, even if endDate was already filled. endDate drives only when
        /// startDate is empty.
        /// </summary>
        internal void AeJW4vW(ref string startDate,ref string endDate,string format)
        {
            try {
            // The format must contain 'y', 'M' and 'd', and each non-empty date must be exactly as
            // long as the format; otherwise nothing changes.
            if (format.Contains("y") && format.Contains("M") && format.Contains("d"))
            {
                if (startDate.Length == 0 || format.Length == startDate.Length)
                {
                    if (endDate.Length == 0 || format.Length == endDate.Length)
                    {
                        string periodValue = Ae7xY5gk("TbPeriodVal");
                        string periodUnit = Ae7xY5gk("CboPeriod");
                        int year = 0;
                        int month = 0;
                        int day = 0;
                        int yearIndex = format.IndexOf('y');
                        int monthIndex = format.IndexOf('M');
                        int dayIndex = format.IndexOf('d');
                        int count;
                        // A count that is not a number leaves both dates as they were.
                        if (int.TryParse(periodValue, out count))
                        {
                            if (!string.IsNullOrEmpty(startDate))
                            {
                                // A failed slice parse leaves that part at 0, and a year, month or
                                // day of 0 makes the DateTime constructor throw. A slice running
                                // past the end of the string also throws. In both cases the outer
                                // catch swallows the exception, and neither reference is assigned.
                                int.TryParse(startDate.AsSpan(yearIndex, 4), out year);
                                int.TryParse(startDate.AsSpan(monthIndex, 2), out month);
                                int.TryParse(startDate.AsSpan(dayIndex, 2), out day);
                                DateTime start = new DateTime(year, month, day);
                                // On this side, units are matched with ordinal equality, so case
                                // must match exactly. An unknown unit leaves endDate as it was.
                                if (periodUnit == "Days")
                                {
                                    // The range includes both ends: 1 day ends on the start date,
                                    // and 10 days from 1 March end on 10 March.
                                    endDate = start.AddDays(count - 1).ToString(format);
                                }
                                else if (periodUnit == "Weeks")
                                {
                                    // Whole weeks minus one day: 2 weeks from 1 March end on 14
                                    // March.
                                    endDate = start.AddDays((count * 7) - 1).ToString(format);
                                }
                                else if (periodUnit == "Months")
                                {
                                    // Adding months and then stepping back a day keeps the range
                                    // inclusive. One month from 15 January ends on 14 February,
                                    // and one month from 1 January ends on 31 January.
                                    endDate = start.AddMonths(count).AddDays(-1).ToString(format);
                                }
                                else if (periodUnit == "Quarters")
                                {
                                    // For quarters, the day of the month is ignored. The end is
                                    // the last day of the quarter reached, with the start's own
                                    // quarter counted as the first.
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
                                    // The loop runs count − 1 times and rolls Q4 over to Q1 of the
                                    // next year. For a start of 10 May 2024 and a count of 3, it
                                    // goes Q2 → Q3 → Q4 and ends on 31 December 2024. A count of 1
                                    // or less stays in the start's quarter.
                                    for (int i = 2; i <= count; i++)
                                    {
                                        quarter++;
                                        if (quarter > 4)
                                        {
                                            quarter = 1;
                                            quarterYear++;
                                        }
                                    }
                                    // Each quarter has a fixed last day, so the result never
                                    // depends on the start's day within the month.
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
                                else if (periodUnit == "Years")
                                {
                                    // One year from 1 July 2024 becomes 1 July 2025, then one day
                                    // less, ending on 30 June 2025.
                                    endDate = start.AddYears(count).AddDays(-1).ToString(format);
                                }
                            }
                            else if (!string.IsNullOrEmpty(endDate))
                            {
                                // The end date is sliced at the same positions as the start date.
                                // Bad digits there also throw, and the exception is swallowed the
                                // same way.
                                int.TryParse(endDate.AsSpan(yearIndex, 4), out year);
                                int.TryParse(endDate.AsSpan(monthIndex, 2), out month);
                                int.TryParse(endDate.AsSpan(dayIndex, 2), out day);
                                DateTime end = new DateTime(year, month, day);
                                // On this side, units are matched ignoring case, under the
                                // invariant culture.
                                if (periodUnit.Equals("Days", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Counts back inclusively: 10 days ending on 10 March start on
                                    // 1 March.
                                    startDate = end.AddDays(-1 * (count - 1)).ToString(format);
                                }
                                else if (periodUnit.Equals("Weeks", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Seven days per week are taken back, plus one so the end is
                                    // included: 2 weeks ending on 14 March start on 1 March.
                                    startDate = end.AddDays(-1 * (count * 7) + 1).ToString(format);
                                }
                                else if (periodUnit.Equals("Months", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // The day after the end is moved back by count months. For 1
                                    // month ending 31 March, that gives 1 April and then 1 March,
                                    // so month-end dates map to the first of a month.
                                    startDate = end.AddDays(1).AddMonths(-1 * count).ToString(format);
                                }
                                else if (periodUnit.Equals("Quarters", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Mirrors the start-driven quarter case. The end's quarter
                                    // counts as the last one, the loop steps back count − 1
                                    // quarters (wrapping Q1 to Q4 of the previous year), and the
                                    // result is that quarter's first day.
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
                                    for (int i = 2; i <= count; i++)
                                    {
                                        quarter--;
                                        if (quarter < 1)
                                        {
                                            quarter = 4;
                                            quarterYear--;
                                        }
                                    }
                                    // Each quarter has a fixed first day, so the result never
                                    // depends on the end's day within the month.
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
                                else if (periodUnit.Equals("Years", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // One year ending 30 June 2025 gives 1 July 2025, then 1 July
                                    // 2024.
                                    startDate = end.AddDays(1).AddYears(-1 * count).ToString(format);
                                }
                            }
                        }
                    }
                }
            }
            }
            catch
            {
                // ignored
            }
        }
        /// <summary>
        /// Works out the period start as a nullable date from the "SetStartDate" keys, checking the
        /// three kinds of source in the same order as the end resolvers. Returns null when the
        /// token is cancelled on entry, when the chosen source does not parse exactly in the
        /// format, or when a built-in name matches no branch. A failed parse does not fall through
        /// to the next source.
        /// </summary>
        internal async System.Threading.Tasks.Task<DateTime?> AeQVw6z(string format,System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            string periodSetting = Ae7xY5gk("SetStartDatePeriodSetting");
            string periodBuiltin = Ae7xY5gk("SetStartDatePeriodBuiltin");
            string periodArea = Ae7xY5gk("SetStartDateSettingArea", format);
            // When the first area key is empty, the "Book" key is tried instead.
            if (string.IsNullOrEmpty(periodArea))
            {
                periodArea = Ae7xY5gk("SetStartDateSettingAreaBook", format);
            }
            if (!string.IsNullOrEmpty(periodSetting))
            {
                DateTime parsed;
                // Exact parsing with the invariant culture: the text must follow the format
                // character for character.
                if (DateTime.TryParseExact(periodSetting, format, CultureInfo.InvariantCulture, DateTimeStyles.None,
                        out parsed))
                {
                    return parsed;
                }
            }
            else if (!string.IsNullOrEmpty(periodBuiltin))
            {
                // Names are compared ordinally. Every built-in result is midnight of the chosen
                // day, because DateTime.Today and the constructed dates have no time part.
                DateTime today = DateTime.Today;
                if (periodBuiltin.Equals("Today", StringComparison.Ordinal))
                {
                    return today;
                }
                else if (periodBuiltin.Equals("Yesterday", StringComparison.Ordinal))
                {
                    return today.AddDays(-1);
                }
                else if (periodBuiltin.Equals("This Saturday", StringComparison.Ordinal))
                {
                    // Going back by the weekday number lands on the Sunday that starts the current
                    // week. A Wednesday (3) goes 3 days back, and a Sunday gives today.
                    int offset = 0 - (int)today.DayOfWeek;
                    return today.AddDays(offset);
                }
                else if (periodBuiltin.Equals("This Sunday", StringComparison.Ordinal))
                {
                    // One minus the weekday number is the distance to Monday. A positive value,
                    // which only a Sunday gives, is pushed back a week, so the result is the
                    // Monday on or before today. Wednesday goes 2 days back, and Sunday goes 6
                    // days back.
                    int offset = 1 - (int)today.DayOfWeek;
                    if (offset > 0)
                        offset -= 7;
                    return today.AddDays(offset);
                }
                else if (periodBuiltin.StartsWith("This Month", StringComparison.Ordinal))
                {
                    // Going back Day − 1 days reaches the first of the current month; from the
                    // 17th that is 1 − 17 = −16.
                    int offset = 1 - today.Day;
                    return today.AddDays(offset);
                }
                else if (periodBuiltin.StartsWith("This Quarter", StringComparison.Ordinal))
                {
                    // Returns the first day of the current quarter: 1 January, 1 April, 1 July or
                    // 1 October.
                    int month = today.Month;
                    if (month < 4)
                    {
                        return new DateTime(today.Year, 1, 1);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 4, 1);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 7, 1);
                    }
                    else
                    {
                        return new DateTime(today.Year, 10, 1);
                    }
                }
                else if (periodBuiltin.StartsWith("This Year", StringComparison.Ordinal))
                {
                    return new DateTime(today.Year, 1, 1);
                }
                else if (periodBuiltin.Equals("Last Saturday", StringComparison.Ordinal))
                {
                    // The same Sunday as in "This Saturday" above, one week earlier.
                    int offset = 0 - (int)today.DayOfWeek;
                    return today.AddDays(offset - 7);
                }
                else if (periodBuiltin.Equals("Last Sunday", StringComparison.Ordinal))
                {
                    // The same Monday as in "This Sunday" above, one week earlier.
                    int offset = 1 - (int)today.DayOfWeek;
                    if (offset > 0)
                        offset -= 7;
                    return today.AddDays(offset - 7);
                }
                else if (periodBuiltin.Equals("Last Month", StringComparison.Ordinal))
                {
                    // Moving the first of this month back one month gives the first of the
                    // previous month. Taking the first before AddMonths avoids clamping the day,
                    // so from 31 March the result is 1 February.
                    int offset = 1 - today.Day;
                    return today.AddDays(offset).AddMonths(-1);
                }
                else if (periodBuiltin.StartsWith("Last Quarter", StringComparison.Ordinal))
                {
                    // First day of the quarter before the current one. January to March wraps to 1
                    // October of the previous year.
                    int month = today.Month;
                    if (month < 4)
                    {
                        return new DateTime(today.Year - 1, 10, 1);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 1, 1);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 4, 1);
                    }
                    else
                    {
                        return new DateTime(today.Year, 7, 1);
                    }
                }
                else if (periodBuiltin.StartsWith("Last Year", StringComparison.Ordinal))
                {
                    return new DateTime(today.Year - 1, 1, 1);
                }
            }
            else if (!string.IsNullOrEmpty(periodArea))
            {
                // A '!' value is passed to AeqxW1z with the "StartDateSettingOutside" key and the
                // same token, and the returned text must parse exactly in the format. Without a
                // '!', the area text itself is parsed.
                if (periodArea.Contains('!'))
                {
                    DateTime parsed;
                    var outsideValue = await AeqxW1z(periodArea, "StartDateSettingOutside", cts);
                    if (DateTime.TryParseExact(outsideValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None,
                            out parsed))
                    {
                        return parsed;
                    }
                }
                else
                {
                    DateTime parsed;
                    if (DateTime.TryParseExact(periodArea, format, CultureInfo.InvariantCulture, DateTimeStyles.None,
                            out parsed))
                    {
                        return parsed;
                    }
                }
            }
            // Reached when every source is empty, or when the chosen source did not parse or did
            // not match a name.
            return null;
        }
        /// <summary>
        /// Works out the period end as a nullable date from the same keys AejY8x6q reads, with the
        /// same built-in names and the same end-of-period results. Unlike AejY8x6q, an explicit
        /// setting is parsed exactly in the format. A failed parse, an unmatched name, or an empty
        /// set of sources all give null instead of text.
        /// </summary>
        internal async System.Threading.Tasks.Task<DateTime?> Ae6qgB5k(string format,System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            string periodSetting = Ae7xY5gk("EndPeriodSetting");
            string periodBuiltin = Ae7xY5gk("EndPeriodBuiltin");
            string periodArea = Ae7xY5gk("EndPeriodSettingArea", format);
            if (string.IsNullOrEmpty(periodArea))
            {
                periodArea = Ae7xY5gk("EndPeriodSettingAreaOutside", format);
            }
            if (!string.IsNullOrEmpty(periodSetting))
            {
                DateTime parsed;
                if (DateTime.TryParseExact(periodSetting, format, CultureInfo.InvariantCulture, DateTimeStyles.None,
                        out parsed))
                {
                    return parsed;
                }
            }
            else if (!string.IsNullOrEmpty(periodBuiltin))
            {
                DateTime today = DateTime.Today;
                if (periodBuiltin.Equals("Today", StringComparison.Ordinal))
                {
                    return today;
                }
                else if (periodBuiltin.Equals("Yesterday", StringComparison.Ordinal))
                {
                    return today.AddDays(-1);
                }
                else if (periodBuiltin.Equals("This Saturday", StringComparison.Ordinal))
                {
                    // Days forward to Saturday, 0 on a Saturday: a Wednesday (3) gives 3.
                    int offset = 6 - (int)today.DayOfWeek;
                    if (offset < 0)
                        offset += 7;
                    return today.AddDays(offset);
                }
                else if (periodBuiltin.Equals("This Sunday", StringComparison.Ordinal))
                {
                    // Days forward to the next Sunday, or 0 on a Sunday: a Wednesday gives −3 + 7
                    // = 4.
                    int offset = 0 - (int)today.DayOfWeek;
                    if (offset < 0)
                        offset += 7;
                    return today.AddDays(offset);
                }
                else if (periodBuiltin.StartsWith("This Month", StringComparison.Ordinal))
                {
                    // The last day of the current month: the first of next month minus one day,
                    // which handles leap Februaries.
                    DateTime monthStart = new DateTime(today.Year, today.Month, 1);
                    monthStart = monthStart.AddMonths(1);
                    return monthStart.AddDays(-1);
                }
                else if (periodBuiltin.StartsWith("This Quarter", StringComparison.Ordinal))
                {
                    int month = today.Month;
                    if (month < 4)
                    {
                        return new DateTime(today.Year, 3, 31);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 6, 30);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 9, 30);
                    }
                    else
                    {
                        return new DateTime(today.Year, 12, 31);
                    }
                }
                else if (periodBuiltin.StartsWith("This Year", StringComparison.Ordinal))
                {
                    return new DateTime(today.Year, 12, 31);
                }
                else if (periodBuiltin.Equals("Last Saturday", StringComparison.Ordinal))
                {
                    // The Saturday before the most recent Sunday. Wednesday goes 4 days back, and
                    // Saturday goes 7 days back.
                    int daysBack = (int)today.DayOfWeek - 0;
                    daysBack++;
                    return today.AddDays(-1 * daysBack);
                }
                else if (periodBuiltin.Equals("Last Sunday", StringComparison.Ordinal))
                {
                    // The most recent Sunday, or today if today is a Sunday.
                    int daysBack = (int)today.DayOfWeek - 0;
                    return today.AddDays(-1 * daysBack);
                }
                else if (periodBuiltin.Equals("Last Month", StringComparison.Ordinal))
                {
                    // The day before the first of this month, which is the last day of the
                    // previous month.
                    DateTime monthStart = new DateTime(today.Year, today.Month, 1);
                    return monthStart.AddDays(-1);
                }
                else if (periodBuiltin.StartsWith("Last Quarter", StringComparison.Ordinal))
                {
                    // The end of the previous quarter. January to March gives 31 December of the
                    // previous year.
                    int month = today.Month;
                    if (month < 4)
                    {
                        return new DateTime(today.Year - 1, 12, 31);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 3, 31);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 6, 30);
                    }
                    else
                    {
                        return new DateTime(today.Year, 9, 30);
                    }
                }
                else if (periodBuiltin.StartsWith("Last Year", StringComparison.Ordinal))
                {
                    return new DateTime(today.Year - 1, 12, 31);
                }
            }
            else if (!string.IsNullOrEmpty(periodArea))
            {
                if (periodArea.Contains('!'))
                {
                    DateTime parsed;
                    // The '!' reference is passed to AeqxW1z with the "StartDateSettingOutside"
                    // key and the same token, and the returned text must parse exactly in the
                    // format.
                    var outsideValue = await AeqxW1z(periodArea, "StartDateSettingOutside", cts);
                    if (DateTime.TryParseExact(outsideValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None,
                            out parsed))
                    {
                        return parsed;
                    }
                }
                else
                {
                    DateTime parsed;
                    if (DateTime.TryParseExact(periodArea, format, CultureInfo.InvariantCulture, DateTimeStyles.None,
                            out parsed))
                    {
                        return parsed;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The DateTime? counterpart of AeJW4vW: it fills the null side of a range from the count
        /// in "TbPeriodVal" and the unit in "CboPeriod", using the same inclusive arithmetic and
        /// quarter stepping. It acts only when at least one side is null, so a complete pair is
        /// never changed, and when both are null nothing is computed.
        /// </summary>
        internal void Ae1qxy2g(ref DateTime? startDate,ref DateTime? endDate,string format)
        {
            try {
                // No text is parsed here, but a format missing 'y', 'M' or 'd' still stops the
                // method.
                if (format.Contains("y") && format.Contains("M") && format.Contains("d"))
                {
                    if (startDate == null || endDate == null)
                    {
                        string periodValue = Ae7xY5gk("TbPeriodVal");
                        string periodUnit = Ae7xY5gk("CboPeriod");
                        int count;
                        if (int.TryParse(periodValue, out count))
                        {
                            // If start has a value, end must be null at this point, so the end is
                            // derived from the start.
                            if (startDate is DateTime start)
                            {
                                // Units on this side are matched ordinally and case-sensitively; 3
                                // days from 1 March end on 3 March.
                                if (periodUnit == "Days")
                                {
                                    endDate = start.AddDays(count - 1);
                                }
                                else if (periodUnit == "Weeks")
                                {
                                    endDate = start.AddDays((count * 7) - 1);
                                }
                                else if (periodUnit == "Months")
                                {
                                    // AddMonths clamps to the month's last day, so 1 month from 31
                                    // January 2024 gives 29 February, and one day less ends on 28
                                    // February.
                                    endDate = start.AddMonths(count).AddDays(-1);
                                }
                                else if (periodUnit == "Quarters")
                                {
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
                                    // The start's quarter is the first of count quarters. A start
                                    // in November with a count of 2 steps from Q4 to Q1 of the
                                    // next year and ends on 31 March.
                                    for (int i = 2; i <= count; i++)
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
                                        endDate = new DateTime(quarterYear, 3, 31);
                                    }
                                    else if (quarter == 2)
                                    {
                                        endDate = new DateTime(quarterYear, 6, 30);
                                    }
                                    else if (quarter == 3)
                                    {
                                        endDate = new DateTime(quarterYear, 9, 30);
                                    }
                                    else
                                    {
                                        endDate = new DateTime(quarterYear, 12, 31);
                                    }
                                }
                                else if (periodUnit == "Years")
                                {
                                    endDate = start.AddYears(count).AddDays(-1);
                                }
                            }
                            else if (endDate is DateTime end)
                            {
                                // Reached only when start is null. Units are matched ignoring
                                // case, under the invariant culture.
                                if (periodUnit.Equals("Days", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    startDate = end.AddDays(-1 * (count - 1));
                                }
                                else if (periodUnit.Equals("Weeks", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Goes back 7 × count days, plus one so the end is included: 1
                                    // week ending Sunday 7 April 2024 starts on Monday 1 April.
                                    startDate = end.AddDays(-1 * (count * 7) + 1);
                                }
                                else if (periodUnit.Equals("Months", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // The day after the end is moved back by count months: 3
                                    // months ending 30 June give 1 July, then 1 April.
                                    startDate = end.AddDays(1).AddMonths(-1 * count);
                                }
                                else if (periodUnit.Equals("Quarters", StringComparison.InvariantCultureIgnoreCase))
                                {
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
                                    // The end's quarter is the last of count quarters, and
                                    // stepping back wraps Q1 to Q4 of the previous year. An end in
                                    // February with a count of 2 therefore starts on 1 October of
                                    // the previous year.
                                    for (int i = 2; i <= count; i++)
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
                                        startDate = new DateTime(quarterYear, 1, 1);
                                    }
                                    else if (quarter == 2)
                                    {
                                        startDate = new DateTime(quarterYear, 4, 1);
                                    }
                                    else if (quarter == 3)
                                    {
                                        startDate = new DateTime(quarterYear, 7, 1);
                                    }
                                    else
                                    {
                                        startDate = new DateTime(quarterYear, 10, 1);
                                    }
                                }
                                else if (periodUnit.Equals("Years", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Two years ending 31 December 2024 give 1 January 2025, then
                                    // 1 January 2023.
                                    startDate = end.AddDays(1).AddYears(-1 * count);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
