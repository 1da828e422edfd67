using System.Windows.Forms;

using Utilities.Collections;
using Utilities.Components;

namespace Utilities.Data {
    partial class DgvExportSource: ITabularExportSource {
        ///<inheritdoc/>
        public virtual int MergedCellsCount => MergedCells != null ? MergedCells.Count : 0;

        ///<inheritdoc/>
        public virtual IMergedCellsInfo GetMergedCellsInfo(int index) => MergedCells?[index];
    }
}
