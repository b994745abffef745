/*
 * Runs three user-triggered workflows and one helper on this partial class. Each workflow first
 * checks cancellation and requires AeGQ to be non-empty; if AeGQ is empty it passes
 * raldaDex.g[147] to AeV8qY and stops. Between steps the code waits on raldaDex.AekzbG whenever
 * raldaDex.AeX4vyY is false, and each workflow ends by calling Aez. The workflows share the fields
 * AeK1kzB, Ae7yxZ and Ae6j3zg3q. AenpIs builds a list of string groups from AeJ7wgb and parsed
 * text, and hands that list to AeJ4byK only when the parsed text added groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.raldaDex;

namespace PririTia;
public partial class AeK2wzv : INotifyPropertyChanged
{
    #region Methods.......................................................
    /// <summary>
    /// Handles a single index: it takes the index from Aey(), uses Ae7yxZ when Aey returns -1,
    /// awaits AeJJV and reports the result through AeV8qY. The early returns come before the try,
    /// so they skip the finally block and do not call Aez.
    /// </summary>
    public async Task AeyProcessAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) { return; }

        if (string.IsNullOrEmpty(AeGQ))
        {
            AeV8qY(raldaDex.g[147]);
            return;
        }
        // This workflow sets AeK1kzB to true, while AeyDebugAsync and AeyAskSelectedAsync set it
        // to false.
        AeK1kzB = true;
        await Task.Delay(45);
        if (!raldaDex.AeX4vyY)
        {
            await raldaDex.AekzbG;
        }

        try
        {
            // A leading '!' in Ae8xY0z resets Ae7yxZ to -1, so the fallback below also yields -1
            // unless Aey returns some other value.
            if (!string.IsNullOrEmpty(Ae8xY0z) && Ae8xY0z.StartsWith(char.ToString('!'))) { Ae7yxZ = -1; }
            AeV8qY(Aevkvx);
            if (!raldaDex.AeX4vyY)
            {
                await raldaDex.AekzbG;
            }

            int selectedquestion = Aey();
            if (selectedquestion == -1)
            {
                selectedquestion = Ae7yxZ;
            }
            await Task.Delay(45);
            string msg = null;
            try
            {
                // Any exception from AeJJV is swallowed and leaves msg null, which shows g[109]. A
                // cancelled run with an empty result shows g[48] instead.
                msg = await AeJJV(selectedquestion, cts);
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(msg))
                {
                    msg = raldaDex.g[48];
                }
            }
            catch { }

            if (string.IsNullOrEmpty(msg))
            {
                AeV8qY(raldaDex.g[109]);
            }
            else
            {
                AeV8qY(msg);
            }

            if (!raldaDex.AeX4vyY)
            {
                await raldaDex.AekzbG;
            }

            AeJ();
            // Ae6j3zg3q collects messages across calls. It is sent as an array to AeQ6wkQ with
            // g[148] and then cleared, so the next run starts empty.
            if (!string.IsNullOrEmpty(msg)) { Ae6j3zg3q.Add(msg); }
            raldaDex.AeQ6wkQ(raldaDex.g[148], Ae6j3zg3q?.ToArray());
            Ae6j3zg3q.Clear();
            msg = null;
        }
        finally
        {
            // The finally block runs AeqYv3k and Aez even when a step in the try block throws.
            await raldaDex.AeqYv3k();
            if (!raldaDex.AeX4vyY)
            {
                await raldaDex.AekzbG;
            }

            Aez();
        }
    }

    public async Task AeyDebugAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) { return; }

        if (string.IsNullOrEmpty(AeGQ))
        {
            AeV8qY(raldaDex.g[147]);
            return;
        }

        if (!raldaDex.AeX4vyY)
        {
            await raldaDex.AekzbG;
        }

        AeK1kzB = false;
        AeV8qY(string.Empty);
        List<int> selectedquestions = Ae4qQ();

        // After AekJ returns, the returned indices are marked as selected again in Aeqz6kj.
        List<int> lastselectedquestions = await AekJ(selectedquestions, cts);
        Ae7yxZ = -1;
        try
        {
            foreach (int item in lastselectedquestions)
            {
                // Indices at or beyond Count are skipped. Any exception ends the remaining marking
                // without propagating.
                if (item < Aeqz6kj.Count) { Aeqz6kj[item].IsSelected = true; }
            }
        }
        catch { }

        await Ae1qB3vj(cts);
        if (!raldaDex.AeX4vyY)
        {
            await raldaDex.AekzbG;
        }

        Aez();
    }

    /// <summary>
    /// Returns null when AeJ4byK received an extended list, and g[163] when nothing was added.
    /// </summary>
    public async Task<string> AenpIs(List<int> Ae3vZ3gG, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) { return null; }
        if (!raldaDex.AeX4vyY)
        {
            await raldaDex.AekzbG;
        }
        List<List<string>> aeqQ = new List<List<string>>();
        // This stays -1 when Ae3vZ3gG is empty, so every entry is copied up front and the trailing
        // section below adds nothing.
        int lastselectedquestion = -1;

        // ADD ALL PREVIOUS QUESTIONS
        if (AeJ7wgb.Count > 0 && Ae3vZ3gG.Count.Equals(0))
        {
            aeqQ = new List<List<string>>();

            for (int i = 0; i < AeJ7wgb.Count; i++)
            {
                aeqQ.Add(raldaDex.Clone(AeJ7wgb[i]));
            }
        }
        else if (AeJ7wgb.Count > 0)
        {
            // The highest selected index sets the insertion point. For example, with 5 entries and
            // Ae3vZ3gG = [1, 3], entries 0 to 3 are copied here, parsed groups follow, and entry 4
            // is appended last.
            lastselectedquestion = Ae3vZ3gG[0];
            foreach (int item in Ae3vZ3gG)
            {
                if (item > lastselectedquestion) { lastselectedquestion = item; }
            }

            // An index past the end, such as [9] with 5 entries, is clamped to 4, so all entries
            // come first.
            if (lastselectedquestion >= AeJ7wgb.Count) { lastselectedquestion = AeJ7wgb.Count - 1; }
            for (int i = 0; i <= lastselectedquestion; i++)
            {
                aeqQ.Add(raldaDex.Clone(AeJ7wgb[i]));
            }
        }

        // ADD ANY UPLOADED QUESTIONS
        if (raldaDex.Aeqkj3g())
        {
            string exceldnaquestions = await raldaDex.Ae6qkX5z(cts);
            if (!raldaDex.AeX4vyY)
            {
                await raldaDex.AekzbG;
            }

            if (!string.IsNullOrEmpty(exceldnaquestions))
            {
                string[] lines = exceldnaquestions.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                // Text is parsed only when it has a first line equal to g[161] and at least one
                // more line. Otherwise no groups are added.
                if (lines.Length > 1 && ((lines[0] ?? "") == raldaDex.g[161]))
                {
                    List<string> subsetquestions = new List<string>();
                    bool functionStarted = false;

                    for (int i = 1; i < lines.Length; i++)
                    {
                        string line = lines[i] ?? "";
                        if (!string.IsNullOrEmpty(line))
                        {
                            // Literal backslash-r-backslash-n sequences in a line become real line
                            // breaks.
                            line = line.Replace("\\r\\n", Environment.NewLine);
                            // A "FUNCTION " line opens a group that collects the following lines.
                            // It is closed by a line starting with g[162], or by the next
                            // "FUNCTION " line, which also starts a new group. Outside a function,
                            // each line is its own group. For example, "A", "FUNCTION f", "x",
                            // "FUNCTION g", "y" yields ["A"], ["FUNCTION f","x"] and ["FUNCTION
                            // g","y"].
                            if (functionStarted)
                            {
                                if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                {
                                    // start a new question while we already have accumulating function lines
                                    aeqQ.Add(subsetquestions);
                                    subsetquestions = new List<string>();
                                    subsetquestions.Add(line);
                                }
                                else if (line.StartsWith(raldaDex.g[162], StringComparison.OrdinalIgnoreCase))
                                {
                                    subsetquestions.Add(line);
                                    aeqQ.Add(subsetquestions);
                                    subsetquestions = new List<string>();
                                    functionStarted = false;
                                }
                                else
                                {
                                    subsetquestions.Add(line);
                                }
                            }
                            else
                            {
                                if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                {
                                    functionStarted = true;
                                    subsetquestions.Add(line);
                                }
                                else
                                {
                                    subsetquestions.Add(line);
                                    aeqQ.Add(subsetquestions);
                                    subsetquestions = new List<string>();
                                }
                            }
                        }
                    }
                    // An unclosed function group, or any leftover group, is still kept.
                    if (subsetquestions.Count > 0) { aeqQ.Add(subsetquestions); }
                }
            }
            // Ae7qYb6v runs whenever Aeqkj3g is true, even if the text was empty or failed the
            // header check.
            await raldaDex.Ae7qYb6v(cts);
            if (!raldaDex.AeX4vyY)
            {
                await raldaDex.AekzbG;
            }
        }

        // ADD NEXT QUESTIONS
        if (AeJ7wgb.Count > 0 && lastselectedquestion > -1)
        {
            for (int i = lastselectedquestion + 1; i < AeJ7wgb.Count; i++)
            {
                aeqQ.Add(raldaDex.Clone(AeJ7wgb[i]));
            }
        }

        // A larger count can only come from parsed groups, because the other sections together
        // copy each AeJ7wgb entry exactly once when AeJ7wgb is non-empty.
        if (aeqQ.Count > AeJ7wgb.Count)
        {
            await AeJ4byK.AeqJ0k6z(AeJqZj, aeqQ, cts);
            await AeJ4byK.AeG0z5q(cts);
            if (!raldaDex.AeX4vyY)
            {
                await raldaDex.AekzbG;
            }

            Aeq0xQ8x(AeJqZj);
        }
        else
        {
            return raldaDex.g[163];
        }

        return null;
    }

    /// <summary>
    /// Passes the indices from Ae4qQ to Ae0bV, shows any non-empty message, then awaits Ae1qB3vj
    /// before calling Aez.
    /// </summary>
    public async Task AeyAskSelectedAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) { return; }

        if (!raldaDex.AeX4vyY)
        {
            await raldaDex.AekzbG;
        }

        if (string.IsNullOrEmpty(AeGQ))
        {
            AeV8qY(raldaDex.g[147]);
            return;
        }

        AeK1kzB = false;
        AeV8qY(string.Empty);
        List<int> selectedquestions = Ae4qQ();

        string msg = await Ae0bV(selectedquestions, cts);
        if (!raldaDex.AeX4vyY)
        {
            await raldaDex.AekzbG;
        }

        // Ae7yxZ is reset here, as in AeyDebugAsync, so a later AeyProcessAsync falls back to -1
        // unless Aey supplies an index.
        Ae7yxZ = -1;
        if (!string.IsNullOrEmpty(msg))
        {
            AeV8qY(msg);
        }

        await Ae1qB3vj(cts);
        if (!raldaDex.AeX4vyY)
        {
            await raldaDex.AekzbG;
        }

        Aez();
    }
    #endregion
}
