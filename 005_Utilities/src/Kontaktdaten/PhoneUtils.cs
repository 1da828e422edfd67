using System.Collections.Immutable;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using Utilities.Globalization;
using Utilities.RegularExpressions;
using Utilities.Strings;
using System.Diagnostics.CodeAnalysis;

namespace Utilities.Kontaktdaten {
	/// <summary>
	/// Provides utility methods for parsing phone numbers
	/// </summary>
	public static class PhoneUtils {

		/// <summary>
		/// Gets a mobile phone number from a different notation
		/// </summary>
		/// <param name="number">The input string containing a phone number of any format</param>
		/// <param name="countryCode">The code of the number to be returned</param>
		/// <param name="areaCode">The code of the local network area into which the number is returned</param>
		/// <param name="allowedMobileNumberPrefixes">Empty or null if all mobile number types are allowed, otherwise the prefixes the normalized number must start with</param>
		/// <param name="forbiddenMobileNumberPrefixes">Null if no mobile number types are forbidden, otherwise the prefixes the normalized number must not start with (the input is normalized before checking)</param>
		/// <returns>The integral value of the normalized phone number, or <see langword="null"/> if the phone number is empty, not of a type contained in <paramref name="allowedMobileNumberPrefixes"/>, of a type contained in <paramref name="forbiddenMobileNumberPrefixes"/>, or not numeric</returns>
		public static long? GetMobilePhoneNumber(string number, string countryCode, string areaCode, IEnumerable<string> allowedMobileNumberPrefixes = null, IEnumerable<string> forbiddenMobileNumberPrefixes = null) {
			if (string.IsNullOrEmpty(number)) {
				return null;
			} else {
				// Keeps only digits, "(" and "+", so spaces, dashes and slashes vanish; a trunk "0"
				// right after "(" is dropped before the prefix rules below.
				number = new string((from i in number.Trim() where "0123456789(+".IndexOf(i) != -1 select i).ToArray());
				number = number.Replace("(0", "(");

				// "+" or "00" already means international, so the number is left unchanged.
				if (number.StartsWith("+", StringComparison.Ordinal) || number.StartsWith("00", StringComparison.Ordinal)) {

				} else if (number.StartsWith("0", StringComparison.Ordinal) || number.StartsWith("(", StringComparison.Ordinal)) {
					// A leading "0" or "(" is the trunk prefix and is swapped for "00" and the
					// country code, as in GetPhoneNumber. Example: "0664 123",
					// country "43" gives "0043664123".
					number = "00" + countryCode + number.Substring(1);
				} else {
					// Anything else is treated as a local subscriber number and gets both country
					// and area codes.
					number = "00" + countryCode + areaCode + number;
				}

				if (number.StartsWith("+", StringComparison.Ordinal)) {
					number = "00" + number.Substring(1);
				}

				number = number.Replace("(", "");
				number = number.Replace("+", "");

				// Prefix checks run on the normalized digits, so allowed/forbidden prefixes must
				// be written in that form, e.g. "0043664" for "+43 664" input.
				if (
					allowedMobileNumberPrefixes != null
					&& allowedMobileNumberPrefixes.Any()
					&& !allowedMobileNumberPrefixes.Any(delegate (string prefix) {
						return number.StartsWith(prefix, StringComparison.Ordinal);
					})
				) {
					return null;
				}

				if (
					forbiddenMobileNumberPrefixes != null
					&& forbiddenMobileNumberPrefixes.Any(delegate (string prefix) {
						return number.StartsWith(prefix, StringComparison.Ordinal);
					})
				) {
					return null;
				}

				// Numbers too long for a long, or left empty after filtering, return null rather
				// than throwing.
				if (long.TryParse(number, out long result)) {
					return result;
				} else {
					return null;
				}
			}
		}

		/// <summary>
		/// Gets an phone number from a different notation
		/// </summary>
		/// <param name="number">The input string containing a phone number of any format</param>
		/// <param name="countryCode">The code of the number to be returned</param>
		/// <param name="areaCode">The code of the local network area into which the number is returned</param>
		/// <param name="stripCountryCode"><see langword="true"/> to generate a local number, <see langword="false"/> to produce an international number</param>
		/// <param name="stripAreaCode"><see langword="true"/> to generate a number loacal to the area, <see langword="false"/> to produce a number reachable in the whole country code area</param>
		/// <returns>The phone number in the specified notation</returns>
		[SuppressMessage("Design", "MA0051:Method is too long", Justification = "<Pending>")]
		public static string GetPhoneNumber(string number, string countryCode, string areaCode, bool stripCountryCode, bool stripAreaCode) {
			if (string.IsNullOrEmpty(number)) {
				return string.Empty;
			} else {
				number = new string((from i in number.Trim() where "0123456789(+".IndexOf(i) != -1 select i).ToArray());
				number = number.Replace("(0", "(");

				if (number.StartsWith("+", StringComparison.Ordinal) || number.StartsWith("00", StringComparison.Ordinal)) {

				} else if (number.StartsWith("0", StringComparison.Ordinal) || number.StartsWith("(", StringComparison.Ordinal)) {
					// Unlike the mobile variant, domestic input is made international with "00".
					// Example: "01 234", country "43" gives "00431234".
					number = "00" + countryCode + number.Substring(1);
				} else {
					number = "00" + countryCode + areaCode + number;
				}

				if (number.StartsWith("+", StringComparison.Ordinal)) {
					number = "00" + number.Substring(1);
				}

				number = number.Replace("(", "");
				number = number.Replace("+", "");

				// The area-code prefix is stripped first; if it does not match, the second call
				// still replaces the country code with the trunk "0".
				if (stripCountryCode && stripAreaCode) {
					number = StrUtils.ReplaceAtStart(number, "00" + countryCode + areaCode, "");
					number = StrUtils.ReplaceAtStart(number, "00" + countryCode, "0");
				} else if (stripCountryCode && !stripAreaCode) {
					number = StrUtils.ReplaceAtStart(number, "00" + countryCode, "0");
				} else if (!stripCountryCode && !stripAreaCode) {
				} else {
					// Stripping only the area code would leave a country code with no area, which
					// is not a dialable form, so this combination throws.
					throw new InvalidOperationException("cannot remove area code while keeping country code");
				}
				return number;
			}
		}

	}

}
