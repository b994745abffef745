/*
 * ExecuteCommandAsync dispatches one command string through a chain of equality and prefix checks.
 * Most branches first set the mode field Aej8x0zJ to Interactive, Query or Macro, then call Aeyzj
 * and raldaDex.Ae1v5qyK.AeBGk, and then drive AejbWx members with the caller's cancellation
 * source. The three fixed mode names, several raldaDex.g entries and the ᴁ-prefixed names return
 * null early. Every other command reaches the final block, which may build a result string. That
 * block shows the result, adds it to Ae0jqzw, reports it through raldaDex.AeQwVv and empties
 * Ae0jqzw. Long-running branches pair raldaDex.Aexk9vY with raldaDex.AejYjy in try/finally and set
 * Ae5kXb5q while they work, resetting it to null afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null at once if cts is already cancelled; cts must be non-null because it is
        /// dereferenced first. Only the final block can return a non-null result. The command is
        /// expected non-null, since the ᴁ check calls StartsWith on it.
        /// </summary>
        public async Task<string> ExecuteCommandAsync(string command, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            string result = null;
            // The three literal mode names only switch mode and refresh; Aeyzj gets true for Macro
            // and false for the other two.
            if (command == "Interactive")
            {
                Aej8x0zJ = Ae6x1wXg.Interactive;
                Aeyzj(false);
                raldaDex.Ae1v5qyK.AeBGk();
                return null;
            }
            if (command == "Quick Query")
            {
                Aej8x0zJ = Ae6x1wXg.Query;
                Aeyzj(false);
                raldaDex.Ae1v5qyK.AeBGk();
                return null;
            }
            if (command == "AE Macro")
            {
                Aej8x0zJ = Ae6x1wXg.Macro;
                Aeyzj(true);
                raldaDex.Ae1v5qyK.AeBGk();
                return null;
            }
            // Runs AegJw and then Ae1jzXy, then opens the first name in Ae2xQ3k0g that does not
            // start with ᴁ, with raldaDex.g[296] appended. For example, with names ["ᴁ X", "Data"]
            // it calls AebJy("Data" + raldaDex.g[296]). If the list is empty or every name starts
            // with ᴁ, Ae9qb3x runs instead.
            if (command == raldaDex.g[295])
            {
                await AejbWx.AegJw(cts);
                await AejbWx.Ae1jzXy(cts);
                bool found = false;

                foreach (string sheetName in AejbWx.Ae2xQ3k0g)
                {
                    if (sheetName.StartsWith("ᴁ"))
                        continue;
                    else
                    {
                        await AejbWx.AebJy(sheetName + raldaDex.g[296], cts);
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    await Ae9qb3x(cts);
                }

                return null;
            }

            // A snapshot of AejbWx.Ae8j0vZ3j taken once, so every later branch works on the
            // reference current at this point.
            string xlref = AejbWx.Ae8j0vZ3j;
            // Loads the definition at xlref through AeJzv7b into Ae4xQZb, then calls AeyGg and
            // waits on raldaDex.Aek3zyz while AexVY1g is false. It then calls AejzGb and sets
            // AeJkGZ to false before AeB9gV. An empty xlref loads a fresh AevqgB instead and
            // stops.
            if (command == raldaDex.g[297])
            {
                Aej8x0zJ = Ae6x1wXg.Query;
                Aeyzj(false);
                raldaDex.Ae1v5qyK.AeBGk();

                if (string.IsNullOrEmpty(xlref))
                {
                    Ae4xQZb(new AevqgB());
                    return null;
                }

                Ae4xQZb(AejbWx.AeJzv7b(xlref));
                await AejbWx.AeyGg(xlref, cts);
                if (!raldaDex.AexVY1g)
                {
                    await raldaDex.Aek3zyz;
                }
                await AejbWx.AejzGb(true, cts);
                Ae1v5qyK.AeJkGZ = false;
                Ae1v5qyK.AeB9gV();
                return null;
            }
            else if (command == raldaDex.g[298])
            {
                // Same loading as the branch above, but it stops after AejzGb, without AeyGg, the
                // wait or the AeJkGZ update.
                Aej8x0zJ = Ae6x1wXg.Query;
                Aeyzj(false);
                raldaDex.Ae1v5qyK.AeBGk();

                if (string.IsNullOrEmpty(xlref))
                {
                    Ae4xQZb(new AevqgB());
                    return null;
                }

                Ae4xQZb(AejbWx.AeJzv7b(xlref));
                await AejbWx.AejzGb(true, cts);
                return null;
            }
            else if (command == raldaDex.g[299])
            {
                Aej8x0zJ = Ae6x1wXg.Query;
                Aeyzj(false);
                raldaDex.Ae1v5qyK.AeBGk();

                // An empty AeQ7kZ5z.Function ends the branch before xlref is checked, so no
                // message is shown in that case.
                if(AeQ7kZ5z.Function.Count == 0)
                {
                    return null;
                }

                if (string.IsNullOrEmpty(xlref))
                {
                    raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[300]);
                    return null;
                }

                // Rewrites the AeJb7yk entries against xlref, keeping their order. An entry
                // containing "set worksheet=" becomes that text plus the part before the first
                // '!'. An entry containing "set topleftcell=" gets the part after it, and all
                // other entries are copied unchanged. For xlref "Sheet1!B3" this gives "set
                // worksheet=Sheet1" and "set topleftcell=B3". The slicing relies on xlref
                // containing '!'.
                List<string> fun = AeQ7kZ5z.AeJb7yk;

                if (fun.Count > 0)
                {
                    List<string> nfun = new List<string>();
                    foreach (var i in fun)
                    {
                        if (i.Contains("set worksheet="))
                        {
                            nfun.Add("set worksheet="+ xlref[..xlref.IndexOf(char.ToString('!'))]);
                        }
                        else if (i.Contains("set topleftcell="))
                        {
                            nfun.Add("set topleftcell=" + xlref[(xlref.IndexOf(char.ToString('!')) + 1 )..]);
                        }
                        else
                            nfun.Add(i);
                    }
                    // The rewritten list replaces AeJb7yk as a whole instead of the original being
                    // edited in place.
                    AeQ7kZ5z.AeJb7yk = nfun;
                }
                raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[301]);
                // Writes AeQ7kZ5z back at xlref, then waits, refreshes with AejzGb and sets AeJkGZ
                // to true, where the g[297] branch sets it to false.
                await AejbWx.AeqZ7j9j(xlref, AeQ7kZ5z, cts);

                if (!raldaDex.AexVY1g)
                {
                    await raldaDex.Aek3zyz;
                }
                await AejbWx.AejzGb(true, cts);
                Ae1v5qyK.AeJkGZ = true;
                Ae1v5qyK.AeB9gV();
                return null;
            }
            else if (command == raldaDex.g[302])
            {
                // This branch reads AejbWx.Ae8j0vZ3j directly; if it is empty, nothing happens.
                if (string.IsNullOrEmpty(AejbWx.Ae8j0vZ3j))
                {
                    return null;
                }
                AevqgB temp = AejbWx.AeJzv7b(AejbWx.Ae8j0vZ3j);
                // Gathers the non-empty lists of the definition in a fixed order: Function,
                // Aebzqk, Aevjzk, Filter, Sort, Top, AeJ9wGZ and AeJb7yk. Null or empty lists are
                // dropped, so a position in all does not identify its source list.
                List<List<string>> all = new List<List<string>>();
                if (temp.Function != null && temp.Function.Count > 0)
                {
                    all.Add(temp.Function);
                }
                if (temp.Aebzqk != null && temp.Aebzqk.Count > 0)
                {
                    all.Add(temp.Aebzqk);
                }
                if (temp.Aevjzk != null && temp.Aevjzk.Count > 0)
                {
                    all.Add(temp.Aevjzk);
                }
                if (temp.Filter != null && temp.Filter.Count > 0)
                {
                    all.Add(temp.Filter);
                }
                if (temp.Sort != null && temp.Sort.Count > 0)
                {
                    all.Add(temp.Sort);
                }
                if (temp.Top != null && temp.Top.Count > 0)
                {
                    all.Add(temp.Top);
                }
                if (temp.AeJ9wGZ != null && temp.AeJ9wGZ.Count > 0)
                {
                    all.Add(temp.AeJ9wGZ);
                }
                if (temp.AeJb7yk != null && temp.AeJb7yk.Count > 0)
                {
                    all.Add(temp.AeJb7yk);
                }

                // If AeqqYz already lists xlref, the raldaDex.g[303] message with xlref is shown
                // and nothing is written.
                if(AejbWx.AeqqYz().Contains(xlref))
                {
                    raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[303]+xlref);
                    return null;
                }
                // The order is: write the lists, run Ae3g4z2q, pass xlref to Ae4qxQ4v, then AeyGg
                // and AejzGb. The branch ends by switching to Macro mode.
                await AejbWx.Ae3qJk2x(xlref, all, cts);
                await AejbWx.Ae3g4z2q(cts);
                Ae4qxQ4v(xlref);
                await AejbWx.AeyGg(xlref, cts);
                await AejbWx.AejzGb(true, cts);
                Ae1v5qyK.AeJkGZ = false;
                Ae1v5qyK.AeB9gV();
                Aej8x0zJ = Ae6x1wXg.Macro;
                Aeyzj(true);
                raldaDex.Ae1v5qyK.AeBGk();
                return null;
            }
            else if (command.StartsWith("ᴁ") || command.Contains(".ᴁ"))
            {
                string name = command.Replace("ᴁ", string.Empty);
                await AeJwxW(name, null, cts);
                await Ae9qb3x(cts);
                return null;
            }

            else
            {
                // An empty command skips the whole dispatch but still reaches the reporting below
                // with a null result.
                if (!string.IsNullOrEmpty(command))
                {
                    if (command == raldaDex.g[304])
                    {
                        List<string> empty = new List<string>();
                        // The list AeQ8yBk returns is discarded, so this command leaves result
                        // null.
                        _ = await AeQ8yBk(raldaDex.g[305], empty, 700, 800, cts);
                    }
                    else if (command == raldaDex.g[306] || command == raldaDex.g[307])
                    {
                        // Either of two entries runs this path. Ae7bW8k is tried only when AeqbV5w
                        // is true. AeYgZ is tried only when that gave no result, AeqWK5w is true
                        // and cts is not cancelled.
                        raldaDex.Aexk9vY();
                        try
                        {
                            try
                            {
                                if (AejbWx.AeqbV5w())
                                {
                                    result = await Ae7bW8k(false, cts);
                                }
                                if (string.IsNullOrEmpty(result) && AejbWx.AeqWK5w() && cts.IsCancellationRequested == false)
                                {
                                    result = await AeYgZ(false, cts);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A thrown exception is logged under raldaDex.g[306] even when the
                                // command matched g[307]. Its message becomes the result, so it is
                                // shown and reported like any other result.
                                raldaDex.AeQb0kK(raldaDex.g[306], ex);
                                result = ex.Message;
                            }
                        }
                        finally
                        {
                            // The finally block makes Ae9qb3x and AejYjy run even after an
                            // exception, which keeps AejYjy paired with the earlier Aexk9vY.
                            await Ae9qb3x(cts);
                            raldaDex.AejYjy();
                        }
                    }
                    else if (command == raldaDex.g[308])
                    {
                        raldaDex.Aexk9vY();
                        Aej8x0zJ = Ae6x1wXg.Macro;
                        Aeyzj(true);
                        raldaDex.Ae1v5qyK.AeBGk();
                        // A 50 ms pause after the mode refresh before the macro work starts.
                        await Task.Delay(50);
                        try
                        {
                            await AejbWx.Ae3g4z2q(cts);
                            await Ae3q6b8bj(cts);
                            List<string> macroNames = AejbWx.AeqqYz();
                            List<string> selected = new List<string>();
                            // With no stored macro names no selection dialog opens, selected stays
                            // empty and result stays null.
                            if (macroNames.Count > 0)
                                selected = await AeQ8yBk(raldaDex.g[309], macroNames, 400, 600, cts);

                            // A single selection starting with '!' is returned as the result
                            // without running any macro.
                            if (selected.Count == 1 && selected[0].StartsWith('!'))
                            {
                                result = selected[0];
                            }
                            else
                            {
                                // Runs the selected macros in order and stops at the first
                                // non-empty result. A result starting with raldaDex.g[107] is
                                // cleared to null, so the loop moves on. If cancellation is seen
                                // before a macro runs, or after it runs with no result, the result
                                // becomes raldaDex.g[312] plus the name and the loop ends. For
                                // example, with [A, B], A's result starting with g[107] is dropped
                                // and B runs.
                                foreach (string message in selected)
                                {
                                    if (!string.IsNullOrEmpty(message))
                                    {
                                        Debug.Print(raldaDex.g[310] + message);
                                        Clear();
                                        raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[311] + message);
                                        if (cts.IsCancellationRequested)
                                        {
                                            result = raldaDex.g[312] + message;
                                            break;
                                        }
                                        result = await Ae4jZ3xG(message, cts);
                                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                        {
                                            result = raldaDex.g[312] + message;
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
                        }
                        finally
                        {
                            await Ae9qb3x(cts);
                            raldaDex.AejYjy();
                        }
                    }

                    else if (command == raldaDex.g[313])
                    {
                        raldaDex.Aexk9vY();
                        Aej8x0zJ = Ae6x1wXg.Query;
                        Aeyzj(false);
                        raldaDex.Ae1v5qyK.AeBGk();
                        await Task.Delay(50);
                        try
                        {
                            await AejbWx.Ae0w7zz(cts);
                            List<string> queryNames = AejbWx.AejZv5k();
                            List<string> selected = new List<string>();
                            if (queryNames.Count > 0)
                                selected = await AeQ8yBk(raldaDex.g[309], queryNames, 400, 600, cts);

                            if (selected.Count == 1 && selected[0].StartsWith('!'))
                            {
                                result = selected[0];
                            }
                            else
                            {
                                // Unlike the macro loop, this loop breaks only on cancellation, so
                                // each query overwrites result and the last one wins. Entries
                                // whose Function list is empty are skipped and keep the earlier
                                // result.
                                foreach (string message in selected)
                                {
                                    Debug.Print(raldaDex.g[314] + message);
                                    Clear();
                                    AevqgB temp = AejbWx.AeJzv7b(message);

                                    if (temp.Function.Count > 0)
                                    {
                                        raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[315] + message);
                                        if (cts.IsCancellationRequested)
                                        {
                                            result = raldaDex.g[312] + message;
                                            break;
                                        }
                                        result = await Aej6z7vV(temp, cts);
                                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                        {
                                            result = raldaDex.g[312] + message;
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            await Ae9qb3x(cts);
                            raldaDex.AejYjy();
                        }
                    }
                    else if (command == raldaDex.g[316])
                    {
                        raldaDex.Aexk9vY();
                        Aej8x0zJ = Ae6x1wXg.Query;
                        Aeyzj(false);
                        raldaDex.Ae1v5qyK.AeBGk();
                        await Task.Delay(50);
                        try
                        {
                            Clear();
                            await AejbWx.Ae0w7zz(cts);
                            // Runs the single query at xlref. If it is cancelled with no result,
                            // the result becomes raldaDex.g[48]. An empty Function list leaves
                            // result null.
                            AevqgB temp = AejbWx.AeJzv7b(xlref);
                            if (temp.Function.Count > 0)
                            {
                                Debug.Print(raldaDex.g[314] + xlref);
                                raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[315] + xlref);
                                result = await Aej6z7vV(temp, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                {
                                    result = raldaDex.g[48];
                                }
                            }

                        }
                        finally
                        {
                            await Ae9qb3x(cts);
                            raldaDex.AejYjy();
                        }
                    }
                    else if (command == raldaDex.g[317])
                    {
                        Aej8x0zJ = Ae6x1wXg.Query;
                        string queryName = xlref;
                        Aeyzj(false);
                        raldaDex.Ae1v5qyK.AeBGk();
                        Clear();

                        // Ae5kXb5q holds raldaDex.g[318] while this branch runs and is reset to
                        // null at its end.
                        Ae5kXb5q = raldaDex.g[318];
                        await AejbWx.Ae0w7zz(cts);
                        AevqgB temp = AejbWx.AeJzv7b(queryName);
                        if (temp.Function != null && temp.Function.Count > 0 && temp.Function != null && temp.Function.Count > 0)
                        {
                            // Uses the last Function entry, only if it is longer than five
                            // characters, after replacing raldaDex.g[151] with raldaDex.g[319].
                            string message = temp.Function[^1];
                            if (message != null && message.Length > 5)
                            {
                                message = message.Replace(raldaDex.g[151], raldaDex.g[319]);

                                Debug.Print(raldaDex.g[314] + queryName);
                                AevqgB kek = await Ae1vG8b(message, temp, queryName, cts);
                                // The result comes from kek.AevGqv. The returned definition is
                                // written back only when not cancelled and its Function list is
                                // non-empty. Ae9qb3x and AejzGb still run whenever cancellation
                                // has not been requested.
                                result = kek.AevGqv;
                                if (!cts.IsCancellationRequested)
                                {
                                    if (kek.Function != null && kek.Function.Count > 0)
                                    {
                                        raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[301]);
                                        await AejbWx.AeqZ7j9j(queryName, kek, cts);
                                    }
                                    await Ae9qb3x(cts);
                                    await AejbWx.AejzGb(true, cts);
                                }
                            }
                        }
                        Ae5kXb5q = null;
                    }
                    else
                    {
                        // In Query mode, a command found in AeQKWj or AeQ2kWx switches to
                        // Interactive first, so the mode checks below send it to AeBWJ.
                        if (Aej8x0zJ == Ae6x1wXg.Query && (AeQKWj.Contains(command) || AeQ2kWx.Contains(command)))
                        {
                            Aej8x0zJ = Ae6x1wXg.Interactive;
                            Aeyzj(false);
                            raldaDex.Ae1v5qyK.AeBGk();
                        }
                        // Ae1jzXy runs before the command in every mode.
                        await AejbWx.Ae1jzXy(cts);
                        if (Aej8x0zJ == Ae6x1wXg.Interactive)
                        {
                            Ae5kXb5q = raldaDex.g[320];
                            Debug.Print(raldaDex.g[321] + xlref);
                            result = await AeBWJ(command, cts);
                            await Ae9qb3x(cts);
                            Ae5kXb5q = null;
                        }
                        else if (Aej8x0zJ == Ae6x1wXg.Query)
                        {
                            Ae5kXb5q = raldaDex.g[322];
                            raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[315] + command);
                            // Only a command containing '.' is run through AeQKgK with xlref; any
                            // other command gets raldaDex.g[323] as its result.
                            if (command.Contains('.'))
                            {
                                await AejbWx.Ae0w7zz(cts);
                                Debug.Print(raldaDex.g[314] + xlref);
                                result = await AeQKgK(command, xlref, cts);
                                await Ae9qb3x(cts);
                            }
                            else
                            {
                                result = raldaDex.g[323];
                            }
                            Ae5kXb5q = null;

                            if (!raldaDex.AexVY1g)
                            {
                                await raldaDex.Aek3zyz;
                            }

                            await AejbWx.AejzGb(true, cts);
                            Ae1v5qyK.AeJkGZ = true;
                            Ae1v5qyK.AeB9gV();
                        }
                        else if (Aej8x0zJ == Ae6x1wXg.Macro)
                        {
                            Ae5kXb5q = raldaDex.g[324];
                            // Creates the sheet "ᴁ PririTia Macros" through AejX3jk when Ae2xQ3k0g
                            // does not list it.
                            if (!AejbWx.Ae2xQ3k0g.Contains("ᴁ PririTia Macros"))
                            {
                                _ = await AejbWx.AejX3jk("ᴁ PririTia Macros", cts);
                            }
                            raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[311] + command);
                            // A recording name already set with AeyX3z at -1 and a non-empty
                            // Ae8jGZX prompts through Aeq4wk4g. "OK" keeps the name and sets
                            // AeyX3z to the current count of Ae8jGZX. Any other answer clears
                            // AeJQQ4g, so a new name is chosen below.
                            if (!string.IsNullOrEmpty(AeJQQ4g) && AeyX3z == -1)
                            {
                                if (Ae8jGZX.Count > 0)
                                {
                                    string answer = await raldaDex.Ae1v5qyK.Aeq4wk4g(raldaDex.g[325], cts);
                                    if (answer == "OK")
                                    {
                                        AeyX3z = Ae8jGZX.Count;
                                    }
                                    else
                                    {
                                        AeJQQ4g = null;
                                    }
                                }
                            }
                            if (string.IsNullOrEmpty(AeJQQ4g))
                            {
                                Clear();
                                await AejbWx.Ae3g4z2q(cts);
                                // The new name starts from xlref. If it is taken, the smallest
                                // free suffix raldaDex.g[229] + n + raldaDex.g[326] with n from 1
                                // is appended. For example, when "M" and "M" with suffix 1 both
                                // exist, n becomes 2.
                                string macroName = xlref;
                                List<string> existingMacros = AejbWx.AeqqYz();
                                if (existingMacros.Contains(macroName))
                                {
                                    int suffix = 1;
                                    while (existingMacros.Contains(macroName + raldaDex.g[229] + suffix.ToString() + raldaDex.g[326]))
                                    {
                                        suffix++;
                                    }
                                    macroName += raldaDex.g[229] + suffix.ToString() + raldaDex.g[326];
                                }
                                AeJQQ4g = macroName;
                            }
                            Debug.Print(raldaDex.g[310] + AeJQQ4g);
                            // Aeq0kG1x receives the command once the name in AeJQQ4g is settled.
                            result = await Aeq0kG1x(command, cts);
                            Ae5kXb5q = null;
                            await Ae9qb3x(cts);
                        }
                    }
                }


                // A non-empty result is shown and added to Ae0jqzw before the report.
                if (!string.IsNullOrEmpty(result))
                {
                    raldaDex.Ae1v5qyK.Ae4jy5qj(result);
                    Ae0jqzw.Add(result);
                }
                // AeQwVv gets the lowercased command and an array copied from Ae0jqzw. Clearing
                // the list afterwards does not affect that array and leaves Ae0jqzw empty for the
                // next command.
                raldaDex.AeQwVv(command.ToLower(), Ae0jqzw?.ToArray());
                Ae0jqzw.Clear();

                // Waits on raldaDex.Aek3zyz whenever AexVY1g is false, the same guard the branches
                // above use before refreshing.
                if (!raldaDex.AexVY1g)
                {
                    await raldaDex.Aek3zyz;
                }
            }
            return result;
        }
    }
}
