/*
 * Maps one text argument to a list of strings by one of three routes: for aeCore.g[346] it builds
 * a five-line block from the sheet-qualified address in AejV9w9q.AeJ0kz7b, when the text before
 * the first dot is in Ae7qKJz it defers to Aek8jq, and otherwise it defers to Ae9x6v7q.
 * Cancellation returns the fallback, while empty input or any exception returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Documents;

using Excel = Microsoft.Office.Interop.Excel;
using System.Windows;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        public async Task<List<string>> Ae8kYg2w(string argStr, List<string> fallback, CancellationTokenSource cts)
        {
            List<string> hex;
            // Cancellation is checked before the empty test, so a cancelled call gets fallback
            // even for empty input.
            if (cts.IsCancellationRequested) { return fallback; }
            if (string.IsNullOrEmpty(argStr)) { return []; }
            try
            {
                var xx = argStr.Split('.');
                string ftn = xx[0];
                if (argStr == aeCore.g[346])
                {
                    var ssl = new List<string>();
                    string cc = AejV9w9q.AeJ0kz7b;
                    if (cc == null) { return new List<string> { aeCore.g[347] }; }

                    // The address is split at the first '!' into worksheet name and cell part;
                    // with no '!' IndexOf gives -1, the slice on the next line throws, and the
                    // catch yields an empty list.
                    var gg = cc.Substring(cc.IndexOf(char.ToString('!')) + 1);
                    var worksheetname = cc[..cc.IndexOf(char.ToString('!'))];
                    var ss = aeCore.g[316];
                    var w0 = aeCore.g[316];
                    foreach (var v in gg)
                    {
                        switch (v)
                        {
                            case '$': { break; };
                            default:
                                {
                                    // Letters are kept only until a digit has been taken, and
                                    // digits only while one to three letters are held, so column
                                    // and row join into tl; '$' is skipped.
                                    if (char.IsLetter(v) && w0.Length == 0) { ss += v; }
                                    if (char.IsDigit(v) && ss.Length > 0 && ss.Length < 4) { w0 += v; }
                                    break;
                                }
                        }
                    }
                    var tl = ss + w0;


                    ssl.Add("FUNCTION " + aeCore.g[348] + worksheetname);
                    ssl.Add("set worksheet=" + worksheetname);
                    ssl.Add("set topleftcell=" + tl);
                    ssl.Add(aeCore.g[333]);
                    ssl.Add(aeCore.g[334]);
                    return ssl;
                }
                else if (Ae7qKJz.Contains(ftn))
                {
                    hex = await Aek8jq(argStr, fallback, cts);
                    return hex;
                }
                else
                {
                    if (!aeCore.AeXkbj) { await aeCore.Aex3gKZ; }
                    hex = await Ae9x6v7q(argStr, fallback, cts);
                    return hex;
                }
            }
            catch
            {
                // Do nothing; just carry on
            }
            // Reached only after a swallowed exception, since every branch of the try returns.
            hex = [];
            return hex;
        }
    }
}
