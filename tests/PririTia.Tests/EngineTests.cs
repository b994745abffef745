using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Xunit;
using ePriority = PririTia.WorkbookPane.AggregateFunction;

namespace PririTia.Tests
{
    /// <summary>
    /// The engine's table jobs as the pane's steps run them on an aeTable read from a worksheet range (the Excel
    /// stand-in's Range.Value2), with the add-in loaded through the Excel-DNA stand-in (its status line is used by the
    /// pivot). Jobs whose options are hidden strings (the filter's operators, the steps' keywords) are called with the
    /// values the steps pass after reading them.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class EngineTests
    {
        private static readonly AddInHost Host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), new Application());

        /// <summary>Writes the cells into a new sheet and reads the range back into a table, headers in the first row (or column).</summary>
        private static aeTable Read(object[,] cells, bool transposed = false)
        {
            Assert.NotNull(Host);
            var excel = new Application();
            Worksheet sheet = (Worksheet)excel.Workbooks.Add().Worksheets[1];
            Microsoft.Office.Interop.Excel.Range range = sheet.Range[sheet.Cells[1, 1], sheet.Cells[cells.GetLength(0), cells.GetLength(1)]];
            range.Value2 = cells;
            object[,] values = range.Value2;
            return transposed ? new aeTable(values, true, true) : new aeTable(values, true);
        }

        private static aeTable Sales() => Read(new object[,]
        {
            { "Region", "Product", "Sales" },
            { "North", "Tea", 10.0 },
            { "South", "Tea", 5.0 },
            { "North", "Coffee", 7.0 },
            { "North", "Tea", 3.0 },
        });

        private static aeTable Prices() => Read(new object[,] { { "Product", "Price" }, { "Tea", 2.5 }, { "Coffee", 4.0 }, { "Cocoa", 3.0 } });

        private static string[] Column(aeTable table, string name) => table.ColumnAsText(table.ColumnNames.First(c => c.Value == name).Key);

        [Fact]
        public void Top_rows_are_the_first_rows_of_every_column()
        {
            aeTable top = Sales().AexZ1xZ(0, 2);

            Assert.Equal(2, top.RowCount);
            Assert.Equal(new[] { "North", "South" }, Column(top, "Region"));
            Assert.Equal(new[] { "10", "5" }, Column(top, "Sales"));
        }

        [Fact]
        public void Transposed_read_takes_each_sheet_row_as_a_typed_column()
        {
            aeTable table = Read(new object[,] { { "Name", "Ann", "Bob" }, { "Age", 30.0, 40.0 } }, transposed: true);

            Assert.Equal(new[] { "Name", "Age" }, table.ColumnNames.Values);
            Assert.Equal(1, table.GetColumnType(0));
            Assert.Equal(2, table.GetColumnType(1));
            Assert.Equal(new double?[] { 30, 40 }, table.ColumnAsNumbers(1));
        }

        [Fact]
        public async Task Join_on_a_key_adds_the_other_tables_columns_to_each_matching_row()
        {
            aeTable joined = new aeTable();
            string error = await Sales().JoinTable(Prices(), joined, new List<string> { "Product" }, false, true, false, false,
                ePriority.Aex8z5z6w, ePriority.AebJQv, ePriority.Aex8z5z6w, new CancellationTokenSource());

            Assert.Null(error);
            Assert.Equal(new[] { "Region", "Product", "Sales", "Price" }, joined.ColumnNames.Values);
            Assert.Equal(new[] { "2.5", "2.5", "4", "2.5" }, Column(joined, "Price"));
            Assert.Equal(4, joined.RowCount);
        }

        [Fact]
        public async Task Join_leaves_a_blank_key_unmatched_by_a_zero_key()
        {
            aeTable left = Read(new object[,] { { "Discount", "Sales" }, { null, 10.0 }, { 5.0, 7.0 } });
            aeTable right = Read(new object[,] { { "Discount", "Rate" }, { 0.0, 0.9 }, { 5.0, 0.8 } });
            aeTable joined = new aeTable();

            Assert.Null(await left.JoinTable(right, joined, new List<string> { "Discount" }, false, true, false, false,
                ePriority.Aex8z5z6w, ePriority.AebJQv, ePriority.Aex8z5z6w, new CancellationTokenSource()));

            Assert.Equal(new double?[] { null, 0.8 }, joined.ColumnAsNumbers(2));
        }

        [Fact]
        public void Merge_on_a_key_fills_every_row_that_carries_it()
        {
            var queries = new DataFrame();
            queries.addColumn(new List<string> { "tea", "tea", "coffee" }, "Query");
            var clicks = new DataFrame();
            clicks.addColumn(new List<string> { "tea", "coffee" }, "Query");
            clicks.addColumn(new List<double?> { 4, 9 }, "Clicks");

            Assert.Null(queries.mergeSmarterMerge(clicks, new List<string> { "Query" }, "May "));

            Assert.Equal(new[] { "Query", "May Clicks" }, queries.columnLabels.Values);
            Assert.Equal(new double?[] { 4, 4, 9 }, queries.numberColumns[1]);
        }

        [Fact]
        public async Task Upper_quartile_of_the_matched_values_interpolates_at_three_quarters()
        {
            aeTable prices = Read(new object[,] { { "Product", "Price" }, { "Tea", 1.0 }, { "Tea", 2.0 }, { "Tea", 3.0 } });
            aeTable joined = new aeTable();
            aeTable lookedUp = Sales();

            Assert.Null(await Sales().JoinTable(prices, joined, new List<string> { "Product" }, false, true, false, false,
                ePriority.Aex8z5z6w, ePriority.AeB9j1qQ, ePriority.Aex8z5z6w, new CancellationTokenSource()));
            Assert.Null(await lookedUp.LookupColumns(prices, 1, 0, new List<string> { "Price" }, false, false,
                ePriority.Aex8z5z6w, ePriority.AeB9j1qQ, ePriority.Aex8z5z6w, new CancellationTokenSource()));

            Assert.Equal("2.75", Column(joined, "Price")[0]);
            Assert.Equal("2.75", Column(lookedUp, "Price")[0]);
        }

        [Fact]
        public async Task Looked_up_text_field_keeps_its_text_when_only_the_date_aggregation_counts()
        {
            aeTable makers = Read(new object[,] { { "Product", "Maker" }, { "Tea", "Acme" }, { "Coffee", "Bean Co" } });
            aeTable lookedUp = Sales();

            Assert.Null(await lookedUp.LookupColumns(makers, 1, 0, new List<string> { "Maker" }, false, false,
                ePriority.Aex8z5z6w, ePriority.AebJQv, ePriority.AevB8b3j, new CancellationTokenSource()));

            Assert.Equal(new[] { "Acme", "Acme", "Bean Co", "Acme" }, Column(lookedUp, "Maker"));
        }

        [Fact]
        public async Task Key_filter_keeps_or_drops_the_rows_whose_key_the_reference_table_holds()
        {
            aeTable reference = Read(new object[,] { { "Product" }, { "Coffee" } });
            aeTable kept = new aeTable();
            aeTable dropped = new aeTable();

            Assert.Null(await Sales().FilterByKeyTable(reference, kept, new List<string> { "Product" }, false, false, false, true, new CancellationTokenSource()));
            Assert.Null(await Sales().FilterByKeyTable(reference, dropped, new List<string> { "Product" }, false, false, false, false, new CancellationTokenSource()));

            Assert.Equal(new[] { "Coffee" }, Column(kept, "Product"));
            Assert.Equal(new[] { "10", "5", "3" }, Column(dropped, "Sales"));
        }

        [Fact]
        public async Task Pivot_sums_the_value_column_by_key_row_and_index_column()
        {
            aeTable pivot = await Sales().PivotByIndexColumn(new List<int> { 0 }, false, false, 1, 2, ePriority.AebJQv, "yyyy-MM-dd",
                WorkbookPane.DatePeriod.Aevg1bJ, null, null, false, false, new CancellationTokenSource());

            Assert.True(string.IsNullOrEmpty(pivot.Status));
            Assert.Equal(new[] { "Region", "Tea", "Coffee" }, pivot.ColumnNames.Values);
            Assert.Equal(new[] { "North", "South" }, Column(pivot, "Region"));
            Assert.Equal(new double?[] { 13, 5 }, pivot.ColumnAsNumbers(1));
            Assert.Equal(new double?[] { 7, null }, pivot.ColumnAsNumbers(2));
        }

        [Fact]
        public async Task Pivot_upper_quartile_and_average_of_a_cell_with_three_values_or_none()
        {
            aeTable sales = Read(new object[,]
            {
                { "Region", "Product", "Sales" }, { "North", "Tea", 1.0 }, { "North", "Tea", 2.0 }, { "North", "Tea", 3.0 }, { "South", "Tea", null },
            });

            aeTable upper = await sales.PivotByIndexColumn(new List<int> { 0 }, false, false, 1, 2, ePriority.AeB9j1qQ, "yyyy-MM-dd",
                WorkbookPane.DatePeriod.Aevg1bJ, null, null, false, false, new CancellationTokenSource());
            aeTable average = await sales.PivotByIndexColumn(new List<int> { 0 }, false, false, 1, 2, ePriority.AekG9k0g, "yyyy-MM-dd",
                WorkbookPane.DatePeriod.Aevg1bJ, null, null, false, false, new CancellationTokenSource());

            Assert.Equal(new double?[] { 2.75, null }, upper.ColumnAsNumbers(1));
            Assert.Equal(new double?[] { 2, null }, average.ColumnAsNumbers(1));
        }

        [Fact]
        public async Task Regex_replace_refuses_a_bad_pattern_before_any_cell_and_follows_ignore_case()
        {
            aeTable sales = Sales();

            aeTable bad = await sales.ReplaceInColumns(new List<int> { 0, 1 }, false, false, false, true, "(", "x", new CancellationTokenSource());
            aeTable replaced = await sales.ReplaceInColumns(new List<int> { 1 }, true, false, false, true, "^tea$", "Chai", new CancellationTokenSource());

            Assert.False(string.IsNullOrEmpty(bad.Status));
            Assert.Equal(new[] { "North", "South", "North", "North" }, Column(sales, "Region"));
            Assert.Equal(new[] { "Chai", "Chai", "Coffee", "Chai" }, Column(replaced, "Product"));
        }

        [Fact]
        public async Task Subtotal_groups_rows_by_the_key_column_and_sums_the_others()
        {
            aeTable sales = Sales();
            SortedList<int, List<int>> groups = sales.GroupRows(new List<int> { 0 }, false, false, false);
            aeTable result = new aeTable();

            Assert.Null(result.AddGroupFirstValueColumn(sales, 0, groups));
            Assert.Null(await result.AddGroupReduceColumn(sales, 2, groups, ePriority.Aevg1bJ, ePriority.AebJQv, ePriority.Aevg1bJ, new CancellationTokenSource()));

            Assert.Equal(new[] { "North", "South" }, Column(result, "Region"));
            Assert.Equal(new double?[] { 20, 5 }, result.ColumnAsNumbers(1));
        }

        [Fact]
        public void Grouping_keeps_a_blank_key_apart_from_a_zero_key()
        {
            aeTable table = Read(new object[,] { { "Discount", "Sales" }, { 0.0, 10.0 }, { null, 5.0 }, { 0.0, 7.0 } });

            SortedList<int, List<int>> groups = table.GroupRows(new List<int> { 0 }, false, false, false);

            Assert.Equal(new[] { 0, 1 }, groups.Keys);
            Assert.Equal(new[] { 0, 2 }, groups[0]);
        }

        [Fact]
        public void Loaded_columns_of_multi_digit_numbers_and_decimals_below_one_are_numbers()
        {
            var byColumn = new aeTable();
            var byRow = new aeTable();
            byColumn.InterpertColumnsByValues(new List<List<string>> { new() { "Clicks", "12", "0.5", "345" } }, true, "yyyy-MM-dd", null, ".", ",");
            byRow.InterpertTextColumns(new List<List<string>> { new() { "Clicks" }, new() { "12" }, new() { "0.5" }, new() { "345" } }, true, "yyyy-MM-dd", null, ".", ",");

            Assert.Equal(new double?[] { 12, 0.5, 345 }, byColumn.ColumnAsNumbers(0));
            Assert.Equal(new double?[] { 12, 0.5, 345 }, byRow.ColumnAsNumbers(0));
            Assert.Equal(2, byRow.GetColumnType(0));
        }

        [Fact]
        public void Millions_conversion_leaves_the_stored_number_column_as_it_was()
        {
            aeTable sales = Sales();

            sales.AeQX8z2q(2);

            Assert.Equal(new double?[] { 1e-5, 5e-6, 7e-6, 3e-6 }, sales.AeQX8z2q(2));
            Assert.Equal(new double?[] { 10, 5, 7, 3 }, sales.ColumnAsNumbers(2));
        }

        [Fact]
        public async Task Written_file_quotes_a_text_cell_with_a_line_break()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            aeTable notes = Read(new object[,] { { "Note", "Sales" }, { "first\nsecond", 10.0 } });

            await notes.Aeq1wGY(path, ",", false, false, "yyyy-MM-dd", new CancellationTokenSource());

            Assert.Equal("Note,Sales\n\"first\nsecond\",10", File.ReadAllText(path).Replace("\r\n", "\n").TrimEnd('\n'));
            File.Delete(path);
        }

        [Fact]
        public void Empty_table_or_missing_column_gives_no_rows_and_no_groups()
        {
            Assert.Equal(0, new aeTable().AexZ1xZ(0, 3).RowCount);
            Assert.Null(new aeTable().GroupRows(new List<int> { 0 }, false, false, false));
            Assert.Null(Sales().GroupRows(new List<int> { 7 }, false, false, false));
        }

        /// <summary>
        /// The copy step (CopyTableStepAsync) cancelled mid-copy keeps the table it was to replace: a saved table of the
        /// target name, or the current table when a saved one is restored. Its setting names are hidden strings.
        /// </summary>
        [Fact]
        public async Task Cancelled_copy_step_keeps_the_table_it_was_to_replace()
        {
            (string, string, string) saved = (aeCore.g[636], aeCore.g[915], aeCore.g[48]);
            (aeCore.g[636], aeCore.g[915], aeCore.g[48]) = ("tcopyto", "tcopyfrom", "!tcancelled");
            try
            {
                var cancelled = new CancellationTokenSource();
                cancelled.Cancel();
                WorkbookPane pane = ScriptTests.BarePane();
                aeTable current = Sales(), old = Prices();
                pane.NamedTables["ᴁ Current Table"] = current;
                pane.NamedTables["Old"] = old;
                System.Reflection.MethodInfo step = typeof(WorkbookPane).GetMethod("CopyTableStepAsync", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                pane.StepSettings = new Dictionary<string, object> { ["tcopyto"] = "Old" };
                Assert.Equal("!tcancelled", await (Task<string>)step.Invoke(pane, new object[] { "", cancelled }));
                Assert.Same(old, pane.NamedTables.GetValueOrDefault("Old"));

                pane.StepSettings = new Dictionary<string, object> { ["tcopyfrom"] = "Old" };
                Assert.Equal("!tcancelled", await (Task<string>)step.Invoke(pane, new object[] { "", cancelled }));
                Assert.Same(current, pane.NamedTables.GetValueOrDefault("ᴁ Current Table"));
            }
            finally
            {
                (aeCore.g[636], aeCore.g[915], aeCore.g[48]) = saved;
            }
        }

        /// <summary>
        /// The sort step (SortStepAsync) in its by-number mode on a table without number columns has no criteria and
        /// keeps the rows as they were. Its setting names and mode word are hidden strings (empty here: the by-number mode).
        /// </summary>
        [Fact]
        public async Task Sort_step_without_criteria_keeps_the_rows()
        {
            WorkbookPane pane = ScriptTests.BarePane();
            pane.NamedTables["ᴁ Current Table"] = Read(new object[,] { { "Region", "Product" }, { "North", "Tea" }, { "South", "Coffee" } });
            System.Reflection.MethodInfo step = typeof(WorkbookPane).GetMethod("SortStepAsync", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            Assert.Null(await (Task<string>)step.Invoke(pane, new object[] { "", true, new CancellationTokenSource() }));

            Assert.Equal(new[] { "North", "South" }, Column(pane.NamedTables["ᴁ Current Table"], "Region"));
            Assert.Equal(new[] { "Tea", "Coffee" }, Column(pane.NamedTables["ᴁ Current Table"], "Product"));
        }

        [Fact]
        public async Task Cancelled_jobs_stop_with_the_cancel_message_and_write_no_result()
        {
            var cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            aeTable joined = new aeTable();
            aeTable kept = new aeTable();

            Assert.Equal(aeCore.g[48], await Sales().JoinTable(Prices(), joined, new List<string> { "Product" }, false, true, false, false,
                ePriority.Aex8z5z6w, ePriority.AebJQv, ePriority.Aex8z5z6w, cancelled));
            Assert.Equal(aeCore.g[48], await Sales().FilterByKeyTable(Prices(), kept, new List<string> { "Product" }, false, false, false, true, cancelled));
            aeTable pivot = await Sales().PivotByIndexColumn(new List<int> { 0 }, false, false, 1, 2, ePriority.AebJQv, "yyyy-MM-dd",
                WorkbookPane.DatePeriod.Aevg1bJ, null, null, false, false, cancelled);

            Assert.Equal(0, joined.ColumnNames.Count);
            Assert.Equal(0, kept.ColumnNames.Count);
            Assert.Equal(1, pivot.RowCount);
            Assert.Single(pivot.ColumnNames);
        }
    }
}
