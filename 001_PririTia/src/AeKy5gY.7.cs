/*
 * Runs a group of table steps against the entry "ᴁ Current Table" in AeKXw1b, and every method
 * here first adds an empty one when that entry is absent. Each step reads its settings through
 * AeXW2bZ (text), Ae3qBQX (lists), AeQq8v2x (flags) and Ae3x9zZ3x (numbers), turns column names or
 * locations into indexes, and passes the work to an aeTable method. When that method hands back a
 * table with a non-empty AeVg3zv, that text goes back to the caller and the current table is kept.
 * Otherwise the returned table takes its place. Two steps also fetch a second table, either by
 * reference or by name from the same dictionary.
 */
#pragma warning disable CA1852

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class AeKy5gY : INotifyPropertyChanged {
    /// <summary>
    /// Passes the item list and two text settings to table.Aeq8wZW, first joining a prefix onto
    /// every item when one is given. The returned table replaces the current one only when its
    /// AeVg3zv is empty.
    /// </summary>
    private async Task<string?> AeXkgQ(string command, CancellationTokenSource cts) {
        if(!AeKXw1b.ContainsKey("ᴁ Current Table"))
            AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = AeKXw1b["ᴁ Current Table"];
        if(table.AekXg1x == 0) return null; // do nothing if no data;            
        string prefix = AeXW2bZ(aeCore.g[735]);
        string firstSetting = AeXW2bZ(aeCore.g[736]);
        string secondSetting = AeXW2bZ(aeCore.g[737]);
        List<string> items = Ae3qBQX(aeCore.g[738]);
        // Cancellation is checked once, before the table call. The await on Task.Yield lets the
        // method give control back before it returns the fixed message.
        if(cts.IsCancellationRequested) {
            await Task.Yield();
            return aeCore.g[48];
        }
        // Each item becomes prefix + AeKbGq + item. For prefix "P" and items "a" and "b", the list
        // passed on is "P"+AeKbGq+"a" and "P"+AeKbGq+"b". With an empty prefix the items go
        // through as read.
        if(!string.IsNullOrEmpty(prefix)) {
            var prefixedItems = new List<string>();
            foreach(string item in items) {
                prefixedItems.Add(prefix + aeCore.AeKbGq + item);
            }
            aeTable result = await table.Aeq8wZW(firstSetting, secondSetting, prefixedItems, cts);
            if(string.IsNullOrEmpty(result.AeVg3zv)) {
                AeKXw1b["ᴁ Current Table"] = result;
            } else {
                return result.AeVg3zv;
            }
        } else {
            aeTable result = await table.Aeq8wZW(firstSetting, secondSetting, items, cts);
            if(string.IsNullOrEmpty(result.AeVg3zv)) {
                AeKXw1b["ᴁ Current Table"] = result;
            } else {
                return result.AeVg3zv;
            }
        }
        return null;
    }

    /// <summary>
    /// Hands the columns picked by location or by name to table.AeQB3zj, together with a separator
    /// chosen by keyword, two flags and a text setting. Unlike the other steps it runs even when
    /// AekXg1x is zero.
    /// </summary>
    private async Task<string?> Aexw8jv(string command, CancellationTokenSource cts) {
        if(!AeKXw1b.ContainsKey("ᴁ Current Table"))
            AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = AeKXw1b["ᴁ Current Table"];
        string? error = null;
        int columnCount = table.Ae3j9bbx.Count;
        SortedDictionary<int, string> columnNames = table.Ae3j9bbx;
        _ = table.AexK6zk;
        bool useLocationIndex = AeQq8v2x(aeCore.g[639]);
        bool firstOption = AeQq8v2x(aeCore.g[739]);
        bool secondOption = AeQq8v2x(aeCore.g[740]);
        string text = AeXW2bZ(aeCore.g[694]);
        string separator = AeXW2bZ(aeCore.g[741]);
        // The separator setting is compared case-insensitively against a list of keywords, and
        // each keyword is swapped for its value: text from another setting, empty, a space, a
        // comma, a tab, a fixed entry, a newline or another fixed entry. Any other value is used
        // literally as the separator.
        if(separator.Equals(aeCore.g[742], StringComparison.OrdinalIgnoreCase)) {
            separator = AeXW2bZ(aeCore.g[743]);
        } else if(separator.Equals(aeCore.g[744], StringComparison.OrdinalIgnoreCase)) {
            separator = string.Empty;
        } else if(separator.Equals(aeCore.g[745], StringComparison.OrdinalIgnoreCase)) {
            separator = " ";
        } else if(separator.Equals(aeCore.g[746], StringComparison.OrdinalIgnoreCase)) {
            separator = ",";
        } else if(separator.Equals(aeCore.g[747], StringComparison.OrdinalIgnoreCase)) {
            separator = "\t";
        } else if(separator.Equals(aeCore.g[748], StringComparison.OrdinalIgnoreCase)) {
            separator = aeCore.g[749];
        } else if(separator.Equals(aeCore.g[750], StringComparison.OrdinalIgnoreCase)) {
            separator = "\n";
        } else if(separator.Equals(aeCore.g[751], StringComparison.OrdinalIgnoreCase)) {
            separator = aeCore.g[752];
        }
        List<string> columnRefs = Ae3qBQX(aeCore.g[753]);
        // A null or empty list of references stops the step with a message before any index is
        // built.
        if(columnRefs == null || columnRefs.Count == 0) return aeCore.g[754];
        List<int> indexes = new List<int>();
        // By location, only the part before the first space is converted, so a reference like "C
        // Amount" uses "C". An index at or beyond the column count ends the step with a message
        // that names the whole reference.
        if(useLocationIndex) {
            foreach(string columnRef in columnRefs) {
                string location = columnRef;
                if(location.Contains(" ")) location = location.Substring(0, location.IndexOf(' '));
                int index = aeCore.AeXzj0y(location);
                if(index >= columnCount)
                    return aeCore.g[755] + aeCore.AeKbGq + columnRef;
                indexes.Add(index);
            }
        } else {
            foreach(string columnRef in columnRefs) {
                string name = columnRef;
                // By name, the part after the first space is compared case-insensitively, so "C
                // Amount" matches a column called "amount". The loop reads columnNames[0] through
                // columnNames[count-1], so the keys of Ae3j9bbx must run from 0 without gaps, or
                // the SortedDictionary indexer throws.
                if(name.Contains(" ")) name = name.Substring(name.IndexOf(' ') + 1);
                bool found = false;
                for(int index = 0, count = columnCount; index < count; index++) {
                    if(name.ToLower() == columnNames[index].ToLower()) {
                        // Indexes are added in the order the references are listed, and a repeated
                        // reference adds the same index again.
                        indexes.Add(index);
                        found = true;
                        break;
                    }
                }
                if(!found)
                    return aeCore.g[755] + aeCore.AeKbGq + name;
            }
        }
        // When the returned AeVg3zv is non-empty, that text is returned and the current table
        // stays as it was.
        aeTable result = await table.AeQB3zj(indexes, separator, firstOption, secondOption, text, cts);
        if(string.IsNullOrEmpty(result.AeVg3zv)) {
            AeKXw1b["ᴁ Current Table"] = result;
        } else {
            return result.AeVg3zv;
        }
        return error;
    }

    /// <summary>
    /// Calls table.AeQwqq with a second table, one key column index in each table, a column list,
    /// two flags and three modes. The current table object is kept as the entry, and no new table
    /// is installed.
    /// </summary>
    private async Task<string?> Ae8xj0zw(string command, CancellationTokenSource cts) {
        if(!AeKXw1b.ContainsKey("ᴁ Current Table"))
            AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = AeKXw1b["ᴁ Current Table"];
        if(table.AekXg1x == 0) return null; // do nothing if no data;
        string otherName = AeXW2bZ(aeCore.g[631]);
        // The name and the reference both pass through AeVyV before use. A non-empty reference
        // wins and is loaded through Ae0j7bb4y.AeQZ0jz. Otherwise the name must already be a key
        // of AeKXw1b, or the step ends with a message.
        otherName = await AeVyV(otherName, cts);
        string otherRef = AeXW2bZ(aeCore.g[632]);
        otherRef = await AeVyV(otherRef, cts);
        aeTable? other = null;
        if(!string.IsNullOrEmpty(otherRef)) {
            other = await Ae0j7bb4y.AeQZ0jz(otherRef, cts);
        } else if(!string.IsNullOrEmpty(otherName)) {
            if(!AeKXw1b.TryGetValue(otherName, out other)) {
                return aeCore.g[699];
            }
        }
        // Reached when neither a reference nor a name was given, or when the load yields null.
        if(other == null) return aeCore.g[700];
        List<string> columns = Ae3qBQX(aeCore.g[637]);
        string keyName = AeXW2bZ(aeCore.g[756]);
        int keyIndex = -1;
        // A key column given as a number takes precedence over a key name. The name is compared
        // exactly, case included, against Ae7kjqQ for each column, and -1 means no match.
        if(AejxB0b(aeCore.g[757])) {
            keyIndex = Ae3x9zZ3x(aeCore.g[757]);
        } else if(!string.IsNullOrEmpty(keyName)) {
            for(int index = 0, count = table.Ae3j9bbx.Count; index < count; index++) {
                if(table.Ae7kjqQ(index) == keyName) {
                    keyIndex = index;
                    break;
                }
            }
        }
        if(keyIndex == -1) return aeCore.g[758];
        // The second table's key column is found the same way, by number first and by exact name
        // second.
        string otherKeyName = AeXW2bZ(aeCore.g[759]);
        int otherKeyIndex = -1;
        if(AejxB0b(aeCore.g[760])) {
            otherKeyIndex = Ae3x9zZ3x(aeCore.g[760]);
        } else if(!string.IsNullOrEmpty(otherKeyName)) {
            for(int index = 0, count = other.Ae3j9bbx.Count; index < count; index++) {
                if(other.Ae7kjqQ(index) == otherKeyName) {
                    otherKeyIndex = index;
                    break;
                }
            }
        }
        if(otherKeyIndex == -1) return aeCore.g[761];
        AeQq8v2x(aeCore.g[702]);
        bool ignoreCase = AeQq8v2x("ignorecase");
        bool option = AeQq8v2x(aeCore.g[703]);
        var firstMode = Ae0jqyQ(AeXW2bZ(aeCore.g[704]));
        var secondMode = Ae0jqyQ(AeXW2bZ(aeCore.g[705]));
        var thirdMode = Ae0jqyQ(AeXW2bZ(aeCore.g[706]));
        string? result = null;
        // Aex4jKZ gives a type code for a column. Two positive codes that differ end the step with
        // a message. If either code is zero or below, AeQwqq is skipped and the method returns
        // null with the table untouched.
        var keyType = table.Aex4jKZ(keyIndex);
        var otherKeyType = other.Aex4jKZ(otherKeyIndex);
        if((keyType > 0) && (otherKeyType > 0) && (keyType != otherKeyType)) return aeCore.g[762];
        if(keyType > 0 && otherKeyType > 0)
            result = await table.AeQwqq(other, keyIndex, otherKeyIndex, columns, ignoreCase, option, firstMode, secondMode, thirdMode, cts);
        // Writes back the same table object, so whatever state AeQwqq left it in stays current.
        AeKXw1b["ᴁ Current Table"] = table;
        return result;
    }

    /// <summary>
    /// Creates a new empty target table and passes it to table.Aeqbzx with the second table, the
    /// listed columns and four flags. The target becomes the current table whatever string Aeqbzx
    /// returns, and that string goes back to the caller.
    /// </summary>
    private async Task<string?> Aex7k0gJ(string command, CancellationTokenSource cts) {
        if(!AeKXw1b.ContainsKey("ᴁ Current Table"))
            AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = AeKXw1b["ᴁ Current Table"];
        if(table.AekXg1x == 0) return null; // do nothing if no data;
        string otherName = AeXW2bZ(aeCore.g[631]);
        otherName = await AeVyV(otherName, cts);
        string otherRef = AeXW2bZ(aeCore.g[632]);
        otherRef = await AeVyV(otherRef, cts);
        aeTable? other = null;
        // The second table is found as in Ae8xj0zw: a reference first, then a name looked up in
        // AeKXw1b.
        if(!string.IsNullOrEmpty(otherRef)) {
            other = await Ae0j7bb4y.AeQZ0jz(otherRef, cts);
        } else if(!string.IsNullOrEmpty(otherName)) {
            if(!AeKXw1b.TryGetValue(otherName, out other)) {
                return aeCore.g[699];
            }
        }
        if(other == null) return aeCore.g[700];
        aeTable target = new aeTable(this);
        List<string> columns = Ae3qBQX(aeCore.g[584]);
        // An empty column list stops the step before Aeqbzx is called and leaves the current table
        // in place.
        if(columns == null || columns.Count == 0) return aeCore.g[763];
        bool ignoreCase = AeQq8v2x("ignorecase");
        bool firstOption = AeQq8v2x(aeCore.g[703]);
        bool secondOption = AeQq8v2x(aeCore.g[764]);
        bool thirdOption = AeQq8v2x(aeCore.g[765]);
        string result = await table.Aeqbzx(other, target, columns, ignoreCase, firstOption, secondOption, thirdOption, cts);
        AeKXw1b["ᴁ Current Table"] = target;
        return result;
    }

    /// <summary>
    /// Resolves a set of columns plus a date column and a value column, then calls table.AeQ1wQ2k
    /// in one of two ways. One passes a period and a start and end date; the other passes
    /// Aeqzqj.Ae8vgZ3z and no dates. With addColumn false, the location list, ignoreCase,
    /// ignoreBlanks, createMissing, updateAll and the date format are never read and keep their
    /// defaults.
    /// </summary>
    private async Task<string?> AexK4gx(string command, bool addColumn, CancellationTokenSource cts) {
        if(!AeKXw1b.ContainsKey("ᴁ Current Table"))
            AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = AeKXw1b["ᴁ Current Table"];
        if(table.AekXg1x == 0) return null; // do nothing if no data;
        // byName starts true. When AejxB0b reports aeCore.g[639] as set, byName is the inverse of
        // that flag. Otherwise byName turns false unless the flag for aeCore.g[636] is true.
        bool byName = true;
        if(AejxB0b(aeCore.g[639]) == true) {
            byName = !AeQq8v2x(aeCore.g[639]);
        } else if(!AeQq8v2x(aeCore.g[636]))
            byName = false;
        string locationIndexes = string.Empty;
        if(addColumn == true)
            locationIndexes = AeQ8wQW(aeCore.g[640]);
        List<string> columns = Ae3qBQX(aeCore.g[766]);
        bool ignoreCase = false;
        if(addColumn == true)
            ignoreCase = AeQq8v2x("ignorecase");
        string dateColumn = AeXW2bZ(aeCore.g[767]);
        bool ignoreBlanks = false;
        if(addColumn == true)
            ignoreBlanks = AeQq8v2x(aeCore.g[768]);
        bool createMissing = false;
        if(addColumn == true)
            createMissing = AeQq8v2x(aeCore.g[769]);
        bool updateAll = false;
        if(addColumn == true)
            updateAll = AeQq8v2x(aeCore.g[770]);
        string valueColumn = AeXW2bZ(aeCore.g[771]);
        var mode = Ae0jqyQ(AeXW2bZ(aeCore.g[772]));
        string? dateFormat = null;
        if(addColumn == true) {
            dateFormat = AeXW2bZ(aeCore.g[773]);
        }
        // A format equal to aeCore.g[774] is swapped for the text read for aeCore.g[775]. An empty
        // or missing format then falls back to yyyy-MM-dd.
        if(dateFormat == aeCore.g[774])
            dateFormat = AeXW2bZ(aeCore.g[775]);
        if(string.IsNullOrEmpty(dateFormat)) dateFormat = "yyyy-MM-dd";
        List<int> indexes = new List<int>();
        // Indexes come from one of three sources. The first is comma-separated locations from the
        // text for aeCore.g[640], which is only read when addColumn is true. The second is the
        // column list converted as locations. The third, by name, is an exact case-sensitive
        // match.
        if(byName == false && !string.IsNullOrEmpty(locationIndexes)) {
            if(addColumn == true) {
                foreach(string location in locationIndexes.Split(',')) {
                    int index = aeCore.AeXzj0y(location);
                    indexes.Add(index);
                }
            }
        } else if(byName == false) {
            foreach(string location in columns) {
                int index = aeCore.AeXzj0y(location);
                indexes.Add(index);
            }
        } else {
            // A name with no exact match is added through AeXQK6k and given index Count - 1, which
            // relies on the new column taking the highest key. For columns at 0 and 1, a new name
            // gets index 2.
            foreach(string name in columns) {
                int found = -1;
                for(int index = 0, count = table.Ae3j9bbx.Count; index < count; index++) {
                    if(table.Ae3j9bbx[index] == name) {
                        found = index;
                        break;
                    }
                }
                if(found > -1) {
                    indexes.Add(found);
                } else {
                    table.AeXQK6k(name);
                    indexes.Add(table.Ae3j9bbx.Count - 1);
                }
            }
        }
        int dateIndex = 0, valueIndex = 0;
        // By name, the date and value columns must match exactly and stay -1 when absent. By
        // location, only the text before the first space is converted, so "B Date" uses "B".
        if(byName == true) {
            int foundDate = -1;
            for(int index = 0, count = table.Ae3j9bbx.Count; index < count; index++) {
                if(table.Ae3j9bbx[index] == dateColumn) {
                    foundDate = index;
                    break;
                }
            }
            dateIndex = foundDate;
            int foundValue = -1;
            for(int index = 0, count = table.Ae3j9bbx.Count; index < count; index++) {
                if(table.Ae3j9bbx[index] == valueColumn) {
                    foundValue = index;
                    break;
                }
            }
            valueIndex = foundValue;
            table.Aex4jKZ(valueIndex);
        } else {
            if(dateColumn.Contains(" ")) dateColumn = dateColumn.Substring(0, dateColumn.IndexOf(' '));
            dateIndex = aeCore.AeXzj0y(dateColumn);
            if(valueColumn.Contains(" ")) valueColumn = valueColumn.Substring(0, valueColumn.IndexOf(' '));
            valueIndex = aeCore.AeXzj0y(valueColumn);
            table.Aex4jKZ(valueIndex);
        }
        // Both indexes must be zero or above before any table work starts.
        if(dateIndex < 0) return aeCore.g[776];
        if(valueIndex < 0) return aeCore.g[777];
        // With the flag for aeCore.g[778] true, the call uses a date range, but only when
        // addColumn is true. If the flag is true and addColumn is false, nothing is called and the
        // method returns null.
        if(AeQq8v2x(aeCore.g[778]) == true) {
            if(addColumn == true) {
                Aeqzqj period = Ae8qqvZ(AeXW2bZ(aeCore.g[779]));
                AeQq8v2x(aeCore.g[780]);
                string startText = AeXW2bZ(aeCore.g[781]);
                bool useRelative = AeQq8v2x(aeCore.g[782]);
                bool useWholePeriods = AeQq8v2x(aeCore.g[783]);
                int periodCount = Ae3x9zZ3x(aeCore.g[784]);
                AeK7jW6k periodUnit = AexJKV(AeXW2bZ(aeCore.g[785]));
                AeQq8v2x(aeCore.g[786]);
                string endText = AeXW2bZ(aeCore.g[787]);
                AejJJW endAnchor = AeqB1zY(AeXW2bZ(aeCore.g[788]));
                // firstDate and lastDate start at the extremes. AexVxY fills them from the date
                // column only when Aex4jKZ reports type code 3 for it; otherwise they keep
                // MaxValue and MinValue.
                DateTime firstDate = DateTime.MaxValue;
                DateTime lastDate = DateTime.MinValue;
                if(table.Aex4jKZ(dateIndex) == 3)
                    table.AexVxY(dateIndex, out firstDate, out lastDate);
                var endDate = lastDate;
                // An explicit end text wins and is parsed by Convert.ToDateTime under the current
                // culture, which throws on text it cannot read. The anchor is used only when there
                // is no end text and the anchor is not the enum's default value.
                if(!string.IsNullOrEmpty(endText))
                    endDate = Convert.ToDateTime(endText);
                else if(endAnchor != default(AejJJW)) {
                    DateTime today = DateTime.Today;
                    int diff;
                    DateTime anchor;
                    switch(endAnchor) {
                        case AejJJW.AeVbQb:
                            endDate = today;
                            break;
                        case AejJJW.AeKqgW:
                            endDate = today.AddDays(-1);
                            break;
                        // DayOfWeek counts Sunday as 0 and Saturday as 6, so 6 minus the day is
                        // never negative. The end is the coming Saturday, or today if it is
                        // Saturday; on a Wednesday (3), diff is 3.
                        case AejJJW.Ae4kvj2w:
                            diff = 6 - (int)today.DayOfWeek;
                            if(diff < 0)
                                diff += 7;
                            endDate = today.AddDays(diff);
                            break;
                        // Counts days to the coming Sunday. On a Wednesday, 0 - 3 = -3, and adding
                        // 7 gives 4. On a Sunday diff stays 0 and the end is today.
                        case AejJJW.AexvQ5q:
                            diff = 0 - (int)today.DayOfWeek;
                            if(diff < 0)
                                diff += 7;
                            endDate = today.AddDays(diff);
                            break;
                        // The first of this month plus one month, less one day, is the last day of
                        // this month, for example January 31 for any January date.
                        case AejJJW.Aek7q7gz:
                            anchor = new DateTime(today.Year, today.Month, 1);
                            anchor = anchor.AddMonths(1);
                            endDate = anchor.AddDays(-1);
                            break;
                        // Jumps to the first day of the next quarter and steps back one day,
                        // giving March 31, June 30, September 30 or December 31.
                        case AejJJW.Aex8vQj:
                            int month = today.Month;
                            if(month >= 1 && month <= 3) {
                                anchor = new DateTime(today.Year, 4, 1);
                                endDate = anchor.AddDays(-1);
                            } else if(month >= 4 && month <= 6) {
                                anchor = new DateTime(today.Year, 7, 1);
                                endDate = anchor.AddDays(-1);
                            } else if(month >= 7 && month <= 9) {
                                anchor = new DateTime(today.Year, 10, 1);
                                endDate = anchor.AddDays(-1);
                            } else if(month >= 10 && month <= 12) {
                                anchor = new DateTime(today.Year + 1, 1, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            break;
                        // December 31 of the current year.
                        case AejJJW.AekVJG:
                            anchor = new DateTime(today.Year + 1, 1, 1);
                            endDate = anchor.AddDays(-1);
                            break;
                        // The latest Saturday on or before today. On a Wednesday diff is 3, and
                        // subtracting 7 gives -4. On a Saturday diff is 0 and today is kept.
                        case AejJJW.AeKV2q2v:
                            diff = 6 - (int)today.DayOfWeek;
                            if(diff > 0)
                                diff -= 7;
                            endDate = today.AddDays(diff);
                            break;
                        // The latest Sunday on or before today. Zero minus the day is never
                        // positive, so on a Wednesday the end is three days back.
                        case AejJJW.AeXvZ5z:
                            diff = 0 - (int)today.DayOfWeek;
                            if(diff > 0)
                                diff -= 7;
                            endDate = today.AddDays(diff);
                            break;
                        // The day before the first of this month is the last day of the previous
                        // month.
                        case AejJJW.AekqwX:
                            anchor = new DateTime(today.Year, today.Month, 1);
                            endDate = anchor.AddDays(-1);
                            break;
                        // The day before the current quarter starts is the last day of the
                        // previous quarter. From January to March that is December 31 of the prior
                        // year.
                        case AejJJW.AeX6vZj:
                            int previousMonth = today.Month;
                            if(previousMonth >= 1 && previousMonth <= 3) {
                                anchor = new DateTime(today.Year, 1, 1);
                                endDate = anchor.AddDays(-1);
                            } else if(previousMonth >= 4 && previousMonth <= 6) {
                                anchor = new DateTime(today.Year, 4, 1);
                                endDate = anchor.AddDays(-1);
                            } else if(previousMonth >= 7 && previousMonth <= 9) {
                                anchor = new DateTime(today.Year, 7, 1);
                                endDate = anchor.AddDays(-1);
                            } else if(previousMonth >= 10 && previousMonth <= 12) {
                                anchor = new DateTime(today.Year, 10, 1);
                                endDate = anchor.AddDays(-1);
                            }
                            break;
                        // December 31 of the previous year.
                        case AejJJW.Ae8k7vq1b:
                            anchor = new DateTime(today.Year, 1, 1);
                            endDate = anchor.AddDays(-1);
                            break;
                    }
                }
                // With no end found the step ends and leaves the table unchanged.
                if(endDate == DateTime.MinValue)
                    return null;
                // The start defaults to the earliest date found in the date column. An explicit
                // start text is parsed the same way as the end text.
                var startDate = firstDate;
                if(!String.IsNullOrEmpty(startText))
                    startDate = Convert.ToDateTime(startText);
                else if(useRelative == true) {
                    switch(periodUnit) {
                        case AeK7jW6k.Ae8bQx5g:
                            startDate = endDate.AddDays(-1 * periodCount + 1);
                            break;
                        case AeK7jW6k.Aev1gzG:
                            startDate = endDate.AddDays(-7 * periodCount);
                            break;
                        case AeK7jW6k.AeKW6gK:
                            startDate = endDate.AddDays(-7 * periodCount);
                            break;
                        case AeK7jW6k.Aev1bZ9y:
                            startDate = endDate.AddMonths(-1 * periodCount);
                            break;
                        case AeK7jW6k.AeK3gQj:
                            startDate = endDate.AddMonths(-3 * periodCount);
                            break;
                        case AeK7jW6k.Ae4vGqQ:
                            startDate = endDate.AddYears(-1 * periodCount);
                            break;
                    }
                } else if(useWholePeriods == true) {
                    DateTime anchor;
                    if(periodUnit == AeK7jW6k.Ae8bQx5g) {
                        startDate = endDate.AddDays(-1 * periodCount + 1);

                    } else if(periodUnit == AeK7jW6k.Aev1gzG) {
                        // Weeks here run Sunday to Saturday, and anchor is the Sunday after the
                        // end's Saturday. For an end on a Wednesday, diff is 3 and anchor is four
                        // days later. One period then starts on the Sunday three days before the
                        // end.
                        int diff = 6 - (int)endDate.DayOfWeek;
                        if(diff < 0)
                            diff += 7;
                        anchor = endDate.AddDays(diff + 1);
                        startDate = anchor.AddDays(-7 * periodCount);
                    } else if(periodUnit == AeK7jW6k.AeKW6gK) {
                        // Weeks here run Monday to Sunday, and anchor is the Monday after the
                        // coming Sunday. For an end on a Wednesday, diff is 4 and anchor is five
                        // days later. One period then starts on the Monday two days before the
                        // end.
                        int diff = 0 - (int)endDate.DayOfWeek;
                        if(diff < 0)
                            diff += 7;
                        anchor = endDate.AddDays(diff + 1);
                        startDate = anchor.AddDays(-7 * periodCount);
                    } else if(periodUnit == AeK7jW6k.Aev1bZ9y) {

                        // For an end of March 15 and two periods, anchor is April 1 and the start
                        // is February 1.
                        anchor = new DateTime(endDate.Year, endDate.Month, 1);
                        anchor = anchor.AddMonths(1); // 'first day of next month
                        startDate = anchor.AddMonths(-1 * periodCount);

                    } else if(periodUnit == AeK7jW6k.AeK3gQj) {
                        // Anchor is the first day of the next quarter. An end of May 10 with one
                        // period gives anchor July 1 and start April 1.
                        int month = endDate.Month;
                        if(month >= 1 && month <= 3) {
                            anchor = new DateTime(endDate.Year, 4, 1);
                            startDate = anchor.AddMonths(-3 * periodCount);
                        } else if(month >= 4 && month <= 6) {
                            anchor = new DateTime(endDate.Year, 7, 1);
                            startDate = anchor.AddMonths(-3 * periodCount);
                        } else if(month >= 7 && month <= 9) {
                            anchor = new DateTime(endDate.Year, 10, 1);
                            startDate = anchor.AddMonths(-3 * periodCount);
                        } else if(month >= 10 && month <= 12) {
                            anchor = new DateTime(endDate.Year + 1, 1, 1);
                            startDate = anchor.AddMonths(-3 * periodCount);
                        }
                    } else if(periodUnit == AeK7jW6k.Ae4vGqQ) {
                        // January 1 of the next year, less periodCount years, so one period starts
                        // on January 1 of the end's year.
                        anchor = new DateTime(endDate.Year + 1, 1, 1);
                        startDate = anchor.AddYears(-1 * periodCount);
                    }
                }
                // Keeps the range from being reversed, for example when the start text lies after
                // the end. A start still at MaxValue is left for the check below.
                if(startDate > endDate && startDate != DateTime.MaxValue) startDate = endDate;
                // A start still at MaxValue means there was no start text, no unit that set it and
                // no dates from a type-3 column, so the step ends with no change.
                if(startDate == DateTime.MaxValue || endDate == DateTime.MinValue)
                    return null;
                // A non-empty AeVg3zv on the result is returned, and the current table stays as it
                // was.
                aeTable? result = await table.AeQ1wQ2k(indexes, ignoreCase, ignoreBlanks, dateIndex, valueIndex, mode, dateFormat, period,
                    startDate, endDate, createMissing,
                    updateAll, cts);
                if(!String.IsNullOrEmpty(result.AeVg3zv))
                    return result.AeVg3zv;
                else
                    AeKXw1b["ᴁ Current Table"] = result;
            }
        } else {        
            // Without a date range the call passes Aeqzqj.Ae8vgZ3z and null for both dates.
            aeTable? result = await table.AeQ1wQ2k(indexes, ignoreCase, ignoreBlanks, dateIndex, valueIndex, mode, dateFormat, AeKy5gY.Aeqzqj.Ae8vgZ3z, null, null, createMissing, updateAll, cts);
            if(!String.IsNullOrEmpty(result.AeVg3zv))
                return result.AeVg3zv;
            else
                AeKXw1b["ᴁ Current Table"] = result;
        }
        return null;
    }

    /// <summary>
    /// Requires that the columns chosen by location or by name share one type code in AexK6zk,
    /// optionally extending them to later columns. It then passes them with two text settings to
    /// table.AeQkbV.
    /// </summary>
    private async Task<string?> AejgyQ(string command, CancellationTokenSource cts) {
        if(!AeKXw1b.ContainsKey("ᴁ Current Table"))
            AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
        aeTable table = AeKXw1b["ᴁ Current Table"];
        if(table.AekXg1x == 0) return null; // do nothing if no data;        
        SortedDictionary<int, string> columnNames = table.Ae3j9bbx;
        var columnTypes = table.AexK6zk;
        bool useLocationIndex = AeQq8v2x(aeCore.g[639]);
        bool toLastColumn = false;
        List<int> indexes = new List<int>();
        int columnCount = table.Ae3j9bbx.Count;
        if(useLocationIndex) {
            // The location "ZZZ" is a marker, not a column, and anywhere in the list it turns on
            // toLastColumn. While it is on, locations beyond the column count are skipped instead
            // of ending the step.
            List<string> locations = Ae3qBQX(aeCore.g[585]);
            if(locations.Contains("ZZZ"))
                toLastColumn = true;
            foreach(string location in locations) {
                if(location != "ZZZ") {
                    int index = aeCore.AeXzj0y(location);
                    if(index < columnCount) {
                        indexes.Add(index);
                    } else {
                        if(!toLastColumn)
                            return aeCore.g[789] + aeCore.AeKbGq + location;
                    }
                }
            }
        } else {
            List<string> names = Ae3qBQX(aeCore.g[584]);
            // "LastColumn" is the same kind of marker, and names compare case-insensitively. An
            // unknown name is skipped only when the marker is on and a column was already found
            // earlier in the list. So with the marker on, an unknown name listed first still ends
            // the step.
            if(names.Contains("LastColumn"))
                toLastColumn = true;
            foreach(string name in names) {
                if(name != "LastColumn") {
                    bool found = false;
                    for(int index = 0, count = columnNames.Count; index < count; index++) {
                        if(name.ToLower() == columnNames[index].ToLower()) {
                            found = true;
                            indexes.Add(index);
                            break;
                        }
                    }
                    if(!found) {
                        if(indexes.Count == 0 || !toLastColumn)
                            return aeCore.g[789] + aeCore.AeKbGq + name;
                    }
                }
            }
        }
        // From the lowest chosen index onward, every type 2 or type 0 column not yet chosen is
        // added. Sorting keeps the result in column order.
        if(toLastColumn && indexes.Count > 0) {
            indexes.Sort();
            int firstIndex = indexes[0];
            // With chosen indexes 3 and 1, the list is sorted to 1, 3 and the walk starts at
            // column 1. A type-2 column at index 4 would then be added, giving 1, 3, 4.
            for(int count = columnNames.Count, index = firstIndex; index < count; index++) {
                if((columnTypes[index] == 2 || columnTypes[index] == 0) && !indexes.Contains(index)) {
                    indexes.Add(index);
                }
            }
            indexes.Sort();
        }
        string firstSetting = AeXW2bZ(aeCore.g[790]);
        string secondSetting = AeXW2bZ(aeCore.g[791]);
        // Every chosen column, including ones added above, must have the same type code as the
        // first. A single mismatch ends the step with a message, and an empty selection ends it
        // with a different one.
        if(indexes.Count > 0) {
            foreach(int index in indexes) {
                if(columnTypes[indexes[0]] != columnTypes[index])
                    return aeCore.g[792];
            }
            aeTable? result = await table.AeQkbV(indexes, firstSetting, secondSetting, cts);
            if(!String.IsNullOrEmpty(result.AeVg3zv))
                return result.AeVg3zv;
            else
                AeKXw1b["ᴁ Current Table"] = result;
        } else {
            return aeCore.g[793];
        }
        return null;
    }
}
