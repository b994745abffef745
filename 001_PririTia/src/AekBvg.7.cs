/*
 * Runs table operations for AekBvg against the aeTable stored in Ae3kJ6vk under the "ᴁ Current
 * Table" key, creating an empty one on first use. Each async method reads its settings by key
 * through Aex0yKK, Aeqv5vY, AeQ4qq3x, AeJGzB and AeJj6g3v. It then resolves column names or
 * positions against the table's headers in AeJVy7y and hands the work to an aeTable method. A
 * method fails by returning a message string; a non-empty AeVyvb on a returned table is passed
 * back as that message, and null means no message. Five of the six return null at once when the
 * current table's AekJbq is 0. Most store the returned table as current only on success, but
 * Ae6xQZx and Ae9x9x0w7b store their table whatever message comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AekBvg
    {

        /// <summary>
        /// Reads file, sheet and columns and passes them to the current table's Aeqy5vZ. When path
        /// is set, each column name is prefixed, so path "Data" and column "Total" become "Data" +
        /// raldaDex.AekvV7k + "Total".
        /// </summary>
        private async Task<string> Ae7x4x3wv(string p, CancellationTokenSource cts)
        {
            // The current table is created lazily, so the indexer read below never throws
            // KeyNotFoundException; every method in this class starts the same way.
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable tab = Ae3kJ6vk["ᴁ Current Table"];

            // An AekJbq of zero ends the step with null and no message, and the table is left as
            // it is.
            if (tab.AekJbq == 0)
            {
                return null;
            }

            var path = Aex0yKK("path");
            var file = Aex0yKK("file");
            var sheet = Aex0yKK("sheet");
            var columns = Aeqv5vY("columns");

            // Cancellation is checked only once here, after the settings are read and before
            // Aeqy5vZ runs; a later cancel can only be seen by Aeqy5vZ, which receives cts.
            // Task.Yield makes the method finish asynchronously before it returns the "Canceled"
            // message.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return "Canceled";
            }

            if (!string.IsNullOrEmpty(path))
            {
                var list = new List<string>();
                foreach (var s in columns)
                {
                    list.Add(path + raldaDex.AekvV7k + s);
                }
                // A non-empty AeVyvb on the returned table carries its error, and the current
                // table is then kept; only an empty one lets the result replace it.
                aeTable result = await tab.Aeqy5vZ(file, sheet, list, cts);
                if (string.IsNullOrEmpty(result.AeVyvb))
                {
                    Ae3kJ6vk["ᴁ Current Table"] = result;
                }
                else
                {
                    return result.AeVyvb;
                }
            }
            else
            {
                // Without a path the column names go to Aeqy5vZ unchanged.
                aeTable result = await tab.Aeqy5vZ(file, sheet, columns, cts);
                if (string.IsNullOrEmpty(result.AeVyvb))
                {
                    Ae3kJ6vk["ᴁ Current Table"] = result;
                }
                else
                {
                    return result.AeVyvb;
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves the listed columns to positions and passes them to the current table's AeqV0kB,
        /// with a character to ignore, two case flags and a value. Unlike the other steps it has no
        /// AekJbq check, so it also runs on an empty table, where any lookup by name fails with an
        /// Out_of_Range_Column message.
        /// </summary>
        private async Task<string> AexyQZ(string p, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable table = Ae3kJ6vk["ᴁ Current Table"];
            string err = null;
            int columnCount = table.AeJVy7y.Count;
            var headers = table.AeJVy7y;

            bool byIndex = AeQ4qq3x("index");
            bool ignoreCase = AeQ4qq3x("ignorecase");
            bool ignoreCharCase = AeQ4qq3x("ignorecharcase");
            string value = Aex0yKK("value");
            string s = Aex0yKK("ignorechar");

            // The ignorechar setting holds a display label, compared without regard to case. Known
            // labels become the character they name, the dash label takes the emdash setting's
            // text, the double quote and line feed labels take AeczKj and AekQaT, "(Ignore None)"
            // becomes the empty string, and any other text is used as given.
            if (s.Equals("- (Dash)", StringComparison.OrdinalIgnoreCase))
            {
                s = Aex0yKK("emdash");
            }
            else if (s.Equals("(Ignore None)", StringComparison.OrdinalIgnoreCase))
            {
                s = string.Empty;
            }
            else if (s.Equals("(Space)", StringComparison.OrdinalIgnoreCase))
            {
                s = " ";
            }
            else if (s.Equals("(Comma)", StringComparison.OrdinalIgnoreCase))
            {
                s = ",";
            }
            else if (s.Equals("(Tab)", StringComparison.OrdinalIgnoreCase))
            {
                s = "\t";
            }
            else if (s.Equals("(Double Quote)", StringComparison.OrdinalIgnoreCase))
            {
                s = AeczKj;
            }
            else if (s.Equals("(Newline)", StringComparison.OrdinalIgnoreCase))
            {
                s = "\n";
            }
            else if (s.Equals("(Line Feed)", StringComparison.OrdinalIgnoreCase))
            {
                s = AekQaT;
            }

            var columns = Aeqv5vY("columns");

            // A null or empty list is rejected before any lookup. Every later entry either adds an
            // index or returns a message, so AeqV0kB always gets at least one index.
            if (columns == null || columns.Count == 0)
            {
                return "No columns specified";
            }

            List<int> indexes = new List<int>();

            // Each entry may carry a label after a space. In index mode only the text before the
            // first space goes to raldaDex.AeJgjW, and in name mode only the text after it is
            // matched, so "B Amount" yields "B" here and "Amount" below.
            if (byIndex)
            {
                foreach (var str in columns)
                {
                    string cs = str;
                    if (cs.Contains(' '))
                    {
                        cs = cs.Substring(0, cs.IndexOf(' '));
                    }
                    int index = raldaDex.AeJgjW(cs);
                    // The position is compared with the header count, and the message quotes the
                    // whole entry, label included, after raldaDex.AekvV7k.
                    if (index >= columnCount)
                    {
                        return "Out_of_Range_Column: " + raldaDex.AekvV7k + str;
                    }
                    indexes.Add(index);
                }
            }
            else
            {
                foreach (var str in columns)
                {
                    string cs = str;
                    if (cs.Contains(' '))
                    {
                        cs = cs.Substring(cs.IndexOf(' ') + 1);
                    }
                    bool found = false;
                    // Names match on their lowercase forms and the first matching header wins, so
                    // duplicate headers resolve to the leftmost. An unmatched name stops the step
                    // before AeqV0kB runs, and the message quotes the stripped name.
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (cs.ToLower() == headers[i].ToLower())
                        {
                            indexes.Add(i);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        return "Out_of_Range_Column: " + raldaDex.AekvV7k + cs;
                    }
                }
            }

            // err is never assigned on this path, so a successful call returns null.
            aeTable result = await table.AeqV0kB(indexes, s, ignoreCase, ignoreCharCase, value, cts);
            if (string.IsNullOrEmpty(result.AeVyvb))
            {
                Ae3kJ6vk["ᴁ Current Table"] = result;
            }
            else
            {
                return result.AeVyvb;
            }
            return err;
        }

        /// <summary>
        /// Works the current table against a second table on one column from each side by calling
        /// Ae7q3y8vX on the current table. The call gets the other table, both column positions,
        /// the types list, two matching flags and three AejbqX options. The current table object
        /// itself is passed in and written back under the same key, so whatever Ae7q3y8vX changes
        /// stays even when a message is returned.
        /// </summary>
        private async Task<string> Ae6xQZx(string p, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = Ae3kJ6vk["ᴁ Current Table"];

            if (table.AekJbq == 0)
            {
                return null;
            }
            string tableName = Aex0yKK("tablename");

            // Both names go through Ae8vV6k before use. A withtable value wins and is loaded
            // through AejV9w9q.Aeg7gz; tablename is used only when withtable is empty, as a key
            // into Ae3kJ6vk.
            tableName = await Ae8vV6k(tableName, cts);

            string withTable = Aex0yKK("withtable");

            withTable = await Ae8vV6k(withTable, cts);

            aeTable other = null;
            if (!string.IsNullOrEmpty(withTable))
            {
                other = await AejV9w9q.Aeg7gz(withTable, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                // A tablename missing from Ae3kJ6vk gets its own message. With both names empty,
                // or when Aeg7gz yields null, other stays null and the step stops just below.
                if (!Ae3kJ6vk.TryGetValue(tableName, out other))
                {
                    return "Table is not valid";
                }
            }
            if (other == null)
            {
                return "No Left table";
            }

            var types = Aeqv5vY("types");

            var leftName = Aex0yKK("leftcolumnname");

            int leftIndex = -1;
            // An explicit leftcolumnindex, when AeJj6g3v reports it, takes precedence over the
            // name. The name lookup compares AeKz7w7y(i) exactly, with case, and keeps the first
            // match.
            if (AeJj6g3v("leftcolumnindex"))
            {
                leftIndex = AeJGzB("leftcolumnindex");
            }
            else if (!string.IsNullOrEmpty(leftName))
            {
                int count = table.AeJVy7y.Count;
                for (int i = 0; i < count; i++)
                {
                    if (table.AeKz7w7y(i) == leftName)
                    {
                        leftIndex = i;
                        break;
                    }
                }
            }

            // -1 here means that neither the index setting nor the name produced a column.
            if (leftIndex == -1)
            {
                return "Left column not Found";
            }

            var rightName = Aex0yKK("rightcolumnname");
            int rightIndex = -1;
            // The right column is found the same way, but against the other table's headers.
            if (AeJj6g3v("rightcolumnindex"))
            {
                rightIndex = AeJGzB("rightcolumnindex");
            }
            else if (!string.IsNullOrEmpty(rightName))
            {
                int count = other.AeJVy7y.Count;
                for (int i = 0; i < count; i++)
                {
                    if (other.AeKz7w7y(i) == rightName)
                    {
                        rightIndex = i;
                        break;
                    }
                }
            }

            if (rightIndex == -1)
            {
                return "Right column not Found";
            }

            bool IgnoreCase = AeQ4qq3x("ignorecase");
            bool Nullmatch = AeQ4qq3x("nullmatchnull");


            AekBvg.AejbqX keepLeft = AeJ9qz0y(Aex0yKK("keepleft"));
            AekBvg.AejbqX keepRight = AeJ9qz0y(Aex0yKK("keepright"));
            AekBvg.AejbqX keepMatch = AeJ9qz0y(Aex0yKK("keepmatch"));

            string error = null;

            // AeX9qxY gives a type code for each column, and two positive codes must agree. If
            // either code is zero or negative, Ae7q3y8vX is skipped and the step returns null with
            // the table unchanged: codes 3 and 3 proceed, 3 and 2 give the type message, and 0 and
            // 3 do nothing.
            int leftType = table.AeX9qxY(leftIndex);

            int rightType = other.AeX9qxY(rightIndex);

            if (leftType > 0 && rightType > 0 && leftType != rightType)
            {
                return "Left and right columns are of different types";
            }

            if (leftType > 0 && rightType > 0)
            {
                error = await table.Ae7q3y8vX(other, leftIndex, rightIndex, types, IgnoreCase, Nullmatch, keepLeft, keepRight, keepMatch, cts);
            }

            // The same object read above is stored back, so the entry is reassigned even when
            // error is set.
            Ae3kJ6vk["ᴁ Current Table"] = table;

            return error;
        }

        /// <summary>
        /// Resolves a second table the same way as Ae6xQZx, then has Ae9q8vk2y fill a fresh aeTable
        /// from the current and other tables using the keys list and four flags. The fresh table
        /// becomes current whatever message Ae9q8vk2y returns.
        /// </summary>
        private async Task<string> Ae9x9x0w7b(string p, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = Ae3kJ6vk["ᴁ Current Table"];

            if (table.AekJbq == 0)
            {
                return null;
            }
            string tableName = Aex0yKK("tablename");

            tableName = await Ae8vV6k(tableName, cts);

            string withTable = Aex0yKK("withtable");

            withTable = await Ae8vV6k(withTable, cts);

            aeTable other = null;
            if (!string.IsNullOrEmpty(withTable))
            {
                other = await AejV9w9q.Aeg7gz(withTable, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                if (!Ae3kJ6vk.TryGetValue(tableName, out other))
                {
                    return "Table is not valid";
                }
            }
            if (other == null)
            {
                return "No Left table";
            }

            // result starts empty and is filled by Ae9q8vk2y. It is built before the keys check,
            // but a missing key list returns before anything is stored.
            aeTable result = new aeTable(this);

            var keys = Aeqv5vY("keys");
            // At least one key is required; a null or empty list ends the step with a message and
            // leaves the current table as it was.
            if (keys == null || keys.Count == 0)
            {
                return "Not had left key column";
            }

            bool IgnoreCase = AeQ4qq3x("ignorecase");
            bool Nullmatch = AeQ4qq3x("nullmatchnull");
            bool Shorten = AeQ4qq3x("shorten");
            bool Blanks = AeQ4qq3x("blanks");

            string error = await table.Ae9q8vk2y(other, result, keys, IgnoreCase, Nullmatch, Shorten, Blanks, cts);

            // Unlike the other steps, this stores the result without checking error first.
            Ae3kJ6vk["ᴁ Current Table"] = result;

            return error;
        }

        /// <summary>
        /// Resolves target columns, a name column and a value column on the current table and
        /// passes them with formatting options to AeqyVb, whose returned table replaces the current
        /// one on success. allOptions gates most settings. When it is false, newcolumnnumber,
        /// ignorecase, newcolumnbefore, the number sequence, the numeric default and the datetime
        /// format keep their defaults, and the overridedatetime path does nothing. With
        /// overridedatetime, a start and end date are worked out first and passed to AeqyVb with an
        /// AegWQ column choice.
        /// </summary>
        private async Task<string> Ae9xx7w0y(string p, bool allOptions, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = Ae3kJ6vk["ᴁ Current Table"];

            if (table.AekJbq == 0)
            {
                return null;
            }

            // Positional mode is chosen when the index setting exists and is true, or when it is
            // absent and joinheaders is false. For example, index absent with joinheaders true
            // keeps byName true.
            bool byName = true;
            if (AeJj6g3v("index"))
            {
                byName = !AeQ4qq3x("index");
            }
            else if (!AeQ4qq3x("joinheaders"))
            {
                byName = false;
            }

            string columnNumbers = string.Empty;
            if (allOptions)
            {
                columnNumbers = AeQybZ("newcolumnnumber");
            }

            var columns = Aeqv5vY("columns");

            bool ignoreCase = false;
            if (allOptions)
            {
                ignoreCase = AeQ4qq3x("ignorecase");
            }



            string nameColumn = Aex0yKK("newcolumnname");
            bool newColumnBefore = false;
            if (allOptions)
            {
                newColumnBefore = AeQ4qq3x("newcolumnbefore");
            }
            bool numberSequence = false;
            if (allOptions)
            {
                numberSequence = AeQ4qq3x("newcolumnnumbersequence");
            }
            bool defaultNumeric = false;
            if (allOptions)
            {
                defaultNumeric = AeQ4qq3x("newcolumndefaultnumeric");
            }

            string valueColumn = Aex0yKK("newcolumndefaultvalue");

            AekBvg.AejbqX defaultValueNull = AeJ9qz0y(Aex0yKK("newcolumndefaultvaluenull"));

            string dateTimeFormat = null;
            if (allOptions)
            {
                dateTimeFormat = Aex0yKK("newcolumndatetimeformat");
            }
            // The literal "Default" defers to globaldatetimeparsingformat, and an empty or missing
            // result falls back to "yyyy-MM-dd". Without allOptions, dateTimeFormat starts null
            // and so always ends as "yyyy-MM-dd".
            if (dateTimeFormat == "Default")
            {
                dateTimeFormat = Aex0yKK("globaldatetimeparsingformat");
            }


            if (string.IsNullOrEmpty(dateTimeFormat))
            {
                dateTimeFormat = "yyyy-MM-dd";
            }

            var columnIndexes = new List<int>();

            // With positions and a comma list in newcolumnnumber, each comma part goes to
            // raldaDex.AeJgjW and the columns list is not used. columnNumbers can only be
            // non-empty when allOptions is set.
            if (!byName && !string.IsNullOrEmpty(columnNumbers)) //column position
            {
                if (allOptions)
                {
                    foreach (var part in columnNumbers.Split(','))
                    {
                        int index = raldaDex.AeJgjW(part);
                        columnIndexes.Add(index);
                    }
                }
            }
            else if (!byName)
            {
                foreach (var column in columns)
                {
                    int index = raldaDex.AeJgjW(column);
                    columnIndexes.Add(index);
                }
            }
            else //by name: find or add the columns
            {
                // In name mode each name is matched exactly against AeJVy7y. A missing one is
                // added through AeXZ3k0q and its index taken as Count - 1, which relies on the new
                // header landing last. These additions are made on the stored table, so they
                // remain even if a later check returns a message.
                foreach (var column in columns)
                {
                    int index1 = -1;
                    for (int j = table.AeJVy7y.Count, i = 0; i < j; i++)
                    {
                        if (table.AeJVy7y[i] == column)
                        {
                            index1 = i;
                            break;
                        }
                    }
                    if (index1 > -1)
                    {
                        columnIndexes.Add(index1);
                    }
                    else
                    {
                        table.AeXZ3k0q(column);
                        columnIndexes.Add(table.AeJVy7y.Count - 1);
                    }
                }
            }

            int nameIndex = 0;
            int valueIndex = 0;

            // Name and value columns are found by exact name; an absent name leaves -1, which the
            // checks below turn into a message.
            if (byName)
            {
                int index1 = -1;
                int j = table.AeJVy7y.Count;
                for (int i = 0; i < j; i++)
                {
                    if (table.AeJVy7y[i] == nameColumn)
                    {
                        index1 = i;
                        break;
                    }
                }
                nameIndex = index1;

                int index2 = -1;
                for (int i = 0; i < j; i++)
                {
                    if (table.AeJVy7y[i] == valueColumn)
                    {
                        index2 = i;
                        break;
                    }
                }
                valueIndex = index2;
                table.AeX9qxY(valueIndex);
            }
            else
            {
                // In positional mode only the text before the first space of each setting is
                // converted, so "D Date" gives "D".
                if (nameColumn.Contains(' '))
                {
                    nameColumn = nameColumn.Substring(0, nameColumn.IndexOf(' '));
                }
                nameIndex = raldaDex.AeJgjW(nameColumn);

                if (valueColumn.Contains(' '))
                {
                    valueColumn = valueColumn.Substring(0, valueColumn.IndexOf(' '));
                }
                valueIndex = raldaDex.AeJgjW(valueColumn);
                table.AeX9qxY(valueIndex);
            }

            if (nameIndex < 0)
            {
                return "Cannot Find the Name Name";
            }

            if (valueIndex < 0)
            {
                return "Cannot Find the Name Value";
            }


            // This flag is read whether or not allOptions is set, but it only has an effect with
            // allOptions. overridedatetime without allOptions leaves the table unchanged and
            // returns null.
            if (AeQ4qq3x("overridedatetime"))
            {
                if (allOptions)
                {
                    AekBvg.AegWQ overrideColumn = Aeq8qqz(Aex0yKK("overridecolumn"));
                    string startText = Aex0yKK("overrideinclusiveformat");
                    bool conserveBegin = AeQ4qq3x("overridetimetoconservebegin");
                    bool conserveEnd = AeQ4qq3x("overridetimetoconserveend");
                    int offset = AeJGzB("timeoffset");
                    AekBvg.AeKQvK offsetType = Ae9xq3kj(Aex0yKK("overrideoffsettype"));
                    string endText = Aex0yKK("overridecustomoffsetpart");
                    AekBvg.AeJqB1j endType = Ae1q3vVq(Aex0yKK("overridecustomoffsettype"));
                    // firstDate and lastDate start at the extremes and are filled by AeXk1xj only
                    // when AeX9qxY reports code 3 for the name column. Otherwise they stay at
                    // MaxValue and MinValue, so the checks below can tell that no dates came from
                    // the column.
                    DateTime firstDate = DateTime.MaxValue;
                    DateTime lastDate = DateTime.MinValue;

                    if (table.AeX9qxY(nameIndex) == 3)
                    {
                        table.AeXk1xj(nameIndex, out firstDate, out lastDate);
                    }


                    DateTime end = lastDate;

                    // An explicit end text wins and goes through Convert.ToDateTime, which throws
                    // FormatException on text it cannot read; nothing here catches that. With no
                    // text, a nonzero endType picks a date relative to today, and with neither,
                    // end stays the column's last date.
                    if (!string.IsNullOrEmpty(endText))
                    {
                        end = Convert.ToDateTime(endText);
                    }
                    else if (endType != 0)
                    {
                        // Each case gives a midnight date relative to today. Taking a Wednesday as
                        // today: Ae2vkB1y gives today and Aekz6y0v gives Tuesday. AeK7xGz gives
                        // the coming Saturday, 6 - 3 = 3 days on, and Ae2x5kz7v the coming Sunday,
                        // 0 - 3 + 7 = 4 days on; on a Saturday or a Sunday respectively these two
                        // give today itself.
                        DateTime today = DateTime.Today;
                        if (endType == AekBvg.AeJqB1j.Ae2vkB1y)
                        {
                            end = today;
                        }
                        else if (endType == AekBvg.AeJqB1j.Aekz6y0v)
                        {
                            end = today.AddDays(-1);
                        }
                        else if (endType == AekBvg.AeJqB1j.AeK7xGz)
                        {
                            int days = 6 - (int)today.DayOfWeek;
                            if (days < 0)
                            {
                                days += 7;
                            }
                            end = today.AddDays(days);
                        }
                        else if (endType == AekBvg.AeJqB1j.Ae2x5kz7v)
                        {
                            int days = 0 - (int)today.DayOfWeek;
                            if (days < 0)
                            {
                                days += 7;
                            }
                            end = today.AddDays(days);
                        }
                        else if (endType == AekBvg.AeJqB1j.AekZBY)
                        {
                            // The first of this month plus one month, minus one day, is the last
                            // day of this month, which handles months of any length.
                            DateTime date = new DateTime(today.Year,today.Month,1);
                            date = date.AddMonths(1);
                            end = date.AddDays(-1);
                        }
                        else if (endType == AekBvg.AeJqB1j.AexKZ4b)
                        {
                            // The quarter is found from the month, and end is the day before the
                            // next quarter begins, so any day in May gives the last day of June.
                            // The fourth quarter rolls into the next year and gives the last day
                            // of December.
                            int month = today.Month;
                            if (month >= 1 && month <= 3)
                            {
                                DateTime date = new DateTime(today.Year, 4, 1);
                                end = date.AddDays(-1);
                            }
                            else if (month >= 4 && month <= 6)
                            {
                                DateTime date = new DateTime(today.Year, 7, 1);
                                end = date.AddDays(-1);
                            }
                            else if (month >= 7 && month <= 9)
                            {
                                DateTime date = new DateTime(today.Year, 10, 1);
                                end = date.AddDays(-1);
                            }
                            else if (month >= 10 && month <= 12)
                            {
                                DateTime date = new DateTime(today.Year+1, 1, 1);
                                end = date.AddDays(-1);
                            }
                        }
                        else if (endType == AekBvg.AeJqB1j.Aekxgq)
                        {
                            // The day before the next year's first of January is the last day of
                            // this year.
                            DateTime date = new DateTime(today.Year+1, 1, 1);
                            end = date.AddDays(-1);
                        }
                        else if (endType == AekBvg.AeJqB1j.AeKx0yy)
                        {
                            // Saturday minus today's weekday is never negative, and a positive gap
                            // is turned back by a week, giving the most recent Saturday with today
                            // included: a Wednesday steps 6 - 3 - 7 = -4 days. The Sunday case
                            // below gives -3 for a Wednesday and 0 on a Sunday.
                            int days = (int)System.DayOfWeek.Saturday - (int)today.DayOfWeek;
                            if (days > 0)
                            {
                                days -= 7;
                            }
                            end = today.AddDays(days);
                        }
                        else if (endType == AekBvg.AeJqB1j.AeX0xgK)
                        {
                            int days = (int)System.DayOfWeek.Sunday - (int)today.DayOfWeek;
                            if (days > 0)
                            {
                                days -= 7;
                            }
                            end = today.AddDays(days);
                        }
                        else if (endType == AekBvg.AeJqB1j.Ae1kZ1bZ)
                        {
                            // The day before the first of this month is the last day of the
                            // previous month.
                            DateTime date = new DateTime(today.Year, today.Month, 1);
                            end = date.AddDays(-1);
                        }
                        else if (endType == AekBvg.AeJqB1j.AexX2g6b)
                        {
                            // The day before the current quarter starts is the last day of the
                            // previous quarter. May gives the last day of March, and January to
                            // March give the last day of the previous December.
                            int month = today.Month;
                            if (month >= 1 && month <= 3)
                            {
                                DateTime date = new DateTime(today.Year, 1, 1);
                                end = date.AddDays(-1);
                            }
                            else if (month >= 4 && month <= 6)
                            {
                                DateTime date = new DateTime(today.Year, 4, 1);
                                end = date.AddDays(-1);
                            }
                            else if (month >= 7 && month <= 9)
                            {
                                DateTime date = new DateTime(today.Year, 7, 1);
                                end = date.AddDays(-1);
                            }
                            else if (month >= 10 && month <= 12)
                            {
                                DateTime date = new DateTime(today.Year, 10, 1);
                                end = date.AddDays(-1);
                            }
                        }
                        else if (endType == AekBvg.AeJqB1j.AeKx3y8w)
                        {
                            // The day before this year's first of January is the last day of the
                            // previous year.
                            DateTime date = new DateTime(today.Year, 1, 1);
                            end = date.AddDays(-1);
                        }
                    }

                    DateTime start = firstDate;

                    // end can only still be MinValue when neither an end text nor a recognised
                    // endType set it and the name column gave no last date. The step then returns
                    // null without touching the table.
                    if (end == DateTime.MinValue)
                    {
                        return null;
                    }

                    // An explicit start text wins and is parsed like the end text. Otherwise start
                    // is worked back from end by offset units, and it keeps the column's first
                    // date when neither conserve flag is set. With conserveBegin, Aev2gGv counts
                    // days inclusively, so an end on the 31st with offset 7 gives the 25th.
                    // Ae9vy6bZ and AeKYVx both step back 7 x offset days, AevKv2w offset months,
                    // Ae5kYbG three months per offset, and AeVybJ offset years.
                    if (!string.IsNullOrEmpty(startText))
                    {
                        start = Convert.ToDateTime(startText);
                    }
                    else if (conserveBegin)
                    {
                        if (offsetType == AekBvg.AeKQvK.Aev2gGv)
                        {
                            start = end.AddDays(-1 * offset + 1);
                        }
                        else if (offsetType == AekBvg.AeKQvK.Ae9vy6bZ)
                        {
                            start = end.AddDays(-7 * offset);
                        }
                        else if (offsetType == AekBvg.AeKQvK.AeKYVx)
                        {
                            start = end.AddDays(-7 * offset);
                        }
                        else if (offsetType == AekBvg.AeKQvK.AevKv2w)
                        {
                            start = end.AddMonths(-1 * offset);
                        }
                        else if (offsetType == AekBvg.AeKQvK.Ae5kYbG)
                        {
                            start = end.AddMonths(-3 * offset);
                        }
                        else if (offsetType == AekBvg.AeKQvK.AeVybJ)
                        {
                            start = end.AddYears(-1 * offset);
                        }
                    }
                    else if (conserveEnd)
                    {
                        if (offsetType == AekBvg.AeKQvK.Aev2gGv)
                        {
                            start = end.AddDays(-1 * offset + 1);
                        }
                        else if (offsetType == AekBvg.AeKQvK.Ae9vy6bZ)
                        {
                            // With conserveEnd, the week cases first move past end's week and then
                            // step back whole weeks. Here days reaches the Saturday on or after
                            // end, and the +1 gives the Sunday after it. For a Wednesday end with
                            // offset 2, that Sunday is 4 days on and start falls 14 days earlier,
                            // 10 days before end.
                            int days = 6 - (int)end.DayOfWeek;
                            if (days < 0)
                            {
                                days += 7;
                            }
                            DateTime date = end.AddDays(days + 1);
                            start = date.AddDays(-7 * offset);
                        }
                        else if (offsetType == AekBvg.AeKQvK.AeKYVx)
                        {
                            // This case lands on the Monday after the Sunday on or after end. A
                            // Wednesday end gives days 4 and date end + 5, so offset 1 puts start
                            // on the Monday two days before end.
                            int days = (int)System.DayOfWeek.Sunday - (int)end.DayOfWeek;
                            if (days < 0)
                            {
                                days += 7;
                            }
                            DateTime date = end.AddDays(days + 1);
                            start = date.AddDays(-7 * offset);
                        }
                        else if (offsetType == AekBvg.AeKQvK.AevKv2w)
                        {
                            // Starts from the first of the month after end and steps back offset
                            // months, so an end in March with offset 2 gives the first of
                            // February.
                            DateTime date = new DateTime(end.Year, end.Month, 1);
                            date = date.AddMonths(1);
                            start = date.AddMonths(-1 * offset);
                        }
                        else if (offsetType == AekBvg.AeKQvK.Ae5kYbG)
                        {
                            // Starts from the first day of the quarter after end and steps back
                            // offset quarters, so an end in May with offset 1 gives the first of
                            // April.
                            int month = end.Month;
                            if (month >= 1 && month <= 3)
                            {
                                DateTime date = new DateTime(end.Year, 4, 1);
                                start = date.AddMonths(-3 * offset);
                            }
                            else if (month >= 4 && month <= 6)
                            {
                                DateTime date = new DateTime(end.Year, 7, 1);
                                start = date.AddMonths(-3 * offset);
                            }
                            else if (month >= 7 && month <= 9)
                            {
                                DateTime date = new DateTime(end.Year, 10, 1);
                                start = date.AddMonths(-3 * offset);
                            }
                            else if (month >= 10 && month <= 12)
                            {
                                DateTime date = new DateTime(end.Year + 1, 1, 1);
                                start = date.AddMonths(-3 * offset);
                            }
                        } 
                        else if (offsetType == AekBvg.AeKQvK.AeVybJ)
                        {
                            // Starts from the first of January after end's year and steps back
                            // offset years, so offset 1 gives the first of January of end's own
                            // year.
                            DateTime date = new DateTime(end.Year + 1, 1, 1);
                            start = date.AddYears(-1 * offset);
                        }
                    }

                    // A start later than end, such as from a zero or negative offset, is clamped
                    // so the range is one day at least. A start still at MaxValue is left for the
                    // check below.
                    if (start > end && start != DateTime.MaxValue)
                    {
                        start = end;
                    }

                    // start is still MaxValue here when neither a start text nor a conserve flag
                    // set it and the name column gave no first date; the step ends with null and
                    // leaves the table as it is.
                    if (start == DateTime.MaxValue || end == DateTime.MinValue)
                    {
                        return null;
                    }

                    // On failure the message is returned and the current table is kept, along with
                    // any columns added above.
                    aeTable result = await table.AeqyVb(columnIndexes, ignoreCase, newColumnBefore, nameIndex, valueIndex, defaultValueNull, dateTimeFormat, overrideColumn, start, end, numberSequence, defaultNumeric, cts);

                    if (!string.IsNullOrEmpty(result.AeVyvb))
                    {
                        return result.AeVyvb;
                    }

                    Ae3kJ6vk["ᴁ Current Table"] = result;
                }
            }
            else
            {
                // Without overridedatetime, the column choice is AegWQ.AeVYvQ and both dates are
                // null.
                aeTable result = await table.AeqyVb(columnIndexes, ignoreCase, newColumnBefore, nameIndex, valueIndex, defaultValueNull, dateTimeFormat, AekBvg.AegWQ.AeVYvQ, null, null, numberSequence, defaultNumeric, cts);
                if (!string.IsNullOrEmpty(result.AeVyvb))
                {
                    return result.AeVyvb;
                }
                Ae3kJ6vk["ᴁ Current Table"] = result;
            }
            return null;
        }


        /// <summary>
        /// Collects grouping columns from the current table, either by position from columns or by
        /// name from keys. It can widen them to run to the last column, then passes them with
        /// excelname and excelsheetname to AeQkqv, whose returned table becomes current on success.
        /// Every grouping column must share the first one's AexJGg entry, or the step stops with a
        /// message.
        /// </summary>
        private async Task<string> AeJWy6k(string p, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable table = Ae3kJ6vk["ᴁ Current Table"];

            if (table.AekJbq == 0)
            {
                return null;
            }

            var headers = table.AeJVy7y;
            var tableIds = table.AexJGg;

            // In index mode the entry "ZZZ", and in name mode "LastColumn", are markers rather
            // than columns. Their presence anywhere in the list sets toLastColumn before any entry
            // is resolved.
            bool byIndex = AeQ4qq3x("index");

            bool toLastColumn = false;

            var groupColumns = new List<int>();

            int columnCount = table.AeJVy7y.Count;

            if (byIndex)
            {
                var columns = Aeqv5vY("columns");
                if (columns.Contains("ZZZ"))
                {
                    toLastColumn = true;
                }
                foreach (var seq in columns)
                {
                    if (seq != "ZZZ")
                    {
                        int index = raldaDex.AeJgjW(seq);
                        // An out-of-range position is dropped without a message when the marker is
                        // present; without it, the step stops.
                        if (index < columnCount)
                        {
                            groupColumns.Add(index);
                        }
                        else
                        {
                            if (!toLastColumn)
                            {
                                return "Out_of_Range_Column: " + raldaDex.AekvV7k + seq;
                            }
                        }
                    }
                }
            }
            else
            {
                var columns = Aeqv5vY("keys");
                if (columns.Contains("LastColumn"))
                {
                    toLastColumn = true;
                }
                foreach (var seq in columns)
                {
                    if (seq != "LastColumn")
                    {
                        bool found = false;
                        int count = headers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            // Names match case-insensitively, and the first matching header wins.
                            if (seq.ToLower() == headers[i].ToLower())
                            {
                                found = true;
                                groupColumns.Add(i);
                                break;
                            }

                        }
                        // An unknown name is tolerated only if the marker is present and some
                        // column was already found, so order matters. Keys "Region, Bogus,
                        // LastColumn" skip Bogus, while "Bogus, Region, LastColumn" fail on Bogus
                        // because nothing was found yet.
                        if (!found)
                        {
                            if (groupColumns.Count == 0 || !toLastColumn)
                            {
                                return "Out_of_Range_Column: " + raldaDex.AekvV7k + seq;
                            }
                        }
                    }
                }
            }

            // With the marker, the set is replaced by every column from the lowest found position
            // to the end. Found positions 4 and 2 in a 7-column table become 2, 3, 4, 5 and 6.
            if (toLastColumn && groupColumns.Count > 0) //we go from the lowest to right end
            {
                groupColumns.Sort();
                var col = groupColumns[0];
                if (col < columnCount)
                {
                    groupColumns.Clear();
                    for (int i = col; i < columnCount; i++)
                    {
                        groupColumns.Add(i);
                    }
                }
            }


            string excelName = Aex0yKK("excelname");
            string sheetName = Aex0yKK("excelsheetname");

            // AexJGg is indexed by column position here, and each grouping column's entry is
            // compared with the first one's using !=.
            if (groupColumns.Count > 0)
            {
                foreach (var seq in groupColumns)
                {
                    if (tableIds[groupColumns[0]] != tableIds[seq])
                    {
                        return "Cannot group different columns of different tables";
                    }
                }


                aeTable result = await table.AeQkqv(groupColumns, excelName, sheetName, cts);
                if (string.IsNullOrEmpty(result.AeVyvb))
                {
                    Ae3kJ6vk["ᴁ Current Table"] = result;
                }
                else
                {
                    return result.AeVyvb;
                }
            }
            else
            {
                // An empty set, such as a list holding only the marker, ends with this message.
                return "No Grouping Columns";
            }

            return null;
        }
    }
}
