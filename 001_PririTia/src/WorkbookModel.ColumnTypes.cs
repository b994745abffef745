/*
 * Reads the used range of a named Excel worksheet and appends its columns to an existing aeTable,
 * with one typed array per column. The first row of the range supplies header names, and trailing
 * blank rows are dropped. Each column's cells are scanned to choose a type code: 2 for numeric, 3
 * for dates, 1 for text, and 0 when every data cell is blank. Values go into NumberData, DateData
 * or TextData under a column index that continues from the table's current ColumnNames count, and
 * RowCount grows to the longest array. Any exception is swallowed, and the table is returned with
 * whatever was added before the failure.
 */
using Microsoft.CSharp;

using Microsoft.Win32;

using System;


using System.Collections.Concurrent;








using System.Management;

using System.Windows.Interop;

using PririTia;



using System.Windows.Shell;

using cs = PririTia.aeCore;




using System.Net.Sockets;

using System.Net.Http;

using System.Net.Http.Headers;


using System.Windows.Forms;





namespace PririTia

{
    internal partial class WorkbookModel

    {

        private aeTable AekK6w(aeTable table, string sheetName)

        {

            // Always true here, so the first row of the used range is always treated as headers
            // and the else branch that builds generated names is never reached.
            bool hasHeader = true;

            Microsoft.Office.Interop.Excel.Worksheet worksheet = null;





            dynamic values;

            int columnIndex;

            int firstRow;

            int lastRow;

            int firstColumn;

            int lastColumn;

            int lastUsedRow;

            try

            {

                try

                {

                    // An unknown sheet name makes the indexer throw; the catch turns that into
                    // null, and the caller gets the table back unchanged.
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelWorkbook.Worksheets[sheetName];

                }

                catch

                {

                    worksheet = null;

                }



                if (worksheet == null)

                {

                    return table;

                }



                // Excel returns a 1-based two-dimensional object array for a multi-cell range. A
                // single-cell range gives a scalar, which the IsArray check rejects.
                values = worksheet.UsedRange.Value;



                if (values == null)

                {

                    return table;

                }



                if (values.GetType().IsArray == false)

                {

                    return table;

                }



                // New columns are keyed after any columns already in the table, so several sheets
                // can be merged into one aeTable.
                columnIndex = table.ColumnNames.Count;

                firstRow = values.GetLowerBound(0);

                lastRow = values.GetUpperBound(0);

                if (hasHeader)

                {

                    firstRow = firstRow + 1;

                }

                firstColumn = values.GetLowerBound(1);

                lastColumn = values.GetUpperBound(1);



                lastUsedRow = lastRow;



                // Scans upward and stops at the first row with any non-empty cell. The loop never
                // tests firstRow itself. If no row below the header has data, lastUsedRow keeps
                // its starting value and lastRow does not change.
                for (int row = (int)lastRow; row > firstRow; row--)

                {

                    bool rowHasData = false;



                    for (int column = (int)firstColumn; column <= lastColumn; column++)

                    {

                        object cell = values[row, column];



                        // Unlike the type scan below, this check does not trim, so a cell holding
                        // only spaces still counts as data when trimming blank rows.
                        if (cell != null && String.IsNullOrEmpty(cell.ToString()) == false)

                        {



                            {

                                rowHasData = true;

                                break;

                            }

                        }

                    }



                    if (rowHasData)

                    {

                        lastUsedRow = row;

                        break;

                    }



                }



                lastRow = lastUsedRow;



                for (int column = (int)firstColumn; column <= lastColumn; column++)

                {



                    // 0 means no value seen yet, 2 numeric, 3 date, 1 text. Text is final, and any
                    // mismatch demotes the column to text. For example, the cells blank, 3.5, 4.0,
                    // "n/a" go 0, 2, 2, then 1.
                    int columnType = 0;



                    int startRow = firstRow;



                    for (int typeRow = startRow; typeRow <= lastRow; typeRow++)

                    {



                        object typeCell = values[typeRow, column];



                        Type cellType = null;



                        if (typeCell != null && String.IsNullOrEmpty(typeCell.ToString().Trim()) == false)

                        {

                            cellType = typeCell.GetType();

                            if (columnType == 0)

                            {

                                // Blank cells never change the type. The first non-blank cell
                                // picks the candidate type, and any type other than Double,
                                // Decimal or DateTime ends the scan as text.
                                if (cellType == typeof(System.Double) || cellType == typeof(System.Decimal))

                                {

                                    columnType = 2;

                                    continue;

                                }

                                else if (cellType == typeof(System.DateTime))

                                {

                                    columnType = 3;

                                    continue;

                                }

                                else

                                {

                                    columnType = 1;

                                    break;

                                }

                            }

                            else if (columnType == 2)

                            {

                                if (cellType != typeof(System.Double) && cellType != typeof(System.Decimal))

                                {

                                    columnType = 1;

                                    break;

                                }

                                else

                                {

                                    continue;

                                }

                            }

                            else if (columnType == 3)

                            {

                                if (cellType != typeof(System.DateTime))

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



                    int dataStart = firstRow;

                    // For example, a used range of rows 1 to 10 with the header in row 1 and rows
                    // 9 and 10 blank gives firstRow 2, lastRow 8 and rowCount 7.
                    int rowCount = lastRow - dataStart + 1;



                    // Pads the new column to the table's existing length, so if RowCount is 12,
                    // array slots 7 to 11 stay null.
                    if ((int)table.RowCount > 0 && rowCount < (int)table.RowCount)

                    {

                        rowCount = (int)table.RowCount;

                    }



                    #region ASSIGN COLUMN ON THE BASIS OF DATATYPE



                    if (columnType == 1)

                    {



                        string[] texts = new string[rowCount];



                        for (int textRow = (int)dataStart; textRow <= lastRow; textRow++)

                        {



                            object textCell = values[textRow, column];



                            if (textCell != null && textCell.GetType() == typeof(System.DateTime))

                            {

                                // Dates in a mixed column are written as strings in the format
                                // held at cs.g[953], not in the default ToString form.
                                texts[textRow - (int)dataStart] = ((System.DateTime)textCell).ToString(cs.g[953]);



                            }

                            else

                            {



                                texts[textRow - (int)dataStart] = textCell?.ToString();

                            }



                        }



                        // Add throws if columnIndex is already a key. The outer catch would
                        // swallow that and stop processing the remaining columns.
                        table.TextData.Add(columnIndex, texts);



                        if (texts.Length > table.RowCount)

                        {

                            table.RowCount = texts.Length;

                        }



                    }

                    else if (columnType == 2)

                    {



                        double?[] numbers = new double?[rowCount];

                        for (int numberRow = (int)dataStart; numberRow <= lastRow; numberRow++)

                        {



                            object numberCell = values[numberRow, column];



                            // cs.AeKYgJ turns each cell, blank ones included, into a nullable
                            // double for the numeric array.
                            numbers[numberRow - (int)dataStart] = cs.AeKYgJ(numberCell);

                        }



                        table.NumberData.Add(columnIndex, numbers);



                        if (numbers.Length > table.RowCount)

                        {

                            table.RowCount = numbers.Length;

                        }



                    }

                    else if (columnType == 3)

                    {



                        DateTime?[] dates = new DateTime?[rowCount];



                        for (int dateRow = (int)dataStart; dateRow <= lastRow; dateRow++)

                        {



                            object dateCell = values[dateRow, column];



                            // cs.Aevw9b8k produces the nullable DateTime stored for each cell of a
                            // date column.
                            dates[dateRow - (int)dataStart] = cs.Aevw9b8k(dateCell);



                        }



                        table.DateData.Add(columnIndex, dates);



                        if (dates.Length > table.RowCount)

                        {

                            table.RowCount = dates.Length;

                        }



                    }

                    #endregion



                    // The header is taken from the range's first row, whatever the data rows
                    // turned out to hold.
                    object header = values[values.GetLowerBound(0), column];



                    // An all-blank column (type 0) is kept only when it has a non-null header. In
                    // that case it gets a type code and a name but no data array. A column with no
                    // data and no header is skipped without using up an index.
                    if ((columnType > 0) || (hasHeader && header != null))

                    {



                        table.ColumnTypeCodes.Add(columnIndex, columnType);

                        if (hasHeader)

                        {

                            if (header != null && String.IsNullOrEmpty(header.ToString()) == false)

                            {

                                string headerText = header.ToString();

                                if (header.GetType() == typeof(DateTime))

                                {

                                    // Date headers use a fixed year-month-day form so they do not
                                    // depend on culture settings.
                                    headerText = ((DateTime)header).ToString("yyyy-MM-dd");

                                }

                                table.ColumnNames.Add(columnIndex, headerText.Trim());

                            }

                            else

                            {

                                // A header that is present but empty becomes an empty name, so
                                // ColumnNames and ColumnTypeCodes still share the same keys.
                                table.ColumnNames.Add(columnIndex, string.Empty);

                            }



                        }

                        else

                        {

                            // The generated name is cs.g[993] followed by the column number,
                            // converted by Ae6jwK2w when the array starts at 1 and by
                            // IndexToLetters otherwise.
                            if (firstColumn == 1)

                            {

                                table.ColumnNames.Add(columnIndex, cs.g[993] + cs.Ae6jwK2w(column));

                            }

                            else

                            {

                                table.ColumnNames.Add(columnIndex, cs.g[993] + cs.IndexToLetters(column));

                            }

                        }



                        // Increments only for columns that were actually added, so table keys stay
                        // contiguous even when sheet columns are skipped.
                        columnIndex = columnIndex + 1;

                    }

                }



            }

            catch

            {



            }



            // Reached on success, on an early exit and after a swallowed exception alike, so
            // callers cannot tell whether all columns were read.
            return table;

        }

    }

}
