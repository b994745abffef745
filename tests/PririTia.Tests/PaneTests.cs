using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The pane's handlers on a workbook of the Excel stand-in, with the add-in loaded through the Excel-DNA stand-in
    /// (its licence check refuses): the anchor-move handler Excel's selection change runs, the command handler's
    /// refresh (WorkbookPane.CommandHandler.cs) and Stop. The pane is made as ScriptTests makes it (its constructor sets a WPF brush). The
    /// stored queries' row names, the set prefix, the quote marks and the command names are hidden strings: the tests
    /// give the entries they use names of their own and put them back afterwards.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class PaneTests : IDisposable
    {
        private static readonly Application Excel = new Application();
        private static readonly AddInHost Host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), Excel);

        // The set prefix, the quote marks, the report and new-sheet markers, the connector name separator; the query
        // sheet's function row (read and written), its group prefixes, the report's sheet and cell rows; the refresh
        // command, the text after a failed macro's name, a macro run's message and the no-steps answer.
        private static readonly int[] Entries = { 173, 168, 169, 532, 539, 180, 1237, 1257, 1238, 1239, 1240, 1241, 1242, 1243, 1244, 1245, 1246, 1247, 312, 474, 317, 475 };
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();

        public PaneTests()
        {
            (aeCore.g[173], aeCore.g[168], aeCore.g[169], aeCore.g[532], aeCore.g[539], aeCore.g[180]) = ("set ", "tq'", "tq$", "report", "newsheet", ".");
            (aeCore.g[1237], aeCore.g[1257]) = ("function", "function");
            for (int i = 1238; i <= 1243; i++) aeCore.g[i] = "group" + i + ".";
            (aeCore.g[1244], aeCore.g[1245], aeCore.g[1246], aeCore.g[1247]) = ("report.", "report.worksheet", "report.topleftcell", "newsheet.");
            (aeCore.g[312], aeCore.g[474], aeCore.g[317], aeCore.g[475]) = ("trefresh", " failed: ", "trun ", "!tno steps: ");
        }

        public void Dispose()
        {
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
        }

        /// <summary>A pane on the workbook as its constructor makes it, less the WPF brush, made the add-in's current one.</summary>
        private static WorkbookPane Pane(Workbook workbook)
        {
            aeCore core = (aeCore)Host.AddIns.Single();
            WorkbookPane pane = ScriptTests.BarePane();
            (pane.Ae5vj1jK, pane.AejjGV, pane.HistoryInsertIndex) = (core, true, -1);
            pane.Ae7jb3gq = new WorkbookModel(pane, workbook);
            pane.WorkbookPath = pane.Ae7jb3gq.SourcePath;
            core.AekK1x8j = pane;
            return pane;
        }

        /// <summary>
        /// A query stored for Sheet1!A1 (its report lines name that cell) whose cell Excel has moved to B2 (a row and
        /// a column inserted before it; the stand-in has no insertion, so the cell's reference comment is put on B2):
        /// selecting B2 stores the query again under Sheet1!B2 with its report lines pointed there, and the comment
        /// then names B2.
        /// </summary>
        [Fact]
        public async Task Selecting_a_moved_query_cell_stores_its_query_under_the_new_cell()
        {
            Workbook workbook = Excel.Workbooks.Add();
            Worksheet sheet = (Worksheet)workbook.Worksheets[1];
            sheet.Name = "Sheet1";
            Worksheet queries = (Worksheet)workbook.Worksheets.Add(Type.Missing, sheet);
            queries.Name = "ᴁ PririTia Queries";
            queries.Range["A1:B6"].Value2 = new object[,]
            {
                { "ᴁParameters", "Sheet1!A1" }, { "function", "Report" }, { "aeConnector.account", "42" },
                { "aeConnector.days", "7" }, { "report.worksheet", "Sheet1" }, { "report.topleftcell", "A1" },
            };
            sheet.Range["B2"].AddComment("PririTiaReference=Sheet1!A1");
            WorkbookPane pane = Pane(workbook);
            await pane.Ae7jb3gq.ReloadQueriesAsync(new CancellationTokenSource());
            Assert.Equal(new[] { "Sheet1!A1" }, pane.Ae7jb3gq.StoredQueries.Keys);

            sheet.Range["B2"].Select();

            for (int i = 0; i < 100 && !pane.Ae7jb3gq.StoredQueries.ContainsKey("Sheet1!B2"); i++) await Task.Delay(50);
            StoredQuery moved = pane.Ae7jb3gq.Ae4j1zvv("Sheet1!B2");
            Assert.Equal(new[] { "set worksheet=Sheet1", "set topleftcell=B2" }, moved.Report.Where(l => l.StartsWith("set ")));
            Assert.Contains("set account=42", moved.Function);
            for (int i = 0; i < 100 && sheet.Range["B2"].Comment.Text() != "PririTiaReference=Sheet1!B2"; i++) await Task.Delay(50);
            Assert.Equal("PririTiaReference=Sheet1!B2", sheet.Range["B2"].Comment.Text());
        }

        /// <summary>
        /// The command handler's refresh (AejqwUb): with no stored query it runs every stored macro (Ae1yg5k). Behind
        /// the refused licence a macro's steps stop quietly (AeZzb), so the first failure is a macro with no steps; it
        /// is the command's answer, named by its macro, and the macros after it are not run.
        /// </summary>
        [Fact]
        public async Task Refresh_command_runs_the_stored_macros_until_the_first_failure()
        {
            Workbook workbook = Excel.Workbooks.Add();
            CancellationTokenSource cts = new CancellationTokenSource();
            WorkbookModel store = new WorkbookModel(null, workbook);
            foreach (string name in new[] { "Daily", "Empty", "Weekly" })
                Assert.Null(await store.AeQ5jK8g(name, name == "Empty" ? new() : new() { new() { "set worksheet=Sheet1" } }, cts));
            WorkbookPane pane = Pane(workbook);
            await pane.Ae7jb3gq.ReloadMacrosAsync(cts);

            string answer = await pane.AejqwUb("trefresh", cts);

            Assert.Equal("!Empty failed: !tno steps: Empty", answer);
            Assert.Equal(new[] { "trun Daily", "trun Empty" }, pane.Ae5vj1jK.Aeq7xX2k.Where(m => m.StartsWith("trun ")));
        }

        /// <summary>
        /// Stop (AeJy9k8b) cancels the running job; when the job's scope ends, the busy flag is clear and a fresh job
        /// source is in place. With no job running, Stop leaves a fresh source at once.
        /// </summary>
        [Fact]
        public void Stop_cancels_the_running_job_and_the_busy_flag_clears_when_it_ends()
        {
            Assert.NotNull(Host);
            aeCore core = aeCore.Ae5vj1jK;
            using (CancelScope job = new CancelScope(core.AekzwG))
            {
                Assert.True(core.Aexgq6y);
                core.AeJy9k8b();
                Assert.True(job.AebQxk.IsCancellationRequested);
            }
            Assert.False(core.Aexgq6y);
            Assert.False(core.AekzwG.IsCancellationRequested);

            core.AeJy9k8b();
            Assert.False(core.AekzwG.IsCancellationRequested);
        }
    }
}
