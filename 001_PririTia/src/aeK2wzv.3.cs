/*
 * Runs one column operation on the table stored under "ᴁ Current Table" in Ae9k1x9g8b, picking it
 * by which option key is present in Ae4j2gQw: reorder columns by name, pick columns by index, sort
 * a selection of columns by their names, or fold suffixed column names into shared columns with
 * extra rows. The branches are tried in that order, and only the first one whose key is present
 * runs. Each branch reads the current table's position-keyed name and type maps and copies columns
 * by type code into a freshly built aeTable. Type 1 holds string arrays, 2 holds double? and 3
 * holds DateTime?. The new table is stored back under the same key, so later calls see the result.
 */
using aeCsBuiltInFn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PririTia
{
public partial class AeK2wzv : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Applies the operation chosen by the option keys to the current table; the outcome is
		/// only the replaced dictionary entry.
		/// </summary>
		private string AeK1v8q1b(string p)
		{
			// Creates an empty table when none is stored yet, so every branch has a table to read;
			// on an empty table a reorder, for example, yields only empty columns for the
			// requested names.
			if (!Ae9k1x9g8b.ContainsKey("ᴁ Current Table"))
				{
				Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
				}
			
			// Captured before any branch runs; branches build a new table from it and overwrite
			// the entry, and the fold branch also converts some of its columns in place.
			aeTable current = Ae9k1x9g8b["ᴁ Current Table"];


			// 1) Rebuilds the current table with its columns in the given order; a name
			//    that is not in the table gets an empty column.
			if (Ae4j2gQw.ContainsKey(aeCore.g[640]))
				{
				// Columns whose names are absent from the order list are not copied, so they are
				// dropped. Example: columns A, B, C with order C, A, X give C, A and an empty X.
				aeTable reordered = new aeTable(this);

				// Both maps are keyed by column position, and the loops index them from 0 to
				// Count-1, so positions are expected to run without gaps from 0.
				SortedDictionary<int, string> names = current.AeJ1bY3z;
				SortedDictionary<int, int> types = current.Ae7xk5qK;

				int columnCount = current.AeJ1bY3z.Count;

				List<string> order = AeQ2bQW(aeCore.g[641]);

				foreach(string name in order)
					{
					bool found = false;

					// There is no break, so every column whose name matches exactly is copied;
					// duplicate names in the table yield all of them, and a name listed twice in
					// the order is copied twice.
					for(int i = 0 ; i < columnCount ; i++)
						{
						if (names[i] == name)
							{
							found = true;

							// Copies by type code: 3, 2 and 1 each copy the column's data through
							// their own getter; any other code adds an empty column under the
							// name.
							if (types[i] == 3)
								{	
								reordered.addColumn(current.Ae7x6j9vQ(i), name);
								}
							else if (types[i] == 2)
								{	
								reordered.addColumn(current.Ae5jVBy(i), name);
								}
							else if (types[i] == 1)
								{	
								reordered.addColumn(current.Ae0x4jvB(i), name);
								}
							else
								{
								reordered.Aex6qVx(name);
								}
							}
						}

					// Reached only when no column matched; a matched column with an unknown type
					// code has already added its empty column above.
					if (!found)
						{
						reordered.Aex6qVx(name);
						}
					}

				Ae9k1x9g8b["ᴁ Current Table"] = reordered;
				}



			// 2) Rebuilds the current table from a comma-separated list of column indexes.
			else if (Ae4j2gQw.ContainsKey(aeCore.g[643]))
				{
				// Without the index list option this branch does nothing, and the current table
				// stays as it is.
				if (Ae4j2gQw.ContainsKey(aeCore.g[644]))
					{
					aeTable restored = new aeTable(this);

					SortedDictionary<int, string> names = current.AeJ1bY3z;
					SortedDictionary<int, int> types = current.Ae7xk5qK;

					string indexList = AeQwjj(aeCore.g[644]);

					// An empty or missing list skips the loop, but the new column-less table is
					// still stored, so the result is a table with no columns.
					if (!string.IsNullOrEmpty(indexList))
						{
						foreach (string entry in indexList.Split(','))
							{
							// An index at or above the column count is skipped; an index listed
							// twice is copied twice, in list order.
							int i = aeCore.AeXZ3x3v(entry);

							if (i < current.AeJ1bY3z.Count)
								{
								if (types[i] == 1)
									{	
									restored.addColumn(current.Ae0x4jvB(i), names[i]);
									}
								else if (types[i] == 2)
									{	
									restored.addColumn(current.Ae5jVBy(i), names[i]);
									}
								else if (types[i] == 3)
									{	
									restored.addColumn(current.Ae7x6j9vQ(i), names[i]);
									}
								else
									{
									restored.Aex6qVx(names[i]);
									}
								}
							}
						}

					Ae9k1x9g8b["ᴁ Current Table"] = restored;
				}
			}



			// 3) Sorts the selected columns by their names, as text, numbers or dates.
			//    "ZZZ" in the selection extends it from the first selected column to the last column.
			else if (Ae4j2gQw.ContainsKey(aeCore.g[645]))
				{
				int columnCount = current.AeJ1bY3z.Count;
				SortedDictionary<int, string> names = current.AeJ1bY3z;
				SortedDictionary<int, int> types = current.Ae7xk5qK;

				List<int> selected = new List<int>();
				// Selection entries are column indexes parsed by aeCore.AeXZ3x3v, plus the marker
				// "ZZZ"; indexes at or beyond the column count are dropped.
				List<string> ids = AeQ2bQW(aeCore.g[589]);

				foreach (string id in ids)
					{
					if (id != "ZZZ")
						{
						int ix = aeCore.AeXZ3x3v(id);

						if (ix < columnCount)
							{
							selected.Add(ix);
							}
						}
					}

				// Example: with 6 columns, the selection 4, 1, ZZZ becomes 1, 2, 3, 4, 5, starting
				// from the smallest index rather than the first listed. ZZZ with no usable index
				// leaves the selection empty, and a sort then rebuilds the table unchanged.
				if (ids.Contains("ZZZ") && selected.Count > 0)
					{
					selected.Sort();
					int first = selected[0];

					if (first < columnCount)
						{
						selected.Clear();

						for(int i = first ; i < columnCount ; i++)
							{
							selected.Add(i);
							}
						}
					}

				// Text sort, the first of three sort modes chosen by option key; when none of the
				// three keys is present the table is left unchanged.
				if (Ae4j2gQw.ContainsKey(aeCore.g[646]) )
					{
					// The same option flag reverses the key order in all three modes.
					bool reverse = Ae7qqVY(aeCore.g[647]);

					// Selected columns are grouped by name. Keys keep first-seen order until
					// sorted, and each group keeps selection order, so columns with equal names
					// stay in that order.
					Dictionary<string, List<int>> groups = new Dictionary<string, List<int>>();
					List<string> keys = new List<string>();
					List<int> noRows = new List<int>();

					foreach (int r in selected)
						{
						if (groups.TryGetValue(names[r], out List<int> group))
							{
							group.Add(r);
							groups[names[r]] = group;
							}
						else
							{
							keys.Add(names[r]);
							groups.Add(names[r], new List<int> { r });
							}
						}

					// Sorts with the default string comparer, then reverses for descending.
					keys.Sort();

					if (reverse)
						{
						keys.Reverse();
						}

					aeTable sorted = new aeTable(this);

					// The key enumerator walks the sorted names and the column enumerator walks
					// the current group; the empty noRows list only supplies a starting enumerator
					// when there are no keys.
					IEnumerator<string> keyEnumerator = keys.GetEnumerator();
					IEnumerator<int> columnEnumerator = noRows.GetEnumerator();

					if (keyEnumerator.MoveNext())
						{
						string key = keyEnumerator.Current;

						columnEnumerator = groups[key].GetEnumerator();
						}

					// Unselected columns keep their position. Each selected position, taken in
					// ascending index order, receives the next column from the sorted stream.
					// Example: columns b, x, a, b with selection 0, 2, 3 give groups a: [2] and b:
					// [0, 3], so positions 0, 2, 3 take columns 2, 0, 3 and the table reads a, x,
					// b, b.
					for(int i = 0 ; i < columnCount ; i++)
						{
						if (!selected.Contains(i))
							{
							if (types[i] == 1)
								{
								sorted.addColumn(current.Ae0x4jvB(i), names[i]);
								}
							else if (types[i] == 2)
								{
								sorted.addColumn(current.Ae5jVBy(i), names[i]);
								}
							else if (types[i] == 3)
								{
								sorted.addColumn(current.Ae7x6j9vQ(i), names[i]);
								}
							else
								{
								sorted.Aex6qVx(names[i]);
								}
							}
						else
							{
							// If the stream has run out, the position keeps its own column.
							int source = i;

							// When the current group is exhausted, the next key's group is opened;
							// every group holds at least one column, so one MoveNext is enough.
							if (columnEnumerator.MoveNext())
								{
								source = columnEnumerator.Current;
								}
							else if (keyEnumerator.MoveNext())
								{
								string key = keyEnumerator.Current;
								columnEnumerator = groups[key].GetEnumerator();

								if (columnEnumerator.MoveNext())
									{
									source = columnEnumerator.Current;
									}
								}

							// Same type-code dispatch as above, applied to the column drawn from
							// the stream.
							if (types[source] == 1)
								{
								sorted.addColumn(current.Ae0x4jvB(source), names[source]);
								}
							else if (types[source] == 2)
								{
								sorted.addColumn(current.Ae5jVBy(source), names[source]);
								}
							else if (types[source] == 3)
								{
								sorted.addColumn(current.Ae7x6j9vQ(source), names[source]);
								}
							else
								{
								sorted.Aex6qVx(names[source]);
								}
							}
						}

					Ae9k1x9g8b["ᴁ Current Table"] = sorted;
					}


				else if (Ae4j2gQw.ContainsKey(aeCore.g[648]))
					{
					// Numeric sort with the same shape as the text sort, with names parsed as
					// double in the current culture.
					bool reverse = Ae7qqVY(aeCore.g[647]);

					Dictionary<double, List<int>> groups = new Dictionary<double, List<int>>();
					List<double> keys = new List<double>();
					List<int> noRows = new List<int>();

					foreach (int r in selected)
						{
						string text = names[r];
						double value;

						// Names that do not parse share the key double.MinValue, so they come
						// first ascending and last when reversed. Example: 10, 9, n/a sort to n/a,
						// 9, 10, unlike text order.
						if (!double.TryParse(text, out value))
							{
							value = double.MinValue;
							}

						if (groups.TryGetValue(value, out List<int> group))
							{
							group.Add(r);
							groups[value] = group;
							}
						else
							{
							keys.Add(value);
							groups.Add(value, new List<int> { r });
							}
						}

					keys.Sort();

					if (reverse)
						{
						keys.Reverse();
						}

					aeTable sorted = new aeTable(this);

					IEnumerator<double> keyEnumerator = keys.GetEnumerator();
					IEnumerator<int> columnEnumerator = noRows.GetEnumerator();

					if (keyEnumerator.MoveNext())
						{
						double key = keyEnumerator.Current;

						columnEnumerator = groups[key].GetEnumerator();
						}

					for(int i = 0 ; i < columnCount ; i++)
						{
						if (!selected.Contains(i))
							{
							if (types[i] == 1)
								{
								sorted.addColumn(current.Ae0x4jvB(i), names[i]);
								}
							else if (types[i] == 2)
								{
								sorted.addColumn(current.Ae5jVBy(i), names[i]);
								}
							else if (types[i] == 3)
								{
								sorted.addColumn(current.Ae7x6j9vQ(i), names[i]);
								}
							else
								{
								sorted.Aex6qVx(names[i]);
								}
							}
						else
							{
							int source = i;

							if (columnEnumerator.MoveNext())
								{
								source = columnEnumerator.Current;
								}
							else if (keyEnumerator.MoveNext())
								{
								double key = keyEnumerator.Current;
								columnEnumerator = groups[key].GetEnumerator();

								if (columnEnumerator.MoveNext())
									{
									source = columnEnumerator.Current;
									}
								}

							if (types[source] == 1)
								{
								sorted.addColumn(current.Ae0x4jvB(source), names[source]);
								}
							else if (types[source] == 2)
								{
								sorted.addColumn(current.Ae5jVBy(source), names[source]);
								}
							else if (types[source] == 3)
								{
								sorted.addColumn(current.Ae7x6j9vQ(source), names[source]);
								}
							else
								{
								sorted.Aex6qVx(names[source]);
								}
							}
						}

					Ae9k1x9g8b["ᴁ Current Table"] = sorted;
					}


				else if (Ae4j2gQw.ContainsKey(aeCore.g[649]))
					{
					// Date sort with the same shape, with names parsed as DateTime.
					bool reverse = Ae7qqVY(aeCore.g[647]);

					Dictionary<DateTime, List<int>> groups = new Dictionary<DateTime, List<int>>();
					List<DateTime> keys = new List<DateTime>();
					List<int> noRows = new List<int>();

					foreach (int r in selected)
						{
						string text = names[r];
						DateTime value = DateTime.MinValue;
						// A failed parse leaves DateTime.MinValue, so unparsable names group
						// together as the earliest key.
						DateTime.TryParse(text, out value);

						if (groups.TryGetValue(value, out List<int> group))
							{
							group.Add(r);
							groups[value] = group;
							}
						else
							{
							keys.Add(value);
							groups.Add(value, new List<int> { r });
							}
						}

					keys.Sort();

					if (reverse)
						{
						keys.Reverse();
						}

					aeTable sorted = new aeTable(this);

					IEnumerator<DateTime> keyEnumerator = keys.GetEnumerator();
					IEnumerator<int> columnEnumerator = noRows.GetEnumerator();

					if (keyEnumerator.MoveNext())
						{
						DateTime key = keyEnumerator.Current;

						columnEnumerator = groups[key].GetEnumerator();
						}

					for(int i = 0 ; i < columnCount ; i++)
						{
						if (!selected.Contains(i))
							{
							if (types[i] == 1)
								{
								sorted.addColumn(current.Ae0x4jvB(i), names[i]);
								}
							else if (types[i] == 2)
								{
								sorted.addColumn(current.Ae5jVBy(i), names[i]);
								}
							else if (types[i] == 3)
								{
								sorted.addColumn(current.Ae7x6j9vQ(i), names[i]);
								}
							else
								{
								sorted.Aex6qVx(names[i]);
								}
							}
						else
							{
							int source = i;

							if (columnEnumerator.MoveNext())
								{
								source = columnEnumerator.Current;
								}
							else if (keyEnumerator.MoveNext())
								{
								DateTime key = keyEnumerator.Current;
								columnEnumerator = groups[key].GetEnumerator();

								if (columnEnumerator.MoveNext())
									{
									source = columnEnumerator.Current;
									}
								}

							if (types[source] == 1)
								{
								sorted.addColumn(current.Ae0x4jvB(source), names[source]);
								}
							else if (types[source] == 2)
								{
								sorted.addColumn(current.Ae5jVBy(source), names[source]);
								}
							else if (types[source] == 3)
								{
								sorted.addColumn(current.Ae7x6j9vQ(source), names[source]);
								}
							else
								{
								sorted.Aex6qVx(names[source]);
								}
							}
						}

					Ae9k1x9g8b["ᴁ Current Table"] = sorted;
					}
				}


			// 4) Splits "/"-delimited column names into a name part and trailing "-number"
			//    suffixes, and folds columns that share a name part into one column with
			//    one row per suffix combination.
			else if (Ae4j2gQw.ContainsKey(aeCore.g[650]))
				{
				SortedDictionary<int, string> names = current.AeJ1bY3z;
				SortedDictionary<int, int> types = current.Ae7xk5qK;


				int seq = current.AeJ1bY3z.Count;
				// First pass: finds the largest number of "/" segments in any name, and maxParts
				// sizes the per-position arrays below.
				int maxParts = 0;

				for (int col = 0 ; col < seq ; col++)
					{
					string name = names[col] ?? string.Empty ;
					int partCount = 1;

					if (name.Contains('/'))
						{
						partCount = name.Split('/').Length;
						}

					if (partCount > maxParts)
						{
						maxParts = partCount;
						}
					}

				// suffixes holds the numeric suffix found for each column and segment position (0
				// means none), maxSuffix holds the largest suffix per position, and seenParts
				// holds the segment texts already recorded at each position.
				int[,] suffixes = new int[seq,maxParts];
				int[] maxSuffix = new int[maxParts];
				List<string>[] seenParts = new List<string>[maxParts];

				for (int part = 0; part < maxParts; part++)
					{
					seenParts[part] = new List<string>();
					}

				// Second pass, in column order, so recognising a suffix depends on which columns
				// came earlier.
				for (int col = 0 ; col < seq ; col++)
					{
					string name = names[col] ?? string.Empty;
					string[] parts = new string[] {name};

					if (name.Contains('/'))
						{
						parts = name.Split('/');
						}

					for (int part = 0; part < parts.Length; part++)
						{
						string text = parts[part];

						// A segment counts as suffixed only if the text after its last "-" parses
						// as int and the text before it was already seen as a whole segment at the
						// same position. Example: Q, Q-2, Q-3 give suffixes 0, 2, 3; if Q-2 came
						// before Q, it would be recorded whole and keep its own name.
						if (text.Contains('-'))
							{
							string tail = text.Substring(text.LastIndexOf('-') + 1);
							int number = 0;

							if (int.TryParse(tail, out number)) 
								{
								string head = text.Substring(0,text.LastIndexOf('-'));

								if (seenParts[part].Contains(head))
									{
									suffixes[col,part] = number;

									if (number > maxSuffix[part])
										{
										maxSuffix[part] = number;
										}
									}
								else
									{
									// The head has not been seen yet, so the segment is recorded
									// whole and later columns can use it as a head.
									suffixes[col,part] = 0;

									if (!seenParts[part].Contains(text))
										{
										seenParts[part].Add(text);
										}
									}
								}
							else
								{
								suffixes[col,part] = 0;

								if (!seenParts[part].Contains(text))
									{
									seenParts[part].Add(text);
									}
								}
							}
						else
							{
							suffixes[col,part] = 0;

							if (!seenParts[part].Contains(text))
								{
								seenParts[part].Add(text);
								}
							}
						}
					}

				// Width of each suffix slot in the key: the digit count of the largest suffix, at
				// least 1 and at most 5. Example: a largest suffix of 12 gives 2, so suffix 3 is
				// written as one g[651] copy followed by 3.
				int largest = 1;

				foreach (int value in maxSuffix)
					{
					if (largest < value)
						{
						largest = value;
						}
					}

				int digits;

				if (largest > 9999)
					{
					digits = 5;
					}
				else if (largest > 999)
					{
					digits = 4;
					}
				else if (largest > 99)
					{
					digits = 3;
					}
				else if (largest > 9)
					{
					digits = 2;
					}
				else
					{
					digits = 1;
					}

				// groupNames and groupTypes describe the output columns, groupOf maps each source
				// column to its group, and suffixKeys maps each suffix key, in sorted order, to
				// the columns that carry it.
				List<string> groupNames = new List<string>();
				List<int> groupTypes = new List<int>();
				int[] groupOf = new int[seq];
				SortedList<string, List<int>> suffixKeys = new SortedList<string, List<int>>();

				for (int col = 0 ; col < seq ; col++)
					{
					string name = names[col] ?? string.Empty;
					string[] parts = new string[] {name};

					if (name.Contains('/'))
						{
						parts = name.Split('/');
						}

					// Builds the base name (segments with suffixes removed, joined by "/") and the
					// suffix key (each position's suffix padded to the digit width).
					StringBuilder baseName = new StringBuilder();
					StringBuilder suffixKey = new StringBuilder();

					for (int part = 0; part < maxParts; part++)
						{
						if (parts.Length > part)
							{
							// A stored suffix of 0, including a literal -0, counts as none, so
							// that segment is kept whole in the base name.
							if (suffixes[col,part] == 0)
								{
								if (baseName.Length > 0)
									{
									baseName.Append('/');
									}

								baseName.Append(parts[part]);
								}
							else
								{
								string head = parts[part];
								head = head.Substring(0,head.LastIndexOf('-'));

								if (baseName.Length > 0)
									{
									baseName.Append('/');
									}

								baseName.Append(head);
								}

							char[] suffixDigits = suffixes[col,part].ToString().ToCharArray();

							int padding = digits - suffixDigits.Length;

							if (padding > 0)
								{
								for (int k = 0; k < padding; k++)
									{
									suffixKey.Append(aeCore.g[651]);
									}
								}

							suffixKey.Append(suffixDigits);

							}
						else
							{
							// A name with fewer segments than maxParts gets pad-only slots for its
							// missing positions, so every key has the same number of slots.
							for (int k = 0; k < digits; k++)
								{
								suffixKey.Append(aeCore.g[651]);
								}
							}
						}

					// Columns with the same base name share one output column. Example: Sales/East
					// and Sales-2/East both reduce to Sales/East.
					if (groupNames.Contains(baseName.ToString()))
						{
						int groupCount = groupNames.Count;

						for (int group = 0; group < groupCount; group++)
							{
							if (groupNames[group] == baseName.ToString())
								{
								groupOf[col] = group;

								int columnType = types[col];

								// Type merge: a group of type 0 takes the column's type; differing
								// nonzero types make the group type 1, which holds strings; a
								// column of type 0 leaves the group as it is.
								if (columnType != groupTypes[group])
									{
									if (groupTypes[group] == 0)
										{
										groupTypes[group] = columnType;
										}
									else if (columnType > 0)
										{
										groupTypes[group] = 1;
										}
									}
								}
							}
						}
					else
						{
						groupNames.Add(baseName.ToString());
						groupOf[col] = groupNames.Count - 1;
						groupTypes.Add(types[col]);
						}

					// Columns with the same suffix key will land in the same sub-row.
					if (suffixKeys.ContainsKey(suffixKey.ToString()))
						{
						suffixKeys[suffixKey.ToString()].Add(col);
						}
					else
						{
						suffixKeys.Add(suffixKey.ToString(), new List<int> {col});
						}
					}

				// Each suffix key's rank in sorted order becomes the sub-row of its columns.
				Dictionary<int, int> rowOfColumn = new Dictionary<int, int>();
				int rowIndex = 0;
				List<int> sharedGroups = new List<int>();

				foreach (string key in suffixKeys.Keys)
					{
					foreach (int col in suffixKeys[key])
						{
						rowOfColumn[col] = rowIndex;

						// sharedGroups starts with the groups seen under the first key.
						if (rowIndex == 0)
							{
							sharedGroups.Add(groupOf[col]);
							}
						else if (sharedGroups.Contains(groupOf[col]))
							{
							// A group that appears under any later key is removed, so sharedGroups
							// ends up holding the groups found only under the first key.
							sharedGroups.Remove(groupOf[col]);
							}
						}

					rowIndex++;
					}

					aeTable expanded = new aeTable(this);

					// Each source row becomes keyCount rows, so every output column is sized
					// rowCount times keyCount.
					int rowCount = current.Ae4kk8zX;
					int keyCount = suffixKeys.Count;
					int size = rowCount * keyCount;

					// One output column per group, created in group order; the writes below index
					// the new table's arrays by group number.
					for(int group = 0 ; group < groupNames.Count ; group++)
						{
						int groupType = groupTypes[group];

						if (groupType == 1)
							{
							string[] s = new string[size];
							expanded.addColumn(s, groupNames[group]);
							}
						else if (groupType == 2)
							{
							double?[] s = new double?[size];
							expanded.addColumn(s, groupNames[group]);
							}
						else if (groupType == 3)
							{
							DateTime?[] s = new DateTime?[size];
							expanded.addColumn(s, groupNames[group]);
							}
						else
							{
							expanded.Aex6qVx(groupNames[group]);
							}
						}

					// Converts in place, on the current table, each source column whose type
					// differs from its group's type, so the copy below can read it from the array
					// set of the group's type. Type 0 groups are not converted and their values
					// are not copied.
					for (int col = 0 ; col < seq ; col++)
						{
						int group = groupOf[col];
						int groupType = groupTypes[group];

						if (groupType != types[col])
							{
							if (groupType == 1)
								{
								current.AeX0kb0j(col, current.Aejywx(col));
								}
							else if (groupType == 2)
								{
								current.AeX0kb0j(col, current.AejQyB(col));
								}
							else if (groupType == 3)
								{
								current.AeX0kb0j(col, current.Aej8yWj(col));
								}
							}
						}

					// Copies each non-null value to row r times keyCount plus its column's
					// sub-row, and usedRows collects the sub-rows that received a value. Example:
					// with 3 keys, source row 2 and sub-row 1 write to row 7.
					for (int r = 0 ; r < rowCount ; r++)
						{
						List<int> usedRows = new List<int>();

						for (int col = 0 ; col < seq ; col++)
							{
							int group = groupOf[col];
							int groupType = groupTypes[group];

							if (groupType == 1)
								{
								string[] source = current.Ae7xy9vZ[col];

								if (source[r] != null)
									{
									string[] target = expanded.Ae7xy9vZ[group];
									int row = rowOfColumn[col];

									if (!usedRows.Contains(row))
										{
										usedRows.Add(row);
										}

									target[r * keyCount + row] = source[r];
									}
								}
							else if (groupType == 2)
								{
								double?[] source = current.Ae4j2wGX[col];

								if (source[r] != null)
									{
									double?[] target = expanded.Ae4j2wGX[group];
									int row = rowOfColumn[col];

									if (!usedRows.Contains(row))
										{
										usedRows.Add(row);
										}

									target[r * keyCount + row] = source[r];
									}
								}
							else if (groupType == 3)
								{
								DateTime?[] source = current.Ae6xY2x8q[col];

								if (source[r] != null)
									{
									DateTime?[] target = expanded.Ae6xY2x8q[group];
									int row = rowOfColumn[col];

									if (!usedRows.Contains(row))
										{
										usedRows.Add(row);
										}

									target[r * keyCount + row] = source[r];
									}
								}
							}

						// When a source row filled more than one sub-row, the values of groups
						// found only under the first key are repeated into each filled sub-row,
						// taken from the group's lowest-index column. With one or no filled
						// sub-rows, nothing is repeated.
						if  (usedRows.Count > 1)
							{
							foreach (int group in sharedGroups)
								{
								int sourceColumn = 0;

								for (int col = 0; col < groupOf.Length; col++)
									{
									if (groupOf[col] == group)
										{
										sourceColumn = col;
										break;
										}
									}

								int groupType = groupTypes[group];

								if (groupType == 1)
									{
									string[] source = current.Ae7xy9vZ[sourceColumn];
									string[] target = expanded.Ae7xy9vZ[group];

									foreach (int row in usedRows)
										{
										target[r * keyCount + row] = source[r];
										}

									continue;
									}

								if (groupType == 2)
									{
									double?[] source = current.Ae4j2wGX[sourceColumn];
									double?[] target = expanded.Ae4j2wGX[group];

									foreach (int row in usedRows)
										{
										target[r * keyCount + row] = source[r];
										}

									continue;
									}

								if (groupType == 3)
									{
									DateTime?[] source = current.Ae6xY2x8q[sourceColumn];
									DateTime?[] target = expanded.Ae6xY2x8q[group];

									foreach (int row in usedRows)
										{
										target[r * keyCount + row] = source[r];
										}
									}
								}
							}
						}

					// The expanded table goes through AeqZjV(true, false) before it replaces the
					// current table.
					aeTable result = expanded.AeqZjV(true,false);

					Ae9k1x9g8b["ᴁ Current Table"] = result;
				}

			// Every branch, including the case where no option key matches, ends here and returns
			// null.
			return null;
		}
	}
}
