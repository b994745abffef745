/*
 * Dispatches one command string for Aek1b5jw. Fixed commands switch the mode held in AeJqGX among
 * Interactive, Query and Macro. Commands matched against raldaDex.g entries drive a sequence of
 * Ae3jv1v2y calls on the address read from Ae3jv1v2y.AeJ5xy6g, and any other text runs under the
 * current mode. Many branches set the mode, call Ae4bYk (true only for Macro) and then
 * raldaDex.Aek3gWW.AeBB4v. Branches that return early skip the shared tail, which shows the
 * result, passes the lowered command and the messages in Aej9zQ1x to raldaDex.Aeqybg, and clears
 * that list.
 */
using raldaDex;
using PririTia.AekbkA;
using PririTia.AekdyA;
using PririTia.AeLqkR;
using PririTia.AeM7kb;
using PririTia.AeM9kr;
using PririTia.AeMCkB;
using PririTia.AeMHkR;
using PririTia.AeNJka;
using PririTia.AeOIke;
using PririTia.AeOOkw;
using PririTia.AeOQkC;
using PririTia.AeOWkR;
using PririTia.AeOxkA;
using PririTia.AePOkl;
using PririTia.AePwkA;
using PririTia.AePZkX;
using PririTia.AeQ3kT;
using PririTia.AeQ3kZ;
using PririTia.AeRbkB;
using PririTia.AeRskd;
using PririTia.AeRtkc;
using PririTia.AeRtke;
using PririTia.AeUIkE;
using PririTia.AeV0kn;
using PririTia.AeXVkQ;
using PririTia.AeXqkf;
using PririTia.AeWakW;
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.FileProviders.Physical;
using MmsfcxVrqO4SUjJYRsfrun;
using System.Runtime.CompilerServices;
using Aek12Ia30B3RI;
using Aek4l9wcyBIj;
using System.Linq;
using System.Runtime.ExceptionServices;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using System.ComponentModel;

