/*
 * Command handlers of the script runner. Each takes the command text and a CancellationTokenSource
 * and returns null on success or a message string; text beginning with "!" is used for exceptions.
 * Parameters are read through AeXW2bZ (text), AeQq8v2x (flags) and Ae3qBQX (lists), using keys
 * taken from raldaDex.g. The handlers share state through AeKXw1b, whose "ᴁ Current Table" entry
 * is the table one command leaves for the next to read or replace; AejGqZ holds named value lists
 * and the last web request time. The handlers rank columns, load decoded JSON, fetch from a URL or
 * file, run queries, rewrite string columns and run a script, command text or external program.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MimeKit;
using Syncfusion.Blazor.Notifications;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        #region Excute_CommandListAll

        /// <summary>
        /// Replaces each selected column of the current table with rank numbers, computed on a
        /// sorted copy of its values. Returns null when there is nothing to do or all columns
        /// succeed, the g[794] message naming the column for an unknown column, g[801] when the
        /// sort result does not match the data, and g[48] on cancellation.
        /// </summary>
        private async Task<string> Ae8x6wJb(string command, CancellationTokenSource cts)
        {
            // Creating an empty entry when it is missing lets the cast below always find a table.
            if (!(AeKXw1b.ContainsKey("ᴁ Current Table")))
            {
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable tbl = (aeTable)AeKXw1b["ᴁ Current Table"];
            // With no rows there is nothing to rank, which counts as success.
            if (tbl.AekXg1x == 0)
            {
                return null;
            }

            SortedDictionary<int, string> columnNames = tbl.Ae3j9bbx;
            SortedDictionary<int, int> typeList = tbl.AexK6zk;

            // This flag picks how the column list is resolved: through AeXzj0y on the g[585] list,
            // or by name on the g[584] list.
            var ignCaseAsCol = AeQq8v2x(raldaDex.g[639]);

            List<int> columnIndexes = new List<int>();
            int prevColCnt = tbl.Ae3j9bbx.Count;

            if (ignCaseAsCol)
            {
                // Any index at or past the column count aborts the whole command before any column
                // is changed. A negative index passes this test and is skipped later by the range
                // check in the ranking loop.
                foreach (string columnName in Ae3qBQX(raldaDex.g[585]))
                {
                    int colNdx = raldaDex.AeXzj0y(columnName);
                    if (colNdx < prevColCnt)
                    {
                        columnIndexes.Add(colNdx);
                    }
                    else
                    {
                        return raldaDex.g[794] + raldaDex.AeKbGq + columnName;
                    }
                }
            }
            else
            {
                // Names match ignoring case and the first matching column wins, so "Price" finds a
                // column named "PRICE".
                foreach (string columnName in Ae3qBQX(raldaDex.g[584]))
                {
                    bool colFound = false;
                    for (int i = 0; i < columnNames.Count; i++)
                    {
                        if (columnName.ToLower() == columnNames[i].ToLower())
                        {
                            colFound = true;
                            columnIndexes.Add(i);
                            break;
                        }
                    }

                    if (!colFound)
                    {
                        return raldaDex.g[794] + raldaDex.AeKbGq + columnName;
                    }
                }
            }

            string rankScale = AeXW2bZ(raldaDex.g[795]) ?? string.Empty;
            string sortOrder = AeXW2bZ(raldaDex.g[640]) ?? string.Empty;
            bool isDescending = false;
            // Only a sort setting starting with g[796] gives descending order; empty or any other
            // text sorts ascending.
            if (sortOrder.StartsWith(raldaDex.g[796], StringComparison.OrdinalIgnoreCase))
            {
                isDescending = true;
            }

            // An empty or unknown scale keeps 100 buckets. The g[797] scale uses the row count,
            // which turns the formula below into plain positions 1..n.
            int bucketCount = 100;
            if (rankScale.Equals(raldaDex.g[797], StringComparison.OrdinalIgnoreCase))
            {
                bucketCount = tbl.AekXg1x;
            }
            else if (rankScale.Equals(raldaDex.g[798], StringComparison.OrdinalIgnoreCase))
            {
                bucketCount = 4;
            }
            else if (rankScale.Equals(raldaDex.g[799], StringComparison.OrdinalIgnoreCase))
            {
                bucketCount = 10;
            }
            else if (rankScale.Equals(raldaDex.g[800], StringComparison.OrdinalIgnoreCase))
            {
                bucketCount = 100;
            }

            string err = null;
            List<int> unsortedValues;
            foreach (int colNdx in columnIndexes)
            {
                if (colNdx >= 0 && colNdx < typeList.Count)
                {
                    if (typeList[colNdx] == 1)
                    {
                        // Ae2kGvZ receives the array by ref and the loop then reads it in sorted
                        // order, so the clone keeps the table's own column untouched.
                        // unsortedValues[i] is the original row of the i-th sorted value.
                        string[] dataStr = (string[])tbl.Aex4jKy(colNdx).Clone();

                        unsortedValues = Ae2kGvZ<string>(ref dataStr, isDescending);
                        int rowCount = unsortedValues.Count;
                        if (rowCount == 0)
                        {
                            return null;
                        }

                        if (rowCount != dataStr.Length)
                        {
                            return raldaDex.g[801];
                        }

                        // Ranks are stored by original row, so the rewritten column stays aligned
                        // with the other columns.
                        double?[] computedRank = new double?[dataStr.Length];
                        computedRank[unsortedValues[0]] = 1;
                        string tmpValS = dataStr[0];
                        for (int i = 1; i < computedRank.Length; i++)
                        {
                            string curValS = dataStr[i];
                            // A value equal to its sorted predecessor (both null, or the same text
                            // by ordinal ==) copies that rank. Sorted [5,5,7] in 3 buckets of the
                            // row count gives 1,1,3.
                            if ((tmpValS == null && curValS == null)
                                || (tmpValS != null && curValS != null && tmpValS == curValS))
                            {
                                computedRank[unsortedValues[i]] = computedRank[unsortedValues[i - 1]];
                            }
                            else
                            {
                                // Example: 10 rows in 4 buckets, i = 3 gives 3*4/10+1 = 2, and i =
                                // 9 gives 4, so ranks run from 1 to bucketCount. The long cast
                                // keeps i*bucketCount from overflowing; with 50,000 rows ranked by
                                // position the product reaches 2.5 billion.
                                int q = (int)((long)i * bucketCount / rowCount) + 1;
                                computedRank[unsortedValues[i]] = Convert.ToDouble(q);
                            }

                            tmpValS = curValS;
                        }

                        // The column is overwritten with double? ranks, whatever its type was
                        // before.
                        tbl.Ae2xKvj(colNdx, computedRank);
                    }
                    else if (typeList[colNdx] == 2)
                    {
                        // Same steps as the string branch, applied to numeric columns.
                        double?[] dataDbl = (double?[])tbl.Ae6jvbz(colNdx).Clone();

                        unsortedValues = Ae2kGvZ<double?>(ref dataDbl, isDescending);
                        int rowCount = unsortedValues.Count;
                        if (rowCount == 0)
                        {
                            return null;
                        }

                        if (rowCount != dataDbl.Length)
                        {
                            return raldaDex.g[801];
                        }

                        double?[] computedRank = new double?[dataDbl.Length];
                        computedRank[unsortedValues[0]] = 1;
                        double? tmpValD = dataDbl[0];
                        for (int i = 1; i < computedRank.Length; i++)
                        {
                            double? curValD = dataDbl[i];

                            if ((tmpValD == null && curValD == null) || (tmpValD != null && curValD != null && tmpValD.Value == curValD.Value))
                            {
                                computedRank[unsortedValues[i]] = computedRank[unsortedValues[i - 1]];
                            }
                            else
                            {
                                // The division is done in long arithmetic before the conversion,
                                // so q is a whole number here too.
                                double q = ((long)i * bucketCount / rowCount) + 1;
                                computedRank[unsortedValues[i]] = Convert.ToDouble(q);
                            }

                            tmpValD = curValD;
                        }

                        tbl.Ae2xKvj(colNdx, computedRank);
                    }
                    else if (typeList[colNdx] == 3)
                    {
                        // Same steps again for date columns.
                        DateTime?[] dataDT = (DateTime?[])tbl.Aex9jk7j(colNdx).Clone();

                        unsortedValues = Ae2kGvZ<DateTime?>(ref dataDT, isDescending);
                        int rowCount = unsortedValues.Count;
                        if (rowCount == 0)
                        {
                            return null;
                        }

                        if (rowCount != dataDT.Length)
                        {
                            return raldaDex.g[801];
                        }

                        double?[] computedRank = new double?[dataDT.Length];
                        computedRank[unsortedValues[0]] = 1;
                        DateTime? tmpValDT = dataDT[0];
                        for (int i = 1; i < computedRank.Length; i++)
                        {
                            DateTime? curValDT = dataDT[i];
                            if ((tmpValDT == null && curValDT == null) || (tmpValDT != null && curValDT != null && tmpValDT.Value == curValDT.Value))
                            {
                                computedRank[unsortedValues[i]] = computedRank[unsortedValues[i - 1]];
                            }
                            else
                            {
                                double q = ((long)i * bucketCount / rowCount) + 1;
                                computedRank[unsortedValues[i]] = Convert.ToDouble(q);
                            }

                            tmpValDT = curValDT;
                        }

                        tbl.Ae2xKvj(colNdx, computedRank);
                    }

                    // Cancellation is checked after each column, so columns already ranked stay
                    // written to tbl.
                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return raldaDex.g[48];
                    }

                    if (err != null)
                    {
                        break;
                    }
                }
                else
                {
                    // Indexes outside the type list are skipped without an error.
                    continue;
                }
            }

            AeKXw1b["ᴁ Current Table"] = tbl;
            return err;
        }

        #endregion

        #region Excute_CommandGetSettings

        /// <summary>
        /// Builds a fresh current table from JSON produced by raldaDex.AeW0gz from the g[802]
        /// contents and the g[803] path. Both settings are required; if either is missing it
        /// returns g[804].
        /// </summary>
        private async Task<string> Ae5q2kK6k(string p, CancellationTokenSource cts) //CommandGetSettings
        {
            if (!(AeKXw1b.ContainsKey("ᴁ Current Table")))
            {
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            string contents = AeXW2bZ(raldaDex.g[802]);
            string settingspath = AeXW2bZ(raldaDex.g[803]);
            if (string.IsNullOrEmpty(contents) || string.IsNullOrEmpty(settingspath))
            {
                return raldaDex.g[804];
            }

            // After cancellation the result is replaced by g[48], the same text other handlers
            // return when cancelled.
            string json_str = await raldaDex.AeW0gz(this, contents, false, settingspath, false, cts);
            if (cts.IsCancellationRequested)
            {
                json_str = raldaDex.g[48];
            }

            // Text beginning with "!" is an error from the call and is passed back unchanged; the
            // current table is left alone.
            if (!string.IsNullOrEmpty(json_str) && json_str.StartsWith("!"))
            {
                return json_str;
            }

            AevV4k2j json = new AevV4k2j();
            // JsonDecode yields a two-dimensional object array that Ae6qKZ loads into the new
            // table.
            object[,] retVal = json.JsonDecode(json_str, raldaDex.g[771]);
            aeTable ndtbl = new aeTable(this);
            // Only a result with at least one row is loaded; otherwise the new table stays empty.
            if (retVal != null && retVal.GetLength(0) > 0)
            {
                ndtbl.Ae6qKZ(retVal, true);
            }

            // The old current table is replaced even when the decoded result was empty.
            AeKXw1b["ᴁ Current Table"] = ndtbl;
            return null;
        }

        #endregion

        #region Excute_CommandGetWebURL

        /// <summary>
        /// Fetches data from a URL or file into a new current table. One of four loaders is chosen
        /// from the g[810] return type and the g[811] input type, with an optional wait between
        /// calls.
        /// </summary>
        private async Task<string> AeqGwz(string p, CancellationTokenSource cts) //CommandGetWebURL
        {
            string err = null;
            Dictionary<int, string> columnFormats = new Dictionary<int, string>();

            string url = AeXW2bZ(raldaDex.g[805]);
            string requestData = AeXW2bZ(raldaDex.g[806]);
            bool firstOption = AeQq8v2x(raldaDex.g[807]);
            bool secondOption = AeQq8v2x(raldaDex.g[808]);
            bool thirdOption = AeQq8v2x(raldaDex.g[809]);
            string retType = AeXW2bZ(raldaDex.g[810]);
            string inputType = AeXW2bZ(raldaDex.g[811]);
            string fileType = AeXW2bZ(raldaDex.g[812]);
            string statusCodesText = AeQ8wQW(raldaDex.g[813]);
            // The g[742] value means a custom delimiter read from g[814]. Named values are then
            // turned into a space, comma, tab, g[749] or newline; any other text is used
            // literally.
            string delimiter = AeXW2bZ(raldaDex.g[741]) ?? string.Empty;
            if (delimiter.Equals(raldaDex.g[742], StringComparison.OrdinalIgnoreCase))
                delimiter = AeXW2bZ(raldaDex.g[814]) ?? string.Empty;

            if (delimiter.Equals(raldaDex.g[745], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = ' '.ToString();
            }
            else if (delimiter.Equals(raldaDex.g[746], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = ','.ToString();
            }
            else if (delimiter.Equals(raldaDex.g[747], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = '\t'.ToString();
            }
            else if (delimiter.Equals(raldaDex.g[748], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = raldaDex.g[749];
            }
            else if (delimiter.Equals(raldaDex.g[750], StringComparison.OrdinalIgnoreCase))
            {
                delimiter = System.Environment.NewLine;
            }

            // Entries look like "2♦0.00", which maps column 2 to format "0.00". Entries with no ♦,
            // with a non-numeric index, or repeating an index already seen are ignored.
            foreach (string item in Ae3qBQX(raldaDex.g[815]))
            {
                if (item.Contains('♦'))
                {
                    int colNdx;
                    bool parsed = int.TryParse(item.AsSpan(0, item.IndexOf('♦')), out colNdx);
                    string format =
                        item.Substring(item.IndexOf('♦') + 1);
                    if (parsed)
                    {
                        if (!columnFormats.ContainsKey(colNdx))
                        {
                            columnFormats.Add(colNdx, format);
                        }
                    }
                }
            }

            string extraSetting1 = AeXW2bZ(raldaDex.g[816]);
            string extraSetting2 = AeXW2bZ(raldaDex.g[817]);
            string waitTimeText = AeXW2bZ(raldaDex.g[818]);
            int wtTime;
            // Throttling: the time of the last request is kept in AejGqZ under "ᴁ"+g[819], so the
            // wait applies across handler instances that share that dictionary.
            if (!string.IsNullOrEmpty(waitTimeText) && int.TryParse(waitTimeText, out wtTime))
            {
                string sizeName = "ᴁ" + raldaDex.g[819];

                if (AejGqZ.ContainsKey(sizeName))
                {
                    AejJ5y0j = (DateTime)AejGqZ[sizeName];
                }


                // Example: a wait of 1000 ms with the last request 300 ms ago sleeps 700 ms.
                // Thread.Sleep blocks the calling thread.
                var interval = DateTime.Now - AejJ5y0j;
                int diff = (int)interval.TotalMilliseconds;

                // No sleep happens when the wait has already passed or the interval is not
                // positive.
                if (diff > 0 && diff < wtTime)
                {
                    wtTime = wtTime - diff;
                    if (wtTime > 0)
                        Thread.Sleep(wtTime);
                }


                // The current time is stored in the field and the dictionary, so the next request
                // measures from here.
                AejJ5y0j = DateTime.Now;

                if (AejGqZ.ContainsKey(sizeName))
                {
                    AejGqZ[sizeName] = AejJ5y0j;
                }
                else
                {
                    AejGqZ.Add(sizeName, AejJ5y0j);
                }
            }

            List<int> validStatusCodes = new List<int>();
            // Entries that do not parse as integers, such as "abc", are dropped. Surrounding
            // spaces are allowed, so "200, 404" gives 200 and 404.
            if (!string.IsNullOrEmpty(statusCodesText))
            {
                string[] nums = statusCodesText.Split(',');
                foreach (string codeText in nums)
                {
                    int no = 0;
                    if (int.TryParse(codeText, out no))
                    {
                        validStatusCodes.Add(no);
                    }
                }
            }

            // Branch order matters: the g[741] return type wins over any input type, and the
            // status-code loader is tried last.
            if (retType.Equals(raldaDex.g[741], StringComparison.Ordinal))
            {
                aeTable ndtbl = new aeTable(this);
                err = await ndtbl.Aeqk9gk(url, delimiter, requestData, firstOption, secondOption, thirdOption, columnFormats, extraSetting1, extraSetting2, cts);
                AeKXw1b["ᴁ Current Table"] = ndtbl;
            }
            else if (inputType.Equals(raldaDex.g[579], StringComparison.OrdinalIgnoreCase)) //File
            {
                // A file load that is cancelled without its own error reports g[48] and keeps the
                // previous current table.
                aeTable ndtbl = new aeTable();
                err = await ndtbl.AejKJz(url, fileType, cts);
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                {
                    err = raldaDex.g[48];
                }
                else
                {
                    AeKXw1b["ᴁ Current Table"] = ndtbl;
                }
            }
            else if (inputType.Equals(raldaDex.g[820], StringComparison.Ordinal))
            {
                // The g[820] input type posts requestData to the URL through AeqwkK.
                aeTable ndtbl = new aeTable(this);
                err = await ndtbl.AeqwkK(url, requestData, cts);
                AeKXw1b["ᴁ Current Table"] = ndtbl;
            }
            else if (retType.Equals(raldaDex.g[821], StringComparison.Ordinal))
            {
                // Only this loader receives the parsed status codes.
                aeTable ndtbl = new aeTable();
                err = await ndtbl.Aej4j3q4j(url, validStatusCodes, requestData, firstOption, secondOption, thirdOption, columnFormats, extraSetting1, extraSetting2, cts);
                AeKXw1b["ᴁ Current Table"] = ndtbl;
            }

            // When no branch matches, the result is null and the current table is unchanged.
            return err;
        }
        #endregion

        /// <summary>
        /// Runs a query and stores the result as the current table, optionally keeping a copy under
        /// a backup name and publishing each column as a list. The query is first passed through
        /// AeVyV; an empty result returns g[822].
        /// </summary>
        private async Task<string> AeqY8wW(string command, CancellationTokenSource cts)
        {
            string query = AeXW2bZ(raldaDex.g[632]);
            query = await AeVyV(query, cts);
            if (string.IsNullOrEmpty(query))
            {
                return raldaDex.g[822];
            }

            string queryOption1 = AeXW2bZ(raldaDex.g[344]);
            string queryOption2 = AeXW2bZ(raldaDex.g[823]);
            bool firstOption = AeQq8v2x(raldaDex.g[807]);
            bool secondOption = AeQq8v2x(raldaDex.g[808]);
            string backupName = AeXW2bZ(raldaDex.g[581]);
            bool storeColumnsAsLists = AeQq8v2x(raldaDex.g[824]);

            string err = null;

            string connectionFile = AeXW2bZ(raldaDex.g[825]);
            // With no connection file, or one equal to AeJJB5g, the existing Ae0j7bb4y connection
            // runs the query.
            if (string.IsNullOrEmpty(connectionFile) || connectionFile == AeJJB5g)
            {
                aeTable ndTbl = await Ae0j7bb4y.Ae4qxjx(query, queryOption1, queryOption2, firstOption, secondOption, cts);
                AeKXw1b["ᴁ Current Table"] = ndTbl;
            }
            else
            {
                // A separate AekZWy connection is built for the named file, after a g[101] message
                // is sent through AevQbV.
                AekZWy connection = new AekZWy(this, Ae0j7bb4y.AevQyW, Ae0j7bb4y.AekZ7bj, connectionFile);
                raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[101]);
                err = await connection.Aekv4y7v(false, cts);
                // If opening fails, it tries once more with the same file name inside the folder
                // of AeJJB5g. The first error is discarded when the retry succeeds.
                if (err != null)
                {
                    string fileName = raldaDex.AeqGgZ(connectionFile);
                    string localPath =
                        raldaDex.Aej2y9b3q(Path.GetDirectoryName(AeJJB5g),
                            fileName);
                    connection = new AekZWy(this, Ae0j7bb4y.AevQyW, Ae0j7bb4y.AekZ7bj, localPath);
                    raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[826]);
                    err = await connection.Aekv4y7v(false, cts);
                    if (err != null)
                    {
                        return err;
                    }
                }

                // Ae0jZ3j2q must succeed after opening before the query is sent; its error ends
                // the command.
                err = await connection.Ae0jZ3j2q(cts);
                if (err != null)
                {
                    return err;
                }

                aeTable ndTbl = await connection.Ae4qxjx(query, queryOption1, queryOption2, firstOption, secondOption, cts);
                AeKXw1b["ᴁ Current Table"] = ndTbl;
                // When Ae7qGQY is set, Aek7zb is awaited on the connection after the query.
                if (connection.Ae7qGQY)
                {
                    await connection.Aek7zb(cts);
                    connection = null;
                }
            }

            // Any earlier table under the backup name is removed first, so the Add below cannot
            // fail on a duplicate key.
            if (!string.IsNullOrEmpty(backupName))
            {
                AeKXw1b.Remove(backupName);

                aeTable ndTbl = (aeTable)AeKXw1b["ᴁ Current Table"];
                int qty = ndTbl.Ae3j9bbx.Count;
                aeTable backup = new aeTable(this);
                // Each data column is copied by array clone. Strings are immutable and double? and
                // DateTime? are values, so later changes to the current table do not reach the
                // backup.
                for (int i = 0; i < qty; i++)
                {
                    if (ndTbl.Aex4jKZ(i) == 1)
                    {
                        string[] stringValues = (string[])ndTbl.Aex4jKy(i).Clone();
                        backup.addColumn(stringValues, ndTbl.Ae7kjqQ(i));
                    }
                    else if (ndTbl.Aex4jKZ(i) == 2)
                    {
                        double?[] doubleValues = (double?[])ndTbl.Ae6jvbz(i).Clone();
                        backup.addColumn(doubleValues, ndTbl.Ae7kjqQ(i));
                    }
                    else if (ndTbl.Aex4jKZ(i) == 3)
                    {
                        DateTime?[] dateValues = (DateTime?[])ndTbl.Aex9jk7j(i).Clone();
                        backup.addColumn(dateValues, ndTbl.Ae7kjqQ(i));
                    }
                    else
                    {
                        // Columns of any other type are recreated by name only, without values.
                        backup.AeXQK6k(ndTbl.Ae7kjqQ(i));
                    }
                }

                AeKXw1b.Add(backupName, backup);
            }

            // Each column's values, as strings from AeJyYV, become a list in AejGqZ named "ᴁ" plus
            // the column name. Remove then Add replaces any list of that name.
            if (storeColumnsAsLists)
            {
                aeTable ndTbl = (aeTable)AeKXw1b["ᴁ Current Table"];
                int qty = ndTbl.Ae3j9bbx.Count;
                for (int i = 0; i < qty; i++)
                {
                    string[] stringValues = ndTbl.AeJyYV(i);
                    string listName = "ᴁ" + ndTbl.Ae7kjqQ(i);
                    List<string> valueList = stringValues.ToList<string>();
                    AejGqZ.Remove(listName);
                    AejGqZ.Add(listName, valueList);
                }
            }

            return null;
        }

        #region Excute_CommandInjectExternalFile

        /// <summary>
        /// Applies pattern replacement to string columns through AeQBzV and makes the table it
        /// returns the current table. Its AeVg3zv holds error text, which is returned instead while
        /// the old table is kept.
        /// </summary>
        private async Task<string> Ae9jgYz(string p, CancellationTokenSource cts)
        {
            if (!(AeKXw1b.ContainsKey("ᴁ Current Table")))
            {
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable tbl = (aeTable)AeKXw1b["ᴁ Current Table"];
            if (tbl.AekXg1x == 0)
            {
                return null;
            }

            string err = null;

            SortedDictionary<int, string> columnNames = tbl.Ae3j9bbx;
            SortedDictionary<int, int> typeList = tbl.AexK6zk;

            var ignCaseAsCol = AeQq8v2x(raldaDex.g[639]);

            // Row matching case is read from the literal "ignorecase" setting, not from a g key.
            var ignCaseAsRow = AeQq8v2x("ignorecase");

            var usingRegex = AeQq8v2x(raldaDex.g[827]);
            var firstMatch = AeQq8v2x(raldaDex.g[828]);

            var convert = AeQq8v2x(raldaDex.g[829]);

            string replacePatternStr = AeXW2bZ(raldaDex.g[830]);
            string replaceString = AeXW2bZ(raldaDex.g[831]);
            // With convert set, the pattern and replacement come from g[832] and g[833] whenever
            // AejxB0b is true for those keys.
            if (convert)
            {
                if (AejxB0b(raldaDex.g[832]))
                    replacePatternStr = AeXW2bZ(raldaDex.g[832]);
                if (AejxB0b(raldaDex.g[833]))
                    replaceString = AeXW2bZ(raldaDex.g[833]);
            }

            List<int> columnIndexes = new List<int>();
            int prevColCnt = tbl.Ae3j9bbx.Count;

            if (ignCaseAsCol)
            {
                // Unlike the ranking handler, indexes out of range are skipped silently instead of
                // ending the command.
                foreach (string columnName in Ae3qBQX(raldaDex.g[585]))
                {
                    int colNdx = raldaDex.AeXzj0y(columnName);
                    if (colNdx >= 0 && colNdx < prevColCnt)
                    {
                        // A type 0 column is first given an array of null strings sized to
                        // tbl.AekXg1x. Only columns whose type then reads 1 are collected.
                        if (typeList[colNdx] == 0)
                        {
                            tbl.Ae2xKvj(colNdx, new string[tbl.AekXg1x]);
                        }

                        if (typeList[colNdx] == 1)
                        {
                            columnIndexes.Add(colNdx);
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            else
            {
                // Names match exactly and case-sensitively here, and unknown names are ignored.
                foreach (string columnName in Ae3qBQX(raldaDex.g[584]))
                {
                    for (int i = 0; i < columnNames.Count; i++)
                    {
                        if (columnName == columnNames[i])
                        {
                            if (typeList[i] == 0)
                            {
                                tbl.Ae2xKvj(i, new string[tbl.AekXg1x]);
                            }

                            // A matched column that is not a string column ends the search for
                            // that name without being added.
                            if (typeList[i] != 1)
                            {
                                break;
                            }

                            columnIndexes.Add(i);
                            break;
                        }
                    }
                }
            }

            // With no usable column nothing changes, and that counts as success.
            if (columnIndexes.Count == 0)
            {
                return null;
            }

            aeTable ndtbl = await tbl.AeQBzV(columnIndexes,
                ignCaseAsRow, usingRegex, firstMatch, convert, replacePatternStr, replaceString, cts);
            if (string.IsNullOrEmpty(ndtbl.AeVg3zv))
            {
                AeKXw1b["ᴁ Current Table"] = ndtbl;
            }
            else
            {
                return ndtbl.AeVg3zv;
            }

            return err;
        }

        #endregion

        #region Excute_Exec

        /// <summary>
        /// Runs a child script, a command text or an external program, in that order of priority.
        /// It can be gated by conditions on the current table, and what it produces becomes the
        /// current table.
        /// </summary>
        private async Task<string> AeQ2jYV(string command, CancellationTokenSource cts) //Exec
        {
            string err = null;
            // Program path and arguments each fall back to a second key (g[837], g[839]) when the
            // first is empty.
            string scriptName = AeXW2bZ(raldaDex.g[834]);
            string commandText = AeXW2bZ(raldaDex.g[835]);
            string programPath = AeXW2bZ(raldaDex.g[836]);
            if (string.IsNullOrEmpty(programPath))
            {
                programPath = AeXW2bZ(raldaDex.g[837]);
            }

            string Ae0xK6v0y = AeXW2bZ(raldaDex.g[838]);
            if (string.IsNullOrEmpty(Ae0xK6v0y))
            {
                Ae0xK6v0y = AeXW2bZ(raldaDex.g[839]);
            }

            // With conditions, an empty current table or an unmet Ae9xbg9z check skips the command
            // quietly with null.
            List<string> conditions = Ae3qBQX(raldaDex.g[729]);
            if (conditions.Count > 0)
            {
                aeTable currentTable = (aeTable)AeKXw1b["ᴁ Current Table"];
                if (currentTable.AekXg1x == 0)
                {
                    return null;
                }

                bool conditionMet = currentTable.Ae9xbg9z(conditions);
                if (!conditionMet)
                {
                    return null;
                }
            }

            if (!string.IsNullOrEmpty(scriptName))
            {
                try
                {
                    // The child shares AevQbV and Ae0j7bb4y with this instance.
                    AeKy5gY childScript = new AeKy5gY(AevQbV, Ae0j7bb4y);
                    err = await childScript.AejZJx(scriptName, cts);
                    // The child's message list, with its error appended, is passed to AeqWXY under
                    // g[840]. Failures while reporting are swallowed so they cannot change the
                    // result.
                    try
                    {
                        if (!string.IsNullOrEmpty(err))
                        {
                            childScript.AejZwy.Add(err);
                        }

                        raldaDex.AeqWXY(raldaDex.g[840], childScript?.AejZwy?.ToArray());
                    }
                    catch
                    {
                    }

                    // Errors starting with g[107] are not treated as failures.
                    if (!string.IsNullOrEmpty(err) && err.StartsWith(raldaDex.g[107]))
                    {
                        err = null;
                    }

                    // A cancelled run without its own error reports g[48].
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                    {
                        err = raldaDex.g[48];
                    }

                    // AeJ6yy3w turns the error text, possibly null, into the new current table.
                    aeTable itm2 = raldaDex.AeJ6yy3w(err);
                    AeKXw1b["ᴁ Current Table"] = itm2;
                }
                catch (Exception ex)
                {
                    raldaDex.AeQbx0z(raldaDex.g[553], ex);
                    // Exceptions are logged with g[553] and returned as "!Exception" text.
                    err = "!Exception " + raldaDex.g[553] + raldaDex.AeKbGq + ex?.Message;
                }

                if (err != null && err.StartsWith(raldaDex.g[107]))
                {
                    err = null;
                }
            }
            else if (!string.IsNullOrEmpty(commandText))
            {
                // Command text is handed to Ae2jb5q3w, whose result is returned as the error.
                err = await Ae2jb5q3w(commandText);
            }
            else if (!string.IsNullOrEmpty(programPath))
            {
                try
                {
                    await Task.Delay(50);
                    // UseShellExecute must be false for RedirectStandardOutput to work.
                    ProcessStartInfo startInfo = new ProcessStartInfo(programPath, Ae0xK6v0y);
                    startInfo.RedirectStandardOutput = true;
                    startInfo.UseShellExecute = false;

                    Process process = new Process();
                    process.StartInfo = startInfo;
                    process.Start();

                    // ReadToEnd waits until the program closes its output; that text becomes the
                    // current table.
                    aeTable itm2 = raldaDex.AeJ6yy3w(process.StandardOutput.ReadToEnd());
                    AeKXw1b["ᴁ Current Table"] = itm2;
                    await Task.Delay(50);
                }
                catch (Exception ex)
                {
                    // A start failure, such as a missing program, is logged with g[841] and
                    // returned as "!Exception" text.
                    raldaDex.AeQbx0z(raldaDex.g[841], ex);
                    err = "!Exception " + raldaDex.g[841] + raldaDex.AeKbGq + ex?.Message;
                }
            }

            return err;
        }

        #endregion
    }
}
