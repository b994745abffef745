/*
 * Loads macro definitions from the sheet "ᴁ PririTia Macros" and query definitions from "ᴁ
 * PririTia Queries" into in-memory maps, and provides lookups, ordered name lists and rewrite
 * operations over them. Ae4wYq is the reload point for macros. It rebuilds Ae6j4zKx (macro name to
 * list of steps) and AewzB (row index to name), then calls AeWY8z to rebuild the location list
 * Ae1qbb8v. Each method that changes macros (AegWX, AegWj, AeQ8bg) passes its change to AeBvx or
 * AeQqGB and then calls Ae4wYq again, so the maps follow the sheet. AeY7yX does the same for
 * queries: it rebuilds Ae1qwvK and Ae6qbby and keeps the parsed sheet in Ae9q0bB4w. Every async
 * method here returns early once the shared CancellationTokenSource is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace PririTia
{
    internal partial class AexgGG
    {
        #region Variables

        /// <summary>
        /// Parsed query sheet kept by AeY7yX. It is set to null whenever that sheet is missing or
        /// fails the layout checks there, and AeY7yX rewrites its name entries in place as query
        /// names are cleaned or turned into keys.
        /// </summary>
        Aex2by9q? Ae9q0bB4w;
        Aek3bw1q? Ae1kXZZ;
        internal Microsoft.Office.Interop.Excel._Workbook? Ae8jygb;
        internal Microsoft.Office.Interop.Excel._Worksheet? AeQ6wVZ;
        internal Microsoft.Office.Interop.Excel.Range? AeJZxV;
        internal bool Aeq8q4bK = false;
        internal Ae8x1bJK Ae5vZvk { get; set; }
        internal string? AeXG4yX { get; set; }
        internal string? Aevb7gV { get; set; }
        internal string? Ae9v1zV9x { get; set; }
        internal string? Aek2xZ5q { get; set; }
        internal string? AeXbvV { get; set; }
        internal bool Ae7q5w3bv { get; set; }
        internal string? AeJ3kzb { get; set; }
        internal string? Ae5jZvy { get; set; }
        internal string? AeJz2vW { get; set; }

        #endregion
        #region Validation

        /// <summary>
        /// Reports whether the last Ae4wYq run loaded at least one macro. It reflects the
        /// dictionary as last rebuilt, not the current sheet contents.
        /// </summary>
        internal bool AeQy5yW()
        {
            if (Ae6j4zKx.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// An unknown name gives a new empty list rather than null or an exception, so callers can
        /// iterate the result without checking it. A known name gives its stored steps passed
        /// through aeCore.Clone.
        /// </summary>
        internal List<List<string>> Aeq6qj0w(string macroName)
        {
            if (Ae6j4zKx.ContainsKey(macroName))
            {
                return (aeCore.Clone(Ae6j4zKx[macroName]));
            }
            return new List<List<string>>();
        }

        /// <summary>
        /// Orders macro names for display. A name containing '!' gets a composite sort key made
        /// from its upper-cased sheet part and the tails of two buffers filled from the cell part.
        /// Names starting with aeCore.g[176] are kept apart, sorted alone and appended after all
        /// keyed names. Empty names are left out entirely.
        /// </summary>
        internal List<string> Aeqqjg()
        {
            List<string> sortedNames = new List<string>();

            try
            {
                List<string> specialNames = new List<string>();
                SortedList<string, string> sortKeys = new SortedList<string, string>();
                foreach (string name in Ae6j4zKx.Keys)
                {
                    string sortKey = name;
                    if (!string.IsNullOrEmpty(name))
                    {
                        // Names with this prefix never get a sort key; they only appear in the
                        // trailing group added after the keyed names.
                        if (sortKey.StartsWith(aeCore.g[176]))
                        {
                            specialNames.Add(name);
                        }
                        else if (sortKey.Contains(char.ToString('!')))
                        {
                            // Both parts are upper-cased, so sheet and cell text compare without
                            // regard to case in the resulting key.
                            string sheet = name.Substring(0, name.IndexOf(char.ToString('!'))).ToUpper();
                            string cell = name.Substring(name.IndexOf(char.ToString('!')) + 1).ToUpper();
                            string columns = aeCore.g[1132];       //Last 3 column letters
                            string rows = aeCore.g[1133];       //Row numbers    
                            // A letter is appended only while rows is exactly 7 characters long,
                            // and a digit only while columns is 4 to 6 characters long. '$' is
                            // skipped, so absolute and relative references build the same buffers.
                            foreach (char ch in cell)
                            {
                                if (ch != '$' && char.IsLetter(ch) == true)
                                {
                                    if (rows.Length == 7)
                                    {
                                        columns = columns + ch;
                                    }
                                }
                                else if (char.IsDigit(ch) == true)
                                {
                                    if (columns.Length > 3 && columns.Length < 7)
                                    {
                                        rows = rows + ch;
                                    }
                                }
                            }
                            // The composite key is used only when the sheet part is under 33
                            // characters and both buffers ended within these bounds. Otherwise the
                            // name itself stays as the key. The key keeps just the last 3
                            // characters of columns and the last 7 of rows.
                            if (sheet.Length < 33 && columns.Length > 3 && columns.Length < 7 && rows.Length > 7 && rows.Length < 15)
                            {
                                columns = columns.Substring(columns.Length - 3);
                                rows = rows.Substring(rows.Length - 7);
                                sortKey = sheet + columns + rows;
                            }
                            // SortedList rejects duplicate keys, so a colliding key has dots
                            // appended until it is unique. For example, two names that both yield
                            // key K are stored under K and K. and both still appear in the result.
                            while (sortKeys.ContainsKey(sortKey))
                            {
                                sortKey += ".";
                            }
                            sortKeys.Add(sortKey, name);
                        }
                        else
                        {
                            sortKeys.Add(sortKey, name);
                        }
                    }
                }
                foreach (string key in sortKeys.Keys)
                {
                    sortedNames.Add(sortKeys[key]);
                }
                // The prefixed group is sorted on its own with the default string order, then
                // added after the keyed names, so it always ends the list.
                specialNames.Sort();
                sortedNames.AddRange(specialNames);
            }
            catch (Exception ex)
            {
                // Errors go to aeCore.AeQ8vyG with aeCore.g[1134]. sortedNames is only filled
                // after the key loop, so an error while building keys returns an empty list.
                aeCore.AeQ8vyG(aeCore.g[1134], ex);
            }
            return sortedNames;
        }

        /// <summary>
        /// Searches the row-to-name map from the last Ae4wYq run. A name present on the sheet
        /// therefore counts here even when Ae4wYq kept it out of Ae6j4zKx.
        /// </summary>
        internal bool AeQkJg(string macroName)
        {
            foreach (int rowIndex in AewzB.Keys)
            {
                if (AewzB[rowIndex] == macroName)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region From Workbook

        /// <summary>
        /// Rebuilds the macro maps from the macro sheet and returns whether any duplicate or
        /// set-aside name was seen. Each sheet entry pairs a name with a list of lines, which are
        /// split into steps before storing.
        /// </summary>
        internal async Task<bool> Ae4wYq(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return false;
            }
            bool hasDuplicates = false;
            // Both maps are cleared before the sheet is read. If Ae6qQKQ finds no sheet they stay
            // empty, the method returns false, and callers see no macros.
            Ae6j4zKx.Clear();
            AewzB.Clear();
            Aex2by9q? macroSheet = await Ae6qQKQ("ᴁ PririTia Macros", cts);
            if (macroSheet == null)
            {
                return false;
            }
            // Indices 0 to Count-1 of the name map are probed. An index is used only when it has
            // both a line list and a name entry.
            for (int rIdx = 0; rIdx < macroSheet.Aej0v9y5g.Count; rIdx++)
            {
                if (macroSheet.AeXG0yz.ContainsKey(rIdx))
                {
                    if (macroSheet.Aej0v9y5g.ContainsKey(rIdx))
                    {
                        string macroName = macroSheet.Aej0v9y5g[rIdx];
                        // Every named row is recorded, including repeated and ᴂ-marked names, so
                        // AegWX and AegWj can later find each physical row by name.
                        AewzB.Add(rIdx, macroName);
                        if (macroName != null)
                        {
                            // A leading ᴂ marks a row set aside by AegWX. It counts as a
                            // duplicate, and its steps are not loaded into Ae6j4zKx.
                            if (macroName.StartsWith("ᴂ"))
                            {
                                hasDuplicates = true;
                                continue;
                            }
                            // Any later row with the same name flags duplicates. For example, if
                            // rows 0 and 3 are both named M, the flag is set at row 0. At row 3,
                            // the Remove and Add below replace row 0's steps, so the last row
                            // wins.
                            for (int otherIdx = rIdx + 1; otherIdx < macroSheet.Aej0v9y5g.Count; otherIdx++)
                            {
                                if (macroName == macroSheet.Aej0v9y5g[otherIdx])
                                {
                                    hasDuplicates = true;
                                    break;
                                }
                            }
                            List<List<string>> steps = new List<List<string>>();
                            List<string> step = new List<string>();
                            // Lines are grouped into steps. A line starting with aeCore.g[158],
                            // checked without case, closes the current step and is kept as its
                            // last line. Empty lines are dropped, and every other line, FUNCTION
                            // lines included, is simply appended.
                            foreach (string line in macroSheet.AeXG0yz[rIdx])
                            {
                                if (!string.IsNullOrEmpty(line))
                                {
                                    if (line.StartsWith(aeCore.g[158], StringComparison.OrdinalIgnoreCase))
                                    {
                                        step.Add(line);
                                        steps.Add(step);
                                        step = new List<string>();
                                    }
                                    else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                    {
                                        step.Add(line);
                                    }
                                    else
                                    {
                                        step.Add(line);
                                    }
                                }
                            }
                            // Lines after the last closing line form a final step of their own, so
                            // none are lost. An empty trailing step is not added.
                            if (step != null)
                            {
                                if (step.Count > 0)
                                {
                                    steps.Add(step);
                                }
                            }
                            if (Ae6j4zKx.ContainsKey(macroName))
                            {
                                Ae6j4zKx.Remove(macroName);
                            }
                            Ae6j4zKx.Add(macroName, steps);
                        }
                    }
                }
            }
            // The location list is rebuilt from the new dictionary, so Ae1qbb8v never lags the
            // loaded macros.
            AeWY8z();
            // True means the sheet held a repeated or ᴂ-marked name. Aeb6vJ uses this to decide
            // whether to write the macro table back.
            return hasDuplicates;
        }

        /// <summary>
        /// Rebuilds Ae1qbb8v as the distinct locations that loaded macros point at. Within each
        /// step it tracks the latest worksheet, top-left cell and range settings, and it records a
        /// location when the step's closing line is reached. Reference lines are collected
        /// separately as they are met.
        /// </summary>
        internal void AeWY8z()
        {
            Ae1qbb8v.Clear();
            foreach (string macroName in Ae6j4zKx.Keys)
            {
                foreach (List<string> step in Ae6j4zKx[macroName])
                {
                    string? worksheet = null;
                    string? topLeftCell = null;
                    string? range = null;
                    foreach (string line in step)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            // A location is recorded only at a closing line. A step without one,
                            // such as a trailing step from Ae4wYq, adds no location from its set
                            // lines.
                            if (line.StartsWith(aeCore.g[158], StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.IsNullOrEmpty(worksheet))
                                {
                                    string location = worksheet.Replace(aeCore.g[164], string.Empty);
                                    // The range start takes precedence over topleftcell here;
                                    // without either, aeCore.g[291] is appended to the sheet name.
                                    // For example, worksheet Data with topleftcell b2 gives
                                    // Data!B2 when neither removed marker occurs in the text.
                                    if (!string.IsNullOrEmpty(range))
                                    {
                                        location = location + "!" + range.Replace(aeCore.g[165], string.Empty);
                                    }
                                    else if (!string.IsNullOrEmpty(topLeftCell))
                                    {
                                        location = location + "!" + topLeftCell.Replace(aeCore.g[165], string.Empty);
                                    }
                                    else
                                    {
                                        location = location + aeCore.g[291];
                                    }
                                    if (!Ae1qbb8v.Contains(location))
                                    {
                                        Ae1qbb8v.Add(location);
                                    }
                                }
                                // The settings are reset after each closing line, so one step's
                                // worksheet or cell cannot carry over into the next step.
                                worksheet = null;
                                topLeftCell = null;
                                range = null;
                            }
                            else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            else if (line.StartsWith("set worksheet="))
                            {
                                worksheet = line.Substring("set worksheet=".Length);
                            }
                            else if (line.StartsWith("set topleftcell="))
                            {
                                topLeftCell = line.Substring("set topleftcell=".Length).ToUpper();
                            }
                            else if (line.StartsWith(aeCore.g[469]))
                            {
                                // Only the part before ':' is kept, so a range B2:D5 contributes
                                // just B2 to the location.
                                range = line.Substring(aeCore.g[469].Length).ToUpper();
                                if (range.Contains(':'))
                                {
                                    range = range.Substring(0, range.IndexOf(':'));
                                }
                            }
                            else if (line.StartsWith(aeCore.g[169]) && line.Contains('='))
                            {
                                string reference = line.Substring(line.IndexOf('=') + 1).Replace(aeCore.g[164], string.Empty).Replace(aeCore.g[165], string.Empty);
                                if (reference.Contains(char.ToString('!')) && aeCore.AeXyW6b(reference.Substring(reference.IndexOf(char.ToString('!')) + 1)) && (!Ae1qbb8v.Contains(reference)))
                                {
                                    Ae1qbb8v.Add(reference);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the macros and, only when duplicates were found, writes a table with one column
        /// of lines per loaded macro through Aeq2b3jW.
        /// </summary>
        internal async Task Aeb6vJ(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }
            bool hasDuplicates = await Ae4wYq(cts);
            if (Ae6j4zKx.Count > 0)
            {
                aeTable table = new aeTable();
                // maxLines is the largest total line count across all macros' steps. It sets one
                // column height shared by every table column.
                int maxLines = 0;
                foreach (string macroName in Ae6j4zKx.Keys)
                {
                    int lineCount = 0;
                    foreach (List<string> step in aeCore.Clone(Ae6j4zKx[macroName]))
                    {
                        lineCount = lineCount + step.Count;
                    }
                    if (lineCount > maxLines)
                    {
                        maxLines = lineCount;
                    }
                }
                foreach (string macroName in Ae6j4zKx.Keys)
                {
                    if (!string.IsNullOrEmpty(macroName))
                    {
                        // Each column is sized maxLines + 1 and filled with the macro's lines in
                        // step order.
                        string[] column = new string[maxLines + 1];
                        column[0] = macroName;
                        int lineIndex = 0;
                        foreach (List<string> step in aeCore.Clone(Ae6j4zKx[macroName]))
                        {
                            foreach (string line in step)
                            {
                                if (!string.IsNullOrEmpty(line))
                                {
                                    if (lineIndex < maxLines + 2)
                                    {
                                        column[lineIndex] = line;
                                        lineIndex = lineIndex + 1;
                                        continue;
                                    }
                                }
                                // An empty line stops copying for the current step only; the outer
                                // loop continues with the next step.
                                break;
                            }
                        }
                        table.addColumn(column, macroName);
                    }
                }
                // Ae6j4zKx holds one entry per name and excludes ᴂ rows, so the table passed here
                // has one column per distinct loaded name.
                if (hasDuplicates)
                {
                    await Aeq2b3jW(false, "ᴁ PririTia Macros", aeCore.g[334], false, false, false, true, table, false, false, false, null, false, cts);
                }
            }
        }

        /// <summary>
        /// Sets aside the later copies of a repeated macro name and reloads. Always returns null.
        /// </summary>
        internal async Task<string?> AegWX(string macroName, System.Threading.CancellationTokenSource cts)
        {

            if (cts.IsCancellationRequested)
            {
                return null;
            }
            List<int> rowIndexes = new List<int>();
            foreach (int rowIndex in AewzB.Keys)
            {
                if (AewzB[rowIndex] == macroName)
                {
                    rowIndexes.Add(rowIndex);
                }
            }
            // Sorting puts the highest row last, and that row is renamed with the ᴂ prefix. For
            // example, M on rows 2 and 7 leaves row 7 as ᴂM. After the reload, row 2 supplies M's
            // steps, where before row 7 won.
            rowIndexes.Sort();
            if (rowIndexes.Count > 1)
            {
                await AeBvx("ᴁ PririTia Macros", rowIndexes[rowIndexes.Count - 1], "ᴂ" + macroName, cts);
            }
            // The reload runs even when nothing was renamed, so the maps are always fresh on
            // return.
            await Ae4wYq(cts);
            return null;
        }

        /// <summary>
        /// Undoes AegWX for one row. The lowest row named with ᴂ plus the name gets the plain name
        /// back. For example, ᴂM on rows 7 and 9 restores row 7 as M. After the reload, the usual
        /// last-row-wins rule picks which copy is loaded.
        /// </summary>
        internal async Task<string?> AegWj(string macroName, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            List<int> rowIndexes = new List<int>();
            foreach (int rowIndex in AewzB.Keys)
            {
                if (AewzB[rowIndex] == "ᴂ" + macroName)
                {
                    rowIndexes.Add(rowIndex);
                }
            }
            rowIndexes.Sort();
            if (rowIndexes.Count > 0)
            {
                await AeBvx("ᴁ PririTia Macros", rowIndexes[0], macroName, cts);
            }
            
            await Ae4wYq(cts);
            Aeq6qj0w(macroName);
            return null;

        }

        /// <summary>
        /// Rewrites macros whose steps point at moved cells. movedLocations maps an old sheet!cell
        /// key to a new sheet!cell value. Each value must contain '!', because the sheet and cell
        /// parts are cut at it.
        /// </summary>
        internal async Task AeQ8bg(Dictionary<string, string> movedLocations, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }
            // Reloading first makes Ae6j4zKx match the sheet. Aeqqjg then supplies names in
            // display order; it omits empty names, so those macros are never rewritten.
            await Ae4wYq(cts);
            if (Ae6j4zKx.Count == 0)
            {
                return;
            }
            List<string> macroNames = Aeqqjg();
            foreach (string macroName in macroNames)
            {
                List<List<string>> steps = aeCore.Clone(Ae6j4zKx[macroName]);
                List<List<string>> newSteps = new List<List<string>>();
                bool changed = false;
                foreach (List<string> step in steps)
                {
                    List<string> newStep = new List<string>();
                    // The first pass over a step only collects its settings. The second pass below
                    // rewrites lines using the location built from them.
                    string? worksheet = null;
                    string? topLeftCell = null;
                    string? range = null;
                    foreach (string line in step)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("set worksheet="))
                            {
                                worksheet = line.Substring("set worksheet=".Length).Replace(aeCore.g[164], string.Empty);
                                // The sheet name takes the casing of a matching entry in AexZk3k,
                                // compared upper-cased, so location keys use that form. An
                                // unmatched name is kept as written.
                                foreach (string sheetName in AexZk3k)
                                {
                                    if (sheetName.ToUpper().Equals(worksheet?.ToUpper()))
                                    {
                                        worksheet = sheetName;
                                        break;
                                    }
                                }
                                continue;
                            }
                            else if (line.StartsWith("set topleftcell="))
                            {
                                topLeftCell = line.Substring("set topleftcell=".Length).Replace(aeCore.g[165], string.Empty);
                            }
                            else if (line.StartsWith(aeCore.g[469]))
                            {
                                range = line.Substring(aeCore.g[469].Length);
                            }
                        }
                    }
                    string? location = null;
                    // The location key is sheet!cell, using topleftcell first, then the range
                    // start, and otherwise sheet! plus aeCore.g[334]. Without a worksheet it stays
                    // null, and no line of the step is moved. For example, Data with range b2:d5
                    // and no topleftcell gives Data!B2.
                    if (!string.IsNullOrEmpty(worksheet))
                    {
                        location = worksheet + "!";
                        if (!string.IsNullOrEmpty(topLeftCell))
                        {
                            location = location + topLeftCell.ToUpper();
                        }
                        else if (!string.IsNullOrEmpty(range))
                        {
                            if (range.Contains(char.ToString(':')))
                            {
                                location = location + range.Substring(0, range.IndexOf(':')).Replace(aeCore.g[165], string.Empty).ToUpper();
                            }
                            else
                            {
                                location = location + range.Replace(aeCore.g[165], string.Empty).ToUpper();
                            }
                        }
                        else
                        {
                            location += aeCore.g[334];
                        }
                    }
                    // The second pass copies each non-empty line into newStep, rewritten when its
                    // step's location is a key of movedLocations. Any rewrite sets changed.
                    foreach (string line in step)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            if (line.StartsWith("set worksheet="))
                            {
                                if (location != null && movedLocations.ContainsKey(location))
                                {
                                    string targetSheet = movedLocations[location];
                                    targetSheet = targetSheet.Substring(0, targetSheet.IndexOf('!'));
                                    newStep.Add("set worksheet=" + targetSheet);
                                    changed = true;
                                }
                                else
                                {
                                    newStep.Add(line);
                                }
                            }
                            else if (line.StartsWith("FUNCTION "))
                            {
                                // Every occurrence of the old sheet name in the FUNCTION line is
                                // replaced as plain text with the new sheet name.
                                if (location != null && movedLocations.ContainsKey(location))
                                {
                                    string targetSheet = movedLocations[location];
                                    targetSheet = targetSheet.Substring(0, targetSheet.IndexOf(char.ToString('!')));
                                    string sourceSheet = location.Substring(0, location.IndexOf(char.ToString('!')));
                                    if (!string.IsNullOrEmpty(sourceSheet))
                                    {
                                        newStep.Add(line.Replace(sourceSheet, targetSheet));
                                        changed = true;
                                    }
                                }
                                else
                                {
                                    newStep.Add(line);
                                }
                            }
                            else if (line.StartsWith("set topleftcell="))
                            {
                                if (location != null && movedLocations.ContainsKey(location))
                                {
                                    string targetCell = movedLocations[location];
                                    targetCell = targetCell.Substring(targetCell.IndexOf(char.ToString('!')) + 1);
                                    newStep.Add("set topleftcell=" + targetCell);
                                    changed = true;
                                }
                                else
                                {
                                    newStep.Add(line);
                                }
                            }
                            else if (line.StartsWith(aeCore.g[469]))
                            {
                                if (location != null && movedLocations.ContainsKey(location))
                                {
                                    // range is set here because the first pass read this same
                                    // range-prefixed line.
                                    if (range!.Contains(char.ToString(':')))
                                    {
                                        string rangeStart = range.Substring(0, range.IndexOf(char.ToString(':'))).Replace(aeCore.g[165], string.Empty);
                                        string rangeEnd = range.Substring(range.IndexOf(char.ToString(':')) + 1).Replace(aeCore.g[165], string.Empty);
                                        // The range is shifted only when AeXyW6b accepts both
                                        // ends. Otherwise the line is kept unchanged even though
                                        // its location moved.
                                        if (aeCore.AeXyW6b(rangeStart) && aeCore.AeXyW6b(rangeEnd))
                                        {
                                            string startColumn = string.Empty;
                                            string startRow = string.Empty;
                                            // Each end is split into its letters and digits; '$'
                                            // and any other characters are dropped.
                                            foreach (char ch in rangeStart)
                                            {
                                                if (char.IsLetter(ch))
                                                {
                                                    startColumn += ch;
                                                }
                                                else if (char.IsDigit(ch))
                                                {
                                                    startRow += ch;
                                                }
                                            }
                                            int startColumnIndex = aeCore.AejYj3j(startColumn);
                                            int startRowNumber = 1;
                                            int.TryParse(startRow, out startRowNumber);
                                            string targetCell = movedLocations[location];
                                            targetCell = targetCell.Substring(targetCell.IndexOf(char.ToString('!')) + 1);
                                            string targetColumn = string.Empty;
                                            string targetRow = string.Empty;
                                            foreach (char ch in targetCell)
                                            {
                                                if (char.IsLetter(ch))
                                                {
                                                    targetColumn += ch;
                                                }
                                                else if (char.IsDigit(ch))
                                                {
                                                    targetRow += ch;
                                                }
                                            }
                                            int targetColumnIndex = aeCore.AejYj3j(targetColumn);
                                            int targetRowNumber = 1;
                                            int.TryParse(targetRow, out targetRowNumber);
                                            // The offsets from range start to target cell are
                                            // applied to the range end, which keeps the range's
                                            // size. For example, B2:D5 moved to a cell in row 10
                                            // gives rowOffset 8 and end row 13. The end column is
                                            // shifted by the difference of the AejYj3j values and
                                            // turned back into letters by AejY5xb.
                                            int columnOffset = targetColumnIndex - startColumnIndex;
                                            int rowOffset = targetRowNumber - startRowNumber;
                                            string endColumn = string.Empty;
                                            string endRow = string.Empty;
                                            foreach (char ch in rangeEnd)
                                            {
                                                if (char.IsLetter(ch))
                                                {
                                                    endColumn += ch;
                                                }
                                                else if (char.IsDigit(ch))
                                                {
                                                    endRow += ch;
                                                }
                                            }
                                            int endColumnIndex = aeCore.AejYj3j(endColumn);
                                            int endRowNumber = 1;
                                            int.TryParse(endRow, out endRowNumber);
                                            string newEndColumn = aeCore.AejY5xb(endColumnIndex + columnOffset);
                                            int newEndRow = endRowNumber + rowOffset;
                                            string newEnd = newEndColumn + newEndRow.ToString();
                                            // The new range starts with the target cell text
                                            // exactly as given in movedLocations.
                                            newStep.Add(aeCore.g[469] + targetCell + ":" + newEnd);
                                            changed = true;
                                        }
                                        else
                                        {
                                            newStep.Add(line);
                                        }
                                    }
                                    else
                                    {
                                        // A range without ':' becomes just the target cell.
                                        string newCell = movedLocations[location];
                                        newCell = newCell.Substring(newCell.IndexOf(char.ToString('!')) + 1);
                                        newStep.Add(aeCore.g[469] + newCell);
                                        changed = true;
                                    }
                                }
                                else
                                {
                                    newStep.Add(line);
                                }
                            }
                            else if (line.StartsWith(aeCore.g[169]) && line.Contains(char.ToString('=')))
                            {
                                string reference = line.Substring(line.IndexOf('=') + 1).Replace(aeCore.g[164], string.Empty).Replace(aeCore.g[165], string.Empty);
                                if (reference.Contains(char.ToString('!')) && aeCore.AeXyW6b(reference.Substring(reference.IndexOf(char.ToString('!')) + 1)))
                                {
                                    if (movedLocations.ContainsKey(reference))
                                    {
                                        newStep.Add(line.Substring(0, line.IndexOf('=') + 1) + movedLocations[reference]);
                                        changed = true;
                                    }
                                    else
                                    {
                                        newStep.Add(line);
                                    }
                                }
                                else
                                {
                                    newStep.Add(line);
                                }
                            }
                            else
                            {
                                newStep.Add(line);
                            }
                        }
                    }
                    newSteps.Add(newStep);
                }
                // Only macros with at least one rewritten line are passed to AeQqGB.
                if (changed)
                {
                    await AeQqGB(macroName, newSteps, cts);
                }
            }
            // The final reload makes the maps and Ae1qbb8v reflect what was written.
            await Ae4wYq(cts);
        }

        #endregion
        #region Validation

        /// <summary>
        /// Reports whether the last AeY7yX run stored at least one query.
        /// </summary>
        internal bool Ae9q3vg9j()
        {
            if (Ae1qwvK.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// An empty or unknown name gives a new Ae3v6zBK with only Name set. That object is not
        /// added to Ae1qwvK.
        /// </summary>
        internal Ae3v6zBK Ae6q4gWk(string queryName)
        {
            Ae3v6zBK query = new Ae3v6zBK();
            query.Name = queryName;
            if (!string.IsNullOrEmpty(queryName))
            {
                if (Ae1qwvK.ContainsKey(queryName))
                {
                    query = Ae1qwvK[queryName];
                }
            }
            return query;
        }

        /// <summary>
        /// Orders query names with the same composite-key scheme as Aeqqjg, without the separate
        /// aeCore.g[176] group. Errors go to aeCore.AeQ8vyG with aeCore.g[1135], and an error while
        /// building keys returns an empty list.
        /// </summary>
        internal List<string> Aeq9gWJ()
        {
            List<string> sortedNames = new List<string>();

            try
            {
                SortedList<string, string> sortKeys = new SortedList<string, string>();
                foreach (string name in Ae1qwvK.Keys)
                {
                    string sortKey = name;
                    if (!string.IsNullOrEmpty(name))
                    {
                        if (sortKey.Contains(char.ToString('!')))
                        {
                            string sheet = name.Substring(0, name.IndexOf(char.ToString('!'))).ToUpper();
                            string cell = name.Substring(name.IndexOf(char.ToString('!')) + 1).ToUpper();
                            string columns = aeCore.g[1132];       //Last 3 column letters
                            string rows = aeCore.g[1133];       //Row numbers    
                            foreach (char ch in cell)
                            {
                                if (ch != '$' && char.IsLetter(ch) == true)
                                {
                                    if (rows.Length == 7)
                                    {
                                        columns = columns + ch;
                                    }
                                }
                                else if (char.IsDigit(ch) == true)
                                {
                                    if (columns.Length > 3 && columns.Length < 7)
                                    {
                                        rows = rows + ch;
                                    }
                                }
                            }
                            if (sheet.Length < 33 && columns.Length > 3 && columns.Length < 7 && rows.Length > 7 && rows.Length < 15)
                            {
                                columns = columns.Substring(columns.Length - 3);
                                rows = rows.Substring(rows.Length - 7);
                                sortKey = sheet + columns + rows;
                            }
                            // Colliding keys get dots appended until unique, so every query name
                            // appears in the result.
                            while (sortKeys.ContainsKey(sortKey))
                            {
                                sortKey += ".";
                            }
                            sortKeys.Add(sortKey, name);
                        }
                        else
                        {
                            sortKeys.Add(sortKey, name);
                        }
                    }
                }
                foreach (string key in sortKeys.Keys)
                {
                    sortedNames.Add(sortKeys[key]);
                }
            }
            catch (Exception ex)
            {
                aeCore.AeQ8vyG(aeCore.g[1135], ex);
            }
            return sortedNames;
        }

        #endregion
        #region From Workbook

        /// <summary>
        /// Parses the query sheet into Ae3v6zBK objects. Entry 0 supplies a header for each row,
        /// and each later entry is one query whose values are sorted into lists by header prefix.
        /// Each list is then wrapped in FUNCTION and closing lines, and the query is stored under a
        /// sheet!cell key when one can be formed.
        /// </summary>
        internal async Task AeY7yX(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }

            // Both collections are cleared first. Whenever a check below fails, they stay empty
            // and Ae9q0bB4w is null.
            Ae1qwvK.Clear();
            Ae6qbby.Clear();
            Ae9q0bB4w = await Ae6qQKQ("ᴁ PririTia Queries", cts);
            if (Ae9q0bB4w == null)
            {
                return;
            }
            // The sheet needs at least two name entries, at least 5 rows (Aekjgx), and entry 0
            // named ᴁParameters with a line list. That list provides the header for every row
            // index.
            if (Ae9q0bB4w.Aej0v9y5g.Count < 2 || Ae9q0bB4w.Aekjgx < 5)
            {
                Ae9q0bB4w = null;
                return;
            }
            if (!Ae9q0bB4w.AeXG0yz.ContainsKey(0))
            {
                Ae9q0bB4w = null;
                return;
            }
            if (Ae9q0bB4w.Aej0v9y5g[0] != "ᴁParameters")
            {
                Ae9q0bB4w = null;
                return;
            }
            try
            {
                List<string> headers = Ae9q0bB4w.AeXG0yz[0];
                // Entries from index 1 onward are queries, and each needs both a line list and a
                // name entry.
                for (int columnIndex = 1; columnIndex < Ae9q0bB4w.Aej0v9y5g.Count; columnIndex++)
                {
                    if (Ae9q0bB4w.AeXG0yz.ContainsKey(columnIndex))
                    {
                        if (Ae9q0bB4w.Aej0v9y5g.ContainsKey(columnIndex))
                        {
                            Ae3v6zBK query = new Ae3v6zBK();
                            string queryName = Ae9q0bB4w.Aej0v9y5g[columnIndex];
                            if (queryName != null)
                            {
                                // aeCore.g[165] is removed from the name, and the cleaned name is
                                // written back into the sheet model.
                                if (queryName.Contains(aeCore.g[165]))
                                {
                                    queryName = queryName.Replace(aeCore.g[165], string.Empty);
                                    Ae9q0bB4w.Aej0v9y5g[columnIndex] = queryName;
                                }
                            }
                            query.Name = queryName;
                            string functionLine = "FUNCTION ";
                            string endLine = string.Empty;
                            string? worksheet = null;
                            string? topLeftCell = null;
                            bool alternateOutput = false;
                            // Rows are walked up to Aekjgx, pairing the header at each index with
                            // this query's value at the same index. A missing header counts as
                            // empty.
                            for (int rowIndex = 0; rowIndex < Ae9q0bB4w.Aekjgx; rowIndex++)
                            {
                                string header = headers[rowIndex] ?? string.Empty;
                                string value = Ae9q0bB4w.AeXG0yz[columnIndex][rowIndex];
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // A single leading apostrophe, which Excel uses to mark text,
                                    // is dropped. A value that was only an apostrophe becomes
                                    // empty and is skipped.
                                    if (value.StartsWith('\''))
                                    {
                                        value = value.Substring(1);
                                    }
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        // Headers are tested in this order and the first match
                                        // wins, so a header fitting an earlier prefix never
                                        // reaches a later branch. Each prefix branch stores
                                        // aeCore.g[169], the header text after the prefix, '=' and
                                        // the value.
                                        if (!header.Equals("ᴁParameters", StringComparison.OrdinalIgnoreCase))
                                        {
                                            if (header.Equals(aeCore.g[1136], StringComparison.OrdinalIgnoreCase))
                                            {
                                                functionLine = functionLine + value;
                                            }
                                            else if (header.Equals(aeCore.g[158], StringComparison.OrdinalIgnoreCase))
                                            {
                                                // endLine is overwritten each time, so only the last
                                                // matching row's value is used.
                                                endLine = aeCore.g[147] + value;
                                            }
                                            else if (header.StartsWith(aeCore.g[1137], StringComparison.OrdinalIgnoreCase))
                                            {
                                                query.AeV6w9bZ.Add(aeCore.g[169] + header.Substring(aeCore.g[1137].Length) + "=" + value);
                                            }
                                            else if (header.StartsWith(aeCore.g[1138], StringComparison.OrdinalIgnoreCase))
                                            {
                                                query.AevZ2y3j.Add(aeCore.g[169] + header.Substring(aeCore.g[1138].Length) + "=" + value);
                                            }
                                            else if (header.StartsWith(aeCore.g[1139], StringComparison.OrdinalIgnoreCase))
                                            {
                                                query.Filter.Add(aeCore.g[169] + header.Substring(aeCore.g[1139].Length) + "=" + value);
                                            }
                                            else if (header.StartsWith(aeCore.g[1140], StringComparison.OrdinalIgnoreCase))
                                            {
                                                query.Sort.Add(aeCore.g[169] + header.Substring(aeCore.g[1140].Length) + "=" + value);
                                            }
                                            else if (header.StartsWith(aeCore.g[1141], StringComparison.OrdinalIgnoreCase))
                                            {
                                                query.Top.Add(aeCore.g[169] + header.Substring(aeCore.g[1141].Length) + "=" + value);
                                            }
                                            else if (header.StartsWith(aeCore.g[1142], StringComparison.OrdinalIgnoreCase))
                                            {
                                                query.Ae5j8y8wg.Add(aeCore.g[169] + header.Substring(aeCore.g[1142].Length) + "=" + value);
                                            }
                                            else if (header.StartsWith(aeCore.g[1143], StringComparison.OrdinalIgnoreCase))
                                            {
                                                query.Ae4jvy4x.Add(aeCore.g[169] + header.Substring(aeCore.g[1143].Length) + "=" + value);
                                                // Headers with these sub-prefixes also capture the
                                                // worksheet and the upper-cased top-left cell, which
                                                // later form the query key.
                                                if (header.StartsWith(aeCore.g[1144]))
                                                {
                                                    worksheet = value.Replace(aeCore.g[164], string.Empty);
                                                }
                                                else if (header.StartsWith(aeCore.g[1145]))
                                                {
                                                    topLeftCell = value.Replace(aeCore.g[165], string.Empty).ToUpper();
                                                }
                                            }
                                            else if (header.StartsWith(aeCore.g[1146], StringComparison.OrdinalIgnoreCase))
                                            {
                                                // Any header in this group switches the Ae4jvy4x
                                                // wrapper to aeCore.g[524] and aeCore.g[501] instead
                                                // of aeCore.g[517] and aeCore.g[332].
                                                alternateOutput = true;
                                                query.Ae4jvy4x.Add(aeCore.g[169] + header.Substring(aeCore.g[1146].Length) + "=" + value);
                                                if (header.StartsWith(aeCore.g[1147]))
                                                {
                                                    worksheet = value.Replace(aeCore.g[164], string.Empty);
                                                }
                                                else if (header.StartsWith(aeCore.g[1148]))
                                                {
                                                    topLeftCell = value.Replace(aeCore.g[165], string.Empty).ToUpper();
                                                }
                                            }
                                            else
                                            {
                                                // For aeConnector headers, the text after the first
                                                // aeCore.g[176] is used. If that text is absent,
                                                // IndexOf gives -1, the substring starts at 0, and
                                                // the whole header is kept.
                                                if (header.StartsWith("aeConnector"))
                                                {
                                                    query.Function.Add(aeCore.g[169] + header.Substring(header.IndexOf(aeCore.g[176]) + 1) + "=" + value);
                                                }
                                                else
                                                {
                                                    query.Function.Add(aeCore.g[169] + header + "=" + value);
                                                }

                                                // A value that looks like a sheet!cell reference is
                                                // added to Ae6qbby with both markers removed.
                                                if (value.Contains(char.ToString('!')) && aeCore.AeXyW6b(value.Substring(value.IndexOf(char.ToString('!')) + 1).Replace(aeCore.g[165], string.Empty)))
                                                {
                                                    Ae6qbby.Add(value.Replace(aeCore.g[164], string.Empty).Replace(aeCore.g[165], string.Empty));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Function is always wrapped, with functionLine first and endLine
                            // last. endLine is an empty string when no row matched aeCore.g[158].
                            query.Function.Insert(0, functionLine);
                            query.Function.Add(endLine);
                            // The other lists get their FUNCTION header and closing line only when
                            // they received at least one entry.
                            if (query.AeV6w9bZ.Count > 0)
                            {
                                query.AeV6w9bZ.Insert(0, "FUNCTION " + aeCore.g[518]);
                                query.AeV6w9bZ.Add(aeCore.g[1149]);
                            }
                            if (query.AevZ2y3j.Count > 0)
                            {
                                query.AevZ2y3j.Insert(0, "FUNCTION " + aeCore.g[519]);
                                query.AevZ2y3j.Add(aeCore.g[1150]);
                            }
                            if (query.Filter.Count > 0)
                            {
                                query.Filter.Insert(0, "FUNCTION " + aeCore.g[520]);
                                query.Filter.Add(aeCore.g[1151]);
                            }
                            if (query.Sort.Count > 0)
                            {
                                query.Sort.Insert(0, "FUNCTION " + aeCore.g[521]);
                                query.Sort.Add(aeCore.g[1152]);
                            }
                            if (query.Top.Count > 0)
                            {
                                query.Top.Insert(0, "FUNCTION " + aeCore.g[522]);
                                query.Top.Add(aeCore.g[1153]);
                            }
                            if (query.Ae5j8y8wg.Count > 0)
                            {
                                query.Ae5j8y8wg.Insert(0, "FUNCTION " + aeCore.g[523]);
                                query.Ae5j8y8wg.Add(aeCore.g[509]);
                            }
                            // Ae4jvy4x is wrapped even when empty, with the pair chosen by
                            // alternateOutput.
                            if (alternateOutput)
                            {
                                query.Ae4jvy4x.Insert(0, "FUNCTION " + aeCore.g[524]);
                                query.Ae4jvy4x.Add(aeCore.g[501]);
                            }
                            else
                            {
                                query.Ae4jvy4x.Insert(0, "FUNCTION " + aeCore.g[517]);
                                query.Ae4jvy4x.Add(aeCore.g[332]);
                            }
                            // The key is sheet!cell when both parts were found. For example,
                            // worksheet Data and cell B2 give Data!B2. Otherwise the cleaned name
                            // is the key.
                            string queryKey = queryName;
                            if (!string.IsNullOrEmpty(worksheet) && !string.IsNullOrEmpty(topLeftCell))
                            {
                                queryKey = worksheet + "!" + topLeftCell;
                            }
                            // When the key differs, both the query and the sheet model take the
                            // key as the name.
                            if (query.Name != queryKey)
                            {
                                query.Name = queryKey;
                                Ae9q0bB4w.Aej0v9y5g[columnIndex] = queryKey;
                            }
                            // The first query with a key is kept, and later ones with the same key
                            // are dropped. The key is still appended to Ae6qbby each time.
                            if (!Ae1qwvK.ContainsKey(queryKey))
                            {
                                Ae1qwvK.Add(queryKey, query);
                            }
                            Ae6qbby.Add(queryKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to aeCore.AeQ8vyG with aeCore.g[1154]. Queries stored before the error
                // stay in Ae1qwvK.
                aeCore.AeQ8vyG(aeCore.g[1154], ex);
            }
        }

        #endregion
    }
}
