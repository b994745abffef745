using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Management;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.Office.Interop.Excel;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Notifications;

namespace PririTia
{
    internal partial class AeKqzz
    {
        #region RDX2anM16yGr

        /// <summary>
        /// Called to update the assets that appear on task panel after events COOL36411 and 
        /// CES3323162342.
        /// </summary>
        internal async Task Ae1xJGR(CancellationTokenSource cts)
        {
            // Make sure that we are using Excel's thread unless we are loading.
            if (!aeCore.AexVY1g) await aeCore.Aek3zyz;

            // If the Worksheet or active cell is not valid, don't search anything.
            if (this.AeQG4qB == null || String.IsNullOrEmpty(this.AeQG4qB.Name))
            {
                return;
            }
            else
            {
                try
                {
                    if (this.AeJQ6zy == null) { this.AeJQ6zy = (Microsoft.Office.Interop.Excel.Range)this.AeQG4qB.Cells[1, 1]; }
                    this.Ae8j0vZ3j = $"{this.AeQG4qB.Name}!{aeCore.AeJ5w7xk(this.AeJQ6zy.Column)}{this.AeJQ6zy.Row}";
                }
                catch
                {
                    // Don't do anything if we cannot get the active cell address.
                    return;
                }
            }

            // Look for special code in current cell and put answer in Ae8x3qq4q.
            await this.Ae1jzXy(cts);

            // If the active cell is the same as the one looked at last, no further change is 
            // reqired, and we just got the value of the special code.
            if (this.AeKK7qZ.Ae9j2xz1q)
            {
                // We will use this lookup to associate the query key and the sheet name so we can
                // later take action on many cells in one operation. The key is the sheet name and
                // code, the value will be the sheet name. This will be filled up through the next
                // QueueAsMacro call.
                Dictionary<String, String> sheetQueries = new Dictionary<string, string>();

                // We will use this lookup to hold the values of qualifiers and measures necessary 
                // for the current cell, indexed by sheet name/qualifier or sheet name/measure.
                Dictionary<String, String> cellQueries = new Dictionary<string, string>();

                // Get the specific information necessary for that particular location.
                AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
                ExcelAsyncUtil.QueueAsMacro(delegate
                {
                    // Compute the unique code.
                    aeTable table = aeCore.AeBEIt;

                    // Loop through all the rows in the grid returned in the information arrays and
                    // get the cell that goes or needs to go at the current row and column.
                    foreach (aeDimension dimension in aeCore.AeE3cN)
                    {
                        String code = String.Empty;

                        // Skip rows outside range and off the column.
                        if (dimension.Ae00zx0q == 1 && table != null)
                        {
                            // Qualifiers and date.
                            if (aeCore.AewwzXe == true && dimension.AexWkFe == 2)
                            {
                                code = aeCore.AepuBk3aa(this.Ae8j0vZ3j);
                                if (String.IsNullOrWhiteSpace(code)) continue;
                                table.Aej1qD = aeCore.AewwqQX.Aewxt7z;
                                String key = aeCore.AewwqQX.Aewxt7z + "/" + code;
                                if (sheetQueries.ContainsKey(key) == false) sheetQueries.Add(key, aeCore.AewwqQX.Aewxt7z);
                                if (AeQHdw.Contains(key) == false) { AeQHdw.Add(key); campaignSheetName = key; }
                                if (AeEQJe.Contains(key) == false) AeEQJe.Add(key);
                            }
                            else
                            {
                                // Qualifiers.
                                if (dimension.AexWkFe == 0)
                                {
                                    code = aeCore.AepuBk3aa(this.Ae8j0vZ3j);
                                    if (String.IsNullOrWhiteSpace(code)) continue;
                                    table.Aej1qD = dimension.AeAzHh.Name;
                                    String key = dimension.AeAzHh.Name + "/" + code;
                                    if (sheetQueries.ContainsKey(key) == false) sheetQueries.Add(key, dimension.AeAzHh.Name);
                                    if (AeQHdw.Contains(key) == false) AeQHdw.Add(key);
                                    if (AeEQJe.Contains(key) == false) AeEQJe.Add(key);
                                }
                                // Measures.
                                else if (dimension.AexWkFe == 1)
                                {
                                    code = aeCore.AeJfKy(this.Ae8j0vZ3j);
                                    if (String.IsNullOrWhiteSpace(code)) continue;
                                    table.Aej1qD = dimension.AeAzHh.Name;
                                    String key = dimension.AeAzHh.Name + "/" + code;
                                    if (sheetQueries.ContainsKey(key) == false) sheetQueries.Add(key, dimension.AeAzHh.Name);
                                    if (AeQHdw.Contains(key) == false) AeQHdw.Add(key);
                                    if (AeEQJe.Contains(key) == false) AeEQJe.Add(key);
                                }
                            }

                            // Send back the new set.  This will only be a new set if a sheet
                            // object was not registered from the matrix workbook visited before.
                            cellQueries[(table.Aej1qD + "/" + code)] = code;
                        }
                    }

                    // If the worksheet object is already in the cache, incang, etc will have gotten it
                    // that way.  But if an PririTia worksheet was just put on the screen the
                    // first time and it does not have a worksheet object then this will have gotten
                    // it to us.  We will use the global one every time otherwise because the local
                    // worksheet variables are getting destoyed and we cannot find anything any more.
                    lock (aeCore.AeJ7gj)
                    {
                        try
                        {
                            foreach (String sheetName in aeCore.AeE0xK)
                            {
                                // The worksheet is derived from the select event if we would up
                                // doing the query so we don't necessarily need to do anything since
                                // that will trigger another selection event for the same cell. But
                                // that may chance so we will go ahead and get it talked to.
                                aeTable cachedTable = aeSqlSock.Aeumqt(aeCore.AeeY4[sheetName], sheetName, true);
                                String key = sheetName + "/" + cachedTable.Aej1qD;
                                if (sheetQueries.ContainsKey(key) == false) sheetQueries.Add(key, sheetName);
                                if (AeQHdw.Contains(key) == false) AeQHdw.Add(key);

                                // Now store up the location.
                                if (AeEQJe.Contains(key) == false) AeEQJe.Add(key);
                            }
                        }
                        catch
                        {
                            aeCore.AeKOuY("Error getting information from caching for addCampaign and updateCampaign.");
                        }
                    }

                    // Set the gate.
                    are.Set();
                });
                await are.WaitAsync(cts.Token);

                // If any of the typed select queries came in, launch them as well.
                if (sheetQueries.Count > 0)
                {
                    foreach (String key in sheetQueries.Keys)
                    {
                        // Execute the query.
                        await AeJG5bx(sheetQueries[key], key, cts);
                    }

                    // Make sure that we are using Excel's thread.
                    if (!aeCore.AexVY1g)
                    {
                        await aeCore.Aek3zyz;
                    }
                }

                // If any of the queries that we found are outside the raw caching, launch them.
                if (cellQueries.Count > 0)
                {
                    // Execute the queries.
                    await AeqYg(cellQueries, cts);

                    // Read the results back.
                    await Ae9qyv(cellQueries, cts);

                    // If any of the cells that we displayed on happened to be a value that we
                    // did not need to execute a refresh for, make sure that the value is updated
                    // for that cell as well. Saves us from having to wait for the status update
                    // refresh later to update the value or just to sheet that came up while you
                    // were in the middle of loading another sheet that will some time later get
                    // looked at.
                    if (!aeCore.AexVY1g)
                    {
                        await aeCore.Aek3zyz;
                    }

                    // Welcome to the happy thread again.
                    this.AeKK7qZ.Ae4qxQ4v(this.AeKK7qZ.AeJQQ4g);
                }

                // Run the cache status update. 
                if ((sheetQueries.Count + cellQueries.Count) > 0) await AejzGb(false, cts);
            }
        }
        #endregion RDX2anM16yGr
        #region yWl2ahKwIs2g

