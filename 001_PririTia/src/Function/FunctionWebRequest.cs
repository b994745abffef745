/*
 * Renders a Blazor popup page where the user fills in a web request (method, URL, headers, content
 * type, content and output choice), and turns the entries into a list of argument lines handed
 * back to the window that opened the page. On initialization the page looks up its owning
 * PopupWindow in raldaDex.OpenPopups by its own URI and takes that window's StepLines. After the
 * first render, Initialize parses those lines into the bound properties through LoadArguments.
 * Every button goes through OnButtonClick, which blocks re-entry with IsBusy, asks the main window
 * for cell addresses through GetCellReference, and on OK runs BuildArguments and stores the result
 * in mainWindow.ResultLines before calling FinishPage.
 */
using PririTia;
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0044 // Make field readonly
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS1998 // Async method lacks 'await' operators and will run synchronously

namespace PririTia.Function
{   
    /// <summary>
    /// OnInitialized removes the base URI from the current address to build the key under which the
    /// opening window registered this popup.
    /// </summary>
    [Route("/function/functionwebrequest")]
    public class FunctionWebRequest : ComponentBase
    {
        /// <summary>
        /// Static default status text. AeKkQj also compares against it to pick the idle style, and
        /// BuildArguments and OnButtonClick reset StatusText to it before each action.
        /// </summary>
        private static string description = "Make a raw web request and get the results (see help for details)";
        [Inject] NavigationManager nm { get; set; }

        /// <summary>
        /// Key into raldaDex.OpenPopups, derived from the page URI in OnInitialized.
        /// </summary>
        private string windowKey;
        /// <summary>
        /// Window that opened this page. It supplies the incoming StepLines and the cancellation
        /// source used for cell picking, and it receives ResultLines and the FinishPage call. It
        /// stays null when nothing is registered under windowKey, yet later handlers call into it,
        /// so the page expects to be opened through that registry.
        /// </summary>
        PopupWindow mainWindow;

