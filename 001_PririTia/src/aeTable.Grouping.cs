using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.aeCore;

namespace PririTia
{
    /// <summary>
    /// Represents a data structure organized in a columnar format, enabling efficient 
    /// storage and retrieval of data across multiple columns. Each column can hold values 
    /// of different data types (string, double, or DateTime), allowing for flexible 
    /// representation of heterogeneous data within a single structure.
    /// </summary>
    public partial class aeTable
    {
        /// <summary>
        /// Groups the rows of the table by the values in the given columns. Each group is keyed by its
        /// first row and holds all rows with the same values. Text can be compared ignoring case and
        /// white space. When duplicatesOnly is set, only groups with more than one row are returned.
        /// Returns null if a column is out of range or the table has no rows.
        /// </summary>
        public SortedList<int, List<int>> GroupRows(List<int> columns, bool ignoreCase, bool ignoreSpaces, bool duplicatesOnly)
        {
            // One hash per row and key column. A cell that is null or has no value keeps the
            // default 0. Rows whose hashes match are compared by value before they are grouped.
            int[,] cellHashes = new int[RowCount, columns.Count];

            for (int keyIndex = 0; keyIndex < columns.Count; ++keyIndex)
            {
                int column = columns[keyIndex];

                // Null is returned as soon as any key column index is past the column count or the
                // table has no rows, before any grouping is done. A negative index is not caught
                // by this test.
                if (column >= ColumnNames.Count || RowCount == 0)
                    return null;

                int columnType = ColumnTypeCodes[column];

                if (columnType == 1) // string
                {
                    if (TextData.TryGetValue(column, out string[] texts))
                    {
                        for (int row = 0; row < texts.Length; row++)
                        {
                            string text = texts[row];

                            // The text is normalised before hashing, so with both flags set "Ab C"
                            // and "abc" get the same hash and group together.
                            if (text != null) cellHashes[row, keyIndex] = NormalizeKeyText(text, ignoreCase, ignoreSpaces).GetHashCode();

                        }
                    }
                }
                else if (columnType == 2) // double
                {
                    if (NumberData.TryGetValue(column, out double?[] numbers))
                    {
                        for (int row = 0; row < numbers.Length; row++)
                        {
                            if (numbers[row].HasValue) cellHashes[row, keyIndex] = numbers[row].GetHashCode();
                        }
                    }
                }
                else if (columnType == 3) // date
                {
                    if (DateData.TryGetValue(column, out DateTime?[] dates))
                    {
                        for (int row = 0; row < dates.Length; row++)
                        {
                            if (dates[row].HasValue) cellHashes[row, keyIndex] = dates[row].GetHashCode();
                        }
                    }
                }
            }

            Dictionary<int, List<int>> firstRowByHash = new();
            SortedList<int, List<int>> groups = new SortedList<int, List<int>>();
            SortedList<int, List<int>> duplicateGroups = new SortedList<int, List<int>>();
            int[] keyColumns = columns.ToArray();

            for (int row = 0; row < cellHashes.GetLength(0); row++) // GetLength(0) is the number of rows, which is RowCount
            {
                var rowHash = new HashCode();
                for (int keyIndex = 0; keyIndex < cellHashes.GetLength(1); keyIndex++) rowHash.Add(cellHashes[row, keyIndex]);

                int hash = rowHash.ToHashCode();
                // Rows are looked up by the hash of their per-key hashes, and a row joins a group
                // only when its key values match that group's first row.
                int groupRow = -1;
                if (firstRowByHash.TryGetValue(hash, out List<int> candidates))
                {
                    foreach (int candidate in candidates)
                    {
                        if (JoinKeysEqual(this, keyColumns, row, this, keyColumns, candidate, ignoreCase, ignoreSpaces)) { groupRow = candidate; break; }
                    }
                }
                if (groupRow >= 0)
                {
                    // groups is keyed by the first row of each group, and firstRowByHash holds
                    // that same row under the hash, so this lookup always finds the list that was
                    // created for the group.
                    List<int> groupRows = groups[groupRow];
                    groupRows.Add(row);
                    int firstRow = groupRows[0];
                    // This write puts back the same list under its existing key. duplicateGroups
                    // shares that list object, so rows added later to the group also show up
                    // there.
                    groups[firstRow] = groupRows;
                    // A group is added to duplicateGroups only when its second row is found, so
                    // single-row groups never appear in it.
                    duplicateGroups[firstRow] = groupRows;
                }
                else
                {
                    List<int> newGroup = new List<int>();
                    newGroup.Add(row);
                    groups.Add(row, newGroup);
                    if (candidates == null) { candidates = new List<int>(); firstRowByHash.Add(hash, candidates); }
                    candidates.Add(row);
                }            
            }

            // Both results are sorted by first row, which keeps the groups in the order their
            // first rows appear in the table.
            if (duplicatesOnly) return duplicateGroups;
            return groups;
        }

