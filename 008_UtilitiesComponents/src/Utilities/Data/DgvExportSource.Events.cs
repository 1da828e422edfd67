using System;

using Utilities.Collections;

namespace Utilities.Data {
    ///<summary> Provides tabular data from a DataGridView. </summary>
    partial class DgvExportSource {
        ///<summary> Reports changes to the DGV, including changes to cell contents, rows and columns. </summary>
        public event EventHandler Changed;

        ///<summary> Handler for DGV's value-changed events. </summary>
        protected virtual void OnChanged(object sender, EventArgs args)
            => Changed?.Invoke(sender, args);
    }
}
