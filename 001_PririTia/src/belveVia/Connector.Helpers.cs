/*
 * Gives Connector helpers for reading JSON values, Base64url and URL encoding, and
 * percent-decoding. It also sorts DataFrame rows by several columns and keeps a name/value options
 * store. SortByColumns copies one column's values and passes them to HeapSort, which uses SiftDown
 * and Precedes to order them while tracking each value's original position. Runs of equal values
 * are then sorted again by the next column, recursively. LoadOptions fills ConnectorOptions from a
 * file only while the dictionary is empty, GetOption and SetOption work on it in memory, and
 * SaveOptions writes it back to the same path as key=value lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PririTia.belveVia
{
    internal partial class Connector
    {
        /// <summary>
        /// Expects the decoder to return a two-row table, with keys in row 0 and values in row 1 of
        /// each column. Returns the value of the first column whose key equals key, or null when
        /// the table has another shape or no column matches.
        /// </summary>
        internal static string GetJsonValue(string key, string json)
        {
            JsonTableDecoder c = new JsonTableDecoder();
            object[,] xib = c.JsonDecode(json, string.Empty, key);
            if (xib != null && xib.GetLength(0) == 2)
            {
                for (int i = 0; i < xib.GetLength(1); i++)
                {
                    if (xib[0, i].ToString() == key) return xib[1, i].ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the first cell of every row of the decoded table, keeping null cells as null
        /// entries. A null table or one with a single row gives null, not an empty list.
        /// </summary>
        internal static List<string> GetJsonList(string key, string json)
        {
            JsonTableDecoder c = new JsonTableDecoder();
            object[,] xib = c.JsonDecode(json, key);
            List<string> lst = new List<string>();
            if (xib != null && xib.GetLength(0) > 1)
            {
                for (int i = 0; i < xib.GetLength(0); i++) lst.Add(xib[i, 0]?.ToString());
                return lst;
            }
            return null;
        }

        /// <summary>
        /// Produces Base64 with the URL-safe alphabet and no padding. For example, "a" becomes
        /// "YQ==" and then "YQ".
        /// </summary>
        internal static string Base64UrlEncode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }

        internal static string UrlEncode(string value)
        {
            return UrlEncode(value, false);
        }

        /// <summary>
        /// Null and empty input both give an empty string. In strict mode, one further substitution
        /// from the aeCore.g table is applied after standard escaping.
        /// </summary>
        internal static string UrlEncode(string value, bool strict)
        {
            
            if (string.IsNullOrEmpty(value)) return string.Empty;
            value = Uri.EscapeDataString(value);
            if (strict) value = value.Replace(aeCore.g[207], aeCore.g[208]);
            return value;
        }

        /// <summary>
        /// A char of 255 or less is stored as a single raw byte. Higher chars are encoded with e.
        /// The bytes are collected here and only turned back into text at the end of UrlDecode.
        /// </summary>
        internal static void AppendCharBytes(System.Collections.IList buf, char ch, Encoding e)
        {
            if (ch > 255)
            {
                foreach (byte data in e.GetBytes(new[] { ch })) buf.Add(data);
            }
            else
            {
                buf.Add((byte)ch);
            }
        }

        /// <summary>
        /// Reads count hex digits starting at offset, most significant first. For example, "4A"
        /// gives 4*16 + 10 = 74. Any non-ASCII or non-hex char makes the whole result -1. Callers
        /// check that the range fits in str.
        /// </summary>
        internal static int GetInt(string str, int offset, int count)
        {
            int ret = 0;
            int end = count + offset;
            for (int i = offset; i < end; ++i)
            {
                char c = str[i];
                if (c > 127) return -1;
                int current = GetHexValue((byte)c);
                if (current == -1) return -1;
                ret = (ret << 4) + current;
            }
            return ret;
        }

        internal static int GetHexValue(byte b)
        {
            char c = (char)b;
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            return -1;
        }

        /// <summary>
        /// Decodes with UTF-8, so escaped byte sequences such as "%C3%A9" join back into one
        /// character.
        /// </summary>
        internal static string UrlDecode(string str)
        {
            return UrlDecode(str, Encoding.UTF8);
        }

        internal static string UrlDecode(string s, Encoding e)
        {
            // A string with no '%' or '+' is returned unchanged, without building a byte buffer.
            if (s == null) return null;
            if (!s.Contains('%') && !s.Contains('+')) return s;
            if (e == null) e = Encoding.UTF8;
            var len = s.Length;
            ArrayList bytes = new ArrayList();
            int xchar;
            char ch;
            for (int i = 0; i < len; i++)
            {
                ch = s[i];
                // A '%' directly followed by another '%', or too close to the end to hold two
                // digits, falls through and is kept as a literal '%'.
                if (ch == '%' && i + 2 < len && s[i + 1] != '%')
                {
                    // "%uXXXX" needs four hex digits after the 'u'. The code point goes through
                    // AppendCharBytes, so one above 255 is encoded with e and a lower one becomes
                    // a single byte. When the digits are invalid, only the '%' is emitted and the
                    // rest is read as ordinary text.
                    if (s[i + 1] == 'u' && i + 5 < len)
                    {
                        xchar = GetInt(s, i + 2, 4);
                        if (xchar != -1)
                        {
                            AppendCharBytes(bytes, (char)xchar, e);
                            i += 5;
                        }
                        else
                        {
                            AppendCharBytes(bytes, '%', e);
                        }
                    }
                    else if ((xchar = GetInt(s, i + 1, 2)) != -1)
                    {
                        AppendCharBytes(bytes, (char)xchar, e);
                        i += 2;
                    }
                    else
                    {
                        AppendCharBytes(bytes, '%', e);
                    }
                    continue;
                }
                if (ch == '+')
                {
                    AppendCharBytes(bytes, ' ', e);
                    continue;
                }
                AppendCharBytes(bytes, ch, e);
            }

            byte[] buf = (byte[])bytes.ToArray(typeof(byte));
            bytes = null;
            return e.GetString(buf);
        }

        /// <summary>
        /// Appends table row indices to result, ordered by sortColumns[level] and then by later
        /// columns within ties. rows is null at the top level, meaning all table rows; deeper calls
        /// pass the row indices of one tie group. If the column index is past the last column,
        /// nothing is added for these rows. Returns an error text passed up from deeper levels,
        /// otherwise null.
        /// </summary>
        private string SortByColumns(List<int> rows, DataFrame table, ref List<int> result, int level, List<int> sortColumns, Dictionary<int, bool> descending)
        {
            if (level > sortColumns.Count - 1) return null;
            int cindex = sortColumns[level];
            bool isDesc = false;
            if (descending.ContainsKey(cindex)) isDesc = descending[cindex];

            if (cindex >= table.ColumnNames.Count) return null;
            int ctype = table.GetColumnType(cindex);
            List<int> order = new List<int>();
            string[] cvs = new string[0];
            double?[] cdv = new double?[0];
            int ctype2 = 0;
            // Type 1 and any unknown type sort as text, type 2 as numbers, and type 3 by values
            // converted to numbers. ctype2 records only whether text or number arrays are compared
            // when tie groups are found below.
            if (ctype == 1)
            {
                ctype2 = 1;
                // For a column with this label, the listed values are replaced by their mapped
                // values before sorting, so the mapping decides their order. Values that are not
                // in the map are sorted as they are.
                if (table.GetColumnLabel(cindex) == aeCore.g[1827])
                {
                    var examples1 = new Dictionary<string, string>();
                    examples1.Add(aeCore.g[1828], aeCore.g[652]);
                    examples1.Add(aeCore.g[1829], aeCore.g[1830]);
                    examples1.Add(aeCore.g[1831], aeCore.g[1832]);
                    examples1.Add(aeCore.g[1833], aeCore.g[1834]);
                    examples1.Add(aeCore.g[1835], aeCore.g[1836]);
                    examples1.Add(aeCore.g[1837], aeCore.g[1838]);
                    examples1.Add(aeCore.g[1839], aeCore.g[1840]);
                    if (rows == null)
                    {
                        cvs = new string[table.RowCount];
                        for (int j = 0; j < table.RowCount; j++)
                        {
                            string str = table.AekqZX[cindex][j];
                            if (str != null && examples1.ContainsKey(str)) cvs[j] = examples1[str];
                            else cvs[j] = str;
                        }
                    }
                    else
                    {
                        cvs = table.GetTextColumnRows(cindex, rows);
                        for (int i = 0; i < cvs.Count(); i++)
                        {
                            string str = cvs[i];
                            if (str != null && examples1.ContainsKey(str)) cvs[i] = examples1[str];
                        }
                    }
                }
                else if (rows == null) cvs = (string[])table.GetTextColumn(cindex).ToArray().Clone();
                else cvs = table.GetTextColumnRows(cindex, rows);

                // HeapSort rearranges cvs in place, so cvs[i] below is the i-th value in sorted
                // order, and order[i] is that value's position in the unsorted input.
                order = HeapSort<string>(ref cvs, isDesc);
            }
            else if (ctype == 2)
            {
                ctype2 = 2;
                if (rows == null) cdv = (double?[])table.GetNumberColumn(cindex).ToArray().Clone();
                else cdv = table.GetNumberColumnRows(cindex, rows);
                order = HeapSort<double?>(ref cdv, isDesc);
            }
            else if (ctype == 3)
            {
                ctype2 = 2;
                if (rows == null) cdv = (double?[])table.ColumnAsNumbers(cindex).ToArray().Clone();
                else cdv = table.ColumnRowsAsNumbers(cindex, rows);
                order = HeapSort<double?>(ref cdv, isDesc);
            }
            else
            {
                ctype2 = 1;
                if (rows == null) cvs = (string[])table.GetTextColumn(cindex).ToArray().Clone();
                else cvs = table.GetTextColumnRows(cindex, rows);
                order = HeapSort<string>(ref cvs, isDesc);
            }

            // Walks the sorted values and builds runs of equal neighbours. For example, with rows
            // null and values [b, a, b], ascending gives cvs [a, b, b] and an order such as [1, 0,
            // 2]. Row 1 goes straight to result, and rows 0 and 2 form a group. That group is
            // sorted by the next column, or appended in heap order at the last level.
            List<int> group = new List<int>();
            for (int i = 0; i < order.Count; i++)
            {
                bool sameAsNext = false;
                if (i < order.Count - 1)
                {
                    if (ctype2 == 1)
                    {
                        if (cvs[i] == cvs[i + 1]) sameAsNext = true;
                    }
                    else if (ctype2 == 2)
                    {
                        // Nullable equality treats two nulls as equal, so rows with missing
                        // numbers form one tie group.
                        if (cdv[i] == cdv[i + 1]) sameAsNext = true;
                    }
                }
                if (sameAsNext)
                {
                    if (rows == null) group.Add(order[i]);
                    else group.Add((rows)[order[i]]);
                }
                else
                {
                    if (group.Count > 0)
                    {
                        if (rows == null) group.Add(order[i]);
                        else group.Add((rows)[order[i]]);
                        if (level < sortColumns.Count - 1)
                        {
                            string error = SortByColumns(group, table, ref result, level + 1, sortColumns, descending);
                            if (!string.IsNullOrEmpty(error)) return error;
                        }
                        else
                        {
                            foreach (int tt in group) result.Add(tt);
                        }
                        group = new List<int>();
                    }
                    else
                    {
                        if (rows == null) result.Add(order[i]);
                        else result.Add((rows)[order[i]]);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts values in place and returns v1, where v1[p] is the original index of the value
        /// that ends up at position p. The sort is not stable, so equal values can come out in any
        /// relative order.
        /// </summary>
        private List<int> HeapSort<T>(ref T[] values, bool descending)
        {
            int n = values.GetLength(0);
            int[] v1 = new int[n];
            for (int i = 0; i < n; i++) v1[i] = i;
            for (int i = n / 2 - 1; i >= 0; i--) SiftDown(i, n, ref values, ref v1, descending);
            for (int i = n - 1; i >= 1; --i)
            {
                // Moves the current root to the end of the unsorted part. Because the heap keeps
                // the value that Precedes all others at the root, the sorted result runs opposite
                // to the Precedes order. With descending off the larger value precedes, so the
                // array ends up ascending.
                Aex7vwy(0, i, ref values, ref v1);
                SiftDown(0, i, ref values, ref v1, descending);
            }
            return v1.ToList();
        }

        /// <summary>
        /// Moves values[node] down the heap made of the first count entries. The children of node
        /// are at 2*node+1 and 2*node+2. The child that Precedes the other is swapped up while it
        /// also Precedes the current node, and index is permuted in the same steps.
        /// </summary>
        private void SiftDown<T>(int node, int count, ref T[] values, ref int[] index, bool descending)
        {
            int i = node * 2 + 1;
            int j = i + 1;
            while (true)
            {
                try
                {
                    if (i >= count) break;
                    int k;
                    if (j >= count) k = i;
                    else if (Precedes(values[j], values[i], descending)) k = j;
                    else k = i;
                    if (Precedes(values[k], values[node], descending))
                    {
                        Aex7vwy(node, k, ref values, ref index);
                        node = k;
                        i = node * 2 + 1;
                        j = i + 1;
                    }
                    else break;
                }
                catch
                {

                }

            }
        }

        /// <summary>
        /// A null first value precedes everything, including another null, and a null second value
        /// never precedes. The root therefore collects nulls, and HeapSort moves them to the end of
        /// the array in both directions. With descending set, the smaller value precedes, which
        /// gives a descending array.
        /// </summary>
        private bool Precedes<T>(T first, T second, bool descending)
        {
            if (first == null) return true;
            if (second == null) return false;
            int resPlus = Comparer<T>.Default.Compare(first, second);
            if (descending)
            {
                if (resPlus < 0) return true;
                else return false;
            }
            else
            {
                if (resPlus > 0) return true;
                else return false;
            }
        }

        internal void LoadOptions()
        {
            // Loads only when a user root exists and no options are held yet, so later calls keep
            // the values already in memory.
            if (string.IsNullOrEmpty(aeCore.UserRoot)) return;
            if (ConnectorOptions.Count > 0) return;
            string optionsFile = aeCore.CombinePath(aeCore.UserRoot, AeX7x2jV);
            ConnectorOptions.Clear();
            try
            {
                if (aeCore.Aek9jKg(optionsFile))
                {
                    List<string> lnlst = aeCore.AeJVbV(optionsFile);
                    for (int i = 0; i < lnlst.Count; i++)
                    {
                        string ln = lnlst[i];
                        // Splits at the first '=', so a value may itself contain '='. Lines
                        // without '=' or with an empty value are skipped, and a key that appears
                        // again overwrites the earlier value.
                        if (ln.Contains(char.ToString('=')))
                        {
                            string optName = ln.Substring(0, ln.IndexOf('='));
                            string optValue = ln.Substring(ln.IndexOf('=') + 1);
                            if (!string.IsNullOrEmpty(optValue))
                            {
                                if (ConnectorOptions.ContainsKey(optName)) ConnectorOptions[optName] = optValue;
                                else ConnectorOptions.Add(optName, optValue);
                            }
                        }
                    }
                }
                else
                {
                    // When the check on the options file fails, six default pairs are used
                    // instead. An exception during reading is swallowed, which leaves whatever was
                    // loaded before it.
                    ConnectorOptions.Add(aeCore.g[3763], aeCore.g[3764]);
                    ConnectorOptions.Add(aeCore.g[3765], aeCore.g[3766]);
                    ConnectorOptions.Add(aeCore.g[3767], aeCore.g[3768]);
                    ConnectorOptions.Add(aeCore.g[3769], aeCore.g[3770]);
                    ConnectorOptions.Add(aeCore.g[3771], aeCore.g[3772]);
                    ConnectorOptions.Add(aeCore.g[3773], aeCore.g[3774]);
                }
            }
            catch { }
            return;
        }

        internal void SaveOptions()
        {
            if (string.IsNullOrEmpty(aeCore.UserRoot)) return;
            string optionsFile = aeCore.CombinePath(aeCore.UserRoot, AeX7x2jV);
            List<string> savelns = new List<string>();
            // Writes one key=value line per entry. A pair with an empty value is written, but
            // LoadOptions skips it on the next load.
            foreach (string key in ConnectorOptions.Keys) savelns.Add(key + '=' + ConnectorOptions[key]);
            aeCore.Aej4x8by(optionsFile, savelns);
        }

        internal string GetOption(string key)
        {
            try
            {
                if (ConnectorOptions.ContainsKey(key)) return ConnectorOptions[key];
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Adds or overwrites the option in memory only. It is not written to the file until
        /// SaveOptions runs.
        /// </summary>
        internal void SetOption(string option, string value)
        {
            if (ConnectorOptions.ContainsKey(option)) ConnectorOptions[option] = value;
            else ConnectorOptions.Add(option, value);
        }

        /// <summary>
        /// dic maps a column key to its column index in xvh. Returns the cell in row r as text, or
        /// null when the key is unknown or the cell is null.
        /// </summary>
        private static string GetCellValue(Dictionary<string, int> dic, object[,] xvh, string key, int r)
        {
            if (dic.ContainsKey(key) && xvh[r, dic[key]] != null) return xvh[r, dic[key]].ToString();
            return null;
        }
    }
}
