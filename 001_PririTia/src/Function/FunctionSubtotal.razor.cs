/*
 * Blazor popup page that edits the settings of a subtotal step: which key columns to group on,
 * which aggregation to apply and whether case and spaces are ignored. On creation it finds its
 * PopupWindow in raldaDex.OpenPopups and takes the popup's step lines. After the first render,
 * LoadAsync fills KeyColumns from the opening pane's current table and ParseTag restores the saved
 * settings from those lines. On OK, BuildTag turns the current settings back into tag lines, and
 * ButtonClick hands them to popup.ResultLines before closing the page. KeyColumns, SelectedKeys
 * and tagLines are the state shared across these steps.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using System.Text.Json;


namespace PririTia.Function
{
    [Route("/function/functionsubtotal")]
    public partial class FunctionSubtotal:ComponentBase
    {
        private static string description = "Aggregate numeric columns for unique combinations of selected key column values";

        [Inject] NavigationManager nm { get; set; }
        private string pageKey;
        private PopupWindow popup;
        private bool isBusy = true;
        internal bool IsBusy 
        {
            get => isBusy; 
            set 
            { 
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        private List<string> tagLines = new List<string>();
        public string Status { get; set; } = description;

        //combo box lists
        public ObservableCollection<string> Aggregations { get; set; } = 
            new ObservableCollection<string>() { raldaDex.g[437],raldaDex.g[440],raldaDex.g[435],raldaDex.g[438],
                raldaDex.g[444],raldaDex.g[445],raldaDex.g[450],raldaDex.g[449],raldaDex.g[451],raldaDex.g[452],raldaDex.g[453],
                raldaDex.g[447],raldaDex.g[448] };
        public ObservableCollection<string> KeyColumns { get; set; } = new ObservableCollection<string>();
       
        private string aggregation = raldaDex.g[444];
        private bool useByName = true;
        private bool ignoreCase;
        private bool ignoreSpaces;
        private string[] selectedKeys;

        public event PropertyChangedEventHandler PropertyChanged;
        private string? Notes { get; set; }

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            // A null name raises no event.
            if (name != null) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Picks one of three style values: one for the default description, one for the waiting
        /// message, and one for anything else, such as exception text or the missing-key message.
        /// </summary>
        public string StatusStyle
        {
            get
            {
                if (Status == description) return raldaDex.g[4806]; 
                if (Status == "...WAITING FOR MAIN WINDOW ACTION...") return raldaDex.g[4807]; 
                return raldaDex.g[4808]; 
            }
        }
        public string? Aggregation { get => aggregation; set { if (aggregation != value) { aggregation = value; OnPropertyChanged(nameof(Aggregation)); } } }
        public bool IgnoreCase { get => ignoreCase; set { if (ignoreCase != value) { ignoreCase = value; OnPropertyChanged(nameof(IgnoreCase)); } } }
        public bool IgnoreSpaces { get => ignoreSpaces; set { if (ignoreSpaces != value) { ignoreSpaces = value; OnPropertyChanged(nameof(IgnoreSpaces)); } } }
        /// <summary>
        /// Switching mode reloads KeyColumns in the other label format, which also clears the
        /// current selection.
        /// </summary>
        public bool UseByName { get => useByName; set { if (useByName != value) { useByName = value; OnPropertyChanged(nameof(UseByName)); LoadColumns(); } } }
        /// <summary>
        /// Unlike the other setters, this one raises the event even when the value is unchanged.
        /// </summary>
        public string[] SelectedKeys { get => selectedKeys; set { selectedKeys = value; OnPropertyChanged(nameof(SelectedKeys)); } }

        protected override void OnInitialized()
        {
            // The resulting key is looked up in raldaDex.OpenPopups, so the popup and its step
            // lines are only found when the URI maps to a registered key.
            pageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                // tagLines refers to the popup's own StepLines list, not to a copy.
                tagLines = popup.StepLines;
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender) return;

            try
            {
                await LoadAsync();
            }
            catch (Exception e0)
            {
                // A requested cancellation reports a fixed message instead of the exception text.
                // In either case the page is then finished.
                if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested) raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                
                else raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[6304] + raldaDex.MessageSeparator + e0?.Message);

                await popup.FinishPage();
            }
        }

        async Task LoadAsync()
        {
            IsBusy = true;
            try
            {
                try
                {
                    // Columns must be loaded before parsing, because ParseTag matches saved keys
                    // against KeyColumns.
                    LoadColumns();
                    if (tagLines != null && tagLines.Count > 0) ParseTag();

                }
                catch (Exception e5) { if (Status != null) Status = "!Exception " + e5?.Message; }
            }
            finally
            {
                // The busy flag is cleared only after this await, so buttons other than Cancel
                // stay inert until then.
                if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        void ParseTag()
        {
            // If this changes the flag, the setter runs LoadColumns and resets KeyColumns to name
            // labels before any saved key is matched.
            UseByName = true;

            var l1 = new List<string>();

            foreach (var v2 in tagLines)
            {
                if (string.IsNullOrEmpty(v2)) continue;

                // Each value is the text after the first '='. A line without '=' gives IndexOf of
                // -1, so the whole line is taken.
                if (v2.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase)) Notes = v2.Substring(v2.IndexOf('=') + 1);
                else if (v2.StartsWith(raldaDex.g[6377], StringComparison.OrdinalIgnoreCase))//useByName
                    UseByName = false;
                else if (v2.StartsWith(raldaDex.g[6314], StringComparison.OrdinalIgnoreCase))//key columns by names
                {
                    string name = v2.Substring(v2.IndexOf('=') + 1);
                    bool found = false;
                    foreach (string cn in KeyColumns)
                    {
                        if (cn.Equals(name))
                        {
                            found = true;
                            l1.Add(name);
                            break;
                        }
                    }
                    // A saved name missing from the current table is still added and selected, so
                    // the setting survives when the table changes.
                    if (!found)
                    {
                        KeyColumns.Add(name);
                        l1.Add(name);
                    }
                }
                else if (v2.StartsWith(raldaDex.g[6313], StringComparison.OrdinalIgnoreCase))//key columns by indices
                {
                    string name = v2.Substring(v2.IndexOf('=') + 1);
                    bool found = false;
                    foreach (string s in KeyColumns)
                    {
                        // Index labels look like "C (Qty)", so a saved token "C" matches the entry
                        // that starts with "C ".
                        if (s.StartsWith(name + " "))
                        {
                            found = true;
                            l1.Add(s);
                            break;
                        }
                    }
                    if (!found)
                    {
                        // An unmatched index is shown with "~" in place of a column name.
                        string s = name + " (~)";
                        KeyColumns.Add(s);
                        l1.Add(s);
                    }
                }
                else if (v2.StartsWith(raldaDex.g[4887], StringComparison.OrdinalIgnoreCase))
                {
                    string v = v2.Substring(v2.IndexOf('=') + 1);
                    Aggregation = v;
                }
                else if (v2.StartsWith(raldaDex.g[6523], StringComparison.OrdinalIgnoreCase))
                    IgnoreCase = true;
                else if (v2.StartsWith(raldaDex.g[6524], StringComparison.OrdinalIgnoreCase))
                    IgnoreSpaces = true;
            }
            // Selection is set once, after all lines are read, so a later mode switch in the loop
            // cannot wipe it.
            SelectedKeys = l1.ToArray();
            // This drops the reference to the popup's StepLines, so the next BuildTag does not
            // write into that list.
            tagLines = new List<string>();
        }

        //Creates Tag Array to build new tag from  setting sliders, textboxes etc.
        void BuildTag()
        {
            // With no key column the status shows a message and tagLines keeps its prior value,
            // and OK leaves the popup open.
            if (SelectedKeys == null || SelectedKeys.Length == 0)
            {
                Status = raldaDex.g[6937];
                return;
            }
            Status = description;
            var l1 = new List<string>();

            // With notes, both a header line that includes them and a separate notes line are
            // written. ParseTag reads Notes back from the second one.
            if (!string.IsNullOrEmpty(Notes))
            {
                l1.Add("FUNCTION " + raldaDex.g[6938] + Notes);
                l1.Add(raldaDex.g[4872] + Notes);
            }
            else l1.Add("FUNCTION " + raldaDex.g[563]);

            if (!UseByName)
                l1.Add(raldaDex.g[6377]);


            foreach (string s in SelectedKeys)
            {
                // In index mode only the text before the first space is stored; for example, "C
                // (Qty)" becomes "C".
                if (!UseByName)
                    l1.Add(raldaDex.g[6313] + s.Split(' ')[0]);//takes in first token as the index.
                else
                    l1.Add(raldaDex.g[6314] + s);
            }

            l1.Add(raldaDex.g[4887] + Aggregation);

            if (IgnoreCase) l1.Add(raldaDex.g[6523]);
            if (IgnoreSpaces) l1.Add(raldaDex.g[6524]);
            l1.Add(raldaDex.g[6939]);
            // tagLines is replaced, not changed in place, and becomes popup.ResultLines on OK.
            tagLines = l1;
        }

        async Task ButtonClick(object? tag)
        {
            // Cancel is handled even while busy; every other button is ignored until IsBusy
            // clears.
            if (tag.Equals("Cancel"))//Cancel
            {
                await popup.FinishPage();
            }
            else if (!IsBusy)
            {
                Status = description;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                // The short delay gives the busy state a chance to render before the work starts.
                await Task.Delay(50);
                try
                {
                    try
                    {
                        using var scope = new CancelScope(popup.AebQxk);

                        string? todo = tag as string;
                        if (todo.Equals("Help"))//Help
                        {
                            string helpButton= raldaDex.g[6940];
                            raldaDex.OpenUrl("https://help.docs.example/function/"+helpButton+raldaDex.Aevjqx);
                        }
                        else if (todo.Equals("OK"))//OK
                        {
                            BuildTag();
                            // BuildTag has already set the missing-key status. Returning here
                            // still runs the finally block, so IsBusy is reset and the popup stays
                            // open.
                            if (SelectedKeys == null || SelectedKeys.Length == 0) return;
                            popup.ResultLines=tagLines;
                            await popup.FinishPage();
                        }
                    }
                    catch (Exception e1) { if (Status != null) Status = "!Exception " + e1?.Message; }
                }
                finally
                {
                    if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        public bool HasTag(object? tag)
        {
            // Only non-empty strings count. Other object types and null give false.
            if (string.IsNullOrEmpty(tag as string)) return false;
            return true;
        }


        void LoadColumns()
        {
            KeyColumns.Clear();
            SelectedKeys = null;
            // Column names are keyed by integer index. SortedDictionary enumerates the keys in
            // ascending order, so the list follows column order.
            SortedDictionary<int, string> indices = popup.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
            foreach (int i in indices.Keys)
            {
                indices.TryGetValue(i, out string? name);
                // Empty or null names are shown as "~", so every label has text.
                if (string.IsNullOrEmpty(name)) name = "~";
                string name2 = raldaDex.IndexToLetters(i) + " (" + name + ")";
                // Name mode lists the raw names, so two columns with the same name give two
                // identical entries.
                if (UseByName) KeyColumns.Add(name);
                else KeyColumns.Add(name2);

            }
        }
    }
}
