/*
 * Builds display text from a contact's name parts. FullName joins the non-empty parts with single
 * spaces. GetValuesDictionary maps each part to one or more placeholder keys. The ToString
 * overloads and ToStringDefault hand that dictionary to ReplaceFmppPlaceholders to fill either a
 * single format string or each line of a sequence. Assign copies all eight name fields from one
 * contact to another.
 */
using System.Collections.Generic;
using Utilities.Collections;
using Utilities.Strings;
using Utilities.RegularExpressions;

namespace Utilities.ContactDetails
{
	public static class ContactNamesExtensions
	{
		public static string FullName(this IReadOnlyContactNames contactNames)
		{
			// A null contact yields an empty string here, while the other methods in this class
			// throw ArgumentNullException.
			if (contactNames == null) { return string.Empty; }
			// Parts are joined in this fixed order, and LetterSalutation is left out. A contact
			// with only FirstName and Name1 set gives "FirstName Name1" with no extra spaces.
			return new string[]
				{
					contactNames.Salutation,
					contactNames.Title,
					contactNames.FirstName,
					contactNames.Name1,
					contactNames.Name2,
					contactNames.Name3,
					contactNames.Credentials
				}
				.WhereNotNullOrEmpty(true)
				.JoinAsString(" ");
		}

		/// <summary>
		/// Neither argument is checked for null. Each of the eight properties is overwritten,
		/// including LetterSalutation, so null source values replace existing destination values.
		/// </summary>
		public static void Assign(this IMutableContactNames destination, IReadOnlyContactNames source)
		{
			destination.Salutation = source.Salutation;
			destination.Title = source.Title;
			destination.FirstName = source.FirstName;
			destination.Name1 = source.Name1;
			destination.Name2 = source.Name2;
			destination.Name3 = source.Name3;
			destination.Credentials = source.Credentials;
			destination.LetterSalutation = source.LetterSalutation;
		}

		public static IReadOnlyDictionary<string, string> GetValuesDictionary(this IReadOnlyContactNames contactNames)
		{
			if (contactNames == null) { throw new System.ArgumentNullException(nameof(contactNames)); }
			// Several keys share one value so that German and English placeholder names both
			// resolve. Values may be null. Every key must stay distinct, because a duplicate key
			// makes the initializer throw ArgumentException.
			return new Dictionary<string, string>
			{
				{ "anrede", contactNames.Salutation },
				{ "salutation", contactNames.Salutation },
				{ "titel", contactNames.Title },
				{ "titel_vor_name", contactNames.Title },
				{ "title", contactNames.Title },
				{ "vorname", contactNames.FirstName },
				{ "firstname", contactNames.FirstName },
				{ "first_name", contactNames.FirstName },
				{ "name1", contactNames.Name1 },
				{ "name2", contactNames.Name2 },
				{ "name3", contactNames.Name3 },
				{ "titel_nach_name", contactNames.Credentials },
				{ "credentials", contactNames.Credentials },
				{ "briefanrede", contactNames.LetterSalutation },
				{ "lettersalutation", contactNames.LetterSalutation },
				{ "letter_salutation", contactNames.LetterSalutation }
			};
		}

		public static string ToString(this IReadOnlyContactNames contactNames, string fmt, string prefix = "")
		{
			if (contactNames == null) { throw new System.ArgumentNullException(nameof(contactNames)); }
			if (fmt == null) { throw new System.ArgumentNullException(nameof(fmt)); }
			return fmt.ReplaceFmppPlaceholders(contactNames.GetValuesDictionary(), prefix);
		}

		/// <summary>
		/// Because this is an iterator, the null checks and the dictionary build run only when
		/// enumeration starts, not at the call. The dictionary is then built once and reused for
		/// every line.
		/// </summary>
		public static IEnumerable<string> ToString(
			this IReadOnlyContactNames contactNames,
			IEnumerable<string> zeilen,
			string prefix = "")
		{
			if (contactNames == null) { throw new System.ArgumentNullException(nameof(contactNames)); }
			if (zeilen == null) { throw new System.ArgumentNullException(nameof(zeilen)); }
			var dic = contactNames.GetValuesDictionary();
			foreach (var zeile in zeilen)
			{
				yield return zeile.ReplaceFmppPlaceholders(dic, prefix);
			}
		}

		public static string ToStringDefault(this IReadOnlyContactNames contactNames)
		{
			if (contactNames == null) { throw new System.ArgumentNullException(nameof(contactNames)); }
			// Only five keys are used, so name3, credentials and the letter salutation never
			// appear in this default text.
			return contactNames.ToString("${anrede^ ^^}${titel^ ^^}${vorname^ ^^}${name1^ ^^}${name2^ ^^}", "");
		}
	}
}
