// Stands in for Microsoft Excel (a host program): a worksheet holding its cells in memory, its visibility, selection,
// conditional formats and pivot tables.
namespace Microsoft.Office.Interop.Excel
{
	/// <summary>The members the add-in calls through the interface name.</summary>
	public interface _Worksheet
	{
		string Name { get; set; }
		Range Cells { get; }
		Worksheet.RangeProperty Range { get; }
		Range UsedRange { get; }
		XlSheetVisibility Visible { get; set; }
		dynamic Parent { get; }
		Range get_Range(object Cell1, object Cell2 = null);
		void Activate();
		void Delete();
		void Move(object Before = null, object After = null);
		dynamic PivotTables(object Index = null);
	}

	/// <summary>What Excel keeps for one cell.</summary>
	internal sealed class Cell
	{
		internal object value;
		internal string numberFormat = "General";
		internal Comment comment;
		internal object color;

		internal bool IsEmpty => value == null && numberFormat == "General" && comment == null && color == null;
	}

	public class Worksheet : _Worksheet
	{
		internal const int MaxRow = 1048576, MaxColumn = 16384;

		internal Workbook book;
		internal readonly Dictionary<(int Row, int Column), Cell> cells = new();
		internal readonly List<(Range Range, FormatCondition Condition)> formatConditions = new();
		internal readonly PivotTables pivotTables = new();
		internal Range selection;
		private string name;

		internal Worksheet(Workbook book, string name)
		{
			this.book = book;
			this.name = name;
			selection = new Range(this, 1, 1, 1, 1);
			Range = new RangeProperty(this);
		}

		/// <summary>Lets <c>sheet.Range["A1"]</c> and <c>sheet.Range[cell1, cell2]</c> read as in Excel.</summary>
		public sealed class RangeProperty
		{
			private readonly Worksheet sheet;
			internal RangeProperty(Worksheet sheet) { this.sheet = sheet; }
			public Range this[object Cell1, object Cell2 = null] => sheet.get_Range(Cell1, Cell2);
		}

		public string Name { get => name; set { name = value; book.Saved = false; } }
		public XlSheetVisibility Visible { get; set; } = XlSheetVisibility.xlSheetVisible;
		public dynamic Parent => book;
		public RangeProperty Range { get; }
		public Range Cells => new(this, 1, 1, MaxRow, MaxColumn);

		/// <summary>From A1 (when the sheet is empty) or the first filled cell to the last, as Excel reports it.</summary>
		public Range UsedRange
		{
			get
			{
				var used = cells.Where(c => !c.Value.IsEmpty).Select(c => c.Key).ToList();
				return used.Count == 0 ? new(this, 1, 1, 1, 1)
					: new(this, used.Min(c => c.Row), used.Min(c => c.Column), used.Max(c => c.Row), used.Max(c => c.Column));
			}
		}

		/// <summary>An address ("A1", "$A$1:B2", "A:C", "2:4", "Sheet2!A1", "A1,C3") or a range; with Cell2, the block spanning both.</summary>
		public Range get_Range(object Cell1, object Cell2 = null)
		{
			Range first = Cell1 as Range ?? Excel.Range.Parse(this, Cell1.ToString());
			if (Excel.Range.IsMissing(Cell2)) { return first; }
			Range second = Cell2 as Range ?? Excel.Range.Parse(this, Cell2.ToString());
			return new(first.sheet, Math.Min(first.row1, second.row1), Math.Min(first.col1, second.col1),
				Math.Max(first.row2, second.row2), Math.Max(first.col2, second.col2));
		}

		public void Activate()
		{
			book.activeSheet = this;
			book.Activate();
		}

		public void Select(object Replace = null) => Activate();

		/// <summary>Removes the sheet; the sheet next to it becomes active.</summary>
		public void Delete()
		{
			int at = book.Worksheets.list.IndexOf(this);
			book.Worksheets.list.Remove(this);
			book.Saved = false;
			if (book.activeSheet == this) { book.activeSheet = book.Worksheets.list.ElementAtOrDefault(Math.Max(0, at - 1)); }
		}

		/// <summary>Moves the sheet before or after another sheet (of any open workbook), or without either into a new workbook.</summary>
		public void Move(object Before = null, object After = null)
		{
			Delete();
			if (Excel.Range.IsMissing(Before) && Excel.Range.IsMissing(After))
			{
				book = book.application.Workbooks.New();
				book.Worksheets.list.Add(this);
			}
			else
			{
				var target = (Worksheet)(Excel.Range.IsMissing(Before) ? After : Before);
				book = target.book;
				book.Worksheets.list.Insert(book.Worksheets.list.IndexOf(target) + (Excel.Range.IsMissing(Before) ? 1 : 0), this);
			}
			book.Saved = false;
			Activate();
		}

		/// <summary>Without Index the sheet's pivot tables, else the one at Index.</summary>
		public dynamic PivotTables(object Index = null) => Excel.Range.IsMissing(Index) ? pivotTables : pivotTables.Item(Index);

		internal Cell Find(int row, int column) => cells.GetValueOrDefault((row, column));

		internal Cell Get(int row, int column)
		{
			if (!cells.TryGetValue((row, column), out Cell cell)) { cells[(row, column)] = cell = new Cell(); }
			return cell;
		}
	}
}
