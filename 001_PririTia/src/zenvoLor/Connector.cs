/*
 * Loads a script, asks an async helper for the function names it exposes, filters and registers
 * those names, runs the script, then runs a refresh on the caller's synchronization context and
 * waits for pending schema fetches. The instance publishes itself through a static field and keeps
 * the cancellation source.
 */
using PririTia.norvaLio;
using PririTia.ExcelDna.Integration;
using Facebook;
using Facebook.JsonSerialization;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia.zenvoLor
{
    internal class Connector
    {
        private bool isInlineScript;
        private AutoName[] featureSet;
        internal static Connector Instance;
        internal CancellationTokenSource CancellationSource;

        public async Task<object> InitializeAsync(string script, CancellationTokenSource cts)
        {
            this.CancellationSource = cts;
            // The "$$$" check runs before the null fallback, so a script loaded from the package
            // file is never flagged as inline.
            this.isInlineScript = script != null && script.StartsWith("$$$");
            script = script ?? AeVp7h4.AeVqE2p().aeLoadWorkbookContent(@"package_data\libPririTiaFacebookAds.txt");
            Instance = this;
            this.featureSet = new AutoName[10]
            {
                AutoName.AeWx8i5, AutoName.Al3h6bk, AutoName.AeWdroi, AutoName.AeXfCYD, AutoName.Al5gGHt, AutoName.Al1oLYW, AutoName.Al1ouz1, AutoName.AexWFAS, AutoName.Al20waM, AutoName.Al3h6qV
            };
            try
            {
                // A name is kept unless it contains "Schema"; the only such name kept is the fixed
                // prefix plus "Schema".
                string[] functionNames = (from name in (await AeXCbpX.AeQ0q5g5k(valbeTo.libPririTiaFacebookAds, "setup", "GetSchemaFunctions", script, cts)).ToString()
                                    .Split(valbeTo.AeVMMXQ, StringSplitOptions.RemoveEmptyEntries)
                                    where name.IndexOf("Schema") < 0 || name == valbeTo.AexK9JK + "Schema"
                                    select name).ToArray();
                AeXtrWs.AeVwUtw(functionNames);
                await AexZpgp.Al1bFPN(new string[1] { script });
                SynchronizationContext context = SynchronizationContext.Current;
                // Send runs the delegate synchronously, so the refresh finishes before schema
                // fetches are awaited.
                context.Send(delegate
                {
                    AeUNOwn.AeXFfSC();
                }, null);
                AeVp7h4.AeVqE2p().WaitForPendingSchemaFetches();
            }
            catch (Exception ex)
            {
                // Null-reference errors are dropped silently; others go to the handler, and null
                // is returned either way.
                if (ex.Message.IndexOf("Object reference not set to an instance of an object") <= -1)
                {
                    AeHQbPg.AeWztaQ(ex);
                }
            }
            
            return null;
        }
    }
}
