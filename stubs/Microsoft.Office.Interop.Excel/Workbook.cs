// Stands in for Microsoft Excel (a host program): a workbook held in memory; it reads and writes .xlsx files through
// ClosedXML (values, number formats, sheet names and visibility, comments) and exports its visible sheets' text as PDF.
using ClosedXML.Excel;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>The members the add-in calls through the interface name.</summary>
	public interface _Workbook
	{
		string Name { get; }
		string FullName { get; }
		Sheets Worksheets { get; }
		dynamic ActiveSheet { get; }
		bool Excel8CompatibilityMode { get; }
		bool Saved { get; set; }
		void Activate();
		void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
		void SaveCopyAs(object Filename);
		void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null,
			object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null);
	}

	public class Workbook : _Workbook
	{
		internal readonly Application application;
		internal string path;
		internal Worksheet activeSheet;
		internal readonly Dictionary<string, Range> names = new(StringComparer.OrdinalIgnoreCase);

		internal Workbook(Application application, string name)
		{
			this.application = application;
			Name = name;
			Worksheets = new Sheets(this);
		}

		public string Name { get; private set; }
		public string FullName => path ?? Name;
		public Sheets Worksheets { get; }
		public Sheets Sheets => Worksheets;
		public dynamic ActiveSheet => activeSheet;
		public bool Excel8CompatibilityMode => FullName.EndsWith(".xls", StringComparison.OrdinalIgnoreCase);
		public bool Saved { get; set; }

		public void Activate()
		{
			if (application.activeWorkbook == this) { return; }
			application.activeWorkbook = this;
			application.OnWorkbookActivate(this);
		}

		/// <summary>Saves first when SaveChanges is True (to Filename when one is given); then the workbook is no longer open.</summary>
		public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
		{
			if (application.OnWorkbookBeforeClose(this)) { return; }
			if (SaveChanges is true)
			{
				if (!Range.IsMissing(Filename)) { path = Path.GetFullPath(Filename.ToString()); Name = Path.GetFileName(path); }
				Write(path ?? Path.GetFullPath(Name + ".xlsx"));
			}
			application.Workbooks.list.Remove(this);
			if (application.activeWorkbook == this) { application.activeWorkbook = application.Workbooks.list.LastOrDefault(); }
		}

		public void SaveCopyAs(object Filename) => Write(Path.GetFullPath(Filename.ToString()));

		/// <summary>Writes the text of each visible sheet's used range, row by row, to a PDF file.</summary>
		public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null,
			object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null)
		{
			var pdf = new PdfDocumentBuilder();
			var font = pdf.AddStandard14Font(Standard14Font.Helvetica);
			foreach (Worksheet sheet in Worksheets.list.Where(s => s.Visible == XlSheetVisibility.xlSheetVisible))
			{
				var lines = new List<string> { sheet.Name, string.Empty };
				Range used = sheet.UsedRange;
				for (int r = used.row1; r <= used.row2; r++)
				{
					lines.Add(string.Join("    ", Enumerable.Range(used.col1, used.col2 - used.col1 + 1).Select(c => Range.TextOf(sheet.Find(r, c)))));
				}
				for (int first = 0; first < lines.Count; first += 60)
				{
					var page = pdf.AddPage(PageSize.A4);
					double y = 800;
					foreach (string line in lines.Skip(first).Take(60))
					{
						// The standard font writes Latin-1 text only.
						string text = new string(line.Select(ch => ch >= ' ' && ch <= '~' || ch >= '\u00a0' && ch <= '\u00ff' ? ch : '?').ToArray());
						if (text.Length > 0) { page.AddText(text, 9, new PdfPoint(36, y), font); }
						y -= 12.5;
					}
				}
			}
			File.WriteAllBytes(Filename.ToString(), pdf.Build());
		}

		internal void Load()
		{
			using var xl = new XLWorkbook(path);
			foreach (IXLWorksheet xs in xl.Worksheets)
			{
				Worksheet sheet = Worksheets.Insert(xs.Name, Worksheets.Count);
				sheet.Visible = xs.Visibility switch
				{
					XLWorksheetVisibility.Hidden => XlSheetVisibility.xlSheetHidden,
					XLWorksheetVisibility.VeryHidden => XlSheetVisibility.xlSheetVeryHidden,
					_ => XlSheetVisibility.xlSheetVisible,
				};
				foreach (IXLCell xc in xs.CellsUsed(XLCellsUsedOptions.Contents | XLCellsUsedOptions.NormalFormats | XLCellsUsedOptions.Comments))
				{
					Cell cell = sheet.Get(xc.Address.RowNumber, xc.Address.ColumnNumber);
					XLCellValue v = xc.Value;
					cell.value = v.Type switch
					{
						XLDataType.Boolean => v.GetBoolean(),
						XLDataType.Number => v.GetNumber(),
						XLDataType.Text => v.GetText(),
						XLDataType.DateTime => v.GetDateTime(),
						XLDataType.TimeSpan => v.GetTimeSpan().TotalDays,
						XLDataType.Error => v.ToString(),
						_ => null,
					};
					string format = xc.Style.NumberFormat.Format;
					cell.numberFormat = !string.IsNullOrEmpty(format) ? format : xc.Style.NumberFormat.NumberFormatId == 49 ? "@" : "General";
					if (xc.HasComment) { cell.comment = new Comment(cell) { text = xc.GetComment().Text }; }
				}
				foreach (IXLPivotTable pivot in xs.PivotTables) { sheet.pivotTables.list.Add(new PivotTable(pivot.Name)); }
				if (xs.TabActive) { activeSheet = sheet; }
			}
			activeSheet ??= Worksheets.list.FirstOrDefault();
		}

		internal void Write(string file)
		{
			using var xl = new XLWorkbook();
			foreach (Worksheet sheet in Worksheets.list)
			{
				IXLWorksheet xs = xl.Worksheets.Add(sheet.Name);
				xs.Visibility = sheet.Visible switch
				{
					XlSheetVisibility.xlSheetHidden => XLWorksheetVisibility.Hidden,
					XlSheetVisibility.xlSheetVeryHidden => XLWorksheetVisibility.VeryHidden,
					_ => XLWorksheetVisibility.Visible,
				};
				xs.TabActive = sheet == activeSheet;
				foreach (var (at, cell) in sheet.cells)
				{
					IXLCell xc = xs.Cell(at.Row, at.Column);
					xc.Value = cell.value switch
					{
						double d => d,
						bool b => b,
						DateTime t => t,
						string s => s,
						_ => Blank.Value,
					};
					if (cell.numberFormat != "General") { xc.Style.NumberFormat.Format = cell.numberFormat; }
					if (cell.comment != null) { xc.CreateComment().AddText(cell.comment.text); }
				}
			}
			xl.SaveAs(file);
		}
	}
}
