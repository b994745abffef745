/*
 * Three async actions share one pattern: each stops if the token source is already cancelled,
 * shows status entry 147 and stops when SelectedName is empty, and otherwise clears Debugging and
 * the status, takes the index list from Ae0qQ and hands it to a worker call. When raldaDex.Ae8xbQZ
 * is false they await raldaDex.Ae6k6q7zK at several points. The first and third then reset
 * HistoryInsertIndex to -1, await AeqbbK and call AeZ; the second sets AeJy instead.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Dynamic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
	public partial class WorkbookPane : INotifyPropertyChanged
	{
		public async Task APSA3JJFKckb1OG42TuiNg23xt7imU5BuJVmhyy26hY95CPitsFTXMNWPfS7(CancellationTokenSource cts)
		{
			// Cancellation is only checked here on entry; afterwards the token source is just
			// passed on to the awaited calls.
			if (cts.IsCancellationRequested) return;

			// With SelectedName empty nothing is loaded, and only the status is set.
			if (string.IsNullOrEmpty(SelectedName))
			{
				ShowStatus(raldaDex.g[147]);
				return;
			}

			// Here the SelectedName check runs before this wait, while the other two methods wait
			// first.
			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}
			Debugging = false;
			ShowStatus(string.Empty);
			var aeSnapshotIndexList = Ae0qQ();
			// The indices returned here, not the Ae0qQ list itself, are the ones reselected below.
			var aeSnapshotIndexListHasPrev = await Ae7k4j(aeSnapshotIndexList, cts);
			HistoryInsertIndex = -1;
			try
			{
				foreach (var index in aeSnapshotIndexListHasPrev)
				{
					// Indices at or beyond the current StepItems count are skipped, since the list
					// may now be shorter than when the indices were taken.
					if (index < StepItems.Count)
					{
						StepItems[index].IsSelected = true;
					}
				}
			}
			catch { }
			await AeqbbK(cts);
			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}
			AeZ();
		}

		public async Task APSAkmheCZcb1OG42TuiNg23xt7imU5BuJVmhyy26hY95CPitsFTXMNWPfS7(CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) return;

			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}
			if (string.IsNullOrEmpty(SelectedName))
			{
				ShowStatus(raldaDex.g[147]);
				return;
			}
			Debugging = false;
			ShowStatus(string.Empty);
			var aeSnapshotIndexList = Ae0qQ();
			var localMessage = await AeqQb(aeSnapshotIndexList, cts);
			if(!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}
			// A null or empty message keeps the status that was cleared before the call.
			if (!string.IsNullOrEmpty(localMessage))
			{
				ShowStatus(localMessage);
			}
			AeJy = true;
		}

		public async Task APSAp0oh8cb1OG42TuiNg23xt7imU5BuJVmhyy26hY95CPitsFTXMNWPfS7(CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) return;

			if(!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}
			if (string.IsNullOrEmpty(SelectedName))
			{
				ShowStatus(raldaDex.g[147]);
				return;
			}

			Debugging = false;
			ShowStatus(string.Empty);
			var aeSnapshotIndexList = Ae0qQ();
			var localMessage = await Ae5bB(aeSnapshotIndexList, cts);
			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}
			HistoryInsertIndex = -1;
			if (!string.IsNullOrEmpty(localMessage))
			{
				ShowStatus(localMessage);
			}
			await AeqbbK(cts);
			if(!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}
			AeZ();
		}
	}
}
