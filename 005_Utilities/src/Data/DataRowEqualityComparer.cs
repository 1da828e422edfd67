/*
 * Equality comparers for DataRows and DataRowViews, in two kinds. One kind compares every item of
 * the rows; the other compares only the key values that DataTableUtils.GetPrimaryKeyValues
 * returns. Each view comparer unwraps DataRowView.Row and delegates to a shared row comparer, so a
 * view compares and hashes exactly as its row does. Hash codes are the XOR of the item hash codes.
 * That keeps them equal for equal rows but ignores the order of the columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Utilities.Data
{
    public class DataRowEqualityComparer : EqualityComparer<DataRow>
    {
        public override bool Equals(DataRow? x, DataRow? y)
        {
            if (ReferenceEquals(x, y)) {
                return true;
            }
            if (x == null || y == null) {
                return false;
            }
            object?[] xIA = x.ItemArray;
            object?[] yIA = y.ItemArray;
            // SequenceEqual uses each item's Equals, so boxed values compare by value. Two rows
            // holding 5 and "a" are equal even when they belong to different tables.
            return xIA.Length == yIA.Length && xIA.SequenceEqual(yIA);
        }

        public override int GetHashCode(DataRow? obj)
        {
            if (obj == null) {
                return 0;
            }
            // XOR does not depend on order, so rows (1, 2) and (2, 1) get the same hash while
            // Equals still tells them apart. An empty ItemArray hashes to 0.
            int hashCode = 0;
            object?[] itemArray = obj.ItemArray;
            for (int i = 0; i < itemArray.Length; i++) {
                if (i == 0) {
                    hashCode = itemArray[i].GetHashCode();
                } else {
                    hashCode ^= itemArray[i].GetHashCode();
                }
            }
            return hashCode;
        }
    }

    public class DataRowViewEqualityComparer : EqualityComparer<DataRowView>
    {
        /// <summary>
        /// A shared stateless row comparer that every view comparison goes through.
        /// </summary>
        private static readonly DataRowEqualityComparer drec = new DataRowEqualityComparer();

        public override bool Equals(DataRowView? x, DataRowView? y)
        {
            if (ReferenceEquals(x, y)) {
                return true;
            }
            if (x == null || y == null) {
                return false;
            }
            return drec.Equals(x.Row, y.Row);
        }

        public override int GetHashCode(DataRowView? obj)
        {
            if (obj == null) {
                return 0;
            }
            return drec.GetHashCode(obj.Row);
        }
    }

    public class DataRowKeyEqualityComparer : EqualityComparer<DataRow>
    {
        public override bool Equals(DataRow? x, DataRow? y)
        {
            if (ReferenceEquals(x, y)) {
                return true;
            }
            if (x == null || y == null) {
                return false;
            }
            IList<object> xPKs = DataTableUtils.GetPrimaryKeyValues(x);
            IList<object> yPKs = DataTableUtils.GetPrimaryKeyValues(y);
            // Rows with no key values are never equal, even when both lists are empty. The only
            // exception is a row compared with itself, which the reference check above catches.
            return xPKs.Count > 0 && yPKs.Count > 0 && xPKs.Count == yPKs.Count && xPKs.SequenceEqual(yPKs);
        }

        public override int GetHashCode(DataRow obj)
        {
            if (obj == null) {
                return 0;
            }
            int hashCode = 0;
            // Hashes only the key values, so rows that Equals treats as equal by key get the same
            // hash whatever their other columns hold.
            IList<object> pks = DataTableUtils.GetPrimaryKeyValues(obj);
            for (int i = 0; i < pks.Count; i++) {
                if (i == 0) {
                    hashCode = pks[i].GetHashCode();
                } else {
                    hashCode ^= pks[i].GetHashCode();
                }
            }
            return hashCode;
        }
    }

    public class DataRowViewKeyEqualityComparer : EqualityComparer<DataRowView>
    {
        /// <summary>
        /// A shared stateless key comparer that every view comparison goes through.
        /// </summary>
        private static readonly DataRowKeyEqualityComparer drkec = new DataRowKeyEqualityComparer();

        public override bool Equals(DataRowView? x, DataRowView? y)
        {
            if (ReferenceEquals(x, y)) {
                return true;
            }
            if (x == null || y == null) {
                return false;
            }
            return drkec.Equals(x.Row, y.Row);
        }

        public override int GetHashCode(DataRowView? obj)
        {
            if (obj == null) {
                return 0;
            }
            return drkec.GetHashCode(obj.Row);
        }
    }
}
