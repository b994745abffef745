/*
 * Runs two commands against the parser's Entries table, working on the group stored under
 * CacheKey. EvaluateCommand either exports every column of the current group into _variables, or
 * copies a group between keys: from the current key to a target name, or from a named source into
 * the current key. ExtractRangeValues keeps or drops a count of rows from the top or bottom of the
 * current group and stores the result back under the same key. Both return null on success.
 * EvaluateCommand returns a message only when it finds no key pair to copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PririTia {
    internal partial class ConfigParser {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string EvaluateCommand(string p)
        {
            // Three settings are read up front. The export check below runs before the copy, so
            // when export is set, no copy happens even if a key pair was found.
            string targetName = GetVariableAsString(AnalyticsPanel.Messages[77]);
            string sourceName = GetVariableAsString(AnalyticsPanel.Messages[257]);
            bool exportVariables = HasVariable(AnalyticsPanel.Messages[229]);
            string fromKey = null;
            string toKey = null;
            // Pushing the current group out to a target takes priority; pulling a named source in
            // is only tried when that does not apply. If neither applies, fromKey and toKey stay
            // null.
            if (Entries != null && Entries.ContainsKey(CacheKey) && !IsNullOrEmptyText(targetName))
            {
                fromKey = CacheKey;
                toKey = targetName;
            }
            else if (Entries != null && !IsNullOrEmptyText(sourceName) && Entries.ContainsKey(sourceName))
            {
                fromKey = sourceName;
                toKey = CacheKey;
            }
            if (Entries != null && Entries.ContainsKey(CacheKey) && exportVariables)
            {
                ColumnParser sourceGroup = Entries[CacheKey];
                for (int colIndex = 0; colIndex < GetColumnCount(sourceGroup); colIndex++)
                {
                    string[] values = (string[])GetRowValues(sourceGroup, colIndex);
                    // Each exported variable is named by joining raldaDex.ae with the column name.
                    // A variable that already exists under that name is removed and replaced, not
                    // appended to.
                    string variableName = (string)ConcatStrings(raldaDex.ae, GetCell(sourceGroup, colIndex));
                    List<string> valueList = values.ToList();
                    if (_variables.ContainsKey(variableName))
                    {
                        _variables.Remove(variableName);
                    }
                    _variables.Add(variableName, valueList);
                }
                return null;
            }
            if (IsNullOrEmptyText(fromKey) || IsNullOrEmptyText(toKey))
            {
                return AnalyticsPanel.Messages[258];
            }
            // The old target is removed first so that the Add at the end does not throw on a
            // duplicate key.
            if (Entries.ContainsKey(toKey))
            {
                Entries.Remove(toKey);
            }
            ColumnParser sourceData = Entries[fromKey];
            ColumnParser resultGroup = new ColumnParser();
            // Each column is rebuilt by kind from a cloned array, so the new group does not share
            // the column arrays of the source. Kinds 1, 2 and 3 are text, number and date. For any
            // other kind, the name is passed to RemoveColumnByName on the new group and nothing is
            // copied.
            for (int colIndex = 0; colIndex < GetColumnCount(sourceData); colIndex++)
            {
                int kind = GetIntCell(sourceData, colIndex);
                if (kind == 1)
                {
                    string[] classNames = (string[])CloneArray(GetRow(sourceData, colIndex));
                    AddStringColumn(resultGroup, classNames, GetCell(sourceData, colIndex));
                }
                else if (kind == 2)
                {
                    double?[] numbers = (double?[])CloneArray(GetColumnValues(sourceData, colIndex));
                    AddDoubleColumn(resultGroup, numbers, GetCell(sourceData, colIndex));
                }
                else if (kind == 3)
                {
                    DateTime?[] dates = (DateTime?[])CloneArray(GetValueAt(sourceData, colIndex));
                    AddDateColumn(resultGroup, dates, GetCell(sourceData, colIndex));
                }
                else
                {
                    RemoveColumnByName(resultGroup, GetCell(sourceData, colIndex));
                }
            }
            Entries.Add(toKey, resultGroup);
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ExtractRangeValues(string p)
        {
            bool keepRows = HasVariable(AnalyticsPanel.Messages[259]);
            bool fromTop = HasVariable(AnalyticsPanel.Messages[260]);
            int count = GetIntVariable(AnalyticsPanel.Messages[261]);
            if (count <= 0 || Entries == null || !Entries.ContainsKey(CacheKey))
            {
                return null;
            }
            ColumnParser sourceGroup = Entries[CacheKey];
            ColumnParser filteredGroup = new ColumnParser();
            // These defaults cover keeping rows from the top. With 10 rows and count 3, the four
            // cases select rows 0–2 (keep top), 3–9 (drop top), 7–9 (keep bottom) and 0–6 (drop
            // bottom).
            int firstRow = 0;
            int lastRow = count - 1;
            int selectedCount = count;
            int rowCount = GetRowCount(sourceGroup);
            if (fromTop && !keepRows)
            {
                firstRow = count;
                lastRow = rowCount - 1;
                selectedCount = rowCount - count;
            }
            else if (!fromTop && keepRows)
            {
                firstRow = rowCount - count;
                lastRow = rowCount - 1;
                selectedCount = count;
            }
            else if (!fromTop && !keepRows)
            {
                firstRow = 0;
                lastRow = rowCount - 1 - count;
                selectedCount = rowCount - count;
            }
            // The clamping handles a count larger than the row count. With 5 rows and count 8,
            // keeping from the top gives rows 0–4. Dropping from the top moves firstRow to 4, and
            // selectedCount goes from -3 to 0, so no rows are kept.
            if (firstRow < 0)
            {
                firstRow = 0;
            }
            if (firstRow >= rowCount)
            {
                firstRow = rowCount - 1;
            }
            if (lastRow >= rowCount)
            {
                lastRow = rowCount - 1;
            }
            if (lastRow < firstRow)
            {
                lastRow = firstRow;
            }
            if (selectedCount > rowCount)
            {
                selectedCount = rowCount;
            }
            if (selectedCount < 0)
            {
                selectedCount = 0;
            }
            for (int i = 0; i < GetColumnCount(sourceGroup); i++)
            {
                // When selectedCount is 0, every column goes to the else branch, so no data is
                // copied into the new group. The column arrays are read directly by column index.
                if (selectedCount > 0 && GetIntCell(sourceGroup, i) == 1)
                {
                    string[] textData = new string[selectedCount];
                    string[] columnText = sourceGroup.TextColumns[i];
                    int textIndex = 0;
                    for (int rowIndex = firstRow; rowIndex <= lastRow; rowIndex++)
                    {
                        textData[textIndex] = columnText[rowIndex];
                        textIndex++;
                    }
                    AddStringColumn(filteredGroup, textData, GetCell(sourceGroup, i));
                }
                else if (selectedCount > 0 && GetIntCell(sourceGroup, i) == 2)
                {
                    double?[] columnData = new double?[selectedCount];
                    double?[] columnNumbers = sourceGroup.NumberColumns[i];
                    int dataIndex = 0;
                    for (int rowIndex = firstRow; rowIndex <= lastRow; rowIndex++)
                    {
                        columnData[dataIndex] = columnNumbers[rowIndex];
                        dataIndex++;
                    }
                    AddDoubleColumn(filteredGroup, columnData, GetCell(sourceGroup, i));
                }
                else if (selectedCount > 0 && GetIntCell(sourceGroup, i) == 3)
                {
                    DateTime?[] filteredData = new DateTime?[selectedCount];
                    DateTime?[] columnDates = sourceGroup.DateColumns[i];
                    int dateIndex = 0;
                    for (int rowIndex = firstRow; rowIndex <= lastRow; rowIndex++)
                    {
                        filteredData[dateIndex] = columnDates[rowIndex];
                        dateIndex++;
                    }
                    AddDateColumn(filteredGroup, filteredData, GetCell(sourceGroup, i));
                }
                else
                {
                    RemoveColumnByName(filteredGroup, GetCell(sourceGroup, i));
                }
            }
            // The indexer overwrites the current group in place. A column whose kind was not 1, 2
            // or 3 is not copied into the new group.
            Entries[CacheKey] = filteredGroup;
            return null;
        }
    }
}
