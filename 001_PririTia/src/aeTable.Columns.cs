/*
 * Keeps a table as typed column arrays held in separate maps keyed by column position: TextData,
 * NumberData and DateData, with ColumnNames and ColumnTypeCodes alongside and RowCount shared by
 * every method. Type codes are 1 for text, 2 for numbers, 3 for dates and 0 for a column with no
 * data. Each position's data sits in at most one of the three data maps, and positions stay
 * contiguous from 0. Methods here load columns from two-dimensional object arrays, in normal or
 * transposed layout, or from a DataFrame of text values, inferring a type per column. Others
 * remove or retype a column, pad all columns to one length, and unpivot numbered headers into a
 * longer table.
 */
using ExcelDna.Integration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
namespace PririTia
{
    /// <summary>
    /// A class that stores tabular data as independent columns, each of a single type:
    /// <p><c>String</c><br/><c>Double</c><br/><c>DateTime</c></p>
    /// <br/>The table is created from two-dimensional object arrays or from lists of text values.
    /// </summary>
    public partial class aeTable
    {
        /// <summary>
        /// Deletes one column and shifts every later column down by one position, so keys stay
        /// contiguous. An index outside 0..count-1 is ignored and nothing changes. Example: with
        /// columns 0..3, removing 1 moves 2 to 1 and 3 to 2, then drops key 3.
        /// </summary>
        public void RemoveColumn(int columnIndex)
        {
            int columnCount = ColumnNames.Count;
            // The column count is read once before any change, so the loop and the final key
            // removal both use the original count.
            if (columnIndex >= 0 && columnIndex < columnCount)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    if (column == columnIndex)
                    {
                        // The removed column's data is dropped from whichever map matches its type
                        // code; a code-0 column has no data entry to drop.
                        if (ColumnTypeCodes[column] == 1)
                        {
                            TextData.Remove(column);
                        }
                        else if (ColumnTypeCodes[column] == 2)
                        {
                            NumberData.Remove(column);
                        }
                        else if (ColumnTypeCodes[column] == 3)
                        {
                            DateData.Remove(column);
                        }
                        else if (ColumnTypeCodes[column] == 10)
                        {
                            ColumnFormulas.Remove(column);
                        }
                    }
                    else if (column > columnIndex)
                    {
                        // Columns after the removed one move down one key, carrying their type
                        // code and name.
                        if (ColumnTypeCodes[column] == 1)
                        {
                            // Adding at column-1 cannot collide: that key was either the removed
                            // column, cleared in the earlier iteration, or a column already moved
                            // down and removed on the previous pass.
                            TextData.Add(column - 1, TextData[column]);
                            TextData.Remove(column);

                            ColumnTypeCodes[column - 1] = 1;
                            ColumnNames[column - 1] = ColumnNames[column];
                        }
                        else if (ColumnTypeCodes[column] == 2)
                        {
                            NumberData.Add(column - 1, NumberData[column]);
                            NumberData.Remove(column);
                            ColumnTypeCodes[column - 1] = 2;
                            ColumnNames[column - 1] = ColumnNames[column];
                        }
                        else if (ColumnTypeCodes[column] == 3)
                        {
                            DateData.Add(column - 1, DateData[column]);
                            DateData.Remove(column);
                            ColumnTypeCodes[column - 1] = 3;
                            ColumnNames[column - 1] = ColumnNames[column];
                        }
                        else
                        {
                            // Columns with no text, number or date data only have their name
                            // shifted, and their code is written as 0.
                            ColumnTypeCodes[column - 1] = 0;
                            ColumnNames[column - 1] = ColumnNames[column];
                        }
                    }
                }

