/*
 * Sizes a single MigraDoc table column from its size rules. ColumnAttributesBase holds the
 * minimum, maximum, size type and percent weight, and ColumnAttributes reads and writes the width
 * directly on the wrapped Column. SetColWidth applies the rules, either clamping an absolute width
 * or taking a share of the available width.
 */
using System;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace Utilities.MigraDoc {
    public class ColumnAttributes : ColumnAttributesBase {
        public Column Column { get; set; }

        public override Unit Width {
            get { return Column.Width; }
            // Negative widths are stored as zero.
            set { Column.Width = Math.Max(0f, (float)value); }
        }

        public ColumnAttributes(Column col, Unit minW, Unit maxW, SizeType sizeType, double percent) : base(minW, maxW, sizeType, percent) {
            Column = col;
        }

        public override Unit SetColWidth(Unit availableWidth, double factor) {
            if (SizeType == SizeType.Absolute) {
                if (MaxWidth > 0 && MaxWidth < Column.Width) {
                    Width = MaxWidth;
                }
                // This check runs after the maximum check, so the minimum wins when the two
                // conflict: min 20, max 10 and width 30 end at 20.
                if (MinWidth > 0 && MinWidth > Column.Width) {
                    Width = MinWidth;
                }
            } else if (SizeType == SizeType.Percent) {
                Width = availableWidth * factor;
            }
            // Size types other than Absolute and Percent leave the width unchanged. The value is
            // read back through Column, so it is the width after clamping.
            return Width;
        }
    }


    public abstract class ColumnAttributesBase : IColumnAttributes {
        public abstract Unit Width { get; set; }

        public Unit MinWidth { get; set; }
        public Unit MaxWidth { get; set; }
        public SizeType SizeType { get; set; }
        public double Percent { get; set; }

        protected ColumnAttributesBase(Unit minW, Unit maxW, SizeType sizeType, double percent) {
            MinWidth = minW;
            MaxWidth = maxW;
            SizeType = sizeType;
            Percent = percent;
        }

        public abstract Unit SetColWidth(Unit availableWidth, double factor);
    }
}