        private string NormalizeKeyText(string s, bool ignoreCase, bool ignoreSpaces)
        {
            if (ignoreCase)
            {
                if (ignoreSpaces)
                {
                    // ToLower uses the current culture, so how case is matched depends on the
                    // culture the add-in runs under.
                    char[] chars = s.ToLower().ToCharArray();
                    int length = chars.Length;
                    int kept = 0;
                    for (int index = 0; index < length; index++)
                    {
                        // Non-whitespace characters are compacted in place toward the front of the
                        // array. For example, "a b\tc" keeps 3 characters and becomes "abc".
                        if (!Char.IsWhiteSpace(chars[index])) chars[kept++] = chars[index];
                    }
                    return new string(chars, 0, kept);
                }
                return s.ToLower();
            }
            if (ignoreSpaces)
            {
                char[] chars = s.ToCharArray();
                int length = chars.Length;
                int kept = 0;
                for (int index = 0; index < length; index++)
                {
                    if (!Char.IsWhiteSpace(chars[index])) chars[kept++] = chars[index];
                }
                return new string(chars, 0, kept);
            }
            return s;
        }

        // get the seriesData (one list per column) into the Event Table...
        internal void Ae3q9xJW(List<List<string>> columns, bool hasHeaders, string defaultDateFormat, Dictionary<int, string> formats, string decimalSeparator, string thousandsSeparator)
        {
            // A fresh culture is built from the current name so that changing the separators does
            // not touch the shared current-culture format.
            NumberFormatInfo numberFormat = new CultureInfo(CultureInfo.CurrentCulture.Name).NumberFormat;
            if (!String.IsNullOrEmpty(thousandsSeparator)) numberFormat.NumberGroupSeparator = thousandsSeparator;
            if (!String.IsNullOrEmpty(decimalSeparator)) numberFormat.NumberDecimalSeparator = decimalSeparator;
            Clear();

            int columnIndex = 0;     // used to generate default column names, increased only on added columns...
            int firstRow = 0;
            // The row range is taken from the first column, and every column is read up to this
            // row. A column shorter than the first one will throw when it is copied below.
            int lastRow = columns[0].Count - 1;

            for (int column = 0; column <= columns.Count - 1; column++)
            {
                int columnType = 0; // unknown (no entries) or empty (all blank)

                // preset the field types based on values in the formats...
                if (formats.TryGetValue(column, out string setting))
                {
                    if (setting == "Text") columnType = 1;
                    else if (setting == "Number") columnType = 2;
                    else if ((setting ?? String.Empty).StartsWith(g[1012])) columnType = 3;
                    else if (setting == "Skip") continue;
                }

                if (columnType == 0) // no user setting in the formats, sample the values
                {
                    int sampleStart = firstRow; if (hasHeaders) sampleStart++;
                    int sampleEnd = lastRow;

                    // Only the first rows, up to TypeSampleRows, are sampled to choose the type. A later
                    // cell that does not parse is stored as null in a number or date column.
                    if (sampleEnd > TypeSampleRows) sampleEnd = TypeSampleRows; // sample the first 200 rows...

                    // deal with end of data for short columns...
                    if (sampleEnd > columns[column].Count) sampleEnd = columns[column].Count - 1; // short columns...

                    for (int row = sampleStart; row <= sampleEnd; row++)
                    {
                        // ElementAtOrDefault returns null past the end of a short column, and such
                        // rows count as blank.
                        string s1 = columns[column].ElementAtOrDefault(row);
                        int newType = 0; // no value or NA for a given row/cell within the column (record level value). 

                        if (!String.IsNullOrEmpty(s1)) // we have a string in this record
                        {
                            newType = 1;
                            // Dates are tried before numbers, so a value that parses as both is
                            // counted as a date.
                            if (aeCore.Aevw9b8k(s1, defaultDateFormat) != null) newType = 3;
                            else if (aeCore.AeKYgJ(s1, numberFormat) != null)
                                if (s1.Length == 1 || s1.Substring(0, 1) != "0" || aeCore.AeKYgJ(s1, numberFormat) < 1)
                                    newType = 2;

                            if (newType != 0)
                            {
                                // The column type only moves toward text. A number or date column
                                // falls back to text on the first cell of another kind, and blank
                                // cells never change the type.
                                switch (columnType)
                                {
                                    case 0:
                                        if (newType == 2) { columnType = 2; break; }
                                        if (newType == 3) { columnType = 3; break; }
                                        columnType = 1;
                                        break;
                                    case 2:
                                        if (newType == 2) break;
                                        columnType = 1; // to handle double's with a lead zero...
                                        break;
                                    case 3:
                                        if (newType != 3) columnType = 1;
                                        break;
                                }
                            }
                        }

                        // Text is the final type, so sampling stops early once it is reached.
                        if (columnType == 1) break; // the field is a string, stop investigating...
                    }
                }

                // The first cell is used as the header only when hasHeaders is set and the cell is
                // not empty. Otherwise the column gets a generated letter name.
                string columnName = columns[column][0];

                if (hasHeaders && !String.IsNullOrEmpty(columnName))
                    columnName = columnName.Trim();
                else
                    columnName = g[993] + aeCore.IndexToLetters(columnIndex);

                int dataStart = firstRow; 
                if (hasHeaders) dataStart++;
                // For example, with 11 rows and a header row, dataStart is 1 and rowCount is 10.
                int rowCount = 1 + lastRow - dataStart;
                if (columnType == 1)
                {
                    string[] colData = new string[rowCount];
                    for (int row = dataStart; row <= lastRow; row++)
                    {
                        colData[row - dataStart] = columns[column][row];
                    }
                    addColumn(colData, columnName);
                    columnIndex++;
                }
                else if (columnType == 2)
                {
                    double?[] colData = new double?[rowCount];
                    for (int row = dataStart; row <= lastRow; row++)
                    {
                        string s1 = columns[column][row];
                        colData[row - dataStart] = aeCore.AeKYgJ(s1, numberFormat);
                    }
                    addColumn(colData, columnName);
                    columnIndex++;
                }
                else if (columnType == 3)
                {
                    DateTime?[] colData = new DateTime?[rowCount];
                    string dateFormat = defaultDateFormat;
                    if (formats.TryGetValue(column, out string dateSetting)) if (dateSetting?.StartsWith(g[1012]) == true) dateFormat = dateSetting.Substring(5);
                    for (int row = dataStart; row <= lastRow; row++)
                    {
                        string s1 = columns[column][row];
                        colData[row - dataStart] = aeCore.Aevw9b8k(s1, dateFormat);
                    }
                    addColumn(colData, columnName);
                    columnIndex++;
                }
                else if (hasHeaders && !String.IsNullOrEmpty(columnName))
                {
                    AddEmptyColumn(columnName);
                    columnIndex++;
                }
            }
        }

