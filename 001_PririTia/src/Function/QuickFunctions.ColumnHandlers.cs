/*
 * Handles the dropdown and change events of the quick-functions panel. ArrangeFrom_Selected,
 * PivotAggregation_Selected, FilterMode_Changed and PivotByName_Changed share one guard: they
 * return while IsBusy is set, then show the busy state and store the new value. They run their
 * work under a CancelScope, route any exception into StatusText, and finally wait on raldaDex
 * before clearing IsBusy and re-rendering. PivotByName_Changed switches the column option lists
 * between plain header names and letter-prefixed labels. AeY8wg returns the current row list.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;

using Syncfusion.Blazor.DropDowns;

namespace PririTia.Function;

public partial class QuickFunctions
{
	/// <summary>
	/// Stores the chosen item, rebuilds the arrange list, then runs the stages and refreshes the
	/// opening pane with the same cancel token.
	/// </summary>
	private async Task ArrangeFrom_Selected(SelectEventArgs<string> args)
	{
		if (IsBusy || args == null)
		{
			return;
		}
		StatusText = description;
		IsBusy = true;
		await InvokeAsync(StateHasChanged);
		// The short delay lets the busy render reach the browser before the long work starts.
		await Task.Delay(50);
		try
		{
			try
			{
				Ae3xQx = args?.ItemData;
				using CancelScope scope = new(HostWindow.AebQxk);
				await BuildArrangeList();
				await RunStages(scope.AebQxk);
				await HostWindow.OpeningPane.Aeqj1k4q(scope.AebQxk);
			}
			catch (Exception exception)
			{
				// The exception text is shown only when StatusText is non-null, so a null
				// description hides the error.
				if (StatusText != null)
				{
					StatusText = $"!Exception {exception?.Message}";
				}
			}
		}
		finally
		{
			// Clearing IsBusy before raldaDex.Ae6k6q7zK completes would let a second event start
			// while that task is still running.
			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}

			IsBusy = false;
			StateHasChanged();
		}
	}

	/// <summary>
	/// Works like ArrangeFrom_Selected, but stores the aggregation choice and rebuilds the pivot
	/// list.
	/// </summary>
	private async Task PivotAggregation_Selected(SelectEventArgs<string> args)
	{
		if (IsBusy || args == null)
		{
			return;
		}
		StatusText = description;
		IsBusy = true;
		await InvokeAsync(StateHasChanged);
		await Task.Delay(50);
		try
		{
			try
			{
				AeQv4y = args?.ItemData;

				using CancelScope scope = new(HostWindow.AebQxk);

				await BuildPivotList();
				await RunStages(scope.AebQxk);
				await HostWindow.OpeningPane.Aeqj1k4q(scope.AebQxk);
			}
			catch (Exception exception)
			{
				if (StatusText != null)
				{
					StatusText = $"!Exception {exception?.Message}";
				}
			}
		}
		finally
		{
			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}

			IsBusy = false;
			StateHasChanged();
		}
	}

	private async Task FilterMode_Changed(ChangeEventArgs args)
	{
		if (IsBusy || args == null)
		{
			return;
		}
		StatusText = description;
		IsBusy = true;
		await InvokeAsync(StateHasChanged);
		await Task.Delay(50);
		try
		{
			try
			{
				// A Value that is not a string throws here and ends up in StatusText.
				Ae4xkv7v = (string)args.Value;
				using CancelScope scope = new(HostWindow.AebQxk);
				await AeQ6q7zB();
			}
			catch (Exception exception)
			{
				if (StatusText != null)
				{
					StatusText = $"!Exception {exception?.Message}";
				}
			}
		}
		finally
		{
			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}

			IsBusy = false;
			StateHasChanged();
		}
	}

	private async Task PivotByName_Changed(ChangeEventArgs args)
	{
		if (IsBusy || args == null)
		{
			return;
		}
		StatusText = description;
		IsBusy = true;
		await InvokeAsync(StateHasChanged);
		await Task.Delay(50);
		try
		{
			try
			{
				Ae2yq5w = (bool)args.Value;
				using CancelScope scope = new(HostWindow.AebQxk);

				List<string> selectedItems = [];
				List<string> optionsWithNone = [];
				List<string> options = [];
				string currentSecond = Aevy1v;
				string currentFirst = Aexk8y;
				SortedDictionary<int, string> headers = queryTable.ColumnNames;
				if (AewVW)
				{
					optionsWithNone.Add(NoPivotEntry);
					// Reads keys 0 to Count-1 of ColumnNames, so a gap in the keys throws and is
					// reported in StatusText.
					for (int i = 0; i < headers.Count; i++)
					{
						optionsWithNone.Add(headers[i]);
						// A label is matched by its letters plus a space, so the prefix for one
						// column does not also match a longer letter run. Unlike currentSecond,
						// currentFirst is not null-checked in this branch.
						if (currentFirst.StartsWith($"{raldaDex.IndexToLetters(i)} "))
						{
							currentFirst = headers[i];
						}
						options.Add(headers[i]);
						if (currentSecond != null && currentSecond.StartsWith($"{raldaDex.IndexToLetters(i)} "))
						{
							currentSecond = headers[i];
						}
					}

					// Break keeps each item to its first matching column, so each item adds at
					// most one entry.
					foreach (var item in await AeJJ4x())
					{
						for (int n = 0; n < headers.Count; n++)
						{
							if (item.StartsWith($"{raldaDex.IndexToLetters(n)} "))
							{
								selectedItems.Add(headers[n]);
								break;
							}
						}
					}
				}
				else
				{
					optionsWithNone.Add(NoPivotEntry);
					for (int i = 0; i < headers.Count; i++)
					{
						// If IndexToLetters(i) returns L and the header is Name, the label is "L
						// (Name)".
						var label = $"{raldaDex.IndexToLetters(i)} ({headers[i]})";
						optionsWithNone.Add(label);
						if (currentFirst == headers[i])
						{
							currentFirst = label;
						}
						options.Add(label);
						if (currentSecond != null && currentSecond == headers[i])
						{
							currentSecond = label;
						}
					}

					foreach (var row in await AeJJ4x())
					{
						for (int i = 0; i < headers.Count; i++)
						{
							if (row == headers[i])
							{
								var selectedLabel = $"{raldaDex.IndexToLetters(i)} ({headers[i]})";
								selectedItems.Add(selectedLabel);
								break;
							}
						}
					}
				}

				// Refills the existing collections in place instead of replacing them.
				AeG7gB.Clear();
				foreach (var x in optionsWithNone)
				{
					AeG7gB.Add(x);
				}

				Aexk8y = currentFirst;

				AeQkVJ.Clear();
				foreach (var x in options)
				{
					AeQkVJ.Add(x);
				}

				Aevy1v = currentSecond;

				AeGZ5v.Clear();
				foreach (var x in selectedItems)
				{
					AeGZ5v.Add(x);
				}
			}
			catch (Exception exception)
			{
				if (StatusText != null)
				{
					StatusText = $"!Exception {exception?.Message}";
				}
			}
		}
		finally
		{
			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}

			IsBusy = false;
			StateHasChanged();
		}
	}


	/// <summary>
	/// Waits on raldaDex first, then returns a copy of AeJzXY, or a copy of Ae0qyxq's data list
	/// when Ae0qyxq is set; a null data list gives an empty list.
	/// </summary>
	private async Task<List<string>> AeY8wg()
	{
		if (!raldaDex.Ae8xbQZ)
		{
			await raldaDex.Ae6k6q7zK;
		}
		var result = AeJzXY.ToList();
		if (Ae0qyxq != null)
		{
			var dataList = Ae0qyxq.GetDataList();
			result = dataList == null ? [] : dataList.ToList();
		}

		return result;
	}
}
