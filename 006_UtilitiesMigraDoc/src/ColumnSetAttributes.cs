/*
 * Holds one size rule and six style names for a group of MigraDoc columns that are sized together.
 * The group's width is its widest column, and setting the width writes the same value to every
 * column. As a result, SetColWidth and the AutoSizeColumns pass keep all columns in the group
 * equal. SetSumStyles fills the four sum styles at once and returns the object for chaining.
 */
using System;
using System.Collections.Generic;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace Utilities.MigraDoc {
    /// <summary>
    /// Stores a set of columns of a MigraDoc table with the same attributes
    /// </summary>
    public class ColumnSetAttributes : ColumnAttributesBase {
        public List<Column> ColumnSet { get; } = new List<Column>();
        public string HeaderStyle { get; set; }
        public string CellStyle { get; set; }
        public string IntermediateSumTextStyle { get; set; }
        public string IntermediateSumValueStyle { get; set; }
        public string TotalSumTextStyle { get; set; }
        public string TotalSumValueStyle { get; set; }

        /// <summary>
        /// A non-absolute set counts as hidden when its widest column is zero or less wide and it
        /// has no positive percent weight.
        /// </summary>
        public bool HiddenColumn => SizeType != SizeType.Absolute && Width <= Unit.Zero && Percent <= 0;

        public override Unit Width {
            get {
                // Starting from zero makes an empty set zero wide and ignores negative column
                // widths.
                Unit width = Unit.FromMillimeter(0);
                foreach (Column col in ColumnSet) {
                    if (width < col.Width) {
                        width = col.Width;
                    }
                }
                return width;
            }

            set {
                foreach (Column col in ColumnSet) {
                    // The value is written as given, with no clamping at zero.
                    col.Width = value;
                }
            }
        }

        public ColumnSetAttributes(Unit minW, Unit maxW, SizeType sizeType, double percent) : base(minW, maxW, sizeType, percent) {
            HeaderStyle = String.Empty;
            CellStyle = String.Empty;
            IntermediateSumTextStyle = String.Empty;
            IntermediateSumValueStyle = String.Empty;
            TotalSumTextStyle = String.Empty;
            TotalSumValueStyle = String.Empty;
        }

        public ColumnSetAttributes(Column col, Unit minW, Unit maxW, SizeType sizeType, double percent) : this(minW, maxW, sizeType, percent) {
            // A null column or list leaves the set empty.
            if (col != null) {
                ColumnSet.Add(col);
            }
        }

        public ColumnSetAttributes(IList<Column> cols, Unit minW, Unit maxW, SizeType sizeType, double percent) : this(minW, maxW, sizeType, percent) {
            if (cols != null) {
                ColumnSet.AddRange(cols);
            }
        }


        public override Unit SetColWidth(Unit availableWidth, double factor) {
            Unit w = Width;
            if (SizeType == SizeType.Absolute) {
                // The widest width is clamped, with the minimum checked last so it wins, and the
                // result is written to every column in the set.
                if (MaxWidth > 0 && MaxWidth < w) {
                    w = MaxWidth;
                }
                if (MinWidth > 0 && MinWidth > w) {
                    w = MinWidth;
                }
                Width = w;
            } else if (SizeType == SizeType.Percent) {
                w = availableWidth * factor;
                Width = w;
            }
            // Returns the computed width instead of reading it again. For other size types, that
            // is the current widest width.
            return w;
        }

        public ColumnSetAttributes SetSumStyles(string style) {
            IntermediateSumTextStyle = style;
            IntermediateSumValueStyle = style;
            TotalSumTextStyle = style;
            TotalSumValueStyle = style;
            return this;
        }
    }
}
