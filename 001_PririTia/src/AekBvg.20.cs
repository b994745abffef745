/*
 * Resolves a call string of the form connector name, dot, function part, and checks whether that
 * connector may run. It then creates the matching connector class by reflection and awaits its
 * AeGGg method. A table or object array that comes back is stored under the "ᴁ Current Table" key
 * of Ae3kJ6vk, and text starting with '!' becomes the return value. Failures are returned as
 * "!Exception" text rather than thrown.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        public async Task<string> AekBqgm(string functionCall, CancellationTokenSource cts)
        {
            // Cancellation is checked only here on entry; the later awaits receive cts and handle
            // it themselves.
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string result = null;

            // Input that is empty, has no dot or starts with a dot is rejected, because parts[0]
            // would be empty or parts[1] would be missing. For example, "Sql" returns the g[352]
            // text followed by "Sql".
            if (string.IsNullOrEmpty(functionCall) || !functionCall.Contains('.') || functionCall.StartsWith(char.ToString('.')))
            {
                result = aeCore.g[352] + functionCall;
            }
            else
            {
                try
                {
                    var parts = functionCall.Split('.').ToList();
                    var connectorName = parts[0];

                    // One connector name is replaced by another before the type name is built.
                    if (connectorName == aeCore.g[353])
                    {
                        connectorName = aeCore.g[355];
                    }

                    // For example, the name "Sql" gives "aeConnectorSql", which is used both for
                    // the checks and for the reflection lookup.
                    var connectorType = "aeConnector" + connectorName;

                    // When Aej7gq1q returns false, the connector's info is looked up. A non-empty
                    // License sets the g[356] message; otherwise a version check through Ae0wVK is
                    // awaited.
                    if (!Ae3v9zjZ.Aej7gq1q(connectorType))
                    {
                        AekjWJ connectorInfo = Ae3v9zjZ.Ae5qZGx(connectorType);
                        if (connectorInfo != null && !string.IsNullOrEmpty(connectorInfo.License))
                        {
                            result = aeCore.g[356] + connectorName;
                        }
                        else
                        {
                            string versionCheck = await aeCore.Ae3v9zjZ.Ae0wVK(connectorInfo.Product, connectorInfo.Version, aeCore.AeK7j6by, aeCore.Aevxyz, null, true, cts);
                            // Only a reply that starts with g[243] passes. A null reply, an empty
                            // reply or any other text sets the g[356] message.
                            if (string.IsNullOrEmpty(versionCheck) || !versionCheck.StartsWith(aeCore.g[243]))
                            {
                                result = aeCore.g[356] + connectorName;
                            }
                            else
                            {
                                aeCore.Ae5qYyg(aeCore.g[265] + connectorInfo.Product + "-" + connectorInfo.Version);
                            }
                        }
                        connectorInfo = null;
                    }

                    // This check runs even after the checks above have set result. A connector
                    // type missing from Aej7v4yW overwrites that result with the g[357] message.
                    if (!aeCore.Aej7v4yW.Contains(connectorType))
                    {
                        result = aeCore.g[357] + connectorName;
                    }
                    else
                    {
                        // Only the second dot segment is used. For "A.b.c", functionPart is "b"
                        // and "c" is ignored.
                        var functionPart = parts[1];
                        // A function part that starts with "ᴁ" is skipped, and result keeps
                        // whatever value it already had.
                        if (!functionPart.StartsWith("ᴁ"))
                        {
                            var functionName = aeCore.g[560] + functionPart;
                            var connectorClass = Type.GetType(aeCore.g[359] + connectorType + aeCore.g[360]);
                            try
                            {
                                // The connector is built with this instance as its only argument.
                                // AeGGg is bound at run time through dynamic, so any failure to
                                // bind or run is caught by the handler below.
                                object connector = Activator.CreateInstance(connectorClass, this);
                                object output = await ((dynamic)connector).AeGGg(functionName, connectorType, cts);
                                if (output is aeTable)
                                {
                                    Ae3kJ6vk["ᴁ Current Table"] = (aeTable)output;
                                    aeTable currentTable = Ae3kJ6vk["ᴁ Current Table"];
                                    // The first row is inspected only when AeJVy7y has one entry,
                                    // AeX9qxY(0) is 1 and AeKz7w7y(0) equals g[561] or g[169]. A
                                    // single cell starting with '!' is then returned as the
                                    // message.
                                    if (currentTable.AeJVy7y.Count == 1 && currentTable.AeX9qxY(0) == 1 && (currentTable.AeKz7w7y(0) == aeCore.g[561] || currentTable.AeKz7w7y(0) == aeCore.g[169]))
                                    {
                                        string[] row = currentTable.AeXbx1k[0];
                                        if (row.Length == 1 && row[0] != null && row[0].StartsWith(char.ToString('!')))
                                        {
                                            result = row[0];
                                        }
                                    }
                                }
                                else if (output is object[])
                                {
                                    // An object array is wrapped in a new aeTable and then checked
                                    // the same way as a returned table.
                                    Ae3kJ6vk["ᴁ Current Table"] = new aeTable(output);
                                    aeTable currentTable = Ae3kJ6vk["ᴁ Current Table"];
                                    if (currentTable.AeJVy7y.Count == 1 && currentTable.AeX9qxY(0) == 1 && (currentTable.AeKz7w7y(0) == aeCore.g[561] || currentTable.AeKz7w7y(0) == aeCore.g[169]))
                                    {
                                        string[] row = currentTable.AeXbx1k[0];
                                        if (row.Length == 1 && row[0] != null && row[0].StartsWith(char.ToString('!')))
                                        {
                                            result = row[0];
                                        }
                                    }
                                }
                                else if (output is string text)
                                {
                                    // Text without a leading '!' gets the "!Error " and g[562]
                                    // prefix, so every string result starts with '!'.
                                    if (text.StartsWith(char.ToString('!')))
                                    {
                                        result = text;
                                    }
                                    else
                                    {
                                        result = "!Error " + aeCore.g[562] + text;
                                    }
                                }
                                else if (output != null)
                                {
                                    // Any other non-null output type produces the fixed g[563]
                                    // text.
                                    result = aeCore.g[563];
                                }
                                else
                                {
                                    result = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors from creating the connector or from its call become text
                                // that includes the exception message.
                                result = "!Exception " + aeCore.g[564] + aeCore.AekvV7k + ex?.Message;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The outer catch covers failures in splitting, the info lookup, the version
                    // check and the type lookup.
                    result = "!Exception " + aeCore.g[564] + aeCore.AekvV7k + ex?.Message;
                }
            }

            return result;
        }
    }
}
