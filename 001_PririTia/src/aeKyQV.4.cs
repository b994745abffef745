/*
 * Rebuilds the table stored under "ᴁ Current Table" in Aekxz5w, choosing the action by which
 * option keys are present in AeJWBz, and writes the new table back under the same key. The options
 * form one else-if chain, so a call performs at most one action: picking columns by header,
 * reordering a column range by header text, number or date, folding suffixed headers into stacked
 * rows, removing columns, inserting a column, or renaming and choosing columns by reference.
 * Column data is copied by type code: the pivot code reads codes 1, 2 and 3 as string, double? and
 * DateTime? arrays, and any other code is rebuilt from its header alone through Ae2xZ3wW. Each
 * branch checks the cancellation source and returns aeCore.g[48] before anything is written back.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged {
        /// <summary>
        /// Returns null when the chosen action finishes or no option matches, aeCore.g[48] when
        /// cancellation is seen, and aeCore.g[621] followed by a header when a required column is
        /// missing. fullRun gates the missing-column check and the remove and insert actions; when
        /// it is false, those two actions leave the table as it was.
        /// </summary>
        private async Task<string> AeJGQ6k(string p, bool fullRun, System.Threading.CancellationTokenSource cts) {
            // Checking before anything is created means a call that is already cancelled leaves
            // Aekxz5w untouched, including the empty-table entry below.
            if (cts.IsCancellationRequested)
                return aeCore.g[48];

            // An absent entry is seeded with an empty aeTable, so every branch can read
            // currentTable without a null check; this seeded entry stays even if a later check
            // cancels.
            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));

            // Branches read from this instance and build a fresh aeTable for the result, except
            // the pivot type conversion and the rename padding, which act on currentTable itself.
            aeTable currentTable = Aekxz5w["ᴁ Current Table"];

            // Selects columns by header. The output follows the order of the requested names, not
            // the table's order, and a header that appears in several columns contributes each of
            // them.
            if (AeJWBz.ContainsKey(aeCore.g[619])) {
                // columnCount is read once; the loops below index AeJBQ6w and Ae7x4xK0v with every
                // key from 0 to columnCount-1, so both must be keyed densely from 0.
                aeTable selected = new aeTable(this);  int columnCount = currentTable.AeJBQ6w.Count;
                SortedDictionary<int, string> names = currentTable.AeJBQ6w;
                SortedDictionary<int, int> types = currentTable.Ae7x4xK0v;
                List<string> requested = AeQV8wv(aeCore.g[620]);
                // Missing headers are tolerated unless fullRun is set and the g[631] option is
                // true.
                bool failOnMissing = false;
                if (fullRun)
                    failOnMissing = AeQ8q1jB(aeCore.g[631]);
                // Example: requesting [X, Y] from a table whose headers are Y, X, Z yields X then
                // Y, and Z is dropped.
                foreach (string name in requested) {
                    if (cts.IsCancellationRequested)
                        return aeCore.g[48];
                    bool found = false;
                    for (int i = 0; i < columnCount; i++) {
                        if (names[i] == name) {
                            found = true;
                            // Type 3, 2 and 1 columns are copied with their typed data; any other
                            // code becomes a header-only column.
                            if (types[i] == 3)
                                selected.addColumn(currentTable.AexQw1b(i), name);
                            else if (types[i] == 2)
                                selected.addColumn(currentTable.AeJ0v8jQ(i), name);
                            else if (types[i] == 1)
                                selected.addColumn(currentTable.Ae5xQ2g9q(i), name);
                            else
                                selected.Ae2xZ3wW(name);
                        } //if
                    } //for
                    // With the check off, an unknown name still produces a header-only column, so
                    // output positions line up with the request list.
                    if (!found) {
                        // Returning here skips the write-back at the end of this branch, so the
                        // stored table stays as it was.
                        if (failOnMissing)
                            return aeCore.g[621] + name;
                        else
                            selected.Ae2xZ3wW(name);
                    } //if
                } //foreach
                // The stored table is replaced only after every requested name has been handled.
                Aekxz5w["ᴁ Current Table"] = selected;
            } else if (AeJWBz.ContainsKey(aeCore.g[624])) {
                // Reorders a chosen set of columns among their own positions, keyed by header text
                // (g[625]), number (g[627]) or date (g[628]); columns outside the set keep their
                // places. If none of those three options is present, nothing is written back.
                int columnCount = currentTable.AeJBQ6w.Count;
                SortedDictionary<int, string> names = currentTable.AeJBQ6w;
                SortedDictionary<int, int> types = currentTable.Ae7x4xK0v;
                List<int> sortColumns = new List<int>();
                // References are resolved to indices by aeCore.AejgYV; indices past the last
                // column are dropped, and a repeated reference adds its index twice.
                List<string> columnRefs = AeQV8wv(aeCore.g[577]);
                foreach (string reference in columnRefs)
                    if (reference != "ZZZ") {
                        int index = aeCore.AejgYV(reference);
                        if (index < columnCount)
                            sortColumns.Add(index);
                    } //if
                // Example: references resolving to 4 and 2 plus "ZZZ" on a seven-column table give
                // 2, 3, 4, 5, 6, the run from the smallest listed index to the end. With "ZZZ"
                // alone the list stays empty and nothing moves.
                if (columnRefs.Contains("ZZZ")) {
                    if (sortColumns.Count > 0) {
                        sortColumns.Sort();
                        int first = sortColumns[0];
                        if (first < columnCount) {
                            sortColumns.Clear();
                            for (int i = first; i < columnCount; i++)
                                sortColumns.Add(i);
                        } //if
                    } //if
                } //if

                if (AeJWBz.ContainsKey(aeCore.g[625])) {
                    bool descending = AeQ8q1jB(aeCore.g[626]);
                    // Columns with equal headers share one key; each key's list keeps the order
                    // the columns had in sortColumns, so tied columns keep that relative order.
                    Dictionary<string, List<int>> groups = new Dictionary<string, List<int>>();    List<string> keys = new List<string>();
                    List<int> empty = new List<int>();
                    foreach (int column in sortColumns) {
                        List<int> group;
                        if (groups.TryGetValue(names[column], out group)) {
                            group.Add(column);
                            groups[names[column]] = group;
                        } else {
                            keys.Add(names[column]);
                            groups.Add(names[column], new List<int> { column });
                        } //if-else
                    } //foreach
                    // List<string>.Sort uses the default culture-sensitive comparer; descending
                    // only reverses the ascending key list, so columns within one key keep their
                    // order either way.
                    keys.Sort();
                    if (descending)
                        keys.Reverse();

                    aeTable sorted = new aeTable(this);
                    // The group enumerator starts on an empty list so it has a value when there
                    // are no keys; otherwise it is moved onto the first key's group.
                    IEnumerator keyEnumerator = keys.GetEnumerator(), groupEnumerator = empty.GetEnumerator();
                    if (keyEnumerator.MoveNext()) {
                        string firstKey = (string)keyEnumerator.Current;
                        groupEnumerator = groups[firstKey].GetEnumerator();
                    } //if
                    // Walks output positions. A position outside sortColumns takes its own column,
                    // and each position inside it takes the next column from the sorted key
                    // groups. Example: sortColumns {1,2,3} with headers b, a, b give keys a, b and
                    // groups a:[2], b:[1,3], so positions 1, 2, 3 receive columns 2, 1, 3.
                    for (int i = 0; i < columnCount; i++) {
                        if (cts.IsCancellationRequested)
                            return aeCore.g[48];
                        if (!sortColumns.Contains(i)) {
                            if (types[i] == 1)
                                sorted.addColumn(currentTable.Ae5xQ2g9q(i), names[i]);
                            else if (types[i] == 2)
                                sorted.addColumn(currentTable.AeJ0v8jQ(i), names[i]);
                            else if (types[i] == 3)
                                sorted.addColumn(currentTable.AexQw1b(i), names[i]);
                            else
                                sorted.Ae2xZ3wW(names[i]);
                        } else {
                            // When the current group is used up, the next key's group is opened;
                            // if both enumerators are exhausted the position keeps its own column.
                            int source = i;
                            if (groupEnumerator.MoveNext()) {
                                source = (int)groupEnumerator.Current;
                            } else if (keyEnumerator.MoveNext()) {
                                string nextKey = (string)keyEnumerator.Current;
                                groupEnumerator = groups[nextKey].GetEnumerator();
                                if (groupEnumerator.MoveNext()) {
                                    source = (int)groupEnumerator.Current;
                                } //if
                            } //if-else-if
                            if (types[source] == 1)
                                sorted.addColumn(currentTable.Ae5xQ2g9q(source), names[source]);
                            else if (types[source] == 2)
                                sorted.addColumn(currentTable.AeJ0v8jQ(source), names[source]);
                            else if (types[source] == 3)
                                sorted.addColumn(currentTable.AexQw1b(source), names[source]);
                            else
                                sorted.Ae2xZ3wW(names[source]);
                        } //if-else
                    } //for
                    // Written back only after the loop completes, so a cancellation midway leaves
                    // the stored column order unchanged.
                    Aekxz5w["ᴁ Current Table"] = sorted;
                } else if (AeJWBz.ContainsKey(aeCore.g[627])) {
                    // Same walk as the text case, but headers are compared as numbers, so a column
                    // headed 10 sorts after one headed 9, where text order would put it first.
                    bool descending = AeQ8q1jB(aeCore.g[626]);
                    Dictionary<double, List<int>> groups = new Dictionary<double, List<int>>();
                    List<double> keys = new List<double>();
                    List<int> empty = new List<int>();
                    foreach (int column in sortColumns) {
                        string text = names[column];
                        double value = double.MinValue;
                        // A header that is not a number is keyed MinValue and sorts before every
                        // number. Parsing follows the current culture.
                        if (!double.TryParse(text, out value)) {
                            value = double.MinValue;
                        }
                        List<int> group;
                        // Headers that parse to the same number, such as 1 and 1.0, share one key
                        // and keep their sortColumns order.
                        if (groups.TryGetValue(value, out group)) {
                            group.Add(column);
                            groups[value] = group;
                        } else {
                            keys.Add(value);
                            groups.Add(value, new List<int> { column });
                        } //if-else
                    } //foreach
                    keys.Sort();
                    if (descending)
                        keys.Reverse();

                    aeTable sorted = new aeTable(this);
                    IEnumerator keyEnumerator = keys.GetEnumerator(), groupEnumerator = empty.GetEnumerator();
                    if (keyEnumerator.MoveNext()) {
                        double firstKey = (double)keyEnumerator.Current;
                        groupEnumerator = groups[firstKey].GetEnumerator();
                    } //if
                    for (int i = 0; i < columnCount; i++) {
                        if (cts.IsCancellationRequested)
                            return aeCore.g[48];
                        if (!sortColumns.Contains(i)) {
                            if (types[i] == 1)
                                sorted.addColumn(currentTable.Ae5xQ2g9q(i), names[i]);
                            else if (types[i] == 2)
                                sorted.addColumn(currentTable.AeJ0v8jQ(i), names[i]);
                            else if (types[i] == 3)
                                sorted.addColumn(currentTable.AexQw1b(i), names[i]);
                            else
                                sorted.Ae2xZ3wW(names[i]);
                        } else {
                            int source = i;
                            if (groupEnumerator.MoveNext()) {
                                source = (int)groupEnumerator.Current;
                            } else if (keyEnumerator.MoveNext()) {
                                double nextKey = (double)keyEnumerator.Current;
                                groupEnumerator = groups[nextKey].GetEnumerator();
                                if (groupEnumerator.MoveNext()) {
                                    source = (int)groupEnumerator.Current;
                                } //if
                            } //if-else-if
                            if (types[source] == 1)
                                sorted.addColumn(currentTable.Ae5xQ2g9q(source), names[source]);
                            else if (types[source] == 2)
                                sorted.addColumn(currentTable.AeJ0v8jQ(source), names[source]);
                            else if (types[source] == 3)
                                sorted.addColumn(currentTable.AexQw1b(source), names[source]);
                            else
                                sorted.Ae2xZ3wW(names[source]);
                        } //if-else
                    } //for
                    Aekxz5w["ᴁ Current Table"] = sorted;
                } else if (AeJWBz.ContainsKey(aeCore.g[628])) {
                    // Date variant: DateTime.TryParse sets the result to DateTime.MinValue when
                    // parsing fails, so every non-date header shares that key and sorts first, as
                    // in the number case. Parsing follows the current culture.
                    bool descending = AeQ8q1jB(aeCore.g[626]);
                    Dictionary<DateTime, List<int>> groups = new Dictionary<DateTime, List<int>>();
                    List<DateTime> keys = new List<DateTime>();
                    List<int> empty = new List<int>();
                    foreach (int column in sortColumns) {
                        string text = names[column];
                        DateTime value = DateTime.MinValue;
                        DateTime.TryParse(text, out value);
                        List<int> group;
                        if (groups.TryGetValue(value, out group)) {
                            group.Add(column);
                            groups[value] = group;
                        } else {
                            keys.Add(value);
                            groups.Add(value, new List<int> { column });
                        } //if-else
                    } //foreach
                    keys.Sort();
                    if (descending)
                        keys.Reverse();

                    aeTable sorted = new aeTable(this);
                    IEnumerator keyEnumerator = keys.GetEnumerator(), groupEnumerator = empty.GetEnumerator();
                    if (keyEnumerator.MoveNext()) {
                        DateTime firstKey = (DateTime)keyEnumerator.Current;
                        groupEnumerator = groups[firstKey].GetEnumerator();
                    } //if
                    // Same position walk and fallback as the text case, with keys taken from the
                    // sorted date list.
                    for (int i = 0; i < columnCount; i++) {
                        if (cts.IsCancellationRequested)
                            return aeCore.g[48];
                        if (!sortColumns.Contains(i)) {
                            if (types[i] == 1)
                                sorted.addColumn(currentTable.Ae5xQ2g9q(i), names[i]);
                            else if (types[i] == 2)
                                sorted.addColumn(currentTable.AeJ0v8jQ(i), names[i]);
                            else if (types[i] == 3)
                                sorted.addColumn(currentTable.AexQw1b(i), names[i]);
                            else
                                sorted.Ae2xZ3wW(names[i]);
                        } else {
                            int source = i;
                            if (groupEnumerator.MoveNext()) {
                                source = (int)groupEnumerator.Current;
                            } else if (keyEnumerator.MoveNext()) {
                                DateTime nextKey = (DateTime)keyEnumerator.Current;
                                groupEnumerator = groups[nextKey].GetEnumerator();
                                if (groupEnumerator.MoveNext()) {
                                    source = (int)groupEnumerator.Current;
                                } //if
                            } //if-else-if
                            if (types[source] == 1)
                                sorted.addColumn(currentTable.Ae5xQ2g9q(source), names[source]);
                            else if (types[source] == 2)
                                sorted.addColumn(currentTable.AeJ0v8jQ(source), names[source]);
                            else if (types[source] == 3)
                                sorted.addColumn(currentTable.AexQw1b(source), names[source]);
                            else
                                sorted.Ae2xZ3wW(names[source]);
                        } //if-else
                    } //for
                    // Reached only when the loop finishes, as in the other two key kinds.
                    Aekxz5w["ᴁ Current Table"] = sorted;
                } //if-else
            } else if (AeJWBz.ContainsKey(aeCore.g[629])) {
                // Folds columns whose headers differ only by a numeric "-n" suffix into shared
                // columns, turning each source row into one output row per distinct suffix
                // combination. Headers are split on '/', and each part position is analysed on its
                // own.
                SortedDictionary<int, string> names = currentTable.AeJBQ6w;
                SortedDictionary<int, int> types = currentTable.Ae7x4xK0v;   int columnCount = currentTable.AeJBQ6w.Count,
                    maxParts = 0;
                // maxParts is the largest count of '/'-separated parts in any header; a header
                // without '/' counts as one part, and a null header is treated as empty.
                for (int i = 0; i < columnCount; i++) {
                    string name = names[i] ?? string.Empty;
                    int partCount = 1;
                    if (name.Contains('/'))
                        partCount = name.Split('/').Length;
                    if (partCount > maxParts)
                        maxParts = partCount;
                } //for

                // suffixes[column, part] holds the suffix recognised for that part, or 0 for none;
                // maxSuffix and prefixes are tracked per part position.
                int[,] suffixes = new int[columnCount, maxParts];   int[] maxSuffix = new int[maxParts];
                List<string>[] prefixes = new List<string>[maxParts];
                for (int i = 0; i < maxParts; i++)
                    prefixes[i] = new List<string>();
                for (int column = 0; column < columnCount; column++) {
                    string name = names[column] ?? string.Empty;
                    string[] parts = (name
                        .Contains('/') ? name
                        .Split('/') : new string[] { name });
                    for (int part = 0; part < parts.Length; part++) {
                        if (cts.IsCancellationRequested)
                            return aeCore.g[48];
                        string segment = parts[part];
                        // A suffix counts only when the text before the last '-' was already
                        // registered as a whole segment by an earlier column at the same part
                        // position. Example: headers Sales, Sales-1, Sales-2 give suffixes 0, 1,
                        // 2; but Sales-1 with no earlier Sales gets 0 and is itself registered as
                        // a prefix.
                        if (segment.Contains(char.ToString('-'))) {
                            string suffixText = segment.Substring(segment.LastIndexOf('-') + 1);
                            int suffix = 0;
                            // Only a parseable integer after the last '-' counts; text such as
                            // "Q-a" falls to the branch that records the whole segment.
                            if (int.TryParse(suffixText, out suffix)) {
                                string prefix = segment.Substring(0, segment.LastIndexOf('-'));
                                if (prefixes[part].Contains(prefix)) {
                                    // A recognised suffix of 0 is stored the same as no suffix, so
                                    // the base-name step below keeps "-0" in that column's header.
                                    suffixes[column, part] = suffix;
                                    if (suffix > maxSuffix[part])
                                        maxSuffix[part] = suffix;
                                } else {
                                    suffixes[column, part] = 0;
                                    if (!prefixes[part].Contains(segment))
                                        prefixes[part].Add(segment);
                                }
                            } else {
                                suffixes[column, part] = 0;
                                if (!prefixes[part].Contains(segment))
                                    prefixes[part].Add(segment);
                            }
                        } else {
                            suffixes[column, part] = 0;
                            if (!prefixes[part].Contains(segment))
                                prefixes[part].Add(segment);
                        }
                    } //for
                } //for

                // largest starts at 1, so a table with no suffixes still gets a one-character
                // width.
                int largest = 1;
                foreach (int value in maxSuffix)
                    if (largest < value)
                        largest = value;
                // digits is the width each part's suffix is padded to in the group key, taken from
                // the largest suffix across all parts: up to 9 gives 1, up to 99 gives 2, and so
                // on, with 5 for anything above 9999.
                int digits = 6;
                if (largest > 9999)
                    digits = 5;
                else if (largest > 999)
                    digits = 4;
                else if (largest > 99)
                    digits = 3;
                else if (largest > 9)
                    digits = 2;
                else
                    digits = 1;

                // baseNames lists headers with recognised suffixes stripped, in first-seen order;
                // baseIndex maps each source column to its base, and baseTypes holds the merged
                // type code for each base.
                List<string> baseNames = new List<string>();
                List<int> baseTypes = new List<int>();
                int[] baseIndex = new int[columnCount];
                // groups maps a suffix key to the source columns that carry it; as a SortedList it
                // yields keys in sorted order, which fixes the row order inside each stacked
                // block.
                SortedList<string, List<int>> groups = new SortedList<string, List<int>>();
                for (int column = 0; column < columnCount; column++) {
                    string name = names[column] ?? string.Empty;
                    string[] parts = (name
                        .Contains('/') ? name
                        .Split('/') : new string[] { name });
                    StringBuilder baseName = new StringBuilder();
                    StringBuilder suffixKey = new StringBuilder();
                    // For each part position the key receives the suffix, padded on the left with
                    // copies of aeCore.g[630] up to digits characters, or digits copies alone when
                    // the header has fewer parts. Base parts are rejoined with '/'.
                    for (int part = 0; part < maxParts; part++) {
                        if (cts.IsCancellationRequested)
                            return aeCore.g[48];
                        if (parts.Length > part) {
                            if (suffixes[column, part] == 0) {
                                if (baseName.Length > 0)
                                    baseName.Append('/');
                                baseName.Append(parts[part]);
                            } else {
                                string segment = parts[part];
                                segment = segment.Substring(0, segment.LastIndexOf('-'));
                                if (baseName.Length > 0)
                                    baseName.Append('/');
                                baseName.Append(segment);
                            } //if-else
                            char[] digitChars = (suffixes[column, part]
                                .ToString()).ToCharArray();
                            int padding = digits - digitChars.Length;
                            if (padding > 0)
                                for (int k = 0; k < padding; k++)
                                    suffixKey.Append(aeCore.g[630]);
                            suffixKey.Append(digitChars);
                        } else {
                            for (int k = 0; k < digits; k++)
                                suffixKey.Append(aeCore.g[630]);
                        } //if-else
                    } //for

                    // Type merge: a base first typed 0 takes the newcomer's type, and two
                    // different non-zero types fall back to 1, the text code. Example: a base seen
                    // as 2 and then as 3 ends as 1; a later 0 leaves it unchanged.
                    if (baseNames.Contains(baseName.ToString())) {
                        int baseCount = baseNames.Count;
                        for (int j = 0; j < baseCount; j++)
                            if (baseNames[j] == baseName.ToString()) {
                                baseIndex[column] = j;
                                if (types[column] != baseTypes[j])
                                    if (baseTypes[j] == 0)
                                        baseTypes[j] = types[column];
                                    else if (types[column] > 0)
                                        baseTypes[j] = 1;
                            } //if, for
                    } else {
                        baseNames.Add(baseName.ToString());
                        baseIndex[column] = baseNames.Count - 1;
                        baseTypes.Add(types[column]);
                    } //if-else
                    // Columns whose suffixes match in every part share one key and so fill the
                    // same row offset.
                    if (groups.ContainsKey(suffixKey.ToString()))
                        groups[suffixKey.ToString()].Add(column);
                    else
                        groups.Add(suffixKey.ToString(), new List<int> { column });
                } //for

                // groupOf gives each source column the ordinal of its key in sorted order, which
                // becomes its row offset inside a block.
                Dictionary<int, int> groupOf = new Dictionary<int, int>();
                // sharedBases collects bases used in group 0 and drops any that a later group also
                // uses, leaving columns that appear once per source row. Example: headers Name,
                // Sales, Sales-1, Sales-2 with digits 1 give keys 0, 1, 2; group 0 holds Name and
                // Sales, Sales reappears in groups 1 and 2, so only Name stays shared.
                int groupNumber = 0;    List<int> sharedBases = new List<int>();
                foreach (string key in groups.Keys) {
                    foreach (int column in groups[key]) {
                        groupOf[column] = groupNumber;
                        if (groupNumber == 0)
                            sharedBases.Add(baseIndex[column]);
                        else if (sharedBases.Contains(baseIndex[column]))
                            sharedBases.Remove(baseIndex[column]);
                    } //foreach, if-else
                    groupNumber++;
                } //foreach

                // Each source row expands into groupCount consecutive output rows, so the result
                // has rowCount × groupCount rows; in the example above, three source rows become
                // nine.
                aeTable result = new aeTable(this);  int rowCount = currentTable.Aek3xqV,
                    groupCount = groups.Count, newRowCount = rowCount * groupCount;
                int resultColumns = baseNames.Count;
                // Output columns are allocated at full length so rows can be written by index; a
                // cell that no source column fills stays null.
                for (int b = 0; b < resultColumns; b++) {
                    if (cts.IsCancellationRequested)
                        return aeCore.g[48];
                    int type = baseTypes[b];
                    if (type == 1) {
                        string[] values = new string[newRowCount];
                        result.addColumn(values, baseNames[b]);
                    } else if (type == 2) {
                        double?[] values = new double?[newRowCount];
                        result.addColumn(values, baseNames[b]);
                    } else if (type == 3) {
                        DateTime?[] values = new DateTime?[newRowCount];
                        result.addColumn(values, baseNames[b]);
                    } else {
                        result.Ae2xZ3wW(baseNames[b]);
                    } //if-else
                } //for

                // The row loop reads Aexbw3z, Ae2jw3x0b or Aex5bBq according to the merged type,
                // so a column whose own type differs is first converted with Ae5j2yj8g, Ae9jqKx or
                // AeJY8jw and passed to Ae7x7xGx for that column. Bases with type 0 get no
                // conversion and no cell copying.
                for (int column = 0; column < columnCount; column++) {
                    if (cts.IsCancellationRequested)
                        return aeCore.g[48];
                    int baseColumn = baseIndex[column];
                    int targetType = baseTypes[baseColumn];
                    if (targetType != types[column]) {
                        if (targetType == 1)
                            currentTable.Ae7x7xGx(column, currentTable.Ae5j2yj8g(column));
                        else if (targetType == 2)
                            currentTable.Ae7x7xGx(column, currentTable.Ae9jqKx(column));
                        else if (targetType == 3)
                            currentTable.Ae7x7xGx(column, currentTable.AeJY8jw(column));
                    } //if
                } //for

                // Each non-empty source cell goes to output row row*groupCount + its group offset,
                // and usedGroups records which offsets this source row filled. Example: with three
                // groups, the Sales-1 cell of source row 1 lands in output row 1*3+1 = 4.
                for (int row = 0; row < rowCount; row++) {
                    if (cts.IsCancellationRequested)
                        return aeCore.g[48];
                    List<int> usedGroups = new List<int>();
                    for (int column = 0; column < columnCount; column++) {
                        int baseColumn = baseIndex[column];
                        int targetType = baseTypes[baseColumn];
                        if (targetType == 1) {
                            string[] source = currentTable.Aexbw3z[column];
                            if (source[row] != null) {
                                string[] target = result.Aexbw3z[baseColumn];
                                int group = groupOf[column];
                                if (!usedGroups.Contains(group))
                                    usedGroups.Add(group);
                                target[(row * groupCount) + group] = source[row];
                            } //if
                        } else if (targetType == 2) {
                            double?[] source = currentTable.Ae2jw3x0b[column];
                            if (source[row].HasValue) {
                                double?[] target = result.Ae2jw3x0b[baseColumn];
                                int group = groupOf[column];
                                if (!usedGroups.Contains(group))
                                    usedGroups.Add(group);
                                target[(row * groupCount) + group] = source[row];
                            } //if
                        } else if (targetType == 3) {
                            DateTime?[] source = currentTable.Aex5bBq[column];
                            if (source[row].HasValue) {
                                DateTime?[] target = result.Aex5bBq[baseColumn];
                                int group = groupOf[column];
                                if (!usedGroups.Contains(group))
                                    usedGroups.Add(group);
                                target[(row * groupCount) + group] = source[row];
                            } //if
                        } //if-else
                    } //for

                    // When a source row filled more than one offset, each shared base is repeated
                    // into every filled offset so each stacked row carries it; a row that filled
                    // only one offset is left as the loop wrote it.
                    if (usedGroups.Count > 1) {
                        foreach (int shared in sharedBases) {
                            int sourceColumn= 0;
                            // The first source column with this base supplies the value; every
                            // base was created from some column, so the search always finds one.
                            for (int c = 0; c < baseIndex.Length; c++)
                                if (baseIndex[c] == shared) {
                                    sourceColumn = c;
                                    break;
                                } //if, for
                            int sharedType = baseTypes[shared];
                            if (sharedType == 1) {
                                string[] source = currentTable.Aexbw3z[sourceColumn];
                                string[] target = result.Aexbw3z[shared];
                                foreach (int group in usedGroups)
                                    target[(row * groupCount) + group] =
                                        source[row];
                            } else if (sharedType == 2) {
                                double?[] source = currentTable.Ae2jw3x0b[sourceColumn];
                                double?[] target = result.Ae2jw3x0b[shared];
                                foreach (int group in usedGroups)
                                    target[(row * groupCount) + group] =
                                        source[row];
                            } else if (sharedType == 3) {
                                DateTime?[] source = currentTable.Aex5bBq[sourceColumn];
                                DateTime?[] target = result.Aex5bBq[shared];
                                foreach (int group in usedGroups)
                                    target[(row * groupCount) + group] =
                                        source[row];
                            } //if-else
                        } //foreach
                    } //if
                } //for

                if (cts.IsCancellationRequested)
                    return aeCore.g[48];

                // The stacked table is passed through AeGgw(true, false), and the table that call
                // returns is what gets stored, not result.
                aeTable pivoted = result.AeGgw(true, false);
                Aekxz5w["ᴁ Current Table"] = pivoted;
            } else if (AeJWBz.ContainsKey(aeCore.g[632])) {
                // Column removal runs only on a full run. Header names from g[633] take priority;
                // the g[634] letter references apply only when no names are given, and are
                // compared with aeCore.IndexToLetters of each position. If both lists are empty,
                // the stored table is replaced by the new aeTable with no columns added.
                if (fullRun) {
                    aeTable kept = new aeTable(this);
                    SortedDictionary<int, string> names = currentTable.AeJBQ6w;
                    SortedDictionary<int, int> types = currentTable.Ae7x4xK0v;
                    List<string> removeNames = AeQV8wv(aeCore.g[633]);
                    List<string> removeLetters = AeQV8wv(aeCore.g[634]);
                    if (removeNames.Count > 0) {
                        for (int count = names.Count, i = 0; i < count; i++) {
                            if (cts.IsCancellationRequested)
                                return aeCore.g[48];
                            // Every column whose header matches is dropped, so columns with
                            // duplicate headers are removed together.
                            if (!removeNames.Contains(names[i]))
                                if (types[i] == 3)
                                    kept.addColumn(currentTable.AexQw1b(i),
                                        names[i]);
                                else if (types[i] == 2)
                                    kept.addColumn(currentTable.AeJ0v8jQ(i),
                                        names[i]);
                                else if (types[i] == 1)
                                    kept.addColumn(currentTable.Ae5xQ2g9q(i),
                                        names[i]);
                                else
                                    kept.Ae2xZ3wW(names[i]);
                        } //for
                    } else if (removeLetters.Count > 0) {
                        for (int count = names.Count, i = 0; i < count;
                                i++) {
                            if (cts.IsCancellationRequested)
                                return aeCore.g[48];
                            // Letters come from the original position, so removing several columns
                            // in one call does not shift the references of the others.
                            string letters = aeCore.IndexToLetters(i);
                            if (!removeLetters.Contains(letters))
                                if (types[i] == 3)
                                    kept.addColumn(currentTable.AexQw1b(i),
                                        names[i]);
                                else if (types[i] == 2)
                                    kept.addColumn(currentTable.AeJ0v8jQ(i),
                                        names[i]);
                                else if (types[i] == 1)
                                    kept.addColumn(currentTable.Ae5xQ2g9q(i),
                                        names[i]);
                                else
                                    kept.Ae2xZ3wW(names[i]);
                        } //for
                    } //if-else
                    Aekxz5w["ᴁ Current Table"] = kept;
                } //if
            } else if (AeJWBz.ContainsKey(aeCore.g[635])) {
                // Column insertion, full run only. A new column is placed before each anchor, or
                // after it when g[641] is true. Anchors are matched by header names, or by
                // IndexToLetters positions when no names are given, and every match gets its own
                // copy of the new column.
                if (fullRun) {
                    aeTable extended = new aeTable(this);
                    SortedDictionary<int, string> names = currentTable.AeJBQ6w;
                    SortedDictionary<int, int> types = currentTable.Ae7x4xK0v;
                    List<string> anchorNames = AeQV8wv(aeCore.g[636]);
                    List<string> anchorLetters = AeQV8wv(aeCore.g[637]);     string newName =
                        Ae7xY5gk(aeCore.g[638]);
                    // A name or value that contains '!' is resolved through AeqxW1z before use.
                    if (newName.Contains(char.ToString('!')))
                        newName = await AeqxW1z(newName, cts);
                    string newValue = Ae7xY5gk(aeCore.g[639]);
                    if (newValue.Contains(char.ToString('!')))
                        newValue = await AeqxW1z(newValue, cts);
                    // The type defaults to aeCore.g[596], the code that repeats the value as text
                    // in every row.
                    string newType = Ae7xY5gk(aeCore.g[640]);
                    if (string.IsNullOrEmpty(newType))
                        newType = aeCore.g[596];
                    bool after = AeQ8q1jB(aeCore.g[641]);
                    if (anchorNames.Count > 0) {
                        for (int count = names.Count, i = 0; i < count;
                                i++) {
                            if (cts.IsCancellationRequested)
                                return aeCore.g[48];
                            // Type g[642] builds a 1-based row counter no matter what newValue
                            // holds: a three-row table gets 1, 2, 3.
                            if (!after && anchorNames.Contains(names[i])) {
                                if (newType == aeCore.g[642]) {
                                    double?[] numbers = new double?[currentTable.Aek3xqV];
                                    for (int k = 0; k < currentTable.Aek3xqV; k++)
                                        numbers[k] = ((double)k) + 1;
                                    extended.addColumn(numbers, newName);
                                } else if (!string.IsNullOrEmpty(newValue)) {
                                    if (newType == aeCore.g[596]) {
                                        string[] texts = new string[currentTable.Aek3xqV];
                                        for (int k = 0; k < currentTable.Aek3xqV; k++)
                                            texts[k] = newValue;
                                        extended.addColumn(texts, newName);
                                    } else if (newType == aeCore.g[643]) {
                                        double?[] numbers = new double?[currentTable.Aek3xqV];
                                        for (
                                            int k = 0; k < currentTable.Aek3xqV;
                                            k++
                                        )
                                            numbers[k] = Convert.ToDouble(newValue);
                                        extended.addColumn(numbers, newName);
                                    } else if (newType == aeCore.g[644]) {
                                        DateTime?[] dates = new DateTime?[currentTable.Aek3xqV];
                                        for (
                                            int k = 0; k < currentTable.Aek3xqV;
                                            k++
                                        )
                                            dates[k] =
                                                Convert.ToDateTime(newValue);
                                        extended.addColumn(dates, newName);
                                    } //if-else
                                } else {
                                    extended.Ae2xZ3wW(newName);
                                } //if-else
                            } //if
                            // The anchor column itself is always copied between the two insertion
                            // checks, so the new column sits immediately on one side of it.
                            if (types[i] == 3) {
                                extended.addColumn(currentTable.AexQw1b(i),
                                    names[i]);
                            } else if (types[i] == 2) {
                                extended.addColumn(currentTable.AeJ0v8jQ(i),
                                    names[i]);
                            } else if (types[i] == 1) {
                                extended.addColumn(currentTable.Ae5xQ2g9q(i),
                                    names[i]);
                            } else {
                                extended.Ae2xZ3wW(names[i]);
                            } //if-else
                            // Mirror of the before-case above, running after the anchor has been
                            // copied.
                            if (after && anchorNames.Contains(names[i])) {
                                if (newType == aeCore.g[642]) {
                                    double?[] numbers = new double?[currentTable.Aek3xqV];
                                    for (int k = 0; k < currentTable.Aek3xqV; k++)
                                        numbers[k] = ((double)k) + 1;
                                    extended.addColumn(numbers, newName);
                                } else if (!string.IsNullOrEmpty(newValue)) {
                                    if (newType == aeCore.g[596]) {
                                        string[] texts = new string[currentTable.Aek3xqV];
                                        for (int k = 0; k < currentTable.Aek3xqV; k++)
                                            texts[k] = newValue;
                                        extended.addColumn(texts, newName);
                                    } else if (newType == aeCore.g[643]) {
                                        double?[] numbers = new double?[currentTable.Aek3xqV];
                                        for (
                                            int k = 0; k < currentTable.Aek3xqV;
                                            k++
                                        )
                                            numbers[k] = Convert.ToDouble(newValue);
                                        extended.addColumn(numbers, newName);
                                    } else if (newType == aeCore.g[644]) {
                                        DateTime?[] dates = new DateTime?[currentTable.Aek3xqV];
                                        for (
                                            int k = 0; k < currentTable.Aek3xqV;
                                            k++
                                        )
                                            dates[k] =
                                                Convert.ToDateTime(newValue);
                                        extended.addColumn(dates, newName);
                                    } //if-else
                                } else {
                                    extended.Ae2xZ3wW(newName);
                                } //if-else
                            } //if
                        } //for
                    } else if (anchorLetters.Count > 0) {
                        for (int count = names.Count, i = 0; i < count;
                                i++) {
                            if (cts.IsCancellationRequested)
                                return aeCore.g[48];
                            // Letters come from the original position, so inserted columns do not
                            // shift which later columns match.
                            string letters = aeCore.IndexToLetters(i);
                            if (!after && anchorLetters.Contains(letters)) {
                                if (newType == aeCore.g[642]) {
                                    double?[] numbers = new double?[currentTable.Aek3xqV];
                                    for (int k = 0; k < currentTable.Aek3xqV; k++)
                                        numbers[k] = ((double)k) + 1;
                                    extended.addColumn(numbers, newName);
                                } else if (!string.IsNullOrEmpty(newValue)) {
                                    if (newType == aeCore.g[596]) {
                                        string[] texts = new string[currentTable.Aek3xqV];
                                        for (int k = 0; k < currentTable.Aek3xqV; k++)
                                            texts[k] = newValue;
                                        extended.addColumn(texts, newName);
                                    } else if (newType == aeCore.g[643]) {
                                        double?[] numbers = new double?[currentTable.Aek3xqV];
                                        for (
                                            int k = 0; k < currentTable.Aek3xqV;
                                            k++
                                        )
                                            numbers[k] = Convert.ToDouble(newValue);
                                        extended.addColumn(numbers, newName);
                                    } else if (newType == aeCore.g[644]) {
                                        DateTime?[] dates = new DateTime?[currentTable.Aek3xqV];
                                        for (
                                            int k = 0; k < currentTable.Aek3xqV;
                                            k++
                                        )
                                            dates[k] =
                                                Convert.ToDateTime(newValue);
                                        extended.addColumn(dates, newName);
                                    } //if-else
                                } else {
                                    extended.Ae2xZ3wW(newName);
                                } //if-else
                            } //if
                            if (types[i] == 3) {
                                extended.addColumn(currentTable.AexQw1b(i),
                                    names[i]);
                            } else if (types[i] == 2) {
                                extended.addColumn(currentTable.AeJ0v8jQ(i),
                                    names[i]);
                            } else if (types[i] == 1) {
                                extended.addColumn(currentTable.Ae5xQ2g9q(i),
                                    names[i]);
                            } else {
                                extended.Ae2xZ3wW(names[i]);
                            } //if-else
                            if (after && anchorLetters.Contains(letters)) {
                                if (newType == aeCore.g[642]) {
                                    double?[] numbers = new double?[currentTable.Aek3xqV];
                                    for (int k = 0; k < currentTable.Aek3xqV; k++)
                                        numbers[k] = ((double)k) + 1;
                                    extended.addColumn(numbers, newName);
                                } else if (!string.IsNullOrEmpty(newValue)) {
                                    if (newType == aeCore.g[596]) {
                                        string[] texts = new string[currentTable.Aek3xqV];
                                        for (int k = 0; k < currentTable.Aek3xqV; k++)
                                            texts[k] = newValue;
                                        extended.addColumn(texts, newName);
                                    } else if (newType == aeCore.g[643]) {
                                        double?[] numbers = new double?[currentTable.Aek3xqV];
                                        for (
                                            int k = 0;
                                            k < currentTable.Aek3xqV;
                                            k++
                                        )
                                            numbers[k] =
                                                Convert.ToDouble(newValue);
                                        extended.addColumn(numbers, newName);
                                    } else if (newType == aeCore.g[644]) {
                                        DateTime?[] dates =
                                            new DateTime?[currentTable.Aek3xqV];
                                        for (
                                            int k = 0;
                                            k < currentTable.Aek3xqV;
                                            k++
                                        )
                                            dates[k] =
                                                Convert.ToDateTime(newValue);
                                        extended.addColumn(dates, newName);
                                    } //if-else
                                } else {
                                    extended.Ae2xZ3wW(newName);
                                } //if-else
                            } //if
                        } //for
                    } //if-else
                    Aekxz5w["ᴁ Current Table"] = extended;
                } //if
            } //if-else

            else if (AeJWBz.ContainsKey(aeCore.g[622])) {
                // Renames act on currentTable itself and run before the column choice below. Each
                // g[645] entry is a reference, a space, then the new name; entries with no space,
                // or with nothing after it, are skipped.
                if (AeJWBz.ContainsKey(aeCore.g[645])) {
                    foreach (string entry in AeQV8wv(aeCore.g[645])) {
                        // Only the first space splits, so the new name may itself contain spaces:
                        // "B Net sales" gives reference "B" and name "Net sales".
                        int space = (entry ?? string.Empty).IndexOf(' ');
                        if (space > -1 && space < entry.Length - 1) {
                            string reference = entry.Substring(0, space),
                                newName = entry.Substring(space + 1);
                            int index = aeCore.AejgYV(reference);
                            // A reference past the last column appends empty-headed columns until
                            // that index exists; the loop relies on each Ae2xZ3wW call adding an
                            // entry to AeJBQ6w.
                            while (index > currentTable.AeJBQ6w.Count - 1)
                                currentTable.Ae2xZ3wW(string.Empty);
                            currentTable.Ae7k9jVv(index, newName);
                        } //if
                    } //foreach
                } //if
                // The g[623] value, read through Aeq6y8gz, is a comma-separated reference list.
                // Columns are output in list order, a repeated reference copies the column again,
                // and references past the end are skipped.
                if (AeJWBz.ContainsKey(aeCore.g[623])) {
                    aeTable chosen = new aeTable(this);
                    SortedDictionary<int, string> names = currentTable.AeJBQ6w;
                    SortedDictionary<int, int> types = currentTable.Ae7x4xK0v;
                    foreach (string reference in (Aeq6y8gz(aeCore.g[623]) ?? string.Empty)
                        .Split(','))
                        if (cts.IsCancellationRequested)
                            return aeCore.g[48];
                        else {
                            int index = aeCore.AejgYV(reference);
                            if (index < currentTable.AeJBQ6w.Count) {
                                if (types[index] == 1)
                                    chosen.addColumn(currentTable.Ae5xQ2g9q(index),
                                        names[index]);
                                else if (types[index] == 2)
                                    chosen.addColumn(currentTable.AeJ0v8jQ(index),
                                        names[index]);
                                else if (types[index] == 3)
                                    chosen.addColumn(currentTable.AexQw1b(index),
                                        names[index]);
                                else
                                    chosen.Ae2xZ3wW(names[index]);
                            } //if
                        } //if-else
                    // Replaced even when no reference matched, which leaves a table with no
                    // columns.
                    Aekxz5w["ᴁ Current Table"] = chosen;
                } //if
            } //if-else
            // Only the cancellation and missing-column paths return text; a finished action and an
            // unmatched option both return null.
            return null; //by default
        } //AeJGQ6k
    }
}
