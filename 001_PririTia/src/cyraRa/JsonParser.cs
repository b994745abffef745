/*
 * Parses JSON text with a hand-written recursive-descent reader into nested Hashtable, ArrayList,
 * string, double, bool and null values. While it parses, it also records scalar values into the
 * shared static fields row, rows and columnNames. NextToken and LookAhead split the input into
 * tokens, and ParseValue dispatches to ParseObject, ParseArray, ParseString and ParseNumber. The
 * object and array parsers decide, from rootKeys and selectedColumns, which values become table
 * cells and when a row is closed. Each internal entry point resets the static fields before
 * parsing and reads them afterwards, so a call must finish before another starts. The results come
 * back as a header-plus-rows grid, as fixed five-slot string arrays, or as a single looked-up
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace PririTia.cyraRa
{
    internal class JsonParser
    {
        /// <summary>
        /// Token codes returned by NextToken and LookAhead. TokenNone covers both the end of input
        /// and any character that starts no known token, and every parser treats it as failure.
        /// </summary>
        private const int TokenCurlyOpen = 0;
        private const int TokenCurlyClose = 1;
        private const int TokenSquaredOpen = 2;
        private const int TokenSquaredClose = 3;
        private const int TokenComma = 4;
        private const int TokenString = 5;
        private const int TokenNumber = 6;
        private const int TokenColon = 7;
        private const int TokenTrue = 8;
        private const int TokenFalse = 9;
        private const int TokenNull = 10;
        private const int TokenNone = 11;

        /// <summary>
        /// The row being filled by the parsers. When a column repeats or an array element ends, the
        /// row is moved into rows and a fresh Hashtable takes its place.
        /// </summary>
        static private Hashtable row = null;
        /// <summary>
        /// Finished rows in the order they were closed. The still-open row is not in this list; the
        /// table builders append it as the last line.
        /// </summary>
        static private List<Hashtable> rows = null;
        /// <summary>
        /// Every column name recorded during the parse, in first-seen order. When no columns are
        /// selected, this supplies the header row.
        /// </summary>
        static private List<string> columnNames = null;
        /// <summary>
        /// Column filter. When it is empty, every scalar is recorded. When it has exactly one
        /// entry, each repeat of that column starts a new row.
        /// </summary>
        static private List<string> selectedColumns;
        /// <summary>
        /// Object member names at which capturing starts. A list holding only the raldaDex.g[325]
        /// entry is treated specially by ParseObject.
        /// </summary>
        static private List<string> rootKeys;

        /// <summary>
        /// Turns the top-level object into items. Each member whose value is an array contributes
        /// one string[5] per object element: slot 0 holds the member name, and slots 1 to 4 are
        /// filled from fields chosen by name suffix. Non-object elements and non-array members are
        /// skipped. A null result, a failed parse or a non-object root all give an empty list.
        /// </summary>
        internal static List<string[]> DecodeItemList(string json)
        {
            List<string[]> items = new List<string[]>();

            bool success = true;
            row = new Hashtable();
            rows = new List<Hashtable>();
            columnNames = new List<string>();
            // With this single entry, ParseObject switches capturing and flatten on at the first
            // member it meets. The decoded tree is read here and the rows are not, so this
            // capturing only fills the static fields as a side effect.
            rootKeys = new List<string>() { raldaDex.g[325] };
            bool capturing = false;
            selectedColumns = new List<string>();

            object decoded = JsonDecode(json, ref success, ref rootKeys, capturing);

            if (decoded != null && decoded.GetType() == typeof(Hashtable))
            {
                Hashtable table = (Hashtable)decoded;

                foreach (string groupKey in table.Keys)
                {
                    object groupValue = table[groupKey];
                    if (groupValue != null && groupValue.GetType() == typeof(ArrayList))
                    {
                        foreach (object entry in (ArrayList)groupValue)
                        {
                            if (entry != null && entry.GetType() == typeof(Hashtable))
                            {
                                // Slots that no field matches stay null, and fields matching none
                                // of the suffixes are ignored.
                                string[] item = new string[5];
                                item[0] = groupKey;

                                foreach (string field in ((Hashtable)entry).Keys)
                                {
                                    object fieldValue = ((Hashtable)entry)[field];
                                    string text = null;
                                    if (fieldValue != null)
                                    {
                                        // JSON numbers arrive as double and booleans as bool, so
                                        // the text comes from their ToString, which for double
                                        // follows the current culture.
                                        text = fieldValue.ToString();
                                    }

                                    // The suffix tests run in this order, so a field name ending
                                    // with more than one suffix lands in the first matching slot.
                                    // When several fields match the same slot, the one enumerated
                                    // last wins, and Hashtable enumeration order is not input
                                    // order.
                                    if (field.EndsWith(raldaDex.g[2299]))
                                    {
                                        item[1] = text;
                                    }
                                    else if (field.EndsWith(raldaDex.g[2300]))
                                    {
                                        item[2] = text;
                                    }
                                    else if (field.EndsWith(raldaDex.g[902]))
                                    {
                                        item[3] = text;
                                    }
                                    else if (field.EndsWith(raldaDex.g[2301]))
                                    {
                                        item[4] = text;
                                    }
                                }

                                items.Add(item);
                            }
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Same as the three-argument form with no start keys, so the default single
        /// raldaDex.g[325] root entry is used.
        /// </summary>
        internal static object[,] JsonDecode(string json, string columns)
        {
            return JsonDecode(json, columns, null);
        }

        internal static object[,] JsonDecode(string json, string columns, List<string> startKeys)
        {
            bool success = true;
            row = new Hashtable();
            rows = new List<Hashtable>();
            columnNames = new List<string>();

            // The caller's list is stored in the static field. A null or empty list falls back to
            // the single raldaDex.g[325] entry, which turns on capturing at the first member.
            rootKeys = startKeys;
            if (rootKeys == null || rootKeys.Count == 0)
            {
                rootKeys = new List<string>() { raldaDex.g[325] };
            }
            bool capturing = false;
            selectedColumns = new List<string>();
            if (!string.IsNullOrEmpty(columns))
            {
                // Empty pieces are dropped, so "a,,b" gives two columns. Spaces are kept, so " b"
                // and "b" are different names.
                string[] parts = columns.Split(',');
                for (int i = 0; i < parts.Length; i++)
                {
                    if (!string.IsNullOrEmpty(parts[i]))
                    {
                        selectedColumns.Add(parts[i]);
                    }
                }
            }
            JsonDecode(json, ref success, ref rootKeys, capturing);

            if (selectedColumns.Count > 0)
            {
                int rowCount = rows.Count;
                if (row.Count > 0)
                {
                    rowCount += 1;
                }
                object[,] result = new object[rowCount + 1, selectedColumns.Count];
                for (int col = 0; col < selectedColumns.Count; col++)
                {
                    result[0, col] = selectedColumns[col];
                }
                for (int r = 0; r < rows.Count; r++)
                {
                    Hashtable current = rows[r];
                    for (int col = 0; col < selectedColumns.Count; col++)
                    {
                        if (current.ContainsKey(selectedColumns[col]))
                        {
                            result[r + 1, col] = current[selectedColumns[col]];
                        }
                    }
                }
                if (row.Count > 0)
                {
                    for (int col = 0; col < selectedColumns.Count; col++)
                    {
                        if (row.ContainsKey(selectedColumns[col]))
                        {
                            result[rowCount, col] = row[selectedColumns[col]];
                        }
                    }
                }

                return result;
            }

            // Same layout as the filtered branch, but the columns come from columnNames. When
            // nothing was captured, the result is a single empty header line with zero columns.
            int totalRows = rows.Count;
            if (row.Count > 0)
            {
                totalRows += 1;
            }
            object[,] table = new object[totalRows + 1, columnNames.Count];
            for (int col = 0; col < columnNames.Count; col++)
            {
                table[0, col] = columnNames[col];
            }
            for (int r = 0; r < rows.Count; r++)
            {
                Hashtable current = rows[r];
                for (int col = 0; col < columnNames.Count; col++)
                {
                    if (current.ContainsKey(columnNames[col]))
                    {
                        table[r + 1, col] = current[columnNames[col]];
                    }
                }
            }
            if (row.Count > 0)
            {
                for (int col = 0; col < columnNames.Count; col++)
                {
                    if (row.ContainsKey(columnNames[col]))
                    {
                        table[totalRows, col] = row[columnNames[col]];
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Selecting only the key puts ParseObject and ParseArray into single-column mode during
        /// the parse. The answer, however, comes from searching the decoded tree with FindValue.
        /// Null is returned for null input, a failed parse, a missing key, or a JSON null value; an
        /// object or array value returns its type's ToString text.
        /// </summary>
        internal static string GetValue(string json, string key)
        {
            bool success = true;
            row = new Hashtable();
            rows = new List<Hashtable>();
            columnNames = new List<string>();
            rootKeys = new List<string>();
            rootKeys.Add(raldaDex.g[325]);
            bool capturing = false;
            selectedColumns = new List<string>();
            selectedColumns.Add(key);
            object decoded = JsonDecode(json, ref success, ref rootKeys, capturing);

            if (decoded == null)
            {
                return null;
            }

            object value = FindValue(decoded, key);

            if (value != null)
            {
                return value.ToString();
            }

            return null;
        }
        
        /// <summary>
        /// Depth-first search of the decoded tree. An object's own keys are checked before any
        /// child is entered, so a match at a shallower level of the same branch wins. Children of
        /// an object are visited in Hashtable enumeration order, and array elements in index order.
        /// Scalar and null children are never entered, and the node must not be null.
        /// </summary>
        private static object FindValue(object node, string key)
        {
            if (node.GetType() == typeof(Hashtable))
            {
                Hashtable table = (Hashtable)node;

                if (table.ContainsKey(key))
                {
                    return table[key];
                }
                foreach (string childKey in table.Keys)
                {
                    object child = table[childKey];
                    if (child != null)
                    {
                        if (child.GetType() == typeof(ArrayList) || child.GetType() == typeof(Hashtable))
                        {
                            object found = FindValue(child, key);
                            if (found != null)
                            {
                                return found;
                            }
                        }
                    }
                }
            }
            else if (node.GetType() == typeof(ArrayList))
            {
                foreach (object child in (ArrayList)node)
                {
                    if (child != null)
                    {
                        if (child.GetType() == typeof(ArrayList) || child.GetType() == typeof(Hashtable))
                        {
                            object found = FindValue(child, key);
                            if (found != null)
                            {
                                return found;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gathers every non-null scalar in the tree under its own key, whatever its depth. Each
        /// value goes into a List&lt;string&gt;, List&lt;double&gt; or List&lt;bool&gt; stored in
        /// values. The list type for a key is fixed by the first value seen, so a later value of
        /// another type under the same key fails the cast and throws InvalidCastException. The same
        /// dictionary is filled in place and returned.
        /// </summary>
        private static Dictionary<string, object> CollectFromTable(Dictionary<string, object> values, Hashtable ht)
        {
            foreach (string key in ht.Keys)
            {
                object value = ht[key];
                if (value != null)
                {
                    if (value.GetType() == typeof(ArrayList))
                    {
                        CollectFromList(values, (ArrayList)value);
                    }
                    else if (value.GetType() == typeof(Hashtable))
                    {
                        CollectFromTable(values, (Hashtable)value);
                    }
                    else if (value.GetType() == typeof(string))
                    {
                        if (values.ContainsKey(key))
                        {
                            object existing = values[key];

                            ((List<string>)existing).Add((string)value);
                            values[key] = existing;
                        }
                        else
                        {
                            values.Add(key, new List<string>(){ (string)value });
                        }
                    }
                    else if (value.GetType() == typeof(double))
                    {
                        if (values.ContainsKey(key))
                        {
                            object existing = values[key];

                            ((List<double>)existing).Add((double)value);
                            values[key] = existing;
                        }
                        else
                        {
                            values.Add(key, new List<double>(){ (double)value });
                        }
                    }
                    else if (value.GetType() == typeof(bool))
                    {
                        if (values.ContainsKey(key))
                        {
                            object existing = values[key];

                            ((List<bool>)existing).Add((bool)value);
                            values[key] = existing;
                        }
                        else
                        {
                            values.Add(key, new List<bool>(){ (bool)value });
                        }
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Scalars that sit directly in an array have no key and are not collected; only nested
        /// objects and arrays are entered. For example, ["x",{"k":"v"}] adds only k mapped to
        /// ["v"].
        /// </summary>
        private static Dictionary<string, object> CollectFromList(Dictionary<string, object> values, ArrayList al)
        {
            foreach (object item in al)
            {
                if (item != null)
                {
                    if (item.GetType() == typeof(ArrayList))
                    {
                        CollectFromList(values, (ArrayList)item);
                    }
                    else if (item.GetType() == typeof(Hashtable))
                    {
                        CollectFromTable(values, (Hashtable)item);
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Starts the parse at index 0 with prefix raldaDex.g[325], flatten off and element index
        /// 0. Only the first complete value is read, and any text after it is left unchecked. Null
        /// input returns null with success still true.
        /// </summary>
        private static object JsonDecode(string json, ref bool success, ref List<string> rootKeys, bool capturing)
        {
            success = true;

            bool flatten = false;
            if (json != null)
            {
                char[] chars = json.ToCharArray();
                int position = 0;
                return ParseValue(chars, ref position, ref success, raldaDex.g[325], ref rootKeys, capturing, flatten, 0);
            }

            return null;
        }

        /// <summary>
        /// Peeks at the next token without consuming it. The string, number, object and array
        /// parsers consume their own opening character, while the literal cases are consumed here.
        /// JSON null and a failure both return null, so callers must check success to tell them
        /// apart.
        /// </summary>
        protected static object ParseValue(char[] json, ref int position, ref bool success, string prefix, ref List<string> rootKeys, bool capturing, bool flatten, int arrayIndex)
        {
            switch (LookAhead(json, position))
            {
                case TokenString:
                    return ParseString(json, ref position, ref success);

                case TokenNumber:
                    return ParseNumber(json, ref position, ref success);

                case TokenCurlyOpen:
                    return ParseObject(json, ref position, ref success, prefix, ref rootKeys, capturing, flatten, arrayIndex);

                case TokenSquaredOpen:
                    return ParseArray(json, ref position, ref success, prefix, ref rootKeys, capturing, flatten);

                case TokenTrue:
                    NextToken(json, ref position);
                    return true;

                case TokenFalse:
                    NextToken(json, ref position);
                    return false;

                case TokenNull:
                    NextToken(json, ref position);
                    return null;

                case TokenNone:
                default:
                    success = false;
                    return null;
            }
        }

        /// <summary>
        /// Reads members until '}' and returns them keyed by their raw names. Commas are consumed
        /// wherever they appear, so missing, doubled or trailing commas between members are not
        /// rejected. Running out of input, a missing colon, or a failed key or value sets success
        /// false and returns null.
        /// </summary>
        protected static Hashtable ParseObject(char[] json, ref int position, ref bool success, string prefix, ref List<string> rootKeys, bool capturing, bool flatten, int arrayIndex)
        {
            Hashtable table = new Hashtable();

            NextToken(json, ref position);

            bool done = false;
            while (!done)
            {
                int token = LookAhead(json, position);
                if (token == TokenNone)
                {
                    success = false;
                    return null;
                }
                if (token == TokenComma)
                {
                    NextToken(json, ref position);
                    continue;
                }
                if (token == TokenCurlyClose)
                {
                    NextToken(json, ref position);
                    return table;
                }
                string name = ParseString(json, ref position, ref success);
                if (!success)
                {
                    success = false;
                    return null;
                }
                // key stays the raw member name for the returned table, while name becomes the
                // column path used for capturing.
                string key = name;
                bool rootMatched = false; 
                // capturing and flatten are locals. Once switched on they stay on for the
                // remaining members of this object and are passed into nested values, but they
                // never reach the caller's later siblings. If already capturing, the name is
                // joined to the prefix with raldaDex.g[59]. If rootKeys is the single
                // raldaDex.g[325] entry, capturing starts with flatten. A member named in rootKeys
                // starts capturing for its value only. Otherwise nothing is captured here.
                if (capturing)
                {
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        name = prefix + raldaDex.g[59] + name;
                    }
                }
                else if (rootKeys.Count == 1 && rootKeys[0] == raldaDex.g[325])
                {
                    capturing = true;
                    flatten = true;
                }
                else if (rootKeys.Contains(name))
                {
                    capturing = true;
                    rootMatched = true;
                    name = raldaDex.g[325];
                }
                else
                {
                    name = raldaDex.g[325];
                }
                // NextToken consumes the colon. Any other token, including end of input, fails the
                // whole parse.
                token = NextToken(json, ref position);
                if (token != TokenColon)
                {
                    success = false;
                    return null;
                }
                object value = ParseValue(json, ref position, ref success, name, ref rootKeys, capturing, flatten, arrayIndex);
                if (!success)
                {
                    success = false;
                    return null;
                }
                // Only scalars become cells, because objects and arrays record their own scalars
                // while they are parsed. A JSON null is never recorded.
                if (capturing)
                {
                    if (value != null && value.GetType() != typeof(Hashtable) && value.GetType() != typeof(ArrayList))
                    {
                        string column = name;
                        // Single-column mode makes each occurrence its own row. For example, "id"
                        // seen three times gives two finished rows plus an open row, which is
                        // three data lines in the grid.
                        if (selectedColumns.Count == 1 && selectedColumns.Contains(column))
                        {
                            if (row.ContainsKey(column))
                            {
                                rows.Add(row);
                                row = new Hashtable();
                            }
                            row[column] = value;
                            if (!columnNames.Contains(column))
                            {
                                columnNames.Add(column);
                            }
                        }
                        else if (selectedColumns.Count == 0 || selectedColumns.Contains(column))
                        {
                            if (row.ContainsKey(column))
                            {
                                if (flatten)
                                {
                                    // Counts up from 1 while column plus "-" plus the suffix is
                                    // already a key, stopping once the suffix passes 999999.
                                    int suffix = 1;
                                    while (row.ContainsKey(column + "-" + suffix.ToString()))
                                    {
                                        if (suffix > 999999)
                                        {
                                            break;
                                        }
                                        suffix += 1;
                                    }
                                    row[column + raldaDex.g[1416] + suffix.ToString()] = value;
                                    if (!columnNames.Contains(column + "-" + suffix.ToString()))
                                    {
                                        columnNames.Add(column + "-" + suffix.ToString());
                                    }
                                }
                                else
                                {
                                    rows.Add(row);
                                    row = new Hashtable();
                                    row[column] = value;
                                    if (!columnNames.Contains(column))
                                    {
                                        columnNames.Add(column);
                                    }
                                }
                            }
                            else
                            {
                                row[column] = value;
                                if (!columnNames.Contains(column))
                                {
                                    columnNames.Add(column);
                                }
                            }
                        }
                    }
                    // A member matched by rootKeys captures only its own value. Clearing the flag
                    // makes the next sibling go through the rootKeys test again.
                    if (capturing && rootMatched)
                    {
                        capturing = false;
                    }
                }
                // For duplicate member names, the last value overwrites the earlier ones in the
                // returned table.
                table[key] = value;
            }
            return table;
        }

        /// <summary>
        /// Reads elements until ']'. Commas are consumed wherever they appear, as in ParseObject.
        /// When not flattening, each comma and the closing bracket close the open row, so each
        /// element's captured values form their own row.
        /// </summary>
        protected static ArrayList ParseArray(char[] json, ref int position, ref bool success, string prefix, ref List<string> rootKeys, bool capturing, bool flatten)
        {
            ArrayList list = new ArrayList();
            int itemIndex = 0;
            NextToken(json, ref position);

            bool done = false;
            while (!done)
            {
                int token = LookAhead(json, position);
                if (token == TokenNone)
                {
                    success = false;
                    return null;
                }
                if (token == TokenComma)
                {
                    NextToken(json, ref position);
                    if (row.Count > 0 && !flatten)
                    {
                        rows.Add(row);
                        row = new Hashtable();
                    }
                    continue;
                }
                if (token == TokenSquaredClose)
                {
                    NextToken(json, ref position);
                    if (row.Count > 0 && !flatten)
                    {
                        rows.Add(row);
                        row = new Hashtable();
                    }
                    break;
                }
                // Scalar elements are recorded under the array's own column path.
                string column = prefix;

                object item = null;
                // Nested values receive the current capturing flag for both their capturing and
                // flatten arguments, so everything inside a captured array is flattened. The
                // element index is passed on only when this array is itself flattening.
                if (!flatten)
                {
                    item = ParseValue(json, ref position, ref success, column, ref rootKeys, capturing, capturing, 0);
                }
                else
                {
                    item = ParseValue(json, ref position, ref success, column, ref rootKeys, capturing, capturing, itemIndex);
                }

                if (!success)
                {
                    return null;
                }
                if (capturing)
                {
                    if (item != null && item.GetType() != typeof(Hashtable) && item.GetType() != typeof(ArrayList))
                    {
                        // While flattening, the first element keeps the bare name and later ones
                        // get raldaDex.g[1416] plus their index; for example, element 2 becomes
                        // column + raldaDex.g[1416] + "2".
                        if (flatten && itemIndex > 0)
                        {
                            column = column + raldaDex.g[1416] + itemIndex.ToString();
                        }

                        if (selectedColumns.Count == 1 && selectedColumns.Contains(column))
                        {
                            if (row.ContainsKey(column))
                            {
                                rows.Add(row);
                                row = new Hashtable();
                            }
                            row[column] = item;
                            if (!columnNames.Contains(column))
                            {
                                columnNames.Add(column);
                            }
                        }
                        else if (selectedColumns.Count == 0 || selectedColumns.Contains(column))
                        {
                            if (row.ContainsKey(column))
                            {
                                if (flatten)
                                {
                                    // For example, if the row already holds "x" and "x-1", the
                                    // probe finds "x-1" taken, moves to 2, and stores the item
                                    // under "x-2".
                                    int suffix = 1;
                                    while (row.ContainsKey(column + "-" + suffix.ToString()))
                                    {
                                        if (suffix > 999999)
                                        {
                                            break;
                                        }
                                        suffix += 1;
                                    }
                                    row[column + "-" + suffix.ToString()] = item;
                                    if (!columnNames.Contains(column + "-" + suffix.ToString()))
                                    {
                                        columnNames.Add(column + "-" + suffix.ToString());
                                    }
                                }
                                else
                                {
                                    rows.Add(row);
                                    row = new Hashtable();
                                    row[column] = item;
                                    if (!columnNames.Contains(column))
                                    {
                                        columnNames.Add(column);
                                    }
                                }
                            }
                            else
                            {
                                row[column] = item;
                                if (!columnNames.Contains(column))
                                {
                                    columnNames.Add(column);
                                }
                            }
                        }
                    }
                }

                // The index counts every element, including nulls and nested objects or arrays, so
                // the suffixes follow element positions.
                itemIndex++;
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Skips whitespace and consumes one character as the opening quote without checking it,
        /// then reads up to the next unescaped quote. Reaching the end first sets success false and
        /// returns null. An escape letter with no branch below adds nothing, so the backslash and
        /// that letter are both dropped.
        /// </summary>
        protected static string ParseString(char[] json, ref int position, ref bool success)
        {
            StringBuilder sb = new StringBuilder();
            EatWhitespace(json, ref position);
            char c = json[position++];

            bool done = false;
            while (!done)
            {
                if (position == json.Length)
                {
                    break;
                }
                c = json[position++];
                if (c == '\"')
                {
                    done = true;
                    break;
                }
                if (c == '\\')
                {
                    if (position == json.Length)
                    {
                        break;
                    }
                    c = json[position++];
                    if (c == '\"')
                    {
                        sb.Append('\"');
                    }
                    else if (c == '\\')
                    {
                        sb.Append('\\');
                    }
                    else if (c == '/')
                    {
                        sb.Append('/');
                    }
                    else if (c == 'b')
                    {
                        sb.Append('\b');
                    }
                    else if (c == 'f')
                    {
                        sb.Append('\f');
                    }
                    else if (c == 'n')
                    {
                        sb.Append('\n');
                    }
                    else if (c == 'r')
                    {
                        sb.Append('\r');
                    }
                    else if (c == 't')
                    {
                        sb.Append('\t');
                    }
                    else if (c == 'u')
                    {
                        int remaining = json.Length - position;
                        if (remaining < 4)
                        {
                            break;
                        }
                        string hex = new string(json, position, 4);
                        uint codePoint;
                        // success is set by the hex parse itself. If the hex does not parse, the
                        // call ends at once with success false and returns raldaDex.g[325].
                        if (!(success = uint.TryParse(
                                hex,
                                NumberStyles.HexNumber,
                                CultureInfo.InvariantCulture,
                                out codePoint)))
                        {
                            return raldaDex.g[325];
                        }

                        try
                        {
                            // Each escape yields one UTF-16 unit. A surrogate pair written as two
                            // escapes is appended as two units in order, so the pair is rebuilt in
                            // the result.
                            string text = ((char)codePoint).ToString();
                            sb.Append(text);
                            position = position + 4;
                        }
                        catch
                        {
                            sb.Append("\\u");
                        }
                    }
                }
                else
                {
                    sb.Append(c);
                }
            }
            if (!done)
            {
                success = false;
                return null;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Takes the longest run of characters listed in raldaDex.g[985] and parses it with
        /// NumberStyles.Any in the invariant culture. If parsing fails, success becomes false and 0
        /// is returned, but position still moves past the run.
        /// </summary>
        protected static double ParseNumber(char[] json, ref int position, ref bool success)
        {
            EatWhitespace(json, ref position);
            int lastIndex = GetLastIndexOfNumber(json, position);
            int length = lastIndex - position + 1;
            string numberText = new string(json, position, length);
            double number;
            success = double.TryParse(numberText, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
            position = lastIndex + 1;
            return number;
        }

        /// <summary>
        /// Returns the index of the last character in the run, or position - 1 when the first
        /// character is not in the set. In that case the caller's length is 0 and the parse fails.
        /// </summary>
        protected static int GetLastIndexOfNumber(char[] json, int position)
        {
            int lastIndex = position;
            while (lastIndex < json.Length)
            {
                if (raldaDex.g[985].IndexOf(json[lastIndex]) == -1)
                {
                    break;
                }
                lastIndex++;
            }
            return lastIndex - 1;
        }

        /// <summary>
        /// Only space, tab, newline and carriage return are skipped.
        /// </summary>
        protected static void EatWhitespace(char[] json, ref int position)
        {
            while (position < json.Length)
            {
                if (" \t\n\r".IndexOf(json[position]) == -1)
                {
                    break;
                }
                position++;
            }
        }

        /// <summary>
        /// Works on a copy of the index, so the caller's position does not move.
        /// </summary>
        protected static int LookAhead(char[] json, int position)
        {
            int savedPosition = position;
            return NextToken(json, ref savedPosition);
        }

        /// <summary>
        /// Skips whitespace and consumes single-character tokens. For a digit or '-', only the
        /// first character is consumed, and ParseNumber rescans from the caller's own index.
        /// </summary>
        protected static int NextToken(char[] json, ref int position)
        {
            EatWhitespace(json, ref position);
            if (position == json.Length)
            {
                return TokenNone;
            }
            char c = json[position++];
            if (c == '{')
            {
                return TokenCurlyOpen;
            }
            if (c == '}')
            {
                return TokenCurlyClose;
            }
            if (c == '[')
            {
                return TokenSquaredOpen;
            }
            if (c == ']')
            {
                return TokenSquaredClose;
            }
            if (c == ',')
            {
                return TokenComma;
            }
            if (c == '"')
            {
                return TokenString;
            }
            if (c == ':')
            {
                return TokenColon;
            }
            if (c == '0' || c == '1' || c == '2' || c == '3' || c == '4' || c == '5' || c == '6' || c == '7' || c == '8' || c == '9' || c == '-')
            {
                return TokenNumber;
            }
            // Steps back so the literal checks start at this character. If no literal matches,
            // TokenNone is returned with position on that character. The checks do not look at the
            // character after a literal, so "trueX" yields true and leaves the X for the next
            // read.
            position--;
            int remaining = json.Length - position;
            if (remaining >= 5)
            {
                if (json[position] == 'f' && json[position + 1] == 'a' && json[position + 2] == 'l' && json[position + 3] == 's' && json[position + 4] == 'e')
                {
                    position = position + 5;
                    return TokenFalse;
                }
            }
            if (remaining >= 4)
            {
                if (json[position] == 't' && json[position + 1] == 'r' && json[position + 2] == 'u' && json[position + 3] == 'e')
                {
                    position = position + 4;
                    return TokenTrue;
                }
            }
            if (remaining >= 4)
            {
                if (json[position] == 'n' && json[position + 1] == 'u' && json[position + 2] == 'l' && json[position + 3] == 'l')
                {
                    position = position + 4;
                    return TokenNull;
                }
            }
            return TokenNone;
        }
    }
}
