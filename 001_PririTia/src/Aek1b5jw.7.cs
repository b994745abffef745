/*
 * Runs a sequence of command lists against a spreadsheet host and can replay the lists it has
 * gathered. Ae4qcWTq splits the stored sheet-and-cell address at its first '!' and adds an
 * activation list and the lines read from a source range to the shared list AeJYb8y. It runs each
 * one by its index through Ae0j1qY, then reads a reply whose keys choose an output target and
 * whether to replay. Ae9q0cWZ rebuilds AeJYb8y with one entry swapped and sends it to Ae3q1qWk,
 * and Ae8jyZ3y picks one of two calls on Ae3jv1v2y. Several steps wait on Aex5gj8q while Ae2x2kX0q
 * is false.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using System;
using static PririTia.raldaDex;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.Windows;
using System.Threading;
using System.Linq;
using System.Text.Json;
using ExcelDna.Integration;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Lists;
using Microsoft.CSharp.RuntimeBinder;
using System.IO.Compression;
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Components.WebView;
using System.ComponentModel;
using System.Dynamic;

namespace PririTia
{
    public partial class Aek1b5jw : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null without doing anything when cancellation is already requested, or when the
        /// stored address is empty or has no '!'. Otherwise it returns an error text, or null on
        /// success. Each list it runs is appended to AeJYb8y, AeKj4kb is set, and its index (Count
        /// - 1) is passed to Ae0j1qY. Every path past the address checks, including a caught
        /// exception, ends by calling Ae0q0vWX and Clear.
        /// </summary>
        public async Task<string> Ae4qcWTq(string sourceRange, CancellationTokenSource cts)
        {
            string error;

            //INIT

            if (cts.IsCancellationRequested) { return null; }

            error = null;

            if (string.IsNullOrEmpty(Ae3jv1v2y.AeJ5xy6g))
            {
                return null;
            }

            if (!Ae3jv1v2y.AeJ5xy6g.Contains(char.ToString('!')))
            {
                return null;
            }

            try
            {
                string temp;
                List<string> temp_list;

                temp_list = new List<string>();
                List<string> sComm1;
                string worksheet;
                string topleftcell, fullCell;

                sComm1 = new List<string>();

                ///////////////////////////////////////
                Clear(); //clear fields

                ///////////////////////////////////////


                worksheet = Ae3jv1v2y.AeJ5xy6g.Substring(0, Ae3jv1v2y.AeJ5xy6g.IndexOf(char.ToString('!')));
                // The address is split at the first '!', so "Sheet1!B2" gives worksheet "Sheet1"
                // and topleftcell "B2"; any later '!' stays in topleftcell.
                topleftcell = Ae3jv1v2y.AeJ5xy6g.Substring(Ae3jv1v2y.AeJ5xy6g.IndexOf(char.ToString('!')) + 1);
                fullCell = worksheet + g[186] + topleftcell;

                //Activate the selected sheet and cell
                sComm1.Add(g[323] + worksheet);
                sComm1.Add("set worksheet=" + worksheet);
                sComm1.Add("set topleftcell=" + topleftcell);
                sComm1.Add(g[324]);
                AeJYb8y.Add(sComm1);
                AeKj4kb = true;
                error = await Ae0j1qY(AeJYb8y.Count - 1, cts);


                // A cancellation that produced no error text becomes g[47], so the checks below
                // treat it as a failure and skip the remaining steps.
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                {
                    error = g[47];
                }

                if (string.IsNullOrEmpty(error))
                {
                    //Read Range
                    Aek3gWW.Ae8j9vWK(g[325] + sourceRange);
                    temp_list = await Ae8jyZ3w(sourceRange, null, cts);

                    //temp_list shoud not be empty
                    if (temp_list != null && temp_list.Count > 0)
                    {
                        temp = temp_list[0];
                        if (!string.IsNullOrEmpty(temp))
                        {
                            // A single line starting with '!' is the read's error reply. It
                            // becomes the result, and the list is emptied so nothing is queued
                            // from it.
                            if (temp[0] == '!' && temp_list.Count == 1)
                            {
                                //return error
                                error = temp;
                                temp_list.Clear();
                            }
                            else
                            {

                                //Analytics Command
                                if (temp.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                {
                                    temp = temp.Substring("FUNCTION ".Length);
                                }

                                // The read lines are queued as their own command list and passed
                                // to Ae0j1qY by index, like the activation list.
                                AeJYb8y.Add(temp_list);
                                AeKj4kb = true;
                                error = await Ae0j1qY(AeJYb8y.Count - 1, cts);

                                //fall into error == null code check below
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                                {
                                    error = g[47];
                                }
                            }
                        }
                    }
                    else
                    { //except if error
                        // A null or empty read result is also reported as g[47].
                        error = g[47];
                    }
                }

                if (!string.IsNullOrEmpty(error))
                {
                    Aek3gWW.Ae8j9vWK(error);
                }
                else
                {
                    //OK
                    //Read Lastcommand
                    await Aeq0q7yY(cts);
                    string onspreadsheet = null, onwindowspreadsheet = null;
                    bool back = false;
                    List<string> lc2 = new List<string>();
                    // The reply is a list of lines. A single line starting with '!' counts as an
                    // error and only triggers Ae0q0vWX, which also runs again at the end; any
                    // other reply is parsed as key=value lines.
                    lc2 = await AeqBW6q(g[326], lc2, 800, 380, cts);

                    if (lc2.Count == 1 && lc2[0].StartsWith('!'))
                    {
                        await Ae0q0vWX(cts);
                    }
                    else
                    {

                        foreach (string s in lc2)
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                if (s.StartsWith(g[327], StringComparison.OrdinalIgnoreCase))
                                {
                                    // The value is the text after the first '='. If there is no
                                    // '=', IndexOf gives -1 and the whole line is kept.
                                    onspreadsheet = s.Substring(s.IndexOf('=') + 1);
                                }
                                else if (s.StartsWith(g[328], StringComparison.OrdinalIgnoreCase))
                                {
                                    onwindowspreadsheet = s.Substring(s.IndexOf('=') + 1);
                                    // A target address is kept only when it has a '!' to split
                                    // into sheet and cell; otherwise it is reset to null.
                                    if (string.IsNullOrEmpty(onwindowspreadsheet) || !onwindowspreadsheet.Contains('!'))
                                    {
                                        onwindowspreadsheet = null;
                                    }
                                }
                                else if (s.StartsWith(g[329], StringComparison.OrdinalIgnoreCase))
                                {
                                    back = true;
                                }
                            }
                        }

                        List<string> vl1 = new List<string>();
                        // onspreadsheet selects a target by matching g[330], g[334] or g[336]. Any
                        // other value queues nothing and leaves vl1 empty.
                        if (onspreadsheet == g[330])
                        {
                            vl1.Add(g[331] + worksheet);
                            vl1.Add("set worksheet=" + worksheet);
                            vl1.Add("set topleftcell=" + topleftcell);
                            vl1.Add(g[332]);
                            vl1.Add(g[333]);

                            AeJYb8y.Add(vl1);
                            AeKj4kb = true;
                            error = await Ae0j1qY(AeJYb8y.Count - 1, cts);

                            //fall into error == null code check below
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                            {
                                error = g[47];
                            }
                        }
                        else if (onspreadsheet == g[334])
                        {
                            List<string> wslist = new List<string>();
                            foreach (string s in Ae3jv1v2y.Ae0xzzB)
                            {
                                // The existing names are lowercased so the collision check below
                                // ignores case.
                                wslist.Add(s.ToLower());
                            }
                            string ws = sourceRange;
                            // The new sheet name comes from sourceRange: it is cut at the first
                            // g[283] and then limited to 25 characters.
                            if (ws.Contains(g[283])) { ws = ws.Substring(0, ws.IndexOf(g[283])); }
                            if (ws.Length > 25) { ws = ws.Substring(0, 25); }
                            // On a clash, numbered suffixes are tried from 1 upward until one is
                            // free; if suffix 1 is taken and 2 is free, x ends at 2. The suffix is
                            // added after the 25-character cut.
                            if (wslist.Contains(ws.ToLower()))
                            {
                                int x = 1;
                                while (wslist.Contains((ws + g[225] + x.ToString() + g[322]).ToLower()))
                                {
                                    x++;
                                }
                                ws = ws + g[225] + x.ToString() + g[322];
                            }

                            await Ae3jv1v2y.Ae9j0j7q4v(ws, cts);

                            vl1.Add(g[331] + ws);
                            vl1.Add("set worksheet=" + ws);
                            vl1.Add("set topleftcell=" + g[335]);
                            vl1.Add(g[333]);
                            // fullCell now points at the new sheet, and the replay below uses it.
                            fullCell = ws + g[292];
                            AeJYb8y.Add(vl1);
                            AeKj4kb = true;
                            error = await Ae0j1qY(AeJYb8y.Count - 1, cts);

                            //fall into error == null code check below
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                            {
                                error = g[47];
                            }
                        }
                        else if (onspreadsheet == g[336])
                        {
                            // The value is split at its first '!' like the stored address, and the
                            // list is queued only when that sheet is in Ae0xzzB.
                            string ws = onwindowspreadsheet.Substring(0, onwindowspreadsheet.IndexOf(char.ToString('!')));
                            string tp = onwindowspreadsheet.Substring(onwindowspreadsheet.IndexOf(char.ToString('!')) + 1);
                            if (Ae3jv1v2y.Ae0xzzB.Contains(ws))
                            {
                                vl1.Add(g[331] + ws);
                                vl1.Add("set worksheet=" + ws);
                                vl1.Add("set topleftcell=" + tp);
                                vl1.Add(g[333]);
                                fullCell = ws + g[186] + tp;
                                AeJYb8y.Add(vl1);
                                AeKj4kb = true;
                                error = await Ae0j1qY(AeJYb8y.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                                {
                                    error = g[47];
                                }
                            }
                            //else don't do anything
                        }

                        //OK
                        if (back)
                        {
                            // The replay order is activation list, read lines, then target list;
                            // vl1 is empty when no target branch queued anything.
                            List<List<string>> cmds = new List<List<string>>();

                            cmds.Add(sComm1);
                            cmds.Add(temp_list);
                            cmds.Add(vl1);

                            // The replay is followed by pane layout, Ae0q0jvJ on the same cell, a
                            // wait on Aex5gj8q if needed, and Ae3jZz0q(true).
                            await Ae3jv1v2y.Ae3q1qWk(fullCell, cmds, cts);

                            //Pane layout
                            await Ae3jv1v2y.Aewb0v(cts);

                            Ae0q0jvJ(fullCell);

                            //SpreadSheet To Handle WebView2 Resizing
                            if (!Ae2x2kX0q) { await Aex5gj8q; }

                            await Ae3jv1v2y.Ae3jZz0q(true, cts); //resize then automaticallly screenupdate
                        }

                        // Ae8qGkK runs for every non-error reply, whether or not a replay
                        // happened.
                        await Ae3jv1v2y.Ae8qGkK(cts);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message gets a prefix, so the result starts with '!' like the
                // error lines checked above.
                error = "!Error " + g[337] + ex.Message;
            }

            // This runs after success, error and exception alike; Clear then resets the fields so
            // the next call starts empty.
            await Ae0q0vWX(cts);
            Clear();

            return error;
        }

        /// <summary>
        /// Returns null when cancelled or when Ae3jv1v2y is null. Otherwise it waits for Aex5gj8q
        /// if Ae2x2kX0q is false, then returns the error text from Aekz6b when useLegacy is true,
        /// or from AeWVZ otherwise; both are called with false.
        /// </summary>
        private async Task<string> Ae8jyZ3y(bool useLegacy, CancellationTokenSource cts)
        {
            string error = null;

            if (cts.IsCancellationRequested) { return null; }

            if (Ae3jv1v2y == null) { return error; }

            if (!Ae2x2kX0q) { await Aex5gj8q; }

            if (useLegacy)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                error = await Ae3jv1v2y.Aekz6b(false, cts);
#pragma warning restore CS0618 // Type or member is obsolete
            }
            else
            {
                error = await Ae3jv1v2y.AeWVZ(false, cts);
            }

            return error;
        }

        /// <summary>
        /// Sends every list in AeJYb8y, with the one at index swapped for replacement, to Ae3q1qWk
        /// addressed to AeJ0zj2x. It then lays out panes and calls Ae0q0jvJ, and returns null in
        /// every case.
        /// </summary>
        private async Task<string> Ae9q0cWZ(int index, List<string> replacement, CancellationTokenSource cts)
        {
            List<List<string>> cmds = new List<List<string>>();

            int count;
            List<string> l;

            if (cts.IsCancellationRequested) { return null; }
            if (!Ae2x2kX0q) { await Aex5gj8q; }

            // If AeJYb8y is empty, cmds stays empty and replacement is unused, but Ae3q1qWk is
            // still called.
            if (AeJYb8y.Count > 0)
            {
                // An index past the end is clamped to the last entry: with 3 lists and index 5,
                // the third is replaced. A negative index matches no position, so no entry is
                // swapped.
                if (index >= AeJYb8y.Count) { index = AeJYb8y.Count - 1; }
                for (count = 0; count < AeJYb8y.Count; count++)
                {
                    if (count == index) { l = replacement; }
                    else { l = Clone(AeJYb8y[count]); };
                    cmds.Add(l);
                }
            }
            await Ae3jv1v2y.Ae3q1qWk(AeJ0zj2x, cmds, cts);

            //Pane layout
            await Ae3jv1v2y.Aewb0v(cts);

            //SpreadSheet To Handle WebView2 Resizing
            if (!Ae2x2kX0q) { await Aex5gj8q; }

            Ae0q0jvJ(AeJ0zj2x);

            return null;
        }

    }
}
