using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Members of the pane that its pieces call and that nothing declares. Most are the pane's own
    /// view state and list upkeep, written from the twin pane Aek6wZv (Aek6wZv.13.cs) with this
    /// pane's names; where the body stands in another piece under another name, the called name
    /// forwards to it.
    /// </summary>
    public partial class WorkbookPane
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #region view state

        private string statusText;
        private string statusBackground = "Gainsboro";
        private bool aeJy;
        private bool anySelected;
        private string selectedName;

        /// <summary>The pane's status text: the outcome of the last step (null or empty: none).</summary>
        internal string StatusText
        {
            get => statusText;
            set { statusText = value; OnPropertyChanged(); }
        }

        /// <summary>The colour the status is shown on (set by ShowStatus).</summary>
        internal string AeStatusBackground
        {
            get => statusBackground;
            private set { statusBackground = value; OnPropertyChanged(); }
        }

        /// <summary>True while the shown query has function lines (Ae6jXW).</summary>
        internal bool AeJy
        {
            get => aeJy;
            set { aeJy = value; OnPropertyChanged(); }
        }

        /// <summary>True while any step of the list is selected (AeZ).</summary>
        internal bool AeAnySelected
        {
            get => anySelected;
            private set { anySelected = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The macro or query chosen in the pane's table list (Ae0qK5v), null when none; the
        /// toolbar's actions work on it (twin: Aek6wZv.AeGQ).
        /// </summary>
        internal string SelectedName
        {
            get => selectedName;
            set { selectedName = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Text the Google connectors add, as one more query parameter (g[3931]), to their account
        /// list requests (alleLix Connector.Fetch.cs, belveVia Connector.Loading.cs); nothing in the source
        /// sets it, so the parameter is left out.
        /// </summary>
        internal string Aej2vqX { get; set; }

        #endregion

        #region step list

        /// <summary>
        /// Shows a status: an error ("!") or a message (g[107]) is also reported to the add-in,
        /// and the colour follows the kind of text.
        /// </summary>
        internal void ShowStatus(string value)
        {
            StatusText = value;
            if (string.IsNullOrEmpty(value))
            {
                AeStatusBackground = "Gainsboro";
            }
            else if (value.StartsWith('!'))
            {
                AeStatusBackground = "OrangeRed";
                Ae5vj1jK?.AeJ3y3jJ(value);
            }
            else if (value.StartsWith(raldaDex.g[107]))
            {
                AeStatusBackground = "LightBlue";
                Ae5vj1jK?.AeJ3y3jJ(value);
            }
            else if (value.Equals(AevvZq))
            {
                AeStatusBackground = "Gold";
            }
            else
            {
                AeStatusBackground = "Gainsboro";
            }
        }

        /// <summary>
        /// Rebuilds the step list from the command history: one entry per step, named by its
        /// first line without the "FUNCTION " prefix, none selected.
        /// </summary>
        internal void Aey7x()
        {
            try
            {
                StepItems.Clear();
                for (int i = 0; i < CommandHistory.Count; i++)
                {
                    string name = CommandHistory[i].Count > 0 ? CommandHistory[i][0] ?? string.Empty : string.Empty;
                    if (name.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                    {
                        name = name.Substring("FUNCTION ".Length);
                    }
                    StepItems.Add(new StepListItem(name, false, null));
                }
            }
            catch
            {
            }
        }

        /// <summary>Aey7x on the add-in's context.</summary>
        internal async Task AehrPh()
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            Aey7x();
        }

        /// <summary>
        /// Fills the table list: the formula entry first, then every stored macro, and selects the
        /// given table when it is one of them.
        /// </summary>
        internal void Ae0qK5v(string selected)
        {
            Ae6q7g4y.Clear();
            Ae6q7g4y.Add(Ae6x1zYy);
            List<string> names = Ae7jb3gq.Aeqqyw();
            foreach (string name in names)
            {
                Ae6q7g4y.Add(name);
            }
            SelectedName = names.Contains(selected) ? selected : null;
        }

        /// <summary>Ae0qK5v on the add-in's context (directly when already on it).</summary>
        internal void AewJZ(string tableName)
        {
            if (raldaDex.Ae8xbQZ)
            {
                Ae0qK5v(tableName);
                return;
            }
            _ = Task.Run(async () =>
            {
                await raldaDex.Ae6k6q7zK;
                Ae0qK5v(tableName);
            });
        }

        /// <summary>Clears every selection of the step list, then recolours it.</summary>
        internal void AeQ3z()
        {
            try
            {
                foreach (StepListItem step in StepItems)
                {
                    if (step.IsSelected)
                    {
                        step.IsSelected = false;
                    }
                }
            }
            catch
            {
            }
            AeZ();
        }

        /// <summary>
        /// Notes whether any step of the list is selected (AeAnySelected). The twins also colour the
        /// steps here with colour names from their string tables (g[111], g[153]..g[157]); in this
        /// version's table those entries are the stop tag and command prefixes, and where its
        /// colour names stand is not known, so no colour is set.
        /// </summary>
        internal void AeZ()
        {
            try
            {
                bool selected = false;
                foreach (StepListItem step in StepItems)
                {
                    selected |= step.IsSelected;
                }
                AeAnySelected = selected;
            }
            catch
            {
            }
        }

        /// <summary>Index of the first selected step, -1 when none.</summary>
        internal int Aeb()
        {
            for (int i = 0; i < StepItems.Count; i++)
            {
                if (StepItems[i].IsSelected)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Indexes of every selected step, in list order (written from the twin Aek6wZv.Aeqq).</summary>
        private List<int> Ae0qQ()
        {
            List<int> selected = new List<int>();
            for (int i = 0; i < StepItems.Count; i++)
            {
                if (StepItems[i].IsSelected)
                {
                    selected.Add(i);
                }
            }
            return selected;
        }

        /// <summary>
        /// The first selected step after the run position HistoryInsertIndex, -1 when none (written from the
        /// twin AeKwJb.Ae2y).
        /// </summary>
        internal int Ae2y()
        {
            int result = -1;
            try
            {
                for (int i = HistoryInsertIndex + 1; i < StepItems.Count; i++)
                {
                    if (StepItems[i].IsSelected)
                    {
                        result = i;
                        break;
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>Unselects the steps before the run position HistoryInsertIndex (written from the twin Aek6wZv.Aej).</summary>
        private void Aej()
        {
            try
            {
                for (int i = 0; i < StepItems.Count; i++)
                {
                    if (StepItems[i].IsSelected && i < HistoryInsertIndex)
                    {
                        StepItems[i].IsSelected = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the lines of one step of the loaded macro and stores the macro; an index past
        /// the end replaces the last step. Null (written from the twin Aek6wZv.ReplaceRequestAsync).
        /// </summary>
        private async Task<string> AeKk0q(int index, List<string> lines, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            List<List<string>> steps = new List<List<string>>();
            if (CommandHistory.Count > 0)
            {
                if (index >= CommandHistory.Count)
                {
                    index = CommandHistory.Count - 1;
                }
                for (int i = 0; i < CommandHistory.Count; i++)
                {
                    steps.Add(i == index ? lines : raldaDex.Clone(CommandHistory[i]));
                }
            }
            await Ae7jb3gq.AeQ5jK8g(CurrentMacroName, steps, cts);
            await Ae7jb3gq.ReloadMacrosAsync(cts);
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            Ae8qx5jJ(CurrentMacroName);
            return null;
        }

        /// <summary>Moves the selected steps one place up (MoveItemsUp, the mirror of AeB5w); the indexes to reselect.</summary>
        private Task<List<int>> Ae7k4j(List<int> selected, CancellationTokenSource cts) => MoveItemsUp(selected, cts);

        /// <summary>Copies the selected steps to the clipboard as text (ExportRows); null, or the message why not.</summary>
        private Task<string> AeqQb(List<int> selected, CancellationTokenSource cts) => ExportRows(selected, cts);

        /// <summary>
        /// Pastes the steps copied to the clipboard after the selection (PasteRowsAsync; the twin
        /// AeKy5gY pastes through Ae1xV, whose body PasteRowsAsync is).
        /// </summary>
        private Task<string> AeX9v(List<int> selected, CancellationTokenSource cts) => PasteRowsAsync(selected, cts);

        /// <summary>
        /// Pastes the steps copied to the clipboard after the selection. The twin AeKy5gY pastes
        /// here a second clipboard format (Ae5b4v); this version writes one format only (ExportRows),
        /// so its paste (PasteRowsAsync) reads it.
        /// </summary>
        private Task<string> Ae5bB(List<int> selected, CancellationTokenSource cts) => PasteRowsAsync(selected, cts);

        /// <summary>The refresh AeG starts: after 500 ms the list is recoloured and AeG may run again.</summary>
        private async Task RyKYqw()
        {
            await Task.Delay(500);
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            AeZ();
            Ae1j9qkw = false;
        }

        /// <summary>
        /// Lists in the pane the stored macros (macros) or queries (otherwise), on the add-in's
        /// context.
        /// </summary>
        internal async Task Aeb7qQ(bool macros = false)
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            Ae6q7g4y.Clear();
            Ae6q7g4y.Add(Ae6x1zYy);
            foreach (string name in macros ? Ae7jb3gq.Aeqqyw() : Ae7jb3gq.AejzV1x())
            {
                Ae6q7g4y.Add(name);
            }
        }

        #endregion

        #region running

        /// <summary>Runs the loaded macro from its resume point to its last step (AeZzb).</summary>
        internal Task<string> Aey1gv(CancellationTokenSource cts) => AeZzb(CommandHistory.Count - 1, cts);

        /// <summary>
        /// A step whose verb is not in the current mode's list: a connector step ("Connector.function",
        /// Ae5hzd6s), which also answers, with its message, for text that names no connector.
        /// </summary>
        private Task<string> AeqzxW(bool isTableMode, string command, CancellationTokenSource cts) => Ae5hzd6s(command, cts);

        /// <summary>Runs a stored macro by name in this (child) pane (LoadAndRunAsync).</summary>
        internal Task<string> AeJzkz(string macroName, CancellationTokenSource cts) => LoadAndRunAsync(macroName, cts);

        /// <summary>
        /// The exec step's target: a file or address opened with the program the system has for
        /// it. Returns null, or "!" and the reason it could not be opened.
        /// </summary>
        private async Task<string> AeJB1kq(string target)
        {
            try
            {
                using System.Diagnostics.Process process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(target) { UseShellExecute = true });
                await Task.Delay(50);
                return null;
            }
            catch (Exception ex)
            {
                return "!" + ex.Message;
            }
        }

        /// <summary>Replays the loaded steps up to the given index (AeZzb).</summary>
        internal Task<string> AeJ1jy(int index, CancellationTokenSource cts) => AeZzb(index, cts);

        /// <summary>
        /// Opens a page in its own window with the lines given and waits for the lines it writes
        /// back (ShowPopupAsync); width and height in the window's scale units.
        /// </summary>
        public Task<List<string>> OpenPageAsync(string url, List<string> lines, double width, double height, CancellationTokenSource cts) => ShowPopupAsync(url, width, height, cts, lines);

        /// <summary>
        /// The table step of the verb g[540] (WorkbookPane.Dispatch.cs), written from its twin
        /// AeKy5gY.Ae6jV5x0x (the same place in that copy's dispatcher, before the append step
        /// Ae9x2jzb, here AppendRowsStepAsync). Its settings g[573]-g[576] there are g[579]-g[582] here (that
        /// copy's entries stand six lower from there on: its mail step's g[574] is g[580] here). A
        /// table name alone, or with a second command, goes on to the workbook model's Aex9kvv or
        /// Aex87xqw (the latter with the keys of the specification "[outer]:[inner])"); neither is
        /// in the source nor has a twin, so the step stops there with an error naming it. Any other
        /// mix gives g[582].
        /// </summary>
        private async Task<string> Ae6jV2v1k(string command, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return raldaDex.g[48];
            }
            string tableName = await AevWk(GetSetting(raldaDex.g[579]), cts);
            string keySpec = GetSetting(raldaDex.g[580]);
            string secondCommand = GetSetting(raldaDex.g[581]);
            if (!string.IsNullOrEmpty(tableName) && (!string.IsNullOrEmpty(secondCommand) || string.IsNullOrEmpty(keySpec)))
            {
                return "!Error " + nameof(Ae6jV2v1k);
            }
            return raldaDex.g[582];
        }

        /// <summary>The DELETE and SUGGEST commands: runs a function on the current address and places its output (Aej4g3g9v).</summary>
        private Task<string> Aebg2z(string functionName, CancellationTokenSource cts) => Aej4g3g9v(functionName, cts);

        #endregion

        #region toolbar actions (AeQ65a)

        // The toolbar handler AeQ65a (WorkbookPane.Enums.cs) awaits these twelve actions; nothing declares
        // them and their tags are hidden strings (g[120]..g[143]). The one copy that declares its
        // toolbar's actions (AeKyQV.12.cs) is another product's (a mail sender and a call-tree
        // viewer over members this pane has not), and nothing else tells what each does, so each
        // ends its step as Ae6jV2v1k does: with an error naming it, shown as the pane's status.

        private Task AeQ4k7b(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(AeQ4k7b), cts);

        private Task Aeq1jz(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(Aeq1jz), cts);

        private Task AeQ2j2q(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(AeQ2j2q), cts);

        private Task Ae9q5q9g(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(Ae9q5q9g), cts);

        private Task Ae7yv(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(Ae7yv), cts);

        private Task AeY5k(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(AeY5k), cts);

        private Task AeGQ(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(AeGQ), cts);

        private Task Aev4b(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(Aev4b), cts);

        private Task AeVy(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(AeVy), cts);

        private Task Aex7w(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(Aex7w), cts);

        private Task Aevv(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(Aevv), cts);

        private Task AekB(CancellationTokenSource cts) => AeToolbarActionMissing(nameof(AekB), cts);

        /// <summary>A toolbar action whose body is not in the source: "!Error" and its name as the pane's status (g[48] when cancelled).</summary>
        private Task AeToolbarActionMissing(string name, CancellationTokenSource cts)
        {
            ShowStatus(cts.IsCancellationRequested ? raldaDex.g[48] : "!Error " + name);
            return Task.CompletedTask;
        }

        #endregion

        #region step results and references

        /// <summary>Refreshes the step result (AeWQ6zzx1).</summary>
        internal Task<bool> AeqbbK(CancellationTokenSource cts) => AeWQ6zzx1(cts);

        /// <summary>The value of a Sheet!Cell reference or name (the workbook model's AewgK).</summary>
        internal Task<string> GetReferenceValueAsync(string reference, CancellationTokenSource cts) => Ae7jb3gq.AewgK(reference, cts);

        /// <summary>The value of a reference, dates written with the format.</summary>
        internal Task<string> GetReferenceValueAsync(string reference, string dateFormat, CancellationTokenSource cts) => Ae7jb3gq.AewgK(reference, dateFormat, cts);

        /// <summary>
        /// Reloads the workbook's macros and queries (reload) or shows the table of the current
        /// step; false when that fails.
        /// </summary>
        internal Task<bool> Ae8Yz(bool reload, CancellationTokenSource cts) => reload ? AeKBJy(cts) : ShowStepTable();

        /// <summary>Index of the step to insert at: the first selected one, -1 when none (on the add-in's context).</summary>
        internal async Task<int> AeX4b()
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            return Aeb();
        }

        /// <summary>The pivot view's columns, into the list given.</summary>
        internal void forToAeY9zgg(AePivotView view, List<Syncfusion.Blazor.PivotView.PivotViewColumn> columns, CancellationTokenSource cts)
        {
            if (view == null)
            {
                return;
            }
            foreach (Syncfusion.Blazor.PivotView.PivotViewColumn column in view.Columns)
            {
                if (cts.IsCancellationRequested)
                {
                    return;
                }
                columns.Add(column);
            }
        }

        #endregion

        #region the selection recorded with a step (AejW7v9j)

        /// <summary>A sheet name as a step refers to it: quoted when it holds anything but letters, digits and "_".</summary>
        internal string GoRP(string sheetName)
        {
            if (string.IsNullOrEmpty(sheetName))
            {
                return sheetName;
            }
            foreach (char ch in sheetName)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                {
                    return "'" + sheetName.Replace("'", "''") + "'";
                }
            }
            return sheetName;
        }

        /// <summary>Whether the selection lies on one of the add-in's own sheets ("ᴁ").</summary>
        internal bool Ae2K3N() => !string.IsNullOrEmpty(Ae7j0bk) && Ae7j0bk.TrimStart('\'').StartsWith("ᴁ", StringComparison.Ordinal);

        /// <summary>Ae2K3N on the add-in's context.</summary>
        internal async Task<bool> Ae9YktN()
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            return Ae2K3N();
        }

        /// <summary>After a failed step: the status shows the failure and the list is recoloured.</summary>
        internal async Task AezFw0()
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            ShowStatus(raldaDex.g[48]);
            AeZ();
        }

        /// <summary>Shows the outcome of a step: its detail line as the status, its first line reported.</summary>
        internal void AePrfm(string detail, string first)
        {
            ShowStatus(detail);
            Ae5vj1jK?.AeJ3y3jJ(first);
        }

        #endregion

        #region sorting rows (written from the twin Aek6wZv.13.cs: Ae9kXV9x, AeK6g6v9y)

        /// <summary>
        /// Orders the rows of a table by the sort criteria from level on, into result. A criterion
        /// is "column ♦ type ♦ direction [♦ g[910]]" split by MessageSeparator: the column by header name
        /// (any case) or, with g[910] or a fifth part, by column letters (a fifth part also
        /// compares text with case); a direction starting with g[907] sorts descending. Rows equal
        /// on one criterion are ordered by the next. An unknown column ends with g[1129] and its
        /// name.
        /// </summary>
        private string Ae8kx1wW(List<string> sortKeys, int level, List<int> subset, aeTable table, ref List<int> result)
        {
            if (level >= sortKeys.Count)
            {
                // Without any criteria the rows keep their order.
                subset ??= Enumerable.Range(0, table.RowCount).ToList();
                if (subset != null && subset.Count > 0)
                {
                    subset.Sort();
                    result.AddRange(subset);
                }
                return null;
            }
            string key = sortKeys[level] ?? string.Empty;
            if (key.EndsWith(" ♦"))
            {
                key = key + " ";
            }
            if (string.IsNullOrEmpty(key))
            {
                return Ae8kx1wW(sortKeys, level + 1, subset ?? Enumerable.Range(0, table.RowCount).ToList(), table, ref result);
            }
            string[] parts = key.Split(new string[] { raldaDex.MessageSeparator }, StringSplitOptions.None);
            bool byLetters = parts.Length > 4 || (parts.Length > 3 && parts[3] == raldaDex.g[910]);
            bool caseSensitive = parts.Length > 4;
            string columnName = parts[0];
            string sortType = parts.Length > 1 ? parts[1] : string.Empty;
            bool descending = parts.Length > 2 && parts[2].StartsWith(raldaDex.g[907], StringComparison.OrdinalIgnoreCase);

            int column = -1;
            if (byLetters)
            {
                column = raldaDex.Aexz2vB(columnName);
            }
            else
            {
                for (int i = 0; i < table.ColumnNames.Count; i++)
                {
                    if (string.Equals(table.GetColumnLabel(i), columnName, StringComparison.OrdinalIgnoreCase))
                    {
                        column = i;
                        break;
                    }
                }
            }
            if (column < 0 || column >= table.ColumnNames.Count)
            {
                return raldaDex.g[1129] + raldaDex.MessageSeparator + columnName;
            }

            int columnType = table.GetColumnType(column);
            List<int> order;
            string[] texts = null;
            double?[] numbers = null;
            DateTime?[] dates = null;
            if (columnType == 2 || (columnType == 1 && sortType == raldaDex.g[909]))
            {
                numbers = columnType == 2
                    ? (subset == null ? (double?[])table.GetNumberColumn(column).Clone() : table.GetNumberColumnRows(column, subset))
                    : (subset == null ? (double?[])table.ColumnAsNumbers(column).Clone() : table.ColumnRowsAsNumbers(column, subset));
                order = Aev4z5zB(ref numbers, descending);
            }
            else if (columnType == 3)
            {
                dates = subset == null ? (DateTime?[])table.GetDateColumn(column).Clone() : table.GetDateColumnRows(column, subset);
                order = Aev4z5zB(ref dates, descending);
            }
            else
            {
                texts = subset == null ? (string[])table.ColumnAsText(column).Clone() : table.GetTextColumnRows(column, subset);
                if (!caseSensitive)
                {
                    for (int i = 0; i < texts.Length; i++)
                    {
                        texts[i] = texts[i]?.ToLowerInvariant();
                    }
                }
                order = Aev4z5zB(ref texts, descending);
            }

            List<int> group = new List<int>();
            for (int i = 0; i < order.Count; i++)
            {
                bool sameAsNext = i < order.Count - 1 && (texts != null ? texts[i] == texts[i + 1] : numbers != null ? numbers[i] == numbers[i + 1] : dates[i] == dates[i + 1]);
                int row = subset == null ? order[i] : subset[order[i]];
                if (sameAsNext)
                {
                    group.Add(row);
                }
                else if (group.Count > 0)
                {
                    group.Add(row);
                    string error = Ae8kx1wW(sortKeys, level + 1, group, table, ref result);
                    if (!string.IsNullOrEmpty(error))
                    {
                        return error;
                    }
                    group = new List<int>();
                }
                else
                {
                    result.Add(row);
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts values in place (a heap sort; null comes first ascending, last descending) and
        /// returns, for each sorted position, the original position of its value.
        /// </summary>
        private List<int> Aev4z5zB<T>(ref T[] values, bool descending)
        {
            int length = values.Length;
            int[] indices = new int[length];
            for (int i = 0; i < length; i++)
            {
                indices[i] = i;
            }
            for (int i = (length / 2) - 1; i >= 0; i--)
            {
                AeSiftDown(i, length, values, indices, descending);
            }
            for (int i = length - 1; i >= 1; i--)
            {
                (values[0], values[i]) = (values[i], values[0]);
                (indices[0], indices[i]) = (indices[i], indices[0]);
                AeSiftDown(0, i, values, indices, descending);
            }
            return new List<int>(indices);
        }

        private static void AeSiftDown<T>(int root, int end, T[] values, int[] indices, bool descending)
        {
            int left = (root * 2) + 1;
            while (left < end)
            {
                int right = left + 1;
                int child = right < end && AeComesAfter(values[right], values[left], descending) ? right : left;
                if (!AeComesAfter(values[child], values[root], descending))
                {
                    break;
                }
                (values[root], values[child]) = (values[child], values[root]);
                (indices[root], indices[child]) = (indices[child], indices[root]);
                root = child;
                left = (root * 2) + 1;
            }
        }

        /// <summary>Heap order: whether first belongs nearer the end of the sorted run than second.</summary>
        private static bool AeComesAfter<T>(T first, T second, bool descending)
        {
            if (first == null)
            {
                return descending && second != null;
            }
            if (second == null)
            {
                return !descending;
            }
            int comparison = Comparer<T>.Default.Compare(first, second);
            return descending ? comparison < 0 : comparison > 0;
        }

        #endregion
    }
}
