/*
 * Presents a subset or reordering of another export source's columns: output column i is read from
 * source column VisibleColumns[i]. Rows, row headers and header flags pass straight through.
 * Merged column headers and merged cells are remapped once in the constructor. Each source merge
 * range is split into runs of adjacent output positions whose source columns fall inside it, and
 * each run becomes its own merge. Values, formats, types and alignments are looked up in the
 * source on every call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;

using Utilities.Collections;

namespace Utilities.Data
{
    public class ExportSourceColumnFilter : ITabularExportSource
    {
        public ITabularExportSource Source { get; protected set; }
        public IImmutableList<int> VisibleColumns => mVisibleColumns;
        /// <summary>
        /// Maps output position to source column; duplicates and any order are accepted, and
        /// entries are not checked against Source.ColCount.
        /// </summary>
        private readonly ImmutableList<int> mVisibleColumns;

        private readonly List<MergedHeadersInfo> mMergedHeadersInfo = new List<MergedHeadersInfo>();
        private readonly List<MergedCellsInfo> mMergedCellsInfo = new List<MergedCellsInfo>();

        public ExportSourceColumnFilter(ITabularExportSource src, params int[] cols) : this(src, (IEnumerable<int>)cols) {
        }

        public ExportSourceColumnFilter(ITabularExportSource src, IEnumerable<int> cols) {
            if (src == null) {
                throw new ArgumentNullException(nameof(src));
            }
            Source = src;
            // Copied into an immutable list, so later changes to the caller's array do not alter
            // the mapping or the merges computed below.
            mVisibleColumns = ImmutableList.CreateRange(cols);

            for (int col = 0; col < Source.MergedColHeadersCount; col++) {
                var srcHeaderInfo = Source.GetMergedColHeadersInfo(col);
                if (srcHeaderInfo == null) {
                    continue;
                }

                // Example: a source header over columns 2..4 with visible columns [3, 0, 4] yields
                // two merges, one at position 0 and one at position 2, each with span 1 and the
                // header text. With visible columns [0, 2, 4, 3] it yields a single merge at
                // position 1 with span 3.
                var index = 0;
                while (index < VisibleColumns.Count) {
                    var start = mVisibleColumns.IndexOf(index, colIndex => colIndex >= srcHeaderInfo.ColumnStartIndex && colIndex <= srcHeaderInfo.ColumnEndIndex);
                    if (start == -1) {
                        break;
                    }
                    var end = start;
                    // Extends the run while the next visible source column lies within the
                    // merge range.
                    while (end + 1 < VisibleColumns.Count && VisibleColumns[end + 1] >= srcHeaderInfo.ColumnStartIndex && VisibleColumns[end + 1] <= srcHeaderInfo.ColumnEndIndex) {
                        end++;
                    }
                    mMergedHeadersInfo.Add(new MergedHeadersInfo(start, end - start + 1, srcHeaderInfo.Text));
                    // Moves past the finished run before the next IndexOf call, so positions are
                    // not merged twice; the loop stops once no remaining position maps into the
                    // range.
                    index = end + 1;
                }
            }

            for (int mergeIndex = 0; mergeIndex < Source.MergedCellsCount; mergeIndex++) {
                var srcMergeInfo = Source.GetMergedCellsInfo(mergeIndex);
                if (srcMergeInfo == null) {
                    continue;
                }

                var index = 0;
                while (index < VisibleColumns.Count) {
                    // Merged cells are split by the same run search as headers. Their row start,
                    // row span and value are copied unchanged, so a merge whose columns are all
                    // hidden disappears.
                    var start = mVisibleColumns.IndexOf(index, colIndex => colIndex >= srcMergeInfo.ColumnStartIndex && colIndex <= srcMergeInfo.ColumnEndIndex);
                    if (start == -1) {
                        break;
                    }
                    var end = start;
                    while (end + 1 < VisibleColumns.Count && VisibleColumns[end + 1] >= srcMergeInfo.ColumnStartIndex && VisibleColumns[end + 1] <= srcMergeInfo.ColumnEndIndex) {
                        end++;
                    }
                    // The second argument is a column span, the run length, as in the header case
                    // above.
                    mMergedCellsInfo.Add(new MergedCellsInfo(start, end - start + 1, srcMergeInfo.RowStartIndex, srcMergeInfo.RowSpan, srcMergeInfo.Value));
                    index = end + 1;
                }
            }
        }

        #region Overrides of ExportSource

        /// <inheritdoc />
        public IMergedHeadersInfo GetMergedRowHeadersInfo(int index) => Source.GetMergedRowHeadersInfo(index);

        /// <inheritdoc />
        public int MergedRowHeadersCount => Source.MergedRowHeadersCount;

        /// <inheritdoc />
        public string GetRowHeaderText(int row) => Source.GetRowHeaderText(row);

        /// <inheritdoc />
        public bool HasRowHeaders => Source.HasRowHeaders;

        /// <inheritdoc />
        public bool HasColumnHeaders => Source.HasColumnHeaders;

        /// <inheritdoc />
        public int ColCount => VisibleColumns.Count;

        /// <inheritdoc />
        public int RowCount => Source.RowCount;

        /// <inheritdoc />
        public int MergedColHeadersCount => mMergedHeadersInfo.Count;

        /// <inheritdoc />
        public int MergedCellsCount => mMergedCellsInfo.Count;

        /// <inheritdoc />
        public string GetColHeaderText(int col) => Source.GetColHeaderText(VisibleColumns[col]);

        /// <summary>
        /// Each column accessor maps through VisibleColumns first, so an output column outside the
        /// list throws ArgumentOutOfRangeException instead of returning an empty value.
        /// </summary>
        public virtual Type GetColumnType(int col) => Source.GetColumnType(VisibleColumns[col]);

        /// <inheritdoc />
        public object GetCellValue(int col, int row) => Source.GetCellValue(VisibleColumns[col], row);
        /// <inheritdoc />
        public string GetFormat(int col, int row) => Source.GetFormat(VisibleColumns[col], row);
        /// <inheritdoc />
        public IMergedHeadersInfo GetMergedColHeadersInfo(int index) {
            // Returns the remapped merges built in the constructor, not the source's, and null
            // past the end.
            if (index >= mMergedHeadersInfo.Count) {
                return null;
            }
            return mMergedHeadersInfo[index];
        }
        /// <inheritdoc />
        public IMergedCellsInfo GetMergedCellsInfo(int index) {
            if (index >= mMergedCellsInfo.Count) {
                return null;
            }
            return mMergedCellsInfo[index];
        }
        /// <inheritdoc />
        public virtual StringAlignment GetAlignment(int col, int row) => Source.GetAlignment(VisibleColumns[col], row);
        #endregion
    }
}
