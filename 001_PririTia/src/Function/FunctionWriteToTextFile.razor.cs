/*
 * Collects settings for writing the current table to a delimited text file and turns them into
 * command lines for a popup window. OnInitialized finds this page's PopupWindow in
 * raldaDex.OpenPopups and takes its StepLines. After the first render, Initialize passes those
 * lines to LoadSettings, which fills the bound properties. BuildRenderTree binds Syncfusion inputs
 * to those properties, and every button goes through OnButton, which IsBusy guards. On OK,
 * BuildCommand validates the input and replaces commandLines, and OnButton hands them to
 * popup.ResultLines before finishing the page.
 */
using Microsoft.AspNetCore.Components; 
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System; 
using System.Collections.Generic; 
using System.Collections.ObjectModel; 
using System.ComponentModel; 
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Linq;
using Tasks = System.Threading.Tasks;
using System.IO;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    /// <summary>
    /// The whole UI is emitted by BuildRenderTree. The page finds its popup only when the key built
    /// from this route is registered in raldaDex.OpenPopups.
    /// </summary>
    [Route("/function/functionwritetotextfile")]
    public class FunctionWriteToTextFile : ComponentBase
    {
        /// <summary>
        /// Read only in OnInitialized, to build pageKey.
        /// </summary>
        [Inject] NavigationManager? nm { get; set; }

        string pageKey;
        PopupWindow popup;
        /// <summary>
        /// Starts true, so the first render shows the spinner until Initialize has finished.
        /// </summary>
        private bool isBusy = true;
        /// <summary>
        /// This setter raises PropertyChanged on every assignment, even when the value is
        /// unchanged; the other property setters below raise it only on a real change.
        /// </summary>
        internal bool IsBusy { get { return isBusy; } set { isBusy = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name; an explicit null name raises
        /// nothing.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name != null) PropertyChanged?.Invoke(this, new(name));
        }

        /// <summary>
        /// Kept static so StatusStyle can compare StatusMessage against it; OnButton restores this
        /// text at the start of each click.
        /// </summary>
        private static string description = "Write the current table to a delimited text file";
        public string StatusMessage { get; set; } = description;

        /// <summary>
        /// Sequence numbers are fixed for each source position so Blazor can diff renders. The gaps
        /// after each AddTextBox and AddCheckBox call reserve the numbers those helpers use
        /// internally, for example 19 through 22 for the folder box before the button at 24.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Write to Text File</b></div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, StatusMessage);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            builder.AddAttribute(11, "style", "grid-template-columns:1fr;grid-template-rows:auto auto auto auto auto 1fr;");
            // The spinner shows during the initial load and while a button action is running.
            if (IsBusy)
            {
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "ae-grid0");
            builder.AddAttribute(15, "style", "grid-row:1; grid-template-columns:auto 1fr auto;");
            builder.AddMarkupContent(16, "<div style=\"grid-column:1;align-self:center;\"><b>Folder Path *</b></div>");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "style", "grid-column:2;align-self:center;");
            // This is a two-way binding: ValueChanged writes the typed value back through the
            // lambda, and the expression becomes the ValueExpression.
            AddTextBox(builder, 19, null, FolderPath, value => FolderPath = value, () => FolderPath);
            builder.CloseElement();
            builder.OpenElement(24, "button");
            builder.AddAttribute(25, "class", "btn btn-secondary");
            builder.AddAttribute(26, "style", "grid-column:3;align-self:center;");
            builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButton("ButtonBrowse")));
            builder.AddMarkupContent(28, "Browse...");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "ae-grid0");
            builder.AddAttribute(32, "style", "grid-row:2; grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(33, "<div style=\"grid-column:1;align-self:center;\"><b>File Name *</b></div>");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "style", "grid-column:2;align-self:center;");
            AddTextBox(builder, 36, null, FileName, value => FileName = value, () => FileName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "ae-grid0");
            builder.AddAttribute(43, "style", "grid-row:3;grid-template-columns: auto 1fr auto;");
            builder.AddMarkupContent(44, "<div style=\"grid-column:1;align-self:center;\"><b>Delimiter</b></div>");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "style", "grid-column:2;align-self:center;");
            // Value and ValueChanged are bound to Delimiter, so a pick runs its setter. Choosing
            // anything other than raldaDex.g[747] clears OtherDelimiter.
            builder.OpenComponent<SfDropDownList<string, string>>(47);
            builder.AddComponentParameter(48, "DataSource", (IEnumerable<string>)Delimiters);
            builder.AddComponentParameter(49, "PopupHeight", "300px");
            builder.AddComponentParameter(50, "Value", Delimiter);
            builder.AddComponentParameter(51, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Delimiter = value));
            builder.AddComponentParameter(52, "ValueExpression", (Expression<Func<string>>)(() => Delimiter));
            builder.CloseComponent();
            builder.CloseElement();
            // The extra text box for a custom delimiter is rendered only while Delimiter equals
            // the literal "Other:".
            if (Delimiter == "Other:")
            {
                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "style", "grid-column:3;align-self:center;");
                AddTextBox(builder, 55, null, OtherDelimiter, value => OtherDelimiter = value, () => OtherDelimiter);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "ae-grid0");
            builder.AddAttribute(62, "style", "grid-row:4;grid-template-columns: auto 1fr auto;");
            builder.AddMarkupContent(63, "<div style=\"grid-column:1;align-self:center;\"><b>Date format</b></div>");
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "style", "grid-column:2;align-self:center;");
            AddTextBox(builder, 66, null, DateFormat, value => DateFormat = value, () => DateFormat);
            builder.CloseElement();
            builder.OpenElement(71, "button");
            builder.AddAttribute(72, "class", "btn btn-secondary");
            builder.AddAttribute(73, "style", "grid-column:3;align-self:center;");
            builder.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButton("ButtonDateCodes")));
            builder.AddContent(75, "See Codes");
            builder.CloseElement();
            // The hint sits in row 2 of this inner grid, under the date format box.
            builder.AddMarkupContent(77, "<div style=\"grid-row:2;grid-column:2;color:forestgreen;\">e.g. Jun 11 2013: MMM dd yyyy</div>");
            builder.CloseElement();

            builder.OpenElement(79, "fieldset");
            builder.AddAttribute(80, "style", "grid-row:5;background-color:whitesmoke;");
            builder.AddMarkupContent(81, "<legend><b>Options</b></legend>");
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "ae-grid");
            builder.AddAttribute(84, "style", "grid-template-columns:1fr;");
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "style", "grid-row:1;");
            AddCheckBox(builder, 87, "Do not write the header row", NoHeaderRow, value => NoHeaderRow = value, () => NoHeaderRow);
            builder.CloseElement();
            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "style", "grid-row:2;");
            AddCheckBox(builder, 95, "Transpose (swap rows and columns)", Transpose, value => Transpose = value, () => Transpose);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(101, "div");
            builder.AddAttribute(102, "class", "aewiz-footer");
            builder.OpenElement(103, "button");
            builder.AddAttribute(104, "class", "btn btn-secondary");
            builder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButton("Help")));
            builder.AddContent(106, "Help");
            builder.CloseElement();
            // This is the only AddTextBox call with a placeholder, so it consumes one more
            // sequence number (108 through 112) than the others.
            AddTextBox(builder, 108, "notes", Notes, value => Notes = value, () => Notes);
            builder.AddMarkupContent(114, "<div style>* required</div>");
            builder.OpenElement(115, "button");
            builder.AddAttribute(116, "class", "btn btn-success");
            builder.AddAttribute(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButton("OK")));
            builder.AddContent(118, "OK");
            builder.CloseElement();
            builder.OpenElement(120, "button");
            builder.AddAttribute(121, "class", "btn btn-secondary");
            builder.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButton("Cancel")));
            builder.AddContent(123, "Cancel");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// seq advances once per emitted parameter, and the Placeholder parameter is skipped when
        /// placeholder is null. Numbers still stay fixed at each call site, because each site
        /// always passes the same placeholder.
        /// </summary>
        private void AddTextBox(RenderTreeBuilder builder, int seq, string placeholder, string value, Action<string> set, Expression<Func<string>> expression)
        {
            builder.OpenComponent<SfTextBox>(seq++);
            if (placeholder != null) builder.AddComponentParameter(seq++, "Placeholder", placeholder);
            builder.AddComponentParameter(seq++, "Value", value);
            builder.AddComponentParameter(seq++, "ValueChanged", EventCallback.Factory.Create(this, set));
            builder.AddComponentParameter(seq, "ValueExpression", expression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses seq through seq+4. Callers leave a gap of at least five before their next number,
        /// for example 87 through 91 and then 93.
        /// </summary>
        private void AddCheckBox(RenderTreeBuilder builder, int seq, string label, bool value, Action<bool> set, Expression<Func<bool>> expression)
        {
            builder.OpenComponent<SfCheckBox<bool>>(seq);
            builder.AddComponentParameter(seq + 1, "Label", label);
            builder.AddComponentParameter(seq + 2, "Checked", value);
            builder.AddComponentParameter(seq + 3, "CheckedChanged", EventCallback.Factory.Create(this, set));
            builder.AddComponentParameter(seq + 4, "CheckedExpression", expression);
            builder.CloseComponent();
        }

        /// <summary>
        /// The page key is the URI relative to the base. popup and the stored command lines are
        /// taken only when that key is registered in OpenPopups.
        /// </summary>
        protected override void OnInitialized()
        {
            // The base part of the URI is replaced by raldaDex.g[59] and the rest of the path is
            // kept. The key therefore changes with the route or any query string.
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                // commandLines now refers to popup.StepLines itself. LoadSettings later assigns a
                // new list rather than clearing this one, so StepLines keeps its entries.
                commandLines = popup.StepLines;
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading runs once, after the first render, so the spinner is already visible while
            // settings load.
            if (!firstRender) return;
            try
            {
                await Initialize();
            }
            catch (Exception e)
            {
                // Cancellation of raldaDex.Ae5vj1jK.ScopeSource is reported with raldaDex.g[48];
                // any other failure is reported with its message. In both cases the page is then
                // finished.
                if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                }
                else
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + e?.Message);
                }
                await popup.FinishPage();
            }
        }

        private async Task Initialize()
        {
            IsBusy = true;
            try
            {
                try
                {
                    // A page opened with no stored lines keeps its defaults.
                    if (commandLines != null && commandLines.Count > 0) await LoadSettings();
                }
                catch (Exception ex)
                {
                    // Load errors stay on the page as a status message; StatusStyle then returns
                    // raldaDex.g[4808].
                    if (StatusMessage != null) StatusMessage = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Running this in finally clears IsBusy and re-renders even when loading failed.
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Each non-empty line is matched case-insensitively by prefix. The first matching branch
        /// wins, so the order of the checks matters. Lines that match no prefix are ignored.
        /// </summary>
        private async Task LoadSettings()
        {
            foreach (var item in commandLines)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    if (item.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                    {
                        // The value is everything after the first '='. "X=a=b" gives "a=b". With
                        // no '=', IndexOf returns -1, so the whole line is taken.
                        Notes = item[(item.IndexOf('=') + 1)..];
                    }
                    else if (item.StartsWith(raldaDex.g[6864], StringComparison.OrdinalIgnoreCase))
                    {
                        var folder = item[(item.IndexOf('=') + 1)..];
                        // A full path is split at its last separator. With '/', "/data/out/t.txt"
                        // gives FileName "t.txt" and FolderPath "/data/out/". A path ending in a
                        // separator yields an empty FileName, and a path with no separator goes
                        // wholly to FolderPath.
                        if (folder != null && folder.Contains(Path.DirectorySeparatorChar))
                        {
                            var parts = folder.Split(Path.DirectorySeparatorChar);
                            FileName = parts[parts.Length - 1];
                            // Only the length of the last part is removed, so the folder keeps its
                            // trailing separator.
                            folder = folder.Substring(0, folder.Length - parts[parts.Length - 1].Length);
                        }
                        FolderPath = folder;
                    }
                    else if (item.StartsWith(raldaDex.g[6793], StringComparison.OrdinalIgnoreCase))
                    {
                        // Whichever of the folder line or this line comes later decides FileName.
                        FileName = item[(item.IndexOf('=') + 1)..];
                    }
                    else if (item.StartsWith(raldaDex.g[6693], StringComparison.OrdinalIgnoreCase))
                    {
                        var delimiterValue = item[(item.IndexOf('=') + 1)..];
                        // This goes through the Delimiter setter. A value other than
                        // raldaDex.g[747] clears OtherDelimiter, so this line can wipe an
                        // OtherDelimiter loaded earlier.
                        Delimiter = delimiterValue;
                    }
                    else if (item.StartsWith(raldaDex.g[6801], StringComparison.OrdinalIgnoreCase))
                    {
                        var other = item[(item.IndexOf('=') + 1)..];
                        // A non-empty value also forces Delimiter to raldaDex.g[747] through the
                        // setter.
                        OtherDelimiter = other;
                    }
                    else if (item.StartsWith(raldaDex.g[6818], StringComparison.OrdinalIgnoreCase))
                    {
                        // These flag lines carry no value: their presence sets the flag to true.
                        // Nothing here sets one back to false, so absent flags keep their false
                        // default.
                        NoHeaderRow = true;
                    }
                    else if (item.StartsWith(raldaDex.g[6819], StringComparison.OrdinalIgnoreCase))
                    {
                        Transpose = true;
                    }
                    else if (item.StartsWith(raldaDex.g[6244], StringComparison.OrdinalIgnoreCase))
                    {
                        DateFormat = item[(item.IndexOf('=') + 1)..];
                    }
                }
            }
            // Emptied after parsing so the same settings are not applied again; a successful OK
            // replaces commandLines anyway.
            commandLines = new();
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
        }

        private List<string> commandLines = new();

        private List<string> extraLines = new();

        /// <summary>
        /// Cancel is handled before the busy check, so it can close the page even while a load or
        /// another action is running.
        /// </summary>
        private async Task OnButton(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                await popup.FinishPage();
                return;
            }
            // Clicks that arrive while IsBusy is set are dropped, not queued.
            if (IsBusy) return;
            StatusMessage = description;
            IsBusy = true;
            // Re-render first so the spinner appears, then the short delay gives the browser time
            // to paint it before the work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    // The using block disposes the CancelScope when the action ends, including
                    // when it throws.
                    using (CancelScope dialog = new(popup.AebQxk))
                    {
                        var button = tag as string;
                        if (button.Equals("Help"))
                        {
                            string? topic = raldaDex.g[7032];
                            // The help address is built from a topic entry plus raldaDex.Aevjqx;
                            // the date-codes button below builds its address the same way.
                            raldaDex.OpenUrl("https://help.productdocs.example/function/" + topic + raldaDex.Aevjqx);
                        }
                        else if (button.Equals(raldaDex.g[6814]))
                        {
                            var folder = await popup.PickFolderToWrite(dialog.AebQxk);
                            // A null or empty result from the folder picker leaves FolderPath
                            // unchanged.
                            if (!string.IsNullOrEmpty(folder))
                            {
                                FolderPath = folder;
                            }
                        }
                        else if (button.Equals(raldaDex.g[6268]))
                        {
                            string? topic = raldaDex.g[6269];
                            raldaDex.OpenUrl("https://help.productdocs.example/function/" + topic + raldaDex.Aevjqx);
                        }
                        else if (button.Equals("OK") && BuildCommand())
                        {
                            // The new lines are handed to the popup before the page is finished.
                            popup.ResultLines = commandLines;
                            await popup.FinishPage();
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (StatusMessage != null) StatusMessage = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Running this in finally clears IsBusy and re-renders after every action, whether
                // it succeeded or failed.
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Lines are built in a fixed order: header, notes, folder, file name, delimiter, optional
        /// other delimiter, flags, date format and the closing entry raldaDex.g[1255]. Validation
        /// happens partway through. On failure it sets StatusMessage, discards the partial list,
        /// leaves commandLines untouched and returns false.
        /// </summary>
        private bool BuildCommand()
        {
            List<string> lines = new();
            // With notes, the notes go both into the header line and into their own line, which
            // LoadSettings reads back by the raldaDex.g[4872] prefix.
            if (!string.IsNullOrEmpty(Notes))
            {
                lines.Add("FUNCTION " + raldaDex.g[7029] + Notes);
                lines.Add(raldaDex.g[4872] + Notes);
            }
            else
            {
                lines.Add("FUNCTION " + raldaDex.g[538]);
            }
            // Folder is checked before file name, so when both are missing only the folder message
            // is shown.
            if (string.IsNullOrEmpty(FolderPath))
            {
                StatusMessage = raldaDex.g[7030];
                return false;
            }
            lines.Add(raldaDex.g[6864] + FolderPath);
            if (string.IsNullOrEmpty(FileName))
            {
                StatusMessage = raldaDex.g[7031];
                return false;
            }
            lines.Add(raldaDex.g[6793] + FileName);

            lines.Add(raldaDex.g[6693] + Delimiter);
            // The other-delimiter line is written only when Delimiter equals raldaDex.g[747].
            if (Delimiter == raldaDex.g[747])
            {
                lines.Add(raldaDex.g[6801] + OtherDelimiter);
            }
            if (NoHeaderRow)
            {
                lines.Add(raldaDex.g[6802]);
            }
            if (Transpose)
            {
                lines.Add(raldaDex.g[6803]);
            }
            // The date format line is always written, even when DateFormat is empty.
            lines.Add(raldaDex.g[6244] + DateFormat);
            lines.Add(raldaDex.g[1255]);

            //TRANSFER TO MAIN WINDOW
            commandLines = lines;
            return true;
        }

        /// <summary>
        /// This list supplies the drop-down entries in this order. The initial Delimiter,
        /// raldaDex.g[751], is its first entry.
        /// </summary>
        public ObservableCollection<string> Delimiters { get; set; } = new ObservableCollection<string>(){
            raldaDex.g[751],
            raldaDex.g[752],
            raldaDex.g[750],
            raldaDex.g[753],
            raldaDex.g[755],
            raldaDex.g[747]};
        /// <summary>
        /// Called from the Delimiter setter. It keeps a typed value while raldaDex.g[747] is
        /// selected and clears it for any other choice.
        /// </summary>
        private void ClearOtherDelimiter()
        {
            if (Delimiter != raldaDex.g[747]) 
            {
                OtherDelimiter = string.Empty;
            }
        }

        private string delimiter = raldaDex.g[751];
        /// <summary>
        /// Delimiter
        /// </summary>
        public string Delimiter
        {
            get { return delimiter; }
            set
            {
                if (delimiter != value)
                {
                    delimiter = value;
                    OnPropertyChanged();
                    // A null value skips the clear. The two setters cannot loop. A non-empty
                    // OtherDelimiter sets Delimiter to raldaDex.g[747], and then
                    // ClearOtherDelimiter does nothing. Any other Delimiter sets OtherDelimiter to
                    // empty, and an empty value leaves Delimiter alone.
                    if (value != null) ClearOtherDelimiter();
                }
            }
        }
        private string otherDelimiter;
        public string OtherDelimiter
        {
            get { return otherDelimiter; }
            set
            {
                if (otherDelimiter != value)
                {
                    otherDelimiter = value;
                    OnPropertyChanged();
                    // Typing a custom delimiter selects raldaDex.g[747] automatically; clearing
                    // the box leaves Delimiter as it is.
                    if (!string.IsNullOrEmpty(value)) Delimiter = raldaDex.g[747];
                }
            }
        }

        /// <summary>
        /// Compared by string value. The default text maps to raldaDex.g[4806] and the waiting text
        /// to raldaDex.g[4807]. Anything else, including exception and validation messages, maps to
        /// raldaDex.g[4808].
        /// </summary>
        public string StatusStyle
        {
            get
            {
                if (StatusMessage == description) return raldaDex.g[4806];
                if (StatusMessage == "...WAITING FOR MAIN WINDOW ACTION...") return raldaDex.g[4807];
                return raldaDex.g[4808];
            }
        }

        Boolean noHeaderRow;
        /// <summary>
        /// Setters like this one raise PropertyChanged only when the value actually changes.
        /// </summary>
        public Boolean NoHeaderRow
        {
            get { return noHeaderRow; }
            set
            {
                if (noHeaderRow != value)
                {
                    noHeaderRow = value;
                    OnPropertyChanged();
                }
            }
        }
        Boolean transpose;
        public Boolean Transpose
        {
            get { return transpose; }
            set
            {
                if (transpose != value)
                {
                    transpose = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The default "yyyy-MM-dd" stays in effect unless a stored date line or the user replaces
        /// it.
        /// </summary>
        private string dateFormat = "yyyy-MM-dd";
        public string DateFormat
        {
            get { return dateFormat; }
            set
            {
                if (dateFormat != value)
                {
                    dateFormat = value;
                    OnPropertyChanged();
                }
            }
        }

        private string notes;
        public string Notes
        {
            get { return notes; }
            set
            {
                if (notes != value)
                {
                    notes = value;
                    OnPropertyChanged();
                }
            }
        }

        private string folderPath;
        /// <summary>
        /// Null until it is loaded, picked with Browse or typed; BuildCommand rejects a null or
        /// empty value.
        /// </summary>
        public string FolderPath
        {
            get { return folderPath; }
            set
            {
                if (folderPath != value)
                {
                    folderPath = value;
                    OnPropertyChanged();
                }
            }
        }

        private string fileName;
        /// <summary>
        /// Can be set by the file-name line or split from a full path on the folder line;
        /// BuildCommand rejects a null or empty value.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set
            {
                if (fileName != value)
                {
                    fileName = value;
                    OnPropertyChanged();
                }
            }
        }
    }
#pragma warning restore CS8765
#pragma warning restore CS8602
#pragma warning restore CS8625
#pragma warning restore CS8618
#pragma warning restore CS8600 
}
