using System.Collections;
using System.Reflection;
using Xunit;
using Pages = PririTia.quameMex;
using Ads = PririTia.zenvoLor;

namespace PririTia.Tests
{
    /// <summary>
    /// The Facebook connectors (quameMex: Pages, zenvoLor: Ads) as the engine's connector step and
    /// their accounts pages reach them. The account stores keep their file under a hidden name and
    /// hide keys ending in hidden suffixes; the tests give these names of their own, and point the
    /// add-in's settings folder at a temporary folder. The add-in's state is static, so these tests
    /// run with the start tests, one at a time.
    /// </summary>
    [Collection("StartTests")]
    public class FacebookConnectorTests : IDisposable
    {
        private readonly string userRoot = aeCore.UserRoot;
        private readonly string[] entries = { aeCore.g[20], aeCore.g[21], aeCore.g[22], aeCore.g[2857], aeCore.g[3158] };

        private static string WithStore(int storeNameEntry, string storeName)
        {
            string folder = Directory.CreateTempSubdirectory("priritia-fb").FullName;
            aeCore.UserRoot = folder;
            aeCore.g[storeNameEntry] = storeName;
            (aeCore.g[20], aeCore.g[21], aeCore.g[22]) = ("#expires", "#refresh", "#type");
            return folder;
        }

        public void Dispose()
        {
            aeCore.UserRoot = userRoot;
            (aeCore.g[20], aeCore.g[21], aeCore.g[22], aeCore.g[2857], aeCore.g[3158]) = (entries[0], entries[1], entries[2], entries[3], entries[4]);
        }

        [Fact]
        public void Pages_account_store_adds_lists_marks_and_removes_accounts_in_its_file()
        {
            string folder = WithStore(2857, "facebook.txt");

            Pages.FacebookAccounts.SetValue("Beta", "token-b");
            Pages.FacebookAccounts.SetValue("Acme", "token-a");
            Assert.Equal(new[] { "Acme", "Beta" }, Pages.FacebookAccounts.GetAccountNames());

            // With no account marked, the first one becomes the current account.
            Assert.Equal("Acme", Pages.FacebookAccounts.GetCurrentAccount());
            Assert.Equal(new[] { "*Acme", "Beta" }, Pages.FacebookAccounts.GetAccountNames().OrderBy(a => a, StringComparer.Ordinal));

            Assert.True(Pages.FacebookAccounts.RemoveAccount("Acme"));
            Assert.False(Pages.FacebookAccounts.RemoveAccount("Acme"));
            Assert.Equal(new[] { "Beta" }, Pages.FacebookAccounts.GetAccountNames());
            Assert.Equal(new[] { "Beta=token-b" }, File.ReadAllLines(Path.Combine(folder, "facebook.txt")));
        }

        [Fact]
        public void Ads_account_store_adds_lists_marks_and_removes_accounts_in_its_file()
        {
            string folder = WithStore(3158, "facebookads.txt");

            Ads.aeFacebookAdsLogin.SetValue("Shop", "token-s");
            Ads.aeFacebookAdsLogin.SetValue("Club", "token-c");
            Assert.True(Ads.aeFacebookAdsLogin.RemoveSpecifiedFromCustomerList("Shop"));
            Assert.Equal("Shop", Ads.aeFacebookAdsLogin.GetTemplateCustomer());
            Assert.Equal(new[] { "*Shop", "Club" }, Ads.aeFacebookAdsLogin.GetInstalledCustomersSubDomains().OrderBy(a => a, StringComparer.Ordinal));

            Assert.True(Ads.aeFacebookAdsLogin.RemoveCustomer("*Shop"));
            Assert.Equal(new[] { "Club" }, Ads.aeFacebookAdsLogin.GetInstalledCustomersSubDomains());
            Assert.Equal(new[] { "Club=token-c" }, File.ReadAllLines(Path.Combine(folder, "facebookads.txt")));
        }

