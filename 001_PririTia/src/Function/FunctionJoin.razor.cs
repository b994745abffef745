/*
 * Blazor dialog page that lets the user pick columns of the workbook's current table, a delimiter
 * and a new column name, then turns those choices into text lines handed back to its popup window.
 * On first render it rebuilds the column choices from the table and restores settings from the
 * window's saved lines. The OK button validates the form, writes fresh lines into the window's
 * outputs and navigates back. The chosen columns live both in JoinColumns and in the list box
 * component, and reads of the selection prefer the list box's own data once it exists. IsBusy and
 * the window's busy scope guard the button and list handlers against re-entry.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace PririTia.Function
{
    [Route("/function/functionjoin")]
    public partial class FunctionJoin : ComponentBase
    {
        /// <summary>
        /// Used in OnInitialized to derive the window id from the current address.
        /// </summary>
        [Inject] NavigationManager nm { get; set; }

        /// <summary>
        /// Default helper text; HelperInfoStyle compares against it by value, so resetting
        /// HelperInfo to it restores the default style.
        /// </summary>
        private static string description = "Join multiple columns into a single (new) column";

        /// <summary>
        /// Starts true so the button and list handlers refuse work until Initialize finishes its
        /// first load.
        /// </summary>
        private bool isBusy = true;

        /// <summary>
        /// Key into aeCore.Windows for the window that opened this page.
        /// </summary>
        private string id;

        /// <summary>
        /// Owning popup window: supplies the saved input lines, the workbook context and busy
        /// state, and receives outputs; it keeps its default when no window is registered under id.
        /// </summary>
        private PopupWindow pwWindow;

        /// <summary>
        /// The drop-down offers AvailableColumns; selectedItem holds its last pick until the
        /// drop-down closes, when OnColumnDropDownClosed consumes and clears it.
        /// </summary>
        private SfDropDownList<string, Item> ddColumns;
        private Item selectedItem;
        /// <summary>
        /// List box of chosen columns whose data list becomes the working copy of the selection
        /// once rendered; ListClick treats its selected values as item keys.
        /// </summary>
        private SfListBox<string[], Item> lbColumns;

        /// <summary>
        /// Decides whether column items show plain names or letters with bracketed names; changing
        /// it through ByName relabels both lists.
        /// </summary>
        private bool byName = true;
        private bool removeOriginal;
        private bool ignoreMissing;
        /// <summary>
        /// Starts as the first entry of Delimiters.
        /// </summary>
        private string delimiter = aeCore.g[751];
        private string otherDelimiter;
        private string newColumnName;

        /// <summary>
        /// Holds the window's saved lines until LoadInputs consumes and empties them; Generate then
        /// refills it with the lines passed out as outputs.
        /// </summary>
        private List<string> inputs = [];
        private List<string> helperInfo = [];

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        internal bool IsBusy { get => isBusy; set { isBusy = value; OnPropertyChanged(nameof(IsBusy)); } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills the name when a setter calls this without an argument; a null
        /// name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Set only from a saved line in LoadInputs, so existing notes survive a round trip through
        /// the dialog.
        /// </summary>
        private string Notes { get; set; }

        public string HelperInfo { get; set; } = description;

        /// <summary>
        /// Three styles: one for the default text, one for the waiting message, and one for
        /// anything else, such as validation messages and "!Exception" texts.
        /// </summary>
        public string HelperInfoStyle
        {
            get
            {
                if (HelperInfo == description)
                    return aeCore.g[4806];

                if (HelperInfo == "...WAITING FOR MAIN WINDOW ACTION...")
                    return aeCore.g[4807];

                return aeCore.g[4808];
            }
        }

        public ObservableCollection<Item> AvailableColumns { get; set; } = new ObservableCollection<Item>();

        public ObservableCollection<Item> JoinColumns { get; set; } = new ObservableCollection<Item>();

        /// <summary>
        /// Eight choices; aeCore.g[747] is the one that pairs with a custom delimiter typed into
        /// OtherDelimiter.
        /// </summary>
        public ObservableCollection<string> Delimiters { get; set; } = new ObservableCollection<string>() { aeCore.g[751], aeCore.g[750], aeCore.g[752], aeCore.g[753], aeCore.g[755], aeCore.g[756], aeCore.g[749], aeCore.g[747] };

        /// <summary>
        /// Keys of the highlighted list box entries; RefreshColumns resets it to null.
        /// </summary>
        public string[] SelectedJoinColumns { get; set; }

        /// <summary>
        /// Only a real change rebuilds the columns; assigning the current value does nothing.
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
                    RefreshColumns();
                }
            }
        }

        public bool RemoveOriginal
        {
            get => removeOriginal;
            set
            {
                if (removeOriginal != value)
                {
                    removeOriginal = value;
                    OnPropertyChanged(nameof(RemoveOriginal));
                }
            }
        }

        /// <summary>
        /// Choosing any entry except aeCore.g[747] clears OtherDelimiter; the two setters call each
        /// other, but each checks for a change first, so the pair settles after one round.
        /// </summary>
        public string Delimiter
        {
            get => delimiter;
            set
            {
                if (delimiter != value)
                {
                    delimiter = value;
                    OnPropertyChanged(nameof(Delimiter));
                    if (value != aeCore.g[747])
                        OtherDelimiter = null;
                }
            }
        }

        /// <summary>
        /// Typing a non-empty value switches Delimiter to aeCore.g[747]; clearing it leaves
        /// Delimiter as it is.
        /// </summary>
        public string OtherDelimiter
        {
            get => otherDelimiter;
            set
            {
                if (otherDelimiter != value)
                {
                    otherDelimiter = value;
                    OnPropertyChanged(nameof(OtherDelimiter));
                    if (!string.IsNullOrEmpty(value))
                        Delimiter = aeCore.g[747];
                }
            }
        }

        public bool IgnoreMissing
        {
            get => ignoreMissing;
            set
            {
                if (ignoreMissing != value)
                {
                    ignoreMissing = value;
                    OnPropertyChanged(nameof(IgnoreMissing));
                }
            }
        }

        public string NewColumnName
        {
            get => newColumnName;
            set
            {
                if (newColumnName != value)
                {
                    newColumnName = value;
                    OnPropertyChanged(nameof(NewColumnName));
                }
            }
        }

        /// <summary>
        /// The window id is the address with BaseUri replaced by aeCore.g[59]; when that id is
        /// registered, the window and its saved lines are taken over.
        /// </summary>
        protected override void OnInitialized()
        {
            id = nm.Uri.Replace(nm.BaseUri, aeCore.g[59]);
            if (aeCore.Windows.ContainsKey(id))
            {
                pwWindow = aeCore.Windows[id];
                inputs = pwWindow.inputs;
            }
        }

        /// <summary>
        /// Loading waits for the first render because component references such as lbColumns and
        /// ddColumns are only assigned by then; later renders skip it.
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
                // A requested user cancellation is reported with aeCore.g[48], any other failure
                // with the exception text, and in both cases the dialog goes back.
                if (aeCore.userCT.cts != null && aeCore.userCT.cts.IsCancellationRequested)
                    aeCore.userCT.ThrowCancel(aeCore.g[48]);
                else
                    aeCore.userCT.ThrowCancel($"!Exception {aeCore.g[6304]}{aeCore.newline}{e?.Message}");

                await pwWindow.Back();
            }
        }

        private async Task Initialize()
        {
            IsBusy = true;

            try
            {
                if (!aeCore.InUiContext)
                    await aeCore.uiContext;

                // Columns are built before LoadInputs so saved column lines can be matched against
                // AvailableColumns.
                RefreshColumns();

                if (inputs != null && inputs.Count > 0)
                    await LoadInputs();
            }
            catch (Exception e)
            {
                // Failures appear as helper text, which HelperInfoStyle shows in its third style,
                // and the dialog stays open.
                if (HelperInfo != null)
                    HelperInfo = "!Exception " + e?.Message;
            }
            finally
            {
                if (!aeCore.InUiContext)
                    await aeCore.uiContext;

                // Clearing IsBusy in finally releases the handlers even after a failure.
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Restores settings from saved lines: each line is matched by case-insensitive prefix in
        /// any order, and its value is the text after the first '=', or the whole line when there
        /// is no '='.
        /// </summary>
        private async Task LoadInputs()
        {
            // ByName depends on whether the exact line aeCore.g[6377] is present, and it is set
            // first because a change rebuilds AvailableColumns with the labels the column matching
            // below relies on.
            if (inputs.Contains(aeCore.g[6377]))
                ByName = false;
            else
                ByName = true;

            foreach (string line in inputs)
            {
                if (string.IsNullOrEmpty(line))
                    continue;

                if (line.StartsWith(aeCore.g[4872], StringComparison.OrdinalIgnoreCase))
                    Notes = line.Substring(line.IndexOf('=') + 1);
                else if (line.StartsWith(aeCore.g[6691], StringComparison.OrdinalIgnoreCase))
                    RemoveOriginal = true;
                else if (line.StartsWith(aeCore.g[6692], StringComparison.OrdinalIgnoreCase))
                    IgnoreMissing = true;
                else if (line.StartsWith(aeCore.g[6443], StringComparison.OrdinalIgnoreCase))
                {
                    string value = line.Substring(line.IndexOf('=') + 1);
                    NewColumnName = value;
                }
                else if (line.StartsWith(aeCore.g[6693], StringComparison.OrdinalIgnoreCase))
                {
                    string value = line.Substring(line.IndexOf('=') + 1);
                    Delimiter = value;
                }
                else if (line.StartsWith(aeCore.g[6694], StringComparison.OrdinalIgnoreCase))
                {
                    string value = line.Substring(line.IndexOf('=') + 1);
                    OtherDelimiter = value;
                }
                else if (line.StartsWith(aeCore.g[6695], StringComparison.OrdinalIgnoreCase))
                {
                    // A column value holds letters and name split at the first space, e.g. "C Unit
                    // Price" gives letters "C" and name "Unit Price"; a value without a space is
                    // skipped.
                    string value = line.Substring(line.IndexOf('=') + 1);
                    if (value.Contains(' '))
                    {
                        string letters = value.Substring(0, value.IndexOf(' '));
                        string name = value.Substring(value.IndexOf(' ') + 1);
                        bool found = false;

                        // In name mode the saved name must equal an item's Value; otherwise the
                        // letters must equal the first word of a Value such as "C [Unit Price]".
                        if (ByName)
                        {
                            foreach (Item item in AvailableColumns)
                            {
                                if (item.Value == name)
                                {
                                    found = true;
                                    JoinColumns.Add(item);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            foreach (Item item in AvailableColumns)
                            {
                                if (item.Value.Split(' ')[0] == letters)
                                {
                                    found = true;
                                    JoinColumns.Add(item);
                                    break;
                                }
                            }
                        }

                        // A column missing from the table is still kept, labelled with the saved
                        // name in name mode or as e.g. "C ~" in letter mode.
                        if (!found)
                        {
                            if (ByName)
                                JoinColumns.Add(new Item(letters, name));
                            else
                                JoinColumns.Add(new Item(letters, letters + " ~"));
                        }
                    }
                }
            }

            // Emptying inputs makes the saved lines apply only once.
            inputs = [];

            if (!aeCore.InUiContext)
                await aeCore.uiContext;
        }

        /// <summary>
        /// Validates the form and writes the function lines into inputs, returning false with a
        /// message in HelperInfo when the new column name or the column list is empty. Lines go out
        /// as a header (with notes when present), optional flags, name, delimiter, the custom
        /// delimiter for aeCore.g[747], one line per column and a closing aeCore.g[6699].
        /// </summary>
        private async Task<bool> Generate()
        {
            // Reset so HelperInfo shows only messages from this run.
            HelperInfo = description;

            List<string> lines = [];

            if (string.IsNullOrEmpty(NewColumnName))
            {
                HelperInfo = aeCore.g[6696];
                return false;
            }

            if (!string.IsNullOrEmpty(Notes))
            {
                lines.Add("FUNCTION " + aeCore.g[6697] + Notes);
                lines.Add(aeCore.g[4872] + Notes);
            }
            else
                lines.Add("FUNCTION " + aeCore.g[550]);

            if (!ByName)
                lines.Add(aeCore.g[6377]);

            if (RemoveOriginal)
                lines.Add(aeCore.g[6691]);

            if (IgnoreMissing)
                lines.Add(aeCore.g[6692]);

            lines.Add(aeCore.g[6443] + NewColumnName);
            lines.Add(aeCore.g[6693] + Delimiter);

            // LoadInputs reads this line after the delimiter line, so restoring it leaves
            // Delimiter at aeCore.g[747].
            if (Delimiter.Equals(aeCore.g[747], StringComparison.OrdinalIgnoreCase))
                lines.Add(aeCore.g[6694] + OtherDelimiter);

            aeTable t = pwWindow.workbookContext.Scripts["ᴁ Current Table"];
            SortedDictionary<int, string> columnNames = t.ColumnNames;

            // Read through GetJoinColumnsAsync so edits made in the list box are included.
            List<Item> columns = await GetJoinColumnsAsync();

            if (columns.Count == 0)
            {
                HelperInfo = aeCore.g[6698];
                return false;
            }

            // Each line uses the letters and the table's current name rather than the item label,
            // so output keeps the "letters name" form in both display modes and LoadInputs can
            // parse it back; an unnamed column is written as "~".
            foreach (Item item in columns)
            {
                int index = aeCore.LettersToIndex(item.Key);
                columnNames.TryGetValue(index, out string name);
                if (string.IsNullOrEmpty(name))
                    name = "~";

                lines.Add(aeCore.g[6695] + aeCore.IndexToLetters(index) + " " + name);
            }

            lines.Add(aeCore.g[6699]);

            inputs = lines;

            return true;
        }

        private async Task ButtonClick(object tag)
        {
            // Cancel is handled before the busy check so the dialog can be left even while busy.
            if (tag.Equals("Cancel"))
            {
                await pwWindow.Back();
                return;
            }

            if (IsBusy)
                return;

            HelperInfo = description;

            IsBusy = true;

            // Rendering and a short delay let the busy state show before the work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            if (!aeCore.InUiContext)
                await aeCore.uiContext;

            try
            {
                // Marks the window busy until the using block ends, including on exceptions.
                using (new BusyScope(pwWindow.busyState))
                {
                    string button = tag as string;

                    if (button.Equals("Help"))
                    {
                        string page = aeCore.g[6700];
                        aeCore.OpenUrl("https://help.product.example/function/" + page + aeCore.helpExtension);
                    }
                    else if (button.Equals("OK"))
                    {
                        // Outputs are set and the dialog closed only when Generate succeeds;
                        // otherwise its message stays visible.
                        if (await Generate())
                        {
                            pwWindow.outputs = inputs;
                            await pwWindow.Back();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (HelperInfo != null)
                    HelperInfo = "!Exception " + e?.Message;
            }
            finally
            {
                if (!aeCore.InUiContext)
                    await aeCore.uiContext;

                IsBusy = false;
                StateHasChanged();
            }
        }

        public bool CanClick(object tag)
        {
            // Returns true for every tag.
            return true;
        }

        /// <summary>
        /// Rebuilds AvailableColumns from the current table's column names in index order and
        /// relabels the chosen columns for the active mode. Each item keeps the column letters as
        /// Key; Value is the name, or "letters [name]" when ByName is false, and a missing name
        /// shows as "~".
        /// </summary>
        private void RefreshColumns()
        {
            aeTable t = pwWindow.workbookContext.Scripts["ᴁ Current Table"];

            AvailableColumns.Clear();

            SortedDictionary<int, string> columnNames = t.ColumnNames;
            List<Item> current;

            foreach (int index in columnNames.Keys)
            {
                columnNames.TryGetValue(index, out string name);
                if (string.IsNullOrEmpty(name))
                    name = "~";

                string text = aeCore.IndexToLetters(index) + " [" + name + "]";

                if (ByName)
                    AvailableColumns.Add(new Item(aeCore.IndexToLetters(index), name));
                else
                    AvailableColumns.Add(new Item(aeCore.IndexToLetters(index), text));
            }

            // The chosen columns come from the list box when it exists, since it may hold changes
            // not yet in JoinColumns; null data counts as no columns.
            current = JoinColumns.ToList();
            if (lbColumns != null)
            {
                IEnumerable<Item> data = lbColumns.GetDataList();
                if (data == null)
                    current = [];
                else
                    current = data.ToList();
            }

            // The same item objects are relabelled in place and re-added in their old order, and
            // the highlight is dropped.
            JoinColumns.Clear();
            SelectedJoinColumns = null;

            foreach (Item item in current)
            {
                int index = aeCore.LettersToIndex(item.Key);
                columnNames.TryGetValue(index, out string name);
                if (string.IsNullOrEmpty(name))
                    name = "~";

                string text = aeCore.IndexToLetters(index) + " [" + name + "]";

                if (ByName)
                    item.Value = name;
                else
                    item.Value = text;

                JoinColumns.Add(item);
            }
        }

        /// <summary>
        /// Only the tag aeCore.g[6701] acts: it removes the highlighted keys from the list box and
        /// copies the list box data back into JoinColumns.
        /// </summary>
        private async Task ListClick(object tag)
        {
            if (IsBusy)
                return;

            HelperInfo = description;

            IsBusy = true;

            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            if (!aeCore.InUiContext)
                await aeCore.uiContext;

            try
            {
                using (new BusyScope(pwWindow.busyState))
                {
                    if (tag.Equals(aeCore.g[6701]))
                    {
                        // These early returns still pass through finally, so IsBusy is cleared.
                        if (SelectedJoinColumns == null)
                            return;

                        List<string> selected = SelectedJoinColumns.ToList();
                        if (selected.Count == 0)
                            return;

                        IEnumerable<Item> data = lbColumns.GetDataList();
                        List<Item> items = [];
                        if (data != null)
                            items = data.ToList();

                        List<Item> remove = [];
                        foreach (Item item in items)
                        {
                            if (selected.Contains(item.Key))
                                remove.Add(item);
                        }

                        if (remove.Count > 0)
                        {
                            await lbColumns.RemoveItemAsync(remove);

                            List<Item> columns = await GetJoinColumnsAsync();
                            if (columns != null)
                            {
                                JoinColumns.Clear();
                                foreach (Item item in columns)
                                    JoinColumns.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (HelperInfo != null)
                    HelperInfo = "!Exception " + e?.Message;
            }
            finally
            {
                if (!aeCore.InUiContext)
                    await aeCore.uiContext;

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Only remembers the pick; adding happens when the drop-down closes.
        /// </summary>
        private void OnColumnSelect(SelectEventArgs<Item> args)
        {
            if (args == null)
                return;

            selectedItem = args.ItemData;
        }

        /// <summary>
        /// Adds the item picked in the drop-down to the list box unless an item with the same Key
        /// is already there, mirrors the list box into JoinColumns and clears the drop-down for the
        /// next pick.
        /// </summary>
        private async Task OnColumnDropDownClosed(ClosedEventArgs args)
        {
            IsBusy = true;

            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            if (!aeCore.InUiContext)
                await aeCore.uiContext;

            try
            {
                Item item = selectedItem;
                // Taking and clearing selectedItem first means a close without a new pick adds
                // nothing.
                selectedItem = null;
                if (item != null)
                {
                    using (new BusyScope(pwWindow.busyState))
                    {
                        List<Item> current = JoinColumns.ToList();
                        if (lbColumns != null)
                        {
                            IEnumerable<Item> data = lbColumns.GetDataList();
                            if (data == null)
                                current = [];
                            else
                                current = data.ToList();
                        }

                        bool found = false;
                        foreach (Item c in current)
                        {
                            if (c.Key == item.Key)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            await lbColumns.AddItemsAsync(new Item[] { item });

                            List<Item> columns = await GetJoinColumnsAsync();
                            if (columns != null)
                            {
                                JoinColumns.Clear();
                                foreach (Item c in columns)
                                    JoinColumns.Add(c);
                            }
                        }

                        if (ddColumns != null)
                            await ddColumns.ClearAsync();
                    }
                }
            }
            catch (Exception e)
            {
                if (HelperInfo != null)
                    HelperInfo = "!Exception " + e?.Message;
            }
            finally
            {
                if (!aeCore.InUiContext)
                    await aeCore.uiContext;

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns a fresh list of the chosen columns, from the list box when rendered and
        /// otherwise from JoinColumns; the result is never null, and absent list box data gives an
        /// empty list.
        /// </summary>
        private async Task<List<Item>> GetJoinColumnsAsync()
        {
            if (!aeCore.InUiContext)
                await aeCore.uiContext;

            List<Item> columns = JoinColumns.ToList();
            if (lbColumns != null)
            {
                IEnumerable<Item> data = lbColumns.GetDataList();
                if (data == null)
                    columns = [];
                else
                    columns = data.ToList();
            }

            return columns;
        }
    }
}
