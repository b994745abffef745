/*
 * Resolves configured date settings into concrete dates, and fills in the missing side of a date
 * range from a count and a unit. Each resolver reads a direct value, a relative option and a
 * reference value through AeX9wYZ under fixed table keys, and uses the first non-empty one in that
 * order. A reference containing '!' is resolved asynchronously by Ae5qKq4z against "Table_0".
 * AeJywV returns text, while AejzZq and AeQbQX return parsed DateTime? values; AeQbQX reads other
 * keys and maps the same option labels mostly to the first day of a period instead of the last.
 * Ae8jgqB and AeQ9k9z1g take a start and an end, one of them given, and derive the other from the
 * count in "Table_6" and the unit in "Table_7". Both swallow every exception, so a failure leaves
 * their arguments unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {
    public partial class AeK2wzv : INotifyPropertyChanged {
        /// <summary>
        /// Resolves a date as text. A non-empty direct value wins, then a relative option, then a
        /// reference value, and "" is returned when none applies. Date results are rendered with
        /// format through DateTime.ToString, so they follow the current culture, whereas AejzZq and
        /// AeQbQX parse with InvariantCulture.
        /// </summary>
        internal async Task<string> AeJywV(string format, CancellationTokenSource cts) {
            // A cancelled source yields null, which is distinct from the "" returned when nothing
            // is configured.
            if (cts.IsCancellationRequested) return null;

            /// <summary>
            /// 判断日付
            /// </summary>
            string directValue = AeX9wYZ("Table_1");
            string relativeOption = AeX9wYZ("Table_2");
            // The reference value is read with format, and "Table_5" is consulted only when
            // "Table_4" gives null or empty.
            string referenceValue = AeX9wYZ("Table_4", format);
            if (string.IsNullOrEmpty(referenceValue)) referenceValue = AeX9wYZ("Table_5", format);
            var today = DateTime.Today; // 本日
            // The direct value is returned as stored, without being checked against format.
            if (!string.IsNullOrEmpty(directValue)) return directValue;
            // When a relative option is set but matches none of the labels below, the chain falls
            // through to the final return of "", and the reference value is not consulted at all.
            if (!string.IsNullOrEmpty(relativeOption)) {
                if (relativeOption.Equals("本日", StringComparison.Ordinal)) return today.ToString(format); // 本日
                else if (relativeOption.Equals("前日", StringComparison.Ordinal)) return today.AddDays(-1).ToString(format); // 前日
                else if (relativeOption.Equals("今週完了日", StringComparison.Ordinal)) { // 今週完了日
                    // DayOfWeek counts Sunday as 0 up to Saturday as 6, so this gives the days
                    // left until Saturday. On a Wednesday (3) it is 3, and on a Sunday it is 6.
                    var daysToEnd = 6 - (int)today.DayOfWeek;
                    if (daysToEnd < 0) daysToEnd += 7;
                    return today.AddDays(daysToEnd).ToString(format);
                }
                else if (relativeOption.Equals("今週開始日", StringComparison.Ordinal)) { // 今週開始日
                    // On a Sunday the offset is 0, which gives today. On a Wednesday it is -3 + 7
                    // = 4, which gives the following Sunday.
                    var daysToStart = 0 - (int)today.DayOfWeek;
                    if (daysToStart < 0) daysToStart += 7;
                    return today.AddDays(daysToStart).ToString(format);
                } else if (relativeOption.StartsWith("当月完了日", StringComparison.Ordinal)) { // 当月完了日
                    // Advancing the first of the month by one month and stepping back one day
                    // gives the month's last day. From 2024-02-10 this goes 2024-02-01, then
                    // 2024-03-01, then 2024-02-29, so leap years are handled.
                    var monthStart = new DateTime(today.Year, today.Month, 1);
                    monthStart = monthStart.AddMonths(1);
                    monthStart = monthStart.AddDays(-1);
                    return monthStart.ToString(format);
                } else if (relativeOption.StartsWith("四半期完了日", StringComparison.Ordinal)) { // 四半期完了日
                    // Quarters are calendar quarters (Jan–Mar, Apr–Jun, Jul–Sep, Oct–Dec), and the
                    // result is the last day of the quarter containing today.
                    var month = today.Month;
                    if (month < 4) { // 1Q
                        var result = new DateTime(today.Year, 3, 31);
                        return result.ToString(format);
                    } else if (month < 7) { // 2Q
                        var result = new DateTime(today.Year, 6, 30);
                        return result.ToString(format);
                    } else if (month < 10) { // 3Q
                        var result = new DateTime(today.Year, 9, 30);
                        return result.ToString(format);
                    } else { // 4Q
                        var result = new DateTime(today.Year, 12, 31);
                        return result.ToString(format);
                    }
                } else if (relativeOption.StartsWith("年度完了日", StringComparison.Ordinal)) { // 年度完了日
                    // The year end used here is the calendar year's December 31.
                    var result = new DateTime(today.Year, 12, 31);
                    return result.ToString(format);
                } else if (relativeOption.Equals("前週開始日", StringComparison.Ordinal)) { // 前週開始日
                    // Subtracting DayOfWeek.Sunday (0) leaves the weekday number, and the extra
                    // day reaches the Saturday before this week's Sunday. On a Wednesday this
                    // steps back 4 days, and on a Sunday 1 day.
                    var daysBack = (int)today.DayOfWeek - (int)DayOfWeek.Sunday;
                    ++daysBack;
                    return today.AddDays(-daysBack).ToString(format);
                } else if (relativeOption.Equals("前週完了日", StringComparison.Ordinal)) { // 前週完了日
                    // This steps back to the most recent Sunday, which is today when today is a
                    // Sunday.
                    var daysBack = (int)today.DayOfWeek - (int)DayOfWeek.Sunday;
                    return today.AddDays(-daysBack).ToString(format);
                } else if (relativeOption.Equals("前月完了日", StringComparison.Ordinal)) { // 前月完了日
                    // The day before the first of this month is the last day of the previous
                    // month, so 2024-03-15 gives 2024-02-29.
                    var monthStart = new DateTime(today.Year, today.Month, 1);
                    return monthStart.AddDays(-1).ToString(format);
                } else if (relativeOption.StartsWith("前四半期完了日", StringComparison.Ordinal)) { // 前四半期完了日
                    // This gives the end of the calendar quarter before today's, so January to
                    // March wraps to December 31 of the previous year.
                    var month = today.Month;
                    if (month<4) { // 1Q
                        var result = new DateTime(today.Year-1, 12, 31);
                        return result.ToString(format);
                    } else if (month < 7) { // 2Q
                        var result = new DateTime(today.Year, 3, 31);
                        return result.ToString(format);
                    } else if (month < 10) { // 3Q
                        var result = new DateTime(today.Year, 6, 30);
                        return result.ToString(format);
                    } else { // 4Q
                        var result = new DateTime(today.Year, 9, 30);
                        return result.ToString(format);
                    }
                } else if (relativeOption.StartsWith("前年度完了日", StringComparison.Ordinal)) { // 前年度完了日
                    var result = new DateTime(today.Year-1, 12, 31);
                    return result.ToString(format);
                }
            } else if (!string.IsNullOrEmpty(referenceValue)) {
                // A '!' marks a reference that needs async resolution by Ae5qKq4z against
                // "Table_0". Its text is returned unchanged and unvalidated, like a plain
                // reference.
                if (referenceValue.Contains('!')) {
                    return await Ae5qKq4z(referenceValue, "Table_0", cts);
                } else {
                    return referenceValue;
                }
            }
            // Reached when no source is set, and also when an unrecognised relative option was
            // set.
            return "";
        }

        /// <summary>
        /// 期間指定加算
        /// </summary>
        /// <param name="startDate">開始日</param>
        /// <param name="endDate">終了日</param>
        internal void Ae8jgqB(ref string startDate, ref string endDate, string format) {
            // Every exception inside is swallowed, including a null format, a null startDate or
            // endDate reaching .Length, or an invalid date. Assignments happen only as the last
            // step of each branch, so a failure leaves both refs as they were.
            try
            {
                // Dates are sliced out of the strings by position, so the method acts only for
                // formats containing a four-digit year, two-digit month and two-digit day token.
                if (format.Contains("yyyy") && format.Contains("MM") && format.Contains("dd")) {
                    // Each side must be empty or exactly as long as format, so the fixed-position
                    // slices below line up. When both are empty this passes, but neither branch
                    // below runs.
                    if ((startDate.Length == 0 || format.Length == startDate.Length) && (endDate.Length == 0 || format.Length == endDate.Length))
                    {
                        var countText = AeX9wYZ("Table_6");
                        var unit = AeX9wYZ("Table_7");
                        int year = 0;
                        int month = 0;
                        int day = 0;
                        // The first 'y', 'M' and 'd' in format give the slice positions; for
                        // "yyyy/MM/dd" they are 0, 5 and 8.
                        int yearIndex = format.IndexOf('y');
                        int monthIndex = format.IndexOf('M');
                        int dayIndex = format.IndexOf('d');
                        // A missing or non-numeric count leaves both dates untouched.
                        if (int.TryParse(countText, out int count))
                        {
                            // A given start always produces an end, overwriting any end already
                            // present; the end is used as the base only when the start is empty.
                            if (startDate != null && startDate.Length > 0)
                            {
                                // A failed TryParse leaves 0, and new DateTime then throws for a
                                // zero year, month or day. The catch turns that into no change.
                                // "2024/01/15" with "yyyy/MM/dd" gives 2024, 1 and 15.
                                int.TryParse(startDate.AsSpan(yearIndex, 4), out year);
                                int.TryParse(startDate.AsSpan(monthIndex, 2), out month);
                                int.TryParse(startDate.AsSpan(dayIndex, 2), out day);
                                DateTime baseDate = new DateTime(year, month, day);
                                // Units are matched with ordinal ==; an unrecognised or null unit
                                // leaves endDate unchanged.
                                if (unit == "指定期間から日後")
                                {
                                    // The count includes the start day: 2024/01/15 with count 10
                                    // gives 2024/01/24.
                                    endDate = baseDate.AddDays(count - 1).ToString(format);
                                } else if (unit == "指定期間から週後")
                                {
                                    // Weeks are also inclusive: 2024/01/15 with count 2 adds 13
                                    // days, giving 2024/01/28.
                                    endDate = baseDate.AddDays(count*7 - 1).ToString(format);
                                } else if (unit == "指定期間から月後")
                                {
                                    // AddMonths clamps to the month's last day before the step
                                    // back, so 2024/01/15 with count 1 gives 2024/02/14, and
                                    // 2024/01/31 gives 2024/02/29 then 2024/02/28.
                                    endDate = baseDate.AddMonths(count).AddDays(-1).ToString(format);
                                } else if (unit == "指定期間から四半期後")
                                {
                                    // The start's calendar quarter is advanced count − 1 times,
                                    // wrapping from quarter 4 to quarter 1 of the next year. The
                                    // end is that quarter's last day, so the period always ends on
                                    // a quarter boundary whatever day it starts.
                                    var quarterYear = baseDate.Year;
                                    var baseMonth = baseDate.Month;
                                    var quarter = 0;
                                    if (baseMonth < 4) quarter = 1;
                                    else if (baseMonth < 7) quarter = 2;
                                    else if (baseMonth < 10) quarter = 3;
                                    else quarter = 4;
                                    // The loop starts at 2, so a count of 1, 0 or below keeps the
                                    // start's own quarter. 2024/11/10 with count 2 moves quarter 4
                                    // to quarter 1 of 2025 and gives 2025/03/31.
                                    for (int i = 2; i <= count; ++i)
                                    {
                                        ++quarter;
                                        if (quarter > 4)
                                        {
                                            quarter = 1;
                                            ++quarterYear;
                                        }
                                    }
                                    if (quarter == 1) endDate = new DateTime(quarterYear, 3, 31).ToString(format);
                                    else if (quarter == 2) endDate = new DateTime(quarterYear, 6, 30).ToString(format);
                                    else if (quarter == 3) endDate = new DateTime(quarterYear, 9, 30).ToString(format);
                                    else  endDate = new DateTime(quarterYear, 12, 31).ToString(format);
                                }
                                else if (unit == "指定期間から年後")
                                {
                                    // Years are inclusive like months: 2024/01/15 with count 1
                                    // gives 2025/01/15, then 2025/01/14.
                                    endDate = baseDate.AddYears(count).AddDays(-1).ToString(format);
                                }
                            } else if (endDate != null && endDate.Length > 0)
                            {
                                // The end is sliced at the same format positions, and the failure
                                // rules are the same as for the start.
                                int.TryParse(endDate.AsSpan(yearIndex, 4), out year);
                                int.TryParse(endDate.AsSpan(monthIndex, 2), out month);
                                int.TryParse(endDate.AsSpan(dayIndex, 2), out day);
                                DateTime baseDate = new DateTime(year, month, day);
                                // This branch compares units with InvariantCultureIgnoreCase, not
                                // ordinal ==, and a null unit throws here; the catch swallows that
                                // and leaves startDate unchanged.
                                if (unit.Equals("指定期間から日後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // This mirrors the inclusive day count: 2024/01/24 with count
                                    // 10 steps back 9 days to 2024/01/15.
                                    startDate = baseDate.AddDays(-(count-1)).ToString(format);
                                }
                                else if (unit.Equals("指定期間から週後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // 2024/01/28 with count 2 steps back 13 days to 2024/01/15,
                                    // which is the forward week case reversed.
                                    startDate = baseDate.AddDays(-(count*7)+1).ToString(format);
                                }else if (unit.Equals("指定期間から月後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Stepping forward a day before subtracting months undoes the
                                    // forward month case: 2024/02/14 gives 2024/02/15, then
                                    // 2024/01/15.
                                    startDate = baseDate.AddDays(1).AddMonths(-count).ToString(format);
                                }else if (unit.Equals("指定期間から四半期後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var quarterYear = baseDate.Year;
                                    var baseMonth = baseDate.Month;
                                    int quarter = 0;
                                    if (baseMonth < 4) quarter = 1;
                                    else if (baseMonth < 7) quarter = 2;
                                    else if (baseMonth < 10) quarter = 3;
                                    else quarter = 4;
                                    // The end's quarter is moved back count − 1 times, wrapping
                                    // from quarter 1 to quarter 4 of the previous year. 2025/02/10
                                    // with count 2 reaches quarter 4 of 2024.
                                    for (int i = 2; i <= count; ++i)
                                    {
                                        --quarter;
                                        if (quarter < 1)
                                        {
                                            quarter = 4;
                                            --quarterYear;
                                        }
                                    }
                                    // The start is the first day of the reached quarter, so the
                                    // example above gives 2024/10/01.
                                    if (quarter == 1) startDate = new DateTime(quarterYear, 1, 1).ToString(format);
                                    else if (quarter == 2) startDate = new DateTime(quarterYear, 4, 1).ToString(format);
                                    else if (quarter == 3) startDate = new DateTime(quarterYear, 7, 1).ToString(format);
                                    else  startDate = new DateTime(quarterYear, 10, 1).ToString(format);
                                }else if (unit.Equals("指定期間から年後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // 2025/01/14 gives 2025/01/15 and then 2024/01/15, which
                                    // undoes the forward year case.
                                    startDate = baseDate.AddDays(1).AddYears(-count).ToString(format);
                                }
                            }
                        }
                    }
                }
            }catch
            {}
        }

        /// <summary>
        /// 判断日付
        /// </summary>
        internal async Task<DateTime?> AeQbQX(string format, CancellationTokenSource cts) {
            // Resolves a date from the "Table_3" to "Table_6" settings and returns a parsed value,
            // or null when cancelled, unset, unmatched or unparsable. For the same labels, its
            // relative options mostly give the first day of a period.
            if (cts.IsCancellationRequested) return null;

            // The reference value falls back from "Table_5" to "Table_6", the key that Ae8jgqB and
            // AeQ9k9z1g read as the count.
            string directValue = AeX9wYZ("Table_3");
            string relativeOption = AeX9wYZ("Table_4");
            string referenceValue = AeX9wYZ("Table_5", format);
            if (string.IsNullOrEmpty(referenceValue)) referenceValue = AeX9wYZ("Table_6", format);
            var today = DateTime.Today;
            if (!string.IsNullOrEmpty(directValue)) {
                // The direct value must match format exactly under InvariantCulture; otherwise
                // null is returned rather than an exception.
                if (DateTime.TryParseExact(directValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var _))
                    return DateTime.ParseExact(directValue, format, CultureInfo.InvariantCulture);
                else return null;
            } else if (!string.IsNullOrEmpty(relativeOption)) {
                if (relativeOption.Equals("本日", StringComparison.Ordinal)) return today;
                else if (relativeOption.Equals("前日", StringComparison.Ordinal)) return today.AddDays(-1);
                else if (relativeOption.Equals("今週完了日", StringComparison.Ordinal)) {
                    // This gives the most recent Sunday, today when today is a Sunday. A Wednesday
                    // gives -3.
                    var daysToEnd = 0 - (int)today.DayOfWeek;
                    return today.AddDays(daysToEnd);
                } else if (relativeOption.Equals("今週開始日", StringComparison.Ordinal)) {
                    // This gives the Monday of the current week. Only Sunday makes the offset
                    // positive (1), and subtracting 7 turns it into -6, so a Sunday maps to the
                    // Monday six days earlier, while a Wednesday gives -2.
                    var daysToStart = 1 - (int)today.DayOfWeek;
                    if (daysToStart > 0) daysToStart -= 7;
                    return today.AddDays(daysToStart);
                } else if (relativeOption.StartsWith("当月完了日", StringComparison.Ordinal)) {
                    // Stepping back Day − 1 days gives the first of the current month, so
                    // 2024-03-15 moves back 14 days to 2024-03-01.
                    var dayOffset = 1 - today.Day;
                    return today.AddDays(dayOffset);
                } else if (relativeOption.StartsWith("四半期完了日", StringComparison.Ordinal)) {
                    var month = today.Month;
                    // Each branch returns the first day of the calendar quarter that contains
                    // today.
                    if (month < 4) return new DateTime(today.Year, 1, 1); // 1Q
                    else if (month < 7) return new DateTime(today.Year, 4, 1); // 2Q
                    else if (month < 10) return new DateTime(today.Year, 7, 1); // 3Q
                    else return new DateTime(today.Year, 10, 1); // 4Q
                } else if (relativeOption.StartsWith("年度完了日", StringComparison.Ordinal)) {
                    return new DateTime(today.Year, 1, 1);
                } else if (relativeOption.Equals("前週開始日", StringComparison.Ordinal)) {
                    // This is the most recent Sunday minus a further 7 days, so a Wednesday steps
                    // back 10 days.
                    var daysToStart = 0 - (int)today.DayOfWeek;
                    return today.AddDays(daysToStart - 7);
                } else if (relativeOption.Equals("前週完了日", StringComparison.Ordinal)) {
                    // This reuses the Monday rule above and then steps back a further week, which
                    // gives the previous week's Monday.
                    var daysToStart = 1 - (int)today.DayOfWeek;
                    if (daysToStart > 0) daysToStart -= 7;
                    return today.AddDays(daysToStart - 7);
                } else if (relativeOption.Equals("前月完了日", StringComparison.Ordinal)) {
                    // Moving to day 1 before subtracting a month means AddMonths never has to
                    // clamp, so 2024-03-15 gives 2024-02-01.
                    var dayOffset = 1 - today.Day;
                    return today.AddDays(dayOffset).AddMonths(-1);
                } else if (relativeOption.StartsWith("前四半期完了日", StringComparison.Ordinal)) {
                    var month = today.Month;
                    // This gives the first day of the quarter before today's, wrapping January to
                    // March to October 1 of the previous year.
                    if (month < 4) return new DateTime(today.Year-1, 10, 1); // 1Q
                    else if (month < 7) return new DateTime(today.Year, 1, 1); // 2Q
                    else if (month < 10) return new DateTime(today.Year, 4, 1); // 3Q
                    else return new DateTime(today.Year, 7, 1); // 4Q
                } else if (relativeOption.StartsWith("前年度完了日", StringComparison.Ordinal)) {
                    return new DateTime(today.Year - 1, 1, 1);
                }
            } else if (!string.IsNullOrEmpty(referenceValue)) {
                if (referenceValue.Contains('!')) {
                    // The resolved text is parsed with the same exact format, and a resolved value
                    // that does not parse yields null.
                    if (DateTime.TryParseExact(await Ae5qKq4z(referenceValue, "Table_0", cts), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
                        return parsed;
                    else return null;
                } else {
                    if (DateTime.TryParseExact(referenceValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var _))
                        return DateTime.ParseExact(referenceValue, format, CultureInfo.InvariantCulture);
                    else return null;
                }
            }
            // Reached when nothing is set, and also when an unrecognised relative option was set.
            return null;
        }

        /// <summary>
        /// 判断日付
        /// </summary>
        internal async Task<DateTime?> AejzZq(string format, CancellationTokenSource cts) {
            // Reads the same keys and applies the same relative-option arithmetic as AeJywV, but
            // returns DateTime? values instead of text. Direct and reference values are parsed
            // exactly under InvariantCulture, and null stands for cancelled, unset, unmatched or
            // unparsable.
            if (cts.IsCancellationRequested) return null;

            string directValue = AeX9wYZ("Table_1");
            string relativeOption = AeX9wYZ("Table_2");
            string referenceValue = AeX9wYZ("Table_4", format);
            if (string.IsNullOrEmpty(referenceValue)) referenceValue = AeX9wYZ("Table_5", format);
            var today = DateTime.Today;
            if (!string.IsNullOrEmpty(directValue)) {
                // Unlike AeJywV, a direct value that does not match format gives null instead of
                // being passed through.
                if (DateTime.TryParseExact(directValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var _))
                    return DateTime.ParseExact(directValue, format, CultureInfo.InvariantCulture);
                else return null;
            } else if (!string.IsNullOrEmpty(relativeOption)) {
                if (relativeOption.Equals("本日", StringComparison.Ordinal)) return today;
                else if (relativeOption.Equals("前日", StringComparison.Ordinal)) return today.AddDays(-1);
                else if (relativeOption.Equals("今週完了日", StringComparison.Ordinal)) {
                    // Days until Saturday, from 0 to 6, as in AeJywV.
                    var daysToEnd = 6 - (int)today.DayOfWeek;
                    if (daysToEnd < 0) daysToEnd += 7;
                    return today.AddDays(daysToEnd);
                } else if (relativeOption.Equals("今週開始日", StringComparison.Ordinal)) {
                    // This gives today on a Sunday and the following Sunday on any other day, as
                    // in AeJywV.
                    var daysToStart = 0 - (int)today.DayOfWeek;
                    if (daysToStart < 0) daysToStart += 7;
                    return today.AddDays(daysToStart);
                } else if (relativeOption.StartsWith("当月完了日", StringComparison.Ordinal)) {
                    // Last day of the current month, via the first of the next month minus one
                    // day.
                    var monthStart = new DateTime(today.Year, today.Month, 1);
                    monthStart = monthStart.AddMonths(1);
                    return monthStart.AddDays(-1);
                } else if (relativeOption.StartsWith("四半期完了日", StringComparison.Ordinal)) {
                    var month = today.Month;
                    if (month < 4) return new DateTime(today.Year, 3, 31); // 1Q
                    else if (month < 7) return new DateTime(today.Year, 6, 30); // 2Q
                    else if (month < 10) return new DateTime(today.Year, 9, 30); // 3Q
                    else return new DateTime(today.Year, 12, 31); // 4Q
                } else if (relativeOption.StartsWith("年度完了日", StringComparison.Ordinal)) {
                    return new DateTime(today.Year, 12, 31);
                } else if (relativeOption.Equals("前週開始日", StringComparison.Ordinal)) {
                    // The Saturday before this week's Sunday, 4 days back on a Wednesday.
                    var daysBack = (int)today.DayOfWeek - (int)DayOfWeek.Sunday;
                    ++daysBack;
                    return today.AddDays(-daysBack);
                } else if (relativeOption.Equals("前週完了日", StringComparison.Ordinal)) {
                    // The most recent Sunday, which is today on a Sunday.
                    var daysBack = (int)today.DayOfWeek - (int)DayOfWeek.Sunday;
                    return today.AddDays(-daysBack);
                } else if (relativeOption.Equals("前月完了日", StringComparison.Ordinal)) {
                    // The last day of the previous month.
                    var monthStart = new DateTime(today.Year, today.Month, 1);
                    return monthStart.AddDays(-1);
                } else if (relativeOption.StartsWith("前四半期完了日", StringComparison.Ordinal)) { // 前四半期完了日
                    var month = today.Month;
                    if (month<4) { // 1Q
                        var result = new DateTime(today.Year-1, 12, 31);
                        return result;
                    } else if (month < 7) { // 2Q
                        var result = new DateTime(today.Year, 3, 31);
                        return result;
                    } else if (month < 10) { // 3Q
                        var result = new DateTime(today.Year, 6, 30);
                        return result;
                    } else { // 4Q
                        var result = new DateTime(today.Year, 9, 30);
                        return result;
                    }
                } else if (relativeOption.StartsWith("前年度完了日", StringComparison.Ordinal)) { // 前年度完了日
                    var result = new DateTime(today.Year-1, 12, 31);
                    return result;
                }
            } else if (!string.IsNullOrEmpty(referenceValue)) {
                // A '!' reference is resolved by Ae5qKq4z against "Table_0", and its result must
                // parse with format.
                if (referenceValue.Contains('!')) {
                    if (DateTime.TryParseExact(await Ae5qKq4z(referenceValue, "Table_0", cts), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
                        return parsed;
                    else return null;
                } else {
                    if (DateTime.TryParseExact(referenceValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var _))
                        return DateTime.ParseExact(referenceValue, format, CultureInfo.InvariantCulture);
                    else return null;
                }
            }
            // An unrecognised relative option also ends here, so it gives null without trying the
            // reference value.
            return null;
        }

        /// <summary>
        /// 期間指定加算
        /// </summary>
        /// <param name="startDate">開始日</param>
        /// <param name="endDate">終了日</param>
        internal void AeQ9k9z1g(ref DateTime? startDate, ref DateTime? endDate, string format)
        {
            // This is the DateTime? counterpart of Ae8jgqB, with the same unit arithmetic and
            // worked results. Any exception, such as a null format, a null unit in the backward
            // branch or an out-of-range date, is swallowed and leaves both refs as they were.
            try
            {
                // Nothing is computed unless format contains "yyyy", "MM" and "dd", even though
                // the dates are already values.
                if (format.Contains("yyyy") && format.Contains("MM") && format.Contains("dd"))
                {
                    // Nothing is derived when both dates are already set. When both are null,
                    // neither branch below runs either.
                    if (startDate == null || endDate == null) {
                        var countText = AeX9wYZ("Table_6");
                        var unit = AeX9wYZ("Table_7");
                        // A non-numeric count in "Table_6" leaves both values null or unchanged.
                        if (int.TryParse(countText, out int count))
                        {
                            // A start with a value always yields an end. The end is the base only
                            // when the start is null.
                            if (startDate is DateTime)
                            {
                                if (unit == "指定期間から日後")
                                {
                                    // The start day counts as day 1, so a count of 10 gives an end
                                    // 9 days later.
                                    endDate = startDate.Value.AddDays(count - 1);
                                } else if (unit == "指定期間から週後")
                                {
                                    endDate = startDate.Value.AddDays(count*7 - 1);
                                } else if (unit == "指定期間から月後")
                                {
                                    // AddMonths clamps before the step back, so January 31 with
                                    // count 1 ends on the last day of February minus one.
                                    endDate = startDate.Value.AddMonths(count).AddDays(-1);
                                } else if (unit == "指定期間から四半期後")
                                {
                                    var quarterYear = startDate.Value.Year;
                                    var baseMonth = startDate.Value.Month;
                                    var quarter = 0;
                                    if (baseMonth < 4) quarter = 1;
                                    else if (baseMonth < 7) quarter = 2;
                                    else if (baseMonth < 10) quarter = 3;
                                    else quarter = 4;
                                    // The loop starts at 2, so a count of 1 or less keeps the
                                    // start's own quarter. Each step past quarter 4 wraps to
                                    // quarter 1 of the next year.
                                    for (int i = 2; i <= count; ++i)
                                    {
                                        ++quarter;
                                        if (quarter > 4)
                                        {
                                            quarter = 1;
                                            ++quarterYear;
                                        }
                                    }
                                    if (quarter == 1) endDate = new DateTime(quarterYear, 3, 31);
                                    else if (quarter == 2) endDate = new DateTime(quarterYear, 6, 30);
                                    else if (quarter == 3) endDate = new DateTime(quarterYear, 9, 30);
                                    else  endDate = new DateTime(quarterYear, 12, 31);
                                }
                                else if (unit == "指定期間から年後")
                                {
                                    // One year later minus a day, so 2024-01-15 with count 1 gives
                                    // 2025-01-14.
                                    endDate = startDate.Value.AddYears(count).AddDays(-1);
                                }
                            } else if (endDate is DateTime)
                            {
                                // Case-insensitive invariant comparison is used here. A null unit
                                // throws here and is caught, leaving startDate null.
                                if (unit.Equals("指定期間から日後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    startDate = endDate.Value.AddDays(-(count-1));
                                }
                                else if (unit.Equals("指定期間から週後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Seven days per count, inclusive of the end day: count 2
                                    // steps back 13 days.
                                    startDate = endDate.Value.AddDays(-(count*7)+1);
                                }else if (unit.Equals("指定期間から月後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Adding a day first makes this the inverse of the forward
                                    // month case: 2024-02-14 with count 1 gives 2024-01-15.
                                    startDate = endDate.Value.AddDays(1).AddMonths(-count);
                                }else if (unit.Equals("指定期間から四半期後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    var quarterYear = endDate.Value.Year;
                                    var baseMonth = endDate.Value.Month;
                                    int quarter = 0;
                                    if (baseMonth < 4) quarter = 1;
                                    else if (baseMonth < 7) quarter = 2;
                                    else if (baseMonth < 10) quarter = 3;
                                    else quarter = 4;
                                    // Each step back past quarter 1 wraps to quarter 4 of the
                                    // previous year. The start becomes the first day of the
                                    // quarter reached, so 2025-02-10 with count 2 gives
                                    // 2024-10-01.
                                    for (int i = 2; i <= count; ++i)
                                    {
                                        --quarter;
                                        if (quarter < 1)
                                        {
                                            quarter = 4;
                                            --quarterYear;
                                        }
                                    }
                                    if (quarter == 1) startDate = new DateTime(quarterYear, 1, 1);
                                    else if (quarter == 2) startDate = new DateTime(quarterYear, 4, 1);
                                    else if (quarter == 3) startDate = new DateTime(quarterYear, 7, 1);
                                    else  startDate = new DateTime(quarterYear, 10, 1);
                                }else if (unit.Equals("指定期間から年後", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Inverse of the forward year case: 2025-01-14 with count 1
                                    // gives 2024-01-15.
                                    startDate = endDate.Value.AddDays(1).AddYears(-count);
                                }
                            }
                        }
                    }
                }
            }catch
            {}
        }
    }
}
