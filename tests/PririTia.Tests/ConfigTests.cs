using System.Reflection;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using PririTia;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The configuration core of the WinForms editors: ConfigParser's table steps (private, as no
    /// dispatcher in the source calls them, so they are reached by name), SheetIndexer on a
    /// workbook of the Excel stand-in, and DataFrame. Every hidden key of ConfigParser reads the
    /// empty AnalyticsPanel.Messages entry, so its settings sit under the one key "".
    /// </summary>
    public class ConfigTests
    {
        private static object Step(ConfigParser parser, string name)
        {
            return typeof(ConfigParser).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(parser, new object[] { null });
        }

        private static double? Summarize(ConfigParser.ColumnKind kind, params double?[] values)
        {
            MethodInfo summarize = typeof(ConfigParser).GetMethod("Summarize", BindingFlags.NonPublic | BindingFlags.Static);
            return (double?)summarize.Invoke(null, new object[] { kind, values.ToList() });
        }

        /// <summary>A current table of five rows: a number column n (1..5) and a text column t.</summary>
        private static ConfigParser ParserWithTable(object setting)
        {
            object[,] cells = new object[6, 2];
            cells[0, 0] = "n";
            cells[0, 1] = "t";
            for (int row = 1; row <= 5; row++)
            {
                cells[row, 0] = (double)row;
                cells[row, 1] = "r" + row;
            }
            ConfigParser parser = new ConfigParser();
            parser.Entries[ConfigParser.CacheKey] = new ColumnParser(cells, true);
            parser._variables[string.Empty] = setting;
            return parser;
        }

        [Fact]
        public void Summarize_CombinesTheValuesThatAreSet()
        {
            // Sum, average, count, distinct count, minimum and maximum, nulls ignored by each.
            Assert.Equal(6d, Summarize(ConfigParser.ColumnKind.Option10, 1, null, 2, 3));
            Assert.Equal(2d, Summarize(ConfigParser.ColumnKind.Option11, 1, null, 2, 3));
            Assert.Equal(3d, Summarize(ConfigParser.ColumnKind.Option12, 1, null, 2, 3));
            Assert.Equal(2d, Summarize(ConfigParser.ColumnKind.Option13, 1, 1, null, 2));
            Assert.Equal(1d, Summarize(ConfigParser.ColumnKind.Option15, 3, null, 1, 2));
            Assert.Equal(3d, Summarize(ConfigParser.ColumnKind.Option16, 3, null, 1, 2));
        }

        [Fact]
        public void Summarize_WithoutValues_CountsZeroAndGivesNoTotal()
        {
            Assert.Equal(0d, Summarize(ConfigParser.ColumnKind.Option12, null, null));
            Assert.Null(Summarize(ConfigParser.ColumnKind.Option10, null, null));
            Assert.Null(Summarize(ConfigParser.ColumnKind.Option11));
            // A kind that is no aggregate gives nothing.
            Assert.Null(Summarize(ConfigParser.ColumnKind.Option1, 1, 2));
        }

        [Fact]
        public void RowFilter_DropsTheBottomRows()
        {
            // A count with neither flag set drops that many rows from the bottom.
            ConfigParser parser = ParserWithTable("2");
            Assert.Null(Step(parser, "ExtractRangeValues"));
            ColumnParser result = parser.Entries[ConfigParser.CacheKey];
            Assert.Equal(3, result.GetCount());
            Assert.Equal(new double?[] { 1, 2, 3 }, result.NumberColumns[0]);
            Assert.Equal(new[] { "r1", "r2", "r3" }, result.TextColumns[1]);
        }

        [Fact]
        public void RowFilter_ErrorPaths()
        {
            // No count: the table stays as it was.
            ConfigParser unchanged = ParserWithTable("0");
            ColumnParser before = unchanged.Entries[ConfigParser.CacheKey];
            Assert.Null(Step(unchanged, "ExtractRangeValues"));
            Assert.Same(before, unchanged.Entries[ConfigParser.CacheKey]);

            // Dropping more rows than there are leaves the columns' names without rows.
            ConfigParser emptied = ParserWithTable("8");
            Assert.Null(Step(emptied, "ExtractRangeValues"));
            ColumnParser result = emptied.Entries[ConfigParser.CacheKey];
            Assert.Equal(0, result.GetCount());
            Assert.Equal(new[] { "n", "t" }, result.GetColumnNames().Values);
            Assert.All(result.GetColumnTypes().Values, kind => Assert.Equal(0, kind));
        }

        private static Workbook WorkbookWithMacroSheet(params string[] column)
        {
            Application excel = new Application();
            typeof(ExcelDnaUtil).GetProperty("Application").SetValue(null, excel);
            Workbook book = excel.Workbooks.Add();
            if (column.Length > 0)
            {
                Worksheet sheet = (Worksheet)book.Worksheets.Add();
                sheet.Name = "ᴁ PririTia Macros";
                for (int row = 0; row < column.Length; row++)
                {
                    ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[row + 1, 1]).Value2 = column[row];
                }
            }
            return book;
        }

        [Fact]
        public void SheetIndexer_ReadsAndMovesTheStoredGroups()
        {
            Workbook book = WorkbookWithMacroSheet("Report", "a", "b", "c");
            SheetIndexer indexer = new SheetIndexer(book);
            Assert.Equal(new List<string> { "Report" }, indexer.GetGroupNames());
            Assert.Equal(3, indexer.GetGroups("Report").Count);

            // Moving the third group up writes the new order as the column that is read.
            Assert.Null(indexer.MergeAdjacentGroups(new List<int> { 2 }, "Report", out List<int> moved));
            Assert.Equal(new List<int> { 1 }, moved);
            Assert.Equal(new[] { "a", "c", "b" }, indexer.GetGroups("Report").Select(g => g[0]));

            Assert.Null(indexer.RemoveGroups(new List<int> { 0 }, "Report"));
            Assert.Equal(new[] { "c", "b" }, indexer.GetGroups("Report").Select(g => g[0]));
        }

        [Fact]
        public void SheetIndexer_ErrorPaths()
        {
            SheetIndexer indexer = new SheetIndexer(WorkbookWithMacroSheet("Report", "a"));
            // Nothing selected, or an unknown name with no groups, gives a message.
            Assert.NotNull(indexer.RemoveGroups(new List<int>(), "Report"));
            Assert.NotNull(indexer.RemoveGroups(new List<int> { 0 }, "Missing"));
            Assert.False(indexer.GroupExists("Missing"));

            // A workbook without stored groups keeps no data sheet.
            Workbook empty = WorkbookWithMacroSheet();
            new SheetIndexer(empty);
            Assert.DoesNotContain(empty.Worksheets.Cast<Worksheet>(), s => s.Name == "ᴁ PririTia Macros");
        }

        [Fact]
        public void DataFrame_LoadsTypedColumnsUnderTheirHeaders()
        {
            object[,] cells = { { "name", "amount", "day" }, { "a", 1.5, new DateTime(2024, 1, 2) }, { "b", 2d, null } };
            DataFrame frame = new DataFrame(cells, true);
            Assert.Equal(2, frame.totalRows);
            Assert.Equal(new[] { "name", "amount", "day" }, frame.columnLabels.Values);
            Assert.Equal(new[] { 1, 2, 3 }, frame.columnType.Values);
            Assert.Equal(new double?[] { 1.5, 2 }, frame.getColumnAsNumbers(1));
            Assert.Equal(new DateTime?[] { new DateTime(2024, 1, 2), null }, frame.getDateColumn(2));
        }

        [Fact]
        public void DataFrame_ErrorPaths()
        {
            // A column mixing numbers and text is read as text; column letters past three give 0.
            object[,] cells = { { "x" }, { 1d }, { "two" } };
            DataFrame frame = new DataFrame(cells, true);
            Assert.Equal(1, frame.getColumnType(0));
            Assert.Null(frame.getColumnName(5));
            Assert.Equal(0, frame.getColumnType(5));
            Assert.Equal(28, DataFrame.LetterCode("AB"));
            Assert.Equal(0, DataFrame.LetterCode("ABCD"));
            Assert.Null(DataFrame.toDouble("abc"));
        }
    }
}
