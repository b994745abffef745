using System.Net;
using System.Web;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The connector licence check the connector step runs before a connector whose licence is not validated
    /// (aeCore.Ae5wgQ → ValidateLicenseAsync), against a licence server answered in the test process (FakeWeb). The
    /// server's address and the request's field names are hidden; the test names them. Whatever the server answers,
    /// no licence is taken: the answers the add-in would accept are not in the source, and none is made here.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class LicenceTests : IDisposable
    {
        private static readonly int[] Entries = { 33, 253, 255 };
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();
        private readonly string server = XlsSettings.HubExecAddress;

        public LicenceTests()
        {
            (aeCore.g[33], aeCore.g[253], aeCore.g[255]) = ("key", "product", "client");
            XlsSettings.HubExecAddress = "https://licence.test/exec/";
            aeCore.ConnectorLicences["aeConnectorTest"] = new[] { "prod-test", "2", "KEY-1" };
        }

        public void Dispose()
        {
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
            XlsSettings.HubExecAddress = server;
            aeCore.ConnectorLicences.Remove("aeConnectorTest");
            aeCore.ConnectorLicences.Remove("aeConnectorOther");
        }

        [Fact]
        public async Task Connector_licence_check_sends_the_held_key_and_takes_no_licence_from_the_answer()
        {
            (HttpStatusCode, string) answer = (HttpStatusCode.OK, "ValidateLicenseAsync=not-a-licence-token");
            using FakeWeb licences = new FakeWeb((request, body) => answer);
            aeCore core = new aeCore();
            (string key, string token) = (aeCore.AeXYYQ, aeCore.Ae6kwXx);

            string refused = await core.Ae5wgQ("prod-test", "2", "client-1", null, null, true, new CancellationTokenSource());

            HttpRequestMessage sent = Assert.Single(licences.Requests).Request;
            var query = HttpUtility.ParseQueryString(sent.RequestUri.Query);
            Assert.Equal(("prod-test", "KEY-1", "client-1"), (query["product"], query["key"], query["client"]));
            Assert.True(string.IsNullOrEmpty(refused));
            Assert.Equal((key, token), (aeCore.AeXYYQ, aeCore.Ae6kwXx));
            Assert.False(core.Ae3xzKq("aeConnectorTest"));

            // A refusal with its status is no answer (the callers take any non-empty one); a cancelled check sends nothing.
            answer = (HttpStatusCode.Forbidden, "denied");
            Assert.Null(await core.Ae5wgQ("prod-test", "2", "client-1", null, null, true, new CancellationTokenSource()));
            CancellationTokenSource cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            Assert.Null(await core.Ae5wgQ("prod-test", "2", "client-1", null, null, true, cancelled));
            Assert.Equal(2, licences.Requests.Count);

            // A connector with no product (nothing in the source sets one) asks nothing, though another connector's
            // record holds a key and no product either.
            aeCore.ConnectorLicences["aeConnectorOther"] = new[] { null, null, "KEY-OTHER" };
            Assert.Null(await core.Ae5wgQ(null, null, "client-1", null, null, true, new CancellationTokenSource()));
            Assert.Equal(2, licences.Requests.Count);
        }

        /// <summary>
        /// The licence check at the start (Initialize → Aej3kXV) with a licence key and a token written into the
        /// configuration file by hand (this product, that key, a far expiry date): refused, as only the licence server's
        /// confirmation lets a token pass. The file's and the keys' names are hidden; the test names them.
        /// </summary>
        [Fact]
        public void Licence_check_refuses_a_token_written_into_the_configuration_file()
        {
            string folder = Directory.CreateTempSubdirectory("priritia-licence").FullName;
            var names = (aeCore.AeXz5vY, aeCore.AeKjGz, aeCore.AevKZv, aeCore.ExecutableFolder);
            var held = (aeCore.AeXYYQ, aeCore.Ae6kwXx, aeCore.AeV9jjG);
            const string token = "prodᴁ-ᴁKEY-1ᴁ2999-12-31ᴁ-ᴁ-";
            try
            {
                (aeCore.AeXz5vY, aeCore.AeKjGz, aeCore.AevKZv, aeCore.ExecutableFolder) = ("test.cfg", "LicenceKey", "LicenceToken", folder);
                File.WriteAllLines(Path.Combine(folder, "test.cfg"), new[] { "LicenceKey=KEY-1", "LicenceToken=" + token });
                aeCore core = new aeCore { AeV8vY4k = "prod" };

                core.Initialize();

                Assert.Equal(("KEY-1", token), (aeCore.AeXYYQ, aeCore.Ae6kwXx));
                Assert.StartsWith("!Licence", core.Ae2jBGV);
                Assert.False(core.Ae3xzKq("prod"));
            }
            finally
            {
                (aeCore.AeXz5vY, aeCore.AeKjGz, aeCore.AevKZv, aeCore.ExecutableFolder) = names;
                (aeCore.AeXYYQ, aeCore.Ae6kwXx, aeCore.AeV9jjG) = held;
                Directory.Delete(folder, true);
            }
        }
    }
}
