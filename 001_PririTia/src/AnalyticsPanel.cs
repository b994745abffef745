using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
namespace PririTia
{
    public partial class AnalyticsPanel : UserControl
    {
		private void ExportWorkbook() {
			string baseDir, path;
			_Workbook curWorkbook;
			bool wasSaved;
			object missing;
			Workbook b;
			Worksheet sh, targetSheet;
			object[,] oarr;
			int i;
			object cell;

   			// Cleared first so that a missing file or sheet leaves the list empty.
   			Messages.Clear();
			baseDir = AppDomain.CurrentDomain.BaseDirectory;
			path = baseDir + Runtime2.RuntimeNames.eHJNYN113(10992);

			if (File.Exists(path))
			{
				curWorkbook = app.ActiveWorkbook;
				_Worksheet activeSheet = curWorkbook.ActiveSheet;
				// This is restored after the companion workbook closes, so the user's workbook
				// keeps the saved state it had before.
				wasSaved = curWorkbook.Saved;
				if (wasSaved)
				{
					curWorkbook.Saved = false;
				}
				missing = Type.Missing;

				// Opened read-only (third argument), with the joined password as the fifth
				// argument.
				b = app.Workbooks.Open(path, missing, true, missing, string.Concat(raldaDex._792, raldaDex._554, raldaDex._764), missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

				targetSheet = null;
				foreach (object oo in b.Worksheets)
				{
					sh = (Worksheet)oo;
					if(sh.Name==raldaDex.ae)
					{
						targetSheet = sh;
						break;
					}
				}

				if (targetSheet != null)
				{
					oarr = targetSheet.UsedRange.Value2;
					if (oarr.GetLength(0) > 0)
					{
						// Value2 arrays are 1-based and only column 1 is read. Blank cells add
						// null, so row 3 lands at Messages[2].
						for (i = 1; i <= oarr.GetLength(0); i++)
						{
							cell = oarr[i, 1];
							if (cell == null)
							{
								Messages.Add(null);
							} else {
								Messages.Add(cell.ToString());
							}
						}
					}
				}

				((_Workbook)b).Close(Missing.Value, Missing.Value, Missing.Value);
				curWorkbook.Saved = wasSaved;

				if(app.Workbooks.Count==0) {
					app.Workbooks.Add(missing);
				}
			}

			if (Messages.Count==0)
			{
				MessageBox.Show(Messages[462], Messages[463]);
			}
        }

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

    }
}
