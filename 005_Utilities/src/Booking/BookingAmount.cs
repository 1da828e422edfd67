/*
 * Represents one booking as a single signed decimal Balance, where a positive value is a debit and
 * a negative value is a credit. The Debit and Credit columns are derived from that sign. The
 * factory methods and the arithmetic operators send zero results to the shared Zero instance, and
 * ToBookingSum splits the balance into a BookingSum. The extension class totals sequences of
 * amounts into a BookingSum and turns the balance, debit or credit into the various money types,
 * always in EUR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Utilities.Booking;

/// <summary>
/// With opt-in serialization only Balance, Debit and Credit are written; the Is... flags are left
/// out.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public record BookingAmount
{
    public BookingAmount(decimal Balance)
    {
        this.Balance = Balance;
    }

    [JsonProperty]
    public decimal Balance { get; init; }

    /// <summary>
    /// A balance of 5 gives Debit 5 and Credit 0, and a balance of -3 gives Debit 0 and Credit 3,
    /// so at most one of the two is non-zero.
    /// </summary>
    [JsonProperty]
    public decimal Debit => Math.Max(Balance, decimal.Zero);

    [JsonProperty]
    public decimal Credit => Math.Abs(Math.Min(Balance, decimal.Zero));

    public bool IsDebit => Balance > decimal.Zero;
    public bool IsCredit => Balance < decimal.Zero;
    public bool IsZero => Balance == decimal.Zero;

    public static BookingAmount Zero { get; } = new BookingAmount(decimal.Zero);

    /// <summary>
    /// The sign is kept, so FromDebit(-5) yields a credit of 5 rather than being rejected.
    /// </summary>
    public static BookingAmount FromDebit(decimal debitAmount) =>
        debitAmount != 0.00m ? new BookingAmount(debitAmount) : Zero;

    /// <summary>
    /// The amount is negated, so FromCredit(3) gives Balance -3 and a negative credit becomes a
    /// debit.
    /// </summary>
    public static BookingAmount FromCredit(decimal creditAmount) =>
        creditAmount != 0.00m ? new BookingAmount(-1.0m * creditAmount) : Zero;

    public static BookingAmount FromBalance(decimal balanceAmount) =>
        balanceAmount != 0.00m ? new BookingAmount(balanceAmount) : Zero;

    /// <summary>
    /// The comparison with Zero uses record value equality, so any zero balance returns this same
    /// instance unchanged.
    /// </summary>
    public BookingAmount SwapDebitCredit() => this != Zero ? new BookingAmount(-1.0m * Balance) : this;

    /// <summary>
    /// Unlike FromBalance, the implicit conversion always creates a new instance, even for zero.
    /// </summary>
    public static implicit operator BookingAmount(decimal balanceAmount) => new BookingAmount(balanceAmount);

    public static BookingAmount operator +(BookingAmount amount, decimal increase) => FromBalance(amount.Balance + increase);
    public static BookingAmount operator -(BookingAmount amount, decimal reduction) => FromBalance(amount.Balance - reduction);
    public static BookingAmount operator +(BookingAmount amount, BookingAmount increase) => FromBalance(amount.Balance + increase.Balance);
    public static BookingAmount operator -(BookingAmount amount, BookingAmount reduction) => FromBalance(amount.Balance - reduction.Balance);
    /// <summary>
    /// Multiplying by exactly one returns the operand itself. Any other factor goes through
    /// FromBalance, so a zero product becomes Zero.
    /// </summary>
    public static BookingAmount operator *(BookingAmount amount, decimal multiplier) => (multiplier != decimal.One ? FromBalance(amount.Balance * multiplier) : amount);
    public static BookingAmount operator *(decimal multiplier, BookingAmount amount) => (multiplier != decimal.One ? FromBalance(amount.Balance * multiplier) : amount);
    /// <summary>
    /// A zero divisor throws before any division happens, and dividing by one returns the operand
    /// unchanged.
    /// </summary>
    public static BookingAmount operator /(BookingAmount amount, decimal divisor) => (divisor == decimal.Zero ? throw new DivideByZeroException("can't divide a BookingAmount by 0") : (divisor != decimal.One ? FromBalance(amount.Balance / divisor) : amount));

    public BookingSum ToBookingSum()
        => new BookingSum(this.Debit, this.Credit);

    public void Deconstruct(out decimal Balance)
    {
        Balance = this.Balance;
    }
}

public static class BookingAmountExtensions
{
    /// <summary>
    /// Aggregates into a BookingSum, so debits and credits are totalled separately: amounts 5 and
    /// -3 give Debit 5, Credit 3 and Balance 2. An empty sequence gives BookingSum.Zero.
    /// </summary>
    public static BookingSum Sum(this IEnumerable<BookingAmount> source)
        => source.Aggregate(BookingSum.Zero, (sum, item) => sum + item);

    public static BookingSum Sum<T>(this IEnumerable<T> source, Func<T, BookingAmount> selector)
        => source.Aggregate(BookingSum.Zero, (sum, item) => sum + selector(item));

    /// <summary>
    /// These conversions always tag the value as EUR. The Debit and Credit variants always pass a
    /// non-negative amount, while the Balance variants pass a signed one.
    /// </summary>
    public static AmountOfMoney BalanceToAmountOfMoney(this BookingAmount bookingAmount) => AmountOfMoney.Create(bookingAmount.Balance, Globalization.Currency.EUR);

    public static NetAmountOfMoney BalanceToNetAmountOfMoney(this BookingAmount bookingAmount) => NetAmountOfMoney.Create(bookingAmount.Balance, Globalization.Currency.EUR);

    public static TaxAmountOfMoney BalanceToTaxAmountOfMoney(this BookingAmount bookingAmount) => TaxAmountOfMoney.Create(bookingAmount.Balance, Globalization.Currency.EUR);

    public static GrossAmountOfMoney BalanceToGrossAmountOfMoney(this BookingAmount bookingAmount) => GrossAmountOfMoney.Create(bookingAmount.Balance, Globalization.Currency.EUR);

    public static AmountOfMoney DebitToAmountOfMoney(this BookingAmount bookingAmount) => AmountOfMoney.Create(bookingAmount.Debit, Globalization.Currency.EUR);

    public static NetAmountOfMoney DebitToNetAmountOfMoney(this BookingAmount bookingAmount) => NetAmountOfMoney.Create(bookingAmount.Debit, Globalization.Currency.EUR);

    public static TaxAmountOfMoney DebitToTaxAmountOfMoney(this BookingAmount bookingAmount) => TaxAmountOfMoney.Create(bookingAmount.Debit, Globalization.Currency.EUR);

    public static GrossAmountOfMoney DebitToGrossAmountOfMoney(this BookingAmount bookingAmount) => GrossAmountOfMoney.Create(bookingAmount.Debit, Globalization.Currency.EUR);

    public static AmountOfMoney CreditToAmountOfMoney(this BookingAmount bookingAmount) => AmountOfMoney.Create(bookingAmount.Credit, Globalization.Currency.EUR);

    public static NetAmountOfMoney CreditToNetAmountOfMoney(this BookingAmount bookingAmount) => NetAmountOfMoney.Create(bookingAmount.Credit, Globalization.Currency.EUR);

    public static TaxAmountOfMoney CreditToTaxAmountOfMoney(this BookingAmount bookingAmount) => TaxAmountOfMoney.Create(bookingAmount.Credit, Globalization.Currency.EUR);

    public static GrossAmountOfMoney CreditToGrossAmountOfMoney(this BookingAmount bookingAmount) => GrossAmountOfMoney.Create(bookingAmount.Credit, Globalization.Currency.EUR);
}
