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
    public partial class Ae4kwVq
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #region view state

        private string aex9yK;
        private string statusBackground = "Gainsboro";
        private bool aeJy;
        private bool anySelected;
        private string selectedTable;

        /// <summary>The pane's status text: the outcome of the last step (null or empty: none).</summary>
        internal string Aex9yK
        {
            get => aex9yK;
            set { aex9yK = value; OnPropertyChanged(); }
        }

        /// <summary>The colour the status is shown on (set by Ae6vjv).</summary>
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

        /// <summary>The table chosen in the pane's table list (Ae0qK5v), null when none.</summary>
        internal string AeSelectedTable
        {
            get => selectedTable;
            set { selectedTable = value; OnPropertyChanged(); }
        }

        #endregion

        #region step list

        /// <summary>
        /// Shows a status: an error ("!") or a message (g[107]) is also reported to the add-in,
        /// and the colour follows the kind of text.
        /// </summary>
        internal void Ae6vjv(string value)
        {
            Aex9yK = value;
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
                AeQZVz.Clear();
                for (int i = 0; i < Ae0j8g7qY.Count; i++)
                {
                    string name = Ae0j8g7qY[i].Count > 0 ? Ae0j8g7qY[i][0] ?? string.Empty : string.Empty;
                    if (name.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                    {
                        name = name.Substring("FUNCTION ".Length);
                    }
                    AeQZVz.Add(new AeXqKV(name, false, raldaDex.g[111]));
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
            AeSelectedTable = names.Contains(selected) ? selected : null;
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
                foreach (AeXqKV step in AeQZVz)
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
        /// Colours the step list: selected steps, steps already run (before AeY5x7v), and the step
        /// at AeY5x7v by the status it ended with.
        /// </summary>
        internal void AeZ()
        {
            try
            {
                bool selected = false;
                for (int i = 0; i < AeQZVz.Count; i++)
                {
                    string background = raldaDex.g[111];
                    if (AeQZVz[i].IsSelected)
                    {
                        background = raldaDex.g[153];
                        selected = true;
                    }
                    else if (i < AeY5x7v)
                    {
                        background = raldaDex.g[154];
                    }
                    else if (i == AeY5x7v)
                    {
                        if (string.IsNullOrEmpty(Aex9yK))
                        {
                            background = raldaDex.g[155];
                        }
                        else if (Aex9yK.StartsWith('!'))
                        {
                            background = raldaDex.g[156];
                        }
                        else if (Aex9yK.StartsWith(raldaDex.g[107]))
                        {
                            background = raldaDex.g[157];
                        }
                        else
                        {
                            background = raldaDex.g[155];
                        }
                    }
                    if (AeQZVz[i].Background != background)
                    {
                        AeQZVz[i].Background = background;
                    }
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
            for (int i = 0; i < AeQZVz.Count; i++)
            {
                if (AeQZVz[i].IsSelected)
                {
                    return i;
                }
            }
            return -1;
        }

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
        internal Task<string> Aey1gv(CancellationTokenSource cts) => AeZzb(Ae0j8g7qY.Count - 1, cts);

        /// <summary>Replays the loaded steps up to the given index (AeZzb).</summary>
        internal Task<string> AeJ1jy(int index, CancellationTokenSource cts) => AeZzb(index, cts);

        #endregion

        #region step results and references

        /// <summary>Refreshes the step result (AeWQ6zzx1).</summary>
        internal Task<bool> AeqbbK(CancellationTokenSource cts) => AeWQ6zzx1(cts);

        /// <summary>The value of a Sheet!Cell reference or name (the workbook model's AewgK).</summary>
        internal Task<string> Aeq1k7jJ(string reference, CancellationTokenSource cts) => Ae7jb3gq.AewgK(reference, cts);

        /// <summary>The value of a reference, dates written with the format.</summary>
        internal Task<string> Aeq1k7jJ(string reference, string dateFormat, CancellationTokenSource cts) => Ae7jb3gq.AewgK(reference, dateFormat, cts);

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
            Ae6vjv(raldaDex.g[48]);
            AeZ();
        }

        /// <summary>Shows the outcome of a step: its detail line as the status, its first line reported.</summary>
        internal void AePrfm(string detail, string first)
        {
            Ae6vjv(detail);
            Ae5vj1jK?.AeJ3y3jJ(first);
        }

        #endregion
    }
}
