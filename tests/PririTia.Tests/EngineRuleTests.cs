using System.Reflection;
using System.Runtime.CompilerServices;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// Rules of the engine's stored steps on a workbook of the Excel stand-in, with the add-in loaded as Excel-DNA loads
    /// it (its licence check refuses, so each job is called as the step behind the check calls it): the macros sheet
    /// rewrite, the first query saved, the write step's options, the convert step's editor tokens and its conversions,
    /// a missing sheet read, the new-worksheet report and g[540] steps, the summary step, the numeric column order, and
    /// the sort and append steps. The setting names and editor tokens are hidden strings: the tests give the entries
    /// they use names of their own and put them back afterwards.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class EngineRuleTests : IDisposable
    {
        private static readonly Application Excel = new Application();
        private static readonly AddInHost Host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), Excel);
        private static readonly CancellationTokenSource Cts = new CancellationTokenSource();

        // The queries sheet: the function and connector rows (saver's and loader's names), the connector prefix, the set
        // prefix (four characters, as the saver cuts it), the connector-name separator, the quote marks, the row-name
        // prefixes of the seven groups and of the new-worksheet group, the new-worksheet verb. The convert editor's
        // tokens: text options, text to number, culture and format keys, the culture list's separator. The g[540] step's
        // settings and its message. The convert step's type words up to the rounded number and its decimals key, its
        // list setting. The summary step's settings (amount, axis, position, placement, keep-all, label, function), the
        // row axis, the left and right positions, the functions Start (also the top position), End (also the bottom
        // position), percentile and Q3. The column order step, its numeric kind and its column letters. The sort step's
        // mode, numeric mode and criteria settings and its by-number type; the append step's table. The column format
        // step's operation setting and its currency operation; the rank step's column names, scale, one-bucket-per-row
        // scale and descending order. The pivot step's column list, key and target columns, dated-path flag, period
        // setting and its day period, and end date. The rule column's equality and is-a-number operators.
        private static readonly int[] Entries =
        {
            1257, 1237, 162, 151, 173, 180, 168, 169, 1238, 1239, 1240, 1241, 1242, 1243, 1244, 1247, 539,
            1069, 1070, 1071, 1072, 1073, 1074, 1075, 1076, 1077, 1078, 1085, 230, 579, 580, 581, 582,
            408, 409, 410, 411, 412, 1086, 719,
            919, 920, 921, 922, 923, 699, 701, 924, 925, 926, 435, 438, 441, 451, 646, 649, 591,
            712, 908, 903, 909, 636,
            671, 673, 590, 800, 802, 801,
            771, 772, 776, 783, 784, 467, 792,
            370, 375,
        };
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();
        private readonly string separator = aeCore.MessageSeparator;

        public EngineRuleTests()
        {
            string[] values =
            {
                "tfn", "tfn", "tcall", "tdo ", "tst ", "~", "tq'", "tq$", "tA_", "tB_", "tC_", "tD_", "tE_", "tF_", "tG_", "tH_", "tnew",
                "ttrim", "tnl", "tnp", "tup", "tlow", "tenc", "tdec", "tcut", "tnum", "tcul:", " tfmt:", " ~ ", "ttable", "tkeys", "tthen", "!test keys alone",
                "ttext", "tclean", "tdate", "tnumtext", "tround", "tdp", "tedits",
                "tamount", "taxis", "tpos", "tplace", "tkeepall", "tlabel", "tfunction", "trow", "tleft", "tright", "ttop", "tbottom", "tpct", "tq3",
                "tcolsort", "tnumeric", "tcols",
                "tmode", "tnummode", "tsort", "tbynumber", "tappend",
                "toperation", "tcurrency", "tnames", "tscale", "trank", "tdown",
                "trows", "tkey", "ttarget", "tdated", "tperiod", "tday", "tend",
                "teq", "tisnum",
            };
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = values[i];
            aeCore.MessageSeparator = " =>";
        }

        public void Dispose()
        {
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
            aeCore.MessageSeparator = separator;
        }

        private static WorkbookModel Model(Workbook workbook)
        {
            Assert.NotNull(Host);
            return new WorkbookModel(null, workbook);
        }

        /// <summary>A pane made without its WPF brush, with the link tracking on (as its initializer sets it) and no settings.</summary>
        private static WorkbookPane Pane()
        {
            WorkbookPane pane = (WorkbookPane)RuntimeHelpers.GetUninitializedObject(typeof(WorkbookPane));
            pane.AejjGV = true;
            pane.StepSettings = new Dictionary<string, object>();
            return pane;
        }

        private static aeTable Table(object[,] cells)
        {
            Worksheet sheet = (Worksheet)Excel.Workbooks.Add().Worksheets[1];
            Range range = sheet.Range[sheet.Cells[1, 1], sheet.Cells[cells.GetLength(0), cells.GetLength(1)]];
            range.Value2 = cells;
            return new aeTable((object[,])range.Value2, true);
        }

        private static aeTable Sales() => Table(new object[,] { { "Region", "Sales" }, { "North", 10.0 }, { "South", 5.0 } });

        private static object[] Cells(Workbook workbook, string sheet, string range) =>
            ((object[,])workbook.Worksheets.Cast<Worksheet>().Single(s => s.Name == sheet).Range[range].Value2).Cast<object>().ToArray();

        /// <summary>The rewrite (RewriteMacrosAsync → AeQ9bg3y → WriteTableToWorksheetAsync) leaves no column of the old sheet behind.</summary>
        [Fact]
        public async Task Macros_sheet_rewrite_drops_the_hidden_column_and_leaves_nothing_stale()
        {
            Workbook workbook = Excel.Workbooks.Add();
            Worksheet macros = (Worksheet)workbook.Worksheets.Add();
            macros.Name = "ᴁ PririTia Macros";
            macros.Range["A1:C2"].Value2 = new object[,] { { "m1", "ᴂm1", "m2" }, { "set a=1", "set a=0", "set b=2" } };
            WorkbookModel model = Model(workbook);

            await model.RewriteMacrosAsync(Cts);

            Assert.Equal(new object[] { "m1", "m2", null, "set a=1", "set b=2", null }, Cells(workbook, "ᴁ PririTia Macros", "A1:C2"));
            Assert.False(await model.ReloadMacrosAsync(Cts));
        }

        /// <summary>The first query saved (SaveQueryAsync) makes a queries sheet the loader (ReloadQueriesAsync) takes.</summary>
        [Fact]
        public async Task First_query_saved_keeps_its_function_and_connector_call_and_loads_back()
        {
            Workbook workbook = Excel.Workbooks.Add();
            Assert.NotNull(Host);
            WorkbookModel model = new WorkbookModel(Pane(), workbook);
            StoredQuery query = new StoredQuery();
            query.Function.AddRange(new[] { "FUNCTION Sales", "tst rows=10", "tst from=2024", "tdo Nowhere.report" });
            query.Report.AddRange(new[] { "FUNCTION twrite", "set worksheet=Data", "set topleftcell=b2", "tst tsheet=Data" });

            await model.SaveQueryAsync("Data!B2", query, Cts);

            Assert.Equal(new object[] { "ᴁParameters", "Data!B2", "tfn", "Sales", "tcall", "Nowhere.report" }, Cells(workbook, "ᴁ PririTia Queries", "A1:B3"));
            Assert.Equal(query.Function, model.StoredQueries["Data!B2"].Function);
        }

        /// <summary>The write step's 3rd option leaves the header out, its 9th transposes (a new sheet is made).</summary>
        [Fact]
        public async Task Write_step_leaves_the_header_out_or_writes_each_column_as_a_row_of_a_new_sheet()
        {
            Workbook workbook = Excel.Workbooks.Add();
            WorkbookModel model = Model(workbook);

            Assert.Null(await model.AeQ9bg3y("Plain", "B2", true, false, false, false, Sales(), false, false, false, null, false, Cts));
            Assert.Null(await model.AeQ9bg3y("Across", "A1", false, false, false, false, Sales(), false, true, false, null, false, Cts));

            Assert.Equal(new object[] { null, null, "North", 10.0, "South", 5.0, null, null }, Cells(workbook, "Plain", "B1:C4"));
            Assert.Equal(new object[] { "Region", "North", "South", "Sales", 10.0, 5.0 }, Cells(workbook, "Across", "A1:C2"));
        }

        /// <summary>The conversions read the convert editor's keyed tokens.</summary>
        [Fact]
        public void Conversions_read_the_convert_editors_text_culture_and_format_tokens()
        {
            aeTable table = Table(new object[,] { { "Name", "Price", "Weight" }, { " ab ", 1234.5, "about 12.5 kg" }, { "cd\nx", 2.0, "n/a" } });

            table.Ae5jvk7k(0, "tnl ttrim tup tcut:2");
            table.Aej6qbY(1, "tcul:de-DE ~ German (Germany)~ tfmt:N1");
            table.AeJ2qBw(2, "tnum");

            Assert.Equal(new[] { "AB", "CD" }, table.ColumnAsText(0));
            Assert.Equal(new[] { "1.234,5", "2,0" }, table.ColumnAsText(1));
            Assert.Equal(new double?[] { 12.5, null }, table.ColumnAsNumbers(2));
        }

        /// <summary>A sheet the workbook does not have reads as null, which the callers report.</summary>
        [Fact]
        public async Task Reading_a_missing_sheet_gives_null_and_an_existing_one_its_table()
        {
            Workbook workbook = Excel.Workbooks.Add();
            Worksheet data = (Worksheet)workbook.Worksheets[1];
            data.Name = "Data";
            data.Range["A1:B3"].Value2 = new object[,] { { "Region", "Sales" }, { "North", 10.0 }, { "South", 5.0 } };
            WorkbookModel model = Model(workbook);

            Assert.Null(await model.AeqXXy("Dtaa", null, null, false, false, Cts));
            Assert.Equal(2, (await model.AeqXXy("data", "A1", null, false, false, Cts)).RowCount);
        }

        /// <summary>A read without headers (GetRangeBounds's current region) counts a row filled only in its last column, and stops at a start cell's own block in the last used row.</summary>
        [Fact]
        public async Task Reading_without_headers_takes_the_current_region_up_to_the_last_used_row_and_column()
        {
            Workbook workbook = Excel.Workbooks.Add();
            Worksheet data = (Worksheet)workbook.Worksheets[1];
            data.Name = "Data";
            data.Range["A1:C2"].Value2 = new object[,] { { "Region", "Sales", "Note" }, { "North", null, "x" } };
            WorkbookModel model = Model(workbook);

            aeTable block = await model.AeqXXy("Data", "B1", null, true, false, Cts);
            aeTable lastRow = await model.AeqXXy("Data", "A2", null, true, false, Cts);

            Assert.Equal(2, block.RowCount);
            Assert.Single(lastRow.ColumnNames);
        }

        /// <summary>
        /// The new-worksheet report (Ae4q6k7jw) writes the table over a cleared sheet, under the sheet's own
        /// case; the g[540] step (Ae6jV2v1k) refuses a key specification without a second command and stops at the
        /// model's missing call otherwise.
        /// </summary>
        [Fact]
        public async Task New_worksheet_report_clears_the_sheet_and_the_g540_step_checks_its_settings()
        {
            Workbook workbook = Excel.Workbooks.Add();
            Worksheet report = (Worksheet)workbook.Worksheets[1];
            report.Name = "Report";
            report.Range["A1:D5"].Value2 = "old";

            Assert.Null(await Model(workbook).Ae4q6k7jw("report", "B2", false, true, Sales(), Cts));
            Assert.Equal(new object[] { null, null, null, null, "Region", "Sales", null, "North", 10.0, null, "South", 5.0 }, Cells(workbook, "Report", "A1:C4"));
            Assert.Single(workbook.Worksheets.Cast<Worksheet>());

            WorkbookPane pane = Pane();
            MethodInfo step = typeof(WorkbookPane).GetMethod("Ae6jV2v1k", BindingFlags.Instance | BindingFlags.NonPublic);
            async Task<string> Run(params (string, object)[] settings)
            {
                pane.StepSettings = settings.ToDictionary(s => s.Item1, s => s.Item2);
                return await (Task<string>)step.Invoke(pane, new object[] { "tjoin", Cts });
            }

            Assert.Equal("!test keys alone", await Run(("ttable", "Sales"), ("tkeys", "[a]:[b])")));
            Assert.StartsWith("!Error", await Run(("ttable", "Sales")));
        }

        /// <summary>Runs a private step of the pane on the table as the current table, with the given settings.</summary>
        private static Task<aeTable> RunStep(string name, aeTable table, params (string, object)[] settings) =>
            RunStep(ScriptTests.BarePane(), name, table, settings);

        /// <summary>Runs the step on the given pane, whose other tables stay as they are.</summary>
        private static async Task<aeTable> RunStep(WorkbookPane pane, string name, aeTable table, params (string, object)[] settings)
        {
            pane.StepSettings = settings.ToDictionary(s => s.Item1, s => s.Item2);
            pane.NamedTables["ᴁ Current Table"] = table;
            MethodInfo step = typeof(WorkbookPane).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Single(m => m.Name == name);
            object[] arguments = step.GetParameters().Length == 3 ? new object[] { "", true, Cts } : new object[] { "", Cts };
            Assert.Null(await (Task<string>)step.Invoke(pane, arguments));
            return pane.NamedTables["ᴁ Current Table"];
        }

        /// <summary>The convert step (ChangeColumnTypesStepAsync) takes a text column through numbers to the rounded number it asks for.</summary>
        [Fact]
        public async Task Convert_step_runs_both_conversions_of_a_two_step_type_change()
        {
            aeTable text = new aeTable();
            text.addColumn(new[] { "12.34", "5.06" }, "Weight");

            aeTable table = await RunStep("ChangeColumnTypesStepAsync", text, ("tedits", "x Weight =>tround tdp:1"));

            Assert.Equal(2, table.GetColumnType(0));
            Assert.Equal(new double?[] { 12.3, 5.1 }, table.ColumnAsNumbers(0));
        }

        /// <summary>
        /// The summary step (AexvXy) over rows: Q3 of five values lies a quarter of the gap above the fourth, and
        /// Start over the empty range left of all rows gives an empty summary cell.
        /// </summary>
        [Fact]
        public async Task Summary_row_takes_the_upper_quartile_and_start_of_an_empty_range()
        {
            aeTable Numbers() => Table(new object[,] { { "Sales" }, { 5.0 }, { 1.0 }, { 4.0 }, { 2.0 }, { 3.0 } });

            aeTable q3 = await RunStep("AexvXy", Numbers(), ("taxis", "trow"), ("tfunction", "tq3"));
            aeTable start = await RunStep("AexvXy", Numbers(), ("taxis", "trow"), ("tpos", "tleft"), ("tamount", "5"), ("tfunction", "ttop"));

            Assert.Equal(new double?[] { 4.25 }, q3.ColumnAsNumbers(0));
            Assert.Equal(new double?[] { null, 5, 1, 4, 2, 3 }, start.ColumnAsNumbers(0));
        }

        /// <summary>The numeric column order (ColumnOperationStepAsync) puts a header that is not a number before every number.</summary>
        [Fact]
        public async Task Numeric_column_order_puts_headers_that_are_no_number_first()
        {
            aeTable table = await RunStep("ColumnOperationStepAsync", Table(new object[,] { { "5", "x", "-1" }, { 1.0, 2.0, 3.0 } }),
                ("tcolsort", ""), ("tnumeric", ""), ("tcols", new List<string> { "A", "ZZZ" }));

            Assert.Equal(new[] { "x", "-1", "5" }, table.ColumnNames.Values);
        }

        /// <summary>
        /// The sort step (SortStepAsync) keeps the rows an empty criterion meets, in their order; the append step
        /// (AppendRowsStepAsync) keeps an empty column of the current table that the other table lacks.
        /// </summary>
        [Fact]
        public async Task Sort_and_append_steps_keep_the_rows_of_an_empty_criterion_and_an_empty_column()
        {
            aeTable Regions() => Table(new object[,] { { "Region", "Sales" }, { "North", 10.0 }, { "South", 5.0 }, { "North", 7.0 } });
            WorkbookPane pane = ScriptTests.BarePane();
            pane.NamedTables["More"] = Table(new object[,] { { "Region" }, { "West" } });

            aeTable byRegion = await RunStep("SortStepAsync", Regions(), ("tsort", new List<string> { "Region", "" }));
            aeTable unsorted = await RunStep("SortStepAsync", Regions(), ("tsort", new List<string> { "" }));
            aeTable appended = await RunStep(pane, "AppendRowsStepAsync", Table(new object[,] { { "Region", "Notes" }, { "North", null } }), ("tappend", "More"));

            Assert.Equal(new[] { "North", "North", "South" }, byRegion.ColumnAsText(0));
            Assert.Equal(new double?[] { 10, 7, 5 }, byRegion.ColumnAsNumbers(1));
            Assert.Equal(new[] { "North", "South", "North" }, unsorted.ColumnAsText(0));
            Assert.Equal(new[] { "Region", "Notes" }, appended.ColumnNames.Values);
            Assert.Equal(new[] { "North", "West" }, appended.ColumnAsText(0));
        }

        /// <summary>
        /// The column format step (Aejvvv) adds the new column of a currency format to a table without rows; the rank
        /// step (RankStepAsync) with one bucket per row ranks a column of 50,000 rows from 1 to 50,000.
        /// </summary>
        [Fact]
        public async Task Format_step_adds_its_column_to_a_table_without_rows_and_rank_step_ranks_a_long_column()
        {
            aeTable empty = new aeTable();
            empty.addColumn(new string[0], "Price");
            aeTable numbers = new aeTable();
            numbers.addColumn(Enumerable.Range(0, 50000).Select(i => (double?)i).ToArray(), "Sales");

            aeTable formatted = await RunStep("Aejvvv", empty, ("toperation", "tcurrency"), ("tlabel", "Cost"));
            aeTable ranked = await RunStep("RankStepAsync", numbers, ("tnames", new List<string> { "Sales" }), ("tscale", "trank"));

            Assert.Equal(new[] { "Price", "Cost" }, formatted.ColumnNames.Values);
            Assert.Equal(Enumerable.Range(1, 50000).Select(i => (double?)i), ranked.ColumnAsNumbers(0));
        }

        /// <summary>
        /// The pivot step (PivotStepAsync) on its dated path, given an end date but no start, leaves the table unchanged when
        /// its key column holds no dates.
        /// </summary>
        [Fact]
        public async Task Dated_pivot_step_leaves_the_table_when_the_key_column_holds_no_dates_and_no_start_is_given()
        {
            aeTable table = await RunStep("PivotStepAsync", Table(new object[,] { { "Region", "Month", "Sales" }, { "North", "May", 10.0 }, { "South", "June", 5.0 } }),
                ("trows", new List<string> { "A" }), ("tkey", "B"), ("ttarget", "C"), ("tdated", ""), ("tperiod", "tday"), ("tend", "2024-05-31"));

            Assert.Equal(new[] { "Region", "Month", "Sales" }, table.ColumnNames.Values);
            Assert.Equal(new double?[] { 10, 5 }, table.ColumnAsNumbers(2));
        }

        /// <summary>The rule column of a text column (AeJjQk) tries the next rule for a cell that fails an is-a-number rule.</summary>
        [Fact]
        public void Rule_column_goes_on_to_the_next_rule_after_a_failed_is_a_number_rule()
        {
            aeTable table = new aeTable();
            table.addColumn(new[] { "Tea", "42", "Cocoa" }, "Product");

            table.AeJjQk("Product", "Kind", "other", new List<string> { "tisnum => =>number", "teq =>tea =>drink" });

            Assert.Equal(new[] { "drink", "number", "other" }, table.ColumnAsText(1));
        }
    }
}
