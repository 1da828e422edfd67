/*
 * Turns an address into text by filling placeholders in a format string. Nation placeholders are
 * resolved first, then the address fields from a fixed key dictionary. The sequence overload
 * applies the same step lazily to each line.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Utilities.Globalization;
using Utilities.RegularExpressions;

namespace Utilities.Kontaktdaten
{
    public static class AdresseUtils
    {
        public static ImmutableDictionary<string, string> GetValuesDictionary(this IAdresse adresse)
        {
            if (adresse is null)
                throw new ArgumentNullException(nameof(adresse));
            // Several keys are aliases for one value: "hausnummer"/"nummer", "top"/"topnummer" and
            // "postleitzahl"/"plz" each resolve to the same field. All keys must stay distinct,
            // because ImmutableDictionary.Add throws on a duplicate key.
            return ImmutableDictionary<string, string>.Empty
                .Add("strasse", adresse.Street)
                .Add("hausnummer", adresse.Hausnummer)
                .Add("nummer", adresse.Hausnummer)
                .Add("stiege", adresse.Stairway)
                .Add("top", adresse.Topnummer)
                .Add("topnummer", adresse.Topnummer)
                .Add("postleitzahl", adresse.PostalCode)
                .Add("plz", adresse.PostalCode)
                .Add("ort", adresse.CityName)
                .Add("bundesland", adresse.Bundesland);
        }
        public static string Format(this IAdresse adr, string fmt, string prefix = "")
        {
            if (adr is null)
                throw new ArgumentNullException(nameof(adr));
            // Nation placeholders are replaced first, under "nation" or, with prefix "kunde",
            // under "kunde.nation".
            fmt = adr.Nation.Reduce(new CountryCodes("", "", "", "", "", "", 0, "")).ToString(fmt, !string.IsNullOrEmpty(prefix) ? prefix + ".nation" : "nation");
            fmt = fmt.ReplaceFmppPlaceholders(adr.GetValuesDictionary(), prefix);
            return fmt;
        }
        public static IEnumerable<string> Format(this IAdresse adr, IEnumerable<string> zeilen, string prefix = "")
        {
            // Because the method is an iterator, these checks run on first enumeration, not at the
            // call.
            if (adr is null)
                throw new ArgumentNullException(nameof(adr));
            if (zeilen is null)
                throw new ArgumentNullException(nameof(zeilen));
            foreach (var zeile in zeilen)
                yield return adr.Format(zeile, prefix);
        }
    }
}
