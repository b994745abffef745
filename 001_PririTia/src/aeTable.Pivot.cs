/*
 * Turns the table into a cross-tab. Rows that share values in the chosen key columns collapse into
 * one output row, and each distinct text of the index column becomes an output column; when a
 * period range is given, the period keys are added as columns first. Each cell is filled by
 * aggregating the value column over the source rows that land in that row and column.
 * PivotByIndexColumn shares a few dictionaries across three passes: a grouping pass gives every
 * source row an output row and column and collects each cell's rows, a building pass adds the key
 * columns and then empty pivoted columns, and a filling pass runs the chosen aggregation per cell.
 * Output rows and data-driven columns appear in order of first occurrence in the source.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.WorkbookPane;
namespace PririTia
{
    public partial class aeTable
    {
 
        /// <summary>
        /// Pivots this table. Rows are grouped by the key columns in keyColumns, and the index column
        /// indexColumn becomes new columns, filled by combining value column valueColumn with the method
        /// aggregation. The result holds the key columns first, then one column per index key. It
        /// returns early with a message result when cancelled or when the AejxYk check falls below
        /// 100.
        /// </summary>
        public async Task<aeTable> PivotByIndexColumn(List<int> keyColumns, bool ignoreCase, bool skipBlankIndexKeys, int indexColumn, int valueColumn, WorkbookPane.AggregateFunction aggregation, string dateFormat, DatePeriod period, DateTime? periodStart, DateTime? periodEnd, bool zeroBlanks, bool checkSizeLimit, CancellationTokenSource cts)
        {
   
            // Result table, built by appending columns in order. A column's position in aeClone is
            // therefore the same as the keyCol values used when cells are filled later.
            aeTable aeClone = new aeTable();
            // Output position of the first pivoted column. Key columns take positions 0 to
            // keyColumns.Count-1, in the order they appear in keyColumns.
            int columnOffset =  keyColumns.Count;


            // Counts the groups created so far. Each new group takes the current value as its
            // output row index, so output rows are numbered 0, 1, 2 in order of first appearance.
            int columnCount = 0;
            // Maps a probe hash to an output row. Collision probing can move a group to a later
            // slot, so a stored key need not equal the raw combined hash of that group's rows.
            Dictionary<int, int> columnsList = new Dictionary<int, int>();
            // Maps each index key to its output column position. Keys are trimmed, and also
            // lowercased when ignoreCase is set.
            Dictionary<string, int> indexList = new Dictionary<string, int>();
            // Maps each output row to the source row that first created its group. That row
            // supplies the key values copied into the output and is the reference for later
            // equality checks.
            Dictionary<int, int> cloneRowList = new Dictionary<int, int>();
            int?[] newRow = new int?[RowCount];
            int?[] newColumn = new int?[RowCount];
            // Maps each (output row, output column) cell to the source rows that land in it. Rows
            // are scanned top to bottom, so each list is in ascending source order, and the First
            // and Last aggregations depend on that order.
            Dictionary<Tuple<int, int>, List<int>> keyList = new Dictionary<Tuple<int, int>, List<int>>();
            //index
            string[] indexKeys = null;
            // Period columns are pre-seeded only when a non-default period and both bounds are
            // given. Otherwise every column comes from the index values found in the data.
            if (period != default(DatePeriod) && periodStart.HasValue  && periodEnd.HasValue)
            {
                // The returned keys are registered before any row is scanned. Each one gets its
                // own output column in list order, even if no row ever falls into it.
                List<string> dateKeys = AeqXZK(dateFormat, (DatePeriod)period, periodStart.Value, periodEnd.Value);
                int index3 = 0;
               foreach (string key in dateKeys)
                {
                    // Index columns start after the key columns, so the first period goes to
                    // column keyColumns.Count. For example, with two key columns the periods take
                    // columns 2, 3, 4 and so on.
                    indexList.Add(key, columnOffset + index3);
                    index3++;
                }
                // Index values are converted with the period as well as dateFormat. A row reuses a
                // pre-seeded column only if its converted text, after trimming and optional
                // lowercasing, matches that key exactly; any other text adds a new column.
                indexKeys = ColumnAsText(indexColumn, dateFormat, (DatePeriod)period);
            }
            else
            {
                // Without a period, each row's index text comes from dateFormat alone, and every
                // distinct text found becomes its own column.
                indexKeys = ColumnAsText(indexColumn, dateFormat);
            }
            
            //keys 
            var keyType = ColumnTypeCodes[valueColumn];
            // The output cell type follows the value column, using the type codes checked below: 1
            // text, 2 number, 3 date. These three aggregations always produce numbers, though, so
            // their pivoted columns are numeric whatever the value column holds. They are then
            // served by the numeric branch further down.
            if (aggregation == AggregateFunction.AevB8b3j || aggregation == AggregateFunction.AexzzY || aggregation == AggregateFunction.AexvkZ) { keyType = 2; }

            // Limit on distinct index keys times distinct groups, which is checked only when
            // checkSizeLimit is set. Text output gets a lower limit of 400,000,000 cells because each
            // text cell weighs more than a number or a date.
            int tester = 1000000000;
            if (keyType == 1) { tester = 400000000; }

            // Set once the cell count passes tester. The grouping loop then stops, and the result
            // covers only the rows scanned up to that point.
            bool limitReached = false;
            // Counts source rows placed into a cell. It is reported against RowCount when the
            // limit stops the scan.
            int totalRows = 0;

            //aggregation keys
            Dictionary<int, string> keyIndex = new Dictionary<int, string>();
            // Maps a column position to its header text, starting with the period keys. New keys
            // are added as they are found, so positions stay contiguous from columnOffset; the
            // column-building loops below rely on that.
            foreach (KeyValuePair<string, int> entry in indexList) { keyIndex.Add(entry.Value, entry.Key); }

            //process each row of the chosen table, determining both the key and index for each row
            int[] groupKeyColumns = keyColumns.ToArray();
            // Grouping pass. Each source row gets an output row from its key values and an output
            // column from its index text.
            for (int index = 0; index < RowCount; index++)
            {
                // Each row is looked up by a hash built from its key column values, and joins a
                // group only when its key values equal those of the group's first row.
                int keyRow = 0;
                // Combines the hashes of all key values in keyColumns order. A null cell
                // contributes 0.
                HashCode combinedKey = new HashCode();
                
                foreach (int c in keyColumns)
                {
                    if (ColumnTypeCodes[c] == 1)// string
                    {
                        // Lowercasing before hashing makes values that differ only in case hash
                        // alike. JoinKeysEqual also receives ignoreCase for the final comparison.
                        if (ignoreCase)//case insensitive
                        {
                            combinedKey.Add(TextData[c][index]?.ToLower().GetHashCode()??0);
                        }
                        else
                        {
                            combinedKey.Add(TextData[c][index]?.GetHashCode()??0);
                        }
                    }
                    else if(ColumnTypeCodes[c] == 2)//number
                    {
                        // Numbers and dates are hashed by value, so equal values in different rows
                        // produce the same contribution.
                        combinedKey.Add(NumberData[c][index]?.GetHashCode()??0);
                    }
                    else if (ColumnTypeCodes[c] == 3)//datetime
                    {
                        combinedKey.Add(DateData[c][index]?.GetHashCode()??0);

                    }
                    else
                    {
                        // Key columns of any other type code add a constant 0, so they never
                        // separate rows into different hashes.
                        combinedKey.Add(0);
                    }

                }
                // HashCode results are seeded per process, so these values differ from run to run.
                // They are used only as dictionary keys; output order depends on first appearance,
                // not on hash values.
                int actualkey = combinedKey.ToHashCode();
                // A group with the same hash but other key values moves the row on to the next hash.
                while (columnsList.TryGetValue(actualkey, out keyRow) && !JoinKeysEqual(this, groupKeyColumns, cloneRowList[keyRow], this, groupKeyColumns, index, ignoreCase, false)) actualkey++;
                // No group matched after probing, so the row starts a new output row and is
                // recorded as that group's representative.
                if (!columnsList.TryGetValue(actualkey, out keyRow))
                {
                    if (limitReached)
                    {
                      continue;
                    }
                    keyRow = columnCount;
                    columnsList.Add(actualkey, keyRow);
                    cloneRowList.Add(keyRow, index);
                    columnCount++;
                }

                
                int indexcolumn = columnOffset + indexList.Count;

                // A null index value counts as blank. Trimming puts " x " and "x" in the same
                // column, and with ignoreCase set, headers of columns created from the data come
                // out lowercase.
                string key = (indexKeys[index] ?? string.Empty).Trim();
                if (ignoreCase) { key = key.ToLower(); }
                // When skipBlankIndexKeys is set, rows with a blank index key are left out of every cell.
                // Their group may already have been created above and then stays with empty cells.
                if (!skipBlankIndexKeys || !string.IsNullOrEmpty(key))
                {
                    // An unknown key gets the next position after the existing columns. For
                    // example, with two key columns and three known keys, a new key goes to column
                    // 5.
                    if (!indexList.TryGetValue(key, out indexcolumn))
                    {
                        if (limitReached)
                        {
                          continue;
                        }
                        indexcolumn = columnOffset + indexList.Count;
                        indexList.Add(key, indexcolumn);
                    }

             


                   // TryAdd leaves pre-seeded period headers unchanged and records headers only
                   // for newly created columns.
                   keyIndex.TryAdd(indexcolumn, key);
                
                    newRow[index] = keyRow;
                    newColumn[index] = indexcolumn;
                    // Step 3: Store rows that match both column and key
                    Tuple<int, int> pair = Tuple.Create(keyRow, indexcolumn);

                    if (keyList.TryGetValue(pair, out var rowList))
                    {
                        rowList.Add(index);
                    }
                    else
                    {
                        List<int> newList = new List<int> { index };
                        keyList.Add(pair, newList);
                    }
                    // Cancellation is checked once per placed row. Rows skipped for a blank index
                    // key never reach this check.
                    if (cts.IsCancellationRequested)
                    {
                       return aeCore.ErrorTable(aeCore.g[48]);
                    }
                    if (checkSizeLimit)
                    {
                        // The number of distinct index keys times the number of groups is the
                        // number of output cells. For example, 20,000 groups times 60,000 keys is
                        // 1,200,000,000, which exceeds the numeric-output limit of 1,000,000,000.
                        if ((indexList.Count * columnsList.Count) > tester)
                        {
                            limitReached = true;
                            // break leaves the whole row loop, not just this row. The row that
                            // crossed the limit has already been added to keyList but is not
                            // counted in totalRows.
                            break;
                        }
                    }


                    totalRows++;
                }
            }
            // Reports the final counts of index keys and groups through AeJ3y3jJ, each appended to
            // an aeCore.g text.
            aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[1060] + indexList.Count.ToString());
            aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[1061] + columnsList.Count.ToString());

            if (limitReached)
            {
                // When the scan stopped early, also reports how many source rows were placed out
                // of RowCount, written as placed/total, for example 5000/8000.
                aeCore.Ae5vj1jK.AeJ3y3jJ(aeCore.g[1062]+totalRows.ToString() + "/" + RowCount.ToString());
            }

            //create columns
            int totalClone = columnsList.Count; 
  
            // Building pass: key columns come first. For each output row, each column holds the
            // value from that group's first source row, so with ignoreCase the output keeps that
            // row's original casing.
            foreach (int col in keyColumns)
            {

                if (ColumnTypeCodes[col] == 1)
                {
                    // The array is sized to the number of groups, giving one output row per group.
                    string[] cloneColumn = new string[totalClone];
                    // cloneRowList keys are exactly 0 to totalClone-1, so every slot of the new
                    // array is filled.
                    foreach (int i in cloneRowList.Keys)
                    {
                        cloneColumn[i] = TextData[col][cloneRowList[i]];
                    }
                    aeClone.addColumn(cloneColumn, ColumnNames[col]);
                }
                else if (ColumnTypeCodes[col] == 2)
                {
                    double?[] cloneColumn = new double?[totalClone];
                    foreach (int i in cloneRowList.Keys)
                    {
                        cloneColumn[i] = NumberData[col][cloneRowList[i]];
                    }
                    aeClone.addColumn(cloneColumn, ColumnNames[col]);
                }
                else if (ColumnTypeCodes[col] == 3)
                {
                    DateTime?[] cloneColumn = new DateTime?[totalClone];
                    foreach (int i in cloneRowList.Keys)
                    {
                        cloneColumn[i] = DateData[col][cloneRowList[i]];
                    }
                    aeClone.addColumn(cloneColumn, ColumnNames[col]);
                }
                else
                {
                    // A key column of any other type code comes out as an empty column with the
                    // same name.
                    aeClone.AddEmptyColumn(ColumnNames[col]);
                }
                // The check runs after every added key column, so the pivot can stop partway
                // through building and return an error table carrying the measured value.
                double check = aeCore.AejxYk();
                if (check < 100)
                {
                    return aeCore.ErrorTable(aeCore.g[1063] + check.ToString());
                }
            }
            // Cancellation is checked once between building the key columns and the pivoted
            // columns.
            if (cts.IsCancellationRequested)
            {
                // This is the method's only await. Everything before it runs synchronously on the
                // caller's thread, including the whole grouping pass.
                await Task.Yield();
                return aeCore.ErrorTable(aeCore.g[48]);
            }
            // Pivoted columns are created empty, one per keyIndex entry in position order, all of
            // the output cell type. A cell that never receives a row keeps its null unless
            // zeroBlanks fills it later.
            if (keyType == 1)
            {

                // keyIndex holds exactly the positions columnOffset to
                // columnOffset+keyIndex.Count-1. Every lookup therefore succeeds, and header order
                // matches column order.
                for (int col = columnOffset; col < columnOffset + keyIndex.Count; col++)
                {
                    string[] cloneColumn = new string[totalClone];

                    // Each header is the index key text, which is a pre-seeded period key when a
                    // period range was given.
                    aeClone.addColumn(cloneColumn, keyIndex[col]);
                    double check = aeCore.AejxYk();
                    if (check < 100)
                    {
                        return aeCore.ErrorTable(aeCore.g[1064] + check.ToString());
                    }
                }

            }
            else if (keyType == 2)
            {

                for (int col = columnOffset; col < columnOffset + keyIndex.Count; col++)
                {
                    double?[] cloneColumn = new double?[totalClone];
                    aeClone.addColumn(cloneColumn, keyIndex[col]);
                    double check = aeCore.AejxYk();
                    if (check < 100)
                    {
                        return aeCore.ErrorTable(aeCore.g[1065] + check.ToString());
                    }
                }
            }
            else if (keyType == 3)
            {

                for (int col = columnOffset; col < columnOffset + keyIndex.Count; col++)
                {
                    DateTime?[] cloneColumn = new DateTime?[totalClone];
                    aeClone.addColumn(cloneColumn, keyIndex[col]);
                    double check = aeCore.AejxYk();
                    if (check < 100)
                    {
                        return aeCore.ErrorTable(aeCore.g[1066] + check.ToString());
                    }
                }
            }
            else
            {

                // Any other output type gets empty columns, and no values are transferred for it
                // below.
                for (int col = columnOffset; col < columnOffset + keyIndex.Count; col++)
                {
                    aeClone.AddEmptyColumn(keyIndex[col]);
                }
            }
            //transfer values  

            if (keyType == 1)//String
            {
                // Text output. Only cells listed in keyList are visited, so cells with no source
                // rows stay null. First keeps the first non-empty text in source order.
                if (aggregation == AggregateFunction.Aex8z5z6w)//First
                {


                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        // Item1 is the output row and Item2 the column's position in aeClone.
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;

                        foreach (var row in keyList[pair])
                        {
                            string value = TextData[valueColumn][row];
                            if (!string.IsNullOrEmpty(value))
                            {
                                aeClone.TextData[keyCol][keyRow] = value;
                                break;

                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
                else if (aggregation == AggregateFunction.Aexj8k7y)//Last
                {
                    // Last overwrites the cell on every non-empty text, ending with the last one
                    // in source order.
                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;

                         foreach (var row in keyList[pair])
                        {
                            string value = TextData[valueColumn][row];
                            if (!string.IsNullOrEmpty(value))
                            {
                                aeClone.TextData[keyCol][keyRow] = value;
       

                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
                else if (aggregation == AggregateFunction.AekGv3x)//Longest
                {
                    // Longest uses a strict comparison, so among equal lengths the earliest text
                    // wins. An empty string never beats the starting length of 0, so a cell with
                    // only empty or null values stays null.
                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;
                        List<int> rowList = keyList[pair];
                        int longestSoFar = 0;

                        foreach (var row in rowList)
                        {
                            string value = TextData[valueColumn][row];
                            if (value != null && value.Length > longestSoFar)
                            {
                                aeClone.TextData[keyCol][keyRow] = value;
                                longestSoFar = value.Length;
                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
                else if (aggregation == AggregateFunction.Ae9k9vy8w)//Shortest
                {
                    // Shortest starts from int.MaxValue and accepts empty strings, so one empty
                    // value anywhere in a cell makes the result empty. Ties keep the earliest
                    // text.
                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;
                        List<int> rowList = keyList[pair];
                        int shortestSoFar = int.MaxValue;

                        foreach (var row in rowList)
                        {
                            string value = TextData[valueColumn][row];
                            if (value != null && value.Length < shortestSoFar)
                            {
                                aeClone.TextData[keyCol][keyRow] = value;
                                shortestSoFar = value.Length;
                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
                else if (aggregation == AggregateFunction.AeB2jzk)//Join
                {
                    // Join collects distinct non-empty texts in order of first appearance and
                    // joins them with a bare comma, comparing duplicates case-sensitively. For
                    // example, a, b, a and an empty value give "a,b". A cell with only blank
                    // values gets an empty string rather than null.
                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;
                        List<int> rowList = keyList[pair];
                        List<string> joinedList = new List<string>();

                        foreach (var row in rowList)
                        {
                            string value = TextData[valueColumn][row];
                            if (!string.IsNullOrEmpty(value) && !joinedList.Contains(value))
                            {
                                joinedList.Add(value);
                            }
                        }
                        aeClone.TextData[keyCol][keyRow] = string.Join(',',joinedList);
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
            }
            else if (keyType == 2)
            {
                // With a numeric value column, every numeric aggregation below is available. Text
                // and date value columns reach numeric output only through the three counting
                // aggregations, handled in the branches after this one.
                if (ColumnTypeCodes[valueColumn] == 2)
                {
                    // First keeps the first non-null number in source order.
                    if (aggregation == AggregateFunction.Ae1vb6bK)//First
                    {
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;

                            foreach (var row in keyList[pair])
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue)
                                {
                                    aeClone.NumberData[keyCol][keyRow] = value;
                                    break;

                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.Ae4v7gvb)//Last
                    {
                        // Last keeps overwriting the cell and ends with the last non-null number.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;

                            foreach (var row in keyList[pair])
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue)
                                {
                                    aeClone.NumberData[keyCol][keyRow] = value;


                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.Aexj6kv)
                    {
                        // Like First, but zeros are skipped as well as nulls, so 0, 0, 7, 3 gives
                        // 7. A cell holding only zeros or nulls stays null.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;

                            foreach (var row in keyList[pair])
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue && value != 0)
                                {
                                    aeClone.NumberData[keyCol][keyRow] = value;
                                    break;

                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AexVkk)
                    {
                        // Like Last, but zeros are skipped, so 4, 9, 0 gives 9.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;

                            foreach (var row in keyList[pair])
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue && value != 0)
                                {

                                    aeClone.NumberData[keyCol][keyRow] = value;


                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AebJQv)//Sum
                    {
                        // Sum writes a value for every visited cell, so a cell whose values are
                        // all null gets 0 rather than null. Skipping zeros leaves the total
                        // unchanged; for example, 2, null, 5 gives 7.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double sumSoFar = 0;

                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue && value != 0)
                                {
                                    sumSoFar += value.Value;

                                }
                            }
                            aeClone.NumberData[keyCol][keyRow] = sumSoFar;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AekG9k0g)//Average
                    {
                        // Average divides by the count of non-null values, zeros included, so 2,
                        // null, 0, 4 gives 6/3 = 2. With no non-null values the cell stays null.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double sumSoFar = 0;
                            double count = 0;
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue)
                                {

                                    sumSoFar += value.Value;
                                    count++;

                                }
                            }
                            if (count > 0) { aeClone.NumberData[keyCol][keyRow] = sumSoFar / count; }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AevXXj)//Median
                    {
                        // Median sorts the non-null values. With an even count it averages the two
                        // middle values: 1, 3, 5, 9 uses index 1 and gives (3+5)/2 = 4. With an
                        // odd count it takes the middle value, index 2 for five values.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            List<double> valueList = new List<double>();
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue)
                                {
                                    valueList.Add(value.Value);
                                }
                            }
                            valueList.Sort();
                            if (valueList.Count>1)
                            {
                                if (valueList.Count % 2 == 0)
                                {
                                    int valueIndex = valueList.Count / 2 - 1;
                                    aeClone.NumberData[keyCol][keyRow] = (valueList[valueIndex] + valueList[valueIndex + 1]) / 2;
                                }
                                else
                                {
                                    int valueIndex = valueList.Count / 2;
                                    aeClone.NumberData[keyCol][keyRow] = valueList[valueIndex];
                                }
                            }
                            else if (valueList.Count>0)
                            {
                                aeClone.NumberData[keyCol][keyRow] = valueList[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AeBJQZ)//Lower Quartile
                    {
                        // Lower quartile interpolates at the 1-based position (n+2)/4 of the
                        // sorted values. The index is (n+2)/4-1 in integer division, and the
                        // remainder over 4 is the weight toward the next value. For n=5 the index
                        // is 0 and the weight 0.75, giving v[0]+0.75*(v[1]-v[0]); for n=6 the
                        // index is 1 and the weight 0, giving v[1]. With one or two values the
                        // smallest is used.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            List<double> valueList = new List<double>();
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue)
                                {
                                    valueList.Add(value.Value);
                                }
                            }
                            valueList.Sort();
                            if (valueList.Count > 2)
                            {
                                int valueIndex = (valueList.Count  + 2)/ 4 - 1;
                                double valueDifference = valueList[valueIndex+1]-valueList[valueIndex];
                                double weightToBigger= Convert.ToDouble((valueList.Count + 2) % 4) / 4;
                                aeClone.NumberData[keyCol][keyRow] = valueList[valueIndex] + weightToBigger* valueDifference;
                            }
                            else if (valueList.Count > 0)
                            {
                                aeClone.NumberData[keyCol][keyRow] = valueList[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AeB9j1qQ)//Upper Quartile
                    {
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            List<double> valueList = new List<double>();
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue)
                                {
                                    valueList.Add(value.Value);
                                }
                            }
                            valueList.Sort();
                            // Upper counterpart of the lower quartile, at position (3n+2)/4.
                            // Example n=5: the index is 17/4-1 = 3 and the weight is 0.25, giving
                            // v[3]+0.25*(v[4]-v[3]). Example n=3: the index is 1 and the weight is
                            // 0.75. With two values the larger is used, and with one that single
                            // value.
                            if (valueList.Count > 2)
                            {
                                int valueIndex = (3*valueList.Count + 2) / 4 - 1;
                                double valueDifference = valueList[valueIndex + 1] - valueList[valueIndex];
                                double weightToBigger = Convert.ToDouble((3*valueList.Count + 2) % 4) / 4;
                                aeClone.NumberData[keyCol][keyRow] = valueList[valueIndex] + weightToBigger * valueDifference;
                            }
                            else if (valueList.Count > 1)
                            {
                                aeClone.NumberData[keyCol][keyRow] =valueList[1];
                            }
                            else if (valueList.Count > 0)
                            {
                                aeClone.NumberData[keyCol][keyRow] = valueList[0];
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.Aek2gV4y)//Earliest
                    {
                        // Earliest on numbers is the minimum of the non-null values. The strict
                        // comparison keeps the first of equal values.
                        foreach(Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;

                            List<int> rowList = keyList[pair];
                            double earliestSoFar = double.MaxValue;
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue && value < earliestSoFar)
                                {
                                    aeClone.NumberData[keyCol][keyRow] = value;
                                    earliestSoFar= value.Value;

                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.Aek1g9vB)//Latest
                    {
                        // Latest on numbers is the maximum of the non-null values. A cell with no
                        // non-null value stays null.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double latestSoFar = double.MinValue;
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue && value > latestSoFar)
                                {
                                    aeClone.NumberData[keyCol][keyRow] = value;
                                    latestSoFar = value.Value;

                                }
                            }
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AevB8b3j)//Count
                    {
                        // Count of non-null numbers. Every visited cell gets a number, 0 when all
                        // its values are null.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double count = 0;
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue)
                                {

                                    count++;

                                }
                            }
                            aeClone.NumberData[keyCol][keyRow] = count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AexzzY)//Total
                    {
                        // Counts non-null numbers in the same way as the Count branch above.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double count = 0;
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue)
                                {

                                    count++;

                                }
                            }
                            aeClone.NumberData[keyCol][keyRow] = count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AexvkZ)//Distinct
                    {
                        // Distinct counts different non-null numbers per cell, so 3, 3, 4, null
                        // gives 2. The lookup in the list is linear, so cost grows with the square
                        // of the distinct values in one cell.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            List<double> seenSoFar= new List<double>();
                            foreach (var row in rowList)
                            {
                                double? value = NumberData[valueColumn][row];
                                if (value.HasValue && !seenSoFar.Contains(value.Value))
                                {

                                    seenSoFar.Add(value.Value);

                                }
                            }
                            aeClone.NumberData[keyCol][keyRow] = seenSoFar.Count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                }
                else if (ColumnTypeCodes[valueColumn] == 1)
                {
                    // With a text value column, Count and Total count non-empty texts, and empty
                    // strings are treated like nulls.
                    if (aggregation == AggregateFunction.AevB8b3j)//Count
                    {
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double count = 0;
                            foreach (var row in rowList)
                            {
                                if (!string.IsNullOrEmpty(TextData[valueColumn][row]))
                                {
                                    count++;
                                }

                            }
                            aeClone.NumberData[keyCol][keyRow] = count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AexzzY)//Total
                    {
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double count = 0;
                            foreach (var row in rowList)
                            {
                                if (!string.IsNullOrEmpty(TextData[valueColumn][row]))
                                {
                                    count++;
                                }

                            }
                            aeClone.NumberData[keyCol][keyRow] = count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AexvkZ)//Distinct
                    {
                        // Distinct texts are compared case-sensitively even when ignoreCase is
                        // set, so "A" and "a" count as two. Empty texts are ignored.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            List<string> seenSoFar = new List<string>();
                            foreach (var row in rowList)
                            {
                                string? value = TextData[valueColumn][row];
                                if (!string.IsNullOrEmpty(value) && !seenSoFar.Contains(value))
                                {

                                    seenSoFar.Add(value);

                                }
                            }
                            aeClone.NumberData[keyCol][keyRow] = seenSoFar.Count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                }
                else if (ColumnTypeCodes[valueColumn] == 3)
                {
                    // With a date value column, these branches count non-null dates, and Distinct
                    // counts different dates.
                    if (aggregation == AggregateFunction.AevB8b3j)//Count
                    {
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double count = 0;
                            foreach (var row in rowList)
                            {
                                DateTime? value = DateData[valueColumn][row];
                                if (value.HasValue)
                                {

                                    count++;

                                }
                            }
                            aeClone.NumberData[keyCol][keyRow] = count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AexzzY)//Total
                    {
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            double count = 0;
                            foreach (var row in rowList)
                            {
                                DateTime? value = DateData[valueColumn][row];
                                if (value.HasValue)
                                {

                                    count++;

                                }
                            }
                            aeClone.NumberData[keyCol][keyRow] = count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                    else if (aggregation == AggregateFunction.AexvkZ)//Distinct
                    {
                        // DateTime equality compares ticks only, so the same moment stored with a
                        // different Kind is counted once.
                        foreach (Tuple<int, int> pair in keyList.Keys)
                        {
                            int keyRow = pair.Item1;
                            int keyCol = pair.Item2;
                            List<int> rowList = keyList[pair];
                            List<DateTime> seenSoFar = new List<DateTime>();
                            foreach (var row in rowList)
                            {
                                DateTime? value = DateData[valueColumn][row];
                                if (value.HasValue && !seenSoFar.Contains(value.Value))
                                {

                                    seenSoFar.Add(value.Value);

                                }
                            }
                            aeClone.NumberData[keyCol][keyRow] = seenSoFar.Count;
                            if (cts.IsCancellationRequested)
                            {
                               return aeCore.ErrorTable(aeCore.g[48]);
                            }
                        }
                    }
                }
            }
            else if (keyType == 3)
            {
                // Date output: First and Last take the first or last non-null date in source
                // order.
                if (aggregation == AggregateFunction.Aex8z5z6w)//First
                {
                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;

                        foreach (var row in keyList[pair])
                        {
                            DateTime? value = DateData[valueColumn][row];
                            if (value.HasValue)
                            {
                                aeClone.DateData[keyCol][keyRow] = value;
                                break;

                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
                else if (aggregation == AggregateFunction.Aexj8k7y)//Last
                {
                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;

                        foreach (var row in keyList[pair])
                        {
                            DateTime? value = DateData[valueColumn][row];
                            if (value.HasValue)
                            {
                                aeClone.DateData[keyCol][keyRow] = value;


                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
                else if (aggregation == AggregateFunction.AeK7vBK)//Earliest
                {
                    // Earliest and Latest take the minimum and maximum non-null date per cell.
                    // Their strict comparisons keep the first of equal dates.
                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;
                        List<int> rowList = keyList[pair];
                        DateTime earliestSoFar = DateTime.MaxValue;
                        foreach (var row in rowList)
                        {
                            DateTime? value = DateData[valueColumn][row];
                            if (value.HasValue && value.Value < earliestSoFar)
                            {
                                aeClone.DateData[keyCol][keyRow] = value;
                                earliestSoFar = value.Value;

                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
                else if (aggregation == AggregateFunction.Ae7vXj3g)//Latest
                {
                    foreach (Tuple<int, int> pair in keyList.Keys)
                    {
                        int keyRow = pair.Item1;
                        int keyCol = pair.Item2;
                        List<int> rowList = keyList[pair];
                        DateTime latestSoFar = DateTime.MinValue;
                        foreach (var row in rowList)
                        {
                            DateTime? value = DateData[valueColumn][row];
                            if (value.HasValue && value.Value > latestSoFar)
                            {
                                aeClone.DateData[keyCol][keyRow] = value;
                                latestSoFar = value.Value;

                            }
                        }
                        if (cts.IsCancellationRequested)
                        {
                           return aeCore.ErrorTable(aeCore.g[48]);
                        }
                    }
                }
            }
            // When zeroBlanks is set, empty numeric cells in the pivoted columns become 0. The loop
            // starts at columnOffset, so numeric key columns keep their nulls.
            if (zeroBlanks)
            {


                // aeClone's own type codes decide which columns count as numeric, and text and
                // date pivoted columns are left untouched. Cells that already hold a value,
                // including a 0 from Sum or Count, keep it.
                for (int col = columnOffset; col < aeClone.ColumnNames.Count; col++)
                {
                    if(aeClone.ColumnTypeCodes[col] == 2)
                    {
                        double?[] cloneRow = aeClone.NumberData[col];
                        for (int row = 0; row < aeClone.RowCount; row++)
                        {
                            if (!cloneRow[row].HasValue)
                            {
                                cloneRow[row] = 0;
                            }
                        }
                    }
                }
            }
            // A final AejxYk check runs after all cells are filled. The pivoted table is returned
            // only if it passes; otherwise an error table is returned with the value.
            double check1 = aeCore.AejxYk();
            if (check1 < 100)
            {
                return aeCore.ErrorTable(aeCore.g[1067] + check1.ToString());
            }
            return aeClone;
 
        }

    }
     
}
