/*
 * Writes the rows of an aeTable into a worksheet, either by merging them with a table already at
 * the given address or by appending them below and beside the existing block. Inputs are checked
 * first, then the sheet limits are chosen from Excel8CompatibilityMode, and all sheet work runs
 * between raldaDex.AeQ3q2z and raldaDex.AejWq. In the append path each incoming column is matched
 * to an existing column by header and type code, or placed in the next free column, and its values
 * are written as one vertical block. The method returns null or empty on success and an error or
 * truncation message otherwise, logging each caught exception through raldaDex.AeQb0kK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using microsoft = Microsoft.Office.Interop.Excel;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;

namespace PririTia
{
    internal partial class AeKqzz
    {
        /// <summary>
        /// merge selects the merge path; alternateMerge also selects it but with a different set of
        /// Aek6wZv.Aejyq0v modes. cts is only passed on to the awaited merge and write calls, and
        /// nothing in this method checks it directly.
        /// </summary>
        async Task<string> WriteTableToSheetAsync(aeTable table, string sheetName, string address, bool merge = false, bool alternateMerge = false, CancellationTokenSource cts = null)
        {
            // Stays null when the write succeeds with nothing to report, so callers treat null or
            // empty as success.
            global::System.String result = default;
            // The loop body runs once; each break jumps straight to the single return with result
            // already set.
            do
            {
                global::System.Boolean truncated = false;
                // AeKk5zj serves as the row count of the incoming table and Ae5jBY2g.Count as its
                // column count.
                global::System.Int32 rowCount = table.AeKk5zj;
                global::System.Int32 columnCount = table.Ae5jBY2g.Count;

                // The defaults are the grid size of current Excel workbooks: 16384 columns and
                // 1048576 rows.
                global::System.Int32 maxColumns = 16384;
                global::System.Int32 maxRows = 1048576;
                try
                {
                    // When Ae1jW0gg.Excel8CompatibilityMode is true, the smaller limits of the
                    // older file format apply: 256 columns and 65536 rows. If reading the flag
                    // throws, the error is logged and the larger limits stay in force.
                    if (Ae1jW0gg.Excel8CompatibilityMode)
                    {
                        maxColumns = 256;
                        maxRows = 65536;
                    }
                }
                catch (global::System.Exception exception)
                {
                    raldaDex.AeQb0kK(raldaDex.g[1319], exception);
                }

                // Without a sheet name nothing can be located, so raldaDex.g[1320] is returned
                // before Excel is touched.
                if (string.IsNullOrEmpty(sheetName))
                {
                    result = raldaDex.g[1320];
                    break;
                }

                if (string.IsNullOrEmpty(address))
                {
                    address = raldaDex.g[339];
                }
                else
                {
                    // The address is upper-cased and stripped of raldaDex.g[169] before
                    // validation. An empty address falls back to raldaDex.g[339].
                    address = address.ToUpper().Replace(raldaDex.g[169], string.Empty);
                }

                // The normalized address must pass raldaDex.Ae2xw3w5x; otherwise raldaDex.g[1321]
                // is returned before any sheet work starts.
                if (!raldaDex.Ae2xw3w5x(address))
                {
                    result = raldaDex.g[1321];
                    break;
                }

                // AeQkV8w later overwrites these starting column and header row values in the
                // append path, and the merge path does not use them.
                raldaDex.Ae0q3kXk(address, out global::System.Int32 firstColumn, out global::System.Int32 headerRow);

                // An empty table is not an error: the method returns null before any Excel calls
                // are made.
                if (rowCount == 0)
                {
                    result = null;
                    break;
                }

                try
                {
                    try
                    {
                        try
                        {
                            // This call is paired with raldaDex.AejWq in the finally block, so
                            // AejWq runs after this point whether the write succeeds or throws.
                            raldaDex.AeQ3q2z();

                            _Worksheet sheet = Aek1g2g(sheetName);

                            // The sheet's own name, not the caller's string, is what Aew5wq
                            // receives in the merge path.
                            global::System.String actualSheetName = sheet.Name;
                            if (merge || alternateMerge)
                            {
                                try
                                {
                                    // The block already on the sheet at the address is read back
                                    // as an aeTable so it can be combined with the incoming one.
                                    aeTable existing = AeqjW6w(sheet, address, null, false, false);

                                    // Collects the AeKJ2jk names of incoming columns whose
                                    // Ae1x1jv0x code is 1 or 3, leaving out empty names; the list
                                    // is passed to AeQKBG.
                                    List<global::System.String> textColumns = new List<global::System.String>();
                                    global::System.Int32 headerCount = table.Ae5jBY2g.Count;
                                    for (global::System.Int32 column = 0; column < headerCount; column++)
                                    {
                                        if (table.Ae1x1jv0x(column) == 1 || table.Ae1x1jv0x(column) == 3)
                                        {
                                            if (!string.IsNullOrEmpty(table.AeKJ2jk(column)))
                                            {
                                                textColumns.Add(table.AeKJ2jk(column));
                                            }
                                        }
                                    }

                                    // The four flags are fixed here and passed to AeQKBG
                                    // unchanged, in this order.
                                    global::System.Boolean firstOption = true;

                                    global::System.Boolean secondOption = true;

                                    global::System.Boolean thirdOption = false;

                                    global::System.Boolean fourthOption = false;

                                    Aek6wZv.Aejyq0v firstMode = Aek6wZv.Aejyq0v.AeJ3ggX;
                                    Aek6wZv.Aejyq0v secondMode = Aek6wZv.Aejyq0v.AeVB5qV;
                                    Aek6wZv.Aejyq0v thirdMode = Aek6wZv.Aejyq0v.AeJ3ggX;

                                    // alternateMerge swaps all three modes: AeJ3ggX becomes
                                    // Ae7x7jJ3k and AeVB5qV becomes Ae5vgZx. If merge and
                                    // alternateMerge are both true, the alternate modes win.
                                    if (alternateMerge)
                                    {
                                        firstMode = Aek6wZv.Aejyq0v.Ae7x7jJ3k;
                                        secondMode = Aek6wZv.Aejyq0v.Ae5vgZx;
                                        thirdMode = Aek6wZv.Aejyq0v.Ae7x7jJ3k;
                                    }

                                    // mergedTable is created empty, passed to AeQKBG, then handed
                                    // to Aew5wq for writing, and released afterwards.
                                    aeTable mergedTable = new aeTable();

                                    // AeQKBG returns an error text, and null or empty lets the
                                    // method go on to writing.
                                    result = await existing.AeQKBG(table, mergedTable, textColumns, firstOption, secondOption, thirdOption, fourthOption, firstMode, secondMode, thirdMode, cts);

                                    if (global::System.String.IsNullOrEmpty(result))
                                    {
                                        // This runs only when AeQKBG reported nothing, and
                                        // Aew5wq's result replaces result, so a write error is
                                        // returned instead. The merge path never sets truncated,
                                        // so no limit message is added for it.
                                        result = await Aew5wq(false, actualSheetName, address, false, false, true, false, mergedTable, false, false, false, null, false, cts);
                                    }

                                    mergedTable = null;
                                }
                                catch (global::System.Exception exception2)
                                {
                                    raldaDex.AeQb0kK(raldaDex.g[1322], exception2);
                                    // A merge failure yields "!Exception " followed by
                                    // raldaDex.g[1323], raldaDex.Aekbg1g and the exception
                                    // message.
                                    result = global::System.String.Concat("!Exception ", raldaDex.g[1323], raldaDex.Aekbg1g, exception2?.Message);
                                }
                            }
                            else
                            {
                                // Finds the extent of the existing block at the address and
                                // replaces firstColumn and headerRow with the values it reports,
                                // along with lastColumn and lastRow.
                                AeQkV8w(sheet, address, false, false, out firstColumn, out headerRow, out global::System.Int32 lastColumn, out global::System.Int32 lastRow);

                                // Headers are read from at most ten rows below the header row; for
                                // example, headerRow 1 and lastRow 50 give headerEndRow 11.
                                global::System.Int32 headerEndRow = lastRow;
                                if (headerEndRow > headerRow + 10)
                                {
                                    headerEndRow = headerRow + 10;
                                }

                                global::System.String headerEnd = raldaDex.AeJ5w7xk(lastColumn) + headerEndRow.ToString();

                                // Excel returns a 2-D array for a multi-cell range, a single value
                                // for one cell and null for an empty cell. The next steps wrap the
                                // last two cases in a 1 x 1 array so aeTable always receives an
                                // array.
                                dynamic headerValues = sheet.Range[address, headerEnd].Value;
                                if (headerValues == null)
                                {
                                    headerValues = new global::System.Object[1, 1] { { null } };
                                }
                                else if (!headerValues.GetType().IsArray)
                                {
                                    headerValues = new global::System.Object[1, 1] { { headerValues } };
                                }

                                aeTable existing = new aeTable(headerValues, true);

                                if (rowCount > 0)
                                {
                                    // This is the first free column to the right of the existing
                                    // block: firstColumn 1 with 3 existing columns gives
                                    // nextColumn 4.
                                    global::System.Int32 nextColumn = firstColumn + existing.Ae5jBY2g.Count;

                                    // New data always starts on the row after the existing block's
                                    // last row, so it is appended below rather than overwriting.
                                    global::System.Int32 firstDataRow = (lastRow + 1);

                                    global::System.Int32 writeRows = table.AeKk5zj;

                                    // Rows past the sheet limit are cut off. For example, lastRow
                                    // 1048570 and 10 rows give firstDataRow 1048571 and an end row
                                    // of 1048580, which exceeds 1048576, so writeRows becomes 6
                                    // and truncated is set.
                                    if ((firstDataRow + writeRows - 1) > maxRows)
                                    {
                                        writeRows = (maxRows - firstDataRow + 1);
                                        truncated = true;
                                    }

                                    try
                                    {
                                        // One writeRows x 1 buffer is reused for every column, and
                                        // each type branch fills all writeRows entries before
                                        // writing it.
                                        global::System.Object[,] values = new global::System.Object[writeRows, 1];

                                        for (global::System.Int32 column = 0; column < columnCount; column++)
                                        {
                                            global::System.Int32 targetColumn = nextColumn;

                                            global::System.Int32 existingCount = existing.Ae5jBY2g.Count;

                                            global::System.Collections.Generic.List<System.String> tableHeaders = new global::System.Collections.Generic.List<global::System.String>();

                                            // Repeated header names get asterisks appended until
                                            // unique, so "A", "A", "A" become "A", "A*", "A**".
                                            // The sheet headers get the same treatment, so
                                            // duplicates still pair up by order.
                                            foreach (global::System.Int32 key in table.Ae5jBY2g.Keys)
                                            {
                                                System.String header = table.Ae5jBY2g[key];
                                                while (tableHeaders.Contains(header))
                                                {
                                                    header += "*";
                                                }

                                                tableHeaders.Add(header);
                                            }

                                            global::System.Collections.Generic.List<System.String> sheetHeaders = new global::System.Collections.Generic.List<global::System.String>();

                                            foreach (global::System.Int32 key in existing.Ae5jBY2g.Keys)
                                            {
                                                System.String header = existing.Ae5jBY2g[key];
                                                while (sheetHeaders.Contains(header))
                                                {
                                                    header += "*";
                                                }

                                                sheetHeaders.Add(header);
                                            }

                                            for (global::System.Int32 existingColumn = 0; existingColumn < existingCount; existingColumn++)
                                            {
                                                // A column goes to the first existing column with
                                                // the same deduplicated header whose Ae1x1jv0x code
                                                // matches, or where either code is 0. Without a
                                                // match, targetColumn stays at nextColumn.
                                                if (tableHeaders[column] == sheetHeaders[existingColumn] && (table.Ae1x1jv0x(column) == existing.Ae1x1jv0x(existingColumn) || table.Ae1x1jv0x(column) == 0 || existing.Ae1x1jv0x(existingColumn) == 0))
                                                {
                                                    targetColumn = (firstColumn + existingColumn);
                                                    break;
                                                }
                                            }

                                            // A column that would land beyond the column limit is
                                            // skipped entirely, and the result later reports
                                            // truncation.
                                            if (targetColumn > maxColumns)
                                            {
                                                truncated = true;
                                                continue;
                                            }

                                            // An unmatched column gets a new header cell in
                                            // headerRow, formatted as text, and nextColumn
                                            // advances so the next unmatched column lands to its
                                            // right.
                                            if (targetColumn == nextColumn)
                                            {
                                                System.String headerCell = raldaDex.AeJ5w7xk(nextColumn) + headerRow.ToString();
                                                microsoft.Range range = sheet.Range[headerCell];
                                                // "@" is Excel's text number format, so a header
                                                // such as "001" is kept as typed rather than
                                                // converted.
                                                range.NumberFormat = char.ToString('@');
                                                range.Value = table.AeKJ2jk(column);
                                                nextColumn++;
                                            }

                                            // The target is a single-column range in targetColumn
                                            // from firstDataRow to firstDataRow + writeRows - 1;
                                            // for example, 6 rows from row 1048571 end at 1048576.
                                            System.String startCell = raldaDex.AeJ5w7xk(targetColumn) + firstDataRow.ToString();
                                            System.String endCell = raldaDex.AeJ5w7xk(targetColumn) + (firstDataRow - 1 + writeRows).ToString();

                                            microsoft.Range target = sheet.Range[startCell, endCell];

                                            // Aex1kqV gives each column's data type code. Only
                                            // codes 1, 2 and 3 are written, and a column with no
                                            // entry or another code leaves its range untouched.
                                            if (table.Aex1kqV.TryGetValue(column, out global::System.Int32 dataType))
                                            {
                                                // Code 1 takes strings from AexY4v6q and sets text
                                                // format first, so Excel stores them without
                                                // converting them to numbers or dates. A failure to
                                                // set the format is ignored.
                                                if (dataType == 1)
                                                {
                                                    global::System.String[] texts = table.AexY4v6q[column];
                                                    for (global::System.Int32 row = 0; row < writeRows; row++)
                                                    {
                                                        values[row, 0] = texts[row];
                                                    }

                                                    try
                                                    {
                                                        target.NumberFormat = char.ToString('@');
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    target.Value = values;
                                                }
                                                else if (dataType == 2)
                                                {
                                                    // Code 2 takes nullable doubles from Ae0j2g9zz, and
                                                    // the first target cell's number format decides
                                                    // whether the existing format is kept.
                                                    microsoft.Range firstCell = sheet.Range[startCell, startCell];
                                                    global::System.String format = char.ToString('@');
                                                    try
                                                    {
                                                        format = (global::System.String)firstCell.NumberFormat;
                                                    }
                                                    catch
                                                    {
                                                        format = char.ToString('@');
                                                    }
                                                    global::System.Object firstValue = firstCell.Value;
                                                    // A first cell that already holds a date is treated
                                                    // like a text cell, so its format is replaced too.
                                                    if (firstValue != null && firstValue.GetType() == typeof(global::System.DateTime))
                                                    {
                                                        format = char.ToString('@');
                                                    }

                                                    try
                                                    {
                                                        // raldaDex.g[1135] is applied only when the first
                                                        // cell is text-formatted, its format could not be
                                                        // read, or (for code 2) it held a date; otherwise
                                                        // the sheet's format is kept. Errors while setting
                                                        // it are ignored.
                                                        if (format == char.ToString('@'))
                                                        {
                                                            target.NumberFormat = raldaDex.g[1135];
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    firstCell = null;
                                                    global::System.Double?[] numbers = table.Ae0j2g9zz[column];
                                                    for (global::System.Int32 row = 0; row < writeRows; row++)
                                                    {
                                                        values[row, 0] = numbers[row];
                                                    }

                                                    target.Value = values;
                                                }
                                                else if (dataType == 3)
                                                {
                                                    // Code 3 takes nullable DateTime values from
                                                    // Ae7x2yXJ and follows the same format rule as code
                                                    // 2, without the check for a date in the first cell.
                                                    microsoft.Range firstCell = sheet.Range[startCell, startCell];
                                                    global::System.String format = char.ToString('@');
                                                    try
                                                    {
                                                        format = (global::System.String)firstCell.NumberFormat;
                                                    }
                                                    catch
                                                    {
                                                        format = char.ToString('@');
                                                    }

                                                    try
                                                    {
                                                        if (format == char.ToString('@'))
                                                        {
                                                            target.NumberFormat = raldaDex.g[1135];
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    firstCell = null;
                                                    global::System.DateTime?[] dates = table.Ae7x2yXJ[column];
                                                    for (global::System.Int32 row = 0; row < writeRows; row++)
                                                    {
                                                        values[row, 0] = dates[row];
                                                    }

                                                    target.Value = values;
                                                }
                                            }

                                            target = null;
                                        }
                                    }
                                    catch (global::System.Exception exception11)
                                    {
                                        raldaDex.AeQb0kK(raldaDex.g[1324], exception11);
                                        // A write error in the append path stores
                                        // raldaDex.g[1325], raldaDex.Aekbg1g and the message,
                                        // without the "!Exception " prefix the other handlers use.
                                        // Columns already written stay on the sheet.
                                        result = global::System.String.Concat(raldaDex.g[1325], raldaDex.Aekbg1g, exception11?.Message);
                                    }
                                }
                            }

                            sheet = null;
                        }
                        catch (global::System.Exception exception3)
                        {
                            raldaDex.AeQb0kK(raldaDex.g[1326], exception3);
                            // Errors from getting the sheet or reading its existing block end up
                            // here.
                            result = global::System.String.Concat("!Exception ", raldaDex.g[1327], raldaDex.Aekbg1g, exception3?.Message);
                        }
                    }
                    finally
                    {
                        raldaDex.AejWq();
                    }
                }
                catch (global::System.Exception exception4)
                {
                    // Catches whatever escapes the inner handlers, including an exception thrown
                    // by raldaDex.AejWq itself.
                    raldaDex.AeQb0kK(raldaDex.g[1328], exception4);
                    result = global::System.String.Concat("!Exception ", raldaDex.g[1329], raldaDex.Aekbg1g, exception4?.Message);
                }

                // Truncation is reported only when no other error text was set, so an error
                // message always takes precedence.
                if (truncated && global::System.String.IsNullOrEmpty(result))
                {
                    // The message includes the limits in force: 16384 and 1048576 normally, or 256
                    // and 65536 in compatibility mode.
                    result = raldaDex.g[1307] + maxColumns.ToString() + raldaDex.g[1308] + maxRows.ToString();
                }
            }
            while (false);
            return result;
        }
    }
}
