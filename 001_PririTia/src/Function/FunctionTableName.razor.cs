/*
 * A Blazor page component for a function popup that names the current table, switches to another
 * named table, or selects the range-values mode, and hands the chosen settings back to the popup
 * as result lines. OnInitialized finds an already open popup under this page's key and takes its
 * step lines as input. After the first render, Initialize fills Tables from the popup's opening
 * pane and then LoadArgs parses those lines into Mode, TableName, SwitchTable and Notes. On OK,
 * OnButton calls BuildArgs, which turns the current mode and fields back into lines, stores them
 * in popup.ResultLines and finishes the page. IsBusy blocks button actions while any of these
 * steps runs.
 */
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using static PririTia.aeCore;

namespace PririTia.Function
{
    [Route("/function/functiontablename")]
    public partial class FunctionTableName : ComponentBase
    {
        /// <summary>
        /// Status starts as this text and is reset to it before each action; StatusStyle compares
        /// Status with it by value, so any other message switches the style.
        /// </summary>
        private static string description = "The current table can be assigned a name to reference in other functions";

        /// <summary>
        /// The current URI with the base URI replaced by g[59], used as the key into OpenPopups.
        /// </summary>
        string pageKey;

        [Inject]
        NavigationManager nm { get; set; }

        /// <summary>
        /// Starts true so button presses are ignored until Initialize has finished.
        /// </summary>
        bool isBusy = true;


        PopupWindow popup;
        /// <summary>
        /// Holds the popup's incoming step lines until BuildArgs replaces it with the outgoing
        /// result lines.
        /// </summary>
        private List<string> args = new List<string>();
        /// <summary>
        /// The default mode is the naming branch of BuildArgs; LoadArgs or the page can change it
        /// to g[6943] or g[6944].
        /// </summary>
        public string Mode { get; set; } = g[6941];
        public string Status { get; set; } = description;
        public ObservableCollection<string> Tables { get; set; } = new ObservableCollection<string>();
        string Notes { get; set; }

        /// <summary>
        /// popup and args are set only when a popup is already registered under pageKey; otherwise
        /// popup stays null and args stays empty.
        /// </summary>
        protected override void OnInitialized()
        {
            // Define formula and details
            pageKey = nm.Uri.Replace(nm.BaseUri, g[59]);

            // Show existing/running control if present
            if (OpenPopups.ContainsKey(pageKey))
            {
                popup = OpenPopups[pageKey];
                args = popup.StepLines;
            }
        }
        /// <summary>
        /// Runs only on the first render; on error, a cancelled Ae5vj1jK.ScopeSource writes g[48]
        /// instead of the exception message, and the page is then finished.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Quit if subsequent render
            if (!firstRender)
                return;

            try
            {
                // Initialize control
                await Initialize();
            }
            catch (Exception e)
            {
                // Write error
                if (Ae5vj1jK.ScopeSource != null && Ae5vj1jK.ScopeSource.IsCancellationRequested)
                    Ae5vj1jK.AeJ3y3jJ(g[48]);
                else
                    Ae5vj1jK.AeJ3y3jJ("!Exception " + g[6304] + MessageSeparator + e?.Message);

                // Exit
                await popup.FinishPage();
            }
        }

