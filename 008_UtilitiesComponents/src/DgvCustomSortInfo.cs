/*
 * Holds, in read-only properties set once in the constructor, a grid column, a sort direction and
 * a UseForRowColoring flag.
 */
using System.Windows.Forms;

namespace Utilities.Components
{
    public class DgvCustomSortInfo
    {
        public DataGridViewColumn Column { get; }

        public SortOrder SortOrder { get; }

        public bool UseForRowColoring { get; }

        public DgvCustomSortInfo(DataGridViewColumn column, SortOrder sortOrder, bool useForRowColoring)
        {
            Column = column;
            SortOrder = sortOrder;
            UseForRowColoring = useForRowColoring;
        }
    }
}
