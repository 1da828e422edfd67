/*
 * Orders voucher IDs by Type and then by Number, using the StringComparison given at construction;
 * Default compares ordinally.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Booking
{
    public class VoucherIdComparer : IComparer<IVoucherId>
    {
        public static VoucherIdComparer Default { get; } = new VoucherIdComparer(StringComparison.Ordinal);
        public StringComparison StringComparison { get; }

        public VoucherIdComparer(StringComparison stringComparison = StringComparison.Ordinal)
        {
            this.StringComparison = stringComparison;
        }

        public int Compare(IVoucherId? x, IVoucherId? y)
        {
            // The same instance, or two nulls, compare equal without reading either.
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            int result = string.Compare(x.Type, y.Type, this.StringComparison);

            // Number decides only when the Types tie.
            if (result != 0)
            {
                return result;
            }

            return string.Compare(x.Number, y.Number, this.StringComparison);
        }
    }
}
