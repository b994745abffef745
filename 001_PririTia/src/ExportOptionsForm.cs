namespace PririTia {
    using System;
    using System.Collections.Generic;
    using ExcelDna.Integration;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;

    internal partial class ExportOptionsForm : Form { ///Form used for entering function parameters
        internal Microsoft.Office.Interop.Excel.Application app;
        private ConfigParser parser;
        private List<string> functionParts;
        private string workbookName;
        private string sheetName;
        private List<int> selectedIndexes;

        internal ExportOptionsForm(ConfigParser configParser, List<string> existingParameters) { //Constructor of the form
            app = ExcelDnaUtil.Application as Microsoft.Office.Interop.Excel.Application;
            selectedIndexes = new List<int>();
            InitializeComponent();
            // This overrides the height set by the designer's ClientSize.
            Height = 449;
            workbookName = app.ActiveWorkbook.Name;
            sheetName = app.ActiveSheet.Name;
            parser = configParser; //Set reference of the parent parser to the global variable
            // The dropdown must be filled before RestoreSelections, because restored table names
            // are matched against its items.
            LoadVariables(); //call the function that populates the table dropdown
            if (existingParameters != null) { //If a list of existing function parameters was passed in,
                // Restoring a table sets SelectedIndex, which refills listDetails and clears
                // selectedIndexes. Details can therefore only be restored when they come after
                // their table entry, as BuildFunction writes them.
                RestoreSelections(existingParameters); //set the form controls to the existing values
            } else { comboDatabase.SelectedIndex = 0; } //otherwise, just initialize the dropdown box
        }

        internal List<string> GetFunction() { //Getter method for the list of function parameters
            return functionParts;
        }

        private void button_Click(object sender, EventArgs e) { //Handle the button that was clicked
            string c = ((Control)sender).Tag.ToString();
            // Buttons are told apart by their Tag text, which the designer sets to the same
            // messages. Cancel also closes through its DialogResult.
            if (c.Equals(AnalyticsPanel.Messages[709])) { //Cancel button clicked
                Close();
            } else if (c.Equals(AnalyticsPanel.Messages[724])) { //Status button clicked
                ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1032], (string)((ConfigParser)parser).ExportStatus);
                request.Show();
            } else if (c.Equals(AnalyticsPanel.Messages[726])) { //OK button clicked
                BuildFunction();
            }
        }

        ///Populates the table dropdown with tables from the database
        ///and the worksheets listed for the workbook.
        internal void LoadVariables(){ 
            comboDatabase.Items.Clear();
            foreach (string name in ((ConfigParser)parser).Entries.Keys) { //add database tables
                // The cache entry is the default table used for column order, so it is not offered
                // as a choice.
                if (name == raldaDex.CacheKey) { continue; }
                comboDatabase.Items.Add(AnalyticsPanel.Messages[727] + name);
            }
            if (((ConfigParser)parser)._variables.ContainsKey(raldaDex.VariableKey)) { //If the selected id name exists,
                foreach (string name in ((List<string>)((ConfigParser)parser)._variables[raldaDex.VariableKey])) { //add its tables
                    comboDatabase.Items.Add(AnalyticsPanel.Messages[728] + name);
                }
            }
            Refresh();
        }

        private void BuildFunction(){ //Creates list of all selected items
            // With no column selected, DialogResult stays unset, so the dialog remains open and
            // functionParts is unchanged.
            if (listDetails.SelectedItems.Count == 0) { return; } //nothing to transfer without selected details
            functionParts = new List<string>(); //build a list of output strings
            //Transfer function/database name
            string selected = comboDatabase.Text;
            
            // The first entry keeps the full dropdown text, prefix included.
            functionParts.Add(AnalyticsPanel.Messages[1033] + selected);
            if (selected.StartsWith(AnalyticsPanel.Messages[727])) { //If the selected item in the dropdown box is a supertable
                functionParts.Add(AnalyticsPanel.Messages[730] + selected.Substring(
                    AnalyticsPanel.Messages[727].Length)); //add the supertable marker and its name to the string list
            }else if (selected.StartsWith(AnalyticsPanel.Messages[728])) { //If the selected item in the dropdown box is a table
                functionParts.Add(AnalyticsPanel.Messages[731] + selected.Substring(
                    AnalyticsPanel.Messages[728].Length)); //add the table marker and its name to the string list
            }
            //Transfer selected variables
            string name;
            foreach (object item in (listDetails.SelectedItems)){
                name = item.ToString();
                functionParts.Add(AnalyticsPanel.Messages[873] + name); //add the detail marker and its name to the string list
            }           

            if (checkDescending.Checked) { //is sort descending?
                functionParts.Add(AnalyticsPanel.Messages[1001]); //flag this field
            }
            if (checkUnique.Checked) { //unique only?
                functionParts.Add(AnalyticsPanel.Messages[1002]); //flag this field
            }
            //Transfer Where/Sort By fields
            functionParts.Add(AnalyticsPanel.Messages[1006] + comboWhere.Text); //Where Clause
            functionParts.Add(AnalyticsPanel.Messages[1007] + comboSortBy.Text); //Sort by field
            functionParts.Add(AnalyticsPanel.Messages[1034]);
            // Setting DialogResult closes the modal form, and the caller then reads GetFunction.
            DialogResult = DialogResult.OK; //Close the form with this result
        }

        private void RestoreSelections(List<string> existingParameters){ //form controls are set to the existing values
            selectedIndexes = new List<int>();
            foreach (string parameter in existingParameters) {
                // Prefixes are tested in this order, so a parameter matching several prefixes
                // takes the first branch.
                if (parameter.StartsWith(AnalyticsPanel.Messages[730], StringComparison.OrdinalIgnoreCase)) { //supertable
                    // Only the text after the first Messages[157] is kept, and the +1 skips
                    // exactly one character. If the separator is missing, IndexOf gives -1, so the
                    // whole parameter is used as the name.
                    string tableName = parameter.Substring(parameter.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (int i = 0; i < comboDatabase.Items.Count; i++) {
                        if (comboDatabase.Items[i].ToString() == AnalyticsPanel.Messages[727] + tableName) {
                            comboDatabase.SelectedIndex = i; break;
                        }
                    }
                } else if (parameter.StartsWith(AnalyticsPanel.Messages[731], StringComparison.OrdinalIgnoreCase)) { //table
                    string tableName = parameter.Substring(parameter.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (int i = 0; i < comboDatabase.Items.Count; i++) {
                        if (comboDatabase.Items[i].ToString() == AnalyticsPanel.Messages[728] + tableName) {
                            comboDatabase.SelectedIndex = i; break;
                        }
                    }
                } else if (parameter.StartsWith(AnalyticsPanel.Messages[873], StringComparison.OrdinalIgnoreCase)) { //details
                    string detail = parameter.Substring(parameter.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (int i = 0; i < listDetails.Items.Count; i++) {
                        string item = listDetails.Items[i].ToString();
                        if (item.Equals(detail)) { selectedIndexes.Add(i); break; }
                    }
                } else if (parameter.StartsWith(AnalyticsPanel.Messages[1006], StringComparison.OrdinalIgnoreCase)) { //where clause
                    string whereClause = parameter.Substring(parameter.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    comboWhere.Text = whereClause;
                } else if (parameter.StartsWith(AnalyticsPanel.Messages[1007], StringComparison.OrdinalIgnoreCase)) { //first sort field
                    string sortField = parameter.Substring(parameter.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    comboSortBy.Text = sortField;
                } else if (parameter.StartsWith(AnalyticsPanel.Messages[1001], StringComparison.OrdinalIgnoreCase)) { //descending?
                    checkDescending.Checked = true;
                } else if (parameter.StartsWith(AnalyticsPanel.Messages[1002], StringComparison.OrdinalIgnoreCase)) { //unique only?
                    checkUnique.Checked = true;
                } else if (parameter.StartsWith(AnalyticsPanel.Messages[65], StringComparison.OrdinalIgnoreCase)) { //command?
                    // Selections are applied only when a Messages[65] parameter is seen. Without
                    // one, the matched indexes are collected but nothing is highlighted.
                    foreach (int i in selectedIndexes) { //highlight all previously selected entries
                        listDetails.SetSelected(i, true);
                    }
                }
            }
            // After a restore, GetFunction returns an empty list rather than null until OK
            // rebuilds it.
            functionParts = new List<string>();
        }
        private ColumnParser LoadSheetTable(string sheetTitle) { //Builds a table from a worksheet of the active workbook
            foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in app.ActiveWorkbook.Worksheets) { //look through all the sheets
                // The name comparison is exact and case-sensitive, and the first matching sheet is
                // used.
                if (sheet.Name == sheetTitle) { //if the name passed in is a sheet,
                    Microsoft.Office.Interop.Excel.Range range = sheet.UsedRange; //get the used range
                    dynamic values = range.get_Value(System.Reflection.Missing.Value); //copy the table into an array
                    // A one-cell range returns a scalar rather than an array, and an empty range
                    // returns null.
                    if (values == null || !values.GetType().IsArray) { //an empty sheet or a single cell holds no table
                        return null;
                    }
                    ColumnParser table = new ColumnParser(values, true); //create a table from that array
                    return table;
                }
            }
            return null;
        }
        private void comboDatabase_SelectedIndexChanged(object sender, EventArgs e) { //change columns when the selected table is updated
            ColumnParser defaultTable = ((ConfigParser)parser).Entries[raldaDex.CacheKey]; //the default table
            listDetails.Items.Clear(); //remove all old column names
            Dictionary<int, string> defaultHeaders = defaultTable.GetHeaders();
            string selected = comboDatabase.Text;
            ColumnParser table = null;
            Dictionary<int, string> headers;
            if (selected.StartsWith(AnalyticsPanel.Messages[727])) { //they specified a supertable
                table = ((ConfigParser)parser).Entries[selected
                    .Substring(AnalyticsPanel.Messages[727].Length)]; //get the specified table
            } else if (selected.StartsWith(AnalyticsPanel.Messages[728])) { //if it is a worksheet table
                table = LoadSheetTable(selected
                        .Substring(AnalyticsPanel.Messages[728].Length)); //extract the table name and create a new table
            }
            // With no matching table, the column list stays empty, so OK returns early because
            // nothing is selected.
            if (table == null) { return; }
            headers = table.GetHeaders(); //and get the headers

            // Columns follow the default table's order, and only headers present in both tables
            // are listed. For example, default {A,B,C} and selected {C,A} gives A, C.
            foreach (int i in defaultHeaders.Keys) { //go through the default headers
                foreach (int j in headers.Keys) { //and also go through this table's headers
                    if (defaultHeaders[i] == headers[j]) { //if the table holds this header,
                        listDetails.Items.Add(defaultHeaders[i]); //add it to the end of the list
                        break;
                    }
                }
            }
            // Stored indexes point into the previous column list and are meaningless after the
            // refill.
            selectedIndexes.Clear(); //clear the indexes of the selected columns
            listDetails.Refresh();
        }

        private void listDetails_DrawItem(object sender, DrawItemEventArgs e) { //draws the items of the list
            // Index is -1 when the control is drawn with no items.
            if (e.Index < 0) { return; }

            if((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
                // Clearing the Selected flag makes DrawBackground paint the yellow BackColor
                // instead of the system highlight. Text is always drawn black.
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, 
                    e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);//reformat the event e with new values
            }
            e.DrawBackground(); //draw the background to clear any previous highlights
            string text = listDetails.Items[e.Index].ToString(); //get current column name
            e.Graphics.DrawString(text, e.Font, Brushes.Black, (RectangleF)e.Bounds,
                StringFormat.GenericDefault);
            e.DrawFocusRectangle(); //select/unselect the item
        }

        private void comboDatabase_DropDown(object sender, EventArgs e) { //adjust width to largest item when box clicked
            ComboBox box = sender as ComboBox; //get a reference of this dropdown list
            int width = box.DropDownWidth; //set the default width of the dropdown
            Graphics graphics = box.CreateGraphics(); //allow measuring the text
            Font font = (Font)box.Font;
            int newWidth = width;
            // The scroll bar appears only when there are more items than MaxDropDownItems. For
            // example, a 180 px item plus a 17 px bar needs 197 px.
            int scrollBarWidth = (box.Items.Count > box.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0; //calculate the thickness of the scroll bar, if shown
            foreach (string item in box.Items) { //loop through all items,
                newWidth = (int)graphics.MeasureString(item, font).Width //measuring which one is widest 
                + scrollBarWidth; //add the thickness of the scroll bar, if applicable
                // The width only grows and never drops below the current DropDownWidth.
                if (width < newWidth) {
                    width = newWidth;
                }
            }
            box.DropDownWidth = width; //adjust the width
        }

        private void ExportOptionsForm_Shown(object sender, EventArgs e) {
        }
    }
}
