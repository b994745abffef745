using System.Net;
using System.Reflection;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Xunit;
using Ads = PririTia.brabeBex;

namespace PririTia.Tests
{
    /// <summary>
    /// The Google Ads connector's account lookup, which its customers step and report page run (Connector.GetCustomersAsync):
    /// the profile's token from its store, the accessible customers, then each manager's clients, one level under
    /// another. The service is answered in the test process (FakeWeb); its paths, the reply's field names and the
    /// store's entries are hidden strings, which the test names. The connector is made without its pane (WPF).
    /// </summary>
    [Collection(nameof(StartTests))]
    public class AdsConnectorTests : IDisposable
    {
        private static readonly AddInHost Host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), new Application());
        private static readonly (int, string)[] Names =
        {
            (1, "access_token"), (20, "#expires"), (21, "#refresh"), (22, "#email"), (3518, "ads.txt"), (3519, "#scope"),
            (3628, "developer-token"), (3635, "login-customer-id"), (3629, "customers:listAccessibleCustomers"),
            (3631, "resourceNames"), (3632, "customers/"), (3636, "/googleAds:search"), (2361, "results"),
            (3639, "customerClient.id"), (3640, "customerClient.descriptiveName"), (3644, "customerClient.manager"), (175, "True"), (190, "!"),
        };
        private readonly string userRoot = aeCore.UserRoot;
        private readonly string[] saved = Names.Select(n => aeCore.g[n.Item1]).ToArray();
        private readonly string folder = Directory.CreateTempSubdirectory("priritia-ads").FullName;

        public AdsConnectorTests()
        {
            Assert.NotNull(Host);
            aeCore.UserRoot = folder;
            foreach ((int index, string name) in Names) aeCore.g[index] = name;
            typeof(Ads.AdWordsAuth).GetProperty("StoreName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Ads.AdsAccounts.SaveTokens("amy", new Dictionary<string, string> { { "access_token", "t-amy" } });
            Ads.Connector.CustomersByProfile.Clear();
        }

        public void Dispose()
        {
            aeCore.UserRoot = userRoot;
            for (int i = 0; i < Names.Length; i++) aeCore.g[Names[i].Item1] = saved[i];
            typeof(Ads.AdWordsAuth).GetProperty("StoreName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Ads.Connector.CustomersByProfile.Clear();
            Directory.Delete(folder, true);
        }

        private static string Clients(params (string Id, string Name, bool Manager)[] clients) =>
            "{\"results\":[" + string.Join(",", clients.Select(c =>
                $"{{\"customerClient\":{{\"id\":\"{c.Id}\",\"descriptiveName\":\"{c.Name}\",\"manager\":{(c.Manager ? "true" : "false")}}}}}")) + "]}";

        [Fact]
        public async Task Account_lookup_lists_each_reachable_customer_once_under_the_manager_it_was_found_by()
        {
            using FakeWeb ads = new FakeWeb((request, body) => request.RequestUri.AbsolutePath switch
            {
                "/v1/customers:listAccessibleCustomers" => (HttpStatusCode.OK, "{\"resourceNames\":[\"customers/100\",\"customers/100\"]}"),
                "/v1/customers/100/googleAds:search" => (HttpStatusCode.OK, Clients(("100", "Agency", true), ("200", "Sub-agency", true), ("300", "Shop", false))),
                "/v1/customers/200/googleAds:search" => (HttpStatusCode.OK, Clients(("200", "Sub-agency", true), ("400", "Cafe", false), ("300", "Shop", false))),
                _ => (HttpStatusCode.NotFound, "{}"),
            });
            Ads.Connector connector = new Ads.Connector { ApiBaseUrl = "https://ads.test/v1/" };

            Dictionary<string, Ads.AdsCustomer> customers = await connector.GetCustomersAsync("amy", new CancellationTokenSource());

            // Depth first: a manager's clients come before the next client of the manager above it.
            Assert.Equal(new[] { "100", "200", "400", "300" }, customers.Keys);
            Assert.Equal(new[] { "Agency", "Sub-agency", "Cafe", "Shop" }, customers.Values.Select(c => c.name));
            Assert.Equal(new[] { "100", "100", "200", "200" }, customers.Values.Select(c => c.loginCustomerId));
            int sent = ads.Requests.Count;
            Assert.Equal("Bearer t-amy", ads.Requests[0].Request.Headers.Authorization.ToString());
            Assert.Equal("200", ads.Requests[sent - 1].Request.Headers.GetValues("login-customer-id").Single());

            // The profile's customers are kept: a second lookup sends nothing.
            Assert.Same(customers, await connector.GetCustomersAsync("amy", new CancellationTokenSource()));
            Assert.Equal(sent, ads.Requests.Count);
        }

        [Fact]
        public async Task Account_lookup_without_a_token_or_with_a_refused_listing_gives_no_customers()
        {
            using FakeWeb ads = new FakeWeb((request, body) => (HttpStatusCode.Unauthorized, "{\"error\":{\"message\":\"expired\",\"code\":401}}"));
            Ads.Connector connector = new Ads.Connector { ApiBaseUrl = "https://ads.test/v1/" };

            Assert.Empty(await connector.GetCustomersAsync("nobody", new CancellationTokenSource()));
            Assert.Empty(ads.Requests);

            // A refused listing comes back as one error entry carrying the service's reason, and is not kept.
            Ads.AdsCustomer error = Assert.Single((await connector.GetCustomersAsync("amy", new CancellationTokenSource())).Values);
            Assert.StartsWith("401 ", error.name.TrimStart('!'));
            Assert.Contains("Unauthorized", error.name);
            Assert.False(Ads.Connector.CustomersByProfile.ContainsKey("amy"));
        }
    }
}
