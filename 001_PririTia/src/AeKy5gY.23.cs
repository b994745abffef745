/*
 * Runs a list of rows held in AeJW1ww, either once from the index in Aeyjw or once per block of
 * rows from a fetched table, and reports the first message that stops the run. In block mode, row
 * 0 holds "set ..." lines that choose the table, its top-left cell and the block size r. Ae4qxjx
 * fetches the table, and each block's column cells go into AejGqZ before rows 1 onward run through
 * Ae1q1q8kz. Aeyjw is shared with Ae9bGAG, which sets it to -1 so the next run restarts at row 0.
 * Both methods await aeCore.Aekz3bz whenever aeCore.AeXVb0y is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null if cancellation is already requested, or if every row finishes without a
        /// message. Otherwise it returns a string: a failed-check text prefixed "!Error ", a caught
        /// exception prefixed "!Exception ", or the message from a row run.
        /// </summary>
        public async Task<string> Ae8yg0b(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            // Three checks run before any state changes: aeCore.AevQbV.AevVq1b must equal
            // aeCore.Ae0x4q8vG, AevQbV.Ae7x2zq5j must accept that value, and Aej7z6gw must be
            // non-null. Each failure returns its own error text.
            if (aeCore.AevQbV.AevVq1b != aeCore.Ae0x4q8vG)
            {
                return "!Error " + aeCore.g[475];
            }

            if (!AevQbV.Ae7x2zq5j(aeCore.Ae0x4q8vG))
            {
                return "!Error " + aeCore.g[476];
            }

            if (Aej7z6gw == null)
            {
                return "!Error " + aeCore.g[477];
            }

            AevQbV.AeJ7b5g8b(aeCore.g[315] + Aej7z6gw);
            // The same wait comes before every read of shared rows in both methods, including
            // before each block in block mode.
            if (!aeCore.AeXVb0y)
            {
                await aeCore.Aekz3bz;
            }
            // Aeyjw is the index of the next row to run. A value of -1, or one at or past the end,
            // restarts at 0 and clears AejGqZ first. For example, with 5 rows and Aeyjw 5, it
            // becomes 0.
            if (Aeyjw == -1 || Aeyjw >= AeJW1ww.Count)
            {
                Aeyjw = 0;
                AejGqZ.Clear();
                Ae3j0gQV();
            }

            // Block mode is chosen only when starting from row 0 and the first cell of row 0
            // contains aeCore.g[350]. The null and count checks come first, so an empty or null
            // first row takes the else branch.
            if (Aeyjw < 1 && AeJW1ww.Count > 0 && AeJW1ww[0] != null && AeJW1ww[0].Count > 0 && AeJW1ww[0][0] != null && AeJW1ww[0][0].Contains(aeCore.g[350]))
            {
                string stateMessage = null;
                int topRow = 0;
                try
                {
                    aeTable t0;
                    string worksheetName = Ae0j7bb4y.AeJkW2z;
                    string queryName = null;
                    string reference = null;
                    string manageConnections = AeJJB5g;
                    string destinationRange = null;
                    string destinationTopLeftCell = null;
                    // r is how many table rows each pass receives. It defaults to 1, and after
                    // parsing it is raised to at least 1. A non-numeric value makes TryParse set r
                    // to 0, which then becomes 1; "=3" gives 3.
                    int r = 1;
                    bool overwrite = false;
                    bool includeBlank = false;
                    bool testMode = false;
                    bool forceRefresh = false;
                    // Each non-empty cell of row 0 is matched by a case-insensitive prefix, and
                    // the first matching branch wins. A value is the text after the first '=',
                    // trimmed. A later cell with the same prefix overwrites an earlier one. For
                    // the three flag prefixes only their presence counts, and unmatched cells are
                    // ignored.
                    foreach (var g0 in AeJW1ww[0])
                    {
                        if (!String.IsNullOrEmpty(g0))
                        {
                            if (g0.StartsWith(aeCore.g[478], StringComparison.OrdinalIgnoreCase))
                            {
                                manageConnections = g0.Substring(g0.IndexOf('=') + 1).Trim();
                            }
                            else if (g0.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                            {
                                queryName = g0.Substring(g0.IndexOf('=') + 1).Trim();
                                // The worksheet value goes through AeVyV before Ae4qxjx receives
                                // it as queryName.
                                queryName = await AeVyV(queryName, cts);
                            }
                            else if (g0.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                            {
                                // The top-left cell is upper-cased. aeCore.Aeqk5jJ later splits it
                                // into ci and vr, and vr offsets the row number reported in
                                // messages.
                                destinationTopLeftCell = g0.Substring(g0.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (g0.StartsWith(aeCore.g[479], StringComparison.OrdinalIgnoreCase))
                            {
                                destinationRange = g0.Substring(g0.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (g0.StartsWith(aeCore.g[480], StringComparison.OrdinalIgnoreCase))
                            {
                                Int32.TryParse(g0.Substring(g0.IndexOf('=') + 1).Trim(), out r);
                                if (r < 1)
                                    r = 1;
                            }
                            else if (g0.StartsWith(aeCore.g[481], StringComparison.OrdinalIgnoreCase))
                            {
                                reference = g0.Substring(g0.IndexOf('=') + 1).Trim();
                            }
                            else if (g0.StartsWith(aeCore.g[482], StringComparison.OrdinalIgnoreCase))
                            {
                                overwrite = true;
                            }
                            else if (g0.StartsWith(aeCore.g[483], StringComparison.OrdinalIgnoreCase))
                            {
                                includeBlank = true;
                            }
                            else if (g0.StartsWith(aeCore.g[484], StringComparison.OrdinalIgnoreCase))
                            {
                                testMode = true;
                            }

                        }
                    }

                    if (!String.IsNullOrEmpty(reference))
                    {
                        // When a reference is given, Ae0j7bb4y.AeQGx6g runs with the overwrite and
                        // includeBlank flags before any table is fetched.
                        await Ae0j7bb4y.AeQGx6g(reference, overwrite, includeBlank, cts);
                    }
                    // t0 starts as an empty aeTable so it is assigned on every path. It is then
                    // replaced by the result of Ae4qxjx.
                    t0 = new aeTable(this);
                    try
                    {
                        AekZWy t = Ae0j7bb4y;
                        // A value other than AeJJB5g builds a separate AekZWy from Ae0j7bb4y's
                        // AevQyW and AekZ7bj. Both Aekv4y7v and Ae0jZ3j2q must return null before
                        // it is used, and any non-null result is returned as it is.
                        if (manageConnections != AeJJB5g)
                        {
                            t = new AekZWy(this, Ae0j7bb4y.AevQyW, Ae0j7bb4y.AekZ7bj, manageConnections);
                            aeCore.AevQbV.AeJ7b5g8b(aeCore.g[101]);
                            stateMessage = await t.Aekv4y7v(false, cts);
                            if (stateMessage != null)
                            {
                                return stateMessage;
                            }
                            stateMessage = await t.Ae0jZ3j2q(cts);
                            if (stateMessage != null)
                            {
                                return stateMessage;
                            }
                        }
                        // An empty Ae8v5qyY on the chosen object ends the run with aeCore.g[485]
                        // followed by the setting value.
                        if (String.IsNullOrEmpty(t.Ae8v5qyY))
                        {
                            stateMessage = aeCore.g[485] + manageConnections;
                            return stateMessage;
                        }
                        t0 = await t.Ae4qxjx(queryName, destinationTopLeftCell, destinationRange, false, forceRefresh, cts);
                        if (t0 == null)
                        {
                            stateMessage = aeCore.g[486];
                            return stateMessage;
                        }
                        // When Ae7qGQY is set, Aek7zb is awaited only after the table is in t0, so
                        // the rows already fetched stay usable.
                        if (t.Ae7qGQY)
                        {
                            await t.Aek7zb(cts);
                            t = null;
                        }
                    }

                    catch (Exception exc)
                    {
                        // A failure while fetching is logged through aeCore.AeQbx0z and returned
                        // at once, before any rows run.
                        Aeq3w7k9b();
                        aeCore.AeQbx0z(aeCore.g[487], exc);
                        stateMessage = "!Error " + aeCore.g[488] + exc?.Message;
                        return stateMessage;
                    }
                    // topRow moves forward by r. With n 7 and r 3, passes start at 0, 3 and 6, and
                    // the last pass holds one row because the inner loop stops at n.
                    int n = t0.AekXg1x;
                    aeCore.Aeqk5jJ(destinationTopLeftCell, out int ci, out int vr);
                    try
                    {
                        while (topRow < n)
                        {
                            // Cancellation is checked once per block and returns aeCore.g[48].
                            if (cts.IsCancellationRequested)
                            {
                                stateMessage = aeCore.g[48];
                                return stateMessage;
                            }
                            AevQbV.AeJ7b5g8b(aeCore.g[489] + (topRow + 1).ToString() + aeCore.g[490] + n.ToString());
                            Aeq3w7k9b();
                            bool isBlankSection = true;
                            int ciCols = t0.Ae3j9bbx.Count;
                            // For each column, up to r cells from topRow are stored in AejGqZ
                            // under "ᴁ" plus t0.Ae7kjqQ(i). Any old key is removed first so Add
                            // does not throw on a repeated name. isBlankSection stays true only if
                            // every cell collected in every column is null or empty.
                            for (int i = 0; i < ciCols; i++)
                            {
                                var c = t0.AeJyYV(i);
                                List<string> rc = new List<string>();
                                for (int j = 0; j < r; j++)
                                {
                                    if (topRow + j >= n)
                                        break;

                                    if (!String.IsNullOrEmpty(c[topRow + j]))
                                    {
                                        isBlankSection = false;
                                    }
                                    rc.Add(c[topRow + j]);
                                }

                                String name = "ᴁ" + t0.Ae7kjqQ(i);
                                if (AejGqZ.ContainsKey(name))
                                {
                                    AejGqZ.Remove(name);
                                }

                                AejGqZ.Add(name, rc);
                            }

                            // A blank block runs no rows but still reaches Ae9g, Ae3j0gQV and the
                            // topRow step, so it is skipped rather than ending the loop.
                            if (!isBlankSection)
                            {
                                if (!aeCore.AeXVb0y)
                                    await aeCore.Aekz3bz;

                                // AeKXw1b gets this block from AeX0zzq. Aeyjw is set to 1 so the
                                // row-0 settings are never run as a row.
                                AeKXw1b["ᴁ Current Table"] = t0.AeX0zzq(topRow, r);
                                Aeyjw = 1;
                                // Rows 1 onward go through aeCore.Clone into t1 before any of them
                                // runs.
                                List<List<String>> t1 = new List<List<String>>();
                                for (int i = 1; i < AeJW1ww.Count; i++)
                                {
                                    List<String> t2 = aeCore.Clone(AeJW1ww[i]);
                                    t1.Add(t2);
                                }
                                Ae9g(false);

                                foreach (var t2 in t1)
                                {

                                    // A cancelled run that returns no message is given
                                    // aeCore.g[48], so the next check treats it as a stop.
                                    stateMessage = await Ae1q1q8kz(t2, true, cts);
                                    if (cts.IsCancellationRequested && String.IsNullOrEmpty(stateMessage))
                                        stateMessage = aeCore.g[48];
                                    if (!String.IsNullOrEmpty(stateMessage))
                                    {
                                        // The method ends with aeCore.g[491], the sheet row vr +
                                        // topRow + 1 and the message when cancellation is
                                        // requested, or when testMode is off and the message does
                                        // not start with aeCore.g[107]. Otherwise only this
                                        // block's remaining rows are skipped. For example, vr 4
                                        // and topRow 3 report row 8.
                                        if (cts.IsCancellationRequested || (!testMode && !stateMessage.StartsWith(aeCore.g[107])))
                                            return aeCore.g[491] + (vr + topRow + 1).ToString() + " " + stateMessage;
                                        break;
                                    }
                                    Ae9g(false);
                                }
                            }
                            Ae9g(false);
                            Ae3j0gQV();

                            topRow += r;
                        }
                    }

                    catch (Exception exc)
                    {
                        // Unlike the fetch failure, a loop exception is not returned here. Its
                        // text falls through to the final return. Any message containing
                        // aeCore.g[494] is replaced by the fixed text aeCore.g[495].
                        Aeq3w7k9b();
                        Ae9g(false);
                        aeCore.AeQbx0z(aeCore.g[492], exc);
                        stateMessage = "!Exception " + aeCore.g[493] + exc?.Message;
                        if (stateMessage.Contains(aeCore.g[494]))
                        {
                            stateMessage = "!Exception " + aeCore.g[495];
                        }
                    }
                }

                catch (Exception exc)
                {
                    // Exceptions from the settings or reference steps land here, with
                    // aeCore.g[498] as the replacement text.
                    Aeq3w7k9b();
                    Ae9g(false);
                    aeCore.AeQbx0z(aeCore.g[496], exc);
                    stateMessage = "!Exception " + aeCore.g[497] + exc?.Message;
                    if (stateMessage.Contains(aeCore.g[494]))
                    {
                        stateMessage = "!Exception " + aeCore.g[498];
                    }
                }
                // A message kept in test mode is not cleared by later blank blocks. The result is
                // therefore null only if no row gave a message and nothing threw.
                return stateMessage;
            }
            else
            {
                try
                {
                    List<List<String>> t1 = new List<List<String>>();
                    // Plain mode runs every row from Aeyjw to the end once, again through
                    // aeCore.Clone into t1 before running.
                    for (int i = Aeyjw; i < AeJW1ww.Count; i++)
                    {
                        List<String> t2 = aeCore.Clone(AeJW1ww[i]);
                        t1.Add(t2);
                    }
                    Ae9g(false);

                    foreach (var t2 in t1)
                    {
                        string t = await Ae1q1q8kz(t2, true, cts);
                        if (cts.IsCancellationRequested && String.IsNullOrEmpty(t))
                            t = aeCore.g[48];
                        if (!String.IsNullOrEmpty(t))
                        {
                            // The first non-empty message is returned at once, skipping the
                            // trailing Ae9g and Ae3j0gQV calls.
                            return t;
                        }
                        Ae9g(false);
                    }
                    Ae9g(false);
                    Ae3j0gQV();
                    return null;
                }

                catch (Exception exc)
                {
                    Aeq3w7k9b();
                    Ae9g(false);
                    aeCore.AeQbx0z(aeCore.g[499], exc);
                    string stateMessage = "!Exception " + aeCore.g[500] + exc?.Message;
                    if (stateMessage.Contains(aeCore.g[494]))
                    {
                        stateMessage = "!Exception " + aeCore.g[498];
                    }

                    return stateMessage;
                }
            }
        }

        /// <summary>
        /// Nothing happens when cancellation is already requested. When Aeg0q is empty, only Ae4vQb
        /// is called with aeCore.g[147].
        /// </summary>
        public async Task Ae9bGAG(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }
            if (String.IsNullOrEmpty(Aeg0q))
            {
                Ae4vQb(aeCore.g[147]);
                return;
            }
            AeKxGB = false;
            Ae4vQb("");
            // The Aejjgg dialog opens modally with Aej7z6gw. Only an OK result changes any
            // entries, but every path past the early returns still reaches Ae7qB8ky.
            Aejjgg t = new Aejjgg(Aej7z6gw);
            t.ShowDialog();
            if (t.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                string newManageConnection = t.Ae0jy9wv();
                if (String.IsNullOrEmpty(newManageConnection))
                {
                    // An empty result from Ae0jy9wv falls back to Ae0j7bb4y.AeJkW2z.
                    newManageConnection = Ae0j7bb4y.AeJkW2z;
                }

                // Setting -1 makes the next Ae8yg0b call restart at row 0, clearing AejGqZ and
                // calling Ae3j0gQV.
                Aeyjw = -1;
                if (newManageConnection != Aej7z6gw)
                {
                    // When Aeqk4yB accepts the new value, only AevQbV.Ae0j5w6qv is called with
                    // aeCore.g[115] and aeCore.g[116], and no rows move.
                    if (Ae0j7bb4y.Aeqk4yB(newManageConnection))
                    {
                        AevQbV.Ae0j5w6qv(aeCore.g[115], aeCore.g[116]);
                    }
                    else
                    {
                        // The rows are read from Ae3j4zG3k under the old key before anything else
                        // runs. The new entry is written by Aeqj0xB before Ae8yG0z is called with
                        // the old key, followed by Aew8g3g and AeQBJ.
                        List<List<String>> t2 = aeCore.Clone(Ae0j7bb4y.Ae3j4zG3k[Aej7z6gw]);
                        await Ae0j7bb4y.Aeqj0xB(newManageConnection, t2, cts);
                        await Ae0j7bb4y.Ae8yG0z(Aej7z6gw, cts);
                        await Ae0j7bb4y.Aew8g3g(cts);
                        await AeQBJ(cts);
                        if (!aeCore.AeXVb0y)
                            await aeCore.Aekz3bz;
                        // AeqxZ5g gets the new value only after the wait on aeCore.Aekz3bz.
                        AeqxZ5g(newManageConnection);
                    }
                }
            }
            await Ae7qB8ky(cts);
            if (!aeCore.AeXVb0y)
                await aeCore.Aekz3bz;
        }

        /// <summary>
        /// Each enum gives every member an explicit value, so reordering members does not change
        /// the integers stored or compared.
        /// </summary>
        public enum Ae1jG2gJ
        {
            Ae8vgZ3z = 0,
            Ae0vjb7g = 1,
            AexWXk = 2,
            Ae7vJBy = 3,
            Aev6bZJ = 4,
            AeJxkj = 5,
            Aejv4x3w = 6,
            AeJYvX = 7,
            Aekw8gv = 8,
        }

        public enum Ae2x1wXx
        {
            None = 0,
            Interactive = 1,
            Query = 2,
            Macro = 3,
        }

        public enum Ae5jbGG
        {
            Ae8vgZ3z = 0,
            AebQxw = 1,
            Ae9vB5zV = 2,
            AeJgyG = 3,
            AeXj3qQ = 4,
            AeV5wGk = 5,
            Ae7x0jQ3x = 6,
            AeXv0zq = 7,
            AekWgY = 8,
            Ae7kV9jb = 9,
            Aeb6qkg = 10,
            Ae3kwgX = 11,
            Aev1b4zX = 12,
            Ae9jG5y6w = 13,
            Aex8k7g9y = 14,
            Aev2jY5v = 15,
            Ae4b3qk0k = 16,
            Aeb7qK5v = 17,
            AekG5zQ = 18,
            Ae3k0gzZ = 19,
            Ae9kVQ7j = 20,
            Aev2jyj = 21,
        }

        public enum AeJV7vx
        {
            Ae8vgZ3z = 0,
            Ae0vjb7g = 1,
            AeXKgB = 2,
            AeKQwq = 3,
            AeK7vqq = 4,
            Ae0kvQX = 5,
            Aex4kgG = 6,
            Aej5x7k8x = 7,
            AeJy5v5q = 8,
            AeJGY9y = 9,
            AeJG1w6z = 10,
            AeJ0y1vj = 11,
            AeQ6ygq = 12,
            AexWXk = 13,
            Ae5jVKz = 14,
            AeJgWv = 15,
            Ae1xjqv = 16,
            Ae5xJQ8b = 17,
            AejVK3q = 18,
            Ae1q5vG1j = 19,
            AeqG1w9b = 20,
            AeJ7qbj = 21,
            AeJ0qb9x = 22,
            AeJGW2j = 23,
            AeJqbK = 24,
            AeQ1g9wv = 25,
            AeqJy6g = 26,
            AeqG1w7y = 27,
            AeQQXW = 28,
        }

        public enum AeJVJB
        {
            Ae8vgZ3z = 0,
            Ae1k1q0wg = 1,
            AeX8vqZ = 2,
            Aekq0ww = 3,
            AexV3z1w = 4,
            Ae0jGWB = 5,
            AeXvzy = 6,
            AeKQ4yG = 7,
            AeXkGw = 8,
            Ae6kQyW = 9,
        }
    }
}
