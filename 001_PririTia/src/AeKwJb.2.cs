/*
 * Executes scripts of prefixed lines against a shared table stored under the "ᴁ Current Table" key
 * of AeK5k4q4b, creating that entry when it is missing. AeQq7vZ walks the lines and sends command
 * lines to AeqWz7b, which cuts out the command name and routes it either to AeqZXK or to a
 * built-in handler such as the join in Aex8jJg or the AejbW2x.AeQ3k7jJ call in Ae5q5qkV. A null or
 * empty string means success and any other string is a message; most cancellation checks yield
 * raldaDex.g[48]. A non-empty AeV4q9gB.Ae3jB3wY stops work before any line runs. Handlers read or
 * replace the current table in place, so script lines change the table in the order they appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
namespace PririTia
{
    public partial class AeKwJb : INotifyPropertyChanged
    #pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
    {
        /// <summary>
        /// Runs a script one line at a time against the shared "ᴁ Current Table". A null or empty
        /// result means success. Any other string is returned to the caller as the message. An
        /// empty or null script returns raldaDex.g[48] without touching any table.
        /// </summary>
        internal async Task<string> AeQq7vZ(List<string> f, bool extended, CancellationTokenSource cts)
        {
            // Cancellation before any work returns null rather than raldaDex.g[48], so a run
            // cancelled before it starts reports nothing and leaves Ae0y1x9q alone.
            if (cts.IsCancellationRequested) { return null; }
            // A non-empty AeV4q9gB.Ae3jB3wY is returned as it is and no line runs; the script is
            // processed only when it is null or empty.
            string output = AeV4q9gB.Ae3jB3wY;
            if (string.IsNullOrEmpty(output))
            {
                if (f == null || f.Count == 0)
                {
                    output = raldaDex.g[48];
                }
                else
                {
                    // The current table is created here before any line runs, so every handler
                    // reached through AeqWz7b can index it directly. An existing table is kept, so
                    // a script continues from the state earlier runs left behind.
                    if (!AeK5k4q4b.ContainsKey("ᴁ Current Table"))
                    {
                        AeK5k4q4b.Add("ᴁ Current Table", new aeTable(this));
                    }
                    // Each line sets output, except that a command line that succeeds keeps the
                    // message of an earlier one. The counter and the AeQ4wVy call at the end
                    // depend on output as the last line left it.
                    foreach (string line in f)
                    {
                        // Cancellation is checked before each line; on a cancel AeQ4wVy runs and
                        // the loop ends with raldaDex.g[48] as the output.
                        if (cts.IsCancellationRequested)
                        {
                            AeQ4wVy();
                            output = raldaDex.g[48];
                            break;
                        }
                        // Null or empty lines are skipped and leave output unchanged.
                        if (!string.IsNullOrEmpty(line))
                        {
                            // The rest of a line with the raldaDex.g[173] prefix goes to AeVgqG,
                            // and its result replaces output even when empty, which can clear an
                            // earlier message. The prefix match ignores case.
                            if (line.StartsWith(raldaDex.g[173], StringComparison.OrdinalIgnoreCase))
                            {
                                output = AeVgqG(line.Substring(raldaDex.g[173].Length));
                            }
                            else if (line.StartsWith(raldaDex.g[151], StringComparison.OrdinalIgnoreCase))
                            {
                                string command = line.Substring(raldaDex.g[151].Length);
                                // previous holds the output so far, so a successful command does
                                // not erase a message left by an earlier line.
                                string previous = output;
                                // AeqWz7b runs on the thread pool through Task.Run. Any exception
                                // it throws becomes a message starting with "!" instead of ending
                                // the script, so later lines still run.
                                try { output = await Task.Run(async () => { return await AeqWz7b(command, extended, cts); }); } catch (Exception ex) { output = "!" + ex?.Message; }
                                if (string.IsNullOrEmpty(output)) { output = previous; }
                                // A cancel seen after the command overrides whatever the command
                                // returned; the check at the top of the loop then stops on the
                                // next line, if there is one.
                                if (cts.IsCancellationRequested) { output = raldaDex.g[48]; }
                                // AeQ4wVy runs after every command line, whatever its result.
                                AeQ4wVy();
                            }
                            else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                            {
                                // FUNCTION lines leave output as it is. They call AeQ4wVy and pass
                                // raldaDex.g[529] joined with the text after the prefix to
                                // AeV4q9gB.AeJYQk; for example, "function Load" sends
                                // raldaDex.g[529] + "Load", because the match ignores case and the
                                // name keeps its own case.
                                AeQ4wVy();
                                string funcName = line.Substring("FUNCTION ".Length);
                                AeV4q9gB.AeJYQk(raldaDex.g[529] + funcName);
                            }
                            else
                            {
                                // Any other non-empty line stops the script at once with
                                // raldaDex.g[530], and the lines after it do not run.
                                output = raldaDex.g[530];
                                break;
                            }
                        }
                    }
                    // Ae0y1x9q counts runs that finished with no message. A run that ends with a
                    // message, such as the "!" text from an exception, calls AeQ4wVy instead and
                    // leaves the counter alone.
                    if (string.IsNullOrEmpty(output))
                    {
                        Ae0y1x9q += 1;
                    }
                    else
                    {
                        AeQ4wVy();
                    }
                }
            }
            return output;
        }
        /// <summary>
        /// Runs one command line, already stripped of its prefix, and returns null or empty on
        /// success or a message otherwise; after a success it also reports the shape of the current
        /// table.
        /// </summary>
        async Task<string> AeqWz7b(string commandLine, bool extended, CancellationTokenSource cts)
        {
            // An early cancel returns null. AeQq7vZ then keeps its previous output and, since the
            // token is cancelled, replaces it with raldaDex.g[48].
            if (cts.IsCancellationRequested) { return null; }
            // Every command waits 50 ms before doing anything, so a script of 20 command lines
            // spends at least one second in these delays.
            await Task.Delay(50);
            string output = null;
            // The full line, arguments included, is added to Ae9jzGw before dispatch, so commands
            // that fail, that are routed to AeqZXK, or that are blocked by AeV4q9gB.Ae3jB3wY are
            // recorded as well.
            Ae9jzGw.Add(commandLine);
            string command = commandLine;
            // The command name is the text before the first '.', then before the first ',', then
            // before the first space. Example: "cmd arg.1,2" is cut at '.' to "cmd arg", has no
            // ',', and is cut at the space to "cmd".
            if (command.Contains('.')) { command = command.Substring(0, command.IndexOf('.')); }
            if (command.Contains(',')) { command = command.Substring(0, command.IndexOf(',')); }
            if (command.Contains(' ')) { command = command.Substring(0, command.IndexOf(' ')); }
            // A non-empty AeV4q9gB.Ae3jB3wY takes precedence over every command and is returned as
            // the message.
            if (!string.IsNullOrEmpty(AeV4q9gB.Ae3jB3wY)) { output = AeV4q9gB.Ae3jB3wY; }
            else if (extended && !Aeqkw9z.Contains(command))
            {
                // A name missing from Aeqkw9z in extended mode, or from AeQkWQ otherwise, goes to
                // AeqZXK with the whole line. Only names found in the set for the current mode
                // reach the comparisons below.
                output = await AeqZXK(extended, commandLine, cts);
                if (cts.IsCancellationRequested) { output = raldaDex.g[48]; }
            }
            else if (!extended && !AeQkWQ.Contains(command))
            {
                output = await AeqZXK(extended, commandLine, cts);
                if (cts.IsCancellationRequested) { output = raldaDex.g[48]; }
            }
            else if (command.Equals(raldaDex.g[531], StringComparison.OrdinalIgnoreCase))
            {
                // The handlers from raldaDex.g[531] to raldaDex.g[538] are available in both
                // modes, and several of them receive true as their second argument whatever
                // extended is. In non-extended mode, a name in AeQkWQ that matches none of them
                // yields raldaDex.g[571].
                output = await AeqJWB(extended, cts);
                if (cts.IsCancellationRequested) {
                    output = raldaDex.g[48];
                }
            }
            else if (command.Equals(raldaDex.g[532], StringComparison.OrdinalIgnoreCase))
            {
                output = await Ae2xVJ1z(commandLine, true, cts);
            }
            else if (command.Equals(raldaDex.g[533], StringComparison.OrdinalIgnoreCase))
            {
                output = await Ae9jGw4x(commandLine, true, cts);
            }
            else if (command.Equals(raldaDex.g[534], StringComparison.OrdinalIgnoreCase))
            {
                output = await Ae0xJXZ(commandLine, true, cts);
            }
            else if (command.Equals(raldaDex.g[535], StringComparison.OrdinalIgnoreCase))
            {
                output = await Ae7xw8vk(commandLine, true, cts);
            }
            else if (command.Equals(raldaDex.g[536], StringComparison.OrdinalIgnoreCase))
            {
                output = await Ae3kj5z1j(commandLine, true, cts);
            }
            else if (command.Equals(raldaDex.g[537], StringComparison.OrdinalIgnoreCase))
            {
                output = await AeQK1v9v(commandLine, true, cts);
            }
            else if (command.Equals(raldaDex.g[538], StringComparison.OrdinalIgnoreCase))
            {
                // Ae5q5qkV reads its own settings, so it gets only the mode and the token, not the
                // line.
                output = await Ae5q5qkV(extended, cts);
            }
            else if (extended)
            {
                // These names are reached only in extended mode; a name in Aeqkw9z that matches
                // none of them yields raldaDex.g[570].
                if (command.Equals(raldaDex.g[539], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae8j5vKY(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[540], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Aex8jJg(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[541], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Aej5v9kW(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[542], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae0jgwv(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[543], StringComparison.OrdinalIgnoreCase))
                {
                    // raldaDex.g[543] does nothing and succeeds, so the table summary below is
                    // still reported.
                    output = null;
                }
                else if (command.Equals(raldaDex.g[544], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AeJ1gwb(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[545], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Aejg7wY(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[546], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AeJxvj(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[547], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae4jg0ww(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[548], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Aex2vQw(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[549], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae5xWVJ(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[550], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae0xJX5q(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[551], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Aex6vqG(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[552], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AeX7wvX(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[553], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae0q8k2vk(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[554], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AeQ2ggQ(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[555], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Aeqy7g2g(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[556], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Aej9gw7g(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[557], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae3qjw8v(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[558], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae4qwz4z(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[559], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae6qBZ5q(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[560], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae6jVK8g(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[561], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AeXVJq(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[562], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AeJY2bY(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[563], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae0jv4vz(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[536], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae3kj5z1j(commandLine, true, cts);
                }
                else if (command.Equals(raldaDex.g[564], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AeX3v0j3j(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[565], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae9jv2v1q(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[566], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae7jgGZ(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[567], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AexJX1j(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[568], StringComparison.OrdinalIgnoreCase))
                {
                    output = await Ae8jXv0x(commandLine, cts);
                }
                else if (command.Equals(raldaDex.g[569], StringComparison.OrdinalIgnoreCase))
                {
                    output = await AeG8gw(commandLine, cts);
                }
                else { output = raldaDex.g[570]; }
                // A cancel after any extended handler replaces its result with raldaDex.g[48]; the
                // shared handlers from raldaDex.g[532] to raldaDex.g[538] have no such check here.
                if (cts.IsCancellationRequested) { output = raldaDex.g[48]; }
            }
            else { output = raldaDex.g[571]; }
            // On success, the current table's Ae6k6kJX value and the Count of its Ae1jb8y1g go to
            // raldaDex.AeV4q9gB.AeJYQk after raldaDex.g[572]. For a value of 3 and 10 entries this
            // gives "3/10".
            if (string.IsNullOrEmpty(output))
            {
                // The entry is expected to exist because AeQq7vZ adds it before its loop.
                aeTable x = AeK5k4q4b["ᴁ Current Table"];
                raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[572] + x.Ae6k6kJX.ToString() + "/" + x.Ae1jb8y1g.Count.ToString());
            }
            return output;
        }

        /// <summary>
        /// Joins the current table with another table by key. The other table is found by name
        /// through AejbW2x when raldaDex.g[637] has a value; otherwise it is looked up among the
        /// held tables by the raldaDex.g[636] value. If neither yields a table, the method returns
        /// null and the current table stays as it was.
        /// </summary>
        async Task<string> Aex8jJg(string p, CancellationTokenSource cts)
        {   // join
            if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
            // Creating a missing current table lets a join run on nothing. With no entries, the
            // first pass adds nothing, so merged holds only the right table's entries.
            if (!AeK5k4q4b.ContainsKey("ᴁ Current Table"))
            {
                AeK5k4q4b.Add("ᴁ Current Table", new aeTable(this));
            }
            // Each setting is read with Aexw8wY and then passed through Ae2v7y2w before it is
            // used.
            string right = Aexw8wY(raldaDex.g[636]);
            right = await Ae2v7y2w(right, cts);
            string nameRight = Aexw8wY(raldaDex.g[637]);
            nameRight = await Ae2v7y2w(nameRight, cts);
            aeTable modelRight = null;
            // The raldaDex.g[637] name wins over the raldaDex.g[636] key, and the latter is used
            // only when the name is empty.
            if (!string.IsNullOrEmpty(nameRight))
            {
                modelRight = await AejbW2x.AeQ6z4jW(nameRight, cts);
            }
            else if (!string.IsNullOrEmpty(right))
            {
                AeK5k4q4b.TryGetValue(right, out modelRight);
            }
            if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
            // A missing right table counts as success with nothing changed, so the caller gets no
            // message.
            if (modelRight == null)
            {
                return null;
            }

            // then merge tables
            aeTable max = AeK5k4q4b["ᴁ Current Table"];
            // merged is built beside the current table and stored only at the end, so a cancel
            // during either pass leaves the current table as it was.
            aeTable merged = new aeTable(this);
            // Every merged array has ncol slots: the current table's values fill slots 0 to left-1
            // and the right table's fill left to left+right2-1. Example: widths 2 and 3 give ncol
            // 5, with left values in slots 0-1 and right values in slots 2-4.
            int ncol = max.Ae6k6kJX + modelRight.Ae6k6kJX;
            int nrow1 = max.Ae1jb8y1g.Count;
            int nrow2 = modelRight.Ae1jb8y1g.Count;
            int left = max.Ae6k6kJX;
            int right2 = modelRight.Ae6k6kJX;
            // First pass: each entry of the current table, addressed by index 0 to Count-1, is
            // carried into merged together with right values that share its key. This compares
            // every left entry with every right entry.
            for (int i1 = 0; i1 < nrow1; i1++)
            {
                if (cts.IsCancellationRequested) { return null; }
                // i2 is the entry's kind: 1 is read with AeXJYz as string[], 2 with AeJvY8v as
                // double?[], 3 with Ae7x3j5b1v as DateTime?[], and 0 has no values read.
                int i2 = max.AeX1j2b3x(i1);
                string key = max.AeKjxG(i1);
                if (i2 == 1)
                {
                    string[] p1 = max.AeXJYz(i1);
                    string[] p2 = new string[ncol];
                    for (int k = 0; k < left; k++)
                    {
                        p2[k] = p1[k];
                    }
                    // A right entry fills the right slots only when both key and kind match. If
                    // several match, the last in Keys order wins, because each one overwrites the
                    // same slots; with no match those slots stay null.
                    foreach (int p3 in modelRight.Ae1jb8y1g.Keys)
                    {
                        if (key == modelRight.AeKjxG(p3) && modelRight.AeX1j2b3x(p3) == 1)
                        {
                            string[] p4 = modelRight.AeXJYz(p3);
                            for (int k = 0; k < right2; k++)
                            {
                                p2[k + left] = p4[k];
                            }
                        }
                    }
                    merged.addColumn(p2, key);
                }
                else if (i2 == 2)
                {
                    // Same steps as kind 1, with nullable doubles.
                    double?[] p1 = max.AeJvY8v(i1);
                    double?[] p2 = new double?[ncol];
                    for (int k = 0; k < left; k++)
                    {
                        p2[k] = p1[k];
                    }
                    foreach (int p3 in modelRight.Ae1jb8y1g.Keys)
                    {
                        if (key == modelRight.AeKjxG(p3) && modelRight.AeX1j2b3x(p3) == 2)
                        {
                            double?[] p4 = modelRight.AeJvY8v(p3);
                            for (int k = 0; k < right2; k++)
                            {
                                p2[k + left] = p4[k];
                            }
                        }
                    }
                    merged.addColumn(p2, key);
                }
                else if (i2 == 3)
                {
                    // Same steps as kind 1, with nullable dates.
                    DateTime?[] p1 = max.Ae7x3j5b1v(i1);
                    DateTime?[] p2 = new DateTime?[ncol];
                    for (int k = 0; k < left; k++)
                    {
                        p2[k] = p1[k];
                    }
                    foreach (int p3 in modelRight.Ae1jb8y1g.Keys)
                    {
                        if (key == modelRight.AeKjxG(p3) && modelRight.AeX1j2b3x(p3) == 3)
                        {
                            DateTime?[] p4 = modelRight.Ae7x3j5b1v(p3);
                            for (int k = 0; k < right2; k++)
                            {
                                p2[k + left] = p4[k];
                            }
                        }
                    }
                    merged.addColumn(p2, key);
                }
                else if (i2 == 0)
                {
                    // A kind 0 entry has no values of its own, so each right entry with the same
                    // key and a kind from 1 to 3 becomes its own merged entry with null left
                    // slots.
                    foreach (int p3 in modelRight.Ae1jb8y1g.Keys)
                    {
                        if (key == modelRight.AeKjxG(p3))
                        {
                            if (modelRight.AeX1j2b3x(p3) == 1)
                            {
                                string[] p2 = new string[ncol];
                                string[] p4 = modelRight.AeXJYz(p3);
                                for (int k = 0; k < right2; k++)
                                {
                                    p2[k + left] = p4[k];
                                }
                                merged.addColumn(p2, key);
                            }
                            else if (modelRight.AeX1j2b3x(p3) == 2)
                            {
                                double?[] p2 = new double?[ncol];
                                double?[] p4 = modelRight.AeJvY8v(p3);
                                for (int k = 0; k < right2; k++)
                                {
                                    p2[k + left] = p4[k];
                                }
                                merged.addColumn(p2, key);
                            }
                            else if (modelRight.AeX1j2b3x(p3) == 3)
                            {
                                DateTime?[] p2 = new DateTime?[ncol];
                                DateTime?[] p4 = modelRight.Ae7x3j5b1v(p3);
                                for (int k = 0; k < right2; k++)
                                {
                                    p2[k + left] = p4[k];
                                }
                                merged.addColumn(p2, key);
                            }
                        }
                    }
                    // When no such right entry exists, the key is kept through Ae5x3qby with no
                    // values, so a kind 0 key from the current table always reaches merged.
                    if (!modelRight.Ae1jb8y1g.Keys.Any(p3 => key == modelRight.AeKjxG(p3) && modelRight.AeX1j2b3x(p3) >= 1 && modelRight.AeX1j2b3x(p3) <= 3))
                    {
                        merged.Ae5x3qby(key);
                    }
                }
            }
            // Second pass: right entries with no counterpart in the current table are added with
            // null left slots. A counterpart is a current entry with the same key and either the
            // same kind or kind 0, because the first pass already wrote those.
            for (int i1 = 0; i1 < nrow2; i1++)
            {
                if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
                int i2 = modelRight.AeX1j2b3x(i1);
                string key = modelRight.AeKjxG(i1);
                if (i2 == 1)
                {
                    // Example: key "a" is kind 1 on the left and kind 2 on the right. The first
                    // pass writes the left string entry with null right slots, and this pass finds
                    // no kind 2 or kind 0 "a" on the left, so it adds the right double entry and
                    // "a" appears twice.
                    bool found = false;
                    foreach (int p3 in max.Ae1jb8y1g.Keys)
                    {
                        if (max.AeKjxG(p3) == key)
                        {
                            if (max.AeX1j2b3x(p3) == 1 || max.AeX1j2b3x(p3) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found == false)
                    {
                        string[] p2 = new string[ncol];
                        string[] p4 = modelRight.AeXJYz(i1);
                        for (int k = 0; k < right2; k++)
                        {
                            p2[k + left] = p4[k];
                        }
                        merged.addColumn(p2, key);
                    }
                }
                else if (i2 == 2)
                {
                    bool found = false;
                    foreach (int p3 in max.Ae1jb8y1g.Keys)
                    {
                        if (max.AeKjxG(p3) == key)
                        {
                            if (max.AeX1j2b3x(p3) == 2 || max.AeX1j2b3x(p3) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found == false)
                    {
                        double?[] p2 = new double?[ncol];
                        double?[] p4 = modelRight.AeJvY8v(i1);
                        for (int k = 0; k < right2; k++)
                        {
                            p2[k + left] = p4[k];
                        }
                        merged.addColumn(p2, key);
                    }
                }
                else if (i2 == 3)
                {
                    bool found = false;
                    foreach (int p3 in max.Ae1jb8y1g.Keys)
                    {
                        if (max.AeKjxG(p3) == key)
                        {
                            if (max.AeX1j2b3x(p3) == 3 || max.AeX1j2b3x(p3) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found == false)
                    {
                        DateTime?[] p2 = new DateTime?[ncol];
                        DateTime?[] p4 = modelRight.Ae7x3j5b1v(i1);
                        for (int k = 0; k < right2; k++)
                        {
                            p2[k + left] = p4[k];
                        }
                        merged.addColumn(p2, key);
                    }
                }
                else if (i2 == 0)
                {                        
                    // A right kind 0 entry is added as a bare key only when the current table has
                    // no entry with that key of any kind.
                    bool found = false;
                    foreach (int p3 in max.Ae1jb8y1g.Keys)
                    {
                        if (max.AeKjxG(p3) == key)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        merged.Ae5x3qby(key);
                    }
                }
            }
            // The merged table replaces the current one under the same key; the right table is
            // only read.
            AeK5k4q4b["ᴁ Current Table"] = merged;
            return null;
        }

        /// <summary>
        /// Runs AejbW2x.AeQ3k7jJ on the current table. The raldaDex.g[637] value is required;
        /// without it the method returns raldaDex.g[638] and nothing runs.
        /// </summary>
        async Task<string> Ae5q5qkV(bool extended, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
            // Creating a missing current table means AeQ3k7jJ always receives a table, possibly an
            // empty one.
            if (!AeK5k4q4b.ContainsKey("ᴁ Current Table"))
            {
                AeK5k4q4b.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = AeK5k4q4b["ᴁ Current Table"];
            // The raldaDex.g[637] value is read with Aexw8wY and resolved with Ae2v7y2w, the same
            // way Aex8jJg reads its name setting.
            string w = Aexw8wY(raldaDex.g[637]);
            w = await Ae2v7y2w(w, cts);
            if (string.IsNullOrEmpty(w))
            {
                return raldaDex.g[638];
            }
            string r = Aexw8wY(raldaDex.g[345]);
            // The raldaDex.g[345] setting falls back to raldaDex.g[344] when it is absent or
            // empty.
            if (string.IsNullOrEmpty(r)) { r = raldaDex.g[344]; }
            // Two boolean settings are read through Ae8qQBX and passed on in this order.
            bool firstFlag = Ae8qQBX(raldaDex.g[639]);
            bool secondFlag = Ae8qQBX(raldaDex.g[640]);
            // The result of AeQ3k7jJ is returned unchanged, so its null or message decides whether
            // AeqWz7b reports the table summary.
            return await AejbW2x.AeQ3k7jJ(w, r, firstFlag, secondFlag, table, cts);
        }
    }
}
