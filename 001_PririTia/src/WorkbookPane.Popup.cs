/*
 * Opens a popup window for a url, sizes it, and waits for its page to finish, returning the
 * popup's result lines. Every popup is registered in raldaDex.OpenPopups under its url, and an
 * earlier popup for the same url is cancelled and closed first. Whenever raldaDex.Ae8xbQZ is
 * false, the method awaits raldaDex.Ae6k6q7zK at three points: on entry, after the page completes,
 * and during cleanup. Ae7k8xgY is set for the duration of the call and then restored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class WorkbookPane : System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// Opens a popup for url, replacing any already open for it, and waits until it completes or
    /// cts is cancelled. On cancel or error an empty list is returned.
    /// </summary>
    public async Task<List<string>> ShowPopupAsync(string url, double Ae8bQj8y, double AeJWbw, CancellationTokenSource cts, List<string> Ae8kg5g5y = null)
    {
        if (!raldaDex.Ae8xbQZ)
        {
            await raldaDex.Ae6k6q7zK;
        }
        PopupWindow popup = null;
        List<string> result = new List<string>();
        // Saved so that the finally block can restore Ae7k8xgY after success, cancellation or
        // error.
        string previousStatus = Ae7k8xgY;
        double height = AeJWbw;
        try
        {
            Ae7k8xgY = raldaDex.g[103];
            Ae5vj1jK.AeJ3y3jJ(raldaDex.g[104] + url);
            raldaDex.Ae3qwV7k(raldaDex.g[105] + url);

            // Splits at the first colon, so "ab:cd:ef" gives "ab" and "cd:ef"; without a colon,
            // Ae9jy0zz is null and Aex1qBj is the whole url.
            if (url.Contains(':'))
            {
                raldaDex.Ae9jy0zz = url.Substring(0, url.IndexOf(':'));
                raldaDex.Aex1qBj = url.Substring(url.IndexOf(':') + 1);
            }
            else
            {
                raldaDex.Ae9jy0zz = null;
                raldaDex.Aex1qBj = url;
            }

            // The older popup is cancelled and closed before removal, so the TryAdd below finds
            // the key free.
            if (raldaDex.OpenPopups.ContainsKey(url))
            {
                if (!raldaDex.OpenPopups[url].AebQxk.IsCancellationRequested)
                {
                    raldaDex.OpenPopups[url].AebQxk.Cancel();
                }
                raldaDex.OpenPopups[url].Close();
                if (raldaDex.OpenPopups.Count == 1)
                {
                    raldaDex.OpenPopups.Clear();
                }
                else
                {
                    raldaDex.OpenPopups.TryRemove(url, out PopupWindow ignore);
                }
            }

            // A null Ae8kg5g5y becomes a new empty list.
            if (Ae8kg5g5y is null)
            {
                popup = new PopupWindow(this, url, new List<string>(), cts);
            }
            else
            {
                popup = new PopupWindow(this, url, Ae8kg5g5y, cts);
            }

            raldaDex.OpenPopups.TryAdd(url, popup);
            if (popup != null)
            {
                popup.Show();
                var scaleWidth = popup.AutoScaleDimensions.Width;
                var scaleHeight = popup.AutoScaleDimensions.Height;

                // With Ae8bQj8y 80 and a scale width of 14, the width is 80 * 14 / 7 = 160; the
                // height divides by 15 in the same way.
                popup.Width = (int)(Ae8bQj8y * scaleWidth / 7);
                popup.Height = (int)(height * scaleHeight / 15);

                await Ae5vj1jK.Ae5kk0g();
                // WaitAsync throws once cts is cancelled, which sends control to the catch block
                // and leaves result as the empty list.
                await popup.PageDone.WaitAsync(cts.Token);

                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                AeJYqK = popup.ResultLines;
                result = AeJYqK;
            }
        }
        catch (Exception ex)
        {
            // Cancellation is recognised by checking cts, not by the exception type.
            if (cts.IsCancellationRequested)
            {
                if (EditedQuery != null)
                {
                    EditedQuery.ResultMessage = raldaDex.g[48];
                }
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
            }
            else
            {
                if (EditedQuery != null)
                {
                    EditedQuery.ResultMessage = "!Exception " + raldaDex.g[106] + raldaDex.MessageSeparator + ex.Message;
                }
                raldaDex.Ae1qBky(raldaDex.g[106], ex);
                raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[106] + raldaDex.MessageSeparator + ex.Message);
            }
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            // Kept because popup is set to null after Close but is still needed for the registry
            // check.
            PopupWindow ownPopup = popup;
            if (popup != null)
            {
                try
                {
                    popup.Close();
                    popup = null;
                }
                catch { }
            }

            // Removes the entry only if it still maps to this popup, so a newer popup registered
            // under the same url by another call stays open.
            if (ownPopup != null && raldaDex.OpenPopups.TryGetValue(url, out PopupWindow registered) && registered == ownPopup)
            {
                raldaDex.OpenPopups.TryRemove(url, out PopupWindow ignore);
            }
            Ae7k8xgY = previousStatus;
        }
        return result;
    }
}
