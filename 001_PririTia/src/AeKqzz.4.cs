/*
 * Reads a block of worksheet cells into an aeTable, optionally transposed, with the first row
 * treated as headers unless noHeaders is set. The block comes from rangeAddress if given;
 * otherwise it starts at startCell and its extent comes from AeQkV8w. Columns whose probed cell
 * has the Excel Text format "@" are kept as they are read, while other columns pass through
 * AeJYgQ, Aej5q4g8x, Ae1jygZ or Ae0x5qvx, chosen by the code Ae1x1jv0x returns. Any exception
 * yields an empty table.
 */
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia
{
	internal partial class AeKqzz
    {

		internal aeTable AeqjW6w(_Worksheet ws, string startCell, string rangeAddress, bool noHeaders, bool transpose)
		{
			try
			{
				int startCol;
				int startRow;
				int endCol;
				int endRow;
				string endCell = string.Empty;
				// A non-empty rangeAddress overrides startCell. "C3" gives start and end C3, and
				// "A1:D9" splits at the colon into A1 and D9.
				if (!string.IsNullOrEmpty(rangeAddress))
				{
					if (!rangeAddress.Contains(char.ToString(':')))
					{
						startCell = rangeAddress;
						endCell = rangeAddress;
					}
					else
					{
						startCell = rangeAddress.Substring(0, rangeAddress.IndexOf(char.ToString(':')));
						endCell = rangeAddress.Substring(rangeAddress.IndexOf(char.ToString(':')) + 1);
					}
					raldaDex.Ae0q3kXk(endCell, out endCol, out endRow);
				}
				if (string.IsNullOrEmpty(startCell))
				{
					startCell = raldaDex.g[339];
				}
				else
				{
					startCell = startCell.ToUpper();
				}
				raldaDex.Ae0q3kXk(startCell, out startCol, out startRow);
				if (string.IsNullOrEmpty(endCell))
				{
					// This call also overwrites startCol and startRow, so the values parsed just
					// above may change.
					AeQkV8w(ws, startCell, noHeaders, false, out startCol, out startRow, out endCol, out endRow);
					endCell = raldaDex.AeJ5w7xk(endCol) + endRow;
				}
				else
				{
					endCell = endCell.ToUpper();
				}
				List<int> textColumns = new List<int>();
				dynamic values = ws.get_Range(startCell, endCell).Value;
				// An empty single cell reads as null and a filled one as a scalar, so both are
				// wrapped in a 1x1 array to keep the two-dimensional indexing below working.
				if (values == null)
				{
					values = new object[1, 1];
				}
				else if (!values.GetType().IsArray)
				{
					values = new object[1, 1] { { values } };
				}

				if (transpose)
				{
					// The lower bounds are read rather than assumed because Excel's Value arrays
					// are 1-based. The copy below rebases the data to zero-based indices with rows
					// and columns swapped.
					int lowerRow = values.GetLowerBound(0);
					int upperRow = values.GetUpperBound(0);
					int lowerCol = values.GetLowerBound(1);
					int upperCol = values.GetUpperBound(1);
					int rowCount = upperRow - lowerRow + 1;
					object[,] transposed = new object[upperCol - lowerCol + 1, rowCount];
					for (int row = lowerRow; row <= upperRow; row++)
					{
						for (int col = lowerCol; col <= upperCol; col++)
						{
							transposed[col - lowerCol, row - lowerRow] = values[row, col];
						}
					}
					aeTable transposedTable = new aeTable(transposed, !noHeaders);
					// Each transposed column is a source row. Its format is probed in the second
					// sheet column of that row. With start B2, column 0 checks Cells[2,3], which
					// is C2.
					for (int column = 0; column < values.GetLength(0); column++)
					{
						if (transposedTable.Ae1x1jv0x(column) == 1)
						{
							continue;
						}
						Range cell = (Range)ws.Cells[startRow + column, startCol + 1];
						if (cell.NumberFormat == char.ToString('@'))
						{
							textColumns.Add(column);
						}
					}
					if (textColumns.Count > 0)
					{
						aeTable convertedTransposed = new aeTable();
						for (int index = 0; index < transposedTable.Ae5jBY2g.Count; index++)
						{
							if (transposedTable.Ae1x1jv0x(index) == 1 || textColumns.Contains(index))
							{
								convertedTransposed.addColumn(transposedTable.AeJYgQ(index), transposedTable.AeKJ2jk(index));
							}
							else if (transposedTable.Ae1x1jv0x(index) == 2)
							{
								convertedTransposed.addColumn(transposedTable.Aej5q4g8x(index), transposedTable.AeKJ2jk(index));
							}
							else if (transposedTable.Ae1x1jv0x(index) == 3)
							{
								convertedTransposed.addColumn(transposedTable.Ae1jygZ(index), transposedTable.AeKJ2jk(index));
							}
							else
							{
								convertedTransposed.Ae0x5qvx(transposedTable.AeKJ2jk(index));
							}
						}
						return convertedTransposed;
					}
					return transposedTable;
				}
				aeTable table = new aeTable(values, !noHeaders);

	            // The format is probed in the row below the start. With start B2, column 0 checks
	            // Cells[3,2], which is B3.
	            for (int column = 0; column < values.GetLength(1); column++)
				{
					if (table.Ae1x1jv0x(column) == 1)
					{
						continue;
					}
					Range cell = (Range)ws.Cells[startRow + 1, startCol + column];
					if (cell.NumberFormat == char.ToString('@'))
					{
						textColumns.Add(column);
					}
				}
				if (textColumns.Count > 0)
				{
					// Columns are appended in their original order, so indices in the rebuilt
					// table match the source table.
					aeTable converted = new aeTable();
					int count = table.Ae5jBY2g.Count;
					for (int index = 0; index < count; index++)
					{
						if (table.Ae1x1jv0x(index) == 1 || textColumns.Contains(index))
						{
							converted.addColumn(table.AeJYgQ(index), table.AeKJ2jk(index));
						}
						else if (table.Ae1x1jv0x(index) == 2)
						{
							converted.addColumn(table.Aej5q4g8x(index), table.AeKJ2jk(index));
						}
						else if (table.Ae1x1jv0x(index) == 3)
						{
							converted.addColumn(table.Ae1jygZ(index), table.AeKJ2jk(index));
						}
						else
						{
							converted.Ae0x5qvx(table.AeKJ2jk(index));
						}
					}
					return converted;
				}
				return table;
			}
			catch
			{
				return new aeTable();
			}

		}

	}
}
