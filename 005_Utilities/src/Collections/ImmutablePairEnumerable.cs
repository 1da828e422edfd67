using System.Collections;
using System.Collections.Generic;

namespace Utilities.Collections
{
    /// <summary>
    /// Provides an implementation of <see cref="IEnumerable{T}"/> using
    /// <see cref="ImmutablePair{TKey, TValue}"/>. All items of this lists are
    /// held in memory.
    /// </summary>
    /// <typeparam name="TKey">Type of the key of the items.</typeparam>
    /// <typeparam name="TValue">Type of the values of the items.</typeparam>
    public class ImmutablePairEnumerable<TKey, TValue> :
        IEnumerable<ImmutablePair<TKey, TValue>>
    {
        #region private variables
        /// <summary>
        /// Pairs are stored in insertion order. Duplicate keys are kept, and there is no lookup by
        /// key.
        /// </summary>
        private readonly List<ImmutablePair<TKey, TValue>> Values;
        #endregion
        #region constructors
        public ImmutablePairEnumerable() {
            Values = new List<ImmutablePair<TKey, TValue>>();
        }

        /// <summary>
        /// initialCapacity only pre-sizes the list, and a negative value throws.
        /// </summary>
        public ImmutablePairEnumerable(int initialCapacity) {
            Values = new List<ImmutablePair<TKey, TValue>>(initialCapacity);
        }
        #endregion
        #region members
        #region IEnumerable<ImmutablePair<Key, TValue>>
        /// <summary>
        /// Returns the enumerator for this enumerable.
        /// </summary>
        /// <returns>An enumerator the iterates over this list.</returns>
        public IEnumerator<ImmutablePair<TKey, TValue>> GetEnumerator() {
            // Changing the contents with Add during enumeration makes the list enumerator throw.
            foreach (ImmutablePair<TKey, TValue> v in Values) {
                yield return v;
            }
        }
        #endregion
        #region IEnumerable
        /// <summary>
        /// Returns the enumerator for this enumerable.
        /// </summary>
        /// <returns>An enumerator the iterates over this list.</returns>
        IEnumerator IEnumerable.GetEnumerator() {
            foreach (ImmutablePair<TKey, TValue> v in Values) {
                yield return v;
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Adds a new pair.
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        public void Add(TKey key, TValue value) {
            // The pair is created here, so callers cannot change it after adding.
            Values.Add(new ImmutablePair<TKey, TValue>(key, value));
        }
        #endregion
        #endregion
    }
}
