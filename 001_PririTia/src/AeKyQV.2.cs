/*
 * Part of AeKyQV that runs a list of script lines against the tables kept in Aekxz5w, where the "ᴁ
 * Current Table" entry is the table that commands act on. Ae1qQqx walks the lines in order and
 * hands each command line to AeQ7yb5b on a thread-pool task. AeQ7yb5b picks a handler from the
 * line's leading keyword and the column-mode flag, and when a command returns an empty result it
 * reports the current table's size. AeXqk3w stacks another table's rows under the current table,
 * and Ae6qqz7w passes the current table, a file name and options to Ae2jBjj.Aeq1x2w0b. Throughout,
 * an empty or null string means success, any other string is a message, and an empty result seen
 * after cancellation becomes aeCore.g[48].
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Management;
using System.Collections.Generic;
using System.Data.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Channels;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Linq;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using System.Text.Json;
using System.IO.Compression;
using System.Text.Encodings.Web;
using System.Net.Mail;
using MimeKit;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the last result produced by the lines, or null when cancellation was already
        /// requested on entry.
        /// </summary>
        internal async Task<string> Ae1qQqx(List<string> lines, bool columnMode, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            // A non-empty Aevz9y3g.Aej9b5j0b is returned as it is and no line runs; AeQ7yb5b
            // checks the same value first, so every command would return it too.
            var result = Aevz9y3g.Aej9b5j0b;
            if (String.IsNullOrEmpty(result))
            {
                // A null or empty list gets aeCore.g[48], the same value that cancellation
                // produces.
                if ((lines == null) || (lines.Count == 0))
                    result = aeCore.g[48];
                else
                {
                    // The entry is created before any command runs because AeQ7yb5b reads it with
                    // the dictionary indexer, which throws KeyNotFoundException when the key is
                    // missing.
                    if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
                        Aekxz5w.Add("ᴁ Current Table", new aeTable(this));

                    // Only cancellation and an unrecognised line stop the loop. A message from one
                    // command is replaced by the next command's result, and a FUNCTION line keeps
                    // the previous result; the first exception is kept aside and restored after
                    // the loop if the last result is empty.
                    string commandFailure = null;
                    foreach (var line in lines)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            // AeQ9w1qW runs before leaving the loop here, as it does after each
                            // command line and before each FUNCTION line.
                            AeQ9w1qW();

                            result = aeCore.g[48];
                            break;
                        }

                        // Empty lines are skipped and leave result unchanged; the else branches
                        // belong to the inner if, so an empty line never reaches the
                        // unrecognised-line branch.
                        if (!String.IsNullOrEmpty(line))
                            if (line.StartsWith(aeCore.g[173], StringComparison.OrdinalIgnoreCase))
                                result = Aevyg8g(line.Substring(aeCore.g[173].Length));
                            else if (line.StartsWith(aeCore.g[151], StringComparison.OrdinalIgnoreCase))
                            {
                                var command = line.Substring(aeCore.g[151].Length);
                                // Task.Run moves the command onto the thread pool, but it is
                                // awaited here, so the lines still run one after another. Only
                                // this call is inside the try, so a throwing handler yields "!"
                                // plus the exception message, and ??= keeps only the first such
                                // message.
                                try { result = await Task.Run(async () => await AeQ7yb5b(command, columnMode, cts)); }
                                catch (Exception ex) { result = "!" + ex.Message; commandFailure ??= result; }

                                // A non-empty result survives a cancellation that arrived during
                                // the command; only an empty one is replaced.
                                if (cts.IsCancellationRequested)
                                    if (String.IsNullOrEmpty(result)) result = aeCore.g[48];

                                AeQ9w1qW();
                            }
                            else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                            {
                                AeQ9w1qW();

                                // Example: "function Sum" matches because the comparison ignores
                                // case, and Substring(9) gives "Sum", which is sent after the
                                // aeCore.g[520] prefix.
                                var functionName = line.Substring("FUNCTION ".Length);
                                Aevz9y3g.AeJbV8q(aeCore.g[520] + functionName);
                            }
                            else
                            {
                                // Any other non-empty line stops the run with aeCore.g[521]; the
                                // lines after it are not run.
                                result = aeCore.g[521];
                                break;
                            }
                    }
                    if (String.IsNullOrEmpty(result) && commandFailure != null)
                        result = commandFailure;
                    // A run that ends with an empty result increments Ae6y1z8y; a run that ends
                    // with any message calls AeQ9w1qW once more.
                    if (String.IsNullOrEmpty(result))
                        Ae6y1z8y++;
                    else AeQ9w1qW();
                }
            }

            return result;
        }

        /// <summary>
        /// Runs one command and returns null or an empty string on success, or a message; returns
        /// null without doing anything when cancellation was requested on entry.
        /// </summary>
        async Task<string> AeQ7yb5b(string command, bool columnMode, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            // Each command waits a fixed 50 ms before anything else happens.
            await Task.Delay(50);

            string result = null;

            // Every command that passes the cancellation check is added to Aejzb6z, including ones
            // later rejected as unknown.
            Aejzb6z.Add(command);

            // The keyword is cut at the first '.', then at the first ',', then at the first space.
            // Example: "AB.C x" gives "AB"; "A B,C" has no dot, is cut to "A B" at the comma and
            // then to "A" at the space.
            var keyword = command;
            if (keyword.Contains('.')) keyword = keyword.Substring(0, keyword.IndexOf('.'));
            if (keyword.Contains(',')) keyword = keyword.Substring(0, keyword.IndexOf(','));
            if (keyword.Contains(' ')) keyword = keyword.Substring(0, keyword.IndexOf(' '));

            if (!String.IsNullOrEmpty(Aevz9y3g.Aej9b5j0b))
                result = Aevz9y3g.Aej9b5j0b;

            else if (columnMode && !AeQKk0k.Contains(keyword))
            {
                // A keyword missing from the set for the active mode (AeQKk0k in column mode,
                // Ae2qK8kV otherwise) goes with the whole command to Ae1qz6zx. Only keywords in
                // that set reach the named branches below, so a keyword from aeCore.g[522] to
                // g[529] must also be in the active set for its handler to run.
                result = await Ae1qz6zx(columnMode, command, cts);
                if (cts.IsCancellationRequested)
                    if (String.IsNullOrEmpty(result)) result = aeCore.g[48];
            }
            else if (!columnMode && !Ae2qK8kV.Contains(keyword))
            {
                result = await Ae1qz6zx(columnMode, command, cts);
                if (cts.IsCancellationRequested)
                    if (String.IsNullOrEmpty(result)) result = aeCore.g[48];
            }

            else if (keyword.Equals(aeCore.g[522], StringComparison.OrdinalIgnoreCase))
            {
                // The keywords from aeCore.g[522] to g[529] are handled in both modes; the six
                // from g[523] to g[528] get the whole command and a constant true.
                result = await AeQJKY(columnMode, cts);
                if (cts.IsCancellationRequested)
                    if (String.IsNullOrEmpty(result)) result = aeCore.g[48];
            }
            else if (keyword.Equals(aeCore.g[523], StringComparison.OrdinalIgnoreCase))
                result = await AeXKXX(command, true, cts);
            else if (keyword.Equals(aeCore.g[524], StringComparison.OrdinalIgnoreCase))
                result = await AeJGQ6k(command, true, cts);
            else if (keyword.Equals(aeCore.g[525], StringComparison.OrdinalIgnoreCase))
                result = await Ae9xQk6g(command, true, cts);
            else if (keyword.Equals(aeCore.g[526], StringComparison.OrdinalIgnoreCase))
                result = await AeXY3b3j(command, true, cts);
            else if (keyword.Equals(aeCore.g[527], StringComparison.OrdinalIgnoreCase))
                result = await AekQ8z7k(command, true, cts);
            else if (keyword.Equals(aeCore.g[528], StringComparison.OrdinalIgnoreCase))
                result = await AeqKqg(command, true, cts);
            else if (keyword.Equals(aeCore.g[529], StringComparison.OrdinalIgnoreCase))
                result = await Ae6qqz7w(columnMode, cts);

            else if (columnMode)
            {
                // These keywords act only in column mode. The g[534] keyword succeeds with a null
                // result and does nothing, and a keyword that matches none of them gets
                // aeCore.g[560]. Outside column mode, a keyword that is in Ae2qK8kV but matches
                // none of g[522] to g[529] gets aeCore.g[561].
                if (keyword.Equals(aeCore.g[530], StringComparison.OrdinalIgnoreCase))
                    result = await AejkG7k(command, cts);
                else if (keyword.Equals(aeCore.g[531], StringComparison.OrdinalIgnoreCase))
                    result = await AeXqk3w(command, cts);
                else if (keyword.Equals(aeCore.g[532], StringComparison.OrdinalIgnoreCase))
                    result = await Ae3jKg9v(command, cts);
                else if (keyword.Equals(aeCore.g[533], StringComparison.OrdinalIgnoreCase))
                    result = await Ae1j0gqb(command, cts);
                else if (keyword.Equals(aeCore.g[534], StringComparison.OrdinalIgnoreCase))
                    result = null;
                else if (keyword.Equals(aeCore.g[535], StringComparison.OrdinalIgnoreCase))
                    result = await AejGq3y(command, cts);
                else if (keyword.Equals(aeCore.g[536], StringComparison.OrdinalIgnoreCase))
                    result = await AeJgqw(command, cts);
                else if (keyword.Equals(aeCore.g[537], StringComparison.OrdinalIgnoreCase))
                    result = await AeJX3z1b(command, cts);
                else if (keyword.Equals(aeCore.g[538], StringComparison.OrdinalIgnoreCase))
                    result = await Ae4jgqg(command, cts);
                else if (keyword.Equals(aeCore.g[539], StringComparison.OrdinalIgnoreCase))
                    result = await AeXkx6q(command, cts);
                else if (keyword.Equals(aeCore.g[540], StringComparison.OrdinalIgnoreCase))
                    result = await AexybZ(command, cts);
                else if (keyword.Equals(aeCore.g[541], StringComparison.OrdinalIgnoreCase))
                    result = await Aex1q0vZ(command, cts);
                else if (keyword.Equals(aeCore.g[542], StringComparison.OrdinalIgnoreCase))
                    result = await Ae9x5kx6j(command, cts);
                else if (keyword.Equals(aeCore.g[543], StringComparison.OrdinalIgnoreCase))
                    result = await Ae4xy2bQ(command, cts);
                else if (keyword.Equals(aeCore.g[544], StringComparison.OrdinalIgnoreCase))
                    result = await AeqkQW(command, cts);
                else if (keyword.Equals(aeCore.g[545], StringComparison.OrdinalIgnoreCase))
                    result = await Aeq0g2kw(command, cts);
                else if (keyword.Equals(aeCore.g[546], StringComparison.OrdinalIgnoreCase))
                    result = await AeQYVg(command, cts);
                else if (keyword.Equals(aeCore.g[547], StringComparison.OrdinalIgnoreCase))
                    result = await AejgJZ(command, cts);
                else if (keyword.Equals(aeCore.g[548], StringComparison.OrdinalIgnoreCase))
                    result = await AeQjKB(command, cts);
                else if (keyword.Equals(aeCore.g[549], StringComparison.OrdinalIgnoreCase))
                    result = await AeQY7bZ(command, cts);
                else if (keyword.Equals(aeCore.g[550], StringComparison.OrdinalIgnoreCase))
                    result = await Ae0qvB3q(command, cts);

                else if (keyword.Equals(aeCore.g[551], StringComparison.OrdinalIgnoreCase))
                    result = await Ae1x5k4xk(command, cts);

                else if (keyword.Equals(aeCore.g[552], StringComparison.OrdinalIgnoreCase))
                    result = await AejyZX(command, cts);
                else if (keyword.Equals(aeCore.g[553], StringComparison.OrdinalIgnoreCase))
                    result = await AeJkgB(command, cts);
                else if (keyword.Equals(aeCore.g[554], StringComparison.OrdinalIgnoreCase))
                    result = await AexkxV(command, cts);
                else if (keyword.Equals(aeCore.g[555], StringComparison.OrdinalIgnoreCase))
                    result = await AejK3gy(command, cts);
                else if (keyword.Equals(aeCore.g[556], StringComparison.OrdinalIgnoreCase))
                    result = await Ae6jg7jq(command, cts);
                else if (keyword.Equals(aeCore.g[557], StringComparison.OrdinalIgnoreCase))
                    result = await AeX1q7v1q(command, cts);
                else if (keyword.Equals(aeCore.g[558], StringComparison.OrdinalIgnoreCase))
                    result = await Ae4j0xzY(command, cts);
                else if (keyword.Equals(aeCore.g[559], StringComparison.OrdinalIgnoreCase))
                    result = await AeGbb(command, cts);

                else result = aeCore.g[560];
                // The branches for aeCore.g[523] to g[529] and the g[561] branch have no such
                // check, so an empty result from them stays empty after a cancellation.
                if (cts.IsCancellationRequested)
                    if (String.IsNullOrEmpty(result)) result = aeCore.g[48];
            }
            else result = aeCore.g[561];

            // Success is reported as aeCore.g[562] followed by rows "/" columns; for example, 120
            // rows and 4 columns give "120/4". The indexer relies on the entry that Ae1qQqx
            // creates before its loop.
            if (String.IsNullOrEmpty(result))
            {
                var table = Aekxz5w["ᴁ Current Table"];
                aeCore.Aevz9y3g.AeJbV8q(aeCore.g[562] + table.Aek3xqV.ToString() + "/" + table.AeJBQ6w.Count.ToString());
            }

            return result;
        }

        /// <summary>
        /// Builds a new table with the current table's rows followed by those of another table,
        /// matches columns by name and type, and replaces the current table with the result.
        /// </summary>
        async Task<string> AeXqk3w(string command, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return aeCore.g[48];

            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));

            // The two names are each read with Ae7xY5gk and then passed through Ae5vvV. A
            // non-empty file name wins, and the table name is then ignored.
            var tableName = Ae7xY5gk(aeCore.g[614]);
            tableName = await Ae5vvV(tableName, cts);

            var fileName = Ae7xY5gk(aeCore.g[615]);
            fileName = await Ae5vvV(fileName, cts);

            aeTable other = null;
            if (!String.IsNullOrEmpty(fileName))
                other = await Ae2jBjj.Aeg8gy(fileName, cts);
            else if (!String.IsNullOrEmpty(tableName))
                Aekxz5w.TryGetValue(tableName, out other);
            if (cts.IsCancellationRequested) return aeCore.g[48];
            // When no table is found, TryGetValue leaves other null, so the method returns null;
            // AeQ7yb5b counts that as success and the current table stays unchanged.
            if (other is null) return null;

            var current = Aekxz5w["ᴁ Current Table"];
            var merged = new aeTable(this);
            // Example: a current table with 3 rows and another with 2 give totalRows 5. Current
            // values go to indices 0 to 2 and the other table's values go to indices 3 and 4.
            var totalRows = current.Aek3xqV + other.Aek3xqV; var columnCount = current.AeJBQ6w.Count; var otherColumnCount = other.AeJBQ6w.Count;
            var currentRows = current.Aek3xqV; var otherRows = other.Aek3xqV;

            // The current table's columns are visited by index from 0 to Count-1, so they come
            // first in the merged table, in their own order, before any column added by the second
            // loop.
            for (int k = 0; k < columnCount; k++)
                if (cts.IsCancellationRequested) return null;
                else
                {
                    var type = current.AeXQ1wk(k); var name = current.AekqkZ(k);
                    // Types 1, 2 and 3 use string, nullable double and nullable DateTime arrays.
                    // If several columns of the other table share this name and type, each one
                    // copies into the same tail and the last one wins.
                    if (type == 1)
                    {
                        var source = current.Ae5xQ2g9q(k);
                        var values = new string[totalRows];
                        for (int l = 0; l < currentRows; l++) values[l] = source[l];
                        foreach (var l in other.AeJBQ6w.Keys)
                            if (name == other.AekqkZ(l) && other.AeXQ1wk(l) == 1)
                            {
                                var otherValues = other.Ae5xQ2g9q(l);
                                for (int m = 0; m < otherRows; m++) values[m + currentRows] = otherValues[m];
                            }
                        // If no column of the other table matches, the tail from currentRows
                        // onward stays null.
                        merged.addColumn(values, name);
                    }
                    else if (type == 2)
                    {
                        var source = current.AeJ0v8jQ(k);
                        var values = new Nullable<double>[totalRows];
                        for (int l = 0; l < currentRows; l++) values[l] = source[l];
                        foreach (var l in other.AeJBQ6w.Keys)
                            if (name == other.AekqkZ(l) && other.AeXQ1wk(l) == 2)
                            {
                                var otherValues = other.AeJ0v8jQ(l);
                                for (int m = 0; m < otherRows; m++) values[m + currentRows] = otherValues[m];
                            }
                        merged.addColumn(values, name);
                    }
                    else if (type == 3)
                    {
                        var source = current.AexQw1b(k);
                        var values = new Nullable<DateTime>[totalRows];
                        for (int l = 0; l < currentRows; l++) values[l] = source[l];
                        foreach (var l in other.AeJBQ6w.Keys)
                            if (name == other.AekqkZ(l) && other.AeXQ1wk(l) == 3)
                            {
                                var otherValues = other.AexQw1b(l);
                                for (int m = 0; m < otherRows; m++) values[m + currentRows] = otherValues[m];
                            }
                        merged.addColumn(values, name);
                    }
                    else if (type == 0)
                    {
                        // The column count is recorded so that the check after the inner loop can
                        // tell whether any typed match added a column. Several matches add several
                        // columns with the same name.
                        var columnsBefore = merged.AeJBQ6w.Count;
                        foreach (var l in other.AeJBQ6w.Keys)
                            if (name == other.AekqkZ(l))
                                if (other.AeXQ1wk(l) == 1)
                                {
                                    // A type 0 column of the current table takes its type from a
                                    // same-named typed column of the other table, and its own rows
                                    // stay null. With no such match, it is added without values.
                                    var values = new string[totalRows];
                                    var otherValues = other.Ae5xQ2g9q(l);
                                    for (int m = 0; m < otherRows; m++) values[m + currentRows] = otherValues[m];
                                    merged.addColumn(values, name);
                                }
                                else if (other.AeXQ1wk(l) == 2)
                                {
                                    var values = new Nullable<double>[totalRows];
                                    var otherValues = other.AeJ0v8jQ(l);
                                    for (int m = 0; m < otherRows; m++) values[m + currentRows] = otherValues[m];
                                    merged.addColumn(values, name);
                                }
                                else if (other.AeXQ1wk(l) == 3)
                                {
                                    var values = new Nullable<DateTime>[totalRows];
                                    var otherValues = other.AexQw1b(l);
                                    for (int m = 0; m < otherRows; m++) values[m + currentRows] = otherValues[m];
                                    merged.addColumn(values, name);
                                }
                        if (merged.AeJBQ6w.Count == columnsBefore) merged.Ae2xZ3wW(name);
                    }
                }
            // This loop adds the other table's columns that the first loop did not absorb. If both
            // tables have a column of the same name with different types, for example a type 2
            // "Price" in the current table and a type 1 "Price" in the other, the other's column
            // is added as a second "Price" column with null values for the current rows.
            for (int k = 0; k < otherColumnCount; k++)
            {
                if (cts.IsCancellationRequested) return aeCore.g[48];

                var type = other.AeXQ1wk(k); var name = other.AekqkZ(k);

                if (type == 1)
                {
                    var found = false;
                    // A type 0 column in the current table also counts as a match, because the
                    // first loop already built a column from it.
                    foreach (var l in current.AeJBQ6w.Keys)
                        if (current.AekqkZ(l) == name)
                            if ((current.AeXQ1wk(l) == 1) || (current.AeXQ1wk(l) == 0))
                                { found = true; break; }

                    if (!found)
                    {
                        var values = new string[totalRows];
                        var otherValues = other.Ae5xQ2g9q(k);
                        for (int l = 0; l < otherRows; l++) values[l + currentRows] = otherValues[l];
                        merged.addColumn(values, name);
                    }
                }
                else if (type == 2)
                {
                    var found = false;
                    foreach (var l in current.AeJBQ6w.Keys)
                        if (current.AekqkZ(l) == name)
                            if ((current.AeXQ1wk(l) == 2) || (current.AeXQ1wk(l) == 0))
                            { found = true; break; }

                    if (!found)
                    {
                        var values = new Nullable<double>[totalRows];
                        var otherValues = other.AeJ0v8jQ(k);
                        for (int l = 0; l < otherRows; l++) values[l + currentRows] = otherValues[l];
                        merged.addColumn(values, name);
                    }
                }
                else if (type == 3)
                {
                    var found = false;
                    foreach (var l in current.AeJBQ6w.Keys)
                        if (current.AekqkZ(l) == name)
                            if ((current.AeXQ1wk(l) == 3) || (current.AeXQ1wk(l) == 0))
                            { found = true; break; }

                    if (!found)
                    {
                        var values = new Nullable<DateTime>[totalRows];
                        var otherValues = other.AexQw1b(k);
                        for (int l = 0; l < otherRows; l++) values[l + currentRows] = otherValues[l];
                        merged.addColumn(values, name);
                    }
                }
                else if (type == 0)
                {
                    // A type 0 column of the other table is dropped when the current table has any
                    // column of that name, whatever its type; otherwise it is added without
                    // values.
                    var found = false;
                    foreach (var l in current.AeJBQ6w.Keys)
                        if (current.AekqkZ(l) == name)
                        { found = true; break; }

                    if (!found)
                        merged.Ae2xZ3wW(name);
                }
            }

            // The entry is replaced only after both loops finish, so an earlier cancellation
            // leaves the current table as it was. In that case the first loop returns null and the
            // second returns aeCore.g[48].
            Aekxz5w["ᴁ Current Table"] = merged;

            // A null result makes AeQ7yb5b report the merged table's new row and column counts.
            return null;
        }

        /// <summary>
        /// Passes the current table with a file name, a second name and two options to
        /// Ae2jBjj.Aeq1x2w0b, and returns its result.
        /// </summary>
        async Task<string> Ae6qqz7w(bool columnMode, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return aeCore.g[48];

            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
                Aekxz5w.Add("ᴁ Current Table", new aeTable(this));

            var currentTable = Aekxz5w["ᴁ Current Table"];

            // The file name is resolved as in AeXqk3w; if it is empty, aeCore.g[616] is returned
            // and Aeq1x2w0b is never called.
            var fileName = Ae7xY5gk(aeCore.g[615]);
            fileName = await Ae5vvV(fileName, cts);
            if (String.IsNullOrEmpty(fileName)) return aeCore.g[616];

            // Unlike the file name, this name is not passed through Ae5vvV; when it is empty,
            // aeCore.g[339] is used.
            var sheetName = Ae7xY5gk(aeCore.g[340]);
            if (String.IsNullOrEmpty(sheetName)) sheetName = aeCore.g[339];

            // Both values come from AeQ8q1jB for the keys aeCore.g[617] and g[618] and are passed
            // on in that order.
            var firstOption = AeQ8q1jB(aeCore.g[617]);
            var secondOption = AeQ8q1jB(aeCore.g[618]);

            // The table passed on is the entry made sure of at the top of this method, and
            // Aek3xQ9w is passed as the first argument.
            return await Ae2jBjj.Aeq1x2w0b(Aek3xQ9w, fileName, sheetName, firstOption, secondOption, currentTable, cts);
        }

    }
}
