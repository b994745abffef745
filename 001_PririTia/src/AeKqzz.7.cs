/*
 * Reads a named Excel worksheet's used range into an in-memory column table, adding one column per
 * used sheet column after those the table already holds. It trims trailing blank rows and infers
 * each column as numeric, date or text from its non-blank cells. It then stores a typed nullable
 * array for each column in the matching dictionary on the table, keyed by a running column index.
 * Column lengths are kept in step through the table's AeKk5zj count, which pads shorter columns
 * and grows when a longer one arrives. The first used row supplies the header names.
 */
using System;

namespace PririTia
{
    internal partial class AeKqzz
    {
        /// <summary>
        /// Fills the given table in place and returns it. A sheet that cannot be found or an empty
        /// or one-cell used range returns the table untouched, and an exception while reading
        /// returns it as far as it got.
        /// </summary>
        private aeTable Aek9k8v(aeTable table, string sheetName)
        {
            bool hasHeader;
            Microsoft.Office.Interop.Excel.Worksheet sheet;
            dynamic values;
            int columnIndex, firstRow, lastRow, firstColumn, lastColumn, rows;
            try
            {
                hasHeader = true;
                sheet = null;
                try
                {
                    // Indexing Worksheets by an unknown name throws rather than returning null, so
                    // the catch turns that into the same early return as a sheet that is not a
                    // worksheet.
                    sheet = Ae1jW0gg.Worksheets[sheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                }
                catch
                {
                    sheet = null;
                }
                if (sheet is null)
                {
                    return table;
                }
                // For a multi-cell range, UsedRange.Value is a two-dimensional object array. For a
                // single cell it is a bare value, and for an empty sheet it is null, hence the
                // IsArray check.
                values = sheet.UsedRange.Value;
                if (values is null || values.GetType().IsArray == false)
                {
                    return table;
                }
                // New columns are numbered after the headers already present, so repeated calls
                // for several sheets append to one table.
                columnIndex = table.Ae5jBY2g.Count;
                firstRow = values.GetLowerBound(0);
                lastRow = values.GetUpperBound(0);
                if (hasHeader)
                {
                    // The first used row holds headers, so data starts one row below it.
                    firstRow += 1;
                }
                firstColumn = values.GetLowerBound(1);
                lastColumn = values.GetUpperBound(1);
                // This scans upward for the last row with any non-empty cell. Row firstRow itself
                // is not tested, and if no later row has content, lastRow keeps its original
                // value.
                rows = lastRow;
                for (int row = lastRow; row > firstRow; row--)
                {
                    bool found = false;
                    for (int column = firstColumn; column <= lastColumn; column++)
                    {
                        var key = values[row, column] is null ? null : values[row, column].ToString();

                        if (string.IsNullOrEmpty(key) == false)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        rows = row;
                        break;
                    }
                }
                lastRow = rows;
                for (int col = firstColumn; col <= lastColumn; col++)
                {
                    // Type codes are 0 for nothing seen yet, 1 for text, 2 for numeric and 3 for
                    // date. Whitespace-only cells are skipped. The first real value picks 2, 3 or
                    // 1, and any later value of another type demotes the column to text and ends
                    // the scan. For example, 3.5, blank, 7, then "n/a" gives 2, then 1.
                    int columnType = 0, startRow = firstRow, endRow, scanRow;

                    object cell;
                    for (endRow = lastRow, scanRow = startRow; scanRow <= endRow; scanRow++)
                    {
                        Type? valueType = null;

                        var value = values[scanRow, col];

                        if (value != null && string.IsNullOrEmpty(value.ToString().Trim()) == false)
                        {
                            valueType = value.GetType();

                            if (columnType == 0)
                            {
                                if (valueType == typeof(double) || valueType == typeof(decimal))
                                {
                                    columnType = 2;
                                    continue;
                                }

                                if (valueType == typeof(DateTime))
                                {
                                    columnType = 3;
                                    continue;
                                }

                                columnType = 1;
                                break;
                            }

                            if (columnType == 2)
                            {
                                if (valueType == typeof(double) || valueType == typeof(decimal))
                                {
                                    continue;
                                }

                                columnType = 1;
                                break;
                            }

                            if (columnType == 3)
                            {
                                if (valueType == typeof(DateTime))
                                {
                                    continue;
                                }

                                columnType = 1;
                                break;
                            }

                            if (columnType == 1)
                            {
                                break;
                            }
                        }
                    }

                    startRow = firstRow;

                    // This is the number of data rows. For example, used rows 1 to 11 with a
                    // header give 1 + 11 - 2 = 10.
                    rows = (1 + endRow - startRow);

                    // Padding to the longest column so far keeps column arrays the same length. If
                    // an earlier column has 15 entries, this 10-row column gets 15, with trailing
                    // nulls.
                    if (table.AeKk5zj > 0 && rows < table.AeKk5zj)
                    {
                        rows = table.AeKk5zj;
                    }

                    if (columnType == 1)
                    {
                        string[] texts = new string[rows];

                        for (int textRow = startRow; textRow <= lastRow; textRow++)
                        {
                            cell = values[textRow, col];

                            if (cell is not null && cell.GetType() == typeof(DateTime))
                            {
                                // Dates inside a text column use the format string held in
                                // aeCore.g[926]. Other cells use ToString, and empty cells stay
                                // null.
                                texts[textRow - startRow] = ((DateTime)values[textRow, col]).ToString(aeCore.g[926]);
                            }

                            else
                            {
                                texts[textRow - startRow] = values[textRow, col]?.ToString();
                            }
                        }

                        table.AexY4v6q.Add(columnIndex, texts);

                        // Raising the shared length here makes later columns pad to this one, but
                        // earlier columns are not extended.
                        if (texts.Length > table.AeKk5zj)
                        {
                            table.AeKk5zj = texts.Length;
                        }
                    }
                    else if (columnType == 2)
                    {
                        double? number;
                        double?[] numbers = new double?[rows];

                        for (int numberRow = startRow; numberRow <= lastRow; numberRow++)
                        {
                            cell = values[numberRow, col];
                            // Blank cells also pass through aeCore.AekYK0y, since a numeric column
                            // may contain them.
                            number = aeCore.AekYK0y(cell);
                            numbers[numberRow - startRow] = number;
                        }

                        table.Ae0j2g9zz.Add(columnIndex, numbers);

                        if (numbers.Length > table.AeKk5zj)
                        {
                            table.AeKk5zj = numbers.Length;
                        }
                    }
                    else if (columnType == 3)
                    {
                        DateTime? date;
                        DateTime?[] dates = new DateTime?[rows];

                        for (int dateRow = startRow; dateRow <= lastRow; dateRow++)
                        {
                            cell = values[dateRow, col];
                            // Each cell, blanks included, goes through aeCore.Ae6vWQX to fill the
                            // date array.
                            date = aeCore.Ae6vWQX(cell);
                            dates[dateRow - startRow] = date;
                        }

                        table.Ae7x2yXJ.Add(columnIndex, dates);

                        if (dates.Length > table.AeKk5zj)
                        {
                            table.AeKk5zj = dates.Length;
                        }
                    }

                    // The header always comes from the first used row, whatever trimming was done
                    // above.
                    cell = values[values.GetLowerBound(0), col];

                    // A column is registered when it had data or has a non-null header cell. A
                    // column blank throughout, header included, is dropped and takes no column
                    // index.
                    if (columnType > 0 || (hasHeader && cell is not null))
                    {
                        // The type code is stored even when it is 0, in which case no data array
                        // exists for this index.
                        table.Aex1kqV.Add(columnIndex, columnType);

                        if (hasHeader)
                        {
                            if (cell is not null && string.IsNullOrEmpty(cell.ToString()) == false)
                            {
                                string header = cell.ToString();

                                if (cell.GetType() == typeof(DateTime))
                                {
                                    // Date-typed header cells become year-month-day text rather
                                    // than the culture-dependent ToString output.
                                    header = ((DateTime)cell).ToString("yyyy-MM-dd");
                                }

                                table.Ae5jBY2g.Add(columnIndex, header.Trim());
                            }
                            else
                            {
                                // The empty name keeps the header map keyed in step with the type
                                // map when the header cell is blank.
                                table.Ae5jBY2g.Add(columnIndex, string.Empty);
                            }
                        }
                        else
                        {
                            if (firstColumn == 1)
                            {
                                table.Ae5jBY2g.Add(columnIndex, (aeCore.g[965] + aeCore.AeJ5w7xk(col)));
                            }
                            else
                            {
                                table.Ae5jBY2g.Add(columnIndex, (aeCore.g[965] + aeCore.IndexToLetters(col)));
                            }
                        }

                        // The index advances only for registered columns, so indices stay
                        // contiguous.
                        columnIndex += 1;
                    }
                }
            }
            catch
            {
            }
            // Because all errors above are swallowed, the table returned may be only partly
            // filled.
            return table;
        }
    }
}
