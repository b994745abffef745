/*
 * Loads, orders and rewrites the macro and query definitions a workbook keeps in its "ᴁ PririTia
 * Macros" and "ᴁ PririTia Queries" tabs. ReloadMacrosAsync reads the macro tab through Ae6qQ5gZ
 * into Aej1qQz (header to a list of line blocks) and MacroColumns (column index to header), then
 * calls RebuildMacroTargets to derive MacroTargets from those blocks. HideDuplicateMacroAsync,
 * AeQzjQ and CopyQueriesToNewRangesAsync write to the tab through Aebwb or AeQ5jK8g and then
 * reload, so the in-memory maps match the sheet again. ReloadQueriesAsync separately turns the
 * query tab into StoredQuery objects in StoredQueries and fills QueryCellReferences. Aeqqyw and
 * AejzV1x return the macro and query keys in sheet, column and row order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;
using static PririTia.aeCore;

namespace PririTia
{
    //data object to be used within a pane. it exposes as much as possible so that the pane can hold the power it needs
    partial class WorkbookModel
    {
        //these objects are used while rendering within the import/export pane
        internal enum SourceKind { Reports, Queries, None, Excel, GoogleSheets }
        internal SourceKind Source { get; set; }
        internal string SourceName { get; set; }
        internal string SourcePath { get; set; }
        internal string WorkbookFileName { get; set; }
        internal string AeKkvz { get; set; }
        internal string Ae3x2yWb { get; set; }
        internal bool OpenedByModel { get; set; }
        internal string CurrentCellKey { get; set; }
        internal string Ae2j9qj0v { get; set; }
        internal string AejQ7jB { get; set; }

        /// <summary>
        /// Holds the query tab last read by ReloadQueriesAsync, or null when the tab was missing or
        /// failed the shape checks; that method also writes cleaned and replaced headers back into
        /// its ColumnNames.
        /// </summary>
        private DataFrame queriesSheetTable;
        private WorkbookPane ownerPane;

        internal Microsoft.Office.Interop.Excel._Workbook ExcelWorkbook;
        internal Microsoft.Office.Interop.Excel._Worksheet CurrentSheet;
        internal Microsoft.Office.Interop.Excel.Range CurrentCell ;
        internal bool Ae9qJq4x;

        internal bool HasMacros()
        {
            // Reflects only the last macro reload, so an empty or unreadable macro tab gives
            // false.
            if (Aej1qQz.Count > 0) { return true; }
            return false;
        }
        internal List<List<string>> GetMacroSteps(string name)
        {
            // Needs an exact header match; a hidden "ᴂ" column or a name that was never loaded
            // gives a new empty list instead of raldaDex.Clone of the stored blocks.
            if (Aej1qQz.ContainsKey(name))
            {
                return raldaDex.Clone(Aej1qQz[name]);
            }
            return new List<List<string>>();
        }
        /// <summary>
        /// Returns macro headers in display order: names shaped like sheet!cell are sorted by
        /// sheet, then padded column, then padded row; other names are sorted by their own text;
        /// and names that start with g[180] are sorted on their own and placed last.
        /// </summary>
        internal List<string> Aeqqyw()
        {
            List<string> result = new List<string>();
            try
            {
                List<string> quotedNames = new List<string>(); //anything that does NOT start with a normal worsksheet reference GETS PLACED AFTER at the end
                SortedList<string, string> sortedNames = new SortedList<string, string>(); //normal worksheet reference names will be sorted
                foreach (string name in Aej1qQz.Keys)
                {
                    string sortKey = name;
                    if (!string.IsNullOrEmpty(name))
                    {
                        // Names that start with g[180] skip the key building and are placed after
                        // all other names.
                        if (sortKey.StartsWith(g[180]))
                        {
                            quotedNames.Add(name);
                        }
                        else if (sortKey.Contains("!"))
                        {
                            // Both parts are split at the first '!' and uppercased, so keys
                            // compare without regard to case.
                            string sheet = name.Substring(0, name.IndexOf('!')).ToUpper(); //worksheet
                            string cells = name.Substring(name.IndexOf('!') + 1).ToUpper();
                            string column = g[1233]; //focus just on cells after the ! discarding the worksheet name
                            string row = g[1234]; //focus just on cells after the ! discarding the worksheet name
                            // A letter is appended only while row has exactly 7 characters, and a
                            // digit only while column has 4 to 6 characters. '$' fails both tests
                            // and is skipped, so for "$B$12" column gains B and row gains 1 and 2.
                            foreach (char ch in cells)
                            {
                                if (ch != '$' && char.IsLetter(ch) && row.Length == 7)
                                {
                                    column += ch; //column matches a-z
                                }
                                else if (char.IsDigit(ch) && column.Length > 3 && column.Length < 7)
                                {
                                    row += ch;
                                }
                            }
                            // The padded key is used only when the sheet name is under 33
                            // characters and column and row ended within these lengths. Otherwise
                            // the raw name stays the key. Taking the last 3 and last 7 characters
                            // keeps column and row at a fixed width in the key.
                            if (sheet.Length < 33 && column.Length > 3 && column.Length < 7 && row.Length > 7 && row.Length < 15)
                            {
                                column = column.Substring(column.Length - 3); //trim off padding
                                row = row.Substring(row.Length - 7); //trim off padding
                                sortKey = sheet + column + row; //produces a PK by padding the column # and the row # in the front
                            }
                            // Two names that reduce to the same key, for example names that differ
                            // only in case or in '$' signs, each stay in the list: every collision
                            // adds one more '.' until the key is unique.
                            while (sortedNames.ContainsKey(sortKey))
                            {
                                sortKey += ".";
                            }
                            sortedNames.Add(sortKey, name); //this sorts properly asc
                        }
                        else
                        {
                            // Names without '!' are keyed by their own text. A clash with a key
                            // built above makes SortedList.Add throw, and the catch then handles
                            // it.
                            sortedNames.Add(sortKey, name); //this sorts normally
                        }
                    }
                }
                // SortedList enumerates its keys in comparer order, so result follows the built
                // keys while holding the original names.
                foreach (string key in sortedNames.Keys) //normal worksheet references should be first
                {
                    result.Add(sortedNames[key]);
                }

                // The g[180] names are sorted with List.Sort and appended after every other name.
                quotedNames.Sort();
                result.AddRange(quotedNames); //extras like ribbon and splash tend to go farther down
            }
            catch (Exception ex)
            {
                // On any exception, Ae1qBky receives g[1235] and the exception. result is still
                // empty if the failure happened before the copy loop started.
                Ae1qBky(g[1235], ex);
            }
            return result;
        }
        internal bool HasMacroColumn(string name)
        {
            // Compares exact header text against every MacroColumns entry, so a hidden column is
            // found only when the "ᴂ" prefix is included in name.
            foreach (int index in MacroColumns.Keys)
            {
                if (MacroColumns[index] == name) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Reloads the macro tab into Aej1qQz and MacroColumns and returns true when the tab holds hidden
        /// "ᴂ" columns or repeated headers, which tells the caller the tab should be rewritten.
        /// </summary>
        internal async Task<bool> ReloadMacrosAsync(CancellationTokenSource cts)
        {
            // A cancelled token returns before anything is cleared, so the previous Aej1qQz and
            // MacroColumns stay in place.
            if (cts.IsCancellationRequested) { return false; }
            bool changed = false;

            // Both maps are cleared before the read, so a missing tab (null from Ae6qQ5gZ) leaves
            // them empty. That path also returns before RebuildMacroTargets, so MacroTargets keeps
            // its old entries.
            Aej1qQz.Clear();
            MacroColumns.Clear();
            DataFrame sheet = await Ae6qQ5gZ("ᴁ PririTia Macros", cts);
            if (sheet == null) { return false; }

            for (int col = 0; col < sheet.ColumnNames.Count; col++) //loop through the headers
            {
                // A column is read only when the DataFrame has both a header entry and a data
                // entry at that index.
                if (sheet.AekqZX.ContainsKey(col) && sheet.ColumnNames.ContainsKey(col))
                {
                    string header = sheet.ColumnNames[col];
                    // MacroColumns keeps every header by column index, including hidden "ᴂ" ones, because
                    // the hide and restore methods look up columns by this index.
                    MacroColumns.Add(col, header);
                    if (header != null)
                    {
                        // Hidden "ᴂ" columns are kept out of Aej1qQz entirely; they only set
                        // changed and keep their slot in MacroColumns.
                        if (header.StartsWith("ᴂ"))
                        {
                            changed = true; //indicate some changes happened locally
                        }
                        else
                        {
                            // The scan looks only to the right, which is enough to flag any
                            // repeated header, because the first copy of a pair always finds the
                            // second.
                            for (int other = col + 1; other < sheet.ColumnNames.Count; other++) //duplicate ids from different sources also count as a change
                            {
                                if (header == sheet.ColumnNames[other])
                                {
                                    changed = true;
                                    break;
                                }
                            }

                            List<List<string>> blocks = new List<List<string>>();
                            List<string> block = new List<string>();
                            // Lines are grouped into blocks, and empty lines are dropped. Each
                            // line starting with g[162], in any case, closes the current block and
                            // is included in it. For lines a, b, g[162]x, c the result is [[a, b,
                            // g[162]x], [c]].
                            foreach (string line in sheet.AekqZX[col])
                            {
                                if (!string.IsNullOrEmpty(line))
                                {
                                    if (line.StartsWith(g[162], StringComparison.OrdinalIgnoreCase))
                                    {
                                        block.Add(line);
                                        blocks.Add(block);
                                        block = new List<string>();
                                    }
                                    else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase)) 
                                    {
                                        block.Add(line); //this code cannot handle multiple single function queries in a single tab
                                    }
                                    else
                                    {
                                        block.Add(line); 
                                    }
                                }
                            }
                            // Lines after the last g[162] line still form a final block that has
                            // no closing line.
                            if (block != null && block.Count > 0) { blocks.Add(block); }
                            if (Aej1qQz.ContainsKey(header))
                            {
                                Aej1qQz.Remove(header);    //when multiple sheets have the same query only take the last one
                            }
                            Aej1qQz.Add(header, blocks);
                        }
                    }
                }
            }

            // MacroTargets is rebuilt once, after all columns are loaded, so it reflects the final
            // Aej1qQz, where later columns replace earlier ones.
            RebuildMacroTargets();

            return changed;

        } 

        /// <summary>
        /// Rebuilds MacroTargets, the distinct list of sheet!cell targets named by the loaded macro
        /// blocks, plus any sheet!range arguments they pass.
        /// </summary>
        internal void RebuildMacroTargets()
        {
            // Starts from an empty list, so targets of queries that are no longer loaded
            // disappear.
            MacroTargets.Clear();

            foreach (string key in Aej1qQz.Keys)
            {
                foreach (List<string> block in Aej1qQz[key])
                {
                    // These values gather the settings for one query block. They are reset at each
                    // g[162] line, so settings never carry over into the next block.
                    string worksheet = null;
                    string topLeft = null;
                    string range = null;
                    foreach (string line in block)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith(g[162], StringComparison.OrdinalIgnoreCase))
                            {
                                // On a g[162] line the settings seen so far become one target, and
                                // a block without a worksheet adds nothing. The range start takes
                                // precedence over topleftcell, and with neither, g[298] is
                                // appended. Worksheet Data with range b2:d10 gives Data!B2 when
                                // neither value contains g[168] or g[169] text.
                                if (!string.IsNullOrEmpty(worksheet))
                                {
                                    string target = worksheet.Replace(g[168], string.Empty); //Worksheet name for connector
                                    if (!string.IsNullOrEmpty(range))
                                    {
                                        target = target + "!" + range.Replace(g[169], string.Empty);//Query range
                                    }
                                    else if (!string.IsNullOrEmpty(topLeft))
                                    {
                                        target = target + "!" + topLeft.Replace(g[169], string.Empty);//Anchor
                                    }
                                    else
                                    {
                                        target += g[298];
                                    }
                                    if (!MacroTargets.Contains(target)) { MacroTargets.Add(target); }
                                }
                                worksheet = null;
                                topLeft = null;
                                range = null;
                            }
                            else if (!line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                            {
                                // The "set" prefixes are matched with case, unlike the g[162] and
                                // FUNCTION checks, which ignore case.
                                if (line.StartsWith("set worksheet="))
                                {
                                    worksheet = line.Substring("set worksheet=".Length);
                                }
                                else if (line.StartsWith("set topleftcell="))
                                {
                                    topLeft = line.Substring("set topleftcell=".Length).ToUpper();
                                }
                                else if (line.StartsWith(g[480]))
                                {
                                    range = line.Substring(g[480].Length).ToUpper();
                                    // Only the first cell of a range such as A1:C9 is kept,
                                    // because a target names the anchor cell.
                                    if (range.Contains(":"))
                                    {
                                        range = range.Substring(0, range.IndexOf(':'));
                                    }
                                }
                                else if (line.StartsWith(g[173]) && line.Contains("="))
                                {
                                    // The reference is the text after the first '=', with g[168]
                                    // and g[169] removed, so it can match targets built from
                                    // worksheet settings.
                                    string reference = line.Substring(line.IndexOf('=') + 1);
                                    reference = reference.Replace(g[168], string.Empty).Replace(g[169], string.Empty);
                                    // An argument counts only when the text after "!" passes
                                    // raldaDex.AeXGJz, and each reference is stored once.
                                    if (reference.Contains('!') && raldaDex.AeXGJz(reference.Substring(reference.IndexOf('!') + 1)) && !MacroTargets.Contains(reference))
                                    {
                                        MacroTargets.Add(reference);
                                    }
                                }                                                                            
                            }                        
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Reloads the macros and, when ReloadMacrosAsync reports a change, writes the whole set back as one
        /// column per query, which drops hidden "ᴂ" columns and merges repeated headers.
        /// </summary>
        internal async Task RewriteMacrosAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }
            bool changed = await ReloadMacrosAsync(cts);
            // Any loaded macro set gets a table built, but the tab is written only when the reload
            // reported a change. An empty macro set is never written back.
            if ( Aej1qQz.Count > 0)
            {
                //transpose data and any blank space between every query
                aeTable table = new aeTable();

                // Columns are sized to the largest total line count across all queries plus one,
                // so every column in the table has the same length. One query with blocks of 3 and
                // 2 lines and another with 4 lines give longest 5 and arrays of 6 entries.
                int longest = 0; //find the longest
                foreach (string key in Aej1qQz.Keys)
                {
                    int count = 0; foreach (List<string> block in raldaDex.Clone(Aej1qQz[key]))
                    {
                        count += block.Count;
                    }
                    if (count > longest) { longest = count; }
                }
                foreach (string key in Aej1qQz.Keys)
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        string[] column = new string[longest + 1];
                        // The header is placed in the column's first slot, and the same key is
                        // also passed to addColumn as the column name.
                        column[0] = key;
                        int row = 0;
                        foreach (List<string> block in raldaDex.Clone(Aej1qQz[key]))
                        {
                            foreach (string line in block)
                            {
                                // An empty line ends copying for the current block only, and
                                // copying continues with the next block.
                                if (string.IsNullOrEmpty(line) || row > longest + 1) { break; }
                                column[row] = line;
                                row++;
                            }
                        }
                        table.addColumn(column, key);
                    }
                }                

                // Writing the whole table replaces the tab's columns, which is how hidden "ᴂ"
                // columns and repeated headers are removed.
                if (changed) { await AeQ9bg3y("ᴁ PririTia Macros", g[345], false, false, false, true, table, false, false, false, null, false, cts); }
            }            
        }

        internal async Task<string> HideDuplicateMacroAsync(string name, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            List<int> indexes = new List<int>();
            // Collects every column index whose header equals name exactly; hidden copies with the
            // "ᴂ" prefix do not match.
            foreach (int index in MacroColumns.Keys)
            {
                if (MacroColumns[index] == name) { indexes.Add(index); }
            }
            // Sorting makes the last index the right-most column, which is also the copy ReloadMacrosAsync was
            // using, since later columns win.
            indexes.Sort();
            // Nothing is renamed when only one copy exists, but the reload below still runs. After
            // a rename, the next copy to the left becomes the one loaded into Aej1qQz.
            if (indexes.Count > 1) { await Aebwb("ᴁ PririTia Macros", indexes[indexes.Count - 1], "ᴂ" + name, cts); }
            // The reload after the rename keeps Aej1qQz and MacroColumns in step with the sheet.
            await ReloadMacrosAsync(cts);
            // The result is null in every path; callers get no status from it.
            return null;
        }
        internal async Task<string> AeQzjQ(string name, CancellationTokenSource cts)
        {
            // Restores a hidden copy: finds columns named "ᴂ" plus name, renames the left-most
            // back to name through Aebwb, then reloads. With no hidden copy, only the reload
            // happens.
            if (cts.IsCancellationRequested) { return null; }
            List<int> indexes = new List<int>();
            foreach (int index in MacroColumns.Keys)
            {
                if (MacroColumns[index] == "ᴂ" + name) { indexes.Add(index); }
            }
            indexes.Sort();
            if (indexes.Count > 0) { await Aebwb("ᴁ PririTia Macros", indexes[0], name, cts); }
            await ReloadMacrosAsync(cts);
            GetMacroSteps(name);
            return null;
        }
        
        /// <summary>
        /// rangeMap maps an old sheet!cell anchor to a new one. Each value must contain '!',
        /// because its sheet and cell parts are split there. Every loaded query whose block anchor
        /// is a key gets its worksheet, topleftcell, range, FUNCTION and argument lines rewritten,
        /// and is saved through AeQ5jK8g.
        /// </summary>
        internal async Task CopyQueriesToNewRangesAsync(Dictionary<string, string> rangeMap, CancellationTokenSource cts)  //create copies of every query using new source ranges and worksheets
        {
            if (cts.IsCancellationRequested) { return; }

            // The reload makes Aej1qQz match the tab before keys are taken from it, and an empty
            // macro set returns early.
            await ReloadMacrosAsync(cts);

            if (Aej1qQz.Count == 0) { return; }

            // Keys come from Aeqqyw, so queries are processed in sheet, column and row order, with
            // g[180] names last.
            List<string> keys = Aeqqyw();
            foreach (string key in keys)
            {
                // changed is tracked per query key, so only queries with at least one rewritten
                // line are saved.
                List<List<string>> blocks = raldaDex.Clone(Aej1qQz[key]);
                List<List<string>> updated = new List<List<string>>();
                bool changed = false; //tracks whether or not any change should be applied
                foreach (List<string> block in blocks)
                {
                    List<string> lines = new List<string>();
                    // The first pass over a block only reads its worksheet, topleftcell and range
                    // settings. If a setting appears more than once, its last value is kept.
                    string worksheet = null;
                    string topLeft = null;
                    string range = null;
                    foreach (string line in block)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("set worksheet="))
                            {
                                worksheet = line.Substring("set worksheet=".Length).Replace(g[168], string.Empty);
                                // The worksheet name is swapped for the matching name in SheetNames,
                                // compared without case, so the lookup key uses the sheet's own
                                // spelling.
                                foreach (string existing in SheetNames)
                                {
                                    if (existing.ToUpper().Equals(worksheet?.ToUpper()))
                                    {
                                        worksheet = existing;
                                        break;
                                    }
                                }                                
                            }
                            else if (line.StartsWith("set topleftcell="))
                            {
                                topLeft = line.Substring("set topleftcell=".Length).Replace(g[169], string.Empty);
                            }
                            else if (line.StartsWith(g[480]))
                            {
                                range = line.Substring(g[480].Length);
                            }
                        }
                    }
                    // WKST is the block's lookup key in rangeMap. It is the worksheet plus '!'
                    // plus the uppercased topleftcell; otherwise the range start before ':' with
                    // g[169] removed; otherwise g[345]. A block without a worksheet keeps WKST
                    // null, so none of its lines change.
                    string WKST = null;
                    if (!string.IsNullOrEmpty(worksheet))
                    {
                        WKST = worksheet + "!";
                        if (!string.IsNullOrEmpty(topLeft))
                        {
                            WKST += topLeft.ToUpper(); 
                        }
                        else if (!string.IsNullOrEmpty(range))
                        {
                            if (range.Contains(':'))
                            {
                                WKST += range.Substring(0, range.IndexOf(':')).Replace(g[169], string.Empty).ToUpper() ; 
                            }
                            else
                            {
                                WKST += range.Replace(g[169], string.Empty).ToUpper();
                            }
                        }
                        else
                        {
                            WKST += g[345];
                        }
                    }


                    // The second pass rebuilds the block line by line, so the original line order
                    // is kept.
                    foreach (string line in block)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("set worksheet="))
                            {
                                // The worksheet line takes the sheet part of the mapped value,
                                // which is the text before its '!'.
                                if (WKST != null && rangeMap.ContainsKey(WKST))
                                {
                                    string target = rangeMap[WKST];
                                    target = target.Substring(0, target.IndexOf('!'));
                                    lines.Add("set worksheet=" + target);
                                    changed = true;
                                }
                                else
                                {
                                    lines.Add(line);
                                }
                            }                            
                            else if (line.StartsWith("FUNCTION "))
                            {
                                // Every occurrence of the old sheet name in the FUNCTION line is
                                // replaced with an ordinal, case-sensitive String.Replace.
                                if (WKST != null && rangeMap.ContainsKey(WKST))
                                {
                                    string target = rangeMap[WKST];
                                    target = target.Substring(0, target.IndexOf('!'));
                                    string oldSheet = WKST.Substring(0, WKST.IndexOf('!'));
                                    if (!string.IsNullOrEmpty(oldSheet)) { 
                                        lines.Add(line.Replace(oldSheet, target)); changed = true;
                                    }                                   
                                }
                                else
                                {
                                    lines.Add(line);
                                }
                            }
                            else if (line.StartsWith("set topleftcell="))
                            {
                                // The topleftcell line takes the cell part of the mapped value,
                                // which is the text after its '!'.
                                if (WKST != null && rangeMap.ContainsKey(WKST))
                                {
                                    string target = rangeMap[WKST];
                                    target = target.Substring(target.IndexOf('!') + 1);
                                    lines.Add("set topleftcell=" + target); changed = true;
                                }
                                else
                                {
                                    lines.Add(line);
                                }
                            }
                            else if (line.StartsWith(g[480]))
                            {
                                if (WKST != null && rangeMap.ContainsKey(WKST))
                                {      
                                    if (range.Contains(':'))
                                    {
                                        // Both ends of the range must pass raldaDex.AeXGJz before
                                        // any shift is computed.
                                        string rangeStart = range.Substring(0, range.IndexOf(':')).Replace(g[169], string.Empty);
                                        string rangeEnd = range.Substring(range.IndexOf(':') + 1).Replace(g[169], string.Empty);
                                        if (raldaDex.AeXGJz(rangeStart) && raldaDex.AeXGJz(rangeEnd))
                                        { 
                                            string startLetters = string.Empty;
                                            string startDigits = string.Empty;
                                            foreach (char c in rangeStart) { if (char.IsLetter(c)) { startLetters += c; } else if (char.IsDigit(c)) { startDigits += c; } }
                                            int startColumn = raldaDex.AeJ5w2xv(startLetters);
                                            int startRow = 1; int.TryParse(startDigits, out startRow);
                                            string newStart = rangeMap[WKST];
                                            newStart = newStart.Substring(newStart.IndexOf('!') + 1);
                                            string newLetters = string.Empty;
                                            string newDigits = string.Empty;
                                            foreach (char c in newStart) { if (char.IsLetter(c)) { newLetters += c; } else if (char.IsDigit(c)) { newDigits += c; } }
                                            int newColumn = raldaDex.AeJ5w2xv(newLetters);
                                            int newRow = 1; int.TryParse(newDigits, out newRow);
                                            // The end cell moves by the same column and row
                                            // offsets as the start. A start moving from column 2
                                            // row 2 to column 6 row 5 gives shifts of 4 and 3, so
                                            // an end at column 4 row 10 becomes column 8 row 13.
                                            // The new start is the mapped cell text as written.
                                            int columnShift = newColumn - startColumn;
                                            int rowShift = newRow - startRow;
                                            string endLetters = string.Empty;
                                            string endDigits = string.Empty;
                                            foreach (char c in rangeEnd) { if (char.IsLetter(c)) { endLetters += c; } else if (char.IsDigit(c)) { endDigits += c; } }
                                            int endColumn = raldaDex.AeJ5w2xv(endLetters) ;
                                            int endRow = 1; int.TryParse(endDigits, out endRow);

                                            string newEndColumn = raldaDex.Ae6jwK2w(endColumn + columnShift); //convert number to adjusted column
                                            
                                            int newEndRow = endRow + rowShift;

                                            string newEnd = newEndColumn + newEndRow;



                                            lines.Add(g[480] + newStart + ":" + newEnd);
                                            changed = true;
                                        }
                                        else
                                        {
                                            // Ends that fail raldaDex.AeXGJz keep the original
                                            // line unchanged.
                                            lines.Add(line); 
                                        }
                                    }
                                    else
                                    {
                                        // A single-cell range is replaced by the mapped cell
                                        // directly.
                                        string newCell = rangeMap[WKST];
                                        newCell = newCell.Substring(newCell.IndexOf('!') + 1);
                                        lines.Add(g[480] + newCell); changed = true;
                                    }
                                }
                                else
                                {
                                    lines.Add(line);
                                }
                            }
                            else if (line.StartsWith(g[173]) && line.Contains("="))
                            {
                                // Argument references are looked up in rangeMap by their full
                                // cleaned sheet!cell text rather than by WKST. On a match,
                                // everything after the first '=' is replaced with the mapped
                                // value.
                                string reference = line.Substring(line.IndexOf('=') + 1).Replace(g[168], string.Empty).Replace(g[169], string.Empty);
                                if (reference.Contains('!') && raldaDex.AeXGJz(reference.Substring(reference.IndexOf('!') + 1)))
                                {
                                    if (rangeMap.ContainsKey(reference))
                                    {
                                        lines.Add(line.Substring(0, line.IndexOf('=') + 1) + rangeMap[reference]); changed = true;
                                    }
                                    else
                                    {
                                        lines.Add(line);
                                    }
                                }
                                else
                                {
                                    lines.Add(line);
                                }                                
                            }
                            else
                            {
                                // Lines of any other kind are copied unchanged.
                                lines.Add(line);
                            }
                        }
                    }
                    // Empty lines are not carried over, so a saved block contains only non-empty
                    // lines.
                    updated.Add(lines);
                }
                // Each changed query is written as soon as its blocks are done, while the loop
                // continues with the next key.
                if (changed) { await AeQ5jK8g(key, updated, cts); }
                
            }
            
            // The final reload brings Aej1qQz, MacroColumns and MacroTargets in line with
            // everything written above.
            await ReloadMacrosAsync(cts);
        }
        internal bool AeQ6b1bz()  
        {
            // Reflects only the last ReloadQueriesAsync, which clears StoredQueries first.
            if (StoredQueries.Count > 0) { return true; }
            return false;
        }
        internal StoredQuery Ae4j1zvv(string queryName)
        {
            // An empty or unknown name gives a fresh StoredQuery that has only Name set, so the
            // caller always receives a value.
            StoredQuery query = new StoredQuery();
            query.Name = queryName;
            if (!string.IsNullOrEmpty(queryName) && StoredQueries.ContainsKey(queryName))
            {
                query = StoredQueries[queryName];
            }
            return query;
        }  
        /// <summary>
        /// Orders StoredQueries keys the same way Aeqqyw orders macro names, except that names
        /// starting with g[180] are not separated out. Errors are passed to Ae1qBky with g[1236].
        /// </summary>
        internal  List<string> AejzV1x()
        {
            List<string> result = new List<string>();
            try
            {
                SortedList<string, string> sortedNames = new SortedList<string, string>(); //normal worksheet reference names will be sorted

                foreach (string name in StoredQueries.Keys)
                {
                    string sortKey = name;
                    if (!string.IsNullOrEmpty(name))
                    {
                        if (sortKey.Contains('!'))
                        {
                            string sheet = name.Substring(0, name.IndexOf('!')).ToUpper(); //worksheet
                            string cells = name.Substring(name.IndexOf('!') + 1).ToUpper();
                            string column = g[1233]; //focus just on cells after the ! discarding the worksheet name
                            string row = g[1234]; //focus just on cells after the ! discarding the worksheet name
                            foreach (char ch in cells)
                            {
                                // Letters are collected only while row has 7 characters, and
                                // digits only while column has 4 to 6, matching the macro
                                // ordering.
                                if (ch != '$' && char.IsLetter(ch) && row.Length == 7)
                                {
                                    column += ch; //column matches a-z
                                }
                                else if (char.IsDigit(ch) && column.Length > 3 && column.Length < 7)
                                {
                                    row += ch;
                                }
                            }
                            // The same limits as in Aeqqyw decide whether the padded sheet, column
                            // and row key replaces the raw name.
                            if (sheet.Length < 33 && column.Length > 3 && column.Length < 7 && row.Length > 7 && row.Length < 15)
                            {
                                column = column.Substring(column.Length - 3); //trim off padding
                                row = row.Substring(row.Length - 7); //trim off padding
                                sortKey = sheet + column + row; //produces a PK by padding the column # and the row # in the front
                            }
                            // Names that reduce to the same key get extra '.' characters, so each
                            // one keeps its own entry.
                            while (sortedNames.ContainsKey(sortKey))
                            {
                                sortKey += "."; 
                            }
                            sortedNames.Add(sortKey, name);
                        }
                        else
                        {
                            sortedNames.Add(sortKey, name);  //this sorts normally
                        }
                    }
                }
                foreach (string key in sortedNames.Keys) //normal worksheet references should be first
                {
                    result.Add(sortedNames[key]);
                }
            }
            catch (Exception ex)
            {
                Ae1qBky(g[1236], ex);
            }
            return result;
        }

        /// <summary>
        /// Loads the query tab into StoredQueries; each column after the first is one query, and column
        /// 0 holds the parameter name for each row.
        /// </summary>
        internal async Task ReloadQueriesAsync(CancellationTokenSource cts)
        {
            // A cancelled token returns before clearing, so the previous StoredQueries and
            // QueryCellReferences stay in place.
            if (cts.IsCancellationRequested) { return; }
            StoredQueries.Clear();
            QueryCellReferences.Clear();
            // Both collections are already cleared, so a missing or invalid tab leaves them empty.
            queriesSheetTable = await Ae6qQ5gZ("ᴁ PririTia Queries", cts);
            if (queriesSheetTable == null) { return; }
            // A tab with fewer than 2 columns or fewer than 5 rows, or whose first header is not
            // "ᴁParameters", is not treated as a query tab, and queriesSheetTable is cleared.
            if (queriesSheetTable.ColumnNames.Count < 2 || queriesSheetTable.RowCount < 5) { queriesSheetTable = null; return; }
            if (!queriesSheetTable.AekqZX.ContainsKey(0)) { queriesSheetTable = null; return; }
            if (queriesSheetTable.ColumnNames[0] != "ᴁParameters") { queriesSheetTable = null; return; } //need to say this is a query worksheet

            try
            {
                // Column 0 holds one parameter name per row, and each query column's row values
                // are read against it by the same row index.
                List<string> parameterNames = queriesSheetTable.AekqZX[0];

                for (int col = 1; col < queriesSheetTable.ColumnNames.Count; col++) //skip old header
                {
                    if (queriesSheetTable.AekqZX.ContainsKey(col) && queriesSheetTable.ColumnNames.ContainsKey(col))
                    {
                        StoredQuery query = new StoredQuery();
                        string header = queriesSheetTable.ColumnNames[col];
                        // g[169] text is removed from the header, and the cleaned header is
                        // written back into the table.
                        if (header != null && header.Contains(g[169]))
                        {
                            header = header.Replace(g[169], string.Empty);
                            queriesSheetTable.ColumnNames[col] = header;
                        }
                        query.Name = header;
                        // The function line starts as "FUNCTION ", and the g[1237] parameter's
                        // value is appended to it. endLine is built from the g[162] parameter.
                        string functionLine = "FUNCTION ";
                        string endLine = string.Empty;
                        string reportSheet = null;
                        string reportRange = null;
                        bool newWorksheet = false;

                        for (int row = 0; row < queriesSheetTable.RowCount; row++)
                        {
                            string parameter = parameterNames[row] ?? string.Empty;
                            string value = queriesSheetTable.AekqZX[col][row];
                            // One leading apostrophe is removed from the value before it is used.
                            if (!string.IsNullOrEmpty(value) && value.StartsWith('\''))
                            {
                                value = value.Substring(1);
                            }
                            // Empty values and the "ᴁParameters" row are skipped. Any other
                            // parameter is routed by prefix, ignoring case, in the order shown;
                            // the first match wins and its prefix is cut off to build a g[173]
                            // name=value line.
                            if (!string.IsNullOrEmpty(value) && !parameter.Equals("ᴁParameters", StringComparison.OrdinalIgnoreCase))
                            {
                                if (parameter.Equals(g[1237], StringComparison.OrdinalIgnoreCase))
                                {
                                    functionLine += value; //the FUNCTION keyword gets split off so account for that
                                }
                                else if (parameter.Equals(g[162], StringComparison.OrdinalIgnoreCase))
                                {
                                    endLine = g[151] + value; 
                                }
                                else if (parameter.StartsWith(g[1238], StringComparison.OrdinalIgnoreCase))
                                {
                                    query.Pivot.Add(g[173] + parameter.Substring(g[1238].Length) + "=" + value);
                                }
                                else if (parameter.StartsWith(g[1239], StringComparison.OrdinalIgnoreCase))
                                {
                                    query.ColumnOperations.Add(g[173] + parameter.Substring(g[1239].Length) + "=" + value);
                                }
                                else if (parameter.StartsWith(g[1240], StringComparison.OrdinalIgnoreCase))
                                {
                                    query.Filter.Add(g[173] + parameter.Substring(g[1240].Length) + "=" + value);
                                }
                                else if (parameter.StartsWith(g[1241], StringComparison.OrdinalIgnoreCase))
                                {
                                    query.Sort.Add(g[173] + parameter.Substring(g[1241].Length) + "=" + value);
                                }
                                else if (parameter.StartsWith(g[1242], StringComparison.OrdinalIgnoreCase))
                                {
                                    query.Top.Add(g[173] + parameter.Substring(g[1242].Length) + "=" + value);
                                }
                                else if (parameter.StartsWith(g[1243], StringComparison.OrdinalIgnoreCase))
                                {
                                    query.TextFile.Add(g[173] + parameter.Substring(g[1243].Length) + "=" + value);
                                }
                                else if (parameter.StartsWith(g[1244], StringComparison.OrdinalIgnoreCase))
                                {
                                    query.Report.Add(g[173] + parameter.Substring(g[1244].Length) + "=" + value);
                                    // Within report parameters, g[1245] and g[1246] are tested
                                    // with case. They record the report sheet and range that may
                                    // become the query's key.
                                    if (parameter.StartsWith(g[1245]))
                                    {
                                        reportSheet = value.Replace(g[168], string.Empty);
                                    }
                                    else if (parameter.StartsWith(g[1246]))
                                    {
                                        reportRange = value.Replace(g[169], string.Empty).ToUpper();
                                    }
                                }
                                else if (parameter.StartsWith(g[1247], StringComparison.OrdinalIgnoreCase))
                                {
                                    // Any parameter with the g[1247] prefix switches the Report
                                    // block to the new-worksheet header and footer below.
                                    newWorksheet = true; //create a new worksheet
                                    query.Report.Add(g[173] + parameter.Substring(g[1247].Length) + "=" + value);
                                    if (parameter.StartsWith(g[1248]))
                                    {
                                        reportSheet = value.Replace(g[168], string.Empty);
                                    }
                                    else if (parameter.StartsWith(g[1249]))
                                    {
                                        reportRange = value.Replace(g[169], string.Empty).ToUpper();
                                    }
                                }
                                else
                                {
                                    // For "aeConnector" parameters, only the text after the g[180]
                                    // position is kept. When g[180] is absent, IndexOf gives -1
                                    // and the whole parameter is kept.
                                    if (parameter.StartsWith("aeConnector"))
                                    {
                                        query.Function.Add(g[173] + parameter.Substring(parameter.IndexOf(g[180]) + 1) + "=" + value); 
                                    }
                                    else
                                    {
                                        query.Function.Add(g[173] + parameter + "=" + value); //Function arguments
                                    }

                                    // Values that look like sheet!cell references are stored in
                                    // QueryCellReferences without g[168] and g[169].
                                    if (value.Contains("!") && raldaDex.AeXGJz(value.Substring(value.IndexOf("!") + 1).Replace(g[169], string.Empty)))
                                    {
                                        QueryCellReferences.Add(value.Replace(g[168], string.Empty).Replace(g[169], string.Empty));
                                    }
                                }
                            }
                        }

                        // Function always gets its opening line and endLine, which is an empty
                        // string when no g[162] parameter was given. The other lists are wrapped
                        // only when they hold lines.
                        query.Function.Insert(0, functionLine);
                        query.Function.Add(endLine);
                        if (query.Pivot.Count > 0) { query.Pivot.Insert(0, "FUNCTION " + g[533]); query.Pivot.Add(g[1250]); } 
                        if (query.ColumnOperations.Count > 0) { query.ColumnOperations.Insert(0, "FUNCTION " + g[534]); query.ColumnOperations.Add(g[1251]); } 
                        if (query.Filter.Count > 0) { query.Filter.Insert(0, "FUNCTION " + g[535]); query.Filter.Add(g[1252]); } 
                        if (query.Sort.Count > 0) { query.Sort.Insert(0, "FUNCTION " + g[536]); query.Sort.Add(g[1253]); } 
                        if (query.Top.Count > 0) { query.Top.Insert(0, "FUNCTION " + g[537]); query.Top.Add(g[1254]); } 
                        if (query.TextFile.Count > 0) { query.TextFile.Insert(0, "FUNCTION " + g[538]); query.TextFile.Add(g[1255]); }
                        // Report is always wrapped, even when empty. It uses the g[539] header and
                        // g[515] footer when a g[1247] parameter appeared, and g[532] with g[343]
                        // otherwise.
                        if (newWorksheet)
                        {
                            query.Report.Insert(0, "FUNCTION " + g[539]); //new worksheet report
                            query.Report.Add(g[515]);
                        }
                        else
                        {
                            query.Report.Insert(0, "FUNCTION " + g[532]); //report
                            query.Report.Add(g[343]);
                        }

                        string key = header;
                        // The key becomes reportSheet!reportRange only when both were given;
                        // otherwise the cleaned header is used.
                        if (!string.IsNullOrEmpty(reportSheet) && !string.IsNullOrEmpty(reportRange))
                        {
                            key = reportSheet + "!" + reportRange;
                        }
                        if (query.Name != key)    // if report block range supplied use that instead of the header
                        {
                            query.Name = key;
                            // The table's header is updated to the key, so queriesSheetTable shows
                            // the names used in StoredQueries.
                            queriesSheetTable.ColumnNames[col] = key;
                        }
                        // Only the first column with a given key is stored in StoredQueries, but every
                        // key is still added to QueryCellReferences.
                        if (!StoredQueries.ContainsKey(key))
                        {
                            StoredQueries.Add(key, query);
                        }
                        QueryCellReferences.Add(key); 
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception stops the scan and is passed to Ae1qBky with g[1256]. Queries
                // stored before the failure remain in StoredQueries.
                Ae1qBky(g[1256], ex);
            }
        }

        
    }
}
