using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// A worksheet as the Facebook Ads report page names blocks on it: Range gives the cells at
    /// an A1 address, or the cells between two addresses.
    /// </summary>
    internal class ReportSheet
    {
        private readonly Excel.Worksheet sheet;

        internal ReportSheet(Excel.Worksheet sheet)
        {
            this.sheet = sheet;
        }

        internal ReportRangeName Range(string address) => new ReportRangeName(sheet.get_Range(address));

        internal ReportRangeName Range(string first, string last) => new ReportRangeName(sheet.get_Range(first, last));
    }

    /// <summary>
    /// Cells of a sheet the page names: setting Name gives them a workbook name (as Excel's
    /// Range.Name does); SourceRange is the block they make.
    /// </summary>
    internal class ReportRangeName
    {
        private readonly Excel.Range range;

        internal ReportRangeName(Excel.Range range)
        {
            this.range = range;
        }

        internal ReportRange SourceRange => new ReportRange(range);

        internal string Name
        {
            set => range.Name = value;
        }
    }

    /// <summary>
    /// A block of cells the Ads report page keeps its choices in: one setting a row, its name in
    /// the block's first column and its value (a list: its values) in the columns after it.
    /// </summary>
    internal class ReportRange
    {
        private readonly Excel.Range range;
        private ReportIcon icon;

        internal ReportRange(Excel.Range range)
        {
            this.range = range;
        }

        /// <summary>The block's values: one value, or a 1-based [row, column] array.</summary>
        internal object Value2
        {
            get => range.Value2;
            set => range.Value2 = value;
        }

        /// <summary>The block's first row on its sheet.</summary>
        internal int First_Row => range.Row;

        /// <summary>The block's sheet.</summary>
        internal ReportSheet WS => new ReportSheet((Excel.Worksheet)range.Worksheet);

        /// <summary>The sheet Excel shows, for when the block's own sheet cannot be read.</summary>
        internal ReportSheet ActiveSheet => new ReportSheet((Excel.Worksheet)((Excel.Application)ExcelDnaUtil.Application).ActiveSheet);

        /// <summary>The icon the page shows for the block (one per block, kept while the page lives).</summary>
        internal ReportIcon AegJqeaKkVj() => icon ??= new ReportIcon();

        /// <summary>Writes a setting: the value beside the row holding the name, else on the first
        /// row with no name. A block with neither cannot take it.</summary>
        internal void Ae6vZ9WQ(string name, string value)
        {
            int row = Row(name);
            if (row == 0)
            {
                row = Row(null);
                if (row == 0)
                {
                    throw new InvalidOperationException("No free row for " + name + " in " + range.Address);
                }
                Cell(row, 1).Value2 = name;
            }
            Cell(row, 2).Value2 = value;
        }

        /// <summary>The value of a setting, or null when the block has no row for it.</summary>
        internal string AeQZ9X(string name)
        {
            int row = Row(name);
            return row == 0 ? null : Text(Cell(row, 2).Value2);
        }

        /// <summary>The values of a list setting (the filled cells after its name), or none.</summary>
        internal Task<string[]> AeQ37W2W(string name)
        {
            List<string> values = new List<string>();
            int row = Row(name);
            if (row > 0)
            {
                int columns = range.Columns.Count;
                for (int column = 2; column <= columns; column++)
                {
                    string value = Text(Cell(row, column).Value2);
                    if (!string.IsNullOrEmpty(value))
                    {
                        values.Add(value);
                    }
                }
            }
            return Task.FromResult(values.ToArray());
        }

        /// <summary>The row (1-based, in the block) whose first cell holds the name; for null, the
        /// first row whose first cell is empty; 0 when there is none.</summary>
        private int Row(string name)
        {
            int rows = range.Rows.Count;
            for (int row = 1; row <= rows; row++)
            {
                string text = Text(Cell(row, 1).Value2);
                if (name == null ? string.IsNullOrEmpty(text) : text == name)
                {
                    return row;
                }
            }
            return 0;
        }

        private Excel.Range Cell(int row, int column) => (Excel.Range)range.Cells[row, column];

        internal static string Text(object value) => value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The icon the page shows beside an entry it wrote to the workbook: its colour and its
    /// icon set (null: the plain icon).</summary>
    internal class ReportIcon
    {
        internal string IconColor { get; set; }

        internal string IconSet { get; set; }
    }
}
