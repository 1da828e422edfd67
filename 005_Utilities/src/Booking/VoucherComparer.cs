/*
 * Orders vouchers by date, then type, then number, comparing strings with the configured
 * StringComparison.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Booking
{
    public class VoucherComparer : IComparer<IVoucher>
    {
        public static VoucherComparer Default { get; } = new VoucherComparer(StringComparison.Ordinal);

        public StringComparison StringComparison { get; }

        public VoucherComparer (StringComparison stringComparison = StringComparison.Ordinal)
            =>  StringComparison = stringComparison;

        public int Compare (IVoucher? x, IVoucher? y)
        {
            // The same instance, or two nulls, compare equal without reading any members.
            if (x == y)
                return 0;

            int compare = x.Date.CompareTo(y.Date);
            if (compare != 0)
                return compare;

            // The default uses ordinal comparison, so order does not depend on culture and "A"
            // sorts before "a".
            compare = String.Compare(x.Type, y.Type, StringComparison);
            if (compare != 0)
                return compare;

            return String.Compare(x.Number, y.Number, StringComparison);
        }
    }
}
