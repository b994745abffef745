/*
 * A Blazor page component manages the saved accounts of a connector. It lists them, adds or
 * re-authorizes one through a browser login, deletes one, or marks one as the default. On first
 * render it fills AccountList from AdsConnector. Go runs the selected action under a
 * CancellationScope built from the popup window's oauthCancel and keeps that source in stopWaiting
 * so Goto or LoginStep can abort it. The login goes Go → AuthorizeAsync → RunLoginAsync: the
 * browser opens, a token is awaited, then the code pauses on editConfirmationWait until LoginStep
 * confirms a reference name. All of these share the result dictionary: key g[47] carries an error
 * or cancel message, g[580] the account name and g[33] the reference name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
namespace PririTia.brabeBex
{
    [Route("/googleadwords/accounts")]
    public partial class Accounts : ComponentBase
    {
        /// <summary>
        /// Used only in OnInitialized to turn the current URI into the key of this page's popup
        /// window.
        /// </summary>
        [Inject]
        NavigationManager nm { get; set; }

        /// <summary>
        /// The current URI with its base URI replaced by raldaDex.g[59]; it is the key looked up in
        /// raldaDex.popupWindows.
        /// </summary>
        string dialogId;
        string helpPage = raldaDex.g[5804];
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even an unchanged one. It starts
        /// true, so Go, Goto (apart from Cancel) and LoginStep (apart from its cancel tag) ignore
        /// input until the first render has loaded the accounts.
        /// </summary>
        internal bool IsBusy { get { return busy; } set { busy = value; OnPropertyChanged(); } }
        bool busy = true;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so property setters can call this
        /// with no argument; a null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Replaced by the popup window's own list when a window is registered under dialogId.
        /// </summary>
        List<string> primaryKeyList = new();
        ObservableCollection<string> PkeyList { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Serves as the status line: actions reset it to the static default text and write
        /// messages or exception text into it, and ErrorIconStyle picks an icon by comparing
        /// against it.
        /// </summary>
        public string Description { get; set; } = description;

        /// <summary>
        /// Like the other backing-field properties below, the setter raises PropertyChanged only
        /// when the value differs from the stored one.
        /// </summary>
        string text
        {
            get
            {
                return text_;

            }
            set
            {
                if (value != text_)
                {
                    text_ = value;
                    OnPropertyChanged();
                }
            }

        }

        string text_;

        /// <summary>
        /// Arrays are compared by reference here, so assigning a new array with the same contents
        /// still counts as a change and raises PropertyChanged.
        /// </summary>
        string[] lastCode
        {
            get
            {
                return lastCode_;

            }
            set
            {
                if (value != lastCode_)
                {
                    lastCode_ = value;
                    OnPropertyChanged();
                }
            }

        }

        string[] lastCode_;

        static string description = "Accounts available in this connector";
        protected override void OnInitialized()
        {
            // When no window is registered under this key, cw stays null and primaryKeyList keeps
            // its empty list.
            dialogId = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.popupWindows.ContainsKey(dialogId))
            {
                cw = raldaDex.popupWindows[dialogId];
                primaryKeyList = cw.primaryKeyList;
            }
        }

        /// <summary>
        /// Starts at count 0 with a maximum of 1, so WaitAsync in RunLoginAsync blocks until
        /// LoginStep releases it once.
        /// </summary>
        SemaphoreSlim editConfirmationWait = new(0, 1);
        /// <summary>
        /// Set by Go to the running scope's token source and reset to null in Go's finally block;
        /// Goto and LoginStep cancel it to end a pending login wait.
        /// </summary>
        CancellationTokenSource stopWaiting;
        private PopupWindow cw;
        /// <summary>
        /// Once the UI has been rendered for the first time, load the saved accounts.
        /// <param name="isInitial">This is just to show it is the first AfterRender</param>
        /// </summary>
        /// <returns></returns>
        protected override async Task OnAfterRenderAsync(bool isInitial)
        {
            if (isInitial)
            {
                IsBusy = true;
                try
                {
                    // Exceptions from LoadAccounts are swallowed so the finally block still clears
                    // the busy state and re-renders.
                    try
                    {
                        LoadAccounts();
                    }
                    catch { }
                }
                finally
                {
                    // Code may be running off the UI thread at this point; awaiting
                    // raldaDex.uiContext returns to it before state is changed and a render is
                    // requested.
                    if (!raldaDex.isUiThread)
                    {
                        await raldaDex.uiContext;
                    }
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// Shared outcome of a login. AuthorizeAsync clears it, RunLoginAsync replaces it with the
        /// token result, and LoginStep and Goto add a cancel message under g[47].
        /// </summary>
        internal Dictionary<string, string> result = new();
        /// <summary>
        /// The cancel tag (g[4868]) is handled before the IsBusy check because IsBusy is true while
        /// the token wait runs. The confirm tag (g[4869]) needs IsBusy false, which RunLoginAsync
        /// sets just before it blocks on editConfirmationWait.
        /// </summary>
        private async Task LoginStep(object tag)
        {
            Description = Accounts.description;
            if (tag.Equals(raldaDex.g[4868]))
            {
                if (result.ContainsKey(raldaDex.g[47]))
                {
                    result[raldaDex.g[47]] = raldaDex.g[48];
                }
                else
                {
                    result.Add(raldaDex.g[47], raldaDex.g[48]);
                }
                if (stopWaiting != null && !stopWaiting.IsCancellationRequested)
                {
                    stopWaiting.Cancel();
                }
                return;
            }
            if (IsBusy)
            {
                return;
            }
            // A confirm with an empty refname is ignored. Otherwise refname is stored as the
            // account name under g[580].
            if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(refname))
            {
                if (result.ContainsKey(raldaDex.g[580]))
                {
                    result[raldaDex.g[580]] = refname;
                }
                else
                {
                    result.Add(raldaDex.g[580], refname);
                }
                // Release runs only when the count is 0. With a maximum count of 1, releasing an
                // already released semaphore would throw SemaphoreFullException.
                if (editConfirmationWait != null && editConfirmationWait.CurrentCount == 0)
                {
                    editConfirmationWait.Release();
                }
                return;
            }
            if (!raldaDex.isUiThread)
            {
                await raldaDex.uiContext;
            }
        }
        /// <summary>
        /// "Cancel" is checked before IsBusy so the user can always leave. During a login it only
        /// aborts the wait and leaves the window open; otherwise it cancels the window's
        /// oauthCancel and closes the window.
        /// </summary>
        public async Task Goto(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                if (loginPending)
                {
                    if (result.ContainsKey(raldaDex.g[47]))
                    {
                        result[raldaDex.g[47]] = raldaDex.g[48];
                    }
                    else
                    {
                        result.Add(raldaDex.g[47], raldaDex.g[48]);
                    }
                    if (stopWaiting != null && !stopWaiting.IsCancellationRequested)
                    {
                        stopWaiting.Cancel();
                    }
                    return;
                }
                // Cancels only a source that exists and has not already been cancelled.
                if (!(cw.oauthCancel == null || cw.oauthCancel.IsCancellationRequested))
                {
                    cw.oauthCancel.Cancel();
                }
                await cw.CloseAsync();
                if (!raldaDex.isUiThread)
                {
                    await raldaDex.uiContext;
                }
                return;
            }
            if (IsBusy)
            {
                return;
            }

            Description = Accounts.description;
            // "Help" opens the help page named by helpPage in the browser, and "OK" closes the
            // popup. Any other tag only resets Description.
            if (tag.Equals("Help"))
            {
                raldaDex.OpenBrowser("https://help.priritia.com/function/" + helpPage + raldaDex.helpSuffix);
            }
            else if (tag.Equals("OK"))
            {
                await cw.CloseAsync();
            }
            if (!raldaDex.isUiThread)
            {
                await raldaDex.uiContext;
            }
        }
        public async Task Go(object tag)
        {

            if (IsBusy)
            {
                return;
            }

            Description = Accounts.description;
            // IsBusy is set first so repeated clicks return early. The render request and the
            // short delay give the busy state a chance to show before the long work starts.
            IsBusy = true;
            await InvokeAsync(StateHasChanged);

            await Task.Delay(50); // This is to force StateHasChanged
            try
            {
                try
                {
                    // stopWaiting takes the scope's source for the length of the using block, so
                    // Cancel and LoginStep abort this run rather than the window's source itself.
                    using (var scope = new CancellationScope(cw.oauthCancel))
                    {
                        stopWaiting = scope.oauthCancel;
                        // Tag g[4850] adds a new account: AuthorizeAsync gets no name and no
                        // reference, and the account name comes from result key g[580].
                        if (tag.Equals(raldaDex.g[4850]))
                        {
                            raldaDex.usageLog.Add(raldaDex.g[4851]);
                            string account = null;
                            var res = await AuthorizeAsync(null, null, scope.oauthCancel);
                            if (res.ContainsKey(raldaDex.g[580]))
                            {
                                account = res[raldaDex.g[580]];
                            }
                            // An error under g[47] takes priority. With no error but no account
                            // name, a fixed message (g[4852]) is shown; otherwise the tokens are
                            // saved and the list reloads.
                            if (res.ContainsKey(raldaDex.g[47]))
                            {
                                Description = res[raldaDex.g[47]];
                            }
                            else if (string.IsNullOrEmpty(account))
                            {
                                Description = raldaDex.g[4852];

                            }
                            else
                            {
                                AdsConnector.SaveAccount(account, res);
                                LoadAccounts();

                            }

                        }
                        else if (tag.Equals(raldaDex.g[4853]))
                        {
                            raldaDex.usageLog.Add(raldaDex.g[4854]);

                            if (string.IsNullOrEmpty(accName))
                            {
                                Description = raldaDex.g[4855];
                                // A return inside the try still runs the finally block, so IsBusy
                                // is cleared and stopWaiting reset.
                                return;
                            }
                            string account = accName;
                            // Hex string of AdsConnector.ComputeHash over accName followed by
                            // g[22]. It becomes newRefname, so AuthorizeAsync appends it to the
                            // login URL and RunLoginAsync stores it under g[33].
                            string hash = raldaDex.ToHexString(AdsConnector.ComputeHash(account + raldaDex.g[22]));

                            var res = await AuthorizeAsync(account, hash, scope.oauthCancel);

                            if (res.ContainsKey(raldaDex.g[47]))
                            {
                                Description = res[raldaDex.g[47]];
                            }
                            else if (string.IsNullOrEmpty(account))
                            {
                                Description = raldaDex.g[4852];

                            }
                            else
                            {
                                AdsConnector.SaveAccount(account, res);
                                LoadAccounts();


                            }

                        }
                        else if (tag.Equals(raldaDex.g[4856]))
                        {
                            raldaDex.usageLog.Add(raldaDex.g[4857]);
                            if (string.IsNullOrEmpty(accName))
                            {
                                Description = raldaDex.g[4855];
                                return;
                            }
                            AdsConnector.DeleteAccount(accName);
                            LoadAccounts();
                            accName = null;
                        }
                        else if (tag.Equals(raldaDex.g[4858]))
                        {
                            raldaDex.usageLog.Add(raldaDex.g[4859]);
                            if (string.IsNullOrEmpty(accName))
                            {
                                Description = raldaDex.g[4855];
                                return;
                            }
                            AdsConnector.SetDefaultAccount(accName);
                            LoadAccounts();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Exception text replaces Description only when Description is not null.
                    if (Description != null)
                    {
                        Description = "!Exception " + e?.Message;
                    }
                }
            }
            finally
            {
                // Cleared so a later Cancel or LoginStep no longer targets this run's source.
                stopWaiting = null;

                if (!raldaDex.isUiThread)
                {
                    await raldaDex.uiContext;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }
        string accName
        {
            get
            {
                return accName_;
            }
            set
            {
                if (value != accName_)
                {
                    accName_ = value;
                    OnPropertyChanged();
                }
            }
        }
        string accName_;
        /// <summary>
        /// True while AuthorizeAsync runs a login; Goto's Cancel then aborts the login instead of
        /// closing the window.
        /// </summary>
        bool loginPending
        {
            get
            {
                return loginPending_;
            }
            set
            {
                if (value != loginPending_)
                {
                    loginPending_ = value;
                    OnPropertyChanged();
                }
            }
        }
        bool loginPending_;

        /// <summary>
        /// RunLoginAsync swaps the values g[4860] and g[4861] between step1Color and step2Color to
        /// mark the active step; loginUrlEnabled and refnameEnabled switch in step with them.
        /// </summary>
        string step1Color
        {
            get
            {
                return step1Color_;
            }
            set
            {
                if (value != step1Color_)
                {
                    step1Color_ = value;
                    OnPropertyChanged();
                }
            }
        }
        string step1Color_ = raldaDex.g[4860];
        bool loginUrlEnabled
        {
            get
            {
                return loginUrlEnabled_;
            }
            set
            {
                if (value != loginUrlEnabled_)
                {
                    loginUrlEnabled_ = value;
                    OnPropertyChanged();
                }
            }
        }
        bool loginUrlEnabled_ = true;
        string loginUrl
        {
            get
            {
                return loginUrl_;
            }
            set
            {
                if (value != loginUrl_)
                {
                    loginUrl_ = value;
                    OnPropertyChanged();
                }
            }
        }
        string loginUrl_;
        string refname
        {
            get
            {
                return refname_;
            }
            set
            {
                if (value != refname_)
                {
                    refname_ = value;
                    OnPropertyChanged();
                }
            }
        }
        string refname_;
        string step2Color
        {
            get
            {
                return step2Color_;
            }
            set
            {
                if (value != step2Color_)
                {
                    step2Color_ = value;
                    OnPropertyChanged();
                }
            }
        }
        string step2Color_ = raldaDex.g[4861];
        bool refnameEnabled
        {
            get
            {
                return refnameEnabled_;
            }
            set
            {
                if (value != refnameEnabled_)
                {
                    refnameEnabled_ = value;
                    OnPropertyChanged();
                }
            }
        }
        bool refnameEnabled_;
        /// <summary>
        /// When cts is null or already cancelled, returns the empty result with no g[47] entry. For
        /// a new account Go then finds no name and shows g[4852]. The key-value map must hold both
        /// g[46] and g[39], else message g[4862] is returned.
        /// </summary>
        private async Task<Dictionary<string, string>> AuthorizeAsync(string accountName, string newRefname, CancellationTokenSource cts)
        {
            result.Clear();
            if (cts == null || cts.IsCancellationRequested)
            {
                return result;
            }
            Dictionary<string, string> kvmap = AdsConnector.getKeyValueMap();
            if (!kvmap.ContainsKey(raldaDex.g[46]) || !kvmap.ContainsKey(raldaDex.g[39]))
            {
                result.Add(raldaDex.g[47], raldaDex.g[4862]);
                loginPending = false;
                return result;
            }
            // A leading '*' is dropped before the login, so "*abc" becomes "abc".
            if (accountName != null && accountName.StartsWith('*'))
            {
                accountName = accountName.Substring(1, accountName.Length - 1);
            }
            // newRefname is URL-encoded with AdsConnector.encodeOptions and appended after
            // separator g[4863] to the login URL under g[46], which RunLoginAsync opens.
            if (!string.IsNullOrEmpty(newRefname))
            {
                kvmap[raldaDex.g[46]] += raldaDex.g[4863] + raldaDex.UrlEncode(newRefname, AdsConnector.encodeOptions);
            }
            try
            {
                loginPending = true;
                await RunLoginAsync(kvmap, accountName, newRefname, cts);
            }
            catch (Exception exc)
            {
                // Any partial result is discarded so callers see only the exception message.
                result.Clear();
                result.Add(raldaDex.g[47], "!Exception " + raldaDex.g[5805] + raldaDex.separator + exc?.Message);
            }
            // An empty result, for example from a source cancelled before RunLoginAsync started,
            // becomes the g[48] message so callers never mistake it for success.
            if (result.Count == 0)
            {
                result.Add(raldaDex.g[47], raldaDex.g[48]);
            }
            loginPending = false;
            return result;
        }

        /// <summary>
        /// Step 1 shows the login URL (g[46]) and opens it in the browser. After a token arrives,
        /// step 2 settles the account's reference name. WaitForTokenAsync uses
        /// ConfigureAwait(false), so later code may run off the UI thread; that is why InvokeAsync
        /// and the uiContext check follow.
        /// </summary>
        private async Task RunLoginAsync(Dictionary<string, string> kvmap, string accountName, string newRefname, CancellationTokenSource cts)
        {
            if (cts == null || cts.IsCancellationRequested)
            {
                return;
            }
            string au = kvmap[raldaDex.g[46]];




            step1Color = raldaDex.g[4860];
            loginUrlEnabled = true;
            loginUrl = au.ToString();
            step2Color = raldaDex.g[4861];
            refnameEnabled = false;
            if (!string.IsNullOrEmpty(accountName))
            {
                refname = accountName;
            }
            else
            {
                refname = null;
            }
            raldaDex.OpenBrowser(au.ToString());
            await InvokeAsync(StateHasChanged);
            result = await AdsConnector.WaitForTokenAsync(kvmap, cts).ConfigureAwait(false);
            // A token error leaves the page in step 1 and passes the error on in result.
            if (result.ContainsKey(raldaDex.g[47]))
            {
                return;
            }
            step1Color = raldaDex.g[4861];
            loginUrlEnabled = false;
            loginUrl = raldaDex.g[4865];
            step2Color = raldaDex.g[4860];
            refnameEnabled = true;
            // For an existing account the name is already known, so it is written under g[580]
            // with any new reference under g[33], and the confirmation wait is skipped.
            if (!string.IsNullOrEmpty(accountName))
            {
                if (result.ContainsKey(raldaDex.g[580]))
                {
                    result[raldaDex.g[580]] = accountName;
                }
                else
                {
                    result.Add(raldaDex.g[580], accountName);
                }
                if (!string.IsNullOrEmpty(newRefname))
                {
                    if (result.ContainsKey(raldaDex.g[33]))
                    {
                        result[raldaDex.g[33]] = newRefname;
                    }
                    else
                    {
                        result.Add(raldaDex.g[33], newRefname);
                    }
                }
                return;
            }
            if (!string.IsNullOrEmpty(newRefname))
            {
                if (result.ContainsKey(raldaDex.g[33]))
                {
                    result[raldaDex.g[33]] = newRefname;
                }
                else
                {
                    result.Add(raldaDex.g[33], newRefname);
                }
                refname = newRefname;
            }
            else
            {
                // With no reference supplied, one is looked up from the token result; if that is
                // empty too, refname falls back to g[181] below.
                string r = await AdsConnector.GetAccountNameAsync(result, cts).ConfigureAwait(false);
                newRefname = r;
                if (!string.IsNullOrEmpty(newRefname))
                {
                    if (result.ContainsKey(raldaDex.g[33]))
                    {
                        result[raldaDex.g[33]] = newRefname;
                    }
                    else
                    {
                        result.Add(raldaDex.g[33], newRefname);
                    }
                    refname = newRefname;
                }
            }
            if (string.IsNullOrEmpty(refname))
            {
                refname = raldaDex.g[181];
            }
            try
            {
                try
                {
                    // A count of 1 means an earlier LoginStep release is still pending. A fresh
                    // semaphore makes the wait below actually block for this login.
                    if (editConfirmationWait != null && editConfirmationWait.CurrentCount == 1)
                    {
                        editConfirmationWait = new(0, 1);
                    }
                    if (!raldaDex.isUiThread)
                    {
                        await raldaDex.uiContext;
                    }
                    // Clearing IsBusy lets LoginStep's confirm branch pass its busy check while
                    // the user edits refname.
                    IsBusy = false;
                    await InvokeAsync(StateHasChanged);
                    if (editConfirmationWait is not null)
                    {
                        // Cancelling cts makes WaitAsync throw OperationCanceledException. The
                        // empty catch swallows it and the finally block restores the busy state.
                        await editConfirmationWait.WaitAsync(cts.Token);
                    }
                }
                catch { }
            }
            finally
            {
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
            }

            // After the wait, cancellation sets the g[48] message. Otherwise the edited refname,
            // trimmed (for example "  Main  " becomes "Main") or g[181] if blank, becomes the
            // account name under g[580].
            if (cts == null || cts.IsCancellationRequested)
            {
                if (result.ContainsKey(raldaDex.g[47]))
                {
                    result[raldaDex.g[47]] = raldaDex.g[48];
                }
                else
                {
                    result.Add(raldaDex.g[47], raldaDex.g[48]);
                }
            }
            else if (!result.ContainsKey(raldaDex.g[47]))
            {
                // there will always be a refname set
                newRefname = refname?.Trim();
                if (string.IsNullOrWhiteSpace(newRefname))
                {
                    newRefname = raldaDex.g[181];
                }
                if (result.ContainsKey(raldaDex.g[580]))
                {
                    result[raldaDex.g[580]] = newRefname;
                }
                else
                {
                    result.Add(raldaDex.g[580], newRefname);
                }
            }
        }
        /// <summary>
        /// Returns g[4806] for the default text, g[4807] for the waiting text, and g[4808] for
        /// anything else, such as an error or exception message.
        /// </summary>
        public string ErrorIconStyle
        {
            get
            {
                if (Description == Accounts.description)
                {
                    return raldaDex.g[4806];
                }
                else if (Description == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807];
                }
                return raldaDex.g[4808];

            }
        }
        /// <summary>
        /// Rebuilds AccountList in the order AdsConnector.GetAccounts returns. Returns the first
        /// entry with a leading '*' removed, or null when there are no accounts.
        /// </summary>
        string LoadAccounts()
        {
            AccountList.Clear();
            var accountList = AdsConnector.GetAccounts();
            foreach (string s in accountList)
            {
                AccountList.Add(s);

            }
            if (accountList.Count > 0)
            {
                if (accountList[0].StartsWith('*'))
                {
                    return accountList[0].Substring(1, accountList[0].Length - 1);
                }
                else return accountList[0];
            }
            else return null;
        }

        ObservableCollection<string> AccountList { get; set; } = new ObservableCollection<string>();
    }
}
