using System.Collections.ObjectModel;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.RenderTree;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Office.Interop.Excel;
using Xunit;
using Pages = PririTia.quameMex;

namespace PririTia.Tests
{
    /// <summary>
    /// The report pages' views. A routed page without its own BuildRenderTree opens on an empty
    /// window, and a route declared twice makes the router refuse the whole route table. A page's
    /// first step (OnInitialized) looks its popup up in the pane's windows, a WinForms form that
    /// cannot be made here, so a page is drawn from its fields, with a popup left unmade.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class ReportViewsTests
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        static ReportViewsTests()
        {
            // This machine has no Windows Forms. Loading the popup's type needs its base class
            // alone, so an empty Form is given for it; no member of it is ever run.
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                if (name.Name != "System.Windows.Forms") return null;
                var forms = new PersistedAssemblyBuilder(new AssemblyName(name.Name) { Version = name.Version }, typeof(object).Assembly);
                forms.DefineDynamicModule(name.Name + ".dll").DefineType("System.Windows.Forms.Form", TypeAttributes.Public).CreateType();
                var image = new MemoryStream();
                forms.Save(image);
                image.Position = 0;
                return context.LoadFromStream(image);
            };
        }

        /// <summary>Runs a page as the window's renderer does: its handlers on the dispatcher, each redraw building its view.</summary>
        private sealed class Window : Renderer
        {
            public Window() : base(new ServiceCollection().BuildServiceProvider(), NullLoggerFactory.Instance) { }
            public override Dispatcher Dispatcher { get; } = Dispatcher.CreateDefault();
            public List<Exception> Errors { get; } = new List<Exception>();
            protected override void HandleException(Exception exception) => Errors.Add(exception);
            protected override Task UpdateDisplayAsync(in RenderBatch renderBatch) => Task.CompletedTask;
            public void Open(IComponent page) => AssignRootComponentId(page);
        }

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
        public async Task Ga4_columns_add_button_adds_the_entry_to_the_columns_beside_those_there_before()
        {
            Type type = typeof(PririTia.belveVia.GA4Reports);
            var page = new PririTia.belveVia.GA4Reports();
            Type popupType = type.Assembly.GetType("PririTia.PopupWindow");
            object popup = RuntimeHelpers.GetUninitializedObject(popupType);
            popupType.GetField("AebQxk", Flags).SetValue(popup, new CancellationTokenSource());
            type.GetField("HostWindow", Flags).SetValue(page, popup);
            var columns = (ObservableCollection<string>)type.GetField("AeJzXY", Flags).GetValue(page);
            columns.Add("sessions");
            ((ObservableCollection<string>)type.GetField("Aeqq6y2q", Flags).GetValue(page)).Add("country == FR");
            PririTia.belveVia.Connector.MetadataByApiName["users"] = new PririTia.belveVia.MetadataField("activeUsers", "Active users", "", "metric", "", "");
            type.GetProperty("Aejqb", Flags).SetValue(page, "users");
            // The popup runs on Excel's thread, so the add-in is loaded on the window's dispatcher: the
            // Excel context the handler awaits is then the window's own.
            var window = new Window();
            Assert.NotNull(await window.Dispatcher.InvokeAsync(() => AddInHost.Load(Path.Combine(AppContext.BaseDirectory, "PririTia.dll"), new Application())));
            window.Open(page);
            try
            {
                await window.Dispatcher.InvokeAsync(() => (Task)type.GetMethod("OnListButtonClick", Flags).Invoke(page, new object[] { aeCore.g[5916] }));
            }
            finally
            {
                PririTia.belveVia.Connector.MetadataByApiName.Remove("users");
            }

            Assert.Empty(window.Errors);
            Assert.Equal(new[] { "sessions", aeCore.g[1463] + aeCore.g[3967] + " activeUsers" }, columns);
        }

        [Fact]
        public async Task Pages_report_start_date_and_end_period_set_on_the_page_reach_the_lines_ok_writes()
        {
            // The view binds the start date picker to AegQK and the end period to Aev6bg; each
            // turns its part of the range on with the mode the builder tests.
            var page = new Pages.PageInsights();
            void Set(string name, object value)
            {
                PropertyInfo property = typeof(Pages.PageInsights).GetProperty(name, Flags);
                if (property != null) property.SetValue(page, value);
                else typeof(Pages.PageInsights).GetField(name, Flags).SetValue(page, value);
            }
            Set("IsBusy", false);
            Set("AccountName", "Shop");
            Set("Aevw1g1w", "1234");
            Set("TimePeriodMode", 1);
            Set("AegQK", (DateTime?)new DateTime(2026, 1, 5));
            Set("Aev6bg", "month");

            bool ok = await (Task<bool>)typeof(Pages.PageInsights).GetMethod("BuildArgumentsAsync", Flags).Invoke(page, new object[] { new CancellationTokenSource() });
            List<string> lines = (List<string>)typeof(Pages.PageInsights).GetField("StepLines", Flags).GetValue(page);

            Assert.True(ok);
            Assert.Contains("--date=2026-01-05", lines);
            Assert.Contains("--end-offset=month", lines);
        }
    }
}
