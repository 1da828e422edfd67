/*
 * Holds an existing item, a new item and two flags a handler may set; by default the new item is
 * added to the list and not swapped into the dictionary.
 */
using System;

namespace Utilities.Database {
    public class AddedItemAlreadyExistsEventArgs<T> : EventArgs {

        public bool ReplaceInDictionary { get; set; }
        public bool AddToList { get; set; }
        public T ExistingItem { get; }
        public T NewItem { get; }

        public AddedItemAlreadyExistsEventArgs(T existingItem, T newItem) {
            ExistingItem = existingItem;
            NewItem = newItem;
            AddToList = true;
            ReplaceInDictionary = false;
        }

    }
}
