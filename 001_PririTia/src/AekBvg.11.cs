/*
 * Collapses part of the shared current table into one aggregate: either down the rows of each
 * values column, or across a span of values columns for each row. AexxWg reads its settings
 * through helper lookups keyed by raldaDex.g entries. It sorts the table's columns by their type
 * codes, computes the chosen aggregate over a range picked by a count and a range mode, and stores
 * the rebuilt or extended table back under the "ᴁ Current Table" key of Ae3kJ6vk. Cancellation is
 * polled per column or per row and returns raldaDex.g[48]. Index (code 1), values (code 2) and
 * date (code 3) columns are handled separately throughout.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using RaldaDex.Services;
using System.Text.Json.Serialization;
using PririTia.General;


#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CS8602 // Dereference of a possibly null reference.


namespace PririTia;




public partial class AekBvg : INotifyPropertyChanged
{
    private async Task<string?> AexxWg(string p, CancellationTokenSource cts)
    {
    // Puts an empty table under the shared key when none is there, so the lookup below finds an
    // entry; an existing table is left as it is.
    if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table")) { Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this)); }
        // All settings are read before the table is touched. range falls back to an empty string,
        // so the StartsWith tests below then match no range mode and the defaults apply: every row
        // or column is aggregated and none is kept beside the result.
        string? position = Aex0yKK(raldaDex.g[884]);
        string range = Aex0yKK(raldaDex.g[885]) ?? string.Empty;
        int num = AeJGzB(raldaDex.g[883]);
        AejbqX useMath = AeJ9qz0y(Aex0yKK(raldaDex.g[673]));
        string? colName = Aex0yKK(raldaDex.g[886]);
        string? group = Aex0yKK(raldaDex.g[671]);
        bool summary = AeQ4qq3x(raldaDex.g[887]);

        if (Ae3kJ6vk is null) return null;
        // A failed lookup returns null, the same value the method returns at the end after a
        // completed run.
        if (!Ae3kJ6vk.TryGetValue("ᴁ Current Table", out aeTable? ch1)) return null;

        int rowCountI = ch1.AekJbq; //Number of rows in the table
        // pbKFd and qkEvs end up holding the first column keys with type codes 0 and 1, in the
        // dictionary's enumeration order, or -1 when no column has that code; the negative checks
        // stop later matches from overwriting the first.
        int pbKFd = -1;
        int qkEvs = -1;

        foreach (int i in ch1.AexJGg.Keys)
        {
            if (ch1.AexJGg[i] == 0 && pbKFd < 0)
                pbKFd = i;
            else if (ch1.AexJGg[i] == 1 && qkEvs < 0)
                qkEvs = i;
        }

        // When there is a type-0 column but no index column, AeX5xk8y is called with that first
        // type-0 key and a fresh string array with one null slot per row. This happens before the
        // values columns are gathered.
        if (qkEvs == -1 && pbKFd > -1)
        {
            ch1.AeX5xk8y(pbKFd, new string[ch1.AekJbq]);
        }

        // Identify values columns (type=2) AS LIST
        List<int> whvDW = new();
        // whvDW maps a position to a values column key in enumeration order. The column-direction
        // ranges below are positions in this list, while result and the copy loops are indexed by
        // key.
        foreach (int i in ch1.AexJGg.Keys)
            if (ch1.AexJGg[i] == 2)
                whvDW.Add(i);

        // numCols bounds the per-column loops in the row direction and is the clamp for num in the
        // column direction.
        int numCols = whvDW.Count();

        // This first check yields once before returning the cancellation string; every later check
        // returns at once without yielding.
        if (cts.IsCancellationRequested)
        {
            await Task.Yield();
            return raldaDex.g[48];
        }

        #region Collapse Rows
        // A match with raldaDex.g[888] aggregates down the rows of each values column; any other
        // position aggregates across values columns for each row.
        if (position == raldaDex.g[888])
        {
            // Limit # rows to not exceed max rows in current table
            num = num > rowCountI ? rowCountI : num;

            // Init row boundaries to use if they are specified by user
            int uKwTd = 0;
            // uKwTd..XLgfT is the half-open range of rows that is aggregated, and kctoJ..gbMPg the
            // half-open range of rows kept beside the summary when summary is off. With 10 rows
            // and num 3: g[427] aggregates rows 0-2 and keeps 3-9; g[430] aggregates 7-9 and keeps
            // 0-6; g[889] aggregates 3-9 and keeps 0-2; g[890] aggregates 0-6 and keeps 7-9.
            int XLgfT = rowCountI;
            int kctoJ = rowCountI;
            int gbMPg = rowCountI;

            // Update row boundaries if user have specified them
            if (range.StartsWith(raldaDex.g[427])) { XLgfT = num; kctoJ = num; }
            else if (range.StartsWith(raldaDex.g[430]))
            {
                // Aggregates the last num rows and keeps the rows before them.
                uKwTd = rowCountI - num;
                kctoJ = 0;
                gbMPg = rowCountI - num;
            }
            else if (range.StartsWith(raldaDex.g[889]))
            {
                // Aggregates everything after the first num rows and keeps exactly those first
                // rows.
                uKwTd = num;
                kctoJ = 0;
                gbMPg = num;
            }
            else if (range.StartsWith(raldaDex.g[890]))
            {
                // Aggregates all but the last num rows and keeps those last rows.
                XLgfT = rowCountI - num;
                kctoJ = XLgfT;
            }

            // result is indexed by column key, not by position in whvDW, so it is sized from
            // ch1.AeJVy7y.Count. Slots of columns that are not values columns stay null.
            double?[] result = new double?[ch1.AeJVy7y.Count];

            // Takes the first value in the range that is neither null nor zero. The break keeps
            // the earliest such value, and a range holding only nulls and zeros leaves null.
            if (useMath == AejbqX.Aexq6zb)
            {
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    double? min = null;

                    // Iterate over start and stop
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        // Update row
                        if (colvalues[j] != null && colvalues[j] != 0)
                        {
                            min = colvalues[j];
                            break; // Break once a valid min is found
                        }
                    }
                    result[z] = min;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AeX8xGv)
            {
                // Same scan without the break, so the last value that is neither null nor zero
                // wins. For 4, 0, null, 7 this gives 7, where the previous mode gives 4.
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    double? min = null;

                    // Iterate over start and stop
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        // Update row
                        if (colvalues[j] != null && colvalues[j] != 0)
                        {
                            min = colvalues[j];
                        }
                    }
                    result[z] = min;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AevkVB)
            {
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    // Takes the cell at the first aggregated row as it is, null or zero included,
                    // with no scan.
                    result[z] = colvalues[uKwTd];

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AevYKV)
            {
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    // Takes the cell at the last aggregated row, XLgfT - 1, as it is.
                    result[z] = colvalues[XLgfT - 1];

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AeBZ8zK)
            {
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    // sum stays null until the first non-null value, so an all-null range gives
                    // null rather than 0.
                    double? sum = null;

                    // Iterate over start and stop
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        if (colvalues[j] != null)
                        {
                            if (sum == null) { sum = colvalues[j]; }
                            else { sum = sum + colvalues[j]; }
                        }
                    }
                    result[z] = sum;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.Ae7kY5vj)
            {
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    double? sum = null;
                    // n counts only non-null cells, so nulls do not pull the mean down: 2, null, 4
                    // gives 6 / 2 = 3.
                    int n = 0;

                    // Iterate over start and stop
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        if (colvalues[j] != null)
                        {
                            if (sum == null) { sum = colvalues[j]; }
                            else { sum = sum + colvalues[j]; }
                            n++;
                        }
                    }
                    // With no non-null value the slot keeps its initial null, so there is no
                    // division by zero.
                    if (sum is not null && n > 0)
                    {
                        result[z] = sum / n;
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.Aev0qJB)
            {
                for (int col = 0; col < numCols; col++)
                {
                    List<double?> raw = new();
                    int q = whvDW[col];
                    double?[] x = ch1.AejYgQ[q];
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        if (x[j] is not null)
                            raw.Add(x[j]);
                    }
                    // Sorting the non-null values puts the median in the middle. An even count
                    // averages the two middle values: 1, 3, 5, 9 gives med = 1 and (3 + 5) / 2 =
                    // 4. An odd count of five takes raw[2].
                    raw.Sort();
                    if (raw.Count > 1)
                    {
                        if (raw.Count % 2 == 0)
                        {
                            int med = (raw.Count / 2) - 1;
                            double? m = ((raw[med] + raw[med + 1]) / 2);
                            if (m is not null)
                                result[q] = (double)m;
                        }
                        else
                        {
                            int med = raw.Count / 2;
                            result[q] = raw[med];
                        }
                    }
                    else if (raw.Count > 0)
                    {
                        // A single value is its own median; an empty list leaves the slot null.
                        result[q] = raw[0];
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AebZzZ)
            {
                for (int col = 0; col < numCols; col++)
                {
                    List<double> raw = new();
                    int q = whvDW[col];
                    double?[] x = ch1.AejYgQ[q];
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        if (x[j] is not null)
                            raw.Add((double)x[j]);
                    }
                    // Values are unwrapped to double before sorting, so the quartile lists hold no
                    // nulls.
                    raw.Sort();
                    if (raw.Count > 2)
                    {
                        // Q1 takes its position from (Count + 2) / 4 and its fraction from the
                        // remainder. With 7 values, qPos = 9 / 4 - 1 = 1 and a = 1 / 4 = 0.25,
                        // giving raw[1] + 0.25 * (raw[2] - raw[1]). With 3 values, qPos = 0 and a
                        // = 0.25. Fewer than three values fall back to the smallest.
                        int qPos = ((raw.Count + 2) / 4) - 1;
                        double q1Gap = (raw[qPos + 1] - raw[qPos]);
                        double ab = (double)(raw.Count + 2) % 4;
                        double a = ab / 4;
                        result[q] = raw[qPos] + (a * q1Gap);

                    }
                    else if (raw.Count > 0)
                    {
                        result[q] = raw[0];
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AeB7zZq)
            {
                for (int col = 0; col < numCols; col++)
                {
                    List<double> raw = new();
                    int z = whvDW[col];
                    double?[] g = ch1.AejYgQ[z];
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        if (g[j] is not null)
                            raw.Add((double)g[j]);
                    }
                    raw.Sort();
                    if (raw.Count > 2)
                    {
                        // Q3 takes its position and its fraction from 3 * Count + 2. With 7
                        // values, qPos = 23 / 4 - 1 = 4 and a = 23 % 4 / 4 = 0.75, giving raw[4] +
                        // 0.75 * (raw[5] - raw[4]).
                        int qPos = ((3 * raw.Count + 2) / 4) - 1;
                        // For 3 values, qPos = 11 / 4 - 1 = 1 and a = 3 / 4 = 0.75, so qPos + 1 =
                        // 2 still lies inside the list.
                        double q3Gap = (raw[qPos + 1] - raw[qPos]);
                        double ab = (3 * raw.Count + 2) % 4;
                        double a = (double)ab / 4;
                        result[z] = raw[qPos] + (a * q3Gap);
                    }
                    else if (raw.Count > 1)
                    {
                        // With exactly two values Q3 is the larger one, while Q1 takes the
                        // smaller.
                        result[z] = raw[1];
                    }
                    else if (raw.Count > 0)
                    {
                        result[z] = raw[0];
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.Ae7kyb4z)
            {
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    double? max = null;
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        // Update row
                        if (colvalues[j] != null)
                        {
                            // A stored value is replaced whenever it is greater than the new cell,
                            // so this mode ends with the smallest non-null value in the range: 5,
                            // null, 2, 8 gives 2.
                            if (max == null) { max = colvalues[j]; }
                            else if (max > colvalues[j]) { max = colvalues[j]; }
                        }
                    }
                    result[z] = max;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AekYV3g)
            {
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    double? min = null;
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        // Update row
                        if (colvalues[j] != null)
                        {
                            // The mirror of the previous mode: a stored value is replaced by any
                            // larger cell, so the largest non-null value is kept.
                            if (min == null) { min = colvalues[j]; }
                            else if (min < colvalues[j]) { min = colvalues[j]; }
                        }
                    }
                    result[z] = min;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.Ae7vk3vk)
            {
                for (int col = 0; col < numCols; col++)
                {

                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    // Counts non-null cells; zeros count and nulls do not. Unlike the sum, an
                    // all-null range gives 0 rather than null.
                    int total = 0;

                    // Iterate over start and stop
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        if (colvalues[j] != null)
                        {
                            total++;
                        }
                    }
                    result[z] = total;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AeJWwQ)
            {
                for (int col = 0; col < numCols; col++)
                {

                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    // Same non-null count as the previous mode, stored the same way.
                    int total = 0;

                    // Iterate over start and stop
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        if (colvalues[j] != null)
                        {
                            total++;
                        }
                    }
                    result[z] = total;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.Aex1x5gQ)
            {
                for (int col = 0; col < numCols; col++)
                {
                    int z = whvDW[col];
                    double?[] colvalues = ch1.AejYgQ[z];
                    // Distinct non-null values are collected with List.Contains, a linear scan, so
                    // the work grows with the square of the range length. 1, 1, 2, null gives 2.
                    List<double?> unique = new();

                    // Iterate over start and stop
                    for (int j = uKwTd; j < XLgfT; j++)
                    {
                        if (colvalues[j] is not null && !unique.Contains(colvalues[j]))
                        {
                            unique.Add(colvalues[j]);
                        }
                    }
                    result[z] = unique.Count;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }

            // If Summary Columns
            if (summary)
            {
                // Create new table
                aeTable newTable = new(this);
                // The new table holds every original row plus one summary slot. With 10 rows each
                // column gets 11 slots: by default the originals sit at 0-9 and the summary at 10.
                int dEqLi = rowCountI + 1;
                int dSJpv = 0;
                int k1JNv3H = dEqLi - 1;

                // Put the summary first
                if (colName == raldaDex.g[891])
                {
                    // When colName equals raldaDex.g[891], the summary goes to slot 0 and each
                    // original row shifts down by one.
                    dSJpv = 1;
                    k1JNv3H = 0;
                }

                // Process index columns
                bool dNnoS = true;
                foreach (int i in ch1.AexJGg.Keys)
                {
                    if (ch1.AexJGg[i] == 1)                 // If index column
                    {
                        string?[] x = ch1.AeXbx1k[i];
                        string?[] y = new string[dEqLi];
                        for (int j = 0; j < rowCountI; j++) { y[j + dSJpv] = x[j]; }
                        // Only the first index column met gets group in its summary slot; later
                        // index columns leave that slot null.
                        if (dNnoS)
                        {
                            y[k1JNv3H] = group;
                            dNnoS = false;
                        }
                        newTable.addColumn(y, ch1.AeKz7w7y(i));

                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.g[48];
                        }
                    }

                    // Process value columns
                    else if (ch1.AexJGg[i] == 2)             // If values column
                    {
                        double?[] x = ch1.AejYgQ[i];
                        double?[] y = new double?[dEqLi];
                        for (int j = 0; j < rowCountI; j++) { y[j + dSJpv] = x[j]; }
                        // Values columns get their aggregate, looked up by key in result, in the
                        // summary slot; the original values are copied unchanged around it.
                        y[k1JNv3H] = result[i];
                        newTable.addColumn(y, ch1.AeKz7w7y(i));

                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.g[48];
                        }
                    }

                    // Process date columns
                    else if (ch1.AexJGg[i] == 3)             // If date column
                    {
                        // Date columns copy their original dates and leave the summary slot null.
                        DateTime?[] x = ch1.Aex4bQv[i];
                        DateTime?[] y = new DateTime?[dEqLi];
                        for (int j = 0; j < rowCountI; j++) { y[j + dSJpv] = x[j]; }
                        newTable.addColumn(y, ch1.AeKz7w7y(i));

                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.g[48];
                        }
                    }

                    // Process any other columns types
                    else
                    {
                        // Any other type code goes to AeXZ3k0q with only ch1.AeKz7w7y(i) and no
                        // cell data.
                        newTable.AeXZ3k0q(ch1.AeKz7w7y(i));
                    }
                }
                // Replacing the dictionary entry makes the rebuilt table the current one.
                Ae3kJ6vk["ᴁ Current Table"] = newTable;
            }

            // If no summary columns, replace columns that were collapsed
            else
            {
                // Create new table
                aeTable newTable = new(this);
                // Only the kept rows kctoJ..gbMPg plus one summary slot go into the new table.
                // With 10 rows, num 3 and g[427], kctoJ = 3 and gbMPg = 10, giving 8 slots: rows
                // 3-9 at 0-6 and the summary at 7. With no range mode matched, both bounds are 10
                // and the table holds only the summary row.
                int dkEEP = gbMPg - kctoJ + 1;
                int wUK2f1 = 0;
                int kZnJu = dkEEP - 1;

                // Put the summary first
                if (colName == raldaDex.g[891])
                {
                    wUK2f1 = 1;
                    kZnJu = 0;
                }

                // Process index columns
                bool bRtqG = true;
                foreach (int i in ch1.AexJGg.Keys)
                {
                    if (ch1.AexJGg[i] == 1)                 // If index column
                    {
                        string?[] x = ch1.AeXbx1k[i];
                        string?[] y = new string[dkEEP];
                        // ff walks the destination slots and starts at 1 when the summary slot
                        // comes first, so copied rows never overwrite it.
                        int ff = wUK2f1;
                        for (int j = kctoJ; j < gbMPg; j++)
                        {
                            y[ff] = x[j];
                            ff++;
                        }
                        if (bRtqG)
                        {
                            // As in the summary layout, only the first index column carries group
                            // in the summary slot.
                            y[kZnJu] = group;
                            bRtqG = false;
                        }
                        newTable.addColumn(y, ch1.AeKz7w7y(i));

                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.g[48];
                        }
                    }

                    // Process value columns
                    else if (ch1.AexJGg[i] == 2)             // If values column
                    {
                        double?[] x = ch1.AejYgQ[i];
                        double?[] y = new double?[dkEEP];
                        int ff = wUK2f1;
                        for (int j = kctoJ; j < gbMPg; j++)
                        {
                            y[ff] = x[j];
                            ff++;
                        }
                        // Writing the aggregate after the copy loop puts it in the summary slot,
                        // whichever end that slot is at.
                        y[kZnJu] = result[i];
                        newTable.addColumn(y, ch1.AeKz7w7y(i));

                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.g[48];
                        }
                    }

                    // Process date columns
                    else if (ch1.AexJGg[i] == 3)             // If date column
                    {
                        // Date columns keep only the kept rows, and their summary slot stays null.
                        DateTime?[] x = ch1.Aex4bQv[i];
                        DateTime?[] y = new DateTime?[dkEEP];
                        int ff = wUK2f1;
                        for (int j = kctoJ; j < gbMPg; j++)
                        {
                            y[ff] = x[j];
                            ff++;
                        }
                        newTable.addColumn(y, ch1.AeKz7w7y(i));

                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.g[48];
                        }
                    }

                    // Process other column types
                    else
                    {
                        newTable.AeXZ3k0q(ch1.AeKz7w7y(i));
                    }
                }
                // The rebuilt table, shorter than the original by the aggregated rows, replaces
                // the current one.
                Ae3kJ6vk["ᴁ Current Table"] = newTable;
            }
        }
        #endregion

        #region Collapse Columns
        else
        {

            // In this direction num is clamped to the number of values columns, and every bound
            // below is a position in whvDW rather than a row.
            num = num > numCols ? numCols : num;

            // Same range scheme as for rows. With 5 values columns and num 2, g[427] aggregates
            // positions 0-1 and keeps 2-4, g[430] aggregates 3-4 and keeps 0-2, g[889] aggregates
            // 2-4 and keeps 0-1, and g[890] aggregates 0-2 and keeps 3-4.
            int uKwTd = 0;
            int XLgfT = numCols;
            int kctoJ = numCols;
            int gbMPg = numCols;

            if (range.StartsWith(raldaDex.g[427]))
            {
                XLgfT = num;
                kctoJ = num;
            }
            else if (range.StartsWith(raldaDex.g[430]))
            {
                uKwTd = numCols - num;
                kctoJ = 0;
                gbMPg = numCols - num;
            }
            else if (range.StartsWith(raldaDex.g[889]))
            {
                uKwTd = num;
                kctoJ = 0;
                gbMPg = num;
            }
            else if (range.StartsWith(raldaDex.g[890]))
            {
                XLgfT = numCols - num;
                kctoJ = XLgfT;
            }

            // resultRow gets one aggregate per row, computed across the values columns in the
            // range; rows whose cells give no usable value stay null.
            var resultRow = new double?[rowCountI];

            if (useMath == AejbqX.Aexq6zb)
            {
                for (int row = 0; row < rowCountI; row++)
                {
                    // Scans columns left to right and stops at the first cell of the row that is
                    // neither null nor zero.
                    for (int col = uKwTd; col < XLgfT; col++)
                    {
                        int q = whvDW[col];
                        var y = ch1.AejYgQ[q];
                        if (y[row] != null && y[row] != 0)
                        {
                            resultRow[row] = y[row];
                            break;
                        }
                    }
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AeX8xGv)
            {
                for (int row = 0; row < rowCountI; row++)
                {
                    // Without the break the last such cell in the row wins.
                    for (int col = uKwTd; col < XLgfT; col++)
                    {
                        int q = whvDW[col];
                        var y = ch1.AejYgQ[q];
                        if (y[row] != null && y[row] != 0)
                        {
                            resultRow[row] = y[row];
                        }
                    }
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AevkVB)
            {
                for (int row = 0; row < rowCountI; row++)
                {
                    // Takes the row's cell from the first column in the range as it is, null
                    // included.
                    int col = uKwTd;
                    int q = whvDW[col];
                    var y = ch1.AejYgQ[q];
                    resultRow[row] = y[row];

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AevYKV)
            {
                for (int row = 0; row < rowCountI; row++)
                {
                    // Takes the row's cell from the last column in the range, position XLgfT - 1.
                    int col = XLgfT - 1;
                    int q = whvDW[col];
                    var y = ch1.AejYgQ[q];
                    resultRow[row] = y[row];

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AeBZ8zK)
            {
                // Sum, mean, smallest, largest and counts loop over columns on the outside and
                // rows on the inside, building up in resultRow. A row stays null until its first
                // non-null cell.
                for (int col = uKwTd; col < XLgfT; col++)
                {
                    int q = whvDW[col];
                    var y = ch1.AejYgQ[q];

                    for (int row = 0; row < rowCountI; row++)
                    {
                        if (y[row] != null)
                        {
                            if (resultRow[row] == null) { resultRow[row] = y[row]; }
                            else { resultRow[row] = resultRow[row] + y[row]; }
                        }
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.Ae7kY5vj)
            {
                // counts holds, per row, how many non-null cells went into the sum, so the
                // division below ignores nulls.
                int[] counts = new int[rowCountI];

                for (int col = uKwTd; col < XLgfT; col++)
                {
                    int q = whvDW[col];
                    var y = ch1.AejYgQ[q];

                    for (int row = 0; row < rowCountI; row++)
                    {
                        if (y[row] != null)
                        {
                            if (resultRow[row] == null) { resultRow[row] = y[row]; }
                            else { resultRow[row] = resultRow[row] + y[row]; }
                            counts[row]++;
                        }
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }

                // Calculate Mean
                for (int row = 0; row < rowCountI; row++)
                {
                    // Rows with no values keep null and are not divided.
                    if (resultRow[row] != null && counts[row] > 0)
                    {
                        resultRow[row] = resultRow[row] / counts[row];
                    }
                }
            }
            else if (useMath == AejbqX.Aev0qJB)
            {
                for (int row = 0; row < rowCountI; row++)
                {
                    // Median, quartiles and distinct counts first gather the row's cells from
                    // every column in the range, so they loop over rows on the outside; sorting
                    // makes the column order irrelevant.
                    List<double?> x = new List<double?>();

                    for (int col = uKwTd; col < XLgfT; col++)
                    {
                        int q = whvDW[col];
                        double? y = ch1.AejYgQ[q][row];

                        if (y is not null)
                            x.Add(y);
                    }

                    x.Sort();

                    // Calc Median
                    if (x.Count > 1)
                    {
                        if (x.Count % 2 == 0)
                        {
                            int med = (x.Count / 2) - 1;
                            // Two middle values are averaged for an even count: cells 2, 8, 4, 6
                            // sort to 2, 4, 6, 8 and give (4 + 6) / 2 = 5.
                            resultRow[row] = (x[med] + x[med + 1]) / 2;
                        }
                        else
                        {
                            int med = x.Count / 2;
                            resultRow[row] = x[med];
                        }
                    }
                    else if (x.Count == 1)
                    {
                        resultRow[row] = x[0];
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AebZzZ)
            {
                for (int row = 0; row < rowCountI; row++)
                {
                    List<double> x = new List<double>();

                    for (int col = uKwTd; col < XLgfT; col++)
                    {
                        int q = whvDW[col];
                        double? y = ch1.AejYgQ[q][row];

                        if (y is not null)
                            x.Add((double)y);
                    }

                    x.Sort();

                    if (x.Count > 2)
                    {
                        // The row-wise Q1 rule applied to one row's cells. Four values give qPos =
                        // 6 / 4 - 1 = 0 and a = 2 / 4 = 0.5, the midpoint of x[0] and x[1].
                        int qPos = ((x.Count + 2) / 4) - 1;
                        double q1Gap = (x[qPos + 1] - x[qPos]);
                        double ab = (double)(x.Count + 2) % 4;
                        double a = ab / 4;

                        resultRow[row] = x[qPos] + (a * q1Gap);
                    }
                    else if (x.Count > 0)
                    {
                        resultRow[row] = x[0];
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }

            else if (useMath == AejbqX.AeB7zZq)
            {
                for (int row = 0; row < rowCountI; row++)
                {
                    List<double> x = new List<double>();

                    for (int col = uKwTd; col < XLgfT; col++)
                    {
                        int q = whvDW[col];
                        double? y = ch1.AejYgQ[q][row];

                        if (y is not null)
                            x.Add((double)y);
                    }

                    x.Sort();

                    if (x.Count > 2)
                    {
                        // Uses the same arithmetic as the row-wise Q3, with the position and the
                        // fraction from 3 * Count + 2.
                        int qPos = ((3 * x.Count + 2) / 4) - 1;
                        double q3Gap = (x[qPos + 1] - x[qPos]);
                        double ab = (double)(3 * x.Count + 2) % 4;
                        double a = ab / 4;

                        resultRow[row] = x[qPos] + (a * q3Gap);
                    }
                    else if (x.Count > 1)
                    {
                        // Two values give the larger one as Q3.
                        resultRow[row] = x[1];
                    }
                    else if (x.Count > 0)
                    {
                        resultRow[row] = x[0];
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }

            else if (useMath == AejbqX.Ae7kyb4z)
            {
                for (int col = uKwTd; col < XLgfT; col++)
                {
                    int q = whvDW[col];
                    var y = ch1.AejYgQ[q];

                    for (int row = 0; row < rowCountI; row++)
                    {
                        if (y[row] != null)
                        {
                            // As in the row direction, this mode keeps the smaller cell and the
                            // next mode keeps the larger.
                            if (resultRow[row] == null) { resultRow[row] = y[row]; }
                            else if (resultRow[row] > y[row]) { resultRow[row] = y[row]; }
                        }
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.AekYV3g)
            {
                for (int col = uKwTd; col < XLgfT; col++)
                {
                    int q = whvDW[col];
                    var y = ch1.AejYgQ[q];

                    for (int row = 0; row < rowCountI; row++)
                    {
                        if (y[row] != null)
                        {
                            if (resultRow[row] == null) { resultRow[row] = y[row]; }
                            else if (resultRow[row] < y[row]) { resultRow[row] = y[row]; }
                        }
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.Ae7vk3vk)
            {
                for (int col = uKwTd; col < XLgfT; col++)
                {
                    int q = whvDW[col];
                    var y = ch1.AejYgQ[q];

                    for (int row = 0; row < rowCountI; row++)
                    {
                        // Each row is set to 0 on the first column of the range, so counting
                        // starts from 0 instead of null; an empty range leaves the row null.
                        if (col == uKwTd) resultRow[row] = 0;
                        if (y[row] != null)
                        {
                            resultRow[row] = resultRow[row] + 1;
                        }
                    }
                }
            }
            else if (useMath == AejbqX.AeJWwQ)
            {
                for (int col = uKwTd; col < XLgfT; col++)
                {
                    int q = whvDW[col];
                    var y = ch1.AejYgQ[q];

                    for (int row = 0; row < rowCountI; row++)
                    {
                        // Same reset-then-count rule as the previous mode, with a cancellation
                        // check after each column.
                        if (col == uKwTd) resultRow[row] = 0;
                        if (y[row] != null)
                        {
                            resultRow[row] = resultRow[row] + 1;
                        }
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (useMath == AejbqX.Aex1x5gQ)
            {
                for (int row = 0; row < rowCountI; row++)
                {
                    List<double?> unique = new List<double?>();

                    for (int col = uKwTd; col < XLgfT; col++)
                    {
                        int q = whvDW[col];
                        var y = ch1.AejYgQ[q];

                        // Equal values in different columns of the same row count once.
                        if (y[row] != null && !unique.Contains(y[row]))
                        {
                            unique.Add(y[row]);
                        }
                    }

                    resultRow[row] = unique.Count;

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }

            if (summary)
            {
                // With summary on, the existing table is extended in place rather than rebuilt.
                // AeX5k8v8b is called with the key of the first values column when colName equals
                // raldaDex.g[891] and at least one values column exists. Otherwise the result is
                // appended through addColumn, with group passed as its second argument.
                if (colName == raldaDex.g[891] && numCols > 0)
                {
                    int insertAfterSeq = whvDW[0];
                    ch1.AeX5k8v8b(insertAfterSeq, resultRow, group);
                }
                else
                {
                    ch1.addColumn(resultRow, group);
                }
                // Assigning the same object back keeps the key pointing at the extended table.
                Ae3kJ6vk["ᴁ Current Table"] = ch1;
            }
            else
            {
                aeTable nochart_table = new(this);
                // toI3QgC and lxalkZR turn the kept position range kctoJ..gbMPg into an inclusive
                // range of column keys. With no kept columns (kctoJ equal to numCols, or gbMPg
                // equal to 0), the defaults make the test below fail for every key below the
                // table's column count.
                int toI3QgC = ch1.AeJVy7y.Count;
                int lxalkZR = ch1.AeJVy7y.Count;
                // With values column keys 2, 4, 6, 8, 9, g[427] and num 2, kctoJ = 2 and gbMPg =
                // 5, so the bounds become keys 6 and 9 and the columns keyed 6, 8 and 9 are kept.
                if (kctoJ < numCols) { toI3QgC = whvDW[kctoJ]; }
                if (gbMPg > 0) { lxalkZR = whvDW[gbMPg - 1]; } else { lxalkZR = -1; }
                bool gytt = true;

                foreach (int i in ch1.AexJGg.Keys)
                {
                    if (ch1.AexJGg[i] == 1)
                    {
                        nochart_table.addColumn(ch1.AeXbx1k[i], ch1.AeKz7w7y(i));
                    }
                    else if (ch1.AexJGg[i] == 2)
                    {
                        // When colName equals raldaDex.g[891], the result column is placed just
                        // before the first values column met, whether or not that column is kept.
                        if (gytt && colName == raldaDex.g[891])
                        {
                            nochart_table.addColumn(resultRow, group);
                            gytt = false;
                        }
                        // The test compares keys, so it selects the kept positions only while
                        // values column keys rise in enumeration order.
                        if (i >= toI3QgC && i <= lxalkZR)
                        {
                            nochart_table.addColumn(ch1.AejYgQ[i], ch1.AeKz7w7y(i));
                        }
                    }
                    else if (ch1.AexJGg[i] == 3)
                    {
                        // Index and date columns are carried over whole; only values columns
                        // outside the kept range are dropped.
                        nochart_table.addColumn(ch1.Aex4bQv[i], ch1.AeKz7w7y(i));
                    }
                    else
                    {
                        nochart_table.AeXZ3k0q(ch1.AeKz7w7y(i));
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }

                }
                // In every other case the result column is appended after all carried columns.
                if (colName != raldaDex.g[891])
                {
                    nochart_table.addColumn(resultRow, group);
                }
                Ae3kJ6vk["ᴁ Current Table"] = nochart_table;
            }
        }
        #endregion

        // Reaching here means the table under the shared key has been replaced or extended.
        return null;
    }
}