        /// <summary>
        /// Check to see if this is a special code that we can expand and if so, record the
        /// mapped sheet and column it refers to.
        /// </summary>
        internal async Task<string> Ae0xkb(string Aev3jjw, string Ae6kQY3x, CancellationTokenSource cts)
        {
            // If we have been canceled or there is nothing to process, return nothing.
            if (cts.IsCancellationRequested == true) return null;
            if (String.IsNullOrEmpty(Aev3jjw)) return null;

            // If the expansion returns something that might be a special code.
            string value = null;
            object expanded = aeCore.AeJXyG(this.AeKK7qZ.AeJGJ2k, Aev3jjw);
            if (expanded is String && expanded != null)
            {
                value = expanded as String;
                int bangIndex = value.IndexOf(Char.ToString('!'));
                if (bangIndex < 0) return value;

                string mappedSheet = null;
                string code = null;
                try
                {
                    // Split the string we got into two parts, one being the origin and one being
                    // the rest to the right of the exclamation point. The rest is the special code
                    // that we are going to expand.
                    string origin = value.Substring(0, bangIndex);
                    if (origin == null) origin = String.Empty;
                    string sheetName = origin;
                    if (sheetName.StartsWith(Char.ToString('='))) sheetName = sheetName.Substring(1);
                    if (sheetName.Contains(Char.ToString('\''))) sheetName = sheetName.Replace(Char.ToString('\''), String.Empty);
                    code = value.Substring(bangIndex + 1).ToUpper();
                    if (code.Contains(Char.ToString(':'))) code = code.Substring(0, code.IndexOf(Char.ToString(':')));

                    // Check if there is a mapping for the origin that we got to back to sheet.
                    mappedSheet = await AeQ3xb(sheetName, cts);
                }
                catch { }

                // If we could not map a back worksheet, return the value without expanding.
                if (String.IsNullOrEmpty(mappedSheet)) return value;

                // Wait for the answer.
                AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
                ExcelAsyncUtil.QueueAsMacro(delegate
                {
                    // Loop backward (the most recent into the Back Map register have priority
                    // if it is registered under multiple columns, which is good) to see how it
                    // is being used and get the associated column.
                    for (int index = aeCore.AeBErKb.Count; index > 0; index--)
                    {
                        aeBackMap backMap = aeCore.AeBErKb[index - 1];
                        bool exactMatch = mappedSheet.Equals(backMap.AeycKQ);
                        var suffixMatch = mappedSheet.EndsWith((Char.ToString('/') + backMap.AeycKQ));
                        if ((exactMatch || suffixMatch) && aeCore.AeBEIt != null && aeCore.AeBEIt.AeHMM2g != null)
                        {
                            for (int column = 0; column < aeCore.AeBEIt.AeHMM2g.Length; column++)
                            {
                                if (code.Equals(aeCore.AeBEIt.AeHMM2g[column]))
                                {
                                    this.Ae8x3qq4q = mappedSheet + "!" + aeCore.AeBEIt.AeItK[column];
                                    are.Set();
                                    return;
                                }
                            }
                        }
                    }

                    // Fail safe.
                    are.Set();
                });
                await are.WaitAsync(cts.Token);
            }

            // Return all of the output.
            return value;
        }
        #endregion yWl2ahKwIs2g
    }
}
