/*
 * Appends the rows of a second table to the table stored under CacheKey in Entries, then stores
 * the combined table back under that key. The second table comes from a worksheet or from another
 * Entries item, picked by two variables. Each column is matched by name and by a kind code: 1
 * holds strings, 2 nullable doubles, 3 nullable dates, and 0 takes the kind of its counterpart. A
 * null return means success, and a message string means the merge did not happen.
 */
using System;
namespace PririTia
{
    partial class ConfigParser
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string LoadRecord(string source)
        {
            // Both names are read by message keys; which one is used is settled by the checks
            // below.
            string cacheName = GetVariableAsString(AnalyticsPanel.Messages[77]);
            string sheetName = GetVariableAsString(AnalyticsPanel.Messages[78]);
            ColumnParser incoming = null;
            // A non-empty sheet name wins, and the cache name is only consulted when the sheet
            // name is empty; when both are empty, incoming stays null and the null check below
            // returns its message.
            if (!IsNullOrEmptyText(sheetName))
            {
                incoming = FindWorksheet(sheetName);
            }
            else if (!IsNullOrEmptyText(cacheName))
            {
                // An unknown cache name returns its own message before any merging, so Entries is
                // left untouched.
                if (!Entries.ContainsKey(cacheName))
                {
                    return AnalyticsPanel.Messages[79];
                }
                incoming = Entries[cacheName];
            }
            // This also catches FindWorksheet yielding null, so the merge below can assume
            // incoming exists.
            if (incoming == null)
            {
                return AnalyticsPanel.Messages[80];
            }

            // Indexing requires that Entries already holds CacheKey; nothing above checks this.
            ColumnParser existing = Entries[CacheKey];
            ColumnParser merged = new ColumnParser();
            // Incoming rows go after existing rows in every output array: with 3 existing and 2
            // incoming rows, totalRows is 5, existing values fill slots 0 to 2 and incoming values
            // fill 3 and 4. A column found on only one side leaves the other side's slots null.
            int totalRows = GetRowCount(existing) + GetRowCount(incoming);
            int existingColumns = GetColumnCount(existing);
            int incomingColumns = GetColumnCount(incoming);
            int existingRows = GetRowCount(existing);
            int incomingRows = GetRowCount(incoming);

            // Each existing column is emitted in its original order, extended with rows from the
            // incoming column that has the same name and the same kind.
            for (int column = 0; column < existingColumns; column++)
            {
                // Here the column index serves as the key for the kind code, the name and the
                // values alike.
                int kind = GetIntCell(existing, column);
                string name = (string)GetCell(existing, column);
                if (kind == 1)
                {
                    string[] existingValues = (string[])GetRow(existing, column);
                    string[] values = new string[totalRows];
                    // Copying the existing rows first fixes them in the leading slots, whatever
                    // the incoming side holds.
                    for (int i = 0; i < existingRows; i++)
                    {
                        values[i] = existingValues[i];
                    }
                    // Incoming columns are found by scanning the keys of CopyColumnNames. When a
                    // name matches but the kind differs, nothing is copied here, and the second
                    // loop adds that column on its own. When several incoming columns match, each
                    // one writes the same slots in turn, so the last match wins.
                    foreach (int key in incoming.CopyColumnNames().Keys)
                    {
                        if (!AreStringsEqual(name, GetCell(incoming, key)) || GetIntCell(incoming, key) != 1)
                        {
                            continue;
                        }
                        string[] incomingValues = (string[])GetRow(incoming, key);
                        for (int i = 0; i < incomingRows; i++)
                        {
                            values[i + existingRows] = incomingValues[i];
                        }
                    }
                    // The merged table receives the column under the existing name, even if no
                    // incoming column matched.
                    AddStringColumn(merged, values, name);
                }
                else if (kind == 2)
                {
                    Nullable<double>[] existingValues = (Nullable<double>[])GetColumnValues(existing, column);
                    Nullable<double>[] values = new Nullable<double>[totalRows];
                    for (int i = 0; i < existingRows; i++)
                    {
                        values[i] = existingValues[i];
                    }
                    foreach (int key in incoming.CopyColumnNames().Keys)
                    {
                        if (!AreStringsEqual(name, GetCell(incoming, key)) || GetIntCell(incoming, key) != 2)
                        {
                            continue;
                        }
                        Nullable<double>[] incomingValues = (Nullable<double>[])GetColumnValues(incoming, key);
                        for (int i = 0; i < incomingRows; i++)
                        {
                            values[i + existingRows] = incomingValues[i];
                        }
                    }
                    AddDoubleColumn(merged, values, name);
                }
                else if (kind == 3)
                {
                    // Date columns are read through GetValueAt, just as strings use GetRow and
                    // doubles use GetColumnValues; the cast must fit the kind code.
                    Nullable<DateTime>[] existingValues = (Nullable<DateTime>[])GetValueAt(existing, column);
                    Nullable<DateTime>[] values = new Nullable<DateTime>[totalRows];
                    for (int i = 0; i < existingRows; i++)
                    {
                        values[i] = existingValues[i];
                    }
                    foreach (int key in incoming.CopyColumnNames().Keys)
                    {
                        if (!AreStringsEqual(name, GetCell(incoming, key)) || GetIntCell(incoming, key) != 3)
                        {
                            continue;
                        }
                        Nullable<DateTime>[] incomingValues = (Nullable<DateTime>[])GetValueAt(incoming, key);
                        for (int i = 0; i < incomingRows; i++)
                        {
                            values[i + existingRows] = incomingValues[i];
                        }
                    }
                    AddDateColumn(merged, values, name);
                }
                else if (kind == 0)
                {
                    // An existing column of kind 0 has no values of its own to copy. It takes its
                    // kind and data from every incoming column of the same name, leaving the
                    // existing-row slots null. With no such column, it is left out of the merged
                    // table.
                    foreach (int key in incoming.CopyColumnNames().Keys)
                    {
                        if (!AreStringsEqual(name, GetCell(incoming, key)))
                        {
                            continue;
                        }
                        int incomingKind = GetIntCell(incoming, key);
                        if (incomingKind == 1)
                        {
                            string[] values = new string[totalRows];
                            string[] incomingValues = (string[])GetRow(incoming, key);
                            for (int i = 0; i < incomingRows; i++)
                            {
                                values[i + existingRows] = incomingValues[i];
                            }
                            AddStringColumn(merged, values, name);
                        }
                        else if (incomingKind == 2)
                        {
                            Nullable<double>[] values = new Nullable<double>[totalRows];
                            Nullable<double>[] incomingValues = (Nullable<double>[])GetColumnValues(incoming, key);
                            for (int i = 0; i < incomingRows; i++)
                            {
                                values[i + existingRows] = incomingValues[i];
                            }
                            AddDoubleColumn(merged, values, name);
                        }
                        else if (incomingKind == 3)
                        {
                            Nullable<DateTime>[] values = new Nullable<DateTime>[totalRows];
                            Nullable<DateTime>[] incomingValues = (Nullable<DateTime>[])GetValueAt(incoming, key);
                            for (int i = 0; i < incomingRows; i++)
                            {
                                values[i + existingRows] = incomingValues[i];
                            }
                            AddDateColumn(merged, values, name);
                        }
                    }
                }
            }

            // The second pass adds only the incoming columns that the first pass did not already
            // merge.
            for (int column = 0; column < incomingColumns; column++)
            {
                int kind = GetIntCell(incoming, column);
                string name = (string)GetCell(incoming, column);
                if (kind == 1)
                {
                    // A match means the first pass already produced this column, either by
                    // appending to an existing column of the same kind or through an existing
                    // kind-0 column.
                    bool found = false;
                    foreach (int key in existing.CopyColumnNames().Keys)
                    {
                        if (!AreStringsEqual(GetCell(existing, key), name))
                        {
                            continue;
                        }
                        int existingKind = GetIntCell(existing, key);
                        if (existingKind == 1 || existingKind == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        continue;
                    }
                    // An existing column with this name but a different kind does not count as a
                    // match, so AddStringColumn is called again under that name, with only the
                    // incoming slots filled.
                    string[] values = new string[totalRows];
                    string[] incomingValues = (string[])GetRow(incoming, column);
                    for (int i = 0; i < incomingRows; i++)
                    {
                        values[i + existingRows] = incomingValues[i];
                    }
                    AddStringColumn(merged, values, name);
                }
                else if (kind == 2)
                {
                    bool found = false;
                    foreach (int key in existing.CopyColumnNames().Keys)
                    {
                        if (!AreStringsEqual(GetCell(existing, key), name))
                        {
                            continue;
                        }
                        int existingKind = GetIntCell(existing, key);
                        if (existingKind == 2 || existingKind == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        continue;
                    }
                    // The same rule as for strings applies, keyed on kind 2: a same-named existing
                    // column of another kind still leads to this AddDoubleColumn call.
                    Nullable<double>[] values = new Nullable<double>[totalRows];
                    Nullable<double>[] incomingValues = (Nullable<double>[])GetColumnValues(incoming, column);
                    for (int i = 0; i < incomingRows; i++)
                    {
                        values[i + existingRows] = incomingValues[i];
                    }
                    AddDoubleColumn(merged, values, name);
                }
                else if (kind == 3)
                {
                    bool found = false;
                    foreach (int key in existing.CopyColumnNames().Keys)
                    {
                        if (!AreStringsEqual(GetCell(existing, key), name))
                        {
                            continue;
                        }
                        int existingKind = GetIntCell(existing, key);
                        if (existingKind == 3 || existingKind == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        continue;
                    }
                    // The date branch mirrors the string and double branches, keyed on kind 3.
                    Nullable<DateTime>[] values = new Nullable<DateTime>[totalRows];
                    Nullable<DateTime>[] incomingValues = (Nullable<DateTime>[])GetValueAt(incoming, column);
                    for (int i = 0; i < incomingRows; i++)
                    {
                        values[i + existingRows] = incomingValues[i];
                    }
                    AddDateColumn(merged, values, name);
                }
                else if (kind == 0)
                {
                    // An incoming kind-0 column counts as matched by any existing column of the
                    // same name, whatever its kind.
                    bool found = false;
                    foreach (int key in existing.CopyColumnNames().Keys)
                    {
                        if (AreStringsEqual(GetCell(existing, key), name))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // No columns are created for an unmatched kind-0 name; instead the name is
                        // passed to RemoveColumnByName on the merged table.
                        RemoveColumnByName(merged, name);
                    }
                }
            }

            // The merged table replaces the old entry only once both passes have run, so an early
            // return above leaves Entries unchanged.
            Entries[CacheKey] = merged;
            return null;
        }
    }
}
