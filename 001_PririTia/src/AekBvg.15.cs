/*
 * Works on the entries of AeQ6zz3y that have IsSelected set, and on batches of text commands that
 * are run and then placed by option lines. Aey and AeQ2q find selected indices. Each method that
 * takes a List<int> runs only when that list carries int.MinValue as a marker, removes it, changes
 * the chosen entries and flags them IsDirty. Ae7qQj and Ae5x3v send a request, read a temporary
 * file back and pair each of its lines with one selected entry. AeKq2w and RunFunctionAsync add
 * command lists to AeGt3 or Ae6jy2gK, run them by index, then read options to choose a destination
 * and whether to save. The remaining members are bindable properties that raise PropertyChanged
 * through OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the index of the first selected entry strictly after AeYzK, or -1 when there is
        /// none. Example: AeYzK = 2 with entries 1 and 5 selected gives 5, and entry 1 is never
        /// examined; with AeYzK = -1 the scan starts at 0.
        /// </summary>
        internal int Aey()
        {
            int R = -1;
            // Any exception during the scan is swallowed. R is set only just before the break, so
            // a failure leaves the result at -1.
            try
            {
                for (int i = AeYzK + 1; i < AeQ6zz3y.Count; i++)
                {
                    if (AeQ6zz3y[i].IsSelected)
                    {
                        R = i;
                        break;
                    }
                }
            }
            catch { }
            return R;
        }

        // Index operations
        List<int> AeQ2q()
        {
            // Collects every selected index in ascending order, so callers that walk it backwards
            // visit higher indices first. The list is empty when nothing is selected.
            List<int> R = new List<int>();
            for (int i = 0; i < AeQ6zz3y.Count; i++)
            {
                if (AeQ6zz3y[i].IsSelected) R.Add(i);
            }
            return R;
        }

        /// <summary>
        /// Calls AevgfikH on each entry named in AeK6gkK, giving it the full list of selected
        /// indices. AeK6gkK is changed in place and returned, so the caller's list loses its
        /// marker.
        /// </summary>
        internal async Task<List<int>> AeBy(List<int> AeK6gkK, CancellationTokenSource cts)
        {
            // Work goes ahead only when AeC9VG8p(cts) is false and the list holds int.MinValue.
            // Otherwise the list comes back untouched, marker included.
            if (AeC9VG8p(cts) || !AeK6gkK.Contains(int.MinValue)) return AeK6gkK;
            // Remove drops only the first int.MinValue, so the indices that are left name the
            // entries to change.
            AeK6gkK.Remove(int.MinValue);
            List<int> R = AeQ2q();
            if (R.Any())
            {
                // With no entry selected, nothing else happens. Otherwise these three preparation
                // calls run, in this order, before any entry changes.
                AeC5jand(0, 0);
                await AeHrpX(raldaDex.g[186]);
                await AejV9w9q.Ae1w5fR(false, cts);
                // Walks AeK6gkK from its end. Each index must be valid in AeQ6zz3y, and each named
                // entry is flagged IsDirty.
                for (int i = AeK6gkK.Count - 1; i >=0 ; i--)
                {
                    AeQ6zz3y[AeK6gkK[i]].AevgfikH(R);
                    AeQ6zz3y[AeK6gkK[i]].IsDirty = true;
                }
                AeD0w();
            }
            return AeK6gkK;
        }

        /// <summary>
        /// Calls AeBuvp for each selected index with target AeXpgw - 1, then AefD1u on the entry at
        /// that target with the matching Ae0cL element. Unlike AeBy, the entries come from the
        /// current selection; AeK6gkK only supplies the marker.
        /// </summary>
        internal async Task<List<int>> Aekj(List<int> AeK6gkK, CancellationTokenSource cts)
        {
            if (AeC9VG8p(cts) || !AeK6gkK.Contains(int.MinValue)) return AeK6gkK;
            AeK6gkK.Remove(int.MinValue);
            List<int> R = AeQ2q();
            // Skipped when nothing is selected and also when every entry is selected. Example:
            // with 4 entries all selected, R.Count equals Count, and the list is returned with
            // only its marker removed.
            if (R.Any() && AeQ6zz3y.Count != R.Count)
            {
                AeC5jand(0, 0);
                await AeHrpX(raldaDex.g[186]);
                await AejV9w9q.Ae1w5fR(false, cts);
                //Reverse order because sorted indicies (R) should increase in index
                for (int i = R.Count - 1; i >= 0; i--)
                {
                    // R[i] and Ae0cL[i] are paired by position, so Ae0cL needs at least R.Count
                    // elements. Example: with R = [1, 4] and AeXpgw = 10, the first pass calls
                    // AeBuvp(4, 9, true) with Ae0cL[1], and the second calls AeBuvp(1, 9, true)
                    // with Ae0cL[0].
                    AeBuvp(R[i], raldaDex.AeXpgw - 1, true);
                    AefD1u(AeQ6zz3y[raldaDex.AeXpgw - 1], Ae0cL[i]);
                    AeQ6zz3y[raldaDex.AeXpgw - 1].IsDirty = true;
                }

                // Blanks the first AeKj9v element only when that list has one; an empty list is
                // left as it is.
                if (raldaDex.AevrCT.AeKj9v.Count > 0) raldaDex.AevrCT.AeKj9v[0] = string.Empty;
            }
            return AeK6gkK;
        }

        /// <summary>
        /// Asks for one value through AeqBg0z and stores it in AeWrFj of each entry named in
        /// AeK6gkK. Every path returns g[48] except one: when exactly one index remains and
        /// AeaxQX() does not start with '!', the result of AeBvbG0R is returned.
        /// </summary>
        internal async Task<string> AeBv(List<int> AeK6gkK, CancellationTokenSource cts)
        {
            if (AeC9VG8p(cts) || !AeK6gkK.Contains(int.MinValue)) return raldaDex.g[48];
            AeK6gkK.Remove(int.MinValue);
            // The call gets prompt g[328], the selected indices as strings and the sizes 400 by
            // 380. Only the first element of the reply is read.
            var R = await AeqBg0z(raldaDex.g[328], AeQ2q().Select(x=>x.ToString()).ToList(), 400f, 380f, cts);
            // A first reply that is empty, or that starts with g[184] or g[48], leaves every entry
            // unchanged, but the checks below still run.
            if (!string.IsNullOrEmpty(R[0]) && !R[0].StartsWithAny(raldaDex.g[184], raldaDex.g[48]))
            {
                string value = R[0];
                // A reply without the first character of g[261] gets g[517] put in front of it, so
                // every stored value holds that character.
                if (!value.Contains(raldaDex.g[261][0])) value = raldaDex.g[517] + value;
                for (int i = AeK6gkK.Count - 1; i >= 0; i--)
                {
                    AeQ6zz3y[AeK6gkK[i]].AeWrFj = value;
                    AeQ6zz3y[AeK6gkK[i]].IsDirty = true;
                }
                AeD0w();
            }

            // Checked after the update, so a cancel here keeps the changes already made but skips
            // AeBvbG0R.
            if (cts.IsCancellationRequested) return raldaDex.g[48];

            if (AeK6gkK.Count == 1 && !AeaxQX().StartsWith('!')) return await AeBvbG0R(cts);

            return raldaDex.g[48];
        }

        /// <summary>
        /// Requests g[218] data for the given indices, then reads a temporary file back and copies
        /// one part of each of its lines into AeWrFj of the matching selected entry.
        /// </summary>
        internal async Task<string> Ae7qQj(List<int> AeK6gkK, CancellationTokenSource cts)
        {
            if (AeC9VG8p(cts) || !AeK6gkK.Contains(int.MinValue)) return raldaDex.g[48];
            AeK6gkK.Remove(int.MinValue);
            List<int> R = AeQ2q();
            // R is used only for its length: each slot is overwritten by the same position of
            // AeK6gkK. AeK6gkK must therefore hold at least as many entries as are selected, and
            // any entries past that count are not sent. Example: with 2 selected and AeK6gkK = [7,
            // 3, 9], [7, 3] is sent.
            for (int i = 0; i < R.Count; i++)
            {
                R[i] = AeK6gkK[i];
            }
            var response = await AeqF2T(raldaDex.g[218], R, cts);
            if (cts.IsCancellationRequested) return raldaDex.g[48];

            // Plain concatenation is enough here because GetTempPath returns a path that ends with
            // a directory separator.
            var tempFile = System.IO.Path.GetTempPath() + raldaDex.g[256];
            // AeCG97 runs before AeA9rdd gets the path. The file has to exist once these calls and
            // the pause below are done, because ReadAllLines throws if it is missing.
            AeCG97();
            AeA9rdd(tempFile);
            // Blocks the calling thread for 150 ms. The file is then read whole and deleted, so it
            // does not remain after this call unless the read throws.
            System.Threading.Thread.Sleep(150);
            string[] lines = File.ReadAllLines(tempFile);
            File.Delete(tempFile);
            // When Aey() returns -1, the loop condition fails at once: no file line is read, and
            // AeD0w still runs.
            int i1 = 0;
            // Line i1 of the file belongs to the i1-th selected item, counting from the first
            // selection after AeYzK. An item with no matching part keeps its setting, and the next
            // selected item reads the next line.
            for (int i = Aey(); i >= 0 && i < AeQ6zz3y.Count; i++)
            {
                // Only selected entries use up a file line, and the file must have a line for each
                // one visited; a shorter file throws at lines[i1].
                if (AeQ6zz3y[i].IsSelected)
                {
                    string[] parts = lines[i1].Split(raldaDex.g[158]);
                    string value = null;
                    for (int i2 = 0; i2 < parts.Length; i2++)
                    {
                        if (parts[i2].StartsWith(raldaDex.g[258], StringComparison.OrdinalIgnoreCase))
                        {
                            // The matching part is kept whole, prefix included, with trailing
                            // whitespace trimmed and a comma added. Only the first matching part
                            // of a file line counts, and case is ignored in the prefix test.
                            value = parts[i2].TrimEnd() + ",";
                            break;
                        }
                    }

                    if (value == null) { i1++; continue; }
                    AeQ6zz3y[i].AeWrFj = value;
                    AeQ6zz3y[i].IsDirty = true;
                    i1++;
                }
            }

            AeD0w();
            return raldaDex.g[48];
        }

        /// <summary>
        /// Follows the same flow as Ae7qQj, but sends g[260] and keeps the part that starts with
        /// g[259].
        /// </summary>
        internal async Task<string> Ae5x3v(List<int> AeK6gkK, CancellationTokenSource cts)
        {
            if (AeC9VG8p(cts) || !AeK6gkK.Contains(int.MinValue)) return raldaDex.g[48];
            AeK6gkK.Remove(int.MinValue);
            List<int> R = AeQ2q();
            for (int i = 0; i < R.Count; i++)
            {
                R[i] = AeK6gkK[i];
            }
            var response = await AeqF2T(raldaDex.g[260], R, cts);
            if (cts.IsCancellationRequested) return raldaDex.g[48];

            var tempFile = Path.GetTempPath() + raldaDex.g[256];
            AeCG97();
            AeA9rdd(tempFile);
            System.Threading.Thread.Sleep(150);
            var lines = File.ReadAllLines(tempFile);
            File.Delete(tempFile);

            int i1 = 0;
            // Same pairing as in Ae7qQj: each selected item reads its own line; one without a part
            // starting with g[259] keeps its setting.
            for (int i = Aey(); i >= 0 && i < AeQ6zz3y.Count; i++)
            {
                if (AeQ6zz3y[i].IsSelected)
                {
                    // FirstOrDefault gives null when no part matches, which is the case the next
                    // check tests.
                    string value = lines[i1].Split(raldaDex.g[158]).FirstOrDefault(x => x.StartsWith(raldaDex.g[259], StringComparison.OrdinalIgnoreCase));
                    if (value == null) { i1++; continue; }
                    AeQ6zz3y[i].AeWrFj = value.TrimEnd() + ",";
                    AeQ6zz3y[i].IsDirty = true;
                    i1++;
                }
            }
            AeD0w();
            return raldaDex.g[48];
        }

        /// <summary>
        /// Reads option lines from a dialog, queues a command batch chosen by the mode option and
        /// may save it. Returns null when cancelled or when Aeb2zQj[0] is one of the three mode
        /// strings. A missing Aeb2zQj[1] throws inside the try and comes back as the error text.
        /// </summary>
        internal async Task<string> AeKq2w(int AeVYwq, List<string> Aeb2zQj, CancellationTokenSource cts)
        {
            // These three strings serve twice: they cause the early null return when they arrive
            // as the first argument, and they are the values options[0] must equal for the first
            // group of modes below.
            string[] modes =
                {
                    raldaDex.g[331],
                    raldaDex.g[335],
                    raldaDex.g[337]
                };

            string result = null;
            if (cts.IsCancellationRequested || modes.Contains(Aeb2zQj[0])) return null;
            try
            {
                // AeGt3 is emptied before any batch is added.
                AeBYurHW(); AeGt3.Clear();
                List<List<string>> commands = new List<List<string>>();
                await AehqCP(VaeaekO.ToString());
                await AejV9w9q.Ae1w5fR(true, cts);
                string mode = null; bool save = false;
                List<string> options = new List<string>();
                // options is passed in empty and read afterwards; no return value is assigned to
                // it here.
                await raldaDex.Ae2fsfJd(VaeaekO[275] + Aeb2zQj[1], options, 800, 380, cts);
                // A single entry starting with '!' counts as a message. Aext7r2t runs and no
                // option is parsed, so mode stays null and save stays false.
                if (options.Count == 1 && options[0].StartsWith('!'))
                {
                    await AejV9w9q.Aext7r2t(cts);
                }
                else
                {
                    foreach (string option in options)
                    {
                        if (!string.IsNullOrEmpty(option))
                        {
                            if (option.StartsWith(VaeaekO[273], StringComparison.OrdinalIgnoreCase))
                            {
                                // Keeps the text after the first VaeaekO[168][0]. If that
                                // character is absent, IndexOf gives -1, so Substring(0) keeps the
                                // whole option.
                                mode = option.Substring(option.IndexOf(VaeaekO[168][0]) + 1);
                            }
                            else if (option.StartsWith(VaeaekO[287], StringComparison.OrdinalIgnoreCase))
                            {
                                result = option.Substring(option.IndexOf(VaeaekO[168][0]) + 1);
                                // A destination without the first character of VaeaekO[261] is
                                // dropped; the branches below that split result rely on that
                                // character being present.
                                if (string.IsNullOrEmpty(result) || !result.Contains(VaeaekO[261][0])) result = null;
                            }
                            else if (option.StartsWith(VaeaekO[266], StringComparison.OrdinalIgnoreCase))
                            {
                                save = true;
                            }
                        }
                    }
                }
            
                // The first two modes apply only when options[0] is itself one of the mode
                // strings; the last two are tried only when it is not.
                if (options.Count > 0 && modes.Contains(options[0]))
                {
                    if (mode == raldaDex.AevrCT[276])
                    {
                        // The sheet name is Ae6DZJ up to its first separator. A missing separator
                        // makes IndexOf -1, Substring throws, and the catch turns that into the
                        // error text.
                        var sheet = Ae6DZJ.Substring(0, Ae6DZJ.IndexOf(VaeaekO[168][0]));
                        commands.Add(new List<string>() { VaeaekO[297] + sheet });
                        commands.Add(new List<string>() { VaeaekO[153] + sheet });
                        commands.Add(new List<string>() { VaeaekO[298] + sheet });
                        commands.Add(new List<string>() { VaeaekO[299] });
                        commands.Add(new List<string>() { VaeaekO[300] });
                        AeBYurHW(); AeGt3.Add(commands); ArUl = true;
                        // QueueTask gets the index of the batch just added, which is the last slot
                        // of AeGt3, and ArUl is set before queuing. The awaited string becomes the
                        // result.
                        AeKsmGuX = Aap4ywW.QueueTask(string.Empty, AeGt3.Count - 1);
                        await AeKsmGuX;
                        result = AeKsmGuX.Result;
                        // A cancelled run that produced no text reports VaeaekO[48] instead of an
                        // empty result. A run that produced text keeps it, even if cancelled.
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = VaeaekO[48];
                    }
                    else if (mode == VaeaekO[301])
                    {
                        // The split is reversed here: the part before the separator is the cell
                        // and the part after it is the sheet. A null result throws and ends in the
                        // catch.
                        string sheet = result.Substring(result.IndexOf(VaeaekO[168][0]) + 1);
                        var cell = result.Substring(0, result.IndexOf(VaeaekO[168][0]));
                        commands.Add(new List<string>() { VaeaekO[299], VaeaekO[160] + cell });
                        commands.Add(new List<string>() { VaeaekO[247] + cell, "set rangeaddress=" + sheet });
                        commands.Add(new List<string>() { VaeaekO[302] });
                        AeREeA request = new AeREeA();
                        // The three commands go out as one table under the key VaeaekO[278], with
                        // an empty AeBj3i9q and AeTh2a set to VaeaekO[274].
                        request.Ae3nfvb2 = new AeREUc3_.KeyvalueCMph() { Keys = new List<string>() { VaeaekO[278] }, Values = commands, IsValuesTable = true };
                        request.AeBj3i9q = "";
                        request.AeTh2a = VaeaekO[274];
                        var response = await Aecz2.AeiuF99V!(request);
                        if (cts.IsCancellationRequested) return VaeaekO[48];
                        // The reply is looked up by the key joined with '.' and VaeaekO[266], and
                        // only its first value is read.
                        var status = response[VaeaekO[278] + "." + VaeaekO[266]].FirstOrDefault();
                        // Success means a status of exactly one character equal to the separator.
                        // Any other status, null included, sets the result to VaeaekO[48] and
                        // skips the second batch.
                        if (status != null && status[0] == VaeaekO[168][0] && status.Length == 1)
                        {
                            // commands is cleared and refilled, so a later save stores only this
                            // second batch.
                            commands.Clear();
                            commands.Add(new List<string>() { VaeaekO[297] + sheet });
                            commands.Add(new List<string>() { VaeaekO[153] + sheet });
                            commands.Add(new List<string>() { VaeaekO[298] + sheet });
                            commands.Add(new List<string>() { VaeaekO[299] });
                            commands.Add(new List<string>() { VaeaekO[300] });
                            AeBYurHW(); AeGt3.Add(commands); ArUl = true;
                            AeKsmGuX = Aap4ywW.QueueTask(string.Empty, AeGt3.Count - 1);
                            await AeKsmGuX;
                            result = AeKsmGuX.Result;
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = VaeaekO[48];
                        }
                        else
                        {
                            result = VaeaekO[48];
                        }
                    }
                }
                else if (mode == VaeaekO[303])
                {
                    // Existing names are lower-cased, so a clash is found whatever its case.
                    List<string> names = new List<string>();
                    foreach (var name in AeNxzzw.AeEWtX.Ae36N5omV) names.Add(name.ToLower());

                    string sheet = Ae6DZJ;
                    if (sheet.Contains(VaeaekO[304]))
                    {
                        sheet = sheet.Substring(0, sheet.IndexOf(VaeaekO[304]));
                    }
                    // The base name is cut to 25 characters before any suffix is added, so a
                    // de-duplicated name can be longer than 25. Example: if the base name and the
                    // name with i = 1 are both taken, i ends at 2.
                    if (sheet.Length > 25) sheet = sheet.Substring(0, 25);
                    if (names.Contains(sheet.ToLower()))
                    {
                        int i = 1;
                        while (names.Contains((sheet + VaeaekO[305] + i.ToString() + VaeaekO[281]).ToLower())) i += 1;
                        sheet = sheet + VaeaekO[305] + i.ToString() + VaeaekO[281];
                    }
                    // The sheet is created through Ae4rpxV before its commands are queued.
                    await VaeaekO.Ae4rpxV!(sheet, cts);
                    commands.Add(new List<string>() { VaeaekO[297] + sheet });
                    commands.Add(new List<string>() { VaeaekO[153] + sheet });
                    commands.Add(new List<string>() { VaeaekO[298] + VaeaekO[285] });
                    // This batch holds three setup commands, 38 copies of VaeaekO[302] and 10 of
                    // VaeaekO[300], 51 lists in all. All of them are queued, and all are saved
                    // when save is set.
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[302] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    commands.Add(new List<string>() { VaeaekO[300] });
                    result = sheet + VaeaekO[293];

                    AeBYurHW(); AeGt3.Add(commands); ArUl = true;
                    AeKsmGuX = Aap4ywW.QueueTask(string.Empty, AeGt3.Count - 1);
                    await AeKsmGuX;
                    // The queued result replaces the value set just above, so it is what the save
                    // step receives.
                    result = AeKsmGuX.Result;
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = VaeaekO[48];
                    sheet = null;
                }
                else if (mode == VaeaekO[307])
                {
                    // The sheet comes before the separator and the cell after it. If the sheet is
                    // not found, nothing is queued and result keeps the parsed destination text.
                    var sheet = result.Substring(0, result.IndexOf(VaeaekO[168][0]));
                    var cell = result.Substring(result.IndexOf(VaeaekO[168][0]) + 1);
                    // This looks the name up as written, unlike the lower-cased list in the branch
                    // above.
                    if (AeNxzzw.AeEWtX.Ae36N5omV.Contains(sheet))
                    {
                        commands.Add(new List<string>() { VaeaekO[297] + sheet });
                        commands.Add(new List<string>() { VaeaekO[153] + sheet });
                        commands.Add(new List<string>() { VaeaekO[298] + cell });
                        commands.Add(new List<string>() { VaeaekO[299] });
                        commands.Add(new List<string>() { VaeaekO[300] });

                        result = sheet + VaeaekO[293];

                        AeBYurHW(); AeGt3.Add(commands); ArUl = true;
                        AeKsmGuX = Aap4ywW.QueueTask(string.Empty, AeGt3.Count - 1);
                        await AeKsmGuX;
                        result = AeKsmGuX.Result;
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = VaeaekO[48];
                    }
                }
                if (save)
                {
                    // The constructor copies only the outer list, so adding options does not
                    // change commands. The saved lists are the last batch with the option lines as
                    // a final list.
                    List<List<string>> lists = new List<List<string>>(commands);
                    lists.Add(options);
                    await AeNxzzw.AeEWtX.Aewip7ox(result, lists, cts);
                    await AejV9w9q.Aext7r2t(cts);
                    AeTrT(result);
                    // Waits on Aex3gKZ only while AeXkbj is false, before AeW22 runs.
                    if (!raldaDex.AeXkbj) await raldaDex.Aex3gKZ;
                    await AejV9w9q.AeW22(true, cts);
                }
                // AeMa4Q9h runs whether or not anything was queued or saved.
                var finished = await AejV9w9q.AeMa4Q9h(cts);
                mode = null;
            }
            catch (Exception ex) { result = VaeaekO[304] + VaeaekO[272] + ex.Message; }
            // This cleanup runs on the normal path and after a caught exception, leaving AeGt3
            // empty. The catch replaces the result with VaeaekO[304] and VaeaekO[272] followed by
            // the exception message.
            await AejV9w9q.Aext7r2t(cts);
            AeBYurHW(); AeGt3.Clear();
            return result;
        }

        /// <summary>
        /// Runs a named function against the reference in AejV9w9q.AeJ0kz7b, then lets option lines
        /// decide where its output goes and whether to save it. Returns null when cancelled on
        /// entry, or when that reference is empty or has no '!'.
        /// </summary>
        internal async Task<string> RunFunctionAsync(string functionName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string result = null;
            if (string.IsNullOrEmpty(AejV9w9q.AeJ0kz7b) || !AejV9w9q.AeJ0kz7b.Contains("!")) return null;
            try
            {
                List<string> setup = new List<string>();
                List<string> commands = new List<string>();
                List<string> output = new List<string>();
                Clear();
                // The reference is split at its first '!': "Data!B3" gives sheet "Data" and cell
                // "B3".
                string sheet = AejV9w9q.AeJ0kz7b.Substring(0, AejV9w9q.AeJ0kz7b.IndexOf("!"));
                string cell = AejV9w9q.AeJ0kz7b.Substring(AejV9w9q.AeJ0kz7b.IndexOf("!") + 1);
                string target = sheet + raldaDex.g[187] + cell;
                setup.Add(raldaDex.g[324] + sheet);
                setup.Add("set worksheet=" + sheet);
                setup.Add("set topleftcell=" + cell);
                setup.Add(raldaDex.g[325]);
                // Each command list is added to Ae6jy2gK and run by its index there, and AeK5jbk
                // is set before every AejQ9y call.
                Ae6jy2gK.Add(setup);
                AeK5jbk = true;
                result = await AejQ9y(Ae6jy2gK.Count - 1, cts);
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = raldaDex.g[48];

                // The function is fetched and run only when setup returned no text; any text from
                // setup goes straight to logging.
                if (string.IsNullOrEmpty(result))
                {
                    raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[326] + functionName);
                    commands = await AeJYxX(functionName, null, cts);
                    if (commands != null && commands.Count > 0)
                    {
                        string first = commands[0];
                        // An empty first entry runs nothing and leaves result empty, so the output
                        // dialog below still opens.
                        if (!string.IsNullOrEmpty(first))
                        {
                            // A single entry starting with '!' is taken as a message: it becomes
                            // the result and commands is emptied, so nothing runs.
                            if (first.StartsWith("!") && commands.Count == 1)
                            {
                                result = first;
                                commands.Clear();
                            }
                            else
                            {
                                if (first.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                {
                                    first = first.Substring("FUNCTION ".Length);
                                }
                                Ae6jy2gK.Add(commands);
                                AeK5jbk = true;
                                result = await AejQ9y(Ae6jy2gK.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = raldaDex.g[48];
                            }
                        }
                    }
                    else
                    {
                        // A null or empty command list sets the result to g[48], which skips the
                        // output dialog.
                        result = raldaDex.g[48];
                    }
                }

                // Any text at this point is logged and ends the work; only an empty result opens
                // the output dialog.
                if (!string.IsNullOrEmpty(result))
                {
                    raldaDex.Ae3v9zjZ.AeJb2qz(result);
                }
                else
                {
                    await AeqqW7v(cts);
                    string mode = null;
                    string destination = null;
                    bool save = false;
                    List<string> options = new List<string>();
                    // Unlike in AeKq2w, the returned list replaces options.
                    options = await AeqBg0z(raldaDex.g[327], options, 800, 380, cts);
                    if (options.Count == 1 && options[0].StartsWith('!'))
                    {
                        await AeqVGZ(cts);
                    }
                    else
                    {
                        foreach (string option in options)
                        {
                            if (!string.IsNullOrEmpty(option))
                            {
                                if (option.StartsWith(raldaDex.g[328], StringComparison.OrdinalIgnoreCase))
                                {
                                    // Option values follow the first '='. With no '=', IndexOf
                                    // gives -1 and the whole option is taken.
                                    mode = option.Substring(option.IndexOf('=') + 1);
                                }
                                else if (option.StartsWith(raldaDex.g[329], StringComparison.OrdinalIgnoreCase))
                                {
                                    destination = option.Substring(option.IndexOf('=') + 1);
                                    // A destination without '!' is dropped, which the g[337]
                                    // branch depends on.
                                    if (string.IsNullOrEmpty(destination) || !destination.Contains('!')) destination = null;
                                }
                                else if (option.StartsWith(raldaDex.g[330], StringComparison.OrdinalIgnoreCase))
                                {
                                    save = true;
                                }
                            }
                        }

                        // g[331] writes the output at the original sheet and cell, and target
                        // keeps its earlier value.
                        if (mode == raldaDex.g[331])
                        {
                            output.Add(raldaDex.g[332] + sheet);
                            output.Add("set worksheet=" + sheet);
                            output.Add("set topleftcell=" + cell);
                            output.Add(raldaDex.g[333]);
                            output.Add(raldaDex.g[334]);
                            Ae6jy2gK.Add(output);
                            AeK5jbk = true;
                            result = await AejQ9y(Ae6jy2gK.Count - 1, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = raldaDex.g[48];
                        }
                        else if (mode == raldaDex.g[335])
                        {
                            // Names a new sheet after functionName: cut at g[284], limited to 25
                            // characters, then given the suffix g[226] + i + g[323] with the
                            // smallest free i. Names are compared in lower case.
                            List<string> names = new List<string>();
                            foreach (string name in AejV9w9q.AexZX8y) names.Add(name.ToLower());

                            string newSheet = functionName;
                            if (newSheet.Contains(raldaDex.g[284]))
                            {
                                newSheet = newSheet.Substring(0, newSheet.IndexOf(raldaDex.g[284]));
                            }
                            if (newSheet.Length > 25) newSheet = newSheet.Substring(0, 25);
                            if (names.Contains(newSheet.ToLower()))
                            {
                                int i = 1;
                                while (names.Contains((newSheet + raldaDex.g[226] + i.ToString() + raldaDex.g[323]).ToLower())) i++;
                                newSheet = newSheet + raldaDex.g[226] + i.ToString() + raldaDex.g[323];
                            }
                            // The sheet is created before its output batch runs, and target
                            // becomes that sheet joined with g[293].
                            await AejV9w9q.Ae5jjxV(newSheet, cts);
                            output.Add(raldaDex.g[332] + newSheet);
                            output.Add("set worksheet=" + newSheet);
                            output.Add("set topleftcell=" + raldaDex.g[336]);
                            output.Add(raldaDex.g[334]);
                            target = newSheet + raldaDex.g[293];
                            Ae6jy2gK.Add(output);
                            AeK5jbk = true;
                            result = await AejQ9y(Ae6jy2gK.Count - 1, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = raldaDex.g[48];
                            newSheet = null;
                        }
                        else if (mode == raldaDex.g[337])
                        {
                            // destination is null when no valid option supplied it; Substring then
                            // throws and the catch returns the error text. Nothing runs if
                            // targetSheet is not in AexZX8y.
                            string targetSheet = destination.Substring(0, destination.IndexOf("!"));
                            string targetCell = destination.Substring(destination.IndexOf("!") + 1);
                            if (AejV9w9q.AexZX8y.Contains(targetSheet))
                            {
                                output.Add(raldaDex.g[332] + targetSheet);
                                output.Add("set worksheet=" + targetSheet);
                                output.Add("set topleftcell=" + targetCell);
                                output.Add(raldaDex.g[334]);
                                target = targetSheet + raldaDex.g[187] + targetCell;
                                Ae6jy2gK.Add(output);
                                AeK5jbk = true;
                                result = await AejQ9y(Ae6jy2gK.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = raldaDex.g[48];
                            }
                        }

                        // Saves the three lists in run order (setup, function commands, output)
                        // under target, then refreshes through the calls that follow.
                        if (save)
                        {
                            List<List<string>> lists = new List<List<string>>
                            {
                                setup,
                                commands,
                                output,
                            };
                            await AejV9w9q.Ae6qQG8j(target, lists, cts);
                            await AejV9w9q.AeW6b8g(cts);
                            AeqJb9x(target);
                            if (!raldaDex.AeXkbj) await raldaDex.Aex3gKZ;
                            await AejV9w9q.Ae6jzqV(true, cts);
                        }
                        // AeQGVy runs for any mode, with or without saving, but not when the
                        // dialog answered with a single '!' message.
                        await AejV9w9q.AeQGVy(cts);
                    }
                    mode = null; destination = null;
                }
                setup = null; commands = null; output = null;
                sheet = null; cell = null; target = null;
            }
            catch (Exception ex) { result = "!Error " + raldaDex.g[338] + ex.Message; }
            // This cleanup runs on the normal path and after a caught exception. The caught error
            // text starts with "!Error ", the same '!' prefix the checks above treat as a message.
            await AeqVGZ(cts);
            Clear();
            return result;
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the same collection is set again.
        /// </summary>
        public ObservableCollection<string> AeJ6w9w
        {
            get { return Ae1qwG; }
            set
            {
                Ae1qwG = value;
                OnPropertyChanged("AeJ6w9w");
            }
        }

        /// <summary>
        /// Raises the event only when the value differs; strings are compared by content.
        /// </summary>
        public string AeGZ
        {
            get { return Ae9b8z; }
            set
            {
                if (Ae9b8z != value)
                {
                    Ae9b8z = value;
                    OnPropertyChanged("AeGZ");
                }
            }
        }

        /// <summary>
        /// Reads never return null. Setting an empty string while the field is null still raises
        /// the event, even though the getter returned empty text both before and after.
        /// </summary>
        public string Ae9x5vv
        {
            get { return Ae2jvJ ?? string.Empty; }
            set
            {
                if (Ae2jvJ != value)
                {
                    Ae2jvJ = value;
                    OnPropertyChanged("Ae9x5vv");
                }
            }
        }

        /// <summary>
        /// Has the same null-to-empty getter and change check as Ae9x5vv.
        /// </summary>
        public string Ae7yv
        {
            get { return Ae1q2jX ?? string.Empty; }
            set
            {
                if (Ae1q2jX != value)
                {
                    Ae1q2jX = value;
                    OnPropertyChanged("Ae7yv");
                }
            }
        }

        public System.Windows.Media.Brush AeJw
        {
            get { return Ae0bQ; }
            set
            {
                if (Ae0bQ != value)
                {
                    Ae0bQ = value;
                    OnPropertyChanged("AeJw");
                }
            }
        }

        public bool AeX0y
        {
            get { return AejX; }
            set
            {
                if (AejX != value)
                {
                    AejX = value;
                    OnPropertyChanged("AeX0y");
                }
            }
        }

        public bool Ae1jy
        {
            get { return Aeqv; }
            set
            {
                if (Aeqv != value)
                {
                    Aeqv = value;
                    OnPropertyChanged("Ae1jy");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter passes its own name as a literal string, so renaming a property means
        /// changing that string too. With no handler attached, nothing is raised.
        /// </summary>
        public virtual void OnPropertyChanged(string AexVJV)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(AexVJV));
            }
        }
    }
}
