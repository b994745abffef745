/*
 * Applies one column-level step to the working table that Ae3kJ6vk holds under "ᴁ Current Table":
 * keeping listed columns, reordering a selected block of columns by header text, number or date,
 * stacking columns whose headers differ only by numeric suffixes into extra rows, removing or
 * inserting columns, and setting column types or arranging columns by letter. Ae7jWB7y picks the
 * step from the keys present in Ae9jW4qV and reads its options through Aeqv5vY, AeQ4qq3x, Aex0yKK
 * and AeQybZ, keyed by raldaDex.g entries. Most steps copy columns from the stored table into a
 * fresh aeTable, choosing the copy call by the column's type code, and store that table back under
 * the same key. The typing step and the stacking type conversion call into the stored table
 * itself. The cancellation source is polled before any work and inside the longer loops.
 */
namespace PririTia {
    public partial class AekBvg: System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// Runs the single step whose key is found in Ae9jW4qV on the table stored under "ᴁ Current
        /// Table", then stores the result under that key. The checks form an else-if chain, so only
        /// the first matching step runs per call. It returns null on success, raldaDex.g[48] when
        /// cancelled, and raldaDex.g[618] followed by the column name when a required kept column
        /// is missing.
        /// </summary>
        private async System.Threading.Tasks.Task<string> Ae7jWB7y(string input, bool apply, System.Threading.CancellationTokenSource cts) {
            // Checked before the table entry is touched, so a call that is already cancelled
            // leaves Ae3kJ6vk exactly as it was.
            if (cts.IsCancellationRequested) {
                return raldaDex.g[48];
            }

            #region ᴁ Current Table

            // Seeds an empty aeTable when nothing is stored yet, so the indexer read on the next
            // line cannot miss the key and every branch has a table to read from.
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table")) {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }

            // The stored table is read once here. The branches read from this reference while they
            // fill a separate new table, and only replace the stored entry when they are done, so
            // a cancelled copy leaves the old table in place.
            aeTable current = Ae3kJ6vk["ᴁ Current Table"];

            #endregion
            #region ᴁ KEEP COLUMNS

            // The output follows the order of the wanted list, not the source order. A name listed
            // twice is copied twice, and every source column sharing a header is copied for each
            // listed name.
            if (Ae9jW4qV.ContainsKey(raldaDex.g[616])) {
                aeTable kept = new aeTable(this);
                System.Collections.Generic.Dictionary<int, string> headers = current.AeJVy7y;
                System.Collections.Generic.Dictionary<int, int> types = current.AexJGg;

                int columnCount = current.AeJVy7y.Count;
                System.Collections.Generic.List<string> wanted = Aeqv5vY(raldaDex.g[617]);

                bool requireAll = false;
                if (apply) {
                    // The all-required flag is only read when apply is true. Without apply, a
                    // missing name never stops the step and always gets a header-only column
                    // instead.
                    requireAll = AeQ4qq3x(raldaDex.g[628]);
                }

                foreach (string name in wanted) {
                    if (cts.IsCancellationRequested) {
                        return raldaDex.g[48];
                    }

                    bool found = false;

                    // The scan does not stop at the first match. If two source columns carry the
                    // same header, both are copied, in source order, one after the other.
                    for (int column = 0; column < columnCount; column++) {
                        if (headers[column] == name) {
                            found = true;

                            // The codes match the stacking branch below, where code 1 reads string
                            // arrays, code 2 double? arrays and code 3 DateTime? arrays. Any other
                            // code produces a column added by header alone through AeXZ3k0q, with
                            // no values copied.
                            if (types[column] == 3) {
                                kept.addColumn(current.AeX2qXg(column), name);
                            } else if (types[column] == 2) {
                                kept.addColumn(current.Aejkwj(column), name);
                            } else if (types[column] == 1) {
                                kept.addColumn(current.Aexqkk(column), name);
                            } else {
                                kept.AeXZ3k0q(name);
                            }
                        }
                    }

                    // For example, with wanted names "a", "q" and no "q" header, apply with the
                    // flag set returns raldaDex.g[618] + "q". Otherwise "q" is added by header
                    // only and the loop goes on.
                    if (!found) {
                        if (requireAll) {
                            return raldaDex.g[618] + name;
                        }

                        kept.AeXZ3k0q(name);
                    }
                }

                // Columns that no wanted name mentions are dropped, because only the new table is
                // stored back.
                Ae3kJ6vk["ᴁ Current Table"] = kept;
            }

            #endregion
            #region ᴁ SORT COLUMNS

            else if (Ae9jW4qV.ContainsKey(raldaDex.g[621])) {
                // Sorting permutes the columns inside a selected set of positions. Positions
                // outside the selection keep their columns, and the column count does not change.
                int columnCount = current.AeJVy7y.Count;
                System.Collections.Generic.Dictionary<int, string> headers = current.AeJVy7y;
                System.Collections.Generic.Dictionary<int, int> types = current.AexJGg;
                System.Collections.Generic.List<int> selected = new System.Collections.Generic.List<int>();
                System.Collections.Generic.List<string> selection = Aeqv5vY(raldaDex.g[574]);

                // Each entry except the marker "ZZZ" is turned into an index with raldaDex.AeJgjW.
                // Indices at or past the column count are dropped. Duplicate entries are not
                // removed.
                foreach (string letters in selection) {
                    if (letters != "ZZZ") {
                        int index = raldaDex.AeJgjW(letters);

                        if (index < columnCount) {
                            selected.Add(index);
                        }
                    }
                }

                // The "ZZZ" marker extends the selection from its smallest index to the last
                // column. For example, with six columns and letters that give indices 4 and 2, the
                // sorted list starts at 2, so the selection becomes 2, 3, 4, 5. Without any real
                // index, the marker alone selects nothing.
                if (selection.Contains("ZZZ") && selected.Count > 0) {
                    selected.Sort();
                    int first = selected[0];

                    if (first < columnCount) {
                        selected.Clear();

                        for (int column = first; column < columnCount; column++) {
                            selected.Add(column);
                        }
                    }
                }

                // Header-text mode. Only one of the three modes runs. If none of their keys is
                // present, no new table is built and the stored table stays as it is.
                if (Ae9jW4qV.ContainsKey(raldaDex.g[622])) {
                    bool descending = AeQ4qq3x(raldaDex.g[623]);
                    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> byName = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>();
                    System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();

                    // Selected columns are grouped by header. names keeps each distinct header
                    // once, in first-seen order. Columns that share a header stay together in
                    // selection order inside their group.
                    foreach (int column in selected) {
                        if (byName.TryGetValue(headers[column], out System.Collections.Generic.List<int> columns)) {
                            columns.Add(column);
                            byName[headers[column]] = columns;
                        } else {
                            names.Add(headers[column]);
                            byName.Add(headers[column], new System.Collections.Generic.List<int> { column });
                        }
                    }

                    // List<string>.Sort uses the default comparer, which compares strings in the
                    // current culture. Reversing for descending flips only the order of the
                    // groups, so columns with equal headers keep their selection order inside a
                    // group.
                    names.Sort();

                    if (descending) {
                        names.Reverse();
                    }

                    aeTable sorted = new aeTable(this);

                    // nameEnumerator walks the sorted groups and columnEnumerator walks the
                    // columns of the current group. The empty-list enumerator is only a starting
                    // value. It is replaced by the first group's enumerator whenever there is a
                    // group, which is always the case once any column is selected.
                    System.Collections.IEnumerator nameEnumerator = names.GetEnumerator();
                    System.Collections.IEnumerator columnEnumerator = new System.Collections.Generic.List<int>().GetEnumerator();

                    if (nameEnumerator.MoveNext()) {
                        string name = (string)nameEnumerator.Current;
                        columnEnumerator = byName[name].GetEnumerator();
                    }

                    // Positions are visited left to right. For example, with headers "b", "a",
                    // "c", "x" and positions 0 to 2 selected, the sorted groups are "a", "b", "c",
                    // so position 0 takes column 1, position 1 takes column 0, position 2 takes
                    // column 2, and column 3 is copied in place.
                    for (int column = 0; column < columnCount; column++) {
                        if (cts.IsCancellationRequested) {
                            return raldaDex.g[48];
                        }

                        if (!selected.Contains(column)) {
                            if (types[column] == 1) {
                                sorted.addColumn(current.Aexqkk(column), headers[column]);
                            } else if (types[column] == 2) {
                                sorted.addColumn(current.Aejkwj(column), headers[column]);
                            } else if (types[column] == 3) {
                                sorted.addColumn(current.AeX2qXg(column), headers[column]);
                            } else {
                                sorted.AeXZ3k0q(headers[column]);
                            }
                        } else {
                            int source = column;

                            // Takes the next column of the current group. When that group runs
                            // out, the next group's enumerator is taken. If both are used up,
                            // source stays the position's own column.
                            if (columnEnumerator.MoveNext()) {
                                source = (int)columnEnumerator.Current;
                            } else if (nameEnumerator.MoveNext()) {
                                string nextName = (string)nameEnumerator.Current;
                                columnEnumerator = byName[nextName].GetEnumerator();

                                if (columnEnumerator.MoveNext()) {
                                    source = (int)columnEnumerator.Current;
                                }
                            }

                            // The source column is copied with its own header, so each header
                            // moves together with its data.
                            if (types[source] == 1) {
                                sorted.addColumn(current.Aexqkk(source), headers[source]);
                            } else if (types[source] == 2) {
                                sorted.addColumn(current.Aejkwj(source), headers[source]);
                            } else if (types[source] == 3) {
                                sorted.addColumn(current.AeX2qXg(source), headers[source]);
                            } else {
                                sorted.AeXZ3k0q(headers[source]);
                            }
                        }
                    }

                    Ae3kJ6vk["ᴁ Current Table"] = sorted;
                } else if (Ae9jW4qV.ContainsKey(raldaDex.g[624])) {
                    // Numeric mode: headers are grouped by the number parsed from them instead of
                    // by their text.
                    bool descending = AeQ4qq3x(raldaDex.g[623]);
                    System.Collections.Generic.Dictionary<double, System.Collections.Generic.List<int>> byNumber = new System.Collections.Generic.Dictionary<double, System.Collections.Generic.List<int>>();
                    System.Collections.Generic.List<double> numbers = new System.Collections.Generic.List<double>();

                    foreach (int column in selected) {
                        string header = headers[column];
                        double number = double.MinValue;
                        // Headers are parsed in the current culture. Columns whose headers give
                        // the same value share one key and keep their source order. Headers that
                        // are no number take MinValue.
                        if (!double.TryParse(header, out number)) { number = double.MinValue; }

                        if (byNumber.TryGetValue(number, out System.Collections.Generic.List<int> columns)) {
                            columns.Add(column);
                            byNumber[number] = columns;
                        } else {
                            numbers.Add(number);
                            byNumber.Add(number, new System.Collections.Generic.List<int> { column });
                        }
                    }

                    // Numbers sort numerically, not as text. For example, headers "10", "9", "x"
                    // give 9 before 10, and "x", parsed as MinValue, comes first ascending and
                    // last descending.
                    numbers.Sort();

                    if (descending) {
                        numbers.Reverse();
                    }

                    aeTable sorted = new aeTable(this);

                    System.Collections.IEnumerator numberEnumerator = numbers.GetEnumerator();
                    System.Collections.IEnumerator columnEnumerator = new System.Collections.Generic.List<int>().GetEnumerator();

                    if (numberEnumerator.MoveNext()) {
                        double number = (double)numberEnumerator.Current;
                        columnEnumerator = byNumber[number].GetEnumerator();
                    }

                    // Placement works as in header mode: unselected positions are copied in place
                    // and selected positions take the next column from the number order.
                    for (int column = 0; column < columnCount; column++) {
                        if (cts.IsCancellationRequested) {
                            return raldaDex.g[48];
                        }

                        if (!selected.Contains(column)) {
                            if (types[column] == 1) {
                                sorted.addColumn(current.Aexqkk(column), headers[column]);
                            } else if (types[column] == 2) {
                                sorted.addColumn(current.Aejkwj(column), headers[column]);
                            } else if (types[column] == 3) {
                                sorted.addColumn(current.AeX2qXg(column), headers[column]);
                            } else {
                                sorted.AeXZ3k0q(headers[column]);
                            }
                        } else {
                            int source = column;

                            if (columnEnumerator.MoveNext()) {
                                source = (int)columnEnumerator.Current;
                            } else if (numberEnumerator.MoveNext()) {
                                double nextNumber = (double)numberEnumerator.Current;
                                columnEnumerator = byNumber[nextNumber].GetEnumerator();

                                if (columnEnumerator.MoveNext()) {
                                    source = (int)columnEnumerator.Current;
                                }
                            }

                            if (types[source] == 1) {
                                sorted.addColumn(current.Aexqkk(source), headers[source]);
                            } else if (types[source] == 2) {
                                sorted.addColumn(current.Aejkwj(source), headers[source]);
                            } else if (types[source] == 3) {
                                sorted.addColumn(current.AeX2qXg(source), headers[source]);
                            } else {
                                sorted.AeXZ3k0q(headers[source]);
                            }
                        }
                    }

                    Ae3kJ6vk["ᴁ Current Table"] = sorted;
                } else if (Ae9jW4qV.ContainsKey(raldaDex.g[625])) {
                    // Date mode: headers are grouped by the DateTime parsed from them.
                    bool descending = AeQ4qq3x(raldaDex.g[623]);
                    System.Collections.Generic.Dictionary<System.DateTime, System.Collections.Generic.List<int>> byDate = new System.Collections.Generic.Dictionary<System.DateTime, System.Collections.Generic.List<int>>();
                    System.Collections.Generic.List<System.DateTime> dates = new System.Collections.Generic.List<System.DateTime>();

                    foreach (int column in selected) {
                        string header = headers[column];
                        System.DateTime date = System.DateTime.MinValue;
                        // DateTime.TryParse reads in the current culture and sets the result to
                        // MinValue when it fails. So all unparsable headers share the MinValue key
                        // and come first ascending.
                        System.DateTime.TryParse(header, out date);

                        if (byDate.TryGetValue(date, out System.Collections.Generic.List<int> columns)) {
                            columns.Add(column);
                            byDate[date] = columns;
                        } else {
                            dates.Add(date);
                            byDate.Add(date, new System.Collections.Generic.List<int> { column });
                        }
                    }

                    // DateTime sorts chronologically. Equal dates share one group, which keeps its
                    // selection order as in the other modes.
                    dates.Sort();

                    if (descending) {
                        dates.Reverse();
                    }

                    aeTable sorted = new aeTable(this);

                    System.Collections.IEnumerator dateEnumerator = dates.GetEnumerator();
                    System.Collections.IEnumerator columnEnumerator = new System.Collections.Generic.List<int>().GetEnumerator();

                    if (dateEnumerator.MoveNext()) {
                        System.DateTime date = (System.DateTime)dateEnumerator.Current;
                        columnEnumerator = byDate[date].GetEnumerator();
                    }

                    // Same placement walk as the other two modes, driven by the date order.
                    for (int column = 0; column < columnCount; column++) {
                        if (cts.IsCancellationRequested) {
                            return raldaDex.g[48];
                        }

                        if (!selected.Contains(column)) {
                            if (types[column] == 1) {
                                sorted.addColumn(current.Aexqkk(column), headers[column]);
                            } else if (types[column] == 2) {
                                sorted.addColumn(current.Aejkwj(column), headers[column]);
                            } else if (types[column] == 3) {
                                sorted.addColumn(current.AeX2qXg(column), headers[column]);
                            } else {
                                sorted.AeXZ3k0q(headers[column]);
                            }
                        } else {
                            int source = column;

                            if (columnEnumerator.MoveNext()) {
                                source = (int)columnEnumerator.Current;
                            } else if (dateEnumerator.MoveNext()) {
                                System.DateTime nextDate = (System.DateTime)dateEnumerator.Current;
                                columnEnumerator = byDate[nextDate].GetEnumerator();

                                if (columnEnumerator.MoveNext()) {
                                    source = (int)columnEnumerator.Current;
                                }
                            }

                            if (types[source] == 1) {
                                sorted.addColumn(current.Aexqkk(source), headers[source]);
                            } else if (types[source] == 2) {
                                sorted.addColumn(current.Aejkwj(source), headers[source]);
                            } else if (types[source] == 3) {
                                sorted.addColumn(current.AeX2qXg(source), headers[source]);
                            } else {
                                sorted.AeXZ3k0q(headers[source]);
                            }
                        }
                    }

                    Ae3kJ6vk["ᴁ Current Table"] = sorted;
                }
            }

            #endregion
            #region ᴁ STACK REPEATED COLUMNS

            else if (Ae9jW4qV.ContainsKey(raldaDex.g[626])) {
                // Stacking merges columns whose headers repeat with a numeric suffix into one
                // column. It turns each source row into one output row per suffix combination.
                System.Collections.Generic.Dictionary<int, string> headers = current.AeJVy7y;
                System.Collections.Generic.Dictionary<int, int> types = current.AexJGg;
                int columnCount = current.AeJVy7y.Count;
                int partCount = 0;

                // partCount is the largest number of '/'-separated parts in any header. For
                // example, "A/B-2" has two parts and "C" has one, so partCount is 2. An empty
                // table gives 0.
                for (int column = 0; column < columnCount; column++) {
                    string header = headers[column] ?? string.Empty;
                    int count = 1;

                    if (header.Contains('/')) {
                        count = header.Split('/', System.StringSplitOptions.None).Length;
                    }

                    if (count > partCount) {
                        partCount = count;
                    }
                }

                // suffixes holds the numeric suffix recognised for each column and part, with 0
                // for none. maxSuffix holds the largest suffix per part. baseNames collects, per
                // part, the plain names seen so far in column order.
                int[,] suffixes = new int[columnCount, partCount];
                int[] maxSuffix = new int[partCount];
                System.Collections.Generic.List<string>[] baseNames = new System.Collections.Generic.List<string>[partCount];

                for (int part = 0; part < partCount; part++) {
                    baseNames[part] = new System.Collections.Generic.List<string>();
                }

                for (int column = 0; column < columnCount; column++) {
                    string header = headers[column] ?? string.Empty;
                    string[] parts;

                    if (header.Contains('/')) {
                        parts = header.Split('/', System.StringSplitOptions.None);
                    } else {
                        parts = new string[] { header };
                    }

                    for (int part = 0; part < parts.Length; part++) {
                        if (cts.IsCancellationRequested) {
                            return raldaDex.g[48];
                        }

                        string text = parts[part];

                        // A part counts as suffixed only if the text after its last '-' parses as
                        // an int and the text before it is already a base name from an earlier
                        // column. For example, "Sales", "Sales-2", "Sales-3" in that order give
                        // suffixes 0, 2 and 3.
                        if (text.Contains(char.ToString('-'))) {
                            string suffixText = text.Substring(text.LastIndexOf('-') + 1);
                            int suffix = 0;

                            if (int.TryParse(suffixText, out suffix)) {
                                string baseName = text.Substring(0, text.LastIndexOf('-'));

                                if (baseNames[part].Contains(baseName)) {
                                    suffixes[column, part] = suffix;

                                    if (suffix > maxSuffix[part]) {
                                        maxSuffix[part] = suffix;
                                    }
                                } else {
                                    // When the base was not seen earlier, the whole text, suffix
                                    // included, becomes a base name. So "Sales-2" with no earlier
                                    // "Sales" stays a column of its own with suffix 0.
                                    suffixes[column, part] = 0;

                                    if (!baseNames[part].Contains(text)) {
                                        baseNames[part].Add(text);
                                    }
                                }
                            } else {
                                suffixes[column, part] = 0;

                                if (!baseNames[part].Contains(text)) {
                                    baseNames[part].Add(text);
                                }
                            }
                        } else {
                            suffixes[column, part] = 0;

                            if (!baseNames[part].Contains(text)) {
                                baseNames[part].Add(text);
                            }
                        }
                    }
                }

                // Starts at 1, so the key width below is at least one digit even when no suffix
                // was found.
                int largest = 1;

                foreach (int value in maxSuffix) {
                    if (largest < value) {
                        largest = value;
                    }
                }

                // digits is the decimal width of the largest suffix, capped at 5. For example, 12
                // gives 2 and 7 gives 1. The starting 6 is overwritten on every path.
                int digits = 6;

                if (largest > 9999) {
                    digits = 5;
                } else if (largest > 999) {
                    digits = 4;
                } else if (largest > 99) {
                    digits = 3;
                } else if (largest > 9) {
                    digits = 2;
                } else {
                    digits = 1;
                }

                // mergedNames lists the header of each merged column once, in first-seen order.
                // mergedTypes holds their type codes, and targetColumn maps each source column to
                // its merged column. groups maps a suffix key to the source columns that share it.
                System.Collections.Generic.List<string> mergedNames = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<int> mergedTypes = new System.Collections.Generic.List<int>();
                int[] targetColumn = new int[columnCount];
                System.Collections.Generic.SortedList<string, System.Collections.Generic.List<int>> groups = new System.Collections.Generic.SortedList<string, System.Collections.Generic.List<int>>();

                for (int column = 0; column < columnCount; column++) {
                    string header = headers[column] ?? string.Empty;
                    string[] parts;

                    if (header.Contains('/')) {
                        parts = header.Split('/', System.StringSplitOptions.None);
                    } else {
                        parts = new string[] { header };
                    }

                    System.Text.StringBuilder name = new System.Text.StringBuilder();
                    System.Text.StringBuilder key = new System.Text.StringBuilder();

                    for (int part = 0; part < partCount; part++) {
                        if (cts.IsCancellationRequested) {
                            return raldaDex.g[48];
                        }

                        // Suffixed parts lose their "-n" ending, so "Q-2" merges into "Q". Parts
                        // are joined with '/', but no '/' is added while the name is still empty.
                        if (parts.Length > part) {
                            if (suffixes[column, part] == 0) {
                                if (name.Length > 0) {
                                    name.Append('/');
                                }

                                name.Append(parts[part]);
                            } else {
                                string text = parts[part];
                                text = text.Substring(0, text.LastIndexOf('-'));

                                if (name.Length > 0) {
                                    name.Append('/');
                                }

                                name.Append(text);
                            }

                            // For example, a suffix of 7 with `digits` 2 adds one raldaDex.g[627]
                            // and then "7".
                            char[] number = suffixes[column, part].ToString().ToCharArray();
                            int padding = digits - number.Length;

                            if (padding > 0) {
                                for (int i = 0; i < padding; i++) {
                                    key.Append(raldaDex.g[627]);
                                }
                            }

                            key.Append(number);
                        } else {
                            // A column with fewer parts than partCount fills each missing part
                            // with digits copies of raldaDex.g[627] instead of a padded number.
                            for (int i = 0; i < digits; i++) {
                                key.Append(raldaDex.g[627]);
                            }
                        }
                    }

                    // Type merge rule: a merged type of 0 takes the first non-zero type that
                    // arrives. Two different non-zero types turn the merged type into 1, and a
                    // column of type 0 never changes it. For example, types 2 and 3 merge to 1,
                    // and 2 and 0 merge to 2.
                    if (mergedNames.Contains(name.ToString())) {
                        for (int count = mergedNames.Count, index = 0; index < count; index++) {
                            if (mergedNames[index] == name.ToString()) {
                                targetColumn[column] = index;

                                if (types[column] != mergedTypes[index]) {
                                    if (mergedTypes[index] == 0) {
                                        mergedTypes[index] = types[column];
                                    } else if (types[column] > 0) {
                                        mergedTypes[index] = 1;
                                    }
                                }
                            }
                        }
                    } else {
                        mergedNames.Add(name.ToString());
                        targetColumn[column] = mergedNames.Count - 1;
                        mergedTypes.Add(types[column]);
                    }

                    // SortedList orders keys with the default string comparer. That order fixes
                    // each group's index and so its row offset in the stacked table.
                    if (groups.ContainsKey(key.ToString())) {
                        groups[key.ToString()].Add(column);
                    } else {
                        groups.Add(key.ToString(), new System.Collections.Generic.List<int> { column });
                    }
                }

                System.Collections.Generic.Dictionary<int, int> groupOf = new System.Collections.Generic.Dictionary<int, int>();
                int groupIndex = 0;
                System.Collections.Generic.List<int> sharedColumns = new System.Collections.Generic.List<int>();

                // The first group in key order supplies the shared columns: merged columns fed
                // only by that group. For example, headers "Id", "Q", "Q-2" give groups "0" (Id,
                // Q) and "2" (Q-2). Q also appears in group 1 and is removed, so only Id stays
                // shared.
                foreach (string key in groups.Keys) {
                    foreach (int column in groups[key]) {
                        groupOf[column] = groupIndex;

                        if (groupIndex == 0) {
                            sharedColumns.Add(targetColumn[column]);
                        } else if (sharedColumns.Contains(targetColumn[column])) {
                            sharedColumns.Remove(targetColumn[column]);
                        }
                    }

                    groupIndex++;
                }

                aeTable stacked = new aeTable(this);
                // Output row rowIndex * groupCount + group holds group's values for source row
                // rowIndex. For example, with 3 rows and 2 groups the table has 6 rows, and row 1
                // of group 1 lands at index 3.
                int rowCount = current.AekJbq;
                int groupCount = groups.Count;
                int stackedRowCount = rowCount * groupCount;

                {
                    // Each merged column starts as an array of stackedRowCount nulls. Slots that
                    // no source value reaches stay null.
                    int mergedCount = mergedNames.Count;

                    for (int index = 0; index < mergedCount; index++) {
                        if (cts.IsCancellationRequested) {
                            return raldaDex.g[48];
                        }

                        int type = mergedTypes[index];

                        if (type == 1) {
                            string[] texts = new string[stackedRowCount];
                            stacked.addColumn(texts, mergedNames[index]);
                        } else if (type == 2) {
                            double?[] numbers = new double?[stackedRowCount];
                            stacked.addColumn(numbers, mergedNames[index]);
                        } else if (type == 3) {
                            System.DateTime?[] dates = new System.DateTime?[stackedRowCount];
                            stacked.addColumn(dates, mergedNames[index]);
                        } else {
                            stacked.AeXZ3k0q(mergedNames[index]);
                        }
                    }
                }

                // A source column whose type differs from its merged type is converted inside the
                // stored table, so the copy loop below can read it as the merged type's array
                // kind. Merged type 0 gets no conversion and is skipped by the copy.
                for (int column = 0; column < columnCount; column++) {
                    if (cts.IsCancellationRequested) {
                        return raldaDex.g[48];
                    }

                    int target = targetColumn[column];
                    int type = mergedTypes[target];

                    if (type != types[column]) {
                        if (type == 1) {
                            current.AeX5xk8y(column, current.Ae1j6bwb(column));
                        } else if (type == 2) {
                            current.AeX5xk8y(column, current.Ae0jQzW(column));
                        } else if (type == 3) {
                            current.AeX5xk8y(column, current.Ae0j4bwv(column));
                        }
                    }
                }

                for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
                    if (cts.IsCancellationRequested) {
                        return raldaDex.g[48];
                    }

                    // usedGroups collects the groups that had at least one non-empty value in this
                    // source row.
                    System.Collections.Generic.List<int> usedGroups = new System.Collections.Generic.List<int>();

                    for (int column = 0; column < columnCount; column++) {
                        int target = targetColumn[column];
                        int type = mergedTypes[target];

                        if (type == 1) {
                            string[] source = current.AeXbx1k[column];

                            // Only non-null values are copied, so an empty source cell leaves its
                            // slot null rather than overwriting anything.
                            if (source[rowIndex] != null) {
                                string[] destination = stacked.AeXbx1k[target];
                                int group = groupOf[column];

                                if (!usedGroups.Contains(group)) {
                                    usedGroups.Add(group);
                                }

                                destination[rowIndex * groupCount + group] = source[rowIndex];
                            }
                        } else if (type == 2) {
                            double?[] source = current.AejYgQ[column];

                            if (source[rowIndex].HasValue) {
                                double?[] destination = stacked.AejYgQ[target];
                                int group = groupOf[column];

                                if (!usedGroups.Contains(group)) {
                                    usedGroups.Add(group);
                                }

                                destination[rowIndex * groupCount + group] = source[rowIndex];
                            }
                        } else if (type == 3) {
                            System.DateTime?[] source = current.Aex4bQv[column];

                            if (source[rowIndex].HasValue) {
                                System.DateTime?[] destination = stacked.Aex4bQv[target];
                                int group = groupOf[column];

                                if (!usedGroups.Contains(group)) {
                                    usedGroups.Add(group);
                                }

                                destination[rowIndex * groupCount + group] = source[rowIndex];
                            }
                        }
                    }

                    // When a row feeds more than one group, each shared value is repeated into
                    // every used group's slot, taken from the first source column mapped to it. In
                    // the Id/Q example, a row with Id 5, Q 10 and Q-2 20 becomes (5, 10) and (5,
                    // 20). A row feeding a single group gets no repeats.
                    if (usedGroups.Count > 1) {
                        foreach (int shared in sharedColumns) {
                            int sourceColumn = 0;

                            for (int column = 0; column < targetColumn.Length; column++) {
                                if (targetColumn[column] == shared) {
                                    sourceColumn = column;
                                    break;
                                }
                            }

                            int type = mergedTypes[shared];

                            if (type == 1) {
                                string[] source = current.AeXbx1k[sourceColumn];
                                string[] destination = stacked.AeXbx1k[shared];

                                foreach (int group in usedGroups) {
                                    destination[rowIndex * groupCount + group] = source[rowIndex];
                                }
                            } else if (type == 2) {
                                double?[] source = current.AejYgQ[sourceColumn];
                                double?[] destination = stacked.AejYgQ[shared];

                                foreach (int group in usedGroups) {
                                    destination[rowIndex * groupCount + group] = source[rowIndex];
                                }
                            } else if (type == 3) {
                                System.DateTime?[] source = current.Aex4bQv[sourceColumn];
                                System.DateTime?[] destination = stacked.Aex4bQv[shared];

                                foreach (int group in usedGroups) {
                                    destination[rowIndex * groupCount + group] = source[rowIndex];
                                }
                            }
                        }
                    }
                }

                if (cts.IsCancellationRequested) {
                    return raldaDex.g[48];
                }

                // The stacked table passes through Aeg4g9q(true, false), and its return value, not
                // stacked, becomes the stored table.
                aeTable result = stacked.Aeg4g9q(true, false);

                Ae3kJ6vk["ᴁ Current Table"] = result;
            }

