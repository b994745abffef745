/*
 * Collapses a block of rows or numeric columns of the table stored under "ᴁ Current Table" in
 * Ae9k1x9g8b into one summary value per column or per row. The value can be the first or last
 * nonzero value, the value at the block's first or last row or column, a sum, mean, median,
 * quartile, minimum, maximum, count or distinct count. Settings are read first through AeX9wYZ,
 * AeXzQ4q, Ae0jqY8v and Ae7qqVY. The type codes in Ae7xk5qK then decide which keys are numeric,
 * and the tool prefix and n set the block bounds. The answers fill ans, and a new aeTable is
 * assembled column by column (or, in transposed column mode, the existing table gets one more
 * column) before the entry is overwritten. cts is polled after most columns or rows, and any
 * cancellation seen returns raldaDex.g[48] before the entry is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace PririTia
{

    public partial class AeK2wzv : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Collapses a block of rows or numeric columns of the "ᴁ Current Table" entry into one
        /// summary row or column, then stores the reshaped table under the same key. It returns
        /// null when done and raldaDex.g[48] whenever cancellation is seen, and every cancellation
        /// exit happens before the entry is replaced by a new table.
        /// </summary>
        private async Task<String> Ae7xv4z1v(String p, CancellationTokenSource cts)
        {

            // Guarantees the key exists before the settings are read, so the lookup further down
            // always finds a table; a freshly added one is built with this instance as its
            // argument.
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            // selectionType picks row mode when it equals raldaDex.g[923]; any other value, null
            // included, falls through to column mode.
            string selectionType = this.AeX9wYZ(raldaDex.g[919]);
            // tool is coalesced to an empty string so the StartsWith tests below never meet null;
            // an empty or unmatched tool leaves the default bounds, which aggregate everything and
            // keep nothing.
            string tool = this.AeX9wYZ(raldaDex.g[920]) ?? string.Empty;
            // n is the block size the tool works with; it is capped later at the row count or the
            // numeric-column count, from above only.
            int n = this.AeXzQ4q(raldaDex.g[918]);
            // coreType selects the aggregation branch; if it matches none of them, ans keeps all
            // nulls and the summary row or column is written empty.
            AeK2wzv.Ae8j9yzy coreType = this.Ae0jqY8v(this.AeX9wYZ(raldaDex.g[700]));
            // name decides placement: equal to raldaDex.g[926] puts the summary first (or just
            // before the first numeric column), and anything else puts it last.
            string name = this.AeX9wYZ(raldaDex.g[921]);
            // appName is both the label written into the summary row's first string cell and the
            // column name given to a summary column.
            string appName = this.AeX9wYZ(raldaDex.g[698]);
            // transpose true keeps every original row (row mode) or column (column mode) and only
            // adds the summary; false keeps just the rows or numeric columns outside the
            // aggregated block.
            bool transpose = this.Ae7qqVY(raldaDex.g[922]);

            if (Ae9k1x9g8b != null && Ae9k1x9g8b.TryGetValue("ᴁ Current Table", out aeTable Table))
            {
                // rcnt is used as the row count: every column array is read at indexes 0 to rcnt -
                // 1.
                int rcnt = Table.Ae4kk8zX;
                // dind and daind record the first key with type code 0 and the first with code 1,
                // which the later branches treat as the string code, in the dictionary's
                // enumeration order.
                int dind = -1;
                int daind = -1;
                foreach (int u in Table.Ae7xk5qK.Keys)
                {
                    if (Table.Ae7xk5qK[u] == 0 && dind < 0)
                    {
                        dind = u;
                    }
                    else if (Table.Ae7xk5qK[u] == 1 && daind < 0)
                    {
                        daind = u;
                    }
                }

                // Only when the table has a code-0 column but no code-1 column does AeX0kb0j
                // receive that code-0 key with an array of rcnt nulls. The later passes write the
                // appName label only into a code-1 column. This call comes before any cancellation
                // check, so it can alter the stored table even when the run is cancelled
                // afterwards.
                if (daind == -1 && dind > -1)
                {
                    Table.AeX0kb0j(dind, new string[Table.Ae4kk8zX]);
                }

                // ind lists the numeric (code 2) column keys in enumeration order; column mode's
                // bounds count positions in this list, not key values.
                List<int> ind = new List<int>();
                foreach (int u in Table.Ae7xk5qK.Keys)
                {
                    if (Table.Ae7xk5qK[u] == 2)
                    {
                        ind.Add(u);
                    }
                }

                // ccnt is the number of numeric columns, the loop bound in row mode and the range
                // the tool works on in column mode.
                int ccnt = ind.Count();

                // Every cancellation exit returns raldaDex.g[48]; a finished run returns null.
                if (cts.IsCancellationRequested)
                {
                    // This is the method's only await; on every other path the method runs to
                    // completion synchronously on the calling thread, and only this early exit
                    // yields first.
                    await Task.Yield();
                    return raldaDex.g[48];
                }

                //Selection Type Check
                if (selectionType == raldaDex.g[923])
                {
                    // In row mode n is capped at the row count so the bounds derived from it stay
                    // within the column arrays.
                    if (n > rcnt)
                    {
                        n = rcnt;
                    }

                    //Row Bounds
                    int Rfrom = 0;
                    // Rfrom to Rto (end exclusive) is the block that is aggregated, and Sto to
                    // Sfrom (end exclusive) is the block kept in the non-transposed output; by
                    // default all rows are aggregated and none kept.
                    int Rto = rcnt;
                    int Sfrom = rcnt;
                    int Sto = rcnt;

                    // The prefixes are tested in this order and the first match wins. Example with
                    // rcnt 10 and n 3: rows 0-2 are aggregated and rows 3-9 kept.
                    if (tool.StartsWith(raldaDex.g[435]))
                    {//Top
                        Rto = n;
                        Sto = n;
                    }
                    else if (tool.StartsWith(raldaDex.g[438]))
                    {//Bot
                        // The bottom block: with rcnt 10 and n 3, rows 7-9 are aggregated and rows
                        // 0-6 kept.
                        Rfrom = rcnt - n;
                        Sto = 0;
                        Sfrom = rcnt - n;
                    }
                    else if (tool.StartsWith(raldaDex.g[924]))
                    {//Differ
                        // Rows from n to the end are aggregated and the first n kept: rcnt 10 and
                        // n 3 aggregate rows 3-9 and keep rows 0-2.
                        Rfrom = n;
                        Sto = 0;
                        Sfrom = n;
                    }
                    else if (tool.StartsWith(raldaDex.g[925]))
                    {//Diff
                        // The first rcnt - n rows are aggregated and the last n kept: rcnt 10 and
                        // n 3 aggregate rows 0-6 and keep rows 7-9.
                        Rto = rcnt - n;
                        Sto = Rto;
                    }

                    // ans is indexed by column key, not by position in ind, so every numeric key
                    // must be below AeJ1bY3z.Count; slots of non-numeric keys stay null.
                    Double?[] ans = new Double?[Table.AeJ1bY3z.Count];

                    //First Obs
                    if (coreType == AeK2wzv.Ae8j9yzy.Ae5xjjZ)
                    {
                        // Takes, for each numeric column, the first value in the block that is
                        // both present and nonzero, treating zeros like nulls: 0, 0, 5 gives 5,
                        // and an all-zero block gives null.
                        for (int j = 0; j < ccnt; j++)
                        {
                            int i = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[i];
                            Double? val = null;

                            for (int k = Rfrom; k < Rto; k++)
                            {
                                if (arr[k].HasValue && arr[k] != 0)
                                {
                                    val = arr[k];
                                    break;
                                }
                            }

                            ans[i] = val;
                            // Cancellation is checked once per column, after that column's answer
                            // is stored, and returns before any new table is built.
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Last Obs
                    else if (coreType == AeK2wzv.Ae8j9yzy.Aex3vQQ)
                    {
                        // Same scan as the first-observation branch but without the break, so the
                        // last present nonzero value wins: 4, 0, null gives 4.
                        for (int j = 0; j < ccnt; j++)
                        {
                            int i = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[i];
                            Double? val = null;

                            for (int k = Rfrom; k < Rto; k++)
                            {
                                if (arr[k].HasValue && arr[k] != 0)
                                {
                                    val = arr[k];
                                }
                            }

                            ans[i] = val;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Keep
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeVbq2k)
                    {
                        for (int j = 0; j < ccnt; j++)
                        {
                            int i = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[i];
                            // Takes the value at the block's first row as it is, null or zero
                            // included; Rfrom must be below the column length, so the block must
                            // hold at least one row.
                            ans[i] = arr[Rfrom];
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Remove
                    else if (coreType == AeK2wzv.Ae8j9yzy.Ae5vgzX)
                    {
                        for (int j = 0; j < ccnt; j++)
                        {
                            int i = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[i];
                            // Takes the value at the block's last row, Rto - 1, as it is; the
                            // block must hold at least one row.
                            ans[i] = arr[Rto - 1];
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Sum
                    else if (coreType == AeK2wzv.Ae8j9yzy.Ae5bQbZ)
                    {
                        for (int j = 0; j < ccnt; j++)
                        {
                            int i = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[i];
                            // Nulls are skipped and the sum starts from the first present value,
                            // so a block with no values yields null rather than 0, while zeros do
                            // count.
                            Double? sum = null;

                            for (int k = Rfrom; k < Rto; k++)
                            {
                                if (arr[k].HasValue)
                                {
                                    if (!sum.HasValue)
                                    {
                                        sum = arr[k];
                                    }
                                    else
                                    {
                                        sum = sum + arr[k];
                                    }
                                }
                            }

                            ans[i] = sum;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Average
                    else if (coreType == AeK2wzv.Ae8j9yzy.Ae3kGz1j)
                    {
                        for (int j = 0; j < ccnt; j++)
                        {
                            int i = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[i];
                            Double? sum = null;
                            // cnt counts only present values. Example: 2, null, 4 give sum 6 over
                            // cnt 2, so 3. A block with no present value leaves ans null, so no
                            // division by zero can happen.
                            int cnt = 0;

                            for (int k = Rfrom; k < Rto; k++)
                            {
                                if (arr[k].HasValue)
                                {
                                    if (!sum.HasValue)
                                    {
                                        sum = arr[k];
                                    }
                                    else
                                    {
                                        sum = sum + arr[k];
                                    }
                                    cnt += 1;
                                }
                            }

                            if (sum.HasValue)
                            {
                                if (cnt > 0)
                                {
                                    ans[i] = sum / cnt;
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Median
                    else if (coreType == AeK2wzv.Ae8j9yzy.Aevj7wK)
                    {
                        for (int j = 0; j < ccnt; j++)
                        {
                            // Present values are gathered and sorted. With more than two values an
                            // even count averages the two middle values and an odd count takes the
                            // middle one. With one or two values the smallest is returned, so 3
                            // and 7 give 3 here, whereas column mode averages two values.
                            List<Double?> vec = new List<Double?>();
                            int i = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[i];
                            for (int k = Rfrom; k < Rto; k++)
                            {
                                Double? val = arr[k];
                                if (val.HasValue)
                                {
                                    vec.Add(val);
                                }
                            }

                            vec.Sort();
                            if (vec.Count > 2)
                            {
                                if (vec.Count % 2 == 0)
                                {
                                    // Example with four sorted values v0 to v3: mid is 1, so the
                                    // result is (v1 + v2) / 2.
                                    int mid = vec.Count / 2 - 1;
                                    ans[i] = (vec[mid] + vec[mid + 1]) / 2;//interpolation
                                }
                                else
                                {
                                    int mid = vec.Count / 2;
                                    ans[i] = vec[mid];
                                }
                            }
                            else if (vec.Count > 0)
                            {
                                ans[i] = vec[0];//no interpolation
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //First Quantile
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeBQv0v)
                    {
                        // First quartile by interpolation on the sorted present values: base index
                        // (count + 2) / 4 - 1 in integer division, fraction ((count + 2) % 4) / 4.
                        // With 5 values the index is 0 and the fraction 0.75, giving v0 + 0.75 *
                        // (v1 - v0); with 6 values the index is 1 and the fraction 0, giving v1.
                        for (int j = 0; j < ccnt; j++)
                        {
                            List<double> vec = new List<double>();
                            int I = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[I];
                            for (int k = Rfrom; k < Rto; k++)
                            {
                                Double? val = arr[k];
                                if (val.HasValue)
                                {
                                    vec.Add(val.Value);
                                }
                            }

                            vec.Sort();
                            if (vec.Count > 2)
                            //if found
                            {
                                int crsp = (vec.Count + 2) / 4 - 1;
                                double spc = vec[crsp + 1] - vec[crsp];
                                double str = Convert.ToDouble((vec.Count + 2) % 4) / 4;
                                ans[I] = vec[crsp] + str * spc;
                            }
                            else if (vec.Count > 0)
                            {
                                // With one or two values the smallest is returned.
                                ans[I] = vec[0];
                            }

                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Third Quantile
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeBqV2b)
                    {
                        for (int j = 0; j < ccnt; j++)
                        {
                            List<double> vec = new List<double>();
                            Double? val;
                            int crsp;
                            int I = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[I];
                            for (int k = Rfrom; k < Rto; k++)
                            {
                                val = arr[k];
                                if (val.HasValue)
                                {
                                    vec.Add(val.Value);
                                }
                            }

                            vec.Sort();

                            // With three or more values the base index is (3 * count + 2) / 4 - 1,
                            // and the fraction is ((3 * count + 2) % 4) / 4. Example with 5 values:
                            // index 3 and fraction 0.25, so v3 + 0.25 * (v4 - v3). With two values
                            // the larger is returned; with one, that value.
                            if (vec.Count > 2)
                            //if found
                            {
                                // For every count above two the base index is at most count - 2,
                                // so crsp + 1 stays within the list; with 3 values it is 1 and the
                                // fraction 0.75.
                                crsp = (3 * vec.Count + 2) / 4 - 1;
                                double spc = vec[crsp + 1] - vec[crsp];
                                double str = Convert.ToDouble((3 * vec.Count + 2) % 4) / 4;
                                ans[I] = vec[crsp] + str * spc;
                            }
                            else if (vec.Count > 1)
                            {
                                ans[I] = vec[1];
                            }
                            else if (vec.Count > 0)
                            {
                                ans[I] = vec[0];
                            }

                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Min
                    else if (coreType == AeK2wzv.Ae8j9yzy.Aekg7qz)
                    {
                        // Minimum of the present values in the block, nulls ignored; an all-null
                        // block gives null.
                        for (int j = 0; j < ccnt; j++)
                        {
                            int I = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[I];
                            Double? val = null;
                            for (int k = Rfrom; k < Rto; k++)
                            {
                                if (arr[k].HasValue)
                                {
                                    if (!val.HasValue)
                                    {
                                        val = arr[k];
                                    }
                                    else if (val.Value > arr[k].Value) //compare
                                    {
                                        val = arr[k];
                                    }
                                }
                            }

                            ans[I] = val;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Max
                    else if (coreType == AeK2wzv.Ae8j9yzy.Ae5kg1zg)
                    {
                        // Maximum of the present values in the block, nulls ignored; an all-null
                        // block gives null.
                        for (int j = 0; j < ccnt; j++)
                        {
                            int I = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[I];
                            Double? val = null;
                            for (int k = Rfrom; k < Rto; k++)
                            {
                                if (arr[k].HasValue)
                                {
                                    if (!val.HasValue)
                                    {
                                        val = arr[k];
                                    }
                                    else if (val.Value < arr[k].Value) //compare
                                    {
                                        val = arr[k];
                                    }
                                }
                            }

                            ans[I] = val;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Count
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeVBqJ)
                    {
                        // Counts present values in the block, zeros included; unlike the value
                        // branches the result is never null, so an empty or all-null block gives
                        // 0.
                        for (int j = 0; j < ccnt; j++)
                        {
                            int I = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[I];
                            int cnt = 0;

                            for (int i = Rfrom; i < Rto; i++)
                            {
                                if (arr[i].HasValue)
                                {
                                    cnt += 1;
                                }
                            }

                            ans[I] = cnt;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }

                        }
                    }
                    //NumNonMissing
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeJg4w1b)
                    {
                        // Same count as the previous branch: the number of present values in the
                        // block.
                        for (int j = 0; j < ccnt; j++)
                        {
                            int I = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[I];
                            int cnt = 0;

                            for (int i = Rfrom; i < Rto; i++)
                            {
                                if (arr[i].HasValue)
                                {
                                    cnt += 1;
                                }
                            }

                            ans[I] = cnt;
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }

                        }
                    }
                    //Distinct count
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeXVZ7y)
                    {

                        // Counts distinct present values, compared with Double? equality through
                        // List.Contains, which scans the list on each test; 1, 1, 2, null gives 2.
                        for (int j = 0; j < ccnt; j++)
                        {
                            int I = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[I];

                            List<Double?> vals = new List<Double?>();

                            for (int k = Rfrom; k < Rto; k++)
                            {
                                if (arr[k].HasValue)
                                {
                                    if (!vals.Contains(arr[k]))
                                    {
                                        vals.Add(arr[k]);
                                    }
                                }
                            }

                            ans[I] = vals.Count();

                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }

                    // Row-mode transpose keeps all rcnt rows and adds the summary row, so the tool
                    // only chooses which rows feed the summary, not which rows are kept.
                    if (transpose)
                    {
                        aeTable newT = new aeTable(this);

                        // rn is rcnt + 1: one slot per original row plus the summary slot.
                        int rn = rcnt + 1;

                        int ifr = 0;
                        int ito = rn - 1;

                        // When name equals raldaDex.g[926], the summary row goes first (index 0)
                        // and the original rows shift down by one. Otherwise it is appended at
                        // index rcnt.
                        if (name == raldaDex.g[926])
                        {
                            ifr = 1;
                            ito = 0;
                        }


                        // nfound lets only the first string column in key order receive appName at
                        // the summary slot; later string columns and all date columns leave that
                        // slot null.
                        Boolean nfound = true;

                        // Columns are rebuilt in the enumeration order of Ae7xk5qK, each added to
                        // newT under the value Ae8kjJ5z returns for its key.
                        foreach (int j in Table.Ae7xk5qK.Keys)
                        {
                            if (Table.Ae7xk5qK[j] == 1)
                            {//if string column
                                var sdx = Table.Ae7xy9vZ[j];//get column
                                var sln = new String[rn];

                                for (int i = 0; i < rcnt; i++)
                                {
                                    // Original rows shift by ifr: with the summary first, row 0
                                    // moves to slot 1.
                                    sln[i + ifr] = sdx[i];
                                }

                                if (nfound)
                                {
                                    sln[ito] = appName;
                                    nfound = false;
                                }

                                newT.addColumn(sln, Table.Ae8kjJ5z(j));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (Table.Ae7xk5qK[j] == 2)
                            {//if double column
                                var dox = Table.Ae4j2wGX[j];//get column
                                var doy = new Double?[rn];


                                for (int i = 0; i < rcnt; i++)
                                {
                                    doy[i + ifr] = dox[i];
                                }

                                // The summary slot of each numeric column takes that column's ans
                                // entry, looked up by key.
                                doy[ito] = ans[j];

                                newT.addColumn(doy, Table.Ae8kjJ5z(j));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (Table.Ae7xk5qK[j] == 3)
                            {//if date column
                                var dox = Table.Ae6xY2x8q[j];//get column
                                var doy = new DateTime?[rn];

                                for (int i = 0; i < rcnt; i++)
                                {
                                    doy[i + ifr] = dox[i];
                                }

                                // Date columns get no summary value; their summary slot stays
                                // null.
                                newT.addColumn(doy, Table.Ae8kjJ5z(j));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else
                            {//to trim columns
                                // Columns with any other type code, 0 included, are not copied;
                                // only the value Ae8kjJ5z returns for the key is passed to
                                // Aex6qVx.
                                newT.Aex6qVx(Table.Ae8kjJ5z(j));
                            }
                        }

                        // The new table replaces the entry only after every column is built, so a
                        // cancellation above leaves the stored entry in place.
                        this.Ae9k1x9g8b["ᴁ Current Table"] = newT;

                    }
                    else
                    {
                        aeTable newT = new aeTable(this);

                        // rn holds the kept rows Sto to Sfrom - 1 plus the summary slot. Example
                        // with Top, rcnt 10 and n 3: Sto 3, Sfrom 10, rn 8; rows 3-9 land in slots
                        // 0-6 with the summary in slot 7, or in slots 1-7 with the summary in slot
                        // 0 when name equals raldaDex.g[926]. Default bounds give rn 1, leaving
                        // only the summary row.
                        int rn = Sfrom - Sto + 1;

                        int ifr = 0;
                        int ito = rn - 1;


                        if (name == raldaDex.g[926])
                        {
                            ifr = 1;
                            ito = 0;
                        }

                        Boolean nfound = true;

                        foreach (int j in Table.Ae7xk5qK.Keys)
                        {
                            if (Table.Ae7xk5qK[j] == 1)
                            {//if string column
                                String[] sdx = Table.Ae7xy9vZ[j];//get column
                                String[] sln = new String[rn];
                                // l walks the output slots from ifr, so kept rows keep their
                                // original order.
                                int l = ifr;

                                for (int i = Sto; i < Sfrom; i++)
                                {
                                    sln[l] = sdx[i];
                                    l += 1;
                                }


                                if (nfound)
                                {
                                    // The first string column labels the summary row with appName
                                    // at ito.
                                    sln[ito] = appName;
                                    nfound = false;
                                }

                                newT.addColumn(sln, Table.Ae8kjJ5z(j));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (Table.Ae7xk5qK[j] == 2)
                            {//if double column
                                var dox = Table.Ae4j2wGX[j];//get column
                                var doy = new Double?[rn];
                                int l = ifr;

                                for (int i = Sto; i < Sfrom; i++)
                                {
                                    doy[l] = dox[i];
                                    l += 1;
                                }

                                // Each numeric column's summary slot gets its ans entry by key;
                                // the kept rows keep their original values.
                                doy[ito] = ans[j];

                                newT.addColumn(doy, Table.Ae8kjJ5z(j));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else if (Table.Ae7xk5qK[j] == 3)
                            {//if date column
                                var dox = Table.Ae6xY2x8q[j];//get column
                                var doy = new DateTime?[rn];
                                int l = ifr;

                                for (int i = Sto; i < Sfrom; i++)
                                {
                                    doy[l] = dox[i];
                                    l += 1;
                                }

                                // Kept date rows are copied, and the date summary slot stays null.
                                newT.addColumn(doy, Table.Ae8kjJ5z(j));
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            else
                            {//to trim columns
                                // As in the transposed branch, other type codes are only handed by
                                // name to Aex6qVx.
                                newT.Aex6qVx(Table.Ae8kjJ5z(j));
                            }
                        }
                        // Stored only after every column is built, so a cancellation earlier
                        // leaves the old table in place.
                        this.Ae9k1x9g8b["ᴁ Current Table"] = newT;
                    }
                }
                else
                {
                    //Column Func for Aggregate

                    if (n > ccnt)
                    {
                        // n is capped at the number of numeric columns, because here the tool
                        // selects positions in ind.
                        n = ccnt;
                    }

                    //Column Bounds
                    int Cfrom = 0;
                    // Bounds are positions in ind: Cfrom to Cto (end exclusive) are aggregated,
                    // and Sto to Sfrom (end exclusive) are kept when not transposed. Example with
                    // ccnt 5 and n 2: Top aggregates positions 0-1 and keeps 2-4.
                    int Cto = ccnt;
                    int Sfrom = ccnt;
                    int Sto = ccnt;

                    if (tool.StartsWith(raldaDex.g[435]))
                    {//Top
                        Cto = n;
                        Sto = n;
                    }
                    else if (tool.StartsWith(raldaDex.g[438]))
                    {//Bot
                        // Bottom block: with ccnt 5 and n 2, positions 3-4 are aggregated and 0-2
                        // kept.
                        Cfrom = ccnt - n;
                        Sto = 0;
                        Sfrom = ccnt - n;
                    }
                    else if (tool.StartsWith(raldaDex.g[924]))
                    {//Differ
                        // Positions from n onward are aggregated and the first n kept: ccnt 5 and
                        // n 2 aggregate positions 2-4 and keep 0-1.
                        Cfrom = n;
                        Sto = 0;
                        Sfrom = n;
                    }
                    else if (tool.StartsWith(raldaDex.g[925]))
                    {//Diff
                        // The first ccnt - n positions are aggregated and the last n kept: ccnt 5
                        // and n 2 aggregate positions 0-2 and keep 3-4.
                        Cto = ccnt - n;
                        Sto = ccnt - n;
                    }



                    // One answer per row: ans[i] summarises row i across the aggregated numeric
                    // columns.
                    Double?[] ans = new Double?[rcnt];
                    //First Obs
                    if (coreType == AeK2wzv.Ae8j9yzy.Ae5xjjZ)
                    {
                        // For each row, the aggregated columns are scanned in ind order and the
                        // first present nonzero value is taken; a row with none stays null.
                        for (int i = 0; i < rcnt; i++)
                        {
                            for (int j = Cfrom; j < Cto; j++)
                            {
                                int J = ind[j];
                                Double?[] arr = Table.Ae4j2wGX[J];
                                if (arr[i].HasValue)
                                {
                                    if (arr[i] != 0)
                                    {
                                        ans[i] = arr[i];
                                        break;
                                    }
                                }
                            }
                            // Here cancellation is checked once per row rather than once per
                            // column.
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }

                    }
                    //Last Obs
                    else if (coreType == AeK2wzv.Ae8j9yzy.Aex3vQQ)
                    {
                        // Same scan without a break, so the last present nonzero value in the row
                        // wins.
                        for (int i = 0; i < rcnt; i++)
                        {
                            for (int j = Cfrom; j < Cto; j++)
                            {
                                int J = ind[j];
                                Double?[] arr = Table.Ae4j2wGX[J];
                                if (arr[i].HasValue)
                                {
                                    if (arr[i] != 0)
                                    {
                                        ans[i] = arr[i];
                                    }
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Keep
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeVbq2k)
                    {
                        // Copies each row's value from the column at position Cfrom, nulls
                        // included; the block must hold at least one column so that Cfrom is below
                        // ccnt.
                        for (int i = 0; i < rcnt; i++)
                        {
                            int j = Cfrom;
                            int J = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[J];

                            ans[i] = arr[i];
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Remove
                    else if (coreType == AeK2wzv.Ae8j9yzy.Ae5vgzX)
                    {
                        // Copies each row's value from the column at position Cto - 1, the last
                        // column of the block.
                        for (int i = 0; i < rcnt; i++)
                        {
                            int j = Cto - 1;
                            int J = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[J];

                            ans[i] = arr[i];
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Sum
                    else if (coreType == AeK2wzv.Ae8j9yzy.Ae5bQbZ)
                    {
                        // Columns run in the outer loop and rows in the inner one, so each row
                        // accumulates across columns; a row stays null until its first present
                        // value arrives.
                        for (int j = Cfrom; j < Cto; j++)
                        {
                            int J = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[J];
                            for (int i = 0; i < rcnt; i++)
                            {
                                if (arr[i].HasValue)
                                {
                                    if (!ans[i].HasValue)
                                    {
                                        ans[i] = arr[i];
                                    }
                                    else
                                    {
                                        ans[i] += arr[i];
                                    }
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Average
                    else if (coreType == AeK2wzv.Ae8j9yzy.Ae3kGz1j)
                    {
                        // cnt[i] counts present values per row for the division pass. Example: a
                        // row holding 2, null and 6 across three columns gives 8 / 2 = 4.
                        int[] cnt = new int[rcnt];
                        for (int j = Cfrom; j < Cto; j++)
                        {
                            int J = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[J];
                            for (int i = 0; i < rcnt; i++)
                            {
                                if (arr[i].HasValue)
                                {
                                    if (!ans[i].HasValue)
                                    {
                                        ans[i] = arr[i];
                                    }
                                    else
                                    {
                                        ans[i] += arr[i];
                                    }
                                    cnt[i]++;
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }

                        // Division runs only after every column is summed, and rows with no
                        // present value stay null.
                        for (int i = 0; i < rcnt; i++)
                        {
                            if (ans[i].HasValue)
                            {
                                if (cnt[i] > 0)
                                {
                                    ans[i] = ans[i] / cnt[i];
                                }
                            }
                        }
                    }
                    //Median
                    else if (coreType == AeK2wzv.Ae8j9yzy.Aevj7wK)
                    {
                        // Unlike row mode, two values are averaged here: 3 and 7 give (3 + 7) / 2
                        // = 5; a single value is returned as it is, and none leaves null.
                        for (int i = 0; i < rcnt; i++)
                        {
                            List<Double?> vec = new List<Double?>();
                            Double? val;
                            int mid;
                            for (int j = Cfrom; j < Cto; j++)
                            {
                                int J = ind[j];
                                val = Table.Ae4j2wGX[J][i];
                                if (val.HasValue)
                                {
                                    vec.Add(val);
                                }
                            }

                            vec.Sort();

                            if (vec.Count > 1)
                            {
                                if (vec.Count % 2 == 0)
                                {
                                    mid = vec.Count / 2 - 1;
                                    ans[i] = (vec[mid] + vec[mid + 1]) / 2;
                                }
                                else
                                {
                                    mid = vec.Count / 2;
                                    ans[i] = vec[mid];
                                }
                            }
                            else if (vec.Count == 1)
                            {
                                ans[i] = vec[0];
                            }

                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //First Quantile
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeBQv0v)
                    {
                        // Same interpolation as the row-mode first quartile, applied to each row's
                        // present values across the aggregated columns.
                        for (int i = 0; i < rcnt; i++)
                        {
                            List<double> vec = new List<double>();
                            Double? val;
                            int fqtindx;
                            for (int j = Cfrom; j < Cto; j++)
                            {
                                int J = ind[j];
                                val = Table.Ae4j2wGX[J][i];
                                if (val.HasValue)
                                {
                                    vec.Add(val.Value);
                                }
                            }

                            vec.Sort();
                            if (vec.Count > 2)
                            //if found
                            {
                                fqtindx = (vec.Count + 2) / 4 - 1;
                                double spc = vec[fqtindx + 1] - vec[fqtindx];
                                double str = Convert.ToDouble((vec.Count + 2) % 4) / 4;
                                ans[i] = vec[fqtindx] + str * spc;
                            }
                            else if (vec.Count > 0)
                            {
                                ans[i] = vec[0];
                            }

                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Third Quantile
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeBqV2b)
                    {
                        // Same interpolation as the row-mode third quartile; with exactly two
                        // values the larger, vec[1], is taken.
                        for (int i = 0; i < rcnt; i++)
                        {
                            List<double> vec = new List<double>();
                            Double? val;
                            int rtq1ndx;
                            for (int j = Cfrom; j < Cto; j++)
                            {
                                int J = ind[j];
                                val = Table.Ae4j2wGX[J][i];
                                if (val.HasValue)
                                {
                                    vec.Add(val.Value);
                                }
                            }

                            vec.Sort();

                            if (vec.Count > 2)
                            //if found
                            {
                                rtq1ndx = (3 * vec.Count + 2) / 4 - 1;
                                double spc = vec[rtq1ndx + 1] - vec[rtq1ndx];
                                double str = Convert.ToDouble((3 * vec.Count + 2) % 4) / 4;
                                ans[i] = vec[rtq1ndx] + str * spc;
                            }
                            else if (vec.Count > 1)
                            {
                                ans[i] = vec[1];
                            }
                            else if (vec.Count > 0)
                            {
                                ans[i] = vec[0];
                            }

                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Min
                    else if (coreType == AeK2wzv.Ae8j9yzy.Aekg7qz)
                    {
                        // Running minimum across the aggregated columns for each row; rows with no
                        // present value stay null.
                        for (int j = Cfrom; j < Cto; j++)
                        {
                            int J = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[J];
                            for (int i = 0; i < rcnt; i++)
                            {
                                if (arr[i].HasValue)
                                {
                                    if (!ans[i].HasValue)
                                    {
                                        ans[i] = arr[i];
                                    }
                                    else if (ans[i].Value > arr[i].Value)
                                    {
                                        ans[i] = arr[i];
                                    }
                                }

                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Max
                    else if (coreType == AeK2wzv.Ae8j9yzy.Ae5kg1zg)
                    {
                        // Running maximum across the aggregated columns for each row; rows with no
                        // present value stay null.
                        for (int j = Cfrom; j < Cto; j++)
                        {
                            int J = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[J];
                            for (int i = 0; i < rcnt; i++)
                            {
                                if (arr[i].HasValue)
                                {
                                    if (!ans[i].HasValue)
                                    {
                                        ans[i] = arr[i];
                                    }
                                    else if (ans[i].Value < arr[i].Value)
                                    {
                                        ans[i] = arr[i];
                                    }
                                }

                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Count
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeVBqJ)
                    {
                        // Each row's counter is set to 0 while the first aggregated column is
                        // processed, so counted rows end at 0 or more instead of null; if the
                        // block holds no columns the loop never runs and every row stays null.
                        for (int j = Cfrom; j < Cto; j++)
                        {
                            int J = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[J];
                            for (int i = 0; i < rcnt; i++)
                            {
                                if (j == Cfrom)
                                {
                                    ans[i] = 0;
                                }
                                if (arr[i].HasValue)
                                {
                                    ans[i] += 1;
                                }
                            }
                        }
                    }
                    //NumNonMissing
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeJg4w1b)
                    {
                        // Same count as the previous branch, with a cancellation check after each
                        // column.
                        for (int j = Cfrom; j < Cto; j++)
                        {
                            int J = ind[j];
                            Double?[] arr = Table.Ae4j2wGX[J];
                            for (int i = 0; i < rcnt; i++)
                            {
                                if (j == Cfrom)
                                {
                                    ans[i] = 0;
                                }
                                if (arr[i].HasValue)
                                {
                                    ans[i] += 1;
                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }
                    }
                    //Distinct count
                    else if (coreType == AeK2wzv.Ae8j9yzy.AeXVZ7y)
                    {
                        // Distinct present values per row across the aggregated columns, compared
                        // with Double? equality.
                        for (int i = 0; i < rcnt; i++)
                        {
                            List<Double?> vals = new List<Double?>();
                            for (int j = Cfrom; j < Cto; j++)
                            {
                                int J = ind[j];
                                Double?[] arr = Table.Ae4j2wGX[J];

                                if (arr[i].HasValue && !vals.Contains(arr[i]))
                                {
                                    vals.Add(arr[i]);
                                }
                            }

                            ans[i] = vals.Count();

                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }



                    }



                    // Transposed column mode changes the existing table object and stores it back
                    // under the same key, keeping every original column.
                    if (transpose)
                    {
                        // When name equals raldaDex.g[926], the column goes to AexvY3q together
                        // with the key of the first numeric column; otherwise it is appended.
                        if (name == raldaDex.g[926] && ccnt > 0)
                        {
                            // ind[0] is the key of the first numeric column in enumeration order,
                            // which is handed to AexvY3q together with the answers and appName.
                            var boxNum = ind[0];
                            Table.AexvY3q(boxNum, ans, appName);
                        }
                        else
                        {
                            // Otherwise the summary column is added to the existing table under
                            // appName.
                            Table.addColumn(ans, appName);
                        }

                        this.Ae9k1x9g8b["ᴁ Current Table"] = Table;
                    }
                    else
                    { 
                       //append the numeric answer column at edges // make no difference for Keep Top/Bottom/Remove Top/Bottom

                        aeTable newT = new aeTable(this);

                        // lind and rind bound the numeric keys to keep, taken from positions Sto
                        // and Sfrom - 1 of ind; both start at AeJ1bY3z.Count.
                        int lind = Table.AeJ1bY3z.Count;
                        int rind = Table.AeJ1bY3z.Count;

                        // With Sto equal to ccnt nothing is kept, and lind stays at
                        // AeJ1bY3z.Count, so the range test below fails for every key under that
                        // count.
                        if (Sto < ccnt)
                        {
                            lind = ind[Sto];
                        }
                        // When Sfrom is 0 nothing is kept, so rind falls below every key.
                        if (Sfrom > 0)
                        {
                            rind = ind[Sfrom - 1];
                        }
                        else
                        {
                            rind = -1;
                        }

                        Boolean nfound = true;
                        // String and date columns are always carried over whole; numeric columns
                        // survive only inside the kept block.
                        foreach (int j in Table.Ae7xk5qK.Keys)
                        {
                            if (Table.Ae7xk5qK[j] == 1)
                            {//if string column
                                // The column arrays from Table are passed straight to newT with
                                // their names from Ae8kjJ5z.
                                newT.addColumn(Table.Ae7xy9vZ[j], Table.Ae8kjJ5z(j));
                            }
                            else if(Table.Ae7xk5qK[j] == 2)
                            {//if double column
                                // When name equals raldaDex.g[926], the summary column is placed
                                // just before the first numeric column, whether or not that column
                                // is kept.
                                if (nfound && name == raldaDex.g[926])
                                {
                                    newT.addColumn(ans, appName);
                                    nfound = false;
                                }


                                // Keeps numeric columns whose key lies in lind to rind inclusive.
                                // Keys are compared by value, so this matches positions Sto to
                                // Sfrom - 1 of ind only when the keys in ind ascend. Example with
                                // ccnt 5, n 2 and Top: lind is ind[2] and rind is ind[4].
                                if (j >= lind && j <= rind)
                                {
                                    newT.addColumn(Table.Ae4j2wGX[j], Table.Ae8kjJ5z(j));
                                }
                            }
                            else if (Table.Ae7xk5qK[j] == 3)
                            {//if date column
                                newT.addColumn(Table.Ae6xY2x8q[j], Table.Ae8kjJ5z(j));
                            }
                            else
                            {//to trim columns
                                // Other type codes are only handed by name to Aex6qVx, as in the
                                // row-mode branches.
                                newT.Aex6qVx(Table.Ae8kjJ5z(j));
                            }
                            // Cancellation is checked after every column here, string and date
                            // columns included, and returns before the entry is replaced.
                            if (cts.IsCancellationRequested)
                            {
                                return raldaDex.g[48];
                            }
                        }

                        // When name is not raldaDex.g[926] the summary column goes last. When it
                        // is, the column was placed before the first numeric column, and with no
                        // numeric column it is not added at all.
                        if(name != raldaDex.g[926])
                        {
                            newT.addColumn(ans, appName);
                        }

                        // The rebuilt table replaces the entry only after every column has been
                        // handled.
                        this.Ae9k1x9g8b["ᴁ Current Table"] = newT;
                    }
                }
            }
            // Completion in any mode returns null, the same result as when the entry lookup above
            // finds nothing.
            return null;
        }
        
    }
}
