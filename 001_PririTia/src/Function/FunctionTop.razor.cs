/*
 * Blazor page that edits one step which keeps or removes the top or bottom rows of a table. On
 * first render it takes the step lines of the popup registered under this page's relative URL. It
 * parses them into a keep/remove choice, a top/bottom choice, a row count and optional notes for
 * editing. Pressing OK rebuilds the step lines from those fields, hands them to the popup as its
 * result and finishes it, while Cancel finishes it without a result. IsBusy is held during loading
 * and button work, so other buttons are ignored while it is set, and it is cleared before any
 * captured exception is rethrown.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components.Web;
using System.Dynamic;

namespace PririTia.Function
{
    [Route("/function/functiontop")]
    public partial class FunctionTop : ComponentBase
    {
        /// <summary>
        /// Default status text; StatusClass compares StatusMessage against this exact string to
        /// pick the info style.
        /// </summary>
        private static string description = "Keep or remove the top or bottom rows from the current table";

        private bool isBusy = true;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged,
        /// unlike RowCount.
        /// </summary>
        internal bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised when the caller name is null or no handler is attached.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name != null)
            {
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        /// <summary>
        /// After OnInitialized this refers to the popup's own StepLines list; BuildScript later
        /// replaces the reference with a new list instead of editing that one.
        /// </summary>
        List<string> scriptLines = new List<string>();
        [Inject] NavigationManager nm { get; set; }
        string Notes { get; set; }
        string pageKey;
        PopupWindow popup;
        public string StatusMessage { get; set; } = description;
        public string KeepOrRemove { get; set; } = raldaDex.g[6650]; // "KEEP"
        public string TopOrBottom { get; set; } = raldaDex.g[6919]; // "TOP"
        private string rowCount = raldaDex.g[4828]; // "10"
        protected override void OnInitialized()
        {
            // Replaces the base URI with raldaDex.g[59] to get the key under which the popup for
            // this page is looked up in raldaDex.OpenPopups.
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);// "/");
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                scriptLines = popup.StepLines;
            }
        }
        /// <summary>
        /// Loads only once, after the first render. A failure is reported through
        /// raldaDex.Ae5vj1jK, with a different message when its ScopeSource was cancelled, and the
        /// popup is then finished.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
                return;

            try
            {
                await LoadAsync();
            }
            catch (Exception ex)
            {
                if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested)
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                else
                    raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + ex?.Message);
                await popup.FinishPage();
            }
        }

        /// <summary>
        /// IsBusy stays set while parsing; parse errors are shown in StatusMessage rather than
        /// thrown.
        /// </summary>
        private async Task LoadAsync()
        {
            IsBusy = true;
            Exception Exception = null;
            try
            {
                try
                {
                    if (scriptLines != null && scriptLines.Count > 0)
                    {
                        ParseScript();
                    }
                }
                catch (Exception ex)
                {
                    if (StatusMessage != null) StatusMessage = "!Exception " + ex?.Message;
                }
            }
            catch (Exception excp)
            {
                Exception = excp;
            }

            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK; // back to original context

            IsBusy = false;
            StateHasChanged();

            // Rethrows only after IsBusy is cleared and the page re-rendered;
            // ExceptionDispatchInfo keeps the original stack trace.
            if (Exception != null)
            {
                System.Exception capturedException = Exception;
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(capturedException).Throw();
            }
        }

        /// <summary>
        /// Both choices are first set to raldaDex.g[6652] and raldaDex.g[6913], which differ from
        /// the values BuildScript tests. A script without the marker lines therefore reads back as
        /// the remove and bottom case, and only the presence of each marker line restores the other
        /// choice.
        /// </summary>
        private void ParseScript()
        {
            KeepOrRemove = raldaDex.g[6652];
            TopOrBottom = raldaDex.g[6913];

            foreach (var item in scriptLines)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Prefixes are matched case-insensitively in this order, so the first match
                    // wins. The value is everything after the first '='; if a line has no '=',
                    // IndexOf gives -1 and the whole line is taken.
                    if (item.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase)) Notes = item.Substring(item.IndexOf('=') + 1);// "SCRIPT=";
                    else if (item.StartsWith(raldaDex.g[6954], StringComparison.OrdinalIgnoreCase)) RowCount = item.Substring(item.IndexOf('=') + 1);// "Ntop=";
                    else if (item.StartsWith(raldaDex.g[6955], StringComparison.OrdinalIgnoreCase)) KeepOrRemove = raldaDex.g[6650]; // "KEEP";
                    else if (item.StartsWith(raldaDex.g[6956], StringComparison.OrdinalIgnoreCase)) TopOrBottom = raldaDex.g[6919]; // "TOP";
                }
            }
        }

        /// <summary>
        /// Writes the inverse of ParseScript: a FUNCTION header, the notes line when Notes is set,
        /// the keep and top marker lines only for those choices, then the count line and the end
        /// line. For keep, bottom, 10 rows and no notes, the lines are "FUNCTION " +
        /// raldaDex.g[6960] + "10", raldaDex.g[6955], raldaDex.g[6954] + "10" and raldaDex.g[1254].
        /// </summary>
        private void BuildScript()
        {
            List<string> source = new List<string>();

            if (KeepOrRemove == raldaDex.g[6650]) // "KEEP")
            {
                if (TopOrBottom == raldaDex.g[6919]) // "TOP")
                {
                    // When Notes is not empty, the header carries the notes text instead of the
                    // row count; the count still goes into the count line at the end.
                    if (!string.IsNullOrEmpty(Notes))
                    {
                        source.Add("FUNCTION " + raldaDex.g[6957] + Notes); // "Atop rows of table: ");
                        source.Add(raldaDex.g[4872] + Notes);// "SCRIPT=");
                    }
                    else
                    {
                        source.Add("FUNCTION " + raldaDex.g[6958] + RowCount); // "Top rows of table: ");
                    }
                    source.Add(raldaDex.g[6955]);// "Ktype=KEEP");
                    source.Add(raldaDex.g[6956]); // "Ktop=TOP");
                }
                else
                {
                    if (!string.IsNullOrEmpty(Notes))
                    {
                        source.Add("FUNCTION " + raldaDex.g[6959] + Notes); // "Abottom rows of table: ");
                        source.Add(raldaDex.g[4872] + Notes);// "SCRIPT=");
                    }
                    else
                    {
                        source.Add("FUNCTION " + raldaDex.g[6960] + RowCount); // "Bottom rows of table: ");
                    }
                    source.Add(raldaDex.g[6955]); // "Ktype=KEEP");
                }
            }
            else if (TopOrBottom == raldaDex.g[6919]) // "TOP")
            {
                if (!string.IsNullOrEmpty(Notes))
                {
                    source.Add("FUNCTION " + raldaDex.g[6961] + Notes); // "Aremove top rows of table: ");
                    source.Add(raldaDex.g[4872] + Notes);// "SCRIPT=");
                }
                else
                {
                    source.Add("FUNCTION " + raldaDex.g[6962] + RowCount); // "Remove top rows of table: ");
                }
                source.Add(raldaDex.g[6956]); // "Ktop=TOP";
            }
            else
            {
                if (!string.IsNullOrEmpty(Notes))
                {
                    source.Add("FUNCTION " + raldaDex.g[6963] + Notes); //"Aremove bottom rows of table: ");
                    source.Add(raldaDex.g[4872] + Notes); // "SCRIPT=");
                }
                else
                {
                    source.Add("FUNCTION " + raldaDex.g[6964] + RowCount); //"Remove bottom rows of table: ");
                }
            }

            // Added after every branch, so the row count is saved even when the header shows
            // notes.
            source.Add(raldaDex.g[6954] + RowCount); // "Ntop=" + RowCount);
            source.Add(raldaDex.g[1254]); // "FUNCTIONEND");
            // Only the field is replaced; the popup's StepLines list is left as it was.
            scriptLines = source;
        }

        /// <summary>
        /// Gives one CSS class for the default description, one for the waiting text, and a third
        /// for any other message, including exceptions.
        /// </summary>
        public string StatusClass
        {
            get
            {
                if (StatusMessage == description)
                {
                    return raldaDex.g[4806]; //"Ae-Info";
                }
                else if (StatusMessage == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807]; // "info blink_me";
                }
                return raldaDex.g[4808]; // "error blink_me";
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when the text actually changes; the value is kept as a
        /// string and is not parsed here.
        /// </summary>
        public string RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                if (rowCount != value)
                {
                    rowCount = value;
                    OnPropertyChanged("RowCount");
                }
            }
        }

        /// <summary>
        /// Cancel finishes the popup at once, even while busy, but any other tag is ignored while
        /// IsBusy is set.
        /// </summary>
        private async Task OnButtonAsync(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                await popup.FinishPage();
            }

            else
            {
                if (IsBusy) return;
                StatusMessage = FunctionTop.description;
                IsBusy = true;
                // Re-renders and yields briefly so the busy state and reset status are shown
                // before the work starts.
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);
                Exception Exception = null;
                try
                {
                    try
                    {
                        // The scope wraps popup.AebQxk and is disposed when this inner try block
                        // ends, after the Help or OK work.
                        using var aeLoader = new CancelScope(popup.AebQxk);
                        if ((tag as string).Equals("Help"))
                        {
                            string Ntopic = raldaDex.g[6965]; // "{Top}";
                            // Help opens a help page for this function's topic; no result is set
                            // and the popup stays open.
                            raldaDex.OpenUrl("https://help.vendor.example/function/" + Ntopic + raldaDex.Aevjqx); // ".aspx");
                        }
                        else if ((tag as string).Equals("OK"))
                        {
                            // ResultLines is set before FinishPage so the popup already holds the
                            // rebuilt lines when it finishes.
                            BuildScript();
                            popup.ResultLines = scriptLines;
                            await popup.FinishPage();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (StatusMessage != null)
                            StatusMessage = "!Exception " + ex.Message;
                    }
                }
                catch (Exception excp)
                {
                    Exception = excp;
                }

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK; // back to original context
                IsBusy = false;
                StateHasChanged();

                if (Exception != null)
                {
                    System.Exception capturedException = Exception;
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(capturedException).Throw();
                }
            }
        }

        /// <summary>
        /// True only for a non-empty string; null and non-string tags give false.
        /// </summary>
        public bool HasTag(object tag)
        {
            if (string.IsNullOrEmpty(tag as string))
                return false;
            return true;
        }
    }
}
