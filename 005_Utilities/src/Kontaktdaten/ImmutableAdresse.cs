using Utilities.Optional;
using System.Collections.Immutable;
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
	public record ImmutableAdresse : IAdresse {
		private readonly string _strasse = string.Empty;
		private readonly string _hausnummer = string.Empty;
		private readonly string _stiege = string.Empty;
		private readonly string _topnummer = string.Empty;
		/// <summary>
		/// Starts as an empty option, so an address built without a nation renders no nation
		/// placeholders and resolves to the blank country code at format time.
		/// </summary>
		private readonly Option<ICountryCodes> _nation = (Option<ICountryCodes>)None.Value;
		private readonly string _bundesland = string.Empty;
		private readonly string _postleitzahl = string.Empty;
		private readonly string _ort = string.Empty;
		private readonly string _prefix = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImmutableAdresse"/> class
		/// </summary>
		public ImmutableAdresse() {
		}

		/// <inheritdoc/>
		public string Street {
			get => _strasse;
			init => _strasse = value;
		}

		/// <inheritdoc/>
		public string Hausnummer {
			get => _hausnummer;
			init => _hausnummer = value;
		}

		/// <inheritdoc/>
		public string Stairway {
			get => _stiege;
			init => _stiege = value;
		}

		/// <inheritdoc/>
		public string Topnummer {
			get => _topnummer;
			init => _topnummer = value;
		}

		/// <inheritdoc/>
		public Option<ICountryCodes> Nation {
			get => _nation;
			init => _nation = value;
		}

		/// <inheritdoc/>
		public string Bundesland {
			get => _bundesland;
			init => _bundesland = value;
		}

		/// <inheritdoc/>
		public string PostalCode {
			get => _postleitzahl;
			init => _postleitzahl = value;
		}

		/// <inheritdoc/>
		public string CityName {
			get => _ort;
			init => _ort = value;
		}

		/// <inheritdoc/>
		public string Prefix {
			get => _prefix;
			init => _prefix = value;
		}


		/// <summary>
		/// Converts an <see cref="OptionalValueStruct"/>-wrapped <see cref="string"/> containing a code to a <see cref="ICountryCodes"/>-instance using the supplied list
		/// </summary>
		/// <param name="nation">The code as <see cref="OptionalValueStruct"/>-wrapped <see cref="string"/></param>
		/// <param name="countryCodes">The list to use for the conversion</param>
		/// <returns>An instance of <see cref="ICountryCodes"/> matching the code according to the supplied list, if any such instance could be found; an empty <see cref="OptionalValueStruct"/> if no matching instance could be found or any of the inputs were empty</returns>
		private static OptionalValueStruct<ICountryCodes> ToOptionalValue(OptionalValueStruct<string> nation, IEnumerable<ICountryCodes> countryCodes) {
			// Either input missing gives an empty result rather than an exception, and so does a
			// code the list does not contain.
			if (!nation.HasValue || countryCodes == null) {
				return default;
			} else {
				// Only the UN code column is matched, so a name or another code type will not be
				// found here.
				var nc = countryCodes.Find(nation.Value, CountryCodeType.UN);
				if (nc == null) {
					return default;
				} else {
					return new OptionalValueStruct<ICountryCodes>(nc);
				}
			}
		}

		/// <inheritdoc/>
		public ImmutableDictionary<string, string> GetValuesDictionary() {
			return AdresseUtils.GetValuesDictionary(this);
		}

		private static string GetNationString(ICountryCodes countryCode) {
			// "A" counts as the home country and yields an empty string, as does a null code; any
			// other code is returned unchanged.
			if (countryCode == null || countryCode.UN == "A") {
				return string.Empty;
			} else {
				return countryCode.UN;
			}
		}

		/// <inheritdoc/>
		public virtual string ToString(string fmt) {
			// The nation expands its own placeholders first, under "nation" or "<Prefix>.nation",
			// so the generic replacement after it never sees them; an absent nation uses a blank
			// CountryCodes so those placeholders still resolve.
			fmt = Nation.Reduce(new CountryCodes("", "", "", "", "", "", 0, "")).ToString(fmt, string.IsNullOrEmpty(Prefix) ? "nation" : Prefix + ".nation");

			fmt = RegexUtils.ReplaceFmppPlaceholders(fmt, GetValuesDictionary(), Prefix);
			return fmt;
		}

		/// <inheritdoc/>
		public virtual IList<string> ToStringList(params string[] zeilen) {
			// A null or empty line list falls back to the same two lines that ToString() uses,
			// street line then postal line.
			if (zeilen == null || zeilen.Length == 0) {
				zeilen = new string[] {
						"${strasse}${hausnummer^ ^^}${stiege^ / ^^}${topnummer^ / ^^}",
						"${nation.zeichen^^-^}${postleitzahl}${ort^ ^^}"
					};
			}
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



		/// <summary>
		/// Represents an empty adress
		/// </summary>
		public static ImmutableAdresse Empty { get; } = new ImmutableAdresse();

	}
}