        // get the seriesData (one list per row) into the Event Table...
        private void Ae9jgk(List<List<string>> rows, bool hasHeaders, string defaultDateFormat, Dictionary<int, string> formats, string decimalSeparator, string thousandsSeparator)
        {
            NumberFormatInfo numberFormat = new CultureInfo(CultureInfo.CurrentCulture.Name).NumberFormat;
            if (!String.IsNullOrEmpty(thousandsSeparator)) numberFormat.NumberGroupSeparator = thousandsSeparator;
            if (!String.IsNullOrEmpty(decimalSeparator)) numberFormat.NumberDecimalSeparator = decimalSeparator;
            Clear();

            int columnIndex = 0;     // used to generate default column names...
            int firstRow = 0;
            int lastRow = rows.Count - 1;

            // The column count is taken from the first row. A longer row's extra cells are
            // ignored, and a shorter row throws when it is copied.
            for (int column = 0; column <= rows[0].Count - 1; column++)
            {
                int columnType = 0; // unknown (no entries) or empty (all blank)

                // preset the field types based on values in the formats...
                if (formats.TryGetValue(column, out string setting))
                {
                    if (setting == "Text") columnType = 1;
                    else if (setting == "Number") columnType = 2;
                    else if (setting?.StartsWith(g[1012]) == true) columnType = 3;
                    else if (setting == "Skip") columnType = -1;
                }

                if (columnType == 0) // no user setting in the formats, sample the values
                {
                    int sampleStart = firstRow; if (hasHeaders) sampleStart++;
                    int sampleEnd = lastRow;

                    if (sampleEnd > TypeSampleRows) sampleEnd = TypeSampleRows; // sample the first 200 rows...

                    // deal with end of data for short columns...
                    if (sampleEnd > rows.Count) sampleEnd = rows.Count - 1; // short columns...

                    for (int row = sampleStart; row <= sampleEnd; row++)
                    {
                        string s1 = rows[row].ElementAtOrDefault(column); // easy exit...
                        int newType = 0; // no value or NA 

                        if (!String.IsNullOrEmpty(s1))
                        {
                            newType = 1;
                            if (aeCore.Aevw9b8k(s1, defaultDateFormat) != null) newType = 3;
                            else if (aeCore.AeKYgJ(s1, numberFormat) != null)
                                if (s1.Length == 1 || s1.Substring(0, 1) != "0" || aeCore.AeKYgJ(s1, numberFormat) < 1)
                                    newType = 2;

                            if (newType != 0)
                            {
                                switch (columnType)
                                {
                                    case 0:
                                        if (newType == 2) { columnType = 2; break; }
                                        if (newType == 3) { columnType = 3; break; }
                                        columnType = 1;
                                        break;
                                    case 2:
                                        if (newType == 2) break;
                                        columnType = 1; // to handle double's with a lead zero...
                                        break;
                                    case 3:
                                        if (newType != 3) columnType = 1;
                                        break;
                                }
                            }
                        }

                        if (columnType == 1) break; // the field is a string, stop investigating...
                    }
                }

                string columnName = rows[0][column];
                if (hasHeaders && !String.IsNullOrEmpty(columnName))
                    columnName = columnName.Trim();
                else
                    columnName = g[993] + aeCore.IndexToLetters(columnIndex);
                // Unlike the column-based loader, the index advances for every column, so
                // generated names follow the source position.
                columnIndex++;

                int dataStart = firstRow;

                if (hasHeaders) dataStart++;
                int rowCount = 1 + lastRow - dataStart;
                if (columnType == 1)
                {
                    string[] colData = new string[rowCount];
                    for (int row = dataStart; row <= lastRow; row++)
                    {
                        colData[row - dataStart] = rows[row][column];
                    }
                    addColumn(colData, columnName);
                }
                else if (columnType == 2)
                {
                    double?[] colData = new double?[rowCount];
                    for (int row = dataStart; row <= lastRow; row++)
                    {
                        string s1 = rows[row][column];
                        colData[row - dataStart] = aeCore.AeKYgJ(s1, numberFormat);
                    }

                    addColumn(colData, columnName);
                }
                else if (columnType == 3)
                {
                    DateTime?[] colData = new DateTime?[rowCount];

                    string dateFormat = defaultDateFormat;
                    if (formats.TryGetValue(column, out string dateSetting)) if (dateSetting?.StartsWith(g[1012]) == true) dateFormat = dateSetting.Substring(5);
                    for (int row = dataStart; row <= lastRow; row++)
                    {
                        string s1 = rows[row][column];
                        colData[row - dataStart] = aeCore.Aevw9b8k(s1, dateFormat);
                    }

                    addColumn(colData, columnName);
                }
                else
                {
                    // Both type 0 and skipped columns are added empty here, whether or not they
                    // have a header.
                    AddEmptyColumn(columnName);
                }
            }
        }

