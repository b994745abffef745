/*
 * Step handlers that each work on the table kept in Ae3kJ6vk under the key "ᴁ Current Table".
 * Every handler first makes sure that key holds a table, creating an empty aeTable when it is
 * missing. It then reads its settings through Aex0yKK (string), Aeqv5vY (list) and AeQ4qq3x
 * (flag), and resolves which columns to use, either by letter or by header name. Finally it calls
 * an aeTable method that either edits the current table in place or fills a new table that
 * replaces it under the same key. Each handler returns null when it succeeds, an error string when
 * it fails, and g[48] when cancellation is requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AekBvg : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Picks a set of column indexes and applies the operation named by the g[643] setting to
        /// them. The first dispatch (g[644] to g[647], or the default) decides how columns are
        /// picked. The second dispatch decides which aeTable method receives that list.
        /// Column-selection errors return early with g[648], AekvV7k and the letter or name that
        /// failed to resolve.
        /// </summary>
        private async Task<string> AeJKV5b(string step, CancellationTokenSource cts)
        {
            // Creating the entry here means the indexer below cannot throw on first use.
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }

            aeTable table = Ae3kJ6vk["ᴁ Current Table"];
            // When AekJbq is 0, nothing is done and no error is reported.
            if (table.AekJbq == 0)
            {
                return null;
            }

            string err = null;
            Dictionary<int, string> headers = table.AeJVy7y;
            Dictionary<int, int> types = table.AexJGg;

            // This flag chooses between letter lists and header-name lists in every selection
            // branch below.
            bool byLetter = AeQ4qq3x(raldaDex.g[619]);
            List<int> columns = new List<int>();
            int columnCount = table.AeJVy7y.Count;
            // Set by "ZZZ" in a letter list, or by an unmatched name when "LastColumn" is listed.
            // It extends the selection to later columns after the explicit picks.
            bool addTrailing = false;

            string operation = Aex0yKK(raldaDex.g[643]);
            if (table.AekJbq > 0)
            {
                // Default selection, used by every operation except g[644] to g[647].
                if (!operation.Equals(raldaDex.g[644])
                        && !operation.Equals(raldaDex.g[645])
                        && !operation.Equals(raldaDex.g[646])
                        && !operation.Equals(raldaDex.g[647]))
                {
                    if (byLetter)
                    {
                        List<string> letters = Aeqv5vY(raldaDex.g[574]);
                        // "ZZZ" is never turned into an index. It only switches on the trailing
                        // extension below.
                        if (letters.Contains("ZZZ"))
                        {
                            addTrailing = true;
                        }

                        foreach (string letter in letters)
                        {
                            if (letter != "ZZZ")
                            {
                                int index = raldaDex.AeJgjW(letter);
                                // Letters whose index is not below columnCount are dropped without
                                // an error in this branch, unlike the g[644] to g[647] branches,
                                // which return an error for them.
                                if (index < columnCount)
                                {
                                    columns.Add(index);
                                }
                            }
                        }
                    }
                    else
                    {
                        List<string> names = Aeqv5vY(raldaDex.g[573]);
                        foreach (string name in names)
                        {
                            bool found = false;
                            for (int count = headers.Count, i = 0; i < count; i++)
                            {
                                // Header matching lowercases both sides, so "Price" matches a
                                // header "price". The first matching header wins.
                                if (name.ToLower() == headers[i].ToLower())
                                {
                                    found = true;
                                    columns.Add(i);
                                    break;
                                }
                            }

                            if (!found)
                            {
                                // The entry "LastColumn" itself usually lands here because no
                                // header has that name. It is accepted only when an earlier name
                                // already produced a column. If it comes first in the list, it
                                // returns the error instead.
                                if (names.Contains("LastColumn")
                                        && columns.Count > 0)
                                {
                                    addTrailing = true;
                                }
                                else
                                {
                                    return raldaDex.g[648] + raldaDex.AekvV7k + name;
                                }
                            }
                        }
                    }

                    // Worked example: 6 headers, picks [3, 1], types[4] = 2, types[5] = 1. Sorting
                    // gives [1, 3], last = 3, and only column 4 qualifies, so the result is [1, 3,
                    // 4].
                    if (addTrailing && columns.Count > 0)
                    { // add last column
                        columns.Sort();
                        int last = columns[columns.Count - 1];
                        if (last + 1 < headers.Count)
                        {
                            for (int count = headers.Count, i = last + 1; i < count; i++)
                            {
                                // Only later columns whose type code is 2 or 0 are added. Columns
                                // in between with other codes are skipped, not used as a stopping
                                // point.
                                if (types[i] == 2 || types[i] == 0)
                                {
                                    columns.Add(i);
                                }
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[644]))
                {
                    // For g[644], every listed letter or name must resolve. The first one that
                    // does not aborts the step with an error.
                    if (byLetter)
                    {
                        List<string> letters = Aeqv5vY(raldaDex.g[649]);
                        foreach (string letter in letters)
                        {
                            int index = raldaDex.AeJgjW(letter);
                            if (index < columnCount)
                            {
                                columns.Add(index);
                            }
                            else
                            {
                                return raldaDex.g[648] + raldaDex.AekvV7k + letter;
                            }
                        }
                    }
                    else
                    {
                        List<string> names = Aeqv5vY(raldaDex.g[650]);
                        foreach (string name in names)
                        {
                            bool found = false;
                            for (int i = headers.Count, j = 0; j < i; j++)
                            {
                                if (name.ToLower() == headers[j].ToLower())
                                {
                                    found = true;
                                    columns.Add(j);
                                    break;
                                }
                            }

                            if (!found)
                            {
                                return raldaDex.g[648] + raldaDex.AekvV7k + name;
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[645]))
                {
                    // Same explicit-list selection as the g[644] branch, reading the same g[649]
                    // and g[650] lists.
                    if (byLetter)
                    {
                        List<string> letters = Aeqv5vY(raldaDex.g[649]);
                        foreach (string letter in letters)
                        {
                            int index = raldaDex.AeJgjW(letter);
                            if (index < columnCount)
                            {
                                columns.Add(index);
                            }
                            else
                            {
                                return raldaDex.g[648] + raldaDex.AekvV7k + letter;
                            }
                        }
                    }
                    else
                    {
                        List<string> names = Aeqv5vY(raldaDex.g[650]);
                        foreach (string name in names)
                        {
                            bool found = false;
                            for (int i = headers.Count, j = 0; j < i; j++)
                            {
                                if (name.ToLower() == headers[j].ToLower())
                                {
                                    found = true;
                                    columns.Add(j);
                                    break;
                                }
                            }

                            if (!found)
                            {
                                return raldaDex.g[648] + raldaDex.AekvV7k + name;
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[646]))
                {
                    // Pair selection: one start column and one end column.
                    if (byLetter)
                    {
                        List<string> fromLetters = Aeqv5vY(raldaDex.g[649]);
                        foreach (string letter in fromLetters)
                        {
                            int index = raldaDex.AeJgjW(letter);
                            if (index < columnCount)
                            {
                                columns.Add(index);
                                // The break means only the first letter of the list is considered.
                                // A valid letter is added, and an invalid one returns the error.
                                break;
                            }
                            else
                            {
                                return raldaDex.g[648] + raldaDex.AekvV7k + letter;
                            }
                        }

                        List<string> toLetters = Aeqv5vY(raldaDex.g[651]);
                        foreach (string letter in toLetters)
                        {
                            // "ZZZ" as the end letter resolves to the last index, types.Count - 1.
                            // With 5 columns that gives 4.
                            if (letter == "ZZZ")
                            {
                                columns.Add(types.Count - 1);
                                break;
                            }
                            int index = raldaDex.AeJgjW(letter);
                            if (index < columnCount)
                            {
                                columns.Add(index);
                                break;
                            }
                            else
                            {
                                return raldaDex.g[648] + raldaDex.AekvV7k + letter;
                            }
                        }
                    }
                    else
                    {
                        // Unlike the letter path, every name in the start list is added, because
                        // there is no break after a match.
                        List<string> fromNames = Aeqv5vY(raldaDex.g[650]);
                        foreach (string name in fromNames)
                        {
                            bool found = false;
                            for (int i = headers.Count, j = 0; j < i; j++)
                            {
                                if (name.ToLower() == headers[j].ToLower())
                                {
                                    found = true;
                                    columns.Add(j);
                                    break;
                                }
                            }

                            if (!found)
                            {
                                return raldaDex.g[648] + raldaDex.AekvV7k + name;
                            }
                        }

                        List<string> toNames = Aeqv5vY(raldaDex.g[652]);
                        foreach (string name in toNames)
                        {
                            bool found = false;
                            for (int i = headers.Count, j = 0; j < i; j++)
                            {
                                if (name.ToLower() == headers[j].ToLower())
                                {
                                    found = true;
                                    columns.Add(j);
                                    break;
                                }
                            }

                            if (!found)
                            {
                                // "LastColumn" is accepted only as an end name, not as a start
                                // name.
                                if (name == "LastColumn")
                                {
                                    // The loop leaves i at types.Count - 1, or 0 when types is
                                    // empty. With 4 columns, i ends at 3.
                                    int i = 0;
                                    for (int j = 0; j < types.Count; j++)
                                    {
                                        i = j;
                                    }

                                    columns.Add(i);
                                }
                                else
                                {
                                    return raldaDex.g[648] + raldaDex.AekvV7k + name;
                                }
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[647]))
                {
                    // Range selection: the start column plus every later column up to and
                    // including the end index.
                    if (byLetter)
                    {
                        string fromLetter = Aex0yKK(raldaDex.g[649]);
                        int column = raldaDex.AeJgjW(fromLetter);
                        if (column < columnCount)
                        {
                            columns.Add(column);
                        }
                        else
                        {
                            return raldaDex.g[648] + raldaDex.AekvV7k + fromLetter;
                        }

                        // Reads back the start index just added. The error return above guarantees
                        // the list holds it.
                        int isColFirst = columns[columns.Count - 1];
                        // The end letter is not range-checked. The j < types.Count bound below
                        // caps the range instead.
                        int isColSecond = raldaDex.AeJgjW(Aex0yKK(raldaDex.g[651]));
                        // Worked example: start 2, end 4, types.Count 7. j runs 3 to 6, and only 3
                        // and 4 pass j <= 4, giving [2, 3, 4]. An end before the start leaves only
                        // the start column.
                        if (isColFirst + 1 < types.Count)
                        {
                            for (int j = isColFirst + 1; j < types.Count; j++)
                            {
                                if (j <= isColSecond)
                                {
                                    columns.Add(j);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only a single start name and a single end name are read (Aex0yKK), not
                        // lists.
                        string fromName = Aex0yKK(raldaDex.g[650]);
                        bool found = false;
                        int i, j;
                        for (i = headers.Count, j = 0; j < i; j++)
                        {
                            if (fromName.ToLower() == headers[j].ToLower())
                            {
                                found = true;
                                columns.Add(j);
                                break;
                            }
                        }

                        if (!found)
                        {
                            return raldaDex.g[648] + raldaDex.AekvV7k + fromName;
                        }

                        // end starts at the start column, so a range that finds no further columns
                        // still holds just the start column.
                        int col = columns[columns.Count - 1];
                        int end = col;
                        string toName = Aex0yKK(raldaDex.g[652]);
                        bool found2 = false;
                        for (int k = headers.Count, l = 0; l < k; l++)
                        {
                            if (toName.ToLower() == headers[l].ToLower())
                            {
                                found2 = true;
                                end = l;
                                break;
                            }
                        }

                        if (!found2)
                        {
                            if (toName == "LastColumn")
                            {
                                // Setting end to headers.Count puts every column after the start
                                // inside m <= end.
                                end = headers.Count;
                            }
                            else
                            {
                                return raldaDex.g[648] + raldaDex.AekvV7k + toName;
                            }
                        }

                        if (col + 1 < types.Count)
                        {
                            for (int m = col + 1; m < types.Count; m++)
                            {
                                if (m <= end)
                                {
                                    columns.Add(m);
                                }
                            }
                        }
                    }
                }
            }

            string value;

            // Second dispatch: the columns picked above go to the aeTable method for this
            // operation.
            if (operation == raldaDex.g[653])
            {
                if (table.AekJbq == 0)
                {
                    return null;
                }

                value = Aex0yKK(raldaDex.g[654]);
                // The g[655] setting is passed through the awaited Aeq6x6v7g before use, and cts
                // is passed along with it.
                string resolved = await Aeq6x6v7g(Aex0yKK(raldaDex.g[655]), cts);
                foreach (int column in columns)
                {
                    // AejJKY is called once per selected column, in selection order.
                    err = table.AejJKY(column, value, resolved);
                }
            }
            else if (operation == raldaDex.g[656])
            {
                if (table.AekJbq == 0)
                {
                    return null;
                }

                string first = Aex0yKK(raldaDex.g[657]);
                string second = Aex0yKK(raldaDex.g[658]);
                err = table.Aeq3qgw(columns, first, second);
            }
            else if (operation == raldaDex.g[659])
            {
                if (table.AekJbq == 0)
                {
                    return null;
                }

                string first = Aex0yKK(raldaDex.g[660]);
                string second = Aex0yKK(raldaDex.g[661]);
                err = table.Ae1q9xy2z(columns, first, second);
            }
            else if (operation == raldaDex.g[662])
            {
                if (table.AekJbq == 0)
                {
                    return null;
                }

                string countText = Aex0yKK(raldaDex.g[663]);
                string first = Aex0yKK(raldaDex.g[664]);
                string second = Aex0yKK(raldaDex.g[665]);
                int count = 0;
                // A count that does not parse or equals 0 ends the step with g[666] before the
                // table is touched. A negative count passes this check.
                if (!int.TryParse(countText, out count) || count == 0)
                {
                    return raldaDex.g[666];
                }

                err = table.AeQbgW(columns, count, first, second);
            }
            else if (operation == raldaDex.g[667])
            {
                if (table.AekJbq == 0)
                {
                    return null;
                }

                string first = Aex0yKK(raldaDex.g[668]);
                string second = Aex0yKK(raldaDex.g[669]);
                string third = Aex0yKK(raldaDex.g[670]);
                err = table.AeqVzv(columns, first, second, third);
            }
            else if (operation == raldaDex.g[644])
            {
                value = Aex0yKK(raldaDex.g[671]);
                string resolved = await Aeq6x6v7g(Aex0yKK(raldaDex.g[202]), cts);
                // Ae6xyx1w turns the g[672] text into an AeKWKV that gives the placement passed to
                // the table method.
                AeKWKV position = Ae6xyx1w(Aex0yKK(raldaDex.g[672]));
                err = table.AeQ7bgb(columns, value, position, resolved);
            }
            else if (operation == raldaDex.g[645])
            {
                // The new column name is read before the AekJbq check, because the branch for a 0
                // value adds it as a plain column.
                string newColumn = Aex0yKK(raldaDex.g[671]);
                if (table.AekJbq == 0)
                {
                    table.AeXZ3k0q(newColumn);
                    return null;
                }

                AeKWKV position = Ae6xyx1w(Aex0yKK(raldaDex.g[672]));
                string text = Aex0yKK(raldaDex.g[673]);

                // Passes the selection, the new column name, the placement and the g[673] text to
                // AeBQQ.
                err = table.AeBQQ(columns, newColumn, position, text);
            }
            else if (operation == raldaDex.g[646])
            {
                string newColumn = Aex0yKK(raldaDex.g[671]);
                if (table.AekJbq == 0)
                {
                    table.AeXZ3k0q(newColumn);
                    return null;
                }

                AeKWKV position = Ae6xyx1w(Aex0yKK(raldaDex.g[674]));

                // Same shape as the g[645] branch, but placement comes from g[674] and no extra
                // text is passed.
                err = table.AeQ8bgY(columns, newColumn, position);
            }
            else if (operation == raldaDex.g[647])
            {
                string newColumn = Aex0yKK(raldaDex.g[671]);
                if (table.AekJbq == 0)
                {
                    table.AeXZ3k0q(newColumn);
                    return null;
                }

                AeKWKV position = Ae6xyx1w(Aex0yKK(raldaDex.g[675]));

                // Placement for the range operation is read from g[675].
                err = table.AeqzvW(columns, newColumn, position);
            }

            // err is null when the operation matched none of the branches.
            return err;
        }

        /// <summary>
        /// Combines the current table with a source table through AeQ1kZg. The result goes into a
        /// new aeTable, which replaces the current one whether or not an error string comes back.
        /// </summary>
        private async Task<string> AejwBG(string step, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }

            // Both the table name and the table row setting are passed through the awaited Ae8vV6k
            // before they are checked.
            string tableName = Aex0yKK(raldaDex.g[611]);
            tableName = await Ae8vV6k(tableName, cts);

            string tableRow = Aex0yKK(raldaDex.g[612]);
            tableRow = await Ae8vV6k(tableRow, cts);

            aeTable source = null;

            // A non-empty row setting takes priority. The source is then built by AejV9w9q.Aeg7gz,
            // and the name setting is ignored.
            if (!string.IsNullOrEmpty(tableRow))
            {
                source = await AejV9w9q.Aeg7gz(tableRow, cts);
            }
            else if (!string.IsNullOrEmpty(tableName)
                     && !Ae3kJ6vk.TryGetValue(tableName, out source))
            { // specified table doesn't exist
                return raldaDex.g[676];
            }

            // Reached when both settings are empty, or when Aeg7gz returns null.
            if (source == null)
            {
                return raldaDex.g[677];
            }

            // Read after the source is resolved. That source may itself be the current table if
            // its name is "ᴁ Current Table".
            aeTable current = Ae3kJ6vk["ᴁ Current Table"];
            aeTable result = new aeTable(this);

            // Columns are named through g[573] here as well. The list is handed to AeQ1kZg without
            // being resolved to indexes.
            List<string> columns = Aeqv5vY(raldaDex.g[573]);
            bool firstFlag = AeQ4qq3x(raldaDex.g[678]);
            bool secondFlag = AeQ4qq3x(raldaDex.g[679]);
            bool ignoreCase = AeQ4qq3x("ignorecase");

            bool findOrder = AeQ4qq3x(raldaDex.g[680]);

            string firstText = Aex0yKK(raldaDex.g[681]);
            // AeJ9qz0y turns each of the three text settings into an AejbqX mode for AeQ1kZg.
            AejbqX firstMode = AeJ9qz0y(firstText);
            string secondText = Aex0yKK(raldaDex.g[682]);
            AejbqX secondMode = AeJ9qz0y(secondText);
            string thirdText = Aex0yKK(raldaDex.g[683]);
            AejbqX thirdMode = AeJ9qz0y(thirdText);

            string err = await current.AeQ1kZg(source, result, columns, firstFlag, secondFlag, ignoreCase, findOrder, firstMode, secondMode, thirdMode, cts);

            // The current table is replaced even when err is non-null, so a partial result
            // replaces the previous table.
            Ae3kJ6vk["ᴁ Current Table"] = result;
            return err;
        }

        /// <summary>
        /// Resolves a source table the same way as AejwBG, then runs one of two methods chosen by
        /// the g[684] setting.
        /// </summary>
        private async Task<string> Ae9jwy9z(string step, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }

            string err = null;

            string tableName = Aex0yKK(raldaDex.g[611]);
            tableName = await Ae8vV6k(tableName, cts);

            string tableRow = Aex0yKK(raldaDex.g[612]);
            tableRow = await Ae8vV6k(tableRow, cts);

            aeTable source = null;

            // Source resolution matches AejwBG: the row setting first, then a lookup by name, then
            // g[677] when neither yields a table.
            if (!string.IsNullOrEmpty(tableRow))
            {
                source = await AejV9w9q.Aeg7gz(tableRow, cts);
            }
            else if (!string.IsNullOrEmpty(tableName)
                     && !Ae3kJ6vk.TryGetValue(tableName, out source))
            { // specified table doesn't exist
                return raldaDex.g[676];
            }

            if (source == null)
            {
                return raldaDex.g[677];
            }

            aeTable current = Ae3kJ6vk["ᴁ Current Table"];
            aeTable result = new aeTable(this);

            List<string> columns = Aeqv5vY(raldaDex.g[573]);
            bool ignoreCase = AeQ4qq3x("ignorecase");

            bool findOrder = AeQ4qq3x(raldaDex.g[680]);

            string method = Aex0yKK(raldaDex.g[684]);
            string firstText = Aex0yKK(raldaDex.g[683]);
            string secondText = Aex0yKK(raldaDex.g[682]);

            Aeqv5vY(raldaDex.g[685]);

            string firstArg = Aex0yKK(raldaDex.g[686]);
            string secondArg = Aex0yKK(raldaDex.g[687]);
            string thirdArg = Aex0yKK(raldaDex.g[688]);
            string fourthArg = Aex0yKK(raldaDex.g[689]);

            // For g[690], Aeq1jkX works on the current table itself. The fresh result table is not
            // used in this path.
            if (method == raldaDex.g[690])
            {
                err = await current.Aeq1jkX(source, columns, ignoreCase, findOrder, firstArg, secondArg, thirdArg, fourthArg, cts);
                // Stores the same object back under the key, so the table is left holding the
                // edited current table.
                Ae3kJ6vk["ᴁ Current Table"] = current;
            }
            else
            {
                // Any other method fills result through Ae2q8kq7z, and that new table replaces the
                // current one.
                err = await current.Ae2q8kq7z(source, result, columns, firstText, secondText, ignoreCase, findOrder, cts);
                Ae3kJ6vk["ᴁ Current Table"] = result;
            }

            return err;
        }

        /// <summary>
        /// Applies per-column entries from the g[691] list. Each entry names a column, a kind and a
        /// text. Entries are handled in list order, and the loop stops at the first column that
        /// cannot be found.
        /// </summary>
        private async Task<string> AeJ6w6yQ(string step, CancellationTokenSource cts)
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

            string err = null;
            bool byLetter = AeQ4qq3x(raldaDex.g[619]);

            // Entry layout as parsed below: a column letter, a space, a header name, the AekvV7k
            // marker, then a kind token, a space and the text.
            List<string> caseList = Aeqv5vY(raldaDex.g[691]);

            foreach (string item in caseList)
            {
                string entry = item;
                if (entry != null
                        && entry.EndsWith(char.ToString(' ') + "♦"))
                {
                    entry = entry + " "; // this fixes case where last case is blank
                }

                // Entries without the AekvV7k marker are skipped, but the cancellation check at
                // the end of the loop still runs for them.
                if (entry.Contains(raldaDex.AekvV7k))
                {
                    int col = -1;
                    if (byLetter)
                    {
                        // In letter mode the column is the text before the first space, passed to
                        // AeJgjW.
                        col = raldaDex.AeJgjW(entry.Substring(0, entry.IndexOf(' ')));
                    }
                    else
                    {
                        // In name mode the header is the text between the first space and the
                        // marker.
                        string col_header = entry.Substring(entry.IndexOf(' ') + 1, entry.IndexOf(raldaDex.AekvV7k) - entry.IndexOf(' ') - 1);
                        for (int i = table.AeJVy7y.Count, j = 0; j < i; j++)
                        {
                            // This match is exact and case-sensitive, and it uses AeKz7w7y(j). The
                            // column pickers in the other handlers lowercase both sides instead.
                            if (table.AeKz7w7y(j) == col_header)
                            {
                                col = j;
                                break;
                            }
                        }
                    }

                    // An unknown column sets err to g[692] and stops processing the remaining
                    // entries.
                    if (col == -1)
                    { // didn't find the column
                        err = raldaDex.g[692];
                        break;
                    }

                    // rest starts three characters past the start of the marker, so it begins at
                    // the kind token.
                    string rest = entry.Substring(entry.IndexOf(raldaDex.AekvV7k) + 3);
                    int columnType = table.AeX9qxY(col);

                    // The kind is the first word of rest. Everything after the first following
                    // space is the text written into the column.
                    Ae1jK7kw kind = Ae7q6g3xJ(rest.Substring(0, rest.IndexOf(' ')));
                    string caseText = rest.Substring(rest.IndexOf(' ') + 1);

                    // Each kind first converts certain other-typed columns with an empty value, then
                    // writes caseText when the column (its type read again) has the type that kind
                    // targets. A column of any other type is left unchanged.
                    if (kind == Ae1jK7kw.AeKZ4b5b)
                    {
                        if (columnType == 2)
                        {
                            table.Aej3zWY(col, string.Empty);
                        }
                        else if (columnType == 3)
                        {
                            table.Ae9jkKk(col, string.Empty);
                        }

                        // Worked example for this kind: a column of type code 2 gets Aej3zWY with
                        // an empty string. AeJK0k1b then writes the text only if AeX9qxY now
                        // reports 1.
                        if (table.AeX9qxY(col) == 1)
                        {
                            table.AeJK0k1b(col, caseText);
                        }
                    }
                    else if (kind == Ae1jK7kw.AeX3kZk)
                    {
                        // Unlike the first kind, only a type 3 column is pre-converted here. A
                        // type 2 column keeps code 2, so the write below is skipped for it.
                        if (columnType == 3)
                        {
                            table.Ae9jkKk(col, string.Empty);
                        }

                        if (table.AeX9qxY(col) == 1)
                        {
                            table.Ae7j3z2wW(col, caseText);
                        }
                    }
                    else if (kind == Ae1jK7kw.AeKZ4bV)
                    {
                        if (columnType == 2)
                        {
                            table.Aej3zWY(col, string.Empty);
                        }

                        if (table.AeX9qxY(col) == 1)
                        {
                            table.AeJ8kKv(col, caseText);
                        }
                    }
                    else if (kind == Ae1jK7kw.Aex2k8z3j)
                    {
                        // Kinds from here through AeXKzQ write only when the column reports type
                        // code 2 after any pre-conversion.
                        if (columnType == 3)
                        {
                            table.AeJZ1w1v(col, string.Empty);
                        }

                        if (table.AeX9qxY(col) == 2)
                        {
                            table.Aej3zWY(col, caseText);
                        }
                    }
                    else if (kind == Ae1jK7kw.AeJwWG)
                    {
                        // Handles both other codes: type 1 through Ae7j3z2wW and type 3 through
                        // AeJZ1w1v, each with an empty string.
                        if (columnType == 1)
                        {
                            table.Ae7j3z2wW(col, string.Empty);
                        }
                        else if (columnType == 3)
                        {
                            table.AeJZ1w1v(col, string.Empty);
                        }

                        if (table.AeX9qxY(col) == 2)
                        {
                            table.Ae3qyjx(col, caseText);
                        }
                    }
                    else if (kind == Ae1jK7kw.AeXKzQ)
                    {
                        if (columnType == 1)
                        {
                            table.Ae7j3z2wW(col, string.Empty);
                        }

                        if (table.AeX9qxY(col) == 2)
                        {
                            table.AeJZw7b(col, caseText);
                        }
                    }
                    else if (kind == Ae1jK7kw.AeKZ6vB)
                    {
                        // The last three kinds write only when the column reports type code 3.
                        if (columnType == 2)
                        {
                            table.AeJZw7b(col, string.Empty);
                        }

                        if (table.AeX9qxY(col) == 3)
                        {
                            table.Ae9jkKk(col, caseText);
                        }
                    }
                    else if (kind == Ae1jK7kw.Ae1xX4gJ)
                    {
                        if (columnType == 1)
                        {
                            table.AeJ8kKv(col, string.Empty);
                        }

                        if (table.AeX9qxY(col) == 3)
                        {
                            table.AeJZ1w1v(col, caseText);
                        }
                    }
                    else if (kind == Ae1jK7kw.Ae2kZVV)
                    {
                        // Pre-converts type 1 through AeJ8kKv and type 2 through AeJZw7b before
                        // the type 3 check.
                        if (columnType == 1)
                        {
                            table.AeJ8kKv(col, string.Empty);
                        }
                        else if (columnType == 2)
                        {
                            table.AeJZw7b(col, string.Empty);
                        }

                        if (table.AeX9qxY(col) == 3)
                        {
                            table.AeJ9kkX(col, caseText);
                        }
                    }
                }

                // Cancellation is checked once per entry. After yielding, the step returns g[48],
                // and the entries already applied stay applied.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.g[48];
                }
            }

            return err;
        }

        /// <summary>
        /// Groups the current table's rows by the selected columns and builds a new table from the
        /// groups, either summarizing each column or copying rows. It can also add one extra
        /// column, and the result replaces the current table.
        /// </summary>
        private async Task<string> AeJj0yz(string step, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }

            // firstFlag is used three times: it sets the inverse argument of AeqvVZ, and it is
            // passed to both AeJ9jXQ and AeJ7w4qZ.
            bool firstFlag = AeQ4qq3x(raldaDex.g[693]);
            bool secondFlag = AeQ4qq3x(raldaDex.g[694]);
            bool summarize = AeQ4qq3x(raldaDex.g[695]);
            bool ignoreCase = AeQ4qq3x("ignorecase");
            bool findOrder = AeQ4qq3x(raldaDex.g[680]);
            bool extraColumn = AeQ4qq3x(raldaDex.g[696]);

            string firstText = Aex0yKK(raldaDex.g[697]);
            AejbqX firstMode = AeJ9qz0y(firstText);
            string secondText = Aex0yKK(raldaDex.g[698]);
            AejbqX secondMode = AeJ9qz0y(secondText);
            string thirdText = Aex0yKK(raldaDex.g[699]);
            AejbqX thirdMode = AeJ9qz0y(thirdText);

            // Settings are read before the AekJbq check, because extraColumn is still needed when
            // AekJbq is 0.
            aeTable table = Ae3kJ6vk["ᴁ Current Table"];
            if (table.AekJbq == 0)
            {
                // When AekJbq is 0 the table is left in place, and the only change is a plain
                // column named g[438] when extraColumn is set.
                if (extraColumn)
                {
                    table.AeXZ3k0q(raldaDex.g[438]);
                }

                return null;
            }

            int columnCount = table.AeJVy7y.Count;
            Dictionary<int, string> headers = table.AeJVy7y;

            bool byLetter = AeQ4qq3x(raldaDex.g[619]);

            List<int> columns = new List<int>();
            if (byLetter)
            {
                List<string> letters = Aeqv5vY(raldaDex.g[574]);
                foreach (string letter in letters)
                {
                    int index = raldaDex.AeJgjW(letter);
                    // In this handler an out-of-range letter is an error, not silently dropped.
                    if (index < columnCount)
                    {
                        columns.Add(index);
                    }
                    else
                    {
                        return raldaDex.g[648] + raldaDex.AekvV7k + letter;
                    }
                }
            }
            else
            {
                List<string> names = Aeqv5vY(raldaDex.g[573]);
                foreach (string name in names)
                {
                    bool found = false;
                    for (int i = headers.Count, j = 0; j < i; j++)
                    {
                        if (name.ToLower() == headers[j].ToLower())
                        {
                            found = true;
                            columns.Add(j);
                            break;
                        }
                    }

                    if (!found)
                    {
                        return raldaDex.g[648] + raldaDex.AekvV7k + name;
                    }
                }
            }

            // firstFlag is negated before it is passed as the inverse argument.
            bool inverse = !firstFlag;
            // AeqvVZ returns a SortedList from int keys to lists of ints. The same groups object
            // is then used for every column below.
            SortedList<int, List<int>> groups = table.AeqvVZ(columns, ignoreCase, findOrder, inverse);

            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            aeTable result = new aeTable(this);

            string err = null;
            // Columns are rebuilt in their original order, so the result keeps the source column
            // order.
            for (int column = 0; column < columnCount; column++)
            {
                // With summarize on, grouping columns go through Aexx7jB and every other column
                // goes through Ae9qz9v3z with the three AejbqX modes.
                if (summarize)
                {
                    if (columns.Contains(column))
                    {
                        err = result.Aexx7jB(table, column, groups);
                    }
                    else
                    {
                        err = await result.Ae9qz9v3z(table, column, groups, firstMode, secondMode, thirdMode, cts);
                    }
                }
                else
                {
                    // Without summarize, AeJ9jXQ builds every column from the groups using the two
                    // flags.
                    err = result.AeJ9jXQ(table, column, groups, firstFlag, secondFlag);
                }

                if (cts.IsCancellationRequested)
                {
                    return raldaDex.g[48];
                }
            }

            // The extra column is added after all regular columns, so it ends up last.
            if (extraColumn)
            {
                result.AeJ7w4qZ(table, groups, summarize, firstFlag, secondFlag);
            }

            // Reached only when no cancellation was seen during the column loop.
            Ae3kJ6vk["ᴁ Current Table"] = result;
            return err;
        }

        /// <summary>
        /// Runs AeQVK3x on the current table and keeps the returned table unless it carries an
        /// error text in AeVyvb. With withOptions false, all three option flags stay false.
        /// </summary>
        private async Task<string> AexqZ3j(string step, bool withOptions, CancellationTokenSource cts)
        {
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table"))
            {
                Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
            }

            // matches is true only when the g[700] setting equals g[701], ignoring case.
            bool matches = Aex0yKK(raldaDex.g[700])
                        .Equals(raldaDex.g[701], StringComparison.OrdinalIgnoreCase);

            bool firstFlag = false;
            if (withOptions)
            {
                firstFlag = AeQ4qq3x(raldaDex.g[702]);
            }

            bool secondFlag = false;
            if (withOptions)
            {
                secondFlag = AeQ4qq3x(raldaDex.g[703]);
            }

            bool requireRows = false;
            if (withOptions)
            {
                requireRows = AeQ4qq3x(raldaDex.g[704]);
            }

            List<string> variables = Aeqv5vY(raldaDex.g[705]);

            aeTable table = Ae3kJ6vk["ᴁ Current Table"];

            // With requireRows, a value of 0 in AekJbq is an error, g[706]. Without it, the step
            // ends quietly with null.
            if (requireRows)
            {
                if (table.AekJbq == 0)
                {
                    return raldaDex.g[706];
                }
            }
            else if (table.AekJbq == 0)
            {
                return null;
            }

            aeTable result = await table.AeQVK3x(matches, firstFlag, secondFlag, variables, cts);

            // A non-empty AeVyvb is returned as the error, and the current table is left
            // unchanged.
            if (string.IsNullOrEmpty(result.AeVyvb))
            {
                Ae3kJ6vk["ᴁ Current Table"] = result;
            }
            else
            {
                return result.AeVyvb;
            }

            // requireRows is checked a second time on the result, after it has already replaced
            // the current table.
            if (requireRows)
            {
                if (result.AekJbq == 0)
                {
                    return raldaDex.g[706];
                }
            }

            return null;
        }

        /// <summary>
        /// Copies every column of the current table into a new table and places a formula column,
        /// named by the g[671] setting, before or after the selected columns, or at the end when
        /// none are selected.
        /// </summary>
        private async Task<string> AeJ8wYj(string step, CancellationTokenSource cts)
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

            string formula = Aex0yKK(raldaDex.g[707]);
            if (string.IsNullOrEmpty(formula))
            {
                // Fallback formula source. Curly braces are rewritten to square brackets, so
                // "={a}+1" becomes "=[a]+1".
                formula = Aex0yKK(raldaDex.g[708]) ?? string.Empty;
                formula = formula.Replace('{', '[').Replace('}', ']');
            }

            // A formula that does not start with '=' is rejected with g[709] before anything is
            // built.
            if (string.IsNullOrEmpty(formula)
                    || !formula.StartsWith(
                        char.ToString('=')))
            {
                return raldaDex.g[709];
            }

            string columnName = Aex0yKK(raldaDex.g[671]);
            List<string> names = Aeqv5vY(raldaDex.g[633]);
            List<string> letters = Aeqv5vY(raldaDex.g[634]);
            bool after = AeQ4qq3x(raldaDex.g[638]);

            // A missing column name is rejected before the new table is built, so the current
            // table is untouched.
            if (string.IsNullOrEmpty(columnName))
            {
                return raldaDex.g[710];
            }

            aeTable result = new aeTable(this);

            Dictionary<int, string> headers = table.AeJVy7y;
            Dictionary<int, int> types = table.AexJGg;

            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            // Header names take priority. The letter list is used only when the name list is
            // empty.
            if (names.Count > 0)
            {
                for (int i = headers.Count, iT = 0; iT < i; iT++)
                {
                    // With after false the formula column goes just before each matching column.
                    // Headers A, B, C with names ["B"] give A, formula, B, C. A header listed
                    // twice would get the column twice.
                    if (!after && names.Contains(headers[iT]))
                    {
                        result.AeJKq7k(formula, columnName);
                    }

                    // Each column is copied according to its type code. Codes 3, 2 and 1 use their
                    // own accessor through addColumn.
                    if (types[iT] == 3)
                    {
                        result.addColumn(table.AeX2qXg(iT), headers[iT]);
                    }
                    else if (types[iT] == 2)
                    {
                        result.addColumn(table.Aejkwj(iT), headers[iT]);
                    }
                    else if (types[iT] == 1)
                    {
                        result.addColumn(table.Aexqkk(iT), headers[iT]);
                    }
                    else if (types[iT] == 10)
                    {
                        // Type code 10 columns are re-added through AeJKq7k with the stored
                        // Ae9j7v5w5j entry, the same call used to add the new formula.
                        result.AeJKq7k(table.Ae9j7v5w5j[iT], headers[iT]);
                    }
                    else
                    {
                        // Any other type code yields a plain column holding only the header name.
                        result.AeXZ3k0q(headers[iT]);
                    }

                    // With after true, the same example gives A, B, formula, C. If no header
                    // matches, no formula column is added.
                    if (after && names.Contains(headers[iT]))
                    {
                        result.AeJKq7k(formula, columnName);
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (letters.Count > 0)
            {
                for (int i = headers.Count, iT = 0; iT < i; iT++)
                {
                    // Letters are compared with the IndexToLetters form of each index, so the list
                    // must use that exact spelling.
                    string col_number = raldaDex.IndexToLetters(iT);
                    if (!after && letters.Contains(col_number))
                    {
                        result.AeJKq7k(formula, columnName);
                    }

                    if (types[iT] == 3)
                    {
                        result.addColumn(table.AeX2qXg(iT), headers[iT]);
                    }
                    else if (types[iT] == 2)
                    {
                        result.addColumn(table.Aejkwj(iT), headers[iT]);
                    }
                    else if (types[iT] == 1)
                    {
                        result.addColumn(table.Aexqkk(iT), headers[iT]);
                    }
                    else if (types[iT] == 10)
                    {
                        result.AeJKq7k(table.Ae9j7v5w5j[iT], headers[iT]);
                    }
                    else
                    {
                        result.AeXZ3k0q(headers[iT]);
                    }

                    if (after && letters.Contains(col_number))
                    {
                        result.AeJKq7k(formula, columnName);
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else
            {
                // With no names and no letters, all columns are copied unchanged and the formula
                // column is added once at the end.
                for (int i = headers.Count, iT = 0; iT < i; iT++)
                {
                    if (types[iT] == 3)
                    {
                        result.addColumn(table.AeX2qXg(iT), headers[iT]);
                    }
                    else if (types[iT] == 2)
                    {
                        result.addColumn(table.Aejkwj(iT), headers[iT]);
                    }
                    else if (types[iT] == 1)
                    {
                        result.addColumn(table.Aexqkk(iT), headers[iT]);
                    }
                    else if (types[iT] == 10)
                    {
                        result.AeJKq7k(table.Ae9j7v5w5j[iT], headers[iT]);
                    }
                    else
                    {
                        result.AeXZ3k0q(headers[iT]);
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }

                // Appended after the copy loop, so it becomes the last column.
                result.AeJKq7k(formula, columnName);
            }

            // The current table is replaced only here. An early return on cancellation leaves the
            // previous table in place.
            Ae3kJ6vk["ᴁ Current Table"] = result;
            return null;
        }
    }
}
