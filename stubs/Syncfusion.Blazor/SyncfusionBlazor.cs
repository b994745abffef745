// Stands in for Syncfusion's Blazor components (paid, not served): the service registration a
// host calls before it renders the components (the dialog service the pages inject).
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Popups;

namespace Syncfusion.Blazor
{
    public static class SyncfusionBlazor
    {
        public static IServiceCollection AddSyncfusionBlazor(this IServiceCollection services)
        {
            services.AddScoped<SfDialogService>();
            return services;
        }
    }
}
