/*
 * Routes one command string to its handler and, for commands that run work, returns the text to
 * report. Three literal names switch the mode field AeJJKg, and other fixed commands from
 * raldaDex.g drive workbook operations through Ae2jBjj. Names marked with "ᴁ" run as macros, and
 * any other text is handled by the current mode: Interactive, Query or Macro. The shared state
 * includes the mode, the busy label AekjY2x (set during a run, then cleared), the macro-recording
 * fields AejZ6yq, Ae6y1z8y and Ae0j4wxg, and the result list Aejzb6z. Only the final fallback
 * branch returns a result; every other path returns null.
 */
using PririTia.Models.AESearch;
using PririTia.Models.AEShare;
using PririTia.Models.AiChat;
using PririTia.Models.Projects;
using PririTia.Models.Search;
using raldaDex.Models;
using raldaDex.Models.Delegates;
using raldaDex.Models.Ribbon;
using raldaDex.Models.Tables;
using raldaDex.Services;
using raldaDex.Services.AiCore;
using AeShareCore;
using aeSupport;
using aeSupport.Helpers;
using ExcelDna.Integration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Threading;
using static raldaDex.CoreCommandHelpers;
using static raldaDex.Models.Ribbon.aeToolbarPopup;
using System.Threading;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        /// <summary>
        /// The token is forwarded to the awaited calls and checked again at a few set points.
        /// Cancelling does not abort the method outright; it usually turns into a message in the
        /// result.
        /// </summary>
        public async Task<string> AeBNCf4(string command, CancellationToken cts = default)
        {
            // The only early cancellation exit is here, before any state changes. Once a branch
            // has started, it runs through its fixed steps.
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            // Only the final fallback branch assigns this value. All other branches reach the
            // trailing return null or return earlier.
            string result = null;
            // The three mode commands differ only in the mode they set and in whether Aeb3w7z gets
            // true, which happens only for Macro. Each one then refreshes through Aevz9y3g.Aeby5j
            // and does no further work.
            if (command == "Interactive")
            {
                AeJJKg = Ae3xY3b2w.Interactive;
                Aeb3w7z();
                raldaDex.Aevz9y3g.Aeby5j();
                return null;
            }
            if (command == "Quick Query")
            {
                AeJJKg = Ae3xY3b2w.Query;
                Aeb3w7z();
                raldaDex.Aevz9y3g.Aeby5j();
                return null;
            }
            if (command == "AE Macro")
            {
                AeJJKg = Ae3xY3b2w.Macro;
                Aeb3w7z(true);
                raldaDex.Aevz9y3g.Aeby5j();
                return null;
            }
            // AeGzq and AeQG8w9g are awaited in that order before the sheet names in AeXzw7k are
            // read. This lets the loop below see the names those calls produce.
            if (command == raldaDex.g[295])
            {
                await Ae2jBjj.AeGzq(cts);
                await Ae2jBjj.AeQG8w9g(cts);
                bool handled = false;
                // Only the first sheet whose name does not start with "ᴁ" is used, because of the
                // break. Sheets such as "ᴁ PririTia Macros" are skipped. If no sheet qualifies,
                // AeQv1g runs instead.
                foreach (string sheetName in Ae2jBjj.AeXzw7k)
                {
                    if (sheetName.StartsWith("ᴁ")) continue;
                    await Ae2jBjj.AeBZv(sheetName + raldaDex.g[296], cts);
                    handled = true;
                    break;
                }
                if (!handled)
                {
                    await AeQv1g(cts);
                }
                return null;
            }
            // The location is read once here and shared by the branches below, including the
            // fallback modes that name macros or queries after it.
            string location = Ae2jBjj.Ae0jkK9x;
            if (command == raldaDex.g[297])
            {
                AeJJKg = Ae3xY3b2w.Query;
                Aeb3w7z();
                raldaDex.Aevz9y3g.Aeby5j();
                // With no location, an empty AevQZ9q is passed to AexZ6k9j and the workbook is
                // left untouched.
                if (string.IsNullOrEmpty(location))
                {
                    AexZ6k9j(new AevQZ9q());
                    return null;
                }
                // The order is: load the query found at the location, call AeY0yv on it, wait for
                // raldaDex.Ae6xGGQ when Ae2x1vZW is false, and only then call Aej2z4kw. AejKX5j is
                // set to false here, while the other query-writing branches set it to true.
                AexZ6k9j(Ae2jBjj.Aej0z1zW(location));
                await Ae2jBjj.AeY0yv(location, cts);
                if (!raldaDex.Ae2x1vZW)
                {
                    await raldaDex.Ae6xGGQ;
                }
                await Ae2jBjj.Aej2z4kw(true, cts);
                Aevz9y3g.AejKX5j = false;
                Aevz9y3g.AeB7y1x();
            }
            else if (command == raldaDex.g[298])
            {
                // This branch does the same as the one above but skips AeY0yv, the wait on Ae6xGGQ
                // and the AejKX5j update.
                AeJJKg = Ae3xY3b2w.Query;
                Aeb3w7z();
                raldaDex.Aevz9y3g.Aeby5j();
                if (string.IsNullOrEmpty(location))
                {
                    AexZ6k9j(new AevQZ9q());
                    return null;
                }
                AexZ6k9j(Ae2jBjj.Aej0z1zW(location));
                await Ae2jBjj.Aej2z4kw(true, cts);
            }
            else if (command == raldaDex.g[299])
            {
                AeJJKg = Ae3xY3b2w.Query;
                Aeb3w7z();
                raldaDex.Aevz9y3g.Aeby5j();
                // The branch returns before the location check when AeQXBj has no Function
                // entries, so nothing is written and no message is shown.
                if (AeQXBj.Function.Count == 0) return null;
                if (string.IsNullOrEmpty(location))
                {
                    raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[300]);
                    return null;
                }
                // The two placement settings are rebuilt from the location, split at its first
                // '!'. For example, "Sheet1!B4" gives "set worksheet=Sheet1" and "set
                // topleftcell=B4". Other entries are copied unchanged and keep their order.
                var settings = AeQXBj.AeJB0q1x;
                if (settings.Count > 0)
                {
                    var updatedSettings = new List<string>();
                    foreach (var setting in settings)
                    {
                        // The match uses Contains, so any entry holding this text anywhere is
                        // replaced in full. An entry that matches both keys counts as a worksheet
                        // entry, because that test comes first.
                        if (setting.Contains("set worksheet="))
                        {
                            // With no '!' in the location, IndexOf returns -1 and Substring(0, -1)
                            // throws ArgumentOutOfRangeException.
                            var worksheet = location.Substring(0, location.IndexOf(char.ToString('!')));
                            updatedSettings.Add("set worksheet=" + worksheet);
                        }
                        else if (setting.Contains("set topleftcell="))
                        {
                            // With no '!', IndexOf returns -1, so Substring(0) keeps the whole
                            // location as the cell.
                            var topLeftCell = location.Substring(location.IndexOf(char.ToString('!')) + 1);
                            updatedSettings.Add("set topleftcell=" + topLeftCell);
                        }
                        else
                        {
                            updatedSettings.Add(setting);
                        }
                    }
                    // The rebuilt list replaces the settings on AeQXBj itself, so the new
                    // placement stays on that object after Aeg3g4k writes it to the location.
                    AeQXBj.AeJB0q1x = updatedSettings;
                }
                raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[301]);
                await Ae2jBjj.Aeg3g4k(location, AeQXBj, cts);
                if (!raldaDex.Ae2x1vZW)
                {
                    await raldaDex.Ae6xGGQ;
                }
                await Ae2jBjj.Aej2z4kw(true, cts);
                // Setting AejKX5j to true before AeB7y1x is what separates this save path from the
                // load path above, which sets it to false.
                Aevz9y3g.AejKX5j = true;
                Aevz9y3g.AeB7y1x();
            }
            else if (command == raldaDex.g[302])
            {
                // Ae0jkK9x is read again here instead of using the location snapshot. An empty
                // value stops the branch before anything is built.
                if (string.IsNullOrEmpty(Ae2jBjj.Ae0jkK9x))
                    return null;
                var query = Ae2jBjj.Aej0z1zW(Ae2jBjj.Ae0jkK9x);
                // Only non-null, non-empty lists are gathered, in a fixed order: Function,
                // Aev8g2qB, AevqZ0g, Filter, Sort, Top, AeJ0w7jw, AeJB0q1x. A query holding only
                // Function and Sort entries gives two sections, in that order.
                var sections = new List<List<string>>();
                if (query.Function != null && query.Function.Count > 0)
                {
                    sections.Add(query.Function);
                }
                if (query.Aev8g2qB != null && query.Aev8g2qB.Count > 0)
                {
                    sections.Add(query.Aev8g2qB);
                }
                if (query.AevqZ0g != null && query.AevqZ0g.Count > 0)
                {
                    sections.Add(query.AevqZ0g);
                }
                if (query.Filter != null && query.Filter.Count > 0)
                {
                    sections.Add(query.Filter);
                }
                if (query.Sort != null && query.Sort.Count > 0)
                {
                    sections.Add(query.Sort);
                }
                if (query.Top != null && query.Top.Count > 0)
                {
                    sections.Add(query.Top);
                }
                if (query.AeJ0w7jw != null && query.AeJ0w7jw.Count > 0)
                {
                    sections.Add(query.AeJ0w7jw);
                }
                if (query.AeJB0q1x != null && query.AeJB0q1x.Count > 0)
                {
                    sections.Add(query.AeJB0q1x);
                }
                // If the location already appears in the list from Ae2qq1xY, a message with g[303]
                // plus the location is shown and nothing is written. The sections built above are
                // then discarded.
                if (Ae2jBjj.Ae2qq1xY().Contains(location))
                {
                    raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[303] + location);
                    return null;
                }
                // The steps run in this order: write the sections under the location name, refresh
                // with AeWY2k, call AeQJy5w and AeY0yv on the location, then Aej2z4kw. After that
                // the mode switches to Macro, so the next command is handled as macro input.
                await Ae2jBjj.AeQ3j1z9y(location, sections, cts);
                await Ae2jBjj.AeWY2k(cts);
                AeQJy5w(location);
                await Ae2jBjj.AeY0yv(location, cts);
                await Ae2jBjj.Aej2z4kw(true, cts);
                Aevz9y3g.AejKX5j = false;
                Aevz9y3g.AeB7y1x();
                AeJJKg = Ae3xY3b2w.Macro;
                Aeb3w7z(true);
                raldaDex.Aevz9y3g.Aeby5j();
            }
            else if (command.StartsWith("ᴁ") || command.Contains(".ᴁ"))
            {
                var macroName = command.Replace("ᴁ", string.Empty);
                await AeJY9yb(macroName, null, cts);
                await AeQv1g(cts);
            }
            else
            {
                string activeQueryName = null;
                // An empty command skips every handler but still reaches the reporting steps at
                // the end, with a null result.
                if (!string.IsNullOrEmpty(command))
                {
                    if (command == raldaDex.g[304])
                    {
                        // The list returned by Ae6q8y7j6z is discarded here. It is called with an
                        // empty list and the sizes 700 and 800.
                        await Ae6q8y7j6z(raldaDex.g[305], new List<string>(), 700, 800, cts);
                    }
                    else if (command == raldaDex.g[306] || command == raldaDex.g[307])
                    {
                        // Ae9x9x7wb is paired with Aej9bBv in the finally block, so the pair
                        // completes even when the work throws. AeQv1g is awaited before Aej9bBv.
                        raldaDex.Ae9x9x7wb();
                        try
                        {
                            try
                            {
                                // Aeb7bJ is tried first when AeqBQv allows it. Ae9yBB runs only if
                                // that left no result, Ae3q3w3zJ returns true and the token is not
                                // cancelled.
                                if (Ae2jBjj.AeqBQv())
                                {
                                    result = await Aeb7bJ(false, cts);
                                }
                                if (string.IsNullOrEmpty(result) && Ae2jBjj.Ae3q3w3zJ() && !cts.IsCancellationRequested)
                                {
                                    result = await Ae9yBB(false, cts);
                                }
                            }
                            catch (Exception ex)
                            {
                                // The exception is logged under g[306], and its message becomes
                                // the result. It is then shown and recorded below instead of
                                // propagating to the caller.
                                raldaDex.AeqbzQ(raldaDex.g[306], ex);
                                result = ex?.Message;
                            }
                        }
                        finally
                        {
                            await AeQv1g(cts);
                            raldaDex.Aej9bBv();
                        }
                    }
                    else if (command == raldaDex.g[308])
                    {
                        raldaDex.Ae9x9x7wb();
                        AeJJKg = Ae3xY3b2w.Macro;
                        Aeb3w7z(true);
                        raldaDex.Aevz9y3g.Aeby5j();
                        await Task.Delay(50);
                        try
                        {
                            await Ae2jBjj.AeWY2k(cts);
                            await Aeq9bQ1g(cts);
                            // The macro list is read after AeWY2k and Aeq9bQ1g have run. If the
                            // list is empty, no picker appears, the selection stays empty and
                            // nothing runs.
                            var macroNames = Ae2jBjj.Ae2qq1xY();
                            var selectedMacros = new List<string>();
                            if (macroNames.Count > 0)
                            {
                                selectedMacros = await Ae6q8y7j6z(raldaDex.g[309], macroNames, 400, 600, cts);
                            }
                            // A single selection starting with '!' is returned as the result text
                            // and is not run as a macro name.
                            if (selectedMacros.Count == 1 && selectedMacros[0].StartsWith('!'))
                            {
                                result = selectedMacros[0];
                            }
                            else
                            {
                                // Macros run in the order chosen, and the loop stops at the first
                                // non-empty result. A result starting with g[107] is cleared so it
                                // does not stop the loop. For example, with A, B and C chosen, if
                                // A returns null and B returns other text, C never runs.
                                foreach (var macroName in selectedMacros)
                                {
                                    if (string.IsNullOrEmpty(macroName))
                                        continue;
                                    Clear();
                                    raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[311] + macroName);
                                    // A cancellation seen before a macro starts records g[312]
                                    // plus that name and stops the loop. A cancellation during a
                                    // run that leaves an empty result records the same text, which
                                    // also stops the loop.
                                    if (cts.IsCancellationRequested)
                                    {
                                        result = raldaDex.g[312] + macroName;
                                        break;
                                    }
                                    result = await Aeqg8gQ(macroName, cts);
                                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                    {
                                        result = raldaDex.g[312] + macroName;
                                    }
                                    if (!string.IsNullOrEmpty(result) && result.StartsWith(raldaDex.g[107]))
                                    {
                                        result = null;
                                    }
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            await AeQv1g(cts);
                            raldaDex.Aej9bBv();
                        }
                    }
                    else if (command == raldaDex.g[313])
                    {
                        raldaDex.Ae9x9x7wb();
                        AeJJKg = Ae3xY3b2w.Query;
                        Aeb3w7z();
                        raldaDex.Aevz9y3g.Aeby5j();
                        await Task.Delay(50);
                        try
                        {
                            await Ae2jBjj.Ae2yYB(cts);
                            var queryNames = Ae2jBjj.Ae5jZZB();
                            var selectedQueries = new List<string>();
                            if (queryNames.Count > 0)
                            {
                                selectedQueries = await Ae6q8y7j6z(raldaDex.g[309], queryNames, 400, 600, cts);
                            }
                            if (selectedQueries.Count == 1 && selectedQueries[0].StartsWith('!'))
                            {
                                result = selectedQueries[0];
                            }
                            else
                            {
                                // Unlike the macro loop, this loop does not stop on a result.
                                // Every selected query with Function entries runs unless
                                // cancellation is seen first, and the result keeps only the last
                                // query's outcome.
                                foreach (var queryName in selectedQueries)
                                {
                                    activeQueryName = queryName;
                                    Clear();
                                    var query = Ae2jBjj.Aej0z1zW(queryName);
                                    // Queries with an empty Function list are skipped, but Clear
                                    // and activeQueryName have already been applied for them.
                                    if (query.Function.Count > 0)
                                    {
                                        raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[315] + queryName);
                                        if (cts.IsCancellationRequested)
                                        {
                                            result = raldaDex.g[312] + queryName;
                                            break;
                                        }
                                        result = await AeJzzy(query, cts);
                                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                        {
                                            result = raldaDex.g[312] + queryName;
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            await AeQv1g(cts);
                            raldaDex.Aej9bBv();
                        }
                    }
                    else if (command == raldaDex.g[316])
                    {
                        raldaDex.Ae9x9x7wb();
                        AeJJKg = Ae3xY3b2w.Query;
                        Aeb3w7z();
                        raldaDex.Aevz9y3g.Aeby5j();
                        await Task.Delay(50);
                        try
                        {
                            Clear();
                            await Ae2jBjj.Ae2yYB(cts);
                            // Only the query stored at the location is run. If cancellation leaves
                            // an empty result, g[48] is reported instead.
                            AevQZ9q query = Ae2jBjj.Aej0z1zW(location);
                            if (query.Function.Count > 0)
                            {
                                activeQueryName = location;
                                raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[315] + location);
                                result = await AeJzzy(query, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                {
                                    result = raldaDex.g[48];
                                }
                            }
                        }
                        finally
                        {
                            await AeQv1g(cts);
                            raldaDex.Aej9bBv();
                        }
                    }
                    else if (command == raldaDex.g[317])
                    {
                        AeJJKg = Ae3xY3b2w.Query;
                        activeQueryName = location;
                        Aeb3w7z();
                        raldaDex.Aevz9y3g.Aeby5j();
                        Clear();
                        // AekjY2x holds g[318] while this branch works and is cleared at its end,
                        // including when the query has no usable Function entries.
                        AekjY2x = raldaDex.g[318];
                        await Ae2jBjj.Ae2yYB(cts);
                        AevQZ9q query = Ae2jBjj.Aej0z1zW(activeQueryName);
                        if (query.Function != null && query.Function.Count > 0)
                        {
                            var functions = query.Function;
                            if (functions != null && functions.Count > 0)
                            {
                                // Only the last Function entry is used, and only if it is longer
                                // than five characters. Its g[151] text is replaced with g[319]
                                // before it is passed to AeVyK along with the query and its name.
                                string lastFunction = functions[functions.Count - 1];
                                if (lastFunction != null && lastFunction.Length > 5)
                                {
                                    lastFunction = lastFunction.Replace(raldaDex.g[151], raldaDex.g[319]);
                                    var updatedQuery = await AeVyK(lastFunction, query, activeQueryName, cts);
                                    // The result comes from the updated query even when the token
                                    // is cancelled. Saving, AeQv1g and Aej2z4kw are skipped on
                                    // cancellation.
                                    result = updatedQuery.Aev2wqW;
                                    if (!cts.IsCancellationRequested)
                                    {
                                        var updatedFunctions = updatedQuery.Function;
                                        // The updated query is written back only when it still has
                                        // Function entries. AeQv1g and Aej2z4kw run either way.
                                        if (updatedFunctions != null && updatedFunctions.Count > 0)
                                        {
                                            raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[301]);
                                            await Ae2jBjj.Aeg3g4k(activeQueryName, updatedQuery, cts);
                                        }
                                        await AeQv1g(cts);
                                        await Ae2jBjj.Aej2z4kw(true, cts);
                                    }
                                }
                            }
                        }
                        AekjY2x = null;
                    }
                    else
                    {
                        // In Query mode, a command found in AeQKk0k or Ae2qK8kV first switches the
                        // mode to Interactive, so the Interactive block below handles it.
                        if (AeJJKg == Ae3xY3b2w.Query)
                        {
                            if (AeQKk0k.Contains(command) || Ae2qK8kV.Contains(command))
                            {
                                AeJJKg = Ae3xY3b2w.Interactive;
                                Aeb3w7z();
                                raldaDex.Aevz9y3g.Aeby5j();
                            }
                        }
                        // AeQG8w9g is awaited for all three modes before the command is
                        // dispatched.
                        await Ae2jBjj.AeQG8w9g(cts);
                        if (AeJJKg == Ae3xY3b2w.Interactive)
                        {
                            AekjY2x = raldaDex.g[320];
                            result = await AeB1b4z(command, cts);
                            await AeQv1g(cts);
                            AekjY2x = null;
                        }
                        else if (AeJJKg == Ae3xY3b2w.Query)
                        {
                            AekjY2x = raldaDex.g[322];
                            raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[315] + command);
                            // Only commands containing '.' are run as queries, through Ae3qKVB
                            // with the location. Any other text gets g[323] as the result, and the
                            // wait, Aej2z4kw and the AejKX5j update still follow.
                            if (command.Contains('.'))
                            {
                                await Ae2jBjj.Ae2yYB(cts);
                                result = await Ae3qKVB(command, location, cts);
                                await AeQv1g(cts);
                            }
                            else
                            {
                                result = raldaDex.g[323];
                            }
                            AekjY2x = null;
                            if (!raldaDex.Ae2x1vZW)
                            {
                                await raldaDex.Ae6xGGQ;
                            }
                            await Ae2jBjj.Aej2z4kw(true, cts);
                            Aevz9y3g.AejKX5j = true;
                            Aevz9y3g.AeB7y1x();
                        }
                        else if (AeJJKg == Ae3xY3b2w.Macro)
                        {
                            AekjY2x = raldaDex.g[324];
                            // The macro sheet is created through Aej1jy1q when AeXzw7k does not
                            // list it, so the recorded command has a place to go.
                            if (!Ae2jBjj.AeXzw7k.Contains("ᴁ PririTia Macros"))
                            {
                                await Ae2jBjj.Aej1jy1q("ᴁ PririTia Macros", cts);
                            }
                            raldaDex.Aevz9y3g.AeJbV8q(raldaDex.g[311] + command);
                            // While a macro name is held, Ae6y1z8y is -1 and Ae0j4wxg is
                            // non-empty, AeQ1wZx asks with g[325]. An "OK" stores the current
                            // count in Ae6y1z8y. Any other answer clears the name, so the block
                            // below picks a new one.
                            if (!string.IsNullOrEmpty(AejZ6yq) && Ae6y1z8y == -1 && Ae0j4wxg.Count > 0)
                            {
                                if (await raldaDex.Aevz9y3g.AeQ1wZx(raldaDex.g[325], cts) == "OK")
                                {
                                    Ae6y1z8y = Ae0j4wxg.Count;
                                }
                                else
                                {
                                    AejZ6yq = null;
                                }
                            }
                            // A new name starts from the location. If that name is taken, g[229],
                            // a number and g[326] are appended, using the smallest number from 1
                            // upward that is not in use. If both the base name and its 1 variant
                            // exist, 2 is used.
                            if (string.IsNullOrEmpty(AejZ6yq))
                            {
                                Clear();
                                await Ae2jBjj.AeWY2k(cts);
                                var macroName = location;
                                var existingMacros = Ae2jBjj.Ae2qq1xY();
                                if (existingMacros.Contains(macroName))
                                {
                                    int i = 1;
                                    for (; existingMacros.Contains(macroName + raldaDex.g[229] + i.ToString() + raldaDex.g[326]); ++i)
                                    {
                                    }
                                    macroName = macroName + raldaDex.g[229] + i.ToString() + raldaDex.g[326];
                                }
                                AejZ6yq = macroName;
                            }
                            // AeqkVv receives the raw command and uses the macro name held in
                            // AejZ6yq, whether it was kept or newly chosen above.
                            result = await AeqkVv(command, cts);
                            AekjY2x = null;
                            await AeQv1g(cts);
                        }
                    }
                }
                // A non-empty result is shown and added to Aejzb6z. AeQWZG then receives the
                // lower-cased command together with all entries gathered since the last clear.
                if (!string.IsNullOrEmpty(result))
                {
                    raldaDex.Aevz9y3g.AeJbV8q(result);
                    Aejzb6z.Add(result);
                }
                raldaDex.AeQWZG(command.ToLower(), Aejzb6z?.ToArray());
                // Clearing after the report keeps entries from this call out of the next call's
                // report.
                Aejzb6z.Clear();
                activeQueryName = null;
                // The method waits for raldaDex.Ae6xGGQ when Ae2x1vZW is false, so the result is
                // returned only after that task completes.
                if (!raldaDex.Ae2x1vZW)
                {
                    await raldaDex.Ae6xGGQ;
                }
                return result;
            }
            return null;
        }
    }
}