        [Fact]
        public void Account_stores_hide_and_remove_an_accounts_expiry_and_refresh_keys()
        {
            void Check(int storeNameEntry, string storeName, Func<string, string, bool> set, Func<List<string>> names, Func<string, bool> remove)
            {
                string folder = WithStore(storeNameEntry, storeName);
                set("Dune", "token-d");
                set("Dune#expires", "expiry");
                set("Dune#refresh", "refresh");
                Assert.Equal(new[] { "Dune" }, names().Where(a => a.Contains("Dune")));
                Assert.True(remove("Dune"));
                Assert.DoesNotContain(File.ReadAllLines(Path.Combine(folder, storeName)), l => l.Contains("Dune"));
            }

            Check(2857, "facebook.txt", Pages.FacebookAccounts.SetValue, Pages.FacebookAccounts.GetAccountNames, Pages.FacebookAccounts.RemoveAccount);
            Check(3158, "facebookads.txt", Ads.aeFacebookAdsLogin.SetValue, Ads.aeFacebookAdsLogin.GetInstalledCustomersSubDomains, Ads.aeFacebookAdsLogin.RemoveCustomer);
        }

        [Fact]
        public async Task Device_code_login_sends_nothing_once_cancelled()
        {
            CancellationTokenSource cancelled = new CancellationTokenSource();
            cancelled.Cancel();

            Assert.Null(await Pages.FacebookAccounts.RequestDeviceCodeAsync(cancelled));
            Assert.Null(await Ads.aeFacebookAdsLogin.AcquireDeviceCodeAsync(cancelled));
            // The poll answers with the cancelled entry (g[47] = g[48]) and no token.
            Assert.Equal(new[] { new KeyValuePair<string, string>(aeCore.g[47], aeCore.g[48]) }, await Pages.FacebookAccounts.PollDeviceLoginAsync("code", cancelled));
            Assert.Equal(new[] { new KeyValuePair<string, string>(aeCore.g[47], aeCore.g[48]) }, await Ads.aeFacebookAdsLogin.AcquireTokenByDeviceCodeAsync("code", cancelled));
        }

        [Fact]
        public async Task A_cancelled_connector_step_runs_no_function()
        {
            CancellationTokenSource cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            List<string> lines = new List<string> { "a" };

            Assert.Null(await new Pages.Connector().RunFunction(aeCore.AeO3q, string.Empty, cancelled));
            Assert.Null(await new Ads.Connector().RunFunction(aeCore.AeO3q, string.Empty, cancelled));
            Assert.Same(lines, await new Pages.Connector().OpenEditor(aeCore.NA, lines, cancelled));
            Assert.Same(lines, await new Ads.Connector().OpenEditor(aeCore.NA, lines, cancelled));
        }

        [Fact]
        public async Task Pages_report_step_lines_restore_and_write_back_unchanged()
        {
            // The lines OK writes (BuildArgumentsAsync) for a custom range: a start offset and a
            // duration, whose offset line is told from an end offset by the unit line after it.
            var lines = new List<string> { "--before=Report", "--after=Report", "--time-start=Shop", "--time-end=1234", "--time-zone=day",
                "--time-utc", "--metrics=page_impressions;page_fans", "--start-offset=-7", "--end-offset=7", "--end-custom=days", "--metrics" };
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            async Task<(bool, List<string>)> RestoreAndWrite(List<string> step)
            {
                var page = new Pages.PageInsights();
                var cts = new CancellationTokenSource();
                await (Task)typeof(Pages.PageInsights).GetMethod("Ae7qWKb", flags).Invoke(page, new object[] { step, cts });
                bool ok = await (Task<bool>)typeof(Pages.PageInsights).GetMethod("BuildArgumentsAsync", flags).Invoke(page, new object[] { cts });
                return (ok, (List<string>)typeof(Pages.PageInsights).GetField("StepLines", flags).GetValue(page));
            }

            (bool written, List<string> writtenLines) = await RestoreAndWrite(new List<string>(lines));
            Assert.True(written);
            Assert.Equal(lines, writtenLines);
            // Without a page no lines are handed over.
            Assert.False((await RestoreAndWrite(lines.Where(l => !l.StartsWith("--time-end=")).ToList())).Item1);
        }

