/*
 * Dispatches one command string from the workbook pane to a handler and returns that handler's
 * message. The command is matched against fixed literals and entries of g. Mode commands first set
 * Ae0jj1gb to a RunMode, then await Aeb7qQ and raldaDex.Ae5vj1jK.Aebz3v in that order. The current
 * cell key serves as the address for saving, deleting, converting or running stored queries and
 * macros. Any unmatched command goes to a handler chosen by the current RunMode. Only that final
 * branch returns a result and reports it through raldaDex.Ae3qwV7k; every earlier branch returns
 * null.
 */
namespace PririTia
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Text.RegularExpressions;
    using ExcelDna.Integration;
    using Microsoft.Win32.TaskScheduler;
    using System.Text.Json.Serialization;
    using MimeKit;
    using System.Text.Json;
    using System.Security.Cryptography;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.ComponentModel;
    using static PririTia.aeCore;
    #nullable enable
    /// <inheritdoc/>
    public partial class WorkbookPane : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null for mode switches and cell-key actions, and otherwise the message from the
        /// chosen handler, which may itself be null. The cts source is passed to each awaited
        /// helper and is checked between steps.
        /// </summary>
        public async Task<string> AejqwUb(string AeKq8wg, CancellationTokenSource cts)
        {
            // A source that is already cancelled makes the whole call a no-op: no mode change, no
            // output and no report.
            if (cts.IsCancellationRequested)
                return null;

            // The three literal mode names differ only in the RunMode they set and in Macro
            // passing true to Aeb7qQ; the other two use its default argument.
            if (AeKq8wg == "Interactive")
            {
                Ae0jj1gb = RunMode.Interactive;
                await Aeb7qQ();
                await raldaDex.Ae5vj1jK.Aebz3v();
                return null;
            }
            else if (AeKq8wg == "Quick Query")
            {
                Ae0jj1gb = RunMode.Query;
                await Aeb7qQ();
                await raldaDex.Ae5vj1jK.Aebz3v();
                return null;
            }
            else if (AeKq8wg == "AE Macro")
            {
                Ae0jj1gb = RunMode.Macro;
                await Aeb7qQ(true);
                await raldaDex.Ae5vj1jK.Aebz3v();
                return null;
            }
            else if (AeKq8wg == g[297])
            {
                // AeGxB and ReadSheetListsAsync run first so that SheetNames is current before the
                // loop reads it.
                await Ae7jb3gq.AeGxB(cts);

                await Ae7jb3gq.ReadSheetListsAsync(cts);

                bool found = false;

                // Only the first sheet whose name does not start with ᴁ is used. For example, with
                // sheets "ᴁ PririTia Macros", "Data" and "Report", AebXV gets "Data" plus g[298]
                // and the loop stops. With no sheets, or only ᴁ sheets, found stays false and
                // Aeqbx runs instead.
                foreach (string sheetName in Ae7jb3gq.SheetNames)
                {
                    if (sheetName.StartsWith("ᴁ"))
                        continue;

                    await Ae7jb3gq.AebXV(sheetName + g[298], cts);
                    found = true;
                    break;
                }

                if (!found)
                    await Aeqbx(cts);

                return null;
            }

            // Read once here. The branches below use this value, not a fresh read of CurrentCellKey.
            string address = Ae7jb3gq.CurrentCellKey;

            // With no address, Ae8xQ0jb gets an empty StoredQuery and nothing is deleted.
            // Otherwise the definition is read and handed on before DeleteQueryAsync removes it.
            // The refresh then sets Aej8kw2w to false, the opposite of the save branch.
            if (AeKq8wg == g[299])
            {
                Ae0jj1gb = RunMode.Query;
                await Aeb7qQ();
                await raldaDex.Ae5vj1jK.Aebz3v();

                if (string.IsNullOrEmpty(address))
                {
                    Ae8xQ0jb(new());
                    return null;
                }

                Ae8xQ0jb(Ae7jb3gq.Ae4j1zvv(address));

                await Ae7jb3gq.DeleteQueryAsync(address, cts);

                if (!Ae8xbQZ)
                    await Ae6k6q7zK;

                await Ae7jb3gq.Ae5j0zG3q(true, cts);
                Ae5vj1jK.Aej8kw2w = false;
                await Ae5vj1jK.Aebz0b();

                return null;
            }
            else if (AeKq8wg == g[300])
            {
                // Loads the stored definition for the address as the g[299] branch does, but
                // deletes nothing and does not wait on Ae6k6q7zK.
                Ae0jj1gb = RunMode.Query;
                await Aeb7qQ();
                await raldaDex.Ae5vj1jK.Aebz3v();

                if (string.IsNullOrEmpty(address))
                {
                    Ae8xQ0jb(new());
                    return null;
                }
                Ae8xQ0jb(Ae7jb3gq.Ae4j1zvv(address));

                await Ae7jb3gq.Ae5j0zG3q(true, cts);

                return null;
            }
            else if (AeKq8wg == g[301])
            {
                Ae0jj1gb = RunMode.Query;
                await Aeb7qQ();
                await raldaDex.Ae5vj1jK.Aebz3v();

                // With no Function entries, nothing is saved and no message is shown, even when an
                // address is present.
                if (AeQ0k1zK.Function.Count == 0)
                    return null;

                if (string.IsNullOrEmpty(address))
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(g[302]);
                    return null;
                }

                // The Report lines are re-pointed at the current cell before saving. Given address
                // "Sales!B4", a line containing "set worksheet=" becomes "set worksheet=Sales" and
                // one containing "set topleftcell=" becomes "set topleftcell=B4". Matching uses
                // Contains, so the whole line is replaced. The address must hold a '!'; without
                // one, the worksheet Substring call throws.
                List<string> commands = AeQ0k1zK.Report;
                if (commands.Count > 0)
                {
                    List<string> updated = [];

                    foreach (string command in commands)
                    {
                        if (command.Contains("set worksheet="))
                            updated.Add("set worksheet=" + address.Substring(0, address.IndexOf('!')));
                        else if (command.Contains("set topleftcell="))
                            updated.Add("set topleftcell=" + address.Substring(address.IndexOf('!') + 1));
                        else
                            updated.Add(command);
                    }

                    // Report is replaced only when it already had entries; an empty Report is
                    // saved as it is.
                    AeQ0k1zK.Report = updated;
                }

                raldaDex.Ae5vj1jK.AeJ3y3jJ(g[303]);

                // Saved under the address. After the optional wait on Ae6k6q7zK, the refresh sets
                // Aej8kw2w to true, unlike the delete branch.
                await Ae7jb3gq.SaveQueryAsync(address, AeQ0k1zK, cts);

                if (!Ae8xbQZ)
                    await Ae6k6q7zK;

                await Ae7jb3gq.Ae5j0zG3q(true, cts);
                Ae5vj1jK.Aej8kw2w = true;
                await Ae5vj1jK.Aebz0b();

                return null;
            }
            else if (AeKq8wg == g[304])
            {
                // Returns null without any message when no cell is current.
                if (string.IsNullOrEmpty(Ae7jb3gq.CurrentCellKey))
                    return null;

                StoredQuery definition = Ae7jb3gq.Ae4j1zvv(Ae7jb3gq.CurrentCellKey);

                List<List<string>> sections = [];

                // Only non-null, non-empty sections are kept, in this fixed order: Function,
                // Pivot, ColumnOperations, Filter, Sort, Top, TextFile, Report. A position in the list
                // therefore does not identify the section type.
                if (definition.Function is not null && definition.Function.Count > 0)
                    sections.Add(definition.Function);
                if (definition.Pivot is not null && definition.Pivot.Count > 0)
                    sections.Add(definition.Pivot);
                if (definition.ColumnOperations is not null && definition.ColumnOperations.Count > 0)
                    sections.Add(definition.ColumnOperations);
                if (definition.Filter is not null && definition.Filter.Count > 0)
                    sections.Add(definition.Filter);
                if (definition.Sort is not null && definition.Sort.Count > 0)
                    sections.Add(definition.Sort);
                if (definition.Top is not null && definition.Top.Count > 0)
                    sections.Add(definition.Top);
                if (definition.TextFile is not null && definition.TextFile.Count > 0)
                    sections.Add(definition.TextFile);
                if (definition.Report is not null && definition.Report.Count > 0)
                    sections.Add(definition.Report);

                // Conversion runs only when the address is not already a macro name from Aeqqyw.
                // The sections are written with AeQ5jK8g, the macros are reloaded and Ae8qx5jJ
                // gets the address. Then the stored query is deleted and the pane switches to
                // Macro mode. When the name already exists, g[305] plus the address is shown and
                // the query stays.
                if (!Ae7jb3gq.Aeqqyw().Contains(address))
                {
                    await Ae7jb3gq.AeQ5jK8g(address, sections, cts);
                    await Ae7jb3gq.ReloadMacrosAsync(cts);
                    Ae8qx5jJ(address);

                    await Ae7jb3gq.DeleteQueryAsync(address, cts);

                    await Ae7jb3gq.Ae5j0zG3q(true, cts);
                    Ae5vj1jK.Aej8kw2w = false;
                    await Ae5vj1jK.Aebz0b();

                    Ae0jj1gb = RunMode.Macro;
                    await Aeb7qQ(true);
                    await raldaDex.Ae5vj1jK.Aebz3v();

                    return null;
                }
                else
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(g[305] + address);

                return null;
            }
            else if ((AeKq8wg.StartsWith("ᴁ") || AeKq8wg.Contains(".ᴁ")))
            {
                // Every ᴁ is removed, not only a leading one: "Book.ᴁName" becomes "Book.Name".
                // AejW7v9j gets null as its second argument, and Aeqbx follows.
                string macroName = AeKq8wg.Replace("ᴁ", string.Empty);

                await AejW7v9j(macroName, null, cts);

                await Aeqbx(cts);

                return null;
            }
            else
            {
                // Both start null. A result still null at the end means nothing is shown or added
                // to OutputMessages.
                Exception error = null!;
                string result = null!;

                // Here the command cannot be null, since the StartsWith check above would already
                // have thrown. An empty command skips every handler and goes straight to the
                // reporting steps with a null result.
                if (!string.IsNullOrEmpty(AeKq8wg))
                {
                    if (AeKq8wg == g[306])
                    {
                        // Opens the page with an empty list at 700 by 800; the returned list is
                        // not used.
                        await OpenPageAsync(g[307], [], 700.0, 800.0, cts);
                    }
                    else if (AeKq8wg == g[312] || AeKq8wg == g[313])
                    {

                        // Aeb0gj runs only when AeQ6b1bz returns true. Ae1yg5k runs only when that
                        // gave no result, cts is not cancelled, AeV8vY4k differs from
                        // raldaDex.AeVJ9kv, and HasMacros is true.
                        await Ae0jx2j0y();
                        try
                        {
                            if (Ae7jb3gq.AeQ6b1bz())
                            {
                                result = await Aeb0gj(false, cts);
                            }
                            if (string.IsNullOrEmpty(result) && !cts.IsCancellationRequested && raldaDex.Ae5vj1jK.AeV8vY4k != raldaDex.AeVJ9kv && Ae7jb3gq.HasMacros())
                            {
                                result = await Ae1yg5k(false, cts);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions are logged with raldaDex.Ae1qBky and their message
                            // becomes the result, so this branch reports the failure rather than
                            // throwing it.
                            raldaDex.Ae1qBky(raldaDex.g[312], ex);
                            result = ex.Message;
                        }
                        await Aeqbx(cts);
                        await raldaDex.Ae0qYBb();

                        if (error != null)
                        {
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
                        }
                    }
                    else if (AeKq8wg == g[314])
                    {
                        // Enters Macro mode the same way as the "AE Macro" command, after
                        // Ae0jx2j0y, then waits 50 ms before loading.
                        await Ae0jx2j0y();
                        Ae0jj1gb = RunMode.Macro;
                        await Aeb7qQ(true);
                        await raldaDex.Ae5vj1jK.Aebz3v();
                        await System.Threading.Tasks.Task.Delay(50);
                        try
                        {
                            // ReloadMacrosAsync and AeqbbK both run before Aeqqyw is read, so the
                            // picker lists the reloaded names.
                            await Ae7jb3gq.ReloadMacrosAsync(cts);

                            await AeqbbK(cts);

                            List<string> macros = Ae7jb3gq.Aeqqyw();

                            List<string> selected = [];

                            // The picker opens only when at least one macro exists. Otherwise
                            // selected stays empty, the loop does nothing and result stays null.
                            if (macros.Count > 0)
                                selected = await OpenPageAsync(g[315], macros, 400.0, 600.0, cts);

                            // A single returned entry starting with '!' is taken as a message and
                            // returned, not run as a macro.
                            if (selected.Count == 1 && selected[0].StartsWith('!'))
                            {
                                result = selected[0];
                            }
                            else
                            {
                                // Selected macros run in order and AeMh0i is cleared before each
                                // one. A result starting with g[107] is dropped to null so the
                                // loop goes on, and the first other non-empty result stops it.
                                // With A, B and C selected, where A returns a g[107]-prefixed text
                                // and B returns any other text, C never runs.
                                foreach (string macro in selected)
                                {
                                    if (string.IsNullOrEmpty(macro))
                                        continue;

                                    AeMh0i.Clear();
                                    raldaDex.Ae5vj1jK.AeJ3y3jJ(g[317] + macro);

                                    // A cancellation seen before a macro starts stops the loop
                                    // with g[318] plus that macro's name.
                                    if (cts.IsCancellationRequested)
                                    {
                                        result = g[318] + macro;
                                        break;
                                    }

                                    result = await AeJzkz(macro, cts);

                                    if (cts.IsCancellationRequested)
                                    {
                                        result = g[318] + macro;
                                    }

                                    if (!string.IsNullOrEmpty(result) && result.StartsWith(g[107]))
                                    {
                                        result = null!;
                                    }

                                    if (!string.IsNullOrEmpty(result))
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is held so that Aeqbx and raldaDex.Ae0qYBb still run.
                            // ExceptionDispatchInfo then rethrows it with its original stack
                            // trace.
                            error = ex;
                        }
                        await Aeqbx(cts);
                        await raldaDex.Ae0qYBb();

                        if (error != null)
                        {
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
                        }
                    }
                    else if (AeKq8wg == g[319])
                    {
                        await Ae0jx2j0y();
                        Ae0jj1gb = RunMode.Query;
                        await Aeb7qQ();
                        await raldaDex.Ae5vj1jK.Aebz3v();
                        await System.Threading.Tasks.Task.Delay(50);
                        try
                        {
                            // Queries are reloaded before AejzV1x lists them, and g[315] is used
                            // as the picker page here too.
                            await Ae7jb3gq.ReloadQueriesAsync(cts);

                            List<string> combinedFunctions = Ae7jb3gq.AejzV1x();
                            List<string> selectedQueries = [];

                            if (combinedFunctions.Count > 0)
                                selectedQueries = await OpenPageAsync(g[315], combinedFunctions, 400.0, 600.0, cts);

                            if (selectedQueries.Count == 1 && selectedQueries[0].StartsWith('!'))
                            {
                                result = selectedQueries[0];
                            }
                            else
                            {
                                // Unlike the macro loop, a result does not stop this loop. Each
                                // query with Function entries runs and overwrites result, so only
                                // the last one's message is returned. Queries with no Function
                                // entries are skipped and leave result unchanged.
                                foreach (string queryName in selectedQueries)
                                {
                                    AeMh0i.Clear();

                                    StoredQuery queryInfo = Ae7jb3gq.Ae4j1zvv(queryName);

                                    if (queryInfo.Function.Count > 0)
                                    {
                                        raldaDex.Ae5vj1jK.AeJ3y3jJ(g[321] + queryName);

                                        // A cancellation seen before a query starts ends the loop
                                        // with g[318] plus the query name.
                                        if (cts.IsCancellationRequested)
                                        {
                                            result = g[318] + queryName;
                                            break;
                                        }

                                        result = await AeJZv9k(queryInfo, cts);

                                        if (cts.IsCancellationRequested)
                                        {
                                            result = g[318] + queryName;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        await Aeqbx(cts);
                        await raldaDex.Ae0qYBb();

                        if (error != null)
                        {
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
                        }
                    }
                    else if (AeKq8wg == g[322])
                    {
                        await Ae0jx2j0y();
                        Ae0jj1gb = RunMode.Query;
                        await Aeb7qQ();
                        await raldaDex.Ae5vj1jK.Aebz3v();
                        await System.Threading.Tasks.Task.Delay(50);
                        try
                        {
                            // Runs only the stored query at the current address. If cts is
                            // cancelled during the run, the result becomes g[48] instead of the
                            // query's message.
                            AeMh0i.Clear();

                            await Ae7jb3gq.ReloadQueriesAsync(cts);

                            StoredQuery queryInfo = Ae7jb3gq.Ae4j1zvv(address);

                            if (queryInfo.Function.Count > 0)
                            {
                                raldaDex.Ae5vj1jK.AeJ3y3jJ(g[321] + address);
                                result = await AeJZv9k(queryInfo, cts);

                                if (cts.IsCancellationRequested)
                                {
                                    result = g[48];
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        await Aeqbx(cts);
                        await raldaDex.Ae0qYBb();

                        if (error != null)
                        {
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
                        }
                    }
                    else if (AeKq8wg == g[323])
                    {
                        Ae0jj1gb = RunMode.Query;
                        await Aeb7qQ();
                        await raldaDex.Ae5vj1jK.Aebz3v();

                        AeMh0i.Clear();
                        // Ae7k8xgY holds g[324] for the length of this branch and is reset to null
                        // at its end.
                        Ae7k8xgY = g[324];

                        await Ae7jb3gq.ReloadQueriesAsync(cts);

                        StoredQuery definition = Ae7jb3gq.Ae4j1zvv(address);

                        if (definition.Function is not null && definition.Function.Count > 0)
                        {
                            List<string> functions = definition.Function;

                            if (functions is not null && functions.Count > 0)
                            {
                                // Only the last Function entry is used, and only when it is longer
                                // than five characters; otherwise result stays null and nothing is
                                // saved.
                                string strLast = functions[functions.Count - 1];

                                if (strLast is not null && strLast.Length > 5)
                                {
                                    strLast = strLast.Replace(g[151], g[325]);

                                    // The edited last entry, the full stored definition and the
                                    // address go to Ae4b3z9j. The returned StoredQuery's
                                    // ResultMessage becomes the result even if cts is cancelled.
                                    StoredQuery queryInfo = await Ae4b3z9j(strLast, definition, address, cts);

                                    result = queryInfo.ResultMessage;

                                    if (!cts.IsCancellationRequested)
                                    {
                                        List<string>? function = queryInfo.Function;

                                        // The returned query is saved only when it has Function
                                        // entries. Aeqbx and Ae5j0zG3q still run without a save,
                                        // but not after cancellation.
                                        if (function is not null && function.Count > 0)
                                        {
                                            raldaDex.Ae5vj1jK.AeJ3y3jJ(g[303]);

                                            await Ae7jb3gq.SaveQueryAsync(address, queryInfo, cts);
                                        }

                                        await Aeqbx(cts);

                                        await Ae7jb3gq.Ae5j0zG3q(true, cts);
                                    }
                                }
                            }
                        }

                        Ae7k8xgY = null!;
                    }
                    else
                    {
                        // In Query mode, a command listed in MacroCommands or QueryCommands switches the pane
                        // to Interactive mode first. It is then handled by the Interactive branch
                        // below.
                        if (Ae0jj1gb == RunMode.Query && (MacroCommands.Contains(AeKq8wg) || QueryCommands.Contains(AeKq8wg)))
                        {
                            Ae0jj1gb = RunMode.Interactive;
                            await Aeb7qQ();
                            await raldaDex.Ae5vj1jK.Aebz3v();
                        }

                        // Sheet lists are read after any mode switch above and before the RunMode
                        // dispatch below.
                        await Ae7jb3gq.ReadSheetListsAsync(cts);


                        if (Ae0jj1gb == RunMode.Interactive)
                        {
                            // Ae7k8xgY holds g[326] while Aebg2z handles the command.
                            Ae7k8xgY = g[326];

                            result = await Aebg2z(AeKq8wg, cts);

                            await Aeqbx(cts);

                            Ae7k8xgY = null!;
                        }
                        else if (Ae0jj1gb == RunMode.Query)
                        {
                            Ae7k8xgY = g[328];

                            raldaDex.Ae5vj1jK.AeJ3y3jJ(g[321] + AeKq8wg);
                            // In Query mode only a command containing '.' is run, through AeQKgW
                            // with the address; any other command yields g[329]. The same refresh
                            // tail as the save branch follows in both cases, setting Aej8kw2w to
                            // true.
                            if (AeKq8wg.Contains('.'))
                            {
                                await Ae7jb3gq.ReloadQueriesAsync(cts);

                                result = await AeQKgW(AeKq8wg, address, cts);

                                await Aeqbx(cts);
                            }
                            else
                            {
                                result = g[329];
                            }
                            Ae7k8xgY = null!;
                            if (!Ae8xbQZ)
                                await Ae6k6q7zK;

                            await Ae7jb3gq.Ae5j0zG3q(true, cts);
                            Ae5vj1jK.Aej8kw2w = true;
                            await Ae5vj1jK.Aebz0b();
                        }
                        else if (Ae0jj1gb == RunMode.Macro)
                        {
                            Ae7k8xgY = g[330];

                            // The macro sheet is created when missing. Its leading ᴁ is what makes
                            // the sheet-picking loop near the top skip it.
                            if (!Ae7jb3gq.SheetNames.Contains("ᴁ PririTia Macros"))
                            {
                                await Ae7jb3gq.AejXQw("ᴁ PririTia Macros", cts);
                            }

                            raldaDex.Ae5vj1jK.AeJ3y3jJ(g[317] + AeKq8wg);

                            // Asked only when a recording name is set, HistoryInsertIndex is -1, and
                            // CommandHistory has entries. "OK" sets HistoryInsertIndex to the current count. Any
                            // other answer drops the name so a new one is generated below.
                            if (!string.IsNullOrEmpty(CurrentMacroName) && HistoryInsertIndex == -1 && CommandHistory.Count > 0)
                            {
                                if (await raldaDex.Ae5vj1jK.AeqwKw(g[331], cts) == "OK")
                                {
                                    HistoryInsertIndex = CommandHistory.Count;
                                }
                                else
                                    CurrentMacroName = null!;
                            }

                            // A new name starts from the address. If taken, g[230], a number and
                            // g[332] are appended, using the smallest number from 1 up that is not
                            // taken. If both the address and its suffix-1 form exist, suffix 2 is
                            // used.
                            if (string.IsNullOrEmpty(CurrentMacroName))
                            {
                                // AeAEYj is cleared only when a new name is made; continuing an
                                // existing recording keeps it.
                                AeAEYj.Clear();
                                await Ae7jb3gq.ReloadMacrosAsync(cts);

                                string newMacroName = address;

                                List<string> existing = Ae7jb3gq.Aeqqyw();

                                if (existing.Contains(newMacroName))
                                {
                                    int suffix = 1;

                                    while (existing.Contains(newMacroName + g[230] + suffix.ToString() + g[332]))
                                        suffix++;

                                    newMacroName = newMacroName + g[230] + suffix.ToString() + g[332];
                                }

                                CurrentMacroName = newMacroName;
                            }

                            // Ae7q8kGy handles the command under the CurrentMacroName set just
                            // above.
                            result = await Ae7q8kGy(AeKq8wg, cts);
                            Ae7k8xgY = null!;

                            await Aeqbx(cts);
                        }
                    }
                }


                // A non-empty result is shown and added to OutputMessages before the report, so
                // the report includes it.
                if (!string.IsNullOrEmpty(result))
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(result);
                    OutputMessages.Add(result);
                }

                // The lowercased command and the messages go to Ae3qwV7k. The list is then
                // cleared, so the next call starts empty.
                raldaDex.Ae3qwV7k(AeKq8wg.ToLower(), OutputMessages?.ToArray());

                OutputMessages.Clear();

                // This wait on Ae6k6q7zK is skipped when Ae8xbQZ is set, as in the other branches
                // that use it.
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;

                return result;
            }
        }
    }
}
