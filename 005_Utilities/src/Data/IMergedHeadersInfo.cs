using System.Windows.Forms;

namespace Utilities.Data
{
    /// <summary>A header spanning several columns.</summary>
    public interface IMergedHeadersInfo
    {
        /// <summary>First column of the merged header.</summary>
        int ColumnStartIndex { get; }

        /// <summary>Number of columns the header spans.</summary>
        int ColumnSpan { get; }

        /// <summary>Last column of the merged header (inclusive).</summary>
        int ColumnEndIndex { get; }

        /// <summary>The header's text.</summary>
        string Text { get; }

        /// <summary>Where the text stands in the merged header.</summary>
        DataGridViewContentAlignment Alignment { get; }
    }

    /// <summary>A range of cells spanning several columns and rows.</summary>
    public interface IMergedCellsInfo : IMergedHeadersInfo
    {
        /// <summary>First row of the merged range.</summary>
        int RowStartIndex { get; }

        /// <summary>Number of rows the range spans.</summary>
        int RowSpan { get; }

        /// <summary>End of the row range.</summary>
        int RowEndIndex { get; }

        /// <summary>The value shown in the merged range.</summary>
        object Value { get; }

        /// <summary>Where the value stands in the merged range.</summary>
        new DataGridViewContentAlignment Alignment { get; }
    }
}
