// Stands in for Microsoft Excel (a host program): a workbook's sheets in tab order.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	public class Sheets : IEnumerable
	{
		private readonly Workbook book;
		internal readonly List<Worksheet> list = new();

		internal Sheets(Workbook book) { this.book = book; }

		public int Count => list.Count;

		/// <summary>By 1-based position or by name.</summary>
		public dynamic this[object Index] => Index is string name
			? list.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("Subscript out of range: " + name)
			: list[Convert.ToInt32(Index) - 1];

		public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();

		/// <summary>Adds Count new sheets "SheetN" before Before, after After, or else before the active sheet; the last one added
		/// becomes active and is returned.</summary>
		public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
		{
			int at = !Range.IsMissing(Before) ? list.IndexOf((Worksheet)Before)
				: !Range.IsMissing(After) ? list.IndexOf((Worksheet)After) + 1
				: book.activeSheet != null ? list.IndexOf(book.activeSheet) : list.Count;
			Worksheet sheet = null;
			for (int i = 0; i < (Range.IsMissing(Count) ? 1 : Convert.ToInt32(Count)); i++)
			{
				int n = 1;
				while (list.Exists(s => string.Equals(s.Name, "Sheet" + n, StringComparison.OrdinalIgnoreCase))) { n++; }
				sheet = Insert("Sheet" + n, at++);
			}
			sheet.Activate();
			return sheet;
		}

		internal Worksheet Insert(string name, int at)
		{
			var sheet = new Worksheet(book, name);
			list.Insert(at, sheet);
			book.Saved = false;
			return sheet;
		}
	}
}
