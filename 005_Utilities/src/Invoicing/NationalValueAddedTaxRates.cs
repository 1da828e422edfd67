/*
 * Holds one country's VAT rates: a zero rate, one reduced rate, one regular rate and any number of
 * extra reduced rates keyed by ValueAddedTaxType. The indexer and both TryGet overloads share one
 * mapping: both exempt types give the zero rate, the two named types give their own rates, and
 * every other type is looked up among the extra rates. They differ only in how they report a
 * missing type. Instances are set up entirely in the constructor and exposed as static presets;
 * only the ReducedTaxRates list is filled in later, on first use.
 */
using System.Collections;
using System.Collections.Immutable;
using Utilities.Booking;
using Utilities.Collections;
using Utilities.Globalization;
using Utilities.Optional;

namespace Utilities.Invoicing;

/// <summary>
/// https://en.wikipedia.org/wiki/European_Union_VAT_rates
/// </summary>
public class NationalValueAddedTaxRates : IEnumerable<TaxRate>
{
	public CountryCodes CountryCodes { get; }
	public TaxRate Zero { get; } = TaxRate.Zero;
	public TaxRate ReducedTaxRate { get; }
	public TaxRate RegularTaxRate { get; }

	/// <summary>
	/// Throws ArgumentException naming the country when the type is neither one of the four fixed
	/// types nor a key of AdditionalReducedTaxRates, so for Germany any additional type throws.
	/// </summary>
	public TaxRate this [ValueAddedTaxType taxType]
		=> taxType switch {
			ValueAddedTaxType.NonGenuinelyTaxExempt => Zero,
			ValueAddedTaxType.GenuinelyTaxExempt    => Zero,
			ValueAddedTaxType.ReducedTaxRate        => ReducedTaxRate,
			ValueAddedTaxType.RegularTaxRate        => RegularTaxRate,
			_                                       => AdditionalReducedTaxRates.TryGetValue(taxType, out var h)
			                                                   ? h.TaxRate
			                                                   : throw new ArgumentException($"{taxType} is not valid for {CountryCodes.Name}")
		};

	/// <summary>
	/// Uses the same mapping as the indexer, but an unknown type yields an empty Option instead of
	/// an exception.
	/// </summary>
	public Option<TaxRate> TryGet(ValueAddedTaxType taxType)
		=> taxType switch {
			ValueAddedTaxType.NonGenuinelyTaxExempt => Zero,
			ValueAddedTaxType.GenuinelyTaxExempt    => Zero,
			ValueAddedTaxType.ReducedTaxRate        => ReducedTaxRate,
			ValueAddedTaxType.RegularTaxRate        => RegularTaxRate,
			_                                       => AdditionalReducedTaxRates.TryGetValue(taxType, out var h)
			                                                   ? h.TaxRate
			                                                   : None.Value
		};

	/// <summary>
	/// On failure taxRate is set to TaxRate.Zero and false is returned, so callers must check the
	/// result to tell an unknown type from an exempt one.
	/// </summary>
	public Boolean TryGet(ValueAddedTaxType taxType, out TaxRate taxRate)
	{
		switch (taxType)
		{
			case ValueAddedTaxType.NonGenuinelyTaxExempt:
				taxRate = this.Zero;
				return true;
			case ValueAddedTaxType.GenuinelyTaxExempt:
				taxRate = this.Zero;
				return true;
			case ValueAddedTaxType.ReducedTaxRate:
				taxRate = this.ReducedTaxRate;
				return true;
			case ValueAddedTaxType.RegularTaxRate:
				taxRate = this.RegularTaxRate;
				return true;
			default:
				if (this.AdditionalReducedTaxRates.TryGetValue(taxType, out var h)) {
					taxRate = h.TaxRate;
					return true;
				}
				taxRate = TaxRate.Zero;
				return false;
		}
	}

	public IReadOnlyDictionary<ValueAddedTaxType, ValueAddedTaxClass> AdditionalReducedTaxRates { get; }

	private IReadOnlyList<TaxRate>? mReducedTaxRates;
	/// <summary>
	/// Built on first read and reused afterwards. The main reduced rate comes first, then the extra
	/// rates in the dictionary's order; for Austria the value 10 appears twice.
	/// </summary>
	public IReadOnlyList<TaxRate> ReducedTaxRates
		=> this.mReducedTaxRates ??= this.ReducedTaxRate
			                            .AsSingleton()
			                            .Concat(AdditionalReducedTaxRates.Select(static i => i.Value.TaxRate))
			                            .ToArray();

	public NationalValueAddedTaxRates(CountryCodes countryCodes,
	                                  TaxRate      reducedTaxRate,
	                                  TaxRate      regularTaxRate,
	                                  params ValueAddedTaxClass[] additionalReducedTaxRates)
	{
		this.CountryCodes = countryCodes;
		this.ReducedTaxRate = reducedTaxRate;
		this.RegularTaxRate = regularTaxRate;
		// ToImmutableDictionary throws if two classes share a TaxType, so each extra type may be
		// passed at most once.
		this.AdditionalReducedTaxRates = additionalReducedTaxRates.ToImmutableDictionary(static i => i.TaxType);
	}

	/// <summary>
	/// Yields Zero, the reduced rate and the regular rate, then the extra rates, without removing
	/// repeated values.
	/// </summary>
	public IEnumerator<TaxRate> GetEnumerator()
	{
		yield return this.Zero;
		yield return this.ReducedTaxRate;
		yield return this.RegularTaxRate;
		foreach (var v in this.AdditionalReducedTaxRates.Select(static i => i.Value.TaxRate))
			yield return v;
	}

	IEnumerator IEnumerable.GetEnumerator()
		=> GetEnumerator();

	public static NationalValueAddedTaxRates Austria { get; }
		= new(CountryCodes.Austria,
		      reducedTaxRate: new(10M),
		      regularTaxRate: new(20M),
		      new ValueAddedTaxClass(ValueAddedTaxType.AdditionalReducedTaxRate1, new TaxRate(13M), "Ermäßigter Steuersatz"),
		      new ValueAddedTaxClass(ValueAddedTaxType.AdditionalReducedTaxRate2, new TaxRate(5M), "Ermäßigter Steuersatz wegen COVID-19: 5% für Gastro, etc."),
		      new ValueAddedTaxClass(ValueAddedTaxType.AdditionalReducedTaxRate3, new TaxRate(7M), "Zusatzsteuer für pauschalierte land- und forstwirtschaftliche Betriebe"),
		      new ValueAddedTaxClass(ValueAddedTaxType.AdditionalReducedTaxRate4, new TaxRate(10M), "Zusatzsteuer für pauschalierte land- und forstwirtschaftliche Betriebe"));


	public static NationalValueAddedTaxRates Germany { get; }
		= new(CountryCodes.Germany,
		      reducedTaxRate: new(7M),
		      regularTaxRate: new(19M));
}
