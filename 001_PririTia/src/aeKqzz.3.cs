/*
 * Finds the rectangle of cells that starts at a given address on an Excel worksheet and returns
 * its inclusive start and end columns and rows through out parameters. The start comes from
 * raldaDex.Ae0q3kXk, and the search is bounded by the sheet's used range, cut off at maxColumn.
 * Depending on the flags, the end is the used range's bottom-right corner, a region grown one row
 * and one column at a time, or a run to the right along the first row followed by a run downward.
 * If the used range cannot be read, the result is the start cell alone; if reading fails during a
 * scan, the result is the used-range corner.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia
{
    partial class AeKqzz
    {
        /// <summary>
        /// Row and column numbers are 1-based worksheet indices; maxColumn only caps the right edge
        /// of the used range.
        /// </summary>
        internal void AeQkV8w(_Worksheet ws, string address, bool expandRegion, bool useUsedRange, out int startColumn, out int startRow, out int endColumn, out int endRow, int maxColumn)
        {
            // 定数
            int maxCells = 1050000;

            // ── 起点の計算 ──────────────────────────
            raldaDex.Ae0q3kXk(address, out startColumn, out startRow);

            // ── 使用範囲の計算 ──────────────────────────
            int usedTop = 0, usedLeft = 0;
            int usedBottom = 0, usedRight = 0;

            Range usedRange;
            try
            {
                usedRange = ws.UsedRange;
                usedTop = usedRange.Row;
                usedLeft = usedRange.Column;
                int sb = usedTop - 1;
                // For example, a used range that begins at row 3 and has 10 rows gives a bottom of
                // 3 - 1 + 10 = 12; Convert.ToInt32 throws if the count does not fit an int, which
                // lands in the catch below.
                usedBottom = sb + Convert.ToInt32((long)usedRange.Rows.CountLarge);
                usedRight = usedLeft - 1 + usedRange.Columns.Count;
                if (usedBottom < usedTop) usedBottom = usedTop;
                if (usedRight < usedLeft) usedRight = usedLeft;
                // Clamping here keeps every later read and result within maxColumn.
                if (usedRight > maxColumn) usedRight = maxColumn;
            }
            catch
            {
                // Without a used range there is nothing to scan, so the region collapses to the
                // start cell.
                endRow = startRow;
                endColumn = startColumn;
                return;
            }

            // 終点が起点より小さい場合
            if (startRow > usedBottom || startColumn > usedRight)
            {
                // The start lies below or to the right of all used cells, so it is returned as a
                // one-cell region.
                endRow = startRow;
                endColumn = startColumn;
                return;
            }

            // ── 使用範囲全体 ──────────────────────────
            if (useUsedRange)
            {
                endColumn = usedRight;
                endRow = usedBottom;
                return;
            }

            // ── 持続拡張かつ作業領域が十分に小さい場合 ──────────────────────────
            if (expandRegion)
            {
                // The product is computed in long so large sheets cannot overflow; for example,
                // 2000 rows by 600 columns is 1,200,000 cells, which exceeds maxCells, so the
                // method returns the used-range corner without reading values.
                if ((long)(usedBottom - startRow + 1) * (usedRight - startColumn + 1) > maxCells)
                {
                    endColumn = usedRight;
                    endRow = usedBottom;
                    return;
                }

                try
                {
                    // 二次元範囲取得
                    Range firstCell = (Range)ws.Cells[startRow, startColumn];
                    Range lastCell = (Range)ws.Cells[usedBottom, usedRight];
                    dynamic values = ws.Range[firstCell, lastCell].Value2;
                    // A one-cell range yields a scalar rather than a 1-based two-dimensional
                    // array, and a null means no values came back; either way the start cell is
                    // returned.
                    if (values == null || !values.GetType().IsArray)
                    {
                        endRow = startRow;
                        endColumn = startColumn;
                        return;
                    }

                    // 行と列の方向に拡張していく
                    int rowCount = values.GetLength(0);
                    int columnCount = values.GetLength(1);
                    int rows = 1;
                    int columns = 1;
                    bool growRows = true;
                    bool growColumns = true;
                    // Each pass tests the next row across every column of the block and the next
                    // column across every row. A direction stops for good once its next line is
                    // empty. For example, with values only at (1,1) and (2,3) in a 3 by 3 block,
                    // row 2 grows because of column 3, column 2 is empty so columns stay 1, and
                    // row 3 is empty, giving 2 rows by 1 column.
                    while (growRows || growColumns)
                    {
                        if (growRows && rows < rowCount)
                        {
                            growRows = false;
                            for (int j = 1; j <= columnCount; j++)
                            {
                                if (values[rows + 1, j] != null)
                                {
                                    growRows = true;
                                    rows += 1;
                                    break;
                                }
                            }
                        }

                        // Clamping to the block size keeps the next-row index inside the array.
                        if (rows >= rowCount)
                        {
                            rows = rowCount;
                            growRows = false;
                        }

                        if (growColumns && columns < columnCount)
                        {
                            growColumns = false;
                            for (int i = 1; i <= rowCount; i++)
                            {
                                if (values[i, columns + 1] != null)
                                {
                                    growColumns = true;
                                    columns += 1;
                                    break;
                                }
                            }
                        }

                        if (columns >= columnCount)
                        {
                            columns = columnCount;
                            growColumns = false;
                        }
                    }

                    // 終点探索完了
                    lastCell = null;
                    firstCell = null;
                    values = null;
                    // Counts become inclusive end positions, so 2 rows starting at row 5 end at
                    // row 6.
                    endColumn = startColumn + columns - 1;
                    endRow = startRow + rows - 1;
                }
                catch
                {
                    // A failed read falls back to the whole used-range corner instead of the start
                    // cell.
                    endColumn = usedRight;
                    endRow = usedBottom;
                }
            }
            else
            {
                // ── 持続拡張でない通常探索 ──────────────────────────
                try
                {
                    int columns = 1;
                    // 先頭行を取得する。
                    Range firstCell = (Range)ws.Cells[startRow, startColumn];
                    Range rowEndCell = (Range)ws.Cells[startRow, usedRight];
                    // Only the start row, from the start column to the used right edge, is read to
                    // find the width.
                    dynamic firstRow = ws.Range[firstCell, rowEndCell].Value2;

                    // 一つも値がない場合は、終了
                    if (firstRow == null)
                    {
                        endRow = startRow;
                        endColumn = startColumn;
                        return;
                    }

                    if (firstRow.GetType().IsArray)
                    {
                        // 右方へ
                        int width = firstRow.GetLength(1);
                        // The width grows while cells stay non-empty and stops at the first empty
                        // cell, so a gap ends the region even if later cells hold values.
                        for (int c = 2; c <= width; c++)
                        {
                            if (firstRow[1, c] != null)
                            {
                                columns = c;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // 一つだけのセルが空の場合は、終了
                        if (string.IsNullOrEmpty(firstRow.ToString()))
                        {
                            // When the start column is the used right edge, Value2 is a single
                            // value; an empty one ends the search, while a non-empty one keeps a
                            // width of 1.
                            endRow = startRow;
                            endColumn = startColumn;
                            return;
                        }
                    }

                    rowEndCell = null;
                    firstCell = null;
                    firstRow = null;

                    // 下方へ
                    int scanColumns = maxCells / (usedBottom - startRow + 1);
                    // The height of the downward read times its width stays near maxCells; for
                    // example, a height of 500 allows 2100 columns, and that is then capped at the
                    // width found above.
                    if (scanColumns > columns) scanColumns = columns;
                    int rows = 1;

                    Range topCell = (Range)ws.Cells[startRow, startColumn];
                    Range bottomCell = (Range)ws.Cells[usedBottom, startColumn + scanColumns - 1];
                    dynamic block = ws.Range[topCell, bottomCell].Value2;
                    if (block == null || !block.GetType().IsArray)
                    {
                        endColumn = startColumn;
                        endRow = startRow;
                        return;
                    }

                    int blockRows = block.GetLength(0);
                    int blockColumns = block.GetLength(1);
                    // A row counts if any scanned column in it holds a value; rows keeps the last
                    // such row in the contiguous run from the top.
                    for (int r = 2; r <= blockRows; r++)
                    {
                        for (int c = 1; c <= blockColumns; c++)
                        {
                            if (block[r, c] != null)
                            {
                                rows = r;
                                break;
                            }
                        }
                        // If row r had no value, rows is still below r and the downward run ends
                        // there.
                        if (rows < r) break;
                    }

                    // 探索完了
                    bottomCell = null;
                    topCell = null;
                    block = null;
                    endColumn = startColumn + columns - 1;
                    endRow = startRow + rows - 1;
                }
                catch
                {
                    // As with the other scan, any failure returns the used-range corner.
                    endColumn = usedRight;
                    endRow = usedBottom;
                }
            }
        }
    }
}
