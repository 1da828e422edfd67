using System.Windows.Forms;

using Utilities.Collections;
using Utilities.Components;

namespace Utilities.Data {
    partial class DgvExportSource: ITabularExportSource {
        ///<inheritdoc/>
        public virtual int MergedColHeadersCount => MergedHeaders != null ? MergedHeaders.Count : 0;

        ///<inheritdoc/>
        public virtual IMergedHeadersInfo GetMergedColHeadersInfo(int index) => MergedHeaders?[index];
    }
}
