/*
 * Extends the standard list-change notice with two optional extras: the property-change arguments
 * of a changed item and the removed item. Both are given as optional structs and stored as Option
 * values.
 */
using System.ComponentModel;
using Utilities.Optional;

namespace Utilities.Database {
    public class DataClassListChangedEventArgs : ListChangedEventArgs {
        public Option<PropertyChangedEventArgs> ItemPropertyChangedArgs { get; }
        public Option<object> RemovedItem { get; }
        /// <summary>
        /// Passes newIndex as the old index too, so OldIndex equals NewIndex in this form.
        /// </summary>
        public DataClassListChangedEventArgs(ListChangedType lct, int newIndex, OptionalValueStruct<PropertyChangedEventArgs> itemChangedArgs = default, OptionalValueStruct<object> removedItem = default) : this(lct, newIndex, newIndex, itemChangedArgs, removedItem) { }
        public DataClassListChangedEventArgs(ListChangedType lct, int newIndex, int oldIndex, OptionalValueStruct<PropertyChangedEventArgs> itemChangedArgs = default, OptionalValueStruct<object> removedItem = default) : base(lct, newIndex, oldIndex) {
            ItemPropertyChangedArgs = itemChangedArgs.ToOption();
            RemovedItem = removedItem.ToOption();
        }
    }
}
