/*
 * Event data that passes a sequence of items to filter handlers, which replace Query with a
 * narrowed or reordered sequence; Clone copies only the reference.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Components
{
    public class AddFilterEventArgs<TItem>
        : EventArgs
    {
        public IEnumerable<TItem> Query { get; set; }

        public AddFilterEventArgs(IEnumerable<TItem> query)
        {
            Query = query;
        }

        public AddFilterEventArgs<TItem> Clone()
        {
            return new AddFilterEventArgs<TItem>(Query);
        }
    }
}
