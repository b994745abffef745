/*
 * Part of the Aek6wZv class that runs text-driven actions. One handler reacts to the current AeGQ
 * value, may ask for a URL in a dialog, and passes the resolved text to Ae4qxQ4v. Another opens
 * one PopupWindow per URL and waits for it to finish. Two more run jobs on the indices from Aeqq
 * through Aeqq8v or Aekj. State is shared through raldaDex: Ae7vQwQ keys registered popups by URL,
 * and AejBGz/AeXqXW hold the split URL. Before touching instance state, the methods await Aek3zyz
 * whenever AexVY1g is false.
 */
using MimeKit;
using Syncfusion.Blazor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using static PririTia.raldaDex;
using Application = System.Windows.Forms.Application;
using Binding = System.Windows.Data.Binding;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;
using Label = System.Windows.Controls.Label;
using MouseEventHandler = System.Windows.Input.MouseEventHandler;
using Timer = System.Timers.Timer;
using UserControl = System.Windows.Controls.UserControl;
using Window = System.Windows.Window;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Because it is async void, a failure never reaches a caller; the outer catch swallows it.
        /// It returns early when Ae1v5qyK.Ae1xW6wz is set, or when AeGQ is null or equal to
        /// AeJQQ4g. Otherwise it clears AeJGJ2k, resolves the text and forwards it to Ae4qxQ4v.
        /// </summary>
        private async void Aef7FeyZ()
        {
            // Defer heavy work: Give initialization a chance to complete.
            await Task.Delay(1);

            if (Ae1v5qyK.Ae1xW6wz)
            {
                return;
            }

            try
            {
                // Aev5qw(null) runs before the AeGQ checks, so it happens even when the method
                // then returns early.
                Aev5qw(null);
                if (this.AeGQ == null || this.AeGQ == this.AeJQQ4g)
                {
                    return;
                }

                // Local copy of AeGQ. Later branches may replace it with a URL or AeJQQ4g, and its
                // final value is what Ae4qxQ4v receives.
                string clipboardData = this.AeGQ;
                this.AeJGJ2k.Clear();
                Ae7jgj9g();

                // Only text equal to AeXZB4z opens the URL dialog; any other text is reported
                // through Ae4jy5qj and forwarded unchanged. If cancellation was already requested,
                // clipboardData keeps the AeXZB4z value and is forwarded as is.
                if (clipboardData == this.AeXZB4z)
                {
                    this.Ae1v5qyK.Ae4jy5qj(raldaDex.g[114]);
                    if (!raldaDex.Ae1v5qyK.Ae0kZVJ.IsCancellationRequested)
                    {
                        try
                        {
                            // The scope is built from Ae1v5qyK.Ae0kZVJ, and its AeB5zw7v is passed
                            // to every awaited call below, so they all observe the same
                            // cancellation.
                            using (var scope = new Ae1kKQk(Ae1v5qyK.Ae0kZVJ))
                            {
                                await this.Ae3q6b8bj(scope.AeB5zw7v);

                                string? url = null;
                                var dialog = new Aej1xjq(null);

                                dialog.ShowDialog();
                                if (dialog.DialogResult == DialogResult.OK)
                                {
                                    url = dialog.AejWzq();
                                    // An OK with an empty entry falls back to AejbWx.Ae8j0vZ3j.
                                    if (string.IsNullOrEmpty(url))
                                    {
                                        url = this.AejbWx.Ae8j0vZ3j;
                                    }

                                    // When Ae0q3k9w0w returns true, a two-part message is shown
                                    // and the text reverts to AeJQQ4g. Otherwise the URL goes to
                                    // Ae3qJk2x with an empty label list, Ae3g4z2q runs, and the
                                    // URL itself is forwarded.
                                    if (this.AejbWx.Ae0q3k9w0w(url))
                                    {
                                        this.Ae1v5qyK.Aej1wjg(raldaDex.g[115], raldaDex.g[116]);
                                        clipboardData = this.AeJQQ4g;
                                    }
                                    else
                                    {
                                        List<List<string>> clipboardLabels = new();
                                        await this.AejbWx.Ae3qJk2x(url, clipboardLabels, scope.AeB5zw7v);
                                        await this.AejbWx.Ae3g4z2q(scope.AeB5zw7v);

                                        clipboardData = url;
                                    }
                                }
                                else
                                {
                                    // Closing the dialog without OK forwards AeJQQ4g instead of
                                    // the original text.
                                    clipboardData = this.AeJQQ4g;
                                }
                            }
                        }
                        catch
                        {
                            // NOOP
                        }
                    }
                }
                else
                {
                    this.Ae1v5qyK.Ae4jy5qj(raldaDex.g[117] + clipboardData);
                }

                // Ensures the Aek3zyz wait has completed before Ae4qxQ4v is called.
                if (!AexVY1g) await Aek3zyz;
                Ae4qxQ4v(clipboardData);
                clipboardData = null;
            }
            catch
            {
                // NOOP
            }
        }

        /// <summary>
        /// Shows a PopupWindow for url and waits until its AejGZ7g completes or cts is cancelled,
        /// then returns the popup's AeJ1jG8j through the Ae4jYzk field. After cancellation or an
        /// exception, it returns whatever Ae4jYzk already held.
        /// </summary>
        private async Task<List<string>> Ae1k7gk1w(string url, List<string> items, CancellationTokenSource cts, double width, double height)
        {
            if (!AexVY1g) await Aek3zyz;

            PopupWindow popup = null;
            // Saved so the finally block can restore the mode on every path.
            string previousMode = this.Ae5kXb5q;

            try
            {
                this.Ae5kXb5q = raldaDex.g[103];
                this.Ae1v5qyK.Ae4jy5qj(raldaDex.g[104] + url);
                raldaDex.AeQwVv(raldaDex.g[105] + url);

                // Splits at the first colon: "ab:cd:ef" gives AejBGz "ab" and AeXqXW "cd:ef".
                // Without a colon, AejBGz is null and AeXqXW is the whole url.
                if (url.Contains(':'))
                {
                    raldaDex.AejBGz = url.Substring(0, url.IndexOf(':'));
                    raldaDex.AeXqXW = url.Substring(url.IndexOf(':') + 1);
                }
                else
                {
                    raldaDex.AejBGz = null;
                    raldaDex.AeXqXW = url;
                }

                // A popup already registered for the same url is cancelled, closed and dropped, so
                // a new call replaces the earlier window for that key. When that entry is the only
                // one, Clear and TryRemove have the same effect.
                if (raldaDex.Ae7vQwQ.ContainsKey(url))
                {
                    if (!raldaDex.Ae7vQwQ[url].AeB5zw7v.IsCancellationRequested)
                    {
                        raldaDex.Ae7vQwQ[url].AeB5zw7v.Cancel();
                    }
                    raldaDex.Ae7vQwQ[url].Close();
                    if (raldaDex.Ae7vQwQ.Count == 1)
                    {
                        raldaDex.Ae7vQwQ.Clear();
                    }
                    else
                    {
                        raldaDex.Ae7vQwQ.TryRemove(url, out var _);
                    }
                }

                // A null items list becomes an empty list before the PopupWindow is constructed.
                if (items == null)
                {
                    popup = new PopupWindow(this, url, new List<string>(), cts);
                }
                else
                {
                    popup = new PopupWindow(this, url, items, cts);
                }

                // TryAdd does not overwrite. If an entry for url appeared meanwhile, this popup
                // stays unregistered, and the identity check in the finally block leaves that
                // other entry alone.
                raldaDex.Ae7vQwQ.TryAdd(url, popup);

                if (popup != null)
                {
                    popup.Show();
                    float myscreenWidth = popup.AutoScaleDimensions.Width;
                    float myscreenHeight = popup.AutoScaleDimensions.Height;
                    // Scales by the form's AutoScaleDimensions. For example, width 140 with a
                    // Width dimension of 7 gives 140 * 7 / 7 = 140 pixels; height is divided by 15
                    // in the same way.
                    popup.Width = (int)(width * myscreenWidth / 7);
                    popup.Height = (int)(height * myscreenHeight / 15);

                    this.Ae1v5qyK.Ae5vqq();

                    // Cooperative wait: keep the UI thread responsive while the popup window is populating.
                    await popup.AejGZ7g.WaitAsync(cts.Token);

                    if (!AexVY1g) await Aek3zyz;
                    this.Ae4jYzk = popup.AeJ1jG8j;
                }
            }
            catch (Exception ex)
            {
                // Cancellation only sets the g[48] status. Any other exception is also logged
                // through AeQb0kK, with its message appended after Aekbg1g.
                if (cts.IsCancellationRequested)
                {
                    if (this.Ae3j5bwB != null) this.Ae3j5bwB.AevGqv = raldaDex.g[48];
                    raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[48]);
                }
                else
                {
                    if (this.Ae3j5bwB != null) this.Ae3j5bwB.AevGqv = "!Exception " + raldaDex.g[106] + raldaDex.Aekbg1g + ex?.Message;
                    raldaDex.AeQb0kK(raldaDex.g[106], ex);
                    raldaDex.Ae1v5qyK.Ae4jy5qj("!Exception " + raldaDex.g[106] + raldaDex.Aekbg1g + ex?.Message);
                }
            }
            finally
            {
                if (!AexVY1g) await Aek3zyz;

                // Keeps the reference after popup is set to null, so the registry check below can
                // compare identities.
                PopupWindow ownPopup = popup;
                if (popup != null)
                {

                    try
                    {
                        popup.Close();
                        popup = null;
                    }
                    catch
                    {
                        //NOOP
                    }
                }

                // Removes the entry only while it is still this popup, so a popup for the same url
                // opened by a later call stays registered.
                if (ownPopup != null && raldaDex.Ae7vQwQ.TryGetValue(url, out PopupWindow registered) && registered == ownPopup)
                {
                    raldaDex.Ae7vQwQ.TryRemove(url, out var _);
                }

                this.Ae5kXb5q = previousMode;
            }

            return this.Ae4jYzk;
        }
        /// <summary>
        /// Clears Aev5qw with an empty string, then runs Aeqq8v on the indices from Aeqq and writes
        /// a non-empty result back through Aev5qw. An empty result leaves the cleared value in
        /// place. Aej9y is set whenever the job returns without throwing, even with an empty
        /// result.
        /// </summary>
        private async Task Aekk(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;

            if (!AexVY1g) await Aek3zyz;

            string fileContent = null;

            // With no AeGQ nothing runs and Aev5qw receives raldaDex.g[147] instead.
            if (string.IsNullOrEmpty(this.AeGQ))
            {
                Aev5qw(raldaDex.g[147]);
                return;
            }

            // Ae7k9kZv is cleared before the job starts; neither method here sets it back.
            this.Ae7k9kZv = false;

            Aev5qw(string.Empty);

            var selectedIndices = Aeqq();

            fileContent = await Aeqq8v(selectedIndices, cts);

            if (!AexVY1g) await Aek3zyz;

            if (!string.IsNullOrEmpty(fileContent))
            {
                Aev5qw(fileContent);
            }

            this.Aej9y = true;
        }

        /// <summary>
        /// Prepares the same way as Aekk, but the AeGQ check runs before the Aek3zyz wait. The row
        /// numbers returned by Aekj are marked as selected in Ae2q1z4kX, then Ae3q6b8bj and Ae8z
        /// run.
        /// </summary>
        private async Task Aek3(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;

            if (string.IsNullOrEmpty(this.AeGQ))
            {
                this.Aev5qw(raldaDex.g[147]);
                return;
            }

            if (!AexVY1g) await Aek3zyz;

            this.Ae7k9kZv = false;
            this.Aev5qw(string.Empty);
            List<int> selectedIndices = Aeqq();

            List<int> selectedRows = await this.Aekj(selectedIndices, cts);
            // AeyX3z is reset to -1 before the returned rows are selected.
            this.AeyX3z = -1;
            try
            {
                foreach (var row in selectedRows)
                {
                    // Rows at or beyond Count are skipped. Any exception in the loop is swallowed
                    // and stops the marking of the remaining rows.
                    if (row < Ae2q1z4kX.Count) Ae2q1z4kX[row].IsSelected = true;
                }
            }
            catch
            {
                //NOOP
            }
            // Receives the caller's cts, so the same cancellation reaches this step.
            await Ae3q6b8bj(cts);

            if (!AexVY1g) await Aek3zyz;

            this.Ae8z();

        }
    }
}
