/*
 * Works out the start and end of a date range from values returned by GetSetting. Each getter
 * tries three sources in a fixed order: a fixed date, a named timeframe computed from
 * DateTime.Today, and a cell value that is resolved through GetReferenceValueAsync when it
 * contains '!'. GetEndDateTextAsync yields formatted text, while GetStartDateAsync and
 * GetEndDateAsync yield parsed DateTime values or null. Start and end share the g[423]–g[434]
 * timeframe entries, so each entry gives a start and an end that bracket one period. The
 * AdjustDateRange overloads work on ends already obtained and fill in a missing end from a length
 * and a unit.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    using static raldaDex;

    public partial class WorkbookPane
    {
        /// <summary>
        /// Returns the end of the range as text instead of a DateTime: a fixed date and a plain
        /// cell value come back unparsed, and each timeframe date is rendered with format. It reads
        /// the same g[954]–g[957] settings as GetEndDateAsync and computes the same timeframe
        /// dates, so the two methods must be changed together to stay in step.
        /// </summary>
        internal async Task<string?> GetEndDateTextAsync(string format, CancellationTokenSource cts)
        {
            // Cancellation is checked only here, before any setting is read; after this point the
            // source is only passed on to GetReferenceValueAsync.
            if (cts.IsCancellationRequested) { return null; }
            string fixedDate = GetSetting(g[954]);
            string timeframe = GetSetting(g[955]);
            // The cell value is read with format, and the setting for g[957] is used only when the
            // one for g[956] is null or empty.
            string cellValue = GetSetting(g[956], format);
            if (string.IsNullOrEmpty(cellValue))
            {
                cellValue = GetSetting(g[957], format);
            }

            // A non-empty fixed date wins even when a timeframe or cell value is also set, and it
            // is returned without being parsed. When no source is set, or the timeframe matches
            // none of the checks below, the result is g[325].
            if (!string.IsNullOrEmpty(fixedDate))
            { return fixedDate; }
            else if (!string.IsNullOrEmpty(timeframe))
            {
                DateTime today = DateTime.Today;
                // The day and week entries need an exact ordinal match, while the month, quarter
                // and year entries use StartsWith, so longer setting text that begins with them
                // matches too. The checks run in order and the first match wins.
                if (timeframe.Equals(g[423], StringComparison.Ordinal))
                { return today.ToString(format); }
                else if (timeframe.Equals(g[424], StringComparison.Ordinal))
                    {
                    DateTime oldResult = today.AddDays(-1);
                    return oldResult.ToString(format);
                }
                else if (timeframe.Equals(g[425], StringComparison.Ordinal))
                    {
                    // Saturday that ends the current Sunday-based week; DayOfWeek counts Sunday as
                    // 0 and Saturday as 6, so on a Wednesday (3) this adds 3 days, and on a
                    // Saturday it adds none.
                    int days = 6 - (int)today.DayOfWeek;
                    if (days < 0) { days += 7; }  
                    DateTime oldResult = today.AddDays(days);
                    return oldResult.ToString(format);
                }                
                else if (timeframe.Equals(g[426], StringComparison.Ordinal))
                    {
                    // Sunday that ends the current Monday-based week: on a Wednesday days is -3,
                    // raised by 7 to 4, and on a Sunday it stays 0, so today is returned.
                    int days = 0 - (int)today.DayOfWeek;
                    if (days < 0) { days += 7; }  
                    DateTime oldResult = today.AddDays(days);
                    return oldResult.ToString(format);
                }
                else if (timeframe.StartsWith(g[427], StringComparison.Ordinal))
                    {
                    // Last day of the current month, found as the first of next month minus one
                    // day, which suits months of any length; in February of a leap year this gives
                    // the 29th.
                    DateTime oldResult = new DateTime(today.Year, today.Month, 1);
                    oldResult = oldResult.AddMonths(1);
                    oldResult = oldResult.AddDays(-1);
                    return oldResult.ToString(format);
                }
                else if (timeframe.StartsWith(g[428], StringComparison.Ordinal))
                    {
                    DateTime oldResult = new DateTime(); 
                    int m = today.Month;
                    // Months 1–3, 4–6, 7–9 and 10–12 map to the last day of that calendar quarter
                    // in the current year; for August this gives 30 September.
                    if (m < 4)
                    {
                        oldResult = new DateTime(today.Year, 3, 31);
                        return oldResult.ToString(format);
                    }
                    else if (m < 7)
                    {
                        oldResult = new DateTime(today.Year, 6, 30);
                        return oldResult.ToString(format);
                    }
                    else if (m < 10)
                    {
                        oldResult = new DateTime(today.Year, 9, 30);
                        return oldResult.ToString(format);
                    }
                    else
                    {
                        oldResult = new DateTime(today.Year, 12, 31);
                        return oldResult.ToString(format);
                    }
                }
                else if (timeframe.StartsWith(g[429], StringComparison.Ordinal))
                {
                    DateTime oldResult = new DateTime(today.Year, 12, 31);
                    return oldResult.ToString(format);
                }
                else if (timeframe.Equals(g[430], StringComparison.Ordinal))
                {
                    // Saturday that ends the previous Sunday-based week: on a Wednesday daysBack
                    // is 3 + 1 = 4, and on a Sunday it is 1, giving yesterday.
                    int daysBack = (int)today.DayOfWeek - 0; daysBack++;
                    DateTime oldResult = today.AddDays(-daysBack);
                    return oldResult.ToString(format);
                }
                else if (timeframe.Equals(g[431], StringComparison.Ordinal))
                    {
                    // This gives the Sunday that closes the previous Monday-based week, the last
                    // Sunday before today. On a Sunday it is 7 days back.
                    int daysBack = (int)today.DayOfWeek - 0;
                    if (daysBack == 0) { daysBack = 7; }
                    DateTime oldResult = today.AddDays(-daysBack);
                    return oldResult.ToString(format);
                }
                else if (timeframe.Equals(g[432], StringComparison.Ordinal))
                    {
                    // Last day of the previous month; subtracting a day from the first also
                    // crosses the year, so in January this gives 31 December of last year.
                    DateTime oldResult = new DateTime(today.Year, today.Month, 1);
                    oldResult = oldResult.AddDays(-1);
                    return oldResult.ToString(format);
                }
                else if (timeframe.StartsWith(g[433], StringComparison.Ordinal))
                    {
                    DateTime oldResult = new DateTime();
                    int mo = today.Month;
                    // Last day of the previous calendar quarter; January to March step back into
                    // the year before, so 15 February gives 31 December of the prior year.
                    if (mo < 4)
                    {
                        oldResult = new DateTime(today.Year - 1, 12, 31);
                        return oldResult.ToString(format);
                    }
                    else if (mo < 7)
                    {
                        oldResult = new DateTime(today.Year, 3, 31);
                        return oldResult.ToString(format);
                    }
                    else if (mo < 10)
                    {
                        oldResult = new DateTime(today.Year, 6, 30);
                        return oldResult.ToString(format);
                    }
                    else
                    {
                        oldResult = new DateTime(today.Year, 9, 30);
                        return oldResult.ToString(format);
                    }
                }
                else if (timeframe.StartsWith(g[434], StringComparison.Ordinal))
                {
                    DateTime oldResult = new DateTime(today.Year - 1, 12, 31);
                    return oldResult.ToString(format);
                }
                else { return g[325]; } // If no timeframe has yet matched
            }
            else if (!string.IsNullOrEmpty(cellValue))
            {
                // Text containing '!' is handed to GetReferenceValueAsync to resolve. Any other text is returned
                // as it stands, without being checked against format.
                if (cellValue.Contains('!')) { return await GetReferenceValueAsync(cellValue, g[953], cts); }
                else { return cellValue; }
            }
            else { return g[325]; }
        }
        /// <summary>
        /// Fills in the missing end of a text range from a length read for g[789] and a unit read
        /// for g[961], writing the result back in format through the ref parameters. Nothing
        /// changes unless format contains all of g[958], g[959] and g[960], each text is empty or
        /// exactly as long as format, and the length parses as an int. When startText is set,
        /// endText is computed from it even if endText was already filled; startText is computed
        /// only when it is empty and endText is not.
        /// </summary>
        internal void AdjustDateRange(ref string startText, ref string endText, string format)
        {
            // Any exception is caught and discarded, such as a date part that fails to parse and
            // leaves 0 for new DateTime, or a pattern letter missing from format so that AsSpan
            // gets -1. Each ref value is assigned only after its new text has been built, so on
            // failure both keep what they had.
            try
            {
                if (format.Contains(g[958]) && format.Contains(g[959]) && format.Contains(g[960]))
                {
                    // An empty text counts as missing; a non-empty one is used only when it has
                    // the same length as format, so the fixed offsets taken from format below line
                    // up with it.
                    if (startText.Length == 0 || format.Length == startText.Length)
                    {
                        if (endText.Length == 0 || format.Length == endText.Length)
                        {
                            string lengthText = GetSetting(g[789]);
                            string unit = GetSetting(g[961]);
                            int YYYY = 0;
                            int MM = 0;
                            int DD = 0;
                            // Each part is read at the first index of its pattern letter, taking
                            // four characters for the year and two each for month and day. For a
                            // format such as dd.MM.yyyy the indices are 6, 3 and 0, so 05.03.2024
                            // gives year 2024, month 3, day 5.
                            int YYYYindex = format.IndexOf('y');
                            int MMindex = format.IndexOf('M');
                            int DDindex = format.IndexOf('d');
                            if (int.TryParse(lengthText, out int key))
                            {
                                if (!string.IsNullOrEmpty(startText))
                                {
                                    int.TryParse(startText.AsSpan(YYYYindex, 4), out YYYY);
                                    int.TryParse(startText.AsSpan(MMindex, 2), out MM);
                                    int.TryParse(startText.AsSpan(DDindex, 2), out DD);
                                    DateTime anchor = new DateTime(YYYY, MM, DD);
                                    // Forward lengths count the anchor as the first day of the
                                    // range: with key 7 in days, 1 March gives 7 March; in weeks
                                    // key 2 adds 13 days; in months 15 January gives 14 February;
                                    // in years 1 March 2024 gives 28 February 2025. The unit is
                                    // compared with == here, so it must match exactly.
                                    if (unit == g[962]) { endText = anchor.AddDays(key - 1).ToString(format); }
                                    else if (unit == g[963]) { endText = anchor.AddDays((key * 7) - 1).ToString(format); }
                                    else if (unit == g[964]) { endText = anchor.AddMonths(key).AddDays(-1).ToString(format); }
                                    else if (unit == g[965])
                                    {
                                        int year = anchor.Year;
                                        int month = anchor.Month;
                                        int quarter = 0;
                                        if (month < 4) { quarter = 1; }
                                        else if (month < 7) { quarter = 2; }
                                        else if (month < 10) { quarter = 3; }
                                        else { quarter = 4; }

                                        // The anchor's own quarter counts as the first, so the
                                        // loop steps forward key − 1 quarters and wraps from 4 to
                                        // 1 with a year increment. May (quarter 2) with key 3 ends
                                        // on 31 December; November with key 2 ends on 31 March of
                                        // the next year. A key of 1 or less gives the end of the
                                        // anchor's quarter.
                                        for (int i = 2; i <= key; i++)
                                        {
                                            quarter += 1;
                                            if (quarter > 4) { quarter = 1; year += 1; }
                                        }
                                        if (quarter == 1) { endText = new DateTime(year, 3, 31).ToString(format); }
                                        else if (quarter == 2) { endText = new DateTime(year, 6, 30).ToString(format); }
                                        else if (quarter == 3) { endText = new DateTime(year, 9, 30).ToString(format); }
                                        else { endText = new DateTime(year, 12, 31).ToString(format); }
                                    }
                                    else if (unit == g[966]) { endText = anchor.AddYears(key).AddDays(-1).ToString(format); }
                                }
                                else if (!string.IsNullOrEmpty(endText))
                                {
                                    // The end text is split at the same offsets as the start text
                                    // above.
                                    int.TryParse(endText.AsSpan(YYYYindex, 4), out YYYY);
                                    int.TryParse(endText.AsSpan(MMindex, 2), out MM);
                                    int.TryParse(endText.AsSpan(DDindex, 2), out DD);
                                    DateTime anchor = new DateTime(YYYY, MM, DD);
                                    // Backward lengths count the end as the last day: key 7 in
                                    // days from 7 March gives 1 March, and key 2 in weeks
                                    // subtracts 13 days. For months and years a day is added
                                    // before subtracting, so 28 February 2023 becomes 1 March and
                                    // then 1 February with key 1, and 31 December 2024 in years
                                    // gives 1 January 2024. Units are compared ignoring case under
                                    // the invariant culture.
                                    if (unit.Equals(g[962], StringComparison.InvariantCultureIgnoreCase)) { startText = anchor.AddDays(-(key - 1)).ToString(format); }
                                    else if (unit.Equals(g[963], StringComparison.InvariantCultureIgnoreCase)) { startText = anchor.AddDays(-(key * 7) + 1).ToString(format); }
                                    else if (unit.Equals(g[964], StringComparison.InvariantCultureIgnoreCase)) { startText = anchor.AddDays(1).AddMonths(-key).ToString(format); }
                                    else if (unit.Equals(g[965], StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        int year = anchor.Year;
                                        int month = anchor.Month;
                                        int quarter = 0;
                                        if (month < 4) { quarter = 1; }
                                        else if (month < 7) { quarter = 2; }
                                        else if (month < 10) { quarter = 3; }
                                        else { quarter = 4; }

                                        // The end's quarter counts as the last, so the loop steps
                                        // back key − 1 quarters and wraps from 1 to 4 with a year
                                        // decrement; the start is that quarter's first day. An end
                                        // in February 2024 with key 2 gives 1 October 2023.
                                        for (int i = 2; i <= key; i++)
                                        {
                                            quarter -= 1;
                                            if (quarter < 1) { quarter = 4; year -= 1; }
                                        }
                                        if (quarter == 1) { startText = new DateTime(year, 1, 1).ToString(format); }
                                        else if (quarter == 2) { startText = new DateTime(year, 4, 1).ToString(format); }
                                        else if (quarter == 3) { startText = new DateTime(year, 7, 1).ToString(format); }
                                        else { startText = new DateTime(year, 10, 1).ToString(format); }
                                    }
                                    else if (unit.Equals(g[966], StringComparison.InvariantCultureIgnoreCase)) { startText = anchor.AddDays(1).AddYears(-key).ToString(format); }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns the start of the range as a DateTime, or null when cancelled, when a fixed date
        /// or cell text does not parse exactly against format under the invariant culture, when the
        /// timeframe matches no entry, or when no source is set. It reads g[949]–g[952] and
        /// otherwise follows the same source order as the end getters.
        /// </summary>
        internal async Task<DateTime?> GetStartDateAsync(string format, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            string fixedDate = GetSetting(g[949]);
            string timeframe = GetSetting(g[950]);
            // As with the end date, the setting for g[952] is used only when the one for g[951] is
            // null or empty, and a non-empty fixed date takes precedence over both other sources.
            string cellValue = GetSetting(g[951], format);
            if (string.IsNullOrEmpty(cellValue))
            {
                cellValue = GetSetting(g[952], format);
            }

            if (!string.IsNullOrEmpty(fixedDate))
            {
                if (DateTime.TryParseExact(fixedDate, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedFixed)) { return parsedFixed; }
                else { return null; }
            }
            else if (!string.IsNullOrEmpty(timeframe))
            {
                DateTime today = DateTime.Today;
                // g[425] gives the Sunday on or before today and g[426] the Monday on or before
                // today, where a Sunday's offset of 1 is pulled back to -6; on a Wednesday these
                // are 3 and 2 days back. g[427] gives the first of the month as today minus (Day −
                // 1) days.
                if (timeframe.Equals(g[423], StringComparison.Ordinal)) { return today; }
                else if (timeframe.Equals(g[424], StringComparison.Ordinal)) { return today.AddDays(-1); }
                else if (timeframe.Equals(g[425], StringComparison.Ordinal)) { int days = 0 - (int)today.DayOfWeek; return today.AddDays(days); }
                else if (timeframe.Equals(g[426], StringComparison.Ordinal)) { int days = 1 - (int)today.DayOfWeek; if (days > 0) { days -= 7; } return today.AddDays(days); }
                else if (timeframe.StartsWith(g[427], StringComparison.Ordinal)) { int days = 1 - today.Day; return today.AddDays(days); }
                else if (timeframe.StartsWith(g[428], StringComparison.Ordinal))
                {
                    // The first day of the current quarter is chosen from the month: January to
                    // March give 1 January, and so on in steps of three months.
                    int m = today.Month;
                    if (m < 4) { return new DateTime(today.Year, 1, 1); }
                    else if (m < 7) { return new DateTime(today.Year, 4, 1); }
                    else if (m < 10) { return new DateTime(today.Year, 7, 1); }
                    else { return new DateTime(today.Year, 10, 1); }
                }
                else if (timeframe.StartsWith(g[429], StringComparison.Ordinal)) { return new DateTime(today.Year, 1, 1); }
                else if (timeframe.Equals(g[430], StringComparison.Ordinal)) { int days = 0 - (int)today.DayOfWeek; return today.AddDays(days - 7); }
                else if (timeframe.Equals(g[431], StringComparison.Ordinal)) { int days = 1 - (int)today.DayOfWeek; if (days > 0) { days -= 7; } return today.AddDays(days - 7); }
                else if (timeframe.Equals(g[432], StringComparison.Ordinal)) { int days = 1 - today.Day; return today.AddDays(days).AddMonths(-1); }
                else if (timeframe.StartsWith(g[433], StringComparison.Ordinal))
                {
                    // First day of the previous quarter, where January to March go back to 1
                    // October of the year before. The previous-week entries above subtract a
                    // further 7 days from this week's Sunday or Monday, and g[432] moves the first
                    // of this month back one month, so 31 March gives 1 February.
                    int m = today.Month;
                    if (m < 4) { return new DateTime(today.Year - 1, 10, 1); }
                    else if (m < 7) { return new DateTime(today.Year, 1, 1); }
                    else if (m < 10) { return new DateTime(today.Year, 4, 1); }
                    else { return new DateTime(today.Year, 7, 1); }
                }
                else if (timeframe.StartsWith(g[434], StringComparison.Ordinal)) { return new DateTime(today.Year - 1, 1, 1); }
                else { return null; } // If no timeframe has yet matched
            }
            else if (!string.IsNullOrEmpty(cellValue))
            {
                // Text containing '!' is first resolved through GetReferenceValueAsync with
                // g[953], and only the text it returns is parsed; other text is parsed as it
                // stands. Either way a parse failure gives null, not an exception.
                if (cellValue.Contains('!'))
                {
                    if (DateTime.TryParseExact(await GetReferenceValueAsync(cellValue, g[953], cts), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedRef)) { return parsedRef; }
                    else { return null; }
                }
                else
                {
                    if (DateTime.TryParseExact(cellValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedValue)) { return parsedValue; }
                    else { return null; }
                }
            }
            else { return null; }
        }
        /// <summary>
        /// Uses the same g[954]–g[957] settings and timeframe dates as GetEndDateTextAsync but
        /// parses the result. A fixed date or cell value that does not exactly match format gives
        /// null here, where the text version returns it unchanged, and an unmatched or missing
        /// source gives null instead of g[325].
        /// </summary>
        internal async Task<DateTime?> GetEndDateAsync(string format, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            string fixedDate = GetSetting(g[954]);
            string timeframe = GetSetting(g[955]);
            string cellValue = GetSetting(g[956], format);
            if (string.IsNullOrEmpty(cellValue))
            {
                cellValue = GetSetting(g[957], format);
            }

            if (!string.IsNullOrEmpty(fixedDate))
            {
                if (DateTime.TryParseExact(fixedDate, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedFixed)) { return parsedFixed; }
                else { return null; }
            }
            else if (!string.IsNullOrEmpty(timeframe))
            {
                DateTime today = DateTime.Today;
                if (timeframe.Equals(g[423], StringComparison.Ordinal)) { return today; }
                else if (timeframe.Equals(g[424], StringComparison.Ordinal)) { return today.AddDays(-1); }
                else if (timeframe.Equals(g[425], StringComparison.Ordinal))
                {
                    // Saturday that ends the current Sunday-based week, pairing with the Sunday
                    // start for g[425]; on a Saturday today itself is returned.
                    int days = 6 - (int)today.DayOfWeek;
                    if (days < 0) { days += 7; }
                    return today.AddDays(days);
                }
                else if (timeframe.Equals(g[426], StringComparison.Ordinal))
                {
                    // Sunday that ends the current Monday-based week; on a Sunday this is today.
                    int days = 0 - (int)today.DayOfWeek;
                    if (days < 0) { days += 7; }
                    return today.AddDays(days);
                }
                else if (timeframe.StartsWith(g[427], StringComparison.Ordinal))
                {
                    // The first of next month minus one day is the last day of the current month,
                    // whatever its length.
                    DateTime monthStart = new DateTime(today.Year, today.Month, 1);
                    monthStart = monthStart.AddMonths(1);
                    return monthStart.AddDays(-1);
                }
                else if (timeframe.StartsWith(g[428], StringComparison.Ordinal))
                {
                    int m = today.Month;
                    if (m < 4) { return new DateTime(today.Year, 3, 31); }
                    else if (m < 7) { return new DateTime(today.Year, 6, 30); }
                    else if (m < 10) { return new DateTime(today.Year, 9, 30); }
                    else { return new DateTime(today.Year, 12, 31); }
                }
                else if (timeframe.StartsWith(g[429], StringComparison.Ordinal)) { return new DateTime(today.Year, 12, 31); }
                else if (timeframe.Equals(g[430], StringComparison.Ordinal))
                {
                    // Saturday that ends the previous Sunday-based week, DayOfWeek plus one days
                    // back, so on a Sunday it is yesterday.
                    int daysBack = (int)today.DayOfWeek - 0; daysBack++;
                    return today.AddDays(-daysBack);
                }
                else if (timeframe.Equals(g[431], StringComparison.Ordinal))
                {
                    // Last Sunday strictly before today, closing the previous Monday-based week;
                    // on a Sunday this steps back a full 7 days.
                    int daysBack = (int)today.DayOfWeek - 0;
                    if (daysBack == 0) { daysBack = 7; }
                    return today.AddDays(-daysBack);
                }
                else if (timeframe.Equals(g[432], StringComparison.Ordinal))
                {
                    // The day before the first of this month is the previous month's last day,
                    // crossing into December of last year in January.
                    DateTime monthStart = new DateTime(today.Year, today.Month, 1);
                    return monthStart.AddDays(-1);
                }
                else if (timeframe.StartsWith(g[433], StringComparison.Ordinal))
                {
                    // Last day of the previous quarter; January to March give 31 December of the
                    // year before.
                    int m = today.Month;
                    if (m < 4) { return new DateTime(today.Year - 1, 12, 31); }
                    else if (m < 7) { return new DateTime(today.Year, 3, 31); }
                    else if (m < 10) { return new DateTime(today.Year, 6, 30); }
                    else { return new DateTime(today.Year, 9, 30); }
                }
                else if (timeframe.StartsWith(g[434], StringComparison.Ordinal)) { return new DateTime(today.Year - 1, 12, 31); }
                else { return null; } // If no timeframe has yet matched
            }
            else if (!string.IsNullOrEmpty(cellValue))
            {
                // Resolution and parsing follow the same rules as in GetStartDateAsync.
                if (cellValue.Contains('!'))
                {
                    if (DateTime.TryParseExact(await GetReferenceValueAsync(cellValue, g[953], cts), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedRef)) { return parsedRef; }
                    else { return null; }
                }
                else
                {
                    if (DateTime.TryParseExact(cellValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedValue)) { return parsedValue; }
                    else { return null; }
                }
            }
            else { return null; }
        }
        /// <summary>
        /// Same calculation as the text overload but on nullable dates, so there is no parsing or
        /// offset handling and format is only used for the g[958]–g[960] check. It acts only when
        /// exactly one end is null: if both are null neither branch runs, and if both are set
        /// nothing changes. A length that is not an int, or a unit that matches none of the
        /// entries, also leaves both dates as they were.
        /// </summary>
        internal void AdjustDateRange(ref DateTime? startDate, ref DateTime? endDate, string format)
        {
            // A result outside DateTime's range, for example from a very large length, makes these
            // calls throw; the exception is discarded and both refs keep their values.
            try
            {
                if (format.Contains(g[958]) && format.Contains(g[959]) && format.Contains(g[960]))
                {
                    if (startDate == null || endDate == null)
                    {
                        string lengthText = GetSetting(g[789]);
                        string unit = GetSetting(g[961]);
                        if (int.TryParse(lengthText, out int key))
                        {
                            if (startDate is DateTime start)
                            {
                                // Forward results count the start as day one: with key 30 in days,
                                // 1 April gives 30 April; months and years add the span and step
                                // back one day.
                                if (unit == g[962]) { endDate = start.AddDays(key - 1); }
                                else if (unit == g[963]) { endDate = start.AddDays((key * 7) - 1); }
                                else if (unit == g[964]) { endDate = start.AddMonths(key).AddDays(-1); }
                                else if (unit == g[965])
                                {
                                    int year = start.Year;
                                    int month = start.Month;
                                    int quarter = 0;
                                    if (month < 4) { quarter = 1; }
                                    else if (month < 7) { quarter = 2; }
                                    else if (month < 10) { quarter = 3; }
                                    else { quarter = 4; }
                                    // The start's quarter counts as the first; key 4 from February
                                    // (quarter 1) steps to quarter 4 and ends on 31 December of
                                    // that year.
                                    for (int i = 2; i <= key; i++)
                                    {
                                        quarter += 1;
                                        if (quarter > 4) { quarter = 1; year += 1; }
                                    }
                                    if (quarter == 1) { endDate = new DateTime(year, 3, 31); }
                                    else if (quarter == 2) { endDate = new DateTime(year, 6, 30); }
                                    else if (quarter == 3) { endDate = new DateTime(year, 9, 30); }
                                    else { endDate = new DateTime(year, 12, 31); }
                                }
                                else if (unit == g[966]) { endDate = start.AddYears(key).AddDays(-1); }
                            }
                            else if (endDate is DateTime end)
                            {
                                // Backward results count the end as the last day. The unit is
                                // matched ignoring case here but exactly in the forward branch, so
                                // a unit that differs only in case takes effect in this direction
                                // only.
                                if (unit.Equals(g[962], StringComparison.InvariantCultureIgnoreCase)) { startDate = end.AddDays(-(key - 1)); }
                                else if (unit.Equals(g[963], StringComparison.InvariantCultureIgnoreCase)) { startDate = end.AddDays(-(key * 7) + 1); }
                                else if (unit.Equals(g[964], StringComparison.InvariantCultureIgnoreCase)) { startDate = end.AddDays(1).AddMonths(-key); }
                                else if (unit.Equals(g[965], StringComparison.InvariantCultureIgnoreCase))
                                {
                                    int year = end.Year;
                                    int month = end.Month;
                                    int quarter = 0;
                                    if (month < 4) { quarter = 1; }
                                    else if (month < 7) { quarter = 2; }
                                    else if (month < 10) { quarter = 3; }
                                    else { quarter = 4; }
                                    // Steps back key − 1 quarters from the end's quarter; an end
                                    // in August (quarter 3) with key 3 reaches quarter 1 and
                                    // starts on 1 January of the same year.
                                    for (int i = 2; i <= key; i++)
                                    {
                                        quarter--;
                                        if (quarter < 1) { quarter = 4; year -= 1; }
                                    }
                                    if (quarter == 1) { startDate = new DateTime(year, 1, 1); }
                                    else if (quarter == 2) { startDate = new DateTime(year, 4, 1); }
                                    else if (quarter == 3) { startDate = new DateTime(year, 7, 1); }
                                    else { startDate = new DateTime(year, 10, 1); }
                                }
                                else if (unit.Equals(g[966], StringComparison.InvariantCultureIgnoreCase)) { startDate = end.AddDays(1).AddYears(-key); }
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }
}
