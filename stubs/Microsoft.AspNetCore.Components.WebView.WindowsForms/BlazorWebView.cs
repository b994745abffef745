// Stands in for Microsoft.AspNetCore.Components.WebView.WindowsForms.BlazorWebView, the WinForms
// control that renders Blazor components in a WebView2 browser (a renderer that can't run here).
// It keeps the host page, the services and the root components it is given, and shows nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.AspNetCore.Components.WebView.WindowsForms
{
    public class BlazorWebView : ContainerControl
    {
        /// <summary>The page (relative to the application's folder) that hosts the components.</summary>
        [DefaultValue(null)]
        public string HostPage { get; set; }

        /// <summary>The path the components start at (the route the router shows first).</summary>
        [DefaultValue("/")]
        public string StartPath { get; set; } = "/";

        /// <summary>The services the components are given (injected properties, for one).</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IServiceProvider Services { get; set; }

        /// <summary>The components rendered into the host page, each at its selector.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RootComponentsCollection RootComponents { get; } = new RootComponentsCollection();
    }
}
