using System.Reflection;
using PririTia.alleLix;
using PririTia.belveVia;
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
    /// <summary>
    /// The Google Analytics account store (GoogleAuthenticator, reached as AekQ1qk by the connector's
    /// runs and the /googleanalytics/accounts page). It keeps its file under a hidden name and hides
    /// keys ending in hidden suffixes; the test gives them names of its own and points the add-in's
    /// settings folder at a temporary folder.
    /// </summary>
    [Collection("StartTests")]
    public class GoogleAnalyticsAccountTests : IDisposable
    {
        private static readonly int[] Entries = { 1, 20, 21, 22, 29, 32, 33, 3750, 3751, 3752, 3753 };
        private readonly string userRoot = aeCore.UserRoot;
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();

        public void Dispose()
        {
            aeCore.UserRoot = userRoot;
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
            ResetStore();
        }

        /// <summary>The store reads its file once (on first use); this makes the next use read it again.</summary>
        private static void ResetStore() =>
            typeof(GoogleAuthenticator).GetProperty("ConnectionFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        [Fact]
        public void Account_store_adds_lists_marks_and_removes_accounts_with_their_own_entries()
        {
            string folder = Directory.CreateTempSubdirectory("priritia-ga").FullName;
            aeCore.UserRoot = folder;
            (aeCore.g[1], aeCore.g[29], aeCore.g[32], aeCore.g[33]) = ("access_token", "refresh_token", "expires_in", "login");
            (aeCore.g[20], aeCore.g[21], aeCore.g[22]) = ("#expires", "#refresh", "#hint");
            (aeCore.g[3751], aeCore.g[3752], aeCore.g[3753], aeCore.g[3750]) = ("#a", "#b", "#c", "ga.txt");
            ResetStore();

            AekQ1qk.AeJKyk("Beta", new Dictionary<string, string> { { "access_token", "token-b" }, { "refresh_token", "refresh-b" } });
            AekQ1qk.AeJKyk("Acme", new Dictionary<string, string> { { "access_token", "token-a" } });
            Assert.Equal(new[] { "Acme", "Beta" }, AekQ1qk.AeJKYX());
            Assert.True(AekQ1qk.Ae8q6z4b4j("Beta"));

            // With none marked, the first account becomes the default; marking another moves the mark.
            Assert.Equal("Acme", AekQ1qk.Aeqxbq());
            Assert.True(AekQ1qk.Ae3q5xbv("Beta"));
            Assert.Equal(new[] { "*Beta", "Acme" }, AekQ1qk.AeJKYX().OrderBy(a => a, StringComparer.Ordinal));
            // An unknown name marks nothing and takes the mark away.
            Assert.False(AekQ1qk.Ae3q5xbv("Nobody"));
            Assert.Equal(new[] { "Acme", "Beta" }, AekQ1qk.AeJKYX());

            // Removing an account removes its own entries (the refresh token) and nothing else.
            Assert.True(AekQ1qk.AeJzwG("Beta"));
            Assert.False(AekQ1qk.Ae8q6z4b4j("Beta"));
            string[] lines = File.ReadAllLines(Path.Combine(folder, "ga.txt"));
            Assert.Equal(new[] { "Acme" }, lines.Select(l => l.Substring(0, l.IndexOf('='))));
        }
    }
}
