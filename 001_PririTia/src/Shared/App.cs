using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace PririTia.Shared
{
    /// <summary>
    /// Root component of every PopupWindow: the router shows the page whose route is the window's
    /// start path, laid out by MainLayout.
    /// </summary>
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Router>(0);
            builder.AddAttribute(1, "AppAssembly", typeof(App).Assembly);
            builder.AddAttribute(2, "Found", (RenderFragment<Microsoft.AspNetCore.Components.RouteData>)(routeData => page =>
            {
                page.OpenComponent<RouteView>(3);
                page.AddAttribute(4, "RouteData", routeData);
                page.AddAttribute(5, "DefaultLayout", typeof(MainLayout));
                page.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
