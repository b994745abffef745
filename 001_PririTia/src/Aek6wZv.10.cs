/*
 * Summarises the numeric columns of the table stored under "ᴁ Current Table" in Aek3x1gV and
 * writes the result back into that entry as one extra row or one extra column. AeXv2zb reads its
 * options by passing entries of raldaDex.g to Aex5w1b7y, AeX3zqY, AeJ0qgJ and Ae3qq6vg. It then
 * sorts the table's columns by their codes in Aex1kqV: 1 for string arrays in AexY4v6q, 2 for
 * Double? arrays in Ae0j2g9zz and 3 for DateTime? arrays in Ae7x2yXJ. One branch reduces a window
 * of rows of each numeric column to one value per column; the other reduces a window of numeric
 * columns to one value per row. The Aejyq0v value picks the reduction, and add_column decides
 * whether all existing data is kept beside the summary or only the data outside the window. The
 * method returns null when it has finished and raldaDex.g[48] as soon as a check finds cts
 * cancelled.
 */
#pragma warning disable CS1998, CS0108, CA1707, CA1806, CA1865, CA2000, CA2016
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Linq;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns a status string rather than a table: null on completion, raldaDex.g[48] on
        /// cancellation. The result is written into Aek3x1gV, so callers must read that entry
        /// afterwards to see it.
        /// </summary>
        private async Task<string?> AeXv2zb(string p, System.Threading.CancellationTokenSource cts)
        {
            // Creates an empty aeTable under the key when none exists, so the TryGetValue further
            // down finds a table even when nothing was stored before this call.
            if (!(Aek3x1gV.ContainsKey("ᴁ Current Table"))) {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            string summary_type = Aex5w1b7y(raldaDex.g[894]);
            // The ?? fallback keeps summary_params non-null, so each StartsWith test below can run
            // on it.
            string summary_params = Aex5w1b7y(raldaDex.g[895]) ?? string.Empty;
            // Clamped below to the row count in the row branch and to the number of numeric
            // columns in the column branch.
            int window_size = AeX3zqY(raldaDex.g[893]);
            // win_sum_type picks the reduction. A value that matches none of the branches below
            // leaves every entry of varSummaries null, and the table is still rebuilt around those
            // nulls.
            Aejyq0v win_sum_type = AeJ0qgJ(Aex5w1b7y(raldaDex.g[677]));
            string new_type = Aex5w1b7y(raldaDex.g[896]);
            string new_col_name = Aex5w1b7y(raldaDex.g[675]);
            // add_column chooses between keeping every existing row or column and keeping only
            // those outside the summarised window.
            bool add_column = Ae3qq6vg(raldaDex.g[897]);
            if (Aek3x1gV != null)
            {
                aeTable pg_old;
                bool gotOldTab = Aek3x1gV.TryGetValue("ᴁ Current Table", out pg_old);
                if (gotOldTab)
                {
                    // AeKk5zj is used as the length of every column array: loops read indices 0 to
                    // n_cols - 1 of each column, and the column branch sizes varSummaries to one
                    // slot per index. Despite its name, n_cols counts rows.
                    int n_cols = pg_old.AeKk5zj;
                    // -1 marks "not found yet", so the first matching key wins and later keys with
                    // the same code are ignored.
                    int global_acol_idx = -1;
                    int global_dcol_idx = -1;
                    // Scans keys in Aex1kqV's enumeration order. Because of the else-if, a key is
                    // tested against code 1 only when it is not a code-0 column.
                    foreach (int m in pg_old.Aex1kqV.Keys) {
                        if (pg_old.Aex1kqV[m] == 0 && global_acol_idx < 0) {
                            global_acol_idx = m;
                        } else if (pg_old.Aex1kqV[m] == 1 && global_dcol_idx < 0) {
                            global_dcol_idx = m;
                        }
                    }
                    // Ae5x4k0bk is called only when there is a code-0 column and no code-1 column.
                    // It gets that column's index and a string array of row-count length whose
                    // entries are all null. Later steps write new_col_name only into a column
                    // whose code is 1.
                    if (global_dcol_idx == -1 && global_acol_idx > -1) {
                        pg_old.Ae5x4k0bk(global_acol_idx, new string[pg_old.AeKk5zj]);
                    }
                    // Collects the indices of code-2 columns in key order. Positions in this list,
                    // not table indices, are what the column branch's window counts, and
                    // var_cols[v] translates one into the other.
                    var var_cols = new List<int>();
                    foreach (int n in pg_old.Aex1kqV.Keys) {
                        if (pg_old.Aex1kqV[n] == 2) {
                            var_cols.Add(n);
                        }
                    }
                    int n_var_cols = var_cols.Count();
                    // Checked once before any summary is built. This is the only cancellation exit
                    // that yields first; the later checks inside the loops return synchronously.
                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return raldaDex.g[48];
                    }
                    // Ranges here are half-open. The defaults summarise rows [0, n_cols) and keep
                    // the empty range [n_cols, n_cols), and the row branch below resets the same
                    // values before applying a prefix.
                    int summary_start_row = 0;
                    int summary_end_row = n_cols;
                    int modify_col_start_row = n_cols;
                    int modify_col_end_row = n_cols;
                    // Row branch: each numeric column is reduced over a window of rows to one
                    // value. That value is stored in varSummaries at the column's table index.
                    if (summary_type == raldaDex.g[898])
                    {
                        // Clamping keeps window_size no larger than the row count, so n_cols -
                        // window_size cannot go below zero in the prefix cases.
                        if (window_size > n_cols) { window_size = n_cols; };
                        summary_start_row = 0;
                        summary_end_row = n_cols;
                        modify_col_start_row = n_cols;
                        modify_col_end_row = n_cols;
                        // Each prefix splits the rows into a summarised part and a kept part. For
                        // n_cols = 10 and window_size = 3: g[430] summarises rows 0-2 and keeps
                        // 3-9; g[433] summarises 7-9 and keeps 0-6; g[899] summarises 3-9 and
                        // keeps 0-2; g[900] summarises 0-6 and keeps 7-9. With no prefix match,
                        // all ten rows are summarised and none are kept.
                        if (summary_params.StartsWith(raldaDex.g[430]))
                        {
                            summary_end_row = window_size;
                            modify_col_start_row = window_size;
                        }
                        else if (summary_params.StartsWith(raldaDex.g[433]))
                        {
                            summary_start_row = n_cols - window_size;
                            modify_col_start_row = 0;
                            modify_col_end_row = n_cols - window_size;
                        }
                        else if (summary_params.StartsWith(raldaDex.g[899]))
                        {
                            summary_start_row = window_size;
                            modify_col_start_row = 0;
                            modify_col_end_row = window_size;
                        }
                        else if (summary_params.StartsWith(raldaDex.g[900]))
                        {
                            summary_end_row = n_cols - window_size;
                            modify_col_start_row = summary_end_row;
                        }
                        // Indexed by table column index, not by position in var_cols, so every
                        // code-2 key must be below Ae5jBY2g.Count. Slots for non-numeric columns
                        // stay null.
                        Double?[] varSummaries = new Double?[pg_old.Ae5jBY2g.Count];
                        // First value in the window that is neither null nor zero, found scanning
                        // forward; null if there is none. Example: {null, 0, 5, 7} gives 5.
                        if (win_sum_type == Aejyq0v.AeXJ3jj)
                        {
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                Double? v_col_win = null;

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (v_col_arr[l] != 0)
                                        {
                                            v_col_win = v_col_arr[l];
                                            // The break stops at the first qualifying row, which
                                            // makes this first-value branch differ from the next
                                            // one.
                                            break;
                                        }
                                    }
                                }
                                varSummaries[v_col_idx] = v_col_win;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeX8v9qj)
                        {
                            // Same test as the previous branch but without a break, so later
                            // qualifying values overwrite earlier ones and the result is the last
                            // one. Example: {null, 0, 5, 7} gives 7.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                Double? v_col_win = null;
                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (v_col_arr[l] != 0)
                                        {
                                            v_col_win = v_col_arr[l];
                                        }
                                    }
                                }
                                varSummaries[v_col_idx] = v_col_win;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeVB5qV)
                        {
                            // Takes the value at the first row of the window, which may itself be
                            // null. The guard keeps v_col_arr unread when the window is empty, as
                            // with window_size 0 under g[430].
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                varSummaries[v_col_idx] = (summary_start_row < summary_end_row) ? v_col_arr[summary_start_row] : null;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae5vgZx)
                        {
                            // Takes the value at the last row of the window, summary_end_row - 1,
                            // under the same empty-window guard.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                varSummaries[v_col_idx] = (summary_start_row < summary_end_row) ? v_col_arr[summary_end_row - 1] : null;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeBQ9bk)
                        {
                            // Sum of the non-null values, with nulls skipped. The result stays
                            // null rather than 0 when the window holds no values. Example: {2,
                            // null, 4} gives 6.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                Double? v_col_win = null;

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (v_col_win == null)
                                        {
                                            v_col_win = v_col_arr[l];
                                        }
                                        else
                                        {
                                            v_col_win = v_col_win + v_col_arr[l];
                                        }
                                    }
                                }

                                varSummaries[v_col_idx] = v_col_win;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae8kG7zz)
                        {
                            // Mean of the non-null values: the sum is divided by their count, not
                            // by the window length. Example: {2, null, 4} gives 6 / 2 = 3.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                Double? v_col_win = null;
                                int v_col_n = 0;

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (v_col_win == null)
                                        {
                                            v_col_win = v_col_arr[l];
                                        }
                                        else
                                        {
                                            v_col_win = v_col_win + v_col_arr[l];
                                        }
                                        v_col_n = v_col_n + 1;
                                    }
                                }
                                // v_col_win is non-null only after a value was added, so v_col_n
                                // is then at least 1. An all-null window leaves the slot null.
                                if ((v_col_win != null) && (v_col_n > 0))
                                {
                                    varSummaries[v_col_idx] = v_col_win / v_col_n;
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae5v4jW1q)
                        {
                            // Median of the non-null values in the window, taken from a sorted
                            // list.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                List<Double?> vv_val_li = new List<double?>();
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    Double? l_val = v_col_arr[l];
                                    if (l_val != null)
                                    {
                                        vv_val_li.Add(l_val);
                                    }
                                }
                                vv_val_li.Sort();

                                // Even count: the mean of the two middle values, so [1, 3, 5, 9]
                                // gives ll = 1 and (3 + 5) / 2 = 4. Odd count: the middle value,
                                // so five values give index 2. A single value is used as is, and
                                // an empty list leaves null.
                                if (vv_val_li.Count > 1)
                                {
                                    if (vv_val_li.Count % 2 == 0)
                                    {
                                        int ll = (vv_val_li.Count / 2) - 1;
                                        varSummaries[v_col_idx] = (vv_val_li[ll] + vv_val_li[ll + 1]) / 2;
                                    }
                                    else
                                    {
                                        int ll = (vv_val_li.Count / 2);
                                        varSummaries[v_col_idx] = vv_val_li[ll];
                                    }
                                }
                                else if (vv_val_li.Count > 0)
                                {
                                    varSummaries[v_col_idx] = vv_val_li[0];
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae7bqv9g)
                        {
                            // Lower quartile of the window's non-null values, converted to plain
                            // doubles and sorted.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                List<double> col_nums = new List<double>();
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    Double? nxtN = v_col_arr[l];
                                    if (nxtN != null)
                                    {
                                        col_nums.Add(nxtN.Value);
                                    }
                                }
                                col_nums.Sort();

                                // p25Raw = (Count + 2) / 4 - 1 with integer division, and the
                                // fraction is ((Count + 2) % 4) / 4. For 5 values the index is 0
                                // and the fraction 0.75, giving x0 + 0.75 * (x1 - x0). For 3
                                // values the index is 0 and the fraction 0.25. For 6 values the
                                // index is 1 and the fraction 0, giving x1. Count > 2 keeps p25Raw
                                // + 1 in range.
                                if (col_nums.Count > 2)
                                {
                                    int p25Raw = ((col_nums.Count + 2) / 4) - 1;
                                    double p25SpacingNext = col_nums[p25Raw + 1] - col_nums[p25Raw];
                                    double p25Spacing = Convert.ToDouble((col_nums.Count + 2) % 4) / 4;
                                    varSummaries[v_col_idx] = (col_nums[p25Raw]) + (p25Spacing * p25SpacingNext);
                                }
                                else if (col_nums.Count > 0)
                                {
                                    // With one or two values the smallest is used.
                                    varSummaries[v_col_idx] = col_nums[0];
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae0b5qb8z)
                        {
                            // Gathers and sorts the window's non-null values in the same way as
                            // the lower-quartile branch before the upper quartile is taken.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                List<double> col_nums = new List<double>();
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    Double? nxtN = v_col_arr[l];
                                    if (nxtN != null)
                                    {
                                        col_nums.Add(nxtN.Value);
                                    }
                                }
                                col_nums.Sort();

                                if (col_nums.Count > 2)
                                {
                                    // Upper quartile on the same scheme. For 5 values, p75Raw = 17
                                    // / 4 - 1 = 3 and the fraction is 0.25, giving x3 + 0.25 * (x4
                                    // - x3). For 4 values the index is 2 and the fraction 0.5. The
                                    // Count > 2 guard keeps p75Raw + 1 at most Count - 1. With 2
                                    // values the larger is used, with 1 that value.
                                    int p75Raw = ((3 * col_nums.Count + 2) / 4) - 1;
                                    double p75SpacingNext = col_nums[p75Raw + 1] - col_nums[p75Raw];
                                    double p75Spacing = Convert.ToDouble((3 * col_nums.Count + 2) % 4) / 4;
                                    varSummaries[v_col_idx] = (col_nums[p75Raw]) + (p75Spacing * p75SpacingNext);
                                }
                                else if (col_nums.Count > 1)
                                {
                                    varSummaries[v_col_idx] = col_nums[1];
                                }
                                else if (col_nums.Count > 0)
                                {
                                    varSummaries[v_col_idx] = col_nums[0];
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae1kgzW)
                        {
                            // The running value is replaced whenever it is greater than the next
                            // value, so v_col_max ends as the smallest non-null value in the
                            // window, or null if there is none. Example: {4, null, 2, 9} gives 2.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                Double? v_col_max = null;

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (v_col_max == null)
                                        {
                                            v_col_max = v_col_arr[l];
                                        }
                                        else
                                        {
                                            if ((v_col_max > v_col_arr[l]) && (v_col_max != null) && (v_col_arr[l] != null))
                                            {
                                                v_col_max = v_col_arr[l];
                                            }
                                        }
                                    }
                                }
                                varSummaries[v_col_idx] = v_col_max;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AekgZY)
                        {
                            // The running value is replaced whenever it is less than the next
                            // value, so v_col_min ends as the largest non-null value in the
                            // window. Example: {4, null, 2, 9} gives 9.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                Double? v_col_min = null;

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (v_col_min == null)
                                        {
                                            v_col_min = v_col_arr[l];
                                        }
                                        else
                                        {
                                            if ((v_col_min < v_col_arr[l]) && (v_col_min != null) && (v_col_arr[l] != null))
                                            {
                                                v_col_min = v_col_arr[l];
                                            }
                                        }
                                    }
                                }
                                varSummaries[v_col_idx] = v_col_min;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }

                        }
                        else if (win_sum_type == Aejyq0v.AeVBQx)
                        {
                            // Counts the non-null values, zeros included, and stores the count as
                            // a double. An all-null window gives 0 rather than null. Example: {1,
                            // null, 0} gives 2.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                int v_col_count = 0;

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        v_col_count++;
                                    }
                                }
                                varSummaries[v_col_idx] = v_col_count;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae8jg0g1j)
                        {
                            // Counts non-null values in exactly the same way as the previous
                            // branch.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                int v_col_count = 0;

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        v_col_count++;
                                    }
                                }
                                varSummaries[v_col_idx] = v_col_count;
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeXvZ0w)
                        {
                            // Number of distinct non-null values. Uniqueness is checked with
                            // List.Contains, so time grows with the square of the window length.
                            // Example: {3, 3, null, 5} gives 2.
                            for (int v = 0; v < n_var_cols; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                List<Double?> v_vls_li = new List<double?>();

                                for (int l = summary_start_row; l < summary_end_row; l++)
                                {
                                    Double? l_vl = v_col_arr[l];
                                    if ((l_vl != null) && (!v_vls_li.Contains(l_vl)))
                                    {
                                        v_vls_li.Add(l_vl);
                                    }
                                }
                                varSummaries[v_col_idx] = v_vls_li.Count();
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        // Keeps every row: a new table is built in which each string, numeric and
                        // date column gains one extra slot for the summary. pg_old is only read
                        // here.
                        if (add_column)
                        {
                            aeTable pg_gc = new aeTable(this);
                            // Example with n_cols = 4: arrays have length 5. By default the old
                            // rows go to 0-3 and the summary slot is index 4. Under g[901] the
                            // summary slot is index 0 and the old rows move to 1-4.
                            int old_name_col_idx = n_cols + 1;
                            int old_name_col_idx_new = 0;
                            int new_col_idx = old_name_col_idx - 1;
                            if (new_type == raldaDex.g[901])
                            {
                                old_name_col_idx_new = 1;
                                new_col_idx = 0;
                            }
                            // Only the first code-1 column in key order receives new_col_name in
                            // the summary slot. Later string columns and all date columns leave
                            // that slot null.
                            bool is_new_first_col = true;
                            foreach (int n in pg_old.Aex1kqV.Keys)
                            {
                                if (pg_old.Aex1kqV[n] == 1)
                                {
                                    string[] v_col_arr = pg_old.AexY4v6q[n];
                                    string[] u_col_arr = new string[old_name_col_idx];
                                    for (int j = 0; j < n_cols; j++)
                                    {
                                        u_col_arr[j + old_name_col_idx_new] = v_col_arr[j];
                                    }
                                    if (is_new_first_col)
                                    {
                                        u_col_arr[new_col_idx] = new_col_name;
                                        is_new_first_col = false;
                                    }
                                    // AeKJ2jk(n) supplies the value passed in the position where
                                    // new_col_name goes elsewhere, so each copied column keeps the
                                    // label it had in pg_old.
                                    pg_gc.addColumn(u_col_arr, pg_old.AeKJ2jk(n));
                                    if (cts.IsCancellationRequested)
                                    {
                                        return raldaDex.g[48];
                                    }
                                }
                                else if (pg_old.Aex1kqV[n] == 2)
                                {
                                    Double?[] v_col_arr = pg_old.Ae0j2g9zz[n];
                                    Double?[] u_col_arr = new Double?[old_name_col_idx];
                                    for (int j = 0; j < n_cols; j++)
                                    {
                                        u_col_arr[j + old_name_col_idx_new] = v_col_arr[j];
                                    }
                                    // Each numeric column gets the summary computed for its own
                                    // table index.
                                    u_col_arr[new_col_idx] = varSummaries[n];
                                    pg_gc.addColumn(u_col_arr, pg_old.AeKJ2jk(n));
                                    if (cts.IsCancellationRequested)
                                    {
                                        return raldaDex.g[48];
                                    }
                                }
                                else if (pg_old.Aex1kqV[n] == 3)
                                {
                                    // Date columns are shifted like the others, and their summary
                                    // slot stays null.
                                    DateTime?[] v_col_arr = pg_old.Ae7x2yXJ[n];
                                    DateTime?[] u_col_arr = new DateTime?[old_name_col_idx];
                                    for (int j = 0; j < n_cols; j++)
                                    {
                                        u_col_arr[j + old_name_col_idx_new] = v_col_arr[j];
                                    }
                                    pg_gc.addColumn(u_col_arr, pg_old.AeKJ2jk(n));
                                    if (cts.IsCancellationRequested)
                                    {
                                        return raldaDex.g[48];
                                    }
                                }
                                else
                                {
                                    // Any other code, code 0 included, is passed to Ae0x5qvx with
                                    // only its label and no data array.
                                    pg_gc.Ae0x5qvx(pg_old.AeKJ2jk(n));
                                }
                            }
                            // The stored table is replaced only after all columns are built, so a
                            // cancellation inside the loop leaves the entry pointing at pg_old.
                            Aek3x1gV["ᴁ Current Table"] = pg_gc;
                        }
                        else
                        {
                            // Collapses the summarised rows into a single row: the new table holds
                            // only the kept range plus one summary slot.
                            aeTable pg_gc = new aeTable(this);
                            // Example with n_cols = 10, window_size = 3 and g[430]: rows 3-9 are
                            // kept, so arrays have length 8. The summary goes to index 7, or to
                            // index 0 with the kept rows at 1-7 under g[901]. With no prefix match
                            // the kept range is empty, and each array holds only the summary slot.
                            int old_name_col_idx = modify_col_end_row - modify_col_start_row + 1;
                            int old_name_col_idx_new = 0;
                            int new_col_idx = old_name_col_idx - 1;
                            if (new_type == raldaDex.g[901])
                            {
                                old_name_col_idx_new = 1;
                                new_col_idx = 0;
                            }
                            bool is_new_first_col = true;
                            foreach (int n in pg_old.Aex1kqV.Keys)
                            {
                                if (pg_old.Aex1kqV[n] == 1)
                                {
                                    string[] v_col_arr = pg_old.AexY4v6q[n];
                                    string[] u_col_arr = new string[old_name_col_idx];
                                    // new_col_idx0 is the write position in the output array. It
                                    // starts at the offset, which is 1 when the summary comes
                                    // first, and advances once per kept row.
                                    int new_col_idx0 = old_name_col_idx_new;
                                    for (int j = modify_col_start_row; j < modify_col_end_row; j++)
                                    {
                                        u_col_arr[new_col_idx0] = v_col_arr[j];
                                        new_col_idx0++;
                                    }
                                    if (is_new_first_col)
                                    {
                                        u_col_arr[new_col_idx] = new_col_name;
                                        is_new_first_col = false;
                                    }
                                    pg_gc.addColumn(u_col_arr, pg_old.AeKJ2jk(n));
                                    if (cts.IsCancellationRequested)
                                    {
                                        return raldaDex.g[48];
                                    }
                                }
                                else if (pg_old.Aex1kqV[n] == 2)
                                {
                                    Double?[] v_col_arr = pg_old.Ae0j2g9zz[n];
                                    Double?[] u_col_arr = new Double?[old_name_col_idx];
                                    int new_col_idx0 = old_name_col_idx_new;
                                    for (int j = modify_col_start_row; j < modify_col_end_row; j++)
                                    {
                                        u_col_arr[new_col_idx0] = v_col_arr[j];
                                        new_col_idx0++;
                                    }
                                    // The summary slot is written after the copy loop, at the end
                                    // or at index 0.
                                    u_col_arr[new_col_idx] = varSummaries[n];
                                    pg_gc.addColumn(u_col_arr, pg_old.AeKJ2jk(n));
                                    if (cts.IsCancellationRequested)
                                    {
                                        return raldaDex.g[48];
                                    }
                                }
                                else if (pg_old.Aex1kqV[n] == 3)
                                {
                                    DateTime?[] v_col_arr = pg_old.Ae7x2yXJ[n];
                                    // Date columns keep only the kept rows, and their summary slot
                                    // stays null.
                                    DateTime?[] u_col_arr = new DateTime?[old_name_col_idx];
                                    int new_col_idx0 = old_name_col_idx_new;
                                    for (int j = modify_col_start_row; j < modify_col_end_row; j++)
                                    {
                                        u_col_arr[new_col_idx0] = v_col_arr[j];
                                        new_col_idx0++;
                                    }
                                    pg_gc.addColumn(u_col_arr, pg_old.AeKJ2jk(n));
                                    if (cts.IsCancellationRequested)
                                    {
                                        return raldaDex.g[48];
                                    }
                                }
                                else
                                {
                                    pg_gc.Ae0x5qvx(pg_old.AeKJ2jk(n));
                                }
                            }
                            Aek3x1gV["ᴁ Current Table"] = pg_gc;
                        }
                    }
                    else
                    {
                        // Column branch: for each row, a window of numeric columns, counted by
                        // position in var_cols, is reduced to one value stored in
                        // varSummaries[row]. window_size is clamped to the number of numeric
                        // columns.
                        if (window_size > n_var_cols) { window_size = n_var_cols; };
                        int summary_start_col = 0;
                        int summary_end_col = n_var_cols;
                        int modify_col_start_col = n_var_cols;
                        int modify_col_end_col = n_var_cols;
                        // Same four prefixes, now over var_cols positions. With 5 numeric columns
                        // and window_size 2: g[430] summarises positions 0-1 and keeps 2-4; g[433]
                        // summarises 3-4 and keeps 0-2; g[899] summarises 2-4 and keeps 0-1;
                        // g[900] summarises 0-2 and keeps 3-4.
                        if (summary_params.StartsWith(raldaDex.g[430]))
                        {
                            summary_end_col = window_size;
                            modify_col_start_col = window_size;
                        }
                        else if (summary_params.StartsWith(raldaDex.g[433]))
                        {
                            summary_start_col = n_var_cols - window_size;
                            modify_col_start_col = 0;
                            modify_col_end_col = n_var_cols - window_size;
                        }
                        else if (summary_params.StartsWith(raldaDex.g[899]))
                        {
                            summary_start_col = window_size;
                            modify_col_start_col = 0;
                            modify_col_end_col = window_size;
                        }
                        else if (summary_params.StartsWith(raldaDex.g[900]))
                        {
                            summary_end_col = n_var_cols - window_size;
                            modify_col_start_col = summary_end_col;
                        }
                        // One slot per row. The result becomes a column of the table, not a row.
                        Double?[] varSummaries = new Double?[n_cols];
                        // Per row, the first non-null, non-zero value scanning the window's
                        // columns left to right. The break leaves only the inner loop, so the next
                        // row is still processed.
                        if (win_sum_type == Aejyq0v.AeXJ3jj)
                        {
                            for (int l = 0; l < n_cols; l++)
                            {
                                for (int v = summary_start_col; v < summary_end_col; v++)
                                {
                                    int v_col_idx = var_cols[v];
                                    Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                    if (v_col_arr[l] != null)
                                    {
                                        if (v_col_arr[l] != 0)
                                        {
                                            varSummaries[l] = v_col_arr[l];
                                            break;
                                        }
                                    }
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeX8v9qj)
                        {
                            // Per row, the last non-null, non-zero value across the window's
                            // columns.
                            for (int l = 0; l < n_cols; l++)
                            {
                                for (int v = summary_start_col; v < summary_end_col; v++)
                                {
                                    int v_col_idx = var_cols[v];
                                    Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                    if (v_col_arr[l] != null)
                                    {
                                        if (v_col_arr[l] != 0)
                                        {
                                            varSummaries[l] = v_col_arr[l];
                                        }
                                    }
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeVB5qV)
                        {
                            // Takes each row's value from the column at position
                            // summary_start_col. This needs summary_start_col to be below
                            // n_var_cols, because var_cols[v] is read for every row.
                            for (int l = 0; l < n_cols; l++)
                            {
                                int v = summary_start_col;
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                varSummaries[l] = v_col_arr[l];
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae5vgZx)
                        {
                            // Takes each row's value from the column at position summary_end_col -
                            // 1, which needs summary_end_col to be at least 1.
                            for (int l = 0; l < n_cols; l++)
                            {
                                int v = summary_end_col - 1;
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                varSummaries[l] = v_col_arr[l];
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeBQ9bk)
                        {
                            // The loops are nested the other way round here: the outer loop runs
                            // over columns and the inner over rows, adding each non-null value
                            // into that row's running sum. Rows with no values stay null, and
                            // cancellation is checked once per column.
                            for (int v = summary_start_col; v < summary_end_col; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                for (int l = 0; l < n_cols; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (varSummaries[l] == null)
                                        {
                                            varSummaries[l] = v_col_arr[l];
                                        }
                                        else
                                        {
                                            varSummaries[l] = varSummaries[l] + v_col_arr[l];
                                        }
                                    }
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae8kG7zz)
                        {
                            // v_col_cnt holds the number of non-null values per row. The sums are
                            // divided only after all columns are read, so a row holding 2, null
                            // and 4 gives 6 / 2 = 3.
                            int[] v_col_cnt = new int[n_cols];
                            for (int v = summary_start_col; v < summary_end_col; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                for (int l = 0; l < n_cols; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (varSummaries[l] == null)
                                        {
                                            varSummaries[l] = v_col_arr[l];
                                        }
                                        else
                                        {
                                            varSummaries[l] = varSummaries[l] + v_col_arr[l];
                                        }
                                        v_col_cnt[l]++;
                                    }
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            for (int l = 0; l < n_cols; l++)
                            {
                                if ((varSummaries[l] != null) && (v_col_cnt[l] > 0))
                                {
                                    varSummaries[l] = varSummaries[l] / v_col_cnt[l];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae5v4jW1q)
                        {
                            // Per-row median over the window's non-null values, using the same
                            // even/odd rule as the row branch.
                            for (int l = 0; l < n_cols; l++)
                            {
                                List<Double?> vv_val_li = new List<double?>();
                                for (int v = summary_start_col; v < summary_end_col; v++)
                                {
                                    Double? ll_val;
                                    int v_col_idx = var_cols[v];
                                    Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                    ll_val = v_col_arr[l];
                                    if (ll_val != null)
                                    {
                                        vv_val_li.Add(ll_val);
                                    }
                                }
                                vv_val_li.Sort();
                                if (vv_val_li.Count > 1)
                                {
                                    if (vv_val_li.Count % 2 == 0)
                                    {
                                        int ll = (vv_val_li.Count / 2) - 1;
                                        varSummaries[l] = (vv_val_li[ll] + vv_val_li[ll + 1]) / 2;
                                    }
                                    else
                                    {
                                        int ll = (vv_val_li.Count / 2);
                                        varSummaries[l] = (vv_val_li[ll]);
                                    }
                                }
                                else if (vv_val_li.Count == 1)
                                {
                                    varSummaries[l] = vv_val_li[0];
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae7bqv9g)
                        {
                            // Per-row lower quartile, using the same index and fraction formula as
                            // the row branch. The cell is read directly as
                            // Ae0j2g9zz[v_col_idx][l].
                            for (int l = 0; l < n_cols; l++)
                            {
                                List<double> col_nums = new List<double>();
                                for (int v = summary_start_col; v < summary_end_col; v++)
                                {
                                    Double? nxtN;
                                    int v_col_idx = var_cols[v];
                                    nxtN = pg_old.Ae0j2g9zz[v_col_idx][l];
                                    if (nxtN != null)
                                    {
                                        col_nums.Add(nxtN.Value);
                                    }
                                }
                                col_nums.Sort();

                                if (col_nums.Count > 2)
                                {
                                    int p25Raw = ((col_nums.Count + 2) / 4) - 1;
                                    double p25SpacingNext = col_nums[p25Raw + 1] - col_nums[p25Raw];
                                    double p25Spacing = Convert.ToDouble((col_nums.Count + 2) % 4) / 4;
                                    varSummaries[l] = (col_nums[p25Raw]) + (p25Spacing * p25SpacingNext);
                                }
                                else if (col_nums.Count > 0)
                                {
                                    varSummaries[l] = col_nums[0];
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae0b5qb8z)
                        {
                            // Per-row upper quartile. For 3 values the index is 11 / 4 - 1 = 1 and
                            // the fraction 0.75, giving x1 + 0.75 * (x2 - x1). For 6 values the
                            // index is 4 and the fraction 0, giving x4.
                            for (int l = 0; l < n_cols; l++)
                            {
                                List<double> col_nums = new List<double>();
                                for (int v = summary_start_col; v < summary_end_col; v++)
                                {
                                    Double? nxtN;
                                    int v_col_idx = var_cols[v];
                                    nxtN = pg_old.Ae0j2g9zz[v_col_idx][l];
                                    if (nxtN != null)
                                    {
                                        col_nums.Add(nxtN.Value);
                                    }
                                }
                                col_nums.Sort();

                                if (col_nums.Count > 2)
                                {
                                    int p75Raw = ((3 * col_nums.Count + 2) / 4) - 1;
                                    double p75SpacingNext = col_nums[p75Raw + 1] - col_nums[p75Raw];
                                    double p75Spacing = Convert.ToDouble((3 * col_nums.Count + 2) % 4) / 4;
                                    varSummaries[l] = (col_nums[p75Raw]) + (p75Spacing * p75SpacingNext);
                                }
                                else if (col_nums.Count > 1)
                                {
                                    varSummaries[l] = col_nums[1];
                                }
                                else if (col_nums.Count > 0)
                                {
                                    varSummaries[l] = col_nums[0];
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae1kgzW)
                        {
                            // Per row, the running value is replaced whenever it is greater than
                            // the next column's value, leaving the smallest non-null value.
                            for (int v = summary_start_col; v < summary_end_col; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                for (int l = 0; l < n_cols; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (varSummaries[l] == null)
                                        {
                                            varSummaries[l] = v_col_arr[l];
                                        }
                                        else
                                        {
                                            if ((varSummaries[l] > v_col_arr[l]) && (varSummaries[l] != null) && (v_col_arr[l] != null))
                                            {
                                                varSummaries[l] = v_col_arr[l];
                                            }
                                        }
                                    }
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AekgZY)
                        {
                            // Per row, the running value is replaced whenever it is less than the
                            // next column's value, leaving the largest non-null value.
                            for (int v = summary_start_col; v < summary_end_col; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                for (int l = 0; l < n_cols; l++)
                                {
                                    if (v_col_arr[l] != null)
                                    {
                                        if (varSummaries[l] == null)
                                        {
                                            varSummaries[l] = v_col_arr[l];
                                        }
                                        else
                                        {
                                            if ((varSummaries[l] < v_col_arr[l]) && (varSummaries[l] != null) && (v_col_arr[l] != null))
                                            {
                                                varSummaries[l] = v_col_arr[l];
                                            }
                                        }
                                    }
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeVBQx)
                        {
                            // Per-row count of non-null cells. The reset to 0 happens on the
                            // window's first column, so a row with only nulls gets 0. An empty
                            // window leaves every row null.
                            for (int v = summary_start_col; v < summary_end_col; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                for (int l = 0; l < n_cols; l++)
                                {
                                    if (v == summary_start_col)
                                    {
                                        varSummaries[l] = 0;
                                    }
                                    if (v_col_arr[l] != null)
                                    {
                                        varSummaries[l] = varSummaries[l] + 1;
                                    }
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.Ae8jg0g1j)
                        {
                            // Counts non-null cells per row in exactly the same way as the
                            // previous branch, checking for cancellation once per column.
                            for (int v = summary_start_col; v < summary_end_col; v++)
                            {
                                int v_col_idx = var_cols[v];
                                Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                for (int l = 0; l < n_cols; l++)
                                {
                                    if (v == summary_start_col)
                                    {
                                        varSummaries[l] = 0;
                                    }
                                    if (v_col_arr[l] != null)
                                    {
                                        varSummaries[l] = varSummaries[l] + 1;
                                    }
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        else if (win_sum_type == Aejyq0v.AeXvZ0w)
                        {
                            // Per-row number of distinct non-null values across the window's
                            // columns, using the same List.Contains test as the row branch.
                            for (int l = 0; l < n_cols; l++)
                            {
                                List<Double?> vv_vls_li = new List<double?>();
                                for (int v = summary_start_col; v < summary_end_col; v++)
                                {
                                    int v_col_idx = var_cols[v];
                                    Double?[] v_col_arr = pg_old.Ae0j2g9zz[v_col_idx];
                                    if ((v_col_arr[l] != null) && (!vv_vls_li.Contains(v_col_arr[l])))
                                    {
                                        vv_vls_li.Add(v_col_arr[l]);
                                    }
                                }
                                varSummaries[l] = vv_vls_li.Count();
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                        }
                        // Keeps every column by changing pg_old in place rather than building a
                        // copy. There is no cancellation check after this point.
                        if (add_column)
                        {
                            // Under g[901], and only when there is at least one numeric column,
                            // Aexv9y5x is given the index of the first numeric column in key order
                            // together with the summary and its name. Otherwise the summary is
                            // appended through addColumn.
                            if ((new_type == raldaDex.g[901]) && (n_var_cols > 0))
                            {
                                int v_col_idx = var_cols[0];
                                pg_old.Aexv9y5x(v_col_idx, varSummaries, new_col_name);
                            }
                            else
                            {
                                pg_old.addColumn(varSummaries, new_col_name);
                            }
                            // Stores the same instance that was just changed back under the key.
                            Aek3x1gV["ᴁ Current Table"] = pg_old;
                        }
                        else
                        {
                            // Builds a new table in which numeric columns outside the kept window
                            // are dropped and the summary column is added. String and date columns
                            // are carried over whole.
                            aeTable pg_gc = new aeTable(this);
                            // When the kept window is empty, both bounds stay at Ae5jBY2g.Count,
                            // so the range test below drops every numeric column with a smaller
                            // index.
                            int modify_col_start_col_idx = pg_old.Ae5jBY2g.Count;
                            int modify_col_end_col_idx = pg_old.Ae5jBY2g.Count;
                            if (modify_col_start_col < modify_col_end_col)
                            {
                                // Translates the kept window's first and last positions in
                                // var_cols into table indices for the range test.
                                modify_col_start_col_idx = var_cols[modify_col_start_col];
                            }
                            if (modify_col_start_col < modify_col_end_col)
                            {
                                modify_col_end_col_idx = var_cols[modify_col_end_col - 1];
                            }
                            bool is_new_first_col = true;
                            foreach (int n in pg_old.Aex1kqV.Keys)
                            {
                                if (pg_old.Aex1kqV[n] == 1)
                                {
                                    pg_gc.addColumn(pg_old.AexY4v6q[n], pg_old.AeKJ2jk(n));
                                }
                                else if (pg_old.Aex1kqV[n] == 2)
                                {
                                    // Under g[901], the summary column is inserted just before the
                                    // first numeric column in key order, whether or not that
                                    // column itself is kept.
                                    if ((is_new_first_col) && (new_type == raldaDex.g[901]))
                                    {
                                        pg_gc.addColumn(varSummaries, new_col_name);
                                        is_new_first_col = false;
                                    }
                                    // Inclusive test on table indices. It selects exactly the kept
                                    // window when var_cols lists indices in ascending order.
                                    if ((n >= modify_col_start_col_idx) && (n <= modify_col_end_col_idx))
                                    {
                                        pg_gc.addColumn(pg_old.Ae0j2g9zz[n], pg_old.AeKJ2jk(n));
                                    }
                                }
                                else if (pg_old.Aex1kqV[n] == 3)
                                {
                                    pg_gc.addColumn(pg_old.Ae7x2yXJ[n], pg_old.AeKJ2jk(n));
                                }
                                else
                                {
                                    pg_gc.Ae0x5qvx(pg_old.AeKJ2jk(n));
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    return raldaDex.g[48];
                                }
                            }
                            // Without g[901], the summary column goes after all columns copied
                            // from pg_old.
                            if (new_type != raldaDex.g[901])
                            {
                                pg_gc.addColumn(varSummaries, new_col_name);
                            }
                            Aek3x1gV["ᴁ Current Table"] = pg_gc;
                        }
                    }
                }
            }
            // Also reached after a successful write, so null means "finished" and only
            // cancellation produces a non-null status.
            return null;
        }
    }
}
