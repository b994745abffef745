/*
 * Pairs the rows of this table with the rows of a source table and writes one output column for
 * each of this table's columns into a result table. AeqkYk first makes sure every key column
 * exists here and gives untyped columns the source column's type. It then pairs rows, by position
 * when there are no keys, or else by hashing normalised key values on both sides and confirming
 * each candidate pair with JoinKeysEqual. The pairing in matchedRows drives the output pass.
 * There, number columns can be combined with the first paired source value, and date columns can
 * become floored elapsed time. The method returns null on success, or a message string when a key
 * column cannot be found or cancellation is requested.
 */
using ExcelDna.Integration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows;
using System.Reflection.Metadata;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.aeCore;

namespace PririTia
{
    public partial class aeTable
    {
        /// <summary>
        /// The method changes this table before reading it: it may remove a column, add key columns
        /// and replace untyped columns with typed empty arrays. resultTable gets its columns in
        /// this table's column order. A cancellation seen after the first output column has been
        /// added leaves the columns written so far in place.
        /// </summary>
        public async Task<string> AeqkYk(aeTable sourceTable, aeTable resultTable, List<string> keyColumns, string timeOperation, string arithmeticOperation, bool ignoreCase, bool ignoreSpaces, CancellationTokenSource cts)
        {
            // Maps each own column name to its column key. TryAdd keeps the first key when two
            // columns share a name.
            Dictionary<string, int> columnIndexByName = new();
            Dictionary<string, int> sourceColumnIndexByName = new();
            // Maps a combined key hash to the own row indices that produced it, in ascending row
            // order.
            Dictionary<int, List<int>> rowsByKeyHash = new();
            // Maps an own row index to the source rows paired with it. Rows with no pairing have
            // no entry, and the output pass leaves them null.
            SortedList<int, List<int>> matchedRows = new();
            // A table with no rows whose only column has an empty name loses that column here,
            // before any key columns are added to it.
            if (RowCount == 0 && ColumnNames.Count == 1 && ColumnNames[0] == string.Empty)
            {
                RemoveColumn(0);
            }

            // Key names are matched against column names with Equals, which is ordinal and
            // case-sensitive. A key name not found here is added through AddEmptyColumn, so the
            // lookups below can find it.
            for (int i = 0; i < keyColumns.Count; i++)
            {
                int columnIndex = -1;
                foreach (int key in ColumnNames.Keys)
                {
                    if (keyColumns[i].Equals(ColumnNames[key]))
                    {
                        columnIndex = key;
                        break;
                    }
                }
                if (columnIndex < 0)
                {
                    AddEmptyColumn(keyColumns[i]);
                }
            }
            // This map is built after the key columns have been added, so it includes them.
            foreach (int key in ColumnNames.Keys)
            {
                string columnName = ColumnNames[key];
                columnIndexByName.TryAdd(columnName, key);
            }
            SortedDictionary<int, string> sourceNames = sourceTable.ColumnNames;
            List<int> mismatchedColumns = new();
            // Each source column is checked against the own column of the same name, so that own
            // columns with type 0 can take on the source type.
            foreach (int sourceKey in sourceNames.Keys)
            {
                string sourceName = sourceNames[sourceKey];
                sourceColumnIndexByName.TryAdd(sourceName, sourceKey);
                if (keyColumns.Contains(sourceName))
                {
                    int keyIndex;
                    if (columnIndexByName.TryGetValue(sourceName, out keyIndex))
                    {
                        int ownType = ColumnTypeCodes[keyIndex];
                        int sourceType = sourceTable.GetColumnType(sourceKey);
                        // An own key column with type 0 is replaced by an all-null array of the
                        // source column's type, RowCount long. Example: if the key "Id" was just
                        // added and the source "Id" holds numbers (type 2), the own column becomes
                        // double?[RowCount]. The hashing and output steps then treat it as a
                        // number column.
                        if (ownType == 0)
                        {
                            if (sourceType == 1) SetColumn(keyIndex, new string[RowCount]);
                            else if (sourceType == 2) SetColumn(keyIndex, new double?[RowCount]);
                            else if (sourceType == 3) SetColumn(keyIndex, new DateTime?[RowCount]);
                        }
                    }
                }
                else
                {
                    // Non-key columns take on the source type in the same way when their own type
                    // is 0. A source column with no own counterpart adds no column here.
                    int valueIndex;
                    if (columnIndexByName.TryGetValue(sourceName, out valueIndex))
                    {
                        int ownType = ColumnTypeCodes[valueIndex];
                        int sourceType = sourceTable.GetColumnType(sourceKey);
                        if (ownType == 0)
                        {
                            if (sourceType == 1) SetColumn(valueIndex, new string[RowCount]);
                            else if (sourceType == 2) SetColumn(valueIndex, new double?[RowCount]);
                            else if (sourceType == 3) SetColumn(valueIndex, new DateTime?[RowCount]);
                        }
                        if (ownType != 0 && sourceType != 0 && ownType != sourceType) mismatchedColumns.Add(sourceKey);
                    }
                    else mismatchedColumns.Add(sourceKey);
                }
            }

            int sourceColumnCount = sourceTable.ColumnNames.Count;
            // With no key columns, rows are paired by position, up to the shorter table. Example:
            // 5 own rows and 3 source rows pair 0–0, 1–1 and 2–2, and own rows 3 and 4 stay
            // unpaired.
            if (keyColumns.Count == 0)
            {
                int rowCount = RowCount;
                if (sourceTable.RowCount < rowCount) rowCount = sourceTable.RowCount;
                for (int i = 0; i < rowCount; i++)
                {
                    List<int> rows = new();
                    rows.Add(i);
                    matchedRows.Add(i, rows);
                }
            }
            else
            {
                int keyCount = keyColumns.Count;
                // keyHashes[row, k] holds the hash of key k for each own row. A null cell, or a
                // column of a type not handled below, leaves its slot at the default 0.
                int[,] keyHashes = new int[RowCount, keyCount];
                int[] keyIndex = new int[keyCount];
                for (int i = 0; i < keyCount; i++)
                {
                    int columnIndex = -1;
                    foreach (int key in ColumnNames.Keys)
                    {
                        if (keyColumns[i].Equals(ColumnNames[key]))
                        {
                            columnIndex = key;
                            break;
                        }
                    }
                    if (columnIndex < 0)
                    {
                        // This message string is returned when a key name is not among this
                        // table's column names. In that case resultTable has not been touched.
                        return Strings.Tables.Rows1028;
                    }
                    keyIndex[i] = columnIndex;

                    int columnType = ColumnTypeCodes[columnIndex];
                    // Type codes 1, 2 and 3 select the text, number and date stores. Any other
                    // code leaves the hashes for this key at 0.
                    if (columnType == 1)
                    {
                        string[] texts;
                        if (TextData.TryGetValue(columnIndex, out texts))
                        {
                            // j counts every cell, including nulls, so each hash lands on the row
                            // it came from.
                            int j = 0;
                            foreach (string text in texts)
                            {
                                if (text != null)
                                {
                                    // Text keys are normalised by NormalizeKeyText with the case and space
                                    // options before hashing, so both sides must go through the
                                    // same call for matches to line up.
                                    keyHashes[j, i] = NormalizeKeyText(text, ignoreCase, ignoreSpaces).GetHashCode();
                                }
                                j++;
                            }
                        }
                    }
                    else if (columnType == 2)
                    {
                        double?[] numbers;
                        if (NumberData.TryGetValue(columnIndex, out numbers))
                        {
                            int j = 0;
                            foreach (double? number in numbers)
                            {
                                if (number != null)
                                {
                                    // A nullable double that has a value hashes the same as its
                                    // underlying double, so the same number on both sides gives
                                    // the same hash.
                                    keyHashes[j, i] = number.GetHashCode();
                                }
                                j++;
                            }
                        }
                    }
                    else if (columnType == 3)
                    {
                        DateTime?[] dates;
                        if (DateData.TryGetValue(columnIndex, out dates))
                        {
                            int j = 0;
                            foreach (DateTime? date in dates)
                            {
                                if (date != null)
                                {
                                    // Dates are hashed as stored, with no normalising, so two date
                                    // values must be exactly equal for their hashes to agree.
                                    keyHashes[j, i] = date.GetHashCode();
                                }
                                j++;
                            }
                        }
                    }
                }
                // Rows are grouped by a combined hash of all their key hashes, taken in keyColumns
                // order. Rows whose keys collide on this hash fall into the same group, and key
                // values are compared again when source rows are paired.
                for (int i = 0; i < RowCount; i++)
                {
                    HashCode rowHash = new();
                    for (int j = 0; j < keyCount; j++)
                    {
                        rowHash.Add(keyHashes[i, j]);
                    }
                    // Example: if own rows 0 and 4 both have the keys ("A", 5), they give the same
                    // combined hash h, and rowsByKeyHash[h] becomes [0, 4].
                    int hash = rowHash.ToHashCode();
                    List<int> rows;
                    if (rowsByKeyHash.TryGetValue(hash, out rows))
                    {
                        rows.Add(i);
                        rowsByKeyHash[hash] = rows;
                    }
                    else
                    {
                        List<int> newRows = new();
                        newRows.Add(i);
                        rowsByKeyHash.Add(hash, newRows);
                    }
                }
                int sourceRowCount = sourceTable.RowCount;
                int sourceKeyCount = keyColumns.Count;
                // Source hashes use the same layout as the own hashes, with key positions in
                // keyColumns order. This makes key k on one side line up with key k on the other.
                int[,] sourceKeyHashes = new int[sourceRowCount, sourceKeyCount];
                int[] sourceKeyIndex = new int[sourceKeyCount];
                for (int i = 0; i < sourceKeyCount; i++)
                {
                    int sourceColumn = -1;
                    foreach (int key in sourceNames.Keys)
                    {
                        if (keyColumns[i].Equals(sourceNames[key]))
                        {
                            sourceColumn = key;
                            break;
                        }
                    }
                    // If the source has no column with a key's name, sourceColumn stays -1, the
                    // type stays 0, and every source hash slot for that key stays 0.
                    int sourceType = 0;
                    sourceKeyIndex[i] = sourceColumn;
                    if (sourceColumn >= 0) sourceType = sourceTable.GetColumnType(sourceColumn);
                    if (sourceType == 1)
                    {
                        string[] texts = sourceTable.GetTextColumn(sourceColumn);
                        // The loop runs over the column array's own length, and row j of the array
                        // fills row j of sourceKeyHashes.
                        for (int j = 0; j < texts.Length; j++)
                        {
                            string text = texts[j];
                            if (text != null)
                            {
                                sourceKeyHashes[j, i] = NormalizeKeyText(text, ignoreCase, ignoreSpaces).GetHashCode();
                            }
                        }
                    }
                    else if (sourceType == 2)
                    {
                        double?[] numbers = sourceTable.GetNumberColumn(sourceColumn);
                        for (int j = 0; j < numbers.Length; j++)
                        {
                            double? number = numbers[j];
                            if (number != null)
                            {
                                sourceKeyHashes[j, i] = number.GetHashCode();
                            }
                        }
                    }
                    else if (sourceType == 3)
                    {
                        DateTime?[] dates = sourceTable.GetDateColumn(sourceColumn);
                        for (int j = 0; j < dates.Length; j++)
                        {
                            DateTime? date = dates[j];
                            if (date != null)
                            {
                                sourceKeyHashes[j, i] = date.GetHashCode();
                            }
                        }
                    }
                }
                for (int i = 0; i < sourceRowCount; i++)
                {
                    HashCode sourceRowHash = new();
                    for (int j = 0; j < sourceKeyCount; j++)
                    {
                        sourceRowHash.Add(sourceKeyHashes[i, j]);
                    }
                    // The source keys are combined in the same order as the own keys, so equal key
                    // values give the same hash on both sides.
                    int hash = sourceRowHash.ToHashCode();
                    List<int> ownRows;
                    // Each row here collects every source row with equal key values. Source rows
                    // are added in ascending order, and only the first is used below.
                    if (rowsByKeyHash.TryGetValue(hash, out ownRows))
                    {
                        foreach (int ownRow in ownRows)
                        {
                            // JoinKeysEqual compares the actual key values through keyIndex and
                            // sourceKeyIndex with the same case and space options. This removes
                            // pairs that only share a hash. One source row can pair with several
                            // own rows. Example: if source row 7 equals both own rows 0 and 4,
                            // then 7 is added to matchedRows[0] and to matchedRows[4].
                            if (!JoinKeysEqual(this, keyIndex, ownRow, sourceTable, sourceKeyIndex, i, ignoreCase, ignoreSpaces)) continue;
                            List<int> matches;
                            if (matchedRows.TryGetValue(ownRow, out matches))
                            {
                                matches.Add(i);
                                matchedRows[ownRow] = matches;
                            }
                            else
                            {
                                List<int> newMatches = new();
                                newMatches.Add(i);
                                matchedRows.Add(ownRow, newMatches);
                            }
                        }
                    }
                }
            }
            // Cancellation is checked once here, after all pairing and before any output is
            // written. Task.Yield makes the method yield before it returns the message.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return Strings.AnalyticsOperation.EqualWasInterrupted;
            }

