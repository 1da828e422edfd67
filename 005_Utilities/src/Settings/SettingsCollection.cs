using System;
using System.Collections;
using System.Collections.Generic;
namespace Utilities.Settings {
   	 /////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>   A settings collection.  </summary>
	public class SettingsCollection : SettingsBase, IList<ISettings> {
		/// <summary>
		/// Order is priority: GetString returns the first source that has the key.
		/// </summary>
		private readonly List<ISettings> mSettings;
        /// <summary>   Initializes a new instance of the <see cref="SettingsCollection"/> class.   </summary>
        public SettingsCollection() : base() => mSettings = new List<ISettings>();

		/// <summary>   Gets the filename.    </summary>
		/// <value> The filename of the file.   </value>
        public override string Location => string.Empty;

        /// <summary>   Sets the string.    </summary>
        /// <exception cref="NotSupportedException"> Thrown when the requested operation is not supported. </exception>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool SetString(string section, string key, string value) => throw new NotSupportedException("SettingsCollection is readonly");

        /// <summary>   Removes the given section and key.    </summary>
        /// <exception cref="NotSupportedException"> Thrown when the requested operation is not supported. </exception>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool Remove(string section, string key) => throw new NotSupportedException("SettingsCollection is readonly");

        /// <summary>   Gets a string.    </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool GetString(string section, string key, out string value, string defaultValue) {
			// The collection refuses writes and removes, yet its list of sources can still be
			// changed through the IList members.
			value = defaultValue;
			foreach (ISettings LItem in mSettings) {
				// A failing source may overwrite value with the default; the loop only returns
				// true on a hit.
				if (LItem.GetString(section, key, out value, defaultValue))
                    return true;
			}
			// With no sources, or no hit, value stays defaultValue.
			return false;
		}

        /// <summary>   Gets or sets the indexer.    </summary>
        /// <param name="index">    Zero-based index of the.    </param>
        /// <returns>   The indexer value.   </returns>
        public ISettings this[int index] 
        { 
            // The indexer, Insert and Remove change which source is asked first.
            get => mSettings[index]; 
            set => mSettings[index] = value; 
        }

        /// <summary>   Gets the number of settings in the collection.    </summary>
        public int Count => mSettings.Count;

        /// <summary>   Gets a value indicating whether the collection is read-only.  </summary>
        public bool IsReadOnly => false;

        /// <summary>   Determines the index of a specific item in the list.    </summary>
        /// <param name="item"> The object to locate in the <see cref="IList{ISettings}"/>.  </param>
        /// <returns>   The index of <paramref name="item" /> if found in the list; otherwise, -1.  </returns>
        public int IndexOf(ISettings item) => mSettings.IndexOf(item);

        /// <summary>   Inserts an item to the <see cref="IList{ISettings}"/> at the specified index.    </summary>
        /// <param name="index">    The zero-based index at which <paramref name="item" /> should be inserted.   </param>
        /// <param name="item">     The object to insert into the <see cref="IList{ISettings}"/>.   </param>
        public void Insert(int index, ISettings item) => mSettings.Insert(index, item);

        /// <summary>   Removes the list item at the specified index. </summary>
        /// <param name="index">    The zero-based index of the item to remove.  </param>
        public void RemoveAt(int index) => mSettings.RemoveAt(index);

        /// <summary>   Adds an item to the <see cref="ICollection{ISettings}"/>.   </summary>
        /// <param name="item"> The object to add to the <see cref="ICollection{ISettings}"/>.  </param>
        public void Add(ISettings item) => mSettings.Add(item);

        /// <summary>   Removes all items from the <see cref="ICollection{ISettings}"/>.   </summary>
        public void Clear() => mSettings.Clear();

        /// <summary>   Determines whether the <see cref="ICollection{ISettings}"/> contains a specific value.    </summary>
        /// <param name="item"> The object to locate in the <see cref="ICollection{ISettings}"/>.   </param>
        /// <returns>   true if <paramref name="item" /> is found in the <see cref="ICollection{ISettings}"/>; otherwise, false.  </returns>
        public bool Contains(ISettings item) => mSettings.Contains(item);

        /// <summary>   Copies the collection to an array.   </summary>
        /// <param name="array">        The one-dimensional array that is the destination of the elements copied from
        ///                             <see cref="ICollection{ISettings}"/>. The array must have zero-based indexing.  </param>
        /// <param name="arrayIndex">   The zero-based index in <paramref name="array" /> at which copying begins.   </param>
        public void CopyTo(ISettings[] array, int arrayIndex) => mSettings.CopyTo(array, arrayIndex);

        /// <summary>   Removes the first occurrence of a specific object from the <see cref="ICollection{ISettings}"/>.  </summary>
        /// <param name="item"> The object to remove from the <see cref="ICollection{ISettings}"/>.  </param>
        /// <returns>   true if <paramref name="item" /> was successfully removed from the <see cref="ICollection{ISettings}"/>; otherwise, false.    </returns>
        public bool Remove(ISettings item) => mSettings.Remove(item);

        /// <summary>   Returns an enumerator that iterates through the collection.  </summary>
        /// <returns>   An enumerator that can be used to iterate through the collection.   </returns>
        public IEnumerator<ISettings> GetEnumerator() => mSettings.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => mSettings.GetEnumerator();
    }
}
