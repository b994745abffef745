/*
 * Keeps a bindable list of entries (AeQzX9w) in step with the rows in AeJW1ww, colours each entry
 * by its selection and its position relative to Aeyjw, and edits rows: moving selected rows down
 * one place, inserting rows parsed from a text response, keeping only chosen rows, and inserting
 * or replacing a row at an index. Each entry's label is the first cell of its row with a leading
 * "FUNCTION " removed. Every editing method builds a new list from cloned rows instead of changing
 * AeJW1ww in place. It then ends with Ae0j7bb4y.Aeqj0xB(Aej7z6gw, list, cts),
 * Ae0j7bb4y.Aew8g3g(cts) and AeqxZ5g(Aej7z6gw), in that order. All property setters except AeJ9gW
 * raise PropertyChanged only when the value actually changes.
 */
using Syncfusion.Blazor.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
namespace PririTia
{
	public partial class AeKy5gY : INotifyPropertyChanged
	{
		public string Aeg0q
		{
			get
			{
				return Ae3bz;
			}
			set
			{
				if (Ae3bz != value)
				{
					Ae3bz = value;
					OnPropertyChanged("Aeg0q");
				}
			}
		}
		/// <summary>
		/// The getter never returns null; a null field reads as an empty string.
		/// </summary>
		public string Aex1b9g
		{
			get
			{
				if (Ae3j2b6j == null)
				{
					return string.Empty;
				}
				return Ae3j2b6j;
			}
			set
			{
				if (Ae3j2b6j != value)
				{
					Ae3j2b6j = value;
					OnPropertyChanged("Aex1b9g");
				}
			}
		}
		public string Ae8yV
		{
			get
			{
				if (Ae4q1jV == null)
				{
					return string.Empty;
				}
				return Ae4q1jV;
			}
			set
			{
				if (Ae4q1jV != value)
				{
					Ae4q1jV = value;
					OnPropertyChanged("Ae8yV");
				}
			}
		}
		/// <summary>
		/// Set by Aez to whether at least one entry is selected.
		/// </summary>
		public bool AeXy
		{
			get
			{
				return AejX;
			}
			set
			{
				if (AejX != value)
				{
					AejX = value;
					OnPropertyChanged("AeXy");
				}
			}
		}
		public bool AejY
		{
			get
			{
				return AeqV;
			}
			set
			{
				if (AeqV != value)
				{
					AeqV = value;
					OnPropertyChanged("AejY");
				}
			}
		}
		/// <summary>
		/// Unlike the other setters, this one raises PropertyChanged even when the same collection
		/// is assigned again.
		/// </summary>
		public ObservableCollection<string> AeJ9gW
		{
			get
			{
				return Ae6qGV;
			}
			set
			{
				Ae6qGV = value;
				OnPropertyChanged("AeJ9gW");
			}
		}
		public Brush Ae8jw
		{
			get
			{
				return Ae3bq;
			}
			set
			{
				if (Ae3bq != value)
				{
					Ae3bq = value;
					OnPropertyChanged("Ae8jw");
				}
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Does nothing when no handler is attached; each setter passes its own property name.
		/// </summary>
		public virtual void OnPropertyChanged(string AeXB6xZ)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(AeXB6xZ));
			}
		}
		/// <summary>
		/// Rebuilds AeQzX9w from scratch, one entry per row, so earlier selection and colouring are
		/// lost; each entry starts with raldaDex.g[111], the value Aez gives rows after Aeyjw.
		/// </summary>
		internal void Aey3j()
		{
			try
			{
				AeQzX9w.Clear();
				for (int i = 0; i < AeJW1ww.Count; i++)
				{
					// A row with no cells throws here; the catch below swallows it, leaving only
					// the entries added so far.
					string text = AeJW1ww[i][0];
					if (text.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
					{
						// Case-insensitive, so both "FUNCTION Foo" and "function Foo" become
						// "Foo".
						text = text.Substring("FUNCTION ".Length);
					}
					AeQzX9w.Add(new Aexq2q1x(text, false, raldaDex.g[111]));
				}
				if (AeQzX9w.Count > 0)
				{
					AeQzX9w[0].IsSelected = false;
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Unlike Aey3j, this refreshes labels in place and appends missing entries, so existing
		/// entries keep their selection and background.
		/// </summary>
		internal void Ae2x()
		{
			try
			{
				// Surplus entries are not removed one by one; a longer list is cleared and
				// rebuilt, so 5 entries against 3 rows become 3 fresh unselected entries.
				if (AeQzX9w.Count > AeJW1ww.Count)
				{
					AeQzX9w.Clear();
				}
				for (int i = 0; i < AeJW1ww.Count; i++)
				{
					string text = AeJW1ww[i][0];
					if (text.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
					{
						text = text.Substring("FUNCTION ".Length);
					}
					if (AeQzX9w.Count <= i)
					{
						AeQzX9w.Add(new Aexq2q1x(text, false, raldaDex.g[111]));
					}
					else if (AeQzX9w[i].Name != text)
					{
						// Assigned only when different, leaving unchanged entries untouched.
						AeQzX9w[i].Name = text;
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Deselects every entry and then recolours, so AeXy ends false; Aez runs even if the loop
		/// throws.
		/// </summary>
		internal void Aeqz()
		{
			try
			{
				for (int i = 0; i < AeQzX9w.Count; i++)
				{
					if (AeQzX9w[i].IsSelected)
					{
						AeQzX9w[i].IsSelected = false;
					}
				}
			}
			catch
			{
			}
			Aez();
		}
		/// <summary>
		/// Recomputes each Background: selected entries take raldaDex.g[153] wherever they are,
		/// entries before Aeyjw take g[154], the entry at Aeyjw takes a value chosen from Aex1b9g,
		/// and later entries take g[111].
		/// </summary>
		internal void Aez()
		{
			try
			{
				bool flag = false;
				for (int i = 0; i < AeQzX9w.Count; i++)
				{
					string background = AeQzX9w[i].Background;
					string text = raldaDex.g[111];
					if (AeQzX9w[i].IsSelected)
					{
						text = raldaDex.g[153];
						flag = true;
					}
					else if (i < Aeyjw)
					{
						text = raldaDex.g[154];
					}
					else if (i == Aeyjw)
					{
						if (string.IsNullOrEmpty(Aex1b9g))
						{
							text = raldaDex.g[155];
						}
						else if (Aex1b9g.StartsWith(string.Empty + '!'))
						{
							text = raldaDex.g[156];
						}
						else if (Aex1b9g.StartsWith(raldaDex.g[107]))
						{
							text = raldaDex.g[157];
						}
						else
						{
							text = raldaDex.g[155];
						}
					}
					// Written only on change, so unchanged entries are not touched.
					if (background != text)
					{
						AeQzX9w[i].Background = text;
					}
				}
				// If the loop throws, AeXy keeps its previous value.
				AeXy = flag;
			}
			catch
			{
			}
		}
		/// <summary>
		/// Index of the first selected entry, or -1 when none is selected or the scan fails.
		/// </summary>
		private int Ae2b()
		{
			int result = -1;
			try
			{
				for (int i = 0; i < AeQzX9w.Count; i++)
				{
					if (AeQzX9w[i].IsSelected)
					{
						result = i;
						break;
					}
				}
			}
			catch
			{
			}
			return result;
		}
		/// <summary>
		/// Like Ae2b but only looks past Aeyjw; with Aeyjw 2 and entries 1 and 4 selected it
		/// returns 4.
		/// </summary>
		internal int Ae6y()
		{
			int result = -1;
			try
			{
				for (int i = Aeyjw + 1; i < AeQzX9w.Count; i++)
				{
					if (AeQzX9w[i].IsSelected)
					{
						result = i;
						break;
					}
				}
			}
			catch
			{
			}
			return result;
		}
		/// <summary>
		/// All selected indices in ascending order; with no try/catch, exceptions reach the caller.
		/// </summary>
		private List<int> Aeq7q()
		{
			List<int> list = new List<int>();
			for (int i = 0; i < AeQzX9w.Count; i++)
			{
				if (AeQzX9w[i].IsSelected)
				{
					list.Add(i);
				}
			}
			return list;
		}
		/// <summary>
		/// Moves each run of rows listed in AevZ1gZ down one place by swapping it with the
		/// unselected row just below, and returns the new indices of the rows that moved, from last
		/// to first. Rows are walked bottom-up and inserted at the front, so list2 ends in normal
		/// order; list holds the displaced row while the run above it shifts down.
		/// </summary>
		internal async Task<List<int>> Ae7b3y(List<int> AevZ1gZ, CancellationTokenSource cts)
		{
			List<int> result = new List<int>();
			if (cts.IsCancellationRequested)
			{
				return result;
			}
			// Whenever raldaDex.AeXVb0y is false, work waits for raldaDex.Aekz3bz. The same wait
			// follows each awaited call before rows are read again.
			if (!raldaDex.AeXVb0y)
			{
				await raldaDex.Aekz3bz;
			}
			// Needs at least one index and at least two rows, otherwise an empty list is returned
			// and nothing is written.
			if (AevZ1gZ.Count < 1)
			{
				return result;
			}
			if (AeJW1ww.Count < 2)
			{
				return result;
			}
			bool changed = false;
			List<string> list = new List<string>();
			List<List<string>> list2 = new List<List<string>>();
			// Rows A,B,C,D with {1,2}: i=3 holds D and places C; i=2 places B; i=1 drops D above
			// them; i=0 copies A, giving A,D,B,C and result {3,2}.
			for (int i = AeJW1ww.Count - 1; i >= 0; i--)
			{
				if (list.Count == 0)
				{
					if (i == 0)
					{
						list2.Insert(0, raldaDex.Clone(AeJW1ww[i]));
					}
					else if (AevZ1gZ.Contains(i - 1) && !AevZ1gZ.Contains(i))
					{
						// Row i is unselected and the row above is selected, so row i is held back
						// and the selected row takes slot i.
						list = raldaDex.Clone(AeJW1ww[i]);
						list2.Insert(0, raldaDex.Clone(AeJW1ww[i - 1]));
						result.Add(i);
						changed = true;
					}
					else
					{
						list2.Insert(0, raldaDex.Clone(AeJW1ww[i]));
					}
				}
				else if (i == 0)
				{
					// A run starting at row 0 leaves a held row at the top, so it lands at index
					// 0; {0} on A,B gives B,A.
					list2.Insert(0, raldaDex.Clone(list));
					list.Clear();
					changed = true;
				}
				else if (AevZ1gZ.Contains(i - 1))
				{
					// The run continues upward, so this selected row also shifts down one.
					list2.Insert(0, raldaDex.Clone(AeJW1ww[i - 1]));
					result.Add(i);
					changed = true;
				}
				else
				{
					// The run has ended; the held row lands just above it.
					list2.Insert(0, raldaDex.Clone(list));
					list.Clear();
					changed = true;
				}
			}
			if (changed)
			{
				await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, list2, cts);
				await Ae0j7bb4y.Aew8g3g(cts);
				if (!raldaDex.AeXVb0y)
				{
					await raldaDex.Aekz3bz;
				}
				AeqxZ5g(Aej7z6gw);
			}
			else
			{
				// Nothing moved, as when every selected row sits at the bottom, so the input
				// indices come back unchanged and nothing is written.
				result = new List<int>(AevZ1gZ);
			}
			return result;
		}
		/// <summary>
		/// Follows exactly the same steps as Ae7b3y and returns the same kind of result.
		/// </summary>
		internal async Task<List<int>> Ae1kj(List<int> AevZ1gZ, CancellationTokenSource cts)
		{
			List<int> result = new List<int>();
			if (cts.IsCancellationRequested)
			{
				return result;
			}
			if (!raldaDex.AeXVb0y)
			{
				await raldaDex.Aekz3bz;
			}
			if (AevZ1gZ.Count < 1)
			{
				return result;
			}
			if (AeJW1ww.Count < 2)
			{
				return result;
			}
			bool changed = false;
			List<string> list = new List<string>();
			List<List<string>> list2 = new List<List<string>>();
			for (int i = AeJW1ww.Count - 1; i >= 0; i--)
			{
				if (list.Count == 0)
				{
					if (i == 0)
					{
						list2.Insert(0, raldaDex.Clone(AeJW1ww[i]));
					}
					else if (AevZ1gZ.Contains(i - 1) && !AevZ1gZ.Contains(i))
					{
						list = raldaDex.Clone(AeJW1ww[i]);
						list2.Insert(0, raldaDex.Clone(AeJW1ww[i - 1]));
						result.Add(i);
						changed = true;
					}
					else
					{
						list2.Insert(0, raldaDex.Clone(AeJW1ww[i]));
					}
				}
				else if (i == 0)
				{
					list2.Insert(0, raldaDex.Clone(list));
					list.Clear();
					changed = true;
				}
				else if (AevZ1gZ.Contains(i - 1))
				{
					list2.Insert(0, raldaDex.Clone(AeJW1ww[i - 1]));
					result.Add(i);
					changed = true;
				}
				else
				{
					list2.Insert(0, raldaDex.Clone(list));
					list.Clear();
					changed = true;
				}
			}
			if (changed)
			{
				await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, list2, cts);
				await Ae0j7bb4y.Aew8g3g(cts);
				if (!raldaDex.AeXVb0y)
				{
					await raldaDex.Aekz3bz;
				}
				AeqxZ5g(Aej7z6gw);
			}
			else
			{
				result = new List<int>(AevZ1gZ);
			}
			return result;
		}
		/// <summary>
		/// Inserts rows parsed from raldaDex.AeQKJb's response after the highest index in AevZ1gZ,
		/// or after the last row when AevZ1gZ is empty. Writes only when a row was added, then
		/// returns null; null also means cancellation, and raldaDex.g[191] means nothing was added.
		/// </summary>
		internal async Task<string> Ae5b4v(List<int> AevZ1gZ, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested)
			{
				return null;
			}
			if (!raldaDex.AeXVb0y)
			{
				await raldaDex.Aekz3bz;
			}
			string response = null;
			List<List<string>> list = new List<List<string>>();
			int num = -1;
			if (AeJW1ww.Count > 0 && AevZ1gZ.Count == 0)
			{
				list = new List<List<string>>();
				int i;
				for (i = 0; i < AeJW1ww.Count; i++)
				{
					list.Add(raldaDex.Clone(AeJW1ww[i]));
				}
			}
			else if (AeJW1ww.Count > 0)
			{
				// With 6 rows and {1,4}, num is 4: rows 0–4 are copied here, parsed rows follow,
				// then row 5 is appended later. An index past the end is clamped to the last row.
				num = AevZ1gZ[0];
				foreach (int item in AevZ1gZ)
				{
					if (item > num)
					{
						num = item;
					}
				}
				if (num >= AeJW1ww.Count)
				{
					num = AeJW1ww.Count - 1;
				}
				for (int i = 0; i <= num; i++)
				{
					list.Add(raldaDex.Clone(AeJW1ww[i]));
				}
			}
			// When raldaDex.AeqKJv() is false no rows are parsed, so the count check below returns
			// g[191].
			if (raldaDex.AeqKJv())
			{
				response = await raldaDex.AeQKJb(cts);
				if (!raldaDex.AeXVb0y)
				{
					await raldaDex.Aekz3bz;
				}
				if (!string.IsNullOrEmpty(response))
				{
					string[] array = response.Split(new string[1] { Environment.NewLine }, StringSplitOptions.None);
					// Used only when the first line equals raldaDex.g[186] and more lines follow.
					if (array.Length > 1 && array[0] == raldaDex.g[186])
					{
						List<string> list2 = new List<string>();
						bool flag = false;
						// A line starting with g[190] opens a multi-line row that gathers lines
						// until one starting with g[189], which it keeps and closes on; inside it,
						// a line starting with g[188] closes the row and opens the next. Any other
						// line is a one-cell row.
						for (int j = 1; j < array.Length; j++)
						{
							string text = array[j];
							if (string.IsNullOrEmpty(text))
							{
								continue;
							}
							// Replaced after the blank-line check, so a line holding only
							// raldaDex.g[187] still yields a cell.
							text = text.Replace(raldaDex.g[187], Environment.NewLine);
							if (flag)
							{
								if (text.StartsWith(raldaDex.g[188], StringComparison.OrdinalIgnoreCase))
								{
									list.Add(list2);
									list2 = new List<string>();
									list2.Add(text);
								}
								else if (text.StartsWith(raldaDex.g[189], StringComparison.OrdinalIgnoreCase))
								{
									list2.Add(text);
									list.Add(list2);
									list2 = new List<string>();
									flag = false;
								}
								else
								{
									list2.Add(text);
								}
								continue;
							}
							if (text.StartsWith(raldaDex.g[190], StringComparison.OrdinalIgnoreCase))
							{
								flag = true;
								list2.Add(text);
								continue;
							}
							list2.Add(text);
							list.Add(list2);
							list2 = new List<string>();
						}
						// A multi-line row still open at the end of the response is kept.
						if (list2.Count > 0)
						{
							list.Add(list2);
						}
					}
				}
				// Called after every response, parsed or not.
				await raldaDex.Aeq2ybZ(cts);
				if (!raldaDex.AeXVb0y)
				{
					await raldaDex.Aekz3bz;
				}
				response = null;
			}
			// num stays -1 when AevZ1gZ was empty (every row already copied) or there were no
			// rows, so nothing more is appended.
			if (AeJW1ww.Count > 0 && num > -1)
			{
				for (int i = num + 1; i < AeJW1ww.Count; i++)
				{
					list.Add(raldaDex.Clone(AeJW1ww[i]));
				}
			}
			// More rows than before means at least one parsed row was inserted.
			if (list.Count > AeJW1ww.Count)
			{
				await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, list, cts);
				await Ae0j7bb4y.Aew8g3g(cts);
				if (!raldaDex.AeXVb0y)
				{
					await raldaDex.Aekz3bz;
				}
				AeqxZ5g(Aej7z6gw);
				return null;
			}
			return raldaDex.g[191];
		}
		/// <summary>
		/// Writes a list made only of the rows at the indices in AevZ1gZ, in the order given, and
		/// returns what Aeqj0xB returns. Indices at or past the row count are skipped, a repeated
		/// index copies its row twice, and an empty AevZ1gZ writes an empty list.
		/// </summary>
		internal async Task<string> AeQQ7k(List<int> AevZ1gZ, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested)
			{
				return null;
			}
			if (!raldaDex.AeXVb0y)
			{
				await raldaDex.Aekz3bz;
			}
			List<List<string>> list = new List<List<string>>();
			int i;
			for (i = 0; i < AevZ1gZ.Count; i++)
			{
				if (AevZ1gZ[i] < AeJW1ww.Count)
				{
					list.Add(raldaDex.Clone(AeJW1ww[AevZ1gZ[i]]));
				}
			}
			string result = await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, list, cts);
			await Ae0j7bb4y.Aew8g3g(cts);
			if (!raldaDex.AeXVb0y)
			{
				await raldaDex.Aekz3bz;
			}
			AeqxZ5g(Aej7z6gw);
			return result;
		}
		/// <summary>
		/// Works like Ae5b4v, but the first response line must equal raldaDex.g[161], lines
		/// starting with "FUNCTION " open a multi-line row closed by one starting with
		/// raldaDex.g[162], and raldaDex.g[163] means no row was added.
		/// </summary>
		internal async Task<string> Ae1xV(List<int> AevZ1gZ, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested)
			{
				return null;
			}
			if (!raldaDex.AeXVb0y)
			{
				await raldaDex.Aekz3bz;
			}
			List<List<string>> list = new List<List<string>>();
			int last = -1;
			if (AeJW1ww.Count > 0 && AevZ1gZ.Count == 0)
			{
				list = new List<List<string>>();
				for (int i = 0; i < AeJW1ww.Count; i++)
				{
					list.Add(raldaDex.Clone(AeJW1ww[i]));
				}
			}
			else if (AeJW1ww.Count > 0)
			{
				last = AevZ1gZ[0];
				foreach (int item in AevZ1gZ)
				{
					if (item > last)
					{
						last = item;
					}
				}
				if (last >= AeJW1ww.Count)
				{
					last = AeJW1ww.Count - 1;
				}
				for (int i = 0; i <= last; i++)
				{
					list.Add(raldaDex.Clone(AeJW1ww[i]));
				}
			}
			if (raldaDex.AeqKJv())
			{
				string response = await raldaDex.AeQKJb(cts);
				if (!raldaDex.AeXVb0y)
				{
					await raldaDex.Aekz3bz;
				}
				if (!string.IsNullOrEmpty(response))
				{
					string[] array = response.Split(new string[1] { Environment.NewLine }, StringSplitOptions.None);
					if (array.Length > 1 && array[0] == raldaDex.g[161])
					{
						List<string> step = new List<string>();
						bool inFunction = false;
						for (int j = 1; j < array.Length; j++)
						{
							string line = array[j] ?? string.Empty;
							if (string.IsNullOrEmpty(line))
							{
								continue;
							}
							// The literal text \r\n with backslashes becomes a real line break,
							// since the response was already split on real ones.
							line = line.Replace("\\r\\n", Environment.NewLine);
							if (inFunction)
							{
								// Inside a function, another "FUNCTION " line closes the current
								// row and starts the next one without leaving function mode.
								if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
								{
									list.Add(step);
									step = new List<string>();
									step.Add(line);
								}
								else if (line.StartsWith(raldaDex.g[162], StringComparison.OrdinalIgnoreCase))
								{
									step.Add(line);
									list.Add(step);
									step = new List<string>();
									inFunction = false;
								}
								else
								{
									step.Add(line);
								}
							}
							else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
							{
								inFunction = true;
								step.Add(line);
							}
							else
							{
								step.Add(line);
								list.Add(step);
								step = new List<string>();
							}
						}
						if (step.Count > 0)
						{
							list.Add(step);
						}
					}
				}
				await raldaDex.Aeq2ybZ(cts);
				if (!raldaDex.AeXVb0y)
				{
					await raldaDex.Aekz3bz;
				}
			}
			if (AeJW1ww.Count > 0 && last > -1)
			{
				for (int i = last + 1; i < AeJW1ww.Count; i++)
				{
					list.Add(raldaDex.Clone(AeJW1ww[i]));
				}
			}
			// With 3 rows and nothing parsed, list still has 3 rows, so nothing is written.
			if (list.Count <= AeJW1ww.Count)
			{
				return raldaDex.g[163];
			}
			await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, list, cts);
			await Ae0j7bb4y.Aew8g3g(cts);
			if (!raldaDex.AeXVb0y)
			{
				await raldaDex.Aekz3bz;
			}
			AeqxZ5g(Aej7z6gw);
			return null;
		}
		/// <summary>
		/// Puts AebQ5v9y at Ae1vgX4q. With -1 it goes before every row and Aeqj0xB's result is
		/// returned. Otherwise the row at that index must have raldaDex.g[192] as first cell and
		/// AebQ5v9y must start with g[194]; then it replaces rows from that index up to the next
		/// row whose first cell is g[196]. Other cases return a raldaDex.g or Aev6Cv.g value
		/// without writing.
		/// </summary>
		internal async Task<string> Ae5kXB(int Ae1vgX4q, List<string> AebQ5v9y, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested)
			{
				return null;
			}
			if (!raldaDex.AeXVb0y)
			{
				await raldaDex.Aekz3bz;
			}
			if (Ae1vgX4q == -1)
			{
				List<List<string>> list = new List<List<string>>();
				// AebQ5v9y is added as given, not cloned like the existing rows.
				list.Add(AebQ5v9y);
				int i;
				for (i = 0; i < AeJW1ww.Count; i++)
				{
					list.Add(raldaDex.Clone(AeJW1ww[i]));
				}
				string result = await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, list, cts);
				await Ae0j7bb4y.Aew8g3g(cts);
				if (!raldaDex.AeXVb0y)
				{
					await raldaDex.Aekz3bz;
				}
				AeqxZ5g(Aej7z6gw);
				return result;
			}
			if (Ae1vgX4q < AeJW1ww.Count)
			{
				// These comparisons ignore case; a row starting with g[193] returns Aev6Cv.g[140],
				// and any other non-g[192] row returns Aev6Cv.g[147].
				if (!string.Equals(AeJW1ww[Ae1vgX4q][0], raldaDex.g[192], StringComparison.OrdinalIgnoreCase))
				{
					if (string.Equals(AeJW1ww[Ae1vgX4q][0], raldaDex.g[193], StringComparison.OrdinalIgnoreCase))
					{
						return Aev6Cv.g[140];
					}
				}
				else
				{
					if (!string.Equals(AebQ5v9y[0], raldaDex.g[194], StringComparison.OrdinalIgnoreCase))
					{
						return raldaDex.g[195];
					}
					List<List<string>> list = new List<List<string>>();
					int i;
					for (i = 0; i < Ae1vgX4q; i++)
					{
						list.Add(raldaDex.Clone(AeJW1ww[i]));
					}
					list.Add(AebQ5v9y);
					List<string> list2 = new List<string>();
					// Records the first cells of the replaced rows and stops at the first g[196]
					// row without advancing i, so that row is recorded and copied back below. With
					// index 2 and that row at 4, rows 2 and 3 give way to AebQ5v9y; with no such
					// row, every row from the index on is dropped.
					do
					{
						list2.Add(AeJW1ww[i][0]);
						if (string.Equals(AeJW1ww[i][0], raldaDex.g[196], StringComparison.OrdinalIgnoreCase))
						{
							break;
						}
						i++;
					}
					while (i < AeJW1ww.Count);
					// The recorded cells plus raldaDex.g[197] go to raldaDex.AekxZ with
					// Ae0j7bb4y.Aeyi6() before the new list is written.
					list2.Add(raldaDex.g[197]);
					raldaDex.AekxZ(Ae0j7bb4y.Aeyi6(), list2);
					while (i < AeJW1ww.Count)
					{
						list.Add(raldaDex.Clone(AeJW1ww[i]));
						i++;
					}
					await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, list, cts);
					await Ae0j7bb4y.Aew8g3g(cts);
					if (!raldaDex.AeXVb0y)
					{
						await raldaDex.Aekz3bz;
					}
					AeqxZ5g(Aej7z6gw);
					return null;
				}
				return Aev6Cv.g[147];
			}
			// An index at or past the row count returns raldaDex.g[198] without writing.
			return raldaDex.g[198];
		}
	}
}
