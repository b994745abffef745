/*
 * Declares WorkbookPane's nested enums, all with explicit values, and AeQ65a, which routes a
 * string tag. A tag equal to raldaDex.g[111] runs a path whose finally block resets
 * HistoryInsertIndex and Debugging and awaits AeqbbK. Any other tag, while Ae5vj1jK.Aexgq6y is
 * false, is matched inside a CancelScope against twelve strings, each branch passing a message to
 * Ae5vj1jK.AeJ3y3jJ and awaiting one method with the scope's AebQxk.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace PririTia;

public partial class WorkbookPane : INotifyPropertyChanged
{
	/// <summary>
	/// Every member carries an explicit number, so reordering members keeps stored values; repeated
	/// names are separate values, e.g. Aexw7y2w is 13 in TextMatchType but 2 in NumberMatchType and
	/// DateMatchType.
	/// </summary>
	public enum DatePeriod
	{
		Aevg1bJ = 0,
		AeKGV7w = 1,
		Ae0vbbv = 2,
		Ae5v0gVv = 3,
		AeVbyB = 4,
		Ae8k9vBB = 5,
		Ae6vx4xx = 6,
		AeKV8yy = 7,
		Ae5vBwZ = 8
	}

	public enum RunMode
	{
		None = 0,
		Interactive = 1,
		Query = 2,
		Macro = 3
	}

	public enum TextMatchType
	{
		Aevg1bJ = 0,
		AevXjB = 1,
		Ae1x9vXg = 2,
		Ae9kJ1j8b = 3,
		Ae9kvBX = 4,
		Ae7k5vBv = 5,
		AeXvkj = 6,
		AejxBZ = 7,
		Ae2j4yy3w = 8,
		Ae7xZ9z7b = 9,
		Aex0zzG = 10,
		AejYyG = 11,
		Ae0q8w3z2w = 12,
		Aexw7y2w = 13,
		Ae1jVB8q = 14,
		Aex4zQk = 15,
		AeX3jKG = 16,
		Ae5xJvZ = 17,
		AeJvBJ = 18,
		Ae6qBZ4g = 19,
		Ae2jz3z7x = 20,
		AeJQyW = 21,
		AeJ4q6yG = 22,
		AeXzq5q = 23,
		Aej5qW0z = 24,
		Ae9jZ6zj = 25,
		Ae3qJGj = 26,
		Ae1j0zZk = 27,
		AeQq2vJ = 28
	}

	public enum TargetColumnType
	{
		Aevg1bJ = 0,
		Ae9k7jX3k = 1,
		AeXVVX = 2,
		Ae9kJx7x = 3,
		AeX4v5v1q = 4,
		Aex8zQV = 5,
		Ae8xV5vZ = 6,
		Ae5kJJK = 7,
		Aex1v9k7q = 8,
		Aek7jj2x = 9
	}

	public enum DatePeriodUnit
	{
		Aevg1bJ = 0,
		Ae7b6jZ7v = 1,
		AeV5gyq = 2,
		AeK2g6vZ = 3,
		Ae3vb7bb = 4,
		AeK6g3bW = 5,
		AeV2gyX = 6
	}

	public enum EndDateAnchor
	{
		Aevg1bJ = 0,
		AevBYv = 1,
		Ae0kj4k6x = 2,
		Aek2vwZ = 3,
		Aex9v8vK = 4,
		Aek2j0x0v = 5,
		AeX9vVv = 6,
		Ae8kVW5q = 7,
		AeKvBY = 8,
		Aex8vKX = 9,
		AeKJJW = 10,
		AeXV5kV = 11,
		AeK1v0b5w = 12
	}

	public enum NumberMatchType
	{
		Aevg1bJ = 0,
		AevXjB = 1,
		Aexw7y2w = 2,
		AexJk3b = 3,
		AeQ5j0gZ = 4,
		Ae6k3jJ7g = 5,
		Aeq1w4zg = 6
	}

	public enum AggregateFunction
	{
		Aevg1bJ = 0,
		AeB2jzk = 1,
		Ae1vb6bK = 2,
		Aex8z5z6w = 3,
		Aexj6kv = 4,
		Ae4v7gvb = 5,
		Aexj8k7y = 6,
		AexVkk = 7,
		AekGv3x = 8,
		Ae9k9vy8w = 9,
		AebJQv = 10,
		AekG9k0g = 11,
		AevB8b3j = 12,
		AexzzY = 13,
		AexvkZ = 14,
		AevXXj = 15,
		AeBJQZ = 16,
		AeB9j1qQ = 17,
		Aek2gV4y = 18,
		Aek1g9vB = 19,
		AeK7vBK = 20,
		Ae7vXj3g = 21
	}

	public enum NumberFormatKind
	{
		Aevg1bJ = 0,
		Ae6b8jZX = 1,
		Aek7vYG = 2,
		Ae9xVV3j = 3,
		AeK4vY0j = 4,
		Ae6vxJv = 5,
		AeK0jjV = 6,
		Ae9vx1jy = 7,
		Ae7k1jj5y = 8,
		AekG9k0g = 9,
		AevB8b3j = 10,
		Aek2gV4y = 11,
		Aek1g9vB = 12,
		AebJQv = 13,
		Aek3v6bJ = 14
	}

	public enum DateMatchType
	{
		Aevg1bJ = 0,
		AevXjB = 1,
		Aexw7y2w = 2,
		AeVX9jk = 3,
		Ae8vBBq = 4,
		AeJXVg = 5,
		AeJvVG = 6,
		Ae5j1y9wz = 7,
		AeKg1v8q = 8
	}

	internal async Task AeQ65a(object tag)
	{
		// A null or non-string tag leaves text null, so the first Equals call throws before any
		// branch runs.
		string text = tag as string;
		if (text.Equals(raldaDex.g[111]))
		{
			Ae5vj1jK.AeJ3y3jJ(raldaDex.g[119]);
			Ae5vj1jK.AeJy9k8b();
			await Task.Delay(100);
			try
			{
				// -1 is the value the finally block resets to, so this toggle runs only when
				// HistoryInsertIndex has been set since the last reset.
				if (HistoryInsertIndex > -1)
				{
					// Flips ShowStatus between empty and raldaDex.g[48], depending on the current
					// StatusText.
					if (StatusText == raldaDex.g[48])
					{
						ShowStatus(string.Empty);
					}
					else
					{
						ShowStatus(raldaDex.g[48]);
					}
				}
				// The wait on raldaDex.Ae6k6q7zK happens only while raldaDex.Ae8xbQZ is false; the
				// other path ends with the same check.
				if (!raldaDex.Ae8xbQZ)
				{
					await raldaDex.Ae6k6q7zK;
				}
				AeQ3z();
			}
			catch
			{
			}
			finally
			{
				// The empty catch swallows any exception from the steps above, so these resets and
				// the awaited AeqbbK call always follow them.
				HistoryInsertIndex = -1;
				Debugging = false;
				await AeqbbK(Ae5vj1jK.AekzwG);
			}
		}
		else if (!Ae5vj1jK.Aexgq6y)
		{
			try
			{
				// The scope is disposed when the using block ends, whether a branch finishes or
				// throws.
				using (CancelScope operation = new CancelScope(Ae5vj1jK.AekzwG))
				{
					await Task.Delay(50);
					// Tags use even indexes 120 to 142, each with the next odd index as its
					// message, e.g. tag g[124] sends g[125] then awaits AeQ2j2q; an unmatched tag
					// only waits 50 ms.
					if (text.Equals(raldaDex.g[120]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[121]);
						await AeQ4k7b(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[122]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[123]);
						await Aeq1jz(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[124]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[125]);
						await AeQ2j2q(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[126]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[127]);
						await Ae9q5q9g(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[128]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[129]);
						await Ae7yv(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[130]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[131]);
						await AeY5k(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[132]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[133]);
						await AeGQ(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[134]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[135]);
						await Aev4b(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[136]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[137]);
						await AeVy(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[138]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[139]);
						await Aex7w(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[140]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[141]);
						await Aevv(operation.AebQxk);
					}
					else if (text.Equals(raldaDex.g[142]))
					{
						Ae5vj1jK.AeJ3y3jJ(raldaDex.g[143]);
						await AekB(operation.AebQxk);
					}
				}
			}
			catch
			{
			}
			if (!raldaDex.Ae8xbQZ)
			{
				await raldaDex.Ae6k6q7zK;
			}
		}
	}
}
