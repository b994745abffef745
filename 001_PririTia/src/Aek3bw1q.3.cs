/*
 * Runs a definition against a source text by parsing the source into function lines, executing
 * them as an instruction list, and then running the definition's working instructions against the
 * table the run produced. Instructions are dispatched by prefix (RUNEXCEL, DB, FUNCTION). DB
 * commands are then routed by their leading keyword to per-command handlers, and most of those
 * handlers need a table to have been received. The methods share state on the partial class: the
 * table dictionary Ae9kjWb, whose "ᴁ Current Table" entry is the working table, plus status
 * strings and the held definition AeJvw8b. Cancellation on the shared token source is checked
 * around each awaited step and usually ends with "Cancelled". A combine handler stacks another
 * table's rows beneath the current table, matching columns by name and type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {
    public partial class Aek3bw1q : INotifyPropertyChanged {

        /// <summary>
        /// The result carries its outcome in Ae6vyBJ: null or empty on success, "Cancelled", or an
        /// error text such as one starting "!". A cancel before any work returns a blank result
        /// with no Name. An empty source returns a result holding only the Name.
        /// </summary>
        internal async Task<Ae3v6zBK> AevYq(string source, Ae3v6zBK definition, string address, CancellationTokenSource cts) {
            Ae3v6zBK result = new Ae3v6zBK();

            if (cts.IsCancellationRequested) {
                return result;
            }
            result.Name = address;

            if (string.IsNullOrEmpty(source)) {
                return result;
            }
            var instructions = new List<string>();
            // An address such as "'Sheet 1'!$B$3" splits at the first '!' into sheet name "Sheet
            // 1", with the quotes removed, and top-left cell "B3", with the '$' signs removed and
            // the text upper-cased. Addresses without '!' generate no setup instructions.
            if (!string.IsNullOrEmpty(address) && address.Contains('!')) {
                var sheetName = address.Substring(0, address.IndexOf('!')).Replace("'", string.Empty);
                var topLeftCell = address.Substring(address.IndexOf('!') + 1).Replace("$", string.Empty).ToUpper();
                // Function must be first item
                instructions.Add("FUNCTION " + raldaDex.g[346] + address);
                instructions.Add("set worksheet=" + sheetName);
                instructions.Add("set topleftcell=" + topLeftCell);
                instructions.Add("AEACTIVATESHEET");
                instructions.Add("AERESIZETABLE");

                // The generated setup list becomes the definition's working instructions only when
                // that list is empty. An existing list is left as it is.
                if (definition.Ae4jvy4x.Count == 0) {
                    definition.Ae4jvy4x = instructions;
                }
            }

            // The name and flag are set before the awaited call. Ae5k1jG9v is later passed into
            // the Eval handler.
            AeJZk6y = result.Name;
            Ae5k1jG9v = true;

            await Aej7vwX.AeQG2bv(cts);

            if (cts.IsCancellationRequested) {
                result.Ae6vyBJ = "Cancelled";
                return result;
            }

            var functionLines = new List<string>();
            // A source that starts with "ᴁ" is parsed without the definition's function lines.
            if (source.StartsWith("ᴁ", StringComparison.Ordinal)) {
                functionLines = await AeXVQ(source, null, cts);
            }
            else {
                functionLines = await AeXVQ(source, definition.Function, cts);
            }

            if (cts.IsCancellationRequested) {
                result.Ae6vyBJ = "Cancelled";
                return result;
            }
            string message = null;

            // A parser result made of exactly one line that starts with "!" is treated as an error
            // message, not as code. The line becomes the message and the list is emptied. Because
            // the message is non-empty, the fallback branch below then builds the result.
            if (functionLines != null && functionLines.Count == 1 && functionLines[0]!=null && functionLines[0].StartsWith('!')) {
                message= functionLines[0];
                functionLines.Clear();
            }
            else {
            //Reset variables
                AeJwJ6z.Clear();
                AeJW5j4v();

                Aek5jvj = "Executing instructions";
                //Execute the instructions

                message = await Ae9qQZ9x( functionLines, false, cts);

                // A cancel during execution still awaits Ae6q1v6g1b before returning, unlike the
                // cancellation exits that come before execution.
                if (cts.IsCancellationRequested) {
                    await Ae6q1v6g1b(cts);
                    result.Ae6vyBJ = "Cancelled";
                    return result;
                }
            }
            // If execution left a message, or never created the current table, the result is built
            // from the definition's settings plus the message. Aevyj and the working instructions
            // are then skipped. The current table can be missing when Ae9qQZ9x returns early with
            // AeV3zk2j.Ae8jvWy.
            if (!string.IsNullOrEmpty(message) || !Ae9kjWb.ContainsKey("ᴁ Current Table")) {
                AeJW5j4v();
                result.Function = functionLines;
                result.AeV6w9bZ=definition.AeV6w9bZ;
                result.AevZ2y3j =definition.AevZ2y3j;
                result.Filter = definition.Filter;
                result.Sort = definition.Sort;
                result.Top = definition.Top;
                result.Ae5j8y8wg = definition.Ae5j8y8wg;
                result.Ae4jvy4x = definition.Ae4jvy4x;
                result.Ae6vyBJ = message;

                await Ae6q1v6g1b(cts);
                return result;
            }

            // Aevyj writes into the definition object itself and returns that same object on every
            // path. From here on, result is the caller's definition, with Name and Function
            // overwritten, and the blank result built above is dropped.
            result = await Aevyj(address, definition, functionLines, cts);

            if (cts.IsCancellationRequested) {
                result.Ae6vyBJ = "Cancelled";
                return result;
            }
            message = result.Ae6vyBJ;

            //execute working instructions
            if (string.IsNullOrEmpty(message) && Ae9kjWb.ContainsKey("ᴁ Current Table") && result.Ae4jvy4x != null && result.Ae4jvy4x.Count > 0) {
                try {
                    Aek5jvj = "Executing instructions";
                    message = await Ae9qQZ9x( result.Ae4jvy4x, false, cts);
                }
                catch (Exception ex) {
                    // The leading "!" gives exceptions the same error form that the other failure
                    // messages use.
                    message = "!Exception " + raldaDex.g[513] + raldaDex.MessageSeparator + ex?.Message;
                }
                result.Ae6vyBJ = message;
            }

            await Ae6q1v6g1b(cts);

            return result;
        }

        /// <summary>
        /// Holds the definition most recently passed to Aevyj, after its name and function lines
        /// were written into it.
        /// </summary>
        internal Ae3v6zBK AeJvw8b { get; set; }
        internal string AejVW5v { get; set; }

        /// <summary>
        /// AeJvw8b and definition are the same object here. Both return paths therefore give back
        /// the one mutated instance, whether or not a cancel occurred.
        /// </summary>
        internal async Task<Ae3v6zBK> Aevyj(string address, Ae3v6zBK definition, List<string> functionLines, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return definition;
            }

            AeJvw8b = definition;
            AeJvw8b.Name = address;
            AeJvw8b.Function = functionLines;

            if (raldaDex.AeV3zk2j.Ae8v2xGj==raldaDex.AeXZ3b8j) {
                await AeQQ5w9g(cts);
                // The post-settings activation happens only when the two raldaDex values are
                // equal. Cancellation during it returns the definition rather than AeJvw8b.
                string cmd = "AEACTIVATE AEPOSTSETTINGS=1";
                await AeQB4gb(
                    cmd, 
                    null, 
                    700, 
                    800, 
                    cts);
                if (cts.IsCancellationRequested) {
                    return definition;
                }
            }
            return AeJvw8b;
        }

        /// <summary>
        /// Rebuilds target as a copy of source's columns. For each column index from 0 upwards it
        /// reads the type code: 1 gives strings, 2 gives nullable doubles, 3 gives nullable dates,
        /// and any other code adds only a named column through AeXzKW. The value arrays are cloned,
        /// so replacing an element in target's array does not change source's array.
        /// </summary>
        internal void AejyK0g(aeTable source, aeTable target) {
            target.Clear();

            // Create new columns in target, based on those in source
            for (int columnCount = source.Aej0v9y5g.Count, column = 0; column < columnCount; column++) {
                if (source.Aex6qK1x(column) == 1) {
                    var strings = (string[])source.Ae6xqvZ(column).Clone();
                    target.addColumn(strings, source.AekQ3qy(column));
                }
                else if (source.Aex6qK1x(column) == 2) {
                    var numbers = (double?[])source.Ae6j0k0w0k(column).Clone();
                    target.addColumn(numbers, source.AekQ3qy(column));
                }
                else if (source.Aex6qK1x(column) == 3) {
                    var dates = (DateTime?[])source.Ae1xQkv(column).Clone();
                    target.addColumn(dates, source.AekQ3qy(column));
                }
                else {
                    target.AeXzKW(source.AekQ3qy(column));
                }
            }
        }

        /// <summary>
        /// A non-empty AeV3zk2j.Ae8jvWy is returned at once and nothing runs. A null or empty list
        /// yields "Cancelled". Otherwise the current table is created if it is missing and each
        /// instruction runs in order. A null or empty result counts as success and increments
        /// Ae3y1zK. Any message calls Ae5q3y2gW instead.
        /// </summary>
        internal async Task<string> Ae9qQZ9x(List<string> instructions, bool withTable, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return null;
            }

            string result = AeV3zk2j.Ae8jvWy;

            if (string.IsNullOrEmpty(result)) {
                if (instructions == null || instructions.Count == 0) {
                    result = "Cancelled";
                }
                else {
                    // Create the current table
                    if (!Ae9kjWb.ContainsKey("ᴁ Current Table")) {
                        Ae9kjWb.Add("ᴁ Current Table", new aeTable((object)this));
                    }

                    // The loop breaks only on cancellation or an unrecognised instruction. A DB
                    // instruction that succeeds keeps the message of an earlier one.
                    foreach (string instruction in instructions) {
                        // Ae5q3y2gW is called before the loop stops on cancellation.
                        if (cts.IsCancellationRequested) {
                            Ae5q3y2gW();
                            result = "Cancelled";
                            break;
                        }
                        if (!string.IsNullOrEmpty(instruction)) {
                            // The prefix match ignores case, and the text after the prefix goes to
                            // AeVYk5x synchronously. Its return value replaces result, including a
                            // null that follows an earlier error message.
                            if (instruction.StartsWith("RUNEXCEL ", StringComparison.OrdinalIgnoreCase)) {
                                result = AeVYk5x(instruction.Substring("RUNEXCEL ".Length));
                            }
                            else if (instruction.StartsWith("DB ", StringComparison.OrdinalIgnoreCase)) {
                                string command = instruction.Substring("DB ".Length);
                                string previous = result;
                                try {
                                    // The DB command runs on the thread pool. An exception there
                                    // is turned into an "!" message rather than being thrown to
                                    // the caller.
                                    result = await Task.Run(async () => {
                                    return await Ae8qYk3q(
                                        command, withTable, cts); });
                                }
                                catch (Exception ex) {
                                    result = "!" + ex?.Message;
                                }
                                if (string.IsNullOrEmpty(result)) {
                                    result = previous;
                                }
                                // This branch can produce "Cancelled" only when neither this
                                // command nor any earlier one left a message.
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
                                    result = "Cancelled";
                                }

                                Ae5q3y2gW();
                            }
                            else if (instruction.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase)) {
                                // A FUNCTION line does not change result. For example, the line
                                // built in AevYq reaches Ae8jBqQ as "FUNCTION ⤇ " followed by
                                // g[346] and the address.
                                Ae5q3y2gW();
                                string functionName = instruction.Substring("FUNCTION ".Length);
                                AeV3zk2j.Ae8jBqQ("FUNCTION ⤇ " + functionName);
                            }
                            else {
                                result = "Unrecognised instruction";
                                break;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(result)) {
                        Ae3y1zK++;
                    }
                    else {
                        Ae5q3y2gW();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The command is recorded in Ae5jzx3b before the routing decides whether it runs. The
        /// keyword is the command cut at the first '.', then at the first ',', then at the first
        /// space. For example, "set worksheet=Sheet 1.5" becomes "set worksheet=Sheet 1", then
        /// "set". Null or empty means success.
        /// </summary>
        private async Task<string> Ae8qYk3q(string command, bool withTable, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return null;
            }


            // Every DB command waits 50 ms before it is dispatched.
            await Task.Delay(50);

            string result = null;

            Ae5jzx3b.Add(command);

            string keyword = command;
            if (keyword.Contains('.')) {
                keyword = keyword.Substring(0, keyword.IndexOf('.'));
            }
            if (keyword.Contains(',')) {
                keyword = keyword.Substring(0, keyword.IndexOf(','));
            }

            if (keyword.Contains(' ')) {
                keyword = keyword.Substring(0, keyword.IndexOf(' '));
            }

            // A non-empty AeV3zk2j.Ae8jvWy takes priority over the command: it is returned and no
            // handler runs.
            if (!string.IsNullOrEmpty(AeV3zk2j.Ae8jvWy)) {
                result = AeV3zk2j.Ae8jvWy;
            }
            else if (withTable && !Aeqk5jJ.Contains(keyword)) {
                result = await Ae4q5zZ1q(withTable, command, cts);

                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
                    result = "Cancelled";
                }
            }
            else if (!withTable && !Ae4qkJx.Contains(keyword)) {
                result = await Ae4q5zZ1q(withTable, command, cts);

                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
                    result = "Cancelled";
                }
            }
            else {
                // The keywords from @HTMLEncode through eval are handled with or without a table.
                // The remaining keywords need withTable; without it they get the "Must have
                // received a table" message.
                if (keyword.Equals("@HTMLEncode", StringComparison.OrdinalIgnoreCase)) {
                    result = await Ae5qJxK(withTable, cts);

                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
                        result = "Cancelled";
                    }
                }
                else if (keyword.Equals("set", StringComparison.OrdinalIgnoreCase)) {
                    result = await AexXgw(command, true, cts);
                }
                else if (keyword.Equals("seta", StringComparison.OrdinalIgnoreCase)) {
                    result = await Ae8jw1yX(command, true, cts);
                }
                else if (keyword.Equals("sets", StringComparison.OrdinalIgnoreCase)) {
                    result = await Aex1qzW(command, true, cts);
                }
                else if (keyword.Equals("unset", StringComparison.OrdinalIgnoreCase)) {
                    result = await Aex9yxW(command, true, cts);
                }
                else if (keyword.Equals("go", StringComparison.OrdinalIgnoreCase)) {
                    result = await Ae4k3zWJ(command, true, cts);
                }
                else if (keyword.Equals("jump", StringComparison.OrdinalIgnoreCase)) {
                    result = await Ae2q5x4g2g(command, true, cts);
                }
                else if (keyword.Equals("eval", StringComparison.OrdinalIgnoreCase)) {
                    result = await Ae4q2zgG(withTable, cts);
                }
                else if (withTable) {
                    if (keyword.Equals("combine", StringComparison.OrdinalIgnoreCase)) {
                        result = await Aex2qZY(command, cts);
                    }
                    else if (keyword.Equals("sql", StringComparison.OrdinalIgnoreCase)) {
                        result = await AeJ1k0vy(command, cts);
                    }
                    else if (keyword.Equals("dsql", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae0j9wYv(command, cts);
                    }
                    else if (keyword.Equals("save", StringComparison.OrdinalIgnoreCase)) {
                        result = null;
                    }
                    else if (keyword.Equals("read", StringComparison.OrdinalIgnoreCase)) {
                        result = await Aejwyb(command, cts);
                    }
                    else if (keyword.Equals("inspect", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae2j3wYY(command, cts);
                    }
                    else if (keyword.Equals("@DATEADD", StringComparison.OrdinalIgnoreCase)) {
                        result = await AejjYK(command, cts);
                    }
                    else if (keyword.Equals("diff", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae4jW4y2w(command, cts);
                    }
                    else if (keyword.Equals("merge", StringComparison.OrdinalIgnoreCase)) {
                        result = await AexXG4b(command, cts);
                    }
                    else if (keyword.Equals("open", StringComparison.OrdinalIgnoreCase)) {
                        result = await Aexy9xb(command, cts);
                    }
                    else if (keyword.Equals("filter", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae7x5qz6g(command, cts);
                    }
                    else if (keyword.Equals("onfilter", StringComparison.OrdinalIgnoreCase)) {
                        result = await Aexx1gY(command, cts);
                    }
                    else if (keyword.Equals("applyfilters", StringComparison.OrdinalIgnoreCase)) {
                        result = await AeXyxY(command, cts);
                    }
                    else if (keyword.Equals("sort", StringComparison.OrdinalIgnoreCase)) {
                        result = await AeQ7x1g5w(command, cts);
                    }
                    else if (keyword.Equals("unsort", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae5q9gJv(command, cts);
                    }
                    else if (keyword.Equals("create", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae8qy6xk(command, cts);
                    }
                    else if (keyword.Equals("remove", StringComparison.OrdinalIgnoreCase)) {
                        result = await AeJW5y9g(command, cts);
                    }
                    else if (keyword.Equals("retype", StringComparison.OrdinalIgnoreCase)) {
                        result = await Aeq6jxX(command, cts);
                    }
                    else if (keyword.Equals(raldaDex.g[543], StringComparison.OrdinalIgnoreCase)) {
                        result = await AeqY7x8v(command, cts);
                    }
                    else if (keyword.Equals("format", StringComparison.OrdinalIgnoreCase)) {
                        result = await Aeqvk9z(command, cts);
                    }
                    else if (keyword.Equals("@HTML", StringComparison.OrdinalIgnoreCase)) {
                        result = await AexXgg(command, cts);
                    }
                    else if (keyword.Equals("parse", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae1jBBJ(command, cts);
                    }
                    else if (keyword.Equals("block", StringComparison.OrdinalIgnoreCase)) {
                        result = await AeJ5k7v8w(command, cts);
                    }
                    else if (keyword.Equals("go", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae4k3zWJ(command, true, cts);
                    }
                    else if (keyword.Equals("run", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae5xkzZ(command, cts);
                    }
                    else if (keyword.Equals("retrieve", StringComparison.OrdinalIgnoreCase)) {
                        result = await Aej3k1vg(command, cts);
                    }
                    else if (keyword.Equals("assert", StringComparison.OrdinalIgnoreCase)) {
                        result = await Ae4j4wwZ(command, cts);
                    }
                    else if (keyword.Equals("@MERGESHEETS", StringComparison.OrdinalIgnoreCase)) {
                        result = await AexQQz(command, cts);
                    }
                    else if (keyword.Equals("aggregate", StringComparison.OrdinalIgnoreCase)) {
                        result = await AeJjyv(command, cts);
                    }
                    else if (keyword.Equals("@CASE", StringComparison.OrdinalIgnoreCase)) {
                        result = await AeGbv(command, cts);
                    }
                    else {
                        result = raldaDex.g[554];
                    }

                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
                        result = "Cancelled";
                    }
                }
                else {
                    result = "Must have received a table before we can perform this command";
                }
            }

            // Only a successful command is logged, with the current table's row count (Aekjgx) and
            // its column count. This assumes the current table exists, which Ae9qQZ9x ensures
            // before dispatching.
            if (string.IsNullOrEmpty(result)) {
                aeTable currentTable =Ae9kjWb["ᴁ Current Table"];
                raldaDex.usageLog.Add(raldaDex.g[556] + currentTable.Aekjgx.ToString() + "/" + currentTable.Aej0v9y5g.Count.ToString());
            }

            return result;
        }

        /// <summary>
        /// The other table comes from the name AexyyQ returns for AECOMBINE.WITH, fetched through
        /// Aej7vwX.Ae0ggv. Failing that, it comes from the AECOMBINE.VERTICAL name looked up in
        /// Ae9kjWb. Either name is first resolved through AeV2vK when its flag is set. WITH takes
        /// precedence. When no table is found the method returns null, which counts as success and
        /// leaves the current table unchanged.
        /// </summary>
        private async Task<string> Aex2qZY(string instruction,CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return "Cancelled";
            }

            // Create the current table
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table")) {
                Ae9kjWb.Add("ᴁ Current Table", new aeTable((object)this));
            }
            var verticalName = AexyyQ("AECOMBINE.VERTICAL");
            if (AeQ1qQW("AEVERTICALISSYSTEMVARIABLE")) {
                verticalName = await AeV2vK(verticalName,cts);
            }
            var withName = AexyyQ("AECOMBINE.WITH");
            if (AeQ1qQW("AEWITHISSYSTEMVARIABLE")) {
                withName = await AeV2vK(withName,cts);
            }

            aeTable other = null;

            if (!string.IsNullOrEmpty(withName)) {
                other = await Aej7vwX.Ae0ggv(withName,cts);
            }
            else if (!string.IsNullOrEmpty(verticalName)) {
                Ae9kjWb.TryGetValue(verticalName, out other);
            }
            if (cts.IsCancellationRequested) {
                return "Cancelled";
            }
            if (other == null) {
                return null;
            }

            aeTable current = Ae9kjWb["ᴁ Current Table"];
            aeTable combined = new aeTable((object)this);

            // With 3 current rows and 2 other rows, totalRows is 5. Current values fill rows 0 to
            // 2 and the matching other column fills rows 3 and 4. Unmatched slots stay null.
            int totalRows = current.Aekjgx + other.Aekjgx;

            // Merge the columns

            int currentColumns = current.Aej0v9y5g.Count;
            int otherColumns = other.Aej0v9y5g.Count;

            int currentRows = current.Aekjgx;
            int otherRows = other.Aekjgx;
            // First add all the columns from current
            for (int column = 0; column < currentColumns; column++) {
                if (cts.IsCancellationRequested) {
                    return null;
                }

                int columnType = current.Aex6qK1x(column);
                string columnName = current.AekQ3qy(column);
                if (columnType == 1) {
                    string[] currentValues = current.Ae6xqvZ(column);
                    var values = new string[totalRows];
                    for (int row = 0; row < currentRows; row++) {
                        values[row] = currentValues[row];
                    }
                    // A match needs an exactly equal name (an ordinal, case-sensitive ==
                    // comparison) and the same type code. A same-named column of another type is
                    // not copied here, and the second loop adds it as a separate column with the
                    // same name. If several columns of other match, the last one's values win.
                    foreach (int otherColumn in other.Aej0v9y5g.Keys) {
                        if (columnName == other.AekQ3qy(otherColumn) && other.Aex6qK1x(otherColumn) == 1) {
                            var otherValues = other.Ae6xqvZ(otherColumn);
                            for (int row = 0; row < otherRows; row++) {
                                values[row + currentRows] = otherValues[row];
                            }
                        }
                    }
                    combined.addColumn(values, columnName);
                }
                else if (columnType == 2) {
                    double?[] currentValues = current.Ae6j0k0w0k(column);
                    var values = new double?[totalRows];
                    for (int row = 0; row < currentRows; row++) {
                        values[row] = currentValues[row];
                    }
                    foreach (int otherColumn in other.Aej0v9y5g.Keys) {
                        if (columnName == other.AekQ3qy(otherColumn) && other.Aex6qK1x(otherColumn) == 2) {
                            double?[] otherValues = other.Ae6j0k0w0k(otherColumn);
                            for (int row = 0; row < otherRows; row++) {
                                values[row + currentRows] = otherValues[row];
                            }
                        }
                    }
                    combined.addColumn(values, columnName);
                }
                else if (columnType == 3) {
                    DateTime?[] currentValues = current.Ae1xQkv(column);
                    var values = new DateTime?[totalRows];
                    for (int row = 0; row < currentRows; row++) {
                        values[row] = currentValues[row];
                    }
                    foreach (int otherColumn in other.Aej0v9y5g.Keys) {
                        if (columnName == other.AekQ3qy(otherColumn) && other.Aex6qK1x(otherColumn) == 3) {
                            DateTime?[] otherValues = other.Ae1xQkv(otherColumn);
                            for (int row = 0; row < otherRows; row++) {
                                values[row + currentRows] = otherValues[row];
                            }
                        }
                    }
                    combined.addColumn(values, columnName);
                }
                else if (columnType == 0) {
                    // Column has no data in current, but might have it in other
                    int columnsBefore = combined.Aej0v9y5g.Count;
                    foreach (int otherColumn in other.Aej0v9y5g.Keys) {
                        if (columnName == other.AekQ3qy(otherColumn)) {
                            if (other.Aex6qK1x(otherColumn) == 1) {
                                var values = new string[totalRows];
                                string[] otherValues = other.Ae6xqvZ(otherColumn);
                                for (int row = 0; row < otherRows; row++) {
                                    values[row + currentRows] = otherValues[row];
                                }
                                combined.addColumn(values, columnName);
                            }
                            else if (other.Aex6qK1x(otherColumn) == 2) {
                                var values = new double?[totalRows];
                                double?[] otherValues = other.Ae6j0k0w0k(otherColumn);
                                for (int row = 0; row < otherRows; row++) {
                                    values[row + currentRows] = otherValues[row];
                                }
                                combined.addColumn(values, columnName);
                            }
                            else if (other.Aex6qK1x(otherColumn) == 3) {
                                var values = new DateTime?[totalRows];
                                DateTime?[] otherValues = other.Ae1xQkv(otherColumn);
                                for (int row = 0; row < otherRows; row++) {
                                    values[row + currentRows] = otherValues[row];
                                }
                                combined.addColumn(values, columnName);
                            }
                        }
                    }
                    if (combined.Aej0v9y5g.Count == columnsBefore) {
                        combined.AeXzKW(columnName);
                    }
                }
            }

            // Now add columns in other, but which are not in current
            for (int column = 0; column < otherColumns; column++) {
                if (cts.IsCancellationRequested) {
                    return "Cancelled";
                }

                int columnType = other.Aex6qK1x(column);
                string columnName = other.AekQ3qy(column);
                if (columnType == 1) {
                    bool found = false;
                    foreach (int currentColumn in current.Aej0v9y5g.Keys) {
                        if (current.AekQ3qy(currentColumn) == columnName) {
                            if (current.Aex6qK1x(currentColumn) == 1 || current.Aex6qK1x(currentColumn) == 0) {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found) {
                        var values = new string[totalRows];
                        string[] otherValues = other.Ae6xqvZ(column);
                        for (int row = 0; row < otherRows; row++) {
                            values[row + currentRows] = otherValues[row];
                        }
                        combined.addColumn(values, columnName);
                    }
                }
                else if (columnType == 2) {
                    bool found = false;
                    foreach (int currentColumn in current.Aej0v9y5g.Keys) {
                        if (current.AekQ3qy(currentColumn) == columnName) {
                            if (current.Aex6qK1x(currentColumn) == 2 || current.Aex6qK1x(currentColumn) == 0) {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found) {
                        var values = new double?[totalRows];
                        double?[] otherValues = other.Ae6j0k0w0k(column);
                        for (int row = 0; row < otherRows; row++) {
                            values[row + currentRows] = otherValues[row];
                        }
                        combined.addColumn(values, columnName);
                    }
                }
                else if (columnType == 3) {
                    bool found = false;
                    foreach (int currentColumn in current.Aej0v9y5g.Keys) {
                        if (current.AekQ3qy(currentColumn) == columnName) {
                            if (current.Aex6qK1x(currentColumn) == 3 || current.Aex6qK1x(currentColumn) == 0) {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found) {
                        var values = new DateTime?[totalRows];
                        DateTime?[] otherValues = other.Ae1xQkv(column);
                        for (int row = 0; row < otherRows; row++) {
                            values[row + currentRows] = otherValues[row];
                        }
                        combined.addColumn(values, columnName);
                    }
                }
                else if (columnType == 0) {
                    // other column has no data, add an empty column unless current already has one by this name
                    bool found = false;
                    foreach (int currentColumn in current.Aej0v9y5g.Keys) {
                        if (current.AekQ3qy(currentColumn) == columnName) {
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        combined.AeXzKW(columnName);
                    }
                }
            }

            // The combined table replaces the dictionary entry, and the previous current table
            // object is left unmodified. Column order is current's columns first, then the columns
            // that exist only in other.
            Ae9kjWb["ᴁ Current Table"] = combined;

            return null;
        }

        /// <summary>
        /// The expression is the value AexyyQ returns for key g[564] and must be non-empty. The
        /// return type defaults to "double" when unset. The aggregate and sequential flags come
        /// from AeQ1qQW. The current table is created if it is missing, then passed with the
        /// Ae5k1jG9v flag to Aej7vwX.Ae2q9x2bb, whose string result is returned unchanged.
        /// </summary>
        private async Task<string> Ae4q2zgG(bool withTable,CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return "Cancelled";
            }

            // Create the current table
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table")) {
                Ae9kjWb.Add("ᴁ Current Table", new aeTable((object)this));
            }

            aeTable currentTable = Ae9kjWb["ᴁ Current Table"];

            var expression = AexyyQ(raldaDex.g[564]);
            if (string.IsNullOrEmpty(expression)) {
                return "!Expression must be specified for Eval instruction";
            }
            var returnType = AexyyQ("AEEVAL.RETURNTYPE");
            if (string.IsNullOrEmpty(returnType)) {
                returnType = "double";
            }
            bool aggregate = AeQ1qQW("AEEVAL.AGGREGATE");
            bool sequential = AeQ1qQW("AEEVAL.SEQUENTIAL");
          return await Aej7vwX.Ae2q9x2bb(
              Ae5k1jG9v, 
              expression, 
              returnType, 
              aggregate, 
              sequential, currentTable,
              cts);
        }
    }
}
