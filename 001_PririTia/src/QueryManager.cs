/*
 * Reads the workbook's "ᴁ PririTia Macros" and "ᴁ PririTia Queries" tables through GetTable and
 * keeps in-memory indexes of them. Aej1q8qV maps each function name to its parameter groups,
 * Ae4wx1x maps table rows to names, Ae2qy3xQ collects the sheet!cell locations the functions use,
 * and Aeq6g5j7z and Ae5q4yx7x hold query definitions and the cells they reference.
 * HaveAdvanceFunctions refreshes the function side and calls generateFunctions itself; lookups and
 * sorts read whatever the last refresh stored, and the deleting and rewriting methods refresh
 * again afterwards so the indexes match the sheet. ReadQueries does the same for queries, turning
 * each table row into a QueryDef whose sections are bracketed by FUNCTION header and closing
 * lines. RunAllFunctions takes a map of old to new sheet!cell references, rewrites the location
 * and parameter lines of each function, and writes back only the functions that changed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia
{
    internal partial class QueryManager
    {
        /// <summary>
        /// Holds the table loaded by the last ReadQueries, or null when that table is missing or
        /// fails the size and header checks; ReadQueries also writes cleaned and renamed query keys
        /// back into its rows.
        /// </summary>
        private ParameterTable _queries = null;
        private MacroTable _macros = null;

        internal _Workbook currentWorkbook = null;
        internal _Worksheet currentWorksheet = null;
        internal Range currentTableArea = null;
        internal bool currentWorkbookDemand = false;

        /// <summary>
        /// Sets the current selected parameter tab
        /// </summary>
        internal enum ParameterTabs
        {
            Select,
            CurrentFilter,
            Filter,
            Sort,
            TopUnique,
            Query
        }

        internal ParameterTabs currentTab
        { get; set; }

        /// <summary>
        /// Gets the current selected query
        /// </summary>
        internal string currentQueryName
        { get; set; }

        /// <summary>
        /// gets and sets the current selected function
        /// </summary>
        internal string CurrentAddinFunction
        { get; set; }

        internal string currentFunction
        { get; set; }

        /// <summary>
        /// Gets and sets the current parameter sheet
        /// </summary>
        internal string currentParmSheet
        { get; set; }

        internal string currentParmCell
        { get; set; }

        /// <summary>
        /// The workbook has advanced functions
        /// </summary>
        internal bool haveAdvanceFunction
        {
            get; set;
        }

        internal string currentMacroName
        { get; set; }

        internal string currentConnector
        { get; set; }

        internal string currentOutputSheet
        { get; set; }

        /// <summary>
        /// The worksheet has query
        /// </summary>
        /// <returns>If any query exists</returns>
        internal bool HasQuery()
        {
            // Counts entries in Aej1q8qV, the function map filled by HaveAdvanceFunctions, not the
            // query definitions that HaveQueries checks, so it stays false until a function
            // refresh has run.
            if (Aej1q8qV.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the query value for the specified key
        /// </summary>
        /// <param name="key">The key to get</param>
        /// <returns>Value for the key</returns>
        internal List<List<string>> GetQueryValue(string key)
        {
            if (Aej1q8qV.ContainsKey(key))
            {
                // The stored value goes through raldaDex.Clone before it is returned. A missing
                // key gives a new empty list, never null.
                return raldaDex.Clone(Aej1q8qV[key]);
            }

            return new();
        }

        /// <summary>
        /// Gets the array of names for the functions sorted in a specific order
        /// </summary>
        /// <returns>Array of sorted names</returns>
        internal List<string> GetSortedFunctionNames()
        {
            // The result list is filled only after the sorting pass, so if an exception is caught
            // it may hold nothing or only part of the names.
            List<string> names = new();

            try
            {
                List<string> formulas = new();
                // The SortedList keeps derived sort keys in order and maps each one back to the
                // original key; SortedList.Add throws on a duplicate key, which is why collisions
                // get resolved before adding.
                SortedList<string, string> list = [];

                // Empty keys are skipped, keys starting with raldaDex.g[180] are set aside to come
                // after all others, keys containing '!' get a derived sort key, and any remaining
                // key sorts as itself.
                foreach (string key in Aej1q8qV.Keys)
                {
                    string newKey = key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        if (!newKey.StartsWith(raldaDex.g[180]))
                        {
                            if (newKey.Contains('!'))
                            {
                                // the names in query table also is given and is earlier added sheet wise
                                string ws = key[..key.IndexOf('!')].ToUpper();
                                string cell = key[(key.IndexOf('!') + 1)..].ToUpper();

                                string newWs = raldaDex.g[1197];
                                string newCell = raldaDex.g[1198];
                                // Letters other than '$' go to newWs only while newCell's length
                                // is exactly 7, and digits go to newCell only while newWs has 4 to
                                // 6 characters; once newCell's length moves away from 7, later
                                // letters are dropped.
                                foreach (char c in cell)
                                {
                                    if (c != '$' && char.IsLetter(c) && newCell.Length == 7)
                                    {
                                        newWs += c;
                                    }
                                    else if (char.IsDigit(c) && newWs.Length > 3 && newWs.Length < 7)
                                    {
                                        newCell += c;
                                    }
                                }

                                // The key is rebuilt only when the sheet name is under 33
                                // characters and both parts fall inside these length windows: the
                                // upper-cased sheet, then the last 3 characters of newWs and the
                                // last 7 of newCell, so the cell parts compare at fixed widths.
                                // Otherwise the original key is used unchanged.
                                if (ws.Length < 33 && newWs.Length > 3 && newWs.Length < 7 && newCell.Length > 7 && newCell.Length < 15)
                                {
                                    // may be auto generated
                                    newWs = newWs[(newWs.Length - 3)..];
                                    newCell = newCell[(newCell.Length - 7)..];

                                    newKey = ws + newWs + newCell;
                                }

                                // Two keys can derive the same sort key; each collision appends a
                                // dot, so a second "SHEET1X" becomes "SHEET1X.", which sorts after
                                // the first instead of making Add throw.
                                while (list.ContainsKey(newKey))
                                {
                                    newKey += ".";
                                }

                                // earlier captured with the key
                                list.Add(newKey, key);
                            }
                            else
                            {
                                // sheet vs key
                                list.Add(newKey, key);
                            }
                        }
                        else
                        {
                            // with functions
                            formulas.Add(key);
                        }
                    }
                }

                // now we have all the keys sorted sheet wise, add them to ordered list
                foreach (string key in list.Keys)
                {
                    // Enumerating the SortedList keys yields them in sorted order, so names follow
                    // the derived keys while holding the original dictionary keys.
                    names.Add(list[key]);
                }

                // function keys
                formulas.Sort();
                // Keys set aside for the raldaDex.g[180] prefix are appended last, in their own
                // plain sort order.
                names.AddRange(formulas);
            }
            catch (Exception ex)
            {
                // Exceptions are caught and passed to raldaDex.HandleError, after which whatever
                // list was built so far is returned.
                raldaDex.HandleError(raldaDex.g[1199], ex);
            }

            return names;
        }   

        /// <summary>
        /// Checks if the specified function name exists in the query list
        /// </summary>
        /// <param name="name">function name to check</param>
        /// <returns>True if exists, otherwise false</returns>
        internal bool IsQueryExist(string name)
        {
            // Compares against every row name recorded by the last HaveAdvanceFunctions, exactly
            // and case-sensitively; rows whose names carry the ᴂ prefix match only if the caller
            // includes that prefix.
            foreach (int i in Ae4wx1x.Keys)
            {
                if (Ae4wx1x[i] == name)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Get available functions in their respective worksheet, this include referenced workbooks too.
        /// </summary>
        /// <returns>True if any function is of set function otherwise false</returns>
        internal async Task<bool> HaveAdvanceFunctions(CancellationTokenSource cts)
        {
            // Cancellation is checked only here; returning at this point leaves both indexes
            // untouched, and a request made during the awaited read does not stop the rebuild.
            if (cts.IsCancellationRequested)
            {
                return false;
            }

            bool advanceFunction = false;

            // Both indexes are cleared before the read, so when GetTable returns null they stay
            // empty and the method returns false.
            Aej1q8qV.Clear();
            Ae4wx1x.Clear();
            ParameterTable parameters = await GetTable("ᴁ PririTia Macros", cts);
            if (parameters == null)
            {
                return false;
            }

            // Rows are visited by index from 0 to rows.Count - 1 and used only when both rows (the
            // name) and rowsIndex (the cells) have that index. Ae4wx1x records every such row,
            // null names included, so the delete methods can map names back to table row numbers.
            for (int row = 0; row < parameters.rows.Count; row++)
            {
                if (parameters.rowsIndex.ContainsKey(row) && parameters.rows.ContainsKey(row))
                {
                    string functionName = parameters.rows[row];
                    Ae4wx1x.Add(row, functionName);

                    if (functionName is not null)
                    {
                        // A name starting with ᴂ marks the workbook as having advanced functions;
                        // that row is recorded in Ae4wx1x, but its cells are not parsed into
                        // Aej1q8qV.
                        if (functionName.StartsWith("ᴂ"))
                        {
                            advanceFunction = true;
                            continue;
                        }

                        // look below if anyone is with the same name
                        for (int ids = row + 1; ids < parameters.rows.Count; ids++)
                        {
                            if (functionName == parameters.rows[ids])
                            {
                                advanceFunction = true;
                                break;
                            }
                        }

                        // Cells are split into groups. Each non-empty cell is appended to the
                        // current group, and a cell starting with raldaDex.g[162] (ignoring case)
                        // is appended and then closes the group. For cells "FUNCTION A", "set
                        // worksheet=S", E, "x", where E is a closing cell, the result is
                        // ["FUNCTION A", "set worksheet=S", E] followed by ["x"].
                        List<List<string>> queryParameters = [];
                        List<string> functionParm = [];
                        foreach (string eachRow in parameters.rowsIndex[row])
                        {
                            if (string.IsNullOrEmpty(eachRow))
                            {
                                continue;
                            }

                            if (eachRow.StartsWith(raldaDex.g[162], StringComparison.OrdinalIgnoreCase))
                            {
                                functionParm.Add(eachRow);
                                queryParameters.Add(functionParm);
                                functionParm = [];
                            }
                            else if (eachRow.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                            {
                                // Cells starting with "FUNCTION " are appended exactly like other
                                // cells; only the closing prefix affects grouping.
                                functionParm.Add(eachRow);
                            }
                            else
                            {
                                functionParm.Add(eachRow);
                            }
                        }

                        // A trailing run of cells with no closing cell is kept as its own final
                        // group.
                        if (functionParm != null && functionParm.Count > 0)
                        {
                            queryParameters.Add(functionParm);
                        }


                        // When a name repeats, the later row replaces the earlier entry, so
                        // Aej1q8qV holds the groups of the last row with each name.
                        if (Aej1q8qV.ContainsKey(functionName))
                        {
                            Aej1q8qV.Remove(functionName);
                        }
                        Aej1q8qV.Add(functionName, queryParameters);
                    }
                }
            }

            // Rebuilds the location list from the groups just loaded; this runs even if
            // cancellation was requested during the awaited read.
            this.generateFunctions();

            return advanceFunction;
        }

        /// <summary>
        /// Generate the functions for the keys
        /// </summary>
        internal void generateFunctions()
        {
            // Ae2qy3xQ is rebuilt from scratch from every group in Aej1q8qV, so it reflects only
            // the functions loaded by the last HaveAdvanceFunctions.
            Ae2qy3xQ.Clear();

            foreach (string key in Aej1q8qV.Keys)
            {
                foreach (List<string> function in Aej1q8qV[key])
                {
                    // These three values are collected per group and reset at each closing line,
                    // so one group's settings never carry into the next; a group whose closing
                    // line never comes adds no location entry.
                    string worksheet = null;
                    string topLeft = null;
                    string range = null;

                    foreach (string line in function)
                    {
                        if (string.IsNullOrEmpty(line))
                        {
                            continue;
                        }

                        // At a closing line, a group that set a worksheet yields one entry: the
                        // sheet with raldaDex.g[168] removed, then '!' and the range start if
                        // there is one, else the top-left cell, either with raldaDex.g[169]
                        // removed. Without either, raldaDex.g[296] is appended directly. For
                        // example, worksheet Data with range A1:D9 gives Data!A1 when those
                        // removals leave the text unchanged.
                        if (line.StartsWith(raldaDex.g[162], StringComparison.OrdinalIgnoreCase))
                        {
                            // here worksheet will not be null and key must not be empty, add it to sorted list
                            if (!string.IsNullOrEmpty(worksheet))
                            {
                                // worksheet and key,
                                string fl = worksheet.Replace(raldaDex.g[168], string.Empty);
                                if (!string.IsNullOrEmpty(range))
                                {
                                    fl += "!" + range.Replace(raldaDex.g[169], string.Empty);
                                }
                                else if (!string.IsNullOrEmpty(topLeft))
                                {
                                    fl += "!" + topLeft.Replace(raldaDex.g[169], string.Empty);
                                }
                                else
                                {
                                    fl += raldaDex.g[296];
                                }

                                // Duplicate entries are skipped, so each location appears once no
                                // matter how many groups point at it.
                                if (!Ae2qy3xQ.Contains(fl))
                                {
                                    Ae2qy3xQ.Add(fl);
                                }
                            }

                            worksheet = null;
                            topLeft = null;
                            range = null;

                            continue;
                        }

                        if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                        {

                            continue;
                        }

                        // "set worksheet=" is 14 characters and "set topleftcell=" is 16, so the
                        // slices below keep exactly the text after '='.
                        if (line.StartsWith("set worksheet="))
                        {
                            worksheet = line[14..];
                            continue;
                        }

                        if (line.StartsWith("set topleftcell="))
                        {
                            topLeft = line[16..].ToUpper();
                            continue;
                        }

                        if (line.StartsWith(raldaDex.g[475]))
                        {
                            // Only the part before ':' is kept, so a range A1:D9 is stored as A1,
                            // the same single-cell form as a top-left cell.
                            range = line[raldaDex.g[475].Length..].ToUpper();

                            if (range.Contains(':'))
                            {
                                range = range[..range.IndexOf(':')];
                            }

                            continue;
                        }

                        // Parameter lines that point to another sheet are collected too. The value
                        // after the first '=' has raldaDex.g[168] and raldaDex.g[169] removed, and
                        // it is kept when it contains '!' followed by text for which
                        // raldaDex.HaveLetters holds.
                        if (line.StartsWith(raldaDex.g[173]) && line.Contains('='))
                        {
                            // a workbook reference in functions?
                            string sheetCell = line[(line.IndexOf('=') + 1)..].Replace(raldaDex.g[168], string.Empty).Replace(raldaDex.g[169], string.Empty);
                            if (sheetCell.Contains('!'))
                            {
                                if (raldaDex.HaveLetters(sheetCell[(sheetCell.IndexOf('!') + 1)..]))
                                {
                                    // can't be the email addresses, ignore if we don't know the terminologies
                                    if (!Ae2qy3xQ.Contains(sheetCell))
                                    {
                                        Ae2qy3xQ.Add(sheetCell);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the function indexes, then lays each function out as one column of an aeTable
        /// with its cells flattened across groups; the table is passed to UpdateTable for the
        /// macros sheet only when the refresh reported advanced functions.
        /// </summary>
        internal async Task CreateAdvanceFunction(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }


            // The refresh reloads Aej1q8qV and also returns the flag that decides whether the
            // table is written below.
            bool exists = await HaveAdvanceFunctions(cts);

            if (Aej1q8qV.Count > 0)
            {
                // functions are there
                aeTable table = new();

                // first get the maximum number of columns we need for the parameters
                int maxColumns = 0;

                // maxColumns is the largest total cell count of any single function across all its
                // groups; for example, groups of 3 and 4 cells give 7, so each column array gets 8
                // slots.
                foreach (string key in Aej1q8qV.Keys)
                {
                    int counter = 0;
                    foreach (List<string> eachParameter in raldaDex.Clone(Aej1q8qV[key]))
                    {
                        counter += eachParameter.Count;
                    }

                    if (counter > maxColumns)
                    {
                        maxColumns = counter;
                    }
                }

                foreach (string key in Aej1q8qV.Keys)
                {
                    if (string.IsNullOrEmpty(key))
                    {
                        continue;
                    }

                    string[] column = new string[maxColumns + 1];
                    // FIRST the key as the column name
                    column[0] = key;

                    int index = 0;

                    foreach (List<string> eachParameter in raldaDex.Clone(Aej1q8qV[key]))
                    {
                        foreach (string each in eachParameter)
                        {
                            // An empty cell stops copying of the current group only; the loop then
                            // continues with the function's next group.
                            if (string.IsNullOrEmpty(each) || index > maxColumns + 1)
                            {
                                break;
                            }

                            // add each
                            column[index] = each;
                            index++;
                        }
                    }

                    // Each column is added under its function name; empty names were skipped
                    // above.
                    table.addColumn(column, key);
                }

                if (exists)
                {
                    // workbook have advance functions update table also
                    await UpdateTable(false, "ᴁ PririTia Macros", raldaDex.g[339], false, false, false, true, table, false, false, false, null, false, cts);
                }
            }
        }


        /// <summary>
        /// Removes the duplicate rows of the specified function
        /// </summary>
        /// <param name="query">Name of the function</param>
        /// <returns>An async task that returns a null string.</returns>
        internal async Task<string> GetAdvanceFunctionRows(string query, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }


            // gets the function parameters for the specified function name
            List<int> rows = [];
            // Collects every table row whose recorded name equals query exactly, as stored by the
            // last HaveAdvanceFunctions.
            foreach (int i in Ae4wx1x.Keys)
            {
                if (Ae4wx1x[i] == query)
                {
                    rows.Add(i);
                }
            }

            // remove duplicates
            rows.Sort();

            // With two or more matching rows, only the highest-numbered one is deleted, and
            // DeleteQuery receives the name with the ᴂ prefix; with one or no match nothing is
            // deleted. For example, rows 4, 9 and 12 delete row 12 and leave 4 and 9.
            if (rows.Count > 1)
            {
                await DeleteQuery("ᴁ PririTia Macros", rows[^1], "ᴂ" + query, cts);
            }

            // refresh and rebuild in case of updates
            await HaveAdvanceFunctions(cts);

            // Both return paths give null; callers only await completion.
            return null;
        }

        /// <summary>
        /// Removes a function.
        /// </summary>
        /// <param name="name">The function name to remove.</param>
        /// <returns>An async task that returns a null string.</returns>
        internal async Task<string> DeleteFunction(string name, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }


            // gets the function parameters for the specified function name
            List<int> rows = [];
            // Matching here is on the ᴂ-prefixed form of name, while GetAdvanceFunctionRows
            // matches query as given.
            foreach (int i in Ae4wx1x.Keys)
            {
                if (Ae4wx1x[i] == ("ᴂ" + name))
                {
                    rows.Add(i);
                }
            }

            rows.Sort();

            // Only the lowest matching row is deleted per call, and DeleteQuery receives the name
            // without the prefix; for example, rows 3 and 8 delete row 3.
            if (rows.Count > 0)
            {
                await DeleteQuery("ᴁ PririTia Macros", rows[0], name, cts);
            }

            // refresh and rebuild in case of updates
            await HaveAdvanceFunctions(cts);

            GetQueryValue(name);

            return null;
        }

        /// <summary>
        /// Rewrites the worksheet and cell references of all the functions using the specified old and new references
        /// </summary>
        /// <param name="workbookRef">The old references and their new references.</param>
        /// <returns>An async task.</returns>
        internal async Task RunAllFunctions(Dictionary<string, string> workbookRef, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }


            // The indexes are reloaded first so the rewrite works on the current sheet contents;
            // with no functions there is nothing to rewrite.
            await HaveAdvanceFunctions(cts);
            if (Aej1q8qV.Count == 0)
            {
                return;
            }

            // get all the function names
            List<string> allNames = GetSortedFunctionNames();

            // loop through the function and build data
            foreach (string name in allNames)
            {
                // get all rows for the function    
                List<List<string>> allRows = raldaDex.Clone(Aej1q8qV[name]);

                // build an array of queries here
                List<List<string>> newQueryRows = [];

                // loop each row of the function parameters
                bool queryTableHaveChanges = false;

                // Each group is rebuilt into thisQueryRows. queryTableHaveChanges is tracked per
                // function, so one changed group causes all of that function's groups to be
                // written back together.
                foreach (List<string> eachRow in allRows)
                {
                    List<string> thisQueryRows = [];

                    // read some input first to format the selection reference          
                    string worksheet = null;
                    string topLeft = null;
                    string range = null;
                    string queryKey;

                    // The first pass only reads the group's location: the worksheet with
                    // raldaDex.g[168] removed, the top-left cell with raldaDex.g[169] removed, and
                    // the range as written.
                    foreach (string line in eachRow)
                    {
                        if (string.IsNullOrEmpty(line))
                        {
                            continue;
                        }

                        if (line.StartsWith("set worksheet="))
                        {
                            worksheet = line[14..].Replace(raldaDex.g[168], string.Empty);

                            // The sheet name is replaced by the worksheetNames entry that equals
                            // it ignoring case, so the key uses that entry's spelling; names with
                            // no match are kept as read.
                            foreach (string prkeys in worksheetNames)
                            {
                                if (prkeys.ToUpper().Equals(worksheet?.ToUpper()))
                                {
                                    worksheet = prkeys;
                                    break;
                                }
                            }

                            continue;
                        }

                        if (line.StartsWith("set topleftcell="))
                        {
                            topLeft = line[16..].Replace(raldaDex.g[169], string.Empty);
                            continue;
                        }

                        if (line.StartsWith(raldaDex.g[475]))
                        {
                            range = line[raldaDex.g[475].Length..];
                        }
                    }

                    // create a query key for the function
                    queryKey = null;
                    // queryKey is Sheet!Ref built from the upper-cased top-left cell first, then
                    // the range start, else raldaDex.g[339]. For example, worksheet Data with
                    // topleftcell b2 and range A1:D9 gives Data!B2. Without a worksheet the key
                    // stays null, so location lines are copied unchanged, though parameter lines
                    // can still be remapped.
                    if (!string.IsNullOrEmpty(worksheet))
                    {
                        queryKey = worksheet + "!";

                        // selection takes the high before expansion precedence
                        if (!string.IsNullOrEmpty(topLeft))
                        {
                            queryKey += topLeft.ToUpper();
                        }
                        else if (!string.IsNullOrEmpty(range))
                        {
                            if (range.Contains(':'))
                            {
                                queryKey += range[..range.IndexOf(':')].ToUpper();
                            }
                            else
                            {
                                queryKey += range.ToUpper();
                            }
                        }
                        else
                        {
                            queryKey += raldaDex.g[339];
                        }
                    }


                    // The second pass copies every line, replacing location lines when workbookRef
                    // contains queryKey; mapped values are expected in Sheet!Cell form, because
                    // the sheet part is cut at '!'.
                    foreach (string line in eachRow)
                    {
                        if (string.IsNullOrEmpty(line))
                        {
                            continue;
                        }

                        if (line.StartsWith("set worksheet="))
                        {
                            // The worksheet line becomes the sheet part of the mapped value; for
                            // example, Data!B2 mapped to Report!C4 gives set worksheet=Report.
                            if (queryKey is not null && workbookRef.ContainsKey(queryKey))
                            {
                                // add the new one
                                string wsheet = workbookRef[queryKey];
                                wsheet = wsheet[..wsheet.IndexOf('!')];
                                thisQueryRows.Add("set worksheet=" + wsheet);
                                queryTableHaveChanges = true;
                            }
                            else
                            {
                                // the row unchanged
                                thisQueryRows.Add(line);
                            }
                            continue;
                        }

                        // function will not have exclamation mark
                        if (line.StartsWith("FUNCTION "))
                        {
                            // In a FUNCTION line, every occurrence of the old sheet name is
                            // replaced with the new sheet name taken from the mapped value.
                            if (queryKey is not null && workbookRef.ContainsKey(queryKey))
                            {
                                // add the new one
                                string wsheet = workbookRef[queryKey];
                                wsheet = wsheet[..wsheet.IndexOf('!')];

                                // replace functions worksheet               
                                string oldWsheet = queryKey[..queryKey.IndexOf('!')];
                                if (!string.IsNullOrEmpty(oldWsheet))
                                {
                                    thisQueryRows.Add(line.Replace(oldWsheet, wsheet));
                                    queryTableHaveChanges = true;
                                }
                            }
                            else
                            {
                                // the row unchanged
                                thisQueryRows.Add(line);
                            }

                            continue;
                        }

                        if (line.StartsWith("set topleftcell="))
                        {
                            // The top-left line takes the text after '!' in the mapped value, for
                            // example C4 from Report!C4.
                            if (queryKey is not null && workbookRef.ContainsKey(queryKey))
                            {
                                // add the new one
                                string topLeftCell = workbookRef[queryKey];
                                topLeftCell = topLeftCell[(topLeftCell.IndexOf('!') + 1)..];
                                thisQueryRows.Add("set topleftcell=" + topLeftCell);
                                queryTableHaveChanges = true;
                            }
                            else
                            {
                                // the row unchanged
                                thisQueryRows.Add(line);
                            }
                            continue;
                        }

                        if (line.StartsWith(raldaDex.g[475]))
                        {
                            // A two-cell range is moved rather than only re-anchored: its start
                            // becomes the mapped cell, and its end is shifted by the same column
                            // and row offsets.
                            if (queryKey is not null && workbookRef.ContainsKey(queryKey))
                            {
                                // only differnce b/w range and selection is the selection has no colond, rather just a single reference
                                if (range.Contains(':'))
                                {
                                    string from = range[..range.IndexOf(':')].Replace(raldaDex.g[169], string.Empty);
                                    string to = range[(range.IndexOf(':') + 1)..].Replace(raldaDex.g[169], string.Empty);

                                    // Both ends must contain letters; otherwise this branch is
                                    // left and the range line is copied unchanged below.
                                    if (raldaDex.HaveLetters(from) && raldaDex.HaveLetters(to))
                                    {
                                        string scl = string.Empty;
                                        string srw = string.Empty;
                                        string scell = from;

                                        // Each reference is split into its letters, converted with
                                        // raldaDex.ExceColumnNameToNumber, and its digits, parsed
                                        // as the row; Int32.TryParse writes 0 when there are no
                                        // digits, so the preset 1 never survives.
                                        foreach (char c in scell)
                                        {
                                            if (char.IsLetter(c))
                                            {
                                                scl += c;
                                            }
                                            else if (char.IsDigit(c))
                                            {
                                                srw += c;
                                            }
                                        }

                                        int srow = raldaDex.ExceColumnNameToNumber(scl);
                                        int scol = 1;
                                        Int32.TryParse(srw, out scol);

                                        // next testing
                                        string wsheet = workbookRef[queryKey];
                                        wsheet = wsheet[(wsheet.IndexOf('!') + 1)..];

                                        scell = wsheet;
                                        scl = string.Empty;
                                        srw = string.Empty;

                                        foreach (char c in scell)
                                        {
                                            if (char.IsLetter(c))
                                            {
                                                scl += c;
                                            }
                                            else if (char.IsDigit(c))
                                            {
                                                srw += c;
                                            }
                                        }

                                        int srows = raldaDex.ExceColumnNameToNumber(scl);
                                        int scols = 1;
                                        Int32.TryParse(srw, out scols);


                                        // The offsets between the mapped cell and the range start
                                        // are added to the range end. For A1:C5 mapped to
                                        // Sheet2!B3, the row offset is 3 - 1 = 2, so the end row
                                        // becomes 7. The end column moves by the difference
                                        // between the converted B and A and is turned back into
                                        // letters by raldaDex.ExcelColumnName, giving
                                        // B3:<column>7.
                                        int diffrow = srows - srow;
                                        int diffcol = scols - scol;

                                        string tcl = string.Empty;
                                        string trw = string.Empty;

                                        scell = to;
                                        foreach (char c in scell)
                                        {
                                            if (char.IsLetter(c))
                                            {
                                                tcl += c;
                                            }
                                            else if (char.IsDigit(c))
                                            {
                                                trw += c;
                                            }
                                        }

                                        int trow = raldaDex.ExceColumnNameToNumber(tcl);
                                        int tcol = 1;
                                        Int32.TryParse(trw, out tcol);

                                        string tocl = raldaDex.ExcelColumnName(trow + diffrow);
                                        trw = (tcol + diffcol).ToString();
                                        string newTo = tocl + trw;

                                        // add the new
                                        thisQueryRows.Add(raldaDex.g[475] + wsheet + ":" + newTo);
                                        queryTableHaveChanges = true;
                                        continue;
                                    }
                                }
                                else
                                {
                                    // A single-cell range is replaced outright by the cell part of
                                    // the mapped value.
                                    string newRange = workbookRef[queryKey];
                                    newRange = newRange[(newRange.IndexOf('!') + 1)..];
                                    thisQueryRows.Add(raldaDex.g[475] + newRange);
                                    queryTableHaveChanges = true;
                                    continue;
                                }
                            }

                            // the row unchanged
                            thisQueryRows.Add(line);
                            continue;
                        }

                        if (line.StartsWith(raldaDex.g[173]) && line.Contains('='))
                        {
                            // Cross-sheet parameter values are looked up in workbookRef after
                            // raldaDex.g[168] and raldaDex.g[169] are removed, so map keys must be
                            // in that stripped form; a hit replaces everything after the first '='
                            // with the mapped value as given.
                            string fromCell = line[(line.IndexOf('=') + 1)..].Replace(raldaDex.g[168], string.Empty).Replace(raldaDex.g[169], string.Empty);
                            if (fromCell.Contains('!') && raldaDex.HaveLetters(fromCell[(fromCell.IndexOf('!') + 1)..]))
                            {
                                // here, even if there is no parm found we can leave it as it is, can't be an email address
                                // the key may exists or not, if it not exists it can't have any references in it anyway
                                if (workbookRef.ContainsKey(fromCell))
                                {
                                    // add the new for the parensts 

                                    thisQueryRows.Add(line[..(line.IndexOf('=') + 1)] + workbookRef[fromCell]);
                                    queryTableHaveChanges = true;
                                }
                                else
                                {
                                    // the row unchanged
                                    thisQueryRows.Add(line);
                                }
                                continue;
                            }
                        }

                        // the row unchanged
                        thisQueryRows.Add(line);
                    }

                    // End of each rows
                    newQueryRows.Add(thisQueryRows);
                }

                // Only functions with at least one replaced line are written back, with one
                // UpdateColumn call per function.
                if (queryTableHaveChanges)
                {
                    await UpdateColumn(name, newQueryRows, cts);
                }
            }

            // A final refresh makes the indexes reflect the rewritten sheet.
            await HaveAdvanceFunctions(cts);
        }

        /// <summary>
        /// Checks if any query is defined.
        /// </summary>
        /// <returns>True if exists otherwise false</returns>
        internal bool HaveQueries()
        {
            // Checks Aeq6g5j7z, which ReadQueries fills, not the function map that HasQuery
            // checks.
            if (Aeq6g5j7z.Count > 0)
            {
                // we have
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the query definition for the given key
        /// </summary>
        /// <param name="key">The key to lookup</param>
        /// <returns>The QueryDef for the given key</returns>
        internal QueryDef GetQueryParameters(string key)
        {
            // An empty or unknown key yields a fresh QueryDef carrying that key as its Name rather
            // than null; a known key returns the definition stored by ReadQueries instead.
            QueryDef queryDef = new()
            {
                Name = key
            };

            if (!string.IsNullOrEmpty(key) && Aeq6g5j7z.ContainsKey(key))
            {
                queryDef = Aeq6g5j7z[key];
            }

            return queryDef;
        }

        /// <summary>
        /// Gets the sorted function names in the order in which the queries should be generated.
        /// </summary>
        /// <returns>Array of sorted names</returns>
        internal List<string> GetSortedQueryNames()
        {
            List<string> names = [];

            try
            {
                SortedList<string, string> list = [];

                // Uses the same sort-key derivation as GetSortedFunctionNames, with the same
                // length windows and fixed-width tail, but keys starting with raldaDex.g[180] get
                // no separate group here.
                foreach (string key in Aeq6g5j7z.Keys)
                {
                    string newKey = key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        if (newKey.Contains('!'))
                        {
                            // the names in query table also is given and is earlier added sheet wise
                            string ws = key[..key.IndexOf('!')].ToUpper();
                            string cell = key[(key.IndexOf('!') + 1)..].ToUpper();

                            string newWs = raldaDex.g[1197];
                            string newCell = raldaDex.g[1198];
                            foreach (char c in cell)
                            {
                                if (c != '$' && char.IsLetter(c) && newCell.Length == 7)
                                {
                                    newWs += c;
                                }
                                else if (char.IsDigit(c) && newWs.Length > 3 && newWs.Length < 7)
                                {
                                    newCell += c;
                                }
                            }

                            if (ws.Length < 33 && newWs.Length > 3 && newWs.Length < 7 && newCell.Length > 7 && newCell.Length < 15)
                            {
                                // may be auto generated
                                newWs = newWs[(newWs.Length - 3)..];
                                newCell = newCell[(newCell.Length - 7)..];

                                newKey = ws + newWs + newCell;
                            }

                            // Colliding sort keys get dots appended until they are unique, so
                            // SortedList.Add does not throw for these keys.
                            while (list.ContainsKey(newKey))
                            {
                                newKey += ".";
                            }

                            // earlier captured with the key
                            list.Add(newKey, key);
                        }
                        else
                        {
                            // sheet vs key
                            list.Add(newKey, key);
                        }
                    }
                }

                // now we have all the keys sorted sheet wise, add them to ordered list
                foreach (string key in list.Keys)
                {
                    // Names come out in sort-key order but are the original query keys, ready to
                    // index Aeq6g5j7z.
                    names.Add(list[key]);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught and passed to raldaDex.HandleError, and the possibly
                // incomplete list is still returned.
                raldaDex.HandleError(raldaDex.g[1200], ex);
            }

            return names;
        }

        /// <summary>
        /// Reads the query definitions from the queries sheet of the workbook
        /// </summary>
        /// <returns>An async task.</returns>
        internal async Task ReadQueries(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }

            // Both query indexes are cleared first, so any early return below leaves no
            // definitions from an earlier read.
            Aeq6g5j7z.Clear();
            Ae5q4yx7x.Clear();
            // The loaded table is kept in _queries because row names are corrected in place while
            // it is read.
            _queries = await GetTable("ᴁ PririTia Queries", cts);
            if (_queries == null)
            {
                return;
            }

            // a header row, at least one query and enough columns are needed
            if (_queries.rows.Count < 2 || _queries.columnCount < 5)
            {
                _queries = null;
                return;
            }

            // the first row holds the parameter headers
            if (!_queries.rowsIndex.ContainsKey(0) || _queries.rows[0] != "ᴁParameters")
            {
                _queries = null;
                return;
            }

            try
            {
                // Row 0's cells are the headers, and each data row's cell at the same column index
                // is read under that header, so headers must have at least columnCount entries.
                List<string> headers = _queries.rowsIndex[0];

                // Data rows start at index 1; rows missing from either rows or rowsIndex are
                // skipped.
                for (int row = 1; row < _queries.rows.Count; row++)
                {
                    if (!_queries.rowsIndex.ContainsKey(row) || !_queries.rows.ContainsKey(row))
                    {
                        continue;
                    }

                    QueryDef query = new();

                    string name = _queries.rows[row];
                    // Occurrences of raldaDex.g[169] are removed from the name, and the cleaned
                    // name is written back into the table row.
                    if (name != null && name.Contains(raldaDex.g[169]))
                    {
                        name = name.Replace(raldaDex.g[169], string.Empty);
                        _queries.rows[row] = name;
                    }

                    query.Name = name;

                    // function starts as "FUNCTION " and gains the value of the raldaDex.g[1201]
                    // column; endFunction stays empty unless a raldaDex.g[162] column has a value.
                    // After the loop these two wrap the Function list.
                    string function = "FUNCTION ";
                    string endFunction = string.Empty;
                    string outputSheet = null;
                    string outputCell = null;
                    bool tableOutput = false;

                    for (int column = 0; column < _queries.columnCount; column++)
                    {
                        // A null header is read as an empty string so the comparisons below do not
                        // throw.
                        string header = headers[column] ?? string.Empty;
                        string value = _queries.rowsIndex[row][column];

                        // values may be stored as text
                        if (!string.IsNullOrEmpty(value) && value.StartsWith('\''))
                        {
                            // A leading apostrophe is dropped, so '0012 becomes 0012; a value that
                            // is only an apostrophe becomes empty and is skipped.
                            value = value[1..];
                        }

                        // The ᴁParameters column holds the row name already read, so it is not
                        // treated as a parameter.
                        if (string.IsNullOrEmpty(value) || header.Equals("ᴁParameters", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        if (header.Equals(raldaDex.g[1201], StringComparison.OrdinalIgnoreCase))
                        {
                            function += value;
                        }
                        else if (header.Equals(raldaDex.g[162], StringComparison.OrdinalIgnoreCase))
                        {
                            endFunction = raldaDex.g[151] + value;
                        }
                        else if (header.StartsWith(raldaDex.g[1202], StringComparison.OrdinalIgnoreCase))
                        {
                            // Each prefixed header sends its value to one section as
                            // raldaDex.g[173] + the header text after the prefix + "=" + value.
                            // Matching ignores case, and the first prefix that matches in this
                            // order wins.
                            query.Select.Add(raldaDex.g[173] + header[raldaDex.g[1202].Length..] + "=" + value);
                        }
                        else if (header.StartsWith(raldaDex.g[1203], StringComparison.OrdinalIgnoreCase))
                        {
                            query.Rename.Add(raldaDex.g[173] + header[raldaDex.g[1203].Length..] + "=" + value);
                        }
                        else if (header.StartsWith(raldaDex.g[1204], StringComparison.OrdinalIgnoreCase))
                        {
                            query.Filter.Add(raldaDex.g[173] + header[raldaDex.g[1204].Length..] + "=" + value);
                        }
                        else if (header.StartsWith(raldaDex.g[1205], StringComparison.OrdinalIgnoreCase))
                        {
                            query.Sort.Add(raldaDex.g[173] + header[raldaDex.g[1205].Length..] + "=" + value);
                        }
                        else if (header.StartsWith(raldaDex.g[1206], StringComparison.OrdinalIgnoreCase))
                        {
                            query.Top.Add(raldaDex.g[173] + header[raldaDex.g[1206].Length..] + "=" + value);
                        }
                        else if (header.StartsWith(raldaDex.g[1207], StringComparison.OrdinalIgnoreCase))
                        {
                            query.Unique.Add(raldaDex.g[173] + header[raldaDex.g[1207].Length..] + "=" + value);
                        }
                        else if (header.StartsWith(raldaDex.g[1208], StringComparison.OrdinalIgnoreCase))
                        {
                            query.Output.Add(raldaDex.g[173] + header[raldaDex.g[1208].Length..] + "=" + value);

                            // Inside output headers, the sheet and cell sub-prefixes are matched
                            // case-sensitively to record the output location; the sheet has
                            // raldaDex.g[168] removed, and the cell has raldaDex.g[169] removed
                            // and is upper-cased.
                            if (header.StartsWith(raldaDex.g[1209]))
                            {
                                outputSheet = value.Replace(raldaDex.g[168], string.Empty);
                            }
                            else if (header.StartsWith(raldaDex.g[1210]))
                            {
                                outputCell = value.Replace(raldaDex.g[169], string.Empty).ToUpper();
                            }
                        }
                        else if (header.StartsWith(raldaDex.g[1211], StringComparison.OrdinalIgnoreCase))
                        {
                            // Any table-output header with a value switches Output to the table
                            // header and closer used after the loop, even when plain output
                            // headers also had values.
                            tableOutput = true;
                            query.Output.Add(raldaDex.g[173] + header[raldaDex.g[1211].Length..] + "=" + value);

                            if (header.StartsWith(raldaDex.g[1212]))
                            {
                                outputSheet = value.Replace(raldaDex.g[168], string.Empty);
                            }
                            else if (header.StartsWith(raldaDex.g[1213]))
                            {
                                outputCell = value.Replace(raldaDex.g[169], string.Empty).ToUpper();
                            }
                        }
                        else
                        {
                            // Remaining headers become function parameters. For headers starting
                            // with aeConnector, the text is cut just past where raldaDex.g[180]
                            // starts; if it is absent, IndexOf gives -1 and the whole header is
                            // kept.
                            if (header.StartsWith("aeConnector"))
                            {
                                query.Function.Add(raldaDex.g[173] + header[(header.IndexOf(raldaDex.g[180]) + 1)..] + "=" + value);
                            }
                            else
                            {
                                query.Function.Add(raldaDex.g[173] + header + "=" + value);
                            }

                            // keep the cell references used by the query
                            if (value.Contains('!') && raldaDex.HaveLetters(value[(value.IndexOf('!') + 1)..].Replace(raldaDex.g[169], string.Empty)))
                            {
                                // The reference is recorded with both raldaDex.g[168] and
                                // raldaDex.g[169] removed; a value counts when it has '!' followed
                                // by letters.
                                Ae5q4yx7x.Add(value.Replace(raldaDex.g[168], string.Empty).Replace(raldaDex.g[169], string.Empty));
                            }
                        }
                    }

                    // The FUNCTION start line goes first and endFunction last, even when
                    // endFunction is empty, so each Function list built here has at least two
                    // entries.
                    query.Function.Insert(0, function);
                    query.Function.Add(endFunction);

                    // Each other section gets its own FUNCTION header and closing line only when
                    // it received values; sections with no values stay empty.
                    if (query.Select.Count > 0)
                    {
                        query.Select.Insert(0, "FUNCTION " + raldaDex.g[524]);
                        query.Select.Add(raldaDex.g[1214]);
                    }

                    if (query.Rename.Count > 0)
                    {
                        query.Rename.Insert(0, "FUNCTION " + raldaDex.g[525]);
                        query.Rename.Add(raldaDex.g[1215]);
                    }

                    if (query.Filter.Count > 0)
                    {
                        query.Filter.Insert(0, "FUNCTION " + raldaDex.g[526]);
                        query.Filter.Add(raldaDex.g[1216]);
                    }

                    if (query.Sort.Count > 0)
                    {
                        query.Sort.Insert(0, "FUNCTION " + raldaDex.g[527]);
                        query.Sort.Add(raldaDex.g[1217]);
                    }

                    if (query.Top.Count > 0)
                    {
                        query.Top.Insert(0, "FUNCTION " + raldaDex.g[528]);
                        query.Top.Add(raldaDex.g[1218]);
                    }

                    if (query.Unique.Count > 0)
                    {
                        query.Unique.Insert(0, "FUNCTION " + raldaDex.g[529]);
                        query.Unique.Add(raldaDex.g[515]);
                    }

                    // Output is wrapped on every row, using the table form when tableOutput was
                    // set.
                    if (tableOutput)
                    {
                        query.Output.Insert(0, "FUNCTION " + raldaDex.g[530]);
                        query.Output.Add(raldaDex.g[507]);
                    }
                    else
                    {
                        query.Output.Insert(0, "FUNCTION " + raldaDex.g[523]);
                        query.Output.Add(raldaDex.g[337]);
                    }

                    // the output location names the query
                    string key = name;
                    // The key becomes Sheet!CELL only when both parts were found; for example,
                    // sheet Summary and cell b3 give Summary!B3. Otherwise the cleaned row name is
                    // the key.
                    if (!string.IsNullOrEmpty(outputSheet) && !string.IsNullOrEmpty(outputCell))
                    {
                        key = outputSheet + "!" + outputCell;
                    }

                    // A changed key renames both the definition and the table row, keeping
                    // _queries in step with Aeq6g5j7z.
                    if (query.Name != key)
                    {
                        query.Name = key;
                        _queries.rows[row] = key;
                    }

                    // With duplicate keys, the first row's definition is kept, but every row's key
                    // is still added to Ae5q4yx7x.
                    if (!Aeq6g5j7z.ContainsKey(key))
                    {
                        Aeq6g5j7z.Add(key, query);
                    }

                    Ae5q4yx7x.Add(key);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught and passed to raldaDex.HandleError, leaving the
                // definitions read before the failure in place.
                raldaDex.HandleError(raldaDex.g[1219], ex);
            }
        }

    }
}
