/*
 * Describes a block of merged cells that spans columns and rows and carries a value, reusing the
 * column-span logic of the header merge type. Its text is derived from the value rather than
 * stored. Its interface alignment is fixed to middle-center.
 */
using System.Windows.Forms;

namespace Utilities.Data
{
    public class MergedCellsInfo : MergedHeadersInfo, IMergedCellsInfo
    {
        /// <inheritdoc />
        public int RowStartIndex { get; }

        /// <inheritdoc />
        public int RowSpan { get; }

        /// <inheritdoc />
        DataGridViewContentAlignment IMergedCellsInfo.Alignment => DataGridViewContentAlignment.MiddleCenter;

        /// <inheritdoc />
        public virtual int RowEndIndex => RowStartIndex + RowSpan;

        /// <inheritdoc />
        public virtual object Value { get; }

        /// <inheritdoc />
        public override string Text => Value?.ToString() ?? string.Empty;

        /// <summary>
        /// Passes an empty header text to the base, because Text is overridden to come from value,
        /// with a null value giving empty text.
        /// </summary>
        public MergedCellsInfo(int startCol, int colSpan, 
                               int startRow, int rowSpan, 
                               object value) : base(startCol, colSpan, string.Empty) {
            RowStartIndex = startRow;
            RowSpan = rowSpan;
            Value = value;
        }
    }
}
