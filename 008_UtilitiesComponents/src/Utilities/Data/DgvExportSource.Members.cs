using System.Dynamic;
using System.Windows.Forms;

using Utilities.Collections;
using Utilities.Components;

namespace Utilities.Data {
    ///<summary> Provides tabular data from a DataGridView. </summary>
    partial class DgvExportSource {
        private readonly DataGridView dgv;

        /// <summary>
        /// May be null, in which case no merged column headers are reported.
        /// </summary>
        private readonly DgvMergedHeaders MergedHeaders;

        /// <summary>
        /// May be null, in which case no merged cell areas are reported.
        /// </summary>
        private readonly DgvMergedCells MergedCells;
    }
}
