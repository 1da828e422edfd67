using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Collections
{
    /// <summary>
    /// A dictionary that keeps track of its min and max keys.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class MinMaxDictionary<TKey, TValue> : IDictionary<TKey, TValue> where TKey : IComparable<TKey>
    {
        /// <summary>
        /// Max key.
        /// </summary>
        public TKey MaxKey { get; private set; }

        /// <summary>
        /// Minimum key.
        /// </summary>
        public TKey MinKey { get; private set; }

        /// <summary>
        /// Gets the minimum key value, and will throw <see cref="InvalidOperationException"/> if it cannot be found.
        /// </summary>
        public TValue GetMinKeyValue()
        {
            // Count is checked first because MinKey keeps its last value after removals or Clear
            // and cannot show emptiness.
            if (this.Count == 0)
            {
                throw new InvalidOperationException("no elements in directory");
            }

            // Only reachable when TKey permits null and a null key was stored.
            if (this.MinKey == null)
            {
                throw new InvalidOperationException("invalid minimum key");
            }

            // Fails only if the tracked minimum key is missing from the dictionary.
            if (!this.TryGetValue(this.MinKey, out var value))
            {
                throw new InvalidOperationException("could not retrieve value for minimum key");
            }

            return value;
        }


        /// <summary>
        /// Gets the maximum key value, and will throw <see cref="InvalidOperationException"/> if it cannot be found.
        /// </summary>
        public TValue GetMaxKeyValue()
        {
            if (this.Count == 0)
            {
                throw new InvalidOperationException("no elements in directory");
            }

            if (this.MaxKey == null)
            {
                throw new InvalidOperationException("invalid maximum key");
            }

            // Fails only if the tracked maximum key is missing from the dictionary.
            if (!this.TryGetValue(this.MaxKey, out var value))
            {
                throw new InvalidOperationException("could not retrieve value for maximum key");
            }

            return value;
        }

        /// <summary>
        /// Performs a <see cref="GetMinKeyValue"/> with a descriptive return value indicating status.
        /// </summary>
        /// <param name="value">Min key value; else an empty structure.</param>
        /// <returns>True: Value returned, False: No values in dictionary.</returns>
        public bool TryGetMinKeyValue(out TValue value)
        {
            // The call to TryGetValue is to double check that GetValue would be successful and not throw an exception.
            // This function should never throw an exception.

            value = default(TValue);
            // Mirrors GetMinKeyValue's checks but reports each failure as false; value stays
            // default.
            if (this.Count == 0)
            {
                return false;
            }
            if (this.MinKey == null)
            {
                return false;
            }
            // Returns false if the tracked minimum key is missing from the dictionary.
            if (!this.TryGetValue(this.MinKey!, out value!))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs a <see cref="GetMaxKeyValue"/> with a descriptive return value indicating status.
        /// </summary>
        /// <param name="value">Max key value; else an empty structure.</param>
        /// <returns>True: Value returned, False: No values in dictionary.</returns>
        public bool TryGetMaxKeyValue(out TValue value)
        {
            // The call to TryGetValue is to double check that GetValue would be successful and not throw an exception.
            // This function should never throw an exception.

            value = default(TValue);
            if (this.Count == 0)
            {
                return false;
            }
            if (this.MaxKey == null)
            {
                return false;
            }
            // Returns false if the tracked maximum key is missing from the dictionary.
            if (!this.TryGetValue(this.MaxKey!, out value!))
            {
                return false;
            }

            return true;
        }


        private readonly Dictionary<TKey, TValue> mDictionary;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MinMaxDictionary()
        {
            this.mDictionary = new Dictionary<TKey, TValue>();
        }

        /// <inheritdoc />
        public TValue this[TKey key]
        {
            get => this.mDictionary[key];
            set
            {
                // Replacing an existing key skips Add, so the bounds need no change; only new keys
                // can move MinKey or MaxKey.
                if (this.mDictionary.ContainsKey(key))
                {
                    this.mDictionary[key] = value;
                    return;
                }

                this.Add(key, value);
            }
        }

        /// <inheritdoc />
        public ICollection<TKey> Keys => this.mDictionary.Keys;

        /// <inheritdoc />
        public ICollection<TValue> Values => this.mDictionary.Values;

        /// <inheritdoc />
        public int Count => this.mDictionary.Count;

        /// <inheritdoc />
        public bool IsReadOnly => false;


        /// <inheritdoc />
        public void Add(TKey key, TValue value)
        {
            // The inner Add runs first so a duplicate key throws before the bounds are touched.
            this.mDictionary.Add(key, value);
            // The first key seeds both bounds, also after a Clear, because the old bounds are not
            // reset.
            if (this.mDictionary.Count == 1)
            {
                this.MaxKey = key;
                this.MinKey = key;
            }
            else
            {
                // Bounds only widen: adding keys 5, 2 and 9 gives MinKey 2 and MaxKey 9.
                if ((this.MaxKey == null) || (this.MaxKey.CompareTo(key) < 0))
                {
                    this.MaxKey = key;
                }

                if ((this.MinKey == null) || (this.MinKey.CompareTo(key) > 0))
                {
                    this.MinKey = key;
                }
            }
        }

        /// <inheritdoc />
        public void Add(KeyValuePair<TKey, TValue> item) => this.Add(item.Key, item.Value);

        /// <inheritdoc />
        public void Clear() => this.mDictionary.Clear();

        /// <inheritdoc />
        public bool Contains(KeyValuePair<TKey, TValue> item) => mDictionary.Contains(item);

        /// <inheritdoc />
        public bool ContainsKey(TKey key) => this.mDictionary.ContainsKey(key);

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) =>
            ((ICollection<KeyValuePair<TKey, TValue>>)this.mDictionary).CopyTo(array, arrayIndex);

        /// <inheritdoc />
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => this.mDictionary.GetEnumerator();

        /// <inheritdoc />
        public bool Remove(TKey key)
        {
            if (!this.mDictionary.Remove(key))
            {
                return false;
            }

            if (this.mDictionary.Count > 0 && (key.CompareTo(this.MinKey) == 0 || key.CompareTo(this.MaxKey) == 0))
            {
                this.MinKey = this.mDictionary.Keys.Min();
                this.MaxKey = this.mDictionary.Keys.Max();
            }

            return true;
        }

        /// <inheritdoc />
        public bool Remove(KeyValuePair<TKey, TValue> item) => this.Remove(item.Key);

        /// <inheritdoc />
        public bool TryGetValue(TKey key, out TValue value) => this.mDictionary.TryGetValue(key, out value!);

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
