/*
 * Keeps an Excel workbook, reached through Excel-DNA COM interop, in step with state held in
 * fields of AeKqzz. It rebuilds marker comments of the form "PririTiaReference=Sheet!A1" for the
 * references in Ae5q4yx7x and Ae2qy3xQ, sorts defined names into two maps, lets the user pick a
 * cell or range, collects sheet names, records or restores the active sheet and cell, and writes
 * or clears sheets. Each method that returns normally calls Set on the AsyncAutoResetEvent it was
 * given, which releases a caller waiting on that event. Ae1jW0gg is the workbook whose Worksheets
 * are walked, and AeQG4qB is the current sheet. MapDefinedNames reads AeQG4qB and Ae2xQ3k0g, so
 * ReadActiveCell or ActivateAddress and CollectSheetNames must run before it.
 */
#pragma warning disable 472
#pragma warning disable 219

using System;
using System.Collections.Generic;

using ExcelDna.Integration;

namespace PririTia
{
  internal partial class AeKqzz
  {
    /// <summary>
    /// Works in two passes. The first scans every commented cell on sheets without the "ᴁ" prefix
    /// and handles each comment starting with "PririTiaReference=". If the cell's current address
    /// is in either set, the marker is kept and its text is rewritten when it differs; otherwise
    /// the marker is deleted. For example, a marker reading "PririTiaReference=Data!B2" that now
    /// sits in Data!C2 is replaced with "PririTiaReference=Data!C2" when Data!C2 is in a set. The
    /// second pass adds markers for set entries that no cell carried.
    /// </summary>
    private void SyncReferenceComments(AsyncAutoResetEvent are)
    {
      Microsoft.Office.Interop.Excel.Application excel = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
      // Screen updating stays off during the many comment edits, and the finally block turns it
      // back on even when a step throws.
      excel.ScreenUpdating = false;

      try
      {
        List<string> foundReferences = new List<string>();
        // Only sheets scanned here are candidates when the second pass adds missing markers.
        List<string> sheetNames = new List<string>();
        List<string> failedReferences = new List<string>();

        foreach (object item in Ae1jW0gg.Worksheets)
        {
          if (item == null)
            continue;

          Microsoft.Office.Interop.Excel._Worksheet sheet = item as Microsoft.Office.Interop.Excel._Worksheet;

          if (sheet == null)
            continue;

          if (sheet.Name == null || sheet.Name.StartsWith("ᴁ", StringComparison.Ordinal))
            continue;

          sheetNames.Add(sheet.Name);

          Microsoft.Office.Interop.Excel.Range usedRange = sheet.UsedRange;

          if (usedRange == null)
            continue;
          // SpecialCells throws when a sheet has no comments, and the empty catch below turns that
          // into skipping the sheet.
          try
          {
            foreach (Microsoft.Office.Interop.Excel.Range cell in usedRange.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeComments).Cells)
            {
              try
              {
                Microsoft.Office.Interop.Excel.Comment comment = cell.Comment;

                if (comment == null)
                  continue;
                String commentText = (comment != null ? comment.Text() : null) ?? string.Empty;

                if (commentText.StartsWith("PririTiaReference="))
                {
                  // The reference comes from the cell's present position (the sheet name, then the
                  // value AeJ5w7xk returns for the column, then the row), not from the old comment
                  // text.
                  string reference = sheet.Name + "!" + raldaDex.AeJ5w7xk(cell.Column) + cell.Row.ToString();
                  // Every marker found is recorded, whether it is kept or deleted, so the second
                  // pass never adds a second comment to the same cell.
                  foundReferences.Add(reference);
                  if (Ae5q4yx7x.Contains(reference) || Ae2qy3xQ.Contains(reference))
                  {
                    // The comparison is exact and case-sensitive. Any difference causes a delete
                    // followed by AddComment, because the text is replaced as a whole.
                    if (!commentText.Equals("PririTiaReference=" + reference))
                    {
                      cell.Comment.Delete();
                      comment = null;
                      cell.AddComment("PririTiaReference=" + reference);
                    }
                  }
                  else
                  {
                    cell.Comment.Delete();
                    comment = null;
                  }
                }
              }
              catch (Exception ex)
              {
                // A failure on one cell is logged, and the scan moves on to the next cell.
                raldaDex.AeQb0kK(raldaDex.g[1310], ex);
              }
            }
          }
          catch { }
        }
        try
        {
          // Every reference must contain '!'. Without it, Substring gets a length of -1 and
          // throws, and the empty catch at the end then abandons the rest of this pass.
          foreach (string reference in Ae5q4yx7x)
          {
            if (!foundReferences.Contains(reference))
            {
              string referenceSheet = reference.Substring(0, reference.IndexOf(Char.ToString('!')));
              bool added = false;
              foreach (string sheetName in sheetNames)
              {
                // Sheet lookup ignores case, while the marker text uses the sheet's real name and
                // an upper-cased cell address, so "data!b2" gets the marker
                // "PririTiaReference=Data!B2".
                if (sheetName.Equals(referenceSheet, StringComparison.CurrentCultureIgnoreCase))
                {
                  Microsoft.Office.Interop.Excel._Worksheet targetSheet = AeqKvg(sheetName);
                  string cellAddress = reference.Substring(reference.IndexOf(Char.ToString('!')) + 1).ToUpper();
                  try
                  {
                    targetSheet.Range[cellAddress].AddComment("PririTiaReference=" + targetSheet.Name + "!" + cellAddress);
                    added = true;
                    break;
                  }
                  catch (Exception)
                  {
                    // A reference whose AddComment throws is listed once in failedReferences, and
                    // the search stops.
                    if (!failedReferences.Contains(reference))
                      failedReferences.Add(reference);
                    break;
                  }
                }
              }

              // References whose sheet was not among the scanned names also end up in
              // failedReferences.
              if (!added && !failedReferences.Contains(reference))
                failedReferences.Add(reference);
            }
          }
          // Same handling for the second set, except the sheet-name loop keeps going after a
          // match.
          foreach (string reference in Ae2qy3xQ)
          {
            if (!foundReferences.Contains(reference))
            {
              string referenceSheet = reference.Substring(0, reference.IndexOf(Char.ToString('!')));
              bool added = false;
              foreach (string sheetName in sheetNames)
              {
                if (sheetName.Equals(referenceSheet, StringComparison.CurrentCultureIgnoreCase))
                {
                  Microsoft.Office.Interop.Excel._Worksheet targetSheet = AeqKvg(sheetName);
                  string cellAddress = reference.Substring(reference.IndexOf(Char.ToString('!')) + 1).ToUpper();
                  try
                  {
                    targetSheet.Range[cellAddress].AddComment("PririTiaReference=" + targetSheet.Name + "!" + cellAddress);
                    added = true;
                  }
                  catch (Exception)
                  {
                    if (!failedReferences.Contains(reference))
                      failedReferences.Add(reference);
                  }
                }
              }

              if (!added && !failedReferences.Contains(reference))
                failedReferences.Add(reference);
            }
          }
        }
        catch
        {

        }
      }
      catch { }
      finally
      {
        excel.ScreenUpdating = true;
      }

