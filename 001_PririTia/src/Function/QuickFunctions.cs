/*
 * Builds and parses the small script blocks that a quick-functions panel hands to the host window,
 * and keeps the panel's choice lists in step with the table named "ᴁ Current Table". Settings are
 * handled by paired methods. One reads values back out of a list of "key=value" lines (AejWKq,
 * AeYgx, AeJwk4j, Ae2jbzv). The other rebuilds that list from the current values (AeJvjX, AejVj3k,
 * Ae8qk6xZ). Async methods pass a non-empty list to HostWindow.OpeningPane.Aeq9qvk and put a fixed
 * prefix in front of any error text. Column labels appear either as plain names or as column
 * letters followed by the name in brackets, depending on AeG8wy or AewVW.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;



namespace PririTia.Function
{
    public partial class QuickFunctions : Microsoft.AspNetCore.Components.ComponentBase
	{
		#region GET SET

		public string Ae8j5zWq { get; set; }

		public string AeJ7kbv { get; set; }

		public string Aey4bj { get; set; }

		public string AeJZWz { get; set; }

		/// <summary>
		/// Fills Ae2ggv with the actions offered for the column at columnIndex, chosen by that
		/// column's type code. Codes 1, 2 and 3 each get their own list, and any other code gets
		/// all of them combined (22 entries). If the column has no type code, Ae2ggv ends up empty
		/// and AexkV becomes null.
		/// </summary>
		private void Ae9yG8g(int columnIndex, string selectedAction)
		{
			SortedDictionary<int, int> columnTypes = HostWindow.OpeningPane.NamedTables["ᴁ Current Table"].ColumnTypeCodes;
			ObservableCollection<string> nodes = [];
			string selected = null;
			if (columnTypes.ContainsKey(columnIndex))
			{
				var type = columnTypes[columnIndex];
				if (type == 1)
				{
					foreach (var key in new string[] { raldaDex.g[373], raldaDex.g[394], raldaDex.g[370], raldaDex.g[382], raldaDex.g[371], raldaDex.g[372], raldaDex.g[374], raldaDex.g[375], raldaDex.g[385], raldaDex.g[395], raldaDex.g[383], raldaDex.g[384], raldaDex.g[386], raldaDex.g[392] })
					{
						nodes.Add(key);
						if (selectedAction == key)
						{
							selected = key;
						}
					}
				}
				else if (type == 2)
				{
					foreach (var key in new string[] { raldaDex.g[370], raldaDex.g[382], raldaDex.g[398], raldaDex.g[399], raldaDex.g[400], raldaDex.g[401] })
					{
						nodes.Add(key);
						if (selectedAction == key)
						{
							selected = key;
						}
					}
				}
				else if (type == 3)
				{
					foreach (var key in new string[] { raldaDex.g[370], raldaDex.g[382], raldaDex.g[402], raldaDex.g[403], raldaDex.g[404], raldaDex.g[405] })
					{
						nodes.Add(key);
						if (selectedAction == key)
						{
							selected = key;
						}
					}
				}
				else
				{
					foreach (var key in new string[] { raldaDex.g[373], raldaDex.g[394], raldaDex.g[370], raldaDex.g[382], raldaDex.g[371], raldaDex.g[372], raldaDex.g[374], raldaDex.g[375], raldaDex.g[385], raldaDex.g[395], raldaDex.g[383], raldaDex.g[384], raldaDex.g[386], raldaDex.g[392], raldaDex.g[398], raldaDex.g[399], raldaDex.g[400], raldaDex.g[401], raldaDex.g[402], raldaDex.g[403], raldaDex.g[404], raldaDex.g[405] })
					{
						nodes.Add(key);
						if (selectedAction == key)
						{
							selected = key;
						}
					}
				}
				// If selectedAction is null or not in the chosen list, the first entry is used;
				// for a type-2 column that is the first of its six actions.
				if (nodes.Count > 0 && selected == null)
				{
					selected = nodes[0];
				}
			}
			// Ae2ggv is cleared and refilled in place rather than replaced, so existing references
			// to that collection stay valid.
			if (nodes != Ae2ggv)
			{
				Ae2ggv.Clear();
				foreach (string item in nodes)
				{
					Ae2ggv.Add(item);
				}
				AexkV = selected;
			}
		}

		/// <summary>
		/// Rebuilds the column list Aeq6kV5k from the current table and keeps the earlier choice
		/// Ae2v3yY if an entry with exactly the same text is still there. It then refills AeJzXY
		/// from the prefixed lines of Ae0bX4vV. On any exception it writes the message to
		/// StatusText and returns false.
		/// </summary>
		private bool Ae2jbzv()
		{
			try
			{
				AeQg8zX = HostWindow.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
				// The old choice must be saved before Ae2v3yY is cleared. Matching is by exact
				// text, so changing AeG8wy between calls changes the label form and the choice
				// falls back to the first entry.
				string previous = Ae2v3yY;
				Ae2v3yY = null;
				Aeq6kV5k.Clear();
				if (AeG8wy)
				{
					for (int fi = 0; fi < AeQg8zX.Count; fi++)
					{
						Aeq6kV5k.Add(AeQg8zX[fi]);
						if (AeQg8zX[fi] == previous)
						{
							Ae2v3yY = AeQg8zX[fi];
						}
					}
				}
				else
				{
					// For a column named Price, the label is the letters from IndexToLetters
					// followed by " (Price)".
					for (int fi = 0; fi < AeQg8zX.Count; fi++)
					{
						// Without this flag each entry becomes the column letters followed by the
						// name in brackets, and the earlier choice is held and matched in that form.
						string label = raldaDex.IndexToLetters(fi) + " (" + AeQg8zX[fi] + ")";
						Aeq6kV5k.Add(label);
						if (label == previous)
						{
							Ae2v3yY = label;
						}
					}
				}

				// This is only a fallback, used when the earlier choice is no longer in the
				// list.
				if (Ae2v3yY == null && Aeq6kV5k.Count > 0)
				{
					Ae2v3yY = Aeq6kV5k[0];
				}

				AeJzXY.Clear();
				foreach (string item in Ae0bX4vV)
				{
					if (item.StartsWith(raldaDex.g[6920], StringComparison.OrdinalIgnoreCase))
					{
						// The value is everything after the first '='; with no '=' IndexOf gives
						// -1 and the whole line is kept, and "k=a=b" yields "a=b".
						string fi = item.Substring(item.IndexOf('=') + 1);
						// A value ending in a space and ♦ gets one more trailing space, so "Total
						// ♦" becomes "Total ♦ ".
						if (fi != null && fi.EndsWith(' ' + "♦"))
						{
							fi += " ";
						}
						AeJzXY.Add(fi);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				StatusText = "!Exception " + ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Rebuilds Ae0bX4vV from what AeY8wg returns: a FUNCTION header, one prefixed line per
		/// action, and a closing line. The prefix is the one Ae2jbzv matches when reading the block
		/// back. With no actions the list stays empty.
		/// </summary>
		private async Task Ae8qk6xZ()
		{
			Ae0bX4vV.Clear();
			List<string> actions = await AeY8wg();
			if (actions.Count > 0)
			{
				Ae0bX4vV.Add("FUNCTION " + raldaDex.g[536]);
				foreach (string item in actions)
				{
					Ae0bX4vV.Add(raldaDex.g[6920] + item);
				}
				Ae0bX4vV.Add(raldaDex.g[1253]);
			}

		}
		/// <summary>
		/// Checks a fresh result from AeY8wg rather than Ae0bX4vV itself, so the block it sends is
		/// whatever Ae8qk6xZ last built. Returns null when nothing is sent, otherwise the host's
		/// result, with a prefix in front when it holds an error.
		/// </summary>
		private async Task<string> AeqW0bg(CancellationTokenSource cts)
		{
			string error = null;
			List<string> actions = await AeY8wg();
			if (actions.Count > 0)
			{
				error = await HostWindow.OpeningPane.Aeq9qvk(Ae0bX4vV, false, cts);
				if (!string.IsNullOrEmpty(error))
				{
					return raldaDex.g[7244] + error;
				}
			}
			return error;
		}

		/// <summary>
		/// Clears both lists, then runs the rebuild, RunStages and Aeqj1k4q in that order inside
		/// one CancelScope, so all three share the scope's token source. AeJzXY stays empty until
		/// Ae2jbzv runs again.
		/// </summary>
		private async Task AegYk()
		{
			Ae0bX4vV.Clear();
			AeJzXY.Clear();
			using (CancelScope session = new CancelScope(HostWindow.AebQxk))
			{
				await Ae8qk6xZ();
				await RunStages(session.AebQxk);

				await HostWindow.OpeningPane.Aeqj1k4q(session.AebQxk);
			}
		}


		/// <summary>
		/// The last matching line in top wins; when none matches, AeJZ6yG stays null.
		/// </summary>
		private bool AejWKq()
		{
			try
			{
				AeJZ6yG = null;
				foreach (string item in top)
				{
					if (item.StartsWith(raldaDex.g[6954], StringComparison.OrdinalIgnoreCase))
					{
						AeJZ6yG = item.Substring(item.IndexOf('=') + 1);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				StatusText = "!Exception " + ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Rebuilds top as a five-line block carrying AeJZ6yG in its header and in the prefixed
		/// line that AejWKq reads back. When AeJZ6yG is empty or equals one fixed value, top stays
		/// empty and Ae0jZBX sends nothing.
		/// </summary>
		private void AeJvjX()
		{
			top.Clear();
			if (!string.IsNullOrEmpty(AeJZ6yG) && AeJZ6yG != raldaDex.g[652])
			{
				top.Add(raldaDex.g[7245] + AeJZ6yG);
				top.Add(raldaDex.g[6955]);
				top.Add(raldaDex.g[6956]);
				top.Add(raldaDex.g[6954] + AeJZ6yG);
				top.Add(raldaDex.g[1254]);
			}
		}
		/// <summary>
		/// Same pattern as AeqW0bg, but gated on top having lines and with its own error prefix.
		/// </summary>
		private async Task<string> Ae0jZBX(CancellationTokenSource cts)
		{
			string error = null;
			if (top.Count > 0)
			{
				error = await HostWindow.OpeningPane.Aeq9qvk(top, false, cts);
				if (!string.IsNullOrEmpty(error))
				{
					return raldaDex.g[7246] + error;
				}
			}
			return error;
		}


		/// <summary>
		/// Reads the four string properties back from Ae9jgZ0v, and a line containing the end
		/// marker switches Ae2qByq to 2. Unlike AeJwk4j it resets nothing first, so values missing
		/// from the list keep their earlier contents.
		/// </summary>
		private bool AeYgx()
		{
			try
			{
				if (Ae9jgZ0v.Count > 0)
				{
					foreach (string item in Ae9jgZ0v)
					{
						if (item.Contains(raldaDex.g[1255]))
						{
							Aeq9q2j4x = false;
							Ae2qByq = 2;
						}
						else if (item.StartsWith(raldaDex.g[6864], StringComparison.OrdinalIgnoreCase))
						{
							string fi = item.Substring(item.IndexOf('=') + 1);
							Ae8j5zWq = fi;
						}
						else if (item.StartsWith(raldaDex.g[6793], StringComparison.OrdinalIgnoreCase))
						{
							string fi = item.Substring(item.IndexOf('=') + 1);
							AeJ7kbv = fi;
						}
						else if (item.StartsWith(raldaDex.g[6693], StringComparison.OrdinalIgnoreCase))
						{
							string fi = item.Substring(item.IndexOf('=') + 1);
							Aey4bj = fi;
						}
						else if (item.StartsWith(raldaDex.g[6244], StringComparison.OrdinalIgnoreCase))
						{
							string fi = item.Substring(item.IndexOf('=') + 1);
							AeJZWz = fi;
						}
					}
				}

				return true;
			}
			catch (Exception ex)
			{
				// The message is written only when StatusText already holds a value, so a null
				// status stays null.
				if (StatusText != null)
				{
					StatusText = "!Exception " + ex?.Message;
				}
				return false;
			}
		}
		/// <summary>
		/// Same send-and-prefix pattern, applied to Ae9jgZ0v.
		/// </summary>
		private async Task<string> Ae2k1vx(CancellationTokenSource cts)
		{
			string error = null;
			if (Ae9jgZ0v.Count > 0)
			{
				error = await HostWindow.OpeningPane.Aeq9qvk(Ae9jgZ0v, false, cts);
				if (!string.IsNullOrEmpty(error))
				{
					return raldaDex.g[7247] + error;
				}
			}
			return error;
		}
		/// <summary>
		/// Resets the mode and its options to defaults, then returns false without parsing when
		/// outputCell lacks "!". When Ae9jgZ0v has lines, AeJ1b8w1q is not read at all. Each item
		/// is tested against the prefixes in order, and only its first match applies.
		/// </summary>
		private bool AeJwk4j()
		{
			try
			{
				Ae2kzZV = raldaDex.g[7248];
				Ae2qByq = 0;
				Aeq9q2j4x = false;
				AeJKxY = raldaDex.g[7033];

				if (string.IsNullOrEmpty(outputCell) || !outputCell.Contains("!"))
				{
					return false;
				}

				if (Ae9jgZ0v.Count > 0)
				{
					foreach (string item in Ae9jgZ0v)
					{
						if (item.Contains(raldaDex.g[1255]))
						{
							Aeq9q2j4x = false;
							Ae2qByq = 2;
						}
						else if (item.StartsWith(raldaDex.g[6864], StringComparison.OrdinalIgnoreCase))
						{
							string fi = item.Substring(item.IndexOf('=') + 1);
							Ae8j5zWq = fi;
						}
						else if (item.StartsWith(raldaDex.g[6793], StringComparison.OrdinalIgnoreCase))
						{
							string fi = item.Substring(item.IndexOf('=') + 1);
							AeJ7kbv = fi;
						}
						else if (item.StartsWith(raldaDex.g[6693], StringComparison.OrdinalIgnoreCase))
						{
							string fi = item.Substring(item.IndexOf('=') + 1);
							Aey4bj = fi;
						}
						else if (item.StartsWith(raldaDex.g[6244], StringComparison.OrdinalIgnoreCase))
						{
							string fi = item.Substring(item.IndexOf('=') + 1);
							AeJZWz = fi;
						}
					}
				}
				else if (AeJ1b8w1q.Count > 0)
				{
					foreach (string item in AeJ1b8w1q)
					{
						if (item.StartsWith(raldaDex.g[6802], StringComparison.OrdinalIgnoreCase))
						{
							Aeq9q2j4x = true;
						}
						else if (item.StartsWith(raldaDex.g[7044], StringComparison.OrdinalIgnoreCase))
						{
							AeJKxY = raldaDex.g[7035];
						}
						else if (item.StartsWith(raldaDex.g[342], StringComparison.OrdinalIgnoreCase))
						{
							AeJKxY = raldaDex.g[7033];
						}
						else if (item.StartsWith(raldaDex.g[7036], StringComparison.OrdinalIgnoreCase))
						{
							AeJKxY = raldaDex.g[7037];
						}
						else if (item.Contains(raldaDex.g[515]))
						{
							Aeq9q2j4x = false;
							Ae2qByq = 1;
						}
						else if (item.StartsWith(raldaDex.g[6371], StringComparison.OrdinalIgnoreCase))
						{
							Ae2kzZV = raldaDex.g[6366];
						}
						else if (item.StartsWith(raldaDex.g[6372], StringComparison.OrdinalIgnoreCase))
						{
							Ae2kzZV = raldaDex.g[6368];
						}
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				if (StatusText != null)
				{
					StatusText = "!Exception " + ex?.Message;
				}
				return false;
			}
		}

		/// <summary>
		/// Rebuilds Ae9jgZ0v and AeJ1b8w1q from the current settings, the reverse of AeJwk4j. Modes
		/// 0 and 1 fill only AeJ1b8w1q, and mode 2 fills both. Any other mode, or an outputCell
		/// without "!", leaves both empty.
		/// </summary>
		private void AejVj3k()
		{
			Ae9jgZ0v.Clear();
			AeJ1b8w1q.Clear();
			if (string.IsNullOrEmpty(outputCell) || !outputCell.Contains("!"))
			{
				return;
			}

			// Splits at the first "!", so "Data!B2" gives "Data" and "B2" before the fixed text is
			// removed from each part.
			string sheet = outputCell.Substring(0, outputCell.IndexOf("!")).Replace(raldaDex.g[168], string.Empty);
			string cell = outputCell.Substring(outputCell.IndexOf("!") + 1).Replace(raldaDex.g[169], string.Empty);
			if (Ae2qByq == 1)
			{
				AeJ1b8w1q.Add("FUNCTION " + raldaDex.g[6370] + outputCell);
				AeJ1b8w1q.Add("set worksheet=" + sheet);
				AeJ1b8w1q.Add("set topleftcell=" + cell);
				// Only two values of Ae2kzZV add an option line; the default set by AeJwk4j adds
				// none.
				if (Ae2kzZV == raldaDex.g[6366])
				{
					AeJ1b8w1q.Add(raldaDex.g[6371]);
				}
				else if (Ae2kzZV == raldaDex.g[6368])
				{
					AeJ1b8w1q.Add(raldaDex.g[6372]);
				}
				AeJ1b8w1q.Add(raldaDex.g[515]);
			}
			else if (Ae2qByq == 0)
			{
				AeJ1b8w1q.Add("FUNCTION " + raldaDex.g[356] + outputCell);
				AeJ1b8w1q.Add("set worksheet=" + sheet);
				AeJ1b8w1q.Add("set topleftcell=" + cell);
				if (Aeq9q2j4x)
				{
					AeJ1b8w1q.Add(raldaDex.g[6802]);
				}
				// Any AeJKxY value other than the first two falls through to the third option
				// line.
				if (AeJKxY == raldaDex.g[7033])
				{
					AeJ1b8w1q.Add(raldaDex.g[342]);
				}
				else if (AeJKxY == raldaDex.g[7035])
				{
					AeJ1b8w1q.Add(raldaDex.g[7044]);
				}
				else
				{
					AeJ1b8w1q.Add(raldaDex.g[7036]);
				}
				AeJ1b8w1q.Add(raldaDex.g[343]);
			}
			else if (Ae2qByq == 2)
			{
				Ae9jgZ0v.Add("FUNCTION " + raldaDex.g[7249] + AeJ7kbv);
				Ae9jgZ0v.Add(raldaDex.g[6864] + Ae8j5zWq);
				Ae9jgZ0v.Add(raldaDex.g[6793] + AeJ7kbv);
				Ae9jgZ0v.Add(raldaDex.g[6693] + Aey4bj);
				Ae9jgZ0v.Add(raldaDex.g[6244] + AeJZWz);
				Ae9jgZ0v.Add(raldaDex.g[1255]);

				AeJ1b8w1q.Add("FUNCTION " + raldaDex.g[356] + outputCell);
				AeJ1b8w1q.Add("set worksheet=" + sheet);
				AeJ1b8w1q.Add("set topleftcell=" + cell);
				AeJ1b8w1q.Add(raldaDex.g[343]);
			}
		}

		/// <summary>
		/// Reads and writes AeJx3zY directly and raises no change notification.
		/// </summary>
		public string StatusText
		{
			get { return AeJx3zY; }
			set { AeJx3zY = value; }
		}
		#endregion GET SET

		/// <summary>
		/// Returns one of three fixed strings: the first when the status equals description, the
		/// second when it equals the waiting text, and the third otherwise.
		/// </summary>
		public string AeKkQj
		{
			get
			{
				if (AeJx3zY == description)
				{
					return raldaDex.g[4806];
				}
				if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
				{
					return raldaDex.g[4807];
				}
				return raldaDex.g[4808];
			}
		}
		#region GET SET

		/// <summary>
		/// These flags raise OnPropertyChanged on every set, even when the value is unchanged.
		/// </summary>
		public bool AeXy9jg
		{
			get { return Ae1xq3b3g; }
			set { Ae1xq3b3g = value; OnPropertyChanged("AeXy9jg"); }
		}

		public bool Ae3vqyB
		{
			get { return Ae9kK0k5b; }
			set { Ae9kK0k5b = value; OnPropertyChanged("Ae3vqyB"); }
		}

		public bool AekKZZ
		{
			get { return Ae7xyW0j; }
			set { Ae7xyW0j = value; OnPropertyChanged("AekKZZ"); }
		}

		public bool AeV1v5x1x
		{
			get { return AeKwk2z; }
			set { AeKwk2z = value; OnPropertyChanged("AeV1v5x1x"); }
		}

		public bool AeKyyz
		{
			get { return AeKQZ5q; }
			set { AeKQZ5q = value; OnPropertyChanged("AeKyyz"); }
		}

		public bool AeJ3z6y4k
		{
			get { return Ae8qykZ; }
			set { Ae8qykZ = value; OnPropertyChanged("AeJ3z6y4k"); }
		}

		public bool Ae7jzxV
		{
			get { return Ae8qyx5z; }
			set { Ae8qyx5z = value; OnPropertyChanged("Ae7jzxV"); }
		}
		#endregion GET SET

		/// <summary>
		/// Notifies only when the value actually changes.
		/// </summary>
		public bool AewVW
		{
			get { return Ae2yq5w; }
			set
			{
				if (Ae2yq5w != value)
				{
					Ae2yq5w = value;
					OnPropertyChanged("AewVW");
				}
			}
		}

		public string Aexk8y
		{
			get { return AeJvB; }
			set
			{
				if (AeJvB != value)
				{
					AeJvB = value;
					OnPropertyChanged("Aexk8y");
				}
			}
		}
		/// <summary>
		/// Lists queryTable's columns, skipping type-2 columns and the two labels already chosen in
		/// AeJvB and Aekbb. If that leaves nothing, the type filter is dropped. AeGZ5v is replaced
		/// only when the result differs from what AeJJ4x returns, and Ae7jzxV is false only when
		/// AeJvB equals NoPivotEntry.
		/// </summary>
		private async Task AeWZ3q(CancellationTokenSource cts)
		{
			List<string> columns = [];
			SortedDictionary<int, string> names = queryTable.ColumnNames;
			SortedDictionary<int, int> types = queryTable.ColumnTypeCodes;
			foreach (int fi in names.Keys)
			{
				if (types[fi] != 2)
				{
					string label = names[fi];
					if (!AewVW)
					{
						label = raldaDex.IndexToLetters(fi) + " (" + names[fi] + ")";
					}
					if (label != AeJvB && label != Aekbb)
					{
						columns.Add(label);
					}
				}
			}
			// For a table whose columns are all type 2, the first pass is empty and the second
			// pass lists them.
			if (columns.Count == 0)
			{
				foreach (int fi in names.Keys)
				{
					string label = names[fi];
					if (!AewVW)
					{
						label = raldaDex.IndexToLetters(fi) + " (" + names[fi] + ")";
					}
					if (label != AeJvB && label != Aekbb)
					{
						columns.Add(label);
					}
				}
			}

			// Comparison is by position, so the same labels in a new order count as a change.
			bool same = true;
			List<string> previous = await AeJJ4x();
			if (previous.Count != columns.Count)
			{
				same = false;
			}
			else
			{
				for (int i = 0; i < columns.Count; i++)
				{
					if (columns[i] != previous[i])
					{
						same = false;
						break;
					}
				}
			}
			if (!same)
			{
				AeGZ5v.Clear();
				foreach (string item in columns)
				{
					AeGZ5v.Add(item);
				}
			}

			if (AeJvB == NoPivotEntry)
			{
				Ae7jzxV = false;
			}
			else
			{
				Ae7jzxV = true;
			}
		}

		public string[] AeJjb
		{
			get { return AeqBq; }
			set { AeqBq = value; OnPropertyChanged("AeJjb"); }
		}

		public string Aevy1v
		{
			get { return Aekbb; }
			set
			{
				if (Aekbb != value)
				{
					Aekbb = value;
					OnPropertyChanged("Aevy1v");
				}
			}
		}


		public string Ae0jq1x
		{
			get { return AeQv4y; }
			set
			{
				if (AeQv4y != value)
				{
					AeQv4y = value;
					OnPropertyChanged("Ae0jq1x");
				}
			}
		}
		/// <summary>
		/// Array values are compared by reference, so a new array with the same contents still
		/// notifies.
		/// </summary>
		public string[] Ae0qz8q1w
		{
			get { return AeW6xB; }
			set
			{
				if (AeW6xB != value)
				{
					AeW6xB = value;
					OnPropertyChanged("Ae0qz8q1w");
				}
			}
		}
		#region GET SET

		public string Ae0xBYk
		{
			get { return Ae2xQb3k; }
			set { Ae2xQb3k = value; OnPropertyChanged("Ae0xBYk"); }
		}

		public string Aek8q3v
		{
			get { return Ae3xQx; }
			set { Ae3xQx = value; OnPropertyChanged("Aek8q3v"); }
		}
		public string Ae9j7zk
		{
			get { return AeqV8z; }
			set { AeqV8z = value; OnPropertyChanged("Ae9j7zk"); }
		}

		public string AekJ1x
		{
			get { return AeXQy; }
			set { AeXQy = value; OnPropertyChanged("AekJ1x"); }
		}

		#endregion GET SET
		public string[] AeVGZ
		{
			get { return Ae7kBG; }
			set { Ae7kBG = value; OnPropertyChanged("AeVGZ"); }
		}

		public string AexkV
		{
			get { return AejvK; }
			set { AejvK = value; OnPropertyChanged("AexkV"); }
		}

		public string AeQWwb
		{
			get { return AeqV6kB; }
			set { AeqV6kB = value; OnPropertyChanged("AeQWwb"); }
		}
		public bool AeY5vv
		{
			get { return Ae3bqv; }
			set { Ae3bqv = value; OnPropertyChanged("AeY5vv"); }
		}

		public string Ae8k2z1qz
		{
			get { return Ae4xkv7v; }
			set { Ae4xkv7v = value; OnPropertyChanged("Ae8k2z1qz"); }
		}

		#region GET SET

		public bool AeG8wy
		{
			get { return AeWXK; }
			set { AeWXK = value; OnPropertyChanged("AeG8wy"); }
		}

		#endregion GET SET

		public string[] AeYgj
		{
			get { return AeBXz; }
			set { AeBXz = value; OnPropertyChanged("AeYgj"); }
		}

		/// <summary>
		/// Set by Ae2jbzv, which clears it and then restores or defaults it, raising a notification
		/// each time.
		/// </summary>
		public string Ae2v3yY
		{
			get { return Aek6bw; }
			set { Aek6bw = value; OnPropertyChanged("Ae2v3yY"); }
		}

		#region GET SET

		public string AeJZ6yG
		{
			get { return AeQ0yKv; }
			set { AeQ0yKv = value; OnPropertyChanged("AeJZ6yG"); }
		}

		/// <summary>
		/// Selects which blocks AejVj3k builds: 0, 1 and 2 are handled, and other values give empty
		/// lists.
		/// </summary>
		private int Ae2qByq { get; set; }

		public bool Aeq9q2j4x
		{
			get { return AeGK3y; }
			set { AeGK3y = value; OnPropertyChanged("Aeq9q2j4x"); }
		}

		public string AeJKxY
		{
			get { return AeJq1qQ; }
			set { AeJq1qQ = value; OnPropertyChanged("AeJKxY"); }
		}
		#endregion GET SET
	}
}
