/*
 * Six async command handlers that work on a shared dictionary of tables, Ae9k1x9g8b, where the
 * working table lives under the key "ᴁ Current Table". Each handler reads its options through
 * AeX9wYZ, Ae7qqVY, AeQ2bQW or AeQwjj, keyed by entries of aeCore.g, and ignores its argument
 * parameter. It then ranks, queries, loads, transforms or runs something and stores the resulting
 * table back under that key. Each returns null when nothing went wrong and a message string
 * otherwise; on cancellation several return aeCore.g[48]. AeQgWv also keeps a timestamp in AejJYB
 * and Ae4j2gQw across calls, and Ae4q6ygX writes column lists into Ae4j2gQw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows;
namespace PririTia {
    public partial class AeK2wzv:INotifyPropertyChanged {

        /// <summary>
        /// Replaces each selected column with rank or group numbers. Its values are sorted through
        /// AeKgv9g, and each row's new value is derived from its position in that order, scaled to
        /// the number of groups chosen by the output option. Columns are validated before any is
        /// changed, so a bad name or index returns an error with the table untouched.
        /// </summary>
        private async Task<string> AeX3wXB(string argument, CancellationTokenSource cts) {
            // Fetch table
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table")) Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            aeTable table = Ae9k1x9g8b["ᴁ Current Table"];
            // When Ae4kk8zX is zero there is nothing to rank, and the call ends without an error.
            if (table.Ae4kk8zX == 0) return null;

            // Switches
            SortedDictionary<int, string> columnNames = table.AeJ1bY3z;
            SortedDictionary<int, int> columnTypes = table.Ae7xk5qK;
            // When this switch is set, columns are picked by index from the g[589] list; otherwise
            // they are picked by name from the g[588] list.
            bool byIndex = Ae7qqVY(aeCore.g[643]);

            // Columns
            List<int> selected = new List<int>();
            int columnCount = table.AeJ1bY3z.Count;
            if (byIndex) {
                foreach (string column in AeQ2bQW(aeCore.g[589])) {
                    int index = aeCore.AeXZ3x3v(column);
                    // An index at or past the column count aborts with an error that names the
                    // offending entry. A negative index passes this check but is skipped later,
                    // when the columns are ranked.
                    if (index < columnCount) selected.Add(index);
                    else return aeCore.g[798] + aeCore.AeK0yz4z + column;
                }
            } else {
                foreach (string column in AeQ2bQW(aeCore.g[588])) {
                    bool found = false;
                    for (int i = 0, looptoEx = columnNames.Count; i < looptoEx; i++) {
                        // The name match ignores case, and the first matching column wins. The
                        // loop reads columnNames[i] for every i from 0 to Count-1, so it requires
                        // those keys to exist.
                        if (column.ToLower() == columnNames[i].ToLower()) {
                            found = true;
                            selected.Add(i);
                            break;
                        }
                    }
                    if (!found) return aeCore.g[798] + aeCore.AeK0yz4z + column;
                }
            }

            //Options
            string outMethod = AeX9wYZ(aeCore.g[799]) ?? string.Empty;
            string sortOrder = AeX9wYZ(aeCore.g[644]);
            if (sortOrder == null) sortOrder = string.Empty;
            bool reverse = false;
            // A sort option starting with aeCore.g[800] (ignoring case) reverses the order passed
            // to AeKgv9g.
            if (sortOrder.StartsWith(aeCore.g[800], StringComparison.OrdinalIgnoreCase)) {
                reverse = true;
            }
            // An output option that matches none of the four keywords keeps 100 groups. The g[801]
            // choice sets one group per Ae4kk8zX, so each distinct value keeps its plain position
            // rank.
            int groups = 100;
            if (outMethod.Equals(aeCore.g[801], StringComparison.OrdinalIgnoreCase)) groups = table.Ae4kk8zX;
            else if (outMethod.Equals(aeCore.g[802], StringComparison.OrdinalIgnoreCase)) groups = 4;
            else if (outMethod.Equals(aeCore.g[803], StringComparison.OrdinalIgnoreCase)) groups = 10;
            else if (outMethod.Equals(aeCore.g[804], StringComparison.OrdinalIgnoreCase)) groups = 100;

            // Start
            foreach (int column in selected) {
                // Indices outside the type map are skipped silently here, rather than reported.
                if (column < 0 || column >= columnTypes.Count) continue;
                List<int> order;
                if (columnTypes[column] == 1) {
                    // The sort receives a clone because it takes the array by ref, so the table's
                    // own array is not reordered.
                    string[] values = (string[])table.Ae0x4jvB(column).Clone();
                    order = AeKgv9g<string>(ref values, reverse);
                    int count = order.Count;
                    if (count == 0) return null;
                    // When the order list does not cover every row, the ranks cannot be assigned,
                    // and error g[805] is returned.
                    if (count != values.Length) return aeCore.g[805];
                    double?[] ranks = new double?[values.Length];
                    ranks[order[0]] = 1d;
                    string previous = values[0];
                    // After the sort, values[i] is compared with values[i-1], and the result goes
                    // to the original row order[i]. Equal neighbours copy the previous rank;
                    // otherwise the rank is i*groups/count+1 in integer arithmetic. For example,
                    // with count 10 and groups 4, position 3 gives 3*4/10+1 = 2 and position 9
                    // gives 36/10+1 = 4, so ranks run from 1 to groups.
                    for (int i = 1; i < ranks.Length; i++) {
                        string current = values[i];
                        if (previous == current) ranks[order[i]] = ranks[order[i - 1]];
                        else ranks[order[i]] = Convert.ToDouble((long)i * groups / count + 1);
                        previous = current;
                    }
                    // The computed doubles are written back into the same column index, replacing
                    // the text values.
                    table.AeX0kb0j(column, ranks);
                } else if (columnTypes[column] == 2) {
                    // Numeric columns follow the same steps as text columns, with nullable doubles
                    // compared by value.
                    double?[] values = (double?[])table.Ae5jVBy(column).Clone();
                    order = AeKgv9g<double?>(ref values, reverse);
                    int count = order.Count;
                    if (count == 0) return null;
                    if (count != values.Length) return aeCore.g[805];
                    double?[] ranks = new double?[values.Length];
                    ranks[order[0]] = 1d;
                    double? previous = values[0];
                    for (int i = 1; i < ranks.Length; i++) {
                        double? current = values[i];
                        if (previous == current) ranks[order[i]] = ranks[order[i - 1]];
                        else ranks[order[i]] = Convert.ToDouble((long)i * groups / count + 1);
                        previous = current;
                    }
                    table.AeX0kb0j(column, ranks);
                } else if (columnTypes[column] == 3) {
                    // Date columns follow the same steps, with nullable DateTime values compared
                    // for ties.
                    DateTime?[] values = (DateTime?[])table.Ae7x6j9vQ(column).Clone();
                    order = AeKgv9g<DateTime?>(ref values, reverse);
                    int count = order.Count;
                    if (count == 0) return null;
                    if (count != values.Length) return aeCore.g[805];
                    double?[] ranks = new double?[values.Length];
                    ranks[order[0]] = 1d;
                    DateTime? previous = values[0];
                    for (int i = 1; i < ranks.Length; i++) {
                        DateTime? current = values[i];
                        if (previous == current) ranks[order[i]] = ranks[order[i - 1]];
                        else ranks[order[i]] = Convert.ToDouble((long)i * groups / count + 1);
                        previous = current;
                    }
                    table.AeX0kb0j(column, ranks);
                }
                // Cancellation is checked after each column, so columns already ranked stay
                // changed when the cancellation message is returned.
                if (cts.IsCancellationRequested) {
                    await Task.Yield();
                    return aeCore.g[48];
                }
            }
            // The table is the same object that was fetched, so this only stores the reference
            // again.
            Ae9k1x9g8b["ᴁ Current Table"] = table;
            return null;
        }

        /// <summary>
        /// Runs a query through aeCore.Ae5w3gj against a source and turns the JSON reply into a new
        /// current table. The previous current table is replaced even when the reply decodes to
        /// nothing.
        /// </summary>
        private async Task<string> AeQK3kW(string argument, CancellationTokenSource cts) {
            // Fetch table
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table")) Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));

            //Arguments
            string source = AeX9wYZ(aeCore.g[806]);
            // Both flags passed to Ae5w3gj are fixed at false here.
            bool firstFlag = false;
            string query = AeX9wYZ(aeCore.g[807]);
            bool secondFlag = false;
            // Both the source and the query are required; if either is missing, error g[808] is
            // returned.
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(query)) return aeCore.g[808];
            string output = await aeCore.Ae5w3gj(this, source, firstFlag, query, secondFlag, cts);
            // On cancellation, the output becomes g[48], and the next check returns it as the
            // result if it begins with '!'.
            if (cts.IsCancellationRequested) output = aeCore.g[48];
            // Output beginning with '!' is treated as an error message and returned as is, without
            // touching the table.
            if (!string.IsNullOrEmpty(output) && output.StartsWith(char.ToString('!'))) return output;
            AeVv1v9q decoder = new AeVv1v9q();
            object[,] arrayFromJson = decoder.JsonDecode(output, aeCore.g[775]);
            aeTable outTable = new aeTable(this);
            if (arrayFromJson != null) {
                // Only a decoded array with at least one row is loaded, so an empty or undecodable
                // reply leaves an empty table.
                if (arrayFromJson.GetLength(0) > 0) outTable.Ae3qk3z(arrayFromJson, true);
            }
            Ae9k1x9g8b["ᴁ Current Table"] = outTable;
            return null;
        }

        /// <summary>
        /// Loads a table from a source into the current slot. The reader is picked by the file type
        /// or read mode, and many options are forwarded to it, along with an optional pause that
        /// spaces calls apart.
        /// </summary>
        private async Task<string> AeQgWv(string argument, CancellationTokenSource cts) {
            string err = null;

            // Variables
            Dictionary<int, string> newColNames = new Dictionary<int, string>();
            string source = AeX9wYZ(aeCore.g[809]);
            string range = AeX9wYZ(aeCore.g[810]);
            bool firstSwitch = Ae7qqVY(aeCore.g[811]);
            bool secondSwitch = Ae7qqVY(aeCore.g[812]);
            bool thirdSwitch = Ae7qqVY(aeCore.g[813]);
            string fileType = AeX9wYZ(aeCore.g[814]);
            string readMode = AeX9wYZ(aeCore.g[815]);
            string extra = AeX9wYZ(aeCore.g[816]);
            string indexList = AeQwjj(aeCore.g[817]);
            string separator = AeX9wYZ(aeCore.g[745]);
            // When the separator option equals g[746], the actual separator comes from option
            // g[818]. Named keywords are then mapped to literal characters or strings.
            if (string.Equals(separator, aeCore.g[746], StringComparison.OrdinalIgnoreCase)) separator = AeX9wYZ(aeCore.g[818]);
            if (string.Equals(separator, aeCore.g[749], StringComparison.OrdinalIgnoreCase)) separator = char.ToString(' ');
            else if (string.Equals(separator, aeCore.g[750], StringComparison.OrdinalIgnoreCase)) separator = char.ToString(',');
            else if (string.Equals(separator, aeCore.g[751], StringComparison.OrdinalIgnoreCase)) separator = "\t";
            else if (string.Equals(separator, aeCore.g[752], StringComparison.OrdinalIgnoreCase)) separator = aeCore.g[753];
            else if (string.Equals(separator, aeCore.g[754], StringComparison.OrdinalIgnoreCase)) separator = Environment.NewLine;
            // Each entry has the form "number♦name", such as "2♦Total", which maps column 2 to
            // "Total". Entries without '♦' or with a non-numeric prefix are ignored, and for a
            // repeated number the first name is kept.
            foreach (string i in AeQ2bQW(aeCore.g[819])) {
                if (i.Contains('♦')) {
                    bool parsed = int.TryParse(i.AsSpan(0, i.IndexOf('♦')), out int n);
                    string s = i.Substring(i.IndexOf('♦') + 1);
                    if (parsed && !newColNames.ContainsKey(n)) newColNames.Add(n, s);
                }
            }
            string firstExtra = AeX9wYZ(aeCore.g[820]);
            string secondExtra = AeX9wYZ(aeCore.g[821]);

            // Sleep extension
            string sleepString = AeX9wYZ(aeCore.g[822]);
            int sleepTime;
            // The pause spaces calls apart by sleepTime milliseconds. The last call time is kept
            // in Ae4j2gQw under "ᴁ"+g[823]. For example, with sleepTime 500 and a last call 200 ms
            // ago, the call waits 300 ms. If more time has passed, or the elapsed time is zero or
            // negative, it does not wait.
            if (!string.IsNullOrEmpty(sleepString) && int.TryParse(sleepString, out sleepTime)) {
                string key = "ᴁ" + aeCore.g[823];
                // The stored value is cast to DateTime, so the entry under this key must hold one.
                if (Ae4j2gQw.ContainsKey(key)) AejJYB = (DateTime)Ae4j2gQw[key];
                TimeSpan elapsedTime = DateTime.Now - AejJYB; int elapsedMilliseconds = (int)elapsedTime.TotalMilliseconds;
                if (elapsedMilliseconds > 0 && elapsedMilliseconds < sleepTime) {
                    sleepTime -= elapsedMilliseconds;
                    if (sleepTime > 0) await Task.Delay(sleepTime);
                }
                // The timestamp is refreshed after any wait, so the next call measures from the
                // end of this one.
                AejJYB = DateTime.Now;
                if (Ae4j2gQw.ContainsKey(key)) Ae4j2gQw[key] = AejJYB; else Ae4j2gQw.Add(key, AejJYB);
            }

            // Indices
            List<int> indices = new List<int>();
            // The index list is comma-separated. Entries that are not integers are dropped without
            // error, so "1,x,3" gives [1, 3].
            if (!string.IsNullOrEmpty(indexList)) {
                string[] parts = indexList.Split(',');
                foreach (string part in parts) {
                    int p = 0;
                    if (int.TryParse(part, out p)) {
                        indices.Add(p);
                    }
                }
            }

            // Fetch table
            if (string.Equals(fileType, aeCore.g[745], StringComparison.Ordinal)) {
                aeTable outTable = new aeTable(this);
                err = await outTable.Aeq3k3gg(source, separator, range, firstSwitch, secondSwitch, thirdSwitch, newColNames, firstExtra, secondExtra, cts);
                Ae9k1x9g8b["ᴁ Current Table"] = outTable; //Put it back in
            } else if (readMode.Equals(aeCore.g[583], StringComparison.OrdinalIgnoreCase)) {
                aeTable outTable = new aeTable();
                err = await outTable.AeJ2kJ9k(source, extra, cts);
                // On cancellation with no error from the reader, the cancellation message is
                // returned and the current table is kept. Otherwise the new table is stored, even
                // when the reader returned an error.
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = aeCore.g[48]; else Ae9k1x9g8b["ᴁ Current Table"] = outTable; //Put it back in
            } else if (readMode.Equals(aeCore.g[824], StringComparison.Ordinal)) {
                aeTable outTable = new aeTable(this);
                err = await outTable.Aeqw2kw(source, range, cts);
                Ae9k1x9g8b["ᴁ Current Table"] = outTable;
            } else if (string.Equals(fileType, aeCore.g[825], StringComparison.Ordinal)) {
                aeTable outTable = new aeTable();
                err = await outTable.AeJ9j3q9b(source, indices, range, firstSwitch, secondSwitch, thirdSwitch, newColNames, firstExtra, secondExtra, cts);
                Ae9k1x9g8b["ᴁ Current Table"] = outTable;
            }
            return err;
        }

        /// <summary>
        /// Resolves a location, parses it into the current table, and can then copy that table
        /// under another name or put its columns in Ae4j2gQw. When uri is empty or equals AeJ4jyX,
        /// the parse goes through AeJ4byK. Otherwise an AekzgB loader is built for uri.
        /// </summary>
        private async Task<string> Ae4q6ygX(string argument, CancellationTokenSource cts) {
            string location = AeX9wYZ(aeCore.g[636]);
            location = await Ae9vY5b(location, cts);
            // An unresolved location ends the call with error g[826] before anything is parsed.
            if (string.IsNullOrEmpty(location)) return aeCore.g[826];

            //Others
            string delimiter = AeX9wYZ(aeCore.g[345]);
            string quoteString = AeX9wYZ(aeCore.g[827]);
            bool firstSwitch = Ae7qqVY(aeCore.g[811]);
            bool secondSwitch = Ae7qqVY(aeCore.g[812]);
            string holder = AeX9wYZ(aeCore.g[585]);
            bool useCache = Ae7qqVY(aeCore.g[828]);
            string into = null;

            string uri = AeX9wYZ(aeCore.g[829]);
            if (string.IsNullOrEmpty(uri) || uri == AeJ4jyX) {
                aeTable parsed = await AeJ4byK.AeQ9xJY(location, delimiter, quoteString, firstSwitch, secondSwitch, cts);
                Ae9k1x9g8b["ᴁ Current Table"] = parsed;
            } else {
                AekzgB loader = new AekzgB(this, AeJ4byK.AevQ4w1y, AeJ4byK.Ae1k3zYQ, uri);
                aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[101]);
                // A non-null result from Aek1vWv is treated as failure. The load is then retried
                // with uri made relative to the directory of AeJ4jyX, and a second failure is
                // returned.
                into = await loader.Aek1vWv(false, cts);
                if (into != null) {
                    string relativePath = aeCore.Ae5qGgv(uri);
                    string fullPath = aeCore.AeJ6yBG(Path.GetDirectoryName(AeJ4jyX), relativePath);
                    loader = new AekzgB(this, AeJ4byK.AevQ4w1y, AeJ4byK.Ae1k3zYQ, fullPath);
                    aeCore.Ae1v2qYk.AeJY4zk(aeCore.g[830]);
                    into = await loader.Aek1vWv(false, cts);
                    if (into != null) return into;
                }
                // A non-null result from Ae2jZjb is also returned as an error, before any parsing.
                into = await loader.Ae2jZjb(cts);
                if (into != null) return into;
                aeTable parsed = await loader.AeQ9xJY(location, delimiter, quoteString, firstSwitch, secondSwitch, cts);
                Ae9k1x9g8b["ᴁ Current Table"] = parsed;
                // When the loader's AeQgJ4j flag is set after parsing, AeKZY is awaited and the
                // loader reference is dropped.
                if (loader.AeQgJ4j) {
                    await loader.AeKZY(cts);
                    loader = null;
                }
            }

            // The current table is copied column by column under the holder name, using cloned
            // arrays so later edits to the current table do not reach the copy. Any earlier entry
            // under that name is removed first so that Add does not throw on a duplicate key.
            // Columns of any other type are copied by name only, through Aex6qVx.
            if (!string.IsNullOrEmpty(holder)) {
                Ae9k1x9g8b.Remove(holder);
                aeTable A = Ae9k1x9g8b["ᴁ Current Table"];
                aeTable B = new aeTable(this);
                for (int i = 0, loopTo = A.AeJ1bY3z.Count; i < loopTo; i++) {
                    if (A.AeXJ6kG(i) == 1) {
                        string[] b = (string[])A.Ae0x4jvB(i).Clone();
                        B.addColumn(b, A.Ae8kjJ5z(i));
                    } else if (A.AeXJ6kG(i) == 2) {
                        double?[] b = (double?[])A.Ae5jVBy(i).Clone();
                        B.addColumn(b, A.Ae8kjJ5z(i));
                    } else if (A.AeXJ6kG(i) == 3) {
                        System.Nullable<DateTime>[] b = (System.Nullable<DateTime>[])A.Ae7x6j9vQ(i).Clone();
                        B.addColumn(b, A.Ae8kjJ5z(i));
                    } else {
                        B.Aex6qVx(A.Ae8kjJ5z(i));
                    }
                }
                Ae9k1x9g8b.Add(holder, B);
            }
            // Each column's Aejywx strings are stored in Ae4j2gQw as a list under "ᴁ" plus the
            // column name. The entry is removed first, so when two columns share a name the later
            // column's list is kept.
            if (useCache) {
                aeTable A = Ae9k1x9g8b["ᴁ Current Table"];
                for (int i = 0, loopTo1 = A.AeJ1bY3z.Count; i < loopTo1; i++) {
                    string[] b = A.Aejywx(i);
                    string k = "ᴁ" + A.Ae8kjJ5z(i);
                    List<string> bl = b.ToList<string>();
                    Ae4j2gQw.Remove(k);
                    Ae4j2gQw.Add(k, bl);
                }
            }
            return null;
        }

        /// <summary>
        /// Picks text columns of the current table and hands them, with the case, switch and affix
        /// options, to the table's Ae7qBqZ. The table it returns becomes current unless it reports
        /// an error in AeVGq3k.
        /// </summary>
        private async Task<string> AeJ7gY9w(string argument, CancellationTokenSource cts) {
            // Fetch table
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table")) Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            aeTable table = Ae9k1x9g8b["ᴁ Current Table"];
            if (table.Ae4kk8zX == 0) return null;

            // Begin with empty error string
            string err = null;

            // Switches
            SortedDictionary<int, string> columnNames = table.AeJ1bY3z;
            SortedDictionary<int, int> columnTypes = table.Ae7xk5qK;
            bool byIndex = Ae7qqVY(aeCore.g[643]);
            bool ignorecase = Ae7qqVY("ignorecase");
            bool firstSwitch = Ae7qqVY(aeCore.g[831]);
            bool secondSwitch = Ae7qqVY(aeCore.g[832]);
            bool useAffixes = Ae7qqVY(aeCore.g[833]);
            string prefix = AeX9wYZ(aeCore.g[834]);
            string suffix = AeX9wYZ(aeCore.g[835]);
            // With affixes on, options g[836] and g[837] override the prefix and suffix only when
            // they are present.
            if (useAffixes) {
                if (Ae6jXYz(aeCore.g[836])) prefix = AeX9wYZ(aeCore.g[836]);
                if (Ae6jXYz(aeCore.g[837])) suffix = AeX9wYZ(aeCore.g[837]);
            }

            // Columns
            List<int> targets = new List<int>();
            int columnCount = table.AeJ1bY3z.Count;
            if (byIndex) {
                foreach (string column in AeQ2bQW(aeCore.g[589])) {
                    int index = aeCore.AeXZ3x3v(column);
                    if (index >= 0 && index < columnCount) {
                        // Type-0 columns first receive a string array of Ae4kk8zX nulls. Only
                        // columns whose type reads 1 at the next check are targeted, and invalid
                        // indices are ignored without error.
                        if (columnTypes[index] == 0) table.AeX0kb0j(index, new string[table.Ae4kk8zX]);
                        if (columnTypes[index] == 1) targets.Add(index);
                    }
                }
            } else {
                foreach (string column in AeQ2bQW(aeCore.g[588])) {
                    for (int i = 0, loopTo = columnNames.Count; i < loopTo; i++) {
                        // Unlike the ranking handler, this name match is case-sensitive, and
                        // unknown names are skipped silently.
                        if (column == columnNames[i]) {
                            if (columnTypes[i] == 0) table.AeX0kb0j(i, new string[table.Ae4kk8zX]);
                            if (columnTypes[i] != 1) break;
                            targets.Add(i);
                            break;
                        }
                    }
                }
            }
            // With no targeted columns, the table is left unchanged and no error is returned.
            if (targets.Count == 0) return null;

            aeTable outTable = await table.Ae7qBqZ(targets, ignorecase, firstSwitch, secondSwitch, useAffixes, prefix, suffix, cts);
            // A non-empty AeVGq3k on the result is returned as the error, and the current table is
            // kept.
            if (string.IsNullOrEmpty(outTable.AeVGq3k)) Ae9k1x9g8b["ᴁ Current Table"] = outTable; else return outTable.AeVGq3k;
            return err;
        }

        /// <summary>
        /// Runs one action: a flow in a child AeK2wzv, a macro via AejB7jv, or an external program.
        /// The first non-empty option is used, in that order, and an optional condition list can
        /// skip the action entirely.
        /// </summary>
        private async Task<string> Ae0q4jy8g(string argument, CancellationTokenSource cts) {
            string err = null;
            string flow = AeX9wYZ(aeCore.g[838]);
            string macro = AeX9wYZ(aeCore.g[839]);
            string program = AeX9wYZ(aeCore.g[840]);
            if (string.IsNullOrEmpty(program)) program = AeX9wYZ(aeCore.g[841]);
            string arguments = AeX9wYZ(aeCore.g[842]);
            if (string.IsNullOrEmpty(arguments)) arguments = AeX9wYZ(aeCore.g[843]);

            // Conditions on the current table
            List<string> conditions = AeQ2bQW(aeCore.g[733]);
            // When conditions are given, the current table must already exist for the indexer to
            // succeed. An empty table, or a table for which AeX2yZZ is false, skips the action
            // without an error.
            if (conditions.Count > 0) {
                aeTable table = Ae9k1x9g8b["ᴁ Current Table"];
                if (table.Ae4kk8zX == 0) return null;
                if (!table.AeX2yZZ(conditions)) return null;
            }

            if (!string.IsNullOrEmpty(flow)) {
                try {
                    // The child shares Ae1v2qYk and AeJ4byK with this instance and runs the flow.
                    // Its error is added to the child's Ae6j3zg3q list, that list is passed to
                    // aeCore.AeQ6wkQ, and any exception from that step is discarded.
                    AeK2wzv child = new AeK2wzv(Ae1v2qYk, AeJ4byK);
                    err = await child.Aej5z5jw(flow, cts);
                    try {
                        if (!string.IsNullOrEmpty(err)) child.Ae6j3zg3q.Add(err);
                        aeCore.AeQ6wkQ(aeCore.g[844], child?.Ae6j3zg3q?.ToArray());
                    } catch { }
                    // An error that begins with aeCore.g[107] is cleared here and again after the
                    // try block, so it is not reported to the caller.
                    if (!string.IsNullOrEmpty(err) && err.StartsWith(aeCore.g[107])) err = null;
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = aeCore.g[48];
                    // aeCore.Ae2jy4wb turns the final error value into the table stored as
                    // current.
                    aeTable outTable = aeCore.Ae2jy4wb(err);
                    Ae9k1x9g8b["ᴁ Current Table"] = outTable;
                } catch (Exception ex) {
                    aeCore.AeqBxv(aeCore.g[557], ex);
                    err = "!Exception " + aeCore.g[557] + aeCore.AeK0yz4z + ex.Message;
                }
                if (err != null && err.StartsWith(aeCore.g[107])) err = null;
            } else if (!string.IsNullOrEmpty(macro)) {
                err = await AejB7jv(macro);
            } else if (!string.IsNullOrEmpty(program)) {
                try {
                    // UseShellExecute must be false for standard output to be redirected.
                    // ReadToEnd waits until the program closes its output stream.
                    await Task.Delay(50);
                    ProcessStartInfo startInfo = new ProcessStartInfo(program, arguments);
                    startInfo.RedirectStandardOutput = true;
                    startInfo.UseShellExecute = false;
                    Process process = new Process() { StartInfo = startInfo };
                    process.Start();
                    string output = process.StandardOutput.ReadToEnd();
                    aeTable outTable = new aeTable();
                    string[] lines = new string[1];
                    // The output is split on Environment.NewLine into one column named g[172]. On
                    // Windows, "a\r\nb\r\n" gives three rows: "a", "b" and an empty last row.
                    if (output.Contains(Environment.NewLine)) lines = output.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                    else lines[0] = output;
                    outTable.addColumn(lines, aeCore.g[172]);
                    Ae9k1x9g8b["ᴁ Current Table"] = outTable;
                    await Task.Delay(50);
                } catch (Exception ex) {
                    // Failures such as a program that cannot be started are logged through
                    // aeCore.AeqBxv and returned as a "!Exception" message.
                    aeCore.AeqBxv(aeCore.g[845], ex);
                    err = "!Exception " + aeCore.g[845] + aeCore.AeK0yz4z + ex.Message;
                }
            }
            return err;
        }

    }
}
