// Stands in for Microsoft Excel (a host program): a cell's comment.
namespace Microsoft.Office.Interop.Excel
{
	public class Comment
	{
		private readonly Cell cell;
		internal string text;

		internal Comment(Cell cell) { this.cell = cell; }

		/// <summary>Returns the comment's text; with Text, first puts it in: without Start in place of the old text, else at Start
		/// (1-based), over the old text when Overwrite is True.</summary>
		public string Text(object Text = null, object Start = null, object Overwrite = null)
		{
			if (!Range.IsMissing(Text))
			{
				string add = Text.ToString();
				if (Range.IsMissing(Start)) { text = add; }
				else
				{
					int at = Math.Clamp(Convert.ToInt32(Start) - 1, 0, text.Length);
					text = text.Substring(0, at) + add + text.Substring(Math.Min(text.Length, at + (Overwrite is true ? add.Length : 0)));
				}
			}
			return text;
		}

		public void Delete()
		{
			if (cell.comment == this) { cell.comment = null; }
		}
	}
}
