// Stands in for Microsoft.Extensions.DependencyInjection.BlazorWebViewServiceCollectionExtensions of
// Microsoft.AspNetCore.Components.WebView.WindowsForms: the registration of the services a
// BlazorWebView control needs. It registers the component web view's services (the served
// Microsoft.AspNetCore.Components.WebView package); the control it serves shows nothing here.
using Microsoft.AspNetCore.Components.WebView.WindowsForms;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class BlazorWebViewServiceCollectionExtensions
    {
        /// <summary>Adds the services a <see cref="BlazorWebView"/> needs to the collection.</summary>
        public static IServiceCollection AddWindowsFormsBlazorWebView(this IServiceCollection services)
        {
            services.AddBlazorWebView();
            return services;
        }
    }
}
