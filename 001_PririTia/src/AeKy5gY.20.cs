/*
 * Part of AeKy5gY holding three async workflows that share the instance's command-list store
 * AeJW1ww, the AeKxGB flag and the Ae0j7bb4y helper. AddChartAsync splits a sheet!cell address
 * from Ae0j7bb4y.AeJkW2z. It runs a fixed command list and then a list fetched for the workspace,
 * asks for chart options, builds and runs a chart command list, and can hand all three lists and
 * an address to Ae0j7bb4y. ShowTaskPaneAsync creates the pane on demand and toggles its visibility
 * between paired aeCore calls. RunFunctionAsync marks items of AeQzX9w selected from indexes
 * returned by Ae7b3y and then calls Aez.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Windows.Forms;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration;
using Syncfusion.Blazor.Layouts;
using aeDialog;
using AeTaskPane.Blazor;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using System.Management;
using Microsoft.AspNetCore.Components;
using Microsoft.Win32.TaskScheduler;
using Task = System.Threading.Tasks.Task;
using MimeKit;
using MimeKit.Text;
using Syncfusion.Blazor.Popups;
using Button = System.Windows.Controls.Button;
using System.Runtime.Intrinsics.Arm;
using System.Web;
using Syncfusion.Blazor.Notifications;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null or empty when every step succeeds, and otherwise a message string. Results
        /// from AeJjV, a lone '!' line from Ae3jwJ7k and caught exception text all land in result.
        /// A non-empty result at the midpoint is logged through aeCore.AevQbV.AeJ7b5g8b, and the
        /// chart dialog is then skipped.
        /// </summary>
        private async Task<string> AddChartAsync(CancellationTokenSource cts, string workspaceName)
        {
            // Needs an address of the form sheet!cell. Without a '!' there is nothing to split, so
            // the method returns null before Clear or any other state change.
            if (cts.IsCancellationRequested || string.IsNullOrEmpty(Ae0j7bb4y.AeJkW2z) || !Ae0j7bb4y.AeJkW2z.Contains(char.ToString('!')))
            {
                return null;
            }

            string? result = null;

            try
            {
                List<string> addCommands = new List<string>();
                List<string> pastedCommands = new List<string>();
                List<string> chartCommands = new List<string>();

                Clear();

                // The split happens at the first '!', so for "Data!B4" sheetName is "Data" and
                // topLeftCell is "B4".
                string sheetName = Ae0j7bb4y.AeJkW2z.Substring(0, Ae0j7bb4y.AeJkW2z.IndexOf(char.ToString('!')));
                string topLeftCell = Ae0j7bb4y.AeJkW2z.Substring(Ae0j7bb4y.AeJkW2z.IndexOf(char.ToString('!')) + 1);
                // address is the default target handed to the bridge step. The interactive and
                // clone branches replace it.
                string address = sheetName + aeCore.g[190] + topLeftCell;

                addCommands.Add(aeCore.g[331] + sheetName);
                addCommands.Add("set worksheet=" + sheetName);
                addCommands.Add("set topleftcell=" + topLeftCell);
                addCommands.Add(aeCore.g[332]);
                // Each run appends a list to AeJW1ww, sets AeKxGB and passes the new list's index,
                // Count - 1, to AeJjV. The same pattern repeats for every list below.
                AeJW1ww.Add(addCommands);
                AeKxGB = true;
                result = await AeJjV(AeJW1ww.Count - 1, cts);
                // A cancellation that produced no message of its own becomes aeCore.g[48], so a
                // cancelled run is not read as success and the later steps are skipped.
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                {
                    result = aeCore.g[48];
                }

                if (string.IsNullOrEmpty(result))
                {
                    aeCore.AevQbV.AeJ7b5g8b(aeCore.g[333] + workspaceName);
                    pastedCommands = await Ae3jwJ7k(workspaceName, null, cts);

                    // A null or empty list from Ae3jwJ7k is also reported as aeCore.g[48]. A list
                    // whose first line is empty is neither run nor reported, which leaves result
                    // null so the dialog still follows.
                    if (pastedCommands != null && pastedCommands.Count > 0)
                    {
                        string firstLine = pastedCommands[0];
                        if (!string.IsNullOrEmpty(firstLine))
                        {
                            // A single line starting with '!' is treated as a message rather than
                            // as commands: it becomes the result and the list is emptied instead
                            // of being run.
                            if (firstLine.StartsWith("!") && pastedCommands.Count == 1)
                            {
                                result = firstLine;
                                pastedCommands.Clear();
                            }
                            else
                            {
                                AeJW1ww.Add(pastedCommands);
                                AeKxGB = true;
                                result = await AeJjV(AeJW1ww.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                {
                                    result = aeCore.g[48];
                                }
                            }
                        }
                    }
                    else
                    {
                        result = aeCore.g[48];
                    }
                }

                if (!string.IsNullOrEmpty(result))
                {
                    aeCore.AevQbV.AeJ7b5g8b(result);
                }
                else
                {
                    await Aeqjj1w(cts);

                    string? chartType = null;
                    string? sourceAddress = null;
                    bool bridge = false;

                    List<string> options = new List<string>();
                    // Values are read as the text after the first '=' of each matching option
                    // line. The list passed in starts empty.
                    options = await Ae7qyKv(aeCore.g[334], options, 800, 380, cts);

                    // A single '!' line means the dialog was cancelled. result is still empty
                    // here, so the caller sees success, and the finally calls Ae7qB8ky once more.
                    if (options.Count == 1 && options[0].StartsWith('!'))
                    {
                        // User cancelled
                        await Ae7qB8ky(cts);
                        return result;
                    }
                    else
                    {
                        // Prefixes are matched ignoring case, and later lines overwrite earlier
                        // ones, so with two chart-type lines the last one wins. A source address
                        // without '!' is dropped to null.
                        foreach (string option in options)
                        {
                            if (!string.IsNullOrEmpty(option))
                            {
                                if (option.StartsWith(aeCore.g[335], StringComparison.OrdinalIgnoreCase))
                                {
                                    chartType = option.Substring(option.IndexOf('=') + 1);
                                }
                                else if (option.StartsWith(aeCore.g[336], StringComparison.OrdinalIgnoreCase))
                                {
                                    sourceAddress = option.Substring(option.IndexOf('=') + 1);
                                    if (string.IsNullOrEmpty(sourceAddress) || !sourceAddress.Contains('!'))
                                    {
                                        sourceAddress = null;
                                    }
                                }
                                else if (option.StartsWith(aeCore.g[337], StringComparison.OrdinalIgnoreCase))
                                {
                                    bridge = true;
                                }
                            }
                        }

                        // An unknown or missing chart type adds no commands and runs nothing, but
                        // the bridge check and Ae0j7bb4y.Ae0jZ3j2q below still run.
                        if (chartType == aeCore.g[338]) //	new
                        {
                            chartCommands.Add(aeCore.g[339] + sheetName);
                            chartCommands.Add("set worksheet=" + sheetName);
                            chartCommands.Add("set topleftcell=" + topLeftCell);
                            chartCommands.Add(aeCore.g[340]);
                            chartCommands.Add(aeCore.g[341]);
                            AeJW1ww.Add(chartCommands);
                            AeKxGB = true;
                            result = await AeJjV(AeJW1ww.Count - 1, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                            {
                                result = aeCore.g[48];
                            }
                        }
                        else if (chartType == aeCore.g[342]) // new interactive
                        {
                            // Existing names are lowercased so that the collision test ignores
                            // case.
                            var existingSheets = new List<string>();
                           
                            
                            foreach (var existingSheet in Ae0j7bb4y.Aex4qkz)
                            {
                                existingSheets.Add(existingSheet.ToLower());
                            }
                            
                            // The base name is the workspace name cut before the first
                            // aeCore.g[287], then cut to 25 characters. If it is taken, suffix
                            // counts up from 1 until newSheetName + g[229] + suffix + g[330] is
                            // free. With both the base name and suffix 1 taken, the loop stops at
                            // 2.
                            string newSheetName = workspaceName;
                            if (newSheetName.Contains(aeCore.g[287]))
                            {
                                newSheetName = newSheetName.Substring(0, newSheetName.IndexOf(aeCore.g[287]));
                            }
                            if (newSheetName.Length > 25)
                            {
                                newSheetName = newSheetName.Substring(0, 25);
                            }
                            if (existingSheets.Contains(newSheetName.ToLower()))
                            {
                                int suffix = 1;
                                for (; existingSheets.Contains((newSheetName + aeCore.g[229] + suffix + aeCore.g[330]).ToLower()); suffix++)
                                {
                                }
                                newSheetName = newSheetName + aeCore.g[229] + suffix + aeCore.g[330];

                            }
                            // The new name goes to Ae0j7bb4y.Aej7xz8j before the commands that
                            // target it are queued and run.
                            await Ae0j7bb4y.Aej7xz8j(newSheetName, cts);
                            chartCommands.Add(aeCore.g[339] + newSheetName);
                            chartCommands.Add("set worksheet=" + newSheetName);
                            chartCommands.Add("set topleftcell=" + aeCore.g[343]);
                            chartCommands.Add(aeCore.g[341]);
                            address = newSheetName + aeCore.g[296]; //need to create new name
                            AeJW1ww.Add(chartCommands);
                            AeKxGB = true;
                            result = await AeJjV(AeJW1ww.Count - 1, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                            {
                                result = aeCore.g[48];
                            }
                        }
                        else if (chartType == aeCore.g[344]) //clone
                        {
                            string cloneSheetName = sourceAddress.Substring(0, sourceAddress.IndexOf(char.ToString('!')));
                            string cloneTopLeftCell = sourceAddress.Substring(sourceAddress.IndexOf(char.ToString('!')) + 1);

                            // If cloneSheetName is not found in Ae0j7bb4y.Aex4qkz, nothing is
                            // queued and result stays empty.
                            if (Ae0j7bb4y.Aex4qkz.Contains(cloneSheetName)) //make sure sheet still exists
                            {
                                chartCommands.Add(aeCore.g[339] + cloneSheetName);
                                chartCommands.Add("set worksheet=" + cloneSheetName);
                                chartCommands.Add("set topleftcell=" + cloneTopLeftCell);
                                chartCommands.Add(aeCore.g[341]);
                                address = cloneSheetName + aeCore.g[190] + cloneTopLeftCell;
                                AeJW1ww.Add(chartCommands);
                                AeKxGB = true;
                                result = await AeJjV(AeJW1ww.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                {
                                    result = aeCore.g[48];
                                }
                            }
                        }
                    }



                    // The bridge step does not check result, so it also runs after a chart run
                    // that returned a message. It receives addCommands, pastedCommands and
                    // chartCommands in that order, together with the final address.
                    if (bridge) //bridge
                    {
                        List<List<string>> commandLists = new List<List<string>>
                        {
                            addCommands,
                            pastedCommands,
                            chartCommands
                        };

                        await Ae0j7bb4y.Aeqj0xB(address, commandLists, cts);
                        await Ae0j7bb4y.Aew8g3g(cts);
                        AeqxZ5g(address);

                        // Waits on aeCore.Aekz3bz unless aeCore.AeXVb0y is already set. The same
                        // gate appears in the other methods.
                        if (!aeCore.AeXVb0y)
                        {
                            await aeCore.Aekz3bz;
                        }
                        await Ae0j7bb4y.Aejz7y6v(true, cts);
                    }

                    await Ae0j7bb4y.Ae0jZ3j2q(cts);
                }
            }
            catch (Exception ex)
            {
                // An exception becomes a "!Error" message returned to the caller instead of
                // propagating.
                result = "!Error " + aeCore.g[345] + ex.Message;
            }
            finally
            {
                // Runs on every exit once the try has begun, including the cancel return, so the
                // Clear at the start of the try is always matched here.
                await Ae7qB8ky(cts);

                Clear();
            }

            return result;
        }

        /// <summary>
        /// Creates the pane through AeqKv6g only when AeqXBx is null and then sets its visibility.
        /// The work sits between aeCore.AexJzv(11) and aeCore.Aexv8zV(11), which the finally keeps
        /// paired even when an exception occurs.
        /// </summary>
        private async Task ShowTaskPaneAsync(bool show)
        {
            if (!aeCore.AeXVb0y)
            {
                await aeCore.Aekz3bz;
            }
            aeCore.AexJzv(11);
            try
            {
                try
                {
                    if (show)
                    {
                        if (AeqXBx == null)
                        {
                            AeqKv6g();
                        }

                        if (AeqXBx != null)
                        {
                            AeqXBx.Visible = true;
                            // AeJZ5wX stays true only while the show call is in progress.
                            AeJZ5wX = true;
                        }
                    }
                    else
                    {
                        if (AeqXBx != null)
                        {
                            AeqXBx.Visible = false;
                        }
                    }
                }
                catch
                {
                    // A failure drops the pane reference, so the next show call rebuilds the pane
                    // through AeqKv6g instead of reusing the old instance.
                    AeqXBx = null;
                }
            }
            finally
            {
                AeJZ5wX = false; // Clear flag after visibility change
                aeCore.Aexv8zV(11);
            }
        }

        /// <summary>
        /// Needs a non-empty Aeg0q. Without it, the method shows aeCore.g[147] through Ae4vQb and
        /// stops. Indexes from Aeq7q are passed to Ae7b3y as the skip list, and the indexes Ae7b3y
        /// returns are marked selected before Aez runs.
        /// </summary>
        private async Task RunFunctionAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }

            if (string.IsNullOrEmpty(Aeg0q))
            {
                Ae4vQb(aeCore.g[147]);
                return;
            }

            // AeKxGB is cleared here, while AddChartAsync sets it before each AeJjV run.
            AeKxGB = false;
            Ae4vQb(string.Empty); // Clear previous output

            List<int> skip = Aeq7q();

            List<int> selectedIndexes = await Ae7b3y(skip, cts);
            
            if (!aeCore.AeXVb0y)
            {
                await aeCore.Aekz3bz;
            }
            Aeyjw = -1;
            try
            {
                // Indexes at or beyond AeQzX9w.Count are skipped. An exception, such as one from a
                // negative index, ends the loop and is ignored, which leaves the remaining indexes
                // unmarked.
                foreach (int index in selectedIndexes)
                {
                    if (index < AeQzX9w.Count)
                    {
                        AeQzX9w[index].IsSelected = true;
                    }
                }
            }
            catch
            {

            }
            await Ae7qB8ky(cts);

            // Gates again after Ae7qB8ky, so Aez runs only once aeCore.Aekz3bz has completed or
            // AeXVb0y is set.
            if (!aeCore.AeXVb0y)
            {
                await aeCore.Aekz3bz;
            }
            Aez();            
        }
    }
}
