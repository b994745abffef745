/*
 * Runs the PerformanceReport page's button actions and one authorization step. The two handlers
 * pick an action by a string tag and ignore calls while IsBusy is set. They show the busy state
 * before working, put a result or message in AeJVBq, and clear IsBusy in a finally after returning
 * to raldaDex's main thread. Aeq0k1g3z holds the loaded sheet name: the load action sets it, the
 * unload action clears it, and refresh and unload need it. AeY1wOTK fills AeQz9vQ through
 * BusinessProfileAccounts, then may drop the busy state and wait on AeW7qJ before recording the
 * final sheet name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using PririTia;
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.dorviRio
{
  public partial class PerformanceReport : ComponentBase
  {
    /// <summary>
    /// Stores the string from Ae6xJ8vj in the field matching tag; an unknown or null tag does no
    /// work but still goes through the busy cycle.
    /// </summary>
    private async Task AeXPk1Tn(object? tag)
    {
      // A call arriving while another action runs is dropped, not queued.
      if (IsBusy)
        return;

      // Resets the message to the default first, so a message from an earlier run is not shown
      // after this one.
      AeJVBq = PerformanceReport.Ae0x6y4j6b;

      IsBusy = true;
      // Rendering the busy state and then pausing briefly lets the page show it before the awaited
      // work starts.
      await InvokeAsync(StateHasChanged);
      await Task.Delay(50); // Дать UI время отрисоваться

      try
      {
        try
        {
          // The scope is disposed when the inner try ends, before the finally below runs.
          using var scope = new PageActionScope(Aev7xg5y.Ae6vGJ3g);

          switch ((string?)tag)
          {
            case "AeQ2vXg":
              {
                string result = await Ae6xJ8vj(scope.Ae6vGJ3g);
                AeQ2vXg = result;
                break;
              }
            case "AeQg7qv":
              {
                string result = await Ae6xJ8vj(scope.Ae6vGJ3g);
                AeQg7qv = result;
                break;
              }
          }
        }
        catch (Exception exception)
        {
          // The exception text, prefixed with "!Exception ", replaces the message only while
          // AeJVBq is non-null.
          if (AeJVBq != null)
            AeJVBq = "!Exception " + exception?.Message;
        }
      }
      finally
      {
        // Waits for the pending raldaDex task before the page leaves the busy state, so a new
        // action cannot start while it runs.
        if (!raldaDex.IsOnMainThread)
          await raldaDex.MainThreadContext;

        // IsBusy is cleared only after the return to the main thread, so the guard cannot see
        // false while the handler is still finishing.
        IsBusy = false;
        StateHasChanged();
      }
    }

    /// <summary>
    /// Handles load, refresh, unload and open-sheet; Ae7xG9vZ holds the scope's Ae6vGJ3g while the
    /// scope is alive.
    /// </summary>
    private async Task AeY3kL(object? tag)
    {
      if (IsBusy)
        return;

      AeJVBq = PerformanceReport.Ae0x6y4j6b;

      IsBusy = true;
      await InvokeAsync(StateHasChanged);
      await Task.Delay(50); // Дать UI время отрисоваться

      using (var scope = new PageActionScope(Aev7xg5y.Ae6vGJ3g))
      {
        Ae7xG9vZ = scope.Ae6vGJ3g;

        try
        {
          try
          {
            string? sheetName = null;

            switch ((string?)tag)
            {
              //Загрузить данные
              case "AeLgxgEi":
                {
                  raldaDex.usageLog.Add("coreWebUiCommonLoadFromAppengine");

                  sheetName = null;

                  // Load passes no sheet name and no key, so the result must name the sheet
                  // through its "sheetName" entry.
                  var result = await Aeq8xv9y(null, null, scope.Ae6vGJ3g);
                  if (result.ContainsKey("sheetName"))
                    sheetName = result["sheetName"];

                  // An "error" entry wins; with no error but no sheet name the message is
                  // "pphTextNoData"; only when both checks pass are tokens saved and Aeq0k1g3z
                  // set, which enables refresh and unload.
                  if (result.ContainsKey("error"))
                    AeJVBq = result["error"];
                  else if (string.IsNullOrEmpty(sheetName))
                    AeJVBq = "pphTextNoData";
                  else
                  {
                    BusinessProfileAccounts.SaveTokens(sheetName, result);
                    AeJVBq = PerformanceReport.Ae0x6y4j6b;
                    Aeq8gy0y();
                    Aeq0k1g3z = sheetName;
                  }
                  sheetName = null;
                  break;
                }
              //Обновить данные
              case "AeLgf3tRL":
                {
                  raldaDex.usageLog.Add("coreWebUiCommonLoadFromAppengine");

                  //Если данные не загружены в память, то невозможно обновить данные, выводим сообщение
                  if (string.IsNullOrEmpty(Aeq0k1g3z))
                  {
                    AeJVBq = "pphTextThereNoData";
                    return;
                  }

                  //Выставляем имя листа
                  sheetName = Aeq0k1g3z;
                  // The key is read under the sheet name plus "tag2222", for sheet "Main" that is
                  // "Maintag2222", and passed through raldaDex.Ae2xkXj.
                  string dataKey = raldaDex.Ae2xkXj(BusinessProfileAccounts.GetValue(sheetName + "tag2222"));
                  var result = await Aeq8xv9y(sheetName, dataKey, scope.Ae6vGJ3g);

                  // Refresh reuses the name from Aeq0k1g3z and on success saves tokens under it
                  // without changing Aeq0k1g3z.
                  if (result.ContainsKey("error"))
                    AeJVBq = result["error"];
                  else if (string.IsNullOrEmpty(sheetName))
                    AeJVBq = "pphTextNoData";
                  else
                  {
                    BusinessProfileAccounts.SaveTokens(sheetName, result);
                    AeJVBq = PerformanceReport.Ae0x6y4j6b;
                    Aeq8gy0y();
                  }
                  sheetName = null;
                  break;
                }
              //Выгружаем данные
              case "AeLgmph":
                {
                  raldaDex.usageLog.Add("coreWebUiCommonSaveToAppengine");

                  //Если данные не загружены в память, то невозможно обновить данные, выводим сообщение
                  if (string.IsNullOrEmpty(Aeq0k1g3z))
                  {
                    AeJVBq = "pphTextThereNoData";
                    return;
                  }
                  // Unload clears Aeq0k1g3z, so refresh and unload report "pphTextThereNoData"
                  // until the next load.
                  BusinessProfileAccounts.RemoveAccount(Aeq0k1g3z);
                  Aeq8gy0y();
                  Aeq0k1g3z = null;
                  break;
                }
              //Открыть лист
              case "AeOo5uv3":
                {
                  string result = await Ae6xJ8vj(scope.Ae6vGJ3g);
                  AexzKv = result;
                  break;
                }
            }
          }
          catch (Exception exception)
          {
            if (AeJVBq != null)
              AeJVBq = "!Exception " + exception?.Message;
          }
        }
        finally
        {
          if (!raldaDex.IsOnMainThread)
            await raldaDex.MainThreadContext;

          IsBusy = false;
          StateHasChanged();
        }
      }

      Ae7xG9vZ = null;
    }

    /// <summary>
    /// Leaves the outcome in AeQz9vQ and sets progress text fields along the way for the page to
    /// render.
    /// </summary>
    private async Task AeY1wOTK(CancellationTokenSource? cts, Dictionary<string, string> parameters, string? sheetName, string? suggestedSheetName)
    {
      // A missing or cancelled source ends the method before any state changes, leaving AeQz9vQ as
      // it was.
      if (cts == null || cts.IsCancellationRequested)
        return;

      // The dictionary indexer throws KeyNotFoundException if this key is absent.
      string itemName = parameters["PerformanceReport_AeW3hk"];

      Aeyg = "Синхронизация необходимых параметров товаров с Analytics...";
      Ae3x2qj = true;
      AeJJx4j = itemName.ToString();

      AeW5z = "Подготовка к синхронизации";
      AeX1qx = false;

      if (!string.IsNullOrEmpty(sheetName))
        AeXYG = sheetName;
      else
        AeXYG = null;

      raldaDex.AexWk1z(itemName.ToString());

      await InvokeAsync(StateHasChanged);

      // ConfigureAwait(false) lets the following lines run off the component's context, so the
      // page is updated through InvokeAsync and the main thread is awaited before IsBusy changes.
      AeQz9vQ = await BusinessProfileAccounts.CompleteAuthorizationAsync(parameters, cts).ConfigureAwait(false);

      // On error AeQz9vQ keeps the error and the progress fields still show the first stage.
      if (AeQz9vQ.ContainsKey("error"))
        return;

      Aeyg = "Подготовка к синхронизации";
      Ae3x2qj = false;
      AeJJx4j = "Синхронизация завершена без ошибок.";
      AeW5z = "Синхронизация необходимых параметров товаров с Analytics...";
      AeX1qx = true;

      // With a known sheet name the names go into AeQz9vQ and the method returns without waiting
      // on AeW7qJ or touching IsBusy.
      if (!string.IsNullOrEmpty(sheetName))
      {
        if (AeQz9vQ.ContainsKey("sheetName"))
          AeQz9vQ["sheetName"] = sheetName;
        else
          AeQz9vQ.Add("sheetName", sheetName);

        if (!string.IsNullOrEmpty(suggestedSheetName))
        {
          if (AeQz9vQ.ContainsKey("suggestedSheetName"))
            AeQz9vQ["suggestedSheetName"] = suggestedSheetName;
          else
            AeQz9vQ.Add("suggestedSheetName", suggestedSheetName);
        }
        return;
      }

      // A caller's suggested name wins. Only without one is a name asked from BusinessProfileAccounts, and that
      // name may also be empty.
      if (!string.IsNullOrEmpty(suggestedSheetName))
      {
        if (AeQz9vQ.ContainsKey("suggestedSheetName"))
          AeQz9vQ["suggestedSheetName"] = suggestedSheetName;
        else
          AeQz9vQ.Add("suggestedSheetName", suggestedSheetName);

        AeXYG = suggestedSheetName;
      }
      else
      {
        suggestedSheetName = await BusinessProfileAccounts.GetUserInfoAsync(AeQz9vQ, cts).ConfigureAwait(false);
        if (!string.IsNullOrEmpty(suggestedSheetName))
        {
          if (AeQz9vQ.ContainsKey("suggestedSheetName"))
          {
            AeQz9vQ["suggestedSheetName"] = suggestedSheetName;
          }
          else
          {
            AeQz9vQ.Add("suggestedSheetName", suggestedSheetName);
          }

          AeXYG = suggestedSheetName;
        }
      }

      // This placeholder keeps the displayed name from being empty when neither a caller nor
      // BusinessProfileAccounts supplied one.
      if (string.IsNullOrEmpty(AeXYG))
        AeXYG = "pphTextIDontKnow";

      try
      {
        try
        {
          // A semaphore with a free slot is swapped for an empty one, so WaitAsync blocks until
          // AeW7qJ is released; a null AeW7qJ skips the wait.
          if (AeW7qJ != null && AeW7qJ.CurrentCount == 1)
            AeW7qJ = new SemaphoreSlim(0, 1);

          if (!raldaDex.IsOnMainThread)
            await raldaDex.MainThreadContext;

          // Busy is dropped during the wait so the page can accept the input that ends it.
          IsBusy = false;
          await InvokeAsync(StateHasChanged);

          // Cancelling cts makes WaitAsync throw, the empty catch swallows it, and the finally
          // restores the busy state either way.
          if (AeW7qJ != null)
            await AeW7qJ.WaitAsync(cts.Token);
        }
        catch { }
      }
      finally
      {
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
      }

      // Cancellation is stored as an error entry replacing any earlier one; otherwise the name is
      // trimmed, so "  Q1  " becomes "Q1", and a blank name falls back to "pphTextIDontKnow".
      if (cts == null || cts.IsCancellationRequested)
      {
        if (AeQz9vQ.ContainsKey("error"))
          AeQz9vQ["error"] = "Синхронизация отменена. Некоторые параметры могли не обновиться.";
        else
          AeQz9vQ.Add("error", "Синхронизация отменена. Некоторые параметры могли не обновиться.");
      }
      else if (!AeQz9vQ.ContainsKey("error"))
      {
        sheetName = AeXYG?.Trim();
        if (string.IsNullOrWhiteSpace(sheetName))
          sheetName = "pphTextIDontKnow";

        if (AeQz9vQ.ContainsKey("sheetName"))
          AeQz9vQ["sheetName"] = sheetName;
        else
          AeQz9vQ.Add("sheetName", sheetName);
      }
    }
  }

}
