/*
 * Reorders, renames and refreshes the step lists of named macros from menu actions on a
 * WorkbookPane. AeB5w and MoveItemsUp rebuild CommandHistory into a new list with each selected
 * block shifted one place down or up. They save that list through Ae7jb3gq.AeQ5jK8g, reload macros
 * and return the new indices of the moved items. Ae4khd feeds the current selection from Ae0qQ to
 * AeB5w and marks the returned indices in StepItems. ApplyMenuAction, Ae6o and Ae4khd first return
 * on a cancelled token or an empty SelectedName, and they wait on Ae6k6q7zK whenever Ae8xbQZ is
 * false before touching pane state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static PririTia.aeCore;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Concurrent;

namespace PririTia;
public partial class WorkbookPane : INotifyPropertyChanged
{
    /// <summary>
    /// Moves each selected block of CommandHistory one place toward the end by walking from the
    /// last index down and building qq front to back with Insert(0). pp holds the unselected item
    /// just below a block until the block is passed. It is then placed above the block. The method
    /// returns the new index of each moved item. Example: history [A,B,C] with {0,1} selected gives
    /// [C,A,B] and returns [2,1].
    /// </summary>
    private async Task<List<int>> AeB5w(List<int> Ae3v4q6kY, CancellationTokenSource cts)
    {
        List<int> Ae1vo = new List<int>();

        if (cts.IsCancellationRequested) return Ae1vo;
        if (!Ae8xbQZ) await Ae6k6q7zK;

        // With no selection, or fewer than two steps, there is nothing to swap, so an empty list
        // is returned and nothing is saved.
        if (Ae3v4q6kY.Count < 1) return Ae1vo;
        if (this.CommandHistory.Count < 2) return Ae1vo;

        bool e = false;
        var pp = new List<string>();
        var qq = new List<List<string>>();
        for (int i = this.CommandHistory.Count - 1; i >= 0; i--)
        {
            if (pp.Count == 0)
            {
                if (i == 0)
                {
                    qq.Insert(0, Clone(this.CommandHistory[i]));
                }
                else if (Ae3v4q6kY.Contains(i - 1) && !Ae3v4q6kY.Contains(i))
                {
                    pp = Clone(this.CommandHistory[i]);
                    qq.Insert(0, Clone(this.CommandHistory[i - 1]));
                    Ae1vo.Add(i);
                    e = true;
                }
                else
                {
                    qq.Insert(0, Clone(this.CommandHistory[i]));
                }
            }
            else if (i == 0)
            {
                qq.Insert(0, Clone(pp));
                pp.Clear();
                e = true;
            }
            else if (Ae3v4q6kY.Contains(i - 1))
            {
                qq.Insert(0, Clone(this.CommandHistory[i - 1]));
                Ae1vo.Add(i);
                e = true;
            }
            else
            {
                // The block has ended, so the held item goes above it, moving that item up by the
                // block's length.
                qq.Insert(0, Clone(pp));
                pp.Clear();
                e = true;
            }
        }
        // A block already at the end never triggers a swap, so the original selection is returned
        // unchanged and no save happens.
        if (!e)
        {
            Ae1vo = new List<int>(Ae3v4q6kY);
            return Ae1vo;
        }
        // The rebuilt list replaces the macro's steps, and macros are reloaded before Ae8qx5jJ is
        // called with the same name.
        var Ae6vzR = await Ae7jb3gq.AeQ5jK8g(this.CurrentMacroName, qq, cts);
        var qq4v = await Ae7jb3gq.ReloadMacrosAsync(cts);

        if (!Ae8xbQZ) await Ae6k6q7zK;
        Ae8qx5jJ(this.CurrentMacroName);

        return Ae1vo;
    }

    /// <summary>
    /// Mirror of AeB5w: walks from index 0 upward with Add and holds the unselected item just above
    /// a block in pp, so each block moves one place toward the start. Example: [A,B,C] with {2}
    /// selected gives [A,C,B] and returns [1].
    /// </summary>
    private async Task<List<int>> MoveItemsUp(List<int> Ae3v4q6kY, CancellationTokenSource cts)
    {
        List<int> Ae1vo = new List<int>();

        if (cts.IsCancellationRequested) return Ae1vo;
        if (!Ae8xbQZ) await Ae6k6q7zK;

        if (Ae3v4q6kY.Count < 1) return Ae1vo;
        if (this.CommandHistory.Count < 2) return Ae1vo;

        bool e = false;
        var pp = new List<string>();
        var qq = new List<List<string>>();
        for (int i = 0; i < this.CommandHistory.Count; i++)
        {
            if (pp.Count == 0)
            {
                if (i == this.CommandHistory.Count - 1)
                {
                    qq.Add(Clone(this.CommandHistory[i]));
                }
                else if (Ae3v4q6kY.Contains(i + 1) && !Ae3v4q6kY.Contains(i))
                {
                    pp = Clone(this.CommandHistory[i]);
                    qq.Add(Clone(this.CommandHistory[i + 1]));
                    Ae1vo.Add(i);
                    e = true;
                }
                else
                {
                    qq.Add(Clone(this.CommandHistory[i]));
                }
            }
            else if (i == this.CommandHistory.Count - 1)
            {
                qq.Add(Clone(pp));
                pp.Clear();
                e = true;
            }
            else if (Ae3v4q6kY.Contains(i + 1))
            {
                qq.Add(Clone(this.CommandHistory[i + 1]));
                Ae1vo.Add(i);
                e = true;
            }
            else
            {
                qq.Add(Clone(pp));
                pp.Clear();
                e = true;
            }
        }
        if (!e)
        {
            Ae1vo = new List<int>(Ae3v4q6kY);
            return Ae1vo;
        }
        var Ae6vzR = await Ae7jb3gq.AeQ5jK8g(this.CurrentMacroName, qq, cts);
        var qq4v = await Ae7jb3gq.ReloadMacrosAsync(cts);

        if (!Ae8xbQZ) await Ae6k6q7zK;
        Ae8qx5jJ(this.CurrentMacroName);

        return Ae1vo;
    }

    /// <summary>
    /// Turns Debugging off and clears the status before CurrentMacroName is passed to
    /// Ae7jb3gq.AeQzjQ. The insert position is reset only after AeQ3z has run.
    /// </summary>
    private async Task ApplyMenuAction(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;
        // An empty SelectedName means no menu is selected, so a message is shown and nothing runs.
        if (string.IsNullOrEmpty(this.SelectedName))
        {
            ShowStatus(g[147]);
            return;
        }
        ShowStatus(string.Empty);

        this.Debugging = false;

        string SelectedName = await Ae7jb3gq.AeQzjQ(this.CurrentMacroName, cts);
        var qq4v = await AeqbbK(cts);

        if (!Ae8xbQZ) await Ae6k6q7zK;
        AeQ3z();
        HistoryInsertIndex = -1;
    }

    /// <summary>
    /// Shows MacroRenameDialog for the current macro. On OK with a new name not already in use, the
    /// steps are written under that name and Ae7jb3gq.AeY6gB is called with the old name. Macros
    /// are then reloaded and Ae8qx5jJ is called with the new name. AeqbbK runs whether or not the
    /// dialog was accepted.
    /// </summary>
    private async Task Ae6o(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;

        if (string.IsNullOrEmpty(this.SelectedName))
        {
            ShowStatus(g[147]);
            return;
        }

        this.Debugging = false;
        ShowStatus(string.Empty);

        var w1k8 = new MacroRenameDialog(this.CurrentMacroName);
        w1k8.ShowDialog();
        if (w1k8.DialogResult == DialogResult.OK)
        {
            var ff = w1k8.MacroName();

            if (string.IsNullOrEmpty(ff))
            {
                // An empty choice from the dialog falls back to Ae7jb3gq.CurrentCellKey.
                ff = Ae7jb3gq.CurrentCellKey;
            }

            HistoryInsertIndex = -1;
            if (ff != this.CurrentMacroName) //Copy to different menu
            {
                // An existing name is not overwritten; Ae5vj1jK.Ae6jWK6x is called with g[116] and
                // g[117] instead.
                if (Ae7jb3gq.HasMacroColumn(ff))
                {
                    Ae5vj1jK.Ae6jWK6x(g[116], g[117]);
                }
                else
                {
                    var qqA2u = Clone(Ae7jb3gq.Aej1qQz[CurrentMacroName]);

                    var Ae6vzR = await Ae7jb3gq.AeQ5jK8g(ff, qqA2u, cts);
                    var qq4v = await Ae7jb3gq.AeY6gB(this.CurrentMacroName, cts);
                    var w5R1v = await Ae7jb3gq.ReloadMacrosAsync(cts);
                    var qq4v2 = await Aeqbx(cts);

                    if (!Ae8xbQZ) await Ae6k6q7zK;
                    Ae8qx5jJ(ff);
                }
            }
            ff = null;
        }

        var qq4v3 = await AeqbbK(cts);

        if (!Ae8xbQZ) await Ae6k6q7zK;
    }

    /// <summary>
    /// Moves the selected steps down through AeB5w and marks them at their new indices, so the
    /// selection follows the moved items.
    /// </summary>
    private async Task Ae4khd(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;
        if (string.IsNullOrEmpty(this.SelectedName))
        {
            ShowStatus(g[147]);
            return;
        }

        this.Debugging = false;
        ShowStatus(string.Empty);

        List<int> Ae3v4q6kY = Ae0qQ();
        List<int> Ae1vo = await AeB5w(Ae3v4q6kY, cts);

        if (!Ae8xbQZ) await Ae6k6q7zK;
        HistoryInsertIndex = -1;

        try
        {
            foreach (int i in Ae1vo)
            {
                // Indices past StepItems.Count are skipped, and any exception from setting
                // IsSelected is swallowed, so the refresh below still runs.
                if (i < this.StepItems.Count)
                {
                    this.StepItems[i].IsSelected = true;
                }
            }
        }
        catch
        {
        }

        // AeqbbK runs after the selection is set, and AeZ runs once the wait on Ae6k6q7zK has
        // passed.
        var qq4v2 = await AeqbbK(cts);

        if (!Ae8xbQZ) await Ae6k6q7zK;
        AeZ();
    }
}
