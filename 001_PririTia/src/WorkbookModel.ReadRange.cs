/*
 * Reads a block of worksheet cells into an aeTable, optionally transposed so that sheet rows
 * become table columns. The range comes from rangeAddress when given, otherwise from startCell,
 * with GetRangeBounds finding the end. The Excel values are wrapped as an array and loaded into a
 * table. Columns whose checked cell has the "@" number format are then rebuilt as text. Any
 * exception yields an empty table.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace PririTia
{
    internal partial class WorkbookModel
	{
        internal aeTable ReadRangeTable(_Worksheet ws, string startCell, string rangeAddress, bool noHeaders, bool transpose)
		{
			try
			{
				var startCol = 0;
				var startRow = 0;
				var endCol = 0;
				var endRow = 0;
				var endCell = string.Empty;

				// A non-empty rangeAddress overrides startCell: "B3" makes both ends B3, while
				// "A1:C5" splits into A1 and C5.
				if (!string.IsNullOrEmpty(rangeAddress)) {
					if (!rangeAddress.Contains(char.ToString(':'))) {
						startCell = rangeAddress;
						endCell = rangeAddress;
					}
					else {
						startCell = rangeAddress.Substring(0, rangeAddress.IndexOf(char.ToString(':')));
						endCell = rangeAddress.Substring(rangeAddress.IndexOf(char.ToString(':')) + 1);
					}

					aeCore.Ae3q4kXw(endCell, out endCol, out endRow);
				}

				// An empty startCell falls back to aeCore.g[345]; cell text is upper-cased before
				// it reaches Range.
				if (string.IsNullOrEmpty(startCell)) {startCell = aeCore.g[345];} else {startCell = startCell.ToUpper(); }
				aeCore.Ae3q4kXw(startCell, out startCol, out startRow);

				// With no end cell, GetRangeBounds supplies the bounds and also overwrites
				// startCol and startRow, and endCell is rebuilt from endCol and endRow.
				if (string.IsNullOrEmpty(endCell)) {
					GetRangeBounds(ws, startCell, noHeaders, false, out startCol, out startRow, out endCol, out endRow);
					endCell = string.Concat(aeCore.Ae6jwK2w(endCol), endRow.ToString());
				} else { endCell = endCell.ToUpper(); }

				List<int> ciList = new List<int>();

				// Range.Value gives null for an empty cell, a scalar for a single cell and a 2-D
				// array otherwise, so both non-array cases are wrapped as 1x1 arrays for the bound
				// calls below.
				var dataArray = ws.Range[startCell, endCell].Value;

				if (dataArray == null) {
					dataArray = new object[,] { { null } };
				}
				else if (!dataArray.GetType().IsArray) {
					dataArray = new object[,] { { dataArray } };
				}

				if (transpose) {

					int rowLower = dataArray.GetLowerBound(0);
					int rowUpper = dataArray.GetUpperBound(0);
					int colLower = dataArray.GetLowerBound(1);
					int colUpper = dataArray.GetUpperBound(1);
					int rowCount = rowUpper - rowLower + 1;
					// Excel's 1-based bounds are shifted to 0-based here, so a 3x2 block with
					// bounds 1..3 and 1..2 becomes a 2x3 array.
					object[,] transposed = new object[colUpper - colLower + 1, rowCount];
					for (var row = rowLower; row <= rowUpper; row++)
					{
						for (var col = colLower; col <= colUpper; col++)
						{
							transposed[col - colLower, row - rowLower] = dataArray[row, col];
						}
					}

					aeTable transposedTable = new aeTable(transposed, !noHeaders);

					// Each original row is a table column after transposing; non-type-1 columns
					// are flagged when their sheet cell has the "@" format.
					for (var index = 0; index < dataArray.GetLength(0); index++) {
						if (transposedTable.GetColumnType(index) == 1) continue;

						Microsoft.Office.Interop.Excel.Range cell = ws.Cells[startRow + index, startCol + 1];
						if (cell.NumberFormat == char.ToString('@')) ciList.Add(index);
					}

					// Flagged and type-1 columns are copied as text, while types 2 and 3 keep
					// their number or date conversion and others become empty columns with the
					// same labels.
					if (ciList.Count > 0) {
						aeTable textTable = new aeTable();
						for(var col = 0; col < transposedTable.ColumnNames.Count; col++) {
							if (transposedTable.GetColumnType(col) == 1 || ciList.Contains(col)) {
								textTable.addColumn(transposedTable.ColumnAsText(col), transposedTable.GetColumnLabel(col));
							}
							else if (transposedTable.GetColumnType(col) == 2) {
								textTable.addColumn(transposedTable.ColumnAsNumbers(col), transposedTable.GetColumnLabel(col));
							}
							else if (transposedTable.GetColumnType(col) == 3) {
								textTable.addColumn(transposedTable.ColumnAsDates(col), transposedTable.GetColumnLabel(col));
							}
							else {
								textTable.AddEmptyColumn(transposedTable.GetColumnLabel(col));
							}
						}
						return textTable;
					}
					else {
						return transposedTable;
					}
				}

				aeTable table = new aeTable(dataArray, !noHeaders);

				// Without transposing, each column index is checked against the cell at startRow +
				// 1 and startCol + index.
				for (int index = 0; index < dataArray.GetLength(1); index++) {
					if (table.GetColumnType(index) == 1) continue;
					
					Microsoft.Office.Interop.Excel.Range cell = ws.Cells[startRow + 1, startCol + index];
					if (cell.NumberFormat == char.ToString('@')) ciList.Add(index);
					
				}

				if (ciList.Count > 0) {
					aeTable textTable = new aeTable();
					for(var col = 0; col < table.ColumnNames.Count; col++) {
						if (table.GetColumnType(col) == 1 || ciList.Contains(col)) {
							textTable.addColumn(table.ColumnAsText(col), table.GetColumnLabel(col));
						}
						else if (table.GetColumnType(col) == 2) {
							textTable.addColumn(table.ColumnAsNumbers(col), table.GetColumnLabel(col));
						}
						else if (table.GetColumnType(col) == 3) {
							textTable.addColumn(table.ColumnAsDates(col), table.GetColumnLabel(col));
						}
						else {
							textTable.AddEmptyColumn(table.GetColumnLabel(col));
						}
					}
					return textTable;
				}
				else {
					return table;
				}
			}
			catch
			{
			}

			// Reached only when an exception was swallowed above.
			return new aeTable();
		}

	}
}
