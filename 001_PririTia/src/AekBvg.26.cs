/*
 * Runs popup-driven and block-driven actions against state held in raldaDex. AekXeW opens one
 * PopupWindow per url key in raldaDex.Ae8v8zj6y, first cancelling and closing any window already
 * under that key, then waits for it and returns the field Ae9j0b9z7j. AekDYw6 takes the block at
 * AeB() whose last line holds a g[148] query and may first evaluate the block before it. It then
 * sends the query through AeJYxX, writes back changed lines and evaluates the block. ae1vy5 and
 * aeqB0y run AejV9w9q.AeGyw or Ae4gY5y on AejZxY and then refresh. After awaits and in finally
 * blocks, each of them waits on raldaDex.Aex3gKZ whenever raldaDex.AeXkbj is false before going
 * on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// height and width are scaled by the window's AutoScaleDimensions, and cts both cancels
        /// the wait and is passed to the PopupWindow. Ae9j0b9z7j is only assigned once the wait
        /// completes, so on error or cancellation the call returns whatever that field held before.
        /// </summary>
        public async Task<List<string>> AekXeW(double height, string url, List<string> values, CancellationTokenSource cts, double width)
        {
            if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }
            PopupWindow popupWindow = null;
            // The previous AeK4jj0z is kept so the finally block can restore it on every path.
            string previousStatus = AeK4jj0z;
            double popupHeight = height;
            try
            {
                try
                {
                    AeK4jj0z = raldaDex.g[100];
                    Ae3v9zjZ.AeJb2qz(raldaDex.g[101] + url);
                    raldaDex.Ae5qYyg(raldaDex.g[102] + url);
                    // Splits at the first colon only: for "a:b:c" Aej7v6ww becomes "a" and Ae2xZjB
                    // becomes "b:c". Without a colon, Aej7v6ww is null and Ae2xZjB is the whole
                    // url.
                    if (url.Contains(':'))
                    {
                        raldaDex.Aej7v6ww = url.Substring(0, url.IndexOf(':'));
                        raldaDex.Ae2xZjB = url.Substring(url.IndexOf(':') + 1);
                    }
                    else
                    {
                        raldaDex.Aej7v6ww = null;
                        raldaDex.Ae2xZjB = url;
                    }
                    // A window already registered under the same url has its AevgXZ token
                    // cancelled, is closed and is dropped from the registry before the new window
                    // is added under that key.
                    if (raldaDex.Ae8v8zj6y.ContainsKey(url))
                    {
                        if (!raldaDex.Ae8v8zj6y[url].AevgXZ.IsCancellationRequested)
                        {
                            raldaDex.Ae8v8zj6y[url].AevgXZ.Cancel();
                        }
                        raldaDex.Ae8v8zj6y[url].Close();
                        if (raldaDex.Ae8v8zj6y.Count == 1)
                        {
                            raldaDex.Ae8v8zj6y.Clear();
                        }
                        else
                        {
                            raldaDex.Ae8v8zj6y.TryRemove(url, out PopupWindow existingWindow);
                        }
                    }
                    // A null values list is replaced by an empty one.
                    if (values == null)
                    {
                        popupWindow = new PopupWindow(this, url, new List<string>(), cts);
                    }
                    else
                    {
                        popupWindow = new PopupWindow(this, url, values, cts);
                    }
                    raldaDex.Ae8v8zj6y.TryAdd(url, popupWindow);
                    if (popupWindow != null)
                    {
                        popupWindow.Show();
                        float x = popupWindow.AutoScaleDimensions.Width;
                        float y = popupWindow.AutoScaleDimensions.Height;
                        // Sizes are multiplied by AutoScaleDimensions divided by 7 and 15: with
                        // AutoScaleDimensions of 14 by 30, width 80 and height 20 give 160 by 40
                        // pixels.
                        popupWindow.Width = (int)(width * x / 7d);
                        popupWindow.Height = (int)(popupHeight * y / 15d);
                        Ae3v9zjZ.AeKGQ();
                        // Waits until the window's Aej0wz7z completes or cts is cancelled;
                        // cancellation throws and is handled by the catch below.
                        await popupWindow.Aej0wz7z.WaitAsync(cts.Token).ConfigureAwait(true);
                        if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }
                        Ae9j0b9z7j = popupWindow.AeJjZ2v;
                    }
                }
                catch (Exception e)
                {
                    // Cancellation only reports raldaDex.g[48]. Any other error is also logged and
                    // shown with the "!Exception" prefix.
                    if (cts.IsCancellationRequested)
                    {
                        if (Ae6jv9w7k != null)
                        {
                            Ae6jv9w7k.Ae7v9yvY = raldaDex.g[48];
                        }
                        raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[48]);
                    }
                    else
                    {
                        if (Ae6jv9w7k != null)
                        {
                            Ae6jv9w7k.Ae7v9yvY = "!Exception " + raldaDex.g[103] + raldaDex.AekvV7k + e.Message;
                        }
                        raldaDex.Ae5q8v2yx(raldaDex.g[103], e);
                        raldaDex.Ae3v9zjZ.AeJb2qz("!Exception " + raldaDex.g[103] + raldaDex.AekvV7k + e.Message);
                    }
                }
            }
            finally
            {
                if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }

                // ownWindow keeps the reference because popupWindow is set to null once it is
                // closed. Errors from Close are ignored.
                PopupWindow ownWindow = popupWindow;
                if (popupWindow != null)
                {
                    try
                    {
                        popupWindow.Close();
                        popupWindow = null;
                    }
                    catch
                    {
                    }
                }
                // The registry entry is removed only if it is still this window, because a later
                // call for the same url may already have replaced it with its own window.
                if (ownWindow != null && raldaDex.Ae8v8zj6y.TryGetValue(url, out PopupWindow registeredWindow) && registeredWindow == ownWindow)
                {
                    raldaDex.Ae8v8zj6y.TryRemove(url, out PopupWindow removedWindow);
                }
                AeK4jj0z = previousStatus;
            }
            return Ae9j0b9z7j;
        }
        /// <summary>
        /// Does nothing if cts is already cancelled. It sets AeK5jbk to false and runs
        /// AejV9w9q.AeGyw on AejZxY, then AeqVGZ, then AeqJb9x(AejZxY). Finally it resets AeYzK to
        /// -1, which affects whether the next AekDYw6 call evaluates the preceding block.
        /// </summary>
        private async Task ae1vy5(CancellationTokenSource cts)
        {
            if (!cts.IsCancellationRequested)
            {
                // Without AeGZ the action only reports raldaDex.g[144].
                if (string.IsNullOrEmpty(AeGZ))
                {
                    AekGW(raldaDex.g[144]);
                }
                else
                {
                    AeK5jbk = false;
                    AekGW(string.Empty);
                    await AejV9w9q.AeGyw(AejZxY, cts).ConfigureAwait(true);
                    await AeqVGZ(cts).ConfigureAwait(true);
                    if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }

                    AeqJb9x(AejZxY);
                    AeYzK = -1;
                }
            }
        }
        /// <summary>
        /// Follows the same sequence as ae1vy5, but calls AejV9w9q.Ae4gY5y and finishes with Aeq2z
        /// instead of AeqJb9x.
        /// </summary>
        private async Task aeqB0y(CancellationTokenSource cts)
        {
            if (!cts.IsCancellationRequested)
            {
                if (string.IsNullOrEmpty(AeGZ))
                {
                    AekGW(raldaDex.g[144]);
                }
                else
                {
                    AekGW(string.Empty);
                    AeK5jbk = false;
                    await AejV9w9q.Ae4gY5y(AejZxY, cts).ConfigureAwait(true);
                    await AeqVGZ(cts).ConfigureAwait(true);
                    if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }

                    Aeq2z();
                    AeYzK = -1;
                }
            }
        }
        /// <summary>
        /// Unlike ae1vy5 and aeqB0y, this method sets AeK5jbk to true. Its finally block only waits
        /// for raldaDex to be ready again.
        /// </summary>
        private async Task AekDYw6(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }
            if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }
            if (string.IsNullOrEmpty(AeGZ))
            {
                AekGW(raldaDex.g[144]);
                return;
            }
            AeK5jbk = true;
            try
            {
                AekGW(string.Empty);
                // lines is a copy of block index from Ae6jy2gK, and the stored block is later
                // compared against what AeJYxX returns. An index of -1 leaves the copy empty,
                // which reports g[147].
                List<string> lines = new List<string>();
                int index = AeB();
                if (index != -1)
                {
                    foreach (var l in Ae6jy2gK[index])
                    {
                        lines.Add(l);
                    }
                }
                if (lines.Count == 0)
                {
                    AekGW(raldaDex.g[147]);
                    return;
                }
                string lastLine = lines[lines.Count - 1] ?? string.Empty;
                // The block's last line must begin with raldaDex.g[148], and the rest of that line
                // is the query.
                if (!lastLine.StartsWith(raldaDex.g[148]))
                {
                    AekGW(raldaDex.g[149]);
                    return;
                }
                // AeYzK decides whether the preceding block is evaluated first. After this reset
                // AeYzK is never above index, so the step is skipped only when AeYzK equals index
                // or index is 0. With AeYzK 3, index 3 skips it, while index 2 resets AeYzK to -1
                // and evaluates block 1.
                if (index < AeYzK)
                {
                    AeYzK = -1;
                }
                if (index > 0 && index > AeYzK)
                {
                    AekGW(AeVjgB);
                    await Task.Delay(45).ConfigureAwait(true);
                    try
                    {
                        // A non-empty result from the preceding block is shown and ends the action
                        // before the query runs; g[48] takes its place when cancelled without a
                        // result. Exceptions from this evaluation are ignored, and the query still
                        // runs.
                        string result = await AejQ9y(index - 1, cts).ConfigureAwait(true);
                        if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }

                        if (cts.IsCancellationRequested && String.IsNullOrEmpty(result)) { result = raldaDex.g[48]; }
                        if (!string.IsNullOrEmpty(result))
                        {
                            AekGW(result);
                            return;
                        }
                    }
                    catch
                    {
                    }
                }
                AeZ();
                // The query is the last line with the g[148] prefix cut off.
                string query = lastLine.Substring(raldaDex.g[148].Length);
                lines = await AeJYxX(query, lines, cts).ConfigureAwait(true);
                if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }

                // A null or empty result reports raldaDex.g[48]. A single line starting with "!"
                // is a message to show, and nothing is written back.
                if (lines == null || lines.Count == 0)
                {
                    AekGW(raldaDex.g[48]);
                }
                else if (lines != null && lines.Count == 1 && lines[0] != null && lines[0].StartsWith("!"))
                {
                    AekGW(lines[0]);
                }
                else
                {
                    bool changed = false;
                    // Lines are compared with string equality. A different count or any differing
                    // line counts as a change, and only then are the lines written back through
                    // AeKq2w and AeqJb9x runs.
                    List<string> sourceLines = Ae6jy2gK[index]; //is from where the request is coming
                    if (lines.Count == sourceLines.Count)
                    {
                        for (int x = 0; x < sourceLines.Count; x++)
                        {
                            if (sourceLines[x] != lines[x]) { changed = true; }
                        }
                    }
                    else
                    {
                        changed = true;
                    }
                    if (changed)
                    {
                        await AeKq2w(index, lines, cts).ConfigureAwait(true);
                        if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }
                        AeqJb9x(AejZxY);
                    }
                    Aeq2z();
                    AekGW(AeVjgB);
                    await Task.Delay(45).ConfigureAwait(true);
                    try
                    {
                        // Block index itself is evaluated after any write-back. An empty result
                        // clears the message, exceptions are ignored, and AeZ runs in either case.
                        string result = await AejQ9y(index, cts).ConfigureAwait(true);
                        if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }

                        if (cts.IsCancellationRequested && String.IsNullOrEmpty(result)) { result = raldaDex.g[48]; }
                        if (!string.IsNullOrEmpty(result))
                        {
                            AekGW(result);
                        }
                        else
                        {
                            AekGW(string.Empty);
                        }
                    }
                    catch
                    {
                    }
                    AeZ();
                }
            }
            finally
            {
                if (!raldaDex.AeXkbj) { await raldaDex.Aex3gKZ; }
            }
        }
    }
}
