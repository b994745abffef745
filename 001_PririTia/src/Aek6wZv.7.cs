/*
 * Runs table steps for this object. Aek3x1gV holds named tables, and its "ᴁ Current Table" entry
 * is the table each step reads and replaces. Each step reads its settings through Aex5w1b7y
 * (text), Ae3qq6vg (flag) and Aeq0b6jw (list), keyed by aeCore.g entries, and returns null on
 * success or a message string; messages beginning with "!" mark errors. The steps rank chosen
 * columns into buckets, rebuild the table from a JSON result, load a table from a source, read a
 * range from this or another book (optionally saving a copy or storing column lists in AeJGJ2k),
 * rewrite text columns, and run a script, command or program. Several steps check the
 * CancellationTokenSource and report aeCore.g[48] when it is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json;
using ExcelDna.Integration;
using System.IO;
using System.Diagnostics;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Ranks the selected columns of the current table in place. Each chosen text, number or
        /// date column is replaced by double values from 1 up to nMaxSize, and equal values share a
        /// value. Returns null when done or when AeKk5zj is 0, an error string for an unknown
        /// column or a mismatched index list, and aeCore.g[48] when cancelled.
        /// </summary>
        private async Task<string> Ae9xWXj(string stepText, CancellationTokenSource cts)
        {
            string error = null;
            // Creates an empty current table when none is stored, so the indexer below always
            // finds the key.
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable aeT = Aek3x1gV["ᴁ Current Table"];
            // AeKk5zj is also used as an array length and as one bucket count in this file; 0
            // means there is nothing to rank, and the step succeeds without change.
            if (aeT.AeKk5zj == 0)
            {
                return null;
            }
            SortedDictionary<Int32, String> colHeaders = aeT.Ae5jBY2g;
            SortedDictionary<Int32, Int32> colTypes = aeT.Aex1kqV;
            // This flag chooses whether columns are given by position (list aeCore.g[578]) or by
            // header text (list aeCore.g[577]).
            bool usingIndexes = Ae3qq6vg(aeCore.g[623]);
            List<Int32> cols = new List<Int32>();
            int colCount = aeT.Ae5jBY2g.Count;
            if (usingIndexes)
            {
                foreach (string sItem in Aeq0b6jw(aeCore.g[578]))
                {
                    // aeCore.Ae2xZxg converts the entry. An index at or past the column count
                    // stops the step, but a negative one passes this test and is skipped later by
                    // the col >= 0 check.
                    Int32 iItem = aeCore.Ae2xZxg(sItem);
                    if (iItem < colCount)
                    {
                        cols.Add(iItem);
                    }
                    else
                    {
                        // The message is aeCore.g[775], then aeCore.Aekbg1g, then the offending
                        // entry, so it names the item that failed.
                        return aeCore.g[775] + aeCore.Aekbg1g + sItem;
                    }
                }
            }
            else
            {
                foreach (string sItem in Aeq0b6jw(aeCore.g[577]))
                {
                    bool bFound = false;
                    // Header matching ignores case, so "price" matches "Price". The first matching
                    // column wins, and a name that matches nothing stops the step with the same
                    // message.
                    for (int i = colCount, k = 0; k < i; k++)
                    {
                        if (sItem.ToLower() == colHeaders[k].ToLower())
                        {
                            bFound = true;
                            cols.Add(k);
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        return aeCore.g[775] + aeCore.Aekbg1g + sItem;
                    }
                }
            }
            // Missing settings become empty strings, so the Equals and StartsWith calls below need
            // no null checks.
            string treatAs = Aex5w1b7y(aeCore.g[776]) ?? String.Empty;
            string buf = Aex5w1b7y(aeCore.g[624]);
            if (buf == null) buf = String.Empty;
            bool bStartAt = false;
            // bStartAt is true when the aeCore.g[624] setting begins with aeCore.g[777]; it is
            // only passed on to AeK6g6v9y.
            if (buf.StartsWith(aeCore.g[777], StringComparison.OrdinalIgnoreCase))
            {
                bStartAt = true;
            }
            // nMaxSize is the number of buckets. It stays 100 unless treatAs matches one of four
            // options, and one of those uses AeKk5zj, so each position gets its own value.
            int nMaxSize = 100;
            if (treatAs.Equals(aeCore.g[778], StringComparison.OrdinalIgnoreCase))
            {
                nMaxSize = aeT.AeKk5zj;
            }
            else if (treatAs.Equals(aeCore.g[779], StringComparison.OrdinalIgnoreCase))
            {
                nMaxSize = 4;
            }
            else if (treatAs.Equals(aeCore.g[780], StringComparison.OrdinalIgnoreCase))
            {
                nMaxSize = 10;
            }
            else if (treatAs.Equals(aeCore.g[781], StringComparison.OrdinalIgnoreCase))
            {
                nMaxSize = 100;
            }
            List<Int32> colIndex2;
            foreach (Int32 col in cols)
            {
                // Only type codes 1, 2 and 3 are handled, read as string[], double?[] and
                // DateTime?[] arrays; columns of other types, or past colTypes, are left as they
                // are.
                if (col >= 0 && col < colTypes.Count)
                {
                    if (colTypes[col] == 1)
                    {
                        // The column is cloned because AeK6g6v9y takes it by ref, so any change
                        // made through that parameter affects only the copy. The loop below reads
                        // colArr[i] as the value for row colIndex2[i].
                        string[] colArr = (string[])aeT.Ae2xjBz(col).Clone();
                        colIndex2 = AeK6g6v9y(ref colArr, bStartAt);
                        // An empty index list ends the whole step with null (no error). A list
                        // whose length differs from the column ends it with aeCore.g[782].
                        int count = colIndex2.Count();
                        if (count == 0)
                        {
                            return null;
                        }
                        else if (count != colArr.Length)
                        {
                            return aeCore.g[782];
                        }
                        double?[] newCol = new double?[colArr.Length];
                        // count is above 0 here, so colIndex2[0] exists; that row gets 1.
                        newCol[colIndex2[0]] = 1;
                        string prevItem = colArr[0];
                        for (int i = 1; i < newCol.Length; i++)
                        {
                            string curItem = colArr[i];
                            double? newValue;
                            // When this item equals the previous one, or both are null, it takes
                            // the previous item's value, so equal values never split across
                            // buckets.
                            if ((prevItem == null && curItem == null) || (prevItem != null && curItem != null && prevItem == curItem))
                            {
                                newValue = newCol[colIndex2[i - 1]];
                            }
                            else
                            {
                                // The value is i * nMaxSize / count + 1 with integer division, and
                                // the long product keeps large columns from overflowing int. For
                                // count 10 and nMaxSize 4: i=1 gives 1, i=3 gives 12/10+1 = 2, and
                                // i=9 gives 36/10+1 = 4, so results stay within 1..nMaxSize. When
                                // nMaxSize equals count, the value is i+1.
                                int newValueInt = (int)(((long)i * nMaxSize) / count) + 1;
                                newValue = Convert.ToDouble(newValueInt);
                            }
                            newCol[colIndex2[i]] = newValue;
                            prevItem = curItem;
                        }

                        // Writes the double?[] values back at the same column position, whatever
                        // the column held before.
                        aeT.Ae5x4k0bk(col, newCol);
                    }
                    else if (colTypes[col] == 2)
                    {
                        // Same ranking as the text branch; == on double? compares the values and
                        // treats two nulls as equal.
                        double?[] colArr = (double?[])aeT.Ae7jVw1x(col).Clone();
                        colIndex2 = AeK6g6v9y(ref colArr, bStartAt);
                        int count = colIndex2.Count();
                        if (count == 0)
                        {
                            return null;
                        }
                        else if (count != colArr.Length)
                        {
                            return aeCore.g[782];
                        }
                        double?[] newCol = new double?[colArr.Length];
                        newCol[colIndex2[0]] = 1;
                        double? prevItem = colArr[0];
                        for (int i = 1; i < newCol.Length; i++)
                        {
                            double? curItem = colArr[i];
                            double? newValue;
                            if ((prevItem == null && curItem == null) || (prevItem != null && curItem != null && prevItem == curItem))
                            {
                                newValue = newCol[colIndex2[i - 1]];
                            }
                            else
                            {
                                int newValueInt = (int)(((long)i * nMaxSize) / count) + 1;
                                newValue = Convert.ToDouble(newValueInt);
                            }
                            newCol[colIndex2[i]] = newValue;
                            prevItem = curItem;
                        }

                        aeT.Ae5x4k0bk(col, newCol);
                    }
                    else if (colTypes[col] == 3)
                    {
                        // Same ranking again for dates; == on DateTime? compares instants, and two
                        // nulls count as equal.
                        DateTime?[] colArr = (DateTime?[])aeT.Aex7j3vv(col).Clone();
                        colIndex2 = AeK6g6v9y(ref colArr, bStartAt);
                        int count = colIndex2.Count();
                        if (count == 0)
                        {
                            return null;
                        }
                        else if (count != colArr.Length)
                        {
                            return aeCore.g[782];
                        }
                        double?[] newCol = new double?[colArr.Length];
                        newCol[colIndex2[0]] = 1;
                        DateTime? prevItem = colArr[0];
                        for (int i = 1; i < newCol.Length; i++)
                        {
                            DateTime? curItem = colArr[i];
                            double? newValue;
                            if ((prevItem == null && curItem == null) || (prevItem != null && curItem != null && prevItem == curItem))
                            {
                                newValue = newCol[colIndex2[i - 1]];
                            }
                            else
                            {
                                int newValueInt = (int)(((long)i * nMaxSize) / count) + 1;
                                newValue = Convert.ToDouble(newValueInt);
                            }
                            newCol[colIndex2[i]] = newValue;
                            prevItem = curItem;
                        }

                        aeT.Ae5x4k0bk(col, newCol);
                    }

                    // Cancellation is checked once per column, after that column is written.
                    // Task.Yield makes the method finish asynchronously before the cancel message
                    // is returned.
                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return aeCore.g[48];
                    }

                    if (error != null)
                    {
                        // !Err
                        break;
                    }
                }
            }
            // Stores the table back under the same key; the early returns above skip this line.
            Aek3x1gV["ᴁ Current Table"] = aeT;
            return error;
        }

        /// <summary>
        /// Calls aeCore.Ae4wg3j with the aeCore.g[783] input and aeCore.g[784] output settings. It
        /// decodes the text that comes back with Ae8vvvJ.JsonDecode into a 2-D array, which becomes
        /// the current table. Returns aeCore.g[785] when either setting is empty, the call's result
        /// when it begins with "!", and null otherwise.
        /// </summary>
        private async Task<string> AeQK1v6b(string p, CancellationTokenSource cts)
        {
            string result = null;
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable aeT = Aek3x1gV["ᴁ Current Table"];

            string anInput = Aex5w1b7y(aeCore.g[783]);
            // Both flags are fixed to false here and only passed on to aeCore.Ae4wg3j.
            bool bNotNull = false;
            string anOutput = Aex5w1b7y(aeCore.g[784]);
            bool bUseJsonOut = false;

            if (string.IsNullOrEmpty(anInput) || string.IsNullOrEmpty(anOutput))
            {
                return aeCore.g[785];
            }

            Ae8vvvJ m;
            object[,] ao;

            result = await aeCore.Ae4wg3j(this, anInput, bNotNull, anOutput, bUseJsonOut, cts);

            // A cancelled call replaces whatever came back with aeCore.g[48]; the check below
            // returns it only if it begins with "!".
            if (cts.IsCancellationRequested)
            {
                result = aeCore.g[48];
            }

            // Only results beginning with "!" count as errors; any other text, including an empty
            // one, goes to the JSON decoder.
            if (!string.IsNullOrEmpty(result) && result.StartsWith("!"))
            {
                return result;
            }

            m = new Ae8vvvJ();
            ao = m.JsonDecode(result, aeCore.g[752]);
            // The current table is replaced in every case that reaches here. It gets the decoded
            // rows when the array has at least one row, and an empty table otherwise.
            aeTable newTable = new aeTable(this);
            if (ao != null)
            {
                if (ao.GetLength(0) > 0)
                {
                    newTable.Ae4q7kq(ao, true);
                }
            }
            Aek3x1gV["ᴁ Current Table"] = newTable;

            return null;
        }

        /// <summary>
        /// Builds the current table from the aeCore.g[786] source using one of four loaders
        /// (AeqVZ6b, Aejk6xy, Ae7qWBJ, AeJ5j9x3j), chosen by the method and type settings. It
        /// returns that loader's result string; when no setting matches, nothing loads, result
        /// stays null and the current table is kept.
        /// </summary>
        private async Task<string> Ae6qGG9b(string p, CancellationTokenSource cts)
        {
            string result = null;

            string source = Aex5w1b7y(aeCore.g[786]);
            string anOrient = Aex5w1b7y(aeCore.g[787]);
            bool bUseCols = Ae3qq6vg(aeCore.g[788]);
            bool bUseRows = Ae3qq6vg(aeCore.g[789]);
            bool bNormalizeKeys = Ae3qq6vg(aeCore.g[790]);

            string anMethod = Aex5w1b7y(aeCore.g[791]);
            string anType = Aex5w1b7y(aeCore.g[792]);
            string anLocation = Aex5w1b7y(aeCore.g[793]);

            string colKeys = Ae1qwXB(aeCore.g[794]); //don't trim!
            string delim = Aex5w1b7y(aeCore.g[722]);

            // When delim equals aeCore.g[723], the delimiter comes from a second setting,
            // aeCore.g[795], which then goes through the same keyword mapping.
            if (delim.Equals(aeCore.g[723], StringComparison.OrdinalIgnoreCase))
            {
                delim = Aex5w1b7y(aeCore.g[795]);
            }

            // Keyword values, compared ignoring case, become a space, a comma, a tab,
            // aeCore.g[730] or Environment.NewLine. Any other value is used literally as the
            // delimiter string.
            if (delim.Equals(aeCore.g[726], StringComparison.OrdinalIgnoreCase))
            {
                delim = char.ToString(' ');
            }
            else if (delim.Equals(aeCore.g[727], StringComparison.OrdinalIgnoreCase))
            {
                delim = char.ToString(',');
            }
            else if (delim.Equals(aeCore.g[728], StringComparison.OrdinalIgnoreCase))
            {
                delim = $"{'\t'}";
            }
            else if (delim.Equals(aeCore.g[729], StringComparison.OrdinalIgnoreCase))
            {
                delim = aeCore.g[730];
            }
            else if (delim.Equals(aeCore.g[731], StringComparison.OrdinalIgnoreCase))
            {
                delim = System.Environment.NewLine;
            }

            Dictionary<Int32, String> dictHeaders = new Dictionary<Int32, String>();
            // Each header entry has the form number♦text, so "2♦Price" maps column 2 to "Price".
            // Entries without ♦ or with a non-numeric prefix are skipped, and the first entry wins
            // for a repeated number. The text after the first ♦ is kept whole.
            foreach (string item in Aeq0b6jw(aeCore.g[796]))
            {
                if (item.Contains('♦'))
                {
                    bool nRes = Int32.TryParse(item.AsSpan(0, item.IndexOf('♦')), out Int32 nNumb);
                    var sVal = item.Substring(item.IndexOf('♦') + 1);
                    if (nRes && !dictHeaders.ContainsKey(nNumb))
                    {
                        dictHeaders.Add(nNumb, sVal);
                    }
                }
            }

            string sRowFilter = Aex5w1b7y(aeCore.g[797]);
            string sColFilter = Aex5w1b7y(aeCore.g[798]);

            // pacing
            string sMSDelay = Aex5w1b7y(aeCore.g[799]);
            // Keeps at least nMSDelay ms between the starts of paced loads, using the time stored
            // in AeJGJ2k under "ᴁ" + aeCore.g[800]. For a 500 ms delay with the last load 200 ms
            // ago, it sleeps 300 ms; a gap of 500 ms or more, or one that is not positive, means
            // no wait. A non-numeric value turns pacing off.
            if (!string.IsNullOrEmpty(sMSDelay))
            {
                if (Int32.TryParse(sMSDelay, out Int32 nMSDelay))
                {
                    string sKey = "ᴁ" + aeCore.g[800];
                    // When no time has been stored yet, the current value of the AeJJ5gx field
                    // serves as the last time.
                    if (AeJGJ2k.ContainsKey(sKey))
                    {
                        AeJJ5gx = (DateTime)AeJGJ2k[sKey];
                    }
                    TimeSpan timeSpan = DateTime.Now - AeJJ5gx;
                    int msDifference = (int)timeSpan.TotalMilliseconds;
                    if (msDifference > 0 && msDifference < nMSDelay)
                    {
                        nMSDelay = nMSDelay - msDifference;
                        if (nMSDelay > 0)
                        {
                            // Thread.Sleep blocks the calling thread for the remaining time
                            // instead of awaiting.
                            Thread.Sleep(nMSDelay);
                        }
                    }
                    // The time is stamped after any wait, so the next call measures from this
                    // moment.
                    AeJJ5gx = DateTime.Now;
                    if (AeJGJ2k.ContainsKey(sKey))
                    {
                        AeJGJ2k[sKey] = AeJJ5gx;
                    } else
                    {
                        AeJGJ2k.Add(sKey, AeJJ5gx);
                    }
                }
            }

            // column numbers
            List<Int32> colNumbers = new List<Int32>();
            if (!string.IsNullOrEmpty(colKeys))
            {
                // Entries that do not parse as integers are dropped. TryParse allows surrounding
                // spaces, so "1, x, 3" gives [1, 3].
                foreach (string colKey in colKeys.Split(','))
                {
                    Int32 anInt = 0;
                    if (Int32.TryParse(colKey, out anInt))
                    {
                        colNumbers.Add(anInt);
                    }
                }
            }

            // The branches are tried in this order, and only the first match runs. Method
            // aeCore.g[722] (exact case) passes the delimiter and header options, type
            // aeCore.g[801] (any case) passes the location, type aeCore.g[802] (exact case) passes
            // the orientation, and method aeCore.g[803] (exact case) passes the parsed column
            // numbers.
            if (anMethod.Equals(aeCore.g[722], StringComparison.Ordinal))
            {
                aeTable aeT = new aeTable(this);
                result = await aeT.AeqVZ6b
                    (source, delim, anOrient, bUseCols, bUseRows, bNormalizeKeys, dictHeaders, sRowFilter, sColFilter, cts);
                // The new table replaces the current one even when the loader returned an error
                // string.
                Aek3x1gV["ᴁ Current Table"] = aeT;
            }
            else if (anType.Equals(aeCore.g[801], StringComparison.OrdinalIgnoreCase))
            {
                aeTable aeT = new aeTable();
                result = await aeT.Aejk6xy(source, anLocation, cts);
                // For this loader, a cancel with no returned text is reported as aeCore.g[48], and
                // the current table is left unchanged. Otherwise the new table is stored even if
                // result holds an error.
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                {
                    result = aeCore.g[48];
                }
                else
                {
                    Aek3x1gV["ᴁ Current Table"] = aeT;
                }
            }
            else if (anType.Equals(aeCore.g[802], StringComparison.Ordinal))
            {
                aeTable aeT = new aeTable(this);
                result = await aeT.Ae7qWBJ(source, anOrient, cts);
                Aek3x1gV["ᴁ Current Table"] = aeT;
            }
            else if (anMethod.Equals(aeCore.g[803], StringComparison.Ordinal))
            {
                aeTable aeT = new aeTable();
                result = await aeT.AeJ5j9x3j
                    (source, colNumbers, anOrient, bUseCols, bUseRows, bNormalizeKeys, dictHeaders, sRowFilter, sColFilter, cts);
                Aek3x1gV["ᴁ Current Table"] = aeT;
            }

            return result;
        }

        /// <summary>
        /// Reads a range into the current table. It uses this object's AejbWx when no other path is
        /// set or the path equals Aej4jG9z, and otherwise an AeKqzz opened for that path. It can
        /// then save an independent copy under the saveAs name and store each column's AeJYgQ
        /// strings in AeJGJ2k.
        /// </summary>
        private async Task<string> Ae5q7w2z4v(string stepText, CancellationTokenSource cts)
        {
            string source = Aex5w1b7y(aeCore.g[616]);

            // The source setting first passes through Ae5vYY; an empty result ends the step with
            // aeCore.g[804] before any other setting is read.
            source = await Ae5vYY(source, cts);

            if (string.IsNullOrEmpty(source))
            {
                return aeCore.g[804];
            }

            string location = Aex5w1b7y(aeCore.g[340]);
            string extent = Aex5w1b7y(aeCore.g[805]);
            bool bUseCols = Ae3qq6vg(aeCore.g[788]);
            bool bUseRows = Ae3qq6vg(aeCore.g[789]);
            string saveAs = Aex5w1b7y(aeCore.g[575]);
            bool bStoreLists = Ae3qq6vg(aeCore.g[806]);

            string error = null;
            string otherBookPath = Aex5w1b7y(aeCore.g[807]);

            if (string.IsNullOrEmpty(otherBookPath) || otherBookPath == this.Aej4jG9z)
            {
                aeTable aeT = await AejbWx.AeQXXj(source, location, extent, bUseCols, bUseRows, cts);
                Aek3x1gV["ᴁ Current Table"] = aeT;
            }
            else
            {
                AeKqzz otherBook = new AeKqzz(this, AejbWx.Ae8vQWb, AejbWx.Ae9k9zYJ, otherBookPath);
                aeCore.Ae1v5qyK.Ae4jy5qj(aeCore.g[101]);
                // The path is tried as given first. If that fails, it is rebuilt from
                // aeCore.Aej8zz6b(path) joined to this book's directory by aeCore.AeJYyW and tried
                // once more, and only the second error is returned.
                error = await otherBook.Aek3v1wZ(false, cts);
                if (error != null)
                {
                    string relPath = aeCore.Aej8zz6b(otherBookPath);
                    string absPath = aeCore.AeJYyW(Path.GetDirectoryName(this.Aej4jG9z), relPath);
                    otherBook = new AeKqzz(this, AejbWx.Ae8vQWb, AejbWx.Ae9k9zYJ, absPath);
                    aeCore.Ae1v5qyK.Ae4jy5qj(aeCore.g[808]);
                    error = await otherBook.Aek3v1wZ(false, cts);
                    if (error != null)
                    {
                        return error;
                    }
                }
                // Ae1jzXy must succeed before AeQXXj is called on the other book; an error here
                // ends the step before any table is stored.
                error = await otherBook.Ae1jzXy(cts);
                if (error != null)
                {
                    return error;
                }
                aeTable aeT = await otherBook.AeQXXj(source, location, extent, bUseCols, bUseRows, cts);
                Aek3x1gV["ᴁ Current Table"] = aeT;
                // When AeQ1gxK is set, Ae4kz8w is awaited after the read and the reference is
                // dropped; the table is already stored by then.
                if (otherBook.AeQ1gxK)
                {
                    await otherBook.Ae4kz8w(cts);
                    otherBook = null;
                }
            }

            // saveAs replaces any table stored under that name with a column-by-column copy, so
            // later steps that change the current table leave the saved one alone. Typed column
            // arrays are cloned, and a column with any other type code is added by passing only
            // its header to Ae0x5qvx.
            if (saveAs != null && saveAs != string.Empty)
            {
                // Removing the name first means the Add below never meets an existing key.
                Aek3x1gV.Remove(saveAs);
                aeTable aeTOld = Aek3x1gV["ᴁ Current Table"];
                aeTable tableCopy = new aeTable(this);
                for (int i = aeTOld.Ae5jBY2g.Count, k = 0; k < i; k++)
                {
                    if (aeTOld.Ae1x1jv0x(k) == 1)
                    {
                        String[] aStr = (string[])aeTOld.Ae2xjBz(k).Clone();
                        tableCopy.addColumn(aStr, aeTOld.AeKJ2jk(k));
                    }
                    else if (aeTOld.Ae1x1jv0x(k) == 2)
                    {
                        double?[] aStr = (double?[])aeTOld.Ae7jVw1x(k).Clone();
                        tableCopy.addColumn(aStr, aeTOld.AeKJ2jk(k));
                    }
                    else if (aeTOld.Ae1x1jv0x(k) == 3)
                    {
                        DateTime?[] aStr = (DateTime?[])aeTOld.Aex7j3vv(k).Clone();
                        tableCopy.addColumn(aStr, aeTOld.AeKJ2jk(k));
                    }
                    else
                    {
                        tableCopy.Ae0x5qvx(aeTOld.AeKJ2jk(k));
                    }
                }
                Aek3x1gV.Add(saveAs, tableCopy);
            }

            // Stores each column as a List<string> in AeJGJ2k under "ᴁ" + header, so header "City"
            // gives key "ᴁCity". An existing entry is replaced, and columns sharing a header
            // overwrite each other, the last one winning.
            if (bStoreLists)
            {
                aeTable aeT = Aek3x1gV["ᴁ Current Table"];
                for (int i = aeT.Ae5jBY2g.Count, col = 0; col < i; col++)
                {
                    string[] aLItems = aeT.AeJYgQ(col);
                    string sKey = "ᴁ" + aeT.AeKJ2jk(col);
                    var listHere = aLItems.ToList();
                    AeJGJ2k.Remove(sKey);
                    AeJGJ2k.Add(sKey, listHere);
                }
            }

            return null; // no error
        }

        /// <summary>
        /// Rewrites the chosen text columns through aeT.AeQB5j4z, using the case, trim, whitespace
        /// and regex flags and the two replacement settings, and stores the returned table as
        /// current. Returns null when AeKk5zj is 0 or no column qualifies. When AeQB5j4z reports an
        /// error in Ae1vG0q5k, it returns that text and leaves the current table unchanged.
        /// </summary>
        private async Task<string> Aej4g0wK(string p, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable aeT = Aek3x1gV["ᴁ Current Table"];
            if (aeT.AeKk5zj == 0)
            {
                return null;
            }

            string error = null;

            SortedDictionary<Int32, String> colHeaders = aeT.Ae5jBY2g;
            SortedDictionary<Int32, Int32> colTypes = aeT.Aex1kqV;
            bool usingIndexes = Ae3qq6vg(aeCore.g[623]);
            // The case flag uses the literal key "ignorecase", not an aeCore.g entry.
            bool bIgnoreCase = Ae3qq6vg("ignorecase");
            bool bTrimWhitespace = Ae3qq6vg(aeCore.g[809]);
            bool bReplaceWhitespace = Ae3qq6vg(aeCore.g[810]);
            bool bRegex = Ae3qq6vg(aeCore.g[811]);
            string replace1 = Aex5w1b7y(aeCore.g[812]);
            string replace2 = Aex5w1b7y(aeCore.g[813]);
            // In regex mode, each replacement value is taken from aeCore.g[814] or aeCore.g[815]
            // when AeJX2wv returns true for it. Otherwise it keeps the aeCore.g[812] or
            // aeCore.g[813] value.
            if (bRegex)
            {
                if (AeJX2wv(aeCore.g[814]))
                {
                    replace1 = Aex5w1b7y(aeCore.g[814]);
                }
                if (AeJX2wv(aeCore.g[815]))
                {
                    replace2 = Aex5w1b7y(aeCore.g[815]);
                }
            }

            List<Int32> cols = new List<Int32>();
            int colCount = aeT.Ae5jBY2g.Count;
            if (usingIndexes)
            {
                foreach (string sItem in Aeq0b6jw(aeCore.g[578]))
                {
                    Int32 iItem = aeCore.Ae2xZxg(sItem);
                    // Unlike the ranking step, indexes are checked on both ends. Out-of-range
                    // indexes, like unmatched names below, are skipped silently instead of failing
                    // the step.
                    if (iItem >= 0 && iItem < colCount)
                    {
                        // A type-0 column is first given an empty string array of AeKk5zj length.
                        // Its type is then read again, not in an else branch, so the column is
                        // queued only if the type now reads 1.
                        if (colTypes[iItem] == 0)
                        {
                            aeT.Ae5x4k0bk(iItem, new string[aeT.AeKk5zj]);
                        }
                        if (colTypes[iItem] == 1)
                        {
                            cols.Add(iItem);
                        }
                    }
                }
            }
            else
            {
                foreach (string sItem in Aeq0b6jw(aeCore.g[577]))
                {
                    for (int i = colCount, k = 0; k < i; k++)
                    {
                        // Header matching here is exact and case-sensitive, so "price" does not
                        // match "Price".
                        if (sItem == colHeaders[k])
                        {
                            if (colTypes[k] == 0)
                            {
                                aeT.Ae5x4k0bk(k, new string[aeT.AeKk5zj]);
                            }
                            if (colTypes[k] == 1)
                            {
                                cols.Add(k);
                            }
                            break;
                        }
                    }
                }
            }

            // With nothing to rewrite, the step succeeds without calling AeQB5j4z.
            if (cols.Count == 0)
            {
                return null;
            }

            aeTable aeTNew = await aeT.AeQB5j4z(cols, bIgnoreCase, bTrimWhitespace, bReplaceWhitespace, bRegex, replace1, replace2, cts);
            if (string.IsNullOrEmpty(aeTNew.Ae1vG0q5k))
            {
                Aek3x1gV["ᴁ Current Table"] = aeTNew;
            }
            else
            {
                return aeTNew.Ae1vG0q5k;
            }

            return error;
        }

        /// <summary>
        /// Runs the first non-empty choice in order. A path is run by a new Aek6wZv through
        /// Ae4jZ3xG, a command goes through Ae2jbxY, and a program's standard output becomes the
        /// current table. A non-empty aeCore.g[710] list acts as a gate: the step returns null
        /// without running anything unless the current table has rows and Ae4xyZQ accepts the list.
        /// </summary>
        private async Task<string> Ae7qJwX(string stepText, CancellationTokenSource cts)
        {
            string err = null;

            string myPath = Aex5w1b7y(aeCore.g[816]);
            string myCommand = Aex5w1b7y(aeCore.g[817]);
            string myExe = Aex5w1b7y(aeCore.g[818]);
            // The program name and its arguments each fall back to a second setting, aeCore.g[819]
            // and aeCore.g[821], when the first is empty.
            if (string.IsNullOrEmpty(myExe))
            {
                myExe = Aex5w1b7y(aeCore.g[819]);
            }
            string myArgs = Aex5w1b7y(aeCore.g[820]);
            if (string.IsNullOrEmpty(myArgs))
            {
                myArgs = Aex5w1b7y(aeCore.g[821]);
            }
            var strList = Aeq0b6jw(aeCore.g[710]);
            if (strList.Count > 0)
            {
                // This lookup does not create the entry first, so the current table must already
                // exist when the gate list is non-empty.
                aeTable AeT = Aek3x1gV["ᴁ Current Table"];
                if (AeT.AeKk5zj == 0)
                {
                    return null;
                }
                bool bOK = AeT.Ae4xyZQ(strList);
                if (!bOK)
                {
                    return null;
                }
            }

            if (!String.IsNullOrEmpty(myPath))
            {
                try
                {
                    // The nested runner shares this object's Ae1v5qyK and AejbWx. Its error is
                    // appended to its Ae0jqzw list, that list goes to aeCore.AeQwVv under
                    // aeCore.g[822], and any failure there is ignored by the empty catch.
                    Aek6wZv aeG = new Aek6wZv(this.Ae1v5qyK, this.AejbWx);
                    err = await aeG.Ae4jZ3xG(myPath, cts);
                    try
                    {
                        if (!String.IsNullOrEmpty(err))
                        {
                            aeG.Ae0jqzw.Add(err);
                        }
                        aeCore.AeQwVv(aeCore.g[822], aeG?.Ae0jqzw?.ToArray());
                    }
                    catch { }
                    // An error beginning with aeCore.g[107] is not a failure and is cleared. A
                    // cancel with no remaining error becomes aeCore.g[48].
                    if (!string.IsNullOrEmpty(err) && err.StartsWith(aeCore.g[107]))
                    {
                        err = null;
                    }
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                    {
                        err = aeCore.g[48];
                    }
                    // The current table becomes aeCore.AejYGK(err), built from the outcome text,
                    // which is null when the nested run succeeded.
                    aeTable aeT = aeCore.AejYGK(err);
                    Aek3x1gV["ᴁ Current Table"] = aeT;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged through aeCore.AeQb0kK and returned as "!Exception "
                    // plus aeCore.g[549], aeCore.Aekbg1g and the exception message.
                    aeCore.AeQb0kK(aeCore.g[549], ex);
                    err = $"!Exception {aeCore.g[549]}{aeCore.Aekbg1g}{ex?.Message}";
                }
                // Repeats the aeCore.g[107] check so it also covers the message built in the catch
                // block.
                if (err != null)
                {
                    if (err.StartsWith(aeCore.g[107]))
                    {
                        err = null;
                    }
                }
            }
            else if (!String.IsNullOrEmpty(myCommand))
            {
                // Whatever Ae2jbxY returns becomes the step's result, and the current table is not
                // touched.
                err = await Ae2jbxY(myCommand);
            }
            else if (!String.IsNullOrEmpty(myExe))
            {
                try
                {
                    await Task.Delay(50);
                    // RedirectStandardOutput needs UseShellExecute set to false. ReadToEnd then
                    // waits until the program closes its output, and aeCore.AejYGK turns the whole
                    // text into the current table.
                    ProcessStartInfo psi = new ProcessStartInfo(myExe, myArgs);
                    psi.RedirectStandardOutput = true;
                    psi.UseShellExecute = false;
                    Process process = new Process { StartInfo = psi };
                    process.Start();
                    aeTable aeT = aeCore.AejYGK(process.StandardOutput.ReadToEnd());
                    Aek3x1gV["ᴁ Current Table"] = aeT;
                    await Task.Delay(50);
                }
                catch (Exception ex)
                {
                    // Failures such as a program that cannot be found are logged and returned as
                    // an "!Exception" message built from aeCore.g[823].
                    aeCore.AeQb0kK(aeCore.g[823], ex);
                    err = $"!Exception {aeCore.g[823]}{aeCore.Aekbg1g}{ex?.Message}";
                }

            }
            return err;
        }

    }
}
