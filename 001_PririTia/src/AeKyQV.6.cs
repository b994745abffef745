/*
 * Implements a set of table steps on a shared current table, stored under the key "ᴁ Current
 * Table" in Aekxz5w; each step creates an empty aeTable there if the key is missing. Each step
 * reads its settings through helpers keyed by raldaDex.g entries and turns column names or numbers
 * into zero-based indexes. It then hands the work to one aeTable method and, on success, stores
 * the returned table back under the same key. A null return means success and any other string is
 * an error text; an error coming from aeTable is read from the result's Aevw5qy. Every step except
 * CombineColumnsAsync returns null at once when Aek3xqV is 0, and the lookup and merge steps take
 * their second table from a variable or from another named entry in Aekxz5w.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
namespace PririTia;

public partial class AeKyQV
{
    /// <summary>
    /// Builds a new table with table.AeQywz from two settings and a list of items, and makes it the
    /// current table only when AeQywz reports no error.
    /// </summary>
    private async Task<string> TransformTableAsync(string parameters, 
        CancellationTokenSource cts)
    {
        // Check if a "current table" exists.
        if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
        {
            // Later steps read this key with the indexer, so the entry is created here to keep
            // that read from throwing KeyNotFoundException.
            this.Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
        }
        aeTable table = this.Aekxz5w["ᴁ Current Table"];

        // Empty Table
        if (table.Aek3xqV == 0)
        {
            // Nothing to do, no error
            return null;
        }

        // All settings are read before the cancellation check, so reading them runs even for a
        // cancelled request.
        string prefix = Ae7xY5gk(raldaDex.g[715]);
        string firstSetting = Ae7xY5gk(raldaDex.g[716]);
        string secondSetting = Ae7xY5gk(raldaDex.g[717]);
        List<string> items = AeQV8wv(raldaDex.g[718]);

        // Cancellation is checked only once, before the transform starts; it returns the text at
        // raldaDex.g[48] as the error and leaves the current table untouched.
        if (cts.IsCancellationRequested)
        {
            await Task.Yield();
            return raldaDex.g[48];
        }

        if (!string.IsNullOrEmpty(prefix))
        {
            List<string> prefixedItems = new List<string>();
            foreach (string item in items)
            {
                // Each item gets the prefix and raldaDex.AeKb0q6z in front of it, so prefix "P"
                // and item "x" give "P", then AeKb0q6z, then "x"; the order of the items is kept.
                prefixedItems.Add(prefix + raldaDex.AeKb0q6z + item);
            }
            aeTable tableNew = await table.AeQywz(firstSetting, secondSetting, prefixedItems, cts);
            // When Aevw5qy is not empty the old current table stays in place and that text becomes
            // the step's error.
            if (string.IsNullOrEmpty(tableNew.Aevw5qy))
            {
                // No error: the result becomes the current table
                this.Aekxz5w["ᴁ Current Table"] = tableNew;
            }
            else
            {
                return tableNew.Aevw5qy;
            }
        }
        else
        {
            // With no prefix the raw item list goes to AeQywz unchanged.
            aeTable tableNew = await table.AeQywz(firstSetting, secondSetting, items, cts);
            if (string.IsNullOrEmpty(tableNew.Aevw5qy))
            {
                // No error: the result becomes the current table
                this.Aekxz5w["ᴁ Current Table"] = tableNew;
            }
            else
            {
                return tableNew.Aevw5qy;
            }
        }

        // Return null string means everything went ok
        return null;
    }

    /// <summary>
    /// Resolves a list of columns, given by number or by name, to indexes and combines them through
    /// table.Ae9qV5y0k using a delimiter. It does not check Aek3xqV, so an empty table still
    /// reaches Ae9qV5y0k.
    /// </summary>
    private async Task<string> CombineColumnsAsync(string parameters,
        CancellationTokenSource cts)
    {
        // Check if a "current table" exists.
        if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
        {
            this.Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
        }
        aeTable table = this.Aekxz5w["ᴁ Current Table"];

        string error = null;
        // columnCount is the upper bound both for column numbers and for the name search below.
        int columnCount = table.AeJBQ6w.Count;
        SortedDictionary<int, string> columnNames = table.AeJBQ6w;
        bool byNumber = AeQ8q1jB(raldaDex.g[622]);

        bool firstOption = AeQ8q1jB(raldaDex.g[719]);
        bool secondOption = AeQ8q1jB(raldaDex.g[720]);
        string textSetting = Ae7xY5gk(raldaDex.g[674]);
        string delimiter = Ae7xY5gk(raldaDex.g[721]);
        // The delimiter setting is compared, ignoring case, against a chain of keywords, and the
        // first match replaces it with its character or text. Text that matches no keyword is used
        // as the delimiter literally.
        if (delimiter.Equals(raldaDex.g[722], StringComparison.OrdinalIgnoreCase))
        {
            // For this keyword the delimiter comes from a second setting instead of a fixed value.
            delimiter = Ae7xY5gk(raldaDex.g[723]);
        }
        else if (delimiter.Equals(raldaDex.g[724], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = "";
        }
        else if (delimiter.Equals(raldaDex.g[725], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = char.ToString(' ');
        }
        else if (delimiter.Equals(raldaDex.g[726], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = char.ToString(',');
        }
        else if (delimiter.Equals(raldaDex.g[727], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = "\t";
        }
        else if (delimiter.Equals(raldaDex.g[728], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = raldaDex.g[729];
        }
        else if (delimiter.Equals(raldaDex.g[730], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = "\n";
        }
        else if (delimiter.Equals(raldaDex.g[731], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = raldaDex.g[732];
        }

        // A null or empty column list is an error, so nothing is combined without at least one
        // column.
        List<string> columns = AeQV8wv(raldaDex.g[733]);
        // Empty column list
        if (columns == null || columns.Count == 0)
        {
            return raldaDex.g[734];
        }

        List<int> indexes = new List<int>();
        foreach (string column in columns)
        {
            int index = -1;
            if (byNumber)
            {
                // input column is number
                string text = column;
                // Keep the part before the first space
                if (text.Contains(char.ToString(' ')))
                {
                    // For an entry like "3 Price" only "3" is kept, so entries that carry a label
                    // after the number still parse.
                    text = text.Substring(0, text.IndexOf(' '));
                }
                // Only the upper bound is checked here: a number equal to or above columnCount
                // returns an error that names the whole original entry.
                int number = raldaDex.AejgYV(text);
                index = number;
                if (number >= columnCount)
                {
                    return raldaDex.g[735] + raldaDex.AeKb0q6z + column;
                }
            }
            else
            {
                // input column is column name
                string cName = column;
                // Keep the part after the first space
                if (cName.Contains(char.ToString(' ')))
                {
                    // For an entry like "3 Price" only "Price" is kept, so the same labelled
                    // entries work in name mode.
                    cName = cName.Substring(cName.IndexOf(' ') + 1);
                }
                bool found = false;
                // The loop reads columnNames[i] for every i from 0 to columnCount - 1, so it
                // expects keys from 0 to count - 1 with no gaps; a missing key makes the indexer
                // throw KeyNotFoundException. Names are compared after ToLower, so "price" matches
                // "Price", and the first match wins.
                for (int i = 0; i < columnCount; i++)
                {
                    if (cName.ToLower() == columnNames[i].ToLower())
                    {
                        index = i;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // The name is not recognized
                    return raldaDex.g[735] + raldaDex.AeKb0q6z + cName;
                }
            }
            // Indexes are kept in input order and duplicates are not removed, so the same column
            // can be given twice.
            indexes.Add(index);
        }

        // Errors come back in the new table's Aevw5qy rather than as an exception; the current
        // table is replaced only when that field is empty.
        aeTable tableNew = await table.Ae9qV5y0k(indexes, delimiter, firstOption, secondOption,
            textSetting, cts);
        if (string.IsNullOrEmpty(tableNew.Aevw5qy))
        {
            // No error: the result becomes the current table
            this.Aekxz5w["ᴁ Current Table"] = tableNew;
        }
        else
        {
            return tableNew.Aevw5qy;
        }

        // Reaching this point returns null, the success signal.
        return error;
    }

    /// <summary>
    /// Resolves a second table and one column in each table, checks that the two column types
    /// agree, and calls table.Aeqy0wX to look up values from the second table into the current one.
    /// </summary>
    private async Task<string> LookupTableAsync(string parameters,
        CancellationTokenSource cts)
    {
        // Check if a "current table" exists.
        if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
        {
            this.Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
        }
        aeTable table = this.Aekxz5w["ᴁ Current Table"];

        // Empty Table
        if (table.Aek3xqV == 0)
        {
            // Nothing to do, no error
            return null;
        }

        // Table name
        string tableName = Ae7xY5gk(raldaDex.g[614]);
        // The table name and the variable name are each passed through Ae5vvV before use, so both
        // can be produced by that call rather than taken literally.
        tableName = await Ae5vvV(tableName, cts);

        // Variable
        string variableName = Ae7xY5gk(raldaDex.g[615]);
        variableName = await Ae5vvV(variableName, cts);

        aeTable table2 = null;
        // A non-empty variable name takes precedence, and the table name is then ignored even if
        // it is set.
        if (!string.IsNullOrEmpty(variableName))
        {
            table2 = await Ae2jBjj.Aeg8gy(variableName, cts);
        }
        else
        {
            if (!string.IsNullOrEmpty(tableName))
            {
                if (!this.Aekxz5w.TryGetValue(tableName, out table2))
                {
                    // A table name with no entry in Aekxz5w is an error of its own, separate from
                    // the case where no source was given at all.
                    return raldaDex.g[679];
                }
            }
        }

        // Reached with null when neither name was given or when Aeg8gy returned null; both cases
        // give the same error.
        if (table2 == null)
        {
            return raldaDex.g[680];
        };

        // Column Names
        List<string> columns = AeQV8wv(raldaDex.g[620]);

        string matchColumnName = Ae7xY5gk(raldaDex.g[736]);

        int matchColumn = -1;
        // An explicit column number, when AeJxXQ reports it, wins over the column name; a name is
        // searched only when no number applies.
        if (AeJxXQ(raldaDex.g[737]))
        {
            matchColumn = AeJ0gv6x(raldaDex.g[737]);
        }
        else if (!string.IsNullOrEmpty(matchColumnName))
        {
            // Look up the column by name
            int colNum = table.AeJBQ6w.Count;
            for (int i = 0; i < colNum; i++)
            {
                // The name comparison here is exact and case-sensitive, unlike the ToLower
                // comparison in CombineColumnsAsync.
                if (table.AekqkZ(i) == matchColumnName)
                {
                    matchColumn = i;
                    break;
                }
            }
        }

        if (matchColumn == -1)
        {
            return raldaDex.g[738];
        }

        string lookupColumnName = Ae7xY5gk(raldaDex.g[739]);

        int lookupColumn = -1;
        // The lookup column is resolved the same way but against table2's columns.
        if (AeJxXQ(raldaDex.g[740]))
        {
            lookupColumn = AeJ0gv6x(raldaDex.g[740]);
        }
        else if (!string.IsNullOrEmpty(lookupColumnName))
        {
            // Look up the column by name
            int colNum = table2.AeJBQ6w.Count;
            for (int i = 0; i < colNum; i++)
            {
                if (table2.AekqkZ(i) == lookupColumnName)
                {
                    lookupColumn = i;
                    break;
                }
            }
        }

        if (lookupColumn == -1)
        {
            return raldaDex.g[741];
        }

        AeQ8q1jB(raldaDex.g[682]);

        // This flag is read with a literal key, not with a raldaDex.g entry.
        bool ignoreCase =
        AeQ8q1jB("ignorecase");

        bool option = AeQ8q1jB(raldaDex.g[683]);

        // Three separate modes are parsed through Ae5j0qKj and passed on to Aeqy0wX unchanged.
        AeKyQV.AeJ8bvk firstMode = Ae5j0qKj(Ae7xY5gk(raldaDex.g[684]));
        AeKyQV.AeJ8bvk secondMode = Ae5j0qKj(Ae7xY5gk(raldaDex.g[685]));
        AeKyQV.AeJ8bvk thirdMode = Ae5j0qKj(Ae7xY5gk(raldaDex.g[686]));

        string result = null;

        // A type value above zero on both sides must be equal; for example types 2 and 3 give the
        // error below.
        int matchType = table.AeXQ1wk(matchColumn);
        int lookupType = table2.AeXQ1wk(lookupColumn);
        if (matchType > 0 && lookupType > 0 &&
            matchType != lookupType)
        {
            return raldaDex.g[742];
        }

        // When either type is 0 or less, Aeqy0wX is skipped, result stays null and the step
        // reports success without changing anything.
        if (matchType > 0 && lookupType > 0)
        {
            result = await table.Aeqy0wX(table2, matchColumn, lookupColumn, columns, ignoreCase,
                option, firstMode, secondMode, thirdMode, cts);
        }
        // The entry is set back to the same table object whether or not Aeqy0wX returned an error
        // string.
        this.Aekxz5w["ᴁ Current Table"] = table;
        return result;
    }

    /// <summary>
    /// Resolves a second table as LookupTableAsync does and merges it with the current table into a
    /// new output table through table.Ae3q9vy3v.
    /// </summary>
    private async Task<string> MergeTablesAsync(string parameters,
        CancellationTokenSource cts)
    {
        // Check if a "current table" exists.
        if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
        {
            this.Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
        }
        aeTable table = this.Aekxz5w["ᴁ Current Table"];

        // Empty Table
        if (table.Aek3xqV == 0)
        {
            // Nothing to do, no error
            return null;
        }

        // Table name
        string tableName = Ae7xY5gk(raldaDex.g[614]);
        tableName = await Ae5vvV(tableName, cts);

        // Variable
        string variableName = Ae7xY5gk(raldaDex.g[615]);
        variableName = await Ae5vvV(variableName, cts);

        // The variable name wins over the table name, and the same two errors apply when no source
        // resolves.
        aeTable table2 = null;
        if (!string.IsNullOrEmpty(variableName))
        {
            table2 = await Ae2jBjj.Aeg8gy(variableName, cts);
        }
        else
        {
            if (!string.IsNullOrEmpty(tableName))
            {
                if (!this.Aekxz5w.TryGetValue(tableName, out table2))
                {
                    return raldaDex.g[679];
                }
            }
        }

        if (table2 == null)
        {
            return raldaDex.g[680];
        };

        // Output table
        aeTable tableOut1 = new aeTable(this);

        // Column Names
        List<string> columns = AeQV8wv(raldaDex.g[576]);
        // At least one column is required, so an empty list stops the step before any output table
        // is used.
        if (columns == null || columns.Count == 0)
        {
            return raldaDex.g[743];
        }

        bool ignoreCase =
        AeQ8q1jB("ignorecase");

        bool option = AeQ8q1jB(raldaDex.g[683]);
        bool secondOption = AeQ8q1jB(raldaDex.g[744]);
        bool thirdOption = AeQ8q1jB(raldaDex.g[745]);

        // Ae3q9vy3v fills tableOut1, which starts as an empty aeTable, and returns an error string
        // or null.
        string result = await table.Ae3q9vy3v(
            table2, tableOut1, columns, ignoreCase, option, secondOption, thirdOption, cts);

        // The current table becomes tableOut1 even when result is an error text, so the previous
        // current table is replaced in both cases.
        this.Aekxz5w["ᴁ Current Table"] = tableOut1;

        return result;
    }

    /// <summary>
    /// Filters the current table through table.AeQYWB by a match column and a value column. When
    /// extended is true and the flag at raldaDex.g[758] is set, it also builds a date interval from
    /// the settings and the column's own date range. The extended flag gates several settings,
    /// which keep false, empty or null defaults otherwise.
    /// </summary>
    private async Task<string> FilterTableAsync(string parameters, bool extended,
        CancellationTokenSource cts)
    {
        // Check if a "current table" exists.
        if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
        {
            this.Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
        }
        aeTable table = this.Aekxz5w["ᴁ Current Table"];

        // Empty Table
        if (table.Aek3xqV == 0)
        {
            // Nothing to do, no error
            return null;
        }

        // byName starts true. If a value is present under raldaDex.g[622] it decides alone,
        // inverted; otherwise the flag at raldaDex.g[619] must be true to keep name mode.
        bool byName = true;
        if (AeJxXQ(raldaDex.g[622]))
        {
            byName = !AeQ8q1jB(raldaDex.g[622]);
        }
        else
        {
            if (!AeQ8q1jB(raldaDex.g[619]))
            {
                byName = false;
            }
        }

        string columnNumbers = string.Empty;
        if (extended)
        {
            // columnNumbers is filled only in extended mode, so the comma-separated branch below
            // can only run then.
            columnNumbers = Aeq6y8gz(raldaDex.g[623]);
        }

        List<string> columns = AeQV8wv(raldaDex.g[746]);

        bool ignoreCase = false;
        if (extended)
        {
            ignoreCase = AeQ8q1jB("ignorecase");
        }

        // Match on
        string matchColumnName = Ae7xY5gk(raldaDex.g[747]);

        // optionA, optionB and optionC all stay false unless extended is true.
        bool optionA = false;
        if (extended)
        {
            optionA = AeQ8q1jB(raldaDex.g[748]);
        }

        bool optionB = false;
        if (extended)
        {
            optionB = AeQ8q1jB(raldaDex.g[749]);
        }

        bool optionC = false;
        if (extended)
        {
            optionC = AeQ8q1jB(raldaDex.g[750]);
        }

        string valueColumnName = Ae7xY5gk(raldaDex.g[751]);
        AeKyQV.AeJ8bvk valueMode = Ae5j0qKj(Ae7xY5gk(raldaDex.g[752]));

        string dateFormat = null;
        if (extended)
        {
            dateFormat = Ae7xY5gk(raldaDex.g[753]);
        }
        // dateFormat is null when extended is false, so it falls through to the default below; a
        // keyword match swaps in a second setting.
        if (dateFormat == raldaDex.g[754])
        {
            dateFormat = Ae7xY5gk(raldaDex.g[755]);
        }
        // Both an empty setting and a keyword that leads to an empty second setting end up with
        // the "yyyy-MM-dd" format.
        if (string.IsNullOrEmpty(dateFormat))
        {
            // Default date format
            dateFormat = "yyyy-MM-dd";
        }

        List<int> columnIndexes = new List<int>();

        // Three ways to build columnIndexes: a comma-separated number string, the column list read
        // as numbers, or the column list read as names.
        if (!byName && !string.IsNullOrEmpty(columnNumbers))
        {
            if (extended)
            {
                // A value such as "0,2" gives the indexes 0 and 2, each parsed by raldaDex.AejgYV.
                string[] strColsMatch = columnNumbers.Split(',');
                foreach (string col in strColsMatch)
                {
                    int i = raldaDex.AejgYV(col);
                    columnIndexes.Add(i);
                }
            }
        }
        else if (!byName)
        {
            foreach (string row in columns)
            {
                int i = raldaDex.AejgYV(row);
                columnIndexes.Add(i);
            }
        }
        else
        {
            // Names are matched exactly and case-sensitively against AeJBQ6w.
            foreach (string column in columns)
            {
                int i = -1;
                int m = table.AeJBQ6w.Count;
                for (int i2 = 0; i2 < m; i2++)
                {
                    if (table.AeJBQ6w[i2] == column)
                    {
                        i = i2;
                        break;
                    }
                }

                // Unknown column: add it, it becomes the last one
                if (i <= -1)
                {
                    // An unknown name is added to the current table through Ae2xZ3wW and gets the
                    // last index. This change stays on the table even if the step later returns an
                    // error.
                    table.Ae2xZ3wW(column);
                    i = table.AeJBQ6w.Count - 1;
                }

                columnIndexes.Add(i);
            }
        }

        // Both columns start at 0 and are overwritten by whichever branch below runs.
        int matchColumn = 0;
        int valueColumn = 0;

        // In name mode a name that is not found leaves -1, which the checks after this block turn
        // into an error.
        if (byName)
        {
            int i = -1;
            {
                int m = table.AeJBQ6w.Count;
                for (int i2 = 0; i2 < m; i2++)
                {
                    if (table.AeJBQ6w[i2] == matchColumnName)
                    {
                        i = i2;
                        break;
                    }
                }
            }

            matchColumn = i;

            int j = -1;
            {
                int m = table.AeJBQ6w.Count;
                for (int i2 = 0; i2 < m; i2++)
                {
                    if (table.AeJBQ6w[i2] == valueColumnName)
                    {
                        j = i2;
                        break;
                    }
                }
            }
            valueColumn = j;
            table.AeXQ1wk(valueColumn);

        }
        else
        {
            // In number mode only the text before the first space counts, so "2 Amount" resolves
            // to column 2.
            if (matchColumnName.Contains(char.ToString(' ')))
            {
                matchColumnName = matchColumnName.Substring(0, matchColumnName.IndexOf(' '));
            }
            matchColumn = raldaDex.AejgYV(matchColumnName);

            if (valueColumnName.Contains(char.ToString(' ')))
            {
                valueColumnName = valueColumnName.Substring(0, valueColumnName.IndexOf(' '));
            }
            valueColumn = raldaDex.AejgYV(valueColumnName);

            table.AeXQ1wk(valueColumn);
        }

        // A negative match column or value column stops the step before any filtering and leaves
        // the table unchanged.
        if (matchColumn < 0)
        {
            return raldaDex.g[756];
        }

        if (valueColumn < 0)
        {
            return raldaDex.g[757];
        }
        // If this flag is set but extended is false, neither branch runs and the method returns
        // null with the table unchanged.
        if (AeQ8q1jB(raldaDex.g[758]))
        {
            if (extended)
            {
                // dateFilter is passed to AeQYWB; the start and end dates are worked out from the
                // settings below.
                AeKyQV.AeG6w4y dateFilter = Ae1qq1j4x(Ae7xY5gk(raldaDex.g[759]));
                AeQ8q1jB(raldaDex.g[760]);
                string startText = Ae7xY5gk(raldaDex.g[761]);
                bool useRange = AeQ8q1jB(raldaDex.g[762]);
                bool usePeriod = AeQ8q1jB(raldaDex.g[763]);
                int periodCount = AeJ0gv6x(raldaDex.g[764]);
                AeKyQV.Ae1kJ0zw periodUnit = Ae0x5qwg(Ae7xY5gk(raldaDex.g[765]));
                AeQ8q1jB(raldaDex.g[766]);

                // End of the date interval
                string endText = Ae7xY5gk(raldaDex.g[767]);
                AeKyQV.Ae6jqGY endType = AeQ0vyG(Ae7xY5gk(raldaDex.g[768]));

                // MaxValue and MinValue act as markers meaning the column range is unknown; they
                // are replaced only when the match column's type is 3.
                DateTime columnMin = DateTime.MaxValue;
                DateTime columnMax = DateTime.MinValue;
                if (table.AeXQ1wk(matchColumn) == 3)
                {
                    table.Ae5x9ky0w(matchColumn, out columnMin, out columnMax);
                }

                // Without an explicit end text or end type, the end defaults to the column's
                // latest date.
                DateTime endDate = columnMax;
                if (!string.IsNullOrEmpty(endText))
                {
                    // Convert.ToDateTime parses with the current culture and throws
                    // FormatException on text it cannot read.
                    endDate = Convert.ToDateTime(endText);
                }
                else if (endType != default(AeKyQV.Ae6jqGY))
                {
                    DateTime today = DateTime.Today;
                    // Each end type below is worked out from DateTime.Today; this one uses today
                    // itself.
                    if (endType == AeKyQV.Ae6jqGY.Ae3v6vjG)
                    {
                        endDate = today;
                    }
                    else if (endType == AeKyQV.Ae6jqGY.AekQ7j4w)
                    {
                        // One day before today.
                        endDate = today.AddDays(-1);
                    }
                    else if (endType == AeKyQV.Ae6jqGY.AeKkkk)
                    {
                        // DayOfWeek runs from Sunday = 0 to Saturday = 6, so days is 0 to 6: on a
                        // Wednesday it is 3, the coming Saturday, and on a Saturday it is today.
                        int days = 6 - (int)today.DayOfWeek;
                        if (days < 0) { days += 7; }
                        endDate = today.AddDays(days);
                    }
                    else if (endType == AeKyQV.Ae6jqGY.AexKVq)
                    {
                        // Gives the coming Sunday: on a Wednesday -3 becomes 4, and on a Sunday it
                        // stays 0, which is today.
                        int days = 0 - (int)today.DayOfWeek;
                        if (days < 0) { days += 7; }
                        endDate = today.AddDays(days);
                    }
                    else if (endType == AeKyQV.Ae6jqGY.Ae0k9q0j3z)
                    {
                        // Last day of the current month: the first of the month, plus one month,
                        // minus one day, so any day in February gives the last day of February.
                        endDate = new DateTime(today.Year, today.Month, 1);
                        endDate = endDate.AddMonths(1);
                        endDate = endDate.AddDays(-1);
                    }
                    else if (endType == AeKyQV.Ae6jqGY.AeXkv3j)
                    {
                        // Last day of the current quarter, for example any day in May gives the
                        // day before July 1, which is June 30.
                        int month = today.Month;
                        if (month >= 1 && month <= 3)
                        {
                            endDate = new DateTime(today.Year, 4, 1);
                            endDate = endDate.AddDays(-1);
                        }
                        else if (month >= 4 && month <= 6)
                        {
                            endDate = new DateTime(today.Year, 7, 1);
                            endDate = endDate.AddDays(-1);
                        }
                        else if (month >= 7 && month <= 9)
                        {
                            endDate = new DateTime(today.Year, 10, 1);
                            endDate = endDate.AddDays(-1);
                        }
                        else if (month >= 10 && month <= 12)
                        {
                            endDate = new DateTime(today.Year + 1, 1, 1);
                            endDate = endDate.AddDays(-1);
                        }
                    }
                    else if (endType == AeKyQV.Ae6jqGY.Ae9k7kKV)
                    {
                        // The day before January 1 of next year, which is December 31 of this
                        // year.
                        endDate = new DateTime(today.Year + 1, 1, 1);
                        endDate = endDate.AddDays(-1);
                    }
                    else if (endType == AeKyQV.Ae6jqGY.AekKxq)
                    {
                        // Gives the latest Saturday on or before today: on a Wednesday 3 becomes
                        // -4, and on a Saturday 0 stays 0, which is today.
                        int days = (int)DayOfWeek.Saturday - (int)today.DayOfWeek;
                        if (days > 0) { days -= 7; }
                        endDate = today.AddDays(days);
                    }
                    else if (endType == AeKyQV.Ae6jqGY.AeX2k1kz)
                    {
                        // days is never above 0 here, so this is the latest Sunday on or before
                        // today; a Wednesday gives -3.
                        int days = 0 - (int)today.DayOfWeek;
                        if (days > 0) { days -= 7; }
                        endDate = today.AddDays(days);
                    }
                    else if (endType == AeKyQV.Ae6jqGY.AeKqQ6x)
                    {
                        // The day before the first of this month, the last day of the previous
                        // month.
                        endDate = new DateTime(today.Year, today.Month, 1);
                        endDate = endDate.AddDays(-1);
                    }
                    else if (endType == AeKyQV.Ae6jqGY.AeXKk6j)
                    {
                        // Last day of the previous quarter, for example any day in May gives the
                        // day before April 1, which is March 31.
                        int month = today.Month;
                        if (month >= 1 && month <= 3)
                        {
                            endDate = new DateTime(today.Year, 1, 1);
                            endDate = endDate.AddDays(-1);
                        }
                        else if (month >= 4 && month <= 6)
                        {
                            endDate = new DateTime(today.Year, 4, 1);
                            endDate = endDate.AddDays(-1);
                        }
                        else if (month >= 7 && month <= 9)
                        {
                            endDate = new DateTime(today.Year, 7, 1);
                            endDate = endDate.AddDays(-1);
                        }
                        else if (month >= 10 && month <= 12)
                        {
                            endDate = new DateTime(today.Year, 10, 1);
                            endDate = endDate.AddDays(-1);
                        }
                    }
                    else if (endType == AeKyQV.Ae6jqGY.Aek5kxj)
                    {
                        // December 31 of the previous year.
                        endDate = new DateTime(today.Year, 1, 1);
                        endDate = endDate.AddDays(-1);
                    }
                }

                // With no end found the step returns null and leaves the table unchanged.
                if (endDate == DateTime.MinValue)
                {
                    // This happens when there is no end text, the end type is the default, and the
                    // match column is not of type 3, so columnMax kept its MinValue marker.
                    return null;
                }

                // The start defaults to the column's earliest date; an explicit start text wins,
                // then a rolling range, then a calendar period.
                DateTime startDate = columnMin;
                if (!string.IsNullOrEmpty(startText))
                {
                    startDate = Convert.ToDateTime(startText);
                }
                else if (useRange)
                {
                    if (periodUnit == AeKyQV.Ae1kJ0zw.Ae5bz1v3v)
                    {
                        // A count of 7 starts 6 days before the end, so the range covers 7 days
                        // including the end day.
                        startDate = endDate.AddDays(-1 * periodCount + 1);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.AevwJq)
                    {
                        // Both of these units step back 7 days per count, for example a count of 2
                        // starts 14 days before the end.
                        startDate = endDate.AddDays(-7 * periodCount);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.AekwZG)
                    {
                        startDate = endDate.AddDays(-7 * periodCount);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.AeVvj3z)
                    {
                        // AddMonths clamps to the month's length, so one month before March 31 is
                        // the last day of February.
                        startDate = endDate.AddMonths(-1 * periodCount);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.Ae7k5w8jb)
                    {
                        startDate = endDate.AddMonths(-3 * periodCount);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.Aev3wJx)
                    {
                        startDate = endDate.AddYears(-1 * periodCount);
                    }
                }
                else if (usePeriod)
                {
                    // In this branch the start is aligned to a calendar boundary after the end
                    // date and then stepped back by the count, rather than counted from the end
                    // day itself.
                    if (periodUnit == AeKyQV.Ae1kJ0zw.Ae5bz1v3v)
                    {
                        startDate = endDate.AddDays(-1 * periodCount + 1);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.AevwJq)
                    {
                        // The anchor is the Sunday after the Saturday on or after the end; for an
                        // end on a Wednesday with a count of 1, the start is the Sunday 3 days
                        // before it.
                        int days = 6 - (int)endDate.DayOfWeek;
                        if (days < 0) { days += 7; } // Make sure number of days is positive
                        DateTime anchor = endDate.AddDays(days + 1);

                        startDate = anchor.AddDays(-7 * periodCount);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.AekwZG)
                    {
                        // The anchor is the Monday after the Sunday on or after the end; for an
                        // end on a Wednesday with a count of 1, the start is the Monday 2 days
                        // before it.
                        int days = 0 - (int)endDate.DayOfWeek;
                        if (days < 0) { days += 7; } // Make sure number of days is positive
                        DateTime anchor = endDate.AddDays(days + 1);
                        startDate = anchor.AddDays(-7 * periodCount);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.AeVvj3z)
                    {
                        // The first day of the next month, stepped back by the count; an end in
                        // May with a count of 2 gives April 1.
                        DateTime anchor = new DateTime(endDate.Year, endDate.Month, 1);
                        anchor = anchor.AddMonths(1);
                        startDate = anchor.AddMonths(-1 * periodCount);
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.Ae7k5w8jb)
                    {
                        // The first day of the next quarter minus 3 months per count; an end in
                        // May with a count of 1 gives April 1.
                        int month = endDate.Month;
                        if (month >= 1 && month <= 3)
                        {
                            DateTime anchor = new DateTime(endDate.Year, 4, 1);
                            startDate = anchor.AddMonths(-3 * periodCount);
                        }
                        else if (month >= 4 && month <= 6)
                        {
                            DateTime anchor = new DateTime(endDate.Year, 7, 1);
                            startDate = anchor.AddMonths(-3 * periodCount);
                        }
                        else if (month >= 7 && month <= 9)
                        {
                            DateTime anchor = new DateTime(endDate.Year, 10, 1);
                            startDate = anchor.AddMonths(-3 * periodCount);
                        }
                        else if (month >= 10 && month <= 12)
                        {
                            DateTime anchor = new DateTime(endDate.Year + 1, 1, 1);
                            startDate = anchor.AddMonths(-3 * periodCount);
                        }
                    }
                    else if (periodUnit == AeKyQV.Ae1kJ0zw.Aev3wJx)
                    {
                        // January 1 of the next year minus the count; a count of 1 gives January 1
                        // of the end's year.
                        DateTime anchor = new DateTime(endDate.Year + 1, 1, 1);
                        startDate = anchor.AddYears(-1 * periodCount);
                    }
                }

                // Keeps the interval non-inverted, whatever the period count or the explicit texts
                // produced. A start still at MaxValue is left for the check below.
                if (startDate > endDate && startDate != DateTime.MaxValue)
                {
                    // For example a count of 0 in period mode puts the anchor after the end, so
                    // the start is pulled back to the end date and the interval becomes a single
                    // day.
                    startDate = endDate;
                }

                // No usable date interval
                if (startDate == DateTime.MaxValue ||
                    endDate == DateTime.MinValue)
                {
                    // A start still at MaxValue means no start text, no range or period, and no
                    // date range read from the column.
                    return null;
                }

                // Both dates go in as non-null values; an error in Aevw5qy is returned and the
                // current table keeps its old value.
                aeTable filtered = await table.AeQYWB(
                    columnIndexes, ignoreCase, optionA, matchColumn, valueColumn, valueMode, dateFormat, dateFilter, new DateTime?(startDate), new DateTime?(endDate),
                    optionB, optionC, cts);
                if (!string.IsNullOrEmpty(filtered.Aevw5qy))
                {
                    return filtered.Aevw5qy;
                }
                this.Aekxz5w["ᴁ Current Table"] = filtered;
            }
        }
        else
        {
            // Without date filtering, AeG6w4y.Ae8vWQ9j and two null dates are passed, so AeQYWB
            // gets no interval.
            aeTable filtered = await table.AeQYWB(
                columnIndexes, ignoreCase, optionA, matchColumn, valueColumn, valueMode, dateFormat, AeKyQV.AeG6w4y.Ae8vWQ9j, default, default, optionB, optionC,
                cts);
            if (!string.IsNullOrEmpty(filtered.Aevw5qy))
            {
                return filtered.Aevw5qy;
            }

            // No error: the result becomes the current table
            this.Aekxz5w["ᴁ Current Table"] = filtered;
        }

        // Return null string means everything went ok
        return null;
    }

    /// <summary>
    /// Picks a set of columns by number or by name, can widen it to every column from the lowest
    /// selected index to the last, and passes them to table.Ae1qKxg once they all share one type.
    /// </summary>
    private async Task<string> ComputeColumnsAsync(string parameters,
        CancellationTokenSource cts)
    {
        // Check if a "current table" exists.
        if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
        {
            this.Aekxz5w.Add("ᴁ Current Table", new aeTable(this));
        }
        aeTable table = this.Aekxz5w["ᴁ Current Table"];

        // Empty Table
        if (table.Aek3xqV == 0)
        {
            // Nothing to do, no error
            return null;
        }

        SortedDictionary<int, string> columnNames = table.AeJBQ6w;
        // Column types are read by index from Ae7x4xK0v for the same-type check below.
        SortedDictionary<int, int> columnTypes = table.Ae7x4xK0v;
        bool byNumber = AeQ8q1jB(raldaDex.g[622]);

        bool toLastColumn = false;
        List<int> columnIndexes = new List<int>();
        int columnCount = table.AeJBQ6w.Count;
        if (byNumber)
        {
            // input column is number
            List<string> columns = AeQV8wv(raldaDex.g[577]);
            // "ZZZ" anywhere in the number list turns on the range to the last column and is
            // itself skipped.
            if (columns.Contains("ZZZ"))
            {
                toLastColumn = true;
            }
            foreach (string column in columns)
            {
                if (column == "ZZZ")
                {
                    continue;
                }
                int i = raldaDex.AejgYV(column);
                // A number at or above the column count is dropped quietly when the range is on
                // and is an error otherwise.
                if (i < columnCount)
                {
                    columnIndexes.Add(i);
                }
                else
                if (!toLastColumn)
                {
                    return raldaDex.g[769] + raldaDex.AeKb0q6z + column;
                }
            }
        }
        else
        {
            // input column is column name
            List<string> columns = AeQV8wv(raldaDex.g[576]);
            // "LastColumn" in the name list plays the same role as "ZZZ" in the number list.
            if (columns.Contains("LastColumn"))
            {
                toLastColumn = true;
            }
            foreach (string column in columns)
            {
                if (column == "LastColumn")
                {
                    continue;
                }
                bool found = false;
                int m = columnNames.Count;
                for (int i = 0; i < m; i++)
                {
                    // Names are compared after ToLower, and the first match is taken.
                    if (column.ToLower() == columnNames[i].ToLower())
                    {
                        found = true;
                        columnIndexes.Add(i);
                        break;
                    }
                }
                if (!found)
                {
                    // Unknown names are only tolerated when a range to the last column follows a known one
                    if (columnIndexes.Count == 0 || !toLastColumn)
                    {
                        return raldaDex.g[769] + raldaDex.AeKb0q6z + column;
                    }
                }

            }
        }
        // With columns [3, 1] and a count of 5, the sorted list starts at 1 and is replaced by [1,
        // 2, 3, 4], so only the lowest selected index matters.
        if (toLastColumn && columnIndexes.Count > 0)
        {
            // Take every column from the first selected one to the last
            columnIndexes.Sort();
            int first = columnIndexes[0];
            if (first < columnCount)
            {
                columnIndexes.Clear();
                for (int i = first; i < columnCount; i++)
                {
                    columnIndexes.Add(i);
                }
            }
        }

        // Both settings are read before the check below and passed to Ae1qKxg unchanged.
        string firstSetting = Ae7xY5gk(raldaDex.g[770]);
        string secondSetting = Ae7xY5gk(raldaDex.g[771]);

        if (columnIndexes.Count > 0)
        {
            // All columns must share one type
            foreach (int column in columnIndexes)
            {
                // Every selected column must have the same type value as the first one in the
                // list; for example types 2, 2 and 3 give the error.
                if (columnTypes[columnIndexes[0]] != columnTypes[column])
                {
                    return raldaDex.g[772];
                }
            }

            aeTable tableNew = await table.Ae1qKxg(
                columnIndexes, firstSetting, secondSetting, cts);
            if (string.IsNullOrEmpty(tableNew.Aevw5qy))
            {
                this.Aekxz5w["ᴁ Current Table"] = tableNew;
            }
            else
            {
                return tableNew.Aevw5qy;
            }
        }
        else
        {
            // An empty selection is an error; this includes a range request that named no known
            // column.
            return raldaDex.g[773];
        }

        return null;
    }
}
