/*
 * Flattens JSON text into a two-dimensional object array whose columns are the distinct field
 * names and whose rows are the records found. A JsonDecode overload resets the shared fields, then
 * either treats the whole document as the table or walks it with ParseValue/ParseObject/ParseArray
 * until a key equal to rootName is found and hands that value to ParseTable. ParseTable, ParseRow
 * and ParseRowArray collect each record into _currentRow and push it onto _rows. ParseField,
 * ParseNestedObject and ParseNestedArray register column names in _columns in the order they first
 * appear, building dotted names for nested objects and "-n" suffixes for array items and repeated
 * keys. Any failure clears _success, which makes every recursive step return at once; JsonDecode
 * then builds the matrix from whatever rows were already collected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace PririTia
{
    /// <summary>
    /// This class decodes JSON strings into a 2D matrix.
    /// Spec. details, see http://www.json.org/
    ///
    /// All numbers are parsed to doubles.
    /// </summary>
    class JsonTableDecoder
    {

        /// <summary>
        /// Parses the string json into a value
        /// </summary>
        /// <param name="json">A JSON string.</param>
        /// <param name="rootName">name of the root element, or null if whole json is retrieved</param>
        /// <returns>A 2D matrix</returns>
        internal object[,] JsonDecode(string json, string rootName)
        {
            // An empty list rather than null is passed because ParseField loops over
            // excludedColumns without a null check; with no entries, nothing is excluded.
            List<string> excludedColumns = new List<string>();
            return JsonDecode(json, rootName, excludedColumns);
        }

        /// <summary>
        /// Parses the string json into a value
        /// </summary>
        /// <param name="json">A JSON string.</param>
        /// <param name="rootName">name of the root element, or null if whole json is retrieved</param>
        /// <param name="excludedColumns">prefixes of the column names to be left out</param>
        /// <returns>A 2D matrix</returns>
        internal object[,] JsonDecode(string json, string rootName, List<string> excludedColumns)
        {

            // These fields are the only link between the parsing methods and the matrix built
            // below, so every call must reset them before parsing starts.
            _rows = new List<Hashtable>();
            _currentRow = new Hashtable();

            _columns = new Dictionary<int, string>();
            _columnTypes = new Dictionary<int, int>();

            // Parsing steps only ever clear this flag; it is set true here once per call.
            _success = true;

            // A null json gives null. An empty string still builds a matrix: LookAhead returns
            // TokenNone, parsing stops, and the result is an empty object[1,0].
            if (json != null)
            {

                char[] chars = json.ToCharArray();
                int index = 0;

                // With no root name the top-level value must itself be an object or array of
                // records; otherwise the document is walked until a key equal to rootName is
                // found.
                if (String.IsNullOrEmpty(rootName))
                {
                    ParseTable(chars, ref index, string.Empty, null, excludedColumns);
                }
                else
                {
                    ParseValue(chars, ref index, rootName, null, excludedColumns);
                }

                int rowCount = _rows.Count;
                int columnCount = _columns.Count;

                // An empty first column name comes from a top-level array of scalars, e.g. [1,2]
                // gives the column "" and rows {""=1} and {""=2}. In that case no header row is
                // written, and the result is a 2x1 matrix holding 1 and 2.
                if (columnCount > 0 && string.IsNullOrEmpty(_columns[0]))
                {
                    object[,] result = new object[rowCount, columnCount];
                    //using data as key names, if no columns exists
                    for (int row = 0; row < rowCount; row++)
                    {
                        Hashtable record = _rows[row];

                        for (int i = 0; i < columnCount; i++)
                        {
                            string columnName = _columns[i];

                            // Rows that lack a column leave that cell null, so records with
                            // different fields can share one matrix.
                            if (record.ContainsKey(columnName))
                            {
                                result[row, i] = record[columnName];
                            }
                        }
                    }

                    return result;
                }
                else
                {
                    //using columns as key names
                    object[,] result = new object[rowCount + 1, columnCount];

                    for (int i = 0; i < columnCount; i++)
                    {
                        result[0, i] = _columns[i];
                    }

                    for (int row = 0; row < rowCount; row++)
                    {
                        Hashtable record = _rows[row];

                        for (int i = 0; i < columnCount; i++)
                        {
                            string columnName = _columns[i];

                            if (record.ContainsKey(columnName))
                            {
                                result[row + 1, i] = record[columnName];
                            }
                        }
                    }
                    return result;
                }
            }

            // Only reached when json is null.
            return null;
        }

        /// <summary>
        /// Parses the string json into a value
        /// </summary>
        /// <param name="json">A JSON string.</param>
        /// <param name="rootName">name of the root element, or null if whole json is retrieved</param>
        /// <param name="includeColumns">includes the columns (comma separated) to be returned, or null if all</param>
        /// <returns>A 2D matrix</returns>
        internal object[,] JsonDecode(string json, string rootName, string includeColumns)
        {
            List<string> excludedColumns = new List<string>();
            // The comma-separated include list is split and applied in the overload called here.
            return JsonDecode(json, rootName, includeColumns, excludedColumns);
        }

        /// <summary>
        /// Parses the string json into a value
        /// </summary>
        /// <param name="json">A JSON string.</param>
        /// <param name="rootName">name of the root element, or null if whole json is retrieved</param>
        /// <param name="includeColumns">includes the columns (comma separated) to be returned, or null if all</param>
        /// <param name="excludedColumns">prefixes of the column names to be left out</param>
        /// <returns>A 2D matrix</returns>
        internal object[,] JsonDecode(string json, string rootName, string includeColumns, List<string> excludedColumns)
        {

            List<string> includedColumns = new List<string>();

            // A null, empty or whitespace-only list means every column is included. Entries are
            // compared exactly as split, so a space after a comma stays part of the name.
            if (includeColumns != null && !String.IsNullOrEmpty(includeColumns.Trim()))
            {
                includedColumns = new List<string>(includeColumns.Split(','));
            }

            _rows = new List<Hashtable>();
            _currentRow = new Hashtable();

            _columns = new Dictionary<int, string>();
            _columnTypes = new Dictionary<int, int>();

            _success = true;

            if (json != null)
            {

                char[] chars = json.ToCharArray();
                int index = 0;

                if (String.IsNullOrEmpty(rootName))
                {
                    ParseTable(chars, ref index, string.Empty, includedColumns, excludedColumns);
                }
                else
                {
                    ParseValue(chars, ref index, rootName, includedColumns, excludedColumns);
                }

                // When nothing was collected, columnCount is 0 and the result is
                // object[rowCount+1, 0].
                int rowCount = _rows.Count;
                int columnCount = _columns.Count;

                //using columns as key names
                object[,] result = new object[rowCount + 1, columnCount];
                // Unlike the overload without includeColumns, this one always writes the header row, even
                // when the first column name is empty.
                for (int i = 0; i < columnCount; i++)
                {
                    result[0, i] = _columns[i];
                }

                for (int row = 0; row < rowCount; row++)
                {
                    Hashtable record = _rows[row];

                    for (int i = 0; i < columnCount; i++)
                    {
                        string columnName = _columns[i];

                        // A record missing a column leaves its cell null.
                        if (record.ContainsKey(columnName))
                        {
                            result[row + 1, i] = record[columnName];
                        }
                    }
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Walks any JSON value while looking for the root key. Callers in this class ignore the
        /// returned value; the parse has effect only when ParseObject reaches a key equal to
        /// rootName and starts filling rows.
        /// </summary>
        protected Object ParseValue(char[] json, ref int index, string rootName, List<string> includedColumns, List<string> excludedColumns)
        {
            int token = LookAhead(json, index);

            switch (token)
            {
                case TokenString:
                    return ParseString(json, ref index);
                case TokenNumber:
                    return ParseNumber(json, ref index);
                case TokenCurlyOpen:
                    return ParseObject(json, ref index, rootName, includedColumns, excludedColumns);
                case TokenSquaredOpen:
                    return ParseArray(json, ref index, rootName, includedColumns, excludedColumns);
                // The literal was only peeked by LookAhead, so NextToken is called to move past
                // it.
                case TokenTrue:
                    NextToken(json, ref index);
                    return true;
                case TokenFalse:
                    NextToken(json, ref index);
                    return false;
                case TokenNull:
                    NextToken(json, ref index);
                    return null;
                case TokenNone:
                // An unrecognised token, or the end of input where a value was expected, clears
                // _success; every caller checks the flag and stops.
                default:
                    _success = false;
                    break;
            }
            return null;
        }

        /// <summary>
        /// Scans an object's members at any depth. Each key equal to rootName has its value read as
        /// a table; scanning then continues, so a later matching key appends more rows to the same
        /// result. Always returns null.
        /// </summary>
        protected Hashtable ParseObject(char[] json, ref int index, string rootName, List<string> includedColumns, List<string> excludedColumns)
        {
            NextToken(json, ref index);

            bool done = false;
            while (!done)
            {

                var token = LookAhead(json, index);

                switch (token)
                {
                    case TokenNone:
                        _success = false;
                        return null;
                    case TokenComma:
                        NextToken(json, ref index);
                        continue;
                    case TokenCurlyClose:
                        NextToken(json, ref index);
                        return null;
                    default:
                        // Any token other than comma, close brace or end of input is taken as the
                        // start of a key string.
                        string key = ParseString(json, ref index);
                        if (!_success) return null;

                        token = NextToken(json, ref index);
                        // A missing colon after a key fails the whole parse.
                        if (token != TokenColon)
                        {
                            _success = false;
                            return null;
                        }
                        if (!String.IsNullOrEmpty(rootName) && key == rootName)
                        {
                            // The table is read with an empty name, so its fields are not prefixed
                            // with the root key.
                            ParseTable(json, ref index, string.Empty, includedColumns, excludedColumns);
                        }
                        else
                        {
                            ParseValue(json, ref index, rootName, includedColumns, excludedColumns);
                        }
                        if (!_success) return null;
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// Steps through array elements only so that root keys nested inside them are found.
        /// Element values are discarded and null is always returned.
        /// </summary>
        protected ArrayList ParseArray(char[] json, ref int index, string rootName, List<string> includedColumns, List<string> excludedColumns)
        {
            NextToken(json, ref index);

            bool done = false;
            while (!done)
            {
                int token = LookAhead(json, index);
                if (token == TokenNone)
                {
                    _success = false;
                    return null;
                }
                else if (token == TokenComma)
                {
                    NextToken(json, ref index);
                    continue;
                }
                else if (token == TokenSquaredClose)
                {
                    NextToken(json, ref index);
                    // Breaking here reaches the same null return as the rest of the method.
                    break;
                }
                else
                {
                    ParseValue(json, ref index, rootName, includedColumns, excludedColumns);
                    if (!_success) return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads a table value: either one or more objects in a row, each becoming a record, or an
        /// array whose elements form the records. Any other value clears _success.
        /// </summary>
        protected void ParseTable(char[] json, ref int index, string rootName, List<string> includedColumns, List<string> excludedColumns)
        {

            var token = LookAhead(json, index);
            switch (token)
            {
                case TokenCurlyOpen:
                    // Objects separated by commas are read as successive records, so a top-level
                    // "{...},{...}" also works. The loop ends silently at the first token that is
                    // not another object.
                    var next = LookAhead(json, index);
                    while (index < json.Length && next == TokenCurlyOpen)
                    {
                        ParseRow(json, ref index, includedColumns, excludedColumns);
                        next = LookAhead(json, index);
                        if(next == TokenComma)
                        {
                            NextToken(json, ref index);
                            next = LookAhead(json, index);
                        }
                    }
                    break;
                case TokenSquaredOpen:
                    // rootName is always string.Empty here at both call sites, so array elements
                    // are parsed with an empty field name.
                    ParseRowArray(json, ref index, rootName, includedColumns, excludedColumns);
                    break;
                default:
                    _success = false;
                    break;
            }
        }

        /// <summary>
        /// Reads an array in which each element adds fields to _currentRow, and a comma or the
        /// closing bracket commits that row. "[]" therefore yields one empty row, and
        /// [{"a":1},{"a":2}] yields two rows. _currentRow is not cleared first; it relies on
        /// JsonDecode or the previous commit having left it empty.
        /// </summary>
        protected void ParseRowArray(char[] json, ref int index, string rootName, List<string> includedColumns, List<string> excludedColumns)
        {
            NextToken(json, ref index);

            bool done = false;
            while (!done)
            {
                int token = LookAhead(json, index);
                if (token == TokenNone)
                {
                    _success = false;
                    return;
                }
                else if (token == TokenComma)
                {
                    // The comma, not the element, ends a record, so an element's fields stay
                    // together in one row.
                    _rows.Add(_currentRow);
                    _currentRow = new Hashtable();
                    NextToken(json, ref index);
                    continue;
                }
                else if (token == TokenSquaredClose)
                {
                    // The closing bracket commits the last record even if it is empty.
                    _rows.Add(_currentRow);
                    _currentRow = new Hashtable();
                    NextToken(json, ref index);
                    return;
                }
                // Parsing with the empty name makes scalar elements fill column "" and lets object
                // elements keep their own keys without a prefix, because ParseNestedObject adds no
                // prefix when the parent name is empty.
                ParseField(json, ref index, rootName, includedColumns, excludedColumns);
                if (!_success) return;
            }

        }

        /// <summary>
        /// Reads one object as one record: each member becomes a field named by its key, and the
        /// closing brace commits the row.
        /// </summary>
        protected void ParseRow(char[] json, ref int index, List<string> includedColumns, List<string> excludedColumns)
        {
            // Starting a fresh row means fields left over from an earlier aborted record are
            // discarded.
            _currentRow = new Hashtable();

            NextToken(json, ref index);

            bool done = false;
            while (!done)
            {

                var token = LookAhead(json, index);

                switch (token)
                {
                    case TokenNone:
                        _success = false;
                        return;
                    case TokenComma:
                        NextToken(json, ref index);
                        continue;
                    case TokenCurlyClose:

                        _rows.Add(_currentRow);
                        _currentRow = new Hashtable();
                        NextToken(json, ref index);
                        return;
                    default:

                        // As in ParseObject, any other token is taken as the start of a key
                        // string.
                        string key = ParseString(json, ref index);
                        if (!_success) return;

                        token = NextToken(json, ref index);
                        if (token != TokenColon)
                        {
                            _success = false;
                            return;
                        }

                        // The key is the field's column name; nested objects and arrays extend it
                        // in ParseField's helpers.
                        ParseField(json, ref index, key, includedColumns, excludedColumns);
                        if (!_success) return;
                        break;
                }
            }
        }


        /// <summary>
        /// Stores one value into _currentRow under name, or recurses for objects and arrays. Every
        /// scalar branch follows the same steps: include check, duplicate renaming, prefix
        /// exclusion, column registration, then storing the value.
        /// </summary>
        protected void ParseField(char[] json, ref int index, string name, List<string> includedColumns, List<string> excludedColumns)
        {
            int token = LookAhead(json, index);

            switch (token)
            {
                case TokenString:
                {
                    string columnName = name;
                    string value = ParseString(json, ref index);
                    // Inclusion is tested on the name before any "-n" suffix, so including "a"
                    // also keeps its renamed copies "a-1", "a-2". Nested fields must be listed by
                    // their flattened names such as "a.b".
                    if (includedColumns == null || includedColumns.Count == 0 || includedColumns.Contains(name))
                    {
                        int i = 0;
                        // A name already used in this row gets a numeric suffix. If "a" and "a-1"
                        // already exist, the third "a" becomes "a-2".
                        while (_currentRow.ContainsKey(columnName))
                        {
                            i++;
                            columnName = name + '-' + i.ToString();
                        }
                        bool excluded = false;
                        // Exclusion matches prefixes of the final, suffixed name, so prefix "a"
                        // also drops "ab" and "a.b".
                        foreach (string prefix in excludedColumns)
                        {
                            if (columnName.StartsWith(prefix))
                            {
                                excluded = true;
                                break;
                            }
                        }
                        if (excluded == false)
                        {
                            // Columns are numbered in the order they are first seen across all
                            // rows. The index equals the current count, which keeps the keys
                            // 0..n-1 without gaps for the matrix loops.
                            if (!_columns.ContainsValue(columnName))
                            {
                                int columnIndex = _columns.Count;
                                _columns.Add(columnIndex, columnName);
                                _columnTypes.Add(columnIndex, ColumnTypeText);
                            }

                            // The value was already read above, so an excluded or not-included
                            // string is still consumed and the parse position stays correct.
                            _currentRow[columnName] = value;
                        }
                    }
                    break;
                }
                case TokenNumber:
                {
                    string columnName = name;
                    // The number is read before the include check for the same reason, and is
                    // stored as a boxed double.
                    double? value = ParseNumber(json, ref index);
                    if (includedColumns == null || includedColumns.Count == 0 || includedColumns.Contains(name))
                    {
                        int i = 0;
                        while (_currentRow.ContainsKey(columnName))
                        {
                            i++;
                            columnName = name + '-' + i.ToString();
                        }
                        bool excluded = false;
                        foreach (string prefix in excludedColumns)
                        {
                            if (columnName.StartsWith(prefix))
                            {
                                excluded = true;
                                break;
                            }
                        }
                        if (excluded == false)
                        {
                            if (!_columns.ContainsValue(columnName))
                            {
                                int columnIndex = _columns.Count;
                                _columns.Add(columnIndex, columnName);
                                _columnTypes.Add(columnIndex, ColumnTypeNumber);
                            }

                            _currentRow[columnName] = value;
                        }
                    }
                    break;
                }
                case TokenCurlyOpen:
                    // Nested object members become columns named parent.child.
                    ParseNestedObject(json, ref index, name, includedColumns, excludedColumns);
                    break;
                case TokenSquaredOpen:
                    // Array items become columns named name, name-1, name-2, and so on.
                    ParseNestedArray(json, ref index, name, includedColumns, excludedColumns);
                    break;
                case TokenTrue:
                {
                    string columnName = name;
                    if (includedColumns == null || includedColumns.Count == 0 || includedColumns.Contains(name))
                    {
                        int i = 0;
                        while (_currentRow.ContainsKey(columnName))
                        {
                            i++;
                            columnName = name + '-' + i.ToString();
                        }
                        bool excluded = false;
                        foreach (string prefix in excludedColumns)
                        {
                            if (columnName.StartsWith(prefix))
                            {
                                excluded = true;
                                break;
                            }
                        }
                        if (excluded == false)
                        {
                            if (!_columns.ContainsValue(columnName))
                            {
                                int columnIndex = _columns.Count;
                                _columns.Add(columnIndex, columnName);
                                _columnTypes.Add(columnIndex, ColumnTypeText);
                            }

                            // Booleans are stored as bool values, but the column is registered
                            // with the text type.
                            _currentRow[columnName] = true;
                        }
                    }
                    // LookAhead only peeked the literal, so it is consumed here whether or not it
                    // was stored.
                    NextToken(json, ref index);
                    break;
                }
                case TokenFalse:
                {
                    string columnName = name;
                    if (includedColumns == null || includedColumns.Count == 0 || includedColumns.Contains(name))
                    {
                        int i = 0;
                        while (_currentRow.ContainsKey(columnName))
                        {
                            i++;
                            columnName = name + '-' + i.ToString();
                        }
                        bool excluded = false;
                        foreach (string prefix in excludedColumns)
                        {
                            if (columnName.StartsWith(prefix))
                            {
                                excluded = true;
                                break;
                            }
                        }
                        if (excluded == false)
                        {
                            if (!_columns.ContainsValue(columnName))
                            {
                                int columnIndex = _columns.Count;
                                _columns.Add(columnIndex, columnName);
                                _columnTypes.Add(columnIndex, ColumnTypeText);
                            }

                            _currentRow[columnName] = false;
                        }
                    }
                    NextToken(json, ref index);
                    break;
                }
                case TokenNull:
                {
                    string columnName = name;
                    if (includedColumns == null || includedColumns.Count == 0 || includedColumns.Contains(name))
                    {
                        int i = 0;
                        while (_currentRow.ContainsKey(columnName))
                        {
                            i++;
                            columnName = name + '-' + i.ToString();
                        }
                        bool excluded = false;
                        foreach (string prefix in excludedColumns)
                        {
                            if (columnName.StartsWith(prefix))
                            {
                                excluded = true;
                                break;
                            }
                        }
                        if (excluded == false)
                        {
                            if (!_columns.ContainsValue(columnName))
                            {
                                int columnIndex = _columns.Count;
                                _columns.Add(columnIndex, columnName);
                                _columnTypes.Add(columnIndex, ColumnTypeText);
                            }

                            // A JSON null, and a "NaN" string that NextToken reports as null, are
                            // stored as an empty string.
                            _currentRow[columnName] = string.Empty;
                        }
                    }
                    NextToken(json, ref index);
                    break;
                }
                case TokenNone:
                default:
                    // An unknown token or the end of input clears _success; ParseField's callers
                    // check the flag and stop.
                    _success = false;
                    break;
            }
        }

        /// <summary>
        /// Flattens an object's members into the current row. Each key is joined to parentName with
        /// a dot and passed to ParseField, so {"a":{"b":1,"c":{"d":2}}} gives the columns "a.b" and
        /// "a.c.d".
        /// </summary>
        protected void ParseNestedObject(char[] json, ref int index, string parentName, List<string> includedColumns, List<string> excludedColumns)
        {
            NextToken(json, ref index);

            bool done = false;
            while (!done)
            {

                int token = LookAhead(json, index);

                switch (token)
                {
                    case TokenNone:
                        _success = false;
                        return;
                    case TokenComma:
                        NextToken(json, ref index);
                        continue;
                    case TokenCurlyClose:
                        NextToken(json, ref index);
                        return;
                }

                // Any token other than those handled above is taken as the start of a key string.
                string key = ParseString(json, ref index);
                if (!_success) return;

                token = NextToken(json, ref index);
                if (token != TokenColon)
                {
                    _success = false;
                    return;
                }

                // With no parent name, keys are used unchanged; an empty key takes the parent name
                // itself instead of ending in a dot.
                if (!String.IsNullOrEmpty(parentName))
                {
                    if (!String.IsNullOrEmpty(key))
                    {
                        key = parentName + '.' + key;
                    }
                    else
                    {
                        key = parentName;
                    }
                }

                ParseField(json, ref index, key, includedColumns, excludedColumns);
                if (!_success) return;
            }

        }

        /// <summary>
        /// Spreads array items across columns of the current row instead of creating rows.
        /// "tags":["x","y","z"] gives the columns tags, tags-1 and tags-2.
        /// </summary>
        protected void ParseNestedArray(char[] json, ref int index, string name, List<string> includedColumns, List<string> excludedColumns)
        {
            NextToken(json, ref index);

            bool done = false;
            int i = 0;
            while (!done)
            {
                int token = LookAhead(json, index);
                if (token == TokenNone)
                {
                    _success = false;
                    return;
                }
                else if (token == TokenComma)
                {
                    // The item number counts commas, not items, so a leading comma as in [,"x"]
                    // stores "x" under name-1.
                    i++;
                    NextToken(json, ref index);
                    continue;
                }

                if(token == TokenSquaredClose)
                {
                    NextToken(json, ref index);
                    return;
                }

                // Only the first item keeps the bare name. An object item gets a numbered parent
                // name, e.g. "tags-1.k".
                if (i > 0)
                {
                    ParseField(json, ref index, name + "-" + i.ToString(), includedColumns, excludedColumns);
                }
                else
                {
                    ParseField(json, ref index, name, includedColumns, excludedColumns);
                }

                if (!_success) return;
            }
        }

        protected string ParseString(char[] json, ref int index)
        {
            StringBuilder result = new StringBuilder(BuilderCapacity);

            EatWhitespace(json, ref index);

            // The character at index is taken as the opening quote without checking it.
            char c = json[index++];
            bool complete = false;

            while (!complete)
            {

                // Reaching the end of input before the closing quote leaves complete false, so
                // null is returned with _success cleared.
                if (index == json.Length) break;

                c = json[index++];

                if (c == '"')
                {
                    complete = true;
                    break;
                }
                else if (c == '\\')
                {

                    if (index == json.Length) break;
                    c = json[index++];

                    // An escaped quote is appended as text and does not end the string.
                    if (c == '"')
                        result.Append('"');
                    else if (c == '\\')
                        result.Append('\\');
                    else if (c == '/')
                        result.Append('/');
                    else if (c == 'b')
                        result.Append('\b');
                    else if (c == 'f')
                        result.Append('\f');
                    else if (c == 'n')
                        result.Append('\n');
                    else if (c == 'r')
                        result.Append('\r');
                    else if (c == 't')
                        result.Append('\t');
                    else if (c == 'u')
                    {
                        // With fewer than four characters left, the loop ends and the string
                        // counts as unterminated.
                        if (json.Length - index < 4)
                            break;

                        try
                        {
                            uint codePoint;
                            // Hex digits that fail to parse clear _success and make the method
                            // return an empty string.
                            _success = UInt32.TryParse(new String(json, index, 4), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out codePoint);

                            if (!_success)
                            {
                                return string.Empty;
                            }

                            try
                            {
                                string text = ((char)codePoint).ToString();
                                result.Append(text);
                                // The four hex digits are skipped only after the character has
                                // been appended.
                                index += 4;
                            }
                            catch
                            {
                                result.Append("\\u");
                            }
                            
                        }
                        catch { }
                    }

                    continue;
                }
                else
                    result.Append(c);
            }

            // Callers check _success, not the return value, to detect this case.
            if (!complete)
            {
                _success = false;
                return null;
            }

            return result.ToString();
        }

        /// <summary>
        /// Reads the run of number characters at index as an invariant-culture double and moves
        /// index past it. For "12.5e3," the run ends at '3', the length is 6, the value is 12500,
        /// and index stops on the comma.
        /// </summary>
        protected double ParseNumber(char[] json, ref int index)
        {
            EatWhitespace(json, ref index);

            var lastIndex = GetLastIndexOfNumber(json, index);
            int length = lastIndex - index + 1;

            double result;
            // If the run does not parse, result is 0 and _success is cleared.
            _success = double.TryParse(new String(json, index, length), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result);
            index = lastIndex + 1;

            return result;
        }

        /// <summary>
        /// Returns the index of the last character in the run of sign, digit, dot or exponent
        /// characters starting at index. If the first character is not one of them, index - 1 is
        /// returned, giving a length of 0.
        /// </summary>
        protected int GetLastIndexOfNumber(char[] json, int index)
        {
            int lastIndex = index;
            while (lastIndex < json.Length)
            {
                if ("+-.0123456789eE".IndexOf(json[lastIndex]) == -1) break;
                lastIndex++;
            }
            return lastIndex - 1;
        }

        /// <summary>
        /// Skips only space, tab, newline and carriage return, and never moves past the end of the
        /// array.
        /// </summary>
        protected void EatWhitespace(char[] json, ref int index)
        {
            while (index < json.Length)
            {
                if (" \t\n\r".IndexOf(json[index]) == -1) break;
                index++;
            }
        }

        /// <summary> 
        /// Determine the current character category and returns the next token.
        /// </summary>
        /// <param name="json">The json characters.</param>
        /// <param name="index">The current index.</param>
        /// <returns>The next token type</returns>
        protected int LookAhead(char[] json, int index)
        {
            // A copy of the index is advanced, so the caller's position does not move; the caller
            // then reads or consumes the token itself.
            int i = index;
            return NextToken(json, ref i);
        }

        /// <summary> 
        /// Determine the current character category, return the next token and increase the index.
        /// </summary>
        /// <param name="json">The json characters.</param>
        /// <param name="index">The current index.</param>
        /// <returns>The next token type</returns>
        protected int NextToken(char[] json, ref int index)
        {
            // Advances past whitespace and a single punctuation character or literal, but for
            // strings and numbers moves only past the first character. The value readers therefore
            // run on the position LookAhead saw, not on the one left here.
            EatWhitespace(json, ref index);

            // The end of input is reported as TokenNone, which every caller treats as a failure
            // when it appears inside a value.
            if (index == json.Length) return TokenNone;

            char c = json[index];
            // The count includes the current character, so the literal checks below can test that
            // all letters fit before reading them.
            var remaining = json.Length - index;
            index++;

            switch (c)
            {
                case '{':
                    return TokenCurlyOpen;
                case '}':
                    return TokenCurlyClose;
                case '[':
                    return TokenSquaredOpen;
                case ']':
                    return TokenSquaredClose;
                case ',':
                    return TokenComma;
                case '"':
                    // The exact string "NaN" is reported as a null token and consumed with both
                    // quotes: the opening quote plus N, a, N and the closing quote make the five
                    // characters required.
                    if (remaining >= 5 && json[index] == 'N' && json[index + 1] == 'a' && json[index + 2] == 'N' && json[index + 3] == '"')
                    {
                        index += 4;
                        return TokenNull;
                    }
                    return TokenString;
                case '-':
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    return TokenNumber;
                case ':':
                    return TokenColon;
                default:
                    // Steps back so that the literal checks below index from the literal's first
                    // letter.
                    index--;

                    if (remaining >= 5 && json[index] == 'f' && json[index + 1] == 'a' && json[index + 2] == 'l' &&
                        json[index + 3] == 's' && json[index + 4] == 'e')
                    {
                        index += 5;
                        return TokenFalse;
                    }

                    if (remaining >= 4 && json[index] == 't' && json[index + 1] == 'r' && json[index + 2] == 'u' && json[index + 3] == 'e')
                    {
                        index += 4;
                        return TokenTrue;
                    }

                    if (remaining >= 4 && json[index] == 'n' && json[index + 1] == 'u' && json[index + 2] == 'l' && json[index + 3] == 'l')
                    {
                        index += 4;
                        return TokenNull;
                    }

                    // An unrecognised character is reported as TokenNone, with index left on that
                    // character.
                    return TokenNone;
            }
        }

        /// <summary>
        /// Records committed so far, each mapping column name to cell value; their order is the row
        /// order of the matrix.
        /// </summary>
        private List<Hashtable> _rows;
        /// <summary>
        /// Record being filled. ParseRow and ParseRowArray push it onto _rows and replace it with a
        /// new table.
        /// </summary>
        private Hashtable _currentRow;
        /// <summary>
        /// Column index to column name, in first-seen order. Indexes run from 0 without gaps, as
        /// the matrix loops require.
        /// </summary>
        private Dictionary<int, string> _columns;
        /// <summary>
        /// Column index to ColumnTypeText or ColumnTypeNumber, set when a column is first
        /// registered.
        /// </summary>
        private Dictionary<int, int> _columnTypes;
        /// <summary>
        /// Cleared by any parse failure; the recursive methods check it after each step and return
        /// at once.
        /// </summary>
        private bool _success;
        /// <summary>
        /// Token codes returned by NextToken and LookAhead.
        /// </summary>
        const int TokenCurlyOpen = 0;
        const int TokenCurlyClose = 1;
        const int TokenSquaredOpen = 2;
        const int TokenSquaredClose = 3;
        const int TokenComma = 4;
        const int TokenString = 5;
        const int TokenNumber = 6;
        const int TokenColon = 7;
        const int TokenTrue = 8;
        const int TokenFalse = 9;
        const int TokenNull = 10;
        const int TokenNone = 11;
        /// <summary>
        /// Initial capacity of the StringBuilder used for each parsed string.
        /// </summary>
        const int BuilderCapacity = 2000;
        /// <summary>
        /// Column type codes stored in _columnTypes: numbers get ColumnTypeNumber, while strings,
        /// booleans and nulls get ColumnTypeText.
        /// </summary>
        const int ColumnTypeText = 1;
        const int ColumnTypeNumber = 2;
    }
}
