/*
 * Runs the rows of the current table as commands, deletes selected rows, and triggers a save-like
 * step through AejV9w9q. Ae1kN has two modes. If the first cell contains a marker, row 0 is read
 * as settings, a source table is loaded, and the rest of the table runs once per page of that
 * source, with each page's column values published into Ae9jW4qV. Otherwise the rows run once in
 * order, from AeYzK on. Both modes rely on the row cursor AeYzK, the dictionary Ae9jW4qV and
 * Aeg/Ae1j3wJZ being reset between runs.
 */
using System.ComponentModel;
using PririTia.PririTiaLLM;
using Syncfusion.Blazor.Grid;
using static PririTia.raldaDex;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null on success or cancellation before start; any non-empty string is a message
        /// for the caller. Guard failures return strings beginning "!Error ", and caught exceptions
        /// return strings beginning "!Exception ". The caller has to treat a non-null result as a
        /// stop.
        /// </summary>
        public async Task<string> Ae1kN(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            if (raldaDex.Ae3v9zjZ.AeVXBw!=Ae5xZ7vb) return "!Error " + g[467];
            if (Ae3v9zjZ.Aej7gq1q(Ae5xZ7vb) == false) return "!Error " + g[468];
            if (AejZxY == null) return "!Error " + g[469];

            Ae3v9zjZ.AeJb2qz(g[308] + AejZxY);

            if (AeXkbj == false) await (Aex3gKZ);

            // A cursor of -1, or one past the last row, means a fresh run. The cursor goes back to
            // 0 and earlier page values in Ae9jW4qV are cleared, so stale column keys from an old
            // run cannot leak into this one.
            if (AeYzK == -1 || AeYzK>= Ae6jy2gK.Count)
            {
                AeYzK = 0;
                Ae9jW4qV.Clear();
                Ae1j3wJZ();
            }

            // Paged mode is taken only at the start of a run (cursor 0). It also needs row 0 to
            // exist, be non-empty and have a non-null first cell containing the marker.
            if (AeYzK < 1 && Ae6jy2gK.Count > 0 && Ae6jy2gK[0] != null && Ae6jy2gK[0].Count > 0 && Ae6jy2gK[0][0] != null && Ae6jy2gK[0][0].Contains(g[343]))
            {
                string returnStr = null;
                int pageStart = 0;
                try
                {
                    string sql = null;
                    string sqlFrom = null;
                    string worksheet = AejJzX; string outStartCellstr = null; string outEndCellstr = null; 
                    int pageSizeSet = 1;
                    bool headersOnlySet = false; bool addGeneratedQuerySet = false; bool doNotReplaceTableNameSet=false; bool doNotUpdateSet = false;
                    // Each non-empty line of row 0 is matched by prefix, case-insensitively, and
                    // only the first matching branch applies. If a line has no '=', IndexOf gives
                    // -1 and Substring(0) takes the whole line. Later lines with the same prefix
                    // overwrite earlier values.
                    foreach (string line in Ae6jy2gK[0])
                    {
                        if (string.IsNullOrEmpty(line)) continue;
                        if (line.StartsWith(g[470], StringComparison.OrdinalIgnoreCase))
                        {
                            worksheet = line.Substring(line.IndexOf('=') + 1).Trim();
                        }
                        else if (line.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                        {
                            // The text after '=' is passed to Ae8vV6k, and its result, not the raw
                            // text, becomes sqlFrom. sqlFrom is the first argument later given to
                            // Aeqjyw.
                            sqlFrom = line.Substring(line.IndexOf('=') + 1).Trim();
                            string tableName = await Ae8vV6k(sqlFrom, cts);
                            sqlFrom = tableName;
                        }
                        else if (line.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                        {
                            outStartCellstr = line.Substring(line.IndexOf('=') + 1).Trim().ToUpper();
                        }
                        else if (line.StartsWith(g[471], StringComparison.OrdinalIgnoreCase))
                        {
                            outEndCellstr = line.Substring(line.IndexOf('=') + 1).Trim().ToUpper();
                        }
                        else if (line.StartsWith(g[472], StringComparison.OrdinalIgnoreCase))
                        {
                            // A value that fails to parse leaves pageSizeSet at 0. Zero or
                            // negative sizes are then clamped to 1, so each page always holds at
                            // least one source row.
                            int.TryParse(line.Substring(line.IndexOf('=') + 1).Trim(), out pageSizeSet); 
                            if (pageSizeSet < 1) pageSizeSet = 1;
                        } 
                        else if (line.StartsWith(g[473], StringComparison.OrdinalIgnoreCase))
                        {
                            sql = line.Substring(line.IndexOf('=') + 1).Trim();
                        }
                        else if (line.StartsWith(g[474], StringComparison.OrdinalIgnoreCase))
                        {
                            headersOnlySet = true;
                        }
                        else if (line.StartsWith(g[475], StringComparison.OrdinalIgnoreCase))
                        {
                            addGeneratedQuerySet = true;
                        }
                        else if (line.StartsWith(g[476], StringComparison.OrdinalIgnoreCase))
                        {
                            doNotUpdateSet = true;
                        }
                    }
                    if(!string.IsNullOrEmpty(sql))
                    {
                        await AejV9w9q.AeqWYG(sql, headersOnlySet, addGeneratedQuerySet, cts);
                    }

                    aeTable tab = new aeTable(this);
                    try
                    {
                        AeXGb0w sqlTable;
                        // When the requested worksheet is the current one, the existing AejV9w9q
                        // is reused. Otherwise a new table object is built from AejV9w9q's two
                        // fields plus the worksheet name. Its two load steps must both return null
                        // before it is used.
                        if (worksheet == AejJzX)
                        {
                            sqlTable = AejV9w9q;
                        }
                        else
                        {
                            sqlTable = new AeXGb0w(this, AejV9w9q.AeV4z2xJ, AejV9w9q.Ae8xGk3j, worksheet);
                            raldaDex.Ae3v9zjZ.AeJb2qz(g[98]);

                            returnStr = await sqlTable.Ae1kkXB(false, cts);

                            if (returnStr != null) return returnStr;

                            returnStr = await sqlTable.AeQGVy(cts);

                            if (returnStr != null) return returnStr;
                        }

                        if(string.IsNullOrEmpty(sqlTable.AevZxq))
                        {
                            returnStr = g[477] + worksheet;
                            return returnStr;
                        }

                        // If Aeqjyw produces no table, the run ends with a message and no rows are
                        // executed.
                        tab = await sqlTable.Aeqjyw(sqlFrom, outStartCellstr, outEndCellstr, false, doNotReplaceTableNameSet, cts);

                        if (tab == null) return g[478];

                        if (sqlTable.AeqWvY) await sqlTable.AeXGz(cts);
                        sqlTable=null;
                    }
                    catch (Exception ex)
                    {
                        AeQYWw();
                        Ae5q8v2yx(g[479], ex);
                        returnStr = "!Error " + g[480] + ex?.Message;
                        return returnStr;
                    }

                    // pageStart walks the source rows in steps of pageSizeSet. For example, with 7
                    // rows and a page size of 3, pages start at 0, 3 and 6, and the last page
                    // holds a single row.
                    int tableCount = tab.AekJbq;

                    int outStartRow, outStartCol;
                    // Only the parsed start row is used later, to turn a page offset into a row
                    // number in error messages.
                    Ae5qX5y8k(outStartCellstr, out outStartCol, out outStartRow);

                    try
                    {
                        while (pageStart< tableCount)
                        {
                            if (cts.IsCancellationRequested) return g[48];
                            Ae3v9zjZ.AeJb2qz(g[481] + (pageStart + 1)+g[482]+ tableCount);
                            AeQYWw();
                            bool pageEmpty = true;
                            for (int col= tab.AeJVy7y.Count,ii=0;ii < col;ii++)
                            {
                                // For every column, this page's slice of values is stored under
                                // "ᴁ" plus the column's name. The existing key is removed first so
                                // each page replaces the previous page's list instead of Add
                                // throwing on a duplicate key.
                                string[] map = tab.Ae1j6bwb(ii);
                                var mapList = new List<string>();
                                for (int i = 0; i < pageSizeSet && pageStart+i < tableCount; i++)
                                {
                                    if (string.IsNullOrEmpty(map[pageStart+i]) == false) pageEmpty = false;
                                    mapList.Add(map[pageStart+ i]);
                                }
                                string s = "ᴁ" + tab.AeKz7w7y(ii);
                                if (Ae9jW4qV.ContainsKey(s)) Ae9jW4qV.Remove(s);
                                Ae9jW4qV.Add(s, mapList);
                            }
                            // A page whose cells are all empty is skipped without running any
                            // rows, but the cursor still advances to the next page.
                            if (!pageEmpty)
                            {
                                if (AeXkbj == false) await (Aex3gKZ);

                                Ae3kJ6vk["ᴁ Current Table"] = tab.Ae2jgz4k(pageStart, pageSizeSet);

                                AeYzK = 1; // run from row=1
                                var newtable = new List<List<string>>(); // used to make an independent copy of the table containing what is needed
                                // Row 0 holds the settings, so only rows 1 onward are copied and
                                // executed for each page.
                                for (int i1 = 1; i1 < Ae6jy2gK.Count; i1++)
                                {
                                    List<string> line = Clone(Ae6jy2gK[i1]);
                                    newtable.Add(line);
                                }
                                Aeg(false); // start execution on this new page child-table
                                foreach (var SubLine in newtable)
                                {
                                    returnStr = await Ae3qQZZ(SubLine, true, cts);
                                    if (cts.IsCancellationRequested)
                                    {
                                        if (string.IsNullOrEmpty(returnStr)) returnStr = g[48];
                                    }
                                    if (!string.IsNullOrEmpty(returnStr))
                                    {
                                        // A result with the g[104] prefix, or any result when the
                                        // do-not-update flag is set, only ends this page and
                                        // paging continues. Any other result, including
                                        // cancellation, aborts the whole run. The page's sheet row
                                        // is added to the message: with a start row of 2 and
                                        // pageStart 3 the row shown is 6.
                                        if (cts.IsCancellationRequested == false && (doNotUpdateSet || returnStr.StartsWith(g[104])))
                                        {
                                            break; // it is ok to break just out of this loop and then update the worksheet
                                        }
                                        else
                                        {
                                            returnStr = g[483] + (outStartRow + pageStart+1) + " " + returnStr;
                                            return returnStr;
                                        }
                                    }
                                    Aeg(false);
                                }
                            }
                            // After each page the per-run state is reset, so the next page starts
                            // from a clean execution context.
                            Aeg(false);
                            Ae1j3wJZ();

                            pageStart += pageSizeSet;
                        }
                    }
                    catch (Exception ex)
                    {
                        AeQYWw();
                        Aeg(false);
                        Ae5q8v2yx(g[484], ex);
                        returnStr = "!Exception " + g[485] + ex?.Message;
                        // An exception message containing g[486] is replaced by a fixed message
                        // instead of the raw exception text.
                        if(returnStr.Contains(g[486]))
                            returnStr = "!Exception " + g[487];
                    }
                }
                catch (Exception ex)
                {
                    AeQYWw();
                    Aeg(false);
                    Ae5q8v2yx(g[488], ex);
                    returnStr = "!Exception " + g[489] + ex?.Message;
                    if (returnStr.Contains(g[486]))
                        returnStr = "!Exception " + g[490];
                }
                // Returns whatever returnStr holds last. That can be null, the result of the final
                // executed row on the last page, or an exception message from the page loop, which
                // does not return directly.
                return returnStr;
            }
            else
            { // perform a simple, lineal-order, first-pass operation on all rows of the worksheet table
            string returnStr = null;
            try
            {
                var newtable = new List<List<string>>();
                // Copying starts at the current cursor, not row 0, so a run that set AeYzK earlier
                // resumes from that row.
                for (int i1 = AeYzK; i1 < Ae6jy2gK.Count; i1++)
                {
                    List<string> line = Clone(Ae6jy2gK[i1]);
                    newtable.Add(line);
                }
                Aeg(false); // start execution on this new child-table
                foreach (var SubLine in newtable)
                {
                    returnStr = await Ae3qQZZ(SubLine, true, cts);
                    if (cts.IsCancellationRequested)
                    {
                        // A cancelled run with an empty result is given g[48], so the non-empty
                        // check below stops the loop instead of running the next row.
                        if (string.IsNullOrEmpty(returnStr)) returnStr = g[48];
                    }
                    if (!string.IsNullOrEmpty(returnStr)) return returnStr;
                    Aeg(false);
                }
                Aeg(false);
                Ae1j3wJZ();
                return null;
            }
            catch (Exception ex)
            {
                AeQYWw();
                Aeg(false);
                Ae5q8v2yx(g[491], ex);
                returnStr = "!Exception " + g[492] + ex?.Message;
                if (returnStr.Contains(g[486]))
                    returnStr = "!Exception " + g[490];
                return returnStr;
            }
            }
        }
        /// <summary>
        /// Deletes the rows whose indexes are listed in AeK6gkK. It rebuilds the table without
        /// them, passes it with AejZxY to AejV9w9q, then calls AeW6b8g and AeqJb9x. Returns null on
        /// success, g[155] when no indexes are given and g[156] when the table is empty.
        /// </summary>
        public async Task<string> Ae7xvY(CancellationTokenSource cts, List<int> AeK6gkK)
        {
            if (cts.IsCancellationRequested) return null;
            if (AeXkbj == false) await (Aex3gKZ);

            if (AeK6gkK.Count < 1) return g[155];

            if (Ae6jy2gK.Count < 1) return g[156]; // this shouldn't occur because when the program is started, at least one line must be in this table.
                                                      // Other processes which removie data should gaurantee there is at least one line left.

            var newtable = new List<List<string>>();
            // Rows are kept by index, so indexes outside the table are ignored, and a repeated
            // index removes its row only once.
            for (int i=0; i<Ae6jy2gK.Count;i++)
            {
                if(AeK6gkK.Contains(i)==false) newtable.Add(Clone(Ae6jy2gK[i]));
            }

            await AejV9w9q.Ae6qQG8j(AejZxY, newtable, cts);

            await AejV9w9q.AeW6b8g(cts);

            // The wait is repeated after the two awaited calls, so AeqJb9x runs only once AeXkbj
            // is true again.
            if (AeXkbj == false) await (Aex3gKZ);
            AeqJb9x(AejZxY);

            return null;
        }
        /// <summary>
        /// Waits on the same condition as the other methods, logs the tag, then calls AeW6b8g with
        /// AevxY through AejV9w9q viewed as AekJ4y8x.
        /// </summary>
        public async Task AeqGx(object tag)
        {
            if (AeXkbj == false) await (Aex3gKZ);
            Ae3v9zjZ.AeJb2qz(g[492] + tag);
            try
            {
                AekJ4y8x k = AejV9w9q;
                await k.AeW6b8g(AevxY);
            }
            catch (Exception ex)
            {
                string msg = g[493] + tag + ex?.Message;
                Ae5gS6s(msg);
            }
        }
    }
}
