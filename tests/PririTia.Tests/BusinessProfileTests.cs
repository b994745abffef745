using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;
using Gbp = PririTia.dorviRio;

namespace PririTia.Tests
{
    /// <summary>
    /// The Business Profile connector (dorviRio) as its report page reaches it: the accounts and
    /// locations lists, answered by a local listener the connector's service addresses point at.
    /// The token store's key names, the entries' separator and the service's addresses and paths are
    /// hidden: the test gives them values of its own, puts them back and keeps the store in memory
    /// (no settings folder).
    /// </summary>
    [Collection("StartTests")]
    public class BusinessProfileTests : IDisposable
    {
        private static readonly int[] Entries = { 1, 20, 21, 22 };
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();
        private readonly string userRoot = aeCore.UserRoot;
        private readonly string separator = aeCore.MessageSeparator;
        private readonly string[] addresses = { Gbp.Connector.AccountsAddress, Gbp.Connector.LocationsAddress };
        private readonly string[] paths = { Gbp.Connector.AccountsPath, Gbp.Connector.LocationsPath, Gbp.Connector.LocationsQuery };

        public BusinessProfileTests()
        {
            aeCore.UserRoot = null;
            (aeCore.g[1], aeCore.g[20], aeCore.g[21], aeCore.g[22]) = ("#token", "#expires", "#refresh", "#name");
            aeCore.MessageSeparator = " | ";
            (Gbp.Connector.AccountsPath, Gbp.Connector.LocationsPath, Gbp.Connector.LocationsQuery) = ("accounts?size=20", "accounts/", "/locations?size=100");
        }

        public void Dispose()
        {
            aeCore.UserRoot = userRoot;
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
            aeCore.MessageSeparator = separator;
            (Gbp.Connector.AccountsAddress, Gbp.Connector.LocationsAddress) = (addresses[0], addresses[1]);
            (Gbp.Connector.AccountsPath, Gbp.Connector.LocationsPath, Gbp.Connector.LocationsQuery) = (paths[0], paths[1], paths[2]);
        }

        [Fact]
        public async Task Account_pages_become_name_and_id_entries_and_a_refused_location_list_gives_none()
        {
            Gbp.BusinessProfileAccounts.SaveTokens("shop", new Dictionary<string, string> { { "#token", "tok-1" } });
            using HttpListener server = new HttpListener();
            string address = "http://localhost:" + FreePort() + "/";
            server.Prefixes.Add(address);
            server.Start();
            (Gbp.Connector.AccountsAddress, Gbp.Connector.LocationsAddress) = (address, address);
            // The add-in makes its HTTP client when it starts; these tests do not start it.
            aeCore.AeXyBG ??= new HttpClient();

            Task<List<string>> accounts = Gbp.Connector.Current.GetBusinessAccountsAsync("shop", new CancellationTokenSource());
            HttpListenerContext first = await Next(server);
            Assert.Equal("Bearer tok-1", first.Request.Headers["Authorization"]);
            Reply(first, 200, "{\"accounts\":[{\"name\":\"accounts/111\",\"accountName\":\"Shop One\",\"type\":\"PERSONAL\"}],\"nextPageToken\":\"p2\"}");
            HttpListenerContext second = await Next(server);
            Assert.Equal("p2", second.Request.QueryString["pageToken"]);
            Reply(second, 200, "{\"accounts\":[{\"name\":\"accounts/222\",\"accountName\":\"Shop Two\"}]}");
            Assert.Equal(new[] { "Shop One | 111", "Shop Two | 222" }, await accounts);

            Task<List<string>> locations = Gbp.Connector.Current.GetBusinessLocationsAsync("shop", "111", new CancellationTokenSource());
            HttpListenerContext third = await Next(server);
            Assert.Equal("/accounts/111/locations", third.Request.Url.AbsolutePath);
            Reply(third, 403, "{\"error\":{\"code\":403,\"status\":\"PERMISSION_DENIED\"}}");
            Assert.Empty(await locations);
        }

        /// <summary>The next request, or a timeout when the connector sends none.</summary>
        private static Task<HttpListenerContext> Next(HttpListener server) => server.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(20));

        private static void Reply(HttpListenerContext context, int status, string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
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
