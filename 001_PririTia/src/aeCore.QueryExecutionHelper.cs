/*
 * Four operations on the table stored under "ᴁ Current Table" in Ae9kjWb: reordering its rows by a
 * computed row order, grouping with aggregation, duplicating a table or exporting its columns as
 * string lists, and keeping a slice of rows from the start or end. Each method creates an empty
 * aeTable under that key when none exists. Each reads its options through AexyyQ, AeQ1qQW,
 * Aeq3vb2x and AeJ1gQ2k, keyed by aeCore.g entries, and builds a fresh aeTable column by column
 * according to each column's type. The new table is stored only after every column is built, so a
 * cancelled run leaves the previous table in place and returns aeCore.g[47]. A null return means
 * success or nothing to do, and any other string is a message for the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using ExcelDna.Integration;
using System.Windows;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using MimeKit;

namespace PririTia
{
    public partial class Aek3bw1q: INotifyPropertyChanged 
    {
        /// <summary>
        /// Reorders the records of the current table using the row order computed from the given column specifications.
        /// 根据给定的列规格计算行顺序, 并按该顺序重新排列当前表的记录。
        /// </summary>
        private async Task<string> Aex9yxW(string p, bool readSettings, CancellationTokenSource cts)
        {
            string result = null;
            // 检查文档操作选项卡中是否存在"当前表"
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                // 如果不存在, 则添加一个带自定义属性的表
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }
            // The check above guarantees the entry exists, so this lookup cannot fail.
            aeTable tb = Ae9kjWb["ᴁ Current Table"];
            int rowCount = tb.Aekjgx;
            if (rowCount == 0) return null; // 如果 "Current Table" 没有记录或行, 则返回 null
            string text_1 = AexyyQ(aeCore.g[640]);
            // text_1 is set to empty when the setting is missing, so the StartsWith test below
            // cannot throw.
            if (text_1 == null)
                text_1 = string.Empty;
            // colnames is read every time but used only when text_1 does not start with
            // aeCore.g[828].
            List<string> colnames = Aeq3vb2x(aeCore.g[823]);
            bool addAtEnd = false;
            // addAtEnd and useAlternate are read only when readSettings is true; otherwise both
            // stay false, so specs are prepended and col_name stays aeCore.g[826].
            if (readSettings)
                addAtEnd = AeQ1qQW(aeCore.g[824]);
            bool useAlternate = false;
            if (readSettings)
                useAlternate = AeQ1qQW(aeCore.g[825]);
            string col_name = aeCore.g[826];
            if (useAlternate)
                col_name = aeCore.g[827];
            List<string> valueObject = new List<string>();
            // With the aeCore.g[828] prefix, one spec is generated for each Number column; when
            // readSettings is false this branch adds nothing and valueObject stays empty.
            if (text_1.StartsWith(aeCore.g[828], StringComparison.OrdinalIgnoreCase)) {
                if (readSettings)
                {
                    int columnCount = tb.Aej0v9y5g.Count;
                    for (int j = 0; j < columnCount; j++)
                    {
                        if (tb.Aex6qK1x(j)==(int)DataRecord.TextNumberType.Number)
                        {
                            // Appending keeps specs in column order and inserting at 0 reverses
                            // it: Number columns 1 and 3 give specs for 1 then 3 when addAtEnd is
                            // true, and 3 then 1 when it is false.
                            if (addAtEnd)
                            {
                                // A spec joins the column's letters from aeCore.IndexToLetters,
                                // aeCore.g[829], col_name and aeCore.g[830], separated by
                                // aeCore.MessageSeparator.
                                valueObject.Add(aeCore.IndexToLetters(j) + aeCore.MessageSeparator + aeCore.g[829] + aeCore.MessageSeparator + col_name + aeCore.MessageSeparator + aeCore.g[830]);
                            }
                            else
                            {
                                valueObject.Insert(0, aeCore.IndexToLetters(j) + aeCore.MessageSeparator + aeCore.g[829] + aeCore.MessageSeparator + col_name + aeCore.MessageSeparator + aeCore.g[830]);
                            }
                        }
                    }
                }
            } else
            {
                // Otherwise the specs are the list read from aeCore.g[823], taken as given and in
                // that order.
                foreach (string name in colnames)
                {
                    valueObject.Add(name);
                }
            }
            List<int> colnumbersnew = new List<int>(); // 存储输出列序号
            // Ae8k8jkX fills colnumbersnew with source row indices in output order; a non-empty
            // string it returns is passed back and the current table is left unchanged.
            result = Ae8k8jkX(valueObject, 0, null, tb, ref colnumbersnew);
            if (!string.IsNullOrEmpty(result)) return result;
            aeTable tabletem = new aeTable(this); // 创建临时表对象
            int ctrow = tb.Aekjgx; // 获取源表的行数
            int ct = tb.Aej0v9y5g.Count;
            // Every column is rebuilt with the same index list so rows stay aligned across
            // columns; output row k takes source row colnumbersnew[k], e.g. [2, 0, 1] yields old
            // rows 2, 0, 1.
            for (int i = 0; i < ct; i++)
            {
                int currentType = tb.Aex6qK1x(i);
                if (currentType == (int)DataRecord.TextNumberType.Text)
                {
                    string[] currentColumn = tb.Ae6xqvZ(i);
                    // The array is sized to the source row count, so slots that colnumbersnew does
                    // not reach stay null.
                    string[] newColumn = new string[ctrow];
                    int newRowIndex = 0;
                    foreach (int oldRowIndex in colnumbersnew)
                    {
                        newColumn[newRowIndex] = currentColumn[oldRowIndex];
                        newRowIndex++;
                    }
                    string colname = tb.AekQ3qy(i);
                    tabletem.addColumn(newColumn, colname);
                }
                else if (currentType == (int)DataRecord.TextNumberType.Number)
                {
                    double?[] currentColumn = tb.Ae6j0k0w0k(i);
                    double?[] newColumn = new double?[ctrow];
                    int newRowIndex = 0;
                    foreach (int oldRowIndex in colnumbersnew)
                    {
                        newColumn[newRowIndex] = currentColumn[oldRowIndex];
                        newRowIndex++;
                    }
                    string colname = tb.AekQ3qy(i);
                    tabletem.addColumn(newColumn, colname);
                }
                else if (currentType == (int)DataRecord.TextNumberType.DateTime)
                {
                    DateTime?[] currentColumn = tb.Ae1xQkv(i);
                    DateTime?[] newColumn = new DateTime?[ctrow];
                    int newRowIndex = 0;
                    foreach (int oldRowIndex in colnumbersnew)
                    {
                        newColumn[newRowIndex] = currentColumn[oldRowIndex];
                        newRowIndex++;
                    }
                    string colname = tb.AekQ3qy(i);
                    tabletem.addColumn(newColumn, colname);
                }
                else
                {
                    // 未知类型
                    string colname = tb.AekQ3qy(i);
                    // Columns of any other type go to AeXzKW with only their name; no cell values
                    // are copied.
                    tabletem.AeXzKW(colname);
                }
                // Cancellation is checked after each column, and returning here skips the
                // assignment below, so the current table keeps its earlier contents.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return aeCore.g[47];
                }
            }
            // The reordered copy replaces the current table only after all columns are built.
            Ae9kjWb["ᴁ Current Table"] = tabletem;
            return null;
        }

        /// <summary>
        /// Executes the aggregate function, which performs data aggregation based on specified columns and methods.
        /// 执行聚合函数, 该函数根据指定的列和方法执行数据聚合。
        /// </summary>
        private async Task<string> Ae1jBBJ(string p, CancellationTokenSource cts)
        {
            // 检查文档操作选项卡中是否存在"当前表"
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                // 如果不存在, 则添加一个带自定义属性的表
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable tb = Ae9kjWb["ᴁ Current Table"];  //得到当前表对象
            int rowCount = tb.Aekjgx;
            if (rowCount == 0)
                return null;
            // Both dictionaries are keyed by column index; the name search below looks up indices
            // 0 to Count-1 directly.
            Dictionary<int,int> ColumnTypes = tb.AeXx7zb;
            Dictionary<int,string> ColumnNames = tb.Aej0v9y5g;
            bool useColumnLetters = AeQ1qQW(aeCore.g[572]);
            List<int> GroupNameIndices = new List<int>(); //输出所有被聚合的列
            int columnCount = tb.Aej0v9y5g.Count;
            // The aeCore.g[572] flag chooses whether grouping columns come from column letters
            // (aeCore.g[575]) or column names (aeCore.g[603]).
            if (useColumnLetters)
            {
                List<string> columnLetters = Aeq3vb2x(aeCore.g[575]);
                foreach (string letter in columnLetters)
                {
                    // aeCore.AeJgX2v converts each letter string to an index, and indices at or
                    // beyond the column count are dropped.
                    int index = aeCore.AeJgX2v(letter);
                    if (index < columnCount)
                    {
                        GroupNameIndices.Add(index);
                    }
                }
            }
            else
            {
                List<string> groupNames = Aeq3vb2x(aeCore.g[603]);
                // Each name maps to the first column whose name is exactly equal, with case
                // counting; a name with no match adds nothing.
                foreach (string GroupName in groupNames)
                {
                    int columnCount2 = ColumnNames.Count;
                    for (int j = 0; j < columnCount2; j++)
                    {
                        if (GroupName == ColumnNames[j])
                        {
                            GroupNameIndices.Add(j);
                            break;
                        }
                    }
                }
            }
            if (GroupNameIndices.Count > 0)
            {
                // Sorting puts the grouping columns into table order, whatever order the setting
                // lists them in, and this order is also the order of key columns in the result.
                GroupNameIndices.Sort();
            }
            string methodText = AexyyQ(aeCore.g[703]);
            // The parsed method object is passed to AeX3wZ for every value column below.
            AeJb1qK aggregateMethod = AeJQq5b(methodText); //输出聚合方法对象
            AeQ1qQW(aeCore.g[831]);
            AexyyQ(aeCore.g[832]);
            AeQ1qQW(aeCore.g[833]);
            AexyyQ(aeCore.g[834]);
            // ignoreCase is read with the literal key "ignorecase"; it and groupOption are passed
            // to Ae1qvvB along with a fixed false.
            bool ignoreCase = AeQ1qQW("ignorecase");
            bool groupOption = AeQ1qQW(aeCore.g[636]);
            // groups maps each group key to the source row indices in that group; a SortedList
            // enumerates in ascending key order, which sets the output row order for every column
            // below.
            SortedList<int, List<int>> groups = tb.Ae1qvvB(GroupNameIndices, ignoreCase, groupOption, false);
            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return aeCore.g[47];
            }
            aeTable resultTable = new aeTable(this); // 创建临时表对象
            int groupsize = groups.Count;
            // Each grouping column gets one output row per group, holding the value of that
            // group's first row index.
            foreach (int columnIndex in GroupNameIndices)
            {
                int currentType = ColumnTypes[columnIndex];
                if (currentType == (int)DataRecord.TextNumberType.Text)
                {
                    string[] currentColumn = tb.Aexb7vX[columnIndex];
                    string[] newColumn = new string[groupsize];
                    int newRowIndex = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rowIndices = group.Value;
                        // For example, groups {0: [0, 3], 1: [1, 2]} produce the values of source
                        // rows 0 and 1.
                        newColumn[newRowIndex] = currentColumn[rowIndices[0]];
                        newRowIndex++;
                    }
                    string colname = tb.AekQ3qy(columnIndex);
                    resultTable.addColumn(newColumn, colname);
                    // Cancelling here returns before the assignment at the end, so the current
                    // table is unchanged.
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }
                }
                else if (currentType == (int)DataRecord.TextNumberType.Number)
                {
                    double?[] currentColumn = tb.Ae1jY7gY[columnIndex];
                    double?[] newColumn = new double?[groupsize];
                    int newRowIndex = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rowIndices = group.Value;
                        newColumn[newRowIndex] = currentColumn[rowIndices[0]];
                        newRowIndex++;
                    }
                    string colname = tb.AekQ3qy(columnIndex);
                    resultTable.addColumn(newColumn, colname);
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }
                }
                else if (currentType == (int)DataRecord.TextNumberType.DateTime)
                {
                    DateTime?[] currentColumn = tb.AeXbXx[columnIndex];
                    DateTime?[] newColumn = new DateTime?[groupsize];
                    int newRowIndex = 0;
                    foreach (KeyValuePair<int, List<int>> group in groups)
                    {
                        List<int> rowIndices = group.Value;
                        newColumn[newRowIndex] = currentColumn[rowIndices[0]];
                        newRowIndex++;
                    }
                    string colname = tb.AekQ3qy(columnIndex);
                    resultTable.addColumn(newColumn, colname);
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }
                }
                else
                {
                    // 未知类型
                    string colname = tb.AekQ3qy(columnIndex);
                    // A grouping column of any other type goes to AeXzKW with only its name.
                    resultTable.AeXzKW(colname);
                }
            }
            // Value columns are the Number columns that are not grouping columns; Text and
            // DateTime columns outside the grouping are not carried into the result.
            List<int> valueColumns = new List<int>(); 
            foreach (int key in ColumnTypes.Keys)
            {
                if (ColumnTypes[key] == (int)DataRecord.TextNumberType.Number && !GroupNameIndices.Contains(key))
                {
                    valueColumns.Add(key);
                }
            }
            // Dictionary key order is not column order, so the list is sorted and value columns
            // are aggregated in ascending index order.
            valueColumns.Sort();
            foreach (int key in valueColumns)
            {
                // AeX3wZ is called on resultTable with the source table, the column index, the
                // groups and the method; each call is awaited, so columns are processed one at a
                // time.
                await resultTable.AeX3wZ(tb, key, groups, aggregateMethod, cts);
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[47];
                }
            }
            // The grouped table replaces the current table only after every value column has been
            // aggregated.
            Ae9kjWb["ᴁ Current Table"] = resultTable;
            return null;
        }

        /// <summary>
        /// Executes the duplicateTable function, which duplicates a specified table or the current table.
        /// 执行duplicateTable函数, 该函数复制指定的表或当前表。
        /// </summary>
        private async Task<string> AeJ5k7v8w(string p, CancellationTokenSource cts)
        {
            // 检查文档操作选项卡中是否存在"当前表"
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                // 如果不存在, 则添加一个带自定义属性的表
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }
            // With a target name, the current table is copied to that name; otherwise an existing
            // source table is copied into the current table.
            string targetTableName = AexyyQ(aeCore.g[562]);
            string sourceTableName = AexyyQ(aeCore.g[835]);
            bool exportColumns = AeQ1qQW(aeCore.g[755]);
            string versionTemp = null;
            string targetName = null;
            // The current-table key always exists at this point, so this branch is taken whenever
            // targetTableName is non-empty, and the source name is then ignored.
            if (Ae9kjWb != null && Ae9kjWb.ContainsKey("ᴁ Current Table") && !string.IsNullOrEmpty(targetTableName))
            {
                versionTemp = "ᴁ Current Table";
                targetName = targetTableName;
            }
            else if(Ae9kjWb != null && !string.IsNullOrEmpty(sourceTableName) && Ae9kjWb.ContainsKey(sourceTableName))
            {
                versionTemp = sourceTableName;
                targetName = "ᴁ Current Table";
            }
            // The current table always exists here, so when exportColumns is set this branch runs
            // instead of any copy and returns null after exporting.
            if (Ae9kjWb != null && exportColumns && Ae9kjWb.TryGetValue("ᴁ Current Table", out var currentTable))
            {
                int ctb = currentTable.Aej0v9y5g.Count;
                for (int u = 0; u < ctb; u++)
                {
                    // Each column is fetched as strings through AeJ9bGJ and stored in AeJwJ6z
                    // under "ᴁ" plus its name; Remove before Add replaces any earlier list under
                    // that key.
                    string[] columnValues = currentTable.AeJ9bGJ(u);
                    string q = "ᴁ" + currentTable.AekQ3qy(u);
                    List<string> valueList = columnValues.ToList();
                    AeJwJ6z.Remove(q);
                    AeJwJ6z.Add(q, valueList);
                }
                return null;
            }
            else if (!string.IsNullOrEmpty(versionTemp) && !string.IsNullOrEmpty(targetName))
            {
                // Removing the target first lets the Add at the end succeed when the name is
                // already taken, and replaced keeps the old table so cancellation can put it back.
                Ae9kjWb.Remove(targetName, out aeTable replaced);
                // 获取要复制的表对象
                aeTable fromTable = Ae9kjWb[versionTemp];
                // 创建一个新的临时表对象, 用于存储复制后的数据
                aeTable newTable = new aeTable(this);
                int columnCount = fromTable.Aej0v9y5g.Count;
                // 遍历源表的所有列, 将数据复制到新表中
                for (int q = 0; q < columnCount; q++)
                {
                    if (fromTable.Aex6qK1x(q) == (int)DataRecord.TextNumberType.Text)
                    {
                        // Clone gives the duplicate its own arrays, so later changes to cells of
                        // one table do not show in the other.
                        string[] fromColumn = (string[])fromTable.Ae6xqvZ(q).Clone();
                        newTable.addColumn(fromColumn, fromTable.AekQ3qy(q));
                    }
                    else if (fromTable.Aex6qK1x(q) == (int)DataRecord.TextNumberType.Number)
                    {
                        double?[] fromColumn = (double?[])fromTable.Ae6j0k0w0k(q).Clone();
                        newTable.addColumn(fromColumn, fromTable.AekQ3qy(q));
                    }
                    else if (fromTable.Aex6qK1x(q) == (int)DataRecord.TextNumberType.DateTime)
                    {
                        DateTime?[] fromColumn = (DateTime?[])fromTable.Ae1xQkv(q).Clone();
                        newTable.addColumn(fromColumn, fromTable.AekQ3qy(q));
                    }
                    else
                    {
                        // A column of any other type goes to AeXzKW with only its name.
                        newTable.AeXzKW(fromTable.AekQ3qy(q));
                    }
                    if (cts.IsCancellationRequested)
                    {
                        // On cancellation the removed target table, if there was one, is restored
                        // under its name before returning.
                        if (replaced != null) Ae9kjWb[targetName] = replaced;
                        await Task.Yield();
                        return aeCore.g[47];
                    }
                }
                // The copy is added under the target name only after every column is built.
                Ae9kjWb.Add(targetName, newTable);
                return null;
            }
            else
            {
                // Without a target name or an existing source table there is nothing to copy, so
                // aeCore.g[836] is returned as the message.
                return aeCore.g[836];
            }
        }

        /// <summary>
        /// Executes the head function, which retrieves a specified number of records from either the beginning or the end of a table.
        /// 执行head函数, 该函数从表的开头或结尾检索指定数量的记录。
        /// </summary>
        private async Task<string> Ae4k3zWJ(string p, bool readSettings, CancellationTokenSource cts)
        {
            // 检查文档操作选项卡中是否存在"当前表"
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                // 如果不存在, 则添加一个带自定义属性的表
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }
            aeTable currentTable = Ae9kjWb["ᴁ Current Table"];
            int rowCount = currentTable.Aekjgx;
            if (rowCount == 0)
                return null;
            // Both flags default to true, which keeps the first rowsToSelect rows; only when
            // readSettings is true are they read from aeCore.g[837] and aeCore.g[838].
            bool fromStart = true;
            if (readSettings)
            {
                fromStart = AeQ1qQW(aeCore.g[837]); // 从biparam中获取用户是否需要取最前面的行
            }
            bool keepRows = true;
            if (readSettings)
            {
                keepRows = AeQ1qQW(aeCore.g[838]); // 从biparam中获取用户是否需要顺序排列
            }
            int rowsToSelect = AeJ1gQ2k(aeCore.g[839]); // 获取要选择的行数
            // A count below 1 returns null and leaves the current table unchanged.
            if (rowsToSelect < 1)
                return null;
            aeTable resultTable = new aeTable(this);
            // The count is clamped to the row count, e.g. 15 on a 10-row table becomes 10.
            if (rowsToSelect > rowCount)
                rowsToSelect = rowCount;
            // With rowCount 10 and 3 rows requested, the four flag cases give: keepRows and
            // fromStart, rows 0-2; keepRows only, rows 3-9; fromStart only, rows 7-9; neither,
            // rows 0-6.
            int ctstart = 0;
            int ctend = rowsToSelect - 1;
            int ctrow = rowsToSelect;
            // The first rowsToSelect rows are dropped and the rest are kept.
            if (keepRows && !fromStart)
            {
                ctstart = rowsToSelect;
                ctend = rowCount - 1;
                ctrow = rowCount - rowsToSelect;
            }
            else if (!keepRows && fromStart)
            {
                // The last rowsToSelect rows are kept.
                ctstart = rowCount - rowsToSelect;
                ctend = rowCount - 1;
                ctrow = rowsToSelect;
            }
            else if (!keepRows && !fromStart)
            {
                // The last rowsToSelect rows are dropped and the earlier ones are kept.
                ctstart = 0;
                ctend = rowCount - 1 - rowsToSelect;
                ctrow = rowCount - rowsToSelect;
            }
            int ct = currentTable.Aej0v9y5g.Count;
            for (int i = 0; i < ct; i++)
            {
                // ctrow is 0 when the requested count equals rowCount in the two dropping cases;
                // every column then falls through to the final branch.
                if (ctrow > 0 && currentTable.Aex6qK1x(i)==(int)DataRecord.TextNumberType.Text)
                {
                    string[] newColumn = new string[ctrow];
                    string[] currentColumn = currentTable.Aexb7vX[i];
                    int newRowIndex = 0;
                    for (int j = ctstart; j <= ctend; j++)
                    {
                        newColumn[newRowIndex] = currentColumn[j];
                        newRowIndex++;
                    }

                    resultTable.addColumn(newColumn, currentTable.AekQ3qy(i));
                }
                else if (ctrow > 0 && currentTable.Aex6qK1x(i) == (int)DataRecord.TextNumberType.Number)
                {
                    double?[] newColumn = new double?[ctrow];
                    double?[] currentColumn =currentTable.Ae1jY7gY[i];
                    int newRowIndex = 0;
                    for (int j = ctstart; j <= ctend; j++)
                    {
                        newColumn[newRowIndex] = currentColumn[j];
                        newRowIndex++;
                        // The loop stops once ctrow values are copied; the range ctstart to ctend
                        // holds exactly ctrow rows.
                        if (newRowIndex >= ctrow)
                        {
                            break;
                        }
                    }
                    resultTable.addColumn(newColumn, currentTable.AekQ3qy(i));
                }
                else if (ctrow > 0 && currentTable.Aex6qK1x(i) == (int)DataRecord.TextNumberType.DateTime)
                {
                    DateTime?[] newColumn = new DateTime?[ctrow];
                    DateTime?[] currentColumn = currentTable.AeXbXx[i];
                    int newRowIndex = 0;
                    for (int j = ctstart; j <= ctend; j++)
                    {
                        newColumn[newRowIndex] = currentColumn[j];
                        newRowIndex++;
                    }
                    resultTable.addColumn(newColumn, currentTable.AekQ3qy(i));
                }
                else
                {
                    // Columns of any other type, and every column when ctrow is 0, go to AeXzKW
                    // with only their name.
                    resultTable.AeXzKW(currentTable.AekQ3qy(i));
                }
                // Cancelling skips the assignment below, so the current table keeps all its rows.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return aeCore.g[47];
                }
            }
            // The sliced table replaces the current table only after all columns are built.
            Ae9kjWb["ᴁ Current Table"] = resultTable;
            return null;
        }

    }
}
