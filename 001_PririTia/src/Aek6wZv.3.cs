/*
 * Runs a list of script lines against a shared set of named tables held in Aek3x1gV, where the
 * entry "ᴁ Current Table" is the working table. Aeqqkb walks the lines and sends prefixed command
 * lines to ExecuteCommandAsync, which cuts a keyword out of each command and picks a handler for
 * it. AppendTableAsync and MergeTableAsync are two of those handlers; both read their options
 * through Aex5w1b7y and Ae5vYY, then replace the current table or pass it on. A non-empty
 * Ae1v5qyK.Aejb9wy short-circuits both Aeqqkb and ExecuteCommandAsync. Each step checks the shared
 * CancellationTokenSource and usually answers aeCore.g[48] once it is set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia 
{
	public partial class Aek6wZv
	{
		/// <summary>
		/// Returns null when already cancelled, Ae1v5qyK.Aejb9wy when that is non-empty (no line
		/// runs then), and aeCore.g[48] for a null or empty list. Otherwise it returns the result
		/// left by the last line that set one; an empty final result increments AeyX3z, and a
		/// non-empty one triggers AeQWB5k.
		/// </summary>
		internal async Task<string?> Aeqqkb(List<string>? commands, bool fullMode, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) 
				return null;

			// Any non-empty value here is treated as a pending result, so the whole list is
			// skipped and this value is returned unchanged.
			string? result = Ae1v5qyK.Aejb9wy;

			if (string.IsNullOrEmpty(result))
			{
			    if (commands == null || commands.Count == 0) 
			    {
			        result = aeCore.g[48]; 
			    }
			    else
			    {
				    // ExecuteCommandAsync indexes "ᴁ Current Table" without checking, so the entry
				    // must exist before the first command runs.
				    if (!Aek3x1gV.ContainsKey("ᴁ Current Table"))
				    	Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));

				    // The first exception is kept aside and restored after the loop if the last
				    // result is empty.
				    string commandFailure = null;
				    // result is not reset per line, so a FUNCTION line or an empty line keeps the
				    // previous result, while each later command line overwrites it. For lines A
				    // (returns "x") then B (returns null), the loop ends with null.
				    foreach (var line in commands)
				    {
				        // Cancellation between lines calls AeQWB5k, forces aeCore.g[48] and
				        // abandons the remaining lines.
				        if (cts.IsCancellationRequested)
				        {
				            AeQWB5k();
				            result = aeCore.g[48];
				            break;
				        }

				        if (!string.IsNullOrEmpty(line))
				        {
				            // Prefixes are matched case-insensitively and stripped before the rest
				            // of the line is handed on; the aeCore.g[173] prefix goes
				            // synchronously to Ae2vW8g8b.
				            if (line.StartsWith(aeCore.g[173], StringComparison.OrdinalIgnoreCase))
				                result = Ae2vW8g8b(line.Substring(aeCore.g[173].Length));
				            else if (line.StartsWith(aeCore.g[151], StringComparison.OrdinalIgnoreCase))
				            {
				            	// The command runs on the thread pool and is awaited, so an
				            	// exception thrown inside ExecuteCommandAsync surfaces here and
				            	// becomes "!" followed by its message. Only the first such text is
				            	// remembered in commandFailure.
				            	string command = line.Substring(aeCore.g[151].Length);
				                try { result = await Task.Run(async () => await ExecuteCommandAsync(command, fullMode, cts)); }
				                catch (Exception ex) { result = "!" + ex?.Message; commandFailure ??= result; }
				                // A cancelled command that produced no text is reported as
				                // aeCore.g[48] rather than as an empty result.
				                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) 
				                    result = aeCore.g[48]; 
				                AeQWB5k();
				            }
				            else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
				            {
				                // The function name is whatever follows "FUNCTION "; it is
				                // prefixed with aeCore.g[521] and passed to Ae1v5qyK.Ae4jy5qj,
				                // while result stays as it was.
				                AeQWB5k();
				                string functionName = line.Substring("FUNCTION ".Length);
				                Ae1v5qyK.Ae4jy5qj(aeCore.g[521] + functionName);
				            }
				            else
				            {
				                // Any other non-empty line ends the run with aeCore.g[522], and
				                // later lines are never looked at.
				                result = aeCore.g[522];
				                break;
				            }
				        }
				    }
				    // For a command that throws followed by one that returns empty, the loop ends
				    // empty and the first exception text becomes the result.
				    if (string.IsNullOrEmpty(result) && commandFailure != null)
				        result = commandFailure;

				    // Because a restored failure is non-empty, it also leads to AeQWB5k instead of
				    // incrementing AeyX3z.
				    if (string.IsNullOrEmpty(result))
				    	AeyX3z++;
				    else
				        AeQWB5k();
				}
			}

			return result;
		}
		
		
		/// <summary>
		/// Returns null if already cancelled; otherwise it waits 50 ms, records the command in
		/// Ae0jqzw and dispatches on a keyword. Any empty result makes it write the current table's
		/// sizes through aeCore.Ae1v5qyK.Ae4jy5qj.
		/// </summary>
		private async Task<string?> ExecuteCommandAsync(string command, bool fullMode, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) 
				return null;

			await Task.Delay(50);
				                                    
		    string? result = null;
		    
		    // The command is recorded before dispatch, so it is in Ae0jqzw even when its handler
		    // fails or throws.
		    Ae0jqzw!.Add(command);
		    // The keyword is cut at the first '.', then at the first ',' of what remains, then at
		    // the first space. For "ab,c.d e" the dot gives "ab,c" and the comma gives "ab".
		    string keyword = command;
		    if (keyword.Contains('.'))
		    	keyword = keyword.Substring(0, keyword.IndexOf('.'));
		    if (keyword.Contains(','))
		    	keyword = keyword.Substring(0, keyword.IndexOf(','));
		    if (keyword.Contains(' '))
		    	keyword = keyword.Substring(0, keyword.IndexOf(' '));
		    
		    // A pending value in Ae1v5qyK.Aejb9wy is returned before any handler runs.
		    if (!string.IsNullOrEmpty(Ae1v5qyK.Aejb9wy))
		        result = Ae1v5qyK.Aejb9wy;
		    else if (fullMode && !AeQKWj!.Contains(keyword))
		    {
		        // This branch is reached in full mode when the keyword is not in AeQKWj; such
		        // keywords go to Aeq5z4x4q with the whole command. As a result, a keyword tested
		        // below is only reached if it is listed in the set for the current mode.
		        result = await Aeq5z4x4q(fullMode, command, cts);
				if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) 
					result = aeCore.g[48]; 
		    }
		    else if (!fullMode && !AeQ2kWx.Contains(keyword))
		    {
		        // Same as the full-mode branch, but the set checked is AeQ2kWx.
		        result = await Aeq5z4x4q(fullMode, command, cts);
				if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) 
					result = aeCore.g[48]; 
		    }
		    else if (keyword.Equals(aeCore.g[523], StringComparison.OrdinalIgnoreCase))
		    {
		        // The keywords aeCore.g[523] to aeCore.g[530] are matched case-insensitively in
		        // either mode; the handlers for aeCore.g[524] to aeCore.g[529] all receive the
		        // full command and true.
		        result = await Ae5q0jwk(fullMode, cts);
				if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) 
					result = aeCore.g[48]; 
		    }
		    else if (keyword.Equals(aeCore.g[524], StringComparison.OrdinalIgnoreCase))
		        result = await Ae1xvZ3k(command, true, cts);
		    else if (keyword.Equals(aeCore.g[525], StringComparison.OrdinalIgnoreCase))
		        result = await AejGYW(command, true, cts);
		    else if (keyword.Equals(aeCore.g[526], StringComparison.OrdinalIgnoreCase))
		        result = await AeXjqW(command, true, cts);
		    else if (keyword.Equals(aeCore.g[527], StringComparison.OrdinalIgnoreCase))
		        result = await Aexwx2x(command, true, cts);
		    else if (keyword.Equals(aeCore.g[528], StringComparison.OrdinalIgnoreCase))
		        result = await AekqwY(command, true, cts);
		    else if (keyword.Equals(aeCore.g[529], StringComparison.OrdinalIgnoreCase))
		        result = await Aeq6kvy(command, true, cts);
		    else if (keyword.Equals(aeCore.g[530], StringComparison.OrdinalIgnoreCase))
		        result = await MergeTableAsync(fullMode, cts);
		    else if (fullMode)
		    {
		        // These keywords are handled only in full mode. aeCore.g[535] is accepted and does
		        // nothing, and an unmatched keyword yields aeCore.g[561]; outside full mode the
		        // same keyword falls through to aeCore.g[562].
		        if (keyword.Equals(aeCore.g[531], StringComparison.OrdinalIgnoreCase))
		            result = await Ae7jv2vb(command, cts);
		        else if (keyword.Equals(aeCore.g[532], StringComparison.OrdinalIgnoreCase))
		            result = await AppendTableAsync(command, cts);
		        else if (keyword.Equals(aeCore.g[533], StringComparison.OrdinalIgnoreCase))
		            result = await AeJ5v9v2y(command, cts);
		        else if (keyword.Equals(aeCore.g[534], StringComparison.OrdinalIgnoreCase))
		            result = await AejGwZ(command, cts);
		        else if (keyword.Equals(aeCore.g[535], StringComparison.OrdinalIgnoreCase))
		            result = null;
		        else if (keyword.Equals(aeCore.g[536], StringComparison.OrdinalIgnoreCase))
		            result = await AeJGw9q(command, cts);
		        else if (keyword.Equals(aeCore.g[537], StringComparison.OrdinalIgnoreCase))
		            result = await Ae2jg9wJ(command, cts);
		        else if (keyword.Equals(aeCore.g[538], StringComparison.OrdinalIgnoreCase))
		            result = await Aej6x6bQ(command, cts);
		        else if (keyword.Equals(aeCore.g[539], StringComparison.OrdinalIgnoreCase))
		            result = await Aej7gWx(command, cts);
		        else if (keyword.Equals(aeCore.g[540], StringComparison.OrdinalIgnoreCase))
		            result = await AexVZ7j(command, cts);
		        else if (keyword.Equals(aeCore.g[541], StringComparison.OrdinalIgnoreCase))
		            result = await Aex2wXQ(command, cts);
		        else if (keyword.Equals(aeCore.g[542], StringComparison.OrdinalIgnoreCase))
		            result = await AeXj4qg(command, cts);
		        else if (keyword.Equals(aeCore.g[543], StringComparison.OrdinalIgnoreCase))
		            result = await AeXVzX(command, cts);
		        else if (keyword.Equals(aeCore.g[544], StringComparison.OrdinalIgnoreCase))
		            result = await Ae9xWXj(command, cts);
		        else if (keyword.Equals(aeCore.g[545], StringComparison.OrdinalIgnoreCase))
		            result = await AeQK1v6b(command, cts);
		        else if (keyword.Equals(aeCore.g[546], StringComparison.OrdinalIgnoreCase))
		            result = await Ae6qGG9b(command, cts);
		        else if (keyword.Equals(aeCore.g[547], StringComparison.OrdinalIgnoreCase))
		            result = await Ae5q7w2z4v(command, cts);
		        else if (keyword.Equals(aeCore.g[548], StringComparison.OrdinalIgnoreCase))
		            result = await Aej4g0wK(command, cts);
		        else if (keyword.Equals(aeCore.g[549], StringComparison.OrdinalIgnoreCase))
		            result = await Ae7qJwX(command, cts);
		        else if (keyword.Equals(aeCore.g[550], StringComparison.OrdinalIgnoreCase))
		            result = await Ae7q0w7zb(command, cts);
		        else if (keyword.Equals(aeCore.g[551], StringComparison.OrdinalIgnoreCase))
		            result = await Aeq7bZ5k(command, cts);
		        else if (keyword.Equals(aeCore.g[552], StringComparison.OrdinalIgnoreCase))
		            result = await AexvZv(command, cts);
		        else if (keyword.Equals(aeCore.g[553], StringComparison.OrdinalIgnoreCase))
		            result = await AeJY7b0v(command, cts);
		        else if (keyword.Equals(aeCore.g[554], StringComparison.OrdinalIgnoreCase))
		            result = await AejV8v0w(command, cts);
		        else if (keyword.Equals(aeCore.g[528], StringComparison.OrdinalIgnoreCase))
		            result = await AekqwY(command, true, cts);
		        else if (keyword.Equals(aeCore.g[555], StringComparison.OrdinalIgnoreCase))
		            result = await AeXv2zb(command, cts);
		        else if (keyword.Equals(aeCore.g[556], StringComparison.OrdinalIgnoreCase))
		            result = await AeJVvG(command, cts);
		        else if (keyword.Equals(aeCore.g[557], StringComparison.OrdinalIgnoreCase))
		            result = await Ae8j0g3wv(command, cts);
		        else if (keyword.Equals(aeCore.g[558], StringComparison.OrdinalIgnoreCase))
		            result = await Ae5xjJz(command, cts);
		        else if (keyword.Equals(aeCore.g[559], StringComparison.OrdinalIgnoreCase))
		            result = await AejXbJ(command, cts);
		        else if (keyword.Equals(aeCore.g[560], StringComparison.OrdinalIgnoreCase))
		            result = await AeggK(command, cts);
		        else
		            result = aeCore.g[561];
		        
				// Only this branch and three earlier ones turn a cancelled empty result into
				// aeCore.g[48]; results of the other handlers pass through as they are.
				if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) 
					result = aeCore.g[48]; 
		    }
		    else
		        result = aeCore.g[562];
		        
		    // An empty result produces a status line from the current table's AeKk5zj and the
		    // count of Ae5jBY2g, for example aeCore.g[563] followed by "12/4" when these are 12
		    // and 4.
		    if (string.IsNullOrEmpty(result))
		    {
		        // The indexer throws KeyNotFoundException if the entry was never created; Aeqqkb
		        // creates it before any command runs.
		        aeTable table = Aek3x1gV!["ᴁ Current Table"];
		        aeCore.Ae1v5qyK!.Ae4jy5qj(aeCore.g[563] + table.AeKk5zj.ToString() + "/" + table.Ae5jBY2g!.Count.ToString());
		    }
		    
		    return result;
		}
		
		
		/// <summary>
		/// Appends the rows of another table below the current one and stores the result as a new
		/// table under "ᴁ Current Table". It returns aeCore.g[48] on cancellation before or after
		/// loading, and null both when no other table is found and on success.
		/// </summary>
		private async Task<string?> AppendTableAsync(string command, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) 
				return aeCore.g[48];
				
			if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) 
				Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));

			// Both options are read by key and then passed through Ae5vYY. A source loaded through
			// AejbWx.AeqZ8jV takes priority; the table name is used to look up an entry in
			// Aek3x1gV only when source is empty.
			string? tableName = Aex5w1b7y(aeCore.g[615]);
			tableName = await Ae5vYY(tableName, cts)!;
			
			
			string? source = Aex5w1b7y(aeCore.g[616]);
			source = await Ae5vYY(source, cts)!;
			
			aeTable? other = null;
			if (!string.IsNullOrEmpty(source))
			    other = await AejbWx.AeqZ8jV(source, cts);
			else if (!string.IsNullOrEmpty(tableName))
			    Aek3x1gV.TryGetValue(tableName, out other);
			    	
			if (cts.IsCancellationRequested) 
				return aeCore.g[48];
				
			// With nothing to append, the current table is left untouched and no error text is
			// returned.
			if (other == null) 
				return null;
				
			aeTable current = Aek3x1gV!["ᴁ Current Table"];
			aeTable combined = new(this);
			
			// Rows of the current table fill indices 0 to currentRows-1 and the other table's rows
			// follow. With 3 and 2 rows, totalRows is 5 and the other rows land at indices 3 and
			// 4.
			int totalRows = current!.AeKk5zj + other.AeKk5zj;
			int currentColumnCount = current.Ae5jBY2g!.Count;
			int otherColumnCount = other.Ae5jBY2g!.Count;
			
			int currentRows =  current.AeKk5zj;
			int otherRows =  other.AeKk5zj;
			    	
			// The first pass keeps every column of the current table in order, reading each by
			// position i from 0 to its column count minus one.
			for (int i = 0; i < currentColumnCount; i = i + 1) 
			{		
				if (cts.IsCancellationRequested) 
					return null;     
				    	    		
				int columnType = current.Ae1x1jv0x(i);
				string columnName = current.AeKJ2jk(i)!;
				
		        // Type 1 columns hold string values, type 2 nullable doubles and type 3 nullable
		        // DateTime values, as the arrays fetched for each show.
		        if (columnType == 1)
		        {
		            string[] values = current.Ae2xjBz(i)!;
		            string[] merged = new string [totalRows] ;
		            for (int j = 0; j < currentRows; j = j + 1)
		                merged[j] = values[j];
		            // Columns of the other table match only by exact, case-sensitive name and the
		            // same type. A same-named column of another type leaves rows from currentRows
		            // onward null, and if several columns match, the last one copied wins.
		            foreach (int k in other.Ae5jBY2g!.Keys) 
		            {
		                if (columnName == other.AeKJ2jk(k)) 
		                {
		                    if (other.Ae1x1jv0x(k) == 1) 
		                    {
		                        string[] otherValues = other.Ae2xjBz(k)!;
		                        for (int j = 0; j < otherRows; j = j + 1)
		                            merged[j + currentRows] = otherValues[j];
		                    }
		                }
		            }
		            combined.addColumn(merged, columnName);
		        }
		        else if (columnType == 2)
		        {
		            // Same merge as the string case, with null in any lower row that has no
		            // matching source.
		            double?[] values = current.Ae7jVw1x(i)!;
		            double?[] merged = new double?[totalRows];
		            
		            for (int j = 0; j < currentRows; j = j + 1)
		                merged[j] = values[j];
		            foreach (int k in other.Ae5jBY2g!.Keys) 
		            {
		                if (columnName == other.AeKJ2jk(k)) 
		                {
		                    if (other.Ae1x1jv0x(k) == 2) 
		                    {
		                        double?[] otherValues = other.Ae7jVw1x(k)!;
		                        for (int j = 0; j < otherRows; j = j + 1)
		                             merged[j + currentRows] = otherValues[j];
		                    }
		                }
		            }
		            combined.addColumn(merged , columnName);
		        }
		        else if (columnType == 3)
		        {
		            DateTime?[] values = current.Aex7j3vv(i)!;
		            DateTime?[] merged = new DateTime?[totalRows];
		                
		            for (int j = 0; j < currentRows; j = j + 1)
		                merged[j] = values[j];
		            foreach (int k in other.Ae5jBY2g!.Keys) 
		            {
		                if (columnName == other.AeKJ2jk(k)) 
		                {
		                    if (other.Ae1x1jv0x(k) == 3) 
		                    {
		                        DateTime?[] otherValues = other.Aex7j3vv(k)!;
		                        for (int j = 0; j < otherRows; j = j + 1)
		                             merged[j + currentRows] = otherValues[j];
		                    }
		                }
		            }
		            combined.addColumn(merged, columnName);
		        }
		        else if (columnType == 0) 
		        {
		            // A type 0 column has no current values to copy, so each same-named column of
		            // type 1, 2 or 3 in the other table is added with its values in the lower rows
		            // and nulls above. columnsBefore tells whether any column was added.
		            int columnsBefore = combined.Ae5jBY2g.Count;
		            foreach (int k in other.Ae5jBY2g!.Keys) 
		            {
		                if (columnName == other.AeKJ2jk(k))
		                {
		                    
		                    if (other.Ae1x1jv0x(k) == 1) 
		                    {
		                        string[] merged = new string[totalRows];
		                        string[] otherValues = other.Ae2xjBz(k)!;
		                        for (int j = 0; j < otherRows; j = j + 1)
		                             merged[j + currentRows] = otherValues[j];
		                        combined.addColumn(merged, columnName);     
		                    }
		                    else if (other.Ae1x1jv0x(k) == 2) 
		                    {
		                        double?[] merged = new double?[totalRows];
		                        double?[] otherValues = other.Ae7jVw1x(k)!;
		                        for (int j = 0; j < otherRows; j = j + 1)
		                             merged[j + currentRows] = otherValues[j];
		                        combined.addColumn(merged, columnName);     
		                    }
		                    else if (other.Ae1x1jv0x(k) == 3) 
		                    {
		                        DateTime?[] merged = new DateTime?[totalRows];
		                        DateTime?[] otherValues = other.Aex7j3vv(k)!;
		                        for (int j = 0; j < otherRows; j = j + 1)
		                             merged[j + currentRows] = otherValues[j];
		                        combined.addColumn(merged, columnName);     
		                    }
		                }
		            }
		            // When no usable match was added, the name is passed to Ae0x5qvx instead of
		            // addColumn.
		            if (combined.Ae5jBY2g.Count == columnsBefore)
		                combined.Ae0x5qvx(columnName);
		        }
		    }

			// The second pass adds columns found only in the other table, with nulls in the first
			// currentRows rows and the other table's values copied below, read by position i.
			for (int i = 0; i < otherColumnCount; i = i + 1) 
			{
				if (cts.IsCancellationRequested) 
					return aeCore.g[48];     
				
				int columnType = other.Ae1x1jv0x(i);
				string columnName = other.AeKJ2jk(i)!;
				
		        if (columnType == 1) 
		        {
		            // A same-named current column counts as already handled if it has the same
		            // type or type 0, matching the first pass. A same-named current column of a
		            // different non-zero type does not count, so the other column is added as
		            // well.
		            bool found = false;
		            foreach (int k in current.Ae5jBY2g!.Keys) 
		            {
		                if (current.AeKJ2jk(k) == columnName) 
		                {
		                    if (current.Ae1x1jv0x(k) == 1 || current.Ae1x1jv0x(k) == 0) 
		                    {
		                        found = true;
		                        break;
		                    }
		                }
		            }
		            if (!found) 
		            {
		                string[] merged = new string[totalRows];
		                string[] otherValues = other.Ae2xjBz(i)!;
		                for (int j = 0; j < otherRows; j = j + 1)
		                     merged[j + currentRows] = otherValues[j];
		                combined.addColumn(merged, columnName);     
		            }
		        }
		        else if (columnType == 2) 
		        {
		            bool found = false;
		            foreach (int k in current.Ae5jBY2g.Keys) 
		            {
		                if (current.AeKJ2jk(k) == columnName) 
		                {
		                    if (current.Ae1x1jv0x(k) == 2 || current.Ae1x1jv0x(k) == 0) 
		                    {
		                        found = true;
		                        break;
		                    }
		                }
		            }
		            if (!found) 
		            {
		                double?[] merged = new double?[totalRows];
		                double?[] otherValues = other.Ae7jVw1x(i)!;
		                for (int j = 0; j < otherRows; j = j + 1)
		                     merged[j + currentRows] = otherValues[j];
		                combined.addColumn(merged, columnName);     
		            }
		        }
		        else if (columnType == 3) 
		        {
		            bool found = false;
		            foreach (int k in current.Ae5jBY2g.Keys) 
		            {
		                if (current.AeKJ2jk(k) == columnName)
		                {
		                    if (current.Ae1x1jv0x(k) == 3 || current.Ae1x1jv0x(k) == 0) 
		                    {
		                        found = true;
		                        break;
		                    }
		                }
		            }
		            if (!found) 
		            {
		                DateTime?[] merged = new DateTime?[totalRows];
		                DateTime?[] otherValues = other.Aex7j3vv(i)!;
		                for (int j = 0; j < otherRows; j = j + 1)
		                    merged[j + currentRows] = otherValues[j];
		                combined.addColumn(merged, columnName);     
		            }
		        }
		        else if (columnType == 0) 
		        {
		            // A type 0 column of the other table goes through Ae0x5qvx only when no
		            // current column has that name, whatever its type.
		            bool found = false;
		            foreach (int k in current.Ae5jBY2g.Keys) 
		            {
		                if (current.AeKJ2jk(k) == columnName) 
		                {
		                    found = true;
		                    break;
		                }
		            }
		            if (!found) 
		                combined.Ae0x5qvx(columnName); 
				}
			}
			// The entry is replaced only here, so a cancellation inside either pass leaves the
			// current table unchanged.
			Aek3x1gV["ᴁ Current Table"] = combined;
		    return null;
		}
		
		
		/// <summary>
		/// Checks cancellation, makes sure the current table exists, then reads a source, the key
		/// columns and two flags. The merge itself is handed to AejbWx.Ae6q5kjk together with the
		/// current table, and that call's result is returned as is.
		/// </summary>
		private async Task<string?> MergeTableAsync(bool fullMode, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) 
				return aeCore.g[48];
				
		    if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) 
		    	Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
		    
		    aeTable current = Aek3x1gV["ᴁ Current Table"];
		
		    string? source = Aex5w1b7y(aeCore.g[616]);
		    source = await Ae5vYY(source, cts);
		    
		    // Without a source, aeCore.g[617] is returned and AejbWx is never called.
		    if (string.IsNullOrEmpty(source)) 
		    	return aeCore.g[617];
		    	
		    // A null or empty key-column option falls back to aeCore.g[339].
		    string? keyColumns = Aex5w1b7y(aeCore.g[340]);
		    if (string.IsNullOrEmpty(keyColumns))
		    	keyColumns = aeCore.g[339];
		    
		    // Both flags are read with Ae3qq6vg under their own keys and passed in this order.
		    bool firstOption = Ae3qq6vg(aeCore.g[618]);
		    bool secondOption = Ae3qq6vg(aeCore.g[619]);
		    
		    return await AejbWx.Ae6q5kjk(Ae7k9kZv, source, keyColumns, firstOption, secondOption, current, cts);
		}
	}
}
