// Stands in for Microsoft Excel (a host program): cell fill colours and conditional formats with their borders and fill.
namespace Microsoft.Office.Interop.Excel
{
	/// <summary>The fill of a range's cells, or of a conditional format.</summary>
	public class Interior
	{
		private readonly Range range;
		private object color;

		internal Interior(Range range) { this.range = range; }

		public dynamic Color
		{
			get => range == null ? color : range.Cells.Count == 1 ? range.sheet.Find(range.row1, range.col1)?.color : null;
			set
			{
				if (range == null) { color = value; return; }
				foreach (Range cell in range.Cells) { range.sheet.Get(cell.row1, cell.col1).color = value; }
			}
		}
	}

	/// <summary>The conditional formats applied to cells of a range, first priority first.</summary>
	public class FormatConditions
	{
		private readonly Range range;

		internal FormatConditions(Range range) { this.range = range; }

		private List<(Range Range, FormatCondition Condition)> All => range.sheet.formatConditions;

		private List<FormatCondition> Mine => All.Where(e => e.Range.row1 <= range.row2 && range.row1 <= e.Range.row2
			&& e.Range.col1 <= range.col2 && range.col1 <= e.Range.col2).Select(e => e.Condition).ToList();

		public FormatCondition Item(object Index) => Mine[Convert.ToInt32(Index) - 1];

		/// <summary>A new condition on the range, with the lowest priority.</summary>
		public FormatCondition Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null)
		{
			var condition = new FormatCondition(Type, Range.IsMissing(Formula1) ? null : Formula1.ToString());
			All.Add((range, condition));
			range.sheet.book.Saved = false;
			return condition;
		}

		/// <summary>Gives the condition added last the first priority.</summary>
		public void SetFirstPriority()
		{
			var last = All[^1];
			All.RemoveAt(All.Count - 1);
			All.Insert(0, last);
		}
	}

	public class FormatCondition
	{
		internal FormatCondition(XlFormatConditionType type, string formula)
		{
			Type = type;
			Formula1 = formula;
		}

		internal readonly XlFormatConditionType Type;
		internal readonly string Formula1;
		public Borders Borders { get; } = new();
		public Interior Interior { get; } = new(null);
	}

	public class Borders
	{
		private readonly Dictionary<XlBordersIndex, Border> borders = new();

		public Border this[XlBordersIndex Index] => borders.TryGetValue(Index, out Border b) ? b : borders[Index] = new Border();
	}

	public class Border
	{
		public dynamic LineStyle { get; set; } = XlLineStyle.xlLineStyleNone;
	}
}
