using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;
using Bing = PririTia.melnoMex;
using MsAds = PririTia.talnoTra;
using LinkedIn = PririTia.elvaVo;
using CC = PririTia.cyraRa;

namespace PririTia.Tests
{
    /// <summary>
    /// The Microsoft Advertising (talnoTra), Bing Webmaster (melnoMex), LinkedIn Ads (elvaVo) and
    /// Constant Contact (cyraRa) connectors under the names their pages and the engine reach them
    /// by. The account stores keep their file under a hidden name and hide keys ending in hidden
    /// suffixes: the tests give those entries names of their own and point the add-in's settings
    /// folder at a temporary folder. The add-in's state is static, so these run one at a time.
    /// </summary>
    [Collection("StartTests")]
    public class MsConnectorTests : IDisposable
    {
        private static readonly int[] Entries = { 1, 20, 21, 22, 28, 29, 30, 32, 33, 34, 1390, 2185, 2186, 2312, 3519, 4011 };
        private readonly string userRoot = aeCore.UserRoot;
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();
        private readonly string folder = Directory.CreateTempSubdirectory("priritia-ms").FullName;

        public MsConnectorTests()
        {
            aeCore.UserRoot = folder;
            (aeCore.g[1], aeCore.g[20], aeCore.g[21], aeCore.g[22]) = ("#token", "#expires", "#refresh", "#name");
            (aeCore.g[32], aeCore.g[33]) = ("#expiry", "#email");
            (aeCore.g[3519], aeCore.g[2186]) = ("#scope", "#label");
            (aeCore.g[1390], aeCore.g[2185], aeCore.g[2312], aeCore.g[4011]) = ("msads.txt", "bingwebmaster.txt", "constantcontact.txt", "linkedin.txt");
        }

        public void Dispose()
        {
            aeCore.UserRoot = userRoot;
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
            Directory.Delete(folder, true);
        }