        /// <summary>
        /// Adds a numeric column built from the row groups. When countRows is set, the column holds the
        /// number of rows in each group. Otherwise it holds a 1 for each row of the groups that are kept:
        /// single-row groups when keepSingles is set and multi-row groups when keepMultiples is set.
        /// </summary>
        public string AddGroupCountColumn(aeTable source, SortedList<int, List<int>> groups, bool countRows, bool keepSingles, bool keepMultiples)
        {
            string error = null;

            if (countRows)
            {
                // There is one value per group, in the sorted order of the groups' first rows.
                double?[] colData = new double?[groups.Count];
                int i = 0;
                foreach (KeyValuePair<int, List<int>> group in groups)
                {
                    List<int> rows = group.Value; // row indexes into the original table being considered in this bin
                    double count = 0;
                    // Each count is the group size. For example, rows {2,5,9} give 3.
                    foreach (int row in rows) count += 1;
                    colData[i] = count;
                    i++;
                }
                string columnName = g[446];
                addColumn(colData, columnName);
            }
            else
            {
                // This column has one entry for each row of each kept group, not one per group, so
                // its length can differ from the group count.
                List<double?> colData = new List<double?>();
                foreach (KeyValuePair<int, List<int>> group in groups)
                {
                    List<int> rows = group.Value;
                    bool onlyOne = rows.Count == 1;
                    if (onlyOne && keepSingles || !onlyOne && keepMultiples)
                        foreach (int row in rows)
                        {
                            colData.Add(1);
                        }
                }
                addColumn(colData.ToArray(), g[446]);
            }
            return error;
        }

