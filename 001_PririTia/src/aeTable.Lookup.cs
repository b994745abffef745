/*
 * Fills new columns of this table with values looked up in another table by matching key cells,
 * reducing several matching source rows to one value per row. LookupColumns first adds one column
 * per requested name found in the source, choosing its type from the source column type and the
 * aggregation. It then indexes the source key column as key value to list of source row numbers.
 * Finally, for each new column and each row of this table, it fetches the matching rows through
 * GetKeyRows and reduces their values. Text keys must go through NormalizeKeyText with the same
 * flags on both sides, or equal keys stop matching.
 */
using System;
using System.Collections.Generic;

namespace PririTia
{
using Aggregation = WorkbookPane.AggregateFunction;

public partial class aeTable
{
	/// <summary>
	/// keyField indexes this table's columns and sourceKeyField the source's. The three aggregation
	/// arguments apply by source column type: text, number and date. The method returns null when
	/// done and aeCore.g[48] when cancelled. Apart from the Task.Yield calls on cancellation it has
	/// no await, so it runs to completion on the caller's thread.
	/// </summary>
	public async System.Threading.Tasks.Task<string> LookupColumns(aeTable source, int keyField, int sourceKeyField, List<string> fields, bool ignoreCase, bool ignoreSpaces, Aggregation textAggregation, Aggregation numberAggregation, Aggregation dateAggregation, System.Threading.CancellationTokenSource cts)
	{
		var sourceNames = source.ColumnNames;
		var sourceTypes = source.ColumnTypeCodes;
		var sourceCount = sourceNames.Count;

		// A name with no matching source column adds nothing. A name listed twice adds two columns
		// mapped to the same source column.
		var fieldMap = new Dictionary<int, int>();		// new field -> source field
		foreach (var name in fields)
		{
			for (var s = 0; s < sourceCount; s++)
			{
				// The break below means only the first source column with an exactly equal name is
				// used; == on strings is case-sensitive.
				if (sourceNames[s] == name)
				{
					// The new column's index is the current column count, read before addColumn or
					// AddEmptyColumn runs; adding the column first would shift the mapping by one.
					fieldMap.Add(ColumnNames.Count, s);
					// Any of these three values as the text aggregation of a text field, or as the date
					// aggregation of a date field, yields a number, so the column is numeric.
					if ((sourceTypes[s] == 1 && (textAggregation == Aggregation.AevB8b3j || textAggregation == Aggregation.AexzzY || textAggregation == Aggregation.AexvkZ)) || (sourceTypes[s] == 3 && (dateAggregation == Aggregation.AevB8b3j || dateAggregation == Aggregation.AexzzY || dateAggregation == Aggregation.AexvkZ)) || sourceTypes[s] == 2)      // Count
					{
						addColumn(new double?[RowCount], name);
					}
					else if (sourceTypes[s] == 1)      // Group
					{
						addColumn(new string[RowCount], name);
					}
					else if (sourceTypes[s] == 3)
					{
						addColumn(new DateTime?[RowCount], name);
					}
					else
					{
						// Every fill branch below needs a source type of 1, 2 or 3, so a column
						// added here gets no values from this method.
						AddEmptyColumn(name);
					}

					break;
				}
			}
		}

		// Columns added above stay in the table on cancellation. Task.Yield makes the returned
		// task complete asynchronously.
		if (cts.IsCancellationRequested)
		{
			await System.Threading.Tasks.Task.Yield();
			return aeCore.g[48];
		}

		// Index of the source key column: not null value of cell -> list of rows
		var textIndex = new Dictionary<string, List<int>>();
		// Only the dictionary matching the source key type gets filled. If this table's key column
		// has another type, GetKeyRows searches an empty index and every row finds no match.
		var numberIndex = new Dictionary<double, List<int>>();
		var dateIndex = new Dictionary<DateTime, List<int>>();

		if (sourceTypes[sourceKeyField] == 1)      // if Key is str
		{
			var keys = source.TextData[sourceKeyField];

			// Row numbers are appended in ascending order, so each list keeps source row order.
			// The "first" and "last" aggregations below depend on that order.
			for (var i = 0; i < source.RowCount; i++)
			{
				if (!string.IsNullOrEmpty(keys[i]))
				{
					// Text keys are indexed by the normalized string. Null and empty keys are left
					// out.
					var x = NormalizeKeyText(keys[i], ignoreCase, ignoreSpaces);
					List<int> rows;
					if (textIndex.TryGetValue(x, out rows))
					{
						rows.Add(i);
					}
					else
					{
						var newRows = new List<int>();
						newRows.Add(i);
						textIndex.Add(x, newRows);
					}
				}
			}
		}
		else if (sourceTypes[sourceKeyField] == 2)      // If Key is double
		{
			var keys = source.NumberData[sourceKeyField];

			for (var i = 0; i < source.RowCount; i++)
			{
				// Null keys are skipped. Equal double values share one list.
				if (keys[i] != null)
				{
					var xKey = keys[i].Value;
					List<int> rows;
					if (numberIndex.TryGetValue(xKey, out rows))
					{
						rows.Add(i);
					}
					else
					{
						var newRows = new List<int>();
						newRows.Add(i);
						numberIndex.Add(xKey, newRows);
					}
				}
			}
		}
		else if (sourceTypes[sourceKeyField] == 3)      // If Key is date
		{
			var keys = source.DateData[sourceKeyField];

			for (var i = 0; i < source.RowCount; i++)
			{
				if (keys[i] != null)
				{
					var xKey = keys[i].Value;
					List<int> rows;
					if (dateIndex.TryGetValue(xKey, out rows))
					{
						rows.Add(i);
					}
					else
					{
						var newRows = new List<int>();
						newRows.Add(i);
						dateIndex.Add(xKey, newRows);
					}
				}
			}
		}

		// This check returns without yielding, unlike the other two.
		if (cts.IsCancellationRequested)
		{
			return aeCore.g[48];
		}

		// This table's key type picks which index GetKeyRows searches, so it has to equal the
		// source key type for any row to match.
		var keyType = ColumnTypeCodes[keyField];

		// Each column is filled over all rows before the next. A row with no matching source rows
		// keeps its default cell unless the aggregation writes a value anyway, as counts, sums and
		// shortest/longest do.
		foreach (var field in fieldMap.Keys)
		{
			var sourceField = fieldMap[field];

			// A numeric column over a text source arises only from the three count aggregations,
			// per the type choice above.
			if (ColumnTypeCodes[field] == 2 && sourceTypes[sourceField] == 1)      // Count str
			{
				var values = source.GetTextColumn(sourceField);
				var results = NumberData[field];

				// AevB8b3j and AexzzY give the same result here: the number of non-null cells, so
				// empty strings count too. A row with no match gets 0, not null.
				if (textAggregation == Aggregation.AevB8b3j)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);		// filtered rows

						double count = 0;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								count++;
							}
						}
						results[r1] = new double?(count);
					}
				}
				else if (textAggregation == Aggregation.AexzzY)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						double count = 0;

						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								count++;
							}
						}

						results[r1] = new double?(count);
					}
				}
				else if (textAggregation == Aggregation.AexvkZ)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						// Values are compared with plain string equality; ignoreCase only affects
						// keys. For example, "a", "A", "a" gives 2.
						var distinct = new List<string>();
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr];
								if (!distinct.Contains(xValue))
								{
									distinct.Add(xValue);
								}
							}
						}
						results[r1] = distinct.Count;
					}
				}
			}
			else if (ColumnTypeCodes[field] == 2 && sourceTypes[sourceField] == 3)      // Count date
			{
				// These are the same three counts over a date source; null dates are not counted.
				var values = source.GetDateColumn(sourceField);
				var results = NumberData[field];

				if (dateAggregation == Aggregation.AevB8b3j)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						double count = 0;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								count++;
							}
						}
						results[r1] = new double?(count);
					}
				}
				else if (dateAggregation == Aggregation.AexzzY)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						double count = 0;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								count++;
							}
						}
						results[r1] = new double?(count);
					}
				}
				else if (dateAggregation == Aggregation.AexvkZ)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						// Dates are compared exactly, time included, so two times on one day count
						// as 2.
						var distinct = new List<DateTime>();
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								if (!distinct.Contains(xValue))
								{
									distinct.Add(xValue);
								}
							}
						}
						results[r1] = distinct.Count;
					}
				}
			}
			else if (ColumnTypeCodes[field] == 1 && sourceTypes[sourceField] == 1)       // group str
			{
				var values = source.GetTextColumn(sourceField);
				var results = TextData[field];

				// Distinct non-empty values are joined with commas, no spaces, in first-seen
				// order: "x", "y", "x" gives "x,y". When there is no such value the cell is not
				// written and keeps its default.
				if (textAggregation == Aggregation.AeB2jzk)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						var distinct = new List<string>();
						if (rows != null)
						{
							foreach (var rr in rows)
							{
								var xValue = values[rr];
								if (!string.IsNullOrEmpty(xValue))
								{
									if (!distinct.Contains(xValue))
									{
										distinct.Add(xValue);
									}
								}
							}
						}

						var joined = new System.Text.StringBuilder();
						foreach (var item in distinct)
						{
							if (joined.Length > 0)
							{
								joined.Append(',');
							}
							joined.Append(item);
						}
						if (joined.Length > 0)
						{
							results[r1] = joined.ToString();
						}
					}
				}
				else if (textAggregation == Aggregation.Aex8z5z6w)
				{
					// This takes the first non-empty value in source row order and stops there.
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						foreach (var rr in rows)
						{
							var xValue = values[rr];
							if (!string.IsNullOrEmpty(xValue))
							{
								results[r1] = xValue;
								break;
							}
						}
					}
				}
				else if (textAggregation == Aggregation.Aexj8k7y)
				{
					// Each later non-empty value overwrites the cell, so the one from the highest
					// matching source row remains.
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						foreach (var rr in rows)
						{
							var xValue = values[rr];
							if (!string.IsNullOrEmpty(xValue))
							{
								results[r1] = xValue;
							}
						}
					}
				}
				else if (textAggregation == Aggregation.Ae9k9vy8w)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						// The strict < keeps the earliest of equal-length values: "abc", "de",
						// "fg" gives "de". Unlike first and last, this writes string.Empty when
						// there is no non-empty value.
						var selected = string.Empty;
						foreach (var rr in rows)
						{
							var xValue = values[rr];
							if (!string.IsNullOrEmpty(xValue))
							{
								if (string.IsNullOrEmpty(selected) || xValue.Length < selected.Length)
								{
									selected = xValue;
								}
							}
						}
						results[r1] = selected;
					}
				}
				else if (textAggregation == Aggregation.AekGv3x)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						// This mirrors the shortest case: strict > keeps the earliest of equal
						// length, and string.Empty is written when nothing qualifies.
						var selected = string.Empty;
						foreach (var rr in rows)
						{
							var xValue = values[rr];
							if (!string.IsNullOrEmpty(xValue))
							{
								if (string.IsNullOrEmpty(selected) || xValue.Length > selected.Length)
								{
									selected = xValue;
								}
							}
						}
						results[r1] = selected;
					}
				}
			}
			else if (ColumnTypeCodes[field] == 2 && sourceTypes[sourceField] == 2)     // group double
			{
				var values = source.GetNumberColumn(sourceField);
				var results = NumberData[field];

				// Nulls and zeros are skipped, so 0, 5, 7 gives 5. The cell stays unset if every
				// value is null or zero.
				if (numberAggregation == Aggregation.Aexj6kv)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								if (xValue != 0)
								{
									results[r1] = xValue;
									break;
								}
							}
						}
					}
				}
				else if (numberAggregation == Aggregation.AexVkk)
				{
					// Each later non-zero value overwrites the cell, so 0, 5, 7 gives 7.
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								if (xValue != 0)
								{
									results[r1] = xValue;
								}
							}
						}
					}
				}
				else if (numberAggregation == Aggregation.Ae1vb6bK)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						foreach (var rr in rows)
						{
							var cell = values[rr];
							if (cell != 0)
							{
								results[r1] = cell;
								break;
							}
						}
					}
				}
				else if (numberAggregation == Aggregation.Ae4v7gvb)
				{
					// Every matched cell is written in turn, so the cell of the last matching
					// source row remains.
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						foreach (var rr in rows)
						{
							var cell = values[rr];
							results[r1] = cell;
						}
					}
				}
				else if (numberAggregation == Aggregation.AebJQv)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						// Null cells are skipped. A row with no match or only nulls gets 0,
						// because sum is always written.
						double sum = 0;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								sum += xValue;
							}
						}
						results[r1] = sum;
					}
				}
				else if (numberAggregation == Aggregation.AekG9k0g)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						double sum = 0;
						double count = 0;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								sum += xValue;
								count++;
							}
						}
						// Without this guard, no values would give 0/0 = NaN; the cell stays unset
						// instead. For example, 2, 4, 9 gives 15/3 = 5.
						if (count > 0)
						{
							results[r1] = sum / count;
						}
					}
				}
				// median
				else if (numberAggregation == Aggregation.AevXXj)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						// For an even count the two middle values are averaged: 1, 3, 5, 7 gives
						// index 1 and (3+5)/2 = 4. For an odd count the middle one is taken: 1, 3,
						// 5 gives 3.
						var sorted = new List<double?>();
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								sorted.Add(xValue);
							}
						}
						sorted.Sort();
						if (sorted.Count > 1)
						{
							if (sorted.Count % 2 == 0)
							{
								var index = sorted.Count / 2 - 1;
								results[r1] = (sorted[index] + sorted[index + 1]) / 2;
							}
							else
							{
								var index = sorted.Count / 2;
								results[r1] = sorted[index];
							}
						}
						else if (sorted.Count == 1)
						{
							results[r1] = sorted[0];
						}
					}
				}
				// quartil - http://fr.wikipedia.org/wiki/Quartile
				else if (numberAggregation == Aggregation.AeBJQZ)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						var sorted = new List<double>();
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								sorted.Add(xValue);
							}
						}
						sorted.Sort();
						if (sorted.Count > 2)
						{
							// For n=5 the index is 7/4-1 = 0 and fact is 3/4, so 1, 2, 3, 4, 5
							// gives 1+0.75*1 = 1.75. For n=3 it is 1+0.25*1 = 1.25 on 1, 2, 3.
							// With one or two values the lowest is returned.
							var index = (sorted.Count + 2) / 4 - 1;
							var delta = sorted[index + 1] - sorted[index];
							var fact = Convert.ToDouble((sorted.Count + 2) % 4) / 4;
							results[r1] = sorted[index] + fact * delta;
						}
						else if (sorted.Count > 0)
						{
							results[r1] = sorted[0];
						}
					}
				}
				else if (numberAggregation == Aggregation.AeB9j1qQ)   // QT
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						var sorted = new List<double>();
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								sorted.Add(xValue);
							}
						}
						sorted.Sort();
						if (sorted.Count > 2)
						{
							// Same scheme at three quarters: n=5 gives index 3 and fact 1/4, so
							// 1,2,3,4,5 yields 4+0.25*1 = 4.25. With two values the upper one is
							// returned.
							var index = (3 * sorted.Count + 2) / 4 - 1;
							var delta = sorted[index + 1] - sorted[index];
							var fact = Convert.ToDouble((3 * sorted.Count + 2) % 4) / 4;
							results[r1] = sorted[index] + fact * delta;
						}
						else if (sorted.Count > 1)
						{
							results[r1] = sorted[1];
						}
						else if (sorted.Count > 0)
						{
							results[r1] = sorted[0];
						}
					}
				}
				else if (numberAggregation == Aggregation.Aek2gV4y)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						// min doubles as the "nothing seen" marker: the cell is written only when
						// min has dropped below its starting value.
						var min = double.MaxValue;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								if (xValue < min)
								{
									min = xValue;
								}
							}
						}

						if (min < double.MaxValue)
						{
							results[r1] = min;
						}
					}
				}
				else if (numberAggregation == Aggregation.Aek1g9vB)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						// This mirrors the minimum, using double.MinValue as the marker.
						var max = double.MinValue;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								if (xValue > max)
								{
									max = xValue;
								}
							}
						}
						if (max > double.MinValue)
						{
							results[r1] = max;
						}
					}
				}
				else if (numberAggregation == Aggregation.AevB8b3j)
				{
					// This counts non-null cells over a number source; both count aggregations
					// give the same result, and 0 when nothing matches.
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						double count = 0;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								count++;
							}
						}
						results[r1] = count;
					}
				}
				else if (numberAggregation == Aggregation.AexzzY)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						double count = 0;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								count++;
							}
						}
						results[r1] = count;
					}
				}
				else if (numberAggregation == Aggregation.AexvkZ)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						// Distinctness uses double equality, so 2 and 2.0 count once.
						var distinct = new List<double>();
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								if (!distinct.Contains(xValue))
								{
									distinct.Add(xValue);
								}
							}
						}
						results[r1] = distinct.Count;
					}
				}
			}
			else if (ColumnTypeCodes[field] == 3 && sourceTypes[sourceField] == 3)     // group datetime
			{
				var values = source.GetDateColumn(sourceField);
				var results = DateData[field];

				// This takes the first non-null date in source row order.
				if (dateAggregation == Aggregation.Aex8z5z6w)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								results[r1] = xValue;
								break;
							}
						}
					}
				}
				else if (dateAggregation == Aggregation.Aexj8k7y)
				{
					// The last non-null date overwrites the earlier ones.
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								results[r1] = xValue;
							}
						}
					}
				}
				else if (dateAggregation == Aggregation.AeK7vBK)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						// DateTime.MaxValue serves as the no-value marker; the cell is written
						// only when an earlier date was seen.
						var min = DateTime.MaxValue;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								if (xValue < min)
								{
									min = xValue;
								}
							}
						}
						if (min < DateTime.MaxValue)
						{
							results[r1] = min;
						}
					}
				}
				else if (dateAggregation == Aggregation.Ae7vXj3g)
				{
					for (var r1 = 0; r1 < RowCount; r1++)
					{
						var rows = GetKeyRows(keyType, keyField, r1, ignoreCase, ignoreSpaces, textIndex, numberIndex, dateIndex);

						// This mirrors the earliest date, with DateTime.MinValue as the marker.
						var max = DateTime.MinValue;
						foreach (var rr in rows)
						{
							if (values[rr] != null)
							{
								var xValue = values[rr].Value;
								if (xValue > max)
								{
									max = xValue;
								}
							}
						}
						if (max > DateTime.MinValue)
						{
							results[r1] = max;
						}
					}
				}
			}

			// This check runs after each finished column. Earlier columns stay complete; later
			// mapped columns stay as they were added.
			if (cts.IsCancellationRequested)
			{
				await System.Threading.Tasks.Task.Yield();
				return aeCore.g[48];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the index's own list of source row numbers for row r1's key cell in this table. That
	/// list is shared across all rows and columns, so callers only read it. A new empty list is
	/// returned for a null or empty key, a key not in the index, or a key type other than 1, 2 or
	/// 3.
	/// </summary>
	private List<int> GetKeyRows(int keyType, int keyField, int r1, bool ignoreCase, bool ignoreSpaces, Dictionary<string, List<int>> textIndex, Dictionary<double, List<int>> numberIndex, Dictionary<DateTime, List<int>> dateIndex)
	{
		if (keyType == 1)    // string
		{
			var key = TextData[keyField][r1];
			if (!string.IsNullOrEmpty(key))
			{
				// The key must be normalized with the same flags used to build the text index, or
				// matching keys differ.
				var x1 = NormalizeKeyText(key, ignoreCase, ignoreSpaces);

				List<int> lst0;
				if (textIndex.TryGetValue(x1, out lst0))
				{
					return lst0;
				}
			}
		}
		else if (keyType == 2)    // numerique
		{
			// A null key skips the lookup and falls through to the empty list.
			var xKey = NumberData[keyField][r1];
			List<int> lst0;
			if (xKey != null && numberIndex.TryGetValue(xKey.Value, out lst0))
			{
				return lst0;
			}
		}
		else if (keyType == 3)     // datetime
		{
			var xKey = DateData[keyField][r1];
			List<int> lst0;
			if (xKey != null && dateIndex.TryGetValue(xKey.Value, out lst0))
			{
				return lst0;
			}
		}

		return new List<int>();
	}

}
}
