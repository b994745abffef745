/*
 * Runs asynchronous operations on the row list AeJ7wgb and reports status through AeV8qY: looking
 * up a list by name, moving selected rows down one place, running AeX8v on the selection,
 * exporting selected rows as text and running Ae5yGQ. Each method returns early on an already
 * cancelled token and waits on AekzbG whenever AeX4vyY is false, repeating that check after its
 * own awaits. Ae3q6yVz and Aezb5 log failures with AeqBxv and turn them into an "!Error" entry or
 * a status message instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using static PririTia.raldaDex;
using static System.Net.WebRequestMethods;
namespace PririTia;

public partial class AeK2wzv : INotifyPropertyChanged
{
    /// <summary>
    /// Builds the key from a table prefix plus the lowercased name; a null items becomes an empty
    /// list, and a cancelled token returns items unchanged.
    /// </summary>
    private async Task<List<string>> Ae3q6yVz(string name, List<string> items, double width = 700,
        double height = 800, CancellationTokenSource cts = null)
    {
        if (cts.IsCancellationRequested) return items;
        if (!AeX4vyY) await AekzbG;
        if (items == null) items = new List<string>();
        var result = new List<string>();
        try
        {
            var key = AeT5fGU[357] + name.ToLower();
            result = await AeJ4byK.Ae4r8(key, items, width, height, cts);
        }
        catch (Exception ex)
        {
            AeqBxv(AeT5fGU[358], ex);
            // The caller gets a one-entry list starting with "!Error ", so the failure travels in
            // the result.
            result.Add("!Error " + AeT5fGU[359] + ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Returns the new indexes of the moved rows, or the original selection when nothing moved; a
    /// selected last row stays put.
    /// </summary>
    private async Task<List<int>> Ae3vZ3gG(List<int> selectedRows, CancellationTokenSource cts = null)
    {
        if (cts.IsCancellationRequested) return new List<int>();
        if (!AeX4vyY) await AekzbG;
        if (selectedRows.Count < 1) return new List<int>();
        if (AeJ7wgb.Count < 2) return new List<int>();
        var changed = false;
        var pending = new List<string>();
        var rows = new List<List<string>>();
        var movedRows = new List<int>();
        // Walks from the bottom up: the unselected row under a selected block waits in pending
        // while each selected row shifts down one, then pending is placed above the block.
        // Example: rows A,B,C with row 0 selected: i=2 keeps C, i=1 holds B and puts A at index 1,
        // i=0 places B, giving B,A,C.
        for (var i = AeJ7wgb.Count - 1; i >= 0; i--)
            if (pending.Count == 0)
            {
                if (i == 0)
                    rows.Insert(0, Clone(AeJ7wgb[i]));
                else if (selectedRows.Contains(i - 1) && !selectedRows.Contains(i))
                {
                    pending = Clone(AeJ7wgb[i]);
                    rows.Insert(0, Clone(AeJ7wgb[i - 1]));
                    movedRows.Add(i);
                    changed = true;
                }
                else
                {
                    rows.Insert(0, Clone(AeJ7wgb[i]));
                }
            }
            else if (i == 0)
            {
                rows.Insert(0, Clone(pending));
                pending.Clear();
                changed = true;
            }
            else if (selectedRows.Contains(i - 1))
            {
                rows.Insert(0, Clone(AeJ7wgb[i - 1]));
                movedRows.Add(i);
                changed = true;
            }
            else
            {
                rows.Insert(0, Clone(pending));
                pending.Clear();
                changed = true;
            }

        if (changed)
        {
            // AeL runs after the write and before Aeq0xQ8x, both steps using the same AeJqZj.
            await AeJ4byK.Ae1vW6q(AeJqZj, rows, cts);
            await AeJ4byK.AeL(cts);
            if (!AeX4vyY) await AekzbG;
            Aeq0xQ8x(AeJqZj);
        }
        else
        {
            // movedRows holds indexes in descending order.
            movedRows = new List<int>(selectedRows);
        }

        return movedRows;
    }

    /// <summary>
    /// Stops with the AeT5fGU[147] message when AeGQ is empty; otherwise shows any message from
    /// AeX8v, then runs Ae1qB3vj and Aez after a 45 ms pause.
    /// </summary>
    private async Task Ae3qrd(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;
        if (!AeX4vyY) await AekzbG;
        if (string.IsNullOrEmpty(AeGQ))
        {
            AeV8qY(AeT5fGU[147]);
            return;
        }

        AeK1kzB = false;
        AeV8qY(string.Empty);
        var indexes = Ae4qQ();
        var message = await AeX8v(indexes, cts);
        if (!AeX4vyY) await AekzbG;
        Ae7yxZ = -1;
        if (!string.IsNullOrEmpty(message)) AeV8qY(message);
        await Task.Delay(45);
        await Ae1qB3vj(cts);
        if (!AeX4vyY) await AekzbG;
        Aez();
    }

    /// <summary>
    /// Returns null both on success and when already cancelled, and a table message when nothing
    /// can be exported.
    /// </summary>
    private async Task<string> ExportSelectedRowsAsync(List<int> selectedRows, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return null;
        if (!AeX4vyY) await AekzbG;
        if (selectedRows.Count < 1) return AeT5fGU[158];
        if (AeJ7wgb.Count < 1) return AeT5fGU[160];
        var rows = new List<List<string>>();
        // Rows come in table order, not selection order, and a duplicated index adds its row once.
        for (var i = 0; i < AeJ7wgb.Count; i++)
            if (selectedRows.Contains(i))
                rows.Add(Clone(AeJ7wgb[i]));

        var text = AeT5fGU[161] + Environment.NewLine;
        // A header line comes first, then one line per cell; each Environment.NewLine inside a
        // cell becomes the literal characters \r\n, keeping that cell on one line.
        foreach (var row in rows)
            foreach (var cell in row)
                text = text + cell.Replace(Environment.NewLine, "\\r\\n") + Environment.NewLine;

        await Aeqkxq(text, cts);
        if (!AeX4vyY) await AekzbG;
        return null;
    }

    private async Task Aezb5(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;

        if (string.IsNullOrEmpty(AeGQ) || AeJ7wgb == null || AeJ7wgb.Count == 0)
        {
            AeV8qY(AeT5fGU[144]);
            return;
        }

        if (!AeX4vyY) await AekzbG;

        Aez();
        AeK1kzB = false;

        await Task.Delay(45);
        if (!AeX4vyY) await AekzbG;

        try
        {
            // A leading '!' marks an error, as in the "!Error " entries from Ae3q6yVz.
            if (!string.IsNullOrEmpty(AeG794) && AeG794.StartsWith(char.ToString('!'))) Ae7yxZ = -1;

            AeV8qY(Aevkvx);
            await Ae1qB3vj(cts);
            Ae1q1z();
            await Task.Delay(45);
            try
            {
                var status = await Ae5yGQ(cts);
                // A cancelled run with no status reports AeT5fGU[48] rather than AeT5fGU[109].
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(status)) status = AeT5fGU[48];
                if (string.IsNullOrEmpty(status))
                    AeV8qY(AeT5fGU[109]);
                else
                    AeV8qY(status);
                AeG(false);
                // The status joins the collected entries, all go to AeQ6wkQ, and the list is
                // cleared for the next run.
                if (!string.IsNullOrEmpty(status)) Ae6j3zg3q.Add(status);
                AeQ6wkQ(AeT5fGU[145], Ae6j3zg3q?.ToArray());
                Ae6j3zg3q.Clear();
            }
            catch (Exception ex)
            {
                AeqBxv(AeT5fGU[146], ex);
                AeV8qY(ex.Message);
            }
        }
        finally
        {
            // Runs even when Ae5yGQ throws, but not after the early return above the try.
            await AeqBJ(cts);
            await AeqYv3k();
            if (!AeX4vyY) await AekzbG;
        }
    }
}
