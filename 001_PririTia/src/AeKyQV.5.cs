/*
 * Runs table steps on the aeTable instances kept in Aekxz5w, where the working table sits under
 * the key "ᴁ Current Table". Each method first makes sure that entry exists. It then reads its
 * settings through Ae7xY5gk (strings), AeQ8q1jB (flags) and AeQV8wv (lists), using keys from
 * raldaDex.g. Finally it either edits the current table in place or fills a new aeTable and stores
 * it under the same key. Column selections come either from letters converted by raldaDex.AejgYV
 * or from names compared against AeJBQ6w. A method returns null when it does nothing or has
 * nothing to report, and otherwise returns a message string from a table call or from raldaDex.g.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs one column operation chosen by the string read from g[646]. It first builds the
        /// list of column indexes the operation works on, then passes that list and the operation's
        /// other settings to the matching aeTable method. Operations other than g[647] to g[650]
        /// take a selection that can be extended with trailing columns. g[647] and g[648] take a
        /// plain list, g[649] a from/to pair and g[650] a contiguous range. An unknown column
        /// returns g[651], then the separator AeKb0q6z, then the entry that failed.
        /// </summary>
        private async Task<string> Ae3jKg9v(string command, CancellationTokenSource cts)
        {
            // Creating an empty aeTable here lets every later step read the current table without
            // a missing-key check; the other methods below do the same.
            if(!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                this.Aekxz5w.Add("ᴁ Current Table", new aeTable((object)this));
            }

            var table = this.Aekxz5w["ᴁ Current Table"];

            // While Aek3xqV is 0 the step returns null and leaves the table as it is, except for
            // the g[648], g[649] and g[650] operations, which still add their new column name.
            if (table.Aek3xqV == 0 && Ae7xY5gk(raldaDex.g[646]) != raldaDex.g[648] && Ae7xY5gk(raldaDex.g[646]) != raldaDex.g[649] && Ae7xY5gk(raldaDex.g[646]) != raldaDex.g[650])
            {
                return null;
            }

            string err = null;

            var columnNames = table.AeJBQ6w;
            var columnTypes = table.Ae7x4xK0v;
            // When the g[622] flag is set, columns come from letter entries converted by
            // raldaDex.AejgYV; otherwise they come from names matched against AeJBQ6w, ignoring
            // case.
            var useColumnList = this.AeQ8q1jB(raldaDex.g[622]);
            var columns = new List<int>();
            var columnCount = table.AeJBQ6w.Count;
            // Set by a "ZZZ" letter or a "LastColumn" name; it extends the selection with later
            // columns after the listed ones have been resolved.
            var includeTrailing = false;

            var operation = Ae7xY5gk(raldaDex.g[646]);

            if (table.Aek3xqV > 0)
            {
              // Selection for every operation other than g[647] to g[650], including the
              // value-editing operations dispatched further down.
              if (!operation.Equals(raldaDex.g[647]) && !operation.Equals(raldaDex.g[648]) && !operation.Equals(raldaDex.g[649]) && !operation.Equals(raldaDex.g[650]))
              {
                if (useColumnList)
                {
                  var letters = this.AeQV8wv(raldaDex.g[577]);

                  if (letters.Contains("ZZZ"))
                  {
                    includeTrailing = true;
                  }

                  // A letter that maps to an index at or beyond columnCount is skipped silently
                  // here, unlike in the g[647] to g[650] branches, which return an error for it.
                  foreach (var col in letters)
                  {
                    if (col != "ZZZ")
                    {
                      int c = raldaDex.AejgYV(col);
                      if (c < columnCount)
                      {
                        columns.Add(c);
                      }
                    }
                  }
                }
                else
                {
                  var cs = this.AeQV8wv(raldaDex.g[576]);

                  foreach (var col in cs)
                  {
                    bool found = false;
                    for (int count = columnNames.Count, i = 0; i < count; i++)
                    {
                      // Names match ignoring case, and the first matching column wins, so a name
                      // that fits two columns selects only the earlier one.
                      if (col.ToLower() == columnNames[i].ToLower())
                      {
                        found = true;
                        columns.Add(i);
                        break;
                      }
                    }

                    if (found == false)
                    {
                      // An unmatched name is tolerated only when the list contains "LastColumn"
                      // (case-sensitive) and an earlier entry has already matched; any unmatched
                      // name then sets includeTrailing instead of returning an error. With
                      // LastColumn first in the list, columns is still empty and the step fails on
                      // that name.
                      if (cs.Contains("LastColumn") && columns.Count > 0)
                      {
                        includeTrailing = true;
                      }
                      else
                      {
                        return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                      }
                    }
                  }
                }

                // Adds every column after the highest selected index whose Ae7x4xK0v type code is
                // 2 or 0. Example: a selection of [3, 1] in six columns, where index 4 has code 2
                // and index 5 has code 1, sorts to [1, 3] and then adds only 4, giving [1, 3, 4].
                if (includeTrailing && columns.Count > 0)
                {
                  // Sorting makes the last entry the highest index, so every added column comes
                  // after all the selected ones.
                  columns.Sort();
                  var lastIndex = columns[columns.Count - 1];
                  if (lastIndex + 1 < columnNames.Count)
                  {
                    for (int count = columnNames.Count, i = lastIndex + 1; i < count; i++)
                    {
                      if (columnTypes[i] == 2 || columnTypes[i] == 0)
                      {
                        columns.Add(i);
                      }
                    }
                  }
                }
              }
              else if (operation.Equals(raldaDex.g[647]))
              {
                // g[647] reads letters from g[652] or names from g[653], and every entry must
                // resolve: a letter at or beyond columnCount ends the step with an error instead
                // of being skipped.
                if (useColumnList)
                {
                  var letters = this.AeQV8wv(raldaDex.g[652]);
                  foreach (var col in letters)
                  {
                    int c = raldaDex.AejgYV(col);
                    if (c < columnCount)
                    {
                      columns.Add(c);
                    }
                    else
                    {
                      return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                    }
                  }
                }
                else
                {
                  var names = this.AeQV8wv(raldaDex.g[653]);
                  foreach (var col in names)
                  {
                    bool found = false;
                    for (int count = columnNames.Count, i = 0; i < count; i++)
                    {
                      if (col.ToLower() == columnNames[i].ToLower())
                      {
                        found = true;
                        columns.Add(i);
                        break;
                      }
                    }

                    if (found == false)
                    {
                      return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                    }
                  }
                }
              }
              else if (operation.Equals(raldaDex.g[648]))
              {
                if (useColumnList)
                {
                  var letters = this.AeQV8wv(raldaDex.g[652]);
                  foreach (var col in letters)
                  {
                    int c = raldaDex.AejgYV(col);
                    if (c < columnCount)
                    {
                      columns.Add(c);
                    }
                    else
                    {
                      return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                    }
                  }
                }
                else
                {
                  var names = this.AeQV8wv(raldaDex.g[653]);
                  foreach (var col in names)
                  {
                    bool found = false;
                    for (int count = columnNames.Count, i = 0; i < count; i++)
                    {
                      if (col.ToLower() == columnNames[i].ToLower())
                      {
                        found = true;
                        columns.Add(i);
                        break;
                      }
                    }

                    if (found == false)
                    {
                      return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                    }
                  }
                }
              }
              else if (operation.Equals(raldaDex.g[649]))
              {
                // Builds a from/to pair. Only the first entry of the g[652] list is used, because
                // the loop either adds it and breaks or returns an error. Then the first usable
                // entry of g[654] is taken, where "ZZZ" stands for the last column index.
                if (useColumnList)
                {
                  var fromLetters = this.AeQV8wv(raldaDex.g[652]);
                  foreach (var col in fromLetters)
                  {
                    int c = raldaDex.AejgYV(col);
                    if (c < columnCount)
                    {
                      columns.Add(c);
                      break;
                    }
                    else
                    {
                      return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                    }
                  }

                  var toLetters = this.AeQV8wv(raldaDex.g[654]);
                  foreach (var col in toLetters)
                  {
                    if (col == "ZZZ")
                    {
                      // Example: with five entries in Ae7x4xK0v, "ZZZ" adds index 4.
                      columns.Add(columnTypes.Count - 1);
                      break;
                    }

                    int c = raldaDex.AejgYV(col);
                    if (c < columnCount)
                    {
                      columns.Add(c);
                      break;
                    }
                    else
                    {
                      return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                    }
                  }
                }
                else
                {
                  // Unlike the letter path, the name path adds every name in g[653] and every name
                  // in g[655], so the list can hold more than two indexes.
                  var fromNames = this.AeQV8wv(raldaDex.g[653]);
                  foreach (var col in fromNames)
                  {
                    bool found = false;
                    for (int count = columnNames.Count, i = 0; i < count; i++)
                    {
                      if (col.ToLower() == columnNames[i].ToLower())
                      {
                        found = true;
                        columns.Add(i);
                        break;
                      }
                    }

                    if (found == false)
                    {
                      return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                    }
                  }

                  var toNames = this.AeQV8wv(raldaDex.g[655]);
                  foreach (var col in toNames)
                  {
                    bool found = false;
                    for (int count = columnNames.Count, i = 0; i < count; i++)
                    {
                      if (col.ToLower() == columnNames[i].ToLower())
                      {
                        found = true;
                        columns.Add(i);
                        break;
                      }
                    }

                    if (found == false)
                    {
                      if (col == "LastColumn")
                      {
                        // The loop leaves last at columnTypes.Count - 1, or at 0 when there are no
                        // entries; with four columns, LastColumn adds index 3.
                        int last = 0;
                        for (int i = 0; i < columnTypes.Count; i++)
                        {
                          last = i;
                        }
                        columns.Add(last);
                      }
                      else
                      {
                        return raldaDex.g[651] + raldaDex.AeKb0q6z + col;
                      }
                    }
                  }
                }
              }
              else if (operation.Equals(raldaDex.g[650]))
              {
                // Builds a contiguous range: the from column, then every following index up to and
                // including toIndex. Example: from index 1 with toIndex 3 in six columns gives [1,
                // 2, 3]; a toIndex below the from index leaves only [1].
                if (useColumnList)
                {
                  var fromLetter = Ae7xY5gk(raldaDex.g[652]);
                  int c = raldaDex.AejgYV(fromLetter);
                  if (c < columnCount)
                  {
                    columns.Add(c);
                  }
                  else
                  {
                    return raldaDex.g[651] + raldaDex.AeKb0q6z + fromLetter;
                  }

                  // columns was empty before this branch, so its last entry is the from index just
                  // added.
                  var firstIndex = columns[columns.Count - 1];
                  // The to letter is not checked against columnCount; a higher index just takes
                  // every column to the end, because the loop stops at columnTypes.Count.
                  var toIndex = raldaDex.AejgYV(Ae7xY5gk(raldaDex.g[654]));
                  if (firstIndex + 1 < columnTypes.Count)
                  {
                    for (int i = firstIndex + 1; i < columnTypes.Count; i++)
                    {
                      if (i <= toIndex)
                      {
                        columns.Add(i);
                      }
                    }
                  }
                }
                else
                {
                  // One from name and one to name are matched, each ignoring case; an unknown from
                  // name returns its error before the to name is read.
                  var fromName = Ae7xY5gk(raldaDex.g[653]);
                  bool fromFound = false;
                  for (int count = columnNames.Count, i = 0; i < count; i++)
                  {
                    if (fromName.ToLower() == columnNames[i].ToLower())
                    {
                      fromFound = true;
                      columns.Add(i);
                      break;
                    }
                  }

                  if (fromFound == false)
                  {
                    return raldaDex.g[651] + raldaDex.AeKb0q6z + fromName;
                  }

                  var firstIndex = columns[columns.Count - 1];
                  int toIndex = firstIndex;

                  var toName = Ae7xY5gk(raldaDex.g[655]);
                  bool toFound = false;
                  for (int count = columnNames.Count, i = 0; i < count; i++)
                  {
                    if (toName.ToLower() == columnNames[i].ToLower())
                    {
                      toFound = true;
                      toIndex = i;
                      break;
                    }
                  }

                  if (toFound == false)
                  {
                    if (toName == "LastColumn")
                    {
                      // columnNames.Count is one past the last index, and the loop below stops at
                      // columnTypes.Count, so LastColumn takes every column after the from column.
                      // Example: from index 2 among five columns gives [2, 3, 4].
                      toIndex = columnNames.Count;
                    }
                    else
                    {
                      return raldaDex.g[651] + raldaDex.AeKb0q6z + toName;
                    }
                  }

                  if (firstIndex + 1 < columnTypes.Count)
                  {
                    for (int i = firstIndex + 1; i < columnTypes.Count; i++)
                    {
                      if (i <= toIndex)
                      {
                        columns.Add(i);
                      }
                    }
                  }
                }
              }
            }

            // Operation dispatch: each branch passes the selected indexes to one aeTable method
            // and keeps its return value as the step's result; an operation matching no branch
            // returns null.
            if (operation == raldaDex.g[656])
            {
              if (table.Aek3xqV == 0)
              {
                return null;
              }

              var value = Ae7xY5gk(raldaDex.g[657]);
              // The g[658] text is resolved by AeqxW1z before any column changes, and the same
              // resolved value is used for every column.
              var resolved = await this.AeqxW1z(Ae7xY5gk(raldaDex.g[658]), cts);

              // err is overwritten on each pass, so only the last column's return value reaches
              // the caller; an empty selection leaves err null.
              foreach (var col in columns)
              {
                err = table.Aej4j9wX(col, value, resolved);
              }
            }
            else if (operation == raldaDex.g[659])
            {
              if (table.Aek3xqV == 0)
              {
                return null;
              }

              var firstValue = Ae7xY5gk(raldaDex.g[660]);
              var secondValue = Ae7xY5gk(raldaDex.g[661]);
              err = table.Ae7qJQ2x(columns, firstValue, secondValue);
            }
            else if (operation == raldaDex.g[662])
            {
              if (table.Aek3xqV == 0)
              {
                return null;
              }

              var firstValue = Ae7xY5gk(raldaDex.g[663]);
              var secondValue = Ae7xY5gk(raldaDex.g[664]);
              err = table.Ae7q4xgJ(columns, firstValue, secondValue);
            }
            else if (operation == raldaDex.g[665])
            {
              if (table.Aek3xqV == 0)
              {
                return null;
              }

              var lengthText = Ae7xY5gk(raldaDex.g[666]);
              var firstValue = Ae7xY5gk(raldaDex.g[667]);
              var secondValue = Ae7xY5gk(raldaDex.g[668]);
              int length = 0;
              // A length that does not parse or is zero returns g[669] before the table is
              // touched; "abc" and "0" both fail, while "-2" is passed on.
              if (!int.TryParse(lengthText, out length) || length == 0)
              {
                return raldaDex.g[669];
              }

              err = table.AeQ4yJw(columns, length, firstValue, secondValue);
            }
            else if (operation == raldaDex.g[670])
            {
              if (table.Aek3xqV == 0)
              {
                return null;
              }

              var firstValue = Ae7xY5gk(raldaDex.g[671]);
              var secondValue = Ae7xY5gk(raldaDex.g[672]);

              var thirdValue = Ae7xY5gk(raldaDex.g[673]);
              err = table.Ae7qV9xq(columns, firstValue, secondValue, thirdValue);
            }
            else if (operation == raldaDex.g[647])
            {
              // g[647] has no zero check of its own, because the guard at the top already returned
              // null for it when Aek3xqV is 0. Its source text comes from g[205] rather than
              // g[658].
              var newColumnName = Ae7xY5gk(raldaDex.g[674]);
              var resolved = await this.AeqxW1z(Ae7xY5gk(raldaDex.g[205]), cts);
              var mode = this.Ae6x9yWw(Ae7xY5gk(raldaDex.g[675]));
              err = table.Ae0qyJ1b(columns, newColumnName, mode, resolved);
            }
            else if (operation == raldaDex.g[648])
            {
              var newColumnName = Ae7xY5gk(raldaDex.g[674]);
              // At 0 only the named column is added, so later steps can still refer to it; mode
              // and separator are not read on this path.
              if (table.Aek3xqV == 0)
              {
                table.Ae2xZ3wW(newColumnName);
                return null;
              }

              var mode = this.Ae6x9yWw(Ae7xY5gk(raldaDex.g[675]));
              var separator = Ae7xY5gk(raldaDex.g[676]);

              err = table.AeB7qJ(columns, newColumnName, mode, separator);
            }
            else if (operation == raldaDex.g[649])
            {
              var newColumnName = Ae7xY5gk(raldaDex.g[674]);
              if (table.Aek3xqV == 0)
              {
                table.Ae2xZ3wW(newColumnName);
                return null;
              }

              // g[649] reads its mode from g[677] and g[650] reads it from g[678], while g[647]
              // and g[648] share g[675].
              var mode = this.Ae6x9yWw(Ae7xY5gk(raldaDex.g[677]));

              err = table.AeQyJY(columns, newColumnName, mode);
            }
            else if (operation == raldaDex.g[650])
            {
              var newColumnName = Ae7xY5gk(raldaDex.g[674]);
              if (table.Aek3xqV == 0)
              {
                table.Ae2xZ3wW(newColumnName);
                return null;
              }

              var mode = this.Ae6x9yWw(Ae7xY5gk(raldaDex.g[678]));

              err = table.Ae3qz8y2z(columns, newColumnName, mode);
            }

            return err;
        }

        /// <summary>
        /// Passes the current table, a second table and a new empty result to Ae9qkXQ, then stores
        /// that result as the current table. Ae9qkXQ also receives the column list, four flags and
        /// three modes parsed by Ae5j0qKj.
        /// </summary>
        private async Task<string> Ae1j0gqb(string command, CancellationTokenSource cts)
        {
            if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                this.Aekxz5w.Add("ᴁ Current Table", new aeTable((object)this));
            }

            var tableName = Ae7xY5gk(raldaDex.g[614]);
            // Both the table name and the source text are resolved through Ae5vvV before either
            // one is tested.
            tableName = await Ae5vvV(tableName, cts);

            var source = Ae7xY5gk(raldaDex.g[615]);
            source = await Ae5vvV(source, cts);

            aeTable otherTable = null;
            // A non-empty source wins over a table name and is loaded by Ae2jBjj.Aeg8gy; a null
            // load falls through to g[680]. Only a name missing from Aekxz5w returns g[679]; when
            // neither is given, g[680] is returned.
            if (!string.IsNullOrEmpty(source))
            {
                otherTable = await Ae2jBjj.Aeg8gy(source, cts);
            }
            else if(!string.IsNullOrEmpty(tableName))
            {
                if(!Aekxz5w.TryGetValue(tableName, out otherTable))
                {
                    return raldaDex.g[679];
                }
            }

            if (otherTable == null)
            {
                return raldaDex.g[680];
            }

            var current = Aekxz5w["ᴁ Current Table"];
            var result = new aeTable((object)this);

            var columns = this.AeQV8wv(raldaDex.g[576]);
            var firstFlag = this.AeQ8q1jB(raldaDex.g[681]);
            var secondFlag = this.AeQ8q1jB(raldaDex.g[682]);
            var ignoreCase = this.AeQ8q1jB("ignorecase");
            var ignoreAccents = this.AeQ8q1jB(raldaDex.g[683]);

            AeJ8bvk firstMode = this.Ae5j0qKj(Ae7xY5gk(raldaDex.g[684]));
            AeJ8bvk secondMode = this.Ae5j0qKj(Ae7xY5gk(raldaDex.g[685]));
            AeJ8bvk thirdMode = this.Ae5j0qKj(Ae7xY5gk(raldaDex.g[686]));

            var err = await current.Ae9qkXQ(otherTable, result, columns, firstFlag, secondFlag, ignoreCase, ignoreAccents, firstMode, secondMode, thirdMode, cts);

            // The result is stored even when err holds a message, so a failed call still replaces
            // the current table with whatever Ae9qkXQ wrote into result.
            Aekxz5w["ᴁ Current Table"] = result;

            return err;
        }

        /// <summary>
        /// Finds a second table the same way as Ae1j0gqb. Then, depending on whether the g[687]
        /// setting equals g[693], it either updates the current table in place or fills a new table
        /// from both tables.
        /// </summary>
        private async Task<string> AejGq3y(string command, CancellationTokenSource cts)
        {
            if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                this.Aekxz5w.Add("ᴁ Current Table", new aeTable((object)this));
            }

            string err = null;

            var tableName = Ae7xY5gk(raldaDex.g[614]);
            tableName = await Ae5vvV(tableName, cts);

            var source = Ae7xY5gk(raldaDex.g[615]);
            source = await Ae5vvV(source, cts);

            aeTable otherTable = null;
            if (!string.IsNullOrEmpty(source))
            {
                otherTable = await Ae2jBjj.Aeg8gy(source, cts);
            }
            else if (!string.IsNullOrEmpty(tableName))
            {
                if (!Aekxz5w.TryGetValue(tableName, out otherTable))
                {
                    return raldaDex.g[679];
                }
            }

            if (otherTable == null)
            {
                return raldaDex.g[680];
            }

            var current = Aekxz5w["ᴁ Current Table"];
            var result = new aeTable((object)this);

            var columns = this.AeQV8wv(raldaDex.g[576]);
            var ignoreCase = this.AeQ8q1jB("ignorecase");
            var ignoreAccents = this.AeQ8q1jB(raldaDex.g[683]);
            var mode = Ae7xY5gk(raldaDex.g[687]);
            // g[686] and g[685] are the same keys that Ae1j0gqb reads as its third and second
            // modes, and here they are passed in that order.
            var firstSetting = Ae7xY5gk(raldaDex.g[686]);
            var secondSetting = Ae7xY5gk(raldaDex.g[685]);
            this.AeQV8wv(raldaDex.g[688]);
            var firstValue = Ae7xY5gk(raldaDex.g[689]);
            var secondValue = Ae7xY5gk(raldaDex.g[690]);
            var thirdValue = Ae7xY5gk(raldaDex.g[691]);
            var fourthValue = Ae7xY5gk(raldaDex.g[692]);

            // In the g[693] mode, AeQ2j4v7w works on current directly and the result table goes
            // unused. In any other mode, Ae8qk8x3j fills result, which then replaces current. Both
            // branches store their table whatever err holds.
            if (mode == raldaDex.g[693])
            {
                err = await current.AeQ2j4v7w(otherTable, columns, ignoreCase, ignoreAccents, firstValue, secondValue, thirdValue, fourthValue, cts);
                Aekxz5w["ᴁ Current Table"] = current;
            }
            else
            {
                err = await current.Ae8qk8x3j(otherTable, result, columns, firstSetting, secondSetting, ignoreCase, ignoreAccents, cts);
                Aekxz5w["ᴁ Current Table"] = result;
            }

            return err;
        }

        /// <summary>
        /// Applies format rules from the g[694] list to the current table in place. Each rule names
        /// a column, either by the letters before its first space or by the name between that space
        /// and the separator AeKb0q6z. After the separator come a format type, a space and a format
        /// value. Rules without the separator are skipped. A column that cannot be found stops the
        /// loop and returns g[695], and the rules already applied stay in place.
        /// </summary>
        private async Task<string> AeJgqw(string command, CancellationTokenSource cts)
        {
            if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                this.Aekxz5w.Add("ᴁ Current Table", new aeTable((object)this));
            }

            var table = this.Aekxz5w["ᴁ Current Table"];
            if (table.Aek3xqV == 0)
            {
                return null;
            }

            string err = null;

            var useColumnList = this.AeQ8q1jB(raldaDex.g[622]);
            var rules = this.AeQV8wv(raldaDex.g[694]);
            foreach (var col in rules)
            {
                var rule = col;
                if (rule != null)
                {
                    // A rule ending in a space and ♦ gets one more space, so the formatValue cut
                    // from it below ends in "♦ ".
                    if (rule.EndsWith(char.ToString(' ') + '♦'))
                    {
                        rule += " ";
                    }
                }

                if (rule.Contains(raldaDex.AeKb0q6z))
                {
                    int columnIndex = -1;

                    if (useColumnList)
                    {
                        // AejgYV turns the text before the first space into an index; the result
                        // is not checked against the column count here.
                        columnIndex = raldaDex.AejgYV(rule.Substring(0, rule.IndexOf(' ')));
                    }
                    else
                    {
                        // The name between the first space and the separator must equal AekqkZ(i)
                        // exactly, case included, unlike the ToLower matching in Ae3jKg9v.
                        var colName = rule.Substring(rule.IndexOf(' ') + 1, rule.IndexOf(raldaDex.AeKb0q6z) - rule.IndexOf(' ') - 1);
                        for (int count = table.AeJBQ6w.Count, i = 0; i < count; i++)
                        {
                            if (table.AekqkZ(i) == colName)
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }

                    if (columnIndex == -1)
                    {
                        err = raldaDex.g[695];
                        break;
                    }

                    // The format part starts three characters after the start of the separator;
                    // its first space splits the format type, parsed by Ae6qg5bx, from the format
                    // value.
                    var format = rule.Substring(rule.IndexOf(raldaDex.AeKb0q6z) + 3);
                    // columnType is read once, before any setter runs; the branches below call
                    // AeXQ1wk again because a setter call with an empty string can change the
                    // code.
                    var columnType = table.AeXQ1wk(columnIndex);
                    var formatType = this.Ae6qg5bx(format.Substring(0, format.IndexOf(' ')));
                    var formatValue = format.Substring(format.IndexOf(' ') + 1);

                    // Each format type applies formatValue only to the one column type it handles.
                    // For some other types it first calls a setter with string.Empty; the type is
                    // read again after that, so the converted column gets formatValue too. The
                    // remaining types are left as they are.
                    if (formatType == Aej2k3w4y.AekQqG)
                    {
                        // For AekQqG, code 2 goes through AejQJ5j and code 3 through Aej7kW2x, and
                        // formatValue is applied through Ae0jkwV only when the column then reports
                        // code 1.
                        if (columnType == 2)
                        {
                            table.AejQJ5j(columnIndex, string.Empty);
                        }
                        else if (columnType == 3)
                        {
                            table.Aej7kW2x(columnIndex, string.Empty);
                        }

                        if (table.AeXQ1wk(columnIndex) == 1)
                        {
                            table.Ae0jkwV(columnIndex, formatValue);
                        }
                    }
                    else if (formatType == Aej2k3w4y.AexK9vz)
                    {
                        if (columnType == 3)
                        {
                            table.Aej7kW2x(columnIndex, string.Empty);
                        }

                        if (table.AeXQ1wk(columnIndex) == 1)
                        {
                            table.AeJQJX(columnIndex, formatValue);
                        }
                    }
                    else if (formatType == Aej2k3w4y.Aekqqw)
                    {
                        if (columnType == 2)
                        {
                            table.AejQJ5j(columnIndex, string.Empty);
                        }

                        if (table.AeXQ1wk(columnIndex) == 1)
                        {
                            table.Ae7jkW1k(columnIndex, formatValue);
                        }
                    }
                    else if (formatType == Aej2k3w4y.Ae1xK2k9w)
                    {
                        if (columnType == 3)
                        {
                            table.AejqjZ(columnIndex, string.Empty);
                        }
                        if (table.AeXQ1wk(columnIndex) == 2)
                        {
                            table.AejQJ5j(columnIndex, formatValue);
                        }
                    }
                    else if (formatType == Aej2k3w4y.Ae6jGX1b)
                    {
                        // Ae6jGX1b starts from two type codes, 1 and 3, each through its own
                        // setter, and applies formatValue only when the column then reports code
                        // 2.
                        if (columnType == 1)
                        {
                            table.AeJQJX(columnIndex, string.Empty);
                        }
                        else if (columnType == 3)
                        {
                            table.AejqjZ(columnIndex, string.Empty);
                        }

                        if (table.AeXQ1wk(columnIndex) == 2)
                        {
                            table.AeQyvX(columnIndex, formatValue);
                        }
                    }
                    else if (formatType == Aej2k3w4y.Aex8kk0y)
                    {
                        if (columnType == 1)
                        {
                            table.AeJQJX(columnIndex, string.Empty);
                        }

                        if (table.AeXQ1wk(columnIndex) == 2)
                        {
                            table.AeJ8qJQ(columnIndex, formatValue);
                        }
                    }
                    else if (formatType == Aej2k3w4y.AeKQzg)
                    {
                        if (columnType == 2)
                        {
                            table.AeJ8qJQ(columnIndex, string.Empty);
                        }

                        if (table.AeXQ1wk(columnIndex) == 3)
                        {
                            table.Aej7kW2x(columnIndex, formatValue);
                        }
                    }
                    else if (formatType == Aej2k3w4y.AeXkX9w)
                    {
                        if (columnType == 1)
                        {
                            table.Ae7jkW1k(columnIndex, string.Empty);
                        }
                        if (table.AeXQ1wk(columnIndex) == 3)
                        {
                            table.AejqjZ(columnIndex, formatValue);
                        }
                    }
                    else if (formatType == Aej2k3w4y.Ae2kQz7w)
                    {
                        // Ae2kQz7w likewise starts from codes 1 and 2 and applies formatValue only
                        // when the column then reports code 3.
                        if (columnType == 1)
                        {
                            table.Ae7jkW1k(columnIndex, string.Empty);
                        }
                        else if (columnType == 2)
                        {
                            table.AeJ8qJQ(columnIndex, string.Empty);
                        }

                        if (table.AeXQ1wk(columnIndex) == 3)
                        {
                            table.AeJ2kWj(columnIndex, formatValue);
                        }
                    }
                }

                // Cancellation is checked after each rule, so rules already applied stay on the
                // table when g[48] is returned.
                if (cts.IsCancellationRequested)
                {
                    await Task.Yield();
                    return raldaDex.g[48];
                }
            }

            return err;
        }

        /// <summary>
        /// Gets foundRows from Ae4qVYW over the selected columns, then fills a new table column by
        /// column from the current table and those rows, and can add a result column. The new table
        /// then replaces the current one.
        /// </summary>
        private async Task<string> AeJX3z1b(string command, CancellationTokenSource cts)
        {
            if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                this.Aekxz5w.Add("ᴁ Current Table", new aeTable((object)this));
            }

            var fullMatch = this.AeQ8q1jB(raldaDex.g[696]);
            var wrapColumnNames = this.AeQ8q1jB(raldaDex.g[697]);
            var useRegex = this.AeQ8q1jB(raldaDex.g[698]);
            var caseInsensitive = this.AeQ8q1jB("ignorecase");
            var ignoreAccents = this.AeQ8q1jB(raldaDex.g[683]);
            var addResultColumn = this.AeQ8q1jB(raldaDex.g[699]);

            var firstModeText = this.Ae7xY5gk(raldaDex.g[700]);
            var firstMode = this.Ae5j0qKj(firstModeText);

            var secondModeText = this.Ae7xY5gk(raldaDex.g[701]);
            var secondMode = this.Ae5j0qKj(secondModeText);

            var thirdModeText = this.Ae7xY5gk(raldaDex.g[702]);
            var thirdMode = this.Ae5j0qKj(thirdModeText);

            var table = this.Aekxz5w["ᴁ Current Table"];
            // On this path only the optional column named by g[441] is added, and the current
            // table is not replaced.
            if (table.Aek3xqV == 0)
            {
                if (addResultColumn)
                {
                    table.Ae2xZ3wW(raldaDex.g[441]);
                }
                return null;
            }

            int iCols = table.AeJBQ6w.Count;
            var cols = table.AeJBQ6w;

            var useColumnList = this.AeQ8q1jB(raldaDex.g[622]);
            var columns = new List<int>();
            // Any letter at or beyond the column count, or any name not found ignoring case,
            // returns g[703], then the separator, then that entry, before the table is searched.
            if (useColumnList)
            {
                var letters = this.AeQV8wv(raldaDex.g[577]);
                foreach (var col in letters)
                {
                    int c = raldaDex.AejgYV(col);
                    if (c < iCols)
                    {
                        columns.Add(c);
                    }
                    else
                    {
                        return raldaDex.g[703] + raldaDex.AeKb0q6z + col;
                    }
                }
            }
            else
            {
                var cs = this.AeQV8wv(raldaDex.g[576]);
                foreach (var col in cs)
                {
                    bool bFound = false;
                    for (int y = cols.Count, c = 0; c < y; c++)
                    {
                        if (col.ToLower() == cols[c].ToLower())
                        {
                            bFound = true;
                            columns.Add(c);
                            break;
                        }
                    }

                    if (bFound == false)
                    {
                        return raldaDex.g[703] + raldaDex.AeKb0q6z + col;
                    }
                }
            }

            // The last argument is the inverse of fullMatch, so a full-match search passes false.
            var foundRows = table.Ae4qVYW(columns, caseInsensitive, ignoreAccents, !fullMatch);

            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            var result = new aeTable((object)this);
            string err = null;
            // Every column of the current table is rebuilt in order, not only the selected ones.
            // With regex on, selected columns go through Ae4x1x0yj and the others through AeQ8zbQ
            // with the three modes; otherwise every column goes through AeJ8jbY. err is
            // overwritten on each pass, so only the last column's message is returned.
            for (int column = 0; column < iCols; column++)
            {
                if (useRegex)
                {
                    if (columns.Contains(column))
                    {
                        err = result.Ae4x1x0yj(table, column, foundRows);
                    }
                    else
                    {
                        err = await result.AeQ8zbQ(table, column, foundRows, firstMode, secondMode, thirdMode, cts);
                    }
                }
                else
                {
                    err = result.AeJ8jbY(table, column, foundRows, fullMatch, wrapColumnNames);
                }

                // Cancelling mid-copy returns g[48] before result is stored, so the current table
                // stays as it was.
                if (cts.IsCancellationRequested)
                {
                    return raldaDex.g[48];
                }
            }

            if (addResultColumn)
            {
                result.AeJ8wV7v(table, foundRows, useRegex, fullMatch, wrapColumnNames);
            }

            // The result is stored whether or not err holds a message.
            this.Aekxz5w["ᴁ Current Table"] = result;

            return err;
        }

        /// <summary>
        /// Replaces the current table with the table returned by AeqvYQ, unless that table carries
        /// text in Aevw5qy, which is then returned and the current table is kept. When readOptions
        /// is false, the three option flags stay false without being read.
        /// </summary>
        private async Task<string> Ae9xQk6g(string command, bool readOptions, CancellationTokenSource cts)
        {
            if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                this.Aekxz5w.Add("ᴁ Current Table", new aeTable((object)this));
            }

            // The comparison ignores case, so any casing of the g[705] text turns matchesMode on.
            var matchesMode = this.Ae7xY5gk(raldaDex.g[704]).Equals(raldaDex.g[705], StringComparison.OrdinalIgnoreCase);

            var firstOption = false;
            if (readOptions)
            {
                firstOption = this.AeQ8q1jB(raldaDex.g[706]);
            }

            var secondOption = false;
            if (readOptions)
            {
                secondOption = this.AeQ8q1jB(raldaDex.g[707]);
            }

            var failWhenEmpty = false;
            if (readOptions)
            {
                failWhenEmpty = this.AeQ8q1jB(raldaDex.g[708]);
            }

            var columns = this.AeQV8wv(raldaDex.g[709]);

            var table = this.Aekxz5w["ᴁ Current Table"];
            // With failWhenEmpty set, a table whose Aek3xqV is 0 fails with g[710] before AeqvYQ
            // runs; without it the step just returns null.
            if (failWhenEmpty && table.Aek3xqV == 0)
            {
                return raldaDex.g[710];
            }

            if (table.Aek3xqV == 0)
            {
                return null;
            }

            var result = await table.AeqvYQ(matchesMode, firstOption, secondOption, columns, cts);
            if (String.IsNullOrEmpty(result.Aevw5qy))
            {
                this.Aekxz5w["ᴁ Current Table"] = result;
            }
            else
            {
                return result.Aevw5qy;
            }

            // This check runs after the new table has been stored. So when AeqvYQ returns a table
            // whose Aek3xqV is 0 and failWhenEmpty is set, that table stays current and g[710] is
            // still returned.
            if (failWhenEmpty && result.Aek3xqV == 0)
            {
                return raldaDex.g[710];
            }

            return null;
        }

        /// <summary>
        /// Builds a copy of the current table with a formula column, named by g[674], added: before
        /// or after each column picked by name (g[636]) or by letter (g[637]), or at the end when
        /// neither list has entries. The copy then replaces the current table, and success returns
        /// null.
        /// </summary>
        private async Task<string> Ae4jgqg(string command, CancellationTokenSource cts)
        {
            if (!this.Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                this.Aekxz5w.Add("ᴁ Current Table", new aeTable((object)this));
            }

            var table = this.Aekxz5w["ᴁ Current Table"];
            if (table.Aek3xqV == 0)
            {
                return null;
            }

            var formula = this.Ae7xY5gk(raldaDex.g[711]);
            // When g[711] is empty, the formula is taken from g[712] with curly braces turned into
            // square brackets; for example "={Price}*2" becomes "=[Price]*2".
            if (string.IsNullOrEmpty(formula))
            {
                formula = this.Ae7xY5gk(raldaDex.g[712]) ?? string.Empty;
                formula = formula.Replace('{', '[').Replace('}', ']');
            }

            // A formula not starting with '=' returns g[713]; the name check comes afterwards, so
            // a bad formula is reported before a missing name.
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith(char.ToString('=')))
            {
                return raldaDex.g[713];
            }

            var newColumnName = this.Ae7xY5gk(raldaDex.g[674]);
            var byNames = this.AeQV8wv(raldaDex.g[636]);
            var byLetters = this.AeQV8wv(raldaDex.g[637]);
            var insertAfter = this.AeQ8q1jB(raldaDex.g[641]);
            if (string.IsNullOrEmpty(newColumnName))
            {
                return raldaDex.g[714];
            }

            var result = new aeTable((object)this);

            var columnNames = table.AeJBQ6w;
            var columnTypes = table.Ae7x4xK0v;

            if (cts.IsCancellationRequested)
            {
                await Task.Yield();
                return raldaDex.g[48];
            }

            // Names take precedence: when g[636] has entries, g[637] is ignored. Every matching
            // column gets its own formula column, all with the same new name, and if nothing
            // matches no formula column is added.
            if (byNames.Count > 0)
            {
                // Add formula column(s) by column name

                for (int y = columnNames.Count, c = 0; c < y; c++)
                {
                    // insertAfter decides which of the two checks runs, so the formula column
                    // lands just before the matched column or just after it.
                    if (!insertAfter)
                    {
                        if (byNames.Contains(columnNames[c]))
                        {
                            result.Ae9jkvq(formula, newColumnName);
                        }
                    }

                    // Each column is copied by its Ae7x4xK0v type code. Codes 3, 2 and 1 go
                    // through addColumn with the values from AexQw1b, AeJ0v8jQ and Ae5xQ2g9q. Code
                    // 10 re-adds its Ae0j1b2j7x entry through Ae9jkvq, the same call that adds the
                    // new formula. Any other code is re-added by name only through Ae2xZ3wW.
                    if (columnTypes[c] == 3)
                    {
                        result.addColumn(table.AexQw1b(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 2)
                    {
                        result.addColumn(table.AeJ0v8jQ(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 1)
                    {
                        result.addColumn(table.Ae5xQ2g9q(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 10)
                    {
                        result.Ae9jkvq(table.Ae0j1b2j7x[c], columnNames[c]);
                    }
                    else
                    {
                        result.Ae2xZ3wW(columnNames[c]);
                    }

                    if (insertAfter)
                    {
                        if (byNames.Contains(columnNames[c]))
                        {
                            result.Ae9jkvq(formula, newColumnName);
                        }
                    }

                    // Cancelling mid-copy returns g[48]; the partial result is dropped and the
                    // current table is unchanged.
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else if (byLetters.Count > 0)
            {
                // Add formula column(s) by column letter
                for (int y = columnNames.Count, c = 0; c < y; c++)
                {
                    // g[637] entries are compared against the letter text that IndexToLetters
                    // gives for each column index.
                    var letters = raldaDex.IndexToLetters(c);
                    if (!insertAfter)
                    {
                        if (byLetters.Contains(letters))
                        {
                            result.Ae9jkvq(formula, newColumnName);
                        }
                    }

                    if (columnTypes[c] == 3)
                    {
                        result.addColumn(table.AexQw1b(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 2)
                    {
                        result.addColumn(table.AeJ0v8jQ(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 1)
                    {
                        result.addColumn(table.Ae5xQ2g9q(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 10)
                    {
                        result.Ae9jkvq(table.Ae0j1b2j7x[c], columnNames[c]);
                    }
                    else
                    {
                        result.Ae2xZ3wW(columnNames[c]);
                    }

                    if (insertAfter)
                    {
                        if (byLetters.Contains(letters))
                        {
                            result.Ae9jkvq(formula, newColumnName);
                        }
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }
            }
            else
            {
                // Add formula column at the end
                for (int y = columnNames.Count, c = 0; c < y; c++)
                {
                    if (columnTypes[c] == 3)
                    {
                        result.addColumn(table.AexQw1b(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 2)
                    {
                        result.addColumn(table.AeJ0v8jQ(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 1)
                    {
                        result.addColumn(table.Ae5xQ2g9q(c), columnNames[c]);
                    }
                    else if (columnTypes[c] == 10)
                    {
                        result.Ae9jkvq(table.Ae0j1b2j7x[c], columnNames[c]);
                    }
                    else
                    {
                        result.Ae2xZ3wW(columnNames[c]);
                    }

                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                }

                // With no name or letter list, the formula column is appended once, after every
                // copied column.
                result.Ae9jkvq(formula, newColumnName);
            }

            this.Aekxz5w["ᴁ Current Table"] = result;

            return null;
        }
    }
}