        /// <summary>Makes a store read its file again (it loads once, on first use).</summary>
        private static void Reload(Type store, string loadedFlag)
        {
            store.GetProperty(loadedFlag, BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
            store.GetField(loadedFlag, BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
        }

        [Fact]
        public void MsAds_token_store_adds_lists_marks_and_removes_profiles()
        {
            Reload(typeof(MsAds.BingAdsOAuth), "StoreName");

            MsAds.BingAdsOAuth.SaveTokens("Shop", new Dictionary<string, string> { { "#token", "t-shop" }, { "#email", "shop@example.com" } });
            MsAds.BingAdsOAuth.SaveTokens("*Club", new Dictionary<string, string> { { "#token", "t-club" } });

            Assert.Equal(new[] { "*Club", "Shop" }, MsAds.BingAdsOAuth.GetProfileNames().OrderBy(a => a, StringComparer.Ordinal));
            Assert.Equal("Club", MsAds.BingAdsOAuth.GetDefaultProfile());
            // Values are kept protected; the page reads the e-mail back through AeX7v1b1b.
            Assert.Equal("shop@example.com", aeCore.AeX7v1b1b(MsAds.BingAdsOAuth.GetValue("Shop#name")));
            Assert.DoesNotContain("t-shop", File.ReadAllText(Path.Combine(folder, "msads.txt")));

            Assert.True(MsAds.BingAdsOAuth.SetDefaultProfile("Shop"));
            Assert.Equal("Shop", MsAds.BingAdsOAuth.GetDefaultProfile());
            Assert.True(MsAds.BingAdsOAuth.RemoveProfile("Shop"));
            Reload(typeof(MsAds.BingAdsOAuth), "StoreName");
            Assert.Equal(new[] { "Club" }, MsAds.BingAdsOAuth.GetProfileNames());
        }

        [Fact]
        public void BingWebmaster_store_lists_without_label_entries_and_promotes_a_default()
        {
            Reload(typeof(Bing.BingAccounts), "StoreName");

            Bing.BingAccounts.SaveToken("site-b", new Dictionary<string, string> { { "#token", "key-b" } });
            Bing.BingAccounts.SaveToken("site-a", new Dictionary<string, string> { { "#token", "key-a" } });
            Bing.BingAccounts.SetValue("site-a#label", "Site A");

            Assert.Equal(new[] { "site-a", "site-b" }, Bing.BingAccounts.GetAccountNames());
            // No account is marked, so the first name becomes the default and is written back.
            Assert.Equal("site-a", Bing.BingAccounts.GetDefaultAccount());
            Assert.Contains("*site-a=", File.ReadAllText(Path.Combine(folder, "bingwebmaster.txt")));
            Assert.Equal("Site A", Bing.BingAccounts.GetValue("site-a#label"));

            Assert.True(Bing.BingAccounts.RemoveAccount("*site-a"));
            Assert.Equal(new[] { "site-b" }, Bing.BingAccounts.GetAccountNames());
            Assert.Null(Bing.BingAccounts.GetValue("site-a#label"));
        }

        [Fact]
        public void LinkedIn_and_ConstantContact_stores_add_list_and_remove()
        {
            Reload(typeof(LinkedIn.OAuthTokenManager), "TokenFilePath");
            LinkedIn.OAuthTokenManager.SaveUser("Ann", new Dictionary<string, string> { { "#token", "t-ann" }, { "#expiry", "2999-01-01 00:00:00" } });
            Assert.Equal(new[] { "Ann" }, LinkedIn.OAuthTokenManager.GetUserNames());
            Assert.True(LinkedIn.OAuthTokenManager.DeleteUser("Ann"));
            Assert.Empty(LinkedIn.OAuthTokenManager.GetUserNames());

            Reload(typeof(CC.ConstantContactAccounts), "cacheName");
            CC.ConstantContactAccounts.SaveTokens("Bob", new Dictionary<string, string> { { "#token", "t-bob" } });
            Assert.Equal(new[] { "Bob" }, CC.ConstantContactAccounts.GetAccountNames());
            Assert.True(CC.ConstantContactAccounts.RemoveAccount("Bob"));
            Assert.Empty(CC.ConstantContactAccounts.GetAccountNames());
        }

        [Fact]
        public async Task ConstantContact_refresh_keeps_the_refresh_token_the_service_rotates()
        {
            int[] entries = { 28, 29, 30, 2314, 2315, 2317 };
            string[] held = entries.Select(i => aeCore.g[i]).ToArray();
            (aeCore.g[28], aeCore.g[29], aeCore.g[30]) = ("grant_type", "refresh_token", "client_id");
            (aeCore.g[2314], aeCore.g[2315], aeCore.g[2317]) = ("cid", "", "https://cc.test/token");
            try
            {
                using FakeWeb service = new FakeWeb((request, body) => (HttpStatusCode.OK, "{\"#token\":\"t-2\",\"refresh_token\":\"r-2\"}"));
                Reload(typeof(CC.ConstantContactAccounts), "cacheName");
                CC.ConstantContactAccounts.SaveTokens("Bob", new Dictionary<string, string> { { "#token", "t-1" }, { "refresh_token", "r-1" } });

                Assert.Equal("t-2", aeCore.AeX7v1b1b(await CC.ConstantContactAccounts.GetTokenAsync("Bob", true, new CancellationTokenSource())));
                Assert.Contains("refresh_token=r-1", Assert.Single(service.Requests).Body);
                Assert.Equal("r-2", aeCore.AeX7v1b1b(CC.ConstantContactAccounts.GetValue("Bob#refresh")));
            }
            finally
            {
                for (int i = 0; i < entries.Length; i++) aeCore.g[entries[i]] = held[i];
            }
        }

        [Fact]
        public async Task ConstantContact_job_csv_comes_back_as_its_columns()
        {
            using FakeWeb service = new FakeWeb((request, body) => (HttpStatusCode.OK, "name,note\nAnn,\"one\ntwo\"\nBob,x"));

            Task<List<List<string>>> read = Task.Run(() => CC.Connector.Ae3j8kv7v(new System.Text.StringBuilder("https://cc.test/job.csv"), null, new CancellationTokenSource()));

            Assert.Same(read, await Task.WhenAny(read, Task.Delay(10000)));
            Assert.Equal(new List<List<string>> { new() { "name", "Ann", "Bob" }, new() { "note", "one" + Environment.NewLine + "two", "x" } }, await read);
        }

        /// <summary>
        /// Runs a Constant Contact step function for the account Bob on a pane with the given settings; the names
        /// of the account setting and of its reference flag are hidden, the test gives them. The connector's pane is put back.
        /// </summary>
        private static async Task<object> CcStep(string function, Dictionary<string, object> settings)
        {
            (WorkbookPane pane, CC.Connector current) = (CC.Connector.Pane, CC.Connector.Current);
            (string account, string reference) = (aeCore.g[580], aeCore.g[581]);
            (aeCore.g[580], aeCore.g[581]) = ("account", "accountRef");
            try
            {
                Reload(typeof(CC.ConstantContactAccounts), "cacheName");
                CC.ConstantContactAccounts.SaveTokens("Bob", new Dictionary<string, string> { { "#token", "t-bob" } });
                WorkbookPane step = (WorkbookPane)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(WorkbookPane));
                step.StepSettings = settings;
                step.StepSettings["account"] = "Bob";
                return await new CC.Connector(step).RunFunction(function, null, new CancellationTokenSource());
            }
            finally
            {
                (CC.Connector.Pane, CC.Connector.Current) = (pane, current);
                (aeCore.g[580], aeCore.g[581]) = (account, reference);
            }
        }

        [Fact]
        public async Task ConstantContact_status_report_follows_a_next_link_from_the_host_root()
        {
            // The first page links the next by a path from the host root; the link's key and the step's
            // function name are hidden, the test gives them.
            int[] entries = { 2584, 2695 };
            string[] held = entries.Select(i => aeCore.g[i]).ToArray();
            (aeCore.g[2584], aeCore.g[2695]) = ("href", "statusDetails");
            try
            {
                using FakeWeb service = new FakeWeb((request, body) => (HttpStatusCode.OK,
                    request.RequestUri.Query.Contains("cursor") ? "{\"status\":\"Done\"}" : "{\"status\":\"Done\",\"_links\":{\"next\":{\"href\":\"/v3/emails/email/reports/campaigns/status?cursor=abc\"}}}"));

                await CcStep("statusDetails", new Dictionary<string, object>());

                Assert.Equal(2, service.Requests.Count);
                Assert.Equal("https://api.cc.email/v3/emails/email/reports/campaigns/status?cursor=abc", service.Requests[1].Request.RequestUri.OriginalString);
            }
            finally
            {
                for (int i = 0; i < entries.Length; i++) aeCore.g[entries[i]] = held[i];
            }
        }

        [Fact]
        public async Task ConstantContact_clicks_with_a_repeated_list_id_give_an_error_table()
        {
            // The list lookup logs through the running add-in; the names of the list filter setting and of its
            // every-list value are hidden, the test gives them.
            (aeCore instance, string filter, string every) = (aeCore.Instance, aeCore.g[2499], aeCore.g[2502]);
            aeCore.Instance ??= new aeCore();
            (aeCore.g[2499], aeCore.g[2502]) = ("listFilter", "all");
            try
            {
                // Each field of the list lookup's answer is a list keyed by its value, so the two give the id L1 twice.
                using FakeWeb service = new FakeWeb((request, body) => (HttpStatusCode.OK, "{\"first\":\"L1\",\"second\":\"L1\"}"));

                object result = await CcStep("getClicks", new Dictionary<string, object> { { "listFilter", "all" } });

                Assert.Single(service.Requests);
                string message = Assert.Single(new aeTable(Assert.IsType<object[]>(result)).ColumnAsText(0));
                Assert.StartsWith("Error: ", message);
                Assert.Contains("L1", message);
            }
            finally
            {
                (aeCore.Instance, aeCore.g[2499], aeCore.g[2502]) = (instance, filter, every);
            }
        }

        [Fact]
        public async Task Lookups_send_nothing_without_an_account_or_once_cancelled()
        {
            CancellationTokenSource cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            Reload(typeof(MsAds.BingAdsOAuth), "StoreName");

            Assert.Empty(await MsAds.Connector.Ae6k5zx(null, new CancellationTokenSource()));
            Assert.Empty(await MsAds.Connector.AexXZ("nobody", "1", new CancellationTokenSource()));
            Assert.Empty(await Bing.Connector.Current.Aej4x4wj("nobody", new CancellationTokenSource()));
            Assert.Empty(await MsAds.BingAdsOAuth.CompleteAuthorizationAsync(new Dictionary<string, string>(), cancelled));
            Assert.Null(await CC.ConstantContactAccounts.GetTokenAsync("Bob", false, cancelled));
        }

        [Fact]
        public async Task Site_list_of_a_refused_request_is_empty_and_the_key_was_sent()
        {
            Reload(typeof(Bing.BingAccounts), "StoreName");
            Bing.BingAccounts.SaveToken("site", new Dictionary<string, string> { { "#token", "key-1" } });
            (string service, string path) = (Bing.Connector.ApiBaseUrl, Bing.Connector.AeSitesPath);
            using HttpListener server = new HttpListener();
            string address = "http://localhost:" + FreePort() + "/";
            server.Prefixes.Add(address);
            server.Start();
            (Bing.Connector.ApiBaseUrl, Bing.Connector.AeSitesPath) = (address, "sites?apikey=");
            // The add-in makes its HTTP client when it starts and disposes it when it closes; these tests do not start it.
            aeCore.AeXyBG = new HttpClient();
            try
            {
                Task<List<string>> sites = Bing.Connector.Current.Aej4x4wj("site", new CancellationTokenSource());
                HttpListenerContext request = await server.GetContextAsync();
                Assert.Equal("key-1", request.Request.QueryString["apikey"]);
                request.Response.StatusCode = 500;
                request.Response.Close();
                Assert.Empty(await sites);
            }
            finally
            {
                (Bing.Connector.ApiBaseUrl, Bing.Connector.AeSitesPath) = (service, path);
            }
        }

        [Fact]
        public async Task Token_renewal_sends_an_encoded_form_and_keeps_the_refresh_token_the_service_rotates()
        {
            (aeCore.g[28], aeCore.g[29], aeCore.g[30], aeCore.g[34]) = ("grant_type", "refresh_token", "client_id", "scope");
            using FakeWeb service = new FakeWeb((request, body) => (HttpStatusCode.OK, "{\"#token\":\"t-new\",\"refresh_token\":\"r-new\"}"));
            Reload(typeof(MsAds.BingAdsOAuth), "StoreName");
            MsAds.BingAdsOAuth.SaveTokens("Shop", new Dictionary<string, string> { { "#token", "t-old" }, { "refresh_token", "r+old/=" } });
            (MsAds.BingAdsOAuth.TokenUrl, MsAds.BingAdsOAuth.Scope) = ("https://login.test/token", "ads.manage offline_access");

            Assert.Equal("t-new", aeCore.AeX7v1b1b(await MsAds.BingAdsOAuth.GetTokenAsync("Shop", true, new CancellationTokenSource())));
            Assert.Contains("refresh_token=r%2Bold%2F%3D", service.Requests[0].Body);
            Assert.Contains("scope=ads.manage%20offline_access", service.Requests[0].Body);
            Assert.Equal("r-new", aeCore.AeX7v1b1b(MsAds.BingAdsOAuth.GetValue("Shop#refresh")));

            Reload(typeof(LinkedIn.OAuthTokenManager), "TokenFilePath");
            LinkedIn.OAuthTokenManager.SaveUser("Ann", new Dictionary<string, string> { { "#token", "t-old" }, { "refresh_token", "r-old" } });
            typeof(LinkedIn.OAuthTokenManager).GetProperty("TokenUrl", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "https://login.test/token");
            Assert.Equal("t-new", aeCore.AeX7v1b1b(await LinkedIn.OAuthTokenManager.GetValidAccessTokenAsync("Ann", true, new CancellationTokenSource())));
            Assert.Equal("r-new", aeCore.AeX7v1b1b(LinkedIn.OAuthTokenManager.GetValue("Ann#refresh")));
        }

        [Fact]
        public async Task Sign_in_redirect_listener_hands_back_the_query_the_browser_brings()
        {
            string redirectUri = aeCore.AeJ7qgB();
            try
            {
                Task<NameValueCollection> answer = aeCore.Aeb6yY(new CancellationTokenSource());
                using HttpClient browser = new HttpClient();
                HttpResponseMessage page = await browser.GetAsync(redirectUri + "?code=abc&state=s1");

                NameValueCollection query = await answer;
                Assert.Equal("abc", query["code"]);
                Assert.Equal("s1", query["state"]);
                Assert.True(page.IsSuccessStatusCode);
            }
            finally
            {
                aeCore.StopSignInListener();
            }
            Assert.Null(await aeCore.Aeb6yY(new CancellationTokenSource()));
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
