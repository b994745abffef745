/*
 * Six async steps that each transform one shared working table, kept in the dictionary Aek3x1gV
 * under the key "ᴁ Current Table". Every step first puts an empty aeTable under that key when it
 * is missing, so the lookup that follows never throws. A step then reads its settings through
 * helpers keyed by entries of g, such as Aex5w1b7y for text, Aeq0b6jw for lists and Ae3qq6vg for
 * switches. It turns column names or numbers into positions in the table's Ae5jBY2g map and hands
 * the work to a single aeTable method. A returned string is a message for the caller, and null
 * means the step finished or had nothing to do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.raldaDex;
using PririTia;
namespace PririTia
{
	public partial class Aek6wZv : INotifyPropertyChanged
	{ 
        /// <summary>
        /// Rebuilds the current table by calling AeQWJB with two settings and a list of items. When
        /// a prefix is set, each item is first joined to it as prefix + Aekbg1g + item. If AeQWJB
        /// returns a table whose Ae1vG0q5k is empty, that table becomes the current one. Otherwise
        /// the old table stays and the text of Ae1vG0q5k is returned.
        /// </summary>
        private async Task<string> AexVZ7j(string p, CancellationTokenSource cts)
        {
            // Seeding the key here means the indexer on the next statement always finds an entry,
            // even on the first step of a run.
            if (!(Aek3x1gV.ContainsKey("ᴁ Current Table")))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable CurrentTable = Aek3x1gV["ᴁ Current Table"];
            // A table with AeKk5zj at zero ends the step with null before any options are read, so
            // nothing is stored.
            if ((CurrentTable.AeKk5zj == 0))
            {
                return null;
            }
            // Options
            string prefix = Aex5w1b7y(g[716]);
            string firstSetting = Aex5w1b7y(g[717]);
            string secondSetting = Aex5w1b7y(g[718]);
            List<string> items = Aeq0b6jw(g[719]);

            // Cancellation is checked once, after the options are read and before any table work.
            // Awaiting Task.Yield makes the method resume as a later continuation before it
            // returns g[48] as the message.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return g[48];
            }

            // Items get the prefix only when it is non-empty. For example, prefix "P" with items
            // "a" and "b" sends "P" + Aekbg1g + "a" and "P" + Aekbg1g + "b" to AeQWJB.
            if (!string.IsNullOrEmpty(prefix))
            {
                List<string> prefixedItems = new List<string>();
                foreach (string s in items)
                {
                    prefixedItems.Add(prefix + Aekbg1g + s);
                }

                aeTable NewTable = await CurrentTable.AeQWJB(firstSetting, secondSetting, prefixedItems, cts);

                // The current table is swapped only on an empty Ae1vG0q5k. A message leaves the
                // stored table as it was.
                if (String.IsNullOrEmpty(NewTable.Ae1vG0q5k))
                {
                    Aek3x1gV["ᴁ Current Table"] = NewTable;
                }
                else
                {
                    return NewTable.Ae1vG0q5k;
                }
                return null;
            }

            // With no prefix, the item list goes to AeQWJB exactly as Aeq0b6jw returned it.
            aeTable NewTable2 = await CurrentTable.AeQWJB(firstSetting, secondSetting, items, cts);

            if (String.IsNullOrEmpty(NewTable2.Ae1vG0q5k))
            {
                Aek3x1gV["ᴁ Current Table"] = NewTable2;
            }
            else
            {
                return NewTable2.Ae1vG0q5k;
            }
            return null;
        }
        /// <summary>
        /// Chooses columns and a delimiter, then has AeQb8q6y build the new current table from
        /// them, along with two switches and a text option. Columns are picked either by number or
        /// by name, depending on the g[623] switch. The first entry that cannot be matched ends the
        /// step with g[736] + Aekbg1g + that entry, and the table stays unchanged.
        /// </summary>
        private async Task<string> Aex2wXQ(string p, CancellationTokenSource cts)
        {
            if (!(Aek3x1gV.ContainsKey("ᴁ Current Table")))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable CurrentTable = Aek3x1gV["ᴁ Current Table"];
            string err = null;
            // The count of entries in Ae5jBY2g is used as the column count. Positions run from 0
            // to this count minus one, which is how the name loop below reads RowValue.
            int rowCount = CurrentTable.Ae5jBY2g.Count;
            SortedDictionary<int, string> RowValue = CurrentTable.Ae5jBY2g;
            _ = CurrentTable.Aex1kqV;
            // Options
            bool useNumbers = Ae3qq6vg(g[623]);
            bool firstSwitch = Ae3qq6vg(g[720]);
            bool secondSwitch = Ae3qq6vg(g[721]);
            string textOption = Aex5w1b7y(g[675]);
            string delimiter = Aex5w1b7y(g[722]);
            // The delimiter setting is compared, ignoring case, against a chain of keywords from
            // g. The first match swaps in a literal (empty, space, comma, tab or newline), another
            // setting, or another g entry. Text that matches no keyword is used as typed.
            if ((delimiter.Equals(g[723], StringComparison.OrdinalIgnoreCase)))
            {
                delimiter = Aex5w1b7y(g[724]);
            }
            else if ((delimiter.Equals(g[725], StringComparison.OrdinalIgnoreCase)))
            {
                delimiter = "";
            }
            else if ((delimiter.Equals(g[726], StringComparison.OrdinalIgnoreCase)))
            {
                delimiter = " ";
            }
            else if ((delimiter.Equals(g[727], StringComparison.OrdinalIgnoreCase)))
            {
                delimiter = ",";
            }
            else if ((delimiter.Equals(g[728], StringComparison.OrdinalIgnoreCase)))
            {
                delimiter = "\t";
            }
            else if ((delimiter.Equals(g[729], StringComparison.OrdinalIgnoreCase)))
            {
                delimiter = g[730];
            }
            else if ((delimiter.Equals(g[731], StringComparison.OrdinalIgnoreCase)))
            {
                delimiter = "\n";
            }
            else if ((delimiter.Equals(g[732], StringComparison.OrdinalIgnoreCase)))
            {
                delimiter = g[733];
            }
            List<string> columnNames = Aeq0b6jw(g[734]);
            // A null or empty column list stops the step with g[735] before any parsing is done.
            if (columnNames == null || columnNames.Count == 0)
            {
                return g[735];
            }
            // Parse
            List<int> columnIndexes = new List<int>();

            // In number mode, only the text before the first space goes to Ae2xZxg. An entry "4
            // Total" is parsed as "4". If the result is at or past rowCount, the message quotes
            // the whole original entry.
            if (useNumbers)
            {
                foreach (string s in columnNames)
                {
                    string item = s;
                    if (item.Contains(" "))
                    {
                        item = item.Substring(0, item.IndexOf(' '));
                    }
                    int index = Ae2xZxg(item);
                    if (index >= rowCount)
                    {
                        return g[736] + Aekbg1g + s;
                    }
                    columnIndexes.Add(index);
                }
            }
            else
            {
                // In name mode, the text after the first space is kept. "4 Total" becomes "Total"
                // and is compared, lowercased, with each lowercased column name. The first match
                // wins, and a miss quotes the stripped name.
                foreach (string s in columnNames)
                {
                    string item = s;
                    if (item.Contains(" "))
                    {
                        item = item.Substring(item.IndexOf(' ') + 1);
                    }
                    bool found = false;
                    for (int i = 0; i < rowCount; i++)
                    {
                        if ((item.ToLower() == (RowValue[i].ToLower())))
                        {
                            columnIndexes.Add(i);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        return g[736] + Aekbg1g + item;
                    }
                }
            }

            // columnIndexes keeps the order in which the entries were listed. A column named twice
            // appears twice.
            aeTable result = await CurrentTable.AeQb8q6y(columnIndexes, delimiter, firstSwitch, secondSwitch, textOption, cts);

            if (String.IsNullOrEmpty(result.Ae1vG0q5k))
            {
                Aek3x1gV["ᴁ Current Table"] = result;
            }
            else
            {
                return result.Ae1vG0q5k;
            }

            // err is never assigned in this method, so the success path returns null.
            return err;
        }
        /// <summary>
        /// Joins another table into the current one on one column from each side, using AeQwJg. The
        /// other table comes from source through AejbWx.AeqZ8jV when source is non-empty. Otherwise
        /// it is the Aek3x1gV entry named by tableName. Both values pass through Ae5vYY first. A
        /// table name that is set but not found returns g[680]. No table at all, or a load that
        /// yields null, returns g[681].
        /// </summary>
        private async Task<string> AeXj4qg(string Aev6wzx, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
            // An empty current table, judged by AeKk5zj at zero, ends the step with null before
            // the other table is looked up.
            if (currentTable.AeKk5zj == 0)
            {
                return null;
            }
            string tableName = Aex5w1b7y(g[615]);
            tableName = await Ae5vYY(tableName, cts);
            string source = Aex5w1b7y(g[616]);
            source = await Ae5vYY(source, cts);

            aeTable otherTable = null;

            // source takes priority. tableName is looked at only when source is empty after
            // Ae5vYY.
            if (!string.IsNullOrEmpty(source))
            {
                otherTable = await AejbWx.AeqZ8jV(source, cts);
            }
            else
            {
                if (!string.IsNullOrEmpty(tableName))
                {
                    if (!(Aek3x1gV.TryGetValue(tableName, out otherTable)))
                    {
                        return g[680];
                    }
                }
            }

            if (otherTable == null)
            {
                return g[681];
            }
            // Options
            List<string> columns = Aeq0b6jw(g[621]);
            string leftColumnName = Aex5w1b7y(g[737]);
            // Choose left join column
            int leftColumnIndex = -1;
            // When the number setting g[738] is present by AeJX2wv, it decides the left column and
            // the name is ignored. Otherwise the name is matched exactly, case-sensitive, against
            // AeKJ2jk for each position, and the first match wins.
            if (AeJX2wv(g[738]))
            {
                leftColumnIndex = AeX3zqY(g[738]);
            }
            else
            {
                if (!string.IsNullOrEmpty(leftColumnName))
                {
                    int rowCount = currentTable.Ae5jBY2g.Count;
                    for (int i = 0; i < rowCount; i++)
                    {
                        if ((currentTable.AeKJ2jk(i) == leftColumnName))
                        {
                            leftColumnIndex = i;
                            break;
                        }
                    }
                }
            }
            // If neither the number nor the name set a position, the step returns g[739] and the
            // table is left untouched.
            if (leftColumnIndex == -1)
            {
                return g[739];
            }
            // Choose right join column
            string rightColumnName = Aex5w1b7y(g[740]);
            int rightColumnIndex = -1;
            // The right column is chosen the same way, but on the other table, with g[741] for the
            // number and g[740] for the name. A miss returns g[742].
            if (AeJX2wv(g[741]))
            {
                rightColumnIndex = AeX3zqY(g[741]);
            }
            else
            {
                if (!string.IsNullOrEmpty(rightColumnName))
                {
                    int rowCount = otherTable.Ae5jBY2g.Count;
                    for (int i = 0; i < rowCount; i++)
                    {
                        if ((otherTable.AeKJ2jk(i) == rightColumnName))
                        {
                            rightColumnIndex = i;
                            break;
                        }
                    }
                }
            }
            if (rightColumnIndex == -1)
            {
                return g[742];
            }

            // Options
            Ae3qq6vg(g[683]);
            bool ignoreCase = Ae3qq6vg("ignorecase");
            bool optionOne = Ae3qq6vg(g[684]);
            Aejyq0v firstMethod = AeJ0qgJ(Aex5w1b7y(g[685]));
            Aejyq0v secondMethod = AeJ0qgJ(Aex5w1b7y(g[686]));
            Aejyq0v thirdMethod = AeJ0qgJ(Aex5w1b7y(g[687]));

            string err = null;

            // Ae1x1jv0x gives a type code for each join column. Two positive codes that differ
            // return g[743] before any join work is done.
            int leftType = currentTable.Ae1x1jv0x(leftColumnIndex);
            int rightType = otherTable.Ae1x1jv0x(rightColumnIndex);
            if (leftType > 0 && rightType > 0 && leftType != rightType)
            {
                return g[743];
            }

            // Left join
            if (leftType > 0 && rightType > 0)
            {
                // AeQwJg returns only a message and no table. The object stored below is the same
                // currentTable, and it is stored even when a message comes back.
                err = await currentTable.AeQwJg(otherTable, leftColumnIndex, rightColumnIndex, columns, ignoreCase, optionOne, firstMethod, secondMethod, thirdMethod, cts);
            }

            Aek3x1gV["ᴁ Current Table"] = currentTable;
            
            return err;
        }
        /// <summary>
        /// Takes the other table exactly as the join step does, then has AeQ1bQ5w combine it with
        /// the current table on a list of columns, under case and three switch options. A fresh
        /// empty aeTable is passed in as the target. It becomes the current table whether or not
        /// AeQ1bQ5w returns a message. An empty column list returns g[744] before that call.
        /// </summary>
        private async Task<string> AeXVzX(string Aev6wzx, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
            if (currentTable.AeKk5zj == 0)
            {
                return null;
            }

            string tableName = Aex5w1b7y(g[615]);
            tableName = await Ae5vYY(tableName, cts);
            string source = Aex5w1b7y(g[616]);
            source = await Ae5vYY(source, cts);

            aeTable otherTable = null;

            if (!string.IsNullOrEmpty(source))
            {
                otherTable = await AejbWx.AeqZ8jV(source, cts);
            }
            else
            {
                if (!string.IsNullOrEmpty(tableName))
                {
                    if (!(Aek3x1gV.TryGetValue(tableName, out otherTable)))
                    {
                        return g[680];
                    }
                }
            }

            if (otherTable == null)
            {
                return g[681];
            }

            // newTable is created before the column list is checked. If that check fails, it is
            // discarded and the current table is kept.
            aeTable newTable = new aeTable(this);
            List<string> columns = Aeq0b6jw(g[577]);
            if ((columns == null || columns.Count == 0))
            {
                return g[744];
            }
            // Options
            bool ignoreCase = Ae3qq6vg("ignorecase");
            bool optionOne = Ae3qq6vg(g[684]);
            bool optionTwo = Ae3qq6vg(g[745]);
            bool optionThree = Ae3qq6vg(g[746]);

            string err = await currentTable.AeQ1bQ5w(otherTable, newTable, columns, ignoreCase, optionOne, optionTwo, optionThree, cts);

            Aek3x1gV["ᴁ Current Table"] = newTable;
            return err;
        }
        /// <summary>
        /// Groups rows by the chosen columns and summarises a value column over a date column with
        /// AeQwx1j, which returns the new current table. AeVGyQ gates most options. When it is
        /// false, the column text, case switch and three option switches stay off. The date format
        /// falls back to "yyyy-MM-dd", and the date-range branch does nothing. The step then
        /// returns null with the table untouched if the g[759] switch is on.
        /// </summary>
        private async Task<string> Ae1xvZ3k(string Aev6wzx, bool AeVGyQ, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
            if (currentTable.AeKk5zj == 0)
            {
                return null;
            }

            // Options
            bool useNames = true;
            // The g[623] switch decides naming when AeJX2wv reports it present, with numbers
            // meaning not names. Without it, names are used unless the g[620] switch is off.
            if (AeJX2wv(g[623]))
            {
                useNames = !(Ae3qq6vg(g[623]));
            }
            else
            {
                if (!(Ae3qq6vg(g[620])))
                {
                    useNames = false;
                }
            }
            string columnList = "";
            if (AeVGyQ)
            {
                columnList = Ae1qwXB(g[624]);
            }
            List<string> columns = Aeq0b6jw(g[747]);
            bool ignoreCase = false;
            if (AeVGyQ)
            {
                ignoreCase = Ae3qq6vg("ignorecase");
            }
            string dateColumnName = Aex5w1b7y(g[748]);
            bool optionOne = false;
            if (AeVGyQ)
            {
                optionOne = Ae3qq6vg(g[749]);
            }
            bool optionTwo = false;
            if (AeVGyQ)
            {
                optionTwo = Ae3qq6vg(g[750]);
            }
            bool optionThree = false;
            if (AeVGyQ)
            {
                optionThree = Ae3qq6vg(g[751]);
            }
            string valueColumnName = Aex5w1b7y(g[752]);
            Aejyq0v method = AeJ0qgJ(Aex5w1b7y(g[753]));
            string dateFormat = null;
            if (AeVGyQ)
            {
                dateFormat = Aex5w1b7y(g[754]);
            }
            // A format equal to g[755] is replaced by the text of another setting, g[756]. An
            // empty result still gets the default below.
            if ((dateFormat == g[755]))
            {
                dateFormat = Aex5w1b7y(g[756]);
            }
            // Date needs a default date format
            if (String.IsNullOrEmpty(dateFormat))
            {
                dateFormat = "yyyy-MM-dd";
            }
            // Deal with headers
            List<int> columnIndexes = new List<int>();

            // In number mode, a non-empty comma-separated list from Ae1qwXB wins over the list
            // from g[747]. Each comma part goes to Ae2xZxg unchanged, spaces included.
            if (!useNames && !string.IsNullOrEmpty(columnList))
            {
                if (AeVGyQ)
                {
                    string[] parts = columnList.Split(',');
                    foreach (string s in parts)
                    {
                        int index = Ae2xZxg(s);
                        columnIndexes.Add(index);
                    }
                }
            }
            else if (!useNames)
            {
                foreach (string s in columns)
                {
                    int index = Ae2xZxg(s);
                    columnIndexes.Add(index);
                }
            }
            else
            {
                // In name mode, names are matched exactly and case-sensitive. A name that is not
                // found is added through Ae0x5qvx. Its position is taken as the last one, Count
                // minus one, read after the add.
                foreach (string s in columns)
                {
                    int found = -1;
                    int rowCount = currentTable.Ae5jBY2g.Count;
                    for (int i = 0; i < rowCount; i++)
                    {
                        if((currentTable.Ae5jBY2g[i] == s))
                        {
                            found = i;
                            break;
                        }
                    }
                    if (found > -1)
                    {
                        columnIndexes.Add(found);
                    }
                    else
                    {
                        currentTable.Ae0x5qvx(s);
                        columnIndexes.Add(currentTable.Ae5jBY2g.Count - 1);
                    }
                }
            }

            int dateColumnIndex = 0;
            int valueColumnIndex = 0;
            // Date and value columns are found by exact name in name mode, with -1 when missing.
            // In number mode, the text before the first space goes to Ae2xZxg, so "2 Date" is
            // parsed as "2".
            if (useNames)
            {
                int foundDate = -1;
                int rowCount = currentTable.Ae5jBY2g.Count;
                for (int i = 0; i < rowCount; i++)
                {
                    if((currentTable.Ae5jBY2g[i] == dateColumnName))
                    {
                        foundDate = i;
                        break;
                    }
                }
                dateColumnIndex = foundDate;
                int foundValue = -1;
                for (int i = 0; i < rowCount; i++)
                {
                    if((currentTable.Ae5jBY2g[i] == valueColumnName))
                    {
                        foundValue = i;
                        break;
                    }
                }
                valueColumnIndex = foundValue;
                currentTable.Ae1x1jv0x(valueColumnIndex);
            }
            else
            {
                if (dateColumnName.Contains(" "))
                {
                    dateColumnName = dateColumnName.Substring(0, dateColumnName.IndexOf(' '));
                }
                dateColumnIndex = Ae2xZxg(dateColumnName);
                if (valueColumnName.Contains(" "))
                {
                    valueColumnName = valueColumnName.Substring(0, valueColumnName.IndexOf(' '));
                }
                valueColumnIndex = Ae2xZxg(valueColumnName);
                currentTable.Ae1x1jv0x(valueColumnIndex);
            }
            // Any negative position, whether from a failed name lookup or from Ae2xZxg, stops the
            // step with g[757] for the date column or g[758] for the value column.
            if (dateColumnIndex < 0)
            {
                return g[757];
            }

            if (valueColumnIndex < 0)
            {
                return g[758];
            }

            // With the g[759] switch on, the summary is limited to a start and end date worked out
            // below. With it off, the else branch passes no dates.
            if (Ae3qq6vg(g[759]))
            {
                // Use current datetime or last periods
                if (AeVGyQ)
                {
                    Ae0q7z4q6v period = Aeq1qv7b(Aex5w1b7y(g[760]));
                    Ae3qq6vg(g[761]);
                    string startText = Aex5w1b7y(g[762]);
                    bool lastPeriods = Ae3qq6vg(g[763]);
                    bool completePeriods = Ae3qq6vg(g[764]);
                    int periodCount = AeX3zqY(g[765]);
                    AeKj0g7b periodUnit = AeX8j9v1w(Aex5w1b7y(g[766]));
                    Ae3qq6vg(g[767]);
                    string endText = Aex5w1b7y(g[768]);
                    AeJ6jKw endAnchor = Ae6qB7jj(Aex5w1b7y(g[769]));

                    // minDate and maxDate start as sentinels. They become real dates only when the
                    // date column's type code from Ae1x1jv0x is 3 and Aexv4k5g fills them.
                    // Otherwise they mark that no dates were found.
                    DateTime minDate = DateTime.MaxValue;
                    DateTime maxDate = DateTime.MinValue;

                    if ((currentTable.Ae1x1jv0x(dateColumnIndex) == 3))
                    {
                        currentTable.Aexv4k5g(dateColumnIndex, out minDate, out maxDate);
                    }

                    // End date order: explicit text parsed by Convert.ToDateTime, then an anchor
                    // relative to today. If the anchor is Aey6ygv8X, the latest date in the column
                    // is kept.
                    DateTime endDate = maxDate;
                    if (!string.IsNullOrEmpty(endText))
                    {
                        endDate = Convert.ToDateTime(endText);
                    }
                    else
                    {
                        if ((endAnchor != AeJ6jKw.Aey6ygv8X))
                        {
                            DateTime today = DateTime.Today;
                            if (endAnchor == AeJ6jKw.Aev9bJB)
                            {
                                endDate = today;
                            }
                            else if ((endAnchor == AeJ6jKw.AeKJ9q6q))
                            {
                                endDate = today.AddDays(-1);
                            }
                            else if ((endAnchor == AeJ6jKw.AekV5x3x))
                            {
                                // Moves ahead to the coming Saturday, with a Saturday staying on
                                // itself. On a Wednesday (3), the offset is 6 - 3 = 3. On a Sunday
                                // (0), it is 6.
                                int offset = 6 - (int)today.DayOfWeek;
                                if ((offset < 0))
                                {
                                    offset = (offset + 7);
                                }
                                endDate = today.AddDays(offset);
                            }
                            else if ((endAnchor == AeJ6jKw.AexVJJ))
                            {
                                // Moves ahead to the coming Sunday, with a Sunday staying on
                                // itself. On a Wednesday, the offset is 0 - 3 = -3, wrapped by
                                // adding 7 to give 4.
                                int offset = 0 - (int)today.DayOfWeek;
                                if ((offset < 0))
                                {
                                    offset = (offset + 7);
                                }
                                endDate = today.AddDays(offset);
                            }
                            else if ((endAnchor == AeJ6jKw.Ae2k6jZx))
                            {
                                // Last day of this month: the first of next month minus one day.
                                // Any day in February of a leap year gives the 29th.
                                DateTime anchor = new DateTime(today.Year, today.Month, 1);
                                anchor = anchor.AddMonths(1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if ((endAnchor == AeJ6jKw.Aex6v3jx))
                            {
                                // Last day of the current quarter: the first day of the next
                                // quarter minus one. A day in May gives 30 June, and a day in
                                // November gives 31 December.
                                int month = today.Month;
                                if ((month >= 1 && month <= 3))
                                {
                                    DateTime anchor = new DateTime(today.Year, 4, 1);
                                    endDate = anchor.AddDays(-1);
                                }
                                else if ((month >= 4 && month <= 6))
                                {
                                    DateTime anchor = new DateTime(today.Year, 7, 1);
                                    endDate = anchor.AddDays(-1);
                                }
                                else if ((month >= 7 && month <= 9))
                                {
                                    DateTime anchor = new DateTime(today.Year, 10, 1);
                                    endDate = anchor.AddDays(-1);
                                }
                                else if ((month >= 10 && month <= 12))
                                {
                                    DateTime anchor = new DateTime(today.Year + 1, 1, 1);
                                    endDate = anchor.AddDays(-1);
                                }
                            }
                            else if ((endAnchor == AeJ6jKw.AeKvxK))
                            {
                                // Last day of this year: 1 January of next year minus one day.
                                DateTime anchor = new DateTime(today.Year + 1, 1, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if ((endAnchor == AeJ6jKw.AeKV2jz))
                            {
                                // Goes back to the latest Saturday on or before today. On a
                                // Wednesday, 6 - 3 = 3 is positive, so 7 is taken off to give -4.
                                int offset = 6 - (int)today.DayOfWeek;
                                if ((offset > 0))
                                {
                                    offset = (offset - 7);
                                }
                                endDate = today.AddDays(offset);
                            }
                            else if ((endAnchor == AeJ6jKw.AexV7q8q))
                            {
                                // Goes back to the latest Sunday on or before today. The offset is
                                // minus the weekday number, so a Wednesday gives -3.
                                int offset = 0 - (int)today.DayOfWeek;
                                if ((offset > 0))
                                {
                                    offset = (offset - 7);
                                }
                                endDate = today.AddDays(offset);
                            }
                            else if ((endAnchor == AeJ6jKw.Ae2kQg6b))
                            {
                                // Last day of the previous month: the first of this month minus
                                // one day.
                                DateTime anchor = new DateTime(today.Year, today.Month, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            else if ((endAnchor == AeJ6jKw.Ae4xVqx))
                            {
                                // Last day of the previous quarter: the first day of this quarter
                                // minus one. A day in May gives 31 March.
                                int month = today.Month;
                                if ((month >= 1 && month <= 3))
                                {
                                    DateTime anchor = new DateTime(today.Year, 1, 1);
                                    endDate = anchor.AddDays(-1);
                                }
                                else if ((month >= 4 && month <= 6))
                                {
                                    DateTime anchor = new DateTime(today.Year, 4, 1);
                                    endDate = anchor.AddDays(-1);
                                }
                                else if ((month >= 7 && month <= 9))
                                {
                                    DateTime anchor = new DateTime(today.Year, 7, 1);
                                    endDate = anchor.AddDays(-1);
                                }
                                else if ((month >= 10 && month <= 12))
                                {
                                    DateTime anchor = new DateTime(today.Year, 10, 1);
                                    endDate = anchor.AddDays(-1);
                                }
                            }
                            else if ((endAnchor == AeJ6jKw.Ae6kvj0q))
                            {
                                // Last day of the previous year: 1 January of this year minus one
                                // day.
                                DateTime anchor = new DateTime(today.Year, 1, 1);
                                endDate = anchor.AddDays(-1);
                            }
                        }
                    }

                    // With no end found the step returns null and leaves the table unchanged.
                    if (endDate == DateTime.MinValue)
                    {
                        return null;
                    }

                    // Start date order: explicit text, then a count of periods back from the end
                    // date, then the earliest column date. The lastPeriods switch is checked
                    // before completePeriods, and with neither set, minDate stays.
                    DateTime startDate = minDate;
                    if (!string.IsNullOrEmpty(startText))
                    {
                        startDate = Convert.ToDateTime(startText);
                    }
                    else
                    {
                        if (lastPeriods)
                        {
                            // These are rolling periods ending on endDate. Days count the end
                            // itself, so a count of 7 gives the end and the six days before it.
                            // Both week units go back 7 days per period, and months, quarters and
                            // years use calendar arithmetic from endDate.
                            if ((periodUnit == AeKj0g7b.AeB2qV8k))
                            {
                                startDate = endDate.AddDays(-1 * periodCount + 1);
                            }
                            else if ((periodUnit == AeKj0g7b.AeVGQw))
                            {
                                startDate = endDate.AddDays(-7 * periodCount);
                            }
                            else if ((periodUnit == AeKj0g7b.Ae0k7gZq))
                            {
                                startDate = endDate.AddDays(-7 * periodCount);
                            }
                            else if ((periodUnit == AeKj0g7b.Ae3vbQ7y))
                            {
                                startDate = endDate.AddMonths(-1 * periodCount);
                            }
                            else if ((periodUnit == AeKj0g7b.Aek2gQ3w))
                            {
                                startDate = endDate.AddMonths(-3 * periodCount);
                            }
                            else if ((periodUnit == AeKj0g7b.AeVGjZ))
                            {
                                startDate = endDate.AddYears(-1 * periodCount);
                            }
                        }
                        else if (completePeriods)
                        {
                            if ((periodUnit == AeKj0g7b.AeB2qV8k))
                            {
                                // Whole days are counted the same way as in the rolling case.
                                startDate = endDate.AddDays(-1 * periodCount + 1);
                            }
                            else if ((periodUnit == AeKj0g7b.AeVGQw))
                            {
                                // Whole weeks that end on a Saturday. The anchor is the day after
                                // the Saturday on or after endDate. For an end on a Wednesday with
                                // a count of 2, the offset is 3, the anchor is the following
                                // Sunday, and the start is 14 days before that Sunday.
                                int offset = 6 - (int)endDate.DayOfWeek;
                                if ((offset < 0))
                                {
                                    offset = (offset + 7);
                                }
                                DateTime anchor = endDate.AddDays(offset + 1);
                                startDate = anchor.AddDays(-7 * periodCount);
                            }
                            else if ((periodUnit == AeKj0g7b.Ae0k7gZq))
                            {
                                // Whole weeks that end on a Sunday. The anchor is the Monday after
                                // the Sunday on or after endDate, and the start is 7 days per
                                // period before it.
                                int offset = 0 - (int)endDate.DayOfWeek;
                                if ((offset < 0))
                                {
                                    offset = (offset + 7);
                                }
                                DateTime anchor = endDate.AddDays(offset + 1);
                                startDate = anchor.AddDays(-7 * periodCount);
                            }
                            else if ((periodUnit == AeKj0g7b.Ae3vbQ7y))
                            {
                                // Whole months. Starting from the first of the month after endDate
                                // and going back one month per period, an end in May with a count
                                // of 3 starts on 1 March.
                                DateTime anchor = new DateTime(endDate.Year, endDate.Month, 1);
                                anchor = anchor.AddMonths(1);
                                startDate = anchor.AddMonths(-1 * periodCount);
                            }
                            else if ((periodUnit == AeKj0g7b.Aek2gQ3w))
                            {
                                // Whole quarters. The anchor is the first day of the quarter after
                                // endDate, and the start goes back 3 months per period. An end in
                                // August with a count of 2 anchors on 1 October and starts on 1
                                // April.
                                int month = endDate.Month;
                                if ((month >= 1 && month <= 3))
                                {
                                    DateTime anchor = new DateTime(endDate.Year, 4, 1);
                                    startDate = anchor.AddMonths(-3 * periodCount);
                                }
                                else if ((month >= 4 && month <= 6))
                                {
                                    DateTime anchor = new DateTime(endDate.Year, 7, 1);
                                    startDate = anchor.AddMonths(-3 * periodCount);
                                }
                                else if ((month >= 7 && month <= 9))
                                {
                                    DateTime anchor = new DateTime(endDate.Year, 10, 1);
                                    startDate = anchor.AddMonths(-3 * periodCount);
                                }
                                else if ((month >= 10 && month <= 12))
                                {
                                    DateTime anchor = new DateTime(endDate.Year + 1, 1, 1);
                                    startDate = anchor.AddMonths(-3 * periodCount);
                                }
                            }
                            else if ((periodUnit == AeKj0g7b.AeVGjZ))
                            {
                                // Whole years. The start goes back count years from 1 January
                                // after endDate, so a count of 1 starts on 1 January of endDate's
                                // year.
                                DateTime anchor = new DateTime(endDate.Year + 1, 1, 1);
                                startDate = anchor.AddYears(-1 * periodCount);
                            }
                        }
                    }
                    // Stops the range from inverting: a start after the end collapses to the
                    // single end date. A start still at MaxValue is left for the check below.
                    if ((startDate > endDate && startDate != DateTime.MaxValue))
                    {
                        startDate = endDate;
                    }
                    // When no dates were found and none were given, this returns null and leaves
                    // the current table as it was.
                    if ((startDate == DateTime.MaxValue || endDate == DateTime.MinValue))
                    {
                        return null;
                    }

                    // The chosen period, the start and end dates, and all column positions go to
                    // AeQwx1j. A non-empty Ae1vG0q5k is returned as the message and keeps the old
                    // table.
                    aeTable result = await currentTable.AeQwx1j(columnIndexes, ignoreCase, optionOne, dateColumnIndex, valueColumnIndex, method, dateFormat, period, startDate, endDate, optionTwo, optionThree, cts);
                    if (!string.IsNullOrEmpty(result.Ae1vG0q5k))
                    {
                        return result.Ae1vG0q5k;
                    }

                    Aek3x1gV["ᴁ Current Table"] = result;
                }
            }
            else
            {
                // Without a date range, Ae3vGzG is passed as the period along with two empty
                // nullable dates. Everything else matches the ranged call.
                aeTable result = await currentTable.AeQwx1j(columnIndexes, ignoreCase, optionOne, dateColumnIndex, valueColumnIndex, method, dateFormat, Ae0q7z4q6v.Ae3vGzG, new DateTime?(), new DateTime?(), optionTwo, optionThree, cts);
                if (!string.IsNullOrEmpty(result.Ae1vG0q5k))
                {
                    return result.Ae1vG0q5k;
                }
                // Save table
                Aek3x1gV["ᴁ Current Table"] = result;
            }

            return null;
        }
        /// <summary>
        /// Picks a set of columns and has AeqkY2y combine them into the new current table under two
        /// settings. A marker entry, "ZZZ" in number mode or "LastColumn" in name mode, stretches
        /// the set from its lowest chosen column to the last column. All chosen columns must share
        /// the type code in Aex1kqV, otherwise the step returns g[773]. An empty choice returns
        /// g[774].
        /// </summary>
        private async Task<string> Ae8j0g3wv(string Aev6wzx, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
            if (currentTable.AeKk5zj == 0)
            {
                return null;
            }
            // Options
            SortedDictionary<int, string> columnNames = currentTable.Ae5jBY2g;
            SortedDictionary<int, int> columnTypes = currentTable.Aex1kqV;

            bool useNumbers = Ae3qq6vg(g[623]);
            bool toLastColumn = false;
            // Get columns to merge
            List<int> columnIndexes = new List<int>();
            int columnCount = currentTable.Ae5jBY2g.Count;
            if (useNumbers)
            {
                List<string> numbers = Aeq0b6jw(g[578]);
                // The marker is looked for before the loop, so it has the same effect wherever it
                // sits in the list.
                if (numbers.Contains("ZZZ"))
                {
                    toLastColumn = true;
                }
                foreach (string s in numbers)
                {
                    if (s != "ZZZ")
                    {
                        int index = Ae2xZxg(s);
                        // An out-of-range number is skipped quietly when the marker is present.
                        // Without the marker, it ends the step with g[770] + Aekbg1g + the entry.
                        if (index < columnCount)
                        {
                            columnIndexes.Add(index);
                        }
                        else
                        {
                            if (!toLastColumn)
                            {
                                return g[770] + Aekbg1g + s;
                            }
                        }
                    }
                }
            }
            else
            {
                List<string> names = Aeq0b6jw(g[577]);
                if (names.Contains("LastColumn"))
                {
                    toLastColumn = true;
                }
                foreach (string s in names)
                {
                    if (s != "LastColumn")
                    {
                        bool found = false;
                        // Names are compared after lowercasing both sides, and the first matching
                        // position is taken.
                        for (int count = columnNames.Count, j = 0; j < count; j++)
                        {
                            if (s.ToLower() == columnNames[j].ToLower())
                            {
                                found = true;
                                columnIndexes.Add(j);
                                break;
                            }
                        }
                        if (!found)
                        {
                            // An unknown name is skipped only when the marker is present and an
                            // earlier entry already matched. An unknown name at the head of the
                            // list always fails.
                            if (columnIndexes.Count == 0 || !toLastColumn)
                            {
                                return g[770] + Aekbg1g + s;
                            }
                        }
                    }
                }
            }
            // The list is sorted and rebuilt from its smallest position up to the last column. If
            // positions 3 and 1 are chosen in a five-column table, the result is 1, 2, 3, 4.
            if (toLastColumn && columnIndexes.Count > 0)
            {
                columnIndexes.Sort();
                int first = columnIndexes[0];
                if (first < columnCount)
                {
                    columnIndexes.Clear();
                    for (int i = first; i < columnCount; i++)
                    {
                        columnIndexes.Add(i);
                    }
                }
            }
            // Options
            string firstSetting = Aex5w1b7y(g[771]);
            string secondSetting = Aex5w1b7y(g[772]);
            if (columnIndexes.Count > 0)
            {
                // Each chosen column's type code is compared with the first chosen column's code,
                // so a single mismatch rejects the whole set before AeqkY2y runs.
                foreach (int i in columnIndexes)
                {
                    int first = columnIndexes[0];
                    if (columnTypes[first] != columnTypes[i])
                    {
                        return g[773];
                    }
                }
                aeTable result = await currentTable.AeqkY2y(columnIndexes, firstSetting, secondSetting, cts);
                // Only an empty Ae1vG0q5k replaces the current table. Otherwise the message is
                // returned and the old table stays.
                if (string.IsNullOrEmpty(result.Ae1vG0q5k))
                {
                    Aek3x1gV["ᴁ Current Table"] = result;
                }
                else
                {
                    return result.Ae1vG0q5k;
                }
            }
            else
            {
                return g[774];
            }

            return null;
        }
    }
}
