/*
 * Rebuilds the table stored under a fixed key in Aekxz5w and stores the new table back under that
 * key. Which rebuild runs depends on the keys AeJWBz holds; the branches are tried in a fixed
 * order and only the first match runs. The rebuilds are: pick columns by header name, pick columns
 * by comma-separated positions, reorder a chosen range of columns by header text, number or date,
 * or spread columns whose headers differ only by a numeric '-N' suffix into extra rows. Every
 * branch copies columns through the same type switch, where code 1 is text, 2 number and 3 date,
 * as the pivot branch's arrays show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

#pragma warning disable CS8618

namespace PririTia{

public partial class AeKyQV : INotifyPropertyChanged{

    /// <summary>
    /// Works only through its effect on Aekxz5w and always returns null. Source headers (AeJBQ6w)
    /// and types (Ae7x4xK0v) are read by index from 0 to Count-1, so both dictionaries must hold
    /// every key in that range or the indexing throws. If AeJWBz holds none of the branch keys, the
    /// table is left as it is.
    /// </summary>
    private string Aekkjx(string p) {
		const string currentKey = "ᴁ Current Table";
		// Creates an empty table on first use so every branch below has a source to read.
		if (!Aekxz5w.ContainsKey(currentKey)) {
			Aekxz5w.Add(currentKey, new aeTable(this));
		}
		aeTable source = Aekxz5w[currentKey];
		// Builds a table in the order of the names that AeQV8wv returns. The inner loop doesn't
		// stop at a match, so every source column with that header is copied. A name with no match
		// still gets a column, made by Ae2xZ3wW from the name alone. Example: names [B, X] over
		// headers A, B, B give B, B, X.
		if (AeJWBz.ContainsKey(raldaDex.g[619])) {
			aeTable result = new(this);
			SortedDictionary<int, string> headers = source.AeJBQ6w;
			SortedDictionary<int, int> types = source.Ae7x4xK0v;
			int columnCount = source.AeJBQ6w.Count;
			foreach (string name in AeQV8wv(raldaDex.g[620])) {
				bool found = false;
				for (int column = 0; column < columnCount; column++){
                    if (headers[column] == name) {
				    	found = true;
				    	// Type 3 columns are copied through AexQw1b, 2 through AeJ0v8jQ and 1
				    	// through Ae5xQ2g9q. Any other code falls back to Ae2xZ3wW, which is given
				    	// only the header, so no values of that source column are passed on.
				    	switch (types[column]) {
				    	case 3:
                            result.addColumn(source.AexQw1b(column), name);
                            break;
				    	case 2:
                            result.addColumn(source.AeJ0v8jQ(column), name);
                            break;
				    	case 1:
                            result.addColumn(source.Ae5xQ2g9q(column), name);
                            break;
				    	default:
                            result.Ae2xZ3wW(name);
                            break;
				    	}
				    }
                }
				if (!found) {
					result.Ae2xZ3wW(name);
				}
			}
			// Replaces the current table even when no names were listed, which leaves it with no
			// columns.
			Aekxz5w[currentKey] = result;
		} else if (AeJWBz.ContainsKey(raldaDex.g[622])) {
			// Position selection needs both keys; with raldaDex.g[622] alone nothing changes.
			if (AeJWBz.ContainsKey(raldaDex.g[623])) {
				aeTable result = new(this);
				SortedDictionary<int, string> headers = source.AeJBQ6w;
				SortedDictionary<int, int> types = source.Ae7x4xK0v;
				// A null or empty position string still replaces the table below, with one that
				// has no columns.
				if (Aeq6y8gz(raldaDex.g[623]) is { } positions and not "") {
					foreach (string position in positions.Split(','))
					{
						// Each comma-separated entry becomes a column index through
						// raldaDex.AejgYV. Indexes at or past the column count are skipped, and a
						// repeated entry copies its column again, in the listed order.
						int column = raldaDex.AejgYV(position);
						if (column < source.AeJBQ6w.Count){
                            switch (types[column]) {
						    	case 3:
                                    result.addColumn(source.AexQw1b(column), headers[column]);
                                    break;
						    	case 2:
                                    result.addColumn(source.AeJ0v8jQ(column), headers[column]);
                                    break;
						    	case 1:
                                    result.addColumn(source.Ae5xQ2g9q(column), headers[column]);
                                    break;
                                default:
                                    result.Ae2xZ3wW(headers[column]);
                                    break;
						    	}
					    }
                    }
                }
				Aekxz5w[currentKey] = result;
			}
		} else if (AeJWBz.ContainsKey(raldaDex.g[624])) {
			// Collects the columns to reorder from the AeQV8wv list under raldaDex.g[577],
			// skipping the marker ZZZ and any index past the end. The order of this list decides
			// the order of columns that share a sort key.
			int columnCount = source.AeJBQ6w.Count;
			SortedDictionary<int, string> headers = source.AeJBQ6w;
			SortedDictionary<int, int> types = source.Ae7x4xK0v;
			List<int> selected = [];
			List<string> positions = AeQV8wv(raldaDex.g[577]);
			foreach (string position in positions){
                if (position != "ZZZ") {
                    int column = raldaDex.AejgYV(position);
                    if (column < columnCount){
                        selected.Add(column);
                    }
                }
            }
			// ZZZ widens the selection to run from the smallest chosen column to the last column.
			// Example: with 6 columns and entries [4, ZZZ, 2], selected becomes 2, 3, 4, 5.
			// Without any valid index, ZZZ does nothing.
			if (positions.Contains("ZZZ") && selected.Count > 0) {
				selected.Sort();
				int first = selected[0];
				if (first < columnCount) {
					selected.Clear();
					for (int column = first; column < columnCount; column++){
                        selected.Add(column);
                    }
				}
			}
			// Sorts the selected columns by header text. Columns are bucketed by header, so equal
			// headers keep their selection order. Descending reverses only the order of the keys,
			// not the order inside a bucket. If neither this key nor raldaDex.g[627] or g[628] is
			// present, the selection above is dropped and the table stays as it is.
			if (AeJWBz.ContainsKey(raldaDex.g[625])) {
				bool descending = AeQ8q1jB(raldaDex.g[626]);
				Dictionary<string, List<int>> columnsByKey = [];
				List<string> keys = [];
				foreach (int column in selected) {
					if (columnsByKey.TryGetValue(headers[column], out List<int> existing)) {
						existing.Add(column);
						columnsByKey[headers[column]] = existing;
					}
					else{
                        keys.Add(headers[column]);
                        columnsByKey.Add(headers[column], [column]);
                    }
				}
				// List<string>.Sort uses the default string comparer, which compares by the
				// current culture.
				keys.Sort();
				if (descending) {
					keys.Reverse();
				}
				aeTable result = new(this);
				// The two enumerators walk the sorted buckets as one flat sequence. The column
				// enumerator runs through one bucket, and when it is spent the key enumerator
				// opens the next.
				IEnumerator<string> keyEnumerator = keys.GetEnumerator();
				IEnumerator<int> columnEnumerator = new List<int>().GetEnumerator();
				if (keyEnumerator.MoveNext()) {
					string key = keyEnumerator.Current;
					columnEnumerator = columnsByKey[key].GetEnumerator();
				}
				// Unselected columns stay where they were. Each selected slot, taken from left to
				// right, is filled with the next column of the sorted sequence. Example: headers
				// A, C, B, D with columns 1 and 2 selected, ascending, give A, B, C, D.
				for (int column = 0; column < columnCount; column++){
                    if (!selected.Contains(column)) {
				    	switch (types[column]) {
				    	case 3:
                            result.addColumn(source.AexQw1b(column), headers[column]);
                            break;
				    	case 2:
                            result.addColumn(source.AeJ0v8jQ(column), headers[column]);
                            break;
				    	case 1:
                            result.addColumn(source.Ae5xQ2g9q(column), headers[column]);
                            break;
				    	default:
                            result.Ae2xZ3wW(headers[column]);
                            break;
				    	}
				    }
				    else {
						// Starts as the slot's own column, so if the sorted sequence runs out the
						// slot keeps its original column.
						int next = column;
						if (columnEnumerator.MoveNext()) {
							next = columnEnumerator.Current;
						}
						else if (keyEnumerator.MoveNext()) {
							string key = keyEnumerator.Current;
							columnEnumerator = columnsByKey[key].GetEnumerator();
							if (columnEnumerator.MoveNext()) {
								next = columnEnumerator.Current;
							}
						}
						switch (types[next]) {
						case 3:
                            result.addColumn(source.AexQw1b(next), headers[next]);
                            break;
						case 2:
                            result.addColumn(source.AeJ0v8jQ(next), headers[next]);
                            break;
						case 1:
                            result.addColumn(source.Ae5xQ2g9q(next), headers[next]);
                            break;
						default:
                            result.Ae2xZ3wW(headers[next]);
                            break;
						}
					}
				}
				Aekxz5w[currentKey] = result;
			} else if (AeJWBz.ContainsKey(raldaDex.g[627])) {
				bool descending = AeQ8q1jB(raldaDex.g[626]);
				// Same reordering, but headers are parsed as doubles. Headers that parse to the
				// same value share one bucket and keep their selection order.
				Dictionary<double, List<int>> columnsByKey = [];
				List<double> keys = [];
				foreach (int column in selected) {
					string header = headers[column];

					double value = double.MinValue;
					// A header that fails to parse takes MinValue, so it sorts before every number.
					// Parsing follows the current culture.
					if (!double.TryParse(header, out value)) {
						value = double.MinValue;
					}
					if (columnsByKey.TryGetValue(value, out List<int> existing)) {
						existing.Add(column);
						columnsByKey[value] = existing;
					}
					else {
						keys.Add(value);
						columnsByKey.Add(value, [column]);
					}
				}
				keys.Sort();
				if (descending) {
					keys.Reverse();
				}
				aeTable result = new(this);
				IEnumerator<double> keyEnumerator = keys.GetEnumerator();
				IEnumerator<int> columnEnumerator = new List<int>().GetEnumerator();
				if (keyEnumerator.MoveNext()) {
					double key = keyEnumerator.Current;
					columnEnumerator = columnsByKey[key].GetEnumerator();
				}
				for (int column = 0; column < columnCount; column++) {
					if (!selected.Contains(column)) {
						switch (types[column]) {
						case 3:
							result.addColumn(source.AexQw1b(column), headers[column]);
							break;
						case 2:
							result.addColumn(source.AeJ0v8jQ(column), headers[column]);
							break;
						case 1:
							result.addColumn(source.Ae5xQ2g9q(column), headers[column]);
							break;
						default:
							result.Ae2xZ3wW(headers[column]);
							break;
						}
					}
					else {
						int next = column;
						if (columnEnumerator.MoveNext()) {
							next = columnEnumerator.Current;
						}
						else if (keyEnumerator.MoveNext()) {
							double key = keyEnumerator.Current;
							columnEnumerator = columnsByKey[key].GetEnumerator();
							if (columnEnumerator.MoveNext()) {
								next = columnEnumerator.Current;
							}
						}
						switch (types[next]) {
						case 3:
							result.addColumn(source.AexQw1b(next), headers[next]);
							break;
						case 2:
							result.addColumn(source.AeJ0v8jQ(next), headers[next]);
							break;
						case 1:
							result.addColumn(source.Ae5xQ2g9q(next), headers[next]);
							break;
                        default:
							result.Ae2xZ3wW(headers[next]);
							break;
						}
					}
				}
				Aekxz5w[currentKey] = result;
			} else if (AeJWBz.ContainsKey(raldaDex.g[628])) {
				bool descending = AeQ8q1jB(raldaDex.g[626]);
				Dictionary<DateTime, List<int>> columnsByKey = [];
				List<DateTime> keys = [];
				foreach (int column in selected) {
					string header = headers[column];

					var date = DateTime.MinValue;
					// On failure DateTime.TryParse sets date to DateTime.MinValue. Unparseable
					// headers therefore share one bucket that comes first when ascending and last
					// when descending. Parsing follows the current culture.
					DateTime.TryParse(header, out date);
					if (columnsByKey.TryGetValue(date, out List<int> existing)) {
						existing.Add(column);
						columnsByKey[date] = existing;
					}
					else {
						keys.Add(date);
						columnsByKey.Add(date, [column]);
					}
				}
				keys.Sort();
				if (descending) {
					keys.Reverse();
				}
				aeTable result = new(this);
				IEnumerator<DateTime> keyEnumerator = keys.GetEnumerator();
				IEnumerator<int> columnEnumerator = new List<int>().GetEnumerator();
				if (keyEnumerator.MoveNext()) {
					DateTime key = keyEnumerator.Current;
					columnEnumerator = columnsByKey[key].GetEnumerator();
				}

				for (int column = 0; column < columnCount; column++) {
					if (!selected.Contains(column)) {
						switch (types[column]) {
						case 3:
							result.addColumn(source.AexQw1b(column), headers[column]);
							break;
						case 2:
							result.addColumn(source.AeJ0v8jQ(column), headers[column]);
							break;
						case 1:
							result.addColumn(source.Ae5xQ2g9q(column), headers[column]);
							break;
							default:
							result.Ae2xZ3wW(headers[column]);
							break;
						}
					}
					else {
						int next = column;
						if (columnEnumerator.MoveNext()) {
							next = columnEnumerator.Current;
						}
						else if (keyEnumerator.MoveNext()) {
							DateTime key = keyEnumerator.Current;
							columnEnumerator = columnsByKey[key].GetEnumerator();
							if (columnEnumerator.MoveNext()) {
								next = columnEnumerator.Current;
							}
						}
						switch (types[next]) {
						case 3:
							result.addColumn(source.AexQw1b(next), headers[next]);
							break;
						case 2:
							result.addColumn(source.AeJ0v8jQ(next), headers[next]);
							break;
						case 1:
							result.addColumn(source.Ae5xQ2g9q(next), headers[next]);
							break;
							default:
							result.Ae2xZ3wW(headers[next]);
							break;
						}
					}
				}
				Aekxz5w[currentKey] = result;
			}
		} else if (AeJWBz.ContainsKey(raldaDex.g[629])) {
			SortedDictionary<int, string> headers = source.AeJBQ6w;
			SortedDictionary<int, int> types = source.Ae7x4xK0v;
			int columnCount = source.AeJBQ6w.Count, depth = 0;
			for (int column = 0; column < columnCount; column++) {
				string header = headers[column] ?? "";
				int partCount = 1;
				if (header.Contains('/')) {
					partCount = header.Split('/').Length;
				}
				if (partCount > depth) {
					depth = partCount;
				}
			}
			// suffixes[column, level] holds the numeric '-N' suffix of each segment, or 0 when
			// none applies. maxSuffix holds the largest suffix per level, and segmentNames the
			// plain segment names met so far at each level.
			int[,] suffixes = new int[columnCount, depth];
			int[] maxSuffix = new int[depth];
			List<string>[] segmentNames = new List<string>[depth];
			for (int level = 0; level < depth; level++) {
				segmentNames[level] = [];
			}
			for (int column = 0; column < columnCount; column++) {
				string header = headers[column] ?? "";
				string[] segments = [header];
				if (header.Contains('/')) {
					segments = header.Split('/');
				}
				for (int level = 0; level < segments.Length; level++) {
					string segment = segments[level];

					// A suffix only counts when the part before the last '-' has already been seen
					// at that level, so header order matters. Example: Sales, Sales-1, Sales-2
					// give suffixes 0, 1, 2. If Sales-1 comes before Sales, it is kept whole as a
					// name with suffix 0.
					if (segment.Contains('-')) {
						string tail = segment.Substring(segment.LastIndexOf('-') + 1);
						int number = 0;
						if (int.TryParse(tail, out number)) {
							string stem = segment.Substring(0, segment.LastIndexOf('-'));
							if (segmentNames[level].Contains(stem)) {
								suffixes[column, level] = number;
								if (number > maxSuffix[level]) {
									maxSuffix[level] = number;
								}
							}
							else {
								suffixes[column, level] = 0;
								if (!segmentNames[level].Contains(segment)) {
									segmentNames[level].Add(segment);
								}
							}
						}
						else {
							suffixes[column, level] = 0;
							if (!segmentNames[level].Contains(segment)) {
								segmentNames[level].Add(segment);
							}
						}
					}
					else {
						suffixes[column, level] = 0;
						if (!segmentNames[level].Contains(segment)) {
							segmentNames[level].Add(segment);
						}
					}
				}
			}
			// Width is the digit count of the largest suffix over all levels, from 1 to 5. largest
			// starts at 1, so a table without suffixes gets width 1. Example: a largest suffix of
			// 12 gives width 2.
			int largest = 1;
			foreach (int suffix in maxSuffix) {
				if (largest < suffix) {
					largest = suffix;
				}
			}
			int width = 6;
			if (largest > 9999) {
				width = 5;
			}
			else if (largest > 999) {
				width = 4;
			}
			else if (largest > 99) {
				width = 3;
			}
			else if (largest > 9) {
				width = 2;
			}else{
                width = 1;
            }
			// For each column this builds a name and a group key. The name is the header with
			// suffixes removed and the segments rejoined by '/'. The group key is each level's
			// suffix, left-padded with raldaDex.g[630] to the width, with width copies of g[630]
			// for levels the header lacks. Columns with equal names become one output column,
			// columns with equal keys form one group, and SortedList orders the groups by key.
			List<string> names = [];
			List<int> nameTypes = [];
			int[] nameIndex = new int[columnCount];
			SortedList<string, List<int>> groups = [];
			for (int column = 0; column < columnCount; column++) {
				string header = headers[column] ?? "";
				string[] segments = [header];
				if (header.Contains('/')) {
					segments = header.Split('/');
				}
				StringBuilder name = new();
				StringBuilder groupKey = new();
				for (int level = 0; level < depth; level++){
                    if (segments.Length > level) {
				    	if (suffixes[column, level] == 0) {
				    		if (name.Length > 0) {
                                name.Append('/');
                            }
                            name.Append(segments[level]);
				    	}
				    	else {
				    		string stem = segments[level];
				    		stem = stem.Substring(0, stem.LastIndexOf('-'));
				    		if (name.Length > 0) {
                                name.Append('/');
                            }
                            name.Append(stem);
				    	}
				    	// When the digit count already reaches the width, no padding is added.
				    	char[] digits = suffixes[column, level].ToString().ToCharArray();
				    	int padding = width - digits.Length;
				    	if (padding > 0) {
				    		for (int i = 0; i < padding; i++){
                                groupKey.Append(raldaDex.g[630]);
                            }
                        }
                        groupKey.Append(digits);
                    }
				    else {
				    	for (int i = 0; i < width; i++){
                            groupKey.Append(raldaDex.g[630]);
                        }
                    }
                }
				// Merges the types of columns that share a name. An untyped entry (0) takes the
				// column's type, and two different nonzero types fall back to 1, text. Example: a
				// number Sales-1 and a date Sales-2 give a text Sales column. An untyped column
				// never changes a typed entry.
				if (names.Contains(name.ToString())) {
					int nameCount = names.Count;
					for (int index = 0; index < nameCount; index++) {
						if (names[index] == name.ToString()) {
							nameIndex[column] = index;
							if (types[column] != nameTypes[index]) {
								if (nameTypes[index] == 0) {
                                    nameTypes[index] = types[column];
                                }
                                else if (types[column] > 0){
                                    nameTypes[index] = 1;
                                }
                            }
                        }
                    }
                }
                else {
					names.Add(name.ToString());
					nameIndex[column] = names.Count - 1;
					nameTypes.Add(types[column]);
				}
				if (groups.ContainsKey(groupKey.ToString())) {
					groups[groupKey.ToString()].Add(column);
				}
				else{
                    groups.Add(groupKey.ToString(), [column]);
                }
            }
			// Numbers the groups 0, 1, ... in key order. sharedNames keeps the names found in the
			// first group and in no later one; below, their values are copied into the row of
			// every filled group.
			Dictionary<int, int> groupOf = [];
			int groupNumber = 0;
			List<int> sharedNames = [];
			foreach (string key in groups.Keys) {
				foreach (int column in groups[key]) {
					groupOf[column] = groupNumber;
					if (groupNumber == 0) {
						sharedNames.Add(nameIndex[column]);
					}
					else if (sharedNames.Contains(nameIndex[column])) {
						sharedNames.Remove(nameIndex[column]);
					}
				}
				groupNumber++;
			}
			aeTable pivot = new(this);
			// The pivot gets groupCount rows per source row, and source row r in group g lands at
			// r * groupCount + g. Example: with 3 groups, row 2 in group 1 goes to row 7.
			int rowCount = source.Aek3xqV, groupCount = groups.Count, totalRows = rowCount * groupCount;
			{
				// Creates one pivot column per merged name, holding totalRows nulls. A name whose
				// merged type is 0 goes through Ae2xZ3wW instead.
				int nameCount = names.Count;
				for (int index = 0; index < nameCount; index++) {
					switch (nameTypes[index]) {
					case 1:
						string[] texts = new string[totalRows];
						pivot.addColumn(texts, names[index]);
						break;
					case 2:
						double?[] numbers = new double?[totalRows];
						pivot.addColumn(numbers, names[index]);
						break;
					case 3:
						DateTime?[] dates = new DateTime?[totalRows];
						pivot.addColumn(dates, names[index]);
						break;
                    default:
						pivot.Ae2xZ3wW(names[index]);
						break;
					}
				}
                // Converts source columns to their merged type before the copy, because the copy
                // reads the typed array that the merged type picks. This changes the current table
                // in place.
                for (int column = 0; column < columnCount; column++) {
                    int targetType = nameTypes[nameIndex[column]];
                    if (targetType != types[column]) {
                        switch (targetType) {
                        case 1:
                            source.Ae7x7xGx(column, source.Ae5j2yj8g(column));
                            break;
                        case 2:
                            source.Ae7x7xGx(column, source.Ae9jqKx(column));
                            break;
                        case 3:
                            source.Ae7x7xGx(column, source.AeJY8jw(column));
                            break;
                        }
                    }
                }
                // Only non-null values are copied, and each group that receives one is noted in
                // filledGroups. Rows of groups with no values stay null.
                for (int row = 0; row < rowCount; row++) {
                    List<int> filledGroups = [];
                    for (int column = 0; column < columnCount; column++) {
                        int target = nameIndex[column];
                        switch (nameTypes[target]) {
                        case 1:
                            string[] texts = source.Aexbw3z[column];
                            if (texts[row] != null) {
                                string[] targetTexts = pivot.Aexbw3z[target];
                                int group = groupOf[column];
                                if (!filledGroups.Contains(group)) {
                                    filledGroups.Add(group);
                                }
                                targetTexts[row * groupCount + group] = texts[row];
                            }
                            break;
                        case 2:
                            double?[] numbers = source.Ae2jw3x0b[column];
                            if (numbers[row].HasValue) {
                                double?[] targetNumbers = pivot.Ae2jw3x0b[target];
                                int group = groupOf[column];
                                if (!filledGroups.Contains(group)) {
                                    filledGroups.Add(group);
                                }
                                targetNumbers[row * groupCount + group] = numbers[row];
                            }
                            break;
                        case 3:
                            DateTime?[] dates = source.Aex5bBq[column];
                            if (dates[row].HasValue) {
                                DateTime?[] targetDates = pivot.Aex5bBq[target];
                                int group = groupOf[column];
                                if (!filledGroups.Contains(group)) {
                                    filledGroups.Add(group);
                                }
                                targetDates[row * groupCount + group] = dates[row];
                            }
                            break;
                        }
                    }
                    // When values reached more than one group, each shared name's value is copied
                    // into the row of every filled group. The value comes from the first source
                    // column mapped to that name. With a single filled group, nothing is copied.
                    if (filledGroups.Count > 1) {
                        foreach (int shared in sharedNames) {
                            int sourceColumn = 0;
                            for (int column = 0; column < nameIndex.Length; column++) {
                                if (nameIndex[column] == shared) {
                                    sourceColumn = column;
                                    break;
                                }
                            }
                            switch (nameTypes[shared]) {
                            case 1:
                                string[] texts = source.Aexbw3z[sourceColumn];
                                string[] targetTexts = pivot.Aexbw3z[shared];
                                foreach (int group in filledGroups) {
                                    targetTexts[row * groupCount + group] = texts[row];
                                }
                                break;
                            case 2:
                                double?[] numbers = source.Ae2jw3x0b[sourceColumn];
                                double?[] targetNumbers = pivot.Ae2jw3x0b[shared];
                                foreach (int group in filledGroups) {
                                    targetNumbers[row * groupCount + group] = numbers[row];
                                }
                                break;
                            case 3:
                                DateTime?[] dates = source.Aex5bBq[sourceColumn];
                                DateTime?[] targetDates = pivot.Aex5bBq[shared];
                                foreach (int group in filledGroups) {
                                    targetDates[row * groupCount + group] = dates[row];
                                }
                                break;
                            }
                        }
                    }
                }

                {
                    // The pivot goes through AeGgw(true, false), and its result replaces the
                    // current table.
                    aeTable result = pivot.AeGgw(true, false);
                    Aekxz5w[currentKey] = result;
                }
            }
	}
    // Every path ends here and returns null.
    return null;
    }

}
}
