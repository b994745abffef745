using ExcelDna.Integration;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Net.WebSockets;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {
    public partial class AeK2wzv : INotifyPropertyChanged {
        async Task AeK4x0S(CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return;
            }
            if (string.IsNullOrEmpty(AeGQ)) {
                AeV8qY(aeCore.g[147]);
                return;
            }
            AeK1kzB = false;
            AeV8qY(string.Empty);
            // The script is only loaded when the reply is exactly "OK".
            if (await Ae1v2qYk.Ae5q5w6xv(aeCore.g[149], cts) == "OK") {
                Ae7yxZ = -1;
                await AeJ4byK.AeYG9j(AeJqZj, cts);
                var scriptCmds = AeJ4byK.AeQ3q7b7w();
                if (!aeCore.AeX4vyY) {
                    await aeCore.AekzbG;
                }
                // Only the first script command is passed on, or null when the script is empty.
                if (scriptCmds.Count > 0) {
                    Aeq0xQ8x(scriptCmds[0]);
                } else {
                    Aeq0xQ8x(null);
                }
                scriptCmds = null;
            }
            // Both paths wait here when aeCore.AeX4vyY is false, so the caller never continues
            // before aeCore.AekzbG completes.
            if (!aeCore.AeX4vyY) {
                await aeCore.AekzbG;
            }
        }

        async Task<string> AeK6y6Q(CancellationTokenSource cts, bool continueOnError) {
            if (cts.IsCancellationRequested) {
                return null;
            }
            if (!aeCore.AeX4vyY) {
                await aeCore.AekzbG;
            }
            var scriptCmds = AeJ4byK.AeQ3q7b7w();
            string errors = null;
            foreach (var command in scriptCmds) {
                // Empty lines and lines starting with aeCore.g[180] are skipped. The delay below
                // still runs for them.
                if (!string.IsNullOrEmpty(command) && !command.StartsWith(aeCore.g[180])) {
                    Clear();
                    Aeq0xQ8x(command);
                    string error = await Ae5yGQ(cts);
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(error)) {
                        // Cancelling with no error reported still records one, so the run shows it
                        // stopped.
                        error = aeCore.g[48];
                    }
                    if (!string.IsNullOrEmpty(error) && error.StartsWith(aeCore.g[107])) {
                        error = null; //This is from a previous run, and wasn't cleared.
                    }
                    if (!string.IsNullOrEmpty(error)) {
                        if (!string.IsNullOrEmpty(errors)) {
                            errors += Environment.NewLine;
                        }
                        // Each failure becomes one line: "!", then the command, aeCore.g[474] and
                        // the error. Failures are separated by newlines.
                        errors += "!" + command + aeCore.g[474] + error;
                        if (!continueOnError) {
                            break;
                        }
                    }
                }
                //Inject a sleep after every command sent, because we don't command /response !?
                await Task.Delay(50);
            }
            // errors stays null when every command succeeded. Then aeCore.g[109] is shown instead
            // and null is returned.
            AeQ7x5xb(errors ?? aeCore.g[109]);
            return errors;
        }

        async Task<List<int>> AeJ1va(CancellationTokenSource cts, List<int> selectedRows) {
            List<int> combinedRows = new List<int>();
            if (cts.IsCancellationRequested) {
                return combinedRows;
            }
            if (!aeCore.AeX4vyY) {
                await aeCore.AekzbG;
            }
            if (selectedRows.Count < 1) {
                return combinedRows;
            }
            // With fewer than two lines there is no next line to bring in, so nothing changes and
            // an empty list comes back.
            if (AeJ7wgb.Count < 2) {
                return combinedRows;
            }
            bool changed = false;
            List<string> combined = new List<string>();
            List<List<string>> newLines = new List<List<string>>();
            for (int j = 0; j < AeJ7wgb.Count; j++) {
                if (combined.Count > 0) { //Already working on a combined line
                    // On the last line the held line is added, so a run that reaches the end still
                    // keeps every line.
                    if (j == AeJ7wgb.Count - 1) { //Last Line to be combined
                        List<string> line = aeCore.Clone(combined); //Complete this set
                        newLines.Add(line);
                        combined.Clear(); //Reset for new combination
                        changed = true;
                    } else { //In the middle of a set
                        if (selectedRows.Contains(j + 1)) { //including the next line
                            List<string> line = aeCore.Clone(AeJ7wgb[j + 1]);
                            newLines.Add(line);
                            combinedRows.Add(j);
                            changed = true;
                        } else { //not including next line, so combine what we have
                            List<string> line = aeCore.Clone(combined);
                            newLines.Add(line);
                            combined.Clear(); //Reset for new combination
                            changed = true;
                        }
                    }
                } else { //Nothing being combined yet
                    if (j == AeJ7wgb.Count - 1) { //Last line anyway
                        List<string> line = aeCore.Clone(AeJ7wgb[j]); //create a copy
                        newLines.Add(line);
                    } else {
                        // A selected line cannot start a run, so a run only begins at an
                        // unselected line before a selected one.
                        if (selectedRows.Contains(j + 1) && !selectedRows.Contains(j)) {
                            combined = aeCore.Clone(AeJ7wgb[j]);
                            List<string> line = aeCore.Clone(AeJ7wgb[j + 1]);
                            newLines.Add(line);
                            combinedRows.Add(j);
                            changed = true;
                        } else {
                            List<string> line = aeCore.Clone(AeJ7wgb[j]);
                            newLines.Add(line);
                        }
                    }
                }
            }
            // The script is only rewritten and reloaded when at least one line moved. Otherwise
            // the stored lines stay untouched.
            if (changed) {
                await AeJ4byK.AeqJ0k6z(AeJqZj, newLines, cts);
                await AeJ4byK.AeG0z5q(cts);
                if (!aeCore.AeX4vyY) {
                    await aeCore.AekzbG;
                }
                Aeq0xQ8x(AeJqZj);
            } else {
                combinedRows = new List<int>(selectedRows); //create a copy, so we clear the checkboxes
            }
            return combinedRows;
        }

        async Task<string> AeK7o9(CancellationTokenSource cts, string scriptCommand) {
            if (cts.IsCancellationRequested) {
                return null;
            }
            string result = null;
            // A command needs the form connector.command. Empty text, text with no dot, or text
            // starting with a dot is rejected before Split, so parts[1] always exists.
            if (string.IsNullOrEmpty(scriptCommand) || !scriptCommand.Contains('.') || scriptCommand.StartsWith('.')) {
                result = aeCore.g[360] + scriptCommand;
                return result;
            }
            try {
                string[] parts = scriptCommand.Split('.', 2); //Look for connector.command
                var connection = parts[0];
                if (connection == aeCore.g[361]) { //Quick work around, as not authoring conn, tho we're given the alias
                    connection = aeCore.g[363];
                }
                var connectorName = "aeConnector" + connection;
                if (!Ae1v2qYk.Aex8z7j2z(connectorName)) {
                    var connectorInfo = Ae1v2qYk.Aeqqx6b(connectorName);
                    if (connectorInfo != null && !string.IsNullOrEmpty(connectorInfo.License)) {
                        result = aeCore.g[364] + connection; //User is licensed, but no instance.
                    } else {
                        var resp = await aeCore.Ae1v2qYk.AeW5w3v(connectorInfo.Product, connectorInfo.Version, aeCore.Aek6k9zg, aeCore.Ae8vVJY, null, true, cts);
                        if (string.IsNullOrEmpty(resp) || !resp.StartsWith(aeCore.g[246])) {
                            result = aeCore.g[364] + connection; //It is or was throwing an error, so flag error.
                        } else {
                            aeCore.AeQ6wkQ(aeCore.g[268] + connectorInfo.Product + "-" + connectorInfo.Version); //WAIT! Don't call Load AEC in here ever! It doesn't know if we're loading SOL or XLL!
                        }
                    }
                    connectorInfo = null;
                    //it may not be an error, but they should use their own method to start the instance
                    //if they're making an instance exclusively for the script, they should issue start,kill command with their own bespoke name
                    //as we don't know where they are, or if they've shut it down. Sure, we could lookup the AEConnector name, but
                    //it can still be open if it's been opened by Authoring Connection.
                }
                if (!aeCore.Aej8bY4q.Contains(connectorName)) {
                    result = aeCore.g[365] + connection;
                } else {
                    // A command part starting with "ᴁ" is never sent, so result keeps any value
                    // set above.
                    if (!parts[1].StartsWith("ᴁ")) {
                        string command = aeCore.g[573] + parts[1];
                        var connectorType = Type.GetType(aeCore.g[367] + connectorName + aeCore.g[368]);
                        try {
                            // A new connector object is built for every command, with this passed
                            // to its constructor. If the type lookup returns null, CreateInstance
                            // throws, and the catch below reports it as an error.
                            dynamic connector = Activator.CreateInstance(connectorType, new object[] { this });
                            object response = await connector.Aeq3zXX(command, connectorName, cts); //wait for response
                            if (response is aeTable) {
                                // Every returned table replaces "ᴁ Current Table", even one that
                                // carries an error.
                                Ae9k1x9g8b["ᴁ Current Table"] = (aeTable)response;
                                var table = Ae9k1x9g8b["ᴁ Current Table"];
                                // A single cell under one of these two headers whose text starts
                                // with '!' is passed on as the error text.
                                if (table.AeJ1bY3z.Count == 1 && table.AeXJ6kG(0) == 1 && (table.Ae8kjJ5z(0) == aeCore.g[574] || table.Ae8kjJ5z(0) == aeCore.g[172])) {  //Error check too, as TablePQ calls can contain SOL cmds. Also lone Y from AeConnector save acknowledge.
                                    var firstRow = table.Ae7xy9vZ[0];
                                    if (firstRow.Length == 1 && firstRow[0] != null && firstRow[0].StartsWith('!')) {
                                        result = firstRow[0];
                                    }
                                }
                            } else if (response is object[]) {
                                Ae9k1x9g8b["ᴁ Current Table"] = new aeTable(response);
                                var table = Ae9k1x9g8b["ᴁ Current Table"];
                                if (table.AeJ1bY3z.Count == 1 && table.AeXJ6kG(0) == 1 && (table.Ae8kjJ5z(0) == aeCore.g[574] || table.Ae8kjJ5z(0) == aeCore.g[172])) { //Error check too, as TablePQ calls can contain SOL cmds 
                                    var firstRow = table.Ae7xy9vZ[0];
                                    if (firstRow.Length == 1 && firstRow[0] != null && firstRow[0].StartsWith('!')) {
                                        result = firstRow[0];
                                    }
                                }
                            } else if (response is string text) {
                                // Any string reply counts as an error. Text without a leading '!'
                                // is wrapped so that callers still see an error.
                                if (text.StartsWith('!')) {
                                    result = text;
                                } else {
                                    result = "!Error " + aeCore.g[575] + text;
                                }
                            } else if (response != null) {
                                // A reply that is neither a table, an array nor a string is
                                // reported with one fixed message.
                                result = aeCore.g[576];
                            } else {
                                result = null;
                            }
                        } catch (Exception ex) {
                            //A failing connector call is reported as an error.
                            result = "!Exception " + aeCore.g[577] + aeCore.AeK0yz4z + ex?.Message;
                        }
                    }
                }
                parts = null;
                connection = null;
                connectorName = null;
            } catch (Exception ex) {
                // ex?.Message keeps this line from throwing inside the handler.
                result = "!Exception " + aeCore.g[577] + aeCore.AeK0yz4z + ex?.Message;
            }
            return result;
        }
    }
}
