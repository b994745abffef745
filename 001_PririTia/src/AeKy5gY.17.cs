/*
 * Three async helpers of AeKy5gY work on shared state. One moves each selected run of rows in
 * AeJW1ww up one place, then hands the rebuilt rows to Ae0j7bb4y. One shows a PopupWindow for a
 * url and returns the string list it leaves in AeJbWw. One applies the indices returned by Ae1kj
 * as the selection in AeQzX9w. All three await raldaDex.Aekz3bz whenever raldaDex.AeXVb0y is
 * false.
 */
using PririTia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the new positions of the rows that moved, or a copy of selectedIndices when
        /// nothing could move. Cancellation is only checked on entry.
        /// </summary>
        private async Task<List<int>> AedxM9u(List<int> selectedIndices, CancellationTokenSource cts)
        {
            List<int> movedIndices = new List<int>();
            if (cts.IsCancellationRequested)
                return movedIndices;
            if (!raldaDex.AeXVb0y)
                await raldaDex.Aekz3bz;
            // No selection, or fewer than two rows, means nothing can swap, so an empty list comes
            // back.
            if (selectedIndices.Count < 1)
                return movedIndices;
            if (AeJW1ww.Count < 2)
                return movedIndices;
            bool changed = false;
            // first holds the unselected row that was pushed down; while it is non-empty, each
            // selected row that follows is written one slot higher.
            List<string> first = new List<string>();
            List<List<string>> newRows = new List<List<string>>();
            // Trace with rows [A,B,C,D] and selection {1,2}: index 0 holds A and writes B; index 1
            // writes C; index 2 writes A and clears first; index 3 copies D. The result is
            // [B,C,A,D] and the moved indices are {0,1}.
            for (int index = 0; index < AeJW1ww.Count; ++index)
            {
                if (first.Count == 0)
                {
                    if (index == AeJW1ww.Count - 1)
                    {
                        List<string> row = raldaDex.Clone<List<string>>(AeJW1ww[index]);
                        newRows.Add(row);
                    }
                    else if (selectedIndices.Contains(index + 1) && !selectedIndices.Contains(index))
                    {
                        first = raldaDex.Clone<List<string>>(AeJW1ww[index]);
                        List<string> row = raldaDex.Clone<List<string>>(AeJW1ww[index + 1]);
                        newRows.Add(row);
                        movedIndices.Add(index);
                        changed = true;
                    }
                    else
                    {
                        List<string> row = raldaDex.Clone<List<string>>(AeJW1ww[index]);
                        newRows.Add(row);
                    }
                }
                else if (index == AeJW1ww.Count - 1)
                {
                    List<string> row = raldaDex.Clone<List<string>>(first);
                    newRows.Add(row);
                    first.Clear();
                    changed = true;
                }
                else if (selectedIndices.Contains(index + 1))
                {
                    List<string> row = raldaDex.Clone<List<string>>(AeJW1ww[index + 1]);
                    newRows.Add(row);
                    movedIndices.Add(index);
                    changed = true;
                }
                else
                {
                    List<string> row = raldaDex.Clone<List<string>>(first);
                    newRows.Add(row);
                    first.Clear();
                    changed = true;
                }
            }
            // changed becomes true only when a row moved, because the two branches that also set
            // it run only while a row is held.
            if (!changed)
                return new List<int>((IEnumerable<int>)selectedIndices);
            // The rebuilt rows are passed on before Aew8g3g is awaited, and AeqxZ5g then runs
            // after the wait check.
            await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, newRows, cts);
            await Ae0j7bb4y.Aew8g3g(cts);
            if (!raldaDex.AeXVb0y)
                await raldaDex.Aekz3bz;
            AeqxZ5g(Aej7z6gw);
            return movedIndices;
        }

        /// <summary>
        /// Any earlier popup for the same url is closed first. The new popup is closed and
        /// unregistered on every path, Ae8k2x1vq is restored to its value on entry, and an
        /// exception is rethrown only after this cleanup.
        /// </summary>
        private async Task<List<string>> Ae8k25er(
          string url,
          double heightFactor,
          double widthFactor,
          CancellationTokenSource cts,
          List<string> CurrentScript = null)
        {
            if (!raldaDex.AeXVb0y)
                await raldaDex.Aekz3bz;
            PopupWindow popup = (PopupWindow)null;
            // The value saved here is written back once the popup is gone.
            string CurrentHover = Ae8k2x1vq;
            object capturedException = (object)null;
            List<string> strList;
            try
            {
                Ae8k2x1vq = raldaDex.g[103];
                AevQbV.AeJ7b5g8b(raldaDex.g[104] + url);
                raldaDex.AeqWXY(raldaDex.g[105] + url);
                // The url is split at its first colon: "ab:cd:e" gives "ab" and "cd:e". Without a
                // colon the prefix is null and the whole url is used.
                if (url.Contains(":"))
                {
                    raldaDex.Ae8jb4y0k = url.Substring(0, url.IndexOf(':'));
                    raldaDex.Ae8xqjg = url.Substring(url.IndexOf(':') + 1);
                }
                else
                {
                    raldaDex.Ae8jb4y0k = (string)null;
                    raldaDex.Ae8xqjg = url;
                }
                // The earlier popup's own token is cancelled before it is closed, so its wait
                // ends. When it is the only entry, the whole map is cleared instead of removing
                // one key.
                if (raldaDex.Ae1v9qyJ.ContainsKey(url))
                {
                    if (!raldaDex.Ae1v9qyJ[url].Aeb7z9b2g.IsCancellationRequested)
                        raldaDex.Ae1v9qyJ[url].Aeb7z9b2g.Cancel();
                    raldaDex.Ae1v9qyJ[url].Close();
                    if (raldaDex.Ae1v9qyJ.Count == 1)
                    {
                        raldaDex.Ae1v9qyJ.Clear();
                    }
                    else
                    {
                        raldaDex.Ae1v9qyJ.TryRemove(url, out PopupWindow removedPopup);
                    }
                }
                // A null CurrentScript is replaced by an empty list.
                popup = CurrentScript != null ? new PopupWindow(this, url, CurrentScript, cts) : new PopupWindow(this, url, new List<string>(), cts);
                raldaDex.Ae1v9qyJ.TryAdd(url, popup);
                if (popup != null)
                {
                    popup.Show();
                    SizeF autoScaleDimensions = popup.AutoScaleDimensions;
                    double scaleWidth = (double)autoScaleDimensions.Width;
                    autoScaleDimensions = popup.AutoScaleDimensions;
                    double scaleHeight = (double)autoScaleDimensions.Height;
                    // Size scales with AutoScaleDimensions: widthFactor 100 with a width of 7
                    // gives 100 pixels, and with a width of 14 gives 200. Height uses 15 as its
                    // divisor in the same way.
                    popup.Width = (int)(widthFactor * scaleWidth / 7.0);
                    popup.Height = (int)(heightFactor * scaleHeight / 15.0);
                    AevQbV.AevZg();
                    try
                    {
                        // AeJbWw is set only when this wait completes; after a cancel or failure,
                        // the value it held before is returned.
                        await popup.Ae4jwG1v.WaitAsync(cts.Token);
                        if (!raldaDex.AeXVb0y)
                            await raldaDex.Aekz3bz;
                        AeJbWw = popup.AeJjYq;
                    }
                    catch (Exception ex)
                    {
                        // A cancel only sets a status message. Any other error is also logged
                        // through AeQbx0z.
                        if (cts.IsCancellationRequested)
                        {
                            if (AeJby0z != null)
                            {
                                AeJby0z.AeVgZ3b = raldaDex.g[48];
                            }
                            raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[48]);
                        }
                        else
                        {
                            if (AeJby0z != null)
                            {
                                AeJby0z.AeVgZ3b = "!Exception " + raldaDex.g[106] + raldaDex.AeKbGq + ex?.Message;
                            }
                            raldaDex.AeQbx0z(raldaDex.g[106], ex);
                            raldaDex.AevQbV.AeJ7b5g8b("!Exception " + raldaDex.g[106] + raldaDex.AeKbGq + ex?.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from setup are held here rather than thrown, so the cleanup below still
                // runs.
                capturedException = (object)ex;
            }
            if (!raldaDex.AeXVb0y)
                await raldaDex.Aekz3bz;
            if (popup != null)
            {
                try
                {
                    // Errors on close are ignored, so the url is still removed and the hover value
                    // restored.
                    popup.Close();
                    popup = (PopupWindow)null;
                }
                catch
                {
                }
            }
            if (raldaDex.Ae1v9qyJ.ContainsKey(url))
                raldaDex.Ae1v9qyJ.TryRemove(url, out PopupWindow closedPopup);
            Ae8k2x1vq = CurrentHover;
            Exception captured = capturedException as Exception;
            if (captured != null)
                ExceptionDispatchInfo.Capture(captured).Throw();
            capturedException = (object)null;
            strList = AeJbWw;
            return strList;
        }

        /// <summary>
        /// With Aeg0q empty, only Ae4vQb is called with a message. Otherwise the selection is
        /// rebuilt from Ae1kj's result, then Ae7qB8ky and Aez run in that order.
        /// </summary>
        private async Task Ae4qzOv(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (string.IsNullOrEmpty(Aeg0q))
            {
                Ae4vQb(raldaDex.g[147]);
            }
            else
            {
                if (!raldaDex.AeXVb0y)
                    await raldaDex.Aekz3bz;
                AeKxGB = false;
                Ae4vQb(string.Empty);
                List<int> intList = await Ae1kj(Aeq7q(), cts);
                Aeyjw = -1;
                try
                {
                    // Indices at or beyond AeQzX9w.Count are skipped, and any exception from
                    // setting IsSelected is swallowed, so Ae7qB8ky still runs.
                    foreach (int index in intList)
                    {
                        if (index < AeQzX9w.Count)
                            AeQzX9w[index].IsSelected = true;
                    }
                }
                catch
                {
                }
                await Ae7qB8ky(cts);
                if (!raldaDex.AeXVb0y)
                    await raldaDex.Aekz3bz;
                Aez();
            }
        }
    }
}
