/*
 * Runs an asynchronous action over the rows held in AeJW1ww, sends chosen rows to raldaDex as
 * text, and calls connector functions by name through reflection. Each phase first awaits
 * raldaDex.Aekz3bz whenever raldaDex.AeXVb0y is false, so work only continues once that gate is
 * open. Onclick runs its steps in a fixed order, collects output in AejZwy, and always runs its
 * closing calls before rethrowing a stored failure. AejD2 checks the connector's licence and
 * registration before it builds and invokes the function.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class AeKy5gY : INotifyPropertyChanged
{
    /// <summary>
    /// The token source is read directly, so callers must pass a non-null one. A cancelled source,
    /// or no Aeg0q text or rows, ends the run before any setup step runs.
    /// </summary>
    private async Task Onclick(CancellationTokenSource? cts)
    {
        if (cts.IsCancellationRequested)
            return;

        if (string.IsNullOrEmpty(Aeg0q) || AeJW1ww == null || AeJW1ww.Count == 0)  //don't run if no data exists
        {
            Ae4vQb(raldaDex.g[144]);
            return;
        }

        if (!raldaDex.AeXVb0y)
        {
            await raldaDex.Aekz3bz;
        }
        Aez();
        AeKxGB = false;
        // The 45 ms delay yields before the gate is checked again.
        await Task.Delay(45);

        if (!raldaDex.AeXVb0y)
        {
            await raldaDex.Aekz3bz;
        }

        object? exFinally = null;  //rethrow exception to main exception handler
        try
        {
            if (!string.IsNullOrEmpty(Aex1b9g) && Aex1b9g.StartsWith(char.ToString('!')))
            {
                Aeyjw = -1;  //ae has to turn off echo else echo of script was output
            }

            Ae4vQb(Aev2k2kK);
            await Ae7qB8ky(cts);
            Aeqz();
            await Task.Delay(45);

            string? strTemp;
            try
            {
                strTemp = await AeyW6g(cts);

                if (cts.IsCancellationRequested && string.IsNullOrEmpty(strTemp))
                    strTemp = raldaDex.g[48];  //lack of results definitely due to cancelled token

                if (string.IsNullOrEmpty(strTemp))
                    Ae4vQb(raldaDex.g[109]);
                else
                    Ae4vQb(strTemp);

                // A non-empty result is added to AejZwy, sent with the whole list, and then
                // cleared, so the next run starts with an empty list.
                Ae9g(false);
                if (!string.IsNullOrEmpty(strTemp))
                    AejZwy.Add(strTemp);

                raldaDex.AeqWXY(raldaDex.g[145]
                        , AejZwy?.ToArray()
                    );
                AejZwy.Clear();
            }
            catch (Exception ex)
            {
                raldaDex.AeQbx0z(raldaDex.g[146], ex);
                Ae4vQb(ex?.Message);
            }
        }
        catch (Exception ex)
        {
            //save the exception to throw outside try/catch
            exFinally = ex;
        }

        // These closing calls run whether or not the outer block failed. This is why the exception
        // is stored instead of thrown at once.
        await AeQBJ(cts);
        await raldaDex.AeQyKG();
        if (!raldaDex.AeXVb0y)
        {
            await raldaDex.Aekz3bz;
        }

        //throwing requires special handling else whatever caught the exception, SOL's log form, closed debugger
        if (exFinally != null)
        {
            if (exFinally is Exception ex2)
            {
                // Capture keeps the original stack trace on the rethrown exception.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex2).Throw();  //rethrow exception that was captured and threw from
            }

            throw (Exception)exFinally;  //shouldn't happen, back if did
        }
    }

    /// <summary>
    /// Only the early exits return text. A cancelled source returns null, and so does the normal
    /// path after the rows are sent.
    /// </summary>
    private async Task<string?> AeyW6g(CancellationTokenSource? cts, List<int> selectedIndexes)
    {
        if (cts.IsCancellationRequested)
            return default;

        if (!raldaDex.AeXVb0y)
        {
            await raldaDex.Aekz3bz;
        }
        
        List<List<string>> selectedRows = new();

        if (selectedIndexes.Count < 1)
        {
            return raldaDex.g[158];
        }

        if (AeJW1ww.Count < 1)
        {
            return raldaDex.g[160];
        }

        // Rows are taken in AeJW1ww order, not in selection order. Duplicate or out-of-range
        // indexes add nothing.
        for (int i = 0; i < AeJW1ww.Count; i++)
        {
            if (selectedIndexes.Contains(i))
            {
                selectedRows.Add(raldaDex.Clone(AeJW1ww[i]));
            }
        }

        string strInput = raldaDex.g[161] + Environment.NewLine;
        foreach (var row in selectedRows)
        {
            foreach (var cell in row)
            {
                // Each cell goes on its own line. Line breaks inside a cell become the literal
                // text \r\n so they don't split it, and only the exact Environment.NewLine
                // sequence is replaced.
                strInput += cell.Replace(Environment.NewLine, @"\r\n") + Environment.NewLine;
            }
        }

        await raldaDex.AeQkJ4y(strInput, cts);
        
        if (!raldaDex.AeXVb0y)
        {
            await raldaDex.Aekz3bz;
        }

        return default;
    }

    /// <summary>
    /// A cancelled source returns funcArgs unchanged. Other outcomes are a message list, the
    /// function's own list, null, or a single "!Exception" entry.
    /// </summary>
    private async Task<List<string>?> AejD2(CancellationTokenSource? cts, List<string> funcArgs, string qualifiedName)
    {
        if (cts.IsCancellationRequested)
            return funcArgs;

        List<string> Info00 = new();

        try
        {
            // For "X.ᴁFoo", the key is "X", the connector name is "aeConnectorX" and the function
            // name is "Foo". A name with no dot fails at ActVar[1] and ends in the catch below.
            string[] ActVar = qualifiedName.Split('.');

            string connectorKey = ActVar[0];
            if (connectorKey == raldaDex.g[360])  //special case for subscription
                connectorKey = raldaDex.g[362];

            string connectorName = "aeConnector" + connectorKey;
            // When the first check fails, a connector with a non-empty License stops here.
            // Otherwise the feature lookup must return text that starts with raldaDex.g[246]
            // before the call can go on.
            if (!AevQbV.Ae7x2zq5j(connectorName))
            {
                AeK9kQ5v? connectorInfo = AevQbV.AeQQ3xj(connectorName);
                if (connectorInfo != null && !string.IsNullOrEmpty(connectorInfo.License))
                {
                    Info00.Add(raldaDex.g[363] + connectorKey);
                    return Info00;
                }

                //not here must be a dll over in ae folder or a lic was installed
                string? strFeatureResults = await raldaDex.AevQbV.AeWwx(connectorInfo.Product
                                                        , connectorInfo.Version
                                                        , raldaDex.AeK2x2g0g
                                                        , raldaDex.AeVV4qW
                                                        , null
                                                        , true
                                                        , cts
                                                    );

                if (string.IsNullOrEmpty(strFeatureResults) || !strFeatureResults.StartsWith(raldaDex.g[246]))
                {
                    Info00.Add(raldaDex.g[363] + connectorKey);
                    return Info00;
                }

                //could not figure out why for subscription, the following did provide license but act couldn't find it
                raldaDex.AeqWXY(raldaDex.g[268] + connectorInfo.Product + "-" + connectorInfo.Version);

                connectorInfo = null;
            }

            // The connector must also be listed in raldaDex.AeJBB7k, or only a message naming the
            // key comes back.
            if (!raldaDex.AeJBB7k.Contains(connectorName))
            {
                Info00.Add(raldaDex.g[364] + connectorKey);
                return Info00;
            }

            string funcName = ActVar[1];

            // function names may start with a marker character, which is not part of the name
            if (funcName.StartsWith("ᴁ"))
                funcName = funcName.Substring(1);

            string funcNameQualified = raldaDex.g[365] + funcName;
            dynamic? otpFuncRes = null;

            if (raldaDex.AeJBB7k.Contains(connectorName))  //invoke function if found
            {
                Type? funcType = Type.GetType(raldaDex.g[366] + connectorName + raldaDex.g[367]);

                if (funcType != null)
                {
                    // The instance receives this object as its constructor argument. Any result
                    // that isn't a List<string> falls through to null.
                    object? funcObject = Activator.CreateInstance(funcType, this);

                    otpFuncRes = await ((dynamic)funcObject).Ae9qXxz(funcNameQualified, funcArgs, cts);

                    if (otpFuncRes is List<string>)
                    {
                        return (List<string>)otpFuncRes;
                    }
                }
            }
           
            return default;
        }
        catch (Exception ex)
        {
            // The failure is logged, then returned as data rather than thrown.
            raldaDex.AeQbx0z(raldaDex.g[368], ex);
            string strErrorSave = "!Exception " + ex?.Message;
            Info00 = new();
            Info00.Add(strErrorSave);
            return Info00;
        }

    }
}
