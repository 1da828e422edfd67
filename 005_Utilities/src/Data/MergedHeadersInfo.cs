/*
 * Describes a merged header that covers a run of columns, given by start and span, together with
 * its text. It reports middle-center alignment only through the explicit interface member.
 */
using System.Windows.Forms;

namespace Utilities.Data
{
    public class MergedHeadersInfo : IMergedHeadersInfo
    {
        /// <inheritdoc />
        public int ColumnStartIndex { get; }

        /// <inheritdoc />
        public int ColumnSpan { get; }

        /// <inheritdoc />
        public int ColumnEndIndex => ColumnStartIndex + ColumnSpan - 1; //EndCol is inclusive

        /// <inheritdoc />
        public virtual string Text { get; }

        /// <inheritdoc />
        DataGridViewContentAlignment IMergedHeadersInfo.Alignment => DataGridViewContentAlignment.MiddleCenter;

        /// <summary>
        /// Span counts columns, so start 2 with span 3 makes ColumnEndIndex 4.
        /// </summary>
        public MergedHeadersInfo(int startCol, int colSpan, string text) {
            ColumnStartIndex = startCol;
            ColumnSpan = colSpan;
            Text = text;
        }
    }
}
