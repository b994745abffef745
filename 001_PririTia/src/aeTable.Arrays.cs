/*
 * Loads rows of cell values into a column store, appends rows from another array or table, splits
 * delimited text lines, and turns the store back into a two-dimensional grid for a sheet. Typed
 * columns live in TextData, NumberData or DateData under an integer key, while ColumnTypeCodes
 * holds 1 for text, 2 for numbers, 3 for dates and 0 for no data, and ColumnNames holds the label.
 * RowCount is shared state: the loaders set or raise it, the append methods size their arrays from
 * it, and ToSheetArray reads that many rows from each column. The append methods return a new
 * table and leave this one unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PririTia
{
    public partial class aeTable
    {
        // Save from the List<object[]> in ReadData.
        public void AeJXJ(List<object[]> values, bool hasHeaders) // aeiColumn, aeiHeader
        {
            // Assume no data older than 10 years and after one year in the future of today. We will set any dates outside that range to double.
            double aeiMinDate, aeiMaxDate;
            {
                // Dates are only inferred for numbers whose OLE Automation date value falls
                // between ten years before today and one year after today. Both bounds come from
                // DateTime.Today, so the window moves with the clock and the same data can load
                // with a different column type on another day.
                DateTime aeiDate = DateTime.Today; aeiDate = aeiDate.AddYears(-10);
                aeiMinDate = aeiDate.ToOADate();

                aeiDate = DateTime.Today; aeiDate = aeiDate.AddYears(1);
                aeiMaxDate = aeiDate.ToOADate();
            }
            // New columns are keyed from the current column count. Loading into a table that
            // already has columns therefore appends after them instead of reusing keys 0, 1 and so
            // on.
            int aeiNextColumn = ColumnNames.Count;
            int aeiColFirstRow;                         // First row of any column, possibly a header
            {
                aeiColFirstRow = 0;

                if (hasHeaders) { aeiColFirstRow++; }    // If there is a header, data starts in second row
            }
            int aeiFirstColumn, aeiLastColumn;          // The min/max index to use on all columns (ranged to largest row)
            {
                aeiFirstColumn = 0;

                // The column count comes from the first row alone, so every later row must be at
                // least that long, and values must hold at least one row for this index to exist.
                aeiLastColumn = values[0].Length - 1;
            }
            int aeiColLastRow = values.Count - 1;   // The size of the largest column
            {
                // Trailing blank rows are trimmed by walking up from the last row and stopping at
                // the first one that holds any non-empty cell. The first data row itself is never
                // examined, and when nothing below it has a value aeTemp keeps its start value, so
                // the original last row stays in use. Example: 12 rows with headers where rows 9
                // to 11 are blank gives a last row of 8.
                int aeiTemp = aeiColLastRow;
                for (int aeiRow = aeiColLastRow; aeiRow > aeiColFirstRow; aeiRow--)
                {
                    bool aeiHasValue = false;   // Check for at least one cell with a value in a given row
                    for (int aeiCol = aeiFirstColumn; aeiCol <= aeiLastColumn; aeiCol++)
                    {
                        if (!string.IsNullOrEmpty(values[aeiRow][aeiCol]?.ToString()))
                        {
                            aeiHasValue = true; break;
                        }
                    }
                    if (aeiHasValue) { aeiTemp = aeiRow; break; }
                }
                aeiColLastRow = aeiTemp;
            }
            // Each input column is typed, copied into a fresh array and then named. The key
            // aeiNextColumn advances only when a column is actually recorded.
            for (int aeiCol = aeiFirstColumn; aeiCol <= aeiLastColumn; aeiCol++)         // For each Output Column
            {
                int aeiType = 0; // 0=Unknown, 1=String, 2=Double, 3=DateTime
                int aeiScanFirst = aeiColFirstRow;
                int aeiScanLast = aeiColLastRow;
                // Any numeric cell outside the date window clears this flag, so a single such
                // value keeps the whole column as plain numbers.
                bool aeiMaybeDate = true;
                for (int aeiRow = aeiScanFirst; aeiRow <= aeiScanLast; aeiRow++)
                {
                    object aeiCell = values[aeiRow][aeiCol];
                    int aeiCellType = 0; // 0=Unknown, 1=String, 2=Double, 3=DateTime
                    // Null and empty cells are skipped entirely, so they neither set nor change
                    // the column's type. A column with no values at all keeps type 0.
                    if (aeiCell != null && !string.IsNullOrEmpty(aeiCell.ToString()))
                    {
                        aeiCellType = 1;

                        double aeiNumber;
                        // The parse follows the current culture's number format. No branch in this
                        // scan sets cell type 3, so a column reaches type 3 only through the
                        // aeiMaybeDate promotion after the loop.
                        if (double.TryParse(aeiCell.ToString(), out aeiNumber)) // Handles many different formats
                        {
                            aeiCellType = 2; // It is parsable as a double now, is it a Date?
                            if (aeiNumber < aeiMinDate || aeiNumber > aeiMaxDate) { aeiMaybeDate = false; } // If the date is very far in past or future, don't make it a DateTime
                        }

                        // The type only moves from 0 to 2 or 1, and from 2 to 1. Reaching 1 ends
                        // the scan, because text absorbs every other kind. Example: cells 4, 7.5
                        // and x give 2, 2 and then 1.
                        if (aeiType == 0)              // Type hasn't been found
                        {
                            if (aeiCellType == 2) { aeiType = 2; continue; }
                            else if (aeiCellType == 3) { aeiType = 3; continue; }
                            else { aeiType = 1; break; }             // There is a value here and we don't know what it is, it must be a string
                        }
                        else if (aeiType == 2)         // It's a double or date
                        {
                            if (aeiCellType == 2) { continue; }
                            else { aeiType = 1; break; }
                        }
                        else if (aeiType == 3)         // It's definitely a date
                        {
                            if (aeiCellType == 3) { continue; }
                            else { aeiType = 1; break; }
                        }
                        else if (aeiType == 1) break;   // It has already been determined to be a string - Exit the inner loop, we're done here.
                    }
                }
                // A column whose non-empty cells all parse as numbers inside the date window
                // becomes a date column. Example: 5 lies far below the lower bound, so any column
                // containing it stays numeric.
                if (aeiMaybeDate && aeiType == 2) { aeiType = 3; }

                // Determine the size of the column now? Can the size go beyond the declared table size?
                int aeiDataStart = aeiColFirstRow;
                // Example: with headers and a last data row of 8, the column holds 1 + 8 - 1 = 8
                // values. When the table already has RowCount rows and this column is shorter, it
                // is padded up to RowCount with nulls so that all columns keep one length.
                int aeiColumnSize = 1 + aeiColLastRow - aeiDataStart;
                if (RowCount > 0 && aeiColumnSize < RowCount) { aeiColumnSize = RowCount; }

                if (aeiType == 1)
                {
                    string[] aeiStrings = new string[aeiColumnSize];
                    for (int aeiRow = aeiDataStart; aeiRow <= aeiColLastRow; aeiRow++)
                    {
                        aeiStrings[aeiRow - aeiDataStart] = values[aeiRow][aeiCol]?.ToString();
                    }
                    // Text is stored as each cell's ToString result. Null cells stay null, and
                    // rows added as padding stay null.
                    TextData.Add(aeiNextColumn, aeiStrings);

                    // Within one call every column gets the same length. RowCount can therefore
                    // change only at the first stored column, and after that it stays put.
                    if (aeiStrings.Length > RowCount) { RowCount = aeiStrings.Length; }
                }
                else if (aeiType == 2)
                {
                    double?[] aeiDoubles = new double?[aeiColumnSize];
                    for (int aeiRow = aeiDataStart; aeiRow <= aeiColLastRow; aeiRow++)
                    {
                        object aeiCell = values[aeiRow][aeiCol];
                        // Conversion of each cell to a nullable number is left to aeCore.AeKYgJ.
                        // Empty cells also pass through it.
                        aeiDoubles[aeiRow - aeiDataStart] = aeCore.AeKYgJ(aeiCell);
                    }
                    NumberData.Add(aeiNextColumn, aeiDoubles);

                    if (aeiDoubles.Length > RowCount) { RowCount = aeiDoubles.Length; }
                }
                else if (aeiType == 3)
                {
                    DateTime?[] aeiDates = new DateTime?[aeiColumnSize];
                    for (int aeiRow = aeiDataStart; aeiRow <= aeiColLastRow; aeiRow++)
                    {
                        object aeiCell = values[aeiRow][aeiCol];
                        // Blank cells and cells that do not parse stay null. A parsed number is
                        // read as an OLE Automation date, with the whole part counting days and
                        // the fraction giving the time of day.
                        if (aeiCell != null && !String.IsNullOrEmpty(aeiCell.ToString()))
                        {
                            double aeiOADate;
                            if (double.TryParse(aeiCell.ToString(), out aeiOADate))
                            {
                                aeiDates[aeiRow - aeiDataStart] = DateTime.FromOADate(aeiOADate);
                            }
                        }
                    }
                    DateData.Add(aeiNextColumn, aeiDates);

                    if (aeiDates.Length > RowCount) { RowCount = aeiDates.Length; }
                }

                // The header is read from row 0 even when hasHeaders is false. In that case it is
                // just the first data cell, and it only matters in the condition below.
                object aeiHeaderCell = values[0][aeiCol]; // The header name

                // A column with no detected type is kept only when there are headers and the
                // header cell is not null. An untitled all-blank column is therefore dropped and
                // uses no key, and a kept code 0 column has no array in any data dictionary.
                if (aeiType > 0 || hasHeaders && aeiHeaderCell != null) // If there's a header, even as yet unknown type, we still have to add it.
                {
                    ColumnTypeCodes.Add(aeiNextColumn, aeiType);

                    if (hasHeaders)
                    {
                        if (aeiHeaderCell != null && !string.IsNullOrEmpty(aeiHeaderCell.ToString()))
                        {
                            string aeiTitle = aeiHeaderCell.ToString();
                            // A header typed as DateTime is written as a yyyy-MM-dd string rather
                            // than the culture's default date text. All titles are trimmed.
                            if (aeiHeaderCell.GetType() == typeof(DateTime))
                            {
                                DateTime aeiHeaderDate = (DateTime)aeiHeaderCell;
                                aeiTitle = aeiHeaderDate.ToString("yyyy-MM-dd");
                            }
                            ColumnNames.Add(aeiNextColumn, aeiTitle.Trim());
                        }
                        else ColumnNames.Add(aeiNextColumn, string.Empty);
                    }
                    else
                    {
                        // Without headers, the name is the prefix from aeCore.g[993] followed by
                        // the column index passed through a conversion helper. Which helper is
                        // used depends on whether the first column index is 1.
                        if (aeiFirstColumn == 1) { ColumnNames.Add(aeiNextColumn, aeCore.g[993] + aeCore.Ae6jwK2w(aeiCol)); }
                        else { ColumnNames.Add(aeiNextColumn, aeCore.g[993] + aeCore.IndexToLetters(aeiCol)); };
                    }

                    aeiNextColumn++;
                }
            }
        }

        // Save from the 2-D array that N2K passes us.
        public void Ae0qkJ(object[,] values, bool hasHeaders) // aeiTable, aeiHeader
        {
            // Assume no data older than 10 years and after one year in the future of today. We will set any dates outside that range to double.
            double aeiMinDate, aeiMaxDate;
            {
                // This does the same job as the list loader above, but on a two-dimensional array
                // and in the array's own index numbering, whose lower bounds may be 1 rather than
                // 0. The date window is computed the same way here.
                DateTime aeiDate = DateTime.Today; aeiDate = aeiDate.AddYears(-10);
                aeiMinDate = aeiDate.ToOADate();

                aeiDate = DateTime.Today; aeiDate = aeiDate.AddYears(1);
                aeiMaxDate = aeiDate.ToOADate();
            }
            int aeiNextColumn = ColumnNames.Count;
            // Row indexes stay in the array's own numbering. Only differences between them decide
            // array sizes and the positions written.
            int aeiRowFirst = values.GetLowerBound(0);             // First row of any column, possibly a header
            int aeiRowLast = values.GetUpperBound(0);              // Last row of the range
            {
                if (hasHeaders) { aeiRowFirst++; }    // If there is a header, data starts in second row
            }
            int aeiColFirst = values.GetLowerBound(1);
            int aeiColLast = values.GetUpperBound(1);
            // The same upward scan trims blank trailing rows. The first data row is never
            // examined, and when nothing below it has a value the upper bound is kept.
            int aeiRowFinal = aeiRowLast;   // The size of the largest column
            {
                int aeiTemp = aeiRowFinal;
                for (int aeiRow = aeiRowFinal; aeiRow > aeiRowFirst; aeiRow--)
                {
                    bool aeiHasValue = false;   // Check for at least one cell with a value in a given row
                    for (int aeiCol = aeiColFirst; aeiCol <= aeiColLast; aeiCol++)
                    {
                        if (!string.IsNullOrEmpty(values[aeiRow, aeiCol]?.ToString()))
                        {
                            aeiHasValue = true; break;
                        }
                    }
                    if (aeiHasValue) { aeiTemp = aeiRow; break; }
                }
                aeiRowFinal = aeiTemp;
            }
            for (int aeiCol = aeiColFirst; aeiCol <= aeiColLast; aeiCol++)
            {
                int aeiType = 0; // 0=Unknown, 1=String, 2=Double, 3=DateTime
                int aeiScanFirst = aeiRowFirst;
                int aeiScanLast = aeiRowFinal;
                bool aeiMaybeDate = true;
                for (int aeiRow = aeiScanFirst; aeiRow <= aeiScanLast; aeiRow++)
                {
                    object aeiCell = values[aeiRow, aeiCol];
                    int aeiCellType = 0; // 0=Unknown, 1=String, 2=Double, 3=DateTime
                    if (!string.IsNullOrEmpty(aeiCell?.ToString()))
                    {
                        aeiCellType = 1;

                        double aeiNumber;
                        if (double.TryParse(aeiCell.ToString(), out aeiNumber)) // Handles many different formats
                        {
                            aeiCellType = 2; // It is parsable as a double now, is it a Date?
                            if (aeiNumber < aeiMinDate || aeiNumber > aeiMaxDate) { aeiMaybeDate = false; } // If the date is very far in past or future, don't make it a DateTime
                        }

                        if (aeiType == 0)              // Type hasn't been found
                        {
                            if (aeiCellType == 2) { aeiType = 2; continue; }
                            else if (aeiCellType == 3) { aeiType = 3; continue; }
                            else { aeiType = 1; break; }             // There is a value here and we don't know what it is, it must be a string
                        }
                        else if (aeiType == 2)         // It's a double or date
                        {
                            if (aeiCellType == 2) { continue; }
                            else { aeiType = 1; break; }
                        }
                        else if (aeiType == 3)         // It's definitely a date
                        {
                            if (aeiCellType == 3) { continue; }
                            else { aeiType = 1; break; }
                        }
                        else if (aeiType == 1) break;   // It has already been determined to be a string - Exit the inner loop, we're done here.
                    }
                }
                if (aeiMaybeDate && aeiType == 2) { aeiType = 3; }

                // Determine the size of the column now? Can the size go beyond the declared table size?
                int aeiDataStart = aeiRowFirst;
                // Example: an array with row bounds 1 to 10 and headers gives aeiDataStart 2. If
                // the last non-blank row is 10, the column holds 1 + 10 - 2 = 9 values, written
                // from index 0 by subtracting aeiDataStart.
                int aeiColumnSize = 1 + aeiRowFinal - aeiDataStart;
                if (RowCount > 0 && aeiColumnSize < RowCount) { aeiColumnSize = RowCount; }

                if (aeiType == 1)
                {
                    string[] aeiStrings = new string[aeiColumnSize];
                    for (int aeiRow = aeiDataStart; aeiRow <= aeiRowFinal; aeiRow++)
                    {
                        aeiStrings[aeiRow - aeiDataStart] = values[aeiRow, aeiCol]?.ToString();
                    }
                    TextData.Add(aeiNextColumn, aeiStrings);

                    if (aeiStrings.Length > RowCount) { RowCount = aeiStrings.Length; }
                }
                else if (aeiType == 2)
                {
                    double?[] aeiDoubles = new double?[aeiColumnSize];
                    for (int aeiRow = aeiDataStart; aeiRow <= aeiRowFinal; aeiRow++)
                    {
                        object aeiCell = values[aeiRow, aeiCol];
                        aeiDoubles[aeiRow - aeiDataStart] = aeCore.AeKYgJ(aeiCell);
                    }
                    NumberData.Add(aeiNextColumn, aeiDoubles);

                    if (aeiDoubles.Length > RowCount) { RowCount = aeiDoubles.Length; }
                }
                else if (aeiType == 3)
                {
                    DateTime?[] aeiDates = new DateTime?[aeiColumnSize];
                    for (int aeiRow = aeiDataStart; aeiRow <= aeiRowFinal; aeiRow++)
                    {
                        object aeiCell = values[aeiRow, aeiCol];
                        if (aeiCell != null && !String.IsNullOrEmpty(aeiCell.ToString()))
                        {
                            double aeiOADate;
                            if (double.TryParse(aeiCell.ToString(), out aeiOADate))
                            {
                                aeiDates[aeiRow - aeiDataStart] = DateTime.FromOADate(aeiOADate);
                            }
                        }
                    }
                    DateData.Add(aeiNextColumn, aeiDates);

                    if (aeiDates.Length > RowCount) { RowCount = aeiDates.Length; }
                }

                // The header always comes from the array's first row, whatever its lower bound is.
                object aeiHeaderCell = values[values.GetLowerBound(0), aeiCol]; // The header name

                // Unlike the list loader, every array column is recorded here, even one with type
                // 0 and no header. Each array column thus maps to exactly one new key.
                ColumnTypeCodes.Add(aeiNextColumn, aeiType);

                if (hasHeaders)
                {
                    if (aeiHeaderCell != null && !string.IsNullOrEmpty(aeiHeaderCell.ToString()))
                    {
                        string aeiTitle = aeiHeaderCell.ToString();
                        if (aeiHeaderCell.GetType() == typeof(DateTime))
                        {
                            DateTime aeiHeaderDate = (DateTime)aeiHeaderCell;
                            aeiTitle = aeiHeaderDate.ToString("yyyy-MM-dd");
                        }
                        ColumnNames.Add(aeiNextColumn, aeiTitle.Trim());
                    }
                    else ColumnNames.Add(aeiNextColumn, string.Empty);
                }
                else
                {
                    // A lower column bound of 1 selects Ae6jwK2w for the generated name, and any
                    // other bound selects IndexToLetters. Both are given the array's own column
                    // index.
                    if (aeiColFirst == 1) { ColumnNames.Add(aeiNextColumn, aeCore.g[993] + aeCore.Ae6jwK2w(aeiCol)); }
                    else { ColumnNames.Add(aeiNextColumn, aeCore.g[993] + aeCore.IndexToLetters(aeiCol)); }
                }

                aeiNextColumn++;
            }
        }

        /// <summary>
        /// Returns a new table holding this table's rows followed by the data rows of values, whose
        /// first row is taken as headers. Incoming columns are matched to existing ones by name and
        /// type. A name clash with a different type turns the column into text. When values has
        /// only a header row, this table itself is returned rather than a copy.
        /// </summary>
        public aeTable AppendArrayRows(object[,] values) // Add a two-Dimensional Array (from N2K primarily)
        {
            aeTable aeOutTable = new aeTable();

            int aeiInputRowStart = values.GetLowerBound(0);
            int aeiInputRowEnd = values.GetUpperBound(0);
            int aeiInputColStart = values.GetLowerBound(1);    // Tables might have an offset from 1 rather than 0
            int aeiInputColEnd = values.GetUpperBound(1);

            // The difference between the bounds counts the data rows because the first row is
            // treated as the header. Example: bounds 0 to 4 give 4 incoming rows, and with
            // RowCount 3 every output column gets 7 slots.
            int aeiInputRowCount = aeiInputRowEnd - aeiInputRowStart;
            // Callers may receive the same instance back here, so changes made to the result also
            // affect this table.
            if (aeiInputRowCount == 0) { return this; }
            int aeiMaxRowSet = RowCount + aeiInputRowCount;

            // Add all of the columns
            {
                int aejHeaderCount = ColumnNames.Count;

                for (int aeiOutputCol = 0; aeiOutputCol < aejHeaderCount; aeiOutputCol++)
                {
                    // Existing columns are copied into arrays of the combined length in their
                    // original order. Index i in the new table therefore still matches index i in
                    // this table's ColumnNames and ColumnTypeCodes, and the matching below relies
                    // on that.
                    if (ColumnTypeCodes[aeiOutputCol] == 1)
                    {
                        string[] aejOrig = TextData[aeiOutputCol];
                        string[] aejBase = new string[aeiMaxRowSet];
                        // Existing values fill the first RowCount slots, and the incoming rows go
                        // after them.
                        for (int j = 0; j < RowCount; j++) { aejBase[j] = aejOrig[j]; }
                        aeOutTable.addColumn(aejBase, ColumnNames[aeiOutputCol]);
                    }
                    else if (ColumnTypeCodes[aeiOutputCol] == 2)
                    {
                        double?[] aejOrig = NumberData[aeiOutputCol];
                        double?[] aejBase = new double?[aeiMaxRowSet];
                        for (int j = 0; j < RowCount; j++) { aejBase[j] = aejOrig[j]; }
                        aeOutTable.addColumn(aejBase, ColumnNames[aeiOutputCol]);
                    }
                    else if (ColumnTypeCodes[aeiOutputCol] == 3)
                    {
                        DateTime?[] aejOrig = DateData[aeiOutputCol];
                        DateTime?[] aejBase = new DateTime?[aeiMaxRowSet];
                        for (int j = 0; j < RowCount; j++) { aejBase[j] = aejOrig[j]; }
                        aeOutTable.addColumn(aejBase, ColumnNames[aeiOutputCol]);
                    }
                    else
                    {
                        // A column with code 0 has no data to copy, so it becomes an empty column
                        // under its name.
                        aeOutTable.AddEmptyColumn(ColumnNames[aeiOutputCol]);
                    }
                }
            }

            // Add the new data from data[][]
            {
                int aeiInputRow1 = aeiInputRowStart + 1;        // We assume there is a header and the data starts at input row 1
                for (int aeiInputCol = aeiInputColStart; aeiInputCol <= aeiInputColEnd; aeiInputCol++)
                {
                    string aejHeaderName = aeCore.g[325];
                    // A blank header is replaced by a generated name made from the prefix and the
                    // column index, with the helper chosen by lower bound as in the loaders.
                    object aeiHeaderCell = values[aeiInputRowStart, aeiInputCol];
                    if (aeiHeaderCell != null && !string.IsNullOrEmpty(aeiHeaderCell.ToString()))
                    {
                        aejHeaderName = aeiHeaderCell.ToString();
                    }
                    else
                    {
                        if (aeiInputColStart == 1) { aejHeaderName = aeCore.g[993] + aeCore.Ae6jwK2w(aeiInputCol); }
                        else { aejHeaderName = aeCore.g[993] + aeCore.IndexToLetters(aeiInputCol); }
                    }

                    int aeiType = 0;
                    int idxData = aeiInputRow1;
                    // TypeSampleRows is compared with the absolute row index. On an array starting
                    // at row 1, one fewer data row is sampled than on an array starting at row 0.
                    int aeiScanLast = aeiInputRowEnd;
                    // Type detection scans no further than row TypeSampleRows, but every row is still
                    // copied afterwards.
                    if (aeiScanLast > TypeSampleRows) { aeiScanLast = TypeSampleRows; }
                    for (int aeiInputRow = idxData; aeiInputRow <= aeiScanLast; aeiInputRow++)
                    {
                        object aeiCell = values[aeiInputRow, aeiInputCol];
                        int aeiCellType = 0; // 0=Unknown, 1=String, 2=Double, 3=DateTime
                        // Here the type comes from the cell's runtime type, not from parsing.
                        // Strings and booleans count as text, DateTime counts as a date, and any
                        // other non-empty value, such as a double, counts as a number, so a
                        // numeric-looking string makes the column text.
                        if (aeiCell != null && !string.IsNullOrEmpty(aeiCell.ToString()))
                        {
                            aeiCellType = 2;
                            if (aeiCell.GetType() == typeof(string))
                            {
                                aeiCellType = 1;
                            }
                            else if (aeiCell.GetType() == typeof(bool))
                            {
                                aeiCellType = 1;
                            }
                            else if (aeiCell.GetType() == typeof(DateTime))
                            {
                                aeiCellType = 3;
                            }

                            if (aeiCellType != 0)
                            {
                                // In case 2, continue resumes the row loop directly. The other
                                // cases reach the check below, which stops the scan once the
                                // column is text. Example: a double followed by a DateTime gives 2
                                // and then 1.
                                switch (aeiType)
                                {
                                    case 0:              // Type hasn't been found
                                        if (aeiCellType == 2) { aeiType = 2; }
                                        else if (aeiCellType == 3) { aeiType = 3; }
                                        else { aeiType = 1; }             // There is a value here and we don't know what it is, it must be a string
                                        break;

                                    case 2:         // It's a double or date
                                        if (aeiCellType == 2) { continue; }
                                        else { aeiType = 1; }
                                        break;

                                    // A date column stays a date only while every sampled value is
                                    // a DateTime.
                                    case 3:         // It's definitely a date
                                        if (aeiCellType != 3) { aeiType = 1; }
                                        break;
                                }
                                if (aeiType == 1) break;   // It has already been determined to be a string - no more investigation required.
                            }
                        }
                    }

                    // Find Existing Header - Currently Requires: Same header name and data type
                    int aeiMatch = -1;
                    {
                        // Only this table's own columns are searched, so two incoming columns that
                        // share a new name are not merged with each other and each is added
                        // separately. The index found here is then used on aeOutTable, whose first
                        // columns mirror this table's.
                        int aeiExistingCount = ColumnNames.Count;
                        for (int aeiExisting = 0; aeiExisting < aeiExistingCount; aeiExisting++)
                        {
                            if (aejHeaderName == ColumnNames[aeiExisting])
                            {
                                if (aeiType == ColumnTypeCodes[aeiExisting])
                                {
                                    aeiMatch = aeiExisting; break;
                                }
                                else
                                {
                                    // For the same name with a different type, an existing column
                                    // that holds data is replaced in the output table by its text
                                    // form. The incoming type is forced to 1, so its values are
                                    // written as text too.
                                    if (ColumnTypeCodes[aeiExisting] > 0)
                                    {
                                        aeiType = 1; // Something is wrong, treat it as a string?
                                        string[] aeiAsText = aeOutTable.ColumnAsText(aeiExisting);
                                        aeOutTable.ReplaceColumn(aeiExisting, aeiAsText, aejHeaderName);
                                        aeiMatch = aeiExisting; break;
                                    }
                                    else // Convert pre-existing columns with no data
                                    {
                                        // An existing column with no data takes on the incoming
                                        // type with a fresh empty array of the combined length.
                                        // The incoming rows are written into it below.
                                        if (aeiType == 1)
                                        {
                                            string[] aeiEmptyStrings = new string[aeiMaxRowSet];
                                            aeOutTable.ReplaceColumn(aeiExisting, aeiEmptyStrings, aejHeaderName);
                                            aeiMatch = aeiExisting; break;
                                        }
                                        else if (aeiType == 2)
                                        {
                                            double?[] aeiEmptyDoubles = new double?[aeiMaxRowSet];
                                            aeOutTable.ReplaceColumn(aeiExisting, aeiEmptyDoubles, aejHeaderName);
                                            aeiMatch = aeiExisting; break;
                                        }
                                        else if (aeiType == 3)
                                        {
                                            DateTime?[] aeiEmptyDates = new DateTime?[aeiMaxRowSet];
                                            aeOutTable.ReplaceColumn(aeiExisting, aeiEmptyDates, aejHeaderName);
                                            aeiMatch = aeiExisting; break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A new name gets a new column sized for all rows, with this table's rows left
                    // null. An incoming column whose type is still 0 after sampling is not added
                    // at all.
                    if (aeiMatch == -1)
                    {
                        if (aeiType == 1)
                        {
                            string[] aejFinal = new string[aeiMaxRowSet];
                            for (int aeiOutputRow = idxData; aeiOutputRow <= aeiInputRowEnd; aeiOutputRow++)
                            {
                                object aeiCell = values[aeiOutputRow, aeiInputCol];
                                // Incoming rows are written after the existing rows. Example: the
                                // first data row, at index idxData, lands at index RowCount.
                                aejFinal[aeiOutputRow - idxData + RowCount] = ToString(aeiCell);
                            }
                            aeOutTable.addColumn(aejFinal, aejHeaderName);
                        }
                        else if (aeiType == 2)
                        {
                            double?[] aejFinal = new double?[aeiMaxRowSet];
                            for (int aeiOutputRow = idxData; aeiOutputRow <= aeiInputRowEnd; aeiOutputRow++)
                            {
                                object aeiCell = values[aeiOutputRow, aeiInputCol];
                                // Ae4jJ7vW and Aevw9b8k convert each raw cell to a nullable number
                                // or date. Every row is converted, including rows past the sample
                                // used for typing.
                                aejFinal[aeiOutputRow - idxData + RowCount] = Ae4jJ7vW(aeiCell);
                            }
                            aeOutTable.addColumn(aejFinal, aejHeaderName);
                        }
                        else if (aeiType == 3)
                        {
                            DateTime?[] aejFinal = new DateTime?[aeiMaxRowSet];
                            for (int aeiOutputRow = idxData; aeiOutputRow <= aeiInputRowEnd; aeiOutputRow++)
                            {
                                object aeiCell = values[aeiOutputRow, aeiInputCol];
                                aejFinal[aeiOutputRow - idxData + RowCount] = Aevw9b8k(aeiCell);
                            }
                            aeOutTable.addColumn(aejFinal, aejHeaderName);
                        }
                    }
                    else
                    {
                        // A matched column already has the combined length, so incoming values are
                        // written in place into aeOutTable's array at offset RowCount.
                        if (aeiType == 1)
                        {
                            string[] aeiStrings = aeOutTable.TextData[aeiMatch];
                            for (int aeiOutputRow = idxData; aeiOutputRow <= aeiInputRowEnd; aeiOutputRow++)
                            {
                                object aeiCell = values[aeiOutputRow, aeiInputCol];
                                aeiStrings[aeiOutputRow - idxData + RowCount] = ToString(aeiCell);
                            }
                        }
                        else if (aeiType == 2)
                        {
                            double?[] aeiDoubles = aeOutTable.NumberData[aeiMatch];
                            for (int aeiOutputRow = idxData; aeiOutputRow <= aeiInputRowEnd; aeiOutputRow++)
                            {
                                object aeiCell = values[aeiOutputRow, aeiInputCol];
                                aeiDoubles[aeiOutputRow - idxData + RowCount] = Ae4jJ7vW(aeiCell);
                            }
                        }
                        else if (aeiType == 3)
                        {
                            DateTime?[] aeiDates = aeOutTable.DateData[aeiMatch];
                            for (int aeiOutputRow = idxData; aeiOutputRow <= aeiInputRowEnd; aeiOutputRow++)
                            {
                                object aeiCell = values[aeiOutputRow, aeiInputCol];
                                aeiDates[aeiOutputRow - idxData + RowCount] = Aevw9b8k(aeiCell);
                            }

                        }
                    }
                }
            }

            return aeOutTable;
        }

        /// <summary>
        /// Returns a new table with this table's rows followed by other's rows. Columns are matched
        /// by name and type code as in the array version, but types are taken from other instead of
        /// being sampled. When names match with different types, both columns become text, and
        /// other itself is changed by that conversion. If other has no rows, this table is returned
        /// as it is.
        /// </summary>
        public aeTable AppendTableRows(aeTable other) // Add a distinct aeTable
        {
            aeTable aeOutTable = new aeTable();

            // Example: RowCount 3 here and 2 rows in other give 5 slots per output column, and
            // other's row 0 lands at index 3.
            int aeiInputRowCount = other.RowCount;
            if (aeiInputRowCount == 0) { return this; }
            int aeiMaxRowSet = RowCount + aeiInputRowCount;

            // Add all of the columns
            {
                int aejHeaderCount = ColumnNames.Count;
                for (int aeiOutputCol = 0; aeiOutputCol < aejHeaderCount; aeiOutputCol++)
                {
                    if (ColumnTypeCodes[aeiOutputCol] == 1)
                    {
                        string[] aejOrig = TextData[aeiOutputCol];
                        string[] aejBase = new string[aeiMaxRowSet];
                        for (int j = 0; j < RowCount; j++) { aejBase[j] = aejOrig[j]; }
                        aeOutTable.addColumn(aejBase, ColumnNames[aeiOutputCol]);
                    }
                    else if (ColumnTypeCodes[aeiOutputCol] == 2)
                    {
                        double?[] aejOrig = NumberData[aeiOutputCol];
                        double?[] aejBase = new double?[aeiMaxRowSet];
                        for (int j = 0; j < RowCount; j++) { aejBase[j] = aejOrig[j]; }
                        aeOutTable.addColumn(aejBase, ColumnNames[aeiOutputCol]);
                    }
                    else if (ColumnTypeCodes[aeiOutputCol] == 3)
                    {
                        DateTime?[] aejOrig = DateData[aeiOutputCol];
                        DateTime?[] aejBase = new DateTime?[aeiMaxRowSet];
                        for (int j = 0; j < RowCount; j++) { aejBase[j] = aejOrig[j]; }
                        aeOutTable.addColumn(aejBase, ColumnNames[aeiOutputCol]);
                    }
                    else
                    {
                        aeOutTable.AddEmptyColumn(ColumnNames[aeiOutputCol]);
                    }
                }
            }

            // Add the new data from the distinct table
            {
                int aeiColumnsToCopyCount = other.ColumnNames.Count;
                for (int aeiInputCol = 0; aeiInputCol < aeiColumnsToCopyCount; aeiInputCol++)
                {
                    // The loop reads keys 0 to count - 1 of other's dictionaries, so all of those
                    // keys must exist there.
                    string aejHeaderName = other.ColumnNames[aeiInputCol];
                    int aeiType = other.ColumnTypeCodes[aeiInputCol];

                    // Find existing header
                    int aeiMatch = -1;
                    {
                        int aeiExistingCount = ColumnNames.Count;
                        for (int aeiExisting = 0; aeiExisting < aeiExistingCount; aeiExisting++)
                        {
                            if (aejHeaderName == ColumnNames[aeiExisting])
                            {
                                if (aeiType == ColumnTypeCodes[aeiExisting])
                                {
                                    aeiMatch = aeiExisting; break;
                                }
                                else
                                {
                                    // Unlike the array version, the incoming column is also
                                    // rewritten as text inside other, so that the copy below can
                                    // read it from other.TextData.
                                    if (ColumnTypeCodes[aeiExisting] > 0)
                                    {
                                        aeiType = 1;
                                        string[] aeiAsText = aeOutTable.ColumnAsText(aeiExisting);
                                        aeOutTable.ReplaceColumn(aeiExisting, aeiAsText, aejHeaderName);

                                        string[] aeiInputAsText = other.ColumnAsText(aeiInputCol);
                                        other.ReplaceColumn(aeiInputCol, aeiInputAsText, aejHeaderName);

                                        aeiMatch = aeiExisting; break;
                                    }
                                    else // Convert pre-existing columns with no data
                                    {
                                        if (aeiType == 1)
                                        {
                                            string[] aeiEmptyStrings = new string[aeiMaxRowSet];
                                            aeOutTable.ReplaceColumn(aeiExisting, aeiEmptyStrings, aejHeaderName);
                                            aeiMatch = aeiExisting; break;
                                        }
                                        else if (aeiType == 2)
                                        {
                                            double?[] aeiEmptyDoubles = new double?[aeiMaxRowSet];
                                            aeOutTable.ReplaceColumn(aeiExisting, aeiEmptyDoubles, aejHeaderName);
                                            aeiMatch = aeiExisting; break;
                                        }
                                        else if (aeiType == 3)
                                        {
                                            DateTime?[] aeiEmptyDates = new DateTime?[aeiMaxRowSet];
                                            aeOutTable.ReplaceColumn(aeiExisting, aeiEmptyDates, aejHeaderName);
                                            aeiMatch = aeiExisting; break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Unlike the array version, an unmatched column with type 0 is still added, as
                    // an empty column under its name.
                    if (aeiMatch == -1)
                    {
                        if (aeiType == 1)
                        {
                            string[] aejFinal = new string[aeiMaxRowSet];
                            for (int aeiRow = 0; aeiRow < aeiInputRowCount; aeiRow++)
                            {
                                // Only the first other.RowCount values of each of other's arrays
                                // are copied, and anything beyond that is ignored.
                                aejFinal[aeiRow + RowCount] = other.TextData[aeiInputCol][aeiRow];
                            }
                            aeOutTable.addColumn(aejFinal, aejHeaderName);
                        }
                        else if (aeiType == 2)
                        {
                            double?[] aejFinal = new double?[aeiMaxRowSet];
                            for (int aeiRow = 0; aeiRow < aeiInputRowCount; aeiRow++)
                            {
                                aejFinal[aeiRow + RowCount] = other.NumberData[aeiInputCol][aeiRow];
                            }
                            aeOutTable.addColumn(aejFinal, aejHeaderName);
                        }
                        else if (aeiType == 3)
                        {
                            DateTime?[] aejFinal = new DateTime?[aeiMaxRowSet];
                            for (int aeiRow = 0; aeiRow < aeiInputRowCount; aeiRow++)
                            {
                                aejFinal[aeiRow + RowCount] = other.DateData[aeiInputCol][aeiRow];
                            }
                            aeOutTable.addColumn(aejFinal, aejHeaderName);
                        }
                        else
                        {
                            aeOutTable.AddEmptyColumn(aejHeaderName);
                        }
                    }
                    else
                    {
                        // Writes go into aeOutTable's arrays. This table's own arrays are not
                        // touched.
                        if (aeiType == 1)
                        {
                            string[] aeiStrings = aeOutTable.TextData[aeiMatch];
                            for (int aeiRow = 0; aeiRow < aeiInputRowCount; aeiRow++)
                            {
                                aeiStrings[aeiRow + RowCount] = other.TextData[aeiInputCol][aeiRow];
                            }
                        }
                        else if (aeiType == 2)
                        {
                            double?[] aeiDoubles = aeOutTable.NumberData[aeiMatch];
                            for (int aeiRow = 0; aeiRow < aeiInputRowCount; aeiRow++)
                            {
                                aeiDoubles[aeiRow + RowCount] = other.NumberData[aeiInputCol][aeiRow];
                            }
                        }
                        else if (aeiType == 3)
                        {
                            DateTime?[] aeiDates = aeOutTable.DateData[aeiMatch];
                            for (int aeiRow = 0; aeiRow < aeiInputRowCount; aeiRow++)
                            {
                                aeiDates[aeiRow + RowCount] = other.DateData[aeiInputCol][aeiRow];
                            }

                        }
                    }
                }
            }

            return aeOutTable;
        }

        /// <summary>
        /// Splits one line into fields at each occurrence of the delimiter text from aeCore.g[219],
        /// which may be longer than one character. Quote characters toggle a quoted state in which
        /// delimiters are ignored. A field wrapped in quotes loses them and has doubled quotes
        /// reduced to one, so "x""y" becomes x"y. An empty field becomes null, and null or empty
        /// input yields an empty list.
        /// </summary>
        internal static List<string> AeXBbb(string Aebjb8y) // Input
        {
            char aeiQuote = '"';
            string aeiQuoteText = "\"";

            char[] aeiDelimiter = aeCore.g[219].ToCharArray();
            int aeiCSVsize = aeiDelimiter.Length;

            List<string> aeiOut = new List<string>();
            if (string.IsNullOrEmpty(Aebjb8y)) { return aeiOut; }
            char[] aeicName = Aebjb8y.ToCharArray();
            int aelength = aeicName.Length;

            int aeStart = 0; // pointer for start of field
            bool aefQuote = false; // toggle in/out of quotes
            for (int i = 0; i < aelength; ++i)
            {
                // Every quote character toggles the state, including one in the middle of an
                // unquoted field, so the count of quotes decides where delimiters are honoured.
                if (aeicName[i] == aeiQuote) { aefQuote = !aefQuote; }

                int j = 0;
                // j walks the delimiter's characters against the text starting at position i. Only
                // a full match of all of them ends a field.
                while (!aefQuote && j < aeiCSVsize && aeicName[i + j] == aeiDelimiter[j])                   // found a delimiter but need to compare several chars!
                {
                    j++;
                    if (j == aeiCSVsize)
                    {
                        // A field of zero length, such as one between two adjacent delimiters, is
                        // recorded as null rather than as an empty string.
                        if (i > aeStart)
                        {
                            if (aeicName[aeStart] == aeiQuote && aeicName[i-1] == aeiQuote) 
                            {
                                string aeiField = new string(aeicName, aeStart + 1, (i - aeStart) - 2).Replace(aeiQuoteText + aeiQuoteText, aeiQuoteText);
                                aeiOut.Add(aeiField);
                            }
                            else
                                aeiOut.Add(new string(aeicName, aeStart, i - aeStart));      // write field
                        }
                        else
                            aeiOut.Add(null);
                        // i jumps to the delimiter's last character, so the for loop's increment
                        // lands just after it, where the next field starts.
                        i = i + aeiCSVsize - 1;     // skip delimiter!
                        aeStart = i + 1;
                    }
                }

                // At the last character the remaining field is flushed. A line ending with the
                // delimiter leaves aeStart past the end and so adds a trailing null, which keeps
                // the field count at the delimiter count plus one.
                if (i + 1 >= aelength)
                {
                    if (aefQuote)                                 /* we ignore this fact -- broken CSV data */
                    {
                        aeiOut.Add(new string(aeicName, aeStart, aelength - aeStart));    /* also record partial field to keep count array synced with header array */
                    }
                    else if (aeStart >= aelength) // The column was empty
                    {
                        aeiOut.Add(null);
                    }
                    else if (aeicName[aeStart] == aeiQuote && aeicName[aelength - 1] == aeiQuote)
                    {
                        string aeiField = new string(aeicName, aeStart + 1, (aelength - aeStart) - 2).Replace(aeiQuoteText + aeiQuoteText, aeiQuoteText);
                        aeiOut.Add(aeiField);
                    }
                    else // last item
                    {
                        aeiOut.Add(new string(aeicName, aeStart, aelength - aeStart));
                    }
                }
            }
            return aeiOut;
        }

        // Read in a CSV-style table, for CSV or some Text Area inputs
        public void AeQ7kX(List<string> values, List<int> Aejyvb)
        {
            // Rebuilds the table from text lines. The first line gives the column names and each
            // further line gives one row, both split by AeXBbb. Clear runs first, so even rejected
            // input leaves the table empty.
            Clear();

            // Fewer than two lines means there is no data row, so the cleared table is left empty.
            if (values == null || values.Count < 2 || values[0] == null) { return; }

            // Remove the empty lines:
            for (int j = values.Count - 1; j >= 0; j--)
            {
                // Walking backwards lets RemoveAt drop blank lines without skipping the line that
                // slides into the removed slot. The caller's list itself is changed.
                if (string.IsNullOrEmpty(values[j])) { values.RemoveAt(j); }
            }

            // Getting the headers of the treated table:
            List<string> newHeaders;
            newHeaders = AeXBbb(values[0]); // Because the first element of the table contains the header of the table, reformatted for each detail

            // Check if there are no headers:
            if (newHeaders.Count < 1)
            {
                return;
            }

            // Column keys follow field positions 0, 1 and so on, matching the indexes used for
            // each line's fields below.
            for (int k = 0; k < newHeaders.Count; k++)
            {
                ColumnNames.Add(k, newHeaders[k]);
            }

            // This is counted after blank lines are removed, so each remaining line after the
            // header is one row. Example: a header and four non-blank lines give RowCount 4.
            RowCount = values.Count - 1; //No. of Rows

            // Replacing strings with the double or datetime that they represent
            string[] doubleHeaders;
            {
                // Names in the three known lists come from aeCore.g and are compared by exact,
                // case-sensitive equality.
                doubleHeaders = new string[]{
                    aeCore.g[994],
                    aeCore.g[418],
                    aeCore.g[995]};

            }

            // For the datetime headers equal to the right string:
            string[] dateTimeHeaders;
            {
                dateTimeHeaders = new string[]{
                    aeCore.g[420]};

            }

            string[] stringHeaders; // These are the ones we know about.
            {
                stringHeaders = new string[]{
                    aeCore.g[422],
                    aeCore.g[996],
                    aeCore.g[997],
                    aeCore.g[998],
                    aeCore.g[999],
                    aeCore.g[325] + aeCore.g[1000],
                    aeCore.g[1001],
                    aeCore.g[1002],
                    aeCore.g[1003],
                    aeCore.g[1004],
                    aeCore.g[1005],
                    aeCore.g[1006],
                    aeCore.g[1007]};

            }

            int aeiCol = ColumnNames.Count;
            for (int j = 0; j < aeiCol; j++)
            {
                string aejHd = ColumnNames[j];

                // The type is chosen in a fixed order. A name in a known list wins over Aejyvb,
                // which is consulted only for names that appear in none of them.
                int aeiType = 1;
                // Known header names override the per-column types passed in. Each known list
                // maps to its matching type code.
                if (doubleHeaders.Contains(aejHd)) { aeiType = 2; }
                else if (dateTimeHeaders.Contains(aejHd)) { aeiType = 3; }
                else if (stringHeaders.Contains(aejHd)) { aeiType = 1; }
                else
                {
                    // Columns beyond the length of Aejyvb default to text.
                    if (Aejyvb.Count > j) { aeiType = Aejyvb[j]; }
                }

                ColumnTypeCodes.Add(j, aeiType);

                if (aeiType == 1)
                {
                    TextData.Add(j, new string[RowCount]);
                }
                else if (aeiType == 2 || aeiType == 12)
                {
                    // Codes 2 and 12 both get a number array. Any other code taken from Aejyvb
                    // gets no data array.
                    NumberData.Add(j, new double?[RowCount]);
                }
                else if (aeiType == 3)
                {
                    DateData.Add(j, new DateTime?[RowCount]);
                }
            }

            // Line i + 1 fills row i, skipping the header line. A line with fewer fields than
            // columns leaves the missing cells null, and extra fields are ignored.
            for (int i = 0; i < RowCount; i++)
            {
                List<string> line = AeXBbb(values[i + 1]); // Reformatted details

                for (int j = 0; j < aeiCol; j++)
                {
                    if (line.Count > j)
                    {
                        // Only codes 1, 2 and 3 are written here. Columns with other codes keep
                        // their defaults.
                        if (ColumnTypeCodes[j] == 1)
                        {
                            TextData[j][i] = line[j];
                        }
                        else if (ColumnTypeCodes[j] == 2)
                        {
                            string val = line[j];
                            // A trailing percent sign is removed and the converted number is
                            // divided by 100, so text that converts to 12.5 before the sign is
                            // stored as 0.125. A null conversion stays null through the division.
                            if (val != null && val.EndsWith('%'))
                            {
                                NumberData[j][i] = Ae4jJ7vW(val.Substring(0, val.Length - 1)) / 100;
                            }
                            else
                            {
                                NumberData[j][i] = Ae4jJ7vW(val);
                            }
                        }
                        else if (ColumnTypeCodes[j] == 3)
                        {
                            string aei10EO = line[j];
                            // Only text containing a hyphen is converted, using the format from
                            // aeCore.g[953]. Other date text, and null, leave the cell null.
                            if (aei10EO?.Contains('-') == true)
                            {
                                DateData[j][i] = Aevw9b8k(aei10EO, aeCore.g[953]);
                            }
                        }
                    }
                }
            };
        }

        // The headers as a single column or as a single row
        public object[,] HeadersArray(bool asColumn, int count)
        {
            // Labels come from GetColumnLabel for indexes 0 to count - 1. A count of 0 yields a
            // single null cell rather than an empty array.
            if (count == 0) { return new object[1, 1]; }

            // With asColumn the result is count rows by one column, otherwise it is one row by
            // count columns.
            if (asColumn)
            {
                object[,] aeiColumnOut = new object[count, 1];
                for (int aeiRow = 0; aeiRow < count; aeiRow++) { aeiColumnOut[aeiRow, 0] = GetColumnLabel(aeiRow); }
                return aeiColumnOut;
            }

            object[,] aeiRowOut = new object[1, count];
            for (int aeiCol = 0; aeiCol < count; aeiCol++) { aeiRowOut[0, aeiCol] = GetColumnLabel(aeiCol); }
            return aeiRowOut;
        }

        // Send a table to the Add-on.
        public object[,] ToSheetArray(bool hasHeaders, bool fullOutput)
        {
            // Uses the default start address from aeCore.g[345] and an empty extra-rows list.
            return ToSheetArray(hasHeaders, fullOutput, aeCore.g[345], new List<int>());
        }

        /// <summary>
        /// Builds the output grid from an optional label row, an optional header row, the data rows
        /// and, in preview, a final notice row. With fullOutput false the grid is capped at 50 rows
        /// and 50 columns. Columns with code 10 are written as formula text, with bracketed
        /// references rewritten into sheet column letters and row numbers based on startAddress.
        /// </summary>
        public object[,] ToSheetArray(bool hasHeaders, bool fullOutput, string startAddress, List<int> extraRows)
        {
            int aeiRows = RowCount;
            int aeiCols = ColumnNames.Count;
            // aejTruncated is either 0 or 1, and it doubles as the count of notice rows added at
            // the bottom.
            int aejTruncated = 0;
            int aeiRowHeadJump = 0;

            // aeiRowHeadJump counts the rows above the data: one for headers and one more for the
            // preview label. Data therefore starts at row 0, 1 or 2.
            if (hasHeaders) { aeiRowHeadJump = 1; }

            if (!fullOutput)
            {
                aeiRowHeadJump++;
                // Example: 120 rows and 10 columns in preview with headers give 50 data rows,
                // aeiRowHeadJump 2 and one notice row. The grid is then 53 by 10, with data in
                // rows 2 to 51.
                if (aeiRows > 50) { aeiRows = 50; aejTruncated = 1; }
                if (aeiCols > 50) { aeiCols = 50; aejTruncated = 1; }
            }

            object[,] aeiTable = new object[aeiRows + aeiRowHeadJump + aejTruncated, aeiCols];

            for (int aeiCol = 0; aeiCol < aeiCols; aeiCol++)
            {
                if (hasHeaders)
                {
                    // The header sits in the row just above the data and is prefixed with a
                    // single-quote character.
                    aeiTable[aeiRowHeadJump - 1, aeiCol] = char.ToString('\'') + GetColumnLabel(aeiCol)?.ToString();
                }
                int aeiColType = ColumnTypeCodes[aeiCol];
                if (aeiColType == 1)
                {
                    // A missing dictionary entry leaves the column's cells null instead of
                    // failing.
                    if (TextData.TryGetValue(aeiCol, out string[] aeiStrings))
                    {
                        for (int aeiRow = 0; aeiRow < aeiRows; aeiRow++)
                            if (aeiStrings[aeiRow] != null)
                            {
                                string aeiText = aeiStrings[aeiRow];
                                // Text is cut to at most 32767 characters.
                                if (aeiText.Length < 32767)
                                    aeiTable[aeiRow + aeiRowHeadJump, aeiCol] = aeiText;
                                else
                                    aeiTable[aeiRow + aeiRowHeadJump, aeiCol] = aeiText.Substring(0, 32767);
                            }
                    }
                }
                else if (aeiColType == 2)
                {
                    if (NumberData.TryGetValue(aeiCol, out double?[] aeiDoubles))
                    {
                        // Values are placed as boxed nullables, so a null entry leaves its cell
                        // null.
                        for (int aeiRow = 0; aeiRow < aeiRows; aeiRow++)
                            aeiTable[aeiRow + aeiRowHeadJump, aeiCol] = aeiDoubles[aeiRow];
                    }
                }
                else if (aeiColType == 3)
                {
                    if (DateData.TryGetValue(aeiCol, out DateTime?[] aeiDates))
                    {
                        for (int aeiRow = 0; aeiRow < aeiRows; aeiRow++)
                            aeiTable[aeiRow + aeiRowHeadJump, aeiCol] = aeiDates[aeiRow];
                    }
                }
                // We aren't storing the calculated values or errors in this table, so we don't need to attempt to return those. The header arrows
                // will change when an error is thrown, but not the output table.

                else if (aeiColType == 10) // Address Mode! - This table previously contained a formula!
                {
                    string aeiAddressStart_col = string.Empty;
                    string aeiAddressStart_row = string.Empty;

                    // An empty address falls back to the default from aeCore.g[345].
                    if (string.IsNullOrEmpty(startAddress)) { startAddress = aeCore.g[345]; }

                    // The letters and digits of startAddress are collected wherever they occur.
                    // The letters set the column offset and the digits set the starting row used
                    // for references.
                    foreach (char aeiChar in startAddress)
                    {
                        if (char.IsLetter(aeiChar)) { aeiAddressStart_col += aeiChar; }
                        else if (char.IsDigit(aeiChar)) { aeiAddressStart_row += aeiChar; }
                    }

                    int aeiColOffset = aeCore.Aexz2vB(aeiAddressStart_col);           // Zero-Based
                    // The digits become a zero-based row, so an address with row digits 5 gives 4.
                    int aeiInputTableRowStart = Convert.ToInt32(aeiAddressStart_row) - 1;

                    if (ColumnFormulas.TryGetValue(aeiCol, out string aeiFormula))
                    {
                        // Each pass resolves the first bracketed reference. The loop ends when no
                        // brackets remain, when the first ] does not follow the first [ with text
                        // between them, or when a reference cannot be resolved.
                        while (aeiFormula.Contains(char.ToString('[')) && aeiFormula.Contains(char.ToString(']')))
                        {
                            int aeiOpen = aeiFormula.IndexOf(char.ToString('['));
                            int aeiClose = aeiFormula.IndexOf(char.ToString(']'));
                            if (aeiClose <= aeiOpen + 1) break;

                            string aeiLetters = null;
                            string aeiReference = aeiFormula.Substring(aeiOpen + 1, aeiClose - aeiOpen - 1) ?? string.Empty;
                            // A reference starting with @ names a column by letters, counted
                            // relative to startAddress. An index at or after the formula's own
                            // column shifts one place right. Example: with offset 0 in column 2,
                            // letters that Aexz2vB maps to 2 become index 3.
                            if (aeiReference.StartsWith(char.ToString('@')))
                            {
                                aeiLetters = aeiReference.Substring(1);
                                int aeiRefIndex = aeCore.Aexz2vB(aeiLetters) + aeiColOffset;
                                if (aeiRefIndex >= aeiCol) { aeiRefIndex++; }
                                aeiLetters = aeCore.IndexToLetters(aeiRefIndex);
                            }
                            else
                            {
                                // Other references are matched exactly against column names. The
                                // loop does not stop at a hit, so with duplicate names the last
                                // one wins.
                                for (int aeiHeader = 0; aeiHeader < ColumnNames.Count; aeiHeader++)
                                {
                                    if (ColumnNames[aeiHeader].Equals(aeiReference))
                                    {
                                        aeiLetters = aeCore.IndexToLetters(aeiHeader + aeiColOffset);
                                    }
                                }
                            }

                            if (string.IsNullOrEmpty(aeiLetters)) { break; }
                            // Every occurrence of the same reference is replaced at once by its
                            // letters followed by the marker ᴁ, which is later swapped for each
                            // row's number.
                            aeiFormula = aeiFormula.Replace(char.ToString('[') + aeiReference + char.ToString(']'), aeiLetters + "ᴁ");
                        }

                        // If any bracket remains, the column keeps null cells rather than getting
                        // a partly resolved formula.
                        if (!aeiFormula.Contains(char.ToString('[')) && !aeiFormula.Contains(char.ToString(']')))
                        {
                            for (int aeiRow = 0; aeiRow < aeiRows; aeiRow++)
                            {
                                // Example: start row digits 5 give aeiInputTableRowStart 4. With
                                // headers and full output, aeiRowHeadJump is 1, so data row 0 gets
                                // the number 0 + 1 + 4 + 1 = 6.
                                aeiTable[aeiRow + aeiRowHeadJump, aeiCol] = aeiFormula.Replace("ᴁ", (aeiRow + aeiRowHeadJump + aeiInputTableRowStart + 1).ToString());
                            }
                        }
                    }
                }
            }

            // With no columns, the grid is replaced by a single column holding one data row plus
            // the label, header and notice rows.
            if (aeiCols == 0)
            {
                aeiTable = new object[1 + aeiRowHeadJump + aejTruncated, 1];
            }

            // The notice goes in column 0 of the last row.
            if (aejTruncated == 1)
            {
                aeiTable[aeiRows + aeiRowHeadJump + aejTruncated - 1, 0] = aeCore.g[1008];
            }

            if (!fullOutput)
            {
                // In preview the first cell gets the label from aeCore.g[1009]. When headers are
                // on, this row is separate from the header row because aeiRowHeadJump was raised
                // by one.
                aeiTable[0, 0] = aeCore.g[1009];
            }

            return aeiTable;
        }

        /// <summary>
        /// Returns the values at the requested row indexes of a text column, in request order and
        /// with repeats kept. Indexes at or past RowCount are skipped, so the result can be shorter
        /// than rows. A column with no text array yields one null for each accepted index.
        /// </summary>
        public string[] GetTextColumnRows(int column, List<int> rows)
        {
            if (!TextData.TryGetValue(column, out string[] aeiColumn))
            {
                List<string> aeiEmpty = new List<string>();
                foreach (int aeiRow in rows)
                {
                    if (aeiRow < RowCount)
                    {
                        aeiEmpty.Add(null);
                    }
                }
                return aeiEmpty.ToArray();
            }

            List<string> aeiValues = new List<string>();
            foreach (int aeiRow in rows)
            {
                if (aeiRow < RowCount)
                {
                    aeiValues.Add(aeiColumn[aeiRow]);
                }
            }
            return aeiValues.ToArray();
        }
    }
}
