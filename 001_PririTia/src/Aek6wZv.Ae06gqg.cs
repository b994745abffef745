/*
 * Seven async handlers of the partial class Aek6wZv each work on the aeTable held under "ᴁ Current
 * Table" in the Aek3x1gV dictionary, and each adds an empty aeTable there first when the key is
 * missing. Each handler takes its settings from Aex5w1b7y (a string), Aeq0b6jw (a list of strings)
 * and Ae3qq6vg (a flag). Where columns are involved it turns names or letters into zero-based
 * indexes and then calls one method on the table. AeJ5v9v2y and Ae2jg9wJ call methods on the
 * stored table and leave the entry in place; the other handlers build or obtain a table and store
 * it back under the same key. Each handler returns null or a message string. Handlers that check
 * the CancellationTokenSource return raldaDex.g[48] when it is signalled.
 */
namespace PririTia
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO.Compression;
    using System.Linq;
    using System.Net.Http;
    using System.Runtime.InteropServices;
    using System.Net.Mail;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.ExceptionServices;
    using System.Security.Cryptography;
    using System.Text.Json;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Windows.Forms.VisualStyles;
    using Microsoft.Win32;
    using System.Media;
    using raldaDex;
    using ExcelDna.Integration;
    using Microsoft.AspNetCore.Components.WebView.WindowsForms;
    using MimeKit;
    using static raldaDex.raldaDex;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Media.Media3D;
    using Microsoft.AspNetCore.Components.Web;
    using System.Runtime.Serialization.Json;
    using System.Security.Claims;
    using System.Security.Policy;

    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Picks an operation from the string for raldaDex.g[647] and turns the configured columns
        /// into a list of indexes, using a different parsing rule for each operation. It then sends
        /// the list, along with the operation's other settings, to one aeTable method. The result
        /// is the error text from the resolution step or from that table call, or null. An
        /// operation string that matches none of the branches below reaches the end with err still
        /// null.
        /// </summary>
        private async Task<string> AeJ5v9v2y(string command, CancellationTokenSource cts)
        {
            // Creating the entry here means the indexer read just below cannot throw a missing-key
            // exception.
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable((object)this));
            }

            aeTable table = Aek3x1gV["ᴁ Current Table"];
            // A table where AeKk5zj is 0 needs no work, except for the operations that add a titled
            // column. Null means no message.
            if (table.AeKk5zj == 0 && !new[] { raldaDex.g[649], raldaDex.g[650], raldaDex.g[651] }.Contains(Aex5w1b7y(raldaDex.g[647])))
            {
                return null;
            }

            string err = null;
            var columnNames = table.Ae5jBY2g;
            var columnTypes = table.Aex1kqV;
            // This flag chooses how every column list below is read. When it is set, entries are
            // letters turned into indexes by raldaDex.Ae2xZxg. Otherwise entries are header names,
            // matched without regard to case.
            var useColumnLetters = Ae3qq6vg(raldaDex.g[623]);
            List<int> columnIndexes = new List<int>();
            int columnCount = table.Ae5jBY2g.Count;
            // Set when the list asks for the columns after the last one chosen to be added as
            // well, either through the "ZZZ" marker (letters) or through "LastColumn" (names).
            bool includeFollowing = false;

            string operation = Aex5w1b7y(raldaDex.g[647]);

            // When AeKk5zj is 0, only the three title-adding operations get past the opening
            // check, and their index list stays empty here.
            if (table.AeKk5zj > 0)
            {
                // This general branch covers every operation except raldaDex.g[648] to g[651]. It
                // reads one list: g[578] as letters or g[577] as names.
                if (!operation.Equals(raldaDex.g[648]) && !operation.Equals(raldaDex.g[649]) && !operation.Equals(raldaDex.g[650]) && !operation.Equals(raldaDex.g[651]))
                {
                    if (useColumnLetters)
                    {
                        List<string> columnLetters = Aeq0b6jw(raldaDex.g[578]);

                        // "ZZZ" is not a column. It only switches on includeFollowing and is
                        // skipped in the loop below.
                        if (columnLetters.Contains("ZZZ"))
                        {
                            includeFollowing = true;
                        }

                        foreach (string letter in columnLetters)
                        {
                            if (letter == "ZZZ")
                            {
                                continue;
                            }

                            int index = raldaDex.Ae2xZxg(letter);
                            // In this branch a letter past the last column is dropped without an
                            // error. The four specific branches below return an error in that
                            // case.
                            if (index < columnCount)
                            {
                                columnIndexes.Add(index);
                            }
                        }
                    }
                    else
                    {
                        List<string> columnList = Aeq0b6jw(raldaDex.g[577]);
                        foreach (string name in columnList)
                        {
                            bool found = false;
                            int count = columnNames.Count;
                            for (int i = 0; i < count; i++)
                            {
                                // The first header that matches wins, so when two headers differ
                                // only in case, the left one is used.
                                if (name.ToLower() == columnNames[i].ToLower())
                                {
                                    found = true;
                                    columnIndexes.Add(i);
                                    break;
                                }
                            }

                            if (found == false)
                            {
                                // A name that matches no header is accepted only when the list
                                // also holds "LastColumn" and at least one column was already
                                // found. Example: ["Qty","LastColumn"] with Qty at index 2 sets
                                // includeFollowing. ["LastColumn","Qty"] returns the error on
                                // "LastColumn", because nothing has been found yet. Once
                                // "LastColumn" is in the list, any other unmatched name after a
                                // hit is also passed over without an error.
                                if (columnList.Contains("LastColumn") && columnIndexes.Count > 0)
                                {
                                    includeFollowing = true;
                                }
                                else
                                {
                                    // The error text is raldaDex.g[652] followed by
                                    // raldaDex.Aekbg1g and the name that was not found.
                                    return raldaDex.g[652] + raldaDex.Aekbg1g + name;
                                }
                            }
                        }
                    }

                    if (includeFollowing && columnIndexes.Count > 0)
                    {
                        // Sorting comes first so that the last element is the rightmost chosen
                        // column. The extra columns are appended after it, so the list stays in
                        // ascending order.
                        columnIndexes.Sort();
                        int lastIndex = columnIndexes[columnIndexes.Count - 1];
                        if (lastIndex + 1 < columnNames.Count)
                        {
                            int count = columnNames.Count;
                            for (int i = lastIndex + 1; i < count; i++)
                            {
                                // Only following columns whose type code is 2 or 0 are added.
                                // Example: six columns, chosen [3,1], codes at indexes 4 and 5 are
                                // 2 and 1. After sorting the list is [1,3]; index 4 is added and
                                // index 5 is skipped, giving [1,3,4].
                                if (columnTypes[i] == 2 || columnTypes[i] == 0)
                                {
                                    columnIndexes.Add(i);
                                }
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[648]))
                {
                    // For g[648], letters come from g[653] and names from g[654]. Every entry must
                    // resolve, and the first one that does not ends the method with the error
                    // text.
                    if (useColumnLetters)
                    {
                        List<string> letters = Aeq0b6jw(raldaDex.g[653]);
                        foreach (string letter in letters)
                        {
                            int index = raldaDex.Ae2xZxg(letter);
                            if (index < columnCount)
                            {
                                columnIndexes.Add(index);
                            }
                            else
                            {
                                return raldaDex.g[652] + raldaDex.Aekbg1g + letter;
                            }
                        }
                    }
                    else
                    {
                        List<string> names = Aeq0b6jw(raldaDex.g[654]);
                        foreach (string name in names)
                        {
                            bool found = false;
                            int count = columnNames.Count;
                            for (int i = 0; i < count; i++)
                            {
                                if (name.ToLower() == columnNames[i].ToLower())
                                {
                                    found = true;
                                    columnIndexes.Add(i);
                                    break;
                                }
                            }

                            if (found == false)
                            {
                                return raldaDex.g[652] + raldaDex.Aekbg1g + name;
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[649]))
                {
                    // Same resolution as the g[648] branch: every letter or name in g[653] or
                    // g[654] must resolve, or the method returns the error text.
                    if (useColumnLetters)
                    {
                        List<string> letters = Aeq0b6jw(raldaDex.g[653]);
                        foreach (string letter in letters)
                        {
                            int index = raldaDex.Ae2xZxg(letter);
                            if (index < columnCount)
                            {
                                columnIndexes.Add(index);
                            }
                            else
                            {
                                return raldaDex.g[652] + raldaDex.Aekbg1g + letter;
                            }
                        }
                    }
                    else
                    {
                        List<string> names = Aeq0b6jw(raldaDex.g[654]);
                        foreach (string name in names)
                        {
                            bool found = false;
                            int count = columnNames.Count;
                            for (int i = 0; i < count; i++)
                            {
                                if (name.ToLower() == columnNames[i].ToLower())
                                {
                                    found = true;
                                    columnIndexes.Add(i);
                                    break;
                                }
                            }

                            if (found == false)
                            {
                                return raldaDex.g[652] + raldaDex.Aekbg1g + name;
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[650]))
                {
                    // With letters, each loop below stops after its first entry. g[653] gives one
                    // start index and g[655] gives one end index, so the list holds at most two
                    // items. An empty list adds nothing.
                    if (useColumnLetters)
                    {
                        foreach (string letter in Aeq0b6jw(raldaDex.g[653]))
                        {
                            int index = raldaDex.Ae2xZxg(letter);
                            if (index < columnCount)
                            {
                                columnIndexes.Add(index);

                                break;
                            }
                            else
                            {
                                return raldaDex.g[652] + raldaDex.Aekbg1g + letter;
                            }
                        }

                        foreach (string letter in Aeq0b6jw(raldaDex.g[655]))
                        {
                            if (letter == "ZZZ")
                            {
                                // "ZZZ" as the second letter stands for the last column. With 5
                                // column types it adds index 4.
                                columnIndexes.Add(columnTypes.Count - 1);

                                break;
                            }

                            int index = raldaDex.Ae2xZxg(letter);
                            if (index < columnCount)
                            {
                                columnIndexes.Add(index);

                                break;
                            }
                            else
                            {
                                return raldaDex.g[652] + raldaDex.Aekbg1g + letter;
                            }
                        }
                    }
                    else
                    {
                        // With names, neither loop breaks after a match, so every name in g[654]
                        // and in g[656] is added, unlike the letter form above.
                        foreach (string name in Aeq0b6jw(raldaDex.g[654]))
                        {
                            bool found = false;
                            int count = columnNames.Count;
                            for (int i = 0; i < count; i++)
                            {
                                if (name.ToLower() == columnNames[i].ToLower())
                                {
                                    found = true;
                                    columnIndexes.Add(i);
                                    break;
                                }
                            }

                            if (found == false)
                            {
                                return raldaDex.g[652] + raldaDex.Aekbg1g + name;
                            }
                        }

                        foreach (string name in Aeq0b6jw(raldaDex.g[656]))
                        {
                            bool found = false;
                            int count = columnNames.Count;
                            for (int i = 0; i < count; i++)
                            {
                                if (name.ToLower() == columnNames[i].ToLower())
                                {
                                    found = true;
                                    columnIndexes.Add(i);
                                    break;
                                }
                            }

                            if (found == false)
                            {
                                if (name == "LastColumn")
                                {
                                    // The loop leaves lastIndex at columnTypes.Count - 1, or at 0
                                    // when there are no types. With 5 columns it adds 4.
                                    int lastIndex = 0;
                                    for (int i = 0; i < columnTypes.Count; i++)
                                    {
                                        lastIndex = i;
                                    }

                                    columnIndexes.Add(lastIndex);
                                }
                                else
                                {
                                    return raldaDex.g[652] + raldaDex.Aekbg1g + name;
                                }
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[651]))
                {
                    // For g[651], one start and one end are read as single strings, and every
                    // index from the start up to the end is collected.
                    if (useColumnLetters)
                    {
                        string startLetter = Aex5w1b7y(raldaDex.g[653]);
                        int startIndex = raldaDex.Ae2xZxg(startLetter);
                        if (startIndex < columnCount)
                        {
                            columnIndexes.Add(startIndex);
                        }
                        else
                        {
                            return raldaDex.g[652] + raldaDex.Aekbg1g + startLetter;
                        }

                        // firstIndex is the start index that was just added. It is the only item
                        // in the list at this point.
                        int firstIndex = columnIndexes[columnIndexes.Count - 1];
                        int endIndex = raldaDex.Ae2xZxg(Aex5w1b7y(raldaDex.g[655]));
                        // The loop runs to the last column but adds only indexes up to endIndex.
                        // Example: start 1, end 3, six columns gives [1,2,3]. An end below the
                        // start leaves only [start], and an end past the last column stops at the
                        // last column.
                        if (firstIndex + 1 < columnTypes.Count)
                        {
                            for (int i = firstIndex + 1; i < columnTypes.Count; i++)
                            {
                                if (i <= endIndex)
                                {
                                    columnIndexes.Add(i);
                                }
                            }
                        }
                    }
                    else
                    {
                        string startName = Aex5w1b7y(raldaDex.g[654]);
                        bool found = false;
                        int count = columnNames.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (startName.ToLower() == columnNames[i].ToLower())
                            {
                                found = true;
                                columnIndexes.Add(i);
                                break;
                            }
                        }

                        if (found == false)
                        {
                            return raldaDex.g[652] + raldaDex.Aekbg1g + startName;
                        }

                        int firstIndex = columnIndexes[columnIndexes.Count - 1];
                        // endIndex starts equal to the start so it has a value. Each path below
                        // either replaces it or returns.
                        int endIndex = firstIndex;

                        string endName = Aex5w1b7y(raldaDex.g[656]);
                        bool endFound = false;
                        int endCount = columnNames.Count;
                        for (int i = 0; i < endCount; i++)
                        {
                            if (endName.ToLower() == columnNames[i].ToLower())
                            {
                                endFound = true;
                                endIndex = i;
                                break;
                            }
                        }

                        if (endFound == false)
                        {
                            if (endName == "LastColumn")
                            {
                                // Setting endIndex to Count puts it past every index. The loop
                                // bound then stops at the last column, so "LastColumn" selects
                                // everything from the start onward.
                                endIndex = columnNames.Count;
                            }
                            else
                            {
                                return raldaDex.g[652] + raldaDex.Aekbg1g + endName;
                            }
                        }

                        if (firstIndex + 1 < columnTypes.Count)
                        {
                            for (int i = firstIndex + 1; i < columnTypes.Count; i++)
                            {
                                if (i <= endIndex)
                                {
                                    columnIndexes.Add(i);
                                }
                            }
                        }
                    }
                }
            }

            // outputName is assigned only in the g[657] and g[648] branches, which are the only
            // branches that read it.
            string outputName;

            if (operation == raldaDex.g[657])
            {
                if (table.AeKk5zj == 0)
                {
                    return null;
                }

                outputName = Aex5w1b7y(raldaDex.g[658]);
                // The expression is passed through Ae3qKQW together with cts before it is used.
                string expression = await Ae3qKQW(Aex5w1b7y(raldaDex.g[659]), cts);

                // Ae8jx8xY is called once for each chosen index, and err keeps only the value
                // returned by the last call.
                foreach (int index in columnIndexes)
                {
                    err = table.Ae8jx8xY(index, outputName, expression);
                }
            }
            else if (operation == raldaDex.g[660])
            {
                if (table.AeKk5zj == 0)
                {
                    return null;
                }

                string firstValue = Aex5w1b7y(raldaDex.g[661]);
                string secondValue = Aex5w1b7y(raldaDex.g[662]);
                err = table.Aeq9jKG(columnIndexes, firstValue, secondValue);
            }
            else if (operation == raldaDex.g[663])
            {
                if (table.AeKk5zj == 0)
                {
                    return null;
                }

                string firstValue = Aex5w1b7y(raldaDex.g[664]);
                string secondValue = Aex5w1b7y(raldaDex.g[665]);
                err = table.Ae6q2k2x2z(columnIndexes, firstValue, secondValue);
            }
            else if (operation == raldaDex.g[666])
            {
                if (table.AeKk5zj == 0)
                {
                    return null;
                }

                string countText = Aex5w1b7y(raldaDex.g[667]);
                string firstValue = Aex5w1b7y(raldaDex.g[668]);
                string secondValue = Aex5w1b7y(raldaDex.g[669]);
                int count = 0;
                // The count must parse as an int and must not be zero. Example: "abc" or "0"
                // returns raldaDex.g[670], while "-2" gets through.
                if (!int.TryParse(countText, out count) || count == 0)
                {
                    return raldaDex.g[670];
                }

                err = table.Aeqyyj(columnIndexes, count, firstValue, secondValue);
            }
            else if (operation == raldaDex.g[671])
            {
                if (table.AeKk5zj == 0)
                {
                    return null;
                }

                string firstValue = Aex5w1b7y(raldaDex.g[672]);
                string secondValue = Aex5w1b7y(raldaDex.g[673]);
                string thirdValue = Aex5w1b7y(raldaDex.g[674]);
                err = table.AeqVyJ(columnIndexes, firstValue, secondValue, thirdValue);
            }
            else if (operation == raldaDex.g[648])
            {
                // This branch has no zero-row return, but it only runs when AeKk5zj is above 0,
                // because the opening check stops g[648] at 0. The value goes through Ae3qKQW, and
                // Ae3xw3b6q turns the option text into an AeKGgV.
                outputName = Aex5w1b7y(raldaDex.g[675]);
                string value = await Ae3qKQW(Aex5w1b7y(raldaDex.g[205]), cts);
                Aek6wZv.AeKGgV option = Ae3xw3b6q(Aex5w1b7y(raldaDex.g[676]));
                err = table.AeqyyZ(columnIndexes, outputName, option, value);
            }
            else if (operation == raldaDex.g[649])
            {
                string columnTitle = Aex5w1b7y(raldaDex.g[675]);
                // This is the case the opening check lets through. With AeKk5zj at 0, the table
                // gets only a column with this title from Ae0x5qvx, and nothing else is done.
                if (table.AeKk5zj == 0)
                {
                    table.Ae0x5qvx(columnTitle);
                    return null;
                }

                Aek6wZv.AeKGgV option = Ae3xw3b6q(Aex5w1b7y(raldaDex.g[676]));
                string value = Aex5w1b7y(raldaDex.g[677]);
                err = table.Aebxk(columnIndexes, columnTitle, option, value);
            }
            else if (operation == raldaDex.g[650])
            {
                string columnTitle = Aex5w1b7y(raldaDex.g[675]);
                if (table.AeKk5zj == 0)
                {
                    table.Ae0x5qvx(columnTitle);
                    return null;
                }

                // The option for g[650] is read from g[678], and for g[651] from g[679], not from
                // g[676].
                Aek6wZv.AeKGgV option = Ae3xw3b6q(Aex5w1b7y(raldaDex.g[678]));
                err = table.AeQYyQ(columnIndexes, columnTitle, option);
            }
            else if (operation == raldaDex.g[651])
            {
                string columnTitle = Aex5w1b7y(raldaDex.g[675]);
                if (table.AeKk5zj == 0)
                {
                    table.Ae0x5qvx(columnTitle);
                    return null;
                }

                Aek6wZv.AeKGgV option = Ae3xw3b6q(Aex5w1b7y(raldaDex.g[679]));
                err = table.AeqQz9j(columnIndexes, columnTitle, option);
            }

            return err;
        }

        /// <summary>
        /// Combines the current table with a second table through AeQKBG, which fills a new
        /// aeTable. The new table then becomes the current one. The settings are passed on as they
        /// are: column names from g[577], four flags and three modes parsed by AeJ0qgJ.
        /// </summary>
        private async Task<string> AejGwZ(string command, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable((object)this));
            }

            string otherTableName = Aex5w1b7y(raldaDex.g[615]);
            // Both the name and the source text go through Ae5vYY before they are used.
            otherTableName = await Ae5vYY(otherTableName, cts);

            string otherTableSource = Aex5w1b7y(raldaDex.g[616]);
            otherTableSource = await Ae5vYY(otherTableSource, cts);

            aeTable otherTable = null;

            // A non-empty source has priority: the table is loaded through AejbWx.AeqZ8jV and the
            // name is ignored. A non-empty name is looked up in Aek3x1gV, and if it is missing the
            // method returns raldaDex.g[680].
            if (!string.IsNullOrEmpty(otherTableSource))
            {
                otherTable = await AejbWx.AeqZ8jV(otherTableSource, cts);
            }
            else if (!string.IsNullOrEmpty(otherTableName) && !Aek3x1gV.TryGetValue(otherTableName, out otherTable))
            {
                return raldaDex.g[680];
            }

            // otherTable is still null here when both strings were empty or when AeqZ8jV returned
            // null. Either case returns raldaDex.g[681].
            if (otherTable == null)
            {
                return raldaDex.g[681];
            }

            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
            aeTable resultTable = new aeTable((object)this);

            List<string> columnNames = Aeq0b6jw(raldaDex.g[577]);
            var optionA = Ae3qq6vg(raldaDex.g[682]);
            var optionB = Ae3qq6vg(raldaDex.g[683]);
            var ignoreCase = Ae3qq6vg("ignorecase");
            var optionC = Ae3qq6vg(raldaDex.g[684]);
            Aek6wZv.Aejyq0v modeA = AeJ0qgJ(Aex5w1b7y(raldaDex.g[685]));
            Aek6wZv.Aejyq0v modeB = AeJ0qgJ(Aex5w1b7y(raldaDex.g[686]));
            Aek6wZv.Aejyq0v modeC = AeJ0qgJ(Aex5w1b7y(raldaDex.g[687]));

            string result = await currentTable.AeQKBG(otherTable, resultTable, columnNames, optionA, optionB, ignoreCase, optionC, modeA, modeB, modeC, cts);

            // The result table replaces the current one even when AeQKBG returned a message.
            Aek3x1gV["ᴁ Current Table"] = resultTable;

            return result;
        }

        /// <summary>
        /// Finds the second table in the same way as AejGwZ, then works in one of two modes. When
        /// the mode string equals raldaDex.g[694], Ae0qJ0g0v is called on the current table.
        /// Otherwise AeQ3ky6z fills a new table, which becomes the current one. Both paths return
        /// the message from the call they made.
        /// </summary>
        private async Task<string> AeJGw9q(string command, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable((object)this));
            }

            string result = null;

            string otherTableName = Aex5w1b7y(raldaDex.g[615]);
            otherTableName = await Ae5vYY(otherTableName, cts);

            string otherTableSource = Aex5w1b7y(raldaDex.g[616]);
            otherTableSource = await Ae5vYY(otherTableSource, cts);

            aeTable otherTable = null;

            if (!string.IsNullOrEmpty(otherTableSource))
            {
                otherTable = await AejbWx.AeqZ8jV(otherTableSource, cts);
            }
            else if (!string.IsNullOrEmpty(otherTableName) && !Aek3x1gV.TryGetValue(otherTableName, out otherTable))
            {
                return raldaDex.g[680];
            }

            if (otherTable == null)
            {
                return raldaDex.g[681];
            }

            aeTable currentTable = Aek3x1gV["ᴁ Current Table"];
            aeTable resultTable = new aeTable((object)this);

            // Unlike AejGwZ, the values read from g[687] and g[686] are used here as plain
            // strings, not parsed by AeJ0qgJ.
            List<string> columnNames = Aeq0b6jw(raldaDex.g[577]);

            var ignoreCase = Ae3qq6vg("ignorecase");
            var optionC = Ae3qq6vg(raldaDex.g[684]);
            string mode = Aex5w1b7y(raldaDex.g[688]);
            string optionA = Aex5w1b7y(raldaDex.g[687]);
            string optionB = Aex5w1b7y(raldaDex.g[686]);

            // The list returned for g[689] is not stored, so only the call itself happens here.
            Aeq0b6jw(raldaDex.g[689]);

            string valueA = Aex5w1b7y(raldaDex.g[690]);
            string valueB = Aex5w1b7y(raldaDex.g[691]);
            string valueC = Aex5w1b7y(raldaDex.g[692]);
            string valueD = Aex5w1b7y(raldaDex.g[693]);

            if (mode == raldaDex.g[694])
            {
                string message = await currentTable.Ae0qJ0g0v(otherTable, columnNames, ignoreCase, optionC, valueA, valueB, valueC, valueD, cts);
                // This stores the same currentTable reference back, so the entry still points at
                // the table that Ae0qJ0g0v was called on.
                Aek3x1gV["ᴁ Current Table"] = currentTable;
                result = message;
            }
            else
            {
                string message = await currentTable.AeQ3ky6z(otherTable, resultTable, columnNames, optionA, optionB, ignoreCase, optionC, cts);

                // resultTable is a fresh aeTable, so in this mode the current entry is swapped for
                // the table that AeQ3ky6z filled.
                Aek3x1gV["ᴁ Current Table"] = resultTable;
                result = message;
            }

            return result;
        }

        /// <summary>
        /// Applies one type conversion for each entry of the g[695] list to the current table, in
        /// list order. Each entry names a column, then raldaDex.Aekbg1g, then a conversion word and
        /// a format. Entries without Aekbg1g are skipped. The first column that cannot be found
        /// stops the loop with raldaDex.g[696], and conversions already applied stay in effect.
        /// </summary>
        private async Task<string> Ae2jg9wJ(string command, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable((object)this));
            }

            aeTable table = Aek3x1gV["ᴁ Current Table"];
            // An empty table (AeKk5zj of 0) returns null before any entry is read.
            if (table.AeKk5zj == 0)
            {
                return null;
            }

            var useColumnLetters = Ae3qq6vg(raldaDex.g[623]);
            List<string> specs = Aeq0b6jw(raldaDex.g[695]);

            string error = null;

            foreach (string spec in specs)
            {
                string entry = spec;
                // An entry ending in a space and "♦" gets one more space on the end, so the text
                // after the last space is still followed by a space when it is later split at
                // spaces.
                if (entry != null && entry.EndsWith(char.ToString(' ') + "♦"))
                {
                    entry += " ";
                }

                if (entry.Contains(raldaDex.Aekbg1g))
                {
                    int columnIndex = -1;

                    if (useColumnLetters)
                    {
                        // In letter form the column is the text before the first space. The index
                        // from Ae2xZxg is used without comparing it to the column count.
                        columnIndex = raldaDex.Ae2xZxg(entry.Substring(0, entry.IndexOf(' ')));
                    }
                    else
                    {
                        // In name form the column name is the text between the first space and
                        // Aekbg1g. It is compared with AeKJ2jk(i) by exact, case-sensitive
                        // equality, unlike the case-insensitive matching in the other handlers.
                        string columnName = entry.Substring(entry.IndexOf(' ') + 1, entry.IndexOf(raldaDex.Aekbg1g) - entry.IndexOf(' ') - 1);
                        for (int count = table.Ae5jBY2g.Count, i = 0; i < count; i++)
                        {
                            if (table.AeKJ2jk(i) == columnName)
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }

                    if (columnIndex == -1)
                    {
                        error = raldaDex.g[696];
                        break;
                    }

                    // rest starts three characters after the start of Aekbg1g. Its first space
                    // separates the conversion word, which AejzQq maps to an Aejv8kW value, from
                    // the format, which is everything after that space.
                    string rest = entry.Substring(entry.IndexOf(raldaDex.Aekbg1g) + 3);

                    // currentType is read once, before any conversion. The final check in each
                    // branch reads the type again after the first call.
                    int currentType = table.Ae1x1jv0x(columnIndex);
                    Aek6wZv.Aejv8kW conversion = AejzQq(rest.Substring(0, rest.IndexOf(' ')));
                    string format = rest.Substring(rest.IndexOf(' ') + 1);

                    // Each conversion branch does the same kind of work. currentType chooses a
                    // first call with string.Empty; the last test reads the type again, so a column
                    // converted by that first call is converted again with the parsed format. A
                    // column whose type is not named in the branch is left unchanged.
                    if (conversion == Aek6wZv.Aejv8kW.AekJz9j)
                    {
                        if (currentType == 2)
                        {
                            table.AeJQY1j(columnIndex, string.Empty);
                        }
                        else if (currentType == 3)
                        {
                            table.Aej1vkK(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 1)
                        {
                            table.Aej5vk3b(columnIndex, format);
                        }
                    }
                    else if (conversion == Aek6wZv.Aejv8kW.AeX4vJq)
                    {
                        if (currentType == 3)
                        {
                            table.Aej1vkK(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 1)
                        {
                            table.Ae6j6q0y6x(columnIndex, format);
                        }
                    }
                    else if (conversion == Aek6wZv.Aejv8kW.Ae6kj0zq)
                    {
                        if (currentType == 2)
                        {
                            table.AeJQY1j(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 1)
                        {
                            table.Aej9vKV(columnIndex, format);
                        }
                    }
                    else if (conversion == Aek6wZv.Aejv8kW.AeXvq0g)
                    {
                        if (currentType == 3)
                        {
                            table.AejqY0z(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 2)
                        {
                            table.AeJQY1j(columnIndex, format);
                        }
                    }
                    else if (conversion == Aek6wZv.Aejv8kW.Aex5zzz)
                    {
                        if (currentType == 1)
                        {
                            table.Ae6j6q0y6x(columnIndex, string.Empty);
                        }
                        else if (currentType == 3)
                        {
                            table.AejqY0z(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 2)
                        {
                            table.Ae2qY6gy(columnIndex, format);
                        }
                    }
                    else if (conversion == Aek6wZv.Aejv8kW.Aex2v3q5w)
                    {
                        if (currentType == 1)
                        {
                            table.Ae6j6q0y6x(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 2)
                        {
                            table.AeJQ3yq(columnIndex, format);
                        }
                    }
                    else if (conversion == Aek6wZv.Aejv8kW.AekQ4gj)
                    {
                        if (currentType == 2)
                        {
                            table.AeJQ3yq(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 3)
                        {
                            table.Aej1vkK(columnIndex, format);
                        }
                    }
                    else if (conversion == Aek6wZv.Aejv8kW.AeXVzg)
                    {
                        if (currentType == 1)
                        {
                            table.Aej9vKV(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 3)
                        {
                            table.AejqY0z(columnIndex, format);
                        }
                    }
                    else if (conversion == Aek6wZv.Aejv8kW.Aek3q2gq)
                    {
                        if (currentType == 1)
                        {
                            table.Aej9vKV(columnIndex, string.Empty);
                        }
                        else if (currentType == 2)
                        {
                            table.AeJQ3yq(columnIndex, string.Empty);
                        }

                        if (table.Ae1x1jv0x(columnIndex) == 3)
                        {
                            table.AeJ7vkX(columnIndex, format);
                        }
                    }
                }

                // Cancellation is checked after each entry, including skipped ones. Conversions
                // made before that point stay on the table.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.g[48];
                }
            }

            return error;
        }

        /// <summary>
        /// piovt summarise
        /// </summary>
        private async Task<string> Aej6x6bQ(string command, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable((object)this));
            }

            var optionA = Ae3qq6vg(raldaDex.g[697]);
            var optionB = Ae3qq6vg(raldaDex.g[698]);
            var perColumnMode = Ae3qq6vg(raldaDex.g[699]);
            var ignoreCase = Ae3qq6vg("ignorecase");
            var optionC = Ae3qq6vg(raldaDex.g[684]);
            var addExtra = Ae3qq6vg(raldaDex.g[700]);

            string modeTextA = Aex5w1b7y(raldaDex.g[701]);
            Aek6wZv.Aejyq0v modeA = AeJ0qgJ(modeTextA);
            string modeTextB = Aex5w1b7y(raldaDex.g[702]);
            Aek6wZv.Aejyq0v modeB = AeJ0qgJ(modeTextB);
            string modeTextC = Aex5w1b7y(raldaDex.g[703]);
            Aek6wZv.Aejyq0v modeC = AeJ0qgJ(modeTextC);
            aeTable sourceTable = Aek3x1gV["ᴁ Current Table"];
            if (sourceTable.AeKk5zj == 0)
            {
                if (addExtra)
                {
                    sourceTable.Ae0x5qvx(raldaDex.g[441]);
                }

                return null;
            }

            var columnCount = sourceTable.Ae5jBY2g.Count;

            var columnNames = sourceTable.Ae5jBY2g;
            _ = sourceTable.Aex1kqV;

            var useColumnLetters = Ae3qq6vg(raldaDex.g[623]);

            List<int> keyColumns = new List<int>();

            if (useColumnLetters)
            {
                foreach (string letter in Aeq0b6jw(raldaDex.g[578]))
                {
                    int index = raldaDex.Ae2xZxg(letter);
                    if (index < columnCount)
                    {
                        keyColumns.Add(index);
                    }
                    else
                    {
                        return raldaDex.g[704] + raldaDex.Aekbg1g + letter;
                    }
                }
            }
            else
            {
                foreach (string name in Aeq0b6jw(raldaDex.g[577]))
                {
                    bool found = false;
                    int count = columnNames.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Key names are matched without regard to case, and the first matching
                        // header is used.
                        if (name.ToLower() == columnNames[i].ToLower())
                        {
                            found = true;
                            keyColumns.Add(i);
                            break;
                        }
                    }

                    if (!found)
                    {
                        return raldaDex.g[704] + raldaDex.Aekbg1g + name;
                    }
                }
            }

            bool invertedOptionA = !optionA;

            // Ae8qB0jQ receives the negated g[697] flag together with the case and g[684] flags.
            // It returns a SortedList of int keys to lists of ints, which every column builder
            // below shares.
            SortedList<int, List<int>> groups = sourceTable.Ae8qB0jQ(keyColumns, ignoreCase, optionC, invertedOptionA);

            _ = sourceTable.Aex1kqV;

            // Cancellation after grouping returns before any output column is built, so the
            // current table is unchanged.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            aeTable resultTable = new aeTable((object)this);
            string result = null;

            for (int column = 0; column < columnCount; column++)
            {
                // When the g[699] flag is set, key columns are copied per group by Ae8xkKX and
                // every other column goes through Ae0q7zgX with the three modes. When the flag is
                // clear, AeJXJ6z builds every column.
                if (perColumnMode)
                {
                    if (keyColumns.Contains(column))
                    {
                        result = resultTable.Ae8xkKX(sourceTable, column, groups);
                    }
                    else
                    {
                        result = await resultTable.Ae0q7zgX(sourceTable, column, groups, modeA, modeB, modeC, cts);
                    }
                }
                else
                {
                    // result is overwritten on each pass, so only the message for the last column
                    // is returned.
                    result = resultTable.AeJXJ6z(sourceTable, column, groups, optionA, optionB);
                }

                if (cts.IsCancellationRequested)
                {
                    // Cancellation inside the loop returns before the replacement below, leaving
                    // the previous current table in place.
                    return raldaDex.g[48];
                }
            }

            if (addExtra)
            {
                // AejgqG receives the same groups and flags, and runs only after all columns are
                // built.
                resultTable.AejgqG(sourceTable, groups, perColumnMode, optionA, optionB);
            }

            Aek3x1gV["ᴁ Current Table"] = resultTable;

            return result;
        }

        /// <summary>
        /// Filters or reduces the current table through AeQBqK and keeps the result when AeQBqK
        /// reports no message. When readOptions is false, all three flags stay false and only the
        /// selection text and the column list from g[710] are used.
        /// </summary>
        private async Task<string> AeXjqW(string command, bool readOptions, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable((object)this));
            }

            // isSelected is true only when the string for g[705] equals raldaDex.g[706], ignoring
            // case.
            bool isSelected = Aex5w1b7y(raldaDex.g[705]).Equals(raldaDex.g[706], System.StringComparison.OrdinalIgnoreCase);
            bool optionA;
            if (readOptions)
            {
                optionA = Ae3qq6vg(raldaDex.g[707]);
            }
            else
            {
                optionA = false;
            }

            bool optionB = false;
            if (readOptions)
            {
                optionB = Ae3qq6vg(raldaDex.g[708]);
            }

            bool failIfEmpty = false;
            if (readOptions)
            {
                failIfEmpty = Ae3qq6vg(raldaDex.g[709]);
            }

            List<string> columnNames = Aeq0b6jw(raldaDex.g[710]);

            aeTable table = Aek3x1gV["ᴁ Current Table"];

            // With the g[709] flag set, an empty table returns raldaDex.g[711]. Without the flag,
            // an empty table returns null.
            if (failIfEmpty && table.AeKk5zj == 0)
            {
                return raldaDex.g[711];
            }

            if (table.AeKk5zj == 0)
            {
                return null;
            }

            aeTable result = await table.AeQBqK(isSelected, optionA, optionB, columnNames, cts);
            // A non-empty Ae1vG0q5k on the returned table is treated as an error message. It is
            // returned, and the current table is left as it was.
            if (string.IsNullOrEmpty(result.Ae1vG0q5k))
            {
                Aek3x1gV["ᴁ Current Table"] = result;
            }
            else
            {
                return result.Ae1vG0q5k;
            }

            // This check runs after the replacement, so an empty result is already stored as the
            // current table when raldaDex.g[711] is returned.
            if (failIfEmpty && result.AeKk5zj == 0)
            {
                return raldaDex.g[711];
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the current table column by column into a new aeTable and adds one formula
        /// column titled with the g[675] text. It is placed before or after every column whose name
        /// or letter is listed, or at the end when neither list has entries. The new table then
        /// becomes the current one, and the method returns null.
        /// </summary>
        private async Task<string> Aej7gWx(string command, CancellationTokenSource cts)
        {
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                Aek3x1gV.Add("ᴁ Current Table", new aeTable((object)this));
            }

            aeTable table = Aek3x1gV["ᴁ Current Table"];
            if (table.AeKk5zj == 0)
            {
                return null;
            }

            string formula = Aex5w1b7y(raldaDex.g[712]);
            if (string.IsNullOrEmpty(formula))
            {
                // When g[712] is empty, the g[713] text is used instead, with braces changed to
                // square brackets. For example "={Price}*2" becomes "=[Price]*2". The ?? turns a
                // null result into an empty string.
                formula = Aex5w1b7y(raldaDex.g[713]) ?? string.Empty;
                formula = formula.Replace('{', '[').Replace('}', ']');
            }

            // Only text starting with '=' is accepted. Anything else, including empty text,
            // returns raldaDex.g[714].
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith(char.ToString('=')))
            {
                return raldaDex.g[714];
            }

            string newColumnName = Aex5w1b7y(raldaDex.g[675]);

            List<string> positionNames = Aeq0b6jw(raldaDex.g[637]);

            List<string> positionLetters = Aeq0b6jw(raldaDex.g[638]);

            var insertAfter = Ae3qq6vg(raldaDex.g[642]);
            // A missing column title returns raldaDex.g[715]. This check runs after both position
            // lists are read.
            if (string.IsNullOrEmpty(newColumnName))
            {
                return raldaDex.g[715];
            }

            aeTable resultTable = new aeTable((object)this);

            var columnNames = table.Ae5jBY2g;
            var columnTypes = table.Aex1kqV;

            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            if (positionNames.Count > 0)
            {
                int count = columnNames.Count;
                for (int i = 0; i < count; i++)
                {
                    // Position names are compared with List.Contains, so the match is exact and
                    // case-sensitive. Each matching column gets its own copy of the formula
                    // column, placed before it when the g[642] flag is clear.
                    if (!insertAfter && positionNames.Contains(columnNames[i]))
                    {
                        resultTable.AeJV3q0z(formula, newColumnName);
                    }

                    // Type codes 3, 2 and 1 are copied with addColumn from Aex7j3vv, Ae7jVw1x and
                    // Ae2xjBz. Code 10 is added again through AeJV3q0z from its AejB9wk entry, the
                    // same call used for the new formula. Any other code is added by title only
                    // through Ae0x5qvx.
                    if (columnTypes[i] == 3)
                    {
                        resultTable.addColumn(table.Aex7j3vv(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 2)
                    {
                        resultTable.addColumn(table.Ae7jVw1x(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 1)
                    {
                        resultTable.addColumn(table.Ae2xjBz(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 10)
                    {
                        resultTable.AeJV3q0z(table.AejB9wk[i], columnNames[i]);
                    }
                    else
                    {
                        resultTable.Ae0x5qvx(columnNames[i]);
                    }

                    // With the g[642] flag set, the formula column goes right after each matching
                    // column.
                    if (insertAfter && positionNames.Contains(columnNames[i]))
                    {
                        resultTable.AeJV3q0z(formula, newColumnName);
                    }

                    // A cancellation in the middle of the loop returns before the replacement, so
                    // the partly built table is dropped and the current table is unchanged.
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (positionLetters.Count > 0)
            {
                int count = columnNames.Count;
                for (int i = 0; i < count; i++)
                {

                    // Letters are compared with raldaDex.IndexToLetters(i), so the position
                    // entries must be written in the form that method produces.
                    string letters = raldaDex.IndexToLetters(i);
                    if (!insertAfter && positionLetters.Contains(letters))
                    {
                        resultTable.AeJV3q0z(formula, newColumnName);
                    }

                    if (columnTypes[i] == 3)
                    {
                        resultTable.addColumn(table.Aex7j3vv(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 2)
                    {
                        resultTable.addColumn(table.Ae7jVw1x(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 1)
                    {
                        resultTable.addColumn(table.Ae2xjBz(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 10)
                    {
                        resultTable.AeJV3q0z(table.AejB9wk[i], columnNames[i]);
                    }
                    else
                    {
                        resultTable.Ae0x5qvx(columnNames[i]);
                    }

                    if (insertAfter && positionLetters.Contains(letters))
                    {
                        resultTable.AeJV3q0z(formula, newColumnName);
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else
            {
                int count = columnNames.Count;

                for (int i = 0; i < count; i++)
                {
                    if (columnTypes[i] == 3)
                    {
                        resultTable.addColumn(table.Aex7j3vv(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 2)
                    {
                        resultTable.addColumn(table.Ae7jVw1x(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 1)
                    {
                        resultTable.addColumn(table.Ae2xjBz(i), columnNames[i]);
                    }
                    else if (columnTypes[i] == 10)
                    {
                        resultTable.AeJV3q0z(table.AejB9wk[i], columnNames[i]);
                    }
                    else
                    {
                        resultTable.Ae0x5qvx(columnNames[i]);
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }

                // With no position list, the formula column is added once, after every copied
                // column.
                resultTable.AeJV3q0z(formula, newColumnName);
            }

            // The new table replaces the current one even when a position list matched no column.
            // In that case it holds the copied columns without the formula column.
            Aek3x1gV["ᴁ Current Table"] = resultTable;

            return null;
        }
    }
}
