using Utilities.Optional;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using Utilities.Globalization;
using Utilities.RegularExpressions;

namespace Utilities.Kontaktdaten {
	/// <summary>
	/// Represents an Austrian address
	/// </summary>
	/// <remarks>Use this type instead ob Austrian, for adresses that don't fit the Austrian adress system</remarks>
	/// <seealso cref="IAdresse">Adresse</seealso>
	public class MutableAdresse : IAdresse {

		/// <summary>
		/// Initializes a new instance of the <see cref="MutableAdresse"/> class
		/// </summary>
		/// <param name="strasse">The street name</param>
		/// <param name="hausnummer">The house number</param>
		/// <param name="stiege">The stairway name</param>
		/// <param name="topnummer">The suite number</param>
		/// <param name="nation">The nation reference</param>
		/// <param name="bundesland">The state code</param>
		/// <param name="postleitzahl">The postal code</param>
		/// <param name="ort">The city name</param>
		/// <param name="prefix">The prefix</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public MutableAdresse(
									OptionalValueStruct<string> strasse = default,
									OptionalValueStruct<string> hausnummer = default,
									OptionalValueStruct<string> stiege = default,
									OptionalValueStruct<string> topnummer = default,
									OptionalValueStruct<ICountryCodes> nation = default,
									OptionalValueStruct<string> bundesland = default,
									OptionalValueStruct<string> postleitzahl = default,
									OptionalValueStruct<string> ort = default,
									OptionalValueStruct<string> prefix = default
								) {
			Street = (strasse).Reduce(string.Empty);
			Hausnummer = (hausnummer).Reduce(string.Empty);
			Stairway = (stiege).Reduce(string.Empty);
			Topnummer = (topnummer).Reduce(string.Empty);
			Nation = (nation).ToOption();
			Bundesland = (bundesland).Reduce(string.Empty);
			PostalCode = (postleitzahl).Reduce(string.Empty);
			CityName = (ort).Reduce(string.Empty);
			Prefix = (prefix).Reduce(string.Empty);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MutableAdresse"/> class
		/// </summary>
		/// <param name="strasse">The street name</param>
		/// <param name="hausnummer">The house number</param>
		/// <param name="stiege">The stairway name</param>
		/// <param name="topnummer">The suite number</param>
		/// <param name="nation">The nation reference</param>
		/// <param name="bundesland">The state code</param>
		/// <param name="postleitzahl">The postal code</param>
		/// <param name="ort">The city name</param>
		/// <param name="countryCodes">Optional value of type <see cref="IEnumerable{T}"/>, containing instances of type <see cref="ICountryCodes"/>, needed for converting nation names to codes</param>
		/// <param name="prefix">The prefix</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public MutableAdresse(
									OptionalValueStruct<string> strasse = default,
									OptionalValueStruct<string> hausnummer = default,
									OptionalValueStruct<string> stiege = default,
									OptionalValueStruct<string> topnummer = default,
									OptionalValueStruct<string> nation = default,
									OptionalValueStruct<string> bundesland = default,
									OptionalValueStruct<string> postleitzahl = default,
									OptionalValueStruct<string> ort = default,
									OptionalValueStruct<string> prefix = default,
									OptionalValueStruct<IEnumerable<ICountryCodes>> countryCodes = default
		) : this(
			strasse,
			hausnummer,
			stiege,
			topnummer,
			default(OptionalValueStruct<ICountryCodes>),
			bundesland,
			postleitzahl,
			ort,
			prefix
		) {
			// An absent nation leaves Nation empty even when a table is supplied.
			if (nation.HasValue) {
				// A code missing from the table, or no table at all, still produces a nation: a
				// blank CountryCodes carrying the raw string in its fifth field, so the input is
				// never silently dropped.
				this.Nation = Option.Create<ICountryCodes>(countryCodes.MapAndReduce<ICountryCodes>(
					cc => (cc.Find(nation.Value, CountryCodeType.UN)) ?? new CountryCodes("", "", "", "", nation.Value, "", 0, ""),
					new CountryCodes("", "", "", "", nation.Value, "", 0, "")));
			}
		}

