/*
 * Runs table commands against a shared working table that is stored in the tables dictionary under
 * the key "ᴁ Current Table". The commands delete or rewrite rows, extract, expand, fill columns,
 * group, reload and add a formula column. Every method first creates that working table if it is
 * absent, then reads its settings through GetTrimmedText, GetTextList and IsFlagSet using keys
 * from raldaDex.DPH. Columns are chosen either by spreadsheet-style letters or by header labels,
 * and the real work is passed to aeTable methods. Several commands build a fresh aeTable and store
 * it under the key only at the end, so the previous table stays in place until that store. Each
 * method returns null or a message string, and a cancelled run returns raldaDex.DPH[47].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{

    public partial class aeModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Works in two stages driven by the same mode text sDelS. First it builds cols, a list of
        /// column indices, using the selection rule for that mode. Then a second chain on sDelS
        /// calls exactly one aeTable operation with cols. The modes DPH[599] to DPH[602] each have
        /// their own selection branch, and every other mode uses the general branch. An unknown
        /// column returns DPH[604] plus goChar plus the name. A mode matched by neither chain
        /// returns null and leaves the table unchanged.
        /// </summary>
        private async Task<string> ExecuteTableDelRow(string p, CancellationTokenSource cts)
        {
            // Adding the working table when it is missing means the indexer on the next line can
            // always find the key.
            if (!tables.ContainsKey("ᴁ Current Table"))
            {
                tables.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable tCrnt = tables["ᴁ Current Table"];
            // An empty working table ends the command with null before any setting is read.
            if (tCrnt.rowCount == 0) { return null; }
            string e = null;
            // cLabels and cTypes are read by position from 0 to Count - 1 below, so their keys are
            // expected to form that unbroken run.
            Dictionary<int, string> cLabels = tCrnt.cLabels;
            Dictionary<int, int> cTypes = tCrnt.cTypes;
            // When hd is set, columns are named by letters and converted with
            // ColumnLettersToIndex. When it is clear, columns are matched by header label,
            // ignoring case.
            bool hd = IsFlagSet(raldaDex.DPH[572]);
            List<int> cols = new List<int>();
            // c is the column count. It is the exclusive upper bound for letter indices, so any
            // index at or above it is skipped or rejected, depending on the branch.
            int c = tCrnt.cLabels.Count;
            bool extendCols = false;
            // sDelS is compared in both chains, so a new mode needs a selection branch here, or
            // reliance on the general branch, plus an operation branch further down.
            string sDelS = GetTrimmedText(raldaDex.DPH[598]);

            if (tCrnt.rowCount>0) {
                // This is the general selection, used by every mode other than the four compared
                // here. In letter mode an out-of-range letter is dropped silently. In label mode
                // an unknown label is an error unless "LastColumn" allows extension.
                if (!sDelS.Equals(raldaDex.DPH[599]) && !sDelS.Equals(raldaDex.DPH[600]) && !sDelS.Equals(raldaDex.DPH[601]) && !sDelS.Equals(raldaDex.DPH[602]))
                {
                    if (hd)
                    {
                        List<string> listCols = GetTextList(raldaDex.DPH[575]);
                        // "ZZZ" is not treated as a column. It only turns on extension to trailing
                        // columns. For example, {B, ZZZ} on a five-column table selects index 1
                        // and then adds those of indices 2 to 4 whose type is 2 or 0.
                        if (listCols.Contains("ZZZ")) { extendCols = true; }
                        foreach (string sCol in listCols)
                        {
                            if (sCol != "ZZZ")
                            {
                                int i = raldaDex.ColumnLettersToIndex(sCol);
                                // An index i at or above c is skipped here without any error, so a
                                // list holding only out-of-range letters leaves cols empty.
                                if (i < c) { cols.Add(i); }
                            }
                        }
                    }
                    else
                    {
                        List<string> lCols = GetTextList(raldaDex.DPH[603]);
                        foreach (string col in lCols)
                        {
                            bool found = false;
                            int clc = cLabels.Count;
                            for (int i = 0; i < clc; i++)
                            {
                                // Both sides are lowercased with the current culture. The inner
                                // loop breaks at the first match, so duplicate labels resolve to
                                // the lowest index.
                                if (col.ToLower() == cLabels[i].ToLower())
                                {
                                    found = true;
                                    cols.Add(i);
                                    break;
                                }
                            }
                            if (!found)
                            {
                                // An unmatched name turns on extension only if the list also holds
                                // "LastColumn" and an earlier name has already matched. The
                                // "LastColumn" entry itself usually lands here. For example,
                                // {"Price", "LastColumn"} with Price at index 2 gives cols {2} and
                                // then extends. If "LastColumn" comes first, cols is still empty,
                                // so it is returned as an unknown column.
                                if (lCols.Contains("LastColumn") && cols.Count > 0) { extendCols = true; }
                                else { return raldaDex.DPH[604] + raldaDex.goChar + col; }
                            }
                        }
                    }
                    if (extendCols)
                    {
                        cols.Sort();
                        // An empty list gives max -1, so every column is considered. For example,
                        // selected {4, 1} sorts to {1, 4}, so max is 4 and columns from 5 on are
                        // considered.
                        int max = cols.Count > 0 ? cols[cols.Count - 1] : -1;
                        if (max + 1 < cLabels.Count)
                        {
                            int clc = cLabels.Count;
                            for (int i = max + 1; i < clc; i++)
                            {
                                // Only trailing columns of type 2 or 0 are added, and columns of
                                // other types after the highest index are left out. Every added
                                // index is larger than those already in the sorted list, so cols
                                // stays ascending.
                                if (cTypes[i] == 2 || cTypes[i] == 0) { cols.Add(i); }
                            }
                        }
                    }
                }

                else if (sDelS.Equals(raldaDex.DPH[599]))
                {
                    // Modes DPH[599] and DPH[600] share this selection. Letters come from DPH[605]
                    // and labels from DPH[606], and an out-of-range letter or unknown label
                    // returns an error instead of being skipped.
                    if (hd)
                    {
                        List<string> lCols = GetTextList(raldaDex.DPH[605]);
                        foreach (string col in lCols)
                        {
                            int i = raldaDex.ColumnLettersToIndex(col);
                            if (i < c) { cols.Add(i); }
                            else { return raldaDex.DPH[604] + raldaDex.goChar + col; }
                        }
                    }
                    else
                    {
                        List<string> lCols = GetTextList(raldaDex.DPH[606]);
                        foreach (string col in lCols)
                        {
                            bool found = false;
                            int clc = cLabels.Count;
                            for (int i = 0; i < clc; i++)
                            {
                                if (col.ToLower() == cLabels[i].ToLower())
                                {
                                    found = true;
                                    cols.Add(i);
                                    break;
                                }
                            }
                            if (!found) { return raldaDex.DPH[604] + raldaDex.goChar + col; }
                        }
                    }
                }

                else if (sDelS.Equals(raldaDex.DPH[600]))
                {
                    // This is the same selection as the DPH[599] branch above, using the same keys
                    // and the same error rule.
                    if (hd)
                    {
                        List<string> lCols = GetTextList(raldaDex.DPH[605]);
                        foreach (string col in lCols)
                        {
                            int i = raldaDex.ColumnLettersToIndex(col);
                            if (i < c) { cols.Add(i); }
                            else { return raldaDex.DPH[604] + raldaDex.goChar + col; }
                        }
                    }
                    else
                    {
                        List<string> lCols = GetTextList(raldaDex.DPH[606]);
                        foreach (string col in lCols)
                        {
                            bool found = false;
                            int clc = cLabels.Count;
                            for (int i = 0; i < clc; i++)
                            {
                                if (col.ToLower() == cLabels[i].ToLower())
                                {
                                    found = true;
                                    cols.Add(i);
                                    break;
                                }
                            }
                            if (!found) { return raldaDex.DPH[604] + raldaDex.goChar + col; }
                        }
                    }
                }

                else if (sDelS.Equals(raldaDex.DPH[601]))
                {
                    // In letter mode for DPH[601], each foreach body ends with break, so only the
                    // first entry of DPH[605] and the first of DPH[607] are used. cols ends with
                    // at most two indices.
                    if (hd)
                    {
                        List<string> lhCols = GetTextList(raldaDex.DPH[605]);
                        foreach (string hCol in lhCols)
                        {
                            int hi = raldaDex.ColumnLettersToIndex(hCol);
                            if (hi < c) { cols.Add(hi); }
                            else { return raldaDex.DPH[604] + raldaDex.goChar + hCol; }
                            break;
                        }
                        List<string> lvCols = GetTextList(raldaDex.DPH[607]);
                        foreach (string vCol in lvCols)
                        {
                            // "ZZZ" here stands for the last column, cTypes.Count - 1. With six
                            // columns it adds index 5.
                            if (vCol == "ZZZ") { cols.Add(cTypes.Count - 1); }
                            else
                            {
                                int vi = raldaDex.ColumnLettersToIndex(vCol);
                                if (vi < c) { cols.Add(vi); }
                                else { return raldaDex.DPH[604] + raldaDex.goChar + vCol; }
                            }
                            break;
                        }
                    }
                    else
                    {
                        // In label mode every name in DPH[606] is resolved, then every name in
                        // DPH[608]. Unlike letter mode, nothing limits this to one entry per list.
                        List<string> lCols = GetTextList(raldaDex.DPH[606]);
                        foreach (string col in lCols)
                        {
                            bool found = false;
                            int clc = cLabels.Count;
                            for (int i = 0; i < clc; i++)
                            {
                                if (col.ToLower() == cLabels[i].ToLower())
                                {
                                    found = true;
                                    cols.Add(i);
                                    break;
                                }
                            }
                            if (!found) { return raldaDex.DPH[604] + raldaDex.goChar + col; }
                        }
                        List<string> lCols2 = GetTextList(raldaDex.DPH[608]);
                        foreach (string col in lCols2)
                        {
                            bool found = false;
                            int clc = cLabels.Count;
                            for (int i = 0; i < clc; i++)
                            {
                                if (col.ToLower() == cLabels[i].ToLower())
                                {
                                    found = true;
                                    cols.Add(i);
                                    break;
                                }
                            }
                            if (!found)
                            {
                                if (col == "LastColumn")
                                {
                                    // The loop leaves last at cTypes.Count - 1, or at 0 when
                                    // cTypes is empty. With four columns it ends at 3.
                                    int last = 0;
                                    for (int k = 0; k < cTypes.Count; k++) { last = k; }
                                    cols.Add(last);
                                }
                                else
                                { return raldaDex.DPH[604] + raldaDex.goChar + col; }
                            }
                        }
                    }
                }

                else if (sDelS.Equals(raldaDex.DPH[602]))
                {
                    if (hd)
                    {
                        // Mode DPH[602] selects an unbroken range: the from column plus every
                        // later index up to the to column.
                        string fromCol = GetTrimmedText(raldaDex.DPH[605]);
                        int fromIdx = raldaDex.ColumnLettersToIndex(fromCol);
                        if (fromIdx < c) { cols.Add(fromIdx); }
                        else
                        { return raldaDex.DPH[604] + raldaDex.goChar + fromCol; }
                        // fi is the from index just added. The loop adds fi + 1 up to the smaller
                        // of toIdx and cTypes.Count - 1. For example, from B (1) to D (3) on six
                        // columns gives {1, 2, 3}. A to letter before the from letter selects the
                        // from column alone.
                        int fi = cols[cols.Count - 1];
                        int toIdx = raldaDex.ColumnLettersToIndex(GetTrimmedText(raldaDex.DPH[607]));
                        if (fi + 1 < cTypes.Count)
                        {
                            for (int i = fi + 1; i < cTypes.Count; i++)
                            {
                                if (i <= toIdx) { cols.Add(i); }
                            }
                        }
                    }
                    else
                    {
                        string fromLabel = GetTrimmedText(raldaDex.DPH[606]);
                        bool found = false;
                        int clc = cLabels.Count;
                        for (int i = 0; i < clc; i++)
                        {
                            if (fromLabel.ToLower() == cLabels[i].ToLower())
                            {
                                found = true;
                                cols.Add(i);
                                break;
                            }
                        }
                        // The from label is matched ignoring case, and the first match wins. An
                        // unknown from label returns an error before the to label is read.
                        if (!found) { return raldaDex.DPH[604] + raldaDex.goChar + fromLabel; }
                        int fi = cols[cols.Count - 1];
                        int toIdx = fi;
                        string toLabel = GetTrimmedText(raldaDex.DPH[608]);
                        bool foundTo = false;
                        int cclc = cLabels.Count;
                        for (int i = 0; i < cclc; i++)
                        {
                            if (toLabel.ToLower() == cLabels[i].ToLower())
                            {
                                foundTo = true;
                                toIdx = i;
                                break;
                            }
                        }
                        if (!foundTo) {
                            if (toLabel == "LastColumn") {
                                // "LastColumn" sets toIdx to cLabels.Count, one past the last
                                // index. The loop bound cTypes.Count caps it, so from index 2 on
                                // five columns the range becomes {2, 3, 4}.
                                toIdx = cLabels.Count;
                            }
                            else
                            { return raldaDex.DPH[604] + raldaDex.goChar + toLabel; }
                        };
                        if (fi + 1 < cTypes.Count)
                        {
                            for (int i = fi + 1; i < cTypes.Count; i++)
                            {
                                if (i <= toIdx) { cols.Add(i); }
                            }
                        }
                    }
                }
            }

            // This is the second stage. The modes tested from here to DPH[623] took their columns
            // from the general selection above. If sDelS matches no branch, e stays null.
            if (sDelS==raldaDex.DPH[609]) {

                if (tCrnt.rowCount == 0) { return null; }
                
                string oldValue = GetTrimmedText(raldaDex.DPH[610]);
                string newValue = await ResolveValueAsync(GetTrimmedText(raldaDex.DPH[611]), cts);
                // Each selected column is replaced in turn. e keeps only the string returned for
                // the last column, and stays null when cols is empty.
                foreach (int col in cols)
                {
                    e = tCrnt.ReplaceValues(col, oldValue, newValue);
                }
            }

            else if (sDelS==raldaDex.DPH[612])
            {
                if (tCrnt.rowCount == 0) { return null; }
                string target = GetTrimmedText(raldaDex.DPH[613]);
                string rawCondition = GetTrimmedText(raldaDex.DPH[614]);
                // The target and the raw condition text are passed on unparsed, and ApplyCondition
                // interprets them for the selected columns.
                e = tCrnt.ApplyCondition(cols, target, rawCondition);
            }

            else if (sDelS==raldaDex.DPH[615])
            {
                if (tCrnt.rowCount==0) { return null; }
                string f = GetTrimmedText(raldaDex.DPH[616]);
                string form = GetTrimmedText(raldaDex.DPH[617]);
                e = tCrnt.ApplyFormula(cols, f, form);
            }

            else if (sDelS == raldaDex.DPH[618])
            {
                if (tCrnt.rowCount == 0) { return null; }
                string nth = GetTrimmedText(raldaDex.DPH[619]);
                string byS = GetTrimmedText(raldaDex.DPH[620]);
                string vaS = GetTrimmedText(raldaDex.DPH[621]);
                int th = 0;
                // nth must parse as an integer other than zero. Inputs such as "", "x" or "0"
                // return DPH[622] before the table is touched, while negative numbers pass this
                // test.
                if (!int.TryParse(nth, out th) || th==0)
                {
                    return raldaDex.DPH[622];
                }
                e = tCrnt.ApplyNth(cols, th, byS, vaS);
            }
      
            else if (sDelS==raldaDex.DPH[623]) {
                if (tCrnt.rowCount == 0) { return null; }
                string text = GetTrimmedText(raldaDex.DPH[624]);
                string tableRef = GetTrimmedText(raldaDex.DPH[625]);
                string tag = GetTrimmedText(raldaDex.DPH[626]);
                e = tCrnt.ApplyLookup(cols, text, tableRef, tag);
            } 

            else if (sDelS == raldaDex.DPH[599])
            {
                string label = GetTrimmedText(raldaDex.DPH[627]);
                // The compared value goes through ResolveValueAsync with cts before the delete.
                // The DPH[600] mode below uses its trimmed text as it stands.
                string tVal = await ResolveValueAsync(GetTrimmedText(raldaDex.DPH[200]), cts);
                // ParseDeleteOperation reads a different key per mode: DPH[628] for DPH[599] and
                // DPH[600], DPH[630] for DPH[601], and DPH[631] for DPH[602].
                TableMultipleEqualDeleteOps top = ParseDeleteOperation(GetTrimmedText(raldaDex.DPH[628]));
                e = tCrnt.DeleteEqualRows(cols, label, top, tVal);
            }

            else if (sDelS == raldaDex.DPH[600])
            {
                string label = GetTrimmedText(raldaDex.DPH[627]);
                if (tCrnt.rowCount == 0) { tCrnt.AddEmptyColumn(label); return null; }
                TableMultipleEqualDeleteOps top = ParseDeleteOperation(GetTrimmedText(raldaDex.DPH[628]));
                string tVal = GetTrimmedText(raldaDex.DPH[629]);
                e = tCrnt.DeleteRowsByValue(cols, label, top, tVal);
            }

            else if (sDelS==raldaDex.DPH[601])
            {
                string label = GetTrimmedText(raldaDex.DPH[627]);
                if (tCrnt.rowCount==0)
                {
                    tCrnt.AddEmptyColumn(label);
                    return null;
                }
                TableMultipleEqualDeleteOps top = ParseDeleteOperation(GetTrimmedText(raldaDex.DPH[630]));
                e = tCrnt.DeleteRowsByColumns(cols, label, top);
            }

            else if (sDelS == raldaDex.DPH[602])
            {
                string label = GetTrimmedText(raldaDex.DPH[627]);
                if (tCrnt.rowCount == 0)
                {
                    tCrnt.AddEmptyColumn(label);
                    return null;
                }
                TableMultipleEqualDeleteOps top = ParseDeleteOperation(GetTrimmedText(raldaDex.DPH[631]));
                e = tCrnt.DeleteRowsByRange(cols, label, top);
            }
            return e;
        }

        /// <summary>
        /// Fills a new table from a source table through the working table's ExtractAsync. The
        /// source comes from a reference (DPH[564]) fetched through Aej7vwX.GetTableAsync, or
        /// otherwise from a name (DPH[562]) looked up in tables. An unknown name returns DPH[632].
        /// No source at all, including when both texts are empty, returns DPH[633].
        /// </summary>
        private async Task<string> ExecuteTableExtract(string p, CancellationTokenSource cts)
        {
            if (!tables.ContainsKey("ᴁ Current Table")) { tables.Add("ᴁ Current Table", new aeTable(this)); }

            string tableName = GetTrimmedText(raldaDex.DPH[562]);
            // The name passes through ResolveNameAsync only when its flag is set; otherwise the
            // literal trimmed text is used.
            if (IsFlagSet(raldaDex.DPH[563])) { tableName = await ResolveNameAsync(tableName, cts); }

            string tableRef = GetTrimmedText(raldaDex.DPH[564]);
            if (IsFlagSet(raldaDex.DPH[565])) { tableRef = await ResolveNameAsync(tableRef, cts); }
            aeTable tSource = null;
            // A non-empty reference wins even when a name is also given, and the name is then
            // never looked up.
            if (!string.IsNullOrEmpty(tableRef))
            {
                tSource = await Aej7vwX.GetTableAsync(tableRef, cts);
            }
            else if (!string.IsNullOrEmpty(tableName) && !tables.TryGetValue(tableName, out tSource))
            { return raldaDex.DPH[632]; }

            // The source is null here when both texts are empty, or when GetTableAsync returns
            // null for the reference.
            if (tSource is null) { return raldaDex.DPH[633]; }
            string g = null;
            // The current working table is the receiver of ExtractAsync, tSource is passed as an
            // argument, and tNew starts as an empty table.
            aeTable tTmp = tables["ᴁ Current Table"];
            aeTable tNew = new aeTable(this);
            List<string> c = GetTextList(raldaDex.DPH[603]);
            bool rh = IsFlagSet(raldaDex.DPH[634]);
            bool rc = IsFlagSet(raldaDex.DPH[635]);
            // "ignorecase" is a literal flag key, while the other flags here are read through DPH
            // keys.
            bool u = IsFlagSet("ignorecase");
            bool uo = IsFlagSet(raldaDex.DPH[636]);

            // The three column operations are parsed from separate settings and passed to
            // ExtractAsync in this order.
            TableColumnOperation firstOp = ParseColumnOperation(GetTrimmedText(raldaDex.DPH[637]));
            TableColumnOperation secondOp = ParseColumnOperation(GetTrimmedText(raldaDex.DPH[638]));
            TableColumnOperation thirdOp = ParseColumnOperation(GetTrimmedText(raldaDex.DPH[639]));

            // ExtractAsync fills tNew. The working table is swapped only when g holds no error
            // message.
            g = await tTmp.ExtractAsync(tSource, tNew, c, rh, rc, u, uo, firstOp, secondOp, thirdOp, cts);
            // A cancelled or failed extract leaves the previous working table in place.
            if (string.IsNullOrEmpty(g) && !cts.IsCancellationRequested) { tables["ᴁ Current Table"] = tNew; }
            return g;
        }

        /// <summary>
        /// Resolves the source table exactly as ExecuteTableExtract does, then runs one of two
        /// expansions chosen by the text ts.
        /// </summary>
        private async Task<string> ExecuteTableExpand(string p, CancellationTokenSource cts)
        {


            if (!tables.ContainsKey("ᴁ Current Table")) { tables.Add("ᴁ Current Table", new aeTable(this)); }
            string o = null;
            string tableName = GetTrimmedText(raldaDex.DPH[562]);
            if (IsFlagSet(raldaDex.DPH[563])) { tableName = await ResolveNameAsync(tableName, cts); }

            string tableRef = GetTrimmedText(raldaDex.DPH[564]);
            if (IsFlagSet(raldaDex.DPH[565])) { tableRef = await ResolveNameAsync(tableRef, cts); }

            aeTable tSource = null;
            if (!string.IsNullOrEmpty(tableRef))
            {
                tSource = await Aej7vwX.GetTableAsync(tableRef, cts);
            }
            else if (!string.IsNullOrEmpty(tableName) && !tables.TryGetValue(tableName, out tSource))
            {
                return raldaDex.DPH[632];
            }
            // A null source, whether from an empty name and reference or from a reference that
            // resolves to nothing, returns DPH[633].
            if (tSource is null) { return raldaDex.DPH[633]; }
            aeTable tTmp = tables["ᴁ Current Table"];
            aeTable tNew = new aeTable(this);
            List<string> columns = GetTextList(raldaDex.DPH[603]);
            bool ignoreCase = IsFlagSet("ignorecase");
            bool matchOption = IsFlagSet(raldaDex.DPH[636]);
            // ts chooses the path. textOption1 to textOption3 and sfx feed only the in-place
            // expansion, while firstList and secondList feed only ExpandAsync.
            string ts = GetTrimmedText(raldaDex.DPH[640]);
            string firstList = GetTrimmedText(raldaDex.DPH[639]);
            string secondList = GetTrimmedText(raldaDex.DPH[638]);
            GetTextList(raldaDex.DPH[641]);
            string textOption1 = GetTrimmedText(raldaDex.DPH[642]);
            string textOption2 = GetTrimmedText(raldaDex.DPH[643]);
            string textOption3 = GetTrimmedText(raldaDex.DPH[644]);
            string sfx = GetTrimmedText(raldaDex.DPH[645]);
            // When ts equals DPH[646], ExpandInPlaceAsync changes the working table itself, which
            // is stored back under the same key. Otherwise ExpandAsync fills tNew, which becomes
            // the working table. In both paths the store runs whatever string o holds, and o is
            // returned to the caller.
            if (ts == raldaDex.DPH[646]) { o = await tTmp.ExpandInPlaceAsync(tSource, columns, ignoreCase, matchOption, textOption1, textOption2, textOption3, sfx, cts); tables["ᴁ Current Table"] = tTmp; }
            else { o = await tTmp.ExpandAsync(tSource, tNew, columns, firstList, secondList, ignoreCase, matchOption, cts); tables["ᴁ Current Table"] = tNew; }
            return o;
        }

        /// <summary>
        /// Goes through each column-function entry in the DPH[647] list, finds the column it names,
        /// and applies a fill function to that column of the working table in place. Nothing is
        /// copied, so entries already applied stay applied if a later entry fails or the run is
        /// cancelled.
        /// </summary>
        private async Task<string> ExecuteTableClear(string p, CancellationTokenSource cts)
        {
            if (!tables.ContainsKey("ᴁ Current Table")) { tables.Add("ᴁ Current Table", new aeTable(this)); }
            aeTable tCrnt = tables["ᴁ Current Table"];
            if (tCrnt.rowCount==0) { return null; }
            string e = null;

            bool hd = IsFlagSet(raldaDex.DPH[572]);
            List<string> listCols = GetTextList(raldaDex.DPH[647]);
            // Each entry is parsed as a column part, then goChar, then a function text that starts
            // three characters after where goChar begins. The function text is a function name,
            // one space, and the arguments.
            foreach (string colFunc in listCols)
            {
                string c = colFunc;
                if (c != null && c.EndsWith(Char.ToString(' ') + "♦")) { c = c + " "; }
                // Entries that do not contain goChar are passed over without any change or error.
                if (c.Contains(raldaDex.goChar))
                {
                    // Identify column by header or number
                    int ci = -1;
                    if (hd)
                    {
                        // In letter mode, the column letters are the text before the first space
                        // of the entry.
                        ci = raldaDex.ColumnLettersToIndex(c.Substring(0, c.IndexOf(' ')));
                    }
                    else
                    {
                        // In label mode, the header name is the text between the first space and
                        // the first goChar.
                        string headerName = c.Substring(c.IndexOf(' ') + 1, c.IndexOf(raldaDex.goChar) - c.IndexOf(' ') - 1);
                        int clc = tCrnt.cLabels.Count;
                        for (int i = 0; i < clc; i++)
                        {
                            // GetColumnLabel is compared with ==, so this match is case-sensitive,
                            // unlike the lowercased matching in the other commands. The first
                            // match wins.
                            if (tCrnt.GetColumnLabel(i) == headerName) { ci = i; break; }
                        }
                    }
                    if (ci == -1)
                    {
                        // Cannot identify column
                        e = raldaDex.DPH[648];
                        // break ends the whole foreach, so later entries are not applied and the
                        // cancellation check below is not reached for this entry.
                        break;
                    }
                    string func = c.Substring(c.IndexOf(raldaDex.goChar)+3);
                    int cType = tCrnt.GetColumnType(ci);
                    // The function name is the text of func up to its first space, and Args is
                    // everything after that space. For example, func "abc 5" gives the name "abc"
                    // and Args "5".
                    TableFillFunc Vfunc = ParseFillFunction(func.Substring(0, func.IndexOf(' ')));
                    string Args = func.Substring(func.IndexOf(' ') + 1);
                    // Each function acts only on matching column types. Other types get a call
                    // with an empty argument or no call at all, as written per branch. The last
                    // test reads the type again, so a column changed by that call is acted on too.
                    if (Vfunc == TableFillFunc.EqualToConstant)
                    {
                        if (cType == 2)
                        {
                            tCrnt.SetTextConstant(ci, String.Empty);
                        }
                        else if (cType == 3)
                        {
                            tCrnt.SetDateConstant(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 1)
                        {
                            tCrnt.SetNumberConstant(ci, Args);
                        }
                    }
                    else if (Vfunc == TableFillFunc.Increment)
                    {
                        if (cType == 3)
                        {
                            tCrnt.SetDateConstant(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 1)
                        {
                            tCrnt.IncrementNumbers(ci, Args);
                        }
                    }
                    else if (Vfunc == TableFillFunc.Decrement)
                    {
                        if (cType == 2)
                        {
                            tCrnt.SetTextConstant(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 1)
                        {
                            tCrnt.DecrementNumbers(ci, Args);
                        }
                    }
                    else if (Vfunc == TableFillFunc.TextConstant)
                    {
                        if (cType == 3)
                        {
                            tCrnt.IncrementDates(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 2)
                        {
                            tCrnt.SetTextConstant(ci, Args);
                        }
                    }
                    else if (Vfunc == TableFillFunc.TextPrefix)
                    {
                        if (cType == 1)
                        {
                            tCrnt.IncrementNumbers(ci, String.Empty);
                        }
                        else if (cType == 3)
                        {
                            tCrnt.IncrementDates(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 2)
                        {
                            tCrnt.PrefixText(ci, Args);
                        }
                    }
                    else if (Vfunc == TableFillFunc.TextSuffix)
                    {
                        if (cType == 1)
                        {
                            tCrnt.IncrementNumbers(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 2)
                        {
                            tCrnt.SuffixText(ci, Args);
                        }
                    }
                    else if (Vfunc == TableFillFunc.DateConstant)
                    {
                        if (cType == 2)
                        {
                            tCrnt.SuffixText(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 3)
                        {
                            tCrnt.SetDateConstant(ci, Args);
                        }
                    }
                    else if (Vfunc == TableFillFunc.DateIncrement)
                    {
                        if (cType == 1)
                        {
                            tCrnt.DecrementNumbers(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 3)
                        {
                            tCrnt.IncrementDates(ci, Args);
                        }
                    }
                    else if (Vfunc == TableFillFunc.DateDecrement)
                    {
                        if (cType == 1)
                        {
                            tCrnt.DecrementNumbers(ci, String.Empty);
                        }
                        else if (cType == 2)
                        {
                            tCrnt.SuffixText(ci, String.Empty);
                        }
                        if (tCrnt.GetColumnType(ci) == 3)
                        {
                            tCrnt.DecrementDates(ci, Args);
                        }
                    }
                }
                // Cancellation is checked after each entry. Task.Yield makes the method yield once
                // before returning DPH[47].
                if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.DPH[47]; }
            }
            return e;
        }

        /// <summary>
        /// Groups the working table's rows by key columns and builds a new table, tBlank, one
        /// source column at a time. tBlank then replaces the working table. Key columns come from
        /// letters or from case-insensitive labels, and an unknown key returns DPH[604] plus goChar
        /// plus the name.
        /// </summary>
        private async Task<string> ExecuteTableJoin(string p, CancellationTokenSource cts)
        {
            if (!tables.ContainsKey("ᴁ Current Table")) { tables.Add("ᴁ Current Table", new aeTable(this)); }

            // sr does three jobs: it sets the group order through asc = !sr, and it is also passed
            // to CopyGroupedColumn and AddGroupRows.
            bool sr = IsFlagSet(raldaDex.DPH[649]);
            bool ej = IsFlagSet(raldaDex.DPH[650]);
            bool rs = IsFlagSet(raldaDex.DPH[651]);
            bool no = IsFlagSet("ignorecase");
            bool nt = IsFlagSet(raldaDex.DPH[636]);
            bool ar = IsFlagSet(raldaDex.DPH[652]);
            string how = GetTrimmedText(raldaDex.DPH[653]);
            TableColumnOperation howt = ParseColumnOperation(how);
            string hds = GetTrimmedText(raldaDex.DPH[654]);
            TableColumnOperation hdst = ParseColumnOperation(hds);
            string hss = GetTrimmedText(raldaDex.DPH[655]);
            TableColumnOperation hsst = ParseColumnOperation(hss);

            aeTable tCrnt = tables["ᴁ Current Table"];

            if (tCrnt.rowCount == 0)
            {
                // On an empty table with ar set, an empty column labelled DPH[436] is added to the
                // existing working table, which stays in place.
                if (ar) { tCrnt.AddEmptyColumn(raldaDex.DPH[436]); }
                return null;
            }

            int clc = tCrnt.cLabels.Count;
            Dictionary<int, string> cLabels = tCrnt.cLabels;
            string e =null;
            bool hd = IsFlagSet(raldaDex.DPH[572]);
            List<int> cols = new List<int>();

            if (hd)
            {
                List<string> listCols = GetTextList(raldaDex.DPH[575]);
                foreach (string sCol in listCols)
                {
                    int i = raldaDex.ColumnLettersToIndex(sCol);
                    // Unlike the general selection in ExecuteTableDelRow, an out-of-range letter
                    // here returns an error.
                    if (i < clc) { cols.Add(i); }
                    else { return raldaDex.DPH[604] + raldaDex.goChar +sCol; }
                }
            }
            else
            {
                List<string> lCols = GetTextList(raldaDex.DPH[603]);
                foreach (string col in lCols)
                {
                    bool found = false;
                    int i2 = cLabels.Count;
                    for (int i = 0; i < i2; i++)
                    {
                        if (col.ToLower() == cLabels[i].ToLower())
                        {
                            found = true;
                            cols.Add(i);
                            break;
                        }
                    }
                    if (!found) { return raldaDex.DPH[604] + raldaDex.goChar + col; }
                }
            }
            bool asc = !sr;
            // GetRowGroups returns a SortedList that maps an int key to the row indices of each
            // group. It is built from the key columns, the case flag no, the option nt, and the
            // order asc.
            SortedList<int, List<int>> rowGroups = tCrnt.GetRowGroups(cols, no, nt, asc);
            if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.DPH[47]; }

            aeTable tBlank = new aeTable(this);

            e = null;
            // Visiting every source column in index order gives tBlank the same column order. With
            // rs set, key columns go through CopyKeyColumn and all other columns are aggregated
            // with howt, hdst and hsst. Without rs, every column goes through CopyGroupedColumn.
            for (int i = 0; i < clc; i++)
            {
                if (rs)
                {
                    if (cols.Contains(i))
                    {
                        e = tBlank.CopyKeyColumn(tCrnt, i, rowGroups);
                    }
                    else
                    {
                        e = await tBlank.AggregateColumnAsync(tCrnt, i, rowGroups, howt, hdst, hsst, cts);
                    }
                }
                else
                {
                    e = tBlank.CopyGroupedColumn(tCrnt, i, rowGroups, sr, ej);
                }
                // e keeps only the last column's result. A cancellation during the loop returns
                // DPH[47] and drops tBlank, leaving the working table as it was.
                if (cts.IsCancellationRequested) { return raldaDex.DPH[47]; }
            }
            if (ar)
            {
                // The extra group rows are appended only after all columns exist in tBlank.
                tBlank.AddGroupRows(tCrnt, rowGroups, rs, sr, ej);
            }

            // tBlank becomes the working table even when e holds a message from the last column.
            tables["ᴁ Current Table"] = tBlank;

            return e;
        }

        /// <summary>
        /// Reloads the working table through ReloadAsync, which returns a new table. The flags hd,
        /// sh and fs are read only when isImport is true, and stay false otherwise. sp is always
        /// read.
        /// </summary>
        private async Task<string> ExecuteTableLoad(string p, bool isImport, CancellationTokenSource cts)
        {
            if (!tables.ContainsKey("ᴁ Current Table")) { tables.Add("ᴁ Current Table", new aeTable(this)); }
            // rs is true only when the text equals DPH[657] under an ordinal, case-insensitive
            // comparison.
            bool rs = GetTrimmedText(raldaDex.DPH[656]).Equals(raldaDex.DPH[657], StringComparison.OrdinalIgnoreCase);
            bool hd = false;
            if (isImport) { hd = IsFlagSet(raldaDex.DPH[658]); }
            bool sh = false;
            if (isImport) { sh = IsFlagSet(raldaDex.DPH[659]); }
            bool fs = false;
            if (isImport) { fs = IsFlagSet(raldaDex.DPH[660]); }
            List<string> sp = GetTextList(raldaDex.DPH[661]);
            aeTable tCrnt = tables["ᴁ Current Table"];

            // This check comes before the plain empty check, so an empty table with fs set returns
            // DPH[662] instead of null.
            if (fs && tCrnt.rowCount == 0) { return raldaDex.DPH[662]; }

            if (tCrnt.rowCount == 0) { return null; }

            aeTable tNew = await tCrnt.ReloadAsync(rs, hd, sh, sp, cts);
            // A non-empty ErrorMessage on the returned table is passed back, and the working table
            // stays unchanged.
            if (String.IsNullOrEmpty(tNew.ErrorMessage) == true)
            {
                tables["ᴁ Current Table"] = tNew;
            }
            else
            {
                return tNew.ErrorMessage;
            }
            // fs is checked again after the store. When DPH[662] is returned here, the new empty
            // table has already become the working table.
            if (fs && tNew.rowCount == 0) { return raldaDex.DPH[662]; }
            return null;
        }

        /// <summary>
        /// Copies every column of the working table into a new table and inserts one formula
        /// column. Its position is set by a label list, a letter list, or neither, in which case it
        /// goes at the end. The new table replaces the working table only after the copying
        /// completes.
        /// </summary>
        private async Task<string> ExecuteTableAddFormula(string p, CancellationTokenSource cts)
        {
            if (!tables.ContainsKey("ᴁ Current Table")) { tables.Add("ᴁ Current Table", new aeTable(this)); }
            aeTable tCrnt = tables["ᴁ Current Table"];
            if (tCrnt.rowCount == 0) { return null; }

            // formula
            string f = GetTrimmedText(raldaDex.DPH[663]);
            // If the first key is empty, the second is used with braces turned into brackets. For
            // example, "={A}+{B}" becomes "=[A]+[B]". The ?? keeps Replace from being called on
            // null.
            if (string.IsNullOrEmpty(f)) { f = GetTrimmedText(raldaDex.DPH[664]) ?? string.Empty; f = f.Replace('{', '[').Replace('}', ']'); }
            // The formula must begin with '='. An empty formula or one with any other first
            // character returns DPH[665].
            if (string.IsNullOrEmpty(f) || !f.StartsWith(Char.ToString('='))) { return raldaDex.DPH[665]; }

            string tableRef = GetTrimmedText(raldaDex.DPH[627]);
            List<string> labelList = GetTextList(raldaDex.DPH[587]);
            List<string> refList = GetTextList(raldaDex.DPH[588]);
            bool close = IsFlagSet(raldaDex.DPH[593]);
            // tableRef is passed as the second argument of AddFormulaColumn, the same position
            // that receives the column label when existing formula columns are copied. An empty
            // value returns DPH[666].
            if (string.IsNullOrEmpty(tableRef)) { return raldaDex.DPH[666]; }

            aeTable tNew = new aeTable(this);

            Dictionary<int, string> cLabelsCrnt = tCrnt.cLabels;
            Dictionary<int, int> cTypesCrnt = tCrnt.cTypes;

            int clc = tCrnt.cLabels.Count;

            if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.DPH[47]; }

            // labelList takes priority over refList, and refList is used only when no labels are
            // given.
            if (labelList.Count > 0)
            {
                for (int i = 0; i < clc; i++)
                {
                    // close sets the side the formula column goes on: before the matching column
                    // when false, after it when true. For columns A, B, C and list {B}, false
                    // gives A, new, B, C and true gives A, B, new, C. List.Contains is
                    // case-sensitive, and each matching column gets its own formula column.
                    if (!close && labelList.Contains(cLabelsCrnt[i]))
                    {
                        tNew.AddFormulaColumn(f, tableRef);
                    }

                    // add tNew col with same cLabel and cType as tCrnt
                    if (cTypesCrnt[i] == 3)
                    {
                        // Types are copied by their code: 3 through GetDateColumn, 2 through
                        // GetTextColumn, 1 through GetNumberColumn, and 10 as formula text from
                        // FormulaColumns. Any other code becomes an empty column with the same
                        // label.
                        tNew.addColumn(tCrnt.GetDateColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 2)
                    {
                        tNew.addColumn(tCrnt.GetTextColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 1)
                    {
                        tNew.addColumn(tCrnt.GetNumberColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 10)
                    {
                        tNew.AddFormulaColumn(tCrnt.FormulaColumns[i], cLabelsCrnt[i]);
                    }
                    else
                    {
                        tNew.AddEmptyColumn(cLabelsCrnt[i]);
                    }

                    if (close && labelList.Contains(cLabelsCrnt[i]))
                    {
                        tNew.AddFormulaColumn(f, tableRef);
                    }

                    // A cancellation returns DPH[47] and drops tNew, leaving the working table
                    // unchanged.
                    if (cts.IsCancellationRequested) { return raldaDex.DPH[47]; }
                }
            }
            else if (refList.Count > 0)
            {
                // Column References

                for (int i = 0; i < clc; i++)
                {
                    // refList holds column letters, and each one is compared with the letters
                    // IndexToLetters gives for the column's position.
                    string colRef = raldaDex.IndexToLetters(i);
                    if (!close && refList.Contains(colRef))
                    {
                        tNew.AddFormulaColumn(f, tableRef);
                    }

                    // add tNew col with same cLabel and cType as tCrnt
                    if (cTypesCrnt[i] == 3)
                    {
                        tNew.addColumn(tCrnt.GetDateColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 2)
                    {
                        tNew.addColumn(tCrnt.GetTextColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 1)
                    {
                        tNew.addColumn(tCrnt.GetNumberColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 10)
                    {
                        tNew.AddFormulaColumn(tCrnt.FormulaColumns[i], cLabelsCrnt[i]);
                    }
                    else
                    {
                        tNew.AddEmptyColumn(cLabelsCrnt[i]);
                    }

                    if (close && refList.Contains(colRef))
                    {
                        tNew.AddFormulaColumn(f, tableRef);
                    }
                    if (cts.IsCancellationRequested) { return raldaDex.DPH[47]; }
                }
            }
            else
            {
                // No Column references
                for (int i = 0; i < clc; i++)
                {
                    // add tNew col with same cLabel and cType as tCrnt
                    if (cTypesCrnt[i] == 3)
                    {
                        tNew.addColumn(tCrnt.GetDateColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 2)
                    {
                        tNew.addColumn(tCrnt.GetTextColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 1)
                    {
                        tNew.addColumn(tCrnt.GetNumberColumn(i), cLabelsCrnt[i]);
                    }
                    else if (cTypesCrnt[i] == 10)
                    {
                        tNew.AddFormulaColumn(tCrnt.FormulaColumns[i], cLabelsCrnt[i]);
                    }
                    else
                    {
                        tNew.AddEmptyColumn(cLabelsCrnt[i]);
                    }
                    // When neither list is given, the formula column is appended after this loop,
                    // so it becomes the last column.
                    if (cts.IsCancellationRequested) { return raldaDex.DPH[47]; }
                }

                // add column
                tNew.AddFormulaColumn(f, tableRef);

            }
            // If a list was given but nothing in it matched, tNew holds only the copied columns
            // and no formula column is added.
            tables["ᴁ Current Table"] = tNew;
            return null;
        }
    }
}
