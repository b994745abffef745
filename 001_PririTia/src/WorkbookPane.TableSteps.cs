/*
 * Runs table-editing steps on the table stored in NamedTables under the key ᴁ Current Table. Each
 * step reads its options through GetSetting, GetSettingList and IsSettingTrue, using keys taken
 * from raldaDex.g. Every step first makes sure that key exists. It then either edits the current
 * table in place or builds a new aeTable and stores it back under the same key, so the next step
 * works on the result. A step returns null, the message from the aeTable method it called, or its
 * own message, often raldaDex.g[676] or g[728] joined by MessageSeparator to the column that could
 * not be resolved. The type, grouping and formula steps check the CancellationTokenSource inside
 * their loops and return g[48] when cancellation is requested.
 */
namespace PririTia
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Win32;
    using Syncfusion.Blazor.Popups;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Management;
    using System.Net.Mail;
    using System.Net.NetworkInformation;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Security.Claims;
    using System.Security.Cryptography;
    using System.Text.Encodings.Web;
    using System.Text.Json;
    using System.Threading;
    using System.Threading.Tasks;
    using System.ComponentModel;


    public partial class WorkbookPane: INotifyPropertyChanged
    {
        /// <summary>
        /// Selects columns of the current table, then applies the operation named by setting g[671]
        /// to them. The way columns are named depends on g[644]: either entries passed through
        /// raldaDex.Aexz2vB, or header names matched without regard to case. Operations g[672] to
        /// g[675] read their selection from their own keys, and every other operation uses g[591]
        /// or g[590]. The result is null, the message from the chosen aeTable method, or g[676]
        /// with the entry that could not be resolved.
        /// </summary>
        private async Task<string> Aejvvv(string command,CancellationTokenSource cts)
        {
            // NamedTables keeps the current table under this key. Adding an empty one first lets the
            // indexer below run without KeyNotFoundException, and every step in this file does the
            // same.
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }

            aeTable table = NamedTables["ᴁ Current Table"];

            // The operation decides both how columns are selected and which aeTable method runs.
            // An operation that matches no branch below still runs the selection, which can return
            // g[676], and otherwise returns null with the table unchanged.
            string operation = GetSetting(raldaDex.g[671]);

            // When RowCount is zero the step returns null, so nothing is selected or changed,
            // except for the g[673], g[674] and g[675] operations, which still add their new column.
            if (table.RowCount == 0 && operation != raldaDex.g[673] && operation != raldaDex.g[674] && operation != raldaDex.g[675]) { return null; }

            string err = null;
            // The Count of this map, not numCols, bounds the end-of-range lookups in the g[674]
            // and g[675] branches and the LastColumn position.
            SortedDictionary<int, int> columnTypes = table.ColumnTypeCodes;

            // When true, columns are given as entries that Aexz2vB turns into indexes. When false,
            // they are header names compared with ColumnNames after ToLower on both sides.
            bool IsZeroCol = IsSettingTrue(raldaDex.g[644]);

            // Indexes are kept in the order the settings list them, and duplicate names add
            // duplicate indexes. Only the extendToEnd step sorts this list or avoids adding an
            // index twice.
            List<int> selectedCols = new List<int>();

            int numCols = table.ColumnNames.Count;
            // Set by a ZZZ entry in letter mode, or by an unmatched name when the list holds
            // LastColumn in name mode. Only the default selection reads it.
            bool extendToEnd = false;
            
            // After the return above, this is false only for those three operations on an empty
            // table or a negative RowCount. Then no columns are selected, and the operation below
            // gets an empty list.
            if (table.RowCount > 0)
            {
                // This is the default selection, used by every operation other than g[672] to
                // g[675]. Letters come from g[591] and names from g[590].
                if (!operation.Equals(raldaDex.g[672])
                && !operation.Equals(raldaDex.g[673])
                && !operation.Equals(raldaDex.g[674])
                && !operation.Equals(raldaDex.g[675]))
                {
                    if (IsZeroCol)
                    {
                        List<string> colLetters = GetSettingList(raldaDex.g[591]);
                        // ZZZ only turns on extendToEnd. The loop below skips it, so it never
                        // reaches Aexz2vB.
                        if (colLetters.Contains("ZZZ"))
                        {
                            extendToEnd = true;
                        }
                        foreach (string COL in colLetters)
                        {
                            if (COL != "ZZZ")
                            {
                                int colIndex = raldaDex.Aexz2vB(COL);
                                // An index at or past numCols is dropped here without a message.
                                // The g[672] to g[675] branches return g[676] for the same case.
                                if (colIndex < numCols) { selectedCols.Add(colIndex); }
                            }
                        }

                    }
                    else
                    {
                        List<string> colNames = GetSettingList(raldaDex.g[590]);
                        foreach (string colName in colNames)
                        {
                            bool DidFind = false;
                            int MaxCol = table.ColumnNames.Count;
                            for (int i = 0; i < MaxCol; i++)
                            {
                                // Only the first header that matches is taken, so duplicate header
                                // names resolve to the lowest index.
                                if (colName.ToLower() == table.ColumnNames[i].ToLower())
                                {
                                    DidFind = true;
                                    selectedCols.Add(i);
                                    break;
                                }
                            }
                            if (!DidFind)
                            {
                                // Any unmatched name, not only LastColumn itself, turns on
                                // extendToEnd when the list contains LastColumn and a column was
                                // already selected. Example: for the names Price, LastColumn with
                                // Price at index 2, Price is added, LastColumn fails the lookup
                                // and sets extendToEnd. With LastColumn listed first, selectedCols
                                // is still empty, so the step returns g[676] with LastColumn. A
                                // header actually named LastColumn is matched like any other name.
                                if (colNames.Contains("LastColumn")
                                && selectedCols.Count > 0)
                                {
                                    extendToEnd = true;
                                }
                                else
                                {
                                    // The step ends here before the table is touched, and the
                                    // message names the first entry that failed.
                                    return (raldaDex.g[676] + raldaDex.MessageSeparator + colName);
                                }
                            }
                        }
                    }

                    // Extension adds every column from the lowest selected index to the end whose
                    // type code is 2 or 0, skipping other types and columns already chosen.
                    // Example: with types {0:1, 1:1, 2:2, 3:1, 4:0} and column 2 selected, the
                    // result is 2, 4. Columns before the first selected one are never added.
                    if (extendToEnd && selectedCols.Count > 0)
                    {
                        // Sorting first makes selectedCols[0] the lowest index, where extension
                        // starts. The second sort puts the added columns in order among the
                        // original ones.
                        selectedCols.Sort();
                        int iFirst = selectedCols[0];
                        for (int i = 0, cols = table.ColumnNames.Count; i < cols; i++)
                        {
                            if (i >= iFirst)
                            {
                                // ColumnTypeCodes must hold a key for every header index, or this lookup
                                // throws KeyNotFoundException.
                                if (table.ColumnTypeCodes[i] == 2 || table.ColumnTypeCodes[i] == 0)
                                {
                                    if (!selectedCols.Contains(i))
                                    {
                                        selectedCols.Add(i);
                                    }
                                }
                            }
                        }
                        selectedCols.Sort();
                    }
                }
                else if (operation.Equals(raldaDex.g[672]))
                {
                    // Operations g[672] and g[673] read letters from g[677] and names from g[678].
                    // The first entry that is out of range or not found returns g[676] with that
                    // entry, before any change to the table.
                    if (IsZeroCol)
                    {
                        List<string> letters = GetSettingList(raldaDex.g[677]);
                        foreach(string letter in letters)
                        {
                            int index = raldaDex.Aexz2vB(letter);
                            if (index < numCols)
                            {
                                selectedCols.Add(index);
                            }
                            else
                            {
                                return (raldaDex.g[676] + raldaDex.MessageSeparator + letter);
                            }
                        }
                    }
                    else
                    {
                        //Regular Select
                        List<string> names = GetSettingList(raldaDex.g[678]);
                        foreach (string name in names)
                        {
                            bool DidFind = false;
                            for (int i = 0, cols = table.ColumnNames.Count; i < cols; i++)
                            {
                                if (name.ToLower() == table.ColumnNames[i].ToLower())
                                {
                                    DidFind = true;
                                    selectedCols.Add(i);
                                    break;
                                }
                            }
                            if (!DidFind)
                            {
                                return (raldaDex.g[676] + raldaDex.MessageSeparator + name);
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[673]))
                {
                    // The selection here is the same as for g[672]. Only the operation applied
                    // afterwards differs.
                    if (IsZeroCol)
                    {
                        List<string> letters = GetSettingList(raldaDex.g[677]);
                        foreach (string letter in letters)
                        {
                            int index = raldaDex.Aexz2vB(letter);
                            if (index < numCols)
                            {
                                selectedCols.Add(index);
                            }
                            else
                            {
                                return (raldaDex.g[676] + raldaDex.MessageSeparator + letter);
                            }
                        }

                    }
                    else
                    {
                        //Regular Select
                        List<string> names = GetSettingList(raldaDex.g[678]);
                        foreach (string name in names)
                        {
                            bool DidFind = false;
                            for (int i = 0, cols = table.ColumnNames.Count; i < cols; i++)
                            {
                                if (name.ToLower() == table.ColumnNames[i].ToLower())
                                {
                                    DidFind = true;
                                    selectedCols.Add(i);
                                    break;
                                }
                            }
                            if (!DidFind)
                            {
                                return (raldaDex.g[676] + raldaDex.MessageSeparator + name);
                            }
                        }
                    }
                }
                else if (operation.Equals(raldaDex.g[674]))
                {
                    // In letter mode only the first entry of each list counts. The loop breaks
                    // after adding a valid index and returns g[676] if that first entry is out of
                    // range. The start comes from g[677] and the end from g[679].
                    if (IsZeroCol)
                    {
                        List<string> startLetters = GetSettingList(raldaDex.g[677]);
                        foreach (string letter in startLetters)
                        {
                            int index = raldaDex.Aexz2vB(letter);
                            if (index < numCols)
                            {
                                selectedCols.Add(index);
                                break;
                            }
                            else
                            {
                                return (raldaDex.g[676] + raldaDex.MessageSeparator + letter);
                            }
                        }
                        List<string> endLetters = GetSettingList(raldaDex.g[679]);
                        foreach (string letter in endLetters)
                        {
                            // ZZZ as the end entry adds columnTypes.Count - 1, for example 4 for
                            // five type codes, without calling Aexz2vB.
                            if (letter == "ZZZ")
                            {
                                selectedCols.Add(columnTypes.Count - 1);
                                break;
                            }
                            
                            int index = raldaDex.Aexz2vB(letter);
                            if (index < numCols)
                            {
                                selectedCols.Add(index);
                                break;
                            }
                            else
                            {
                                return (raldaDex.g[676] + raldaDex.MessageSeparator + letter);
                            }
                        }
                    }
                    else
                    {
                        //Regular Select
                        List<string> startNames = GetSettingList(raldaDex.g[678]);
                        // In name mode every start name and every end name is added, not only the
                        // first, so selectedCols can hold more than two indexes. An unmatched
                        // start name returns g[676].
                        foreach (string name in startNames)
                        {
                            bool DidFind = false;
                            for (int i = 0, cols = table.ColumnNames.Count; i < cols; i++)
                            {
                                if (name.ToLower() == table.ColumnNames[i].ToLower())
                                {
                                    DidFind = true;
                                    selectedCols.Add(i);
                                    break;
                                }
                            }
                            if (!DidFind)
                            {
                                return (raldaDex.g[676] + raldaDex.MessageSeparator + name);
                            }
                        }

                        List<string> endNames = GetSettingList(raldaDex.g[680]);
                        foreach (string name in endNames)
                        {
                            bool DidFind = false;
                            for (int i = 0, cols = table.ColumnNames.Count; i < cols; i++)
                            {
                                if (name.ToLower() == table.ColumnNames[i].ToLower())
                                {
                                    DidFind = true;
                                    selectedCols.Add(i);
                                    break;
                                }
                            }
                            if (!DidFind)
                            {
                                // LastColumn as an end name adds the last value the loop gives
                                // lastIndex. That is Count - 1, for example 5 for six type codes,
                                // or 0 when columnTypes is empty.
                                if (name == "LastColumn")
                                {
                                    int lastIndex = 0;
                                    for (int i = 0; i < columnTypes.Count; i++)
                                    {
                                        lastIndex = i;
                                    }
                                    selectedCols.Add(lastIndex);
                                }
                                else
                                {
                                    return (raldaDex.g[676] + raldaDex.MessageSeparator + name);
                                }
                            }
                        }
                    }

                }
                else if (operation.Equals(raldaDex.g[675]))
                {
                    // Range selection: the start column and every column after it, up to and
                    // including the end column. Start and end are single values read with
                    // GetSetting, not lists.
                    if (IsZeroCol)
                    {
                        //GetBtw
                        string startLetter = GetSetting(raldaDex.g[677]);
                        // When the start index is at or past numCols, the step returns g[676] with
                        // the start entry.
                        int startIndex = raldaDex.Aexz2vB(startLetter);
                        if (startIndex < numCols)
                        {
                            selectedCols.Add(startIndex);
                        }
                        else
                        {
                            return (raldaDex.g[676] + raldaDex.MessageSeparator + startLetter);
                        }

                        // MaxCol is the start index just added. Later columns are added while
                        // their index is at most endIndex and below columnTypes.Count. Example:
                        // start 2, end 4 and six type codes give 2, 3, 4. An end past the table
                        // stops at the last column, and an end before the start leaves only the
                        // start column.
                        int MaxCol = selectedCols[selectedCols.Count - 1];

                        int endIndex = raldaDex.Aexz2vB(GetSetting(raldaDex.g[679]));
                        if (MaxCol + 1< columnTypes.Count)
                        {
                            for (int i = MaxCol + 1; i < columnTypes.Count; i++)
                            {
                                if (i <= endIndex)
                                {
                                    selectedCols.Add(i);
                                }
                            }
                        }
                    }
                    else
                    {
                        //GetBtwNoZ
                        string ColS = GetSetting(raldaDex.g[678]);
                        // ColS and ColE are single header names compared after ToLower. Only ColE
                        // accepts LastColumn when no header matches it.
                        bool Found1 = false;

                        for (int i = 0, cols = table.ColumnNames.Count; i < cols; i++)
                        {
                            if (ColS.ToLower() == table.ColumnNames[i].ToLower())
                            {
                                Found1 = true;
                                selectedCols.Add(i);
                                break;
                            }
                        }
                        if (!Found1)
                        {
                            return (raldaDex.g[676] + raldaDex.MessageSeparator + ColS);
                        }

                        int Col1Idx = selectedCols[selectedCols.Count - 1];

                        int Col2Idx = Col1Idx;

                        string ColE = GetSetting(raldaDex.g[680]);
                        
                        bool Found2 = false;
                        for (int i = 0, cols = table.ColumnNames.Count; i < cols; i++)
                        {
                            if (ColE.ToLower() == table.ColumnNames[i].ToLower())
                            {
                                Found2 = true;
                                Col2Idx = i;
                                break;
                            }
                        }
                        if (!Found2)
                        {
                            if (ColE == "LastColumn")
                            {
                                // ColumnNames.Count is one past the last index. The loop below
                                // stops at columnTypes.Count, so LastColumn selects every column
                                // after the start. Example: five columns with the start at 1 give
                                // 1, 2, 3, 4.
                                Col2Idx = table.ColumnNames.Count;
                            }
                            else
                            {
                                return (raldaDex.g[676] + raldaDex.MessageSeparator + ColE);
                            }
                        }


                        if (Col1Idx + 1 < columnTypes.Count)
                        {
                            for (int i = Col1Idx + 1; i < columnTypes.Count; i++)
                            {
                                if (i <= Col2Idx)
                                {
                                    selectedCols.Add(i);
                                }
                            }
                        }
                    }

                }
            }

            string columnName;

            // Each branch below reads its own settings and hands the selection to one aeTable
            // method. That method's message becomes the return value.
            if (operation == raldaDex.g[681])
            {
                //SetValue
                if (table.RowCount == 0) { return null; }
                columnName = GetSetting(raldaDex.g[682]);
                
                // GetReferenceValueAsync runs once, so every selected column gets the same value.
                // The name from g[682] is passed along with each column.
                string newValue = await GetReferenceValueAsync(GetSetting(raldaDex.g[683]), cts);

                // err is overwritten for each column, so only the last column's message is
                // returned. With no columns selected, err stays null.
                foreach(int colIdx in selectedCols)
                {
                    err = table.ApplyConstantOperation(colIdx, columnName, newValue);
                }
            }
            else if (operation == raldaDex.g[684])
            {
                //UpdateWhere
                if (table.RowCount == 0) { return null; }
                string setExpr = GetSetting(raldaDex.g[685]);
                string whereExpr = GetSetting(raldaDex.g[686]);
                // ApplyRunningValues receives the whole selection in one call, with the
                // expressions from g[685] and g[686].
                err = table.ApplyRunningValues(selectedCols, setExpr, whereExpr);

            }
            else if (operation == raldaDex.g[687])
            {
                //UpdateRaw
                if (table.RowCount == 0) { return null; }
                string rawText = GetSetting(raldaDex.g[688]);
                string refText = GetSetting(raldaDex.g[689]);
                // ApplyChangeFromPrevious also takes the whole selection, with the texts from
                // g[688] and g[689] passed unparsed.
                err = table.ApplyChangeFromPrevious(selectedCols, rawText, refText);
            }
            else if (operation == raldaDex.g[690])
            {
                //FillDown
                if (table.RowCount == 0) { return null; }
                // Of the three settings g[691] to g[693], only the count is parsed here. The row
                // and sequence texts go to ApplyMovingWindow as they are.
                string countText = GetSetting(raldaDex.g[691]);
                string rowText = GetSetting(raldaDex.g[692]);
                string seqText = GetSetting(raldaDex.g[693]);
                int count = 0;
                // A count that does not parse and a count of zero give the same message. Negative
                // counts pass on to ApplyMovingWindow.
                if (!int.TryParse(countText, out count))
                {
                    return raldaDex.g[694];
                }
                else if (count == 0)
                {
                    return raldaDex.g[694];
                }
                else
                {
                    // Example: a count text of 3 reaches ApplyMovingWindow as 3, while 0 or a
                    // non-number returns g[694] without touching the table.
                    err = table.ApplyMovingWindow(selectedCols, count, rowText, seqText);
                }
            }
            else if (operation == raldaDex.g[695])
            {
                //Replace
                if (table.RowCount == 0) { return null; }
                string findText = GetSetting(raldaDex.g[696]);
                string replaceText = GetSetting(raldaDex.g[697]);
                string optionText = GetSetting(raldaDex.g[698]);
                // StandardizeColumns gets the find, replace and option texts from g[696] to g[698]
                // as plain strings.
                err = table.StandardizeColumns(selectedCols, findText, replaceText, optionText);
            }
            else if (operation == raldaDex.g[672])
            {
                //FormatPercentile

                columnName = GetSetting(raldaDex.g[699]);

                // The value comes from setting g[206] through GetReferenceValueAsync and is
                // awaited before the format is parsed. The format key g[700] is shared with
                // g[673].
                string percentValue = await GetReferenceValueAsync(GetSetting(raldaDex.g[206]), cts);

                WorkbookPane.NumberFormatKind formatOption = ParseNumberFormatKind(GetSetting(raldaDex.g[700]));

                // The new column's name comes from g[699], which g[673], g[674] and g[675] also
                // use.
                err = table.AddOperandColumn(selectedCols, columnName, formatOption, percentValue);

            }
            else if (operation == raldaDex.g[673])
            {
                //FormatCurrency
                string currencyCol = GetSetting(raldaDex.g[699]);
                // With an empty table only the column named by g[699] is added, and the format and
                // symbol settings are not read.
                if (table.RowCount == 0)
                {
                    table.AddEmptyColumn(currencyCol);
                    return null;
                }

                WorkbookPane.NumberFormatKind currencyFormat = ParseNumberFormatKind(GetSetting(raldaDex.g[700]));
                string currencySymbol = GetSetting(raldaDex.g[701]);

                err = table.AddStatisticColumn(selectedCols, currencyCol, currencyFormat, currencySymbol);

            }
            else if (operation == raldaDex.g[674])
            {
                //FormatDecimal
                string decimalCol = GetSetting(raldaDex.g[699]);
                if (table.RowCount == 0)
                {
                    table.AddEmptyColumn(decimalCol);
                    return null;
                }

                // g[674] reads its format from g[702] and g[675] from g[703], while g[672] and
                // g[673] share g[700].
                WorkbookPane.NumberFormatKind decimalFormat = ParseNumberFormatKind(GetSetting(raldaDex.g[702]));

                err = table.AddTwoColumnResult(selectedCols, decimalCol, decimalFormat);


            }
            else if (operation == raldaDex.g[675])
            {
                //FormatInt

                string intCol = GetSetting(raldaDex.g[699]);
                if (table.RowCount == 0)
                {
                    table.AddEmptyColumn(intCol);
                    return null;
                }

                WorkbookPane.NumberFormatKind intFormat = ParseNumberFormatKind(GetSetting(raldaDex.g[703]));

                err = table.AddRowAggregateColumn(selectedCols, intCol, intFormat);
            }
            // This is null when no branch matched, when no columns were selected for g[681], or
            // when the table method reported nothing.
            return err;
        }
        /// <summary>
        /// Joins the current table with a second table and stores the joined table as the current
        /// one.
        /// </summary>
        private async Task<string> JoinStepAsync(string p, CancellationTokenSource cts)
        {
            //JOIN
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }

            string tableName = GetSetting(raldaDex.g[636]);
            // Both settings pass through AevWk before use, and its results decide which source is
            // taken.
            tableName = await AevWk(tableName, cts);
            string sourceRef = GetSetting(raldaDex.g[637]);
            sourceRef = await AevWk(sourceRef, cts);
            aeTable RightTable = null;

            // A source reference takes precedence over a table name. A table name is looked up in
            // NamedTables, and one not found there returns g[704]. With neither, or when Ae0q1zxx
            // yields null, the step returns g[705]. A tableName of ᴁ Current Table resolves to the
            // current table itself.
            if (!string.IsNullOrEmpty(sourceRef))
            {
                RightTable = await Ae7jb3gq.Ae0q1zxx(sourceRef, cts);
            }
            else
            {
                if (!string.IsNullOrEmpty(tableName))
                {
                    if(!NamedTables.TryGetValue(tableName, out RightTable))
                    {
                        return (raldaDex.g[704]);
                    }
                }
            }


            if (RightTable == null) { return raldaDex.g[705]; }

            // LeftTable is the current table. joined starts empty and JoinTable fills it.
            aeTable LeftTable = NamedTables["ᴁ Current Table"];
            aeTable joined = new aeTable();


            // Key columns come from g[590], the same key the default selection in Aejvvv uses for
            // names. The ignorecase flag is read by its literal key rather than through
            // raldaDex.g.
            List<string> keyColumns = GetSettingList(raldaDex.g[590]);
            bool IZL = IsSettingTrue(raldaDex.g[706]);
            bool KW = IsSettingTrue(raldaDex.g[707]);
            bool ignoreCase = IsSettingTrue("ignorecase");
            bool matchOption = IsSettingTrue(raldaDex.g[708]);
            WorkbookPane.AggregateFunction firstMode = ParseAggregateFunction(GetSetting(raldaDex.g[709]));
            WorkbookPane.AggregateFunction secondMode = ParseAggregateFunction(GetSetting(raldaDex.g[710]));
            WorkbookPane.AggregateFunction thirdMode = ParseAggregateFunction(GetSetting(raldaDex.g[711]));
            string err = await LeftTable.JoinTable(RightTable, joined, keyColumns, IZL, KW,ignoreCase,matchOption,firstMode,secondMode,thirdMode,cts);

            // The joined table replaces the current one even when err holds a message.
            NamedTables["ᴁ Current Table"] = joined;

            return err;
        }
        /// <summary>
        /// Combines the current table with a second table. The second table is found as in
        /// JoinStepAsync, and g[704] and g[705] are returned for the same failures.
        /// </summary>
        private async Task<string> AppendOrMergeStepAsync(string command, CancellationTokenSource cts)
        {
            //Concatenate
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }
            string result = null;
            string tableName = GetSetting(raldaDex.g[636]);
            tableName = await AevWk(tableName, cts);
            string sourceRef = GetSetting(raldaDex.g[637]);
            sourceRef = await AevWk(sourceRef, cts);
            aeTable RightTable = null;

            if (!string.IsNullOrEmpty(sourceRef))
            {
                RightTable = await Ae7jb3gq.Ae0q1zxx(sourceRef, cts);
            }
            else
            {
                if (!string.IsNullOrEmpty(tableName))
                {
                    if (!NamedTables.TryGetValue(tableName, out RightTable))
                    {
                        return (raldaDex.g[704]);
                    }
                }
            }


            if (RightTable == null) { return raldaDex.g[705]; }

            aeTable current = NamedTables["ᴁ Current Table"];
            aeTable combined = new aeTable();


            List<string> keyColumns = GetSettingList(raldaDex.g[590]);
            bool ignoreCase = IsSettingTrue("ignorecase");
            bool matchOption = IsSettingTrue(raldaDex.g[708]);
            string mode = GetSetting(raldaDex.g[712]);
            // The labels read g[711] and g[710], the keys that JoinStepAsync reads as thirdMode
            // and secondMode.
            string leftLabel = GetSetting(raldaDex.g[711]);
            string rightLabel = GetSetting(raldaDex.g[710]);
            List<string> extraColumns = GetSettingList(raldaDex.g[713]);
            string setting1 = GetSetting(raldaDex.g[714]);
            string setting2 = GetSetting(raldaDex.g[715]);
            string setting3 = GetSetting(raldaDex.g[716]);
            string setting4 = GetSetting(raldaDex.g[717]);

            // In mode g[718], CombineWithTableColumn receives no output table and works on current itself, so
            // the assignment puts back the same object. Any other mode builds combined, which
            // replaces the current table.
            if (mode == raldaDex.g[718])
            {
                result = await current.CombineWithTableColumn(RightTable, keyColumns, ignoreCase, matchOption, setting1, setting2, setting3,setting4, cts);
                NamedTables["ᴁ Current Table"] = current;
            }
            else
            {
                // AeqkYk fills combined, which then becomes the current table even when result
                // holds a message.
                result = await current.AeqkYk(RightTable, combined, keyColumns,leftLabel,rightLabel, ignoreCase, matchOption, cts);
                NamedTables["ᴁ Current Table"] = combined;
            }

            return result;
        }
        /// <summary>
        /// Changes the type of columns listed in setting g[719], one entry per column, editing the
        /// current table in place.
        /// </summary>
        private async Task<string> ChangeColumnTypesStepAsync(string p, CancellationTokenSource cts)
        {

            //EditColumns
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }

            aeTable table = NamedTables["ᴁ Current Table"];

            // An empty table returns null without reading any entry.
            if (table.RowCount == 0) { return null; }

            string err = null;

            bool IsZeroCol = IsSettingTrue(raldaDex.g[644]);
            // An entry is read as a column part, then MessageSeparator, then a type token, a space
            // and a format. In letter mode the column part is the text before the first space. In
            // name mode it is the text between the first space and the separator.
            List<string> edits = GetSettingList(raldaDex.g[719]);
            foreach (string edit in edits)
            {
                string entry = edit;
                if(entry != null)
                {
                    // An entry ending in a space and ♦ gets one more space, so the format after
                    // the type token ends with ♦ followed by a space. Example: an entry ending in
                    // T ♦ gives the token T and the format ♦ plus a trailing space.
                    if(entry.EndsWith(Char.ToString(' ') + "♦")) { entry += " "; }
                }
                // Entries without MessageSeparator are skipped without an error.
                if (entry.Contains(raldaDex.MessageSeparator))
                {
                    int colIndex;
                    if (IsZeroCol)
                    {
                        // The entry must contain a space before the separator. Without one,
                        // IndexOf returns -1 and Substring throws.
                        colIndex = raldaDex.Aexz2vB(entry.Substring(0, entry.IndexOf(' ')));
                    }
                    else
                    {
                        colIndex = -1;
                        // The name is the text between the first space and MessageSeparator. It is compared
                        // exactly with GetColumnLabel(i), case included, unlike the ToLower matching in
                        // the other steps.
                        string colName = entry.Substring(entry.IndexOf(' ') + 1, entry.IndexOf(raldaDex.MessageSeparator) - entry.IndexOf(' ') - 1);
                        for (int i = 0, cols = table.ColumnNames.Count; i < cols; i++)
                        {
                            if (table.GetColumnLabel(i) == colName)
                            {
                                colIndex = i;
                                break;
                            }
                        }
                    }
                    // Only -1 counts as not found. In letter mode that happens only if Aexz2vB
                    // returns -1. The loop stops at the first unknown column, and changes already
                    // made to earlier columns stay in the table.
                    if (colIndex == -1)
                    {
                        err = raldaDex.g[720];
                        break;
                    }
                    // The spec starts three characters past the start of MessageSeparator, so the separator
                    // is taken to be three characters long. The first space in spec divides the
                    // type token from the format, and the format keeps any further spaces.
                    string spec = entry.Substring(entry.IndexOf(raldaDex.MessageSeparator) + 3);
                    // currentType is read before any conversion and chooses the first step. The
                    // last test in each branch reads the type again, so a column converted by the
                    // first step of a branch is converted again by the second. An original type
                    // that a branch does not list leaves the column as it was.
                    int currentType = table.GetColumnType(colIndex);
                    // spec must hold a space after the type token, or Substring is given a length
                    // of -1 and throws.
                    WorkbookPane.TargetColumnType newType = ParseTargetColumnType(spec.Substring(0, spec.IndexOf(' ')));
                    string format = spec.Substring(spec.IndexOf(' ') + 1);
                    // In each branch the format string reaches the table only in the last step.
                    // Earlier steps convert with an empty format.
                    if (newType == WorkbookPane.TargetColumnType.Ae9k7jX3k)
                    {
                        if (currentType == 2)
                        {
                            table.Aej6qbY(colIndex, string.Empty);
                        }
                        else if (currentType == 3)
                        {
                            table.Ae4jv3kJ(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 1)
                        {
                            table.Ae5jvk7k(colIndex, format);
                        }
                    }
                    else if (newType == WorkbookPane.TargetColumnType.AeXVVX)
                    {
                        if (currentType == 3)
                        {
                            table.Ae4jv3kJ(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 1)
                        {
                            table.AeJ2qBw(colIndex, format);
                        }
                    }
                    else if (newType == WorkbookPane.TargetColumnType.Ae9kJx7x)
                    {
                        if (currentType == 2)
                        {
                            table.Aej6qbY(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 1)
                        {
                            table.Ae3j2vkx(colIndex, format);
                        }
                    }
                    else if (newType == WorkbookPane.TargetColumnType.AeX4v5v1q)
                    {
                        // A type 3 column reaches the final step only if AeJqBV leaves it at type
                        // 2. A type 1 column matches neither test and is left unchanged.
                        if (currentType == 3)
                        {
                            table.AeJqBV(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 2)
                        {
                            table.Aej6qbY(colIndex, format);
                        }
                    }
                    else if (newType == WorkbookPane.TargetColumnType.Aex8zQV)
                    {
                        // Both type 1 and type 3 columns are converted first, then a type 2 column
                        // receives the format through Aeq0yG3y.
                        if (currentType == 1)
                        {
                            table.AeJ2qBw(colIndex, string.Empty);
                        }
                        else if (currentType == 3)
                        {
                            table.AeJqBV(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 2)
                        {
                            table.Aeq0yG3y(colIndex, format);
                        }
                    }
                    else if (newType == WorkbookPane.TargetColumnType.Ae8xV5vZ)
                    {
                        if (currentType == 1)
                        {
                            table.AeJ2qBw(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 2)
                        {
                            table.Aej7qbB(colIndex, format);

                        }
                    }
                    else if (newType == WorkbookPane.TargetColumnType.Ae5kJJK)
                    {
                        if (currentType == 2)
                        {
                            table.Aej7qbB(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 3)
                        {
                            table.Ae4jv3kJ(colIndex, format);
                        }
                    }
                    else if (newType == WorkbookPane.TargetColumnType.Aex1v9k7q)
                    {
                        if (currentType == 1)
                        {
                            table.Ae3j2vkx(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 3)
                        {
                            table.AeJqBV(colIndex, format);
                        }
                    }
                    else if (newType == WorkbookPane.TargetColumnType.Aek7jj2x)
                    {
                        // Both type 1 and type 2 columns are converted first, then a type 3 column
                        // receives the format through AeJvKq.
                        if (currentType == 1)
                        {
                            table.Ae3j2vkx(colIndex, string.Empty);
                        }
                        else if (currentType == 2)
                        {
                            table.Aej7qbB(colIndex, string.Empty);
                        }
                        if (table.GetColumnType(colIndex) == 3)
                        {
                            table.AeJvKq(colIndex, format);
                        }
                    }
                }
                // Cancellation is checked after each entry, so entries already processed keep
                // their changes when g[48] is returned.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return (raldaDex.g[48]);
                }
            }

            return err;
        }
        /// <summary>
        /// Groups rows of the current table by the selected key columns and builds a new table from
        /// the groups, column by column, with an optional count column.
        /// </summary>
        private async Task<string> GroupRowsStepAsync(string p, CancellationTokenSource cts)
        {
            //EditValues
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }

            bool UUL = IsSettingTrue(raldaDex.g[721]);
            bool Zzb = IsSettingTrue(raldaDex.g[722]);
            bool Zzschcno = IsSettingTrue(raldaDex.g[723]);
            bool ignoreCase = IsSettingTrue("ignorecase");
            bool matchOption = IsSettingTrue(raldaDex.g[708]);
            bool addCount = IsSettingTrue(raldaDex.g[724]);
            // The three aggregate functions are parsed here but reach only AddGroupReduceColumn,
            // which runs only when Zzschcno is set.
            string mode1Text = GetSetting(raldaDex.g[725]);
            WorkbookPane.AggregateFunction mode1 = ParseAggregateFunction(mode1Text);
            string mode2Text = GetSetting(raldaDex.g[726]);
            WorkbookPane.AggregateFunction mode2 = ParseAggregateFunction(mode2Text);
            string mode3Text = GetSetting(raldaDex.g[727]);
            WorkbookPane.AggregateFunction mode3 = ParseAggregateFunction(mode3Text);

            aeTable current = NamedTables["ᴁ Current Table"];

            // An empty table returns null at once, and the key settings are never checked. With
            // addCount it first gains an empty column named by g[446].
            if (current.RowCount == 0)
            {
                if(addCount){ current.AddEmptyColumn(raldaDex.g[446]); }
                return null;
            }

            int numCols = current.ColumnNames.Count;
            SortedDictionary<int, string> headers = current.ColumnNames;

            bool isZeroCol = IsSettingTrue(raldaDex.g[644]);

            List<int> selectedCols = new List<int>();
            if (isZeroCol)
            {
                // Unlike the default selection in Aejvvv, an index at or past numCols returns
                // g[728] with the entry instead of being dropped, and ZZZ gets no special
                // handling.
                List<string> letters = GetSettingList(raldaDex.g[591]);
                foreach (string letter in letters)
                {
                    int index = raldaDex.Aexz2vB(letter);
                    if (index < numCols) { selectedCols.Add(index); }
                    else
                    {
                        return (raldaDex.g[728] + raldaDex.MessageSeparator + letter);
                    }
                }
            }
            else
            {
                List<string> names = GetSettingList(raldaDex.g[590]);
                foreach (string name in names)
                {
                    bool found = false;
                    for (int i = 0; i < numCols; i++)
                    {
                        // headers needs a key for each index below numCols, or this lookup throws
                        // KeyNotFoundException.
                        if (name.ToLower() == headers[i].ToLower())
                        {
                            found = true;
                            selectedCols.Add(i);
                            break;
                        }
                    }
                    if(!found)
                    {
                        return (raldaDex.g[728] + raldaDex.MessageSeparator + name);
                    }
                }
            }

            // UUL reaches the grouping inverted, but reaches AddGroupRowsColumn and AddGroupCountColumn unchanged.
            bool distinctOnly = !UUL;
            // GroupRows returns a map from int keys to int lists, and every column builder below
            // receives the same map.
            SortedList<int, List<int>> groups = current.GroupRows(selectedCols, ignoreCase, matchOption, distinctOnly);

            // A cancel here returns before result is built, leaving the current table unchanged.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return (raldaDex.g[48]);
            }
            aeTable result = new aeTable();

            // err is overwritten for each column, so the returned message is the one from the last
            // column.
            string err = null;
            for (int col = 0; col < numCols; col++)
            {
                // With Zzschcno, the key columns are copied from the groups by AddGroupFirstValueColumn and the
                // others go through AddGroupReduceColumn with the three modes. Without it, every column goes
                // through AddGroupRowsColumn.
                if (Zzschcno)
                {
                    if (selectedCols.Contains(col))
                    {
                        err = result.AddGroupFirstValueColumn(current, col, groups);
                    }
                    else
                    {
                        err = await result.AddGroupReduceColumn(current, col, groups, mode1, mode2, mode3, cts);
                    }
                }
                else
                {
                    err = result.AddGroupRowsColumn(current, col, groups, UUL, Zzb);
                }

                // Cancelling inside the loop returns g[48] without storing result, so the current
                // table stays as it was.
                if (cts.IsCancellationRequested)
                {
                    return (raldaDex.g[48]);
                }
            }

            if (addCount)
            {
                // The count column receives Zzschcno, UUL and Zzb, the same flags that chose how
                // the other columns were built.
                result.AddGroupCountColumn(current, groups, Zzschcno, UUL, Zzb);
            }

            // result replaces the current table even when err is not null.
            NamedTables["ᴁ Current Table"] = result;
            return err;
        }
        /// <summary>
        /// Adds computed columns through FilterByCriteria and makes the result current when it reports no
        /// message.
        /// </summary>
        private async Task<string> ComputedColumnsStepAsync(string p, bool isExtended,CancellationTokenSource cts)
        {
            //AddColumns
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }

            // positionFlag is true when setting g[729] equals g[730] ignoring case. Any other
            // value gives false.
            bool positionFlag = GetSetting(raldaDex.g[729]).Equals(raldaDex.g[730], StringComparison.OrdinalIgnoreCase);

            bool extraOption = false;
            // These three options stay false unless isExtended is set, so a call with isExtended
            // false ignores g[731] to g[733].
            if(isExtended) { extraOption = IsSettingTrue(raldaDex.g[731]); }

            bool Bool1 = false;
            if (isExtended) { Bool1 = IsSettingTrue(raldaDex.g[732]); }

            bool failIfEmpty = false;
            if (isExtended) { failIfEmpty = IsSettingTrue(raldaDex.g[733]); }

            List<string> columnSpecs = GetSettingList(raldaDex.g[734]);

            aeTable current = NamedTables["ᴁ Current Table"];

            // With failIfEmpty, an empty current table returns g[735]. Without it, the next line
            // returns null for the same table.
            if(failIfEmpty && current.RowCount == 0)
            {
                return (raldaDex.g[735]);
            }

            if (current.RowCount == 0) { return null; }

            // FilterByCriteria returns an aeTable whose Status carries any message from the
            // operation.
            aeTable result = await current.FilterByCriteria(positionFlag, extraOption, Bool1, columnSpecs, cts);

            // A non-empty Status on the result is returned as the message, and the current table
            // is left as it was.
            if (string.IsNullOrEmpty(result.Status))
            {
                NamedTables["ᴁ Current Table"] = result;
            }
            else
            {
                return (result.Status);
            }

            // This check runs on the result, which is already stored as current, so g[735] comes
            // back with the empty result in place.
            if (failIfEmpty && result.RowCount == 0)
            {
                return (raldaDex.g[735]);
            }

            return null;
        }
        /// <summary>
        /// Rebuilds the current table column by column into a new table and inserts a formula
        /// column named by g[699], either beside anchor columns or at the end.
        /// </summary>
        private async Task<string> FormulaColumnStepAsync(string p,CancellationTokenSource cts)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                NamedTables.Add("ᴁ Current Table", new aeTable());
            }

            aeTable current = NamedTables["ᴁ Current Table"];

            if (current.RowCount == 0) { return null; }

            string formulaCell = GetSetting(raldaDex.g[736]);
            // When g[736] is empty, the formula comes from g[737] with braces turned into square
            // brackets. Example: ={A}+1 becomes =[A]+1.
            if (string.IsNullOrEmpty(formulaCell))
            {
                var tmpS = GetSetting(raldaDex.g[737]) ?? string.Empty;
                tmpS = tmpS.Replace('{', '[')
                        .Replace('}', ']');
                formulaCell = tmpS;
            }
            // Either source must yield text starting with =. Otherwise g[738] is returned before
            // the name and anchor settings are read.
            if (string.IsNullOrEmpty(formulaCell) || !formulaCell.StartsWith(char.ToString('=')))
            {
                return (raldaDex.g[738]);
            }


            string columnName = GetSetting(raldaDex.g[699]);
            List<string> anchorNames = GetSettingList(raldaDex.g[658]);
            List<string> anchorLetters = GetSettingList(raldaDex.g[659]);
            // Zcup chooses the side of each anchor: false puts the formula column before the
            // anchor column, true puts it after.
            bool Zcup = IsSettingTrue(raldaDex.g[663]);

            if (string.IsNullOrEmpty(columnName))
            {
                return (raldaDex.g[739]);
            }

            // result starts empty and receives the columns in their new order. current is only
            // read.
            aeTable result = new aeTable();

            SortedDictionary<int, string> headers = current.ColumnNames;
            SortedDictionary<int, int> columnTypes = current.ColumnTypeCodes;


            // A cancel before copying returns g[48] with the current table unchanged.
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return (raldaDex.g[48]);
            }

            // Name anchors take precedence over letter anchors, and with neither the formula
            // column goes last. Example: headers X, Y, Z with anchor Y give X, formula, Y, Z, or
            // X, Y, formula, Z when Zcup is set.
            if (anchorNames.Count > 0)
            {
                for (int col = 0, cols = headers.Count; col < cols; col++)
                {
                    if (!Zcup)
                    {
                        // Anchor names match headers exactly, case included. Each matching header
                        // adds its own copy of the formula column, and when nothing matches no
                        // formula column is added.
                        if (anchorNames.Contains(headers[col]))
                        {
                            result.AppendFormulaColumn(formulaCell, columnName);
                        }
                    }

                    // Types 3, 2 and 1 are copied through their typed getters, type 10 through
                    // AppendFormulaColumn like the new formula column, and any other type gets only its header.
                    // headers and columnTypes need a key for every index from 0 to Count - 1.
                    if (columnTypes[col] == 3)
                    {
                        result.addColumn(current.GetDateColumn(col), headers[col]);
                    }
                    else if (columnTypes[col] == 2)
                    {
                        result.addColumn(current.GetNumberColumn(col), headers[col]);
                    }
                    else if (columnTypes[col] == 1)
                    {
                        result.addColumn(current.GetTextColumn(col), headers[col]);
                    }
                    else if(columnTypes[col] == 10)
                    {
                        // A type 10 column needs an entry in ColumnFormulas for its index, or this
                        // lookup throws KeyNotFoundException.
                        result.AppendFormulaColumn(current.ColumnFormulas[col], headers[col]);
                    }
                    else
                    {
                        result.AddEmptyColumn(headers[col]);
                    }

                    if (Zcup)
                    {
                        if (anchorNames.Contains(headers[col]))
                        {
                            result.AppendFormulaColumn(formulaCell, columnName);
                        }
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return (raldaDex.g[48]);
                    }
                }
            }
            else if (anchorLetters.Count > 0)
            {
                for (int col = 0, cols = headers.Count; col < cols; col++)
                {
                    // The string IndexToLetters returns for each index is compared exactly with
                    // the entries of g[659].
                    string letter = raldaDex.IndexToLetters(col);
                    if (!Zcup)
                    {
                        if (anchorLetters.Contains(letter))
                        {
                            result.AppendFormulaColumn(formulaCell, columnName);
                        }
                    }

                    if (columnTypes[col] == 3)
                    {
                        result.addColumn(current.GetDateColumn(col), headers[col]);
                    }
                    else if (columnTypes[col] == 2)
                    {
                        result.addColumn(current.GetNumberColumn(col), headers[col]);
                    }
                    else if (columnTypes[col] == 1)
                    {
                        result.addColumn(current.GetTextColumn(col), headers[col]);
                    }
                    else if (columnTypes[col] == 10)
                    {
                        result.AppendFormulaColumn(current.ColumnFormulas[col], headers[col]);
                    }
                    else
                    {
                        result.AddEmptyColumn(headers[col]);
                    }

                    if (Zcup)
                    {
                        if (anchorLetters.Contains(letter))
                        {
                            result.AppendFormulaColumn(formulaCell, columnName);
                        }
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return (raldaDex.g[48]);
                    }
                }
            }
            else
            {
                // With no anchors, every column is copied in order, then the formula column is
                // appended once at the end.
                for (int col = 0, cols = headers.Count; col < cols; col++)
                {
                    if (columnTypes[col] == 3)
                    {
                        result.addColumn(current.GetDateColumn(col), headers[col]);
                    }
                    else if (columnTypes[col] == 2)
                    {
                        result.addColumn(current.GetNumberColumn(col), headers[col]);
                    }
                    else if (columnTypes[col] == 1)
                    {
                        result.addColumn(current.GetTextColumn(col), headers[col]);
                    }
                    else if (columnTypes[col] == 10)
                    {
                        result.AppendFormulaColumn(current.ColumnFormulas[col], headers[col]);
                    }
                    else
                    {
                        result.AddEmptyColumn(headers[col]);
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return (raldaDex.g[48]);
                    }
                }
                result.AppendFormulaColumn(formulaCell, columnName);
            }

            // This is reached only when no loop was cancelled, because a cancel returns earlier
            // and leaves the old table current.
            NamedTables["ᴁ Current Table"] = result;
            return null;
        }
    }
}
