/*
 * Declares event handler signatures for data classes and their lists; each takes a sender and an
 * argument object, and the generic ones tie the arguments to an item type.
 */
using Utilities.Threading;
using Utilities.Reflection;
using Newtonsoft.Json;

namespace Utilities.Database
{
    public delegate void DataClassListChangedEventHandler(object sender, DataClassListChangedEventArgs e);
    public delegate void UpdateCounterMismatchEventHandler(object obj, UpdateCounterMismatchEventArgs args);
    public delegate void FilterColumnsEventHandler(object sender, FilterColumnsEventArgs e);
    /// <summary>
    /// CountLoadingEventHandler and LoadingEventHandler share a signature but are separate delegate
    /// types, so a variable of one cannot be assigned to the other.
    /// </summary>
    public delegate void CountLoadingEventHandler<T>(object sender, LoadingEventArgs<T> e);
    public delegate void LoadingEventHandler<T>(object sender, LoadingEventArgs<T> e);

    public delegate void AddedItemAlreadyExistsEventHandler<T>(object sender, AddedItemAlreadyExistsEventArgs<T> e);
    public delegate void SavingEventHandler<T>(object sender, SavingEventArgs<T> e);
    public delegate void DeletingEventHandler<T>(object sender, DeletingEventArgs<T> e);
}
