/*
 * Immutable total of net, tax and gross amounts without a rate. Its constructors derive gross from
 * net plus tax, and an implicit conversion from TaxItem lets a single line stand where a sum is
 * expected.
 */
using Utilities.Booking;

namespace Utilities.Invoicing;

public record TaxItemsSum(Decimal NetAmount, Decimal TaxAmount, Decimal GrossAmount) : ITaxItemsSum
{
	public TaxItemsSum(Decimal netAmount, Decimal taxAmount)
		: this(netAmount, taxAmount, netAmount + taxAmount) { }

	public TaxItemsSum(NetAmountOfMoney netAmount, TaxAmountOfMoney taxAmount)
		: this(netAmount, taxAmount, netAmount + taxAmount) { }

	public TaxItemsSum(NetAmountOfMoney netAmount, TaxAmountOfMoney taxAmount, GrossAmountOfMoney grossAmount)
		: this(netAmount.Amount, taxAmount.Amount, grossAmount.Amount) { }

	public TaxItemsSum(TaxItem taxItem)
		: this(taxItem.NetAmount, taxItem.TaxAmount, taxItem.GrossAmount) { }

	public static implicit operator TaxItemsSum(TaxItem taxItem)
		=> new(taxItem);

	public static TaxItemsSum Zero { get; } = new(0, 0, 0);
}
