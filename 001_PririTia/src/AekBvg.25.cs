/*
 * Methods of AekBvg that work on the row list Ae6jy2gK, each returning early when cancel is
 * already requested and waiting on raldaDex.Aex3gKZ while raldaDex.AeXkbj is false. AexGKRa runs a
 * batch of rows as commands, from the cursor AeYzK through an end row. When row 0 is a settings
 * row, it first loads a table and stores each column's first values under "ᴁ"-prefixed keys in
 * Ae9jW4qV, then runs the batch and a follow-up step. AeqBJX builds a query from g[349] and
 * lowercased text and returns what AeqBg0z gives for it. Aey12uyl moves the selected rows one
 * place down, writes the new order back through AejV9w9q and reports the moved rows' new indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class AekBvg : INotifyPropertyChanged
{
    /// <summary>
    /// Runs the cloned rows from AeYzK through an end row taken from AeK6gkK, passing each one to
    /// Ae3qQZZ in order. Returns null when the batch and its follow-up finished without a message.
    /// Otherwise it returns the first non-empty text a command gave, g[48] on cancel, g[493] once
    /// the cursor has passed the last row, or an "!Exception" message.
    /// </summary>
    public async Task<string> AexGKRa(CancellationTokenSource cts, int AeK6gkK)
    {
        if (cts.IsCancellationRequested)
        {
            return null;
        }

        // With no rows, or when the check on raldaDex.Ae5xZ7vb fails, nothing runs and null comes
        // back, the same value a successful run returns.
        if (Ae6jy2gK == null || Ae6jy2gK.Count == 0 || !Ae3v9zjZ.Aej7gq1q(raldaDex.Ae5xZ7vb))
        {
            return null;
        }

        if (!raldaDex.AeXkbj)
        {
            await raldaDex.Aex3gKZ;
        }

        try
        {
            // A cursor of -1 marks a run that went past its end, as set further below. That, or
            // AeK5jbk being false, starts a fresh run: cursor 0, Ae9jW4qV emptied and Ae1j3wJZ
            // called.
            if (!AeK5jbk || AeYzK == -1)
            {
                AeYzK = 0;
                Ae9jW4qV.Clear();
                Ae1j3wJZ();
            }

            int lastRow = Ae6jy2gK.Count;

            // This picks the last row of the batch. With 10 rows, the cursor AeYzK at 3 and
            // AeK6gkK at 5, rows 3 to 5 run. With AeK6gkK at 12, which is out of range, only row 3
            // runs. With AeK6gkK at 1, the run starts over and rows 0 to 1 run.
            if (AeK6gkK >= 0 && AeK6gkK < lastRow)
            {
                lastRow = AeK6gkK;
            }

            // Any AeK6gkK outside 0 to Count-1 leaves lastRow at Count, so the batch shrinks to
            // the single row at the cursor.
            if (lastRow >= Ae6jy2gK.Count)
            {
                lastRow = AeYzK;
            }

            // An end row above the cursor restarts from row 0 with the same reset as above.
            if (lastRow < AeYzK)
            {
                AeYzK = 0;
                Ae9jW4qV.Clear();
                Ae1j3wJZ();
            }

            // This is reached only when lastRow came from the cursor and the cursor is past the
            // last row, for example cursor 10 with 10 rows. Setting -1 makes the next call start
            // over.
            if (lastRow > Ae6jy2gK.Count - 1)
            {
                AeYzK = -1;
                return raldaDex.g[493];
            }

            string lastCommand = null;

            // Row 0 counts as a settings row when its first cell contains g[343]. This is checked
            // only while the cursor is 0, which the resets above guarantee here.
            if (AeYzK < 1 &&
                Ae6jy2gK.Count > 0 &&
                Ae6jy2gK[0] != null &&
                Ae6jy2gK[0].Count > 0 &&
                Ae6jy2gK[0][0] != null &&
                Ae6jy2gK[0][0].Contains(raldaDex.g[343]))
            {
                try
                {
                    // Reading this property makes a null AejV9w9q throw into the catch below
                    // before any setting is applied.
                    _ = AejV9w9q.AeJ0kz7b;
                    string worksheet = null;
                    string setupValue = null;
                    string sourceName = AejJzX;
                    string topLeftCell = null;
                    string cornerCell = null;
                    int takeCount = 1;
                    bool optionOne = false;
                    bool optionTwo = false;
                    bool tableOption = false;

                    // Each cell is matched by prefix, ignoring case, and its value is the text
                    // after the first '='. A cell with no '=' gives the whole cell because IndexOf
                    // returns -1. When two cells share a prefix, the later one wins.
                    foreach (string setting in Ae6jy2gK[0])
                    {
                        if (string.IsNullOrEmpty(setting))
                        {
                            continue;
                        }

                        if (setting.StartsWith(raldaDex.g[470], StringComparison.OrdinalIgnoreCase))
                        {
                            sourceName = setting.Substring(setting.IndexOf('=') + 1).Trim();
                            continue;
                        }
                        else if (setting.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                        {
                            worksheet = setting.Substring(setting.IndexOf('=') + 1).Trim();
                            worksheet = await Ae8vV6k(worksheet, cts);
                        }
                        else if (setting.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                        {
                            topLeftCell = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
                        }
                        else if (setting.StartsWith(raldaDex.g[471], StringComparison.OrdinalIgnoreCase))
                        {
                            cornerCell = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
                        }
                        else if (setting.StartsWith(raldaDex.g[472], StringComparison.OrdinalIgnoreCase))
                        {
                            // A value that doesn't parse, or one that is zero or negative, becomes
                            // 1, so at least one value per column is taken.
                            int.TryParse(setting.Substring(setting.IndexOf('=') + 1).Trim(), out takeCount);

                            if (takeCount < 1)
                            {
                                takeCount = 1;
                            }
                        }
                        else if (setting.StartsWith(raldaDex.g[473], StringComparison.OrdinalIgnoreCase))
                        {
                            setupValue = setting.Substring(setting.IndexOf('=') + 1).Trim();
                        }
                        else if (setting.StartsWith(raldaDex.g[494], StringComparison.OrdinalIgnoreCase))
                        {
                            optionOne = true;
                        }
                        else if (setting.StartsWith(raldaDex.g[475], StringComparison.OrdinalIgnoreCase))
                        {
                            optionTwo = true;
                        }
                    }

                    // Moves the cursor past the settings row so it isn't run as a command. If
                    // lastRow is 0, the command loop below then runs nothing and only the settings
                    // take effect.
                    if (AeYzK < Ae6jy2gK.Count)
                    {
                        AeYzK++;
                    }

                    if (!string.IsNullOrEmpty(setupValue))
                    {
                        await AejV9w9q.AeqWYG(setupValue, optionOne, optionTwo, cts);
                    }

                    string result = null;

                    aeTable table = new aeTable(this);

                    try
                    {
                        AeXGb0w source = AejV9w9q;

                        // A source name other than AejJzX builds a new AeXGb0w sharing AejV9w9q's
                        // AeV4z2xJ and Ae8xGk3j. Ae1kkXB and AeQGVy must both return null for the
                        // run to continue; any text either returns ends the run as its result.
                        if (sourceName != AejJzX)
                        {
                            source = new AeXGb0w(
                                this,
                                AejV9w9q.AeV4z2xJ,
                                AejV9w9q.Ae8xGk3j,
                                sourceName);

                            raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[98]);

                            result = await source.Ae1kkXB(false, cts);

                            if (result != null)
                            {
                                return result;
                            }

                            result = await source.AeQGVy(cts);

                            if (result != null)
                            {
                                return result;
                            }
                        }

                        if (source == null)
                        {
                            result = raldaDex.g[477] + sourceName;
                            return result;
                        }

                        // The table comes from the chosen source using the worksheet and the two
                        // corner cells. A null table ends the run with g[478].
                        table = await source.Aeqjyw(
                            worksheet,
                            topLeftCell,
                            cornerCell,
                            false,
                            tableOption,
                            cts);

                        if (table == null)
                        {
                            return raldaDex.g[478];
                        }

                        // When the source's AeqWvY is set, AeXGz is awaited after the table has
                        // been read.
                        if (source.AeqWvY)
                        {
                            await source.AeXGz(cts);
                        }

                        source = null;
                    }
                    catch { throw; }

                    int itemCount = table.AekJbq;
                    int startIndex = 0;

                    AeQYWw();

                    // For each table column, up to takeCount values from the start go into
                    // Ae9jW4qV under "ᴁ" plus the column's AeKz7w7y text, replacing any older
                    // entry with that key. With itemCount 3 and takeCount 5, the inner loop stops
                    // after offset 2 and stores 3 values.
                    for (int column = 0; column < table.AeJVy7y.Count; column++)
                    {
                        string[] values = table.Ae1j6bwb(column);

                        List<string> cells = new List<string>();

                        for (int offset = 0; (offset <= (takeCount - 1)) && ((startIndex + offset <= itemCount - 1)); offset++)
                        {
                            cells.Add(values[startIndex + offset]);
                        }

                        string key = "ᴁ" + table.AeKz7w7y(column);

                        if (Ae9jW4qV.ContainsKey(key))
                        {
                            Ae9jW4qV.Remove(key);
                        }

                        Ae9jW4qV.Add(key, cells);
                    }

                    // The same slice of the table, built by Ae2jgz4k, is kept under "ᴁ Current
                    // Table". Whether this key is present later decides if AeqqW7v runs.
                    Ae3kJ6vk["ᴁ Current Table"] = table.Ae2jgz4k(startIndex, takeCount);

                    List<List<string>> commands = new List<List<string>>();

                    // Rows are cloned before running, so commands work on copies. lastCommand
                    // keeps the last cell of the last non-empty row in the batch.
                    for (int row = AeYzK; row <= lastRow; row++)
                    {
                        List<string> command = raldaDex.Clone(Ae6jy2gK[row]);
                        commands.Add(command);
                        if (command.Count > 0) { lastCommand = command[command.Count - 1]; }
                    }

                    Aeg(false);

                    // Aeg(false) is called before the loop and after each command. The first
                    // non-empty result stops the batch and is returned. When cancel is requested
                    // and a command returns empty, g[48] is returned instead so the stop is
                    // reported.
                    foreach (var command in commands)
                    {
                        string commandResult = await Ae3qQZZ(command, true, cts);

                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(commandResult))
                        {
                            commandResult = raldaDex.g[48];
                        }

                        if (!string.IsNullOrEmpty(commandResult))
                        {
                            return commandResult;
                        }

                        Aeg(false);
                    }

                    Aeg(false);

                    startIndex += itemCount;
                    worksheet = null;
                    setupValue = null;
                    sourceName = null;
                    topLeftCell = null;
                    cornerCell = null;
                    table = null;
                }
                catch (Exception ex)
                {
                    AeQYWw();
                    Aeg(false);
                    raldaDex.Ae5q8v2yx(raldaDex.g[495], ex);

                    string message = "!Exception " + raldaDex.g[496] + ex?.Message;

                    // Messages containing g[486] are replaced by the fixed text g[497], without
                    // the exception text.
                    if (message.Contains(raldaDex.g[486]))
                    {
                        message = "!Exception " + raldaDex.g[497];
                    }

                    return message;
                }
            }
            else
            {
                try
                {
                    // Without a settings row, the batch runs the same way, except that rows past
                    // the list end and null rows are skipped.
                    List<List<string>> commands = new List<List<string>>();

                    for (int row = AeYzK; row <= lastRow; row++)
                    {
                        if (row < Ae6jy2gK.Count && Ae6jy2gK[row] != null)
                        {
                            List<string> command = raldaDex.Clone(Ae6jy2gK[row]);
                            commands.Add(command);
                            if (command.Count > 0) { lastCommand = command[command.Count - 1]; }
                        }
                    }

                    Aeg(false);

                    foreach (var command in commands)
                    {
                        string commandResult = await Ae3qQZZ(command, true, cts);

                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(commandResult))
                        {
                            commandResult = raldaDex.g[48];
                        }

                        if (!string.IsNullOrEmpty(commandResult))
                        {
                            return commandResult;
                        }

                        Aeg(false);
                    }
                }
                catch (Exception ex)
                {
                    AeQYWw();
                    Aeg(false);
                    raldaDex.Ae5q8v2yx(raldaDex.g[498], ex);

                    string message = "!Exception " + raldaDex.g[499] + ex?.Message;

                    if (message.Contains(raldaDex.g[486]))
                    {
                        message = "!Exception " + raldaDex.g[500];
                    }

                    return message;
                }
            }

            // Reached only after every command in the batch returned empty.
            AeqKz();

            Aeg(false);

            // The batch's last cell picks the follow-up: a prefix from g[501], g[502] or g[503]
            // leads to AeqVGZ. Otherwise AeqqW7v runs, but only when a table slice is stored under
            // "ᴁ Current Table".
            if (!string.IsNullOrEmpty(lastCommand) &&
                    (lastCommand.StartsWith(raldaDex.g[501], StringComparison.OrdinalIgnoreCase) ||
                    lastCommand.StartsWith(raldaDex.g[502], StringComparison.OrdinalIgnoreCase) ||
                    lastCommand.StartsWith(raldaDex.g[503], StringComparison.OrdinalIgnoreCase)))
            {
                await AeqVGZ(cts);
            }
            else
            {
                try
                {
                    if (Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
                    {
                        await AeqqW7v(cts);
                    }
                }
                catch (Exception ex)
                {
                    AeQYWw();

                    string message = ex?.Message;

                    if (message != null && message.Contains(raldaDex.g[486]))
                    {
                        message = "!Exception " + raldaDex.g[504];
                    }
                    else
                    {
                        message = "!Exception " + raldaDex.g[505] + ex?.Message;
                    }

                    raldaDex.Ae5q8v2yx(raldaDex.g[506], ex);

                    return message;
                }
            }

            return null;
        }
        catch (Exception ex)
        {
            // This catch covers steps outside the inner try blocks, such as the reset calls and
            // AeqVGZ. It calls AeQYWw but not Aeg, and maps two known texts to fixed messages.
            AeQYWw();

            string message = ex?.Message;

            if (message.Contains(raldaDex.g[486]))
            {
                message = "!Exception " + raldaDex.g[507];
            }
            else if (message.Contains(raldaDex.g[508]))
            {
                message = "!Exception " + raldaDex.g[509];
            }

            raldaDex.Ae5q8v2yx(raldaDex.g[510], ex);

            return message;
        }
    }

    /// <summary>
    /// Appends the lowercased Aev7b4y0g to g[349] and returns what AeqBg0z gives for that query and
    /// the list Ae8kYg2w. On cancel the input list comes back as it was, null included.
    /// </summary>
    public async Task<List<string>> AeqBJX(CancellationTokenSource cts, List<string> Ae8kYg2w, string Aev7b4y0g)
    {
        if (cts.IsCancellationRequested)
        {
            return Ae8kYg2w;
        }

        if (!raldaDex.AeXkbj)
        {
            await raldaDex.Aex3gKZ;
        }

        // A null list is replaced by an empty one, so AeqBg0z always receives a list.
        if (Ae8kYg2w == null)
        {
            Ae8kYg2w = new List<string>();
        }

        List<string> results = new List<string>();

        try
        {
            string query = raldaDex.g[349] + Aev7b4y0g.ToLower();

            results = await AeqBg0z(query, Ae8kYg2w, 700, 800, cts);
        }
        catch (Exception ex)
        {
            // Anything thrown, including ToLower on a null Aev7b4y0g, gives a list holding only
            // the "!Error" message, because results is still the empty list made above.
            raldaDex.Ae5q8v2yx(raldaDex.g[350], ex);
            string message = "!Error " + raldaDex.g[351] + ex?.Message;
            results.Add(message);
        }

        return results;
    }

    /// <summary>
    /// Moves each row whose index is in AeK6gkK one place down, and the row just below a selected
    /// block moves up above that block. Returns the moved rows' new indexes from bottom to top.
    /// Returns an empty list on cancel, an empty selection or fewer than two rows.
    /// </summary>
    public async Task<List<int>> Aey12uyl(CancellationTokenSource cts, List<int> AeK6gkK)
    {
        List<int> moved = new List<int>();

        if (cts.IsCancellationRequested)
        {
            return moved;
        }

        if (!raldaDex.AeXkbj)
        {
            await raldaDex.Aex3gKZ;
        }

        if (AeK6gkK.Count < 1) { return moved; }
        if (Ae6jy2gK.Count < 2) { return moved; }

        bool changed = false;
        List<string> held = new List<string>();
        List<List<string>> rows = new List<List<string>>();

        // Builds the new order backward: each step inserts at the front the row that belongs at
        // index i. held carries the displaced row up to the first unselected index above the
        // block, or to index 0. Example: A,B,C,D,E with 1 and 2 selected gives i=4 E, i=3 holds D
        // and places C, i=2 B, i=1 D, i=0 A, so the result is A,D,B,C,E and 3,2 is returned.
        for (int i = Ae6jy2gK.Count - 1; i >= 0; i--)
        {
            if (held.Count == 0)
            {
                if (i == 0)
                {
                    rows.Insert(0, raldaDex.Clone(Ae6jy2gK[i]));
                }
                else if (AeK6gkK.Contains(i - 1) && !AeK6gkK.Contains(i))
                {
                    held = raldaDex.Clone(Ae6jy2gK[i]);
                    rows.Insert(0, raldaDex.Clone(Ae6jy2gK[i - 1]));
                    moved.Add(i);
                    changed = true;
                }
                else
                {
                    rows.Insert(0, raldaDex.Clone(Ae6jy2gK[i]));
                }
            }
            else
            {
                if (i == 0)
                {
                    rows.Insert(0, raldaDex.Clone(held));
                    held.Clear();

                    changed = true;
                }
                else if (AeK6gkK.Contains(i - 1))
                {
                    rows.Insert(0, raldaDex.Clone(Ae6jy2gK[i - 1]));
                    moved.Add(i);
                    changed = true;
                }
                else
                {
                    rows.Insert(0, raldaDex.Clone(held));
                    held.Clear();

                    changed = true;
                }
            }
        }

        if (changed)
        {
            // The new rows are written under AejZxY and AeW6b8g runs. AeqJb9x is then called with
            // AejZxY only after raldaDex is ready again.
            await AejV9w9q.Ae6qQG8j(AejZxY, rows, cts);
            await AejV9w9q.AeW6b8g(cts);

            if (!raldaDex.AeXkbj)
            {
                await raldaDex.Aex3gKZ;
            }

            AeqJb9x(AejZxY);
        }
        else
        {
            // When nothing moved, for example when only the last row is selected, the selection
            // comes back unchanged as a new list.
            moved = new List<int>(AeK6gkK);
        }

        return moved;
    }
}
