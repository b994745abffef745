/*
 * Reads single columns out of the table's typed stores and returns them as formatted text, string
 * lengths, numbers or a combined numeric matrix. ColumnTypeCodes picks the store for each column:
 * 1 is TextData, 2 is NumberData and 3 is DateData, as AeJ8zbz shows. The row-subset readers take
 * caller-supplied row index lists. ColumnRowsAsNumbers routes through them and converts text and
 * dates to doubles. Columns of the wrong type yield arrays of RowCount default entries (null or
 * zero) rather than an error. The remaining methods rename a column, drop the last column, or find
 * text columns whose values all start with one of two fixed prefixes.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using static PririTia.WorkbookPane;
using static PririTia.aeCore;

namespace PririTia
{
    public partial class aeTable
    {
        /// <summary>
        /// Returns one string per row for a date column, first flooring each date to the start of
        /// the chosen period and then formatting it with dateFormat. Null dates, and every row of a
        /// non-date column, stay null in the result.
        /// </summary>
        string[] ColumnAsText(int column, string dateFormat, DatePeriod period)
        {
            var result = new string[RowCount];

            if (ColumnTypeCodes[column] == 3)
            {
                var dates = DateData[column];
                for (int i = 0; i < RowCount; i++)
                {
                    if (dates[i] != null)
                    {
                        DateTime date = dates[i].Value;

                        // Each branch builds a new DateTime from the kept parts, which drops the
                        // smaller units. For example, 14:37:52 becomes 14:37:00 here and 14:00:00
                        // in the next branch.
                        if (period == DatePeriod.AeKGV7w)
                        {
                            date = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
                        }
                        else if (period == DatePeriod.Ae0vbbv)
                        {
                            date = new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0);
                        }
                        else if (period == DatePeriod.Ae5v0gVv)
                        {
                            date = date.Date;
                        }

                        else if (period == DatePeriod.AeVbyB)
                        {
                            // DayOfWeek counts Sunday as 0, so this offset runs 0 to 6 and the
                            // wrap below never fires. Saturday gives 6 and steps back to the
                            // Sunday before it.
                            var offset = ((int)date.DayOfWeek) - 0;  // based on Sunday
                            if (offset < 0)
                            {
                                offset = offset + 7;
                            }
                            // Building from year, month and day only also clears the time of day
                            // before stepping back.
                            date = new DateTime(date.Year, date.Month, date.Day).AddDays(-offset);
                        }
                        else if (period == DatePeriod.Ae8k9vBB)
                        {
                            // Sunday gives -1 here, which wraps to 6 so it lands on the preceding
                            // Monday. Wednesday gives 2 and steps back two days.
                            var offset = ((int)date.DayOfWeek) - 1; // based on Monday
                            if (offset < 0)
                            {
                                offset = offset + 7;
                            }
                            date = new DateTime(date.Year, date.Month, date.Day).AddDays(-offset);
                        }

                        else if (period == DatePeriod.Ae6vx4xx)
                        {
                            date = new DateTime(date.Year, date.Month, 1);
                        }
                        else if (period == DatePeriod.AeKV8yy)
                        {
                            // Floors to the first day of the quarter, so August 20 becomes July 1.
                            if (date.Month >= 1 && date.Month <= 3)
                            {
                                date = new DateTime(date.Year, 1, 1);
                            }
                            else if (date.Month >= 4 && date.Month <= 6)
                            {
                                date = new DateTime(date.Year, 4, 1);
                            }
                            else if (date.Month >= 7 && date.Month <= 9)
                            {
                                date = new DateTime(date.Year, 7, 1);
                            }
                            else
                            {
                                date = new DateTime(date.Year, 10, 1);
                            }
                        }
                        else if (period == DatePeriod.Ae5vBwZ)
                        {
                            date = new DateTime(date.Year, 1, 1);
                        }
                        // Formatting uses the current culture for any culture-dependent parts of
                        // dateFormat.
                        result[i] = date.ToString(dateFormat);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For a text column, the result has the length of the stored array, with 0 for null
        /// entries. Any other type gives RowCount zeros.
        /// </summary>
        public int[] TextLengths(int column)
        {
            int[] lengths;

            if (ColumnTypeCodes[column] == 1)
            {
                var values = TextData[column];
                var count = values.Length;
                lengths = new int[count];

                for (int i = 0; i < count; i++)
                {
                    var value = values[i];
                    if (value != null)
                    {
                        lengths[i] = value.Length;
                    }
                    else
                    {
                        lengths[i] = 0;
                    }
                }
            }
            else
            {
                lengths = new int[RowCount];
            }

            return lengths;
        }

        /// <summary>
        /// Gives one length per entry in rows, in the same order. rows must be valid indexes into
        /// the text array, because they are not range-checked here.
        /// </summary>
        public int[] TextLengthsOfRows(int column, List<int> rows)
        {
            int[] lengths;

            if (ColumnTypeCodes[column] == 1)
            {
                var values = TextData[column];

                lengths = new int[rows.Count];

                for (int i = 0; i < rows.Count; i++)
                {
                    var value = values[rows[i]];

                    if (value != null)
                    {
                        lengths[i] = value.Length;
                    }
                    else
                    {
                        lengths[i] = 0;
                    }
                }
            }
            else
            {
                lengths = new int[RowCount];
            }

            return lengths;
        }

        /// <summary>
        /// Row indexes at or past RowCount are skipped, so the result can be shorter than rows and
        /// no longer line up with it. A column missing from NumberData yields RowCount nulls.
        /// </summary>
        public double?[] GetNumberColumnRows(int columnIndex, List<int> rows)
        {
            if (NumberData.TryGetValue(columnIndex, out var column))
            {
                var selected = new List<double?>();
                foreach (int i in rows)
                {
                    if (i < RowCount)
                    {
                        selected.Add(column[i]);
                    }
                }
                return selected.ToArray();
            }

            return new double?[RowCount];
        }

        /// <summary>
        /// Converts the selected rows of any column type to doubles, leaving null where a value is
        /// null or cannot be read.
        /// </summary>
        public double?[] ColumnRowsAsNumbers(int column, List<int> rows)
        {
            double?[] result;

            if (ColumnTypeCodes[column] == 1)
            {
                var texts = GetTextColumnRows(column, rows);
                var count = texts.Length;
                result = new double?[count];
                for (int i = 0; i < count; i++)
                {
                    var text = texts[i];
                    if (text != null)
                    {
                        // When parsing fails, every character that is not a digit is stripped and
                        // the rest is parsed again. For example, "12.5 kg" fails, keeps "125", and
                        // becomes 125, so any sign and decimal point are lost on this path.
                        if (Double.TryParse(text, out var parsed))
                        {
                            result[i] = parsed;
                        }
                        else
                        {
                            var length = text.Length;
                            var digits = new StringBuilder(length);
                            for (int j = 0; j < length; j++)
                            {
                                if (char.IsDigit(text, j))
                                {
                                    digits.Append(text[j]);
                                }
                            }
                            text = digits.ToString();
                            if (Double.TryParse(text, out var parsedDigits))
                            {
                                result[i] = parsedDigits;
                            }
                        }
                    }
                }
            }
            else if (ColumnTypeCodes[column] == 2)
            {
                result = GetNumberColumnRows(column, rows);
            }
            else if (ColumnTypeCodes[column] == 3)
            {
                var dates = GetDateColumnRows(column, rows);
                var count = dates.Length;
                result = new double?[count];
                for (int i = 0; i < count; i++)
                {
                    var date = dates[i];
                    if (date != null)
                    {
                        // Dates become OLE Automation values, which count days from 30 December
                        // 1899 and carry the time as a fraction.
                        result[i] = date.Value.ToOADate();
                    }
                }
            }
            else
            {
                result = new double?[RowCount];
            }

            return result;
        }

        /// <summary>
        /// Builds a RowCount by (NumberData.Count + 1) matrix. Column 0 holds the row index and the
        /// rest hold the numeric columns in table order. This relies on the number of type-2
        /// columns matching NumberData.Count.
        /// </summary>
        public double?[,] Ae4kxK(bool AexBJb)
        {
            // With no numeric columns, the matrix has zero width and also no index column.
            if (NumberData.Count == 0)
            {
                return new double?[RowCount, 0];
            }

            var matrix = new double?[RowCount, NumberData.Count + 1];

            for (int i = 0; i < RowCount; i++)
            {
                matrix[i, 0] = i;
            }

            // The reversed fill starts at the last matrix column and moves left. With three
            // numeric columns, the first goes to matrix column 3 and the last to column 1.
            if (AexBJb)
            {
                var column = NumberData.Count;
                for (int i = 0; i < ColumnNames.Count; i++)
                {
                    if (ColumnTypeCodes[i] == 2)
                    {
                        for (int j = 0; j < RowCount; j++)
                        {
                            matrix[j, column] = NumberData[i][j];
                        }
                        column--;
                    }
                }
            }
            else
            {
                var column = 1;
                for (int i = 0; i < ColumnNames.Count; i++)
                {
                    if (ColumnTypeCodes[i] == 2)
                    {
                        for (int j = 0; j < RowCount; j++)
                        {
                            matrix[j, column] = NumberData[i][j];
                        }
                        column++;
                    }
                }
            }
            return matrix;
        }

        /// <summary>
        /// Mirrors GetNumberColumnRows for DateData. Out-of-range rows are dropped, and a missing
        /// column gives RowCount nulls.
        /// </summary>
        public DateTime?[] GetDateColumnRows(int columnIndex, List<int> rows)
        {
            if (DateData.TryGetValue(columnIndex, out var column))
            {
                var selected = new List<DateTime?>();
                foreach (int i in rows)
                {
                    if (i < RowCount)
                    {
                        selected.Add(column[i]);
                    }
                }
                return selected.ToArray();
            }

            return new DateTime?[RowCount];
        }

        /// <summary>
        /// Ignores a column index at or past the column count, and ignores a null or empty name, so
        /// an existing name is never blanked.
        /// </summary>
        public void Aek7x4yW(int column, string name)
        {
            if (column < ColumnNames.Count)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    ColumnNames[column] = name;
                }
            }
        }

        /// <summary>
        /// Acts only when column is the last index. Any other index leaves the table unchanged, so
        /// columns can only be dropped from the end. Its data is removed from whichever store its
        /// type code names.
        /// </summary>
        public void AeJ8zbz(int column)
        {
            var columnCount = ColumnNames.Count;
            if (column == columnCount - 1)
            {
                var type = ColumnTypeCodes[column];
                if (type == 1)
                {
                    TextData.Remove(column);
                }
                else if (type == 2)
                {
                    NumberData.Remove(column);
                }
                else if (type == 3)
                {
                    DateData.Remove(column);
                }

                ColumnNames.Remove(column);
                ColumnTypeCodes.Remove(column);
            }
        }
        
        /// <summary>
        /// Returns the indexes of text columns in which every non-empty value starts with g[1010]
        /// or g[1011]. Only the first 10,000 rows, or fewer if the table is shorter, are checked.
        /// </summary>
        public List<int> Ae5q0zQq()
        {
            var columns = new List<int>();

            var rowLimit = 10000;
            if (RowCount < 10000)
            {
                rowLimit = RowCount;
            }

            // matches starts false for each column, so a column whose checked values are all empty
            // is not included. Columns of other types are never included.
            for (int i = ColumnNames.Count, j = 0; j < i; j++)
            {
                bool matches = false;
                if (ColumnTypeCodes[j] == 1)
                {
                    for (int k = 0; k < rowLimit; k++)
                    {
                        string s = TextData[j][k] ?? string.Empty;

                        if (!string.IsNullOrEmpty(s))
                        {
                            if (s.StartsWith(g[1010]) || s.StartsWith(g[1011]))
                            {
                                matches = true;
                            }
                            else
                            {
                                // A single non-empty value without either prefix rules the column
                                // out and ends its scan, even if earlier rows matched.
                                matches = false;
                                break;
                            }
                        }
                    }
                }

                if (matches)
                {
                    columns.Add(j);
                }
            }

            return columns;
        }
    }
}
