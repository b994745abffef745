using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia
{
	// CLASS TO PROCESS EXCEL DATA
	internal partial class WorkbookModel
	{
		#region "ReadSheetInto"
		/// <summary>
		/// Reads the table on the named worksheet into the given data set, column by column,
		/// taking the first row as the headers.
		/// </summary>
		internal void ReadSheetInto(DataFrame table, string sheetName)
		{
			// Clear first so a missing sheet or a read error leaves an empty table rather than the
			// previous data.
			table.Clear();

			try
			{
				Excel.Worksheet worksheet;

				#region "get active sheet"

				try
				{
					// The Worksheets indexer throws for an unknown name, so the catch turns that
					// into null.
					worksheet = ExcelWorkbook.Worksheets[sheetName];
				}
				catch
				{
					worksheet = null;
				}

				if (worksheet == null)
					return; // not a worksheet
				#endregion

				#region "Determine used range"
				Excel.Range usedRange = worksheet.UsedRange; // get used range of worksheet

				int firstRow = usedRange.Row; // get top left row ID
				int firstColumn = usedRange.Column; // get top left column ID

				// lastRow and lastColumn are absolute sheet positions: a used range at row 3 with
				// 5 rows gives lastRow 7.
				int lastRow = firstRow - 1 + Convert.ToInt32((long)usedRange.Rows.CountLarge);
				int lastColumn = firstColumn - 1 + usedRange.Columns.Count;
				#endregion

				#region "Find Headers of Query"

				// Headers are always read from row 1, column 1, whatever the used range's top-left
				// corner.
				for (int column = 1; column <= lastColumn; column++)
				{
					Excel.Range cell = worksheet.Cells[1, column];

					if (cell.Value == null)
						break; // break when table ends

					if (string.IsNullOrEmpty(cell.Value.ToString()))
						break; // also break when table ends (but not explicitly but empty)

					string header = null;

					if (cell.Value is DateTime)
					{ // convert datetime format
						header = ((DateTime)cell.Value).ToString("yyyy-MM-dd");
					}
					else if (cell.Value is String)
					{
						header = cell.Value;
					}
					else
					{
						header = cell.Value.ToString();
					}

					int headerRow = 1;
					int firstDataRow = 2;

					List<string> values = new List<string>();


					for (int row = firstDataRow; row <= lastRow; row++)
					{
						cell = worksheet.Cells[row, column];

						string value = null;

						if (cell.Value is DateTime)
						{ // convert datetime format
							value = ((DateTime)cell.Value).ToString("yyyy-MM-dd");
						}
						else if (cell.Value is String)
						{
							value = cell.Value;
						}
						else if (cell.Value != null)
						{
							value = cell.Value.ToString();
						}

						// Empty cells are added as null so that list index 0 stays row 2, index 1
						// row 3, and so on.
						values.Add(value);
					}

					// Keys are zero-based column indexes.
					table.AekqZX.Add(column - 1, values);

					if (values.Count > table.RowCount)
						table.RowCount = values.Count;
					table.ColumnTypeCodes.Add(column - 1, headerRow);
					table.ColumnNames.Add(column - 1, header.Trim());
				}

				// On an error this is skipped, leaving the columns read so far.
				table.PadToLongestColumn();

				#endregion
			}
			catch
			{ // Restricted return on error
			}
		}
		#endregion
	}
}
