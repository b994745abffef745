namespace PririTia
{
    using System.Collections.Concurrent;
    using System.Dynamic;
    using System.Linq.Expressions;
    using System.Management;
    using System.Security.Cryptography;
    using ExcelDna.Integration;
    using Exce = Microsoft.Office.Interop.Excel;
#if USE_BLAZOR_COMPONENT
    using Microsoft.AspNetCore.Components.WebView.WindowsForms;
    using AeBlazor.Components.Services;
#elif USE_BLAZOR_COMPONENT_CEFSHARP
    using CefSharp.DevTools.WebAuthn;
    using CefSharp;
    using CefSharp.Handler;
    using CefSharp.WinForms;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using System.Net.Http;
    using System.Text.Json;
    using AeBlazor.Components.Services;
    using Window = System.Windows.Window;
    using PresentationSource = System.Windows.PresentationSource;
    using System.Windows.Interop;
    using static System.Net.Mime.MediaTypeNames;
    using System.Drawing.Printing;
    using KeyEventData = PririTia.raldaDex.KeyEventData;
    using KeyEventProcessor = PririTia.raldaDex.KeyEventProcessor;
#endif
}
