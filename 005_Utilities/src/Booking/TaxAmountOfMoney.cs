/*
 * Represents a tax amount whose arithmetic and comparisons delegate to the base helpers, with
 * Create as the factory, so results stay tax amounts. The net and gross records combine it with
 * their own kinds through mixed operators.
 */
using System;
using Utilities.Globalization;

namespace Utilities.Booking
{
    public sealed record TaxAmountOfMoney
        :  AmountOfMoneyBase
        ,  IComparable<TaxAmountOfMoney>
        ,  IAddable<TaxAmountOfMoney>
        ,  ISubtractable<TaxAmountOfMoney>
        ,  IMultiplyable<TaxAmountOfMoney,decimal>
    {
        protected override Type EqualityContract => typeof(TaxAmountOfMoney);

        /// <summary>
        /// Built with the constructor rather than Create, which comes to the same thing. Zero has
        /// Currency.None, so it can seed sums.
        /// </summary>
        public static TaxAmountOfMoney Zero { get; } = new TaxAmountOfMoney(decimal.Zero, Currency.None);
        public static TaxAmountOfMoney ZeroEUR { get; } = Create(decimal.Zero, Currency.EUR);

        private TaxAmountOfMoney(decimal amount, Currency currency)
            :  base(amount, currency)
        { }

        public static TaxAmountOfMoney Create(decimal amount, Currency currency)
            => new TaxAmountOfMoney(amount, currency);

        /// <summary>
        /// Binds to the zero-aware base Equals&lt;T&gt;, so zero tax in any currency equals Zero.
        /// </summary>
        public bool Equals(TaxAmountOfMoney? other)
            => Equals(this, other);

        /// <summary>
        /// Amount-only hashing keeps equal zeros of different currencies hashing alike.
        /// </summary>
        public override int GetHashCode()
            => Amount.GetHashCode();

        public int CompareTo(TaxAmountOfMoney? other)
            => CompareTo(this, other);

        public static bool operator <  (TaxAmountOfMoney a,  TaxAmountOfMoney b)    => a.CompareTo(b) < 0;
        public static bool operator >  (TaxAmountOfMoney a,  TaxAmountOfMoney b)    => a.CompareTo(b) > 0;
        public static bool operator <= (TaxAmountOfMoney a,  TaxAmountOfMoney b)    => a.CompareTo(b) <= 0;
        public static bool operator >= (TaxAmountOfMoney a,  TaxAmountOfMoney b)    => a.CompareTo(b) >= 0;

        #region implementation of IAddable<TaxAmountOfMoney>
        public static TaxAmountOfMoney operator + (TaxAmountOfMoney tax1, TaxAmountOfMoney tax2)
            => Plus(tax1,tax2,Create);

        public TaxAmountOfMoney Add (TaxAmountOfMoney value) => this + value;
        #endregion

        #region implementation of ISubtractable<TaxAmountOfMoney>
        /// <summary>
        /// A zero left side negates the right side: Zero - 7 EUR tax gives -7 EUR tax.
        /// </summary>
        public static TaxAmountOfMoney operator - (TaxAmountOfMoney tax1, TaxAmountOfMoney tax2)
            => Minus(tax1,tax2,Create);

        public TaxAmountOfMoney Subtract (TaxAmountOfMoney value) => this - value;
        #endregion

        #region implementation of IMultiplyable<TaxAmountOfMoney>
        /// <summary>
        /// Scales the amount, e.g. a 19 EUR tax times 2 gives 38 EUR. The currency is carried over
        /// without a check.
        /// </summary>
        public static TaxAmountOfMoney operator * (TaxAmountOfMoney tax, decimal factor)
            => Multiply(tax,factor,Create);
        public static TaxAmountOfMoney operator * (decimal factor, TaxAmountOfMoney tax)
            => Multiply(tax,factor,Create);

        public TaxAmountOfMoney Multiply (decimal multiplyer) => this * multiplyer;
        #endregion

        /// <summary>
        /// Redeclared so the formatted amount is printed, not a generated member list.
        /// </summary>
        public override string ToString()
            =>  base.ToString();

        protected override bool PrintMembers(System.Text.StringBuilder builder)
            => base.PrintMembers(builder);

        private TaxAmountOfMoney(TaxAmountOfMoney original) : base(original)
        { }
    }
}
