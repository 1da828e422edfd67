/*
 * Represents a gross amount whose own arithmetic and comparisons come from the base helpers, with
 * Create as the factory so results stay gross. Subtracting a tax amount yields a net amount, and
 * subtracting a net amount yields a tax amount. Equality is zero-aware, so two zeros in different
 * currencies are equal.
 */
using System;
using System.Collections.Immutable;
using Utilities.Globalization;

namespace Utilities.Booking
{
    public sealed record GrossAmountOfMoney
        :  AmountOfMoneyBase
        ,  IComparable<GrossAmountOfMoney>
        ,  IAddable<GrossAmountOfMoney>
        ,  ISubtractable<GrossAmountOfMoney>
        ,  IMultiplyable<GrossAmountOfMoney,decimal>
    {
        protected override Type EqualityContract => typeof(GrossAmountOfMoney);

        /// <summary>
        /// Zero carries Currency.None and works as a neutral start for sums. ZeroEUR is a zero
        /// already in Currency.EUR.
        /// </summary>
        public static GrossAmountOfMoney Zero { get; } = Create(decimal.Zero, Currency.None);
        public static GrossAmountOfMoney ZeroEUR { get; } = Create(decimal.Zero, Currency.EUR);

        private GrossAmountOfMoney(decimal amount, Currency currency)
            :  base(amount, currency)
        { }

        public static GrossAmountOfMoney Create(decimal amount, Currency currency)
            => new (amount, currency);

        /// <summary>
        /// This resolves to the base's zero-aware Equals&lt;T&gt;, not the strict member-wise one.
        /// It replaces the equality the record would otherwise generate, which == and != also use.
        /// </summary>
        public bool Equals(GrossAmountOfMoney? other)
            => Equals(this, other);

        /// <summary>
        /// Hashes the amount only, so values equal under the zero rule, such as 0 EUR and Zero,
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
            => Amount.GetHashCode();

        /// <summary>
        /// Throws ArgumentNullException for null, and ArgumentException for two non-zero amounts in
        /// different currencies. The operators below inherit both.
        /// </summary>
        public int CompareTo(GrossAmountOfMoney? other)
            => CompareTo(this, other);

        public static bool operator <  (GrossAmountOfMoney a,  GrossAmountOfMoney b)    => a. CompareTo(b) <  0;
        public static bool operator >  (GrossAmountOfMoney a,  GrossAmountOfMoney b)    => a. CompareTo(b) >  0;
        public static bool operator <= (GrossAmountOfMoney a,  GrossAmountOfMoney b)    => a. CompareTo(b) <= 0;
        public static bool operator >= (GrossAmountOfMoney a,  GrossAmountOfMoney b)    => a. CompareTo(b) >= 0;

        #region implementation of IAddable<GrossAmountOfMoney>
        public static GrossAmountOfMoney operator + (GrossAmountOfMoney gross1, GrossAmountOfMoney gross2)
            => Plus(gross1,gross2,Create);

        public GrossAmountOfMoney Add (GrossAmountOfMoney value) => this + value;
        #endregion

        #region implementation of ISubtractable<GrossAmountOfMoney>
        public static GrossAmountOfMoney operator - (GrossAmountOfMoney gross1, GrossAmountOfMoney gross2)
            => Minus(gross1,gross2,Create);

        public GrossAmountOfMoney Subtract (GrossAmountOfMoney value) => this - value;
        #endregion

        #region implementation of IMultiplyable<GrossAmountOfMoney>

        public static GrossAmountOfMoney operator * (GrossAmountOfMoney gross, decimal factor)
            => Multiply(gross,factor,Create);
        public static GrossAmountOfMoney operator * (decimal factor, GrossAmountOfMoney gross)
            => Multiply(gross,factor,Create);

        public GrossAmountOfMoney Multiply (decimal multiplyer) => this * multiplyer;

        #endregion

        /// <summary>
        /// The zero checks run before the currency check, so a zero of any currency never throws.
        /// Example: 119 EUR gross minus 19 EUR tax gives 100 EUR net. Zero gross minus 19 EUR tax
        /// gives -19 EUR net.
        /// </summary>
        public static NetAmountOfMoney operator - (GrossAmountOfMoney gross, TaxAmountOfMoney tax)
        {
            if (tax.IsZero)
                return gross.ToNetAmount();
            if (gross.IsZero)
                return decimal.MinusOne * tax.ToNetAmount();

            if (!gross.Currency.Equals(tax.Currency))
                throw new ArgumentException(CurrenciesMustMatchForSubtraction);

            return NetAmountOfMoney.Create(gross.Amount - tax.Amount, gross.Currency);
        }

        /// <summary>
        /// Follows the same pattern: 119 EUR gross minus 100 EUR net gives 19 EUR tax.
        /// </summary>
        public static TaxAmountOfMoney operator - (GrossAmountOfMoney gross, NetAmountOfMoney net)
        {
            if (net.IsZero)
                return gross.ToTaxAmount();
            if (gross.IsZero)
                return decimal.MinusOne * net.ToTaxAmount();

            if (!gross.Currency.Equals(net.Currency))
                throw new ArgumentException(CurrenciesMustMatchForSubtraction);

            return TaxAmountOfMoney.Create(gross.Amount - net.Amount, gross.Currency);
        }

        /// <summary>
        /// Declared so the record does not generate a member-listing ToString. Output stays the
        /// formatted amount.
        /// </summary>
        public override string ToString()
            => base.ToString();

        protected override bool PrintMembers(System.Text.StringBuilder builder)
            => base.PrintMembers(builder);

        private GrossAmountOfMoney(GrossAmountOfMoney original) : base(original)
        { }
    }
}
