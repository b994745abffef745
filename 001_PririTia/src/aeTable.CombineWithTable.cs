/*
 * Computes a new numeric column on this table by pairing each of its rows with rows of another
 * table and applying a named arithmetic or date-difference operation to one column from each side.
 * With no key columns, rows are paired by position; otherwise both tables' key values are hashed
 * per row, this table's rows are bucketed by the combined hash, and each candidate pair is
 * confirmed with JoinKeysEqual before it is recorded. Before matching, missing key columns are
 * added here, and any shared or key column with type code 0 is given an empty typed array that
 * follows the other table's type. Only the first matched row of the other table feeds each result.
 * The method returns a raldaDex.g message on the first failed check and null once the column is
 * added.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class aeTable
    {
        /// <summary>
        /// Returns null on success, otherwise the message from raldaDex.g for the first check that
        /// fails; the new column always holds one result per row of this table.
        /// </summary>
        public async Task<string> CombineWithTableColumn(aeTable otherTable, List<string> keyColumns, bool ignoreCase, bool ignoreSpaces, string columnName, string otherColumnName, string newColumnName, string operation, CancellationTokenSource cts)
        {
            // Maps each column name of this table to its key; it is filled only after any missing
            // key columns have been added, so every key name is present.
            Dictionary<string, int> columnIndexes = new Dictionary<string, int>();
            // Buckets this table's row indexes by the combined hash of their key values; rows with
            // equal hashes share one list.
            Dictionary<int, List<int>> rowsByHash = new Dictionary<int, List<int>>();
            // Maps a row of this table to the rows of the other table that matched it, in
            // ascending order of the other table's rows. A row with no match has no entry, which
            // later yields a null result for that row.
            SortedList<int, List<int>> matches = new SortedList<int, List<int>>();
            // An empty table whose only column has an empty name is cleared first, so the key
            // columns added below are not placed beside that blank column.
            if (this.RowCount == 0 && ColumnNames.Count == 1 && ColumnNames[0] == string.Empty)
            {
                this.RemoveColumn(0);
            }

            // Each key column missing from this table is added as an empty column, so the key
            // lookups further down find every key name here.
            for (int i = 0; i < keyColumns.Count; i++)
            {
                int found = -1;
                foreach (int key in ColumnNames.Keys)
                {
                    if (keyColumns[i].Equals(ColumnNames[key]))
                    {
                        found = key;
                        break;
                    }
                }

                if (found < 0)
                {
                    this.AddEmptyColumn(keyColumns[i]);
                }
            }

            // TryAdd keeps the first key seen for a name, so when two columns share a name, the
            // one with the lowest key is used.
            foreach (int key in ColumnNames.Keys)
            {
                string name = this.ColumnNames[key];
                columnIndexes.TryAdd(name, key);
            }

            // Columns of the other table are walked to give typed storage to matching columns here
            // that still have type code 0. Codes 1, 2 and 3 pair with string, double? and
            // DateTime? arrays, as the SetColumn calls show.
            SortedDictionary<int, string> otherColumns = otherTable.ColumnNames;
            foreach (int otherKey in otherColumns.Keys)
            {
                string otherName = otherColumns[otherKey];
                if (keyColumns.Contains(otherName))
                {
                    if (!columnIndexes.TryGetValue(otherName, out var index))
                    {
                        continue;
                    }

                    // A key column already typed here keeps its type even when the other table's
                    // column has a different code.
                    int type = ColumnTypeCodes[index];
                    int otherType = otherTable.GetColumnType(otherKey);
                    if (type == 0)
                    {
                        if (otherType == 1)
                        {
                            SetColumn(index, new string[RowCount]);
                        }
                        else if (otherType == 2)
                        {
                            SetColumn(index, new double?[RowCount]);
                        }
                        else if (otherType == 3)
                        {
                            SetColumn(index, new DateTime?[RowCount]);
                        }
                    }
                }
                else if (columnIndexes.TryGetValue(otherName, out var sharedIndex))
                {
                    // A non-key column that shares its name with the other table is given the same
                    // typed storage, so it has the other table's type code when it is later used
                    // as the source column.
                    int type = ColumnTypeCodes[sharedIndex];
                    int otherType = otherTable.GetColumnType(otherKey);
                    if (type == 0)
                    {
                        if (otherType == 1)
                        {
                            SetColumn(sharedIndex, new string[RowCount]);
                        }
                        else if (otherType == 2)
                        {
                            SetColumn(sharedIndex, new double?[RowCount]);
                        }
                        else if (otherType == 3)
                        {
                            SetColumn(sharedIndex, new DateTime?[RowCount]);
                        }
                    }
                }
            }

            // Without key columns, row i pairs with row i of the other table up to the shorter
            // table. For example, 5 rows here and 3 there give matches for rows 0 to 2, and rows 3
            // and 4 get null results.
            if (keyColumns.Count == 0)
            {
                int rowCount = RowCount;
                if (otherTable.RowCount < rowCount)
                {
                    rowCount = otherTable.RowCount;
                }

                for (int row = 0; row < rowCount; row++)
                {
                    List<int> matchedRows = new List<int> { row };
                    matches.Add(row, matchedRows);
                }
            }
            else
            {
                int keyCount = keyColumns.Count;
                // One hash per row and key column. Cells that stay at 0 are null values or rows
                // past the end of the column's array, so such rows all hash alike and are left to
                // JoinKeysEqual to tell apart.
                int[,] rowHashes = new int[RowCount, keyCount];
                int[] keyIndex = new int[keyCount];
                for (int k = 0; k < keyCount; k++)
                {
                    // The key is found by name among this table's columns; keyIndex keeps the
                    // column key for each key position so JoinKeysEqual can compare the actual
                    // values later.
                    int column = -1;
                    foreach (int key in ColumnNames.Keys)
                    {
                        if (keyColumns[k].Equals(ColumnNames[key]))
                        {
                            column = key;
                            break;
                        }
                    }
                    keyIndex[k] = column;

                    // If this returns, columns added and types set above stay on the table.
                    if (column < 0)
                    {
                        return raldaDex.g[1047];
                    }

                    // A column whose code is not 1, 2 or 3, or whose typed array is absent, leaves
                    // its hashes at 0 for every row.
                    int type = ColumnTypeCodes[column];
                    if (type == 1)
                    {
                        // Text keys pass through NormalizeKeyText with the case and space options before
                        // hashing, so values differing only in those can match; the other table
                        // applies the same options.
                        if (TextData.TryGetValue(column, out var strings))
                        {
                            int length = strings.Length;
                            for (int row = 0; row < length; row++)
                            {
                                string text = strings[row];
                                if (text != null)
                                {
                                    rowHashes[row, k] = NormalizeKeyText(text, ignoreCase, ignoreSpaces).GetHashCode();
                                }
                            }
                        }
                    }
                    else if (type == 2)
                    {
                        if (NumberData.TryGetValue(column, out var numbers))
                        {
                            int length = numbers.Length;
                            for (int row = 0; row < length; row++)
                            {
                                // Numbers and dates are hashed as they are, with no normalizing,
                                // so for example 1.0 and 1.0000001 land in different buckets.
                                if (numbers[row].HasValue)
                                {
                                    rowHashes[row, k] = numbers[row].GetHashCode();
                                }
                            }
                        }
                    }
                    else if (type == 3 && DateData.TryGetValue(column, out var dates))
                    {
                        int length = dates.Length;
                        for (int row = 0; row < length; row++)
                        {
                            if (dates[row].HasValue)
                            {
                                rowHashes[row, k] = dates[row].GetHashCode();
                            }
                        }
                    }
                }

                // Rows whose combined key hashes are equal share one bucket; key values are
                // compared again when rows of the other table are matched.
                for (int row = 0; row < RowCount; row++)
                {
                    // HashCode mixes the per-key hashes in key order, so the same values under a
                    // different key order give a different combined hash.
                    HashCode hashCode = default(HashCode);
                    for (int k = 0; k < keyCount; k++)
                    {
                        hashCode.Add(rowHashes[row, k]);
                    }

                    int rowHash = hashCode.ToHashCode();
                    // The list is changed in place; writing it back to the dictionary stores the
                    // same reference again.
                    if (rowsByHash.TryGetValue(rowHash, out var rows))
                    {
                        rows.Add(row);
                        rowsByHash[rowHash] = rows;
                    }
                    else
                    {
                        List<int> rows2 = new List<int> { row };
                        rowsByHash.Add(rowHash, rows2);
                    }
                }

                // The other table is hashed with the same layout and the same key order as this
                // table, so equal key values give equal combined hashes on both sides.
                int otherRowCount = otherTable.RowCount;
                int otherKeyCount = keyColumns.Count;
                int[,] otherRowHashes = new int[otherRowCount, otherKeyCount];
                int[] otherKeyIndex = new int[otherKeyCount];
                for (int k = 0; k < otherKeyCount; k++)
                {
                    int otherColumn = -1;
                    foreach (int key in otherColumns.Keys)
                    {
                        if (keyColumns[k].Equals(otherColumns[key]))
                        {
                            otherColumn = key;
                            break;
                        }
                    }
                    otherKeyIndex[k] = otherColumn;

                    // A key name missing from the other table leaves type 0 and all hashes 0 for
                    // that key position; otherKeyIndex then holds -1 for it.
                    int otherType = 0;
                    if (otherColumn >= 0)
                    {
                        otherType = otherTable.GetColumnType(otherColumn);
                    }

                    if (otherType == 1)
                    {
                        string[] strings = otherTable.GetTextColumn(otherColumn);
                        int length = strings.Length;
                        for (int row = 0; row < length; row++)
                        {
                            string text = strings[row];
                            if (text != null)
                            {
                                otherRowHashes[row, k] = NormalizeKeyText(text, ignoreCase, ignoreSpaces).GetHashCode();
                            }
                        }
                    }
                    else if (otherType == 2)
                    {
                        double?[] numbers = otherTable.GetNumberColumn(otherColumn);
                        int length = numbers.Length;
                        for (int row = 0; row < length; row++)
                        {
                            if (numbers[row].HasValue)
                            {
                                otherRowHashes[row, k] = numbers[row].GetHashCode();
                            }
                        }
                    }
                    else if (otherType == 3)
                    {
                        System.DateTime?[] dates = otherTable.GetDateColumn(otherColumn);
                        int length = dates.Length;
                        for (int row = 0; row < length; row++)
                        {
                            if (dates[row].HasValue)
                            {
                                otherRowHashes[row, k] = dates[row].GetHashCode();
                            }
                        }
                    }
                }

                // Each row of the other table is looked up in the buckets. One row there can match
                // several rows here, and one row here can collect several rows there.
                for (int otherRow = 0; otherRow < otherRowCount; otherRow++)
                {
                    HashCode hashCode2 = default(HashCode);
                    for (int k = 0; k < otherKeyCount; k++)
                    {
                        hashCode2.Add(otherRowHashes[otherRow, k]);
                    }

                    int otherRowHash = hashCode2.ToHashCode();
                    if (rowsByHash.TryGetValue(otherRowHash, out var rows))
                    {
                        foreach (int row in rows)
                        {
                            // Equal hashes do not prove equal keys, so each candidate pair is
                            // checked on the real values under the same case and space options
                            // before it counts.
                            if (!JoinKeysEqual(this, keyIndex, row, otherTable, otherKeyIndex, otherRow, ignoreCase, ignoreSpaces)) continue;
                            // Other rows are visited in ascending order, so each list stays sorted
                            // and its first entry is the lowest matching row of the other table.
                            if (matches.TryGetValue(row, out var matchedRows))
                            {
                                matchedRows.Add(otherRow);
                                matches[row] = matchedRows;
                            }
                            else
                            {
                                List<int> matchedRows2 = new List<int> { otherRow };
                                matches.Add(row, matchedRows2);
                            }
                        }
                    }
                }
            }

            // The source column is looked up after matching, so a wrong column name is reported
            // only after the work above is done and any key columns have been added.
            int columnIndex = -1;
            // Keys 0 up to Count-1 are read by indexer, which assumes column keys run from zero
            // without gaps; a missing key in that range makes the indexer throw
            // KeyNotFoundException.
            for (int i = 0; i < ColumnNames.Count; i++)
            {
                if (ColumnNames[i] == columnName)
                {
                    columnIndex = i;
                    break;
                }
            }

            if (columnIndex == -1)
            {
                return raldaDex.g[1053];
            }

            // The same contiguous-key lookup is used on the other table's columns.
            int otherColumnIndex = -1;
            for (int i = 0; i < otherTable.ColumnNames.Count; i++)
            {
                if (otherTable.ColumnNames[i] == otherColumnName)
                {
                    otherColumnIndex = i;
                    break;
                }
            }

            if (otherColumnIndex == -1)
            {
                return raldaDex.g[1054];
            }

            // Cancellation is checked only at this point, once between matching and computing; no
            // check runs inside the loops above or below.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            // The first four operations need the whole name to match, ignoring case. The four date
            // operations further down match a case-sensitive substring and are tried in order, so
            // the first one contained in the operation wins.
            if (operation.Equals(raldaDex.g[1040], StringComparison.OrdinalIgnoreCase))
            {
                if (ColumnTypeCodes[columnIndex] != 2)
                {
                    return raldaDex.g[1055];
                }

                if (otherTable.GetColumnType(otherColumnIndex) != 2)
                {
                    return raldaDex.g[1056];
                }

                double?[] values = NumberData[columnIndex];
                double?[] otherValues = otherTable.GetNumberColumn(otherColumnIndex);
                double?[] results = new double?[RowCount];
                for (int row = 0; row < RowCount; row++)
                {
                    double? result = null;
                    // In this operation a null on either side counts as 0, so the only null result
                    // is a row with no match. For example, null here and 5 there gives -5.
                    double? value = values[row].GetValueOrDefault();
                    if (matches.TryGetValue(row, out var matchedRows))
                    {
                        if (matchedRows.Count > 0)
                        {
                            double? otherValue = otherValues[matchedRows[0]].GetValueOrDefault();
                            // Only the first matched row is used; later matches for the same row
                            // are ignored. For example, 12 here and 7 there gives 5.
                            result = value - otherValue;
                        }
                    }

                    results[row] = result;
                }

                addColumn(results, newColumnName);
            }
            else if (operation.Equals(raldaDex.g[1043], StringComparison.OrdinalIgnoreCase))
            {
                if (ColumnTypeCodes[columnIndex] != 2)
                {
                    return raldaDex.g[1055];
                }

                if (otherTable.GetColumnType(otherColumnIndex) != 2)
                {
                    return raldaDex.g[1056];
                }

                double?[] values = NumberData[columnIndex];
                double?[] otherValues = otherTable.GetNumberColumn(otherColumnIndex);
                double?[] results = new double?[RowCount];
                for (int row = 0; row < RowCount; row++)
                {
                    double? result = null;
                    double? value = values[row];
                    // From here on, a null value on either side or no match gives a null result.
                    if (value.HasValue && matches.TryGetValue(row, out var matchedRows))
                    {
                        if (matchedRows.Count > 0)
                        {
                            double? otherValue = otherValues[matchedRows[0]];
                            if (otherValue.HasValue)
                            {
                                // A zero in the other table gives null instead of an infinity or
                                // NaN.
                                if (otherValue.Value != 0.0)
                                {
                                    // Relative change against the other value: 120 here and 100
                                    // there give (120 - 100) / 100 = 0.2.
                                    result = (value - otherValue) / otherValue;
                                }
                            }
                        }
                    }

                    results[row] = result;
                }

                addColumn(results, newColumnName);
            }
            else if (operation.Equals(raldaDex.g[1042], StringComparison.OrdinalIgnoreCase))
            {
                if (ColumnTypeCodes[columnIndex] != 2)
                {
                    return raldaDex.g[1055];
                }

                if (otherTable.GetColumnType(otherColumnIndex) != 2)
                {
                    return raldaDex.g[1056];
                }

                double?[] values = NumberData[columnIndex];
                double?[] otherValues = otherTable.GetNumberColumn(otherColumnIndex);
                double?[] results = new double?[RowCount];
                for (int row = 0; row < RowCount; row++)
                {
                    double? result = null;
                    double? value = values[row];
                    if (value.HasValue && matches.TryGetValue(row, out var matchedRows))
                    {
                        if (matchedRows.Count > 0)
                        {
                            double? otherValue = otherValues[matchedRows[0]];
                            if (otherValue.HasValue)
                            {
                                if (otherValue.Value != 0.0)
                                {
                                    // Percentage of the other value: 50 here and 200 there give
                                    // 100 * 50 / 200 = 25.
                                    result = 100.0 * value / otherValue;
                                }
                            }
                        }
                    }

                    results[row] = result;
                }

                addColumn(results, newColumnName);
            }
            else if (operation.Equals(raldaDex.g[1041], StringComparison.OrdinalIgnoreCase))
            {
                if (ColumnTypeCodes[columnIndex] != 2)
                {
                    return raldaDex.g[1055];
                }

                if (otherTable.GetColumnType(otherColumnIndex) != 2)
                {
                    return raldaDex.g[1056];
                }

                double?[] values = NumberData[columnIndex];
                double?[] otherValues = otherTable.GetNumberColumn(otherColumnIndex);
                double?[] results = new double?[RowCount];
                for (int row = 0; row < RowCount; row++)
                {
                    double? result = null;
                    double? value = values[row];
                    if (value.HasValue && matches.TryGetValue(row, out var matchedRows))
                    {
                        if (matchedRows.Count > 0)
                        {
                            double? otherValue = otherValues[matchedRows[0]];
                            if (otherValue.HasValue)
                            {
                                if (otherValue.Value != 0.0)
                                {
                                    // Plain ratio: 9 here and 3 there give 3.
                                    result = value / otherValue;
                                }
                            }
                        }
                    }

                    results[row] = result;
                }

                addColumn(results, newColumnName);
            }
            else if (operation.Contains(raldaDex.g[1049]))
            {
                // The date operations need type code 3 on both columns and still write a double?
                // column of whole units.
                if (ColumnTypeCodes[columnIndex] != 3)
                {
                    return raldaDex.g[1057];
                }

                if (otherTable.GetColumnType(otherColumnIndex) != 3)
                {
                    return raldaDex.g[1058];
                }

                System.DateTime?[] dates = DateData[columnIndex];
                System.DateTime?[] otherDates = otherTable.GetDateColumn(otherColumnIndex);
                double?[] results = new double?[RowCount];
                for (int row = 0; row < RowCount; row++)
                {
                    double? result = null;
                    DateTime? date = dates[row];
                    if (date.HasValue && matches.TryGetValue(row, out var matchedRows))
                    {
                        if (matchedRows.Count > 0)
                        {
                            DateTime? otherDate = otherDates[matchedRows[0]];
                            if (otherDate.HasValue)
                            {
                                // The difference is this row's date minus the other row's date, so
                                // a later date here gives a positive number.
                                TimeSpan timeSpan = date.Value - otherDate.Value;
                                // Math.Floor rounds toward negative infinity: +90.5 s gives 90,
                                // but -90.5 s gives -91.
                                result = Math.Floor(timeSpan.TotalSeconds);
                            }
                        }
                    }

                    results[row] = result;
                }

                addColumn(results, newColumnName);
            }
            else if (operation.Contains(raldaDex.g[1050]))
            {
                if (ColumnTypeCodes[columnIndex] != 3)
                {
                    return raldaDex.g[1057];
                }

                if (otherTable.GetColumnType(otherColumnIndex) != 3)
                {
                    return raldaDex.g[1058];
                }

                System.DateTime?[] dates = DateData[columnIndex];
                System.DateTime?[] otherDates = otherTable.GetDateColumn(otherColumnIndex);
                double?[] results = new double?[RowCount];
                for (int row = 0; row < RowCount; row++)
                {
                    double? result = null;
                    DateTime? date = dates[row];
                    if (date.HasValue && matches.TryGetValue(row, out var matchedRows))
                    {
                        if (matchedRows.Count > 0)
                        {
                            DateTime? otherDate = otherDates[matchedRows[0]];
                            if (otherDate.HasValue)
                            {
                                TimeSpan timeSpan = date.Value - otherDate.Value;
                                // 90 seconds is 1.5 minutes and gives 1; -90 seconds is -1.5
                                // minutes and gives -2.
                                result = Math.Floor(timeSpan.TotalMinutes);
                            }
                        }
                    }

                    results[row] = result;
                }

                addColumn(results, newColumnName);
            }
            else if (operation.Contains(raldaDex.g[1051]))
            {
                if (ColumnTypeCodes[columnIndex] != 3)
                {
                    return raldaDex.g[1057];
                }

                if (otherTable.GetColumnType(otherColumnIndex) != 3)
                {
                    return raldaDex.g[1058];
                }

                System.DateTime?[] dates = DateData[columnIndex];
                System.DateTime?[] otherDates = otherTable.GetDateColumn(otherColumnIndex);
                double?[] results = new double?[RowCount];
                for (int row = 0; row < RowCount; row++)
                {
                    double? result = null;
                    DateTime? date = dates[row];
                    if (date.HasValue && matches.TryGetValue(row, out var matchedRows))
                    {
                        if (matchedRows.Count > 0)
                        {
                            DateTime? otherDate = otherDates[matchedRows[0]];
                            if (otherDate.HasValue)
                            {
                                TimeSpan timeSpan = date.Value - otherDate.Value;
                                // 36 hours' difference gives 36; 150 minutes' difference is 2.5
                                // hours and gives 2.
                                result = Math.Floor(timeSpan.TotalHours);
                            }
                        }
                    }

                    results[row] = result;
                }

                addColumn(results, newColumnName);
            }
            else if (operation.Contains(raldaDex.g[1052]))
            {
                if (ColumnTypeCodes[columnIndex] != 3)
                {
                    return raldaDex.g[1057];
                }

                if (otherTable.GetColumnType(otherColumnIndex) != 3)
                {
                    return raldaDex.g[1058];
                }

                System.DateTime?[] dates = DateData[columnIndex];
                System.DateTime?[] otherDates = otherTable.GetDateColumn(otherColumnIndex);
                double?[] results = new double?[RowCount];
                for (int row = 0; row < RowCount; row++)
                {
                    double? result = null;
                    DateTime? date = dates[row];
                    if (date.HasValue && matches.TryGetValue(row, out var matchedRows))
                    {
                        if (matchedRows.Count > 0)
                        {
                            DateTime? otherDate = otherDates[matchedRows[0]];
                            if (otherDate.HasValue)
                            {
                                // 36 hours' difference is 1.5 days and gives 1; -36 hours gives
                                // -2.
                                result = Math.Floor((date.Value - otherDate.Value).TotalDays);
                            }
                        }
                    }

                    results[row] = result;
                }

                addColumn(results, newColumnName);
            }
            else
            {
                // An operation matching none of the names above adds no column and returns this
                // message; any key columns and column types set earlier stay.
                return raldaDex.g[1059];
            }

            // Null means success: exactly one new column with one value per row of this table has
            // been added.
            return null;
        }
    }
}
