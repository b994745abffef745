using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using PririTia.alleLix;
using PririTia.belveVia;
using Connector = PririTia.belveVia.Connector;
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

        [Fact]
        public void Analytics_sort_by_columns_orders_rows_ascending_unless_the_column_is_marked_descending()
        {
            DataFrame table = new DataFrame();
            table.addColumn(new List<double?> { 2, 3, 1, 2 }, "n");
            table.addColumn(new List<string> { "y", "c", "a", "x" }, "t");
            List<int> Sort(Dictionary<int, bool> descending)
            {
                List<int> result = new List<int>();
                object[] args = { null, table, result, 0, new List<int> { 0, 1 }, descending };
                typeof(Connector).GetMethod("SortByColumns", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(RuntimeHelpers.GetUninitializedObject(typeof(Connector)), args);
                return (List<int>)args[2];
            }

            // The tie on 2 is broken by the text column, each column in its own direction.
            Assert.Equal(new[] { 2, 3, 0, 1 }, Sort(new Dictionary<int, bool>()));
            Assert.Equal(new[] { 1, 0, 3, 2 }, Sort(new Dictionary<int, bool> { { 0, true }, { 1, true } }));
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
    /// The Google Analytics connector (belveVia): its account store (GoogleAuthenticator, reached as
    /// AnalyticsAccounts by the runs and the /googleanalytics/accounts page) and the report step as the engine
    /// calls it. The store keeps its file under a hidden name and hides keys ending in hidden
    /// suffixes, and the step's settings, the service's JSON names and the request texts are hidden
    /// strings: the tests give the entries they use names of their own, point the add-in's settings
    /// folder at a temporary folder and the service at a loopback server.
    /// </summary>
    [Collection("StartTests")]
    public class GoogleAnalyticsTests : IDisposable
    {
        private static readonly int[] Entries =
        {
            1, 20, 21, 22, 29, 32, 33, 3750, 3751, 3752, 3753,
            580, 3783, 2227, 3789, 949, 954, 2693, 3922, 182, 59, 208, 1416, 2815, 332,
            3945, 3946, 3947, 3948, 3949, 3950, 3843, 3844, 3845, 3973, 3971, 3938, 3970, 3951,
            3995, 699, 4001, 2437, 924, 4004, 4008, 206, 1425, 3923, 3964,
        };
        private readonly string userRoot = aeCore.UserRoot;
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();

        public void Dispose()
        {
            aeCore.UserRoot = userRoot;
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
            ResetStore();
            Connector.AeQX3gG = null;
            Connector.MetadataByApiName.Clear();
        }

        /// <summary>The store reads its file once (on first use); this makes the next use read it again.</summary>
        private static void ResetStore() =>
            typeof(GoogleAuthenticator).GetProperty("ConnectionFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        private static string WithStore()
        {
            string folder = Directory.CreateTempSubdirectory("priritia-ga").FullName;
            aeCore.UserRoot = folder;
            (aeCore.g[1], aeCore.g[29], aeCore.g[32], aeCore.g[33]) = ("access_token", "refresh_token", "expires_in", "login");
            (aeCore.g[20], aeCore.g[21], aeCore.g[22]) = ("#expires", "#refresh", "#hint");
            (aeCore.g[3751], aeCore.g[3752], aeCore.g[3753], aeCore.g[3750]) = ("#a", "#b", "#c", "ga.txt");
            ResetStore();
            return folder;
        }

        [Fact]
        public void Account_store_adds_lists_marks_and_removes_accounts_with_their_own_entries()
        {
            string folder = WithStore();

            AnalyticsAccounts.SaveTokens("Beta", new Dictionary<string, string> { { "access_token", "token-b" }, { "refresh_token", "refresh-b" } });
            AnalyticsAccounts.SaveTokens("Acme", new Dictionary<string, string> { { "access_token", "token-a" } });
            Assert.Equal(new[] { "Acme", "Beta" }, AnalyticsAccounts.GetAccountNames());
            Assert.True(AnalyticsAccounts.HasToken("Beta"));

            // With none marked, the first account becomes the default; marking another moves the mark.
            Assert.Equal("Acme", AnalyticsAccounts.GetDefaultAccount());
            Assert.True(AnalyticsAccounts.SetDefaultAccount("Beta"));
            Assert.Equal(new[] { "*Beta", "Acme" }, AnalyticsAccounts.GetAccountNames().OrderBy(a => a, StringComparer.Ordinal));
            // An unknown name marks nothing and takes the mark away.
            Assert.False(AnalyticsAccounts.SetDefaultAccount("Nobody"));
            Assert.Equal(new[] { "Acme", "Beta" }, AnalyticsAccounts.GetAccountNames());

            // Removing an account removes its own entries (the refresh token) and nothing else.
            Assert.True(AnalyticsAccounts.RemoveAccount("Beta"));
            Assert.False(AnalyticsAccounts.HasToken("Beta"));
            string[] lines = File.ReadAllLines(Path.Combine(folder, "ga.txt"));
            Assert.Equal(new[] { "Acme" }, lines.Select(l => l.Substring(0, l.IndexOf('='))));
        }
        [Fact]
        public async Task Report_step_posts_the_report_request_and_turns_the_reply_into_a_table()
        {
            WithStore();
            AnalyticsAccounts.SaveTokens("Acme", new Dictionary<string, string> { { "access_token", "token-a" } });
            // The step's settings and its function name.
            (aeCore.g[580], aeCore.g[3783], aeCore.g[2227], aeCore.g[3789], aeCore.g[949], aeCore.g[954]) = ("account", "property", "metrics", "dimensions", "start", "end");
            (aeCore.g[2693], aeCore.g[3922]) = ("default", "report");
            // Metric-expression operators and their names, the built-in date fields, the offset token,
            // the left-out-dimension prefix and the request's address parts.
            (aeCore.g[182], aeCore.g[59], aeCore.g[208], aeCore.g[1416], aeCore.g[2815], aeCore.g[332]) = ("+", "-", "*", "/", "(", ")");
            (aeCore.g[3945], aeCore.g[3946], aeCore.g[3947], aeCore.g[3948], aeCore.g[3949], aeCore.g[3950]) = ("_p_", "_m_", "_t_", "_d_", "_o_", "_c_");
            (aeCore.g[3843], aeCore.g[3844], aeCore.g[3845], aeCore.g[3973], aeCore.g[3971]) = ("today", "now", "todaynow", "[OFFSET]", "~");
            (aeCore.g[3938], aeCore.g[3970], aeCore.g[3951]) = ("properties/", ":runReport", "/metadata");
            // The reply's JSON names (Data API runReport) and the text column type.
            (aeCore.g[3995], aeCore.g[699], aeCore.g[4001], aeCore.g[2437], aeCore.g[924]) = ("dimensionHeaders", "name", "metricHeaders", "type", "rows");
            (aeCore.g[4004], aeCore.g[4008], aeCore.g[206], aeCore.g[1425]) = ("dimensionValues", "metricValues", "value", "STRING");

            // The pane's WPF parts cannot load here; the step needs only its settings.
            WorkbookPane pane = (WorkbookPane)RuntimeHelpers.GetUninitializedObject(typeof(WorkbookPane));
            pane.StepSettings = new Dictionary<string, object>
            {
                { "account", "Acme" }, { "property", "123" }, { "metrics", "sessions" }, { "dimensions", "country" },
                { "start", "2024-05-01" }, { "end", "2024-05-31" },
            };

            string service = Connector.Ae0qj8kY;
            using HttpListener server = new HttpListener();
            string address = "http://localhost:" + FreePort() + "/";
            server.Prefixes.Add(address);
            server.Start();
            Connector.Ae0qj8kY = address;
            aeCore.AeXyBG = new HttpClient();
            try
            {
                Task<object> step = new Connector(pane).RunFunction("report", "aeConnectorbelveVia", new CancellationTokenSource());

                HttpListenerContext metadata = await server.GetContextAsync();
                Assert.Equal("/properties/123/metadata", metadata.Request.Url.AbsolutePath);
                await Answer(metadata, "{}");

                HttpListenerContext report = await server.GetContextAsync();
                Assert.Equal("/properties/123:runReport", report.Request.Url.AbsolutePath);
                string body = new StreamReader(report.Request.InputStream).ReadToEnd();
                Assert.Contains("{\"name\":\"country\"}", body);
                Assert.Contains("{\"name\":\"sessions\"}", body);
                Assert.Contains("\"startDate\":\"2024-05-01\",\"endDate\":\"2024-05-31\"", body);
                Assert.Contains("\"offset\":\"0\"", body);
                await Answer(report, "{\"dimensionHeaders\":[{\"name\":\"country\"}],\"metricHeaders\":[{\"name\":\"sessions\",\"type\":\"TYPE_INTEGER\"}]," +
                    "\"rows\":[{\"dimensionValues\":[{\"value\":\"France\"}],\"metricValues\":[{\"value\":\"12\"}]}," +
                    "{\"dimensionValues\":[{\"value\":\"Spain\"}],\"metricValues\":[{\"value\":\"3\"}]}],\"rowCount\":2}");

                // The engine turns the connector's object[] into its table (WorkbookPane.Ae5hzd6s).
                aeTable table = new aeTable(Assert.IsType<object[]>(await step));
                Assert.Equal(new[] { "country", "sessions" }, table.ColumnNames.Values);
                Assert.Equal(new[] { "France", "Spain" }, table.ColumnAsText(0));
                Assert.Equal(new[] { "12", "3" }, table.ColumnAsText(1));
            }
            finally
            {
                Connector.Ae0qj8kY = service;
            }
        }

        [Fact]
        public async Task Funnel_step_names_its_breakdown_dimension_in_one_object()
        {
            WithStore();
            AnalyticsAccounts.SaveTokens("Acme", new Dictionary<string, string> { { "access_token", "token-a" } });
            (aeCore.g[580], aeCore.g[3783], aeCore.g[2227], aeCore.g[3789], aeCore.g[949], aeCore.g[954]) = ("account", "property", "metrics", "dimensions", "start", "end");
            (aeCore.g[2693], aeCore.g[3923]) = ("default", "funnel");
            (aeCore.g[182], aeCore.g[59], aeCore.g[208], aeCore.g[1416], aeCore.g[2815], aeCore.g[332]) = ("+", "-", "*", "/", "(", ")");
            (aeCore.g[3945], aeCore.g[3946], aeCore.g[3947], aeCore.g[3948], aeCore.g[3949], aeCore.g[3950]) = ("_p_", "_m_", "_t_", "_d_", "_o_", "_c_");
            (aeCore.g[3843], aeCore.g[3844], aeCore.g[3845], aeCore.g[3973], aeCore.g[3971]) = ("today", "now", "todaynow", "[OFFSET]", "~");
            (aeCore.g[3938], aeCore.g[3964], aeCore.g[3951]) = ("properties/", ":runFunnelReport", "/metadata");

            WorkbookPane pane = (WorkbookPane)RuntimeHelpers.GetUninitializedObject(typeof(WorkbookPane));
            pane.StepSettings = new Dictionary<string, object>
            {
                { "account", "Acme" }, { "property", "123" }, { "metrics", "sessions" }, { "dimensions", "country" },
                { "start", "2024-05-01" }, { "end", "2024-05-31" },
            };

            string service = Connector.Ae0qj8kY;
            using HttpListener server = new HttpListener();
            string address = "http://localhost:" + FreePort() + "/";
            server.Prefixes.Add(address);
            server.Start();
            Connector.Ae0qj8kY = address;
            aeCore.AeXyBG = new HttpClient();
            try
            {
                Task<object> step = new Connector(pane).RunFunction("funnel", "aeConnectorbelveVia", new CancellationTokenSource());
                await Answer(await server.GetContextAsync(), "{}");

                HttpListenerContext funnel = await server.GetContextAsync();
                Assert.Equal("/properties/123:runFunnelReport", funnel.Request.Url.AbsolutePath);
                string body = new StreamReader(funnel.Request.InputStream).ReadToEnd();
                Assert.Contains("\"funnelBreakdown\":{\"breakdownDimension\":{\"name\":\"country\"},", body);
                await Answer(funnel, "{}");
                await step;
            }
            finally
            {
                Connector.Ae0qj8kY = service;
            }
        }

        private static async Task Answer(HttpListenerContext context, string json)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
