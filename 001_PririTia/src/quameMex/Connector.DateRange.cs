/*
 * Two helpers for an Excel-DNA add-in. FillDateRange takes a date range where only one end is set
 * and works out the other end from a period count and unit. It reads the count and unit through
 * GetSetting, and the date layout comes from the caller's format string. GetCellReferenceValue
 * resolves a reference string through AeJXyY into a sheet part and a range part. It then reads
 * that cell from the active workbook through Excel interop. Both methods swallow exceptions:
 * FillDateRange then leaves its ref arguments unchanged, and GetCellReferenceValue falls back to
 * the resolved text.
 */
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using System;
using static PririTia.aeCore;

namespace PririTia.quameMex
{
    internal partial class Connector
    {
        /// <summary>
        /// Sets whichever of startDate or endDate is empty, so the range spans periodCount units.
        /// If both are set, startDate wins and endDate is overwritten. If both are empty, or the
        /// unit matches no branch, nothing is assigned.
        /// </summary>
        private void FillDateRange(ref string startDate, ref string endDate, string dateFormat)
        {
            // Results are assigned only after the last step succeeds. A failed parse or an invalid
            // DateTime therefore leaves both ref values as they were.
            try
            {
                // The format must contain all three tokens. Their positions are later used as
                // character offsets into the date strings.
                if (dateFormat.Contains(g[958]) && dateFormat.Contains(g[959]) && dateFormat.Contains(g[960]))
                {
                    // A non-empty date must have exactly the format's length, because fields are
                    // cut out by position rather than parsed.
                    if (string.IsNullOrEmpty(startDate) || dateFormat.Length == startDate.Length)
                    {
                        if (string.IsNullOrEmpty(endDate) || dateFormat.Length == endDate.Length)
                        {
                            var periodCountText = GetSetting(g[789]);
                            var periodUnit = GetSetting(g[961]);
                            var periodCount = 0;
                            var year = 0;
                            var month = 0;
                            var day = 0;
                            var yearIndex = dateFormat.IndexOf(g[2664]);
                            var monthIndex = dateFormat.IndexOf(g[2665]);
                            var dayIndex = dateFormat.IndexOf(g[1082]);
                            // A non-numeric count stops here before any date is touched.
                            if (!int.TryParse(periodCountText, out periodCount))
                                return;

                            if (!string.IsNullOrEmpty(startDate))
                            {
                                // The year takes four characters at its token's offset, and month
                                // and day take two each. A failed TryParse leaves 0, which makes
                                // the DateTime constructor throw into the catch.
                                int.TryParse(startDate.Substring(yearIndex, 4), out year);
                                int.TryParse(startDate.Substring(monthIndex, 2), out month);
                                int.TryParse(startDate.Substring(dayIndex, 2), out day);
                                var start = new DateTime(year, month, day);
                                if (periodUnit == g[962])
                                {
                                    // The count is inclusive of the start day. For example, start
                                    // 2024-01-15 with count 3 gives end 2024-01-17.
                                    endDate = start.AddDays(periodCount - 1).ToString(dateFormat);
                                }
                                else if (periodUnit == g[963])
                                {
                                    endDate = start.AddDays(periodCount * 7 - 1).ToString(dateFormat);
                                }
                                else if (periodUnit == g[3017])
                                {
                                    // This unit is a fixed 28-day block, not a calendar month.
                                    endDate = start.AddDays(periodCount * 28 - 1).ToString(dateFormat);
                                }
                                else if (periodUnit == g[964])
                                {
                                    // Calendar months, ending the day before the same
                                    // day-of-month. For example, start 2024-01-31 with count 1
                                    // goes to AddMonths 2024-02-29, then back one day to
                                    // 2024-02-28.
                                    endDate = start.AddMonths(periodCount).AddDays(-1).ToString(dateFormat);
                                }
                                else if (periodUnit == g[965])
                                {
                                    // The quarter mode ignores the start day. The end is the last
                                    // day of the quarter containing start, pushed forward count-1
                                    // quarters.
                                    int quarterYear = start.Year;
                                    int quarterMonth = start.Month;
                                    int quarter = 0;
                                    if (quarterMonth < 4)
                                        quarter = 1;
                                    else if (quarterMonth < 7)
                                        quarter = 2;
                                    else if (quarterMonth < 10)
                                        quarter = 3;
                                    else
                                        quarter = 4;
                                    // Each extra period moves one quarter ahead, wrapping 4 to 1
                                    // and bumping the year. For example, a start in May (Q2) with
                                    // count 3 ends on Dec 31 of the same year. A count of 1 or
                                    // less skips the loop.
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
                                        endDate = new DateTime(quarterYear, 3, 31).ToString(dateFormat);
                                    else if (quarter == 2)
                                        endDate = new DateTime(quarterYear, 6, 30).ToString(dateFormat);
                                    else if (quarter == 3)
                                        endDate = new DateTime(quarterYear, 9, 30).ToString(dateFormat);
                                    else
                                        endDate = new DateTime(quarterYear, 12, 31).ToString(dateFormat);
                                }
                                else if (periodUnit == g[966])
                                {
                                    endDate = start.AddYears(periodCount).AddDays(-1).ToString(dateFormat);
                                }
                            }
                            else if (!string.IsNullOrEmpty(endDate))
                            {
                                // This mirrors the forward parse, but applies to endDate when
                                // startDate is empty.
                                int.TryParse(endDate.Substring(yearIndex, 4), out year);
                                int.TryParse(endDate.Substring(monthIndex, 2), out month);
                                int.TryParse(endDate.Substring(dayIndex, 2), out day);
                                var end = new DateTime(year, month, day);
                                if (periodUnit == g[962])
                                {
                                    // Inclusive backwards. For example, end 2024-01-17 with count
                                    // 3 gives start 2024-01-15.
                                    startDate = end.AddDays(-(periodCount - 1)).ToString(dateFormat);
                                }
                                else if (periodUnit == g[963])
                                {
                                    startDate = end.AddDays(-(periodCount * 7) + 1).ToString(dateFormat);
                                }
                                else if (periodUnit == g[3017])
                                {
                                    startDate = end.AddDays(-(periodCount * 28) + 1).ToString(dateFormat);
                                }
                                else if (periodUnit == g[964])
                                {
                                    // Moving one day ahead first makes the month step land on a
                                    // period boundary. For example, end 2024-03-31 with count 1
                                    // gives 2024-04-01, then start 2024-03-01.
                                    startDate = end.AddDays(1).AddMonths(-periodCount).ToString(dateFormat);
                                }
                                else if (periodUnit == g[965])
                                {
                                    int quarterYear = end.Year;
                                    int quarterMonth = end.Month;
                                    int quarter = 0;
                                    if (quarterMonth < 4)
                                        quarter = 1;
                                    else if (quarterMonth < 7)
                                        quarter = 2;
                                    else if (quarterMonth < 10)
                                        quarter = 3;
                                    else
                                        quarter = 4;
                                    // Steps back one quarter per extra period, wrapping 1 to 4 and
                                    // lowering the year. For example, an end in February (Q1) with
                                    // count 2 gives a start of Oct 1 of the prior year.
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
                                        startDate = new DateTime(quarterYear, 1, 1).ToString(dateFormat);
                                    else if (quarter == 2)
                                        startDate = new DateTime(quarterYear, 4, 1).ToString(dateFormat);
                                    else if (quarter == 3)
                                        startDate = new DateTime(quarterYear, 7, 1).ToString(dateFormat);
                                    else
                                        startDate = new DateTime(quarterYear, 10, 1).ToString(dateFormat);
                                }
                                else if (periodUnit == g[966])
                                {
                                    // Same one-day shift as the month case. For example, end
                                    // 2024-12-31 with count 1 gives start 2024-01-01.
                                    startDate = end.AddDays(1).AddYears(-periodCount).ToString(dateFormat);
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
        /// Returns the text of a single cell named by the resolved reference. Without a separator,
        /// it returns the resolved text itself.
        /// </summary>
        internal string GetCellReferenceValue(string reference)
        {
            if (string.IsNullOrEmpty(reference))
                return (string.Empty);
            // A null result from AeJXyY is treated as empty, so the IndexOf below is always safe.
            string result = AeJXyY(reference) ?? string.Empty;
            // The first separator splits the sheet name from the cell address.
            int pos = result.IndexOf(g[190]);
            if (pos < 0)
                return (result);
            try
            {
                string worksheet = result.Substring(0, pos);
                // Only one leading character is dropped here, while every occurrence of g[168] is
                // removed from the name.
                if (worksheet.StartsWith(g[174]))
                    worksheet = worksheet.Substring(1);
                if (worksheet.Contains(g[168]))
                    worksheet = worksheet.Replace(g[168], string.Empty);
                string range = result.Substring(pos + 1).ToUpper();
                // Anything from g[936] onward is cut, so only the part before it is used as the
                // address.
                if (range.Contains(g[936]))
                    range = range.Substring(0, range.IndexOf(g[936]));
                // Sheet names are compared case-insensitively, and the first match ends the
                // search. If no sheet matches, control falls through to return the resolved text.
                foreach (Worksheet ws in ((Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application).ActiveWorkbook.Worksheets)
                {
                    if (ws.Name.ToUpper() == worksheet.ToUpper())
                    {
                        Microsoft.Office.Interop.Excel.Range rg = ws.Range[range, range];
                        if (rg == null)
                            return (string.Empty);
                        var cellValue = rg.Value;
                        if (cellValue == null)
                            return (string.Empty);
                        // A multi-cell range yields an array from Value. That is reported as empty
                        // rather than flattened.
                        if (cellValue.GetType().IsArray)
                            return (string.Empty);
                        if (cellValue.GetType() == typeof(string))
                            return (cellValue as string);
                        return (cellValue.ToString());
                    }
                }
            }
            catch
            {

            }
            // Reached when no worksheet matched or the interop lookup threw.
            return (result);
        }
    }
}
