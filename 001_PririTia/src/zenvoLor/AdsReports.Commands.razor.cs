/*
 * Event handlers for the AdsReports component that react to toolbar tags and dropdown selections.
 * Most handlers follow one shape: reset StatusText to description, mark IsBusy and re-render, run
 * the work under a CancelScope built from HostWindow.AebQxk, then clear IsBusy, re-render and
 * rethrow any stored failure. Inner catch blocks only write the message into StatusText. Outer
 * catch blocks hold the exception until cleanup has run. Before releasing IsBusy, each handler
 * awaits raldaDex.Ae6k6q7zK unless raldaDex.Ae8xbQZ is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using static PririTia.aeCore;

namespace PririTia.zenvoLor;

public partial class AdsReports
{
    public async Task OnCommand(object tag)
    {
        StatusText = description;
        // This branch runs before the IsBusy check, so this tag is still handled while another
        // operation is running.
        if (tag.Equals(raldaDex.g[4868]))
        {
            // LoginResult may or may not hold this key yet, so it is overwritten when present and
            // added otherwise; calling Add on an existing key would throw.
            if (LoginResult.ContainsKey(raldaDex.g[47]))
            {
                LoginResult[raldaDex.g[47]] = raldaDex.g[48];
            }
            else
            {
                LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            }
            // The cancel is requested only once, and only while a token source exists.
            if (ActionCancellation != null && !ActionCancellation.IsCancellationRequested)
            {
                ActionCancellation.Cancel();
            }
            // The gate is released only when its count is zero, meaning it is currently held;
            // releasing an unheld gate would raise its count and let two callers in.
            if (ReferenceNameGate != null && ReferenceNameGate.CurrentCount == 0)
            {
                ReferenceNameGate.Release();
            }
            StatusText = raldaDex.g[48];
            LoadAccountNames();
            AeQKqY = false;
            if (!raldaDex.Ae8xbQZ)
            { await raldaDex.Ae6k6q7zK; }
            IsBusy = false;
            StateHasChanged();
            return;
        }
        // All later tags are ignored while busy. OnCommand itself never sets IsBusy to true.
        if (IsBusy) return;
        if (tag.Equals(raldaDex.g[5625]))
        {
            using var _Ae0v9v = new CancelScope(HostWindow.AebQxk);
            await Ae2qJX9g(SelectedAccount, _Ae0v9v.AebQxk);
        }
        else if (tag.Equals(raldaDex.g[4869]) && LoginResult.ContainsKey(raldaDex.g[1]))
        {
            aeFacebookAdsLogin.SetValue(Ae1kz9z, raldaDex.EncryptString(LoginResult[raldaDex.g[1]]));
            LoadAccountNames();
            AeQKqY = false;
        }
        await InvokeAsync(StateHasChanged);
        if (!raldaDex.Ae8xbQZ)
        { await raldaDex.Ae6k6q7zK; }
    }

    public async Task OnChanged(Syncfusion.Blazor.DropDowns.SelectEventArgs<string> args)
    {
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        // The short delay gives the busy state time to render before the load begins.
        await Task.Delay(50);
        Exception? Ex = null;
        try
        {
            try
            {
                Ae3qz4bb = args?.ItemData; // the selected item text
                AdAccountId = Ae3qz4bb;
                using var _Ae0v9v = new CancelScope(HostWindow.AebQxk);
                // The selected text can carry an order prefix before the separator. The slice
                // starts three characters after the separator begins, which fits a three-character
                // separator: with " | ", the text "2 | 12345" becomes "12345".
                if (AdAccountId != null && AdAccountId.Contains(raldaDex.MessageSeparator)) //remove account order #
                {
                    AdAccountId = AdAccountId[(AdAccountId.IndexOf(raldaDex.MessageSeparator) + 3)..];
                }
                // Cached selections are cleared so that nothing from the previous account survives
                // the reload.
                AeKk4xk = null;
                AeVV6y2v = null;
                _ad = null;


                await Connector.Current.LoadAdAccountObjectsAsync(AccountName, AdAccountId, true, _Ae0v9v.AebQxk); // load Ads Account Layout logic
                List<string> ClassSortedList = new List<string>();
                var ClassDictionary = Connector.AdAccountsByLogin[AccountName];
                // When the account is missing from the loaded objects, an empty campaign list is
                // shown instead.
                if (ClassDictionary.ContainsKey(AdAccountId))
                {
                    foreach (var item in ClassDictionary[AdAccountId].campaigns)
                    {
                        // Entries are built as name, separator, id, so the sort orders them by
                        // campaign name first.
                        ClassSortedList.Add(item.name + raldaDex.MessageSeparator + item.id);
                    }
                    ClassSortedList.Sort();
                }
                AeQwvb(ClassSortedList);
                // Both dependent lists are emptied because they belong to the previous campaign
                // choice.
                AejkjX(new List<string>());
                Ae2xZgQ(new List<string>());
            }
            catch (Exception _io4) { if (StatusText != null) StatusText = "!Exception " + _io4?.Message; }
        }
        catch (Exception _io4o) { Ex = _io4o; }
        if (!raldaDex.Ae8xbQZ)
        { await raldaDex.Ae6k6q7zK; }
        IsBusy = false;
        StateHasChanged();
        if (Ex is not null) { throw Ex; };
    }

    /// <summary>
    /// Unlike the other handlers, this one never sets IsBusy to true, but it still clears IsBusy at
    /// the end.
    /// </summary>
    public async Task Ae0q8ty2(Syncfusion.Blazor.DropDowns.SelectEventArgs<string> args)
    {
        StatusText = description;

        AeQYjG = args?.ItemData; // the selected item text
        Exception? Ex = null;
        try
        {
            try
            {
                using var _Ae0v9v = new CancelScope(HostWindow.AebQxk);
                await AeG7q2g(_Ae0v9v.AebQxk);
            }
            catch (Exception Ex2) { if (StatusText != null) StatusText = "!Exception " + Ex2?.Message; }
        }
        catch (Exception Ex3) { Ex = Ex3; }
        if (!raldaDex.Ae8xbQZ)
        { await raldaDex.Ae6k6q7zK; }
        IsBusy = false; // busy with request
        StateHasChanged();
        if (Ex is not null) { throw Ex; };
    }

    /// <summary>
    /// Handles two tags that change the list of filter entries. Both tags refresh AeQ6bXG from
    /// AevWv afterwards.
    /// </summary>
    public async Task Ae41igBRn(object? tag)
    {
        if (IsBusy) return;
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        if (!raldaDex.Ae8xbQZ)
        { await raldaDex.Ae6k6q7zK; }

        Exception? Ex = null;
        try
        {
            try
            {
                using var _Ae0v9v = new CancelScope(HostWindow.AebQxk);
                if ((string?)tag == raldaDex.g[5054])
                {
                    if (AekJ1x != null)
                    {
                        // A filter entry is AekJ1x and AexkV, each followed by the separator, plus
                        // a value whose form depends on AexkV. Two values of AexkV add no value at
                        // all. Two others add AeQWwb in single quotes. Two more add a bracketed
                        // list. Any other value adds AeQWwb as it is.
                        string filter = AekJ1x + raldaDex.MessageSeparator + AexkV + raldaDex.MessageSeparator;
                        if (!AexkV.Equals(raldaDex.g[5785]) && !AexkV.Equals(raldaDex.g[5786]))
                        {
                            if (AexkV.Equals(raldaDex.g[5774]) || AexkV.Equals(raldaDex.g[5775]))
                            {
                                filter = filter + "'" + AeQWwb + "'";
                            }
                            else if (AexkV.Equals(raldaDex.g[5772]) || AexkV.Equals(raldaDex.g[5773]))
                            {
                                var values = new System.Text.StringBuilder();
                                values.Append('[');
                                bool hasValue = false;
                                foreach (string value in AeV1gQ)
                                {
                                    // Empty entries are skipped, so the list ["a", "", "b"]
                                    // becomes ['a','b'], and a list with no non-empty entries
                                    // gives [].
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        if (hasValue)
                                        {
                                            values.Append(',');
                                        }
                                        values.Append('\'');
                                        values.Append(value);
                                        values.Append('\'');
                                        hasValue = true;
                                    }
                                }
                                values.Append(']');
                                filter += values.ToString();
                            }
                            else
                            {
                                filter += AeQWwb;
                            }
                        }
                        // The base-class cast is needed to reach AddItemsAsync on the dropdown.
                        await ((Syncfusion.Blazor.DropDowns.SfDropDownBase<string>)Ae3q3k4zq).AddItemsAsync(new string[] { filter });
                        var items = await AevWv();
                        if (items != null)
                        {
                            AeQ6bXG.Clear();
                            foreach (var item in items)
                            {
                                AeQ6bXG.Add(item);
                            }
                        }
                    }
                }
                else if ((string?)tag == raldaDex.g[5055])
                {
                    // The selected entries are copied into a list before they are removed from the
                    // dropdown.
                    if (AeVGZ != null)
                    {
                        await Ae3q3k4zq.RemoveItemAsync(AeVGZ.ToList());
                        var items = await AevWv();
                        if (items != null)
                        {
                            AeQ6bXG.Clear();
                            foreach (var item in items)
                            {
                                AeQ6bXG.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex2) { if (StatusText != null) StatusText = "!Exception " + Ex2?.Message; }
        }
        catch (Exception Ex3) { Ex = Ex3; }
        if (!raldaDex.Ae8xbQZ)
        { await raldaDex.Ae6k6q7zK; }
        IsBusy = false; // busy with request
        StateHasChanged();
        if (Ex is not null) { throw Ex; };
    }
}
