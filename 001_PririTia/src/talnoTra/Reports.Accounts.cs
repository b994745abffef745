
/*
 * Account-related handlers of the Blazor Reports component. Each handler runs its work under a
 * CancelScope built from HostWindow.AebQxk. Any exception is turned into a "!Exception" status
 * message. The finally block clears IsBusy, re-renders, and awaits Ae6k6q7zK unless Ae8xbQZ is
 * set. RefreshAccountsAsync adds the current account AeqjK to AeQZw4q when Aejjj lacks its key,
 * then rebuilds AeQx3q1y.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Navigations;

using System;
using System.Linq;
using System.Threading.Tasks;

using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;


namespace PririTia.talnoTra;

using static PririTia.aeCore;

public partial class Reports : ComponentBase
{

  protected async Task AecAon(string args)
  {
    try
    {
      using var scope = new CancelScope(HostWindow.AebQxk);
      await Ae5qGxG(args, scope.AebQxk);
    }
    catch (Exception ex)
    {
      // StatusText is replaced only when it already holds a value, so a null status stays null
      // after a failure.
      if (StatusText != default) StatusText = "!Exception " + ex?.Message;
    }
    finally
    {
      IsBusy = false;

      await InvokeAsync(StateHasChanged);

      if (!Ae8xbQZ) await Ae6k6q7zK;
    }
  }

  protected async Task AekpWoaa(string args)
  {
    try
    {
      using var scope = new CancelScope(HostWindow.AebQxk);
      await AeJX9q1g(args, scope.AebQxk);
    }
    catch (Exception ex)
    {
      if (StatusText != default) StatusText = "!Exception " + ex?.Message;
    }
    finally
    {
      // Unlike AecAon, this awaits Ae6k6q7zK before IsBusy is cleared, and it calls
      // StateHasChanged directly instead of through InvokeAsync.
      if (!Ae8xbQZ) await Ae6k6q7zK;

      IsBusy = false;

      StateHasChanged();
    }
  }

  private async Task AeSH6v1l(SelectEventArgs<Item> args)
  {
    // A selection is ignored while AeXJx4k is non-empty or when no event args arrive.
    if (!string.IsNullOrEmpty(AeXJx4k) || args == null) return;

    StatusText = description;
    IsBusy = true;

    await InvokeAsync(StateHasChanged);
    // The 50 ms yield lets the queued render show the busy status before the work starts.
    await Task.Delay(50);

    string key = default;

    try
    {
      using var scope = new CancelScope(HostWindow.AebQxk);
      key = args.ItemData?.Key;
      // If ItemData is null, both fields get a null key before AeQZj8b runs.
      AeQJ9qj = key;
      Aexk5xG = key;
      await AeQZj8b(scope.AebQxk);
    }
    catch (Exception ex)
    {
      if (StatusText != default) StatusText = "!Exception " + ex?.Message;
    }
    finally
    {
      IsBusy = false;

      await InvokeAsync(StateHasChanged);

      if (!Ae8xbQZ) await Ae6k6q7zK;
    }
  }

  private async Task<List<string>> Ae2yG5atluKD()
  {
    if (!Ae8xbQZ) await Ae6k6q7zK;

    // AeJzXY is the fallback, but once Ae0qyxq exists, a null data list yields an empty list
    // rather than AeJzXY.
    var list = Enumerable.ToList(AeJzXY);

    if (Ae0qyxq != null)
    {
      var items = Ae0qyxq.GetDataList();

      if (items != null) list = Enumerable.ToList(items); else list = new List<string>();
    }

    return list;
  }

  protected async Task RefreshAccountsAsync()
  {
    IsBusy = true;

    await InvokeAsync(StateHasChanged);
    await Task.Delay(50);

    if (!Ae8xbQZ) await Ae6k6q7zK;

    try
    {
      var account = AeqjK;

      if (account != null)
      {
        var accounts = await Aejjj();

        bool found = false;

        // This is a linear search that matches only on Key.
        foreach (var entry in accounts)
        {
          if (entry.Key == account.Key)
          {
            found = true;
            break;
          }
        }

        if (!found)
        {
          await AeQZw4q.AddItemsAsync(new Item[] { account });

          var refreshed = await Aejjj();

          if (refreshed != null)
          {
            // AeQx3q1y is cleared and refilled in place, and only when the refreshed result is
            // non-null.
            AeQx3q1y.Clear();

            foreach (var entry in refreshed) AeQx3q1y.Add(entry);
          }
        }

        // This runs whether or not the account was added, but only when AeqjK is non-null.
        await AeQVZ8v();

        if (AeB9jK != null) await AeB9jK.ClearAsync();
      }
    }
    catch (Exception ex)
    {
      if (StatusText != default) StatusText = "!Exception " + ex?.Message;
    }
    finally
    {
      if (!Ae8xbQZ) await Ae6k6q7zK;

      IsBusy = false;

      StateHasChanged();
    }
  }
}
