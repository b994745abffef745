/*
 * Finds or creates worksheets in the open Excel workbook through Office interop and writes the
 * pane's current table onto one. GetOrAddSheet matches names ignoring case and appends a missing
 * sheet at the end. PrepareStepResultsSheet clears and reuses a fixed-name sheet, or inserts one
 * at the front. WriteCurrentTable returns null on success or a message string on failure.
 */
using System;
using System.Drawing;

namespace PririTia
{
	internal partial class WorkbookModel
	{
		internal Microsoft.Office.Interop.Excel._Worksheet GetOrAddSheet(string sheetName)
		{
			Microsoft.Office.Interop.Excel._Worksheet result = null;
			// Interop failures are swallowed, so the caller gets null, or a new sheet that keeps
			// Excel's default name if setting the name failed.
			try
			{
				foreach (object item in ExcelWorkbook.Worksheets)
				{
					if (!(item is null))
					{
						Microsoft.Office.Interop.Excel._Worksheet sheet = (item as Microsoft.Office.Interop.Excel._Worksheet);
						if (sheet != null)
						{
							string currentName = sheet?.Name;
							if (!string.IsNullOrEmpty(currentName) && currentName.Equals(sheetName, StringComparison.CurrentCultureIgnoreCase))
							{
								result = sheet;
								break;
							}
						}
					}
				}
				if (result is null)
				{
					// Interop collections are 1-based, so Count indexes the last sheet, and
					// passing it as After appends the new sheet.
					result = (Microsoft.Office.Interop.Excel.Worksheet)ExcelWorkbook.Worksheets.Add(System.Reflection.Missing.Value, ExcelWorkbook.Worksheets[ExcelWorkbook.Worksheets.Count]);
					result.Name = sheetName;
				}
			}
			catch
			{
			}
			return result;
		}

		internal string WriteCurrentTable(Microsoft.Office.Interop.Excel._Worksheet sh)
		{
			aeTable table = ownerPane.NamedTables["ᴁ Current Table"];
			if (table != null)
			{
				object[,] values = table.ToSheetArray(true, false);
				int rows = values.GetLength(0);
				int cols = values.GetLength(1);
				if (rows > 0 && cols > 0)
				{
					Microsoft.Office.Interop.Excel.Range topLeft = (Microsoft.Office.Interop.Excel.Range)sh.Cells[1, 1];
					Microsoft.Office.Interop.Excel.Range bottomRight = (Microsoft.Office.Interop.Excel.Range)sh.Cells[rows, cols];
					Microsoft.Office.Interop.Excel.Range destination = sh.Range[topLeft, bottomRight];
					// Row 2 gets text format ('@') before the write, so Excel keeps those entries
					// as typed.
					sh.Range[(Microsoft.Office.Interop.Excel.Range)sh.Cells[2, 1], (Microsoft.Office.Interop.Excel.Range)sh.Cells[2, cols]].NumberFormat = char.ToString('@');
					for (int c = 0; c < cols; c++)
					{
						// Only columns whose type code is 1 get text format from row 3 downward.
						if (table.GetColumnType(c) == 1)
						{
							sh.Range[(Microsoft.Office.Interop.Excel.Range)sh.Cells[3, 1 + c], (Microsoft.Office.Interop.Excel.Range)sh.Cells[2 + rows - 1, 1 + c]].NumberFormat = char.ToString('@');
						}
					}
					try
					{
						// Otherwise the property named by aeCore.g[634] is set by late binding,
						// with aeCore.Ae8jJwb as the culture argument.
						if (aeCore.Ae8jJwb is null)
						{
							destination.Value = values;
						}
						else
						{
							destination.GetType().InvokeMember(aeCore.g[634], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.SetProperty, null, destination, new object[] { values }, aeCore.Ae8jJwb);
						}
						return null;
					}
					catch (Exception ex)
					{
						if (ex.Message.Contains(aeCore.g[1387]))
						{
							return aeCore.g[1388];
						}
						return aeCore.g[1389];
					}
					finally
					{
						// This shading runs after either return value is chosen, so rows 2 to the
						// last row turn green even when the write failed.
						topLeft = (Microsoft.Office.Interop.Excel.Range)sh.Cells[2, 1];
						destination = sh.Range[topLeft, bottomRight];
						destination.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(204, 255, 204));
						topLeft = null;
						bottomRight = null;
						destination = null;
					}
				}
			}
			return null;
		}

		internal Microsoft.Office.Interop.Excel._Worksheet PrepareStepResultsSheet()
		{
			foreach (object item in ExcelWorkbook.Worksheets)
			{
				if (!(item is null))
				{
					Microsoft.Office.Interop.Excel._Worksheet sheet = (item as Microsoft.Office.Interop.Excel._Worksheet);
					// This name match is exact and case-sensitive.
					if (!(sheet is null) && sheet.Name.Equals("ᴁ Step Results"))
					{
						try
						{
							sheet.UsedRange.Clear();
							return sheet;
						}
						catch
						{
						}
						return sheet;
					}
				}
			}
			try
			{
				// Passing the first sheet as Before puts the new sheet at the front.
				Microsoft.Office.Interop.Excel.Worksheet newSheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelWorkbook.Worksheets.Add(ExcelWorkbook.Worksheets[1], System.Type.Missing);
				newSheet.Name = "ᴁ Step Results";
				return newSheet;
			}
			catch
			{
			}
			return null;
		}
	}
}
