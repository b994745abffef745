/*
 * Runs a list of command lines against the tables held in AeKXw1b, where the entry "ᴁ Current
 * Table" is the working table that handlers read and replace. Ae1q1q8kz walks the lines in order
 * and sends each g[151]-prefixed line to AeQygV on the thread pool. AeQygV cuts out the command
 * name and either forwards the whole line to AeQZJB or calls a local handler, depending on ᴁIsJS8
 * and on the name sets Ae1qK7yZ and AeQk1yQ. A null or empty string is treated as success, any
 * text is carried back as the result, and cancellation turns an empty result into the g[48] text.
 * Ae9x2jzb merges another table into the current one by building a new table and swapping it in,
 * while Ae6jV5x0x and AeQqX3v read their inputs through AeXW2bZ and delegate to Ae0j7bb4y.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace PririTia
	{
	public partial class AeKy5gY
		{

            // Execute a list of commands
            internal async Task<string?> Ae1q1q8kz(List<string> ᴁCommands, bool ᴁIsJS8, System.Threading.CancellationTokenSource cts)
                { if (cts.IsCancellationRequested) return null;

                // A non-empty AevQbV.Aejbyq short-circuits the call: no command runs and that text
                // is returned unchanged at the end.
                string X = AevQbV.Aejbyq;
                if (String.IsNullOrEmpty (X))
                    {
                    // An absent or empty list produces the same g[48] result as a run stopped by
                    // cancellation.
                    if (
                        null == ᴁCommands ||
                        ᴁCommands.Count <= 0
                    )
                        X = aeCore.g[48];
                    else
                        {
                        // The entry must exist before any command runs, because AeQygV indexes
                        // AeKXw1b["ᴁ Current Table"] directly when it traces a successful command.
                        if (false == AeKXw1b.ContainsKey("ᴁ Current Table")) AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
                        

                        // Each handled command replaces X; the first exception is kept aside and
                        // restored after the loop if the last command run succeeded.
                        string? commandFailure = null;
                        // Commands run strictly in list order, each awaited before the next
                        // starts. X is not reset between them, so a skipped empty line or a
                        // FUNCTION line leaves the previous result in place.
                        foreach (string ᴁCommand in ᴁCommands)
                            {
                            // Cancellation is checked between commands, and the same Aeq3w7k9b
                            // call that follows each executed command also runs before the loop is
                            // left.
                            if (cts.IsCancellationRequested)
                                {
                                Aeq3w7k9b();
                                X= aeCore.g[48];
                                break;
                                }

                            // Empty lines are skipped without changing X and without calling
                            // Aeq3w7k9b.
                            if (false == String.IsNullOrEmpty (ᴁCommand))
                                {

                                    #region EmitFlags
                                    // Lines with the g[173] prefix go to AeV4wwy with the prefix
                                    // removed, and its return value becomes X. No try/catch
                                    // surrounds this call, so an exception from it leaves this
                                    // method.
                                    if (ᴁCommand.StartsWith(aeCore.g[173], StringComparison.OrdinalIgnoreCase))
                                        {
                                        X = AeV4wwy(
                                                ᴁCommand.Substring(aeCore.g[173].Length)
                                            );
                                        }
                                    #endregion EmitFlags
                                else
                                if (ᴁCommand.StartsWith(aeCore.g[151], StringComparison.OrdinalIgnoreCase))
                                    {
                                    string commandText = ᴁCommand.Substring(aeCore.g[151].Length);
                                    

                                    try
                                        {
                                        // Task.Run moves the command onto a thread-pool thread,
                                        // but the outer await still waits for it to finish before
                                        // the next line is read, so commands never overlap.
                                        X= await Task.Run(async () => 
                                            { return await AeQygV(commandText, ᴁIsJS8, cts); }
                                            );
                                        }
                                    catch (Exception ex)
                                        {
                                        // A failure is turned into a result that begins with "!"
                                        // followed by the exception message, and the loop goes on
                                        // with the next line.
                                        X = "!" + ex?.Message;
                                        // Only the first failure is kept aside. Later failures
                                        // still overwrite X but leave commandFailure unchanged.
                                        if (null == commandFailure) commandFailure = X;
                                        }

                                    // A command cut short by cancellation with no message of its
                                    // own is reported with the same g[48] text as a cancelled
                                    // loop.
                                    if (
                                        (cts.IsCancellationRequested) &&
                                        String.IsNullOrEmpty(X))
                                        X = aeCore.g[48];

                                    // Aeq3w7k9b runs after every g[151] command, whether it
                                    // succeeded, failed or was cancelled.
                                    Aeq3w7k9b();
                                    }
                                else
                                if (ᴁCommand.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                    {
                                    // FUNCTION lines call Aeq3w7k9b first and never change X, so
                                    // the result of the preceding command stands.
                                    Aeq3w7k9b();

                                    // The prefix match ignores case and is 9 characters long, so
                                    // "function Totals" yields the name "Totals".
                                    string functionName = ᴁCommand.Substring("FUNCTION ".Length);
                                    

                                    // The name is only passed to AevQbV.AeJ7b5g8b behind the
                                    // g[525] text; no command is run for it.
                                    AevQbV.AeJ7b5g8b(aeCore.g[525] + functionName);
                                    }
                                else
                                    {
                                    // A line matching none of the prefixes sets the g[526] result
                                    // and ends the loop, so later lines never run. Because X is
                                    // then non-empty, the first-failure fallback below does not
                                    // replace it.
                                    X = aeCore.g[526];
                                    
                                    break;
                                    }
                                }
                            }
                        

                        // Example: command A fails with "!x" and command B then returns null, so X
                        // is empty and "!x" is returned. If B returned "!y" instead, "!y" would be
                        // returned because X is non-empty.
                        if (String.IsNullOrEmpty (X) && null != commandFailure)
                            X = commandFailure;

                        // A non-empty result triggers one more Aeq3w7k9b call. Only a run that
                        // ends with an empty result increments Aeyjw.
                        if (false == String.IsNullOrEmpty (X))
                            {
                            Aeq3w7k9b();
                            }
                        else
                            ++Aeyjw;
                        }
                    }
                

                // If X came from AevQbV.Aejbyq on entry, it is returned here untouched.
                return X;
                }



            // Execute a single command
            private async Task<string?> AeQygV(string ᴁCommand, bool ᴁIsJS8, System.Threading.CancellationTokenSource cts)
                { if (cts.IsCancellationRequested) return null;

            // Every command waits 50 ms before dispatch, so n commands take at least n × 50 ms.
            // The cancellation check above happens before this delay, not after it.
            await Task.Delay(50);
                string? X = null;
                

                // The command is recorded in AejZwy before dispatch, so it is recorded even when
                // it later fails or proves unknown.
                AejZwy.Add(ᴁCommand);
                

                // The three cuts run in turn on the already shortened text, so commandName ends as
                // the text before the earliest '.', ',' or ' '. For example, "a b.c" becomes "a b"
                // after the '.' cut and then "a" after the ' ' cut.
                string commandName = ᴁCommand;
                if (commandName.Contains ('.'))  commandName = commandName.Substring (0, commandName.IndexOf ('.'));
                if (commandName.Contains(','))   commandName = commandName.Substring (0, commandName.IndexOf (','));
                if (commandName.Contains(' '))   commandName = commandName.Substring (0, commandName.IndexOf (' '));

                // AevQbV.Aejbyq is checked again for each command. When it is set, its text
                // becomes the result and nothing is dispatched.
                if (false == String.IsNullOrEmpty (AevQbV.Aejbyq))
                    X = AevQbV.Aejbyq;
                else
                if (
                    ᴁIsJS8 &&
                    false == Ae1qK7yZ.Contains(commandName)
                    )
                    {
                    // With ᴁIsJS8 true, only names listed in Ae1qK7yZ are handled in this method;
                    // every other name sends the full command text to AeQZJB. The branch below
                    // does the same for the other mode, using AeQk1yQ.
                    X = await AeQZJB (ᴁIsJS8, ᴁCommand, cts);
                    if (
                        (cts.IsCancellationRequested) &&
                        String.IsNullOrEmpty(X))
                        X = aeCore.g[48];
                    }
                else
                if (
                    (false == ᴁIsJS8) &&
                    false == AeQk1yQ.Contains (commandName)
                    )
                    {
                    X = await AeQZJB (ᴁIsJS8, ᴁCommand, cts);
                    if (
                        (cts.IsCancellationRequested) &&
                        String.IsNullOrEmpty(X))
                        X = aeCore.g[48];
                    }
                else
                if (commandName.Equals(aeCore.g[527], StringComparison.OrdinalIgnoreCase))
                    {
                    // The names g[527] to g[534] are matched in both modes, ignoring case. Only
                    // the g[527] branch maps an empty result under cancellation to g[48].
                    X = await Aeqjy6b (ᴁIsJS8, cts);
                    if (
                        (cts.IsCancellationRequested) &&
                        String.IsNullOrEmpty(X))
                        X = aeCore.g[48];
                    }
                else
                if (commandName.Equals(aeCore.g[528], StringComparison.OrdinalIgnoreCase))
                    {
                    // The handlers for g[528] to g[533] each receive the full command text and
                    // true; their results are returned as they are.
                    X = await AexK4gx (ᴁCommand, true, cts);
                    }
                else
                if (commandName.Equals(aeCore.g[529], StringComparison.OrdinalIgnoreCase))
                    {
                    X = await AeJGB3k (ᴁCommand, true, cts);
                    }
                else
                if (commandName.Equals(aeCore.g[530], StringComparison.OrdinalIgnoreCase))
                    {
                    X = await AexJz0y (ᴁCommand, true, cts);
                    }
                else
                if (commandName.Equals(aeCore.g[531], StringComparison.OrdinalIgnoreCase))
                    {
                    X = await Ae3x4wJy (ᴁCommand, true, cts);
                    }
                else
                    if (commandName.Equals(aeCore.g[532], StringComparison.OrdinalIgnoreCase))
                    {
                    X = await Ae6k8qYK (ᴁCommand, true, cts);
                    }
                else
                        if (commandName.Equals(aeCore.g[533], StringComparison.OrdinalIgnoreCase))
                    {
                    X = await Ae2qkkv (ᴁCommand, true, cts);
                    }
                else
                        if (commandName.Equals(aeCore.g[534], StringComparison.OrdinalIgnoreCase))
                    {
                    // AeQqX3v gets no command text and reads its inputs itself through AeXW2bZ.
                    X = await AeQqX3v (ᴁIsJS8, cts);
                    }

                #region JS8Only
                else
                if (ᴁIsJS8)
                    {
                    // Names g[535] to g[565] reach these handlers only when ᴁIsJS8 is true. A
                    // g[539] command is accepted as a success without running anything.
                    if (commandName.Equals(aeCore.g[535], StringComparison.OrdinalIgnoreCase))
                        X = await Ae6jV5x0x (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[536], StringComparison.OrdinalIgnoreCase))
                        X = await Ae9x2jzb (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[537], StringComparison.OrdinalIgnoreCase))
                        X = await Ae1jvX1k (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[538], StringComparison.OrdinalIgnoreCase))
                        X = await AeJ5gBb (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[539], StringComparison.OrdinalIgnoreCase))
                        X = null;
                    else if (commandName.Equals(aeCore.g[540], StringComparison.OrdinalIgnoreCase))
                        X = await Ae3jG1b3y (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[541], StringComparison.OrdinalIgnoreCase))
                        X = await AeJ8gbW (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[542], StringComparison.OrdinalIgnoreCase))
                        X = await Aejx5k2z (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[543], StringComparison.OrdinalIgnoreCase))
                        X = await AeJgBG (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[544], StringComparison.OrdinalIgnoreCase))
                        X = await AeXkgQ (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[545], StringComparison.OrdinalIgnoreCase))
                        X = await Aexw8jv (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[546], StringComparison.OrdinalIgnoreCase))
                        X = await Ae8xj0zw (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[547], StringComparison.OrdinalIgnoreCase))
                        X = await Aex7k0gJ (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[548], StringComparison.OrdinalIgnoreCase))
                        X = await Ae8x6wJb (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[549], StringComparison.OrdinalIgnoreCase))
                        X = await Ae5q2kK6k (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[550], StringComparison.OrdinalIgnoreCase))
                        X = await AeqGwz (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[551], StringComparison.OrdinalIgnoreCase))
                        X = await AeqY8wW (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[552], StringComparison.OrdinalIgnoreCase))
                        X = await Ae9jgYz (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[553], StringComparison.OrdinalIgnoreCase))
                        X = await AeQ2jYV (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[554], StringComparison.OrdinalIgnoreCase))
                        X = await Aeqyw5g (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[555], StringComparison.OrdinalIgnoreCase))
                        X = await Ae5qV5gZ (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[556], StringComparison.OrdinalIgnoreCase))
                        X = await Ae2jVxv (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[557], StringComparison.OrdinalIgnoreCase))
                        X = await Ae8xKgk (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[558], StringComparison.OrdinalIgnoreCase))
                        X = await Aej0yK9w (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[559], StringComparison.OrdinalIgnoreCase))
                        X = await Aejv6xb (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[560], StringComparison.OrdinalIgnoreCase))
                        X = await AeXK7gV (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[561], StringComparison.OrdinalIgnoreCase))
                        X = await Aejv4xy (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[562], StringComparison.OrdinalIgnoreCase))
                        X = await AejgyQ (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[563], StringComparison.OrdinalIgnoreCase))
                        X = await AeXj2z4g (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[564], StringComparison.OrdinalIgnoreCase))
                        X = await AeJXk7q (ᴁCommand, cts);
                    else if (commandName.Equals(aeCore.g[565], StringComparison.OrdinalIgnoreCase))
                        X = await AegGQ (ᴁCommand, cts);
                    else
                        {
                        // A name that passed the Ae1qK7yZ check but matches none of the branches
                        // above gets the g[566] result.
                        X = aeCore.g[566];
                        
                        }
                    // This cancellation mapping covers every handler in the ᴁIsJS8-only group.
                    if (
                        (cts.IsCancellationRequested) &&
                        String.IsNullOrEmpty(X))
                        X = aeCore.g[48];
                    }
                #endregion JS8Only
                else
                    {
                    // When ᴁIsJS8 is false, a name in AeQk1yQ that matches none of g[527] to
                    // g[534] gets the g[567] result.
                    X = aeCore.g[567];
                    }
                

                // Only a successful (empty) result writes the trace, and the trace relies on the
                // current table entry existing.
                if (String.IsNullOrEmpty(X))
                    {
                    /* Trace the size of the current table */
                    aeTable table = AeKXw1b["ᴁ Current Table"];
                    // In Ae9x2jzb, AekXg1x is used as the row count and Ae3j9bbx holds one entry
                    // per column. A table with 10 rows and 3 columns therefore traces as the
                    // g[568] text followed by "10/3".
                    aeCore.AevQbV.AeJ7b5g8b(aeCore.g[568] + table.AekXg1x.ToString() + /*tab*/ "/" + table.Ae3j9bbx.Count.ToString());
                    }

                return X;
                }



            /// <summary>
            /// Reads a table name, a key spec and a second command through AeXW2bZ and hands the
            /// current table to Ae0j7bb4y. With only a name it calls Aex9kvv; with a name and a
            /// second command it calls Aex87xqw with the parsed keys; any other mix yields the
            /// g[576] result.
            /// </summary>
            private async Task <string?> Ae6jV5x0x (string ᴁCommand, System.Threading.CancellationTokenSource cts)
                {
                if (cts.IsCancellationRequested)
                {
                    // Unlike AeQygV, which returns null when cancelled on entry, this method
                    // returns the g[48] text.
                    return aeCore.g[48];
                }

                // Aevg is cleared before any parameter is read, so it is false even when the
                // method ends with g[576].
                Aevg = false;

                string? tableName = null;
                string? keySpec = null;
                string? command2 = null;

                if (false == AeKXw1b.ContainsKey("ᴁ Current Table")) AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
                
                // The table name goes through AeVyV as a whole. The key spec below is first split,
                // and then each part goes through AeVyV separately.
                tableName = await AeVyV(AeXW2bZ(aeCore.g[573]), cts);

                keySpec = AeXW2bZ(aeCore.g[574]);

                string innerKey = "";
                string outerKey = "";

                // The two-key form needs both a ':' and a trailing ')'.
                int colonIndex = keySpec.IndexOf(':');

                if (
                    -1 != colonIndex &&
                    keySpec.EndsWith(")", StringComparison.Ordinal)
                    )
                    {
                    outerKey  = keySpec.Substring (                0, keySpec.IndexOf(':'));
                    // Example: for "[id]:[code])", with length 12, outerKey is "[id]" (before the
                    // first ':'). innerKey is Substring(5, 12 - 1 - 5 = 6), which is "[code]",
                    // dropping the final ')'.
                    innerKey  = keySpec.Substring (keySpec.LastIndexOf(':') + 1, keySpec.Length - 1 - (keySpec.LastIndexOf(':') + 1));
                    }
                else
                    {
                    // Without that form, the whole spec becomes the outer key and the inner key
                    // stays "".
                    outerKey = keySpec;
                    }

                // Trim removes every leading and trailing bracket, so "[id]" becomes "id" and
                // "[[a]]" becomes "a", while brackets inside the text are kept.
                outerKey = outerKey.Trim(new char[] { '[', ']' });
                innerKey = innerKey.Trim(new char[] { '[', ']' });

                outerKey = await AeVyV(outerKey, cts);
                // The inner key goes through AeVyV even when it is "".
                innerKey = await AeVyV(innerKey, cts);

                command2 = AeXW2bZ (aeCore.g[575]);

                // The first branch needs both the key spec and the second command to be empty. A
                // key spec given without a second command falls through to g[576]. In the second
                // branch tableName serves only as a presence check and is not passed on.
                if (false == String.IsNullOrEmpty(tableName) &&
                    String.IsNullOrEmpty(keySpec) &&
                    String.IsNullOrEmpty(command2))
                    return Ae0j7bb4y.Aex9kvv(tableName, (AeKXw1b["ᴁ Current Table"]));
                else if (false == String.IsNullOrEmpty(tableName) &&
                    false == String.IsNullOrEmpty(command2))
                    return Ae0j7bb4y.Aex87xqw(outerKey, innerKey, AeKXw1b["ᴁ Current Table"], command2);
                else
                    return aeCore.g[576];
                }






            // Append the rows of another table to the current table, matching columns by name and type
            private async Task<string?> Ae9x2jzb (string ᴁCommand, System.Threading.CancellationTokenSource cts)
                { if (cts.IsCancellationRequested) return aeCore.g[48];
                if (false == AeKXw1b.ContainsKey("ᴁ Current Table")) AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
                // The same AeXW2bZ and AeVyV steps apply to both the name and the source.
                string tableName = AeXW2bZ (aeCore.g[631]);
                tableName = await AeVyV (tableName, cts);

                // The source is read with the same g[632] key that AeQqX3v uses.
                string source = AeXW2bZ (aeCore.g[632]);
                source = await AeVyV (source, cts);

                // A non-empty source wins over tableName: it is loaded through Ae0j7bb4y.AeQZ0jz
                // and the name is ignored. Otherwise the name is looked up in AeKXw1b, and an
                // unknown name leaves other null.
                aeTable? other = null;
                if ( false == String.IsNullOrEmpty(source))
                    other = await Ae0j7bb4y.AeQZ0jz(source, cts);
                else if (false == String.IsNullOrEmpty(tableName))
                                AeKXw1b.TryGetValue(tableName, out other);

                if (cts.IsCancellationRequested)
                    return aeCore.g[48];

                // With no other table the method returns null, the success result, and the current
                // table stays as it was.
                if (other == null)
                    return null;

                aeTable current = AeKXw1b ["ᴁ Current Table"];
                // Merged columns go into this new table, which replaces the current one only at
                // the end, so returning on cancellation in either loop leaves the current table
                // untouched.
                aeTable frame = new aeTable(this);
                    
                // Example: a current table of 3 rows with string column A and number column B, and
                // another of 2 rows with string column A and date column C, give 5 rows. A takes
                // rows 0–2 from current and rows 3–4 from other. B keeps null in rows 3–4. C is
                // added by the second loop with null in rows 0–2.
                int totalRows = current.AekXg1x + other.AekXg1x;



                int currentColumns = current.Ae3j9bbx.Count;
                int otherColumns = other.Ae3j9bbx.Count;

                int currentRows = current.AekXg1x;
                int otherRows = other.AekXg1x;



                // The first loop walks current columns by index 0 to Count-1 and keeps their order
                // in the frame. Columns found only in the other table are appended after them by
                // the second loop.
                for (int column = 0; column < currentColumns; ++column)
                    {
                    if (cts.IsCancellationRequested)
                        return null;
                    // Type codes follow the accessors used below: 1 is a string column read with
                    // Aex4jKy, 2 a double? column read with Ae6jvbz, 3 a DateTime? column read
                    // with Aex9jk7j, and 0 a column with no values, added by name with AeXQK6k.
                    int columnType = current.Aex4jKZ(column);
                    string columnName = current.Ae7kjqQ(column);
                    if (columnType == 1)
                        {
                            string[] currentStrings = current.Aex4jKy(column);
                            string[] mergedStrings = new string[totalRows];
                            for (int row = 0; row < currentRows; ++row)
                                mergedStrings[row] = currentStrings[row];

                        // Each other column with the same name and the same type is copied into
                        // rows currentRows to totalRows-1. When several match, the last one
                        // enumerated wins; when none matches, those rows stay null.
                        foreach (int otherColumn in other.Ae3j9bbx.Keys)
                            {
                            if (columnName == other.Ae7kjqQ(otherColumn) &&
                                1 == other.Aex4jKZ(otherColumn)
                                )
                                {
                                string[] otherStrings = other.Aex4jKy(otherColumn);
                                for (int row = 0; row < otherRows; ++row)
                                    mergedStrings[row + currentRows] = otherStrings[row];
                                }
                            }

                        frame.addColumn(mergedStrings, columnName);

                        continue;
                        }

                    // The number case follows the string case above, with double? arrays in place
                    // of strings.
                    if (columnType == 2)
                        {
                        System.Nullable<double> [] currentNumbers = current.Ae6jvbz(column);
                        System.Nullable<double> [] mergedNumbers = new System.Nullable<double>[totalRows];
                        for (int row = 0; row < currentRows; ++row)
                            mergedNumbers[row] = currentNumbers[row];
                        foreach (int otherColumn in other.Ae3j9bbx.Keys)
                            {
                                if (columnName == other.Ae7kjqQ(otherColumn) &&
                                    2 == other.Aex4jKZ(otherColumn)
                                        )
                                {
                                System.Nullable<double> [] otherNumbers = other.Ae6jvbz(otherColumn);
                                for (int row = 0; row < otherRows; ++row)
                                    mergedNumbers[row + currentRows] = otherNumbers[row];
                                }
                            }
                        frame.addColumn(mergedNumbers, columnName);
                        continue;
                        }
                                                
                    // The date case does the same with DateTime? arrays.
                    if (columnType == 3)
                        {
                        System.Nullable<DateTime>[] currentDates = current.Aex9jk7j(column);
                        System.Nullable<DateTime>[] mergedDates = new System.Nullable<DateTime>[totalRows];
                        for (int row = 0; row < currentRows; ++row)
                            mergedDates[row] = currentDates[row];
                        foreach (int otherColumn in other.Ae3j9bbx.Keys)
                            {
                                if (columnName == other.Ae7kjqQ(otherColumn) &&
                                    3 == other.Aex4jKZ(otherColumn)
                                        )
                                {
                                System.Nullable<DateTime>[] otherDates = other.Aex9jk7j(otherColumn);
                                for (int row = 0; row < otherRows; ++row)
                                    mergedDates[row + currentRows] = otherDates[row];
                                }
                            }
                        frame.addColumn(mergedDates, columnName);
                        continue;
                        }
                        
                    // A type-0 current column takes the type of each same-named other column of
                    // type 1, 2 or 3, with its first currentRows slots null. With no such column
                    // it is added without values; with several, one column is added per match.
                    if (columnType == 0)
                        {
                            // Comparing the column count before and after the loop tells whether
                            // any typed column was added for this name.
                            int columnsBefore = frame.Ae3j9bbx.Count;
                            foreach (int otherColumn in other.Ae3j9bbx.Keys)
                            {
                            if (columnName == other.Ae7kjqQ(otherColumn))
                                {
                                if (1 == other.Aex4jKZ(otherColumn))
                                    {
                                    string[] mergedStrings = new string[totalRows];
                                    string[] otherStrings = other.Aex4jKy(otherColumn);
                                    for (int row = 0; row < otherRows; ++row)
                                        mergedStrings[row + currentRows] = otherStrings[row];
                                        frame.addColumn(mergedStrings, columnName);
                                    }
                                else if (2 == other.Aex4jKZ(otherColumn))
                                    {
                                    System.Nullable<double>[] mergedNumbers = new System.Nullable<double>[totalRows];
                                    System.Nullable<double>[] otherNumbers = other.Ae6jvbz(otherColumn);
                                    for (int row = 0; row < otherRows; ++row)
                                        mergedNumbers[row + currentRows] = otherNumbers[row];
                                    frame.addColumn(mergedNumbers, columnName);
                                    }
                                else if (3 == other.Aex4jKZ(otherColumn))
                                    {
                                    System.Nullable<DateTime>[] mergedDates = new System.Nullable<DateTime>[totalRows];
                                    System.Nullable<DateTime>[] otherDates = other.Aex9jk7j(otherColumn);
                                    for (int row = 0; row < otherRows; ++row)
                                        mergedDates[row + currentRows] = otherDates[row];
                                    frame.addColumn(mergedDates, columnName);
                                    }
                                }
                            }
                            if (frame.Ae3j9bbx.Count == columnsBefore)
                                frame.AeXQK6k(columnName);
                        continue;
                        }
                    }



                // The second loop adds only those other columns that the first loop did not take
                // in.
                for (int column = 0; column < otherColumns; ++column)
                    {
                    if (cts.IsCancellationRequested)
                        return aeCore.g[48];

                    int columnType = other.Aex4jKZ(column);
                    string columnName = other.Ae7kjqQ(column);
                    if (columnType == 1)
                        {
                        bool found = false;

                        foreach (int currentColumn in current.Ae3j9bbx.Keys)
                            {
                            // A same-name column of a different type does not count as a match. A
                            // current string column A and another table's number column A
                            // therefore produce two columns named A.
                            if (
                                current.Ae7kjqQ(currentColumn) == columnName &&
                                (
                                current.Aex4jKZ(currentColumn) == 1 ||
                                current.Aex4jKZ(currentColumn) == 0
                                )
                               )
                                {
                                found = true;
                                break;
                                }
                            }

                        if (found)
                            continue;

                        // Rows 0 to currentRows-1 stay null because the current table had no
                        // matching column to fill them.
                        string[] mergedStrings = new string[totalRows];
                        string[] otherStrings = other.Aex4jKy(column);
                        for (int row = 0; row < otherRows; ++row)
                            mergedStrings[row + currentRows] = otherStrings[row];
                        frame.addColumn(mergedStrings, columnName);
                        }
                    else if (columnType == 2)
                        {
                        bool found = false;

                        foreach (int currentColumn in current.Ae3j9bbx.Keys)
                            {
                            if (
                                current.Ae7kjqQ(currentColumn) == columnName &&
                                (
                                current.Aex4jKZ(currentColumn) == 2 ||
                                current.Aex4jKZ(currentColumn) == 0
                                )
                               )
                                {
                                found = true;
                                break;
                                }
                            }

                        if (found)
                            continue;

                        System.Nullable<double>[] mergedNumbers = new System.Nullable<double>[totalRows];
                        System.Nullable<double>[] otherNumbers = other.Ae6jvbz(column);
                        for (int row = 0; row < otherRows; ++row)
                            mergedNumbers[row + currentRows] = otherNumbers[row];
                        frame.addColumn(mergedNumbers, columnName);
                        }
                    else if (columnType == 3)
                        {
                        bool found = false;

                        foreach (int currentColumn in current.Ae3j9bbx.Keys)
                            {
                            if (
                                current.Ae7kjqQ(currentColumn) == columnName &&
                                (
                                current.Aex4jKZ(currentColumn) == 3 ||
                                current.Aex4jKZ(currentColumn) == 0
                                )
                               )
                                {
                                found = true;
                                break;
                                }
                            }

                        if (found)
                            continue;

                        System.Nullable<DateTime>[] mergedDates = new System.Nullable<DateTime>[totalRows];
                        System.Nullable<DateTime>[] otherDates = other.Aex9jk7j(column);
                        for (int row = 0; row < otherRows; ++row)
                            mergedDates[row + currentRows] = otherDates[row];
                        frame.addColumn(mergedDates, columnName);
                        }
                    else if (columnType == 0)
                        {
                        // An untyped column of the other table is added by name only when the
                        // current table has no column of that name, whatever its type.
                        bool found = false;

                        foreach (int currentColumn in current.Ae3j9bbx.Keys)
                            {
                            if (
                                current.Ae7kjqQ(currentColumn) == columnName)
                                {
                                found = true;
                                break;
                                }
                            }

                        if (found)
                            continue;

                        frame.AeXQK6k(columnName);
                        }
                    }

                // The merged table replaces the current entry, so later commands in the same run
                // work on it.
                AeKXw1b["ᴁ Current Table"] = frame;
                return null;
                }


                /// <summary>
                /// Passes the source, a mode, two flags and the current table to Ae0j7bb4y.AeQKq3j
                /// and returns that call's result as it is. The mode comes from the g[344]
                /// parameter and falls back to g[343]; the flags are read with AeQq8v2x.
                /// </summary>
                private async Task<string?> AeQqX3v (bool ᴁIsJS8, System.Threading.CancellationTokenSource cts)
                {
                if (cts.IsCancellationRequested) return aeCore.g[48];

                // The entry is added if missing so that the table passed below is never absent.
                if (false == AeKXw1b.ContainsKey("ᴁ Current Table")) AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
                aeTable table = AeKXw1b ["ᴁ Current Table"];

                string source = AeXW2bZ(aeCore.g[632]);
                source = await AeVyV (source, cts);
                // A missing source ends the call with the g[633] result before any other parameter
                // is read.
                if (String.IsNullOrEmpty(source))
                    return aeCore.g[633];

                string mode = AeXW2bZ(aeCore.g[344]);
                if (String.IsNullOrEmpty(mode))
                    mode = aeCore.g[343];

                bool isStringLike = AeQq8v2x(aeCore.g[634]);
                bool noExtract = AeQq8v2x(aeCore.g[635]);

                // The table passed is the one current at this moment; a later swap by Ae9x2jzb
                // does not affect this call.
                string? result = await Ae0j7bb4y.AeQKq3j(source, mode, isStringLike, noExtract, table, cts);
                return result;
                }
        }
	}
