/*
 * Carries the key and data member lists for a database operation, and a handler may replace either
 * list. The operation and the standard-filter flags have protected setters, so outside code can
 * only read them.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reflection;

namespace Utilities.Database {
    public class FilterColumnsEventArgs : System.EventArgs, IPreparedCommandInfo {

        public IImmutableList<MemberInfo> KeyFields { get; set; }
        public IImmutableList<MemberInfo> DataFields { get; set; }

        public bool UseKeyStandardFilter { get; protected set; }
        public bool UseDataStandardFilter { get; protected set; }
        public DatabaseOperations Operation { get; protected set; }
        public FilterColumnsEventArgs(IEnumerable<MemberInfo> keyFields = null, IEnumerable<MemberInfo> dataFields = null, DatabaseOperations operation = DatabaseOperations.None, bool useKeyStandardFilter = true, bool useDataStandardFilter = true) {
            // Null inputs become empty lists; other inputs are copied, so later changes to the
            // caller's sequences do not show here.
            KeyFields = (keyFields is null) ? ImmutableList<MemberInfo>.Empty : ImmutableList.CreateRange(keyFields);
            DataFields = (dataFields is null) ? ImmutableList<MemberInfo>.Empty : ImmutableList.CreateRange(dataFields);
            UseKeyStandardFilter = useKeyStandardFilter;
            UseDataStandardFilter = useDataStandardFilter;
            Operation = operation;
        }
    }
}
