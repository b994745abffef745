/*
 * Runs a stored list of line batches step by step and resets that run. AeeO keeps its position in
 * Ae7yxZ and runs each batch from there through a chosen target with Ae6qq6kK. When batch 0 holds
 * settings lines, it first fetches a table through an AekzgB connection and exposes the table's
 * first rows as named values in Ae4j2gQw and Ae9k1x9g8b. After the batches it calls Ae1qB3vj or
 * Ae8qJ9xj, depending on the last line queued. AeJb3dh clears AeK1kzB and sets the position to -1,
 * so the next AeeO call starts over from batch 0.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Threading;
using ExcelDna.Integration;

namespace PririTia
{
    public partial class AeK2wzv : INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Returns null on success and a message string on failure; caught exceptions become
        /// strings instead of propagating. The target batch is lastBatch when it lies within range;
        /// otherwise the target is the current position. In this method the position advances only
        /// past a leading settings batch.
        /// </summary>
        public async Task<string> AeeO(CancellationTokenSource cts, int lastBatch)
        {
            // These early exits return null, the same value as a successful run, so a caller
            // cannot tell them apart by the result alone.
            if (cts.IsCancellationRequested) return null;
            if (AeJ7wgb == null || AeJ7wgb.Count == 0) return null;
            if (!Ae1v2qYk.Aex8z7j2z(raldaDex.AeXqbw)) return null;

            // Waits on raldaDex.AekzbG before any state is read whenever raldaDex.AeX4vyY is
            // false.
            if (!raldaDex.AeX4vyY)
            {
                await raldaDex.AekzbG;
            }

            try
            {
                // A position of -1 (set by AeJb3dh and by the end-of-list branch below) or a false
                // AeK1kzB restarts from batch 0 with Ae4j2gQw emptied and AeJg2jX called.
                if (!AeK1kzB || Ae7yxZ == -1)
                {
                    Ae7yxZ = 0;
                    Ae4j2gQw.Clear();
                    AeJg2jX();
                }

                // i ends up as the inclusive index of the last batch to run.
                int i = AeJ7wgb.Count;
                if (lastBatch >= 0 && lastBatch < i)
                    i = lastBatch;

                // For example, with 3 batches, position 1 and lastBatch 7, i becomes 3 and then 1,
                // so only batch 1 runs. A lastBatch before the position starts over from batch 0.
                if (i >= AeJ7wgb.Count) i = Ae7yxZ;
                if (i < Ae7yxZ)
                {
                    Ae7yxZ = 0;
                    Ae4j2gQw.Clear();
                    AeJg2jX();
                }

                // Reached when the position is at or past the end, e.g. 3 batches and position 3;
                // then i = 3 > 2, the position becomes -1 so the next call restarts, and g[505] is
                // returned.
                if (i > AeJ7wgb.Count - 1)
                {
                    Ae7yxZ = -1;
                    return raldaDex.g[505];
                }

                // Holds the last line of the last non-empty batch queued; after the run it chooses
                // between Ae1qB3vj and Ae8qJ9xj.
                string sqlCore = null;

                // Taken only at the start (position 0 or below) when the first line of batch 0
                // contains g[351]; batch 0 is then read as settings lines and is not run as a
                // batch.
                if (Ae7yxZ < 1 && AeJ7wgb.Count > 0 && AeJ7wgb[0] != null && AeJ7wgb[0].Count > 0 && 
                    AeJ7wgb[0][0] != null && AeJ7wgb[0][0].Contains(raldaDex.g[351]))
                {
                    try
                    {
                        // The value is discarded; an exception from this read is handled by the
                        // catch of this branch.
                        _ = AeJ4byK.Ae6jkWV;
                        string cWorksheet = null, cAddress = null, cConn = AeJ4jyX, tableName = null, tTLC = null, tOutput = null;
                        int xRows = 1;
                        bool clrTbl = false, overwSht = false, hideAll = false;
                        
                        // A setting's value is the trimmed text after the first '=', and prefixes
                        // match ignoring case. The connection and worksheet lines end with
                        // continue, the rest form an else-if chain, and the worksheet value is
                        // passed through Ae9vY5b. A row count that fails to parse leaves 0 and,
                        // like any value below 1, becomes 1.
                        foreach (string cLine in AeJ7wgb[0])
                        {
                            if (string.IsNullOrEmpty(cLine)) continue;
                            if (cLine.StartsWith(raldaDex.g[479], StringComparison.OrdinalIgnoreCase)) { cConn = cLine.Substring(cLine.IndexOf('=') + 1).Trim(); continue; }
                            if (cLine.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase)) { cWorksheet = cLine.Substring(cLine.IndexOf('=') + 1).Trim(); cWorksheet = await Ae9vY5b(cWorksheet, cts); continue; }
                            if (cLine.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase)) tTLC = cLine.Substring(cLine.IndexOf('=') + 1).Trim().ToUpper();
                            else if (cLine.StartsWith(raldaDex.g[480], StringComparison.OrdinalIgnoreCase)) tOutput = cLine.Substring(cLine.IndexOf('=') + 1).Trim().ToUpper();
                            else if (cLine.StartsWith(raldaDex.g[481], StringComparison.OrdinalIgnoreCase))
                            { int.TryParse(cLine.Substring(cLine.IndexOf('=') + 1).Trim(), out xRows); if (xRows < 1) xRows = 1; }
                            else if (cLine.StartsWith(raldaDex.g[482], StringComparison.OrdinalIgnoreCase)) cAddress = cLine.Substring(cLine.IndexOf('=') + 1).Trim();
                            else if (cLine.StartsWith(raldaDex.g[506], StringComparison.OrdinalIgnoreCase)) clrTbl = true;
                            else if (cLine.StartsWith(raldaDex.g[484], StringComparison.OrdinalIgnoreCase)) overwSht = true;
                        }
                        // Moves past batch 0 so the settings lines are not queued with the batches
                        // below.
                        if (Ae7yxZ < AeJ7wgb.Count) Ae7yxZ++;
                        if (!string.IsNullOrEmpty(cAddress)) await AeJ4byK.Ae0qg3kK(cAddress, clrTbl, overwSht, cts);

                        string cfgErrorString = null;
                        aeTable rTable = new(this);

                        try
                        {
                            AekzgB cWorkingConn = AeJ4byK;
                            // A connection line that differs from AeJ4jyX gets its own AekzgB
                            // built from AeJ4byK's AevQ4w1y and Ae1k3zYQ; a non-null string from
                            // either setup call is returned unchanged.
                            if (cConn != AeJ4jyX)
                            {
                                cWorkingConn = new(this, AeJ4byK.AevQ4w1y, AeJ4byK.Ae1k3zYQ, cConn);
                                raldaDex.Ae1v2qYk.AeJY4zk(raldaDex.g[101]);
                                if ((cfgErrorString = await cWorkingConn.Aek1vWv(false, cts)) != null) return cfgErrorString;
                                if ((cfgErrorString = await cWorkingConn.Ae2jZjb(cts)) != null) return cfgErrorString;
                            }
                            if (cWorkingConn == null)
                            {
                                cfgErrorString = raldaDex.g[486] + cConn;
                                return cfgErrorString;
                            }

                            // A null table from AeQ9xJY ends the call with g[487]; when AeQgJ4j is
                            // true, AeKZY is then awaited on that connection.
                            if ((rTable = await cWorkingConn.AeQ9xJY(cWorksheet, tTLC, tOutput, false, hideAll, cts)) == null) return raldaDex.g[487];
                            if (cWorkingConn.AeQgJ4j)
                            {
                                await cWorkingConn.AeKZY(cts);
                                cWorkingConn = null;
                            }
                            cWorkingConn = null;
                        }
                        catch { throw; }

                        // xCurRow is 0 here, so only the table's first xRows rows feed the
                        // variables.
                        int xApiTotRows = rTable.Ae4kk8zX, xCurRow = 0;
                        AeqwvZ();
                        int xApiTotCols = rTable.AeJ1bY3z.Count;
                        // Each column stores up to xRows values under "ᴁ" plus its name from
                        // Ae8kjJ5z, replacing an existing key. With xRows 2, a 5-row table gives
                        // rows 0 and 1, a 1-row table gives one value, and an empty table gives
                        // empty lists.
                        for (int c = 0; c < xApiTotCols; c++)
                        {
                            string[] xApiCol = rTable.Aejywx(c);
                            List<string> xSubList = new();
                            for (int r = 0; r < xRows && (xCurRow + r) < xApiTotRows; r++) xSubList.Add(xApiCol[xCurRow + r]);
                            string fixedApiColName = rTable.Ae8kjJ5z(c);
                            string appPreF = "ᴁ" + fixedApiColName;
                            if (Ae4j2gQw.ContainsKey(appPreF)) Ae4j2gQw.Remove(appPreF);
                            Ae4j2gQw.Add(appPreF, xSubList);
                        }
                        // Storing this slice under "ᴁ Current Table" is what makes Ae8qJ9xj run
                        // after the batches.
                        Ae9k1x9g8b["ᴁ Current Table"] = rTable.AeXZZg(xCurRow, xRows);

                        List<List<string>> xBatchToProcess = new();
                        for (int i2 = Ae7yxZ; i2 <= i; i2++)
                        {
                            List<string> theBatch = raldaDex.Clone(AeJ7wgb[i2]);
                            xBatchToProcess.Add(theBatch);
                            if (theBatch.Count > 0) sqlCore = theBatch[theBatch.Count - 1];
                        }

                        AeG(false);

                        // Batches run in order with AeG(false) after each, and the first non-empty
                        // error string ends the call. A cancellation with no error becomes g[48].
                        foreach (List<string> theBatch in xBatchToProcess)
                        {
                            string errorString = await Ae6qq6kK(theBatch, true, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(errorString)) errorString = raldaDex.g[48];
                            if (!string.IsNullOrEmpty(errorString)) return errorString;
                            AeG(false);
                        }

                        AeG(false);
                        xCurRow += xApiTotRows;

                        cAddress = null; cConn = null; cWorksheet = null; tTLC = null; tOutput = null; rTable = null;
                    }
                    catch (Exception e)
                    {
                        // Errors here are logged through AeqBxv and returned with the "!Exception
                        // " prefix; a message containing g[497] is replaced by a fixed one.
                        AeqwvZ();
                        AeG(false);
                        raldaDex.AeqBxv(raldaDex.g[507], e);
                        string msg = "!Exception " + raldaDex.g[508] + e?.Message;
                        if (msg.Contains(raldaDex.g[497])) msg = "!Exception " + raldaDex.g[509];
                        return msg;
                    }
                }
                else
                {
                    try
                    {
                        List<List<string>> xBatchToProcess = new();
                        for (int i2 = Ae7yxZ; i2 <= i; i2++)
                        {
                            // Null batches and indices past the end are skipped instead of
                            // failing.
                            if (i2 >= AeJ7wgb.Count || AeJ7wgb[i2] == null) continue;
                            List<string> theBatch = raldaDex.Clone(AeJ7wgb[i2]);
                            xBatchToProcess.Add(theBatch);
                            if (theBatch.Count > 0) sqlCore = theBatch[theBatch.Count - 1];
                        }
                        
                        AeG(false);

                        foreach (List<string> theBatch in xBatchToProcess)
                        {
                            string errorString = await Ae6qq6kK(theBatch, true, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(errorString)) errorString = raldaDex.g[48];
                            if (!string.IsNullOrEmpty(errorString)) return errorString;
                            AeG(false);
                        }
                    }
                    catch (Exception e)
                    {
                        AeqwvZ();
                        AeG(false);
                        raldaDex.AeqBxv(raldaDex.g[510], e);
                        string msg = "!Exception " + raldaDex.g[511] + e?.Message;
                        if (msg.Contains(raldaDex.g[497])) msg = "!Exception " + raldaDex.g[512];
                        return msg;
                    }
                }

                Ae5q7kx();
                AeG(false);

                // A last line starting with g[513], g[514] or g[515] (ignoring case) leads to
                // Ae1qB3vj. Otherwise Ae8qJ9xj runs only if "ᴁ Current Table" is present, and its
                // exceptions are turned into "!Exception " messages.
                if (!string.IsNullOrEmpty(sqlCore) && (sqlCore.StartsWith(raldaDex.g[513], StringComparison.OrdinalIgnoreCase) ||
                    sqlCore.StartsWith(raldaDex.g[514], StringComparison.OrdinalIgnoreCase) ||
                    sqlCore.StartsWith(raldaDex.g[515], StringComparison.OrdinalIgnoreCase)))
                {
                    await Ae1qB3vj(cts);
                }
                else
                {
                    try
                    {
                        if (Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
                            await Ae8qJ9xj(cts);
                    }
                    catch (Exception e)
                    {
                        AeqwvZ();
                        string msg = e?.Message;
                        
                        if (msg != null && msg.Contains(raldaDex.g[497])) msg = "!Exception " + raldaDex.g[516];
                        else msg = "!Exception " + raldaDex.g[517] + e?.Message;
                        
                        raldaDex.AeqBxv(raldaDex.g[518], e);
                        return msg;
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                // Messages containing g[497] or g[520] map to fixed texts; any other message is
                // returned as raised, without the "!Exception " prefix.
                AeqwvZ();
                string eMsg = e?.Message;
                if (eMsg.Contains(raldaDex.g[497])) eMsg = "!Exception " + raldaDex.g[519];
                else if (eMsg.Contains(raldaDex.g[520])) eMsg = "!Exception " + raldaDex.g[521];

                raldaDex.AeqBxv(raldaDex.g[522], e);
                return eMsg;
            }
        }

        /// <summary>
        /// Reports g[147] through AeV8qY and stops when AeGQ is empty. Otherwise it clears the
        /// message, passes AeJqZj to AeJ4byK.AeQZQ9x, runs Ae1qB3vj, waits on raldaDex.AekzbG if
        /// needed, and then calls Aeq0xQ8x.
        /// </summary>
        public async Task AeJb3dh(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;

            if (string.IsNullOrEmpty(AeGQ))
            {
                AeV8qY(raldaDex.g[147]);
                return;
            }

            // With AeK1kzB false, the next AeeO call resets its position and variables before
            // running.
            AeK1kzB = false;
            AeV8qY(string.Empty);

            await AeJ4byK.AeQZQ9x(AeJqZj, cts);
            await Ae1qB3vj(cts);

            if (!raldaDex.AeX4vyY) await raldaDex.AekzbG;
            Aeq0xQ8x(AeJqZj);
            // Setting -1 last makes the next AeeO call restart from batch 0 even if AeK1kzB is set
            // true again in between.
            Ae7yxZ = -1;
        }

        #endregion // Methods
    }
}
