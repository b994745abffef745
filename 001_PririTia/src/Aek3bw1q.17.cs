/*
 * Shows a popup window for a url, waits for it to finish and returns the lines it produced, and
 * runs a check-and-rerun sequence on the lines stored at a selected index. Popups are kept in
 * raldaDex.OpenPopups, keyed by url, so a new popup for a url first cancels and replaces the old
 * one. The second method reads the selected lines and checks that the last line starts with a
 * prefix. It passes the rest of that line to AeJy5k5z, stores the result only if it differs, then
 * runs AeJq9y at that index. Both methods return to the main thread after each await because they
 * touch WinForms controls and shared status fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExcelDna.Integration;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        /// Shows the popup window for the given url, sizes it, waits until it completes and returns the result lines.
        async Task<List<string>> Ae4jzVg(string url, double height, System.Collections.Generic.List<string> lines, double width, CancellationTokenSource cts)
        {
            // WinForms controls must be created and shown on the main thread, so the method
            // switches there before building the popup.
            if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }

            PopupWindow popup = null;
            List<string> result = new List<string>();
            // The current status is saved so the finally block can restore it whether the popup
            // completes, is cancelled or throws.
            string previousStatus = Aek5jvj;

            try
            {
                Aek5jvj = raldaDex.g[99];
                AeV3zk2j.Ae8jBqQ($"{raldaDex.g[100]}{url}");
                raldaDex.AeQ3ywY($"{raldaDex.g[101]}{url}");

                // Only the first colon splits the url: "ab:cd" gives "ab" and "cd", and "a:b:c"
                // gives "a" and "b:c". Without a colon the prefix is null and the whole url is
                // kept.
                if (url.Contains(':'))
                {
                    raldaDex.Ae9j8vGZ = url.Substring(0, url.IndexOf(':'));
                    raldaDex.Ae5xZXX = url.Substring(url.IndexOf(':') + 1);
                }
                else
                {
                    raldaDex.Ae9j8vGZ = null;
                    raldaDex.Ae5xZXX = url;
                }

                // A popup already open for this url is cancelled and closed before the new one
                // takes its key.
                if (raldaDex.OpenPopups.ContainsKey(url))
                {
                    if (!raldaDex.OpenPopups[url].Ae6vGJ3g.IsCancellationRequested) { raldaDex.OpenPopups[url].Ae6vGJ3g.Cancel(); }
                    raldaDex.OpenPopups[url].Close();
                    // If this is the only entry, the whole dictionary is cleared; otherwise only
                    // this key is removed.
                    if (raldaDex.OpenPopups.Count == 1) { raldaDex.OpenPopups.Clear(); }
                    else { raldaDex.OpenPopups.TryRemove(url, out var _); }
                }

                if (lines == null)
                {
                    popup = new PopupWindow(this, url, new System.Collections.Generic.List<string>(), cts);
                }
                else
                {
                    popup = new PopupWindow(this, url, lines, cts);
                }

                raldaDex.OpenPopups.TryAdd(url, popup);

                if (popup != null)
                {
                    popup.Show();
                    float scaleWidth = popup.AutoScaleDimensions.Width, scaleHeight = popup.AutoScaleDimensions.Height;
                    // At scale dimensions of 7 by 15 the values pass through unchanged: width 70
                    // and height 30 become 70 by 30 pixels.
                    popup.Width = (int)(width * scaleWidth / 7d);
                    popup.Height = (int)(height * scaleHeight / 15d);

                    AeV3zk2j.Ae2kgQ();
                    // Cancelling the token ends this wait with an exception, which the catch
                    // reports as a cancellation. In that case result stays the empty list.
                    await popup.Ae2jw1zV.WaitAsync(cts.Token);
                    if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }
                    Ae4j5bZ1k = popup.Ae0jjzG;
                    result = Ae4j5bZ1k;
                }
            }
            catch (Exception ex)
            {
                if (cts.IsCancellationRequested)
                {
                    if (AeJvw8b != null) { AeJvw8b.Ae6vyBJ = raldaDex.g[47]; }
                    raldaDex.usageLog.Add(raldaDex.g[47]);
                }
                else
                {
                    if (AeJvw8b != null) { AeJvw8b.Ae6vyBJ = $"!Exception {raldaDex.g[102]}{raldaDex.MessageSeparator}{ex?.Message}"; }
                    raldaDex.AeQ8vyG(raldaDex.g[102], ex);
                    raldaDex.usageLog.Add($"!Exception {raldaDex.g[102]}{raldaDex.MessageSeparator}{ex?.Message}");
                }
            }
            finally
            {
                if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }
                // The entry is removed only if it still points to this popup, so a newer popup
                // registered for the same url is left in place.
                if (popup != null && raldaDex.OpenPopups.TryGetValue(url, out var registered) && ReferenceEquals(registered, popup)) { raldaDex.OpenPopups.TryRemove(url, out var _); }
                // Errors while closing are ignored so the status is still restored.
                if (popup != null) { try { popup.Close(); popup = null; } catch { } }
                Aek5jvj = previousStatus;
            }

            return result;
        }

        /// <summary>
        /// Runs the check sequence for the selected index and reports each outcome through Ae7kg0w.
        /// Ae5k1jG9v stays true while it runs.
        /// </summary>
        async Task Ae2ktr4wJ(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }
            if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }
            // This returns before the busy flag is set, so the finally block does not run for it.
            if (string.IsNullOrEmpty(AeGZ)) { Ae7kg0w(raldaDex.g[143]); return; }

            Ae5k1jG9v = true;
            try
            {
                Ae7kg0w(string.Empty);

                var questions = new System.Collections.Generic.List<string>();
                // A value of -1 means no index is selected, which leaves the list empty and leads
                // to the message below.
                int index = Ae2b();
                if (index != -1)
                {
                    foreach (var line in Ae2jWzz[index])
                    {
                        questions.Add(line);
                    }
                }

                if (questions.Count == 0) { Ae7kg0w(raldaDex.g[146]); return; }

                var lastLine = questions[questions.Count - 1] ?? string.Empty;
                if (!lastLine.StartsWith(raldaDex.g[147])) { Ae7kg0w(raldaDex.g[148]); return; }

                // If Ae3y1zK is 3 and index is 2, Ae3y1zK is reset to -1. Because 2 > -1, index 1
                // is run first.
                if (index < Ae3y1zK) { Ae3y1zK = -1; }
                if (index > 0 && index > Ae3y1zK)
                {
                    Ae7kg0w(AevX7q5g);
                    await Task.Delay(45);

                    try
                    {
                        string err = await AeJq9y(index - 1, cts);
                        if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }
                        // Cancellation without an error text is reported with the cancellation
                        // message.
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[47];
                        if (!string.IsNullOrEmpty(err)) { Ae7kg0w(err); return; }
                        err = null;
                    }
                    catch { }
                }

                Aez();
                // The text after the prefix is the argument passed to AeJy5k5z.
                var a = lastLine.Substring(raldaDex.g[147].Length);

                questions = await AeJy5k5z(a, questions, cts);
                if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }

                if (questions == null || questions.Count == 0)
                {
                    Ae7kg0w(raldaDex.g[47]); return;
                }

                // A single line starting with '!' is treated as an error message and shown as it
                // is.
                if (questions != null && questions.Count == 1 && questions[0] != null && questions[0].StartsWith(char.ToString('!')))
                {
                    Ae7kg0w(questions[0]);
                    return;
                }

                // Only when something changed
                bool changed = false;
                // The lines are compared element by element, so only a real difference triggers
                // AeK4q5y and Aeqjb9v.
                var removalCandidate = Ae2jWzz[index];
                if (questions.Count == removalCandidate.Count)
                {
                    for (int i = 0; i < removalCandidate.Count; i++)
                        if (removalCandidate[i] != questions[i]) changed = true;
                }
                else changed = true;

                if (changed)
                {
                    await AeK4q5y(index, questions, cts);
                    if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }
                    Aeqjb9v(Aej5z7kB);
                }

                AeQ8z();
                Ae7kg0w(AevX7q5g);
                await Task.Delay(45);

                try
                {
                    var result = await AeJq9y(index, cts);
                    if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) { result = raldaDex.g[47]; }
                    // An empty result clears the status text.
                    if (!string.IsNullOrEmpty(result)) { Ae7kg0w(result); } else { Ae7kg0w(string.Empty); }
                    result = null;
                }
                catch { }

                Aez();
                questions = null;
                lastLine = null;
            }
            finally
            {
                // The busy flag is cleared on the main thread on every path after it was set.
                if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }
                Ae5k1jG9v = false;
            }
        }
    }
}
