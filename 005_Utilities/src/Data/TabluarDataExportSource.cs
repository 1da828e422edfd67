/*
 * Adapts an ITabularData view into an export source. Structure, headers, types and cell values are
 * read from the view on each call. Per-column formats, column and cell alignments, and merged
 * column headers are kept locally by this wrapper. No merged row headers are reported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Utilities.Collections;

namespace Utilities.Data
{
    public class TabluarDataExportSource : ITabularExportSource
    {
        private readonly ITabularData mData;
        private readonly List<MergedHeadersInfo> mMergedColHeadersInfo =
            new List<MergedHeadersInfo>();
        private readonly List<MergedCellsInfo> mMergedCellsInfo =
            new List<MergedCellsInfo>();
        private readonly List<string> mColFormats = new List<string>();
        /// <summary>
        /// Column-wide alignments; entries in CellAlignments take precedence over these.
        /// </summary>
        private readonly Dictionary<int, StringAlignment> ColumnAlignments = new Dictionary<int, StringAlignment>();
        private readonly Dictionary<Point, StringAlignment> CellAlignments = new Dictionary<Point, StringAlignment>();

        public TabluarDataExportSource(ITabularData view) {
            mData = view;
        }

        #region Overrides of ExportSource

        /// <inheritdoc />
        public virtual IMergedHeadersInfo GetMergedRowHeadersInfo(int index) => null;

        /// <inheritdoc />
        public virtual int MergedRowHeadersCount => 0;

        /// <inheritdoc />
        public virtual string GetRowHeaderText(int row) => Data.GetRowHeaderText(row);

        /// <inheritdoc />
        public virtual bool HasRowHeaders => Data.HasRowHeaders;

        /// <inheritdoc />
        public virtual bool HasColumnHeaders => Data.HasColumnHeaders;

        /// <inheritdoc />
        public virtual int ColCount => Data.ColCount;

        /// <inheritdoc />
        public virtual int RowCount => Data.RowCount;

        /// <inheritdoc />
        public virtual string GetColHeaderText(int col) => Data.GetColHeaderText(col);

        /// <inheritdoc />
        public virtual Type GetColumnType(int col) => Data.GetColumnType(col);

        /// <inheritdoc />
        public virtual object GetCellValue(int col, int row) => Data.GetCellValue(col, row);

        /// <inheritdoc />
        public virtual string GetFormat(int col, int row) {
            // The format belongs to the column and the row is ignored; a column without a stored
            // format, including one past the list, gets an empty string.
            if (col >= mColFormats.Count) {
                return string.Empty;
            }
            return mColFormats[col];
        }

        public void SetColFormats(params string[] formats) {
            // Replaces all formats: argument i becomes column i's format, and columns beyond the
            // arguments fall back to empty.
            mColFormats.Clear();
            mColFormats.AddRange(formats);
        }

        public void SetColFormat(int col, string format) {
            // Pads with empty formats up to col, so setting column 3 on an empty list stores four
            // entries with only the last one non-empty.
            while (col >= mColFormats.Count) {
                mColFormats.Add(string.Empty);
            }
            mColFormats[col] = format;
        }

        /// <summary>
        /// Lookup order is the exact cell, then the column, then Near.
        /// </summary>
        public virtual StringAlignment GetAlignment(int col, int row) {
            var pt = new Point(col, row);
            if (CellAlignments.TryGetValue(pt, out var al)) {
                return al;
            }
            if (ColumnAlignments.TryGetValue(col, out al)) {
                return al;
            }
            return StringAlignment.Near;
        }

        public virtual void SetAlignment(int col, StringAlignment alignment) {
            ColumnAlignments[col] = alignment;
        }

        public virtual void SetAlignment(int col, int row, StringAlignment alignment) {
            var pt = new Point(col, row);
            CellAlignments[pt] = alignment;
        }

        /// <inheritdoc />
        public virtual int MergedColHeadersCount => mMergedColHeadersInfo.Count;

        /// <inheritdoc />
        public virtual IMergedHeadersInfo GetMergedColHeadersInfo(int index) {
            if (index >= mMergedColHeadersInfo.Count) {
                return null;
            }
            return mMergedColHeadersInfo[index];
        }

        /// <summary>
        /// Stored as given; the range is not checked against ColCount.
        /// </summary>
        public void AddMergedColHeader(int startCol, int colSpan, string text) {
            mMergedColHeadersInfo.Add(new MergedHeadersInfo(startCol, colSpan, text));
        }

        /// <inheritdoc />
        public virtual int MergedCellsCount => mMergedCellsInfo.Count;

        /// <inheritdoc />
        public virtual IMergedCellsInfo GetMergedCellsInfo(int index) {
            if (index >= mMergedCellsInfo.Count) {
                return null;
            }
            return mMergedCellsInfo[index];
        }
        #endregion

        /// <summary>
        /// Subclasses read the wrapped view through this; the constructor stores the view as given,
        /// without a null check.
        /// </summary>
        protected ITabularData Data => mData;
    }
}
