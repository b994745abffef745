/*
 * Runs a worksheet function and the command lines it expands to against one shared table, stored
 * under the key "ᴁ Current Table" in Ae9k1x9g8b. AeVGK turns the function text into lines through
 * AexBB and runs them with Ae6qq6kK. It then hands the result to AeVG9v and runs the setup lines
 * built from the cell address. Ae6qq6kK walks the lines and sends each command line to Ae3q5w9zz
 * on the thread pool, which picks a handler by the command's first word and the fullMode flag.
 * Ae1xJ0qv stacks another table's rows under the current table, Ae8jW2kJ copies a table column by
 * column, and AeQQ2x6g passes a file path and options with the current table to AeJ4byK.
 * Throughout, a null or empty message means success and anything else is handed back to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {
    public partial class AeK2wzv : INotifyPropertyChanged {
        internal string Ae0jByb { get; set; }

        /// <summary>
        /// Set by AeVG9v to the object it returns, which is the same object the caller passed in as
        /// previous.
        /// </summary>
        internal Ae0vqGy AejB8y2y { get; set; }

        /// <summary>
        /// Runs one worksheet function and returns its state, with Ae1vGQV holding any message.
        /// Callers must pass a non-null previous and cts, since both are read before any null
        /// check. On the success path the object returned is previous itself, changed in place, not
        /// a new object.
        /// </summary>
        internal async Task<Ae0vqGy> AeVGK(string functionText, Ae0vqGy previous, string address, CancellationTokenSource cts) {
            Ae0vqGy result = new Ae0vqGy();

            // Cancellation before any work returns a fresh result whose Name and message are both
            // unset.
            if (cts.IsCancellationRequested) { return result; }

            result.Name = address;

            // Empty function text returns only the address in Name and carries over nothing from
            // previous.
            if (String.IsNullOrEmpty(functionText)) { return result; }

            List<string> setupLines = [];
            // IndexOf finds the first "!", so with address Data!b2 the sheet part is Data and the
            // cell part is b2, upper-cased to B2, before the two Replace calls take out their
            // text. An address without "!" builds no setup lines.
            if (!String.IsNullOrEmpty(address) && address.Contains("!")) {
                string sheetName = address.Substring(0, address.IndexOf("!")).Replace(raldaDex.g[168], "");
                string topLeftCell = address.Substring(address.IndexOf("!") + 1).Replace(raldaDex.g[169], "").ToUpper();
                // This line carries the literal "FUNCTION " prefix that Ae6qq6kK tests for when
                // the setup lines run later.
                setupLines.Add("FUNCTION " + raldaDex.g[356] + address);
                setupLines.Add("set worksheet=" + sheetName);
                setupLines.Add("set topleftcell=" + topLeftCell);
                setupLines.Add(raldaDex.g[341]);
                setupLines.Add(raldaDex.g[342]);
                // Setup lines are stored only when previous has none yet, so lines kept from an
                // earlier run stay and the ones built here are then dropped.
                if (previous.AeJBB8v.Count == 0) { previous.AeJBB8v = setupLines; }
            }
            // These two are set before awaiting AeJ4byK.Ae2jZjb, and the cancellation check after
            // that await returns before any line is run.
            Ae4jQZx = result.Name;
            AeK1kzB = true;
            await AeJ4byK.Ae2jZjb(cts);
            if (cts.IsCancellationRequested) {
                result.Ae1vGQV = raldaDex.g[48];
                return result;
            }

            List<string> functionLines = [];
            // Text starting with "ᴁ" goes to AexBB without the previous function.
            if (functionText.StartsWith("ᴁ", StringComparison.Ordinal)) {
                functionLines = await AexBB(functionText, null, cts);
            }
            else {
                // Other text is expanded with the previous function's lines passed along to AexBB.
                functionLines = await AexBB(functionText, previous.Function, cts);
            }
            if (cts.IsCancellationRequested) {
                result.Ae1vGQV = raldaDex.g[48];
                return result;
            }

            string message;
            message = null;
            // A single line starting with "!" is treated as a message from AexBB rather than as
            // code, so Ae6qq6kK is skipped and the cleared list is what ends up in
            // result.Function.
            if (functionLines is not null && functionLines.Count == 1 && functionLines[0] is not null && functionLines[0].StartsWith("!")) {
                message = functionLines[0];
                functionLines.Clear(); // dont run the worksheet
            } else {
                // Ae4j2gQw is cleared and AeJg2jX called before the lines run, so nothing from an
                // earlier run is mixed into this one.
                Ae4j2gQw.Clear();
                AeJg2jX();
                Ae1kx8bQ = raldaDex.g[323];
                // fullMode false means Ae3q5w9zz only uses the commands that the AeqKyV set and
                // the shared branches allow.
                message = await Ae6qq6kK(functionLines, false, cts);
                if (cts.IsCancellationRequested) {
                    // Ae1qB3vj is awaited on this cancellation path as well before the result is
                    // returned.
                    await Ae1qB3vj(cts);
                    result.Ae1vGQV = raldaDex.g[48];
                    return result;
                }
            }

            // A message, or a run that left no current table, returns a fresh result that copies
            // the state fields from previous and keeps the new lines. AeVG9v and the setup lines
            // are skipped.
            if (!String.IsNullOrEmpty(message) || !Ae9k1x9g8b.ContainsKey("ᴁ Current Table")) {
                AeJg2jX();
                result.Function = functionLines;
                result.Aeb8z3zY = previous.Aeb8z3zY;
                result.AeVjz6v = previous.AeVjz6v;
                result.Filter = previous.Filter;
                result.Sort = previous.Sort;
                result.Top = previous.Top;
                result.AejWW8v = previous.AejWW8v;
                result.AeJBB8v = previous.AeJBB8v;
                result.Ae1vGQV = message;
                await Ae1qB3vj(cts);
                return result;
            }

            // AeVG9v returns the previous object itself with Name and Function replaced, so from
            // here result and previous are the same object.
            result = await AeVG9v(address, previous, functionLines, cts);
            if (cts.IsCancellationRequested) {
                result.Ae1vGQV = raldaDex.g[48];
                return result;
            }
            // Because result is previous, this message is whatever Ae1vGQV that object already
            // carried.
            message = result.Ae1vGQV;

            // The stored setup lines run after the function lines, against the table those lines
            // built, and only when they produced no message and there are setup lines to run.
            if (String.IsNullOrEmpty(message) && Ae9k1x9g8b.ContainsKey("ᴁ Current Table") && result.AeJBB8v is not null && result.AeJBB8v.Count > 0) {
                // Exceptions from command lines are already caught inside Ae6qq6kK. This catch
                // turns anything else thrown while the setup lines run into a message starting
                // with "!".
                try {
                    Ae1kx8bQ = raldaDex.g[323];
                    message = await Ae6qq6kK(result.AeJBB8v, false, cts);
                } catch (Exception ex) {
                    message = "!Exception " + raldaDex.g[527] + raldaDex.AeK0yz4z + ex?.Message;
                }
                result.Ae1vGQV = message;
            }
            // The success and setup paths both await Ae1qB3vj before returning.
            await Ae1qB3vj(cts);
            return result;
        }

        /// <summary>
        /// Stores previous in AejB8y2y and writes the address and lines into it in place, so no
        /// copy is made. Every return, including the cancelled ones, hands back that same object.
        /// </summary>
        internal async Task<Ae0vqGy> AeVG9v(string address, Ae0vqGy previous, List<string> functionLines, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) { return previous; }
            AejB8y2y = previous;
            AejB8y2y.Name = address;
            AejB8y2y.Function = functionLines;

            // Only when these two values are equal does it await Ae8qJ9xj and then Ae3q6yVz with
            // the text at g[528] and the numbers 700 and 800. A cancel during that returns
            // previous, which is already updated.
            if (raldaDex.Ae1v2qYk.AeV8v9jV == raldaDex.AeXqbw) {
                await Ae8qJ9xj(cts);
                string dialogText = raldaDex.g[528];
                await Ae3q6yVz(dialogText, null, 700, 800, cts);
                if (cts.IsCancellationRequested) { return previous; }
            }
            return AejB8y2y;
        }

        /// <summary>
        /// Rebuilds target as a copy of source. It clears target and then adds each source column
        /// under the same name. The loop uses indexes 0 to Count-1, so it relies on source's column
        /// keys running that way.
        /// </summary>
        internal void Ae8jW2kJ(aeTable source, aeTable target) {
            target.Clear();
            int columnCount = source.AeJ1bY3z.Count;
            for (int i = 0; i < columnCount; i++) {
                if (source.AeXJ6kG(i) == 1) {
                    // Clone gives target its own arrays, so later writes to one table's cells do
                    // not show in the other. Strings and nullable values need no deeper copy.
                    string[] texts = (string[])source.Ae0x4jvB(i).Clone();
                    target.addColumn(texts, source.Ae8kjJ5z(i));
                } else if (source.AeXJ6kG(i) == 2) {
                    double?[] numbers = (double?[])source.Ae5jVBy(i).Clone();
                    target.addColumn(numbers, source.Ae8kjJ5z(i));
                } else if (source.AeXJ6kG(i) == 3) {
                    DateTime?[] dates = (DateTime?[])source.Ae7x6j9vQ(i).Clone();
                    target.addColumn(dates, source.Ae8kjJ5z(i));
                } else {
                    // A type other than 1, 2 or 3 has no data array here, so only the column name
                    // is added.
                    target.Aex6qVx(source.Ae8kjJ5z(i));
                }
            }
        }

        /// <summary>
        /// Runs command lines in order against the current table and returns the final message, or
        /// null for success. fullMode is passed unchanged to each command.
        /// </summary>
        internal async Task<string> Ae6qq6kK(List<string> commandLines, bool fullMode, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) { return null; }
            // A pending message on Ae1v2qYk is returned at once and no line runs.
            string message = Ae1v2qYk.Ae5jb3y9w;
            if (String.IsNullOrEmpty(message)) {
                // A null or empty list returns the same message the code sets on cancellation.
                if (commandLines == null || commandLines.Count == 0) {
                    message = raldaDex.g[48];
                } else {
                    // The current table is created before the first line, so command handlers can
                    // index it without checking.
                    if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table")) { Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this)); }
                    string commandFailure = null;
                    foreach (string line in commandLines) {
                        // Cancellation is checked before each line, so a line already running
                        // finishes before the loop stops.
                        if (cts.IsCancellationRequested) {
                            AeqwvZ();
                            message = raldaDex.g[48];
                            break;
                        }
                        if (String.IsNullOrEmpty(line)) { continue; }
                        // The prefixes are tested in this order and the first match wins, so a
                        // line matching more than one prefix goes to the earlier branch.
                        if (line.StartsWith(raldaDex.g[173], StringComparison.OrdinalIgnoreCase)) { // get worksheet
                            message = AeVWg5b(line.Substring(raldaDex.g[173].Length));
                        } else if (line.StartsWith(raldaDex.g[151], StringComparison.OrdinalIgnoreCase)) { // COMMAND
                            string command = line.Substring(raldaDex.g[151].Length);
                            try {
                                // Run the command on the thread pool to prevent the UI from blocking
                                message = await Task.Run(async () => {
                                    return await Ae3q5w9zz(command, fullMode, cts);
                                });
                            } catch (Exception ex) {
                                message = "!" + ex?.Message;
                                // ??= keeps only the first exception's message if several commands
                                // throw.
                                commandFailure ??= message;
                            }
                            if (cts.IsCancellationRequested && String.IsNullOrEmpty(message)) { message = raldaDex.g[48]; }
                            // AeqwvZ runs after every command, whether it succeeded, failed or
                            // threw.
                            AeqwvZ();
                        } else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase)) {
                            // A FUNCTION line runs no command. It calls AeqwvZ and passes the name
                            // after the prefix, joined to the text at g[529], to Ae1v2qYk.AeJY4zk.
                            AeqwvZ();
                            string functionName = line.Substring("FUNCTION ".Length);
                            Ae1v2qYk.AeJY4zk(raldaDex.g[529] + functionName);
                        } else {
                            // An unrecognised line stops the loop and later lines never run. A
                            // command's message does not stop it: only this case and cancellation
                            // break out.
                            message = raldaDex.g[530];
                            break;
                        }
                    }
                    // A message set by one line is replaced when a later command or worksheet line
                    // sets its own; the first exception is restored if the final message is empty.
                    // Ae7yxZ counts only runs whose final message is empty.
                    if (String.IsNullOrEmpty(message) && commandFailure != null) { message = commandFailure; }
                    if (String.IsNullOrEmpty(message)) {
                        // The counter goes up once per successful run, not once per line.
                        Ae7yxZ++;
                    } else {
                        // A run that ends with a message also calls AeqwvZ.
                        AeqwvZ();
                    }
                }
            }

            return message;
        }

        /// <summary>
        /// Sends one command to its handler and returns the handler's message, or null for success.
        /// On success it reports the current table's size.
        /// </summary>
        private async Task<string> Ae3q5w9zz(string command, bool fullMode, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) { return null; }
            await Task.Delay(50);
            string message = null;
            // using a list to keep track of commands used in the spreadsheet
            Ae6j3zg3q.Add(command);

            // The first word ends at the first ".", then at the first ",", then at the first
            // space. For example, "sort.asc x,y" becomes "sort", and "merge a,b" becomes "merge a"
            // and then "merge".
            string CommandStart = command;
            if (CommandStart.Contains('.')) { CommandStart = CommandStart.Substring(0, CommandStart.IndexOf('.')); }
            if (CommandStart.Contains(',')) { CommandStart = CommandStart.Substring(0, CommandStart.IndexOf(',')); }
            if (CommandStart.Contains(' ')) { CommandStart = CommandStart.Substring(0, CommandStart.IndexOf(' ')); }

            // A pending message on Ae1v2qYk wins over every command.
            if (!String.IsNullOrEmpty(Ae1v2qYk.Ae5jb3y9w)) {
                message = Ae1v2qYk.Ae5jb3y9w;
            }
            else if (fullMode && !AeQkyK.Contains(CommandStart)) {
                message = await Ae9qZ7x3z(fullMode, command, cts);
                if (cts.IsCancellationRequested && String.IsNullOrEmpty(message)) { message = raldaDex.g[48]; }
            }
            else if (!fullMode && !AeqKyV.Contains(CommandStart)) {
                message = await Ae9qZ7x3z(fullMode, command, cts);
                if (cts.IsCancellationRequested && String.IsNullOrEmpty(message)) { message = raldaDex.g[48]; }
            } else if (CommandStart.Equals(raldaDex.g[531], StringComparison.OrdinalIgnoreCase)) {
                message = await AeQj9wz(fullMode, cts);
                if (cts.IsCancellationRequested && String.IsNullOrEmpty(message)) { message = raldaDex.g[48]; }
            } else if (CommandStart.Equals(raldaDex.g[532], StringComparison.OrdinalIgnoreCase)) {
                // These five handlers get true as their second argument whatever fullMode is.
                message = await Ae5x4vZ1x(command, true, cts);
            } else if (CommandStart.Equals(raldaDex.g[533], StringComparison.OrdinalIgnoreCase)) {
                message = await Ae7jgyJ(command, true, cts);
            } else if (CommandStart.Equals(raldaDex.g[534], StringComparison.OrdinalIgnoreCase)) {
                message = await Aex5j1q2b(command, true, cts);
            } else if (CommandStart.Equals(raldaDex.g[535], StringComparison.OrdinalIgnoreCase)) {
                message = await Ae5x6wx8y(command, true, cts);
            } else if (CommandStart.Equals(raldaDex.g[536], StringComparison.OrdinalIgnoreCase)) {
                message = await AeK1qW3x(command, true, cts);
            } else if (CommandStart.Equals(raldaDex.g[537], StringComparison.OrdinalIgnoreCase)) {
                message = await AeQ4kKG(command, true, cts);
            } else if (CommandStart.Equals(raldaDex.g[538], StringComparison.OrdinalIgnoreCase)) {
                message = await AeQQ2x6g(fullMode, cts);
            } else if (fullMode) {
                if (CommandStart.Equals(raldaDex.g[539], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae3j3v5xG(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[540], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae1xJ0qv(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[541], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae5jvkZ(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[542], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae9j0gYk(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[543], StringComparison.OrdinalIgnoreCase)) {
                    // This name calls no handler and counts as success.
                    message = null;
                } else if (CommandStart.Equals(raldaDex.g[544], StringComparison.OrdinalIgnoreCase)) {
                    message = await AejGy0v(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[545], StringComparison.OrdinalIgnoreCase)) {
                    message = await Aejg5yB(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[546], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae6jxkK(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[547], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae4j1gyY(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[548], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae9xVz7q(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[549], StringComparison.OrdinalIgnoreCase)) {
                    message = await Aex4wxv(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[550], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae3x2jQy(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[551], StringComparison.OrdinalIgnoreCase)) {
                    message = await Aex5vzj(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[552], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeX3wXB(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[553], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeQK3kW(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[554], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeQgWv(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[555], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae4q6ygX(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[556], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeJ7gY9w(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[557], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae0q4jy8g(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[558], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae3q7y2gk(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[559], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeQvg7v(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[560], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeJV8kq(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[561], StringComparison.OrdinalIgnoreCase)) {
                    message = await Aexv8zk(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[562], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeJyvb(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[563], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeJvkJ(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[564], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae7xv4z1v(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[565], StringComparison.OrdinalIgnoreCase)) {
                    message = await AeJ4vkX(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[566], StringComparison.OrdinalIgnoreCase)) {
                    message = await AejgyG(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[567], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae8xJ0q0w(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[568], StringComparison.OrdinalIgnoreCase)) {
                    message = await AejXkv(command, cts);
                } else if (CommandStart.Equals(raldaDex.g[569], StringComparison.OrdinalIgnoreCase)) {
                    message = await Ae5ggk(command, cts);
                } else {
                    // In fullMode, a word in AeQkyK that matches none of the names gets the
                    // message at g[570].
                    message = raldaDex.g[570];
                }
                if (cts.IsCancellationRequested && String.IsNullOrEmpty(message)) { message = raldaDex.g[48]; }
            } else {
                // Outside fullMode, a word in AeqKyV that matches none of the shared names gets
                // the message at g[571].
                message = raldaDex.g[571];
            }

            // On success the status passed to AeJY4zk reads the row count Ae4kk8zX, then "/", then
            // the column count, for example 120/5 for 120 rows and 5 columns.
            if (String.IsNullOrEmpty(message)) {
                aeTable table = Ae9k1x9g8b["ᴁ Current Table"];
                raldaDex.Ae1v2qYk.AeJY4zk(raldaDex.g[572] + table.Ae4kk8zX.ToString() + "/" + table.AeJ1bY3z.Count.ToString());
            }

            return message;
        }

        /// <summary>
        /// Appends the rows of another table under the current table's rows and returns null on
        /// success. A file path, when given, wins over a table name. When neither yields a table
        /// the current table is left unchanged and null is still returned.
        /// </summary>
        private async Task<string> Ae1xJ0qv(string command, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table")) { Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this)); }
            // Both values are read with AeX9wYZ and then passed through Ae9vY5b before use.
            string tableName = AeX9wYZ(raldaDex.g[635]);
            tableName = await Ae9vY5b(tableName, cts);
            string filePath = AeX9wYZ(raldaDex.g[636]);
            filePath = await Ae9vY5b(filePath, cts);


            aeTable other = null;
            if (!String.IsNullOrEmpty(filePath)) {
                other = await AeJ4byK.AeqzJk(filePath, cts);
            }
            else if (!String.IsNullOrEmpty(tableName)) {
                // TryGetValue leaves other null for an unknown name, which leads to the early
                // return below.
                Ae9k1x9g8b.TryGetValue(tableName, out other);
            }

            if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
            if (other == null) { return null; } // nothing to merge

            aeTable current = Ae9k1x9g8b["ᴁ Current Table"];
            aeTable merged = new aeTable(this);
            // For example, with 3 current rows and 2 other rows the merged columns hold 5 rows:
            // indexes 0 to 2 come from current and 3 to 4 from other.
            int totalRows = current.Ae4kk8zX + other.Ae4kk8zX;
            int currentColumns = current.AeJ1bY3z.Count;
            int otherColumns = other.AeJ1bY3z.Count;
            int currentRows = current.Ae4kk8zX;
            int otherRows = other.Ae4kk8zX;
            // First pass: each current column keeps its name and type, with its own rows on top.
            // Rows below are filled from a column in other with the same name and type, or left
            // null when there is none.
            for (int i = 0; i < currentColumns; i++) {
                // Cancellation in this pass returns before the current table is replaced, so it
                // stays as it was.
                if (cts.IsCancellationRequested) { return null; }
                int columnType = current.AeXJ6kG(i);
                string columnName = current.Ae8kjJ5z(i);
                if (columnType == 1) {
                    string[] currentTexts = current.Ae0x4jvB(i);
                    string[] mergedTexts = new string[totalRows];
                    for (int k = 0; k < currentRows; k++) { mergedTexts[k] = currentTexts[k]; }
                    // If other has several columns with the same name and type, each one
                    // overwrites the lower rows and the last one wins.
                    foreach (int key in other.AeJ1bY3z.Keys) {
                        if (columnName == other.Ae8kjJ5z(key) && other.AeXJ6kG(key) == 1) {
                            string[] otherTexts = other.Ae0x4jvB(key);
                            for (int m = 0; m < otherRows; m++) { mergedTexts[m + currentRows] = otherTexts[m]; }
                        }
                    }
                    merged.addColumn(mergedTexts, columnName);
                }
                else if (columnType == 2) {
                    double?[] currentNumbers = current.Ae5jVBy(i);
                    double?[] mergedNumbers = new double?[totalRows];
                    for (int k = 0; k < currentRows; k++) { mergedNumbers[k] = currentNumbers[k]; }
                    foreach (int key in other.AeJ1bY3z.Keys) {
                        if (columnName == other.Ae8kjJ5z(key) && other.AeXJ6kG(key) == 2) {
                            double?[] otherNumbers = other.Ae5jVBy(key);
                            for (int m = 0; m < otherRows; m++) { mergedNumbers[m + currentRows] = otherNumbers[m]; }
                        }
                    }
                    merged.addColumn(mergedNumbers, columnName);
                }
                else if (columnType == 3) {
                    DateTime?[] currentDates = current.Ae7x6j9vQ(i);
                    DateTime?[] mergedDates = new DateTime?[totalRows];
                    for (int k = 0; k < currentRows; k++) { mergedDates[k] = currentDates[k]; }
                    foreach (int key in other.AeJ1bY3z.Keys) {
                        if (columnName == other.Ae8kjJ5z(key) && other.AeXJ6kG(key) == 3) {
                            DateTime?[] otherDates = other.Ae7x6j9vQ(key);
                            for (int m = 0; m < otherRows; m++) { mergedDates[m + currentRows] = otherDates[m]; }
                        }
                    }
                    merged.addColumn(mergedDates, columnName);
                }
                else if (columnType == 0) {
                    int columnsBefore = merged.AeJ1bY3z.Count;
                    foreach (int key in other.AeJ1bY3z.Keys) {
                        if (columnName == other.Ae8kjJ5z(key)) {
                            if (other.AeXJ6kG(key) == 1) {
                                string[] mergedTexts = new string[totalRows];
                                string[] otherTexts = other.Ae0x4jvB(key);
                                for (int m = 0; m < otherRows; m++) { mergedTexts[m + currentRows] = otherTexts[m]; }
                                merged.addColumn(mergedTexts, columnName);
                            }
                            else if (other.AeXJ6kG(key) == 2) {
                                double?[] mergedNumbers = new double?[totalRows];
                                double?[] otherNumbers = other.Ae5jVBy(key);
                                for (int m = 0; m < otherRows; m++) { mergedNumbers[m + currentRows] = otherNumbers[m]; }
                                merged.addColumn(mergedNumbers, columnName);
                            }
                            else if (other.AeXJ6kG(key) == 3) {
                                DateTime?[] mergedDates = new DateTime?[totalRows];
                                DateTime?[] otherDates = other.Ae7x6j9vQ(key);
                                for (int m = 0; m < otherRows; m++) { mergedDates[m + currentRows] = otherDates[m]; }
                                merged.addColumn(mergedDates, columnName);
                            }
                        }
                    }
                    // If no same-named column in other had data, the name is kept as an empty
                    // column.
                    if (merged.AeJ1bY3z.Count == columnsBefore) {
                        merged.Aex6qVx(columnName);
                    }
                }
            }
            // Second pass: columns of other with no same-named current column of the same type or
            // of type 0 are added, with null top rows. For example, a current text column and an
            // other number column named Qty end up as two columns called Qty.
            for (int j = 0; j < otherColumns; j++) {
                if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
                int columnType = other.AeXJ6kG(j);
                string columnName = other.Ae8kjJ5z(j);
                if (columnType == 1) {
                    bool found = false;
                    foreach (int key in current.AeJ1bY3z.Keys) {
                        if (current.Ae8kjJ5z(key) == columnName) {
                            if (current.AeXJ6kG(key) == 1 || current.AeXJ6kG(key) == 0) {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found == false) {
                        string[] mergedTexts = new string[totalRows];
                        string[] otherTexts = other.Ae0x4jvB(j);
                        for (int m = 0; m < otherRows; m++) { mergedTexts[m + currentRows] = otherTexts[m]; }
                        merged.addColumn(mergedTexts, columnName);
                    }
                }
                else if (columnType == 2) {
                    bool found = false;
                    foreach (int key in current.AeJ1bY3z.Keys) {
                        if (current.Ae8kjJ5z(key) == columnName) {
                            if (current.AeXJ6kG(key) == 2 || current.AeXJ6kG(key) == 0) {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found == false) {
                        double?[] mergedNumbers = new double?[totalRows];
                        double?[] otherNumbers = other.Ae5jVBy(j);
                        for (int m = 0; m < otherRows; m++) { mergedNumbers[m + currentRows] = otherNumbers[m]; }
                        merged.addColumn(mergedNumbers, columnName);
                    }
                }
                else if (columnType == 3) {
                    bool found = false;
                    foreach (int key in current.AeJ1bY3z.Keys) {
                        if (current.Ae8kjJ5z(key) == columnName) {
                            if (current.AeXJ6kG(key) == 3 || current.AeXJ6kG(key) == 0) {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found == false) {
                        DateTime?[] mergedDates = new DateTime?[totalRows];
                        DateTime?[] otherDates = other.Ae7x6j9vQ(j);
                        for (int m = 0; m < otherRows; m++) { mergedDates[m + currentRows] = otherDates[m]; }
                        merged.addColumn(mergedDates, columnName);
                    }
                }
                else if (columnType == 0) {
                    bool found = false;
                    foreach (int key in current.AeJ1bY3z.Keys) {
                        if (current.Ae8kjJ5z(key) == columnName) {
                            found = true;
                            break;
                        }
                    }
                    if (found == false) {
                        merged.Aex6qVx(columnName);
                    }
                }
            }
            // The merged table replaces the current one only after both passes finish.
            Ae9k1x9g8b["ᴁ Current Table"] = merged;
            return null;
        }

        /// <summary>
        /// Reads a file path, a text option and two flags from the worksheet, and returns the
        /// message from AeJ4byK.Aeq2k7q7b, which receives them with the current table.
        /// </summary>
        private async Task<string> AeQQ2x6g(bool fullMode, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table")) { Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this)); }
            aeTable current = Ae9k1x9g8b["ᴁ Current Table"];
            string filePath = AeX9wYZ(raldaDex.g[636]);
            filePath = await Ae9vY5b(filePath, cts);
            // A missing path returns the message at g[637] before the options are read.
            if (string.IsNullOrEmpty(filePath)) return raldaDex.g[637];
            string textOption = AeX9wYZ(raldaDex.g[345]);
            // An empty option read through g[345] falls back to the text at g[344].
            if (string.IsNullOrEmpty(textOption)) { textOption = raldaDex.g[344]; }
            bool firstOption = Ae7qqVY(raldaDex.g[638]);
            bool secondOption = Ae7qqVY(raldaDex.g[639]);
            return await AeJ4byK.Aeq2k7q7b(filePath, textOption, firstOption, secondOption, current, cts);
        }
    }
}