      are.Set();
    }

    /// <summary>
    /// Gets name-to-address pairs for AeQG4qB from AeWWk. If any pair points to another sheet
    /// listed in Ae2xQ3k0g, it merges in the pairs of every other listed sheet, and the first key
    /// seen wins. It then sorts each pair whose name differs from its address. For example, with
    /// {"Total":"Sheet1!B5", "Sheet1!B5":"Sheet1!B5", "Rate":"Sheet2!C1"}, firstMappings gets
    /// Total→Sheet1!B5 because its address maps to itself, and addressNames gets Sheet2!C1→Rate.
    /// </summary>
    private void MapDefinedNames(Dictionary<string, string> firstMappings, Dictionary<string, string> addressNames, AsyncAutoResetEvent are)
    {
      Dictionary<string, string> names = AeWWk(AeQG4qB);

      bool otherSheetReferenced = false;
      foreach (string name in names.Keys)
      {
        string address = names[name];
        if (name != address)
        {
          // Any address that differs from its name must contain '!'. This step has no try, so an
          // exception here would skip the Set call.
          string addressSheet = address.Substring(0, address.IndexOf(Char.ToString('!')));
          if (addressSheet != AeQG4qB.Name && Ae2xQ3k0g.Contains(addressSheet))
          {
            otherSheetReferenced = true;
            break;
          }
        }
      }

      if (otherSheetReferenced)
      {
        foreach (string sheetName in Ae2xQ3k0g)
        {
          if (sheetName != AeQG4qB.Name)
          {
            Microsoft.Office.Interop.Excel._Worksheet sheet = null;
            try
            {
              // The Worksheets indexer throws for a name that no longer exists, and that sheet is
              // then skipped.
              sheet = (Microsoft.Office.Interop.Excel._Worksheet)Ae1jW0gg.Worksheets[sheetName];
            }
            catch
            {
              sheet = null;
            }
            if (sheet != null)
            {
              Dictionary<string, string> sheetNames = AeWWk(sheet);

              // Names already present, above all those of the current sheet, are never
              // overwritten.
              foreach (string sheetNameKey in sheetNames.Keys)
                if (!names.ContainsKey(sheetNameKey))
                  names.Add(sheetNameKey, sheetNames[sheetNameKey]);
            }
          }
        }
      }

      foreach (string name in names.Keys)
      {
        string address = names[name];

        if (name != address)
        {
          string mappedAddress;
          // TryAdd keeps the first name found for an address and ignores later duplicates.
          if (names.TryGetValue(address, out mappedAddress) && address == mappedAddress)
            firstMappings.TryAdd(name, address);
          else
            addressNames.TryAdd(address, name);
        }
      }

      are.Set();
    }