            #endregion
            #region ᴁ REMOVE COLUMNS

            else if (Ae9jW4qV.ContainsKey(raldaDex.g[629])) {
                // Removal only happens with apply. Without it the step changes nothing and the
                // method returns null.
                if (apply) {
                    aeTable remaining = new aeTable(this);
                    System.Collections.Generic.Dictionary<int, string> headers = current.AeJVy7y;
                    System.Collections.Generic.Dictionary<int, int> types = current.AexJGg;

                    System.Collections.Generic.List<string> removeNames = Aeqv5vY(raldaDex.g[630]);
                    System.Collections.Generic.List<string> removeLetters = Aeqv5vY(raldaDex.g[631]);

                    // A name list takes precedence over a letter list, which is only consulted
                    // when no names are given. If both are empty, the new table with no columns
                    // still replaces the stored one.
                    if (removeNames.Count > 0) {
                        for (int count = headers.Count, column = 0; column < count; column++) {
                            if (cts.IsCancellationRequested) {
                                return raldaDex.g[48];
                            }

                            // Every column whose header is listed is dropped, including repeated
                            // headers.
                            if (!removeNames.Contains(headers[column])) {
                                if (types[column] == 3) {
                                    remaining.addColumn(current.AeX2qXg(column), headers[column]);
                                } else if (types[column] == 2) {
                                    remaining.addColumn(current.Aejkwj(column), headers[column]);
                                } else if (types[column] == 1) {
                                    remaining.addColumn(current.Aexqkk(column), headers[column]);
                                } else {
                                    remaining.AeXZ3k0q(headers[column]);
                                }
                            }
                        }
                    } else if (removeLetters.Count > 0) {
                        for (int count = headers.Count, column = 0; column < count; column++) {
                            if (cts.IsCancellationRequested) {
                                return raldaDex.g[48];
                            }

                            string letters = raldaDex.IndexToLetters(column);

                            // Letters are compared with raldaDex.IndexToLetters of each column's
                            // position in the stored table.
                            if (!removeLetters.Contains(letters)) {
                                if (types[column] == 3) {
                                    remaining.addColumn(current.AeX2qXg(column), headers[column]);
                                } else if (types[column] == 2) {
                                    remaining.addColumn(current.Aejkwj(column), headers[column]);
                                } else if (types[column] == 1) {
                                    remaining.addColumn(current.Aexqkk(column), headers[column]);
                                } else {
                                    remaining.AeXZ3k0q(headers[column]);
                                }
                            }
                        }
                    }

                    Ae3kJ6vk["ᴁ Current Table"] = remaining;
                }
            }