        /// <summary>
        /// Reduces one column of the source aeTable over the row groups and adds the result as a column 
        /// of this table. The reduce method used depends on the column's type: textAggregation for text, 
        /// numberAggregation for numbers and dateAggregation for dates. A column of unknown type is added empty under 
        /// its name. Returns an error message, or null.
        /// </summary>
        public async Task<string> AddGroupReduceColumn(aeTable source, int columnIndex, SortedList<int, List<int>> groups, WorkbookPane.AggregateFunction textAggregation, WorkbookPane.AggregateFunction numberAggregation, WorkbookPane.AggregateFunction dateAggregation, CancellationTokenSource cts)
        {
            string result = null;

            int columnType = source.GetColumnType(columnIndex); // the type of the column. 1 = text, 2 = number, 3 = DateTime

            if (columnType == 1) // text
            {
                // These three reductions go through the async shared path. Every other text
                // reduction is done synchronously below.
                if (textAggregation == WorkbookPane.AggregateFunction.AevB8b3j || textAggregation == WorkbookPane.AggregateFunction.AexzzY || textAggregation == WorkbookPane.AggregateFunction.AexvkZ)
                    result = await AddGroupAggregateColumn(source, columnIndex, groups, textAggregation, cts);
                else
                    result = AddGroupTextColumn(source, columnIndex, groups, textAggregation);
            }
            else if (columnType == 2) // double
            {
                // All numeric reductions use the async path, whatever the selected method.
                result = await AddGroupAggregateColumn(source, columnIndex, groups, numberAggregation, cts);
            }
            else if (columnType == 3) // DateTime?
            {
                if (dateAggregation == WorkbookPane.AggregateFunction.AevB8b3j || dateAggregation == WorkbookPane.AggregateFunction.AexzzY || dateAggregation == WorkbookPane.AggregateFunction.AexvkZ)
                    result = await AddGroupAggregateColumn(source, columnIndex, groups, dateAggregation, cts);                
                else
                    result = AddGroupDateColumn(source, columnIndex, groups, dateAggregation);
            }
            else
            {
                // A column of unknown type is added with no data under its source name, which
                // keeps the columns in this table lined up with the source.
                string columnName = source.GetColumnLabel(columnIndex);
                AddEmptyColumn(columnName);
            }
            return result;
        }


