/*
 * Runs one column step on the table kept under "ᴁ Current Table" in NamedTables, picking the
 * operation from the first matching StepSettings key: copy listed columns, reorder columns by
 * their header values, spread columns with numeric '-n' header suffixes into extra rows, remove
 * columns, add a column, or rename and pick columns. Most operations build a new aeTable and store
 * it back under the same key, so the next step reads the result. Renames and the distinct branch's
 * type conversions change the source table itself. Returns null on success, raldaDex.g[48] on
 * cancellation and raldaDex.g[643] plus the name on a strict miss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
#pragma warning disable IDE0060

#pragma warning disable IDE1006

namespace PririTia;

public partial class WorkbookPane : INotifyPropertyChanged
{
    /// <summary>
    /// At most one branch runs per call. The chain tests raldaDex.g[641], g[646], g[651], g[654],
    /// g[657] and g[644] in that order, so a step holding several of these keys performs only the
    /// first. apply separates a preview from a real run: remove and add change nothing in a
    /// preview, and copy reads its strict flag only when applying. Reorder, distinct and
    /// rename/pick behave the same either way.
    /// </summary>
    private async Task<string?> ColumnOperationStepAsync(string p, bool apply, CancellationTokenSource cts)
    {
        // Cancellation is checked here, before the table is looked up, and again inside the long
        // loops. A cancelled return leaves the stored table object in place, because each branch
        // assigns its new table only at its end.
        if (cts.IsCancellationRequested)
        { return raldaDex.g[48]; }
        // A missing current table is created empty so that every branch can read source. With no
        // columns, the column loops run zero times.
        if (!NamedTables.ContainsKey("ᴁ Current Table"))
        { NamedTables.Add("ᴁ Current Table", new aeTable()); }
        aeTable source = NamedTables["ᴁ Current Table"];
        // Builds a table of only the columns named in the raldaDex.g[642] list, in list order, and
        // drops every unlisted column. The inner loop does not stop at the first match, so every
        // column with that header is copied, and a name listed twice is copied twice. Example:
        // headers [Id, Name, Id] with list [Id, Id] give four Id columns.
        if (StepSettings.ContainsKey(raldaDex.g[641]))
        { // copy into new table
            aeTable result = new();
            SortedDictionary<int, string> headers = source.ColumnNames;
            SortedDictionary<int, int> types = source.ColumnTypeCodes;
            // columnCount is ColumnNames.Count, while headers and types are read by key from 0 to
            // Count-1. The code therefore relies on column keys running from 0 without gaps; any
            // other layout makes the indexer throw KeyNotFoundException. The other branches read
            // both dictionaries the same way.
            int columnCount = source.ColumnNames.Count;
            List<string> columnNames = GetSettingList(raldaDex.g[642]);
            bool strict = false;
            // Strict mode is read only when applying. In a preview a missing name never fails and
            // is added through AddEmptyColumn.
            if (apply)
            { strict = IsSettingTrue(raldaDex.g[653]); }
            foreach (string name in columnNames)
            {
                if (cts.IsCancellationRequested)
                { return raldaDex.g[48]; }
                bool found = false;
                for (int i = 0; i < columnCount; i++)
                {
                    // Header matching uses string ==, so it is exact and case-sensitive: "id" does
                    // not match "Id".
                    if (headers[i] == name)
                    {
                        found = true;
                        // Type codes: 1 is text, 2 is number and 3 is date/time, matching the
                        // string[], double?[] and DateTime?[] arrays used in the distinct branch.
                        // Any other code passes only the header through AddEmptyColumn.
                        if (types[i] == 3)
                        { result.addColumn(source.GetDateColumn(i), name); }
                        else if (types[i] == 2)
                        { result.addColumn(source.GetNumberColumn(i), name); }
                        else if (types[i] == 1)
                        { result.addColumn(source.GetTextColumn(i), name); }
                        else
                        { result.AddEmptyColumn(name); }
                    }
                }
                // A name that no header matched does one of two things. With strict on, it ends
                // the step with raldaDex.g[643] plus the name, before NamedTables is touched. With
                // strict off, it becomes an empty column of that name at its place in the list.
                if (!found)
                {
                    if (strict)
                    { return raldaDex.g[643] + name; }
                    result.AddEmptyColumn(name);
                }
            }
            // This assignment also runs in a preview, so previews show the copied layout.
            NamedTables["ᴁ Current Table"] = result; // replace the original one with the new table
        }
        else if (StepSettings.ContainsKey(raldaDex.g[646]))
        { // $rowsort
            // Reorders columns, not rows. The columns listed in raldaDex.g[591] form a set of
            // slots, and those slots are refilled with the same columns ordered by their header,
            // read as text, number or date depending on which key is present. Unlisted columns
            // keep their positions.
            int columnCount = source.ColumnNames.Count;
            SortedDictionary<int, string> headers = source.ColumnNames;
            SortedDictionary<int, int> types = source.ColumnTypeCodes;
            List<int> sortColumns = new();
            List<string> columnNames = GetSettingList(raldaDex.g[591]);
            foreach (string name in columnNames)
            { // collect the sort columns
                // "ZZZ" is left out here and handled as a wildcard below. Every other name goes
                // through Aexz2vB, and indexes at or past columnCount are dropped.
                if (name != "ZZZ")
                {
                    int index = raldaDex.Aexz2vB(name);
                    if (index < columnCount)
                    { sortColumns.Add(index); }
                }
            }
            // With the wildcard, the smallest listed index marks a start, and every column from it
            // to the last becomes a slot. Example: names that Aexz2vB turns into 2 and 4, plus
            // ZZZ, over six columns give slots 2, 3, 4 and 5. A wildcard with no other valid name
            // leaves sortColumns empty, so no column moves.
            if (columnNames.Contains("ZZZ"))
            { // wildcard, sort from the first listed column to the last column
                if (sortColumns.Count > 0)
                {
                    sortColumns.Sort();
                    int first = sortColumns[0];
                    if (first < columnCount)
                    {
                        sortColumns.Clear();
                        for (int i = first; i < columnCount; i++)
                        {
                            sortColumns.Add(i);
                        }
                    }
                }
            }
            // The first of raldaDex.g[647], g[649] and g[650] that is present picks text, number
            // or date keys. With none of them set, nothing is stored and the current table stays
            // as it was. All three read raldaDex.g[648] for descending order.
            if (StepSettings.ContainsKey(raldaDex.g[647]))
            { // text
                bool descending = IsSettingTrue(raldaDex.g[648]);
                // Slots are grouped by exact header text, so equal headers move together and keep
                // their sortColumns order within the group. keys holds each distinct header once.
                Dictionary<string, List<int>> groups = new();
                List<string> keys = new();
                foreach (int index in sortColumns)
                {
                    if (groups.TryGetValue(headers[index], out List<int>? group))
                    {
                        group.Add(index);
                        groups[headers[index]] = group;
                    }
                    else
                    {
                        keys.Add(headers[index]);
                        groups.Add(headers[index], new List<int> { index });
                    }
                }
                // List<string>.Sort uses the default string comparer, which compares by the
                // current culture. Descending only reverses the key order; columns inside one
                // group keep their original order.
                keys.Sort();
                if (descending)
                { keys.Reverse(); } // descending
                // The walk fills each slot, left to right, with the next column of the current
                // key's group, and moves to the next key when that group runs out. Example:
                // headers [b, x, a] with slots 0 and 2 give keys [a, b]. Slot 0 takes column 2,
                // column 1 stays, and slot 2 takes column 0, giving [a, x, b].
                aeTable result = new();
                IEnumerator keyEnumerator, indexEnumerator;
                keyEnumerator = keys.GetEnumerator();
                // Starting from an empty enumerator means that, with no keys, MoveNext returns
                // false instead of throwing.
                indexEnumerator = new List<int>().GetEnumerator();
                if (keyEnumerator.MoveNext())
                {
                    string key = (string)keyEnumerator.Current;
                    indexEnumerator = groups[key].GetEnumerator();
                }
                for (int i = 0; i < columnCount; i++)
                {
                    if (cts.IsCancellationRequested)
                    { return raldaDex.g[48]; }
                    if (!sortColumns.Contains(i))
                    {
                        if (types[i] == 1)
                        { result.addColumn(source.GetTextColumn(i), headers[i]); }
                        else if (types[i] == 2)
                        { result.addColumn(source.GetNumberColumn(i), headers[i]); }
                        else if (types[i] == 3)
                        { result.addColumn(source.GetDateColumn(i), headers[i]); }
                        else
                        { result.AddEmptyColumn(headers[i]); }
                    }
                    else
                    {
                        // The slot's own column is the fallback, used only if both the group
                        // enumerator and the key enumerator are exhausted.
                        int index = i;
                        if (indexEnumerator.MoveNext())
                        { index = (int)indexEnumerator.Current; }
                        else if (keyEnumerator.MoveNext())
                        {
                            string key = (string)keyEnumerator.Current;
                            indexEnumerator = groups[key].GetEnumerator();
                            if (indexEnumerator.MoveNext())
                            { index = (int)indexEnumerator.Current; }
                        }

                        if (types[index] == 1)
                        { result.addColumn(source.GetTextColumn(index), headers[index]); }
                        else if (types[index] == 2)
                        { result.addColumn(source.GetNumberColumn(index), headers[index]); }
                        else if (types[index] == 3)
                        { result.addColumn(source.GetDateColumn(index), headers[index]); }
                        else
                        { result.AddEmptyColumn(headers[index]); }
                    }
                }
                NamedTables["ᴁ Current Table"] = result;
            }
            else if (StepSettings.ContainsKey(raldaDex.g[649]))
            { // numeric
                bool descending = IsSettingTrue(raldaDex.g[648]);
                // Same slot refill as the text branch, keyed by the header parsed as a number.
                // Example: headers [10, x, 2], all in slots, give ascending keys [double.MinValue,
                // 2, 10], so the result is [x, 2, 10]; descending gives [10, 2, x]. Headers such
                // as "2" and "02" parse to the same key and share a group.
                Dictionary<double, List<int>> groups = new();
                List<double> keys = new();
                foreach (int index in sortColumns)
                {
                    string header = headers[index];
                    double number = double.MinValue;
                    // Non-numeric headers take double.MinValue, below every number. Parsing
                    // uses the current culture.
                    if (!double.TryParse(header, out number))
                    { number = double.MinValue; }
                    if (groups.TryGetValue(number, out List<int>? group))
                    {
                        group.Add(index);
                        groups[number] = group;
                    }
                    else
                    {
                        keys.Add(number);
                        groups.Add(number, new List<int> { index });
                    }
                }
                keys.Sort();
                if (descending)
                { keys.Reverse(); } // descending
                aeTable result = new();
                IEnumerator keyEnumerator, indexEnumerator;
                keyEnumerator = keys.GetEnumerator();
                indexEnumerator = new List<int>().GetEnumerator();
                if (keyEnumerator.MoveNext())
                {
                    double key = (double)keyEnumerator.Current;
                    indexEnumerator = groups[key].GetEnumerator();
                }
                for (int i = 0; i < columnCount; i++)
                {
                    if (cts.IsCancellationRequested)
                    { return raldaDex.g[48]; }
                    if (!sortColumns.Contains(i))
                    {
                        if (types[i] == 1)
                        { result.addColumn(source.GetTextColumn(i), headers[i]); }
                        else if (types[i] == 2)
                        { result.addColumn(source.GetNumberColumn(i), headers[i]); }
                        else if (types[i] == 3)
                        { result.addColumn(source.GetDateColumn(i), headers[i]); }
                        else
                        { result.AddEmptyColumn(headers[i]); }
                    }
                    else
                    {
                        int index = i;
                        if (indexEnumerator.MoveNext())
                        { index = (int)indexEnumerator.Current; }
                        else if (keyEnumerator.MoveNext())
                        {
                            double key = (double)keyEnumerator.Current;
                            indexEnumerator = groups[key].GetEnumerator();
                            if (indexEnumerator.MoveNext())
                            { index = (int)indexEnumerator.Current; }
                        }

                        if (types[index] == 1)
                        { result.addColumn(source.GetTextColumn(index), headers[index]); }
                        else if (types[index] == 2)
                        { result.addColumn(source.GetNumberColumn(index), headers[index]); }
                        else if (types[index] == 3)
                        { result.addColumn(source.GetDateColumn(index), headers[index]); }
                        else
                        { result.AddEmptyColumn(headers[index]); }
                    }
                }
                NamedTables["ᴁ Current Table"] = result;
            }
            else if (StepSettings.ContainsKey(raldaDex.g[650]))
            { // date/time
                bool descending = IsSettingTrue(raldaDex.g[648]);
                // Same slot refill again, keyed by the header parsed as a date and time.
                Dictionary<DateTime, List<int>> groups = new();
                List<DateTime> keys = new();
                foreach (int index in sortColumns)
                {
                    string header = headers[index];
                    DateTime date = DateTime.MinValue;
                    // DateTime.TryParse uses the current culture and leaves date at
                    // DateTime.MinValue on failure. All unparsable headers therefore share one
                    // group, which sorts first ascending and last descending.
                    _ = DateTime.TryParse(header, out date);
                    if (groups.TryGetValue(date, out List<int>? group))
                    {
                        group.Add(index);
                        groups[date] = group;
                    }
                    else
                    {
                        keys.Add(date);
                        groups.Add(date, new List<int> { index });
                    }
                }
                keys.Sort();
                if (descending)
                { keys.Reverse(); } // descending
                aeTable result = new();
                IEnumerator keyEnumerator, indexEnumerator;
                keyEnumerator = keys.GetEnumerator();
                indexEnumerator = new List<int>().GetEnumerator();
                if (keyEnumerator.MoveNext())
                {
                    DateTime key = (DateTime)keyEnumerator.Current;
                    indexEnumerator = groups[key].GetEnumerator();
                }
                for (int i = 0; i < columnCount; i++)
                {
                    if (cts.IsCancellationRequested)
                    { return raldaDex.g[48]; }
                    if (!sortColumns.Contains(i))
                    {
                        if (types[i] == 1)
                        { result.addColumn(source.GetTextColumn(i), headers[i]); }
                        else if (types[i] == 2)
                        { result.addColumn(source.GetNumberColumn(i), headers[i]); }
                        else if (types[i] == 3)
                        { result.addColumn(source.GetDateColumn(i), headers[i]); }
                        else
                        { result.AddEmptyColumn(headers[i]); }
                    }
                    else
                    {
                        int index = i;
                        if (indexEnumerator.MoveNext())
                        { index = (int)indexEnumerator.Current; }
                        else if (keyEnumerator.MoveNext())
                        {
                            DateTime key = (DateTime)keyEnumerator.Current;
                            indexEnumerator = groups[key].GetEnumerator();
                            if (indexEnumerator.MoveNext())
                            { index = (int)indexEnumerator.Current; }
                        }

                        if (types[index] == 1)
                        { result.addColumn(source.GetTextColumn(index), headers[index]); }
                        else if (types[index] == 2)
                        { result.addColumn(source.GetNumberColumn(index), headers[index]); }
                        else if (types[index] == 3)
                        { result.addColumn(source.GetDateColumn(index), headers[index]); }
                        else
                        { result.AddEmptyColumn(headers[index]); }
                    }
                }
                NamedTables["ᴁ Current Table"] = result;
            }
        }
        else if (StepSettings.ContainsKey(raldaDex.g[651]))
        { // $distinct
            // Spreads repeating columns into rows. Each header splits on '/' into parts, and a
            // part "Base-n" counts as suffix n only when "Base" appeared as a whole part at the
            // same position in an earlier column. Columns with the same sequence of suffixes form
            // one record, and columns with the same header once suffixes are stripped form one
            // output column. Every source row becomes one output row per record, so [Id, Sales,
            // Sales-2] becomes [Id, Sales] with twice the rows.
            SortedDictionary<int, string> headers = source.ColumnNames;
            SortedDictionary<int, int> types = source.ColumnTypeCodes;
            int columnCount = source.ColumnNames.Count;
            // maxParts is the largest part count over all headers, where a header without '/'
            // counts as one part. Example: headers [Region/Sales, Id] give 2. With no columns it
            // stays 0 and the arrays below are empty.
            int maxParts = 0; // maxLenInRecord
            for (int i = 0; i < columnCount; i++)
            { // find the maxLenInRecord
                string header = headers[i] ?? string.Empty;
                int partCount = 1;
                // Split returns one more part than there are slashes, so "a/b/" counts three parts
                // with an empty last one.
                if (header.Contains('/'))
                { partCount = header.Split('/').Length; }
                if (partCount > maxParts)
                { maxParts = partCount; }
            }
            // suffixes[i, j] holds the recognised suffix of part j of column i, or 0. maxSuffix[j]
            // holds the largest suffix seen at position j. partValues[j] holds the distinct part
            // texts kept whole at position j, in first-seen order.
            int[,] suffixes = new int[columnCount, maxParts];
            int[] maxSuffix = new int[maxParts];
            List<string>[] partValues = new List<string>[maxParts];
            for (int i = 0; i < maxParts; i++)
            { // for each column, there is columnValueInRecord
                partValues[i] = new List<string>();
            }
            for (int i = 0; i < columnCount; i++)
            { // for each original value
                string header = headers[i] ?? string.Empty;
                string[] parts;
                if (header.Contains('/'))
                { parts = header.Split('/'); }
                else
                { parts = new string[] { header }; }
                for (int j = 0; j < parts.Length; j++)
                {
                    if (cts.IsCancellationRequested)
                    { return raldaDex.g[48]; }
                    string part = parts[j];
                    // Trace for [Sales, Sales-2, Sales-3]: column 0 keeps "Sales" whole. Column 1
                    // finds "2" after the last '-' with "Sales" already known, so suffixes[1,0] is
                    // 2. Column 2 gives 3, and maxSuffix[0] ends at 3. Had "Sales-2" come first,
                    // it would be kept whole with suffix 0, since its base was not yet known. Only
                    // the text after the last '-' counts, so "A-B-2" has base "A-B".
                    if (part.Contains(char.ToString('-')))
                    {
                        string suffix = part.Substring(part.LastIndexOf('-') + 1);
                        int number = 0;
                        if (int.TryParse(suffix, out number))
                        { // bottom-n
                            string baseValue = part.Substring(0, part.LastIndexOf('-'));
                            if (partValues[j].Contains(baseValue))
                            {
                                suffixes[i, j] = number;
                                if (number > maxSuffix[j])
                                {
                                    maxSuffix[j] = number;
                                }
                            }
                            else
                            {
                                suffixes[i, j] = 0; // bottom-1 will be thrown in together with top-1
                                if (!partValues[j].Contains(part))
                                {
                                    partValues[j].Add(part);
                                }
                            }
                            
                        }
                        else
                        {
                            // Text after the last '-' that is not an integer, as in "Date-from",
                            // keeps the part whole with suffix 0.
                            suffixes[i, j] = 0;
                            if (!partValues[j].Contains(part))
                            {
                                partValues[j].Add(part);
                            }
                        }
                    }
                    else
                    {
                        suffixes[i, j] = 0;
                        if (!partValues[j].Contains(part))
                        {
                            partValues[j].Add(part);
                        }
                    }
                }
            }
            // maxLenAllColumns is the largest suffix over all positions, at least 1. The chain
            // below turns it into a digit width: 3 gives 1, 12 gives 2, and 150 gives 3. Each
            // suffix is then written at that width, left-padded with raldaDex.g[652].
            int maxLenAllColumns = 1;
            foreach (int maxLenInColumn in maxSuffix)
            {
                if (maxLenAllColumns < maxLenInColumn)
                {
                    maxLenAllColumns = maxLenInColumn;
                }
            }
            int MaxLenAllColumnsInConcatenatedValue = 6;
            if (maxLenAllColumns > 9999)
            {
                MaxLenAllColumnsInConcatenatedValue = 5;
            }
            else if (maxLenAllColumns > 999)
            {
                MaxLenAllColumnsInConcatenatedValue = 4;
            }
            else if (maxLenAllColumns > 99)
            {
                MaxLenAllColumnsInConcatenatedValue = 3;
            }
            else if (maxLenAllColumns > 9)
            {
                MaxLenAllColumnsInConcatenatedValue = 2;
            }
            else
            {
                MaxLenAllColumnsInConcatenatedValue = 1;
            }
            // The loop below fills these collections. names gets each distinct stripped header
            // once, setOfColumn maps each source column to its index in names, and recordKeys
            // collects the source columns that share each suffix key, kept sorted by key.
            List<string> names = new(); // the original value in plain English strings
            List<int> nameTypes = new(); // the original type
            int[] setOfColumn = new int[columnCount]; // the rec set reference
            SortedList<string, List<int>> recordKeys = new(); // the record key string pointers

            for (int i = 0; i < columnCount; i++)
            {
                string header = headers[i] ?? string.Empty;
                string[] parts;
                if (header.Contains('/'))
                { parts = header.Split('/'); }
                else
                { parts = new string[] { header }; }
                // stringBuilder rebuilds the header with suffixes removed, joined by '/', and
                // yields the output column name. keyBuilder writes one padded suffix per position,
                // with a full run of padding for positions this header lacks. Example with width
                // 1: "Sales-2" gives name "Sales" and key "2", while "Sales" gives key "0",
                // because suffix 0 is still written as the digit 0.
                System.Text.StringBuilder stringBuilder = new();
                System.Text.StringBuilder keyBuilder = new();
                for (int j = 0; j < maxParts; j++)
                { // for each value in this record
                    if (cts.IsCancellationRequested)
                    { return raldaDex.g[48]; }
                    if (parts.Length > j)
                    {
                        if (suffixes[i, j] == 0)
                        {
                            if (stringBuilder.Length > 0)
                            { stringBuilder.Append('/'); }
                            stringBuilder.Append(parts[j]); // write the original value
                        }
                        else
                        {
                            string part = parts[j];
                            // Cutting at the last '-' matches how the suffix was found, so
                            // "Sales-2" writes "Sales".
                            part = part.Substring(0, part.LastIndexOf('-'));
                            if (stringBuilder.Length > 0)
                            { stringBuilder.Append('/'); }
                            stringBuilder.Append(part); // write the original value first, without any -num
                        }
                        char[] digits = suffixes[i, j].ToString().ToCharArray();
                        int PaddingSpacesRequired = MaxLenAllColumnsInConcatenatedValue - digits.Length;
                        if (PaddingSpacesRequired > 0)
                        {
                            for (int k = 0; k < PaddingSpacesRequired; k++)
                            {
                                keyBuilder.Append(raldaDex.g[652]);
                            }
                        }
                        keyBuilder.Append(digits);
                    }
                    else
                    { // pad it
                        for (int k = 0; k < MaxLenAllColumnsInConcatenatedValue; k++)
                        {
                            keyBuilder.Append(raldaDex.g[652]);
                        }
                    }
                }
                // A header already in names joins that set, and the set's type merges. An untyped
                // set (0) adopts the column's type, a differing typed column turns the set into
                // text (1), and an untyped column leaves the set as it is. Example: a number
                // column and a date column that strip to the same name give one text column.
                if (names.Contains(stringBuilder.ToString()))
                {
                    for (int count = names.Count, k = 0; k < count; k++)
                    {
                        if (names[k] == stringBuilder.ToString())
                        {
                            setOfColumn[i] = k; // get the set index
                            if (types[i] != nameTypes[k])
                            {
                                if (nameTypes[k] == 0)
                                { nameTypes[k] = types[i]; }
                                else if (types[i] > 0)
                                { nameTypes[k] = 1; } // mixed type so reset to char
                            }
                        }
                    }
                }
                else
                {
                    names.Add(stringBuilder.ToString());
                    setOfColumn[i] = names.Count - 1; // get the set index
                    nameTypes.Add(types[i]);
                }
                // Columns with equal keys fall into the same record. SortedList orders the keys
                // with the default string comparer, and that order sets the record numbers
                // assigned below.
                if (recordKeys.ContainsKey(keyBuilder.ToString()))
                { recordKeys[keyBuilder.ToString()].Add(i); }
                else
                { recordKeys.Add(keyBuilder.ToString(), new List<int> { i }); }
            }
            // now we have the record key and the type in record
            SortedDictionary<int, int> recordOfColumn = new();
            // Records are numbered in key order; with width 1, key "0" of the unsuffixed columns
            // becomes record 0 and key "2" becomes record 1. sharedSets starts with the sets in
            // record 0 and drops each set met again in a later record. What remains are the sets
            // found only in the first record, such as Id in [Id, Sales, Sales-2]. Their values are
            // later copied into each filled record of a row.
            int record = 0;
            List<int> sharedSets = new();
            foreach (string recordKey in recordKeys.Keys)
            { // for each uniqueRecordKey, split the record
                foreach (int column in recordKeys[recordKey])
                {
                    recordOfColumn[column] = record;
                    if (record == 0)
                    { sharedSets.Add(setOfColumn[column]); }
                    else if (sharedSets.Contains(setOfColumn[column]))
                    { sharedSets.Remove(setOfColumn[column]); }
                }
                record++; // next record
            }

            aeTable result = new();
            int rowCount = source.RowCount;
            int recordCount = recordKeys.Count;
            // Output rows are laid out row-major: row r of record k lands at r * recordCount + k.
            // Example: 3 source rows and 2 records give 6 rows, and row 1 of record 1 lands at row
            // 3. Each set's array is created at this length with every entry null.
            int totalRows = rowCount * recordCount;
            int setCount = names.Count; // column count
            // There is one output column per set, typed by its merged code. An untyped set gets
            // only a header through AddEmptyColumn and receives no values below.
            for (int i = 0; i < setCount; i++)
            { // add the columns
                if (cts.IsCancellationRequested)
                { return raldaDex.g[48]; }
                int setType = nameTypes[i];
                if (setType == 1)
                {
                    string[] values = new string[totalRows];
                    result.addColumn(values, names[i]);
                }
                else if (setType == 2)
                {
                    double?[] values = new double?[totalRows];
                    result.addColumn(values, names[i]);
                }
                else if (setType == 3)
                {
                    DateTime?[] values = new DateTime?[totalRows];
                    result.addColumn(values, names[i]);
                }
                else
                { result.AddEmptyColumn(names[i]); }
            }
            for (int i = 0; i < columnCount; i++) // oriRecordNumber
            { // for each original column, convert it to the type of its set
                if (cts.IsCancellationRequested)
                { return raldaDex.g[48]; }
                int setIndex = setOfColumn[i]; // which set
                int dataType = nameTypes[setIndex]; // the original type
                // A column whose own type differs from its set's merged type is passed back to
                // source through SetColumn before copying, so the typed arrays read below match the
                // set type.
                if (dataType != types[i])
                {
                    if (dataType == 1)
                    {
                        source.SetColumn(i, source.ColumnAsText(i));
                    }
                    else if (dataType == 2)
                    {
                        source.SetColumn(i, source.ColumnAsNumbers(i));
                    }
                    else if (dataType == 3)
                    {
                        source.SetColumn(i, source.ColumnAsDates(i));
                    }
                }
            }
            // For each source row, every column with a non-null value writes it into its set's
            // column at its record's slot, reading the source array that matches the set type. It
            // also records that slot in filledRecords. Columns of an untyped set match no branch
            // and are skipped.
            for (int row = 0; row < rowCount; row++) // for each row
            {
                if (cts.IsCancellationRequested)
                { return raldaDex.g[48]; }
                List<int> filledRecords = new(); // track which records have been filled already
                for (int i = 0; i < columnCount; i++) // oriRecordNumber
                { // for each original column, which set, the original value, type
                    int setIndex = setOfColumn[i]; // which set
                    int dataType = nameTypes[setIndex]; // the original type
                    if (dataType == 1)
                    {
                        string[] sourceValues = source.TextData[i];
                        if (sourceValues[row] != null)
                        {
                            string[] targetValues = result.TextData[setIndex];
                            int recordIndex = recordOfColumn[i];
                            if (!filledRecords.Contains(recordIndex))
                            { filledRecords.Add(recordIndex); }
                            targetValues[row * recordCount + recordIndex] = sourceValues[row];
                        }
                    }
                    else if (dataType == 2)
                    {
                        double?[] sourceValues = (double?[])source.NumberData[i];
                        if (sourceValues[row] != null)
                        {
                            double?[] targetValues = (double?[])result.NumberData[setIndex];
                            int recordIndex = recordOfColumn[i];
                            if (!filledRecords.Contains(recordIndex))
                            { filledRecords.Add(recordIndex); }
                            targetValues[row * recordCount + recordIndex] = sourceValues[row];
                        }
                    }
                    else if (dataType == 3)
                    {
                        DateTime?[] sourceValues = (DateTime?[])source.DateData[i];
                        if (sourceValues[row] != null)
                        {
                            DateTime?[] targetValues = (DateTime?[])result.DateData[setIndex];
                            int recordIndex = recordOfColumn[i];
                            if (!filledRecords.Contains(recordIndex))
                            { filledRecords.Add(recordIndex); }
                            targetValues[row * recordCount + recordIndex] = sourceValues[row];
                        }
                    }
                }
                // now copy the shared columns into the other records
                if (filledRecords.Count > 1)
                {
                    // Shared values are spread only when two or more records were filled in this
                    // row. With one filled record, either it is record 0, which already holds the
                    // shared values, or the row's shared values are all null. Each shared set
                    // copies from the first source column in it, found by scanning setOfColumn.
                    // Example: Id 7, Sales 10 and Sales-2 20 fill records 0 and 1, so Id 7 is also
                    // written to record 1's row.
                    foreach (int sharedSet in sharedSets)
                    { // for each compatible column, copy the memory across
                        int sourceColumn = 0;
                        for (int k = 0; k < setOfColumn.Length; k++)
                        { if (setOfColumn[k] == sharedSet) { sourceColumn = k; break; } }
                        int sharedType = nameTypes[sharedSet];
                        if (sharedType == 1)
                        {
                            string[] sourceValues = source.TextData[sourceColumn];
                            string[] targetValues = result.TextData[sharedSet];
                            foreach (int recordIndex in filledRecords)
                            {
                                targetValues[row * recordCount + recordIndex] = sourceValues[row];
                            }
                        }
                        else if (sharedType == 2)
                        {
                            double?[] sourceValues = (double?[])source.NumberData[sourceColumn];
                            double?[] targetValues = (double?[])result.NumberData[sharedSet];
                            foreach (int recordIndex in filledRecords)
                            {
                                targetValues[row * recordCount + recordIndex] = sourceValues[row];
                            }
                        }
                        else if (sharedType == 3)
                        {
                            DateTime?[] sourceValues = (DateTime?[])source.DateData[sourceColumn];
                            DateTime?[] targetValues = (DateTime?[])result.DateData[sharedSet];
                            foreach (int recordIndex in filledRecords)
                            {
                                targetValues[row * recordCount + recordIndex] = sourceValues[row];
                            }
                        }
                    }
                }
            }
            if (cts.IsCancellationRequested)
            { return raldaDex.g[48]; }

            aeTable cleaned; // final clean
            // The filled table is passed through AeQ1z0xK(true, false), and its return value, not
            // result, becomes the current table.
            cleaned = result.AeQ1z0xK(true, false);
            NamedTables["ᴁ Current Table"] = cleaned;
        } // End $distinct
        else if (StepSettings.ContainsKey(raldaDex.g[654]))
        { // remove the listed columns
            // Runs only when apply is true; a preview leaves the current table unchanged. Names
            // from raldaDex.g[655] take precedence over letters from g[656], and every column
            // whose header is listed is removed, duplicates included. With both lists empty, the
            // current table becomes a table with no columns.
            if (apply)
            {
                aeTable result = new();
                SortedDictionary<int, string> headers = source.ColumnNames;
                SortedDictionary<int, int> types = source.ColumnTypeCodes;
                List<string> columnNames = GetSettingList(raldaDex.g[655]);
                List<string> columnLetters = GetSettingList(raldaDex.g[656]);
                if (columnNames.Count > 0)
                {
                    for (int count = headers.Count, i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested)
                        { return raldaDex.g[48]; }
                        if (!columnNames.Contains(headers[i]))
                        {
                            if (types[i] == 3)
                            { result.addColumn(source.GetDateColumn(i), headers[i]); }
                            else if (types[i] == 2)
                            { result.addColumn(source.GetNumberColumn(i), headers[i]); }
                            else if (types[i] == 1)
                            { result.addColumn(source.GetTextColumn(i), headers[i]); }
                            else
                            { result.AddEmptyColumn(headers[i]); }
                        }
                    }
                }
                else if (columnLetters.Count > 0)
                {
                    for (int count = headers.Count, i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested)
                        { return raldaDex.g[48]; }
                        string sCol = raldaDex.IndexToLetters(i); // index to column A, B, C, ...
                        // The letter from IndexToLetters is matched against the list by exact
                        // string comparison, so listed letters must match its output, case
                        // included.
                        if (!columnLetters.Contains(sCol))
                        {
                            if (types[i] == 3)
                            { result.addColumn(source.GetDateColumn(i), headers[i]); }
                            else if (types[i] == 2)
                            { result.addColumn(source.GetNumberColumn(i), headers[i]); }
                            else if (types[i] == 1)
                            { result.addColumn(source.GetTextColumn(i), headers[i]); }
                            else
                            { result.AddEmptyColumn(headers[i]); }
                        }
                    }
                }
                
                NamedTables["ᴁ Current Table"] = result;
            }
        }
        else if (StepSettings.ContainsKey(raldaDex.g[657]))
        { // $addcolumn
            // Runs only when apply is true. A new column named newName is inserted before each
            // matched column, or after it when raldaDex.g[663] is true, so several matches add
            // several columns of the same name. Names from g[658] take precedence over letters
            // from g[659]. With both lists empty, the current table becomes a table with no
            // columns.
            if (apply)
            {
                aeTable result = new();
                SortedDictionary<int, string> headers = source.ColumnNames;
                SortedDictionary<int, int> types = source.ColumnTypeCodes;
                List<string> columnNames = GetSettingList(raldaDex.g[658]);
                List<string> columnLetters = GetSettingList(raldaDex.g[659]);
                string newName = GetSetting(raldaDex.g[660]);
                // A '!' in the name or in the value sends it through GetReferenceValueAsync before use.
                if (newName.Contains(char.ToString('!')))
                { newName = await GetReferenceValueAsync(newName, cts); }
                string newValue = GetSetting(raldaDex.g[661]);
                if (newValue.Contains(char.ToString('!')))
                { newValue = await GetReferenceValueAsync(newValue, cts); }
                string valueType = GetSetting(raldaDex.g[662]);
                // An empty type falls back to raldaDex.g[597], the value the text fill tests for,
                // so by default the column is filled with newValue as text.
                if (string.IsNullOrEmpty(valueType))
                {
                    valueType = raldaDex.g[597]; }
                bool insertAfter = IsSettingTrue(raldaDex.g[663]);
                if (columnNames.Count > 0)
                { 
                    for (int count = headers.Count, i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested)
                        { return raldaDex.g[48]; }
                        if ((!insertAfter) && (columnNames.Contains(headers[i])))
                        {
                            // Type raldaDex.g[664] ignores newValue and numbers rows from 1 as
                            // doubles: three rows give 1, 2, 3. For the other types, an empty
                            // newValue adds only an empty column named newName.
                            if (valueType == raldaDex.g[664])
                            {
                                double?[] values = new double?[source.RowCount];
                                for (int row = 0; row < source.RowCount; row++)
                                { values[row] = (double)(row + 1); }
                                result.addColumn(values, newName);
                            }
                            else if (!string.IsNullOrEmpty(newValue))
                            {
                                if (valueType == raldaDex.g[597])
                                {
                                    string[] values = new string[source.RowCount];
                                    for (int row = 0; row < source.RowCount; row++)
                                    { values[row] = newValue; }
                                    result.addColumn(values, newName);
                                }
                                else if (valueType == raldaDex.g[665])
                                {
                                    double?[] values = new double?[source.RowCount];
                                    for (int row = 0; row < source.RowCount; row++)
                                    { values[row] = Convert.ToDouble(newValue, CultureInfo.CurrentCulture); }
                                    result.addColumn(values, newName);
                                }
                                else if (valueType == raldaDex.g[666])
                                {
                                    // The words raldaDex.g[667], g[668] and g[669] are matched
                                    // ignoring case. They give today at midnight, the current
                                    // time, and yesterday at midnight. DateTime.Now is read once
                                    // per row, so rows can differ by a few ticks. Any other value
                                    // goes through Convert.ToDateTime with the current culture,
                                    // which throws FormatException when the value does not parse.
                                    if (newValue.Equals(raldaDex.g[667], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Today; }
                                        result.addColumn(values, newName);
                                    }
                                    else if (newValue.Equals(raldaDex.g[668], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Now; }
                                        result.addColumn(values, newName);
                                    }
                                    else if (newValue.Equals(raldaDex.g[669], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Today.AddDays(-1); }
                                        result.addColumn(values, newName);
                                    }
                                    else
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = Convert.ToDateTime(newValue, CultureInfo.CurrentCulture); }
                                        result.addColumn(values, newName);
                                    }
                                }
                            }
                            else
                            { result.AddEmptyColumn(newName); }
                        }

                        // The source column is copied between the two insertion checks, which is
                        // what places the new column before or after it.
                        if (types[i] == 3)
                        { result.addColumn(source.GetDateColumn(i), headers[i]); }
                        else if (types[i] == 2)
                        { result.addColumn(source.GetNumberColumn(i), headers[i]); }
                        else if (types[i] == 1)
                        { result.addColumn(source.GetTextColumn(i), headers[i]); }
                        else
                        { result.AddEmptyColumn(headers[i]); }

                        // Mirrors the insert-before construction above. All four copies in this
                        // branch build the same column, so a change to one belongs in all of them.
                        if ((insertAfter) && (columnNames.Contains(headers[i])))
                        {
                            if (valueType == raldaDex.g[664])
                            {
                                double?[] values = new double?[source.RowCount];
                                for (int row = 0; row < source.RowCount; row++)
                                { values[row] = (double)(row + 1); }
                                result.addColumn(values, newName);
                            }
                            else if (!string.IsNullOrEmpty(newValue))
                            {
                                if (valueType == raldaDex.g[597])
                                {
                                    string[] values = new string[source.RowCount];
                                    for (int row = 0; row < source.RowCount; row++)
                                    { values[row] = newValue; }
                                    result.addColumn(values, newName);
                                }
                                else if (valueType == raldaDex.g[665])
                                {
                                    double?[] values = new double?[source.RowCount];
                                    for (int row = 0; row < source.RowCount; row++)
                                    { values[row] = Convert.ToDouble(newValue, CultureInfo.CurrentCulture); }
                                    result.addColumn(values, newName);
                                }
                                else if (valueType == raldaDex.g[666])
                                {
                                    if (newValue.Equals(raldaDex.g[667], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Today; }
                                        result.addColumn(values, newName);
                                    }
                                    else if (newValue.Equals(raldaDex.g[668], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Now; }
                                        result.addColumn(values, newName);
                                    }
                                    else if (newValue.Equals(raldaDex.g[669], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Today.AddDays(-1); }
                                        result.addColumn(values, newName);
                                    }
                                    else
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = Convert.ToDateTime(newValue, CultureInfo.CurrentCulture); }
                                        result.addColumn(values, newName);
                                    }
                                }
                            }
                            else
                            { result.AddEmptyColumn(newName); }
                        }
                    }
                }
                else if (columnLetters.Count > 0)
                {
                    // The letter loop repeats the name loop, matching IndexToLetters(i) against
                    // the letter list instead of matching the header against the name list.
                    for (int count = headers.Count, i = 0; i < count; i++)
                    {
                        if (cts.IsCancellationRequested)
                        { return raldaDex.g[48]; }
                        string sCol = raldaDex.IndexToLetters(i); // index to column A, B, C, ...
                        if ((!insertAfter) && (columnLetters.Contains(sCol)))
                        {
                            if (valueType == raldaDex.g[664])
                            {
                                double?[] values = new double?[source.RowCount];
                                for (int row = 0; row < source.RowCount; row++)
                                { values[row] = (double)(row + 1); }
                                result.addColumn(values, newName);
                            }
                            else if (!string.IsNullOrEmpty(newValue))
                            {
                                if (valueType == raldaDex.g[597])
                                {
                                    string[] values = new string[source.RowCount];
                                    for (int row = 0; row < source.RowCount; row++)
                                    { values[row] = newValue; }
                                    result.addColumn(values, newName);
                                }
                                else if (valueType == raldaDex.g[665])
                                {
                                    double?[] values = new double?[source.RowCount];
                                    for (int row = 0; row < source.RowCount; row++)
                                    { values[row] = Convert.ToDouble(newValue, CultureInfo.CurrentCulture); }
                                    result.addColumn(values, newName);
                                }
                                else if (valueType == raldaDex.g[666])
                                {
                                    if (newValue.Equals(raldaDex.g[667], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Today; }
                                        result.addColumn(values, newName);
                                    }
                                    else if (newValue.Equals(raldaDex.g[668], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Now; }
                                        result.addColumn(values, newName);
                                    }
                                    else if (newValue.Equals(raldaDex.g[669], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Today.AddDays(-1); }
                                        result.addColumn(values, newName);
                                    }
                                    else
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = Convert.ToDateTime(newValue, CultureInfo.CurrentCulture); }
                                        result.addColumn(values, newName);
                                    }
                                }
                            }
                            else
                            { result.AddEmptyColumn(newName); }
                        }

                        if (types[i] == 3)
                        { result.addColumn(source.GetDateColumn(i), headers[i]); }
                        else if (types[i] == 2)
                        { result.addColumn(source.GetNumberColumn(i), headers[i]); }
                        else if (types[i] == 1)
                        { result.addColumn(source.GetTextColumn(i), headers[i]); }
                        else
                        { result.AddEmptyColumn(headers[i]); }

                        if ((insertAfter) && (columnLetters.Contains(sCol)))
                        {
                            if (valueType == raldaDex.g[664])
                            {
                                double?[] values = new double?[source.RowCount];
                                for (int row = 0; row < source.RowCount; row++)
                                { values[row] = (double)(row + 1); }
                                result.addColumn(values, newName);
                            }
                            else if (!string.IsNullOrEmpty(newValue))
                            {
                                if (valueType == raldaDex.g[597])
                                {
                                    string[] values = new string[source.RowCount];
                                    for (int row = 0; row < source.RowCount; row++)
                                    { values[row] = newValue; }
                                    result.addColumn(values, newName);
                                }
                                else if (valueType == raldaDex.g[665])
                                {
                                    double?[] values = new double?[source.RowCount];
                                    for (int row = 0; row < source.RowCount; row++)
                                    { values[row] = Convert.ToDouble(newValue, CultureInfo.CurrentCulture); }
                                    result.addColumn(values, newName);
                                }
                                else if (valueType == raldaDex.g[666])
                                {
                                    if (newValue.Equals(raldaDex.g[667], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Today; }
                                        result.addColumn(values, newName);
                                    }
                                    else if (newValue.Equals(raldaDex.g[668], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Now; }
                                        result.addColumn(values, newName);
                                    }
                                    else if (newValue.Equals(raldaDex.g[669], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = DateTime.Today.AddDays(-1); }
                                        result.addColumn(values, newName);
                                    }
                                    else
                                    {
                                        DateTime?[] values = new DateTime?[source.RowCount];
                                        for (int row = 0; row < source.RowCount; row++)
                                        { values[row] = Convert.ToDateTime(newValue, CultureInfo.CurrentCulture); }
                                        result.addColumn(values, newName);
                                    }
                                }
                            }
                            else
                            { result.AddEmptyColumn(newName); }
                        }
                    }
                }
                NamedTables["ᴁ Current Table"] = result; // replace the original one with the new table
            }
        }
        else if (StepSettings.ContainsKey(raldaDex.g[644]))
        { // $rename and $pick
            // Renames change source in place before the pick, so picked columns carry their new
            // names, and renames persist even when raldaDex.g[645] is absent. Each raldaDex.g[670]
            // entry splits at its first space into a column reference for Aexz2vB and the new
            // name, so names may contain spaces: "B Net total" sets the name "Net total". Entries
            // with no space, or whose first space is their last character, are skipped.
            if (StepSettings.ContainsKey(raldaDex.g[670]))
            { // rename columns first
                List<string> renames = GetSettingList(raldaDex.g[670]);
                foreach (string entry in renames)
                {
                    int space = (entry ?? string.Empty).IndexOf(' ');
                    if (space > -1 && space < entry.Length - 1)
                    {
                        string letter = entry.Substring(0, space);
                        string newName = entry.Substring(space + 1);
                        int index = raldaDex.Aexz2vB(letter);
                        // Renaming a column past the last one first appends blank-header columns
                        // up to it. This loop ends only if each AddEmptyColumn call grows ColumnNames.
                        while (index > source.ColumnNames.Count - 1)
                        {
                            source.AddEmptyColumn(string.Empty);
                        }
                        source.Aek7x4yW(index, newName);
                    }
                }
            }
            if (StepSettings.ContainsKey(raldaDex.g[645]))
            {
                aeTable picked = new();
                SortedDictionary<int, string> headers = source.ColumnNames;
                SortedDictionary<int, int> types = source.ColumnTypeCodes;
                // The pick list is Ae0qw5xK(raldaDex.g[645]) split on commas, and entries are not
                // trimmed before Aexz2vB. Entries at or past the column count are skipped. The
                // picked table follows list order, repeats a column listed twice and drops every
                // unlisted column.
                foreach (string letter in (Ae0qw5xK(raldaDex.g[645]) ?? string.Empty).Split(','))
                {
                    if (cts.IsCancellationRequested)
                    { return raldaDex.g[48]; }
                    int index = raldaDex.Aexz2vB(letter);
                    if (index < source.ColumnNames.Count)
                    {
                        if (types[index] == 1)
                        { picked.addColumn(source.GetTextColumn(index), headers[index]); }
                        else if (types[index] == 2)
                        { picked.addColumn(source.GetNumberColumn(index), headers[index]); }
                        else if (types[index] == 3)
                        { picked.addColumn(source.GetDateColumn(index), headers[index]); }
                        else
                        { picked.AddEmptyColumn(headers[index]); }
                    }
                }
                // replace the original one with the new table
                NamedTables["ᴁ Current Table"] = picked;
            }
        }
        // null tells the caller the step succeeded; each early return above gives a string
        // instead.
        return null;
    }
}