            #endregion
            #region ᴁ INSERT COLUMNS ABC

            else if (Ae9jW4qV.ContainsKey(raldaDex.g[632])) {
                // Insertion only happens with apply, as with removal.
                if (apply) {
                    aeTable inserted = new aeTable(this);
                    System.Collections.Generic.Dictionary<int, string> headers = current.AeJVy7y;
                    System.Collections.Generic.Dictionary<int, int> types = current.AexJGg;

                    System.Collections.Generic.List<string> anchorNames = Aeqv5vY(raldaDex.g[633]);
                    System.Collections.Generic.List<string> anchorLetters = Aeqv5vY(raldaDex.g[634]);
                    string newName = Aex0yKK(raldaDex.g[635]);

                    // A name or value containing '!' is passed through Aeq6x6v7g first, awaited
                    // with the same cancellation source.
                    if (newName.Contains(char.ToString('!'))) {
                        newName = await Aeq6x6v7g(newName, cts);
                    }

                    string value = Aex0yKK(raldaDex.g[636]);

                    if (value.Contains(char.ToString('!'))) {
                        value = await Aeq6x6v7g(value, cts);
                    }

                    string valueType = Aex0yKK(raldaDex.g[637]);

                    // A missing value type falls back to raldaDex.g[593].
                    if (string.IsNullOrEmpty(valueType)) {
                        valueType = raldaDex.g[593];
                    }

                    // after decides whether the new column goes right after or right before each
                    // anchor column.
                    bool after = AeQ4qq3x(raldaDex.g[638]);

                    // Names take precedence over letters here too. With neither list given, an
                    // empty table replaces the stored one.
                    if (anchorNames.Count > 0) {
                        for (int count = headers.Count, column = 0; column < count; column++) {
                            if (cts.IsCancellationRequested) {
                                return raldaDex.g[48];
                            }

                            // Every anchor column gets its own new column, so two matching anchors
                            // produce two columns with the same new name.
                            if (!after && anchorNames.Contains(headers[column])) {
                                // Numbering ignores the value and fills 1 to the row count. For
                                // example, 3 rows give 1, 2, 3.
                                if (valueType == raldaDex.g[639]) {
                                    double?[] numbers = new double?[current.AekJbq];

                                    for (int row = 0; row < current.AekJbq; row++) {
                                        numbers[row] = row + 1;
                                    }

                                    inserted.addColumn(numbers, newName);
                                } else if (!string.IsNullOrEmpty(value)) {
                                    if (valueType == raldaDex.g[593]) {
                                        string[] texts = new string[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            texts[row] = value;
                                        }

                                        inserted.addColumn(texts, newName);
                                    } else if (valueType == raldaDex.g[640]) {
                                        double?[] numbers = new double?[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            numbers[row] = System.Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        inserted.addColumn(numbers, newName);
                                    } else if (valueType == raldaDex.g[641]) {
                                        System.DateTime?[] dates = new System.DateTime?[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            dates[row] = System.Convert.ToDateTime(value, System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        inserted.addColumn(dates, newName);
                                    }
                                } else {
                                    inserted.AeXZ3k0q(newName);
                                }
                            }

                            // The anchor column itself is always copied, in its original position
                            // relative to the inserted column.
                            if (types[column] == 3) {
                                inserted.addColumn(current.AeX2qXg(column), headers[column]);
                            } else if (types[column] == 2) {
                                inserted.addColumn(current.Aejkwj(column), headers[column]);
                            } else if (types[column] == 1) {
                                inserted.addColumn(current.Aexqkk(column), headers[column]);
                            } else {
                                inserted.AeXZ3k0q(headers[column]);
                            }

                            if (after && anchorNames.Contains(headers[column])) {
                                if (valueType == raldaDex.g[639]) {
                                    double?[] numbers = new double?[current.AekJbq];

                                    for (int row = 0; row < current.AekJbq; row++) {
                                        numbers[row] = row + 1;
                                    }

                                    inserted.addColumn(numbers, newName);
                                } else if (!string.IsNullOrEmpty(value)) {
                                    if (valueType == raldaDex.g[593]) {
                                        string[] texts = new string[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            texts[row] = value;
                                        }

                                        inserted.addColumn(texts, newName);
                                    } else if (valueType == raldaDex.g[640]) {
                                        double?[] numbers = new double?[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            numbers[row] = System.Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        inserted.addColumn(numbers, newName);
                                    } else if (valueType == raldaDex.g[641]) {
                                        System.DateTime?[] dates = new System.DateTime?[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            dates[row] = System.Convert.ToDateTime(value, System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        inserted.addColumn(dates, newName);
                                    }
                                } else {
                                    inserted.AeXZ3k0q(newName);
                                }
                            }
                        }
                    } else if (anchorLetters.Count > 0) {
                        // Letter anchors follow the same before, copy, after order, matched by
                        // raldaDex.IndexToLetters of each column's position.
                        for (int count = headers.Count, column = 0; column < count; column++) {
                            if (cts.IsCancellationRequested) {
                                return raldaDex.g[48];
                            }

                            string letters = raldaDex.IndexToLetters(column);

                            if (!after && anchorLetters.Contains(letters)) {
                                if (valueType == raldaDex.g[639]) {
                                    double?[] numbers = new double?[current.AekJbq];

                                    for (int row = 0; row < current.AekJbq; row++) {
                                        numbers[row] = row + 1;
                                    }

                                    inserted.addColumn(numbers, newName);
                                } else if (!string.IsNullOrEmpty(value)) {
                                    if (valueType == raldaDex.g[593]) {
                                        string[] texts = new string[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            texts[row] = value;
                                        }

                                        inserted.addColumn(texts, newName);
                                    } else if (valueType == raldaDex.g[640]) {
                                        double?[] numbers = new double?[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            numbers[row] = System.Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        inserted.addColumn(numbers, newName);
                                    } else if (valueType == raldaDex.g[641]) {
                                        System.DateTime?[] dates = new System.DateTime?[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            dates[row] = System.Convert.ToDateTime(value, System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        inserted.addColumn(dates, newName);
                                    }
                                } else {
                                    inserted.AeXZ3k0q(newName);
                                }
                            }

                            if (types[column] == 3) {
                                inserted.addColumn(current.AeX2qXg(column), headers[column]);
                            } else if (types[column] == 2) {
                                inserted.addColumn(current.Aejkwj(column), headers[column]);
                            } else if (types[column] == 1) {
                                inserted.addColumn(current.Aexqkk(column), headers[column]);
                            } else {
                                inserted.AeXZ3k0q(headers[column]);
                            }

                            if (after && anchorLetters.Contains(letters)) {
                                if (valueType == raldaDex.g[639]) {
                                    double?[] numbers = new double?[current.AekJbq];

                                    for (int row = 0; row < current.AekJbq; row++) {
                                        numbers[row] = row + 1;
                                    }

                                    inserted.addColumn(numbers, newName);
                                } else if (!string.IsNullOrEmpty(value)) {
                                    if (valueType == raldaDex.g[593]) {
                                        string[] texts = new string[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            texts[row] = value;
                                        }

                                        inserted.addColumn(texts, newName);
                                    } else if (valueType == raldaDex.g[640]) {
                                        double?[] numbers = new double?[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            numbers[row] = System.Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        inserted.addColumn(numbers, newName);
                                    } else if (valueType == raldaDex.g[641]) {
                                        System.DateTime?[] dates = new System.DateTime?[current.AekJbq];

                                        for (int row = 0; row < current.AekJbq; row++) {
                                            dates[row] = System.Convert.ToDateTime(value, System.Globalization.CultureInfo.CurrentCulture);
                                        }

                                        inserted.addColumn(dates, newName);
                                    }
                                } else {
                                    inserted.AeXZ3k0q(newName);
                                }
                            }
                        }
                    }

                    Ae3kJ6vk["ᴁ Current Table"] = inserted;
                }
            }

            #endregion
            #region ᴁ TYPE COLUMNS

            else if (Ae9jW4qV.ContainsKey(raldaDex.g[619])) {
                // This branch calls into the stored table itself. The typing pass runs first so
                // that the arranging pass reads the updated table.
                if (Ae9jW4qV.ContainsKey(raldaDex.g[642])) {
                    foreach (string entry in Aeqv5vY(raldaDex.g[642])) {
                        // Each entry is split at its first space. It is used only if text follows
                        // the space; for example, "AB text" gives letters "AB" and type name
                        // "text".
                        int space = (entry ?? string.Empty).IndexOf(' ');

                        if (space > -1 && space < entry.Length - 1) {
                            string letters = entry.Substring(0, space);
                            string typeName = entry.Substring(space + 1);
                            int column = raldaDex.AeJgjW(letters);

                            // Adds empty-header columns to the stored table until AeJVy7y reaches
                            // the requested index, so a type can be set on a column beyond the
                            // current last one.
                            while (column > current.AeJVy7y.Count - 1) {
                                current.AeXZ3k0q(string.Empty);
                            }

                            // Sets the type by name on the stored table in place. No new table is
                            // built for this part.
                            current.AeK0j8z7q(column, typeName);
                        }
                    }
                }

                if (Ae9jW4qV.ContainsKey(raldaDex.g[620])) {
                    aeTable arranged = new aeTable(this);
                    System.Collections.Generic.Dictionary<int, string> headers = current.AeJVy7y;
                    System.Collections.Generic.Dictionary<int, int> types = current.AexJGg;

                    // The comma-separated letters give the new column order. Unlisted columns are
                    // dropped, a repeated letter copies its column again, and indices past the
                    // last column are skipped.
                    foreach (string letters in (AeQybZ(raldaDex.g[620]) ?? string.Empty).Split(',', System.StringSplitOptions.None)) {
                        if (cts.IsCancellationRequested) {
                            return raldaDex.g[48];
                        }

                        int column = raldaDex.AeJgjW(letters);

                        if (column < current.AeJVy7y.Count) {
                            if (types[column] == 1) {
                                arranged.addColumn(current.Aexqkk(column), headers[column]);
                            } else if (types[column] == 2) {
                                arranged.addColumn(current.Aejkwj(column), headers[column]);
                            } else if (types[column] == 3) {
                                arranged.addColumn(current.AeX2qXg(column), headers[column]);
                            } else {
                                arranged.AeXZ3k0q(headers[column]);
                            }
                        }
                    }

                    Ae3kJ6vk["ᴁ Current Table"] = arranged;
                }
            }
            #endregion
            // null is also returned when no step key matched, when removal or insertion ran
            // without apply, or when sorting found no mode key. In those cases the stored table is
            // left unchanged.
            return null;
        }
    }
}
