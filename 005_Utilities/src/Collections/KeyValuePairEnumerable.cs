using System.Collections;
using System.Collections.Generic;

namespace Utilities.Collections
{
	/// <summary>
	/// class wich encapsulates <see cref="IList{KeyValuePair{TKey, TValue}}"/> in a list wich provides <see cref="Add(TKey, TValue)"/> as substitution for extension method which cannot be declared
	/// </summary>
	/// <typeparam name="TKey">key type of the dicitonary</typeparam>
	/// <typeparam name="TValue">value type of the dictionary</typeparam>
	public class KeyValuePairEnumerable<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
	{
		/// <summary>
		/// Kept as a list, so duplicate keys are allowed and insertion order is preserved.
		/// </summary>
		private readonly List<KeyValuePair<TKey, TValue>> Values;

		/// <summary>
		/// create an instance
		/// </summary>
		public KeyValuePairEnumerable()
		{
			Values = new List<KeyValuePair<TKey, TValue>>();
		}

		/// <summary>
		/// create an instance with memory allocation
		/// </summary>
		/// <param name="initialCapacity">initial size of memory allocation</param>
		public KeyValuePairEnumerable(int initialCapacity)
		{
			Values = new List<KeyValuePair<TKey, TValue>>(initialCapacity);
		}

		#region IEnumerable<KeyValuePair<TKey,TValue>> Members

		/// <summary>
		/// returns an enumerator to access the componts
		/// </summary>
		/// <returns></returns>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			foreach (var value in Values)
			{
				yield return value;
			}
		}

		#endregion IEnumerable<KeyValuePair<TKey,TValue>> Members

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			foreach (var value in Values)
			{
				yield return value;
			}
		}

		#endregion IEnumerable Members

		/// <summary>
		/// adds value
		/// </summary>
		/// <param name="key">key part of the pair</param>
		/// <param name="value">value part of the pair</param>
		public void Add(TKey key, TValue value)
		{
			this.Values.Add(new KeyValuePair<TKey, TValue>(key, value));
		}
	}
}
