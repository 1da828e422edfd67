namespace Utilities.Invoicing;

/// <summary>
/// Kinds of value added tax; NationalValueAddedTaxRates gives each its rate for a country.
/// </summary>
public enum ValueAddedTaxType
{
	NonGenuinelyTaxExempt,
	GenuinelyTaxExempt,
	ReducedTaxRate,
	RegularTaxRate,
	AdditionalReducedTaxRate1,
	AdditionalReducedTaxRate2,
	AdditionalReducedTaxRate3,
	AdditionalReducedTaxRate4,
}