        private string AddGroupTextColumn(aeTable source, int columnIndex, SortedList<int, List<int>> groups, WorkbookPane.AggregateFunction aggregation)
        {
            // reduce the text column of the source table over each group, 
            // and add the results as a column of this table

            string error = null;

            int groupCount = groups.Count;
            // This assumes the source column is a text column. A missing key throws
            // KeyNotFoundException.
            string[] seriesData = source.TextData[columnIndex];
            string[] colData = new string[groupCount]; // size of array known, use it to set the inital size (performance increase)... 
            int i = 0;
            foreach (KeyValuePair<int, List<int>> group in groups)
            {
                List<int> rows = group.Value; // indexes into the original table being considered in this bin

                // get the appropriate value from the source table based on aggregation
                string value = null;
                switch (aggregation)
                {
                    case WorkbookPane.AggregateFunction.AeB2jzk:
                        List<string> distinctValues = new List<string>();
                        foreach (int row in rows)
                        {
                            string text = seriesData[row];
                            // Empty strings and nulls are left out of the join, and duplicates are
                            // matched exactly, so "a" and "A" are both kept.
                            if (!String.IsNullOrEmpty(text))
                                if (!distinctValues.Contains(text)) distinctValues.Add(text);
                        }
                        StringBuilder joined = new StringBuilder();
                        foreach (string distinctValue in distinctValues)
                        {
                            if (joined.Length > 0) joined.Append(',');
                            joined.Append(distinctValue);
                        }
                        value = joined.ToString();
                        break;
                    case WorkbookPane.AggregateFunction.Aex8z5z6w:
                        string firstValue = null;
                        foreach (int row in rows)
                        {
                            firstValue = seriesData[row];
                            // This returns the first non-null value. An empty string counts as a
                            // value.
                            if (firstValue != null) break;
                        }
                        value = firstValue;
                        break;
                    case WorkbookPane.AggregateFunction.Aexj8k7y:
                        string lastValue = null;
                        foreach (int row in rows)
                        {
                            lastValue = seriesData[row];
                            if (lastValue != null)
                                value = lastValue;
                        }
                        break;
                    case WorkbookPane.AggregateFunction.Ae1vb6bK:
                        // The first row is taken as is, even when its value is null.
                        value = seriesData[rows[0]];
                        break;
                    case WorkbookPane.AggregateFunction.Ae4v7gvb:
                        value = seriesData[rows[rows.Count - 1]];
                        break;
                    case WorkbookPane.AggregateFunction.Ae9k9vy8w:
                        string shortestCandidate = null;
                        int shortestLength = int.MaxValue;
                        foreach (int row in rows)
                        {
                            shortestCandidate = seriesData[row];
                            if (shortestCandidate != null)
                            {
                                if (shortestCandidate.Length < shortestLength)
                                {
                                    value = shortestCandidate;
                                    shortestLength = shortestCandidate.Length;
                                }
                            }
                            else
                            {
                                // A null in the group makes the shortest result null and ends the
                                // search at once.
                                value = null;
                                shortestLength = -1;
                                break;
                            }
                        }
                        break;
                    case WorkbookPane.AggregateFunction.AekGv3x:
                        string longestCandidate = null;
                        int longestLength = -1;
                        foreach (int row in rows)
                        {
                            longestCandidate = seriesData[row];
                            // Nulls are skipped. When lengths tie, the earliest row wins because
                            // the test is strictly greater.
                            if (longestCandidate != null && longestCandidate.Length > longestLength)
                            {
                                value = longestCandidate;
                                longestLength = longestCandidate.Length;
                            }
                        }
                        break;
                    default:
                        // Any other method sets the error but still adds a null for this group, so
                        // the column keeps one entry per group.
                        error = g[1013];
                        break;
                }

                // add it to the column
                colData[i] = value;
                i++;
            }

            string columnName = source.GetColumnLabel(columnIndex);
            addColumn(colData, columnName);
            return error;
        }
    }
}
