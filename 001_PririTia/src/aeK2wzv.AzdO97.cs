/*
 * Holds async command handlers of the partial class AeK2wzv, and each one works on the aeTable
 * kept in Ae9k1x9g8b under the key "ᴁ Current Table". Each handler first creates an empty aeTable
 * under that key if none is there, then reads its settings through AeX9wYZ, Ae7qqVY and AeQ2bQW
 * using keys from raldaDex.g. The handlers select columns, split, merge or join with a second
 * table, apply per-column rules, fill or match rows, sort, or insert a formula column. Several
 * build a new aeTable and store it under the same key, which replaces the current table. The
 * string they return is null when there is nothing to report, otherwise a message, and several
 * return raldaDex.g[48] when cancellation is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PririTia;

namespace PririTia
{
    public partial class AeK2wzv : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Works in two stages on the current table. It first turns the column settings into a list
        /// of indices, colListNew, in a way that depends on splitType. It then passes that list to
        /// the one aeTable operation that splitType names. Any column lookup that fails returns a
        /// message straight away, before any operation has run.
        /// </summary>
        private async System.Threading.Tasks.Task<string> Ae5jvkZ(string command, System.Threading.CancellationTokenSource cts)
        {
            // The entry is created here so that the indexer on the next line cannot throw on a
            // missing key.
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }

            var selectedTable = Ae9k1x9g8b["ᴁ Current Table"];
            // A table whose Ae4kk8zX is zero ends the call with null, so every branch below runs
            // only on a table where it is nonzero.
            if (selectedTable.Ae4kk8zX == 0)
                return null;

            string err = null;
            var colNames = selectedTable.AeJ1bY3z;
            var colTypes = selectedTable.Ae7xk5qK;

            // When byNumbers is true, column references are parsed with raldaDex.AeXZ3x3v. When it
            // is false, they are matched against the column names without regard to case.
            var byNumbers = Ae7qqVY(raldaDex.g[643]);

            var colListNew = new List<int>();
            var numCols = selectedTable.AeJ1bY3z.Count;
            var hasZzz = false;
            // splitType drives both stages: it picks how columns are selected in the first block
            // and which operation runs in the second.
            var splitType = AeX9wYZ(raldaDex.g[670]);

            if (selectedTable.Ae4kk8zX > 0)
            {
                // --- LOGIC BRANCH: COLUMN SELECTION ---
                if (!splitType.Equals(raldaDex.g[671]) && !splitType.Equals(raldaDex.g[672]) && !splitType.Equals(raldaDex.g[673]) && !splitType.Equals(raldaDex.g[674]))
                {
                    // This general branch handles every splitType apart from the four compared
                    // above. Here a number that is out of range is dropped without a message,
                    // while the four specific branches below return an error for it.
                    if (byNumbers)
                    {
                        var numList = AeQ2bQW(raldaDex.g[589]);
                        // The marker "ZZZ" is never parsed as a column. It only switches on the
                        // expansion step further down.
                        if (numList.Contains("ZZZ"))
                        {
                            hasZzz = true;
                        }

                        foreach (string numberStr in numList)
                        {
                            if (numberStr != "ZZZ")
                            {
                                var columnIndex = raldaDex.AeXZ3x3v(numberStr);
                                // An index at or beyond the column count is skipped, so a list
                                // such as "1, 99" on a 5-column table keeps just the first entry.
                                if (columnIndex < numCols)
                                {
                                    colListNew.Add(columnIndex);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each name selects the first column whose lowercase form matches it, and
                        // a name given twice adds its index twice.
                        var nameList = AeQ2bQW(raldaDex.g[588]);
                        foreach (string colName in nameList)
                        {
                            var foundColumn = false;
                            for (int i = 0, c = colNames.Count; i < c; i++)
                            {
                                if (colName.ToLower() == colNames[i].ToLower())
                                {
                                    foundColumn = true;
                                    colListNew.Add(i);
                                    break;
                                }
                            }
                            if (!foundColumn)
                            {
                                // An unmatched name is allowed only when the name list contains
                                // "LastColumn" and at least one column has already matched. In
                                // that case the name turns on expansion instead of failing. This
                                // applies to any unmatched name, not just "LastColumn". For
                                // example, ["Price","LastColumn"] with Price at index 2 gives [2]
                                // with expansion on.
                                if (nameList.Contains("LastColumn") && colListNew.Count > 0)
                                {
                                    hasZzz = true;
                                }
                                else
                                {
                                    // The message joins g[675], the separator raldaDex.AeK0yz4z
                                    // and the name as it was written.
                                    return raldaDex.g[675] + raldaDex.AeK0yz4z + colName; // Column not found
                                }
                            }
                        }
                    }

                    // Expand column list for "All Columns After" logic
                    if (hasZzz && colListNew.Count > 0)
                    {
                        // Sorting makes element 0 the lowest selected index. Every later column
                        // whose type is 0 or 2 is then added once. Example: selected [3,1] with
                        // types [1,2,0,1,2] sorts to [1,3], then adds 2 (type 0) and 4 (type 2)
                        // but skips nothing already present, giving [1,2,3,4].
                        colListNew.Sort();
                        var currentIdx = colListNew[0];
                        // Here i holds the column count as the upper bound, and j walks up from
                        // the lowest selected index.
                        for (int i = colNames.Count, j = currentIdx; j < i; j++)
                        {
                            if (colTypes[j] == 2 || colTypes[j] == 0)
                            {
                                if (!colListNew.Contains(j))
                                {
                                    colListNew.Add(j);
                                }
                            }
                        }
                        // The indices added by the loop were appended to the end, so the list is
                        // sorted again to restore ascending order.
                        colListNew.Sort();
                    }
                }
                else if (splitType.Equals(raldaDex.g[671]))
                {
                    // For the g[671] split, every number in the g[676] list must be a valid index.
                    // The first one out of range stops the call with a message and keeps any
                    // indices already collected from being used.
                    if (byNumbers)
                    {
                        foreach (string numberStr in AeQ2bQW(raldaDex.g[676]))
                        {
                            var index = raldaDex.AeXZ3x3v(numberStr);
                            if (index < numCols)
                            {
                                colListNew.Add(index);
                            }
                            else
                            {
                                return raldaDex.g[675] + raldaDex.AeK0yz4z + numberStr; // Column not found
                            }
                        }
                    }
                    else
                    {
                        // Names come from the g[677] list and are compared in lowercase. The first
                        // unmatched name ends the call.
                        foreach (string colName in AeQ2bQW(raldaDex.g[677]))
                        {
                            var foundColumn = false;
                            for (int i = colNames.Count, j = 0; j < i; j++)
                            {
                                if (colName.ToLower() == colNames[j].ToLower())
                                {
                                    foundColumn = true;
                                    colListNew.Add(j);
                                    break;
                                }
                            }
                            if (!foundColumn)
                            {
                                return raldaDex.g[675] + raldaDex.AeK0yz4z + colName; // Column not found
                            }
                        }
                    }
                }
                else if (splitType.Equals(raldaDex.g[672]))
                {
                    // The g[672] split selects its columns by the same rules as the g[671] split,
                    // from the same g[676] and g[677] lists.
                    if (byNumbers)
                    {
                        foreach (string numberStr in AeQ2bQW(raldaDex.g[676]))
                        {
                            var index = raldaDex.AeXZ3x3v(numberStr);
                            if (index < numCols)
                            {
                                colListNew.Add(index);
                            }
                            else
                            {
                                return raldaDex.g[675] + raldaDex.AeK0yz4z + numberStr; // Column not found
                            }
                        }
                    }
                    else
                    {
                        foreach (string colName in AeQ2bQW(raldaDex.g[677]))
                        {
                            var foundColumn = false;
                            for (int i = colNames.Count, j = 0; j < i; j++)
                            {
                                if (colName.ToLower() == colNames[j].ToLower())
                                {
                                    foundColumn = true;
                                    colListNew.Add(j);
                                    break;
                                }
                            }
                            if (!foundColumn)
                            {
                                return raldaDex.g[675] + raldaDex.AeK0yz4z + colName; // Column not found
                            }
                        }
                    }
                }
                else if (splitType.Equals(raldaDex.g[673]))
                {
                    // By number, the g[673] split uses only the first entry of each list, because
                    // every path through the loop either breaks or returns. An empty g[676] list
                    // therefore adds nothing.
                    if (byNumbers)
                    {
                        foreach (string numberStr in AeQ2bQW(raldaDex.g[676]))
                        {
                            var index = raldaDex.AeXZ3x3v(numberStr);
                            if (index < numCols)
                            {
                                colListNew.Add(index);
                                break;
                            }
                            return raldaDex.g[675] + raldaDex.AeK0yz4z + numberStr; // Column not found
                        }
                        // The second index comes from the g[678] list, where "ZZZ" stands for the
                        // last index in the column-type list, colTypes.Count - 1.
                        foreach (string numberStr in AeQ2bQW(raldaDex.g[678]))
                        {
                            if (numberStr == "ZZZ")
                            {
                                colListNew.Add(colTypes.Count - 1);
                                break;
                            }
                            var index = raldaDex.AeXZ3x3v(numberStr);
                            if (index < numCols)
                            {
                                colListNew.Add(index);
                                break;
                            }
                            return raldaDex.g[675] + raldaDex.AeK0yz4z + numberStr; // Column not found
                        }
                    }
                    else
                    {
                        // By name, every entry of both the g[677] and g[679] lists is looked up in
                        // turn, not just the first entry as in the numeric path.
                        foreach (string colName in AeQ2bQW(raldaDex.g[677]))
                        {
                            var foundColumn = false;
                            for (int i = 0, c = colNames.Count; i < c; i++)
                            {
                                if (colName.ToLower() == colNames[i].ToLower())
                                {
                                    foundColumn = true;
                                    colListNew.Add(i);
                                    break;
                                }
                            }
                            if (!foundColumn)
                            {
                                return raldaDex.g[675] + raldaDex.AeK0yz4z + colName; // Column not found
                            }
                        }
                        foreach (string colName in AeQ2bQW(raldaDex.g[679]))
                        {
                            var foundColumn = false;
                            for (int i = 0, c = colNames.Count; i < c; i++)
                            {
                                if (colName.ToLower() == colNames[i].ToLower())
                                {
                                    foundColumn = true;
                                    colListNew.Add(i);
                                    break;
                                }
                            }
                            if (!foundColumn)
                            {
                                // An unmatched "LastColumn" in the second list adds the last
                                // column's index, or 0 when there are no column types. Any other
                                // unmatched name stops the call.
                                if (colName == "LastColumn")
                                {
                                    colListNew.Add(colTypes.Count > 0 ? colTypes.Count - 1 : 0);
                                }
                                else
                                {
                                    return raldaDex.g[675] + raldaDex.AeK0yz4z + colName; // Column not found
                                }
                            }
                        }
                    }
                }
                else if (splitType.Equals(raldaDex.g[674]))
                {
                    // The g[674] split selects a contiguous range: one start column and every
                    // column after it up to the end index, inclusive.
                    if (byNumbers)
                    {
                        var firstStr = AeX9wYZ(raldaDex.g[676]);
                        var firstIdx = raldaDex.AeXZ3x3v(firstStr);
                        if (firstIdx < numCols)
                        {
                            colListNew.Add(firstIdx);
                        }
                        else
                        {
                            return raldaDex.g[675] + raldaDex.AeK0yz4z + firstStr; // Column not found
                        }
                        // The start of the range is the index that was just added.
                        var startIdx = colListNew[colListNew.Count - 1];
                        // The end index is not checked against numCols, because the loop below is
                        // bounded by colTypes.Count anyway.
                        var endIdx = raldaDex.AeXZ3x3v(AeX9wYZ(raldaDex.g[678]));
                        // This adds every j from start+1 up to the smaller of endIdx and the last
                        // column. Example: start 2 and end 4 on 6 columns gives [2,3,4]. An end
                        // below the start leaves only [start]. An end of 9 on 6 columns runs up to
                        // 5.
                        for (int j = startIdx + 1; j < colTypes.Count; j++)
                        {
                            if (j <= endIdx)
                            {
                                colListNew.Add(j);
                            }
                        }
                    }
                    else
                    {
                        var firstName = AeX9wYZ(raldaDex.g[677]);
                        var foundFirst = false;
                        for (int i = colNames.Count, j = 0; j < i; j++)
                        {
                            if (firstName.ToLower() == colNames[j].ToLower())
                            {
                                foundFirst = true;
                                colListNew.Add(j);
                                break;
                            }
                        }
                        if (!foundFirst)
                        {
                            return raldaDex.g[675] + raldaDex.AeK0yz4z + firstName; // Column not found
                        }
                        // The named form follows the numeric one, but the end comes from the
                        // g[679] name. When that name is not found, endIdx keeps the start value
                        // set just below.
                        var startIdx = colListNew[colListNew.Count - 1];
                        var endIdx = startIdx;
                        var lastName = AeX9wYZ(raldaDex.g[679]);
                        var foundLast = false;
                        for (int i = colNames.Count, j = 0; j < i; j++)
                        {
                            if (lastName.ToLower() == colNames[j].ToLower())
                            {
                                foundLast = true;
                                endIdx = j;
                                break;
                            }
                        }
                        if (!foundLast)
                        {
                            // "LastColumn" sets endIdx to the column count, one past the last
                            // index. The loop bound then stops at the final column, so the range
                            // runs to the end.
                            if (lastName == "LastColumn")
                            {
                                endIdx = colNames.Count;
                            }
                            else
                            {
                                return raldaDex.g[675] + raldaDex.AeK0yz4z + lastName; // Column not found
                            }
                        }
                        for (int j = startIdx + 1; j < colTypes.Count; j++)
                        {
                            if (j <= endIdx)
                            {
                                colListNew.Add(j);
                            }
                        }
                    }
                }
            }

            // --- ACTION BRANCH: PERFORM OPERATION ---
            if (splitType == raldaDex.g[680])
            {
                if (selectedTable.Ae4kk8zX == 0)
                    return null;

                // The row selection and the message resolved by Ae5qKq4z are computed once, then
                // passed to Aej0xjz for each selected column in order.
                var selectionRowsStr = AeX9wYZ(raldaDex.g[681]);
                var msg = await Ae5qKq4z(AeX9wYZ(raldaDex.g[682]), cts);
                // err is overwritten on every pass, so it ends up holding only the last column's
                // result. With an empty column list it stays null.
                foreach (var colIdx in colListNew)
                {
                    err = selectedTable.Aej0xjz(colIdx, selectionRowsStr, msg);
                }
            }
            else if (splitType == raldaDex.g[683])
            {
                if (selectedTable.Ae4kk8zX == 0)
                    return null;

                // Both date bounds are passed to AeqJ2k5v as unparsed strings.
                var dateFromKeep = AeX9wYZ(raldaDex.g[684]);
                var dateToKeep = AeX9wYZ(raldaDex.g[685]);
                err = selectedTable.AeqJ2k5v(colListNew, dateFromKeep, dateToKeep);
            }
            else if (splitType == raldaDex.g[686])
            {
                if (selectedTable.Ae4kk8zX == 0)
                    return null;

                // The pattern and the case option are passed to AeQkjj as strings, without being
                // interpreted here.
                var patternExplain = AeX9wYZ(raldaDex.g[687]);
                var caseSensitive = AeX9wYZ(raldaDex.g[688]);
                err = selectedTable.AeQkjj(colListNew, patternExplain, caseSensitive);
            }
            else if (splitType == raldaDex.g[689])
            {
                if (selectedTable.Ae4kk8zX == 0)
                    return null;

                var colWidthStr = AeX9wYZ(raldaDex.g[690]);
                var rows = AeX9wYZ(raldaDex.g[691]);
                var sequence = AeX9wYZ(raldaDex.g[692]);
                var colWidth = 0;
                // A width that does not parse as an integer, or that parses as 0, is rejected.
                // Example: "abc" and "0" both return g[693], while "-3" is passed on.
                if (!int.TryParse(colWidthStr, out colWidth) || colWidth == 0)
                {
                    return raldaDex.g[693]; // Invalid column width
                }
                err = selectedTable.Aeqyvg(colListNew, colWidth, rows, sequence);
            }
            else if (splitType == raldaDex.g[694])
            {
                if (selectedTable.Ae4kk8zX == 0)
                    return null;

                // The space, other-character and tab delimiter settings go to AeQ7vb1k as three
                // separate strings.
                var spaceDelimInfo = AeX9wYZ(raldaDex.g[695]);
                var otherCharString = AeX9wYZ(raldaDex.g[696]);
                var tabDelimInfo = AeX9wYZ(raldaDex.g[697]);
                err = selectedTable.AeQ7vb1k(colListNew, spaceDelimInfo, otherCharString, tabDelimInfo);
            }
            else if (splitType == raldaDex.g[671])
            {
                // The g[671] action awaits Ae5qKq4z for the g[205] setting and converts the g[699]
                // setting with Ae7x3w7bk before calling AeQy1v1y.
                var selectionRowsStr = AeX9wYZ(raldaDex.g[698]);
                var calc = await Ae5qKq4z(AeX9wYZ(raldaDex.g[205]), cts);
                var periodsInterpretAs = Ae7x3w7bk(AeX9wYZ(raldaDex.g[699]));
                err = selectedTable.AeQy1v1y(colListNew, selectionRowsStr, periodsInterpretAs, calc);
            }
            else if (splitType == raldaDex.g[672])
            {
                var selectionRowsStr = AeX9wYZ(raldaDex.g[698]);
                // For the g[672], g[673] and g[674] actions, a table with Ae4kk8zX of zero gets
                // Aex6qVx called with the selection string and the call returns null, without
                // calling the table method that follows.
                if (selectedTable.Ae4kk8zX == 0)
                {
                    selectedTable.Aex6qVx(selectionRowsStr);
                    return null;
                }

                // Only the g[672] action also passes the g[700] string-matching setting along with
                // the period setting.
                var periodsInterpretAs = Ae7x3w7bk(AeX9wYZ(raldaDex.g[699]));
                var stringsAreMatched = AeX9wYZ(raldaDex.g[700]);
                err = selectedTable.Ae0b9xV(colListNew, selectionRowsStr, periodsInterpretAs, stringsAreMatched);
            }
            else if (splitType == raldaDex.g[673])
            {
                var selectionRowsStr = AeX9wYZ(raldaDex.g[698]);
                if (selectedTable.Ae4kk8zX == 0)
                {
                    selectedTable.Aex6qVx(selectionRowsStr);
                    return null;
                }

                var periodsInterpretAs = Ae7x3w7bk(AeX9wYZ(raldaDex.g[701]));
                err = selectedTable.Ae4qyVw(colListNew, selectionRowsStr, periodsInterpretAs);
            }
            else if (splitType == raldaDex.g[674])
            {
                var selectionRowsStr = AeX9wYZ(raldaDex.g[698]);
                if (selectedTable.Ae4kk8zX == 0)
                {
                    selectedTable.Aex6qVx(selectionRowsStr);
                    return null;
                }

                var periodsInterpretAs = Ae7x3w7bk(AeX9wYZ(raldaDex.g[702]));
                err = selectedTable.Ae7q7q2zz(colListNew, selectionRowsStr, periodsInterpretAs);
            }

            // This is null when splitType matched no action, or when the chosen table method
            // returned null.
            return err;
        }

        /// <summary>
        /// Combines the current table with a second table into a fresh aeTable through AeqkBq, then
        /// makes the fresh table current.
        /// </summary>
        private async System.Threading.Tasks.Task<string> Ae9j0gYk(string p, System.Threading.CancellationTokenSource cts)
        {
            // base options
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            // Both table names go through Ae9vY5b before use, and each result is awaited in turn.
            string tableName = AeX9wYZ(raldaDex.g[635]);
            tableName = await Ae9vY5b(tableName, cts);
            string tableName2 = AeX9wYZ(raldaDex.g[636]);
            tableName2 = await Ae9vY5b(tableName2, cts);
            aeTable secondaryT = null;
            // A non-empty second name wins and is loaded through AeJ4byK.AeqzJk. Otherwise a
            // non-empty first name must already be a key in Ae9k1x9g8b, or the call returns
            // g[703].
            if (!string.IsNullOrEmpty(tableName2))
            {
                secondaryT = await AeJ4byK.AeqzJk(tableName2, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                if (!Ae9k1x9g8b.TryGetValue(tableName, out secondaryT))
                {
                    return raldaDex.g[703]; // other table not found
                }
            }
            // When both names are empty, or the loaded table comes back null, there is no table to
            // work with and the call returns g[704].
            if (secondaryT == null)
            {
                return raldaDex.g[704]; // no other table
            }
            var selectedTable = (aeTable)Ae9k1x9g8b["ᴁ Current Table"];
            // base options
            var newTable = new aeTable(this);

            // options
            var colNames = AeQ2bQW(raldaDex.g[588]);
            // The flags are read independently and passed to AeqkBq in this order. The
            // "ignorecase" key is a literal here, not an entry of raldaDex.g.
            var numbersAreRowNumber = Ae7qqVY(raldaDex.g[705]);
            var caseSensitive = Ae7qqVY(raldaDex.g[706]);
            var ignoreCase = Ae7qqVY("ignorecase");
            var ignoreUnique = Ae7qqVY(raldaDex.g[707]);

            // Each of the three settings is converted to an Ae8j9yzy by Ae0jqY8v: one for the
            // current table, one for the other table, and one for both.
            Ae8j9yzy mainInterpretPeriodsAs = Ae0jqY8v(AeX9wYZ(raldaDex.g[708]));
            Ae8j9yzy otherInterpretPeriodsAs = Ae0jqY8v(AeX9wYZ(raldaDex.g[709]));
            Ae8j9yzy bothInterpretPeriodsAs = Ae0jqY8v(AeX9wYZ(raldaDex.g[710]));

            // actual function
            var res = await selectedTable.AeqkBq(secondaryT, newTable, colNames, numbersAreRowNumber, caseSensitive, ignoreCase, ignoreUnique, mainInterpretPeriodsAs, otherInterpretPeriodsAs, bothInterpretPeriodsAs, cts);

            // The new table becomes current whatever AeqkBq returned, so it replaces the old one
            // even when res carries a message.
            Ae9k1x9g8b["ᴁ Current Table"] = newTable;
            return res;
        }

        /// <summary>
        /// Finds the second table the same way as Ae9j0gYk, then either changes the current table
        /// in place or builds a new one, depending on the g[711] setting.
        /// </summary>
        private async System.Threading.Tasks.Task<string> AejGy0v(string command, System.Threading.CancellationTokenSource cts)
        {
            // base options
            string res = null;
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            string tableName = AeX9wYZ(raldaDex.g[635]);
            tableName = await Ae9vY5b(tableName, cts);
            string tableName2 = AeX9wYZ(raldaDex.g[636]);
            tableName2 = await Ae9vY5b(tableName2, cts);
            aeTable secondaryT = null;
            if (!string.IsNullOrEmpty(tableName2))
            {
                secondaryT = await AeJ4byK.AeqzJk(tableName2, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                if (!Ae9k1x9g8b.TryGetValue(tableName, out secondaryT))
                {
                    return raldaDex.g[703]; // other table not found
                }
            }
            if (secondaryT == null)
            {
                return raldaDex.g[704]; // no other table
            }
            var selectedTable = (aeTable)Ae9k1x9g8b["ᴁ Current Table"];
            // base options
            var newTable = new aeTable(this);

            // options
            var colNames = AeQ2bQW(raldaDex.g[588]);
            var ignoreCase = Ae7qqVY("ignorecase");
            var ignoreUnique = Ae7qqVY(raldaDex.g[707]);
            // type picks the path. joinTypeExplain and otherTableOption are used only by the path
            // that builds a new table, while quickstring, joinOperation, otherTableRowToAppend and
            // notFoundValue are used only by the in-place path.
            var type = AeX9wYZ(raldaDex.g[711]);
            var joinTypeExplain = AeX9wYZ(raldaDex.g[710]);
            var otherTableOption = AeX9wYZ(raldaDex.g[709]);
            AeQ2bQW(raldaDex.g[712]);
            var quickstring = AeX9wYZ(raldaDex.g[713]);
            var joinOperation = AeX9wYZ(raldaDex.g[714]);
            var otherTableRowToAppend = AeX9wYZ(raldaDex.g[715]);
            var notFoundValue = AeX9wYZ(raldaDex.g[716]);

            // When type equals g[717], Ae6q4jgx works on selectedTable itself, and newTable stays
            // unused.
            if (type == raldaDex.g[717])
            {
                // actual function
                res = await selectedTable.Ae6q4jgx(secondaryT, colNames, ignoreCase, ignoreUnique, quickstring, joinOperation, otherTableRowToAppend, notFoundValue, cts);
                // This stores the same object back under the key, so the entry still refers to the
                // table Ae6q4jgx worked on.
                Ae9k1x9g8b["ᴁ Current Table"] = selectedTable;
            }
            else
            {
                // actual function
                res = await selectedTable.AeQk5bJ(secondaryT, newTable, colNames, joinTypeExplain, otherTableOption, ignoreCase, ignoreUnique, cts);
                // On the other path, the table filled by AeQk5bJ replaces the current table
                // whatever message came back.
                Ae9k1x9g8b["ᴁ Current Table"] = newTable;
            }
            return res;
        }

        /// <summary>
        /// Applies a list of per-column definitions to the current table in order. Each definition
        /// names a column, a rule and a value. The loop stops at the first definition whose column
        /// cannot be found.
        /// </summary>
        private async System.Threading.Tasks.Task<string> Aejg5yB(string p, System.Threading.CancellationTokenSource cts)
        {
            // base options
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            var selectedTable = Ae9k1x9g8b["ᴁ Current Table"];
            // A table with Ae4kk8zX of zero is left alone, and no definition is parsed.
            if (selectedTable.Ae4kk8zX == 0)
            {
                return null;
            }
            string res = null;
            // options
            var numbersAreRowNumbers = Ae7qqVY(raldaDex.g[643]);
            var definitions = AeQ2bQW(raldaDex.g[718]);

            // A definition that does not contain raldaDex.AeK0yz4z is skipped with no message, but
            // the cancellation check below still runs for it.
            foreach (var def in definitions)
            {
                var def2 = def;
                // A definition ending in a space followed by ♦ gets one more space appended before
                // the parsing below.
                if (def2 != null && def2.EndsWith(char.ToString(' ') + "♦")) { def2 += " "; }
                // actual function
                if (def2.Contains(raldaDex.AeK0yz4z))
                {
                    var colIndex = -1;
                    if (numbersAreRowNumbers)
                    {
                        // In number mode, the column reference is the text before the first space,
                        // parsed with raldaDex.AeXZ3x3v.
                        colIndex = raldaDex.AeXZ3x3v(def2.Substring(0, def2.IndexOf(' ')));
                    }
                    else
                    {
                        // In name mode, the name is the text between the first space and the
                        // separator. It is compared through Ae8kjJ5z with plain ==, so case
                        // matters here, unlike the other handlers in this class.
                        var colname = def2.Substring(def2.IndexOf(' ') + 1, def2.IndexOf(raldaDex.AeK0yz4z) - def2.IndexOf(' ') - 1);
                        for (int i = selectedTable.AeJ1bY3z.Count, j = 0; j < i; j++)
                        {
                            if (selectedTable.Ae8kjJ5z(j) == colname)
                            {
                                colIndex = j;
                                break;
                            }
                        }
                    }
                    // A missing column sets g[719] and breaks out of the loop. Definitions applied
                    // before it stay applied.
                    if (colIndex == -1)
                    {
                        res = raldaDex.g[719]; // column was not found
                        break;
                    }
                    // rest begins three characters past the start of the separator. Its first
                    // space-delimited token is the rule, and everything after that space is the
                    // value.
                    var rest = def2.Substring(def2.IndexOf(raldaDex.AeK0yz4z) + 3);
                    int colType = selectedTable.AeXJ6kG(colIndex);
                    // AeJz5zZ turns the rule token into an AeJvxq value, which the chain below
                    // compares against nine members.
                    AeJvxq rule = AeJz5zZ(rest.Substring(0, rest.IndexOf(' ')));
                    var value = rest.Substring(rest.IndexOf(' ') + 1);
                    // Each rule applies its value to one column type only: the first three rules
                    // to type 1, the next three to type 2, the last three to type 3. Some other
                    // types first get an empty-string call, and the last test reads the type
                    // again, so a column converted by that call gets the value too. Column types
                    // a rule does not name are left unchanged.
                    if (rule == AeJvxq.Aek4q6gw)
                    {
                        // Example: for a type-2 column, AejqV2v is called with an empty string,
                        // and then AejVj2g receives the value only if AeXJ6kG now reports type 1.
                        // A column of any other type, or one the call did not turn into type 1,
                        // gets nothing.
                        if (colType == 2) { selectedTable.AejqV2v(colIndex, string.Empty); } else if (colType == 3) { selectedTable.AejV1j4y(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 1)
                        {
                            selectedTable.AejVj2g(colIndex, value);
                        }
                    }
                    else if (rule == AeJvxq.AeXVjz)
                    {
                        if (colType == 3) { selectedTable.AejV1j4y(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 1)
                        {
                            selectedTable.Ae5jQvb(colIndex, value);
                        }
                    }
                    else if (rule == AeJvxq.Ae4k6q4gy)
                    {
                        if (colType == 2) { selectedTable.AejqV2v(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 1)
                        {
                            selectedTable.AejVJW(colIndex, value);
                        }
                    }
                    else if (rule == AeJvxq.Ae1xVQw)
                    {
                        if (colType == 3) { selectedTable.AejQ3vx(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 2)
                        {
                            selectedTable.AejqV2v(colIndex, value);
                        }
                    }
                    else if (rule == AeJvxq.AeJ2ggK)
                    {
                        if (colType == 1) { selectedTable.Ae5jQvb(colIndex, string.Empty); } else if (colType == 3) { selectedTable.AejQ3vx(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 2)
                        {
                            selectedTable.Aeq7y0wv(colIndex, value);
                        }
                    }
                    else if (rule == AeJvxq.Ae2xv4qy)
                    {
                        if (colType == 1) { selectedTable.Ae5jQvb(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 2)
                        {
                            selectedTable.AeJ6q5vK(colIndex, value);
                        }
                    }
                    else if (rule == AeJvxq.AekQ3wW)
                    {
                        if (colType == 2) { selectedTable.AeJ6q5vK(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 3)
                        {
                            selectedTable.AejV1j4y(colIndex, value);
                        }
                    }
                    else if (rule == AeJvxq.Ae1xVZ2w)
                    {
                        if (colType == 1) { selectedTable.AejVJW(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 3)
                        {
                            selectedTable.AejQ3vx(colIndex, value);
                        }
                    }
                    else if (rule == AeJvxq.AeK0qWY)
                    {
                        if (colType == 1) { selectedTable.AejVJW(colIndex, string.Empty); } else if (colType == 2) { selectedTable.AeJ6q5vK(colIndex, string.Empty); }
                        if (selectedTable.AeXJ6kG(colIndex) == 3)
                        {
                            selectedTable.Ae8j6vj3b(colIndex, value);
                        }
                    }
                }
                // Cancellation is checked after each definition, and it returns g[48] after
                // yielding. Definitions already applied are not undone.
                if (cts.IsCancellationRequested)
                {
                    await System.Threading.Tasks.Task.Yield();
                    return raldaDex.g[48];
                }
            }
            return res;
        }
        /// <summary>
        /// Builds a new table column by column from the current one, based on matches that Aeqbq0q
        /// finds over the selected columns. It then optionally runs a repeat pass with AeJg4qx and
        /// makes the new table current.
        /// </summary>
        private async System.Threading.Tasks.Task<string> Ae6jxkK(string p, System.Threading.CancellationTokenSource cts)
        {
            // base options
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            // options
            bool fillDown = Ae7qqVY(raldaDex.g[720]);
            // The flags are read before the empty-table check, because repeatIfAny is still needed
            // on that path.
            bool makeAppend = Ae7qqVY(raldaDex.g[721]);
            bool fillAcross = Ae7qqVY(raldaDex.g[722]);
            bool ignoreCase = Ae7qqVY("ignorecase");
            bool ignoreUnique = Ae7qqVY(raldaDex.g[707]);
            bool repeatIfAny = Ae7qqVY(raldaDex.g[723]);

            // Each matching setting is read as a string and converted by Ae0jqY8v. All three
            // results go to Ae6qzGq only when fillAcross is set.
            var whenMatchingType = AeX9wYZ(raldaDex.g[724]);
            Ae8j9yzy whenMatchingStringsInterpretPeriodsAs = Ae0jqY8v(whenMatchingType);

            var columnNamesType = AeX9wYZ(raldaDex.g[725]);
            Ae8j9yzy columnNamesInterpretPeriodsAs = Ae0jqY8v(columnNamesType);

            var replaceMatchingType = AeX9wYZ(raldaDex.g[726]);
            Ae8j9yzy replaceMatchingStringsInterpretPeriodsAs = Ae0jqY8v(replaceMatchingType);
            // For a table with Ae4kk8zX of zero, the only effect is Aex6qVx(g[446]) when
            // repeatIfAny is set. The call then returns null with no new table.
            var selectedTable = Ae9k1x9g8b["ᴁ Current Table"];
            if (selectedTable.Ae4kk8zX == 0)
            {
                // This call is on the existing current table, not on a new one.
                if (repeatIfAny)
                {
                    selectedTable.Aex6qVx(raldaDex.g[446]);
                }
                return null; // blank
            }
            // base options
            var nm = selectedTable.AeJ1bY3z.Count;
            var colNames = selectedTable.AeJ1bY3z;

            // options
            var byNumbers = Ae7qqVY(raldaDex.g[643]);

            var colListSelect = new List<int>();
            // Unlike the general branch of Ae5jvkZ, a number out of range here stops the call with
            // g[727] instead of being skipped.
            if (byNumbers)
            {
                foreach (string col in AeQ2bQW(raldaDex.g[589]))
                {
                    var num = raldaDex.AeXZ3x3v(col);
                    if (num < nm)
                    {
                        colListSelect.Add(num);
                    }
                    else
                    {
                        return raldaDex.g[727] + raldaDex.AeK0yz4z + col; // Column not found
                    }
                }
            }
            else
            {
                // Names are matched without regard to case, the first matching column wins, and an
                // unmatched name stops the call with g[727].
                foreach (string col in AeQ2bQW(raldaDex.g[588]))
                {
                    var found = false;
                    for (int i = colNames.Count, j = 0; j < i; j++)
                    {
                        if (col.ToLower() == colNames[j].ToLower())
                        {
                            found = true;
                            colListSelect.Add(j);
                            break;
                        }
                    }
                    if (!found)
                    {
                        return raldaDex.g[727] + raldaDex.AeK0yz4z + col; // Column not found
                    }
                }
            }

            // Aeqbq0q receives the inverse of fillDown as its last argument, while the copy steps
            // below receive fillDown itself.
            bool notFillDown = !fillDown;
            var matches = selectedTable.Aeqbq0q(colListSelect, ignoreCase, ignoreUnique, notFillDown);

            if (cts.IsCancellationRequested)
            {
                await System.Threading.Tasks.Task.Yield();
                return raldaDex.g[48];
            }
            var newTable = new aeTable(this);

            var res = ((string)null);
            // Every column of the current table is handled once, in order. res is overwritten on
            // each pass, so only the last column's result is returned.
            for (int i = 0; i < nm; i++)
            {
                // With fillAcross, selected columns are copied through AeXkkQ and every other
                // column through the awaited Ae6qzGq.
                if (fillAcross)
                {
                    if (colListSelect.Contains(i))
                    {
                        res = newTable.AeXkkQ(selectedTable, (int)i, matches);
                    }
                    else
                    {
                        res = await newTable.Ae6qzGq(selectedTable, i, matches, whenMatchingStringsInterpretPeriodsAs, columnNamesInterpretPeriodsAs, replaceMatchingStringsInterpretPeriodsAs, cts);
                    }
                }
                else
                {
                    // Without fillAcross, every column goes through AejxZj with the fill-down and
                    // append flags.
                    res = newTable.AejxZj(selectedTable, i, matches, fillDown, makeAppend);
                }

                if (cts.IsCancellationRequested)
                {
                    return raldaDex.g[48];
                }
            }

            // The repeat pass runs after all columns are in place, because it takes the finished
            // new table, the source table and the same matches.
            if (repeatIfAny)
            {
                newTable.AeJg4qx(selectedTable, matches, fillAcross, fillDown, makeAppend);
            }

            // This point is reached only if no cancellation was seen in the loop. A cancel there
            // returns early and keeps the old table as the current one.
            Ae9k1x9g8b["ᴁ Current Table"] = newTable;

            return res;
        }

        /// <summary>
        /// Sorts the current table through AeQ5bzk and makes the sorted result current, unless the
        /// result reports a message in AeVGq3k.
        /// </summary>
        private async System.Threading.Tasks.Task<string> Aex5j1q2b(string p, bool withOptions, System.Threading.CancellationTokenSource cts)
        {
            // base options
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            // The direction is ascending only when the g[728] setting equals g[729], ignoring
            // case. Any other value, including an empty one, means descending.
            var ascending = AeX9wYZ(raldaDex.g[728]).Equals(raldaDex.g[729], StringComparison.OrdinalIgnoreCase);

            // options
            var rowsOnly = false;
            // When withOptions is false, the three flags stay false whatever their settings hold.
            if (withOptions)
            {
                rowsOnly = Ae7qqVY(raldaDex.g[730]);
            }
            var numerical = false;
            if (withOptions)
            {
                numerical = Ae7qqVY(raldaDex.g[731]);
            }
            var failIfNotSorted = false;
            if (withOptions)
            {
                failIfNotSorted = Ae7qqVY(raldaDex.g[732]);
            }
            var colList = AeQ2bQW(raldaDex.g[733]);

            // code
            var selectedTable = Ae9k1x9g8b["ᴁ Current Table"];
            // With failIfNotSorted, an empty table is an error (g[734]). Without it, an empty
            // table returns null and nothing is sorted.
            if (failIfNotSorted && selectedTable.Ae4kk8zX == 0)
            {
                return raldaDex.g[734]; // table does not contain any records
            }
            if (selectedTable.Ae4kk8zX == 0)
            {
                return null;
            }
            // AeQ5bzk returns a table, and a non-empty AeVGq3k on that table carries an error.
            var t2 = await selectedTable.AeQ5bzk(ascending, rowsOnly, numerical, colList, cts);
            // The current table is replaced only when AeVGq3k is null or empty. Otherwise that
            // message is returned and the old table stays current.
            if (string.IsNullOrEmpty(t2.AeVGq3k))
            {
                Ae9k1x9g8b["ᴁ Current Table"] = t2;
            }
            else
            {
                return t2.AeVGq3k;
            }
            // This check runs after the replacement, so when failIfNotSorted is set and the result
            // has zero rows, g[734] is returned with the new table already in place.
            if (failIfNotSorted && t2.Ae4kk8zX == 0)
            {
                return raldaDex.g[734]; // table does not contain any records
            }
            return null;
        }
        /// <summary>
        /// Rebuilds the current table column by column into a new aeTable and adds a column built
        /// from a formula string. That column is placed next to the selected columns, or at the end
        /// when none are selected.
        /// </summary>
        private async System.Threading.Tasks.Task<string> Ae4j1gyY(string p, System.Threading.CancellationTokenSource cts)
        {
            if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
            {
                Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
            }
            var selectedTable = Ae9k1x9g8b["ᴁ Current Table"];
            if (selectedTable.Ae4kk8zX == 0)
            {
                return null;
            }
            // The g[735] setting is used first. The g[736] setting is only a fallback when g[735]
            // is empty.
            var formula = AeX9wYZ(raldaDex.g[735]);
            // In the fallback, braces become brackets, so "={A}+1" becomes "=[A]+1".
            if (string.IsNullOrEmpty(formula))
            {
                formula = AeX9wYZ(raldaDex.g[736]) ?? string.Empty;
                formula = formula.Replace('{', '[').Replace('}', ']');
            }
            // A formula that is missing or does not start with '=' is rejected with g[737] before
            // anything else is read.
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith(char.ToString('=')))
            {
                return raldaDex.g[737];
            }
            var newColName = AeX9wYZ(raldaDex.g[698]);
            // A non-empty name list (g[657]) takes priority over the letters list (g[658]). When
            // both are empty, the formula column goes at the end.
            var colListSelect = AeQ2bQW(raldaDex.g[657]);
            var colListLetters = AeQ2bQW(raldaDex.g[658]);
            var insertAfter = Ae7qqVY(raldaDex.g[662]);
            if (string.IsNullOrEmpty(newColName))
            {
                return raldaDex.g[738];
            }
            var newTable = new aeTable(this);
            var colNames = selectedTable.AeJ1bY3z;
            var colTypeArray = selectedTable.Ae7xk5qK;
            if (cts.IsCancellationRequested)
            {
                await System.Threading.Tasks.Task.Yield();
                return raldaDex.g[48];
            }
            // Selected names are compared exactly with List.Contains, so case matters. Each
            // matching column gets its own formula column, so two matches add two columns with the
            // same new name.
            if (colListSelect.Count > 0)
            {
                for (int i = colNames.Count, j = 0; j < i; j++)
                {
                    // Example: columns A, B, C with B selected and insertAfter false gives A, new,
                    // B, C. With insertAfter true it gives A, B, new, C.
                    if (!insertAfter)
                    {
                        if (colListSelect.Contains((colNames[j])))
                        {
                            newTable.AeJ8kGx(formula, newColName);
                        }
                    }
                    // Columns of types 3, 2 and 1 are copied through their own getters and
                    // addColumn. Type 10 is copied from Ae2jbY4v through AeJ8kGx. Any other type
                    // adds only the column name through Aex6qVx.
                    if (colTypeArray[j] == 3)
                    {
                        newTable.addColumn(selectedTable.Ae7x6j9vQ(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 2)
                    {
                        newTable.addColumn(selectedTable.Ae5jVBy(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 1)
                    {
                        newTable.addColumn(selectedTable.Ae0x4jvB(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 10)
                    {
                        // mixed
                        newTable.AeJ8kGx(selectedTable.Ae2jbY4v[j], colNames[j]);
                    }
                    else
                    {
                        // empty
                        newTable.Aex6qVx(colNames[j]);
                    }
                    // The formula column is added here, after the copied column, only when
                    // insertAfter is set, which mirrors the check before the copy.
                    if (insertAfter)
                    {
                        if (colListSelect.Contains((colNames[j])))
                        {
                            newTable.AeJ8kGx(formula, newColName);
                        }
                    }
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (colListLetters.Count > 0)
            {
                // Same layout as the name path, except that each column's position is converted
                // with raldaDex.IndexToLetters and compared exactly against the letters list.
                for (int i = colNames.Count, j = 0; j < i; j++)
                {
                    // The converted string is computed once per column and used by both the before
                    // and after checks.
                    var colNumberIndex = raldaDex.IndexToLetters(j);
                    if (!insertAfter)
                    {
                        if (colListLetters.Contains(colNumberIndex))
                        {
                            newTable.AeJ8kGx(formula, newColName);
                        }
                    }
                    if (colTypeArray[j] == 3)
                    {
                        newTable.addColumn(selectedTable.Ae7x6j9vQ(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 2)
                    {
                        newTable.addColumn(selectedTable.Ae5jVBy(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 1)
                    {
                        newTable.addColumn(selectedTable.Ae0x4jvB(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 10)
                    {
                        // mixed
                        newTable.AeJ8kGx(selectedTable.Ae2jbY4v[j], colNames[j]);
                    }
                    else
                    {
                        // empty
                        newTable.Aex6qVx(colNames[j]);
                    }
                    if (insertAfter)
                    {
                        if (colListLetters.Contains(colNumberIndex))
                        {
                            newTable.AeJ8kGx(formula, newColName);
                        }
                    }
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else
            {
                // With no selection, every column is copied unchanged and the formula column is
                // added once, after the loop.
                for (int i = colNames.Count, j = 0; j < i; j++)
                {
                    if (colTypeArray[j] == 3)
                    {
                        newTable.addColumn(selectedTable.Ae7x6j9vQ(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 2)
                    {
                        newTable.addColumn(selectedTable.Ae5jVBy(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 1)
                    {
                        newTable.addColumn(selectedTable.Ae0x4jvB(j), colNames[j]);
                    }
                    else if (colTypeArray[j] == 10)
                    {
                        // mixed
                        newTable.AeJ8kGx(selectedTable.Ae2jbY4v[j], colNames[j]);
                    }
                    else
                    {
                        // empty
                        newTable.Aex6qVx(colNames[j]);
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
                // It is added only after all copies are done, so it becomes the last column.
                newTable.AeJ8kGx(formula, newColName);
            }
            // The new table replaces the current one even when the selection matched no column, in
            // which case it is an unchanged copy without the formula column.
            Ae9k1x9g8b["ᴁ Current Table"] = newTable;
            return null;
        }
    }
}
