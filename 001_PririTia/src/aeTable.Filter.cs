/*
 * Filters and rewrites the rows and text cells of an aeTable whose values sit in per-column
 * TextData, NumberData and DateData arrays, indexed by column number and then by row.
 * FilterByCriteria parses a list of criterion strings into groups, tests every row against those
 * groups and copies the kept rows into a new table column by column, only reading this table.
 * ReplaceInColumns edits the text columns of this table in place, using literal, wildcard or
 * regular-expression replacement, with the private helpers FindAll and WildcardMatch doing the
 * literal and wildcard matching. Both methods poll a CancellationTokenSource and return the result
 * of ErrorTable when it is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ExcelDna.Integration;

using static PririTia.aeCore;

namespace PririTia
{
    public partial class aeTable
    {
        /// <summary>
        /// Builds a new table holding only the rows that pass the criteria, or the rows that fail
        /// them when includeMatches is false. Each criterion's column, type, comparison and value
        /// are parsed once into parallel arrays indexed by criterion position, so the row loop only
        /// reads arrays. Criteria are grouped: every criterion inside a group must hold (AND), and
        /// a row passes if any group holds (OR). A criterion naming an unknown column aborts the
        /// whole call, returning an otherwise empty table whose Status carries the message. A bad
        /// regular expression or cancellation returns the result of ErrorTable instead.
        /// </summary>
        public async Task<aeTable> FilterByCriteria(bool includeMatches, bool excludeBlankRows,
                                                bool excludeBlankColumns, List<string> criteria,
                                                System.Threading.CancellationTokenSource cts)
        {

            // The new table gets columns only in the final copy phase; when a column is unknown it
            // is returned with nothing but Status set.
            aeTable result = new aeTable();

            // Row numbers of this table to copy. They are added in ascending order because the
            // scan runs upward from row 0, so the result keeps the source row order.
            List<int> selectedRows = new List<int>();

            int criteriaCount = criteria.Count;

            // A slot for a criterion that is skipped at parse time keeps its default of 0 and is
            // never read, because that criterion joins no group.
            int[] columnIndexes = new int[criteriaCount];
            int[] columnTypes = new int[criteriaCount];

            // Only the arrays for a criterion's column type are filled; a text criterion leaves
            // its number and date slots at their defaults, and the row loop reads only the arrays
            // for that type.
            WorkbookPane.TextMatchType[] textConstraints = new WorkbookPane.TextMatchType[criteriaCount];
            string[] textValues = new string[criteriaCount];

            WorkbookPane.NumberMatchType[] numberConstraints = new WorkbookPane.NumberMatchType[criteriaCount];
            // Nullable so that a value that is missing or rejected by double.TryParse stays null,
            // which makes that criterion fail on every row.
            double?[] numberValues = new double?[criteriaCount];

            WorkbookPane.DateMatchType[] dateConstraints = new WorkbookPane.DateMatchType[criteriaCount];
            // Null when the third part is missing or DateTime.TryParse rejects it under the
            // current culture; the criterion then fails on every row.
            DateTime?[] dateValues = new DateTime?[criteriaCount];

            // currentGroup collects criterion positions until a criterion flagged as starting a
            // new group closes it. groups is the list the row loop walks: OR across groups, AND
            // inside each one.
            List<int> currentGroup = new List<int>();
            List<List<int>> groups = new List<List<int>>();

            for (int i = 0; i < criteriaCount; i++)
            {

                // A null entry becomes empty text, so the string calls below never receive null.
                string criterion = criteria[i] ?? string.Empty;
                // A criterion that ends in a space followed by the diamond gets one more space
                // appended before the prefix checks and the split.
                if (criterion != null && criterion.EndsWith(char.ToString(' ') + "♦"))
                {
                    criterion = criterion + " ";
                }

                // By default a criterion joins the current group. Either recognised prefix is cut
                // off by a fixed length, four or three characters, before the column name is read,
                // and only the second prefix makes the criterion open a new group.
                bool startsNewGroup = false;
                if (criterion.StartsWith(g[1126]))
                {
                    criterion = criterion.Substring(4);
                    startsNewGroup = false;
                }
                else if (criterion.StartsWith(g[1127]))
                {
                    criterion = criterion.Substring(3);
                    startsNewGroup = true;
                }

                // The first criterion always stays in the opening group, so a leading new-group
                // prefix cannot push an empty list into groups.
                if (i == 0)
                {
                    startsNewGroup = false;
                }

                // When the criterion contains the g[910] marker, parts[0] is resolved through
                // Aexz2vB rather than by a label search; in both paths a result of -1 aborts the
                // call.
                bool useColumnReference = false;
                if (criterion.Contains(g[910]))
                {
                    useColumnReference = true;
                }

                // The split keeps empty entries. parts[0] is the column name, parts[1] the
                // comparison text and parts[2], when present, the value; any later parts are
                // ignored. For example, a name, a comparison and a value joined by
                // MessageSeparator give three parts.
                string[] parts = criterion.Split(new string[] { MessageSeparator }, StringSplitOptions.None);
                // A criterion with no separator is skipped: nothing is parsed for it, it joins no
                // group and it never affects any row.
                if (parts.GetLength(0) > 1)
                {

                    string columnName = parts[0];
                    int columnIndex = -1;
                    if (useColumnReference)
                    {
                        columnIndex = Aexz2vB(columnName);
                    }
                    else
                    {
                        // Labels are compared ignoring case. When labels repeat, the first
                        // matching column wins.
                        for (int j = 0; j < ColumnNames.Count; j++)
                        {
                            if (GetColumnLabel(j).Equals(columnName,
                                                    StringComparison.OrdinalIgnoreCase))
                            {
                                columnIndex = j;
                                break;
                            }
                        }
                    }

                    // Returns at once, before later criteria are parsed and before any row is
                    // scanned, with only Status filled.
                    if (columnIndex == -1)
                    {
                        result.Status = g[1129] + columnName;
                        return result;
                    }

                    // Type codes 1, 2 and 3 select category text, number and date handling, as
                    // marked in the row loop. For any other code the criterion still joins a
                    // group, but no branch in the row loop sets its condition, so that group fails
                    // on every row.
                    int columnType = GetColumnType(columnIndex);
                    columnIndexes[i] = columnIndex;
                    columnTypes[i] = columnType;

                    if (columnType == 1)
                    {
                        // When the criterion contains g[967], g[1128] is appended to the
                        // comparison text before WorkbookPane.ParseTextMatchType reads it, so the
                        // same comparison text can yield a different TextMatchType.
                        string constraintText = parts[1];
                        if (criterion.Contains(g[967]))
                        {
                            constraintText = constraintText + g[1128];
                        }
                        textConstraints[i] = WorkbookPane.ParseTextMatchType(constraintText);

                        // Without a third part textValues stays null. A non-empty cell can then
                        // pass only through the constraints tested ahead of the switch below.
                        if (parts.GetLength(0) > 2)
                        {
                            textValues[i] = parts[2];
                        }
                    }
                    else if (columnType == 2)
                    {
                        string evalText = parts[1];
                        // The value is parsed with double.TryParse under the current culture. For
                        // example, "12.5" gives 12.5 where the decimal separator is a point, while
                        // "abc" leaves the slot null.
                        numberConstraints[i] = WorkbookPane.ParseNumberMatchType(evalText);

                        double number;
                        if (parts.GetLength(0) > 2 &&
                            double.TryParse(parts[2], out number))
                        {
                            numberValues[i] = number;
                        }
                    }
                    else if (columnType == 3) //type 3
                    {
                        string dateText = parts[1];
                        // A parsed date keeps any time part it carries, and the equality
                        // comparison in the row loop matches DateTime values exactly.
                        dateConstraints[i] = WorkbookPane.ParseDateMatchType(dateText);

                        DateTime date;
                        if (parts.GetLength(0) > 2 &&
                            DateTime.TryParse(parts[2], out date))
                        {
                            dateValues[i] = date;
                        }
                    }
                    // Example: criteria A, B and C, where C carries the new-group prefix, give
                    // groups [0, 1] and [2], so a row passes when (A and B) or C holds.
                    if (startsNewGroup)
                    {
                        groups.Add(currentGroup);
                        currentGroup = new List<int>();
                    }
                    currentGroup.Add(i);
                }
            }

            // The last open group is added only if it holds criteria, so a list with no parsable
            // criteria leaves groups empty.
            if (currentGroup.Count > 0)
            {
                groups.Add(currentGroup);
            }

            // Each row is tested group by group. The first group whose criteria all hold settles
            // the row as a match.
            for (int r = 0; r < RowCount; r++)
            {
                bool rowMatches = false;
                if (groups.Count > 0)
                {
                    foreach (var group in groups)
                    {
                        // Once a group has matched, later groups are not evaluated for this row.
                        if (rowMatches)
                        {
                            break;
                        }
                        foreach (int i in group)
                        {
                            // conditionMet starts false, so any case not handled below, such as an
                            // unlisted constraint, a missing criterion value or a null number or
                            // date cell, counts as a failed condition.
                            bool conditionMet = false;
                            if (columnTypes[i] == 1) //category
                            {
                                // An empty or null text cell takes the first branch below.
                                string s = TextData[columnIndexes[i]][r];
                                string criterionValue = textValues[i];
                                WorkbookPane.TextMatchType constraint = textConstraints[i];
                                // For an empty cell, the pair AevXjB/AeXvkj passes only when the
                                // criterion value is empty as well. The pairs Ae7k5vBv/Aex0zzG and
                                // Ae1j0zZk/AeQq2vJ pass outright, and every other constraint
                                // fails.
                                if (string.IsNullOrEmpty(s))
                                {

                                    if (constraint == WorkbookPane.TextMatchType.AevXjB ||
                                        constraint == WorkbookPane.TextMatchType.AeXvkj)
                                    {
                                        if (string.IsNullOrEmpty(criterionValue))
                                        {
                                            conditionMet = true;
                                        }
                                    }
                                    else if (constraint == WorkbookPane.TextMatchType.Ae7k5vBv ||
                                        constraint == WorkbookPane.TextMatchType.Aex0zzG)
                                    {
                                        conditionMet = true;
                                    }
                                    else if (constraint == WorkbookPane.TextMatchType.Ae1j0zZk ||
                                        constraint == WorkbookPane.TextMatchType.AeQq2vJ)
                                    {
                                        conditionMet = true;
                                    }
                                }
                                else
                                {
                                    // For a non-empty cell the pair Ae5xJvZ/AeJ4q6yG passes
                                    // outright. The next two pairs depend on AeXbQJ(s), one
                                    // passing when it is true and the other when it is false. None
                                    // of these tests reads the criterion value.
                                    if (constraint == WorkbookPane.TextMatchType.Ae5xJvZ ||
                                        constraint == WorkbookPane.TextMatchType.AeJ4q6yG)
                                    {
                                        conditionMet = true;
                                    }
                                    else if (constraint == WorkbookPane.TextMatchType.AejYyG ||
                                        constraint == WorkbookPane.TextMatchType.Ae0q8w3z2w)
                                    {
                                        if (AeXbQJ(s))
                                        {
                                            conditionMet = true;
                                        }
                                    }
                                    else if (constraint == WorkbookPane.TextMatchType.Ae1j0zZk ||
                                     constraint == WorkbookPane.TextMatchType.AeQq2vJ)
                                    {
                                        if (!AeXbQJ(s))
                                        {
                                            conditionMet = true;
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(criterionValue))
                                    {
                                        switch (constraint)
                                        {
                                            case WorkbookPane.TextMatchType.AejxBZ:
                                                {
                                                    if (s.StartsWith(criterionValue,
                                                                StringComparison.Ordinal))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Ae1x9vXg:
                                                {
                                                    if (s.StartsWith(criterionValue,
                                                                StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Ae7xZ9z7b:
                                                {
                                                    if (s.Contains(criterionValue))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Ae9kvBX:
                                                {
                                                    if (s.Contains(criterionValue,
                                                                StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Ae2j4yy3w:
                                                {
                                                    if (s.EndsWith(criterionValue,
                                                                StringComparison.Ordinal))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Ae9kJ1j8b:
                                                {
                                                    if (s.EndsWith(criterionValue,
                                                                StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.AeXvkj:
                                                {
                                                    if (s.Equals(criterionValue,
                                                                StringComparison.Ordinal))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.AevXjB:
                                                {
                                                    if (s.Equals(criterionValue,
                                                                StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            // From here the cases repeat the starts-with,
                                            // contains, ends-with and equality tests above with
                                            // the result inverted, again in case-sensitive and
                                            // ignore-case forms.
                                            case WorkbookPane.TextMatchType.Ae6qBZ4g:
                                                {
                                                    if (!s.StartsWith(criterionValue,
                                                                StringComparison.Ordinal))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Ae1jVB8q:
                                                {
                                                    if (!s.StartsWith(criterionValue,
                                                                StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.AeJQyW:
                                                {
                                                    if (!s.Contains(criterionValue))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.AeX3jKG:
                                                {
                                                    if (!s.Contains(criterionValue,
                                                                StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Ae2jz3z7x:
                                                {
                                                    if (!s.EndsWith(criterionValue,
                                                                StringComparison.Ordinal))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Aex4zQk:
                                                {
                                                    if (!s.EndsWith(criterionValue,
                                                                StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.AeJvBJ:
                                                {
                                                    if (!s.Equals(criterionValue,
                                                                StringComparison.Ordinal))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            case WorkbookPane.TextMatchType.Aexw7y2w:
                                                {
                                                    if (!s.Equals(criterionValue,
                                                                StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        conditionMet = true;
                                                    }
                                                }
                                                break;
                                            // Both members of this pair behave the same.
                                            // criterionValue is used as the pattern with no
                                            // options, so matching is case-sensitive unless the
                                            // pattern sets an inline option. An invalid pattern
                                            // throws on the first non-empty cell that reaches this
                                            // case, and the whole call returns ErrorTable with the
                                            // message joined to g[1130] by MessageSeparator,
                                            // discarding the rows already selected.
                                            case WorkbookPane.TextMatchType.AeXzq5q:
                                            case WorkbookPane.TextMatchType.Ae9jZ6zj:
                                                {
                                                    try
                                                    {
                                                        if (Regex.Match(s, criterionValue).Success)
                                                        {
                                                            conditionMet = true;
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        string errmsg = g[1130] +
                                                                        MessageSeparator + ex?.Message;
                                                        return ErrorTable(errmsg);
                                                    }
                                                }
                                                break;
                                            // Inverted form: the condition holds when the pattern
                                            // finds no match anywhere in the cell. Errors are
                                            // handled as in the case above.
                                            case WorkbookPane.TextMatchType.Aej5qW0z:
                                            case WorkbookPane.TextMatchType.Ae3qJGj:
                                                {
                                                    try
                                                    {
                                                        if (!Regex.Match(s, criterionValue).Success)
                                                        {
                                                            conditionMet = true;
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        string errmsg = g[1130] +
                                                                        MessageSeparator + ex?.Message;
                                                        return ErrorTable(errmsg);
                                                    }
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                            else if (columnTypes[i] == 2) // number
                            {
                                // A blank number cell or a criterion without a parsed value fails
                                // every comparison here, including the one using !=.
                                double? x = NumberData[columnIndexes[i]][r];
                                double? criterionValue = numberValues[i];
                                WorkbookPane.NumberMatchType constraint = numberConstraints[i];
                                if (x.HasValue && criterionValue.HasValue)
                                {
                                    switch (constraint)
                                    {
                                        // Comparisons on double are exact, so a cell holding the
                                        // computed sum 0.1 + 0.2 does not equal a criterion of
                                        // 0.3.
                                        case WorkbookPane.NumberMatchType.AevXjB:
                                            {
                                                if (x == criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.NumberMatchType.Aexw7y2w:
                                            {
                                                if (x != criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.NumberMatchType.AexJk3b:
                                            {
                                                if (x > criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.NumberMatchType.AeQ5j0gZ:
                                            {
                                                if (x >= criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.NumberMatchType.Ae6k3jJ7g:
                                            {
                                                if (x < criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.NumberMatchType.Aeq1w4zg:
                                            {
                                                if (x <= criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else if (columnTypes[i] == 3) //date
                            {
                                // Dates compare as full DateTime values. A cell holding noon on
                                // some day is not equal to a criterion of midnight on that day,
                                // but it is greater than it. A blank cell fails every comparison.
                                DateTime? x = DateData[columnIndexes[i]][r];
                                DateTime? criterionValue = dateValues[i];
                                WorkbookPane.DateMatchType constraint = dateConstraints[i];
                                if (x.HasValue && criterionValue.HasValue)
                                {
                                    switch (constraint)
                                    {
                                        case WorkbookPane.DateMatchType.AevXjB:
                                            {
                                                if (x == criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.DateMatchType.Aexw7y2w:
                                            {
                                                if (x != criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.DateMatchType.AeJvVG:
                                            {
                                                if (x >= criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.DateMatchType.AeJXVg:
                                            {
                                                if (x <= criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.DateMatchType.Ae8vBBq:
                                            {
                                                if (x > criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        case WorkbookPane.DateMatchType.AeVX9jk:
                                            {
                                                if (x < criterionValue)
                                                {
                                                    conditionMet = true;
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }

                            // Inside a group, the first failed condition ends the group with
                            // rowMatches false. rowMatches becomes true only after a passing
                            // condition, so it is still true at the end of the group only when
                            // every criterion in it held.
                            if (!conditionMet)
                            {
                                rowMatches = false;
                                break;
                            }
                            rowMatches = true;
                        }
                    }
                }
                else
                {
                    // With no groups, every row counts as a match and includeMatches is forced to
                    // true. An empty or fully skipped criteria list therefore keeps all rows, even
                    // when non-matches were requested.
                    includeMatches = true;
                    rowMatches = true;
                }

                // A row is kept when its match result agrees with includeMatches: matches in
                // include mode and non-matches in exclude mode.
                if ((includeMatches && rowMatches) || (!includeMatches && !rowMatches))
                {
                    bool hasValue = true;
                    // A row counts as blank only if every text, number and date cell in it is
                    // null. A text cell holding an empty string counts as a value here, unlike in
                    // the blank-column test further down.
                    if (excludeBlankRows)
                    {
                        hasValue = false;
                        foreach (int key in TextData.Keys)
                        {
                            if (TextData[key][r] != null)
                            {
                                hasValue = true;
                                break;
                            }
                        }
                        if (!hasValue)
                        {
                            foreach (int key in NumberData.Keys)
                            {
                                if (NumberData[key][r] != null)
                                {
                                    hasValue = true;
                                    break;
                                }
                            }
                        }
                        if (!hasValue)
                        {
                            foreach (int key in DateData.Keys)
                            {
                                if (DateData[key][r] != null)
                                {
                                    hasValue = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (hasValue)
                    {
                        selectedRows.Add(r);
                    }
                }
                // Cancellation is polled once per row, after the row has been decided. The method
                // awaits only at its cancellation exits, so until cancelled it runs synchronously
                // on the caller.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return ErrorTable(g[48]);
                }
            }

            // Every copied column gets exactly rowCount entries in selectedRows order, so all
            // columns of the result line up row by row.
            int rowCount = selectedRows.Count;

            // Columns are walked in source order by ColumnTypeCodes. A typed column is copied
            // unless excludeBlankColumns is set and none of the kept rows has a value in it, so
            // with no kept rows and that flag set, every typed column is dropped.
            for (int c = 0; c < ColumnNames.Count; c++)
            {
                int t = ColumnTypeCodes[c];
                if (t == 1)
                {
                    bool hasText = false;
                    // Here a text cell holding an empty string counts as blank, because the test
                    // is string.IsNullOrEmpty.
                    if (excludeBlankColumns)
                    {
                        foreach (int i in selectedRows)
                        {
                            if (!string.IsNullOrEmpty(TextData[c][i]))
                            {
                                hasText = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        hasText = true;
                    }
                    if (hasText)
                    {
                        string[] texts = new string[rowCount];
                        int index = 0;
                        foreach (int i in selectedRows)
                        {
                            texts[index] = TextData[c][i];
                            index++;
                        }
                        // The result column is a fresh array under the source column's name.
                        result.addColumn(texts, ColumnNames[c]);
                    }
                }
                else if (t == 2)
                {
                    bool hasNumber = false;
                    if (excludeBlankColumns)
                    {
                        foreach (int i in selectedRows)
                        {
                            if (NumberData[c][i].HasValue)
                            {
                                hasNumber = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        hasNumber = true;
                    }
                    if (hasNumber)
                    {
                        double?[] numbers = new double?[rowCount];
                        int index = 0;
                        foreach (int i in selectedRows)
                        {
                            numbers[index] = NumberData[c][i];
                            index++;
                        }
                        result.addColumn(numbers, ColumnNames[c]);
                    }
                }
                else if (t == 3)
                {
                    bool hasDate = false;
                    if (excludeBlankColumns)
                    {
                        foreach (int i in selectedRows)
                        {
                            if (DateData[c][i].HasValue)
                            {
                                hasDate = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        hasDate = true;
                    }
                    if (hasDate)
                    {
                        DateTime?[] dates = new DateTime?[rowCount];
                        int index = 0;
                        foreach (int i in selectedRows)
                        {
                            dates[index] = DateData[c][i];
                            index++;
                        }
                        result.addColumn(dates, ColumnNames[c]);
                    }
                }
                else if (!excludeBlankColumns)
                {
                    result.AddEmptyColumn(ColumnNames[c]);
                }
                // Cancellation is checked once per column here, returning the ErrorTable result
                // without the Task.Yield used in the row loop.
                if (cts.IsCancellationRequested)
                {
                    return ErrorTable(g[48]);
                }
            }

            return result;
        }

        /// <summary>
        /// Tests whether the whole of input matches wildcardPattern, where '?' stands for any one
        /// character and '*' for any run of characters, including none. It first walks the literal
        /// prefix, then runs a depth-first search over pairs of text and pattern positions at which
        /// the pattern sits on a '*' or at its end. The visited grid lets each pair be pushed at
        /// most once, so stack arrays sized (text length + 1) × (pattern length + 1) cannot
        /// overflow.
        /// </summary>
        private static bool WildcardMatch(string input, string wildcardPattern, StringComparison sc)
        {
            char[] text = input.ToCharArray();
            char[] pattern = wildcardPattern.ToCharArray();
            // Uppercasing uses the current culture. Any other StringComparison value, including
            // the ordinal ignore-case one, compares characters exactly.
            if (sc == StringComparison.CurrentCultureIgnoreCase)
            {
                text = input.ToUpper().ToCharArray();
                pattern = wildcardPattern.ToUpper().ToCharArray();
            }
            char singleWildcard = '?';
            char multiWildcard = '*';
            // The two arrays form one stack: resultText holds text positions and resultPattern the
            // pattern positions at the same index. stackTop points at the top entry, and -1 means
            // empty.
            int[] resultText = new int[(text.Length + 1) * (pattern.Length + 1)];
            int[] resultPattern = new int[resultText.Length];
            int stackTop = -1;
            bool[,] visited = new bool[text.Length + 1, pattern.Length + 1];
            int i = 0;
            int j = 0;
            // Advance until a '*' is found, or characters don't match
            while (i < text.Length && j < pattern.Length && pattern[j] != multiWildcard &&
                                                             (text[i] == pattern[j] ||
                                                              pattern[j] == singleWildcard))
            {
                i++;
                j++;
            }
            // Store initial condition
            if (j == pattern.Length || pattern[j] == multiWildcard)
            {
                // Reached only when the prefix walk stopped at a '*' or used up the pattern. On a
                // mismatch nothing is pushed and the result is false without any search.
                visited[i, j] = true;
                resultText[++stackTop] = i;
                resultPattern[stackTop] = j;
            }
            bool matched = false;
            // Continue our stack depth-first solution loop until a solution is found
            while (stackTop >= 0 && !matched)
            {
                i = resultText[stackTop];
                j = resultPattern[stackTop--];
                // If we find a successful solution return true!
                if (i == text.Length)
                {
                    // A single trailing '*' may match nothing, so reaching the end of the text
                    // with the pattern on its last '*' also counts as success.
                    if (j == pattern.Length || (j == pattern.Length - 1 && pattern[j] == multiWildcard))
                    {
                        matched = true;
                        continue;
                    }
                }
                // Otherwise, let's try all possible solutions of the location of the * character
                for (int l = i; l < text.Length; l++)
                {
                    int textPos = l;
                    int patternPos = j + 1;
                    // A '*' at the end of the pattern absorbs the rest of the text, so the pair
                    // (text end, pattern end) is produced directly.
                    if (patternPos == pattern.Length)
                    {
                        textPos = text.Length;
                    }
                    else
                    {
                        while (textPos < text.Length && patternPos < pattern.Length &&
                             pattern[patternPos] != multiWildcard &&
                             (text[textPos] == pattern[patternPos] ||
                             pattern[patternPos] == singleWildcard))
                        {
                            textPos++;
                            patternPos++;
                        }
                    }
                    // If we can reach the end of both strings, this is a successful solution
                    if ((patternPos == pattern.Length && textPos == text.Length) ||
                         (patternPos < pattern.Length && pattern[patternPos] == multiWildcard))
                    {
                        // A pair that stops on another '*' is pushed too, so that '*' is tried
                        // later. visited prevents re-pushing a pair reached from different starts.
                        if (!visited[textPos, patternPos])
                        {
                            visited[textPos, patternPos] = true;
                            resultText[++stackTop] = textPos;
                            resultPattern[stackTop] = patternPos;
                        }
                    }
                }
            }
            return matched;
        }


        /// <summary>
        /// Rewrites text cells of the listed columns in place and returns this table itself. The
        /// mode flags are tried in order: plainText, then useWildcards, then useRegex; when none is
        /// set, no cell changes. Columns whose type code is not 1 are passed over. A null or empty
        /// find returns at once with nothing changed, and a cancellation returns ErrorTable after
        /// the columns already processed have been changed.
        /// </summary>
        public async Task<aeTable> ReplaceInColumns(List<int> columns, bool ignoreCase,
                                              bool plainText, bool useWildcards, bool useRegex,
                                              string find, string replacement,
                                               System.Threading.CancellationTokenSource cts)
        {

            if (string.IsNullOrEmpty(find))
            {
                return this;
            }

            // In regex mode the pattern is checked before any cell is changed.
            if (useRegex && !plainText && !useWildcards)
            {
                try
                {
                    // Constructing a Regex serves only to validate the pattern. The condition
                    // follows the mode order below, so the check runs only when regex is the mode
                    // actually applied.
                    new Regex(find);
                }
                catch (Exception ex)
                {
                    // An invalid pattern returns ErrorTable with the message after g[1130] and
                    // MessageSeparator, before any cell has changed.
                    return ErrorTable(g[1130] + MessageSeparator + ex?.Message);
                }
            }

            foreach (int c in columns)
            {
                if (ColumnTypeCodes[c] == 1)
                {
                    // values is the column's own array, so writes into it change this table
                    // directly.
                    string[] values = TextData[c];
                    // comparison is read only by the wildcard mode. The plain and regex modes take
                    // case handling from ignoreCase directly.
                    StringComparison comparison = StringComparison.CurrentCultureIgnoreCase;
                    if (!ignoreCase)
                    {
                        comparison = StringComparison.CurrentCulture;
                    }
                    if (plainText)
                    {
                        if (ignoreCase)
                        {
                            // Matches are found in uppercased copies of the cell and of find, and
                            // the positions are applied to the original characters, so text
                            // outside the matches keeps its case. Example: "Cat cat" with find
                            // "cat" and replacement "dog" gives positions 0 and 4 and builds "dog
                            // dog".
                            int findLength = find.Length;
                            for (int i = 0; i < RowCount; i++)
                            {
                                string value = values[i];
                                if (!string.IsNullOrEmpty(value))
                                {
                                    char[] n_valstring = value.ToCharArray();
                                    List<int> positions = FindAll(value.ToUpper(),
                                                              find.ToUpper());

                                    if (positions.Count > 0)
                                    {
                                        StringBuilder n_build = new StringBuilder();
                                        int m = 0;
                                        // Each pass copies the text from the previous match end m
                                        // up to the next match start, appends the replacement and
                                        // moves m past the match by find's length. The tail after
                                        // the last match is appended once the loop ends.
                                        for (int n = 0; n < positions.Count; n++)
                                        {
                                            n_build.Append(new string(n_valstring, m,
                                                                    positions[n] - m));
                                            n_build.Append(replacement);
                                            m = positions[n] + findLength;
                                        }
                                        n_build.Append(new string(n_valstring, m,
                                                n_valstring.Length - m));
                                        values[i] = n_build.ToString();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Case-sensitive literal mode uses string.Replace, which replaces
                            // every non-overlapping occurrence with an ordinal comparison. Null
                            // and empty cells are left as they are.
                            for (int i = 0; i < RowCount; i++)
                            {
                                string s = values[i];
                                if (!string.IsNullOrEmpty(s))
                                {
                                    values[i] = s.Replace(find, replacement);
                                }
                            }
                        }
                    }
                    else if (useWildcards)
                    {
                        // Wildcard mode matches the whole cell, not a part of it. A null cell is
                        // tested as empty text, so a find of "*" also fills blank cells.
                        for (int j = 0; j < RowCount; j++)
                        {
                            var s = values[j] ?? string.Empty;
                            if (WildcardMatch(s, find, comparison))
                            {
                                // Each '*' in the replacement becomes the cell's whole original
                                // text. For example, cell "Apple" matched by "A*" with replacement
                                // "X-*" becomes "X-Apple".
                                if (replacement.Contains('*'))
                                {
                                    values[j] = replacement.Replace(char.ToString('*'), s);
                                }
                                else
                                {
                                    // Without a '*', every matching cell takes the replacement
                                    // text unchanged.
                                    values[j] = replacement;
                                }
                            }
                        }
                    }
                    else if (useRegex)
                    {
                        // Regex.Replace substitutes every match in the cell, and the replacement
                        // may use group references such as $1.
                        for (int k = 0; k < RowCount; k++)
                        {
                            string s = values[k];
                            if (!string.IsNullOrEmpty(s))
                            {
                                // Regex mode uses the pattern as written, and ignoreCase selects
                                // case-insensitive matching. The pattern was checked before any
                                // cell was changed.
                                values[k] = Regex.Replace(s, find, replacement,
                                                ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
                            }
                        }
                    }
                }
                // The check runs after each listed column, text or not, and yields once before
                // returning the ErrorTable result; otherwise the method runs synchronously on the
                // caller.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return ErrorTable(g[48]);
                }
            }
            // Callers get the same instance back whether or not any cell changed.
            return this;
        }

        /// <summary>
        /// Returns the start index of each non-overlapping occurrence of search in value, scanning
        /// left to right and resuming just after each match. For example, "aaaa" with "aa" gives 0
        /// and 2, not 0, 1 and 2. It is called only with a non-empty search, since ReplaceInColumns
        /// returns early when find is empty.
        /// </summary>
        private static List<int> FindAll(string value, string search)
        {
            List<int> positions = new List<int>();
            int index = 0;
            while ((index = value.IndexOf(search, index)) != -1)
            {
                positions.Add(index);
                index += search.Length;
            }
            return positions;
        }



    }


}
