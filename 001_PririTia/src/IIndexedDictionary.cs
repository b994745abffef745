/*
 * Joins IOrderedDictionary with generic IDictionary, adding an int-returning Add, positional
 * Insert and a TValue-typed index indexer that hides the object one.
 */
namespace PririTia
{
	public interface IIndexedDictionary<TKey, TValue> :
		System.Collections.Specialized.IOrderedDictionary,
		System.Collections.Generic.IDictionary<TKey, TValue>
	{
		int Add(TKey key, TValue value);
		void Insert(int index, TKey key, TValue value);
		new TValue this[int index] { get; set; }
	}
}
