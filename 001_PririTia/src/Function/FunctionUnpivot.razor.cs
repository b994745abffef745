/*
 * Implements a routed Blazor dialog where the user picks table columns to unpivot, and returns
 * that choice to a popup window as a list of command lines. On initialization the component finds
 * its PopupWindow by a key built from the current URI and takes any earlier command lines from it.
 * After the first render it fills the column list from the current table's headers and replays any
 * earlier lines to restore titles, notes, mode and selection. Pressing OK turns the form back into
 * command lines through Check, stores them as the window's Result and closes the window. Columns,
 * Options and ByName are shared by FillTable, Refresh and Check, so switching modes rebuilds the
 * list and drops the selection.
 */
using PririTia;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    [Route("/function/functionunpivot")]
    public class FunctionUnpivot : ComponentBase
    {
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged. The backing field
        /// starts true, so the spinner shows on the first render until Initialize finishes.
        /// </summary>
        internal bool IsBusy { get => isBusy; set { isBusy = value; OnPropertyChanged(nameof(IsBusy)); } }

        /// <summary>
        /// Serves as the idle status text and as the value StatusClass compares against to pick the
        /// idle style. OnButton resets Status to it before each action.
        /// </summary>
        private static string description = "Convert a pivoted table (many columns) into a columnar list (many rows)";
        public string Status { get; set; } = description;

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Raises the event only when a name is present. CallerMemberName fills in the calling
        /// property's name when none is passed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        [Inject]
        private NavigationManager nm { get; set; }

        /// <summary>
        /// Key into raldaDex.pws, built in OnInitialized from the page URI.
        /// </summary>
        private string command;
        private PopupWindow m;
        private bool isBusy = true;
        /// <summary>
        /// Command lines to replay in Refresh. The list is emptied after replay and replaced by the
        /// lines Check builds when OK succeeds.
        /// </summary>
        private List<string> newContent = new List<string>();
        private string Notes { get; set; }

        private bool byName = true;
        /// <summary>
        /// Chooses whether list entries are plain header names or letter-plus-header options.
        /// Setting a different value rebuilds Columns through FillTable, which also clears Options,
        /// so the current selection is lost on every switch.
        /// </summary>
        public bool ByName
        {
            get => byName;
            set
            {
                if (byName != value)
                {
                    byName = value;
                    OnPropertyChanged(nameof(ByName));
                    FillTable();
                }
            }
        }

        private string[] options;
        /// <summary>
        /// Selected list entries bound to the list box. FillTable sets this to null, and Check then
        /// treats it as no selection.
        /// </summary>
        public string[] Options
        {
            get => options;
            set
            {
                options = value;
                OnPropertyChanged(nameof(Options));
            }
        }

        private string titleColumnOfNames;
        public string TitleColumnOfNames
        {
            get => titleColumnOfNames;
            set
            {
                if (titleColumnOfNames != value)
                {
                    titleColumnOfNames = value;
                    OnPropertyChanged(nameof(TitleColumnOfNames));
                }
            }
        }

        private string titleColumnOfValues;
        public string TitleColumnOfValues
        {
            get => titleColumnOfValues;
            set
            {
                if (titleColumnOfValues != value)
                {
                    titleColumnOfValues = value;
                    OnPropertyChanged(nameof(TitleColumnOfValues));
                }
            }
        }

        /// <summary>
        /// Entries shown in the list box. FillTable rebuilds them, and Refresh adds remembered
        /// columns that the current table lacks.
        /// </summary>
        public ObservableCollection<string> Columns { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Builds the form by hand with fixed sequence numbers. Each input binds through Value,
        /// ValueChanged and ValueExpression, so edits flow back through the property setters above.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Unpivot</b></div>");
            builder.OpenElement(5, "div");
            // StatusClass is appended to the inline style, so the look of the status text follows
            // the current Status value.
            builder.AddAttribute(6, "style", "align-self:center; " + StatusClass);
            builder.AddContent(7, Status);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "aewiz-content");
            builder.AddAttribute(10, "style", "grid-template-columns:1fr;grid-template-rows:auto auto auto auto 1fr;");
            // The spinner shows while IsBusy is true, including the first render before Initialize
            // runs.
            if (IsBusy)
            {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            builder.AddMarkupContent(12, "<div style=\"grid-row:1; grid-column:1 / span 3;color:forestgreen;align-self:center;\">Each selected column is converted into rows with a column of names and a column of values</div>");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "ae-grid0");
            builder.AddAttribute(15, "style", "grid-row:2;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(16, "<div style=\"grid-column:1;align-self:center;\"><b>Title for Column of Names *</b></div>");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "style", "grid-column:2;");
            builder.OpenComponent<SfTextBox>(19);
            builder.AddAttribute(20, "Value", TitleColumnOfNames);
            builder.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TitleColumnOfNames = value));
            builder.AddAttribute(22, "ValueExpression", (Expression<Func<string>>)(() => TitleColumnOfNames));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "ae-grid0");
            builder.AddAttribute(25, "style", "grid-row:3;grid-template-columns:auto 1fr;");
            builder.AddMarkupContent(26, "<div style=\"grid-column:1;align-self:center;\"><b>Title for Column of Values *</b></div>");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "style", "grid-column:2;");
            builder.OpenComponent<SfTextBox>(29);
            builder.AddAttribute(30, "Value", TitleColumnOfValues);
            builder.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<string>(this, value => TitleColumnOfValues = value));
            builder.AddAttribute(32, "ValueExpression", (Expression<Func<string>>)(() => TitleColumnOfValues));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "ae-grid0");
            builder.AddAttribute(35, "style", "grid-row:4; grid-column:1;grid-template-columns: auto 1fr; grid-template-rows: auto;");
            builder.AddMarkupContent(36, "<div style=\"align-self:center;\"><b>Select Columns to Unpivot</b></div>");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "style", "grid-column:2;align-self:center;");
            builder.OpenComponent<SfCheckBox<bool>>(39);
            builder.AddAttribute(40, "Label", "By Name");
            builder.AddAttribute(41, "Checked", ByName);
            // Goes through the ByName setter, so ticking or unticking the box rebuilds the column
            // list.
            builder.AddAttribute(42, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => ByName = value));
            builder.AddAttribute(43, "CheckedExpression", (Expression<Func<bool>>)(() => ByName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "style", "grid-row:5; grid-column:1;");
            builder.OpenComponent<SfListBox<string[], string>>(46);
            builder.AddAttribute(47, "DataSource", (IEnumerable<string>)Columns);
            builder.AddAttribute(48, "Height", "250px");
            builder.AddAttribute(49, "Value", (object)Options);
            builder.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => Options = value));
            builder.AddAttribute(51, "ValueExpression", (Expression<Func<string[]>>)(() => Options));
            // Turns on checkboxes in the list box's selection settings so several columns can be
            // ticked.
            builder.AddAttribute(52, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxSelectionSettings>(53);
                settings.AddAttribute(54, "ShowCheckbox", true);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "aewiz-footer");
            builder.OpenElement(57, "button");
            builder.AddAttribute(58, "class", "btn btn-secondary");
            // Every footer button goes through OnButton, which lets Cancel act even while busy.
            builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButton("Help")));
            builder.AddContent(60, "Help");
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(61);
            builder.AddAttribute(62, "Placeholder", "notes");
            builder.AddAttribute(63, "Value", Notes);
            builder.AddAttribute(64, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
            builder.AddAttribute(65, "ValueExpression", (Expression<Func<string>>)(() => Notes));
            builder.CloseComponent();
            builder.AddMarkupContent(66, "<div style>* required</div>");
            builder.OpenElement(67, "button");
            builder.AddAttribute(68, "class", "btn btn-success");
            builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButton("OK")));
            builder.AddContent(70, "OK");
            builder.CloseElement();
            builder.OpenElement(71, "button");
            builder.AddAttribute(72, "class", "btn btn-secondary");
            builder.AddAttribute(73, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButton("Cancel")));
            builder.AddContent(74, "Cancel");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // The command key is the URI with its base part replaced by a fixed prefix. When no
            // window is registered under that key, m and newContent keep their defaults.
            command = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.pws.ContainsKey(command))
            {
                m = raldaDex.pws[command];
                // Earlier command lines from the window, which Initialize replays to restore the
                // form.
                newContent = m.ActuateFull;
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Initialization runs once, after the first render, so the spinner is already on
            // screen.
            if (!firstRender) return;

            try
            {
                await Initialize();
            }
            catch (Exception ex)
            {
                // A requested cancellation is reported with a fixed message instead of the
                // exception text. In both cases the window is then closed.
                if (raldaDex.jc.cs != null && raldaDex.jc.cs.IsCancellationRequested)
                    raldaDex.jc.WriteException(raldaDex.g[48]);
                else
                    raldaDex.jc.WriteException("!Exception " + raldaDex.g[6304] + raldaDex.t + ex?.Message);
                await m.Close();
            }
        }
        private async Task Initialize()
        {
            IsBusy = true;
            try
            {
                // Columns must be filled before Refresh, because Refresh matches remembered
                // entries against them.
                FillTable();

                if (newContent != null && newContent.Count > 0)
                {
                    await Refresh();
                }
            }
            catch (Exception ex)
            {
                // A failure shows as status text prefixed with an exclamation mark and does not
                // close the window.
                if (Status != null) Status = "!Exception " + ex?.Message;
            }
            finally
            {
                // Outside WebAssembly, awaits raldaDex.uiContext before IsBusy and StateHasChanged
                // touch component state.
                if (!raldaDex.iswasm) await raldaDex.uiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Chooses one of three style strings: one for the idle description, one for the waiting
        /// message, and one for anything else, such as errors or validation messages.
        /// </summary>
        public string StatusClass
        {
            get
            {
                if (Status == FunctionUnpivot.description) return raldaDex.g[4806];
                if (Status == "...WAITING FOR MAIN WINDOW ACTION...") return raldaDex.g[4807];
                return raldaDex.g[4808];
            }
        }
        private async Task Refresh()
        {
            // Starts in name mode, so a replay without the by-letter line ends in name mode. If
            // ByName was false, this rebuilds Columns.
            ByName = true;
            List<string> newColumns = new List<string>();
            // Each line is matched by a case-insensitive prefix, and its value is everything after
            // the first '='. A line without '=' gives IndexOf -1, so the whole line is taken.
            foreach (string line in newContent)
            {
                if (string.IsNullOrEmpty(line)) continue;
                if (line.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                {
                    Notes = line.Substring(line.IndexOf('=') + 1);
                }
                else if (line.StartsWith(raldaDex.g[6988], StringComparison.OrdinalIgnoreCase))
                {
                    TitleColumnOfNames = line.Substring(line.IndexOf('=') + 1);
                }
                else if (line.StartsWith(raldaDex.g[6989], StringComparison.OrdinalIgnoreCase))
                {
                    TitleColumnOfValues = line.Substring(line.IndexOf('=') + 1);
                }
                else if (line.StartsWith(raldaDex.g[6377], StringComparison.OrdinalIgnoreCase))
                {
                    // Switching to letter mode rebuilds Columns and clears Options, so this line
                    // must come before any column lines. Check writes the lines in that order.
                    ByName = false;
                }
                else if (line.StartsWith(raldaDex.g[6314], StringComparison.OrdinalIgnoreCase))
                {
                    string name = line.Substring(line.IndexOf('=') + 1);
                    bool fFound = false;
                    // Exact, case-sensitive match against the current entries. A name the table no
                    // longer has is still added, so the saved selection survives.
                    foreach (string column in Columns)
                    {
                        if (column.Equals(name))
                        {
                            fFound = true;
                            newColumns.Add(name);
                            break;
                        }
                    }
                    if (!fFound)
                    {
                        Columns.Add(name);
                        newColumns.Add(name);
                    }
                }
                else if (line.StartsWith(raldaDex.g[6313], StringComparison.OrdinalIgnoreCase))
                {
                    string letters = line.Substring(line.IndexOf('=') + 1);
                    bool fFound = false;
                    foreach (string column in Columns)
                    {
                        // Matches the first entry that starts with the letters and a space. So
                        // letters B select an entry such as "B (Price)" but not "BC (Cost)".
                        if (column.StartsWith(letters + " "))
                        {
                            fFound = true;
                            newColumns.Add(column);
                            break;
                        }
                    }
                    if (!fFound)
                    {
                        // An unmatched letter reference is added with the empty-header marker, for
                        // example "Q (~)".
                        string option = letters + " (~)";
                        Columns.Add(option);
                        newColumns.Add(option);
                    }
                }
            }
            // Only entries named by replayed lines end up selected, in the order the lines
            // appeared.
            Options = newColumns.ToArray();
            // Cleared so the same lines are not replayed again.
            newContent = new List<string>();
            if (!raldaDex.iswasm) await raldaDex.uiContext;
        }

        private void FillTable()
        {
            Columns.Clear();
            Options = null;
            // Headers of the current table, keyed by column index. SortedDictionary yields the
            // keys in ascending order, so the list follows column order.
            SortedDictionary<int, string> letters = m.data.Tables["ᴁ Current Table"].Headers;
            foreach (int index in letters.Keys)
            {
                letters.TryGetValue(index, out string header);
                // Empty headers show as "~", the same marker Refresh uses for unmatched letters.
                if (string.IsNullOrEmpty(header)) header = "~";
                // For example, if IndexToLetters gives "C" for a header of Total, the option reads
                // "C (Total)".
                string option = raldaDex.IndexToLetters(index) + " (" + header + ")";
                if (ByName)
                {
                    Columns.Add(header);
                }
                else
                {
                    Columns.Add(option);
                }
            }
            // Extra entry appended in both modes. In letter mode, Check turns it into ZZZ.
            Columns.Add("ZZZ (LastColumn)");
        }

        /// <summary>
        /// Builds the command lines from the form and stores them in newContent only when both
        /// titles are present. Otherwise it sets Status to a message and returns false, leaving
        /// newContent unchanged.
        /// </summary>
        private bool Check()
        {
            List<string> newCommands = new List<string>();

            if (!string.IsNullOrEmpty(Notes))
            {
                // With notes, two lines are written: a FUNCTION line carrying the notes, and a
                // notes line that Refresh reads back.
                newCommands.Add("FUNCTION " + raldaDex.g[6990] + Notes);
                newCommands.Add(raldaDex.g[4872] + Notes);
            }
            else
            {
                newCommands.Add("FUNCTION " + raldaDex.g[567]);
            }

            // The letter-mode marker goes before the column lines, because Refresh must rebuild in
            // letter mode before it matches columns.
            if (!ByName)
                newCommands.Add(raldaDex.g[6377]);

            // A null selection is treated as empty, so OK can succeed with no columns chosen.
            foreach (string name in Options ?? new string[0])
            {
                if (!ByName)
                    newCommands.Add(raldaDex.g[6313] + name.Split(' ')[0]);
                else
                    newCommands.Add(raldaDex.g[6314] + name);
            }

            if (string.IsNullOrEmpty(TitleColumnOfNames))
            {
                Status = raldaDex.g[6991];
                return false;
            }
            newCommands.Add(raldaDex.g[6988] + TitleColumnOfNames);

            if (string.IsNullOrEmpty(TitleColumnOfValues))
            {
                Status = raldaDex.g[6992];
                return false;
            }
            newCommands.Add(raldaDex.g[6989] + TitleColumnOfValues);

            // A closing line ends the command list.
            newCommands.Add(raldaDex.g[6993]);
            newContent = newCommands;
            return true;
        }

        /// <summary>
        /// Handles the three footer buttons. Cancel closes the window at once, even while busy,
        /// while Help and OK are ignored if an action is already running.
        /// </summary>
        private async Task OnButton(object o)
        {
            if (o.Equals("Cancel"))
            {
                await m.Close();
                return;
            }

            if (IsBusy) return;
            Status = FunctionUnpivot.description;

            // Shows the spinner and waits 50 ms so it can render before the work starts.
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                // A ScreenAware is built around the window's Screen and disposed when the block
                // ends, including when an exception is thrown.
                using (new ScreenAware(m.Screen))
                {
                    if ((string)o == "Help")
                    {
                        string link = raldaDex.g[6994];
                        // Opens the help page through raldaDex.StartProcess, using a topic from
                        // the string table with raldaDex.helpSuffix appended.
                        raldaDex.StartProcess("https://help.product.example/function/" + link + raldaDex.helpSuffix);
                    }
                    else if ((string)o == "OK")
                    {
                        // If the check fails, the window stays open and Status shows the
                        // validation message.
                        if (Check())
                        {
                            // The command lines become the window's result before it closes.
                            m.Result = newContent;
                            await m.Close();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                if (Status != null) Status = "!Exception " + exc?.Message;
            }
            finally
            {
                if (!raldaDex.iswasm) await raldaDex.uiContext;

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns false for null, an empty string or any value that is not a string, and true for
        /// every other string.
        /// </summary>
        public bool ValueChange(object o)
        {
            if (string.IsNullOrEmpty(o as string))
                return false;
            return true;
        }
    }
}