            // j is used both as the loop position and as the column key, so the columns are read
            // as keys 0 to Count − 1.
            for (int j = 0; j < ColumnNames.Count; j++)
            {
                if (ColumnTypeCodes[j] == 1)
                {
                    string[] texts = TextData[j];
                    // Text columns go to the result as they are. No pairing or arithmetic is
                    // applied to them.
                    resultTable.addColumn(texts, ColumnNames[j]);
                }
                else if (ColumnTypeCodes[j] == 2)
                {
                    double?[] values = NumberData[j];
                    bool sourceFound = false;
                    double?[] sourceValues = null;
                    // The source column is matched by name. A non-numeric source column is read
                    // through ColumnAsNumbers instead of GetNumberColumn.
                    for (int i = 0; i < sourceColumnCount; i++)
                    {
                        // The first source column whose label equals this column's name is used.
                        // If none matches, sourceFound stays false and every computed cell for
                        // this column stays null.
                        if (sourceTable.GetColumnLabel(i) == ColumnNames[j])
                        {
                            if (sourceTable.GetColumnType(i) == 2) sourceValues = sourceTable.GetNumberColumn(i);
                            else sourceValues = sourceTable.ColumnAsNumbers(i);
                            sourceFound = true; break;
                        }
                    }
                    // "None" is matched with ==, while the operations are matched without regard
                    // to case. An operation name that matches none of the four gives a column that
                    // is all null.
                    if (arithmeticOperation == Strings.Tables.None)
                    {
                        resultTable.addColumn(values, ColumnNames[j]);
                    }
                    else
                    {
                        // Every result cell starts as null. Only own rows that have a pairing and
                        // a source column get a value.
                        double?[] results = new double?[RowCount];
                        if (arithmeticOperation.Equals(Strings.Tables.ArithmeticSubtract, StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                // GetValueOrDefault turns null into 0 on both sides, so a paired
                                // row with an empty cell still gets a number. Example: an own
                                // value of 12 and a source value of 5 give 7, and an empty own
                                // cell with a source value of 5 gives −5.
                                double? current = values[i].GetValueOrDefault();
                                List<int> matches;
                                if (sourceFound && current != null && matchedRows.TryGetValue(i, out matches))
                                {
                                    if (matches.Count > 0)
                                    {
                                        // Only the first paired source row is used, which is the
                                        // lowest source index because source rows were added in
                                        // ascending order.
                                        int sourceRow = matches[0];
                                        double? previous = sourceValues[sourceRow].GetValueOrDefault();
                                        results[i] = current - previous;
                                    }
                                }
                            }
                        }
                        else if (arithmeticOperation.Equals(Strings.Tables.ArithmeticPercentChange, StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                // Percent change is kept as a fraction and not multiplied by 100.
                                // Example: 12 against 10 gives (12 − 10) / 10 = 0.2. A source
                                // value of 0 gives null, and a null source value leaves the cell
                                // null.
                                double? current = values[i];
                                List<int> matches;
                                if (sourceFound && current != null && matchedRows.TryGetValue(i, out matches))
                                {
                                    if (matches.Count > 0)
                                    {
                                        int sourceRow = matches[0];
                                        double? previous = sourceValues[sourceRow];
                                        if (previous != null)
                                            if (previous != 0.0 && previous.HasValue) results[i] = (current - previous) / previous;
                                            else results[i] = null;
                                    }
                                }
                            }
                        }
                        else if (arithmeticOperation.Equals(Strings.Tables.ArithmeticPercentDifference, StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                // This operation gives the own value as a percentage of the source
                                // value. Example: 12 against 10 gives 100 × 12 / 10 = 120. A
                                // source value of 0 gives null.
                                double? current = values[i];
                                List<int> matches;
                                if (sourceFound && current != null && matchedRows.TryGetValue(i, out matches))
                                {
                                    if (matches.Count > 0)
                                    {
                                        int sourceRow = matches[0];
                                        double? previous = sourceValues[sourceRow];
                                        if (previous != null)
                                            if (previous != 0.0 && previous.HasValue) results[i] = 100 * current / previous;
                                            else results[i] = null;
                                    }
                                }
                            }
                        }
                        else if (arithmeticOperation.Equals(Strings.Tables.ArithmeticDivide, StringComparison.OrdinalIgnoreCase))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                // Example: 12 against 10 gives 1.2. Division by a source value of
                                // 0 is avoided by writing null instead.
                                double? current = values[i];
                                List<int> matches;
                                if (sourceFound && current != null && matchedRows.TryGetValue(i, out matches))
                                {
                                    if (matches.Count > 0)
                                    {
                                        int sourceRow = matches[0];
                                        double? previous = sourceValues[sourceRow];
                                        if (previous != null)
                                            if (previous != 0.0 && previous.HasValue) results[i] = current / previous;
                                            else results[i] = null;
                                    }
                                }
                            }
                        }
                        resultTable.addColumn(results, ColumnNames[j]);
                    }
                }
                else if (ColumnTypeCodes[j] == 3)
                {
                    DateTime?[] dates = DateData[j];
                    bool sourceFound = false;
                    // Date columns follow the same rule: the first source column with a matching
                    // label is used, and with no match every elapsed cell stays null.
                    DateTime?[] sourceDates = null;
                    for (int i = 0; i < sourceColumnCount; i++)
                    {
                        if (sourceTable.GetColumnLabel(i) == ColumnNames[j])
                        {
                            // A source column that is not a date column is read through ColumnAsDates
                            // so it can still be subtracted as a date.
                            if (sourceTable.GetColumnType(i) == 3) sourceDates = sourceTable.GetDateColumn(i);
                            else sourceDates = sourceTable.ColumnAsDates(i);
                            sourceFound = true; break;
                        }
                    }
                    // With no time operation, the own dates go to the result as they are.
                    if (timeOperation == Strings.Tables.None)
                    {
                        resultTable.addColumn(dates, ColumnNames[j]);
                    }
                    else
                    {
                        // Any time operation turns the output column from dates into numbers that
                        // hold whole elapsed units.
                        double?[] elapsed = new double?[RowCount];
                        // The unit is found with Contains and checked in the order seconds,
                        // minutes, hours, days, so the first unit contained in timeOperation wins.
                        // If none is contained, the column is all null.
                        if (timeOperation.Contains(Strings.Tables.AtimeSeconds))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                double? result = null;
                                DateTime? current = dates[i];
                                List<int> matches;
                                if (sourceFound && current != null && matchedRows.TryGetValue(i, out matches))
                                {
                                    if (matches.Count > 0)
                                    {
                                        int sourceRow = matches[0];
                                        DateTime? previous = sourceDates[sourceRow];
                                        if (previous != null)
                                        {
                                            // Both casts are reached only after current and
                                            // previous have been checked for null. The span is the
                                            // own date minus the source date, so it is negative
                                            // when the source date is later.
                                            TimeSpan span = (DateTime)current - (DateTime)previous;
                                            // Math.Floor rounds toward negative infinity. Example:
                                            // 90.7 seconds gives 90, and −0.5 seconds gives −1.
                                            result = Math.Floor(span.TotalSeconds);
                                        }
                                    }
                                }
                                elapsed[i] = result;
                            }
                        }
                        else if (timeOperation.Contains(Strings.Tables.AtimeMinutes))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                double? result = null;
                                DateTime? current = dates[i];
                                List<int> matches;
                                if (sourceFound && current != null && matchedRows.TryGetValue(i, out matches))
                                {
                                    if (matches.Count > 0)
                                    {
                                        int sourceRow = matches[0];
                                        DateTime? previous = sourceDates[sourceRow];
                                        if (previous != null)
                                        {
                                            TimeSpan span = (DateTime)current - (DateTime)previous;
                                            // Example: a span of 150 seconds is 2.5 minutes, which
                                            // floors to 2. A span of −150 seconds floors to −3.
                                            result = Math.Floor(span.TotalMinutes);
                                        }
                                    }
                                }
                                elapsed[i] = result;
                            }
                        }
                        else if (timeOperation.Contains(Strings.Tables.AtimeHours))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                double? result = null;
                                DateTime? current = dates[i];
                                List<int> matches;
                                if (sourceFound && current != null && matchedRows.TryGetValue(i, out matches))
                                {
                                    if (matches.Count > 0)
                                    {
                                        int sourceRow = matches[0];
                                        DateTime? previous = sourceDates[sourceRow];
                                        if (previous != null)
                                        {
                                            TimeSpan span = (DateTime)current - (DateTime)previous;
                                            // Example: 90 minutes is 1.5 hours, which floors to 1.
                                            // −90 minutes floors to −2.
                                            result = Math.Floor(span.TotalHours);
                                        }
                                    }
                                }
                                elapsed[i] = result;
                            }
                        }
                        else if (timeOperation.Contains(Strings.Tables.AtimeDays))
                        {
                            for (int i = 0; i < RowCount; i++)
                            {
                                double? result = null;
                                DateTime? current = dates[i];
                                List<int> matches;
                                if (sourceFound && current != null && matchedRows.TryGetValue(i, out matches))
                                {
                                    if (matches.Count > 0)
                                    {
                                        int sourceRow = matches[0];
                                        DateTime? previous = sourceDates[sourceRow];
                                        if (previous != null)
                                        {
                                            TimeSpan span = (DateTime)current - (DateTime)previous;
                                            // Example: 36 hours is 1.5 days, which floors to 1.
                                            // Any span shorter than a full day but still positive
                                            // gives 0.
                                            result = Math.Floor(span.TotalDays);
                                        }
                                    }
                                }
                                elapsed[i] = result;
                            }
                        }
                        // The elapsed column keeps the own column's name, so the result has the
                        // same column names in the same order as this table.
                        resultTable.addColumn(elapsed, ColumnNames[j]);
                    }
                }
                else
                {
                    // Columns of any other type code go to the result as empty columns that keep
                    // their names.
                    resultTable.AddEmptyColumn(ColumnNames[j]);
                }
                // Cancellation is checked after each column has been added, so an interrupted run
                // leaves resultTable with the columns up to and including this one.
                if (cts.IsCancellationRequested)
                {
                    return Strings.AnalyticsOperation.EqualWasInterrupted;
                }
            }
            // null means every column was written. Callers treat any non-null string as a message.
            return null;

        }


    }
}
