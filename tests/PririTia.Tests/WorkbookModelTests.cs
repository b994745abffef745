using System.Text;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The pane's workbook model (WorkbookModel) on a workbook of the Excel stand-in, with the add-in loaded as Excel-DNA
    /// loads it: macros kept as columns of the add-in's very hidden sheet, and the workbook exported as PDF. The model
    /// is made without its pane (WPF), which these jobs do not reach.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class WorkbookModelTests
    {
        private static readonly Application Excel = new Application();
        private static readonly AddInHost Host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), Excel);

        private static Worksheet Sheet(Workbook workbook, string name) =>
            workbook.Worksheets.Cast<Worksheet>().SingleOrDefault(s => s.Name == name);

        [Fact]
        public async Task Macros_are_kept_as_columns_of_the_very_hidden_macros_sheet_read_back_and_removed()
        {
            Assert.NotNull(Host);
            Workbook workbook = Excel.Workbooks.Add();
            WorkbookModel model = new WorkbookModel(null, workbook);
            CancellationTokenSource cts = new CancellationTokenSource();
            List<List<string>> weekly = new() { new() { "set worksheet=Sales", "FUNCTION Top" }, new() { "set rows=10" } };

            Assert.Null(await model.AeQ5jK8g("Weekly", weekly, cts));
            Assert.Null(await model.AeQ5jK8g("Daily", new() { new() { "set worksheet=Days" } }, cts));

            Worksheet macros = Sheet(workbook, "ᴁ PririTia Macros");
            Assert.Equal(XlSheetVisibility.xlSheetVeryHidden, macros.Visible);
            object[,] cells = macros.UsedRange.Value2;
            Assert.Equal(new object[] { "Weekly", "set worksheet=Sales", "FUNCTION Top", "set rows=10" }, Enumerable.Range(1, 4).Select(r => cells[r, 1]));
            Assert.Equal(new object[] { "Daily", "set worksheet=Days" }, Enumerable.Range(1, 2).Select(r => cells[r, 2]));
            Assert.Equal(new List<int> { 1 }, await model.Ae0bY("Daily", cts));

            // Read back from the sheet: each stored line comes back in order under its macro.
            Assert.False(await model.ReloadMacrosAsync(cts));
            Assert.Equal(new[] { "Weekly", "Daily" }, model.Aej1qQz.Keys);
            Assert.Equal(weekly.SelectMany(b => b), model.Aej1qQz["Weekly"].SelectMany(b => b));

            // Removing a macro deletes its column; removing the last one deletes the sheet.
            await model.AeY6gB("Weekly", cts);
            Assert.Equal("Daily", ((Range)Sheet(workbook, "ᴁ PririTia Macros").Cells[1, 1]).Value2);
            await model.AeY6gB("Daily", cts);
            Assert.Null(Sheet(workbook, "ᴁ PririTia Macros"));
        }

        [Fact]
        public async Task Pdf_export_hides_the_add_in_sheets_first_and_reports_a_failed_write()
        {
            Assert.NotNull(Host);
            Workbook workbook = Excel.Workbooks.Add();
            ((Worksheet)workbook.Worksheets[1]).Range["A1"].Value2 = "Totals";
            Worksheet helper = (Worksheet)workbook.Worksheets.Add(Type.Missing, workbook.Worksheets[1]);
            helper.Name = "ᴁ Scratch";
            WorkbookModel model = new WorkbookModel(null, workbook);
            string folder = Directory.CreateTempSubdirectory("priritia-pdf").FullName;
            string pdf = Path.Combine(folder, "report.pdf");
            try
            {
                Assert.Null(await model.Ae7x6q5qY(pdf, false, true, new CancellationTokenSource()));

                Assert.Equal(XlSheetVisibility.xlSheetHidden, helper.Visible);
                Assert.Contains("ᴁ Scratch", model.HiddenSheetNames);
                Assert.StartsWith("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
                Assert.StartsWith("!Exception", await model.Ae7x6q5qY(Path.Combine(folder, "missing", "report.pdf"), false, true, new CancellationTokenSource()));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
