/*
 * Reads a worksheet into the given model column by column: row 1 of each column gives a header,
 * and the rows below it give string values, with dates written as yyyy-MM-dd. Reading starts at
 * column A and ends at the first blank header or at the used range's last column. Any failure ends
 * the read silently and keeps whatever was already added to the model.
 */
namespace PririTia
{
    internal partial class AeKqzz
    {
        internal void Aeb1w(AexY6bW model, string sheetName)
        {
            // remove all data from infix model
            model.Clear();
            try
            {
                // try to find worksheet
                Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
                try

                {
                    // An unknown sheet name throws here, and the catch below turns that into null.
                    worksheet = Ae1jW0gg.Worksheets[sheetName];
                }
                catch
                {
                    // worksheet not found, just quit
                    worksheet = null;
                }
                if (worksheet == null)
                {
                    return;
                }
                Microsoft.Office.Interop.Excel.Range usedRange = worksheet.UsedRange;
                int firstRow = usedRange.Row;
                int firstColumn = usedRange.Column;
                // Example: a used range starting at row 3 with 5 rows gives lastRow 2 + 5 = 7, and
                // one starting at column C with 4 columns gives lastColumn 3 - 1 + 4 = 6.
                int rowOffset = firstRow - 1;
                int lastRow = rowOffset + System.Convert.ToInt32(usedRange.Rows.CountLarge);
                int lastColumn = firstColumn - 1 + usedRange.Columns.Count;
                // we will assume one column of blank cells as the end                
                for (int column = 1; column <= lastColumn; column++)
                {
                    Microsoft.Office.Interop.Excel.Range cell = worksheet.Cells[1, column];
                    // first check for empty cell
                    if (cell.Value == null)
                    {
                        // no more relevant columns, get out
                        break;
                    }
                    // This also stops at a header whose text is empty.
                    if ((cell.Value == null || string.IsNullOrEmpty(cell.Value.ToString())))
                    {
                        // no more relevant columns, get out
                        break;
                    }
                    string header = null;
                    // check, if cell contains a date, format it accordingly
                    if (cell.Value is System.DateTime)
                    {
                        header = cell.Value.ToString("yyyy-MM-dd");
                    }
                    else if (cell.Value is string)
                    {
                        header = cell.Value;
                    }
                    else
                    {
                        header = cell.Value.ToString();
                    }
                    // Every column is recorded with type 1.
                    int valueType = 1;
                    System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
                    for (int row = 2; row <= lastRow; row++)
                    {
                        cell = worksheet.Cells[row, column];
                        // Empty cells stay null and are still added, so each list has lastRow - 1
                        // entries and row positions line up across columns.
                        string value = null;
                        if (cell.Value is System.DateTime)
                        {
                            value = cell.Value.ToString("yyyy-MM-dd");
                        }
                        else if (cell.Value is string)
                        {
                            value = cell.Value;
                        }
                        else if (cell.Value != null)
                        {
                            value = cell.Value.ToString();
                        }
                        values.Add(value);
                    }
                    // Keys are zero-based, so column A is stored under 0.
                    model.AekZBg.Add(column - 1, values);
                    // Tracks the longest column length seen so far.
                    if (values.Count > model.AeKk5zj)
                    {
                        model.AeKk5zj = values.Count;
                    }
                    model.Aex1kqV.Add(column - 1, valueType);
                    model.Ae5jBY2g.Add(column - 1, header.Trim());
                }

                // This is reached only after all columns are read, and an early return or an
                // exception skips it.
                model.AeyGx();
            }
            catch
            {

            }
        }
    }
}
