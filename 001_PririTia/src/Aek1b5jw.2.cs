/*
 * Runs table commands against the working table kept in Ae1k2jx6y under the key "ᴁ Current Table":
 * filling it from a connection and SQL text, passing chosen columns and a delimiter to AeQ2vKz,
 * combining it with a second table by key columns or by a column list, joining it with an optional
 * date window, and turning a run of same-typed columns into a key field and a value field. Each
 * command first creates an empty aeTable under that key when none exists. It then reads its
 * options through Ae8xyjk, Aeq9qZW, Aeqv5vZ and Aejw7yW, with keys taken from raldaDex.g, and
 * resolves column names or indexes against the table. Finally it hands the work to one aeTable
 * method and stores the outcome back under the same key, for the next command to read. A null
 * return means the step finished or had nothing to do, and a non-null string is a message. All
 * commands except the one calling AeQ2vKz return null at once when AeK3jk7k is zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek1b5jw : INotifyPropertyChanged
    {
        /// <summary>
        /// Fills the current table from the connection or path in sqstr and the SQL text, mapping
        /// the listed database columns onto the table through AeqY2kz. It returns the value at
        /// raldaDex.g[47] when cancellation was already requested, and the AeVYZY text when AeqY2kz
        /// reports one. After a successful run it returns null, and the returned table becomes the
        /// current one.
        /// </summary>
        private async Task<string> AeXxvB(string p, CancellationTokenSource cts)
        {
            // Every command here opens with this guard: an absent entry is added as an empty
            // aeTable bound to this instance, so the indexer on the next line cannot throw
            // KeyNotFoundException.
            if (!Ae1k2jx6y.ContainsKey("ᴁ Current Table"))
            {
                Ae1k2jx6y.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable tbl = Ae1k2jx6y["ᴁ Current Table"];

            // A zero AeK3jk7k ends the step with the same null that a success returns, so no query
            // runs and nothing is stored.
            if (tbl.AeK3jk7k == 0)
            {
                return null;
            }

            // possible subset input 
            string colv = Ae8xyjk(raldaDex.g[667]);

            // connection name or sqlite path
            string sqstr = Ae8xyjk(raldaDex.g[668]);

            // sql
            string sql = Ae8xyjk(raldaDex.g[669]);

            // list of db column names to be imported to the table columns
            List<string> columnNames = Aeqv5vZ(raldaDex.g[670]);

            // Cancellation is checked once, after all options are read and before the query
            // starts; Task.Yield makes the method finish asynchronously before handing back the
            // message.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[47];
            }

            // With a non-empty colv, each database column name gets colv and the separator
            // raldaDex.Ae2kvJ9x in front, so colv "s" and column "Price" become "s" + separator +
            // "Price"; with an empty colv the names go through unchanged.
            if (!string.IsNullOrEmpty(colv))
            {
                List<string> prefixedColumns = new List<string>();
                foreach (string cname in columnNames)
                {
                    prefixedColumns.Add(colv + raldaDex.Ae2kvJ9x + cname);
                }
                var er = await tbl.AeqY2kz(sqstr, sql, prefixedColumns, cts);
                if (string.IsNullOrEmpty(er.AeVYZY))
                { 
                // The returned table replaces the stored one only when AeVYZY is empty, so a
                // failed query leaves the previous table in place.
                Ae1k2jx6y["ᴁ Current Table"] = er; 
                }
                else
                {
                    return er.AeVYZY;
                }
            }
            else
            {
                var er = await tbl.AeqY2kz(sqstr, sql, columnNames, cts);
                if (string.IsNullOrEmpty(er.AeVYZY))
                {
                    Ae1k2jx6y["ᴁ Current Table"] = er;
                }
                else
                {
                    return er.AeVYZY;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks a column list against the current table and hands the chosen indexes, the
        /// delimiter, the two header flags and rown to AeQ2vKz. Unlike the other commands, it runs
        /// even when AeK3jk7k is zero. It returns a message for an empty list or an unknown column,
        /// and the AeVYZY text when AeQ2vKz reports one. Otherwise it returns null after storing
        /// the result.
        /// </summary>
        private async Task<string> Aex9bwG(string p, CancellationTokenSource cts)
        {
            if (!Ae1k2jx6y.ContainsKey("ᴁ Current Table"))
            {
                Ae1k2jx6y.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable tbl = Ae1k2jx6y["ᴁ Current Table"];
            string err = null;
            int ncol = tbl.AeJ3vvx.Count;
            // Names are read by position from 0 to Count - 1 below, which relies on the AeJ3vvx
            // keys running without gaps; a missing key would throw KeyNotFoundException.
            Dictionary<int, string> ColnInd2Name = tbl.AeJ3vvx;
            _ = tbl.AexJby;

            // exportc is read from the same key that picks index mode in Ae1xX8vW and Ae9j6wk4b.
            // Here it decides whether list entries are read as indexes or as names.
            bool exportc = Aeq9qZW(raldaDex.g[572]);
            bool colh = Aeq9qZW(raldaDex.g[671]);
            bool coldef = Aeq9qZW(raldaDex.g[672]);
            string rown = Ae8xyjk(raldaDex.g[627]);
            string delim = Ae8xyjk(raldaDex.g[673]);

            // The delimiter option may hold one of several named choices, compared without regard
            // to case. Each choice is swapped for its literal (a second option value, an empty
            // string, a space, a comma, a tab, a text value, a newline or another text value). Any
            // other text is used as the delimiter exactly as typed.
            if (delim.Equals(raldaDex.g[674], StringComparison.OrdinalIgnoreCase))
            {
                delim = Ae8xyjk(raldaDex.g[675]);
            }
            else if (delim.Equals(raldaDex.g[676], StringComparison.OrdinalIgnoreCase))
            {
                delim = string.Empty;
            }
            else if (delim.Equals(raldaDex.g[677], StringComparison.OrdinalIgnoreCase))
            {
                delim = char.ToString(' ');
            }
            else if (delim.Equals(raldaDex.g[678], StringComparison.OrdinalIgnoreCase))
            {
                delim = char.ToString(',');
            }
            else if (delim.Equals(raldaDex.g[679], StringComparison.OrdinalIgnoreCase))
            {
                delim = "\t";
            }
            else if (delim.Equals(raldaDex.g[680], StringComparison.OrdinalIgnoreCase))
            {
                delim = raldaDex.g[681];
            }
            else if (delim.Equals(raldaDex.g[682], StringComparison.OrdinalIgnoreCase))
            {
                delim = "\n";
            }
            else if (delim.Equals(raldaDex.g[683], StringComparison.OrdinalIgnoreCase))
            {
                delim = raldaDex.g[684];
            }

            List<string> columnsc = Aeqv5vZ(raldaDex.g[685]);

            // A null or empty column list stops the command with a message before any column is
            // resolved or AeQ2vKz is called.
            if (columnsc==null || columnsc.Count==0)
            {
                return raldaDex.g[686];
            }

            List<int> columns = new List<int>();

            // An entry may carry an index and a name separated by a space, such as "3 Price". The
            // index path keeps the text before the first space, and the name path keeps the text
            // after it.
            if (exportc)
            {
                foreach (string s in columnsc)
                {
                    string s1 = s;
                    if (s1.Contains(char.ToString(' ')))
                    {
                        s1 = s1.Substring(0, s1.IndexOf(' '));
                    }

                    int cind = raldaDex.AeJWgg(s1);
                    // An index equal to ncol or above ends the method with the not-found message
                    // followed by the whole entry, so "9 Price" on a five-column table reports "9
                    // Price" rather than "9".
                    if (cind >= ncol)
                    {
                        return raldaDex.g[604] + raldaDex.Ae2kvJ9x + s;
                    }
                    columns.Add(cind);
                }
            }
            else
            {
                foreach (string snm in columnsc)
                {
                    string sname = snm;
                    if (sname.Contains(char.ToString(' ')))
                    {
                        sname = sname.Substring(sname.IndexOf(' ') + 1);
                    }
                    bool foundc = false;
                    // Names match without regard to case by lowercasing both sides. When two
                    // columns share a name, the lowest position wins because the loop breaks on
                    // the first match.
                    for (int cind = 0; cind < ncol; cind++)
                    {
                        if (sname.ToLower() == ColnInd2Name[cind].ToLower())
                        {
                            columns.Add(cind);
                            foundc = true;
                            break;
                        }
                    }
                    // One unmatched name ends the whole command, so a partial column list never
                    // reaches AeQ2vKz.
                    if (!foundc)
                    {
                        return raldaDex.g[604] + raldaDex.Ae2kvJ9x + sname;
                    }
                }

            }

            // The indexes keep the order of the list, and repeated entries stay repeated, since
            // nothing removes duplicates before this call.
            var er = await tbl.AeQ2vKz(columns, delim, colh, coldef, rown, cts);
            if (string.IsNullOrEmpty(er.AeVYZY))
            {
                Ae1k2jx6y["ᴁ Current Table"]=er;
            }
            else
            {
                return er.AeVYZY;
            }

            return err;
        }

        /// <summary>
        /// Combines a second table into the current one by matching a left key column against a
        /// right key column. The second table comes from a source loaded by Ae3jv1v2y.Ae7g9wy when
        /// one is given, and otherwise from a named entry in Ae1k2jx6y. Each key column comes from
        /// an index option when Ae2jj7yV reports it, and otherwise from an exact, case-sensitive
        /// name match through AeK0z1bW. The work happens inside AeQyKx on the current table object,
        /// which is stored back under the same key.
        /// </summary>
        private async Task<string> AeX0zY1z(string p, CancellationTokenSource cts)
        {
            if (!Ae1k2jx6y.ContainsKey("ᴁ Current Table"))
            {
                Ae1k2jx6y.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae1k2jx6y["ᴁ Current Table"];

            if (currentTable.AeK3jk7k == 0)
            {
                return null;
            }

            string tableName = Ae8xyjk(raldaDex.g[562]);
            // When the flag that follows each name option is set, the text is first passed through
            // Ae8vVz, and the awaited result is used in its place.
            if (Aeq9qZW(raldaDex.g[563]))
            {
                tableName=await Ae8vVz(tableName,cts);
            }

            string tableSource= Ae8xyjk(raldaDex.g[564]);
            if (Aeq9qZW(raldaDex.g[565]))
            {
                tableSource = await Ae8vVz(tableSource, cts);
            }

            aeTable tblAppend=null;
            // The source takes priority, so a table name given alongside it is ignored. A name
            // with no entry returns its own message. A source that yields null, or neither a
            // source nor a name, falls through to the null check that follows.
            if (!string.IsNullOrEmpty(tableSource))
            {
                tblAppend = await Ae3jv1v2y.Ae7g9wy(tableSource,cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                if (!Ae1k2jx6y.TryGetValue(tableName, out tblAppend))
                {
                    return raldaDex.g[632];
                }
            }

            if (tblAppend == null)
            {
                return raldaDex.g[633];
            }

            List<string> columnList = Aeqv5vZ(raldaDex.g[570]);

            // left column info
            string columnl = Ae8xyjk(raldaDex.g[687]);
            // -1 marks a key column not yet found. An index from the option is taken as read, and
            // a name match stops at the first equal column, so the leftmost duplicate wins.
            int ilhand = -1;
            if (Ae2jj7yV(raldaDex.g[688]))
            {
                ilhand = Aejw7yW(raldaDex.g[688]);
            }
            else if (!string.IsNullOrEmpty(columnl))
            {
                int ncol = currentTable.AeJ3vvx.Count;
                for (int seq = 0; seq < ncol; seq++)
                {
                    if (currentTable.AeK0z1bW(seq) == columnl)
                    {
                        ilhand = seq;
                        break;
                    }
                }
            }

            if (ilhand == -1)
            {
                return raldaDex.g[689];
            }

            // append column info
            string columnr = Ae8xyjk(raldaDex.g[690]);
            // The right key column is resolved the same way, but against tblAppend's own columns,
            // so the two keys may sit at different positions.
            int irhand = -1;
            if (Ae2jj7yV(raldaDex.g[691]))
            {
                irhand = Aejw7yW(raldaDex.g[691]);
            }
            else if (!string.IsNullOrEmpty(columnr))
            {
                int ncol = tblAppend.AeJ3vvx.Count;
                for (int seq = 0; seq < ncol; seq++)
                {
                    if (tblAppend.AeK0z1bW(seq) == columnr)
                    {
                        irhand = seq;
                        break;
                    }
                }
            }
            if (irhand == -1)
            {
                return raldaDex.g[692];
            }

            // ------------------- read in the option values
            Aeq9qZW(raldaDex.g[635]);

            bool ignorec = Aeq9qZW("ignorecase");
            bool colexc = Aeq9qZW(raldaDex.g[636]);
            var firstMode = AeJ4zgz(Ae8xyjk(raldaDex.g[637]));
            var secondMode = AeJ4zgz(Ae8xyjk(raldaDex.g[638]));
            var thirdMode = AeJ4zgz(Ae8xyjk(raldaDex.g[639]));
            string err = null;
            // Ae1xQ5zk gives a type code per column. Two positive codes that differ end the
            // command with a message. When either code is zero or less, AeQyKx is skipped and the
            // method returns null with the table unchanged.
            int leftType = currentTable.Ae1xQ5zk(ilhand);
            int rightType = tblAppend.Ae1xQ5zk(irhand);

            if (leftType > 0 && rightType > 0 && leftType != rightType)
            {
                return raldaDex.g[693];
            }
            
                if (leftType > 0 && rightType > 0)
                {
                    err = await currentTable.AeQyKx(tblAppend, ilhand, irhand, columnList, ignorec, colexc, firstMode, secondMode, thirdMode, cts);
                }
            Ae1k2jx6y["ᴁ Current Table"]=currentTable;
            return err;
        }

        /// <summary>
        /// Matches the current table against a second table, resolved exactly as in AeX0zY1z, over
        /// a required list of columns, writing the outcome into a fresh aeTable. The flags for
        /// ignorecase, column exclusion, no-match and no-append go with the list to AeqV1kq on the
        /// current table. The fresh table then replaces the current one whether or not AeqV1kq
        /// returned a message, and that message or null is returned.
        /// </summary>
        private async Task<string> Aexx0v6y(string p, CancellationTokenSource cts)
        {
            if (!Ae1k2jx6y.ContainsKey("ᴁ Current Table"))
            {
                Ae1k2jx6y.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae1k2jx6y["ᴁ Current Table"];

            if (currentTable.AeK3jk7k == 0)
            {
                return null;
            }

            string tableName = Ae8xyjk(raldaDex.g[562]);
            if (Aeq9qZW(raldaDex.g[563]))
            {
                tableName = await Ae8vVz(tableName, cts);
            }

            string tableSource = Ae8xyjk(raldaDex.g[564]);
            if (Aeq9qZW(raldaDex.g[565]))
            {
                tableSource = await Ae8vVz(tableSource, cts);
            }

            aeTable tblAppend = null;
            if (!string.IsNullOrEmpty(tableSource))
            {
                tblAppend = await Ae3jv1v2y.Ae7g9wy(tableSource, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                if (!Ae1k2jx6y.TryGetValue(tableName, out tblAppend))
                {
                    return raldaDex.g[632];
                }
            }
            if (tblAppend == null)
            {
                return raldaDex.g[633];
            }
            // The result table is created before the column list is checked, but it is stored only
            // after AeqV1kq has run, so an empty list leaves the current table in place.
            aeTable resultTable = new aeTable(this);

            List<string> collist = Aeqv5vZ(raldaDex.g[603]);

            // fail if no column provided
            if (collist==null || collist.Count==0)
            {
                return raldaDex.g[694];
            }

            bool ignorec = Aeq9qZW("ignorecase");
            bool colexc = Aeq9qZW(raldaDex.g[636]);
            bool nomatch = Aeq9qZW(raldaDex.g[695]);
            bool noappend = Aeq9qZW(raldaDex.g[696]);

            var erroutput = await currentTable.AeqV1kq(tblAppend,
                resultTable,
                collist,
                ignorec,
                colexc,
                nomatch, noappend, cts);

            Ae1k2jx6y["ᴁ Current Table"]=resultTable;
            return erroutput; 
        }

        /// <summary>
        /// Builds a joined table from the current one from a list of left columns, a condition
        /// column ircol and a right column atsright, all resolved against the current table, with
        /// an optional date window. When extendedOptions is false, the index list, ignore case,
        /// inequality, cartesian and default-left options stay off. The date format then falls back
        /// to "yyyy-MM-dd", and no date window is ever built.
        /// </summary>
        private async Task<string> Ae1xX8vW(string p, bool extendedOptions, CancellationTokenSource cts)
        {
            if (!Ae1k2jx6y.ContainsKey("ᴁ Current Table"))
            {
                Ae1k2jx6y.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae1k2jx6y["ᴁ Current Table"];

            if (currentTable.AeK3jk7k == 0)
            {
                return null;
            }

            // by index or name
            bool ByName = true;
            // Name mode is the default. When Ae2jj7yV is true for the index key, that key's
            // boolean decides, with true meaning index mode. Without it, a false value for the
            // second key switches to index mode.
            if (Ae2jj7yV(raldaDex.g[572]))
            {
                ByName = !Aeq9qZW(raldaDex.g[572]);
            }
            else if (!Aeq9qZW(raldaDex.g[569]))
            {
                ByName = false;
            }

            string indexList = string.Empty;
            if (extendedOptions)
            {
                indexList = AeQyvz(raldaDex.g[573]);
            }

            List<string> columnNames = Aeqv5vZ(raldaDex.g[697]);

            // use ignore case option
            bool ignorec = false;
            if (extendedOptions)
            {
                ignorec = Aeq9qZW("ignorecase");
            }

            string cond = Ae8xyjk(raldaDex.g[698]);

            bool inequality = false;
            if (extendedOptions)
            {
                inequality = Aeq9qZW(raldaDex.g[699]);
            }

            bool cartesian = false;
            if (extendedOptions)
            {
                cartesian = Aeq9qZW(raldaDex.g[700]);
            }

            bool defaultLeft = false;
            if (extendedOptions)
            {
                defaultLeft = Aeq9qZW(raldaDex.g[701]);
            }

            // right column name
            string rcol = Ae8xyjk(raldaDex.g[702]);

            var matchMode = AeJ4zgz(Ae8xyjk(raldaDex.g[703]));

            // date format
            string dtfmt = null;
            if (extendedOptions)
            {
                dtfmt = Ae8xyjk(raldaDex.g[704]);
            }
            // When the format equals the value at raldaDex.g[705], the format is read from a
            // second option instead, and a null or empty format becomes "yyyy-MM-dd".
            if (dtfmt == raldaDex.g[705])
            {
                dtfmt = Ae8xyjk(raldaDex.g[706]);
            }
            if (string.IsNullOrEmpty(dtfmt))
            {
                dtfmt = "yyyy-MM-dd";
            }

            // parse left columns
            List<int> lcol = new List<int>();

            // The comma-separated index list is used only in index mode with extended options, and
            // each piece goes to raldaDex.AeJWgg as split, so "1, 3" passes " 3" with its leading
            // space.
            if (!ByName && !string.IsNullOrEmpty(indexList))
            {
                if (extendedOptions)
                {
                    foreach (string seq in indexList.Split(','))
                    {
                        int ival = raldaDex.AeJWgg(seq);
                        lcol.Add(ival);
                    }
                }
            }
            else if (!ByName)
            {
                foreach (string row in columnNames)
                {
                    int ival = raldaDex.AeJWgg(row);
                    lcol.Add(ival);
                }
            }
            else
            {
                // In name mode the names must match exactly, including case. A name not in the
                // table is passed to Ae4x5zqZ, and the index Count - 1, read after that call, is
                // used for it.
                foreach (string row in columnNames)
                {
                    int icol = -1;
                    int ncol = currentTable.AeJ3vvx.Count;
                    for (int seq = 0; seq < ncol; seq++)
                    {
                        if (currentTable.AeJ3vvx[seq] == row)
                        {
                            icol = seq;
                            break;
                        }
                    }
                    if (icol > -1)
                    {
                        lcol.Add(icol);
                    }
                    else
                    {
                        currentTable.Ae4x5zqZ(row);
                        lcol.Add(currentTable.AeJ3vvx.Count - 1);
                    }
                }
            }

            // parse right column
            int ircol = 0;
            int atsright = 0;

            if (ByName)
            {
                // cond and rcol must equal a column name exactly. A miss leaves -1, which the
                // checks after this block turn into messages.
                int condIndex = -1;
                int ncol = currentTable.AeJ3vvx.Count;
                for (int seq = 0; seq < ncol; seq++)
                {
                    if (currentTable.AeJ3vvx[seq] == cond)
                    {
                        condIndex = seq;
                        break;
                    }
                }
                ircol = condIndex;

                int rightIndex = -1;
                for (int seq = 0; seq < ncol; seq++)
                {
                    if (currentTable.AeJ3vvx[seq] == rcol)
                    {
                        rightIndex = seq;
                        break;
                    }
                }
                atsright = rightIndex;
                currentTable.Ae1xQ5zk(atsright);
            }
            else
            {
                // In index mode, only the text before the first space of each value is parsed, so
                // "2 Date" gives the index for "2".
                if (cond.Contains(char.ToString(' ')))
                {
                    cond = cond.Substring(0, cond.IndexOf(' '));
                }
                ircol = raldaDex.AeJWgg(cond);

                if (rcol.Contains(char.ToString(' ')))
                {
                    rcol = rcol.Substring(0, rcol.IndexOf(' '));
                }

                atsright = raldaDex.AeJWgg(rcol);
                currentTable.Ae1xQ5zk(atsright);
            }

            if (ircol < 0)
            {
                return raldaDex.g[707];
            }
            if (atsright < 0)
            {
                return raldaDex.g[708];
            }

            // The date window applies only when this option is set and extendedOptions is true.
            // With the option set and extendedOptions false, nothing is joined, and the method
            // returns null with the table unchanged.
            if (Aeq9qZW(raldaDex.g[709]))
            {
                if (extendedOptions)
                {
                    var inclusion = AeQ8qZv(Ae8xyjk(raldaDex.g[710]));

                    Aeq9qZW(raldaDex.g[711]);

                    // start date
                    string startText = Ae8xyjk(raldaDex.g[712]);

                    bool fixedPeriods = Aeq9qZW(raldaDex.g[713]);

                    bool thisPeriod = Aeq9qZW(raldaDex.g[714]);

                    // number of past periods
                    int ipast = Aejw7yW(raldaDex.g[715]);

                    // type of periods
                    var periodType = Aex3qZG(Ae8xyjk(raldaDex.g[716]));

                    Aeq9qZW(raldaDex.g[717]);

                    // end date
                    string endText = Ae8xyjk(raldaDex.g[718]);

                    // option is today, yesterday, ...
                    var relativeEnd = AeqvkV(Ae8xyjk(raldaDex.g[719]));

                    // MaxValue for the start and MinValue for the end serve as sentinels meaning
                    // no date was found. Only a condition column whose Ae1xQ5zk code is 3 has its
                    // range read by AeX5k1zx.
                    DateTime colStart = DateTime.MaxValue;
                    DateTime colEnd = DateTime.MinValue;
                    if (currentTable.Ae1xQ5zk(ircol) == 3)
                    {
                        currentTable.AeX5k1zx(ircol, out colStart, out colEnd);
                    }

                    DateTime endDate = colEnd;

                    // An end text wins over the relative choice. Convert.ToDateTime parses it with
                    // the current culture and throws FormatException on text it cannot read. With
                    // neither an end text nor a relative choice, the end stays at the column's
                    // latest date.
                    if (!string.IsNullOrEmpty(endText))
                    {
                        endDate = Convert.ToDateTime(endText);
                    }
                    else if (relativeEnd != AeJq5kX.AeV1y8zj)
                    {
                        var today = DateTime.Today;

                        if (relativeEnd == AeJq5kX.Ae1vkj9g)
                        {
                            endDate = today;
                        }
                        else if (relativeEnd == AeJq5kX.AekzV1y)
                        {
                            endDate = today.AddDays(-1);
                        }
                        else if (relativeEnd == AeJq5kX.AekX9by)
                        {
                            // Days forward to the coming Saturday, or zero on a Saturday. 6 minus
                            // the DayOfWeek number (Sunday is 0) is never negative, so Wednesday
                            // gives 3 and Sunday gives 6.
                            int days = 6 - ((int)today.DayOfWeek);
                            if (days < 0)
                            {
                                days += 7;
                            }
                            endDate = today.AddDays(days);
                        }
                        else if (relativeEnd == AeJq5kX.AeXXY2b)
                        {
                            // Days forward to the coming Sunday: Wednesday gives 0 - 3 = -3,
                            // lifted to 4. A Sunday stays at 0, so the end is today.
                            int days = 0 - ((int)today.DayOfWeek);
                            if (days < 0)
                            {
                                days += 7;
                            }
                            endDate = today.AddDays(days);
                        }
                        else if (relativeEnd == AeJq5kX.Ae4kZK4g)
                        {
                            // The last day of this month is the first of next month less one day,
                            // so any date in February 2024 gives 29 February.
                            var anchor = new DateTime(today.Year, today.Month, 1);
                            anchor = anchor.AddMonths(1);
                            endDate = anchor.AddDays(-1);
                        }
                        else if (relativeEnd == AeJq5kX.Ae9x5x2yY)
                        {
                            // The last day of the current quarter is the day before the first of
                            // the next quarter. October to December rolls into the next year and
                            // gives 31 December.
                            int month = today.Month;
                            if (month >= 1 && month <= 3)
                            {
                                var anchor = new DateTime(today.Year, 4, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if (month >= 4 && month <= 6)
                            {
                                var anchor = new DateTime(today.Year, 7, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if (month >= 7 && month <= 9)
                            {
                                var anchor = new DateTime(today.Year, 10, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if (month >= 10 && month <= 12)
                            {
                                var anchor = new DateTime(today.Year + 1, 1, 1);
                                endDate = anchor.AddDays(-1);
                            }
                        }
                        else if (relativeEnd == AeJq5kX.AekX1bW)
                        {
                            var anchor = new DateTime(today.Year + 1, 1, 1);
                            endDate = anchor.AddDays(-1);
                        }
                        else if (relativeEnd == AeJq5kX.Aekx1v2v)
                        {
                            // Goes back to the latest Saturday, or stays on today if it is
                            // Saturday. For example, Wednesday gives 3 - 7 = -4 and Sunday -1.
                            int days = 6 - ((int)today.DayOfWeek);
                            if (days > 0)
                            {
                                days -= 7;
                            }
                            endDate = today.AddDays(days);
                        }
                        else if (relativeEnd == AeJq5kX.Aex4x3bV)
                        {
                            // Most recent Sunday, or today on a Sunday. 0 minus the DayOfWeek
                            // number is never positive, so Wednesday gives -3.
                            int days = 0 - ((int)today.DayOfWeek);
                            if (days > 0)
                            {
                                days -= 7;
                            }
                            endDate = today.AddDays(days);
                        }
                        else if (relativeEnd == AeJq5kX.AeKz8kJ)
                        {
                            // The last day of the previous month is the day before the first of
                            // this month. In January this is 31 December of the year before.
                            var anchor = new DateTime(today.Year, today.Month, 1);
                            endDate = anchor.AddDays(-1);
                        }
                        else if (relativeEnd == AeJq5kX.Ae0xXb0y)
                        {
                            // The last day of the previous quarter: January to March gives 31
                            // December of the prior year, and May gives 31 March.
                            int month = today.Month;
                            if (month >= 1 && month <= 3)
                            {
                                var anchor = new DateTime(today.Year, 1, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if (month >= 4 && month <= 6)
                            {
                                var anchor = new DateTime(today.Year, 4, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if (month >= 7 && month <= 9)
                            {
                                var anchor = new DateTime(today.Year, 7, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if (month >= 10 && month <= 12)
                            {
                                var anchor = new DateTime(today.Year, 10, 1);
                                endDate = anchor.AddDays(-1);
                            }
                        }
                        else if (relativeEnd == AeJq5kX.Ae4kx0v9b)
                        {
                            var anchor = new DateTime(today.Year, 1, 1);
                            endDate = anchor.AddDays(-1);
                        }
                    }

                    // With no end found the step returns null and leaves the table unchanged.
                    if (endDate == DateTime.MinValue)
                    {
                        return null;
                    }

                    // start date is the end date minus (this or past) periods
                    DateTime startDate = colStart;
                    // A start text wins. Otherwise, fixedPeriods counts ipast whole periods back
                    // from the end date itself, and thisPeriod counts back from the end of the
                    // period that holds the end date. With neither, the column's earliest date is
                    // used.
                    if (!string.IsNullOrEmpty(startText))
                    {
                        startDate = Convert.ToDateTime(startText);
                    }
                    else if (fixedPeriods)
                    {
                        if (periodType == Ae6kq8xW.AevG9xw)
                        {
                            // Daily periods cover ipast days including the end date, so ipast 7
                            // with an end of 10 January gives 4 January.
                            startDate = endDate.AddDays(-1 * ipast + 1);
                        }
                        else if (periodType == Ae6kq8xW.AeV7yqQ)
                        {
                            // Both week types step back 7 * ipast days, so ipast 2 with an end of
                            // Wednesday 10 January 2024 gives Wednesday 27 December 2023.
                            startDate = endDate.AddDays(-7 * ipast);
                        }
                        else if (periodType == Ae6kq8xW.AeK2y9jX)
                        {
                            startDate = endDate.AddDays(-7 * ipast);
                        }
                        else if (periodType == Ae6kq8xW.Ae0vKJ8z)
                        {
                            // Month, quarter and year periods shift by calendar units, and
                            // AddMonths keeps the day within the target month, so 31 March 2024
                            // less one month gives 29 February.
                            startDate = endDate.AddMonths(-1 * ipast);
                        }
                        else if (periodType == Ae6kq8xW.AeK7yXG)
                        {
                            startDate = endDate.AddMonths(-3 * ipast);
                        }
                        else if (periodType == Ae6kq8xW.AevYQ6x)
                        {
                            startDate = endDate.AddYears(-1 * ipast);
                        }
                    }
                    else if (thisPeriod)
                    {
                        if (periodType == Ae6kq8xW.AevG9xw)
                        {
                            startDate = endDate.AddDays(-1 * ipast + 1);
                        }
                        else if (periodType == Ae6kq8xW.AeV7yqQ)
                        {
                            // For a week ending on Saturday, anchor is the Sunday after that
                            // Saturday. For Wednesday 10 January 2024, days is 3, Saturday is 13
                            // January and anchor is 14 January, so ipast 1 gives Sunday 7 January.
                            int days = 6 - ((int)endDate.DayOfWeek);
                            if (days < 0)
                            {
                                days += 7;
                            }
                            var anchor = endDate.AddDays(days + 1);
                            startDate = anchor.AddDays(-7 * ipast);
                        }
                        else if (periodType == Ae6kq8xW.AeK2y9jX)
                        {
                            // For a week ending on Sunday, anchor is the Monday after. For
                            // Wednesday 10 January 2024, days is -3 + 7 = 4, giving Sunday 14
                            // January and anchor 15 January, so ipast 1 gives Monday 8 January. An
                            // end on a Sunday counts as the last day of its week.
                            int days = 0 - ((int)endDate.DayOfWeek);
                            if (days < 0)
                            {
                                days += 7;
                            }
                            var anchor = endDate.AddDays(days + 1);
                            startDate = anchor.AddDays(-7 * ipast);
                        }
                        else if (periodType == Ae6kq8xW.Ae0vKJ8z)
                        {
                            // Anchor is the first of the next month, so an end of 10 January gives
                            // 1 January with ipast 1 and 1 November of the year before with ipast
                            // 3.
                            var anchor = new DateTime(endDate.Year, endDate.Month, 1);
                            anchor = anchor.AddMonths(1);
                            startDate = anchor.AddMonths(-1 * ipast);
                        }
                        else if (periodType == Ae6kq8xW.AeK7yXG)
                        {
                            // Anchor is the first day of the next quarter, so an end in May with
                            // ipast 2 gives 1 July less six months, which is 1 January.
                            int month = endDate.Month;
                            if (month >= 1 && month <= 3)
                            {
                                var anchor = new DateTime(endDate.Year, 4, 1);
                                startDate = anchor.AddMonths(-3 * ipast);
                            }
                            else if (month >= 4 && month <= 6)
                            {
                                var anchor = new DateTime(endDate.Year, 7, 1);
                                startDate = anchor.AddMonths(-3 * ipast);
                            }
                            else if (month >= 7 && month <= 9)
                            {
                                var anchor = new DateTime(endDate.Year, 10, 1);
                                startDate = anchor.AddMonths(-3 * ipast);
                            }
                            else if (month >= 10 && month <= 12)
                            {
                                var anchor = new DateTime(endDate.Year + 1, 1, 1);
                                startDate = anchor.AddMonths(-3 * ipast);
                            }
                        }
                        else if (periodType == Ae6kq8xW.AevYQ6x)
                        {
                            // Anchor is 1 January of the next year, so ipast 1 starts on 1 January
                            // of the end date's own year.
                            var anchor = new DateTime(endDate.Year + 1, 1, 1);
                            startDate = anchor.AddYears(-1 * ipast);
                        }
                    }
                    // A start date after the end date is clamped to the end date, so the range
                    // holds at least that single day. A start still at its sentinel is left for
                    // the check below.
                    if (startDate > endDate && startDate != DateTime.MaxValue)
                    {
                        startDate = endDate;
                    }

                    // A start still at MaxValue, when no start text, period option or column range
                    // supplied one, ends the step with null, and no join runs.
                    if (startDate == DateTime.MaxValue ||
                        endDate == DateTime.MinValue)
                    {
                        return null;
                    }
                    // The window and the inclusion value go to AeqyK6b. A message in AeVYZY is
                    // returned and the current table is kept; otherwise the joined table replaces
                    // it.
                    var joined = await currentTable.AeqyK6b(lcol, ignorec, inequality,
                        ircol, atsright, matchMode, dtfmt,
                        inclusion, startDate, endDate,
                        cartesian, defaultLeft,
                        cts);

                    if (!string.IsNullOrEmpty(joined.AeVYZY))
                    {
                        return joined.AeVYZY;
                    }

                    Ae1k2jx6y["ᴁ Current Table"]=joined;
                }
            }
            else
            {
                // Without a date window, the join receives Ae5g5yw.AeV1y8zj and null start and end
                // dates, with the same column, case, inequality, match and format values.
                var joined = await currentTable.AeqyK6b(lcol, ignorec, inequality,
                        ircol, atsright, matchMode, dtfmt,
                        Ae5g5yw.AeV1y8zj, null, null,
                        cartesian, defaultLeft,
                        cts);

                if (!string.IsNullOrEmpty(joined.AeVYZY))
                {
                    return joined.AeVYZY;
                }

                Ae1k2jx6y["ᴁ Current Table"]=joined;
            }

            return null;
        }

        /// <summary>
        /// Pivot by method
        /// </summary>
        private async System.Threading.Tasks.Task<string> Ae9j6wk4b(string p, CancellationTokenSource cts)
        {
            if (!Ae1k2jx6y.ContainsKey("ᴁ Current Table"))
            {
                Ae1k2jx6y.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae1k2jx6y["ᴁ Current Table"];

            if (currentTable.AeK3jk7k == 0)
            {
                return null;
            }

            // colTypes is indexed by column position further on, so every index left in tojoin
            // needs an entry there.
            var colNames = currentTable.AeJ3vvx;
            Dictionary<int, int> colTypes = currentTable.AexJby;

            // Index mode reads the list from one option and uses "ZZZ" as the marker for running
            // to the last column, while name mode reads another option and uses "LastColumn". Each
            // marker is searched for before its loop, so it applies to entries on both sides of
            // it.
            bool byIndex = Aeq9qZW(raldaDex.g[572]);

            bool toLast = false;

            List<int> tojoin = new List<int>();

            int ncol = currentTable.AeJ3vvx.Count;
            if (byIndex)
            {
                List <string> colList = Aeqv5vZ(raldaDex.g[575]);
                if (colList.Contains("ZZZ"))
                {
                    toLast = true;
                }

                foreach (string colName in colList)
                {
                    if (colName != "ZZZ")
                    {
                        int colIndex = raldaDex.AeJWgg(colName);
                        // An index past the last column is an error only without the marker; with
                        // the marker, that entry is skipped.
                        if (colIndex < ncol)
                        {
                            tojoin.Add(colIndex);
                        }
                        else
                        {
                            if (!toLast)
                            {
                                return raldaDex.g[604]+ raldaDex.Ae2kvJ9x+colName;
                            }
                        }
                    }
                }
            }
            else
            {
                List<string> colList = Aeqv5vZ(raldaDex.g[603]);
                if(colList.Contains("LastColumn"))
                {
                    toLast = true;
                }

                foreach (string colName in colList)
                {
                    // Names are compared after lowercasing both sides, and the first matching
                    // position is taken.
                    if (colName != "LastColumn")
                    {
                        bool foundc = false;
                        for (int i = colNames.Count, id = 0; id < i; id++)
                        {
                            if (colName.ToLower() == colNames[id].ToLower())
                            {
                                foundc = true;
                                tojoin.Add(id);
                                break;
                            }
                        }
                        if (!foundc)
                        {
                            // With the marker, an unknown name is skipped only after at least one
                            // earlier name has matched. An unknown first name still ends the
                            // command, so ["Qty", "Nope", "LastColumn"] runs on, but ["Nope",
                            // "Qty", "LastColumn"] returns the message.
                            if (tojoin.Count == 0 || !toLast)
                            {
                                return raldaDex.g[604] + raldaDex.Ae2kvJ9x + colName;
                            }
                        }
                    }
                }
            }

            if (toLast && tojoin.Count > 0)
            {
                // After sorting, the first entry is the lowest index, and the range runs from it
                // through the last column. With columns 2 and 5 and 8 columns in total, the result
                // is 2 through 7. An empty list skips this block and reaches the no-columns message.
                tojoin.Sort();
                int ivmax = tojoin[0];
                if (ivmax < ncol)
                {
                    tojoin.Clear();
                    for (int id = ivmax; id < ncol; id++)
                    {
                        tojoin.Add(id);
                    }
                }
            }

            // field name for key values
            var keyField = Ae8xyjk(raldaDex.g[720]);

            // field name for values
            var valueField = Ae8xyjk(raldaDex.g[721]);

            if (tojoin.Count > 0)
            {
                // Every chosen column must share the type code of the first, and a single mismatch
                // ends the command with a message before AeqkZX runs.
                foreach (int ts in tojoin)
                {
                    if (colTypes[tojoin[0]] != colTypes[ts])
                    {
                        return raldaDex.g[722];
                    }
                }

                // keyField and valueField go to AeqkZX as read. On success the returned table
                // replaces the current one; otherwise its AeVYZY text is returned and the old
                // table stays.
                var result = await currentTable.AeqkZX(tojoin, keyField,
                    valueField, cts);

                if (string.IsNullOrEmpty(result.AeVYZY))
                { 
                Ae1k2jx6y["ᴁ Current Table"]=result; 
                }
                else
                {
                    return result.AeVYZY;
                }
            }
            else
            {
                // An empty column list ends with a message. This happens when every index was out
                // of range under the marker, or when the marker was the only entry.
                return raldaDex.g[723];
            }

            return null;
        }
    }
}
