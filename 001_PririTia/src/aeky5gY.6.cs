/*
 * Runs table-wide analytics steps on the aeTable stored in AeKXw1b under "ᴁ Current Table". Each
 * method first makes sure that entry exists, reads its options through AeXW2bZ, Ae3qBQX and
 * AeQq8v2x keyed by raldaDex.g entries, and turns column names or positions into column indexes.
 * It then passes the work to an aeTable method. Several methods build a new aeTable and store it
 * back under the same key, so the next step works on that result. Every method returns a string:
 * null, a raldaDex.g message, or whatever the table method returned. Cancellation through the
 * CancellationTokenSource yields raldaDex.g[48].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syncfusion.Blazor;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        #region Analytics Methods AH-AJ
        /// <summary>
        /// Builds the column index list colIdx from the options, then dispatches on opt to one
        /// aeTable operation and returns its message. Columns come either from positions through
        /// raldaDex.AeXzj0y, when the option at raldaDex.g[639] is set, or from names matched
        /// without regard to case against Ae3j9bbx. The arguments args are not read.
        /// </summary>
        private async Task<string> Ae1jvX1k(string args, System.Threading.CancellationTokenSource cts)
        {
            // Creates the current-table entry on first use so the indexer on the next statement
            // cannot throw KeyNotFoundException; the same guard opens every method below.
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
            {

                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable table = AeKXw1b["ᴁ Current Table"];
            // With a zero AekXg1x, no column is resolved, nothing is changed and null is returned.
            if (table.AekXg1x == 0)
            {
                return null;
            }

            string err = null;
            System.Collections.Generic.SortedDictionary<int, string> colNames = table.Ae3j9bbx;
            System.Collections.Generic.SortedDictionary<int, int> colTypes = table.AexK6zk;
            // hasSplit picks position-based or name-based column lookup in every branch below.
            bool hasSplit = AeQq8v2x(raldaDex.g[639]);
            System.Collections.Generic.List<int> colIdx = new List<int>();
            // VarCount is the upper bound for positions from AeXzj0y: a position at or above it is
            // either skipped or reported as an error, depending on the branch.
            int VarCount = table.Ae3j9bbx.Count;
            bool toEnd = false;

            string opt = AeXW2bZ(raldaDex.g[666]);
            if (table.AekXg1x > 0)
            {
                // Any opt other than the four values at raldaDex.g[667] to raldaDex.g[670] takes
                // its columns from the general selection lists.
                if (!opt.Equals(raldaDex.g[667]) && !opt.Equals(raldaDex.g[668]) && !opt.Equals(raldaDex.g[669]) && !opt.Equals(raldaDex.g[670]))
                {
                    if (hasSplit)
                    {
                        List<string> selList = Ae3qBQX(raldaDex.g[585]);
                        // The marker "ZZZ" sets toEnd and is itself never turned into a position.
                        if (selList.Contains("ZZZ"))
                        {
                            toEnd = true;
                        }

                        foreach (string sel in selList)
                        {
                            if (sel != "ZZZ")
                            {
                                int bufPos = raldaDex.AeXzj0y(sel);
                                // In this branch an out-of-range position is dropped without an
                                // error, while the option-specific branches below return the
                                // raldaDex.g[671] message for the same case.
                                if (bufPos < VarCount)
                                {
                                    colIdx.Add(bufPos);
                                }
                            }
                            
                        }
                    }
                    else
                    {
                        System.Collections.Generic.List<string> nameList = Ae3qBQX(raldaDex.g[584]);
                        foreach (string st in nameList)
                        {
                            bool found = false;
                            int VarLen = colNames.Count;
                            // The loop indexes colNames by 0 to Count-1, so it relies on the keys
                            // running without gaps from 0; a missing key would throw
                            // KeyNotFoundException. The first matching column wins.
                            for (int i = 0; i < VarLen; i++)
                            {
                                if (st.ToLower() == colNames[i].ToLower())
                                {
                                    found = true;
                                    colIdx.Add(i);
                                    break;
                                }
                            }
                            if (!found)
                            {
                                // An unmatched name is allowed only when the list also holds
                                // "LastColumn" and some earlier name already matched; toEnd is
                                // then set. For names ["B","LastColumn"] over columns A,B,C: B
                                // gives index 1, "LastColumn" matches nothing, colIdx is not
                                // empty, so toEnd is true. Any other unmatched name returns
                                // raldaDex.g[671] joined by AeKbGq with that name.
                                if (nameList.Contains("LastColumn") && colIdx.Count > 0)
                                {
                                    toEnd = true;
                                }
                                else { return raldaDex.g[671] + raldaDex.AeKbGq + st; }
                            }
                        }
                    }
                    // Extends the selection from its smallest index to the last column.
                    if (toEnd && colIdx.Count > 0)
                    {
                        colIdx.Sort();
                        int minIdx = colIdx[0];
                        int varLen2 = colNames.Count;
                        for (int i = minIdx; i < varLen2; i++)
                        {
                            // Type code 2 columns are appended even if already selected, and type
                            // code 0 columns only if absent. Example: colIdx [1], types
                            // {0:0,1:2,2:0,3:1}. The scan starts at 1: index 1 (type 2) is added
                            // again, index 2 (type 0) is added, and index 3 (type 1) is skipped.
                            // After sorting the result is [1,1,2].
                            if (colTypes[i] == 2 || (colTypes[i] == 0 && !colIdx.Contains(i)))
                            {
                                colIdx.Add(i);
                            }
                        }
                        // Sorting again places the appended indexes in ascending order before the
                        // table method sees them.
                        colIdx.Sort();
                    }
                    
                }
                else if (opt.Equals(raldaDex.g[667]))
                {
                    if (hasSplit)
                    {
                        System.Collections.Generic.List<string> lhsList = Ae3qBQX(raldaDex.g[672]);
                        foreach (string st in lhsList)
                        {

                            int bufPos = raldaDex.AeXzj0y(st);
                            if (bufPos < VarCount)
                            {
                                colIdx.Add(bufPos);
                            }
                            else
                            {
                                return raldaDex.g[671] + raldaDex.AeKbGq + st;
                                }
                            
                        }
                    }
                    else
                    {
                        System.Collections.Generic.List<string> lhsNames = Ae3qBQX(raldaDex.g[673]);
                       foreach (string st in lhsNames)
                        {
                            bool found = false;
                            int VarLen = colNames.Count;
                            for (int i = 0; i < VarLen; i++)
                            {
                                if (st.ToLower() == colNames[i].ToLower())
                                {
                                    found = true;
                                    colIdx.Add(i);
                                    break;
                                }
                            }
                            if (!found) { return raldaDex.g[671] + raldaDex.AeKbGq + st; }
                        }
                    }
                }
                else if (opt.Equals(raldaDex.g[668]))
                {
                    if (hasSplit)
                    {
                        System.Collections.Generic.List<string> lhsList = Ae3qBQX(raldaDex.g[672]);
                        foreach (string st in lhsList)
                        {
                            int bufPos = raldaDex.AeXzj0y(st);
                            if (bufPos < VarCount)
                            {
                                colIdx.Add(bufPos);
                            }
                            else
                            {
                                return raldaDex.g[671] + raldaDex.AeKbGq + st;
                            }
                            
                        }
                    }
                    else
                    {
                        System.Collections.Generic.List<string> lhsNames = Ae3qBQX(raldaDex.g[673]);
                        foreach (string st in lhsNames)
                        {
                            bool found = false;
                            int VarLen = colNames.Count;
                            for (int i = 0; i < VarLen; i++)
                            {
                                if (st.ToLower() == colNames[i].ToLower())
                                {
                                    found = true;
                                    colIdx.Add(i);
                                    break;
                                }
                            }
                            if (!found) {   return raldaDex.g[671] + raldaDex.AeKbGq + st; }
                        }
                    }
                }
                else if (opt.Equals(raldaDex.g[669]))
                {
                    if (hasSplit)
                    {
                        System.Collections.Generic.List<string> lhsList = Ae3qBQX(raldaDex.g[672]);
                        foreach (string st in lhsList)
                        {
                            int bufPos = raldaDex.AeXzj0y(st);
                            if (bufPos < VarCount)
                            {
                                colIdx.Add(bufPos);
                                // The break keeps only the first left position; if that first
                                // entry is out of range, the error is returned instead.
                                break;
                            }
                            else
                            {
                                return raldaDex.g[671] + raldaDex.AeKbGq + st;
                            }
                        }
                        System.Collections.Generic.List<string> rhsList = Ae3qBQX(raldaDex.g[674]);
                        foreach (string st in rhsList)
                        {
                            // "ZZZ" on the right side selects the last index, colTypes.Count - 1.
                            if (st == "ZZZ")
                            {
                                colIdx.Add((colTypes.Count - 1));
                                break;
                            }
                            int bufPos = raldaDex.AeXzj0y(st);
                            if (bufPos < VarCount)
                            {
                                colIdx.Add(bufPos);
                                break;
                            }
                            else
                            {
                                return raldaDex.g[671] + raldaDex.AeKbGq + st;
                            }
                        }
                    }
                    else
                    {
                        // In name mode, every left name is added, not just the first one as in
                        // position mode.
                        System.Collections.Generic.List<string> lhsNames = Ae3qBQX(raldaDex.g[673]);
                        foreach (string st in lhsNames)
                        {
                            bool found = false;
                            int VarLen = colNames.Count;
                            for (int i = 0; i < VarLen; i++)
                            {
                                if (st.ToLower() == colNames[i].ToLower())
                                {
                                    found = true;
                                    colIdx.Add(i);
                                    break;
                                }
                            }
                            if (!found) {   return raldaDex.g[671] + raldaDex.AeKbGq + st; }
                        }
                        System.Collections.Generic.List<string> rhsNames = Ae3qBQX(raldaDex.g[675]);
                        foreach (string st in rhsNames)
                        {
                            bool found = false;
                            int VarLen = colNames.Count;
                            for (int i = 0; i < VarLen; i++)
                            {
                                if (st.ToLower() == colNames[i].ToLower())
                                {
                                    found = true;
                                    colIdx.Add(i);
                                    break;
                                }
                            }
                            if (!found)
                            {
                                // "LastColumn" resolves to the last index. The loop leaves varScan
                                // at colTypes.Count - 1 (for example 3 with four columns), or at 0
                                // when there are no column types.
                                if (st == "LastColumn")
                                {
                                    int varScan = 0;
                                    for (int i = 0; i < colTypes.Count; i++)
                                    {
                                        varScan = i;
                                    }
                                    colIdx.Add(varScan);
                                }
                                else { return raldaDex.g[671] + raldaDex.AeKbGq + st; }
                            }
                        }
                    }
                }
                else if (opt.Equals(raldaDex.g[670]))
                {

                    if (hasSplit)
                    {
                        string lhs = AeXW2bZ(raldaDex.g[672]);
                        int bufPos = raldaDex.AeXzj0y(lhs);
                        if (bufPos < VarCount)
                        {
                            colIdx.Add(bufPos);
                        }
                        else
                        {
                            return raldaDex.g[671] + raldaDex.AeKbGq + lhs;
                        }
                        // ke is the left index just added; ka is the right position and is not
                        // checked against VarCount.
                        int ke = colIdx[colIdx.Count - 1];
                        int ka = raldaDex.AeXzj0y(AeXW2bZ(raldaDex.g[674]));
                        if ((ke + 1) < colTypes.Count)
                        {
                            // Adds ke+1 up to the smaller of ka and the last index. With ke=1,
                            // ka=3 and five columns, the result is [1,2,3]. When ka is at or below
                            // ke, only the left column remains.
                            for (int i = (ke + 1); i < colTypes.Count; i++)
                            {
                                if (i <= ka)
                                {
                                    colIdx.Add(i);
                                }
                            }
                        }

                    }
                    else
                    {
                        string lhs = AeXW2bZ(raldaDex.g[673]);
                        bool found = false;
                        int VarLen = colNames.Count;
                        for (int i = 0; i < VarLen; i++)
                        {
                            if (lhs.ToLower() == colNames[i].ToLower())
                            {
                                found = true;
                                colIdx.Add(i);
                                break;
                            }
                        }
                        if (!found) { return raldaDex.g[671] + raldaDex.AeKbGq + lhs; }
                        int ke = colIdx[colIdx.Count - 1];
                        int ka = ke;
                        string rhs = AeXW2bZ(raldaDex.g[675]);
                        bool foundR = false;
                        int VarLenR = colNames.Count;
                        for (int i = 0; i < VarLenR; i++)
                        {
                            if (rhs.ToLower() == colNames[i].ToLower())
                            {
                                ka = i;
                                foundR = true;
                                break;
                            }
                        }
                        if (!foundR)
                        {
                            if (rhs == "LastColumn")
                            {
                                // "LastColumn" sets ka to Count, one past the last index. Because
                                // the loop stops at colTypes.Count, the range still ends at the
                                // last column.
                                ka = colNames.Count;
                            }
                            else { return raldaDex.g[671] + raldaDex.AeKbGq + rhs; }
                        }
                        if ((ke + 1) < colTypes.Count)
                        {
                            for (int i = (ke + 1); i < colTypes.Count; i++)
                            {
                                if (i <= ka)
                                {
                                    colIdx.Add(i);
                                }
                            }
                        }

                    }

                }
            }

            // dtFmt is assigned only in the branches that use it.
            string dtFmt;

            if (opt == raldaDex.g[676])
            {
                if (table.AekXg1x == 0)
                {
                    return null;
                }
                else
                {
                    dtFmt = AeXW2bZ(raldaDex.g[677]);
                    // The text read at raldaDex.g[678] is first passed through AeQ1kZB, which is
                    // awaited with the same cts, and that result is applied to each selected
                    // column.
                    string nwv = await AeQ1kZB(AeXW2bZ(raldaDex.g[678]), cts);
                    foreach (int idx in colIdx)
                    {
                        // err is overwritten on each pass, so only the message for the last column
                        // in colIdx is returned.
                        err = table.AeJxq4b(idx, dtFmt, nwv);
                    }
                }
            }
            else if (opt == raldaDex.g[679])
            {
                if (table.AekXg1x == 0)
                {
                    return null;
                }
                else
                {
                    string opr = AeXW2bZ(raldaDex.g[680]);
                    string val = AeXW2bZ(raldaDex.g[681]);
                    // All selected columns are passed to Aeqjkq together with the operator and
                    // value text.
                    err = table.Aeqjkq(colIdx, opr, val);
                }
            }
            else if (opt == raldaDex.g[682])
            {
                if (table.AekXg1x == 0)
                {
                    return null;
                }
                else
                {
                    string oldVal = AeXW2bZ(raldaDex.g[683]);
                    string newVal = AeXW2bZ(raldaDex.g[684]);
                    err = table.Ae6qkQ7w(colIdx, oldVal, newVal);
                }
            }
            else if (opt == raldaDex.g[685])
            {
                if (table.AekXg1x == 0)
                {
                    return null;
                }
                else
                {
                    string lr = AeXW2bZ(raldaDex.g[686]);
                    string rw = AeXW2bZ(raldaDex.g[687]);
                    string sq = AeXW2bZ(raldaDex.g[688]);
                    int wd = 0;
                    // The width must parse as a non-zero int. "abc" or "0" returns raldaDex.g[689]
                    // before the table is touched; a negative number is passed through.
                    if (!int.TryParse(lr, out wd) || wd == 0)
                    {
                        return raldaDex.g[689];
                    }
                    else
                    {
                        err = table.Ae6qyV2k(colIdx, wd, rw, sq);
                    }
                }
            }
            else if (opt == raldaDex.g[690])
            {
                if (table.AekXg1x == 0)
                {
                    return null;
                }
                else
                {
                    string pat = AeXW2bZ(raldaDex.g[691]);
                    string sb = AeXW2bZ(raldaDex.g[692]);
                    string oa = AeXW2bZ(raldaDex.g[693]);
                    err = table.Aeqvv4g(colIdx, pat, sb, oa);
                }
            }
            else if (opt == raldaDex.g[667])
            {
                dtFmt = AeXW2bZ(raldaDex.g[694]);
                string nw = await AeQ1kZB(AeXW2bZ(raldaDex.g[205]), cts);
                // Ae9xwv9k turns the option text into an Aek5g4wW value for the table method.
                Aek5g4wW ty = Ae9xwv9k(AeXW2bZ(raldaDex.g[695]));
                err = table.AeQY8v2j(colIdx, dtFmt, ty, nw);
            }
            else if (opt == raldaDex.g[668])
            {
                string dt = AeXW2bZ(raldaDex.g[694]);
                if (table.AekXg1x == 0)
                {
                    table.AeXQK6k(dt);
                    return null;
                }
                Aek5g4wW ty = Ae9xwv9k(AeXW2bZ(raldaDex.g[695]));
                string dlm = AeXW2bZ(raldaDex.g[696]);
                // dlm is the extra text read at raldaDex.g[696] and passed to AeBxX along with the
                // columns, the name dt and the type.
                err = table.AeBxX(colIdx, dt, ty, dlm);
            }
            else if (opt == raldaDex.g[669])
            {
                string dt = AeXW2bZ(raldaDex.g[694]);
                if (table.AekXg1x == 0)
                {
                    table.AeXQK6k(dt);
                    return null;
                }
                Aek5g4wW ty = Ae9xwv9k(AeXW2bZ(raldaDex.g[697]));
                // This branch differs from the two around it only in the option read for the
                // Aek5g4wW value and in the table method called.
                err = table.AeQyVx(colIdx, dt, ty);
            }
            else if (opt == raldaDex.g[670])
            {
                string dt = AeXW2bZ(raldaDex.g[694]);
                if (table.AekXg1x == 0)
                {
                    table.AeXQK6k(dt);
                    return null;
                }
                Aek5g4wW ty = Ae9xwv9k(AeXW2bZ(raldaDex.g[698]));
                err = table.AeqZgb(colIdx, dt, ty);
            }
            // err stays null when opt matches none of the branches.
            return err;
        }
        /// <summary>
        /// Combines the current table with a second table into a new aeTable through AeQKVy, then
        /// makes that new table current.
        /// </summary>
        private async Task<string> AeJ5gBb(string p, System.Threading.CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
            {

                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            string tableName = AeXW2bZ(raldaDex.g[631]);
            // Both the table name and the source reference pass through AeVyV before use.
            tableName = await AeVyV(tableName, cts);
            string sourceRef = AeXW2bZ(raldaDex.g[632]);
            sourceRef = await AeVyV(sourceRef, cts);
            aeTable other = null;
            // A non-empty source reference takes precedence; its table is loaded through
            // Ae0j7bb4y.AeQZ0jz, and the name is then ignored.
            if (!string.IsNullOrEmpty(sourceRef))
            {
                other = await Ae0j7bb4y.AeQZ0jz(sourceRef, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                // A named table must already be stored in AeKXw1b; otherwise raldaDex.g[699] is
                // returned.
                if (!AeKXw1b.TryGetValue(tableName, out other))
                {
                    return raldaDex.g[699];
                }
            }
            // Reached with a null table when both inputs are empty or the load returned null; the
            // message raldaDex.g[700] is returned.
            if (other == null)
            {
                return raldaDex.g[700];
            }
            aeTable current = AeKXw1b["ᴁ Current Table"];
            aeTable result = new aeTable(this);
            System.Collections.Generic.List<string> keys = Ae3qBQX(raldaDex.g[584]);
            bool opt1 = AeQq8v2x(raldaDex.g[701]);
            bool xprt = AeQq8v2x(raldaDex.g[702]);
            bool ic = AeQq8v2x("ignorecase");
            bool sr = AeQq8v2x(raldaDex.g[703]);
            // The three Ae5jbGG values come from option text through Ae0jqyQ.
            Ae5jbGG ao = Ae0jqyQ(AeXW2bZ(raldaDex.g[704]));
            Ae5jbGG bo = Ae0jqyQ(AeXW2bZ(raldaDex.g[705]));
            Ae5jbGG co = Ae0jqyQ(AeXW2bZ(raldaDex.g[706]));
            string err = await current.AeQKVy(other, result, keys, opt1, xprt, ic, sr, ao, bo, co, cts);
            // The result replaces the current table even when AeQKVy returned a non-null message.
            AeKXw1b["ᴁ Current Table"] = result;
            return err;
        }
        /// <summary>
        /// Resolves a second table exactly as the method above does, then runs one of two
        /// operations chosen by the option read at raldaDex.g[707].
        /// </summary>
        private async Task<string> Ae3jG1b3y(string args, System.Threading.CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
            {

                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }
            string dts = null;
            string tableName = AeXW2bZ(raldaDex.g[631]);
            tableName = await AeVyV(tableName, cts);
            string sourceRef = AeXW2bZ(raldaDex.g[632]);
            sourceRef = await AeVyV(sourceRef, cts);
            aeTable other = null;
            if (!string.IsNullOrEmpty(sourceRef))
            {
                other = await Ae0j7bb4y.AeQZ0jz(sourceRef, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                if (!AeKXw1b.TryGetValue(tableName, out other))
                {
                    return raldaDex.g[699];
                }
            }
            if (other == null)
            {
                return raldaDex.g[700];
            }
            aeTable current = AeKXw1b["ᴁ Current Table"];
            aeTable result = new aeTable(this);
            System.Collections.Generic.List<string> keys = Ae3qBQX(raldaDex.g[584]);
            bool ic = AeQq8v2x("ignorecase");
            bool sr = AeQq8v2x(raldaDex.g[703]);
            string mo = AeXW2bZ(raldaDex.g[707]);
            // Here ao and bo stay as raw option text and are not converted through Ae0jqyQ as in
            // the method above.
            string ao = AeXW2bZ(raldaDex.g[706]);
            string bo = AeXW2bZ(raldaDex.g[705]);
            List<string> lca = Ae3qBQX(raldaDex.g[708]);
            string xDim = AeXW2bZ(raldaDex.g[709]);
            string yDim = AeXW2bZ(raldaDex.g[710]);
            string val = AeXW2bZ(raldaDex.g[711]);
            string ep = AeXW2bZ(raldaDex.g[712]);
            // When mo equals raldaDex.g[713], AeQj1wG works on the current table itself and the
            // new result table is left unused. Otherwise AeQkvw fills result, and result becomes
            // current.
            if (mo == raldaDex.g[713])
            {
                dts = await current.AeQj1wG(other, keys, ic, sr, xDim, yDim, val, ep, cts);
                AeKXw1b["ᴁ Current Table"] = current;
            }
            else
            {
                dts = await current.AeQkvw(other, result, keys, ao, bo, ic, sr, cts);
                AeKXw1b["ᴁ Current Table"] = result;
            }
            return dts;
        }
        /// <summary>
        /// Applies per-column conversion entries from the list at raldaDex.g[714] to the current
        /// table in place. It stops at the first column it cannot resolve and returns
        /// raldaDex.g[715].
        /// </summary>
        private async Task<string> AeJ8gbW(string p, System.Threading.CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
            {

                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable table = AeKXw1b["ᴁ Current Table"];
            if (table.AekXg1x == 0) { return null; }

            string dts = null;
            bool hasSplit = AeQq8v2x(raldaDex.g[639]);
            List<string> ofStr = Ae3qBQX(raldaDex.g[714]);
            foreach (string str in ofStr)
            {
                string st = str;
                // An entry ending in a space followed by "♦" gets one more space appended before
                // it is parsed.
                if (st != null && st.EndsWith(char.ToString(' ') + "♦"))
                {
                    st += " ";
                }
                // Entries without AeKbGq are skipped without any message.
                if (st.Contains(raldaDex.AeKbGq))
                {
                    int thisPos = -1;
                    if (hasSplit)
                    {
                        // In position mode, the column reference is the text before the first
                        // space, converted by raldaDex.AeXzj0y.
                        thisPos = raldaDex.AeXzj0y(st.Substring(0, st.IndexOf(' ')));
                    }
                    else
                    {
                        // In name mode, the column name lies between the first space and the start
                        // of AeKbGq. The match uses Ae7kjqQ and, unlike the other name lookups, is
                        // case-sensitive.
                        string colName = st.Substring(st.IndexOf(' ') + 1, st.IndexOf(raldaDex.AeKbGq) - st.IndexOf(' ') - 1);
                        int Lx = table.Ae3j9bbx.Count;
                        for (int i = 0; i < Lx; i++)
                        {
                            if (table.Ae7kjqQ(i) == colName)
                            {
                                thisPos = i;
                                break;
                            }
                        }
                    }

                    // Entries before the failing one stay applied, because the table is changed in
                    // place.
                    if (thisPos == -1)
                    {
                        dts = raldaDex.g[715];
                        break;
                    }
                    // The remainder starts three characters after the start of AeKbGq and must
                    // hold an operand word, a space and then the code. Without that space, IndexOf
                    // returns -1 and Substring throws ArgumentOutOfRangeException.
                    string nArgs = st.Substring(st.IndexOf(raldaDex.AeKbGq) + 3);
                    int tipo = table.Aex4jKZ(thisPos);
                    AeJVJB operand = Ae1qgGV(nArgs.Substring(0, nArgs.IndexOf(' ')));
                    // Ae1k1q0wg, AeX8vqZ and Aekq0ww act only when the column ends at type 1.
                    // AexV3z1w, Ae0jGWB and AeXvzy act only at type 2. AeKQ4yG, AeXkGw and Ae6kQyW
                    // act only at type 3.
                    string code = nArgs.Substring(nArgs.IndexOf(' ') + 1);

                    // Each operand applies the code only for one type code. For some other types
                    // it first calls a method with an empty string; the type is read again after
                    // that, so the converted column gets the code too. For unlisted types nothing
                    // happens.
                    if (operand == AeJVJB.Ae1k1q0wg)
                    {
                        if (tipo == 2)
                        {
                            table.Ae7j8qVQ(thisPos, string.Empty);
                        }
                        else if (tipo == 3)
                        {
                            table.Ae9j2vJj(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 1)
                        {
                            table.AejVJ5k(thisPos, code);
                        }
                    }
                    else if (operand == AeJVJB.AeX8vqZ)
                    {
                        if (tipo == 3)
                        {
                            table.Ae9j2vJj(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 1)
                        {
                            table.Ae9jQ0vJ(thisPos, code);
                        }
                    }
                    else if (operand == AeJVJB.Aekq0ww)
                    {
                        if (tipo == 2)
                        {
                            table.Ae7j8qVQ(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 1)
                        {
                            table.Aejv9jx(thisPos, code);
                        }
                    }
                    else if (operand == AeJVJB.AexV3z1w)
                    {
                        if (tipo == 3)
                        {
                            table.Ae5jqK7g(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 2)
                        {
                            table.Ae7j8qVQ(thisPos, code);
                        }
                    }
                    else if (operand == AeJVJB.Ae0jGWB)
                    {
                        if (tipo == 1)
                        {
                            table.Ae9jQ0vJ(thisPos, string.Empty);
                        }
                        else if (tipo == 3)
                        {
                            table.Ae5jqK7g(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 2)
                        {
                            table.AeQyw2z(thisPos, code);
                        }
                    }
                    else if (operand == AeJVJB.AeXvzy)
                    {
                        if (tipo == 1)
                        {
                            table.Ae9jQ0vJ(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 2)
                        {
                            table.AejQVz(thisPos, code);
                        }
                    }
                    else if (operand == AeJVJB.AeKQ4yG)
                    {
                        if (tipo == 2)
                        {
                            table.AejQVz(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 3)
                        {
                            table.Ae9j2vJj(thisPos, code);
                        }
                    }
                    else if (operand == AeJVJB.AeXkGw)
                    {
                        if (tipo == 1)
                        {
                            table.Aejv9jx(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 3)
                        {
                            table.Ae5jqK7g(thisPos, code);
                        }
                    }
                    else if (operand == AeJVJB.Ae6kQyW)
                    {
                        if (tipo == 1)
                        {
                            table.Aejv9jx(thisPos, string.Empty);
                        }
                        else if (tipo == 2)
                        {
                            table.AejQVz(thisPos, string.Empty);
                        }
                        if (table.Aex4jKZ(thisPos) == 3)
                        {
                            table.AeJ7vjQ(thisPos, code);
                        }
                    }
                    
                }
                // Cancellation is checked after each entry and returns raldaDex.g[48] after a
                // yield; changes already made remain.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.g[48];
                }
            }
            return dts;
        }
        /// <summary>
        /// Groups rows of the current table by the selected key columns using Aeq2bZ7b, builds a
        /// new table column by column from those groups, and makes it current.
        /// </summary>
        private async Task<string> Aejx5k2z(string p, System.Threading.CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
            {

                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            // All options, including the three aggregate functions converted by Ae0jqyQ, are read
            // before the empty-table check.
            bool optFirst = AeQq8v2x(raldaDex.g[716]);
            bool optSecond = AeQq8v2x(raldaDex.g[717]);
            bool aggregate = AeQq8v2x(raldaDex.g[718]);
            bool ic = AeQq8v2x("ignorecase");
            bool sr = AeQq8v2x(raldaDex.g[703]);
            bool extraCol = AeQq8v2x(raldaDex.g[719]);
            string fn1 = AeXW2bZ(raldaDex.g[720]);
            Ae5jbGG agg1 = Ae0jqyQ(fn1);
            string fn2 = AeXW2bZ(raldaDex.g[721]);
            Ae5jbGG agg2 = Ae0jqyQ(fn2);
            string fn3 = AeXW2bZ(raldaDex.g[722]);
            Ae5jbGG agg3 = Ae0jqyQ(fn3);

            aeTable table = AeKXw1b["ᴁ Current Table"];
            if (table.AekXg1x == 0)
            {
                // For an empty table, only the extra column named by raldaDex.g[445] is added when
                // extraCol is set, and null is returned.
                if (extraCol)
                {
                    table.AeXQK6k(raldaDex.g[445]);
                }
                return null;
            }

            int colCount = table.Ae3j9bbx.Count;
            System.Collections.Generic.SortedDictionary<int, string> colNames = table.Ae3j9bbx;
            bool hasSplit = AeQq8v2x(raldaDex.g[639]);
            System.Collections.Generic.List<int> colIdx = new List<int>();
            if (hasSplit)
            {
                foreach (string sel in Ae3qBQX(raldaDex.g[585]))
                {
                    int bufPos = raldaDex.AeXzj0y(sel);
                    // Unlike the general branch of Ae1jvX1k, an out-of-range position here returns
                    // raldaDex.g[723] with the entry and builds nothing.
                    if (bufPos < colCount)
                    {
                        colIdx.Add(bufPos);
                    }
                    else
                    {
                        return raldaDex.g[723] + raldaDex.AeKbGq + sel;
                    }
                }
            }
            else
            {
                foreach (string st in Ae3qBQX(raldaDex.g[584]))
                {
                    bool found = false;
                    int VarLen = colNames.Count;
                    for (int i = 0; i < VarLen; i++)
                    {
                        if (st.ToLower() == colNames[i].ToLower())
                        {
                            found = true;
                            colIdx.Add(i);
                            break;
                        }
                    }
                    if (!found) { return raldaDex.g[723] + raldaDex.AeKbGq + st; }
                }
            }

            bool notFirst = !optFirst;
            // Aeq2bZ7b receives the key indexes, the case and raldaDex.g[703] flags, and the
            // inverse of optFirst. It returns groups as a SortedList from int to a list of ints.
            System.Collections.Generic.SortedList<int, List<int>> groups = table.Aeq2bZ7b(colIdx, ic, sr, notFirst);
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            aeTable result = new aeTable(this);
            string err = null;
            for (int i = 0; i < colCount; i++)
            {
                // In aggregate mode, key columns go through AexkX1q and every other column through
                // AeQ5z9wy with the three functions. Otherwise every column goes through Ae8j0jgW
                // with optFirst and optSecond.
                if (aggregate)
                {
                    if (colIdx.Contains(i))
                    {
                        // err is overwritten per column, so only the last column's message is
                        // returned.
                        err = result.AexkX1q(table, i, groups);
                    }
                    else
                    {
                        err = await result.AeQ5z9wy(table, i, groups, agg1, agg2, agg3, cts);
                    }
                }
                else
                {
                    err = result.Ae8j0jgW(table, i, groups, optFirst, optSecond);
                }
                if (cts.IsCancellationRequested)
                {
                    // Cancelling here returns without storing result, so the current table stays
                    // as it was.
                    return raldaDex.g[48];
                }
            }
            if (extraCol)
            {
                // The extra column is appended after all copied columns.
                result.AeJ8gz9v(table, groups, aggregate, optFirst, optSecond);
            }
            AeKXw1b["ᴁ Current Table"] = result;
            return err;
        }
        /// <summary>
        /// Replaces the current table with the table returned by Aeq2vG0g, unless that table
        /// carries a message in AeVg3zv.
        /// </summary>
        private async Task<string> AexJz0y(string p, bool full, System.Threading.CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
            {

                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            // mode is true only when the option equals raldaDex.g[725], ignoring case.
            bool mode = AeXW2bZ(raldaDex.g[724]).Equals(raldaDex.g[725], StringComparison.OrdinalIgnoreCase);
            bool opt1 = false;
            // When full is false, opt1, opt2 and errIfEmpty all stay false and their options are
            // never read.
            if (full)
            {
                opt1 = AeQq8v2x(raldaDex.g[726]);
            }
            bool opt2 = false;
            if (full)
            {
                opt2 = AeQq8v2x(raldaDex.g[727]);
            }
            bool errIfEmpty = false;
            if (full)
            {
                errIfEmpty = AeQq8v2x(raldaDex.g[728]);
            }
            List<string> cols = Ae3qBQX(raldaDex.g[729]);
            aeTable table = AeKXw1b["ᴁ Current Table"];
            // An empty table gives raldaDex.g[730] when errIfEmpty is set, and null otherwise.
            if (errIfEmpty && table.AekXg1x == 0)
            {
                return raldaDex.g[730];
            }
            if (table.AekXg1x == 0)
            {
                return null;
            }
            aeTable result = await table.Aeq2vG0g(mode, opt1, opt2, cols, cts);
            // A non-empty AeVg3zv is returned as the message, and the current table is kept.
            if (string.IsNullOrEmpty(result.AeVg3zv))
            {
                AeKXw1b["ᴁ Current Table"] = result;
            }
            else
            {
                return result.AeVg3zv;
            }
            // The check is on the result, which has already been stored; an empty result still
            // replaces the table before raldaDex.g[730] is returned.
            if (errIfEmpty && result.AekXg1x == 0)
            {
                return raldaDex.g[730];
            }
            return null;
        }
        /// <summary>
        /// Copies the current table into a new one and inserts a column defined by chk, named sp1,
        /// next to chosen columns or at the end. The copy is then made current.
        /// </summary>
        private async Task<string> AeJgBG(string p, System.Threading.CancellationTokenSource cts)
        {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table"))
            {

                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable table = AeKXw1b["ᴁ Current Table"];
            if (table.AekXg1x == 0) { return null; }

            string chk = AeXW2bZ(raldaDex.g[731]);
            if (string.IsNullOrEmpty(chk))
            {
                // The fallback option text gets braces turned into brackets, so "={A}+1" becomes
                // "=[A]+1". Text from raldaDex.g[731] is used as it is.
                chk = AeXW2bZ(raldaDex.g[732]);
                if (chk == null) { chk = string.Empty; }
                chk = chk.Replace('{', '[').Replace('}', ']');
            }
            // chk must start with '='; otherwise raldaDex.g[733] is returned.
            if (string.IsNullOrEmpty(chk) || !chk.StartsWith(char.ToString('=')))
            { return raldaDex.g[733]; }
            string sp1 = AeXW2bZ(raldaDex.g[694]);
            List<string> colHnds = Ae3qBQX(raldaDex.g[653]);
            List<string> colFscs = Ae3qBQX(raldaDex.g[654]);
            bool after = AeQq8v2x(raldaDex.g[658]);
            // sp1 is passed to Ae5jk2ww in the same position as the copied columns' names, and it
            // is required; if empty, raldaDex.g[734] is returned.
            if (string.IsNullOrEmpty(sp1))
            {
                return raldaDex.g[734];
            }
            aeTable result = new aeTable(this);
            System.Collections.Generic.SortedDictionary<int, string> colNames = table.Ae3j9bbx; System.Collections.Generic.SortedDictionary<int, int> colTypes = table.AexK6zk;
            if (cts.IsCancellationRequested)
            {
                await Task.Yield(); return raldaDex.g[48];
            }
            // Column names in colHnds take precedence over the letter labels in colFscs. With
            // neither, the new column goes at the end.
            if (colHnds.Count > 0)
            {
                for (int i = 0; i < colNames.Count; i++)
                {
                    // Names are matched case-sensitively through Contains. after puts the new
                    // column behind each matching column rather than in front, and every match
                    // inserts another copy.
                    if (!after && colHnds.Contains(colNames[i]))
                    {
                        result.Ae5jk2ww(chk, sp1);
                    }
                    // Type codes 3, 2 and 1 are copied with addColumn from their getters, and code
                    // 10 through Ae5jk2ww with its Ae1jbBW entry. Any other code gets only AeXQK6k
                    // with the name.
                    if (colTypes[i] == 3)
                    {
                        result.addColumn(table.Aex9jk7j(i), colNames[i]);
                    }
                    else if (colTypes[i] == 2)
                    {
                        result.addColumn(table.Ae6jvbz(i), colNames[i]);
                    }
                    else if (colTypes[i] == 1)
                    {
                        result.addColumn(table.Aex4jKy(i), colNames[i]);
                    }
                    else if (colTypes[i] == 10)
                    {
                        result.Ae5jk2ww(table.Ae1jbBW[i], colNames[i]);
                    }
                    else
                    {
                        result.AeXQK6k(colNames[i]);
                    }
                    if (after && colHnds.Contains(colNames[i]))
                    {
                        result.Ae5jk2ww(chk, sp1);
                    }

                    // Cancelling mid-copy returns without storing result, so the current table is
                    // unchanged.
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (colFscs.Count > 0)
            {
                for (int i = 0; i < colNames.Count; i++)
                {
                    // Each index is turned into its label by raldaDex.IndexToLetters and looked up
                    // in colFscs.
                    string si17 = raldaDex.IndexToLetters(i);
                    if (!after && colFscs.Contains(si17))
                    {
                        result.Ae5jk2ww(chk, sp1);
                    }
                    if (colTypes[i] == 3)
                    {
                        result.addColumn(table.Aex9jk7j(i), colNames[i]);
                    }
                    else if (colTypes[i] == 2)
                    {
                        result.addColumn(table.Ae6jvbz(i), colNames[i]);
                    }
                    else if (colTypes[i] == 1)
                    {
                        result.addColumn(table.Aex4jKy(i), colNames[i]);
                    }
                    else if (colTypes[i] == 10)
                    {
                        result.Ae5jk2ww(table.Ae1jbBW[i], colNames[i]);
                    }
                    else
                    {
                        result.AeXQK6k(colNames[i]);
                    }
                    if (after && colFscs.Contains(si17))
                    {
                        result.Ae5jk2ww(chk, sp1);
                    }
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else
            {
                for (int i = 0; i < colNames.Count; i++)
                {
                    if (colTypes[i] == 3)
                    {
                        result.addColumn(table.Aex9jk7j(i), colNames[i]);
                    }
                    else if (colTypes[i] == 2)
                    {
                        result.addColumn(table.Ae6jvbz(i), colNames[i]);
                    }
                    else if (colTypes[i] == 1)
                    {
                        result.addColumn(table.Aex4jKy(i), colNames[i]);
                    }
                    else if (colTypes[i] == 10)
                    {
                        result.Ae5jk2ww(table.Ae1jbBW[i], colNames[i]);
                    }
                    else
                    {
                        result.AeXQK6k(colNames[i]);
                    }
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
                // Without placement lists, the new column is added once, after all copied columns.
                result.Ae5jk2ww(chk, sp1);
            }
            // The copied table replaces the current table, and null is returned.
            AeKXw1b["ᴁ Current Table"] = result;
            return null;
        }
        #endregion
    }
}
