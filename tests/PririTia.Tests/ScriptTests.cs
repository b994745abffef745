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
    /// The pane's script engine (Ae4kwVq: the line runner Aeq9qvk, its dispatch AeQW8qj, the macro runs) on a
    /// workbook of the Excel stand-in, with the add-in loaded through the Excel-DNA stand-in. The pane's constructor
    /// sets a WPF brush (raldaDex.paneWin.cs: Ae8bJ), so the pane is made without it and given the collections its
    /// initializers make. Its add-in is one whose licence check has not run (the loaded one's is refused: see
    /// Script_stops_at_an_unknown_line_and_runs_nothing_while_the_licence_is_refused). The line prefixes and command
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

        /// <summary>A pane on the workbook as its constructor makes it, less the WPF brush; both modes know the given commands.</summary>
        private static Ae4kwVq Pane(Workbook workbook, aeCore core, params string[] commands)
        {
            Assert.NotNull(Host);
            Ae4kwVq pane = (Ae4kwVq)RuntimeHelpers.GetUninitializedObject(typeof(Ae4kwVq));
            foreach (FieldInfo field in typeof(Ae4kwVq).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type;
                try { type = field.FieldType; } catch (FileNotFoundException) { continue; } // the brush
                if (typeof(IEnumerable).IsAssignableFrom(type) && type != typeof(string) && !type.IsInterface)
                    field.SetValue(pane, Activator.CreateInstance(type));
            }
            foreach (string list in new[] { "AeqkWb", "AeQK7wY" }) // the macro mode's and the query mode's commands
                typeof(Ae4kwVq).GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pane, commands.ToList());
            pane.Ae5vj1jK = core;
            pane.Ae7jb3gq = new Aek0qx7q(pane, workbook);
            pane.AeJjWv = pane.Ae7jb3gq.Aevg2zz;
            pane.AeY5x7v = -1;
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

        [Fact]
        public async Task Script_sets_its_settings_and_writes_the_current_table_to_a_sheet()
        {
            Workbook workbook = Excel.Workbooks.Add();
            Ae4kwVq pane = Pane(workbook, new aeCore(), "twrite");
            pane.Ae5kkXx["ᴁ Current Table"] = Table(new object[,] { { "Region", "Sales" }, { "North", 10.0 }, { "South", 5.0 } });

            string result = await pane.Aeq9qvk(new List<string> { "FUNCTION Output", "tset tsheet=Out", "tset tcell=B2", "tdo twrite" }, true, new CancellationTokenSource());

            Assert.Null(result);
            Assert.Equal(new object[] { "Region", "Sales", "North", 10.0, "South", 5.0 }, Cells(workbook, "Out", "B2", "C4").Cast<object>());
        }
    
        /// <summary>A workbook whose sheet Data holds the driver rows and whose macros sheet holds the macro.</summary>
        private static async Task<Workbook> WithMacro(string name, List<List<string>> steps)
        {
            Workbook workbook = Excel.Workbooks.Add();
            Worksheet data = (Worksheet)workbook.Worksheets[1];
            data.Name = "Data";
            data.Range["A1:B3"].Value2 = new object[,] { { "Region", "Sales" }, { "North", 10.0 }, { "South", 5.0 } };
            Assert.Null(await new Aek0qx7q(null, workbook).AeQ5jK8g(name, steps, new CancellationTokenSource()));
            return workbook;
        }

        private static List<string> Header(int rows) =>
            new() { "tdriver", "set worksheet=Data", "set topleftcell=A1", "trange=A1:B3", "trows=" + rows, "tdo tdriver" };

        [Fact]
        public async Task RunMacro_loads_the_stored_macro_reads_its_driver_rows_and_runs_its_steps()
        {
            Workbook workbook = await WithMacro("Weekly", new() { Header(2), new() { "tset tsheet=Out", "tdo twrite" } });
            aeCore core = new aeCore();
            core.AekK1x8j = Pane(workbook, core, "twrite");

            Assert.Null(await core.AeX5xy2j("Weekly", true, false));

            Assert.Equal(new object[] { "Region", "Sales", "North", 10.0, "South", 5.0 }, Cells(workbook, "Out", "A1", "B3").Cast<object>());
            Assert.Equal(new List<string> { "North", "South" }, core.AekK1x8j.AeJG8xG["ᴁRegion"]);
        }

        [Fact]
        public async Task Macro_in_batches_runs_its_steps_once_per_driver_row_with_the_row_as_variables()
        {
            Workbook workbook = await WithMacro("Loop", new() { Header(1), new() { "tset tsheet={Region}", "tdo twrite" } });
            Ae4kwVq pane = Pane(workbook, new aeCore(), "twrite");
            await pane.AeKBJy(new CancellationTokenSource());
            pane.Ae8qx5jJ("Loop");

            Assert.Null(await pane.Ae1qBqeC(new CancellationTokenSource()));

            Assert.Equal(new object[] { "Region", "Sales", "North", 10.0 }, Cells(workbook, "North", "A1", "B2").Cast<object>());
            Assert.Equal(new object[] { "Region", "Sales", "South", 5.0 }, Cells(workbook, "South", "A1", "B2").Cast<object>());
        }
    
        [Fact]
        public async Task Script_stops_at_an_unknown_line_and_runs_nothing_while_the_licence_is_refused()
        {
            Workbook workbook = Excel.Workbooks.Add();
            List<string> script = new() { "tset tsheet=Out", "not a script line", "tdo twrite" };

            Assert.Equal("!test unknown line", await Pane(workbook, new aeCore(), "twrite").Aeq9qvk(script, true, new CancellationTokenSource()));

            aeCore loaded = (aeCore)Host.AddIns.Single();
            Assert.StartsWith("!Licence", await Pane(workbook, loaded, "twrite").Aeq9qvk(new() { "tset tsheet=Out", "tdo twrite" }, true, new CancellationTokenSource()));
            Assert.DoesNotContain(workbook.Worksheets.Cast<Worksheet>(), s => s.Name == "Out");
        }

        /// <summary>
        /// A command the mode does not list goes to the connector step (Ae5hzd6s), which refuses text naming no
        /// connector, a connector not installed, and an installed one whose licence the licence server (answered in
        /// the test process) does not confirm.
        /// </summary>
        [Fact]
        public async Task Unlisted_command_goes_to_the_connector_step_which_refuses_what_it_may_not_run()
        {
            Ae4kwVq pane = Pane(Excel.Workbooks.Add(), new aeCore(), "twrite");
            async Task<string> Run(string command) => await pane.Aeq9qvk(new() { "tdo " + command }, true, new CancellationTokenSource());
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
    
        /// <summary>
        /// Refreshing all queries (Aeb0gj) reads each query from the queries sheet (a column: its function name and
        /// its connector call, the closing setting g[162]) and runs it (AeJZv9k). A query's data comes from its
        /// connector; here none is installed, so each query fails at the connector step: the failures are listed one
        /// a line under the query's name, or the refresh stops at the first unless told to go on.
        /// </summary>
        [Fact]
        public async Task Refreshing_all_queries_runs_each_stored_query_and_stops_at_the_first_failure_unless_told_to_go_on()
        {
            Workbook workbook = Excel.Workbooks.Add();
            Worksheet queries = (Worksheet)workbook.Worksheets.Add();
            queries.Name = "ᴁ PririTia Queries";
            queries.Range["A1:C6"].Value2 = new object[,]
            {
                { "ᴁParameters", "First", "Second" }, { "tfunction", "Sales", "Stock" }, { "tdo ", "Nowhere.report", "Elsewhere.report" },
                { "tnote1", null, null }, { "tnote2", null, null }, { "tnote3", null, null },
            };
            Ae4kwVq pane = Pane(workbook, new aeCore(), "twrite");

            Assert.Equal("!First failed: !test not installed: Nowhere" + Environment.NewLine + "!Second failed: !test not installed: Elsewhere",
                await pane.Aeb0gj(true, new CancellationTokenSource()));
            Assert.Equal("!First failed: !test not installed: Nowhere", await pane.Aeb0gj(false, new CancellationTokenSource()));
        }
    }
}
