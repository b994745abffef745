/*
 * Decides whether at least one row of the table satisfies a list of filter criteria. Each
 * criterion string is parsed once into a column index, a column type, a match kind and an optional
 * search value, kept in parallel arrays indexed by the criterion's position. Parsed criteria are
 * gathered into groups, and a new group starts when a criterion carries the aeCore.g[1127] prefix.
 * Rows are then scanned in order: a row matches when every criterion of some group matches it, and
 * the method returns true at the first such row. A criterion naming a column that cannot be
 * resolved makes the whole call return false before any row is read.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace PririTia
{

    public partial class aeTable
    {
        ////////////////////////////////////////////////////////////////
        ////// Class aeTable Functions
        ////////////////////////////////////////////////////////////////
        public bool AnyRowMatches(System.Collections.Generic.List<string> criteria)
        {
            // All eight arrays are indexed by the criterion's position i, not by group. Entries
            // for criteria that are skipped, or for types a criterion does not use, keep their
            // defaults: 0, null, or the first enum value.
            int criteriaCount = criteria.Count;
            int[] columnIndexes = new int[criteriaCount];
            int[] columnTypes = new int[criteriaCount];
            WorkbookPane.TextMatchType[] textMatchTypes = new WorkbookPane.TextMatchType[criteriaCount];
            string[] textSearchValues = new string[criteriaCount];
            WorkbookPane.NumberMatchType[] numberMatchTypes = new WorkbookPane.NumberMatchType[criteriaCount];
            double?[] numberSearchValues = new double?[criteriaCount];
            WorkbookPane.DateMatchType[] dateMatchTypes = new WorkbookPane.DateMatchType[criteriaCount];
            DateTime?[] dateSearchValues = new DateTime?[criteriaCount];

            // Groups hold criterion positions, not parsed values. The scan later reads the
            // parallel arrays through these positions.
            var currentGroup = new List<int>();
            var groups = new List<List<int>>();
            for (int i = 0; i < criteriaCount; i++)
            {
                // A null criterion becomes empty. An empty string has no separator, so it is
                // skipped below and joins no group.
                string criterion = criteria[i] ?? string.Empty;
                // A criterion ending in a space followed by ♦ gains one more trailing space. That
                // space is then part of whatever split part holds it.
                if (criterion != null && criterion.EndsWith(" " + "♦")) { criterion += ' '; }
                bool startsNewGroup = false;
                // The aeCore.g[1126] prefix strips four leading characters and keeps the criterion
                // in the current group. The aeCore.g[1127] prefix strips three and opens a new
                // group. Without either prefix, the criterion also stays in the current group.
                if (criterion.StartsWith(aeCore.g[1126]))
                {
                    criterion = criterion.Substring(4);
                    startsNewGroup = false;
                }
                else if (criterion.StartsWith(aeCore.g[1127]))
                {
                    criterion = criterion.Substring(3);
                    startsNewGroup = true;
                }
                // The first criterion never opens a group. Otherwise an empty group would be
                // pushed ahead of it.
                if (i == 0)
                {
                    startsNewGroup = false;
                }
                bool isColumnReference = false;

                // When the criterion contains aeCore.g[910], its column part is resolved through
                // aeCore.Aexz2vB instead of by label lookup.
                if (criterion.Contains(aeCore.g[910]))
                {
                    isColumnReference = true;
                }
                ////////////// Split the criteria
                string[] splitParts = criterion.Split(new string[] { aeCore.MessageSeparator }, StringSplitOptions.None);
                // A criterion with no separator is ignored entirely. It is not stored, not
                // grouped, and never tested against rows.
                if (splitParts.GetLength(0) > 1)
                {
                    string columnName = splitParts[0];
                    int searchColumnIndex = -1;
                    if (isColumnReference)
                    {
                        searchColumnIndex = aeCore.Aexz2vB(columnName);
                    }
                    else
                    {
                        // Labels are compared case-insensitively against GetColumnLabel, and the
                        // first equal label wins.
                        for (int iColumn = 0; iColumn < ColumnNames.Count; iColumn++)
                        {
                            if (GetColumnLabel(iColumn).Equals(columnName, System.StringComparison.OrdinalIgnoreCase)) { searchColumnIndex = iColumn; break; }
                        }
                    }
                    // One unresolved column ends the call with false, even if other groups alone
                    // could match some row. A -1 returned by aeCore.Aexz2vB ends it the same way.
                    if (searchColumnIndex == -1)
                    {
                        return false;
                    }
                    // Column type selects the data source during the scan: 1 reads TextData, 2
                    // NumberData, 3 DateData. A criterion on any other type stays grouped but
                    // never matches, so its group always fails.
                    int columnType = GetColumnType(searchColumnIndex);
                    columnIndexes[i] = searchColumnIndex;
                    columnTypes[i] = columnType;
                    if (columnType == 1)
                    {
                        string searchText = splitParts[1];
                        // The aeCore.g[967] check looks at the whole criterion, not only part 1.
                        // When it is found, aeCore.g[1128] is appended to the match-kind text
                        // before parsing.
                        if (criterion.Contains(aeCore.g[967]))
                        {
                            searchText += aeCore.g[1128];
                        }
                        textMatchTypes[i] = WorkbookPane.ParseTextMatchType(searchText);
                        // Without a third part, the text search value stays null. The scan then
                        // treats it like an empty string.
                        if (splitParts.GetLength(0) > 2)
                        {
                            textSearchValues[i] = splitParts[2];
                        }
                    }
                    else if (columnType == 2)
                    {
                        string searchTextNumber = splitParts[1];
                        numberMatchTypes[i] = WorkbookPane.ParseNumberMatchType(searchTextNumber);
                        double searchNumber;
                        if (splitParts.GetLength(0) > 2)
                        {
                            // double.TryParse uses the current culture. If parsing fails or the
                            // part is missing, the search value stays null, and the criterion then
                            // fails for every row.
                            if (double.TryParse(splitParts[2], out searchNumber))
                            {
                                numberSearchValues[i] = searchNumber;
                            }
                        }
                    }
                    else if (columnType == 3)
                    {
                        string searchTextDate = splitParts[1];
                        dateMatchTypes[i] = WorkbookPane.ParseDateMatchType(searchTextDate);
                        DateTime searchDate;
                        if (splitParts.GetLength(0) > 2)
                        {
                            // As with numbers, a missing or unparseable date leaves the search
                            // value null, so the criterion can never match.
                            if (DateTime.TryParse(splitParts[2], out searchDate))
                            {
                                dateSearchValues[i] = searchDate;
                            }
                        }
                    }
                    // The current group is closed before i is added, so criterion i becomes the
                    // first member of the new group. If no earlier criterion was kept, an empty
                    // group is pushed here. An empty group can never set rowMatched, so it matches
                    // no row.
                    if (startsNewGroup)
                    {
                        groups.Add(currentGroup);
                        currentGroup = new List<int>();
                    }
                    currentGroup.Add(i);
                }
            }
            // The last group is only added if it has members. A trailing prefix with nothing kept
            // after it therefore adds nothing.
            if (currentGroup.Count > 0)
            {
                groups.Add(currentGroup);
            }
            // Rows are tested in index order, and the method returns at the first hit without
            // looking further.
            for (int row = 0; row < RowCount; row++)
            {
                bool rowMatched = false;
                // With no groups at all (every criterion lacked a separator), every row counts as
                // a match. The result is then true exactly when RowCount is above zero.
                if (groups.Count > 0)
                {
                    foreach (List<int> group in groups)
                    {
                        // A group in which every criterion matched leaves rowMatched true, so
                        // later groups are skipped. A failed group leaves it false, and the next
                        // group is tried.
                        if (rowMatched)
                        { break; }
                        foreach (int i in group)
                        {
                            bool matched = false;
                            if (columnTypes[i] == 1)
                            {
                                // TextData is indexed by column first, then row.
                                string cellValue = TextData[columnIndexes[i]][row];
                                string searchString = textSearchValues[i];
                                WorkbookPane.TextMatchType matchType = textMatchTypes[i];
                                //////////
                                if (string.IsNullOrEmpty(cellValue) == true)
                                {
                                    if (matchType == WorkbookPane.TextMatchType.AevXjB || matchType == WorkbookPane.TextMatchType.AeXvkj)
                                    {
                                        if (string.IsNullOrEmpty(searchString) == true)
                                        { matched = true; }
                                    }
                                    else if (matchType == WorkbookPane.TextMatchType.Ae7k5vBv || matchType == WorkbookPane.TextMatchType.Aex0zzG)
                                    { matched = true; }
                                    else if (matchType == WorkbookPane.TextMatchType.Ae1j0zZk || matchType == WorkbookPane.TextMatchType.AeQq2vJ)
                                    { matched = true; }
                                }
                                else
                                {
                                    // For a non-empty cell, kinds Ae5xJvZ and AeJ4q6yG always
                                    // match. AejYyG and Ae0q8w3z2w match when
                                    // aeCore.AeXbQJ(cellValue) is true, and Ae1j0zZk and AeQq2vJ
                                    // when it is false. None of these six needs a search value.
                                    if (matchType == WorkbookPane.TextMatchType.Ae5xJvZ || matchType == WorkbookPane.TextMatchType.AeJ4q6yG)
                                    { matched = true; }
                                    else if (matchType == WorkbookPane.TextMatchType.AejYyG || matchType == WorkbookPane.TextMatchType.Ae0q8w3z2w)
                                    {
                                        if (aeCore.AeXbQJ(cellValue))
                                        { matched = true; }
                                    }
                                    else if (matchType == WorkbookPane.TextMatchType.Ae1j0zZk || matchType == WorkbookPane.TextMatchType.AeQq2vJ)
                                    {
                                        if (aeCore.AeXbQJ(cellValue) == false)
                                        { matched = true; }
                                    }
                                    else if (string.IsNullOrEmpty(searchString) == false)
                                    {
                                        // Kinds come in pairs that differ only in case handling,
                                        // Ordinal versus OrdinalIgnoreCase. For example, cell
                                        // "Apple" with search "ap" fails AejxBZ but matches
                                        // Ae1x9vXg.
                                        switch (matchType)
                                        {
                                            case WorkbookPane.TextMatchType.AejxBZ:
                                                if (cellValue.StartsWith(searchString, System.StringComparison.Ordinal)) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Ae1x9vXg:
                                                if (cellValue.StartsWith(searchString, System.StringComparison.OrdinalIgnoreCase)) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Ae7xZ9z7b:
                                                // string.Contains without a comparison argument is
                                                // an ordinal, case-sensitive search.
                                                if (cellValue.Contains(searchString)) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Ae9kvBX:
                                                if (cellValue.Contains(searchString, System.StringComparison.OrdinalIgnoreCase)) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Ae2j4yy3w:
                                                if (cellValue.EndsWith(searchString, System.StringComparison.Ordinal)) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Ae9kJ1j8b:
                                                if (cellValue.EndsWith(searchString, System.StringComparison.OrdinalIgnoreCase)) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.AeXvkj:
                                                if (cellValue.Equals(searchString, System.StringComparison.Ordinal)) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.AevXjB:
                                                if (cellValue.Equals(searchString, System.StringComparison.OrdinalIgnoreCase)) { matched = true; } else break;
                                                break;
                                            ////////////  NOT OPERATOR
                                            case WorkbookPane.TextMatchType.Ae6qBZ4g:
                                                if (cellValue.StartsWith(searchString, System.StringComparison.Ordinal) == false) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Ae1jVB8q:
                                                if (cellValue.StartsWith(searchString, System.StringComparison.OrdinalIgnoreCase) == false) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.AeJQyW:
                                                if (cellValue.Contains(searchString) == false) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.AeX3jKG:
                                                if (cellValue.Contains(searchString, System.StringComparison.OrdinalIgnoreCase) == false) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Ae2jz3z7x:
                                                if (cellValue.EndsWith(searchString, System.StringComparison.Ordinal) == false) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Aex4zQk:
                                                if (cellValue.EndsWith(searchString, System.StringComparison.OrdinalIgnoreCase) == false) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.AeJvBJ:
                                                if (cellValue.Equals(searchString, System.StringComparison.Ordinal) == false) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.Aexw7y2w:
                                                if (cellValue.Equals(searchString, System.StringComparison.OrdinalIgnoreCase) == false) { matched = true; } else break;
                                                break;
                                            case WorkbookPane.TextMatchType.AeXzq5q:
                                            case WorkbookPane.TextMatchType.Ae9jZ6zj:
                                                {
                                                    try
                                                    {
                                                        // The search value is used as a regular expression
                                                        // with default options, so it is case-sensitive and
                                                        // unanchored. An invalid pattern makes Regex.Match
                                                        // throw; the empty catch swallows it, so matched
                                                        // stays false. AeXzq5q and Ae9jZ6zj behave
                                                        // identically.
                                                        if (System.Text.RegularExpressions.Regex.Match(cellValue, searchString).Success) { matched = true; }
                                                    }
                                                    catch
                                                    { }
                                                    break;
                                                }
                                            case WorkbookPane.TextMatchType.Aej5qW0z:
                                            case WorkbookPane.TextMatchType.Ae3qJGj:
                                                {
                                                    try
                                                    {
                                                        // An invalid pattern also leaves matched false here,
                                                        // so a bad pattern fails both the matching and the
                                                        // non-matching kinds.
                                                        if (System.Text.RegularExpressions.Regex.Match(cellValue, searchString).Success == false) { matched = true; }
                                                    }
                                                    catch
                                                    { }
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                            else if (columnTypes[i] == 2)
                            {
                                double? cellNumber = NumberData[columnIndexes[i]][row];
                                double? searchNumber = numberSearchValues[i];
                                WorkbookPane.NumberMatchType matchType = numberMatchTypes[i];
                                // Both values must be present. A null cell therefore fails every
                                // kind, including the not-equal kind Aexw7y2w, and so does a
                                // search value that failed to parse.
                                if (cellNumber != null && searchNumber != null)
                                {
                                    //////////
                                    switch (matchType)
                                    {
                                        case WorkbookPane.NumberMatchType.AevXjB:
                                            // Equality is exact double comparison, with no
                                            // tolerance.
                                            if (cellNumber == searchNumber) { matched = true; } else break;
                                            break;
                                        case WorkbookPane.NumberMatchType.Aexw7y2w:
                                            if (searchNumber != cellNumber) { matched = true; } else break;
                                            break;
                                        // The ordered kinds map as follows: AexJk3b is >, AeQ5j0gZ
                                        // is >=, Ae6k3jJ7g is <, and Aeq1w4zg is <=. All compare
                                        // the cell against the search value.
                                        case WorkbookPane.NumberMatchType.AexJk3b:
                                            if (cellNumber > searchNumber) { matched = true; } else break;
                                            break;
                                        case WorkbookPane.NumberMatchType.AeQ5j0gZ:
                                            if (cellNumber >= searchNumber) { matched = true; } else break;
                                            break;
                                        case WorkbookPane.NumberMatchType.Ae6k3jJ7g:
                                            if (cellNumber < searchNumber) { matched = true; } else break;
                                            break;
                                        case WorkbookPane.NumberMatchType.Aeq1w4zg:
                                            if (cellNumber <= searchNumber) { matched = true; } else break;
                                            break;
                                    }
                                }
                            }
                            else if (columnTypes[i] == 3)
                            {
                                DateTime? cellDate = DateData[columnIndexes[i]][row];
                                DateTime? searchDate = dateSearchValues[i];
                                WorkbookPane.DateMatchType matchType = dateMatchTypes[i];
                                // As with numbers, a null cell or null search date makes the
                                // criterion fail for every kind.
                                if (cellDate != null && searchDate != null)
                                {
                                    //////////
                                    switch (matchType)
                                    {
                                        case WorkbookPane.DateMatchType.AevXjB:
                                            // DateTime equality compares ticks, so a cell holding
                                            // a time of day does not equal a search value parsed
                                            // with no time part.
                                            if (cellDate == searchDate) { matched = true; } else break;
                                            break;
                                        case WorkbookPane.DateMatchType.Aexw7y2w:
                                            if (searchDate != cellDate) { matched = true; } else break;
                                            break;
                                        // AeJvVG and Ae8vBBq are the on-or-after and
                                        // strictly-after tests. AeJXVg (written with operands
                                        // swapped) and AeVX9jk are on-or-before and
                                        // strictly-before.
                                        case WorkbookPane.DateMatchType.AeJvVG:
                                            if (cellDate >= searchDate) { matched = true; } else break;
                                            break;
                                        case WorkbookPane.DateMatchType.AeJXVg:
                                            if (searchDate >= cellDate) { matched = true; } else break;
                                            break;
                                        case WorkbookPane.DateMatchType.Ae8vBBq:
                                            if (cellDate > searchDate) { matched = true; } else break;
                                            break;
                                        case WorkbookPane.DateMatchType.AeVX9jk:
                                            if (cellDate < searchDate) { matched = true; } else break;
                                            break;
                                    }
                                }
                            }
                            //////// Set the flag if matched
                            if (matched == false)
                            {
                                rowMatched = false;
                                break;
                            }
                            rowMatched = true;
                        }
                    }
                }
                else
                {
                    rowMatched = true;
                }
                if (rowMatched == true)
                { return true; }
            }
            // Reached when no row satisfied any group, or when RowCount is zero.
            return false;
        }



    }
}