namespace PririTia
{
    public partial class Aek1b5jw : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null from every early-return branch; otherwise returns whatever result the
        /// chosen branch produced, which may still be null when nothing was reported.
        /// </summary>
        public async Task<string> Ae5j6bJw(string command, CancellationToken cts)
        {
            // A token that is already cancelled stops here before any mode or state is touched.
            if (cts.IsCancellationRequested) return null;
            string result = null;
            // The three mode commands differ only in the enum value and the flag passed to Ae4bYk;
            // none of them reaches the logging tail.
            if (command == "Interactive") { AeJqGX = Aex2bgY.Interactive; Ae4bYk(false); raldaDex.Aek3gWW.AeBB4v(); return null; }
            if (command == "Quick Query") { AeJqGX = Aex2bgY.Query; Ae4bYk(false); raldaDex.Aek3gWW.AeBB4v(); return null; }
            if (command == "AE Macro") { AeJqGX = Aex2bgY.Macro; Ae4bYk(true); raldaDex.Aek3gWW.AeBB4v(); return null; }
            if (command == raldaDex.g[291])
            {
                // AewGx and Ae8qGkK are awaited in this order before Ae0xzzB is read.
                await Ae3jv1v2y.AewGx(cts);
                await Ae3jv1v2y.Ae8qGkK(cts);
                bool handled = false;
                foreach (string workbookName in Ae3jv1v2y.Ae0xzzB)
                {
                    // Picks the first name without the leading ᴁ and stops after one call; if
                    // every name carries the prefix, or the list is empty, Ae8q8v3y runs instead.
                    if (workbookName.StartsWith("ᴁ")) continue;
                    await Ae3jv1v2y.Aevg7w($"{workbookName}{raldaDex.g[292]}", cts);
                    handled = true;
                    break;
                }
                if (!handled) await Ae8q8v3y(cts);
                return null;
            }
            // Read once here and reused by the branches below; the branch at 133 re-reads the
            // property for its own check.
            string address = Ae3jv1v2y.AeJ5xy6g;
            if (command == raldaDex.g[293])
            {
                AeJqGX = Aex2bgY.Query;
                Ae4bYk(false);
                raldaDex.Aek3gWW.AeBB4v();
                // With no address, an empty AeVzq7z is passed to Ae1jGbk and nothing else runs.
                if (string.IsNullOrEmpty(address)) { Ae1jGbk(new AeVzq7z()); return null; }
                Ae1jGbk(Ae3jv1v2y.AeQgbX(address));
                await Ae3jv1v2y.AeY6bY(address, cts);
                // Waits on raldaDex.Aex5gj8q only while Ae2x2kX0q is false, so Ae3jZz0q runs after
                // it.
                if (!raldaDex.Ae2x2kX0q) await raldaDex.Aex5gj8q;
                await Ae3jv1v2y.Ae3jZz0q(true, cts);
                // Branches that create from an address set Aej0x6b1g false before Ae9b7b5b, while
                // the query-running branches at 127 and 371 set it true.
                Aek3gWW.Aej0x6b1g = false;
                Aek3gWW.Ae9b7b5b();
                return null;
            }
            if (command == raldaDex.g[294])
            {
                AeJqGX = Aex2bgY.Query;
                Ae4bYk(false);
                raldaDex.Aek3gWW.AeBB4v();
                if (string.IsNullOrEmpty(address)) { Ae1jGbk(new AeVzq7z()); return null; }
                Ae1jGbk(Ae3jv1v2y.AeQgbX(address));
                await Ae3jv1v2y.Ae3jZz0q(true, cts);
                return null;
            }
            if (command == raldaDex.g[295])
            {
                AeJqGX = Aex2bgY.Query;
                Ae4bYk(false);
                raldaDex.Aek3gWW.AeBB4v();
                // An Ae3q5xxQ with no Function lines returns silently, before the missing-address
                // message at 104 is considered.
                if (Ae3q5xxQ.Function.Count == 0) return null;
                if (string.IsNullOrEmpty(address)) { raldaDex.Aek3gWW.Ae8j9vWK(raldaDex.g[296]); return null; }
                List<string> settings = Ae3q5xxQ.Ae3jvkY;
                if (settings.Count > 0)
                {
                    List<string> updatedSettings = new List<string>();
                    foreach (string setting in settings)
                    {
                        // Each setting containing either marker is replaced whole and keeps its
                        // position. For address Data!B3 the entries become set worksheet=Data and
                        // set topleftcell=B3, and all other settings are copied unchanged.
                        if (setting.Contains("set worksheet="))
                        {
                            updatedSettings.Add($"set worksheet={address.Substring(0, address.IndexOf("!"))}");
                        }
                        else if (setting.Contains("set topleftcell="))
                        {
                            updatedSettings.Add($"set topleftcell={address.Substring(address.IndexOf("!") + 1)}");
                        }
                        else updatedSettings.Add(setting);
                    }
                    Ae3q5xxQ.Ae3jvkY = updatedSettings;
                }
                raldaDex.Aek3gWW.Ae8j9vWK(raldaDex.g[297]);
                // The adjusted Ae3q5xxQ is handed to AeGWK for the current address.
                await Ae3jv1v2y.AeGWK(address, Ae3q5xxQ, cts);
                if (!raldaDex.Ae2x2kX0q) await raldaDex.Aex5gj8q;
                await Ae3jv1v2y.Ae3jZz0q(true, cts);
                Aek3gWW.Aej0x6b1g = true;
                Aek3gWW.Ae9b7b5b();
                return null;
            }
            if (command == raldaDex.g[298])
            {
                if (string.IsNullOrEmpty(Ae3jv1v2y.AeJ5xy6g)) return null;
                AeVzq7z query = Ae3jv1v2y.AeQgbX(Ae3jv1v2y.AeJ5xy6g);
                // Collects the non-empty parts of the query in a fixed order, skipping null or
                // empty lists, and passes them to Ae3q1qWk in that order.
                List<List<string>> sections = new List<List<string>>();
                if (query.Function != null && query.Function.Count > 0) sections.Add(query.Function);
                if (query.Aevw1zB != null && query.Aevw1zB.Count > 0) sections.Add(query.Aevw1zB);
                if (query.AevZqW != null && query.AevZqW.Count > 0) sections.Add(query.AevZqW);
                if (query.Filter != null && query.Filter.Count > 0) sections.Add(query.Filter);
                if (query.Sort != null && query.Sort.Count > 0) sections.Add(query.Sort);
                if (query.Top != null && query.Top.Count > 0) sections.Add(query.Top);
                if (query.Aej9yvb != null && query.Aej9yvb.Count > 0) sections.Add(query.Aej9yvb);
                if (query.Ae3jvkY != null && query.Ae3jvkY.Count > 0) sections.Add(query.Ae3jvkY);
                // If the address is already in the Ae1q1qqw list, only a message is shown and
                // nothing is written.
                if (Ae3jv1v2y.Ae1q1qqw().Contains(address))
                {
                    raldaDex.Aek3gWW.Ae8j9vWK($"{raldaDex.g[299]}{address}");
                    return null;
                }
                await Ae3jv1v2y.Ae3q1qWk(address, sections, cts);
                await Ae3jv1v2y.Aewb0v(cts);
                // The steps run in order: Ae3q1qWk, Aewb0v, Ae0q0jvJ, AeY6bY, Ae3jZz0q. The mode
                // then switches to Macro at the end, not before.
                Ae0q0jvJ(address);
                await Ae3jv1v2y.AeY6bY(address, cts);
                await Ae3jv1v2y.Ae3jZz0q(true, cts);
                Aek3gWW.Aej0x6b1g = false;
                Aek3gWW.Ae9b7b5b();
                AeJqGX = Aex2bgY.Macro;
                Ae4bYk(true);
                raldaDex.Aek3gWW.AeBB4v();
                return null;
            }
            if (command.StartsWith("ᴁ") || command.Contains(".ᴁ"))
            {
                // Removes every ᴁ character, so ᴁFoo becomes Foo and Book.ᴁFoo becomes Book.Foo,
                // then calls Ae8jyZ3w with null as its second argument.
                string name = command.Replace("ᴁ", string.Empty);
                await Ae8jyZ3w(name, null, cts);
                await Ae8q8v3y(cts);
                return null;
            }
            if (string.IsNullOrEmpty(command)) { }
            else if (command == raldaDex.g[300]) await AeqBW6q(raldaDex.g[301], new List<string>(), 700d, 800d, cts);
            else if (command == raldaDex.g[302] || command == raldaDex.g[303])
            {
                // AexxZ3w is paired with Ae9j5vgb in the finally block, so the pair closes even
                // when an await throws or is cancelled.
                raldaDex.AexxZ3w();
                try
                {
                    try
                    {
                        if (Ae3jv1v2y.Ae5q6vy5g())
                        {
                            result = await AeBv8v(false, cts);
                        }
                        // The second path runs only when the first produced no result, Ae6q3yBZ is
                        // true and the token is not cancelled.
                        if (string.IsNullOrEmpty(result) && Ae3jv1v2y.Ae6q3yBZ() && !cts.IsCancellationRequested)
                        {
                            result = await AeY1v9w(false, cts);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception is logged, and its message becomes the result so that the
                        // tail shows it.
                        raldaDex.Aeq5v2bb(raldaDex.g[302], ex);
                        result = ex?.Message;
                    }
                }
                finally
                {
                    await Ae8q8v3y(cts);
                    raldaDex.Ae9j5vgb();
                }
            }
            else if (command == raldaDex.g[304])
            {
                raldaDex.AexxZ3w();
                AeJqGX = Aex2bgY.Macro;
                Ae4bYk(true);
                raldaDex.Aek3gWW.AeBB4v();
                await Task.Delay(50);
                try
                {
                    await Ae3jv1v2y.Aewb0v(cts);
                    await Ae0q0vWX(cts);
                    // The macro list is read only after Aewb0v and Ae0q0vWX have completed; an
                    // empty list skips the picker and leaves selected empty.
                    List<string> macros = Ae3jv1v2y.Ae1q1qqw();
                    List<string> selected = new List<string>();
                    if (macros.Count > 0)
                    {
                        selected = await AeqBW6q(raldaDex.g[305], macros, 400d, 600d, cts);
                    }
                    // A single selection starting with '!' is treated as the result text itself,
                    // not as a macro name.
                    if (selected.Count == 1 && selected[0].StartsWith('!')) result = selected[0];
                    else
                    {
                        foreach (string macro in selected)
                        {
                            if (string.IsNullOrEmpty(macro)) continue;
                            Clear();
                            raldaDex.Aek3gWW.Ae8j9vWK($"{raldaDex.g[307]}{macro}");
                            // Cancellation is checked before each macro and ends the loop with the
                            // cancel text plus that macro's name.
                            if (cts.IsCancellationRequested) { result = $"{raldaDex.g[308]}{macro}"; break; }
                            result = await Ae2qgKb(macro, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = $"{raldaDex.g[308]}{macro}";
                            // A result beginning with raldaDex.g[103] is cleared, so the loop
                            // moves on to the next macro. Any other non-empty result stops the
                            // loop.
                            if (!string.IsNullOrEmpty(result) && result.StartsWith(raldaDex.g[103])) result = null;
                            if (string.IsNullOrEmpty(result)) continue;
                            break;
                        }
                    }
                }
                finally
                {
                    await Ae8q8v3y(cts);
                    raldaDex.Ae9j5vgb();
                }
            }
            else if (command == raldaDex.g[309])
            {
                raldaDex.AexxZ3w();
                AeJqGX = Aex2bgY.Query;
                Ae4bYk(false);
                raldaDex.Aek3gWW.AeBB4v();
                await Task.Delay(50);
                try
                {
                    await Ae3jv1v2y.AeY3bW(cts);
                    List<string> queries = Ae3jv1v2y.Ae7q9gb5q();
                    List<string> selected = new List<string>();
                    if (queries.Count > 0)
                    {
                        selected = await AeqBW6q(raldaDex.g[305], queries, 400d, 600d, cts);
                    }
                    if (selected.Count == 1 && selected[0].StartsWith('!')) result = selected[0];
                    else
                    {
                        // Every selected query is run in turn, so result ends up holding the
                        // outcome of the last query that had Function lines.
                        foreach (string queryAddress in selected)
                        {
                            Clear();
                            AeVzq7z query = Ae3jv1v2y.AeQgbX(queryAddress);
                            // Queries without Function lines are skipped and leave no message.
                            if (query.Function.Count > 0)
                            {
                                raldaDex.Aek3gWW.Ae8j9vWK($"{raldaDex.g[311]}{queryAddress}");
                                if (cts.IsCancellationRequested) { result = $"{raldaDex.g[308]}{queryAddress}"; break; }
                                result = await Ae8q7gb4j(query, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = $"{raldaDex.g[308]}{queryAddress}";
                            }
                        }
                    }
                }
                finally
                {
                    await Ae8q8v3y(cts);
                    raldaDex.Ae9j5vgb();
                }
            }
            else if (command == raldaDex.g[312])
            {
                raldaDex.AexxZ3w();
                AeJqGX = Aex2bgY.Query;
                Ae4bYk(false);
                raldaDex.Aek3gWW.AeBB4v();
                await Task.Delay(50);
                try
                {
                    Clear();
                    await Ae3jv1v2y.AeY3bW(cts);
                    AeVzq7z query = Ae3jv1v2y.AeQgbX(address);
                    if (query.Function.Count > 0)
                    {
                        raldaDex.Aek3gWW.Ae8j9vWK($"{raldaDex.g[311]}{address}");
                        result = await Ae8q7gb4j(query, cts);
                        // Unlike the multi-query branch, cancellation here yields the fixed
                        // raldaDex.g[293] text, not one that names the address.
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = raldaDex.g[47];
                    }
                }
                finally
                {
                    await Ae8q8v3y(cts);
                    raldaDex.Ae9j5vgb();
                }
            }
            else if (command == raldaDex.g[313])
            {
                AeJqGX = Aex2bgY.Query;
                string queryAddress = address;
                Ae4bYk(false);
                raldaDex.Aek3gWW.AeBB4v();
                Clear();
                // AekjZx is set for the length of the edit and reset to null at 336 on every path
                // that does not throw.
                AekjZx = raldaDex.g[314];
                await Ae3jv1v2y.AeY3bW(cts);
                AeVzq7z query = Ae3jv1v2y.AeQgbX(queryAddress);
                if (query.Function != null && query.Function.Count > 0)
                {
                    List<string> functions = query.Function;
                    if (functions != null && functions.Count > 0)
                    {
                        string lastFunction = functions[functions.Count - 1];
                        // Only a last Function line longer than five characters is edited; shorter
                        // ones leave result null and save nothing.
                        if (lastFunction != null && lastFunction.Length > 5)
                        {
                            lastFunction = lastFunction.Replace(raldaDex.g[147], raldaDex.g[315]);
                            AeVzq7z editedQuery = await AevbY(lastFunction, query, queryAddress, cts);
                            result = editedQuery.AeVyZW;
                            // When cancelled, result still holds AeVyZW, but nothing is saved and
                            // Ae8q8v3y is skipped.
                            if (!cts.IsCancellationRequested)
                            {
                                // The edited query is saved only if it still has Function lines,
                                // while the refresh steps below run either way.
                                if (editedQuery.Function != null && editedQuery.Function.Count > 0)
                                {
                                    raldaDex.Aek3gWW.Ae8j9vWK(raldaDex.g[297]);
                                    await Ae3jv1v2y.AeGWK(queryAddress, editedQuery, cts);
                                }
                                await Ae8q8v3y(cts);
                                await Ae3jv1v2y.Ae3jZz0q(true, cts);
                            }
                        }
                    }
                }
                AekjZx = null;
            }
            else
            {
                if (AeJqGX == Aex2bgY.Query)
                {
                    // In Query mode, a command listed in Ae1qk2zW or AeQ7k1zG first switches to
                    // Interactive, so it is handled by the Interactive branch below.
                    if (Ae1qk2zW.Contains(command) || AeQ7k1zG.Contains(command))
                    {
                        AeJqGX = Aex2bgY.Interactive;
                        Ae4bYk(false);
                        raldaDex.Aek3gWW.AeBB4v();
                    }
                }
                await Ae3jv1v2y.Ae8qGkK(cts);
                if (AeJqGX == Aex2bgY.Interactive)
                {
                    AekjZx = raldaDex.g[316];
                    result = await AeBvX(command, cts);
                    await Ae8q8v3y(cts);
                    AekjZx = null;
                }
                else if (AeJqGX == Aex2bgY.Query)
                {
                    AekjZx = raldaDex.g[318];
                    raldaDex.Aek3gWW.Ae8j9vWK($"{raldaDex.g[311]}{command}");
                    // Query text without a '.' is not run and yields the raldaDex.g[319] text
                    // instead.
                    if (command.Contains('.'))
                    {
                        await Ae3jv1v2y.AeY3bW(cts);
                        result = await AeQ2k4jQ(command, address, cts);
                        await Ae8q8v3y(cts);
                    }
                    else result = raldaDex.g[319];
                    AekjZx = null;
                    if (!raldaDex.Ae2x2kX0q) await raldaDex.Aex5gj8q;
                    await Ae3jv1v2y.Ae3jZz0q(true, cts);
                    Aek3gWW.Aej0x6b1g = true;
                    Aek3gWW.Ae9b7b5b();
                }
                else if (AeJqGX == Aex2bgY.Macro)
                {
                    AekjZx = raldaDex.g[320];
                    // If Ae0xzzB lacks the name ᴁ PririTia Macros, Ae9j0j7q4v is called with it
                    // before recording starts.
                    if (!Ae3jv1v2y.Ae0xzzB.Contains("ᴁ PririTia Macros"))
                    {
                        await Ae3jv1v2y.Ae9j0j7q4v("ᴁ PririTia Macros", cts);
                    }
                    raldaDex.Aek3gWW.Ae8j9vWK($"{raldaDex.g[307]}{command}");
                    // With a pending AeJ0zj2x, Ae5y1zZ still -1 and entries in AeJYb8y, the user
                    // is asked. OK records the current count in Ae5y1zZ, while any other answer
                    // clears AeJ0zj2x so that a fresh name is derived below.
                    if (!string.IsNullOrEmpty(AeJ0zj2x) && Ae5y1zZ == -1 && AeJYb8y.Count > 0)
                    {
                        string answer = await raldaDex.Aek3gWW.Ae3qy1bq(raldaDex.g[321], cts);
                        if (answer == "OK") Ae5y1zZ = AeJYb8y.Count;
                        else AeJ0zj2x = null;
                    }
                    if (string.IsNullOrEmpty(AeJ0zj2x))
                    {
                        Clear();
                        await Ae3jv1v2y.Aewb0v(cts);
                        string macroName = address;
                        List<string> existingMacros = Ae3jv1v2y.Ae1q1qqw();
                        if (existingMacros.Contains(macroName))
                        {
                            int index = 1;
                            // Finds the first free numbered variant of the address. If the address
                            // and its variants numbered 1 and 2 already exist, index stops at 3.
                            for (; existingMacros.Contains($"{macroName}{raldaDex.g[225]}{index.ToString()}{raldaDex.g[322]}"); index++) { }
                            macroName = $"{macroName}{raldaDex.g[225]}{index.ToString()}{raldaDex.g[322]}";
                        }
                        AeJ0zj2x = macroName;
                    }
                    result = await AeQ7kJz(command, cts);
                    AekjZx = null;
                    await Ae8q8v3y(cts);
                }
            }
            // Only a non-empty result is shown and added to Aej9zQ1x before the messages are
            // passed on.
            if (!string.IsNullOrEmpty(result))
            {
                raldaDex.Aek3gWW.Ae8j9vWK(result);
                Aej9zQ1x.Add(result);
            }
            string loweredCommand = command.ToLower();
            // ToArray takes a copy, so the Clear that follows does not empty the array already
            // handed to Aeqybg, and the next command starts with an empty list.
            string[] messages = Aej9zQ1x?.ToArray();
            raldaDex.Aeqybg(loweredCommand, messages);
            Aej9zQ1x.Clear();
            if (!raldaDex.Ae2x2kX0q) await raldaDex.Aex5gj8q;
            return result;
        }
    }
}
