using System.Collections.Generic;
using System.Collections.Immutable;
using Utilities.Globalization;
using Utilities.Optional;

namespace Utilities.Kontaktdaten {
	/// <summary>
	/// An address, formatted through Fmpp placeholders such as ${strasse} and ${nation.zeichen}.
	/// </summary>
	public interface IAdresse {
		/// <summary>The street name</summary>
		string Street { get; }
		/// <summary>The house number</summary>
		string Hausnummer { get; }
		/// <summary>The stairway name</summary>
		string Stairway { get; }
		/// <summary>The suite number</summary>
		string Topnummer { get; }
		/// <summary>The nation reference</summary>
		Option<ICountryCodes> Nation { get; }
		/// <summary>The state code</summary>
		string Bundesland { get; }
		/// <summary>The postal code</summary>
		string PostalCode { get; }
		/// <summary>The city name</summary>
		string CityName { get; }
		/// <summary>The prefix of the placeholders</summary>
		string Prefix { get; }

		/// <summary>The placeholder names and their values</summary>
		ImmutableDictionary<string, string> GetValuesDictionary();
		/// <summary>Fills the placeholders in fmt</summary>
		string ToString(string fmt);
		/// <summary>Fills the placeholders in each line</summary>
		IList<string> ToStringList(params string[] zeilen);
	}
}
