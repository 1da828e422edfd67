/*
 * Holds an immutable decimal amount with its currency, and supplies the rules that the gross, net
 * and tax amount records share. Those records pass their own Create factory into the static Plus,
 * Minus, Multiply and Negate helpers, so each result keeps the caller's type. A zero amount counts
 * as currency-neutral: zero-aware equality, comparison and arithmetic skip the currency check when
 * a side is zero. That lets a Zero in Currency.None start a sum.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Utilities.Globalization;

namespace Utilities.Booking
{
    public abstract record AmountOfMoneyBase
        :  IAmountOfMoney
        ,  IFormattable
    {
        /// <summary>
        /// These messages are also used by the derived records' mixed-type operators. They are
        /// thrown when two non-zero amounts differ in currency.
        /// </summary>
        protected const string CurrenciesMustMatchForComparison = "currencies must match for comparison";
        protected const string CurrenciesMustMatchForAddition = "currencies must match to add them up";
        protected const string CurrenciesMustMatchForSubtraction = "currencies must match to subtract them from each other";

        private readonly decimal _amount;
        private readonly Currency _currency;

        /// <summary>
        /// Each derived record overrides this, so the strict Equals and GetHashCode below tell a
        /// net amount from a gross amount of equal value.
        /// </summary>
        protected virtual Type EqualityContract => typeof(AmountOfMoneyBase);


        public decimal Amount => _amount;
        public Currency Currency => _currency;

        public bool IsZero           => Amount == decimal.Zero;
        public bool IsPositive       => Amount >  decimal.Zero;
        public bool IsNegative       => Amount <  decimal.Zero;
        public bool IsPositiveOrZero => Amount >= decimal.Zero;
        public bool IsNegativeOrZero => Amount <= decimal.Zero;

        protected AmountOfMoneyBase (decimal amount, Currency currency)
            =>  ( _amount, _currency) = (amount, currency);

        /// <summary>
        /// Zero-aware equality: two nulls are equal and one null is not. Two zero amounts are equal
        /// whatever their currencies. Otherwise amount and currency must both match.
        /// </summary>
        protected static bool Equals<T> (T a, T b)  where T : IAmountOfMoney
        {
            if (a is null && b is null)
                return true;

            if ((a is null) || (b is null))
                return false;

            if (a.IsZero && b.IsZero)
                return true;

            return a.Amount == b.Amount && a.Currency.Equals(b.Currency);
        }

        /// <summary>
        /// The currency check is skipped when either side is zero. So Zero in Currency.None
        /// compared with 5 EUR returns a negative value instead of throwing.
        /// </summary>
        protected static int CompareTo<T> (T a, T b)  where T : IAmountOfMoney
        {
            if (a is null)  throw new ArgumentNullException(nameof(a));
            if (b is null)  throw new ArgumentNullException(nameof(b));

            if (!a.IsZero && !b.IsZero && !a.Currency.Equals(b.Currency))
                throw new ArgumentException(CurrenciesMustMatchForComparison);

            return a.Amount.CompareTo(b.Amount);
        }

        /// <summary>
        /// A zero operand returns the other one unchanged, so the zero's currency never reaches the
        /// result. Zero + 5 EUR yields that same 5 EUR instance, while 2 EUR + 3 EUR calls
        /// create(5, EUR).
        /// </summary>
        protected static T Plus<T> (T a, T b, Func<decimal,Currency,T> create)  where T : IAmountOfMoney
        {
            if (create is null)  throw new ArgumentNullException(nameof(create));

            if (a.IsZero)
                return b;
            if (b.IsZero)
                return a;

            if (!a.Currency.Equals(b.Currency))
                throw new ArgumentException(CurrenciesMustMatchForAddition);

            return create(a.Amount + b.Amount, a.Currency);
        }

        protected static T Minus<T> (T a, T b, Func<decimal,Currency,T> create)  where T : IAmountOfMoney
        {
            if (create is null)  throw new ArgumentNullException(nameof(create));

            // A zero left side yields the negated right side, so 0 - 3 EUR gives -3 EUR. A zero
            // right side returns the left side unchanged.
            if (a.IsZero)
                return Negate(b,create);
            if (b.IsZero)
                return a;

            if (!a.Currency.Equals(b.Currency))
                throw new ArgumentException(CurrenciesMustMatchForSubtraction);

            return create(a.Amount - b.Amount, a.Currency);
        }

        protected static T Multiply<T> (T amountOfMoney, decimal factor, Func<decimal,Currency,T> create)  where T : IAmountOfMoney
            =>  create(amountOfMoney.Amount * factor, amountOfMoney.Currency);

        /// <summary>
        /// Multiplying by -1.0m raises the decimal scale by one, so 5.00 becomes -5.000 in the raw
        /// Amount.
        /// </summary>
        protected static T Negate<T> (T amountOfMoney, Func<decimal,Currency,T> create)  where T : IAmountOfMoney
            =>  create(amountOfMoney.Amount * -1.0m, amountOfMoney.Currency);

        public override string ToString()
            => ToString(String.Empty, CultureInfo.CurrentCulture);

        /// <summary>
        /// The steps run in this order. A null, empty or whitespace format becomes the grouped
        /// two-decimal pattern, and "C" in any case adds {1}, the currency. Then each $ becomes the
        /// quoted currency code as literal text, and a format without braces is wrapped as {0:...}.
        /// Example: "#,##0.00 $" with code EUR becomes "{0:#,##0.00 'EUR'}", which prints 1234.5 as
        /// 1,234.50 EUR under the invariant culture.
        /// </summary>
        public virtual string ToString (string? format, IFormatProvider? formatProvider = null)
        {
            if ((format is null) || (String.IsNullOrWhiteSpace(format)))
                format = "{0:#,##0.00}";

            if (format.Equals("C",StringComparison.OrdinalIgnoreCase))
                format = "{0:#,##0.00} {1}";

            format = format.Replace("$", $"'{Currency.Code}'");

            if (!format.Contains("{"))
                format = $"{{0:{format}}}";

            return String.Format(formatProvider ?? CultureInfo.CurrentCulture, format, this.Amount, this.Currency);
        }

        /// <summary>
        /// Returning true tells a caller that members were written, so it adds a separator before
        /// its own. EnsureSufficientExecutionStack throws rather than overflow the stack on deep
        /// recursion.
        /// </summary>
        protected virtual bool PrintMembers (StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            builder.Append("Amount = ");
            builder.Append(Amount.ToString());

            builder.Append(", Currency = ");
            builder.Append(Currency);

            builder.Append(", IsZero = ");
            builder. Append(this.IsZero.ToString());

            builder.Append(", IsPositive = ");
            builder. Append(this.IsPositive.ToString());

            builder.Append(", IsNegative = ");
            builder. Append(this.IsNegative.ToString());

            builder.Append(", IsPositiveOrZero = ");
            builder. Append(this.IsPositiveOrZero.ToString());

            builder.Append(", IsNegativeOrZero = ");
            builder. Append(this.IsNegativeOrZero.ToString());

            return true;
        }

        public override int GetHashCode()
            => (EqualityContract.GetHashCode()*(-1521134295)
             + _amount.GetHashCode())         *(-1521134295)
             + _currency.GetHashCode();

        /// <summary>
        /// The &amp;&amp; binds first, so this is reference equality, or the same record type with
        /// equal amount and currency. Unlike the static Equals, zero in EUR differs here from zero
        /// in Currency.None.
        /// </summary>
        public virtual bool Equals(AmountOfMoneyBase? other)  =>    true
                                                                &&  ((object)this == other)
                                                                ||  (    other is not null
                                                                    &&   EqualityContract == other.EqualityContract
                                                                    &&   this._amount.Equals(other._amount)
                                                                    &&   this._currency.Equals(other._currency)
                                                                    );

        protected AmountOfMoneyBase(AmountOfMoneyBase original)
            =>  ( _amount, _currency) = ( original._amount, original._currency );
    }
}
