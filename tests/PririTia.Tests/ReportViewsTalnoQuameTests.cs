using System.Reflection;
using Microsoft.AspNetCore.Components;
using Xunit;
using Pages = PririTia.quameMex;

namespace PririTia.Tests
{
    /// <summary>
    /// The views of the Microsoft Advertising and Facebook Pages report pages. Neither page can be
    /// rendered here: its first step (OnInitialized) looks its popup up in the pane's windows, whose
    /// type is a WinForms form.
    /// </summary>
    public class ReportViewsTalnoQuameTests
    {
        [Fact]
        public void Both_report_pages_draw_a_view_under_one_route()
        {
            foreach (Type page in new[] { typeof(Pages.PageInsights), typeof(PririTia.talnoTra.Reports) })
            {
                Assert.NotNull(page.GetMethod("BuildRenderTree", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
                Assert.Single(page.GetCustomAttributes<RouteAttribute>());
            }
        }

        [Fact]
        public async Task Pages_report_dates_picked_in_the_view_reach_the_lines_ok_writes()
        {
            // The view binds the start date picker to AegQK and the end period to Aev6bg; each
            // turns its part of the range on with the mode the builder tests.
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            var page = new Pages.PageInsights();
            void Set(string name, object value)
            {
                PropertyInfo property = typeof(Pages.PageInsights).GetProperty(name, flags);
                if (property != null) property.SetValue(page, value);
                else typeof(Pages.PageInsights).GetField(name, flags).SetValue(page, value);
            }
            Set("IsBusy", false);
            Set("Ae5k6wX0q", "Shop");
            Set("Aevw1g1w", "1234");
            Set("AeqBYz", 1);
            Set("AegQK", (DateTime?)new DateTime(2026, 1, 5));
            Set("Aev6bg", "month");

            bool ok = await (Task<bool>)typeof(Pages.PageInsights).GetMethod("BuildArgumentsAsync", flags).Invoke(page, new object[] { new CancellationTokenSource() });
            List<string> lines = (List<string>)typeof(Pages.PageInsights).GetField("Aek1kXb", flags).GetValue(page);

            Assert.True(ok);
            Assert.Contains("--date=2026-01-05", lines);
            Assert.Contains("--end-offset=month", lines);
        }
    }
}
