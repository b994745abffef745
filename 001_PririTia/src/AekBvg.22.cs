/*
 * Coordinates a step run with Excel. AeK1fpjb runs the step through AeqVGZ and Ae9yb3x, reports
 * through AekGW and aeCore.Ae5qYyg, and in its finally block calls AeQ3vy, which calls AeqqW7v or
 * AejV9w9q's Ae6jzqV and Ae5bz0k depending on SelectedSheet. Ae7n5e swaps one level of Ae6jy2gK
 * and passes all levels to AejV9w9q, and AeK3tp stores a table read through Excel. Throughout, the
 * code awaits aeCore.Aex3gKZ whenever aeCore.AeXkbj is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Threading;

using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// Run the current step and show the Output grid.
        /// </summary>
        public async Task AeK1fpjb(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }
            // Without AeGZ and at least one level in Ae6jy2gK there is nothing to run, so only
            // aeCore.g[141] goes to AekGW.
            if (string.IsNullOrEmpty(AeGZ) || Ae6jy2gK == null || Ae6jy2gK.Count == 0)
            {
                AekGW(aeCore.g[141]);
                return;
            }
            if (!aeCore.AeXkbj) { await aeCore.Aex3gKZ; }
            AeZ(); AeK5jbk = false;
            await Task.Delay(45);
            if (!aeCore.AeXkbj) { await aeCore.Aex3gKZ; }
            try
            {
                if (!string.IsNullOrEmpty(Ae9x5vv) && Ae9x5vv.StartsWith(char.ToString('!'))) { AeYzK = -1; }

                AekGW(AeVjgB);
                bool ok = await AeqVGZ(cts);
                Aeq2z();
                await Task.Delay(45);

                string result;
                try
                {
                    result = await Ae9yb3x(cts);
                    // A cancelled run that produced nothing reports aeCore.g[48] instead of the
                    // empty-result text aeCore.g[106].
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                    {
                        result = aeCore.g[48];
                    }
                    if (string.IsNullOrEmpty(result))
                        AekGW(aeCore.g[106]);
                    else
                        AekGW(result);
                    Aeg(false);
                    if (!string.IsNullOrEmpty(result))
                        AejzjY.Add(result);
                    // AejzjY is handed to aeCore.Ae5qYyg as an array copy and then cleared, so its
                    // entries are passed on only once.
                    aeCore.Ae5qYyg(aeCore.g[142], [.. AejzjY]);
                    AejzjY.Clear();
                }
                catch (Exception ex)
                {
                    aeCore.Ae5q8v2yx(aeCore.g[143], ex);
                    AekGW(ex.Message);
                }
            }
            finally
            {
                // Runs even after an exception, but AeQ3vy does nothing once cts is cancelled.
                await AeQ3vy(cts);

                aeCore.Aejbjj();
                if (!aeCore.AeXkbj) { await aeCore.Aex3gKZ; }
            }
        }
        public async Task<string?> Ae7n5e(int selectedLevel, List<string> selectedValues, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (!aeCore.AeXkbj) { await aeCore.Aex3gKZ; }
            var levels = new List<List<string>>();
            if (Ae6jy2gK.Count > 0)
            {
                // A selectedLevel past the end is clamped to the last level: with 3 levels and
                // selectedLevel 5, levels becomes clones of 0 and 1 followed by selectedValues; a
                // negative value matches no index, so every level is cloned.
                if (selectedLevel >= Ae6jy2gK.Count) { selectedLevel = Ae6jy2gK.Count - 1; }
                for (int i = 0; i < Ae6jy2gK.Count; i++)
                {
                    if (i == selectedLevel)
                    {
                        levels.Add(selectedValues);
                    }
                    else
                    {
                        levels.Add(aeCore.Clone(Ae6jy2gK[i]));
                    }
                }
            }
            _ = await AejV9w9q.Ae6qQG8j(AejZxY, levels, cts);

            _ = await AejV9w9q.AeW6b8g(cts);

            if (!aeCore.AeXkbj) { await aeCore.Aex3gKZ; }

            AeqJb9x(AejZxY);
            // Every path returns null.
            return null;
        }
        public async Task<string?> AeK3tp(string cell_Address, CancellationTokenSource cts)
        {
            string? retval = null;
            try
            {
                await Task.Delay(45);
                if (!aeCore.AeXkbj) { await aeCore.Aex3gKZ; }

                Excel.Application? xlApp = (Excel.Application)ExcelDna.Integration.ExcelDnaUtil.Application;
                // cell_Address is passed to Excel's Application.Run and the result must be a
                // string; otherwise the cast throws and the catch records the message.
                aeTable? qq = aeCore.AeJ0bWG((string)xlApp.Run(cell_Address));
                Ae3kJ6vk["ᴁ Current Table"] = qq;
                await Task.Delay(45);
            }
            catch (Exception ex) { retval = "!Exception " + ex.Message; }
            // Errors whose text starts with aeCore.g[104] are dropped, so the caller sees null as
            // on success.
            if (retval != null) { if (retval.StartsWith(aeCore.g[104])) { retval = null; } }
            return retval;
        }
        public async Task<bool> AeQ3vy(CancellationTokenSource cts)
        {
            // Cancellation returns false; every other path returns true.
            if (cts.IsCancellationRequested) { return false; }
            if (SelectedSheet == "ᴁ Step Results") // Step Results
            {
                _ = await AeqqW7v(cts);
            }
            else
            {
                if (!aeCore.AeXkbj) { await aeCore.Aex3gKZ; }
                // Without AejV9w9q or its AeJ0kz7b, neither Ae6jzqV nor Ae5bz0k is called.
                if (AejV9w9q?.AeJ0kz7b != null)
                {
                    await AejV9w9q.Ae6jzqV(true, cts);
                    _ = await AejV9w9q.Ae5bz0k(null, cts);

                }
            }
            return true;
        }
    }
}
