namespace Utilities.Invoicing;

/// <summary>
/// Net, tax and gross totals without a rate.
/// </summary>
public interface ITaxItemsSum
{
	Decimal NetAmount { get; }
	Decimal TaxAmount { get; }
	Decimal GrossAmount { get; }
}

/// <summary>
/// The amounts of one tax rate.
/// </summary>
public interface ITaxItem : ITaxItemsSum
{
	TaxRate TaxRate { get; }
}

public interface IMutableTaxItem : ITaxItem
{
	new TaxRate TaxRate { get; set; }
	new Decimal NetAmount { get; set; }
	new Decimal TaxAmount { get; set; }
	new Decimal GrossAmount { get; set; }
}
