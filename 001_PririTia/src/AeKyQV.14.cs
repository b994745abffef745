/*
 * Three private async steps of the AeKyQV partial class, each returning early once the token
 * source is cancelled. AePjvv checks AegZ, then awaits Ae2jBjj.Ae5gWX and Aeq9bQ1g in turn before
 * finishing with AeQZ. Ae8viL turns a dotted connector.function name into a connector type, after
 * checks through Aevz9y3g and aeCore, and runs that function on a list of strings. AemK moves the
 * selected entries of Ae0j4wxg one place toward the end, passes the new order to Ae2jBjj and
 * returns the moved entries' new indexes. When aeCore.Ae2x1vZW is false, AePjvv and AemK await
 * aeCore.Ae6xGGQ before their later steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        #region " AePjvv "

        private async Task AePjvv(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }

            // A null or empty AegZ ends the run after handing Aek6g3w the entry g[147], before any
            // other state is changed.
            if (string.IsNullOrEmpty(AegZ))
            {
                Aek6g3w(aeCore.g[147]);
                return;
            }

            // Aek6g3w gets an empty string and Aek3xQ9w is cleared before the two awaited steps,
            // which run strictly one after the other.
            Aek6g3w(string.Empty);
            Aek3xQ9w = false;
            await Ae2jBjj.Ae5gWX(AejZ6yq, cts);
            await Aeq9bQ1g(cts);

            if (!aeCore.Ae2x1vZW)
            {
                await aeCore.Ae6xGGQ;
            }
            // AeQZ runs only after both awaits and any return to Ae6xGGQ, and Ae6y1z8y is then
            // reset to -1.
            AeQZ();
            Ae6y1z8y = -1;
        }

        /// <summary>
        /// If already cancelled, returns the input list unchanged. A failed license or registration
        /// check, or any exception, gives a one-item message list. Returns null when the type
        /// cannot be loaded or the connector returns something other than List&lt;string&gt;.
        /// Otherwise returns the connector's own list.
        /// </summary>
        private async Task<List<string>> Ae8viL(string Ae6jk1w9z, List<string> Aekw3vV, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return Aekw3vV; }

            List<string> result = new List<string>();

            try
            {
                // Ae6jk1w9z = ⍙ClusterKmeans.Java8
                string[] parts = Ae6jk1w9z.Split('.');
                // For example, "Alpha.Beta" splits into Alpha and Beta, and the class name becomes
                // aeConnectorAlpha. A name with no dot throws when parts[1] is read and ends in
                // the catch.
                string connectorName = parts[0];
                if (connectorName == aeCore.g[356])
                {
                    connectorName = aeCore.g[358];
                }

                // connectorName = ClusterKmeans
                // connectorClass = mireViklusterKmeans

                string connectorClass = "aeConnector" + connectorName;
                // When AeJ5gVw reports false, a non-empty License on the connector info fails at
                // once. Otherwise the AewvW reply must start with g[246]. Either failure returns
                // g[359] plus the connector name.
                if (!Aevz9y3g.AeJ5gVw(connectorClass))
                {
                    Ae8kXx7b connectorInfo = Aevz9y3g.AeQqZV(connectorClass);
                    if (connectorInfo != null && !string.IsNullOrEmpty(connectorInfo.License))
                    {
                        result.Add(aeCore.g[359] + connectorName);
                        return result;
                    }

                    string licenseResponse = await aeCore.Aevz9y3g.AewvW(connectorInfo.Product, connectorInfo.Version, aeCore.AekxJQ, aeCore.AeV8kx3q, null, true, cts);

                    if (string.IsNullOrEmpty(licenseResponse) || !licenseResponse.StartsWith(aeCore.g[246]))
                    {
                        result.Add(aeCore.g[359] + connectorName);
                        return result;
                    }
                    // On success AeQWZG records g[268] followed by product-version, so product P
                    // with version 2 gives P-2.
                    aeCore.AeQWZG(aeCore.g[268] + connectorInfo.Product + "-" + connectorInfo.Version);
                }

                // A class missing from aeCore.Aejb9q1g is rejected with g[360] plus the name
                // before any type is loaded.
                if (!aeCore.Aejb9q1g.Contains(connectorClass))
                {
                    result.Add(aeCore.g[360] + connectorName);
                    return result;
                }

                string functionName = parts[1];
                // A leading ᴁ is stripped, so ᴁRun becomes Run before g[361] is put in front of
                // it.
                if (functionName.StartsWith("ᴁ"))
                {
                    functionName = functionName.Substring(1);
                }
                string definition = aeCore.g[361] + functionName;

                dynamic result0 = null;

                if (aeCore.Aejb9q1g.Contains(connectorClass))
                {
                    Type connectorType = Type.GetType(aeCore.g[362] + connectorClass + aeCore.g[363]);

                    if (connectorType != null)
                    {
                        // The connector gets this instance as its only constructor argument.
                        // AeQxz7x is bound at run time through dynamic, so a missing or mismatched
                        // method throws and is caught below.
                        dynamic obj_ = Activator.CreateInstance(connectorType, new object[] { this });
                        result0 = await obj_.AeQxz7x(definition, Aekw3vV, cts);
                    }
                    else
                    {
                        return null; // No connector; initial set must already been processed.
                    }
                }

                if (result0 is List<string>)
                {
                    result = (List<string>)result0;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged through AeqbzQ, and its message comes back in a list
                // starting with !Exception, so callers get a list instead of a throw.
                aeCore.AeqbzQ(aeCore.g[364], ex);

                result = new List<string> { "!Exception " + ex?.Message };
            }
            return result;
        }

        /// <summary>
        /// Swaps each selected group, given by its index in AevZ8zX, with the unselected group
        /// after it. Returns the new indexes in descending order. Returns a copy of the input when
        /// nothing moves. Returns an empty list when cancelled, with no selection, or with fewer
        /// than two groups.
        /// </summary>
        private async Task<List<int>> AemK(List<int> AevZ8zX, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return new List<int>(); }
            List<int> indexes = new List<int>();

            if (!aeCore.Ae2x1vZW)
            {
                await aeCore.Ae6xGGQ; //###!!! Sync we want to go back to the current sync context to continue executing the button command received Sep 2017
            }
            if (AevZ8zX.Count >= 1)
            {
                if (Ae0j4wxg.Count >= 2)
                {
                    bool changed = false;

                    List<string> pending = new List<string>();
                    List<List<string>> groups = new List<List<string>>();
                    // Walking down from the last index, pending holds the unselected group that a
                    // selected run jumps over until it is placed before that run. With G0..G3 and
                    // selection {1}, i=3 keeps G3, i=2 parks G2 and places G1 while recording 2,
                    // i=1 places G2 and i=0 places G0, giving G0,G2,G1,G3.
                    for (int i = Ae0j4wxg.Count - 1; i >= 0; i--)
                    {
                        if (pending.Count == 0)
                        {
                            if (i == 0)
                            {
                                groups.Insert(0, aeCore.Clone(Ae0j4wxg[i]));
                            }
                            else
                            if ((AevZ8zX.Contains(i - 1)) && (!AevZ8zX.Contains(i)))
                            {
                                pending = aeCore.Clone(Ae0j4wxg[i]);
                                groups.Insert(0, aeCore.Clone(Ae0j4wxg[i - 1]));
                                indexes.Add(i);
                                changed = true;
                            }
                            else
                            if (!AevZ8zX.Contains(i))
                            {
                                groups.Insert(0, aeCore.Clone(Ae0j4wxg[i]));
                            }
                            else
                            {
                                groups.Insert(0, aeCore.Clone(Ae0j4wxg[i]));
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                groups.Insert(0, aeCore.Clone(pending));
                                pending.Clear();
                                changed = true;
                            }
                            else
                            if (AevZ8zX.Contains(i - 1))
                            {
                                groups.Insert(0, aeCore.Clone(Ae0j4wxg[i - 1]));
                                indexes.Add(i);
                                changed = true;
                            }
                            else
                            if (!AevZ8zX.Contains(i - 1))
                            {
                                groups.Insert(0, aeCore.Clone(pending));
                                pending.Clear();
                                changed = true;
                            }
                        }
                    }

                    if ((changed))
                    {
                        // Build a result to execute the python 
                        await Ae2jBjj.AeQ3j1z9y(AejZ6yq, groups, cts);

                        // AeWY2k runs only after the new order reaches Ae2jBjj, and AeQJy5w runs
                        // last, back on Ae6xGGQ where needed.
                        await Ae2jBjj.AeWY2k(cts);
                        if (!aeCore.Ae2x1vZW)
                        {
                            await aeCore.Ae6xGGQ;
                        }
                        AeQJy5w(AejZ6yq);
                    }
                    else
                    {
                        // Nothing was swapped, so the selection keeps its original indexes.
                        indexes = new List<int>(AevZ8zX);
                    }
                }
            }
            return indexes;
        }

        #endregion AePjvv

    }
}
