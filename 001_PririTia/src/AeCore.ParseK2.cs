/*
 * Transforms the working table kept under the "ᴁ Current Table" key of Ae9k1x9g8b. Which operation
 * runs depends on the first matching key found in Ae4j2gQw. The operations are: reorder columns by
 * a name list; sort a range of columns by their headers as text, numbers or dates; unstack headers
 * carrying "/" levels and "-N" repeat numbers into more rows; remove columns; insert a generated
 * column; or rename and then select columns by letter. Most branches build a new aeTable from
 * typed column copies and store it back under the same key once their loops finish. The unstack
 * and rename branches also change the stored table in place through calls on current. Every loop
 * checks the cancellation token and returns early when it is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeK2wzv : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs one operation per call, chosen by the first of the keys aeCore.g[640], g[645],
        /// g[650], g[653], g[656] and g[643] found in Ae4j2gQw, in that order, so a later key is
        /// ignored whenever an earlier one is present. The execute flag decides whether unknown
        /// names fail a reorder and whether the remove and insert operations run at all. The
        /// reorder, sort, remove and insert branches store their result only after their loops end,
        /// so cancelling them leaves the stored table unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task<String> Ae7jgyJ(String step, bool execute, CancellationTokenSource cts)
        {
            // Checked before the table entry is created, so a call that is already cancelled
            // leaves Ae9k1x9g8b untouched.
            if (cts.IsCancellationRequested)
            {
                return aeCore.g[48];
            }
            // Makes sure the entry exists so the indexer on the next line cannot throw
            // KeyNotFoundException; a first call therefore works on a fresh aeTable built with
            // this instance.
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            // current is the very object held in the store, so calls made on it, as in the unstack
            // and rename branches, change the stored table directly. The other branches only read
            // it and swap in a new aeTable.
            aeTable current = Ae9k1x9g8b["ᴁ Current Table"];

            // Reorder: builds a table that holds only the columns named in the list, in list
            // order.
            if (Ae4j2gQw.ContainsKey(aeCore.g[640]))
            {
                aeTable result = new aeTable(this);
                // Headers and type codes are both keyed by column index, and the loops below ask
                // for keys 0 to columnCount - 1, so they rely on the header map holding exactly
                // those keys. Type codes match the arrays used further down: 1 text (String[]), 2
                // numbers (double?[]), 3 dates (DateTime?[]); any other code gives a column added
                // by name alone.
                System.Collections.Generic.SortedDictionary<int, string> names = current.AeJ1bY3z;
                System.Collections.Generic.SortedDictionary<int, int> types = current.Ae7xk5qK;
                int columnCount = current.AeJ1bY3z.Count;
                // The order list comes from the parameter under aeCore.g[641]; columns whose names
                // are absent from it are dropped from the result.
                List<string> order = AeQ2bQW(aeCore.g[641]);
                // Strict matching is read only on an executing pass, so a non-executing pass never
                // stops on an unknown name.
                bool strict = false;
                if (execute)
                {
                    strict = Ae7qqVY(aeCore.g[652]);
                }
                // Each listed name scans every column without stopping at the first match, so a
                // header shared by two columns yields both, and a name listed twice is added
                // twice. For example, headers A, B, A with the list [A] give two columns called A.
                foreach (string name in order)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }
                    // found records whether any column matched this name; it is reset for every
                    // listed name.
                    bool found = false;
                    for (int q = 0; q < columnCount; q++)
                    {
                        if (names[q] == name)
                        {
                            found = true;
                            // Dates, numbers and text are copied through their typed accessors,
                            // keeping the listed name as header; any other code gives a column
                            // made from the name alone.
                            if (types[q] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(q), name);
                            }
                            else if (types[q] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(q), name);
                            }
                            else if (types[q] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(q), name);
                            }
                            else
                            {
                                result.Aex6qVx(name);
                            }
                        }
                    }
                    // An unknown name either ends the whole reorder or becomes an empty column
                    // added by name alone, depending on strict.
                    if (!found)
                    {
                        if (strict)
                        {
                            // Returning here skips the store at the end, so the table stays as it
                            // was; the value returned is aeCore.g[642] followed by the missing
                            // name.
                            return aeCore.g[642] + name;
                        }
                        else
                        {
                            result.Aex6qVx(name);
                        }
                    }
                }
                // The new table replaces the stored one under the same key.
                Ae9k1x9g8b["ᴁ Current Table"] = result;
            }
            else if (Ae4j2gQw.ContainsKey(aeCore.g[645]))
            {
                int columnCount = current.AeJ1bY3z.Count;
                System.Collections.Generic.SortedDictionary<int, string> names = current.AeJ1bY3z;
                System.Collections.Generic.SortedDictionary<int, int> types = current.Ae7xk5qK;
                // selected collects column indexes; it can be widened to a run to the end further
                // down.
                List<int> selected = new List<int>();
                // The letters come from the parameter under aeCore.g[589]. The entry ZZZ is not
                // converted; it marks that the range runs to the last column.
                List<string> columnList = AeQ2bQW(aeCore.g[589]);
                foreach (String column in columnList)
                {
                    if (column != "ZZZ")
                    {
                        // Indexes at or past columnCount are dropped, so letters beyond the
                        // table's width are ignored silently.
                        int index = aeCore.AeXZ3x3v(column);
                        if (index < columnCount)
                        {
                            selected.Add(index);
                        }
                    }
                }
                // With ZZZ present, the smallest selected index becomes the start of a run to the
                // end. With six columns and selected indexes 4 and 2, the list becomes 2, 3, 4, 5.
                // ZZZ on its own leaves the list empty, and each sort below then copies all
                // columns unchanged.
                if (columnList.Contains("ZZZ") && selected.Count > 0)
                {
                    // Sorting first makes selected[0] the leftmost chosen column, whatever order
                    // the letters were given in.
                    selected.Sort();
                    int first = selected[0];
                    if (first < columnCount)
                    {
                        selected.Clear();
                        for (int k = first; k < columnCount; k++)
                        {
                            selected.Add(k);
                        }
                    }
                }
                // Text sort: columns with equal headers form one group that keeps its
                // left-to-right order.
                if (Ae4j2gQw.ContainsKey(aeCore.g[646]))
                {
                    bool descending = Ae7qqVY(aeCore.g[647]);
                    // groups maps each header to the indexes carrying it, and keys holds each
                    // distinct header once, so sorting moves whole groups instead of single
                    // columns.
                    Dictionary<String, List<int>> groups = new Dictionary<String, List<int>>();
                    List<String> keys = new List<string>();
                    foreach (int index in selected)
                    {
                        List<int> group;

                        // TryGetValue hands back the stored list itself, so Add already updates
                        // it; the assignment writes the same reference back.
                        if (groups.TryGetValue(names[index], out group))
                        {
                            group.Add(index);
                            groups[names[index]] = group;
                        }
                        else
                        {
                            // A key is added together with its first index, so no group is ever
                            // empty; the enumerator logic below relies on this.
                            keys.Add(names[index]);
                            groups.Add(names[index], new List<int> { index });
                        }
                    }
                    // List<string>.Sort without a comparer uses the default string comparer, which
                    // compares by the current culture, not by ordinal value.
                    keys.Sort();
                    if (descending)
                    {
                        // Only the order of the groups is reversed; indexes inside a group stay
                        // ascending, so duplicate headers keep their original order in both
                        // directions.
                        keys.Reverse();
                    }
                    aeTable result = new aeTable(this);
                    // keyEnumerator walks the sorted headers and indexEnumerator the members of
                    // the current group. The empty starting list only stays in use when there are
                    // no keys, which happens only when nothing is selected.
                    System.Collections.IEnumerator keyEnumerator = keys.GetEnumerator();
                    System.Collections.IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    if (keyEnumerator.MoveNext())
                    {
                        String firstKey = (String)keyEnumerator.Current;
                        indexEnumerator = groups[firstKey].GetEnumerator();
                    }
                    // Output positions are filled left to right: an unselected column is copied
                    // into its own place, and each selected place takes the next column from the
                    // sorted sequence. Headers id, b, a, c with indexes 1 to 3 selected give id,
                    // a, b, c: slot 1 takes a (index 2), slot 2 takes b (index 1), slot 3 takes c.
                    for (int col = 0; col < columnCount; col++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[48];
                        }
                        if (!selected.Contains(col))
                        {
                            if (types[col] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(col), names[col]);
                            }
                            else if (types[col] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(col), names[col]);
                            }
                            else if (types[col] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(col), names[col]);
                            }
                            else
                            {
                                result.Aex6qVx(names[col]);
                            }
                        }
                        else
                        {
                            // source stays the slot's own column only when both enumerators are
                            // exhausted.
                            int source = col;
                            if (indexEnumerator.MoveNext())
                            {
                                source = (int)indexEnumerator.Current;
                            }
                            else if (keyEnumerator.MoveNext())
                            {
                                String nextKey = (String)keyEnumerator.Current;
                                indexEnumerator = groups[nextKey].GetEnumerator();
                                if (indexEnumerator.MoveNext())
                                {
                                    source = (int)indexEnumerator.Current;
                                }
                            }
                            // The column keeps the type and header of its source, so headers
                            // travel with their data.
                            if (types[source] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(source), names[source]);
                            }
                            else if (types[source] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(source), names[source]);
                            }
                            else if (types[source] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(source), names[source]);
                            }
                            else
                            {
                                result.Aex6qVx(names[source]);
                            }
                        }
                    }
                    // The sorted copy replaces the stored table only after every slot is filled.
                    Ae9k1x9g8b["ᴁ Current Table"] = result;
                }
                else if (Ae4j2gQw.ContainsKey(aeCore.g[648]))
                {
                    bool descending = Ae7qqVY(aeCore.g[647]);
                    // Headers that parse to the same number share a group, so headers 1 and 01 are
                    // one key and keep their left-to-right order.
                    Dictionary<double, List<int>> groups = new Dictionary<double, List<int>>();
                    List<double> keys = new List<double>();
                    foreach (int index in selected)
                    {
                        String text = names[index];
                        double value = double.MinValue;
                        // A failed parse keeps MinValue, so non-numeric headers sort and group
                        // before every number. Parsing follows the current culture.
                        if (!double.TryParse(text, out value))
                        {
                            value = double.MinValue;
                        }
                        List<int> group;

                        if (groups.TryGetValue(value, out group))
                        {
                            group.Add(index);
                            groups[value] = group;
                        }
                        else
                        {
                            keys.Add(value);
                            groups.Add(value, new List<int> { index });
                        }
                    }
                    // Numbers sort by value, so headers 10, 9 and 100 come out as 9, 10, 100,
                    // where the text sort would give 10, 100, 9.
                    keys.Sort();
                    if (descending)
                    {
                        // Reversing also moves the MinValue group of unparsable headers from first
                        // place to last.
                        keys.Reverse();
                    }
                    aeTable result = new aeTable(this);
                    System.Collections.IEnumerator keyEnumerator = keys.GetEnumerator();
                    System.Collections.IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    // Priming with the first key works as in the text sort; because each key was
                    // added with its first index, the first group always has a member.
                    if (keyEnumerator.MoveNext())
                    {
                        double firstKey = (double)keyEnumerator.Current;
                        indexEnumerator = groups[firstKey].GetEnumerator();
                    }
                    // Unselected columns stay in place and selected slots take the sorted columns
                    // in turn; a cancellation here returns before anything is stored.
                    for (int col = 0; col < columnCount; col++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[48];
                        }
                        if (!selected.Contains(col))
                        {
                            if (types[col] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(col), names[col]);
                            }
                            else if (types[col] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(col), names[col]);
                            }
                            else if (types[col] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(col), names[col]);
                            }
                            else
                            {
                                result.Aex6qVx(names[col]);
                            }
                        }
                        else
                        {
                            int source = col;
                            if (indexEnumerator.MoveNext())
                            {
                                source = (int)indexEnumerator.Current;
                            }
                            else if (keyEnumerator.MoveNext())
                            {
                                // Each key was stored with at least one index, so MoveNext on the
                                // new group always succeeds here.
                                double nextKey = (double)keyEnumerator.Current;
                                indexEnumerator = groups[nextKey].GetEnumerator();
                                if (indexEnumerator.MoveNext())
                                {
                                    source = (int)indexEnumerator.Current;
                                }
                            }
                            if (types[source] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(source), names[source]);
                            }
                            else if (types[source] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(source), names[source]);
                            }
                            else if (types[source] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(source), names[source]);
                            }
                            else
                            {
                                result.Aex6qVx(names[source]);
                            }
                        }
                    }
                    // Stored only after every column has been placed.
                    Ae9k1x9g8b["ᴁ Current Table"] = result;
                }
                else if (Ae4j2gQw.ContainsKey(aeCore.g[649]))
                {
                    bool descending = Ae7qqVY(aeCore.g[647]);
                    Dictionary<DateTime, List<int>> groups = new Dictionary<DateTime, List<int>>();
                    List<DateTime> keys = new List<DateTime>();
                    foreach (int index in selected)
                    {
                        String text = names[index];
                        DateTime value = DateTime.MinValue;
                        // DateTime.TryParse sets its out value to DateTime.MinValue on failure, so
                        // unparsable headers share the MinValue group: first in ascending order,
                        // last in descending.
                        DateTime.TryParse(text, out value);
                        List<int> group;

                        if (groups.TryGetValue(value, out group))
                        {
                            group.Add(index);
                            groups[value] = group;
                        }
                        else
                        {
                            keys.Add(value);
                            groups.Add(value, new List<int> { index });
                        }
                    }
                    // DateTime values compare by ticks, so two headers that parse to the same
                    // instant in different formats share one group.
                    keys.Sort();
                    if (descending)
                    {
                        keys.Reverse();
                    }
                    aeTable result = new aeTable(this);
                    System.Collections.IEnumerator keyEnumerator = keys.GetEnumerator();
                    System.Collections.IEnumerator indexEnumerator = new List<int>().GetEnumerator();
                    if (keyEnumerator.MoveNext())
                    {
                        DateTime firstKey = (DateTime)keyEnumerator.Current;
                        indexEnumerator = groups[firstKey].GetEnumerator();
                    }
                    // Slot filling is the same as in the other two sorts; only the key type
                    // differs.
                    for (int col = 0; col < columnCount; col++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[48];
                        }
                        if (!selected.Contains(col))
                        {
                            if (types[col] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(col), names[col]);
                            }
                            else if (types[col] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(col), names[col]);
                            }
                            else if (types[col] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(col), names[col]);
                            }
                            else
                            {
                                result.Aex6qVx(names[col]);
                            }
                        }
                        else
                        {
                            int source = col;
                            if (indexEnumerator.MoveNext())
                            {
                                source = (int)indexEnumerator.Current;
                            }
                            else if (keyEnumerator.MoveNext())
                            {
                                DateTime nextKey = (DateTime)keyEnumerator.Current;
                                indexEnumerator = groups[nextKey].GetEnumerator();
                                if (indexEnumerator.MoveNext())
                                {
                                    source = (int)indexEnumerator.Current;
                                }
                            }
                            if (types[source] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(source), names[source]);
                            }
                            else if (types[source] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(source), names[source]);
                            }
                            else if (types[source] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(source), names[source]);
                            }
                            else
                            {
                                result.Aex6qVx(names[source]);
                            }
                        }
                    }
                    // The date-sorted copy replaces the stored table.
                    Ae9k1x9g8b["ᴁ Current Table"] = result;
                }
            }
            else if (Ae4j2gQw.ContainsKey(aeCore.g[650]))
            {
                System.Collections.Generic.SortedDictionary<int, string> headers = current.AeJ1bY3z;
                System.Collections.Generic.SortedDictionary<int, int> types = current.Ae7xk5qK;
                int columnCount = current.AeJ1bY3z.Count;
                int levels = 0;
                // levels is the largest number of '/' segments in any header; a null header counts
                // as one empty segment. Headers Name, Score and A/B give 2.
                for (int i = 0; i < columnCount; i++)
                {
                    String header = headers[i] ?? string.Empty;
                    int parts = 1;
                    if (header.Contains('/'))
                    {
                        parts = header.Split('/').Length;
                    }
                    if (parts > levels)
                    {
                        levels = parts;
                    }
                }
                // suffixes holds the parsed repeat number for each column and level (0 for none),
                // maxSuffix the largest number per level, and labels the distinct segment texts
                // per level that can act as stems.
                int[,] suffixes = new int[columnCount, levels];
                int[] maxSuffix = new int[levels];
                List<String>[] labels = new List<String>[levels];
                for (int level = 0; level < levels; level++)
                {
                    labels[level] = new List<String>();
                }
                for (int i = 0; i < columnCount; i++)
                {
                    String header = headers[i] ?? string.Empty;
                    String[] segments;
                    if (header.Contains('/'))
                    {
                        segments = header.Split('/');
                    }
                    else
                    {
                        segments = new string[1] { header };
                    }
                    // Only a column's own segments are visited; levels past them keep the zero
                    // that a new int array starts with.
                    for (int level = 0; level < segments.Length; level++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[48];
                        }
                        String segment = segments[level];
                        // A segment counts as a repeat only when the text after its last '-'
                        // parses as an int and the text before it is already a label at this
                        // level, so the stem must appear further left. Headers Score, Score-2,
                        // Score-3 give 0, 2 and 3. Score-1 and Score-2 without a bare Score both
                        // give 0, because Score-1 is stored whole as a label and Score never is
                        // one.
                        if (segment.Contains(char.ToString('-')))
                        {
                            String tail = segment.Substring(segment.LastIndexOf('-') + 1);
                            int number = 0;
                            if (int.TryParse(tail, out number))
                            {
                                String stem = segment.Substring(0, segment.LastIndexOf('-'));
                                if (labels[level].Contains(stem))
                                {
                                    // A number of 0, as in Score-0 after Score, is stored the same
                                    // as no suffix, so later steps keep that segment's full text.
                                    suffixes[i, level] = number;
                                    if (number > maxSuffix[level])
                                    {
                                        maxSuffix[level] = number;
                                    }
                                }
                                else
                                {
                                    suffixes[i, level] = 0;
                                    // Labels are kept unique so the Contains checks treat each
                                    // stem once.
                                    if (!labels[level].Contains(segment))
                                    {
                                        labels[level].Add(segment);
                                    }
                                }
                            }
                            else
                            {
                                suffixes[i, level] = 0;
                                if (!labels[level].Contains(segment))
                                {
                                    labels[level].Add(segment);
                                }
                            }
                        }
                        else
                        {
                            suffixes[i, level] = 0;
                            if (!labels[level].Contains(segment))
                            {
                                labels[level].Add(segment);
                            }
                        }
                    }
                }
                // largest starts at 1, so a table with no repeats still gets a one-character
                // field.
                int largest = 1;
                foreach (int value in maxSuffix)
                {
                    if (largest < value)
                    {
                        largest = value;
                    }
                }
                // width is the number of digits in the largest suffix over all levels, capped at 5
                // for anything above 9999; longer numbers then get no padding. A largest value of
                // 3 gives 1, 12 gives 2, 250 gives 3.
                int width = 6;
                if (largest > 9999)
                {
                    width = 5;
                }
                else if (largest > 999)
                {
                    width = 4;
                }
                else if (largest > 99)
                {
                    width = 3;
                }
                else if (largest > 9)
                {
                    width = 2;
                }
                else
                {
                    width = 1;
                }
                // newHeaders holds the merged headers in first-seen order, newTypes their merged
                // type codes, targetColumn the merged column each source column feeds, and
                // suffixGroups the source columns for each suffix key, kept sorted by key.
                List<String> newHeaders = new List<String>();
                List<int> newTypes = new List<int>();
                int[] targetColumn = new int[columnCount];
                SortedList<String, List<int>> suffixGroups = new SortedList<String, List<int>>();
                for (int i = 0; i < columnCount; i++)
                {
                    String header = headers[i] ?? string.Empty;
                    String[] segments;
                    if (header.Contains('/'))
                    {
                        segments = header.Split('/');
                    }
                    else
                    {
                        segments = new string[1] { header };
                    }
                    StringBuilder headerText = new StringBuilder();
                    StringBuilder suffixKey = new StringBuilder();
                    // For each level up to the maximum, the merged header takes the segment, or
                    // its stem when it has a suffix. The suffix key takes the number left-padded
                    // to width with aeCore.g[651]. A level the header lacks adds width copies of
                    // that value instead, so keys from headers of different depth line up level by
                    // level.
                    for (int level = 0; level < levels; level++)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[48];
                        }
                        if (segments.Length > level)
                        {
                            if (suffixes[i, level] == 0)
                            {
                                if (headerText.Length > 0)
                                {
                                    headerText.Append('/');
                                }
                                headerText.Append(segments[level]);
                            }
                            else
                            {
                                // The stem is cut at the last '-', matching how the suffix was
                                // found, so Q-A-2 becomes Q-A.
                                String stem = segments[level];
                                stem = stem.Substring(0, stem.LastIndexOf('-'));
                                if (headerText.Length > 0)
                                {
                                    headerText.Append('/');
                                }
                                headerText.Append(stem);
                            }
                            char[] digits = suffixes[i, level].ToString().ToCharArray();
                            int padding = width - digits.Length;
                            if (padding > 0)
                            {
                                for (int k = 0; k < padding; k++)
                                {
                                    suffixKey.Append(aeCore.g[651]);
                                }
                            }
                            suffixKey.Append(digits);
                        }
                        else
                        {
                            for (int k = 0; k < width; k++)
                            {
                                suffixKey.Append(aeCore.g[651]);
                            }
                        }
                    }
                    // A merged header seen before reuses its column, and the types combine. An
                    // untyped target takes the incoming type, two different typed columns fall
                    // back to text (1), and an untyped source changes nothing. A number column and
                    // a date column merged under one header therefore become text.
                    if (newHeaders.Contains(headerText.ToString()))
                    {
                        for (int count = newHeaders.Count, k = 0; k < count; k++)
                        {
                            if (newHeaders[k] == headerText.ToString())
                            {
                                targetColumn[i] = k;
                                if (types[i] != newTypes[k])
                                {
                                    if (newTypes[k] == 0)
                                    {
                                        newTypes[k] = types[i];
                                    }
                                    else if (types[i] > 0)
                                    {
                                        newTypes[k] = 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A new header gets the next merged index and starts with the source
                        // column's own type.
                        newHeaders.Add(headerText.ToString());
                        targetColumn[i] = newHeaders.Count - 1;
                        newTypes.Add(types[i]);
                    }
                    // Columns with identical suffix keys share a group. With one level and width
                    // 1, Name and Score both get key 0, while Score-2 and Score-3 get keys 2 and
                    // 3.
                    if (suffixGroups.ContainsKey(suffixKey.ToString()))
                    {
                        suffixGroups[suffixKey.ToString()].Add(i);
                    }
                    else
                    {
                        suffixGroups.Add(suffixKey.ToString(), new List<int> { i });
                    }
                }
                // Group numbers follow the sorted key order. sharedColumns ends up with the merged
                // columns fed only by the first group: they are added while the first group is
                // read and removed once any later group feeds them. For Name, Score, Score-2,
                // Score-3 the groups are {Name, Score}, {Score-2}, {Score-3}, and only Name stays
                // shared because Score-2 also feeds Score.
                Dictionary<int, int> groupOf = new Dictionary<int, int>();
                int groupIndex = 0;
                List<int> sharedColumns = new List<int>();
                foreach (String key in suffixGroups.Keys)
                {
                    foreach (int column in suffixGroups[key])
                    {
                        groupOf[column] = groupIndex;
                        if (groupIndex == 0)
                        {
                            sharedColumns.Add(targetColumn[column]);
                        }
                        else if (sharedColumns.Contains(targetColumn[column]))
                        {
                            sharedColumns.Remove(targetColumn[column]);
                        }
                    }
                    groupIndex += 1;
                }
                // Each merged column is sized for rowCount × groupCount rows, and every cell
                // starts null, so a slot no source fills stays empty. Three groups over 10 rows
                // give 30 rows.
                aeTable unstacked = new aeTable(this);
                int rowCount = current.Ae4kk8zX;
                int groupCount = suffixGroups.Count;
                int newRowCount = rowCount * groupCount;
                for (int r = 0, count = newHeaders.Count; r < count; r++)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }
                    int type = newTypes[r];
                    if (type == 1)
                    {
                        String[] strings = new String[newRowCount];
                        unstacked.addColumn(strings, newHeaders[r]);
                    }
                    else if (type == 2)
                    {
                        double?[] numbers = new double?[newRowCount];
                        unstacked.addColumn(numbers, newHeaders[r]);
                    }
                    else if (type == 3)
                    {
                        DateTime?[] dates = new DateTime?[newRowCount];
                        unstacked.addColumn(dates, newHeaders[r]);
                    }
                    else
                    {
                        unstacked.Aex6qVx(newHeaders[r]);
                    }
                }
                // The copy loop reads each source column from the array family of its merged type,
                // so a source whose type differs is first rewritten in place on current through
                // AeX0kb0j with the matching conversion. This change stays in the stored table
                // even if the call is cancelled later.
                for (int i = 0; i < columnCount; i++)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }
                    int target = targetColumn[i];
                    int type = newTypes[target];
                    if (type != types[i])
                    {
                        if (type == 1)
                        {
                            current.AeX0kb0j(i, current.Aejywx(i));
                        }
                        else if (type == 2)
                        {
                            current.AeX0kb0j(i, current.AejQyB(i));
                        }
                        else if (type == 3)
                        {
                            current.AeX0kb0j(i, current.Aej8yWj(i));
                        }
                    }
                }
                // Source row r spreads over rows r × groupCount to r × groupCount + groupCount -
                // 1, and a value from a column in group g lands at offset g. With three groups,
                // source row 4 fills rows 12, 13 and 14.
                for (int r = 0; r < rowCount; r++)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }
                    // usedGroups collects the groups that had at least one non-null value in this
                    // row.
                    List<int> usedGroups = new List<int>();
                    for (int i = 0; i < columnCount; i++)
                    {
                        int target = targetColumn[i];
                        int type = newTypes[target];
                        if (type == 1)
                        {
                            String[] source = current.Ae7xy9vZ[i];
                            // Null cells are skipped, so their slot stays null and add nothing to
                            // usedGroups.
                            if (source[r] != null)
                            {
                                String[] destination = unstacked.Ae7xy9vZ[target];
                                int group = groupOf[i];
                                if (!usedGroups.Contains(group))
                                {
                                    usedGroups.Add(group);
                                }
                                destination[(r * groupCount) + group] = source[r];
                            }
                        }
                        else if (type == 2)
                        {
                            double?[] source = current.Ae4j2wGX[i];
                            if (source[r] != null)
                            {
                                double?[] destination = unstacked.Ae4j2wGX[target];
                                int group = groupOf[i];
                                if (!usedGroups.Contains(group))
                                {
                                    usedGroups.Add(group);
                                }
                                destination[(r * groupCount) + group] = source[r];
                            }
                        }
                        else if (type == 3)
                        {
                            DateTime?[] source = current.Ae6xY2x8q[i];
                            if (source[r] != null)
                            {
                                DateTime?[] destination = unstacked.Ae6xY2x8q[target];
                                int group = groupOf[i];
                                if (!usedGroups.Contains(group))
                                {
                                    usedGroups.Add(group);
                                }
                                destination[(r * groupCount) + group] = source[r];
                            }
                        }
                    }
                    // Shared values are copied into every used group only when the row produced
                    // more than one group. For Name with Score, Score-2 and Score-3 all set, Name
                    // fills all three rows of the block instead of only the first.
                    if (usedGroups.Count > 1)
                    {
                        foreach (int shared in sharedColumns)
                        {
                            // The value comes from the first source column that feeds the shared
                            // column; one always exists, because every shared index was added from
                            // some source column.
                            int sourceColumn = 0;
                            for (int k = 0; k < targetColumn.Length; k++)
                            {
                                if (targetColumn[k] == shared)
                                {
                                    sourceColumn = k;
                                    break;
                                }
                            }
                            int sharedType = newTypes[shared];
                            if (sharedType == 1)
                            {
                                String[] source = current.Ae7xy9vZ[sourceColumn];
                                String[] destination = unstacked.Ae7xy9vZ[shared];
                                foreach (int group in usedGroups)
                                {
                                    destination[(r * groupCount) + group] = source[r];
                                }
                            }
                            else if (sharedType == 2)
                            {
                                double?[] source = current.Ae4j2wGX[sourceColumn];
                                double?[] destination = unstacked.Ae4j2wGX[shared];
                                foreach (int group in usedGroups)
                                {
                                    destination[(r * groupCount) + group] = source[r];
                                }
                            }
                            else if (sharedType == 3)
                            {
                                DateTime?[] source = current.Ae6xY2x8q[sourceColumn];
                                DateTime?[] destination = unstacked.Ae6xY2x8q[shared];
                                foreach (int group in usedGroups)
                                {
                                    destination[(r * groupCount) + group] = source[r];
                                }
                            }
                        }
                    }
                }
                // Last cancellation check before the result is stored.
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }
                // The expanded table passes through unstacked.AeqZjV(true, false), and that call's
                // result, not the expanded table, replaces the stored one.
                aeTable compacted = unstacked.AeqZjV(true, false);
                Ae9k1x9g8b["ᴁ Current Table"] = compacted;
            }
            else if (Ae4j2gQw.ContainsKey(aeCore.g[653]))
            {
                if (execute)
                {
                    aeTable result = new aeTable(this);
                    System.Collections.Generic.SortedDictionary<int, string> names = current.AeJ1bY3z;
                    System.Collections.Generic.SortedDictionary<int, int> types = current.Ae7xk5qK;
                    List<String> removeNames = AeQ2bQW(aeCore.g[654]);
                    List<String> removeLetters = AeQ2bQW(aeCore.g[655]);
                    // Names take precedence: the letter list is used only when the name list is
                    // empty. If both are empty, nothing is copied and the stored table is replaced
                    // by an empty aeTable.
                    if (removeNames.Count > 0)
                    {
                        for (int count = names.Count, col = 0; col < count; col++)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[48];
                            }
                            // Matching is exact and applies to every column with a listed header,
                            // so duplicate headers are all removed.
                            if (!removeNames.Contains(names[col]))
                            {
                                if (types[col] == 3)
                                {
                                    result.addColumn(current.Ae7x6j9vQ(col), names[col]);
                                }
                                else if (types[col] == 2)
                                {
                                    result.addColumn(current.Ae5jVBy(col), names[col]);
                                }
                                else if (types[col] == 1)
                                {
                                    result.addColumn(current.Ae0x4jvB(col), names[col]);
                                }
                                else
                                {
                                    result.Aex6qVx(names[col]);
                                }
                            }
                        }
                    }
                    else if (removeLetters.Count > 0)
                    {
                        for (int count = names.Count, col = 0; col < count; col++)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[48];
                            }
                            // Letters are computed from each column's position by
                            // aeCore.IndexToLetters and compared with the listed strings by exact,
                            // case-sensitive equality.
                            String letter = aeCore.IndexToLetters(col);
                            if (!removeLetters.Contains(letter))
                            {
                                if (types[col] == 3)
                                {
                                    result.addColumn(current.Ae7x6j9vQ(col), names[col]);
                                }
                                else if (types[col] == 2)
                                {
                                    result.addColumn(current.Ae5jVBy(col), names[col]);
                                }
                                else if (types[col] == 1)
                                {
                                    result.addColumn(current.Ae0x4jvB(col), names[col]);
                                }
                                else
                                {
                                    result.Aex6qVx(names[col]);
                                }
                            }
                        }
                    }
                    // The reduced copy replaces the stored table.
                    Ae9k1x9g8b["ᴁ Current Table"] = result;
                }
            }
            else if (Ae4j2gQw.ContainsKey(aeCore.g[656]))
            {
                if (execute)
                {
                    aeTable result = new aeTable(this);
                    System.Collections.Generic.SortedDictionary<int, String> names = current.AeJ1bY3z;
                    System.Collections.Generic.SortedDictionary<int, int> types = current.Ae7xk5qK;
                    int rowCount = current.Ae4kk8zX;
                    List<String> atNames = AeQ2bQW(aeCore.g[657]);
                    List<String> atLetters = AeQ2bQW(aeCore.g[658]);
                    // A name or value that contains '!' is passed through Ae5qKq4z with the same
                    // token before use. These two awaits are the only points where the method can
                    // yield.
                    String newName = AeX9wYZ(aeCore.g[659]);
                    if (newName.Contains(char.ToString('!')))
                    {
                        newName = await Ae5qKq4z(newName, cts);
                    }
                    String newValue = AeX9wYZ(aeCore.g[660]);
                    if (newValue.Contains(char.ToString('!')))
                    {
                        newValue = await Ae5qKq4z(newValue, cts);
                    }
                    String newType = AeX9wYZ(aeCore.g[661]);
                    // A missing or empty type falls back to aeCore.g[595], the same value the text
                    // branch below checks.
                    if (string.IsNullOrEmpty(newType))
                    {
                        newType = aeCore.g[595];
                    }
                    bool after = Ae7qqVY(aeCore.g[662]);
                    // As with removal, names take precedence over letters; with both lists empty
                    // the stored table is replaced by an empty result.
                    if (atNames.Count > 0)
                    {
                        for (int count = names.Count, col = 0; col < count; col++)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[48];
                            }
                            // Before-insertion: the new column goes in ahead of the matched
                            // column.
                            if (!after && atNames.Contains(names[col]))
                            {
                                // add the extra column
                                if (newType == aeCore.g[663])
                                {
                                    // sequence numbers: 1, 2, 3, 4, 5
                                    double?[] numbers = new double?[rowCount];
                                    // Row k gets k + 1, so a table with 0 rows gets an empty
                                    // column; newValue is ignored for this type.
                                    for (int k = 0; k < rowCount; k++)
                                    {
                                        numbers[k] = k + 1;
                                    }
                                    result.addColumn(numbers, newName);
                                }
                                else
                                {
                                    // do not allow empty values
                                    if (!String.IsNullOrEmpty(newValue))
                                    {
                                        // Text copies newValue unchanged into every row. A type
                                        // that matches none of the compared values adds no column
                                        // at all.
                                        if (newType == aeCore.g[595])
                                        {
                                            String[] strings = new String[rowCount];
                                            for (int i = 0; i < rowCount; i++)
                                            {
                                                strings[i] = newValue;
                                            }
                                            result.addColumn(strings, newName);
                                        }
                                        else if (newType == aeCore.g[664])
                                        {
                                            double?[] numbers = new double?[rowCount];
                                            for (int i = 0; i < rowCount; i++)
                                            {
                                                numbers[i] = Convert.ToDouble(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            result.addColumn(numbers, newName);
                                        }
                                        else if (newType == aeCore.g[665])
                                        {
                                            // The comparison ignores case. The three keyword
                                            // values give DateTime.Today, DateTime.Now and
                                            // DateTime.Today.AddDays(-1), the previous day at
                                            // midnight; any other value is parsed as a date.
                                            if (newValue.Equals(aeCore.g[666], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Today;
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else if (newValue.Equals(aeCore.g[667], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    // DateTime.Now is read separately for each row, so
                                                    // later rows can carry a slightly later time.
                                                    dates[i] = DateTime.Now;
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else if (newValue.Equals(aeCore.g[668], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Today.AddDays(-1);
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    // Convert.ToDateTime uses the current culture and
                                                    // throws FormatException on text it cannot read.
                                                    dates[i] = Convert.ToDateTime(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // empty string
                                        result.Aex6qVx(newName);
                                    }
                                }
                            }
                            // Every existing column is copied in its original order, with the
                            // optional insertions placed around it.
                            if (types[col] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(col), names[col]);
                            }
                            else if (types[col] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(col), names[col]);
                            }
                            else if (types[col] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(col), names[col]);
                            }
                            else
                            {
                                result.Aex6qVx(names[col]);
                            }
                            // After-insertion follows the same rules as the block above and places
                            // the new column right behind the matched one.
                            if (after && atNames.Contains(names[col]))
                            {
                                // add the extra column
                                if (newType == aeCore.g[663])
                                {
                                    // sequence numbers: 1, 2, 3, 4, 5
                                    double?[] numbers = new double?[rowCount];
                                    // Numbering restarts at 1 for every inserted copy; it does not
                                    // continue across copies.
                                    for (int k = 0; k < rowCount; k++)
                                    {
                                        numbers[k] = k + 1;
                                    }
                                    result.addColumn(numbers, newName);
                                }
                                else
                                {
                                    // do not allow empty values
                                    if (!String.IsNullOrEmpty(newValue))
                                    {
                                        if (newType == aeCore.g[595])
                                        {
                                            String[] strings = new String[rowCount];
                                            for (int i = 0; i < rowCount; i++)
                                            {
                                                strings[i] = newValue;
                                            }
                                            result.addColumn(strings, newName);
                                        }
                                        else if (newType == aeCore.g[664])
                                        {
                                            double?[] numbers = new double?[rowCount];
                                            for (int i = 0; i < rowCount; i++)
                                            {
                                                // Parsed with the current culture on each row, as in
                                                // the before-insertion block.
                                                numbers[i] = Convert.ToDouble(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            result.addColumn(numbers, newName);
                                        }
                                        else if (newType == aeCore.g[665])
                                        {
                                            if (newValue.Equals(aeCore.g[666], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Today;
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else if (newValue.Equals(aeCore.g[667], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Now;
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else if (newValue.Equals(aeCore.g[668], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Today.AddDays(-1);
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = Convert.ToDateTime(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // empty string
                                        result.Aex6qVx(newName);
                                    }
                                }
                            }
                        }
                    }
                    else if (atLetters.Count > 0)
                    {
                        // Letter variant: letters are those of the original column positions, so
                        // columns already inserted do not shift which columns match.
                        for (int count = names.Count, col = 0; col < count; col++)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[48];
                            }
                            // The letter for col is computed once and used for both the before and
                            // the after check.
                            String letter = aeCore.IndexToLetters(col);
                            if (!after && atLetters.Contains(letter))
                            {
                                // add the extra column
                                if (newType == aeCore.g[663])
                                {
                                    // sequence numbers: 1, 2, 3, 4, 5
                                    double?[] numbers = new double?[rowCount];
                                    for (int k = 0; k < rowCount; k++)
                                    {
                                        numbers[k] = k + 1;
                                    }
                                    result.addColumn(numbers, newName);
                                }
                                else
                                {
                                    // do not allow empty values
                                    if (!String.IsNullOrEmpty(newValue))
                                    {
                                        if (newType == aeCore.g[595])
                                        {
                                            String[] strings = new String[rowCount];
                                            for (int i = 0; i < rowCount; i++)
                                            {
                                                strings[i] = newValue;
                                            }
                                            result.addColumn(strings, newName);
                                        }
                                        else if (newType == aeCore.g[664])
                                        {
                                            double?[] numbers = new double?[rowCount];
                                            for (int i = 0; i < rowCount; i++)
                                            {
                                                numbers[i] = Convert.ToDouble(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            result.addColumn(numbers, newName);
                                        }
                                        else if (newType == aeCore.g[665])
                                        {
                                            if (newValue.Equals(aeCore.g[666], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Today;
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else if (newValue.Equals(aeCore.g[667], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Now;
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else if (newValue.Equals(aeCore.g[668], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Today.AddDays(-1);
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = Convert.ToDateTime(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // empty string
                                        result.Aex6qVx(newName);
                                    }
                                }
                            }
                            // Existing columns keep their type and header.
                            if (types[col] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(col), names[col]);
                            }
                            else if (types[col] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(col), names[col]);
                            }
                            else if (types[col] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(col), names[col]);
                            }
                            else
                            {
                                result.Aex6qVx(names[col]);
                            }
                            // Same generation rules as the before-insertion block, placed after
                            // the matched column.
                            if (after && atLetters.Contains(letter))
                            {
                                // add the extra column
                                if (newType == aeCore.g[663])
                                {
                                    // sequence numbers: 1, 2, 3, 4, 5
                                    double?[] numbers = new double?[rowCount];
                                    for (int k = 0; k < rowCount; k++)
                                    {
                                        numbers[k] = k + 1;
                                    }
                                    result.addColumn(numbers, newName);
                                }
                                else
                                {
                                    // do not allow empty values
                                    if (!String.IsNullOrEmpty(newValue))
                                    {
                                        if (newType == aeCore.g[595])
                                        {
                                            String[] strings = new String[rowCount];
                                            for (int i = 0; i < rowCount; i++)
                                            {
                                                strings[i] = newValue;
                                            }
                                            result.addColumn(strings, newName);
                                        }
                                        else if (newType == aeCore.g[664])
                                        {
                                            double?[] numbers = new double?[rowCount];
                                            for (int i = 0; i < rowCount; i++)
                                            {
                                                numbers[i] = Convert.ToDouble(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                            }
                                            result.addColumn(numbers, newName);
                                        }
                                        else if (newType == aeCore.g[665])
                                        {
                                            if (newValue.Equals(aeCore.g[666], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Today;
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else if (newValue.Equals(aeCore.g[667], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Now;
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else if (newValue.Equals(aeCore.g[668], StringComparison.OrdinalIgnoreCase))
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = DateTime.Today.AddDays(-1);
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                            else
                                            {
                                                DateTime?[] dates = new DateTime?[rowCount];
                                                for (int i = 0; i < rowCount; i++)
                                                {
                                                    dates[i] = Convert.ToDateTime(newValue, System.Globalization.CultureInfo.CurrentCulture);
                                                }
                                                result.addColumn(dates, newName);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // empty string
                                        result.Aex6qVx(newName);
                                    }
                                }
                            }
                        }
                    }
                    // The widened copy replaces the stored table.
                    Ae9k1x9g8b["ᴁ Current Table"] = result;
                }
            }
            else if (Ae4j2gQw.ContainsKey(aeCore.g[643]))
            {
                if (Ae4j2gQw.ContainsKey(aeCore.g[669]))
                {
                    // Each entry is split at its first space into column letters and the new name,
                    // so the name itself may contain spaces. Entries that are null, have no space
                    // or end with the space are skipped.
                    foreach (String entry in AeQ2bQW(aeCore.g[669]))
                    {
                        int space = (entry ?? string.Empty).IndexOf(' ');
                        if (space > -1 && space < entry.Length - 1)
                        {
                            String letters = entry.Substring(0, space);
                            String newName = entry.Substring(space + 1);
                            int index = aeCore.AeXZ3x3v(letters);
                            // Renaming past the last column first appends empty-headed columns by
                            // name alone until the index exists. With three columns and index 5,
                            // columns 3, 4 and 5 are added.
                            while (index > current.AeJ1bY3z.Count - 1)
                            {
                                current.Aex6qVx(string.Empty);
                            }
                            // The change is made on current, the stored object, so it stays even
                            // when no selection follows.
                            current.Ae4k4xkj(index, newName);
                        }
                    }
                }
                if (Ae4j2gQw.ContainsKey(aeCore.g[644]))
                {
                    aeTable result = new aeTable(this);
                    System.Collections.Generic.SortedDictionary<int, String> names = current.AeJ1bY3z;
                    System.Collections.Generic.SortedDictionary<int, int> types = current.Ae7xk5qK;
                    // The selection is one comma-separated string, and a missing value becomes an
                    // empty string that still yields one entry. The output keeps the listed order,
                    // repeats a column listed twice and leaves out every unlisted column.
                    foreach (String letters in (AeQwjj(aeCore.g[644]) ?? string.Empty).Split(','))
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return aeCore.g[48];
                        }
                        int index = aeCore.AeXZ3x3v(letters);
                        // The bound is read after renaming, so columns appended there can be
                        // selected; indexes past it are skipped.
                        if (index < current.AeJ1bY3z.Count)
                        {
                            if (types[index] == 1)
                            {
                                result.addColumn(current.Ae0x4jvB(index), names[index]);
                            }
                            else if (types[index] == 2)
                            {
                                result.addColumn(current.Ae5jVBy(index), names[index]);
                            }
                            else if (types[index] == 3)
                            {
                                result.addColumn(current.Ae7x6j9vQ(index), names[index]);
                            }
                            else
                            {
                                result.Aex6qVx(names[index]);
                            }
                        }
                    }
                    // The selection replaces the stored table, renamed headers included.
                    Ae9k1x9g8b["ᴁ Current Table"] = result;
                }
            }
            // Every path that ends without cancellation or a strict-reorder failure returns null,
            // whether or not any branch ran.
            return null;
        }
    }
}
