/*
 * A hand-written recursive-descent JSON reader that builds Hashtable objects, ArrayList arrays,
 * and string, double, bool or null scalars. While parsing, it also flattens the scalar values it
 * finds into rows of a table. Each entry point (ParseTable, the two internal jsonDecode overloads
 * and jsonGetValue) first resets the static row, rows, allColumns, lstFields and pathSelectors
 * fields. It then calls the private jsonDecode, which starts ParseValue at index 0. ParseObject
 * and ParseArray recurse through ParseValue, write captured scalars into the shared current row,
 * and push that row onto rows when a key repeats or an array element ends. NextToken and LookAhead
 * tokenize a char array through one shared ref index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PririTia.melnoMex
{
    class JsonTableParser
    {
        /// <summary>
        /// Codes returned by NextToken. ParseValue switches on the raw numbers 5, 6, 0, 2, 8, 9 and
        /// 10, which match these constants. TOKEN_NONE means end of input or a character that
        /// starts no token.
        /// </summary>
        const int TOKEN_NONE = 11;
        const int TOKEN_CURLY_OPEN = 0;
        const int TOKEN_CURLY_CLOSE = 1;
        const int TOKEN_SQUARED_OPEN = 2;
        const int TOKEN_SQUARED_CLOSE = 3;
        const int TOKEN_COLON = 7;
        const int TOKEN_COMMA = 4;
        const int TOKEN_STRING = 5;
        const int TOKEN_NUMBER = 6;
        const int TOKEN_TRUE = 8;
        const int TOKEN_FALSE = 9;
        const int TOKEN_NULL = 10;

        /// <summary>
        /// The row currently being filled during a parse. Keys are column names and values are
        /// captured scalars. It is pushed onto rows and replaced whenever a row boundary is
        /// reached.
        /// </summary>
        private static Hashtable row;
        /// <summary>
        /// Finished rows in the order they were closed. The row still open when parsing ends is not
        /// in this list, so the table builders add it separately.
        /// </summary>
        private static List<Hashtable> rows;
        /// <summary>
        /// Every captured column name, added only on first sight, so it never holds duplicates.
        /// </summary>
        private static List<string> allColumns; // holds all columns in order of appearance
        /// <summary>
        /// Column filter read by ParseObject and ParseArray. When empty, every captured scalar key
        /// is kept. With exactly one entry, each repeat of that key starts a new row. Otherwise
        /// only listed keys are kept.
        /// </summary>
        private static List<string> lstFields;
        /// <summary>
        /// Key names that switch capture on for their value. The single entry raldaDex.g[325]
        /// instead means capture starts at the first key of each object reached.
        /// </summary>
        private static List<string> pathSelectors;
        /// <summary>
        /// Decodes json, then for each top-level key whose value is an array, emits one string[5]
        /// per object element. Slot 0 holds the top-level key. Slots 1 to 4 hold the ToString of
        /// element keys ending with four suffix entries from raldaDex.g. A suffix with no matching
        /// key leaves its slot null. Non-object elements and non-array top-level values are
        /// skipped.
        /// </summary>
        internal static List<string[]> ParseTable(string json)
        {
            List<string[]> lstRows = new List<string[]>();
            bool success = true;
            row = new Hashtable();
            rows = new List<Hashtable>();
            allColumns = new List<string>();
            // With the default selector and an empty lstFields, the parse captures every column,
            // but this method reads only the returned object tree.
            pathSelectors = new List<string>(new string[] { raldaDex.g[325] });
            bool breadthFirstScan = false;
            lstFields = new List<string>();
            object jObj = jsonDecode(json, ref success, ref pathSelectors, breadthFirstScan);
            // The exact type comparison means only a top-level JSON object is walked. A top-level
            // array, a scalar or a failed parse gives an empty list.
            if (jObj != null && jObj.GetType() == typeof(Hashtable))
            {
                int count = ((Hashtable)jObj).Count;
                foreach (string s in ((Hashtable)jObj).Keys)
                {
                    object o = ((Hashtable)jObj)[s];
                    if (o != null && o.GetType() == typeof(ArrayList))
                    {
                        foreach (object item in (ArrayList)o)
                        {
                            if (item != null && item.GetType() == typeof(Hashtable))
                            {
                                // This local array hides the static row field inside the loop.
                                // Each element gets a fresh array, so no values leak between rows.
                                string[] row = new string[5];
                                row[0] = s;
                                foreach (string rs in ((Hashtable)item).Keys)
                                {
                                    object ro = ((Hashtable)item)[rs];
                                    string st = null;
                                    if (ro != null)
                                    {
                                        st = ro.ToString();
                                    }
                                    // The else-if order sends a key matching several suffixes to
                                    // the earliest slot. If two keys match the same suffix, the
                                    // one enumerated last from the Hashtable wins, and Hashtable
                                    // order is not defined.
                                    if (rs.EndsWith(raldaDex.g[2299]))
                                    {
                                        row[1] = st;
                                    }
                                    else if (rs.EndsWith(raldaDex.g[2300]))
                                    {
                                        row[2] = st;
                                    }
                                    else if (rs.EndsWith(raldaDex.g[902]))
                                    {
                                        row[3] = st;
                                    }
                                    else if (rs.EndsWith(raldaDex.g[2301]))
                                    {
                                        row[4] = st;
                                    }
                                }
                                lstRows.Add(row);
                            }
                        }
                    }
                }
            }

            return lstRows;
        }

        /// <summary>
        /// Passing null paths makes the three-argument overload fall back to the default selector.
        /// </summary>
        internal static object[,] jsonDecode(string json, string excludedPaths)
        {
            return jsonDecode(json, excludedPaths, null);
        }
        /// <summary>
        /// Returns a 2D array whose row 0 holds headers and whose later rows hold captured values.
        /// The comma-separated entries of excludedPaths become lstFields. That list is the set of
        /// columns ParseObject and ParseArray keep, and here it also fixes the output columns and
        /// their order. Cells for fields never seen stay null.
        /// </summary>
        internal static object[,] jsonDecode(string json, string excludedPaths, List<string> paths)
        {
            bool success = true;
            row = new Hashtable();
            rows = new List<Hashtable>();
            allColumns = new List<string>();
            pathSelectors = paths;
            // A null or empty list falls back to the default selector, so capture starts at the
            // first key of each object.
            if (pathSelectors == null || pathSelectors.Count == 0)
            {
                pathSelectors = new List<string>(new string[] { raldaDex.g[325] });
            }
            bool breadthFirstScan = false;
            lstFields = new List<string>();
            if (!string.IsNullOrEmpty(excludedPaths))
            {
                // Empty pieces are dropped and nothing is trimmed. For example, "a,,b" gives
                // ["a","b"], while "a, b" keeps " b" with its leading space.
                string[] excludedFieldsTmp = excludedPaths.Split(',');
                foreach (string s in excludedFieldsTmp)
                {
                    if (!string.IsNullOrEmpty(s)) lstFields.Add(s);
                }
            }
            // The returned tree is ignored. The output is built only from the rows, row and
            // allColumns state filled as a side effect of this parse.
            object jObj = jsonDecode(json, ref success, ref pathSelectors, breadthFirstScan);
            if (lstFields.Count > 0)
            {
                // The last row is still open when parsing ends if it has content. For example, 2
                // closed rows plus a non-empty open row give rowCounter 3, so the array has 4
                // rows: the header plus 3 data rows.
                int rowCounter = rows.Count;
                if (row.Count > 0)
                {
                    rowCounter += 1;
                }

                object[,] outputArray = new object[(rowCounter) + 1, lstFields.Count];

                // load output array headers
                for (int i = 0; i < lstFields.Count; i++)
                {
                    outputArray[0, i] = lstFields[i];
                }

                for (int ii = 0; ii < rows.Count; ii++)
                {
                    Hashtable h0 = rows[ii];
                    for (int iii = 0; iii < lstFields.Count; iii++)
                    {
                        if (h0.ContainsKey(lstFields[iii]))
                        {
                            // The + 1 skips the header row, so rows[0] lands in output row 1.
                            outputArray[(ii + 1), iii] = h0[lstFields[iii]];
                        }
                    }
                }

                if (row.Count > 0)
                {
                    for (int iii = 0; iii < lstFields.Count; iii++)
                    {
                        if (row.ContainsKey(lstFields[iii]))
                        {
                            // The open row goes last, at index rowCounter, which is the final
                            // array row.
                            outputArray[rowCounter, iii] = row[lstFields[iii]];
                        }
                    }
                }
                return outputArray;
            }
            else
            {
                // With no filter, the columns are every captured key in first-seen order. If
                // nothing was captured, the result is a 1-by-0 array.
                int rowCounter = rows.Count;
                if (row.Count > 0)
                {
                    rowCounter += 1;
                }

                object[,] outputArray = new object[(rowCounter) + 1, allColumns.Count];

                // load output array headers
                for (int i = 0; i < allColumns.Count; i++)
                {
                    outputArray[0, i] = allColumns[i];
                }

                for (int ii = 0; ii < rows.Count; ii++)
                {
                    Hashtable h0 = rows[ii];
                    for (int iii = 0; iii < allColumns.Count; iii++)
                    {
                        if (h0.ContainsKey(allColumns[iii]))
                        {
                            outputArray[(ii + 1), iii] = h0[allColumns[iii]];
                        }
                    }
                }

                if (row.Count > 0)
                {
                    for (int iii = 0; iii < allColumns.Count; iii++)
                    {
                        if (row.ContainsKey(allColumns[iii]))
                        {
                            outputArray[rowCounter, iii] = row[allColumns[iii]];
                        }
                    }
                }
                return outputArray;
            }

        }

        /// <summary>
        /// Returns the first value found for a key named selector by a depth-first search of the
        /// decoded tree, or null. Placing the selector alone in lstFields puts the capture side
        /// effects into single-field mode, but those side effects are not used for the answer.
        /// </summary>
        internal static string jsonGetValue(string json, string selector)
        {
            bool success = true;
            row = new Hashtable();
            rows = new List<Hashtable>();
            allColumns = new List<string>();
            pathSelectors = new List<string>(new string[] { raldaDex.g[325] });
            bool breadthFirstScan = false;
            lstFields = new List<string>();
            lstFields.Add(selector);
            object jObj = jsonDecode(json, ref success, ref pathSelectors, breadthFirstScan);
            // Null json gives null. So does a top-level null literal or a failed object or array,
            // because those parse to null.
            if (jObj == null) return null;
            // Number values come back through double.ToString, which formats with the current
            // culture. Booleans come back as "True" or "False".
            if (gethashvalue(jObj, selector) != null)
            {
                return gethashvalue(jObj, selector).ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks for selector as a direct key of this object first, and only then descends into
        /// nested objects and arrays, using key enumeration order for objects and element order for
        /// arrays. The first non-null match wins. A key present with a null value returns null at
        /// once without searching deeper. Scalars return null. jsonType must be non-null, which
        /// both callers check.
        /// </summary>
        private static object gethashvalue(object jsonType, string selector)
        {
            if (jsonType.GetType() == typeof(Hashtable))
            {
                if (((Hashtable)jsonType).ContainsKey(selector))
                {
                    return ((Hashtable)jsonType)[selector];
                }
                else
                {
                    foreach (string s in ((Hashtable)jsonType).Keys)
                    {
                        Object item = ((Hashtable)jsonType)[s];
                        if (item != null)
                        {
                            if (item.GetType() == typeof(ArrayList) || item.GetType() == typeof(Hashtable))
                            {
                                object o = gethashvalue(item, selector);
                                if (o != null)
                                {
                                    return o;
                                }
                            }
                        }
                    }
                }
            }
            else if (jsonType.GetType() == typeof(ArrayList))
            {
                foreach (var item in ((ArrayList)jsonType))
                {
                    if (item != null)
                    {
                        if (item.GetType() == typeof(ArrayList) || item.GetType() == typeof(Hashtable))
                        {
                            object o = gethashvalue(item, selector);
                            if (o != null)
                            {
                                return o;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects scalar values from a tree into dict, one list per key name, as
        /// List&lt;string&gt;, List&lt;double&gt; or List&lt;bool&gt;. It recurses into nested
        /// objects and arrays, so the same key at different depths merges into one list. Null
        /// values are skipped.
        /// </summary>
        private static Dictionary<string, object> getHashHeaders(Dictionary<string, object> dict, Hashtable ht)
        {
            foreach (string s in ht.Keys)
            {
                Object item = ht[s];
                if (item != null)
                {
                    if (item.GetType() == typeof(ArrayList))
                    {
                        getAlHeaders(dict, (ArrayList)item);
                    }
                    else if (item.GetType() == typeof(Hashtable))
                    {
                        getHashHeaders(dict, (Hashtable)item);
                    }
                    else if (item.GetType() == typeof(string))
                    {
                        if (dict.ContainsKey(s))
                        {
                            object o = dict[s];
                            ((List<string>)o).Add((string)item);
                            // The list was already changed in place. This write stores the same
                            // reference back under the same key.
                            dict[s] = o;
                        }
                        else
                        {
                            dict.Add(s, (object)(new List<string>() { (string)item }));
                        }
                    }
                    else if (item.GetType() == typeof(double))
                    {
                        if (dict.ContainsKey(s))
                        {
                            object o = dict[s];
                            ((List<double>)o).Add((double)item);
                            dict[s] = o;
                        }
                        else
                        {
                            dict.Add(s, (object)(new List<double>() { (double)item }));
                        }
                    }
                    else if (item.GetType() == typeof(bool))
                    {
                        if (dict.ContainsKey(s))
                        {
                            object o = dict[s];
                            ((List<bool>)o).Add((bool)item);
                            dict[s] = o;
                        }
                        else
                        {
                            dict.Add(s, (object)(new List<bool>() { (bool)item }));
                        }
                    }
                }
            }
            return dict;
        }
        /// <summary>
        /// Only nested arrays and objects are followed. Scalars placed directly in an array have no
        /// key to be filed under, so they are not collected.
        /// </summary>
        private static Dictionary<string, object> getAlHeaders(Dictionary<string, object> dict, ArrayList arrList)
        {
            foreach (var item in arrList)
            {
                if (item != null)
                {
                    if (item.GetType() == typeof(ArrayList))
                    {
                        getAlHeaders(dict, (ArrayList)item);
                    }
                    else if (item.GetType() == typeof(Hashtable))
                    {
                        getHashHeaders(dict, (Hashtable)item);
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Parsing starts at index 0 with raldaDex.g[325] as the root selector and done set to
        /// false. Null json returns null and leaves success true. Text after the first complete
        /// value is not examined.
        /// </summary>
        private static object jsonDecode(string json, ref bool success, ref List<string> pathSelectors, bool breadthFirstScan)
        {
            success = true;
            bool done = false;
            int index = 0;
            if (json != null)
            {
                char[] charArray = json.ToCharArray();
                string selector = raldaDex.g[325];
                return ParseValue(charArray, ref index, ref success, selector, ref pathSelectors, breadthFirstScan, done, 0);
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the next token without consuming it. Strings, numbers, objects and arrays
        /// are read by their own methods from the current index. true, false and null are consumed
        /// here by NextToken. Any other token (a closing bracket, a comma, a colon or end of input)
        /// sets success to false.
        /// </summary>
        protected static object ParseValue(char[] json, ref int index, ref bool success, string selector, ref List<string> pathSelectors, bool breadthFirstScan, bool done, int arrayItemIndex)
        {
            switch (LookAhead(json, index))
            {
                case 5:
                    return ParseString(json, ref index, ref success);
                case 6:
                    return ParseNumber(json, ref index, ref success);
                case 0:
                    return ParseObject(json, ref index, ref success, selector, ref pathSelectors, breadthFirstScan, done, arrayItemIndex);
                case 2:
                    return ParseArray(json, ref index, ref success, selector, ref pathSelectors, breadthFirstScan, done);
                case 8:
                    NextToken(json, ref index);
                    return true;
                case 9:
                    NextToken(json, ref index);
                    return false;
                case 10:
                    NextToken(json, ref index);
                    return null;
            }
            success = false;
            return null;
        }

        /// <summary>
        /// Reads an object starting at '{' and returns its keys and values. As a side effect, it
        /// records scalar values into row and rows according to breadthFirstScan, done,
        /// pathSelectors and lstFields. On any syntax error it sets success to false and returns
        /// null, which the callers propagate upward.
        /// </summary>
        protected static Hashtable ParseObject(char[] json, ref int index, ref bool success, string selector, ref List<string> pathSelectors, bool breadthFirstScan, bool done, int arrayItemIndex)
        {
            Hashtable table = new Hashtable();
            NextToken(json, ref index);
            int token;
            // {
            bool bDone2 = false;
            while (!bDone2)
            {
                token = LookAhead(json, index);
                if (token == TOKEN_NONE)
                {
                    success = false;
                    return null;
                }
                else if (token == TOKEN_COMMA)
                {
                    // Commas are skipped wherever they appear, so their placement between members
                    // is not checked.
                    NextToken(json, ref index);
                }
                else if (token == TOKEN_CURLY_CLOSE)
                {
                    NextToken(json, ref index);
                    return table;
                }
                else
                {
                    string name = ParseString(json, ref index, ref success);
                    if (!success)
                    {
                        success = false;
                        return null;
                    }
                    // selector2 keeps the raw key for the returned Hashtable, while name is
                    // reassigned below as the capture path passed down to the value.
                    string selector2 = name;
                    bool selectorIsNotMatchingTarget = false;
                    if (breadthFirstScan)
                    {
                        // While capturing, the path is the parent selector joined to the key by
                        // raldaDex.g[59], so nested keys form compound column names. An empty
                        // parent selector leaves the bare key.
                        if (!string.IsNullOrEmpty(selector))
                        {
                            name = selector + raldaDex.g[59] + name;
                        }
                    }
                    else
                    {
                        // breadthFirstScan and done are by-value parameters, and setting them here
                        // lasts for the rest of this object's loop. So only the first key of an
                        // object reaches this branch with its raw name. Later keys of the same
                        // object take the prefixing branch above. done turns on duplicate-key
                        // suffixing and stops array commas from closing rows.
                        if (pathSelectors.Count == 1 && pathSelectors[0] == raldaDex.g[325])
                        {
                            breadthFirstScan = true;
                            done = true;
                        }
                        else if (pathSelectors.Contains(name))
                        {
                            // A key listed in pathSelectors turns capture on for its value only.
                            // The flag makes the code after the value turn capture off again, so
                            // sibling keys are not captured.
                            breadthFirstScan = true;
                            selectorIsNotMatchingTarget = true;
                            name = raldaDex.g[325];
                        }
                        else
                        {
                            // Outside capture, the key's name is not used as a path, so nested
                            // keys start again from raldaDex.g[325].
                            name = raldaDex.g[325];
                        }
                    }
                    token = NextToken(json, ref index);
                    // A key must be followed by a colon. Anything else fails the whole parse.
                    if (token != TOKEN_COLON)
                    {
                        success = false;
                        return null;
                    }
                    object value = ParseValue(json, ref index, ref success, name, ref pathSelectors, breadthFirstScan, done, arrayItemIndex);
                    if (!success)
                    {
                        success = false;
                        return null;
                    }
                    // Only non-null scalars are recorded here. Nested objects and arrays record
                    // their own scalars during their recursion, and null values never become
                    // cells.
                    if (breadthFirstScan && value != null && value.GetType() != typeof(Hashtable) && value.GetType() != typeof(ArrayList))
                    {
                        string selectorTmp = name;
                        // Single-field mode: each repeat of the one field closes the row. For
                        // example, with lstFields ["id"] and values id=1 then id=2, rows gets
                        // {id:1} and the open row becomes {id:2}.
                        if (lstFields.Count == 1 && lstFields.Contains(selectorTmp))
                        {
                            if (row.ContainsKey(selectorTmp))
                            {
                                rows.Add(row);
                                row = new Hashtable();
                            }
                            row[selectorTmp] = value;
                            if (!allColumns.Contains(selectorTmp)) allColumns.Add(selectorTmp);
                        }
                        else if (lstFields.Count == 0 || lstFields.Contains(selectorTmp))
                        {
                            if (row.ContainsKey(selectorTmp))
                            {
                                // In done mode a duplicate stays in the same row under a numbered
                                // key. The probe tries name-1, name-2 and so on until one is free.
                                // For example, a row already holding "x" and "x-1" gives counter
                                // 2. After counter passes 999999, that counter is used without
                                // further checking.
                                if (done)
                                {
                                    // modify key to make unique
                                    // search for key-# till find one not found
                                    int counter = 1;
                                    while (row.ContainsKey(selectorTmp + "-" + counter.ToString()))
                                    {
                                        if (counter > 999999)
                                        {
                                            break; // too many atempts give up
                                        }
                                        counter++;
                                    }
                                    row[selectorTmp + raldaDex.g[1416] + counter.ToString()] = value;
                                    if (!allColumns.Contains(selectorTmp + "-" + counter.ToString())) allColumns.Add(selectorTmp + "-" + counter.ToString());
                                }
                                else
                                {
                                    // Outside done mode, a repeated key means a new record began,
                                    // so the current row is closed and the value starts a fresh
                                    // one.
                                    rows.Add(row);
                                    row = new Hashtable();
                                    row[selectorTmp] = value;
                                    if (!allColumns.Contains(selectorTmp)) allColumns.Add(selectorTmp);
                                }
                            }
                            else
                            {
                                row[selectorTmp] = value;
                                if (!allColumns.Contains(selectorTmp)) allColumns.Add(selectorTmp);
                            }
                        }
                    }
                    // Turns capture off after the value of a key matched in pathSelectors. The
                    // non-short-circuit & gives the same result as && for these two bools.
                    if (breadthFirstScan & selectorIsNotMatchingTarget)
                    {
                        breadthFirstScan = false;
                    }

                    // The returned table uses the raw key. A key repeated in the same object
                    // overwrites its earlier value here, although both values were already offered
                    // to the row logic above.
                    table[selector2] = value;
                }
            }
            return table;
        }

        /// <summary>
        /// Reads an array starting at '[' and returns its elements, including nulls. Every element
        /// is parsed with the array's own selector, so scalar elements share one column name. A
        /// syntax error sets success to false and returns null.
        /// </summary>
        protected static ArrayList ParseArray(char[] json, ref int index, ref bool success, string selector, ref List<string> pathSelectors, bool breadthFirstScan, bool done)
        {
            ArrayList list = new ArrayList();
            bool bDone2_2 = false;
            int arrayItemIndex = 0;
            NextToken(json, ref index);
            while (!bDone2_2)
            {
                int token = LookAhead(json, index);
                if (token == TOKEN_NONE)
                {
                    success = false;
                    return null;
                }
                else if (token == TOKEN_COMMA)
                {
                    NextToken(json, ref index);
                    // Outside done mode, each comma closes a non-empty row. This makes each
                    // element of an array of objects its own row.
                    if (row.Count > 0 && !done)
                    {
                        rows.Add(row);
                        row = new Hashtable();
                    }
                }
                else if (token == TOKEN_SQUARED_CLOSE)
                {
                    NextToken(json, ref index);
                    // The closing bracket closes a non-empty row in the same way, so the last
                    // element does not bleed into whatever follows the array.
                    if (row.Count > 0 && !done)
                    {
                        rows.Add(row);
                        row = new Hashtable();
                        break;
                    }
                    break;
                }
                else
                {
                    string selectorArri = selector;
                    object item;
                    // Both branches pass breadthFirstScan as the child's done argument, so inside
                    // a captured array the elements run in done mode and suffix duplicates instead
                    // of splitting rows. The only difference between the branches is that done
                    // mode passes the running element index.
                    if (!done)
                    {
                        item = ParseValue(json, ref index, ref success, selectorArri, ref pathSelectors, breadthFirstScan, breadthFirstScan, 0);
                    }
                    else
                    {
                        item = ParseValue(json, ref index, ref success, selectorArri, ref pathSelectors, breadthFirstScan, breadthFirstScan, arrayItemIndex);
                    }
                    if (!success)
                    {
                        return null;
                    }

                    if (breadthFirstScan && item != null && item.GetType() != typeof(Hashtable) && item.GetType() != typeof(ArrayList))
                    {
                        // In done mode, every element after the first gets the raldaDex.g[1416]
                        // entry and its index appended. For example, [10,20,30] under key k is
                        // stored as k, then k with index 1, then k with index 2.
                        if (done && arrayItemIndex > 0)
                        {
                            selectorArri = selectorArri + raldaDex.g[1416] + arrayItemIndex.ToString();
                        }
                        // The filter and row-splitting rules here are the same as those in
                        // ParseObject for object members.
                        if (lstFields.Count == 1 && lstFields.Contains(selectorArri))
                        {
                            if (row.ContainsKey(selectorArri))
                            {
                                rows.Add(row);
                                row = new Hashtable();
                            }
                            row[selectorArri] = item;
                            if (!allColumns.Contains(selectorArri)) allColumns.Add(selectorArri);
                        }
                        else if (lstFields.Count == 0 || lstFields.Contains(selectorArri))
                        {
                            if (row.ContainsKey(selectorArri))
                            {
                                if (done)
                                {
                                    // modify key to make unique
                                    // search for key-# till find one not found
                                    int counter = 1;
                                    while (row.ContainsKey(selectorArri + "-" + counter.ToString()))
                                    {
                                        if (counter > 999999)
                                        {
                                            break; // too many atempts give up
                                        }
                                        counter++;
                                    }
                                    row[selectorArri + "-" + counter.ToString()] = item;
                                    if (!allColumns.Contains(selectorArri + "-" + counter.ToString()))
                                    {
                                        allColumns.Add(selectorArri + "-" + counter.ToString());
                                    }
                                }
                                else
                                {
                                    rows.Add(row);
                                    row = new Hashtable();
                                    row[selectorArri] = item;
                                    if (!allColumns.Contains(selectorArri)) allColumns.Add(selectorArri);
                                }
                            }
                            else
                            {
                                row[selectorArri] = item;
                                if (!allColumns.Contains(selectorArri)) allColumns.Add(selectorArri);
                            }
                        }
                    }
                    // The index counts every element, including nested containers and nulls, so
                    // suffixes follow position in the array rather than the count of scalars.
                    arrayItemIndex += 1; // increment array index
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Reads a string starting at its opening quote, after any whitespace, and returns its
        /// unescaped text. If input ends before the closing quote, including inside an escape, it
        /// sets success to false and returns null.
        /// </summary>
        protected static string ParseString(char[] json, ref int index, ref bool success)
        {
            StringBuilder s = new StringBuilder();
            EatWhitespace(json, ref index);
            // Skips the opening quote. The caller has already seen it through LookAhead.
            char c = json[index++];
            bool complete = false;
            while (!complete)
            {
                if (index == json.Length)
                {
                    break;
                }
                c = json[index++];
                if (c == '"')
                {
                    complete = true;
                    break;
                }
                else if (c == '\\')
                {
                    if (index == json.Length)
                    {
                        break;
                    }
                    c = json[index++];
                    if (c == '"')
                    {
                        s.Append('\"');
                    }
                    else if (c == '\\')
                    {
                        s.Append('\\');
                    }
                    else if (c == '/')
                    {
                        s.Append('/');
                    }
                    else if (c == 'b')
                    {
                        s.Append('\b');
                    }
                    else if (c == 'f')
                    {
                        s.Append('\f');
                    }
                    else if (c == 'n')
                    {
                        s.Append('\n');
                    }
                    else if (c == 'r')
                    {
                        s.Append('\r');
                    }
                    else if (c == 't')
                    {
                        s.Append('\t');
                    }
                    else if (c == 'u')
                    {
                        var remainingLength = json.Length - index;
                        if (remainingLength < 4)
                        {
                            break;
                        }

                        // Four characters that are not hex set success to false and return
                        // raldaDex.g[325] rather than null.
                        if (!(success = uint.TryParse(new string(json, index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint codePoint))) return raldaDex.g[325];
                        try
                        {
                            string convertedChar = ((char)codePoint).ToString();
                            s.Append(convertedChar);
                            // The index moves past the four hex digits only after they are
                            // appended.
                            index += 4;
                        }
                        catch
                        {
                            s.Append("\\u");
                        }
                    }
                }
                else
                {
                    s.Append(c);
                }
            }
            if (!complete)
            {
                success = false;
                return null;
            }
            return s.ToString();
        }

        /// <summary>
        /// Takes the longest run of characters found in raldaDex.g[985] and parses it as a double
        /// using the invariant culture with NumberStyles.Any. On failure, success is false and
        /// TryParse yields 0. The index moves past the run either way. Integers beyond 2^53 lose
        /// precision as doubles.
        /// </summary>
        protected static double ParseNumber(char[] json, ref int index, ref bool success)
        {
            EatWhitespace(json, ref index);
            int lastIndex = GetLastIndexOfNumber(json, index);
            int charLength = lastIndex - index + 1;
            double number;
            success = double.TryParse(new string(json, index, charLength), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out number);
            index = lastIndex + 1;
            return number;
        }

        /// <summary>
        /// Returns the index of the last character in the run. If the first character is not in the
        /// set, it returns index - 1, so ParseNumber parses an empty string and fails.
        /// </summary>
        protected static int GetLastIndexOfNumber(char[] json, int index)
        {
            int lastIndex;
            for (lastIndex = index; lastIndex < json.Length; lastIndex++)
            {
                if (raldaDex.g[985].IndexOf(json[lastIndex]) == -1)
                {
                    break;
                }
            }
            return lastIndex - 1;
        }

        /// <summary>
        /// Only space, tab, line feed and carriage return are skipped. The loop stops at the end of
        /// the array, so index never passes json.Length.
        /// </summary>
        protected static void EatWhitespace(char[] json, ref int index)
        {
            while (index < json.Length)
            {
                if (" \t\n\r".IndexOf(json[index]) == -1)
                {
                    break;
                }
                index += 1;
            }
        }

        /// <summary>
        /// Works on a copy of the index, so the next token is peeked without being consumed.
        /// </summary>
        protected static int LookAhead(char[] json, int index)
        {
            int saveIndex = index;
            return NextToken(json, ref saveIndex);
        }

        /// <summary>
        /// Returns the next token and moves the index past it. For strings and numbers, only the
        /// first character is consumed, so parsers use LookAhead and then read from the unchanged
        /// index themselves.
        /// </summary>
        protected static int NextToken(char[] json, ref int index)
        {
            EatWhitespace(json, ref index);
            if (index == json.Length)
            {
                return TOKEN_NONE;
            }
            char c = json[index];
            index += 1;
            if (c == '{')
            {
                return TOKEN_CURLY_OPEN;
            }
            else if (c == '}')
            {
                return TOKEN_CURLY_CLOSE;
            }
            else if (c == '[')
            {
                return TOKEN_SQUARED_OPEN;
            }
            else if (c == ']')
            {
                return TOKEN_SQUARED_CLOSE;
            }
            else if (c == ',')
            {
                return TOKEN_COMMA;
            }
            else if (c == '"')
            {
                return TOKEN_STRING;
            }
            else if (c == ':')
            {
                return TOKEN_COLON;
            }
            else if (c == '0' || c == '1' || c == '2' || c == '3' || c == '4' || c == '5' || c == '6' || c == '7' || c == '8' || c == '9' || c == '-')
            {
                return TOKEN_NUMBER;
            }
            // Steps back so the keyword checks start at the unmatched character.
            index -= 1;
            int remainingLength = json.Length - index;
            // Keywords are matched by prefix only. For example, "trueX" consumes "true", and the
            // next call returns TOKEN_NONE at X.
            if (remainingLength >= 5 && json[index] == 'f' && json[index + 1] == 'a' && json[index + 2] == 'l' && json[index + 3] == 's' && json[index + 4] == 'e')
            {
                index += 5;
                return TOKEN_FALSE;
            }
            else if (remainingLength >= 4 && json[index] == 't' && json[index + 1] == 'r' && json[index + 2] == 'u' && json[index + 3] == 'e')
            {
                index += 4;
                return TOKEN_TRUE;
            }
            else if (remainingLength >= 4 && json[index] == 'n' && json[index + 1] == 'u' && json[index + 2] == 'l' && json[index + 3] == 'l')
            {
                index += 4;
                return TOKEN_NULL;
            }
            // The index stays at the unrecognized character, so repeated calls keep returning
            // TOKEN_NONE.
            return TOKEN_NONE;
        }
    }
}
