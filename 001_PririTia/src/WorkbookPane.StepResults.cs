/*
 * Methods of the WorkbookPane partial class that export picked rows of CommandHistory as text,
 * switch to and refresh a step-results sheet, and run one step through a connector object built by
 * reflection. ExportRows flattens the chosen rows into newline-separated text and passes it to
 * aeCore.AeQ6k7k4x. AeWQ6zzx1 calls Aeqj1k4q again while SelectedSheet is "ᴁ Step Results", and
 * otherwise makes Ae7jb3gq's two calls. Ae5hzd6s parses "connector.rest" step text, checks the
 * connector's licence and registration, runs the connector's RunFunction, and stores any table it
 * returns in NamedTables under "ᴁ Current Table". Several methods await aeCore.Ae6k6q7zK when
 * aeCore.Ae8xbQZ is false before going on.
 */
using System.Net.Http.Json;
using System.Net.Http.Headers;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Syncfusion.Blazor;

namespace PririTia
{
  public partial class WorkbookPane : INotifyPropertyChanged
  {

    #region "Functions/Procedures (K)"

    /// <summary>
    /// Pass the selected rows on as text.
    /// </summary>
    /// <param name="Ae3v4q6kY"></param>
    /// <param name="cts"></param>
    /// <returns></returns>
    public async Task<string?> ExportRows(List<int> Ae3v4q6kY, CancellationTokenSource cts)
    {
      if (cts.IsCancellationRequested == true) return null;

      if (aeCore.Ae8xbQZ == false) await aeCore.Ae6k6q7zK; // Prevents deadlock

      // An empty selection or an empty history returns a message string, while a finished export
      // returns null.
      if (Ae3v4q6kY.Count < 1) return aeCore.g[158];
      if (CommandHistory.Count < 1) return aeCore.g[160];

      List<List<string>> rows = new List<List<string>>();
      // The loop walks history indexes, so out-of-range or duplicate selections are ignored and
      // rows keep history order: a selection of [3, 0] over five rows yields row 0, then row 3.
      for (int i = 0; i < CommandHistory.Count; i++)
      {
        if (Ae3v4q6kY.Contains(i))
        {
          rows.Add(aeCore.Clone(CommandHistory[i]));
        }
      }

      string text = aeCore.g[161] + Environment.NewLine;
      foreach (List<string> row in rows)
      {
        foreach (string value in row)
        {
          // Each value gets its own line, and any embedded newline becomes the literal characters
          // \r\n, so a multi-line value stays on one output line.
          text = text + value.Replace(Environment.NewLine, "\\r\\n") + Environment.NewLine;
        }
      }

      await aeCore.AeQ6k7k4x(text, cts);

      if (aeCore.Ae8xbQZ == false) await aeCore.Ae6k6q7zK; // Prevents deadlock

      return null;
    }

    /// <summary>
    /// Get table of current step.
    /// </summary>
    /// <returns></returns>
    public async Task<bool> ShowStepTable()
    {
      // The sheet name is the part of CurrentCellKey before the first '!', so "Sheet1!A1" gives
      // "Sheet1". A null key, or one without '!', sets SelectedSheet to null.
      SelectedSheet = Ae7jb3gq.CurrentCellKey?.Contains(char.ToString('!')) == true ? Ae7jb3gq.CurrentCellKey[..Ae7jb3gq.CurrentCellKey.IndexOf(char.ToString('!'))] : null;

      if (aeCore.Ae8xbQZ == false) await aeCore.Ae6k6q7zK; // Prevents deadlock

      return Ae7jb3gq.DeleteStepResultsSheet();
    }

