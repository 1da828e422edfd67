/*
 * Extends the list hooks with two load-count callbacks and a duplicate-item handler. The
 * load-count hooks record their result in Outcome rather than the per-item CurrentOutcome. Success
 * and failure share the LoadCountEnd callback.
 */
using System;

namespace Utilities.Database
{
    public class DataClassListLoadingEvents<TItem> : DataClassListEventsBase<TItem>
    {
        private readonly AddedItemAlreadyExistsEventHandler<TItem> AddedItemAlreadyExists;
        private readonly Action<ListEventArgs<TItem>> LoadCountStart;
        private readonly Action<ListEventArgs<TItem>> LoadCountEnd;

        public DataClassListLoadingEvents(ForceParameterNames fpn = default, Action<ListEventArgs<TItem>> start = null, Action<ListEventArgs<TItem>> end = null, Action<ListEventArgs<TItem>> itemStart = null, Action<ListEventArgs<TItem>> itemEnd = null, Action<ListEventArgs<TItem>> loadCountStart = null, Action<ListEventArgs<TItem>> loadCountEnd = null, AddedItemAlreadyExistsEventHandler<TItem> addedItemAlreadyExists = null) : base(fpn, start, end, itemStart, itemEnd)
        {
            this.LoadCountStart = loadCountStart;
            this.LoadCountEnd = loadCountEnd;
            this.AddedItemAlreadyExists = addedItemAlreadyExists;
        }

        /// <summary>
        /// Unlike the other hooks, this one passes the events object itself as the sender,
        /// alongside the args.
        /// </summary>
        public virtual void OnAddedItemAlreadyExists(AddedItemAlreadyExistsEventArgs<TItem> args)
        {
            if (args == null)
                return;

            this.AddedItemAlreadyExists?.Invoke(this, args);
        }

        /// <summary>
        /// Clears Cancel and Skip so that a LoadCountStart callback starts from false and may set
        /// either one. Outcome is not reset here.
        /// </summary>
        public virtual void OnLoadCountStart(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.Cancel = false;
            args.Skip = false;
            this.LoadCountStart?.Invoke(args);
        }
        public virtual void OnLoadCountSuccess(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.Outcome = Threading.ExecutionOutcome.Succeeded;
            this.LoadCountEnd?.Invoke(args);
        }
        /// <summary>
        /// Sets Outcome to Failed before LoadCountEnd runs, which is how that shared callback tells
        /// a failure from a success.
        /// </summary>
        public virtual void OnLoadCountFailure(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.Outcome = Threading.ExecutionOutcome.Failed;
            this.LoadCountEnd?.Invoke(args);
        }
    }
}
