/*
 * Reads step settings from Pane.StepSettings, a name-to-object dictionary, and converts them into
 * strings, lists, integers and dates used to fill Windows Forms controls and to compute a start
 * and an end date. The GetSetting family accepts a string, a List<string> or another object and
 * reduces it to one shape, giving raldaDex.g[325] when a name is absent. The Load helpers build on
 * GetSetting and change a control only when the setting is non-empty. GetSheetTable and
 * GetSheetValues read the used range of a sheet in the active Excel workbook through Excel-DNA.
 * GetStartDate and GetEndDate pick, in order, a fixed date, a named period computed from the UTC
 * date, or a relative date.
 */
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia.quameMex
{
    partial class Connector
    {
        //BEGIN: CODE BLOCK 01.0

        private aeTable GetSheetTable(string sheetName)
        {
            // Walks the sheets of the active workbook in the Excel instance hosting the add-in;
            // the first sheet whose name matches ignoring case wins, and when no sheet matches the
            // method returns null.
            foreach (Excel.Worksheet sheet in ((Excel.Application)ExcelDnaUtil.Application).ActiveWorkbook.Worksheets)
            {
                if (sheet.Name.ToUpper() == sheetName.ToUpper())
                {
                    // UsedRange.Value is an object[,] for a multi-cell range, a single value for
                    // one cell and null for an empty sheet, so only the array case becomes an
                    // aeTable and the rest return null.
                    var values = sheet.UsedRange.Value;
                    if (values == null || !values.GetType().IsArray)
                    {
                        return null;
                    }
                    else
                    {
                        return new aeTable((object[,])values, true);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the values of the table's ColumnNames dictionary in its enumeration order; a
        /// null or empty sheet name, a missing sheet, or a sheet with fewer than two used cells all
        /// yield an empty list rather than null.
        /// </summary>
        internal List<String> GetSheetValues(string sheetName)
        {
            List<string> result = new List<string>();

            aeTable table = null;

            if (!String.IsNullOrEmpty(sheetName))
            {
                table = GetSheetTable(sheetName);
            }

            if (table != null)
            {
                foreach (string value in table.ColumnNames.Values)
                {
                    result.Add(value);
                }
            }
            return result;
        }

        /// <summary>
        /// Works like GetSettingList but is stricter: a value that is neither a string nor a
        /// List&lt;string&gt; yields an empty list instead of its ToString text. A stored list is
        /// returned by reference, so changing the result changes the setting itself.
        /// </summary>
        private List<string> GetSettingStrings(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];
                if (value.GetType() == typeof(string))
                {
                    return new List<string> { (string)value };
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    return (List<string>)value;
                }
                else
                {
                    return new List<string>();
                }
            }
            else
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// When text starts with raldaDex.g[170] and ends with raldaDex.g[171], exactly one
        /// character is dropped from each end and the rest is wrapped in braces, so a
        /// five-character text keeps its three middle characters; any other text is returned
        /// unchanged.
        /// </summary>
        internal string ToBraces(string text)
        {
            if (text.StartsWith(raldaDex.g[170]) && text.EndsWith(raldaDex.g[171]))
            {
                return "{" + text.Substring(1, text.Length - 2) + "}";
            }

            return text;
        }

        /// <summary>
        /// Performs the same rewrite as ToBraces, but uses the markers raldaDex.g[218] and
        /// raldaDex.g[220] and outputs square brackets; LoadTextBox applies it to every text it
        /// loads.
        /// </summary>
        internal string ToBrackets(string text)
        {
            if (text.StartsWith(raldaDex.g[218]) && text.EndsWith(raldaDex.g[220]))
            {
                return "[" + text.Substring(1, text.Length - 2) + "]";
            }

            return text;
        }

        /// <summary>
        /// Only ever checks the box; an empty or missing setting leaves the box in whatever state
        /// it already had, so a reused form must be reset by its caller.
        /// </summary>
        internal void LoadCheckBox(string settingName, CheckBox checkBox)
        {
            if (!String.IsNullOrEmpty(GetSetting(settingName)))
            {
                checkBox.Checked = true;
            }
        }

        internal void LoadComboText(string settingName, ComboBox cb)
        {
            if (!String.IsNullOrEmpty(GetSetting(settingName)))
            {
                // GetSetting is called twice here and in the other Load helpers; each call repeats
                // the lookup and gives the same text as long as StepSettings is not changed in
                // between.
                cb.Text = GetSetting(settingName);
            }
        }

        internal void LoadComboSelection(string settingName, ComboBox cb)
        {
            // Selects the first item whose key equals the setting. Every item must be a
            // KeyValuePair<string, string>, because the cast throws for any other item type; when
            // no key matches, the current selection is kept.
            string key = GetSetting(settingName);
            if (!String.IsNullOrEmpty(key))
            {
                for (int i = 0; i < cb.Items.Count; i++)
                {
                    if (((KeyValuePair<string, string>)cb.Items[i]).Key == key)
                    {
                        cb.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        internal void LoadDatePicker(string settingName, DateTimePicker picker, string format)
        {
            // Falls back to the local current time when the setting is empty or does not match
            // format exactly under the invariant culture, whereas GetStartDate and GetEndDate work
            // from the UTC date.
            DateTime date = DateTime.Now;
            if (!String.IsNullOrEmpty(GetSetting(settingName)))
            {
                if (!DateTime.TryParseExact(GetSetting(settingName), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    date = DateTime.Now;
                }
            }
            picker.Value = date;
        }

        internal void LoadRadioButtons(string settingName, RadioButton matchButton, RadioButton otherButton)
        {
            if (!String.IsNullOrEmpty(GetSetting(settingName)))
            {
                // Only a value equal to raldaDex.g[175] selects matchButton; any other non-empty
                // value, and an empty one, select otherButton, so one of the two is checked by
                // every call.
                if (GetSetting(settingName) == raldaDex.g[175])
                {
                    matchButton.Checked = true;
                }
                else
                {
                    otherButton.Checked = true;
                }
            }
            else
            {
                otherButton.Checked = true;
            }
        }

        internal void LoadTextBox(string settingName, TextBox textBox)
        {
            if (!String.IsNullOrEmpty(GetSetting(settingName)))
            {
                // The stored text passes through ToBrackets before display, so a value framed by
                // raldaDex.g[218] and raldaDex.g[220] is shown in square brackets.
                textBox.Text = ToBrackets(GetSetting(settingName));
            }
        }

        internal void LoadCheckedCombo(string settingName, CheckBox checkBox, ComboBox comboBox)
        {
            // Checks the box and fills the combo text together, so the box state shows whether the
            // combo value came from a setting; nothing is cleared when the setting is empty.
            if (!String.IsNullOrEmpty(GetSetting(settingName)))
            {
                checkBox.Checked = true;
                comboBox.Text = GetSetting(settingName);
            }
        }

        internal void LoadCheckedRadioText(string settingName, CheckBox checkBox, RadioButton radioButton, TextBox tb)
        {
            // A single setting drives all three controls; the radio button is checked here, but
            // its siblings are not explicitly unchecked by this method.
            if (!String.IsNullOrEmpty(GetSetting(settingName)))
            {
                checkBox.Checked = true;
                radioButton.Checked = true;
                tb.Text = GetSetting(settingName);
            }
        }


        /// <summary>
        /// Keeps only the settings whose names start with ae and discards the rest. A new
        /// dictionary is built and then swapped in, because removing keys from StepSettings while
        /// enumerating its Keys would throw InvalidOperationException. A null StepSettings is left
        /// as it is.
        /// </summary>
        internal void KeepPrefixedSettings()
        {
            if (Pane.StepSettings != null)
            {
                Dictionary<string, object> filtered = new Dictionary<string, object>();
                foreach (string name in Pane.StepSettings.Keys)
                {
                    if (name.StartsWith(ae))
                    {
                        filtered.Add(name, Pane.StepSettings[name]);
                    }
                }

                // Replaces the dictionary reference, so any code still holding the previous
                // dictionary keeps seeing the removed entries.
                Pane.StepSettings = filtered;
            }
        }

        /// <summary>
        /// Reduces a stored value to one string: a string is returned as is, a List&lt;string&gt;
        /// gives its first element, and anything else gives its ToString text. A missing name and
        /// an empty list both give raldaDex.g[325]. Stored values must be non-null, since GetType
        /// is called on them.
        /// </summary>
        internal string GetSetting(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];
                if (value.GetType() == typeof(string))
                {
                    return (string)value;
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    if (((List<string>)value).Count > 0)
                    {
                        return ((List<string>)value)[0];
                    }

                    return raldaDex.g[325];
                }
                else
                {
                    return value.ToString();
                }
            }
            else
            {
                return raldaDex.g[325];
            }
        }

        /// <summary>
        /// Matches GetSetting(name) except that a stored DateTime is formatted with dateFormat in
        /// the current culture instead of its default ToString; GetStartDate and GetEndDate read
        /// their relative date through this overload.
        /// </summary>
        internal string GetSetting(string name, string dateFormat)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];
                if (value.GetType() == typeof(string))
                {
                    return (string)value;
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    if (((List<string>)value).Count > 0)
                    {
                        return ((List<string>)value)[0];
                    }

                    return raldaDex.g[325];
                }
                else if (value.GetType() == typeof(DateTime))
                {
                    return ((DateTime)value).ToString(dateFormat);
                }
                else
                {
                    return value.ToString();
                }
            }
            else
            {
                return raldaDex.g[325];
            }
        }

        /// <summary>
        /// Wraps a single string, or any other value's ToString text, in a one-element list, and
        /// returns a stored List&lt;string&gt; itself rather than a copy; a missing name gives a
        /// new empty list.
        /// </summary>
        internal List<string> GetSettingList(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];
                if (value.GetType() == typeof(string))
                {
                    return new List<string> { (string)value };
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    return (List<string>)value;
                }
                else
                {
                    return new List<string> { value.ToString() };
                }
            }
            else
            {
                return new List<string>();
            }
        }

        internal bool HasSetting(string name)
        {
            // True whenever the name is present, even if its value would read as empty through
            // GetSetting.
            if (Pane.StepSettings.ContainsKey(name))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses a string with Int32.TryParse, takes the first list element that parses, and
        /// returns a boxed int directly. Unparsable text, a list with no parsable element, a
        /// missing name and any other type, such as long or double, all give 0. Example: a list of
        /// x, 12, 7 yields 12.
        /// </summary>
        internal int GetSettingInt(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];
                if (value.GetType() == typeof(string))
                {
                    int number = 0;
                    if (Int32.TryParse((string)value, out number))
                    {
                        return number;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    foreach (string str in (List<string>)value)
                    {
                        int number = 0;
                        if (Int32.TryParse(str, out number))
                        {
                            return number;
                        }
                    }
                    return 0;
                }
                else if (value.GetType() == typeof(int))
                {
                    return (int)value;
                }
            }

            return 0;
        }

        //END: CODE BLOCK 01.0


        //BEGIN: CODE BLOCK 01.1
        private int DaysSince(DateTime dt, DayOfWeek startDay)
        {
            // Counts the days back from the most recent startDay to dt, giving a value from 0 to
            // 6. Adding 7 keeps the dividend non-negative, since the C# % operator keeps the sign
            // of its left operand. Example: dt on Tuesday (2) with startDay Saturday (6) gives (2
            // - 6 + 7) % 7 = 3.
            return ((int)dt.DayOfWeek - (int)startDay + 7) % 7;
        }

        /// <summary>
        /// Precedence runs as follows: a fixed date is returned as stored without reformatting,
        /// then a named period is computed from today's UTC date, then the relative date is used. A
        /// period value that matches none of the labels returns raldaDex.g[325] and never falls
        /// back to the relative date, because the branches form an else-if chain.
        /// </summary>
        private String GetStartDate(string dateFormat)
        {
            // The base day is the UTC calendar date, so near midnight it can differ from the local
            // date that LoadDatePicker uses.
            DateTime date = DateTime.UtcNow;
            DateTime today = date.Date;
            String fixedDate = GetSetting(raldaDex.g[949]);
            String period = GetSetting(raldaDex.g[950]);
            String relativeDate = GetSetting(raldaDex.g[951], dateFormat);
            // GetEndDate has no matching second key and reads its relative date only from
            // raldaDex.g[957].
            if (String.IsNullOrEmpty(relativeDate))
            {
                //Try to get line-level period
                relativeDate = GetSetting(raldaDex.g[952], dateFormat);
            }

            if (!String.IsNullOrEmpty(fixedDate))
            {
                return fixedDate;
            }
            else if (!String.IsNullOrEmpty(period))
            {
                DateTime baseDate = today;
                // Labels are compared ordinally; some branches use Equals and others StartsWith,
                // and the first match wins, so a new label must not begin with a prefix that an
                // earlier branch tests.
                if (period.Equals(raldaDex.g[423], StringComparison.Ordinal))
                {
                    return baseDate.ToString(dateFormat);//Today
                }
                else if (period.Equals(raldaDex.g[424], StringComparison.Ordinal))
                {
                    date = baseDate.AddDays(-1);
                    return date.ToString(dateFormat);//Yesterday
                }
                else if (period.Equals(raldaDex.g[425], StringComparison.Ordinal))
                {
                    //This week (from Sunday)
                    int offset23 = 0 - (int)baseDate.DayOfWeek;
                    // Subtracting DayOfWeek (Sunday is 0) lands on the Sunday of the current week;
                    // on a Wednesday the offset is -3.
                    date = baseDate.AddDays(offset23);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[426], StringComparison.Ordinal))
                {
                    //This week (from Monday)
                    int offset23 = 1 - (int)baseDate.DayOfWeek;
                    // The offset 1 - DayOfWeek lands on Monday, but on a Sunday it would be +1,
                    // the next day, so 7 is subtracted to reach the Monday six days earlier.
                    // Wednesday gives -2.
                    if (offset23 > 0) offset23 -= 7;
                    date = baseDate.AddDays(offset23);
                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[427], StringComparison.Ordinal))
                {
                    //This month
                    int offset23 = 1 - baseDate.Day;
                    // Example: the 15th gives an offset of -14, which is the 1st of the same
                    // month.
                    date = baseDate.AddDays(offset23);
                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[428], StringComparison.Ordinal))
                {
                    //This quarter
                    int currentMonth = baseDate.Month;
                    // Quarters start in January, April, July and October; August (8) fails the
                    // first two tests and gives July 1.
                    if (currentMonth < 4)
                    {
                        date = new DateTime(baseDate.Year, 1, 1);
                    }
                    else if (currentMonth < 7)
                    {
                        date = new DateTime(baseDate.Year, 4, 1);
                    }
                    else if (currentMonth < 10)
                    {
                        date = new DateTime(baseDate.Year, 7, 1);
                    }
                    else
                    {
                        date = new DateTime(baseDate.Year, 10, 1);
                    }

                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[429], StringComparison.Ordinal))
                {
                    //This year
                    date = new DateTime(baseDate.Year, 1, 1);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[430], StringComparison.Ordinal))
                {
                    //Last week (from Sunday)
                    int offset23 = 0 - (int)baseDate.DayOfWeek;
                    // Goes one week before the current week's Sunday: on a Wednesday the shift is
                    // -3 - 7 = -10 days.
                    date = baseDate.AddDays(offset23 - 7);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[431], StringComparison.Ordinal))
                {
                    //Last week (from Monday)
                    int offset23 = 1 - (int)baseDate.DayOfWeek;
                    // Applies the same Sunday correction as the current-week Monday case before
                    // stepping back seven days, so on a Sunday the result is the Monday 13 days
                    // earlier.
                    if (offset23 > 0) offset23 -= 7;
                    date = baseDate.AddDays(offset23 - 7);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[432], StringComparison.Ordinal))
                {
                    //Last month
                    int offset23 = 1 - baseDate.Day;
                    // Moving to the 1st before going back a month avoids day-of-month clamping in
                    // AddMonths: March 31 becomes March 1 and then February 1.
                    date = baseDate.AddDays(offset23);
                    date = date.AddMonths(-1);
                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[433], StringComparison.Ordinal))
                {
                    //Last quarter
                    int currentMonth = baseDate.Month;
                    // In the first quarter, the previous quarter begins October 1 of the prior
                    // year; February gives October 1 of last year.
                    if (currentMonth < 4)
                    {
                        date = new DateTime(baseDate.Year - 1, 10, 1);
                    }
                    else if (currentMonth < 7)
                    {
                        date = new DateTime(baseDate.Year, 1, 1);
                    }
                    else if (currentMonth < 10)
                    {
                        date = new DateTime(baseDate.Year, 4, 1);
                    }
                    else
                    {
                        date = new DateTime(baseDate.Year, 7, 1);
                    }
                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[434], StringComparison.Ordinal))
                {
                    //Last year
                    date = new DateTime(baseDate.Year - 1, 1, 1);
                    return date.ToString(dateFormat);
                }
            }
            else if (!String.IsNullOrEmpty(relativeDate))
            {
                //Last 30 days
                if (relativeDate.Contains(raldaDex.g[190]))
                {
                    // Only a relative date that contains this marker is rewritten by ReadCellReference. Any
                    // other value is returned as stored.
                    return ReadCellReference(relativeDate, raldaDex.g[953]);
                }
                else
                {
                    // Any other relative date text, including one formatted from a stored
                    // DateTime, is returned without further change.
                    return relativeDate;
                }
            }

            // Reached when all three settings are missing or empty, or when the period matched no
            // label.
            return raldaDex.g[325];
        }

        /// <summary>
        /// Follows GetStartDate's precedence of fixed date, then period, then relative date, and
        /// returns the last day of each named period instead of the first.
        /// </summary>
        private String GetEndDate(string dateFormat)
        {
            DateTime date = DateTime.UtcNow;
            DateTime today = date.Date;
            String fixedDate = GetSetting(raldaDex.g[954]);
            String period = GetSetting(raldaDex.g[955]);
            String relativeDate = GetSetting(raldaDex.g[957], dateFormat);

            if (!String.IsNullOrEmpty(fixedDate))
            {
                return fixedDate;
            }
            else if (!String.IsNullOrEmpty(period))
            {
                DateTime baseDate = today;
                if (period.Equals(raldaDex.g[423], StringComparison.Ordinal))
                {
                    return baseDate.ToString(dateFormat);//Today
                }
                else if (period.Equals(raldaDex.g[424], StringComparison.Ordinal))
                {
                    //Yesterday
                    date = baseDate.AddDays(-1);
                    return date.ToString(dateFormat);//Yesterday
                }
                else if (period.Equals(raldaDex.g[3016], StringComparison.Ordinal))
                {
                    //Last 3 days
                    date = baseDate.AddDays(-4);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[425], StringComparison.Ordinal))
                {
                    //This week (from Sunday)
                    int offset23 = 6 - (int)baseDate.DayOfWeek;
                    // Saturday ends a Sunday-based week: on a Wednesday 6 - 3 = 3 days ahead, and
                    // on a Saturday the offset is 0.
                    if (offset23 < 0) offset23 += 7;
                    date = baseDate.AddDays(offset23);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[426], StringComparison.Ordinal))
                {
                    //This week (from Monday)
                    int offset23 = 0 - (int)baseDate.DayOfWeek;
                    // Sunday ends a Monday-based week: Wednesday gives -3, corrected to +4, while
                    // Sunday itself gives 0, so today is the end.
                    if (offset23 < 0) offset23 += 7;
                    date = baseDate.AddDays(offset23);
                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[427], StringComparison.Ordinal))
                {
                    //This month
                    date = new DateTime(baseDate.Year, baseDate.Month, 1);
                    // Going to the 1st, forward one month and back one day gives the true last day
                    // even in February: February 2024 gives March 1 and then February 29.
                    date = date.AddMonths(1);
                    date = date.AddDays(-1);
                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[428], StringComparison.Ordinal))
                {
                    //This quarter
                    int currentMonth = baseDate.Month;
                    // Quarter ends are fixed calendar dates; May (5) gives June 30.
                    if (currentMonth < 4)
                    {
                        date = new DateTime(baseDate.Year, 3, 31);
                    }
                    else if (currentMonth < 7)
                    {
                        date = new DateTime(baseDate.Year, 6, 30);
                    }
                    else if (currentMonth < 10)
                    {
                        date = new DateTime(baseDate.Year, 9, 30);
                    }
                    else
                    {
                        date = new DateTime(baseDate.Year, 12, 31);
                    }

                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[429], StringComparison.Ordinal))
                {
                    //This year
                    date = new DateTime(baseDate.Year, 12, 31);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[430], StringComparison.Ordinal))
                {
                    //Last week (from Sunday)
                    int offset23 = (int)baseDate.DayOfWeek - 0;
                    // Stepping back DayOfWeek + 1 days reaches the Saturday before the current
                    // Sunday-based week; on a Wednesday that is 4 days back.
                    offset23 += 1;
                    date = baseDate.AddDays(-offset23);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[431], StringComparison.Ordinal))
                {
                    //Last week (from Monday)
                    int offset23 = (int)baseDate.DayOfWeek - 0;
                    // Stepping back DayOfWeek days reaches the Sunday that closed last
                    // Monday-based week; on a Sunday the offset 0 would mean today, so 7 is used
                    // instead.
                    if (offset23 == 0) offset23 = 7;
                    date = baseDate.AddDays(-offset23);
                    return date.ToString(dateFormat);
                }
                else if (period.Equals(raldaDex.g[432], StringComparison.Ordinal))
                {
                    //Last month
                    date = new DateTime(baseDate.Year, baseDate.Month, 1);
                    // The day before the 1st of this month is the last day of the previous month,
                    // whatever that month's length.
                    date = date.AddDays(-1);
                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[433], StringComparison.Ordinal))
                {
                    //Last quarter
                    int currentMonth = baseDate.Month;
                    // From January to March, the previous quarter ended December 31 of the prior
                    // year.
                    if (currentMonth < 4)
                    {
                        date = new DateTime(baseDate.Year - 1, 12, 31);
                    }
                    else if (currentMonth < 7)
                    {
                        date = new DateTime(baseDate.Year, 3, 31);
                    }
                    else if (currentMonth < 10)
                    {
                        date = new DateTime(baseDate.Year, 6, 30);
                    }
                    else
                    {
                        date = new DateTime(baseDate.Year, 9, 30);
                    }
                    return date.ToString(dateFormat);
                }
                else if (period.StartsWith(raldaDex.g[434], StringComparison.Ordinal))
                {
                    //Last year
                    date = new DateTime(baseDate.Year - 1, 12, 31);
                    return date.ToString(dateFormat);
                }
            }
            else if (!String.IsNullOrEmpty(relativeDate))
            {
                //Last 30 days
                if (relativeDate.Contains(raldaDex.g[190]))
                {
                    // As in GetStartDate, a relative date containing raldaDex.g[190] is passed to
                    // ReadCellReference together with raldaDex.g[953], and that result is
                    // returned.
                    return ReadCellReference(relativeDate, raldaDex.g[953]);
                }
                else
                {
                    return relativeDate;
                }
            }

            // The same fallback as GetStartDate, used when no fixed date, recognised period or
            // relative date applies.
            return raldaDex.g[325];
        }

        //END: CODE BLOCK 01.1
    }
}
