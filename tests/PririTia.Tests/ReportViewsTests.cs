using System.Reflection;
using Microsoft.AspNetCore.Components;
using Xunit;
using Pages = PririTia.quameMex;

namespace PririTia.Tests
{
    /// <summary>
    /// The report pages' views. A routed page without its own BuildRenderTree opens on an empty
    /// window, and a route declared twice makes the router refuse the whole route table. The pages
    /// themselves cannot be rendered here: their first step (OnInitialized) looks their popup up in
    /// the pane's windows, whose type is a WinForms form.
    /// </summary>
    public class ReportViewsTests
    {
        [Fact]
        public void Every_routed_page_draws_a_view_under_a_route_of_its_own()
        {
            Type[] types;
            try { types = typeof(Pages.PageInsights).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(type => type != null).ToArray(); } // the WinForms and WPF types
            Type[] pages = types.Where(type => type.GetCustomAttributes<RouteAttribute>().Any()).ToArray();

            Assert.Contains(typeof(PririTia.talnoTra.Reports), pages);
            Assert.Empty(pages.Where(page => page.GetMethod("BuildRenderTree", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly) == null));
            Assert.Empty(pages.SelectMany(page => page.GetCustomAttributes<RouteAttribute>()).GroupBy(route => route.Template).Where(group => group.Count() > 1));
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
