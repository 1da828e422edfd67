/*
 * Builds immutable tax lines holding a rate and net, tax and gross amounts, either from given
 * amounts or by computing the missing ones from the rate. The overloads taking NetAmountOfMoney,
 * TaxAmountOfMoney or GrossAmountOfMoney unwrap Amount and follow the same arithmetic as the
 * Decimal ones.
 */
using Utilities.Booking;

namespace Utilities.Invoicing;

public record TaxItem(TaxRate TaxRate, Decimal NetAmount, Decimal TaxAmount, Decimal GrossAmount) : ITaxItem
{
	public static TaxItem CreateNonTaxable(Decimal netAmount)
		=> new(Invoicing.TaxRate.Zero, netAmount, 0M, netAmount);
	public static TaxItem Create(TaxRate taxRate, Decimal netAmount, Decimal taxAmount, Decimal grossAmount)
		=> new(taxRate, netAmount, taxAmount, grossAmount);

	/// <summary>
	/// Gross is derived as net plus tax, so the three amounts agree.
	/// </summary>
	public static TaxItem Create(TaxRate taxRate, Decimal netAmount, Decimal taxAmount)
		=> new(taxRate, netAmount, taxAmount, netAmount + taxAmount);

	/// <summary>
	/// Tax is net times Multiplier; with Multiplier 0.19, a net of 100 gives tax 19 and gross 119.
	/// Without round the tax keeps full decimal precision, e.g. 10.99 gives 2.0881.
	/// </summary>
	public static TaxItem Create(TaxRate taxRate, Decimal netAmount, Func<Decimal, Decimal>? round = null)
	{
		var taxAmount = netAmount * taxRate.Multiplier;
		if (round is not null)
			taxAmount = round(taxAmount);
		return new(taxRate, netAmount, taxAmount, netAmount + taxAmount);
	}

	/// <summary>
	/// Only the net is rounded, and the tax is taken as the remainder, so net plus tax equals the
	/// gross exactly; with Multiplier 0.19 and rounding to cents, 10 gives net 8.40 and tax 1.60.
	/// </summary>
	public static TaxItem CreateForGrossAmount(TaxRate taxRate, Decimal grossAmount, Func<Decimal, Decimal> round)
	{
		var netAmount = round(grossAmount / (1M + taxRate.Multiplier));
		return new(taxRate, netAmount, grossAmount - netAmount, grossAmount);
	}
	public static TaxItem CreateNonTaxable(NetAmountOfMoney netAmount)
		=> new(Invoicing.TaxRate.Zero, netAmount.Amount, 0M, netAmount.Amount);

	public static TaxItem Create(TaxRate taxRate, NetAmountOfMoney netAmount, TaxAmountOfMoney taxAmount, GrossAmountOfMoney grossAmount)
		=> new(taxRate, netAmount.Amount, taxAmount.Amount, grossAmount.Amount);

	public static TaxItem Create(TaxRate taxRate, NetAmountOfMoney netAmount, TaxAmountOfMoney taxAmount)
		=> new(taxRate, netAmount.Amount, taxAmount.Amount, (netAmount + taxAmount).Amount);

	public static TaxItem Create(TaxRate taxRate, NetAmountOfMoney netAmount, Func<Decimal, Decimal>? round = null)
	{
		var taxAmount = netAmount.Amount * taxRate.Multiplier;
		if (round != null)
			taxAmount = round(taxAmount);
		return new(taxRate, netAmount.Amount, taxAmount, netAmount.Amount + taxAmount);
	}
	public static TaxItem Create(TaxRate taxRate, GrossAmountOfMoney grossAmount, Func<Decimal, Decimal> round)
	{
		var netAmount = round(grossAmount.Amount / (1M + taxRate.Multiplier));
		return new(taxRate, netAmount, grossAmount.Amount - netAmount, grossAmount.Amount);
	}

	public static TaxItem Zero { get; } = new(Invoicing.TaxRate.Zero, 0.0M, 0.0M, 0.0M);
}
