/*
 * Renders the app layout as a HeadContent block holding two script elements, followed by the page
 * Body. The first script loads gtag.js for TrackingId. The second carries inline configuration
 * text from AnalyticsScript, which yields that text only while tracking is enabled.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PririTia.Shared
{
    public class MainLayout : LayoutComponentBase
    {
        private static string TrackingId = "G-XXXXXXXXXX";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so the renderer can match elements between
            // renders; they must stay unique and unchanged.
            builder.OpenComponent<HeadContent>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(head =>
            {
                head.OpenElement(2, "script");
                head.AddAttribute(3, "suppress-error", "BL9992");
                head.AddAttribute(4, "async");
                head.AddAttribute(5, "src", "https://www.googletagmanager.com/gtag/js?id=" + TrackingId);
                head.CloseElement();
                head.AddMarkupContent(6, "\r\n    ");
                head.OpenElement(7, "script");
                head.AddAttribute(8, "suppress-error", "BL9992");
                // The MarkupString cast emits the script unencoded; when AnalyticsScript returns
                // null the script element is still rendered, just empty.
                head.AddContent(9, (MarkupString)AnalyticsScript);
                head.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(10, "\r\n\r\n");
            builder.AddContent(11, Body);
        }

        private string AnalyticsScript
        {
            get
            {
                // Tracking is on when AlwaysTrack is set, or when the setting read under key
                // Strings[209] differs from Strings[210].
                if (raldaDex.AlwaysTrack || raldaDex.Settings.Read(raldaDex.Strings[209]) != raldaDex.Strings[210])
                {
                    // LicenseKey is sent three times, as license_key, user_id and client_id.
                    return "window.dataLayer = window.dataLayer || []; function gtag() { dataLayer.push(arguments); } gtag('js', new Date()); gtag('config', '" + TrackingId + "', {'license_key': '" + raldaDex.LicenseKey + "', 'user_id': '" + raldaDex.LicenseKey + "', 'client_id': '" + raldaDex.LicenseKey + "', 'session_id': '" + raldaDex.SessionId + "', 'app_name': '" + raldaDex.AppName + "', 'app_version': '" + raldaDex.AppVersion + "' });";
                }
                return null;
            }
        }
    }
}
