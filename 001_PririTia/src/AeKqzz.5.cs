/*
 * Finds or creates worksheets in the workbook held in Ae1jW0gg and fills one with table data.
 * Aek1g2g looks up a sheet by name or appends a new one at the end. AebB2k writes the "ᴁ Current
 * Table" values into a given sheet starting at A1, applies text formats and shades the block.
 * AeQJGx clears or creates the "ᴁ Step Results" sheet. Errors are mostly swallowed, so callers
 * must handle null results.
 */
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using System;
using System.Linq;
using System.Reflection;


namespace PririTia
{
    internal partial class AeKqzz
    {
        /// <summary>
        /// Matches names ignoring case under the current culture and takes the first match.
        /// Exceptions are swallowed, so the result can be null. It can also be a new sheet that
        /// kept its default name, if setting the name throws.
        /// </summary>
        internal _Worksheet Aek1g2g(string sheetName)
        {
            Worksheet outputSheet = null;

            try
            {
                foreach (Object o in Ae1jW0gg.Worksheets)
                {
                    if (o != null)
                    {
                        Worksheet ws = o as Worksheet;
                        if (ws != null)
                        {
                            string wsName = ws?.Name ?? "";
                            if (!String.IsNullOrEmpty(wsName) && wsName.Equals(sheetName, StringComparison.CurrentCultureIgnoreCase))
                            {
                                outputSheet = ws;
                                break;
                            }
                        }
                    }
                }

                if (outputSheet == null)
                {
                    // Passing the last sheet as the After argument places the new sheet at the end
                    // of the workbook.
                    outputSheet = (Worksheet)Ae1jW0gg.Worksheets.Add(System.Type.Missing, Ae1jW0gg.Worksheets[Ae1jW0gg.Worksheets.Count]);
                    outputSheet.Name = sheetName; // The requested Worksheet was not found, so lets create it
                }

            }
            catch (Exception)
            {
                // Do nothing
            }

            return outputSheet;
        }

        internal String AebB2k(_Worksheet sh) // Puts our headers, blank row, and the Current Table values into the sheet
        {
            aeTable t = AeKK7qZ.Aek3x1gV["ᴁ Current Table"];

            if (t != null)
            {
                object[,] v = t.AeqKyX(true, false);
                // The target range is r rows by c columns anchored at A1, so a 5x3 array fills
                // A1:C5.
                int r = v.GetLength(0), c = v.GetLength(1);
                if (r > 0 && c > 0)
                {
                    Range keyRange = sh.Cells[(int)1, (int)1];
                    Range valueRange = sh.Cells[(int)r, (int)c];
                    Range range = sh.Range[keyRange, valueRange];
                    // Row 2 and the flagged columns below it get the text format "@" before any
                    // values are written. Excel then keeps those cells as typed strings instead of
                    // converting them.
                    sh.Range[sh.Cells[2, 1], sh.Cells[2, c]].NumberFormat = "@";
                    for (int i = 0; i < c; i++)
                    {
                        if (t.Ae1x1jv0x(i) == 1)
                        {
                            // Only columns whose flag is 1 are formatted, from row 3 down to row
                            // r+1.
                            sh.Range[sh.Cells[3, 1 + i], sh.Cells[2 + r - 1, 1 + i]].NumberFormat = "@";
                        }
                    }
                    // Returns null on success. On failure it returns one of two strings, chosen by
                    // whether the exception message contains a given text.
                    try
                    {
                        if (raldaDex.Aej8jGQ == null)
                        {
                            range.Value = v;
                        }
                        else
                        {
                            // When Aej8jGQ is set, the property is set through reflection, with
                            // Aej8jGQ passed as the culture argument.
                            range.GetType().InvokeMember(raldaDex.g[1346], BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, range, new object[] { v }, raldaDex.Aej8jGQ);
                        }
                        return null;
                    }
                    catch (Exception ex)
                    {

                        if (ex.Message.Contains(raldaDex.g[1351]))
                        {
                            return raldaDex.g[1352];
                        }

                        return raldaDex.g[1353];
                    }
                    finally
                    {
                        // This runs after both success and failure. It fills row 2 through the
                        // last data cell with light green (RGB 204,255,204) and leaves row 1
                        // unshaded.
                        keyRange = sh.Cells[(int)2, (int)1];
                        range = sh.Range[keyRange, valueRange];
                        range.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(204, 255, 204));
                        keyRange = null;
                        valueRange = null;
                        range = null;
                    }
                }
            }

            return null;
        }

        internal _Worksheet AeQJGx()
        {
            foreach (object o in Ae1jW0gg.Worksheets)
            {
                if (o != null)
                {
                    Worksheet ws = o as Worksheet;
                    // This name check is ordinal and case-sensitive. Clearing the used range
                    // reuses the sheet with its old contents removed.
                    if (ws != null && ws.Name.Equals("ᴁ Step Results"))
                    {
                        try
                        {
                            ws.UsedRange.Clear();
                        }
                        catch
                        {
                            // Do nothing
                        }
                        return ws;
                    }
                }
            }

            try
            {
                // Passing the first sheet as the Before argument puts the results sheet at the
                // front of the workbook.
                Worksheet resultsSheet = (Worksheet)Ae1jW0gg.Worksheets.Add(Ae1jW0gg.Worksheets[1], System.Type.Missing, System.Type.Missing);
                resultsSheet.Name = "ᴁ Step Results";
                return resultsSheet;
            }
            catch (Exception)
            {
                // Do nothing
            }

            return null;
        }
    }
}
