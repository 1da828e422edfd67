/*
 * Extension helpers over ITaxItem and ITaxItemsSum that split signed amounts into debit and credit
 * sides, wrap amounts as booking amounts, and add or total tax lines. Totals come back as
 * TaxItemsSum values, which keep only net, tax and gross and drop the rate.
 */
using Utilities.Booking;

namespace Utilities.Invoicing;

public static class TaxItemExtensions
{
	/// <summary>
	/// Positive amounts count as debit; zero and negative ones count as credit, as an absolute
	/// value. Zero therefore returns 0 from both sides, and -5 gives debit 0 and credit 5.
	/// </summary>
	public static Decimal GetDebitGrossAmount(this ITaxItem amounts)
		=> amounts.GrossAmount > 0
			   ? amounts.GrossAmount
			   : 0;
	public static Decimal GetCreditGrossAmount(this ITaxItem amounts)
		=> amounts.GrossAmount <= 0
			   ? Math.Abs(amounts.GrossAmount)
			   : 0;

	public static Decimal GetDebitNetAmount(this ITaxItem amounts)
		=> amounts.NetAmount > 0
			   ? amounts.NetAmount
			   : 0;
	public static Decimal GetCreditNetAmount(this ITaxItem amounts)
		=> amounts.NetAmount <= 0
			   ? Math.Abs(amounts.NetAmount)
			   : 0;

	public static Decimal GetDebitTaxAmount(this ITaxItem amounts)
		=> amounts.TaxAmount > 0
			   ? amounts.TaxAmount
			   : 0;
	public static Decimal GetCreditTaxAmount(this ITaxItem amounts)
		=> amounts.TaxAmount <= 0
			   ? Math.Abs(amounts.TaxAmount)
			   : 0;

	public static BookingAmount ToNetBookingAmount(this ITaxItem amounts)
		=> BookingAmount.FromBalance(amounts.NetAmount);
	public static BookingAmount ToTaxBookingAmount(this ITaxItem amounts)
		=> BookingAmount.FromBalance(amounts.TaxAmount);
	public static BookingAmount ToGrossBookingAmount(this ITaxItem amounts)
		=> BookingAmount.FromBalance(amounts.GrossAmount);


	public static TaxItemsSum Add(this ITaxItem x, ITaxItem y)
		=> new(x.NetAmount + y.NetAmount,
		       x.TaxAmount + y.TaxAmount,
		       x.GrossAmount + y.GrossAmount);

	public static TaxItemsSum Add(this ITaxItemsSum x, ITaxItem y)
		=> new(x.NetAmount + y.NetAmount,
		       x.TaxAmount + y.TaxAmount,
		       x.GrossAmount + y.GrossAmount);

	public static TaxItemsSum Add(this ITaxItemsSum x, ITaxItemsSum y)
		=> new(x.NetAmount + y.NetAmount,
		       x.TaxAmount + y.TaxAmount,
		       x.GrossAmount + y.GrossAmount);

	/// <summary>
	/// Starts from TaxItemsSum.Zero, so an empty sequence totals to zero in all three amounts.
	/// </summary>
	public static TaxItemsSum Sum(this IEnumerable<ITaxItem> items)
		=> items.Aggregate(TaxItemsSum.Zero,
		                   static (x, y) => new(x.NetAmount + y.NetAmount,
		                                        x.TaxAmount + y.TaxAmount,
		                                        x.GrossAmount + y.GrossAmount));

	public static TaxItemsSum Sum(this IEnumerable<ITaxItemsSum> items)
		=> items.Aggregate(TaxItemsSum.Zero,
		                   static (x, y) => new(x.NetAmount + y.NetAmount,
		                                        x.TaxAmount + y.TaxAmount,
		                                        x.GrossAmount + y.GrossAmount));

	public static TaxItemsSum Sum<T>(this IEnumerable<T> items, Func<T, ITaxItem> selector)
		=> items.Select(selector).Sum();
	public static TaxItemsSum Sum<T>(this IEnumerable<T> items, Func<T, ITaxItemsSum> selector)
		=> items.Select(selector).Sum();

	/// <summary>
	/// Not an extension method. It groups items by TaxRate, sums each group's net and recomputes
	/// its tax through TaxItem.Create, so rounding happens once per rate and the stored tax and
	/// gross are ignored. For example, two lines of net 0.03 at Multiplier 0.19, rounded to cents,
	/// give tax 0.02 when rounded line by line but 0.01 here.
	/// </summary>
	public static TaxItemsSum RecalculateAndSum(IEnumerable<ITaxItem> items, Func<Decimal, Decimal>? roundingFunction = null)
		=> items.GroupBy(static i => i.TaxRate)
		        .Select(group => (ITaxItem)TaxItem.Create(group.Key,
		                                                  group.Sum(static k => k.NetAmount),
		                                                  roundingFunction))
		        .Sum();

	/// <summary>
	/// Copies all four properties, including TaxRate, onto the mutable target.
	/// </summary>
	public static void Assign(this IMutableTaxItem value, ITaxItem source)
	{
		value.NetAmount = source.NetAmount;
		value.TaxRate = source.TaxRate;
		value.TaxAmount = source.TaxAmount;
		value.GrossAmount = source.GrossAmount;
	}
}
