/*
 * Applies one column-level reshaping step to the table stored under "ᴁ Current Table" in Aek3x1gV.
 * The operation is chosen by which keys AeJGJ2k holds: keeping listed columns, reordering chosen
 * columns by their names read as text, numbers or dates, turning columns whose names end in -N
 * into extra rows, removing columns, inserting a filled column, or renaming and selecting columns.
 * Each operation reads the current table, builds a new aeTable and stores it back under the same
 * key, so the next step sees the result. Renaming and the type alignment before unpivoting also
 * change the current table in place. Type codes 1, 2 and 3 map to string, double? and DateTime?
 * storage, and other codes give a column added by name alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
namespace PririTia
{

    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// The execute flag gates errorIfMissing in the first branch and the whole of the remove
        /// and insert branches; the other branches act whether or not it is set. The method returns
        /// null when it finishes without error, aeCore.g[48] whenever a cancellation check on cts
        /// fires, and aeCore.g[622] followed by a column name when a required column is absent.
        /// </summary>
        private async Task<string> AejGYW(string p, bool execute, CancellationTokenSource cts)
        {
            // Checked before the entry below is created, so a call that is already cancelled
            // leaves Aek3x1gV exactly as it was.
            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
            // Gives every branch a table to read even on a first call; a fresh aeTable(this) is
            // then the input.
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) { Aek3x1gV.Add("ᴁ Current Table", new aeTable(this)); }
            // Branches read from this reference and replace the entry only at their end, so an
            // early return leaves the stored table in place, except for in-place renames and type
            // conversions made on it below.
            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
            // The branches form one else-if chain, so only the first key found, in the order
            // g[620], g[625], g[630], g[633], g[636], g[623], is acted on per call; the others are
            // ignored even when present.
            if (AeJGJ2k.ContainsKey(aeCore.g[620]))//dropcols
            {
                // The result holds only the columns named in the list, in list order, and none of
                // the columns left over. With columns [A, B, A] and list [A, C], the result is A,
                // A and then a name-only C.
                aeTable dropResultTable = new aeTable(this);
                var namesDic = currentTable.Ae5jBY2g;
                var typesDic = currentTable.Aex1kqV;
                int colCount = currentTable.Ae5jBY2g.Count;
                var dropCols = Aeq0b6jw(aeCore.g[621]);
                // Stays false unless execute is set, so a run without execute never fails here and
                // turns missing names into name-only columns instead.
                bool errorIfMissing = false;
                if (execute) { errorIfMissing = Ae3qq6vg(aeCore.g[632]); }
                foreach (string dcol in dropCols)//add an empty column if it doesn't exist
                {
                    if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                    bool contains = false;
                    // The scan does not stop at the first match: every column with that name is
                    // copied, so duplicate names give one copy each, in table order.
                    for (int i = 0; i < colCount; i++)
                    {
                        if (namesDic[i] == dcol)
                        {
                            contains = true;
                            // The type code picks the getter for that column's storage; codes
                            // other than 1, 2 and 3 fall through to a column added by name alone.
                            if (typesDic[i] == 3)
                            {
                                dropResultTable.addColumn(currentTable.Aex7j3vv(i), dcol);
                            }
                            else if (typesDic[i] == 2)
                            {
                                dropResultTable.addColumn(currentTable.Ae7jVw1x(i), dcol);
                            }
                            else if (typesDic[i] == 1)
                            {
                                dropResultTable.addColumn(currentTable.Ae2xjBz(i), dcol);
                            }
                            else
                            {
                                dropResultTable.Ae0x5qvx(dcol);
                            }
                        }
                    }
                    if (!contains)
                    {
                        // Returning here skips the replacement at the end of the branch, so the
                        // columns gathered so far are discarded and the current table stays as it
                        // was.
                        if (errorIfMissing) { return aeCore.g[622] + dcol; }
                        else { dropResultTable.Ae0x5qvx(dcol); }
                    }
                }
                // The new table replaces the stored one only after every listed name has been
                // handled.
                Aek3x1gV["ᴁ Current Table"] = dropResultTable;
            }
            else if (AeJGJ2k.ContainsKey(aeCore.g[625]))//sort cols
            {
                int colCount = currentTable.Ae5jBY2g.Count;
                var namesDic = currentTable.Ae5jBY2g;
                var typesDic = currentTable.Aex1kqV;
                // sortIndexes lists the positions whose columns will be rearranged among
                // themselves; every other column keeps its place.
                var sortIndexes = new List<int>();
                var sortCols = Aeq0b6jw(aeCore.g[578]);//column names or letters are both accepted
                foreach (string col in sortCols)
                {
                    // "ZZZ" is a marker rather than a column reference; it is handled after the
                    // loop and never passed to Ae2xZxg.
                    if (col != "ZZZ")
                    {
                        int colIndex = aeCore.Ae2xZxg(col);
                        // References at or beyond the last column are dropped. Without the marker
                        // the list keeps the order given and is not sorted.
                        if (colIndex < colCount) { sortIndexes.Add(colIndex); }
                    }
                }
                // The marker widens the choice to a range from the smallest chosen index up to the
                // last column. If Ae2xZxg gives 2 for the only other entry and there are 6
                // columns, sortIndexes becomes [2, 3, 4, 5].
                if (sortCols.Contains("ZZZ"))
                {
                    // With the marker alone, or with only out-of-range entries, sortIndexes stays
                    // empty and every column is copied where it stands.
                    if (sortIndexes.Count > 0)
                    {
                        sortIndexes.Sort();
                        int start = sortIndexes[0];
                        if (start < colCount)
                        {
                            sortIndexes.Clear();
                            for (int i = start; i < colCount; i++)
                            {
                                sortIndexes.Add(i);
                            }
                        }
                    }
                }
                // Three modes follow, keyed by name text, by number parsed from the name, or by
                // date parsed from the name. If none of their keys is present, no table is built
                // and the stored table is left unchanged.
                if (AeJGJ2k.ContainsKey(aeCore.g[626]))//sorted colnames
                {
                    bool descending = Ae3qq6vg(aeCore.g[627]);
                    // Columns sharing a name are grouped under that name, with their indexes in
                    // sortIndexes order; sortNames holds each distinct name once, so ties are
                    // later placed side by side.
                    var sortColUniqueDic = new Dictionary<string, List<int>>();
                    var sortNames = new List<string>();
                    foreach (int index in sortIndexes)
                    {
                        if (sortColUniqueDic.TryGetValue(namesDic[index], out List<int> ind))
                        {
                            ind.Add(index);
                            sortColUniqueDic[namesDic[index]] = ind;
                        }
                        else
                        {
                            sortNames.Add(namesDic[index]);
                            sortColUniqueDic.Add(namesDic[index], new List<int>() { index });
                        }
                    }
                    // Sorting uses the default string comparer, which is culture-sensitive.
                    // Reversing for descending order flips only the distinct names, so tied
                    // columns keep their sortIndexes order in both directions.
                    sortNames.Sort();
                    if (descending)
                    {
                        sortNames.Reverse();
                    }

                    aeTable sortResultTable = new aeTable(this);
                    // Two enumerators walk the result: sortIndex1 over the sorted keys and
                    // sortIndex2 over the column indexes of the current key. Priming both here
                    // lets the loop below take one index per chosen position.
                    var sortIndex1 = sortNames.GetEnumerator();
                    var sortIndex2 = new List<int>().GetEnumerator();
                    if (sortIndex1.MoveNext())
                    {
                        string sortName = (string)sortIndex1.Current;
                        sortIndex2 = sortColUniqueDic[sortName].GetEnumerator();
                    }
                    // Positions are visited left to right, so the chosen positions are refilled in
                    // the sorted order. With columns [id, b, a, c], sortIndexes [1, 2, 3] and
                    // ascending order, positions 1, 2 and 3 receive a, b and c, giving [id, a, b,
                    // c].
                    for (int j = 0; j < colCount; j++)
                    {
                        if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        // A column that was not chosen is copied at its own position with its own
                        // name and type.
                        if (!sortIndexes.Contains(j))
                        {
                            if (typesDic[j] == 1)
                            {
                                sortResultTable.addColumn(currentTable.Ae2xjBz(j), namesDic[j]);
                            }
                            else if (typesDic[j] == 2)
                            {
                                sortResultTable.addColumn(currentTable.Ae7jVw1x(j), namesDic[j]);
                            }
                            else if (typesDic[j] == 3)
                            {
                                sortResultTable.addColumn(currentTable.Aex7j3vv(j), namesDic[j]);
                            }
                            else
                            {
                                sortResultTable.Ae0x5qvx(namesDic[j]);
                            }
                        }
                        else
                        {
                            // Falls back to column j itself when both enumerators are already
                            // exhausted, so that position keeps its original column.
                            int index = j;
                            // When the current key's indexes are used up, the walk moves to the
                            // next key and starts its list; this is how ties are emitted one after
                            // another.
                            if (sortIndex2.MoveNext())
                            {
                                index = (int)sortIndex2.Current;
                            }
                            else if (sortIndex1.MoveNext())
                            {
                                string sortName = (string)sortIndex1.Current;
                                sortIndex2 = sortColUniqueDic[sortName].GetEnumerator();
                                if (sortIndex2.MoveNext()) { index = (int)sortIndex2.Current; }
                            }

                            if (typesDic[index] == 1)
                            {
                                sortResultTable.addColumn(currentTable.Ae2xjBz(index), namesDic[index]);
                            }
                            else if (typesDic[index] == 2)
                            {
                                sortResultTable.addColumn(currentTable.Ae7jVw1x(index), namesDic[index]);
                            }
                            else if (typesDic[index] == 3)
                            {
                                sortResultTable.addColumn(currentTable.Aex7j3vv(index), namesDic[index]);
                            }
                            else
                            {
                                sortResultTable.Ae0x5qvx(namesDic[index]);
                            }
                        }
                    }
                    // The rearranged table replaces the stored one only after every position is
                    // filled.
                    Aek3x1gV["ᴁ Current Table"] = sortResultTable;
                }
                else if (AeJGJ2k.ContainsKey(aeCore.g[628]))//sorted numericvalues
                {
                    bool descending = Ae3qq6vg(aeCore.g[627]);
                    // Works like the name mode, but the key is the value parsed from each column
                    // name, so equal values group together; for example "1" and "1.0" share key 1
                    // and keep their sortIndexes order.
                    var sortNumericValueIndexDic = new Dictionary<double, List<int>>();
                    var sortNumericValueList = new List<double>();
                    foreach (int index in sortIndexes)
                    {
                        string colName = namesDic[index];
                        double meanValue = double.MinValue;
                        // A name that does not parse sorts as double.MinValue. Parsing uses the
                        // current culture.
                        if (!double.TryParse(colName, out meanValue))
                        {
                            meanValue = double.MinValue;
                        }
                        if (sortNumericValueIndexDic.TryGetValue(meanValue, out List<int> ind))
                        {
                            ind.Add(index);
                            sortNumericValueIndexDic[meanValue] = ind;
                        }
                        else
                        {
                            sortNumericValueList.Add(meanValue);
                            sortNumericValueIndexDic.Add(meanValue, new List<int>() { index });
                        }
                    }
                    // Unparsable names share double.MinValue, so they come first when ascending
                    // and last when descending. Names "10", "9" and "x" ascend as x, 9, 10 and
                    // descend as 10, 9, x.
                    sortNumericValueList.Sort();
                    if (descending)
                    {
                        sortNumericValueList.Reverse();
                    }

                    aeTable sortResultTable = new aeTable(this);
                    // The same two-level walk as in the name mode places the chosen columns by
                    // ascending or descending parsed value.
                    var sortIndex1 = sortNumericValueList.GetEnumerator();
                    var sortIndex2 = new List<int>().GetEnumerator();
                    if (sortIndex1.MoveNext())
                    {
                        double numericValue = (double)sortIndex1.Current;
                        sortIndex2 = sortNumericValueIndexDic[numericValue].GetEnumerator();
                    }
                    for (int j = 0; j < colCount; j++)
                    {
                        if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        if (!sortIndexes.Contains(j))
                        {
                            if (typesDic[j] == 1)
                            {
                                sortResultTable.addColumn(currentTable.Ae2xjBz(j), namesDic[j]);
                            }
                            else if (typesDic[j] == 2)
                            {
                                sortResultTable.addColumn(currentTable.Ae7jVw1x(j), namesDic[j]);
                            }
                            else if (typesDic[j] == 3)
                            {
                                sortResultTable.addColumn(currentTable.Aex7j3vv(j), namesDic[j]);
                            }
                            else
                            {
                                sortResultTable.Ae0x5qvx(namesDic[j]);
                            }
                        }
                        else
                        {
                            int index = j;
                            if (sortIndex2.MoveNext())
                            {
                                index = (int)sortIndex2.Current;
                            }
                            else if (sortIndex1.MoveNext())
                            {
                                double numericValue = (double)sortIndex1.Current;
                                sortIndex2 = sortNumericValueIndexDic[numericValue].GetEnumerator();
                                if (sortIndex2.MoveNext()) { index = (int)sortIndex2.Current; }
                            }

                            if (typesDic[index] == 1)
                            {
                                sortResultTable.addColumn(currentTable.Ae2xjBz(index), namesDic[index]);
                            }
                            else if (typesDic[index] == 2)
                            {
                                sortResultTable.addColumn(currentTable.Ae7jVw1x(index), namesDic[index]);
                            }
                            else if (typesDic[index] == 3)
                            {
                                sortResultTable.addColumn(currentTable.Aex7j3vv(index), namesDic[index]);
                            }
                            else
                            {
                                sortResultTable.Ae0x5qvx(namesDic[index]);
                            }
                        }
                    }
                    Aek3x1gV["ᴁ Current Table"] = sortResultTable;
                }
                else if (AeJGJ2k.ContainsKey(aeCore.g[629]))//sorted datetimevalues
                {
                    bool descending = Ae3qq6vg(aeCore.g[627]);
                    // Works like the numeric mode, with the key being the date parsed from each
                    // column name.
                    var sortDateTimeValueIndexDic = new Dictionary<DateTime, List<int>>();
                    var sortDateTimeValueList = new List<DateTime>();
                    foreach (int index in sortIndexes)
                    {
                        string colName = namesDic[index];
                        DateTime meanValue = DateTime.MinValue;
                        // TryParse uses the current culture and leaves DateTime.MinValue on
                        // failure, so unparsable names tie at the earliest possible date and move
                        // to the front when ascending.
                        DateTime.TryParse(colName, out meanValue);
                        if (sortDateTimeValueIndexDic.TryGetValue(meanValue, out List<int> ind))
                        {
                            ind.Add(index);
                            sortDateTimeValueIndexDic[meanValue] = ind;
                        }
                        else
                        {
                            sortDateTimeValueList.Add(meanValue);
                            sortDateTimeValueIndexDic.Add(meanValue, new List<int>() { index });
                        }
                    }
                    // Reversing the distinct dates for descending order again keeps tied columns
                    // in sortIndexes order.
                    sortDateTimeValueList.Sort();
                    if (descending)
                    {
                        sortDateTimeValueList.Reverse();
                    }

                    aeTable sortResultTable = new aeTable(this);
                    // Same walk as the other two modes, keyed by date.
                    var sortIndex1 = sortDateTimeValueList.GetEnumerator();
                    var sortIndex2 = new List<int>().GetEnumerator();
                    if (sortIndex1.MoveNext())
                    {
                        DateTime dateTimeValue = (DateTime)sortIndex1.Current;
                        sortIndex2 = sortDateTimeValueIndexDic[dateTimeValue].GetEnumerator();
                    }
                    for (int j = 0; j < colCount; j++)
                    {
                        if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        if (!sortIndexes.Contains(j))
                        {
                            if (typesDic[j] == 1)
                            {
                                sortResultTable.addColumn(currentTable.Ae2xjBz(j), namesDic[j]);
                            }
                            else if (typesDic[j] == 2)
                            {
                                sortResultTable.addColumn(currentTable.Ae7jVw1x(j), namesDic[j]);
                            }
                            else if (typesDic[j] == 3)
                            {
                                sortResultTable.addColumn(currentTable.Aex7j3vv(j), namesDic[j]);
                            }
                            else
                            {
                                sortResultTable.Ae0x5qvx(namesDic[j]);
                            }
                        }
                        else
                        {
                            int index = j;
                            if (sortIndex2.MoveNext())
                            {
                                index = (int)sortIndex2.Current;
                            }
                            else if (sortIndex1.MoveNext())
                            {
                                DateTime dateTimeValue = (DateTime)sortIndex1.Current;
                                sortIndex2 = sortDateTimeValueIndexDic[dateTimeValue].GetEnumerator();
                                if (sortIndex2.MoveNext()) { index = (int)sortIndex2.Current; }
                            }

                            if (typesDic[index] == 1)
                            {
                                sortResultTable.addColumn(currentTable.Ae2xjBz(index), namesDic[index]);
                            }
                            else if (typesDic[index] == 2)
                            {
                                sortResultTable.addColumn(currentTable.Ae7jVw1x(index), namesDic[index]);
                            }
                            else if (typesDic[index] == 3)
                            {
                                sortResultTable.addColumn(currentTable.Aex7j3vv(index), namesDic[index]);
                            }
                            else
                            {
                                sortResultTable.Ae0x5qvx(namesDic[index]);
                            }
                        }
                    }
                    Aek3x1gV["ᴁ Current Table"] = sortResultTable;
                }
            }
            else if (AeJGJ2k.ContainsKey(aeCore.g[630]))//lookup
            {
                // Turns a wide table into a long one: columns whose names differ only by a
                // trailing -N are merged into one column, and each source row becomes several
                // result rows, one per distinct suffix pattern.
                var namesDic = currentTable.Ae5jBY2g;
                var typesDic = currentTable.Aex1kqV;
                int colCount = currentTable.Ae5jBY2g.Count;
                //gather unique colnames from all columns
                int maxCount = 0;
                for (int i = 0; i < colCount; i++)
                {
                    string colName = (namesDic[i] ?? String.Empty);
                    int partCount = 1;
                    if (colName.Contains('/')) { partCount = colName.Split('/').Length; }
                    if (partCount > maxCount)
                    {
                        maxCount = partCount;
                    }
                }
                // valueCodes[i, j] holds the repeat number of part j of column i, or 0 when that
                // part is not a repeat. valueCounts[j] keeps the highest repeat number at position
                // j, and uniqueValues[j] keeps the base parts seen at position j.
                int[,] valueCodes = new int[colCount, maxCount];
                int[] valueCounts = new int[maxCount];
                List<string>[] uniqueValues = new List<string>[maxCount];
                for (int i = 0; i < maxCount; i++)
                {
                    uniqueValues[i] = new List<string>();
                }
                for (int i = 0; i < colCount; i++)
                {
                    string colName = (namesDic[i] ?? String.Empty);
                    string[] colNameSplit;
                    if (colName.Contains('/')) { colNameSplit = colName.Split('/'); }
                    else { colNameSplit = new string[] { colName }; }
                    for (int j = 0; j < colNameSplit.Length; j++)
                    {
                        if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        string subCol = colNameSplit[j];
                        // A part counts as a repeat only when the text after its last '-' parses
                        // as an integer. "Price-" or "Price-x" fail the parse and are kept whole
                        // as base parts.
                        if (subCol.Contains(char.ToString('-')))
                        {
                            string last = subCol.Substring(subCol.LastIndexOf('-') + 1);
                            int lastNumber = 0;
                            if (Int32.TryParse(last, out lastNumber))
                            {
                                var preFix = subCol.Substring(0, subCol.LastIndexOf('-'));
                                // The prefix must already be a base part at the same position in
                                // an earlier column, so column order matters: "Price" followed by
                                // "Price-1" makes a repeat, while a "Price-1" before any "Price"
                                // becomes a base part of its own.
                                if (uniqueValues[j].Contains(preFix))
                                {
                                    // A repeat part is not added to uniqueValues, so "Price-1"
                                    // cannot later serve as the prefix of "Price-1-2".
                                    valueCodes[i, j] = lastNumber;
                                    if (lastNumber > valueCounts[j])
                                    {
                                        valueCounts[j] = lastNumber;
                                    }
                                }
                                else
                                {
                                    valueCodes[i, j] = 0;
                                    if (!uniqueValues[j].Contains(subCol))
                                    {
                                        uniqueValues[j].Add(subCol);
                                    }
                                }
                            }
                            else
                            {
                                valueCodes[i, j] = 0;
                                if (!uniqueValues[j].Contains(subCol))
                                {
                                    uniqueValues[j].Add(subCol);
                                }
                            }
                        }
                        else
                        {
                            valueCodes[i, j] = 0;
                            if (!uniqueValues[j].Contains(subCol))
                            {
                                uniqueValues[j].Add(subCol);
                            }
                        }
                    }
                }
                // Starts at 1 so the width below is at least one digit even when there are no
                // repeats.
                int maxCounts = 1;
                foreach (int cnt in valueCounts)
                {
                    if (maxCounts < cnt) { maxCounts = cnt; }
                }
                // padLen is the digit count of the largest repeat number, capped at 5 (the
                // starting 6 is always overwritten). A largest repeat of 12 gives padLen 2, so
                // code 3 is written after one pad unit and code 12 without padding.
                int padLen = 6;
                if (maxCounts > 9999) { padLen = 5; }
                else if (maxCounts > 999) { padLen = 4; }
                else if (maxCounts > 99) { padLen = 3; }
                else if (maxCounts > 9) { padLen = 2; }
                else { padLen = 1; }
                // For each column the loop builds two strings: builder, its base name with every
                // -N suffix removed, which groups columns into result columns; and builder2, a key
                // from its repeat codes, which picks the result row slot.
                var uniqueColNames = new List<String>();
                var uniqueColNameRowNumbers = new List<int>();
                var uniqueColSequence = new int[colCount];
                var uniqueColValues = new SortedList<string, List<int>>();
                for (int i = 0; i < colCount; i++)
                {
                    string colName = (namesDic[i] ?? String.Empty);
                    string[] colNameSplit;
                    if (colName.Contains('/')) { colNameSplit = colName.Split('/'); }
                    else { colNameSplit = new string[] { colName }; }
                    var builder = new System.Text.StringBuilder();
                    var builder2 = new System.Text.StringBuilder();

                    for (int j = 0; j < maxCount; j++)
                    {
                        if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        if (colNameSplit.Length > j)
                        {
                            if (valueCodes[i, j] == 0)
                            {
                                if (builder.Length > 0) { builder.Append('/'); }
                                builder.Append(colNameSplit[j]);
                            }
                            else
                            {
                                string n = colNameSplit[j];
                                // Cuts at the last '-', the same split used when the repeat was
                                // detected, so "Price-2" contributes "Price".
                                n = n.Substring(0, n.LastIndexOf('-'));
                                if (builder.Length > 0) { builder.Append('/'); }
                                builder.Append(n);
                            }

                            // Each code is written after padLen minus its digit count copies of
                            // aeCore.g[631], so all codes take the same width; a code with more
                            // digits than padLen is written unpadded.
                            var code = valueCodes[i, j].ToString().ToCharArray();
                            int leng = padLen - code.Length;
                            if (leng > 0)
                            {
                                for (int l = 0; l < leng; l++)
                                {
                                    builder2.Append(aeCore.g[631]);
                                }
                            }
                            builder2.Append(code);

                        }
                        else
                        {
                            // Positions that this column's name lacks are filled with padLen
                            // copies of aeCore.g[631], so every key has maxCount segments.
                            for (int l = 0; l < padLen; l++)
                            {
                                builder2.Append(aeCore.g[631]);
                            }
                        }
                    }
                    // Columns with the same base name share one group; uniqueColSequence maps each
                    // column to its group index and uniqueColNameRowNumbers holds the group's type
                    // code.
                    if (uniqueColNames.Contains(builder.ToString()))
                    {
                        for (int j = uniqueColNames.Count, k = 0; k < j; k++)
                        {
                            if (uniqueColNames[k] == builder.ToString())
                            {
                                uniqueColSequence[i] = k;
                                // Type merging: a group still at 0 takes the column's type, two
                                // different nonzero types turn the group into 1, and a column of
                                // type 0 leaves the group unchanged. A group with one column of
                                // type 2 and another of type 3 ends at 1.
                                if (typesDic[i] != uniqueColNameRowNumbers[k])
                                {
                                    if (uniqueColNameRowNumbers[k] == 0)
                                    {
                                        uniqueColNameRowNumbers[k] = typesDic[i];
                                    }
                                    else
                                    {
                                        if (typesDic[i] > 0)
                                        {
                                            uniqueColNameRowNumbers[k] = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A new group takes the next index in uniqueColNames and starts with this
                        // column's type.
                        uniqueColNames.Add(builder.ToString());
                        uniqueColSequence[i] = uniqueColNames.Count - 1;
                        uniqueColNameRowNumbers.Add(typesDic[i]);
                    }

                    // uniqueColValues is a SortedList, so its keys are kept in the default
                    // culture-sensitive string order; that order becomes the order of the row
                    // slots.
                    if (uniqueColValues.ContainsKey(builder2.ToString()))
                    {
                        uniqueColValues[builder2.ToString()].Add(i);
                    }
                    else
                    {
                        uniqueColValues.Add(builder2.ToString(), new List<int>() { i });
                    }
                }
                // Every distinct key is a slot numbered in sorted order, and valueRepeatedIndex
                // maps each column to its slot. Each column is listed under exactly one key, so
                // every column gets a slot.
                var valueRepeatedIndex = new Dictionary<int, int>();
                var iUniqueColSequence = 0;
                var compareOverlaps = new List<int>();
                foreach (string key in uniqueColValues.Keys)
                {
                    foreach (int bind in uniqueColValues[key])
                    {
                        valueRepeatedIndex[bind] = iUniqueColSequence;
                        // compareOverlaps keeps the groups that have a column in the first slot
                        // and none in any later slot. Such groups have no repeats, so their value
                        // is copied onto every row made from the same source row.
                        if (iUniqueColSequence == 0)
                        {
                            compareOverlaps.Add(uniqueColSequence[bind]);
                        }
                        else
                        {
                            if (compareOverlaps.Contains(uniqueColSequence[bind]))
                            {
                                compareOverlaps.Remove(uniqueColSequence[bind]);
                            }
                        }
                    }
                    iUniqueColSequence++;
                }

                aeTable lookupResultTable = new aeTable(this);
                // Each source row expands into columnCount consecutive result rows, so every
                // result column needs rowCount times columnCount cells; 2 rows and 3 slots give 6.
                int rowCount = (int)currentTable.AeKk5zj;
                int columnCount = uniqueColValues.Count;
                int count = rowCount * columnCount;
                int colUniqueCount = uniqueColNames.Count;
                // Creates one result column per group, named with the group's base name and typed
                // by its merged code; a group still at 0 gets a column by name alone.
                for (int j = 0; j < colUniqueCount; j++)
                {
                    if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                    int colType = uniqueColNameRowNumbers[j];
                    if (colType == 1)
                    {
                        string[] sValues = new string[count];
                        lookupResultTable.addColumn(sValues, uniqueColNames[j]);
                    }
                    else if (colType == 2)
                    {
                        Double?[] dValues = new Double?[count];
                        lookupResultTable.addColumn(dValues, uniqueColNames[j]);
                    }
                    else if (colType == 3)
                    {
                        DateTime?[] dtValues = new DateTime?[count];
                        lookupResultTable.addColumn(dtValues, uniqueColNames[j]);
                    }
                    else
                    {
                        lookupResultTable.Ae0x5qvx(uniqueColNames[j]);
                    }
                }

                // The fill below reads column k from the store of its group's type, so any column
                // whose own type differs is first replaced in currentTable through Ae5x4k0bk.
                // These changes remain in the current table even if a later cancellation check
                // returns.
                for (int j = 0; j < colCount; j++)
                {
                    if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                    int iUniqueColSequence2 = uniqueColSequence[j];
                    int colType = uniqueColNameRowNumbers[iUniqueColSequence2];
                    if (colType != typesDic[j])
                    {
                        if (colType == 1) { currentTable.Ae5x4k0bk(j, currentTable.AeJYgQ(j)); }
                        else if (colType == 2) { currentTable.Ae5x4k0bk(j, currentTable.Aej5q4g8x(j)); }
                        else if (colType == 3) { currentTable.Ae5x4k0bk(j, currentTable.Ae1jygZ(j)); }
                    }
                }

                // fill in the data
                for (int l = 0; l < rowCount; l++)
                {
                    if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                    // rowSeqComing collects the slots that received at least one non-null value
                    // from this source row.
                    var rowSeqComing = new List<int>();
                    // Every non-null cell goes to its group's column at position columnCount * l +
                    // slot. Null cells are skipped, so their target cells stay unset.
                    for (int k = 0; k < colCount; k++)
                    {
                        int iUniqueColSequence2 = uniqueColSequence[k];
                        int uniqueColType = uniqueColNameRowNumbers[iUniqueColSequence2];
                        if (uniqueColType == 1)
                        {
                            string[] sValues = currentTable.AexY4v6q[k];
                            if (sValues[l] != null)
                            {
                                string[] sTargetValues = lookupResultTable.AexY4v6q[iUniqueColSequence2];
                                // With 3 slots, source row 1 writes its slot-2 value to target
                                // index 3 * 1 + 2 = 5.
                                var colSeq = valueRepeatedIndex[k];
                                if (!rowSeqComing.Contains(colSeq)) { rowSeqComing.Add(colSeq); }
                                sTargetValues[columnCount * l + colSeq] = sValues[l];
                            }
                        }
                        else if (uniqueColType == 2)
                        {
                            Double?[] dValues = currentTable.Ae0j2g9zz[k];
                            if (dValues[l].HasValue)
                            {
                                Double?[] dTargetValues = lookupResultTable.Ae0j2g9zz[iUniqueColSequence2];
                                var colSeq = valueRepeatedIndex[k];
                                if (!rowSeqComing.Contains(colSeq)) { rowSeqComing.Add(colSeq); }
                                dTargetValues[columnCount * l + colSeq] = dValues[l];
                            }
                        }
                        else if (uniqueColType == 3)
                        {
                            DateTime?[] dtValues = currentTable.Ae7x2yXJ[k];
                            if (dtValues[l].HasValue)
                            {
                                DateTime?[] dtTargetValues = lookupResultTable.Ae7x2yXJ[iUniqueColSequence2];
                                var colSeq = valueRepeatedIndex[k];
                                if (!rowSeqComing.Contains(colSeq)) { rowSeqComing.Add(colSeq); }
                                dtTargetValues[columnCount * l + colSeq] = dtValues[l];
                            }
                        }
                    }

                    // Copying down only matters when the row filled more than one slot; a row with
                    // data in a single slot already holds its non-repeating values there.
                    if (rowSeqComing.Count > 1)
                    {
                        // Columns Date, Price, Price-1 and Price-2 give keys "0", "0", "1" and "2"
                        // and groups Date and Price. compareOverlaps holds only Date, so source
                        // row (d, p0, p1, p2) becomes rows (d, p0), (d, p1) and (d, p2).
                        foreach (var seq in compareOverlaps)
                        {
                            int count2 = 0;
                            // Takes the first column that belongs to the group as the source for
                            // the copied value.
                            for (int i = 0; i < uniqueColSequence.Length; i++)
                            {
                                if (uniqueColSequence[i] == seq)
                                {
                                    count2 = i;
                                    break;
                                }
                            }
                            int uniqueColType = uniqueColNameRowNumbers[seq];
                            if (uniqueColType == 1)
                            {
                                string[] cpyColumn = currentTable.AexY4v6q[count2];
                                string[] sTargetValues = lookupResultTable.AexY4v6q[seq];
                                foreach (var rseq in rowSeqComing)
                                {
                                    // Writes the source value into every filled slot of this row,
                                    // overwriting what the fill loop put there and copying a null
                                    // value too.
                                    sTargetValues[columnCount * l + rseq] = cpyColumn[l];
                                }
                            }
                            else if (uniqueColType == 2)
                            {
                                Double?[] dValues = currentTable.Ae0j2g9zz[count2];
                                Double?[] dTargetValues = lookupResultTable.Ae0j2g9zz[seq];
                                foreach (var rseq in rowSeqComing)
                                {
                                    dTargetValues[columnCount * l + rseq] = dValues[l];
                                }
                            }
                            else if (uniqueColType == 3)
                            {
                                DateTime?[] dtValues = currentTable.Ae7x2yXJ[count2];
                                DateTime?[] dtTargetValues = lookupResultTable.Ae7x2yXJ[seq];
                                foreach (var rseq in rowSeqComing)
                                {
                                    dtTargetValues[columnCount * l + rseq] = dtValues[l];
                                }
                            }
                        }
                    }
                }
                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                // The table returned by Ae0qZjB(true, false) on the built result, not the built
                // table itself, becomes the current table.
                var lookupingResultTable = lookupResultTable.Ae0qZjB(true, false);
                Aek3x1gV["ᴁ Current Table"] = lookupingResultTable;

            }
            else if (AeJGJ2k.ContainsKey(aeCore.g[633]))//removes the listed columns
            {
                // Without execute this branch does nothing and the stored table is kept.
                if (execute)
                {
                    aeTable dropResultTable = new aeTable(this);
                    var namesDic = currentTable.Ae5jBY2g;
                    var typesDic = currentTable.Aex1kqV;
                    int colCount = currentTable.Ae5jBY2g.Count;
                    var colNamesRetain = Aeq0b6jw(aeCore.g[634]);
                    var colIndexRetain = Aeq0b6jw(aeCore.g[635]);
                    // A name list takes precedence over a letter list; the letter list is read
                    // only when no names were given. Every column whose name is listed is left
                    // out, including all duplicates of that name.
                    if (colNamesRetain.Count > 0)//use colnames
                    {
                        for (int i = colCount, j = 0; j < i; j++)
                        {
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                            if (!colNamesRetain.Contains(namesDic[j]))
                            {
                                if (typesDic[j] == 3)
                                {
                                    dropResultTable.addColumn(currentTable.Aex7j3vv(j), namesDic[j]);
                                }
                                else if (typesDic[j] == 2)
                                {
                                    dropResultTable.addColumn(currentTable.Ae7jVw1x(j), namesDic[j]);
                                }
                                else if (typesDic[j] == 1)
                                {
                                    dropResultTable.addColumn(currentTable.Ae2xjBz(j), namesDic[j]);
                                }
                                else
                                {
                                    dropResultTable.Ae0x5qvx(namesDic[j]);
                                }

                            }
                        }
                    }
                    else
                    {
                        if (colIndexRetain.Count > 0)//use colindexes
                        {
                            for (int i = colCount, j = 0; j < i; j++)
                            {
                                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                                // Positions are compared as the text from aeCore.IndexToLetters,
                                // so list entries match only when they equal that text exactly.
                                string iName = aeCore.IndexToLetters(j);
                                if (!colIndexRetain.Contains(iName))
                                {
                                    if (typesDic[j] == 3)
                                    {
                                        dropResultTable.addColumn(currentTable.Aex7j3vv(j), namesDic[j]);
                                    }
                                    else if (typesDic[j] == 2)
                                    {
                                        dropResultTable.addColumn(currentTable.Ae7jVw1x(j), namesDic[j]);
                                    }
                                    else if (typesDic[j] == 1)
                                    {
                                        dropResultTable.addColumn(currentTable.Ae2xjBz(j), namesDic[j]);
                                    }
                                    else
                                    {
                                        dropResultTable.Ae0x5qvx(namesDic[j]);
                                    }
                                }
                            }
                        }
                    }
                    // When both lists are empty no column is copied, and the table that replaces
                    // the stored one has no columns.
                    Aek3x1gV["ᴁ Current Table"] = dropResultTable;
                }
            }
            else if (AeJGJ2k.ContainsKey(aeCore.g[636]))//add cols
            {
                // Without execute nothing is read or changed here.
                if (execute)
                {
                    aeTable dropResultTable = new aeTable(this);
                    var namesDic = currentTable.Ae5jBY2g;
                    var typesDic = currentTable.Aex1kqV;
                    int colCount = currentTable.Ae5jBY2g.Count;
                    var retainColNames = Aeq0b6jw(aeCore.g[637]);
                    var retainColLetters = Aeq0b6jw(aeCore.g[638]);
                    var addNewColName = Aex5w1b7y(aeCore.g[639]);
                    // A name containing '!' is first passed through the awaited Ae3qKQW with cts;
                    // the fill value gets the same treatment below.
                    if (addNewColName.Contains(char.ToString('!'))) { addNewColName = await Ae3qKQW(addNewColName, cts); }

                    var addFillValue = Aex5w1b7y(aeCore.g[640]);
                    if (addFillValue.Contains(char.ToString('!'))) { addFillValue = await Ae3qKQW(addFillValue, cts); }

                    var addFillValueType = Aex5w1b7y(aeCore.g[641]);
                    // An empty or missing type falls back to aeCore.g[597], the same value that
                    // selects a text fill below.
                    if (string.IsNullOrEmpty(addFillValueType)) { addFillValueType = aeCore.g[597]; }
                    bool insertAfter = Ae3qq6vg(aeCore.g[642]);
                    // One new column is placed next to every column that matches the name list, so
                    // several matches give several new columns sharing addNewColName. Names take
                    // precedence over letters, and with both lists empty the result has no
                    // columns.
                    if (retainColNames.Count > 0)//use colnames
                    {
                        for (int i = colCount, j = 0; j < i; j++)
                        {
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                            // With insertAfter false, the new column is added before the matching
                            // column is copied, so it lands to its left.
                            if (!insertAfter)
                            {
                                if (retainColNames.Contains(namesDic[j]))
                                {
                                    // Type aeCore.g[643] ignores the fill value and numbers the
                                    // rows from 1: a table of 3 rows gets 1, 2, 3.
                                    if (addFillValueType == aeCore.g[643])
                                    {
                                        double?[] dValues = new double?[currentTable.AeKk5zj];
                                        for (int r = 0; r < currentTable.AeKk5zj; r++)
                                        {
                                            dValues[r] = r + 1;
                                        }
                                        dropResultTable.addColumn(dValues, addNewColName);

                                    }
                                    else if (!string.IsNullOrEmpty(addFillValue))
                                    {
                                        // A non-empty fill value is repeated on every row as text,
                                        // as a number or as a date. Parsing uses the current
                                        // culture, and text that Convert cannot parse throws
                                        // before the stored table is replaced. A type matching
                                        // none of these cases adds no new column.
                                        if (addFillValueType == aeCore.g[597])
                                        {
                                            string[] sValues = new string[currentTable.AeKk5zj];
                                            for (int r = 0; r < currentTable.AeKk5zj; r++)
                                            {
                                                sValues[r] = addFillValue;
                                            }
                                            dropResultTable.addColumn(sValues, addNewColName);
                                        }
                                        else if (addFillValueType == aeCore.g[644])
                                        {
                                            double?[] dValues = new double?[currentTable.AeKk5zj];
                                            for (int r = 0; r < currentTable.AeKk5zj; r++)
                                            {
                                                dValues[r] = Convert.ToDouble(addFillValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            dropResultTable.addColumn(dValues, addNewColName);
                                        }
                                        else if (addFillValueType == aeCore.g[645])
                                        {
                                            DateTime?[] dtValues = new DateTime?[currentTable.AeKk5zj];
                                            for (int r = 0; r < currentTable.AeKk5zj; r++)
                                            {
                                                dtValues[r] = Convert.ToDateTime(addFillValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            dropResultTable.addColumn(dtValues, addNewColName);
                                        }
                                    }
                                    else
                                    {
                                        // An empty fill value with any type other than
                                        // aeCore.g[643] gives a column added by name alone.
                                        dropResultTable.Ae0x5qvx(addNewColName);
                                    }
                                }
                            }



                            // Every original column is copied in order whether or not it matched.
                            if (typesDic[j] == 3)
                            {
                                dropResultTable.addColumn(currentTable.Aex7j3vv(j), namesDic[j]);
                            }
                            else if (typesDic[j] == 2)
                            {
                                dropResultTable.addColumn(currentTable.Ae7jVw1x(j), namesDic[j]);
                            }
                            else if (typesDic[j] == 1)
                            {
                                dropResultTable.addColumn(currentTable.Ae2xjBz(j), namesDic[j]);
                            }
                            else
                            {
                                dropResultTable.Ae0x5qvx(namesDic[j]);
                            }

                            // With insertAfter true, the new column is added after the matching
                            // column, so it lands to its right.
                            if (insertAfter && retainColNames.Contains(namesDic[j]))
                            {
                                if (addFillValueType == aeCore.g[643])
                                {
                                    double?[] dValues = new double?[currentTable.AeKk5zj];
                                    for (int r = 0; r < currentTable.AeKk5zj; r++)
                                    {
                                        dValues[r] = r + 1;
                                    }
                                    dropResultTable.addColumn(dValues, addNewColName);

                                }
                                else if (!string.IsNullOrEmpty(addFillValue))
                                {
                                    if (addFillValueType == aeCore.g[597])
                                    {
                                        string[] sValues = new string[currentTable.AeKk5zj];
                                        for (int r = 0; r < currentTable.AeKk5zj; r++)
                                        {
                                            sValues[r] = addFillValue;
                                        }
                                        dropResultTable.addColumn(sValues, addNewColName);
                                    }
                                    else if (addFillValueType == aeCore.g[644])
                                    {
                                        double?[] dValues = new double?[currentTable.AeKk5zj];
                                        for (int r = 0; r < currentTable.AeKk5zj; r++)
                                        {
                                            dValues[r] = Convert.ToDouble(addFillValue, System.Globalization.CultureInfo.CurrentCulture);
                                        }
                                        dropResultTable.addColumn(dValues, addNewColName);
                                    }
                                    else if (addFillValueType == aeCore.g[645])
                                    {
                                        DateTime?[] dtValues = new DateTime?[currentTable.AeKk5zj];
                                        for (int r = 0; r < currentTable.AeKk5zj; r++)
                                        {
                                            dtValues[r] = Convert.ToDateTime(addFillValue, System.Globalization.CultureInfo.CurrentCulture);
                                        }
                                        dropResultTable.addColumn(dtValues, addNewColName);
                                    }
                                }
                                else
                                {
                                    dropResultTable.Ae0x5qvx(addNewColName);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same insertion as the name path, matching positions by the text from
                        // aeCore.IndexToLetters instead of by column names.
                        if (retainColLetters.Count > 0)//use colindexes
                        {
                            for (int i = colCount, j = 0; j < i; j++)
                            {
                                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                                string iName = aeCore.IndexToLetters(j);
                                // Before the original column when insertAfter is false.
                                if (!insertAfter)
                                {
                                    if (retainColLetters.Contains(iName))
                                    {
                                        if (addFillValueType == aeCore.g[643])
                                        {
                                            double?[] dValues = new double?[currentTable.AeKk5zj];
                                            for (int r = 0; r < currentTable.AeKk5zj; r++)
                                            {
                                                dValues[r] = r + 1;
                                            }
                                            dropResultTable.addColumn(dValues, addNewColName);

                                        }
                                        else if (!string.IsNullOrEmpty(addFillValue))
                                        {
                                            if (addFillValueType == aeCore.g[597])
                                            {
                                                string[] sValues = new string[currentTable.AeKk5zj];
                                                for (int r = 0; r < currentTable.AeKk5zj; r++)
                                                {
                                                    sValues[r] = addFillValue;
                                                }
                                                dropResultTable.addColumn(sValues, addNewColName);
                                            }
                                            else if (addFillValueType == aeCore.g[644])
                                            {
                                                double?[] dValues = new double?[currentTable.AeKk5zj];
                                                for (int r = 0; r < currentTable.AeKk5zj; r++)
                                                {
                                                    dValues[r] = Convert.ToDouble(addFillValue, System.Globalization.CultureInfo.CurrentCulture);
                                                }
                                                dropResultTable.addColumn(dValues, addNewColName);
                                            }
                                            else if (addFillValueType == aeCore.g[645])
                                            {
                                                DateTime?[] dtValues = new DateTime?[currentTable.AeKk5zj];
                                                for (int r = 0; r < currentTable.AeKk5zj; r++)
                                                {
                                                    dtValues[r] = Convert.ToDateTime(addFillValue, System.Globalization.CultureInfo.CurrentCulture);
                                                }
                                                dropResultTable.addColumn(dtValues, addNewColName);
                                            }
                                        }
                                        else
                                        {
                                            dropResultTable.Ae0x5qvx(addNewColName);
                                        }
                                    }
                                }

                                if (typesDic[j] == 3)
                                {
                                    dropResultTable.addColumn(currentTable.Aex7j3vv(j), namesDic[j]);
                                }
                                else if (typesDic[j] == 2)
                                {
                                    dropResultTable.addColumn(currentTable.Ae7jVw1x(j), namesDic[j]);
                                }
                                else if (typesDic[j] == 1)
                                {
                                    dropResultTable.addColumn(currentTable.Ae2xjBz(j), namesDic[j]);
                                }
                                else
                                {
                                    dropResultTable.Ae0x5qvx(namesDic[j]);
                                }

                                // After the original column when insertAfter is true.
                                if (insertAfter && retainColLetters.Contains(iName))
                                {
                                    if (addFillValueType == aeCore.g[643])
                                    {
                                        double?[] dValues = new double?[currentTable.AeKk5zj];
                                        for (int r = 0; r < currentTable.AeKk5zj; r++)
                                        {
                                            dValues[r] = r + 1;
                                        }
                                        dropResultTable.addColumn(dValues, addNewColName);

                                    }
                                    else if (!string.IsNullOrEmpty(addFillValue))
                                    {
                                        if (addFillValueType == aeCore.g[597])
                                        {
                                            string[] sValues = new string[currentTable.AeKk5zj];
                                            for (int r = 0; r < currentTable.AeKk5zj; r++)
                                            {
                                                sValues[r] = addFillValue;
                                            }
                                            dropResultTable.addColumn(sValues, addNewColName);
                                        }
                                        else if (addFillValueType == aeCore.g[644])
                                        {
                                            double?[] dValues = new double?[currentTable.AeKk5zj];
                                            for (int r = 0; r < currentTable.AeKk5zj; r++)
                                            {
                                                dValues[r] = Convert.ToDouble(addFillValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            dropResultTable.addColumn(dValues, addNewColName);
                                        }
                                        else if (addFillValueType == aeCore.g[645])
                                        {
                                            DateTime?[] dtValues = new DateTime?[currentTable.AeKk5zj];
                                            for (int r = 0; r < currentTable.AeKk5zj; r++)
                                            {
                                                dtValues[r] = Convert.ToDateTime(addFillValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            dropResultTable.addColumn(dtValues, addNewColName);
                                        }
                                    }
                                    else
                                    {
                                        dropResultTable.Ae0x5qvx(addNewColName);
                                    }
                                }
                            }
                        }
                    }
                    // The rebuilt table replaces the stored one only after every column has been
                    // handled.
                    Aek3x1gV["ᴁ Current Table"] = dropResultTable;
                }
            }
            else if (AeJGJ2k.ContainsKey(aeCore.g[623]))//selectcols and orderedcols
            {
                // Renames run before selection and change currentTable in place, so selected
                // columns carry the new names, and the renames stay even when no selection
                // follows.
                if (AeJGJ2k.ContainsKey(aeCore.g[646]))//colnamechanges
                {
                    var colNameChangesList = Aeq0b6jw(aeCore.g[646]);//need to split the first space
                    foreach (string newcolpair in colNameChangesList)
                    {
                        // Each entry is split at its first space into a column reference and a new
                        // name, so "B Unit Price" renames column B to "Unit Price". An entry with
                        // no space, or with the space as its last character, is skipped.
                        int newSpace = (newcolpair ?? String.Empty).IndexOf(' ');
                        if (newSpace > -1 && newSpace < newcolpair.Length - 1)
                        {
                            string newColLetter = newcolpair.Substring(0, newSpace);
                            string newColName = newcolpair.Substring(newSpace + 1);
                            int newColIndex = aeCore.Ae2xZxg(newColLetter);
                            // Adds columns with empty names until the referenced index exists; the
                            // loop ends only because each Ae0x5qvx call grows Ae5jBY2g.Count.
                            while (newColIndex > currentTable.Ae5jBY2g.Count - 1)
                            {
                                currentTable.Ae0x5qvx(String.Empty);
                            }
                            // Aekx9kX receives the index and the new name and acts on the current
                            // table itself.
                            currentTable.Aekx9kX(newColIndex, newColName);
                        }
                    }
                }
                if (AeJGJ2k.ContainsKey(aeCore.g[624]))//SelectCols
                {
                    aeTable selectcolResultTable = new aeTable(this);
                    // namesDic and typesDic are taken after the renames and any padding above, so
                    // they include those changes.
                    var namesDic = currentTable.Ae5jBY2g;
                    var typesDic = currentTable.Aex1kqV;
                    // The list is split on commas with no trimming, and a null value becomes one
                    // empty entry. Entries may repeat, giving repeated copies in the order given.
                    var selectCols = (Ae1qwXB(aeCore.g[624]) ?? String.Empty).Split(',');
                    foreach (string col in selectCols)
                    {
                        if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        int colNum = aeCore.Ae2xZxg(col);
                        // References at or beyond the last column are skipped without error.
                        if (colNum < currentTable.Ae5jBY2g.Count)
                        {
                            if (typesDic[colNum] == 1)
                            {
                                selectcolResultTable.addColumn(currentTable.Ae2xjBz(colNum), namesDic[colNum]);
                            }
                            else if (typesDic[colNum] == 2)
                            {
                                selectcolResultTable.addColumn(currentTable.Ae7jVw1x(colNum), namesDic[colNum]);
                            }
                            else if (typesDic[colNum] == 3)
                            {
                                selectcolResultTable.addColumn(currentTable.Aex7j3vv(colNum), namesDic[colNum]);
                            }
                            else
                            {
                                selectcolResultTable.Ae0x5qvx(namesDic[colNum]);
                            }
                        }

                    }
                    // The selected columns, in listed order, replace the stored table.
                    Aek3x1gV["ᴁ Current Table"] = selectcolResultTable;
                }

            }
            // Null is returned also when no key matched, or when execute was false for a branch
            // that needs it.
            return null;
        }
    }
}
