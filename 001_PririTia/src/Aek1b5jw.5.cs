using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek1b5jw : INotifyPropertyChanged
    {
        public async Task<string> Ae0uT(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (raldaDex.Aek3gWW.AevxX1b != raldaDex.Ae3xZJ7k)
            {
                return "!Error " + raldaDex.g[466];
            }
            if (!Aek3gWW.AejwW2k(raldaDex.Ae3xZJ7k))
            {
                return "!Error " + raldaDex.g[467];
            }

            if (AeJ0zj2x == null)
            {
                return "!Error " + raldaDex.g[468];
            }
            Aek3gWW.Ae8j9vWK($"{raldaDex.g[307]}{ AeJ0zj2x}");
            if (!raldaDex.Ae2x2kX0q)
            {
                await raldaDex.Aex5gj8q;
            }
            // An index of -1, or one past the last command, means the previous run finished or
            // never started, so state is reset and execution begins again at command 0.
            if (Ae5y1zZ == -1 || Ae5y1zZ >= AeJYb8y.Count)
            {
                Ae5y1zZ = 0;
                Aej8y9wY.Clear();
                Ae7jyg3j();
            }

            // The settings path runs only when the first command's first entry contains the marker
            // and execution has not moved past command 0. The chained checks let a missing or
            // empty first command fall through to the plain path instead of throwing.
            if (Ae5y1zZ < 1 && AeJYb8y.Count > 0 && AeJYb8y[0] != null && AeJYb8y[0].Count > 0 && AeJYb8y[0][0] != null && AeJYb8y[0][0].Contains(raldaDex.g[342]))
            {
                string result = null;
                int rowIndex = 0;
                try
                {
                    string setupValue = null;
                    string worksheet = null;
                    string sourceName = AeJ5q4wJ;
                    string topLeftCell = null;
                    string secondCell = null;
                    int rowStep = 1;
                    bool setupFlag = false;
                    bool optionFlag = false;
                    bool skipOnMessage = false;
                    foreach (var setting in AeJYb8y[0])
                    {
                        if (!string.IsNullOrEmpty(setting))
                        {
                            if (setting.StartsWith(raldaDex.g[469], System.StringComparison.OrdinalIgnoreCase))
                            {
                                // Each value is the text after the first '='. Because the prefix
                                // was already matched, the rest of the setting is what remains.
                                sourceName = setting.Substring(setting.IndexOf('=') + 1).Trim();
                            }
                            else if (setting.StartsWith("set worksheet=", System.StringComparison.OrdinalIgnoreCase))
                            {
                                worksheet = setting.Substring(setting.IndexOf('=') + 1).Trim();
                            }
                            else if (setting.StartsWith("set topleftcell=", System.StringComparison.OrdinalIgnoreCase))
                            {
                                // Cell references are upper-cased so lower-case input matches the
                                // same cells.
                                topLeftCell = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (setting.StartsWith(raldaDex.g[470], System.StringComparison.OrdinalIgnoreCase))
                            {
                                secondCell = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (setting.StartsWith(raldaDex.g[471], System.StringComparison.OrdinalIgnoreCase))
                            {
                                // A value that does not parse leaves rowStep at 0, and the clamp
                                // below turns it into 1. A value of "0" or "-3" also becomes 1, so
                                // the loop always advances.
                                int.TryParse(setting.Substring(setting.IndexOf('=') + 1).Trim(), out rowStep);
                                if (rowStep < 1)
                                {
                                    rowStep = 1;
                                }
                            }
                            else if (setting.StartsWith(raldaDex.g[472], System.StringComparison.OrdinalIgnoreCase))
                            {
                                setupValue = setting.Substring(setting.IndexOf('=') + 1).Trim();
                            }
                            else if (setting.StartsWith(raldaDex.g[473], System.StringComparison.OrdinalIgnoreCase))
                            {
                                setupFlag = true;
                            }
                            else if (setting.StartsWith(raldaDex.g[474], System.StringComparison.OrdinalIgnoreCase))
                            {
                                skipOnMessage = true;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(setupValue))
                    {
                        await Ae3jv1v2y.AeQw6bG(setupValue, setupFlag, cts);
                    }

                    var table = new aeTable(this);
                    try
                    {
                        AeXgK7g source = Ae3jv1v2y;
                        // A separate source is opened only when the named workbook differs from
                        // the current one. Otherwise the current source is reused and is not
                        // prepared again.
                        if (sourceName != AeJ5q4wJ)
                        {

                            source = new AeXgK7g(this, Ae3jv1v2y.AeVZzz, Ae3jv1v2y.Ae9xGjX, sourceName);

                            raldaDex.Aek3gWW.Ae8j9vWK(raldaDex.g[97]);
                            result = await source.Aekk1q9j(false, cts);
                            if (result != null)
                            {
                                return result;
                            }
                            else
                            {
                                result = await source.Ae8qGkK(cts);
                                if (result != null)
                                {
                                    return result;
                                }
                            }
                        }
                        // An empty value here means the source could not be resolved, so the run
                        // stops with the source name in the message.
                        if (string.IsNullOrEmpty(source.Ae1kG6gG))
                        {
                            result = $"{raldaDex.g[475]}{sourceName}";
                            return result;
                        }

                        table = await source.AeQJby(worksheet, topLeftCell, secondCell, false, optionFlag, cts);
                        // A null table stops the run before any rows are bound.
                        if (table == null)
                        {
                            result = raldaDex.g[476];
                            return result;
                        }
                        if (source.AeqwkW)
                        {
                            await source.Ae8xww(cts);
                            source = null;
                        }
                        source = null;
                    }
                    catch (Exception ex)
                    {
                        AeqYwz();
                        raldaDex.Aeq5v2bb(raldaDex.g[477], ex);
                        result = $"!Error {raldaDex.g[478]}{ex?.Message}";
                        return result;
                    }

                    int rowCount = table.AeK3jk7k;
                    int startColumn = 0;
                    int startRow = 0;
                    // startRow is the offset of the table's first cell and is used only in the
                    // failure message.
                    raldaDex.AeQ4xbj(topLeftCell, out startColumn, out startRow);
                    try
                    {
                        // Rows are taken in batches of rowStep. With 10 rows and a step of 4,
                        // batches start at 0, 4 and 8, and the last batch holds only 2 values.
                        for (; rowIndex < rowCount; rowIndex += rowStep)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                result = raldaDex.g[47];
                                return result;
                            }
                            Aek3gWW.Ae8j9vWK(raldaDex.g[479] + (rowIndex + 1).ToString() + raldaDex.g[480] + rowCount.ToString());
                            AeqYwz();
                            bool allEmpty = true;
                            int columnCount = table.AeJ3vvx.Count;
                            for (int column = 0; column < columnCount; column++)
                            {
                                var values = table.Ae4jBBQ(column);
                                var rowValues = new List<string>();
                                // The second bound keeps the final, shorter batch inside rowCount.
                                for (int offset = 0; offset < rowStep && rowIndex + offset < rowCount; offset++)
                                {
                                    if (!string.IsNullOrEmpty(values[rowIndex + offset]))
                                    {
                                        allEmpty = false;
                                    }
                                    rowValues.Add(values[rowIndex + offset]);
                                }
                                var key = $"ᴁ{table.AeK0z1bW(column)}";
                                // The previous batch's entry is removed first because Add throws
                                // on a key that already exists.
                                if (Aej8y9wY.ContainsKey(key))
                                {
                                    Aej8y9wY.Remove(key);
                                }
                                Aej8y9wY.Add(key, rowValues);
                            }

                            // A batch whose cells are all empty runs no commands, but the cleanup
                            // after it still runs.
                            if (!allEmpty)
                            {
                                if (!raldaDex.Ae2x2kX0q)
                                {
                                    await raldaDex.Aex5gj8q;
                                }
                                Ae1k2jx6y["ᴁ Current Table"] = table.Ae6jwYb(rowIndex, rowStep);
                                // Execution is marked as past the settings command, so a re-entry
                                // does not repeat the table setup.
                                Ae5y1zZ = 1;
                                var commands = new List<List<string>>();
                                // Starting at 1 leaves the settings command out. A new list is
                                // built for every batch from Clone.
                                for (int i = 1; i < AeJYb8y.Count; i++)
                                {
                                    var copy = raldaDex.Clone(AeJYb8y[i]);
                                    commands.Add(copy);
                                }
                                Ae3g();
                                foreach (var command in commands)
                                {
                                    result = await AeQz0g2k(command, true, cts);
                                    // A cancellation that produced no message is turned into the
                                    // cancel message, so the caller sees why the run stopped.
                                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                    {
                                        result = raldaDex.g[47];
                                    }
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        if (!cts.IsCancellationRequested)
                                        {
                                            // Without cancellation, skipOnMessage or a result with
                                            // that prefix ends only this batch's commands, and the
                                            // loop continues with the next batch. Any other
                                            // message ends the whole run.
                                            if (skipOnMessage || result.StartsWith(raldaDex.g[103]))
                                            {
                                                break;
                                            }
                                        }
                                        result = raldaDex.g[481] + (startRow + rowIndex + 1).ToString() + " " + result;
                                        return result;
                                    }
                                    Ae3g();
                                }
                            }
                            Ae3g();
                            Ae7jyg3j();
                        }
                    }
                    catch (Exception ex)
                    {
                        AeqYwz();
                        Ae3g();
                        raldaDex.Aeq5v2bb(raldaDex.g[482], ex);
                        result = $"!Exception {raldaDex.g[483]}{ex?.Message}";
                        // Messages containing this text are replaced by a fixed one.
                        if (result.Contains(raldaDex.g[484]))
                        {
                            result = $"!Exception {raldaDex.g[485]}";
                        }
                    }
                }
                catch (Exception ex)
                {
                    AeqYwz();
                    Ae3g();
                    raldaDex.Aeq5v2bb(raldaDex.g[486], ex);
                    result = $"!Exception {raldaDex.g[487]}{ex?.Message}";
                    if (result.Contains(raldaDex.g[484]))
                    {
                        result = $"!Exception {raldaDex.g[488]}";
                    }
                }
                return result;
            }
            try
            {
                var commands = new List<List<string>>();
                // The plain path resumes at the current command index rather than at 0.
                for (int i = Ae5y1zZ; i < AeJYb8y.Count; i++)
                {
                    var copy = raldaDex.Clone(AeJYb8y[i]);
                    commands.Add(copy);
                }
                Ae3g();
                foreach (var command in commands)
                {
                    string message = await AeQz0g2k(command, true, cts);
                    // The cancel message is substituted the same way as in the batch loop.
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(message))
                    {
                        message = raldaDex.g[47];
                    }
                    if (!string.IsNullOrEmpty(message))
                    {
                        // The first non-empty message stops the remaining commands and is returned
                        // as is.
                        return message;
                    }
                    Ae3g();
                }

                Ae3g();
                // State is reset only after every command has finished without a message.
                Ae7jyg3j();
            }
            catch (Exception ex)
            {
                AeqYwz();
                Ae3g();
                raldaDex.Aeq5v2bb(raldaDex.g[489], ex);
                var error = $"!Exception {raldaDex.g[490]}{ex?.Message}";
                if (error.Contains(raldaDex.g[484]))
                {
                    error = $"!Exception {raldaDex.g[488]}";
                }
                return error;
            }
            // Null means every command ran without a message.
            return null;
        }
    }
}
