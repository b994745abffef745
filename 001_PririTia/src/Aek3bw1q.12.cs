/*
 * Runs named operations for this partial class and reports each outcome as a status string.
 * AeJk5kQ turns a 'Library.Method' text into a connector type name, reinstalls the connector
 * through AeV3zk2j if it is absent, and creates it by reflection. It stores table results under
 * the "ᴁ Current Table" key of Ae9kjWb and converts every other result into a message. AeFv1x and
 * Ae40x1 run longer sequences of this instance's steps and show results through Ae7kg0w. After
 * awaits they hop back to aeCore.MainThreadContext before touching state again.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.CSharp.RuntimeBinder;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using aeGlobalConstants;
using aeObjects;
using System.Text.Json;
using System.Management;
using ExcelDna.Integration;
using System.Reflection.Emit;
using aeTypes;
using aeExecute;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        // Invokes a connector method given as 'Library.Method', and returns the result
        /// <returns>Result string from the connector method if success. Returns null if cancellation has been requested. Returns a string starting with "!Exception " containing exception message if an exception.</returns>
        public async Task<string> AeJk5kQ(string AeJk5kQ = null, CancellationTokenSource cts = null)
        {
            // A token that is already cancelled makes the method return this null before the text
            // is checked.
            string result = null;
            if (cts.IsCancellationRequested) { return result; }
            result = null;
            // Empty text, text without a dot, or text starting with a dot returns the g[350]
            // message with the input appended. For example, "Sales" fails because it has no dot.
            if (string.IsNullOrEmpty(AeJk5kQ) || !AeJk5kQ.Contains('.') || AeJk5kQ.StartsWith('.')) { result = aeCore.g[350] + AeJk5kQ; return result; }
            try
            {
                // Split into: library.method
                var tabSplit = AeJk5kQ.Split('.');
                // Only the first two parts are read, so "A.B.C" targets library "A" and method
                // "B".
                var libraryTask = tabSplit[0];
                if (libraryTask == aeCore.g[351]) { libraryTask = aeCore.g[353]; }
                // For example, library "Stats" gives the type name "aeConnectorStats".
                var typeShortName = "aeConnector" + libraryTask;
                if (!AeV3zk2j.AeJgJZ(typeShortName))
                { // Try to re-install it
                    // A requirement entry with a non-empty License is marked unavailable.
                    // Otherwise AewVv downloads the product and version, and only a reply starting
                    // with g[241] counts as installed.
                    var reqFile = AeV3zk2j.Aeqzgb(typeShortName);
                    if (reqFile != null && !string.IsNullOrEmpty(reqFile.License)) { result = aeCore.g[354] + libraryTask; }
                    else
                    {
                        var resDL = await aeCore.AeV3zk2j.AewVv(reqFile.Product, reqFile.Version, aeCore.AeK6j2gW, aeCore.AeV8xG2k, null, true, cts);
                        if (string.IsNullOrEmpty(resDL) || !resDL.StartsWith(aeCore.g[241])) { result = aeCore.g[354] + libraryTask; }
                        else { aeCore.AeQ3ywY(aeCore.g[263] + reqFile.Product + "-" + reqFile.Version); }
                    }
                }
                // This check runs even after a reinstall, so a connector still missing from
                // aeCore.AeJVw5z returns the g[355] message.
                if (!aeCore.AeJVw5z.Contains(typeShortName)) { result = aeCore.g[355] + libraryTask; return result; }
                // A method part starting with "ᴁ" returns before any connector is created.
                if (tabSplit[1].StartsWith("ᴁ")) { return result; } // Leave current table alone
                string mCode = aeCore.g[557] + tabSplit[1];
                // The type is looked up by a name built from a prefix, the connector name and a
                // suffix.
                Type? thisType = Type.GetType(aeCore.g[357] + typeShortName + aeCore.g[358]);
                try
                {
                    // Connectors are built with this instance as the sole constructor argument and
                    // called through dynamic binding; any failure in this inner block is returned
                    // as an exception message.
                    dynamic obj = Activator.CreateInstance(thisType, new object[] { this });
                    // The constructor receives this instance, and Ae6qzzK is resolved at run time
                    // through dynamic binding.
                    object res = await obj.Ae6qzzK(mCode, typeShortName, cts);
                    if (res is aeTable aeTab)
                    {
                        Ae9kjWb["ᴁ Current Table"] = aeTab;
                        // When the stored table passes these row, count and kind checks and its
                        // first source entry is a single text starting with '!', that text is
                        // returned as the error.
                        if (Ae9kjWb["ᴁ Current Table"].Aej0v9y5g.Count == 1 && Ae9kjWb["ᴁ Current Table"].Aex6qK1x(0) == 1 && (Ae9kjWb["ᴁ Current Table"].AekQ3qy(0) == aeCore.g[558] || Ae9kjWb["ᴁ Current Table"].AekQ3qy(0) == aeCore.g[168]))
                        { // output table was a matrix with a single formula
                            var source = Ae9kjWb["ᴁ Current Table"].Aexb7vX[0];
                            if (source.Length == 1 && source[0] is not null)
                            { // there is at least one formula
                                if (!string.IsNullOrEmpty(source[0]) && source[0].StartsWith(char.ToString('!'))) // extracted text is an error formula
                                { result = source[0]; return result; } // Return the error string, stop calculating
                            }
                        }
                    }
                    else if (res is object[])
                    {   // Convert the object[] result into a currentTable
                        // An object[] result is wrapped in a new aeTable and then goes through the
                        // same single-formula error check.
                        Ae9kjWb["ᴁ Current Table"] = new aeTable(res);
                        if (Ae9kjWb["ᴁ Current Table"].Aej0v9y5g.Count == 1 && Ae9kjWb["ᴁ Current Table"].Aex6qK1x(0) == 1 && (Ae9kjWb["ᴁ Current Table"].AekQ3qy(0) == aeCore.g[558] || Ae9kjWb["ᴁ Current Table"].AekQ3qy(0) == aeCore.g[168]))
                        { // output table was a matrix with a single formula
                            var source = Ae9kjWb["ᴁ Current Table"].Aexb7vX[0];
                            if (source.Length == 1 && source[0] is not null)
                            { // there is at least one formula
                                if (!string.IsNullOrEmpty(source[0]) && source[0].StartsWith(char.ToString('!'))) // extracted text is an error formula
                                { result = source[0]; return result; } // Return the error string, stop calculating
                            }
                        }
                    }
                    else if (res is string)
                    {
                        // Strings already starting with '!' pass through unchanged. Any other
                        // string gets an "!Error " prefix, so "done" becomes "!Error " + g[559] +
                        // "done".
                        if (res.ToString().StartsWith(char.ToString('!')))
                        {
                            result = res.ToString();
                        }
                        else { result = "!Error " + aeCore.g[559] + res; }
                    }
                    else if (res is not null) { result = aeCore.g[560]; } // Return general message for unexpected things.
                    else { result = null; }
                }
                catch (Exception ex) { result = "!Exception " + aeCore.g[561] + aeCore.MessageSeparator + ex?.Message; }
            }
            catch (Exception ex) { result = "!Exception " + aeCore.g[561] + aeCore.MessageSeparator + ex?.Message; return result; }
            return result;
        }
        public async Task AeFv1x(CancellationTokenSource cts = null)
        {
            // An empty AeGZ shows the g[143] message and stops before the row list is built.
            if (cts.IsCancellationRequested) { return; }
            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }
            if (string.IsNullOrEmpty(AeGZ)) { _ = Ae7kg0w(aeCore.g[143]); return; }
            Ae5k1jG9v = false;
            // The status is cleared before the calculation starts. The Ae7kg0w task is discarded,
            // not awaited.
            _ = Ae7kg0w(string.Empty);
            var rowList = Ae1q5q();
            string calcResult = await Ae0q1qj(rowList, cts);
            // The awaited calculation may resume on another thread, so control returns to the main
            // context before the status and Aej1y are updated.
            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }
            if (!string.IsNullOrEmpty(calcResult)) { _ = Ae7kg0w(calcResult); }
            Aej1y = true;
        }
        public async Task<int> AeX0x4x()
        {
            // Ae7y is called only after control is on the main context.
            if (aeCore.IsOnMainThread == false) { await aeCore.MainThreadContext; }
            var returnVal = Ae7y();
            return returnVal;
        }
        public async Task Ae40x1(CancellationTokenSource cts = null)
        {
            if (cts.IsCancellationRequested) { return; }
            // Ae40x1 runs only when AeGZ is set and Ae2jWzz has entries. Otherwise it shows the
            // g[140] message.
            if (string.IsNullOrEmpty(AeGZ) || Ae2jWzz == null || Ae2jWzz.Count == 0) { _ = Ae7kg0w(aeCore.g[140]); return; }
            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }
            Aez();
            Ae5k1jG9v = false;
            await Task.Delay(45);
            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }

            string hexmEdgeResult;
            try
            {
                // A stored value starting with '!' resets Ae3y1zK to -1 before the run.
                if (!string.IsNullOrEmpty(Ae0x3v8v) && Ae0x3v8v.StartsWith(char.ToString('!'))) { Ae3y1zK = -1; }

                _ = Ae7kg0w(AevX7q5g);
                _ = await Ae6q1v6g1b(cts);
                AeQ8z();
                await Task.Delay(45);
                try
                {
                    hexmEdgeResult = await Ae3yBK(cts);
                    // A cancelled run that produced no text reports g[47], and any other empty
                    // result reports g[105].
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(hexmEdgeResult)) { hexmEdgeResult = aeCore.g[47]; }
                    if (string.IsNullOrEmpty(hexmEdgeResult)) { _ = Ae7kg0w(aeCore.g[105]); }
                    else { _ = Ae7kg0w(hexmEdgeResult); }
                    Aeg(false);
                    // Ae5jzx3b collects this run's messages. They are sent to AeQ3ywY as one array
                    // and then cleared, so the next run starts empty.
                    if (!string.IsNullOrEmpty(hexmEdgeResult)) { Ae5jzx3b.Add(hexmEdgeResult); } // Add it to the bundle

                    aeCore.AeQ3ywY(aeCore.g[141], Ae5jzx3b?.ToArray());
                    Ae5jzx3b.Clear();
                }
                catch (Exception ex) { aeCore.AeQ8vyG(aeCore.g[142], ex); _ = Ae7kg0w(ex?.Message); }
            }
            finally
            {
                // These steps run whether the block above completes or throws. The early returns
                // at the top happen before the try, so they skip these steps.
                _ = await AeqVY(cts);
                aeCore.Ae3jB8jx();
                if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }
            }
        }
    }
}
