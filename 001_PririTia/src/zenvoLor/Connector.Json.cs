/*
 * Flattens parsed JSON into a table of columns, and also reads single values or lists out of JSON
 * text and filters a DataFrame by text. FlattenJson walks a value recursively. It gives each JSON
 * path a column index in columnNames and gathers the current record's values in rowValues under
 * those indexes. When a record that is not a nested object is finished, it is appended as one or
 * more rows to textColumns and numberColumns, with null padding so every column keeps the same
 * length. Arrays named in Instance.actionFields become either one row per entry or one column per
 * action type, depending on expandRows; other arrays become one record per element. The static
 * Instance must be assigned before FlattenJson meets an object, because the SkippedFields,
 * actionFields and label cache it reads are all taken from it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Linq;
using ExcelDna.Integration;
using System.Web;

namespace PririTia.zenvoLor
{
    internal partial class Connector
    {

        bool hasPendingRow = false;
        /// <summary>
        /// Cache of AutoName labels used to rename action types in expanded mode. FlattenJson fills
        /// it from GetFieldTitles on first use, and again whenever it is null or empty, so an empty
        /// result is fetched again for each entry that needs it.
        /// </summary>
        private AutoName[] labelEntries;
        /// <summary>
        /// Shared instance read by the static FlattenJson for SkippedFields, actionFields and
        /// labelEntries. FlattenJson dereferences it as soon as it reaches an object, so it has to
        /// be set before any object input is flattened.
        /// </summary>
        internal static Connector Instance;
        /// <summary>
        /// Recursively adds one JSON value to the running table. columnNames maps a dense index
        /// 0..Count-1 to a path name and is shared by every call. rowValues holds the current
        /// record's values by that index: a scalar, or a List&lt;object&gt; when the record spans
        /// several rows. textColumns and numberColumns are the output columns under the same
        /// indexes. nested is true only for child objects, whose fields join the parent's record;
        /// with nested false the record is written out at the end. hasRow says whether rowValues
        /// holds content that is not yet written.
        /// </summary>
        private static void FlattenJson(object o, ref Dictionary<int, object> rowValues,
                                    ref Dictionary<int, string> columnNames, ref bool hasRow,
                                    ref Dictionary<int, List<string>> textColumns, ref Dictionary<int, List<double?>> numberColumns,
                                    string prefix, bool nested, bool expandRows)
        {
            // path starts as the prefix. For objects it gains raldaDex.g[59], so child keys are
            // joined as prefix, g[59], key, while a root object with an empty prefix uses bare
            // keys.
            string path = prefix;
            if (o == null)
            {
                string columnName = path;
                // Linear search for a column with this name. On a miss, columnIndex stays at Count
                // and the name is registered there, which keeps the indexes contiguous from 0.
                // Every column lookup in this method follows the same pattern.
                int columnIndex = columnNames.Count;
                for (int id = 0; id < columnNames.Count; id++)
                {
                    if (columnName == columnNames[id])
                    {
                        columnIndex = id;
                        break;
                    }
                }
                if (columnIndex == columnNames.Count)
                {
                    columnNames.Add(columnIndex, columnName);
                }
                // A null is still recorded and marks the record as having content. At write-out, a
                // null value and a missing value are treated alike and become an empty cell.
                rowValues.Add(columnIndex, null);
                hasRow = true;
            }
            else if (o.GetType() == typeof(string) ||
                      o.GetType() == typeof(double) ||
                      o.GetType() == typeof(bool))
            {
                // A bare scalar, reached as an array element or as the root, is stored under the
                // path itself with no key appended. Only string, double and bool count as scalars;
                // a value of any other type adds no column and goes straight to the write-out
                // step.
                string columnName = path;
                int columnIndex = columnNames.Count;
                for (int id = 0; id < columnNames.Count; id++)
                {
                    if (columnName == columnNames[id])
                    {
                        columnIndex = id;
                        break;
                    }
                }
                if (columnIndex == columnNames.Count)
                {
                    columnNames.Add(columnIndex, columnName);
                }
                // Scalars keep their JSON type in the record; that type later decides whether the
                // cell goes to a text column or a number column.
                rowValues.Add(columnIndex, o);
                hasRow = true;
            }
            else if (o.GetType() == typeof(JsonObjectMap<string, object>))
            {
                if (!string.IsNullOrEmpty(prefix))
                {
                    path = prefix + raldaDex.g[59];
                }
                // An object is handled in three passes over its keys. The order matters because it
                // fixes both the column indexes and what the array elements inherit.
                JsonObjectMap<string, object> dict = o as JsonObjectMap<string, object>;
                // First pass: nulls and scalars of this object go into the current record before
                // any child is visited. Their columns therefore get lower indexes than nested
                // ones, and their values are already in the record copies that array elements
                // receive later.
                foreach (string key in dict.Keys)
                {
                    // Keys in Instance.SkippedFields are ignored in all three passes and at every
                    // depth, so neither they nor anything beneath them produces a column.
                    if (!Instance.SkippedFields.Contains(key))
                    {
                        if (dict[key] == null)
                        {
                            string columnName = path + key;
                            int columnIndex = columnNames.Count;
                            for (int id = 0; id < columnNames.Count; id++)
                            {
                                if (columnName == columnNames[id])
                                {
                                    columnIndex = id;
                                    break;
                                }
                            }
                            if (columnIndex == columnNames.Count)
                            {
                                columnNames.Add(columnIndex, columnName);
                            }
                            rowValues.Add(columnIndex, null);
                            hasRow = true;
                        }
                        else if (dict[key].GetType() == typeof(string) ||
                                  dict[key].GetType() == typeof(double) ||
                                  dict[key].GetType() == typeof(bool))
                        {
                            // The column name is the object path plus the key. For example, a key
                            // b inside a child a of the root becomes a, raldaDex.g[59], b.
                            string columnName = path + key;
                            int columnIndex = columnNames.Count;
                            for (int id = 0; id < columnNames.Count; id++)
                            {
                                if (columnName == columnNames[id])
                                {
                                    columnIndex = id;
                                    break;
                                }
                            }
                            if (columnIndex == columnNames.Count)
                            {
                                columnNames.Add(columnIndex, columnName);
                            }
                            rowValues.Add(columnIndex, dict[key]);
                            hasRow = true;
                        }
                    }
                }
                // Second pass: child objects are flattened with nested set to true. Their fields
                // are added to this same record under path+key, and the child writes out no rows
                // of its own.
                foreach (string key in dict.Keys)
                {
                    if (!Instance.SkippedFields.Contains(key))
                    {
                        if (dict[key] != null)
                        {
                            if (dict[key].GetType() == typeof(JsonObjectMap<string, object>))
                            {
                                // The child's prefix is path+key. For {a:{b:{c:1}}}, the value 1
                                // ends up in the column a, g[59], b, g[59], c.
                                FlattenJson(dict[key], ref rowValues,
                                                ref columnNames, ref hasRow,
                                                ref textColumns, ref numberColumns,
                                                path + key, true, expandRows);
                            }
                        }
                    }
                }
                // Third pass: arrays. They come last so that every scalar of this object,
                // including those from nested objects, is already in rowValues when elements are
                // copied or action entries are spread over rows.
                foreach (string key in dict.Keys)
                {
                    if (!Instance.SkippedFields.Contains(key))
                    {
                        if (dict[key] != null)
                        {
                            if (dict[key].GetType() == typeof(ArrayList))
                            {
                                ArrayList items = (ArrayList)dict[key];
                                // Arrays named in Instance.actionFields hold action entries. Each
                                // object entry is split into a value (key raldaDex.g[206]), a type
                                // (key raldaDex.g[3474]), one attribution key from eight possible
                                // names, and the remaining fields. Null entries and entries that
                                // are not objects are skipped.
                                if (Instance.actionFields.Contains(key))
                                {
                                    foreach (object ox in items)
                                    {
                                        // In grouped mode, entries without an attribution field keep
                                        // rowIndex 0, so their values land on the first breakdown row.
                                        int rowIndex = 0;
                                        if (ox != null)
                                        {
                                            if (ox.GetType() == typeof(JsonObjectMap<string, object>))
                                            {
                                                JsonObjectMap<string, object> entry = (JsonObjectMap<string, object>)ox;
                                                string actionType = null;
                                                string attributionValue = null;
                                                string attributionKey = null;
                                                object value = null;
                                                Dictionary<string, object> otherFields = new Dictionary<string, object>();
                                                // If an entry carries more than one of the eight
                                                // attribution keys, the last one met while
                                                // enumerating its keys wins, and the earlier ones
                                                // are dropped rather than kept as other fields.
                                                foreach (string entryKey in entry.Keys)
                                                {
                                                    if (entryKey == raldaDex.g[206])
                                                    {
                                                        value = entry[entryKey];
                                                    }
                                                    else if (entryKey == raldaDex.g[3474])
                                                    {
                                                        actionType = entry[entryKey].ToString();
                                                    }
                                                    else if (entryKey == raldaDex.g[3475] ||
                                                            entryKey == raldaDex.g[3476] ||
                                                            entryKey == raldaDex.g[3477] ||
                                                            entryKey == raldaDex.g[3478] ||
                                                            entryKey == raldaDex.g[3479] ||
                                                            entryKey == raldaDex.g[3480] ||
                                                            entryKey == raldaDex.g[3481] ||
                                                            entryKey == raldaDex.g[3482])
                                                    {
                                                        // ToString turns the type and attribution into text,
                                                        // so a numeric attribution is compared and stored as
                                                        // a string.
                                                        attributionValue = entry[entryKey].ToString();
                                                        attributionKey = entryKey;
                                                    }
                                                    else
                                                    {
                                                        otherFields.Add(entryKey, entry[entryKey]);
                                                    }
                                                }

                                                // Expanded mode builds long-format rows. Each entry
                                                // gets its own row index: its attribution goes in a
                                                // column per attribution key, its type in the shared
                                                // column raldaDex.g[3332] and its value in the
                                                // shared column raldaDex.g[3418].
                                                if (expandRows)
                                                {
                                                    if (!string.IsNullOrEmpty(attributionKey))
                                                    {
                                                        // The attribution column name joins path, key, g[59]
                                                        // and the attribution key, so each attribution key
                                                        // of each array has its own column.
                                                        string columnName = path + key + raldaDex.g[59] + attributionKey;
                                                        int columnIndex = columnNames.Count;
                                                        for (int id = 0; id < columnNames.Count; id++)
                                                        {
                                                            if (columnName == columnNames[id])
                                                            {
                                                                columnIndex = id;
                                                                break;
                                                            }
                                                        }
                                                        if (columnIndex == columnNames.Count)
                                                        {
                                                            columnNames.Add(columnIndex, columnName);
                                                        }
                                                        // When the attribution column already holds a list,
                                                        // the value is appended and the entry takes the last
                                                        // index. For example, attributions A then B give [A,
                                                        // B], so the second entry is on row 1.
                                                        if (rowValues.ContainsKey(columnIndex) && rowValues[columnIndex].GetType() == typeof(List<object>))
                                                        {
                                                            // column exists
                                                            List<object> column = (List<object>)rowValues[columnIndex];
                                                            column.Add(attributionValue);
                                                            rowValues[columnIndex] = column;
                                                            rowIndex = column.Count - 1;
                                                        }
                                                        else
                                                        {
                                                            // column doesn't exist: it starts below the rows that
                                                            // earlier breakdowns wrote into the shared type and
                                                            // value columns, so their values are not overwritten.
                                                            int rowsWritten = rowValues.Values.OfType<List<object>>().Select(list => list.Count).DefaultIfEmpty().Max();
                                                            List<object> newColumn = new List<object>(new object[rowsWritten]) { attributionValue };
                                                            rowValues.Add(columnIndex, newColumn);
                                                            rowIndex = rowsWritten;
                                                        }
                                                        hasRow = true;
                                                    }
                                                    else
                                                    {
                                                        // An entry without an attribution field takes the next
                                                        // free row of the type column.
                                                        foreach (int id in columnNames.Keys)
                                                        {
                                                            // The type column is found by its fixed name. If it
                                                            // has no list yet, rowIndex stays 0. For example,
                                                            // after two entries the type list is [t1, t2], so
                                                            // this entry lands on row 2.
                                                            if (columnNames[id] == raldaDex.g[3332] && rowValues.ContainsKey(id) && rowValues[id] is List<object> typeList)
                                                            {
                                                                rowIndex = typeList.Count;
                                                            }
                                                        }
                                                    }
                                                    // Type and value are written only when both are
                                                    // present. An entry that has an attribution but
                                                    // lacks either one still keeps its attribution cell,
                                                    // and its type and value cells on that row stay
                                                    // empty.
                                                    if (! string.IsNullOrEmpty(actionType) && value != null)
                                                    {
                                                        if (Instance.labelEntries == null || Instance.labelEntries.Length == 0)
                                                        {
                                                            // The label list is fetched lazily and reused by
                                                            // every later entry, and by later records too, as
                                                            // long as it is not empty.
                                                            Instance.labelEntries = Instance.GetFieldTitles();
                                                        }
                                                        foreach (AutoName label in Instance.labelEntries)
                                                        {
                                                            // The type is replaced by the Title of the first
                                                            // label whose ApiName equals raldaDex.g[3451]
                                                            // followed by the type; with no match the raw type
                                                            // is kept. The renamed type also names the
                                                            // extra-field columns written further down.
                                                            if (label.ApiName == raldaDex.g[3451] + actionType)
                                                            {
                                                                actionType = label.Title;
                                                                break;
                                                            }
                                                        }
                                                        {
                                                            // The type column has a fixed name with no path or
                                                            // key prefix, so action entries from different
                                                            // arrays and depths share one type column and one
                                                            // value column.
                                                            string typeColumn = raldaDex.g[3332];
                                                            {
                                                                int columnIndex = columnNames.Count;
                                                                for (int id = 0; id < columnNames.Count; id++)
                                                                {
                                                                    if (typeColumn == columnNames[id])
                                                                    {
                                                                        columnIndex = id;
                                                                        break;
                                                                    }
                                                                }
                                                                if (columnIndex == columnNames.Count)
                                                                {
                                                                    columnNames.Add(columnIndex, typeColumn);
                                                                }
                                                                if (rowValues.ContainsKey(columnIndex) && rowValues[columnIndex].GetType() == typeof(List<object>))
                                                                {
                                                                    List<object> typeValues = (List<object>)rowValues[columnIndex];
                                                                    // Pads with nulls until index rowIndex exists, then
                                                                    // overwrites that slot. For example, Count 2 and
                                                                    // rowIndex 4 adds three nulls to reach Count 5.
                                                                    while (typeValues.Count() - 1 < rowIndex)
                                                                    {
                                                                        typeValues.Add(null);
                                                                    }
                                                                    typeValues[rowIndex] = actionType;
                                                                    rowValues[columnIndex] = typeValues;
                                                                }
                                                                else
                                                                {
                                                                    // A new list is padded the same way. For rowIndex 0,
                                                                    // a single null is added and then replaced by the
                                                                    // type.
                                                                    List<object> newTypeValues = new List<object>();
                                                                    while (newTypeValues.Count - 1 < rowIndex)
                                                                    {
                                                                        newTypeValues.Add(null);
                                                                    }
                                                                    newTypeValues[rowIndex] = actionType;
                                                                    rowValues.Add(columnIndex, newTypeValues);
                                                                }
                                                                {
                                                                    // The value column is written at the same rowIndex
                                                                    // as the type column, so an entry's type and value
                                                                    // stay on one row.
                                                                    string valueColumn = raldaDex.g[3418];
                                                                    {
                                                                        int valueColumnIndex = columnNames.Count;
                                                                        for (int id = 0; id < columnNames.Count; id++)
                                                                        {
                                                                            if (valueColumn == columnNames[id])
                                                                            {
                                                                                valueColumnIndex = id;
                                                                                break;
                                                                            }
                                                                        }
                                                                        if (valueColumnIndex == columnNames.Count)
                                                                        {
                                                                            columnNames.Add(valueColumnIndex, valueColumn);
                                                                        }
                                                                        if (rowValues.ContainsKey(valueColumnIndex) && rowValues[valueColumnIndex].GetType() == typeof(List<object>))
                                                                        {
                                                                            List<object> values = (List<object>)rowValues[valueColumnIndex];
                                                                            while (values.Count() - 1 < rowIndex)
                                                                            {
                                                                                values.Add(null);
                                                                            }
                                                                            values[rowIndex] = value;
                                                                            rowValues[valueColumnIndex] = values;
                                                                        }
                                                                        else
                                                                        {
                                                                            List<object> newValues = new List<object>();
                                                                            while (newValues.Count() - 1 < rowIndex)
                                                                            {
                                                                                newValues.Add(null);
                                                                            }
                                                                            newValues[rowIndex] = value;
                                                                            rowValues.Add(valueColumnIndex, newValues);
                                                                        }
                                                                        hasRow = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Grouped mode gives one row per distinct
                                                    // attribution value and one column per action type.
                                                    // Entries that share an attribution value reuse its
                                                    // row, and entries without an attribution use row 0.
                                                    if (! string.IsNullOrEmpty(attributionKey))
                                                    {
                                                        string columnName = path + key + raldaDex.g[59] + attributionKey;
                                                        int columnIndex = columnNames.Count;
                                                        for (int id = 0; id < columnNames.Count; id++)
                                                        {
                                                            if (columnName == columnNames[id])
                                                            {
                                                                columnIndex = id;
                                                                break;
                                                            }
                                                        }
                                                        if (columnIndex == columnNames.Count)
                                                        {
                                                            columnNames.Add(columnIndex, columnName);
                                                        }
                                                        if (rowValues.ContainsKey(columnIndex) && rowValues[columnIndex].GetType() == typeof(List<object>))
                                                        {
                                                            // column exists
                                                            List<object> column = (List<object>)rowValues[columnIndex];
                                                            // A value already in the column reuses the index of
                                                            // its first occurrence. For example, column [x, y]
                                                            // with value y gives row 1, while value z is
                                                            // appended to give [x, y, z] and row 2.
                                                            if (column.Contains(attributionValue))
                                                            {
                                                                // value exists
                                                                for (int i = 0; i < column.Count; i++)
                                                                {
                                                                    if (column[i].ToString() == attributionValue)
                                                                    {
                                                                        rowIndex = i;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                column.Add(attributionValue);
                                                                rowValues[columnIndex] = column;
                                                                rowIndex = column.Count - 1;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // column doesn't exist
                                                            List<object> newColumn = new List<object> { attributionValue };
                                                            rowValues.Add(columnIndex, newColumn);
                                                            // The first attribution seen for this column opens
                                                            // row 0.
                                                            rowIndex = 0;
                                                        }
                                                        hasRow = true;
                                                    }
                                                    if (!string.IsNullOrEmpty(actionType) && value != null)
                                                    {
                                                        // The action column name joins path, key, g[59] and
                                                        // the raw type, so every distinct type gets its own
                                                        // column per array.
                                                        string columnName = path + key + raldaDex.g[59] + actionType;
                                                        int columnIndex = columnNames.Count;
                                                        for (int id = 0; id < columnNames.Count; id++)
                                                        {
                                                            if (columnName == columnNames[id])
                                                            {
                                                                columnIndex = id;
                                                                break;
                                                            }
                                                        }
                                                        if (columnIndex == columnNames.Count)
                                                        {
                                                            columnNames.Add(columnIndex, columnName);
                                                        }
                                                        if (rowValues.ContainsKey(columnIndex) && rowValues[columnIndex].GetType() == typeof(List<object>))
                                                        {
                                                            // column exists
                                                            List<object> column = (List<object>)rowValues[columnIndex];
                                                            // If the row already holds a value for this type,
                                                            // the two are summed when both parse as numbers, and
                                                            // the sum is stored as an invariant-culture string.
                                                            // For example, existing "2" and a new 3 give "5".
                                                            if (column.Count > rowIndex)
                                                            {
                                                                // If the existing cell does not parse, or is null,
                                                                // the new value replaces it. If the existing cell
                                                                // parses but the new value does not, the cell is
                                                                // left unchanged.
                                                                if (Double.TryParse(column[rowIndex]?.ToString(), out Double existing))
                                                                {
                                                                    if (Double.TryParse(value?.ToString(), out Double added))
                                                                    {
                                                                        column[rowIndex] = (existing + added).ToString(CultureInfo.InvariantCulture);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // if the existing value is not numeric or is null, just override it.
                                                                    column[rowIndex] = value;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // When the column is shorter than rowIndex, the rows
                                                                // in between are filled with null before the value
                                                                // is set.
                                                                while (column.Count() - 1 < rowIndex)
                                                                {
                                                                    column.Add(null);
                                                                }
                                                                column[rowIndex] = value;
                                                            }
                                                            rowValues[columnIndex] = column;
                                                        }
                                                        else
                                                        {
                                                            // column doesn't exist
                                                            List<object> newColumn = new List<object>();
                                                            // A new column is padded so that index rowIndex
                                                            // exists. For example, rowIndex 2 produces [null,
                                                            // null, value].
                                                            while (newColumn.Count() - 1 < rowIndex)
                                                            {
                                                                newColumn.Add(null);
                                                            }
                                                            newColumn[rowIndex] = value;
                                                            rowValues.Add(columnIndex, newColumn);
                                                        }
                                                        hasRow = true;
                                                    }
                                                }

                                                // Other columns will all be inserted as is.
                                                if (! string.IsNullOrEmpty(actionType) && value != null && otherFields.Count > 0) {
                                                    // Each remaining field of the entry gets its own
                                                    // column, named from path, key, the type (renamed in
                                                    // expanded mode) and the field name, and is placed
                                                    // on the entry's row. These fields are written only
                                                    // when the entry has both a type and a value.
                                                    foreach (string fieldKey in otherFields.Keys)
                                                    {
                                                        int columnIndex = columnNames.Count;
                                                        string otherColumn = path + key + raldaDex.g[59] + actionType + raldaDex.g[59] + fieldKey;
                                                        for (int id = 0; id < columnNames.Count; id++)
                                                        {
                                                            if (otherColumn == columnNames[id])
                                                            {
                                                                columnIndex = id;
                                                                break;
                                                            }
                                                        }
                                                        if (columnIndex == columnNames.Count)
                                                        {
                                                            columnNames.Add(columnIndex, otherColumn);
                                                        }
                                                        if (rowValues.ContainsKey(columnIndex) && rowValues[columnIndex].GetType() == typeof(List<object>))
                                                        {
                                                            // column exists
                                                            List<object> column = (List<object>)rowValues[columnIndex];
                                                            while (column.Count() - 1 < rowIndex)
                                                            {
                                                                column.Add(null);
                                                            }
                                                            // A later entry on the same row overwrites this
                                                            // field; only the action values themselves are
                                                            // summed.
                                                            column[rowIndex] = otherFields[fieldKey];
                                                            rowValues[columnIndex] = column;
                                                        }
                                                        else
                                                        {
                                                            // column doesn't exist
                                                            List<object> newColumn = new List<object>();
                                                            while (newColumn.Count() - 1 < rowIndex)
                                                            {
                                                                newColumn.Add(null);
                                                            }
                                                            newColumn[rowIndex] = otherFields[fieldKey];
                                                            rowValues.Add(columnIndex, newColumn);
                                                        }
                                                    }
                                                    hasRow = true;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The array under key raldaDex.g[3210] is handled separately.
                                    // From each object element only the field raldaDex.g[699] is
                                    // taken, and all such values are joined into the single
                                    // fixed-name column raldaDex.g[3360].
                                    if (key == raldaDex.g[3210]) {
                                        foreach (object ox in items)
                                        {
                                            if (ox != null)
                                            {
                                                if (ox.GetType() == typeof(JsonObjectMap<string, object>))
                                                {
                                                    JsonObjectMap<string, object> entry = (JsonObjectMap<string, object>)ox;
                                                    object fieldValue = null;
                                                    foreach (string entryKey in entry.Keys)
                                                    {
                                                        if (entryKey == raldaDex.g[699])
                                                        {
                                                            fieldValue = entry[entryKey];
                                                        }
                                                    }
                                                    if (fieldValue != null)
                                                    {
                                                        string columnName = raldaDex.g[3360];
                                                        int columnIndex = columnNames.Count;
                                                        for (int id = 0; id < columnNames.Count; id++)
                                                        {
                                                            if (columnName == columnNames[id])
                                                            {
                                                                columnIndex = id;
                                                                break;
                                                            }
                                                        }
                                                        if (columnIndex == columnNames.Count)
                                                        {
                                                            columnNames.Add(columnIndex, columnName);
                                                        }
                                                        if (rowValues.ContainsKey(columnIndex))
                                                        {
                                                            // A later value is appended to the text already in
                                                            // the record with raldaDex.g[219] between them, so
                                                            // the column stays a single cell on this row.
                                                            rowValues[columnIndex] = rowValues[columnIndex]?.ToString() + raldaDex.g[219] + ((fieldValue != null) ? fieldValue.ToString() : null);
                                                        }
                                                        else
                                                        {
                                                            rowValues.Add(columnIndex, fieldValue as string);
                                                        }
                                                        hasRow = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other array is treated as a list of records. Each
                                        // element is flattened with nested false under path+key,
                                        // so every element writes its own rows.
                                        foreach (object ox in items)
                                        {
                                            // Each element gets a fresh copy of the record so far.
                                            // The parent's values then repeat on every element's
                                            // row, and one element's fields never reach a sibling.
                                            // The copy is shallow, so any List<object> values are
                                            // the same list objects the parent holds.
                                            Dictionary<int, object> rowCopy = new Dictionary<int, object>();

                                            foreach (int i in rowValues.Keys)
                                            {
                                                rowCopy.Add(i, rowValues[i]);
                                            }
                                            // Writing out an element resets hasRow to false
                                            // through the ref. After a non-empty array of this
                                            // kind, the parent's own record is therefore not
                                            // written again unless a later array sets hasRow. For
                                            // example, {id:1, items:[{a:2},{a:3}]} yields rows
                                            // (1,2) and (1,3), with no extra row holding only id.
                                            FlattenJson(ox, ref rowCopy, ref columnNames, ref hasRow,
                                                 ref textColumns, ref numberColumns, path + key, false, expandRows);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Write-out runs only for a record that has content and is not a nested object. The
            // final padding below brings every column to the same length, so the length of column
            // 0 is the number of rows already written.
            if (hasRow && !nested)
            {
                int rowCount = 0;
                // Column 0 is the first path ever registered. If it has no output list yet,
                // rowCount is 0 and this record becomes the first row.
                if (textColumns.ContainsKey(0))
                {
                    rowCount = textColumns[0].Count;
                }
                else if (numberColumns.ContainsKey(0))
                {
                    rowCount = numberColumns[0].Count;
                }
                // maxListLength tracks the longest list in the record and so decides how many rows
                // the record produces; with no lists it stays 0 and the record writes one row.
                int maxListLength = 0;
                // This fills the first row of the output table. It pads columns with empty values,
                // otherwise values would be inserted in wrong columns.
                for (int i = 0; i < columnNames.Count; i++)
                {
                    // A missing or null value becomes an empty cell, but only in a column that
                    // already has an output list. A column that has never received a value has no
                    // list and is skipped here.
                    if (!rowValues.ContainsKey(i) || rowValues[i] == null)
                    {
                        if (textColumns.ContainsKey(i))
                        {
                            if (rowCount > textColumns[i].Count())
                            {
                                for (int k = textColumns[i].Count; k < rowCount; k++)
                                {
                                    textColumns[i].Add(null);
                                }
                            }
                            textColumns[i].Add(null);
                        }
                        else if (numberColumns.ContainsKey(i))
                        {
                            if (rowCount > numberColumns[i].Count())
                            {
                                for (int k = numberColumns[i].Count; k < rowCount; k++)
                                {
                                    numberColumns[i].Add(null);
                                }
                            }
                            numberColumns[i].Add(null);
                        }
                    }
                    else if (rowValues[i].GetType() == typeof(string))
                    {
                        // Before a value is added, the column is padded up to rowCount so the
                        // value lands on the new row. For example, with 3 rows written, a text
                        // column seen for the first time gets 3 nulls and then its value, ending
                        // at length 4.
                        if (!textColumns.ContainsKey(i))
                        {
                            textColumns.Add(i, new List<string>());
                        }
                        if (rowCount > textColumns[i].Count())
                        {
                            for (int k = textColumns[i].Count; k < rowCount; k++)
                            {
                                textColumns[i].Add(null);
                            }
                        }
                        textColumns[i].Add(rowValues[i] as string);
                    }
                    else if (rowValues[i].GetType() == typeof(bool))
                    {
                        if (!textColumns.ContainsKey(i))
                        {
                            textColumns.Add(i, new List<string>());
                        }
                        if (rowCount > textColumns[i].Count())
                        {
                            for (int k = textColumns[i].Count; k < rowCount; k++)
                            {
                                textColumns[i].Add(null);
                            }
                        }
                        // Booleans go to a text column as lowercase "true" or "false".
                        textColumns[i].Add(((bool)rowValues[i]).ToString().ToLower());
                    }
                    else if (rowValues[i].GetType() == typeof(double))
                    {
                        // Doubles go to a number column as nullable doubles; padding and empty
                        // cells in number columns are null.
                        if (!numberColumns.ContainsKey(i))
                        {
                            numberColumns.Add(i, new List<double?>());
                        }
                        if (rowCount > numberColumns[i].Count())
                        {
                            for (int k = numberColumns[i].Count; k < rowCount; k++)
                            {
                                numberColumns[i].Add(null);
                            }
                        }
                        double? number = (double)rowValues[i];
                        numberColumns[i].Add(number);
                    }
                    else if (rowValues[i].GetType() == typeof(List<object>))
                    {
                        // A list spans several rows: its first element goes on this row, and its
                        // length may raise maxListLength.
                        List<object> list = (List<object>)rowValues[i];
                        if (list.Count() > maxListLength)
                        {
                            maxListLength = list.Count();
                        }
                        // A list whose first element is null, for example one padded for an
                        // earlier breakdown, adds nothing here. The same happens when the first
                        // element is neither a string nor a double. The final padding then fills
                        // the cell.
                        if (list[0] != null)
                        {
                            if (list[0].GetType() == typeof(string))
                            {
                                if (!textColumns.ContainsKey(i))
                                {
                                    textColumns.Add(i, new List<string>());
                                }
                                if (rowCount > textColumns[i].Count())
                                {
                                    for (int k = textColumns[i].Count; k < rowCount; k++)
                                    {
                                        textColumns[i].Add(null);
                                    }
                                }
                                textColumns[i].Add(list[0] as string);
                            }
                            else if (list[0].GetType() == typeof(double))
                            {
                                if (!numberColumns.ContainsKey(i))
                                {
                                    numberColumns.Add(i, new List<double?>());
                                }
                                if (rowCount > numberColumns[i].Count())
                                {
                                    for (int k = numberColumns[i].Count; k < rowCount; k++)
                                    {
                                        numberColumns[i].Add(null);
                                    }
                                }
                                double? number = (double)list[0];
                                numberColumns[i].Add(number);
                            }
                        }
                    }
                }
                // The first row of the record is complete, and rowCount now includes it.
                rowCount++;
                // This fills the other rows for the current entity; single values are repeated on every row.
                if (maxListLength > 1)
                {
                    // Each further row repeats every scalar of the record and takes element
                    // listIndex of each list that is long enough. For example, a record with id 1
                    // and a type list [t1, t2] gives rows (1, t1) and (1, t2).
                    for (int listIndex = 1; listIndex < maxListLength; listIndex++)
                    {
                        for (int i = 0; i < columnNames.Count; i++)
                        {
                            if (!rowValues.ContainsKey(i) || rowValues[i] == null)
                            {
                                if (textColumns.ContainsKey(i))
                                {
                                    if (rowCount > textColumns[i].Count())
                                    {
                                        for (int k = textColumns[i].Count; k < rowCount; k++)
                                        {
                                            textColumns[i].Add(null);
                                        }
                                    }
                                    textColumns[i].Add(null);
                                }
                                else if (numberColumns.ContainsKey(i))
                                {
                                    if (rowCount > numberColumns[i].Count())
                                    {
                                        for (int k = numberColumns[i].Count; k < rowCount; k++)
                                        {
                                            numberColumns[i].Add(null);
                                        }
                                    }
                                    numberColumns[i].Add(null);
                                }
                            }
                            else if (rowValues[i].GetType() == typeof(string))
                            {
                                if (!textColumns.ContainsKey(i))
                                {
                                    textColumns.Add(i, new List<string>());
                                }
                                if (rowCount > textColumns[i].Count())
                                {
                                    for (int k = textColumns[i].Count; k < rowCount; k++)
                                    {
                                        textColumns[i].Add(null);
                                    }
                                }
                                textColumns[i].Add(rowValues[i] as string);
                            }
                            else if (rowValues[i].GetType() == typeof(bool))
                            {
                                if (!textColumns.ContainsKey(i))
                                {
                                    textColumns.Add(i, new List<string>());
                                }
                                if (rowCount > textColumns[i].Count())
                                {
                                    for (int k = textColumns[i].Count; k < rowCount; k++)
                                    {
                                        textColumns[i].Add(null);
                                    }
                                }
                                textColumns[i].Add(((bool)rowValues[i]).ToString().ToLower());
                            }
                            else if (rowValues[i].GetType() == typeof(double))
                            {
                                if (!numberColumns.ContainsKey(i))
                                {
                                    numberColumns.Add(i, new List<double?>());
                                }
                                if (rowCount > numberColumns[i].Count())
                                {
                                    for (int k = numberColumns[i].Count; k < rowCount; k++)
                                    {
                                        numberColumns[i].Add(null);
                                    }
                                }
                                double? number = (double)rowValues[i];
                                numberColumns[i].Add(number);
                            }
                            else if (rowValues[i].GetType() == typeof(List<object>))
                            {
                                List<object> list = (List<object>)rowValues[i];
                                // Lists shorter than listIndex, and null elements, leave no cell
                                // on this row; the padding before the next value or the final
                                // padding closes the gap.
                                if (list.Count() > listIndex)
                                {
                                    if (list[listIndex] != null)
                                    {
                                        if (list[listIndex].GetType() == typeof(string))
                                        {
                                            if (!textColumns.ContainsKey(i))
                                            {
                                                textColumns.Add(i, new List<string>());
                                            }
                                            if (rowCount > textColumns[i].Count())
                                            {
                                                for (int k = textColumns[i].Count; k < rowCount; k++)
                                                {
                                                    textColumns[i].Add(null);
                                                }
                                            }
                                            textColumns[i].Add(list[listIndex] as string);
                                        }
                                        else if (list[listIndex].GetType() == typeof(double))
                                        {
                                            if (!numberColumns.ContainsKey(i))
                                            {
                                                numberColumns.Add(i, new List<double?>());
                                            }
                                            if (rowCount > numberColumns[i].Count())
                                            {
                                                for (int k = numberColumns[i].Count; k < rowCount; k++)
                                                {
                                                    numberColumns[i].Add(null);
                                                }
                                            }
                                            double? number = (double)list[listIndex];
                                            numberColumns[i].Add(number);
                                        }
                                    }
                                }
                            }
                        }
                        rowCount++;
                    }
                }
                // Add a null value to the end of all
                // values sets to maintain the same number
                // of rows. (...Some data-sets may not have had a 
                // value assigned to the last type...)
                for (int i = 0; i < columnNames.Count; i++)
                {
                    // A text column is padded in textColumns; numberColumns is checked only when
                    // the index has no text column.
                    if (textColumns.ContainsKey(i))
                    {
                        if (rowCount > textColumns[i].Count())
                        {
                            for (int k = textColumns[i].Count; k < rowCount; k++)
                            {
                                textColumns[i].Add(null);
                            }
                        }
                    }
                    else if (numberColumns.ContainsKey(i))
                    {
                        if (rowCount > numberColumns[i].Count())
                        {
                            for (int k = numberColumns[i].Count; k < rowCount; k++)
                            {
                                numberColumns[i].Add(null);
                            }
                        }
                    }
                }
                // Clearing hasRow through the ref tells the caller that this record has been
                // written, so a parent that flattened an array of elements does not write it
                // again.
                hasRow = false;
            }
        }
        /// <summary>
        /// Decodes the JSON with JsonTableDecoder, passing raldaDex.g[325] and the key, and expects
        /// a result with exactly two rows. The first row is searched for a cell equal to key, and
        /// the cell beneath it is returned as text. Any other row count, a null decode or no
        /// matching cell returns null.
        /// </summary>
        internal static string GetJsonValue(string key, string json)
        {
            JsonTableDecoder decoder = new JsonTableDecoder();
            object[,] decoded = decoder.JsonDecode(json, raldaDex.g[325], key);
            if (decoded != null && decoded.GetLength(0) == 2)
            {
                for (int i = 0; i < decoded.GetLength(1); i++)
                {
                    // The first matching cell wins, so if several cells equal the key only the
                    // value under the leftmost one is returned.
                    if (decoded[0, i].ToString() == key)
                    {
                        return decoded[1, i].ToString();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Decodes the JSON for the given key and returns the first column of every row as strings,
        /// the first row included; a null cell becomes a null entry. A result with fewer than two
        /// rows returns null rather than an empty list.
        /// </summary>
        internal static List<string> GetJsonList(string key, string json)
        {
            JsonTableDecoder decoder = new JsonTableDecoder();
            object[,] decoded = decoder.JsonDecode(json, key);
            List<string> values = new List<string>();
            if (decoded != null && decoded.GetLength(0) > 1)
            {
                for (int i = 0; i < decoded.GetLength(0); i++)
                {
                    values.Add(decoded[i, 0]?.ToString());
                }
                return values;
            }
            return null;
        }
        /// <summary>
        /// Builds a new DataFrame holding only the rows whose value in the named text column
        /// contains filterText. Only the first column whose name matches and whose type code is 1
        /// is used; if no column qualifies, an empty DataFrame is returned.
        /// </summary>
        internal DataFrame FilterRows(DataFrame table,
                                     string columnName, string filterText)
        {
            DataFrame result = new DataFrame();
            List<int> matchingRows = new List<int>();
            for (int i = 0; i < table.ColumnNames.Count; i++)
            {
                // A column that matches the name but has a type code other than 1 is passed over,
                // and the search continues with the next column.
                if ((table.ColumnNames[i] == columnName) &&
                    table.ColumnTypeCodes[i] == 1)
                {
                    for (int row = 0; row < table.RowCount; row++)
                    {
                        // Uses string.Contains, which is an ordinal, case-sensitive substring
                        // test. Null cells never match, and an empty filterText matches every
                        // non-null cell.
                        if (table.AekqZX[i][row] != null && table.AekqZX[i][row].Contains(filterText))
                        {
                            matchingRows.Add(row);
                        }
                    }
                    // Every column of the table is copied, keeping only the matching rows in their
                    // original order.
                    int matchCount = matchingRows.Count;
                    for (int j = 0; j < table.ColumnNames.Count; j++)
                    {
                        int columnType = table.ColumnTypeCodes[j];
                        if (columnType == 1)
                        {
                            // The list is pre-sized to matchCount so each matching row can be
                            // written by position; the other type codes below are copied the same
                            // way.
                            List<string> texts = new List<string>(new string[matchCount]);
                            int position = 0;
                            foreach (int rowIndex in matchingRows)
                            {
                                texts[position] = table.AekqZX[j][rowIndex];
                                position++;
                            }
                            // The copied column keeps its original name; the result's columns
                            // follow the table's column order.
                            result.addColumn(texts, table.ColumnNames[j]);
                        }
                        else if (columnType == 2)
                        {
                            // Type code 2 columns are read from AeXqB5q as nullable doubles.
                            List<double?> numbers = new List<double?>(new double?[matchCount]);
                            int position = 0;
                            foreach (int rowIndex in matchingRows)
                            {
                                numbers[position] = table.AeXqB5q[j][rowIndex];
                                position++;
                            }
                            result.addColumn(numbers, table.ColumnNames[j]);
                        }
                        else if (columnType == 3)
                        {
                            // Type code 3 columns are read from AeKZgX as nullable dates.
                            List<DateTime?> dates = new List<DateTime?>(new DateTime?[matchCount]);
                            int position = 0;
                            foreach (int rowIndex in matchingRows)
                            {
                                dates[position] = table.AeKZgX[j][rowIndex];
                                position++;
                            }
                            result.addColumn(dates, table.ColumnNames[j]);
                        }
                        else
                        {
                            // A column with any other type code is kept by name but carries no
                            // values.
                            result.AddEmptyColumn(table.ColumnNames[j]);
                        }
                    }
                    // PadToLongestColumn runs after every column, including the empty ones, has
                    // been added.
                    result.PadToLongestColumn();
                    return result;
                }
            }
            // Reached only when no column has both the requested name and type code 1.
            return result;
        }
    }

    
}