        [Fact]
        public void Ads_response_rows_flatten_into_text_and_number_columns()
        {
            object decoded = Ads.JsonMapDecoder.JsonDecode("{\"data\":[{\"id\":\"1\",\"name\":\"Spring\",\"spend\":12.5},{\"id\":\"2\",\"name\":\"Fall\",\"spend\":-3e2}],\"paging\":{}}");
            JsonObjectMap<string, object> root = Assert.IsType<JsonObjectMap<string, object>>(decoded);
            Assert.Equal(new[] { "data", "paging" }, root.KeysOrdered());

            // FlattenJson is the connector's private reader of every report page (Aej3bJW).
            Ads.Connector.Instance = new Ads.Connector();
            MethodInfo flatten = typeof(Ads.Connector).GetMethod("FlattenJson", BindingFlags.NonPublic | BindingFlags.Static);
            var names = new Dictionary<int, string>();
            var texts = new Dictionary<int, List<string>>();
            var numbers = new Dictionary<int, List<double?>>();
            foreach (object row in (ArrayList)root["data"])
            {
                object[] args = { row, new Dictionary<int, object>(), names, false, texts, numbers, string.Empty, false, false };
                flatten.Invoke(null, args);
                (names, texts, numbers) = ((Dictionary<int, string>)args[2], (Dictionary<int, List<string>>)args[4], (Dictionary<int, List<double?>>)args[5]);
            }

            Assert.Equal(new[] { "id", "name", "spend" }, names.Values);
            Assert.Equal(new[] { "1", "2" }, texts[0]);
            Assert.Equal(new[] { "Spring", "Fall" }, texts[1]);
            Assert.Equal(new double?[] { 12.5, -300 }, numbers[2]);
        }

        [Fact]
        public void Ads_expanded_breakdowns_each_take_their_own_rows_of_the_type_and_value_columns()
        {
            // The breakdown keys, an entry's fields and the shared type and value columns are hidden
            // names: the test gives them names of its own.
            int[] used = { 59, 206, 3179, 3227, 3332, 3418, 3474, 3475 };
            string[] kept = used.Select(i => aeCore.g[i]).ToArray();
            try
            {
                (aeCore.g[59], aeCore.g[206], aeCore.g[3179], aeCore.g[3227]) = (".", "value", "actions", "conversions");
                (aeCore.g[3332], aeCore.g[3418], aeCore.g[3474], aeCore.g[3475]) = ("type", "amount", "action_type", "1d_click");
                Ads.Connector.Instance = new Ads.Connector();
                // The field titles (a settings file) give the label of an action type.
                typeof(Ads.Connector).GetField("labelEntries", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(Ads.Connector.Instance, new[] { new Ads.AutoName { ApiName = aeCore.g[3451] + "like", Title = "Like" } });
                object row = Ads.JsonMapDecoder.JsonDecode("{\"id\":\"1\",\"actions\":[{\"action_type\":\"like\",\"value\":3,\"1d_click\":\"x\"}],"
                    + "\"conversions\":[{\"action_type\":\"buy\",\"value\":5,\"1d_click\":\"y\"}]}");
                object[] args = { row, new Dictionary<int, object>(), new Dictionary<int, string>(), false,
                    new Dictionary<int, List<string>>(), new Dictionary<int, List<double?>>(), string.Empty, false, true };
                typeof(Ads.Connector).GetMethod("FlattenJson", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
                var (texts, numbers) = ((Dictionary<int, List<string>>)args[4], (Dictionary<int, List<double?>>)args[5]);

                Assert.Equal(new[] { "id", "actions.1d_click", "type", "amount", "conversions.1d_click" }, ((Dictionary<int, string>)args[2]).Values);
                Assert.Equal(new[] { "1", "1" }, texts[0]);
                Assert.Equal(new[] { "x", null }, texts[1]);
                Assert.Equal(new[] { "Like", "buy" }, texts[2]);
                Assert.Equal(new double?[] { 3, 5 }, numbers[3]);
                Assert.Equal(new[] { null, "y" }, texts[4]);
            }
            finally
            {
                for (int i = 0; i < used.Length; i++) aeCore.g[used[i]] = kept[i];
            }
        }

        [Fact]
        public void Ads_action_filter_keeps_matching_rows_and_needs_a_text_column()
        {
            DataFrame table = new DataFrame();
            table.addColumn(new List<string> { "link_click", "like", "post_click" }, "action");
            table.addColumn(new List<double?> { 1, 2, 3 }, "value");

            DataFrame kept = new Ads.Connector().FilterRows(table, "action", "click");
            Assert.Equal(new[] { "link_click", "post_click" }, kept.AekqZX[0]);
            Assert.Equal(new double?[] { 1, 3 }, kept.AeXqB5q[1]);

            // A number column of that name does not count: the result is empty.
            Assert.Equal(0, new Ads.Connector().FilterRows(table, "value", "1").ColumnNames.Count);
        }
    }
}
