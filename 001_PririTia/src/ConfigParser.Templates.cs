using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace PririTia
{
    internal partial class ConfigParser
    {
        /// <summary>
        /// Builds an aggregated table from the current cache entry and a source table, then
        /// replaces the current entry with the result. A worksheet name takes priority over a cache
        /// entry name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ResolveValue(string input)
        {
            string sourceName = GetVariableAsString(AnalyticsPanel.Messages[77]);
            string sheetName = GetVariableAsString(AnalyticsPanel.Messages[78]);
            ColumnParser source = null;
            if (!IsNullOrEmptyText(sheetName))
            {
                source = FindWorksheet(sheetName);
            }
            else if (!IsNullOrEmptyText(sourceName))
            {
                // A named entry that is absent gets its own message, separate from the case where
                // no source was given at all.
                if (!Entries.ContainsKey(sourceName))
                {
                    return AnalyticsPanel.Messages[79];
                }
                source = Entries[sourceName];
            }
            if (source == null)
            {
                return AnalyticsPanel.Messages[80];
            }

            // Every early return above and below leaves the cached entry untouched. Only a
            // completed Aggregate call swaps it out.
            ColumnParser current = Entries[CacheKey];
            ColumnParser result = new ColumnParser();
            List<string> columns = GetStringListVariable(AnalyticsPanel.Messages[102]);
            // The column list must be non-empty. This check runs before any new table is stored.
            if (columns == null || GetListCount(columns) == 0)
            {
                return AnalyticsPanel.Messages[133];
            }

            bool firstFlag = HasVariable(AnalyticsPanel.Messages[134]);
            bool secondFlag = HasVariable(AnalyticsPanel.Messages[135]);
            bool thirdFlag = HasVariable(AnalyticsPanel.Messages[136]);
            bool fourthFlag = HasVariable(AnalyticsPanel.Messages[137]);
            string firstKindText = GetVariableAsString(AnalyticsPanel.Messages[138]);
            ColumnKind firstKind = ParseMetricKind(firstKindText);
            string secondKindText = GetVariableAsString(AnalyticsPanel.Messages[139]);
            ColumnKind secondKind = ParseMetricKind(secondKindText);
            string thirdKindText = GetVariableAsString(AnalyticsPanel.Messages[140]);
            ColumnKind thirdKind = ParseMetricKind(thirdKindText);

            // Aggregate fills the fresh result table rather than modifying current in place.
            string message = current.Aggregate(source, result, columns, firstFlag, secondFlag, thirdFlag, fourthFlag, firstKind, secondKind, thirdKind);
            // The result replaces the cached entry even when Aggregate returns a message, so
            // callers get the new table together with that message.
            Entries[CacheKey] = result;
            return message;
        }

        /// <summary>
        /// Combines the current cache entry with a source table into a new one. The source is
        /// resolved the same way as in ResolveValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string RenderTemplate(string input)
        {
            string message = null;
            string sourceName = GetVariableAsString(AnalyticsPanel.Messages[77]);
            string sheetName = GetVariableAsString(AnalyticsPanel.Messages[78]);
            ColumnParser source = null;
            if (!IsNullOrEmptyText(sheetName))
            {
                source = FindWorksheet(sheetName);
            }
            else if (!IsNullOrEmptyText(sourceName))
            {
                if (!Entries.ContainsKey(sourceName))
                {
                    return AnalyticsPanel.Messages[79];
                }
                source = Entries[sourceName];
            }
            if (source == null)
            {
                return AnalyticsPanel.Messages[80];
            }

            ColumnParser current = Entries[CacheKey];
            ColumnParser result = new ColumnParser();
            // Unlike ResolveValue, this does not check that the column list is non-null or
            // non-empty before passing it on.
            List<string> columns = GetStringListVariable(AnalyticsPanel.Messages[102]);
            // These read the same keys that ResolveValue parses as column kinds, here as plain
            // text. Flags 136 and 137 are shared with ResolveValue's third and fourth flags.
            string firstText = GetVariableAsString(AnalyticsPanel.Messages[140]);
            string secondText = GetVariableAsString(AnalyticsPanel.Messages[139]);
            bool firstFlag = HasVariable(AnalyticsPanel.Messages[136]);
            bool secondFlag = HasVariable(AnalyticsPanel.Messages[137]);

            message = current.Combine(source, result, columns, firstText, secondText, firstFlag, secondFlag);
            Entries[CacheKey] = result;
            return message;
        }

        /// <summary>
        /// Applies per-column directives to the cached table in place. Returns null on success or
        /// when the table has no rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ParseSegments(string input)
        {
            bool useIndex = HasVariable(AnalyticsPanel.Messages[81]);
            List<string> segments = GetStringListVariable(AnalyticsPanel.Messages[141]);
            ColumnParser parser = Entries[CacheKey];
            // This exits before segments is read, so a missing segment list is harmless for an
            // empty table.
            if (GetRowCount(parser) == 0)
            {
                return null;
            }

            foreach (string segment in segments)
            {
                // Segments without the delimiter are silently skipped.
                if (!segment.Contains(Delimiter))
                {
                    continue;
                }

                int column = -1;
                if (useIndex)
                {
                    // In index mode the column number is whatever text comes before the open
                    // marker.
                    string indexText = (string)SubstringRange(segment, 0, FindSubstringIndex(segment, OpenMarker));
                    column = GetCoreValue(indexText);
                }
                else
                {
                    // The length drops the character just before the delimiter. With the open
                    // marker at 1 and the delimiter at 7, the name is characters 2 to 5. The first
                    // column with an equal name wins.
                    string columnName = (string)SubstringRange(segment, FindSubstringIndex(segment, OpenMarker) + 1, IndexOfChar(segment, Delimiter) - FindSubstringIndex(segment, OpenMarker) - 2);
                    for (int i = 0; i < GetColumnCount(parser); i++)
                    {
                        if (AreStringsEqual(GetCell(parser, i), columnName))
                        {
                            column = i;
                            break;
                        }
                    }
                }

                // An unknown column stops processing at this segment. Segments already handled
                // stay applied, because writes go straight into the cached table.
                if (column == -1)
                {
                    return AnalyticsPanel.Messages[142];
                }

                // This skips the delimiter and the single character after it.
                string directive = (string)SubstringFrom(segment, IndexOfChar(segment, Delimiter) + 2);
                int cellKind = GetIntCell(parser, column);
                // Everything before the directive's open marker is the chart type, and everything
                // after it is the value.
                ChartType chartType = ParseChartType((string)SubstringRange(directive, 0, FindSubstringIndex(directive, OpenMarker)));
                string value = (string)SubstringFrom(directive, FindSubstringIndex(directive, OpenMarker) + 1);

                // Every branch follows one rule. The column's kind (1, 2 or 3) picks which field
                // receives the value, and the other two kinds clear a different field. Kinds
                // outside 1 to 3, and chart types not listed here, change nothing.
                if (chartType == ChartType.Option1)
                {
                    if (cellKind == 2)
                    {
                        WriteHeaderText(parser, column, string.Empty);
                    }
                    else if (cellKind == 3)
                    {
                        WriteFooterText(parser, column, string.Empty);
                    }
                    if (cellKind == 1)
                    {
                        WriteNoteText(parser, column, value);
                    }
                }
                else if (chartType == ChartType.Option2)
                {
                    if (cellKind == 2)
                    {
                        WriteHeaderText(parser, column, string.Empty);
                    }
                    else if (cellKind == 3)
                    {
                        WriteFooterText(parser, column, string.Empty);
                    }
                    if (cellKind == 1)
                    {
                        WriteLabelText(parser, column, value);
                    }
                }
                else if (chartType == ChartType.Option3)
                {
                    if (cellKind == 2)
                    {
                        WriteHeaderText(parser, column, string.Empty);
                    }
                    else if (cellKind == 3)
                    {
                        WriteFooterText(parser, column, string.Empty);
                    }
                    if (cellKind == 1)
                    {
                        WriteTitleText(parser, column, value);
                    }
                }
                else if (chartType == ChartType.Option4)
                {
                    if (cellKind == 1)
                    {
                        WriteLabelText(parser, column, string.Empty);
                    }
                    else if (cellKind == 3)
                    {
                        WriteCaptionText(parser, column, string.Empty);
                    }
                    if (cellKind == 2)
                    {
                        WriteHeaderText(parser, column, value);
                    }
                }
                else if (chartType == ChartType.Option5)
                {
                    if (cellKind == 1)
                    {
                        WriteLabelText(parser, column, string.Empty);
                    }
                    else if (cellKind == 3)
                    {
                        WriteCaptionText(parser, column, string.Empty);
                    }
                    if (cellKind == 2)
                    {
                        WriteBorderText(parser, column, value);
                    }
                }
                else if (chartType == ChartType.Option6)
                {
                    if (cellKind == 1)
                    {
                        WriteLabelText(parser, column, string.Empty);
                    }
                    else if (cellKind == 3)
                    {
                        WriteCaptionText(parser, column, string.Empty);
                    }
                    if (cellKind == 2)
                    {
                        WriteStyleText(parser, column, value);
                    }
                }
                else if (chartType == ChartType.Option7)
                {
                    if (cellKind == 1)
                    {
                        WriteTitleText(parser, column, string.Empty);
                    }
                    else if (cellKind == 2)
                    {
                        WriteStyleText(parser, column, string.Empty);
                    }
                    if (cellKind == 3)
                    {
                        WriteFooterText(parser, column, value);
                    }
                }
                else if (chartType == ChartType.Option8)
                {
                    if (cellKind == 1)
                    {
                        WriteTitleText(parser, column, string.Empty);
                    }
                    else if (cellKind == 2)
                    {
                        WriteStyleText(parser, column, string.Empty);
                    }
                    if (cellKind == 3)
                    {
                        WriteCaptionText(parser, column, value);
                    }
                }
                else if (chartType == ChartType.Option9)
                {
                    if (cellKind == 1)
                    {
                        WriteTitleText(parser, column, string.Empty);
                    }
                    else if (cellKind == 2)
                    {
                        WriteStyleText(parser, column, string.Empty);
                    }
                    if (cellKind == 3)
                    {
                        WriteFormatText(parser, column, value);
                    }
                }
            }

            return null;
        }
    }
}