        /// <summary>
        /// Setting this raises PropertyChanged every time, even when the value is unchanged. The
        /// render tree shows the spinner only while it is true, and OnButtonClick ignores every
        /// click except Cancel while it is set.
        /// </summary>
        internal bool IsBusy
        {
            get => busyIndicator;
            set
            {
                busyIndicator = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Starts true, so the first render shows the spinner until Initialize finishes loading and
        /// clears it.
        /// </summary>
        bool busyIndicator = true;
        /// <summary>
        /// Holds the argument lines. On entry it is the main window's StepLines, which
        /// LoadArguments parses once before replacing the list with an empty one. On OK it holds
        /// the lines produced by BuildArguments.
        /// </summary>
        List<string> arguments = new List<string>();
        /// <summary>
        /// Shown in the header. Messages starting with "!Exception" are written here when loading
        /// or a button action throws.
        /// </summary>
        public string StatusText { get; set; } = description;

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills name with the calling property's name, so each setter raises the
        /// event for itself without passing a string.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {
            if (name is not null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Builds a grid of labelled inputs for method, URL, headers, content type, content and
        /// output. Each Syncfusion control is bound with Value, ValueChanged and ValueExpression,
        /// so edits write straight back into the matching property. Sequence numbers are fixed per
        /// call site, which Blazor's diffing relies on to match elements between renders; gaps
        /// between the numbers are harmless.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            // header with the title and the status message
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Web Request</b></div>");
            builder.OpenElement(5, "div");
            // The status line's style is extended with AeKkQj, whose value depends on the current
            // StatusText.
            builder.AddAttribute(6, "style", "align-self:center; " + AeKkQj);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();

            // content
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            // Four columns: the label, two input columns and a narrow column for the
            // cell-reference buttons. Row 8 takes the remaining height.
            builder.AddAttribute(11, "style", "grid-template-columns:auto 1fr 1fr auto;grid-template-rows:auto auto auto auto auto auto auto 1fr;");
            // The spinner is the only busy indicator; the inputs stay rendered and editable while
            // it shows.
            if (IsBusy)
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");

            // method
            builder.AddMarkupContent(13, "<div style=\"grid-row:1;grid-column:1;align-self:center;\"><b>Method</b></div>");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "grid-row:1;grid-column:2/span 3;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(16);
            builder.AddComponentParameter(17, "DataSource", AeJX7kz);
            builder.AddComponentParameter(18, "PopupHeight", "200px");
            builder.AddComponentParameter(19, "Value", AeqqXK);
            builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeqqXK = value));
            builder.AddComponentParameter(21, "ValueExpression", (Expression<Func<string>>)(() => AeqqXK));
            builder.CloseComponent();
            builder.CloseElement();

            // url
            builder.AddMarkupContent(23, "<div style=\"grid-row:2;grid-column:1;align-self:center;\"><b>Url *</b></div>");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "style", "grid-row:2;grid-column:2/span 2;");
            builder.OpenComponent<SfTextBox>(26);
            builder.AddComponentParameter(27, "Value", Aex2yxb);
            builder.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Aex2yxb = value));
            builder.AddComponentParameter(29, "ValueExpression", (Expression<Func<string>>)(() => Aex2yxb));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(31, "button");
            builder.AddAttribute(32, "class", "ae-button-cellreference");
            builder.AddAttribute(33, "title", "cell reference");
            builder.AddAttribute(34, "style", "grid-row:2;grid-column:4;");
            // Cell-reference buttons use the same OnButtonClick path as the footer buttons, so
            // they are ignored while the page is busy.
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("TextUrl_CellRef")));
            builder.CloseElement();

            // headers
            builder.AddMarkupContent(37, "<div style=\"grid-row:3;grid-column:1;align-self:center;\"><b>Headers</b></div>");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "style", "grid-row:3;grid-column:2/span 2;");
            builder.OpenComponent<SfTextBox>(40);
            // Multiline so several headers can be entered. BuildArguments later emits one argument
            // line for each non-empty line of this text.
            builder.AddComponentParameter(41, "Multiline", true);
            builder.AddComponentParameter(42, "Value", Ae9jbbK);
            builder.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae9jbbK = value));
            builder.AddComponentParameter(44, "ValueExpression", (Expression<Func<string>>)(() => Ae9jbbK));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(46, "button");
            builder.AddAttribute(47, "class", "ae-button-cellreference");
            builder.AddAttribute(48, "title", "cell reference");
            builder.AddAttribute(49, "style", "grid-row:3; grid-column:4;");
            builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("TextHeaders_CellRef")));
            builder.CloseElement();
            builder.AddMarkupContent(52, "<div class=\"ae-text-green\" style=\"grid-row:4;grid-column:2/span 2;\">One per line. e.g. Authorization: Basic YWxhZGRpbjpvc</div>");

            // content type
            builder.AddMarkupContent(53, "<div style=\"grid-row:5;grid-column:1;align-self:center;\"><b>Content Type</b></div>");
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "style", "grid-row:5;grid-column:2/span 3;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(56);
            builder.AddComponentParameter(57, "DataSource", Ae9q2k3k8y);
            builder.AddComponentParameter(58, "PopupHeight", "200px");
            builder.AddComponentParameter(59, "Value", Ae3vBw);
            builder.AddComponentParameter(60, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Ae3vBw = value));
            builder.AddComponentParameter(61, "ValueExpression", (Expression<Func<string>>)(() => Ae3vBw));
            builder.CloseComponent();
            builder.CloseElement();

            // content
            builder.AddMarkupContent(63, "<div style=\"grid-row:6;grid-column:1;align-self:center;\"><b>Content</b></div>");
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "style", "grid-row:6;grid-column:2/span 2;");
            builder.OpenComponent<SfTextBox>(66);
            builder.AddComponentParameter(67, "Multiline", true);
            builder.AddComponentParameter(68, "Value", Aejbb3z);
            builder.AddComponentParameter(69, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Aejbb3z = value));
            builder.AddComponentParameter(70, "ValueExpression", (Expression<Func<string>>)(() => Aejbb3z));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(72, "button");
            builder.AddAttribute(73, "class", "ae-button-cellreference");
            builder.AddAttribute(74, "title", "cell reference");
            builder.AddAttribute(75, "style", "grid-row:6;grid-column:4;");
            builder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("TextContent_CellRef")));
            builder.CloseElement();

            // output
            builder.AddMarkupContent(78, "<div style=\"grid-row:7;grid-column:1;align-self:center;\"><b>Output</b></div>");
            builder.OpenElement(79, "div");
            // The output row is split into two parts: the option list in column 2, and a free text
            // box in columns 3 to 4. BuildArguments uses the text box value only with the
            // raldaDex.g[7010] option.
            builder.AddAttribute(80, "style", "grid-row:7;grid-column:2;align-self:center;");
            builder.OpenComponent<SfDropDownList<string, string>>(81);
            builder.AddComponentParameter(82, "DataSource", Ae1j8x3kq);
            builder.AddComponentParameter(83, "PopupHeight", "200px");
            builder.AddComponentParameter(84, "Value", AeQqxy);
            builder.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AeQqxy = value));
            builder.AddComponentParameter(86, "ValueExpression", (Expression<Func<string>>)(() => AeQqxy));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "style", "grid-row:7;grid-column:3/span 2;");
            builder.OpenComponent<SfTextBox>(90);
            builder.AddComponentParameter(91, "Value", Aej8w4gZ);
            builder.AddComponentParameter(92, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Aej8w4gZ = value));
            builder.AddComponentParameter(93, "ValueExpression", (Expression<Func<string>>)(() => Aej8w4gZ));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // footer
            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "aewiz-footer");
            builder.OpenElement(97, "button");
            builder.AddAttribute(98, "class", "btn btn-secondary");
            builder.AddAttribute(99, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Help")));
            builder.AddContent(100, "Help");
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(102);
            builder.AddComponentParameter(103, "Placeholder", "notes");
            builder.AddComponentParameter(104, "Value", Notes);
            builder.AddComponentParameter(105, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddComponentParameter(106, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(108, "<div style>* required</div>");
            builder.OpenElement(109, "button");
            builder.AddAttribute(110, "class", "btn btn-success");
            // OK validates the form and returns the arguments, while Cancel closes the page
            // without setting ResultLines.
            builder.AddAttribute(111, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("OK")));
            builder.AddContent(112, "OK");
            builder.CloseElement();
            builder.OpenElement(114, "button");
            builder.AddAttribute(115, "class", "btn btn-secondary");
            builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Cancel")));
            builder.AddContent(117, "Cancel");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs before the first render, so arguments is already filled when Initialize reads it
        /// from OnAfterRenderAsync.
        /// </summary>
        protected override void OnInitialized()
        {
            //
            // get a pointer back to the main window (the one that called us)
            //
            windowKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            // When nothing is registered under the key, mainWindow stays null and arguments stays
            // the empty list, so the form opens with its defaults.
            if (raldaDex.OpenPopups.ContainsKey(windowKey))
            {
                mainWindow = raldaDex.OpenPopups[windowKey];
                // Takes a reference to the main window's list. LoadArguments only reads it and
                // then points arguments at a new list, so StepLines is left unchanged.
                arguments = mainWindow.StepLines;
            }
        }
        /// <summary>
        /// Because this runs after the first render, the spinner is already on screen while
        /// existing arguments load. Later renders skip the work.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                //
                // this page of the wizard does not need to intitialize the browse
                //
                // initialize
                try
                {
                    await Initialize();
                }
                catch (Exception ex)
                {
                    // If cancellation was requested on the shared ScopeSource, the raldaDex.g[48]
                    // message is used instead of the exception text. Either message is passed to
                    // AeJ3y3jJ.
                    if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                    else
                        raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + ex?.Message);
                    // Any exception escaping Initialize closes the page through the main window.
                    await mainWindow.FinishPage();
                }
            }
        }

        /// <summary>
        /// Loading failures stay on the page as a status message instead of closing it. Only
        /// exceptions that escape this method reach the handler in OnAfterRenderAsync.
        /// </summary>
        private async Task Initialize()
        {
            IsBusy = true;
            try
            {
                try
                {
                    // if we are in update mode, there will be values
                    if (arguments != null && arguments.Count > 0)
                        await LoadArguments();
                }
                catch (Exception ex)
                {
                    // assume we are starting and nothing is set
                    if (StatusText != null)
                        StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Unless raldaDex.Ae8xbQZ is true, Ae6k6q7zK is awaited before the busy flag is
                // cleared. The same wait appears at the end of LoadArguments and OnButtonClick.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                // Needed because this runs from OnAfterRenderAsync rather than a UI event handler,
                // so Blazor would not re-render on its own.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Turns argument lines back into form values. Each line is checked against a fixed series
        /// of prefixes in order, and only the first match applies. The value is everything after
        /// the first '=': for example, "k=a=b" gives "a=b". A line with no '=' makes IndexOf return
        /// -1, so the slice starts at 0 and the whole line becomes the value.
        /// </summary>
        private async Task LoadArguments()
        {
            // convert the list to the model
            Ae9jbbK = null;
            // Headers are set to null just above because each header line is appended to them.
            // Null and empty lines are skipped entirely.
            foreach (string arg in arguments)
            {
                if (string.IsNullOrEmpty(arg)) continue;
                // This first prefix is compared case-insensitively; the others use the default
                // culture-sensitive StartsWith.
                if (arg.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                    Notes = arg[(arg.IndexOf('=') + 1)..];
                else if (arg.StartsWith(raldaDex.g[337]))
                    AeqqXK = arg[(arg.IndexOf('=') + 1)..];
                else if (arg.StartsWith(raldaDex.g[5078]))
                    Aex2yxb = arg[(arg.IndexOf('=') + 1)..];
                else if (arg.StartsWith(raldaDex.g[7001]))
                {
                    string hdr = arg[(arg.IndexOf('=') + 1)..];
                    // Header lines with an empty value are dropped. The rest are joined with
                    // Environment.NewLine: values A then B give A, NewLine, B, one per line as the
                    // form's hint shows.
                    if (!string.IsNullOrEmpty(hdr))
                    {
                        if (Ae9jbbK == null)
                            Ae9jbbK = hdr;
                        else
                            Ae9jbbK += Environment.NewLine + hdr;
                    }
                }
                else if (arg.StartsWith(raldaDex.g[7002]))
                    Ae3vBw = arg[(arg.IndexOf('=') + 1)..];
                else if (arg.StartsWith(raldaDex.g[7003]))
                {
                    string val = arg[(arg.IndexOf('=') + 1)..];
                    // Content values are joined the same way, but empty values are kept, and each
                    // one adds a blank line to the text.
                    if (Aejbb3z == null)
                        Aejbb3z = val;
                    else
                        Aejbb3z += Environment.NewLine + val;
                }
                else if (arg.StartsWith(raldaDex.g[7004]))
                {
                    // Each of these three output prefixes selects a fixed option and clears the
                    // folder text.
                    AeQqxy = raldaDex.g[7005];
                    Aej8w4gZ = null;
                }
                else if (arg.StartsWith(raldaDex.g[7006]))
                {
                    AeQqxy = raldaDex.g[7007];
                    Aej8w4gZ = null;
                }
                else if (arg.StartsWith(raldaDex.g[7008]))
                {
                    AeQqxy = raldaDex.g[7009];
                    Aej8w4gZ = null;
                }
                else if (arg.StartsWith(raldaDex.g[6796]))
                {
                    // Selects the raldaDex.g[7010] option and takes the folder text from the line.
                    AeQqxy = raldaDex.g[7010];
                    Aej8w4gZ = arg[(arg.IndexOf('=') + 1)..];
                }
                else if (arg.StartsWith(raldaDex.g[6809]))
                {
                    // Selects the same option but clears the folder. BuildArguments writes this
                    // line before the g[6796] line, so on reload the folder is cleared first and
                    // then set; the reverse order would lose it.
                    AeQqxy = raldaDex.g[7010];
                    Aej8w4gZ = null;
                }
            }
            // Replaced with a new list, so the lines are parsed only once and the main window's
            // list is not modified.
            arguments = new List<string>();
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }

        /// <summary>
        /// Single handler for every button, keyed by a string tag.
        /// </summary>
        private async Task OnButtonClick(object tag)
        {
            // Cancel is checked before the busy guard, so it closes the page even during loading
            // or a cell pick. ResultLines is left as it was.
            if (tag.Equals("Cancel"))
            {
                // nothing to do here, just exit
                await mainWindow.FinishPage();
                return;
            }
            // Any other click made during a running action or the initial load is dropped.
            if (IsBusy) return;
            // update the message just in case
            StatusText = description;
            IsBusy = true;
            // The re-render and the 50 ms delay let the spinner and the reset status appear before
            // the action runs.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    // CancelScope is built from the main window's AebQxk, and the scope's own
                    // AebQxk is what GetCellReference passes on. The scope is disposed when the
                    // action ends.
                    using (CancelScope cellRefWindow = new CancelScope(mainWindow.AebQxk))
                    {
                        if ((tag as string).Equals("Help"))
                        {
                            string url = raldaDex.g[7014];
                            // Opens the help page built from raldaDex.g[7014] and raldaDex.Aevjqx;
                            // no form values are used.
                            raldaDex.OpenUrl("https://help.example/function/" + url + raldaDex.Aevjqx);
                        }
                        else if ((tag as string).Equals("OK"))
                        {
                            // be sure to pass back the list of arguments
                            if (!BuildArguments())
                                return;
                            // Reached only when BuildArguments succeeds. On failure, the early
                            // return still runs the finally block, so the busy flag clears and the
                            // validation message stays in StatusText.
                            mainWindow.ResultLines = arguments;
                            await mainWindow.FinishPage();
                        }
                        else if ((tag as string).Equals(raldaDex.g[6152]))
                        {
                            // The remaining tags are compared with raldaDex.g entries, and an
                            // unmatched tag does nothing. A match overwrites the URL, headers or
                            // content with the picked reference. That reference is null when the
                            // pick was cancelled or lacked '!', which clears the box.
                            Aex2yxb = await GetCellReference(cellRefWindow.AebQxk);
                        }
                        else if ((tag as string).Equals(raldaDex.g[7015]))
                        {
                            Ae9jbbK = await GetCellReference(cellRefWindow.AebQxk);
                        }
                        else if ((tag as string).Equals(raldaDex.g[7016]))
                        {
                            Aejbb3z = await GetCellReference(cellRefWindow.AebQxk);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures appear as a status message, and the page stays open.
                    if (StatusText != null)
                        StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Same conditional wait as in Initialize, done before the busy flag is cleared.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Asks the main window to let the user pick a cell and returns the address. It returns
        /// null when the token is already cancelled, or when the result is empty or has no '!'. For
        /// example, Sheet1!A1 is returned, while a bare A1 gives null.
        /// </summary>
        private async Task<string> GetCellReference(CancellationTokenSource cts)
        {
            //
            // hide ourselves while the main window is building the url
            //
            if (cts.IsCancellationRequested) return null;
            string cellref = null;
            // The current status is saved and restored, so the waiting message, which AeKkQj
            // styles separately, shows only during the pick.
            string saveBusy = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            string temp = await mainWindow.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(temp) && temp.Contains('!'))
                cellref = temp;
            StatusText = saveBusy;
            return cellref;
        }

        /// <summary>
        /// Gives the extra style for the status line: one raldaDex.g entry for the default
        /// description, one for the waiting message, and a third for any other text. Comparison is
        /// exact string equality, so exception and validation messages always get the third style.
        /// </summary>
        public string AeKkQj
        {
            get
            {
                if (StatusText == description)
                    return raldaDex.g[4806];
                else if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                else
                    return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// Method choices for the first drop-down. The default method below is the second entry.
        /// </summary>
        public ObservableCollection<string> AeJX7kz { get; set; } = new ObservableCollection<string>
        {
            raldaDex.g[7017],
            raldaDex.g[7018],
            raldaDex.g[7019],
            raldaDex.g[7020],
            raldaDex.g[7021],
            raldaDex.g[7022],
            raldaDex.g[7023]
        };
        private string method = raldaDex.g[7018];

        /// <summary>
        /// This setter, and the setters of the form properties below, raise PropertyChanged only
        /// when the value actually changes.
        /// </summary>
        public string AeqqXK
        {
            get => method;
            set
            {
                if (method != value)
                {
                    method = value;
                    OnPropertyChanged();
                }
            }
        }

        private string urlText;
    
        public string Aex2yxb
        {
            get => urlText;
            set
            {
                if (urlText != value)
                {
                    urlText = value;
                    OnPropertyChanged();
                }
            }
        }
        private string headersText;

        public string Ae9jbbK
        {
            get => headersText;
            set
            {
                if (headersText != value)
                {
                    headersText = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Content-type choices; contentType starts at the first one.
        /// </summary>
        public ObservableCollection<string> Ae9q2k3k8y { get; set; } = new ObservableCollection<string>
        {
            "application/json",
            "application/x-www-form-urlencoded",
            raldaDex.g[7024],
            "text/xml"
        };
        private string contentType = "application/json";

        private string contentText;

        public string Ae3vBw
        {
            get => contentType;
            set
            {
                if (contentType != value)
                {
                    contentType = value;
                    OnPropertyChanged();
                }
            }
        }
        public string Aejbb3z
        {
            get => contentText;
            set
            {
                if (contentText != value)
                {
                    contentText = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Output choices. LoadArguments and BuildArguments map each one to its own argument lines,
        /// and the default below is the last entry.
        /// </summary>
        public ObservableCollection<string> Ae1j8x3kq { get; set; } = new ObservableCollection<string>
        {
            raldaDex.g[7005],
            raldaDex.g[7007],
            raldaDex.g[7009],
            raldaDex.g[7010]
        };
        private string resultOption = raldaDex.g[7010];

        /// <summary>
        /// Folder text from the output row. BuildArguments uses it only with the raldaDex.g[7010]
        /// option.
        /// </summary>
        private string resultFolder;

        public string AeQqxy
        {
            get => resultOption;
            set
            {
                if (resultOption != value)
                {
                    resultOption = value;
                    OnPropertyChanged();
                }
            }
        }
        public string Aej8w4gZ
        {
            get => resultFolder;
            set
            {
                if (resultFolder != value)
                {
                    resultFolder = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Free-text notes from the footer, written into both the first and the second argument
        /// lines.
        /// </summary>
        private string Notes { get; set; }

        /// <summary>
        /// Rebuilds arguments from the form. It returns false, leaving arguments unchanged, when
        /// the URL is empty. Line order is: FUNCTION header, notes, method, URL, headers, content
        /// type, content, the output lines, and a closing raldaDex.g[7013] line.
        /// </summary>
        private bool BuildArguments()
        {
            StatusText = description;
            List<string> l_list = new List<string>();
            // A null Notes concatenates as an empty string, so both of these lines are always
            // present.
            l_list.Add("FUNCTION " + raldaDex.g[569] + Notes);
            l_list.Add(raldaDex.g[4872] + Notes);
            l_list.Add(raldaDex.g[337] + AeqqXK);

            // The URL is the only required field, marked * in the form. Its failure message
            // replaces the description in StatusText.
            if (string.IsNullOrEmpty(Aex2yxb))
            {
                StatusText = raldaDex.g[7011];
                return false;
            }
            l_list.Add(raldaDex.g[5078] + Aex2yxb);

            if (!string.IsNullOrEmpty(Ae9jbbK))
            {
                // Splitting on each character of Environment.NewLine turns the text A, CR, LF, B
                // into A, an empty token and B when NewLine is CR LF. Empty tokens are skipped
                // below, giving one header line per non-empty line.
                string[] tokens = Ae9jbbK.Split(Environment.NewLine.ToCharArray());
                // Text with no newline character yields one token and is added whole.
                if (tokens.Length == 1)
                    l_list.Add(raldaDex.g[7001] + Ae9jbbK);
                else
                {
                    foreach (string token in tokens)
                    {
                        if (!string.IsNullOrEmpty(token))
                            l_list.Add(raldaDex.g[7001] + token);
                    }
                }
            }

            // The content type is always written, even when no content is given.
            l_list.Add(raldaDex.g[7002] + Ae3vBw);
            if (!string.IsNullOrEmpty(Aejbb3z))
            {
                // Content is split the same way, so blank content lines are dropped and each
                // remaining line becomes its own argument.
                string[] tokens = Aejbb3z.Split(Environment.NewLine.ToCharArray());
                if (tokens.Length == 1)
                    l_list.Add(raldaDex.g[7003] + Aejbb3z);
                else
                {
                    foreach (string token in tokens)
                    {
                        if (!string.IsNullOrEmpty(token))
                            l_list.Add(raldaDex.g[7003] + token);
                    }
                }
            }

            // raldaDex.g[7005] adds g[6808] then g[7004]. g[7007] adds g[6808] then g[7006].
            // g[7009] adds g[7012] then g[7006]. An option matching none of these four adds no
            // output lines.
            if (AeQqxy == raldaDex.g[7005])
            {
                l_list.Add(raldaDex.g[6808]);
                l_list.Add(raldaDex.g[7004]);
            }
            else if (AeQqxy == raldaDex.g[7007])
            {
                l_list.Add(raldaDex.g[6808]);
                l_list.Add(raldaDex.g[7006]);
            }
            else if (AeQqxy == raldaDex.g[7009])
            {
                l_list.Add(raldaDex.g[7012]);
                l_list.Add(raldaDex.g[7006]);
            }
            else if (AeQqxy == raldaDex.g[7010])
            {
                l_list.Add(raldaDex.g[6809]);
                // The folder is appended even when empty. This line must follow the g[6809] line,
                // because on reload that line clears the folder.
                l_list.Add(raldaDex.g[6796] + Aej8w4gZ);
            }
            // Always written last, after the output lines.
            l_list.Add(raldaDex.g[7013]);
            // done
            arguments = l_list;
            // arguments now holds the new list, which OnButtonClick passes to
            // mainWindow.ResultLines.
            return true;
        }
    }
}
