/*
 * Handlers for a Blazor component's selection, token-input, item-adding and reload events. Most
 * handlers follow one pattern: set IsBusy and re-render, pause briefly, do their work inside a
 * CancelScope built from HostWindow.AebQxk, and prefix any exception message into StatusText. In
 * their finally block they await raldaDex.Ae6k6q7zK whenever raldaDex.Ae8xbQZ is false, then clear
 * IsBusy and re-render. Account and query selections strip one leading '*' from the chosen name
 * before calling AeXXk4j. GetItemsAsync supplies the current item list that AddSelectedItemAsync
 * checks for duplicates.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.quameMex
{
    public partial class PageInsights : ComponentBase
    {
        private async Task<List<Item>> GetItemsAsync()
        {
            // The list is not read until the task behind raldaDex.Ae6k6q7zK is done, unless
            // raldaDex.Ae8xbQZ is already true.
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            List<Item> items = this.AeQx3q1y.ToList();
            // When AeQZw4q exists, its data list replaces the AeQx3q1y copy entirely, and a null
            // data list gives an empty result.
            if (this.AeQZw4q != null)
            {
                IEnumerable<Item> data = this.AeQZw4q.GetDataList();
                items = (data == null) ? new List<Item>() : data.ToList();
            }
            return items;
        }

        private async Task OnItemSelected(SelectEventArgs<string> args)
        {
            // StatusText is reset before work starts, so the catch block sees a non-null value
            // unless description is null.
            this.StatusText = description;
            this.Ae8qYxX = args?.ItemData;
            this.IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // The short await lets the busy state just rendered appear before the handler
            // continues.
            await Task.Delay(50);
            try
            {
                using (CancelScope access = new CancelScope(HostWindow.AebQxk))
                {
                }
            }
            catch (Exception ex)
            {
                // The error text is written only when StatusText is not null; it is a table string
                // followed by the exception message.
                if (this.StatusText != null)
                    this.StatusText = raldaDex.g[5621] + ex.Message;
            }
            finally
            {
                // Any error is still followed by this wait, so IsBusy is cleared only after the
                // raldaDex task has finished.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                this.IsBusy = false;
                StateHasChanged();
            }
        }

        private async Task AddSelectedItemAsync()
        {
            this.IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            try
            {
                // A null selection returns early; the finally block still clears IsBusy.
                if (this.AeqjK == null)
                    return;

                // A selection that is not an Item is skipped, and the input is then not cleared.
                if (this.AeqjK is Item selected)
                {
                    List<Item> items = await GetItemsAsync();
                    // Keys are unique in the list: if items hold keys A and B, selecting B adds
                    // nothing, while selecting C adds a new Item copied from the selection.
                    if (!items.Any(x => x.Key == selected.Key))
                    {
                        Item newItem = new Item(selected.Key, selected.Value);
                        await this.AeQZw4q.AddItemsAsync(new Item[] { newItem });
                        this.AeQZw4q.GetDataList();
                    }
                    // The input is cleared whether or not an item was added.
                    await this.AeB9jK.ClearAsync();
                }
            }
            catch (Exception ex)
            {
                if (this.StatusText != null)
                    this.StatusText = raldaDex.g[5621] + ex.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                this.IsBusy = false;
                StateHasChanged();
            }
        }

        private async Task OnQuerySelected(SelectEventArgs<string> args)
        {
            this.StatusText = description;
            this.IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                this.Aeqxyv = args?.ItemData;
                using (CancelScope access = new CancelScope(HostWindow.AebQxk))
                {
                    AccountName = this.Aeqxyv;
                    // Only one leading asterisk is removed, so "*abc" becomes "abc" and "**abc"
                    // becomes "*abc".
                    if (this.AccountName.StartsWith('*'))
                    {
                        this.AccountName = this.AccountName.Substring(1);
                    }
                    this.AeXXk4j();
                }
            }
            catch (Exception ex)
            {
                if (this.StatusText != null)
                    this.StatusText = raldaDex.g[5621] + ex.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                this.IsBusy = false;
                StateHasChanged();
            }
        }

        private async Task OnTokenChanged(string value)
        {
            this.IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                this.AejGZW = value;
                using (CancelScope access = new CancelScope(HostWindow.AebQxk))
                {
                    // HostWindow.ResolveInput turns the raw token into the account name, using the
                    // scope's AebQxk, before AeXXk4j runs.
                    this.AccountName = await HostWindow.ResolveInput(value, access.AebQxk);
                    this.AeXXk4j();
                }
            }
            catch (Exception ex)
            {
                if (this.StatusText != null)
                    this.StatusText = raldaDex.g[5621] + ex.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                this.IsBusy = false;
                StateHasChanged();
            }
        }

        private async Task ReloadAsync(bool reload)
        {
            // A false argument returns before anything changes, so no busy state or re-render
            // happens.
            if (!reload)
                return;

            this.IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                using (CancelScope access = new CancelScope(HostWindow.AebQxk))
                {
                    // Account names and field titles are loaded first, and AeJwbz(null) is called
                    // before either branch below runs.
                    this.LoadAccountNames();
                    this.Ae9k9kx9w = Connector.Current.GetFieldTitles();
                    this.AeJwbz(null);

                    // Pending Connector.StepLines take priority; only with none does the first
                    // account get selected, and with no accounts either, nothing is selected.
                    if (Connector.StepLines.Count > 0)
                    {
                        await this.Ae7qWKb(Connector.StepLines, access.AebQxk);
                    }
                    else if (this.AccountNames.Count > 0)
                    {
                        this.SelectedAccount = this.AccountNames[0];
                        this.AccountName = this.SelectedAccount;
                        if (this.AccountName.StartsWith('*'))
                        {
                            this.AccountName = this.AccountName.Substring(1);
                        }
                        this.AeXXk4j();
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.StatusText != null)
                    this.StatusText = raldaDex.g[5621] + ex.Message;
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                this.IsBusy = false;
                StateHasChanged();
            }
        }
    }
}
