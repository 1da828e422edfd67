using System;
using System.Windows.Forms;

using Utilities.Components;

namespace Utilities.Data {
    ///<summary>
    /// Provides tabular data from a DataGridView (and its sources).
    ///</summary>
    public partial class DgvExportSource: IMutableTabularExportSource {
        ///<summary>
        /// Initialises a new export source for a DataGridView, optionally with merged headers or merged cells (via sources).
        ///</summary>
        public DgvExportSource(DataGridView dgv,
                               DgvMergedHeaders mergedHeaders,
                               DgvMergedCells mergedCells = null) {
            // The grid is required; the merged headers and merged cells are optional and may be
            // null.
            this.dgv = dgv ?? throw new ArgumentNullException(nameof(dgv));
            MergedHeaders = mergedHeaders;
            MergedCells = mergedCells;

            // These handlers are attached here and never detached in this class, so the grid keeps
            // this source alive for as long as the grid lives.
            dgv.CellValueChanged += OnChanged;
            dgv.RowsAdded += OnChanged;
            dgv.RowsRemoved += OnChanged;
            dgv.ColumnAdded += OnChanged;
            dgv.ColumnRemoved += OnChanged;
        }
    }
}
