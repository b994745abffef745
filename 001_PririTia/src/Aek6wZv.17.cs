/*
 * Runs the stored line blocks in Ae8jGZX one stretch at a time and reports the outcome as a
 * string: null on success, otherwise an error message. The current position is kept in AeyX3z
 * between calls. AeJGJ2k and Aek3x1gV hold values that survive across blocks. When the first block
 * is a settings block, it is parsed first and a table is read from it. The table seeds AeJGJ2k and
 * the "ᴁ Current Table" entry before the remaining blocks run through Aeqqkb. Ae3v1yKj returns the
 * lines for a name, and for one special name it builds a settings block in the same "set
 * worksheet=" / "set topleftcell=" form that the runner parses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs blocks from AeyX3z through a stop point derived from stopIndex. Failures are
        /// returned as strings rather than thrown; most exception paths return a message that
        /// starts with "!Exception ".
        /// </summary>
        private async Task<string> AeKZ2q8(CancellationTokenSource cts, int stopIndex)
        {
            if (cts.IsCancellationRequested) return null;
            // With nothing to run, or when the Ae1v5qyK check fails, null is returned, which is
            // the same value a successful run returns.
            if (Ae8jGZX == null || Ae8jGZX.Count == 0 || !Ae1v5qyK.Ae5x7z6j5j(raldaDex.AexQYZ)) return null;

            // When raldaDex.AexVY1g is false, the method waits for raldaDex.Aek3zyz before
            // touching any state.
            if (!raldaDex.AexVY1g)
            {
                await raldaDex.Aek3zyz;
            }

            try
            {
                // A position of -1, set below once a run has gone past the last block, makes this
                // call start over at block 0 with AeJGJ2k cleared and Ae7jgj9g called.
                if (!Ae7k9kZv || AeyX3z == -1)
                {
                    AeyX3z = 0;
                    AeJGJ2k.Clear();
                    Ae7jgj9g();
                }

                int count = Ae8jGZX.Count;

                // Example with 5 blocks and the current index at 2: stopIndex 4 runs blocks 2 to
                // 4. A stopIndex of 7 runs only block 2, and a stopIndex of 1 starts over and runs
                // blocks 0 to 1.
                int lastIndex = count;
                if (stopIndex >= 0 && stopIndex < lastIndex) lastIndex = stopIndex;
                if (lastIndex >= Ae8jGZX.Count) lastIndex = AeyX3z;

                // A stop point behind the current position restarts the run from block 0, using
                // the same reset as above.
                if (lastIndex < AeyX3z)
                {
                    AeyX3z = 0;
                    AeJGJ2k.Clear();
                    Ae7jgj9g();
                }
                // This is reached only when AeyX3z was already at or past the block count, since
                // the lines above then copy AeyX3z into lastIndex. Setting AeyX3z to -1 forces a
                // reset on the next call.
                if (lastIndex > Ae8jGZX.Count - 1)
                {
                    AeyX3z = -1;
                    return raldaDex.g[497];
                }

                string lastLine = null;

                // The settings path is taken only at the start of a run, and only when the first
                // line of block 0 contains raldaDex.g[346].
                if (AeyX3z < 1 && Ae8jGZX.Count > 0 && Ae8jGZX[0] != null && Ae8jGZX[0].Count > 0 && Ae8jGZX[0][0] != null && Ae8jGZX[0][0].Contains(raldaDex.g[346]))
                {
                    try
                    {
                        // The property is read and its value discarded, so any exception from the
                        // read goes to this path's handler.
                        _ = AejbWx.Ae8j0vZ3j;

                        string sheetName = null;
                        string connValue = null;
                        string affectedStartCell = Aej4jG9z;
                        string topLeftCell = null;
                        string endCell = null;
                        int moveDown = 1;
                        bool keepExistingQueryTable = false;
                        bool fixHeaders = false;
                        bool autoSize = false;

                        // Each recognised line keeps the text after its first '=', trimmed. The
                        // top-left and end cells are upper-cased, and lines matching no prefix are
                        // ignored. For the move-down count, a value that fails to parse (TryParse
                        // leaves 0) or one below 1 becomes 1.
                        foreach (string line in Ae8jGZX[0])
                        {
                            if (string.IsNullOrEmpty(line)) continue;
                            if (line.StartsWith(raldaDex.g[474], StringComparison.OrdinalIgnoreCase))
                            {
                                affectedStartCell = line.Substring(line.IndexOf('=') + 1).Trim();
                                continue;
                            }
                            if (line.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                            {
                                sheetName = line.Substring(line.IndexOf('=') + 1).Trim();
                                sheetName = await Ae5vYY(sheetName, cts);
                                continue;
                            }
                            if (line.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                            {
                                topLeftCell = line.Substring(line.IndexOf('=') + 1).Trim().ToUpper();
                                continue;
                            }
                            if (line.StartsWith(raldaDex.g[475], StringComparison.OrdinalIgnoreCase))
                            {
                                endCell = line.Substring(line.IndexOf('=') + 1).Trim().ToUpper();
                                continue;
                            }
                            if (line.StartsWith(raldaDex.g[476], StringComparison.OrdinalIgnoreCase))
                            {
                                int.TryParse(line.Substring(line.IndexOf('=') + 1).Trim(), out moveDown);
                                if (moveDown < 1) moveDown = 1;
                                continue;
                            }
                            if (line.StartsWith(raldaDex.g[477], StringComparison.OrdinalIgnoreCase))
                            {
                                connValue = line.Substring(line.IndexOf('=') + 1).Trim();
                                continue;
                            }
                            if (line.StartsWith(raldaDex.g[498], StringComparison.OrdinalIgnoreCase))
                            {
                                keepExistingQueryTable = true;
                                continue;
                            }
                            if (line.StartsWith(raldaDex.g[479], StringComparison.OrdinalIgnoreCase))
                            {
                                fixHeaders = true;
                                continue;
                            }
                        }

                        // Moving past block 0 keeps the settings block from also being run as an
                        // ordinary block in the loop below.
                        if (AeyX3z < Ae8jGZX.Count)
                            AeyX3z += 1;

                        // A connection value is applied to AejbWx, together with the two flags,
                        // before any table is read.
                        if (!string.IsNullOrEmpty(connValue))
                        {
                            await AejbWx.Aeqgv0b(connValue, keepExistingQueryTable, fixHeaders, cts);
                        }

                        string error = null;
                        aeTable tb1 = new aeTable(this);

                        try
                        {
                            AeKqzz tvr = AejbWx;

                            // A start cell other than Aej4jG9z gets its own AeKqzz. Both of its
                            // preparation steps run in order, and the first error ends the method
                            // with that error.
                            if (affectedStartCell != Aej4jG9z)
                            {
                                tvr = new AeKqzz(this, this.AejbWx.Ae8vQWb, this.AejbWx.Ae9k9zYJ, affectedStartCell);
                                raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[101]);
                                error = await tvr.Aek3v1wZ(false, cts);
                                if (error == null)
                                    error = await tvr.Ae1jzXy(cts);
                                if (error != null) return error;
                            }
                            else
                            {
                                if (tvr == null)
                                    return raldaDex.g[481] + affectedStartCell;
                            }

                            // A null table ends the run with a message, and no block is executed.
                            aeTable tb = await tvr.AeQXXj(sheetName, topLeftCell, endCell, false, autoSize, cts);
                            tb1 = tb;
                            if (tb1 == null)
                                return raldaDex.g[482];

                            if (tvr.AeQ1gxK)
                                await tvr.Ae4kz8w(cts);
                            tvr = null;
                        }
                        catch
                        {
                            throw;
                        }

                        // If reading the sheet threw, the exception is passed on to the handler
                        // below.
                        int totalLength = tb1.AeKk5zj;
                        int startIndex = 0;

                        AeQWB5k();

                        // For each field, the first moveDown values of its column are stored under
                        // "ᴁ" plus the field's key, replacing any earlier entry. With moveDown 3
                        // and a table of 2 rows, only 2 values are kept.
                        int fieldCount = tb1.Ae5jBY2g.Count;
                        for (int i = 0; i < fieldCount; i++)
                        {
                            string[] values = tb1.AeJYgQ(i);

                            List<string> leftValues = new List<string>();
                            for (int j = 0; j < moveDown && (startIndex + j) < totalLength; j++)
                            {
                                leftValues.Add(values[startIndex + j]);
                            }

                            string keyBase = "ᴁ" + tb1.AeKJ2jk(i);
                            if (AeJGJ2k.ContainsKey(keyBase))
                            {
                                AeJGJ2k.Remove(keyBase);
                            }
                            AeJGJ2k.Add(keyBase, leftValues);
                        }

                        Aek3x1gV["ᴁ Current Table"] = tb1.AexZqV(startIndex, moveDown);

                        List<List<string>> outputBlocks = new List<List<string>>();
                        // Blocks are passed through raldaDex.Clone before running. lastLine ends
                        // as the last line of the last non-empty block, which decides the
                        // follow-up step after both paths.
                        for (int i = AeyX3z; i <= lastIndex; i++)
                        {
                            List<string> lines = raldaDex.Clone(Ae8jGZX[i]);
                            outputBlocks.Add(lines);
                            if (lines.Count > 0)
                                lastLine = lines[lines.Count - 1];
                        }

                        AeG(false);

                        // Blocks run in order, and the first non-empty error stops the run. A
                        // cancellation with no error of its own is reported as raldaDex.g[48].
                        foreach (List<string> block in outputBlocks)
                        {
                            error = await Aeqqkb(block, true, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(error)) error = raldaDex.g[48];
                            if (!string.IsNullOrEmpty(error)) return error;
                            AeG(false);
                        }
                        AeG(false);
                    }
                    catch (Exception qe)
                    {
                        // Before the message is built, AeQWB5k and AeG(false) are called and the
                        // exception is logged. A message containing raldaDex.g[490] is replaced by
                        // a fixed text.
                        AeQWB5k();
                        AeG(false);
                        raldaDex.AeQb0kK(raldaDex.g[499], qe);
                        string message = "!Exception " + raldaDex.g[500] + qe?.Message;
                        if (message.Contains(raldaDex.g[490]))
                            message = "!Exception " + raldaDex.g[501];
                        return message;
                    }
                }
                else
                {
                    try
                    {
                        List<List<string>> blockList = new List<List<string>>();
                        // Unlike the settings path, this loop skips indices past the end and null
                        // blocks instead of failing on them.
                        for (int i = AeyX3z; i <= lastIndex; i++)
                        {
                            if (i < Ae8jGZX.Count && Ae8jGZX[i] != null)
                            {
                                List<string> lines = raldaDex.Clone(Ae8jGZX[i]);
                                blockList.Add(lines);
                                if (lines.Count > 0) lastLine = lines[lines.Count - 1];
                            }
                        }

                        AeG(false);
                        foreach (List<string> block in blockList)
                        {
                            string error = await Aeqqkb(block, true, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(error)) error = raldaDex.g[48];
                            if (!string.IsNullOrEmpty(error)) return error;
                            AeG(false);
                        }
                    }
                    catch (Exception oe)
                    {
                        AeQWB5k();
                        AeG(false);
                        raldaDex.AeQb0kK(raldaDex.g[502], oe);
                        string message = "!Exception " + raldaDex.g[503] + oe?.Message;
                        if (message.Contains(raldaDex.g[490]))
                            message = "!Exception " + raldaDex.g[504];
                        return message;
                    }
                }

                Ae2q7kk();
                AeG(false);

                // A last line starting with one of three prefixes hands off to Ae3q6b8bj.
                // Otherwise the "ᴁ Current Table" entry is output, if Aek3x1gV has one, whether it
                // was set in this call or an earlier one.
                if (!string.IsNullOrEmpty(lastLine) && (lastLine.StartsWith(raldaDex.g[505], StringComparison.OrdinalIgnoreCase) || lastLine.StartsWith(raldaDex.g[506], StringComparison.OrdinalIgnoreCase) || lastLine.StartsWith(raldaDex.g[507], StringComparison.OrdinalIgnoreCase)))
                {
                    await Ae3q6b8bj(cts);
                }
                else
                {
                    // Output Current Table if defined
                    try
                    {
                        if (Aek3x1gV.ContainsKey("ᴁ Current Table"))
                        {
                            await AeQj4xv(cts);
                        }
                    }
                    catch (Exception ex)
                    {
                        AeQWB5k();
                        string message = ex?.Message;
                        if (message != null && message.Contains(raldaDex.g[490]))
                        {
                            message = "!Exception " + raldaDex.g[508];
                        }
                        else
                        {
                            message = "!Exception " + raldaDex.g[509] + ex?.Message;
                        }
                        raldaDex.AeQb0kK(raldaDex.g[510], ex);
                        return message;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Here a message that matches neither check is returned as is, without the
                // "!Exception " prefix the inner handlers add.
                AeQWB5k();
                string message = ex?.Message;
                if (message.Contains(raldaDex.g[490]))
                {
                    message = "!Exception " + raldaDex.g[511];
                }
                else if (message.Contains(raldaDex.g[512]))
                {
                    message = "!Exception " + raldaDex.g[513];
                }
                raldaDex.AeQb0kK(raldaDex.g[514], ex);
                return message;
            }
        }

        /// <summary>
        /// Returns the lines for the name AeK3j7zg. Ae1k7gk1w is passed on to the two lookups and
        /// is also the result when cancellation is already requested.
        /// </summary>
        private async Task<List<string>> Ae3v1yKj(string AeK3j7zg, List<string> Ae1k7gk1w, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return Ae1k7gk1w;
            // An empty or null name gives a new empty list rather than the list passed in.
            if (string.IsNullOrEmpty(AeK3j7zg)) return new List<string>();

            try
            {
                // The lookup in AeQKWj uses only the text before the first '.', so "abc.def.x" is
                // checked as "abc".
                string baseName = AeK3j7zg.Split('.')[0];

                if (AeK3j7zg == raldaDex.g[349])
                {
                    List<string> ll = new List<string>();
                    var range = this.AejbWx.Ae8j0vZ3j;
                    if (range == null) return new List<string> { raldaDex.g[350] };

                    // The range is split at its first '!'. A range without one makes the second
                    // Substring throw, and the catch at the end turns that into an empty list.
                    string addressRange = range.Substring(range.IndexOf("!") + 1);
                    string sheetName = range.Substring(0, range.IndexOf("!"));

                    string col = raldaDex.g[319];
                    string row = raldaDex.g[319];

                    // Only the address before ':' is scanned, with '$' signs skipped. Letters
                    // extend col while row is still empty, and digits extend row only while col
                    // holds one to three characters.
                    foreach (char c in addressRange)
                    {
                        if (c == ':') break;
                        if (c == '$') continue;
                        if (char.IsLetter(c) && row.Length == 0) col += c;
                        else if (char.IsDigit(c) && col.Length > 0 && col.Length < 4) row += c;
                    }

                    string topLeft = col + row;

                    // The built lines use the "set worksheet=" and "set topleftcell=" forms that
                    // AeKZ2q8 reads from a settings block.
                    ll.Add("FUNCTION " + raldaDex.g[351] + sheetName);
                    ll.Add("set worksheet=" + sheetName);
                    ll.Add("set topleftcell=" + topLeft);
                    ll.Add(raldaDex.g[336]);
                    ll.Add(raldaDex.g[337]);
                    return ll;
                }

                if (AeQKWj.Contains(baseName))
                {
                    return await Ae1k7kQ(AeK3j7zg, Ae1k7gk1w, cts);
                }

                // Only this lookup waits for raldaDex.Aek3zyz; the special name and the AeQKWj
                // path return without waiting.
                if (!raldaDex.AexVY1g)
                    await raldaDex.Aek3zyz;

                return await Aex3by(AeK3j7zg, Ae1k7gk1w, cts);
            }
            catch
            {
            }
            // Any exception from the paths above ends here and yields an empty list.
            return new List<string>();
        }
    }
}
