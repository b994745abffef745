/*
 * Gives callers an IFileProvider over the rootPath folder. On first use it builds a
 * PhysicalFileProvider there and passes every GetDirectoryContents, GetFileInfo and Watch call to
 * it. Before that happens, the folder is created if it is missing.
 */
using ExcelDna.Integration.CustomUI;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using Excel = Microsoft.Office.Interop.Excel;
using System.Net.Http;

namespace PririTia
{
    public class WebViewFileProvider : Microsoft.Extensions.FileProviders.IFileProvider
    {
        string rootPath;
        Microsoft.Extensions.FileProviders.PhysicalFileProvider physicalProvider = null;
        public WebViewFileProvider(string rootPath)
        {
            this.rootPath = rootPath;
        }
        private Microsoft.Extensions.FileProviders.PhysicalFileProvider GetProvider()
        {
            // PhysicalFileProvider needs an existing directory, so one is created first.
            // CreateDirectory leaves an existing folder as it is, and this step repeats on each
            // call.
            if (!File.Exists(rootPath))
            {
                System.IO.Directory.CreateDirectory(rootPath);
            }

            // The provider is built once; later calls reuse the same instance.
            if (physicalProvider == null)
            {
                physicalProvider = new Microsoft.Extensions.FileProviders.PhysicalFileProvider(rootPath);
            }
            return physicalProvider;
        }
        public Microsoft.Extensions.FileProviders.IDirectoryContents GetDirectoryContents(string subpath)
        {
            return GetProvider().GetDirectoryContents(subpath);
        }
        public Microsoft.Extensions.FileProviders.IFileInfo GetFileInfo(string subpath)
        {
            return GetProvider().GetFileInfo(subpath);
        }
        public Microsoft.Extensions.Primitives.IChangeToken Watch(string filter)
        {
            return GetProvider().Watch(filter);
        }
    }
}
