/*
 * Rewrites the table stored in AeKXw1b under "ᴁ Current Table" according to which option keys
 * AejGqZ holds. It builds a fresh aeTable and stores it back under the same key. One mode copies
 * columns in a listed label order, and one copies columns picked by comma-separated references.
 * Another reorders a range of columns by their labels as text, numbers or dates. The last merges
 * columns whose labels differ only by "-N" suffixes into shared columns, giving several output
 * rows per source row. Option values are read through Ae3qBQX, AeQ8wQW and AeQq8v2x, and the
 * method returns null on every path, so its effect is seen only through the replaced table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace PririTia
{
    public partial class AeKy5gY
    {
        #region Sorting Points

        /// <summary>
        /// The mode keys are tested in a fixed order, g[636], g[639], g[641] and then g[646], and
        /// only the first one present runs. When none is present, the table is left as it is, apart
        /// from being created when absent.
        /// </summary>
        private string Ae1kVzb(string p)
        {
            // Reshapes the current table by reordering, selecting, sorting or levelling its columns.

            if (!this.AeKXw1b.ContainsKey("ᴁ Current Table"))
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));

            // Because the entry was created above when absent, every branch can read and overwrite
            // it without first checking the key.
            aeTable aeTable = this.AeKXw1b["ᴁ Current Table"];
            // The label order mode: the output holds only the columns named in the order list, in
            // list order.
            if (this.AejGqZ.ContainsKey(aeCore.g[636]))
            {
                // Simple Order
                aeTable result = new(this);
                // Every branch indexes labels and types with 0 to Count-1, so the keys of Ae3j9bbx
                // and AexK6zk are expected to run contiguously from 0. A gap would make the
                // indexer throw KeyNotFoundException.
                SortedDictionary<int, string> labels = aeTable.Ae3j9bbx;
                SortedDictionary<int, int> types = aeTable.AexK6zk;

                int columnCount = aeTable.Ae3j9bbx.Count;
                // The order list comes from Ae3qBQX(g[637]). An empty list gives a table with no
                // columns, and that table still replaces the current one below.
                List<string> order = this.Ae3qBQX(aeCore.g[637]);
                // Each listed label appends every column that carries it, so a label held by two
                // columns yields two output columns. Columns whose label is not listed are
                // dropped.
                foreach (string label in order)
                {
                    bool found = false;
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (labels[i] == label)
                        {
                            found = true;
                            // The code chooses the accessor: 3 reads through Aex9jk7j, 2 through
                            // Ae6jvbz and 1 through Aex4jKy. As the level branch shows, 1, 2 and 3
                            // are string, double? and DateTime? columns. Any other code passes
                            // only the label to AeXQK6k.
                            if (types[i] == 3)
                                result.addColumn(aeTable.Aex9jk7j(i), label);
                            else if (types[i] == 2)
                                result.addColumn(aeTable.Ae6jvbz(i), label);
                            else if (types[i] == 1)
                                result.addColumn(aeTable.Aex4jKy(i), label);
                            else
                                result.AeXQK6k(label);
                        }
                    }
                    // A listed label that matches no column still gets a column built from the
                    // label alone, so the result has at least one column per list entry.
                    if (!found)
                    {
                        result.AeXQK6k(label);
                    }
                }
                AeKXw1b["ᴁ Current Table"] = result;
            }
            else if (this.AejGqZ.ContainsKey(aeCore.g[639]))
            {
                // Column Selection
                if (this.AejGqZ.ContainsKey(aeCore.g[640]))
                {
                    // SELECT is used
                    aeTable result = new(this);
                    SortedDictionary<int, string> labels = aeTable.Ae3j9bbx;
                    SortedDictionary<int, int> types = aeTable.AexK6zk;
                    // Without a g[640] value this mode does nothing. When the value is null or
                    // empty, no column is added, yet the empty result still replaces the current
                    // table.
                    string selection = this.AeQ8wQW(aeCore.g[640]);
                    if (!string.IsNullOrEmpty(selection))
                    {
                        // Splits based on commas
                        string[] parts = selection.Split(',');
                        foreach (string part in parts)
                        {
                            // Each comma-separated part becomes a column index through
                            // aeCore.AeXzj0y. Indices not below the column count are skipped. A
                            // repeated part copies its column again under the same label.
                            int index = aeCore.AeXzj0y(part);
                            if (index < aeTable.Ae3j9bbx.Count)
                            {
                                if (types[index] == 1)
                                    result.addColumn(aeTable.Aex4jKy(index), labels[index]);
                                else if (types[index] == 2)
                                    result.addColumn(aeTable.Ae6jvbz(index), labels[index]);
                                else if (types[index] == 3)
                                    result.addColumn(aeTable.Aex9jk7j(index), labels[index]);
                                else
                                    result.AeXQK6k(labels[index]);
                            }
                        }
                    }
                    AeKXw1b["ᴁ Current Table"] = result;
                }
            }
            else if (this.AejGqZ.ContainsKey(aeCore.g[641]))
            {
                // Sorting a range of columns by their labels
                int columnCount = aeTable.Ae3j9bbx.Count;
                SortedDictionary<int, string> labels = aeTable.Ae3j9bbx;
                SortedDictionary<int, int> types = aeTable.AexK6zk;

                List<int> indices = new();
                // Items come from Ae3qBQX(g[585]). The literal item "ZZZ" is not converted; it
                // acts as an open-end marker, handled below.
                List<string> range = this.Ae3qBQX(aeCore.g[585]);

                // Finding the ranges of column label strings to sort by
                foreach (string item in range)
                {
                    if (item != "ZZZ")
                    {
                        int index = aeCore.AeXzj0y(item);
                        // Indices at or past the column count are ignored. The rest keep the order
                        // of the range list, and that order later sets the order of columns within
                        // a group of equal labels.
                        if (index < columnCount)
                        {
                            indices.Add(index);
                        }
                    }
                }

                // Determining whether or not there is a 'ZZZ'
                if (range.Contains("ZZZ") && indices.Count > 0)
                {
                    // With "ZZZ" present, the smallest resolved index becomes a start point, and
                    // the set widens to every column from there to the end. For example, resolved
                    // indices 4 and 2 in an 8-column table give 2, 3, 4, 5, 6 and 7. "ZZZ" alone,
                    // with nothing else resolved, selects no column.
                    indices.Sort();
                    int first = indices[0];
                    if (first < columnCount)
                    {
                        indices.Clear();
                        for (int i = first; i < columnCount; i++)
                        {
                            indices.Add(i);
                        }
                    }
                }

                // Sorting by text
                if (this.AejGqZ.ContainsKey(aeCore.g[642]))
                {
                    bool descending = AeQq8v2x(aeCore.g[643]);
                    // Columns are grouped by exact label using ordinal string equality, so "A" and
                    // "a" form separate groups. Within a group, columns keep their order from
                    // indices, and keys lists each distinct label once.
                    Dictionary<string, List<int>> groups = new();
                    List<string> keys = new();
                    foreach (int index in indices)
                    {
                        if (groups.TryGetValue(labels[index], out List<int> list))
                        {
                            list.Add(index);
                            groups[labels[index]] = list;
                        }
                        else
                        {
                            keys.Add(labels[index]);
                            // Initialize key with value not duplicated.
                            groups.Add(labels[index], new List<int>() { index });
                        }
                    }
                    // List<string>.Sort uses the default comparer, which follows the current
                    // culture, so "10" sorts before "9". Reverse turns the ascending key order
                    // around, but the column order inside each group stays as it was.
                    keys.Sort();
                    if (descending)
                        keys.Reverse();

                    // Creating the Output Table
                    aeTable result = new(this);
                    // The two enumerators walk the sorted groups in step: keyEnumerator over the
                    // keys and indexEnumerator over the current group's column indices. Starting
                    // indexEnumerator on an empty list keeps it usable when there are no keys.
                    IEnumerator keyEnumerator = keys.GetEnumerator();
                    IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    if (keyEnumerator.MoveNext())
                    {
                        string key = (string)keyEnumerator.Current;
                        indexEnumerator = groups[key].GetEnumerator();
                    }

                    // Columns outside the range are copied in place. Each position inside the
                    // range, taken in ascending order, receives the next column from the sorted
                    // groups. For example, labels 0:"b", 1:"x", 2:"a" with indices 0 and 2 give
                    // keys a then b. Position 0 gets column 2, position 1 keeps "x" and position 2
                    // gets column 0.
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (!indices.Contains(i))
                        {
                            if (types[i] == 1)
                                result.addColumn(aeTable.Aex4jKy(i), labels[i]);
                            else if (types[i] == 2)
                                result.addColumn(aeTable.Ae6jvbz(i), labels[i]);
                            else if (types[i] == 3)
                                result.addColumn(aeTable.Aex9jk7j(i), labels[i]);
                            else
                                result.AeXQK6k(labels[i]);
                        }
                        else
                        {
                            int source = i;
                            // When the current group is used up, the next key's group is started;
                            // each group was created with one index, so its first MoveNext
                            // succeeds. If the keys are used up too, source stays i and the column
                            // at this position is copied unchanged.
                            if (indexEnumerator.MoveNext())
                                source = (int)indexEnumerator.Current;
                            else
                            {
                                if (keyEnumerator.MoveNext())
                                {
                                    // Move to next sorted key.
                                    string key = (string)keyEnumerator.Current;
                                    // Getting the enumerator of the element.
                                    indexEnumerator = groups[key].GetEnumerator();
                                    if (indexEnumerator.MoveNext())
                                        source = (int)indexEnumerator.Current;
                                }
                            }

                            // The copied column keeps its own label and type code, so labels move
                            // together with their data.
                            if (types[source] == 1)
                                result.addColumn(aeTable.Aex4jKy(source), labels[source]);
                            else if (types[source] == 2)
                                result.addColumn(aeTable.Ae6jvbz(source), labels[source]);
                            else if (types[source] == 3)
                                result.addColumn(aeTable.Aex9jk7j(source), labels[source]);
                            else
                                result.AeXQK6k(labels[source]);
                        }
                    }
                    AeKXw1b["ᴁ Current Table"] = result;
                }
                else if (this.AejGqZ.ContainsKey(aeCore.g[644]))
                {
                    // Numeric Sorting
                    bool descending = AeQq8v2x(aeCore.g[643]);
                    // The numeric sub-mode follows the text sub-mode step for step, but with keys
                    // parsed as double.
                    Dictionary<double, List<int>> groups = new();
                    List<double> keys = new();

                    // Grouping the columns by their numeric labels
                    foreach (int index in indices)
                    {
                        string text = labels[index];
                        double value = double.MinValue;
                        // Unparsable labels keep MinValue and group before every number. Parsing
                        // follows the current culture.
                        if (!double.TryParse(text, out value))
                        {
                            value = double.MinValue;
                        }

                        // Keys compare by double equality, so labels such as "1" and "1.0" fall
                        // into one group and keep their column order there.
                        if (groups.TryGetValue(value, out List<int> list))
                        {
                            list.Add(index);
                            groups[value] = list;
                        }
                        else
                        {
                            keys.Add(value);
                            // Initialize key with value not duplicated.
                            groups.Add(value, new List<int>() { index });
                        }
                    }
                    // List<double>.Sort orders by value, so "9" now comes before "10". The
                    // MinValue group of unparsable labels comes first, or last after Reverse.
                    keys.Sort();
                    if (descending)
                        keys.Reverse();

                    // Creating the Output Table
                    aeTable result = new(this);
                    IEnumerator keyEnumerator = keys.GetEnumerator();
                    IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    if (keyEnumerator.MoveNext())
                    {
                        double key = (double)keyEnumerator.Current;
                        indexEnumerator = groups[key].GetEnumerator();
                    }

                    // This uses the same placement rule as the text sub-mode: out-of-range columns
                    // stay put, and range positions are filled from the sorted groups in turn.
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (!indices.Contains(i))
                        {
                            if (types[i] == 1)
                                result.addColumn(aeTable.Aex4jKy(i), labels[i]);
                            else if (types[i] == 2)
                                result.addColumn(aeTable.Ae6jvbz(i), labels[i]);
                            else if (types[i] == 3)
                                result.addColumn(aeTable.Aex9jk7j(i), labels[i]);
                            else
                                result.AeXQK6k(labels[i]);
                        }
                        else
                        {
                            int source = i;
                            if (indexEnumerator.MoveNext())
                                source = (int)indexEnumerator.Current;
                            else
                            {
                                if (keyEnumerator.MoveNext())
                                {
                                    // Move to next sorted key.
                                    double key = (double)keyEnumerator.Current;
                                    // Getting the enumerator of the element.
                                    indexEnumerator = groups[key].GetEnumerator();
                                    if (indexEnumerator.MoveNext())
                                        source = (int)indexEnumerator.Current;
                                }
                            }

                            if (types[source] == 1)
                                result.addColumn(aeTable.Aex4jKy(source), labels[source]);
                            else if (types[source] == 2)
                                result.addColumn(aeTable.Ae6jvbz(source), labels[source]);
                            else if (types[source] == 3)
                                result.addColumn(aeTable.Aex9jk7j(source), labels[source]);
                            else
                                result.AeXQK6k(labels[source]);
                        }
                    }
                    AeKXw1b["ᴁ Current Table"] = result;
                }
                else if (this.AejGqZ.ContainsKey(aeCore.g[645]))
                {
                    // Sorting By Date Time

                    bool descending = AeQq8v2x(aeCore.g[643]);

                    // The date sub-mode repeats the same grouping and placement, with keys parsed
                    // as DateTime.
                    Dictionary<DateTime, List<int>> groups = new();
                    List<DateTime> keys = new();
                    foreach (int index in indices)
                    {
                        string text = labels[index];
                        DateTime value = DateTime.MinValue;
                        // TryParse follows the current culture and leaves value at
                        // DateTime.MinValue on failure. Unparsable labels therefore form one group
                        // that sorts first, or last when descending, and the failure case needs no
                        // branch.
                        DateTime.TryParse(text, out value);

                        if (groups.TryGetValue(value, out List<int> list))
                        {
                            list.Add(index);
                            groups[value] = list;
                        }
                        else
                        {
                            keys.Add(value);
                            // Initialize key with value not duplicated.
                            groups.Add(value, new List<int>() { index });
                        }
                    }
                    // DateTime comparison uses ticks alone, so two labels giving the same instant
                    // with different Kind land in one group.
                    keys.Sort();
                    if (descending)
                        keys.Reverse();


                    // Creating the Output Table
                    aeTable result = new(this);
                    IEnumerator keyEnumerator = keys.GetEnumerator();
                    IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    if (keyEnumerator.MoveNext())
                    {
                        DateTime key = (DateTime)keyEnumerator.Current;
                        indexEnumerator = groups[key].GetEnumerator();
                    }

                    for (int i = 0; i < columnCount; i++)
                    {
                        if (!indices.Contains(i))
                        {
                            if (types[i] == 1)
                                result.addColumn(aeTable.Aex4jKy(i), labels[i]);
                            else if (types[i] == 2)
                                result.addColumn(aeTable.Ae6jvbz(i), labels[i]);
                            else if (types[i] == 3)
                                result.addColumn(aeTable.Aex9jk7j(i), labels[i]);
                            else
                                result.AeXQK6k(labels[i]);
                        }
                        else
                        {
                            int source = i;
                            if (indexEnumerator.MoveNext())
                                source = (int)indexEnumerator.Current;
                            else
                            {
                                if (keyEnumerator.MoveNext())
                                {
                                    // Move to next sorted key.
                                    DateTime key = (DateTime)keyEnumerator.Current;
                                    // Getting the enumerator of the element.
                                    indexEnumerator = groups[key].GetEnumerator();
                                    if (indexEnumerator.MoveNext())
                                        source = (int)indexEnumerator.Current;
                                }
                            }

                            if (types[source] == 1)
                                result.addColumn(aeTable.Aex4jKy(source), labels[source]);
                            else if (types[source] == 2)
                                result.addColumn(aeTable.Ae6jvbz(source), labels[source]);
                            else if (types[source] == 3)
                                result.addColumn(aeTable.Aex9jk7j(source), labels[source]);
                            else
                                result.AeXQK6k(labels[source]);
                        }
                    }
                    AeKXw1b["ᴁ Current Table"] = result;
                }
            }
            else if (this.AejGqZ.ContainsKey(aeCore.g[646]))
            {
                // Using Level Sorting
                SortedDictionary<int, string> labels = aeTable.Ae3j9bbx;
                // The level mode treats each label as '/'-separated levels. At each level, a
                // trailing "-N" turns columns into numbered variants of one shared header, and the
                // table is spread into one output row per distinct combination of numbers.
                SortedDictionary<int, int> types = aeTable.AexK6zk;
                int columnCount = aeTable.Ae3j9bbx.Count;
                // depth is the largest number of levels over all labels. A label without '/'
                // counts as one level, and a table with no columns leaves depth at 0.
                int depth = 0;
                for (int i = 0; i < columnCount; i++)
                {
                    // Null labels count as empty strings here and in both later label passes.
                    string label = labels[i] ?? string.Empty;
                    int levels = 1;
                    if (label.Contains('/'))
                    {
                        // Split keeps empty pieces, so "a//b" gives three levels and "a/" gives
                        // two.
                        levels = label.Split('/').Length;
                    }
                    if (levels > depth)
                        depth = levels;
                }

                // numbers[col, level] holds the suffix recognised at that level, with 0 meaning
                // none. maxNumbers keeps the largest per level, and baseNames lists the parts that
                // later parts at the same level may be numbered against.
                int[,] numbers = new int[columnCount, depth];
                int[] maxNumbers = new int[depth];
                List<string>[] baseNames = new List<string>[depth];
                for (int level = 0; level < depth; level++)
                {
                    baseNames[level] = new List<string>();
                }


                // Splitting each label into levels and reading their numeric suffixes
                for (int col = 0; col < columnCount; col++)
                {
                    string label = labels[col] ?? string.Empty;
                    string[] parts;
                    if (label.Contains('/'))
                        parts = label.Split('/');
                    else
                        parts = [label];
                    for (int level = 0; level < parts.Length; level++)
                    {
                        string part = parts[level];
                        if (part.Contains(char.ToString('-')))
                        {
                            // has number field
                            // Format is AAA-DDDD, where AAA is a string,
                            // and DDDD is a number.
                            string suffix = part[(part.LastIndexOf('-') + 1)..];
                            // A suffix that int.TryParse rejects, as in "Temp-a", leaves the part
                            // to be treated like a plain name.
                            int number = 0;
                            if (int.TryParse(suffix, out number))
                            {
                                // parse success
                                string prefix = part[..part.LastIndexOf('-')];
                                // A suffix counts only when the text before the last '-' is
                                // already in baseNames for this level, that is, when an earlier
                                // column had exactly that part unsuffixed. Columns "Temp",
                                // "Temp-1", "Temp-2" in that order give 0, 1 and 2. With only
                                // "Temp-1" and "Temp-2", or with "Temp" after them, the suffixed
                                // parts are stored whole as base names and keep 0.
                                if (baseNames[level].Contains(prefix))
                                {
                                    // A suffix of 0, as in "Temp-0", stores 0 and is later treated
                                    // as no suffix, so that part keeps its full text in the
                                    // header.
                                    numbers[col, level] = number;
                                    if (number > maxNumbers[level])
                                        maxNumbers[level] = number;
                                }
                                else
                                {
                                    // An unrecognised part is added whole, so a later part is
                                    // numbered against it only if its prefix equals this whole
                                    // text.
                                    numbers[col, level] = 0;
                                    if (!baseNames[level].Contains(part))
                                        baseNames[level].Add(part);
                                }
                            }
                            else
                            {
                                // parse failed
                                numbers[col, level] = 0;
                                if (!baseNames[level].Contains(part))
                                    baseNames[level].Add(part);
                            }
                        }
                        else
                        {
                            // no number field
                            numbers[col, level] = 0;
                            if (!baseNames[level].Contains(part))
                                baseNames[level].Add(part);
                        }
                    }
                }

                // Determining the order of magnitude
                int maxNumber = 1;
                // maxNumber starts at 1 and only grows, so the width below is at least 1 even when
                // no suffix was recognised.
                foreach (int n in maxNumbers)
                {
                    if (maxNumber < n)
                        maxNumber = n;
                }
                // width is the digit count of the largest suffix, and any maximum above 9999 gives
                // 5; for example, a largest suffix of 250 gives 3. The starting value 6 is always
                // replaced by the chain below.
                int width = 6;
                if (maxNumber > 9999)
                {
                    width = 5;
                }
                else if (maxNumber > 999)
                {
                    width = 4;
                }
                else if (maxNumber > 99)
                {
                    width = 3;
                }
                else if (maxNumber > 9)
                {
                    width = 2;
                }
                else
                {
                    width = 1;
                }

                // Filling in the header list and index assignments
                List<string> headers = new();
                // Determining the type of each merged header
                List<int> headerTypes = new();
                // Stores the merged header index of each column.
                int[] headerIndex = new int[columnCount];
                // The SortedList keeps sort-key strings in default comparer order. Each key
                // collects, in column order, the columns that carry the same numbers at every
                // level; these become the slots below.
                SortedList<string, List<int>> sortKeys = new();
                for (int col = 0; col < columnCount; col++)
                {
                    string label = labels[col] ?? string.Empty;
                    string[] parts;
                    if (label.Contains('/'))
                        parts = label.Split('/');
                    else
                        parts = [label];
                    // header rebuilds the label with each numbered part cut back to its prefix, so
                    // "Temp-1" and "Temp-2" both become "Temp" and match a plain "Temp" column.
                    // sortKey concatenates one fixed-width field per level.
                    StringBuilder header = new();
                    StringBuilder sortKey = new();
                    // Filling in each substring according to its number of digits
                    for (int level = 0; level < depth; level++)
                    {
                        if (parts.Length > level)
                        {
                            if (numbers[col, level] == 0)
                            {
                                if (header.Length > 0)
                                    header.Append('/');
                                header.Append(parts[level]);
                            }
                            else
                            {
                                string part = parts[level];
                                part = part[..part.LastIndexOf('-')];
                                if (header.Length > 0)
                                    header.Append('/');
                                header.Append(part);
                            }
                            // A present level contributes its number left-padded with
                            // aeCore.g[647] up to width digits. With width 3, the number 7 becomes
                            // two padding strings followed by "7", and 0 becomes two padding
                            // strings followed by "0".
                            char[] digits = numbers[col, level].ToString().ToCharArray();
                            int padding = width - digits.Length;
                            // This ensures that the numbers are truly the same length.
                            if (padding > 0)
                            {
                                for (int k = 0; k < padding; k++)
                                {
                                    sortKey.Append(aeCore.g[647]);
                                }
                            }
                            sortKey.Append(digits);
                        }
                        else
                        {
                            // A level the label does not reach contributes width padding strings
                            // and no digit, so its field differs from a present level numbered 0.
                            for (int k = 0; k < width; k++)
                            {
                                sortKey.Append(aeCore.g[647]);
                            }
                        }
                    }
                    // Columns with equal headers share one output column through headerIndex. The
                    // merged type keeps the first column's code unless another column differs. A
                    // header of 0 takes the newcomer's code, and a clash with any nonzero code
                    // gives 1. Mixing 2 and 3 therefore yields 1, while a type 0 column never
                    // changes a typed header.
                    if (headers.Contains(header.ToString()))
                    {
                        for (int count = headers.Count, h = 0; h < count; h++)
                        {
                            if (headers[h] == header.ToString())
                            {
                                headerIndex[col] = h;
                                if (types[col] != headerTypes[h])
                                {
                                    if (headerTypes[h] == 0)
                                    {
                                        headerTypes[h] = types[col];
                                    }
                                    else
                                    {
                                        if (types[col] > 0)
                                            headerTypes[h] = 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        headers.Add(header.ToString());
                        // A new header takes the next index and, until another column changes it,
                        // the current column's type.
                        headerIndex[col] = headers.Count-1;
                        headerTypes.Add(types[col]);
                    }

                    if (sortKeys.ContainsKey(sortKey.ToString()))
                    {
                        sortKeys[sortKey.ToString()].Add(col);
                    }
                    else
                    {
                        sortKeys.Add(sortKey.ToString(), new List<int>() { col });
                    }
                }
                // Sorting the columns based on the sort keys from above.
                Dictionary<int, int> position = new();
                // Slots are numbered in ascending key order, and position maps each column to its
                // key's slot. After the loop, slot equals sortKeys.Count, which is the number of
                // output rows produced per source row.
                int slot = 0;
                // sharedHeaders ends with the headers met in slot 0 and in no later slot. These
                // are the values repeated across every slot of a source row.
                List<int> sharedHeaders = new();
                foreach (string key in sortKeys.Keys)
                {
                    foreach (int col in sortKeys[key])
                    {
                        position[col] = slot;
                        if (slot == 0)
                        {
                            sharedHeaders.Add(headerIndex[col]);
                        }
                        else
                        {
                            if (sharedHeaders.Contains(headerIndex[col]))
                            {
                                sharedHeaders.Remove(headerIndex[col]);
                            }
                        }
                    }
                    slot++;
                }

                // Creating the new table to process into
                aeTable result = new(this);
                // Determining the number of rows in the table by
                // multiplying the number of rows by the number of distinct sort keys from above.
                int size = aeTable.AekXg1x * (sortKeys.Count);
                // Initializing each column in terms of its type.
                {
                    // One output column is created per merged header, typed by headerTypes and
                    // sized for the source row count times the slot count. A header of type 0 gets
                    // only its label, through AeXQK6k.
                    int headerCount = headers.Count;
                    for (int h = 0; h < headerCount; h++)
                    {
                        int type = headerTypes[h];
                        if (type == 1)
                        {
                            string[] strings = new string[size];
                            result.addColumn(strings, headers[h]);
                        }
                        else if (type == 2)
                        {
                            double?[] doubles = new double?[size];
                            result.addColumn(doubles, headers[h]);
                        }
                        else if (type == 3)
                        {
                            DateTime?[] dates = new DateTime?[size];
                            result.addColumn(dates, headers[h]);
                        }
                        else
                            result.AeXQK6k(headers[h]);
                    }
                }
                // Converting source columns to the type of their merged header
                {
                    // A column whose own type differs from its merged header's type is converted
                    // first. AeJyYV is used for 1, Aejq4yj for 2 and AejyYK for 3, and the result
                    // goes to aeTable.Ae2xKvj with the column index. This happens before the row
                    // loop, which reads each column from the arrays of its header's type. These
                    // calls target the current table, not result.
                    for (int col = 0; col < columnCount; col++)
                    {
                        int h = headerIndex[col];
                        int type = headerTypes[h];
                        if (type != types[col])
                        {
                            if (type == 1)
                            {
                                aeTable.Ae2xKvj(col, aeTable.AeJyYV(col));
                            }
                            else if (type == 2)
                            {
                                aeTable.Ae2xKvj(col, aeTable.Aejq4yj(col));
                            }
                            else if (type == 3)
                            {
                                aeTable.Ae2xKvj(col, aeTable.AejyYK(col));
                            }
                        }
                    }
                }
                // Each source row becomes slot consecutive output rows at row * slot + s. For
                // example, one level with columns "Site", "Temp", "Temp-1", "Temp-2" gives numbers
                // 0, 0, 1, 2, width 1 and keys "0", "1", "2". Site and Temp fill output row r*3,
                // Temp-1 fills r*3+1 and Temp-2 fills r*3+2, all three under the header "Temp".
                for (int row = 0; row < aeTable.AekXg1x; row++)
                {
                    // usedSlots records which slots received a non-null value in this row. Null
                    // source cells are skipped and leave their output cell unset.
                    List<int> usedSlots = new();
                    // Write to new table
                    for (int col = 0; col < columnCount; col++)
                    {
                        int h = headerIndex[col];
                        int type = headerTypes[h];
                        if (type == 1)
                        {
                            // Type 1 uses AeXyKz, 2 uses Ae6jwW4v and 3 uses Ae6xYjq, indexed by
                            // column in the source table and by header in result.
                            string[] sourceStrings = aeTable.AeXyKz[col];
                            if (sourceStrings[row] != null)
                            {
                                string[] targetStrings = result.AeXyKz[h];
                                int s = position[col];
                                if (!usedSlots.Contains(s))
                                    usedSlots.Add(s);
                                targetStrings[row * slot + s] = sourceStrings[row];
                            }
                        }
                        else if (type == 2)
                        {
                            double?[] sourceDoubles = aeTable.Ae6jwW4v[col];
                            if (sourceDoubles[row] != null)
                            {
                                double?[] targetDoubles = result.Ae6jwW4v[h];
                                int s = position[col];
                                if (!usedSlots.Contains(s))
                                    usedSlots.Add(s);
                                targetDoubles[row * slot + s] = sourceDoubles[row];
                            }
                        }
                        else if (type == 3)
                        {
                            DateTime?[] sourceDates = aeTable.Ae6xYjq[col];
                            if (sourceDates[row] != null)
                            {
                                DateTime?[] targetDates = result.Ae6xYjq[h];
                                int s = position[col];
                                if (!usedSlots.Contains(s))
                                    usedSlots.Add(s);
                                targetDates[row * slot + s] = sourceDates[row];
                            }
                        }
                    }
                    // Adding other columns to all new columns
                    if (usedSlots.Count > 1)
                    {
                        // When values landed in two or more slots, each shared header's value from
                        // this source row is copied into every used slot; in the example, Site
                        // repeats on rows r*3, r*3+1 and r*3+2. The value comes from the first
                        // column mapped to that header and is copied even when null.
                        foreach (int shared in sharedHeaders)
                        {
                            // Every shared header came from some column's headerIndex, so this
                            // search always finds a column and the default of 0 is never kept by
                            // mistake.
                            int first = 0;
                            for (int c = 0; c < headerIndex.Length; c++)
                            {
                                if (headerIndex[c] == shared)
                                {
                                    first = c;
                                    break;
                                }
                            }
                            int type = headerTypes[shared];
                            if (type == 1)
                            {
                                string[] sourceStrings = aeTable.AeXyKz[first];
                                string[] targetStrings = result.AeXyKz[shared];
                                foreach (int s in usedSlots)
                                {
                                    targetStrings[row * slot + s] = sourceStrings[row];
                                }
                            }
                            else if (type == 2)
                            {
                                double?[] sourceDoubles = aeTable.Ae6jwW4v[first];
                                double?[] targetDoubles = result.Ae6jwW4v[shared];
                                foreach (int s in usedSlots)
                                {
                                    targetDoubles[row * slot + s] = sourceDoubles[row];
                                }
                            }
                            else if (type == 3)
                            {
                                DateTime?[] sourceDates = aeTable.Ae6xYjq[first];
                                DateTime?[] targetDates = result.Ae6xYjq[shared];
                                foreach (int s in usedSlots)
                                {
                                    targetDates[row * slot + s] = sourceDates[row];
                                }
                            }
                        }
                    }
                }
                {
                    // The filled table is passed through result.AeQ5zjq(true, false), and the
                    // table that call returns, not result itself, becomes the current table.
                    aeTable sorted = result.AeQ5zjq(true, false);
                    // Writing to the table
                    AeKXw1b["ᴁ Current Table"] = sorted;
                }
            }

            // Every path returns null; the reshaped table is reached through AeKXw1b.
            return null;
        }

        #endregion
    }
}
