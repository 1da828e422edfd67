/*
 * Orders DataRows column by column, and orders DataRowViews by their underlying rows. A null row
 * sorts before any row. Matching columns are compared through IComparable when both values
 * implement it. Otherwise a null value sorts first, and two other non-null values are compared as
 * ordinal strings of their ToString output. The first non-zero column result decides. When every
 * shared column is equal, the row with fewer columns sorts first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Utilities.Data
{
    public class DataRowComparer : Comparer<DataRow>
    {
        public override int Compare(DataRow x, DataRow y)
        {
            if (ReferenceEquals(x, y)) {
                return 0;
            }
            if (x == null || y == null) {
                if (x == null && y != null) {
                    return -1;
                }
                if (x != null && y == null) {
                    return 1;
                }
                return 0;
            }
            object?[] xIA = x.ItemArray;
            object?[] yIA = y.ItemArray;
            int minLen = Math.Min(xIA.Length, yIA.Length);
            for (int i = 0; i < minLen; i++) {
                // For built-in types such as int, CompareTo throws ArgumentException when the
                // other value is of a different type, for example an int against a string in the
                // same position.
                if (xIA[i] is IComparable xObj && yIA[i] is IComparable yObj) {
                    int result = xObj.CompareTo(yObj);
                    if (result != 0) {
                        return result;
                    }
                } else if (xIA[i] == null && yIA[i] != null) {
                    return -1;
                } else if (xIA[i] != null && yIA[i] == null) {
                    return 1;
                } else if (xIA[i] != null && yIA[i] != null) {
                    int stringResult = string.Compare(xIA[i]?.ToString(), yIA[i]?.ToString(), StringComparison.Ordinal);
                    if (stringResult != 0) {
                        return stringResult;
                    }
                }
            }
            // All shared columns tie, so the column count breaks the tie: a 2-column row comes
            // before a 3-column row.
            if (xIA.Length < yIA.Length) {
                return -1;
            } else if (xIA.Length > yIA.Length) {
                return 1;
            }
            return 0;
        }
    }

    public class DataRowViewComparer : Comparer<DataRowView>
    {
        /// <summary>
        /// A single stateless instance shared by every view comparison.
        /// </summary>
        private static readonly DataRowComparer drc = new DataRowComparer();

        public override int Compare(DataRowView x, DataRowView y)
        {
            if (ReferenceEquals(x, y)) {
                return 0;
            }
            if (x == null || y == null) {
                if (x == null && y != null) {
                    return -1;
                }
                if (x != null && y == null) {
                    return 1;
                }
                return 0;
            }
            return drc.Compare(x.Row, y.Row);
        }
    }
}
