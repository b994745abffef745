using System.Net;
using System.Reflection;
using Xunit;
using Ads = PririTia.brabeBex;
using SearchConsole = PririTia.alleLix;

namespace PririTia.Tests
{
    /// <summary>
    /// The Google account stores under the names the connectors, pages and steps reach them by: Search Console's
    /// (alleLix.SearchConsoleAccounts over WebmasterAuth) and Google Ads' (brabeBex.AdsAccounts over AdWordsAuth), each kept in its
    /// key=value token file in the user's folder. The files' names, the entries' suffixes and the OAuth field names
    /// are hidden strings: the tests give them names of their own and answer the token service in the test process
    /// (FakeWeb). The add-in's state is static, so these run one at a time.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class GoogleStoreTests : IDisposable
    {
        private static readonly int[] Entries = { 1, 20, 21, 22, 26, 28, 29, 30, 32, 33, 63, 3518, 3519, 4218, 4219, 25, 31, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 51, 57, 65, 66, 67 };
        private readonly string userRoot = aeCore.UserRoot;
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();
        private readonly string folder = Directory.CreateTempSubdirectory("priritia-google").FullName;

        public GoogleStoreTests()
        {
            aeCore.UserRoot = folder;
            (aeCore.g[1], aeCore.g[20], aeCore.g[21], aeCore.g[22]) = ("access_token", "#expires", "#refresh", "#email");
            (aeCore.g[26], aeCore.g[28], aeCore.g[29], aeCore.g[30]) = ("https://oauth.test/token", "grant_type", "refresh_token", "client_id");
            (aeCore.g[32], aeCore.g[33], aeCore.g[63]) = ("expiry", "email", "expires_in");
            (aeCore.g[3518], aeCore.g[3519], aeCore.g[4218], aeCore.g[4219]) = ("ads.txt", "#scope", "searchconsole.txt", "#scope");
            // The sign-in's fields: the browser address's parts, the request's keys, the code exchange's body parts.
            (aeCore.g[31], aeCore.g[34], aeCore.g[35], aeCore.g[36], aeCore.g[37], aeCore.g[38]) = ("client_secret", "scope", "response_type", "code", "access_type", "offline");
            (aeCore.g[39], aeCore.g[40], aeCore.g[41], aeCore.g[42], aeCore.g[43]) = ("#redirect", "?", "redirect_uri=", "&state=", "state");
            (aeCore.g[44], aeCore.g[45], aeCore.g[46], aeCore.g[47], aeCore.g[51]) = ("&code_challenge_method=S256&code_challenge=", "#verifier", "#url", "error", "code");
            (aeCore.g[25], aeCore.g[57], aeCore.g[65], aeCore.g[66], aeCore.g[67]) = ("https://accounts.test/auth", "https://oauth.test/tokeninfo?access_token=", "code=", "&grant_type=authorization_code", "&code_verifier=");
            Reload();
        }

        public void Dispose()
        {
            aeCore.UserRoot = userRoot;
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
            Reload();
            Directory.Delete(folder, true);
        }

        /// <summary>Makes both stores read their file again (each loads once, on first use).</summary>
        private static void Reload()
        {
            typeof(SearchConsole.WebmasterAuth).GetProperty("storageName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(Ads.AdWordsAuth).GetProperty("StoreName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public async Task SearchConsole_store_refreshes_an_expired_token_once_and_keeps_the_new_one()
        {
            SearchConsole.SearchConsoleAccounts.SaveTokens("ann", new Dictionary<string, string>
            {
                { "access_token", "old" }, { "expiry", DateTime.Now.AddHours(-1).ToString() }, { "refresh_token", "r-ann" },
            });
            bool refuse = false;
            using FakeWeb google = new FakeWeb((request, body) => refuse
                ? (HttpStatusCode.BadRequest, "{\"error\":\"invalid_grant\"}")
                : (HttpStatusCode.OK, "{\"access_token\":\"new\",\"expires_in\":3600}"));

            Assert.Equal("new", aeCore.AeX7v1b1b(await SearchConsole.SearchConsoleAccounts.GetTokenAsync("ann", false, new CancellationTokenSource())));
            (HttpRequestMessage request, string body) = Assert.Single(google.Requests);
            Assert.Equal("https://oauth.test/token", request.RequestUri.ToString());
            Assert.StartsWith("grant_type=refresh_token&refresh_token=r-ann&client_id=", body);

            // The new token and its expiry are kept (in the file too): the next call sends nothing.
            Reload();
            Assert.Equal("new", aeCore.AeX7v1b1b(await SearchConsole.SearchConsoleAccounts.GetTokenAsync("*ann", false, new CancellationTokenSource())));
            Assert.Single(google.Requests);

            // A refused forced refresh gives no token and leaves the kept one.
            refuse = true;
            Assert.Null(await SearchConsole.SearchConsoleAccounts.GetTokenAsync("ann", true, new CancellationTokenSource()));
            Assert.Equal("new", aeCore.AeX7v1b1b(await SearchConsole.SearchConsoleAccounts.GetTokenAsync("ann", false, new CancellationTokenSource())));
            Assert.Null(await SearchConsole.SearchConsoleAccounts.GetTokenAsync("nobody", false, new CancellationTokenSource()));
        }

        [Fact]
        public void Ads_store_lists_marks_and_removes_accounts_with_their_entries()
        {
            Ads.AdsAccounts.SaveTokens("zed", new Dictionary<string, string> { { "access_token", "t-zed" }, { "email", "zed@example.com" } });
            Ads.AdsAccounts.SaveTokens("*amy", new Dictionary<string, string> { { "access_token", "t-amy" }, { "refresh_token", "r-amy" } });

            Assert.Equal(new[] { "*amy", "zed" }, Ads.AdsAccounts.GetAccountNames());
            Assert.Equal("amy", Ads.AdsAccounts.GetDefaultAccount());
            Assert.Equal("zed@example.com", aeCore.AeX7v1b1b(Ads.AdsConnector.ComputeHash("zed#email")));

            Assert.True(Ads.AdsAccounts.SetDefaultAccount("zed"));
            Assert.False(Ads.AdsAccounts.SetDefaultAccount("nobody"));
            Assert.Equal("amy", Ads.AdsAccounts.GetDefaultAccount());
            Assert.True(Ads.AdsAccounts.RemoveAccount("*amy"));
            Reload();
            Assert.Equal(new[] { "zed" }, Ads.AdsAccounts.GetAccountNames());
            Assert.Null(Ads.AdsAccounts.GetValue("amy#refresh"));
        }

        [Fact]
        public void Token_file_edited_by_hand_is_read_and_written_back_in_order()
        {
            string file = Path.Combine(folder, "searchconsole.txt");
            File.WriteAllLines(file, new[] { "#note=kept", "ann=t1", "", "no separator", "ann=t2", "bob=a=b" });

            Assert.Equal("t1", SearchConsole.SearchConsoleAccounts.GetValue("ann"));
            Assert.Equal("t2", SearchConsole.SearchConsoleAccounts.GetValue("ann_"));
            Assert.Equal("a=b", SearchConsole.SearchConsoleAccounts.GetValue("bob"));
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(4, lines.Length);
            Assert.Matches("^[0-9a-f-]{36}#note=kept$", lines[0]);
            Assert.Equal(new[] { "ann=t1", "ann_=t2", "bob=a=b" }, lines.Skip(1));
        }

        [Fact]
        public async Task Drive_folder_listings_read_every_page_of_the_result()
        {
            // The Drive store's file, the listing's address and the response's names are hidden: the test gives its own.
            int[] used = { 87, 698, 1255, 1257, 1258, 1259, 1260, 1261, 1266, 1267, 1268, 1270, 1271, 1272, 1274 };
            string[] kept = used.Select(i => aeCore.g[i]).ToArray();
            PropertyInfo store = typeof(GoogleAccountStore).GetProperty("storeName", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                (aeCore.g[87], aeCore.g[1271], aeCore.g[1272], aeCore.g[1255]) = ("google.txt", "https://drive.test/files?q=", "&fields=", "&e=");
                (aeCore.g[1257], aeCore.g[1258], aeCore.g[1259], aeCore.g[1274]) = ("nextPageToken", "&pageToken=", "files", "id,name,parents");
                (aeCore.g[1260], aeCore.g[698], aeCore.g[1261]) = ("id", "name", "parents");
                (aeCore.g[1266], aeCore.g[1267], aeCore.g[1268], aeCore.g[1270]) = ("https://drive.test/files?q=", "'", "'+in+parents", "id,name");
                store.SetValue(null, null);
                GoogleAccountStore.SaveTokens("ann", new Dictionary<string, string> { { "access_token", "t-ann" } });
                using FakeWeb drive = new FakeWeb((request, body) => (HttpStatusCode.OK, request.RequestUri.Query.EndsWith("&pageToken=p2")
                    ? "{\"files\":[{\"id\":\"b\",\"name\":\"B\",\"parents\":[\"a\"]}]}"
                    : "{\"nextPageToken\":\"p2\",\"files\":[{\"id\":\"a\",\"name\":\"A\",\"parents\":[\"r\"]}]}"));

                Dictionary<string, DriveItem> folders = await GoogleDrive.ListAllFolders("ann", new CancellationTokenSource());
                Assert.Equal(2, drive.Requests.Count);
                Assert.Equal(new[] { "a", "b", "r" }, folders.Keys.OrderBy(k => k));
                Assert.Equal(("B", "a"), (folders["b"].Name, folders["b"].Parent));

                Assert.Equal(new Dictionary<string, string> { { "a", "A" }, { "b", "B" } }, await GoogleDrive.ListFolderItems("ann", "r", new CancellationTokenSource()));
                Assert.Equal(4, drive.Requests.Count);
            }
            finally
            {
                for (int i = 0; i < used.Length; i++) aeCore.g[used[i]] = kept[i];
                store.SetValue(null, null);
            }
        }

        [Fact]
        public async Task Ads_sign_in_sends_the_verifier_of_its_challenge_and_drops_a_redirect_of_another_state()
        {
            using FakeWeb google = new FakeWeb((request, body) => (HttpStatusCode.OK, "{\"access_token\":\"t-new\",\"expires_in\":3600,\"refresh_token\":\"r-new\"}"));
            using HttpClient browser = new HttpClient();

            Dictionary<string, string> signIn = Ads.AdsAccounts.BuildAuthorizationRequest();
            var url = System.Web.HttpUtility.ParseQueryString(new Uri(signIn["#url"]).Query);
            string verifier = signIn["#verifier"];
            string challenge = Convert.ToBase64String(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.ASCII.GetBytes(verifier)))
                .Replace('+', '-').Replace('/', '_').TrimEnd('=');
            Assert.Equal((challenge, "S256", signIn["#redirect"]), (url["code_challenge"], url["code_challenge_method"], url["redirect_uri"]));

            Task<Dictionary<string, string>> answer = Ads.AdsAccounts.CompleteAuthorizationAsync(signIn, new CancellationTokenSource());
            await browser.GetAsync(signIn["#redirect"] + "?code=c-1&state=" + url["state"]);
            Dictionary<string, string> tokens = await answer;

            Assert.Equal("t-new", tokens["access_token"]);
            Assert.True(DateTime.Parse(tokens["expiry"]) > DateTime.Now.AddMinutes(50));
            string exchange = google.Requests[0].Body;
            Assert.StartsWith("code=c-1&grant_type=authorization_code&", exchange);
            Assert.EndsWith("&code_verifier=" + verifier, exchange);
            Assert.Contains("redirect_uri=" + Uri.EscapeDataString(signIn["#redirect"]), exchange);

            // A redirect that does not carry this sign-in's state is not exchanged.
            signIn = Ads.AdsAccounts.BuildAuthorizationRequest();
            answer = Ads.AdsAccounts.CompleteAuthorizationAsync(signIn, new CancellationTokenSource());
            await browser.GetAsync(signIn["#redirect"] + "?code=c-2&state=other");
            Assert.True((await answer).ContainsKey("error"));
            Assert.DoesNotContain(google.Requests, r => r.Body?.StartsWith("code=c-2") == true);
        }
    }
}
