/*
 * Maps configuration strings to enum options and runs the named tables of a workbook, reporting
 * each outcome as a string. Each converter returns its Ae8vgZ3z member for null, empty or
 * unmatched text instead of throwing. AebwX walks the table names from Ae0j7bb4y and passes each
 * table to Ae7jZXY, which runs the table's function lists one after another through Ae1q1q8kz and
 * stops at the first error. AeV7g0x converts a query into functions, runs them, may pass the table
 * on to AeVGK, and after a normal query has been converted every exit goes through Ae7qB8ky, which
 * its comments describe as releasing the Table Manager lock. Errors travel as strings beginning
 * with "!", while a null or empty result means success; the instance fields Ae1jzGG, AeKxGB and
 * AejGqZ are set or cleared before each run.
 */
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using MimeKit;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Excel rtd class that handles tables execution along with refreshing Excel.
    /// </summary>
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        #region RTD

        /// <summary>
        /// Converts the string value to the RTD Options.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static AejV7v4j AeQg0gG(string value)
        {
            // Null and empty input share the fallback member with unmatched input, so a caller
            // cannot tell a missing value from an unknown one.
            if (string.IsNullOrEmpty(value)) return AejV7v4j.Ae8vgZ3z;
            // Matching is exact, ordinal and case-sensitive, and the first equal entry wins; text
            // that differs only in letter case falls through to Ae8vgZ3z.
            if (value.Equals(raldaDex.g[369], StringComparison.Ordinal)) return AejV7v4j.Ae0vjb7g;
            if (value.Equals(raldaDex.g[381], StringComparison.Ordinal)) return AejV7v4j.AexWXk;
            if (value.Equals(raldaDex.g[397], StringComparison.Ordinal)) return AejV7v4j.AexJq0j;
            if (value.Equals(raldaDex.g[398], StringComparison.Ordinal)) return AejV7v4j.Ae6qJ6yy;
            if (value.Equals(raldaDex.g[399], StringComparison.Ordinal)) return AejV7v4j.AeKqwK;
            if (value.Equals(raldaDex.g[400], StringComparison.Ordinal)) return AejV7v4j.Ae5qYgj;

            // Any value that matches none of the six entries lands here.
            return AejV7v4j.Ae8vgZ3z;
        }

        /// <summary>
        /// Converts the string value to the AeJXv7b Options.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Ae1jG2gJ AeJXv7b(string value)
        {
            // The g[369] and g[381] entries are shared with AeQg0gG, so the same text maps to
            // members with matching names in both enums.
            if (string.IsNullOrEmpty(value)) return Ae1jG2gJ.Ae8vgZ3z;
            if (value.Equals(raldaDex.g[369], StringComparison.Ordinal)) return Ae1jG2gJ.Ae0vjb7g;
            if (value.Equals(raldaDex.g[381], StringComparison.Ordinal)) return Ae1jG2gJ.AexWXk;
            if (value.Equals(raldaDex.g[401], StringComparison.Ordinal)) return Ae1jG2gJ.Ae7vJBy;
            if (value.Equals(raldaDex.g[402], StringComparison.Ordinal)) return Ae1jG2gJ.Aev6bZJ;
            if (value.Equals(raldaDex.g[403], StringComparison.Ordinal)) return Ae1jG2gJ.AeJxkj;
            if (value.Equals(raldaDex.g[404], StringComparison.Ordinal)) return Ae1jG2gJ.Aejv4x3w;
            if (value.Equals(raldaDex.g[405], StringComparison.Ordinal)) return Ae1jG2gJ.AeJYvX;
            if (value.Equals(raldaDex.g[406], StringComparison.Ordinal)) return Ae1jG2gJ.Aekw8gv;

            // Unmatched text gives the default member instead of an exception.
            return Ae1jG2gJ.Ae8vgZ3z;
        }

        /// <summary>
        /// Converts the string value to the AeJVJB Options.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static AeJVJB Ae1qgGV(string value)
        {
            if (string.IsNullOrEmpty(value)) return AeJVJB.Ae8vgZ3z;
            // These are prefix tests, so order matters: if a value starts with more than one of
            // these prefixes, the earliest test wins. A value that only has extra text after a
            // prefix still matches that prefix.
            if (value.StartsWith(raldaDex.g[407], StringComparison.Ordinal)) return AeJVJB.Ae1k1q0wg;
            if (value.StartsWith(raldaDex.g[408], StringComparison.Ordinal)) return AeJVJB.AeX8vqZ;
            if (value.StartsWith(raldaDex.g[409], StringComparison.Ordinal)) return AeJVJB.Aekq0ww;
            if (value.StartsWith(raldaDex.g[410], StringComparison.Ordinal)) return AeJVJB.AexV3z1w;
            if (value.StartsWith(raldaDex.g[411], StringComparison.Ordinal)) return AeJVJB.Ae0jGWB;
            if (value.StartsWith(raldaDex.g[412], StringComparison.Ordinal)) return AeJVJB.AeXvzy;
            if (value.StartsWith(raldaDex.g[413], StringComparison.Ordinal)) return AeJVJB.AeKQ4yG;
            if (value.StartsWith(raldaDex.g[414], StringComparison.Ordinal)) return AeJVJB.AeXkGw;
            if (value.StartsWith(raldaDex.g[415], StringComparison.Ordinal)) return AeJVJB.Ae6kQyW;

            // A value that starts with none of the nine prefixes lands here.
            return AeJVJB.Ae8vgZ3z;
        }

        /// <summary>
        /// Converts the string value to the AeK7jW6k Options.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static AeK7jW6k AexJKV(string value)
        {
            // Prefix matching as in Ae1qgGV: trailing text after a known prefix is ignored, and
            // the first matching test decides.
            if (string.IsNullOrEmpty(value)) return AeK7jW6k.Ae8vgZ3z;
            if (value.StartsWith(raldaDex.g[416], StringComparison.Ordinal)) return AeK7jW6k.Ae8bQx5g;
            if (value.StartsWith(raldaDex.g[417], StringComparison.Ordinal)) return AeK7jW6k.Aev1gzG;
            if (value.StartsWith(raldaDex.g[418], StringComparison.Ordinal)) return AeK7jW6k.AeKW6gK;
            if (value.StartsWith(raldaDex.g[419], StringComparison.Ordinal)) return AeK7jW6k.Aev1bZ9y;
            if (value.StartsWith(raldaDex.g[420], StringComparison.Ordinal)) return AeK7jW6k.AeK3gQj;
            if (value.StartsWith(raldaDex.g[421], StringComparison.Ordinal)) return AeK7jW6k.Ae4vGqQ;

            return AeK7jW6k.Ae8vgZ3z;
        }

        /// <summary>
        /// Converts the string value to the AejJJW Options.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static AejJJW AeqB1zY(string value)
        {
            // Null or empty input returns the default member before any comparison runs.
            if (string.IsNullOrEmpty(value)) return AejJJW.Ae8vgZ3z;
            if (value.Equals(raldaDex.g[422], StringComparison.Ordinal)) return AejJJW.AeVbQb;
            if (value.Equals(raldaDex.g[423], StringComparison.Ordinal)) return AejJJW.AeKqgW;
            if (value.Equals(raldaDex.g[424], StringComparison.Ordinal)) return AejJJW.Ae4kvj2w;
            if (value.Equals(raldaDex.g[425], StringComparison.Ordinal)) return AejJJW.AexvQ5q;
            // This check alone is a prefix test, while the entries around it need an exact match.
            // Any value beginning with g[426] maps to Aek7q7gz unless one of the earlier exact
            // checks matched first.
            if (value.StartsWith(raldaDex.g[426], StringComparison.Ordinal)) return AejJJW.Aek7q7gz;
            if (value.Equals(raldaDex.g[427], StringComparison.Ordinal)) return AejJJW.Aex8vQj;
            if (value.Equals(raldaDex.g[428], StringComparison.Ordinal)) return AejJJW.AekVJG;
            if (value.Equals(raldaDex.g[429], StringComparison.Ordinal)) return AejJJW.AeKV2q2v;
            if (value.Equals(raldaDex.g[430], StringComparison.Ordinal)) return AejJJW.AeXvZ5z;
            if (value.Equals(raldaDex.g[431], StringComparison.Ordinal)) return AejJJW.AekqwX;
            if (value.Equals(raldaDex.g[432], StringComparison.Ordinal)) return AejJJW.AeX6vZj;
            if (value.Equals(raldaDex.g[433], StringComparison.Ordinal)) return AejJJW.Ae8k7vq1b;

            return AejJJW.Ae8vgZ3z;
        }

        /// <summary>
        /// Converts the string value to the Ae5jbGG Options.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Ae5jbGG Ae0jqyQ(string value)
        {
            // Twenty entries are checked in order, and only the g[440] test is a prefix match.
            if (string.IsNullOrEmpty(value)) return Ae5jbGG.Ae8vgZ3z;
            if (value.Equals(raldaDex.g[434], StringComparison.Ordinal)) return Ae5jbGG.Ae9vB5zV;
            if (value.Equals(raldaDex.g[435], StringComparison.Ordinal)) return Ae5jbGG.AeJgyG;
            if (value.Equals(raldaDex.g[436], StringComparison.Ordinal)) return Ae5jbGG.AeXj3qQ;
            if (value.Equals(raldaDex.g[437], StringComparison.Ordinal)) return Ae5jbGG.AeV5wGk;
            if (value.Equals(raldaDex.g[438], StringComparison.Ordinal)) return Ae5jbGG.Ae7x0jQ3x;
            if (value.Equals(raldaDex.g[439], StringComparison.Ordinal)) return Ae5jbGG.AeXv0zq;
            // Prefix test between exact matches, so a longer value that starts with g[440] still
            // maps to AebQxw.
            if (value.StartsWith(raldaDex.g[440], StringComparison.Ordinal)) return Ae5jbGG.AebQxw;
            if (value.Equals(raldaDex.g[441], StringComparison.Ordinal)) return Ae5jbGG.AekWgY;
            if (value.Equals(raldaDex.g[442], StringComparison.Ordinal)) return Ae5jbGG.Ae7kV9jb;
            if (value.Equals(raldaDex.g[443], StringComparison.Ordinal)) return Ae5jbGG.Aeb6qkg;
            if (value.Equals(raldaDex.g[444], StringComparison.Ordinal)) return Ae5jbGG.Ae3kwgX;
            if (value.Equals(raldaDex.g[445], StringComparison.Ordinal)) return Ae5jbGG.Aev1b4zX;
            if (value.Equals(raldaDex.g[446], StringComparison.Ordinal)) return Ae5jbGG.Ae9jG5y6w;
            if (value.Equals(raldaDex.g[447], StringComparison.Ordinal)) return Ae5jbGG.Aex8k7g9y;
            if (value.Equals(raldaDex.g[448], StringComparison.Ordinal)) return Ae5jbGG.Aev2jY5v;
            if (value.Equals(raldaDex.g[449], StringComparison.Ordinal)) return Ae5jbGG.Ae4b3qk0k;
            if (value.Equals(raldaDex.g[450], StringComparison.Ordinal)) return Ae5jbGG.Aeb7qK5v;
            if (value.Equals(raldaDex.g[451], StringComparison.Ordinal)) return Ae5jbGG.AekG5zQ;
            if (value.Equals(raldaDex.g[452], StringComparison.Ordinal)) return Ae5jbGG.Ae3k0gzZ;
            if (value.Equals(raldaDex.g[453], StringComparison.Ordinal)) return Ae5jbGG.Ae9kVQ7j;
            if (value.Equals(raldaDex.g[454], StringComparison.Ordinal)) return Ae5jbGG.Aev2jyj;

            return Ae5jbGG.Ae8vgZ3z;
        }

        /// <summary>
        /// Converts the string value to the Aek5g4wW Options.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Aek5g4wW Ae9xwv9k(string value)
        {
            // Several entries (g[443], g[444], g[445], g[451], g[452]) are shared with Ae0jqyQ and
            // map to members with the same names in Aek5g4wW.
            if (string.IsNullOrEmpty(value)) return Aek5g4wW.Ae8vgZ3z;
            if (value.Equals(raldaDex.g[455], StringComparison.Ordinal)) return Aek5g4wW.AeBq9x7y;
            if (value.Equals(raldaDex.g[456], StringComparison.Ordinal)) return Aek5g4wW.AeKvjY;
            if (value.Equals(raldaDex.g[457], StringComparison.Ordinal)) return Aek5g4wW.AexV8zG;
            if (value.Equals(raldaDex.g[458], StringComparison.Ordinal)) return Aek5g4wW.Ae0kvjZ;
            if (value.Equals(raldaDex.g[459], StringComparison.Ordinal)) return Aek5g4wW.AeVJBW;
            if (value.Equals(raldaDex.g[460], StringComparison.Ordinal)) return Aek5g4wW.Ae2k1qWZ;
            if (value.StartsWith(raldaDex.g[461], StringComparison.Ordinal)) return Aek5g4wW.Ae1v2j0y9z;
            if (value.Equals(raldaDex.g[462], StringComparison.Ordinal)) return Aek5g4wW.AeKQwj;
            // Comes after the g[461] prefix test, so a value starting with g[461] never reaches
            // these exact checks.
            if (value.Equals(raldaDex.g[444], StringComparison.Ordinal)) return Aek5g4wW.Ae3kwgX;
            if (value.Equals(raldaDex.g[445], StringComparison.Ordinal)) return Aek5g4wW.Aev1b4zX;
            if (value.Equals(raldaDex.g[451], StringComparison.Ordinal)) return Aek5g4wW.AekG5zQ;
            if (value.Equals(raldaDex.g[452], StringComparison.Ordinal)) return Aek5g4wW.Ae3k0gzZ;
            if (value.Equals(raldaDex.g[443], StringComparison.Ordinal)) return Aek5g4wW.Aeb6qkg;
            if (value.Equals(raldaDex.g[463], StringComparison.Ordinal)) return Aek5g4wW.AeKvQZ;

            return Aek5g4wW.Ae8vgZ3z;
        }

        /// <summary>
        /// Converts the string value to the Aeqzqj Options.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Aeqzqj Ae8qqvZ(string value)
        {
            // Exact ordinal matches only, with no prefix tests, so extra text after a known entry
            // gives the default member.
            if (string.IsNullOrEmpty(value)) return Aeqzqj.Ae8vgZ3z;
            if (value.Equals(raldaDex.g[464], StringComparison.Ordinal)) return Aeqzqj.AeK2g9z4j;
            if (value.Equals(raldaDex.g[465], StringComparison.Ordinal)) return Aeqzqj.Ae1v1bZ0b;
            if (value.Equals(raldaDex.g[466], StringComparison.Ordinal)) return Aeqzqj.Ae6vW7gx;
            if (value.Equals(raldaDex.g[467], StringComparison.Ordinal)) return Aeqzqj.Ae9vBQy;
            if (value.Equals(raldaDex.g[468], StringComparison.Ordinal)) return Aeqzqj.AeKV6qK;
            if (value.Equals(raldaDex.g[469], StringComparison.Ordinal)) return Aeqzqj.Ae6vJ0y7b;
            if (value.Equals(raldaDex.g[470], StringComparison.Ordinal)) return Aeqzqj.AekvJ9v;
            if (value.Equals(raldaDex.g[471], StringComparison.Ordinal)) return Aeqzqj.AeVB4j2z;

            return Aeqzqj.Ae8vgZ3z;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Save the print preview range. Need to use this given Excel or Excel Query does not recognize a dynamic print area range.
        /// </summary>
        internal void AeqxZ5g(string tableName)
        {
            // Keeps AeJW1ww as a deep copy of the named table's range from Ae0j7bb4y.Ae3j4zG3k and
            // replaces it only when the table changes or its contents differ. The clear-and-notify
            // calls that follow run whatever path is taken, including a failure.
            try
            {
                // Update if we are new table.
                if (!string.IsNullOrEmpty(tableName) && Ae0j7bb4y.Ae3j4zG3k.ContainsKey(tableName))
                {
                    // A change of table name always reloads, with no comparison against the stored
                    // copy.
                    if (Aej7z6gw != tableName)
                    {
                        // Aeyjw is reset to -1 together with the table switch, so state tied to
                        // the old table is not carried over.
                        Aeyjw = -1;
                        Aej7z6gw = tableName;
                        // The range is cloned so that later changes in Ae0j7bb4y do not alter the
                        // stored copy; the else branch depends on this to detect changes.
                        AeJW1ww = raldaDex.Clone(Ae0j7bb4y.Ae3j4zG3k[tableName]);
                    }
                    // Handle if not new table while some other table in this collection updated.
                    else
                    {
                        bool NotSameValue = false;
                        // A fresh clone is compared cell by cell against the stored copy; only a
                        // difference triggers replacement.
                        List<List<string>> tempPrintPreviewRangeList = raldaDex.Clone(Ae0j7bb4y.Ae3j4zG3k[tableName]);

                        // A different row count, or a different cell count in any row, counts as a
                        // change without comparing values. Example: stored [["A","B"]] against new
                        // [["A","B"],["C"]] differs in row count and is replaced at once.
                        if (tempPrintPreviewRangeList.Count == AeJW1ww.Count)
                        {
                            for (int i = 0; i < AeJW1ww.Count; i++)
                            {
                                if (tempPrintPreviewRangeList[i].Count == AeJW1ww[i].Count)
                                {
                                    for (int j = 0; j < AeJW1ww[i].Count; j++)
                                    {
                                        // Ordinal string comparison. Example: stored [["A","B"]]
                                        // against new [["A","C"]] has equal counts, fails at i=0,
                                        // j=1, sets the flag and breaks both loops.
                                        if (tempPrintPreviewRangeList[i][j] != AeJW1ww[i][j])
                                        {
                                            NotSameValue = true;
                                            break;
                                        }
                                    }
                                }
                                else NotSameValue = true;

                                if (NotSameValue) break;
                            }
                        }
                        else NotSameValue = true;

                        // When nothing differs the old list is kept, so equal contents leave the
                        // stored reference untouched.
                        if (NotSameValue) AeJW1ww = tempPrintPreviewRangeList;
                    }
                }
                // This table not recognized so clear old print preview range.
                else AeJZvJ();
            }
            catch (Exception ex)
            {
                // Any failure during lookup or cloning is logged and the stored range cleared, so
                // a partial update is never kept.
                raldaDex.AeQbx0z(raldaDex.g[472], ex);
                AeJZvJ();
            }

            // Since Print Preview updated client.
            AeWQ0k(Aej7z6gw);
            // Together with the AeWQ0k call above it, runs after success, clearing or failure, so
            // the client is notified for every call, even when nothing changed.
            AevQ6v();
        }

        /// <summary>
        /// Run all tables in this workbook or addin function call.
        /// </summary>
        internal async Task<string> AebwX(bool continueOnError, CancellationTokenSource cts)
        {
            // Returns null when cancelled before starting, the same value as a run with no errors.
            if (cts.IsCancellationRequested) return null;
            // Collects errors from all tables, one per line; it stays null if every table
            // succeeds.
            string errors = null;

            // Wait until partiallyloaded or fullyloaded.
            await Ae0j7bb4y.AeYG6w(cts);

            // Get list of tables in this workbook.
            List<string> tableNames = Ae0j7bb4y.Ae6j2zXB();
            // Tables run one at a time in the order Ae0j7bb4y.Ae6j2zXB returns them; a
            // cancellation is checked before each one.
            foreach (string tableName in tableNames)
            {
                if (cts.IsCancellationRequested) break;
                AevQbV.AeJ7b5g8b(raldaDex.g[319] + tableName);

                // Clear runs before each table, so state from the previous table does not leak
                // into the next.
                Clear();

                Ae4vQwW table;
                // Tables whose Function list is empty are skipped without error, but the delay
                // below still runs for them.
                if ((table = Ae0j7bb4y.Ae2j6z7xW(tableName)).Function.Count > 0)
                {
                    string result = await Ae7jZXY(table, cts);

                    // Did we cancel?
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = raldaDex.g[48];

                    // Did we have a result? There will only be a result if there is an error.
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Builds lines such as "!" + tableName + g[473] + error, each on its own
                        // line. Example: tables T1 and T2 both failing give two lines starting
                        // with "!T1" and "!T2".
                        if (!string.IsNullOrEmpty(errors)) errors += Environment.NewLine;
                        errors += "!" + tableName + raldaDex.g[473] + result;
                        // With continueOnError false, the first failing table stops the loop and
                        // only its error is returned.
                        if (!continueOnError) break;
                    }
                }

                // Let's give Excel time to redraw.
                await Task.Delay(50);
            }

            // Null means every table ran without error; otherwise the joined error lines are
            // returned.
            return errors;
        }

        /// <summary>
        /// New engine table method that handles tables that has a REFERENCE and output anytime user calls it manually.
        /// </summary>
        internal async Task<string> Ae7jZXY(Ae4vQwW table, CancellationTokenSource cts)
        {
            // Cancellation before start returns null, which callers read as no error.
            if (cts.IsCancellationRequested) return null;

            // MI
            Ae1jzGG = table.Name;
            // False marks this as a manual run of an existing table; AeV7g0x sets the same field
            // to true for the query-driven path.
            AeKxGB = false;

            try
            {
                // RDP
                AejGqZ.Clear();
                // Ae3j0gQV is called here and again on each exit from the try block, both after
                // success and after an error.
                Ae3j0gQV();

                // Stops with an error string when AevQbV.Ae7x2zq5j rejects the current AevVq1b
                // value, before any function list is run.
                if (!AevQbV.Ae7x2zq5j(AevQbV.AevVq1b)) return "!Error " + raldaDex.g[476];

                // Order of the lists sets the run order: Function first, then six optional lists
                // only in the Ae0x4q8vG mode, and Ae3j4bV0w last.
                List<List<string>> functionLists = new List<List<string>>();

                // Always run last function that represents the whole table.
                if (table.Function.Count > 0) functionLists.Add(table.Function);

                // With any other AevVq1b value only Function and Ae3j4bV0w run. Example: a table
                // with Function, Filter and Sort in another mode runs just Function, plus
                // Ae3j4bV0w if it has entries.
                if (raldaDex.AevQbV.AevVq1b == raldaDex.Ae0x4q8vG)
                {
                    if (table.AeVgGw.Count > 0) functionLists.Add(table.AeVgGw);
                    if (table.Aev0qG6b.Count > 0) functionLists.Add(table.Aev0qG6b);
                    if (table.Filter.Count > 0) functionLists.Add(table.Filter);
                    if (table.Sort.Count > 0) functionLists.Add(table.Sort);
                    if (table.Top.Count > 0) functionLists.Add(table.Top);
                    if (table.Ae2j0wY5y.Count > 0) functionLists.Add(table.Ae2j0wY5y);
                }
                // Ae3j4bV0w holds the REFERENCE lines that AeV7g0x writes, so it always runs after
                // every other list.
                if (table.Ae3j4bV0w.Count > 0) functionLists.Add(table.Ae3j4bV0w);

                foreach (List<string> function in functionLists)
                {
                    // Each list runs in sequence; a later list starts only after the earlier one
                    // returned no error.
                    string result = await Ae1q1q8kz(function, false, cts);

                    // Did we cancel?
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = raldaDex.g[48];

                    // Did we have a result? There will only be a result if there is an error.
                    if (!string.IsNullOrEmpty(result))
                    {
                        // The first error stops the remaining lists; Ae3j0gQV runs before
                        // returning, as on the success path.
                        Ae3j0gQV();
                        return result;
                    }
                }

                Ae3j0gQV();
                return null;
            }
            catch (Exception ex)
            {
                // On an exception Aeq3w7k9b runs in place of the Ae3j0gQV call used on normal
                // exits, and the message is returned as a "!Exception" string, not thrown.
                raldaDex.AeQbx0z(raldaDex.g[520], ex);
                Aeq3w7k9b();
                string message = "!Exception " + raldaDex.g[521] + ex?.Message;
                // A message containing the g[494] text is replaced by the fixed g[522] message
                // instead of the raw exception text.
                if (message.Contains(raldaDex.g[494])) message = "!Exception " + raldaDex.g[522];
                return message;
            }
        }

        /// <summary>
        /// Caller of this method is an Excel worker thread and not the UI thread!
        /// This version helps update an existing table or inserts a new table and updates in Excel.
        /// Also, this assumes the existing table's Table Manager is already locked.
        /// </summary>
        internal async Task<Ae4vQwW> AeV7g0x(string query, Ae4vQwW existingTable, string reference, CancellationTokenSource cts)
        {
            // A new table carrying only the reference name is returned on early exits, so callers
            // always receive an object.
            Ae4vQwW table = new Ae4vQwW();
            if (cts.IsCancellationRequested) return table;
            table.Name = reference;
            // An empty query returns that bare table before the reference lines are written or any
            // wait begins.
            if (string.IsNullOrEmpty(query)) return table;

            List<string> referenceLines = new List<string>();

            // Write the REFERENCE if new table.
            if (!string.IsNullOrEmpty(reference) && reference.Contains('!'))
            {
                // Splits the reference at the first "!". Example: "Data!b2" gives the sheet text
                // "Data" and the cell text "b2", from which every g[168] or g[169] occurrence is
                // removed; the cell is then uppercased to "B2".
                string sheetName = reference.Substring(0, reference.IndexOf('!')).Replace(raldaDex.g[168], string.Empty);
                string topLeftCell = reference.Substring(reference.IndexOf('!') + 1).Replace(raldaDex.g[169], string.Empty).ToUpper();
                // Five lines are built: the FUNCTION line with the full reference, the worksheet
                // and top-left cell settings, and two fixed entries g[340] and g[341].
                referenceLines.Add("FUNCTION " + raldaDex.g[355] + reference);
                referenceLines.Add("set worksheet=" + sheetName);
                referenceLines.Add("set topleftcell=" + topLeftCell);
                referenceLines.Add(raldaDex.g[340]);
                referenceLines.Add(raldaDex.g[341]);

                // assign if none existing
                if (existingTable.Ae3j4bV0w.Count == 0) existingTable.Ae3j4bV0w = referenceLines;
            }

            // MI
            Ae1jzGG = table.Name;
            // True marks the query-driven path; Ae7jZXY sets false for manual runs.
            AeKxGB = true;

            // Waits on Ae0j7bb4y before the query is converted; a cancellation during the wait
            // returns with the g[48] result.
            await Ae0j7bb4y.Ae0jZ3j2q(cts);
            if (cts.IsCancellationRequested)
            {
                table.AeVgZ3b = raldaDex.g[48];
                return table;
            }

            List<string> functions = new List<string>();
            // Handle temporary table convert.
            if (query.StartsWith('ᴁ'))
            {
                // For a query starting with 'ᴁ' the query is converted without the existing
                // functions and the bare table is returned at once, so nothing is run and the
                // reference lines are not used.
                functions = await Aex5bV(query, null, cts);
                return table;
            }
            // Handle normal table.
            else functions = await Aex5bV(query, existingTable.Function, cts);

            // Every cancellation check from here on calls Ae7qB8ky before returning, and stores
            // g[48] as the table's result.
            if (cts.IsCancellationRequested)
            {
                await Ae7qB8ky(cts);  // Release the Table Manager
                table.AeVgZ3b = raldaDex.g[48];
                return table;
            }

            string result = null;
            // Look for a REFERENCE error since "ᴁ" temporary tables does not have REFERENCEs involved.
            if (functions != null && functions.Count == 1 && functions[0] != null && functions[0].StartsWith('!'))
            {
                // A single converted entry starting with "!" is an error from the conversion step;
                // it becomes the result and the function list is emptied, so nothing runs.
                result = functions[0];
                functions.Clear();
            }
            else
            {
                AejGqZ.Clear();
                Ae3j0gQV();
                // Ae8k2x1vq is set just before each Ae1q1q8kz run on this path, here and before
                // the REFERENCE run below.
                Ae8k2x1vq = raldaDex.g[322];
                result = await Ae1q1q8kz(functions, false, cts);

                if (cts.IsCancellationRequested)
                {
                    await Ae7qB8ky(cts);  // Release the Table Manager
                    table.AeVgZ3b = raldaDex.g[48];
                    return table;
                }
            }

            // If we have an error or are not on the "ᴁ Current Table", only return the results for display in Excel.
            if (!string.IsNullOrEmpty(result) || !AeKXw1b.ContainsKey("ᴁ Current Table"))
            {
                Ae3j0gQV();

                // The new table takes the converted functions and shares the other lists of the
                // existing table by reference, so changes to either list object show in both
                // tables.
                table.Function = functions;
                table.AeVgGw = existingTable.AeVgGw;
                table.Aev0qG6b = existingTable.Aev0qG6b;
                table.Filter = existingTable.Filter;
                table.Sort = existingTable.Sort;
                table.Top = existingTable.Top;
                table.Ae2j0wY5y = existingTable.Ae2j0wY5y;
                table.Ae3j4bV0w = existingTable.Ae3j4bV0w;
                table.AeVgZ3b = result;

                // Lock released before the early return, the same as on the final return.
                await Ae7qB8ky(cts);  // Release the Table Manager Lock

                return table;
            }

            // Continue to our private flow.
            table = await AeVGK(reference, existingTable, functions, cts);

            if (cts.IsCancellationRequested)
            {
                await Ae7qB8ky(cts);  // Release the Table Manager
                table.AeVgZ3b = raldaDex.g[48];
                return table;
            }

            // AeVGK hands back the existingTable object itself, so the result read here is
            // whatever AeVgZ3b that object already carries.
            result = table.AeVgZ3b;

            // REFERENCE lines run only after a clean result and only for the "ᴁ Current Table"
            // entry; their outcome replaces the table's result.
            if (string.IsNullOrEmpty(result) && AeKXw1b.ContainsKey("ᴁ Current Table"))
            {
                try
                {
                    Ae8k2x1vq = raldaDex.g[322];
                    result = await Ae1q1q8kz(table.Ae3j4bV0w, false, cts);
                }
                catch (Exception ex)
                {
                    // An exception from the REFERENCE run is turned into a "!Exception" result
                    // rather than escaping, so the lock release below still runs.
                    result = "!Exception " + raldaDex.g[523] + raldaDex.AeKbGq + ex?.Message;
                }
                table.AeVgZ3b = result;
            }

            // Final release on the success path; every exit after a normal conversion calls
            // Ae7qB8ky.
            await Ae7qB8ky(cts);  // Release the Table Manager Lock

            return table;
        }

        /// <summary>
        /// Prepare new or existing table for the private flow.
        /// </summary>
        internal async Task<Ae4vQwW> AeVGK(string reference, Ae4vQwW existingTable, List<string> functions, CancellationTokenSource cts)
        {
            // On cancellation the existing table is returned untouched, since no field has been
            // changed yet.
            if (cts.IsCancellationRequested) return existingTable;
            // AeJby0z points to the same object as existingTable, so the Name and Function
            // assignments below change the caller's table in place.
            AeJby0z = existingTable;
            AeJby0z.Name = reference;

            AeJby0z.Function = functions;

            // The extra Aeqjj1w and Ae7qyKv steps run only in the Ae0x4q8vG mode; in any other
            // mode the table is returned right after its fields are set.
            if (raldaDex.AevQbV.AevVq1b == raldaDex.Ae0x4q8vG)
            {
                await Aeqjj1w(cts);

                string message = raldaDex.g[524];
                // Passes the g[524] message with a null second argument and the numbers 700 and
                // 800, then checks for cancellation once the call finishes.
                await Ae7qyKv(message, null, 700, 800, cts);
                if (cts.IsCancellationRequested) return existingTable;
            }

            // Both exits return the same object, because AeJby0z was set to existingTable above.
            return AeJby0z;
        }

        /// <summary>
        /// Copies the columns of one table into another table.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        internal void AeJ4wXk(aeTable source, aeTable target)
        {
            // The target is cleared first, so afterwards it holds only the source's columns, in
            // the source's order.
            target.Clear();

            // The column count is read once from Ae3j9bbx before the loop; Aex4jKZ gives each
            // column's type code, which picks the copy branch.
            for (int col = source.Ae3j9bbx.Count, i = 0; i < col; i++)
            {
                // Code 1 is a string column; Clone copies the array, and since strings are
                // immutable the target can be changed without affecting the source.
                if (source.Aex4jKZ(i) == 1)
                {
                    string[] sts = (string[])source.Aex4jKy(i).Clone();
                    target.addColumn(sts, source.Ae7kjqQ(i));
                }
                else if (source.Aex4jKZ(i) == 2)
                {
                    // Code 2 is a nullable double column; cloning copies the values, so the two
                    // tables share no array.
                    double?[] dbls = (double?[])source.Ae6jvbz(i).Clone();
                    target.addColumn(dbls, source.Ae7kjqQ(i));
                }
                else if (source.Aex4jKZ(i) == 3)
                {
                    // Code 3 is a nullable DateTime column, copied by value through the array
                    // clone in the same way.
                    DateTime?[] dts = (DateTime?[])source.Aex9jk7j(i).Clone();
                    target.addColumn(dts, source.Ae7kjqQ(i));
                }
                else target.AeXQK6k(source.Ae7kjqQ(i));
            }
        }

        #endregion

        #region Old RTD

        /// <summary>
        /// Set by AeVGK to the caller's existingTable, so it refers to the table most recently
        /// prepared for the private flow.
        /// </summary>
        internal Ae4vQwW AeJby0z { get; set; }

        internal string Ae8jBbG { get; set; }

        #endregion

    }
}
