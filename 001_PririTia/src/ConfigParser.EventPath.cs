/*
 * Chooses a set of column positions in the table held by the cached ColumnParser, then runs one
 * table operation on them; an action string read from a variable picks both the selection rule and
 * the operation. The first stage builds loIndexes from numeric positions or from column names,
 * depending on whether the variable named by Messages[81] exists. A second chain compares the same
 * action string against other message entries and passes that list to the matching parser method.
 * The name and kind maps are fetched once, before any change is made. A bad column reference
 * returns Messages[104], an empty table mostly returns null, and otherwise the parser call's
 * result is returned.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PririTia
{
    internal partial class ConfigParser
    {
        /// <summary>
        /// Every early exit returns a message entry or null, so callers get the parser's result
        /// only when all requested columns resolved. Neither selection nor dispatch reads
        /// psInstructions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ResolveEventPath(string psInstructions)
        {
            string output = null;

            // Entries must already hold a parser under CacheKey; everything below reads and
            // changes that one parser.
            ColumnParser loParser = Entries[CacheKey];
            // Name lookups below index this map as loNames[ii] for ii from 0 to its count minus
            // one, so its keys must run from 0 with no gaps, or the lookup throws.
            Dictionary<int, string> loNames = loParser.CopyColumnNames();
            // Kinds are keyed by the same column positions as names. The range and extend steps
            // read loKinds[ii] for positions below the name count.
            Dictionary<int, int> loKinds = loParser.CopyColumnKinds();

            // When this variable exists, columns are given as positions that GetCoreValue
            // converts. Otherwise they are given as names matched against loNames.
            bool lbByIndex = HasVariable(AnalyticsPanel.Messages[81]);
            List<int> loIndexes = new List<int>();
            // This is the upper bound for position checks. Only the top is checked, so a value
            // equal to or above it is rejected while a negative value passes through.
            int liColumnCount = GetColumnCount(loParser);
            bool lbExtend = false;

            // This single action string drives both the selection chain below and the operation
            // dispatch after it.
            string lsAction = GetVariableAsString(AnalyticsPanel.Messages[97]);

            // With no rows, no selection runs and loIndexes stays empty. Most operations then
            // return null, but the Messages[98] operation still runs with an empty list.
            if (GetRowCount(loParser) > 0)
            {
                if (IsSameText(lsAction, AnalyticsPanel.Messages[98]))
                {
                    if (lbByIndex)
                    {
                        // Every listed position must be below the column count. The first bad one
                        // aborts with Messages[104], even if earlier ones were already added.
                        foreach (string lsItem in GetStringListVariable(AnalyticsPanel.Messages[105]))
                        {
                            int liIndex = GetCoreValue(lsItem);
                            if (liIndex >= liColumnCount)
                            {
                                return AnalyticsPanel.Messages[104];
                            }
                            loIndexes.Add(liIndex);
                        }
                    }
                    else
                    {
                        foreach (string lsName in GetStringListVariable(AnalyticsPanel.Messages[106]))
                        {
                            bool lbFound = false;
                            // Linear scan by position; on duplicate names the lowest position
                            // wins, because the loop breaks on the first match.
                            for (int ii = 0; ii < GetIntStringMapCount(loNames); ii++)
                            {
                                if (AreStringsEqual(lsName, loNames[ii]))
                                {
                                    lbFound = true;
                                    loIndexes.Add(ii);
                                    break;
                                }
                            }
                            // Any name with no matching column aborts the whole call with
                            // Messages[104].
                            if (!lbFound)
                            {
                                return AnalyticsPanel.Messages[104];
                            }
                        }
                    }
                }
                else if (IsSameText(lsAction, AnalyticsPanel.Messages[99]))
                {
                    // This selection is built the same way as for the Messages[98] action; only
                    // the operation applied later differs.
                    if (lbByIndex)
                    {
                        foreach (string lsItem in GetStringListVariable(AnalyticsPanel.Messages[105]))
                        {
                            int liIndex = GetCoreValue(lsItem);
                            if (liIndex >= liColumnCount)
                            {
                                return AnalyticsPanel.Messages[104];
                            }
                            loIndexes.Add(liIndex);
                        }
                    }
                    else
                    {
                        foreach (string lsName in GetStringListVariable(AnalyticsPanel.Messages[106]))
                        {
                            bool lbFound = false;
                            for (int ii = 0; ii < GetIntStringMapCount(loNames); ii++)
                            {
                                if (AreStringsEqual(lsName, loNames[ii]))
                                {
                                    lbFound = true;
                                    loIndexes.Add(ii);
                                    break;
                                }
                            }
                            if (!lbFound)
                            {
                                return AnalyticsPanel.Messages[104];
                            }
                        }
                    }
                }
                else if (IsSameText(lsAction, AnalyticsPanel.Messages[100]))
                {
                    // This selection is built from two lists: the first list supplies one column,
                    // the second supplies more.
                    if (lbByIndex)
                    {
                        foreach (string lsItem in GetStringListVariable(AnalyticsPanel.Messages[105]))
                        {
                            int liIndex = GetCoreValue(lsItem);
                            if (liIndex >= liColumnCount)
                            {
                                return AnalyticsPanel.Messages[104];
                            }
                            loIndexes.Add(liIndex);
                            // The break keeps only the first item of the list, so at most one
                            // position comes from Messages[105].
                            break;
                        }

                        foreach (string lsItem in GetStringListVariable(AnalyticsPanel.Messages[107]))
                        {
                            // An item equal to Messages[93] stands for the last column position.
                            // The loop continues, so several such items may precede the one
                            // position that ends the loop.
                            if (AreStringsEqual(lsItem, AnalyticsPanel.Messages[93]))
                            {
                                int liLast = 0;
                                // liLast ends as the kind count minus one, e.g. 5 kinds gives 4.
                                // With no kinds it stays 0.
                                for (int ii = 0; ii < GetIntIntMapCount(loKinds); ii++)
                                {
                                    liLast = ii;
                                }
                                loIndexes.Add(liLast);
                                continue;
                            }

                            int liIndex = GetCoreValue(lsItem);
                            if (liIndex >= liColumnCount)
                            {
                                return AnalyticsPanel.Messages[104];
                            }
                            loIndexes.Add(liIndex);
                            // The first ordinary position in the second list ends the scan, so
                            // items after it are ignored.
                            break;
                        }
                    }
                    else
                    {
                        // In the by-name form, every name in both lists is used, not just the
                        // first.
                        foreach (string lsName in GetStringListVariable(AnalyticsPanel.Messages[106]))
                        {
                            bool lbFound = false;
                            for (int ii = 0; ii < GetIntStringMapCount(loNames); ii++)
                            {
                                if (AreStringsEqual(lsName, loNames[ii]))
                                {
                                    lbFound = true;
                                    loIndexes.Add(ii);
                                    break;
                                }
                            }
                            if (!lbFound)
                            {
                                return AnalyticsPanel.Messages[104];
                            }
                        }

                        foreach (string lsName in GetStringListVariable(AnalyticsPanel.Messages[108]))
                        {
                            bool lbFound = false;
                            for (int ii = 0; ii < GetIntStringMapCount(loNames); ii++)
                            {
                                if (AreStringsEqual(lsName, loNames[ii]))
                                {
                                    lbFound = true;
                                    loIndexes.Add(ii);
                                    break;
                                }
                            }
                            // An unmatched second-list name is accepted only if it equals
                            // Messages[103]. Then the last kind position is added, as in the
                            // by-index form.
                            if (!lbFound)
                            {
                                if (!AreStringsEqual(lsName, AnalyticsPanel.Messages[103]))
                                {
                                    return AnalyticsPanel.Messages[104];
                                }

                                int liLast = 0;
                                for (int ii = 0; ii < GetIntIntMapCount(loKinds); ii++)
                                {
                                    liLast = ii;
                                }
                                loIndexes.Add(liLast);
                            }
                        }
                    }
                }
                else if (IsSameText(lsAction, AnalyticsPanel.Messages[101]))
                {
                    // This selection is a contiguous range: a start column plus every later
                    // position up to an end column.
                    if (lbByIndex)
                    {
                        string lsStart = GetVariableAsString(AnalyticsPanel.Messages[105]);
                        int liStart = GetCoreValue(lsStart);
                        if (liStart >= liColumnCount)
                        {
                            return AnalyticsPanel.Messages[104];
                        }
                        loIndexes.Add(liStart);

                        // This is the start position just added, since loIndexes was empty before
                        // it.
                        int liFrom = loIndexes[GetIntListCount(loIndexes) - 1];
                        string lsEnd = GetVariableAsString(AnalyticsPanel.Messages[107]);
                        // The end position is not checked against the column count. The loop bound
                        // below clamps it instead.
                        int liTo = GetCoreValue(lsEnd);

                        // Positions from liFrom+1 through min(liTo, kind count − 1) are added. For
                        // example, start 2, end 5 and 8 kinds give 2,3,4,5; start 2, end 10 and 4
                        // kinds give 2,3. An end at or below the start leaves only the start.
                        if (liFrom + 1 < GetIntIntMapCount(loKinds))
                        {
                            for (int ii = liFrom + 1; ii < GetIntIntMapCount(loKinds); ii++)
                            {
                                if (ii <= liTo)
                                {
                                    loIndexes.Add(ii);
                                }
                            }
                        }
                    }
                    else
                    {
                        string lsStart = GetVariableAsString(AnalyticsPanel.Messages[106]);
                        bool lbStartFound = false;
                        for (int ii = 0; ii < GetIntStringMapCount(loNames); ii++)
                        {
                            if (AreStringsEqual(lsStart, loNames[ii]))
                            {
                                lbStartFound = true;
                                loIndexes.Add(ii);
                                break;
                            }
                        }
                        if (!lbStartFound)
                        {
                            return AnalyticsPanel.Messages[104];
                        }

                        int liFrom = loIndexes[GetIntListCount(loIndexes) - 1];
                        string lsEnd = GetVariableAsString(AnalyticsPanel.Messages[108]);
                        // liTo starts at liFrom, so if the end name is never matched or replaced,
                        // the range is just the start column.
                        int liTo = liFrom;
                        bool lbEndFound = false;
                        for (int ii = 0; ii < GetIntStringMapCount(loNames); ii++)
                        {
                            if (AreStringsEqual(lsEnd, loNames[ii]))
                            {
                                lbEndFound = true;
                                liTo = ii;
                                break;
                            }
                        }
                        if (!lbEndFound)
                        {
                            if (!AreStringsEqual(lsEnd, AnalyticsPanel.Messages[103]))
                            {
                                return AnalyticsPanel.Messages[104];
                            }
                            // Setting liTo to the name count makes the range run to the last
                            // column.
                            liTo = GetIntStringMapCount(loNames);
                        }

                        // Same clamped range fill as the by-index form, now bounded by the end
                        // column found by name.
                        if (liFrom + 1 < GetIntIntMapCount(loKinds))
                        {
                            for (int ii = liFrom + 1; ii < GetIntIntMapCount(loKinds); ii++)
                            {
                                if (ii <= liTo)
                                {
                                    loIndexes.Add(ii);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // This is the default selection used by all other actions, including the
                    // formula and statistic operations dispatched below. Here a marker entry asks
                    // to extend the list with later columns instead of naming them.
                    if (lbByIndex)
                    {
                        List<string> loItems = GetStringListVariable(AnalyticsPanel.Messages[92]);
                        // The Messages[93] marker only sets lbExtend; it is skipped when positions
                        // are collected.
                        if (loItems.Contains(AnalyticsPanel.Messages[93]))
                        {
                            lbExtend = true;
                        }

                        foreach (string lsItem in loItems)
                        {
                            if (AreStringsDifferent(lsItem, AnalyticsPanel.Messages[93]))
                            {
                                int liIndex = GetCoreValue(lsItem);
                                // Unlike the other branches, an out-of-range position is dropped
                                // silently instead of aborting.
                                if (liIndex < liColumnCount)
                                {
                                    loIndexes.Add(liIndex);
                                }
                            }
                        }
                    }
                    else
                    {
                        List<string> loItems = GetStringListVariable(AnalyticsPanel.Messages[102]);
                        foreach (string lsName in loItems)
                        {
                            bool lbFound = false;
                            for (int ii = 0; ii < GetIntStringMapCount(loNames); ii++)
                            {
                                if (AreStringsEqual(lsName, loNames[ii]))
                                {
                                    lbFound = true;
                                    loIndexes.Add(ii);
                                    break;
                                }
                            }
                            // An unmatched name is tolerated only if the list contains
                            // Messages[103] and at least one earlier name already matched. So for
                            // a list beginning with that marker, the call fails with
                            // Messages[104].
                            if (!lbFound)
                            {
                                if (!loItems.Contains(AnalyticsPanel.Messages[103]) || GetIntListCount(loIndexes) <= 0)
                                {
                                    return AnalyticsPanel.Messages[104];
                                }
                                // Any tolerated unmatched name, not only the marker itself, turns
                                // on extension.
                                lbExtend = true;
                            }
                        }
                    }

                    // Extension appends every column after the highest selected one whose kind is
                    // 2 or 0.
                    if (lbExtend && GetIntListCount(loIndexes) > 0)
                    {
                        // Sorting makes the last element the highest position. For example, {3,1}
                        // sorts to {1,3}, and with 6 names, kind 2 at position 4 and kind 1 at
                        // position 5, the result is {1,3,4}.
                        SortIntList(loIndexes);
                        int liLast = loIndexes[GetIntListCount(loIndexes) - 1];
                        if (liLast + 1 < GetIntStringMapCount(loNames))
                        {
                            for (int ii = liLast + 1; ii < GetIntStringMapCount(loNames); ii++)
                            {
                                // The kind map must have an entry for every position below the
                                // name count, or this lookup throws.
                                if (loKinds[ii] == 2 || loKinds[ii] == 0)
                                {
                                    loIndexes.Add(ii);
                                }
                            }
                        }
                    }
                }
            }

            // Dispatch stage: exactly one operation runs, chosen by the same action string. An
            // action matching none of these returns null.
            if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[109]))
            {
                if (GetRowCount(loParser) == 0)
                {
                    return null;
                }

                string lsFormula = GetVariableAsString(AnalyticsPanel.Messages[110]);
                string lsFormat = GetVariableAsString(AnalyticsPanel.Messages[111]);
                // Each selected column is formatted in turn. Only the last call's result is kept,
                // and with no selected columns the output stays null.
                foreach (int liIndex in loIndexes)
                {
                    output = (string)SetCellFormula(loParser, liIndex, lsFormula, lsFormat);
                }
            }
            else if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[112]))
            {
                if (GetRowCount(loParser) == 0)
                {
                    return null;
                }

                string lsFirst = GetVariableAsString(AnalyticsPanel.Messages[113]);
                string lsSecond = GetVariableAsString(AnalyticsPanel.Messages[114]);
                // The whole selected list goes to the parser in one call, together with two option
                // strings.
                output = loParser.ApplyRunningValues(loIndexes, lsFirst, lsSecond);
            }
            else if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[115]))
            {
                if (GetRowCount(loParser) == 0)
                {
                    return null;
                }

                string lsFirst = GetVariableAsString(AnalyticsPanel.Messages[116]);
                string lsSecond = GetVariableAsString(AnalyticsPanel.Messages[117]);
                output = loParser.ApplyChangeFromPrevious(loIndexes, lsFirst, lsSecond);
            }
            else if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[118]))
            {
                if (GetRowCount(loParser) == 0)
                {
                    return null;
                }

                string lsCount = GetVariableAsString(AnalyticsPanel.Messages[119]);
                string lsFirst = GetVariableAsString(AnalyticsPanel.Messages[120]);
                string lsSecond = GetVariableAsString(AnalyticsPanel.Messages[121]);
                int liCount = 0;
                // The window size must parse as an integer other than zero; otherwise
                // Messages[122] is returned before the parser is called.
                bool lbParsed = int.TryParse(lsCount, out liCount);
                if (!lbParsed || liCount == 0)
                {
                    return AnalyticsPanel.Messages[122];
                }
                output = loParser.ApplyMovingWindow(loIndexes, liCount, lsFirst, lsSecond);
            }
            else if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[123]))
            {
                if (GetRowCount(loParser) == 0)
                {
                    return null;
                }

                string lsFirst = GetVariableAsString(AnalyticsPanel.Messages[124]);
                string lsSecond = GetVariableAsString(AnalyticsPanel.Messages[125]);
                string lsThird = GetVariableAsString(AnalyticsPanel.Messages[126]);
                // Three option strings are passed along with the selection.
                output = loParser.StandardizeColumns(loIndexes, lsFirst, lsSecond, lsThird);
            }
            else if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[98]))
            {
                // This operation runs even when the table has no rows, in which case loIndexes is
                // empty.
                string lsColumn = GetVariableAsString(AnalyticsPanel.Messages[127]);
                DimensionKind loKind = ParseDimensionKind(GetVariableAsString(AnalyticsPanel.Messages[128]));
                // The result kind is parsed from the string at Messages[128], the same source used
                // by the Messages[99] operation.
                output = loParser.AddOperandColumn(loIndexes, lsColumn, loKind, GetVariableAsString(AnalyticsPanel.Messages[129]));
            }
            else if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[99]))
            {
                string lsColumn = GetVariableAsString(AnalyticsPanel.Messages[127]);
                // On an empty table, the column named by Messages[127] is removed instead of
                // computed, and null is returned.
                if (GetRowCount(loParser) == 0)
                {
                    RemoveColumnByName(loParser, lsColumn);
                    return null;
                }

                DimensionKind loKind = ParseDimensionKind(GetVariableAsString(AnalyticsPanel.Messages[128]));
                string lsExpression = GetVariableAsString(AnalyticsPanel.Messages[130]);
                output = loParser.AddStatisticColumn(loIndexes, lsColumn, loKind, lsExpression);
            }
            else if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[100]))
            {
                string lsColumn = GetVariableAsString(AnalyticsPanel.Messages[127]);
                if (GetRowCount(loParser) == 0)
                {
                    RemoveColumnByName(loParser, lsColumn);
                    return null;
                }

                // This operation reads its result kind from Messages[131] rather than
                // Messages[128].
                DimensionKind loKind = ParseDimensionKind(GetVariableAsString(AnalyticsPanel.Messages[131]));
                output = loParser.AddTwoColumnResult(loIndexes, lsColumn, loKind);
            }
            else if (AreStringsEqual(lsAction, AnalyticsPanel.Messages[101]))
            {
                string lsColumn = GetVariableAsString(AnalyticsPanel.Messages[127]);
                if (GetRowCount(loParser) == 0)
                {
                    RemoveColumnByName(loParser, lsColumn);
                    return null;
                }

                // The range-based operation reads its kind from Messages[132] and receives the
                // contiguous range built above.
                DimensionKind loKind = ParseDimensionKind(GetVariableAsString(AnalyticsPanel.Messages[132]));
                output = loParser.AddRowAggregateColumn(loIndexes, lsColumn, loKind);
            }

            // This is null when the action matched no operation, or when the formula loop had no
            // columns.
            return output;
        }
    }
}
