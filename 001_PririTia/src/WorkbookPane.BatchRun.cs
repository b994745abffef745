using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.TaskScheduler;
using System.ComponentModel;
using System.Text.Json;
using System.Runtime.InteropServices;
using System.Security.Cryptography;


namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null on success, and also when the token is already cancelled on entry, so a
        /// caller tells these apart only by the token. Failures come back as text, mostly prefixed
        /// "!Error" or "!Exception".
        /// </summary>
        public async Task<string> Ae1qBqeC(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            // if displaying information dialog then do nothing
            if (aeCore.Ae5vj1jK.AeV8vY4k == aeCore.AeVJ9kv) return $"!Error {aeCore.g[476]}";

            // check sheet in work book and clear all w10 set up and worksheet contents
            if (!Ae5vj1jK.Ae3xzKq(aeCore.AexqG4j)) return $"!Error {aeCore.g[477]}";

            // ensure table is loaded
            if (this.CurrentMacroName is null) return $"!Error {aeCore.g[478]}";

            this.Ae5vj1jK.AeJ3y3jJ($"{aeCore.g[317]}{CurrentMacroName}");
            // The shared task is awaited only when Ae8xbQZ is off and the task has not completed,
            // so a finished task costs no await.
            if (!aeCore.Ae8xbQZ && AsyncHelpers.GetAwaiter(aeCore.Ae6k6q7zK) is var awaiter && !awaiter.IsCompleted)
            {
                await awaiter;
            }

            // DESIGN analyse worksheet
            if (this.HistoryInsertIndex == -1 || this.HistoryInsertIndex >= this.CommandHistory.Count)
            {
                // A position of -1 or one past the rows means no run is in progress, so the state
                // is cleared and analysis restarts from row 0.
                this.HistoryInsertIndex = 0;
                this.StepSettings.Clear();
                this.AejGKK();
            }

            // IF it looks like it is going to be a presentation then write now populate and show dialog
            if (this.HistoryInsertIndex < 1 &&
                CommandHistory.Count > 0 &&
                CommandHistory[0] is not null && CommandHistory[0].Count > 0 && CommandHistory[0][0] is not null && CommandHistory[0][0].Contains(aeCore.g[352]))
            {

                // This stays null unless a step fails, so a clean run of all pages returns null.
                string result = null;
                int pageStart = 0;

                // 6v takes over this section writing results to a PP
                try
                {
                    // omit targeting worksheet and top left cell as there is just one table object in the 6v design
                    // get the size and shape of the presentation (usually executed in set_PP3V )
                    _ = Ae7jb3gq.CurrentCellKey;                      // force sizes init
                    string worksheetName = null;                 // worksheet name
                    string generateFileName = null;              // presentation filename (generate version)
                    string finalFileName = this.WorkbookPath;          // presentation filename (final version)
                    string anchorCell = null;                    // anchor cell on Dat sheet
                    string topLeftCell = null;                   // top left cell on Dat sheet
                    int columnsPerPage = 1;
                    bool overwrite = false;                      // overwrite pp
                    bool create = false;                         // create pp
                    bool scrollBars = false;                     // display table with scroll bars
                    bool footnote = false;                       // store footnote flag
                    // Options come only from the first row. A later option of the same kind
                    // overwrites an earlier one, and empty cells are skipped.
                    foreach (string option in CommandHistory[0])
                    {
                        if (string.IsNullOrEmpty(option)) continue;
                        if (option.StartsWith(aeCore.g[479], StringComparison.OrdinalIgnoreCase))
                        {
                            // The value is the text after the first '='. With no '=', IndexOf
                            // gives -1, so the whole option is taken.
                            finalFileName = option.Substring(option.IndexOf('=') + 1).Trim();
                        }
                        else if (option.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                        {
                            worksheetName = option.Substring(option.IndexOf('=') + 1).Trim();
                            worksheetName = await AevWk(worksheetName, cts);
                        }
                        else if (option.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                        {
                            topLeftCell = option.Substring(option.IndexOf('=') + 1).Trim().ToUpper();
                        }
                        else if (option.StartsWith(aeCore.g[480], StringComparison.OrdinalIgnoreCase))
                        {
                            anchorCell = option.Substring(option.IndexOf('=') + 1).Trim().ToUpper();
                        }
                        else if (option.StartsWith(aeCore.g[481], StringComparison.OrdinalIgnoreCase))
                        {
                            // TryParse leaves 0 when the text is not a number, and the clamp turns
                            // that and any negative into 1, so the page loop always advances.
                            int.TryParse(option.Substring(option.IndexOf('=') + 1).Trim(), out columnsPerPage);
                            if (columnsPerPage < 1) columnsPerPage = 1;
                        }
                        else if (option.StartsWith(aeCore.g[482], StringComparison.OrdinalIgnoreCase))
                        {
                            generateFileName = option.Substring(option.IndexOf('=') + 1).Trim();
                        }
                        else if (option.StartsWith(aeCore.g[483], StringComparison.OrdinalIgnoreCase))
                        {
                            overwrite = true;
                        }
                        else if (option.StartsWith(aeCore.g[484], StringComparison.OrdinalIgnoreCase))
                        {
                            create = true;
                        }
                        else if (option.StartsWith(aeCore.g[485], StringComparison.OrdinalIgnoreCase))
                        {
                            footnote = true;
                        }
                    }

                    // ensure the contextual PP is targetted
                    if (!string.IsNullOrEmpty(generateFileName))
                    {
                        await Ae7jb3gq.Aeq1gv8b(generateFileName, overwrite, create, cts);
                    }

                    // Connect to workbook and worksheet
                    aeTable table = new aeTable();
                    try
                    {
                        WorkbookModel presentation = Ae7jb3gq;
                        // A separate presentation object is built only when the options named a
                        // file other than WorkbookPath. Its open and load steps return non-null text on
                        // failure, and that text is returned as it is.
                        if (finalFileName != this.WorkbookPath)
                        {

                            presentation = new WorkbookModel(this, Ae7jb3gq.Source, Ae7jb3gq.SourceName, finalFileName);
                            aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[101]);
                            result = await presentation.AeKBJy(false, cts);
                            if (result is not null)
                            {
                                return result;
                            }
                            if ((result = await presentation.ReadSheetListsAsync(cts)) is not null)
                            {
                                return result;
                            }
                        }

                        if (string.IsNullOrEmpty(presentation.WorkbookFileName))
                        {
                            // This message has no "!Error" prefix, unlike the checks at the top.
                            return $"{aeCore.g[486]}{finalFileName}";
                        }

                        aeTable loadedTable = await presentation.AeqXXy(worksheetName, topLeftCell, anchorCell, false, scrollBars, cts);
                        if (loadedTable is null)
                        {
                            return aeCore.g[487];
                        }
                        table = loadedTable;

                        if (presentation.OpenedByModel)
                        {
                            await presentation.AeK4qq(cts);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures while opening the workbook or loading the table are logged and
                        // returned before any page is drawn.
                        this.Aeqwb2x();
                        aeCore.Ae1qBky(aeCore.g[488], ex);
                        return $"!Error {aeCore.g[489]}{ex?.Message}";
                    }

                    // DRAW TABLE PAGE by page
                    // set up scalars
                    int columnCount = table.RowCount;
                    int firstColumn;
                    int firstRow;
                    aeCore.Ae3q4kXw(topLeftCell, out firstColumn, out firstRow); // firstColumn = first data column
                    try
                    {
                        // draw the table now
                        for (pageStart = 0; pageStart < columnCount; pageStart += columnsPerPage)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return aeCore.g[48];
                            }

                            // Progress is 1-based, so the first page shows 1 of columnCount.
                            this.Ae5vj1jK.AeJ3y3jJ(aeCore.g[490] + (pageStart + 1).ToString() + aeCore.g[491] + columnCount.ToString());
                            this.Ae5vj1jK.AeqYxg = aeCore.g[492] + (pageStart + 1).ToString() + aeCore.g[491] + columnCount.ToString() + aeCore.g[493];
                            this.Aeqwb2x();

                            // blank pages omitted - here a stated policy to use exact ranges and not use They are ok if they happen to appear anyway
                            // pada case, if first column is not blank we have a data line
                            bool allBlank = true;
                            // allBlank covers every row of the page, so the page is skipped only
                            // when every cell in its column range is empty in every row.
                            int rowCount = table.ColumnNames.Count;
                            string[] cells;
                            List<string> values;
                            string key;
                            int offset;

                            for (int row = 0; row < rowCount; row += 1)
                            {
                                // look at first col
                                cells = table.ColumnAsText(row);
                                // Each row gets its own list, so stored values are never shared
                                // between keys.
                                values = new List<string>();
                                // Pages step by columnsPerPage and the last page is cut at
                                // columnCount. With 7 columns and 3 per page, pageStart is 0, 3
                                // and 6, and the last page holds one column.
                                for (offset = 0; offset < columnsPerPage && pageStart + offset < columnCount; offset += 1)
                                {
                                    // check if all of cells in print range are blank
                                    if (!string.IsNullOrEmpty(cells[pageStart + offset]))
                                    {
                                        allBlank = false;
                                    }
                                    values.Add(cells[pageStart + offset]);
                                }

                                // Strictly a relq label column but hey
                                key = "ᴁ" + table.GetColumnLabel(row);
                                // Removing first means Add never meets an existing key, so a later
                                // row with the same label replaces the earlier row's values.
                                if (this.StepSettings.ContainsKey(key))
                                {
                                    this.StepSettings.Remove(key);
                                }

                                this.StepSettings.Add(key, values);
                            }

                            // Redlg not optioned - require no blank lines
                            // but blanks at the end of the tables is ok
                            if (allBlank)
                            {
                                // A blank page writes no table and no footnotes, but the state is
                                // still reset so the next page starts the same way.
                                this.AeG(false);
                                this.AejGKK();
                                continue;
                            }

                            // Display region now
                            if (!aeCore.Ae8xbQZ && AsyncHelpers.GetAwaiter(aeCore.Ae6k6q7zK) is var pageAwaiter && !pageAwaiter.IsCompleted)
                            {
                                await pageAwaiter;
                            }

                            this.NamedTables["ᴁ Current Table"] = table.AexZ1xZ(pageStart, columnsPerPage);
                            // A value of 1 keeps a later call out of this branch, because the
                            // branch needs HistoryInsertIndex below 1, unless the reset at the top sets it
                            // back to 0.
                            this.HistoryInsertIndex = 1;

                            // FOOTNOTE SECTION
                            List<List<string>> footnoteRows = new List<List<string>>();
                            for (int i = 1; i < this.CommandHistory.Count; i++)
                            {
                                // The footnote rows (every row after the option row) are copied
                                // before any is processed, so the list walked for this page stays
                                // fixed.
                                List<string> rowCopy = aeCore.Clone(this.CommandHistory[i]);
                                footnoteRows.Add(rowCopy);
                            }
                            this.AeG(false);
                            foreach (List<string> footnoteRow in footnoteRows)
                            {
                                result = await this.Aeq9qvk(footnoteRow, true, cts);
                                // Cancellation replaces whatever Aeq9qvk returned with g[48], so
                                // the cancel path is always taken below.
                                if (cts.IsCancellationRequested)
                                {
                                    result = aeCore.g[48];
                                }

                                if (!string.IsNullOrEmpty(result))
                                {
                                    // If the run was not cancelled and either the footnote option
                                    // is set or the result starts with g[107], only this page's
                                    // footnotes stop and the next page still runs. In every other
                                    // case, including cancellation, the whole method returns.
                                    if (!cts.IsCancellationRequested && (footnote || result.StartsWith(aeCore.g[107])))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // The reported row is firstRow + pageStart + 1, as
                                        // pageStart already counts rows. With firstRow 2 and
                                        // pageStart 3, that gives 2 + 3 + 1 = 6.
                                        return $"{aeCore.g[494]}{firstRow + pageStart + 1} {result}";
                                    }
                                }
                                this.AeG(false);
                            }

                            this.AeG(false);
                            this.AejGKK();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception becomes the result and is returned after the finally
                        // block. When the message contains g[497], the detail is dropped for a
                        // fixed message.
                        this.Aeqwb2x();
                        this.AeG(false);
                        aeCore.Ae1qBky(aeCore.g[495], ex);
                        result = $"!Exception {aeCore.g[496]}{ex?.Message}";
                        if (result.Contains(aeCore.g[497]))
                        {
                            result = $"!Exception {aeCore.g[498]}";
                        }
                    }
                    finally
                    {
                        // close automation
                        this.Ae5vj1jK.AeqYxg = aeCore.g[499];
                    }
                }
                catch (Exception ex) // catch some otherwise unhandled error
                {
                    this.Aeqwb2x();
                    this.AeG(false);
                    aeCore.Ae1qBky(aeCore.g[500], ex);
                    result = $"!Exception {aeCore.g[501]}{ex?.Message}";
                    if (result.Contains(aeCore.g[497]))
                    {
                        result = $"!Exception {aeCore.g[502]}";
                    }
                }
                return result;
            }

            // designed to be used by beginners so catch all errors
            try
            {
                // add may 2023 option to run in Presentation mode
                // requires W column header to show first sheet, entered as Gen_Pres_Show_First
                List<List<string>> rows = new List<List<string>>();
                // The non-presentation path resumes at HistoryInsertIndex and works on copies of the
                // remaining rows.
                for (int i = this.HistoryInsertIndex; i < this.CommandHistory.Count; i++)
                {
                    List<string> rowCopy = aeCore.Clone(this.CommandHistory[i]);
                    rows.Add(rowCopy);
                }
                this.AeG(false);
                foreach (List<string> row in rows)
                {
                    string result = await this.Aeq9qvk(row, true, cts);
                    if (cts.IsCancellationRequested)
                    {
                        result = aeCore.g[48];
                    }

                    // The first non-empty result stops processing, and the remaining rows are not
                    // run.
                    if (!string.IsNullOrEmpty(result))
                    {
                        return result;
                    }
                    this.AeG(false);
                }

                // User excel environment not taught, delete all Comlg worksheets etc. Publish reconstruction
                // constructs worker sheet names so that user changes are immaterial, e.g. change of end line, worksheet
                // add footnote section
                this.AeG(false);
                this.AejGKK();
                return null;

            }
            catch (Exception ex)
            {
                this.Aeqwb2x();
                this.AeG(false);                       // wb got active when we tested
                aeCore.Ae1qBky(aeCore.g[503], ex);
                string message = $"!Exception {aeCore.g[504]}{ex?.Message}";
                if (message.Contains(aeCore.g[497]))
                {
                    message = $"!Exception {aeCore.g[502]}";
                }

                return message;

            }
        }
    }
}
