using System.Net;
using System.Reflection;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The pane's "write Google Sheet" step as it reaches the service (aeCore.Ae4v4wy → WriteGoogleSheet), with the
    /// account's token from the Google Sheets account store (GoogleAccountStore). The Sheets service is answered
    /// in the test process (FakeWeb). The store's file name and its entries' suffixes are hidden strings: the test
    /// gives them names of its own. The add-in's state is static, so these run one at a time.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class SheetsTests : IDisposable
    {
        private static readonly AddInHost Host = AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), new Application());
        private static readonly int[] Entries = { 1, 20, 21, 22, 87, 1304, 1305 };
        private readonly string userRoot = aeCore.UserRoot;
        private readonly string[] saved = Entries.Select(i => aeCore.g[i]).ToArray();
        private readonly string folder = Directory.CreateTempSubdirectory("priritia-sheets").FullName;

        public SheetsTests()
        {
            Assert.NotNull(Host);
            aeCore.UserRoot = folder;
            (aeCore.g[1], aeCore.g[20], aeCore.g[21], aeCore.g[22], aeCore.g[87]) = ("#token", "#expires", "#refresh", "#name", "sheets.txt");
            typeof(GoogleAccountStore).GetProperty("storeName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            GoogleAccountStore.SaveTokens("ann", new Dictionary<string, string> { { "#token", "t-ann" } });
        }

        public void Dispose()
        {
            aeCore.UserRoot = userRoot;
            for (int i = 0; i < Entries.Length; i++) aeCore.g[Entries[i]] = saved[i];
            typeof(GoogleAccountStore).GetProperty("storeName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Directory.Delete(folder, true);
        }

        private static aeTable Sales() => new aeTable(new object[,]
        {
            { "Item", "Qty", "Day" },
            { "Tea", 2.0, new DateTime(2024, 1, 2) },
            { null, 3.5, new DateTime(2024, 1, 3) },
        }, true);

        [Fact]
        public async Task Write_clears_the_sheet_writes_the_header_then_the_columns_and_formats_the_date_column()
        {
            using FakeWeb sheets = new FakeWeb((request, body) => request.Method == HttpMethod.Get
                ? (HttpStatusCode.OK, "{\"sheets\":[{\"properties\":{\"sheetId\":5,\"title\":\"Other\"}},{\"properties\":{\"sheetId\":77,\"title\":\"Sales\"}}]}")
                : (HttpStatusCode.OK, "{}"));

            string error = await aeCore.Ae4v4wy(null, Sales(), "ann", "d/sheet-1/Sales", "yyyy-mm-dd", new CancellationTokenSource());

            Assert.Null(error);
            string[] calls = sheets.Requests.Select(r => r.Request.Method + " " + r.Request.RequestUri.AbsolutePath).ToArray();
            Assert.Equal(new[]
            {
                "POST /v4/spreadsheets/sheet-1/values/Sales:clear",
                "PUT /v4/spreadsheets/sheet-1/values/Sales",
                "POST /v4/spreadsheets/sheet-1/values/Sales:append",
                "GET /v4/spreadsheets/sheet-1",
                "POST /v4/spreadsheets/sheet-1:batchUpdate",
            }, calls);
            Assert.All(sheets.Requests, r => Assert.Equal("Bearer t-ann", r.Request.Headers.Authorization.ToString()));
            Assert.Equal("{\"majorDimension\":\"ROWS\",\"values\":[[\"Item\",\"Qty\",\"Day\"]]}", sheets.Requests[1].Body);
            // Column-major rows; an empty text cell is "", a date is its serial day number.
            Assert.Equal("{\"majorDimension\":\"COLUMNS\",\"values\":[[\"Tea\",\"\"],[2,3.5],[45293,45294],]}", sheets.Requests[2].Body);
            Assert.Contains("\"sheetId\":77,\"startRowIndex\":1,\"endRowIndex\":3,\"startColumnIndex\":2,\"endColumnIndex\":3", sheets.Requests[4].Body);
            Assert.Contains("\"pattern\":\"yyyy-mm-dd\"", sheets.Requests[4].Body);
        }

        [Fact]
        public async Task Write_stops_on_an_unknown_account_a_bad_reference_or_a_refused_clear()
        {
            using FakeWeb sheets = new FakeWeb((request, body) => (HttpStatusCode.Forbidden, "{\"error\":\"no access\"}"));

            Assert.StartsWith("!Sheets.Bad account", await aeCore.Ae4v4wy(null, Sales(), "bob", "d/sheet-1/Sales", null, new CancellationTokenSource()));
            Assert.StartsWith("!Google Sheet bad reference", await aeCore.Ae4v4wy(null, Sales(), "ann", "sheet-1", null, new CancellationTokenSource()));
            Assert.Empty(sheets.Requests);

            Assert.StartsWith("!Error 403", await aeCore.Ae4v4wy(null, Sales(), "ann", "sheet-1/Sales", null, new CancellationTokenSource()));
            Assert.Single(sheets.Requests);
        }

        [Fact]
        public async Task Table_upload_sends_a_formula_column_as_formulas_on_the_cells_it_names()
        {
            // No pane step calls the table upload (GoogleSheetsApi.UploadTableAsync), so it is called directly. The raw and
            // the as-typed value input options get names of the test's own.
            (aeCore.g[1304], aeCore.g[1305]) = ("?raw", "?typed");
            using FakeWeb sheets = new FakeWeb((request, body) => request.Method == HttpMethod.Get
                ? (HttpStatusCode.OK, "{\"sheets\":[{\"properties\":{\"sheetId\":77,\"title\":\"Sales\"}}]}")
                : (HttpStatusCode.OK, "{}"));
            aeTable table = new aeTable(new object[,] { { "Item", "Qty" }, { "Tea", 2.0 }, { "Jam", 3.5 } }, true);
            table.AppendFormulaColumn("=[Qty]*2", "Double");

            string result = await GoogleSheetsApi.UploadTableAsync("ann", "sheet-1", "Sales", "77", 1, 1, 1, 1, 100, 100,
                false, false, true, true, table, false, true, null, new CancellationTokenSource());

            Assert.False(result?.StartsWith('!') ?? false, result);
            // Table columns are sheet rows 1 to 3; table rows are sheet columns B and C, after the header in column A.
            (HttpRequestMessage request, string body) = sheets.Requests.Last();
            Assert.EndsWith("Sales!B3", Uri.UnescapeDataString(request.RequestUri.AbsolutePath));
            Assert.StartsWith("?typed", request.RequestUri.Query);
            Assert.Equal("{\"majorDimension\":\"ROWS\",\"values\":[[\"=B2*2\",\"=C2*2\"],]}", body);

            // Row-wise, the same formula names the sheet column that holds Qty (B) on each row below the header.
            sheets.Requests.Clear();
            await GoogleSheetsApi.UploadTableAsync("ann", "sheet-1", "Sales", "77", 1, 1, 1, 1, 100, 100,
                false, false, true, true, table, false, false, null, new CancellationTokenSource());
            Assert.Contains(sheets.Requests, r => r.Body == "{\"majorDimension\":\"COLUMNS\",\"values\":[[\"=B2*2\",\"=B3*2\"],]}");
        }
    }
}
