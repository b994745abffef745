/*
 * Same contract again: ordered plus generic dictionary with int-returning Add, positional Insert
 * and a TValue-typed positional indexer.
 */
namespace PririTia.zenvoLor
{
	public interface Ae8qy4b6x<TKey, TValue> :
		System.Collections.Specialized.IOrderedDictionary,
		System.Collections.Generic.IDictionary<TKey, TValue>
	{
		int Add(TKey key, TValue value);
		void Insert(int index, TKey key, TValue value);
		new TValue this[int index] { get; set; }
	}
}
