using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The pane's script engine (WorkbookPane: the line runner Aeq9qvk, its dispatch DispatchCommandAsync, the macro runs) on a
    /// workbook of the Excel stand-in, with the add-in loaded through the Excel-DNA stand-in. The pane's constructor
    /// sets a WPF brush (raldaDex.paneWin.cs: Ae8bJ), so the pane is made without it and given the collections its
    /// initializers make. Its add-in is the one Excel-DNA loaded, whose licence check refuses: the runs stop there. The
    /// line prefixes and command
    /// names are hidden strings: the tests give the entries they use names of their own and put them back afterwards.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class ScriptTests : IDisposable
    {
        private static readonly Application Excel = new Application();
        private static readonly AddInHost Host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), Excel);

        // Set and command prefixes, the write command, its settings (sheet, top-left cell), the unknown-line message;
        // the connector step's messages (not a step, not licensed, not installed); a stored query's function-name
        // setting, the text between a failed query's name and its message; a stored step's closing line (taken as the
        // command prefix), the reference quote marks; a macro header's marker, edit file, range, rows per batch, source.
        private static readonly int[] Entries = { 173, 151, 532, 637, 346, 531, 360, 364, 365, 1237, 474, 162, 168, 169, 352, 479, 480, 481, 482 };
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();

        public ScriptTests()
        {
            (aeCore.g[173], aeCore.g[151], aeCore.g[532]) = ("tset ", "tdo ", "twrite");
            (aeCore.g[637], aeCore.g[346], aeCore.g[531]) = ("tsheet", "tcell", "!test unknown line");
            (aeCore.g[360], aeCore.g[364], aeCore.g[365]) = ("!test not a step: ", "!test not licensed: ", "!test not installed: ");
            (aeCore.g[1237], aeCore.g[474]) = ("tfunction", " failed: ");
            (aeCore.g[162], aeCore.g[168], aeCore.g[169]) = ("tdo ", "tq'", "tq$");
            (aeCore.g[352], aeCore.g[479], aeCore.g[480], aeCore.g[481], aeCore.g[482]) = ("tdriver", "tfile=", "trange=", "trows=", "tsource=");
        }

        public void Dispose()
        {
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
        }

        /// <summary>A pane with the collections its initializers make, less the WPF brush (its field type cannot load here).</summary>
        internal static WorkbookPane BarePane()
        {
            WorkbookPane pane = (WorkbookPane)RuntimeHelpers.GetUninitializedObject(typeof(WorkbookPane));
            foreach (FieldInfo field in typeof(WorkbookPane).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type;
                try { type = field.FieldType; } catch (FileNotFoundException) { continue; } // the brush
                if (typeof(IEnumerable).IsAssignableFrom(type) && type != typeof(string) && !type.IsInterface)
                    field.SetValue(pane, Activator.CreateInstance(type));
            }
            return pane;
        }

        /// <summary>A pane on the workbook as its constructor makes it, less the WPF brush; both modes know the given commands.</summary>
        private static WorkbookPane Pane(Workbook workbook, aeCore core, params string[] commands)
        {
            Assert.NotNull(Host);
            WorkbookPane pane = ScriptTests.BarePane();
            foreach (string list in new[] { "MacroCommands", "QueryCommands" }) // the macro mode's and the query mode's commands
                typeof(WorkbookPane).GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pane, commands.ToList());
            pane.Ae5vj1jK = core;
            pane.Ae7jb3gq = new WorkbookModel(pane, workbook);
            pane.WorkbookPath = pane.Ae7jb3gq.SourcePath;
            pane.HistoryInsertIndex = -1;
            return pane;
        }

        private static aeTable Table(object[,] cells)
        {
            Worksheet sheet = (Worksheet)Excel.Workbooks.Add().Worksheets[1];
            Range range = sheet.Range[sheet.Cells[1, 1], sheet.Cells[cells.GetLength(0), cells.GetLength(1)]];
            range.Value2 = cells;
            return new aeTable((object[,])range.Value2, true);
        }

        private static object[,] Cells(Workbook workbook, string sheet, string from, string to) =>
            (object[,])workbook.Worksheets.Cast<Worksheet>().Single(s => s.Name == sheet).Range[from + ":" + to].Value2;

        /// <summary>A workbook whose sheet Data holds the driver rows and whose macros sheet holds the macro.</summary>
        private static async Task<Workbook> WithMacro(string name, List<List<string>> steps)
        {
            Workbook workbook = Excel.Workbooks.Add();
            Worksheet data = (Worksheet)workbook.Worksheets[1];
            data.Name = "Data";
            data.Range["A1:B3"].Value2 = new object[,] { { "Region", "Sales" }, { "North", 10.0 }, { "South", 5.0 } };
            Assert.Null(await new WorkbookModel(null, workbook).AeQ5jK8g(name, steps, new CancellationTokenSource()));
            return workbook;
        }

        private static List<string> Header(int rows) =>
            new() { "tdriver", "set worksheet=Data", "set topleftcell=A1", "trange=A1:B3", "trows=" + rows, "tdo tdriver" };

        /// <summary>
        /// The add-in as Excel-DNA loads it: its licence check refuses (no key, no licence server), and every run stops
        /// there: a script (Aeq9qvk), RunMacro's backend (aeCore.AeX5xy2j), a macro in batches (Ae1qBqeC) and the
        /// refresh of all queries (Aeb0gj) write nothing.
        /// </summary>
        [Fact]
        public async Task Scripts_macros_and_query_refreshes_stop_at_the_refused_licence_and_write_nothing()
        {
            Workbook workbook = await WithMacro("Weekly", new() { Header(1), new() { "tset tsheet={Region}", "tdo twrite" } });
            Worksheet queries = (Worksheet)workbook.Worksheets.Add();
            queries.Name = "ᴁ PririTia Queries";
            queries.Range["A1:B3"].Value2 = new object[,] { { "ᴁParameters", "First" }, { "tfunction", "Sales" }, { "tdo ", "Nowhere.report" } };
            aeCore core = (aeCore)Host.AddIns.Single();
            WorkbookPane pane = Pane(workbook, core, "twrite");
            core.AekK1x8j = pane;
            pane.NamedTables["ᴁ Current Table"] = Table(new object[,] { { "Region", "Sales" }, { "North", 10.0 } });

            Assert.StartsWith("!Licence", await pane.Aeq9qvk(new() { "tset tsheet=Out", "tdo twrite" }, true, new CancellationTokenSource()));
            Assert.NotNull(await core.AeX5xy2j("Weekly", true, false));
            await pane.AeKBJy(new CancellationTokenSource());
            pane.Ae8qx5jJ("Weekly");
            Assert.StartsWith("!", await pane.Ae1qBqeC(new CancellationTokenSource()));
            await pane.Aeb0gj(true, new CancellationTokenSource());

            Assert.Equal(new[] { "Data", "ᴁ PririTia Queries", "ᴁ PririTia Macros" }, workbook.Worksheets.Cast<Worksheet>().Select(w => w.Name));
            Assert.Equal(new object[] { "Region", "Sales", "North", 10.0, "South", 5.0 }, Cells(workbook, "Data", "A1", "B3").Cast<object>());
        }

        /// <summary>
        /// The connector step (Ae5hzd6s, where the pane sends a command its mode does not list) refuses text naming no
        /// connector, a connector not installed, and an installed one whose licence the licence server (answered in
        /// the test process) does not confirm.
        /// </summary>
        [Fact]
        public async Task Connector_step_refuses_text_naming_no_connector_and_a_connector_not_installed_or_not_licensed()
        {
            WorkbookPane pane = Pane(Excel.Workbooks.Add(), (aeCore)Host.AddIns.Single(), "twrite");
            async Task<string> Run(string step) => await pane.Ae5hzd6s(step, new CancellationTokenSource());
            string server = XlsSettings.HubExecAddress;
            using FakeWeb licences = new FakeWeb((request, body) => (System.Net.HttpStatusCode.OK, "ValidateLicenseAsync=not-a-licence-token"));
            try
            {
                XlsSettings.HubExecAddress = "https://licence.test/exec/";
                aeCore.ConnectorLicences["aeConnectorTest"] = new[] { "prod-test", "2", "KEY-1" };
                aeCore.Ae5jb4w2w.Add("aeConnectorTest");

                Assert.Equal("!test not a step: tpivot", await Run("tpivot"));
                Assert.Equal("!test not installed: Nowhere", await Run("Nowhere.report"));
                Assert.Equal("!test not licensed: Test", await Run("Test.report"));
                Assert.Single(licences.Requests);
            }
            finally
            {
                XlsSettings.HubExecAddress = server;
                aeCore.ConnectorLicences.Remove("aeConnectorTest");
                aeCore.Ae5jb4w2w.Remove("aeConnectorTest");
            }
        }
    }
}
