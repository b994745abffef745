/*
 * Parses text into enum values and runs table calculations. A group of static methods each test a
 * string against fixed entries of aeCore.g, in a set order, using ordinal (case-sensitive) Equals
 * or StartsWith, and fall back to Ae3vGzG. Ae7bW8k walks every table name from AejbWx and hands
 * each table with Function lines to Aej6z7vV, which feeds the table's blocks in turn to Aeqqkb.
 * Ae1vG8b builds an AevqgB from input text through Aex3by and Aeqqkb, then hands off to AeVGY and
 * finally runs the AeJb7yk block. A shared CancellationTokenSource is checked between awaited
 * steps, and aeCore.g[48] becomes the error text when cancellation leaves none. Ae4qxQ4v keeps the
 * in-memory state Ae8jGZX in step with the stored copy in AejbWx.Aej1q8qV.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek6wZv : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Assigned by AeVGY, which gives it the template passed in, sets its Name and Function,
        /// and returns it to Ae1vG8b.
        /// </summary>
        internal AevqgB Ae3j5bwB { get; set; }

        internal string Aej3b7wV { get; set; }

        /// <summary>
        /// Maps a string to Aejv9yK by exact ordinal match against seven entries tested top to
        /// bottom, so the first match wins and letter case must match. A null or empty string, or
        /// one matching none of the entries, gives Ae3vGzG. Entries 365 and 377 are also tested by
        /// Ae1jx5yV, where they map to members with the same names, Aevjy5v and Ae6xwk4z.
        /// </summary>
        public static Aejv9yK AeJ6zqV(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Aejv9yK.Ae3vGzG;
            }
            else if (value.Equals(aeCore.g[365], StringComparison.Ordinal))
            {
                return Aejv9yK.Aevjy5v;
            }
            else if (value.Equals(aeCore.g[377], StringComparison.Ordinal))
            {
                return Aejv9yK.Ae6xwk4z;
            }
            else if (value.Equals(aeCore.g[393], StringComparison.Ordinal))
            {
                return Aejv9yK.AexjJx;
            }
            else if (value.Equals(aeCore.g[394], StringComparison.Ordinal))
            {
                return Aejv9yK.Aeq9j5wV;
            }
            else if (value.Equals(aeCore.g[395], StringComparison.Ordinal))
            {
                return Aejv9yK.AekQ1g3y;
            }
            else if (value.Equals(aeCore.g[396], StringComparison.Ordinal))
            {
                return Aejv9yK.AeQw6zg;
            }
            // Reached only when the value is non-empty and equals none of the entries above.
            return Aejv9yK.Ae3vGzG;
        }

        /// <summary>
        /// Maps a string to AeXzZ6b by exact ordinal match, in the same way as AeJ6zqV, using
        /// entries 365, 377 and 397 to 402. Unmatched, null or empty input gives Ae3vGzG.
        /// </summary>
        public static AeXzZ6b Ae1jx5yV(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return AeXzZ6b.Ae3vGzG;
            }
            else if (value.Equals(aeCore.g[365], StringComparison.Ordinal))
            {
                return AeXzZ6b.Aevjy5v;
            }
            else if (value.Equals(aeCore.g[377], StringComparison.Ordinal))
            {
                return AeXzZ6b.Ae6xwk4z;
            }
            else if (value.Equals(aeCore.g[397], StringComparison.Ordinal))
            {
                return AeXzZ6b.Ae8vJY8x;
            }
            else if (value.Equals(aeCore.g[398], StringComparison.Ordinal))
            {
                return AeXzZ6b.Aev5bQj;
            }
            else if (value.Equals(aeCore.g[399], StringComparison.Ordinal))
            {
                return AeXzZ6b.AejxbX;
            }
            else if (value.Equals(aeCore.g[400], StringComparison.Ordinal))
            {
                return AeXzZ6b.Ae7j8vbz;
            }
            else if (value.Equals(aeCore.g[401], StringComparison.Ordinal))
            {
                return AeXzZ6b.Aejy5y5z;
            }
            else if (value.Equals(aeCore.g[402], StringComparison.Ordinal))
            {
                return AeXzZ6b.Aekg4z3j;
            }

            return AeXzZ6b.Ae3vGzG;
        }

        /// <summary>
        /// Maps a string to Aejv8kW by ordinal prefix, so any trailing text after a matching entry
        /// is ignored. The order of the tests decides overlaps. For example, an input that starts
        /// with aeCore.g[403] returns AekJz9j even if it also starts with aeCore.g[404]. Null,
        /// empty or unmatched input gives Ae3vGzG.
        /// </summary>
        public static Aejv8kW AejzQq(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Aejv8kW.Ae3vGzG;
            }
            else if (value.StartsWith(aeCore.g[403], StringComparison.Ordinal))
            {
                return Aejv8kW.AekJz9j;
            }
            else if (value.StartsWith(aeCore.g[404], StringComparison.Ordinal))
            {
                return Aejv8kW.AeX4vJq;
            }
            else if (value.StartsWith(aeCore.g[405], StringComparison.Ordinal))
            {
                return Aejv8kW.Ae6kj0zq;
            }
            else if (value.StartsWith(aeCore.g[406], StringComparison.Ordinal))
            {
                return Aejv8kW.AeXvq0g;
            }
            else if (value.StartsWith(aeCore.g[407], StringComparison.Ordinal))
            {
                return Aejv8kW.Aex5zzz;
            }
            else if (value.StartsWith(aeCore.g[408], StringComparison.Ordinal))
            {
                return Aejv8kW.Aex2v3q5w;
            }
            else if (value.StartsWith(aeCore.g[409], StringComparison.Ordinal))
            {
                return Aejv8kW.AekQ4gj;
            }
            else if (value.StartsWith(aeCore.g[410], StringComparison.Ordinal))
            {
                return Aejv8kW.AeXVzg;
            }
            else if (value.StartsWith(aeCore.g[411], StringComparison.Ordinal))
            {
                return Aejv8kW.Aek3q2gq;
            }

            return Aejv8kW.Ae3vGzG;
        }

        /// <summary>
        /// Maps a string to AeKj0g7b by ordinal prefix against entries 412 to 417, tested in order,
        /// with the first prefix that fits deciding the result. Null, empty or unmatched input
        /// gives Ae3vGzG.
        /// </summary>
        public static AeKj0g7b AeX8j9v1w(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return AeKj0g7b.Ae3vGzG;
            }
            else if (value.StartsWith(aeCore.g[412], StringComparison.Ordinal))
            {
                return AeKj0g7b.AeB2qV8k;
            }
            else if (value.StartsWith(aeCore.g[413], StringComparison.Ordinal))
            {
                return AeKj0g7b.AeVGQw;
            }
            else if (value.StartsWith(aeCore.g[414], StringComparison.Ordinal))
            {
                return AeKj0g7b.Ae0k7gZq;
            }
            else if (value.StartsWith(aeCore.g[415], StringComparison.Ordinal))
            {
                return AeKj0g7b.Ae3vbQ7y;
            }
            else if (value.StartsWith(aeCore.g[416], StringComparison.Ordinal))
            {
                return AeKj0g7b.Aek2gQ3w;
            }
            else if (value.StartsWith(aeCore.g[417], StringComparison.Ordinal))
            {
                return AeKj0g7b.AeVGjZ;
            }

            return AeKj0g7b.Ae3vGzG;
        }

        /// <summary>
        /// Maps a string to AeJ6jKw. Every test is an exact match except the one for entry 422,
        /// which is a prefix test. Because the tests run in order, inputs equal to entries 418 to
        /// 421 are resolved before the prefix test. Any other input that begins with aeCore.g[422]
        /// returns Ae2k6jZx, even if it also equals one of the later entries 423 to 429.
        /// </summary>
        public static AeJ6jKw Ae6qB7jj(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return AeJ6jKw.Ae3vGzG;
            }
            else if (value.Equals(aeCore.g[418], StringComparison.Ordinal))
            {
                return AeJ6jKw.Aev9bJB;
            }
            else if (value.Equals(aeCore.g[419], StringComparison.Ordinal))
            {
                return AeJ6jKw.AeKJ9q6q;
            }
            else if (value.Equals(aeCore.g[420], StringComparison.Ordinal))
            {
                return AeJ6jKw.AekV5x3x;
            }
            else if (value.Equals(aeCore.g[421], StringComparison.Ordinal))
            {
                return AeJ6jKw.AexVJJ;
            }
            else if (value.StartsWith(aeCore.g[422], StringComparison.Ordinal))
            {
                // Prefix test, so text following aeCore.g[422] is allowed and ignored.
                return AeJ6jKw.Ae2k6jZx;
            }
            else if (value.Equals(aeCore.g[423], StringComparison.Ordinal))
            {
                return AeJ6jKw.Aex6v3jx;
            }
            else if (value.Equals(aeCore.g[424], StringComparison.Ordinal))
            {
                return AeJ6jKw.AeKvxK;
            }
            else if (value.Equals(aeCore.g[425], StringComparison.Ordinal))
            {
                return AeJ6jKw.AeKV2jz;
            }
            else if (value.Equals(aeCore.g[426], StringComparison.Ordinal))
            {
                return AeJ6jKw.AexV7q8q;
            }
            else if (value.Equals(aeCore.g[427], StringComparison.Ordinal))
            {
                return AeJ6jKw.Ae2kQg6b;
            }
            else if (value.Equals(aeCore.g[428], StringComparison.Ordinal))
            {
                return AeJ6jKw.Ae4xVqx;
            }
            else if (value.Equals(aeCore.g[429], StringComparison.Ordinal))
            {
                return AeJ6jKw.Ae6kvj0q;
            }

            return AeJ6jKw.Ae3vGzG;
        }

        /// <summary>
        /// Maps a string to Aejyq0v by exact match against entries 430 to 450. The one exception is
        /// entry 436, a prefix test placed in the middle of the chain, so it captures any input
        /// beginning with that entry that has not already matched entries 430 to 435. Null, empty
        /// or unmatched input gives Ae3vGzG.
        /// </summary>
        public static Aejyq0v AeJ0qgJ(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Aejyq0v.Ae3vGzG;
            }
            else if (value.Equals(aeCore.g[430], StringComparison.Ordinal))
            {
                return Aejyq0v.AeVB5qV;
            }
            else if (value.Equals(aeCore.g[431], StringComparison.Ordinal))
            {
                return Aejyq0v.AeJ3ggX;
            }
            else if (value.Equals(aeCore.g[432], StringComparison.Ordinal))
            {
                return Aejyq0v.AeXJ3jj;
            }
            else if (value.Equals(aeCore.g[433], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae5vgZx;
            }
            else if (value.Equals(aeCore.g[434], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae7x7jJ3k;
            }
            else if (value.Equals(aeCore.g[435], StringComparison.Ordinal))
            {
                return Aejyq0v.AeX8v9qj;
            }
            else if (value.StartsWith(aeCore.g[436], StringComparison.Ordinal))
            {
                // Prefix test: it shadows later exact entries whose text starts with
                // aeCore.g[436].
                return Aejyq0v.Aeb6q0vx;
            }
            else if (value.Equals(aeCore.g[437], StringComparison.Ordinal))
            {
                return Aejyq0v.AeK5gzk;
            }
            else if (value.Equals(aeCore.g[438], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae3kVX7q;
            }
            else if (value.Equals(aeCore.g[439], StringComparison.Ordinal))
            {
                return Aejyq0v.AeBQ9bk;
            }
            else if (value.Equals(aeCore.g[440], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae8kG7zz;
            }
            else if (value.Equals(aeCore.g[441], StringComparison.Ordinal))
            {
                return Aejyq0v.AeVBQx;
            }
            else if (value.Equals(aeCore.g[442], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae8jg0g1j;
            }
            else if (value.Equals(aeCore.g[443], StringComparison.Ordinal))
            {
                return Aejyq0v.AeXvZ0w;
            }
            else if (value.Equals(aeCore.g[444], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae5v4jW1q;
            }
            else if (value.Equals(aeCore.g[445], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae7bqv9g;
            }
            else if (value.Equals(aeCore.g[446], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae0b5qb8z;
            }
            else if (value.Equals(aeCore.g[447], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae1kgzW;
            }
            else if (value.Equals(aeCore.g[448], StringComparison.Ordinal))
            {
                return Aejyq0v.AekgZY;
            }
            else if (value.Equals(aeCore.g[449], StringComparison.Ordinal))
            {
                return Aejyq0v.AeKvQY;
            }
            else if (value.Equals(aeCore.g[450], StringComparison.Ordinal))
            {
                return Aejyq0v.Ae2vJ1yW;
            }

            return Aejyq0v.Ae3vGzG;
        }

        // Output formatting options 
        public static AeKGgV Ae3xw3b6q(string value)
        {
            // Maps a string to AeKGgV. Entries 440, 441, 447, 448 and 439 are the same entries
            // AeJ0qgJ tests, and here they map to members with the same names as there. Entry 457
            // is a prefix test placed ahead of the exact tests for 458 and those reused entries,
            // so it wins for any input that starts with it. Null, empty or unmatched input gives
            // Ae3vGzG.
            if (string.IsNullOrEmpty(value))
            {
                return AeKGgV.Ae3vGzG;
            }
            else if (value.Equals(aeCore.g[451], StringComparison.Ordinal))
            {
                return AeKGgV.Ae8b5q7vj;
            }
            else if (value.Equals(aeCore.g[452], StringComparison.Ordinal))
            {
                return AeKGgV.Ae3kvX3j;
            }
            else if (value.Equals(aeCore.g[453], StringComparison.Ordinal))
            {
                return AeKGgV.AexVJZ;
            }
            else if (value.Equals(aeCore.g[454], StringComparison.Ordinal))
            {
                return AeKGgV.Ae8k0vj8v;
            }
            else if (value.Equals(aeCore.g[455], StringComparison.Ordinal))
            {
                return AeKGgV.AeVJYk;
            }
            else if (value.Equals(aeCore.g[456], StringComparison.Ordinal))
            {
                return AeKGgV.AeKqGx;
            }
            else if (value.StartsWith(aeCore.g[457], StringComparison.Ordinal))
            {
                // Prefix test: any input starting with aeCore.g[457] stops here before the later
                // exact tests are tried.
                return AeKGgV.AeV4jY8b;
            }
            else if (value.Equals(aeCore.g[458], StringComparison.Ordinal))
            {
                return AeKGgV.Aek8qGV;
            }
            else if (value.Equals(aeCore.g[440], StringComparison.Ordinal))
            {
                return AeKGgV.Ae8kG7zz;
            }
            else if (value.Equals(aeCore.g[441], StringComparison.Ordinal))
            {
                return AeKGgV.AeVBQx;
            }
            else if (value.Equals(aeCore.g[447], StringComparison.Ordinal))
            {
                return AeKGgV.Ae1kgzW;
            }
            else if (value.Equals(aeCore.g[448], StringComparison.Ordinal))
            {
                return AeKGgV.AekgZY;
            }
            else if (value.Equals(aeCore.g[439], StringComparison.Ordinal))
            {
                return AeKGgV.AeBQ9bk;
            }
            else if (value.Equals(aeCore.g[459], StringComparison.Ordinal))
            {
                return AeKGgV.AeKVqv;
            }

            return AeKGgV.Ae3vGzG;
        }

        // Join and association options
        public static Ae0q7z4q6v Aeq1qv7b(string value)
        {
            // Maps a string to Ae0q7z4q6v by exact ordinal match against entries 460 to 467. Null,
            // empty or unmatched input gives Ae3vGzG.
            if (string.IsNullOrEmpty(value))
            {
                return Ae0q7z4q6v.Ae3vGzG;
            }
            else if (value.Equals(aeCore.g[460], StringComparison.Ordinal))
            {
                return Ae0q7z4q6v.Ae4kg4z7g;
            }
            else if (value.Equals(aeCore.g[461], StringComparison.Ordinal))
            {
                return Ae0q7z4q6v.Aevbqb;
            }
            else if (value.Equals(aeCore.g[462], StringComparison.Ordinal))
            {
                return Ae0q7z4q6v.Ae3vgzJ;
            }
            else if (value.Equals(aeCore.g[463], StringComparison.Ordinal))
            {
                return Ae0q7z4q6v.AeVBJY;
            }
            else if (value.Equals(aeCore.g[464], StringComparison.Ordinal))
            {
                return Ae0q7z4q6v.Aek2vqG;
            }
            else if (value.Equals(aeCore.g[465], StringComparison.Ordinal))
            {
                return Ae0q7z4q6v.AeVJw9j;
            }
            else if (value.Equals(aeCore.g[466], StringComparison.Ordinal))
            {
                return Ae0q7z4q6v.AeKv9xZ;
            }
            else if (value.Equals(aeCore.g[467], StringComparison.Ordinal))
            {
                return Ae0q7z4q6v.AeVB8x6z;
            }

            return Ae0q7z4q6v.Ae3vGzG;
        }

        internal void Ae4qxQ4v(string stateName)
        {
            try
            {
                // Only names that are non-empty and present as keys in AejbWx.Aej1q8qV are loaded;
                // anything else falls through to AejZY0q.
                if (!string.IsNullOrEmpty(stateName) && AejbWx.Aej1q8qV.ContainsKey(stateName))
                {
                    // A different name resets AeyX3z to -1 and takes a fresh aeCore.Clone of the
                    // stored entry. The same name keeps AeyX3z as it is.
                    if (AeJQQ4g != stateName)
                    {
                        // The state is changing to a different state
                        AeyX3z = -1;
                        AeJQQ4g = stateName;
                        Ae8jGZX = aeCore.Clone(AejbWx.Aej1q8qV[stateName]);
                    }
                    else
                    {
                        // Check if the copied content matches to know if this is the same state as is already in memory (and the user has not made any changes)
                        bool changed = false;
                        // Compares the stored table with Ae8jGZX: first the row counts, then each
                        // row's cell count, then each cell by string value, stopping at the first
                        // difference. Ae8jGZX is replaced only when a difference is found. For
                        // example, if the stored table has 3 rows and memory has 2, changed
                        // becomes true and memory takes the stored copy. If every cell matches,
                        // the existing Ae8jGZX object is kept.
                        List<List<string>> stored = aeCore.Clone(AejbWx.Aej1q8qV[stateName]);
                        if (stored.Count == Ae8jGZX.Count)
                        {
                            for (int row = 0; row < Ae8jGZX.Count; row++)
                            {
                                if (stored[row].Count == Ae8jGZX[row].Count)
                                {
                                    for (int col = 0; col < Ae8jGZX[row].Count; col++)
                                    {
                                        if (stored[row][col] != Ae8jGZX[row][col])
                                        {
                                            changed = true;
                                            // This break leaves only the column loop; the check on
                                            // changed below then ends the row loop.
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    changed = true;
                                }
                                if (changed)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            changed = true;
                        }

                        if (changed)
                        {
                            Ae8jGZX = stored;
                        }
                    }
                }
                else
                {
                    AejZY0q();
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading or comparing state is logged and treated the same as
                // an unknown name, by calling AejZY0q.
                aeCore.AeQb0kK("Error getting table manager state from InsightsManager.", ex);
                AejZY0q();
            }

            // These two calls run on every path, whether the state was loaded, left unchanged,
            // rejected or failed, and they use whatever AeJQQ4g holds at this point.
            AeWQ8y(AeJQQ4g);
            Ae2vQ0y();
        }

        /// <summary>
        /// Runs the calculation for every table that has Function lines. It returns null when
        /// nothing failed or when cancellation was already requested on entry. Otherwise it returns
        /// one line per failed table, each "!" + name + ": " + error, joined by NewLine. For
        /// example, if tables A and B fail with e1 and e2 and continueOnError is true, the result
        /// is "!A: e1", a new line, then "!B: e2". With continueOnError false, only "!A: e1" is
        /// returned and B is never run.
        /// </summary>
        internal async Task<string> Ae7bW8k(bool continueOnError, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string errors = null;

            // AejbWx.Ae0w7zz is awaited before the table names are read.
            await AejbWx.Ae0w7zz(cts);

            List<string> tableNames = AejbWx.AejZv5k();
            foreach (string tableName in tableNames)
            {
                if (cts.IsCancellationRequested)
                {
                    break;
                }

                Ae1v5qyK.Ae4jy5qj("Entering the TableManager calculation for " + tableName);
                // Clear runs before every table, including tables that are then skipped for having
                // no Function lines.
                Clear();

                AevqgB table = AejbWx.AeJzv7b(tableName);
                if (table.Function.Count > 0)
                {
                    string error = await Aej6z7vV(table, cts);
                    // A cancellation that produced no error text is turned into aeCore.g[48], so
                    // the table that was cut short is still reported in errors.
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                    {
                        error = aeCore.g[48];
                    }

                    if (!string.IsNullOrEmpty(error))
                    {
                        if (!string.IsNullOrEmpty(errors))
                        {
                            errors += System.Environment.NewLine;
                        }
                        errors += "!" + tableName + ": " + error;

                        if (!continueOnError)
                        {
                            // Just return the error
                            break;
                        }
                    }
                }

                // Waits 50 ms after each table, including skipped ones. It is not reached after a
                // break.
                await Task.Delay(50);
            }

            return errors;
        }

        /// <summary>
        /// Runs one table's code blocks and returns null on success, or when cancellation was
        /// requested on entry, and an error string otherwise. It sets AejQjZ to the table name and
        /// Ae7k9kZv to false, whereas Ae1vG8b sets Ae7k9kZv to true.
        /// </summary>
        internal async Task<string> Aej6z7vV(AevqgB table, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            AejQjZ = table.Name;
            Ae7k9kZv = false;

            try
            {
                AeJGJ2k.Clear();
                Ae7jgj9g();

                // When this check on Ae1v5qyK fails, no block runs. The error text starts with
                // "!", like the other errors returned here.
                if (!Ae1v5qyK.Ae5x7z6j5j(Ae1v5qyK.Aevvj9b))
                {
                    return "!Error " + aeCore.g[472];
                }

                // Block order: Function first. Then, only when aeCore.Ae1v5qyK.Aevvj9b equals
                // aeCore.AexQYZ, come Aebzqk, Aevjzk, Filter, Sort, Top and AeJ9wGZ. AeJb7yk comes
                // last and is added whenever it has lines. Empty blocks are left out.
                List<List<string>> blocks = new List<List<string>>();
                if (table.Function.Count > 0)
                {
                    blocks.Add(table.Function);
                }

                if (aeCore.Ae1v5qyK.Aevvj9b == aeCore.AexQYZ)
                {
                    if (table.Aebzqk.Count > 0)
                    {
                        blocks.Add(table.Aebzqk);
                    }
                    if (table.Aevjzk.Count > 0)
                    {
                        blocks.Add(table.Aevjzk);
                    }
                    if (table.Filter.Count > 0)
                    {
                        blocks.Add(table.Filter);
                    }
                    if (table.Sort.Count > 0)
                    {
                        blocks.Add(table.Sort);
                    }
                    if (table.Top.Count > 0)
                    {
                        blocks.Add(table.Top);
                    }
                    if (table.AeJ9wGZ.Count > 0)
                    {
                        blocks.Add(table.AeJ9wGZ);
                    }
                }

                if (table.AeJb7yk.Count > 0)
                {
                    blocks.Add(table.AeJb7yk);
                }

                // Loop through each block of code and return any exceptions
                foreach (List<string> block in blocks)
                {
                    // The first block that returns an error stops the loop, so the blocks after it
                    // are never run.
                    string error = await Aeqqkb(block, false, cts);
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                    {
                        error = aeCore.g[48];
                    }

                    if (!string.IsNullOrEmpty(error))
                    {
                        // Clear the data because there was an error
                        Ae7jgj9g();

                        return error;
                    }
                }

                Ae7jgj9g();
                return null;
            }
            catch (Exception ex)
            {
                aeCore.AeQb0kK(aeCore.g[516], ex);

                AeQWB5k();

                // The exception message is appended to aeCore.g[517]. If the result contains
                // aeCore.g[490], the whole text is replaced by the fixed aeCore.g[518] and the
                // message is dropped.
                string error = "!Exception " + aeCore.g[517] + (ex?.Message);
                if (error.Contains(aeCore.g[490]))
                {
                    error = "!Exception " + aeCore.g[518];
                }

                return error;
            }
        }

        /// <summary>
        /// Builds an AevqgB named name from input text and returns it in every case, with any error
        /// or cancellation recorded in AevGqv. If cancellation was already requested on entry, the
        /// result is returned before Name is set. An empty input returns a result with only Name
        /// set.
        /// </summary>
        internal async Task<AevqgB> Ae1vG8b(string input, AevqgB template, string name, CancellationTokenSource cts)
        {
            AevqgB result = new AevqgB();
            if (cts.IsCancellationRequested)
            {
                return result;
            }
            result.Name = name;

            if (string.IsNullOrEmpty(input))
            {
                return result;
            }

            // Load the table Pasted argument inside the current table function call.
            List<string> pastedFunction = new List<string>();
            // For a name such as "Book.xlsx!$a$1", the worksheet becomes "Book" and topleftcell
            // becomes "A1", both split at the first "!". The five generated lines are stored in
            // template.AeJb7yk only when that block is empty, so an existing block on the template
            // is kept.
            if (!string.IsNullOrEmpty(name) && name.Contains('!'))
            {
                string worksheet = name.Substring(0, name.IndexOf('!')).Replace(".xlsx", string.Empty);
                string topLeftCell = name.Substring(name.IndexOf('!') + 1).Replace("$", "").ToUpper();
                pastedFunction.Add("FUNCTION " + aeCore.g[351] + name);
                pastedFunction.Add("set worksheet=" + worksheet);
                pastedFunction.Add("set topleftcell=" + topLeftCell);
                pastedFunction.Add("set file=");
                pastedFunction.Add("get table");
                if (template.AeJb7yk.Count == 0)
                {
                    template.AeJb7yk = pastedFunction;
                }
            }

            AejQjZ = result.Name;
            Ae7k9kZv = true;

            // AejbWx.Ae1jzXy is awaited before the input is turned into lines.
            await AejbWx.Ae1jzXy(cts);

            if (cts.IsCancellationRequested)
            {
                result.AevGqv = aeCore.g[48];
                return result;
            }

            List<string> functionLines = new List<string>();
            // Input beginning with "ᴁ" is passed to Aex3by with null in place of
            // template.Function.
            if (input.StartsWith("ᴁ", StringComparison.Ordinal))
            {
                functionLines = await Aex3by(input, null, cts);
                if (cts.IsCancellationRequested)
                {
                    result.AevGqv = aeCore.g[48];
                    return result;
                }
            }
            else
            {
                functionLines = await Aex3by(input, template.Function, cts);
                if (cts.IsCancellationRequested)
                {
                    result.AevGqv = aeCore.g[48];
                    return result;
                }
            }

            string error = null;
            // The lines are run unless Aex3by returned exactly one non-null line starting with
            // "!". That single line is then taken as the error, and the list is emptied, so
            // result.Function ends up empty.
            if (
                    (
                        functionLines != null &&
                        functionLines.Count == 1 &&
                        functionLines[0] != null &&
                        functionLines[0].StartsWith('!')
                    ) == false
            )
            {
                AeJGJ2k.Clear();
                Ae7jgj9g();
                // Ae5kXb5q is set to aeCore.g[318] before each Aeqqkb run in this method.
                Ae5kXb5q = aeCore.g[318];
                error = await Aeqqkb(functionLines, false, cts);

                if (cts.IsCancellationRequested)
                {
                    // On cancellation, Ae3q6b8bj is still awaited before returning.
                    await Ae3q6b8bj(cts);
                    result.AevGqv = aeCore.g[48];
                    return result;
                }
            }
            else
            {
                error = functionLines[0];
                functionLines.Clear();
            }

            // If there was an error, or Aek3x1gV has no "ᴁ Current Table" key, the result keeps
            // the parsed lines as its Function and takes every other block from template. AevGqv
            // holds the error, which is null when only the key is missing.
            if (!string.IsNullOrEmpty(error) || !Aek3x1gV.ContainsKey("ᴁ Current Table"))
            {
                // Clear the data because there was an error
                Ae7jgj9g();

                result.Function = functionLines;
                result.Aebzqk = template.Aebzqk;
                result.Aevjzk = template.Aevjzk;
                result.Filter = template.Filter;
                result.Sort = template.Sort;
                result.Top = template.Top;
                result.AeJ9wGZ = template.AeJ9wGZ;
                result.AeJb7yk = template.AeJb7yk;
                result.AevGqv = error;
                await Ae3q6b8bj(cts);
                return result;
            }

            // The result of AeVGY replaces the result built so far, so only its AevGqv, not the
            // earlier error, is checked from here on.
            result = await AeVGY(name, template, functionLines, cts);
            if (cts.IsCancellationRequested)
            {
                result.AevGqv = aeCore.g[48];
                return result;
            }
            error = result.AevGqv;

            // The AeJb7yk block runs only after AeVGY has returned the final table, only if "ᴁ
            // Current Table" still exists at that point, and only when it holds lines.
            if (string.IsNullOrEmpty(error) && Aek3x1gV.ContainsKey("ᴁ Current Table") && result.AeJb7yk != null && result.AeJb7yk.Count > 0)
            {
                try
                {
                    Ae5kXb5q = aeCore.g[318];
                    error = await Aeqqkb(result.AeJb7yk, false, cts);
                }
                catch (Exception ex)
                {
                    // An exception from the AeJb7yk block becomes an error string instead of
                    // escaping from this method.
                    error = "!Exception " + aeCore.g[519] + aeCore.Aekbg1g + (ex?.Message);
                }

                // AevGqv is overwritten with this block's outcome, which is null when the block
                // succeeds.
                result.AevGqv = error;
            }

            // Ae3q6b8bj runs on this path and on the error path above. The returns before the
            // first Aeqqkb run, and the cancellation return right after AeVGY, skip it.
            await Ae3q6b8bj(cts);
            return result;
        }

        /// <summary>
        /// Stores template in Ae3j5bwB after setting its Name and Function, then returns Ae3j5bwB.
        /// Cancellation at entry, or after the awaited calls, returns template instead. When
        /// aeCore.Ae1v5qyK.Aevvj9b equals aeCore.AexQYZ, it first awaits AeQj4xv and then AeQ8yBk
        /// with aeCore.g[520], null, 700 and 800. The value returned is Ae3j5bwB as it stands after
        /// those awaits.
        /// </summary>
        internal async Task<AevqgB> AeVGY(string name, AevqgB template, List<string> functionLines, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return template;
            }

            Ae3j5bwB = template;
            Ae3j5bwB.Name = name;
            Ae3j5bwB.Function = functionLines;

            if (aeCore.Ae1v5qyK.Aevvj9b == aeCore.AexQYZ)
            {
                await AeQj4xv(cts);

                string dialogContent = aeCore.g[520];
                await AeQ8yBk(dialogContent, null, 700d, 800d, cts);
                if (cts.IsCancellationRequested)
                {
                    return template;
                }
            }

            return Ae3j5bwB;
        }

        /// <summary>
        /// Clears target, then copies each source column in order, with the count taken from
        /// source.Ae5jBY2g. Ae1x1jv0x gives the column's type code: 1 copies a string array, 2 a
        /// double? array and 3 a DateTime? array, each through Array.Clone so that target gets its
        /// own array. Each copy goes with the AeKJ2jk value of that column. Any other code adds a
        /// column through Ae0x5qvx with only the AeKJ2jk value and no data.
        /// </summary>
        internal void AeJ3w8kW(aeTable source, aeTable target)
        {
            target.Clear();

            int columnCount = source.Ae5jBY2g.Count;
            for (int column = 0; column < columnCount; column++)
            {
                if (source.Ae1x1jv0x(column) == 1)
                {
                    string[] textValues = (string[])source.Ae2xjBz(column).Clone();
                    target.addColumn(textValues, source.AeKJ2jk(column));
                }
                else if (source.Ae1x1jv0x(column) == 2)
                {
                    double?[] numberValues = (double?[])source.Ae7jVw1x(column).Clone();
                    target.addColumn(numberValues, source.AeKJ2jk(column));
                }
                else if (source.Ae1x1jv0x(column) == 3)
                {
                    DateTime?[] dateValues = (DateTime?[])source.Aex7j3vv(column).Clone();
                    target.addColumn(dateValues, source.AeKJ2jk(column));
                }
                else
                {
                    // Columns whose type code is not 1, 2 or 3 keep their position in target, so
                    // column indexes still line up with source.
                    target.Ae0x5qvx(source.AeKJ2jk(column));
                }
            }
        }
    }
}
