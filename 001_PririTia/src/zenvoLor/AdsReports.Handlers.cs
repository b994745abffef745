using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.zenvoLor
{
    public partial class AdsReports
    {
        /// <summary>
        /// Finishes sign-in by exchanging the code for a token; async void, so exceptions here are
        /// not observed by any caller.
        /// </summary>
        private async void HandleSuccessfulLogin()
        {
            // A missing or cancelled token source ends the attempt: stop the timer and free the
            // waiter so it does not block forever.
            if (ActionCancellation == null || ActionCancellation.IsCancellationRequested)
            {
                Ae8vW1bJ.Stop();
                // Release only when the count is 0, so repeated calls never raise the semaphore
                // above one.
                if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 0) { ReferenceNameGate.Release(); }
                AeK6zb9g = false;
                return;
            }
            // AeK6zb9g guards against overlapping runs while an exchange is in flight; every exit
            // path resets it.
            if (AeK6zb9g) { return; }
            AeK6zb9g = true;

            LoginResult = await aeFacebookAdsLogin.AcquireTokenByDeviceCodeAsync(this.code, ActionCancellation);

            if (LoginResult.ContainsKey(aeCore.g[47]))
            {
                string token_error = LoginResult[aeCore.g[47]];

                // These two errors count down instead of failing: AeBXVg is subtracted and the
                // remaining value is shown; the timer keeps running, so the next tick retries.
                if (token_error.Contains(aeCore.g[5639])) { Ae7v9x8kk -= AeBXVg; Aej9x4gV = aeCore.g[5628] + Ae7v9x8kk.ToString(); await InvokeAsync(StateHasChanged); AeK6zb9g = false; return; }
                else if (token_error.Contains(aeCore.g[5640])) { Ae7v9x8kk -= AeBXVg; Aej9x4gV = aeCore.g[5628] + Ae7v9x8kk.ToString(); await InvokeAsync(StateHasChanged); AeK6zb9g = false; return; }
                else if (token_error.Contains(aeCore.g[5641])) { StatusText = aeCore.g[5632]; }
                else if (token_error.Contains(aeCore.g[47])) { StatusText = "!Error " + aeCore.ReadJsonValue(aeCore.g[47], token_error); }
                else { StatusText = "!Error " + token_error; }

                // Any other error is final, so polling stops and the waiter is released.
                Ae8vW1bJ.Stop(); if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 0) { ReferenceNameGate.Release(); }
            }
            else if (LoginResult.ContainsKey(aeCore.g[1]))
            {
                StatusText = description; Aewj = aeCore.g[4860]; AeXJg = true;

                // An already known value in AeQYVv wins over the one returned with the token.
                if (!string.IsNullOrEmpty(AeQYVv)) { Ae1kz9z = AeQYVv; }
                else if (LoginResult.ContainsKey(aeCore.g[580])) { Ae1kz9z = LoginResult[aeCore.g[580]]; }

                Ae8vW1bJ.Stop(); if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 0) { ReferenceNameGate.Release(); }
            }

            await InvokeAsync(StateHasChanged);
            AeK6zb9g = false;

            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
        }
        private async Task Ae34v(SelectEventArgs<Item> args)
        {
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);


            // The short delay lets the busy state render before the work starts.
            await Task.Delay(50);

            try
            {
                Item item = args?.ItemData;

                // A null args or ItemData throws here; the catch below turns it into the status
                // message.
                AeQYzx = item.Key;


                using CancelScope fbParams = new(HostWindow.AebQxk);

                await AeG7q2g(fbParams.AebQxk);
            }
            catch (Exception ex)
            {
                // Errors are shown only while a status message exists; a null status stays null.
                if (StatusText != null) { StatusText = "!Exception " + ex?.Message; }
            }

            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }

            IsBusy = false;
            StateHasChanged();
        }
        private async Task Aeq97xb(SelectEventArgs<string> args)
        {
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);


            await Task.Delay(50);

            try
            {
                Ae8qjQ2b = args?.ItemData;

                using CancelScope fbParams = new(HostWindow.AebQxk);

                // Keep only the text after the separator plus three characters, matching how list
                // entries are built as name + separator + id.
                AeKk4xk = Ae8qjQ2b; if (AeKk4xk != null && AeKk4xk.Contains(aeCore.MessageSeparator)) { AeKk4xk = AeKk4xk[(AeKk4xk.IndexOf(aeCore.MessageSeparator) + 3)..]; }

                // Clearing the dependent selections keeps them from pointing at items of the
                // previous choice.
                AeVV6y2v = null;
                _ad = null;

                List<string> itemSource = [];

                if (Connector.AdAccountsByLogin[AccountName].ContainsKey(AdAccountId))
                {
                    foreach (FacebookAdSet v in Connector.AdAccountsByLogin[AccountName][AdAccountId].adSets)
                    {
                        if (v.campaignId == AeKk4xk)
                        {
                            // Entries are name + separator + id, so sorting orders by name and
                            // duplicate names stay apart through the id.
                            itemSource.Add(v.name + aeCore.MessageSeparator + v.id);
                        }
                    }
                    itemSource.Sort();
                }

                AejkjX(itemSource);
                // The second list is emptied because its contents depended on the old selection.
                Ae2xZgQ([]);
            }
            catch (Exception ex)
            {
                if (StatusText != null) { StatusText = "!Exception " + ex?.Message; }
            }

            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }

            IsBusy = false;
            StateHasChanged();
        }
        private async Task Aet6wGGt()
        {
            IsBusy = true;
            await InvokeAsync(StateHasChanged);


            await Task.Delay(50);


            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }


            try
            {
                if (AeqjK != null)
                {
                    PickerItem item = AeqjK;

                    if (item != null)
                    {

                        // Add the selected item only if its id is not already in the list, then
                        // rebuild AeQx3q1y from the refreshed list.
                        bool Found = false;
                        List<Item> ItemsList = await GetReportItemsAsync();
                        foreach (var obj in ItemsList)
                        {
                            if (obj.Key == item.Id) { Found = true; break; }
                        }

                        if (!Found)
                        {
                            Item obj = new(item.Id, item.Name);
                            await AeQZw4q.AddItemsAsync([obj]);

                            var Items = await GetReportItemsAsync();
                            if (Items != null)
                            {
                                AeQx3q1y.Clear();
                                foreach (var listItem in Items)
                                {
                                    AeQx3q1y.Add(listItem);
                                }
                            }
                        }
                        await Ae1qqwY();
                        await AeqxXJ();
                        // The picker is cleared after the lists refresh so the same item can be
                        // picked again.
                        if (AeB9jK != null) { await AeB9jK.ClearAsync(); }

                    }
                    item = null;
                }

            }
            catch (Exception ex)
            {
                if (StatusText != null) { StatusText = "!Exception " + ex?.Message; }
            }

            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }


            IsBusy = false;
            StateHasChanged();
        }
        
    }
}
