/*
 * Reads the grid handed to the constructor and answers the table-export queries: counts, header
 * text, cell values, formats and alignments. Row headers are never reported as merged. Each
 * cell-level query checks the cell's own style first, then the column's default style, and falls
 * back to an empty format or Near alignment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Utilities.Collections;
using Utilities.Components;

namespace Utilities.Data {
    ///<summary>
    /// Provides tabular data from a DataGridView (and its sources).
    ///</summary>
    public partial class DgvExportSource: ITabularExportSource {
        ///<inheritdoc/>
        public virtual int ColCount => dgv.Columns.Count;

        ///<inheritdoc/>
        public virtual int RowCount => dgv.Rows.Count;

        ///<inheritdoc/>
        public virtual string GetColHeaderFormat(int col) => string.Empty;

        ///<inheritdoc/>
        public virtual string GetRowHeaderFormat(int row) => string.Empty;

        ///<inheritdoc/>
        public virtual IMergedHeadersInfo GetMergedRowHeadersInfo(int index) => null;

        ///<inheritdoc/>
        public virtual int MergedRowHeadersCount => 0;

        ///<inheritdoc/>
        public virtual string GetRowHeaderText(int row) {
            // A row header cell with no value exports as an empty string; any other value exports
            // as its ToString text.
            var val = dgv.Rows[row].HeaderCell.Value;
            if(val == null) return string.Empty;
            return val.ToString();
        }

        ///<inheritdoc/>
        public virtual bool HasRowHeaders => dgv.RowHeadersVisible;

        ///<inheritdoc/>
        public virtual bool HasColumnHeaders => dgv.ColumnHeadersVisible;

        ///<inheritdoc/>
        public virtual string GetColHeaderText(int col) {
            string str = dgv.Columns[col].HeaderText ?? string.Empty;
            // When the header text is null or empty, the column's tooltip text is used instead, so
            // a blank header can still export a label; if both are missing the result is an empty
            // string.
            if(string.IsNullOrEmpty(str)) str = dgv.Columns[col].ToolTipText ?? string.Empty;
            return str;
        }

        ///<inheritdoc/>
        public virtual Type GetColumnType(int col) => dgv.Columns[col].ValueType;

        ///<inheritdoc/>
        public virtual object GetCellValue(int col, int row) {
            var cell = dgv[col, row];
            // Button cells export as empty text, and image cells export their description (or
            // their tooltip text if the description is empty) instead of the image object.
            if(cell is DataGridViewButtonCell) return string.Empty;
            if(cell is DataGridViewImageCell imgCell) {
                if(string.IsNullOrEmpty(imgCell.Description)) return imgCell.ToolTipText;
                return imgCell.Description;
            }
            return dgv[col, row].Value;
        }

        ///<inheritdoc/>
        public virtual string GetFormat(int col, int row) {
            try {
                var cell = dgv[col, row];
                // Lookup order: cell style format, then column default format, then empty; an
                // ArgumentOutOfRangeException from either lookup also yields empty.
                if(!string.IsNullOrEmpty(cell.Style.Format)) return cell.Style.Format;

                var column = dgv.Columns[col];
                if(!string.IsNullOrEmpty(column.DefaultCellStyle.Format))
                    return column.DefaultCellStyle.Format;
                return string.Empty;
            } catch(ArgumentOutOfRangeException) { return string.Empty; }
        }

        ///<inheritdoc/>
        public virtual StringAlignment GetAlignment(int col, int row) {
            try {
                var cell = dgv[col, row];
                // NotSet on the cell falls through to the column default, then to Near; a set
                // value is converted by ToAlignment.
                if(cell.Style.Alignment != DataGridViewContentAlignment.NotSet)
                    return cell.Style.Alignment.ToAlignment();

                var column = dgv.Columns[col];
                if(column.DefaultCellStyle.Alignment != DataGridViewContentAlignment.NotSet)
                    return column.DefaultCellStyle.Alignment.ToAlignment();
                return StringAlignment.Near;
            } catch(ArgumentOutOfRangeException) { return StringAlignment.Near; }
        }
    }
}
