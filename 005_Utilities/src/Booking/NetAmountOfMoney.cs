/*
 * Represents a net amount built on the base helpers, with Create as the factory, so sums,
 * differences and products stay net. Adding a tax amount, in either order, yields a gross amount.
 * Equality is zero-aware and hashing uses the amount only, so a zero equals a zero in any
 * currency.
 */
using System;
using Utilities.Globalization;

namespace Utilities.Booking
{
    public sealed record NetAmountOfMoney
        :  AmountOfMoneyBase
        ,  IComparable<NetAmountOfMoney>
        ,  IAddable<NetAmountOfMoney>
        ,  ISubtractable<NetAmountOfMoney>
        ,  IMultiplyable<NetAmountOfMoney,decimal>
    {
        protected override Type EqualityContract => typeof(NetAmountOfMoney);

        /// <summary>
        /// Zero in Currency.None is the neutral seed for sums. ZeroEUR is zero in Currency.EUR.
        /// </summary>
        public static NetAmountOfMoney Zero { get; } = Create(decimal.Zero, Currency.None);
        public static NetAmountOfMoney ZeroEUR { get; } = Create(decimal.Zero, Currency.EUR);

        private NetAmountOfMoney(decimal amount, Currency currency)
            :  base(amount, currency)
        {}

        public static NetAmountOfMoney Create(decimal amount, Currency currency)
            => new (amount, currency);

        /// <summary>
        /// Binds to the base's zero-aware Equals&lt;T&gt;, and replaces the generated record
        /// equality that == also calls.
        /// </summary>
        public bool Equals(NetAmountOfMoney? other)
            => Equals(this, other);

        /// <summary>
        /// The amount-only hash keeps 0 EUR and Zero in the same bucket, as equality requires.
        /// </summary>
        public override int GetHashCode()
            => Amount.GetHashCode();

        /// <summary>
        /// Throws ArgumentException when both sides are non-zero and in different currencies.
        /// </summary>
        public int CompareTo(NetAmountOfMoney? other)
            => CompareTo(this, other);

        public static bool operator <  (NetAmountOfMoney a,  NetAmountOfMoney b)    => a.CompareTo(b) < 0;
        public static bool operator >  (NetAmountOfMoney a,  NetAmountOfMoney b)    => a.CompareTo(b) > 0;
        public static bool operator <= (NetAmountOfMoney a,  NetAmountOfMoney b)    => a.CompareTo(b) <= 0;
        public static bool operator >= (NetAmountOfMoney a,  NetAmountOfMoney b)    => a.CompareTo(b) >= 0;

        #region implementation of IAddable<NetAmountOfMoney>
        public static NetAmountOfMoney operator + (NetAmountOfMoney net1, NetAmountOfMoney net2)
            => Plus(net1,net2,Create);

        public NetAmountOfMoney Add (NetAmountOfMoney value) => this + value;
        #endregion

        #region implementation of ISubtractable<NetAmountOfMoney>
        public static NetAmountOfMoney operator - (NetAmountOfMoney net1, NetAmountOfMoney net2)
            => Minus(net1,net2,Create);

        public NetAmountOfMoney Subtract (NetAmountOfMoney value) => this - value;
        #endregion

        #region implementation of IMultiplyable<NetAmountOfMoney>

        public static NetAmountOfMoney operator * (NetAmountOfMoney net, decimal factor)
            => Multiply(net,factor,Create);
        public static NetAmountOfMoney operator * (decimal factor, NetAmountOfMoney net)
            => Multiply(net,factor,Create);

        public NetAmountOfMoney Multiply (decimal multiplyer) => this * multiplyer;
        #endregion

        /// <summary>
        /// A zero side returns the other side converted to gross, before any currency check.
        /// Example: 100 EUR net plus 19 EUR tax gives 119 EUR gross. 100 EUR net plus Zero tax
        /// gives 100 EUR gross.
        /// </summary>
        public static GrossAmountOfMoney operator + (NetAmountOfMoney net, TaxAmountOfMoney tax)
        {
            if (tax.IsZero)
                return net.ToGrossAmount();
            if (net.IsZero)
                return tax.ToGrossAmount();

            if (!net.Currency.Equals(tax.Currency))
                throw new ArgumentException(CurrenciesMustMatchForAddition);

            return GrossAmountOfMoney.Create(net.Amount + tax.Amount, net.Currency);
        }

        /// <summary>
        /// Mirrors the operator above, so tax + net also compiles and gives the same result.
        /// </summary>
        public static GrossAmountOfMoney operator + (TaxAmountOfMoney tax, NetAmountOfMoney net)
        {
            if (tax.IsZero)
                return net.ToGrossAmount();
            if (net.IsZero)
                return tax.ToGrossAmount();

            if (!net.Currency.Equals(tax.Currency))
                throw new ArgumentException(CurrenciesMustMatchForAddition);

            return GrossAmountOfMoney.Create(net.Amount + tax.Amount, net.Currency);
        }

        /// <summary>
        /// Without this declaration the record would generate a ToString that lists its members
        /// instead of the formatted amount.
        /// </summary>
        public override string ToString()
            =>  base.ToString();

        protected override bool PrintMembers(System.Text.StringBuilder builder)
            => base.PrintMembers(builder);

        private NetAmountOfMoney(NetAmountOfMoney original) : base(original)
        { }
    }
}
