/*
 * Runs Excel object-model work for a workbook-bound add-in: reading header cells, resolving and
 * editing sheets, refreshing pivot tables, removing or collecting reference comments, and copying
 * query definitions. Nearly every async method queues a lambda with ExcelAsyncUtil.QueueAsMacro,
 * has that lambda set an AsyncAutoResetEvent when it finishes, and awaits the event with the
 * caller's token, so Excel calls run on Excel's macro context while the caller stays async.
 * Results travel back through locals or fields captured by the lambda and are read only after the
 * await. Sheets whose names start with "ᴁ" are skipped by the comment and pivot passes.
 */
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia;

internal partial class AeKqzz
{
    #region Main

    /// <summary>
    /// Searches row 1 of the "ᴁ PririTia Macros" sheet for cells whose displayed text equals the
    /// header, with or without a leading "ᴂ". If that sheet is missing, the list comes back empty.
    /// </summary>
    internal async Task<List<int>> AeBB(string header, CancellationTokenSource cts)
    {
        // Returns the column indices whose header text matches the given text
        var columns = new List<int>();
        var are = new AsyncAutoResetEvent(false);

        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            Worksheet sheet = null;
            // A missing sheet makes the indexer throw, so the catch turns that case into null.
            try { sheet = (Worksheet)Ae1jW0gg.Worksheets["ᴁ PririTia Macros"]; }
            catch { sheet = null; }

            try
            {
                if (sheet != null)
                {
                    var used = sheet.UsedRange;
                    // Gives the last used column number plus one. For example, a used range
                    // starting at column 3 and spanning 4 columns gives 3 - 1 + 4 + 1 = 7, so
                    // columns 1 to 7 are read.
                    var columnCount = used.Column - 1 + used.Columns.Count + 1;
                    for (var column = 0; column < columnCount; column++)
                    {
                        var cell = (Range)sheet.Cells[1, column + 1];
                        if ((string)cell.Text == header || (string)cell.Text == "ᴂ" + header)
                        {
                            // Stores a zero-based index, so a match in column A adds 0.
                            columns.Add(column);
                        }
                    }
                }
            }
            finally
            {
                // Setting the event in finally releases the waiting caller even when a cell read
                // throws.
                are.Set();
            }
        });

        // The token only ends this wait; the queued macro still runs to completion.
        await are.WaitAsync(cts.Token);
        return columns;
    }

    /// <summary>
    /// Resolves the sheet name case-insensitively first, then lets Aeb1w fill the result on the
    /// macro context. An unknown name or an already cancelled token yields an empty AexY6bW.
    /// </summary>
    internal async Task<AexY6bW> Aeq8q6wJ(string sheetName, CancellationTokenSource cts)
    {
        var result = new AexY6bW();
        if (cts.IsCancellationRequested)
        {
            return result;
        }

        var actualName = await AeQ3xb(sheetName, cts);

        if (!string.IsNullOrEmpty(actualName))
        {
            var are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                Aeb1w(result, actualName);
                are.Set();
            });
            await are.WaitAsync(cts.Token);
        }

        return result;
    }

    /// <summary>
    /// Writes the name into row 1 at a one-based column. It returns null on success and an error
    /// message when the sheet is not found or the write throws.
    /// </summary>
    internal async Task<string> Ae5b8y0w(string sheetName, int column, string name, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested)
        {
            return null;
        }

        string err = null;
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            try
            {
                var ws = AeqKvg(sheetName);
                if (ws != null)
                {
                    ws.Cells[1, column] = name;
                }
                else
                {
                    err = $"Worksheet {sheetName} not found at {column} while setting its Name";
                }
            }
            catch (Exception ex)
            {
                err = $"{sheetName} at {column} while setting its Name - {ex.Message}";
            }

            are.Set();
        });
        await are.WaitAsync(cts.Token);
        return err;
    }

    /// <summary>
    /// Uses the sheet's existing spelling if the sheet is found. Otherwise it calls AejX3jk and
    /// returns any non-empty result as the error, proceeding under the given name if there is none.
    /// Ae6jbKV(true) runs after the dimensions are applied, even when applying them failed.
    /// </summary>
    internal async Task<string> AeQ4vj0k(string sheetName, List<List<string>> dimensions, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested)
        {
            return null;
        }

        string err = null;
        var actualName = await AeQ3xb(sheetName, cts);
        if (string.IsNullOrEmpty(actualName))
        {
            err = await AejX3jk(sheetName, cts);
            if (!string.IsNullOrEmpty(err))
            {
                return err;
            }

            actualName = sheetName;
        }

        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            Worksheet sheet = null;
            try { sheet = (Worksheet)Ae1jW0gg.Worksheets[actualName]; }
            catch { sheet = null; }
            if (sheet != null)
            {
                try
                {
                    AeC1q1j(sheet, dimensions, out _);
                }
                catch (Exception ex)
                {
                    err = "Could not apply dimensions: " + ex.Message;
                }
            }

            are.Set();
        });
        await are.WaitAsync(cts.Token);
        await Ae6jbKV(true, cts);

        return err;
    }

    internal async Task AejzGb(bool refresh, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested)
        {
            return;
        }

        // The refresh is done before the flag check, so it happens even when the flag is off.
        if (refresh)
        {
            await Ae6jbKV(true, cts);
        }

        if (!AeKK7qZ.Ae9j2xz1q)
        {
            return;
        }

        // The empty macro does no work; awaiting it returns only after Excel has run the queued
        // lambda.
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            are.Set();
        });
        await are.WaitAsync(cts.Token);
    }

    /// <summary>
    /// Deletes every comment whose text starts with "PririTiaReference=" across all non-"ᴁ" sheets,
    /// with screen updating off during the pass.
    /// </summary>
    internal async Task Aeqggq(CancellationTokenSource cts)
    {
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            var app = (Application)ExcelDnaUtil.Application;
            app.ScreenUpdating = false;

            try
            {
                // Iterate sheets once
                foreach (var ws in Ae1jW0gg.Worksheets)
                {
                    if (ws is not _Worksheet sheet)
                    {
                        continue;
                    }

                    if (sheet.Name == null || sheet.Name.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        continue;
                    }

                    var used = sheet.UsedRange;
                    if (used == null)
                    {
                        continue;
                    }

                    Range comments;
                    // SpecialCells raises an error when a range has no comments, so such sheets
                    // are skipped through the catch.
                    try { comments = used.SpecialCells(XlCellType.xlCellTypeComments).Cells; }
                    catch { continue; }
                    foreach (Range cell in comments)
                    {
                        try
                        {
                            var comment = cell.Comment;
                            if (comment == null)
                            {
                                continue;
                            }

                            var text = comment.Text() ?? string.Empty;
                            if (text.StartsWith("PririTiaReference="))
                            {
                                comment.Delete();
                            }
                        }
                        catch
                        {
                            // ignore per-cell failures
                        }
                    }
                }
            }
            catch
            {
                // best-effort removal
            }
            finally
            {
                // Restoring screen updating in finally keeps Excel redrawing even after a failure.
                app.ScreenUpdating = true;
            }
            are.Set();
        });

        await are.WaitAsync(cts.Token);
    }


    /// <summary>
    /// Each key in copies is a target and its value the source query name, copied one after
    /// another. Queries are then passed to AeqYg and Ae9qyv in that order, and a final AejzGb
    /// without refresh follows. Being async void, callers cannot await its completion. When both
    /// dictionaries are empty, nothing runs.
    /// </summary>
    internal async void AejJBK(Dictionary<string, string> copies, Dictionary<string, string> queries)
    {
        using var scope = new Ae1kKQk(raldaDex.Ae1v5qyK.Ae0kZVJ);
        if (copies.Count + queries.Count > 0)
        {
            if (copies.Count > 0)
            {
                foreach (var key in copies.Keys)
                {
                    await AeJG5bx(copies[key], key, scope.AeB5zw7v);
                }
            }

            if (queries.Count > 0)
            {
                await AeqYg(queries, scope.AeB5zw7v);
                await Ae9qyv(queries, scope.AeB5zw7v);
                AeKK7qZ.Ae4qxQ4v(AeKK7qZ.AeJQQ4g);
            }

            await AejzGb(false, scope.AeB5zw7v);
        }
    }

    #endregion

    #region Messages from the Shell process

    /// <summary>
    /// Performs a round trip through Excel's macro queue and returns null.
    /// </summary>
    internal async Task<string> AewWB(bool flag, CancellationTokenSource cts)
    {
        string error = null;
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            are.Set();
        });
        await are.WaitAsync(cts.Token);
        return error;
    }

    /// <summary>
    /// Returns null after the same empty macro round trip.
    /// </summary>
    internal async Task<string> Ae6k1xz(bool flag, CancellationTokenSource cts)
    {
        string error = null;
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            are.Set();
        });
        await are.WaitAsync(cts.Token);
        return error;
    }

    /// <summary>
    /// Maps each open workbook's full path to its short name.
    /// </summary>
    internal async Task<Dictionary<string, string>> AeQBqG(CancellationTokenSource cts)
    {
        Dictionary<string, string> workbooks = new();
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            foreach (Workbook workbook in ((Application)ExcelDnaUtil.Application).Workbooks)
            {
                workbooks.Add(workbook.FullName, workbook.Name);
            }

            are.Set();
        });
        await are.WaitAsync(cts.Token);
        return workbooks;
    }

    /// <summary>
    /// Returns the sheet's name as spelled in the workbook, matched with current-culture
    /// case-insensitivity. For example, "sales" finds "Sales". It returns null when there is no
    /// match or enumeration fails.
    /// </summary>
    internal async Task<string> AeQ3xb(string sheetName, CancellationTokenSource cts)
    {
        string err = null;
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            try
            {
                foreach (var ws in Ae1jW0gg.Worksheets)
                {
                    if (ws != null && ((Worksheet)ws).Name.Equals(sheetName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        err = ((Worksheet)ws).Name;
                        break;
                    }
                }
            }
            catch
            {
                // ignore and fall back to err null (not found)
            }

            are.Set();
        });

        await are.WaitAsync(cts.Token);
        return err;
    }

    #endregion

    /// <summary>
    /// Refreshes every pivot table on non-"ᴁ" sheets while Ae1q7j6zb is set.
    /// </summary>
    internal async Task AeyKx(CancellationTokenSource cts)
    {
        if (!Ae1q7j6zb)
        {
            return;
        }

        string err = null;
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            foreach (var ws in Ae1jW0gg.Worksheets)
            {
                if (ws == null)
                {
                    continue;
                }

                _Worksheet sheet = ws as _Worksheet;
                if (sheet == null)
                {
                    continue;
                }

                try
                {
                    if (sheet != null && sheet.Name != null && sheet.Name.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        continue;
                    }

                    object pivotObject = sheet.PivotTables();
                    if (pivotObject == null)
                    {
                        continue;
                    }

                    var myPivotTables = (PivotTables)pivotObject;
                    for (var i = 1; i <= myPivotTables.Count; i++)
                    {
                        try
                        {
                            myPivotTables.Item(i);
                            myPivotTables.Item(i).RefreshTable();
                        }
                        catch (Exception ex)
                        {
                            // Keeps at most the first 100 characters of the failure message, so a
                            // 250-character message is cut to 100. The break stops refreshing the
                            // remaining pivots on that sheet.
                            var msg = ex?.Message ?? string.Empty;
                            if (msg.Length > 100)
                            {
                                msg = msg.Substring(0, 100);
                            }
                            err += msg + Environment.NewLine;
                            break;
                        }
                    }
                    myPivotTables = null;
                }
                catch
                {
                    // Ignore failures to enumerate or refresh pivot tables for a single worksheet
                }

                // After any pivot failure, Ae1q7j6zb is cleared and the sheet loop stops, so later
                // calls return at once.
                if (!string.IsNullOrEmpty(err))
                {
                    Ae1q7j6zb = false;
                    break;
                }
            }
            are.Set();
        });

        await are.WaitAsync(cts.Token);
    }

    internal async Task<string> AeWW9x(CancellationTokenSource cts)
    {
        var are = new AsyncAutoResetEvent(false);
        ExcelAsyncUtil.QueueAsMacro(() =>
        {
            // The result lives in the field Ae8j0vZ3j, which is read after the await.
            Ae8j0vZ3j = Ae1jW0gg.Path;
            if (string.IsNullOrEmpty(Ae8j0vZ3j))
            {
                Ae8j0vZ3j = Ae1jW0gg.FullName;
            }
            // Cuts at the last separator, so the stored value is the parent of Path, or the folder
            // of FullName when the workbook has no path; a name without the separator gives an
            // empty value.
            var cut = Ae8j0vZ3j.LastIndexOf(AeKK7qZ.Ae8jzj, StringComparison.Ordinal);
            Ae8j0vZ3j = cut >= 0 ? Ae8j0vZ3j.Substring(0, cut) : string.Empty;
            are.Set();
        });
        await are.WaitAsync(cts.Token);
        return Ae8j0vZ3j;
    }

    #region Copy Build Queries 

    /// <summary>
    /// Clones the query named sourceName from Aeq6g5j7z under targetName, which must contain '!'.
    /// Empty names, an unknown source, or an already cancelled token return without storing
    /// anything.
    /// </summary>
    private async Task AeJG5bx(string sourceName, string targetName, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested)
        {
            return;
        }

        if (string.IsNullOrEmpty(sourceName) || string.IsNullOrEmpty(targetName))
        {
            return;
        }

        AevqgB source;
        if (!Aeq6g5j7z.TryGetValue(sourceName, out source))
        {
            return;
        }

        var copy = new AevqgB();
        copy.Name = targetName;
        copy.Function.AddRange(source.Function);
        copy.Aebzqk.AddRange(source.Aebzqk);
        copy.Aevjzk.AddRange(source.Aevjzk);
        copy.Sort.AddRange(source.Sort);
        copy.Filter.AddRange(source.Filter);
        copy.Sort.AddRange(source.Sort);
        copy.Top.AddRange(source.Top);
        copy.AeJ9wGZ.AddRange(source.AeJ9wGZ);

        // Splits the target at its first '!'. For example, "Report!b2" gives the sheet "Report"
        // and the top-left cell "B2".
        var sheetName = targetName.Substring(0, targetName.IndexOf(char.ToString('!')));
        var topLeftCell = targetName.Substring(targetName.IndexOf(char.ToString('!')) + 1).ToUpper();

        // Repoints the worksheet and top-left-cell settings to the target, copies other lines
        // unchanged, and drops empty lines.
        foreach (var line in source.AeJb7yk)
        {
            if (!string.IsNullOrEmpty(line))
            {
                if (line.StartsWith("set worksheet="))
                {
                    copy.AeJb7yk.Add("set worksheet=" + sheetName);
                }
                else if (line.StartsWith("set topleftcell="))
                {
                    copy.AeJb7yk.Add("set topleftcell=" + topLeftCell);
                }
                else
                {
                    copy.AeJb7yk.Add(line);
                }
            }
        }
        await AeqZ7j9j(targetName, copy, cts);
    }
    #endregion

    #region Comments
    /// <summary>
    /// Returns an empty dictionary for "ᴁ" sheets, for sheets without comments (SpecialCells throws
    /// into the outer catch), and on any other sheet-level failure.
    /// </summary>
    internal Dictionary<string, string> AeWWk(_Worksheet worksheet)
    {
        // Collects the reference comments of a worksheet
        var references = new Dictionary<string, string>(); // A1 -> reference text
        try
        {
            // Determine sheet name to prefix A1 format with sheet name
            var sheetName = worksheet.Name ?? string.Empty;

            // Skip sheets starting with ᴁ
            if (sheetName.StartsWith("ᴁ", StringComparison.Ordinal))
            {
                return references;
            }

            // Iterate only cells that have comments using SpecialCells
            var used = worksheet.UsedRange;
            if (used == null)
            {
                return references;
            }

            var comments = used.SpecialCells(XlCellType.xlCellTypeComments);
            foreach (Range cell in comments.Cells)
            {
                try
                {
                    var comment = cell.Comment;
                    if (comment == null)
                    {
                        continue;
                    }

                    var text = comment.Text() ?? string.Empty;
                    if (text.StartsWith("PririTiaReference="))
                    {
                        // Builds the key from the sheet name, the column text from
                        // raldaDex.AeJ5w7xk, and the row number. Each cell appears once in the
                        // enumeration, so Add does not meet a repeated key within one sheet.
                        var address = raldaDex.AeJ5w7xk(cell.Column) + cell.Row;
                        var key = $"{sheetName}!{address}";
                        // The value is the comment text after the prefix, with raldaDex.g[169]
                        // removed and surrounding whitespace trimmed.
                        var reference = text.Substring("PririTiaReference=".Length).Replace(raldaDex.g[169], string.Empty).Trim();
                        references.Add(key, reference);
                    }
                }
                catch
                {
                    // ignore cell get/comment errors
                }
            }
        }
        catch
        {
            // swallow per-worksheet errors
        }
        return references;
    }
    #endregion

    /// <summary>
    /// Matches names case-insensitively by upper-casing both sides and, without breaking, keeps the
    /// last match. A null sheetName throws inside the try, so the method returns null.
    /// </summary>
    internal _Worksheet AeqKvg(string sheetName)
    {
        _Worksheet ws = null;
        try
        {
            foreach (var worksheet in Ae1jW0gg.Worksheets)
            {
                if (worksheet == null)
                {
                    continue;
                }

                _Worksheet sheet = worksheet as _Worksheet;
                if (sheet != null && sheet.Name.ToUpper().Equals(sheetName.ToUpper()))
                {
                    ws = sheet;
                }
            }
        }
        catch
        {
            // ignore lookup errors
        }
        return ws;
    }

    /// <summary>
    /// Forwards to the overload with the extra final argument fixed at 16383.
    /// </summary>
    internal void AeQkV8w(_Worksheet ws, string reference, bool firstFlag, bool secondFlag, out int first, out int second, out int third, out int fourth)
    {
        AeQkV8w(ws, reference, firstFlag, secondFlag, out first, out second, out third, out fourth, 16383);
    }
}
