/*
 * Converts any amount into one of the four concrete amount records. It also sums sequences of each
 * record type with LINQ Aggregate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.Globalization;

namespace Utilities.Booking
{
    public static class AmountOfMoneyExtensions
    {
        /// <summary>
        /// Each conversion keeps amount and currency and changes only the record type, e.g. a net
        /// 100 EUR becomes a gross 100 EUR.
        /// </summary>
        public static AmountOfMoney ToAmount(this IAmountOfMoney value)
        => AmountOfMoney.Create(value.Amount, value.Currency);

        public static NetAmountOfMoney ToNetAmount(this IAmountOfMoney value)
        => NetAmountOfMoney.Create(value.Amount, value.Currency);

        public static TaxAmountOfMoney ToTaxAmount(this IAmountOfMoney value)
        => TaxAmountOfMoney.Create(value.Amount, value.Currency);

        public static GrossAmountOfMoney ToGrossAmount(this IAmountOfMoney value)
        => GrossAmountOfMoney.Create(value.Amount, value.Currency);

        /// <summary>
        /// The sum is seeded with AmountOfMoney.Zero, so an empty source returns that seed.
        /// </summary>
        public static AmountOfMoney Sum (this IEnumerable<AmountOfMoney> source)
        => source.Aggregate(AmountOfMoney.Zero, (sum,item) => sum + item);

        /// <summary>
        /// The selector runs once per item, in sequence order, before each addition.
        /// </summary>
        public static AmountOfMoney Sum<T> (this IEnumerable<T> source, Func<T,AmountOfMoney> selector)
        => source.Aggregate(AmountOfMoney.Zero, (sum,item) => sum + selector(item));

        /// <summary>
        /// Net, tax and gross sums seed with Zero in Currency.None and rely on Plus returning the
        /// other operand when one side is zero. So the first non-zero item's currency is adopted:
        /// [5 EUR, 3 EUR] gives 5 EUR, then 8 EUR. Non-zero items in different currencies throw
        /// ArgumentException.
        /// </summary>
        public static NetAmountOfMoney Sum (this IEnumerable<NetAmountOfMoney> source)
        => source.Aggregate(NetAmountOfMoney.Zero, (sum,item) => sum + item);

        public static NetAmountOfMoney Sum<T> (this IEnumerable<T> source, Func<T,NetAmountOfMoney> selector)
        => source.Aggregate(NetAmountOfMoney.Zero, (sum,item) => sum + selector(item));

        public static TaxAmountOfMoney Sum (this IEnumerable<TaxAmountOfMoney> source)
        => source.Aggregate(TaxAmountOfMoney.Zero, (sum,item) => sum + item);

        public static TaxAmountOfMoney Sum<T> (this IEnumerable<T> source, Func<T,TaxAmountOfMoney> selector)
        => source.Aggregate(TaxAmountOfMoney.Zero, (sum,item) => sum + selector(item));

        public static GrossAmountOfMoney Sum (this IEnumerable<GrossAmountOfMoney> source)
        => source.Aggregate(GrossAmountOfMoney.Zero, (sum,item) => sum + item);

        public static GrossAmountOfMoney Sum<T> (this IEnumerable<T> source, Func<T,GrossAmountOfMoney> selector)
        => source.Aggregate(GrossAmountOfMoney.Zero, (sum,item) => sum + selector(item));
    }
}
