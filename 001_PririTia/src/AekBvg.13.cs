/*
 * Works out the start and end of a date range from settings read through Aex0yKK. Each bound comes
 * from a fixed date, a relative period token measured from DateTime.Today, or a cell value. The
 * cell value is used as is or, when it contains '!', first resolved through Aeq6x6v7g. AejBwW
 * gives the end as formatted text, while Aeq4vVj and Ae7qGXX give the start and the end as
 * nullable DateTime values. Ae3jwqX (text) and Aeq5xv8w (DateTime?) derive a missing bound from
 * the other using a count and a period unit, so they add nothing until at least one bound is
 * resolved.
 */
using System;

namespace PririTia
{
    public partial class AekBvg : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the range end as text in dateFormat. The fixed date wins, then the relative
        /// period, then the cell value, and a non-empty fixed date is returned verbatim without
        /// being checked against dateFormat. Null comes back only when cancellation was already
        /// requested on entry; this method does not look at the token again after that.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> AejBwW(string dateFormat, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            var fixedDate = Aex0yKK(aeCore.g[918]);
            var relativePeriod = Aex0yKK(aeCore.g[919]);
            // The cell setting is read with dateFormat passed along, and when the first key yields
            // null or empty text the second key is tried instead.
            var cellValue = Aex0yKK(aeCore.g[920], dateFormat);
            if (string.IsNullOrEmpty(cellValue)) { cellValue = Aex0yKK(aeCore.g[921], dateFormat); }
            // Because of this else chain, the relative period is used only when no fixed date is
            // set, and the cell value only when neither is set. A relative period that matches
            // none of the tokens below falls through to the default at the end, not to the cell
            // value.
            if (!string.IsNullOrEmpty(fixedDate)) { return fixedDate; }
            else
            {
                if (!string.IsNullOrEmpty(relativePeriod))
                {
                    // DateTime.Today is read once, so every branch works from the same local date
                    // and every result has no time of day.
                    var today = DateTime.Today;

                    // Tokens are tested in this order. Day and week tokens need an exact ordinal
                    // match, while month, quarter and year tokens only need to be a prefix of the
                    // setting, so a setting that begins with an earlier prefix token takes that
                    // earlier branch.
                    if (relativePeriod.Equals(aeCore.g[415], StringComparison.Ordinal))
                    {
                        return today.ToString(dateFormat);
                    }
                    else if (relativePeriod.Equals(aeCore.g[416], StringComparison.Ordinal))
                    {
                        return today.AddDays(-1).ToString(dateFormat);
                    }
                    else if (relativePeriod.Equals(aeCore.g[417], StringComparison.Ordinal))
                    {
                        // Upcoming Saturday, counting today: DayOfWeek runs from 0 (Sunday) to 6
                        // (Saturday), so a Wednesday (3) adds 3 days and a Saturday adds 0.
                        var daysToSaturday = 6 - (int)today.DayOfWeek;
                        if (daysToSaturday < 0) { daysToSaturday += 7; }
                        return today.AddDays(daysToSaturday).ToString(dateFormat);
                    }
                    else if (relativePeriod.Equals(aeCore.g[418], StringComparison.Ordinal))
                    {
                        // Upcoming Sunday, counting today: on a Wednesday 0 - 3 = -3, plus 7 gives
                        // 4 days ahead; on a Sunday the offset stays 0 and today is returned.
                        var daysToSunday = 0 - (int)today.DayOfWeek;
                        if (daysToSunday < 0) { daysToSunday += 7; }
                        return today.AddDays(daysToSunday).ToString(dateFormat);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[419], StringComparison.Ordinal))
                    {
                        // Last day of the current month: step to the first of next month and back
                        // one day, which handles months of any length. In December, AddMonths
                        // rolls into January of the next year, so the result is still 31 December.
                        var monthStart = new DateTime(today.Year, today.Month, 1);
                        monthStart = monthStart.AddMonths(1);
                        return monthStart.AddDays(-1).ToString(dateFormat);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[420], StringComparison.Ordinal))
                    {
                        // Current calendar quarter end: months 1-3 give 31 March, 4-6 give 30
                        // June, 7-9 give 30 September and 10-12 give 31 December of this year.
                        var month = today.Month;
                        if (month < 4)
                        {
                            return new DateTime(today.Year, 3, 31).ToString(dateFormat);
                        }
                        else if (month < 7)
                        {
                            return new DateTime(today.Year, 6, 30).ToString(dateFormat);
                        }
                        else if (month < 10)
                        {
                            return new DateTime(today.Year, 9, 30).ToString(dateFormat);
                        }
                        else
                        {
                            return new DateTime(today.Year, 12, 31).ToString(dateFormat);
                        }
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[421], StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year, 12, 31).ToString(dateFormat);
                    }
                    else if (relativePeriod.Equals(aeCore.g[422], StringComparison.Ordinal))
                    {
                        // Most recent Saturday strictly before today, found by going back
                        // DayOfWeek + 1 days: 4 days on a Wednesday, 1 on a Sunday, and 7 on a
                        // Saturday.
                        var daysBack = (int)today.DayOfWeek - 0;
                        daysBack++;
                        return today.AddDays(-daysBack).ToString(dateFormat);
                    }
                    else if (relativePeriod.Equals(aeCore.g[423], StringComparison.Ordinal))
                    {
                        // Most recent Sunday, counting today, found by going back DayOfWeek days:
                        // 3 on a Wednesday, 0 on a Sunday.
                        var daysSinceSunday = (int)today.DayOfWeek - 0;
                        return today.AddDays(-daysSinceSunday).ToString(dateFormat);
                    }
                    else if (relativePeriod.Equals(aeCore.g[424], StringComparison.Ordinal))
                    {
                        // Last day of the previous month is the day before the first of this
                        // month; for example, any day in March 2024 gives 29 February 2024.
                        var currentMonthStart = new DateTime(today.Year, today.Month, 1);
                        return currentMonthStart.AddDays(-1).ToString(dateFormat);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[425], StringComparison.Ordinal))
                    {
                        // End of the previous calendar quarter; January to March gives 31 December
                        // of the previous year.
                        var month = today.Month;
                        if (month < 4)
                        {
                            return new DateTime(today.Year - 1, 12, 31).ToString(dateFormat);
                        }
                        else if (month < 7)
                        {
                            return new DateTime(today.Year, 3, 31).ToString(dateFormat);
                        }
                        else if (month < 10)
                        {
                            return new DateTime(today.Year, 6, 30).ToString(dateFormat);
                        }
                        else
                        {
                            return new DateTime(today.Year, 9, 30).ToString(dateFormat);
                        }
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[426], StringComparison.Ordinal))
                    {
                        // 31 December of the previous year, whatever the current month.
                        return new DateTime(today.Year - 1, 12, 31).ToString(dateFormat);
                    }
                }
                else if (!string.IsNullOrEmpty(cellValue))
                {
                    // A cell value containing '!' is not returned directly. It goes with g[917]
                    // and the token to Aeq6x6v7g, and the text that call returns is passed back
                    // without any parsing against dateFormat.
                    if (cellValue.Contains('!'))
                    {
                        return await Aeq6x6v7g(cellValue, aeCore.g[917], cts);
                    }
                    else
                    {
                        return cellValue;
                    }
                }
            }
            // Reached when no source is set or the relative period matched no token; the caller
            // then gets this shared default text, not null.
            return aeCore.g[316];
        }
        /// <summary>
        /// Fills in whichever text bound is empty from the other, using a count read from g[759]
        /// and a unit read from g[925]. A bound is only assigned once its new value is fully
        /// computed. So any exception inside the try leaves both refs as they were, whether it
        /// comes from slicing, an invalid DateTime or date arithmetic out of range.
        /// </summary>
        internal void Ae3jwqX(ref string startDate, ref string endDate, string dateFormat)
        {
            try
            {
                // Proceeds only when dateFormat contains all three required parts; otherwise both
                // bounds stay unchanged.
                if (dateFormat.Contains(aeCore.g[922]) && dateFormat.Contains(aeCore.g[923]) && dateFormat.Contains(aeCore.g[924]))
                {
                    // Each non-empty bound must be exactly as long as dateFormat, because its
                    // digits are cut out at the positions where the format places its letters; any
                    // other length leaves both bounds unchanged.
                    if (startDate.Length == 0 || dateFormat.Length == startDate.Length)
                    {
                        if (endDate.Length == 0 || dateFormat.Length == endDate.Length)
                        {
                            var countText = Aex0yKK(aeCore.g[759]);
                            var periodUnit = Aex0yKK(aeCore.g[925]);
                            var year = 0;
                            var month = 0;
                            var day = 0;
                            // Positions of the first 'y', 'M' and 'd' in the format. The year is
                            // read as 4 characters and the month and day as 2, so with a format
                            // laid out as yyyy-MM-dd the text 2024-03-10 yields 2024, 3 and 10. A
                            // missing letter gives an index of -1, which makes AsSpan throw into
                            // the catch below.
                            var yearIndex = dateFormat.IndexOf('y');
                            var monthIndex = dateFormat.IndexOf('M');
                            var dayIndex = dateFormat.IndexOf('d');
                            // A non-numeric count stops here with both bounds unchanged. An
                            // unparsable year, month or day is left at 0, which makes the DateTime
                            // constructor throw instead.
                            if (int.TryParse(countText, out var count))
                            {
                                // When the start is set, the end is computed from it and
                                // overwritten even if an end was also given; the end is only used
                                // when the start is empty.
                                if (!string.IsNullOrEmpty(startDate))
                                {
                                    int.TryParse(startDate.AsSpan(yearIndex, 4), out year);
                                    int.TryParse(startDate.AsSpan(monthIndex, 2), out month);
                                    int.TryParse(startDate.AsSpan(dayIndex, 2), out day);
                                    var start = new DateTime(year, month, day);
                                    // Start-side unit checks use ==, which is ordinal and
                                    // case-sensitive, unlike the end-side checks below, which
                                    // ignore case. A unit matching none of the five tokens leaves
                                    // the end unchanged.
                                    if (periodUnit == aeCore.g[926])
                                    {
                                        // Ranges are inclusive: 3 days from 10 March end on 10 + 3
                                        // - 1 = 12 March.
                                        endDate = start.AddDays(count - 1).ToString(dateFormat);
                                    }
                                    else if (periodUnit == aeCore.g[927])
                                    {
                                        // Weeks: a count of 2 from 10 March adds 2 * 7 - 1 = 13
                                        // days, ending on 23 March.
                                        endDate = start.AddDays(count * 7 - 1).ToString(dateFormat);
                                    }
                                    else if (periodUnit == aeCore.g[928])
                                    {
                                        // Months: add count months, then step back a day, so 15
                                        // January with count 1 ends on 14 February. From 31
                                        // January 2024, AddMonths clamps to 29 February, so the
                                        // end is 28 February.
                                        endDate = start.AddMonths(count).AddDays(-1).ToString(dateFormat);
                                    }
                                    else if (periodUnit == aeCore.g[929])
                                    {
                                        // Quarters end on a calendar quarter's last day, not start
                                        // plus three months. The loop steps forward count - 1
                                        // quarters, wrapping from 4 to 1 and moving to the next
                                        // year. So 15 November 2024 (quarter 4) with count 2 wraps
                                        // to quarter 1 of 2025, giving 31 March 2025. A count of 1
                                        // or less ends the start's own quarter.
                                        var endYear = start.Year;
                                        var startMonth = start.Month;
                                        var quarter = 0;
                                        if (startMonth < 4) { quarter = 1; }
                                        else if (startMonth < 7) { quarter = 2; }
                                        else if (startMonth < 10) { quarter = 3; }
                                        else { quarter = 4; }
                                        for (int i = 2; i <= count; i++)
                                        {
                                            quarter++;
                                            if (quarter > 4)
                                            {
                                                quarter = 1;
                                                endYear++;
                                            }
                                        }
                                        if (quarter == 1)
                                        {
                                            endDate = new DateTime(endYear, 3, 31).ToString(dateFormat);
                                        }
                                        else if (quarter == 2)
                                        {
                                            endDate = new DateTime(endYear, 6, 30).ToString(dateFormat);
                                        }
                                        else if (quarter == 3)
                                        {
                                            endDate = new DateTime(endYear, 9, 30).ToString(dateFormat);
                                        }
                                        else
                                        {
                                            endDate = new DateTime(endYear, 12, 31).ToString(dateFormat);
                                        }
                                    }
                                    else if (periodUnit == aeCore.g[930])
                                    {
                                        // Years: add count years and step back a day, so 10 March
                                        // 2024 with count 1 ends on 9 March 2025.
                                        endDate = start.AddYears(count).AddDays(-1).ToString(dateFormat);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(endDate))
                                {
                                    // The start is derived from the end in the same way, reading
                                    // its digits with the same slices and the same length rule.
                                    int.TryParse(endDate.AsSpan(yearIndex, 4), out year);
                                    int.TryParse(endDate.AsSpan(monthIndex, 2), out month);
                                    int.TryParse(endDate.AsSpan(dayIndex, 2), out day);
                                    var end = new DateTime(year, month, day);
                                    // End-side units compare with InvariantCultureIgnoreCase, so a
                                    // unit that differs only in letter case matches here but not
                                    // in the start-side branch.
                                    if (periodUnit.Equals(aeCore.g[926], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Mirror of the inclusive day rule: an end of 12 March
                                        // with count 3 starts on 10 March.
                                        startDate = end.AddDays(-(count - 1)).ToString(dateFormat);
                                    }
                                    else if (periodUnit.Equals(aeCore.g[927], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Weeks back: an end of 23 March with count 2 goes back 13
                                        // days to 10 March.
                                        startDate = end.AddDays(-(count * 7) + 1).ToString(dateFormat);
                                    }
                                    else if (periodUnit.Equals(aeCore.g[928], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // A day is added before months are subtracted, so a month
                                        // end maps to a month start: 29 February 2024 with count 1
                                        // becomes 1 March, then 1 February.
                                        startDate = end.AddDays(1).AddMonths(-count).ToString(dateFormat);
                                    }
                                    else if (periodUnit.Equals(aeCore.g[929], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Quarters back: take the end's quarter, step back count -
                                        // 1 quarters, wrapping from 1 to 4 and moving to the
                                        // previous year, then start on that quarter's first day.
                                        // So 15 February 2024 (quarter 1) with count 2 gives
                                        // quarter 4 of 2023, starting 1 October 2023.
                                        var startYear = end.Year;
                                        var endMonth = end.Month;
                                        var quarter = 0;
                                        if (endMonth < 4) { quarter = 1; }
                                        else if (endMonth < 7) { quarter = 2; }
                                        else if (endMonth < 10) { quarter = 3; }
                                        else { quarter = 4; }
                                        for (int i = 2; i <= count; i++)
                                        {
                                            quarter--;
                                            if (quarter < 1)
                                            {
                                                quarter = 4;
                                                startYear--;
                                            }
                                        }
                                        if (quarter == 1)
                                        {
                                            startDate = new DateTime(startYear, 1, 1).ToString(dateFormat);
                                        }
                                        else if (quarter == 2)
                                        {
                                            startDate = new DateTime(startYear, 4, 1).ToString(dateFormat);
                                        }
                                        else if (quarter == 3)
                                        {
                                            startDate = new DateTime(startYear, 7, 1).ToString(dateFormat);
                                        }
                                        else
                                        {
                                            startDate = new DateTime(startYear, 10, 1).ToString(dateFormat);
                                        }
                                    }
                                    else if (periodUnit.Equals(aeCore.g[930], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Years back: an end of 9 March 2025 with count 1 gives 10
                                        // March 2025 minus a year, which is 10 March 2024.
                                        startDate = end.AddDays(1).AddYears(-count).ToString(dateFormat);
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
        /// Resolves the range start as a DateTime from the g[913] to g[916] settings, with the same
        /// precedence of fixed date, relative period, then cell value. Text is parsed exactly
        /// against dateFormat, and a parse failure returns null instead of trying a later source.
        /// Null also means cancellation on entry, no setting at all, or a relative period that
        /// matched no token.
        /// </summary>
        internal async System.Threading.Tasks.Task<DateTime?> Aeq4vVj(string dateFormat, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            var fixedDate = Aex0yKK(aeCore.g[913]);
            var relativePeriod = Aex0yKK(aeCore.g[914]);
            var cellValue = Aex0yKK(aeCore.g[915], dateFormat);
            if (string.IsNullOrEmpty(cellValue)) { cellValue = Aex0yKK(aeCore.g[916], dateFormat); }
            if (!string.IsNullOrEmpty(fixedDate))
            {
                // With the invariant culture and DateTimeStyles.None, the text must match
                // dateFormat exactly, with no leading or trailing white space, and the result has
                // DateTimeKind.Unspecified.
                if (DateTime.TryParseExact(fixedDate, dateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsedFixed))
                {
                    return parsedFixed;
                }
                return null;
            }
            else
            {
                if (!string.IsNullOrEmpty(relativePeriod))
                {
                    var today = DateTime.Today;

                    if (relativePeriod.Equals(aeCore.g[415], StringComparison.Ordinal))
                    {
                        return today;
                    }
                    else if (relativePeriod.Equals(aeCore.g[416], StringComparison.Ordinal))
                    {
                        return today.AddDays(-1);
                    }
                    else if (relativePeriod.Equals(aeCore.g[417], StringComparison.Ordinal))
                    {
                        // Start of a Sunday-based week: the most recent Sunday, counting today; a
                        // Wednesday goes back 3 days.
                        var daysToSunday = 0 - (int)today.DayOfWeek;
                        return today.AddDays(daysToSunday);
                    }
                    else if (relativePeriod.Equals(aeCore.g[418], StringComparison.Ordinal))
                    {
                        // Most recent Monday, counting today. On a Sunday, 1 - 0 = 1 is turned
                        // into -6, so Sunday maps to the Monday six days earlier; a Wednesday
                        // gives -2.
                        var daysToMonday = 1 - (int)today.DayOfWeek;
                        if (daysToMonday > 0) { daysToMonday -= 7; }
                        return today.AddDays(daysToMonday);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[419], StringComparison.Ordinal))
                    {
                        // First of the current month, reached by going back Day - 1 days; the 17th
                        // goes back 16 days.
                        var daysToMonthStart = 1 - today.Day;
                        return today.AddDays(daysToMonthStart);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[420], StringComparison.Ordinal))
                    {
                        // First day of the current calendar quarter: 1 January, 1 April, 1 July or
                        // 1 October.
                        var month = today.Month;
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
                    else if (relativePeriod.StartsWith(aeCore.g[421], StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year, 1, 1);
                    }
                    else if (relativePeriod.Equals(aeCore.g[422], StringComparison.Ordinal))
                    {
                        // Sunday one week before the most recent Sunday; on a Wednesday that is 0
                        // - 3 - 7 = -10 days.
                        int daysToSunday = 0 - (int)today.DayOfWeek;
                        return today.AddDays(daysToSunday - 7);
                    }
                    else if (relativePeriod.Equals(aeCore.g[423], StringComparison.Ordinal))
                    {
                        // Monday one week before the most recent Monday: -6 - 7 = -13 days on a
                        // Sunday, and -2 - 7 = -9 on a Wednesday.
                        var daysToMonday = 1 - (int)today.DayOfWeek;
                        if (daysToMonday > 0) { daysToMonday -= 7; }
                        return today.AddDays(daysToMonday - 7);
                    }
                    else if (relativePeriod.Equals(aeCore.g[424], StringComparison.Ordinal))
                    {
                        // First of the previous month. Moving to day 1 before subtracting a month
                        // keeps the day valid, and in January the result is 1 December of the
                        // previous year.
                        var daysToMonthStart = 1 - today.Day;
                        return today.AddDays(daysToMonthStart).AddMonths(-1);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[425], StringComparison.Ordinal))
                    {
                        // First day of the previous calendar quarter; January to March gives 1
                        // October of the previous year.
                        var month = today.Month;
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
                    else if (relativePeriod.StartsWith(aeCore.g[426], StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year - 1, 1, 1);
                    }
                }
                else if (!string.IsNullOrEmpty(cellValue))
                {
                    // A cell value with '!' is first resolved through Aeq6x6v7g with g[917] and
                    // the token, and the text that comes back must also match dateFormat exactly
                    // or null is returned.
                    if (cellValue.Contains('!'))
                    {
                        if (DateTime.TryParseExact(await Aeq6x6v7g(cellValue, aeCore.g[917], cts), dateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsedReference))
                        {
                            return parsedReference;
                        }
                        return null;
                    }
                    else
                    {
                        if (DateTime.TryParseExact(cellValue, dateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsedValue))
                        {
                            return parsedValue;
                        }
                        return null;
                    }
                }
            }
            // Reached when no source is set or the relative period matched no token.
            return null;
        }
        /// <summary>
        /// Resolves the range end as a DateTime from the same g[918] to g[921] settings and period
        /// rules as AejBwW. Fixed and cell text are parsed exactly against dateFormat. Where AejBwW
        /// would return unchecked text or the g[316] default, this method returns null.
        /// </summary>
        internal async System.Threading.Tasks.Task<DateTime?> Ae7qGXX(string dateFormat, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            var fixedDate = Aex0yKK(aeCore.g[918]);
            var relativePeriod = Aex0yKK(aeCore.g[919]);
            var cellValue = Aex0yKK(aeCore.g[920], dateFormat);
            if (string.IsNullOrEmpty(cellValue)) { cellValue = Aex0yKK(aeCore.g[921], dateFormat); }
            if (!string.IsNullOrEmpty(fixedDate))
            {
                if (DateTime.TryParseExact(fixedDate, dateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsedFixed))
                {
                    return parsedFixed;
                }
                return null;
            }
            else
            {
                if (!string.IsNullOrEmpty(relativePeriod))
                {
                    var today = DateTime.Today;

                    if (relativePeriod.Equals(aeCore.g[415], StringComparison.Ordinal))
                    {
                        return today;
                    }
                    else if (relativePeriod.Equals(aeCore.g[416], StringComparison.Ordinal))
                    {
                        return today.AddDays(-1);
                    }
                    else if (relativePeriod.Equals(aeCore.g[417], StringComparison.Ordinal))
                    {
                        // Same week-end rules as the text version: the upcoming Saturday here and
                        // the upcoming Sunday below, counting today.
                        var daysToSaturday = 6 - (int)today.DayOfWeek;
                        if (daysToSaturday < 0) { daysToSaturday += 7; }
                        return today.AddDays(daysToSaturday);
                    }
                    else if (relativePeriod.Equals(aeCore.g[418], StringComparison.Ordinal))
                    {
                        var daysToSunday = 0 - (int)today.DayOfWeek;
                        if (daysToSunday < 0) { daysToSunday += 7; }
                        return today.AddDays(daysToSunday);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[419], StringComparison.Ordinal))
                    {
                        // Month end via the first of next month minus one day; any day in February
                        // 2023 gives 28 February 2023.
                        var monthStart = new DateTime(today.Year, today.Month, 1);
                        monthStart = monthStart.AddMonths(1);
                        return monthStart.AddDays(-1);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[420], StringComparison.Ordinal))
                    {
                        var month = today.Month;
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
                    else if (relativePeriod.StartsWith(aeCore.g[421], StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year, 12, 31);
                    }
                    else if (relativePeriod.Equals(aeCore.g[422], StringComparison.Ordinal))
                    {
                        // Saturday strictly before today here, and below, the most recent Sunday
                        // counting today.
                        var daysBack = (int)today.DayOfWeek - 0;
                        daysBack++;
                        return today.AddDays(-daysBack);
                    }
                    else if (relativePeriod.Equals(aeCore.g[423], StringComparison.Ordinal))
                    {
                        var daysSinceSunday = (int)today.DayOfWeek - 0;
                        return today.AddDays(-daysSinceSunday);
                    }
                    else if (relativePeriod.Equals(aeCore.g[424], StringComparison.Ordinal))
                    {
                        var currentMonthStart = new DateTime(today.Year, today.Month, 1);
                        return currentMonthStart.AddDays(-1);
                    }
                    else if (relativePeriod.StartsWith(aeCore.g[425], StringComparison.Ordinal))
                    {
                        // End of the previous quarter: May gives 31 March, February gives 31
                        // December of the previous year.
                        var month = today.Month;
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
                    else if (relativePeriod.StartsWith(aeCore.g[426], StringComparison.Ordinal))
                    {
                        return new DateTime(today.Year - 1, 12, 31);
                    }
                }
                else if (!string.IsNullOrEmpty(cellValue))
                {
                    // Same '!' resolution as in the start method, followed by an exact parse
                    // against dateFormat.
                    if (cellValue.Contains('!'))
                    {
                        if (DateTime.TryParseExact(await Aeq6x6v7g(cellValue, aeCore.g[917], cts), dateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsedReference))
                        {
                            return parsedReference;
                        }
                        return null;
                    }
                    else
                    {
                        if (DateTime.TryParseExact(cellValue, dateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsedValue))
                        {
                            return parsedValue;
                        }
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// DateTime? counterpart of Ae3jwqX, deriving the missing bound from the set one with the
        /// same count (g[759]) and unit (g[925]) rules. No digit slicing is needed, yet dateFormat
        /// must still contain the three required parts. A bound is only assigned at the end of its
        /// computation, and any exception, such as a date pushed beyond DateTime's range, is
        /// swallowed with both refs unchanged.
        /// </summary>
        internal void Aeq5xv8w(ref DateTime? startDate, ref DateTime? endDate, string dateFormat)
        {
            try
            {
                if (dateFormat.Contains(aeCore.g[922]) && dateFormat.Contains(aeCore.g[923]) && dateFormat.Contains(aeCore.g[924]))
                {
                    // Runs only when at least one bound is missing; with both set nothing changes,
                    // and with both null no branch below finds a value.
                    if (startDate == null || endDate == null)
                    {
                        var countText = Aex0yKK(aeCore.g[759]);
                        var periodUnit = Aex0yKK(aeCore.g[925]);

                        if (int.TryParse(countText, out var count))
                        {
                            // A set start takes priority. Since this block runs only when a bound
                            // is null, the end is null here and gets filled in. Unit checks on
                            // this side are ordinal and case-sensitive.
                            if (startDate is DateTime)
                            {

                                if (periodUnit == aeCore.g[926])
                                {
                                    endDate = startDate.Value.AddDays(count - 1);
                                }
                                else if (periodUnit == aeCore.g[927])
                                {
                                    endDate = startDate.Value.AddDays(count * 7 - 1);
                                }
                                else if (periodUnit == aeCore.g[928])
                                {
                                    endDate = startDate.Value.AddMonths(count).AddDays(-1);
                                }
                                else if (periodUnit == aeCore.g[929])
                                {
                                    // Same quarter stepping as the text version: a start in March
                                    // 2024 (quarter 1) with count 3 steps twice to quarter 3,
                                    // ending on 30 September 2024.
                                    var endYear = startDate.Value.Year;
                                    var startMonth = startDate.Value.Month;
                                    var quarter = 0;
                                    if (startMonth < 4) { quarter = 1; }
                                    else if (startMonth < 7) { quarter = 2; }
                                    else if (startMonth < 10) { quarter = 3; }
                                    else { quarter = 4; }
                                    for (int i = 2; i <= count; i++)
                                    {
                                        quarter++;
                                        if (quarter > 4)
                                        {
                                            quarter = 1;
                                            endYear++;
                                        }
                                    }
                                    if (quarter == 1)
                                    {
                                        endDate = new DateTime(endYear, 3, 31);
                                    }
                                    else if (quarter == 2)
                                    {
                                        endDate = new DateTime(endYear, 6, 30);
                                    }
                                    else if (quarter == 3)
                                    {
                                        endDate = new DateTime(endYear, 9, 30);
                                    }
                                    else
                                    {
                                        endDate = new DateTime(endYear, 12, 31);
                                    }
                                }
                                else if (periodUnit == aeCore.g[930])
                                {
                                    endDate = startDate.Value.AddYears(count).AddDays(-1);
                                }
                            }
                            else
                            {
                                // The start is null here, so it is derived from the end when the
                                // end has a value; these unit checks ignore case.
                                if(endDate is DateTime)
                                {
                                    if (periodUnit.Equals(aeCore.g[926], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        startDate = endDate.Value.AddDays(-(count - 1));
                                    }
                                    else if (periodUnit.Equals(aeCore.g[927], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        startDate = endDate.Value.AddDays(-(count * 7) + 1);
                                    }
                                    else if (periodUnit.Equals(aeCore.g[928], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Day-after-then-months rule: an end of 31 March 2024 with
                                        // count 3 becomes 1 April, then 1 January 2024.
                                        startDate = endDate.Value.AddDays(1).AddMonths(-count);
                                    }
                                    else if (periodUnit.Equals(aeCore.g[929], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Quarters back: an end of 10 August 2024 (quarter 3) with
                                        // count 4 steps back three times, wrapping after quarter
                                        // 1, to quarter 4 of 2023. The start is therefore 1
                                        // October 2023.
                                        var startYear = endDate.Value.Year;
                                        var endMonth = endDate.Value.Month;
                                        var quarter = 0;
                                        if (endMonth < 4) { quarter = 1; }
                                        else if (endMonth < 7) { quarter = 2; }
                                        else if (endMonth < 10) { quarter = 3; }
                                        else { quarter = 4; }
                                        for (int i = 2; i <= count; i++)
                                        {
                                            quarter--;
                                            if (quarter < 1)
                                            {
                                                quarter = 4;
                                                startYear--;
                                            }
                                        }
                                        if (quarter == 1)
                                        {
                                            startDate = new DateTime(startYear, 1, 1);
                                        }
                                        else if (quarter == 2)
                                        {
                                            startDate = new DateTime(startYear, 4, 1);
                                        }
                                        else if (quarter == 3)
                                        {
                                            startDate = new DateTime(startYear, 7, 1);
                                        }
                                        else
                                        {
                                            startDate = new DateTime(startYear, 10, 1);
                                        }
                                    }
                                    else if (periodUnit.Equals(aeCore.g[930], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Years back: an end of 28 February 2025 with count 1
                                        // gives 1 March 2025 minus a year, which is 1 March 2024.
                                        startDate = endDate.Value.AddDays(1).AddYears(-count);
                                    }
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