    /// <summary>
    /// Get the Step Result.
    /// </summary>
    /// <param name="cts"></param>
    /// <returns></returns>
    public async Task<bool> AeWQ6zzx1(CancellationTokenSource? cts = null)
    {
      // False only for cancellation or when Ae5vj1jK.AeV8vY4k equals AeVJ9kv. Every other path
      // returns true, whatever the refresh produced.
      if (cts?.IsCancellationRequested == true
         || aeCore.Ae5vj1jK.AeV8vY4k == aeCore.AeVJ9kv)
      {
        return false;
      }

      if (SelectedSheet == "ᴁ Step Results")
      {
        //re-refresh results
        object? ignore = await Aeqj1k4q(cts);
      }
      else
      {
        if (aeCore.Ae8xbQZ == false) await aeCore.Ae6k6q7zK; // Prevents deadlock

        // With no Ae7jb3gq or no current cell key, nothing is refreshed but true is still
        // returned.
        if (Ae7jb3gq?.CurrentCellKey != null)
        {
          await Ae7jb3gq.Ae5j0zG3q(true, cts);
          object? refreshTask = await Ae7jb3gq.AebXV(null, cts);
        }
      }

      return true;
    }
    
    /// <summary>
    /// Show the step results.
    /// </summary>
    /// <param name="cts"></param>
    /// <returns></returns>
    public async Task<string?> Aeqj1k4q(CancellationTokenSource cts)
    {
      // Set first, so a later AeWQ6zzx1 takes the re-refresh branch and calls this method again.
      SelectedSheet = "ᴁ Step Results";
      string? ret = null;

      if (aeCore.Ae8xbQZ == false) await aeCore.Ae6k6q7zK; // Prevents deadlock
      ret = Ae7jb3gq.ShowStepResults();

      // Only a non-empty result is handed to the pane's Ae5vj1jK.AeJ3y3jJ.
      if (string.IsNullOrEmpty(ret) == false) Ae5vj1jK.AeJ3y3jJ(ret);
      return ret;
    }
	
