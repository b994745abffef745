/*
 * Runs a stored list of steps (AeJW1ww, one list of strings per step) up to a chosen index, and
 * Aeyjw is the cursor of the next step to run. When the first cell of the first step contains the
 * marker raldaDex.g[350], that step is read as settings instead of being run. The settings pick a
 * worksheet, a cell range and a workbook handle, a table is loaded through AekZWy, and each table
 * row is stored in AejGqZ before the remaining steps run. Every step goes through Ae1q1q8kz, with
 * Ae9g(false) called between steps, and the first error string stops the run and is returned. Once
 * all steps pass, results are shown through Ae7qB8ky or Aeqjj1w, and Aer0kzbQE refreshes the same
 * views outside a run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.Diagrams;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Maps;
using Syncfusion.Blazor.Kanban.Internal;
using System.Web;
using System.Reflection.Metadata;
using Syncfusion.Blazor.DocumentEditor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.Threading;
using System.ComponentModel;
using Syncfusion.Blazor.TreeGrid.Internal;
using Syncfusion.Blazor.TreeGrid;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null when the run finishes or is skipped, and an error text otherwise. Most
        /// failures come back as strings beginning with "!Exception" instead of being thrown, so
        /// callers must test the result rather than catch.
        /// </summary>
        public async Task<string> Aek4zjzvm(int targetIndex, CancellationTokenSource cts)
        {
            // A cancellation requested before the call returns null before any cursor or table
            // state is touched.
            if (cts.IsCancellationRequested)
                return null;

            // An empty or null step list, or a false answer from AevQbV.Ae7x2zq5j, ends the call
            // with null, which is the same result as a successful run.
            if (AeJW1ww == null || AeJW1ww.Count == 0 || !AevQbV.Ae7x2zq5j(raldaDex.Ae0x4q8vG))
                return null;

            // When AeXVb0y is not yet set, this waits for raldaDex's pending task, so the steps
            // below start only after it completes.
            if (!raldaDex.AeXVb0y)
                await raldaDex.Aekz3bz;

            string lastStep = null;

            try
            {
                // A cursor of -1, which is set below once the cursor has passed the last step, or
                // a false AeKxGB restarts from step 0 with AejGqZ cleared and Ae3j0gQV called.
                if (!AeKxGB || Aeyjw == -1)
                {
                    Aeyjw = 0;
                    AejGqZ.Clear();
                    Ae3j0gQV();
                }

                // A target within [0, Count) becomes the end. Any other target ends the run at
                // Aeyjw, so only one step runs. With Count=5 and Aeyjw=2, target 3 runs steps
                // 2..3, target 7 runs only step 2, and target 1 starts over and runs steps 0..1.
                int endIndex = AeJW1ww.Count;
                if (targetIndex >= 0 && targetIndex < endIndex)
                    endIndex = targetIndex;

                if (endIndex >= AeJW1ww.Count)
                    endIndex = Aeyjw;

                // The run cannot resume backwards, so an earlier end index puts the cursor back to
                // 0 and resets the state the same way as above before running up to endIndex.
                if (endIndex < Aeyjw)
                {
                    Aeyjw = 0;
                    AejGqZ.Clear();
                    Ae3j0gQV();
                }

                // endIndex lands past the last step only when it came from a cursor already at
                // Count, for example Count=5, Aeyjw=5 and target 7. The cursor then becomes -1 so
                // the next call starts over, and g[501] is returned.
                if (endIndex > AeJW1ww.Count - 1)
                {
                    Aeyjw = -1;
                    return raldaDex.g[501];
                }

                // The settings branch is taken only while the cursor is below 1, so a run resumed
                // from a later step skips both the settings and the table load.
                if (Aeyjw < 1 && AeJW1ww.Count > 0 && AeJW1ww[0] != null && AeJW1ww[0].Count > 0 && AeJW1ww[0][0] != null && AeJW1ww[0][0].Contains(raldaDex.g[350]))
                {
                    try
                    {
                        // Reading this property dereferences Ae0j7bb4y, so a null there throws
                        // here, and the catch below returns it as an error before any setting is
                        // read.
                        _ = Ae0j7bb4y.AeJkW2z;

                        string worksheetName = null;
                        string distinctCell = null;
                        string handleExists = AeJJB5g;
                        string topLeftCell = null;
                        string bottomRightCell = null;
                        int startStep = 1;
                        bool doSelect = false;
                        bool hideRibbon = false;
                        bool zoom = false;

                        // Each non-empty cell is matched by prefix, ignoring case, and its value
                        // is the trimmed text after the first '='. A cell matching none of the
                        // prefixes is ignored, and a later cell with the same prefix overwrites an
                        // earlier one.
                        foreach (string c in AeJW1ww[0])
                        {
                            if (string.IsNullOrEmpty(c))
                                continue;

                            if (c.StartsWith(raldaDex.g[478], StringComparison.OrdinalIgnoreCase))
                            {
                                //allow the Run: to override the runtime target workbook name
                                handleExists = c.Substring(c.IndexOf('=') + 1).Trim();
                            }
                            else if (c.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                            {
                                worksheetName = c.Substring(c.IndexOf('=') + 1).Trim();
                                // The raw sheet name is passed through AeVyV, and its result
                                // replaces it.
                                worksheetName = await AeVyV(worksheetName, cts);
                            }
                            else if (c.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                            {
                                topLeftCell = c.Substring(c.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (c.StartsWith(raldaDex.g[479], StringComparison.OrdinalIgnoreCase))
                            {
                                bottomRightCell = c.Substring(c.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (c.StartsWith(raldaDex.g[480], StringComparison.OrdinalIgnoreCase))
                            {
                                // A value that does not parse leaves startStep at 0, and the next
                                // check raises that to 1, as it does any negative number.
                                int.TryParse(c.Substring(c.IndexOf('=') + 1).Trim(), out startStep);
                                if (startStep < 1)
                                    startStep = 1;
                            }
                            else if (c.StartsWith(raldaDex.g[481], StringComparison.OrdinalIgnoreCase))
                            {
                                distinctCell = c.Substring(c.IndexOf('=') + 1).Trim();
                            }
                            else if (c.StartsWith(raldaDex.g[502], StringComparison.OrdinalIgnoreCase))
                            {
                                doSelect = true;
                            }
                            else if (c.StartsWith(raldaDex.g[483], StringComparison.OrdinalIgnoreCase))
                            {
                                hideRibbon = true;
                            }
                        }
                        // Moves the cursor past the settings step so it is not run as an ordinary
                        // step. With target 0 the step loop below then runs nothing, since it
                        // would go from 1 to 0.
                        if (Aeyjw < AeJW1ww.Count)
                            Aeyjw++;

                        // When a distinct cell is given, it goes to Ae0j7bb4y.AeQGx6g with the
                        // select and ribbon flags before any table is read.
                        if (!string.IsNullOrEmpty(distinctCell))
                            await Ae0j7bb4y.AeQGx6g(distinctCell, doSelect, hideRibbon, cts);

                        string errorMsg = null;
                        aeTable table = new aeTable(this);

                        // An exception in this block is passed on to the catch below, which
                        // ends the run. Returned error strings also end the run.
                        try
                        {
                            AekZWy hq = Ae0j7bb4y;

                            // A Run: value that differs from the current handle name AeJJB5g opens
                            // a separate AekZWy for that workbook. If either of its two setup
                            // calls returns text, the run ends with that text.
                            if (handleExists != AeJJB5g)
                            {
                                hq = new AekZWy(this, Ae0j7bb4y.AevQyW, Ae0j7bb4y.AekZ7bj, handleExists);
                                raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[101]);
                                if ((errorMsg = await hq.Aekv4y7v(false, cts)) != null)
                                    return errorMsg;
                                if ((errorMsg = await hq.Ae0jZ3j2q(cts)) != null)
                                    return errorMsg;
                            }

                            if (hq == null)
                                return $"{raldaDex.g[485]}{handleExists}";

                            // The table is read from the chosen worksheet and corner cells, and a
                            // null table ends the run with g[486].
                            table = await hq.Ae4qxjx(worksheetName, topLeftCell, bottomRightCell, false, zoom, cts);
                            if (table == null)
                                return raldaDex.g[486];
                            // When hq reports Ae7qGQY, it is passed to Aek7zb once the table has
                            // been read.
                            if (hq.Ae7qGQY)
                            {
                                await hq.Aek7zb(cts);
                                hq = null;
                            }
                            hq = null;
                        }
                        catch { throw; }

                        int stepIndex = table.AekXg1x;
                        int stepCount = 0;

                        Aeq3w7k9b();

                        int rowCount = table.Ae3j9bbx.Count;
                        for (int i = 0; i < rowCount; i++)
                        {
                            string[] row = table.AeJyYV(i);
                            List<string> rowData = new List<string>();
                            // Takes at most startStep cells from the start of each row, and never
                            // more than table.AekXg1x of them. With startStep=3 and AekXg1x=2, a
                            // row keeps only row[0] and row[1].
                            for (int j = 0; j < startStep && stepCount + j < stepIndex; j++)
                                rowData.Add(row[stepCount + j]);

                            // Each row is keyed by "ᴁ" plus table.Ae7kjqQ(i). A key already
                            // present, from an earlier run or an earlier row, is removed first, so
                            // Add cannot throw and the latest row wins.
                            string name2 = $"ᴁ{table.Ae7kjqQ(i)}";
                            if (AejGqZ.ContainsKey(name2))
                                AejGqZ.Remove(name2);
                            AejGqZ.Add(name2, rowData);
                        }
                        // This entry is what later lets Aeqjj1w run after the steps finish.
                        AeKXw1b["ᴁ Current Table"] = table.AeX0zzq(stepCount, startStep);

                        List<List<string>> steps = new List<List<string>>();
                        // Collects every step from the cursor to endIndex inclusive. lastStep
                        // keeps the final cell of the last non-empty step, and that cell later
                        // decides how results are shown.
                        for (int i = Aeyjw; i <= endIndex; i++)
                        {
                            List<string> ss = raldaDex.Clone(AeJW1ww[i]);
                            steps.Add(ss);
                            if (ss.Count > 0)
                                lastStep = ss[ss.Count - 1];
                        }

                        Ae9g(false);

                        foreach (List<string> step in steps)
                        {
                            errorMsg = await Ae1q1q8kz(step, true, cts);

                            // A cancellation that leaves no error text is turned into g[48], so
                            // the run still stops and reports it.
                            if (cts.IsCancellationRequested && String.IsNullOrEmpty(errorMsg))
                                errorMsg = raldaDex.g[48];

                            // The first failing step returns at once, so the later steps and the
                            // display calls after the branches are not reached.
                            if (!string.IsNullOrEmpty(errorMsg))
                                return errorMsg;

                            Ae9g(false);
                        }

                        Ae9g(false);

                        stepCount = stepCount + stepIndex;

                        worksheetName = null;
                        distinctCell = null;
                        handleExists = null;
                        topLeftCell = null;
                        bottomRightCell = null;
                        table = null;
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the table load, including those passed on by the rethrow
                        // above, are logged through AeQbx0z and returned as "!Exception" text. A
                        // message containing g[494] is replaced by a fixed text instead of the raw
                        // message.
                        Aeq3w7k9b();

                        Ae9g(false);

                        raldaDex.AeQbx0z(raldaDex.g[503], ex);

                        string msg2 = $"!Exception {raldaDex.g[504]}{ex?.Message}";
                        if (msg2.Contains(raldaDex.g[494]))
                            msg2 = $"!Exception {raldaDex.g[505]}";

                        return msg2;
                    }
                }
                else
                {
                    try
                    {
                        List<List<string>> steps = new List<List<string>>();
                        // This branch runs when there is no settings step or the cursor is already
                        // past it. Null steps are skipped instead of being passed to Ae1q1q8kz.
                        for (int i = Aeyjw; i <= endIndex; i++)
                        {
                            // Safety check to ensure we don't go out of bounds
                            if (i < AeJW1ww.Count && AeJW1ww[i] != null)
                            {
                                List<string> ss = raldaDex.Clone(AeJW1ww[i]);
                                steps.Add(ss);
                                if (ss.Count > 0)
                                    lastStep = ss[ss.Count - 1];
                            }
                        }

                        Ae9g(false);

                        foreach (List<string> step in steps)
                        {
                            string errorMsg = await Ae1q1q8kz(step, true, cts);

                            if (cts.IsCancellationRequested && String.IsNullOrEmpty(errorMsg))
                                errorMsg = raldaDex.g[48];

                            if (!string.IsNullOrEmpty(errorMsg))
                                return errorMsg;

                            Ae9g(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        Aeq3w7k9b();

                        Ae9g(false);

                        raldaDex.AeQbx0z(raldaDex.g[506], ex);

                        string msg2 = $"!Exception {raldaDex.g[507]}{ex?.Message}";
                        if (msg2.Contains(raldaDex.g[494]))
                            msg2 = $"!Exception {raldaDex.g[508]}";

                        return msg2;
                    }
                }

                // This point is reached only when every step returned no error.
                AeQkx();

                Ae9g(false);

                //if the last step is step results...show them
                if (!string.IsNullOrEmpty(lastStep) && (lastStep.StartsWith(raldaDex.g[509], StringComparison.OrdinalIgnoreCase)
                    || lastStep.StartsWith(raldaDex.g[510], StringComparison.OrdinalIgnoreCase)
                    || lastStep.StartsWith(raldaDex.g[511], StringComparison.OrdinalIgnoreCase)))
                {
                    await Ae7qB8ky(cts);
                }
                else
                {
                    try
                    {
                        // Without the table entry in AeKXw1b, no view is refreshed. A failure here
                        // is logged and returned like the ones above.
                        if (AeKXw1b.ContainsKey("ᴁ Current Table"))
                            await Aeqjj1w(cts);
                    }
                    catch (Exception ex)
                    {
                        Aeq3w7k9b();

                        string msg2 = ex?.Message;
                        if (msg2 != null && msg2.Contains(raldaDex.g[494]))
                        {
                            msg2 = $"!Exception {raldaDex.g[512]}";
                        }
                        else
                        {
                            msg2 = $"!Exception {raldaDex.g[513]}{ex?.Message}";
                        }

                        raldaDex.AeQbx0z(raldaDex.g[514], ex);
                        return msg2;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                Aeq3w7k9b();

                // Catches anything thrown outside the inner handlers, such as by Ae3j0gQV, AeQkx
                // or Ae7qB8ky. Unlike the inner handlers, a message matching neither g[494] nor
                // g[516] is returned as it is, without the "!Exception" prefix.
                string msg = ex?.Message;
                if (msg.Contains(raldaDex.g[494]))
                {
                    msg = $"!Exception {raldaDex.g[515]}";
                }
                else if (msg.Contains(raldaDex.g[516]))
                {
                    msg = $"!Exception {raldaDex.g[517]}";
                }
                raldaDex.AeQbx0z(raldaDex.g[518], ex);

                return msg;
            }
        }

        /// <summary>
        /// Returns false only when cancellation was already requested. Otherwise it refreshes and
        /// returns true, whatever the awaited calls do.
        /// </summary>
        public async Task<bool> Aer0kzbQE (CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return false;

            // On the "ᴁ Step Results" sheet only Aeqjj1w is called, without waiting for raldaDex.
            if (SelectedSheet == "ᴁ Step Results")
            {
                await Aeqjj1w(cts);
            }
            else
            {
                if (!raldaDex.AeXVb0y)
                    await raldaDex.Aekz3bz;

                // The workbook calls are skipped when Ae0j7bb4y or its AeJkW2z is null, and
                // Aejz7y6v(true) runs before AeBjb(null).
                if (Ae0j7bb4y?.AeJkW2z != null)
                {
                    await Ae0j7bb4y.Aejz7y6v(true, cts);
                    await Ae0j7bb4y.AeBjb(null, cts);
                }
            }

            return true;
        }
    }
}
