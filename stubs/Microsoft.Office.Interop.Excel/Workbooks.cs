// Stands in for Microsoft Excel (a host program): the collection of open workbooks; Open reads an .xlsx file.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	public class Workbooks : IEnumerable
	{
		private readonly Application application;
		internal readonly List<Workbook> list = new();
		private int created;

		internal Workbooks(Application application) { this.application = application; }

		public int Count => list.Count;

		public Workbook this[object Index] => Index is string name
			? list.Find(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("Subscript out of range: " + name)
			: list[Convert.ToInt32(Index) - 1];

		public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();

		/// <summary>A new workbook "BookN" with one sheet.</summary>
		public Workbook Add(object Template = null)
		{
			Workbook book = New();
			book.Worksheets.Add();
			book.Saved = true;
			return book;
		}

		internal Workbook New() => Opened(new Workbook(application, "Book" + ++created));

		/// <summary>Opens an .xlsx file (values, number formats, sheet names and visibility, comments). An encrypted file fails: ClosedXML reads no encrypted workbook.</summary>
		public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
			object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
			object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
			object CorruptLoad = null)
		{
			string path = Path.GetFullPath(Filename);
			Workbook open = list.Find(w => string.Equals(w.FullName, path, StringComparison.OrdinalIgnoreCase));
			if (open != null) { open.Activate(); return open; }
			var book = new Workbook(application, Path.GetFileName(path)) { path = path };
			book.Load();
			return Opened(book, true);
		}

		private Workbook Opened(Workbook book, bool fromFile = false)
		{
			list.Add(book);
			if (fromFile) { application.OnWorkbookOpen(book); }
			book.Activate();
			book.Saved = true;
			return book;
		}
	}
}
