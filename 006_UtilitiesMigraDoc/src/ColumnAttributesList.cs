/*
 * Builds ordered lists of column size rules and sizes them to a given table width.
 * ColumnAttributesList has chainable Append overloads that add items directly, from factories,
 * conditionally, or from Option values. ColumnSetAttributesList spreads MigraDoc columns over its
 * sets, one column per set. AutoSizeColumns, shared by both, first totals the fixed widths and the
 * percent weights, then gives each percent column its share of the width that is left.
 */
using System;
using System.Collections.Generic;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

using Utilities.Optional;

namespace Utilities.MigraDoc {
    public class ColumnAttributesList : ColumnAttributesListBase<ColumnAttributes> {
        public ColumnAttributesList() { }

        public ColumnAttributesList(IEnumerable<ColumnAttributes> items) : this() {
            AddRange(items);
        }

        public ColumnAttributesList(params ColumnAttributes[] items) : this() {
            AddRange(items);
        }

        /// <summary>
        /// The percent weight defaults to 1, so percent columns added without a weight share the
        /// remainder equally.
        /// </summary>
        public ColumnAttributesList Append(Column col, Unit minW, Unit maxW,
                                           SizeType sizeType, double percent = 1) {
            return Append(new ColumnAttributes(col, minW, maxW, sizeType, percent));
        }

        /// <summary>
        /// The short form: the size type (given as sizeType or as unit, which wins when set), width
        /// as the minimum width and sizeValue as the percent weight; no maximum. approxCharPerLine is
        /// the caller's hint of the characters a line of the column holds and does not change the
        /// sizing.
        /// </summary>
        public ColumnAttributesList Append(Column col, SizeType sizeType = SizeType.Absolute, int approxCharPerLine = 0,
                                           Unit width = default, double sizeValue = 1, SizeType? unit = null) {
            return Append(col, width, Unit.Zero, unit ?? sizeType, sizeValue);
        }

        public ColumnAttributesList Append(ColumnAttributes item) {
            Add(item);
            return this;
        }

        /// <summary>
        /// The factory runs immediately, and a null factory throws before anything is added.
        /// </summary>
        public ColumnAttributesList Append(Func<ColumnAttributes> item) {
            if(item == null) {
                throw new ArgumentNullException(nameof(item));
            }
            Add(item());
            return this;
        }

        /// <summary>
        /// The factory is called only when condition is true, so its work is skipped otherwise.
        /// </summary>
        public ColumnAttributesList Append(bool condition, Func<ColumnAttributes> item) {
            if(item == null) {
                throw new ArgumentNullException(nameof(item));
            }
            if(condition) {
                Add(item());
            }
            return this;
        }

        public ColumnAttributesList Append(Option<Column> column, Func<Column, ColumnAttributes> item) {
            if(column == null) {
                throw new ArgumentNullException(nameof(column));
            }
            if(item == null) {
                throw new ArgumentNullException(nameof(item));
            }
            // Pipe on the option decides whether item is called and its result added.
            column.Pipe(col => Add(item(col)));
            return this;
        }

        public ColumnAttributesList Append(Option<ColumnAttributes> item) {
            if(item == null) {
                throw new ArgumentNullException(nameof(item));
            }
            item.Pipe(Add);
            return this;
        }

        public ColumnAttributesList Append(Func<Option<ColumnAttributes>> item) {
            if(item == null) {
                throw new ArgumentNullException(nameof(item));
            }
            item().Pipe(Add);
            return this;
        }
    }


    public class ColumnSetAttributesList : ColumnAttributesListBase<ColumnSetAttributes> {
        public ColumnSetAttributesList() { }

        /// <summary>
        /// Places the columns one per set, in order, starting at set startPos, and stops when the
        /// sets run out; any remaining columns are dropped. The returned position lets a later call
        /// continue: with three sets, startPos 1 and five columns, sets 1 and 2 each get one column
        /// and 3 is returned.
        /// </summary>
        public int AddColumns(IEnumerable<Column> columns, int startPos = 0) {
            if (columns == null) {
                throw new ArgumentNullException(nameof(columns));
            }
            int pos = startPos;
            foreach (var col in columns) {
                if (pos >= Count) {
                    break;
                }
                this[pos].ColumnSet.Add(col);
                pos++;
            }
            return pos;
        }
    }


    public class ColumnAttributesListBase<T> : List<T> where T : IColumnAttributes {
        public ColumnAttributesListBase() { }

        public void AutoSizeColumns(Unit width) {
            var widthUsed = Unit.Zero;
            double percentSum = 0;
            foreach (IColumnAttributes col in this) {
                if (col.SizeType == SizeType.Percent) {
                    percentSum += col.Percent;
                } else {
                    // Reading the width and writing it back applies the setter to fixed columns;
                    // for example, a ColumnSetAttributes gives every column the widest width.
                    // Their min and max limits are not applied in this pass.
                    var w = col.Width;
                    col.Width = w;
                    widthUsed += w;
                }
            }

            // This step is skipped when no percent weight is positive, so percent columns keep
            // their current widths.
            if (percentSum > 0) {
                foreach (IColumnAttributes col in this) {
                    if (col.SizeType == SizeType.Percent) {
                        // Each percent column gets its weighted share of the remainder. For
                        // example, width 170 mm, fixed columns 50 mm and weights 1 and 3 give 30
                        // mm and 90 mm.
                        col.SetColWidth(width - widthUsed, col.Percent / percentSum);
                    }
                }
            }
        }
    }
}