    /// <summary>
    /// Shows an InputBox with type 8, which takes a cell reference, and returns the top-left cell
    /// as "Sheet!B3", or as "[Book.xlsx]Sheet!B3" when includeWorkbook is true. It returns null if
    /// the box yields no range or any step throws.
    /// </summary>
    private string PickCell(bool includeWorkbook, AsyncAutoResetEvent are)
    {
      string address = null;
      string prompt = raldaDex.g[1311];
      string title = raldaDex.g[1312];

      try
      {
        raldaDex.AeqvVx();

        Microsoft.Office.Interop.Excel.Application excel = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;

        Microsoft.Office.Interop.Excel.Range selection = excel.InputBox(prompt, title, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8);

        if (selection != null)
        {
          // Relative A1 form gives text such as "B3:D7", and only the part before the colon is
          // kept, giving "B3".
          address = selection.get_Address(false, false, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

          if (address.Contains(Char.ToString(':')))
            address = address.Substring(0, address.IndexOf(Char.ToString(':')));

          Microsoft.Office.Interop.Excel._Worksheet sheet = selection.Worksheet;

          address = sheet.Name + "!" + address;

          if (includeWorkbook)
          {
            Microsoft.Office.Interop.Excel._Workbook workbook = (Microsoft.Office.Interop.Excel._Workbook)sheet.Parent;
            address = "[" + workbook.Name + "]" + address;
          }
        }
      }
      catch { }

      if (includeWorkbook && !string.IsNullOrEmpty(address))
        address = address.Replace(Ae1jW0gg.Name + "!", String.Empty);

      are.Set();

      return address;
    }

    /// <summary>
    /// Works like PickCell, but keeps the whole range. A single cell is doubled, so "B3" becomes
    /// "Sheet1!B3:B3", which means callers always receive a range with a colon.
    /// </summary>
    private string PickRange(bool includeWorkbook, AsyncAutoResetEvent are)
    {
      string address = null;
      string prompt = raldaDex.g[1313];
      string title = raldaDex.g[1314];

      try
      {
        raldaDex.AeqvVx();

        Microsoft.Office.Interop.Excel.Application excel = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;

        Microsoft.Office.Interop.Excel.Range selection = excel.InputBox(prompt, title, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8);

        if (selection != null)
        {
          address = selection.get_Address(false, false, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

          if (!address.Contains(Char.ToString(':')))
            address = address + ":" + address;

          Microsoft.Office.Interop.Excel._Worksheet sheet = selection.Worksheet;

          address = sheet.Name + "!" + address;

          if (includeWorkbook)
          {
            Microsoft.Office.Interop.Excel._Workbook workbook = (Microsoft.Office.Interop.Excel._Workbook)sheet.Parent;
            address = "[" + workbook.Name + "]" + address;
          }
        }
      }
      catch { }

      if (includeWorkbook && !string.IsNullOrEmpty(address))
        address = address.Replace(Ae1jW0gg.Name + "!", String.Empty);

      are.Set();

      return address;
    }

    /// <summary>
    /// Appends each non-empty sheet name not already in Ae2xQ3k0g, and adds to Aej6yzX each sheet
    /// that is hidden or very hidden. It returns null on success. On an exception it stores the
    /// same error text in AeVqw1v and returns it, and names added before the failure stay in the
    /// lists.
    /// </summary>
    private string CollectSheetNames(AsyncAutoResetEvent are)
    {
      string error = null;
      try
      {
        foreach (object item in Ae1jW0gg.Worksheets)
        {
          if (item == null)
            continue;
          string sheetName = ((Microsoft.Office.Interop.Excel._Worksheet)item).Name;
          if (string.IsNullOrEmpty(sheetName))
            continue;
          if (!Ae2xQ3k0g.Contains(sheetName))
            Ae2xQ3k0g.Add(sheetName);

          if (((Microsoft.Office.Interop.Excel._Worksheet)item).Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && !Aej6yzX.Contains(sheetName))
            Aej6yzX.Add(sheetName);
        }
      }
      catch
      {
        AeVqw1v = "!Error " + raldaDex.g[1315];

        error = "!Error " + raldaDex.g[1315];
      }

      are.Set();

      return error;
    }

    /// <summary>
    /// Records the active worksheet in AeQG4qB, its active cell in AeJQ6zy (A1 if there is none),
    /// and their combined "Sheet!" address in Ae8j0vZ3j. These fields keep their old values when
    /// the active sheet is not a worksheet or carries the "ᴁ" prefix.
    /// </summary>
    private void ReadActiveCell(AsyncAutoResetEvent are)
    {
      try
      {
        Microsoft.Office.Interop.Excel.Application excel = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;

        object activeSheet = excel.ActiveSheet;

        if (activeSheet != null)
        {
          Microsoft.Office.Interop.Excel._Worksheet sheet = activeSheet as Microsoft.Office.Interop.Excel._Worksheet;
          if (sheet != null)
          {
            if (!string.IsNullOrEmpty(sheet.Name) && !sheet.Name.StartsWith("ᴁ", StringComparison.Ordinal))
            {
              AeQG4qB = sheet;
              AeJQ6zy = excel.ActiveCell;

              if (AeJQ6zy == null)
                AeJQ6zy = (Microsoft.Office.Interop.Excel.Range)AeQG4qB.Cells[1, 1];

              Ae8j0vZ3j = AeQG4qB.Name + "!" + raldaDex.AeJ5w7xk(AeJQ6zy.Column) + AeJQ6zy.Row.ToString();
            }
          }
        }
      }
      catch (Exception ex)
      {
        string message;

        if (ex == null)
        {
          message = null;
        }
        else
        {
          message = ex.Message;
        }

        // Exceptions whose message contains either of two strings from g are dropped silently, and
        // all others are logged.
        if (message != null && !message.Contains(raldaDex.g[1316]) && !message.Contains(raldaDex.g[1317]))
          raldaDex.AeQb0kK(raldaDex.g[1318], ex);
      }

      are.Set();
    }

    /// <summary>
    /// Expects "Sheet!Cell". It activates the sheet whose name matches exactly, then the cell if
    /// Ae2xw3w5x accepts the cell part. An address without '!' throws on parts[1] inside the try,
    /// which leaves AeQG4qB null. A null address just reactivates AeQG4qB.
    /// </summary>
    private void ActivateAddress(string address, AsyncAutoResetEvent are)
    {
      if (address != null)
      {
        string[] parts = address.Split('!');
        foreach (object item in Ae1jW0gg.Worksheets)
        {
          if (item == null)
            continue;

          Microsoft.Office.Interop.Excel._Worksheet sheet = item as Microsoft.Office.Interop.Excel._Worksheet;

          if (sheet.Name == parts[0])
          {
            try
            {
              // AeQG4qB is set before activation and is reset to null if activation throws.
              AeQG4qB = sheet;

              sheet.Activate();
              if (raldaDex.Ae2xw3w5x(parts[1]))
                sheet.Cells[parts[1]].Activate(); // Activating the sheet first is needed before the cell can be activated.

            }
            catch
            {
              AeQG4qB = null;
            }
          }
        }
      }
      else
      if (AeQG4qB != null)
        AeQG4qB.Activate();

      are.Set();
    }

    /// <summary>
    /// Writes the macro names down one column of the "ᴁ PririTia Macros" sheet, starting in row 1.
    /// It uses the first column with an empty header, or the column after the used range. Text
    /// format stops Excel from converting the values.
    /// </summary>
    private string WriteMacroNames(List<string> macroNames, AsyncAutoResetEvent are)
    {
      string error = null;

      try
      {
        Microsoft.Office.Interop.Excel.Worksheet sheet;

        try
        {
          sheet = (Microsoft.Office.Interop.Excel.Worksheet)Ae1jW0gg.Worksheets["ᴁ PririTia Macros"];
        }
        catch
        {
          sheet = null;
        }

        if (sheet != null)
        {
          Microsoft.Office.Interop.Excel.Range usedRange = sheet.UsedRange;
          // For a used range of C1:E10, this gives 3 - 1 + 3 = 5. Columns A and B have empty
          // headers, so the loop would pick column 1; only when all of A to E have headers does
          // column 6 get used.
          int lastColumn = usedRange.Column - 1 + usedRange.Columns.Count;

          int targetColumn = lastColumn + 1;

          for (int column = 1; column <= lastColumn; column++)
          {
            Microsoft.Office.Interop.Excel.Range headerCell = sheet.Cells[1, column];

            if (string.IsNullOrEmpty(headerCell.Value2))
            {
              targetColumn = column;
              break;
            }
          }

          int count = macroNames.Count;

          // A count-by-1 array lets a single Value2 assignment write the whole column.
          object[,] values = new object[count, 1];

          for (int row = 0; row < count; row++)
            values[row, 0] = macroNames[row];

          Microsoft.Office.Interop.Excel.Range firstCell = sheet.Cells[1, targetColumn];
          // With an empty list, Cells[0, column] is out of range, so the call ends in the catch
          // and returns an error string.
          Microsoft.Office.Interop.Excel.Range lastCell = sheet.Cells[count, targetColumn];

          Microsoft.Office.Interop.Excel.Range target = sheet.Range[firstCell, lastCell];

          target.NumberFormat = "@";

          target.Value2 = values;

          // The sheet is recorded in Ae6jVZx, as ClearSheet does for sheets it clears.
          if (!Ae6jVZx.Contains("ᴁ PririTia Macros"))
            Ae6jVZx.Add("ᴁ PririTia Macros");

          Ae4g0zZ();
        }
      }
      catch (Exception ex)
      {
        error = "!Exception " + raldaDex.g[1299] + raldaDex.Aekbg1g + (ex != null ? ex.Message : null);
      }

      are.Set();

      return error;
    }

    /// <summary>
    /// With keepHeader, clears from A2 to the last used row and column. For a used range of B3:F20,
    /// lastRow is 2 + 18 = 20 and lastColumn is 2 - 1 + 5 = 6, so A2:F20 is cleared, and nothing is
    /// cleared when only row 1 is used. Otherwise it clears the whole sheet. contentsOnly keeps
    /// formats, while Clear removes them too. It returns true whenever the sheet exists, even if a
    /// clear failed silently.
    /// </summary>
    private bool ClearSheet(string sheetName, bool keepHeader, bool contentsOnly, AsyncAutoResetEvent are)
    {
      bool cleared = false;

      try
      {
        Microsoft.Office.Interop.Excel.Worksheet sheet;

        try
        {
          sheet = (Microsoft.Office.Interop.Excel.Worksheet)Ae1jW0gg.Worksheets[sheetName];
        }
        catch
        {
          sheet = null;
        }

        if (sheet != null)
        {
          if (keepHeader)
          {
            try
            {
              Microsoft.Office.Interop.Excel.Range usedRange = sheet.UsedRange;
              int firstRow = usedRange.Row;
              int firstColumn = usedRange.Column;
              int rowBefore = firstRow - 1;

              int lastRow = rowBefore + Convert.ToInt32((long)usedRange.Rows.CountLarge);
              int lastColumn = firstColumn - 1 + usedRange.Columns.Count;

              if (lastRow >= 2)
              {
                Microsoft.Office.Interop.Excel.Range firstCell = sheet.Cells[2, 1];
                Microsoft.Office.Interop.Excel.Range lastCell = sheet.Cells[lastRow, lastColumn];

                Microsoft.Office.Interop.Excel.Range body = sheet.Range[firstCell, lastCell];

                if (contentsOnly)
                  body.ClearContents();
                else
                  body.Clear();
              }
            }
            catch
            {

            }
          }
          else
          {
            try
            {
              if (contentsOnly)
                sheet.Cells.ClearContents();
              else
                sheet.Cells.Clear();
            }
            catch
            {

            }
          }

          if (!Ae6jVZx.Contains(sheetName))
            Ae6jVZx.Add(sheetName);

          cleared = true;
        }
      }
      catch
      {

      }

      are.Set();

      return cleared;
    }
  }
}
