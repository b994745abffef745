/*
 * Async helpers on a partial class that return early once the cancellation token source is
 * cancelled and switch to the main thread before doing their work. AejY2jqj runs one step for a
 * chosen series index through AeJq9y, reports the outcome through Ae7kg0w, and passes the
 * collected messages to AeQ3ywY; once past its early returns it runs Ae3jB8jx and Aez, then
 * rethrows any exception it held. Ae0f9 and AeJ5zx0x choose work by sheet name or procedure name.
 * Aekj9zM maps a file name to a connector type, checks its license, creates it by reflection and
 * hands it the results list.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;
using System.Linq;
using ExcelDna.Integration;
using System.Text.RegularExpressions;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Mail;
using System.Net.Http;
using static PririTia.aeCore;
namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {       
        /// <summary>
        /// Returns null when cancelled or when Aej7vwX is null; otherwise useFirst picks AeKZG or
        /// Ae4wv5b, each called with false.
        /// </summary>
        private async Task<string> AejZ7j0k(bool useFirst, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            string result = null;
            if (Aej7vwX != null)
            {
                if (!IsOnMainThread)
                    await MainThreadContext;
                if (useFirst)
                    result = await Aej7vwX.AeKZG(false, cts);
                else
                    result = await Aej7vwX.Ae4wv5b(false, cts);
            }
            return result;
        }
        private async Task AejY2jqj(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (string.IsNullOrEmpty(AeGZ))
            {
                Ae7kg0w(g[143]);
                return;
            }

            Ae5k1jG9v = true;
            await Task.Delay(45);
            if (!IsOnMainThread)
                await MainThreadContext;
            string message = null;
            object ex = null;
            
            try
            {
                // A leading '!' in Ae0x3v8v forces Ae3y1zK to -1, so if Ae7y also returns -1 the
                // index passed to AeJq9y is -1.
                if (!string.IsNullOrEmpty(Ae0x3v8v) && Ae0x3v8v.StartsWith(char.ToString('!')))
                {
                    Ae3y1zK = -1;
                }
                Ae7kg0w(AevX7q5g);

                if (!IsOnMainThread)
                    await MainThreadContext;
                int selectedSeriesIndex = Ae7y();
                if (selectedSeriesIndex == -1)
                    selectedSeriesIndex = Ae3y1zK;
                await Task.Delay(45);
                message = null;
                try
                {
                    message = await AeJq9y(selectedSeriesIndex, cts);
                    // If cancellation leaves no message, g[47] is reported, so the case is told
                    // apart from the empty-result g[105] report.
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(message))
                        message = g[47];
                }
                catch (Exception err)
                {
                    // Errors from AeJq9y are turned into a "!Exception" message and reported like
                    // any other result; they are not rethrown.
                    message = $"!Exception {err?.Message}";
                }
                
                if (string.IsNullOrEmpty(message))
                    Ae7kg0w(g[105]);
                else
                    Ae7kg0w(message);

                if (!IsOnMainThread)
                    await MainThreadContext;
                Ae0j();
                if (!string.IsNullOrEmpty(message))
                    Ae5jzx3b.Add(message);
                AeQ3ywY(g[144], Ae5jzx3b?.ToArray());
                Ae5jzx3b.Clear();
                message = null;
            }
            catch (Exception e)
            {
                // The exception is held rather than thrown so that Ae3jB8jx and Aez still run;
                // ExceptionDispatchInfo then rethrows it with its original stack trace.
                ex = e;
            }

            Ae3jB8jx();
            if (!IsOnMainThread)
                await MainThreadContext;
            Aez();
            
            if (ex is Exception e2)
                ExceptionDispatchInfo.Capture(e2).Throw();
                
        }
        private async Task<bool> Ae0f9(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return false;
            // Returns true whenever it was not cancelled at entry, whichever branch ran or whether
            // Aej7vwX.AeJ3kzb was null.
            if (SelectedSheet == "ᴁ Step Results")
                await AeQQ5w9g(cts);
            else
            {
                if (!IsOnMainThread)
                    await MainThreadContext;
                if (Aej7vwX?.AeJ3kzb != null)
                {
                    await Aej7vwX.AejZ7j0k(true, cts);
                    await Aej7vwX.Ae8bzX(null, cts);
                }                
            }
            return true;
        }        
        private async Task<string> AeJ5zx0x(string procedureName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            if (!IsOnMainThread)
                await MainThreadContext;
            Clear();

            Aeqjb9v(procedureName);
            // An empty Ae2jWzz after loading means nothing is run, and g[464] plus the name is
            // returned.
            if (Ae2jWzz.Count == 0)
                return g[464] + procedureName;

            string message = await Ae3yBK(cts);
            if (cts.IsCancellationRequested && string.IsNullOrEmpty(message))
                message = g[47];
            // A null message is shown as g[105] but returned as null.
            AeqjWg(message ?? g[105]);
            return message;
        }
        private async Task<List<string>> Aekj9zM(List<string> results, string _filename, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return results;
            List<string> result = new List<string>();
            try
            {
                // For "Abc.ᴁRun" the type name is "aeConnectorAbc" and method_s is g[356] plus
                // "Run"; a name with no dot makes arr[1] throw, which the catch turns into a
                // one-item "!Exception" list.
                string[] arr = _filename.Split('.');
                string connectorName = arr[0];
                if (connectorName == g[351])
                    connectorName = g[353];
                string connectorTypeName = "aeConnector" + connectorName;

                // When AeJgJZ is false, a package that already has a non-empty License is rejected
                // with g[354]; otherwise a license is requested.
                if (!AeV3zk2j.AeJgJZ(connectorTypeName))
                {
                    AeKXQJ package = AeV3zk2j.Aeqzgb(connectorTypeName);
                    if (package != null && !string.IsNullOrEmpty(package.License))
                    {
                        result.Add(g[354] + connectorName);
                        return result;
                    }

                    string license = await AeV3zk2j.AewVv(
                                package.Product,
                                package.Version,
                                AeK6j2gW,
                                AeV8xG2k,
                                null,
                                true,
                                cts);
                    // Only a license starting with g[241] passes; the accepted product and version
                    // are then logged.
                    if (string.IsNullOrEmpty(license) || !license.StartsWith(g[241]))
                    {
                        result.Add(g[354] + connectorName);
                        return result;
                    }

                    AeQ3ywY(g[263] + package.Product + "-" + package.Version);
                    package = null;
                }
                // The type must be listed in AeJVw5z; otherwise g[355] plus the connector name is
                // returned.
                if (!AeJVw5z.Contains(connectorTypeName))
                {
                    result.Add(g[355] + connectorName);
                    return result;
                }
                string method = arr[1];
                if (method.StartsWith("ᴁ"))
                    method = method.Substring(1);
                string method_s = g[356] + method;
                dynamic task = null;
                if (AeJVw5z.Contains(connectorTypeName))
                {    
                    // The type name is built from g[357] and g[358] around the connector name, and
                    // the instance receives this as its only constructor argument.
                    Type aeConnector_Type = Type.GetType(g[357] + connectorTypeName + g[358]);       
                    if (aeConnector_Type != null)
                    {
                        dynamic aeConnector_Instance = Activator.CreateInstance(aeConnector_Type, new object[] { this });                        
                        task = await aeConnector_Instance.AeQjWB(method_s, results, cts);                        
                        // Only a List<string> result is passed back; any other result, or a type
                        // that cannot be resolved, yields null.
                        if (task is List<string> list)
                            return list;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                // The error is logged through AeQ8vyG and also returned to the caller as a
                // one-entry list.
                AeQ8vyG(g[359], e); 
                string message = $"!Exception {e?.Message}";
                result = new List<string> { message };
                return result;
            }
        }
    }
}
