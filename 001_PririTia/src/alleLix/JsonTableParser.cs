/*
 * Converts JSON text into a two-dimensional object array by flattening either the whole document
 * or the value under one chosen key into rows and columns. A hand-written tokenizer peeks at and
 * consumes single tokens, and recursive-descent methods fall into two groups. One group only walks
 * values, searching objects at any depth for the chosen key. The other starts rows and writes each
 * scalar leaf into the current row under a composed column name. All of them share the instance
 * fields for rows, the current row, the column list and the success flag, which each ParseTable
 * call resets first, so one instance cannot run two parses at the same time.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace PririTia.alleLix
{
    internal class JsonTableParser
    {
        /// <summary>
        /// Finished rows in input order, each mapping column name to cell value; ParseRowArray adds
        /// one on every comma and closing bracket, ParseRowObject on every closing brace.
        /// </summary>
        private List<Hashtable> rows;
        /// <summary>
        /// Row being filled right now: SetCell writes into it and GetUniqueColumnName checks it for
        /// names already used in this row.
        /// </summary>
        private Hashtable currentRow;
        /// <summary>
        /// Column position to column name, in the order names were first seen across all rows;
        /// SetCell uses Count as the next key, so keys are always 0..Count-1, which the
        /// grid-building loops rely on when reading columns[j].
        /// </summary>
        private Dictionary<int, string> columns;
        /// <summary>
        /// Type code per column position, set only by the value that first created the column: 2
        /// for numbers, 1 for strings, booleans and nulls.
        /// </summary>
        private Dictionary<int, int> columnTypes;
        /// <summary>
        /// Cleared by any syntax problem; every parse loop checks it after a nested call and
        /// returns early, unwinding the recursion. The ParseTable overloads do not read it, so they
        /// still build a grid from whatever rows were collected before the failure.
        /// </summary>
        private bool success;

        /// <summary>
        /// Token codes returned by NextToken and LookAhead.
        /// </summary>
        private const int TokenObjectOpen = 0;
        private const int TokenObjectClose = 1;
        private const int TokenArrayOpen = 2;
        private const int TokenArrayClose = 3;
        private const int TokenComma = 4;
        private const int TokenString = 5;

        private const int TokenNumber = 6;
        private const int TokenColon = 7;
        private const int TokenTrue = 8;
        private const int TokenFalse = 9;

        private const int TokenNull = 10;
        /// <summary>
        /// End of input, or a character that starts no known token; every parse loop treats it as a
        /// failure.
        /// </summary>
        private const int TokenNone = 11;
        /// <summary>
        /// Initial StringBuilder capacity for ParseString, 2000 characters; longer strings still
        /// work because the builder grows.
        /// </summary>
        private const int BuilderCapacity = 0x7d0;

        /// <summary>
        /// Same as the excluded-prefix overload with no prefixes, so every column is kept.
        /// </summary>
        internal object[,] ParseTable(string json, string arrayName)
        {
            List<string> excludedPrefixes = new List<string>();

            return ParseTable(json, arrayName, excludedPrefixes);
        }

        /// <summary>
        /// Example: "[{\"a\":1,\"b\":\"x\"},{\"a\":2}]" with no arrayName gives columns a and b and
        /// a 3-by-2 grid: header {"a","b"}, then {1.0,"x"} and {2.0,null}. Numbers come back as
        /// double.
        /// </summary>
        internal object[,] ParseTable(string json, string arrayName, List<string> excludedPrefixes)
        {
            // Fresh state for every call, so results from an earlier parse on this instance never
            // leak into this one.
            rows = new List<Hashtable>();
            currentRow = new Hashtable();
            columns = new Dictionary<int, string>();
            columnTypes = new Dictionary<int, int>();

            success = true;

            // Only null input returns null; empty text or a key that is never found records no
            // columns and yields a 1-by-0 grid instead.
            if (json != null)
            {
                char[] chars = json.ToCharArray();
                int index = 0;

                // With no array name the document itself must be the row source; otherwise
                // ParseValue walks the document and turns the value of every key equal to
                // arrayName, at any depth, into rows.
                if (string.IsNullOrEmpty(arrayName))
                {
                    ParseRows(chars, ref index, arrayName, null, excludedPrefixes);
                }
                else
                {
                    ParseValue(chars, ref index, arrayName, null, excludedPrefixes);
                }

                int rowCount = rows.Count;
                int columnCount = columns.Count;

                // The header row is left out only when the first column's name is empty, which
                // happens when rows are arrays of values with no keys. Example: "[[1,2],[3,4]]"
                // makes columns "" and "-1" and returns {1,2},{3,4} with no header.
                if (columnCount > 0 && string.IsNullOrEmpty(columns[0]))
                {
                    object[,] result = new object[rowCount, columnCount];

                    for (int i = 0; i < rowCount; i++)
                    {
                        Hashtable row = rows[i];
                        for (int j = 0; j < columnCount; j++)
                        {
                            string columnName = columns[j];
                            // Rows that never had this column keep a null cell.
                            if (row.ContainsKey(columnName))
                            {
                                result[i, j] = row[columnName];
                            }
                        }
                    }
                    return result;
                }
                else
                {
                    // Row 0 holds the column names, so data row i is written at i + 1.
                    object[,] result = new object[rowCount + 1, columnCount];

                    for (int j = 0; j < columnCount; j++)
                    {
                        result[0, j] = columns[j];
                    }

                    for (int i = 0; i < rowCount; i++)
                    {
                        Hashtable row = rows[i];
                        for (int j = 0; j < columnCount; j++)
                        {
                            string columnName = columns[j];
                            if (row.ContainsKey(columnName))
                            {
                                result[i + 1, j] = row[columnName];
                            }
                        }
                    }
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Same as the four-argument overload with no excluded prefixes.
        /// </summary>
        internal object[,] ParseTable(string json, string arrayName, string columnList)
        {
            List<string> excludedPrefixes = new List<string>();

            return ParseTable(json, arrayName, columnList, excludedPrefixes);
        }

        /// <summary>
        /// Keeps only columns whose field name appears in the comma-separated columnList; unlike
        /// the overload above, this one always adds a header row, even when the first column name
        /// is empty.
        /// </summary>
        internal object[,] ParseTable(string json, string arrayName, string columnList, List<string> excludedPrefixes)
        {
            List<string> includedColumns = new List<string>();

            // Parse columns to output
            if (columnList != null && !string.IsNullOrEmpty(columnList.Trim()))
            {
                // Names are split on commas without trimming, so "a, b" yields "a" and " b", and "
                // b" matches only a key that starts with a space.
                includedColumns = new List<string>(columnList.Split(','));
            }

            rows = new List<Hashtable>();
            currentRow = new Hashtable();
            columns = new Dictionary<int, string>();
            columnTypes = new Dictionary<int, int>();

            success = true;

            if (json != null)
            {
                char[] chars = json.ToCharArray();
                int index = 0;

                if (string.IsNullOrEmpty(arrayName))
                {
                    ParseRows(chars, ref index, arrayName, includedColumns, excludedPrefixes);
                }
                else
                {
                    ParseValue(chars, ref index, arrayName, includedColumns, excludedPrefixes);
                }

                int rowCount = rows.Count;
                int columnCount = columns.Count;

                object[,] result = new object[rowCount + 1, columnCount];

                for (int j = 0; j < columnCount; j++)
                {
                    result[0, j] = columns[j];
                }

                for (int i = 0; i < rowCount; i++)
                {
                    Hashtable row = rows[i];
                    for (int j = 0; j < columnCount; j++)
                    {
                        string columnName = columns[j];
                        if (row.ContainsKey(columnName))
                        {
                            result[i + 1, j] = row[columnName];
                        }
                    }
                }

                return result;
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the next token. Callers here ignore the returned value; what matters is
        /// that index moves past the whole value and that objects inside it are searched for
        /// arrayName.
        /// </summary>
        protected object ParseValue(char[] json, ref int index, string arrayName, List<string> includedColumns, List<string> excludedPrefixes)
        {
            switch (LookAhead(json, index))
            {
                case TokenString:
                    return ParseString(json, ref index);
                case TokenNumber:
                    return ParseNumber(json, ref index);
                case TokenObjectOpen:
                    return ParseObject(json, ref index, arrayName, includedColumns, excludedPrefixes);
                case TokenArrayOpen:
                    return ParseArray(json, ref index, arrayName, includedColumns, excludedPrefixes);
                case TokenTrue:
                    // LookAhead does not move index, so literals must be consumed here.
                    NextToken(json, ref index);
                    return true;
                case TokenFalse:
                    NextToken(json, ref index);
                    return false;
                case TokenNull:
                    NextToken(json, ref index);
                    return null;
                case TokenNone:
                default:
                    // Unknown characters stop the whole parse through the shared flag.
                    success = false;
                    return null;
            }
        }

        /// <summary>
        /// Walks one object looking for arrayName among its keys; the result is always null. When a
        /// key matches, its value is read as rows with an empty array name, so the row parser does
        /// not search again inside it.
        /// </summary>
        protected Hashtable ParseObject(char[] json, ref int index, string arrayName, List<string> includedColumns, List<string> excludedPrefixes)
        {
            NextToken(json, ref index);

            int token;
            bool done = false;
            while (!done)
            {
                token = LookAhead(json, index);

                if (token == TokenNone)
                {
                    success = false;
                    return null;
                }
                else if (token == TokenComma)
                {
                    NextToken(json, ref index);
                    continue;
                }
                else if (token == TokenObjectClose)
                {
                    NextToken(json, ref index);
                    return null;
                }

                // name
                string key = ParseString(json, ref index);
                if (!success)
                {
                    return null;
                }

                token = NextToken(json, ref index);
                if (token != TokenColon)
                {
                    success = false;
                    return null;
                }

                // Every matching key found during the walk appends its rows, so two matches in one
                // document give one combined table.
                if (!string.IsNullOrEmpty(arrayName) && key == arrayName)
                {
                    ParseRows(json, ref index, string.Empty, includedColumns, excludedPrefixes);
                }
                else
                {
                    ParseValue(json, ref index, arrayName, includedColumns, excludedPrefixes);
                }
                if (!success)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks each element of a non-row array so that matching keys inside objects nested in
        /// arrays are still found; the result is always null.
        /// </summary>
        protected ArrayList ParseArray(char[] json, ref int index, string arrayName, List<string> includedColumns, List<string> excludedPrefixes)
        {
            NextToken(json, ref index);

            bool done = false;
            while (!done)
            {
                int token = LookAhead(json, index);
                if (token == TokenNone)
                {
                    success = false;
                    return null;
                }
                else if (token == TokenComma)
                {
                    NextToken(json, ref index);
                    continue;
                }
                else if (token == TokenArrayClose)
                {
                    NextToken(json, ref index);
                    break;
                }
                else
                {
                    ParseValue(json, ref index, arrayName, includedColumns, excludedPrefixes);
                    if (!success)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts two shapes: one or more objects one after another, commas optional, each
        /// becoming a row; or an array whose elements each become one row. Example:
        /// "{\"a\":1},{\"a\":2}" gives two rows. Any other first token fails.
        /// </summary>
        protected void ParseRows(char[] json, ref int index, string arrayName, List<string> includedColumns, List<string> excludedPrefixes)
        {
            int firstToken = LookAhead(json, index);

            switch (firstToken)
            {
                case TokenObjectOpen:
                    {
                        int token = LookAhead(json, index);

                        // The loop ends at the first token after an object that is neither an
                        // opening brace nor a comma followed by one.
                        while (index < json.Length && token == TokenObjectOpen)
                        {
                            ParseRowObject(json, ref index, includedColumns, excludedPrefixes);

                            token = LookAhead(json, index);
                            if (token == TokenComma)
                            {
                                NextToken(json, ref index);

                                token = LookAhead(json, index);
                            }
                        }
                        break;
                    }
                case TokenArrayOpen:
                    ParseRowArray(json, ref index, arrayName, includedColumns, excludedPrefixes);
                    break;
                default:
                    success = false;
                    break;
            }
        }

        /// <summary>
        /// The opening bracket is consumed first; after that, each comma or closing bracket closes
        /// the current row. Example: "[5,6]" gives rows {"":5} and {"":6}, and "[]" gives one empty
        /// row, because the closing bracket adds a row even when no elements were read.
        /// </summary>
        protected void ParseRowArray(char[] json, ref int index, string arrayName, List<string> includedColumns, List<string> excludedPrefixes)
        {
            NextToken(json, ref index);

            bool done = false;
            while (!done)
            {
                int token = LookAhead(json, index);
                if (token == TokenNone)
                {
                    success = false;
                    return;
                }
                else if (token == TokenComma)
                {
                    // The element just parsed was written into currentRow, so storing it here and
                    // starting a new Hashtable closes one row per element.
                    rows.Add(currentRow);
                    currentRow = new Hashtable();
                    NextToken(json, ref index);

                    continue;
                }
                else if (token == TokenArrayClose)
                {
                    rows.Add(currentRow);
                    currentRow = new Hashtable();
                    NextToken(json, ref index);
                    break;
                }
                else
                {
                    // The element is stored under arrayName, which is empty here or, at top level,
                    // possibly null; objects spread their keys into the row without a prefix
                    // because ParseNestedObject adds none for an empty parent.
                    ParseField(json, ref index, arrayName, includedColumns, excludedPrefixes);
                    if (!success)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reads one object as one row: its keys become column names directly, and nested values
        /// are flattened by ParseField.
        /// </summary>
        protected void ParseRowObject(char[] json, ref int index, List<string> includedColumns, List<string> excludedPrefixes)
        {
            currentRow = new Hashtable();

            NextToken(json, ref index);

            int token;
            bool done = false;
            while (!done)
            {
                token = LookAhead(json, index);
                if (token == TokenNone)
                {
                    success = false;
                    return;
                }
                else if (token == TokenComma)
                {
                    NextToken(json, ref index);
                    continue;
                }
                else if (token == TokenObjectClose)
                {
                    // A row is stored only when its closing brace is reached; a failure partway
                    // through discards the partial row.
                    rows.Add(currentRow);
                    currentRow = new Hashtable();
                    NextToken(json, ref index);
                    break;
                }

                // name
                string key = ParseString(json, ref index);
                if (!success)
                {
                    return;
                }

                token = NextToken(json, ref index);
                if (token != TokenColon)
                {
                    success = false;
                    return;
                }

                ParseField(json, ref index, key, includedColumns, excludedPrefixes);
                if (!success)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Writes one value into the current row, or recurses for objects and arrays. Inclusion is
        /// tested on the incoming name before any duplicate suffix, so a repeated key stored as
        /// "k-1" is kept whenever "k" is listed.
        /// </summary>
        protected void ParseField(char[] json, ref int index, string name, List<string> includedColumns, List<string> excludedPrefixes)
        {
            int token = LookAhead(json, index);
            bool included = includedColumns == null || includedColumns.Count == 0 || includedColumns.Contains(name);
            switch (token)
            {
                case TokenString:
                    {
                        // The string is always parsed, even when excluded, so that index moves
                        // past it.
                        string text = ParseString(json, ref index);

                        // Duplicate keys in one row get numbered names, and excluded prefixes are
                        // tested against that final name.
                        if (included)
                        {
                            // Might be duplicate tag fields.
                            string columnName = GetUniqueColumnName(name);
                            if (!IsExcluded(columnName, excludedPrefixes))
                            {
                                SetCell(columnName, 1, text);
                            }
                        }
                        break;
                    }
                case TokenNumber:
                    {
                        double? number = ParseNumber(json, ref index);

                        if (included)
                        {
                            // Might be duplicate tag fields.
                            string columnName = GetUniqueColumnName(name);
                            if (!IsExcluded(columnName, excludedPrefixes))
                            {
                                SetCell(columnName, 2, number);
                            }
                        }
                        break;
                    }
                // Containers are not filtered here; the inclusion test applies to each leaf's
                // composed name, such as "p.q" or "tags-1".
                case TokenObjectOpen:
                    ParseNestedObject(json, ref index, name, includedColumns, excludedPrefixes);
                    break;
                case TokenArrayOpen:
                    ParseNestedArray(json, ref index, name, includedColumns, excludedPrefixes);
                    break;
                case TokenTrue:
                    {
                        if (included)
                        {
                            // Might be duplicate tag fields.
                            string columnName = GetUniqueColumnName(name);
                            if (!IsExcluded(columnName, excludedPrefixes))
                            {
                                SetCell(columnName, 1, true);
                            }
                        }
                        // The literal is consumed after the cell is recorded; LookAhead did not
                        // move index.
                        NextToken(json, ref index);
                        break;
                    }
                case TokenFalse:
                    {
                        if (included)
                        {
                            // Might be duplicate tag fields.
                            string columnName = GetUniqueColumnName(name);
                            if (!IsExcluded(columnName, excludedPrefixes))
                            {
                                SetCell(columnName, 1, false);
                            }
                        }
                        NextToken(json, ref index);
                        break;
                    }
                case TokenNull:
                    {
                        if (included)
                        {
                            // Might be duplicate tag fields.
                            string columnName = GetUniqueColumnName(name);
                            if (!IsExcluded(columnName, excludedPrefixes))
                            {
                                // JSON null and the quoted string "NaN", which NextToken also
                                // reports as null, are both stored as an empty string.
                                SetCell(columnName, 1, string.Empty);
                            }
                        }
                        NextToken(json, ref index);
                        break;
                    }
                case TokenNone:
                default:
                    success = false;
                    break;
            }
        }

        /// <summary>
        /// Finds a name not yet used in the current row. Example: a key "k" seen three times in one
        /// row becomes "k", "k-1", then "k-2". A null name becomes "", and any further nulls get
        /// "-1", "-2".
        /// </summary>
        protected string GetUniqueColumnName(string name)
        {
            string columnName = name ?? string.Empty;
            int suffix = 0;
            while (currentRow.ContainsKey(columnName))
            {
                suffix++;
                columnName = name + "-" + suffix;
            }
            return columnName;
        }

        /// <summary>
        /// Uses string.StartsWith(string), which compares with the current culture; an empty prefix
        /// matches every name. The list must not be null, which the shorter overloads ensure by
        /// passing an empty list.
        /// </summary>
        protected bool IsExcluded(string columnName, List<string> excludedPrefixes)
        {
            foreach (string prefix in excludedPrefixes)
            {
                if (columnName.StartsWith(prefix))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A column is added the first time its name appears in any row, so the column order
        /// follows first appearance across the document. A later value for the same name in the
        /// same row replaces the earlier one.
        /// </summary>
        protected void SetCell(string columnName, int columnType, object value)
        {
            // ContainsValue scans every column, so the cost of each new cell grows with the number
            // of columns.
            if (!columns.ContainsValue(columnName))
            {
                int columnIndex = columns.Count;
                columns.Add(columnIndex, columnName);
                columnTypes.Add(columnIndex, columnType);
            }
            currentRow[columnName] = value;
        }

        /// <summary>
        /// Flattens an object into the current row with dotted names. Example: under parent "p",
        /// {"q":1,"":2} writes "p.q" and "p"; with an empty parent, keys stay as they are.
        /// </summary>
        protected void ParseNestedObject(char[] json, ref int index, string parentName, List<string> includedColumns, List<string> excludedPrefixes)
        {
            NextToken(json, ref index);

            int token;
            bool done = false;
            while (!done)
            {
                token = LookAhead(json, index);
                if (token == TokenNone)
                {
                    success = false;
                    return;
                }
                else if (token == TokenComma)
                {
                    NextToken(json, ref index);
                    continue;
                }
                else if (token == TokenObjectClose)
                {
                    NextToken(json, ref index);
                    return;
                }

                // name
                string key = ParseString(json, ref index);
                if (!success)
                {
                    return;
                }

                token = NextToken(json, ref index);
                if (token != TokenColon)
                {
                    success = false;
                    return;
                }

                if (!string.IsNullOrEmpty(parentName))
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        key = parentName + "." + key;
                    }
                    else
                    {
                        key = parentName;
                    }
                }

                ParseField(json, ref index, key, includedColumns, excludedPrefixes);
                if (!success)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Flattens an array into the current row with position-suffixed names. Example:
        /// "tags":["a","b","c"] writes "tags", "tags-1" and "tags-2"; "p":[{"q":1},{"q":2}] writes
        /// "p.q" and "p-1.q".
        /// </summary>
        protected void ParseNestedArray(char[] json, ref int index, string name, List<string> includedColumns, List<string> excludedPrefixes)
        {
            NextToken(json, ref index);

            bool done = false;
            int itemIndex = 0;
            while (!done)
            {
                int token = LookAhead(json, index);
                if (token == TokenNone)
                {
                    success = false;
                    return;
                }
                if (token == TokenComma)
                {
                    // Positions are counted by commas, so the name depends on where the item sits,
                    // not on how many items were written.
                    itemIndex++;
                    NextToken(json, ref index);
                    continue;
                }
                else if (token == TokenArrayClose)
                {
                    NextToken(json, ref index);
                    return;
                }
                else
                {
                    if (itemIndex > 0)
                    {
                        ParseField(json, ref index, name + "-" + itemIndex, includedColumns, excludedPrefixes);
                    }
                    else
                    {
                        ParseField(json, ref index, name, includedColumns, excludedPrefixes);
                    }
                    if (!success)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a quoted string starting at or before its opening quote and leaves index just
        /// after the closing quote. It returns null and clears success if the text ends before the
        /// closing quote.
        /// </summary>
        protected string ParseString(char[] json, ref int index)
        {
            StringBuilder builder = new StringBuilder(BuilderCapacity);
            EatWhitespace(json, ref index);

            // The first non-whitespace character is taken as the opening quote without being
            // checked.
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

                    // The listed escapes are appended as their characters; any other character
                    // after a backslash matches no branch and is dropped.
                    if (c == '"')
                    {
                        builder.Append('"');
                    }
                    else if (c == '\\')
                    {
                        builder.Append('\\');
                    }
                    else if (c == '/')
                    {
                        builder.Append('/');
                    }
                    else if (c == 'b')
                    {
                        builder.Append('\b');
                    }
                    else if (c == 'f')
                    {
                        builder.Append('\f');
                    }
                    else if (c == 'n')
                    {
                        builder.Append('\n');
                    }
                    else if (c == 'r')
                    {
                        builder.Append('\r');
                    }
                    else if (c == 't')
                    {
                        builder.Append('\t');
                    }
                    else if (c == 'u')
                    {
                        if (json.Length - index < 4)
                        {
                            break;
                        }

                        try
                        {
                            uint codePoint;
                            // The hex parse result is written to the shared flag; invalid digits
                            // stop the parse with an empty string.
                            if (!(success = uint.TryParse(new string(json, index, 4), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out codePoint)))
                            {
                                return string.Empty;
                            }


                            try
                            {
                                // Four hex digits are at most 0xFFFF and always fit a char; a
                                // surrogate pair arrives as two escapes, each appended separately.
                                string unicodeText = ((char)codePoint).ToString();
                                builder.Append(unicodeText);
                                // Moves past the four hex digits, which the parse above read
                                // without consuming them.
                                index += 4;
                            }
                            catch
                            {
                                builder.Append("\\u");
                            }
                        }
                        catch
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    builder.Append(c);
                }
            }

            // Reached without a closing quote when the input ran out, either inside the text or
            // right after a backslash.
            if (!complete)
            {
                success = false;
                return null;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Example: at "-12.5e3," the run of number characters stops before the comma, giving
        /// length 7 and -12500, with index left on the comma.
        /// </summary>
        protected double ParseNumber(char[] json, ref int index)
        {
            EatWhitespace(json, ref index);

            int lastIndex = GetLastIndexOfNumber(json, index);

            int length = lastIndex - index + 1;

            double number;
            // Parsed with invariant culture, so '.' is always the decimal point. On failure,
            // number is 0 and the whole parse is marked failed.
            success = double.TryParse(new string(json, index, length), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number);
            index = lastIndex + 1;

            return number;
        }

        /// <summary>
        /// Returns the index of the last character in the run of number characters. If the first
        /// character is not one of them, it returns index - 1, so ParseNumber gets length 0 and
        /// fails.
        /// </summary>
        protected int GetLastIndexOfNumber(char[] json, int index)
        {
            int lastIndex = index;
            for (; lastIndex < json.Length; lastIndex++)
            {
                if ("+-.0123456789eE".IndexOf(json[lastIndex]) == -1)
                {
                    break;
                }
            }

            return lastIndex - 1;
        }

        /// <summary>
        /// Skips only space, tab, newline and carriage return, and stops at the end of the input.
        /// </summary>
        protected void EatWhitespace(char[] json, ref int index)
        {
            while (index < json.Length)
            {
                if (" \t\n\r".IndexOf(json[index]) == -1)
                {
                    break;
                }
                index++;
            }
        }

        /// <summary>
        /// Peeks by running NextToken on a copy of index, so the caller's position does not change.
        /// </summary>
        protected int LookAhead(char[] json, int index)
        {
            int saveIndex = index;
            return NextToken(json, ref saveIndex);
        }

        /// <summary>
        /// Skips whitespace and returns the next token code, moving index past the token. For
        /// strings and numbers it moves only past the first character, which is why callers peek
        /// first and then parse from the original index.
        /// </summary>
        protected int NextToken(char[] json, ref int index)
        {
            EatWhitespace(json, ref index);

            if (index == json.Length)
            {
                return TokenNone;
            }

            char c = json[index];
            // Counted from the token's first character, including the quote for "NaN"; it keeps
            // the literal checks below inside the array.
            int remainingLength = json.Length - index;

            index++;

            switch (c)
            {
                case '{':
                    return TokenObjectOpen;
                case '}':
                    return TokenObjectClose;
                case '[':
                    return TokenArrayOpen;
                case ']':
                    return TokenArrayClose;
                case ',':
                    return TokenComma;
                case '"':
                    // Matches exactly the five characters "NaN" with both quotes; index is already
                    // past the opening quote, so adding 4 skips NaN and the closing quote.
                    if (remainingLength >= 5 && json[index] == 'N' && json[index + 1] == 'a' && json[index + 2] == 'N' && json[index + 3] == '"')
                    {
                        index += 4;
                        return TokenNull;
                    }
                    return TokenString;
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
                // Only a digit or '-' starts a number; a leading '+' or '.' falls through to
                // TokenNone.
                case '-':
                    return TokenNumber;
                case ':':
                    return TokenColon;
            }
            // Steps back onto the character so that the literal comparisons start from it.
            index--;

            if (remainingLength >= 5 && json[index] == 'f' && json[index + 1] == 'a' && json[index + 2] == 'l' && json[index + 3] == 's' && json[index + 4] == 'e')
            {
                index += 5;
                return TokenFalse;
            }
            if (remainingLength >= 4 && json[index] == 't' && json[index + 1] == 'r' && json[index + 2] == 'u' && json[index + 3] == 'e')
            {
                index += 4;
                return TokenTrue;
            }
            if (remainingLength >= 4 && json[index] == 'n' && json[index + 1] == 'u' && json[index + 2] == 'l' && json[index + 3] == 'l')
            {
                index += 4;
                return TokenNull;
            }
            // Anything else, including unquoted NaN, is not a token and makes the caller fail.
            return TokenNone;
        }
    }
}
