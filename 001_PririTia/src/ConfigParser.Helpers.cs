/*
 * Reads typed values out of the shared _variables dictionary, quotes tokens, guesses a value's
 * type, sorts table rows by several keys, and turns strings into enum values by matching them
 * against entries of AnalyticsPanel.Messages. The multi-key sort is the main path.
 * EnumerateCombinations sorts the current rows by one key through HeapSortIndices, which relies on
 * SiftDown, Swap and IsOrderedBefore, then recurses with the next key on each run of rows whose
 * values tie. Row numbers build up in a result list passed by reference, and the first error text
 * found stops the walk and is returned up the chain. The variable getters and enum parsers work
 * alone and share no state beyond _variables and the message table.
 */
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PririTia
{
    internal partial class ConfigParser
    {
        #region Helper methods

        /// <summary>
        /// Returns the variable as a single int, or 0 when the name is absent, the value cannot be
        /// parsed or its type is not handled. An int is returned as is and a string is parsed. For
        /// a List&lt;string&gt; the first element that parses wins, so ["a", "7", "9"] gives 7, and
        /// a list with no parseable element gives 0. A List&lt;int&gt; is not among the handled
        /// types and also yields 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetIntVariable(string varName)
        {
            // A missing name is not an error here; it reads as 0, which callers cannot tell apart
            // from a stored zero or an unparseable value.
            if (!_variables.ContainsKey(varName))
            {
                return 0;
            }

            object varObj = _variables[varName];
            int theInt = 0;
            List<string> list;
            bool result;
            int output;
            int returnInt;

            // Exact type comparison is used, so a boxed value of another numeric type such as long
            // or double is not converted and falls through to 0.
            if (varObj.GetType() == typeof(int))
            {
                return (int)varObj;
            }
            else if (varObj.GetType() == typeof(string))
            {
                bool isInt = Int32.TryParse((string)varObj, out theInt);
                if (isInt)
                {
                    return theInt;
                }

                return 0;
            }
            else if (varObj.GetType() == typeof(List<string>))
            {
                list = (List<string>)varObj;
                result = false;
                output = 0;
                returnInt = 0;

                foreach (string str1 in list)
                {
                    output = 0;
                    result = Int32.TryParse(str1, out output);
                    if (result)
                    {
                        return output;
                    }
                }

                return returnInt;
            }

            return 0;
        }

        /// <summary>
        /// Collects every int the variable holds. A string gives a one-element list when it parses
        /// and an empty list otherwise. A List&lt;string&gt; keeps only its parseable elements in
        /// order, so ["3", "x", "5"] gives [3, 5], and an int is wrapped in a new list. Missing
        /// names and other types give a new empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<int> GetIntListVariable(string varName)
        {
            if (!_variables.ContainsKey(varName))
            {
                return new List<int>();
            }

            object varObj = _variables[varName];
            int theInt = 0;
            List<int> returnList = new List<int>();
            List<string> list;
            bool result;
            int output;
            bool isInt;

            if (varObj.GetType() == typeof(string))
            {
                isInt = Int32.TryParse((string)varObj, out theInt);
                if (isInt)
                {
                    returnList.Add(theInt);
                }
                return returnList;
            }
            else if (varObj.GetType() == typeof(List<string>))
            {
                list = (List<string>)varObj;
                result = false;
                output = 0;

                foreach (string str in list)
                {
                    output = 0;
                    result = Int32.TryParse(str, out output);
                    if (result)
                    {
                        returnList.Add(output);
                    }
                }

                return returnList;
            }
            else if (varObj.GetType() == typeof(int))
            {
                return new List<int>() { (int)varObj };
            }
            else if (varObj.GetType() == typeof(List<int>))
            {
                // The stored List<int> itself is returned rather than a new list, so a caller that
                // adds to or removes from it changes the variable held in _variables.
                return (List<int>)varObj;
            }

            return new List<int>();
        }

        /// <summary>
        /// Returns the variable as a list of strings. A single string is wrapped in a new
        /// one-element list and a stored List&lt;string&gt; is returned as the same instance. A
        /// missing name or any other type, including an int, gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetStringListVariable(string varName)
        {
            if (!_variables.ContainsKey(varName))
            {
                return new List<string>();
            }

            object varObj = _variables[varName];

            if (varObj.GetType() == typeof(string))
            {
                return new List<string>() { (string)varObj };
            }
            else if (varObj.GetType() == typeof(List<string>))
            {
                return (List<string>)varObj;
            }

            return new List<string>();
        }

        /// <summary>
        /// Wraps v in apostrophes when it contains an apostrophe or the text held in
        /// AnalyticsPanel.Messages[167], doubling each inner apostrophe so it stays distinguishable
        /// from the closing one; for example it's becomes 'it''s'. Values containing neither are
        /// returned unchanged, and a null v throws on the first Contains call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string SubstituteToken(string v)
        {
            string apostrophe = "\u0027";
            if (v.Contains(apostrophe) || v.Contains(AnalyticsPanel.Messages[167]))
            {
                return apostrophe + v.Replace(apostrophe, apostrophe + apostrophe) + apostrophe;
            }
            return v;
        }

        /// <summary>
        /// Guesses the type a value's text represents by trying parsers in a fixed order: double,
        /// then DateTime, then bool, with string as the fallback and null for a null input. The
        /// checks stop at the first success, so any text that parses as a number is reported as
        /// double even if a later parser would also accept it. The parses use the current culture,
        /// so the same text can classify differently under other number and date formats.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Type InferValueType(object o)
        {
            Type ty;
            if (o == null)
            {
                return null;
            }

            double gDouble;
            if (Double.TryParse(o.ToString(), out gDouble))
            {
                ty = typeof(double);
                return ty;
            }

            DateTime gDateTime;
            if (DateTime.TryParse(o.ToString(), out gDateTime))
            {
                ty = typeof(DateTime);
                return ty;
            }

            bool gBoolean;
            if (bool.TryParse(o.ToString(), out gBoolean))
            {
                ty = typeof(bool);
                return ty;
            }

            ty = typeof(string);
            return ty;
        }

        /// <summary>
        /// Sorts rows by the key at sortPairIndex and recurses on ties with later keys, appending
        /// row numbers to result in final order. It returns null on success or an error message.
        /// data holds the row numbers still in play, and null stands for every row of table. Each
        /// sortPairs entry is split on '♦' into column name, type and direction, with an optional
        /// fourth field as a flag. With fewer than three fields, the column name and type keep the
        /// default from Messages[61] and the order is not ascending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string EnumerateCombinations(List<string> sortPairs, int sortPairIndex, List<int> data, ColumnParser table, ref List<int> result)
        {
            // Past the last key, the remaining group could not be told apart by any key, so its
            // rows are ordered by row number and appended, which gives ties a fixed final order. A
            // null or empty group adds nothing.
            if (sortPairIndex >= sortPairs.Count)
            {
                if (data != null && data.Count > 0)
                {
                    data.Sort();
                    result.AddRange(data);
                }
                return null;
            }

            string sp = sortPairs[sortPairIndex];
            char[] c = { '♦' };
            bool goDescending = false;
            bool ignoreCase = false;
            string columnName = AnalyticsPanel.Messages[61];
            string type = AnalyticsPanel.Messages[61];
            bool ascending = false;
            string[] mySplits = sp.Split(c);
            int myCount = mySplits.Length;

            // More than four fields turns on both flags whatever the fourth field says. With
            // exactly four fields, the trimmed fourth field must equal Messages[356] or
            // Messages[357], and any other text leaves both flags off.
            if (myCount > 4)
            {
                goDescending = true;
                ignoreCase = true;
            }
            else if (myCount > 3 && mySplits[3].Trim() == AnalyticsPanel.Messages[356])
            {
                goDescending = true;
                ignoreCase = false;
            }
            else if (myCount > 3 && mySplits[3].Trim() == AnalyticsPanel.Messages[357])
            {
                goDescending = false;
                ignoreCase = true;
            }
            else
            {
                goDescending = false;
                ignoreCase = false;
            }

            if (myCount > 2)
            {
                columnName = mySplits[0].Trim();
                type = mySplits[1].Trim();
                // Direction is ascending only when the third field starts with Messages[358],
                // compared without regard to case; any other text sorts descending.
                ascending = mySplits[2].Trim().StartsWith(AnalyticsPanel.Messages[358], StringComparison.OrdinalIgnoreCase);
            }

            int col = -1;
            // When goDescending is set, the column position comes from raldaDex.GetFieldPosition.
            // Otherwise it comes from a case-insensitive name scan of the table columns.
            if (goDescending)
            {
                col = raldaDex.GetFieldPosition(columnName);
            }
            else
            {
                // The name scan stops at the first column whose name matches case-insensitively,
                // so with duplicate names the leftmost wins; col stays -1 when nothing matches.
                for (int k = 0; k < table._count_Columns(); k++)
                {
                    if (table._column_Name(k).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                    {
                        col = k;
                        break;
                    }
                }
            }

            // An unknown column stops the sort and returns Messages[359] followed by the name,
            // without adding any rows at this level.
            if (col == -1)
            {
                return AnalyticsPanel.Messages[359] + columnName;
            }

            // The column's stored data type picks the value array. Type 1 defers to the type
            // requested in the second field, types 2 and 3 always sort as nullable doubles, and
            // any other type returns Messages[364]. mode records which array the tie check below
            // must read: 1 for strings, 2 for doubles and 4 for ints.
            int actualType = table._column_DataType(col);
            List<int> sorted = new List<int>();

            string[] sValues = new string[0];
            int[] iValues = new int[0];
            double?[] dValues = new double?[0];
            int mode = 0;

            if (actualType == 1)
            {
                if (type.Equals(AnalyticsPanel.Messages[360], StringComparison.OrdinalIgnoreCase))
                {
                    mode = 1;
                    if (data == null)
                    {
                        // HeapSortIndices rearranges the array it is given, so the whole column is
                        // cloned first rather than sorted directly. With data present, the view
                        // result is used instead, and it must line up index for index with data,
                        // because rows are recovered below through data[sorted[i]].
                        sValues = (string[])table._column(col).Clone();
                    }
                    else
                    {
                        sValues = table._stringView_Column(col, data);
                    }
                    int leng = sValues.Count();
                    // Lower-casing before the sort makes values that differ only in case compare
                    // equal, so they also count as ties and go on to the next key. Nulls stay
                    // null.
                    if (ignoreCase)
                    {
                        for (int l = 0; l < leng; l++)
                        {
                            sValues[l] = sValues[l]?.ToLowerInvariant();
                        }
                    }
                    sorted = HeapSortIndices(ref sValues, ascending);
                }
                else if (type.Equals(AnalyticsPanel.Messages[361], StringComparison.OrdinalIgnoreCase))
                {
                    mode = 4;
                    if (data == null)
                    {
                        iValues = (int[])table._int_Column(col).Clone();
                    }
                    else
                    {
                        iValues = table._intView_Column(col, data);
                    }
                    sorted = HeapSortIndices(ref iValues, ascending);
                }
                else if (type.Equals(AnalyticsPanel.Messages[362], StringComparison.OrdinalIgnoreCase))
                {
                    mode = 1;
                    if (data == null)
                    {
                        sValues = (string[])table._column(col).Clone();
                    }
                    else
                    {
                        sValues = table._stringView_Column(col, data);
                    }
                    // For this type, each value containing Messages[60] is cut to the part
                    // starting at its first occurrence, so the text before it plays no part in
                    // ordering or tie detection. With M standing for that entry, xMy sorts as My.
                    // Values without it are kept whole, and either form is lower-cased when the
                    // flag is on.
                    int len = sValues.Count();
                    for (int m = 0; m < len; m++)
                    {
                        string v = sValues[m];
                        if (v != null)
                        {
                            if (v.Contains(AnalyticsPanel.Messages[60]))
                            {
                                if (!ignoreCase)
                                {
                                    sValues[m] = v.Substring(v.IndexOf(AnalyticsPanel.Messages[60]));
                                }
                                else
                                {
                                    sValues[m] = v.Substring(v.IndexOf(AnalyticsPanel.Messages[60])).ToLowerInvariant();
                                }
                            }
                            else
                            {
                                if (!ignoreCase)
                                {
                                    sValues[m] = v;
                                }
                                else
                                {
                                    sValues[m] = v.ToLowerInvariant();
                                }
                            }
                        }
                    }
                    sorted = HeapSortIndices(ref sValues, ascending);
                }
                else if (type.Equals(AnalyticsPanel.Messages[363], StringComparison.OrdinalIgnoreCase))
                {
                    mode = 2;
                    if (data == null)
                    {
                        dValues = (double?[])table._double_Column(col).Clone();
                    }
                    else
                    {
                        dValues = table._fValues_Column(col, data);
                    }
                    sorted = HeapSortIndices(ref dValues, ascending);
                }
                else
                {
                    // A requested type that matches none of Messages[360] to Messages[363] returns
                    // Messages[364] without sorting.
                    return AnalyticsPanel.Messages[364];
                }
            }
            else if (actualType == 2)
            {
                mode = 2;
                if (data == null)
                {
                    dValues = (double?[])table._value_Column(col).Clone();
                }
                else
                {
                    dValues = table._vValues_Column(col, data);
                }
                sorted = HeapSortIndices(ref dValues, ascending);
            }
            else if (actualType == 3)
            {
                mode = 2;
                if (data == null)
                {
                    dValues = (double?[])table._double_Column(col).Clone();
                }
                else
                {
                    dValues = table._fValues_Column(col, data);
                }
                sorted = HeapSortIndices(ref dValues, ascending);
            }
            else
            {
                return AnalyticsPanel.Messages[364];
            }

            // newData gathers the current run of equal values as row numbers. HeapSortIndices
            // sorted the value array in place, so sValues, dValues or iValues at i now hold the
            // i-th value in sorted order. Neighbours can therefore be compared directly, while
            // sorted[i] gives the position that value came from.
            List<int> newData = new List<int>();

            // Trace for sorted values [3, 5, 5, 8]. 3 differs from 5 and no run is open, so its
            // row goes straight to result. The first 5 equals the next and opens a run. The second
            // 5 differs from 8, so it joins the run and the run of two rows is sorted by the next
            // key. 8 is last, is never a tie, and is appended directly.
            for (int i = 0; i < sorted.Count; i++)
            {
                bool isTie = false;
                // The last element has no neighbour, so it is never a tie; it either closes the
                // open run or is appended alone.
                if (i < sorted.Count - 1)
                {
                    if (mode == 1)
                    {
                        if (sValues[i] == sValues[i + 1])
                        {
                            isTie = true;
                        }
                    }
                    else if (mode == 2)
                    {
                        // For nullable doubles, == treats two nulls as equal, so rows with missing
                        // values form a run and go on to the next key.
                        if (dValues[i] == dValues[i + 1])
                        {
                            isTie = true;
                        }
                    }
                    else if (mode == 4)
                    {
                        if (iValues[i] == iValues[i + 1])
                        {
                            isTie = true;
                        }
                    }
                }

                if (isTie)
                {
                    if (data == null)
                    {
                        newData.Add(sorted[i]);
                    }
                    else
                    {
                        // sorted holds positions within the value array. When data is present
                        // those are positions in data, and data[sorted[i]] turns them back into
                        // row numbers; with no data, the position already is the row number.
                        newData.Add(data[sorted[i]]);
                    }
                }
                else
                {
                    if (newData.Count > 0)
                    {
                        if (data == null)
                        {
                            newData.Add(sorted[i]);
                        }
                        else
                        {
                            newData.Add(data[sorted[i]]);
                        }

                        // The recursive call appends this run's rows to result in the order set by
                        // the later keys, so result stays in overall sorted order. Any error text
                        // from deeper levels is returned at once, leaving result with only the
                        // rows added so far.
                        string res = EnumerateCombinations(sortPairs, sortPairIndex + 1, newData, table, ref result);
                        if (!string.IsNullOrEmpty(res))
                        {
                            return res;
                        }
                        newData = new List<int>();
                    }
                    else
                    {
                        if (data == null)
                        {
                            result.Add(sorted[i]);
                        }
                        else
                        {
                            result.Add(data[sorted[i]]);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Heap-sorts Array in place and returns the starting position of each sorted element. It
        /// fills idx with 0..n-1 and builds a heap from the last parent at n/2 - 1 down to the
        /// root. It then repeatedly swaps the root to the end of the shrinking heap and sifts the
        /// new root down. Swap moves values and indices together, so for [30, 10, 20] ascending the
        /// array ends as [10, 20, 30] and the result is [1, 2, 0]. An empty array gives an empty
        /// list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<int> HeapSortIndices<T>(ref T[] Array, bool asc)
        {
            int length = Array.GetLength(0);
            int[] idx = new int[length];
            for (int i = 0; i < length; i++)
            {
                idx[i] = i;
            }
            for (int i = (length / 2) - 1; i >= 0; i--)
            {
                SiftDown<T>(i, length, ref Array, ref idx, asc);
            }
            for (int i = length - 1; i >= 1; i--)
            {
                Swap<T>(0, i, ref Array, ref idx);
                SiftDown<T>(0, i, ref Array, ref idx, asc);
            }

            return idx.ToList();
        }

        /// <summary>
        /// Moves the element at index down the heap until neither child is ordered before it. end
        /// is the exclusive size of the heap, so children at or past it are ignored. With asc,
        /// IsOrderedBefore favours larger values, so the root holds the largest and the extract
        /// loop leaves the array ascending. Without asc, the smallest rises instead and the result
        /// is descending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SiftDown<T>(int index, int end, ref T[] Array, ref int[] idx, bool asc)
        {
            int left = index * 2 + 1;
            int right = left + 1;
            int root;
            while (left < end)
            {
                try
                {
                    // Only the left child exists when right reaches end. Otherwise the child
                    // ordered first is chosen, with the left preferred when the two compare equal.
                    if (right >= end)
                    {
                        root = left;
                    }
                    else if (IsOrderedBefore(Array[right], Array[left], asc))
                    {
                        root = right;
                    }
                    else
                    {
                        root = left;
                    }

                    if (IsOrderedBefore(Array[root], Array[index], asc))
                    {
                        Swap(index, root, ref Array, ref idx);
                        index = root;
                        left = root * 2 + 1;
                        right = left + 1;
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
        }

        /// <summary>
        /// Decides which of two values belongs higher in the heap. A null first value always counts
        /// as before and a null second value as after, so nulls rise to the root, are moved to the
        /// end first, and land last in either direction. Otherwise the default comparer decides:
        /// with asc the larger value comes first, without asc the smaller, and equal values never
        /// count as before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsOrderedBefore<T>(T e1, T e2, bool asc)
        {
            if (e1 == null)
            {
                return true;
            }
            if (e2 == null)
            {
                return false;
            }
            int value = Comparer<T>.Default.Compare(e1, e2);
            if (asc)
            {
                if (value > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                if (value < 0)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Exchanges two positions in the value array and makes the same exchange in the index
        /// array, keeping each value paired with the position it came from.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Swap<T>(int x, int y, ref T[] Array, ref int[] Indx)
        {
            T temp = Array[x];
            Array[x] = Array[y];
            Array[y] = temp;
            int indTemp = Indx[x];
            Indx[x] = Indx[y];
            Indx[y] = indTemp;
        }

        #endregion Helper methods

        #region Query Enums

        /// <summary>
        /// Maps a string to an AnnotationKind by exact, case-sensitive comparison with
        /// Messages[365] to Messages[374], returning the first match and Unspecified when none
        /// match. The argument is cast to string, so a non-string value throws InvalidCastException
        /// and a null throws NullReferenceException on the Equals call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ConfigParser.AnnotationKind ParseAnnotationKind(object analysis)
        {
            if (((string)analysis).Equals(AnalyticsPanel.Messages[365], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option1;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[366], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option2;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[367], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option3;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[368], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option4;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[369], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option5;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[370], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option6;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[371], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option7;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[372], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option8;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[373], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option9;
            }

            if (((string)analysis).Equals(AnalyticsPanel.Messages[374], StringComparison.Ordinal))
            {
                return ConfigParser.AnnotationKind.Option10;
            }

            return ConfigParser.AnnotationKind.Unspecified;
        }

        /// <summary>
        /// Uses the same exact matching for AlignmentKind, over Messages[365] and Messages[375] to
        /// Messages[379]; Messages[365] selects Option1 here as it does in the other two
        /// exact-match parsers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ConfigParser.AlignmentKind ParseAlignment(object analysis)
        {
            if (((string)analysis).Equals(AnalyticsPanel.Messages[365], StringComparison.Ordinal))
            {
                return ConfigParser.AlignmentKind.Option1;
            }
            else if (((string)analysis).Equals(AnalyticsPanel.Messages[375], StringComparison.Ordinal))
            {
                return ConfigParser.AlignmentKind.Option2;
            }
            else if (((string)analysis).Equals(AnalyticsPanel.Messages[376], StringComparison.Ordinal))
            {
                return ConfigParser.AlignmentKind.Option3;
            }
            else if (((string)analysis).Equals(AnalyticsPanel.Messages[377], StringComparison.Ordinal))
            {
                return ConfigParser.AlignmentKind.Option4;
            }
            else if (((string)analysis).Equals(AnalyticsPanel.Messages[378], StringComparison.Ordinal))
            {
                return ConfigParser.AlignmentKind.Option5;
            }
            else if (((string)analysis).Equals(AnalyticsPanel.Messages[379], StringComparison.Ordinal))
            {
                return ConfigParser.AlignmentKind.Option6;
            }
            else
            {
                return ConfigParser.AlignmentKind.Unspecified;
            }
        }

        /// <summary>
        /// Uses the same exact matching for LineStyle, over Messages[365] and Messages[380] to
        /// Messages[383], with Unspecified for any other text or for an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ConfigParser.LineStyle ParseLineStyle(object model)
        {
            if (((string)model).Equals(AnalyticsPanel.Messages[365], StringComparison.Ordinal))
            {
                return ConfigParser.LineStyle.Option1;
            }

            if (((string)model).Equals(AnalyticsPanel.Messages[380], StringComparison.Ordinal))
            {
                return ConfigParser.LineStyle.Option2;
            }

            if (((string)model).Equals(AnalyticsPanel.Messages[381], StringComparison.Ordinal))
            {
                return ConfigParser.LineStyle.Option3;
            }

            if (((string)model).Equals(AnalyticsPanel.Messages[382], StringComparison.Ordinal))
            {
                return ConfigParser.LineStyle.Option4;
            }

            if (((string)model).Equals(AnalyticsPanel.Messages[383], StringComparison.Ordinal))
            {
                return ConfigParser.LineStyle.Option5;
            }

            return ConfigParser.LineStyle.Unspecified;
        }

        /// <summary>
        /// Picks a ChartType by prefix rather than by whole-string match, so text that merely
        /// starts with an entry matches. The checks run in order from Messages[384] to
        /// Messages[392], so if one entry is a prefix of a later one, the earlier wins and the
        /// later is never reached. A null Graph throws on the first StartsWith call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ConfigParser.ChartType ParseChartType(string Graph)
        {
            if (Graph.StartsWith(AnalyticsPanel.Messages[384], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option1;
            }

            if (Graph.StartsWith(AnalyticsPanel.Messages[385], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option2;
            }

            if (Graph.StartsWith(AnalyticsPanel.Messages[386], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option3;
            }

            if (Graph.StartsWith(AnalyticsPanel.Messages[387], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option4;
            }

            if (Graph.StartsWith(AnalyticsPanel.Messages[388], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option5;
            }

            if (Graph.StartsWith(AnalyticsPanel.Messages[389], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option6;
            }

            if (Graph.StartsWith(AnalyticsPanel.Messages[390], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option7;
            }

            if (Graph.StartsWith(AnalyticsPanel.Messages[391], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option8;
            }

            if (Graph.StartsWith(AnalyticsPanel.Messages[392], StringComparison.Ordinal))
            {
                return ConfigParser.ChartType.Option9;
            }

            return ConfigParser.ChartType.Unspecified;
        }

        #endregion Query Enums

    }
}