		/// <summary>
		/// Gets or sets the street name
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1056:Uri properties should not be strings", Justification = "We still want to be free in the way we refer to them")]
		public string Street { get; set; }

		/// <summary>
		/// Gets or sets the house number
		/// </summary>
		public string Hausnummer { get; set; }

		/// <summary>
		/// Gets or sets the stairway name
		/// </summary>
		public string Stairway { get; set; }

		/// <summary>
		/// Gets or sets the suite number
		/// </summary>
		public string Topnummer { get; set; }

		/// <summary>
		/// Gets or sets the nation reference
		/// </summary>
		/// <remarks>Use the overloaded constructor with parameter countryCodes to make sure the nation reference is in the country code table</remarks>
		public Option<ICountryCodes> Nation { get; set; } = (Option<ICountryCodes>)None.Value;

		/// <summary>
		/// Gets or sets the state code
		/// </summary>
		public string Bundesland { get; set; }

		/// <summary>
		/// Gets or sets the postal code
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1056", Justification = "This is exactly waht we want to represent!")]
		public string PostalCode { get; set; }

		/// <summary>
		/// Gets or sets the city name
		/// </summary>
		public string CityName { get; set; }

		/// <summary>
		/// Gets or sets the prefix
		/// </summary>
		public string Prefix { get; set; }

		/// <inheritdoc/>
		public ImmutableDictionary<string, string> GetValuesDictionary() {
			return AdresseUtils.GetValuesDictionary(this);
		}

		private static string GetNationString(ICountryCodes countryCode) {
			// Null and "A" both give an empty string; every other code is returned as its UN
			// value.
			if (countryCode == null || countryCode.UN == "A") {
				return string.Empty;
			} else {
				return countryCode.UN;
			}
		}

		/// <summary>
		/// Sets the value of <see cref="Nation"/> by converting an input string to <see cref="ICountryCodes"/>
		/// </summary>
		/// <param name="value">The code to convert from</param>
		/// <param name="countryCodes"><see cref="IEnumerable{T}"/> of country codes to use for the conversion</param>
		public void SetNation(string value, OptionalValueStruct<IEnumerable<ICountryCodes>> countryCodes = default) {

			// Same resolution as the string constructor: a table hit wins; otherwise a blank
			// CountryCodes holds the raw value, so Nation is always set and never empty after this
			// call.
			this.Nation = Option.Create<ICountryCodes>(countryCodes.MapAndReduce<ICountryCodes>(cc => (cc.Find(value, CountryCodeType.UN)) ?? new CountryCodes("", "", "", "", value, "", 0, ""), new CountryCodes("", "", "", "", value, "", 0, "")));
		}
		/// <inheritdoc/>
		public virtual string ToString(string fmt) {
			// Nation placeholders must be expanded before the generic replacement, and an empty
			// Nation uses a blank CountryCodes so its placeholders render empty.
			fmt = Nation.Reduce(new CountryCodes("", "", "", "", "", "", 0, "")).ToString(fmt, string.IsNullOrEmpty(Prefix) ? "nation" : Prefix + ".nation");

			fmt = RegexUtils.ReplaceFmppPlaceholders(fmt, GetValuesDictionary(), Prefix);
			return fmt;
		}

		/// <inheritdoc/>
		public virtual IList<string> ToStringList(params string[] zeilen) {
			// Unlike the immutable record there is no default template here; a null array throws
			// and an empty one returns an empty list.
			var retval = new string[zeilen.Length];
			for (int i = 0; i < zeilen.Length; i++) {
				retval[i] = this.ToString(zeilen[i]);
			}
			return retval;
		}

		/// <inheritdoc/>
		public override string ToString() {
			return ToString("${strasse}${hausnummer^ ^^}${stiege^ / ^^}${topnummer^ / ^^}" + Environment.NewLine + "${nation.zeichen^^-^}${postleitzahl}${ort^ ^^}");
		}

	}
}
