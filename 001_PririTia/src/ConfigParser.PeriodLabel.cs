/*
 * Reads a set of named settings and narrows the ColumnParser cached under Entries[CacheKey] by
 * calling its Filter method, then writes the result back to the same slot. When the filter setting
 * is off, Filter runs with no operator and no dates. When it is on, the method works out an end
 * date and then a start date. Each comes from explicit text, from a period or range rule based on
 * today or on the end date, or from the key column's own date bounds. Paths that cannot settle
 * both bounds return without touching the cache, and the method returns Messages[185] only when
 * the cached parser has no rows, null on every other path.
 */
using System;
using System.Collections.Generic;

namespace PririTia
{
    internal partial class ConfigParser
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string BuildPeriodLabel(string dateString)
        {
            // Each setting is looked up by a key from AnalyticsPanel.Messages: text values through
            // GetVariableAsString and flags through HasVariable.
            string columnsText = GetVariableAsString(AnalyticsPanel.Messages[83]);
            bool optionOne = HasVariable(AnalyticsPanel.Messages[136]);
            string keyText = GetVariableAsString(AnalyticsPanel.Messages[177]);
            bool optionTwo = HasVariable(AnalyticsPanel.Messages[178]);
            bool optionThree = HasVariable(AnalyticsPanel.Messages[179]);
            string valueText = GetVariableAsString(AnalyticsPanel.Messages[180]);
            string kindText = GetVariableAsString(AnalyticsPanel.Messages[181]);
            // The kind is parsed once here and passed to both Filter calls below.
            ColumnKind columnKind = ParseMetricKind(kindText);
            string labelText = GetVariableAsString(AnalyticsPanel.Messages[182]);
            // When the label setting matches Messages[183], the label is taken from the setting
            // under Messages[184] instead.
            if (AreStringsEqual(labelText, AnalyticsPanel.Messages[183]))
            {
                labelText = GetVariableAsString(AnalyticsPanel.Messages[184]);
            }

            ColumnParser parser = Entries[CacheKey];
            // An empty parser returns before any column or date parsing, so the settings read
            // above go unused in that case and the cache keeps its current entry.
            if (GetRowCount(parser) == 0)
            {
                return AnalyticsPanel.Messages[185];
            }

            // The columns setting is a comma-separated list, and each part is turned into an int
            // by GetCoreValue and kept in order; for example "2,5" gives columns [2, 5].
            List<int> columns = new List<int>();
            string[] columnParts = (string[])SplitByChars(columnsText, new char[] { ',' });
            for (int index = 0; index < columnParts.Length; index++)
            {
                string part = columnParts[index];
                int column = GetCoreValue(part);
                columns.Add(column);
            }

            // Only the first space-separated token of the key and value settings is used; from "4
            // extra" only the 4 is kept.
            string[] keyParts = (string[])SplitByChars(keyText, new char[] { ' ' });
            int keyColumn = GetCoreValue(keyParts[0]);
            string[] valueParts = (string[])SplitByChars(valueText, new char[] { ' ' });
            int valueColumn = GetCoreValue(valueParts[0]);
            GetIntCell(parser, valueColumn);

            bool useFilter = HasVariable(AnalyticsPanel.Messages[186]);
            // Without the filter setting, the cached parser is replaced by a copy filtered with
            // FilterOperator.Unspecified and null start and end dates, so no date range applies.
            if (!useFilter)
            {
                ColumnParser unfiltered = parser.Filter(columns, optionOne, optionTwo, keyColumn, valueColumn, columnKind, labelText, FilterOperator.Unspecified, null, null, optionThree);
                Entries[CacheKey] = unfiltered;
                return null;
            }

            string operatorText = GetVariableAsString(AnalyticsPanel.Messages[187]);
            FilterOperator filterOperator = ParseFilterOperator(operatorText);
            HasVariable(AnalyticsPanel.Messages[188]);
            string startText = GetVariableAsString(AnalyticsPanel.Messages[189]);
            bool relativeRange = HasVariable(AnalyticsPanel.Messages[190]);
            bool alignedRange = HasVariable(AnalyticsPanel.Messages[191]);
            int count = GetIntVariable(AnalyticsPanel.Messages[192]);
            string rangeText = GetVariableAsString(AnalyticsPanel.Messages[193]);
            DateRangeKind rangeKind = ParseDateRange(rangeText);
            HasVariable(AnalyticsPanel.Messages[194]);
            string endText = GetVariableAsString(AnalyticsPanel.Messages[195]);
            string periodText = GetVariableAsString(AnalyticsPanel.Messages[196]);
            PeriodType periodType = ParseSegmentKind(periodText);

            // MaxValue and MinValue mark an unknown bound. They stay only when the key column
            // check below fails, and the checks further down catch them.
            DateTime firstDate = DateTime.MaxValue;
            DateTime lastDate = DateTime.MinValue;
            // Date bounds are read from the data only when GetIntCell returns 3 for the key
            // column; otherwise firstDate and lastDate keep their sentinel values.
            if (GetIntCell(parser, keyColumn) == 3)
            {
                parser.GetDateBounds(keyColumn, out firstDate, out lastDate);
            }

            DateTime endDate = lastDate;
            // The end date comes from explicit end text first, then from the period rule, and
            // otherwise stays at the key column's last date.
            if (!IsNullOrEmptyText(endText))
            {
                endDate = ParseDateTime(endText);
            }
            else if (periodType != default(PeriodType))
            {
                DateTime today = GetToday();
                int days;
                int month;
                // Option1 gives today and Option2 yesterday. Option3 to Option7 move forward to
                // the end of the current week, month, quarter or year, and Option8 to Option12
                // move back to the end of the previous one.
                switch (periodType)
                {
                    case PeriodType.Option1:
                        endDate = today;
                        break;
                    case PeriodType.Option2:
                        endDate = today.AddDays(-1d);
                        break;
                    case PeriodType.Option3:
                        // Moves forward to the next Saturday, or keeps today if it is Saturday; a
                        // Wednesday gives 6-3 = 3 days ahead.
                        days = 6 - (int)today.DayOfWeek;
                        if (days < 0)
                        {
                            days += 7;
                        }
                        endDate = today.AddDays(days);
                        break;
                    case PeriodType.Option4:
                        // Moves forward to the next Sunday, or keeps today on a Sunday; a
                        // Wednesday gives -3, plus 7, so 4 days ahead.
                        days = -(int)today.DayOfWeek;
                        if (days < 0)
                        {
                            days += 7;
                        }
                        endDate = today.AddDays(days);
                        break;
                    case PeriodType.Option5:
                        // The last day of the current month, taken as the first of next month
                        // minus one day; in February 2024 that is 29 February.
                        endDate = new DateTime(today.Year, today.Month, 1).AddMonths(1).AddDays(-1d);
                        break;
                    case PeriodType.Option6:
                        month = today.Month;
                        // The last day of the current calendar quarter; a day in May falls in the
                        // second branch and ends on 30 June.
                        if (month <= 3)
                        {
                            endDate = new DateTime(today.Year, 4, 1).AddDays(-1d);
                        }
                        else if (month <= 6)
                        {
                            endDate = new DateTime(today.Year, 7, 1).AddDays(-1d);
                        }
                        else if (month <= 9)
                        {
                            endDate = new DateTime(today.Year, 10, 1).AddDays(-1d);
                        }
                        else
                        {
                            endDate = new DateTime(today.Year + 1, 1, 1).AddDays(-1d);
                        }
                        break;
                    case PeriodType.Option7:
                        // The last day of the current year, 31 December.
                        endDate = new DateTime(today.Year + 1, 1, 1).AddDays(-1d);
                        break;
                    case PeriodType.Option8:
                        // Goes back to the latest Saturday, or keeps today if it is Saturday.
                        // Wednesday: 3-7 = -4, the Saturday before; Sunday gives -1.
                        days = 6 - (int)today.DayOfWeek;
                        if (days > 0)
                        {
                            days -= 7;
                        }
                        endDate = today.AddDays(days);
                        break;
                    case PeriodType.Option9:
                        // Goes back to the latest Sunday, or keeps today if it is a Sunday; a
                        // Wednesday gives -3.
                        days = -(int)today.DayOfWeek;
                        if (days > 0)
                        {
                            days -= 7;
                        }
                        endDate = today.AddDays(days);
                        break;
                    case PeriodType.Option10:
                        // The last day of the previous month; any day in March 2024 gives 29
                        // February.
                        endDate = new DateTime(today.Year, today.Month, 1).AddDays(-1d);
                        break;
                    case PeriodType.Option11:
                        // The last day of the previous quarter; a day in August ends on 30 June.
                        month = today.Month;
                        if (month <= 3)
                        {
                            endDate = new DateTime(today.Year, 1, 1).AddDays(-1d);
                        }
                        else if (month <= 6)
                        {
                            endDate = new DateTime(today.Year, 4, 1).AddDays(-1d);
                        }
                        else if (month <= 9)
                        {
                            endDate = new DateTime(today.Year, 7, 1).AddDays(-1d);
                        }
                        else
                        {
                            endDate = new DateTime(today.Year, 10, 1).AddDays(-1d);
                        }
                        break;
                    case PeriodType.Option12:
                        // The last day of the previous year, 31 December.
                        endDate = new DateTime(today.Year, 1, 1).AddDays(-1d);
                        break;
                }
            }

            // With no end text, no period type and no bounds from the key column, the end is still
            // MinValue, so the method returns and the cached parser stays as it was.
            if (AreDatesEqual(endDate, DateTime.MinValue))
            {
                return null;
            }

            DateTime startDate = firstDate;
            DateTime boundary;
            int offset;
            // The start date comes from explicit start text, then from a range counted back from
            // the end date, and otherwise stays at the key column's first date. If both range
            // flags are set, relativeRange wins.
            if (!IsNullOrEmptyText(startText))
            {
                startDate = ParseDateTime(startText);
            }
            else if (relativeRange)
            {
                switch (rangeKind)
                {
                    // Relative ranges count back from the end date itself. Option1 covers count
                    // days inclusive: an end on the 10th with count 7 starts on the 4th.
                    case DateRangeKind.Option1:
                        startDate = endDate.AddDays(1 - count);
                        break;
                    case DateRangeKind.Option2:
                    case DateRangeKind.Option3:
                        startDate = endDate.AddDays(-7 * count);
                        break;
                    case DateRangeKind.Option4:
                        // AddMonths clamps to the last day of the target month, so 31 March minus
                        // one month gives 28 or 29 February.
                        startDate = endDate.AddMonths(-count);
                        break;
                    case DateRangeKind.Option5:
                        startDate = endDate.AddMonths(-3 * count);
                        break;
                    case DateRangeKind.Option6:
                        startDate = endDate.AddYears(-count);
                        break;
                }
            }
            else if (alignedRange)
            {
                // Aligned ranges first move forward from the end to the start of the next whole
                // week, month, quarter or year. They then step back count periods, so the start
                // falls on a period boundary.
                switch (rangeKind)
                {
                    case DateRangeKind.Option1:
                        startDate = endDate.AddDays(1 - count);
                        break;
                    case DateRangeKind.Option2:
                        // The boundary is the day after the first Saturday on or after the end.
                        // With a Wednesday end, offset 3 gives the following Sunday, and count 2
                        // puts the start 10 days before the end.
                        offset = 6 - (int)endDate.DayOfWeek;
                        if (offset < 0)
                        {
                            offset += 7;
                        }
                        boundary = endDate.AddDays(offset + 1);
                        startDate = boundary.AddDays(-7 * count);
                        break;
                    case DateRangeKind.Option3:
                        // This is the same step with Sunday as the last day of the week, so the
                        // boundary is a Monday; a Sunday end gives offset 0 and a boundary on the
                        // next day.
                        offset = -(int)endDate.DayOfWeek;
                        if (offset < 0)
                        {
                            offset += 7;
                        }
                        boundary = endDate.AddDays(offset + 1);
                        startDate = boundary.AddDays(-7 * count);
                        break;
                    case DateRangeKind.Option4:
                        // For an end on 15 May with count 3, the boundary is 1 June and the start
                        // is 1 March.
                        boundary = new DateTime(endDate.Year, endDate.Month, 1).AddMonths(1);
                        startDate = boundary.AddMonths(-count);
                        break;
                    case DateRangeKind.Option5:
                        // For an end on 20 August, the boundary is 1 October, and count 1 gives a
                        // start on 1 July.
                        int endMonth = endDate.Month;
                        if (endMonth <= 3)
                        {
                            boundary = new DateTime(endDate.Year, 4, 1);
                        }
                        else if (endMonth <= 6)
                        {
                            boundary = new DateTime(endDate.Year, 7, 1);
                        }
                        else if (endMonth <= 9)
                        {
                            boundary = new DateTime(endDate.Year, 10, 1);
                        }
                        else
                        {
                            boundary = new DateTime(endDate.Year + 1, 1, 1);
                        }
                        startDate = boundary.AddMonths(-3 * count);
                        break;
                    case DateRangeKind.Option6:
                        // For an end in 2024, the boundary is 1 January 2025, and count 2 gives a
                        // start on 1 January 2023.
                        boundary = new DateTime(endDate.Year + 1, 1, 1);
                        startDate = boundary.AddYears(-count);
                        break;
                }
            }

            // A start later than the end is pulled back to the end, giving a one-day range. The
            // MaxValue sentinel is skipped here so that the next check can still catch it.
            if (IsDateAfter(startDate, endDate) && !AreDatesEqual(startDate, DateTime.MaxValue))
            {
                startDate = endDate;
            }

            // With no start text, no range rule and no key column bounds, the start is still
            // MaxValue, so the method returns without filtering.
            if (AreDatesEqual(startDate, DateTime.MaxValue))
            {
                return null;
            }

            if (AreDatesEqual(endDate, DateTime.MinValue))
            {
                return null;
            }

            // The filtered copy, built with the parsed operator and both dates, replaces the
            // cached parser under the same key.
            ColumnParser filtered = parser.Filter(columns, optionOne, optionTwo, keyColumn, valueColumn, columnKind, labelText, filterOperator, new DateTime?(startDate), new DateTime?(endDate), optionThree);
            Entries[CacheKey] = filtered;
            return null;
        }
    }
}
