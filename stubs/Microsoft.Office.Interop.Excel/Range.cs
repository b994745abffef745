// Stands in for Microsoft Excel (a host program): a block of cells on a worksheet (or the cells SpecialCells picked),
// reading and writing the worksheet's cells as Excel does.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
	public class Range : IEnumerable
	{
		private enum Kind { Cells, Rows, Columns }

		internal readonly Worksheet sheet;
		internal readonly int row1, col1, row2, col2;
		private readonly Kind kind;
		private readonly List<(int Row, int Column)> picked;

		internal Range(Worksheet sheet, int row1, int col1, int row2, int col2) : this(sheet, row1, col1, row2, col2, Kind.Cells, null) { }

		private Range(Worksheet sheet, int row1, int col1, int row2, int col2, Kind kind, List<(int, int)> picked)
		{
			if (row1 < 1 || col1 < 1 || row2 > Worksheet.MaxRow || col2 > Worksheet.MaxColumn) { throw new COMException("The range is outside the sheet."); }
			(this.sheet, this.row1, this.col1, this.row2, this.col2, this.kind, this.picked) = (sheet, row1, col1, row2, col2, kind, picked);
		}

		private int Height => row2 - row1 + 1;
		private int Width => col2 - col1 + 1;
		private Range With(Kind k) => new(sheet, row1, col1, row2, col2, k, picked);

		public Worksheet Worksheet => sheet;
		public int Row => row1;
		public int Column => col1;
		public Range Cells => With(Kind.Cells);
		public Range Rows => With(Kind.Rows);
		public Range Columns => With(Kind.Columns);
		public Range EntireColumn => new(sheet, 1, col1, Worksheet.MaxRow, col2);
		public int Count => (int)Math.Min(int.MaxValue, (long)CountLarge);
		public dynamic CountLarge => kind == Kind.Rows ? Height : kind == Kind.Columns ? Width : picked?.Count ?? (long)Height * Width;

		/// <summary>One argument: the n-th row, column or cell (left to right, then down); two: the cell at that row and column
		/// counted from the top-left cell (the column may be given by letters).</summary>
		public dynamic this[object RowIndex, object ColumnIndex = null]
		{
			get
			{
				if (!IsMissing(ColumnIndex))
				{
					int r = row1 + Convert.ToInt32(RowIndex) - 1, c = col1 + ColumnNumber(ColumnIndex) - 1;
					return new Range(sheet, r, c, r, c);
				}
				int n = Convert.ToInt32(RowIndex) - 1;
				if (kind == Kind.Rows) { return new Range(sheet, row1 + n, col1, row1 + n, col2); }
				if (kind == Kind.Columns) { return new Range(sheet, row1, col1 + n, row2, col1 + n); }
				if (picked != null) { return new Range(sheet, picked[n].Row, picked[n].Column, picked[n].Row, picked[n].Column); }
				return new Range(sheet, row1 + n / Width, col1 + n % Width, row1 + n / Width, col1 + n % Width);
			}
			set { ((Range)this[RowIndex, ColumnIndex]).Value = value; }
		}

		public IEnumerator GetEnumerator()
		{
			if (kind == Kind.Rows) { for (int i = 1; i <= Height; i++) { yield return this[i]; } }
			else if (kind == Kind.Columns) { for (int i = 1; i <= Width; i++) { yield return this[i]; } }
			else { foreach (var (r, c) in Positions()) { yield return new Range(sheet, r, c, r, c); } }
		}

		/// <summary>One cell's value, or a 1-based object[rows, columns] for a block; dates as DateTime.</summary>
		public dynamic Value { get => Read(false); set => Write(value); }

		/// <summary>As Value, with dates as serial numbers.</summary>
		public dynamic Value2 { get => Read(true); set => Write(value); }

		public dynamic get_Value(object RangeValueDataType = null) => Read(false);

		/// <summary>The text the cell shows; for a block, the text when all cells show the same, else null.</summary>
		public dynamic Text => Same(c => TextOf(c));

		public dynamic NumberFormat
		{
			get => Same(c => c?.numberFormat ?? "General");
			set { foreach (var (r, c) in Positions()) { sheet.Get(r, c).numberFormat = value?.ToString() ?? "General"; } }
		}

		/// <summary>Gives the range a workbook name; a name given again moves to this range.</summary>
		public dynamic Name
		{
			set { sheet.book.names[value.ToString()] = this; sheet.book.Saved = false; }
		}

		public Interior Interior => new(this);
		public FormatConditions FormatConditions => new(this);
		public Comment Comment => sheet.Find(row1, col1)?.comment;

		/// <summary>Gives the top-left cell a comment; Excel refuses a second one.</summary>
		public Comment AddComment(object Text = null)
		{
			Cell cell = sheet.Get(row1, col1);
			if (cell.comment != null) { throw new COMException("The cell already has a comment."); }
			cell.comment = new Comment(cell) { text = IsMissing(Text) ? string.Empty : Text.ToString() };
			sheet.book.Saved = false;
			return cell.comment;
		}

		/// <summary>The cells of the range that hold a comment; Excel raises an error when there are none.</summary>
		public Range SpecialCells(XlCellType Type, object Value = null)
		{
			var found = Positions(existingOnly: true).Where(p => sheet.Find(p.Row, p.Column)?.comment != null).ToList();
			if (found.Count == 0) { throw new COMException("No cells were found."); }
			return new Range(sheet, found.Min(p => p.Row), found.Min(p => p.Column), found.Max(p => p.Row), found.Max(p => p.Column), Kind.Cells, found);
		}

		public string Address => get_Address();

		/// <summary>"$A$1:$B$2" (RowAbsolute/ColumnAbsolute false drop the $); External adds "[Book]Sheet!".</summary>
		public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
			object External = null, object RelativeTo = null)
		{
			string rowMark = RowAbsolute is false ? string.Empty : "$", colMark = ColumnAbsolute is false ? string.Empty : "$";
			string Block(int r1, int c1, int r2, int c2)
			{
				if (r1 == 1 && r2 == Worksheet.MaxRow) { return colMark + ColumnName(c1) + ":" + colMark + ColumnName(c2); }
				if (c1 == 1 && c2 == Worksheet.MaxColumn) { return rowMark + r1 + ":" + rowMark + r2; }
				string first = colMark + ColumnName(c1) + rowMark + r1;
				return r1 == r2 && c1 == c2 ? first : first + ":" + colMark + ColumnName(c2) + rowMark + r2;
			}
			string address = picked == null ? Block(row1, col1, row2, col2) : string.Join(",", picked.Select(p => Block(p.Row, p.Column, p.Row, p.Column)));
			return External is true ? "'[" + sheet.book.Name + "]" + sheet.Name + "'!" + address : address;
		}

		public void Activate()
		{
			sheet.Activate();
			sheet.selection = this;
			sheet.book.application.OnSheetSelectionChange(sheet, this);
		}

		public void Select() => Activate();

		/// <summary>Empties the cells: values, formats and comments.</summary>
		public void Clear()
		{
			foreach (var p in Positions(existingOnly: true)) { sheet.cells.Remove(p); }
			sheet.book.Saved = false;
		}

		/// <summary>Empties the values; formats and comments stay.</summary>
		public void ClearContents()
		{
			foreach (var (r, c) in Positions(existingOnly: true)) { sheet.Find(r, c).value = null; }
			sheet.book.Saved = false;
		}

		/// <summary>Removes the cells: whole columns shift the cells on their right left, whole rows shift the cells below up,
		/// other blocks shift up (or left with Shift xlToLeft, -4159).</summary>
		public void Delete(object Shift = null)
		{
			bool left = row1 == 1 && row2 == Worksheet.MaxRow || !(col1 == 1 && col2 == Worksheet.MaxColumn) && Shift is int s && s == -4159;
			var moved = sheet.cells.Where(e => left ? e.Key.Row >= row1 && e.Key.Row <= row2 && e.Key.Column >= col1
				: e.Key.Column >= col1 && e.Key.Column <= col2 && e.Key.Row >= row1).ToList();
			foreach (var e in moved) { sheet.cells.Remove(e.Key); }
			foreach (var e in moved)
			{
				if (left && e.Key.Column > col2) { sheet.cells[(e.Key.Row, e.Key.Column - Width)] = e.Value; }
				if (!left && e.Key.Row > row2) { sheet.cells[(e.Key.Row - Height, e.Key.Column)] = e.Value; }
			}
			sheet.book.Saved = false;
		}

		private object Read(bool serialDates)
		{
			object Of(int r, int c)
			{
				object v = sheet.Find(r, c)?.value;
				return serialDates && v is DateTime d ? d.ToOADate() : v;
			}
			if (picked == null && (Height > 1 || Width > 1))
			{
				var values = (object[,])Array.CreateInstance(typeof(object), new[] { Height, Width }, new[] { 1, 1 });
				for (int r = 1; r <= Height; r++) { for (int c = 1; c <= Width; c++) { values[r, c] = Of(row1 + r - 1, col1 + c - 1); } }
				return values;
			}
			return Of(row1, col1);
		}

		/// <summary>A scalar fills every cell; an array fills the block from its first element on (a one-dimensional array
		/// is one row); cells beyond the array get #N/A.</summary>
		private void Write(object value)
		{
			foreach (var (r, c) in Positions())
			{
				object v = value;
				if (value is Array a)
				{
					int i = r - row1, j = c - col1;
					bool inside = a.Rank == 1 ? i == 0 && j < a.Length : i < a.GetLength(0) && j < a.GetLength(1);
					v = !inside ? "#N/A" : a.Rank == 1 ? a.GetValue(a.GetLowerBound(0) + j) : a.GetValue(a.GetLowerBound(0) + i, a.GetLowerBound(1) + j);
				}
				Store(sheet.Get(r, c), v);
			}
			sheet.book.Saved = false;
		}

		/// <summary>As Excel takes a value: numbers become double; text that reads as a number or TRUE/FALSE becomes one unless the
		/// cell is formatted as text ("@") or the text starts with an apostrophe; empty text empties the cell.</summary>
		private static void Store(Cell cell, object v)
		{
			if (v is string s && s.Length > 0 && cell.numberFormat != "@")
			{
				if (s[0] == '\'') { v = s.Substring(1); }
				else if (double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double d)) { v = d; }
				else if (bool.TryParse(s, out bool b)) { v = b; }
			}
			cell.value = v switch
			{
				null or "" => null,
				Missing or DBNull => null,
				string or bool or DateTime => v,
				double or float or decimal or int or long or short or byte or uint or ulong or ushort or sbyte => Convert.ToDouble(v),
				_ => v.ToString(),
			};
		}

		internal static string TextOf(Cell cell)
		{
			object v = cell?.value;
			string format = cell?.numberFormat ?? "General";
			return v switch
			{
				null => string.Empty,
				bool b => b ? "TRUE" : "FALSE",
				double d when format != "General" && format != "@" => d.ToString(format, CultureInfo.CurrentCulture),
				DateTime t => t.TimeOfDay == TimeSpan.Zero ? t.ToShortDateString() : t.ToString(CultureInfo.CurrentCulture),
				IFormattable f => f.ToString(null, CultureInfo.CurrentCulture),
				_ => v.ToString(),
			};
		}

		private object Same(Func<Cell, object> of)
		{
			var all = Positions().Select(p => of(sheet.Find(p.Row, p.Column))).Distinct().Take(2).ToList();
			return all.Count == 1 ? all[0] : null;
		}

		/// <summary>The cells of the range, row by row; existingOnly keeps to the cells the sheet holds.</summary>
		private IEnumerable<(int Row, int Column)> Positions(bool existingOnly = false)
		{
			if (picked != null) { return picked; }
			if (existingOnly)
			{
				return sheet.cells.Keys.Where(k => k.Row >= row1 && k.Row <= row2 && k.Column >= col1 && k.Column <= col2)
					.OrderBy(k => k.Row).ThenBy(k => k.Column).ToList();
			}
			return Enumerable.Range(row1, Height).SelectMany(r => Enumerable.Range(col1, Width).Select(c => (r, c)));
		}

		internal static bool IsMissing(object o) => o == null || o is Missing;

		internal static string ColumnName(int column)
		{
			string name = string.Empty;
			for (; column > 0; column = (column - 1) / 26) { name = (char)('A' + (column - 1) % 26) + name; }
			return name;
		}

		private static int ColumnNumber(object column) => column is string letters
			? letters.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1)
			: Convert.ToInt32(column);

		/// <summary>Reads an A1-style address: "A1", "$A$1:B2", "A:C", "2:4", with an optional "Sheet!" (or "'My sheet'!") in front;
		/// comma-separated parts give the cells of all parts.</summary>
		internal static Range Parse(Worksheet sheet, string address)
		{
			int bang = address.LastIndexOf('!');
			if (bang >= 0)
			{
				string name = address.Substring(0, bang).Trim('\'');
				sheet = (Worksheet)sheet.book.Worksheets[name.Substring(name.IndexOf(']') + 1)];
				address = address.Substring(bang + 1);
			}
			var parts = address.Replace("$", string.Empty).Split(',').Select(p => Block(sheet, p.Trim())).ToList();
			if (parts.Count == 1) { return parts[0]; }
			var cells = parts.SelectMany(p => p.Positions()).Distinct().ToList();
			return new Range(sheet, cells.Min(p => p.Row), cells.Min(p => p.Column), cells.Max(p => p.Row), cells.Max(p => p.Column), Kind.Cells, cells);
		}

		private static Range Block(Worksheet sheet, string part)
		{
			var ends = part.Split(':').Select(e => Regex.Match(e, "^([A-Za-z]{0,3})([0-9]{0,7})$")).ToList();
			if (ends.Count > 2 || ends.Any(m => !m.Success || m.Length == 0)) { throw new COMException("Not a range address: " + part); }
			var a = ends[0]; var b = ends[^1];
			int Col(Match m, int whole) => m.Groups[1].Length > 0 ? ColumnNumber(m.Groups[1].Value) : whole;
			int Row(Match m, int whole) => m.Groups[2].Length > 0 ? int.Parse(m.Groups[2].Value) : whole;
			return new Range(sheet, Row(a, 1), Col(a, 1), Row(b, Worksheet.MaxRow), Col(b, Worksheet.MaxColumn));
		}
	}
}
