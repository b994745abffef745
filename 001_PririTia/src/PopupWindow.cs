using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor;

namespace PririTia
{
    /// <summary>
    /// The window that hosts one page (a route such as "/function/functiontop") in a BlazorWebView.
    /// The pane registers it in raldaDex.OpenPopups under the page key, shows it and waits on PageDone.
    /// The page finds it under the same key, reads the script lines from StepLines, writes its lines
    /// to ResultLines on OK and closes it with FinishPage. ResultLines stays null when the page is cancelled or
    /// the window is closed, so the pane keeps what it had.
    /// </summary>
    public class PopupWindow : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private BlazorWebView blazorWebView;
        private bool closed;

        /// <summary>The pane that opened the window.</summary>
        internal WorkbookPane OpeningPane;
        /// <summary>The page key (route) the window was opened for.</summary>
        internal string PageRoute;
        /// <summary>The script lines the page starts from.</summary>
        internal List<string> StepLines;
        /// <summary>The lines the page wrote back on OK; null until then.</summary>
        internal List<string> ResultLines;
        /// <summary>Cancels the page's work: linked to the pane's token, cancelled when the window closes.</summary>
        internal CancellationTokenSource AebQxk;
        /// <summary>Released once when the page is done (FinishPage) or the window is closed.</summary>
        internal SemaphoreSlim PageDone = new SemaphoreSlim(0, 1);

        public PopupWindow() : this(null, null, new List<string>(), new CancellationTokenSource())
        {
        }

        public PopupWindow(WorkbookPane pane, string url, List<string> lines, CancellationTokenSource cts)
        {
            OpeningPane = pane;
            PageRoute = url;
            StepLines = lines ?? new List<string>();
            AebQxk = CancellationTokenSource.CreateLinkedTokenSource(cts.Token);
            this.InitializeComponent();
        }

        #region names the pages use for the same members

        internal List<string> inputs => StepLines;
        internal List<string> codes => StepLines;
        internal List<string> addText => StepLines;
        internal List<string> _outputArguments => StepLines;
        internal List<string> selected => StepLines;
        internal List<string> ActuateFull => StepLines;
        internal List<string> AeNewCode => StepLines;
        internal List<string> primaryKeyList => StepLines;
        internal List<string> _aeArgs => StepLines;
        internal List<string> AekJw2g => StepLines;
        internal List<string> popArgs => StepLines;

        internal List<string> outputs { get => ResultLines; set => ResultLines = value; }
        internal List<string> NewCodes { get => ResultLines; set => ResultLines = value; }
        internal List<string> resultText { get => ResultLines; set => ResultLines = value; }
        internal List<string> _Arguments { get => ResultLines; set => ResultLines = value; }
        internal List<string> selectedItems { get => ResultLines; set => ResultLines = value; }
        internal List<string> Result { get => ResultLines; set => ResultLines = value; }
        internal List<string> CodeBlock { get => ResultLines; set => ResultLines = value; }
        internal List<string> popResult { get => ResultLines; set => ResultLines = value; }

        internal CancellationTokenSource cancellationTokenSource => AebQxk;
        internal CancellationTokenSource oauthCancel => AebQxk;
        internal CancellationTokenSource Ae6vGJ3g => AebQxk;
        internal CancellationTokenSource cts => AebQxk;

        /// <summary>The token the busy scopes of the pages link to while a command runs.</summary>
        internal CancellationTokenSource busyState => AebQxk;
        internal CancellationTokenSource busyHandle => AebQxk;
        internal CancellationTokenSource AeBusyIndicator => AebQxk;
        internal CancellationTokenSource Screen => AebQxk;
        internal CancellationTokenSource myWb => AebQxk;
        internal new CancellationTokenSource Owner => AebQxk;

        internal WorkbookPane Host => OpeningPane;
        internal WorkbookPane workbookContext => OpeningPane;
        internal WorkbookPane dataSource => OpeningPane;
        internal WorkbookPane parent => OpeningPane;
        internal PopupData data => OpeningPane == null ? null : new PopupData(OpeningPane);
        internal WorkbookPane aeKDBManager => OpeningPane;

        internal new Task Close() => FinishPage();
        internal Task Back() => FinishPage();
        internal Task ClosePopup() => FinishPage();
        internal Task PopupWindow_CloseClick() => FinishPage();
        internal Task CloseWindowAsync() => FinishPage();
        internal Task ButtonResult() => FinishPage();
        internal Task CloseAsync() => FinishPage();
        internal Task Pop_Close() => FinishPage();
        internal Task GetSelectedFunction() => FinishPage();

