/*
 * Merges the rows of a source aeTable into this table's columns and writes the merged columns into
 * a result table one column at a time through result.addColumn. UpdateFromTable first makes sure
 * every key column exists here and gives untyped target columns a typed, all-null array that
 * matches the source. It then hashes the key cells of both tables, pairs each source row with the
 * target rows whose keys are equal, and gathers unmatched source rows into groups of equal keys.
 * Next it builds each output column from the target values, overwritten by the paired source rows,
 * and adds one row per unmatched group. Source-only columns and columns whose types clash come
 * last. The dictionaries and sorted lists declared at the top carry state from one pass to the
 * next, so the passes must run in this order.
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
        /// Merges source into this table and writes every output column to result. Returns null on
        /// success, otherwise a message taken from raldaDex.g. Rows are matched on a combined hash
        /// of the key columns, and then on the key values themselves.
        /// </summary>
        public async Task<string> UpdateFromTable(aeTable source, aeTable result, List<string> keyColumns, bool fillBlanksOnly, bool ignoreBlankSource, bool keyOptionA, bool keyOptionB, bool appendUnmatched, bool addNewColumns, CancellationTokenSource cts)
        {
            // Maps a name to the column index in this table. ColumnNames is iterated in ascending
            // key order and TryAdd keeps the first index it meets, so for a repeated name the
            // lowest index is the one whose type is checked below.
            Dictionary<string, int> targetIndexByName = new Dictionary<string, int>();
            Dictionary<string, int> sourceIndexByName = new Dictionary<string, int>();
            // Maps a combined key hash to the target rows that carry it. Rows in one list can
            // still differ in their keys when their hashes collide.
            Dictionary<int, List<int>> targetRowsByHash = new Dictionary<int, List<int>>();
            // Maps a combined key hash to the first source row of each unmatched group with that
            // hash. Several group starts can share one hash when different keys collide.
            Dictionary<int, List<int>> unmatchedRowsByHash = new Dictionary<int, List<int>>();
            // Maps a target row to the source rows paired with it, in source order. Only target
            // rows with at least one match get an entry, and the order of the list decides which
            // source value wins when the rows are applied.
            SortedList<int, List<int>> matchedSourceRows = new SortedList<int, List<int>>();
            // Maps the first source row of an unmatched group to every source row with the same
            // keys. The list is sorted by that first row, so groups are appended to result in the
            // order their keys first appear in the source.
            SortedList<int, List<int>> unmatchedGroups = new SortedList<int, List<int>>();

            // An empty table whose only column has an empty name loses that column. As a result it
            // is not copied into result, and the key columns added next start the column list.
            if (RowCount == 0 && ColumnNames.Count == 1 && ColumnNames[0] == string.Empty)
            {
                RemoveColumn(0);
            }

            // Every key must exist as a column here before hashing. A missing key is added as an
            // empty column under the key's name, so every target row has a blank value for that
            // key. This changes this table itself, even if the method later returns a message.
            for (int keyIndex = 0; keyIndex < keyColumns.Count; keyIndex++)
            {
                int columnIndex = -1;

                // Linear search by name with string.Equals, which is ordinal and case-sensitive.
                // The first column with that name is the one used.
                foreach (int index in ColumnNames.Keys)
                {
                    if (keyColumns[keyIndex].Equals(ColumnNames[index]))
                    {
                        columnIndex = index;
                        break;
                    }
                }

                if (columnIndex < 0)
                {
                    AddEmptyColumn(keyColumns[keyIndex]);
                    columnIndex = ColumnNames.Count - 1;
                }
            }

            // This map is built after the key columns are added, so it includes them.
            foreach (int index in ColumnNames.Keys)
            {
                string name = ColumnNames[index];

                targetIndexByName.TryAdd(name, index);
            }

            // Sorts out the source columns. Key columns only adjust the type of the matching
            // target column. Non-key columns that are missing here, or whose type clashes, go to
            // extraColumns and are added as new columns only when addNewColumns is set.
            SortedDictionary<int, string> sourceNames = source.ColumnNames;
            List<int> extraColumns = new List<int>();

            foreach (int index in sourceNames.Keys)
            {
                string name = sourceNames[index];

                sourceIndexByName.TryAdd(name, index);

                if (keyColumns.Contains(name))
                {
                    if (targetIndexByName.TryGetValue(name, out int targetIndex))
                    {
                        int targetType = ColumnTypeCodes[targetIndex];
                        int sourceType = source.GetColumnType(index);

                        // A target key column with type code 0 gets a new array of the source's
                        // kind: code 1 gives string, 2 gives double? and 3 gives DateTime?, as the
                        // data dictionaries below show. Every cell is null, so the column stays
                        // blank but can be hashed and merged like the source column.
                        if (targetType == 0)
                        {
                            if (sourceType == 1)
                            {
                                SetColumn(targetIndex, new string[RowCount]);
                            }
                            else if (sourceType == 2)
                            {
                                SetColumn(targetIndex, new Nullable<double>[RowCount]);
                            }
                            else if (sourceType == 3)
                            {
                                SetColumn(targetIndex, new Nullable<DateTime>[RowCount]);
                            }
                        }
                    }
                }
                else
                {
                    // A source column with no target column of the same name can reach result only
                    // as an extra column.
                    if (!targetIndexByName.TryGetValue(name, out int targetIndex))
                    {
                        extraColumns.Add(index);
                    }
                    else
                    {
                        int targetType = ColumnTypeCodes[targetIndex];
                        int sourceType = source.GetColumnType(index);

                        // Same conversion as for key columns: an untyped target column takes the
                        // source's kind, with every cell null.
                        if (targetType == 0)
                        {
                            if (sourceType == 1)
                            {
                                SetColumn(targetIndex, new string[RowCount]);
                            }
                            else if (sourceType == 2)
                            {
                                SetColumn(targetIndex, new Nullable<double>[RowCount]);
                            }
                            else if (sourceType == 3)
                            {
                                SetColumn(targetIndex, new Nullable<DateTime>[RowCount]);
                            }
                        }

                        // targetType was read before the conversion above, so a column that was
                        // just converted does not count as a clash. When both codes are non-zero
                        // and differ, for example target 1 and source 2, the source column is kept
                        // as an extra column. It is also still merged into the same-named target
                        // column further down, after conversion to the target's type.
                        if (targetType != 0 && sourceType != 0 && targetType != sourceType)
                        {
                            extraColumns.Add(index);
                        }
                    }
                }
            }

            // The output loops read source columns by index, from 0 up to this count.
            int sourceColumnCount = source.ColumnNames.Count;
            int keyCount = keyColumns.Count;
            // One hash per row and key. A null key cell leaves the default 0, so blank keys on
            // both sides match each other.
            int[,] targetKeyHashes = new int[RowCount, keyCount];
            // Column index of each key in this table. It is passed to JoinKeysEqual so that actual
            // key values can be compared after the hash lookup.
            int[] targetKeyColumns = new int[keyCount];

            for (int keyIndex = 0; keyIndex < keyCount; keyIndex++)
            {
                int columnIndex = -1;

                foreach (int index in ColumnNames.Keys)
                {
                    if (keyColumns[keyIndex].Equals(ColumnNames[index]))
                    {
                        columnIndex = index;
                        break;
                    }
                }
                targetKeyColumns[keyIndex] = columnIndex;

                // When a key name is not found, the method returns raldaDex.g[1047] before result
                // receives any column. This table may already have been changed by the steps
                // above.
                if (columnIndex < 0)
                {
                    return raldaDex.g[1047];
                }

                // The type code picks the dictionary that holds the key's cells: TextData for 1,
                // NumberData for 2 and DateData for 3. Any other code, or a missing dictionary
                // entry, leaves every hash for this key at 0, the same as a blank cell.
                int columnType = ColumnTypeCodes[columnIndex];

                if (columnType == 1)
                {
                    if (TextData.TryGetValue(columnIndex, out string[] values))
                    {
                        int length = values.Length;

                        for (int row = 0; row < length; row++)
                        {
                            if (values[row] is null)
                            {
                                continue;
                            }

                            // A null text cell is skipped, so its hash stays 0. An empty string
                            // still goes through NormalizeKeyText and is hashed. The source keys
                            // use the same options, so both sides normalize text the same way.
                            targetKeyHashes[row, keyIndex] = NormalizeKeyText(values[row], keyOptionA, keyOptionB).GetHashCode();
                        }
                    }
                }
                else if (columnType == 2)
                {
                    if (NumberData.TryGetValue(columnIndex, out Nullable<double>[] numbers))
                    {
                        int length = numbers.Length;

                        for (int row = 0; row < length; row++)
                        {
                            if (numbers[row].HasValue)
                            {
                                // The hash of a Nullable equals the hash of its double. 0.0 hashes
                                // to 0, so a key of zero and a blank key fall into the same bucket
                                // until JoinKeysEqual compares them.
                                targetKeyHashes[row, keyIndex] = numbers[row].GetHashCode();
                            }
                        }
                    }
                }
                else if (columnType == 3)
                {
                    if (DateData.TryGetValue(columnIndex, out Nullable<DateTime>[] dates))
                    {
                        int length = dates.Length;

                        for (int row = 0; row < length; row++)
                        {
                            if (dates[row].HasValue)
                            {
                                targetKeyHashes[row, keyIndex] = dates[row].GetHashCode();
                            }
                        }
                    }
                }
            }

            // Combines the per-key hashes of a row into one int with System.HashCode. HashCode is
            // seeded per process, so these values are only compared within this call, which is the
            // only place they are used.
            for (int row = 0; row < RowCount; row++)
            {
                HashCode rowHash = new HashCode();

                for (int keyIndex = 0; keyIndex < keyCount; keyIndex++)
                {
                    rowHash.Add(targetKeyHashes[row, keyIndex]);
                }

                // HashCode depends on the order of its inputs. For two keys, per-key hashes [h, 0]
                // and [0, h] give different combined values, so a key value found in the wrong key
                // column does not match.
                int hash = rowHash.ToHashCode();

                // Rows are visited in ascending order, so each bucket lists its target rows from
                // top to bottom.
                if (targetRowsByHash.TryGetValue(hash, out List<int> rows))
                {
                    rows.Add(row);
                    targetRowsByHash[hash] = rows;
                }
                else
                {
                    List<int> newRows = new List<int>();

                    newRows.Add(row);
                    targetRowsByHash.Add(hash, newRows);
                }
            }

            // Source keys are hashed the same way and in the same key order, so equal keys give
            // equal combined hashes on both sides.
            int sourceRowCount = source.RowCount;
            int sourceKeyCount = keyColumns.Count;
            int[,] sourceKeyHashes = new int[sourceRowCount, sourceKeyCount];
            int[] sourceKeyColumns = new int[sourceKeyCount];

            for (int keyIndex = 0; keyIndex < sourceKeyCount; keyIndex++)
            {
                int columnIndex = -1;

                foreach (int index in sourceNames.Keys)
                {
                    if (keyColumns[keyIndex].Equals(sourceNames[index]))
                    {
                        columnIndex = index;
                        break;
                    }
                }
                sourceKeyColumns[keyIndex] = columnIndex;

                // A key column the source lacks keeps type 0. Every source hash for that key then
                // stays 0, and each source row counts as blank in that key.
                int columnType = 0;

                if (columnIndex >= 0)
                {
                    columnType = source.GetColumnType(columnIndex);
                }

                if (columnType == 1)
                {
                    string[] values = source.GetTextColumn(columnIndex);
                    int length = values.Length;

                    for (int row = 0; row < length; row++)
                    {
                        if (values[row] is null)
                        {
                            continue;
                        }

                        sourceKeyHashes[row, keyIndex] = NormalizeKeyText(values[row], keyOptionA, keyOptionB).GetHashCode();
                    }
                }
                else if (columnType == 2)
                {
                    Nullable<double>[] numbers = source.GetNumberColumn(columnIndex);
                    int length = numbers.Length;

                    for (int row = 0; row < length; row++)
                    {
                        if (numbers[row].HasValue)
                        {
                            sourceKeyHashes[row, keyIndex] = numbers[row].GetHashCode();
                        }
                    }
                }
                else if (columnType == 3)
                {
                    Nullable<DateTime>[] dates = source.GetDateColumn(columnIndex);
                    int length = dates.Length;

                    for (int row = 0; row < length; row++)
                    {
                        if (dates[row].HasValue)
                        {
                            sourceKeyHashes[row, keyIndex] = dates[row].GetHashCode();
                        }
                    }
                }
            }

            // Pairs each source row with target rows. For example, if target rows 2 and 5 both
            // hold key K and source row 7 holds K, then 7 is appended to the lists of both rows 2
            // and 5. One source row can therefore update several target rows, and one target row
            // can receive several source rows.
            for (int sourceRow = 0; sourceRow < sourceRowCount; sourceRow++)
            {
                HashCode rowHash = new HashCode();

                for (int keyIndex = 0; keyIndex < sourceKeyCount; keyIndex++)
                {
                    rowHash.Add(sourceKeyHashes[sourceRow, keyIndex]);
                }

                // Same combination as for target rows. A source row and a target row with equal
                // per-key hashes in the same key order get the same int.
                int hash = rowHash.ToHashCode();

                List<int> targetRows = null;
                // The hash bucket only narrows down the candidates. JoinKeysEqual, called with the
                // same key options, decides which of them really pair, so rows whose hashes merely
                // collide are not joined.
                if (targetRowsByHash.TryGetValue(hash, out List<int> hashRows))
                    targetRows = hashRows.FindAll(targetRow => JoinKeysEqual(this, targetKeyColumns, targetRow, source, sourceKeyColumns, sourceRow, keyOptionA, keyOptionB));
                // A source row counts as matched when at least one candidate passed JoinKeysEqual.
                // Otherwise it can only be appended as a new row.
                if (targetRows != null && targetRows.Count > 0)
                {
                    foreach (int targetRow in targetRows)
                    {
                        if (matchedSourceRows.TryGetValue(targetRow, out List<int> sourceRows))
                        {
                            sourceRows.Add(sourceRow);
                            matchedSourceRows[targetRow] = sourceRows;
                        }
                        else
                        {
                            List<int> newSourceRows = new List<int>();

                            newSourceRows.Add(sourceRow);
                            matchedSourceRows.Add(targetRow, newSourceRows);
                        }
                    }
                }
                else
                {
                    // Without appendUnmatched, an unmatched source row is dropped and
                    // unmatchedGroups stays empty. For that reason the later group loops add no
                    // rows in that case.
                    if (appendUnmatched)
                    {
                        // Looks for an earlier unmatched source row with equal keys among the rows
                        // with the same hash. For example, unmatched source rows 0 (key X), 1 (key
                        // Y) and 2 (key X) give the groups {0: [0, 2], 1: [1]}, so result gets two
                        // new rows, not three.
                        if (unmatchedRowsByHash.TryGetValue(hash, out List<int> groupStarts) && groupStarts.Exists(groupStart => JoinKeysEqual(source, sourceKeyColumns, groupStart, source, sourceKeyColumns, sourceRow, keyOptionA, keyOptionB)))
                        {
                            // Only a group start whose keys equal this row's keys receives the
                            // row. A new start is created only when no equal start exists, so each
                            // distinct key has at most one start.
                            foreach (int groupStart in groupStarts)
                            {
                                if (!JoinKeysEqual(source, sourceKeyColumns, groupStart, source, sourceKeyColumns, sourceRow, keyOptionA, keyOptionB)) continue;
                                if (unmatchedGroups.TryGetValue(groupStart, out List<int> groupRows))
                                {
                                    groupRows.Add(sourceRow);
                                    unmatchedGroups[groupStart] = groupRows;
                                }
                                else
                                {
                                    List<int> newGroupRows = new List<int>();

                                    newGroupRows.Add(sourceRow);
                                    unmatchedGroups.Add(groupStart, newGroupRows);
                                }
                            }
                        }
                        else
                        {
                            // The first row of a new key becomes a group start. If the hash
                            // already has starts, which means another key has the same combined
                            // hash, the row joins that list and the fresh list is discarded.
                            // Otherwise the fresh list is stored under the hash.
                            List<int> newGroupStarts = new List<int>();
                            List<int> newGroupRows = new List<int>();

                            newGroupStarts.Add(sourceRow);
                            newGroupRows.Add(sourceRow);
                            if (groupStarts != null) groupStarts.Add(sourceRow);
                            else unmatchedRowsByHash.Add(hash, newGroupStarts);
                            unmatchedGroups.Add(sourceRow, newGroupRows);
                        }
                    }
                }
            }

            // Builds one output column per target column, in index order. The column number is
            // used as the key into ColumnNames and as the index into ColumnTypeCodes and the data
            // dictionaries. A column whose code is not 1, 2 or 3 adds nothing to result.
            for (int column = 0; column < ColumnNames.Count; column++)
            {
                if (ColumnTypeCodes[column] == 1)
                {
                    string[] targetValues = TextData[column];
                    bool found = false;
                    string[] sourceValues = null;

                    // The first source column whose label equals the target name supplies the
                    // values. Labels are compared with ==, which is exact and case-sensitive, and
                    // the key options do not apply to them. When no label matches, found stays
                    // false and the target values pass through unchanged.
                    for (int sourceColumn = 0; sourceColumn < sourceColumnCount; sourceColumn++)
                    {
                        if (source.GetColumnLabel(sourceColumn) == ColumnNames[column])
                        {
                            if (source.GetColumnType(sourceColumn) == 1)
                            {
                                sourceValues = source.GetTextColumn(sourceColumn);
                            }
                            else
                            {
                                // When the source column has another type, ColumnAsText supplies values
                                // matching this column's type so that indexing by source row still
                                // works.
                                sourceValues = source.ColumnAsText(sourceColumn);
                            }

                            found = true;
                            break;
                        }
                    }

                    // Output length is the number of target rows plus one row per unmatched group.
                    // With appendUnmatched off, the group count is 0 anyway.
                    int rowCount = RowCount;

                    if (appendUnmatched)
                    {
                        rowCount += unmatchedGroups.Count;
                    }

                    // A fresh array is filled, so the arrays of this table are read but never
                    // written. position covers the target rows first and then the groups.
                    string[] columnValues = new string[rowCount];
                    int position = 0;

                    // Target rows keep their positions, so output row i is target row i.
                    for (int row = 0; row < RowCount; row++)
                    {
                        string value = null;

                        value = targetValues[row];

                        // Paired source rows are applied in source order. fillBlanksOnly lets a
                        // source value in only while the current value is null or empty, and
                        // ignoreBlankSource skips null or empty source values. For example, with
                        // source values "", "a", "b": with neither flag the result is "b". With
                        // fillBlanksOnly alone, "" is taken, then "a", then "b" is refused, giving
                        // "a".
                        if (found && matchedSourceRows.TryGetValue(row, out List<int> sourceRows))
                        {
                            foreach (int sourceRow in sourceRows)
                            {
                                bool targetBlank = string.IsNullOrEmpty(value);
                                string sourceValue = sourceValues[sourceRow];
                                bool sourceBlank = string.IsNullOrEmpty(sourceValue);

                                if (!fillBlanksOnly || targetBlank)
                                {
                                    if (!ignoreBlankSource || !sourceBlank)
                                    {
                                        value = sourceValue;
                                    }
                                }
                            }
                        }

                        columnValues[position] = value;
                        position++;
                    }

                    // Appended rows start from null, so fillBlanksOnly never blocks the first
                    // qualifying value of a group. When found is false, these slots stay null even
                    // though appendUnmatched made room for them.
                    if (found)
                    {
                        for (int group = 0; group < unmatchedGroups.Count; group++)
                        {
                            if (unmatchedGroups.Values[group] is List<int> groupRows)
                            {
                                string value = null;

                                // The rows of a group are merged in source order under the same
                                // flag rules, so with neither flag the group's last row supplies
                                // the value.
                                foreach (int sourceRow in groupRows)
                                {
                                    bool targetBlank = string.IsNullOrEmpty(value);
                                    string sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = string.IsNullOrEmpty(sourceValue);

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }

                                columnValues[position] = value;
                                position++;
                            }
                        }
                    }

                    // The merged column goes to result under the target column's name.
                    result.addColumn(columnValues, ColumnNames[column]);
                }
                else if (ColumnTypeCodes[column] == 2)
                {
                    // Same merge for number columns. Here blank means having no value, so 0.0
                    // counts as filled: fillBlanksOnly will not overwrite it, and
                    // ignoreBlankSource will not skip it.
                    Nullable<double>[] targetValues = NumberData[column];
                    bool found = false;
                    Nullable<double>[] sourceValues = null;

                    for (int sourceColumn = 0; sourceColumn < sourceColumnCount; sourceColumn++)
                    {
                        if (source.GetColumnLabel(sourceColumn) == ColumnNames[column])
                        {
                            if (source.GetColumnType(sourceColumn) == 2)
                            {
                                sourceValues = source.GetNumberColumn(sourceColumn);
                            }
                            else
                            {
                                sourceValues = source.ColumnAsNumbers(sourceColumn);
                            }

                            found = true;
                            break;
                        }
                    }

                    int rowCount = RowCount;

                    if (appendUnmatched)
                    {
                        rowCount += unmatchedGroups.Count;
                    }

                    Nullable<double>[] columnValues = new Nullable<double>[rowCount];
                    int position = 0;

                    for (int row = 0; row < RowCount; row++)
                    {
                        Nullable<double> value = new Nullable<double>();

                        value = targetValues[row];

                        if (found && matchedSourceRows.TryGetValue(row, out List<int> sourceRows))
                        {
                            foreach (int sourceRow in sourceRows)
                            {
                                bool targetBlank = !value.HasValue;
                                Nullable<double> sourceValue = sourceValues[sourceRow];
                                bool sourceBlank = !sourceValue.HasValue;

                                if (!fillBlanksOnly || targetBlank)
                                {
                                    if (!ignoreBlankSource || !sourceBlank)
                                    {
                                        value = sourceValue;
                                    }
                                }
                            }
                        }
                        columnValues[position] = value;
                        position++;
                    }

                    if (found)
                    {
                        for (int group = 0; group < unmatchedGroups.Count; group++)
                        {
                            if (unmatchedGroups.Values[group] is List<int> groupRows)
                            {
                                Nullable<double> value = new Nullable<double>();

                                foreach (int sourceRow in groupRows)
                                {
                                    bool targetBlank = !value.HasValue;
                                    Nullable<double> sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = !sourceValue.HasValue;

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }

                                columnValues[position] = value;
                                position++;
                            }
                        }
                    }

                    result.addColumn(columnValues, ColumnNames[column]);
                }
                else if (ColumnTypeCodes[column] == 3)
                {
                    // Same merge for date columns, where null is the only blank value.
                    Nullable<DateTime>[] targetValues = DateData[column];
                    bool found = false;
                    Nullable<DateTime>[] sourceValues = null;

                    for (int sourceColumn = 0; sourceColumn < sourceColumnCount; sourceColumn++)
                    {
                        if (source.GetColumnLabel(sourceColumn) == ColumnNames[column])
                        {
                            if (source.GetColumnType(sourceColumn) == 3)
                            {
                                sourceValues = source.GetDateColumn(sourceColumn);
                            }
                            else
                            {
                                sourceValues = source.ColumnAsDates(sourceColumn);
                            }

                            found = true;
                            break;
                        }
                    }

                    int rowCount = RowCount;

                    if (appendUnmatched)
                    {
                        rowCount += unmatchedGroups.Count;
                    }

                    Nullable<DateTime>[] columnValues = new Nullable<DateTime>[rowCount];
                    int position = 0;

                    for (int row = 0; row < RowCount; row++)
                    {
                        Nullable<DateTime> value = new Nullable<DateTime>();

                        value = targetValues[row];

                        if (found && matchedSourceRows.TryGetValue(row, out List<int> sourceRows))
                        {
                            foreach (int sourceRow in sourceRows)
                            {
                                bool targetBlank = !value.HasValue;
                                Nullable<DateTime> sourceValue = sourceValues[sourceRow];
                                bool sourceBlank = !sourceValue.HasValue;

                                if (!fillBlanksOnly || targetBlank)
                                {
                                    if (!ignoreBlankSource || !sourceBlank)
                                    {
                                        value = sourceValue;
                                    }
                                }
                            }
                        }
                        columnValues[position] = value;
                        position++;
                    }

                    if (found)
                    {
                        for (int group = 0; group < unmatchedGroups.Count; group++)
                        {
                            if (unmatchedGroups.Values[group] is List<int> groupRows)
                            {
                                Nullable<DateTime> value = new Nullable<DateTime>();

                                foreach (int sourceRow in groupRows)
                                {
                                    bool targetBlank = !value.HasValue;
                                    Nullable<DateTime> sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = !sourceValue.HasValue;

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }

                                columnValues[position] = value;
                                position++;
                            }
                        }
                    }

                    result.addColumn(columnValues, ColumnNames[column]);
                }
            }

            // Cancellation is checked only after all target columns are built, so result may
            // already hold them when raldaDex.g[48] is returned. Task.Yield is the only await in
            // the method; when it is not reached, the method completes synchronously.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();

                return raldaDex.g[48];
            }

            // Extra columns are added after all target columns, in ascending source index order
            // once sorted. Each has the same length as the merged columns.
            if (addNewColumns)
            {
                int totalRows = RowCount;

                if (appendUnmatched)
                {
                    totalRows += unmatchedGroups.Count;
                }

                extraColumns.Sort();

                foreach (int extraColumn in extraColumns)
                {
                    // The type comes from the source column, and that column's own array is used
                    // without conversion.
                    int columnType = source.GetColumnType(extraColumn);

                    // An extra column has no target values, so every target row starts at null and
                    // only paired source rows can fill it. Target rows with no paired source row
                    // stay null in this column.
                    if (columnType == 1)
                    {
                        string[] sourceValues = source.GetTextColumn(extraColumn);
                        string[] columnValues = new string[totalRows];
                        int position = 0;

                        for (int row = 0; row < RowCount; row++)
                        {
                            string value = null;

                            value = null;

                            if (matchedSourceRows.TryGetValue(row, out List<int> sourceRows))
                            {
                                foreach (int sourceRow in sourceRows)
                                {
                                    bool targetBlank = string.IsNullOrEmpty(value);
                                    string sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = string.IsNullOrEmpty(sourceValue);

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }
                            }

                            columnValues[position] = value;
                            position++;
                        }

                        // unmatchedGroups is empty unless appendUnmatched is set, so the rows
                        // written here always add up to totalRows.
                        for (int group = 0; group < unmatchedGroups.Count; group++)
                        {
                            if (unmatchedGroups.Values[group] is List<int> groupRows)
                            {
                                string value = null;

                                foreach (int sourceRow in groupRows)
                                {
                                    bool targetBlank = string.IsNullOrEmpty(value);
                                    string sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = string.IsNullOrEmpty(sourceValue);

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }

                                columnValues[position] = value;
                                position++;
                            }
                        }

                        // Added under the source label. An extra column from a type clash shares
                        // its name with a target column that is already in result.
                        result.addColumn(columnValues, source.GetColumnLabel(extraColumn));
                    }
                    else if (columnType == 2)
                    {
                        Nullable<double>[] sourceValues = source.GetNumberColumn(extraColumn);
                        Nullable<double>[] columnValues = new Nullable<double>[totalRows];
                        int position = 0;

                        for (int row = 0; row < RowCount; row++)
                        {
                            Nullable<double> value = new Nullable<double>();

                            if (matchedSourceRows.TryGetValue(row, out List<int> sourceRows))
                            {
                                foreach (int sourceRow in sourceRows)
                                {
                                    bool targetBlank = !value.HasValue;
                                    Nullable<double> sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = !sourceValue.HasValue;

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }
                            }
                            columnValues[position] = value;
                            position++;
                        }

                        for (int group = 0; group < unmatchedGroups.Count; group++)
                        {
                            if (unmatchedGroups.Values[group] is List<int> groupRows)
                            {
                                Nullable<double> value = new Nullable<double>();

                                foreach (int sourceRow in groupRows)
                                {
                                    bool targetBlank = !value.HasValue;
                                    Nullable<double> sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = !sourceValue.HasValue;

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }

                                columnValues[position] = value;
                                position++;
                            }
                        }

                        result.addColumn(columnValues, source.GetColumnLabel(extraColumn));
                    }
                    else if (columnType == 3)
                    {
                        Nullable<DateTime>[] sourceValues = source.GetDateColumn(extraColumn);
                        Nullable<DateTime>[] columnValues = new Nullable<DateTime>[totalRows];
                        int position = 0;

                        for (int row = 0; row < RowCount; row++)
                        {
                            Nullable<DateTime> value = new Nullable<DateTime>();

                            if (matchedSourceRows.TryGetValue(row, out List<int> sourceRows))
                            {
                                foreach (int sourceRow in sourceRows)
                                {
                                    bool targetBlank = !value.HasValue;
                                    Nullable<DateTime> sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = !sourceValue.HasValue;

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }
                            }

                            columnValues[position] = value;
                            position++;
                        }

                        for (int group = 0; group < unmatchedGroups.Count; group++)
                        {
                            if (unmatchedGroups.Values[group] is List<int> groupRows)
                            {
                                Nullable<DateTime> value = new Nullable<DateTime>();

                                foreach (int sourceRow in groupRows)
                                {
                                    bool targetBlank = !value.HasValue;
                                    Nullable<DateTime> sourceValue = sourceValues[sourceRow];
                                    bool sourceBlank = !sourceValue.HasValue;

                                    if (!fillBlanksOnly || targetBlank)
                                    {
                                        if (!ignoreBlankSource || !sourceBlank)
                                        {
                                            value = sourceValue;
                                        }
                                    }
                                }

                                columnValues[position] = value;
                                position++;
                            }
                        }

                        result.addColumn(columnValues, source.GetColumnLabel(extraColumn));
                    }
                    else
                    {
                        // A source column whose code is not 1, 2 or 3 still yields a named column,
                        // created by AddEmptyColumn on result.
                        result.AddEmptyColumn(source.GetColumnLabel(extraColumn));
                    }

                    // Checked after each extra column, so cancelling leaves result with the
                    // columns added so far. This return does not go through Task.Yield.
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }

            // Null signals success, with every output column now in result.
            return null;
        }
    }
}
