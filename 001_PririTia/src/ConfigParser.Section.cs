/*
 * Reshapes the table cached under Entries[CacheKey] according to which control variables are set,
 * then stores the reshaped table back under the same key. Exactly one of four modes runs, chosen
 * in a fixed order. The first applies cell edits and can keep only chosen columns, the second
 * reorders columns by header name, the third folds columns with numbered headers into extra rows,
 * and the fourth sorts a chosen set of columns by header text, number or date. Every mode builds a
 * new ColumnParser through AddColumnByKind, which picks the copy method from the column's kind
 * code (1 text, 2 number, 3 date).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace PririTia {
    internal partial class ConfigParser {
        /// <summary>
        /// Tests Messages[81], [84], [88] and [91] in that order against _variables, and runs only
        /// the first one found. The parameter p is never read. A non-null return is an error
        /// message. Null means the mode finished or that no mode applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildSection(string p) {
            // The cached table; the edit step below changes it in place.
            ColumnParser c = Entries[CacheKey];

            // Each edit splits at the position FindSubstringIndex reports for Messages[0]. The
            // text before that position is a column index and the text after it is the new cell
            // text.
            if (_variables.ContainsKey(AnalyticsPanel.Messages[81])) {
                if (_variables.ContainsKey(AnalyticsPanel.Messages[82])) {
                    List<string> edits = GetStringListVariable(AnalyticsPanel.Messages[82]);
                    foreach (string edit in edits) {
                        int separator = FindSubstringIndex(edit, AnalyticsPanel.Messages[0]);
                        // Skips edits with no separator, and edits whose separator sits on the
                        // last character and so leave no text after it.
                        if (separator <= -1 || separator >= GetTextLength(edit) - 1) {
                            continue;
                        }
                        string indexText = (string)SubstringRange(edit, 0, separator);
                        string text = (string)SubstringFrom(edit, separator + 1);
                        int index = GetCoreValue(indexText);
                        // The loop has no other exit, so it ends only when the RemoveColumnByName
                        // calls with Messages[61] raise GetColumnCount(c) above index. For
                        // example, 3 columns and index 5 need the count to grow by three.
                        while (index > GetColumnCount(c) - 1) {
                            RemoveColumnByName(c, AnalyticsPanel.Messages[61]);
                        }
                        // Writes straight into c, so edits stay in the cache even when the
                        // selection step below is skipped.
                        SetCellText(c, index, text);
                    }
                }
                // Without Messages[83], the edits are the only effect and the same table object
                // stays cached.
                if (!_variables.ContainsKey(AnalyticsPanel.Messages[83])) {
                    return null;
                }
                // Keeps only the comma-listed column indices, in listed order; "2,0,2" gives
                // columns 2, 0, 2. An index missing from c has no entry in names or kinds, and the
                // Dictionary indexer then throws KeyNotFoundException.
                ColumnParser selected = new ColumnParser();
                Dictionary<int, string> names = c.CopyColumnNames();
                Dictionary<int, int> kinds = c.CopyColumnKinds();
                string selection = GetVariableAsString(AnalyticsPanel.Messages[83]);
                string[] parts = (string[])SplitByChars(selection, new char[] { ',' });
                foreach (string part in parts) {
                    int index = GetCoreValue(part);
                    AddColumnByKind(selected, c, kinds[index], index, names[index]);
                }
                Entries[CacheKey] = selected;
            }
            else if (_variables.ContainsKey(AnalyticsPanel.Messages[84])) {
                // Output holds only columns whose header equals a wanted name, ordered by the
                // wanted list; unlisted columns are dropped. Every column with a matching header
                // is appended, so duplicate headers all appear in source order.
                ColumnParser ordered = new ColumnParser();
                Dictionary<int, string> names = c.CopyColumnNames();
                Dictionary<int, int> kinds = c.CopyColumnKinds();
                int columnCount = GetColumnCount(c);
                GetRowCount(c);
                List<string> wanted = GetStringListVariable(AnalyticsPanel.Messages[85]);
                // Presence of Messages[86] alone turns on the strict check, whatever its value.
                bool strict = HasVariable(AnalyticsPanel.Messages[86]);
                foreach (string name in wanted) {
                    bool found = false;
                    for (int i = 0; i < columnCount; i++) {
                        if (!AreStringsEqual(names[i], name)) {
                            continue;
                        }
                        found = true;
                        AddColumnByKind(ordered, c, kinds[i], i, name);
                    }
                    if (found) {
                        continue;
                    }
                    // The first missing name ends the method with Messages[87] followed by that
                    // name. The cache keeps the old table because the assignment below is never
                    // reached.
                    if (strict) {
                        return (string)ConcatStrings(AnalyticsPanel.Messages[87], name);
                    }
                    // Without the strict check, a missing name is passed to RemoveColumnByName on
                    // the new table and the loop carries on.
                    RemoveColumnByName(ordered, name);
                }
                Entries[CacheKey] = ordered;
            }
            else if (_variables.ContainsKey(AnalyticsPanel.Messages[88])) {
                // Splits headers into '/' levels, treats a trailing "-number" on a level as a
                // repeat of an earlier stem, and merges columns with equal stripped names into one
                // group column. Each distinct combination of numbers becomes a slot, so each
                // source row becomes slotCount output rows.
                Dictionary<int, string> names = c.CopyColumnNames();
                Dictionary<int, int> kinds = c.CopyColumnKinds();
                int columnCount = GetColumnCount(c);

                // levelCount is the largest count of '/' parts over all headers; a header without
                // Messages[32] counts as one level, so "A/B/C" and "D" give 3.
                int levelCount = 0;
                for (int col = 0; col < columnCount; col++) {
                    string name = names[col];
                    int levels = 1;
                    if (ContainsText(name, AnalyticsPanel.Messages[32])) {
                        levels = ((Array)SplitByChars(name, new char[] { '/' })).Length;
                    }
                    if (levels > levelCount) {
                        levelCount = levels;
                    }
                }

                // numbers[col, level] holds a level's suffix number or 0 when there is none.
                // maxNumbers holds each level's largest number. levelParts holds each level's
                // distinct unnumbered parts in first-seen order.
                int[,] numbers = new int[columnCount, levelCount];
                int[] maxNumbers = new int[levelCount];
                List<string>[] levelParts = new List<string>[levelCount];
                for (int level = 0; level < levelCount; level++) {
                    levelParts[level] = new List<string>();
                }

                for (int col = 0; col < columnCount; col++) {
                    string name = names[col];
                    string[] parts = ContainsText(name, AnalyticsPanel.Messages[32])
                        ? (string[])SplitByChars(name, new char[] { '/' })
                        : new string[] { name };
                    for (int level = 0; level < parts.Length; level++) {
                        string part = parts[level];
                        // A part counts as numbered only if it contains Messages[89], the text
                        // after its last '-' parses as an int, and its stem was already recorded
                        // at that level by an earlier column. So "Q", "Q-2", "Q-3" yield 2 and 3
                        // under stem Q, while "Q-2" placed before any "Q" stays a plain part of
                        // its own.
                        if (ContainsText(part, AnalyticsPanel.Messages[89])) {
                            int number = 0;
                            bool parsed = int.TryParse((string)SubstringFrom(part, FindLastIndexOfChar(part, '-') + 1), out number);
                            if (parsed) {
                                string stem = (string)SubstringRange(part, 0, FindLastIndexOfChar(part, '-'));
                                if (levelParts[level].Contains(stem)) {
                                    numbers[col, level] = number;
                                    if (number > maxNumbers[level]) {
                                        maxNumbers[level] = number;
                                    }
                                    continue;
                                }
                            }
                        }
                        // A parsed number of 0 also lands here as 0. Later steps treat 0 as "no
                        // suffix", so a "-0" part keeps its full text in the group name.
                        numbers[col, level] = 0;
                        if (!levelParts[level].Contains(part)) {
                            levelParts[level].Add(part);
                        }
                    }
                }

                // maxNumber starts at 1, so digits is at least 1. digits is the width every level
                // number is padded to; a largest number of 12 gives 2. Numbers longer than 5
                // digits get negative padding, which appends nothing.
                int maxNumber = 1;
                foreach (int value in maxNumbers) {
                    if (value > maxNumber) {
                        maxNumber = value;
                    }
                }
                int digits;
                if (maxNumber <= 9) {
                    digits = 1;
                }
                else if (maxNumber <= 99) {
                    digits = 2;
                }
                else if (maxNumber <= 999) {
                    digits = 3;
                }
                else if (maxNumber <= 9999) {
                    digits = 4;
                }
                else {
                    digits = 5;
                }

                // groups holds distinct group names in first-seen order, and groupKinds holds each
                // group's merged kind. groupOfColumn maps each column to its group index, and
                // sortKeys maps each sort key to the columns that share it.
                List<string> groups = new List<string>();
                List<int> groupKinds = new List<int>();
                int[] groupOfColumn = new int[columnCount];
                SortedList<string, List<int>> sortKeys = new SortedList<string, List<int>>();
                for (int col = 0; col < columnCount; col++) {
                    string name = names[col];
                    string[] parts = ContainsText(name, AnalyticsPanel.Messages[32])
                        ? (string[])SplitByChars(name, new char[] { '/' })
                        : new string[] { name };
                    StringBuilder groupName = new StringBuilder();
                    StringBuilder sortKey = new StringBuilder();
                    // Each level adds the part with its suffix stripped to the group name, and its
                    // number, left-padded with Messages[90] to digits width, to the key. Levels
                    // past a short header add digits copies of Messages[90], so all keys have
                    // equal length. With digits 2, "A/B-7" gives group "A/B" and the key
                    // Messages[90]+"0"+Messages[90]+"7".
                    for (int level = 0; level < levelCount; level++) {
                        if (parts.Length <= level) {
                            for (int i = 0; i < digits; i++) {
                                AppendText(sortKey, AnalyticsPanel.Messages[90]);
                            }
                            continue;
                        }
                        string part = parts[level];
                        if (numbers[col, level] != 0) {
                            part = (string)SubstringRange(part, 0, FindLastIndexOfChar(part, '-'));
                        }
                        if (GetBuilderLength(groupName) > 0) {
                            AppendChar(groupName, '/');
                        }
                        AppendText(groupName, part);
                        char[] numberChars = (char[])ConvertToCharArray(numbers[col, level].ToString());
                        int padding = digits - numberChars.Length;
                        for (int i = 0; i < padding; i++) {
                            AppendText(sortKey, AnalyticsPanel.Messages[90]);
                        }
                        AppendChars(sortKey, numberChars);
                    }

                    // A new group takes the column's kind, and a later column of the same kind
                    // changes nothing. A group of kind 0 adopts the column's kind; any other
                    // mismatch with a positive column kind turns the group into 1, so number and
                    // date columns merge as text. A kind-0 column leaves the group's kind alone.
                    if (!groups.Contains(groupName.ToString())) {
                        groups.Add(groupName.ToString());
                        groupOfColumn[col] = GetListCount(groups) - 1;
                        groupKinds.Add(kinds[col]);
                    }
                    else {
                        for (int g = 0; g < GetListCount(groups); g++) {
                            if (!AreStringsEqual(groups[g], groupName.ToString())) {
                                continue;
                            }
                            groupOfColumn[col] = g;
                            if (kinds[col] == groupKinds[g]) {
                                continue;
                            }
                            if (groupKinds[g] == 0) {
                                groupKinds[g] = kinds[col];
                            }
                            else if (kinds[col] > 0) {
                                groupKinds[g] = 1;
                            }
                        }
                    }

                    // Columns with equal keys share a slot. SortedList keeps keys ascending under
                    // the default string comparer, and that order fixes slot numbers.
                    if (sortKeys.ContainsKey(sortKey.ToString())) {
                        sortKeys[sortKey.ToString()].Add(col);
                    }
                    else {
                        sortKeys.Add(sortKey.ToString(), new List<int> { col });
                    }
                }

                // Slots are numbered from 0 in key order. firstSlotGroups collects groups met in
                // slot 0 and drops one entry each time a later slot shows the same group, so it
                // ends holding groups seen only in the first slot. Their values get copied onto
                // every slot row below.
                Dictionary<int, int> slotOfColumn = new Dictionary<int, int>();
                List<int> firstSlotGroups = new List<int>();
                int slot = 0;
                foreach (string key in sortKeys.Keys) {
                    foreach (int col in sortKeys[key]) {
                        slotOfColumn[col] = slot;
                        if (slot == 0) {
                            firstSlotGroups.Add(groupOfColumn[col]);
                        }
                        else if (firstSlotGroups.Contains(groupOfColumn[col])) {
                            firstSlotGroups.Remove(groupOfColumn[col]);
                        }
                    }
                    slot++;
                }

                // Each group becomes one column of rowCount * slotCount cells, and source row r,
                // slot s lands at r * slotCount + s. With 2 rows and 3 slots there are 6 cells,
                // and row 1, slot 2 is cell 5. Groups whose kind is not 1 to 3 go to
                // RemoveColumnByName instead.
                ColumnParser result = new ColumnParser();
                int rowCount = GetRowCount(c);
                int slotCount = GetStringKeyedListCount(sortKeys);
                int size = rowCount * slotCount;
                for (int g = 0; g < GetListCount(groups); g++) {
                    int kind = groupKinds[g];
                    if (kind == 1) {
                        AddStringColumn(result, new string[size], groups[g]);
                    }
                    else if (kind == 2) {
                        AddDoubleColumn(result, new double?[size], groups[g]);
                    }
                    else if (kind == 3) {
                        AddDateColumn(result, new DateTime?[size], groups[g]);
                    }
                    else {
                        RemoveColumnByName(result, groups[g]);
                    }
                }

                // A column whose kind differs from its group's is rewritten in c through the
                // setter for the group's kind. The copy below reads c.TextColumns, NumberColumns
                // or DateColumns by the group kind, not the column's own kind.
                for (int col = 0; col < columnCount; col++) {
                    int kind = groupKinds[groupOfColumn[col]];
                    if (kind == kinds[col]) {
                        continue;
                    }
                    if (kind == 1) {
                        SetRowStrings(c, col, GetRowValues(c, col));
                    }
                    else if (kind == 2) {
                        SetRowDoubles(c, col, GetRowCells(c, col));
                    }
                    else if (kind == 3) {
                        SetRowDates(c, col, GetRowAt(c, col));
                    }
                }

                // For each source row, copies every non-empty cell into its group column at its
                // slot and records which slots got a value. Null text and empty nullables are
                // skipped, so an unfilled slot stays null.
                for (int row = 0; row < rowCount; row++) {
                    List<int> usedSlots = new List<int>();
                    for (int col = 0; col < on(columnCount); col++) {
                        int groupIndex = groupOfColumn[col];
                        int kind = groupKinds[groupIndex];
                        int target = slotOfColumn[col];
                        if (kind == 1) {
                            string[] sourceValues = c.TextColumns[col];
                            if (sourceValues[row] == null) {
                                continue;
                            }
                            string[] targetValues = result.TextColumns[groupIndex];
                            if (!usedSlots.Contains(target)) {
                                usedSlots.Add(target);
                            }
                            targetValues[row * slotCount + target] = sourceValues[row];
                        }
                        else if (kind == 2) {
                            double?[] sourceValues = c.NumberColumns[col];
                            if (!sourceValues[row].HasValue) {
                                continue;
                            }
                            double?[] targetValues = result.NumberColumns[groupIndex];
                            if (!usedSlots.Contains(target)) {
                                usedSlots.Add(target);
                            }
                            targetValues[row * slotCount + target] = sourceValues[row];
                        }
                        else if (kind == 3) {
                            DateTime?[] sourceValues = c.DateColumns[col];
                            if (!sourceValues[row].HasValue) {
                                continue;
                            }
                            DateTime?[] targetValues = result.DateColumns[groupIndex];
                            if (!usedSlots.Contains(target)) {
                                usedSlots.Add(target);
                            }
                            targetValues[row * slotCount + target] = sourceValues[row];
                        }
                    }

                    // A row that fills at most one slot needs no repeated values.
                    if (GetIntListCount(usedSlots) <= 1) {
                        continue;
                    }

                    // For each first-slot-only group, the lowest-index column in that group
                    // supplies the row's value, copied into every slot the row used so each
                    // expanded row carries it.
                    foreach (int groupIndex in firstSlotGroups) {
                        int sourceColumn = 0;
                        for (int i = 0; i < groupOfColumn.Length; i++) {
                            if (groupOfColumn[i] == groupIndex) {
                                sourceColumn = i;
                                break;
                            }
                        }
                        int kind = groupKinds[groupIndex];
                        if (kind == 1) {
                            string[] sourceValues = c.TextColumns[sourceColumn];
                            string[] targetValues = result.TextColumns[groupIndex];
                            foreach (int used in usedSlots) {
                                targetValues[row * slotCount + used] = sourceValues[row];
                            }
                        }
                        else if (kind == 2) {
                            double?[] sourceValues = c.NumberColumns[sourceColumn];
                            double?[] targetValues = result.NumberColumns[groupIndex];
                            foreach (int used in usedSlots) {
                                targetValues[row * slotCount + used] = sourceValues[row];
                            }
                        }
                        else if (kind == 3) {
                            DateTime?[] sourceValues = c.DateColumns[sourceColumn];
                            DateTime?[] targetValues = result.DateColumns[groupIndex];
                            foreach (int used in usedSlots) {
                                targetValues[row * slotCount + used] = sourceValues[row];
                            }
                        }
                    }
                }

                // Caches result after passing it through ReadSheetData with true and false.
                Entries[CacheKey] = (ColumnParser)ReadSheetData(result, true, false);
            }
            else if (_variables.ContainsKey(AnalyticsPanel.Messages[91])) {
                // Entries equal to Messages[93] act as a marker, not an index. Indices at or above
                // columnTotal are dropped.
                int columnTotal = GetColumnCount(c);
                Dictionary<int, string> headers = c.CopyColumnNames();
                Dictionary<int, int> types = c.CopyColumnKinds();
                List<int> sortColumns = new List<int>();
                List<string> requested = GetStringListVariable(AnalyticsPanel.Messages[92]);
                foreach (string item in requested) {
                    if (!AreStringsDifferent(item, AnalyticsPanel.Messages[93])) {
                        continue;
                    }
                    int index = GetCoreValue(item);
                    if (index >= columnTotal) {
                        continue;
                    }
                    sortColumns.Add(index);
                }
                // With the marker, the indices are sorted and every column after the largest one
                // is appended. ["1", marker] with 5 columns gives 1, 2, 3, 4, and the marker alone
                // gives every column because last is -1.
                if (requested.Contains(AnalyticsPanel.Messages[93])) {
                    SortIntList(sortColumns);
                    int last = GetIntListCount(sortColumns) > 0 ? sortColumns[GetIntListCount(sortColumns) - 1] : -1;
                    if (last + 1 < columnTotal) {
                        for (int i = last + 1; i < columnTotal; i++) {
                            sortColumns.Add(i);
                        }
                    }
                }

                // The sort key is the header text, number or date, chosen by the first of
                // Messages[94], [95] and [96] present; with none, the cache is unchanged. Columns
                // with equal keys stay together in sortColumns order.
                if (_variables.ContainsKey(AnalyticsPanel.Messages[94])) {
                    SortedList<string, List<int>> byText = new SortedList<string, List<int>>();
                    foreach (int col in sortColumns) {
                        if (byText.ContainsKey(headers[col])) {
                            byText[headers[col]].Add(col);
                        }
                        else {
                            byText.Add(headers[col], new List<int> { col });
                        }
                    }
                    Entries[CacheKey] = ReorderColumns(c, byText, sortColumns, columnTotal, headers, types);
                }
                else if (_variables.ContainsKey(AnalyticsPanel.Messages[95])) {
                    SortedList<double, List<int>> byNumber = new SortedList<double, List<int>>();
                    foreach (int col in sortColumns) {
                        string header = headers[col];
                        double number = double.MinValue;
                        // An unparsable header takes MinValue, below every number. Parsing
                        // follows the current culture.
                        if (!double.TryParse(header, out number)) {
                            number = double.MinValue;
                        }
                        if (byNumber.ContainsKey(number)) {
                            byNumber[number].Add(col);
                        }
                        else {
                            byNumber.Add(number, new List<int> { col });
                        }
                    }
                    Entries[CacheKey] = ReorderColumns(c, byNumber, sortColumns, columnTotal, headers, types);
                }
                else if (_variables.ContainsKey(AnalyticsPanel.Messages[96])) {
                    // A failed DateTime.TryParse leaves date at DateTime.MinValue, so unparsable
                    // headers share one key and sort first. Parsing follows the current culture.
                    SortedList<DateTime, List<int>> byDate = new SortedList<DateTime, List<int>>();
                    foreach (int col in sortColumns) {
                        string header = headers[col];
                        DateTime date = DateTime.MinValue;
                        DateTime.TryParse(header, out date);
                        if (byDate.ContainsKey(date)) {
                            byDate[date].Add(col);
                        }
                        else {
                            byDate.Add(date, new List<int> { col });
                        }
                    }
                    Entries[CacheKey] = ReorderColumns(c, byDate, sortColumns, columnTotal, headers, types);
                }
            }
            // Reached after every mode except the strict failure, and when no mode matched.
            return null;
        }

        /// <summary>
        /// Fills every position from 0 to columnTotal - 1. A position outside sortColumns keeps its
        /// own column, and one inside takes the next column from groups in ascending key order, so
        /// sorted columns swap among the positions they held. With 4 columns, sortColumns [1, 3],
        /// col1 "b" and col3 "a", the output order is 0, 3, 2, 1.
        /// </summary>
        private ColumnParser ReorderColumns<TKey>(ColumnParser source, SortedList<TKey, List<int>> groups, List<int> sortColumns, int columnTotal, Dictionary<int, string> headers, Dictionary<int, int> types) {
            ColumnParser sorted = new ColumnParser();
            IEnumerator groupEnumerator = groups.GetEnumerator();
            // Starts with an empty enumerator, so with no groups both advances fail and each
            // position keeps its own column.
            IEnumerator columnEnumerator = new List<int>().GetEnumerator();
            if (AdvanceEnumerator(groupEnumerator)) {
                columnEnumerator = ((KeyValuePair<TKey, List<int>>)GetEnumeratorCurrent(groupEnumerator)).Value.GetEnumerator();
            }
            for (int col = 0; col < columnTotal; col++) {
                int index = col;
                if (sortColumns.Contains(col)) {
                    // When the current key's columns run out, moves to the next key's list; if
                    // that yields nothing too, index stays col.
                    if (AdvanceEnumerator(columnEnumerator)) {
                        index = (int)GetEnumeratorCurrent(columnEnumerator);
                    }
                    else if (AdvanceEnumerator(groupEnumerator)) {
                        columnEnumerator = ((KeyValuePair<TKey, List<int>>)GetEnumeratorCurrent(groupEnumerator)).Value.GetEnumerator();
                        if (AdvanceEnumerator(columnEnumerator)) {
                            index = (int)GetEnumeratorCurrent(columnEnumerator);
                        }
                    }
                }
                AddColumnByKind(sorted, source, types[index], index, headers[index]);
            }
            return sorted;
        }

        /// <summary>
        /// Kind 1, 2 or 3 picks the text, number or date array of the source column at index and
        /// adds it to target under name. Any other kind goes to RemoveColumnByName on target, and
        /// nothing is read from source.
        /// </summary>
        private void AddColumnByKind(ColumnParser target, ColumnParser source, int kind, int index, string name) {
            if (kind == 1) {
                AddStringColumn(target, GetRow(source, index), name);
            }
            else if (kind == 2) {
                AddDoubleColumn(target, GetColumnValues(source, index), name);
            }
            else if (kind == 3) {
                AddDateColumn(target, GetValueAt(source, index), name);
            }
            else {
                RemoveColumnByName(target, name);
            }
        }
    }
}