        internal Task<string> Pop_ResolveCellRef(string value, CancellationTokenSource cts) => ResolveInput(value, cts);
        internal Task<string> Pop_SelectCell(bool includeWorkbook, CancellationTokenSource cts) => PickCellAddress(includeWorkbook, cts);
        internal Task<string> WaitForActionAsync(bool includeWorkbook, CancellationTokenSource cts) => PickCellAddress(includeWorkbook, cts);

        #endregion

        /// <summary>
        /// The page is done: the pane stops waiting and reads ResultLines, and the window closes. A
        /// second call does nothing.
        /// </summary>
        internal Task FinishPage()
        {
            if (!closed)
            {
                closed = true;
                PageDone.Release();
                base.Close();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Resolves a value the user typed the way the pane resolves a step's values: a cell
        /// reference gives the cell's text and […] tokens are filled.
        /// </summary>
        internal async Task<string> ResolveInput(string id, CancellationTokenSource cts)
        {
            return await OpeningPane.AevWk(id, cts);
        }

        /// <summary>ResolveInput for callers that hold only the token of their source (the GA4 report page).</summary>
        internal Task<string> ResolveInput(string value, CancellationToken token)
        {
            return ResolveInput(value, CancellationTokenSource.CreateLinkedTokenSource(token));
        }

        /// <summary>
        /// Lets the user pick a range in Excel (InputBox type 8) and returns its top-left cell as
        /// "Sheet!B2", with "[Book]" in front when bypassActiveTab is set. The window moves off the
        /// screen meanwhile so the sheet can be clicked. Cancel or an error gives null.
        /// </summary>
        internal async Task<string> PickCellAddress(bool bypassActiveTab, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            string address = null;
            Point location = Location;
            Location = new Point(-20000, -20000);
            try
            {
                Microsoft.Office.Interop.Excel.Application excel = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
                Microsoft.Office.Interop.Excel.Range selection = excel.InputBox(raldaDex.g[1311], raldaDex.g[1312], Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8) as Microsoft.Office.Interop.Excel.Range;
                if (selection != null)
                {
                    address = selection.get_Address(false, false, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

                    // "B2:D9" becomes "B2".
                    if (address.Contains(':'))
                    {
                        address = address.Substring(0, address.IndexOf(':'));
                    }
                    Microsoft.Office.Interop.Excel._Worksheet sheet = selection.Worksheet;
                    address = sheet.Name + "!" + address;
                    if (bypassActiveTab)
                    {
                        Microsoft.Office.Interop.Excel._Workbook workbook = (Microsoft.Office.Interop.Excel._Workbook)sheet.Parent;
                        address = "[" + workbook.Name + "]" + address;
                    }
                }
            }
            catch { }
            finally
            {
                Location = location;
            }
            return address;
        }

        /// <summary>
        /// Asks for a file to read; each filter is one "Text files|*.txt" pair. Cancel gives null.
        /// </summary>
        internal Task<string> PickFileToRead(List<string> filters, CancellationTokenSource cts)
        {
            string path = null;
            if (!cts.IsCancellationRequested)
            {
                using OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = string.Join("|", filters);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    path = dialog.FileName;
                }
            }
            return Task.FromResult(path);
        }

        /// <summary>Asks for a folder to write to. Cancel gives null.</summary>
        internal Task<string> PickFolderToWrite(CancellationTokenSource cts)
        {
            string path = null;
            if (!cts.IsCancellationRequested)
            {
                using FolderBrowserDialog dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    path = dialog.SelectedPath;
                }
            }
            return Task.FromResult(path);
        }

        /// <summary>
        /// Closing the window by its close box ends the page too: its work is cancelled and the
        /// pane stops waiting, with ResultLines as the page left it.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (!AebQxk.IsCancellationRequested)
            {
                AebQxk.Cancel();
            }
            if (!closed)
            {
                closed = true;
                PageDone.Release();
            }
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ServiceCollection services = new ServiceCollection();
            services.AddWindowsFormsBlazorWebView();
            services.AddSyncfusionBlazor();

            blazorWebView = new BlazorWebView();
            this.SuspendLayout();
            // 
            // blazorWebView
            // 
            this.blazorWebView.Dock = DockStyle.Fill;
            this.blazorWebView.Name = "blazorWebView";
            this.blazorWebView.HostPage = "wwwroot\\index.html";
            this.blazorWebView.StartPath = PageRoute ?? "/";
            this.blazorWebView.Services = services.BuildServiceProvider();
            this.blazorWebView.RootComponents.Add<Shared.App>("#app");
            // 
            // PopupWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.blazorWebView);
            this.Name = "PopupWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PririTia | " + PageRoute;
            this.ResumeLayout(false);
        }
    }
}
