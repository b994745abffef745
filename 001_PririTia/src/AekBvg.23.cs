/*
 * Runs work for this object asynchronously: a run over SQL codes, a batch of formulas, a single
 * formula, a count, and a call into a connector loaded by name. Every method except the connector
 * call first waits on Aex3gKZ while AeXkbj is false. Formula runs share the same sequence of calls
 * on shared state: Clear, then AeqJb9x with the formula, then Ae9yb3x with the token, then
 * AeQ5j9wy with the outcome.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using static raldaDex;
using static aeUtility;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        #region sqlcode

        /// <summary>
        /// Stops without output if already cancelled. When AeGZ is empty, it posts the g[144]
        /// message and returns before anything is reset.
        /// </summary>
        private async Task RunSqlAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            if (!AeXkbj)
                await Aex3gKZ;

            if (string.IsNullOrEmpty(AeGZ))
            {
                AekGW(g[144]);
                return;
            }

            // AeK5jbk and the message are reset before the run. Ae1jy is set only when the method
            // reaches its end, never on the early returns.
            AeK5jbk = false;
            AekGW(string.Empty);

            List<int> sqlCodes = AeQ2q();

            string result = await Ae7qQj(sqlCodes, cts);

            // AeXkbj is checked again after Ae7qQj finishes, so the result is posted only once
            // AeXkbj holds or Aex3gKZ has completed. A null or empty result leaves the cleared
            // message.
            if (!AeXkbj)
                await Aex3gKZ;

            if (!string.IsNullOrEmpty(result))
                AekGW(result);

            Ae1jy = true;
        }


        /// <summary>
        /// Collects failures as lines of "!" + formula + g[465] + result and returns null when none
        /// occur. With collectAll false, the loop ends at the first failure.
        /// </summary>
        public async Task<string> RunAllAsync(bool collectAll, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            if (!AeXkbj)
                await Aex3gKZ;

            List<string> formulas = AejV9w9q.AeqQ9jk();
            string errors = null;
            foreach (string formula in formulas)
            {
                if (!string.IsNullOrEmpty(formula) && !formula.StartsWith(g[177]))
                {
                    Clear();
                    AeqJb9x(formula);
                    string result = await Ae9yb3x(cts);

                    // A cancelled evaluation with no text counts as the failure g[48]. With
                    // collectAll false, this ends the loop.
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                        result = g[48];

                    // Results beginning with g[104] are not counted as failures.
                    if (!string.IsNullOrEmpty(result) && result.StartsWith(g[104]))
                        result = null;

                    if (!string.IsNullOrEmpty(result))
                    {
                        // A newline goes only between entries, so two failures give exactly two
                        // lines with no leading blank.
                        if (!string.IsNullOrEmpty(errors))
                            errors += Environment.NewLine;

                        errors += "!" + formula + g[465] + result;

                        if (!collectAll)
                            break;
                    }
                }
                // The 50 ms pause follows every formula, including skipped ones.
                await Task.Delay(50);
            }

            AeQ5j9wy(errors ?? g[106]);

            return errors;
        }

        public async Task<string> RunFormulaAsync(string formula, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            if (!AeXkbj)
                await Aex3gKZ;

            Clear();
            AeqJb9x(formula);

            // If AeqJb9x left Ae6jy2gK empty, g[466] + formula is returned without evaluating.
            // Unlike the batch run, g[104] results are returned as they are.
            if (Ae6jy2gK.Count == 0)
                return g[466] + formula;

            string result = await Ae9yb3x(cts);

            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                result = g[48];

            AeQ5j9wy(result ?? g[106]);

            return result;
        }

        public async Task<int> GetCountAsync()
        {
            if (!AeXkbj)
                await Aex3gKZ;

            return Aey();
        }


        /// <summary>
        /// Expects function as "Name.Method". Without a dot, parts[1] throws and the catch returns
        /// it as a single "!Exception" message. It returns parameters unchanged when cancelled, and
        /// null when the type is not found or the result is not a List&lt;string&gt;.
        /// </summary>
        public async Task<List<string>> CallConnectorAsync(string function, List<string> parameters, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return parameters;

            List<string> messages = new List<string>();
            try
            {
                string[] parts = function.Split('.');
                string connectorName = parts[0];
                if (connectorName == g[353])
                    connectorName = g[355];

                string connectorType = "aeConnector" + connectorName;


                // When Aej7gq1q reports false, a record with a non-empty License ends the call
                // with g[356]. Otherwise activation by product and version must return text
                // starting with g[243].
                if (!Ae3v9zjZ.Aej7gq1q(connectorType))
                {
                    AekjWJ codeData = Ae3v9zjZ.Ae5qZGx(connectorType);


                    if (codeData != null && !string.IsNullOrEmpty(codeData.License))
                    {
                        messages.Add(g[356] + connectorName);
                        return messages;
                    }

                    var activation = await raldaDex.Ae3v9zjZ.Ae0wVK(codeData.Product, codeData.Version, raldaDex.AeK7j6by, raldaDex.Aevxyz, null, true, cts);


                    if (string.IsNullOrEmpty(activation) || !activation.StartsWith(g[243]))
                    {
                        messages.Add(g[356] + connectorName);
                        return messages;
                    }

                    raldaDex.Ae5qYyg(g[265] + codeData.Product + "-" + codeData.Version);

                    codeData = null;
                }

                // Even after activation, the connector must appear in Aej7v4yW.
                if (!raldaDex.Aej7v4yW.Contains(connectorType))
                {
                    messages.Add(g[357] + connectorName);
                    return messages;
                }

                string methodName = parts[1];

                // A leading "ᴁ" is dropped before the g[358] prefix is added.
                if (methodName.StartsWith("ᴁ"))
                    methodName = methodName.Substring(1);

                string memberName = g[358] + methodName;
                object result = null;
                if (raldaDex.Aej7v4yW.Contains(connectorType))
                {
                    Type type = System.Type.GetType(g[359] + connectorType + g[360]);
                    if (type != null)
                    {
                        // The connector's constructor receives this instance. AeqJwK is resolved
                        // at run time through dynamic dispatch.
                        dynamic connector = Activator.CreateInstance(type, new object[] { this });
                        result = await connector.AeqJwK(memberName, parameters, cts);

                        if (result is List<string>)
                            return (List<string>)result;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // Any exception is passed to Ae5q8v2yx with g[361], and its message is returned as
                // the only list entry.
                raldaDex.Ae5q8v2yx(g[361], ex);

                string error = "!Exception " + ex?.Message;
                messages = new List<string>();
                messages.Add(error);
                return messages;
            }
        }
        #endregion
    }
}
