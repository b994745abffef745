/*
 * Builds the start and end date strings for the connector's date parameters, and can work out one
 * end of a range from the other. GetStartDate and GetEndDate each read three parameters and
 * choose, in this order, a static value, a named relative range computed from today's date, or a
 * literal or cell-referenced date string. Both format their results with the caller's format
 * string. AdjustDateRange takes those two strings by reference and fills in a missing end from an
 * adjustment count and period. ResolveCellReference reads a single cell of the active workbook
 * through Excel-DNA and COM interop and returns its text.
 */
using System;
using System.Windows.Forms;

using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia.cyraRa
{
    internal partial class Connector
    {
        /// <summary>
        /// Returns the start of the configured date range as text, or an empty string when no
        /// parameter yields a value. The static value wins over the relative range, and the
        /// relative range wins over the date string.
        /// </summary>
        private string GetStartDate(string format)
        {
            // The static value is returned as stored, with no formatting applied.
            string staticValue = GetParameterValue(Parameters.DateStaticValue);
            string relativeRange = GetParameterValue(Parameters.DateRelativeRange);
            // The returned-date-string parameter is only a fallback for when the date string
            // parameter is empty.
            string dateString = GetParameterValue(Parameters.DateString, format);
            if (string.IsNullOrEmpty(dateString))
                dateString = GetParameterValue(Parameters.ReturnedDateString, format);

            if (!string.IsNullOrEmpty(staticValue))
                return staticValue; // Static date

            // When a relative range is set but matches none of the names below, control skips the
            // date-string branch and the method returns an empty string.
            if (!string.IsNullOrEmpty(relativeRange))
            { // Relative date
                // DateTime.Today has no time part, so every result below is a midnight date in the
                // local clock.
                DateTime today = DateTime.Today;
                if (relativeRange.Equals("Today", StringComparison.Ordinal))
                    return today.ToString(format);
                if (relativeRange.Equals("Yesterday", StringComparison.Ordinal))
                    return today.AddDays(-1).ToString(format);
                if (relativeRange.Equals("This Week (Sunday-Saturday)", StringComparison.Ordinal))
                {
                    // DayOfWeek counts Sunday as 0, so subtracting it always lands on this week's
                    // Sunday. On a Wednesday (3) the offset is -3.
                    int offset = 0 - (int)today.DayOfWeek; // Sunday
                    return today.AddDays(offset).ToString(format);
                }
                if (relativeRange.Equals("This Week (Monday-Sunday)", StringComparison.Ordinal))
                {
                    int offset = 1 - (int)today.DayOfWeek; // Monday
                    // On Sunday (0) the raw offset is +1, which would point to tomorrow's Monday.
                    // Taking away 7 gives -6, the Monday that began the week now ending.
                    if (offset > 0)
                        offset -= 7;
                    return today.AddDays(offset).ToString(format);
                }
                // StartsWith allows suffixed variants of this label; week ranges, by contrast,
                // must match exactly.
                if (relativeRange.StartsWith("This Month", StringComparison.Ordinal))
                {
                    // For example, on the 17th the offset is -16, which lands on the 1st.
                    int offset = 1 - today.Day; // First day of month
                    return today.AddDays(offset).ToString(format);
                }
                if (relativeRange.StartsWith("This Quarter", StringComparison.Ordinal))
                {
                    int month = today.Month;
                    if (month < 4)
                        return new DateTime(today.Year, 1, 1).ToString(format); // Q1: Jan - Mar
                    if (month < 7)
                        return new DateTime(today.Year, 4, 1).ToString(format); // Q2: Apr - Jun
                    if (month < 10)
                        return new DateTime(today.Year, 7, 1).ToString(format); // Q3: Jul - Sep
                    return new DateTime(today.Year, 10, 1).ToString(format); // Q4: Oct - Dec
                }
                if (relativeRange.StartsWith("This Year", StringComparison.Ordinal))
                    return new DateTime(today.Year, 1, 1).ToString(format);
                if (relativeRange.Equals("Last Week (Sunday-Saturday)", StringComparison.Ordinal))
                {
                    // This is this week's Sunday less another 7 days. On a Wednesday the offset is
                    // -3 - 7 = -10.
                    int offset = 0 - (int)today.DayOfWeek - 7; // Previous Sunday
                    return today.AddDays(offset).ToString(format);
                }
                if (relativeRange.Equals("Last Week (Monday-Sunday)", StringComparison.Ordinal))
                {
                    // The current week's Monday is found first, with the same Sunday adjustment as
                    // above, and then moved back 7 days.
                    int offset = 1 - (int)today.DayOfWeek;
                    if (offset > 0)
                        offset -= 7; // Monday
                    return today.AddDays(offset - 7).ToString(format); // Previous Monday
                }
                if (relativeRange.Equals("Last Month", StringComparison.Ordinal))
                {
                    int offset = 1 - today.Day; // First day of month
                    // The method moves to the 1st before stepping back a month, so AddMonths never
                    // has to clamp a day such as the 31st.
                    today = today.AddDays(offset);
                    return today.AddMonths(-1).ToString(format);
                }
                if (relativeRange.StartsWith("Last Quarter", StringComparison.Ordinal))
                {
                    int month = today.Month;
                    // In the first quarter the previous quarter is October of last year, so the
                    // year is decremented.
                    if (month < 4)
                        return new DateTime(today.Year - 1, 10, 1).ToString(format); // Q1: Jan - Mar
                    if (month < 7)
                        return new DateTime(today.Year, 1, 1).ToString(format); // Q2: Apr - Jun
                    if (month < 10)
                        return new DateTime(today.Year, 4, 1).ToString(format); // Q3: Jul - Sep
                    return new DateTime(today.Year, 7, 1).ToString(format); // Q4: Oct - Dec
                }
                if (relativeRange.StartsWith("Last Year", StringComparison.Ordinal))
                    return new DateTime(today.Year - 1, 1, 1).ToString(format);
            }
            else if (!string.IsNullOrEmpty(dateString))
            { // Nth day from Today
                if (dateString.Contains("!"))
                    return ResolveCellReference(dateString, (DateReferenceFormat()));
                else
                    return dateString;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the end of the configured date range. It mirrors GetStartDate, with the same
        /// order of static value, relative range and date string, but reads the end-date
        /// parameters.
        /// </summary>
        private string GetEndDate(string format)
        {
            string staticValue = GetParameterValue(Parameters.EndDateStaticValue);
            string relativeRange = GetParameterValue(Parameters.EndDateRelativeRange);
            string dateString = GetParameterValue(Parameters.EndDateString, format);
            if (string.IsNullOrEmpty(dateString))
                dateString = GetParameterValue(Parameters.EndDateReturnedDateString, format);

            if (!string.IsNullOrEmpty(staticValue))
                return staticValue; // Static date

            if (!string.IsNullOrEmpty(relativeRange))
            { // Relative date
                DateTime today = DateTime.Today;
                if (relativeRange.Equals("Today", StringComparison.Ordinal))
                    return today.ToString(format);
                if (relativeRange.Equals("Yesterday", StringComparison.Ordinal))
                    return today.AddDays(-1).ToString(format);
                if (relativeRange.Equals("This Week (Sunday-Saturday)", StringComparison.Ordinal))
                {
                    // Gives the coming Saturday, or today when today is Saturday. On a Wednesday
                    // (3) the offset is 3.
                    int offset = 6 - (int)today.DayOfWeek; // Saturday
                    if (offset < 0)
                        offset += 7;
                    return today.AddDays(offset).ToString(format);
                }
                if (relativeRange.Equals("This Week (Monday-Sunday)", StringComparison.Ordinal))
                {
                    // Gives the coming Sunday. On Sunday the offset stays 0, and on Monday -1
                    // becomes 6.
                    int offset = 0 - (int)today.DayOfWeek; // Sunday
                    if (offset < 0)
                        offset += 7;
                    return today.AddDays(offset).ToString(format);
                }
                if (relativeRange.StartsWith("This Month", StringComparison.Ordinal))
                {
                    // Going to the 1st of next month and then back one day gives the correct last
                    // day for months of 28 to 31 days.
                    DateTime day = new DateTime(today.Year, today.Month, 1); // First day of month
                    day = day.AddMonths(1).AddDays(-1); // Last day of month
                    return day.ToString(format);
                }
                if (relativeRange.StartsWith("This Quarter", StringComparison.Ordinal))
                {
                    int month = today.Month;
                    if (month < 4)
                        return new DateTime(today.Year, 3, 31).ToString(format); // Q1: Jan - Mar
                    if (month < 7)
                        return new DateTime(today.Year, 6, 30).ToString(format); // Q2: Apr - Jun
                    if (month < 10)
                        return new DateTime(today.Year, 9, 30).ToString(format); // Q3: Jul - Sep
                    return new DateTime(today.Year, 12, 31).ToString(format); // Q4: Oct - Dec
                }
                if (relativeRange.StartsWith("This Year", StringComparison.Ordinal))
                    return new DateTime(today.Year, 12, 31).ToString(format);
                if (relativeRange.Equals("Last Week (Sunday-Saturday)", StringComparison.Ordinal))
                {
                    // Sunday is 0, so the offset equals the weekday number. Adding one more day
                    // steps back to the Saturday before this week's Sunday: on Wednesday that is 4
                    // days back, and on Saturday 7 days back.
                    int offset = (int)today.DayOfWeek - (int)DayOfWeek.Sunday; // Days until previous Saturday
                    offset++;
                    return today.AddDays(-offset).ToString(format); // Previous Saturday
                }
                if (relativeRange.Equals("Last Week (Monday-Sunday)", StringComparison.Ordinal))
                {
                    // This walks back to the most recent Sunday before today. On Monday it goes 1
                    // day back, and on Saturday 6.
                    int offset = (int)today.DayOfWeek - (int)DayOfWeek.Sunday; // Days until previous Sunday
                    if (offset == 0)
                        offset = 7; // On Sunday, last week ended a week ago
                    return today.AddDays(-offset).ToString(format); // Previous Sunday
                }
                if (relativeRange.Equals("Last Month", StringComparison.Ordinal))
                {
                    DateTime day = new DateTime(today.Year, today.Month, 1); // First day of month
                    // The day before the current month's 1st is the last day of the previous
                    // month, including February in leap years.
                    day = day.AddDays(-1); // Last day of previous month
                    return day.ToString(format);
                }
                if (relativeRange.StartsWith("Last Quarter", StringComparison.Ordinal))
                {
                    int month = today.Month;
                    // In the first quarter, the previous quarter ends on 31 December of last year.
                    if (month < 4)
                        return new DateTime(today.Year - 1, 12, 31).ToString(format); // Q1: Jan - Mar
                    if (month < 7)
                        return new DateTime(today.Year, 3, 31).ToString(format); // Q2: Apr - Jun
                    if (month < 10)
                        return new DateTime(today.Year, 6, 30).ToString(format); // Q3: Jul - Sep
                    return new DateTime(today.Year, 9, 30).ToString(format); // Q4: Oct - Dec
                }
                if (relativeRange.StartsWith("Last Year", StringComparison.Ordinal))
                    return new DateTime(today.Year - 1, 12, 31).ToString(format);
            }
            else if (!string.IsNullOrEmpty(dateString))
            { // Nth day from Today
                if (dateString.Contains("!"))
                    return ResolveCellReference(dateString, (DateReferenceFormat()));
                else
                    return dateString;
            }
            return string.Empty;
        }

        /// <summary>
        /// The dates are changed only when the format has yyyy, MM and dd and each non-empty date
        /// is exactly as long as the format. When a start date is given, only the end date is
        /// recomputed; the end date is used only when the start date is empty. An unknown period
        /// leaves both strings as they were.
        /// </summary>
        private void AdjustDateRange(ref string startDate, ref string endDate, string format)
        {
            // Given either a start date or an end date, computes the other one from the adjustment count and period.

            try
            {
                // These fields are found by character position alone, so the date strings must be
                // laid out exactly as the format says.
                if (format.Contains("yyyy") && format.Contains("MM") && format.Contains("dd"))
                { // Make sure a usable format was supplied
                    if (string.IsNullOrEmpty(startDate) || format.Length == startDate.Length)
                    { // Make sure dates are empty or the same length as the format
                        if (string.IsNullOrEmpty(endDate) || format.Length == endDate.Length)
                        {
                            string countText = GetParameterValue(Parameters.AdjustmentCount);
                            string period = GetParameterValue(Parameters.AdjustmentPeriod);
                            int count = 0;
                            int year = 0;
                            int month = 0;
                            int day = 0; // Year, Month, Day
                            int yearIndex = format.IndexOf("yyyy"); // Index of year
                            int monthIndex = format.IndexOf("MM");
                            int dayIndex = format.IndexOf("dd");

                            // A count that is not an integer leaves both dates as they were.
                            if (!int.TryParse(countText, out count)) // Make sure a number is specified
                                return;

                            if (!string.IsNullOrEmpty(startDate))
                            { // Get end date from start date
                                // TryParse leaves 0 when a field is not numeric. The DateTime
                                // constructor then throws, and the empty catch below leaves both
                                // dates as they were.
                                int.TryParse(startDate.Substring(yearIndex, 4), out year);
                                int.TryParse(startDate.Substring(monthIndex, 2), out month);
                                int.TryParse(startDate.Substring(dayIndex, 2), out day);
                                DateTime date = new DateTime(year, month, day);
                                // The ranges count the start day itself. Day(s) with a count of 3
                                // from 2024-03-10 gives 2024-03-12, Week(s) with a count of 2
                                // gives 2024-03-23, and Month(s) with a count of 1 gives
                                // 2024-04-09.
                                if (period == "Day(s)")
                                    endDate = date.AddDays(count - 1).ToString(format);
                                else if (period == "Week(s)")
                                    endDate = date.AddDays(count * 7 - 1).ToString(format);
                                else if (period == "Month(s)")
                                    endDate = date.AddMonths(count).AddDays(-1).ToString(format);
                                else if (period == "Quarter(s)")
                                {
                                    // For quarters the day of the start date is ignored. The end
                                    // date is the last day of the quarter reached after moving
                                    // forward count minus one quarters.
                                    int quarterYear = date.Year;
                                    int dateMonth = date.Month;
                                    int quarter = 0, i = 0;
                                    if (dateMonth < 4)
                                        quarter = 1; // Q1: Jan - Mar
                                    else if (dateMonth < 7)
                                        quarter = 2; // Q2: Apr - Jun
                                    else if (dateMonth < 10)
                                        quarter = 3; // Q3: Jul - Sep
                                    else
                                        quarter = 4; // Q4: Oct - Dec

                                    // The loop starts at 2, so a count of 1 keeps the start date's
                                    // own quarter. Starting in August (Q3) with a count of 3 gives
                                    // Q1 of the next year, ending 31 March.
                                    for (i = 2; i <= count; i++)
                                    {
                                        quarter++;
                                        if (quarter > 4)
                                        {
                                            quarter = 1;
                                            quarterYear++;
                                        }
                                    }
                                    if (quarter == 1) // Q1: Jan - Mar
                                        endDate = new DateTime(quarterYear, 3, 31).ToString(format);
                                    else if (quarter == 2) // Q2: Apr - Jun
                                        endDate = new DateTime(quarterYear, 6, 30).ToString(format);
                                    else if (quarter == 3) // Q3: Jul - Sep
                                        endDate = new DateTime(quarterYear, 9, 30).ToString(format);
                                    else // Q4: Oct - Dec
                                        endDate = new DateTime(quarterYear, 12, 31).ToString(format);
                                }
                                else if (period == "Year(s)")
                                    endDate = date.AddYears(count).AddDays(-1).ToString(format);
                            }
                            else if (!string.IsNullOrEmpty(endDate))
                            { // Get start date from end date
                                // This mirrors the forward case, with each period measured
                                // backwards from the end date.
                                int.TryParse(endDate.Substring(yearIndex, 4), out year);
                                int.TryParse(endDate.Substring(monthIndex, 2), out month);
                                int.TryParse(endDate.Substring(dayIndex, 2), out day);
                                DateTime date = new DateTime(year, month, day);
                                // Day(s) with a count of 3 ending on 2024-03-12 gives 2024-03-10.
                                // Month(s) with a count of 1 ending on 2024-04-09 adds one day to
                                // get 2024-04-10 and then goes back a month, giving 2024-03-10.
                                if (period == "Day(s)")
                                    startDate = date.AddDays(-(count - 1)).ToString(format);
                                else if (period == "Week(s)")
                                    startDate = date.AddDays(-(count * 7) + 1).ToString(format);
                                else if (period == "Month(s)")
                                    startDate = date.AddDays(1).AddMonths(-count).ToString(format);
                                else if (period == "Quarter(s)")
                                {
                                    int quarterYear = date.Year;
                                    int dateMonth = date.Month;
                                    int quarter = 0, i = 0;
                                    if (dateMonth < 4)
                                        quarter = 1; // Jan - Mar
                                    else if (dateMonth < 7)
                                        quarter = 2; // Apr - Jun
                                    else if (dateMonth < 10)
                                        quarter = 3; // Jul - Sep
                                    else
                                        quarter = 4; // Oct - Dec

                                    // The loop steps back count minus one quarters, wrapping from
                                    // Q1 to Q4 of the previous year. The start date is then the
                                    // first day of the quarter reached.
                                    for (i = 2; i <= count; i++)
                                    {
                                        quarter--;
                                        if (quarter < 1)
                                        {
                                            quarter = 4;
                                            quarterYear--;
                                        }
                                    }
                                    if (quarter == 1) // Jan - Mar
                                        startDate = new DateTime(quarterYear, 1, 1).ToString(format);
                                    else if (quarter == 2) // Apr - Jun
                                        startDate = new DateTime(quarterYear, 4, 1).ToString(format);
                                    else if (quarter == 3) // Jul - Sep
                                        startDate = new DateTime(quarterYear, 7, 1).ToString(format);
                                    else // Oct - Dec
                                        startDate = new DateTime(quarterYear, 10, 1).ToString(format);
                                }
                                else if (period == "Year(s)")
                                    startDate = date.AddDays(1).AddYears(-count).ToString(format);
                            }
                        }
                    }
                }
            }
            catch { }
            // Any exception, such as a date with an invalid month, is swallowed, and the reference
            // parameters keep whatever was last assigned to them.
            return;
        }

        // Other functions

        internal string ResolveCellReference(string cellReference)
        {
            // Returns the text of the cell named by a sheet!cell reference. Input without "!"
            // after named-reference resolution is returned as resolved.
            if (string.IsNullOrEmpty(cellReference))
                return string.Empty;


            string reference = ResolveNamedReference(cellReference);
            // The first "!" splits the text, so everything before it is taken as the sheet name.
            int separatorIndex = reference.IndexOf("!");
            if (separatorIndex < 0)
                return reference;

            try
            {
                string sheetName = reference.Substring(0, separatorIndex);

                // The leading and trailing quotes are removed.
                if (sheetName.StartsWith("'"))
                    sheetName = sheetName.Substring(1);
                if (sheetName.EndsWith("'"))
                    sheetName = sheetName.Substring(0, sheetName.Length - 1);

                if (sheetName.Contains("$"))
                    sheetName = sheetName.Replace("$", string.Empty);

                // For a range such as A1:C3, only the top-left cell A1 is read.
                string cellAddress = reference.Substring(separatorIndex + 1).ToUpper();

                if (cellAddress.Contains(":"))
                    cellAddress = cellAddress.Substring(0, cellAddress.IndexOf(":"));

                Excel.Worksheet worksheet;
                // Sheets are matched case-insensitively in the active workbook, and the first
                // match is used.
                foreach (Excel.Worksheet sheet in ((Excel.Application)ExcelDnaUtil.Application).ActiveWorkbook.Worksheets)
                {
                    if (sheet.Name.ToUpper() == sheetName.ToUpper())
                    {
                        worksheet = sheet;
                        Excel.Range range = worksheet.get_Range(cellAddress, cellAddress);
                        if (range == null)
                            return string.Empty;
                        // The value is a dynamic COM result, so the type checks below run when the
                        // program runs.
                        var value = range.Value;
                        if (value == null) // Empty cell
                            return string.Empty;
                        // A value that is an array yields an empty string.
                        if (value.GetType().IsArray)
                            return string.Empty;
                        if (value.GetType() == typeof(string))
                            return value;

                        // Values that are not strings, such as numbers, are turned to text with
                        // ToString. A cell holding a date serial number therefore gives a plain
                        // numeric string.
                        return value.ToString();
                    }
                }
            }
            catch { }
            // When no sheet matches or an interop call throws, the resolved reference text itself
            // is returned instead of a cell value.
            return reference;
        }
    }
}
