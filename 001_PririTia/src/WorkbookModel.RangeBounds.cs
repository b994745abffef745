/*
 * Finds the bottom-right corner of a block of worksheet data that starts at a given cell, reading
 * Excel through COM interop. The sheet's used range sets the outer limits. Within them, one of
 * three rules picks the end: the used range's corner; a region grown outward from the start cell
 * while the next row or column holds values; or a table whose width is its unbroken header row and
 * whose length runs to the first blank row. Cell values come from one Value2 read per block and
 * are scanned in memory. A failed interop call falls back to the start cell or to the used range's
 * corner.
 */
using System;
using ExcelDna.Integration;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Linq.Expressions;
using System.Net.Http;


namespace PririTia
{
    internal partial class WorkbookModel
    {
/// <summary>
/// startCell is parsed into startColumn and startRow by raldaDex.Ae3q4kXw, and all four outputs are
/// 1-based sheet coordinates. When the start cell holds no data, the end equals the start.
/// </summary>
internal void GetRangeBounds(Microsoft.Office.Interop.Excel._Worksheet ws, string startCell, bool useCurrentRegion, bool useUsedRange,out int startColumn, out int startRow, out int endColumn, out int endRow, int maxColumn)
        {
            // Caps how many cells one Value2 read may pull into memory; a block above this size is
            // not scanned.
            int maxCells = 1050000;
            raldaDex.Ae3q4kXw(startCell, out startColumn, out startRow);

            int usedFirstRow = 0;
            int usedFirstColumn = 0;
            int usedLastRow = 0;
            int usedLastColumn = 0;
            try
            {
                Microsoft.Office.Interop.Excel.Range usedRange = ws.UsedRange;
                usedFirstRow = usedRange.Row;
                usedFirstColumn = usedRange.Column;
                // The last row is the first row plus the count minus one, so a used range that
                // starts at row 3 and has 8 rows ends at row 10.
                int rowOffset = usedFirstRow - 1;
                usedLastRow = rowOffset + Convert.ToInt32((long)usedRange.Rows.CountLarge);
                usedLastColumn = usedFirstColumn - 1 + usedRange.Columns.Count;
                // These clamps keep each last index at or past its first. The maxColumn clip
                // narrows every later read and result.
                if (usedLastRow < usedFirstRow)
                    usedLastRow = usedFirstRow;
                if (usedLastColumn < usedFirstColumn)
                    usedLastColumn = usedFirstColumn;
                if (usedLastColumn > maxColumn)
                    usedLastColumn = maxColumn;
            }
            catch
            {
                // If UsedRange cannot be read, the block collapses to the start cell.
                endRow = startRow;
                endColumn = startColumn;
                return;
            }
            // A start cell below or to the right of the used area has nothing after it, so the
            // block is that one cell.
            if (startRow > usedLastRow || startColumn > usedLastColumn)
            {
                endRow = startRow;
                endColumn = startColumn;
                return;
            }
            if (useUsedRange)
            {
                endColumn = usedLastColumn;
                endRow = usedLastRow;
                return;
            }
            if (useCurrentRegion)
            {
                // For example, 2,000 rows by 600 columns is 1,200,000 cells, which is over
                // maxCells, so the used corner is returned without reading any values.
                if ((usedLastRow - startRow + 1) * (usedLastColumn - startColumn + 1) > maxCells)
                {
                    endColumn = usedLastColumn;
                    endRow = usedLastRow;
                    return;
                }
                try
                {
                    Microsoft.Office.Interop.Excel.Range _Range1 = (Microsoft.Office.Interop.Excel.Range)ws.Cells[startRow, startColumn];
                    Microsoft.Office.Interop.Excel.Range _Range2 = (Microsoft.Office.Interop.Excel.Range)ws.Cells[usedLastRow, usedLastColumn];
                    dynamic BaseArray = ws.Range[_Range1, _Range2].Value2;
                    // Value2 returns null for an empty one-cell range and a scalar for a filled
                    // one. Either way, the block is the start cell.
                    if (BaseArray == null || !((BaseArray != null) && (BaseArray.GetType().IsArray)))
                    {
                        endRow = startRow;
                        endColumn = startColumn;
                        return;
                    }
                    // Value2 arrays are 1-based, so both scans index from 1 up to these lengths.
                    int rowCount = BaseArray.GetLength(0);
                    int columnCount = BaseArray.GetLength(1);
                    int lastRow = 1;
                    int lastColumn = 1;
                    bool growRows = true;
                    bool growColumns = true;
                    // lastRow and lastColumn begin at 1, which is the start cell. Each pass adds
                    // at most one row and one column, and the loop ends once a pass grows neither.
                    while (growRows || growColumns)
                    {
                        if (growRows && lastRow < rowCount)
                        {
                            growRows = false;
                            // The scan runs over every column of the array, and the next row is
                            // probed only while one lies past lastRow.
                            for (int column = 1; column <= columnCount; column++)
                            {
                                if (BaseArray[lastRow + 1, column] != null)
                                {
                                    growRows = true;
                                    lastRow = lastRow + 1;
                                    break;
                                }
                            }
                        }
                        // Once the last array row is reached, rows stop growing even if the scan
                        // above did not turn growRows off.
                        if (lastRow >= rowCount)
                        {
                            lastRow = rowCount;
                            growRows = false;
                        }
                        if (growColumns && lastColumn < columnCount)
                        {
                            growColumns = false;
                            // As with rows, every array row counts toward column growth.
                            for (int row = 1; row <= rowCount; row++)
                            {
                                if (BaseArray[row, lastColumn + 1] != null)
                                {
                                    growColumns = true;
                                    lastColumn = lastColumn + 1;
                                    break;
                                }
                            }
                        }
                        if (lastColumn >= columnCount)
                        {
                            lastColumn = columnCount;
                            growColumns = false;
                        }
                    }
                    _Range2 = null;
                    _Range1 = null;
                    BaseArray = null;
                    // Converts array offsets back to the sheet; for example, starting at row 5
                    // with lastRow 3 gives endRow 7.
                    endColumn = startColumn + lastColumn - 1;
                    endRow = startRow + lastRow - 1;
                    return;
                }
                catch
                {
                    // If any read or scan fails, the whole used area from the start cell is
                    // returned instead.
                    endColumn = usedLastColumn;
                    endRow = usedLastRow;
                    return;
                }
            }
            else
            {
                try
                {
                    // Table mode: the width starts at 1, so the start cell counts as a header even
                    // when it is empty.
                    var headerWidth = 1;
                    Microsoft.Office.Interop.Excel.Range _Range1 = (Microsoft.Office.Interop.Excel.Range)ws.Cells[startRow, startColumn];
                    Microsoft.Office.Interop.Excel.Range _Range2 = (Microsoft.Office.Interop.Excel.Range)ws.Cells[startRow, usedLastColumn];
                    dynamic BaseArray = ws.Range[_Range1, _Range2].Value2;
                    if (BaseArray == null)
                    {
                        endRow = startRow;
                        endColumn = startColumn;
                        return;
                    }
                    if (BaseArray != null && BaseArray.GetType().IsArray)
                    {
                        int headerLength = BaseArray.GetLength(1);
                        // The header scan stops at the first null after the start cell; values in
                        // array columns 1 to 4 and a null in 5 give headerWidth 4.
                        for (var index = 2; index <= headerLength; index++)
                        {
                            if (BaseArray[1, index] == null)
                            {
                                break;
                            }
                            headerWidth = index;
                        }
                    }
                    else
                    {
                        // The value is a scalar when the header is a single cell, that is, when
                        // the start column is the last used column.
                        if (string.IsNullOrEmpty(BaseArray.ToString()))
                        {
                            endRow = startRow;
                            endColumn = startColumn;
                            return;
                        }
                    }
                    _Range2 = null;
                    _Range1 = null;
                    BaseArray = null;

                    // Fits as many columns as maxCells allows for every row down to usedLastRow,
                    // then narrows to the header. For example, 100 rows allow 10,500 columns, so a
                    // 5-column header gives 5.
                    int scanWidth = maxCells / (usedLastRow - startRow + 1);
                    if (scanWidth > headerWidth)
                        scanWidth = headerWidth;
                    int lastRow = 1;
                    _Range1 = (Microsoft.Office.Interop.Excel.Range)ws.Cells[startRow, startColumn];
                    _Range2 = (Microsoft.Office.Interop.Excel.Range)ws.Cells[usedLastRow, startColumn + scanWidth - 1];
                    BaseArray = ws.Range[_Range1, _Range2].Value2;
                    if (BaseArray == null || !BaseArray.GetType().IsArray)
                    {
                        endColumn = startColumn;
                        endRow = startRow;
                        return;
                    }
                    int rowCount = BaseArray.GetLength(0);
                    int columnCount = BaseArray.GetLength(1);
                    // Row 1 is the header. Each later row extends the table if any scanned column
                    // holds a value, and the first fully blank row ends the scan because lastRow
                    // stays behind index.
                    for (var index = 2; index <= rowCount; index++)
                    {
                        for (var column = 1; column <= columnCount; column++)
                        {
                            if (BaseArray[index, column] != null)
                            {
                                lastRow = index;
                                break;
                            }
                        }
                        if (lastRow < index)
                            break;
                    }
                    _Range2 = null;
                    _Range1 = null;
                    BaseArray = null;
                    // The width comes from the header row, not from scanWidth, so only the row
                    // count depends on the narrowed scan.
                    endColumn = startColumn + headerWidth - 1;
                    endRow = startRow + lastRow - 1;
                    return;
                }
                catch
                {
                    // On an interop failure, the result widens to the used range's corner rather
                    // than the start cell.
                    endColumn = usedLastColumn;
                    endRow = usedLastRow;
                    return;
                }
            }
        }
    }
}
