/*
 * Reshapes, by column, the table stored in AeKXw1b under the key "ᴁ Current Table". It can pick
 * columns, reorder them by their headers, stack repeated columns into rows, delete, insert, rename
 * or reorder them. AejGqZ decides which step runs, and its settings are read through Ae3qBQX,
 * AeQq8v2x, AeXW2bZ and AeQ8wQW. Each column has a type code in AexK6zk. The stacking step shows
 * that code 1 holds text, 2 numbers and 3 dates, and a copy uses the accessor that matches the
 * code. Any other code is carried over by name alone through AeXQK6k. The token is checked inside
 * the per-column and per-row loops, so a long run can stop partway with the cancel string.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        /// <summary>
        /// Applies one reshaping step to the table stored under "ᴁ Current Table". Only the first
        /// branch whose key is in AejGqZ runs, in this order: pick, sort, stack, delete, insert,
        /// then rename and reorder. Returns null on success, raldaDex.g[48] on cancel, and
        /// raldaDex.g[638] plus the name when a strict pick misses a column. The pick, sort,
        /// delete, insert and reorder branches build a new table and store it only at the end, so
        /// an early return from them leaves the stored table as it was.
        /// </summary>
        private async Task<string> AeJGB3k(string p, bool apply, CancellationTokenSource cts)
        {
            // Checked before the stored table is read or created, so a cancelled run changes
            // nothing at all.
            if (cts.IsCancellationRequested) return raldaDex.g[48];
            // Makes sure a table exists under the key, so every branch below can read names, types
            // and the row count without a null check; an empty table has no columns, so most loops
            // simply do nothing.
            if (!AeKXw1b.ContainsKey("ᴁ Current Table")) AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            var table = AeKXw1b["ᴁ Current Table"];
            // Pick branch: the new table holds the columns named in the g[637] list, in the order
            // of that list, not the order of the source table.
            if (AejGqZ.ContainsKey(raldaDex.g[636])) {
                aeTable result = new aeTable(this);
                var names = table.Ae3j9bbx;
                var types = table.AexK6zk;
                int columnCount =table.Ae3j9bbx.Count;
                var wanted = Ae3qBQX(raldaDex.g[637]);
                bool strict = false;
                // The strict setting is only read when apply is true, so a run that does not apply
                // never fails on a missing name and adds a name-only column for it instead.
                if (apply) strict = AeQq8v2x(raldaDex.g[648]);
                // Each wanted name is looked up against every column, so a name listed twice is
                // copied twice.
                foreach (var name in wanted) {
                    if (cts.IsCancellationRequested) return raldaDex.g[48];
                    bool found = false;
                    // The inner loop does not stop at the first match, so when several source
                    // columns share the wanted header, all of them are copied next to each other.
                    for (int i = 0; i < columnCount; i++) {
                        if (names[i] == name) {
                            found = true;
                            // Type code 3 uses Aex9jk7j, 2 uses Ae6jvbz and 1 uses Aex4jKy; the
                            // same mapping is used by every copy in this method.
                            if (types[i] == 3) {
                                result.addColumn(table.Aex9jk7j(i), name);
                            }else if (types[i] == 2) {
                                result.addColumn(table.Ae6jvbz(i), name);
                            }else if (types[i] == 1) {
                                result.addColumn(table.Aex4jKy(i), name);
                            }else {
                                result.AeXQK6k(name);
                            }
                        }
                    }
                    // A name with no matching column either ends the call with g[638] plus that
                    // name (strict) or becomes a name-only column at that place in the order.
                    if (!found) {
                        if (strict) return raldaDex.g[638]+ name;
                        result.AeXQK6k(name);
                    }
                }
                // Only reached when the whole list was handled, so an early return leaves the
                // previous table in place.
                AeKXw1b["ᴁ Current Table"] = result;
            }else if (AejGqZ.ContainsKey(raldaDex.g[641])) {
                int columnCount = table.Ae3j9bbx.Count;
                var names = table.Ae3j9bbx;
                var types = table.AexK6zk;
                var sortColumns = new List<int>();
                // Each entry is a column reference that raldaDex.AeXzj0y turns into an index.
                var columnRefs = Ae3qBQX(raldaDex.g[585]);
                foreach (string columnRef in columnRefs)
                {
                    // The "ZZZ" entry is not a column; it is skipped here and acts as a flag
                    // below.
                    if (columnRef != "ZZZ") {
                        int index = raldaDex.AeXzj0y(columnRef);
                        // Indexes at or past the column count are dropped, so a reference beyond
                        // the table is ignored rather than failing later.
                        if (index < columnCount) sortColumns.Add(index);
                    }
                }
                // With the "ZZZ" flag, the chosen set becomes a range from the smallest chosen
                // index to the last column. For example, indexes 4 and 2 in a 7-column table
                // become 2, 3, 4, 5 and 6. Without any valid index, the flag does nothing.
                if (columnRefs.Contains("ZZZ") && sortColumns.Count > 0) {
                    sortColumns.Sort();
                    int first = sortColumns[0];
                    if (first<columnCount) {
                        sortColumns.Clear();
                        for (int i = first; i < columnCount; i++) {
                            sortColumns.Add(i);
                        }
                    }
                }
                // Exactly one of the name, number or date sub-keys is used, tried in that order.
                // If none is present, the sort branch stores nothing and the method still returns
                // null.
                if (AejGqZ.ContainsKey(raldaDex.g[642])) {
                    bool descending = AeQq8v2x(raldaDex.g[643]);
                    // byName maps each distinct header to the positions that carry it, in
                    // sortColumns order; sortedNames holds each header once, so equal headers move
                    // together as one block.
                    var byName = new Dictionary<string, List<int>>();
                    var sortedNames = new List<string>();
                    foreach (int i in sortColumns) {
                        List<int> indexes;
                        if (byName.TryGetValue(names[i], out indexes)) {
                            indexes.Add(i);
                            byName[names[i]] = indexes;
                        }else {
                            sortedNames.Add(names[i]);
                            byName.Add(names[i], new List<int> { i });
                        }
                    }
                    // List<string>.Sort uses the default, culture-aware string comparer, so the
                    // order follows the current culture rather than raw character codes.
                    sortedNames.Sort();
                    // Only the order of the keys is reversed. Columns that share a header keep
                    // their original relative order even when sorting descending.
                    if (descending) sortedNames.Reverse();
                    var sorted = new aeTable(this);
                    // Two enumerators walk the result: keyEnumerator over the sorted headers and
                    // indexEnumerator over the positions of the current header. They start on the
                    // first header, or on an empty list when no column is sorted.
                    IEnumerator<string> keyEnumerator = sortedNames.GetEnumerator();
                    IEnumerator<int> indexEnumerator = new List<int>().GetEnumerator();
                    if (keyEnumerator.MoveNext()) {
                        string firstKey = keyEnumerator.Current;
                        indexEnumerator = byName[firstKey].GetEnumerator();
                    }
                    // Each position of the new table is filled in turn. Take columns 0 "b", 1 "x"
                    // and 2 "a", with positions 0 and 2 sorted ascending; sortedNames is "a","b".
                    // Position 0 takes column 2, position 1 keeps column 1, and position 2 takes
                    // column 0, giving "a","x","b".
                    for (int i = 0; i < columnCount; i++) {
                        if (cts.IsCancellationRequested) return raldaDex.g[48];
                        // Positions outside the sorted set copy their own column unchanged, so
                        // unsorted columns never move.
                        if (!sortColumns.Contains(i)) {
                            if (types[i] == 1) {
                                sorted.addColumn(table.Aex4jKy(i), names[i]);
                            }else if (types[i] == 2) {
                                sorted.addColumn(table.Ae6jvbz(i), names[i]);
                            }else if (types[i] == 3) {
                                sorted.addColumn(table.Aex9jk7j(i), names[i]);
                            }else {
                                sorted.AeXQK6k(names[i]);
                            }
                        }else {
                            // source starts as i, so if both enumerators are exhausted the
                            // position keeps its own column. Otherwise it takes the next column
                            // from the current header, moving to the next header when that one is
                            // used up.
                            int source = i;
                            if (indexEnumerator.MoveNext()) {
                                source = indexEnumerator.Current;
                            }else if (keyEnumerator.MoveNext()) {
                                string nextKey = keyEnumerator.Current;
                                indexEnumerator = byName[nextKey].GetEnumerator();
                                if (indexEnumerator.MoveNext()) {
                                    source = indexEnumerator.Current;
                                }
                            }
                            if (types[source] == 1) {
                                sorted.addColumn(table.Aex4jKy(source), names[source]);
                            }else if (types[source] == 2) {
                                sorted.addColumn(table.Ae6jvbz(source), names[source]);
                            } else if (types[source] == 3) {
                                sorted.addColumn(table.Aex9jk7j(source), names[source]);
                            } else {
                                sorted.AeXQK6k(names[source]);
                            }
                        }
                    }
                    // The sorted copy replaces the stored table only after every position has been
                    // filled.
                    AeKXw1b["ᴁ Current Table"] = sorted;
                }else if (AejGqZ.ContainsKey(raldaDex.g[644])) {
                    bool descending = AeQq8v2x(raldaDex.g[643]);
                    var byValue = new Dictionary<double, List<int>>();
                    var sortedValues = new List<double>();
                    foreach (int i in sortColumns) {
                        string text = names[i];
                        double value = double.MinValue;
                        // Headers are parsed in the current culture, and headers with equal
                        // values, such as "1" and "01", share a group. Headers that are no number
                        // take MinValue.
                        if (!double.TryParse(text, out value)) { value = double.MinValue; }
                        List<int> indexes;
                        if (byValue.TryGetValue(value, out indexes)) {
                            indexes.Add(i);
                            byValue[value] = indexes;
                        }else {
                            sortedValues.Add(value);
                            byValue.Add(value, new List<int> { i });
                        }
                    }
                    // List<double>.Sort orders numerically, so the MinValue group of non-numeric
                    // headers comes first ascending and last descending.
                    sortedValues.Sort();
                    if (descending) sortedValues.Reverse();
                    var sorted = new aeTable(this);
                    IEnumerator<double> keyEnumerator = sortedValues.GetEnumerator();
                    IEnumerator<int> indexEnumerator = new List<int>().GetEnumerator();
                    if (keyEnumerator.MoveNext()) {
                        double firstKey = keyEnumerator.Current;
                        indexEnumerator = byValue[firstKey].GetEnumerator();
                    }
                    for (int i = 0; i < columnCount; i++) {
                        if (cts.IsCancellationRequested) return raldaDex.g[48];
                        if (!sortColumns.Contains(i)) {
                            if (types[i] == 1) {
                                sorted.addColumn(table.Aex4jKy(i), names[i]);
                            }else if (types[i] == 2) {
                                sorted.addColumn(table.Ae6jvbz(i), names[i]);
                            }else if (types[i] == 3) {
                                sorted.addColumn(table.Aex9jk7j(i), names[i]);
                            }else {
                                sorted.AeXQK6k(names[i]);
                            }
                        }else {
                            int source = i;
                            if (indexEnumerator.MoveNext()) {
                                source = indexEnumerator.Current;
                            }else if (keyEnumerator.MoveNext()) {
                                double nextKey = keyEnumerator.Current;
                                indexEnumerator = byValue[nextKey].GetEnumerator();
                                if (indexEnumerator.MoveNext()) {
                                    source = indexEnumerator.Current;
                                }
                            }
                            if (types[source] == 1) {
                                sorted.addColumn(table.Aex4jKy(source), names[source]);
                            }else if (types[source] == 2) {
                                sorted.addColumn(table.Ae6jvbz(source), names[source]);
                            }else if (types[source] == 3) {
                                sorted.addColumn(table.Aex9jk7j(source), names[source]);
                            } else {
                                sorted.AeXQK6k(names[source]);
                            }
                        }
                    }
                    AeKXw1b["ᴁ Current Table"] = sorted;
                } else if (AejGqZ.ContainsKey(raldaDex.g[645])) {
                    bool descending = AeQq8v2x(raldaDex.g[643]);
                    var byDate = new Dictionary<DateTime, List<int>>();
                    var sortedDates = new List<DateTime>();
                    foreach (int i in sortColumns) {
                        string text = names[i];
                        DateTime date = DateTime.MinValue;
                        // When parsing fails, TryParse leaves default(DateTime), which is
                        // DateTime.MinValue. All headers that are not dates therefore form one
                        // group that sorts first ascending and last descending. Parsing uses the
                        // current culture.
                        DateTime.TryParse(text, out date);
                        List<int> indexes;
                        if (byDate.TryGetValue(date, out indexes)) {
                            indexes.Add(i);
                            byDate[date] = indexes;
                        }else {
                            sortedDates.Add(date);
                            byDate.Add(date, new List<int> { i });
                        }
                    }
                    sortedDates.Sort();
                    if (descending) sortedDates.Reverse();
                    var sorted = new aeTable(this);
                    IEnumerator<DateTime> keyEnumerator = sortedDates.GetEnumerator();
                    IEnumerator<int> indexEnumerator = new List<int>().GetEnumerator();
                    if (keyEnumerator.MoveNext()) {
                        DateTime firstKey = keyEnumerator.Current;
                        indexEnumerator = byDate[firstKey].GetEnumerator();
                    }
                    for (int i = 0; i < columnCount; i++) {
                        if (cts.IsCancellationRequested) return raldaDex.g[48];
                        if (!sortColumns.Contains(i)) {
                            if (types[i] == 1) {
                                sorted.addColumn(table.Aex4jKy(i), names[i]);
                            }else if (types[i] == 2) {
                                sorted.addColumn(table.Ae6jvbz(i), names[i]);
                            }else if (types[i] == 3) {
                                sorted.addColumn(table.Aex9jk7j(i), names[i]);
                            }else {
                                sorted.AeXQK6k(names[i]);
                            }
                        }else {
                            int source = i;
                            if (indexEnumerator.MoveNext()) {
                                source = indexEnumerator.Current;
                            } else if (keyEnumerator.MoveNext()) {
                                DateTime nextKey = keyEnumerator.Current;
                                indexEnumerator = byDate[nextKey].GetEnumerator();
                                if (indexEnumerator.MoveNext()) {
                                    source = indexEnumerator.Current;
                                }
                            }
                            if (types[source] == 1) {
                                sorted.addColumn(table.Aex4jKy(source), names[source]);
                            }else if (types[source] == 2) {
                                sorted.addColumn(table.Ae6jvbz(source), names[source]);
                            }else if (types[source] == 3) {
                                sorted.addColumn(table.Aex9jk7j(source), names[source]);
                            }else {
                                sorted.AeXQK6k(names[source]);
                            }
                        }
                    }
                    AeKXw1b["ᴁ Current Table"] = sorted;
                }
            } else if (AejGqZ.ContainsKey(raldaDex.g[646])) {
                var names = table.Ae3j9bbx;
                var types = table.AexK6zk;
                int columnCount = table.Ae3j9bbx.Count;
                // levelCount is the largest number of parts in any header; "A/B-1" has 2. A null
                // header counts as empty with one level.
                int levelCount = 0;
                for (int i = 0; i < columnCount; i++) {
                    string header = names[i] ?? string.Empty;
                    int levels = 1;
                    if (header.Contains('/')) {
                        levels = header.Split('/').Length; 
                    }
                    if (levels > levelCount) levelCount = levels;
                }
                // suffixes[i, j] holds the numeric suffix of column i at level j, with 0 meaning
                // none; maxSuffix keeps the largest per level; baseNames lists the plain names
                // seen per level so far.
                int[,] suffixes = new int[columnCount, levelCount];
                int[] maxSuffix = new int[levelCount];
                var baseNames = new List<string>[levelCount];
                for (int i = 0; i < levelCount; i++) {
                    baseNames[i] = new List<string>();
                }
                for (int i = 0; i < columnCount; i++) {
                    string header = names[i] ?? string.Empty;
                    string[] parts;
                    if (header.Contains('/')) {
                        parts = header.Split('/');
                    } else {
                        parts = new string[] { header };
                    }
                    // Parts are checked left to right over columns, so whether a part counts as a
                    // repeat depends on the columns that came before it.
                    for (int j = 0; j < parts.Length; j++) {
                        if (cts.IsCancellationRequested) return raldaDex.g[48];
                        string part = parts[j];
                        if (part.Contains(Char.ToString('-'))) {
                            // The suffix is the text after the last '-', so "A-B-3" has base "A-B"
                            // and suffix 3, while "Item-" or "Q-x" fail int.TryParse and are kept
                            // whole as base names.
                            string suffixText = part.Substring(part.LastIndexOf('-') + 1);
                            int suffix = 0;
                            if (int.TryParse(suffixText, out suffix)) {
                                string baseName = part.Substring(0, part.LastIndexOf('-'));
                                // A suffix only counts when its base was already recorded at this
                                // level by an earlier column. With "Sales" then "Sales-2", the
                                // second gets suffix 2. In the reverse order, "Sales-2" is stored
                                // as its own base name with suffix 0.
                                if (baseNames[j].Contains(baseName)) {
                                    suffixes[i, j] = suffix;
                                    if (suffix>maxSuffix[j]) maxSuffix[j] = suffix;
                                }else {
                                    suffixes[i, j] = 0;
                                    if (!baseNames[j].Contains(part))  baseNames[j].Add(part);
                                }
                            }else {
                                suffixes[i, j] = 0;
                                if (!baseNames[j].Contains(part))  baseNames[j].Add(part);
                            }
                        }else {
                            suffixes[i, j] = 0;
                            if (!baseNames[j].Contains(part))  baseNames[j].Add(part);
                        }
                    }
                }
                // Starting at 1 keeps digits at least 1 even when no header has a suffix.
                int largestSuffix = 1;
                foreach (int i in maxSuffix) {
                    if (largestSuffix < i) largestSuffix = i;
                }
                // digits is the number of decimal digits in the largest suffix, capped at 5. For
                // example, a largest suffix of 12 gives 2, so suffix 3 is padded to two
                // characters. The starting value of 6 is always replaced by the chain below.
                int digits = 6;
                if (largestSuffix > 9999) {
                    digits = 5;
                }else if (largestSuffix > 999) {
                    digits = 4;
                }else if (largestSuffix > 99) {
                    digits = 3;
                }else if (largestSuffix > 9) {
                    digits = 2;
                }else {
                    digits = 1;
                }
                // groupNames, groupTypes and groupOf give each column its output column: the
                // header with suffixes removed names the group, and groupOf[i] is that group's
                // index.
                var groupNames = new List<string>();
                var groupTypes = new List<int>();
                int[] groupOf = new int[columnCount];
                var bySuffixKey = new SortedList<string, List<int>>();
                for (int i = 0; i < columnCount; i++) {
                    string header = names[i] ?? string.Empty;
                    string[] parts;
                    if (header.Contains('/')) {
                        parts = header.Split('/');
                    }else {
                        parts = new string[] { header };
                    }
                    var nameBuilder = new System.Text.StringBuilder();
                    var keyBuilder = new System.Text.StringBuilder();
                    // Each header's key joins its suffix for every level, left-padded with
                    // raldaDex.g[647] to digits characters. A level the header lacks becomes
                    // digits copies of raldaDex.g[647]. Columns with the same suffix at every
                    // level share a key and so land in the same stacked row. With one level and
                    // digits 1, "Sales" gives "0", while "Sales-2" and "Cost-2" both give "2".
                    for (int j = 0; j < levelCount; j++) {
                        if (cts.IsCancellationRequested) return raldaDex.g[48];
                        // A part with suffix 0 is used whole as the name, so a header like
                        // "Sales-0" whose base was seen earlier keeps its "-0" and forms its own
                        // group.
                        if (parts.Length > j) {
                            if (suffixes[i, j] == 0) {
                                if (nameBuilder.Length > 0) nameBuilder.Append('/');
                                nameBuilder.Append(parts[j]);
                            }else {
                                string part = parts[j];
                                // Cuts the part at its last '-' so the repeat joins the group of
                                // its base name.
                                part = part.Substring(0, part.LastIndexOf('-'));
                                if (nameBuilder.Length > 0) nameBuilder.Append('/');
                                nameBuilder.Append(part);
                            }
                            char[] suffixChars = suffixes[i, j].ToString().ToCharArray();
                            int padding = digits - suffixChars.Length;
                            if (padding > 0) {
                                for (int k = 0; k < padding; k++) {
                                    keyBuilder.Append(raldaDex.g[647]);
                                }
                            }
                            keyBuilder.Append(suffixChars);
                        }else {
                            for (int k = 0; k < digits; k++) {
                                keyBuilder.Append(raldaDex.g[647]);
                            }
                        }
                    }
                    // The first column of a group sets its type. A later member of type 0 changes
                    // nothing, and a type-0 group takes the first non-zero member type. Two
                    // different non-zero types turn the group into text: a number column and a
                    // date column with the same base become type 1.
                    if (groupNames.Contains(nameBuilder.ToString())) {
                        int existingCount = groupNames.Count;
                        for (int j = 0; j < existingCount; j++) {
                            if (groupNames[j] == nameBuilder.ToString()) {
                                groupOf[i] = j;
                                if (types[i] != groupTypes[j]) {
                                    if (groupTypes[j] == 0) {
                                        groupTypes[j] = types[i];
                                    } else if (types[i] > 0) {
                                        groupTypes[j] = 1;
                                    }
                                }
                            }
                        }
                    } else {
                        groupNames.Add(nameBuilder.ToString());
                        groupOf[i] = groupNames.Count - 1;
                        groupTypes.Add(types[i]);
                    }
                    // bySuffixKey collects the columns for each key. As a SortedList with the
                    // default string comparer, it yields keys in sorted order, and that order sets
                    // the row offsets.
                    if (bySuffixKey.ContainsKey(keyBuilder.ToString())) {
                        bySuffixKey[keyBuilder.ToString()].Add(i);
                    }else {
                        bySuffixKey.Add(keyBuilder.ToString(), new List<int> { i });
                    }
                }
                // Offsets count up from 0 in key order. For ID, Sales, Sales-1 and Sales-2, the
                // keys give ID and Sales offset 0, Sales-1 offset 1 and Sales-2 offset 2.
                Dictionary<int, int> rowOffset = new Dictionary<int, int>();
                int offset = 0;
                // firstGroups keeps the groups whose columns all sit at offset 0. Offset 0 is
                // handled first, so a group seen later at another offset is removed. In the
                // example only ID remains, because Sales also appears at offsets 1 and 2.
                var firstGroups = new List<int>();
                foreach (string key in bySuffixKey.Keys) {
                    foreach (int i in bySuffixKey[key]) {
                        rowOffset[i] = offset;
                        if (offset == 0) {
                            firstGroups.Add(groupOf[i]);
                        } else {
                            if (firstGroups.Contains(groupOf[i])) firstGroups.Remove(groupOf[i]);
                        }
                    }
                    offset ++;
                }
                // The stacked table has rowCount × keyCount rows; 4 source rows with 3 keys give
                // 12.
                aeTable stacked = new aeTable(this);
                int rowCount = table.AekXg1x;
                int keyCount = bySuffixKey.Count;
                int newRowCount = rowCount * keyCount;
                int groupCount = groupNames.Count;
                // One output column is made per group, sized to the new row count and typed by the
                // group's merged type; a type-0 group becomes a name-only column.
                for (int i = 0; i < groupCount; i++) {
                    if (cts.IsCancellationRequested) return raldaDex.g[48];
                    int groupType = groupTypes[i];
                    if (groupType == 1) {
                        string[] strings = new string[newRowCount];
                        stacked.addColumn(strings, groupNames[i]);
                    }else if (groupType == 2) {
                        double?[] numbers = new double?[newRowCount];
                        stacked.addColumn(numbers, groupNames[i]);
                    }else if (groupType == 3) {
                        DateTime?[] dates = new DateTime?[newRowCount];
                        stacked.addColumn(dates, groupNames[i]);
                    }else {
                        stacked.AeXQK6k(groupNames[i]);
                    }
                }
                // A member whose type differs from its group has its data replaced through Ae2xKvj
                // with the accessor for the group's type, so the typed reads below find an array.
                // This changes the stored table itself, so it remains even if a later cancellation
                // check returns.
                for (int i = 0; i < columnCount; i++) {
                    if (cts.IsCancellationRequested) return raldaDex.g[48];
                    int group = groupOf[i];
                    int groupType = groupTypes[group];
                    if (groupType != types[i]) {
                        if (groupType == 1) {
                            table.Ae2xKvj(i, table.AeJyYV(i));
                        }else if (groupType == 2) {
                            table.Ae2xKvj(i, table.Aejq4yj(i));
                        }else if (groupType == 3) {
                            table.Ae2xKvj(i, table.AejyYK(i));
                        }
                    }
                }
                // Each source row i writes every non-empty value to stacked row i × keyCount plus
                // the column's offset; for example, row 1 of Sales-2 with keyCount 3 lands in row
                // 5. Empty values leave the slot null, and type-0 groups are never written.
                for (int i = 0; i < rowCount; i++) {
                    if (cts.IsCancellationRequested) return raldaDex.g[48];
                    // usedOffsets records which slots of this source row received at least one
                    // value.
                    var usedOffsets = new List<int>();
                    for (int j = 0; j < columnCount; j++) {
                        int group = groupOf[j];
                        int groupType = groupTypes[group];
                        if ( groupType == 1) {
                            string[] source = table.AeXyKz[j];
                            if (source[i]!=null) {
                                string[] target = stacked.AeXyKz[group];
                                int columnOffset = rowOffset[j];
                                if (!usedOffsets.Contains(columnOffset)) usedOffsets.Add(columnOffset);
                                target[i * keyCount + columnOffset] = source[i];
                            }
                        }else if (groupType == 2) {
                            double?[] source = table.Ae6jwW4v[j];
                            if (source[i].HasValue) {
                                double?[] target = stacked.Ae6jwW4v[group];
                                int columnOffset = rowOffset[j];
                                if (!usedOffsets.Contains(columnOffset)) usedOffsets.Add(columnOffset);
                                target[i * keyCount + columnOffset] = source[i];
                            }
                        }else if (groupType == 3) {
                            DateTime?[] source = table.Ae6xYjq[j];
                            if (source[i].HasValue) {
                                DateTime?[] target = stacked.Ae6xYjq[group];
                                int columnOffset = rowOffset[j];
                                if (!usedOffsets.Contains(columnOffset)) usedOffsets.Add(columnOffset);
                                target[i * keyCount + columnOffset] = source[i];
                            }
                        }
                    }
                    // When a source row fills more than one slot, the value of each firstGroups
                    // group, such as ID in the example, is written into every used slot, so each
                    // stacked row from that source row keeps its identifying value.
                    if (usedOffsets.Count>1) {
                        foreach (int group in firstGroups) {
                            int sourceColumn = 0;
                            // The value comes from the lowest-indexed source column of the group.
                            for (int k = 0; k < groupOf.Length; k++) {
                                if (groupOf[k]==group) {
                                    sourceColumn = k;
                                    break;
                                }
                            }
                            int groupType = groupTypes[group];
                            if (groupType == 1) {
                                string[] source = table.AeXyKz[sourceColumn];
                                string[] target = stacked.AeXyKz[group];
                                foreach (int k in usedOffsets)
                                {
                                    target[i*keyCount + k] = source[i];
                                }
                            }else if (groupType == 2) {
                                double?[] source = table.Ae6jwW4v[sourceColumn];
                                double?[] target = stacked.Ae6jwW4v[group];
                                foreach (int k in usedOffsets) {
                                    target[i * keyCount + k] = source[i];
                                }
                            } else if (groupType == 3) {
                                DateTime?[] source = table.Ae6xYjq[sourceColumn];
                                DateTime?[] target = stacked.Ae6xYjq[group];
                                foreach (int k in usedOffsets) {
                                    target[i * keyCount + k] = source[i];
                                }
                            }
                        }
                    }
                }
                if (cts.IsCancellationRequested) return raldaDex.g[48];
                // The stacked table is passed through AeQ5zjq(true, false), and it is that call's
                // return value, not stacked itself, that is stored.
                var result = stacked.AeQ5zjq(true, false);
                AeKXw1b["ᴁ Current Table"] = result;
                
            } else if (AejGqZ.ContainsKey(raldaDex.g[649])) {
                if (apply) {
                    aeTable result = new aeTable(this);
                    var names = table.Ae3j9bbx;
                    var types = table.AexK6zk;
                    var byName = Ae3qBQX(raldaDex.g[650]);
                    var byLetter = Ae3qBQX(raldaDex.g[651]);
                    // The name list wins. The letter list is used only when no names are given,
                    // and the letters of column i come from raldaDex.IndexToLetters(i).
                    if (byName.Count > 0) {
                        int columnCount = names.Count;
                        for (int i = 0; i < columnCount; i++) {
                            if (cts.IsCancellationRequested) return raldaDex.g[48];
                            if (!byName.Contains(names[i])) {
                                if (types[i] == 3) {
                                    result.addColumn(table.Aex9jk7j(i), names[i]);
                                }else if (types[i] == 2) {
                                    result.addColumn(table.Ae6jvbz(i), names[i]);
                                }else if (types[i] == 1) {
                                    result.addColumn(table.Aex4jKy(i), names[i]);
                                }else {
                                    result.AeXQK6k(names[i]);
                                }
                            }
                        }
                    }else if (byLetter.Count > 0) {
                        int columnCount = names.Count;
                        for (int i = 0; i < columnCount; i++) {
                            if (cts.IsCancellationRequested) return raldaDex.g[48];
                            string letter = raldaDex.IndexToLetters(i);
                            if (!byLetter.Contains(letter)) {
                                if (types[i] == 3) {
                                    result.addColumn(table.Aex9jk7j(i), names[i]);
                                }else if (types[i] == 2) {
                                    result.addColumn(table.Ae6jvbz(i), names[i]);
                                }else if (types[i] == 1) {
                                    result.addColumn(table.Aex4jKy(i), names[i]);
                                }else {
                                    result.AeXQK6k(names[i]);
                                }
                            }
                        }
                    }
                    // Stored even when neither list has entries, in which case the new table has
                    // no columns.
                    AeKXw1b["ᴁ Current Table"] = result;
                }
            } else if (AejGqZ.ContainsKey(raldaDex.g[652])) {
                if (apply) {
                    aeTable result = new aeTable(this);
                    var names = table.Ae3j9bbx;
                    var types = table.AexK6zk;
                    var byName = Ae3qBQX(raldaDex.g[653]);
                    var byLetter = Ae3qBQX(raldaDex.g[654]);
                    string newName = AeXW2bZ(raldaDex.g[655]);
                    // Name and value texts containing '!' are passed through AeQ1kZB first, and
                    // the awaited result replaces them.
                    if (newName.Contains(char.ToString('!'))) newName = await AeQ1kZB(newName, cts);
                    string newValue = AeXW2bZ(raldaDex.g[656]);
                    if (newValue.Contains(char.ToString('!'))) newValue = await AeQ1kZB(newValue, cts);
                    string newType = AeXW2bZ(raldaDex.g[657]);
                    // An empty type falls back to raldaDex.g[591], the same value that selects the
                    // repeated text column below.
                    if (string.IsNullOrEmpty(newType)) newType = raldaDex.g[591];
                    // insertAfter decides whether the new column goes in front of or behind each
                    // matching column; the matching column itself is always copied in between.
                    bool insertAfter = AeQq8v2x(raldaDex.g[658]);
                    if (byName.Count>0) {
                        int columnCount = names.Count;
                        for (int i = 0; i < columnCount; i++) {
                            if (cts.IsCancellationRequested) return raldaDex.g[48];
                            // The test runs once per column, so three columns with the listed name
                            // get three inserted copies.
                            if (!insertAfter && byName.Contains(names[i])) {
                                // raldaDex.g[659] gives a row counter from 1 to AekXg1x and
                                // ignores newValue.
                                if (newType == raldaDex.g[659]) {
                                    double?[] counter = new double?[table.AekXg1x];
                                    for (int j = 0; j < table.AekXg1x; j++) {
                                        counter[j] = (double)(j + 1);
                                    }
                                    result.addColumn(counter, newName);
                                }else if (!string.IsNullOrEmpty(newValue)) {
                                    if (newType == raldaDex.g[591]) {
                                        string[] strings = new string[table.AekXg1x];
                                        for (int j = 0; j < table.AekXg1x; j++) {
                                            strings[j] = newValue;
                                        }
                                        result.addColumn(strings, newName);
                                    } else if (newType == raldaDex.g[660]) {
                                        double?[] numbers = new double?[table.AekXg1x];
                                        for (int j = 0; j < table.AekXg1x; j++) {
                                            numbers[j] = Convert.ToDouble(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                        }
                                        result.addColumn(numbers, newName);
                                    } else if (newType ==raldaDex.g[661]) {
                                        // The three special values g[662], g[663] and g[664] are
                                        // compared without regard to case. They give
                                        // DateTime.Today, DateTime.Now and the day before Today.
                                        // DateTime.Now is read again for every row, so its values
                                        // can differ slightly across rows.
                                        if (newValue.Equals(raldaDex.g[662], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Today;
                                            }
                                            result.addColumn(dates, newName);
                                        } else if (newValue.Equals(raldaDex.g[663], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Now;
                                            }
                                            result.addColumn(dates, newName);
                                        } else if (newValue.Equals(raldaDex.g[664], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Today.AddDays(-1);
                                            }
                                            result.addColumn(dates, newName);
                                        }else {
                                            // Any other value goes through Convert.ToDateTime with
                                            // the current culture, which throws FormatException
                                            // for text that is not a date.
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = Convert.ToDateTime(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            result.addColumn(dates, newName);
                                        }
                                    }
                                }else {
                                    result.AeXQK6k(newName);
                                }
                            }
                            // The matching column itself, and every non-matching column, is copied
                            // with its own accessor, so no source column is lost by an insert.
                            if (types[i]==3) {
                                result.addColumn(table.Aex9jk7j(i), names[i]);
                            }else if (types[i] == 2) {
                                result.addColumn(table.Ae6jvbz(i), names[i]);
                            }else if (types[i] == 1) {
                                result.addColumn(table.Aex4jKy(i), names[i]);
                            }else {
                                result.AeXQK6k(names[i]);
                            }
                            // Same insertion logic as before the column, placed after it when
                            // insertAfter is set.
                            if (insertAfter && byName.Contains(names[i])) {
                                if (newType == raldaDex.g[659]) {
                                    double?[] counter = new double?[table.AekXg1x];
                                    for (int j = 0; j < table.AekXg1x; j++) {
                                        counter[j] = (double)(j + 1);
                                    }
                                    result.addColumn(counter, newName);
                                } else if (!string.IsNullOrEmpty(newValue)) {
                                    if (newType == raldaDex.g[591]) {
                                        string[] strings = new string[table.AekXg1x];
                                        for (int j = 0; j < table.AekXg1x; j++) {
                                            strings[j] = newValue;
                                        }
                                        result.addColumn(strings, newName);
                                    } else if (newType == raldaDex.g[660]) {
                                        double?[] numbers = new double?[table.AekXg1x];
                                        for (int j = 0; j < table.AekXg1x; j++) {
                                            numbers[j] = Convert.ToDouble(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                        }
                                        result.addColumn(numbers, newName);
                                    } else if (newType == raldaDex.g[661]) {
                                        if (newValue.Equals(raldaDex.g[662], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Today;
                                            }
                                            result.addColumn(dates, newName);
                                        } else if (newValue.Equals(raldaDex.g[663], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Now;
                                            }
                                            result.addColumn(dates, newName);
                                        } else if (newValue.Equals(raldaDex.g[664], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Today.AddDays(-1);
                                            }
                                            result.addColumn(dates, newName);
                                        } else {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = Convert.ToDateTime(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            result.addColumn(dates, newName);
                                        }
                                    }
                                }
                            }
                        }
                    }else if (byLetter.Count > 0) {
                        int columnCount = names.Count;
                        for (int i = 0; i < columnCount; i++) {
                            if (cts.IsCancellationRequested) return raldaDex.g[48];
                            string letter = raldaDex.IndexToLetters(i);
                            if (!insertAfter && byLetter.Contains(letter)) {
                                if (newType == raldaDex.g[659]) {
                                    double?[] counter = new double?[table.AekXg1x];
                                    for (int j = 0; j < table.AekXg1x; j++) {
                                        counter[j] = (double)(j + 1);
                                    }
                                    result.addColumn(counter, newName);
                                }else if (!string.IsNullOrEmpty(newValue)) {
                                    if (newType == raldaDex.g[591]) {
                                        string[] strings = new string[table.AekXg1x];
                                        for (int j = 0; j < table.AekXg1x; j++) {
                                            strings[j] = newValue;
                                        }
                                        result.addColumn(strings, newName);
                                    } else if (newType == raldaDex.g[660]) {
                                        double?[] numbers = new double?[table.AekXg1x];
                                        for (int j = 0; j < table.AekXg1x; j++) {
                                            numbers[j] = Convert.ToDouble(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                        }
                                        result.addColumn(numbers, newName);
                                    } else if (newType == raldaDex.g[661]) {
                                        if (newValue.Equals(raldaDex.g[662], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Today;
                                            }
                                            result.addColumn(dates, newName);
                                        } else if (newValue.Equals(raldaDex.g[663], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Now;
                                            }
                                            result.addColumn(dates, newName);
                                        } else if (newValue.Equals(raldaDex.g[664], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Today.AddDays(-1);
                                            }
                                            result.addColumn(dates, newName);
                                        } else {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = Convert.ToDateTime(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            result.addColumn(dates, newName);
                                        }
                                    }
                                }
                            }
                            if (types[i] == 3) {
                                result.addColumn(table.Aex9jk7j(i), names[i]);
                            } else if (types[i] == 2) {
                                result.addColumn(table.Ae6jvbz(i), names[i]);
                            } else if (types[i] == 1) {
                                result.addColumn(table.Aex4jKy(i), names[i]);
                            } else {
                                result.AeXQK6k(names[i]);
                            }
                            if (insertAfter && byLetter.Contains(letter)) {
                                if (newType == raldaDex.g[659]) {
                                    double?[] counter = new double?[table.AekXg1x];
                                    for (int j = 0; j < table.AekXg1x; j++) {
                                        counter[j] = (double)(j + 1);
                                    }
                                    result.addColumn(counter, newName);
                                }else if (!string.IsNullOrEmpty(newValue)) {
                                    if (newType == raldaDex.g[591]) {
                                        string[] strings = new string[table.AekXg1x];
                                        for (int j = 0; j < table.AekXg1x; j++) {
                                            strings[j] = newValue;
                                        }
                                        result.addColumn(strings, newName);
                                    } else if (newType == raldaDex.g[660]) {
                                        double?[] numbers = new double?[table.AekXg1x];
                                        for (int j = 0; j < table.AekXg1x; j++) {
                                            numbers[j] = Convert.ToDouble(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                        }
                                        result.addColumn(numbers, newName);
                                    } else if (newType == raldaDex.g[661]) {
                                        if (newValue.Equals(raldaDex.g[662], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Today;
                                            }
                                            result.addColumn(dates, newName);
                                        } else if (newValue.Equals(raldaDex.g[663], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Now;
                                            }
                                            result.addColumn(dates, newName);
                                        } else if (newValue.Equals(raldaDex.g[664], StringComparison.OrdinalIgnoreCase)) {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = DateTime.Today.AddDays(-1);
                                            }
                                            result.addColumn(dates, newName);
                                        } else {
                                            DateTime?[] dates = new DateTime?[table.AekXg1x];
                                            for (int j = 0; j < table.AekXg1x; j++) {
                                                dates[j] = Convert.ToDateTime(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            result.addColumn(dates, newName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Stored even when no column matched; the result then copies every column
                    // unchanged.
                    AeKXw1b["ᴁ Current Table"] = result;
                }
            } else if (AejGqZ.ContainsKey(raldaDex.g[639])) {
                if (AejGqZ.ContainsKey(raldaDex.g[665])) {
                    foreach (string entry in Ae3qBQX(raldaDex.g[665])) {
                        // A null entry gives -1 here, and the && below then stops before
                        // entry.Length is read.
                        int space = (entry ?? String.Empty).IndexOf(' ');
                        // The entry is split at its first space: "B Grand Total" gives reference
                        // "B" and name "Grand Total". An entry with no space, or ending in its
                        // only space, is skipped.
                        if (space > -1 && space < entry.Length - 1) {
                            string letters = entry.Substring(0, space);
                            string newName = entry.Substring(space+1);
                            int index = raldaDex.AeXzj0y(letters);
                            // Repeats table.AeXQK6k(string.Empty) while index is past the last
                            // column; the loop ends only when those calls raise Ae3j9bbx.Count
                            // above index.
                            while (index > table.Ae3j9bbx.Count - 1) {
                                table.AeXQK6k(string.Empty);
                            }
                            // The rename applies to the object already stored under the key, so no
                            // reassignment is needed for it to last.
                            table.Ae9kXxj(index, newName);
                        }
                    }
                }
                // Reorder: the new table holds only the listed references, in list order. A
                // reference listed twice is copied twice, and unlisted columns are dropped.
                if (AejGqZ.ContainsKey(raldaDex.g[640])) {
                    aeTable result = new aeTable(this);
                    var names = table.Ae3j9bbx;
                    var types = table.AexK6zk;
                    // A null setting becomes an empty string, so Split yields a single empty
                    // reference instead of throwing.
                    foreach (string columnRef in (AeQ8wQW(raldaDex.g[640]) ?? string.Empty).Split(',')) {
                        if (cts.IsCancellationRequested) return raldaDex.g[48];
                        int index = raldaDex.AeXzj0y(columnRef);
                        // References at or past the current column count, which includes any
                        // columns added by renaming, are skipped.
                        if (index < table.Ae3j9bbx.Count)  {
                            if (types[index] == 1) {
                                result.addColumn(table.Aex4jKy(index), names[index]);
                            } else if (types[index] == 2) {
                                result.addColumn(table.Ae6jvbz(index), names[index]);
                            } else if (types[index] == 3) {
                                result.addColumn(table.Aex9jk7j(index), names[index]);
                            }else {
                                result.AeXQK6k(names[index]);
                            }
                        }
                    }
                    AeKXw1b["ᴁ Current Table"] = result;
                }
            }
            // Null means success for every branch, including when AejGqZ holds none of the branch
            // keys and nothing changed.
            return null;
        }
    }

}
