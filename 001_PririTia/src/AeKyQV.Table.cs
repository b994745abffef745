using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class AeKyQV : INotifyPropertyChanged
{

    private async Task<string> AeXY3b3j(string p, bool extended, CancellationTokenSource cts) // pivotlonger
    {
        if (!Aekxz5w.ContainsKey("ᴁ Current Table")) { Aekxz5w.Add("ᴁ Current Table", new aeTable(this)); }
        aeTable currTable = Aekxz5w["ᴁ Current Table"];
        // An empty table is left alone, and null means no error.
        if (currTable.Aek3xqV == 0) { return null; }
        // A missing argument becomes empty so that StartsWith does not run on null.
        var colsRequired = Ae7xY5gk(raldaDex.g[687]) ?? string.Empty;
        var nonMeltIdx = AeQV8wv(raldaDex.g[876]);
        var omitNa = false;
        if (extended) { omitNa = AeQ8q1jB(raldaDex.g[877]); }
        var valueToDate = false;
        if (extended) { valueToDate = AeQ8q1jB(raldaDex.g[878]); }
        var valueTo = valueToDate ? raldaDex.g[880] : raldaDex.g[879];

        // Assemble the melt columns
        var meltColsIxs = new List<string>();
        if (colsRequired.StartsWith(raldaDex.g[881], StringComparison.OrdinalIgnoreCase))
        {
            if (extended)
            {
                int currTableColCount = currTable.AeJBQ6w.Count;
                // With omitNa each numeric (type 2) column is appended, otherwise it is inserted
                // at the front, so the order reverses. For example, numeric columns 1, 3 and 4
                // give 1, 3, 4 with omitNa and 4, 3, 1 without it. When not extended, the g[881]
                // option adds no columns.
                for (int i = 0; i < currTableColCount; i++)
                    if (currTable.AeXQ1wk(i) == 2)
                        if (omitNa) meltColsIxs.Add(raldaDex.IndexToLetters(i) + raldaDex.AeKb0q6z + raldaDex.g[882] + raldaDex.AeKb0q6z + valueTo + raldaDex.AeKb0q6z + raldaDex.g[883]);
                        else        meltColsIxs.Insert(0, raldaDex.IndexToLetters(i) + raldaDex.AeKb0q6z + raldaDex.g[882] + raldaDex.AeKb0q6z + valueTo + raldaDex.AeKb0q6z + raldaDex.g[883]);
            }
        }
        else
        {
            foreach (var item in nonMeltIdx) meltColsIxs.Add(item);
        }

        var omitRows = new List<int>();
        // AeKj2b6v fills omitRows through ref. Any error text aborts before the current table is
        // touched.
        var errTxt = AeKj2b6v(meltColsIxs, 0, null, currTable, ref omitRows);
        if (!String.IsNullOrEmpty(errTxt)) return errTxt;

        // Copy the columns to the new table
        var newTable = new aeTable(this);
        int newTableRows = currTable.Aek3xqV;
        int colCountTotal = currTable.AeJBQ6w.Count;

        for (int colIdx = 0; colIdx < colCountTotal; colIdx++)
        {
            int colType = currTable.AeXQ1wk(colIdx);
            string name = currTable.AekqkZ(colIdx);

            if (colType == 1)
            {
                var srcCol = currTable.Ae5xQ2g9q(colIdx);
                // The destination is sized to the current row count and filled in the order given
                // by omitRows. Any slots beyond omitRows.Count stay null.
                var dstCol = new string[newTableRows];
                int j = 0;
                foreach (var i in omitRows) dstCol[j++] = srcCol[i];
                newTable.addColumn(dstCol, name);
            }
            else if (colType == 2)
            {
                var srcCol = currTable.AeJ0v8jQ(colIdx);
                var dstCol = new double?[newTableRows];
                int j = 0;
                foreach (var i in omitRows) dstCol[j++] = srcCol[i];
                newTable.addColumn(dstCol, name);
            }
            else if (colType == 3)
            {
                var srcCol = currTable.AexQw1b(colIdx);
                var dstCol = new DateTime?[newTableRows];
                int j = 0;
                foreach (var i in omitRows) dstCol[j++] = srcCol[i];
                newTable.addColumn(dstCol, name);
            }
            else
            {
                // Columns of other types are still added by name, so the new table keeps one entry
                // for each source column, in source order.
                newTable.Ae2xZ3wW(name);
            }

            // Cancelling returns before the swap below, so the current table is left as it was and
            // the partial copy is dropped.
            if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.g[48]; }
        }

        // The current table is replaced only after every column has been copied.
        Aekxz5w["ᴁ Current Table"] = newTable;
        return null;
    }


    private async Task<string> AejyZX(string p, CancellationTokenSource cts)
    {
        // distinct:
        // Returns unique rows based on selected columns

        // Check current table exists
        if (!Aekxz5w.ContainsKey("ᴁ Current Table")) { Aekxz5w.Add("ᴁ Current Table", new aeTable(this)); }
        aeTable inpTable = Aekxz5w["ᴁ Current Table"];
        // An empty table is left alone, and null means no error.
        if (inpTable.Aek3xqV == 0) { return null; }

        var colTypes = inpTable.Ae7x4xK0v;
        var colNames = inpTable.AeJBQ6w;

        // Determine which columns to check for uniqueness
        bool byIndex = AeQ8q1jB(raldaDex.g[622]);
        var keepCols = new List<int>();
        int colCount = inpTable.AeJBQ6w.Count;
        if (byIndex)
        {
            foreach (var keepCol in AeQV8wv(raldaDex.g[577]))
            {
                // Parse column reference
                int colIdx = raldaDex.AejgYV(keepCol);
                // Indexes at or beyond the column count are ignored.
                if (colIdx < colCount)
                {
                    keepCols.Add(colIdx);
                }
            }
        }
        else
        {
            foreach (var keepColName in AeQV8wv(raldaDex.g[576]))
            {
                int nameCount = colNames.Count;
                for (int i = 0; i < nameCount; i++)
                {
                    // Only the first column with a matching name is used.
                    if (keepColName == colNames[i])
                    {
                        keepCols.Add(i);
                        break;
                    }
                }
            }
        }
        // Sorting makes the kept columns appear in table order, whatever order they were requested
        // in.
        if (keepCols.Count > 0) { keepCols.Sort(); }

        // Parse arguments
        var aggName = Ae7xY5gk(raldaDex.g[752]);
        AeJ8bvk aggregation = Ae5j0qKj(aggName);
        AeQ8q1jB(raldaDex.g[884]);
        Ae7xY5gk(raldaDex.g[885]);
        AeQ8q1jB(raldaDex.g[886]);
        Ae7xY5gk(raldaDex.g[887]);
        bool ignoreCase = AeQ8q1jB("ignorecase");
        bool includeMissing = AeQ8q1jB(raldaDex.g[683]);

        // Group the rows by the keep columns
        var groups = inpTable.Ae4qVYW(keepCols, ignoreCase, includeMissing, false);

        if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.g[48]; }
        aeTable outTable = new aeTable(this);

        // Loop through the keep columns, taking the first row of each group
        int groupCount = groups.Count;
        foreach (var colIdx in keepCols)
        {
            int colType = colTypes[colIdx];
            if (colType == 1) // string
            {
                var orig = inpTable.Aexbw3z[colIdx];
                var unique = new string[groupCount];
                int i = 0;
                // Each group contributes the value from its first row, so all keep-column arrays
                // line up group by group.
                foreach (var group in groups) { unique[i] = orig[group.Value[0]]; i++; }
                outTable.addColumn(unique, inpTable.AekqkZ(colIdx));
            }
            else if (colType == 2) // double
            {
                var orig = inpTable.Ae2jw3x0b[colIdx];
                var unique = new double?[groupCount];
                int i = 0;
                foreach (var group in groups) { unique[i] = orig[group.Value[0]]; i++; }
                outTable.addColumn(unique, inpTable.AekqkZ(colIdx));
            }
            else if (colType == 3) // DateTime
            {
                var orig = inpTable.Aex5bBq[colIdx];
                var unique = new DateTime?[groupCount];
                int i = 0;
                foreach (var group in groups) { unique[i] = orig[group.Value[0]]; i++; }
                outTable.addColumn(unique, inpTable.AekqkZ(colIdx));
            }
            else
            {
                outTable.Ae2xZ3wW(inpTable.AekqkZ(colIdx));
                // Name-only columns skip the cancellation check.
                continue;
            }

            // provide cancellation opportunity after each col
            if (cts.IsCancellationRequested) { return raldaDex.g[48]; } // Bail if a new request has been made
        }

        // Summarise the remaining numeric columns for each group
        var aggCols = new List<int>();
        foreach (var colIdx in colTypes.Keys)
        {
            if (colTypes[colIdx] == 2 && !keepCols.Contains(colIdx)) { aggCols.Add(colIdx); }
        }
        // Aggregated columns are the numeric columns that are not key columns, in table order. For
        // example, keepCols [0,2] with numeric columns 1, 2 and 3 gives aggCols [1,3].
        aggCols.Sort();
        foreach (var colIdx in aggCols)
        {
            // Each numeric column is summarised per group using the chosen aggregation.
            await outTable.AeXW6j(inpTable, colIdx, groups, aggregation, cts);
            if (cts.IsCancellationRequested) { return raldaDex.g[48]; }
        }

        // Store back to the official store
        Aekxz5w["ᴁ Current Table"] = outTable;

        return null;
    }


    private async Task<string> AeJkgB(string p, CancellationTokenSource cts)
    {
        // storewrite:
        // Takes the current table and stores it in a named variable for later recall

        // Check current table exists
        if (!Aekxz5w.ContainsKey("ᴁ Current Table")) { Aekxz5w.Add("ᴁ Current Table", new aeTable(this)); }

        // Name of data to save
        var inpTableNm = Ae7xY5gk(raldaDex.g[614]);

        // Get new data variable name, so new dataframe can be stored
        var newTableNm = Ae7xY5gk(raldaDex.g[888]);
        
        var assignToGlobal = AeQ8q1jB(raldaDex.g[805]); // Parse argument: store the columns as list variables
        // Each column is copied into its own list variable, and the table store is left unchanged.
        if (assignToGlobal && Aekxz5w.TryGetValue("ᴁ Current Table", out var currentTable))
        {
            // Store each column as a named list variable
            for (int i = 0; i < currentTable.AeJBQ6w.Count; i++) 
            { 
                var arr = (string[])currentTable.Ae5j2yj8g(i).Clone();
                var varName = "ᴁ" + currentTable.AekqkZ(i);
                var lst = arr.Cast<string>().ToList();
                // Removing first lets Add replace an existing variable of the same name. Names
                // carry the "ᴁ" prefix.
                AeJWBz.Remove(varName);
                AeJWBz.Add(varName, lst); // Copy
            }
            return null;
        }

        // These two default values will probably be overwritten
        string moveFrom = null;
        string moveTo = null;

        // Decide what should be renamed
        if (Aekxz5w != null && Aekxz5w.ContainsKey("ᴁ Current Table") && !string.IsNullOrEmpty(inpTableNm))
        {
            // Table currently active gets moved away, so inpTableNm can be overwritten
            moveFrom = "ᴁ Current Table";
            moveTo = inpTableNm;
        }
        else if (Aekxz5w != null && !string.IsNullOrEmpty(newTableNm) && Aekxz5w.ContainsKey(newTableNm))
        {
            // New table name already exists, so overwrite it
            moveFrom = newTableNm;
            moveTo = "ᴁ Current Table";
        }

        // Store in the user defined store
        if (Aekxz5w != null && moveFrom != null && moveTo != null)
        {
            // remove toTable
            Aekxz5w.Remove(moveTo, out aeTable replaced);
            var toTable = Aekxz5w[moveFrom]; // Grab a reference to the incoming table
            // Every column array is cloned, so later cell changes to one table do not show in the
            // other.
            var newTable = new aeTable(this); // Copy the incoming table
            for (int i = 0; i < toTable.AeJBQ6w.Count; i++)
            {
                if (toTable.AeXQ1wk(i) == 1) { newTable.addColumn((string[])toTable.Ae5xQ2g9q(i).Clone(), toTable.AekqkZ(i)); }
                else if (toTable.AeXQ1wk(i) == 2) { newTable.addColumn((double?[])toTable.AeJ0v8jQ(i).Clone(), toTable.AekqkZ(i)); }
                else if (toTable.AeXQ1wk(i) == 3) { newTable.addColumn((DateTime?[])toTable.AexQw1b(i).Clone(), toTable.AekqkZ(i)); }
                else { newTable.Ae2xZ3wW(toTable.AekqkZ(i)); }
                if (cts.IsCancellationRequested) { if (replaced != null) Aekxz5w[moveTo] = replaced; await Task.Yield(); return raldaDex.g[48]; } // Bail if a new request has been made
            }
            // Move the copy of the original incoming table into the new
            Aekxz5w.Add(moveTo, newTable);
            return null; // success, terminate with no error
        }
        else
        {
            // Returned when there is neither an input name nor an existing table called
            // newTableNm.
            return raldaDex.g[889];
        }

    }


    private async Task<string> AekQ8z7k(string p, bool extended, CancellationTokenSource cts)
    {
        // head:
        // Get the first n rows of the dataframe

        // Check current table exists
        if (!Aekxz5w.ContainsKey("ᴁ Current Table")) { Aekxz5w.Add("ᴁ Current Table", new aeTable(this)); }
        aeTable currTable = Aekxz5w["ᴁ Current Table"];
        // An empty table is left alone, and null means no error.
        if (currTable.Aek3xqV == 0) { return null; }

        // Parse args
        bool keepOrRemove = true;
        // Without extended options, the defaults keep the first n rows.
        if (extended) { keepOrRemove = AeQ8q1jB(raldaDex.g[890]); }
        bool headOrTail = true;
        if (extended) { headOrTail = AeQ8q1jB(raldaDex.g[891]); }
        int n = AeJ0gv6x(raldaDex.g[892]);

        // if n is 0 or less, we're done
        if (n <= 0) { return null; }

        // Newtable
        aeTable newTable = new aeTable(this);

        // Work out start, end and count
        int colCount = currTable.Aek3xqV;
        // n is clamped to the row count. With 10 rows and n = 3: keep first gives rows 0..2 (3
        // rows), drop first gives 3..9 (7), keep last gives 7..9 (3) and drop last gives 0..6 (7).
        // When n reaches the row count in a drop mode, newCount is 0 and every column falls to the
        // name-only branch.
        if (n > colCount) { n = colCount; }
        int head_i = 0;
        int tail_i = n - 1;
        int newCount = n;

        // Adjust start, end and count if removing or if returning the last n
        if (headOrTail == true && keepOrRemove == false)
        {
            // return all but the first n rows
            head_i = n;
            tail_i = colCount - 1;
            newCount = colCount - n;
        }
        else if (headOrTail == false && keepOrRemove == true)
        {
            // return the last n rows
            head_i = colCount - n;
            tail_i = colCount - 1;
            newCount = n;
        }
        else if (headOrTail == false && keepOrRemove == false)
        {
            // return all but the last n rows
            head_i = 0;
            tail_i = colCount - 1 - n;
            newCount = colCount - n;
        }

        // Loop through columns, copy across
        {
            int colCount2 = currTable.AeJBQ6w.Count;
            for (int i = 0; i < colCount2; i++)
            {
                if (newCount > 0 && currTable.AeXQ1wk(i) == 1)
                {
                    var arrOut = new string[newCount];
                    var arrIn = currTable.Aexbw3z[i];
                    int k = 0;
                    for (int j = head_i; j <= tail_i; j++) { arrOut[k] = arrIn[j]; k++; }
                    newTable.addColumn(arrOut, currTable.AekqkZ(i));
                }
                else if (newCount > 0 && currTable.AeXQ1wk(i) == 2)
                {
                    var arrOut = new double?[newCount];
                    var arrIn = currTable.Ae2jw3x0b[i];
                    int k = 0;
                    for (int j = head_i; j <= tail_i; j++)
                    {
                        arrOut[k] = arrIn[j];
                        k++;
                        // Stops once newCount values are copied.
                        if (k >= newCount) { break; }
                    }
                    newTable.addColumn(arrOut, currTable.AekqkZ(i));
                }
                else if (newCount > 0 && currTable.AeXQ1wk(i) == 3)
                {
                    var arrOut = new DateTime?[newCount];
                    var arrIn = currTable.Aex5bBq[i];
                    int k = 0;
                    for (int j = head_i; j <= tail_i; j++) { arrOut[k] = arrIn[j]; k++; }
                    newTable.addColumn(arrOut, currTable.AekqkZ(i));
                }
                else
                {
                    newTable.Ae2xZ3wW(currTable.AekqkZ(i));
                }
                if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.g[48]; } // Bail if a new request has been made

            }
        }

        // Copy the new table to the current table
        Aekxz5w["ᴁ Current Table"] = newTable;

        return null;
    }

}
