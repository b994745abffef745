using PririTia;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The JSON table decoder the connectors and the web request step read their replies with.
    /// </summary>
    public class JsonTableDecoderTests
    {
        [Fact]
        public void JsonTableDecoder_tables_the_rows_under_the_root_name()
        {
            string json = "{\"kind\":\"list\",\"files\":[{\"id\":\"1\",\"name\":\"a\",\"size\":3.5,\"owner\":{\"mail\":\"x@y\"},\"tags\":[\"p\",\"q\"]}," +
                "{\"name\":\"b\",\"id\":\"2\",\"shared\":true,\"size\":null}]}";

            object[,] t = new JsonTableDecoder().JsonDecode(json, "files");

            Assert.Equal(3, t.GetLength(0));
            var header = Enumerable.Range(0, t.GetLength(1)).Select(i => (string)t[0, i]).ToList();
            Assert.Equal(new[] { "id", "name", "size", "owner.mail", "tags", "tags-1", "shared" }, header);
            Assert.Equal(3.5, t[1, 2]);
            Assert.Equal("x@y", t[1, 3]);
            Assert.Equal("q", t[1, 5]);
            Assert.Equal("2", t[2, 0]);
            Assert.Equal(string.Empty, t[2, 2]);
            Assert.Equal(true, t[2, 6]);
            Assert.Null(t[2, 3]);
        }

        [Fact]
        public void JsonTableDecoder_joins_an_escaped_surrogate_pair_into_one_character()
        {
            object[,] t = new JsonTableDecoder().JsonDecode("{\"files\":[{\"name\":\"a\\ud83d\\ude00\"}]}", "files");

            Assert.Equal("a\U0001F600", t[1, 0]);
        }

        [Fact]
        public void JsonTableDecoder_include_and_exclude_lists_and_broken_json()
        {
            string json = "[{\"id\":\"1\",\"name\":\"a\",\"parents\":[\"r\"]},{\"id\":\"2\",\"name\":\"b\",\"parents\":[\"r\"]}]";
            var d = new JsonTableDecoder();

            object[,] only = d.JsonDecode(json, string.Empty, "id,parents");
            Assert.Equal(new object[] { "id", "parents" }, new[] { only[0, 0], only[0, 1] });
            Assert.Equal(2, only.GetLength(1));

            object[,] without = d.JsonDecode(json, null, new List<string> { "par" });
            Assert.Equal(new object[] { "id", "name" }, new[] { without[0, 0], without[0, 1] });
            Assert.Equal("b", without[2, 1]);

            // A reply cut short keeps the rows completed before the break.
            object[,] cut = d.JsonDecode("{\"files\":[{\"id\":\"1\"},{\"id\":\"2\",\"na", "files");
            Assert.Equal(2, cut.GetLength(0));
            Assert.Equal("1", cut[1, 0]);

            Assert.Null(d.JsonDecode(null, "files"));
            Assert.Equal(0, d.JsonDecode("{\"other\":[{\"id\":1}]}", "files").GetLength(1));
        }
    }
}
