/*
 * Keeps named lists of value groups in a very hidden worksheet of an Excel workbook and edits them
 * through Excel interop. Each column of that sheet has a header in row 1, and RefreshIndex reads
 * the sheet into three dictionaries: column to plain header, prefixed header to columns, and group
 * name to the groups parsed from the values below the rightmost column with that name. Every
 * editing method changes the sheet first and then calls RefreshIndex, so the dictionaries are
 * rebuilt from the sheet rather than patched. Group edits build the whole new list and append it
 * as a fresh column through WriteGroupsToSheet. String-returning methods give null on success or a
 * Messages text otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Application = Microsoft.Office.Interop.Excel.Application;
namespace PririTia
{
  #pragma warning disable
  internal class SheetIndexer
  {
    /// <summary>
    /// Workbook whose data sheet is indexed; set once by the constructor.
    /// </summary>
    private _Workbook _wb = null;
    /// <summary>
    /// The data sheet found or created by PrepareDataSheet; RefreshIndex sets it back to null when
    /// it deletes a sheet that holds no groups.
    /// </summary>
    private _Worksheet _sh = null;
    // Column number -> plain header of the first row
    Dictionary<Int32, String> _columnHeaders = null;
    // Group name -> stored groups of values
    Dictionary<String, List<List<String>>> _groups;
    // Prefixed header -> column numbers
    Dictionary<String, List<Int32>> _prefixedColumns;
    /// <summary>
    /// Host Excel application; RefreshIndex uses it to suppress the delete confirmation, so it must
    /// be set before PrepareDataSheet runs.
    /// </summary>
    Application app;
    // Intialize the Workbook, Hidden sheet, Header->Col Dictionaries
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal SheetIndexer()
    {
      //Plain headers
      _columnHeaders = new Dictionary<Int32, String>();
      //Groups
      _groups = new Dictionary<String, List<List<String>>>();
      //Prefixed headers
      _prefixedColumns = new Dictionary<String, List<Int32>>();
      // Excel-DNA exposes the host application as object, so it is cast to the interop
      // Application; the workbook indexed is whichever is active at construction.
      app = (Application)((object)ExcelDnaUtil.Application);
      _wb = (_Workbook)((_Application)app).ActiveWorkbook;
      // Runs last because PrepareDataSheet and the RefreshIndex it calls need _wb and app already
      // set.
      PrepareDataSheet();
    }
    // Intialize the Workbook, Hidden sheet, Header->Col Dictionaries
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal SheetIndexer(_Workbook wb)
    {
      _wb = wb;
      // Plain headers
      _columnHeaders = new Dictionary<Int32, String>();
      // Prefixed headers
      _prefixedColumns = new Dictionary<String, List<Int32>>();
      app = (Application)((object)ExcelDnaUtil.Application);
      // Groups
      _groups = new Dictionary<String, List<List<String>>>();
      PrepareDataSheet();
    }
    //Find the hidden data worksheet, or create it as the last sheet, then read it
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void PrepareDataSheet()
    {
      Worksheet sh0;
      // Sheet names are compared with ==, so the match is exact and case-sensitive.
      foreach (Worksheet sh in _wb.Worksheets)
      {
        if (sh.Name == raldaDex._792)
        {
          _sh = sh;
          RefreshIndex();
          return;
        }
      }
      // Add with every argument missing inserts before the active sheet, so Move then places the
      // new sheet after the current last one.
      sh0 = (Worksheet)_wb.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
      sh0.Name = raldaDex._792;
      sh0.Move(Type.Missing, _wb.Worksheets[_wb.Worksheets.Count]);
      // VeryHidden keeps the sheet out of Excel's Unhide dialog; only code can show it again.
      sh0.Visible = XlSheetVisibility.xlSheetVeryHidden;
      _sh = sh0;
      RefreshIndex();
    }
    //Delete the columns whose header is blank, prefixed or repeated
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void RemoveBlankColumns()
    {
      Range columnRange = default(Range);
      int totalRows, totalColumns;
      Object tempProcessed;
      Object tempProcessedColumn;
      Object value;
      Object[,] objMatrix;
      int i;
      Object c;
      List<String> tempList;
      bool found = false;
      bool remove;
      if (_sh != null)
      {
        try
        {
          do
          {
            tempList = new List<String>();
            found = false;
            columnRange = _sh.UsedRange;
            totalRows = columnRange.Rows.Count;
            // Both counts are forced to at least 2 so the header range spans two cells and Value2
            // comes back as a 1-based object[,]; a single cell would return a scalar and the cast
            // would fail.
            if (totalRows < 2)
            {
              totalRows = 2;
            }
            totalColumns = columnRange.Columns.Count;
            if (totalColumns < 2)
            //The range count will be minimum 2
            {
              totalColumns = 2;
            }
            tempProcessed = _sh.Cells[1, 1];
            tempProcessedColumn = _sh.Cells[1, totalColumns];
            value = _sh.get_Range(
                tempProcessed, tempProcessedColumn).Value2;
            objMatrix = (Object[,])value;
            //Check headers from right to left and delete the matching columns
            for (i = objMatrix.GetLength(1); i > 0; i--)
            {
              // Scanning right to left matters because deleting a column shifts the ones to its
              // right, so columns still to visit keep their indices. The first header seen is
              // kept, so among repeats the rightmost survives; e.g. headers X, Y, X delete column
              // 1. The blank test trims, but repeats are compared untrimmed, so ' X' and 'X' count
              // as different.
              c = objMatrix[1, i];
              remove = false;
              if (c == null)
              {
                remove = true;
              }
              else if (String.IsNullOrEmpty(c.ToString().Trim()))
              {
                remove = true;
              }
              else if (c.ToString().StartsWith(raldaDex._1667))
              {
                remove = true;
              }
              else if (tempList.Contains(c.ToString()))
              {
                remove = true;
              }
              else
              {
                tempList.Add(c.ToString());
              }
              if (remove)
              {
                columnRange = (Range)_sh.Cells[1, i];
                (columnRange.EntireColumn).Delete(Type.Missing);
                // Another pass runs only if this one deleted a column while the header row spanned
                // more than two columns; each pass rereads UsedRange, so indices come from the
                // sheet as it is now.
                if (totalColumns > 2)
                {
                  found = true;
                }
              }
            }
          }
          while (found);
        }
        catch (Exception)
        {
        }
        // The index is rebuilt even when a deletion threw, since the catch ignores the error.
        RefreshIndex();
      }
    }
    //Read the first row into the header dictionaries and each group column into the group dictionary
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RefreshIndex()
    {
      // If no sheet is bound, PrepareDataSheet finds or creates one and itself calls RefreshIndex
      // before this call continues.
      if (_sh == null)
      {
        PrepareDataSheet();
      }
      try
      {
        // The header dictionaries are replaced rather than cleared, so headers of deleted or
        // renamed columns vanish. lastColumns maps each plain header to the rightmost column
        // carrying it.
        _columnHeaders = new Dictionary<Int32, String>();
        _prefixedColumns = new Dictionary<String, List<Int32>>();
        Dictionary<String, Int32> lastColumns = new Dictionary<String, Int32>();
        bool deleted;
        //Remove columns with a blank header
        do
        {
          deleted = false;
          Range usedRange = _sh.UsedRange;
          int rowCount = usedRange.Rows.Count;
          if (rowCount < 2)
          {
            rowCount = 2;
          }
          int columnCount = usedRange.Columns.Count;
          if (columnCount < 2)
          {
            columnCount = 2;
          }
          Object firstCell = _sh.Cells[1, 1];
          Object lastCell = _sh.Cells[1, columnCount];
          Object[,] headerRow = (Object[,])_sh.get_Range(firstCell, lastCell).Value2;
          // Same right-to-left blank-header deletion as RemoveBlankColumns, so the index below
          // sees no blank headers; prefixed and repeated headers are kept here.
          for (int column = headerRow.GetLength(1); column > 0; column--)
          {
            Object header = headerRow[1, column];
            if (header == null || String.IsNullOrEmpty(header.ToString().Trim()))
            {
              Range cell = (Range)_sh.Cells[1, column];
              cell.EntireColumn.Delete(Type.Missing);
              if (columnCount > 2)
              {
                deleted = true;
              }
            }
          }
        }
        while (deleted);
        // The whole used block is read in one call; with at least 2 rows and 2 columns, data is a
        // 1-based object[,] whose row 1 holds the headers.
        Range dataRange = _sh.UsedRange;
        int lastRow = dataRange.Rows.Count;
        if (lastRow < 2)
        {
          lastRow = 2;
        }
        int lastColumn = dataRange.Columns.Count;
        if (lastColumn < 2)
        {
          lastColumn = 2;
        }
        Object topLeft = _sh.Cells[1, 1];
        Object bottomRight = _sh.Cells[lastRow, lastColumn];
        Object[,] data = (Object[,])_sh.get_Range(topLeft, bottomRight).Value2;
        //Index the headers
        for (int column = 1; column <= data.GetLength(1); column++)
        {
          Object cellValue = data[1, column];
          if (cellValue != null)
          {
            String header = cellValue.ToString().Trim();
            if (!String.IsNullOrEmpty(header))
            {
              // Headers are trimmed before the test, so a prefixed header is stored under its
              // trimmed text, which HasIndexedName and ClearGroupRows rebuild as raldaDex._1667 +
              // title.
              if (header.StartsWith(raldaDex._1667))
              {
                if (!_prefixedColumns.ContainsKey(header))
                {
                  List<Int32> columns = new List<Int32>();
                  columns.Add(column);
                  _prefixedColumns.Add(header, columns);
                }
                else
                {
                  List<Int32> columns = _prefixedColumns[header];
                  columns.Add(column);
                  _prefixedColumns[header] = columns;
                }
              }
              else
              {
                // Each column appears once in _columnHeaders, but one header can come from several
                // columns; lastColumns keeps overwriting, so it ends at the rightmost.
                if (!_columnHeaders.ContainsKey(column))
                {
                  _columnHeaders[column] = header;
                }
                if (lastColumns.ContainsKey(header))
                {
                  lastColumns[header] = column;
                }
                else
                {
                  lastColumns.Add(header, column);
                }
              }
            }
          }
        }
        //Split the values below each header into groups
        _groups = new Dictionary<String, List<List<String>>>();
        // Only the rightmost column for each name is parsed into groups, so appending a newer
        // column with the same header replaces the groups seen under that name.
        foreach (String name in lastColumns.Keys)
        {
          int nameColumn = lastColumns[name];
          List<List<String>> groups = new List<List<String>>();
          List<String> group = new List<String>();
          bool open = false;
          // Rows are read from 2 down and empty cells are skipped. A value starting with
          // Messages[443] (case-insensitive) opens a group that takes every later value until one
          // starting with Messages[444], which is included and closes it. A further opener while a
          // group is open starts a new group. Values outside an open group each form a group of
          // one; e.g. x, S1, y, E1, z, with S1 and E1 matching those two, gives [x], [S1, y, E1],
          // [z].
          for (int row = 2; row <= data.GetLength(0); row++)
          {
            Object item = data[row, nameColumn];
            String text = null;
            if (item != null)
            {
              text = item.ToString();
            }
            if (String.IsNullOrEmpty(text))
            {
              continue;
            }
            if (open)
            {
              if (text.StartsWith(AnalyticsPanel.Messages[443], StringComparison.OrdinalIgnoreCase))
              {
                groups.Add(group);
                group = new List<String>();
                group.Add(text);
              }
              else if (text.StartsWith(AnalyticsPanel.Messages[444], StringComparison.OrdinalIgnoreCase))
              {
                group.Add(text);
                groups.Add(group);
                group = new List<String>();
                open = false;
              }
              else
              {
                group.Add(text);
              }
            }
            else if (text.StartsWith(AnalyticsPanel.Messages[443], StringComparison.OrdinalIgnoreCase))
            {
              open = true;
              group.Add(text);
            }
            else
            {
              group.Add(text);
              groups.Add(group);
              group = new List<String>();
            }
          }
          // A group still open at the last row is kept without a closing value.
          if (group.Count > 0)
          {
            groups.Add(group);
          }
          if (_groups.ContainsKey(name))
          {
            _groups.Remove(name);
          }
          _groups.Add(name, groups);
        }
        //Remove the data sheet when it holds no groups
        if (_groups.Count == 0)
        {
          // When no header produced a name, the sheet is deleted with alerts off so Excel asks no
          // confirmation, and _sh and the prefixed index are cleared.
          foreach (Worksheet sheet in _wb.Worksheets)
          {
            if (sheet.Name == raldaDex._792)
            {
              app.DisplayAlerts = false;
              ((_Worksheet)sheet).Delete();
              app.DisplayAlerts = true;
              _sh = null;
              _prefixedColumns = new Dictionary<String, List<Int32>>();
              break;
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }
    // Check whether more than one column has this header
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal bool HasMultipleMatches(string title)
    {
    int totalCount;
    totalCount = 0;
    // Counts exact, case-sensitive matches against the trimmed headers, so a title with outer
    // spaces never matches.
    foreach (Int32 key in _columnHeaders.Keys)
    {
      if (_columnHeaders[key] != title)
      {
        continue;
      }
      totalCount++;
    }
    if (totalCount > 1)
    {
      return true;
    }
    else
    {
      return false;
    }
    }
    // Lookup prefixed headers
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal bool HasIndexedName(string title)
    {
      // Only prefixed headers are looked up, by prepending raldaDex._1667 to the plain title.
      if (_prefixedColumns.ContainsKey(raldaDex._1667 + title))
      {
      return true;
      }
      else
      {
      return false;
      }
    }
    //Get the names of all groups, sorted
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal List<String> GetGroupNames()
    {
      List<String> names;
      names = new List<String>();
    foreach (String industry in _groups.Keys)
    {
      names.Add(industry);
    }
    // Sorted with the default culture-sensitive string comparison; the list is a fresh copy of the
    // keys.
    names.Sort();
    return names;
    }
    //Delete every column with the matching header except the last one
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal String FindLastRowOf(string title)
    {
      int key;
      int column;
      string header;
      Range c;
      key = -1;
      // Finds the highest column carrying the plain header; key stays -1 when none matches, and
      // then nothing is deleted.
      foreach (Int32 matchingKey in _columnHeaders.Keys)
      {
        if (_columnHeaders[matchingKey] != title)
        {
          continue;
        }
        if (matchingKey <= key)
        {
          continue;
        }
        key = matchingKey;
      }
      // Walking down from the kept column deletes earlier duplicates. Each deletion shifts only
      // columns to its right, so the indices from the old _columnHeaders stay valid for the
      // columns still to visit. E.g. with the title in columns 2, 5 and 7, column 7 is kept, then
      // 5 and 2 are deleted.
      for (column = key - 1; column > 0; column--)
      {
        if (_columnHeaders.TryGetValue(column, out header) && header == title)
        {
          c = (Range)_sh.Cells[1, column];
          c.EntireColumn.Delete(Type.Missing);
        }
      }
      RefreshIndex();
      return null;
    }
    // Delete all columns with the prefixed header, from right to left
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string ClearGroupRows(string title)
    {
      List<Int32> tempProcessed;
      Range c;
      if (!_prefixedColumns.ContainsKey(raldaDex._1667 + title))
      {
        return null;
      }
      tempProcessed = _prefixedColumns[raldaDex._1667 + title];
      // Sorting then reversing gives descending order, so each deletion leaves the lower indices
      // still to process unshifted. This reorders the list held in _prefixedColumns, which
      // RefreshIndex replaces anyway.
      tempProcessed.Sort();
      tempProcessed.Reverse();
      foreach (int i in tempProcessed)
      {
        c = (Range)_sh.Cells[1, i];
        (c.EntireColumn).Delete(Type.Missing);
      }
      RefreshIndex();
      return null;
    }
    // If the header occurs more than once, mark its last column with the prefix
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string WriteCellValue(string title)
    {
      int lastColumn;
      int count;
      Range c;
      lastColumn = -1;
      count = 0;
      // Counts the plain columns with the header and finds the rightmost; with fewer than two,
      // nothing is renamed but the index is still refreshed.
      foreach (Int32 key in _columnHeaders.Keys)
      {
        if (_columnHeaders[key] != title)
        {
          continue;
        }
        count++;
        if (key > lastColumn)
        {
          lastColumn = key;
        }
      }
      if (count > 1)
      {
        // Prefixing the rightmost column takes it out of the plain index, so after RefreshIndex
        // the name's groups come from the next column to its left. E.g. with the title in columns
        // 3 and 6, column 6 becomes prefixed and the groups are read from column 3.
        c = (Range)_sh.Cells[1, lastColumn];
        c.Value2 = raldaDex._1667 + title;
      }
      RefreshIndex();
      return null;
    }
    // Restore the plain header on the first prefixed column
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string WriteGroupValues(string title)
    {
      List<Int32> columns;
      Range c;
      if (!_prefixedColumns.ContainsKey(raldaDex._1667 + title))
      {
        return null;
      }
      columns = _prefixedColumns[raldaDex._1667 + title];
      // Only the leftmost prefixed column gets its plain header back, and any others stay
      // prefixed. Its groups become the ones shown only if it is now the rightmost plain column
      // with that name.
      columns.Sort();
      c = (Range)_sh.Cells[1, columns[0]];
      c.Value2 = title;
      RefreshIndex();
      return null;
    }
    // Get the groups stored under a name, or an empty list
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal List<List<string>> GetGroups(string title)
    {
      // An absent name gives a new empty list; otherwise the list held in _groups itself is
      // returned, so changing it changes the index until the next refresh.
      List<List<string>> groups = new List<List<string>>();
      if (_groups.ContainsKey(title))
      {
        groups = _groups[title];
      }
      return groups;
    }
    // Check whether a group with this name exists
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal bool GroupExists(string title)
    {
      if (_groups.ContainsKey(title))
      {
        return true;
      }
      return false;
    }
    // Write the name and all group values as a new column after the used range
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteGroupsToSheet(List<List<string>> groups, string title)
    {
      if (_sh == null) PrepareDataSheet();
      // The title goes in row 1 and every group's values are flattened below it. Group boundaries
      // survive only through the opener and closer values that RefreshIndex parses, so a group of
      // several values without them is read back as single-value groups.
      List<string> values = new List<string>();
      values.Add(title);
      foreach (List<string> group in groups)
      {
        foreach (string item in group)
        {
          values.Add(item);
        }
      }
      int rowCount = values.Count;
      object[,] matrix = new object[rowCount, 1];
      for (int i = 0; i < rowCount; i++)
      {
        matrix[i, 0] = values[i];
      }
      // Column is the first used column, so adding the column count gives one past the last. An
      // empty sheet reports A1 as used, which gives 2, hence the check on A1 below.
      int column = _sh.UsedRange.Column + _sh.UsedRange.Columns.Count;
      // An empty sheet starts at the first column
      if (column == 2 && ((Range)_sh.Cells[1, 1]).Value2 == null)
      {
        column = 1;
      }
      object firstCell = _sh.Cells[1, column];
      object lastCell = _sh.Cells[rowCount, column];
      // Assigning a two-dimensional array of rowCount rows by one column fills the whole column in
      // one call.
      _sh.get_Range(firstCell, lastCell).Value2 = matrix;
      // The new column carries the plain title to the right of any older ones, so RefreshIndex
      // takes its groups from it. ClearGroupRows first drops the prefixed columns of that name and
      // refreshes on its own. Older plain columns with the title stay in the sheet.
      ClearGroupRows(title);
      RefreshIndex();
    }
    // Remove every column that belongs to the group
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string ReadGroupCell(string title)
    {
      Range tempProcessed;
      // Prefixed columns are deleted first. FindLastRowOf then leaves at most one plain column,
      // which the loop below deletes. Each call refreshes _columnHeaders for the next step.
      ClearGroupRows(title);
      FindLastRowOf(title);
      foreach (Int32 key in _columnHeaders.Keys)
      {
        if (_columnHeaders[key] != title)
        {
        continue;
        }
        tempProcessed = (Range)_sh.Cells[1, key];
        tempProcessed.EntireColumn.Delete(Type.Missing);
      }
      RefreshIndex();
      return null;
    }
    // Rename every column with the header
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string ReplaceValueAt(string title, string newTitle)
    {
      Range c;
      // Every column with the exact header is renamed. If newTitle already names another column,
      // the rightmost of them supplies the groups after the refresh.
      foreach (Int32 key in _columnHeaders.Keys)
      {
        if (_columnHeaders[key] != title)
        {
          continue;
        }
        c = (Range)_sh.Cells[1, key];
        c.Value2 = newTitle;
      }
      RefreshIndex();
      return null;
    }
    // Move each selected group one place towards the start
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string MergeAdjacentGroups(List<int> selected, string title, out List<int> moved)
    {
      // moved collects the new index of each group that was shifted.
      moved = new List<int>();
      List<List<string>> groups = GetGroups(title);
      if (selected.Count < 1)
      {
        return AnalyticsPanel.Messages[445];
      }
      if (groups.Count < 2)
      {
        return null;
      }
      bool changed = false;
      List<string> held = new List<string>();
      List<List<string>> result = new List<List<string>>();
      // A single pass with one held group. When group i+1 is selected and i is not, i is held back
      // and i+1 is written in its place. While the following groups are selected, they move up one
      // too, and the held group is written after the run. E.g. A,B,C,D with {2,3} gives A,C,D,B
      // and moved [1,2]. A selected group at index 0 cannot move.
      for (int i = 0; i < groups.Count; i++)
      {
        bool isLast = i == groups.Count - 1;
        if (held.Count == 0)
        {
          if (!isLast && selected.Contains(i + 1) && !selected.Contains(i))
          {
            held = new List<string>(groups[i]);
            result.Add(new List<string>(groups[i + 1]));
            moved.Add(i);
            changed = true;
          }
          else
          {
            result.Add(new List<string>(groups[i]));
          }
        }
        else if (!isLast && selected.Contains(i + 1))
        {
          result.Add(new List<string>(groups[i + 1]));
          moved.Add(i);
          changed = true;
        }
        else
        {
          result.Add(new List<string>(held));
          held.Clear();
          changed = true;
        }
      }
      // When nothing could move, moved returns the selection unchanged and the sheet is left as it
      // is.
      if (changed)
      {
        WriteGroupsToSheet(result, title);
      }
      else
      {
        moved = new List<int>(selected);
      }
      return null;
    }
    // Move each selected group one place towards the end
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string MergeAdjacentGroupsReversed(List<int> selected, string title, out List<int> moved)
    {
      moved = new List<int>();
      List<List<string>> groups = GetGroups(title);
      if (selected.Count < 1)
      {
        return AnalyticsPanel.Messages[445];
      }
      if (groups.Count < 2)
      {
        return null;
      }
      bool changed = false;
      List<string> held = new List<string>();
      List<List<string>> result = new List<List<string>>();
      // Mirror of MergeAdjacentGroups, walking from the end and inserting at the front. E.g.
      // A,B,C,D with {0,1}: C is held, B and A shift, giving C,A,B,D and moved [2,1]. A selected
      // group at the last index cannot move.
      for (int i = groups.Count - 1; i >= 0; i--)
      {
        bool isFirst = i == 0;
        if (held.Count == 0)
        {
          if (!isFirst && selected.Contains(i - 1) && !selected.Contains(i))
          {
            held = new List<string>(groups[i]);
            result.Insert(0, new List<string>(groups[i - 1]));
            moved.Add(i);
            changed = true;
          }
          else
          {
            result.Insert(0, new List<string>(groups[i]));
          }
        }
        else if (!isFirst && selected.Contains(i - 1))
        {
          result.Insert(0, new List<string>(groups[i - 1]));
          moved.Add(i);
          changed = true;
        }
        else
        {
          result.Insert(0, new List<string>(held));
          held.Clear();
          changed = true;
        }
      }
      if (changed)
      {
        WriteGroupsToSheet(result, title);
      }
      else
      {
        moved = new List<int>(selected);
      }
      return null;
    }
    // Remove the selected groups
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string RemoveGroups(List<int> selected, string title)
    {
      List<List<string>> groups = GetGroups(title);
      // The empty selection is checked before the empty name. Indices outside the list match
      // nothing and are ignored.
      if (selected.Count < 1)
      {
        return AnalyticsPanel.Messages[445];
      }
      if (groups.Count < 1)
      {
        return AnalyticsPanel.Messages[446];
      }
      List<List<string>> remaining = new List<List<string>>();
      for (int i = 0; i < groups.Count; i++)
      {
        if (!selected.Contains(i))
        {
          remaining.Add(new List<string>(groups[i]));
        }
      }
      // Writing even an empty list leaves a column holding only the title.
      WriteGroupsToSheet(remaining, title);
      return null;
    }
    // Put the selected groups on the clipboard, one value per line after a marker line
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string CopyGroupsToClipboard(List<int> selected, string title)
    {
      List<List<string>> groups = GetGroups(title);
      if (selected.Count < 1)
      {
        return AnalyticsPanel.Messages[445];
      }
      if (groups.Count < 1)
      {
        return AnalyticsPanel.Messages[447];
      }
      List<List<string>> chosen = new List<List<string>>();
      for (int i = 0; i < groups.Count; i++)
      {
        if (selected.Contains(i))
        {
          chosen.Add(new List<string>(groups[i]));
        }
      }
      // The text starts with the Messages[448] line so MergeClipboardGroups can recognise it.
      // Values follow one per line, flattened, and are regrouped on paste by the opener and closer
      // rule.
      string text = AnalyticsPanel.Messages[448] + Environment.NewLine;
      foreach (List<string> group in chosen)
      {
        foreach (string item in group)
        {
          text = text + item + Environment.NewLine;
        }
      }
      Clipboard.SetDataObject(text);
      return null;
    }
    // Insert the groups from the clipboard before the last selected group, or at the end
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string MergeClipboardGroups(List<int> selected, string title)
    {
      List<List<string>> groups = GetGroups(title);
      List<List<string>> result = new List<List<string>>();
      int insertAt = -1;
      // With existing groups and no selection, the pasted groups are appended at the end.
      // Otherwise they go before the highest selected index, clamped to the last group. E.g.
      // A,B,C,D with {1,3} gives A,B,C, then the pasted groups, then D.
      if (groups.Count > 0 && selected.Count == 0)
      {
        result = new List<List<string>>(groups);
      }
      else if (groups.Count > 0)
      {
        insertAt = selected[0];
        foreach (int index in selected)
        {
          if (index > insertAt)
          {
            insertAt = index;
          }
        }
        if (insertAt >= groups.Count)
        {
          insertAt = groups.Count - 1;
        }
        for (int i = 0; i < insertAt; i++)
        {
          result.Add(new List<string>(groups[i]));
        }
      }
      if (Clipboard.ContainsText(TextDataFormat.UnicodeText))
      {
        string text = Clipboard.GetText(TextDataFormat.UnicodeText);
        // Lines are split on Environment.NewLine and later trimmed; text whose first line is not
        // exactly Messages[448] adds nothing.
        string[] lines = text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        if (lines.Length > 1 && lines[0] == AnalyticsPanel.Messages[448])
        {
          List<string> group = new List<string>();
          bool open = false;
          // Same grouping rule as RefreshIndex, starting after the marker line.
          for (int i = 1; i < lines.Length; i++)
          {
            string line = lines[i].Trim();
            if (string.IsNullOrEmpty(line))
            {
              continue;
            }
            if (open)
            {
              if (line.StartsWith(AnalyticsPanel.Messages[443], StringComparison.OrdinalIgnoreCase))
              {
                result.Add(group);
                group = new List<string>();
                group.Add(line);
              }
              else if (line.StartsWith(AnalyticsPanel.Messages[444], StringComparison.OrdinalIgnoreCase))
              {
                group.Add(line);
                result.Add(group);
                group = new List<string>();
                open = false;
              }
              else
              {
                group.Add(line);
              }
            }
            else if (line.StartsWith(AnalyticsPanel.Messages[443], StringComparison.OrdinalIgnoreCase))
            {
              open = true;
              group.Add(line);
            }
            else
            {
              group.Add(line);
              result.Add(group);
              group = new List<string>();
            }
          }
          if (group.Count > 0)
          {
            result.Add(group);
          }
        }
        // The clipboard is cleared whenever it held text, even when that text was not recognised.
        Clipboard.Clear();
      }
      if (groups.Count > 0 && insertAt > -1)
      {
        for (int i = insertAt; i < groups.Count; i++)
        {
          result.Add(new List<string>(groups[i]));
        }
      }
      // The sheet is written only when pasting added groups; otherwise Messages[449] is returned.
      if (result.Count > groups.Count)
      {
        WriteGroupsToSheet(result, title);
      }
      else
      {
        return AnalyticsPanel.Messages[449];
      }
      return null;
    }
    //Insert a group after the given position
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string InsertGroupAt(int position, string title, List<string> newGroup)
    {
      List<List<String>> existing;
      List<List<String>> result;
      int i;
      existing = GetGroups(title);
      result = new List<List<String>>();
      if (existing.Count > 0)
      {
        // Position is clamped to the last index, and the new group goes right after it. E.g. with
        // A,B,C, position 0 gives A,new,B,C, 9 gives A,B,C,new, and -1 puts it first.
        if (position > existing.Count - 1)
        {
          position = existing.Count - 1;
        }
        for (i = 0; i <= position; i++)
        {
          result.Add(new List<String>(existing[i]));
        }
      }
      // newGroup is stored as given, not copied.
      result.Add(newGroup);
      if (existing.Count > 0)
      {
        for (i = position + 1; i <= existing.Count - 1; i++)
        {
          result.Add(new List<String>(existing[i]));
        }
      }
      if (result.Count > existing.Count)
      {
        WriteGroupsToSheet(result, title);
      }
      else
      {
        return AnalyticsPanel.Messages[449];
      }
      return null;
    }
    //Replace the group at the given position
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string ReplaceGroupAt(int position, string title, List<string> newGroup)
    {
      List<List<String>> existing;
      List<List<String>> result;
      int i;
      existing = GetGroups(title);
      result = new List<List<String>>();
      if (existing.Count > 0)
      {
        // Position is clamped to the last index; e.g. with A,B,C, position 7 replaces C.
        if (position >= existing.Count)
        {
          position = existing.Count - 1;
        }
        for (i = 0; i <= existing.Count - 1; i++)
        {
          if (i == position)
          {
            result.Add(newGroup);
          }
          else
          {
            result.Add(new List<String>(existing[i]));
          }
        }
      }
      WriteGroupsToSheet(result, title);
      return null;
    }
  }
}
