/*
 * Supplies the saving variant of the list event hooks. It passes its four optional callbacks
 * straight to the shared base class and adds no behaviour.
 */
using System;

namespace Utilities.Database
{
    public class DataClassListSavingEvents<TItem> : DataClassListEventsBase<TItem>
    {
        public DataClassListSavingEvents(ForceParameterNames fpn = default, Action<ListEventArgs<TItem>> start = null, Action<ListEventArgs<TItem>> end = null, Action<ListEventArgs<TItem>> itemStart = null, Action<ListEventArgs<TItem>> itemEnd = null) : base(fpn, start, end, itemStart, itemEnd)
        {
        }
    }
}
