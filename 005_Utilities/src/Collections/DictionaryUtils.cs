using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Utilities.Collections
{
    /// <summary>
    /// Contains utilities for <see cref="IDictionary{TKey, TValue}"/>
    /// </summary>
    public static class DictionaryUtils
    {
        /// <summary>
        /// Gets the value of a <see cref="IDictionary{TKey, TValue}"/> for the specified <paramref name="key"/>,
        /// when it does not exist, the <paramref name="defaultValue"/> will be set as result
        /// </summary>
        /// <typeparam name="TKey">The key type</typeparam>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="dic">The dictionary to search in</param>
        /// <param name="key">The key to search for</param>
        /// <param name="defaultValue">The default value when the key is not found</param>
        /// <param name="insert">Whether to add the default value to the dictionary, too</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key, Func<TKey, TValue> defaultValue, bool insert = false)
        {
            if (dic is null)
            {
                throw new ArgumentNullException(nameof(dic));
            }
            if (defaultValue is null)
            {
                throw new ArgumentNullException(nameof(defaultValue));
            }
            // The factory is called only when the key is missing; a stored value is returned even
            // when it is default or null.
            if (!dic.TryGetValue(key, out var result))
            {
                result = defaultValue(key);
                if (insert)
                {
                    // Add rather than the indexer is used, so the dictionary throws if the factory
                    // adds the same key itself.
                    dic.Add(key, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the value of a <see cref="IDictionary{TKey, TValue}"/> for the specified <paramref name="key"/>,
        /// when it does not exist, the <paramref name="defaultValue"/> will be set as result
        /// </summary>
        /// <typeparam name="TKey">The key type</typeparam>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="dic">The dictionary to search in</param>
        /// <param name="key">The key to search for</param>
        /// <param name="defaultValue">The default value when the key is not found</param>
        /// <param name="insert">Whether to add the default value to the dictionary, too</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key, TValue defaultValue, bool insert = false)
        {
            if (dic is null)
            {
                throw new ArgumentNullException(nameof(dic));
            }
            // Unlike the other overload, there is no default function to check, and a null
            // defaultValue is a valid result.
            if (!dic.TryGetValue(key, out var result))
            {
                result = defaultValue;
                if (insert)
                {
                    dic.Add(key, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets some values in an <see cref="IDictionary{TKey, TValue}"/> using indices as key
        /// </summary>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="dic">The dictionary</param>
        /// <param name="startIndex">The start index to begin the output with</param>
        /// <param name="endIndex">The end index to finish the output with</param>
        /// <param name="defaultValue">The function to compute the item for a given index</param>
        /// <returns>The count of new rows</returns>
        public static int SetValues<TValue>(this IDictionary<int, TValue> dic, int startIndex, int endIndex, Func<int, TValue> defaultValue)
        {
            // For an observable dictionary the inserts are wrapped in BeginInit and EndInit, and
            // the finally block makes sure EndInit runs even when an Add or the default function
            // throws.
            if(dic is ObserveableDictionary<int, TValue> observeableDic)
            {
                try
                {
                    observeableDic.BeginInit();
                    // Both bounds are inclusive: a start of 2 and an end of 4 adds keys 2, 3 and
                    // 4. If the end is below the start, nothing is added.
                    for (int i = startIndex; i <= endIndex; i++)
                    {
                        // Add throws on a key that already exists, so the range must not overlap
                        // keys that are already in the dictionary.
                        dic.Add(i, defaultValue(i));
                    }
                }
                finally
                {
                    observeableDic.EndInit();
                }
            }
            else
            {
                for (int i = startIndex; i <= endIndex; i++)
                {
                    dic.Add(i, defaultValue(i));
                }
            }            
            // The count is computed, not counted, so it is negative when the end is below the
            // start, for example -1 for a start of 5 and an end of 3.
            return endIndex - startIndex + 1;
        }
        /// <summary>
        /// Performs an operation on a <see cref="Dictionary{TKey, TValue}"/> at the specified <paramref name="key"/>
        /// </summary>
        /// <typeparam name="TKey">The key type</typeparam>
        /// <typeparam name="TValue">The vvalue type</typeparam>
        /// <param name="dict">The dictionary</param>
        /// <param name="key">The key of the entry to update</param>
        /// <param name="operation">The function to update the entry</param>
        /// <param name="startValue">The start value</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Update<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TKey, TValue, TValue> operation, TValue startValue = default)
        {
            if(dict is null)
            {
                throw new ArgumentNullException(nameof(dict));
            }
            if (operation is null)
            {
                throw new ArgumentNullException(nameof(operation));
            }
            // A missing key runs the operation on startValue, so a counter update with a start
            // value of 0 and an operation of v + 1 stores 1 on first use.
            if (!dict.TryGetValue(key, out var value))
            {
                value = startValue;
            }
            // The indexer is used so that both inserting a new key and replacing an existing one
            // work.
            dict[key] = operation(key, value);
        }
        /// <summary>
        /// Sets a range of values in a dictionary
        /// </summary>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="startIndex">The start index of the dictionary</param>
        /// <param name="endIndex">The end index of the dictionary</param>
        /// <param name="defaultValue">A default value function for the storage item at the specified index</param>
        /// <param name="handler">Optionally a handler when an item in the dictionary changes</param>
        /// <returns>An <see cref="ObserveableDictionary{TKey, TValue}"/> with the specified range of key/value pairs</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static ObserveableDictionary<int, TValue> SetValues<TValue>(int startIndex, int endIndex, Func<int, TValue> defaultValue, ListChangedEventHandler handler)
        {
            var result = new ObserveableDictionary<int, TValue>();
            // The handler is attached after filling, so it sees none of the initial inserts.
            result.SetValues(startIndex, endIndex, defaultValue);
            if (handler is not null)
            {
                result.ItemChanged += handler;
            }
            return result;
        }
        /// <summary>
        /// Sets a range of values in a dictionary
        /// </summary>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="dict">The dictionary to fill</param>
        /// <param name="startIndex">The start index of the dictionary</param>
        /// <param name="endIndex">The end index of the dictionary</param>
        /// <param name="defaultValue">A default value for the storage item at the specified index</param>
        /// <returns>Count of inserted rows</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static int SetValues<TValue>(this IDictionary<int, TValue> dict, int startIndex, int endIndex, TValue defaultValue)
        {
            if(dict is null)
            {
                throw new ArgumentNullException(nameof(dict));
            }
            // Every key receives the same value instance; when TValue is a reference type, all
            // entries share one object.
            return dict.SetValues(startIndex, endIndex, (index) => defaultValue);
        }
        /// <summary>
        /// Sets a range of values in a dictionary
        /// </summary>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="startIndex">The start index of the dictionary</param>
        /// <param name="endIndex">The end index of the dictionary</param>
        /// <param name="handler">Optionally a handler when an item in the dictionary changes</param>
        /// <returns>An <see cref="ObserveableDictionary{TKey, TValue}"/> with the specified range of key/value pairs</returns>
        /// <param name="defaultValue">A default value for the storage item at the specified index</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static ObserveableDictionary<int, TValue> SetValues<TValue>(int startIndex, int endIndex, TValue defaultValue, ListChangedEventHandler handler)
        {
            return SetValues<TValue>(startIndex, endIndex, (index) => defaultValue, handler);
        }
    }
}
