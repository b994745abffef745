/*
 * Works out the start and end dates of a reporting period, and fills in a missing bound from a
 * count and a unit. Ae9qB7jX reads a saved date, a period type and a date value through Aex5w1b7y
 * under raldaDex.g[922] to g[925]. AeJ8zqj and Ae4jY6gx read the same three values under g[927] to
 * g[930]. All three follow the same precedence: a saved date first, then a period type, then a
 * date value, and a value containing '!' is resolved through Ae3qKQW. AeJ4gJJ works on strings and
 * Ae2qK0q9y on DateTime? values, and both take whichever bound is set and derive the other by
 * stepping a count of days, weeks, months, quarters or years.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the period end as a string in dateFormat. A non-empty saved date is returned as
        /// it is, with no parsing or reformatting. Otherwise a non-empty period type picks an end
        /// computed from DateTime.Today, and the date value is used only when the period type is
        /// empty. Cancellation is checked once, on entry, and gives null there; after that the
        /// token source is only passed on to Ae3qKQW.
        /// </summary>
        internal async Task<string> Ae4jY6gx(string dateFormat, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string savedDate = Aex5w1b7y(raldaDex.g[927]);
            string periodType = Aex5w1b7y(raldaDex.g[928]);
            // The date value is looked up with dateFormat under one key, and under a second key
            // only if the first gives null or empty. It is read before the precedence checks, so
            // it is fetched even when a saved date or period type wins.
            string dateValue = Aex5w1b7y(raldaDex.g[929], dateFormat);
            if (string.IsNullOrEmpty(dateValue))
            {
                dateValue = Aex5w1b7y(raldaDex.g[930], dateFormat);
            }

            if (!string.IsNullOrEmpty(savedDate))
            {
                return savedDate;
            }

            if (!string.IsNullOrEmpty(periodType))
            {
                // Today is read once, so every branch works from the same local date with no time
                // part.
                DateTime today = DateTime.Today;

                // The week and day types are matched with Equals. The month, quarter and year
                // types further down use StartsWith, so any longer period type with the same
                // prefix also takes that branch.
                if (periodType.Equals(raldaDex.g[418], StringComparison.Ordinal)) // Today
                {
                    return today.ToString(dateFormat);
                }
                else if (periodType.Equals(raldaDex.g[419], StringComparison.Ordinal)) // Yesterday
                {
                    return today.AddDays(-1).ToString(dateFormat);
                }
                else if (periodType.Equals(raldaDex.g[420], StringComparison.Ordinal)) // This week - Sunday
                {
                    // (int)DayOfWeek runs from Sunday 0 to Saturday 6, so 6 minus it is the number
                    // of days up to Saturday and never negative. Wednesday (3) gives 3, and
                    // Saturday gives 0, which returns today.
                    int offset = (6 - (int)today.DayOfWeek);
                    if (offset < 0)
                    {
                        offset += 7;
                    }

                    return today.AddDays(offset).ToString(dateFormat);
                }
                else if (periodType.Equals(raldaDex.g[421], StringComparison.Ordinal)) // This week - Monday
                {
                    // A negative offset gains 7, giving 7 minus the weekday, which is the number
                    // of days to the coming Sunday. Wednesday (3) gives −3 + 7 = 4, and Sunday
                    // keeps 0 and returns today.
                    int offset = (0 - (int)today.DayOfWeek);
                    if (offset < 0)
                    {
                        offset += 7;
                    }

                    return today.AddDays(offset).ToString(dateFormat);
                }
                else if (periodType.StartsWith(raldaDex.g[422], StringComparison.Ordinal)) //This Month
                {
                    // Going to the first of the month, forward one month and then back one day
                    // lands on the last day of the current month, whatever its length, including
                    // leap-year Februaries.
                    DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
                    firstOfMonth = firstOfMonth.AddMonths(1);
                    return firstOfMonth.AddDays(-1).ToString(dateFormat);
                }
                else if (periodType.StartsWith(raldaDex.g[423], StringComparison.Ordinal)) // This quarter
                {
                    // Months 1–3, 4–6, 7–9 and 10–12 map to the last day of their calendar
                    // quarter. These end days are fixed because no quarter ends in February.
                    int month = today.Month;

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
                else if (periodType.StartsWith(raldaDex.g[424], StringComparison.Ordinal)) // This Year
                {
                    return new DateTime(today.Year, 12, 31).ToString(dateFormat);
                }
                else if (periodType.Equals(raldaDex.g[425], StringComparison.Ordinal)) // Last week - Sunday
                {
                    // Stepping back the weekday plus one lands on the Saturday before the current
                    // Sunday-based week. Wednesday (3) goes back 4 days, and Sunday (0) goes back
                    // 1.
                    int offset = (int)today.DayOfWeek - 0;
                    offset += 1;
                    return today.AddDays(-offset).ToString(dateFormat);
                }
                else if (periodType.Equals(raldaDex.g[426], StringComparison.Ordinal)) // Last week - Monday
                {
                    // Steps back dow days to the most recent Sunday, or 7 days on a Sunday. For
                    // example, Wednesday (3) goes 3 days back.
                    int offset = (int)today.DayOfWeek - 0;
                    if (offset == 0)
                    {
                        offset = 7;
                    }

                    return today.AddDays(-offset).ToString(dateFormat);
                }
                else if (periodType.Equals(raldaDex.g[427], StringComparison.Ordinal)) // Last Month
                {
                    // The day before the first of this month is the last day of the previous
                    // month. In January this crosses into December of the previous year.
                    DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
                    return firstOfMonth.AddDays(-1).ToString(dateFormat);
                }
                else if (periodType.StartsWith(raldaDex.g[428], StringComparison.Ordinal)) // Last quarter
                {
                    // January to March roll back to the end of the previous year's last quarter,
                    // hence Year − 1. Later months give the end of the preceding quarter in the
                    // same year.
                    int month = today.Month;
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
                else if (periodType.StartsWith(raldaDex.g[429], StringComparison.Ordinal)) //Last Year
                {
                    return new DateTime(today.Year - 1, 12, 31).ToString(dateFormat);
                }
            }
            else if (!string.IsNullOrEmpty(dateValue))
            {
                // A value containing '!' is passed to Ae3qKQW with raldaDex.g[926] and the token
                // source, and whatever string comes back, null included, is returned unchanged.
                // Any other value is returned without being checked against dateFormat.
                if (dateValue.Contains('!')) // Worksheet param
                {
                    return (await Ae3qKQW(dateValue, raldaDex.g[926], cts));
                }
                else
                {
                    return dateValue;
                }
            }

            // Reached when the period type matches no branch, or when the period type and the date
            // value are both empty.
            return raldaDex.g[319];
        }

        /// <summary>
        /// Fills in one missing bound of a string date range from a count read under
        /// raldaDex.g[765] and a unit read under g[934]. Each date is sliced at the first 'y', 'M'
        /// and 'd' in dateFormat: four characters for the year, and two each for the month and day.
        /// So the format needs fixed-width parts. A non-empty start always wins, and the end is
        /// then recomputed even if it was already set. Ranges are inclusive.
        /// </summary>
        internal void AeJ4gJJ(ref string startDate, ref string endDate, string dateFormat)
        {
            // Any failure lands in the empty catch. Examples are a pattern letter absent from
            // dateFormat (IndexOf gives −1 and AsSpan throws), a slice that fails to parse and
            // leaves a zero that DateTime rejects, or a step beyond DateTime's range. Each branch
            // assigns only in its last statement, so the ref values keep what was passed in.
            try
            {
                // Work only goes ahead when dateFormat contains all three strings raldaDex.g[931],
                // g[932] and g[933].
                if (dateFormat.Contains(raldaDex.g[931]) && dateFormat.Contains(raldaDex.g[932]) && dateFormat.Contains(raldaDex.g[933]))
                {
                    // Each non-empty bound must be exactly as long as dateFormat, which keeps the
                    // slice positions taken from the format aligned with the text. An empty bound
                    // passes because it is the one to be filled.
                    if (startDate.Length == 0 || dateFormat.Length == startDate.Length)
                    {
                        if (endDate.Length == 0 || dateFormat.Length == endDate.Length)
                        {
                            string countText = Aex5w1b7y(raldaDex.g[765]);
                            string periodUnit = Aex5w1b7y(raldaDex.g[934]);

                            int year = 0;
                            int month = 0;
                            int day = 0;

                            int yearIndex = dateFormat.IndexOf('y');
                            int monthIndex = dateFormat.IndexOf('M');
                            int dayIndex = dateFormat.IndexOf('d');

                            // A count that is not an integer leaves both bounds as they are. A
                            // count of zero or less is accepted, and for every unit except
                            // quarters it puts the end before the start.
                            if (int.TryParse(countText, out int periodCount))
                            {
                                if (!string.IsNullOrEmpty(startDate))
                                {
                                    int.TryParse(startDate.AsSpan(yearIndex, 4), out year);
                                    int.TryParse(startDate.AsSpan(monthIndex, 2), out month);
                                    int.TryParse(startDate.AsSpan(dayIndex, 2), out day);

                                    DateTime fromStart = new DateTime(year, month, day);

                                    // This branch compares the unit with == (ordinal and
                                    // case-sensitive), while the end branch below ignores case. A
                                    // unit matching none of the strings assigns nothing.
                                    if (periodUnit == raldaDex.g[935]) // days
                                    {
                                        // Days are counted inclusively: a start on the 10th with a
                                        // count of 5 ends on the 10th + 4 = 14th, and a count of 1
                                        // gives an end equal to the start.
                                        endDate = fromStart.AddDays(periodCount - 1).ToString(dateFormat);
                                    }
                                    else if (periodUnit == raldaDex.g[936]) // weeks
                                    {
                                        // Weeks become count × 7 − 1 days, so two weeks from a
                                        // Monday end on the Sunday thirteen days later.
                                        endDate = fromStart.AddDays(periodCount * 7 - 1).ToString(dateFormat);
                                    }
                                    else if (periodUnit == raldaDex.g[937]) // months
                                    {
                                        // Steps whole months and then goes back one day: a start
                                        // on the 15th with a count of 1 ends on the 14th of the
                                        // next month. AddMonths clamps to the last day of a
                                        // shorter month first, so a start on the 31st going into a
                                        // 30-day month ends on the 29th.
                                        endDate = fromStart.AddMonths(periodCount).AddDays(-1).ToString(dateFormat);
                                    }
                                    else if (periodUnit == raldaDex.g[938]) // quarters
                                    {
                                        // The start day is ignored here. The start month sets
                                        // quarter 1–4, the loop moves forward once for each period
                                        // after the first, and quarter 4 wraps to quarter 1 of the
                                        // next year. The end is the last day of the quarter
                                        // reached. A start in May (quarter 2) with a count of 3
                                        // moves twice to quarter 4. A count of 1 or less skips the
                                        // loop.
                                        int quarterYear = fromStart.Year;
                                        int startMonth = fromStart.Month;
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

                                        for (int i = 2; i <= periodCount; i++)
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
                                            endDate = new DateTime(quarterYear, 3, 31).ToString(dateFormat);
                                        }
                                        else if (quarter == 2)
                                        {
                                            endDate = new DateTime(quarterYear, 6, 30).ToString(dateFormat);
                                        }
                                        else if (quarter == 3)
                                        {
                                            endDate = new DateTime(quarterYear, 9, 30).ToString(dateFormat);
                                        }
                                        else
                                        {
                                            endDate = new DateTime(quarterYear, 12, 31).ToString(dateFormat);
                                        }
                                    }
                                    else if (periodUnit == raldaDex.g[939]) // years
                                    {
                                        // Like months: add the years, then go back one day, so a
                                        // start on the 1st of January with a count of 1 ends on
                                        // the 31st of December of the same year.
                                        endDate = fromStart.AddYears(periodCount).AddDays(-1).ToString(dateFormat);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(endDate))
                                {
                                    // Reached only when the start is empty. The end is sliced at
                                    // the same positions found in dateFormat.
                                    int.TryParse(endDate.AsSpan(yearIndex, 4), out year);
                                    int.TryParse(endDate.AsSpan(monthIndex, 2), out month);
                                    int.TryParse(endDate.AsSpan(dayIndex, 2), out day);

                                    DateTime fromEnd = new DateTime(year, month, day);

                                    // Matching here ignores case under the invariant culture. A
                                    // null unit throws on Equals and ends in the catch.
                                    if (periodUnit.Equals(raldaDex.g[935], StringComparison.InvariantCultureIgnoreCase)) // days
                                    {
                                        // The reverse of the day step: an end on the 14th with a
                                        // count of 5 starts on the 14th − 4 = 10th.
                                        startDate = fromEnd.AddDays(-(periodCount - 1)).ToString(dateFormat);
                                    }
                                    else if (periodUnit.Equals(raldaDex.g[936], StringComparison.InvariantCultureIgnoreCase)) // weeks
                                    {
                                        // Goes back count × 7 − 1 days: two weeks ending on a
                                        // Sunday start on the Monday thirteen days earlier.
                                        startDate = fromEnd.AddDays(-(periodCount * 7) + 1).ToString(dateFormat);
                                    }
                                    else if (periodUnit.Equals(raldaDex.g[937], StringComparison.InvariantCultureIgnoreCase)) // months
                                    {
                                        // Moving to the day after the end before subtracting
                                        // months makes this the reverse of the forward step. An
                                        // end on the 14th with a count of 1 becomes the 15th, then
                                        // the 15th of the previous month.
                                        startDate = fromEnd.AddDays(1).AddMonths(-periodCount).ToString(dateFormat);
                                    }
                                    else if (periodUnit.Equals(raldaDex.g[938], StringComparison.InvariantCultureIgnoreCase)) // quarters
                                    {
                                        // The backward version of the quarter walk. The end month
                                        // sets the quarter, each extra period steps back one, and
                                        // quarter 1 wraps to quarter 4 of the previous year. The
                                        // start is the first day of the quarter reached. An end in
                                        // February (quarter 1) with a count of 2 starts on the
                                        // first of October of the previous year.
                                        int quarterYear = fromEnd.Year;
                                        int endMonth = fromEnd.Month;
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

                                        for (int i = 2; i <= periodCount; i++)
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
                                            startDate = new DateTime(quarterYear, 1, 1).ToString(dateFormat);
                                        }
                                        else if (quarter == 2)
                                        {
                                            startDate = new DateTime(quarterYear, 4, 1).ToString(dateFormat);
                                        }
                                        else if (quarter == 3)
                                        {
                                            startDate = new DateTime(quarterYear, 7, 1).ToString(dateFormat);
                                        }
                                        else
                                        {
                                            startDate = new DateTime(quarterYear, 10, 1).ToString(dateFormat);
                                        }
                                    }
                                    else if (periodUnit.Equals(raldaDex.g[939], StringComparison.InvariantCultureIgnoreCase)) // years
                                    {
                                        // The same day-after-then-subtract pattern as for months,
                                        // so an end on the last day of a year with a count of 1
                                        // starts on the first day of that year.
                                        startDate = fromEnd.AddDays(1).AddYears(-periodCount).ToString(dateFormat);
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
        /// Returns the period start as a DateTime?, using the same precedence as the end methods:
        /// saved date, then period type, then date value. Unlike Ae4jY6gx, every string is parsed
        /// exactly against dateFormat under the invariant culture, and one that does not parse
        /// gives null rather than being passed through. Null is also returned on cancellation at
        /// entry, for an unmatched period type, and when all three values are empty.
        /// </summary>
        internal async Task<DateTime?> Ae9qB7jX(string dateFormat, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string savedDate = Aex5w1b7y(raldaDex.g[922]);
            string periodType = Aex5w1b7y(raldaDex.g[923]);
            string dateValue = Aex5w1b7y(raldaDex.g[924], dateFormat);
            if (string.IsNullOrEmpty(dateValue))
            {
                dateValue = Aex5w1b7y(raldaDex.g[925], dateFormat);
            }

            if (!string.IsNullOrEmpty(savedDate))
            {
                // Only a saved date whose text matches dateFormat exactly is used. A mismatch
                // returns null and does not fall back to the period type.
                if (DateTime.TryParseExact(savedDate, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedSaved))
                {
                    return parsedSaved;
                }
                else
                {
                    return null;
                }
            }
            else if (!string.IsNullOrEmpty(periodType))
            {
                DateTime today = DateTime.Today;
                if (periodType.Equals(raldaDex.g[418], StringComparison.Ordinal)) // Today
                {
                    return today;
                }
                else if (periodType.Equals(raldaDex.g[419], StringComparison.Ordinal)) // Yesterday
                {
                    return today.AddDays(-1);
                }
                else if (periodType.Equals(raldaDex.g[420], StringComparison.Ordinal)) // This week - Sunday
                {
                    // Going back by the weekday number reaches the Sunday that opens the current
                    // week, or today on a Sunday. Wednesday (3) goes back 3 days.
                    int offset = (0 - (int)today.DayOfWeek);
                    return today.AddDays(offset);
                }
                else if (periodType.Equals(raldaDex.g[421], StringComparison.Ordinal)) // This week - Monday
                {
                    // 1 − weekday reaches Monday. Only Sunday gives a positive offset (1), which
                    // becomes −6, so a Sunday belongs to the week that began the Monday before.
                    // Wednesday (3) gives −2.
                    int offset = (1 - (int)today.DayOfWeek);
                    if (offset > 0)
                    {
                        offset -= 7;
                    }

                    return today.AddDays(offset);
                }
                else if (periodType.StartsWith(raldaDex.g[422], StringComparison.Ordinal)) //This Month
                {
                    // 1 − Day steps back to the first of the month: on the 17th the offset is −16.
                    int offset = (1 - today.Day);
                    return today.AddDays(offset);
                }
                else if (periodType.StartsWith(raldaDex.g[423], StringComparison.Ordinal)) // This quarter
                {
                    // Months map to the first day of their calendar quarter: January, April, July
                    // or October.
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
                else if (periodType.StartsWith(raldaDex.g[424], StringComparison.Ordinal)) // This Year
                {
                    return new DateTime(today.Year, 1, 1);
                }
                else if (periodType.Equals(raldaDex.g[425], StringComparison.Ordinal)) // Last week - Sunday
                {
                    // The Sunday opening the current week, then 7 days more: Wednesday (3) goes
                    // back 3 + 7 = 10 days.
                    int offset = (0 - (int)today.DayOfWeek);
                    return today.AddDays(offset - 7);
                }
                else if (periodType.Equals(raldaDex.g[426], StringComparison.Ordinal)) // Last week - Monday
                {
                    // The same Monday as this week's, then 7 days earlier. On a Sunday the offset
                    // −6 becomes −13.
                    int offset = (1 - (int)today.DayOfWeek);
                    if (offset > 0)
                    {
                        offset -= 7;
                    }

                    return today.AddDays(offset - 7);
                }
                else if (periodType.Equals(raldaDex.g[427], StringComparison.Ordinal)) // Last month
                {
                    // The first of the current month, then one month back, gives the first of the
                    // previous month. In January this moves into the previous year.
                    int offset = (1 - today.Day);
                    return today.AddDays(offset).AddMonths(-1);
                }
                else if (periodType.StartsWith(raldaDex.g[428], StringComparison.Ordinal)) // Last quarter
                {
                    // January to March reach back to the first day of the previous year's last
                    // quarter. Later months give the first day of the preceding quarter.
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
                else if (periodType.StartsWith(raldaDex.g[429], StringComparison.Ordinal)) //Last Year
                {
                    return new DateTime(today.Year - 1, 1, 1);
                }
            }
            else if (!string.IsNullOrEmpty(dateValue))
            {
                if (dateValue.Contains('!')) // Worksheet param
                {
                    // The string from Ae3qKQW must itself match dateFormat exactly. A null or
                    // differently formatted result makes TryParseExact fail, and null is returned.
                    if (DateTime.TryParseExact((await Ae3qKQW(dateValue, raldaDex.g[926], cts)), dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedCell))
                    {
                        return parsedCell;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (DateTime.TryParseExact(dateValue, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedValue))
                {
                    return parsedValue;
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the period end as a DateTime?. It reads the same keys as Ae4jY6gx and computes
        /// each relative period the same way, but returns DateTime values instead of text. Saved
        /// dates, direct date values and results from Ae3qKQW are parsed exactly against dateFormat
        /// under the invariant culture, and any that fail give null.
        /// </summary>
        internal async Task<DateTime?> AeJ8zqj(string dateFormat, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string savedDate = Aex5w1b7y(raldaDex.g[927]);
            string periodType = Aex5w1b7y(raldaDex.g[928]);
            string dateValue = Aex5w1b7y(raldaDex.g[929], dateFormat);
            if (string.IsNullOrEmpty(dateValue))
            {
                dateValue = Aex5w1b7y(raldaDex.g[930], dateFormat);
            }

            if (!string.IsNullOrEmpty(savedDate))
            {
                if (DateTime.TryParseExact(savedDate, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedSaved))
                {
                    return parsedSaved;
                }
                else
                {
                    return null;
                }
            }
            else if (!string.IsNullOrEmpty(periodType))
            {
                DateTime today = DateTime.Today;

                if (periodType.Equals(raldaDex.g[418], StringComparison.Ordinal)) // Today
                {
                    return today;
                }
                else if (periodType.Equals(raldaDex.g[419], StringComparison.Ordinal)) // Yesterday
                {
                    return today.AddDays(-1);
                }
                else if (periodType.Equals(raldaDex.g[420], StringComparison.Ordinal)) // This week - Sunday
                {
                    // The same Saturday offset as in Ae4jY6gx: Saturday gives 0 and Sunday gives
                    // 6.
                    int offset = (6 - (int)today.DayOfWeek);
                    if (offset < 0)
                    {
                        offset += 7;
                    }

                    return today.AddDays(offset);
                }
                else if (periodType.Equals(raldaDex.g[421], StringComparison.Ordinal)) // This week - Monday
                {
                    // Days to the coming Sunday, 7 minus the weekday, or 0 when today is Sunday.
                    int offset = (0 - (int)today.DayOfWeek);

                    if (offset < 0)
                    {
                        offset += 7;
                    }

                    return today.AddDays(offset);
                }
                else if (periodType.StartsWith(raldaDex.g[422], StringComparison.Ordinal)) //This Month
                {
                    // The first of the next month minus one day is the last day of the current
                    // month.
                    DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
                    firstOfMonth = firstOfMonth.AddMonths(1);
                    return firstOfMonth.AddDays(-1);
                }
                else if (periodType.StartsWith(raldaDex.g[423], StringComparison.Ordinal)) // This quarter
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
                else if (periodType.StartsWith(raldaDex.g[424], StringComparison.Ordinal)) // This Year
                {
                    return new DateTime(today.Year, 12, 31);
                }
                else if (periodType.Equals(raldaDex.g[425], StringComparison.Ordinal)) // Last week - Sunday
                {
                    // The Saturday before the current Sunday-based week: Sunday itself goes back 1
                    // day, and Saturday goes back 7.
                    int offset = (int)today.DayOfWeek - 0;
                    offset += 1;
                    return today.AddDays(-offset);
                }
                else if (periodType.Equals(raldaDex.g[426], StringComparison.Ordinal)) // Last week - Monday
                {
                    // On a Monday the offset is 1 and reaches yesterday; a Sunday jumps the full
                    // week back to the previous Sunday.
                    int offset = (int)today.DayOfWeek - 0;
                    if (offset == 0)
                    {
                        offset = 7;
                    }

                    return today.AddDays(-offset);
                }
                else if (periodType.Equals(raldaDex.g[427], StringComparison.Ordinal)) // Last Month
                {
                    DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
                    return firstOfMonth.AddDays(-1); // last day of the month before the 1st of the current month
                }
                else if (periodType.StartsWith(raldaDex.g[428], StringComparison.Ordinal)) // Last quarter
                {
                    // January to March end on the last day of the previous year. Later months end
                    // the preceding quarter of the same year.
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
                else if (periodType.StartsWith(raldaDex.g[429], StringComparison.Ordinal)) //Last Year
                {
                    return new DateTime(today.Year - 1, 12, 31);
                }
            }
            else if (!string.IsNullOrEmpty(dateValue))
            {
                if (dateValue.Contains('!')) // Worksheet param
                {
                    if (DateTime.TryParseExact((await Ae3qKQW(dateValue, raldaDex.g[926], cts)), dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedCell))
                    {
                        return parsedCell;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (DateTime.TryParseExact(dateValue, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedValue))
                {
                    return parsedValue;
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// The DateTime? counterpart of AeJ4gJJ, using the same count, unit and arithmetic to fill
        /// a null end from a start or a null start from an end. dateFormat is used only for the
        /// check on its three parts, since no text is sliced. The method returns early when both
        /// bounds are set, so an existing end is never recomputed, and with both null nothing
        /// changes.
        /// </summary>
        internal void Ae2qK0q9y(
            ref DateTime? startDate,
            ref DateTime? endDate,
            string dateFormat
        )
        {
            // A step past DateTime's minimum or maximum, or a null unit reaching Equals, is
            // swallowed by the empty catch. Each assignment is the last step of its branch, so the
            // refs keep their incoming values.
            try
            {
                if (dateFormat.Contains(raldaDex.g[931]) && dateFormat.Contains(raldaDex.g[932]) && dateFormat.Contains(raldaDex.g[933]))
                {
                    if (startDate != null && endDate != null)
                    {
                        return;
                    }

                    string countText = Aex5w1b7y(raldaDex.g[765]);
                    string periodUnit = Aex5w1b7y(raldaDex.g[934]);

                    // A non-integer count changes nothing. As in the string version, the start
                    // branch compares the unit ordinally and case-sensitively, and the end branch
                    // ignores case.
                    if (int.TryParse(countText, out int periodCount))
                    {
                        if (startDate is DateTime)
                        {
                            if (periodUnit == raldaDex.g[935]) // days
                            {
                                // Inclusive days: a count of 1 makes the end equal to the start.
                                endDate = startDate.Value.AddDays(periodCount - 1);
                            }
                            else if (periodUnit == raldaDex.g[936]) // weeks
                            {
                                endDate = startDate.Value.AddDays(periodCount * 7 - 1);
                            }
                            else if (periodUnit == raldaDex.g[937]) // months
                            {
                                // Add the months, then go back a day. AddMonths clamps to shorter
                                // months before the day is removed.
                                endDate = startDate.Value.AddMonths(periodCount).AddDays(-1);
                            }
                            else if (periodUnit == raldaDex.g[938]) // quarters
                            {
                                // The same quarter walk as in AeJ4gJJ. A start in November with a
                                // count of 2 moves from quarter 4 to quarter 1 of the next year
                                // and ends on the last day of March.
                                int quarterYear = startDate.Value.Year;
                                int startMonth = startDate.Value.Month;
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

                                for (int i = 2; i <= periodCount; i++)
                                {
                                    quarter += 1;
                                    if (quarter > 4)
                                    {
                                        quarter = 1;
                                        quarterYear = quarterYear + 1;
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
                            else if (periodUnit == raldaDex.g[939]) // years
                            {
                                // A count of 1 from the first of a month ends on the last day of
                                // the month before, one year later.
                                endDate = startDate.Value.AddYears(periodCount).AddDays(-1);
                            }
                        }
                        else if (endDate is DateTime)
                        {
                            if (periodUnit.Equals(raldaDex.g[935], StringComparison.InvariantCultureIgnoreCase)) // days
                            {
                                // An end on the 14th with a count of 5 gives a start on the 10th.
                                startDate = endDate.Value.AddDays(-(periodCount - 1));
                            }
                            else if (periodUnit.Equals(raldaDex.g[936], StringComparison.InvariantCultureIgnoreCase)) // weeks
                            {
                                startDate = endDate.Value.AddDays(-(periodCount * 7) + 1);
                            }
                            else if (periodUnit.Equals(raldaDex.g[937], StringComparison.InvariantCultureIgnoreCase)) // months
                            {
                                // Going to the day after the end and then back by the count of
                                // months reverses the forward month step.
                                startDate = endDate.Value.AddDays(1).AddMonths(-periodCount);
                            }
                            else if (periodUnit.Equals(raldaDex.g[938], StringComparison.InvariantCultureIgnoreCase)) // quarters
                            {
                                // Backward walk: an end in May (quarter 2) with a count of 3 steps
                                // back twice to quarter 4 of the previous year, and starts on the
                                // first day of October.
                                int quarterYear = endDate.Value.Year;
                                int endMonth = endDate.Value.Month;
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

                                for (int i = 2; i <= periodCount; i++)
                                {
                                    quarter -= 1;
                                    if (quarter < 1)
                                    {
                                        quarter = 4;
                                        quarterYear = quarterYear - 1;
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
                            else if (periodUnit.Equals(raldaDex.g[939], StringComparison.InvariantCultureIgnoreCase)) // years
                            {
                                // The day after the end, then back by the count of years: an end
                                // on the last day of a year with a count of 2 starts on the first
                                // day of the year before it.
                                startDate = endDate.Value.AddDays(1).AddYears(-periodCount);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
