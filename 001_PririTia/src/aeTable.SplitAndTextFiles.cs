/*
 * Splits one column of the table into several values, either across new columns or across new
 * rows, and breaks person-name and URL text into fixed sets of new text columns. It also copies a
 * row range into a new table and writes or reads the table as delimited text. All of these work
 * through the table's parallel stores: ColumnNames and ColumnTypeCodes keyed by column index, and
 * TextData, NumberData or DateData holding the cells for type codes 1, 2 and 3. The column-adding
 * methods append blank text columns with addColumn and then fill them by indexes counted from the
 * column count taken before the additions. Most long loops poll the CancellationTokenSource once
 * per row or column and then return raldaDex's g[48] result instead of finishing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
namespace PririTia
{
    public partial class aeTable
    {
        /// <summary>
        /// Splits the text of column AevG6gx at each occurrence of the delimiter string AeK2vv1z.
        /// With AeX7kZ8x set, it returns a new table in which each source row is repeated once per
        /// piece, with Aejbxb dropping repeated pieces within a row, and this table is left
        /// unchanged. Otherwise it adds part columns to this table in place. The removal flag
        /// Ae7x9qZV only takes effect in the in-place mode.
        /// </summary>
        public async Task<aeTable> Aej7zjZ(int AevG6gx, string AeK2vv1z, bool Ae7x9qZV, bool AeX7kZ8x, bool Aejbxb, CancellationTokenSource cts)
        {
            // An index outside the named columns returns this table unchanged.
            if (AevG6gx < 0 || AevG6gx >= ColumnNames.Count)
            {
                return this;
            }
            string columnName = ColumnNames[AevG6gx];
            if (AeX7kZ8x)
            {
                aeTable result = new aeTable();
                // pieces collects every row's pieces end to end, and pieceCounts records how many
                // belong to each source row, so the later pass can repeat each other column's
                // value that many times.
                List<string> pieces = (new List<string>());
                int[] pieceCounts = new int[(int)this.RowCount];
                // An empty delimiter never matches, because the inner comparison needs at least
                // one character, so every value then stays whole.
                char[] delimiter = AeK2vv1z.ToCharArray();
                int delimiterLength = (int)delimiter.Length;
                string[] values = ColumnAsText(AevG6gx);
                for (int row = 0; row < (int)values.Length; row++)
                {
                    List<string> rowPieces = (new List<string>());
                    string value = values[row];
                    if (!string.IsNullOrEmpty(value))
                    {
                        char[] chars = value.ToCharArray();
                        int valueLength = (int)chars.Length;
                        int start = 0;
                        // The scan stops once fewer characters remain than the delimiter has, so
                        // chars[pos + matched] never reads past the end. Matching is a plain
                        // character-by-character comparison at each position, with no culture or
                        // case rules.
                        for (int pos = 0; pos + delimiterLength - 1 < valueLength; pos++)
                        {
                            int matched = 0;
                            while (matched < delimiterLength && chars[pos + matched] == delimiter[matched])
                            {
                                matched++;
                                // On a full match, a non-empty piece before it is kept, and pos
                                // jumps to the delimiter's last character so the for loop's
                                // increment resumes right after it. Back-to-back delimiters yield
                                // no empty piece: with ',' on "a,,b" the pieces are "a" and "b".
                                if (matched == delimiterLength)
                                {
                                    if (pos > start)
                                    {
                                        string piece = new string(chars, start, pos - start);
                                        // With Aejbxb set, a piece already in this row's list is
                                        // skipped, so "x;x;y" split on ';' gives two pieces.
                                        // Duplicates in different rows are still kept.
                                        if (!Aejbxb || !rowPieces.Contains(piece))
                                        {
                                            rowPieces.Add(piece);
                                        }
                                    }
                                    pos = pos + delimiterLength - 1;
                                    start = pos + 1;
                                }
                            }
                        }
                        // The text after the last delimiter, if there is any, becomes the final
                        // piece. A trailing delimiter leaves nothing here.
                        if (valueLength > start)
                        {
                            string tail = new string(chars, start, valueLength - start);
                            if (!Aejbxb || !rowPieces.Contains(tail))
                            {
                                rowPieces.Add(tail);
                            }
                        }
                        // A value made only of delimiters produces no piece, so one empty string
                        // is kept to give the row exactly one output row.
                        if (rowPieces.Count == 0)
                        {
                            rowPieces.Add(string.Empty);
                        }
                    }
                    else
                    {
                        // A null or empty value passes through as a single piece, so every source
                        // row yields at least one output row.
                        rowPieces.Add(value);
                    }
                    pieceCounts[row] = (int)rowPieces.Count;
                    pieces.AddRange(rowPieces);
                    // On cancellation this returns whatever raldaDex.ErrorTable builds from g[48], not
                    // the partly built result.
                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return raldaDex.ErrorTable(raldaDex.g[48]);
                    }
                }
                // total is the row count of the new table, and each other column below is
                // stretched to this length. Example: pieceCounts [2, 1] gives total 3 and an
                // expanded column [v0, v0, v1].
                int total = pieces.Count;
                // The loop runs to ColumnTypeCodes.Count and looks each name up with TryGetValue,
                // so an index with no name is left out of the new table.
                for (int column = 0; column < this.ColumnTypeCodes.Count; column++)
                {
                    string name;
                    if (ColumnNames.TryGetValue(column, out name))
                    {
                        if (column == AevG6gx)
                        {
                            // The split column takes the collected pieces in source-row order,
                            // matching the repetition order used for the other columns.
                            string[] splitValues = new string[total];
                            for (int index = 0; index < total; index++)
                            {
                                splitValues[index] = pieces[index];
                            }
                            result.addColumn(splitValues, name);
                        }
                        else if (ColumnTypeCodes[column] == 1 && this.TextData.TryGetValue(column, out var texts))
                        {
                            string[] expandedTexts = new string[total];
                            int target = 0;
                            // Each source value is written pieceCounts[sourceRow] times in a row.
                            // The target >= total checks stop the copy once the new array is full.
                            for (int sourceRow = 0; sourceRow < (int)this.RowCount; sourceRow++)
                            {
                                for (int repeat = 0; repeat < (int)pieceCounts[sourceRow]; repeat++)
                                {
                                    expandedTexts[target] = texts[sourceRow];
                                    target++;
                                    if (target >= total)
                                    {
                                        break;
                                    }
                                }
                                if (target >= total)
                                {
                                    break;
                                }
                            }
                            result.addColumn(expandedTexts, name);
                        }
                        else if (ColumnTypeCodes[column] == 2 && this.NumberData.TryGetValue(column, out var numbers))
                        {
                            double?[] expandedNumbers = new double?[total];
                            int target = 0;
                            for (int sourceRow = 0; sourceRow < (int)this.RowCount; sourceRow++)
                            {
                                for (int repeat = 0; repeat < (int)pieceCounts[sourceRow]; repeat++)
                                {
                                    expandedNumbers[target] = numbers[sourceRow];
                                    target++;
                                    if (target >= total)
                                    {
                                        break;
                                    }
                                }
                                if (target >= total)
                                {
                                    break;
                                }
                            }
                            result.addColumn(expandedNumbers, name);
                        }
                        else if (ColumnTypeCodes[column] == 3 && this.DateData.TryGetValue(column, out var dates))
                        {
                            DateTime?[] expandedDates = new DateTime?[total];
                            int target = 0;
                            for (int sourceRow = 0; sourceRow < (int)this.RowCount; sourceRow++)
                            {
                                for (int repeat = 0; repeat < (int)pieceCounts[sourceRow]; repeat++)
                                {
                                    expandedDates[target] = dates[sourceRow];
                                    target++;
                                    if (target >= total)
                                    {
                                        break;
                                    }
                                }
                                if (target >= total)
                                {
                                    break;
                                }
                            }
                            result.addColumn(expandedDates, name);
                        }
                        else
                        {
                            // A column type other than 1, 2 or 3, or a type whose data is missing,
                            // is added by name through AddEmptyColumn.
                            result.AddEmptyColumn(name);
                        }
                        // Cancellation is also checked after each column of the new table.
                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.ErrorTable(raldaDex.g[48]);
                        }
                    }
                }
                return result;
            }
            // In-place mode: the parts go into new text columns appended to this table, one column
            // per part position.
            char[] delimiterChars = AeK2vv1z.ToCharArray();
            int delimiterSize = (int)delimiterChars.Length;
            // Part n is stored at index baseColumn + n, counted from the column count before
            // anything is added. With 5 columns, parts 1 and 2 land at indexes 5 and 6. AevG6gx is
            // below the old count, so it never equals a part index.
            int baseColumn = this.ColumnNames.Count - 1;
            string[] firstPart = new string[this.RowCount];
            string[] secondPart = new string[this.RowCount];
            int partCount = 2;
            // The first two part columns are always added, even if no value contains the
            // delimiter. Their names join the source name with g[1131] and g[1132].
            this.addColumn(firstPart, string.Concat(columnName, raldaDex.g[1131]));
            this.addColumn(secondPart, string.Concat(columnName, raldaDex.g[1132]));
            string[] cells = ColumnAsText(AevG6gx);
            for (int cellRow = 0; cellRow < (int)cells.Length; cellRow++)
            {
                string cell = cells[cellRow];
                if (cell != null)
                {
                    char[] cellChars = cell.ToCharArray();
                    int cellLength = (int)cellChars.Length;
                    int partStart = 0;
                    // partNumber is the 1-based part that the next piece belongs to. Unlike row
                    // mode, it advances at every delimiter even when the piece before it is empty,
                    // so pieces keep their positions: "a,,b" puts "a" in part 1, nothing in part 2
                    // and "b" in part 3.
                    int partNumber = 1;
                    for (int offset = 0; offset + delimiterSize - 1 < cellLength; offset++)
                    {
                        int matchLength = 0;
                        while (matchLength < delimiterSize && cellChars[offset + matchLength] == delimiterChars[matchLength])
                        {
                            matchLength++;
                            if (matchLength == delimiterSize)
                            {
                                if (offset > partStart)
                                {
                                    // A part beyond the existing part columns adds more columns,
                                    // named with the source name, '-' and the part number, as in
                                    // "-3". Each starts as a fresh array for the whole table, so
                                    // rows already processed hold null in it.
                                    while (partNumber > partCount)
                                    {
                                        string[] extraColumn = new string[this.RowCount];
                                        partCount++;
                                        this.addColumn(extraColumn, string.Concat(columnName, "-", partCount.ToString()));
                                    }
                                    // The write is guarded by ContainsKey, so a part whose
                                    // computed index has no text column is dropped.
                                    if (this.TextData.ContainsKey(baseColumn + partNumber))
                                    {
                                        this.TextData[baseColumn + partNumber][cellRow] = new string(cellChars, partStart, offset - partStart);
                                    }
                                }
                                partNumber++;
                                offset = offset + delimiterSize - 1;
                                partStart = offset + 1;
                            }
                        }
                    }
                    if (cellLength > partStart)
                    {
                        while (partNumber > partCount)
                        {
                            string[] extraColumn = new string[this.RowCount];
                            partCount++;
                            this.addColumn(extraColumn, string.Concat(columnName, "-", partCount.ToString()));
                        }
                        if (this.TextData.ContainsKey(baseColumn + partNumber))
                        {
                            this.TextData[baseColumn + partNumber][cellRow] = new string(cellChars, partStart, cellLength - partStart);
                        }
                    }
                }
                // On cancellation, the part columns already added stay in this table, filled only
                // up to the current row.
                if (cts.IsCancellationRequested)
                {
                    return raldaDex.ErrorTable(raldaDex.g[48]);
                }
            }
            // The source column is handled by RemoveColumn only after all parts are written, because
            // the loop reads it through cells.
            if (Ae7x9qZV)
            {
                RemoveColumn(AevG6gx);
            }
            return this;
        }
        /// <summary>
        /// Splits column AevG6gx at the fixed 1-based character positions in Aex3v2yJ rather than
        /// at a delimiter. The other flags work as in the delimiter overload. A null or empty
        /// position list returns this table unchanged.
        /// </summary>
        public async Task<aeTable> Aej7zjZ(int AevG6gx, string AeK2vv1z, List<int> Aex3v2yJ, bool Ae7x9qZV, bool AeX7kZ8x, bool Aejbxb, CancellationTokenSource cts)
        {
            if (AevG6gx < 0 || AevG6gx >= ColumnNames.Count)
            {
                return this;
            }
            string columnName = ColumnNames[AevG6gx];
            if (Aex3v2yJ == null || Aex3v2yJ.Count == 0)
            {
                return this;
            }
            if (AeX7kZ8x)
            {
                aeTable result = new aeTable();
                List<string> pieces = (new List<string>());
                int[] pieceCounts = new int[(int)this.RowCount];
                string[] values = ColumnAsText(AevG6gx);
                // This iterates RowCount rows and so assumes ColumnAsText returns at least that many
                // values.
                for (int row = 0; row < (int)this.RowCount; row++)
                {
                    List<string> rowPieces = (new List<string>());
                    string value = values[row];
                    if (!string.IsNullOrEmpty(value))
                    {
                        char[] chars = value.ToCharArray();
                        int valueLength = (int)chars.Length;
                        int start = 0;
                        // Each position names the 1-based character that starts a new piece, and
                        // positions are taken in list order. Example: "abcdef" with [3, 5] gives
                        // "ab", "cd" and "ef".
                        foreach (int position in Aex3v2yJ)
                        {
                            // Position 1 would give an empty first piece, and a position past the
                            // end has nothing after it, so both are skipped.
                            if (position <= 1 || position > valueLength)
                            {
                                continue;
                            }
                            // A position not beyond the current start yields no piece but still
                            // moves start to position - 1. Ascending positions give
                            // non-overlapping pieces, while [5, 3] on "abcdef" gives "abcd" and
                            // "cdef".
                            if (position > start + 1)
                            {
                                string piece = new string(chars, start, position - start - 1);
                                if (!Aejbxb || !rowPieces.Contains(piece))
                                {
                                    rowPieces.Add(piece);
                                }
                            }
                            start = position - 1;
                        }
                        // start is at most valueLength - 1 here, so a non-empty value always ends
                        // with a non-empty tail and gives at least one piece.
                        if (valueLength > start)
                        {
                            string tail = new string(chars, start, valueLength - start);
                            if (!Aejbxb || !rowPieces.Contains(tail))
                            {
                                rowPieces.Add(tail);
                            }
                        }
                    }
                    else
                    {
                        rowPieces.Add(value);
                    }
                    pieceCounts[row] = (int)rowPieces.Count;
                    pieces.AddRange(rowPieces);
                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return raldaDex.ErrorTable(raldaDex.g[48]);
                    }
                }
                int total = pieces.Count;
                // Unlike the delimiter overload, names and cell arrays are read by direct
                // indexing. Every index below ColumnTypeCodes.Count must therefore have a name
                // and, for type codes 1 to 3, data.
                for (int column = 0; column < this.ColumnTypeCodes.Count; column++)
                {
                    if (column == AevG6gx)
                    {
                        string[] splitValues = new string[total];
                        for (int index = 0; index < total; index++)
                        {
                            splitValues[index] = pieces[index];
                        }
                        result.addColumn(splitValues, this.ColumnNames[column]);
                    }
                    else if (this.ColumnTypeCodes[column] == 1)
                    {
                        string[] expandedTexts = new string[total];
                        string[] texts = this.TextData[column];
                        int target = 0;
                        for (int sourceRow = 0; sourceRow < (int)this.RowCount; sourceRow++)
                        {
                            for (int repeat = 0; repeat < (int)pieceCounts[sourceRow]; repeat++)
                            {
                                expandedTexts[target] = texts[sourceRow];
                                target++;
                                if (target >= total)
                                {
                                    break;
                                }
                            }
                            if (target >= total)
                            {
                                break;
                            }
                        }
                        result.addColumn(expandedTexts, this.ColumnNames[column]);
                    }
                    else if (this.ColumnTypeCodes[column] == 2)
                    {
                        double?[] expandedNumbers = new double?[total];
                        double?[] numbers = this.NumberData[column];
                        int target = 0;
                        for (int sourceRow = 0; sourceRow < (int)this.RowCount; sourceRow++)
                        {
                            for (int repeat = 0; repeat < (int)pieceCounts[sourceRow]; repeat++)
                            {
                                expandedNumbers[target] = numbers[sourceRow];
                                target++;
                                if (target >= total)
                                {
                                    break;
                                }
                            }
                            if (target >= total)
                            {
                                break;
                            }
                        }
                        result.addColumn(expandedNumbers, this.ColumnNames[column]);
                    }
                    else if (this.ColumnTypeCodes[column] != 3)
                    {
                        result.AddEmptyColumn(this.ColumnNames[column]);
                    }
                    else
                    {
                        DateTime?[] expandedDates = new DateTime?[total];
                        DateTime?[] dates = this.DateData[column];
                        int target = 0;
                        for (int sourceRow = 0; sourceRow < (int)this.RowCount; sourceRow++)
                        {
                            for (int repeat = 0; repeat < (int)pieceCounts[sourceRow]; repeat++)
                            {
                                expandedDates[target] = dates[sourceRow];
                                target++;
                                if (target >= total)
                                {
                                    break;
                                }
                            }
                            if (target >= total)
                            {
                                break;
                            }
                        }
                        result.addColumn(expandedDates, this.ColumnNames[column]);
                    }
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.ErrorTable(raldaDex.g[48]);
                    }
                }
                return result;
            }
            // In-place mode follows the same layout as the delimiter overload: part n is stored at
            // baseColumn + n, and extra parts add columns named with '-' and the part number.
            int baseColumn = this.ColumnNames.Count - 1;
            string[] firstPart = new string[this.RowCount];
            string[] secondPart = new string[this.RowCount];
            int partCount = 2;
            this.addColumn(firstPart, string.Concat(columnName, raldaDex.g[1131]));
            this.addColumn(secondPart, string.Concat(columnName, raldaDex.g[1132]));
            string[] cells = ColumnAsText(AevG6gx);
            // The loop runs to RowCount, so cells must have at least that many entries.
            for (int cellRow = 0; cellRow < (int)this.RowCount; cellRow++)
            {
                string cell = cells[cellRow];
                if (cell != null)
                {
                    char[] cellChars = cell.ToCharArray();
                    int cellLength = (int)cellChars.Length;
                    int partStart = 0;
                    int partNumber = 1;
                    foreach (int splitPosition in Aex3v2yJ)
                    {
                        if (splitPosition <= 1 || splitPosition > cellLength)
                        {
                            continue;
                        }
                        // partNumber advances for every position inside the value, whether or not
                        // a piece was written. Positions past a shorter value are skipped before
                        // the increment, so "abcd" with [3, 5] fills only parts 1 and 2 with "ab"
                        // and "cd".
                        if (splitPosition > partStart + 1)
                        {
                            while (partNumber > partCount)
                            {
                                string[] extraColumn = new string[this.RowCount];
                                partCount++;
                                this.addColumn(extraColumn, string.Concat(columnName, "-", partCount.ToString()));
                            }
                            this.TextData[baseColumn + partNumber][cellRow] = new string(cellChars, partStart, splitPosition - partStart - 1);
                        }
                        partNumber++;
                        partStart = splitPosition - 1;
                    }
                    if (cellLength > partStart)
                    {
                        while (partNumber > partCount)
                        {
                            string[] extraColumn = new string[this.RowCount];
                            partCount++;
                            this.addColumn(extraColumn, string.Concat(columnName, "-", partCount.ToString()));
                        }
                        this.TextData[baseColumn + partNumber][cellRow] = new string(cellChars, partStart, cellLength - partStart);
                    }
                }
            }
            if (Ae7x9qZV)
            {
                RemoveColumn(AevG6gx);
            }
            return this;
        }
        /// <summary>
        /// Breaks the name text in column AevG6gx into five new text columns, named g[1133] to
        /// g[1137]. The code fills them as title, first, middle, last and suffix. Rows are
        /// processed independently, and with Ae7x9qZV set the source column is removed at the end.
        /// </summary>
        public async Task<aeTable> Ae1b3yv(int AevG6gx, bool Ae7x9qZV, CancellationTokenSource cts)
        {
            if (AevG6gx < 0 || AevG6gx >= ColumnNames.Count)
            {
                return this;
            }
            // firstColumn is the index the first of the five new columns takes, counted before
            // they are added. The writes below address them as firstColumn to firstColumn + 4.
            int firstColumn = ColumnNames.Count;
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1133]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1134]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1135]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1136]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1137]);
            string[] values = ColumnAsText(AevG6gx);
            for (int row = 0; row < (int)this.RowCount; row++)
            {
                string title = string.Empty;
                string firstName = string.Empty;
                string middleName = string.Empty;
                string lastName = string.Empty;
                string suffix = string.Empty;
                string fullName = values[row];
                if (!string.IsNullOrEmpty(fullName))
                {
                    // Commas are dropped and the text is trimmed before splitting on single
                    // spaces. Empty entries are kept, so a double space yields an empty word,
                    // which the rules below treat like any other non-initial word.
                    string[] words = fullName.Replace(char.ToString(','), string.Empty).Trim().Split(' ', StringSplitOptions.None);
                    int wordCount = (int)words.Length;
                    // NormalizeTitle and NormalizeSuffix return null for words they do not
                    // recognise, and IsNullOrEmpty below treats that as absent. A one-word name is
                    // tested as both title and suffix.
                    title = NormalizeTitle(words[0]);
                    suffix = NormalizeSuffix(words[wordCount - 1]);
                    // The name proper spans words[firstWord] up to but excluding words[lastWord].
                    // A recognised title or suffix narrows that range by one at its end.
                    int firstWord = 1;
                    if (string.IsNullOrEmpty(title))
                    {
                        firstWord = 0;
                    }
                    int lastWord = wordCount - 1;
                    if (string.IsNullOrEmpty(suffix))
                    {
                        lastWord = wordCount;
                    }
                    int lastUsed = 0;
                    // With two or more name words, all but the last are sorted into first and
                    // middle names. Whatever follows the last word used becomes the last name, so
                    // the final name word is always part of it.
                    if (lastWord - firstWord > 1)
                    {
                        for (int index = firstWord; index < lastWord - 1; index++)
                        {
                            string word = words[index];
                            // A surname-prefix word after the first name word ends the loop, so it
                            // and every later word go to the last name. lastUsed is always set on
                            // the first pass, because every branch for index == firstWord assigns
                            // it.
                            if (IsSurnamePrefix(word) && index != firstWord)
                            {
                                break;
                            }
                            // A full word becomes the first name if none is set yet, and otherwise
                            // joins the middle name.
                            if (!IsInitial(word))
                            {
                                if (firstName.Length != 0)
                                {
                                    middleName = string.Concat(middleName, " ", word);
                                    lastUsed = index;
                                }
                                else
                                {
                                    firstName = word;
                                    lastUsed = index;
                                }
                            }
                            else if (index != firstWord)
                            {
                                middleName = string.Concat(middleName, " ", word);
                                lastUsed = index;
                            }
                            else if (IsInitial(words[index + 1]) || index + 1 == lastWord - 1)
                            {
                                firstName = word;
                                lastUsed = index;
                            }
                            else
                            {
                                middleName = string.Concat(middleName, " ", word);
                                lastUsed = index;
                            }
                        }
                        // Example, with a recognised title T and suffix S and no prefix word: [T,
                        // "Ann", "B", "Cole", S] gives firstWord 1 and lastWord 4. "Ann" becomes
                        // the first name, "B" the middle name and "Cole" the last name.
                        for (int rest = lastUsed + 1; rest < lastWord; rest++)
                        {
                            // Parts are joined with a leading space, which the Trim calls below
                            // remove.
                            lastName = string.Concat(lastName, " ", words[rest]);
                        }
                    }
                    else if (firstWord < lastWord)
                    {
                        lastName = words[firstWord];
                    }
                }
                // Title and suffix are written only when recognised, leaving the fresh cell null
                // otherwise. First, middle and last are always written, possibly as empty strings.
                if (!string.IsNullOrWhiteSpace(title))
                {
                    this.TextData[firstColumn][row] = title;
                }
                this.TextData[firstColumn + 1][row] = firstName;
                this.TextData[firstColumn + 2][row] = middleName.Trim();
                this.TextData[firstColumn + 3][row] = lastName.Trim();
                if (!string.IsNullOrWhiteSpace(suffix))
                {
                    this.TextData[firstColumn + 4][row] = suffix;
                }
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.ErrorTable(raldaDex.g[48]);
                }
            }
            if (Ae7x9qZV)
            {
                RemoveColumn(AevG6gx);
            }
            return this;
        }
        /// <summary>
        /// Breaks the URL-like text in column AevG6gx into ten new text columns, named g[1138] to
        /// g[1147]. Counting from firstColumn, the code fills them as follows: +0 is the text
        /// before g[1148], +1 is the first segment when it contains '.', +2 is the remaining path,
        /// +3 is the text after '?', +4 is the text after '#', and +5 to +9 are the first five path
        /// segments. Empty cells get no values, and Ae7x9qZV removes the source column afterwards.
        /// </summary>
        public async Task<aeTable> AeQk2yG(int AevG6gx, bool Ae7x9qZV, CancellationTokenSource cts)
        {
            if (AevG6gx < 0 || AevG6gx >= ColumnNames.Count)
            {
                return this;
            }
            int firstColumn = ColumnNames.Count;
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1138]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1139]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1140]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1141]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1142]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1143]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1144]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1145]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1146]);
            this.addColumn(new string[(int)this.RowCount], raldaDex.g[1147]);
            string[] values = ColumnAsText(AevG6gx);
            for (int row = 0; row < (int)this.RowCount; row++)
            {
                string url = values[row];
                if (!string.IsNullOrEmpty(url))
                {
                    // The '#' part is cut first, so a '?' inside it is not taken for the query:
                    // "a?b#c?d" gives "c?d" here and then query "b".
                    if (url.Contains('#'))
                    {
                        this.TextData[firstColumn + 4][row] = url.Substring(url.IndexOf('#') + 1);
                        url = url.Substring(0, url.IndexOf('#'));
                    }
                    if (url.Contains('?'))
                    {
                        this.TextData[firstColumn + 3][row] = url.Substring(url.IndexOf('?') + 1);
                        url = url.Substring(0, url.IndexOf('?'));
                    }
                    // Whatever g[1148] holds, the skip after it is a fixed three characters from
                    // the start of the match.
                    if (url.Contains(raldaDex.g[1148]))
                    {
                        this.TextData[firstColumn][row] = url.Substring(0, url.IndexOf(raldaDex.g[1148]));
                        url = url.Substring(url.IndexOf(raldaDex.g[1148]) + 3);
                    }
                    // Text without any '/' fills none of the host, path or segment columns, even
                    // if it names a host.
                    if (url.Contains('/'))
                    {
                        List<string> segments = url.Split('/', StringSplitOptions.None).ToList<string>();
                        if ((int)segments.Count > 0 && !string.IsNullOrEmpty(segments[0]) && segments[0].Contains('.'))
                        {
                            this.TextData[firstColumn + 1][row] = segments[0];
                            segments.RemoveAt(0);
                            // url keeps the leading '/' of the path.
                            url = url.Substring(url.IndexOf('/'));
                        }
                        // A leading empty segment, from text that begins with '/', is dropped. A
                        // first segment without '.' is kept as a path segment rather than taken as
                        // the host.
                        if (string.IsNullOrEmpty(segments[0]))
                        {
                            segments.RemoveAt(0);
                        }
                        // A trailing separator is cut from the path only when the path is longer
                        // than one character, so "/" alone stays. The segment list was split
                        // earlier and may still end with an empty entry.
                        if (url.Length > 1 && url.EndsWith('/'))
                        {
                            url = url.Substring(0, url.LastIndexOf(raldaDex.g[59]));
                        }
                        this.TextData[firstColumn + 2][row] = url;
                        if ((int)segments.Count > 0)
                        {
                            this.TextData[firstColumn + 5][row] = segments[0];
                        }
                        if ((int)segments.Count > 1)
                        {
                            this.TextData[firstColumn + 6][row] = segments[1];
                        }
                        if ((int)segments.Count > 2)
                        {
                            this.TextData[firstColumn + 7][row] = segments[2];
                        }
                        if ((int)segments.Count > 3)
                        {
                            this.TextData[firstColumn + 8][row] = segments[3];
                        }
                        if ((int)segments.Count > 4)
                        {
                            this.TextData[firstColumn + 9][row] = segments[4];
                        }
                    }
                    // The cancellation check sits inside the non-empty branch, so empty cells pass
                    // without a check.
                    if (cts.IsCancellationRequested)
                    {
                        await Task.Yield();
                        return raldaDex.ErrorTable(raldaDex.g[48]);
                    }
                }
            }
            if (Ae7x9qZV)
            {
                RemoveColumn(AevG6gx);
            }
            return this;
        }
        /// <summary>
        /// Copies Ae1xb4v1v rows, starting at row Aek6zV0x, into a new table with the same column
        /// names and types. The count is clamped to the rows available: with 10 rows, start 8 and
        /// count 5 give rows 8 and 9.
        /// </summary>
        public aeTable AexZ1xZ(int Aek6zV0x, int Ae1xb4v1v)
        {
            int length = Ae1xb4v1v;
            if (Aek6zV0x + Ae1xb4v1v > (int)this.RowCount)
            {
                length = this.RowCount - Aek6zV0x;
            }
            aeTable result = new aeTable();
            // A start at or past the end, or a count below 1 after clamping, gives an empty table
            // with no columns.
            if (Aek6zV0x >= this.RowCount || length < 1)
            {
                return result;
            }
            // Any exception during the copy is swallowed, and the columns built so far are
            // returned.
            try
            {
                for (int column = 0; column < this.ColumnNames.Count; column++)
                {
                    if (ColumnTypeCodes[column] == 1)
                    {
                        string[] texts = new string[(int)length];
                        for (int row = 0; row < length; row++)
                        {
                            texts[row] = TextData[column][row + Aek6zV0x];
                        }
                        result.addColumn(texts, ColumnNames[column]);
                    }
                    else if (ColumnTypeCodes[column] == 2)
                    {
                        double?[] numbers = new double?[(int)length];
                        for (int row = 0; row < length; row++)
                        {
                            numbers[row] = NumberData[column][row + Aek6zV0x];
                        }
                        result.addColumn(numbers, ColumnNames[column]);
                    }
                    else if (ColumnTypeCodes[column] != 3)
                    {
                        result.AddEmptyColumn(ColumnNames[column]);
                    }
                    else
                    {
                        DateTime?[] dates = new DateTime?[(int)length];
                        for (int row = 0; row < length; row++)
                        {
                            dates[row] = DateData[column][row + Aek6zV0x];
                        }
                        result.addColumn(dates, ColumnNames[column]);
                    }
                }
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// Maps a word, with dots removed and lower-cased, to the matching standard form from
        /// raldaDex.g, comparing with == against each listed entry in turn. Any other word returns
        /// null.
        /// </summary>
        private static string NormalizeTitle(string name)
        {
            // ToLower without arguments uses the current culture.
            string key = name.Replace(char.ToString('.'), string.Empty).ToLower();
            if (key == raldaDex.g[1149] || key == raldaDex.g[1150] || key == raldaDex.g[1151])
            {
                return raldaDex.g[1152];
            }
            if (key == raldaDex.g[1153])
            {
                return raldaDex.g[1154];
            }
            if (key == raldaDex.g[1155] || key == raldaDex.g[1156])
            {
                return raldaDex.g[1157];
            }
            if (key == raldaDex.g[1158])
            {
                return raldaDex.g[1159];
            }
            if (key == raldaDex.g[1160])
            {
                return raldaDex.g[1161];
            }
            if (key == raldaDex.g[1162])
            {
                return raldaDex.g[1163];
            }
            if (key == raldaDex.g[1164])
            {
                return raldaDex.g[1165];
            }
            if (key == raldaDex.g[1166])
            {
                return raldaDex.g[1167];
            }
            if (key == raldaDex.g[1168])
            {
                return raldaDex.g[1169];
            }
            if (key == raldaDex.g[1170])
            {
                return raldaDex.g[1171];
            }
            if (key == raldaDex.g[1172])
            {
                return raldaDex.g[1173];
            }
            if (key == raldaDex.g[1174])
            {
                return raldaDex.g[1175];
            }
            if (key == raldaDex.g[1176])
            {
                return raldaDex.g[1177];
            }
            if (key == raldaDex.g[1178])
            {
                return raldaDex.g[1179];
            }
            if (key == raldaDex.g[1180])
            {
                return raldaDex.g[1181];
            }
            if (key == raldaDex.g[1182])
            {
                return raldaDex.g[1183];
            }
            if (key == raldaDex.g[1184])
            {
                return raldaDex.g[1185];
            }
            if (key == raldaDex.g[1186])
            {
                return raldaDex.g[1187];
            }
            if (key == raldaDex.g[1188])
            {
                return raldaDex.g[1189];
            }
            if (key == raldaDex.g[1190])
            {
                return raldaDex.g[1191];
            }
            return null;
        }
        /// <summary>
        /// Returns the listed suffix that equals the word once its dots are removed, in the list's
        /// own form rather than the input's. Returns null when none matches.
        /// </summary>
        private static string NormalizeSuffix(string name)
        {
            string key = name.Replace(char.ToString('.'), string.Empty).ToLower();
            string[] suffixes = new string[] { raldaDex.g[1192], raldaDex.g[1193], raldaDex.g[1194], raldaDex.g[1195], raldaDex.g[1196], raldaDex.g[1197], raldaDex.g[1198], raldaDex.g[1199], raldaDex.g[1200], raldaDex.g[1201], raldaDex.g[1202], raldaDex.g[1203], raldaDex.g[1204], raldaDex.g[1205], raldaDex.g[1206], raldaDex.g[1207], raldaDex.g[1208] };
            for (int i = 0; i < (int)suffixes.Length; i++)
            {
                string suffix = suffixes[i];
                // The key is already lower-cased and the comparison also ignores case, so list
                // entries match whatever their case.
                if (key.Equals(suffix, StringComparison.OrdinalIgnoreCase))
                {
                    return suffix;
                }
            }
            return null;
        }
        /// <summary>
        /// True when the lower-cased word is in the fixed list. The name-splitting method uses this
        /// to start the last name early.
        /// </summary>
        private static bool IsSurnamePrefix(string name)
        {
            string lower = name.ToLower();
            if ((new string[] { raldaDex.g[1209], raldaDex.g[1210], raldaDex.g[1211], raldaDex.g[1212], raldaDex.g[1213], raldaDex.g[1214], raldaDex.g[1215], raldaDex.g[1216], raldaDex.g[1217], raldaDex.g[1218], raldaDex.g[1219], raldaDex.g[1220], raldaDex.g[1221], raldaDex.g[1222], raldaDex.g[1223] }).Contains<string>(lower))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A single character, or a character followed by a dot, counts as an initial. An empty
        /// word does not.
        /// </summary>
        private static bool IsInitial(string name)
        {
            if (name.Length == 1)
            {
                return true;
            }
            return (name.Length == 2 && name[1] == '.');
        }
        /// <summary>
        /// Writes the table to the file at AekG8w4b as delimited text, with AeK2vv1z between fields
        /// and dates formatted by Ae6k9jz4k. Ae0vZyk omits the header, and AekYgV writes one line
        /// per column instead of one per row. Returns the line count joined with g[1224], g[48] on
        /// cancellation, or a message starting "!Exception " if anything throws.
        /// </summary>
        public async Task<string> Aeq1wGY(string AekG8w4b, string AeK2vv1z, bool Ae0vZyk, bool AekYgV, string Ae6k9jz4k, CancellationTokenSource cts)
        {
            string result;
            int lineCount = 0;
            try
            {
                // StreamWriter with only a path replaces any existing file. On an early return the
                // using block still closes the writer, so a cancelled write leaves a partial file.
                using (StreamWriter streamWriter = new StreamWriter(AekG8w4b))
                {
                    if (!AekYgV)
                    {
                        if (!Ae0vZyk)
                        {
                            for (int column = 0; column < this.ColumnNames.Count; column++)
                            {
                                if (column > 0)
                                {
                                    streamWriter.Write(AeK2vv1z);
                                }
                                string header = this.GetColumnLabel(column);
                                // Each IndexOf returns -1 when absent, so the sum is -2 only when
                                // neither a quote nor the delimiter occurs. Any other value, or a line break,
                                // triggers quoting, with inner quotes doubled.
                                if (header.IndexOf('"') + header.IndexOf(AeK2vv1z) <= -2 && header.IndexOfAny(new char[] { '\r', '\n' }) < 0)
                                {
                                    streamWriter.Write(header);
                                }
                                else
                                {
                                    streamWriter.Write(string.Concat('"', header.Replace(char.ToString('"'), string.Concat(char.ToString('"'), char.ToString('"'))), '"'));
                                }
                            }
                            // The header line is not added to lineCount, which counts data lines
                            // only in this layout.
                            streamWriter.WriteLine();
                        }
                        int rowTotal = this.RowCount;
                        for (int row = 0; row < rowTotal; row++)
                        {
                            // The delimiter goes before every field except the first, so a row of
                            // n columns always has n - 1 delimiters even where cells are empty.
                            bool separatorNeeded = false;
                            for (int column = 0; column < this.ColumnNames.Count; column++)
                            {
                                if (separatorNeeded)
                                {
                                    streamWriter.Write(AeK2vv1z);
                                }
                                else
                                {
                                    separatorNeeded = true;
                                }
                                switch (this.ColumnTypeCodes[column])
                                {
                                    case 1:
                                        {
                                            string text = this.TextData[column][row];
                                            // Null and empty text write nothing, leaving an empty
                                            // field between delimiters.
                                            if (!string.IsNullOrEmpty(text))
                                            {
                                                if (text.IndexOf('"') + text.IndexOf(AeK2vv1z) <= -2 && text.IndexOfAny(new char[] { '\r', '\n' }) < 0)
                                                {
                                                    streamWriter.Write(text);
                                                }
                                                else
                                                {
                                                    streamWriter.Write(string.Concat('"', text.Replace(char.ToString('"'), string.Concat(char.ToString('"'), char.ToString('"'))), '"'));
                                                }
                                            }
                                            break;
                                        }
                                    case 2:
                                        {
                                            double? number = this.NumberData[column][row];
                                            if (number.HasValue)
                                            {
                                                double value = number.Value;
                                                // Numbers use the invariant culture, so the decimal
                                                // separator is always '.'. They are never quoted.
                                                streamWriter.Write(value.ToString(CultureInfo.InvariantCulture));
                                            }
                                            break;
                                        }
                                    case 3:
                                        {
                                            DateTime? date = this.DateData[column][row];
                                            if (date.HasValue)
                                            {
                                                string formatted = date.Value.ToString(Ae6k9jz4k);
                                                // Formatted dates are quoted when they contain a
                                                // quote or the delimiter, but unlike text they are
                                                // not checked for line breaks.
                                                if (formatted.IndexOf('"') + formatted.IndexOf(AeK2vv1z) <= -2)
                                                {
                                                    streamWriter.Write(formatted);
                                                }
                                                else
                                                {
                                                    streamWriter.Write(string.Concat('"', formatted.Replace(char.ToString('"'), string.Concat(char.ToString('"'), char.ToString('"'))), '"'));
                                                }
                                            }
                                            break;
                                        }
                                    // Unknown type codes write an empty field.
                                    default:
                                        break;
                                }
                            }
                            streamWriter.WriteLine();
                            lineCount++;
                            // The check runs after each complete line, so a cancelled file ends on
                            // a line boundary.
                            if (!cts.IsCancellationRequested)
                            {
                                continue;
                            }
                            await Task.Yield();
                            result = raldaDex.g[48];
                            return result;
                        }
                    }
                    else
                    {
                        // Transposed layout: each column becomes one line, with its label first
                        // unless Ae0vZyk is set, followed by its value for every row.
                        int rowTotal = this.RowCount;
                        for (int column = 0; column < this.ColumnNames.Count; column++)
                        {
                            bool separatorNeeded = false;
                            if (!Ae0vZyk)
                            {
                                string header = this.GetColumnLabel(column);
                                // An empty label writes nothing, but separatorNeeded is still set,
                                // so the line begins with a delimiter and keeps the same field
                                // count as the other lines.
                                if (!string.IsNullOrEmpty(header))
                                {
                                    if (header.IndexOf('"') + header.IndexOf(AeK2vv1z) <= -2 && header.IndexOfAny(new char[] { '\r', '\n' }) < 0)
                                    {
                                        streamWriter.Write(header);
                                    }
                                    else
                                    {
                                        streamWriter.Write(string.Concat('"', header.Replace(char.ToString('"'), string.Concat(char.ToString('"'), char.ToString('"'))), '"'));
                                    }
                                }
                                separatorNeeded = true;
                            }
                            for (int row = 0; row < rowTotal; row++)
                            {
                                if (separatorNeeded)
                                {
                                    streamWriter.Write(AeK2vv1z);
                                }
                                else
                                {
                                    separatorNeeded = true;
                                }
                                switch (this.ColumnTypeCodes[column])
                                {
                                    case 1:
                                        {
                                            string text = this.TextData[column][row];
                                            if (!string.IsNullOrEmpty(text))
                                            {
                                                if (text.IndexOf('"') + text.IndexOf(AeK2vv1z) <= -2 && text.IndexOfAny(new char[] { '\r', '\n' }) < 0)
                                                {
                                                    streamWriter.Write(text);
                                                }
                                                else
                                                {
                                                    streamWriter.Write(string.Concat('"', text.Replace(char.ToString('"'), string.Concat(char.ToString('"'), char.ToString('"'))), '"'));
                                                }
                                            }
                                            break;
                                        }
                                    case 2:
                                        {
                                            double? number = this.NumberData[column][row];
                                            if (number.HasValue)
                                            {
                                                double value = number.Value;
                                                streamWriter.Write(value.ToString(CultureInfo.InvariantCulture));
                                            }
                                            break;
                                        }
                                    case 3:
                                        {
                                            DateTime? date = this.DateData[column][row];
                                            if (date.HasValue)
                                            {
                                                string formatted = date.Value.ToString(Ae6k9jz4k);
                                                if (formatted.IndexOf('"') + formatted.IndexOf(AeK2vv1z) <= -2)
                                                {
                                                    streamWriter.Write(formatted);
                                                }
                                                else
                                                {
                                                    streamWriter.Write(string.Concat('"', formatted.Replace(char.ToString('"'), string.Concat(char.ToString('"'), char.ToString('"'))), '"'));
                                                }
                                            }
                                            break;
                                        }
                                    default:
                                        break;
                                }
                            }
                            streamWriter.WriteLine();
                            // Here lineCount counts columns, since each line holds one column.
                            lineCount++;
                            if (!cts.IsCancellationRequested)
                            {
                                continue;
                            }
                            await Task.Yield();
                            result = raldaDex.g[48];
                            return result;
                        }
                    }
                }
                // result is set only after the using block ends, so the count is reported once the
                // writer has been closed.
                result = string.Concat(lineCount.ToString(), raldaDex.g[1224]);
            }
            catch (Exception exception)
            {
                // Exceptions, such as one from opening an unwritable path, are returned as a
                // message string rather than thrown.
                result = string.Concat("!Exception ", raldaDex.g[538], raldaDex.MessageSeparator, exception.Message);
                return result;
            }
            return result;
        }
        /// <summary>
        /// Loads a delimited file into this table through raldaDex.Aeg0z. AekYgV selects the
        /// transposed loader. The result is always null, and an empty parse leaves the table
        /// unchanged.
        /// </summary>
        public async Task<string> AeqVq4q(string Ae7k1gW6y, string AeK2vv1z, string Ae6k9jz4k, bool Ae0vZyk, bool AekYgV, bool AeqX8qJ, Dictionary<int, string> AekqGW, string Aex2w2bQ, string Ae9xk4qB, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            // raldaDex.Aeg0z receives the path, delimiter, date format, Ae0vZyk, AeqX8qJ and the
            // token source, and returns the file as rows of text fields.
            List<List<string>> lines = await raldaDex.Aeg0z(Ae7k1gW6y, AeK2vv1z, Ae6k9jz4k, Ae0vZyk, AeqX8qJ, cts);
            if ((int)lines.Count > 0)
            {
                if (!AekYgV)
                {
                    // Both loaders receive the negation of Ae0vZyk, the flag that makes Aeq1wGY
                    // omit the header when true. They also receive the date format, the AekqGW
                    // dictionary and the two strings Aex2w2bQ and Ae9xk4qB unchanged.
                    this.Ae3q9xJW(lines, !Ae0vZyk, Ae6k9jz4k, AekqGW, Aex2w2bQ, Ae9xk4qB);
                }
                else
                {
                    this.Ae9jgk(lines, !Ae0vZyk, Ae6k9jz4k, AekqGW, Aex2w2bQ, Ae9xk4qB);
                }
            }
            return null;
        }
        /// <summary>
        /// Loads a file through raldaDex.AeJ4g2w into this table with the row-wise loader Ae3q9xJW.
        /// Always returns null, and a cancelled token or an empty result leaves the table
        /// unchanged.
        /// </summary>
        public async Task<string> AeQ2wb1q(string Ae7k1gW6y, string Ae6k9jz4k, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            List<List<string>> lines = await raldaDex.AeJ4g2w(Ae7k1gW6y, cts);
            if ((int)lines.Count > 0)
            {
                // Compared with AeqVq4q, this call fixes the header argument to false, passes an
                // empty dictionary, and passes "." and "," for the two trailing strings.
                this.Ae3q9xJW(lines, false, Ae6k9jz4k, new Dictionary<int, string>(), '.'.ToString(), ','.ToString());
            }
            return null;
        }
    }
}
