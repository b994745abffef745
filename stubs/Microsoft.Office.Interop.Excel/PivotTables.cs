// Stands in for Microsoft Excel (a host program): a sheet's pivot tables, known by name from the opened file.
namespace Microsoft.Office.Interop.Excel
{
	public class PivotTables
	{
		internal readonly List<PivotTable> list = new();

		public int Count => list.Count;

		/// <summary>By 1-based position or by name.</summary>
		public PivotTable Item(object Index) => Index is string name
			? list.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
			: list[Convert.ToInt32(Index) - 1];
	}

	public class PivotTable
	{
		internal readonly string Name;
		internal DateTime refreshed;

		internal PivotTable(string name) { Name = name; }

		/// <summary>Records when the table was last refreshed (the stand-in keeps no pivot data to recompute).</summary>
		public bool RefreshTable()
		{
			refreshed = DateTime.Now;
			return true;
		}
	}
}