    /// <summary>
    /// Get the table output of the aeStep
    /// </summary>
    /// <param name="Aej9v8xW"></param>
    /// <param name="cts"></param>
    /// <returns>string containing the results</returns>
    public async Task<string?> Ae5hzd6s(string? Aej9v8xW, CancellationTokenSource cts = null)
    {
      if (cts?.IsCancellationRequested == true) return null;

      string? retString = null;

      // Step text must be non-empty, contain a dot and not begin with one: "Sql.query" passes,
      // while ".query" and "Sql" return a message followed by the input.
      if (string.IsNullOrEmpty(Aej9v8xW) == true || Aej9v8xW.Contains(char.ToString('.')) == false || Aej9v8xW.StartsWith(char.ToString('.')) == true)
      {
        retString = aeCore.g[360] + Aej9v8xW;
      }
      else
      {
        try
        {
          // A count of 2 splits only at the first dot, so "A.b.c" gives "A" and "b.c".
          string[] stepArray = Aej9v8xW.Split(char.ToString('.'), 2, StringSplitOptions.None);
          string connStr = stepArray[0];
          if (connStr == aeCore.g[361])
          {
            connStr = aeCore.g[363];
          }

          // For example, connStr "Sql" gives the id "aeConnectorSql", which is used for the
          // licence lookup, the registration check and the type name.
          string connectorId = "aeConnector" + connStr;
          // A connector whose licence is not confirmed ends the step here with its message.
          if (Ae5vj1jK.Ae3xzKq(connectorId) == false)
          {
            AekkbX? connectorConfig = Ae5vj1jK.AeqQK9b(connectorId);
            if (connectorConfig != null && string.IsNullOrEmpty(connectorConfig.License) == false)
            {
              // This aeStep requires connector whose license is NOT validated.

              // Before flagging it as not found, attempt a 
              // silent validation here.
              string? isValid = await aeCore.Ae5vj1jK.Ae5wgQ(connectorConfig.Product, connectorConfig.Version, aeCore.Aek8kK5y, aeCore.AeVv7y7b, null, true, cts);
              // Only a validation reply that starts with aeCore.g[247] lets the step go on.
              // Anything else returns at once, before the registration check.
              if (string.IsNullOrEmpty(isValid) == true
                  || isValid.StartsWith(aeCore.g[247]) == false)
              {
                return aeCore.g[364] + connStr;
              }
              else
              {
                aeCore.Ae3qwV7k(aeCore.g[269] + connectorConfig.Product + "-" + connectorConfig.Version);
              }
            }
            connectorConfig = null;
          }

          // A connector id missing from aeCore.Ae5jb4w2w yields a message. When the text after the
          // dot starts with "ᴁ", neither branch runs and the result stays null.
          if (aeCore.Ae5jb4w2w.Contains(connectorId) == false)
          {
            retString = aeCore.g[365] + connStr;
          }
          else if (stepArray[1].StartsWith("ᴁ") == false)
          {
            //dynamically create the Connector object
            string json = aeCore.g[574] + stepArray[1];
            Type? connectorType = Type.GetType(aeCore.g[367] + connectorId + aeCore.g[368]) ?? aeCore.AeConnectorType(connStr);

            try
            {
              // The connector type is resolved by name from connectorId, else it is the add-in's
              // Connector class of the namespace connStr names; its constructor receives this step.
              // If no type matches, CreateInstance throws, and the inner catch turns that into an
              // "!Exception" message.
              dynamic? connectorObj = Activator.CreateInstance(connectorType!, this);
              // RunFunction is bound at run time, so a connector without a matching method throws
              // here and the inner catch handles it.
              object? resJson = await connectorObj!.RunFunction(json, connectorId, cts);

              // A returned table replaces any earlier "ᴁ Current Table".
              if (resJson is aeTable resTable)
              {
                NamedTables["ᴁ Current Table"] = resTable;
                aeTable table = NamedTables["ᴁ Current Table"];
                // One column of type 1 with either of the two accepted labels, whose TextData[0]
                // holds a single '!'-prefixed entry, is read as the connector's message and
                // returned in place of null.
                if (table.ColumnNames.Count == 1 && table.GetColumnType(0) == 1 &&
                  (table.GetColumnLabel(0) == aeCore.g[575] || table.GetColumnLabel(0) == aeCore.g[172]))
                {
                  string[] cell = table.TextData[0];
                  if (cell.Length == 1 && cell[0] != null && cell[0].StartsWith(char.ToString('!')) == true)
                  {
                    retString = cell[0];
                  }
                }
              }
              else if (resJson is object[] objj)
              {
                // An object array is wrapped in a new aeTable, stored the same way and checked the
                // same way.
                NamedTables["ᴁ Current Table"] = new aeTable(objj);
                aeTable table = NamedTables["ᴁ Current Table"];
                if (table.ColumnNames.Count == 1 && table.GetColumnType(0) == 1 &&
                  (table.GetColumnLabel(0) == aeCore.g[575] || table.GetColumnLabel(0) == aeCore.g[172]))
                {
                  string[] cell = table.TextData[0];
                  if (cell.Length == 1 && cell[0] != null && cell[0].StartsWith(char.ToString('!')) == true)
                  {
                    retString = cell[0];
                  }
                }
              }
              else if (resJson is string str)
              {
                if (str.StartsWith(char.ToString('!')) == true)
                {
                  retString = str;
                }
                else
                {
                  // A plain string without '!' is wrapped, so "timeout" becomes "!Error " +
                  // aeCore.g[576] + "timeout".
                  retString = "!Error " + aeCore.g[576] + str;
                }
              }
              else if (resJson != null)
              {
                // Any other non-null result type gives one fixed message.
                retString = aeCore.g[577];
              }
              else
              {
                // A null result is the success path: the step leaves no message.
                retString = null;
              }
            }
            catch (Exception ex)
            {
              // Covers type creation and RunFunction, adding the exception text after
              // aeCore.MessageSeparator.
              retString = "!Exception " + aeCore.g[578] + aeCore.MessageSeparator + ex.Message;
            }
          }
        }
        catch (Exception ex)
        {
          // Covers the earlier steps, including the split, the licence lookup and the silent
          // validation.
          retString = "!Exception " + aeCore.g[579] + aeCore.MessageSeparator + ex.Message;
        }
      }
      return retString;
    }

    #endregion

  }

}
