/*
 * Keeps debit and credit totals in two separate columns, with Balance derived as Debit minus
 * Credit. It is the accumulator for the Sum extensions of both BookingAmount and BookingSum.
 * Adding a BookingAmount adds its derived Debit and Credit, so totals of opposite sign stay
 * visible instead of cancelling out. ToBookingAmount collapses the pair back to a single signed
 * balance, and the extension methods convert the columns to money types in EUR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Utilities.Booking;

[JsonObject(MemberSerialization.OptIn)]
public record BookingSum
{
    /// <summary>
    /// The constructor does not normalize its input, so both columns can be non-zero or even
    /// negative. Use the From... factories to get a single-sided sum.
    /// </summary>
    public BookingSum(decimal Debit, decimal Credit)
    {
        this.Debit = Debit;
        this.Credit = Credit;
    }

    [JsonProperty]
    public decimal Debit { get; init; }

    [JsonProperty]
    public decimal Credit { get; init; }

    public decimal Balance => (Debit - Credit);

    /// <summary>
    /// Debit 5 and Credit 5 give HasValues true but HasBalance false.
    /// </summary>
    public bool HasValues => (Debit != 0.00m) || (Credit != 0.00m);
    public bool HasBalance => (Balance != 0.00m);

    public static BookingSum Zero { get; } = new BookingSum(0m, 0m);

    /// <summary>
    /// A negative input moves to the other column as its absolute value, so FromDebit(-4) calls
    /// FromCredit(4) and yields Debit 0, Credit 4. The mutual call ends after one step because the
    /// absolute value is never negative.
    /// </summary>
    public static BookingSum FromDebit(decimal debitAmount) =>
        debitAmount >= 0 ? new BookingSum(debitAmount, 0m) : FromCredit(Math.Abs(debitAmount));

    public static BookingSum FromCredit(decimal creditAmount) =>
        creditAmount >= 0 ? new BookingSum(0m, creditAmount) : FromDebit(Math.Abs(creditAmount));

    /// <summary>
    /// Zero returns the shared Zero instance. Otherwise the sign picks the column, so -7 gives
    /// Debit 0 and Credit 7.
    /// </summary>
    public static BookingSum FromBalance(decimal balanceAmount) =>
        balanceAmount > 0 ? new BookingSum(balanceAmount, 0m) : (balanceAmount < 00m ? new BookingSum(0m, Math.Abs(balanceAmount)) : Zero);

    /// <summary>
    /// Swaps the columns as they stand, so the balance changes sign: (5, 3) with Balance 2 becomes
    /// (3, 5) with Balance -2.
    /// </summary>
    public BookingSum SwapDebitCredit() => new BookingSum(Credit, Debit);

    /// <summary>
    /// Goes through BookingAmount.ToBookingSum, so a converted amount has at most one non-zero
    /// column.
    /// </summary>
    public static implicit operator BookingSum(BookingAmount amount) => amount.ToBookingSum();

    public static BookingSum operator +(BookingSum sum, BookingAmount increase) => new BookingSum(sum.Debit + increase.Debit, sum.Credit + increase.Credit);
    public static BookingSum operator +(BookingSum sum, BookingSum increase) => new BookingSum(sum.Debit + increase.Debit, sum.Credit + increase.Credit);

    /// <summary>
    /// The separate columns are lost: Debit 5 and Credit 3 become Balance 2, which converts back to
    /// Debit 2 and Credit 0.
    /// </summary>
    public BookingAmount ToBookingAmount()
        => new BookingAmount(this.Balance);

    public void Deconstruct(out decimal Debit, out decimal Credit)
    {
        Debit = this.Debit;
        Credit = this.Credit;
    }
}

public static class BookingSumExtensions
{
    /// <summary>
    /// Adds the columns separately starting from Zero, so an empty sequence gives Zero.
    /// </summary>
    public static BookingSum Sum(this IEnumerable<BookingSum> source)
        => source.Aggregate(BookingSum.Zero, (sum, item) => sum + item);

    public static BookingSum Sum<T>(this IEnumerable<T> source, Func<T, BookingSum> selector)
        => source.Aggregate(BookingSum.Zero, (sum, item) => sum + selector(item));

    public static AmountOfMoney BalanceToAmountOfMoney(this BookingSum bookingSum) => AmountOfMoney.Create(bookingSum.Balance, Globalization.Currency.EUR);

    public static NetAmountOfMoney BalanceToNetAmountOfMoney(this BookingSum bookingSum) => NetAmountOfMoney.Create(bookingSum.Balance, Globalization.Currency.EUR);

    public static TaxAmountOfMoney BalanceToTaxAmountOfMoney(this BookingSum bookingSum) => TaxAmountOfMoney.Create(bookingSum.Balance, Globalization.Currency.EUR);

    public static GrossAmountOfMoney BalanceToGrossAmountOfMoney(this BookingSum bookingSum) => GrossAmountOfMoney.Create(bookingSum.Balance, Globalization.Currency.EUR);

    public static AmountOfMoney DebitToAmountOfMoney(this BookingSum bookingSum) => AmountOfMoney.Create(bookingSum.Debit, Globalization.Currency.EUR);

    public static NetAmountOfMoney DebitToNetAmountOfMoney(this BookingSum bookingSum) => NetAmountOfMoney.Create(bookingSum.Debit, Globalization.Currency.EUR);

    public static TaxAmountOfMoney DebitToTaxAmountOfMoney(this BookingSum bookingSum) => TaxAmountOfMoney.Create(bookingSum.Debit, Globalization.Currency.EUR);

    public static GrossAmountOfMoney DebitToGrossAmountOfMoney(this BookingSum bookingSum) => GrossAmountOfMoney.Create(bookingSum.Debit, Globalization.Currency.EUR);

    public static AmountOfMoney CreditToAmountOfMoney(this BookingSum bookingSum) => AmountOfMoney.Create(bookingSum.Credit, Globalization.Currency.EUR);

    public static NetAmountOfMoney CreditToNetAmountOfMoney(this BookingSum bookingSum) => NetAmountOfMoney.Create(bookingSum.Credit, Globalization.Currency.EUR);

    public static TaxAmountOfMoney CreditToTaxAmountOfMoney(this BookingSum bookingSum) => TaxAmountOfMoney.Create(bookingSum.Credit, Globalization.Currency.EUR);

    public static GrossAmountOfMoney CreditToGrossAmountOfMoney(this BookingSum bookingSum) => GrossAmountOfMoney.Create(bookingSum.Credit, Globalization.Currency.EUR);
}
