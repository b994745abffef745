using System.Net;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The pane's connector step (WorkbookPane.Ae5hzd6s) on the add-in as Excel-DNA starts it: AutoOpen installs the
    /// connectors the add-in holds before Initialize reads the configuration, which keeps a licence key only for a
    /// connector installed. The add-in's own licence refuses (no key), and so does the licence server answered in the
    /// test process, so a step naming a connector with a key stops at the connector's licence check; a connector with
    /// no key configured runs its function. The configuration's file name and its licence
    /// key suffix, and the step's messages, are hidden strings: the tests give them values of their own and put them
    /// back. The pane is made without its WPF brush, as in ScriptTests.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class ConnectorStepTests : IDisposable
    {
        private static readonly string AddIn = Path.Combine(AppContext.BaseDirectory, "PririTia.dll");
        private readonly (string, string, string, string, string, HttpClient) saved = (aeCore.AeXz5vY, aeCore.AeKjGz, aeCore.g[364], aeCore.g[365], XlsSettings.HubExecAddress, aeCore.AeXyBG);

        public ConnectorStepTests()
        {
            (aeCore.AeXz5vY, aeCore.AeKjGz) = ("connector-step-test.cfg", "LicenceKey");
            (aeCore.g[364], aeCore.g[365]) = ("!test not licensed: ", "!test not installed: ");
            XlsSettings.HubExecAddress = "https://licence.test/exec/";
        }

        public void Dispose()
        {
            // The add-in's HTTP client too: the start makes one and the close disposes it.
            (aeCore.AeXz5vY, aeCore.AeKjGz, aeCore.g[364], aeCore.g[365], XlsSettings.HubExecAddress, aeCore.AeXyBG) = saved;
        }

        /// <summary>
        /// Starts the add-in with a configuration beside it giving each name a licence key, gives each name's licence
        /// record the product and version that nothing in the source sets, and runs the step "name.treport" for each;
        /// the step answers and the licence server's requests come back.
        /// </summary>
        private static async Task<(string[] Answers, string[] Requests)> Steps(params string[] names)
        {
            string config = Path.Combine(AppContext.BaseDirectory, aeCore.AeXz5vY);
            File.WriteAllLines(config, names.Select(name => name + "LicenceKey=KEY-" + name));
            AddInHost host;
            try
            {
                host = AddInHost.Load(AddIn, new Application());
            }
            finally
            {
                File.Delete(config);
            }

            using FakeWeb licences = new FakeWeb((request, body) => (HttpStatusCode.Forbidden, "refused"));
            try
            {
                WorkbookPane pane = ScriptTests.BarePane();
                pane.Ae5vj1jK = (aeCore)host.AddIns.Single();
                List<string> answers = new();
                foreach (string name in names)
                {
                    aeCore.AeQ4zZz("aeConnector" + name, "prod-" + name, "1");
                    answers.Add(await pane.Ae5hzd6s(name + ".treport", new CancellationTokenSource()));
                }
                return (answers.ToArray(), licences.Requests.Select(r => r.Request.RequestUri.Query).ToArray());
            }
            finally
            {
                host.Unload();
                foreach (string name in names) aeCore.ConnectorLicences.Remove("aeConnector" + name);
            }
        }

        /// <summary>
        /// A step naming each connector with a run entry stops at that connector's licence check, asked with the key
        /// the configuration gives it, which the licence server refuses.
        /// </summary>
        [Fact]
        public async Task A_step_naming_a_connector_stops_at_its_licence_check_with_the_configured_key()
        {
            string[] connectors = { "brabeBex", "belveVia", "dorviRio", "cyraRa", "quameMex", "zenvoLor", "alleLix" };

            (string[] answers, string[] requests) = await Steps(connectors);

            Assert.Equal(connectors.Select(name => "!test not licensed: " + name), answers);
            Assert.Equal(connectors.Length, requests.Length);
            Assert.All(connectors.Zip(requests), pair => Assert.Contains("KEY-" + pair.First, pair.Second));
        }

        /// <summary>
        /// A name that names no connector the step can make (none at all, or zaldeTix, whose folder holds a report page
        /// and its store but no Connector) is not installed: its configured key is dropped and no licence is asked.
        /// </summary>
        [Fact]
        public async Task A_name_naming_no_connector_is_not_installed_though_the_configuration_names_it()
        {
            (string[] answers, string[] requests) = await Steps("Nowhere", "zaldeTix");

            Assert.Equal(new[] { "!test not installed: Nowhere", "!test not installed: zaldeTix" }, answers);
            Assert.Empty(requests);
        }

        /// <summary>
        /// A connector with no licence key configured is not asked about (only a key held is), so the step makes the
        /// connector its name names (alleLix, found by its namespace, its type name being hidden) and runs the function
        /// named: the PageSpeed lookup of the step's url with its category, locale and strategy goes to the service
        /// (answered in the test process), whose reply (all its fields) becomes the current table. The function's name,
        /// the settings' names and their true value, the request's address parts and the retry mark are hidden: the test
        /// gives them values.
        /// </summary>
        [Fact]
        public async Task A_step_naming_a_connector_without_a_licence_key_runs_its_function_with_the_step_settings()
        {
            int[] entries = { 902, 3505, 4233, 4234, 4235, 175, 4767, 2233, 4777, 4778, 4779, 4760 };
            string[] held = entries.Select(i => aeCore.g[i]).ToArray();
            string function = aeCore.AeO6q;
            (aeCore.g[902], aeCore.g[3505], aeCore.g[4233], aeCore.g[4234], aeCore.g[4235], aeCore.g[175]) = ("urls", "category", "locale", "strategy", "all", "true");
            (aeCore.g[4767], aeCore.g[2233], aeCore.g[4777], aeCore.g[4778], aeCore.g[4779]) = ("https://pagespeed.test/run?key=", "&url=", "&category=", "&locale=", "&strategy=");
            (aeCore.g[4760], aeCore.AeO6q) = ("!retry", "pagespeed");
            AddInHost host = AddInHost.Load(AddIn, new Application());
            try
            {
                using FakeWeb service = new FakeWeb((request, body) => (HttpStatusCode.OK, "{\"id\":\"https://site.test/\"}"));
                WorkbookPane pane = ScriptTests.BarePane();
                pane.Ae5vj1jK = (aeCore)host.AddIns.Single();
                pane.StepSettings = new Dictionary<string, object>
                {
                    { "urls", "https://site.test/" }, { "category", "SEO" }, { "locale", "fr" }, { "strategy", "MOBILE" }, { "all", "true" },
                };

                Assert.Null(await pane.Ae5hzd6s("alleLix.pagespeed", new CancellationTokenSource()));

                Assert.Equal("https://pagespeed.test/run?key=&url=https://site.test/&category=SEO&locale=fr&strategy=MOBILE", Assert.Single(service.Requests).Request.RequestUri.OriginalString);
                aeTable table = pane.NamedTables["ᴁ Current Table"];
                Assert.Equal(new[] { "urls", "id" }, table.ColumnNames.Values);
                Assert.Equal(new[] { "https://site.test/" }, table.ColumnAsText(0));
            }
            finally
            {
                host.Unload();
                for (int i = 0; i < entries.Length; i++) aeCore.g[entries[i]] = held[i];
                aeCore.AeO6q = function;
            }
        }
    }
}
