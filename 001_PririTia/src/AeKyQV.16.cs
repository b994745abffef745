/*
 * Runs a stored list of steps up to a chosen step, and shows a popup window whose result is
 * awaited. Both belong to the partial class AeKyQV. Aev3wr keeps its place in the step list in
 * Ae6y1z8y. When the first step is a settings block, it reads cells through an Aek1z2qG connection
 * into AeJWBz and into the "ᴁ Current Table" entry of Aekxz5w, then hands each step to Ae1qQqx.
 * AeqmvN26 registers one PopupWindow per url in the shared aeCore.Ae7vZW2b map, waits for it, and
 * closes and unregisters it in a finally block. Aev3wr returns failures as text instead of
 * throwing them, while AeqmvN26 writes them to AejB2jv.Aev2wqW.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection.Metadata;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using File = System.IO.File;
using Font = System.Drawing.Font;
using static PririTia.aeCore;
using Syncfusion.WinForms.GridExcelConverter;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Charts;
using ExcelDna.Integration;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System.Xml.Linq;
using Overlay = PririTia.Overlay;
using MimeKit;
using Syncfusion.Excel;
using Syncfusion.Windows.Forms.Grid.Grouping;
using System.Text.Encodings.Web;
using System.Dynamic;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        #region workbook
        /// <summary>
        /// Runs the steps from the position Ae6y1z8y through lastRow and returns null on success or
        /// a message otherwise; a non-empty result from any step stops the run and is returned as
        /// it is. The position is reset to 0, AeJWBz is cleared and AeJ1wb5v is called whenever
        /// Aek3xQ9w is false or the position is -1, so -1 marks a run that went past the end.
        /// </summary>
        public async Task<string?> Aev3wr(CancellationTokenSource cts, int AevZ8zX)
        {
            if (cts.IsCancellationRequested) return null;
            // Nothing runs when there are no steps or when Aevz9y3g.AeJ5gVw rejects Ae0x0qzx; the
            // returned null is the same value a successful run gives.
            if (Ae0j4wxg == null || Ae0j4wxg.Count == 0 || !Aevz9y3g.AeJ5gVw(Ae0x0qzx)) return null;
            if (!aeCore.Ae2x1vZW)
            {
                await Ae6xGGQ;
            }
            try
            {
                if (!Aek3xQ9w || Ae6y1z8y == -1)
                {
                    Ae6y1z8y = 0;
                    AeJWBz.Clear();
                    AeJ1wb5v();
                }
                int lastRow = Ae0j4wxg.Count;
                // AevZ8zX is used as the last step to run only when it lies between step 0 and the
                // last index.
                if (AevZ8zX >= 0 && AevZ8zX < lastRow)
                {
                    lastRow = AevZ8zX;
                }
                // With the defaults above, an out-of-range AevZ8zX leaves lastRow at Count, and
                // this turns it into Ae6y1z8y so that only the current step runs. Example: with 5
                // steps and position 2, an AevZ8zX of 9 gives lastRow 2, an AevZ8zX of 4 runs steps
                // 2 to 4, and an AevZ8zX of 1 starts over and runs steps 0 to 1.
                if (lastRow >= Ae0j4wxg.Count)
                {
                    lastRow = Ae6y1z8y;
                }
                if (lastRow < Ae6y1z8y)
                {
                    Ae6y1z8y = 0;
                    AeJWBz.Clear();
                    AeJ1wb5v();
                }
                // Reached only when the position itself is past the last index. Example: with 5
                // steps, position 5 and an out-of-range AevZ8zX, lastRow becomes 5 and 5 > 4, so
                // the run is marked with -1 and the next call starts again from step 0.
                if (lastRow > Ae0j4wxg.Count - 1)
                {
                    Ae6y1z8y = -1;
                    return aeCore.g[496];
                }
                string? lastCommand = null;
                // A first step whose first line contains the marker text is a settings block, not
                // a command. It is read only while the position is still 0, and its lines choose
                // the workbook, worksheet, cells and column count to load before the remaining
                // steps run.
                if (Ae6y1z8y < 1 && Ae0j4wxg.Count > 0 && Ae0j4wxg[0] != null && Ae0j4wxg[0].Count > 0 && Ae0j4wxg[0][0] != null && Ae0j4wxg[0][0].Contains(aeCore.g[346]))
                {
                    try
                    {
                        _ = Ae2jBjj.Ae0jkK9x;
                        string? worksheet = null;
                        string? commandText = null;
                        // Defaults to Ae7jJxw; only a different value opens a second connection
                        // below.
                        string? workbook = Ae7jJxw;
                        string? topLeftCell = null;
                        string? cellRange = null;
                        int columnsToRead = 1;
                        bool firstOption = false;
                        bool secondOption = false;
                        bool thirdOption = false;
                        // Each line is matched by prefix, ignoring case, and its value is
                        // everything after the first '='. A later line with the same prefix
                        // overwrites an earlier one.
                        foreach (string? line in Ae0j4wxg[0])
                        {
                            if (string.IsNullOrEmpty(line)) continue;
                            if (line.StartsWith(aeCore.g[473], StringComparison.OrdinalIgnoreCase))
                            {
                                workbook = line.Substring(line.IndexOf('=') + 1).Trim();
                            }
                            else if (line.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                            {
                                worksheet = line.Substring(line.IndexOf('=') + 1).Trim();
                                worksheet = await Ae5vvV(worksheet, cts);
                            }
                            else if (line.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                            {
                                // Cell references are uppercased, so "b2" and "B2" are passed on
                                // the same way.
                                topLeftCell = line.Substring(line.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (line.StartsWith(aeCore.g[474], StringComparison.OrdinalIgnoreCase))
                            {
                                cellRange = line.Substring(line.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (line.StartsWith(aeCore.g[475], StringComparison.OrdinalIgnoreCase))
                            {
                                // A value that fails to parse leaves columnsToRead at 0 through
                                // TryParse and is then raised to 1, as is any negative number. For
                                // example, "3" reads three columns, while "x" or "-2" reads one.
                                _ = int.TryParse(line.Substring(line.IndexOf('=') + 1).Trim(), out columnsToRead);
                                if (columnsToRead < 1) columnsToRead = 1;
                            }
                            else if (line.StartsWith(aeCore.g[476], StringComparison.OrdinalIgnoreCase))
                            {
                                commandText = line.Substring(line.IndexOf('=') + 1).Trim();
                            }
                            else if (line.StartsWith(aeCore.g[497], StringComparison.OrdinalIgnoreCase))
                            {
                                firstOption = true;
                            }
                            else if (line.StartsWith(aeCore.g[478], StringComparison.OrdinalIgnoreCase))
                            {
                                secondOption = true;
                            }
                        }
                        // The settings block counts as consumed, so the position moves to 1 and
                        // the command loop below starts with the second step. When lastRow is 0,
                        // that loop runs nothing.
                        if (Ae6y1z8y < Ae0j4wxg.Count)
                        {
                            Ae6y1z8y++;
                        }
                        // An optional command line is run first through Ae2jBjj.AeqgZG, with the
                        // two flag lines as options; its result is discarded.
                        if (!string.IsNullOrEmpty(commandText))
                        {
                            _ = await Ae2jBjj.AeqgZG(commandText, firstOption, secondOption, cts);
                        }
                        string? result = null;
                        aeTable? table = new aeTable(this);
                        try
                        {
                            Aek1z2qG? connection = Ae2jBjj;
                            // Reading from a workbook other than Ae7jJxw uses a new Aek1z2qG built
                            // from Ae2jBjj's AevZGq and Ae0xggX. A non-null result from either
                            // Aek7k9gQ or AeQG8w9g is returned as the message, and no steps run.
                            if (workbook != Ae7jJxw)
                            {
                                connection = new Aek1z2qG(this, Ae2jBjj.AevZGq, Ae2jBjj.Ae0xggX, workbook);
                                aeCore.Aevz9y3g.AeJbV8q(aeCore.g[101]);
                                result = await connection.Aek7k9gQ(false, cts);
                                if (result != null)
                                {
                                    return result;
                                }
                                result = await connection.AeQG8w9g(cts);
                                if (result != null)
                                {
                                    return result;
                                }
                            }
                            if (connection == null)
                            {
                                result = aeCore.g[480] + workbook;
                                return result;
                            }
                            // The table is read from the chosen worksheet, top-left cell and
                            // range; a null table ends the run with a message.
                            table = await connection.Ae9qjG8v(worksheet, topLeftCell, cellRange, false, thirdOption, cts);
                            if (table == null)
                            {
                                return aeCore.g[481];
                            }
                            // AexGJ is awaited only when the connection reports AeQww1y.
                            if (connection.AeQww1y)
                            {
                                await connection.AexGJ(cts);
                                connection = null;
                            }
                            connection = null;
                        }
                        catch
                        {
                            throw;
                        }
                        int columnCount = table.Aek3xqV;
                        int columnOffset = 0;
                        AeQ9w1qW();
                        int rowCount = table.AeJBQ6w.Count;
                        // Each row is stored in AeJWBz under "ᴁ" plus the row's AekqkZ value. It
                        // holds at most columnsToRead cells starting at columnOffset, cut short at
                        // the table's column count. Example: with 5 columns, offset 0 and
                        // columnsToRead 3, cells 0 to 2 are kept.
                        for (int row = 0; row < rowCount; row++)
                        {
                            string[] values = table.Ae5j2yj8g(row);
                            List<string?> items = new List<string?>();
                            for (int column = 0; column < columnsToRead && columnOffset + column < columnCount; column++)
                            {
                                items.Add(values[columnOffset + column]);
                            }
                            string key = "ᴁ" + table.AekqkZ(row);
                            // Removing the key first means a repeated key keeps the last row
                            // stored under it instead of failing on Add.
                            if (AeJWBz.ContainsKey(key))
                            {
                                AeJWBz.Remove(key);
                            }
                            AeJWBz.Add(key, items);
                        }
                        // The same column slice of the whole table is kept under "ᴁ Current
                        // Table", and that entry later decides whether Aeq3qG4g runs.
                        Aekxz5w["ᴁ Current Table"] = table.AejgV5q(columnOffset, columnsToRead);
                        List<List<string?>> commands = new List<List<string?>>();
                        // Steps are cloned with aeCore.Clone before they run. lastCommand keeps
                        // the last line of the last step in the range, for the choice made after
                        // the loop.
                        for (int index = Ae6y1z8y; index <= lastRow; index++)
                        {
                            List<string?> command = aeCore.Clone(Ae0j4wxg[index]);
                            commands.Add(command);
                            if (command.Count > 0)
                            {
                                lastCommand = command[command.Count - 1];
                            }
                        }
                        // Ae5g(false) is called before the first step and again after each step
                        // that returns no text.
                        Ae5g(false);
                        foreach (List<string?> command in commands)
                        {
                            result = await Ae1qQqx(command, true, cts);
                            // When the token is cancelled and the step returned nothing, a fixed
                            // message replaces the empty result; any non-empty result ends the
                            // run.
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                            {
                                result = aeCore.g[48];
                            }
                            if (!string.IsNullOrEmpty(result))
                            {
                                return result;
                            }
                            Ae5g(false);
                        }
                        Ae5g(false);
                        columnOffset = columnOffset + columnCount;
                        worksheet = null;
                        commandText = null;
                        workbook = null;
                        topLeftCell = null;
                        cellRange = null;
                        table = null;
                    }
                    catch (Exception ex1)
                    {
                        // Any failure while loading or running, including one rethrown from the
                        // connection block, calls AeQ9w1qW and Ae5g(false), is logged through
                        // AeqbzQ, and is returned as "!Exception " text. A message containing the
                        // matched text is swapped for a fixed one.
                        AeQ9w1qW();
                        Ae5g(false);
                        AeqbzQ(aeCore.g[498], ex1);
                        string message = "!Exception " + aeCore.g[499] + ex1?.Message;
                        if (message.Contains(aeCore.g[489]))
                        {
                            message = "!Exception " + aeCore.g[500];
                        }
                        return message;
                    }
                }
                else
                {
                    try
                    {
                        // Without a settings block the range runs as it is; the bounds and null
                        // checks skip missing steps instead of throwing.
                        List<List<string?>> commands = new List<List<string?>>();
                        for (int index = Ae6y1z8y; index <= lastRow; index++)
                        {
                            if (index < Ae0j4wxg.Count && Ae0j4wxg[index] != null)
                            {
                                List<string?> command = aeCore.Clone(Ae0j4wxg[index]);
                                commands.Add(command);
                                if (command.Count > 0)
                                {
                                    lastCommand = command[command.Count - 1];
                                }
                            }
                        }
                        Ae5g(false);
                        foreach (List<string?> command in commands)
                        {
                            string? result = await Ae1qQqx(command, true, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                            {
                                result = aeCore.g[48];
                            }
                            if (!string.IsNullOrEmpty(result))
                            {
                                return result;
                            }
                            Ae5g(false);
                        }
                    }
                    catch (Exception ex2)
                    {
                        AeQ9w1qW();
                        Ae5g(false);
                        AeqbzQ(aeCore.g[501], ex2);
                        string message = "!Exception " + aeCore.g[502] + ex2?.Message;
                        if (message.Contains(aeCore.g[489]))
                        {
                            message = "!Exception " + aeCore.g[503];
                        }
                        return message;
                    }
                }
                // After every step has succeeded, AeqK1j and Ae5g(false) run, and the last line of
                // the range picks what follows. Any of three prefixes calls Aeq9bQ1g; otherwise
                // Aeq3qG4g runs only if a table was stored.
                AeqK1j();
                Ae5g(false);
                if (!string.IsNullOrEmpty(lastCommand) && (lastCommand.StartsWith(aeCore.g[504], StringComparison.OrdinalIgnoreCase) || lastCommand.StartsWith(aeCore.g[505], StringComparison.OrdinalIgnoreCase) || lastCommand.StartsWith(aeCore.g[506], StringComparison.OrdinalIgnoreCase)))
                {
                    // The result of Aeq9bQ1g is discarded, and control falls through to the final
                    // return of null.
                    _ = await Aeq9bQ1g(cts);
                }
                else
                {
                    try
                    {
                        if (Aekxz5w.ContainsKey("ᴁ Current Table"))
                        {
                            _ = await Aeq3qG4g(cts);
                        }
                    }
                    catch (Exception ex3)
                    {
                        // A failure in Aeq3qG4g becomes "!Exception " text in the same way, with
                        // the matched text replaced by its own fixed message, and is logged.
                        AeQ9w1qW();
                        string? message = ex3?.Message;
                        if (message?.Contains(aeCore.g[489]) == true)
                        {
                            message = "!Exception " + aeCore.g[507];
                        }
                        else
                        {
                            message = "!Exception " + aeCore.g[508] + ex3?.Message;
                        }
                        AeqbzQ(aeCore.g[509], ex3);
                        return message;
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Catches anything the inner handlers did not, such as a failure in AeJ1wb5v,
                // AeqK1j or Aeq9bQ1g. Two known message texts map to prefixed fixed messages; any
                // other message is returned as it is, without the "!Exception " prefix.
                AeQ9w1qW();
                string? message = ex?.Message;
                if (message.Contains(aeCore.g[489]))
                {
                    message = "!Exception " + aeCore.g[510];
                }
                else if (message.Contains(aeCore.g[511]))
                {
                    message = "!Exception " + aeCore.g[512];
                }
                AeqbzQ(aeCore.g[513], ex);
                return message;
            }
            return null;
        }
        #endregion workbook

        #region popup
        /// <summary>
        /// Shows a PopupWindow for url, sized from AeVG5w7z and AeJYg6j, and waits until the popup
        /// signals Aej7w5kv or cts is cancelled. It then returns the popup's AeJ2jkZ through the
        /// field Aej9b8k5x. AekjY2x is set while the popup is open and restored in the finally
        /// block.
        /// </summary>
        public async Task<List<string>?> AeqmvN26(string url, double AeVG5w7z, double AeJYg6j, List<string>? Aekw3vV, CancellationTokenSource cts)
        {
            if (!aeCore.Ae2x1vZW)
            {
                await Ae6xGGQ;
            }
            PopupWindow? popup = null;
            string previousStatus = AekjY2x;
            double height = AeJYg6j;
            try
            {
                try
                {
                    AekjY2x = aeCore.g[103];
                    Aevz9y3g.AeJbV8q(aeCore.g[104] + url);
                    AeQWZG(aeCore.g[105] + url);
                    // The url is split at its first ':' into aeCore.Aej3bJG and aeCore.AeXzy7x.
                    // For example, "a:b:c" gives "a" and "b:c", and "abc" gives null and "abc".
                    if (url.Contains(':'))
                    {
                        aeCore.Aej3bJG = url.Substring(0, url.IndexOf(':'));
                        aeCore.AeXzy7x = url.Substring(url.IndexOf(':') + 1);
                    }
                    else
                    {
                        aeCore.Aej3bJG = null;
                        aeCore.AeXzy7x = url;
                    }
                    // Only one popup per url is kept. An existing one has its AeVGwy token
                    // cancelled and is closed before the new one is registered. The map is cleared
                    // when that popup was its only entry; otherwise just this url is removed.
                    if (aeCore.Ae7vZW2b.ContainsKey(url))
                    {
                        if (!aeCore.Ae7vZW2b[url].AeVGwy.IsCancellationRequested)
                        {
                            aeCore.Ae7vZW2b[url].AeVGwy.Cancel();
                        }
                        aeCore.Ae7vZW2b[url].Close();
                        if (aeCore.Ae7vZW2b.Count == 1)
                        {
                            aeCore.Ae7vZW2b.Clear();
                        }
                        else
                        {
                            _ = aeCore.Ae7vZW2b.TryRemove(url, out PopupWindow? removed);
                        }
                    }
                    // A null Aekw3vV is passed on as a new empty list.
                    if (Aekw3vV == null)
                    {
                        popup = new PopupWindow(this, url, new List<string>(), cts);
                    }
                    else
                    {
                        popup = new PopupWindow(this, url, Aekw3vV, cts);
                    }
                    aeCore.Ae7vZW2b.TryAdd(url, popup);
                    if (popup != null)
                    {
                        popup.Show();
                        // The size is scaled by the form's AutoScaleDimensions against 7 by 15.
                        // Example: with AutoScaleDimensions of 14 by 30, AeVG5w7z 400 and AeJYg6j
                        // 300 give 800 by 600 pixels, while 7 by 15 leaves the values unchanged.
                        float scaleWidth = popup.AutoScaleDimensions.Width;
                        float scaleHeight = popup.AutoScaleDimensions.Height;
                        popup.Width = (int)(AeVG5w7z * scaleWidth / 7);
                        popup.Height = (int)(height * scaleHeight / 15);
                        Aevz9y3g.AeK6gQ();
                        // WaitAsync throws when cts is cancelled, and the catch below takes over.
                        // Aej9b8k5x is therefore assigned only when the wait ends normally.
                        await popup.Aej7w5kv.WaitAsync(cts.Token);
                        // As at the start, Ae6xGGQ is awaited when aeCore.Ae2x1vZW is false,
                        // before the popup's result is read.
                        if (!aeCore.Ae2x1vZW)
                        {
                            await Ae6xGGQ;
                        }
                        Aej9b8k5x = popup.AeJ2jkZ;
                    }
                }
                catch (Exception ex)
                {
                    // A cancellation is recorded in AejB2jv.Aev2wqW and Aevz9y3g as a fixed
                    // message, without logging. Any other failure is logged through AeqbzQ and
                    // recorded with its message, joined by aeCore.AeKb0q6z.
                    if (cts.IsCancellationRequested)
                    {
                        if (AejB2jv != null)
                        {
                            AejB2jv.Aev2wqW = aeCore.g[48];
                        }
                        aeCore.Aevz9y3g.AeJbV8q(aeCore.g[48]);
                    }
                    else
                    {
                        if (AejB2jv != null)
                        {
                            AejB2jv.Aev2wqW = "!Exception " + aeCore.g[106] + aeCore.AeKb0q6z + ex?.Message;
                        }
                        AeqbzQ(aeCore.g[106], ex);
                        aeCore.Aevz9y3g.AeJbV8q("!Exception " + aeCore.g[106] + aeCore.AeKb0q6z + ex?.Message);
                    }
                }
            }
            finally
            {
                // Cleanup runs on every path: the popup is closed with its errors ignored, its url
                // entry is removed, and AekjY2x gets back the value saved on entry.
                if (!aeCore.Ae2x1vZW)
                {
                    await Ae6xGGQ;
                }
                if (popup != null)
                {
                    try
                    {
                        popup.Close();
                        popup = null;
                    }
                    catch
                    {
                    }
                }
                if (aeCore.Ae7vZW2b.ContainsKey(url))
                {
                    _ = aeCore.Ae7vZW2b.TryRemove(url, out PopupWindow? closed);
                }
                AekjY2x = previousStatus;
            }
            // On cancellation or failure the field is not reassigned in this call, so the value it
            // held before is returned.
            return Aej9b8k5x;
        }
        #endregion popup
    }
}
