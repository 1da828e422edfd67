/*
 * Adapts a DataView to the tabular export interfaces. Row count and cell values come from the
 * view, so its filter and sort decide what is exported and in which order. Column captions and
 * types come from the underlying table. Alignments are kept per column and per cell, with a cell
 * entry overriding its column's entry. Change events of the table are forwarded through Changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Utilities.Collections;

namespace Utilities.Data
{
	public class DataViewExportSource : ITabularExportSource, ITabularData, IMutableTabularExportSource, IMutableTabularData
	{
		protected DataView Data { get; }
		public event EventHandler Changed;
		protected virtual void OnChanged(object sender, EventArgs args)
		{
			Changed?.Invoke(sender, args);
		}
		private readonly List<MergedHeadersInfo> mMergedColHeadersInfo = new List<MergedHeadersInfo>();
		private readonly List<MergedCellsInfo> mMergedCellsInfo = new List<MergedCellsInfo>();
		/// <summary>
		/// Keyed by column index. GetAlignment consults it only when no cell-specific entry exists.
		/// </summary>
		private readonly Dictionary<int, System.Drawing.StringAlignment> ColumnAlignments = new Dictionary<int, System.Drawing.StringAlignment>();
		/// <summary>
		/// Keyed by (col, row) as a Point, in view row coordinates.
		/// </summary>
		private readonly Dictionary<Point, System.Drawing.StringAlignment> CellAlignments = new Dictionary<Point, System.Drawing.StringAlignment>();
		public DataViewExportSource(DataView view)
		{
			if (view == null) { throw new ArgumentNullException("view"); }
			this.Data = view;
			// Each table event is forwarded with the table as sender, so any edit, row change,
			// deletion, clear or new row raises Changed.
			this.Data.Table.ColumnChanged += this.OnChanged;
			this.Data.Table.RowChanged += this.OnChanged;
			this.Data.Table.RowDeleted += this.OnChanged;
			this.Data.Table.TableCleared += this.OnChanged;
			this.Data.Table.TableNewRow += this.OnChanged;
		}
		public virtual IMergedHeadersInfo GetMergedRowHeadersInfo(int index)
		{
			return null;
		}

		public virtual int MergedRowHeadersCount => 0;

		public virtual string GetRowHeaderText(int row) => string.Empty;

		public virtual bool HasRowHeaders => false;

		public virtual bool HasColumnHeaders => true;

		public virtual int ColCount => this.Data.Table.Columns.Count;

		public virtual int RowCount => this.Data.Count;

		/// <summary>
		/// DataColumn.Caption falls back to ColumnName when no caption was set.
		/// </summary>
		public virtual string GetColHeaderText(int col) => this.Data.Table.Columns[col].Caption;

		/// <summary>
		/// row indexes the view, so it refers to the filtered and sorted position, not to the
		/// table's row order.
		/// </summary>
		public virtual object GetCellValue(int col, int row) => this.Data[row][col];

		public virtual string GetFormat(int col, int row) => string.Empty;

		public virtual Type GetColumnType(int col) => this.Data.Table.Columns[col].DataType;

		public virtual System.Drawing.StringAlignment GetAlignment(int col, int row)
		{
			var point = new System.Drawing.Point(col, row);
			// Lookup order is cell, then column, then Near.
			if (this.CellAlignments.TryGetValue(point, out var ret)) { return ret; }
			if (this.ColumnAlignments.TryGetValue(col, out ret)) { return ret; }
			return System.Drawing.StringAlignment.Near;
		}

		public virtual void SetAlignment(int col, System.Drawing.StringAlignment alignment)
		{
			this.ColumnAlignments[col] = alignment;
		}

		public virtual void SetAlignment(int col, int row, System.Drawing.StringAlignment alignment)
		{
			var point = new System.Drawing.Point(col, row);
			this.CellAlignments[point] = alignment;
		}

		public virtual int MergedColHeadersCount => this.mMergedColHeadersInfo.Count;

		public virtual IMergedHeadersInfo GetMergedColHeadersInfo(int index)
		{
			// An index past the end returns null, while a negative index throws from the list.
			if (index >= this.mMergedColHeadersInfo.Count) { return null; }
			return this.mMergedColHeadersInfo[index];
		}

		public virtual int MergedCellsCount => this.mMergedCellsInfo.Count;

		public virtual IMergedCellsInfo GetMergedCellsInfo(int index)
		{
			if (index >= this.mMergedCellsInfo.Count) { return null; }
			return this.mMergedCellsInfo[index];
		}
	}
}
