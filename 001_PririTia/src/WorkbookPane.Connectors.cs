/*
 * Runs one method of a named connector for this pane, taking a "Container.Method" string and
 * passing the argument list and cancellation token through. If Ae5vj1jK.Ae3xzKq is false for the
 * connector name, an entry is looked up, its product and version are requested through Ae5wgQ, and
 * Ae3qwV7k is called with them before continuing. The connector type is then created with this
 * pane and its OpenEditor is awaited. Most failures come back as a message list rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
	public partial class WorkbookPane : System.ComponentModel.INotifyPropertyChanged
    {
        private async Task<List<string>> RunConnectorMethod(List<string> arguments, string connectorMethod, CancellationTokenSource cts)
        {
            // When the token is already cancelled, the input arguments are returned unchanged
            // rather than any messages.
            if (cts.IsCancellationRequested) return arguments;
            List<string> messages = new List<string>();
            try
            {
                // The string is split at the first dot only, so "A.b.c" gives "A" and "b.c"; with
                // no dot there is only one element, and ay_n[1] throws into the catch below.
                string[] ay_n = connectorMethod.Split('.', 2);
                string container = ay_n[0];
                if (container == raldaDex.g[361])
                {
                    container = raldaDex.g[363];
                }
                string connectorName = $"aeConnector{container}";

                if (!Ae5vj1jK.Ae3xzKq(connectorName))
                {
                    AekkbX acc = Ae5vj1jK.AeqQK9b(connectorName);
                    // An entry with a non-empty License ends the call with a message naming the
                    // container.
                    if (acc is object && !string.IsNullOrEmpty(acc.License))
                    {
                        messages.Add(raldaDex.g[364] + container);
                        return messages;
                    }
                    string result = await raldaDex.Ae5vj1jK.Ae5wgQ(acc.Product, acc.Version, raldaDex.Aek8kK5y, raldaDex.AeVv7y7b, null, true, cts);
                    // The result must be non-empty and start with the expected prefix, otherwise a
                    // message is returned.
                    if (string.IsNullOrEmpty(result) || !result.StartsWith(raldaDex.g[247]))
                    {
                        messages.Add(raldaDex.g[364] + container);
                        return messages;
                    }
                    raldaDex.Ae3qwV7k($"{raldaDex.g[269]}{acc.Product}-{acc.Version}");
                    acc = null;
                }

                if (!raldaDex.Ae5jb4w2w.Contains(connectorName))
                {
                    messages.Add(raldaDex.g[365] + container);
                    return messages;
                }

                string aefd = ay_n[1];
                // One leading "ᴁ" character is removed before the method name is prefixed.
                if (aefd.StartsWith("ᴁ")) aefd = aefd.Substring(1);
                string methodName = raldaDex.g[366] + aefd;
                object rr = null;
                if (raldaDex.Ae5jb4w2w.Contains(connectorName))
                {
                    // Lookup by type name comes first, and aeCore.AeConnectorType is used only
                    // when that lookup yields null.
                    Type method = Type.GetType(raldaDex.g[367] + connectorName + raldaDex.g[368]) ?? aeCore.AeConnectorType(container);
                    if (method != null)
                    {
                        dynamic obj = Activator.CreateInstance(method, new object[] { this });
                        rr = await obj.OpenEditor(methodName, arguments, cts);
                        // When no type is found, or the result is not a List<string>, the method
                        // returns null.
                        if (rr is List<string> x)
                        {
                            return x;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                raldaDex.Ae1qBky(raldaDex.g[369], ex);
                // Any exception becomes a single-entry list whose text starts with "!Exception".
                string message = $"!Exception {ex?.Message}";
                return new List<string>() { message };
            }
        }
	}
}// end namespace
