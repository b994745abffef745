using PririTia.alleLix;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The Google connectors' jobs that run without the product's hidden strings.
    /// </summary>
    public class GoogleConnectorTests
    {
        [Fact]
        public void SearchConsole_reply_rows_become_a_table_with_a_header_row()
        {
            string reply = "{\"rows\":[{\"keys\":[\"2024-05-01\",\"shoes\"],\"clicks\":12,\"ctr\":0.5}," +
                "{\"keys\":[\"2024-05-02\",\"hats\"],\"clicks\":3,\"ctr\":0.25}],\"responseAggregationType\":\"byProperty\"}";

            object[,] table = new JsonTableParser().ParseTable(reply, "rows");

            Assert.Equal(new object[] { "keys", "keys-1", "clicks", "ctr" }, Row(table, 0));
            Assert.Equal(new object[] { "2024-05-02", "hats", 3.0, 0.25 }, Row(table, 2));

            // Nested objects give dotted column names; an array of arrays gives rows without a header.
            object[,] sites = new JsonTableParser().ParseTable("{\"siteEntry\":[{\"siteUrl\":\"https://a.example/\",\"x\":{\"y\":1}}]}", "siteEntry");
            Assert.Equal(new object[] { "siteUrl", "x.y" }, Row(sites, 0));
            object[,] values = new JsonTableParser().ParseTable("{\"v\":[[1,2],[3,4]]}", "v");
            Assert.Equal(new object[] { 3.0, 4.0 }, Row(values, 1));
        }

        [Fact]
        public void SearchConsole_reply_that_is_missing_or_cut_off_gives_no_rows()
        {
            Assert.Null(new JsonTableParser().ParseTable(null, "rows"));

            object[,] cut = new JsonTableParser().ParseTable("{\"rows\":[{\"a\":1}", "rows");
            Assert.Equal(1, cut.GetLength(0));
        }

        private static object[] Row(object[,] table, int row)
        {
            object[] cells = new object[table.GetLength(1)];
            for (int column = 0; column < cells.Length; column++)
                cells[column] = table[row, column];
            return cells;
        }
    }
}
