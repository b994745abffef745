/*
 * A routable Blazor component that lets the user enter one comment for a macro step shown inside a
 * popup. On initialization it looks up the popup registered under a key derived from the current
 * URI and takes that popup's step lines. After the first render it reads any existing comment back
 * out of those lines through the "set name=value" helpers. OK rebuilds the lines from the text
 * box, hands them to the popup as ResultLines and finishes the page, while Cancel finishes it with
 * no result; IsBusy gates the other buttons and shows the spinner while work is pending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    [Route("/function/functioncomment")]
    public class FunctionComment : ComponentBase
    {
        /// <summary>
        /// Setting lines have the form "set &lt;name&gt;=&lt;value&gt;"; the value is everything
        /// after the first '=', so "set Text=a=b" yields "a=b".
        /// </summary>
        private const char SettingSeparator = '=';
        private const string SettingPrefix = "set ";

        /// <summary>
        /// Doubles as the idle status text and as the value StatusStyle compares against to choose
        /// the idle style.
        /// </summary>
        static string description = "Enter a comment to be included in the macro";
        public string? StatusMessage { get; set; } = description;

        /// <summary>
        /// Key into raldaDex.OpenPopups, built in OnInitialized.
        /// </summary>
        string? pageKey;
        PopupWindow popup;
        [Inject]
        private NavigationManager nm { get; set; }
        /// <summary>
        /// Starts true so button clicks other than Cancel are ignored until Initialize has
        /// finished.
        /// </summary>
        private bool isBusy = true;
        internal bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; this.OnPropertyChanged(); }
        }

        /// <summary>
        /// Assigned the popup's StepLines list itself, not a copy; BuildMacroLines later replaces
        /// it with a new list rather than editing the shared one.
        /// </summary>
        List<string> macroLines = new List<string>();

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// The caller's member name fills the argument, so the IsBusy setter raises an event for
        /// "IsBusy"; nothing is raised without subscribers.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            if (name != null)
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        private string? commentText { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals so the diff can match elements across renders even
        /// when the conditional spinner at 11 is absent.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Comment</b></div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "align-self:center; " + StatusStyle);
            builder.AddContent(7, StatusMessage);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "aewiz-content");
            builder.AddAttribute(10, "style", "grid-template-columns:auto 1fr;grid-template-rows:auto auto 1fr;");
            if (IsBusy)
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            builder.AddMarkupContent(12, "<div style=\"grid-row:1;grid-column:1;align-self:center;\">#</div>");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "style", "grid-row:1;grid-column:2;");
            builder.OpenComponent<SfTextBox>(15);
            builder.AddComponentParameter(16, "Value", commentText);
            // Typing writes straight into commentText, which BuildMacroLines reads when OK is
            // pressed.
            builder.AddComponentParameter(17, "ValueChanged",
                EventCallback.Factory.Create<string>(this, (string value) => { commentText = value; }));
            // Supplies the expression that the two-way binding of SfTextBox expects alongside
            // Value and ValueChanged.
            builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => commentText));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "aewiz-footer");

            builder.OpenElement(21, "button");
            builder.AddAttribute(22, "class", "btn btn-secondary");
            // Each button passes its own caption as the tag that OnButtonClick switches on.
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Help")));
            builder.AddContent(24, "Help");
            builder.CloseElement();

            // Empty spacer between Help and the OK/Cancel pair.
            builder.AddMarkupContent(25, "<div style></div>");

            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "class", "btn btn-success");
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("OK")));
            builder.AddContent(29, "OK");
            builder.CloseElement();

            builder.OpenElement(30, "button");
            builder.AddAttribute(31, "class", "btn btn-secondary");
            builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClick("Cancel")));
            builder.AddContent(33, "Cancel");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // Removes the base URI and puts raldaDex.g[59] in its place, so the key is that prefix
            // followed by the relative path of this page.
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);

            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                macroLines = popup.StepLines;
            }
        }

        /// <summary>
        /// Runs loading only once, after the first render, so the spinner can appear first; any
        /// failure is reported through raldaDex.Ae5vj1jK, with a different message when its
        /// ScopeSource has been cancelled, and the popup is finished.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
                return;

            try
            {
                await Initialize();
            }
            catch (Exception e)
            {
                if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                else
                    raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + e?.Message);
                await popup.FinishPage();
            }
        }

        /// <summary>
        /// Load errors are caught here and shown in the status line, so the component still leaves
        /// the busy state; clearing busy waits on raldaDex.Ae6k6q7zK unless raldaDex.Ae8xbQZ is
        /// set.
        /// </summary>
        private async Task Initialize()
        {
            this.IsBusy = true;
            try
            {
                // With no step lines there is nothing to read and the text box starts empty.
                if (macroLines != null && macroLines.Count > 0)
                {
                    await this.LoadSettings();
                }
            }
            catch (Exception e)
            {
                if (this.StatusMessage != null) this.StatusMessage = "!Exception " + e?.Message;
            }

            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            this.IsBusy = false;
            StateHasChanged();
        }

        private async Task LoadSettings()
        {
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            // Becomes null when no matching setting line exists.
            this.commentText = GetSetting(raldaDex.g[4870]);
        }

        /// <summary>
        /// A non-empty comment gives three lines: a FUNCTION header carrying the comment, a line of
        /// raldaDex.g[4872] plus the comment, and the raldaDex.g[6535] trailer; a null or empty
        /// comment gives only a header and the trailer.
        /// </summary>
        private void BuildMacroLines()
        {
            List<string> lines = new List<string>();
            if (!String.IsNullOrEmpty(this.commentText))
            {
                lines.Add("FUNCTION " + raldaDex.g[6533] + this.commentText);
                lines.Add(raldaDex.g[4872] + this.commentText);
            }
            else
                lines.Add("FUNCTION " + raldaDex.g[6534]);
            lines.Add(raldaDex.g[6535]);
            macroLines = lines;
        }

        /// <summary>
        /// Cancel is handled before the busy check so the user can leave even while loading.
        /// </summary>
        private async Task OnButtonClick(Object tag)
        {
            if (tag.Equals("Cancel"))
            {
                await this.popup.FinishPage();
                return;
            }


            // Repeated clicks while work is pending are dropped.
            if (this.IsBusy)
                return;

            this.StatusMessage = description;
            this.IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // The short delay lets the renderer show the spinner before the work starts.
            await Task.Delay(50);

            try
            {
                // The scope is tied to popup.AebQxk and is disposed when the Help or OK work ends,
                // even on an exception.
                using (CancelScope counter = new CancelScope(popup.AebQxk))
                {
                    string btn = tag as string;
                    if (btn.Equals("Help"))
                    {
                        string topic = raldaDex.g[6536];
                        raldaDex.OpenUrl("https://help.vendor.example/function/" + topic + raldaDex.Aevjqx);
                    }
                    else if (btn.Equals("OK"))
                    {
                        this.BuildMacroLines();
                        popup.ResultLines = macroLines;
                        await popup.FinishPage();
                    }
                }
            }
            catch (Exception e)
            {
                if (this.StatusMessage != null)
                    this.StatusMessage = "!Exception " + e?.Message;
            }

            // Busy is cleared after OK as well, even though the page has already been finished.
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            this.IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// The "=" in the prefix stops a name such as "Text" from matching a line for "TextX"; the
        /// comparison is case-sensitive.
        /// </summary>
        internal bool HasSetting(String name)
        {
            foreach (var line in macroLines)
            {
                if (!String.IsNullOrEmpty(line)
                    && line.StartsWith(SettingPrefix + name + "="))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only the first matching line decides, by whether it ends with raldaDex.g[175]; no
        /// matching line means false.
        /// </summary>
        internal bool IsSettingEnabled(String name)
        {
            foreach (var line in macroLines)
            {
                if (!String.IsNullOrEmpty(line)
                    && line.StartsWith(SettingPrefix + name + "="))
                {
                    if (line.EndsWith(raldaDex.g[175]))
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the value of the first matching line, or null when none matches.
        /// </summary>
        internal String? GetSetting(String name)
        {
            foreach (var line in macroLines)
            {
                if (!String.IsNullOrEmpty(line)
                    && line.StartsWith(SettingPrefix + name + "="))
                    return line.Substring(line.IndexOf(SettingSeparator) + 1);
            }
            return null;
        }

        /// <summary>
        /// Collects the values of every matching line in order, and returns an empty list when none
        /// matches.
        /// </summary>
        internal List<string> GetSettings(String name)
        {
            List<string> values = new List<string>();
            foreach (var line in macroLines)
            {
                if (!String.IsNullOrEmpty(line)
                    && line.StartsWith(SettingPrefix + name + "="))
                    values.Add(line.Substring(line.IndexOf(SettingSeparator) + 1));
            }
            return values;
        }

        /// <summary>
        /// Reads only the first matching line, expecting yyyy-MM-dd under the invariant culture; a
        /// missing line or a failed parse both give the current local time.
        /// </summary>
        internal DateTime GetSettingDate(String name)
        {
            DateTime date = DateTime.Now;
            foreach (var line in macroLines)
            {
                if (!String.IsNullOrEmpty(line)
                    && line.StartsWith(SettingPrefix + name + "="))
                {
                    if (DateTime.TryParseExact(line.Substring(line.IndexOf(SettingSeparator) + 1),
                    "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                        break;
                    else
                        date = DateTime.Now;
                    break;
                }
            }
            return date;
        }

        /// <summary>
        /// Appended to the header's status style: one style for the idle description, one for the
        /// waiting message, and a third for anything else, such as "!Exception" text.
        /// </summary>
        public String? StatusStyle
        {
            get
            {
                if (StatusMessage == description)
                    return raldaDex.g[4806];
                else if (StatusMessage == "...WAITING FOR MAIN WINDOW ACTION...")
                    return raldaDex.g[4807];
                else
                    return raldaDex.g[4808];
            }
        }
    }
}