                // After the shift, the highest key in names and codes is a leftover duplicate, so
                // it is removed to leave count-1 columns.
                ColumnNames.Remove(columnCount - 1);
                ColumnTypeCodes.Remove(columnCount - 1);
            }
        }

        /// <summary>
        /// Puts a text array into an existing column, moving it out of its previous typed map.
        /// Returns false, changing nothing, when the index is out of range or the array length
        /// differs from RowCount. The name is applied only when the type changes and name is not
        /// null. When the column is already text, the array is swapped in and the name is left as
        /// it was.
        /// </summary>
        public bool ReplaceColumn(int column, string[] values, string name)
        {
            int columnCount = ColumnNames.Count;
            if (column < 0 || column >= columnCount)
            {
                return false;
            }
            if (values.Length != RowCount)
            {
                return false;
            }
            if (ColumnTypeCodes[column] == 1)
            {
                TextData[column] = values;
            }
            else if (ColumnTypeCodes[column] == 2)
            {
                // The new entry is added before the old typed entry is removed, so the column ends
                // up in exactly one data map.
                TextData.Add(column, values);
                NumberData.Remove(column);
                ColumnTypeCodes[column] = 1;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            else if (ColumnTypeCodes[column] == 3)
            {
                TextData.Add(column, values);
                DateData.Remove(column);
                ColumnTypeCodes[column] = 1;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            else
            {
                // A column with code 0 has no data entry to remove, so the text array is added
                // directly.
                TextData.Add(column, values);
                ColumnTypeCodes[column] = 1;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            return true;
        }
        /// <summary>
        /// Same rules as the text overload, but the column ends up as a date column with code 3.
        /// </summary>
        public bool ReplaceColumn(int column, DateTime?[] values, string name)
        {
            int columnCount = ColumnNames.Count;
            if (column < 0 || column >= columnCount)
            {
                return false;
            }
            if (values.Length != RowCount)
            {
                return false;
            }
            if (ColumnTypeCodes[column] == 3)
            {
                DateData[column] = values;
            }
            else if (ColumnTypeCodes[column] == 2)
            {
                DateData.Add(column, values);
                NumberData.Remove(column);
                ColumnTypeCodes[column] = 3;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            else if (ColumnTypeCodes[column] == 1)
            {
                DateData.Add(column, values);
                TextData.Remove(column);
                ColumnTypeCodes[column] = 3;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            else
            {
                DateData.Add(column, values);
                ColumnTypeCodes[column] = 3;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            return true;
        }
        /// <summary>
        /// Same rules as the text overload, but the column ends up as a number column with code 2.
        /// </summary>
        public bool ReplaceColumn(int column, double?[] values, string name)
        {
            int columnCount = ColumnNames.Count;
            if (column < 0 || column >= columnCount)
            {
                return false;
            }
            if (values.Length != RowCount)
            {
                return false;
            }
            if (ColumnTypeCodes[column] == 2)
            {
                NumberData[column] = values;
            }
            else if (ColumnTypeCodes[column] == 1)
            {
                NumberData.Add(column, values);
                TextData.Remove(column);
                ColumnTypeCodes[column] = 2;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            else if (ColumnTypeCodes[column] == 3)
            {
                NumberData.Add(column, values);
                DateData.Remove(column);
                ColumnTypeCodes[column] = 2;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            else
            {
                NumberData.Add(column, values);
                ColumnTypeCodes[column] = 2;
                if (name != null)
                {
                    ColumnNames[column] = name;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends the columns of a two-dimensional object array, such as a worksheet range, to the
        /// table. It trims trailing empty rows and infers one type per column from the cell types.
        /// Each kept column is stored under the next free position. Array bounds are read from the
        /// array, so both 0-based and 1-based arrays work.
        /// </summary>
        internal void AeqQwB(object[,] data, bool hasHeaders)
        {
            // New columns are numbered after any existing ones, so repeated calls append to the
            // right.
            int nextColumn = ColumnNames.Count;

            int firstRow = data.GetLowerBound(0);
            int lastRow = data.GetUpperBound(0);
            // With headers, the first row holds names and is excluded from the data rows.
            if (hasHeaders)
            {
                firstRow++;
            }
            int firstColumn = data.GetLowerBound(1);
            int lastColumn = data.GetUpperBound(1);

            // Scans up from the bottom and stops at the first row with any non-empty cell, which
            // becomes the last data row. The first data row is never tested. If no lower row has
            // data, lastRow is left as it was.
            int lastUsedRow = lastRow;
            for (int row = lastRow; row > firstRow; row--)
            {
                bool rowHasData = false;
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    if (!string.IsNullOrEmpty(data[row, column]?.ToString()))
                    {
                        rowHasData = true;
                        break;
                    }
                }
                if (rowHasData)
                {
                    lastUsedRow = row;
                    break;
                }
            }
            lastRow = lastUsedRow;

            for (int column = firstColumn; column <= lastColumn; column++)
            {
                // Type inference: the first non-blank cell sets the type, double or decimal giving
                // 2, DateTime giving 3 and anything else giving 1. Any later cell of a different
                // kind downgrades the column to text. Example: 1.5, blank, 2.0 gives 2; a date
                // then 3.0 gives 1. An all-blank column stays 0.
                int columnType = 0;
                for (int row = firstRow; row <= lastRow; row++)
                {
                    object cell = data[row, column];
                    Type cellType = null;

                    // Cells that are null or only whitespace are skipped and do not affect the
                    // type.
                    if (cell != null && !string.IsNullOrEmpty(cell.ToString().Trim()))
                    {
                        cellType = cell.GetType();

                        if (columnType == 0)
                        {
                            if (cellType == typeof(double) || cellType == typeof(decimal))
                            {
                                columnType = 2;
                            }
                            else if (cellType == typeof(DateTime))
                            {
                                columnType = 3;
                            }
                            else
                            {
                                columnType = 1;
                                // Text cannot change back to another type, so the scan stops at
                                // the first text cell.
                                break;
                            }
                        }
                        else if (columnType == 2)
                        {
                            if(cellType == typeof(double) || cellType == typeof(decimal))
                            {
                                //do nothing
                            }
                            else
                            {
                                columnType = 1;
                                break;
                            }
                        }
                        else if (columnType == 3)
                        {
                            if (cellType == typeof(DateTime))
                            {
                                //do nothing
                            }
                            else
                            {
                                columnType = 1;
                                break;
                            }
                        }
                        else if(columnType == 1)
                        {
                            break;
                        }
                    }
                }
                // Arrays are at least RowCount long when the table already has rows, so a shorter
                // range does not give a short column; the extra slots stay null.
                int startRow = firstRow;
                int length = 1 + lastRow - startRow;
                if (RowCount > 0 && length < RowCount)
                {
                    length = RowCount;
                }
                if (columnType == 1)
                {
                    string[] texts = new string[length];
                    for (int row = startRow; row <= lastRow; row++)
                    {
                        object value = data[row, column];
                        // Date cells in a text column are written as yyyy-MM-dd rather than with
                        // the default DateTime format; null cells stay null.
                        if (value != null && value.GetType()==typeof(DateTime))
                        {
                            texts[row - startRow] = ((DateTime)data[row, column]).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            texts[row - startRow] = data[row, column]?.ToString();
                        }
                    }
                    TextData.Add(nextColumn, texts);
                    // A longer range raises RowCount, which leaves earlier columns shorter until
                    // PadToLongestColumn evens them out.
                    if (texts.Length > RowCount)
                    {
                        RowCount = texts.Length;
                    }
                }
                if (columnType == 2)
                {
                    double?[] numbers = new double?[length];
                    for (int row = startRow; row <= lastRow; row++)
                    {
                        object value = data[row, column];
                        // Each cell is converted by raldaDex.AeKYgJ, including blank cells that
                        // sit within the number column.
                        numbers[row - startRow] = raldaDex.AeKYgJ(value);
                    }
                    NumberData.Add(nextColumn, numbers);
                    if (numbers.Length > RowCount)
                    {
                        RowCount = numbers.Length;
                    }
                }
                if (columnType == 3)
                {
                    DateTime?[] dates = new DateTime?[length];
                    for (int row = startRow; row <= lastRow; row++)
                    {
                        object value = data[row, column];
                        dates[row - startRow] = raldaDex.Aevw9b8k(value);
                    }
                    DateData.Add(nextColumn, dates);
                    if (dates.Length > RowCount)
                    {
                        RowCount = dates.Length;
                    }
                }
                // The header is always read from the array's first row, whether or not hasHeaders
                // is set.
                object header = data[data.GetLowerBound(0), column];
                // A column is kept when it has a type, or when headers are used and its header is
                // non-empty. An all-blank, unnamed column is dropped without using up a position.
                if (columnType > 0 || (hasHeaders && !string.IsNullOrEmpty(header?.ToString())))
                {
                    ColumnTypeCodes.Add(nextColumn, columnType);
                    if (hasHeaders)
                    {
                        string headerText;
                        if (header != null && !string.IsNullOrEmpty(header.ToString()))
                        {
                            string text = header.ToString();
                            // A date header is named in yyyy-MM-dd form; any other header is
                            // trimmed text.
                            if (header.GetType() == typeof(DateTime))
                            {
                                text = ((DateTime)header).ToString("yyyy-MM-dd");
                            }
                            headerText = text.Trim();
                        }
                        else
                        {
                            headerText = string.Empty;
                        }
                        ColumnNames.Add(nextColumn, headerText);
                    }
                    else
                    {
                        string columnName;
                        // Without headers, the name is raldaDex.g[993] plus the array column
                        // index. Arrays starting at 1 use raldaDex.Ae6jwK2w for the index and
                        // others use raldaDex.IndexToLetters.
                        if (firstColumn == 1)
                        {
                            columnName = raldaDex.g[993] + raldaDex.Ae6jwK2w(column);
                        }
                        else
                        {
                            columnName = raldaDex.g[993] + raldaDex.IndexToLetters(column);
                        }
                        ColumnNames.Add(nextColumn, columnName);
                    }
                    nextColumn++;
                }
            }
        }

        /// <summary>
        /// Transposed form of AeqQwB: each row of the array becomes one table column, and the first
        /// array column holds the names when hasHeaders is set. Type inference, conversion and
        /// RowCount handling follow the same rules, with rows and columns swapped.
        /// </summary>
        private void ReadRangeTransposed(object[,] data, bool hasHeaders)
        {
            int nextColumn = ColumnNames.Count;

            int firstRow = data.GetLowerBound(0);
            int lastRow = data.GetUpperBound(0);
            int firstColumn = data.GetLowerBound(1);
            int lastColumn = data.GetUpperBound(1);
            // With headers, the first array column holds names and is excluded from the values.
            if (hasHeaders)
            {
                firstColumn++;
            }

            // Trailing empty array rows are trimmed in the same way as in AeqQwB; here each such
            // row would have become a trailing table column.
            int lastUsedRow = lastRow;
            for (int row = lastRow; row > firstRow; row--)
            {
                bool rowHasData = false;
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    if (!string.IsNullOrEmpty(data[row, column]?.ToString()))
                    {
                        rowHasData = true;
                        break;
                    }
                }
                if (rowHasData)
                {
                    lastUsedRow = row;
                    break;
                }
            }
            lastRow = lastUsedRow;

            for (int row = firstRow; row <= lastRow; row++)
            {
                int columnType = 0;
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    object cell = data[row, column];
                    Type cellType = null;

                    if (cell != null && !string.IsNullOrEmpty(cell.ToString().Trim()))
                    {
                        cellType = cell.GetType();

                        if (columnType == 0)
                        {
                            if (cellType == typeof(double) || cellType == typeof(decimal))
                            {
                                columnType = 2;
                            }
                            else if (cellType == typeof(DateTime))
                            {
                                columnType = 3;
                            }
                            else
                            {
                                columnType = 1;
                                break;
                            }
                        }
                        else if (columnType == 2)
                        {
                            if (cellType == typeof(double) || cellType == typeof(decimal))
                            {
                                //do nothing
                            }
                            else
                            {
                                columnType = 1;
                                break;
                            }
                        }
                        else if (columnType == 3)
                        {
                            if (cellType == typeof(DateTime))
                            {
                                //do nothing
                            }
                            else
                            {
                                columnType = 1;
                                break;
                            }
                        }
                        else if (columnType == 1)
                        {
                            break;
                        }
                    }
                }
                int startColumn = firstColumn;
                int length = 1 + lastColumn - startColumn;
                // Each table column's length comes from the number of array columns, and is raised
                // to RowCount when the table already has rows.
                if (RowCount > 0 && length < RowCount)
                {
                    length = RowCount;
                }
                if (columnType == 1)
                {
                    string[] texts = new string[length];
                    for (int column = startColumn; column <= lastColumn; column++)
                    {
                        object value = data[row, column];
                        if (value!=null && value.GetType() == typeof(DateTime))
                        {
                            texts[column-startColumn] = ((DateTime)data[row, column]).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            texts[column - startColumn] = data[row, column]?.ToString();
                        }
                    }
                    TextData.Add(nextColumn, texts);
                    if (texts.Length > RowCount)
                    {
                        RowCount = texts.Length;
                    }
                }
                if (columnType == 2)
                {
                    double?[] numbers = new double?[length];
                    for (int column = startColumn; column <= lastColumn; column++)
                    {
                        object value = data[row, column];
                        numbers[column - startColumn] = raldaDex.AeKYgJ(value);
                    }
                    NumberData.Add(nextColumn, numbers);
                    if (numbers.Length > RowCount)
                    {
                        RowCount = numbers.Length;
                    }
                }
                if (columnType == 3)
                {
                    DateTime?[] dates = new DateTime?[length];
                    for (int column = startColumn; column <= lastColumn; column++)
                    {
                        object value = data[row, column];
                        dates[column - startColumn] = raldaDex.Aevw9b8k(value);
                    }
                    DateData.Add(nextColumn, dates);
                    if (dates.Length > RowCount)
                    {
                        RowCount = dates.Length;
                    }
                }
                // The name of each table column is read from the array's first column in that row.
                object header = data[row, data.GetLowerBound(1)];
                // Unlike AeqQwB, a header here only needs to be non-null to keep an untyped row,
                // so an empty-string header still yields a code-0 column with an empty name.
                if (columnType > 0 || (hasHeaders && header != null))
                {
                    ColumnTypeCodes.Add(nextColumn, columnType);
                    if (hasHeaders)
                    {
                        string headerText;
                        if (header != null && !string.IsNullOrEmpty(header.ToString()))
                        {
                            string text = header.ToString();
                            if (header.GetType() == typeof(DateTime))
                            {
                                text = ((DateTime)header).ToString("yyyy-MM-dd");
                            }
                            headerText = text.Trim();
                        }
                        else
                        {
                            headerText = string.Empty;
                        }
                        ColumnNames.Add(nextColumn, headerText);
                    }
                    else
                    {
                        string columnName;
                        // firstColumn is unchanged here because hasHeaders is false; the generated
                        // name uses the array row index.
                        if (firstColumn == 1)
                        {
                            columnName = raldaDex.g[993] + raldaDex.Ae6jwK2w(row);
                        }
                        else
                        {
                            columnName = raldaDex.g[993] + raldaDex.IndexToLetters(row);
                        }
                        ColumnNames.Add(nextColumn, columnName);
                    }
                    nextColumn++;
                }
            }
        }

        /// <summary>
        /// Builds typed columns from a DataFrame whose columns are lists of text, with a type
        /// inferred per column. Number columns are parsed with double.TryParse in the current
        /// culture; date columns must match yyyy-MM-dd exactly. Columns with no non-blank sample
        /// value are skipped, so positions in this table can differ from the source's.
        /// </summary>
        internal void LoadFromDataFrame(DataFrame source)
        {
            int columnCount = source.ColumnNames.Count;

            int rowCount = source.RowCount;
            int sampleCount = rowCount;
            // Only the first 1000 rows are sampled for type inference, but every row is converted
            // afterwards.
            if (sampleCount > 1000)
            {
                sampleCount = 1000;
            }

            for (int column = 0; column < columnCount; column++)
            {
                int columnType = 0;
                List<string> values = source.AekqZX[column];
                for (int row = 0; row < sampleCount; row++)
                {
                    string text = values[row];
                    if (!string.IsNullOrEmpty(text?.Trim()))
                    {
                        if (columnType == 0)
                        {
                            // Number parsing is tried before dates, so a value such as 12 makes
                            // the column numeric, while 2021-03-04 fails the number parse and
                            // makes it a date.
                            if (double.TryParse(text, out _))
                            {
                                columnType = 2;
                            }
                            else if (DateTime.TryParseExact(text, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _))
                            {
                                columnType = 3;
                            }
                            else
                            {
                                columnType = 1;
                                break;
                            }
                        }
                        else if (columnType == 2)
                        {
                            if (double.TryParse(text, out _))
                            {
                                //do nothing
                            }
                            else
                            {
                                columnType = 1;
                                break;
                            }
                        }
                        else if (columnType == 3)
                        {
                            if (DateTime.TryParseExact(text, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _))
                            {
                                //do nothing
                            }
                            else
                            {
                                columnType = 1;
                                break;
                            }
                        }
                        else if (columnType == 1)
                        {
                            break;
                        }
                    }
                }
                // Text columns keep the source strings unchanged, including blanks and nulls.
                if(columnType == 1)
                {
                    addColumn(values.ToArray(), source.ColumnNames[column]);
                }
                else if(columnType == 2)
                {
                    double?[] numbers = new double?[rowCount];
                    for (int row = 0; row < rowCount; row++)
                    {
                        // A value that fails to parse, such as text beyond the sampled rows or a
                        // blank, is left null. Example: a column sampled as numbers with abc at
                        // row 1500 stores null there.
                        if (double.TryParse(values[row], out double number))
                        {
                            numbers[row] = number;
                        }
                    }
                    addColumn(numbers, source.ColumnNames[column]);
                }
                else if (columnType == 3)
                {
                    DateTime?[] dates = new DateTime?[rowCount];
                    for (int row = 0; row < rowCount; row++)
                    {
                        if (DateTime.TryParseExact(values[row], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime date))
                        {
                            dates[row] = date;
                        }
                    }
                    addColumn(dates, source.ColumnNames[column]);
                }
            }
            // RowCount is set from the source after all columns are added.
            RowCount = rowCount;
        }

        //Adjusts length of all lists in the table to match the longest length
        internal void PadToLongestColumn()
        {
            // Finds the longest array among all three typed maps; code-0 columns have no array and
            // are not counted.
            int maxLength = 0;
            foreach (int key in TextData.Keys)
            {
                if (TextData[key].Length > maxLength)
                {
                    maxLength = TextData[key].Length;
                }
            }
            foreach (int key in NumberData.Keys)
            {
                if (NumberData[key].Length > maxLength)
                {
                    maxLength = NumberData[key].Length;
                }
            }
            foreach (int key in DateData.Keys)
            {
                if (DateData[key].Length > maxLength)
                {
                    maxLength = DateData[key].Length;
                }
            }

            // Shorter arrays are replaced by new ones of the longest length, with the old values
            // copied and the extra slots left null. Example: lengths 3 and 5 leave both at 5, with
            // rows 3 and 4 null in the first.
            foreach (int key in TextData.Keys)
            {
                string[] texts = TextData[key];
                if (texts.Length != maxLength)
                {
                    int oldLength = texts.Length;
                    string[] resized = new string[maxLength];
                    for (int row = 0; row < maxLength; row++)
                    {
                        if (row < oldLength)
                        {
                            resized[row] = texts[row];
                        }
                    }
                    TextData[key] = resized;
                }
            }

            foreach (int key in NumberData.Keys)
            {
                double?[] numbers = NumberData[key];
                if (numbers.Length != maxLength)
                {
                    int oldLength = numbers.Length;
                    double?[] resized = new double?[maxLength];
                    for (int row = 0; row < maxLength; row++)
                    {
                        if (row < oldLength)
                        {
                            resized[row] = numbers[row];
                        }
                    }
                    NumberData[key] = resized;
                }
            }

            foreach (int key in DateData.Keys)
            {
                DateTime?[] dates = DateData[key];
                if (dates.Length != maxLength)
                {
                    int oldLength = dates.Length;
                    DateTime?[] resized = new DateTime?[maxLength];
                    for (int row = 0; row < maxLength; row++)
                    {
                        if (row < oldLength)
                        {
                            resized[row] = dates[row];
                        }
                    }
                    DateData[key] = resized;
                }
            }
            // RowCount becomes the longest length; with no typed columns it becomes 0.
            RowCount = maxLength;
        }

        /// <summary>
        /// Turns headers carrying numbered repeats, such as Sales, Sales-2 and Sales-3, into a long
        /// table. Each source row becomes one row per sequence. Same-named columns share one target
        /// column, and columns seen only in the unnumbered sequence are copied to every sequence
        /// row that has data. Headers may have several '/' separated parts, each numbered on its
        /// own. This table's own columns may be converted in place to the target types before the
        /// copy.
        /// </summary>
        internal aeTable UnpivotNumberedHeaders()
        {
            //headers and data types of the incoming columns
            SortedDictionary<int, string> headers = ColumnNames;
            SortedDictionary<int, int> types = ColumnTypeCodes;
            int columnCount = ColumnNames.Count;                      //number of columns in table
            // Headers with fewer parts are treated as having zero-numbered trailing parts when
            // keys are built, so partCount sets the key width.
            int partCount = 0;                                      //maximum number of '/' separated parts in any header

            //find the largest number of parts in any header
            for (int column = 0; column < columnCount; column++)
            {
                // A null header is treated as empty, giving one empty part.
                string header = headers[column] ?? string.Empty;
                int parts = 1;
                if (header.Contains('/'))
                {
                    parts = header.Split('/').Length;
                }
                if (parts > partCount)
                {
                    partCount = parts;
                }
            }

            int[,] sequenceNumbers = new int[columnCount, partCount];   //sequence number of each header part, or 0 for a part without one
            int[] maxSequence = new int[partCount];                     //highest sequence number found for each part
            List<string>[] partNames = new List<string>[partCount];     //unique names found for each part
            for (int part = 0; part < partCount; part++)
            {
                partNames[part] = new List<string>();
            }

            //mark the sequence number of each header part
            for (int column = 0; column < columnCount; column++)
            {
                string header = headers[column] ?? string.Empty;

                string[] parts;
                if (header.Contains('/'))
                {
                    parts = header.Split('/');
                }
                else
                {
                    parts = new string[] { header };
                }

                // Parts are matched by position, so the name list for part p only holds names seen
                // at position p in earlier columns.
                for (int part = 0; part < parts.Length; part++)
                {
                    string name = parts[part];
                    if (name.Contains(char.ToString('-')))
                    {
                        // The suffix is the text after the last '-'. It only counts as a sequence
                        // number if it parses as an int and the text before that '-' was already
                        // seen as a plain name at this position. Example: Sales then Sales-2 gives
                        // Sales-2 sequence 2, but Sales-2 with no earlier Sales is kept as a plain
                        // name.
                        string suffix = name.Substring(name.LastIndexOf('-') + 1);
                        if (int.TryParse(suffix, out int sequence))
                        {
                            string baseName = name.Substring(0, name.LastIndexOf('-'));

                            if (partNames[part].Contains(baseName))
                            {
                                sequenceNumbers[column, part] = sequence;
                                if (sequence > maxSequence[part])
                                {
                                    maxSequence[part] = sequence;
                                }
                            }
                            else
                            {
                                // The first column's parts always land here or in the other plain
                                // branches, because the name lists start empty.
                                sequenceNumbers[column, part] = 0;
                                if (!partNames[part].Contains(name))
                                {
                                    partNames[part].Add(name);
                                }
                            }
                        }
                        else
                        {
                            sequenceNumbers[column, part] = 0;
                            if (!partNames[part].Contains(name))
                            {
                                partNames[part].Add(name);
                            }
                        }
                    }
                    else
                    {
                        sequenceNumbers[column, part] = 0;
                        if(!partNames[part].Contains(name))
                        {
                            partNames[part].Add(name);
                        }
                    }
                }
            }

            //figure out the number of digits needed for the sequence numbers
            int highestSequence = 1;
            foreach (int sequence in maxSequence)
            {
                if (highestSequence < sequence)
                {
                    highestSequence = sequence;
                }
            }
            // The digit count is the width of the highest sequence number, from 1 to 5 digits, and
            // sequences start at 1 so at least one digit is used. Example: highest 12 gives 2
            // digits.
            int digits = 6;
            if (highestSequence > 9999) { digits = 5; }
            else if (highestSequence > 999) { digits = 4; }
            else if (highestSequence > 99) { digits = 3; }
            else if (highestSequence > 9) { digits = 2; }
            else { digits = 1; }

            //construct the unique column names and the sequence keys of each column
            List<string> uniqueNames = new List<string>();              //the unique column names
            List<int> uniqueTypes = new List<int>();                    //the data type of each unique column
            int[] targetColumns = new int[columnCount];                 //column of the new table for each column of this table

            // Each column's key is its sequence numbers zero-padded to the same width and joined.
            // This keeps the sorted key order the same as the numeric order. Example: with 2
            // digits and two parts, A/B-3 gives 0003 and A-10/B gives 1000.
            SortedList<string, List<int>> sequenceKeys = new SortedList<string, List<int>>();
            for (int column = 0; column < columnCount; column++)
            {
                string header = headers[column] ?? string.Empty;

                string[] parts;
                if (header.Contains('/'))
                {
                    parts = header.Split('/');
                }
                else
                {
                    parts = new string[] { header };
                }

                StringBuilder name = new StringBuilder();
                StringBuilder key = new StringBuilder();
                // Each part adds to the target name either its full text when plain, or its text
                // before the last '-' when numbered. Parts are joined with '/', so Sales-2 and
                // Sales both map to Sales.
                for (int part = 0; part < partCount; part++)
                {
                    if (parts.Length > part)
                    {
                        if (sequenceNumbers[column, part] == 0)
                        {
                            //plain part, keep the full text
                            if (name.Length > 0) { name.Append('/'); }
                            name.Append(parts[part]);
                        }
                        else
                        {
                            //numbered part, keep the text without the sequence number
                            string text = parts[part];
                            text = text.Substring(0, text.LastIndexOf('-'));
                            if (name.Length > 0) { name.Append('/'); }
                            name.Append(text);
                        }
                        // A plain part contributes zeros, so a header with no numbered parts has
                        // an all-zero key.
                        char[] numberText = sequenceNumbers[column, part].ToString().ToCharArray();
                        int padding = digits - numberText.Length;
                        if (padding > 0)
                        {
                            for (int i = 0; i < padding; i++)
                            {
                                key.Append('0');
                            }
                        }
                        key.Append(numberText);
                    }
                    else
                    {
                        // Parts missing from a shorter header are filled with zeros so that every
                        // key has the same length.
                        for (int i = 0; i < digits; i++)
                        {
                            key.Append('0');
                        }
                    }
                }

                // Columns with the same derived name share one target column, and targetColumns
                // records which one each source column feeds.
                if (uniqueNames.Contains(name.ToString()))
                {
                    //record the position of the existing name and widen its data type if needed
                    int uniqueCount = uniqueNames.Count;
                    for (int position = 0; position < uniqueCount; position++)
                    {
                        if (uniqueNames[position] == name.ToString())
                        {
                            targetColumns[column] = position;
                            // Type merging: an untyped target takes the column's type, and two
                            // different real types make the target text. A code-0 column never
                            // changes the target's type.
                            if (types[column] != uniqueTypes[position])
                            {
                                if (uniqueTypes[position] == 0)
                                {
                                    uniqueTypes[position] = types[column];
                                }
                                else if (types[column] > 0)
                                {
                                    uniqueTypes[position] = 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    //new name, add it to the list and record its position
                    uniqueNames.Add(name.ToString());
                    targetColumns[column] = uniqueNames.Count - 1;
                    uniqueTypes.Add(types[column]);
                }

                // Columns are grouped by key; the sorted key position later becomes each column's
                // sequence index.
                if (sequenceKeys.ContainsKey(key.ToString()))
                {
                    sequenceKeys[key.ToString()].Add(column);
                }
                else
                {
                    List<int> columns = new List<int>();
                    columns.Add(column);
                    sequenceKeys.Add(key.ToString(), columns);
                }
            }

            // sequenceIndex maps each source column to its key's sorted position. Position 0 is
            // the all-zero key, because the first column's key is always all zeros.
            Dictionary<int, int> sequenceIndex = new Dictionary<int, int>();
            int sequencePosition = 0;
            List<int> sharedColumns = new List<int>();

            //foreach sequence
            foreach (string sequenceKey in sequenceKeys.Keys)
            {
                foreach (int column in sequenceKeys[sequenceKey])
                {
                    sequenceIndex[column] = sequencePosition;
                    // A target is shared when it is fed at sequence 0 and by no later sequence,
                    // like an Id column repeated for every sequence. A target also fed by a later
                    // sequence is removed from the shared list.
                    if (sequencePosition == 0)
                    {
                        sharedColumns.Add(targetColumns[column]);
                    }
                    else if (sharedColumns.Contains(targetColumns[column]))
                    {
                        sharedColumns.Remove(targetColumns[column]);
                    }
                }
                sequencePosition++;
            }

            aeTable result = new aeTable();

            //create the columns in the new table, with one row per sequence for each original row
            int rowCount = RowCount;
            int sequenceCount = sequenceKeys.Count;
            // Each source row expands into sequenceCount consecutive rows. Example: 2 rows and 3
            // sequences give 6 rows, and source row 1, sequence 2 lands at row 1*3+2 = 5.
            int newRowCount = rowCount * sequenceCount;

            int uniqueColumnCount = uniqueNames.Count;
            for (int column = 0; column < uniqueColumnCount; column++)
            {
                int columnType = uniqueTypes[column];
                if (columnType == 1)
                {
                    string[] texts = new string[newRowCount];
                    result.addColumn(texts, uniqueNames[column]);
                }
                else if (columnType == 2)
                {
                    double?[] numbers = new double?[newRowCount];
                    result.addColumn(numbers, uniqueNames[column]);
                }
                else if (columnType == 3)
                {
                    DateTime?[] dates = new DateTime?[newRowCount];
                    result.addColumn(dates, uniqueNames[column]);
                }
                else
                {
                    // Targets that end up untyped become empty columns holding only a name.
                    result.AddEmptyColumn(uniqueNames[column]);
                }
            }

            //convert columns whose type differs from their target column
            for (int column = 0; column < columnCount; column++)
            {
                //column of the new table
                int target = targetColumns[column];
                //target data type
                int targetType = uniqueTypes[target];
                // Source columns whose type differs from their target are converted in place in
                // this table. The fill loop relies on this when it reads each column from the map
                // that matches the target type.
                if (targetType != ColumnTypeCodes[column])
                {
                    if (targetType == 1)
                    {
                        //change to string
                        SetColumn(column, ColumnAsText(column));
                    }
                    else if (targetType == 2)
                    {
                        //change to double
                        SetColumn(column, ColumnAsNumbers(column));
                    }
                    else if (targetType == 3)
                    {
                        //change to datetime
                        SetColumn(column, ColumnAsDates(column));
                    }
                }
            }

            //fill the new table row by row
            for (int row = 0; row < rowCount; row++)
            {
                // usedSequences collects the sequences that have at least one non-null value in
                // this row.
                List<int> usedSequences = new List<int>();

                for (int column = 0; column < columnCount; column++)
                {
                    int target = targetColumns[column];                 //target column in new table
                    int targetType = uniqueTypes[target];               //target type in new table

                    if (targetType == 1)
                    {
                        string[] values = TextData[column];
                        // Null values are not copied, so a target slot fed by no column in that
                        // sequence stays null.
                        if (values[row] != null)
                        {
                            string[] targets = result.TextData[target];
                            int sequence = sequenceIndex[column];
                            if (!usedSequences.Contains(sequence)) { usedSequences.Add(sequence); }
                            targets[row * sequenceCount + sequence] = values[row];
                        }
                    }
                    else if (targetType == 2)
                    {
                        double?[] values = NumberData[column];
                        if (values[row] != null)
                        {
                            double?[] targets = result.NumberData[target];
                            int sequence = sequenceIndex[column];
                            if (!usedSequences.Contains(sequence)) { usedSequences.Add(sequence); }
                            targets[row * sequenceCount + sequence] = values[row];
                        }
                    }
                    else if (targetType == 3)
                    {
                        DateTime?[] values = DateData[column];
                        if (values[row] != null)
                        {
                            DateTime?[] targets = result.DateData[target];
                            int sequence = sequenceIndex[column];
                            if (!usedSequences.Contains(sequence)) { usedSequences.Add(sequence); }
                            targets[row * sequenceCount + sequence] = values[row];
                        }
                    }
                }

                // When the row has data in more than one sequence, each shared column's value is
                // copied into every used sequence slot. With only one sequence used, the shared
                // value was already written in the loop above.
                if (usedSequences.Count > 1)
                {
                    for (int i = 0; i < sharedColumns.Count; i++)
                    {
                        // The value comes from the first source column, by position, that feeds
                        // the shared target.
                        int sourceColumn = 0;
                        for (int k = 0; k < targetColumns.Length; k++)
                        {
                            if (targetColumns[k] == sharedColumns[i])
                            {
                                sourceColumn = k;
                                break;
                            }
                        }

                        int sharedType = uniqueTypes[sharedColumns[i]];
                        if (sharedType == 1)
                        {
                            string[] values = TextData[sourceColumn];
                            string[] targets = result.TextData[sharedColumns[i]];
                            foreach (int sequence in usedSequences)
                            {
                                targets[row * sequenceCount + sequence] = values[row];
                            }
                        }
                        else if (sharedType == 2)
                        {
                            double?[] values = NumberData[sourceColumn];
                            double?[] targets = result.NumberData[sharedColumns[i]];
                            foreach (int sequence in usedSequences)
                            {
                                targets[row * sequenceCount + sequence] = values[row];
                            }
                        }
                        else if (sharedType == 3)
                        {
                            DateTime?[] values = DateData[sourceColumn];
                            DateTime?[] targets = result.DateData[sharedColumns[i]];
                            foreach (int sequence in usedSequences)
                            {
                                targets[row * sequenceCount + sequence] = values[row];
                            }
                        }
                    }
                }
            }
            // The expanded table is passed through AeQ1z0xK(true, false), and that call's result
            // is returned.
            return (result.AeQ1z0xK(true, false));
        }
        
    }
}
