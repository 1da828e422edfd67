using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;
using Utilities.Globalization;
using Utilities.RegularExpressions;
using System.Diagnostics.CodeAnalysis;

namespace Utilities.Kontaktdaten {
	public record PhoneNumber : IComparable<PhoneNumber>, IComparable<string> {

		/// <summary>
		/// Initializes a new object of type <see cref="PhoneNumber"/>
		/// </summary>
		/// <param name="input">The data to populate the <see cref="PhoneNumber"/> from</param>
		[SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
		public PhoneNumber(string input) {
			// Country code needs a leading "+", area code must be in parentheses and the extension
			// follows a "/". The match is not anchored, so the first number-like run anywhere in
			// the input is taken.
			var rgx = Regex.Match(input, @"(?:\+(\d+))?\s*(?:\((\d+)\))?\s*(\d[1234567890\-. ]+\d)(?:\s*/\s*(\d+))?");
			if (!rgx.Success) { throw new FormatException(input + " is not a valid phone number"); }
			CountryCode = rgx.Groups[1].Value;
			// Leading zeros are trimmed so "(01)" and "(1)" store the same area code, which keeps
			// CanonicalNumber comparable.
			AreaCode = rgx.Groups[2].Value.TrimStart('0');
			Number = rgx.Groups[3].Value;
			Extension = rgx.Groups[4].Value;

			// Missing parts fall back to the defaults, so "123 456" becomes "+43 (1) 123 456".
			if (string.IsNullOrEmpty(CountryCode)) { CountryCode = DefaultCountryCode; }
			if (string.IsNullOrEmpty(AreaCode)) { AreaCode = DefaultAreaCode; }

			IsValid = true;
		}

		/// <summary>
		/// Initializes a new object of type <see cref="PhoneNumber"/>
		/// </summary>
		private PhoneNumber(bool isValid)
			: this(string.Empty, string.Empty, string.Empty, string.Empty) {
			IsValid = isValid;
		}
		/// <summary>
		/// Initializes a new object of type <see cref="PhoneNumber"/>
		/// </summary>
		/// <param name="countryCode">The content of the field CountryCode</param>
		/// <param name="areaCode">The content of the field AreaCode</param>
		/// <param name="number">The content of the field Number</param>
		public PhoneNumber(string countryCode, string areaCode, string number)
			: this(countryCode, areaCode, number, string.Empty) {
		}
		/// <summary>
		/// Initializes a new object of type <see cref="PhoneNumber"/>
		/// </summary>
		/// <param name="countryCode">The content of the field CountryCode</param>
		/// <param name="areaCode">The content of the field AreaCode</param>
		/// <param name="number">The content of the field Number</param>
		/// <param name="extension">The content of the field Extension</param>
		public PhoneNumber(string countryCode, string areaCode, string number, string extension) {
			this.CountryCode = countryCode;
			this.AreaCode = areaCode;
			this.Number = number;
			this.Extension = extension;

			IsValid = true;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1303:Do not pass literals as localized parameters", Justification = "We want them to be predictable")]
		public static readonly PhoneNumber Empty = new(true);
		public static readonly PhoneNumber Invalid = new(false);

		/// <summary>
		/// Parses a string with phone number data into an object of type <see cref="PhoneNumber"/>
		/// </summary>
		/// <param name="input">The string containing the data to parse from</param>
		/// <returns>An object of type <see cref="PhoneNumber"/> populated with the data from the input</returns>
		public static PhoneNumber ParseCanonicalNumber(string input) {
			try {
				return new PhoneNumber(input);
			} catch (FormatException) {
				return Invalid;
			}
		}
		/// <summary>
		/// Parses a string with phone number data into an object of type <see cref="PhoneNumber"/>
		/// </summary>
		/// <param name="input">The string containing the data to parse from</param>
		/// <returns>An object of type <see cref="PhoneNumber"/> populated with the data from the input</returns>
		public static PhoneNumber Parse(string input) {
			return ParseCanonicalNumber(input);
		}

		/// <summary>
		/// Tries to parse a string with phone number data into an object of type <see cref="PhoneNumber"/>
		/// </summary>
		/// <param name="input">The string containing the data to parse from</param>
		/// <param name="phoneNumber">The object to populate with the output</param>
		/// <returns><see langword="true"/> if parsing was successful, else <see langword="false"/></returns>
		public static bool TryParse(string input, out PhoneNumber phoneNumber) {
			phoneNumber = Invalid;
			try {
				phoneNumber = Parse(input);
			} catch (FormatException) {
				return false;
			}
			// Parse already turns format errors into Invalid, so the result comes from IsValid,
			// not from the catch.
			return phoneNumber.IsValid;
		}

		/// <summary>
		/// Represents a valid <see cref="PhoneNumber"/>
		/// </summary>
		public bool IsValid { get; init; }

		/// <summary>
		/// Represents the prefix designating the country code
		/// </summary>
		public string CountryCode { get; init; }

		/// <summary>
		/// Represents the prefix desiggnating the area code
		/// </summary>
		public string AreaCode { get; init; }

		/// <summary>
		/// Represents the prefix designating the local number
		/// </summary>
		public string Number { get; init; }

		/// <summary>
		/// Represents the extension to the local phone number
		/// </summary>
		public string Extension { get; init; }

		/// <summary>
		/// Represents a normalized phone number that can be dialed by its ITU-representative from any EU-country
		/// </summary>
		/// <remarks>This is the recommended format for storing phone numbers in a database</remarks>
		public string CanonicalNumber {
			get {
				var retval = "+" + CountryCode + " (" + AreaCode + ") " + Number;
				if (!string.IsNullOrEmpty(Extension)) { retval += " / " + Extension; }
				return retval;
			}
		}

		public string GetCallNumber(IncludeCode includeCountryCode, IncludeCode includeAreaCode, bool includeExtension) {
			var retval = Number;

			var countryCodeIncluded = includeCountryCode == IncludeCode.Always || (includeCountryCode == IncludeCode.OmitDefault && DefaultCountryCode != CountryCode);
			// A country code forces the area code too, since "00" + country must be followed by an
			// area code to be dialable.
			bool areaCodeIncluded = countryCodeIncluded;
			areaCodeIncluded =
				areaCodeIncluded
				|| includeAreaCode == IncludeCode.Always
				|| (includeAreaCode == IncludeCode.OmitDefault && DefaultAreaCode != AreaCode);

			if (countryCodeIncluded && areaCodeIncluded) {
				// Example: 43, 1, "234567" with country Always gives "00431234567".
				retval = "00" + CountryCode + AreaCode + retval;
			} else if (areaCodeIncluded) {
				retval = "0" + AreaCode + retval;
			}

			// The extension is appended directly with no separator.
			if (includeExtension && !string.IsNullOrEmpty(Extension)) { retval += Extension; }

			return retval;
		}

		/// <summary>
		/// The default country code
		/// </summary>
		public static string DefaultCountryCode => "43";

		/// <summary>
		/// The default area code
		/// </summary>
		public static string DefaultAreaCode => "1";

		/// <summary>
		/// String representation of the object
		/// </summary>
		/// <returns>Returns the same value as the property <see cref="CanonicalNumber"/></returns>
		public override string ToString() {
			return CanonicalNumber;
		}

		public int CompareTo(PhoneNumber other) {
			// Ordering uses the canonical string, so numbers differing only in formatting compare
			// equal; a null other throws.
			return string.Compare(CanonicalNumber, other.CanonicalNumber, StringComparison.OrdinalIgnoreCase);
		}

		public int CompareTo(string other) {
			var otherPhoneNumber = ParseCanonicalNumber(other);
			// An unparseable string compares as empty, so every number sorts after it.
			return string.Compare(this.CanonicalNumber, otherPhoneNumber.IsValid ? otherPhoneNumber.CanonicalNumber : string.Empty, StringComparison.OrdinalIgnoreCase);
		}

		public enum IncludeCode {
			Always, Never, OmitDefault
		}

	}
}
