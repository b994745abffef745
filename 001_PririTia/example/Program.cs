// Does Excel's part for the add-in and no more: opens the workbook given on the
// command line in the Excel stand-in, loads PririTia.dll through the Excel-DNA stand-in's host (which calls AutoOpen),
// calls the worksheet function PririTia.RunMacro with the macro name given (or RefreshAll) as a cell formula would,
// removes the add-in (AutoClose), saves the workbook and prints the sheets that changed and what RunMacro returned.
// The add-in's trace output (what Excel-DNA shows in its log window) is printed as it comes.
using System.Diagnostics;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: PririTiaExample WORKBOOK.xlsx [MACRO-NAME]   (the macro name defaults to RefreshAll)");
    return 2;
}
string macroName = args.Length > 1 ? args[1] : "RefreshAll";
Trace.Listeners.Add(new TextWriterTraceListener(Console.Out) { TraceOutputOptions = TraceOptions.None });
Trace.AutoFlush = true;

var excel = new Application();
Workbook workbook = excel.Workbooks.Open(args[0]);
Console.WriteLine("opened " + workbook.FullName);
Dictionary<string, Dictionary<string, string>> before = Snapshot(workbook);

AddInHost host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), excel);
Console.WriteLine("add-in classes opened (AutoOpen called): " + (host.AddIns.Count == 0 ? "none" : string.Join(", ", host.AddIns.Select(a => a.GetType().FullName))));

object returned;
try
{
    returned = host.Call("PririTia.RunMacro", macroName);
}
catch (Exception ex)
{
    // Excel shows #VALUE! when a worksheet function throws.
    returned = "#VALUE! (" + ex.GetType().Name + ": " + ex.Message + ")";
}

host.Unload();
Dictionary<string, Dictionary<string, string>> after = Snapshot(workbook);
workbook.Close(SaveChanges: true);
Console.WriteLine("saved " + Path.GetFullPath(args[0]));

int changedSheets = 0;
foreach (string sheet in before.Keys.Union(after.Keys))
{
    if (!before.TryGetValue(sheet, out var old)) { Console.WriteLine("sheet added: " + sheet + " (" + after[sheet].Count + " cells)"); changedSheets++; continue; }
    if (!after.TryGetValue(sheet, out var now)) { Console.WriteLine("sheet removed: " + sheet); changedSheets++; continue; }
    int cells = old.Keys.Union(now.Keys).Count(a => !old.TryGetValue(a, out var o) || !now.TryGetValue(a, out var n) || o != n);
    if (cells > 0) { Console.WriteLine("sheet changed: " + sheet + " (" + cells + " cells)"); changedSheets++; }
}
if (changedSheets == 0) { Console.WriteLine("no sheet changed"); }
Console.WriteLine("RunMacro returned: " + returned);
return 0;

// Every sheet's filled cells, by address.
static Dictionary<string, Dictionary<string, string>> Snapshot(Workbook book)
{
    var sheets = new Dictionary<string, Dictionary<string, string>>();
    foreach (Worksheet sheet in book.Worksheets)
    {
        var cells = new Dictionary<string, string>();
        foreach (Microsoft.Office.Interop.Excel.Range cell in sheet.UsedRange.Cells)
        {
            object value = cell.Value2;
            if (value != null) { cells[cell.get_Address(false, false)] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture); }
        }
        sheets[sheet.Name] = cells;
    }
    return sheets;
}