        /// <summary>
        /// LoadTables runs before LoadArgs so that a switch line either picks an existing entry or
        /// appends one, and its choice overrides the default first table. Errors go to Status
        /// instead of propagating, and the finally block always clears the wait and re-renders.
        /// </summary>
        async Task Initialize()
        {
            // Show wait
            IsBusy = true;

            try
            {
                // Load other tables
                LoadTables();

                // Show passed formula in edit control window
                if (args != null && args.Count > 0)
                    await LoadArgs();
            }
            catch (Exception ex)
            {
                if (Status != null)
                    Status = "!Exception " + ex?.Message;
            }
            finally
            {
                // Return to UI context
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;

                // Clear wait
                IsBusy = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Matches each line by prefix, ignoring case, and takes the text after the first '='; a
        /// line with no '=' gets IndexOf -1, so the whole line is used. Lines matching no prefix
        /// are skipped, and the last mode-setting line decides Mode. For example, a line starting
        /// with g[6353] and ending in "=Sales" sets TableName to "Sales".
        /// </summary>
        async Task LoadArgs()
        {
            foreach (string arg in args)
            {
                // Skip empty
                if (string.IsNullOrEmpty(arg))
                    continue;

                // Assign note
                if (arg.StartsWith(g[4872], StringComparison.OrdinalIgnoreCase))
                    Notes = arg.Substring(arg.IndexOf('=') + 1);

                // Assign current table
                else if (arg.StartsWith(g[6353], StringComparison.OrdinalIgnoreCase))
                {
                    TableName = arg.Substring(arg.IndexOf('=') + 1);
                    Mode = g[6941];
                }

                // Switch to
                else if (arg.StartsWith(g[6942], StringComparison.OrdinalIgnoreCase))
                {
                    // The table named in a switch line is added when missing, so SwitchTable
                    // always refers to an entry in Tables.
                    string ae4 = arg.Substring(arg.IndexOf('=') + 1);
                    if (!Tables.Contains(ae4))
                        Tables.Add(ae4);
                    SwitchTable = ae4;
                    Mode = g[6943];
                }

                // Assign range values
                else if (arg.StartsWith(g[6823], StringComparison.OrdinalIgnoreCase))
                {
                    Mode = g[6944];
                }
            }

            // Done
            if (!Ae8xbQZ)
                await Ae6k6q7zK;
        }
        /// <summary>
        /// Builds a FUNCTION line, an optional note line and a mode detail line, and always ends
        /// with g[6950]; a Mode matching none of the branches yields only g[6950]. Only the naming
        /// mode validates, and on failure it returns false with args unchanged. For example, naming
        /// mode with TableName "Sales" and no notes gives the FUNCTION line with g[6946] plus
        /// "Sales", then g[6353] plus "Sales", then g[6950].
        /// </summary>
        bool BuildArgs()
        {
            // Build passing args (result)
            List<string> ae4 = new List<string>();

            // Process wizard
            if (Mode == g[6941])
            {
                // Parse data
                if (!ValidateName(TableName))
                    return false;

                // Function with note
                if (!string.IsNullOrEmpty(Notes))
                {
                    // With notes, the FUNCTION line shows the notes instead of the name, and a
                    // separate g[4872] line keeps them so LoadArgs can restore Notes.
                    ae4.Add("FUNCTION " + g[6945] + Notes);
                    ae4.Add(g[4872] + Notes);
                }

                // Function without note
                else
                    ae4.Add("FUNCTION " + g[6946] + TableName);

                // Add to detail
                ae4.Add(g[6353] + TableName);
            }

            // Switch to
            else if (Mode == g[6943])
            {
                // Function with note
                if (!string.IsNullOrEmpty(Notes))
                {
                    ae4.Add("FUNCTION " + g[6945] + Notes);
                    ae4.Add(g[4872] + Notes);
                }

                // Function without note
                else
                    ae4.Add("FUNCTION " + g[6947] + SwitchTable);

                // Details
                ae4.Add(g[6942] + SwitchTable);
            }

            // Range names
            else if (Mode == g[6944])
            {
                // Function with note
                if (!string.IsNullOrEmpty(Notes))
                {
                    ae4.Add("FUNCTION " + g[6948] + Notes);
                    ae4.Add(g[4872] + Notes);
                }

                // Function without note
                else
                    ae4.Add("FUNCTION " + g[6949]);

                // Add to detail
                ae4.Add(g[6823]);
            }

            // Build detail
            ae4.Add(g[6950]);

            // Done
            args = ae4;
            return true;
        }
        /// <summary>
        /// Cancel is checked before the busy guard, so it works even while busy. Other tags set the
        /// wait state, re-render and pause 50 ms so the wait can show. Help opens a URL, and OK
        /// finishes the popup only when BuildArgs succeeds; a failed validation leaves
        /// ValidateName's message in Status.
        /// </summary>
        async Task OnButton(object tag)
        {
            // Close
            if (tag.Equals("Cancel"))
            {
                await popup.FinishPage();
                return;
            }

            // Check wait
            if (IsBusy)
                return;

            // Show wait
            Status = description;
            IsBusy = true;
            await InvokeAsync(new Action(StateHasChanged));

            // Wait to show wait
            await Task.Delay(50);
            try
            {
                // The scope is built from popup.AebQxk and disposed when the block ends.
                using (CancelScope aeWeb = new CancelScope(popup.AebQxk))
                {
                    // Check message
                    string v = tag as string;
                    if (v.Equals("Help"))
                    {
                        // Define link
                        string link = g[6951];

                        // Open link
                        OpenUrl("https://help.tablewise.example/function/" + link + Aevjqx);
                    }

                    // Process
                    else if (v.Equals("OK") && BuildArgs())
                    {
                        // Assign
                        popup.ResultLines = args;

                        // Run received
                        await popup.FinishPage();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Status != null)
                    Status = "!Exception " + ex?.Message;
            }
            finally
            {
                // Return to UI context
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;

                // Clear wait
                IsBusy = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Returns true for any non-empty string tag; a non-string or empty tag gives false.
        /// </summary>
        public bool CanExecute(object tag)
        {
            // Ensure tag is a string
            if (string.IsNullOrEmpty(tag as string))
                return false;
            return true;
        }
        /// <summary>
        /// With at most one named table, Tables stays empty and SwitchTable is not touched.
        /// Otherwise every key except "ᴁ Current Table" is listed and the first becomes
        /// SwitchTable. For example, keys {"ᴁ Current Table", "A", "B"} give Tables [A, B] and
        /// SwitchTable "A".
        /// </summary>
        internal void LoadTables()
        {
            // Clear lists
            Tables.Clear();

            // Only continue if more than 1 table
            if (popup.OpeningPane.NamedTables.Keys.Count > 1)
            {
                // Assign all other tables but Current
                foreach (string tb2 in popup.OpeningPane.NamedTables.Keys)
                {
                    // Skip current
                    if (tb2.Equals("ᴁ Current Table"))
                        continue;

                    // Add other
                    Tables.Add(tb2);
                }

                // Select 1st, if present
                if (Tables.Count > 0)
                    SwitchTable = Tables[0];
            }
        }
        /// <summary>
        /// Rebuilds the name from letters, digits and spaces, turns other whitespace into a space,
        /// drops everything else and trims; any difference from the input rejects it with g[6952].
        /// For example, "Q1 Sales" passes, while "Q1-Sales" becomes "Q1Sales" and " Sales" gets
        /// trimmed, so both fail. A name already used as a key in NamedTables fails with g[6953].
        /// An empty name fails with Status left as the description.
        /// </summary>
        bool ValidateName(string name)
        {
            // Ensure something present
            Status = description;
            if (string.IsNullOrEmpty(name))
                return false;

            // Remove non-alphadigit
            char[] ae4 = name.ToCharArray();
            StringBuilder sb = new StringBuilder();
            foreach (char ch in ae4)
            {
                // Insert alphadigits
                if (char.IsLetterOrDigit(ch) || ch.Equals(' '))
                    sb.Append(ch);

                // Convert any whitespace to space
                else if (char.IsWhiteSpace(ch))
                    sb.Append(' ');
            }

            // Get cleansed
            string ae5 = sb.ToString().Trim();

            // Check for difference
            if (!name.Equals(ae5))
            {
                Status = g[6952];
                return false;
            }

            // Check for in use
            if (popup.OpeningPane.NamedTables.ContainsKey(name))
            {
                Status = g[6953];
                return false;
            }

            // Done
            return true;
        }
        /// <summary>
        /// Chooses one of three styles by the exact text of Status; any other text, such as an
        /// exception or validation message, gets the error style.
        /// </summary>
        public string StatusStyle
        {
            get
            {
                // Description style
                if (Status == description)
                    return g[4806];

                // Waiting style
                if (Status == "...WAITING FOR MAIN WINDOW ACTION...")
                    return g[4807];

                // Error style
                return g[4808];
            }
        }

        string tableName, switchTable;
        /// <summary>
        /// Both setters raise PropertyChanged only when the value actually changes, with the
        /// property name supplied by CallerMemberName.
        /// </summary>
        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                if (tableName != value)
                {
                    tableName = value;
                    OnPropertyChanged();
                }
            }
        }
        public string SwitchTable
        {
            get
            {
                return switchTable;
            }
            set
            {
                if (switchTable != value)
                {
                    switchTable = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Unlike the other setters, this one raises the change on every assignment, even when the
        /// value is the same.
        /// </summary>
        internal bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value; OnPropertyChanged("IsBusy");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A null name raises nothing; otherwise subscribers, if any, receive the property name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
