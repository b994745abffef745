/*
 * Merges the rows of two aeTable instances into a third table. Rows are paired by named key
 * columns, or by position when there are no keys, and the cells of same-named columns are combined
 * by a rule chosen per data type. JoinTable groups left and right rows by a combined hash of their
 * key cells and confirms each candidate pair with JoinKeysEqual, which reads cells through
 * JoinKeyValue. It records matchedRows (each left row to its equal right rows) and rightOnlyRows
 * (unmatched right rows grouped under the first row of each key). It then builds one output array
 * per left column: the first RowCount entries follow the left rows, the later ones follow the
 * right-only groups in key order, and each array goes to resultTable.addColumn. On request, key
 * cells of the appended rows are filled in afterwards and right columns the left lacks are added
 * last; before merging, the left table itself may lose a placeholder column, gain key columns, or
 * have type-0 columns retyped.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;
namespace PririTia
{
    public partial class aeTable
    {
        /// <summary>
        /// Writes the joined columns into resultTable and returns null when it runs to the end, or
        /// aeCore.g[48] when cts is cancelled at one of its checkpoints. Columns added before a
        /// cancellation stay in resultTable, and changes made to the left table stay as well. Key
        /// names are matched to column labels with exact, case-sensitive string equality.
        /// ignoreCase and ignoreSpaces affect only how text key cells compare, not how merged
        /// values are deduplicated. textPriority, numberPriority and datePriority choose the
        /// combining rule for columns whose left type is text, number or date.
        /// </summary>
        public async Task<string> JoinTable(aeTable rightTable,
           aeTable resultTable, List<string> keyColumns, bool addRightOnlyRows, bool addRightOnlyColumns, bool ignoreCase, bool ignoreSpaces,
            ePriority textPriority, ePriority numberPriority, ePriority datePriority,
            CancellationTokenSource cts)
        {
            //1. create left and right dictionaries,
            Dictionary<string, int> d1 = new Dictionary<string, int>();
            Dictionary<string, int> d2 = new Dictionary<string, int>();

            // Each list holds left row indices in ascending order, because rows are appended in
            // index order. Rows in one list can still differ in key values, since different keys
            // may fold to the same hash.
            Dictionary<int, List<int>> leftGroups = new Dictionary<int, List<int>>();  //mapping from unique token to unique group
            // Combined key hash to the first right row of each unmatched group. That row's index is
            // the group's key in rightOnlyRows, so later right rows with the same key values join
            // the group instead of starting a new output row.
            Dictionary<int, List<int>> rightOnlyGroups = new Dictionary<int, List<int>>(); //uniqueToken(right) to uniqueGroup
            // Maps a left row index to the right row indices whose keys equal its own, in
            // ascending right-row order. A left row with no match has no entry, and every merge
            // rule then works from the left cell alone (or writes nothing) for that row.
            SortedList<int, List<int>> matchedRows = new SortedList<int, List<int>>();
            // Keyed by the first right row of each unmatched key group; the value lists that row
            // and every later right row with equal keys. A SortedList enumerates in key order, so
            // appended output rows follow each group's first appearance in the right table. Every
            // merge loop below walks it the same way, so all columns agree row by row.
            SortedList<int, List<int>> rightOnlyRows = new SortedList<int, List<int>>();
            // Right column keys to labels. A SortedDictionary enumerates in ascending key order,
            // so the label scans below find the lowest-keyed right column with a given name.
            SortedDictionary<int, string> rightColumns = rightTable.ColumnNames;
            // Collects keys of right columns whose label has no left column of the same name. Only
            // the addRightOnlyColumns pass reads it.
            List<int> l1 = new List<int>();

            // All three must hold: no rows, exactly one column, and that column's label equal to
            // string.Empty. Dropping that column means it does not reach the merge loop, where it
            // would otherwise come out as an extra column in the result.
            if (RowCount == 0 && ColumnNames.Count == 1 && ColumnNames[0] == string.Empty)
            {
                RemoveColumn(0); //purpose of this is to insert 1 empty row if the table has no cols and no rows, means newly created.
            }

            // Used only in the positional join. It becomes the smaller of the two row counts, so
            // no pair refers past the end of either table.
            int new1size;

            // Gives the left table a column for every key name it lacks, so every key appears
            // among the left columns and therefore in the result. A key name listed twice is added
            // once, because the second pass finds the column created by the first.
            for (int i1 = 0; i1 < keyColumns.Count; i1++)
            {
                int col1index = -1;
                // Column keys are scanned in ascending order and the scan stops at the first label
                // equal to the key name. The comparison is ordinal and case-sensitive.
                foreach (int csuniq in ColumnNames.Keys)
                {
                    if (keyColumns[i1].Equals(ColumnNames[csuniq]))
                    {
                        col1index = csuniq;
                        break;
                    }
                }
                if (col1index < 0)//means it is not consist
                {
                    //add col
                    AddEmptyColumn(keyColumns[i1]);
                    //then p col1index to index of new added col
                    col1index = ColumnNames.Count - 1;
                }
            }
            /// duplicate will be automatically got filter in dictionary
            string colname;
            // This runs after the key columns are added, so d1 already includes any key column
            // created just above.
            foreach (int k1 in ColumnNames.Keys)
            {
                colname = ColumnNames[k1];
                d1.TryAdd(colname, k1);
            }

            string colname2;
            int firstuniquecolint2;
            int col2Type;

            // Each right column either pairs with the first left column of the same name or has
            // its key recorded in l1. A right column that pairs never becomes a right-only column,
            // even when its type differs from the left one.
            foreach (int k2 in rightColumns.Keys)
            {
                colname2 = rightColumns[k2];
                d2.TryAdd(colname2, k2);

                if (d1.TryGetValue(colname2, out firstuniquecolint2))
                {
                    // Left type codes come from ColumnTypeCodes, while right ones come through
                    // GetColumnType. The SetColumn calls below show the codes read alike on both
                    // sides: 1 pairs with string[], 2 with double?[] and 3 with DateTime?[].
                    int ftype = ColumnTypeCodes[firstuniquecolint2];
                    col2Type = rightTable.GetColumnType(k2);

                    // A left column with code 0 would otherwise fall to the last else of the merge
                    // loop and become an empty column. Giving it the right column's type as an
                    // array of RowCount nulls lets the merge fill it from the right. Example: an
                    // empty left column "Price" paired with a numeric right "Price" becomes a
                    // double?[] of nulls, so the number rules apply to it.
                    if (ftype == 0)
                    {
                        if (col2Type == 1)
                            SetColumn(firstuniquecolint2, new string[RowCount]);
                        else if (col2Type == 2)
                            SetColumn(firstuniquecolint2, new double?[RowCount]);
                        else if (col2Type == 3)
                            SetColumn(firstuniquecolint2, new DateTime?[RowCount]);
                    }
                }
                else
                {
                    // This right column has no same-named left column. Its key waits for the
                    // addRightOnlyColumns pass, which sorts l1 before using it.
                    l1.Add(k2);
                }
            }

            // Serves as the bound for the index scans that look up a right column by label inside
            // the merge loop; those scans use positions 0 to count minus 1.
            int rightColCount = rightTable.ColumnNames.Count; //size of right table
            int keyCount = keyColumns.Count;

            // With no key columns the tables are joined by position, so left row i pairs with
            // right row i. Example: 3 left rows and 5 right rows give the pairs 0-0, 1-1 and 2-2.
            // With addRightOnlyRows set, right rows 3 and 4 then become two appended rows of one
            // right row each.
            if (keyColumns.Count == 0)
            {
                //SMALL
                new1size = RowCount;
                // When the right table is shorter, the left rows past its end get no matchedRows
                // entry and keep only their own values.
                if (rightTable.RowCount < new1size)
                    new1size = rightTable.RowCount;
                //MAIN LEFT - RIGHT
                for (int i1 = 0; i1 < new1size; i1++)
                {
                    List<int> i2 = new List<int>();
                    i2.Add(i1);
                    matchedRows.Add(i1, i2);
                }
                // Right-only rows exist here only when the right table has more rows than the
                // left. Each such row forms a group of its own, keyed by its own index, so the
                // appended rows keep right-table order.
                if (addRightOnlyRows)
                {
                    int rightRowCount = rightTable.RowCount;
                    if (rightRowCount > RowCount)
                    {
                        for (int k2 = RowCount; k2 < rightRowCount; k2++)
                        {
                            List<int> i3 = new List<int>();
                            i3.Add(k2);
                            rightOnlyRows.Add(k2, i3);
                        }
                    }
                }
            }
            else
            {
                // Key positions are looked up by name on each side separately, so a key may sit at
                // different column keys in the two tables. leftKeyIndex and rightKeyIndex keep
                // those positions in keyColumns order, which is how JoinKeysEqual pairs them.
                int r1tot = keyColumns.Count; //number of column use to construct dictionary for left table
                // One cell hash per left row and per key, stored row by key. The array starts
                // zeroed, so null cells, rows past a short column array and columns of an
                // unhandled type all contribute 0.
                int[,] leftHashes = new int[RowCount, r1tot];
                int[] leftKeyIndex = new int[r1tot];
                for (int i1 = 0; i1 < r1tot; i1++)
                {
                    int col1index = -1;
                    foreach (int csuniq in ColumnNames.Keys)
                    {
                        if (keyColumns[i1].Equals(ColumnNames[csuniq]))
                        {
                            col1index = csuniq;
                            break;
                        }
                    }
                    // The value stays -1 only if no left column carries the key's name.
                    // JoinKeyValue turns -1 into a null key for every row.
                    leftKeyIndex[i1] = col1index;

                    int col1Type = 0;
                    // Only type codes 1, 2 and 3 produce hashes. A key column with any other code
                    // leaves 0 for every row, and JoinKeyValue reads all of its cells as null.
                    if (col1index >= 0)
                    {
                        col1Type = ColumnTypeCodes[col1index];

                        if (col1Type == 1)
                        {
                            string[] cstr1 = GetTextColumn(col1index);
                            // The loop bound is the array length rather than RowCount. Rows past
                            // the end of a shorter array keep hash 0, which agrees with
                            // JoinKeyValue reading such rows as null.
                            int len = cstr1.Length;
                            for (int i2 = 0; i2 < len; i2++)
                            {
                                string strr1m1 = cstr1[i2];
                                // Text keys go through NormalizeKeyText with ignoreCase and ignoreSpaces
                                // before hashing, so both sides must use the same options to
                                // match. The right side below uses them too.
                                if (strr1m1 != null)
                                    leftHashes[i2, i1] = NormalizeKeyText(strr1m1, ignoreCase, ignoreSpaces).GetHashCode();
                            }
                        }
                        else if (col1Type == 2)
                        {
                            // GetHashCode on a non-null double? returns the hash of its double, so
                            // equal numbers give equal cell hashes and fall into the same group.
                            double?[] cr2 = GetNumberColumn(col1index);
                            int len = cr2.Length;
                            for (int i2 = 0; i2 < len; i2++)
                            {
                                if (cr2[i2] != null)
                                    leftHashes[i2, i1] = cr2[i2].GetHashCode();
                            }
                        }
                        else if (col1Type == 3)
                        {
                            // DateTime hashing and equality both use only the tick count, so two
                            // dates that differ only in Kind group together and later compare
                            // equal.
                            DateTime?[] dtr3 = GetDateColumn(col1index);
                            int ieq = dtr3.Length;
                            for (int i2 = 0; i2 < ieq; i2++)
                            {
                                if (dtr3[i2] != null)
                                    leftHashes[i2, i1] = dtr3[i2].GetHashCode();
                            }
                        }
                    }
                    // if the col is not found, then the var will remain 0; 
                }

                // All key-cell hashes of a row fold into one int with HashCode. Rows are grouped
                // by that int, and key values are compared when right rows are matched. HashCode
                // gives equal results for equal inputs within one process, so left and right
                // hashes computed in this call are comparable.
                for (int k1 = 0; k1 < RowCount; k1++)
                {
                    HashCode a2 = new HashCode();
                    for (int i3 = 0; i3 < r1tot; i3++)
                        a2.Add(leftHashes[k1, i3]);
                    // Cell hashes can collide; for example, a null cell and a value whose own hash
                    // is 0 give the same cell hash. The row hash therefore only narrows the
                    // candidates, and JoinKeysEqual decides each actual match.
                    int strcode = a2.ToHashCode();
                    // Rows are appended in ascending index order, so each list stays sorted.
                    // FindAll below therefore returns the matching left rows in left-row order.
                    if (leftGroups.TryGetValue(strcode, out List<int> k3)) //strhash already exist
                    {
                        k3.Add(k1);
                        leftGroups[strcode] = k3;
                    }
                    else
                    {
                        List<int> k4 = new List<int>();
                        k4.Add(k1);
                        leftGroups.Add(strcode, k4);
                    }
                }

                // The right side is hashed the same way, over its own rows and key positions and
                // with the same ignoreCase and ignoreSpaces, so equal keys on both sides produce
                // equal row hashes.
                int r2tot = rightTable.RowCount;
                // Zero-initialized like leftHashes, so a key column the right table lacks
                // contributes 0 on every right row.
                int[,] rightHashes = new int[r2tot, keyCount];
                int[] rightKeyIndex = new int[keyCount];
                for (int j1 = 0; j1 < keyCount; j1++)
                {
                    int rightColIndex = -1;
                    foreach (int rc in rightColumns.Keys)
                    {
                        if (keyColumns[j1].Equals(rightColumns[rc]))
                        {
                            rightColIndex = rc;
                            break;
                        }
                    }
                    rightKeyIndex[j1] = rightColIndex;

                    int cs2Type = 0;
                    if (rightColIndex >= 0)
                    {
                        // Only same-kind keys can match. A text key on one side and a number key
                        // on the other hash differently, and JoinKeyValue returns a string against
                        // a double, which object.Equals never treats as equal.
                        cs2Type = rightTable.GetColumnType(rightColIndex);

                        if (cs2Type == 1)
                        {
                            string[] vs1 = rightTable.GetTextColumn(rightColIndex);
                            int len = vs1.Length; //count not compulsory equal to r2tot
                            for (int i2 = 0; i2 < len; i2++)
                            {
                                string strr1m1 = vs1[i2];
                                if (strr1m1 != null)
                                    rightHashes[i2, j1] = NormalizeKeyText(strr1m1, ignoreCase, ignoreSpaces).GetHashCode();
                            }
                        }
                        else if (cs2Type == 2)
                        {
                            double?[] vs1 = rightTable.GetNumberColumn(rightColIndex);
                            int len = vs1.Length; //count not compulsory equal to r2tot
                            for (int i2 = 0; i2 < len; i2++)
                            {
                                if (vs1[i2] != null)
                                    rightHashes[i2, j1] = vs1[i2].GetHashCode();
                            }
                        }
                        else if (cs2Type == 3)
                        {
                            DateTime?[] vs1 = rightTable.GetDateColumn(rightColIndex);
                            int len = vs1.Length; //count not compulsory equal to r2tot
                            for (int i2 = 0; i2 < len; i2++)
                            {
                                if (vs1[i2] != null)
                                    rightHashes[i2, j1] = vs1[i2].GetHashCode();
                            }
                        }
                    }
                }

                // Right rows are visited in index order, so every matchedRows list and every
                // rightOnlyRows group receives its right rows in ascending order.
                for (int k1 = 0; k1 < r2tot; k1++)
                {
                    HashCode a2 = new HashCode();
                    for (int i3 = 0; i3 < keyCount; i3++)
                        a2.Add(rightHashes[k1, i3]);
                    int strcode = a2.ToHashCode();
                    // A right row is added to every left row in its group whose key values equal its
                    // own, so a left key that appears twice receives the same right values twice.
                    List<int> k2 = null;
                    // Only left rows that share the combined hash are compared, so each right row
                    // checks one small group instead of the whole left table. FindAll then keeps
                    // the rows whose key values are equal. Example: if left rows 2 and 7 share the
                    // hash but only row 7 has the same key values as right row 4, k2 is [7].
                    if (leftGroups.TryGetValue(strcode, out List<int> hashRows))
                        k2 = hashRows.FindAll(k3 => JoinKeysEqual(this, leftKeyIndex, k3, rightTable, rightKeyIndex, k1, ignoreCase, ignoreSpaces));
                    // A right row equal to at least one left row counts as matched and never
                    // becomes a right-only row, even when addRightOnlyRows is set.
                    if (k2 != null && k2.Count > 0) //strhash already exist
                    {
                        foreach (int k3 in k2)
                        {
                            // The first match of a left row creates its list and later ones append
                            // to it. A left row equal to three right rows ends with three entries,
                            // which the merge rules then combine.
                            if (matchedRows.TryGetValue(k3, out List<int> k4))
                            {
                                k4.Add(k1);
                                matchedRows[k3] = k4;
                            }
                            else
                            {
                                List<int> k5 = new List<int>();
                                k5.Add(k1);
                                matchedRows.Add(k3, k5);
                            }
                        }
                    }
                    else if (addRightOnlyRows)
                    {
                        // rightOnlyGroups[strcode] lists the first row of each unmatched group
                        // that has this hash. Exists asks whether any of them has key values equal
                        // to this row, because hash collisions can place different keys under one
                        // hash.
                        if (rightOnlyGroups.TryGetValue(strcode, out List<int> k4) && k4.Exists(k5 => JoinKeysEqual(rightTable, rightKeyIndex, k5, rightTable, rightKeyIndex, k1, ignoreCase, ignoreSpaces)))
                        {
                            // A row becomes a group head only when no existing head under its hash
                            // equals it, so the heads in one list all differ. At most one of them
                            // passes the equality test, which means the row joins exactly one
                            // group.
                            foreach (int k5 in k4)
                            {
                                if (!JoinKeysEqual(rightTable, rightKeyIndex, k5, rightTable, rightKeyIndex, k1, ignoreCase, ignoreSpaces)) continue;
                                // The head's rightOnlyRows entry was created when the head started
                                // its group, so the row is appended to that list.
                                if (rightOnlyRows.TryGetValue(k5, out List<int> k6))
                                {
                                    k6.Add(k1);
                                    rightOnlyRows[k5] = k6;
                                }
                                else
                                {
                                    List<int> k7 = new List<int>();
                                    k7.Add(k1);
                                    rightOnlyRows.Add(k5, k7);
                                }
                            }
                        }
                        else
                        {
                            // Starts a new group. The row becomes a head under its hash, either
                            // appended to the existing head list after a collision or placed in a
                            // new list, and it gets its own rightOnlyRows entry. Two separate
                            // lists are needed because the head list grows by heads while the
                            // group list grows by members.
                            List<int> i3 = new List<int>();
                            List<int> i4 = new List<int>();
                            i3.Add(k1);
                            i4.Add(k1);
                            if (k4 != null) k4.Add(k1);
                            else rightOnlyGroups.Add(strcode, i3);
                            // Example: unmatched right rows 0 "x", 1 "y" and 2 "x" end as
                            // rightOnlyRows {0: [0, 2], 1: [1]}, which yields two appended output
                            // rows.
                            rightOnlyRows.Add(k1, i4);
                        }
                    }
                }
            }

            // declare first, and straight add to new1table >>>
            int klx1 = RowCount;
            if (addRightOnlyRows)
                klx1 += rightOnlyRows.Count;

            // The first check comes after matching and before any column is added, so a cancel
            // here leaves resultTable without new columns; the left table may already have changed
            // above.
            if (cts.IsCancellationRequested)
            {
                // This is the method's only await. A run that ends anywhere else completes
                // synchronously on the caller's thread, with the task already finished when it is
                // returned.
                await Task.Yield();
                return aeCore.g[48];
            }

            // Walks the left columns by index 0 to Count minus 1. Each index serves as the
            // ColumnNames key and as the position in ColumnTypeCodes, TextData, NumberData and
            // DateData. Result columns are added in this left order.
            for (int colIndex = 0; colIndex < ColumnNames.Count; colIndex++)
            {
                // The left column's type picks the branch. The same-named right column is
                // converted to that type, so for shared columns the left type decides the result
                // type, except where a count rule writes numbers.
                int coli = ColumnTypeCodes[colIndex];

                if (coli == 1)
                {
                    // corobj becomes true once a right column with the same label is found. When
                    // it stays false, left rows use only their own values and this column's
                    // appended rows stay null.
                    bool corobj = false; //have corresponding obj?
                    string[] leftValues = TextData[colIndex];
                    string[] rightValues = null;

                    // The first right column by index whose label equals the left name is used.
                    // Labels are compared with ordinal string equality.
                    for (int sinti = 0; sinti < rightColCount; sinti++)
                    {
                        if (rightTable.GetColumnLabel(sinti) == ColumnNames[colIndex])// only loops thru cols in right tables
                        {
                            // A right column of another type is read through ColumnAsText so the values
                            // still arrive as string[] and can be combined with the left text.
                            if (rightTable.GetColumnType(sinti) == 1)
                                rightValues = rightTable.GetTextColumn(sinti);
                            else
                                rightValues = rightTable.ColumnAsText(sinti);

                            corobj = true;
                            break;
                        }
                    }

                    //add one row by assigning
                    int new1int = 0;
                    // For a key column the left values are copied unchanged. Their appended rows
                    // stay null here and are filled from the right table in the pass after this
                    // loop. keyColumns.Contains is an exact name test, like the label lookups.
                    if (keyColumns.Contains(ColumnNames[colIndex]))
                    {
                        string[] merged = new string[klx1];
                        for (int row = 0; row < RowCount; row++)
                        {
                            merged[new1int] = leftValues[row];
                            new1int++;
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]); //left has no empty row, just add
                    }
                    else if (textPriority == ePriority.AeB2jzk)
                    {
                        // Joins the distinct values of the left cell and its matched right cells
                        // with commas, left value first and then right rows in order. Example:
                        // left "a" with right matches "b", "a", "" and "c" gives "a,b,c". A left
                        // empty string is kept as a first word but adds neither text nor a comma,
                        // so left "" with right "b" gives "b".
                        string[] merged = new string[klx1];
                        string colresult;
                        for (int row = 0; row < RowCount; row++) //main loop of left rows
                        {
                            List<string> uniqPushWord = new List<string>();

                            if (leftValues[row] != null)
                                uniqPushWord.Add(leftValues[row]);

                            if (corobj && matchedRows.TryGetValue(row, out List<int> matches))
                            {
                                foreach (int m in matches)
                                {
                                    colresult = rightValues[m];
                                    // Distinctness uses plain ordinal equality, so "A" and "a" are
                                    // both kept whatever ignoreCase says; that flag only changes
                                    // key matching.
                                    if (!(String.IsNullOrEmpty(colresult)) && !uniqPushWord.Contains(colresult))
                                        uniqPushWord.Add(colresult);
                                }
                            }

                            StringBuilder joined = new StringBuilder();
                            foreach (string word in uniqPushWord)
                            {
                                if (joined.Length > 0)
                                    joined.Append(',');
                                joined.Append(word);
                            }

                            // When no value contributed text, the cell becomes null rather than an
                            // empty string.
                            if (joined.Length > 0)
                                merged[new1int] = joined.ToString();
                            else
                                merged[new1int] = null;

                            new1int++;
                        }
                        // Appended rows are filled only when the right table has this column. Each
                        // row joins the distinct non-empty values of its whole group. Example:
                        // group cells "x", "x", "y" give "x,y".
                        if (corobj)
                        {
                            foreach (var it2 in rightOnlyRows)
                            {
                                List<string> uniqPushWord = new List<string>();
                                foreach (int ChkPFrmR1 in it2.Value)
                                {
                                    string ChkPFrmDZ1 = rightValues[ChkPFrmR1];
                                    if (!(String.IsNullOrEmpty(ChkPFrmDZ1)) && !uniqPushWord.Contains(ChkPFrmDZ1))
                                        uniqPushWord.Add(ChkPFrmDZ1);
                                }

                                StringBuilder sb = new StringBuilder();
                                foreach (string str in uniqPushWord)
                                {
                                    if (sb.Length > 0)
                                        sb.Append(',');
                                    sb.Append(str);
                                }

                                if (sb.Length > 0)
                                    merged[new1int] = sb.ToString();
                                else
                                    merged[new1int] = null;

                                new1int++;
                            }
                        }

                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (textPriority == ePriority.Aex8z5z6w)
                    {
                        // Keeps the left cell when it is non-empty. Otherwise it takes the first
                        // non-empty value among the matched right cells in right-row order, or
                        // null. Example: left "" with matches null, "", "p" and "q" gives "p".
                        string[] merged = new string[klx1];
                        for (int i8 = 0; i8 < RowCount; i8++) //main loop of left rows
                        {
                            string str8 = null;
                            if (!string.IsNullOrEmpty(leftValues[i8]))
                                str8 = leftValues[i8];

                            // & binds tighter than &&, so this reads as (left empty and a right
                            // column found) and the row has matches.
                            if (String.IsNullOrEmpty(str8) & corobj && matchedRows.TryGetValue(i8, out List<int> uq8))
                            {
                                foreach (int q8i1 in uq8)
                                {
                                    if (!String.IsNullOrEmpty(rightValues[q8i1]) && String.IsNullOrEmpty(str8))
                                    {
                                        str8 = rightValues[q8i1];
                                        break;
                                    }
                                }
                            }

                            if (!String.IsNullOrEmpty(str8))
                                merged[new1int] = str8;
                            else
                                merged[new1int] = null;

                            new1int++;
                        }
                        if (corobj)
                        {
                            // Each appended row takes the first non-empty value of its group, or
                            // null when the group holds none.
                            foreach (var it2 in rightOnlyRows)
                            {
                                List<int> val = it2.Value;
                                string str8 = null;
                                foreach (int q8i1 in val)
                                {
                                    if (!String.IsNullOrEmpty(rightValues[q8i1]) && String.IsNullOrEmpty(str8))
                                    {
                                        str8 = rightValues[q8i1];
                                        break;
                                    }
                                }

                                if (!String.IsNullOrEmpty(str8))
                                    merged[new1int] = str8;
                                else
                                    merged[new1int] = null;

                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (textPriority == ePriority.Aexj8k7y)
                    {
                        // Each non-empty matched right value overwrites the current result, so the
                        // last non-empty right value wins. The left value survives only when no
                        // matched right value is non-empty. Example: left "a" with matches "b",
                        // null and "c" gives "c"; with matches null and "" it stays "a".
                        string[] merged = new string[klx1];
                        for (int i10 = 0; i10 < RowCount; i10++) //main loop of left rows
                        {
                            string str10 = null;
                            //assign(means right has higher priority) only when right is not empty
                            if (!string.IsNullOrEmpty(leftValues[i10]))
                                str10 = leftValues[i10];

                            if (corobj && matchedRows.TryGetValue(i10, out List<int> i10r1))
                            {
                                foreach (int i10r1s in i10r1)
                                {
                                    if (!String.IsNullOrEmpty(rightValues[i10r1s]))
                                    {
                                        str10 = rightValues[i10r1s];
                                    }
                                }
                            }

                            if (!String.IsNullOrEmpty(str10))
                                merged[new1int] = str10;
                            else
                                merged[new1int] = null;

                            new1int++;
                        }

                        // Each appended row takes the last non-empty value of its group.
                        if (corobj)
                        {
                            foreach (var it2 in rightOnlyRows)
                            {
                                List<int> val = it2.Value;
                                string str10 = null;
                                foreach (int i10r1 in val)
                                {
                                    if (!String.IsNullOrEmpty(rightValues[i10r1]))
                                    {
                                        str10 = rightValues[i10r1];
                                    }
                                }

                                if (!String.IsNullOrEmpty(str10))
                                    merged[new1int] = str10;
                                else
                                    merged[new1int] = null;

                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (textPriority == ePriority.AekGv3x)
                    {
                        // Longest value. It starts from the left cell as it stands, possibly null
                        // or empty, and a right value replaces it only when strictly longer, so
                        // among equal lengths the earlier value stays. Example: left "ab" with
                        // matches "xy" and "pqr" gives "pqr"; a match of "xy" alone keeps "ab".
                        string[] merged = new string[klx1];
                        for (int i1 = 0; i1 < RowCount; i1++) //main loop of left rows
                        {
                            string str1 = leftValues[i1];
                            if (corobj && matchedRows.TryGetValue(i1, out List<int> q1))
                            {
                                foreach (int q1i1 in q1)
                                {
                                    string strq21 = rightValues[q1i1];
                                    // Only null right values are skipped, not empty ones. An empty
                                    // right value can fill a null left cell, so the result may be
                                    // "" instead of null.
                                    if (strq21 != null)
                                    {
                                        if (str1 != null)
                                        {
                                            if (strq21.Length > str1.Length)
                                            {
                                                str1 = strq21;
                                            }
                                        }
                                        else
                                        {
                                            str1 = strq21;
                                        }
                                    }
                                }
                            }

                            // Unlike the first-value and last-value rules, the result is stored as
                            // it is, so an empty string can reach the output.
                            merged[new1int] = str1;
                            new1int++;
                        }
                        if (corobj)
                        {
                            // Each appended row starts from null and takes the longest non-null
                            // value of its group, the first one winning ties.
                            foreach (var it2 in rightOnlyRows)
                            {
                                List<int> val = it2.Value;
                                string str1 = null;
                                foreach (int q1i1 in val)
                                {
                                    string strq21 = rightValues[q1i1];
                                    if (strq21 != null)
                                    {
                                        if (str1 != null)
                                        {
                                            if (strq21.Length > str1.Length)
                                            {
                                                str1 = strq21;
                                            }
                                        }
                                        else
                                        {
                                            str1 = strq21;
                                        }
                                    }
                                }

                                merged[new1int] = str1;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (textPriority == ePriority.Ae9k9vy8w)
                    {
                        // Shortest value, the mirror of the longest rule: a right value replaces
                        // the current one only when strictly shorter. Because only nulls are
                        // skipped, an empty right value has length 0 and beats any non-empty text.
                        // Example: left "abc" with matches "de" and "" gives "".
                        string[] merged = new string[klx1];
                        for (int i1 = 0; i1 < RowCount; i1++) //main loop of left rows
                        {
                            string str1 = leftValues[i1];
                            if (corobj && matchedRows.TryGetValue(i1, out List<int> q1))
                            {
                                foreach (int q1i1 in q1)
                                {
                                    string strq21 = rightValues[q1i1];
                                    if (strq21 != null)
                                    {
                                        if (str1 != null)
                                        {
                                            if (strq21.Length < str1.Length)
                                            {
                                                str1 = strq21;
                                            }
                                        }
                                        else
                                        {
                                            str1 = strq21;
                                        }
                                    }
                                }
                            }

                            merged[new1int] = str1;
                            new1int++;
                        }
                        if (corobj)
                        {
                            // Each appended row takes the shortest non-null value of its group,
                            // the first one winning ties, so an empty string in the group wins.
                            foreach (var it2 in rightOnlyRows)
                            {
                                List<int> val = it2.Value;
                                string str1 = null;
                                foreach (int q1i1 in val)
                                {
                                    string strq21 = rightValues[q1i1];
                                    if (strq21 != null)
                                    {
                                        if (str1 != null)
                                        {
                                            if (strq21.Length < str1.Length)
                                            {
                                                str1 = strq21;
                                            }
                                        }
                                        else
                                        {
                                            str1 = strq21;
                                        }
                                    }
                                }

                                merged[new1int] = str1;
                                new1int++;
                            }
                        }

                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (textPriority == ePriority.AevB8b3j)
                    {
                        // Counts the non-null cells, the left cell plus each matched right cell,
                        // into a number array, so this text column comes out numeric in the
                        // result. Empty strings count because only null is tested. Example: left
                        // "a" with matches "b", null and "" gives 3.
                        double?[] merged = new double?[klx1];
                        for (int i7 = 0; i7 < RowCount; i7++) //main loop of left rows
                        {
                            int boolA = 0;
                            if (leftValues[i7] != null) //means left has an obj to compare
                            {
                                boolA++;
                            }
                            if (corobj && matchedRows.TryGetValue(i7, out List<int> matches))
                            {
                                foreach (int m in matches)
                                {
                                    if (rightValues[m] != null)
                                    {
                                        boolA++;
                                    }
                                }
                            }
                            merged[new1int] = boolA;
                            new1int++;
                        }

                        // Each appended row counts the non-null cells of its group. Without a
                        // same-named right column the appended rows stay null rather than 0.
                        if (corobj)
                        {
                            foreach (var it2 in rightOnlyRows)
                            {
                                int boolA = 0;
                                List<int> val = it2.Value;
                                foreach (int it3 in val)
                                {
                                    if (rightValues[it3] != null)
                                    {
                                        boolA++;
                                    }
                                }

                                merged[new1int] = boolA;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (textPriority == ePriority.AexzzY)
                    {
                        // Computes the same non-null count as the branch above, cell for cell, and
                        // also writes a number column.
                        double?[] merged = new double?[klx1];
                        for (int i7 = 0; i7 < RowCount; i7++) //main loop of left rows
                        {
                            int boolA = 0;
                            if (leftValues[i7] != null) //means left has an obj to compare
                            {
                                boolA++;
                            }
                            if (corobj && matchedRows.TryGetValue(i7, out List<int> matches))
                            {
                                foreach (int m in matches)
                                {
                                    if (rightValues[m] != null)
                                    {
                                        boolA++;
                                    }
                                }
                            }
                            merged[new1int] = boolA;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Appended rows count the non-null cells per group, and stay null when
                            // the right table lacks the column.
                            foreach (var it2 in rightOnlyRows)
                            {
                                int boolA = 0;
                                List<int> val = it2.Value;
                                foreach (int it3 in val)
                                {
                                    if (rightValues[it3] != null)
                                    {
                                        boolA++;
                                    }
                                }

                                merged[new1int] = boolA;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (textPriority == ePriority.AexvkZ)
                    {
                        // Counts the distinct non-null values among the left cell and its matched
                        // right cells, comparing them with ordinal, case-sensitive equality, and
                        // writes the count as a number. An empty string counts as a value.
                        // Example: left "a" with matches "a", "A", null and "" gives 3.
                        double?[] merged = new double?[klx1];
                        for (int i6 = 0; i6 < RowCount; i6++) //main loop of left rows
                        {
                            List<string> uniqPushWord = new List<string>();
                            if (leftValues[i6] != null)
                                uniqPushWord.Add(leftValues[i6]);

                            if (corobj && matchedRows.TryGetValue(i6, out List<int> q6))
                            {
                                foreach (int q61 in q6)
                                {
                                    string k6 = rightValues[q61];
                                    if (k6 != null && !uniqPushWord.Contains(k6))
                                        uniqPushWord.Add(k6);
                                }
                            }

                            double res2 = Convert.ToDouble(uniqPushWord.Count);

                            merged[new1int] = res2;
                            new1int++;
                        }

                        // Each appended row counts the distinct non-null values of its group.
                        if (corobj)
                        {
                            foreach (var it2 in rightOnlyRows)
                            {
                                List<string> uniqPushWord = new List<string>();

                                List<int> val = it2.Value;
                                foreach (int it3 in val)
                                {
                                    string k7 = rightValues[it3];
                                    if (k7 != null && !uniqPushWord.Contains(k7))
                                        uniqPushWord.Add(k7);
                                }

                                double cnt55 = Convert.ToDouble(uniqPushWord.Count);
                                merged[new1int] = cnt55;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                }
                else if (coli == 2)
                {
                    // Number column: left values come from NumberData, and the right column is
                    // converted to double? through ColumnAsNumbers when its type is not numeric.
                    double?[] dblii = NumberData[colIndex];
                    bool corobj = false; //have corresponding obj?

                    double?[] inarr2 = null;

                    // The lookup is the same as for text. A right column of another type is
                    // converted with ColumnAsNumbers, so the number rules always index a double?[]
                    // by right row.
                    for (int sinti = 0; sinti < rightColCount; sinti++)
                    {
                        if (rightTable.GetColumnLabel(sinti) == ColumnNames[colIndex])// only loops thru cols in right tables
                        {
                            if (rightTable.GetColumnType(sinti) == 2)
                                inarr2 = rightTable.GetNumberColumn(sinti);
                            else
                                inarr2 = rightTable.ColumnAsNumbers(sinti);
                            corobj = true;
                            break;
                        }
                    }

                    // A single array serves every number rule and is added once after the
                    // branches. So a left number column reaches resultTable in all cases, holding
                    // null wherever a rule writes nothing.
                    double?[] merged = new double?[klx1];
                    int new1int = 0;
                    // For a key column the left numbers are copied. The appended rows are filled
                    // after the loop.
                    if (keyColumns.Contains(ColumnNames[colIndex]))
                    {
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            merged[new1int] = dblii[iii];
                            new1int++;
                        }
                    }
                    else if (numberPriority == ePriority.Aexj6kv)
                    {
                        // First non-zero. The left value stands unless it is null or 0; otherwise
                        // the first matched right value that is non-zero (null read as 0) replaces
                        // it. Example: left 0 with matches null, 0, 5 and 7 gives 5. If no right
                        // value is non-zero, a left 0 stays 0 and a left null stays null.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            double? objresult = dblii[iii];

                            // & binds tighter than &&, so the test is (left null or zero, and a
                            // right column found) and the row has matches.
                            if ((objresult == null || objresult == 0) & corobj && matchedRows.TryGetValue(iii, out List<int> uu7))
                            {
                                foreach (int inwhile in uu7)
                                {
                                    double inr = inarr2[inwhile].GetValueOrDefault();
                                    if (inr != 0)
                                    {
                                        objresult = inr;
                                        break;
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row takes the first non-zero value of its group, else
                            // null, so a group holding only zeros gives null, not 0.
                            foreach (var new2 in rightOnlyRows)
                            {
                                double? objresult = null;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqindx in val1)
                                {
                                    double inr = inarr2[col1uniqindx].GetValueOrDefault();
                                    if (inr != 0)
                                    {
                                        objresult = inr;
                                        break;
                                    }
                                }
                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AexVkk)
                    {
                        // Last non-zero. A left 0 is turned into null first, then each non-zero
                        // matched right value overwrites. Example: left 4 with matches 0, 9, null
                        // and 2 gives 2; left 0 with matches 0 and null gives null.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            double? objresult = null;
                            if (dblii[iii] != null && dblii[iii] != 0)
                                objresult = dblii[iii];

                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double inr = inarr2[inwhile].GetValueOrDefault();
                                    if (inr != 0)
                                    {
                                        objresult = inr;
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }
                        if (corobj)
                        {
                            // Each appended row takes the last non-zero value of its group, else
                            // null.
                            foreach (var new2 in rightOnlyRows)
                            {
                                double? objresult = null;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqsindx in val1)
                                {
                                    double inr = inarr2[col1uniqsindx].GetValueOrDefault();
                                    if (inr != 0)
                                    {
                                        objresult = inr;
                                    }
                                }

                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.Ae1vb6bK)
                    {
                        // Left rows keep their own value whatever the right holds. Only the
                        // appended rows read the right table.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            merged[new1int] = dblii[iii];
                            new1int++;
                        }
                        if (corobj)
                        {
                            foreach (var new2 in rightOnlyRows)
                            {
                                double? objresult = null;
                                List<int> val1 = new2.Value;
                                // The loop stops after one element, so each appended row takes its
                                // group head's value, even when that value is null.
                                foreach (int col1uniqindx in val1)
                                {
                                    objresult = inarr2[col1uniqindx];
                                    break;
                                }
                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.Ae4v7gvb)
                    {
                        // Every matched right value overwrites, nulls included, so a row with
                        // matches takes the value of its last matched right row. Example: left 3
                        // with matches 8 and null gives null; with no matches it stays 3.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            double? objresult = null;
                            objresult = dblii[iii];
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    objresult = inarr2[inwhile];
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }
                        if (corobj)
                        {
                            // Each appended row takes its group's last right value, even a null.
                            foreach (var new2 in rightOnlyRows)
                            {
                                double? objresult = null;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqineq in val1)
                                {
                                    objresult = inarr2[col1uniqineq];
                                }
                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AebJQv)
                    {
                        // Sum of the non-null values of the left cell and its matches; null only
                        // when all of them are null. Example: left null with matches 2, null and 5
                        // gives 7.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            double? objresult = dblii[iii];
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];

                                    if (inr != null)
                                    {
                                        if (objresult == null)
                                            objresult = inr;
                                        else
                                            objresult += inr;
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row sums its group's non-null values, or stays null
                            // when there are none.
                            foreach (var new2 in rightOnlyRows)
                            {
                                double? objresult = null;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqineq in val1)
                                {
                                    double? inr = inarr2[col1uniqineq];
                                    if (inr != null)
                                    {
                                        if (objresult == null)
                                            objresult = inr;
                                        else
                                            objresult += inr;
                                    }
                                }
                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AekG9k0g)
                    {
                        // Mean of the non-null values: a running sum divided by how many values
                        // were added. Example: left 2 with matches 4, null and 6 gives 12 / 3 = 4.
                        // When every value is null, count stays 0 and the cell is null.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            double? objresult = dblii[iii];
                            double count = 0;
                            if (objresult != null)
                                count++;
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];

                                    if (inr != null)
                                    {
                                        if (objresult == null)
                                            objresult = inr;
                                        else
                                            objresult += inr;

                                        count++;
                                    }
                                }
                            }

                            if (count > 0)
                                merged[new1int] = objresult / new double?(count);
                            else
                                merged[new1int] = null;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row takes the mean of its group's non-null values, or
                            // null for an all-null group.
                            foreach (var new2 in rightOnlyRows)
                            {
                                double? objresult = null;
                                int cq1 = 0;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqineq in val1)
                                {
                                    double? inr = inarr2[col1uniqineq];

                                    if (inr != null)
                                    {
                                        if (objresult == null)
                                            objresult = new double?(inr.Value);
                                        else
                                            objresult += inr.Value;
                                        cq1++;
                                    }
                                }
                                if (cq1 > 0)
                                    merged[new1int] = objresult / new double?(cq1);
                                else
                                    merged[new1int] = null;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AevXXj)
                    {
                        //median
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            // Collects the non-null left and matched right values, sorts them and
                            // takes the middle one, averaging the two middle values when the count
                            // is even. Example: 7, 1, 5 and 3 sort to 1, 3, 5, 7; mid is 1 and the
                            // result is (3 + 5) / 2 = 4. Five values give the third.
                            List<double> chpz = new List<double>();
                            if (dblii[iii] != null)
                                chpz.Add((double)dblii[iii]);

                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];

                                    if (inr != null)
                                        chpz.Add((double)inr);
                                }
                            }
                            chpz.Sort();
                            int mid;
                            // With no values nothing is written, and the cell keeps the null it
                            // got when the array was created.
                            if (chpz.Count > 1)
                            {
                                if (chpz.Count % 2 == 0)
                                {
                                    mid = chpz.Count / 2 - 1;
                                    merged[new1int] = (chpz[mid] + chpz[mid + 1]) / 2;
                                }
                                else
                                {
                                    mid = chpz.Count / 2;
                                    merged[new1int] = chpz[mid];
                                }
                            }
                            else if (chpz.Count == 1)
                            {
                                merged[new1int] = chpz[0];
                            }

                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row takes the median of its group's non-null values.
                            foreach (var group in rightOnlyRows)
                            {
                                List<double> chpz = new List<double>();
                                foreach (int col1uniqineq in group.Value)
                                {
                                    double? inr = inarr2[col1uniqineq];
                                    if (inr != null)
                                        chpz.Add((double)inr);
                                }
                                chpz.Sort();
                                int mid;
                                if (chpz.Count > 1)
                                {
                                    if (chpz.Count % 2 == 0)
                                    {
                                        mid = chpz.Count / 2 - 1;
                                        merged[new1int] = (chpz[mid] + chpz[mid + 1]) / 2;
                                    }
                                    else
                                    {
                                        mid = chpz.Count / 2;
                                        merged[new1int] = chpz[mid];
                                    }
                                }
                                else if (chpz.Count == 1)
                                {
                                    merged[new1int] = chpz[0];
                                }
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AeBJQZ)
                    {
                        // Interpolates within the sorted non-null values at 1-based position (n +
                        // 2) / 4. The integer part of that position picks mid, and the remainder
                        // over 4 gives the fraction toward the next value. With one or two values
                        // the smallest is taken.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            List<double> chpz = new List<double>();
                            if (dblii[iii] != null)
                                chpz.Add((double)dblii[iii]);

                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];

                                    if (inr != null)
                                        chpz.Add((double)inr);
                                }
                            }
                            chpz.Sort();
                            int mid;
                            if (chpz.Count > 2)
                            {
                                // Worked values: n=3 gives mid 0 and fraction 0.25; n=4 gives mid
                                // 0 and fraction 0.5; n=6 gives mid 1 and fraction 0, the second
                                // value. Example: sorted 10, 20 and 30 give 10 + 0.25 × 10 = 12.5.
                                mid = (chpz.Count + 2) / 4 - 1;
                                double gap = chpz[mid + 1] - chpz[mid];
                                double frac = (Convert.ToDouble((chpz.Count + 2) % 4)) / 4;
                                merged[new1int] = chpz[mid] + frac * gap;
                            }
                            else if (chpz.Count > 0)
                            {
                                merged[new1int] = chpz[0];
                            }

                            new1int++;
                        }

                        if (corobj)
                        {
                            // Appended rows apply the same interpolation to each group's non-null
                            // values.
                            foreach (var group in rightOnlyRows)
                            {
                                List<double> chpz = new List<double>();
                                foreach (int col1uniqineq in group.Value)
                                {
                                    double? inr = inarr2[col1uniqineq];
                                    if (inr != null)
                                        chpz.Add((double)inr);
                                }
                                chpz.Sort();
                                int mid;
                                if (chpz.Count > 2)
                                {
                                    mid = (chpz.Count + 2) / 4 - 1;
                                    double gap = chpz[mid + 1] - chpz[mid];
                                    double frac = (Convert.ToDouble((chpz.Count + 2) % 4)) / 4;
                                    merged[new1int] = chpz[mid] + frac * gap;
                                }
                                else if (chpz.Count > 0)
                                {
                                    merged[new1int] = chpz[0];
                                }
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AeB9j1qQ)
                    {
                        // The same interpolation as the branch above, but at 1-based position (3n
                        // + 2) / 4, toward the upper end of the sorted values. With exactly two
                        // values the larger is taken, and a single value is taken as it is.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            List<double> chpz = new List<double>();
                            if (dblii[iii] != null)
                                chpz.Add((double)dblii[iii]);

                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];

                                    if (inr != null)
                                        chpz.Add((double)inr);
                                }
                            }
                            chpz.Sort();
                            int mid;
                            if (chpz.Count > 2)
                            {
                                // Worked values: n=3 gives mid 1 and fraction 0.75, so c1 +
                                // 0.75·(c2−c1). n=5 gives mid 3 and fraction 0.25, so c3 +
                                // 0.25·(c4−c3). The fraction is (3n+2)%4, from the same
                                // position (3n+2)/4 as mid.
                                mid = (chpz.Count * 3 + 2) / 4 - 1;
                                double gap = chpz[mid + 1] - chpz[mid];
                                double frac = (Convert.ToDouble((chpz.Count * 3 + 2) % 4)) / 4;
                                merged[new1int] = chpz[mid] + frac * gap;
                            }
                            else if (chpz.Count > 1)
                            {
                                merged[new1int] = chpz[1];
                            }
                            else if (chpz.Count > 0)
                            {
                                merged[new1int] = chpz[0];
                            }

                            new1int++;
                        }

                        if (corobj)
                        {
                            // Appended rows apply the same rule to their group's values. Example:
                            // sorted 10, 20 and 30 give 20 + 0.75 × 10 = 27.5.
                            foreach (var group in rightOnlyRows)
                            {
                                List<double> chpz = new List<double>();
                                foreach (int col1uniqineq in group.Value)
                                {
                                    double? inr = inarr2[col1uniqineq];
                                    if (inr != null)
                                        chpz.Add((double)inr);
                                }
                                chpz.Sort();
                                int mid;
                                if (chpz.Count > 2)
                                {
                                    mid = (chpz.Count * 3 + 2) / 4 - 1;
                                    double gap = chpz[mid + 1] - chpz[mid];
                                    double frac = (Convert.ToDouble((chpz.Count * 3 + 2) % 4)) / 4;
                                    merged[new1int] = chpz[mid] + frac * gap;
                                }
                                else if (chpz.Count > 1)
                                {
                                    merged[new1int] = chpz[1];
                                }
                                else if (chpz.Count > 0)
                                {
                                    merged[new1int] = chpz[0];
                                }
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.Aek2gV4y)
                    {
                        // Minimum of the non-null left and matched right values; null only if all
                        // are null. Example: left 5 with matches 3, null and 8 gives 3.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            double? objresult = null;
                            objresult = dblii[iii];
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];
                                    if (inr != null)
                                    {
                                        if (objresult == null)
                                            objresult = inr;
                                        else
                                        {
                                            if (inr < objresult && (inr != null && objresult != null))
                                                objresult = inr;
                                        }
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row takes the smallest non-null value of its group.
                            foreach (var new2 in rightOnlyRows)
                            {
                                double? objresult = null;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqineq in val1)
                                {
                                    double? inr = inarr2[col1uniqineq];
                                    if (inr != null)
                                    {
                                        if (objresult == null)
                                            objresult = inr;
                                        else
                                        {
                                            if (inr < objresult && (inr != null && objresult != null))
                                                objresult = inr;
                                        }
                                    }
                                }

                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.Aek1g9vB)
                    {
                        // Maximum, the mirror of the minimum rule. Example: left 5 with matches 3,
                        // null and 8 gives 8.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            double? objresult = null;
                            objresult = dblii[iii];
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];
                                    if (inr != null)
                                    {
                                        if (objresult == null)
                                            objresult = inr;
                                        else
                                        {
                                            if (inr > objresult && (inr != null && objresult != null))
                                                objresult = inr;
                                        }
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row takes the largest non-null value of its group.
                            foreach (var new2 in rightOnlyRows)
                            {
                                double? objresult = null;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqineq in val1)
                                {
                                    double? inr = inarr2[col1uniqineq];
                                    if (inr != null)
                                    {
                                        if (objresult == null)
                                            objresult = inr;
                                        else
                                        {
                                            if (inr > objresult && (inr != null && objresult != null))
                                                objresult = inr;
                                        }
                                    }
                                }

                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AevB8b3j)
                    {
                        // Counts the non-null numbers among the left cell and its matches, zeros
                        // included. Example: left 0 with matches null and 4 gives 2.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            int boolA = 0;
                            if (dblii[iii] != null)
                                boolA++;
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];

                                    if (inr != null)
                                        boolA++;
                                }
                            }
                            merged[new1int] = boolA;
                            new1int++;
                        }
                        // Appended rows count the non-null values per group, and stay null when
                        // the right table lacks the column.
                        if (corobj)
                        {
                            foreach (var new2 in rightOnlyRows)
                            {
                                int boolA = 0;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqineq in val1)
                                {
                                    double? inr = inarr2[col1uniqineq];
                                    if (inr != null)
                                        boolA++;
                                }
                                merged[new1int] = boolA;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AexzzY)
                    {
                        // Computes the same non-null count as the branch above.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            int boolA = 0;
                            if (dblii[iii] != null)
                                boolA++;
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];

                                    if (inr != null)
                                        boolA++;
                                }
                            }
                            merged[new1int] = boolA;
                            new1int++;
                        }
                        if (corobj)
                        {
                            foreach (var new2 in rightOnlyRows)
                            {
                                int boolA = 0;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqineq in val1)
                                {
                                    double? inr = inarr2[col1uniqineq];
                                    if (inr != null)
                                        boolA++;
                                }
                                merged[new1int] = boolA;
                                new1int++;
                            }
                        }
                    }
                    else if (numberPriority == ePriority.AexvkZ)
                    {
                        // Counts distinct non-null numbers; each value is checked against those
                        // already collected in ux7. Example: left 2 with matches 2, 3 and null
                        // gives 2.
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            // The list is created holding 0 and the 0 is removed at once, so the
                            // list starts empty and a real 0 is counted like any other value.
                            List<double?> ux7 = new List<double?> { 0 };
                            ux7.Remove(0);
                            double boolA = 0;
                            if (dblii[iii] != null)
                            {
                                boolA++;
                                ux7.Add(dblii[iii]);
                            }
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    double? inr = inarr2[inwhile];

                                    if (inr != null && !(ux7.Contains(inr)))
                                    {
                                        boolA++;
                                        ux7.Add(inr);
                                    }
                                }
                            }
                            merged[new1int] = boolA;
                            new1int++;
                        }
                        if (corobj)
                        {
                            foreach (var new2 in rightOnlyRows)
                            {
                                // Appended rows count the distinct non-null values per group,
                                // starting from an empty list in the same way.
                                List<double?> ux7 = new List<double?> { 0 };
                                ux7.Remove(0);
                                double boolA = 0;
                                List<int> val1 = new2.Value;
                                foreach (int col1uniqineq in val1)
                                {
                                    double? inr = inarr2[col1uniqineq];

                                    if (inr != null && !(ux7.Contains(inr)))
                                    {
                                        boolA++;
                                        ux7.Add(inr);
                                    }
                                }

                                merged[new1int] = boolA;
                                new1int++;
                            }
                        }
                    }

                    // Runs after every number rule, including the key copy, and uses the left
                    // column's name.
                    resultTable.addColumn(merged, ColumnNames[colIndex]);
                }
                else if (coli == 3) //datetime
                {
                    // The flag plays the same role as for text: without a same-named right column
                    // the appended rows stay null.
                    bool corobj = false; //have corresponding obj?
                    // Date column: left values come from DateData, and the right column is
                    // converted to DateTime? through ColumnAsDates when its type is not a date.
                    DateTime?[] inarr1 = DateData[colIndex];
                    DateTime?[] inarr2 = null;
                    for (int sinti = 0; sinti < rightColCount; sinti++)
                    {
                        if (rightTable.GetColumnLabel(sinti) == ColumnNames[colIndex])// only loops thru cols in right tables
                        {
                            if (rightTable.GetColumnType(sinti) == 3)
                                inarr2 = rightTable.GetDateColumn(sinti);
                            else
                                inarr2 = rightTable.ColumnAsDates(sinti);
                            corobj = true;
                            break;
                        }
                    }

                    // For a key column the left dates are copied unchanged. The appended rows are
                    // filled after the loop.
                    int new1int = 0;
                    if (keyColumns.Contains(ColumnNames[colIndex]))
                    {
                        DateTime?[] merged = new DateTime?[klx1];
                        for (int row = 0; row < RowCount; row++)
                        {
                            merged[new1int] = inarr1[row];
                            new1int++;
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (datePriority == ePriority.Aex8z5z6w)
                    {
                        // Keeps a non-null left date. Otherwise it takes the value of the first
                        // matched right row, even when that value is null, because the loop breaks
                        // after one element. Example: left null with matches null and then a date
                        // gives null, whereas the text rule would move on to the next value.
                        DateTime?[] merged = new DateTime?[klx1];
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            DateTime? objresult = inarr1[iii];

                            if (objresult == null & corobj && matchedRows.TryGetValue(iii, out List<int> uq))
                            {
                                foreach (int inwhile in uq)
                                {
                                    if (objresult == null)
                                    {
                                        objresult = inarr2[inwhile];
                                        break;
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row takes the value of its group's first row, null
                            // included.
                            foreach (var new2 in rightOnlyRows)
                            {
                                DateTime? objresult = null;

                                List<int> val1 = new2.Value;
                                foreach (int cwas in val1)
                                {
                                    if (objresult == null)
                                    {
                                        objresult = inarr2[cwas];
                                        break;
                                    }
                                }
                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (datePriority == ePriority.Aexj8k7y)
                    {
                        // Each non-null matched right date overwrites the current one, so the last
                        // non-null right date wins. The left date survives only when every match
                        // is null.
                        DateTime?[] merged = new DateTime?[klx1];
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            DateTime? objresult = inarr1[iii];

                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    if (inarr2[inwhile] != null)
                                    {
                                        objresult = inarr2[inwhile];
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }
                        if (corobj)
                        {
                            // Each appended row takes the last non-null date of its group.
                            foreach (var new2 in rightOnlyRows)
                            {
                                DateTime? objresult = null;

                                List<int> val1 = new2.Value;
                                foreach (int new3 in val1)
                                {
                                    if (inarr2[new3] != null)
                                    {
                                        objresult = inarr2[new3];
                                    }
                                }
                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (datePriority == ePriority.AeK7vBK)
                    {
                        // Earliest of the non-null left and matched right dates, compared by
                        // ticks. A null left cell takes the first non-null right date and then
                        // keeps the smallest.
                        DateTime?[] merged = new DateTime?[klx1];
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            DateTime? objresult = inarr1[iii];
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    DateTime? s7q = inarr2[inwhile];
                                    if (s7q != null)
                                    {
                                        if (objresult != null)
                                        {
                                            if (s7q.Value < objresult)
                                                objresult = s7q;
                                        }
                                        else
                                        {
                                            objresult = s7q;
                                        }
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row takes the earliest non-null date of its group.
                            foreach (var new2 in rightOnlyRows)
                            {
                                DateTime? objresult = null;
                                List<int> val1 = new2.Value;
                                foreach (int new3 in val1)
                                {
                                    DateTime? s7q = inarr2[new3];
                                    if (s7q != null)
                                    {
                                        if (objresult != null)
                                        {
                                            if (s7q.Value < objresult)
                                                objresult = s7q;
                                        }
                                        else
                                        {
                                            objresult = s7q;
                                        }
                                    }
                                }
                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (datePriority == ePriority.Ae7vXj3g)
                    {
                        // Latest of the non-null left and matched right dates, the mirror of the
                        // earliest rule.
                        DateTime?[] merged = new DateTime?[klx1];
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            DateTime? objresult = inarr1[iii];
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    DateTime? s7q = inarr2[inwhile];
                                    if (s7q != null)
                                    {
                                        if (objresult != null)
                                        {
                                            if (s7q.Value > objresult)
                                                objresult = s7q;
                                        }
                                        else
                                        {
                                            objresult = s7q;
                                        }
                                    }
                                }
                            }

                            merged[new1int] = objresult;
                            new1int++;
                        }

                        if (corobj)
                        {
                            // Each appended row takes the latest non-null date of its group.
                            foreach (var new2 in rightOnlyRows)
                            {
                                DateTime? objresult = null;
                                List<int> val1 = new2.Value;
                                foreach (int new3 in val1)
                                {
                                    DateTime? s7q = inarr2[new3];
                                    if (s7q != null)
                                    {
                                        if (objresult != null)
                                        {
                                            if (s7q.Value > objresult)
                                                objresult = s7q;
                                        }
                                        else
                                        {
                                            objresult = s7q;
                                        }
                                    }
                                }
                                merged[new1int] = objresult;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(merged, ColumnNames[colIndex]);
                    }
                    else if (datePriority == ePriority.AevB8b3j)
                    {
                        // Counts the non-null dates, the left cell plus its matches, into a number
                        // array, so this date column comes out numeric in the result. Example: a
                        // left date with matches null and one more date gives 2.
                        double?[] counts = new double?[klx1];
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            int objresult1 = 0;
                            if (inarr1[iii] != null)
                                objresult1++;
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    DateTime? s7q = inarr2[inwhile];
                                    if (s7q != null)
                                    {
                                        objresult1++;
                                    }
                                }
                            }

                            counts[new1int] = objresult1;
                            new1int++;
                        }

                        // Appended rows count the non-null dates per group, and stay null when the
                        // right table lacks the column.
                        if (corobj)
                        {
                            foreach (var new2 in rightOnlyRows)
                            {
                                int objresult1 = 0;
                                List<int> val1 = new2.Value;
                                foreach (int new3 in val1)
                                {
                                    DateTime? s7q = inarr2[new3];
                                    if (s7q != null)
                                    {
                                        objresult1++;
                                    }
                                }
                                counts[new1int] = objresult1;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(counts, ColumnNames[colIndex]);
                    }
                    else if (datePriority == ePriority.AexzzY)
                    {
                        // Computes the same non-null date count as the branch above.
                        double?[] counts = new double?[klx1];
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            int objresult1 = 0;
                            if (inarr1[iii] != null)
                                objresult1++;
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    DateTime? s7q = inarr2[inwhile];
                                    if (s7q != null)
                                    {
                                        objresult1++;
                                    }
                                }
                            }

                            counts[new1int] = objresult1;
                            new1int++;
                        }

                        if (corobj)
                        {
                            foreach (var new2 in rightOnlyRows)
                            {
                                int objresult1 = 0;
                                List<int> val1 = new2.Value;
                                foreach (int new3 in val1)
                                {
                                    DateTime? inr = inarr2[new3];
                                    if (inr != null)
                                    {
                                        objresult1++;
                                    }
                                }
                                counts[new1int] = objresult1;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(counts, ColumnNames[colIndex]);
                    }
                    else if (datePriority == ePriority.AexvkZ)
                    {
                        // Counts distinct non-null dates; two dates with the same ticks count
                        // once.
                        double?[] counts = new double?[klx1];
                        for (int iii = 0; iii < RowCount; iii++)
                        {
                            List<DateTime?> ux8 = new List<DateTime?>();
                            if (inarr1[iii] != null)
                                ux8.Add(inarr1[iii]);
                            if (corobj && matchedRows.TryGetValue(iii, out List<int> u71))
                            {
                                foreach (int inwhile in u71)
                                {
                                    DateTime? s9 = inarr2[inwhile];
                                    if (s9 != null && !(ux8.Contains(s9)))
                                    {
                                        ux8.Add(s9);
                                    }
                                }
                            }

                            counts[new1int] = ux8.Count;
                            new1int++;
                        }

                        // Each appended row counts the distinct non-null dates of its group.
                        if (corobj)
                        {
                            foreach (var new2 in rightOnlyRows)
                            {
                                List<DateTime?> ux8 = new List<DateTime?>();
                                List<int> val1 = new2.Value;
                                foreach (int new3 in val1)
                                {
                                    DateTime? s9 = inarr2[new3];
                                    if (s9 != null && !(ux8.Contains(s9)))
                                    {
                                        ux8.Add(s9);
                                    }
                                }
                                counts[new1int] = ux8.Count;
                                new1int++;
                            }
                        }
                        resultTable.addColumn(counts, ColumnNames[colIndex]);
                    }
                }
                else
                {
                    // A left column with any other type code becomes an empty result column of the
                    // same name.
                    resultTable.AddEmptyColumn(ColumnNames[colIndex]);
                }

                // Checked after each left column; on cancellation resultTable keeps the columns
                // added so far.
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }
            }

            // Fills the appended rows of each key column from the right table. It starts at index
            // RowCount and walks rightOnlyRows in the same order the value columns used, so key
            // values line up with their merged values.
            if (addRightOnlyRows)
            {
                // Result columns are found by name, not by index, because resultTable.addColumn
                // assigns their keys.
                SortedDictionary<int, string> resultColumns = resultTable.ColumnNames; //sorted by col int

                // Runs once per key. In the positional join keyCount is 0, so nothing is written
                // here.
                for (int i1 = 0; i1 < keyCount; i1++)
                {
                    int col1TypeR = -1; //check col from right
                    // Finds the first right column whose label equals the key; the index stays -1
                    // if there is none.
                    foreach (int new01 in rightColumns.Keys)
                    {
                        if (keyColumns[i1].Equals(rightColumns[new01]))
                        {
                            col1TypeR = new01;
                            break;
                        }
                    }

                    int col1TypeL = -1; //check col from left
                    // Finds the first result column with the key's name, which the merge loop
                    // created from the left key column.
                    foreach (int csuniq in resultColumns.Keys)
                    {
                        if (keyColumns[i1].Equals(resultColumns[csuniq]))
                        {
                            col1TypeL = csuniq;
                            break;
                        }
                    }

                    // The key's type in resultTable decides how the right value is read. The right
                    // column is converted to that type through ColumnAsText, ColumnAsNumbers or ColumnAsDates.
                    int col1Type = resultTable.GetColumnType(col1TypeL);

                    if (col1Type == 1)
                    {
                        // Writes into the array returned for the result key column, starting at
                        // RowCount, the first appended row. The i-th group of rightOnlyRows lands
                        // at RowCount + i, the slot the merge loop used for that group. Example:
                        // with 4 left rows, group {0: [0, 2]} writes right row 0's key at index 4.
                        string[] cc1 = resultTable.GetTextColumn(col1TypeL);
                        string[] cs1 = rightTable.ColumnAsText(col1TypeR);
                        int new1int = RowCount;
                        foreach (KeyValuePair<int, List<int>> row1 in rightOnlyRows)
                        {
                            List<int> val1 = row1.Value;//1 group, all elements are the same
                            // Only the head's original cell is used. Under ignoreCase or
                            // ignoreSpaces, other rows of the group may differ from it in case or
                            // spaces, and their spelling is not shown.
                            cc1[new1int] = cs1[val1[0]];
                            new1int++;
                        }
                    }
                    else if (col1Type == 2)
                    {
                        // Number keys are placed the same way. ColumnAsNumbers converts a right
                        // key column of another type to numbers.
                        double?[] dd1 = resultTable.GetNumberColumn(col1TypeL);
                        double?[] ds1 = rightTable.ColumnAsNumbers(col1TypeR);
                        int new1int = RowCount;
                        foreach (KeyValuePair<int, List<int>> row1 in rightOnlyRows)
                        {
                            List<int> val1 = row1.Value;//1 group, all elements are the same
                            dd1[new1int] = ds1[val1[0]];
                            new1int++;
                        }
                    }
                    else if (col1Type == 3)
                    {
                        // Date keys are placed the same way, converted through ColumnAsDates.
                        DateTime?[] de1 = resultTable.GetDateColumn(col1TypeL);
                        DateTime?[] rt1 = rightTable.ColumnAsDates(col1TypeR);
                        int new1int = RowCount;
                        foreach (KeyValuePair<int, List<int>> row1 in rightOnlyRows)
                        {
                            List<int> val1 = row1.Value;//1 group, all elements are the same
                            de1[new1int] = rt1[val1[0]];
                            new1int++;
                        }
                    }

                    // Checked after each key column is filled.
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }
                }
            }

            // Appends the right columns that have no left column of the same name. Their cells
            // come only from the right table: left rows read their matched right rows, and
            // appended rows read their group.
            if (addRightOnlyColumns) //add right unique columns
            {
                // l1 holds right column keys, so sorting makes the appended columns follow
                // right-table key order.
                l1.Sort(); //sort first
                foreach (int k1 in l1) //loop thru right unique list
                {
                    // The right column's own type picks the branch, and every output column takes
                    // the right label. Text and date columns are added inside their rule branch,
                    // number columns after the branches.
                    int col1Type = rightTable.GetColumnType(k1);
                    if (col1Type == 1)
                    {
                        string[] cstr = rightTable.GetTextColumn(k1);
                        int new1int = 0;

                        if (textPriority == ePriority.AeB2jzk)
                        {
                            // Joins the distinct non-empty values of the matched right cells with
                            // commas; a left row with no match gets null. Example: matches "b",
                            // "b" and "c" give "b,c".
                            string[] objr1 = new string[klx1];
                            for (int i1 = 0; i1 < RowCount; i1++)
                            {
                                List<string> uniqPushWord = new List<string>();
                                if (matchedRows.TryGetValue(i1, out List<int> q1))
                                {
                                    foreach (int q1i1 in q1)
                                    {
                                        string Nahx11 = cstr[q1i1];
                                        if (!String.IsNullOrEmpty(Nahx11) && !uniqPushWord.Contains(Nahx11))
                                            uniqPushWord.Add(Nahx11);
                                    }
                                }
                                StringBuilder sb = new StringBuilder();
                                foreach (string str in uniqPushWord)
                                {
                                    if (sb.Length > 0)
                                        sb.Append(',');
                                    sb.Append(str);
                                }

                                if (sb.Length > 0)
                                    objr1[new1int] = sb.ToString();
                                else
                                    objr1[new1int] = null;

                                new1int++;
                            }
                            // Appended rows exist only with addRightOnlyRows. Each joins its
                            // group's distinct non-empty values.
                            if (addRightOnlyRows)
                            {
                                foreach (var i1s1 in rightOnlyRows)
                                {
                                    List<string> uniqPushWord = new List<string>();
                                    foreach (int m in i1s1.Value)
                                    {
                                        string Nahx11 = cstr[m];
                                        if (!String.IsNullOrEmpty(Nahx11) && !uniqPushWord.Contains(Nahx11))
                                            uniqPushWord.Add(Nahx11);
                                    }

                                    StringBuilder sb = new StringBuilder();
                                    foreach (string str in uniqPushWord)
                                    {
                                        if (sb.Length > 0)
                                            sb.Append(',');
                                        sb.Append(str);
                                    }

                                    if (sb.Length > 0)
                                        objr1[new1int] = sb.ToString();
                                    else
                                        objr1[new1int] = null;

                                    new1int++;
                                }
                            }

                            resultTable.addColumn(objr1, rightTable.GetColumnLabel(k1));
                        }
                        else if (textPriority == ePriority.Aex8z5z6w)
                        {
                            // First non-empty value among the matched right cells, else null.
                            string[] objr1 = new string[klx1];
                            for (int ir1 = 0; ir1 < RowCount; ir1++)
                            {
                                string strarr = null;
                                if (matchedRows.TryGetValue(ir1, out List<int> qr1))
                                {
                                    foreach (int q1i1 in qr1)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[q1i1]))
                                        {
                                            strarr = cstr[q1i1];
                                            break;
                                        }
                                    }
                                }
                                //assigning
                                if (!String.IsNullOrEmpty(strarr))
                                    objr1[new1int] = strarr;
                                else
                                    objr1[new1int] = null;

                                new1int++;
                            }
                            // Each appended row takes the first non-empty value of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var i1s1 in rightOnlyRows)
                                {
                                    List<int> val = i1s1.Value;
                                    string strarr = null;
                                    foreach (int i1s11 in val)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[i1s11]))
                                        {
                                            strarr = cstr[i1s11];
                                            break;
                                        }
                                    }
                                    //assigning
                                    if (!String.IsNullOrEmpty(strarr))
                                        objr1[new1int] = strarr;
                                    else
                                        objr1[new1int] = null;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objr1, rightTable.GetColumnLabel(k1));
                        }
                        else if (textPriority == ePriority.Aexj8k7y)
                        {
                            // Last non-empty matched right value, else null.
                            string[] objr1 = new string[klx1];
                            for (int ir1 = 0; ir1 < RowCount; ir1++)
                            {
                                string strarr = null;
                                if (matchedRows.TryGetValue(ir1, out List<int> qr1))
                                {
                                    foreach (int q1i1 in qr1)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[q1i1]))
                                        {
                                            strarr = cstr[q1i1];
                                        }
                                    }
                                }
                                //assigning
                                if (!String.IsNullOrEmpty(strarr))
                                    objr1[new1int] = strarr;
                                else
                                    objr1[new1int] = null;

                                new1int++;
                            }
                            // Each appended row takes the last non-empty value of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var i1s1 in rightOnlyRows)
                                {
                                    List<int> val = i1s1.Value;
                                    string strarr = null;
                                    foreach (int i1s11 in val)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[i1s11]))
                                        {
                                            strarr = cstr[i1s11];
                                        }
                                    }
                                    //assigning
                                    if (!String.IsNullOrEmpty(strarr))
                                        objr1[new1int] = strarr;
                                    else
                                        objr1[new1int] = null;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objr1, rightTable.GetColumnLabel(k1));
                        }
                        else if (textPriority == ePriority.AekGv3x)// will choose the longest string
                        {
                            // Empty strings are skipped here, and the first of several
                            // equal-length values wins. Example: matches "ab", "xyz" and "pqr"
                            // give "xyz".
                            string[] objr1 = new string[klx1];
                            for (int ir1 = 0; ir1 < RowCount; ir1++)
                            {
                                string strarr = null;
                                if (matchedRows.TryGetValue(ir1, out List<int> qr1))
                                {
                                    foreach (int q1i1 in qr1)
                                    {
                                        string strcstr_q1i1 = cstr[q1i1];
                                        if (!string.IsNullOrEmpty(strcstr_q1i1))
                                        {
                                            if (!string.IsNullOrEmpty(strarr))
                                            {
                                                if (strcstr_q1i1.Length > strarr.Length)
                                                {
                                                    strarr = strcstr_q1i1;
                                                }
                                            }
                                            else
                                            {
                                                strarr = strcstr_q1i1;
                                            }
                                        }
                                    }
                                }
                                objr1[new1int] = strarr;
                                new1int++;
                            }
                            // Each appended row takes the longest non-empty value of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var i1s1 in rightOnlyRows)
                                {
                                    List<int> val = i1s1.Value;
                                    string strarr = null;
                                    foreach (int i1s11 in val)
                                    {
                                        string strcstr_i1s11 = cstr[i1s11];
                                        if (!string.IsNullOrEmpty(strcstr_i1s11))
                                        {
                                            if (!string.IsNullOrEmpty(strarr))
                                            {
                                                if (strcstr_i1s11.Length > strarr.Length)
                                                {
                                                    strarr = strcstr_i1s11;
                                                }
                                            }
                                            else
                                            {
                                                strarr = strcstr_i1s11;
                                            }
                                        }
                                    }

                                    objr1[new1int] = strarr;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objr1, rightTable.GetColumnLabel(k1));
                        }
                        else if (textPriority == ePriority.Ae9k9vy8w)
                        {
                            // Shortest non-empty matched value, the first one winning ties. Unlike
                            // the rule for shared columns, empty strings are skipped, so they
                            // cannot win. Example: matches "abc", "" and "de" give "de".
                            string[] objr1 = new string[klx1];
                            for (int ir1 = 0; ir1 < RowCount; ir1++)
                            {
                                string strarr = null;
                                if (matchedRows.TryGetValue(ir1, out List<int> qr1))
                                {
                                    foreach (int q1i1 in qr1)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[q1i1]))
                                        {
                                            if (!string.IsNullOrEmpty(strarr))
                                            {
                                                if (cstr[q1i1].Length < strarr.Length)
                                                {
                                                    strarr = cstr[q1i1];
                                                }
                                            }
                                            else
                                            {
                                                strarr = cstr[q1i1];
                                            }
                                        }
                                    }
                                }
                                objr1[new1int] = strarr;
                                new1int++;
                            }
                            // Each appended row takes the shortest non-empty value of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var i1s1 in rightOnlyRows)
                                {
                                    List<int> val = i1s1.Value;
                                    string strarr = null;
                                    foreach (int i1s11 in val)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[i1s11]))
                                        {
                                            if (!string.IsNullOrEmpty(strarr))
                                            {
                                                if (cstr[i1s11].Length < strarr.Length)
                                                {
                                                    strarr = cstr[i1s11];
                                                }
                                            }
                                            else
                                            {
                                                strarr = cstr[i1s11];
                                            }
                                        }
                                    }

                                    objr1[new1int] = strarr;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objr1, rightTable.GetColumnLabel(k1));
                        }
                        else if (textPriority == ePriority.AevB8b3j)
                        {
                            // Counts the matched right cells that are non-empty (empty strings do
                            // not count here) into a number column. A left row with no match gets
                            // 0.
                            double?[] objr1 = new double?[klx1];
                            for (int ir1 = 0; ir1 < RowCount; ir1++)
                            {
                                int boolarr = 0;
                                if (matchedRows.TryGetValue(ir1, out List<int> qr1))
                                {
                                    foreach (int q1i1 in qr1)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[q1i1]))
                                        {
                                            boolarr++;
                                        }
                                    }
                                }
                                objr1[new1int] = boolarr;
                                new1int++;
                            }
                            // Each appended row counts the non-empty cells of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var i1s1 in rightOnlyRows)
                                {
                                    List<int> val = i1s1.Value;
                                    int boolarr = 0;

                                    foreach (int i1s11 in val)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[i1s11]))
                                        {
                                            boolarr++;
                                        }
                                    }

                                    objr1[new1int] = boolarr;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objr1, rightTable.GetColumnLabel(k1));
                        }
                        else if (textPriority == ePriority.AexzzY)
                        {
                            // Computes the same non-empty count as the branch above.
                            double?[] objr1 = new double?[klx1];
                            for (int ir1 = 0; ir1 < RowCount; ir1++)
                            {
                                int boolarr = 0;
                                if (matchedRows.TryGetValue(ir1, out List<int> qr1))
                                {
                                    foreach (int q1i1 in qr1)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[q1i1]))
                                        {
                                            boolarr++;
                                        }
                                    }
                                }
                                objr1[new1int] = boolarr;
                                new1int++;
                            }
                            if (addRightOnlyRows)
                            {
                                foreach (var i1s1 in rightOnlyRows)
                                {
                                    List<int> val = i1s1.Value;
                                    int boolarr = 0;

                                    foreach (int i1s11 in val)
                                    {
                                        if (!string.IsNullOrEmpty(cstr[i1s11]))
                                        {
                                            boolarr++;
                                        }
                                    }

                                    objr1[new1int] = boolarr;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objr1, rightTable.GetColumnLabel(k1));
                        }
                        else if (textPriority == ePriority.AexvkZ)
                        {
                            // Counts the distinct non-empty matched values, compared
                            // case-sensitively, into a number column. A row with no match gets 0.
                            // Example: matches "a", "A" and "a" give 2.
                            double?[] objr1 = new double?[klx1];
                            for (int ir1 = 0; ir1 < RowCount; ir1++)
                            {
                                List<string> uniqPushWord = new List<string>();
                                if (matchedRows.TryGetValue(ir1, out List<int> qr1))
                                {
                                    foreach (int q1i1 in qr1)
                                    {
                                        string strarr1 = cstr[q1i1];
                                        if (!String.IsNullOrEmpty(strarr1) && !uniqPushWord.Contains(strarr1))
                                            uniqPushWord.Add(strarr1);
                                    }
                                }

                                double res5 = Convert.ToDouble(uniqPushWord.Count);
                                objr1[new1int] = res5;
                                new1int++;
                            }
                            // Each appended row counts the distinct non-empty values of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var i1s1 in rightOnlyRows)
                                {
                                    List<string> uniqPushWord = new List<string>();
                                    List<int> val = i1s1.Value;

                                    foreach (int i1s11 in val)
                                    {
                                        string strarr1 = cstr[i1s11];
                                        if (!String.IsNullOrEmpty(strarr1) && !uniqPushWord.Contains(strarr1))
                                            uniqPushWord.Add(strarr1);
                                    }

                                    double cnt55 = Convert.ToDouble(uniqPushWord.Count);
                                    objr1[new1int] = cnt55;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objr1, rightTable.GetColumnLabel(k1));
                        }
                    }

                    //dbl
                    else if (col1Type == 2)
                    {
                        // The right column is read as double? from GetNumberColumn directly, since this
                        // branch is taken only for numeric columns.
                        double?[] dble5 = rightTable.GetNumberColumn(k1);
                        // One array serves every number rule and is added after the branches,
                        // under the right column's label.
                        double?[] objdr1 = new double?[klx1];
                        int new1int = 0;

                        if (numberPriority == ePriority.Aexj6kv)
                        {
                            // First matched value that is non-zero, with null read as 0; null when
                            // there is none. Example: matches null, 0 and 6 give 6; matches 0 and
                            // null give null.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                double? objresult = null;

                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double inr = dble5[inwhile].GetValueOrDefault();
                                        if (objresult != null && objresult == 0)
                                            objresult = inr;
                                        else if (inr != 0)
                                        {
                                            objresult = inr;
                                            break;
                                        }
                                    }
                                }

                                objdr1[new1int] = objresult;
                                new1int++;
                            }

                            if (addRightOnlyRows)
                            {
                                // Each appended row takes its group's first non-zero value, else
                                // null.
                                foreach (var new2 in rightOnlyRows)
                                {
                                    double? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double inr = dble5[col1uniqineq].GetValueOrDefault();
                                        if (objresult != null && objresult == 0)
                                            objresult = inr;
                                        else if (inr != 0)
                                        {
                                            objresult = inr;
                                            break;
                                        }
                                    }
                                    objdr1[new1int] = objresult;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AexVkk)
                        {
                            // Last non-zero matched value, with null read as 0; null when there is
                            // none. Example: matches 3, 0, 8 and null give 8.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                double? objresult = null;

                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double inr = dble5[inwhile].GetValueOrDefault();
                                        if (inr != 0)
                                        {
                                            objresult = inr;
                                        }
                                    }
                                }
                                objdr1[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row takes its group's last non-zero value, else null.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    double? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double inr = dble5[col1uniqineq].GetValueOrDefault();
                                        if (inr != 0)
                                        {
                                            objresult = inr;
                                        }
                                    }
                                    objdr1[new1int] = objresult;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.Ae1vb6bK)
                        {
                            // Value of the first matched right row, null included; null also when
                            // the left row has no match.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                double? objresult = null;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        objresult = dble5[inwhile];
                                        break;
                                    }
                                }
                                objdr1[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row takes its group head's value.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    double? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqindx in val1)
                                    {
                                        objresult = dble5[col1uniqindx];
                                        break;
                                    }
                                    objdr1[new1int] = objresult;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.Ae4v7gvb)
                        {
                            // Value of the last matched right row, null included.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                double? objresult = null;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        objresult = dble5[inwhile];
                                    }
                                }
                                objdr1[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row takes the value of its group's last row.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    double? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        objresult = dble5[col1uniqineq];
                                    }
                                    objdr1[new1int] = objresult;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AebJQv)
                        {
                            // Sum of the non-null matched values; null when there are none.
                            // Example: 2, null and 5 give 7.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                double? objresult = null;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];

                                        if (inr != null)
                                        {
                                            if (objresult == null)
                                                objresult = inr;
                                            else
                                                objresult += inr;
                                        }
                                    }
                                }

                                objdr1[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row sums its group's non-null values.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    double? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double? inr = dble5[col1uniqineq];
                                        if (inr != null)
                                        {
                                            if (objresult == null)
                                                objresult = inr;
                                            else
                                                objresult += inr;
                                        }
                                    }
                                    objdr1[new1int] = objresult;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AekG9k0g)
                        {
                            // Mean of the non-null matched values. Example: 4, null and 8 give 6;
                            // only nulls give null.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                double? objresult = null;
                                double count = 0;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];

                                        if (inr != null)
                                        {
                                            if (objresult == null)
                                                objresult = inr;
                                            else
                                                objresult += inr;

                                            count++;
                                        }
                                    }
                                }

                                if (count > 0)
                                    objdr1[new1int] = objresult / new double?(count);
                                else
                                    objdr1[new1int] = null;
                                new1int++;
                            }

                            // Each appended row takes the mean of its group's non-null values.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    double? objresult = null;
                                    int cq1 = 0;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double? inr = dble5[col1uniqineq];

                                        if (inr != null)
                                        {
                                            if (objresult == null)
                                                objresult = new double?(inr.Value);
                                            else
                                                objresult += inr.Value;
                                            cq1++;
                                        }
                                    }
                                    if (cq1 > 0)
                                        objdr1[new1int] = objresult / new double?(cq1);
                                    else
                                        objdr1[new1int] = null;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AevXXj)
                        {
                            //median
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                // Median of the non-null matched values: the middle value for an
                                // odd count, the mean of the two middle values for an even count,
                                // and null when there are none. Example: 9, 1 and 4 give 4.
                                List<double> chpz = new List<double>();

                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];

                                        if (inr != null)
                                            chpz.Add((double)inr);
                                    }
                                }
                                chpz.Sort();
                                int mid;
                                if (chpz.Count > 1)
                                {
                                    if (chpz.Count % 2 == 0)
                                    {
                                        mid = chpz.Count / 2 - 1;
                                        objdr1[new1int] = (chpz[mid] + chpz[mid + 1]) / 2;
                                    }
                                    else
                                    {
                                        mid = chpz.Count / 2;
                                        objdr1[new1int] = chpz[mid];
                                    }
                                }
                                else if (chpz.Count == 1)
                                {
                                    objdr1[new1int] = chpz[0];
                                }

                                new1int++;
                            }

                            // Each appended row takes the median of its group's values.
                            if (addRightOnlyRows)
                            {
                                foreach (var group in rightOnlyRows)
                                {
                                    List<double> chpz = new List<double>();
                                    foreach (int col1uniqineq in group.Value)
                                    {
                                        double? inr = dble5[col1uniqineq];
                                        if (inr != null)
                                            chpz.Add((double)inr);
                                    }
                                    chpz.Sort();
                                    int mid;
                                    if (chpz.Count > 1)
                                    {
                                        if (chpz.Count % 2 == 0)
                                        {
                                            mid = chpz.Count / 2 - 1;
                                            objdr1[new1int] = (chpz[mid] + chpz[mid + 1]) / 2;
                                        }
                                        else
                                        {
                                            mid = chpz.Count / 2;
                                            objdr1[new1int] = chpz[mid];
                                        }
                                    }
                                    else if (chpz.Count == 1)
                                    {
                                        objdr1[new1int] = chpz[0];
                                    }
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AeBJQZ)
                        {
                            // Interpolates at 1-based position (n + 2) / 4 of the sorted non-null
                            // matches, as in the rule for shared columns; one or two values give
                            // the smallest. Example: 1, 2, 3 and 4 give mid 0 and fraction 0.5, so
                            // 1.5.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                List<double> chpz = new List<double>();

                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];

                                        if (inr != null)
                                            chpz.Add((double)inr);
                                    }
                                }
                                chpz.Sort();
                                int mid;
                                if (chpz.Count > 2)
                                {
                                    mid = (chpz.Count + 2) / 4 - 1;
                                    double gap = chpz[mid + 1] - chpz[mid];
                                    double frac = (Convert.ToDouble((chpz.Count + 2) % 4)) / 4;
                                    objdr1[new1int] = chpz[mid] + frac * gap;
                                }
                                else if (chpz.Count > 0)
                                {
                                    objdr1[new1int] = chpz[0];
                                }

                                new1int++;
                            }

                            // Appended rows apply the same interpolation to their group.
                            if (addRightOnlyRows)
                            {
                                foreach (var group in rightOnlyRows)
                                {
                                    List<double> chpz = new List<double>();
                                    foreach (int col1uniqineq in group.Value)
                                    {
                                        double? inr = dble5[col1uniqineq];
                                        if (inr != null)
                                            chpz.Add((double)inr);
                                    }
                                    chpz.Sort();
                                    int mid;
                                    if (chpz.Count > 2)
                                    {
                                        mid = (chpz.Count + 2) / 4 - 1;
                                        double gap = chpz[mid + 1] - chpz[mid];
                                        double frac = (Convert.ToDouble((chpz.Count + 2) % 4)) / 4;
                                        objdr1[new1int] = chpz[mid] + frac * gap;
                                    }
                                    else if (chpz.Count > 0)
                                    {
                                        objdr1[new1int] = chpz[0];
                                    }
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AeB9j1qQ)
                        {
                            // Interpolates at position (3n + 2) / 4; two values give the larger.
                            // Example: for 1, 2, 3 and 4, (14) / 4 = 3, so mid is 2 with fraction
                            // 2 / 4, giving 3 + 0.5 = 3.5.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                List<double> chpz = new List<double>();

                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];

                                        if (inr != null)
                                            chpz.Add((double)inr);
                                    }
                                }
                                chpz.Sort();
                                int mid;
                                if (chpz.Count > 2)
                                {
                                    mid = (chpz.Count * 3 + 2) / 4 - 1;
                                    double gap = chpz[mid + 1] - chpz[mid];
                                    double frac = (Convert.ToDouble((chpz.Count * 3 + 2) % 4)) / 4;
                                    objdr1[new1int] = chpz[mid] + frac * gap;
                                }
                                else if (chpz.Count > 1)
                                {
                                    objdr1[new1int] = chpz[1];
                                }
                                else if (chpz.Count > 0)
                                {
                                    objdr1[new1int] = chpz[0];
                                }

                                new1int++;
                            }

                            // Appended rows apply the same interpolation to their group.
                            if (addRightOnlyRows)
                            {
                                foreach (var u in rightOnlyRows)
                                {
                                    List<double> chpz = new List<double>();
                                    foreach (int col1uniqineq in u.Value)
                                    {
                                        double? inr = dble5[col1uniqineq];
                                        if (inr != null)
                                            chpz.Add((double)inr);
                                    }
                                    chpz.Sort();
                                    int mid;
                                    if (chpz.Count > 2)
                                    {
                                        mid = (chpz.Count * 3 + 2) / 4 - 1;
                                        double gap = chpz[mid + 1] - chpz[mid];
                                        double frac = (Convert.ToDouble((chpz.Count * 3 + 2) % 4)) / 4;
                                        objdr1[new1int] = chpz[mid] + frac * gap;
                                    }
                                    else if (chpz.Count > 1)
                                    {
                                        objdr1[new1int] = chpz[1];
                                    }
                                    else if (chpz.Count > 0)
                                    {
                                        objdr1[new1int] = chpz[0];
                                    }
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.Aek2gV4y)
                        {
                            // Minimum of the non-null matched values, or null. Example: 7, null
                            // and 2 give 2.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                double? objresult = null;

                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];
                                        if (inr != null)
                                        {
                                            if (objresult == null)
                                                objresult = inr;
                                            else
                                            {
                                                if (inr < objresult && (inr != null && objresult != null))
                                                    objresult = inr;
                                            }
                                        }
                                    }
                                }

                                objdr1[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row takes the smallest non-null value of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    double? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double? inr = dble5[col1uniqineq];
                                        if (inr != null)
                                        {
                                            if (objresult == null)
                                                objresult = inr;
                                            else
                                            {
                                                if (inr < objresult && (inr != null && objresult != null))
                                                    objresult = inr;
                                            }
                                        }
                                    }

                                    objdr1[new1int] = objresult;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.Aek1g9vB)
                        {
                            // Maximum of the non-null matched values, or null. Example: 7, null
                            // and 2 give 7.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                double? objresult = null;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];
                                        if (inr != null)
                                        {
                                            if (objresult == null)
                                                objresult = inr;
                                            else
                                            {
                                                if (inr > objresult && (inr != null && objresult != null))
                                                    objresult = inr;
                                            }
                                        }
                                    }
                                }

                                objdr1[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row takes the largest non-null value of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    double? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double? inr = dble5[col1uniqineq];
                                        if (inr != null)
                                        {
                                            if (objresult == null)
                                                objresult = inr;
                                            else
                                            {
                                                if (inr > objresult && (inr != null && objresult != null))
                                                    objresult = inr;
                                            }
                                        }
                                    }

                                    objdr1[new1int] = objresult;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AevB8b3j)
                        {
                            // Counts the non-null matched values, zeros included; a left row with
                            // no match gets 0.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                int boolA = 0;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];

                                        if (inr != null)
                                            boolA++;
                                    }
                                }
                                objdr1[new1int] = boolA;
                                new1int++;
                            }
                            // Each appended row counts the non-null values of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    int boolA = 0;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double? inr = dble5[col1uniqineq];
                                        if (inr != null)
                                            boolA++;
                                    }
                                    objdr1[new1int] = boolA;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AexzzY)
                        {
                            // Computes the same non-null count as the branch above.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                int boolA = 0;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];

                                        if (inr != null)
                                            boolA++;
                                    }
                                }
                                objdr1[new1int] = boolA;
                                new1int++;
                            }
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    int boolA = 0;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double? inr = dble5[col1uniqineq];
                                        if (inr != null)
                                            boolA++;
                                    }
                                    objdr1[new1int] = boolA;
                                    new1int++;
                                }
                            }
                        }
                        else if (numberPriority == ePriority.AexvkZ)
                        {
                            // Counts the distinct non-null matched values. Example: 4, 4, null and
                            // 5 give 2.
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                List<double?> ux7 = new List<double?> { 0 };
                                ux7.Remove(0);
                                double boolA = 0;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        double? inr = dble5[inwhile];

                                        if (inr != null && !(ux7.Contains(inr)))
                                        {
                                            boolA++;
                                            ux7.Add(inr);
                                        }
                                    }
                                }
                                objdr1[new1int] = boolA;
                                new1int++;
                            }
                            // Each appended row counts the distinct non-null values of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    List<double?> ux7 = new List<double?> { 0 };
                                    ux7.Remove(0);
                                    double boolA = 0;
                                    List<int> val1 = new2.Value;
                                    foreach (int col1uniqineq in val1)
                                    {
                                        double? inr = dble5[col1uniqineq];

                                        if (inr != null && !(ux7.Contains(inr)))
                                        {
                                            boolA++;
                                            ux7.Add(inr);
                                        }
                                    }

                                    objdr1[new1int] = boolA;
                                    new1int++;
                                }
                            }
                        }

                        // Runs after every number rule and uses the right column's label.
                        resultTable.addColumn(objdr1, rightTable.GetColumnLabel(k1));
                    }

                    //datetime
                    else if (col1Type == 3)
                    {
                        // Dates are read with GetDateColumn directly, since only date columns
                        // reach this branch.
                        DateTime?[] day5 = rightTable.GetDateColumn(k1);
                        int new1int = 0;
                        // Value of the first matched right row, even when it is null, because the
                        // loop breaks after one element.
                        if (datePriority == ePriority.Aex8z5z6w)
                        {
                            DateTime?[] objday5 = new DateTime?[klx1];
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                DateTime? objresult = null;

                                if (matchedRows.TryGetValue(iii, out List<int> uq))
                                {
                                    foreach (int inwhile in uq)
                                    {
                                        if (objresult == null)
                                        {
                                            objresult = day5[inwhile];
                                            break;
                                        }
                                    }
                                }

                                objday5[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row takes its group head's date.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    DateTime? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int cwas in val1)
                                    {
                                        if (objresult == null)
                                        {
                                            objresult = day5[cwas];
                                            break;
                                        }
                                    }
                                    objday5[new1int] = objresult;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objday5, rightTable.GetColumnLabel(k1));
                        }
                        else if (datePriority == ePriority.Aexj8k7y)
                        {
                            // Last non-null matched date, else null.
                            DateTime?[] objday5 = new DateTime?[klx1];
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                DateTime? objresult = null;

                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        if (day5[inwhile] != null)
                                        {
                                            objresult = day5[inwhile];
                                        }
                                    }
                                }

                                objday5[new1int] = objresult;
                                new1int++;
                            }
                            // Each appended row takes the last non-null date of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    DateTime? objresult = null;

                                    List<int> val1 = new2.Value;
                                    foreach (int new3 in val1)
                                    {
                                        if (day5[new3] != null)
                                        {
                                            objresult = day5[new3];
                                        }
                                    }
                                    objday5[new1int] = objresult;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objday5, rightTable.GetColumnLabel(k1));
                        }
                        else if (datePriority == ePriority.AeK7vBK)
                        {
                            // Earliest non-null matched date, compared by ticks, else null.
                            DateTime?[] objday5 = new DateTime?[klx1];
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                DateTime? objresult = null;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        DateTime? s7q = day5[inwhile];
                                        if (s7q != null)
                                        {
                                            if (objresult != null)
                                            {
                                                if (s7q.Value < objresult)
                                                    objresult = s7q;
                                            }
                                            else
                                            {
                                                objresult = s7q;
                                            }
                                        }
                                    }
                                }

                                objday5[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row takes the earliest non-null date of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    DateTime? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int new3 in val1)
                                    {
                                        DateTime? s7q = day5[new3];
                                        if (s7q != null)
                                        {
                                            if (objresult != null)
                                            {
                                                if (s7q.Value < objresult)
                                                    objresult = s7q;
                                            }
                                            else
                                            {
                                                objresult = s7q;
                                            }
                                        }
                                    }
                                    objday5[new1int] = objresult;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objday5, rightTable.GetColumnLabel(k1));
                        }
                        else if (datePriority == ePriority.Ae7vXj3g)
                        {
                            // Latest non-null matched date, else null.
                            DateTime?[] objday5 = new DateTime?[klx1];
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                DateTime? objresult = null;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        DateTime? s7q = day5[inwhile];
                                        if (s7q != null)
                                        {
                                            if (objresult != null)
                                            {
                                                if (s7q.Value > objresult)
                                                    objresult = s7q;
                                            }
                                            else
                                            {
                                                objresult = s7q;
                                            }
                                        }
                                    }
                                }

                                objday5[new1int] = objresult;
                                new1int++;
                            }

                            // Each appended row takes the latest non-null date of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    DateTime? objresult = null;
                                    List<int> val1 = new2.Value;
                                    foreach (int new3 in val1)
                                    {
                                        DateTime? s7q = day5[new3];
                                        if (s7q != null)
                                        {
                                            if (objresult != null)
                                            {
                                                if (s7q.Value > objresult)
                                                    objresult = s7q;
                                            }
                                            else
                                            {
                                                objresult = s7q;
                                            }
                                        }
                                    }
                                    objday5[new1int] = objresult;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objday5, rightTable.GetColumnLabel(k1));
                        }
                        else if (datePriority == ePriority.AevB8b3j)
                        {
                            // Counts the non-null matched dates into a number column; a left row
                            // with no match gets 0.
                            double?[] objday5 = new double?[klx1];
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                int objresult1 = 0;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        DateTime? s7q = day5[inwhile];
                                        if (s7q != null)
                                        {
                                            objresult1++;
                                        }
                                    }
                                }

                                objday5[new1int] = objresult1;
                                new1int++;
                            }

                            // Each appended row counts the non-null dates of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    int objresult1 = 0;
                                    List<int> val1 = new2.Value;
                                    foreach (int new3 in val1)
                                    {
                                        DateTime? s7q = day5[new3];
                                        if (s7q != null)
                                        {
                                            objresult1++;
                                        }
                                    }
                                    objday5[new1int] = objresult1;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objday5, rightTable.GetColumnLabel(k1));
                        }
                        else if (datePriority == ePriority.AexzzY)
                        {
                            // Computes the same non-null date count as the branch above.
                            double?[] objday5 = new double?[klx1];
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                int objresult1 = 0;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        DateTime? s7q = day5[inwhile];
                                        if (s7q != null)
                                        {
                                            objresult1++;
                                        }
                                    }
                                }

                                objday5[new1int] = objresult1;
                                new1int++;
                            }

                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    int objresult1 = 0;
                                    List<int> val1 = new2.Value;
                                    foreach (int new3 in val1)
                                    {
                                        DateTime? s7q = day5[new3];
                                        if (s7q != null)
                                        {
                                            objresult1++;
                                        }
                                    }
                                    objday5[new1int] = objresult1;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objday5, rightTable.GetColumnLabel(k1));
                        }
                        else if (datePriority == ePriority.AexvkZ)
                        {
                            // Counts the distinct non-null matched dates; equal ticks count once.
                            double?[] objday5 = new double?[klx1];
                            for (int iii = 0; iii < RowCount; iii++)
                            {
                                // The list is created holding null and emptied at once, so it
                                // starts empty.
                                List<DateTime?> ux8 = new List<DateTime?> { null };
                                ux8.Remove(null);
                                double objresult1 = 0;
                                if (matchedRows.TryGetValue(iii, out List<int> u71))
                                {
                                    foreach (int inwhile in u71)
                                    {
                                        DateTime? s9 = day5[inwhile];
                                        if (s9 != null && !(ux8.Contains(s9)))
                                        {
                                            objresult1++;
                                            ux8.Add(s9);
                                        }
                                    }
                                }

                                objday5[new1int] = objresult1;
                                new1int++;
                            }

                            // Each appended row counts the distinct non-null dates of its group.
                            if (addRightOnlyRows)
                            {
                                foreach (var new2 in rightOnlyRows)
                                {
                                    List<DateTime?> ux8 = new List<DateTime?> { null };
                                    ux8.Remove(null);
                                    double objresult1 = 0;
                                    List<int> val1 = new2.Value;
                                    foreach (int new3 in val1)
                                    {
                                        DateTime? s9 = day5[new3];
                                        if (s9 != null && !(ux8.Contains(s9)))
                                        {
                                            objresult1++;
                                            ux8.Add(s9);
                                        }
                                    }
                                    objday5[new1int] = objresult1;
                                    new1int++;
                                }
                            }
                            resultTable.addColumn(objday5, rightTable.GetColumnLabel(k1));
                        }
                    }
                    else
                    {
                        // A right column of any other type is appended as an empty column under
                        // its label.
                        resultTable.AddEmptyColumn(rightTable.GetColumnLabel(k1));
                    }
                    // Checked after each appended right column; columns added so far remain.
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }
                }
            }

            // null marks a finished join, and the cancellation paths return a non-null value
            // instead.
            return null;
        }

        // One key cell as compared by the join: text after NormalizeKeyText, numbers and dates as they are,
        // null for an empty cell (empty text included) or a key column the table does not have.
        private static object JoinKeyValue(aeTable table, int column, int row, bool ignoreCase, bool ignoreSpaces)
        {
            // -1 marks a key column the table lacks. Every row then reads as null, which equals
            // any other null key.
            if (column < 0) return null;
            int type = table.GetColumnType(column);
            // Text is normalized with the same options as the row hashes, so keys that compare
            // equal also hashed alike. A row past the end of the array, or an empty string, reads
            // as null.
            if (type == 1) { string[] texts = table.GetTextColumn(column); return row < texts.Length && !string.IsNullOrEmpty(texts[row]) ? table.NormalizeKeyText(texts[row], ignoreCase, ignoreSpaces) : null; }
            // The double? is boxed either as a double or as null, so object.Equals compares the
            // numeric values and treats two nulls as equal.
            if (type == 2) { double?[] numbers = table.GetNumberColumn(column); return row < numbers.Length ? numbers[row] : null; }
            // Dates box the same way, so equality is on ticks and two null cells match.
            if (type == 3) { DateTime?[] dates = table.GetDateColumn(column); return row < dates.Length ? dates[row] : null; }
            // Any other type code yields null for every row.
            return null;
        }

        /// <summary>
        /// Returns true when every key position reads equal on both rows, comparing column
        /// leftColumns[k] of left with column rightColumns[k] of right. The two arrays must have
        /// the same length and key order. Values of different kinds never match, so text "5" and
        /// number 5 differ, while two null keys match. With no key positions it returns true.
        /// </summary>
        private static bool JoinKeysEqual(aeTable left, int[] leftColumns, int leftRow, aeTable right, int[] rightColumns, int rightRow, bool ignoreCase, bool ignoreSpaces)
        {
            // Stops at the first unequal key, so a comparison reads between one and all key
            // positions. Each JoinKeyValue call looks the column up again through the table's
            // accessors.
            for (int k = 0; k < leftColumns.Length; k++)
            {
                if (!object.Equals(JoinKeyValue(left, leftColumns[k], leftRow, ignoreCase, ignoreSpaces), JoinKeyValue(right, rightColumns[k], rightRow, ignoreCase, ignoreSpaces))) return false;
            }
            return true;
        }
    }
}
