/*
 * Loads a rectangular block of cells from a named worksheet into a ColumnParser stored under
 * Entries[CacheKey], with every setting read from _variables. The workbook is the current one or,
 * when a path variable is set, a workbook matched on FullName among the open ones, opening the
 * file first if needed. The block is the whole used range, a region grown outward from an anchor
 * cell, or an explicit two-cell range; an empty or single-value read becomes a 2-D array, which
 * can then be transposed. The table can then be copied column by column into a second named entry,
 * and its columns can be exported as list variables, before the first active sheet is activated
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia
{
    internal partial class ConfigParser
    {
        /// <summary>
        /// Returns null on success or a message text on failure, and overwrites Entries[CacheKey]
        /// with the new table on every successful read. The first active sheet is captured here so
        /// both the failure path and the success path can reactivate it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ExtractSheetData(string args)
        {
            _Worksheet activeSheet = Workbook.ActiveSheet;
            string fileName = Workbook.Name;
            _Workbook sourceWorkbook = null;

            // With no path variable the current Workbook is used; otherwise the path is compared
            // case-insensitively against each open workbook's FullName, so a bare file name will
            // not match a workbook opened from a folder.
            if (_variables.ContainsKey(AnalyticsPanel.Messages[224]))
            {
                fileName = GetVariableAsString(AnalyticsPanel.Messages[224]);
                foreach (_Workbook book in ((_Application)ExcelApp).Workbooks)
                {
                    if (EqualsText(book.FullName, fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        sourceWorkbook = book;
                        break;
                    }
                }

                // When no open workbook matched, the file is opened with every optional argument
                // left as Type.Missing and the open workbooks are searched again by the same
                // FullName rule; if that still fails the method returns Messages[231].
                if (sourceWorkbook == null)
                {
                    object missing = Type.Missing;
                    ((_Application)ExcelApp).Workbooks.Open(fileName, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                    foreach (_Workbook book in ((_Application)ExcelApp).Workbooks)
                    {
                        if (EqualsText(book.FullName, fileName, StringComparison.OrdinalIgnoreCase))
                        {
                            sourceWorkbook = book;
                            break;
                        }
                    }
                }
            }
            else
            {
                sourceWorkbook = Workbook;
            }

            if (sourceWorkbook == null)
            {
                return AnalyticsPanel.Messages[231];
            }

            // A missing sheet name stops the method here, before any sheet is searched.
            string sheetName = GetVariableAsString(AnalyticsPanel.Messages[78]);
            if (IsNullOrEmptyText(sheetName))
            {
                return AnalyticsPanel.Messages[225];
            }

            string anchorAddress = GetVariableAsString(AnalyticsPanel.Messages[226]);
            string rangeAddress = GetVariableAsString(AnalyticsPanel.Messages[227]);
            // These two flags and the storeAsVariables flag below depend only on whether the
            // variable exists, not on its value.
            bool noHeader = HasVariable(AnalyticsPanel.Messages[212]);
            bool transpose = HasVariable(AnalyticsPanel.Messages[213]);
            string outputName = GetVariableAsString(AnalyticsPanel.Messages[228]);
            bool storeAsVariables = HasVariable(AnalyticsPanel.Messages[229]);
            bool loaded = false;

            // Only the first sheet whose name matches is read, because the loop ends with break
            // after it; if no sheet matches, loaded stays false.
            foreach (Worksheet sheet in sourceWorkbook.Worksheets)
            {
                if (!AreStringsEqual(sheet.Name, sheetName))
                {
                    continue;
                }

                // With neither an anchor nor a range, the whole UsedRange is read. The anchor
                // takes precedence over the range when both are set.
                if (IsNullOrEmptyText(anchorAddress) && IsNullOrEmptyText(rangeAddress))
                {
                    Range usedRange = sheet.UsedRange;
                    // Excel returns a 1-based object[,] for a multi-cell range, a single value for
                    // one cell and null for an empty cell, so the next checks turn the result into
                    // a 2-D array before it is passed on.
                    dynamic values = usedRange.get_Value(System.Reflection.Missing.Value);
                    // An empty read becomes a 1x1 array holding null, so ColumnParser always
                    // receives a 2-D array.
                    if (values == null)
                    {
                        object[,] empty = new object[1, 1];
                        values = empty;
                    }
                    else if (!GetResultMember((object)values, 9790, 9772))
                    {
                        object[,] wrapped = new object[1, 1];
                        wrapped[0, 0] = values;
                        values = wrapped;
                    }

                    if (transpose)
                    {
                        // The four dynamic calls give the first and last index of dimension 0 and
                        // dimension 1, which the copy loop uses as its row and column bounds.
                        int rowStart = InvokeWithIndex((object)values, 9808, 0);
                        int rowEnd = InvokeWithIndex((object)values, 9838, 0);
                        int columnStart = InvokeWithIndex((object)values, 9868, 1);
                        int columnEnd = InvokeWithIndex((object)values, 9898, 1);
                        // The transposed array is 0-based with the dimensions swapped. For
                        // example, a 1-based 2x3 block becomes a 3x2 array, and cell [2,3] moves
                        // to [2,1].
                        object[,] transposed = new object[columnEnd - columnStart + 1, rowEnd - rowStart + 1];
                        for (int row = rowStart; row <= rowEnd; row++)
                        {
                            for (int column = columnStart; column <= columnEnd; column++)
                            {
                                transposed[column - columnStart, row - rowStart] = values[row, column];
                            }
                        }
                        // The second argument is the negation of noHeader, so defining the
                        // variable read into noHeader passes false.
                        Entries[CacheKey] = new ColumnParser(transposed, !noHeader);
                    }
                    else
                    {
                        Entries[CacheKey] = new ColumnParser(values, !noHeader);
                    }
                }
                else if (!IsNullOrEmptyText(anchorAddress))
                {
                    // The used range's last row and column come from its top-left cell plus its
                    // row and column counts minus one; for a used range C3 spanning 4 rows and 2
                    // columns, they are row 6 and column 4.
                    Range usedRange = sheet.UsedRange;
                    int usedTop = GetRangeRow(usedRange);
                    int usedLeft = GetRangeColumn(usedRange);
                    int usedBottom = usedTop + GetRangeCount(usedRange.Rows) - 1;
                    int usedRight = usedLeft + GetRangeCount(usedRange.Columns) - 1;
                    Range anchor = sheet.get_Range(anchorAddress, Type.Missing);
                    int anchorRow = GetRangeRow(anchor);
                    int anchorColumn = GetRangeColumn(anchor);
                    Range dataRange = anchor;

                    // The region is grown only when the anchor is not below or right of the used
                    // range and is not its bottom-right cell; otherwise dataRange stays the single
                    // anchor cell.
                    if (anchorRow <= usedBottom && anchorColumn <= usedRight && (anchorRow != usedBottom || anchorColumn != usedRight))
                    {
                        Range corner = (Range)sheet.Cells[usedBottom, usedRight];
                        Range block = sheet.get_Range(anchor, corner);
                        // grid spans from the anchor to the used range's bottom-right corner, so
                        // it is 1-based and has at least two cells. That makes get_Value return an
                        // array here.
                        object[,] grid = block.get_Value(System.Reflection.Missing.Value);
                        int rowCount = 1;
                        int columnCount = 1;
                        int gridRows = GetArrayLength(grid, 0);
                        int gridColumns = GetArrayLength(grid, 1);
                        int firstIndex = 1;
                        // When the anchor cell itself is empty, as in a table whose top-left
                        // corner cell is blank, the two edge scans start at index 2, so the blank
                        // corner does not end them at once.
                        if (grid[1, 1] == null)
                        {
                            firstIndex = 2;
                        }

                        // The first row is scanned rightward until its first null cell, and the
                        // first column downward likewise. With headers in A1:C1 and values in
                        // A2:A4, this gives columnCount 3 and rowCount 4.
                        for (int column = firstIndex; column <= gridColumns; column++)
                        {
                            if (grid[1, column] == null)
                            {
                                break;
                            }
                            if (column > columnCount)
                            {
                                columnCount = column;
                            }
                        }

                        for (int row = firstIndex; row <= gridRows; row++)
                        {
                            if (grid[row, 1] == null)
                            {
                                break;
                            }
                            if (row > rowCount)
                            {
                                rowCount = row;
                            }
                        }

                        // Each pass extends rowCount through the following rows that hold any
                        // value within the current columns, stopping at the first fully empty row.
                        // Columns are then extended the same way within the current rows. The
                        // while condition repeats only when both counts changed in the previous
                        // pass.
                        int lastRowCount = 0;
                        int lastColumnCount = 0;
                        while (lastRowCount != rowCount && lastColumnCount != columnCount)
                        {
                            lastRowCount = rowCount;
                            lastColumnCount = columnCount;

                            // Example: with A3 empty but B3 and A4 filled, the first-column scan
                            // stops at rowCount 2. This sweep then finds B3 and sets rowCount to
                            // 3, finds A4 and sets it to 4, and stops at the first row with
                            // nothing in columns 1..columnCount.
                            for (int row = rowCount + 1; row <= gridRows; row++)
                            {
                                for (int column = 1; column <= columnCount; column++)
                                {
                                    if (grid[row, column] != null)
                                    {
                                        if (rowCount < row)
                                        {
                                            rowCount = row;
                                        }
                                        break;
                                    }
                                }
                                // rowCount still below row means the inner loop found no value in
                                // this row, so the downward extension ends at the first empty row.
                                if (rowCount < row)
                                {
                                    break;
                                }
                            }

                            for (int column = columnCount + 1; column <= gridColumns; column++)
                            {
                                for (int row = 1; row <= rowCount; row++)
                                {
                                    if (grid[row, column] != null)
                                    {
                                        if (column > columnCount)
                                        {
                                            columnCount = column;
                                        }
                                        break;
                                    }
                                }
                                // The same early exit for columns: an empty column inside the
                                // current row span ends the rightward extension.
                                if (column > columnCount)
                                {
                                    break;
                                }
                            }
                        }

                        // The counts are relative to the anchor, so the last cell is offset by
                        // count minus one. For anchor B2 with 3 rows and 2 columns it is row 4,
                        // column 3, which is C4.
                        Range lastCell = (Range)sheet.Cells[anchorRow + rowCount - 1, anchorColumn + columnCount - 1];
                        dataRange = sheet.get_Range(anchor, lastCell);
                    }

                    // The anchor path applies the same null and single-value handling and the same
                    // optional transpose as the used-range path above.
                    dynamic data = dataRange.get_Value(System.Reflection.Missing.Value);
                    if (data == null)
                    {
                        object[,] empty = new object[1, 1];
                        empty[0, 0] = null;
                        data = empty;
                    }
                    else if (!GetResultMember((object)data, 9946, 9928))
                    {
                        object[,] wrapped = new object[1, 1];
                        wrapped[0, 0] = data;
                        data = wrapped;
                    }

                    if (transpose)
                    {
                        int rowStart = InvokeWithIndex((object)data, 9964, 0);
                        int rowEnd = InvokeWithIndex((object)data, 9994, 0);
                        int columnStart = InvokeWithIndex((object)data, 10024, 1);
                        int columnEnd = InvokeWithIndex((object)data, 10054, 1);
                        object[,] transposed = new object[columnEnd - columnStart + 1, rowEnd - rowStart + 1];
                        for (int row = rowStart; row <= rowEnd; row++)
                        {
                            for (int column = columnStart; column <= columnEnd; column++)
                            {
                                transposed[column - columnStart, row - rowStart] = data[row, column];
                            }
                        }
                        Entries[CacheKey] = new ColumnParser(transposed, !noHeader);
                    }
                    else
                    {
                        Entries[CacheKey] = new ColumnParser(data, !noHeader);
                    }
                }
                else if (!IsNullOrEmptyText(rangeAddress) && ContainsText(rangeAddress, AnalyticsPanel.Messages[230]))
                {
                    // The first cell is the text before the first separator, and the last cell is
                    // the text starting one character after that separator's start.
                    string firstCell = (string)SubstringRange(rangeAddress, 0, FindSubstringIndex(rangeAddress, AnalyticsPanel.Messages[230]));
                    string lastCell = (string)SubstringFrom(rangeAddress, FindSubstringIndex(rangeAddress, AnalyticsPanel.Messages[230]) + 1);
                    Range range = sheet.get_Range(firstCell, lastCell);
                    dynamic data = range.get_Value(System.Reflection.Missing.Value);
                    if (data == null)
                    {
                        object[,] empty = new object[1, 1];
                        empty[0, 0] = null;
                        data = empty;
                    }
                    else if (!GetResultMember((object)data, 10102, 10084))
                    {
                        object[,] wrapped = new object[1, 1];
                        wrapped[0, 0] = data;
                        data = wrapped;
                    }

                    if (transpose)
                    {
                        int rowStart = InvokeWithIndex((object)data, 10120, 0);
                        int rowEnd = InvokeWithIndex((object)data, 10150, 0);
                        int columnStart = InvokeWithIndex((object)data, 10180, 1);
                        int columnEnd = InvokeWithIndex((object)data, 10210, 1);
                        object[,] transposed = new object[columnEnd - columnStart + 1, rowEnd - rowStart + 1];
                        for (int row = rowStart; row <= rowEnd; row++)
                        {
                            for (int column = columnStart; column <= columnEnd; column++)
                            {
                                transposed[column - columnStart, row - rowStart] = data[row, column];
                            }
                        }
                        Entries[CacheKey] = new ColumnParser(transposed, !noHeader);
                    }
                    else
                    {
                        Entries[CacheKey] = new ColumnParser(data, !noHeader);
                    }
                }
                // Mirrors the three branch conditions. loaded is false only when the anchor is
                // empty and the range address is non-empty but lacks the separator, which is
                // exactly the case in which no branch above ran.
                loaded = !IsNullOrEmptyText(anchorAddress) || IsNullOrEmptyText(rangeAddress) || ContainsText(rangeAddress, AnalyticsPanel.Messages[230]);
                break;
            }

            // This path also covers a sheet name that matched no worksheet, and it restores the
            // first active sheet before returning the message.
            if (!loaded)
            {
                ActivateWorksheet(activeSheet);
                return "The sheet or range could not be read.";
            }

            // An existing entry under outputName is replaced by a new ColumnParser built from the
            // arrays CloneArray returns for each column of the table just loaded.
            if (!IsNullOrEmptyText(outputName))
            {
                if (Entries.ContainsKey(outputName))
                {
                    Entries.Remove(outputName);
                }

                ColumnParser source = Entries[CacheKey];
                ColumnParser output = new ColumnParser();
                for (int column = 0; column < GetColumnCount(source); column++)
                {
                    // The integer from GetIntCell picks the column type: 1 copies a string column,
                    // 2 a nullable double column and 3 a nullable DateTime column. Each keeps the
                    // name from GetCell, and any other code calls RemoveColumnByName on the output
                    // instead.
                    if (GetIntCell(source, column) == 1)
                    {
                        string[] texts = (string[])CloneArray(GetRow(source, column));
                        AddStringColumn(output, texts, GetCell(source, column));
                    }
                    else if (GetIntCell(source, column) == 2)
                    {
                        double?[] numbers = (double?[])CloneArray(GetColumnValues(source, column));
                        AddDoubleColumn(output, numbers, GetCell(source, column));
                    }
                    else if (GetIntCell(source, column) == 3)
                    {
                        DateTime?[] dates = (DateTime?[])CloneArray(GetValueAt(source, column));
                        AddDateColumn(output, dates, GetCell(source, column));
                    }
                    else
                    {
                        RemoveColumnByName(output, GetCell(source, column));
                    }
                }
                Entries.Add(outputName, output);
            }

            if (storeAsVariables)
            {
                // Variables are always exported from Entries[CacheKey], the table just loaded, not
                // from the outputName copy.
                ColumnParser table = Entries[CacheKey];
                for (int column = 0; column < GetColumnCount(table); column++)
                {
                    string[] rowValues = (string[])GetRowValues(table, column);
                    // Each variable name is raldaDex.ae followed by the column name. An existing
                    // variable with that name is replaced by the column's values as a
                    // List<string>.
                    string variableName = (string)ConcatStrings(raldaDex.ae, GetCell(table, column));
                    List<string> list = rowValues.ToList();
                    if (_variables.ContainsKey(variableName))
                    {
                        _variables.Remove(variableName);
                    }
                    _variables.Add(variableName, (object)list);
                }
            }

            ActivateWorksheet(activeSheet);
            return null;
        }

        /// <summary>
        /// Builds a new dynamic call site on each call that invokes the member whose name comes
        /// from eHJNYN113(memberNameId), passing the int argument with its compile-time type.
        /// Callers assign the dynamic result to int, which converts it at run time.
        /// </summary>
        private static dynamic InvokeWithIndex(object target, int memberNameId, int argument)
        {
            CallSite<Func<CallSite, object, int, object>> site = CallSite<Func<CallSite, object, int, object>>.Create(
                Binder.InvokeMember(
                    CSharpBinderFlags.None,
                    Runtime2.RuntimeNames.eHJNYN113(memberNameId),
                    null,
                    typeof(ConfigParser),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }

        /// <summary>
        /// Uses two call sites: the first invokes a method, with no arguments, whose name comes
        /// from methodNameId; the second reads a member named by propertyNameId from that method's
        /// result. Callers use the result as a bool, to decide whether a get_Value result must be
        /// wrapped in a 1x1 array.
        /// </summary>
        private static dynamic GetResultMember(object target, int methodNameId, int propertyNameId)
        {
            CallSite<Func<CallSite, object, object>> invokeSite = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(
                    CSharpBinderFlags.None,
                    Runtime2.RuntimeNames.eHJNYN113(methodNameId),
                    null,
                    typeof(ConfigParser),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            CallSite<Func<CallSite, object, object>> memberSite = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(
                    CSharpBinderFlags.None,
                    Runtime2.RuntimeNames.eHJNYN113(propertyNameId),
                    typeof(ConfigParser),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return memberSite.Target(memberSite, invokeSite.Target(invokeSite, target));
        }
    }
}
