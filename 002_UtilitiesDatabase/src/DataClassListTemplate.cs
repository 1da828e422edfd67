/*
 * Keeps an in-memory list of database-backed items that works as a generic list, as a binding list
 * for UI data binding, and as a loader and saver for one table. Items live in a private list, and
 * an immutable dictionary keyed by each item's key serves key lookups and detects duplicates on
 * Add and Insert. Removed items are kept apart so they can later be deleted or saved. LoadFromDB
 * clears the list, builds a SELECT from the filtered key and data fields and adds one item per
 * row; SaveToDB and DeleteFromDB walk the items and reuse prepared commands across them. Each
 * operation raises paired start and end events that share one args object, through which handlers
 * can cancel or skip. List changes are reported through OnListChanged, which also sets the key,
 * data or list modified flags until AcceptChanges clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

using log4net;


using Newtonsoft.Json;

using Utilities.Collections;
using Utilities.Optional;
using Utilities.Reflection;
using Utilities.Threading;

namespace Utilities.Database
{
	/// <summary>
	/// TItem must expose a Key of type TKey and a Data of type TData. The key drives dictionary
	/// lookups and the matching of removed items, so the equality of TKey decides which items count
	/// as the same row.
	/// </summary>
	public abstract class DataClassListTemplate<TItem, TKey, TData>: DataClassBase,
		IList<TItem>, IDataClassList<TItem>, IBindingList, IAssignable, IReadOnlyList<TItem>
		where TItem: DataClassBase, IDataClass, IDataClass<TKey, TData>
		where TKey: class, IDataClassFields
		where TData: class, IDataClassFields
	{
		/// <summary>
		/// Factory for an empty item. The loading path calls it when no createItem delegate is
		/// passed and uses the result at once without a null check, so it must return an item
		/// during loads.
		/// </summary>
		protected abstract TItem? CreateItem();

		/// <summary>
		/// Raised by DictionaryAdd when an added item's key is already present. Through the args,
		/// handlers decide whether the new item still enters the list and whether it replaces the
		/// dictionary entry.
		/// </summary>
		public event AddedItemAlreadyExistsEventHandler<TItem>? AddedItemAlreadyExists;
		protected virtual void OnAddedItemAlreadyExists(AddedItemAlreadyExistsEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}

			this.AddedItemAlreadyExists?.Invoke(this, args);
		}

		public event SavingEventHandler<TItem>? SavingStart;
		/// <summary>
		/// Cancel is reset before raising because the args object may carry an earlier value.
		/// SaveToDB checks Cancel straight after this call.
		/// </summary>
		protected virtual void OnSavingStarted(SavingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}

			
			args.Cancel = false;
			SavingStart?.Invoke(this, args);
		}

		public event SavingEventHandler<TItem>? SavingEnd;
		protected virtual void OnSavingFinished(SavingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			SavingEnd?.Invoke(this, args);
		}

		/// <summary>
		/// Forces Cancel to true before raising SavingEnd, so SavingEnd handlers can tell a
		/// cancelled run from one that ran to the end.
		/// </summary>
		protected virtual void OnSavingCancelled(SavingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}

			args.Cancel = true;
			this.SavingEnd?.Invoke(this, args);
		}

		public event SavingEventHandler<TItem>? ItemSavingStart;
		/// <summary>
		/// SaveToDB reuses one args object for every item, so Skip, Cancel and CurrentOutcome are
		/// reset here before handlers see it. A handler sets Skip to pass over this item or Cancel
		/// to stop the whole run.
		/// </summary>
		protected virtual void OnItemSaving(SavingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Skip = false;
			args.Cancel = false;
			args.CurrentOutcome = ExecutionOutcome.NotYetStarted;

			this.ItemSavingStart?.Invoke(this, args);
		} // OnItemSaving();

		public event SavingEventHandler<TItem>? ItemSavingEnd;
		/// <summary>
		/// The per-item end hooks differ only in the CurrentOutcome they stamp before raising
		/// ItemSavingEnd: Completed here, ExecutedWithException on failure,
		/// PreExecuteConditionFailed when skipped.
		/// </summary>
		protected virtual void OnItemSaved(SavingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.Completed;
			this.ItemSavingEnd?.Invoke(this, args);
		}

		protected virtual void OnItemSavingFailure(SavingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.ExecutedWithException;
			this.ItemSavingEnd?.Invoke(this, args);
		}

		/// <summary>
		/// A skipped item is reported as PreExecuteConditionFailed, so end handlers cannot tell it
		/// from a skip caused by any other pre-check.
		/// </summary>
		protected virtual void OnItemSavingSkipped(SavingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.PreExecuteConditionFailed;
			this.ItemSavingEnd?.Invoke(this, args);
		} // OnItemSavingSkipped();

		public event LoadingEventHandler<TItem>? LoadingStart;
		/// <summary>
		/// Resets Cancel so a value left by count loading does not stop the load by itself.
		/// LoadFromDB reuses the count's args when preloadCount is set.
		/// </summary>
		protected virtual void OnLoadingStarted(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Cancel = false;
			this.LoadingStart?.Invoke(this, args);
		}

		public event LoadingEventHandler<TItem>? LoadingEnd;
		/// <summary>
		/// Marks the args as cancelled and raises LoadingEnd. LoadFromDB calls it for cancellation
		/// before reading, at maxCount, and when a per-item handler cancels.
		/// </summary>
		protected virtual void OnLoadingCanceled(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Cancel = true;
			this.LoadingEnd?.Invoke(this, args);
		} // OnLoadingCanceled();

		/// <summary>
		/// Passes the args unchanged, so LoadingEnd handlers see the final Successes, Skipped and
		/// Failures counters.
		/// </summary>
		protected virtual void OnLoadingFinished(LoadingEventArgs<TItem>? args) => 
            this.LoadingEnd?.Invoke(this, args);

		public event LoadingEventHandler<TItem>? ItemLoadingStart;
		/// <summary>
		/// Runs once per row after the item was built, so handlers can inspect CurrentItem and set
		/// Skip or Cancel before it is added.
		/// </summary>
		protected virtual void OnItemLoading(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Cancel = false;
			args.Skip = false;
			args.CurrentOutcome = ExecutionOutcome.NotYetStarted;
			this.ItemLoadingStart?.Invoke(this, args);
		} // OnItemLoading()

		public event LoadingEventHandler<TItem>? ItemLoadingEnd;
		/// <summary>
		/// Stamps Completed after the item has been added. A handler may still set Cancel here, and
		/// LoadFromDB then stops with the item kept.
		/// </summary>
		protected virtual void OnItemLoaded(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.Completed;
			this.ItemLoadingEnd?.Invoke(this, args);
		} // OnItemLoaded();

		protected virtual void OnItemLoadingSkipped(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.PreExecuteConditionFailed;
			this.ItemLoadingEnd?.Invoke(this, args);
		}

		protected virtual void OnItemLoadingFailure(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.ExecutedWithException;
			this.ItemLoadingEnd?.Invoke(this, args);
		} // OnItemLoadingFailure();

		public event CountLoadingEventHandler<TItem>? CountLoadingStart;
		/// <summary>
		/// LoadCountFromDB returns -1 when a handler leaves either Cancel or Skip set.
		/// </summary>
		protected virtual void OnCountLoading(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Cancel = false;
			args.Skip = false;
			this.CountLoadingStart?.Invoke(this, args);
		}

		public event CountLoadingEventHandler<TItem>? CountLoadingEnd;
		/// <summary>
		/// Sets Outcome, the result of the whole count, and not the per-item CurrentOutcome that
		/// the other hooks use.
		/// </summary>
		protected virtual void OnCountLoaded(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Outcome = ExecutionOutcome.Completed;
			this.CountLoadingEnd?.Invoke(this, args);
		}

		protected virtual void OnCountLoadingFailure(LoadingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Outcome = ExecutionOutcome.ExecutedWithException;
			this.CountLoadingEnd?.Invoke(this, args);
		}

		public event DeletingEventHandler<TItem>? DeletingStart;
		/// <summary>
		/// The delete events mirror the save events: a start hook that resets Cancel, then a done
		/// event raised with Cancel forced true on cancellation or left as is on completion.
		/// </summary>
		protected virtual void OnDeletingStarted(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Cancel = false;
			this.DeletingStart?.Invoke(this, args);
		} // OnDeletingStarted()

		public event DeletingEventHandler<TItem>? DeletingDone;

		protected virtual void OnDeletingCancelled(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Cancel = true;
			this.DeletingDone?.Invoke(this, args);
		}

		protected virtual void OnDeletingFinished(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			this.DeletingDone?.Invoke(this, args);
		}

		public event DeletingEventHandler<TItem>? ItemDeletingStart;
		/// <summary>
		/// DeleteFromDB reuses one args object for all items, hence the reset of Skip, Cancel and
		/// CurrentOutcome before each item.
		/// </summary>
		protected virtual void OnItemDeleting(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Skip = false;
			args.Cancel = false;
			args.CurrentOutcome = ExecutionOutcome.NotYetStarted;
			this.ItemDeletingStart?.Invoke(this, args);
		} // OnItemDeleting()

		public event DeletingEventHandler<TItem>? ItemDeletingEnd;
		protected virtual void OnItemDeleted(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.Completed;
			this.ItemDeletingEnd?.Invoke(this, args);
		} // OnItemDeleted()

		protected virtual void OnItemDeletingSkipped(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.PreExecuteConditionFailed;
			this.ItemDeletingEnd?.Invoke(this, args);
		} // OnItemDeletingSkipped()

		protected virtual void OnItemDeletingFailure(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.ExecutedWithException;
			this.ItemDeletingEnd?.Invoke(this, args);
		}

		public event DeletingEventHandler<TItem>? RemovedDeletingStart;
		/// <summary>
		/// A separate set of events for DeleteRemovedValuesFromDB, so handlers can tell deleting
		/// removed items from deleting the current list.
		/// </summary>
		protected virtual void OnRemovedDeletingStarted(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Cancel = false;
			this.RemovedDeletingStart?.Invoke(this, args);
		} // OnRemovedDeletingStarted()

		public event DeletingEventHandler<TItem>? RemovedDeletingEnd;

		protected virtual void OnRemovedDeletingCancelled(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Cancel = true;
			this.RemovedDeletingEnd?.Invoke(this, args);
		}

		protected virtual void OnRemovedDeletingFinished(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}

			this.RemovedDeletingEnd?.Invoke(this, args);
		}

		public event DeletingEventHandler<TItem>? RemovedItemDeletingStart;
		protected virtual void OnRemovedItemDeleting(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.Skip = false;
			args.Cancel = false;
			args.CurrentOutcome = ExecutionOutcome.NotYetStarted;
			this.RemovedItemDeletingStart?.Invoke(this, args);
		}

		public event DeletingEventHandler<TItem>? RemovedItemDeletingEnd;
		protected virtual void OnRemovedItemDeleted(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.Completed;
			this.RemovedItemDeletingEnd?.Invoke(this, args);
		}

		protected virtual void OnRemovedItemDeletingSkipped(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.PreExecuteConditionFailed;
			this.RemovedItemDeletingEnd?.Invoke(this, args);
		}

		protected virtual void OnRemovedItemDeletingFailure(DeletingEventArgs<TItem>? args)
		{
			if (args is null)
			{
				return;
			}
			
			args.CurrentOutcome = ExecutionOutcome.ExecutedWithException;
			this.RemovedItemDeletingEnd?.Invoke(this, args);
		}



		/// <summary>
		/// AllowNew is false by default, so binding consumers do not call this unless a subclass
		/// overrides both.
		/// </summary>
		protected virtual object? AddNew() => throw new NotSupportedException();
		object? IBindingList.AddNew() => AddNew();

		/// <summary>
		/// No-op: no index is kept for binding searches. Find always scans linearly.
		/// </summary>
		protected virtual void AddIndex(PropertyDescriptor? propertyDescriptor)
		{
		}
		void IBindingList.AddIndex(PropertyDescriptor? propertyDescriptor) => AddIndex(propertyDescriptor);

		protected virtual void ApplySort(PropertyDescriptor? propertyDescriptor, ListSortDirection direction) => throw new NotSupportedException();
		void IBindingList.ApplySort(PropertyDescriptor? propertyDescriptor, ListSortDirection direction) => ApplySort(propertyDescriptor, direction);

		/// <summary>
		/// Resolves the TItem property named by the descriptor through reflection and returns the
		/// index of the first item whose value equals key under object.Equals, or -1. Boxed types
		/// must match: key int 5 against a long property holding 5 gives false.
		/// </summary>
		protected virtual int Find(PropertyDescriptor? propertyDescriptor, object? key)
		{
			if (propertyDescriptor is null)
			{
				throw new ArgumentNullException(nameof(propertyDescriptor));
			}

			var pi = typeof(TItem).GetProperty(propertyDescriptor.Name);
			return FindIndex(i => object.Equals(key, pi.GetValue(i, null)));
		}
		int IBindingList.Find(PropertyDescriptor? property, object? key) => Find(property, key);

		protected virtual void RemoveIndex(PropertyDescriptor? propertyDescriptor)
		{
		}
		void IBindingList.RemoveIndex(PropertyDescriptor? propertyDescriptor) => RemoveIndex(propertyDescriptor);

		protected virtual void RemoveSort() => throw new NotSupportedException();
		void IBindingList.RemoveSort() => RemoveSort();

		/// <summary>
		/// IBindingList members are implemented explicitly and forward to protected members, so
		/// subclasses can change capabilities by overriding the virtual ones. By default removal
		/// and change notification are on; adding, editing and sorting are off.
		/// </summary>
		protected virtual bool AllowNew => false;
		bool IBindingList.AllowNew => AllowNew;

		protected virtual bool AllowEdit => false;
		bool IBindingList.AllowEdit => AllowEdit;

		protected virtual bool AllowRemove => true;
		bool IBindingList.AllowRemove => AllowRemove;

		protected virtual bool SupportsChangeNotification => true;
		bool IBindingList.SupportsChangeNotification => SupportsChangeNotification;

		protected bool SupportsSearching => true; // because we can Find()
		bool IBindingList.SupportsSearching => SupportsSearching;

		protected virtual bool SupportsSorting => false;
		bool IBindingList.SupportsSorting => SupportsSorting;

		/// <summary>
		/// Not virtual and always throws, so binding consumers must check SupportsSorting, which is
		/// false, before asking for sort state.
		/// </summary>
		protected bool IsSorted => throw new NotSupportedException();
		bool IBindingList.IsSorted => IsSorted;

		protected virtual PropertyDescriptor? SortProperty => throw new NotSupportedException();
		PropertyDescriptor? IBindingList.SortProperty => SortProperty;

		protected virtual ListSortDirection SortDirection => throw new NotSupportedException();
		ListSortDirection IBindingList.SortDirection => SortDirection;


#region Master/Detail

		/// <summary>
		/// Backing field. It is changed only through MonitorChanges, which also subscribes or
		/// unsubscribes the items.
		/// </summary>
		private bool mMonitorChanges;
		/// <summary>
		/// Switching on subscribes OnItemPropertyChanged on each current item, and switching off
		/// unsubscribes. The equality guard prevents double subscription, which would report each
		/// property change twice. Removed items are never subscribed.
		/// </summary>
		public bool MonitorChanges
		{
			get => mMonitorChanges;
			set
			{
				if (mMonitorChanges == value)
					return;

				mMonitorChanges = value;
				if (value)
				{
					this.Values.ForEach(item => AddItemPropertyChangedHandler(item, monitoringChanges: true));
				}
				else
				{
					this.Values.ForEach(item => RemoveItemPropertyChangedHandler(item, monitoringChanges: true));
				}
			} // set
		} // MonitorChanges

		/// <summary>
		/// Set by OnListChanged when an item property named "Key." followed by a name changes.
		/// Cleared only by AcceptChanges.
		/// </summary>
		public bool KeyIsModified
		{
			get;
			protected set;
		}

		/// <summary>
		/// Set by OnListChanged for item property names starting with "Data.".
		/// </summary>
		public bool DataIsModified
		{
			get;
			protected set;
		}


		/// <summary>
		/// Set by OnListChanged for every change that is not an item property change, including
		/// Reset, moves and indexer replacement.
		/// </summary>
		public bool ListIsModified
		{
			get;
			protected set;
		}

		public bool IsModified => this.ListIsModified || this.KeyIsModified || this.DataIsModified;

		/// <summary>
		/// Guards subscription to the IBindingList ListChanged event, because combining and
		/// removing delegates is a read-modify-write on the field.
		/// </summary>
		[NonSerialized]
		private readonly object ListChangedLock = new object();

		/// <summary>
		/// Called by the constructor, by LoadFromDB on every exit and by SaveToDB after a completed
		/// run, so a freshly loaded or saved list reports no changes.
		/// </summary>
		public void AcceptChanges()
		{
			KeyIsModified = false;
			DataIsModified = false;
			ListIsModified = false;
		}

		/// <summary>
		/// The typed event. The IBindingList event is stored separately in onListChanged, and
		/// OnListChanged raises both with the same args object.
		/// </summary>
		public event DataClassListChangedEventHandler? ListChanged;

		event ListChangedEventHandler? IBindingList.ListChanged
		{
		  add
		  {
				lock (this.ListChangedLock)
				{
					this.onListChanged += value;
				}
			}
			remove
		  {
			  lock (this.ListChangedLock)
			  {
				  this.onListChanged -= value;
			  }
			}
		}

		[NonSerialized]
		private ListChangedEventHandler? onListChanged;
		/// <summary>
		/// Raises both events before setting flags, so handlers still see the old modified state.
		/// An ItemChanged carrying property args sets the key or data flag; any other change sets
		/// ListIsModified. Clear raises Reset, which is why LoadFromDB ends with AcceptChanges.
		/// </summary>
		protected virtual void OnListChanged(object sender, DataClassListChangedEventArgs? args)
		{
			if (args is null)
			{
				return;
			}

			this.ListChanged?.Invoke(sender, args);
			this.onListChanged?.Invoke(sender, args);


			// check if the list itself changed, or if an item raised the event
			if (args.ListChangedType == ListChangedType.ItemChanged &&
					args.ItemPropertyChangedArgs.IsSome)
			{
				// determine what property is changed: key or data
				// and set corresponding flag.
				args.ItemPropertyChangedArgs.Pipe(a => 
                {
					// "Key.Id" sets KeyIsModified and "Data.Name" sets DataIsModified. A name with
					// neither prefix changes no flag. The comparison is ordinal and
					// case-sensitive.
					if (a.PropertyName.StartsWith("Key.", StringComparison.Ordinal))
					{
						this.KeyIsModified = true;
					}
					else if (a.PropertyName.StartsWith("Data.", StringComparison.Ordinal))
					{
						this.DataIsModified = true;
					}
				});
			}
			// else: other ListChanged events are generated by the list,
			// and hence mean the list itself changed
			else
			{
				ListIsModified = true;
			}
		}

		/// <summary>
		/// Pushes the new options to current and removed items, so items saved or deleted later use
		/// the list's options.
		/// </summary>
		protected override void OnOptionsChanged(object? sender, EventArgs args)
		{
			base.OnOptionsChanged(sender, args);

			Values.ForEach(item => item.Options = this.Options);
            this.RemovedValues.ForEach(item => item.Options = this.Options);
        }
#endregion

		private List<TItem>? mValues;

		/// <summary>
		/// Created on first access, so Values is never null once read.
		/// </summary>
		private List<TItem>? Values
		{
			get => mValues ??= new List<TItem>();
		}

		#region Database Access
		public event EventHandler? LastDatabaseOperationChanged;
		protected void OnLastDatabaseOperationChanged(object sender, EventArgs e) => 
            this.LastDatabaseOperationChanged?.Invoke(sender, e);

		/// <summary>
		/// Backing field for LastDatabaseOperation. It is written only through the setter, which
		/// raises the change event.
		/// </summary>
		private DatabaseOperation mLastDatabaseOperation;

		/// <summary>
		/// Raises LastDatabaseOperationChanged only on an actual change. It is set to Select after
		/// a full load, Update after a completed save, Delete after a completed delete, and None by
		/// Clear.
		/// </summary>
		public DatabaseOperation LastDatabaseOperation
		{
			get => this.mLastDatabaseOperation;
			protected set
			{
				if (this.mLastDatabaseOperation == value)
					return;

				this.mLastDatabaseOperation = value;
				OnLastDatabaseOperationChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Holds items taken out by Remove and RemoveAt until they are deleted or saved. Add and
		/// Insert drop an entry with an equal key, and Clear empties it without touching the
		/// database.
		/// </summary>
		private readonly Lazy<List<TItem>> mRemovedValues = new Lazy<List<TItem>>(() => new List<TItem>());
		public List<TItem> RemovedValues => this.mRemovedValues.Value;

		/// <summary>
		/// Builds one item from the current reader row. It loads only the key and data fields left
		/// in fargs after filtering, so the columns read match those the SELECT asked for.
		/// </summary>
		protected virtual TItem? CreateItem(IDataRecord reader, FilterColumnsEventArgs fargs, Func<TItem?>? createItem = null)
		{
			if (createItem is null)
			{
				createItem = this.CreateItem;
			}

			var item = createItem();
			item.Options = this.Options;
			item.ExecuteLoadFromDB(reader, item.KeyRef, fargs.KeyFields, item.DataRef, fargs.DataFields);
			return item;
		}
		#endregion

		protected DataClassListTemplate(string tableNamePrefix, string tableName, string columnNamePrefix) :
			this(tableNamePrefix, tableName, columnNamePrefix, string.Empty)
		{ }

		/// <summary>
		/// AcceptChanges makes a new list start with no modified flags set.
		/// </summary>
		protected DataClassListTemplate(string tableNamePrefix, string tableName, string columnNamePrefix, string columnNamePostfix)
			: base(tableNamePrefix, tableName, columnNamePrefix, columnNamePostfix)
		{
			this.AcceptChanges();
		}

		/// <summary>
		/// Maps each key to a pair of Data (First) and item (Second). The map is immutable and is
		/// replaced on every change. When duplicates are kept, Values can hold more items than the
		/// dictionary has keys.
		/// </summary>
		public ImmutableDictionary<TKey, ImmutablePair<TData,TItem>> Dictionary { get; private set; } = ImmutableDictionary<TKey, ImmutablePair<TData,TItem>>.Empty;

		#region DataClassBase Implementation

		/// <summary>
		/// Attaches the handler to the list and to the items present now. Items added later do not
		/// receive it from here.
		/// </summary>
		public void AddFilterColumnEventForAll(FilterColumnsEventHandler? handler)
		{
			this.FilterColumns += handler;
			this.Values.ForEach(item => item.FilterColumns += handler);
			this.RemovedValues.ForEach(item => item.FilterColumns += handler);
        }

		public void RemoveFilterColumnEventForAll(FilterColumnsEventHandler? handler)
		{
			this.FilterColumns -= handler;
			this.Values.ForEach(item => item.FilterColumns -= handler);
			this.RemovedValues.ForEach(item => item.FilterColumns -= handler);
        }
		#endregion

		#region Loading
		/// <summary>
		/// Loads the number of items that would be returned for the given query.
		/// Use the COUNT statement in the <paramref name="whereStmt">where statement</paramref> if doing so is faster than loading the number of rows via LoadFromDB()
		/// BEWARE: if count is decreased by deletions in the where-statement (e.g. " DELETE FROM ... RETURNING tablename.* WHERE ..."), the initial number counted anyway is returned!
		/// </summary>
		public int LoadCountFromDB(IConnectionWithTransaction con, string whereStmt, IEnumerable<DBParameterValue>? values)
		{
			return LoadCountFromDB(con, whereStmt, values, null);
		}

		/// <summary>
		/// Loads the number of items that would be returned for the given query.
		/// Use the COUNT statement in the <paramref name="whereStmt">where statement</paramref> if doing so is faster than loading the number of rows via LoadFromDB()
		/// BEWARE: if count is decreased by deletions in the where-statement (e.g. " DELETE FROM ... RETURNING tablename.* WHERE ..."), the initial number counted anyway is returned!
		/// </summary>
		public virtual int LoadCountFromDB(IConnectionWithTransaction? con, string whereStmt, IEnumerable<DBParameterValue>? values, LoadingEventArgs<TItem>? args)
		{
			// Returns -1 when cancelled, when skipped or after a database error; other exceptions
			// propagate. whereStmt is appended as raw SQL after the aliased table name, and values
			// are bound as parameters.
			if (con is null)
			{
				throw new ArgumentNullException(nameof(con));
			}

			OnInitializeWithConnection(con);
			args ??= new LoadingEventArgs<TItem>();
			OnCountLoading(args);
			if (args.Cancel || args.Skip)
			{
				return -1;
			}

			try
			{
				using (var cmd = con.CreateCommand())
				{
					cmd.CommandText = "SELECT COUNT(*) FROM " + StmtTableName(useAlias: true) + " " + whereStmt;
					LastStatement = cmd.CommandText;

					SetParameters(cmd, values);
					SetLastParameters(cmd);

					// Convert.ToInt32 accepts whatever numeric type the provider returns for
					// COUNT(*), for example a long 42 becomes 42.
					args.TotalCount = Convert.ToInt32(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
				}

				OnCountLoaded(args);
				return args.TotalCount;
			}
			catch (Exception e) when (DBUtils.IsDbException(e))
			{
				log.Error(e.Message, e);

				args.TotalCount = -1;
				args.LastException = e;
				OnCountLoadingFailure(args);
				return -1;
			}
		}

		int IDataClassList.LoadFromDB(
			IConnectionWithTransaction con,
			string whereStmt,
			IEnumerable<DBParameterValue>? values,
			int maxCount,
			bool preloadCount)
		{
			return LoadFromDB(con, whereStmt, values, maxCount, preloadCount);
		}


		/// <summary>
		/// Returns the number of items added, or -1 when cancelled before reading. It clears the
		/// list first, which also empties RemovedValues, so pending deletes are lost. maxCount of
		/// zero or less means no limit.
		/// </summary>
		public virtual int LoadFromDB(
			IConnectionWithTransaction con,
			string whereStmt,
			IEnumerable<DBParameterValue>? values,
			int maxCount = -1,
			bool preloadCount = false,
			Func<TItem?>? createItem = null)
		{
			if (con is null)
			{
				throw new ArgumentNullException(nameof(con));
			}

			OnInitializeWithConnection(con);
			Clear();
			LoadingEventArgs<TItem> args = new LoadingEventArgs<TItem>();
			if (preloadCount)
			{
				// The same args object is shared, so a Cancel set during counting aborts the load
				// here. A Skip only skips the count and leaves TotalCount at -1.
				args.TotalCount = LoadCountFromDB(con, whereStmt, values, args);
				if (args.Cancel)
				{
					OnLoadingCanceled(args);
					return -1;
				}
			}

			OnLoadingStarted(args);
			if (args.Cancel)
			{
				OnLoadingCanceled(args);
				return -1;
			}

			try
			{
				try
				{
					using (var cmd = con.CreateCommand())
					{
						// Starts from every data member of TKey and TData. FilterFields may narrow
						// them, and the same fargs is then used for each row so reading matches
						// the selected columns.
						FilterColumnsEventArgs fargs = new FilterColumnsEventArgs(
							keyFields: ReflectionUtils.GetDataMembers(typeof(TKey)),
							dataFields: ReflectionUtils.GetDataMembers(typeof(TData)),
							operation: DatabaseOperations.Select,
							useKeyStandardFilter: true,
							useDataStandardFilter: true);
						FilterFields(fargs, DatabaseOperations.Select);

						cmd.CommandText = StmtLoadFromDB(fargs.KeyFields, fargs.DataFields, whereStmt);
						LastStatement = cmd.CommandText;

						SetParameters(cmd, values);
						SetLastParameters(cmd);

						if (log.IsDebugEnabled)
							log.Debug(LastStatement);

						using (var reader = cmd.ExecuteReader())
						{
							// read until we are to cancel
							while (reader.Read())
							{
								try
								{
									var newItem = this.CreateItem(reader, fargs, createItem);
									args.CurrentItem = newItem;
									args.Position++;
									OnItemLoading(args);
									// Position counts every row that reached this point, skipped
									// rows included. With maxCount 10, rows 1 to 10 proceed and
									// row 11 cancels, so at most 10 items are added.
									if (maxCount > 0 && args.Position > maxCount)
									{
										if (log.IsDebugEnabled)
											log.DebugFormat("reached maxCount: {0}; cancelling loading", maxCount);
										args.Cancel = true;
									}

									// A cancelled load returns the successes so far without
									// OnLoadingFinished and without setting LastDatabaseOperation
									// to Select.
									if (args.Cancel)
									{
										OnLoadingCanceled(args);
										if (log.IsDebugEnabled)
											log.Debug($"Loading cancelled (before adding item): {JsonConvert.SerializeObject(args, Formatting.None)}", args.LastException);
										return args.Successes;
									}

									if (args.Skip)
									{
										args.Skipped++;
										OnItemLoadingSkipped(args);
										if (log.IsDebugEnabled)
											log.Debug($"item skipped: {JsonConvert.SerializeObject(args, Formatting.None)}", args.LastException);
										continue;
									}

									Add(newItem);
									args.Successes++;
									OnItemLoaded(args);
									if (args.Cancel)
									{
										OnLoadingCanceled(args);
										if (log.IsDebugEnabled)
											log.Debug($"Loading cancelled (after adding item): {JsonConvert.SerializeObject(args, Formatting.None)}", args.LastException);
										return args.Successes;
									}
								} // try loading next column
								catch (Exception e) when (DBUtils.IsDbException(e))
								{
									log.Error(e.Message, e);
									args.LastException = e;
									args.Failures++;
									OnItemLoadingFailure(args);
								}
							} // while reader.Read()
						} // reader not null
					} // cmd not null
				}
				catch (Exception e)
				{
					// Logs the statement and the serialized parameter values, then rethrows the
					// exception unchanged.
					var msg = e.Message + " where query = " + LastStatement;
					msg += " and parameterValues = " + JsonConvert.SerializeObject(values);
					log.Error(msg, e);
					throw;
				}

				this.LastDatabaseOperation = DatabaseOperation.Select;
				OnLoadingFinished(args);
				return args.Successes;
			}
			finally
			{
				// Runs on every exit, including rethrown exceptions, so the Clear and the adds
				// above never leave the list marked as modified.
				AcceptChanges();
			}
		} // LoadFromDB()
		#endregion

		#region Saving

		/// <summary>
		/// Returns the number of items saved, or -1 when SavingStart cancels. The three prepared
		/// commands are passed by ref, so the first item that needs one creates it and later items
		/// reuse it; all are disposed at the end. Without an onUpdateCounterMismatch callback the
		/// wrapper returns true.
		/// </summary>
		public virtual int SaveToDB(
			IConnectionWithTransaction con,
			Func<int, int, object?, bool>? onUpdateCounterMismatch = null,
			bool deleteRemovedValues = false)
		{
			OnInitializeWithConnection(con);

			// Runs before SavingStart is raised, so removed items are deleted even if a handler
			// then cancels the save.
			if (deleteRemovedValues)
			{
				DeleteRemovedValuesFromDB(con, clearRemovedValuesList: true);
			}

			SavingEventArgs<TItem> args = new SavingEventArgs<TItem>()
			{
				TotalCount = this.Count
			};

			PreparedCommand? existsCommand = null;
			PreparedCommand? insertCommand = null;
			PreparedCommand? updateCommand = null;

			try
			{
				OnSavingStarted(args);
				if (args.Cancel)
				{
					OnSavingCancelled(args);
					return -1;
				}

				// Enumerates the live list, so handlers must not add or remove items during the
				// save, or the List enumerator throws InvalidOperationException.
				foreach (TItem item in this)
				{
					args.Position++;
					args.CurrentItem = item;


					OnItemSaving(args);
					if (args.Cancel)
					{
						OnSavingCancelled(args);
						return args.Successes;
					}

					if (args.Skip)
					{
						args.Skipped++;
						OnItemSavingSkipped(args);
						continue;
					}

					// A database error on one item is counted as a failure and the loop goes on.
					// AcceptChanges below therefore runs even when some items failed, but not
					// after a cancel.
					try
					{
						if (item.SaveToDB(con,
							ref existsCommand,
							ref insertCommand,
							ref updateCommand,
							onUpdateCounterMismatch: (i, j) => onUpdateCounterMismatch is null || onUpdateCounterMismatch.Invoke(i, j, args)))
						{
							args.Successes++;
							OnItemSaved(args);
						}
						else
						{
							args.Failures++;
							OnItemSavingFailure(args);
						}
					} // try
					catch (Exception e) when (DBUtils.IsDbException(e))
					{
						log.Error(e.Message, e);
						args.Failures++;
						args.LastException = e;
						OnItemSavingFailure(args);
					} // catch recoverable exceptions
				} // foreach (TItem item in this)

				this.LastDatabaseOperation = DatabaseOperation.Update;
				OnSavingFinished(args);
				AcceptChanges();
				return args.Successes;
			} // try
			finally
			{
				existsCommand?.Dispose();
				insertCommand?.Dispose();
				updateCommand?.Dispose();
			}
		} // SaveToDB()

		/// <summary>
		/// Deletes each item's row but keeps the items in the list. Exceptions from an item's
		/// delete are not caught here; the prepared command is still disposed.
		/// </summary>
		public virtual int DeleteFromDB(
			IConnectionWithTransaction con,
			bool deleteRemovedValues = false)
		{
			OnInitializeWithConnection(con);

			if (deleteRemovedValues)
			{
				DeleteRemovedValuesFromDB(con, clearRemovedValuesList: true);
			}

			DeletingEventArgs<TItem> args = new DeletingEventArgs<TItem>()
			{
				TotalCount = this.Count
			};
			PreparedCommand? preparedCommand = null;

			try
			{
				OnDeletingStarted(args);
				if (args.Cancel)
				{
					OnDeletingCancelled(args);
					return -1;
				}

				foreach (TItem item in this)
				{

					args.CurrentItem = item;
					args.Position++;
					OnItemDeleting(args);
					if (args.Cancel)
					{
						OnDeletingCancelled(args);
						return args.Successes;
					}

					if (args.Skip)
					{
						args.Skipped++;
						OnItemDeletingSkipped(args);
						continue;
					}

					if (item.DeleteFromDB(con, ref preparedCommand))
					{
						args.Successes++;
						OnItemDeleted(args);
					}
					else
					{
						args.Failures++;
						OnItemDeletingFailure(args);
					}
				} // foreach (TItem item in this)

				this.LastDatabaseOperation = DatabaseOperation.Delete;
				OnDeletingFinished(args);
				return args.Successes;
			} // try
			finally
			{
				preparedCommand?.Dispose();
			}
		} // DeleteFromDB()

		/// <summary>
		/// Works on RemovedValues with its own events. Returns -1 when cancelled at the start,
		/// otherwise the number of rows deleted.
		/// </summary>
		public virtual int DeleteRemovedValuesFromDB(IConnectionWithTransaction con, bool clearRemovedValuesList)
		{
			DeletingEventArgs<TItem> args = new DeletingEventArgs<TItem>()
			{
				TotalCount = this.RemovedValues.Count
			};

			PreparedCommand? preparedCommand = null;

			try
			{
				OnRemovedDeletingStarted(args);
				if (args.Cancel)
				{
					OnRemovedDeletingCancelled(args);
					return -1;
				}

				foreach (TItem item in this.RemovedValues)
				{

					args.CurrentItem = item;
					args.Position++;
					OnRemovedItemDeleting(args);
					if (args.Cancel)
					{
						OnRemovedDeletingCancelled(args);
						return args.Successes;
					}

					if (args.Skip)
					{
						args.Skipped++;
						OnRemovedItemDeletingSkipped(args);
						continue;
					}

					if (item.DeleteFromDB(con, ref preparedCommand))
					{
						args.Successes++;
						OnRemovedItemDeleted(args);
					}
					else
					{
						args.Failures++;
						OnRemovedItemDeletingFailure(args);
					}
				} // foreach (TItem item in this.RemovedValues)

				OnRemovedDeletingFinished(args);
				return args.Successes;
			} // try
			finally
			{
				preparedCommand?.Dispose();
				// Clearing happens unless the run was cancelled, so items whose delete failed are
				// dropped as well. With three items and the second failing, Successes is 2,
				// Failures is 1 and the list is emptied.
				if (!args.Cancel & clearRemovedValuesList)
				{
					this.RemovedValues.Clear();
				}
			}
		} // DeleteRemovedValuesFromDB()

		/// <summary>
		/// Saves removed items without raising events and counts those that report success. An
		/// exception leaves the list uncleared.
		/// </summary>
		public virtual int SaveRemovedValuesToDB(IConnectionWithTransaction con, bool clearRemovedValuesList)
		{
			int count = 0;
			foreach (TItem item in this.RemovedValues)
			{
				if (item.SaveToDB(con, onUpdateCounterMismatch: null))
				{
					count++;
				}
			}

			if (clearRemovedValuesList)
			{
				this.RemovedValues.Clear();
			}

			return count;
		}


		#endregion

		/// <summary>
		/// Turns an item's PropertyChanged into an ItemChanged list event. If the sender is not a
		/// TItem or is no longer in the list, the index is -1. The property args let OnListChanged
		/// set the key or data flag.
		/// </summary>
		protected void OnItemPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			TItem? item = sender as TItem;
			int index = item is not null ? IndexOf(item) : -1;
			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.ItemChanged, index, args));
		}

		/// <summary>
		/// Callers pass MonitorChanges, or MonitorChanges &amp;&amp; !isDuplicate when adding, so
		/// items added with an existing key are not subscribed. An item that does not implement
		/// INotifyPropertyChanged only causes a warning.
		/// </summary>
		protected void AddItemPropertyChangedHandler(TItem item, bool monitoringChanges)
		{
			if (!monitoringChanges)
			{
				return;
			}

			if (item is INotifyPropertyChanged npc)
			{
				npc.PropertyChanged += OnItemPropertyChanged;
			}
			else
			{
				log.Warn("cannot set OnItemPropertyChanged event because " + typeof(TItem).Name + " does not implement INotifyPropertyChanged");
			}
		}

		/// <summary>
		/// Mirrors AddItemPropertyChangedHandler; unsubscribing a handler that was never attached
		/// is harmless for events.
		/// </summary>
		protected void RemoveItemPropertyChangedHandler(TItem item, bool monitoringChanges)
		{
			if (!monitoringChanges)
			{
				return;
			}

			if (item is INotifyPropertyChanged npc)
			{
				npc.PropertyChanged -= OnItemPropertyChanged;
			}
			else
			{
				log.Warn("cannot unset OnItemPropertyChanged event because " + typeof(TItem).Name + " does not implement INotifyPropertyChanged");
			}
		}

		#region IList Interface
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!);

		/// <summary>
		/// Assigning the item already at that index does nothing. Otherwise the old item's handler
		/// is removed before the new one is attached.
		/// </summary>
		public TItem this[int index]
		{
			get => this.Values![index];
			set
			{
				if (this.Values![index] == value)
				{
					return;
				}

				RemoveItemPropertyChangedHandler(this.Values[index], MonitorChanges);
				AddItemPropertyChangedHandler(value, MonitorChanges);

				var replacedValue = this.Values[index];
				this.Values[index] = value;
				// Raised as ItemChanged without property args, so it lands in the else branch of
				// OnListChanged and marks the list itself modified. The key lookup is not updated
				// when replacing by index.
				OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.ItemChanged, index, itemChangedArgs: default, removedItem: replacedValue));
			}
		} // this[int]

		/// <summary>
		/// Returns the Data reference captured when the dictionary entry was added or replaced, or
		/// default for an unknown key.
		/// </summary>
		public TData? this[TKey key]
		{
			get => this.Dictionary.TryGetValue(key, out var item) ? item.First : default;
		} // this[TKey key]

		/// <summary>
		/// Counts list entries, which can be more than Dictionary entries when duplicate keys were
		/// kept.
		/// </summary>
		public int Count => this.Values!.Count;
		public bool IsReadOnly => false;

		public int IndexOf(TItem item) => this.Values!.IndexOf(item);

		public int IndexOf(Predicate<TItem> condition) => ImmutableListUtils.IndexOf(this.Values!, 0, condition);

		/// <summary>
		/// The out values default to not duplicate and add to list, and a null item returns with
		/// those. For a duplicate the event args default to add to list and keep the old entry.
		/// Adding A then B with the same key gives Values [A, B] and Dictionary pointing to A.
		/// </summary>
		protected void DictionaryAdd(TItem? item, out bool isDuplicate, out bool addToList)
		{
			isDuplicate = false;
			addToList = true;

			if (item is null)
			{
				return;
			}

			if (this.Dictionary.TryGetValue(item.Key, out var existing))
			{
				isDuplicate = true;

				AddedItemAlreadyExistsEventArgs<TItem> args = new AddedItemAlreadyExistsEventArgs<TItem>(existing.Second, item)
				{
					AddToList = true,
					ReplaceInDictionary = false
				};

				OnAddedItemAlreadyExists(args);

				if (args.ReplaceInDictionary)
				{
					this.Dictionary = this.Dictionary.SetItem(item.Key, new ImmutablePair<TData,TItem>(item.Data, item));
				}

				addToList = args.AddToList;
			}
			else
			{
				this.Dictionary = this.Dictionary.Add(item.Key, new ImmutablePair<TData, TItem>(item.Data, item));
			}
		} // DictionaryAdd()


		/// <summary>
		/// When a duplicate handler sets AddToList to false, the list stays unchanged and no event
		/// is raised, though the dictionary may have been updated.
		/// </summary>
		public void Insert(int index, TItem item)
		{
			if (item is null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			DictionaryAdd(item, out var isDuplicate, out var addToList);
			if (addToList)
			{
				this.Values!.Insert(index, item);
				// Cancels a pending delete of a removed item with the same key, so re-adding a row
				// is not deleted later by DeleteRemovedValuesFromDB.
				RemoveFromRemovedValues(item);

				AddItemPropertyChangedHandler(item, MonitorChanges && !isDuplicate);
				OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.ItemAdded, index));
			}
		} // Insert()

		/// <summary>
		/// Moves the item to RemovedValues, so a later DeleteRemovedValuesFromDB, or SaveToDB or
		/// DeleteFromDB with deleteRemovedValues, deletes its row.
		/// </summary>
		public void RemoveAt(int index)
		{
			var item = this[index];
			this.Dictionary = this.Dictionary.Remove(item.Key);
			this.RemovedValues.Add(item);
			RemoveItemPropertyChangedHandler(item, MonitorChanges);
			this.Values!.RemoveAt(index);
			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.ItemDeleted, index, itemChangedArgs: default, removedItem: item));
		}
		#endregion
		#region IList<T>, IDataClassList<T> implementation
		public void AddRange(IEnumerable<TItem>? items) => AddRange(items, false);

		/// <summary>
		/// Adds a list of items to this list
		/// ListChanged is raised only once, for the list itself
		/// </summary>
		public void AddRange(IEnumerable<TItem>? items, bool clear)
		{
			try
			{
				if (clear)
				{
					Clear();
				}

				if (items is null)
				{
					return;
				}

				foreach (TItem item in items)
				{
					if (item is not null)
					{
						Add(item, raiseListChangedEvent: false);
					}
				}
			}
			finally
			{
				OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.Reset, -1));
			}
		} // AddRange()

		public void Add(TItem item)
		{
			if (item is null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			Add(item, raiseListChangedEvent: true);
		}

		/// <summary>
		/// The initializer runs before the key is looked up, so it may set the key that decides
		/// duplicate handling.
		/// </summary>
		public void Add(TItem item, Action<TItem> initialize)
		{
			if (item is null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			initialize?.Invoke(item);
			Add(item, raiseListChangedEvent: true);
		}

		/// <summary>
		/// Shared by the public adds and AddRange. raiseListChangedEvent false lets AddRange raise
		/// one Reset for the whole batch.
		/// </summary>
		protected void Add(TItem item, bool raiseListChangedEvent)
		{
			if (item is null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			DictionaryAdd(item, out var isDuplicate, out var addToList);
			if (addToList)
			{
				this.Values!.Add(item);
				RemoveFromRemovedValues(item);

				AddItemPropertyChangedHandler(item, MonitorChanges && !isDuplicate);

				if (raiseListChangedEvent)
				{
					// The new item sits at the end, so its index is Count - 1.
					OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.ItemAdded, Values!.Count - 1));
				}
			}
		} // Add()

		/// <summary>
		/// Matches by key equality, not by reference, and removes only the first matching entry.
		/// </summary>
		protected void RemoveFromRemovedValues(TItem item)
		{
			var index = this.RemovedValues.FindIndex(value => value.Key.Equals(item.Key));
			if (index != -1)
			{
				this.RemovedValues.RemoveAt(index);
			}
		}

		/// <summary>
		/// Unsubscribes items before dropping them, and empties RemovedValues, so pending deletes
		/// are forgotten. The Reset event goes through OnListChanged and sets ListIsModified.
		/// </summary>
		public void Clear()
		{
			if (MonitorChanges)
			{
				this.Values.ForEach(item => RemoveItemPropertyChangedHandler(item, monitoringChanges: true));
			}

			this.Values!.Clear();
			this.RemovedValues.Clear();
			this.Dictionary = this.Dictionary.Clear();
			this.LastDatabaseOperation = DatabaseOperation.None;
			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.Reset, -1, itemChangedArgs: new PropertyChangedEventArgs("this[0]")));
		}

		/// <summary>
		/// Only upper bounds are checked here; a negative index makes the List indexer throw. One
		/// ItemMoved is raised per moved item, with new index first and old index second. The
		/// dictionary is unaffected because it does not store positions.
		/// </summary>
		public void Swap(int index1, int index2)
		{
			if (index1 >= Values!.Count)
			{
				throw new ArgumentOutOfRangeException(nameof(index1));
			}

			if (index2 >= Values!.Count)
			{
				throw new ArgumentOutOfRangeException(nameof(index2));
			}

			TItem value = this.Values[index1];
			this.Values[index1] = this.Values[index2];
			this.Values[index2] = value;

			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.ItemMoved, index2, index1));
			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.ItemMoved, index1, index2));
		}

		public bool Contains(TItem item) => this.Values!.Contains(item);
		public void CopyTo(TItem[] array, int arrayIndex) => this.Values!.CopyTo(array, arrayIndex);

		/// <summary>
		/// The key is dropped from the dictionary and the item queued in RemovedValues before the
		/// list removal is tried. An item not in the list is therefore still queued, and Remove
		/// returns false without an event.
		/// </summary>
		public bool Remove(TItem item)
		{
			if (item is null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			this.Dictionary = this.Dictionary.Remove(item.Key);
			this.RemovedValues.Add(item);
			var retVal = this.Values!.Remove(item);
			if (retVal)
			{
				RemoveItemPropertyChangedHandler(item, MonitorChanges);
				OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.ItemDeleted, -1, itemChangedArgs: default, item));
			}

			return retVal;
		}

		/// <summary>
		/// Iterates a copy, so removing from the live list during the loop is allowed. Returns the
		/// items actually removed.
		/// </summary>
		public IEnumerable<TItem> Remove(Predicate<TItem> condition)
		{
			List<TItem> valuesCopy = new List<TItem>(this);
			List<TItem> retVal = new List<TItem>();
			foreach (TItem item in valuesCopy)
			{
				if (condition(item) && Remove(item))
				{
					retVal.Add(item);
				}
			}

			return retVal;
		}

		public IEnumerator<TItem> GetEnumerator() => this.Values!.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => this.Values!.GetEnumerator();

		/// <summary>
		/// The parameterless sort uses the default comparer, which throws InvalidOperationException
		/// when TItem has no comparison. All sorts raise one Reset.
		/// </summary>
		public void Sort()
		{
			this.Values!.Sort();
			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.Reset, -1));
		}

		public void Sort(IComparer<TItem> comparer)
		{
			this.Values!.Sort(comparer);
			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.Reset, -1));
		}

		public void Sort(int index, int count, IComparer<TItem> comparer)
		{
			this.Values!.Sort(index, count, comparer);
			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.Reset, -1));
		}

		public void Sort(Comparison<TItem> comparer)
		{
			this.Values!.Sort(comparer);
			OnListChanged(this, new DataClassListChangedEventArgs(ListChangedType.Reset, -1));
		}

		public List<TItem> FindAll(Predicate<TItem> match) => this.Values!.FindAll(match);

		public TItem? Find(Predicate<TItem> match) => this.Values!.Find(match);

		public int FindIndex(Predicate<TItem> match) => this.Values!.FindIndex(match);

		public int FindIndex(int startIndex, Predicate<TItem> match) => this.Values!.FindIndex(startIndex, match);

		public int FindIndex(int startIndex, int count, Predicate<TItem> match) => this.Values!.FindIndex(startIndex, count, match);

		public TItem? FindLast(Predicate<TItem> match) => this.Values!.FindLast(match);

		public int FindLastIndex(Predicate<TItem> match) => this.Values!.FindLastIndex(match);

		public int FindLastIndex(int startIndex, Predicate<TItem> match) => this.Values!.FindLastIndex(startIndex, match);

		public int FindLastIndex(int startIndex, int count, Predicate<TItem> match) => this.Values!.FindLastIndex(startIndex, count, match);

		/// <returns>The item of type <typeparamref name="TItem"/>; null, if there is no such item</returns>
		public TItem? Find(TKey key) => Dictionary.TryGetValue(key, out var item) ? item.Second : default;

		public int FindIndex(TKey key) => this.Values!.FindIndex(item => item.Key.Equals(key));
		public int FindIndex(int startIndex, TKey key) => this.Values!.FindIndex(startIndex, item => item.Key.Equals(key));
		public int FindIndex(int startIndex, int count, TKey key) => this.Values!.FindIndex(startIndex, count, item => item.Key.Equals(key));
		public TItem? FindLast(TKey key) => this.Values!.FindLast(item => item.Key.Equals(key));

		public int FindLastIndex(TKey key) => this.Values!.FindLastIndex(item => item.Key.Equals(key));

		public int FindLastIndex(int startIndex, TKey key) => this.Values!.FindLastIndex(startIndex, item => item.Key.Equals(key));

		public int FindLastIndex(int startIndex, int count, TKey key) => this.Values!.FindLastIndex(startIndex, count, item => item.Key.Equals(key));

		public Option<TItem> FirstOrNone(TKey key) => this.Values!.FirstOrNone(item => item.Key.Equals(key));

		/// <summary>
		/// Searches from startIndex onward and wraps the first match in an Option, or returns None.
		/// </summary>
		public Option<TItem> FirstOrNone(int startIndex, TKey key)
		{
			var retValIndex = this.Values!.FindIndex(startIndex, item => item.Key.Equals(key));
			return retValIndex != -1 ? this.Values[retValIndex] : None.Value;
		}

		public Option<TItem> FirstOrNone(int startIndex, int count, TKey key)
		{
			var retValIndex = this.Values!.FindIndex(startIndex, count, item => item.Key.Equals(key));
			return retValIndex != -1 ? this.Values[retValIndex] : None.Value;
		}

		public Option<TItem> LastOrNone(TKey key)
		{
			var retValIndex = this.Values!.FindLastIndex(item => item.Key.Equals(key));
			return retValIndex != -1 ? this.Values[retValIndex] : None.Value;
		}

		public Option<TItem> LastOrNone(int startIndex, TKey key)
		{
			var retValIndex = this.Values!.FindLastIndex(startIndex, item => item.Key.Equals(key));
			return retValIndex != -1 ? this.Values[retValIndex] : None.Value;
		}

		public Option<TItem> LastOrNone(int startIndex, int count, TKey key)
		{
			var retValIndex = this.Values!.FindLastIndex(startIndex, count, item => item.Key.Equals(key));
			return retValIndex != -1 ? this.Values[retValIndex] : None.Value;
		}

		#endregion

		/// <summary>
		/// Replaces the contents through AddRange with clear, so the previous items and the pending
		/// removed values are dropped. Any source that is not an IEnumerable of TItem throws
		/// ArgumentException.
		/// </summary>
		public void Assign(object? src, bool invokePropertyChanged)
		{
			if (src is IEnumerable<TItem> enumSrc)
			{
				AddRange(enumSrc, clear: true);
				return;
			}

			throw new ArgumentException("you can only assign IEnumerable<TItem> to an DataClassList<TItem>");
		}

		/// <summary>
		/// The cast throws InvalidCastException for values of another type. The return value
		/// assumes the item was appended at the end.
		/// </summary>
		int IList.Add(object? value)
		{
			Add((TItem)value!);
			return Count - 1;
		}
		bool IList.Contains(object? value) => Contains((TItem)value!);
		int IList.IndexOf(object? value) => IndexOf((TItem)value!);
		void IList.Insert(int index, object? value) => Insert(index, (TItem)value!);
		void IList.Remove(object? value) => Remove((TItem)value!);
		bool IList.IsFixedSize => false;
		void ICollection.CopyTo(Array array, int index) => ((ICollection)this.Values!).CopyTo(array, index);

		/// <summary>
		/// Delegates to the inner list's SyncRoot. Values is created on first access, so the lock
		/// object stays the same from then on.
		/// </summary>
		protected object? SyncRoot => ((ICollection)this.Values!).SyncRoot;
		object ICollection.SyncRoot => SyncRoot;

		protected bool IsSynchronized => ((ICollection)this.Values!).IsSynchronized;
		bool ICollection.IsSynchronized => IsSynchronized;

		object? IList.this[int index]
		{
			get => this[index];
			set => this[index] = (TItem)value!;
		}

	}
}
