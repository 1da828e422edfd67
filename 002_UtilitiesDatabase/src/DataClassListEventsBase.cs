/*
 * Holds up to four optional callbacks and exposes virtual hooks that set flags on a ListEventArgs
 * before invoking them. Start hooks clear flags before Start or ItemStart runs. End hooks record a
 * result before End or ItemEnd runs. Because each hook rewrites these fields, one args object can
 * be reused across a whole run and across items.
 */
using System;

namespace Utilities.Database
{
    public abstract class DataClassListEventsBase<TItem>
    {
        private readonly Action<ListEventArgs<TItem>> Start;
        private readonly Action<ListEventArgs<TItem>> End;
        private readonly Action<ListEventArgs<TItem>> ItemStart;
        private readonly Action<ListEventArgs<TItem>> ItemEnd;

        protected DataClassListEventsBase(ForceParameterNames fpn = default, Action<ListEventArgs<TItem>> start = null, Action<ListEventArgs<TItem>> end = null, Action<ListEventArgs<TItem>> itemStart = null, Action<ListEventArgs<TItem>> itemEnd = null)
        {
            this.Start = start;
            this.End = end;
            this.ItemStart = itemStart;
            this.ItemEnd = itemEnd;
        }

        /// <summary>
        /// Clears Cancel before the callback, so a Start callback sees false and may set it to
        /// true. A null args skips the callback entirely.
        /// </summary>
        public virtual void OnStart(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.Cancel = false;
            this.Start?.Invoke(args);
        }

        public virtual void OnSuccess(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            this.End?.Invoke(args);
        }

        /// <summary>
        /// Shares the End callback with OnSuccess, and End can tell the two apart only through
        /// Cancel, which is true here. OnSuccess leaves Cancel as it was.
        /// </summary>
        public virtual void OnCancelled(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.Cancel = true;
            this.End?.Invoke(args);
        }

        /// <summary>
        /// Resets Skip, Cancel and CurrentOutcome so that values left by the previous item do not
        /// leak into this one before ItemStart sees it.
        /// </summary>
        public virtual void OnItemStart(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.Skip = false;
            args.Cancel = false;
            args.CurrentOutcome = Threading.ExecutionOutcome.Undefined;
            this.ItemStart?.Invoke(args);
        }

        /// <summary>
        /// Each item end hook writes CurrentOutcome (Succeeded, Failed or Skipped) and then calls
        /// the same ItemEnd callback, so that field is what distinguishes them.
        /// </summary>
        public virtual void OnItemSuccess(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.CurrentOutcome = Threading.ExecutionOutcome.Succeeded;
            this.ItemEnd?.Invoke(args);
        }

        public virtual void OnItemFailure(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.CurrentOutcome = Threading.ExecutionOutcome.Failed;
            this.ItemEnd?.Invoke(args);
        }

        public virtual void OnItemSkipped(ListEventArgs<TItem> args)
        {
            if (args == null)
                return;

            args.CurrentOutcome = Threading.ExecutionOutcome.Skipped;
            this.ItemEnd?.Invoke(args);
        }
    }
}
