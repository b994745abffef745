/*
 * Filters the rows of this table by whether their key values match any row of a reference table,
 * and appends the kept rows as new columns to an output table. Before matching it changes this
 * table: it drops a lone unnamed column from an empty table, adds any missing key column, and
 * gives untyped columns the type of the same-named reference column. Each row's key cells are
 * hashed and combined into one row hash, rows are grouped by that hash, and each reference row
 * checks its group with a full key comparison. It returns null on success, or a string from
 * raldaDex.g when a key column is not found or the run is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;



namespace PririTia
{
	/// <summary>
	/// Generic Class to hold tabular data as a collection of 1 Column variables of types string, double, date, etc.
	/// </summary>
	public partial class aeTable
	{
		/// <summary>
		/// keepMatched true keeps the rows that match at least one reference row, and false keeps
		/// the rest. Output columns are appended in this table's column order.
		/// </summary>
		public async Task<string> FilterByKeyTable(aeTable refTable, aeTable outputTable, System.Collections.Generic.List<string> keyColumns, bool ignoreCase, bool trimText, bool includeBlankKeys, bool keepMatched, System.Threading.CancellationTokenSource cts)
		{
			// TryAdd keeps the first index for a repeated column name, so later duplicates are
			// never typed from the reference table.
			System.Collections.Generic.Dictionary<string, int> columnIndexByName = new();
			// Maps a combined key hash to the rows of this table that have it, in ascending row
			// order.
			System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> rowsByHash = new();
			// Only membership is read later, so a row that matches several reference rows is still
			// output once.
			System.Collections.Generic.SortedList<int, System.Collections.Generic.List<int>> matchesByRow = new();

			// An empty table whose only column has an empty name loses that column, so it is not
			// copied into the output.
			if (RowCount == 0 && ColumnNames.Count == 1 && ColumnNames[0] == string.Empty)
			{
				RemoveColumn(0);
			}

			// Every key column must exist here. A missing one is added empty, so its cells count
			// as blank during matching.
			for (int keyIdx = 0; keyIdx < keyColumns.Count; keyIdx++)
			{
				int foundColIdx = -1;
				foreach (int colIdx in ColumnNames.Keys)
				{
					if (keyColumns[keyIdx].Equals(ColumnNames[colIdx]))
					{
						foundColIdx = colIdx;
						break;
					}
				}
				if (foundColIdx < 0)
				{
					AddEmptyColumn(keyColumns[keyIdx]);
				}
			}
			foreach (int colIdx in ColumnNames.Keys)
			{
				string colName = ColumnNames[colIdx];
				columnIndexByName.TryAdd(colName, colIdx);
			}
			SortedDictionary<int, string> refColumns = refTable.ColumnNames;
			// Key column or not, a same-named column still at type code 0 gets an all-null array
			// of the reference column's type (1 text, 2 number, 3 date). After this it is read as
			// text, number or date data like the reference column.
			foreach (int refColIdx in refColumns.Keys)
			{
				string colName = refColumns[refColIdx];
				if (keyColumns.Contains(colName))
				{
					if (columnIndexByName.TryGetValue(colName, out int ThisColIdx))
					{
						int ThisColType = ColumnTypeCodes[ThisColIdx];
						int refColType = refTable.GetColumnType(refColIdx);
						if (ThisColType == 0)
						{
							if (refColType == 1)
							{
								SetColumn(ThisColIdx, new string[RowCount]);
							}
							else if (refColType == 2)
							{
								SetColumn(ThisColIdx, new double?[RowCount]);
							}
							else if (refColType == 3)
							{
								SetColumn(ThisColIdx, new DateTime?[RowCount]);
							}
						}
					}
				}
				else
				{
					if (columnIndexByName.TryGetValue(colName, out int ThisColIdx))
					{
						int ThisColType = ColumnTypeCodes[ThisColIdx];
						int refColType = refTable.GetColumnType(refColIdx);
						if (ThisColType == 0)
						{
							if (refColType == 1)
							{
								SetColumn(ThisColIdx, new string[RowCount]);
							}
							else if (refColType == 2)
							{
								SetColumn(ThisColIdx, new double?[RowCount]);
							}
							else if (refColType == 3)
							{
								SetColumn(ThisColIdx, new DateTime?[RowCount]);
							}
						}
					}
				}
			}
			int refRowCount = refTable.RowCount;
			int keyCount = keyColumns.Count;
			// One hash per key cell. A cell left at 0 is blank, so blank cells in both tables hash
			// alike.
			int[,] rowKeys = new int[RowCount, keyCount];
			int[] rowKeyColumns = new int[keyCount];
			for (int keyIdx = 0; keyIdx < keyCount; keyIdx++)
			{
				int foundColIdx = -1;
				foreach (int colIdx in ColumnNames.Keys)
				{
					if (keyColumns[keyIdx].Equals(ColumnNames[colIdx]))
					{
						foundColIdx = colIdx;
						break;
					}
				}
				rowKeyColumns[keyIdx] = foundColIdx;
				if (foundColIdx < 0)
				{
					// A key column not found by name ends the method before anything is written to
					// outputTable.
					return raldaDex.g[1047];
				}
				int ThisColType = ColumnTypeCodes[foundColIdx];
				if (ThisColType == 1)
				{
					if (TextData.TryGetValue(foundColIdx, out string[] values))
					{
						for (int valueCount = values.Length, row = 0; row < valueCount; row++)
						{
							string value = values[row];
							if (!string.IsNullOrEmpty(value))
							{
								// A blank or null key cell keeps the hash 0 from the array's
								// default.
								rowKeys[row, keyIdx] = NormalizeKeyText(value, ignoreCase, trimText).GetHashCode();
							}
						}
					}
				}
				else if (ThisColType == 2)
				{
					if (NumberData.TryGetValue(foundColIdx, out double?[] values))
					{
						for (int valueCount = values.Length, row = 0; row < valueCount; row++)
						{
							double? value = values[row];
							if (value.HasValue)
							{
								// Number keys hash by value, so the same double in both tables
								// gives the same cell hash.
								rowKeys[row, keyIdx] = value.GetHashCode();
							}
						}
					}
				}
				else if (ThisColType == 3)
				{
					if (DateData.TryGetValue(foundColIdx, out DateTime?[] values))
					{
						for (int valueCount = values.Length, row = 0; row < valueCount; row++)
						{
							DateTime? value = values[row];
							if (value.HasValue)
							{
								rowKeys[row, keyIdx] = value.GetHashCode();
							}
						}
					}
				}
			}
			// Cell hashes are combined with System.HashCode. A different keyColumns order gives
			// different row hashes, but both tables use the same order.
			for (int row = 0; row < RowCount; row++)
			{
				System.HashCode rowHash = new();
				// With includeBlankKeys false, a row is used only if at least one key cell is
				// not blank. A row whose key cells are all blank never goes into rowsByHash, so it
				// can never match.
				bool useRow = includeBlankKeys;
				for (int keyIdx = 0; keyIdx < keyCount; keyIdx++)
				{
					// Each row gets one combined hash of its key hashes, taken in keyColumns
					// order. Two rows match when these hashes and then their key values are equal.
					rowHash.Add(rowKeys[row, keyIdx]);
					if (!useRow && JoinKeyValue(this, rowKeyColumns[keyIdx], row, ignoreCase, trimText) != null)
					{
						useRow = true;
					}
				}
				if (useRow)
				{
					int hash = rowHash.ToHashCode();
					if (rowsByHash.TryGetValue(hash, out System.Collections.Generic.List<int> rows))
					{
						rows.Add(row);
						rowsByHash[hash] = rows;
					}
					else
					{
						System.Collections.Generic.List<int> newRows = new();
						newRows.Add(row);
						rowsByHash.Add(hash, newRows);
					}
				}
			}
			// A key column absent from the reference table leaves refColIdx at -1 and type 0, so
			// every reference hash for that key stays 0, as for a blank cell.
			int[,] refKeys = new int[refRowCount, keyCount];
			int[] refKeyColumns = new int[keyCount];
			for (int keyIdx = 0; keyIdx < keyCount; keyIdx++)
			{
				int refColIdx = -1;
				foreach (int colIdx in refColumns.Keys)
				{
					if (keyColumns[keyIdx].Equals(refColumns[colIdx]))
					{
						refColIdx = colIdx;
						break;
					}
				}
				refKeyColumns[keyIdx] = refColIdx;
				int refColType = 0;
				if (refColIdx >= 0)
				{
					refColType = refTable.GetColumnType(refColIdx);
				}
				if (refColType == 1)
				{
					string[] refValues = refTable.GetTextColumn(refColIdx);
					for (int valueCount = refValues.Length, refRow = 0; refRow < valueCount; refRow++)
					{
						string refValue = refValues[refRow];
						if (!string.IsNullOrEmpty(refValue))
						{
							refKeys[refRow, keyIdx] = NormalizeKeyText(refValue, ignoreCase, trimText).GetHashCode();
						}
					}
				}
				else if (refColType == 2)
				{
					double?[] refValues = refTable.GetNumberColumn(refColIdx);
					for (int valueCount = refValues.Length, refRow = 0; refRow < valueCount; refRow++)
					{
						double? refValue = refValues[refRow];
						if (refValue.HasValue)
						{
							refKeys[refRow, keyIdx] = refValue.GetHashCode();
						}
					}
				}
				else if (refColType == 3)
				{
					DateTime?[] refValues = refTable.GetDateColumn(refColIdx);
					for (int valueCount = refValues.Length, refRow = 0; refRow < valueCount; refRow++)
					{
						DateTime? refValue = refValues[refRow];
						if (refValue.HasValue)
						{
							refKeys[refRow, keyIdx] = refValue.GetHashCode();
						}
					}
				}
			}
			// Example: with includeBlankKeys false, a reference row whose key cells are all blank
			// is skipped, so it can never match. A row with one filled key is hashed and looked
			// up.
			for (int refRow = 0; refRow < refRowCount; refRow++)
			{
				System.HashCode refHash;
				refHash = new();
				bool useRefRow = includeBlankKeys;
				for (int keyIdx = 0; keyIdx < keyCount; keyIdx++)
				{
					refHash.Add(refKeys[refRow, keyIdx]);
					if (!useRefRow && JoinKeyValue(refTable, refKeyColumns[keyIdx], refRow, ignoreCase, trimText) != null)
					{
						useRefRow = true;
					}
				}
				if (useRefRow)
				{
					int hash = refHash.ToHashCode();
					// Equal hashes only narrow the candidates. JoinKeysEqual then compares the
					// actual key values, so a hash collision does not count as a match.
					if (rowsByHash.TryGetValue(hash, out System.Collections.Generic.List<int> matchingRows))
					{
						foreach (int row in matchingRows)
						{
							// Cancellation is checked for each candidate row and returns before
							// outputTable is touched.
							if (cts.IsCancellationRequested)
							{
								return raldaDex.g[48];
							}
							if (!JoinKeysEqual(this, rowKeyColumns, row, refTable, refKeyColumns, refRow, ignoreCase, trimText)) continue;
							if (matchesByRow.TryGetValue(row, out System.Collections.Generic.List<int> matches))
							{
								matches.Add(refRow);
								matchesByRow[row] = matches;
							}
							else
							{
								System.Collections.Generic.List<int> newMatches = new();
								newMatches.Add(refRow);
								matchesByRow.Add(row, newMatches);
							}
						}
					}
				}
			}
			// This is the only await, so the method otherwise runs synchronously until it returns.
			if (cts.IsCancellationRequested)
			{
				await Task.Yield();
				return raldaDex.g[48];
			}
			if (keepMatched)
			{
				// Example: RowCount 5 with rows 1 and 3 matched gives 2 output rows, copied in
				// their original order.
				int outRowCount = matchesByRow.Count;
				// Columns are read by position from 0 to Count-1, so the column indexes must run
				// contiguously from 0, matching TextData, NumberData and DateData keys.
				for (int colIdx = 0; colIdx < ColumnNames.Count; colIdx++)
				{
					int ThisColType = ColumnTypeCodes[colIdx];
					if (ThisColType == 1)
					{
						string[] values = TextData[colIdx];
						string[] outValues = new string[outRowCount];
						int outRow = 0;
						for (int row = 0; row < RowCount; row++)
						{
							// Rows are walked in table order, not in matchesByRow order. outRow
							// therefore fills outValues exactly up to outRowCount.
							if (matchesByRow.TryGetValue(row, out _))
							{
								outValues[outRow] = values[row];
								outRow++;
							}
						}
						outputTable.addColumn(outValues, ColumnNames[colIdx]);
					}
					else if (ThisColType == 2)
					{
						double?[] values = NumberData[colIdx];
						double?[] outValues = new double?[outRowCount];
						int outRow = 0;
						for (int row = 0; row < RowCount; row++)
						{
							if (matchesByRow.TryGetValue(row, out _))
							{
								outValues[outRow] = values[row];
								outRow++;
							}
						}
						outputTable.addColumn(outValues, ColumnNames[colIdx]);
					}
					else if (ThisColType == 3)
					{
						DateTime?[] values = DateData[colIdx];
						DateTime?[] outValues = new DateTime?[outRowCount];
						int outRow = 0;
						for (int row = 0; row < RowCount; row++)
						{
							if (matchesByRow.TryGetValue(row, out _))
							{
								outValues[outRow] = values[row];
								outRow++;
							}
						}
						outputTable.addColumn(outValues, ColumnNames[colIdx]);
					}
					else
					{
						// A column still at type code 0 is output as an empty column, whatever the
						// row count.
						outputTable.AddEmptyColumn(ColumnNames[colIdx]);
					}
					// A cancellation here leaves outputTable holding the columns already added.
					if (cts.IsCancellationRequested)
					{
						return raldaDex.g[48];
					}
				}
			}
			else
			{
				// Example: RowCount 5 with rows 1 and 3 matched gives 3 output rows, and rows 0, 2
				// and 4 become output rows 0, 1 and 2.
				int outRowCount = (RowCount - matchesByRow.Count);
				for (int colIdx = 0; colIdx < ColumnNames.Count; colIdx++)
				{
					int ThisColType = ColumnTypeCodes[colIdx];
					if (ThisColType == 1)
					{
						string[] values = TextData[colIdx];
						string[] outValues = new string[outRowCount];
						int outRow = 0;
						for (int row = 0; row < RowCount; row++)
						{
							if (!matchesByRow.TryGetValue(row, out _))
							{
								outValues[outRow] = values[row];
								outRow++;
							}
						}
						outputTable.addColumn(outValues, ColumnNames[colIdx]);
					}
					else if (ThisColType == 2)
					{
						double?[] values = NumberData[colIdx];
						double?[] outValues = new double?[outRowCount];
						int outRow = 0;
						for (int row = 0; row < RowCount; row++)
						{
							if (!matchesByRow.TryGetValue(row, out _))
							{
								outValues[outRow] = values[row];
								outRow++;
							}
						}
						outputTable.addColumn(outValues, ColumnNames[colIdx]);
					}
					else if (ThisColType == 3)
					{
						DateTime?[] values = DateData[colIdx];
						DateTime?[] outValues = new DateTime?[outRowCount];
						int outRow = 0;
						for (int row = 0; row < RowCount; row++)
						{
							if (!matchesByRow.TryGetValue(row, out _))
							{
								outValues[outRow] = values[row];
								outRow++;
							}
						}
						outputTable.addColumn(outValues, ColumnNames[colIdx]);
					}
					else
					{
						// Untyped columns are carried over empty, as in the matched branch.
						outputTable.AddEmptyColumn(ColumnNames[colIdx]);
					}
					if (cts.IsCancellationRequested)
					{
						return raldaDex.g[48];
					}
				}
			}
			// Null signals success. Every error or cancellation path returns a string instead.
			return null;
		}
	}
}
