/*
 * Computes one summary statistic over part of the "ᴁ Current Table" held in AeKXw1b and stores a
 * rebuilt table under that key. Column kinds come from the code that at.AexK6zk gives each key: 1
 * means string columns (at.AeXyKz), 2 means numeric columns (at.Ae6jwW4v) and 3 means date columns
 * (at.Ae6xYjq). In one direction the statistic runs over a range of rows within each code-2
 * column. In the other it runs over a range of code-2 columns within each row. The statistic is
 * picked by an Ae5jbGG value, and the parsed parameters choose the range, the label and where the
 * result row or column goes. Cancellation is checked between columns or rows, and a cancelled call
 * returns aeCore.g[48] instead of null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        /// <summary>
        /// Reads its settings through AeXW2bZ, Ae3x9zZ3x, Ae0jqyQ and AeQq8v2x on aeCore.g entries,
        /// not from p. The result replaces the "ᴁ Current Table" entry. Returns null on success, or
        /// aeCore.g[48] as soon as cts reports cancellation. The only await is the Task.Yield on
        /// the first cancellation check, so otherwise the method runs to the end on the calling
        /// thread.
        /// </summary>
        private async Task<string> AeXK7gV(string p, CancellationTokenSource cts)
        {
            // Make sure the "ᴁ Current Table" is in the inventory
            if (AeKXw1b.ContainsKey("ᴁ Current Table") == false) { AeKXw1b.Add("ᴁ Current Table", new aeTable(this)); }

            // Parse the parameters
            string dim = AeXW2bZ(aeCore.g[912]);
            // A null value becomes empty here so that the StartsWith tests below can be called
            // safely. An empty l matches none of the prefixes and so takes the default full-range
            // case.
            string l = AeXW2bZ(aeCore.g[913]) ?? string.Empty;
            // n is the size of the range. Each branch clamps it to the number of rows or of code-2
            // columns before any index is derived from it.
            int n = Ae3x9zZ3x(aeCore.g[911]);
            Ae5jbGG fn = Ae0jqyQ(AeXW2bZ(aeCore.g[696]));
            string nn = AeXW2bZ(aeCore.g[694]);
            string rn = AeXW2bZ(aeCore.g[914]);
            // rv picks the output layout: true gives the reshaped form with every row or column
            // kept, false gives the subset of what lies outside the statistic's range.
            bool rv = AeQq8v2x(aeCore.g[915]);

            // Get the dataset
            if (AeKXw1b != null && AeKXw1b.TryGetValue("ᴁ Current Table", out aeTable at))
            {
                // rc is the length every column array is assumed to have, and it bounds every row
                // index used below.
                int rc = at.AekXg1x;

                // There must be a either a column variable or a row variable, if not, add a second column
                int rvl = -1, cvl = -1;
                // Records the first key with code 0 and the first key with code 1, in the order
                // the dictionary enumerates its keys. Later keys with the same code are ignored.
                foreach (int key in at.AexK6zk.Keys)
                {
                    if (at.AexK6zk[key] == 0 && rvl < 0) { rvl = key; }
                    else if (at.AexK6zk[key] == 1 && cvl < 0) { cvl = key; }
                }
                if (cvl == -1 && rvl > -1) { // There is a summary variable but there is no summarizing variable
                    // Runs only when a code-0 key exists but no code-1 key was found. It hands
                    // that key and a length-rc array of nulls to Ae2xKvj before the code-2 keys
                    // are gathered, so anything that call changes in AexK6zk is seen by every
                    // later loop.
                    at.Ae2xKvj(rvl, new string[at.AekXg1x]);
                }

                var summaryidxes = new List<int>();
                // summaryidxes keeps the code-2 keys in enumeration order. The down branch treats
                // positions in this list as its column range, so the order matters there.
                foreach(int sk in at.AexK6zk.Keys) { if(at.AexK6zk[sk] == 2) { summaryidxes.Add(sk); } }
                int nc = summaryidxes.Count();

                // The one cancellation check that yields before returning. Every later check
                // returns aeCore.g[48] at once.
                if (cts.IsCancellationRequested) { await Task.Yield(); return aeCore.g[48]; }

                // Across branch: each statistic is taken down the rows fromIndex to toIndex-1 of
                // every code-2 column, giving one value per column.
                if (dim == aeCore.g[916])// Frequency table across
                {
                    // Number of columns to do a frequency table cannot be more than the total number of columns
                    if(n > rc) { n = rc; }

                    // Calculate the from index and to index
                    int fromIndex = 0;
                    // With no matching prefix, the statistic covers every row and kmin equals kmax
                    // equals rc, so no data rows are kept in subset mode.
                    int toIndex = rc;
                    int kmax = rc; int kmin = rc;
                    // The four prefixes split the rows into a statistic range [fromIndex, toIndex)
                    // and a kept range [kmin, kmax) that together cover all rows. Example with
                    // rc=10 and n=3: g[434] takes the statistic over rows 0–2 and keeps rows 3–9,
                    // while g[437] takes it over rows 7–9 and keeps rows 0–6.
                    if (l.StartsWith(aeCore.g[434])) { fromIndex = 0; toIndex = n; kmin = n; }
                    else if (l.StartsWith(aeCore.g[437])) { fromIndex = rc - n; toIndex = rc; kmax = rc - n; kmin = 0; }
                    else if (l.StartsWith(aeCore.g[917])) { fromIndex = n; toIndex = rc; kmax = n; kmin = 0; }
                    else if (l.StartsWith(aeCore.g[918])) { fromIndex = 0; toIndex = rc - n; kmax = rc; kmin = rc - n; }

                    // Calculate the statistic to display
                    Nullable<double>[] results = new Nullable<double>[at.Ae3j9bbx.Count];
                    // results is indexed by column key, not by position in summaryidxes. Slots for
                    // keys that are not code 2 stay null.
                    if (fn == Ae5jbGG.AeXj3qQ)
                    {// FIRST NON-ZERO
                        // For each summary column, finds the first entry in the range that is
                        // present and not zero. The result is null if there is none.
                        for (int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            Nullable<double> min = null;
                            for(int j = fromIndex; j < toIndex; j++)
                            {
                                // Null entries fail HasValue and so are skipped along with zeros.
                                // The break keeps the earliest match.
                                if(column[j].HasValue && column[j] != 0) { min = column[j]; break;}
                            }
                            results[s] = min;
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.AeXv0zq)
                    {// LAST NON-ZERO
                        // Scans the whole range without stopping and overwrites val each time, so
                        // the last present, non-zero entry wins.
                        for(int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i]; // summary column id
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            Nullable<double> val = null;
                            for(int j = fromIndex; j < toIndex; j++)
                            {
                                if(column[j].HasValue && column[j] != 0)
                                {
                                    val = column[j];
                                }
                            }
                            results[s] = val;
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if (fn == Ae5jbGG.Ae9vB5zV)
                    {// FIRST
                        for(int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i]; // summary column id
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            // Takes the entry at fromIndex as it is, even when it is null. Nothing
                            // is skipped, unlike the non-zero variant.
                            results[s] = column[fromIndex];
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.AeV5wGk)
                    {// LAST
                        for (int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i]; // summary column id
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            // The last row in the range is toIndex-1 because toIndex is exclusive.
                            results[s] = column[toIndex-1];
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Aeb6qkg)
                    {// SUM
                        for(int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            Nullable<double> val = null;
                            // val starts as null and becomes the first present entry, so a range
                            // with only nulls sums to null rather than zero.
                            for(int j = fromIndex; j < toIndex; j++)
                            {
                                if(column[j].HasValue)
                                {
                                    if(val.HasValue == false) { val = column[j]; }
                                    else { val += column[j]; }
                                }
                            }
                            results[s] = val;
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Ae3kwgX)
                    {// MEAN
                        for(int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            Nullable<double> val = null;
                            int count = 0;
                            for(int j = fromIndex; j < toIndex; j++)
                            {
                                if(column[j].HasValue)
                                {
                                    if(val.HasValue == false) { val = column[j]; }
                                    else { val += column[j]; }
                                    count++;
                                }
                            }
                            // Divides by the number of present entries only. If there are none,
                            // results[s] keeps its default null.
                            if(val.HasValue && count > 0) { results[s] = val/count; }
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Aev2jY5v)
                    {// MEDIAN
                        for(int i = 0; i < nc; i++)
                        {
                            List<Nullable<double>> nontempcolumn = new List<Nullable<double>>();
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            for (int j = fromIndex; j < toIndex; j++)
                            {
                                Nullable<double> item = column[j];
                                if (item.HasValue) { nontempcolumn.Add(item); }
                            }
                            // Sorting a list of nullable doubles is safe here because only
                            // non-null items were added.
                            nontempcolumn.Sort();
                            if (nontempcolumn.Count > 1)
                            {
                                if (nontempcolumn.Count % 2 == 0)
                                {
                                    // Even count example: [1,2,3,4] gives c=1, so the result is
                                    // (2+3)/2 = 2.5. Odd count: [1,2,3] gives c=1, so the result
                                    // is 2. One value is returned as it is, and none leaves null.
                                    int c = nontempcolumn.Count / 2 - 1; // if the number of items is even, then the median is the average of two of them
                                    results[s] = (nontempcolumn[c] + nontempcolumn[c + 1]) / 2;
                                }
                                else
                                {
                                    int c = nontempcolumn.Count / 2; // if the number of items is odd, then the median is in the middle of the set
                                    results[s] = nontempcolumn[c];
                                }
                            }
                            else if (nontempcolumn.Count > 0) { results[s] = nontempcolumn[0]; }

                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if (fn == Ae5jbGG.Ae4b3qk0k)
                    {// QRT1
                        for (int i = 0; i < nc; i++)
                        {
                            var nontempcolumn = new List<double>();
                            int s = summaryidxes[i];
                            var column = at.Ae6jwW4v[s];
                            for (int j = fromIndex; j < toIndex; j++)
                            {
                                double? item = column[j];
                                if (item.HasValue) { nontempcolumn.Add(item.Value); }
                            }
                            nontempcolumn.Sort();
                            if (nontempcolumn.Count > 2)
                            {
                                // Interpolated lower quartile. For 5 sorted values [1,2,3,4,5]:
                                // c=(7/4)-1=0 and perc=(7%4)/4=0.75, so the result is
                                // 1+0.75*(2-1)=1.75. For 3 values, c=0 and perc=0.25.
                                int c = ((nontempcolumn.Count + 2) / 4) - 1;
                                double del = nontempcolumn[c + 1] - nontempcolumn[c];
                                double perc = Convert.ToDouble((nontempcolumn.Count + 2) % 4) / 4;
                                results[s] = nontempcolumn[c] + (perc * del);
                            }
                            else if (nontempcolumn.Count > 0) { results[s] = nontempcolumn[0]; }

                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if (fn == Ae5jbGG.Aeb7qK5v)
                    {// QRT3
                        for (int i = 0; i < nc; i++)
                        {
                            var nontempcolumn = new List<double>();
                            int s = summaryidxes[i];
                            var column = at.Ae6jwW4v[s];
                            for (int j = fromIndex; j < toIndex; j++)
                            {
                                double? item = column[j];
                                if (item.HasValue) { nontempcolumn.Add(item.Value); }
                            }
                            nontempcolumn.Sort();
                            if (nontempcolumn.Count > 2)
                            {
                                // Interpolated upper quartile. For [1,2,3,4,5]: c=(17/4)-1=3 and
                                // perc=(17%4)/4=0.25, so the result is 4+0.25*(5-4)=4.25. For 3
                                // values, c=1 and perc=0.75.
                                int c = ((3*nontempcolumn.Count + 2) / 4) - 1;
                                double del = nontempcolumn[c + 1] - nontempcolumn[c];
                                double perc = Convert.ToDouble((3*nontempcolumn.Count + 2) % 4) / 4;
                                results[s] = nontempcolumn[c] + (perc * del);
                            }
                            else if(nontempcolumn.Count > 1) { results[s] = nontempcolumn[1]; }
                            else if (nontempcolumn.Count > 0) { results[s] = nontempcolumn[0]; }

                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.AekG5zQ)
                    {// SMALLEST
                        for(int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            // Despite its name, currentMax keeps the minimum. It is replaced
                            // whenever it is greater than the entry, and it stays null if every
                            // entry is null.
                            Nullable<double> currentMax = new Nullable<double>();
                            for (int j = fromIndex; j < toIndex; j++)
                            {
                                if (column[j].HasValue)
                                {
                                    if (currentMax.HasValue == false) { currentMax = column[j]; }
                                    else if(currentMax > column[j]) { currentMax = column[j]; }
                                }
                            }
                            results[s] = currentMax;
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Ae3k0gzZ)
                    {// LARGEST
                        for (int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            // Despite its name, currentMin keeps the maximum. It is replaced
                            // whenever it is smaller than the entry.
                            Nullable<double> currentMin = new Nullable<double>();
                            for (int j = fromIndex; j < toIndex; j++)
                            {
                                if (column[j].HasValue)
                                {
                                    if (currentMin.HasValue == false) { currentMin = column[j]; }
                                    else if (currentMin < column[j]) { currentMin = column[j]; }
                                }
                            }
                            results[s] = currentMin;
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Aev1b4zX)
                    {// ALL
                        for (int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            int count = 0;
                            for (int j = fromIndex; j < toIndex; j++)
                            {
                                // Counts the present entries in the range. The result is 0, not
                                // null, for a range of nulls.
                                if (column[j].HasValue) { count++; }
                            }
                            results[s] = count;
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Ae9jG5y6w)
                    {// ANY
                        for (int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            int count = 0;
                            for (int j = fromIndex; j < toIndex; j++)
                            {
                                // Same count of present entries as the ALL branch.
                                if (column[j].HasValue) { count++; }
                            }
                            results[s] = count;
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if (fn == Ae5jbGG.Aex8k7g9y)
                    {// COUNT
                        for (int i = 0; i < nc; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            List<Nullable<double>> currentlist = new List<Nullable<double>>();
                            for (int j = fromIndex; j < toIndex; j++)
                            {
                                if (column[j].HasValue)
                                {
                                    // Counts distinct present values. Contains compares by value
                                    // equality, so 2.0 seen twice counts once, and the list search
                                    // makes this quadratic in the range length.
                                    if (currentlist.Contains(column[j]) == false) { currentlist.Add(column[j]); }
                                }
                            }
                            results[s] = currentlist.Count();
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }

                    // Display the results
                    if(rv)// Make a new reshaped array
                    {
                        // Reshaped output: every original row is kept and one extra row of length
                        // rc+1 holds the statistic. By default it goes at the end, at index rc.
                        aeTable newat = new aeTable(this);
                        int newrc = rc + 1;
                        int grpidx = 0;
                        int statidx = newrc - 1;
                        // When rn equals aeCore.g[919], the statistic row goes first and every
                        // data row moves down by one.
                        if(rn == aeCore.g[919]) { grpidx = 1; statidx = 0; }
                        bool notallocated = true;
                        // Add the existing columns
                        foreach (int key in at.AexK6zk.Keys)
                        {
                            if(at.AexK6zk[key] == 1)
                            {
                                string[] column = at.AeXyKz[key];
                                string[] modifiedcolumn = new string[newrc];
                                for (int i = 0; i < rc; i++) { modifiedcolumn[i+grpidx] = column[i]; }
                                // Only the first code-1 column, in key order, gets the label nn in
                                // the statistic row. Any other code-1 column leaves that slot
                                // null.
                                if(notallocated) {  modifiedcolumn[statidx] = nn; notallocated = false; }
                                newat.addColumn(modifiedcolumn, at.Ae7kjqQ(key));
                                if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                            }
                            else if(at.AexK6zk[key] == 2)
                            {
                                Nullable<double>[] currentcolumn = at.Ae6jwW4v[key];
                                Nullable<double>[] modifiedcolumn = new Nullable<double>[newrc];
                                for(int i = 0; i < rc; i++) { modifiedcolumn[i+grpidx] = currentcolumn[i]; }
                                // Each code-2 column receives its own result, looked up by its
                                // key.
                                modifiedcolumn[statidx] = results[key];
                                newat.addColumn(modifiedcolumn, at.Ae7kjqQ(key));
                                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                            }
                            else if(at.AexK6zk[key] == 3)
                            {
                                DateTime?[] currentcolumn = at.Ae6xYjq[key];
                                DateTime?[] modifiedcolumn = new DateTime?[newrc];
                                for (int i = 0; i < rc; i++) { modifiedcolumn[i + grpidx] = currentcolumn[i]; }
                                // Date columns get no statistic, so their extra slot stays null.
                                newat.addColumn(modifiedcolumn, at.Ae7kjqQ(key));
                                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                            }
                            else
                            {
                                // Keys with any other code are passed to AeXQK6k with only the
                                // value from Ae7kjqQ, without any data array.
                                newat.AeXQK6k(at.Ae7kjqQ(key));
                            }
                        }
                        // The rebuilt table replaces the stored one. The old at object is no
                        // longer referenced from AeKXw1b.
                        AeKXw1b["ᴁ Current Table"] = newat;
                    }
                    else // Make a subset
                    {
                        aeTable newat = new aeTable(this);
                        // Subset output keeps only rows kmin to kmax-1 plus one statistic row.
                        // With rc=10, n=3 and g[434], that is kmax 10 minus kmin 3 plus 1 = 8
                        // rows: the copied rows fill 0–6 and the statistic sits at 7.
                        int newrc = kmax - kmin + 1;
                        int grpidx = 0;
                        int statidx = newrc - 1;
                        if (rn == aeCore.g[919]) { grpidx = 1; statidx = 0; }
                        bool notallocated = true;
                        // Add the existing columns
                        foreach (int key in at.AexK6zk.Keys)
                        {
                            if (at.AexK6zk[key] == 1)
                            {
                                string[] currentcolumn = at.AeXyKz[key];
                                string[] modifiedcolumn = new string[newrc];
                                int z = grpidx;
                                // z starts at grpidx so the copied rows follow the statistic row
                                // when it was placed first.
                                for (int i = kmin; i < kmax; i++)
                                {
                                    modifiedcolumn[z] = currentcolumn[i];
                                    z++;
                                }
                                if (notallocated) { modifiedcolumn[statidx] = nn; notallocated = false; } // Add the statcolumn name
                                newat.addColumn(modifiedcolumn, at.Ae7kjqQ(key)); // add the column to the modified column list
                                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                            }
                            else if (at.AexK6zk[key] == 2) // the summary column
                            {
                                Nullable<double>[] currentcolumn = at.Ae6jwW4v[key];
                                Nullable<double>[] modifiedcolumn = new Nullable<double>[newrc];
                                int z = grpidx;
                                for (int i = kmin; i < kmax; i++)
                                {
                                    modifiedcolumn[z] = currentcolumn[i];
                                    z++;
                                }
                                modifiedcolumn[statidx] = results[key]; // allocate the statcolumn data
                                newat.addColumn(modifiedcolumn, at.Ae7kjqQ(key));
                                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                            }
                            else if (at.AexK6zk[key] == 3)
                            {
                                DateTime?[] currentcolumn = at.Ae6xYjq[key];
                                DateTime?[] modifiedcolumn = new DateTime?[newrc];
                                int z = grpidx;
                                for (int i = kmin; i < kmax; i++)
                                {
                                    modifiedcolumn[z] = currentcolumn[i];
                                    z++;
                                }
                                newat.addColumn(modifiedcolumn, at.Ae7kjqQ(key));
                                if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                            }
                            else
                            {
                                newat.AeXQK6k(at.Ae7kjqQ(key));
                            }
                        }
                        // Like the reshaped form, this subset table replaces the stored one.
                        AeKXw1b["ᴁ Current Table"] = newat;
                    }
                }
                else
                {// Frequency table down
                    // Down branch: each statistic is taken across the code-2 columns at positions
                    // fromIndex to toIndex-1 of summaryidxes, giving one value per row, so n is
                    // clamped to nc.
                    if(n > nc) { n = nc; }

                    // Calculate the from index and to index
                    int fromIndex = 0;
                    int toIndex = nc;
                    int fj = nc; int fk = nc;
                    // The prefixes split column positions into a statistic range [fromIndex,
                    // toIndex) and a kept range [fk, fj). Example with nc=5 and n=2: g[434] uses
                    // positions 0–1 for the statistic and keeps 2–4, while g[917] uses 2–4 and
                    // keeps 0–1.
                    if (l.StartsWith(aeCore.g[434])) { fromIndex = 0; toIndex = n; fj = nc; fk = n; }
                    else if (l.StartsWith(aeCore.g[437])) { fromIndex = nc - n; toIndex = nc; fj = nc - n; fk = 0; }
                    else if (l.StartsWith(aeCore.g[917])) { fromIndex = n; toIndex = nc; fj = n; fk = 0; }
                    else if (l.StartsWith(aeCore.g[918])) { fromIndex = 0; toIndex = nc - n; fj = nc; fk = nc - n; }

                    // Calculate the statistic to display
                    Nullable<double>[] results = new Nullable<double>[rc];
                    if (fn == Ae5jbGG.AeXj3qQ)
                    {// FIRST NON-ZERO
                        for (int j = 0; j < rc; j++)
                        {
                            for (int i = fromIndex; i < toIndex; i++)
                            {
                                int s = summaryidxes[i];
                                Nullable<double>[] column = at.Ae6jwW4v[s];
                                // For each row, the break keeps the value from the earliest column
                                // in the range that is present and non-zero.
                                if(column[j].HasValue && column[j] != 0) { results[j] = column[j]; break; }
                            }
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.AeXv0zq)
                    {// LAST NON-ZERO
                        for (int j = 0; j < rc; j++)
                        {
                            for(int i = fromIndex; i < toIndex; i++)
                            {
                                int s = summaryidxes[i];
                                Nullable<double>[] column = at.Ae6jwW4v[s];
                                if(column[j].HasValue && column[j] != 0)
                                {
                                    results[j] = column[j];
                                }
                            }
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if (fn == Ae5jbGG.Ae9vB5zV)
                    {// FIRST
                        for (int j = 0; j < rc; j++)
                        {
                            int c = fromIndex;
                            // FIRST reads the column at position fromIndex for every row, nulls
                            // included.
                            int s = summaryidxes[c];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            results[j] = column[j];
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.AeV5wGk)
                    {// LAST
                        for (int j = 0; j < rc; j++)
                        {
                            int c = toIndex - 1;
                            int s = summaryidxes[c];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            results[j] = column[j];
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Aeb6qkg)
                    {// SUM
                        // Accumulates column by column. A row stays null until some column has a
                        // present value in it.
                        for (int i = fromIndex; i < toIndex; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            for(int j = 0; j < rc; j++)
                            {
                                if(column[j].HasValue)
                                {
                                    if(results[j].HasValue == false) { results[j] = column[j]; }
                                    else { results[j] += column[j]; }
                                }
                            }
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Ae3kwgX)
                    {// MEAN
                        // jtimes[j] counts the present values seen in row j, so each row's mean
                        // divides by its own count.
                        int[] jtimes = new int[rc];
                        for(int i = fromIndex; i < toIndex; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            for(int j = 0; j < rc; j++)
                            {
                                if(column[j].HasValue)
                                {
                                    if(results[j].HasValue == false) { results[j] = column[j]; }
                                    else { results[j] += column[j]; }
                                    jtimes[j]++;
                                }
                            }
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                        for(int j = 0; j < rc; j++)
                        {
                            // Rows with no present value keep null rather than being divided by
                            // zero.
                            if(results[j].HasValue == true && jtimes[j] > 0) { results[j] = results[j] / jtimes[j]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Aev2jY5v)
                    {// MEDIAN
                        for(int j = 0; j < rc; j++)
                        {
                            // Gathers row j's present values from the columns in the range, then
                            // takes the median as in the across branch.
                            List<Nullable<double>> nontempcolumn = new List<Nullable<double>>();
                            for(int i = fromIndex; i < toIndex; i++)
                            {
                                int s = summaryidxes[i];
                                Nullable<double> item = at.Ae6jwW4v[s][j];
                                if(item.HasValue) { nontempcolumn.Add(item); }
                            }
                            nontempcolumn.Sort();
                            if(nontempcolumn.Count > 1)
                            {
                                if(nontempcolumn.Count % 2 == 0)
                                {
                                    int c = nontempcolumn.Count / 2 - 1; // if the number of items is even, then the median is the average of two of them
                                    results[j] = (nontempcolumn[c] + nontempcolumn[c + 1]) / 2;
                                }
                                else
                                {
                                    int c = nontempcolumn.Count / 2; // if the number of items is odd, then the median is in the middle of the set
                                    results[j] = nontempcolumn[c];
                                }
                            }
                            else if(nontempcolumn.Count == 1) { results[j] = nontempcolumn[0]; }

                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Ae4b3qk0k)
                    {// QRT1
                        for(int j = 0; j < rc; j++)
                        {
                            List<double> nontempcolumn = new List<double>();
                            for (int i = fromIndex; i < toIndex; i++)
                            {
                                int s = summaryidxes[i];
                                double? item = at.Ae6jwW4v[s][j];
                                if (item.HasValue) { nontempcolumn.Add(item.Value); }
                            }
                            nontempcolumn.Sort();
                            if (nontempcolumn.Count > 2)
                            {
                                // Same quartile formula as the across branch, applied to the
                                // values of one row.
                                int c = ((nontempcolumn.Count + 2) / 4) - 1;
                                double del = nontempcolumn[c + 1] - nontempcolumn[c];
                                double perc = Convert.ToDouble((nontempcolumn.Count + 2) % 4) / 4;
                                results[j] = nontempcolumn[c] + (perc * del);
                            }
                            else if (nontempcolumn.Count > 0) { results[j] = nontempcolumn[0]; }

                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Aeb7qK5v)
                    {// QRT3
                        for (int j = 0; j < rc; j++)
                        {
                            List<double> nontempcolumn = new List<double>();
                            for (int i = fromIndex; i < toIndex; i++)
                            {
                                int s = summaryidxes[i];
                                double? item = at.Ae6jwW4v[s][j];
                                if (item.HasValue) { nontempcolumn.Add(item.Value); }
                            }
                            nontempcolumn.Sort();
                            if (nontempcolumn.Count > 2)
                            {
                                int c = ((3*nontempcolumn.Count + 2) / 4) - 1;
                                double del = nontempcolumn[c + 1] - nontempcolumn[c];
                                double perc = Convert.ToDouble((3*nontempcolumn.Count + 2) % 4)/4;
                                results[j] = nontempcolumn[c] + (perc * del);
                            }
                            else if(nontempcolumn.Count > 1) { results[j] = nontempcolumn[1]; }
                            else if(nontempcolumn.Count > 0) { results[j] = nontempcolumn[0]; }

                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.AekG5zQ)
                    {// SMALLEST
                        for (int i = fromIndex; i < toIndex; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            for(int j = 0; j < rc; j++)
                            {
                                if (column[j].HasValue)
                                {
                                    if(results[j].HasValue == false) { results[j] = column[j]; }
                                    else if(results[j].Value > column[j].Value) { results[j] = column[j]; }
                                }
                            }
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Ae3k0gzZ)
                    {// LARGEST
                        for (int i = fromIndex; i < toIndex; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            for(int j = 0; j < rc; j++)
                            {
                                if (column[j].HasValue)
                                {
                                    if (results[j].HasValue == false) { results[j] = column[j]; }
                                    else if (results[j].Value < column[j].Value) { results[j] = column[j]; }
                                }
                            }
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Aev1b4zX)
                    {// ALL
                        for(int i = fromIndex; i < toIndex; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            for(int j = 0; j < rc; j++)
                            {
                                // Each row is reset to 0 while the first column in the range is
                                // processed, and then present values are counted. If the range is
                                // empty the loop never runs and every row stays null.
                                if (i == fromIndex) { results[j] = 0; }
                                if (column[j].HasValue) { results[j] += 1; }
                            }
                        }
                    }
                    else if(fn == Ae5jbGG.Ae9jG5y6w)
                    {// ANY
                        for (int i = fromIndex; i < toIndex; i++)
                        {
                            int s = summaryidxes[i];
                            Nullable<double>[] column = at.Ae6jwW4v[s];
                            for (int j = 0; j < rc; j++)
                            {
                                if (i == fromIndex) { results[j] = 0; }
                                // Same count of present values as ALL, with a cancellation check
                                // after each column.
                                if (column[j].HasValue) { results[j] += 1; }
                            }
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }
                    else if(fn == Ae5jbGG.Aex8k7g9y)
                    {// COUNT
                        for(int j = 0; j < rc; j++)
                        {
                            List<Nullable<double>> list = new List<Nullable<double>>();
                            for(int i = fromIndex; i < toIndex; i++)
                            {
                                int s = summaryidxes[i];
                                Nullable<double>[] column = at.Ae6jwW4v[s];
                                // Counts the distinct present values across the range's columns
                                // within row j.
                                if(column[j].HasValue && !list.Contains(column[j]))
                                {
                                    list.Add(column[j]);
                                }
                            }
                            results[j] = list.Count();
                            if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                    }

                    // Display the results
                    if (rv)
                    {
                        // Reshaped output changes the existing table in place rather than building
                        // a new one. With rn equal to aeCore.g[919] and at least one summary
                        // column, Aex7v0bq is given the first code-2 key as its position.
                        if(rn == aeCore.g[919] && nc > 0)
                        {
                            int firstrow = summaryidxes[0];
                            at.Aex7v0bq(firstrow, results, nn);
                        }
                        else { at.addColumn(results, nn); }
                        // The entry already holds at, so this stores the same object back.
                        AeKXw1b["ᴁ Current Table"] = at;
                    }
                    else
                    {// Make a subset from all the current columns
                        aeTable newat = new aeTable(this);
                        int firstrow = at.Ae3j9bbx.Count; int lastrow = at.Ae3j9bbx.Count;
                        // firstrow and lastrow turn the kept position range into a key range. It
                        // matches the position range when summaryidxes is in ascending key order.
                        // A fj of 0 sets lastrow to -1.
                        if(fk < nc) { firstrow = summaryidxes[fk]; }
                        if(fj > 0) { lastrow = summaryidxes[fj - 1]; } else { lastrow = -1; }
                        // True here means the statistic column has not been added yet.
                        bool statcolumnallocated = true;

                        foreach(int key in at.AexK6zk.Keys)
                        {
                            if(at.AexK6zk[key] == 1) { newat.addColumn(at.AeXyKz[key], at.Ae7kjqQ(key)); }
                            else if(at.AexK6zk[key] == 2)
                            {
                                // With rn equal to aeCore.g[919], the statistic column goes just
                                // before the first code-2 key. It is added only if at least one
                                // code-2 key exists.
                                if(statcolumnallocated && rn == aeCore.g[919])
                                {// Add the stat column
                                    newat.addColumn(results, nn);
                                    statcolumnallocated = false;
                                }
                                // A code-2 column is kept only when its key lies between firstrow
                                // and lastrow inclusive.
                                if(key >= firstrow && key <= lastrow) { newat.addColumn(at.Ae6jwW4v[key], at.Ae7kjqQ(key)); }
                            }
                            else if(at.AexK6zk[key] == 3)
                            {
                                newat.addColumn(at.Ae6xYjq[key], at.Ae7kjqQ(key));
                            }
                            else
                            {
                                newat.AeXQK6k(at.Ae7kjqQ(key));
                            }
                            if(cts.IsCancellationRequested) { return aeCore.g[48]; }
                        }
                        // Otherwise the statistic column is added after all the other columns.
                        if(rn != aeCore.g[919]) // Add the stat column
                        {
                            newat.addColumn(results, nn);
                        }
                        AeKXw1b["ᴁ Current Table"] = newat;
                    }
                }
            }
            // Null tells the caller the table was rebuilt. Cancellation returns aeCore.g[48]
            // instead.
            return null;
        }
    }
}
