/*
 * Immutable money value made of an amount and a Currency, built only through Create because the
 * constructor is private. Equality, comparison and the arithmetic operators delegate to helpers of
 * AmountOfMoneyBase. The operators pass Create as the factory, so each result is again an
 * AmountOfMoney. The named Add, Subtract and Multiply methods route through those operators, and
 * net, tax and gross amounts convert to this type implicitly.
 */
using System;
using System.Text;
using Utilities.Globalization;

namespace Utilities.Booking;

public sealed record AmountOfMoney : AmountOfMoneyBase, IComparable<AmountOfMoney>, IAddable<AmountOfMoney>, ISubtractable<AmountOfMoney>, IMultiplyable<AmountOfMoney, decimal>
{
    private AmountOfMoney(decimal amount, Currency currency) : base(amount, currency)
    {
    }

    /// <summary>
    /// The two zeros differ only in currency: Zero carries None and ZeroEUR carries EUR.
    /// </summary>
    public static AmountOfMoney Zero { get; } = Create(decimal.Zero, Currency.None);
    public static AmountOfMoney ZeroEUR { get; } = Create(decimal.Zero, Currency.EUR);

    public static AmountOfMoney Create(decimal amount, Currency currency)
    {
        return new AmountOfMoney(amount, currency);
    }

    /// <summary>
    /// Fixing the contract to this sealed type makes an instance equal only to other AmountOfMoney
    /// instances.
    /// </summary>
    protected override Type EqualityContract => typeof(AmountOfMoney);

    public bool Equals(AmountOfMoney? other)
    {
        return Equals(this, other);
    }

    /// <summary>
    /// Only Amount feeds the hash, so values that differ only in currency share a hash code.
    /// Equality still decides whether they match.
    /// </summary>
    public override int GetHashCode()
    {
        return Amount.GetHashCode();
    }

    public int CompareTo(AmountOfMoney? other)
    {
        return CompareTo(this, other);
    }

    public static bool operator <(AmountOfMoney a, AmountOfMoney b)
    {
        return a.CompareTo(b) < 0;
    }
    public static bool operator >(AmountOfMoney a, AmountOfMoney b)
    {
        return a.CompareTo(b) > 0;
    }
    public static bool operator <=(AmountOfMoney a, AmountOfMoney b)
    {
        return a.CompareTo(b) <= 0;
    }
    public static bool operator >=(AmountOfMoney a, AmountOfMoney b)
    {
        return a.CompareTo(b) >= 0;
    }

    /// <summary>
    /// Passing Create lets the base helper build the result as an AmountOfMoney rather than as the
    /// base type.
    /// </summary>
    public static AmountOfMoney operator +(AmountOfMoney amount1, AmountOfMoney amount2)
    {
        return Plus(amount1, amount2, Create);
    }

    public static AmountOfMoney operator -(AmountOfMoney amount1, AmountOfMoney amount2)
    {
        return Minus(amount1, amount2, Create);
    }

    public static AmountOfMoney operator *(AmountOfMoney amount, decimal factor)
    {
        return Multiply(amount, factor, Create);
    }

    /// <summary>
    /// Gives the same result as the other operand order, so 2m * x equals x * 2m.
    /// </summary>
    public static AmountOfMoney operator *(decimal factor, AmountOfMoney amount)
    {
        return Multiply(amount, factor, Create);
    }

    public AmountOfMoney Add(AmountOfMoney value)
    {
        return this + value;
    }

    public AmountOfMoney Subtract(AmountOfMoney value)
    {
        return this - value;
    }

    public AmountOfMoney Multiply(decimal multiplyer)
    {
        return this * multiplyer;
    }

    public static implicit operator AmountOfMoney(NetAmountOfMoney netAmount) => netAmount.ToAmount();

    public static implicit operator AmountOfMoney(TaxAmountOfMoney taxAmount) => taxAmount.ToAmount();

    public static implicit operator AmountOfMoney(GrossAmountOfMoney grossAmount) => grossAmount.ToAmount();

    public override string ToString()
    {
        return base.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder)
    {
        return base.PrintMembers(builder);
    }

    /// <summary>
    /// Private copy constructor, used by with-expressions on this record.
    /// </summary>
    private AmountOfMoney(AmountOfMoney original) : base(original)
    {
    }
}
