/*
 * Pairs a VAT type with its rate and a free-text description.
 */
namespace Utilities.Invoicing;

public record ValueAddedTaxClass(ValueAddedTaxType TaxType, TaxRate TaxRate, String Description);
