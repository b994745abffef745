using System.Reflection;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The pane's editor step (Ae2nmecK: the selected step's lines go to the editor its last line names, the lines
    /// that come back are stored on the step) through the step's function batch Ae7vK2wq, on a macro of a workbook
    /// of the Excel stand-in, with the add-in Excel-DNA loaded (its licence check refuses). The pane is made without
    /// its WPF brush, as in ScriptTests. The pages and the popup need WinForms, so a page is followed up to the popup
    /// (which cannot be made here). The line prefixes and names are hidden strings: the tests give the entries they
    /// use values of their own and put them back afterwards.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class EditorStepTests : IDisposable
    {
        private static readonly Application Excel = new Application();
        private static readonly AddInHost Host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), Excel);

        // The command prefix (and a stored step's closing line); the range function, its label and closing lines; the
        // function page's error text; the connector step's messages (not a step, not licensed); the command region's
        // prefixes (Ae5q2xJb).
        private static readonly int[] Entries = { 151, 162, 354, 356, 342, 343, 359, 360, 364, 644, 645, 646, 647, 648, 649, 650 };
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();

        public EditorStepTests()
        {
            (aeCore.g[151], aeCore.g[162]) = ("tdo ", "tdo ");
            (aeCore.g[354], aeCore.g[356], aeCore.g[342], aeCore.g[343]) = ("trange", "tpasted ", "tset file=", "tget table");
            (aeCore.g[359], aeCore.g[360], aeCore.g[364]) = ("page: ", "!test not a step: ", "!test not licensed: ");
            for (int i = 644; i <= 650; i++) aeCore.g[i] = "tregion" + i;
        }

        public void Dispose()
        {
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
        }

        /// <summary>
        /// A pane on a workbook whose macro Weekly has one step ending in the given command line, loaded and selected
        /// as the toolbar's actions find it; the pane knows the command twrite (MacroCommands).
        /// </summary>
        private static async Task<WorkbookPane> PaneOnStep(string command)
        {
            Assert.NotNull(Host);
            WorkbookPane pane = ScriptTests.BarePane();
            foreach (string list in new[] { "MacroCommands", "QueryCommands" })
                typeof(WorkbookPane).GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pane, new List<string> { "twrite" });
            pane.Ae5vj1jK = (aeCore)Host.AddIns.Single();
            pane.Ae7jb3gq = new WorkbookModel(pane, Excel.Workbooks.Add());
            pane.HistoryInsertIndex = -1;
            CancellationTokenSource cts = new CancellationTokenSource();
            Assert.Null(await pane.Ae7jb3gq.AeQ5jK8g("Weekly", new() { new() { "tset tsheet=Out", command } }, cts));
            await pane.Ae7jb3gq.ReloadMacrosAsync(cts);
            pane.Ae8qx5jJ("Weekly");
            pane.Aey7x();
            pane.StepItems[0].IsSelected = true;
            pane.SelectedName = "Weekly";
            return pane;
        }

        private static Task Edit(WorkbookPane pane) =>
            (Task)typeof(WorkbookPane).GetMethod("Ae2nmecK", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pane, new object[] { new CancellationTokenSource() });

        /// <summary>
        /// The range function's step gets the batch built from the current address in place of its lines, and the
        /// macro stores it (then the step is replayed, which the licence check stops).
        /// </summary>
        [Fact]
        public async Task Editor_step_stores_the_lines_the_range_function_gives_back_on_the_step()
        {
            WorkbookPane pane = await PaneOnStep("tdo trange");
            pane.Ae7jb3gq.CurrentCellKey = "Data!$B$3";

            await Edit(pane);

            List<string> batch = new() { "FUNCTION tpasted Data", "set worksheet=Data", "set topleftcell=B3", "tset file=", "tget table" };
            Assert.Equal(batch, pane.CommandHistory.Single());
            Assert.Equal(batch, pane.Ae7jb3gq.Aej1qQz["Weekly"].Single());
        }

        /// <summary>
        /// A function step (a name the pane knows) goes to its page by its name (OpenPageAsync), whose window is a WinForms
        /// form: here it cannot be made, the error is shown and the step keeps its lines.
        /// </summary>
        [Fact]
        public async Task Editor_step_opens_a_function_steps_page_in_the_popup()
        {
            WorkbookPane pane = await PaneOnStep("tdo twrite");

            await Edit(pane);

            Assert.StartsWith("!Error page: ", pane.StatusText);
            Assert.Contains("System.Windows.Forms", pane.StatusText);
            Assert.Equal(new[] { "tset tsheet=Out", "tdo twrite" }, pane.CommandHistory.Single());
        }

        /// <summary>
        /// A Connector.function step passes the dotted check (Ae2xY6z) and the command region (Ae5q2xJb) to the
        /// connector's editor entry (RunConnectorMethod), which the connector's licence refuses; a name that is neither a function nor
        /// Connector.function is no step. Either message is shown and the step keeps its lines.
        /// </summary>
        [Fact]
        public async Task Editor_step_sends_a_connector_step_to_its_connector_and_refuses_a_name_that_is_no_step()
        {
            aeCore.ConnectorLicences["aeConnectorTest"] = new[] { "prod-test", "2", "KEY-1" };
            try
            {
                foreach ((string command, string message) in new[] { ("tdo Test.report", "!test not licensed: Test"), ("tdo tpivot", "!test not a step: tpivot") })
                {
                    WorkbookPane pane = await PaneOnStep(command);
                    await Edit(pane);
                    Assert.Equal(message, pane.StatusText);
                    Assert.Equal(new[] { "tset tsheet=Out", command }, pane.CommandHistory.Single());
                }
            }
            finally
            {
                aeCore.ConnectorLicences.Remove("aeConnectorTest");
            }
        }

        /// <summary>
        /// The Total page writes its step's lines on OK (PrepareUIValues) and, opened again on them, reads the summary
        /// type back (UpdateUI): a text or dates summary (SUMMARIZE_TEXT) as well as a number one (SUMMARIZE).
        /// </summary>
        [Fact]
        public async Task Total_page_opened_on_its_saved_lines_shows_the_summary_type_they_were_written_with()
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            Type type = typeof(PririTia.Function.FunctionTotal);
            PropertyInfo summarizeType = type.GetProperty("_cb_summarizeType", flags);
            FieldInfo lines = type.GetField("_outputArguments", flags);
            foreach (string summary in new[] { "Text or dates", "Number" })
            {
                var written = new PririTia.Function.FunctionTotal { OutputName = "Sum" };
                summarizeType.SetValue(written, summary);
                Assert.True((bool)type.GetMethod("PrepareUIValues", flags).Invoke(written, null));

                var reopened = new PririTia.Function.FunctionTotal();
                lines.SetValue(reopened, lines.GetValue(written));
                await (Task)type.GetMethod("UpdateUI", flags).Invoke(reopened, null);

                Assert.Equal(summary, summarizeType.GetValue(reopened));
                Assert.Equal("Sum", reopened.OutputName);
            }
        }
    }
}
