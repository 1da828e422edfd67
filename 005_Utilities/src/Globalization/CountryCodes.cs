/*
 * Holds a fixed table of country entries, each with a display name and seven code columns, and
 * turns any entry into text by filling placeholders from a lookup table kept per entry. Each
 * static property builds one immutable entry when the type is initialized, and Default gathers
 * them in a fixed order for callers that search the table. LoadFromFile builds a list of the same
 * shape from a tab-separated file instead. The lookup table is created lazily on the first call to
 * GetValuesDictionary, which both ToString overloads use, and the copy constructor rebuilds it so
 * that copies made with `with` report their own values. Equality and hashing look only at the
 * eight data values, never at the cached table.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using Utilities.Collections;
using Utilities.RegularExpressions;

namespace Utilities.Globalization
{
	/// <summary>
	/// Positional record whose parameters default to an empty string, or 0 for ISO, so an omitted
	/// code is stored as "" rather than null; the table below also writes missing codes as "". The
	/// record is not sealed, which is why Equals is virtual and compares EqualityContract: an
	/// instance of a derived record never equals a base instance holding the same eight values.
	/// Only ISO is numeric. ITU is a string, which lets values such as "1-684" keep their hyphen.
	/// </summary>
	public record CountryCodes (string Name="", string ISO2="", string ISO3="", string IANA="", string UN="", string IOC="", int ISO=0, string ITU="") : ICountryCodes 
	{
		/// <summary>
		/// Maps placeholder keys to this entry's values for both ToString overloads. In a record,
		/// the lambda here reads the primary-constructor parameters rather than the properties, so
		/// the contents are fixed by the arguments this instance was built with; that is why the
		/// copy constructor replaces this field. Keys are the CountryCodeType member names from
		/// ToString, such as "ISO2", plus three aliases: "code" repeats ISO2, and "kfz" and
		/// "zeichen" both repeat UN, giving eleven keys. The default comparer is ordinal and
		/// case-sensitive, so "iso2" finds nothing.
		/// </summary>
		private readonly Lazy<ImmutableDictionary<string, string>> mValuesDictionary = new(() => new KeyValuePairEnumerable<string, string>
		{
			{ CountryCodeType.Name.ToString(),     Name },
			{ CountryCodeType.ISO2.ToString(),     ISO2 },
			{ "code",                              ISO2 },
			{ CountryCodeType.ISO3.ToString(),     ISO3 },
			{ CountryCodeType.IANA.ToString(),     IANA },
			{ CountryCodeType.UN.ToString(),       UN },
			{ "kfz",                               UN },
			{ "zeichen",                           UN },
			{ CountryCodeType.IOC.ToString(),      IOC },
			{ CountryCodeType.ISO.ToString(),      ISO.ToString(CultureInfo.InvariantCulture) },
			{ CountryCodeType.ITU.ToString(),      ITU },
		}.ToImmutableDictionary());
		/// <summary>
		/// Worked example of the lookup table for this entry: "ISO2" and "code" both map to "AT",
		/// "UN", "kfz" and "zeichen" all map to "A", and "ISO" maps to "40". Austria through
		/// CzechRepublic are declared first and are also listed first in Default, ahead of the
		/// alphabetical run that starts at Afghanistan.
		/// </summary>
		static public CountryCodes Austria { get; } =                     new (Name: "AUSTRIA",                          ISO2: "AT",   ISO3: "AUT",   IANA: ".at",   UN: "A",      IOC: "AUT",  ISO:   40, ITU: "43");
		/// <summary>
		/// The same entry carries different values in different columns: ISO3 is "DEU" but IOC is
		/// "GER", and UN is the single letter "D". A code must therefore be matched against the
		/// column it came from; searching for "GER" in ISO3 finds no entry.
		/// </summary>
		static public CountryCodes Germany { get; } =                     new (Name: "GERMANY (Deutschland)",            ISO2: "DE",   ISO3: "DEU",   IANA: ".de",   UN: "D",      IOC: "GER",  ISO:  276, ITU: "49");
		static public CountryCodes Switzerland { get; } =                 new (Name: "SWITZERLAND (Confederation of Helvetia)", ISO2: "CH", ISO3: "CHE", IANA: ".ch", UN: "CH",    IOC: "SUI",  ISO:  756, ITU: "41");
		static public CountryCodes Italy { get; } =                       new (Name: "ITALY",                            ISO2: "IT",   ISO3: "ITA",   IANA: ".it",   UN: "I",      IOC: "ITA",  ISO:  380, ITU: "39");
		static public CountryCodes Hungary { get; } =                     new (Name: "HUNGARY",                          ISO2: "HU",   ISO3: "HUN",   IANA: ".hu",   UN: "H",      IOC: "HUN",  ISO:  348, ITU: "36");
		static public CountryCodes CzechRepublic { get; } =               new (Name: "CZECH REPUBLIC",                   ISO2: "CZ",   ISO3: "CZE",   IANA: ".cz",   UN: "CZ",     IOC: "CZE",  ISO:  203, ITU: "420");
		/// <summary>
		/// ISO 4 is formatted with the invariant culture and no padding, so both GetValue and the
		/// "ISO" key yield "4", not a zero-padded form. The same text "AFG" appears in ISO3, UN and
		/// IOC here, which does not hold for most entries.
		/// </summary>
		static public CountryCodes Afghanistan { get; } =                 new (Name: "AFGHANISTAN",                      ISO2: "AF",   ISO3: "AFG",   IANA: ".af",   UN: "AFG",    IOC: "AFG",  ISO:    4, ITU: "93");
		/// <summary>
		/// UN, IOC and ITU are empty, so GetValue returns "" for them and the lookup table holds ""
		/// under "UN", "kfz", "zeichen", "IOC" and "ITU". Code that formats an entry cannot assume
		/// every placeholder produces visible text.
		/// </summary>
		static public CountryCodes AlandIslands { get; } =                new (Name: "ÅLAND ISLANDS",                    ISO2: "AX",   ISO3: "ALA",   IANA: ".ax",   UN: "",       IOC: "",     ISO:  248, ITU: "");
		static public CountryCodes Albania { get; } =                     new (Name: "ALBANIA",                          ISO2: "AL",   ISO3: "ALB",   IANA: ".al",   UN: "AL",     IOC: "ALB",  ISO:    8, ITU: "355");
		/// <summary>
		/// Only Name and UN carry values here. ISO 0 is still formatted as "0", not as "", and many
		/// other entries in this table also hold ISO 0, among them Guernsey, Jersey, SouthSudan and
		/// Zanzibar, so looking an entry up by ISO 0 does not single one out.
		/// </summary>
		static public CountryCodes Alderney { get; } =                    new (Name: "ALDERNEY",                         ISO2: "",     ISO3: "",      IANA: "",      UN: "GBA",    IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes Algeria { get; } =                     new (Name: "ALGERIA (El Djazaïr)",             ISO2: "DZ",   ISO3: "DZA",   IANA: ".dz",   UN: "DZ",     IOC: "ALG",  ISO:   12, ITU: "213");
		/// <summary>
		/// The ITU value contains a hyphen, so it cannot be parsed as an integer. Code that
		/// compares ITU values must compare them as strings.
		/// </summary>
		static public CountryCodes AmericanSamoa { get; } =               new (Name: "AMERICAN SAMOA",                   ISO2: "AS",   ISO3: "ASM",   IANA: ".as",   UN: "",       IOC: "ASA",  ISO:   16, ITU: "1-684");
		static public CountryCodes Andorra { get; } =                     new (Name: "ANDORRA",                          ISO2: "AD",   ISO3: "AND",   IANA: ".ad",   UN: "AND",    IOC: "AND",  ISO:   20, ITU: "376");
		static public CountryCodes Angola { get; } =                      new (Name: "ANGOLA",                           ISO2: "AO",   ISO3: "AGO",   IANA: ".ao",   UN: "",       IOC: "ANG",  ISO:   24, ITU: "244");
		static public CountryCodes Anguilla { get; } =                    new (Name: "ANGUILLA",                         ISO2: "AI",   ISO3: "AIA",   IANA: ".ai",   UN: "",       IOC: "",     ISO:  660, ITU: "1-264");
		static public CountryCodes Antarctica { get; } =                  new (Name: "ANTARCTICA",                       ISO2: "AQ",   ISO3: "ATA",   IANA: ".aq",   UN: "",       IOC: "",     ISO:   10, ITU: "");
		static public CountryCodes AntiguaAndBarbuda { get; } =           new (Name: "ANTIGUA AND BARBUDA",              ISO2: "AG",   ISO3: "ATG",   IANA: ".ag",   UN: "",       IOC: "ANT",  ISO:   28, ITU: "1-268");
		static public CountryCodes Argentina { get; } =                   new (Name: "ARGENTINA",                        ISO2: "AR",   ISO3: "ARG",   IANA: ".ar",   UN: "RA",     IOC: "ARG",  ISO:   32, ITU: "54");
		static public CountryCodes Armenia { get; } =                     new (Name: "ARMENIA",                          ISO2: "AM",   ISO3: "ARM",   IANA: ".am",   UN: "AM",     IOC: "ARM",  ISO:   51, ITU: "374");
		static public CountryCodes Aruba { get; } =                       new (Name: "ARUBA",                            ISO2: "AW",   ISO3: "ABW",   IANA: ".aw",   UN: "",       IOC: "ARU",  ISO:  533, ITU: "297");
		/// <summary>
		/// IANA is stored on its own and is not derived from ISO2: this entry has an IANA value but
		/// empty ISO2 and ISO3, and GreatBritain pairs ISO2 "GB" with IANA ".uk".
		/// </summary>
		static public CountryCodes AscensionIsland { get; } =             new (Name: "ASCENSION ISLAND",                 ISO2: "",     ISO3: "",      IANA: ".ac",   UN: "",       IOC: "",     ISO:    0, ITU: "247");
		static public CountryCodes Australia { get; } =                   new (Name: "AUSTRALIA",                        ISO2: "AU",   ISO3: "AUS",   IANA: ".au",   UN: "AUS",    IOC: "AUS",  ISO:   36, ITU: "61");
		static public CountryCodes Azerbaijan { get; } =                  new (Name: "AZERBAIJAN",                       ISO2: "AZ",   ISO3: "AZE",   IANA: ".az",   UN: "AZ",     IOC: "AZE",  ISO:   31, ITU: "994");
		static public CountryCodes Bahamas { get; } =                     new (Name: "BAHAMAS",                          ISO2: "BS",   ISO3: "BHS",   IANA: ".bs",   UN: "BS",     IOC: "BAH",  ISO:   44, ITU: "1-242");
		/// <summary>
		/// IOC "BRN" here is the same text as BruneiDarussalam's ISO3 "BRN". A lookup that searched
		/// several columns at once for "BRN" would match both entries, so searches must say which
		/// column they mean.
		/// </summary>
		static public CountryCodes Bahrain { get; } =                     new (Name: "BAHRAIN",                          ISO2: "BH",   ISO3: "BHR",   IANA: ".bh",   UN: "BRN",    IOC: "BRN",  ISO:   48, ITU: "973");
		static public CountryCodes Bangladesh { get; } =                  new (Name: "BANGLADESH",                       ISO2: "BD",   ISO3: "BGD",   IANA: ".bd",   UN: "BD",     IOC: "BAN",  ISO:   50, ITU: "880");
		static public CountryCodes Barbados { get; } =                    new (Name: "BARBADOS",                         ISO2: "BB",   ISO3: "BRB",   IANA: ".bb",   UN: "BDS",    IOC: "BAR",  ISO:   52, ITU: "1-246");
		static public CountryCodes Belarus { get; } =                     new (Name: "BELARUS",                          ISO2: "BY",   ISO3: "BLR",   IANA: ".by",   UN: "BY",     IOC: "BLR",  ISO:  112, ITU: "375");
		static public CountryCodes Belgium { get; } =                     new (Name: "BELGIUM",                          ISO2: "BE",   ISO3: "BEL",   IANA: ".be",   UN: "B",      IOC: "BEL",  ISO:   56, ITU: "32");
		static public CountryCodes Belize { get; } =                      new (Name: "BELIZE",                           ISO2: "BZ",   ISO3: "BLZ",   IANA: ".bz",   UN: "BH",     IOC: "BIZ",  ISO:   84, ITU: "501");
		static public CountryCodes Benin { get; } =                       new (Name: "BENIN",                            ISO2: "BJ",   ISO3: "BEN",   IANA: ".bj",   UN: "DY",     IOC: "BEN",  ISO:  204, ITU: "229");
		static public CountryCodes Bermuda { get; } =                     new (Name: "BERMUDA",                          ISO2: "BM",   ISO3: "BMU",   IANA: ".bm",   UN: "",       IOC: "BER",  ISO:   60, ITU: "1-441");
		static public CountryCodes Bhutan { get; } =                      new (Name: "BHUTAN",                           ISO2: "BT",   ISO3: "BTN",   IANA: ".bt",   UN: "",       IOC: "BHU",  ISO:   64, ITU: "975");
		static public CountryCodes Bolivia { get; } =                     new (Name: "BOLIVIA",                          ISO2: "BO",   ISO3: "BOL",   IANA: ".bo",   UN: "BOL",    IOC: "BOL",  ISO:   68, ITU: "591");
		static public CountryCodes Bonaire { get; } =                     new (Name: "BONAIRE, ST. EUSTATIUS, AND SABA", ISO2: "BQ",   ISO3: "BES",   IANA: ".bq",   UN: "",       IOC: "",     ISO:  535, ITU: "599");
		static public CountryCodes BosniaAndHerzegovina { get; } =        new (Name: "BOSNIA AND HERZEGOVINA",           ISO2: "BA",   ISO3: "BIH",   IANA: ".ba",   UN: "BIH",    IOC: "BIH",  ISO:   70, ITU: "387");
		static public CountryCodes Botswana { get; } =                    new (Name: "BOTSWANA",                         ISO2: "BW",   ISO3: "BWA",   IANA: ".bw",   UN: "BW",     IOC: "BOT",  ISO:   72, ITU: "267");
		static public CountryCodes BouvetIsland { get; } =                new (Name: "BOUVET ISLAND",                    ISO2: "BV",   ISO3: "BVT",   IANA: ".bv",   UN: "",       IOC: "",     ISO:   74, ITU: "");
		static public CountryCodes Brazil { get; } =                      new (Name: "BRAZIL",                           ISO2: "BR",   ISO3: "BRA",   IANA: ".br",   UN: "BR",     IOC: "BRA",  ISO:   76, ITU: "55");
		static public CountryCodes BritishIndianOceanTerritory { get; } = new (Name: "BRITISH INDIAN OCEAN TERRITORY",   ISO2: "IO",   ISO3: "IOT",   IANA: ".io",   UN: "",       IOC: "",     ISO:   86, ITU: "");
		/// <summary>
		/// ISO3 "BRN" collides with Bahrain's UN and IOC values, while this entry's own UN and IOC
		/// are "BRU".
		/// </summary>
		static public CountryCodes BruneiDarussalam { get; } =            new (Name: "BRUNEI DARUSSALAM",                ISO2: "BN",   ISO3: "BRN",   IANA: ".bn",   UN: "BRU",    IOC: "BRU",  ISO:   96, ITU: "673");
		static public CountryCodes Bulgaria { get; } =                    new (Name: "BULGARIA",                         ISO2: "BG",   ISO3: "BGR",   IANA: ".bg",   UN: "BG",     IOC: "BUL",  ISO:  100, ITU: "359");
		static public CountryCodes BurkinaFaso { get; } =                 new (Name: "BURKINA FASO",                     ISO2: "BF",   ISO3: "BFA",   IANA: ".bf",   UN: "BF",     IOC: "BUR",  ISO:  854, ITU: "226");
		static public CountryCodes Burundi { get; } =                     new (Name: "BURUNDI",                          ISO2: "BI",   ISO3: "BDI",   IANA: ".bi",   UN: "RU",     IOC: "BDI",  ISO:  108, ITU: "257");
		static public CountryCodes Cambodia { get; } =                    new (Name: "CAMBODIA",                         ISO2: "KH",   ISO3: "KHM",   IANA: ".kh",   UN: "K",      IOC: "CAM",  ISO:  116, ITU: "855");
		static public CountryCodes Cameroon { get; } =                    new (Name: "CAMEROON",                         ISO2: "CM",   ISO3: "CMR",   IANA: ".cm",   UN: "CAM",    IOC: "CMR",  ISO:  120, ITU: "237");
		/// <summary>
		/// ITU "1" is shared with PuertoRico and UnitedStates, so an ITU lookup for "1" over
		/// Default matches three entries and returns Canada first if it stops at the first hit.
		/// </summary>
		static public CountryCodes Canada { get; } =                      new (Name: "CANADA",                           ISO2: "CA",   ISO3: "CAN",   IANA: ".ca",   UN: "CDN",    IOC: "CAN",  ISO:  124, ITU: "1");
		static public CountryCodes CapeVerde { get; } =                   new (Name: "CAPE VERDE",                       ISO2: "CV",   ISO3: "CPV",   IANA: ".cv",   UN: "",       IOC: "CPV",  ISO:  132, ITU: "238");
		static public CountryCodes CaymanIslands { get; } =               new (Name: "CAYMAN ISLANDS",                   ISO2: "KY",   ISO3: "CYM",   IANA: ".ky",   UN: "",       IOC: "CAY",  ISO:  136, ITU: "1-345");
		static public CountryCodes CentralAfricanRepublic { get; } =      new (Name: "CENTRAL AFRICAN REPUBLIC",         ISO2: "CF",   ISO3: "CAF",   IANA: ".cf",   UN: "RCA",    IOC: "CAF",  ISO:  140, ITU: "236");
		static public CountryCodes Chad { get; } =                        new (Name: "CHAD (Tchad)",                     ISO2: "TD",   ISO3: "TCD",   IANA: ".td",   UN: "TCH",    IOC: "CHA",  ISO:  148, ITU: "235");
		/// <summary>
		/// ISO is nonzero (830) while ISO2, ISO3, IANA, UN, IOC and ITU are all empty, so ISO 0 is
		/// not the only marker of an entry without an ISO2 code.
		/// </summary>
		static public CountryCodes ChannelIslands { get; } =              new (Name: "CHANNEL ISLANDS",                  ISO2: "",     ISO3: "",      IANA: "",      UN: "",       IOC: "",     ISO:  830, ITU: "");
		static public CountryCodes Chile { get; } =                       new (Name: "CHILE",                            ISO2: "CL",   ISO3: "CHL",   IANA: ".cl",   UN: "RCH",    IOC: "CHI",  ISO:  152, ITU: "56");
		static public CountryCodes China { get; } =                       new (Name: "CHINA",                            ISO2: "CN",   ISO3: "CHN",   IANA: ".cn",   UN: "",       IOC: "CHN",  ISO:  156, ITU: "86");
		static public CountryCodes ChristmasIsland { get; } =             new (Name: "CHRISTMAS ISLAND",                 ISO2: "CX",   ISO3: "CXR",   IANA: ".cx",   UN: "",       IOC: "",     ISO:  162, ITU: "");
		static public CountryCodes CocosIslands { get; } =                new (Name: "COCOS (KEELING) ISLANDS",          ISO2: "CC",   ISO3: "CCK",   IANA: ".cc",   UN: "",       IOC: "",     ISO:  166, ITU: "");
		static public CountryCodes Colombia { get; } =                    new (Name: "COLOMBIA",                         ISO2: "CO",   ISO3: "COL",   IANA: ".co",   UN: "CO",     IOC: "COL",  ISO:  170, ITU: "57");
		static public CountryCodes Comoros { get; } =                     new (Name: "COMOROS",                          ISO2: "KM",   ISO3: "COM",   IANA: ".km",   UN: "",       IOC: "COM",  ISO:  174, ITU: "269");
		static public CountryCodes RepublicOfCongo { get; } =             new (Name: "CONGO, REPUBLIC OF",               ISO2: "CG",   ISO3: "COG",   IANA: ".cg",   UN: "RCB",    IOC: "CGO",  ISO:  178, ITU: "242");
		static public CountryCodes TheDemocraticRepublicOfTheCongo { get; } = new(Name: "CONGO, THE DEMOCRATIC REPUBLIC OF THE (formerly Zaire)", ISO2: "CD", ISO3: "COD",   IANA: ".cd",   UN: "ZRE",    IOC: "COD",  ISO:  180, ITU: "243");
		static public CountryCodes CookIslands { get; } =                 new (Name: "COOK ISLANDS",                     ISO2: "CK",   ISO3: "COK",   IANA: ".ck",   UN: "",       IOC: "COK",  ISO:  184, ITU: "682");
		static public CountryCodes CostaRica { get; } =                   new (Name: "COSTA RICA",                       ISO2: "CR",   ISO3: "CRI",   IANA: ".cr",   UN: "CR",     IOC: "CRC",  ISO:  188, ITU: "506");
		static public CountryCodes IvoryCoast { get; } =                  new (Name: "CÔTE D'IVOIRE(Ivory Coast)",       ISO2: "CI",   ISO3: "CIV",   IANA: ".ci",   UN: "CI",     IOC: "CIV",  ISO:  384, ITU: "225");
		static public CountryCodes Croatia { get; } =                     new (Name: "CROATIA (Hrvatska)",               ISO2: "HR",   ISO3: "HRV",   IANA: ".hr",   UN: "HR",     IOC: "CRO",  ISO:  191, ITU: "385");
		static public CountryCodes Cuba { get; } =                        new (Name: "CUBA",                             ISO2: "CU",   ISO3: "CUB",   IANA: ".cu",   UN: "CU",     IOC: "CUB",  ISO:  192, ITU: "53");
		/// <summary>
		/// ITU "599" is shared with Bonaire, NetherlandsAntilles and SintMaarten, so four entries
		/// in Default answer to the same ITU value.
		/// </summary>
		static public CountryCodes Curaçao { get; } =                     new (Name: "CURAÇAO",                          ISO2: "CW",   ISO3: "CUW",   IANA: ".cw",   UN: "",       IOC: "",     ISO:  531, ITU: "599");
		static public CountryCodes Cyprus { get; } =                      new (Name: "CYPRUS",                           ISO2: "CY",   ISO3: "CYP",   IANA: ".cy",   UN: "CY",     IOC: "CYP",  ISO:  196, ITU: "357");
		static public CountryCodes Denmark { get; } =                     new (Name: "DENMARK",                          ISO2: "DK",   ISO3: "DNK",   IANA: ".dk",   UN: "DK",     IOC: "DEN",  ISO:  208, ITU: "45");
		static public CountryCodes Djibouti { get; } =                    new (Name: "DJIBOUTI",                         ISO2: "DJ",   ISO3: "DJI",   IANA: ".dj",   UN: "",       IOC: "DJI",  ISO:  262, ITU: "253");
		static public CountryCodes Dominica { get; } =                    new (Name: "DOMINICA",                         ISO2: "DM",   ISO3: "DMA",   IANA: ".dm",   UN: "WD",     IOC: "DMA",  ISO:  212, ITU: "1-767");
		static public CountryCodes DominicanRepublic { get; } =           new (Name: "DOMINICAN REPUBLIC",               ISO2: "DO",   ISO3: "DOM",   IANA: ".do",   UN: "DOM",    IOC: "DOM",  ISO:  214, ITU: "1-809");
		static public CountryCodes Ecuador { get; } =                     new (Name: "ECUADOR",                          ISO2: "EC",   ISO3: "ECU",   IANA: ".ec",   UN: "EC",     IOC: "ECU",  ISO:  218, ITU: "593");
		static public CountryCodes Egypt { get; } =                       new (Name: "EGYPT",                            ISO2: "EG",   ISO3: "EGY",   IANA: ".eg",   UN: "ET",     IOC: "EGY",  ISO:  818, ITU: "20");
		static public CountryCodes ElSalvador { get; } =                  new (Name: "EL SALVADOR",                      ISO2: "SV",   ISO3: "SLV",   IANA: ".sv",   UN: "ES",     IOC: "ESA",  ISO:  222, ITU: "503");
		static public CountryCodes EquatorialGuinea { get; } =            new (Name: "EQUATORIAL GUINEA",                ISO2: "GQ",   ISO3: "GNQ",   IANA: ".gq",   UN: "",       IOC: "GEQ",  ISO:  226, ITU: "240");
		static public CountryCodes Eritrea { get; } =                     new (Name: "ERITREA",                          ISO2: "ER",   ISO3: "ERI",   IANA: ".er",   UN: "",       IOC: "ERI",  ISO:  232, ITU: "291");
		static public CountryCodes Estonia { get; } =                     new (Name: "ESTONIA",                          ISO2: "EE",   ISO3: "EST",   IANA: ".ee",   UN: "EST",    IOC: "EST",  ISO:  233, ITU: "372");
		static public CountryCodes Ethiopia { get; } =                    new (Name: "ETHIOPIA",                         ISO2: "ET",   ISO3: "ETH",   IANA: ".et",   UN: "ETH",    IOC: "ETH",  ISO:  231, ITU: "251");
		/// <summary>
		/// Only Name and IANA are set, with ISO 0; the "code" key of this entry maps to "".
		/// </summary>
		static public CountryCodes EuropeanUnion { get; } =               new (Name: "EUROPEAN UNION",                   ISO2: "",     ISO3: "",      IANA: ".eu",   UN: "",       IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes FaeroeIslands { get; } =               new (Name: "FAEROE ISLANDS",                   ISO2: "FO",   ISO3: "FRO",   IANA: ".fo",   UN: "FR",     IOC: "",     ISO:  234, ITU: "298");
		static public CountryCodes FalklandIslands { get; } =             new (Name: "FALKLAND ISLANDS (MALVINAS)",      ISO2: "FK",   ISO3: "FLK",   IANA: ".fk",   UN: "",       IOC: "",     ISO:  238, ITU: "500");
		static public CountryCodes Fiji { get; } =                        new (Name: "FIJI",                             ISO2: "FJ",   ISO3: "FJI",   IANA: ".fj",   UN: "FJI",    IOC: "FIJ",  ISO:  242, ITU: "679");
		static public CountryCodes Finland { get; } =                     new (Name: "FINLAND",                          ISO2: "FI",   ISO3: "FIN",   IANA: ".fi",   UN: "FIN",    IOC: "FIN",  ISO:  246, ITU: "358");
		static public CountryCodes France { get; } =                      new (Name: "FRANCE",                           ISO2: "FR",   ISO3: "FRA",   IANA: ".fr",   UN: "F",      IOC: "FRA",  ISO:  250, ITU: "33");
		static public CountryCodes FrenchGuiana { get; } =                new (Name: "FRENCH GUIANA",                    ISO2: "GF",   ISO3: "GUF",   IANA: ".gf",   UN: "",       IOC: "",     ISO:  254, ITU: "594");
		static public CountryCodes FrenchPolynesia { get; } =             new (Name: "FRENCH POLYNESIA",                 ISO2: "PF",   ISO3: "PYF",   IANA: ".pf",   UN: "",       IOC: "",     ISO:  258, ITU: "689");
		static public CountryCodes FrenchSouthernTerritories { get; } =   new (Name: "FRENCH SOUTHERN TERRITORIES",       ISO2: "TF",   ISO3: "ATF",   IANA: ".tf",   UN: "",       IOC: "",     ISO:  260, ITU: "");
		static public CountryCodes Gabon { get; } =                       new (Name: "GABON",                            ISO2: "GA",   ISO3: "GAB",   IANA: ".ga",   UN: "G",      IOC: "GAB",  ISO:  266, ITU: "241");
		static public CountryCodes Gambia { get; } =                      new (Name: "GAMBIA, THE",                      ISO2: "GM",   ISO3: "GMB",   IANA: ".gm",   UN: "WAG",    IOC: "GAM",  ISO:  270, ITU: "220");
		/// <summary>
		/// ITU is empty even though every other column holds a value, so an empty code can occur in
		/// any column and is not tied to the entry lacking an ISO2 code.
		/// </summary>
		static public CountryCodes Georgia { get; } =                     new (Name: "GEORGIA",                          ISO2: "GE",   ISO3: "GEO",   IANA: ".ge",   UN: "GE",     IOC: "GEO",  ISO:  268, ITU: "");
		static public CountryCodes Ghana { get; } =                       new (Name: "GHANA",                            ISO2: "GH",   ISO3: "GHA",   IANA: ".gh",   UN: "GH",     IOC: "GHA",  ISO:  288, ITU: "233");
		static public CountryCodes Gibraltar { get; } =                   new (Name: "GIBRALTAR",                        ISO2: "GI",   ISO3: "GIB",   IANA: ".gi",   UN: "GBZ",    IOC: "",     ISO:  292, ITU: "350");
		/// <summary>
		/// Shares ISO2 "GB", ISO3 "GBR", IANA ".uk", IOC "GBR", ISO 826 and ITU "44" with
		/// UnitedKingdom; the two differ only in Name and in UN ("GB" here, "" there). Equals
		/// therefore treats them as different entries, and a search of Default by ISO2 "GB" reaches
		/// this one first because it is listed earlier.
		/// </summary>
		static public CountryCodes GreatBritain { get; } =                new (Name: "GREAT BRITAIN (United Kingdom)",   ISO2: "GB",   ISO3: "GBR",   IANA: ".uk",   UN: "GB",     IOC: "GBR",  ISO:  826, ITU: "44");
		static public CountryCodes Greece { get; } =                      new (Name: "GREECE",                           ISO2: "GR",   ISO3: "GRC",   IANA: ".gr",   UN: "GR",     IOC: "GRE",  ISO:  300, ITU: "30");
		static public CountryCodes Greenland { get; } =                   new (Name: "GREENLAND",                        ISO2: "GL",   ISO3: "GRL",   IANA: ".gl",   UN: "",       IOC: "",     ISO:  304, ITU: "299");
		static public CountryCodes Grenada { get; } =                     new (Name: "GRENADA",                          ISO2: "GD",   ISO3: "GRD",   IANA: ".gd",   UN: "WG",     IOC: "GRN",  ISO:  308, ITU: "1-473");
		static public CountryCodes Guadeloupe { get; } =                  new (Name: "GUADELOUPE",                       ISO2: "GP",   ISO3: "GLP",   IANA: ".gp",   UN: "",       IOC: "",     ISO:  312, ITU: "590");
		static public CountryCodes Guam { get; } =                        new (Name: "GUAM",                             ISO2: "GU",   ISO3: "GUM",   IANA: ".gu",   UN: "",       IOC: "GUM",  ISO:  316, ITU: "1-671");
		static public CountryCodes Guatemala { get; } =                   new (Name: "GUATEMALA",                        ISO2: "GT",   ISO3: "GTM",   IANA: ".gt",   UN: "GCA",    IOC: "GUA",  ISO:  320, ITU: "502");
		/// <summary>
		/// ISO2 and ISO3 are set but ISO is 0, so entries with ISO 0 can still be found by their
		/// letter codes.
		/// </summary>
		static public CountryCodes Guernsey { get; } =                    new (Name: "GUERNSEY",                         ISO2: "GG",   ISO3: "GGY",   IANA: ".gg",   UN: "GBG",    IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes Guinea { get; } =                      new (Name: "GUINEA",                           ISO2: "GN",   ISO3: "GIN",   IANA: ".gn",   UN: "RG",     IOC: "GUI",  ISO:  324, ITU: "224");
		static public CountryCodes GuineaBissau { get; } =                new (Name: "GUINEA-BISSAU",                    ISO2: "GW",   ISO3: "GNB",   IANA: ".gw",   UN: "",       IOC: "GBS",  ISO:  624, ITU: "245");
		static public CountryCodes Guyana { get; } =                      new (Name: "GUYANA",                           ISO2: "GY",   ISO3: "GUY",   IANA: ".gy",   UN: "GUY",    IOC: "GUY",  ISO:  328, ITU: "592");
		static public CountryCodes Haiti { get; } =                       new (Name: "HAITI",                            ISO2: "HT",   ISO3: "HTI",   IANA: ".ht",   UN: "RH",     IOC: "HAI",  ISO:  332, ITU: "509");
		static public CountryCodes HeardIslandAndMcdonaldIslands { get; } =new (Name: "HEARD ISLAND AND MCDONALD ISLANDS",ISO2: "HM",  ISO3: "HMD",   IANA: ".hm",   UN: "",       IOC: "",     ISO:  334, ITU: "");
		static public CountryCodes Honduras { get; } =                    new (Name: "HONDURAS",                         ISO2: "HN",   ISO3: "HND",   IANA: ".hn",   UN: "",       IOC: "HON",  ISO:  340, ITU: "504");
		static public CountryCodes HongKong { get; } =                    new (Name: "HONG KONG (Special Administrative Region of China)", ISO2: "HK", ISO3: "HKG", IANA: ".hk", UN: "",       IOC: "HKG",  ISO:  344, ITU: "852");
		static public CountryCodes Iceland { get; } =                     new (Name: "ICELAND",                          ISO2: "IS",   ISO3: "ISL",   IANA: ".is",   UN: "IS",     IOC: "ISL",  ISO:  352, ITU: "354");
		static public CountryCodes India { get; } =                       new (Name: "INDIA",                            ISO2: "IN",   ISO3: "IND",   IANA: ".in",   UN: "IND",    IOC: "IND",  ISO:  356, ITU: "91");
		static public CountryCodes Indonesia { get; } =                   new (Name: "INDONESIA",                        ISO2: "ID",   ISO3: "IDN",   IANA: ".id",   UN: "RI",     IOC: "INA",  ISO:  360, ITU: "62");
		static public CountryCodes InternationalOrganizations { get; } =  new (Name: "INTERNATIONAL ORGANIZATIONS",      ISO2: "",     ISO3: "",      IANA: ".int",  UN: "",       IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes Iran { get; } =                        new (Name: "IRAN (Islamic Republic of Iran)",  ISO2: "IR",   ISO3: "IRN",   IANA: ".ir",   UN: "IR",     IOC: "IRI",  ISO:  364, ITU: "98");
		static public CountryCodes Iraq { get; } =                        new (Name: "IRAQ",                             ISO2: "IQ",   ISO3: "IRQ",   IANA: ".iq",   UN: "IRQ",    IOC: "IRQ",  ISO:  368, ITU: "964");
		static public CountryCodes Ireland { get; } =                     new (Name: "IRELAND",                          ISO2: "IE",   ISO3: "IRL",   IANA: ".ie",   UN: "IRL",    IOC: "IRL",  ISO:  372, ITU: "353");
		static public CountryCodes IsleOfMan { get; } =                   new (Name: "ISLE OF MAN",                      ISO2: "IM",   ISO3: "IMN",   IANA: ".im",   UN: "GBM",    IOC: "",     ISO:  833, ITU: "");
		static public CountryCodes Israel { get; } =                      new (Name: "ISRAEL",                           ISO2: "IL",   ISO3: "ISR",   IANA: ".il",   UN: "IL",     IOC: "ISR",  ISO:  376, ITU: "972");
		static public CountryCodes Jamaica { get; } =                     new (Name: "JAMAICA",                          ISO2: "JM",   ISO3: "JAM",   IANA: ".jm",   UN: "JA",     IOC: "JAM",  ISO:  388, ITU: "1-876");
		static public CountryCodes Japan { get; } =                       new (Name: "JAPAN",                            ISO2: "JP",   ISO3: "JPN",   IANA: ".jp",   UN: "J",      IOC: "JPN",  ISO:  392, ITU: "81");
		static public CountryCodes Jersey { get; } =                      new (Name: "JERSEY",                           ISO2: "JE",   ISO3: "JEY",   IANA: ".je",   UN: "GBJ",    IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes Jordan { get; } =                      new (Name: "JORDAN (Hashemite Kingdom of Jordan)", ISO2: "JO", ISO3: "JOR",  IANA: ".jo",   UN: "HKJ",    IOC: "JOR",  ISO:  400, ITU: "962");
		/// <summary>
		/// ITU "7" is shared with RussianFederation, so ITU does not identify one entry.
		/// </summary>
		static public CountryCodes Kazakhstan { get; } =                  new (Name: "KAZAKHSTAN",                       ISO2: "KZ",   ISO3: "KAZ",   IANA: ".kz",   UN: "KZ",     IOC: "KAZ",  ISO:  398, ITU: "7");
		static public CountryCodes Kenya { get; } =                       new (Name: "KENYA",                            ISO2: "KE",   ISO3: "KEN",   IANA: ".ke",   UN: "EAK",    IOC: "KEN",  ISO:  404, ITU: "254");
		static public CountryCodes Kiribati { get; } =                    new (Name: "KIRIBATI",                         ISO2: "KI",   ISO3: "KIR",   IANA: ".ki",   UN: "",       IOC: "KIR",  ISO:  296, ITU: "686");
		static public CountryCodes NorthKorea { get; } =                  new (Name: "KOREA (Democratic Peoples Republic of [North] Korea)", ISO2: "KP", ISO3: "PRK", IANA: ".kp", UN: "", IOC: "PRK", ISO: 408, ITU: "850");
		static public CountryCodes SouthKorea { get; } =                  new (Name: "KOREA (Republic of [South] Korea)", ISO2: "KR",  ISO3: "KOR",   IANA: ".kr",   UN: "ROK",    IOC: "KOR",  ISO:  410, ITU: "82");
		static public CountryCodes Kuwait { get; } =                      new (Name: "KUWAIT",                           ISO2: "KW",   ISO3: "KWT",   IANA: ".kw",   UN: "KWT",    IOC: "KUW",  ISO:  414, ITU: "965");
		static public CountryCodes Kyrgyzstan { get; } =                  new (Name: "KYRGYZSTAN",                       ISO2: "KG",   ISO3: "KGZ",   IANA: ".kg",   UN: "KS",     IOC: "KGZ",  ISO:  417, ITU: "996");
		static public CountryCodes Lao { get; } =                         new (Name: "LAO PEOPLE'S DEMOCRATIC REPUBLIC", ISO2: "LA",   ISO3: "LAO",   IANA: ".la",   UN: "LAO",    IOC: "LAO",  ISO:  418, ITU: "856");
		static public CountryCodes Latvia { get; } =                      new (Name: "LATVIA",                           ISO2: "LV",   ISO3: "LVA",   IANA: ".lv",   UN: "LV",     IOC: "LAT",  ISO:  428, ITU: "371");
		static public CountryCodes Lebanon { get; } =                     new (Name: "LEBANON",                          ISO2: "LB",   ISO3: "LBN",   IANA: ".lb",   UN: "RL",     IOC: "LIB",  ISO:  422, ITU: "961");
		static public CountryCodes Lesotho { get; } =                     new (Name: "LESOTHO",                          ISO2: "LS",   ISO3: "LSO",   IANA: ".ls",   UN: "LS",     IOC: "LES",  ISO:  426, ITU: "266");
		static public CountryCodes Liberia { get; } =                     new (Name: "LIBERIA",                          ISO2: "LR",   ISO3: "LBR",   IANA: ".lr",   UN: "LB",     IOC: "LBR",  ISO:  430, ITU: "231");
		static public CountryCodes Libya { get; } =                       new (Name: "LIBYA (Libyan Arab Jamahirya)",    ISO2: "LY",   ISO3: "LBY",   IANA: ".ly",   UN: "LAR",    IOC: "LBA",  ISO:  434, ITU: "218");
		static public CountryCodes Liechtenstein { get; } =               new (Name: "LIECHTENSTEIN (Fürstentum Liechtenstein)", ISO2: "LI", ISO3: "LIE", IANA: ".li", UN: "FL",     IOC: "LIE",  ISO:  438, ITU: "423");
		static public CountryCodes Lithuania { get; } =                   new (Name: "LITHUANIA",                        ISO2: "LT",   ISO3: "LTU",   IANA: ".lt",   UN: "LT",     IOC: "LTU",  ISO:  440, ITU: "370");
		static public CountryCodes Luxembourg { get; } =                  new (Name: "LUXEMBOURG",                       ISO2: "LU",   ISO3: "LUX",   IANA: ".lu",   UN: "L",      IOC: "LUX",  ISO:  442, ITU: "352");
		static public CountryCodes Macao { get; } =                       new (Name: "MACAO (Special Administrative Region of China)", ISO2: "MO", ISO3: "MAC", IANA: ".mo", UN: "", IOC: "",   ISO:  446, ITU: "853");
		static public CountryCodes Macedonia { get; } =                   new (Name: "MACEDONIA (Former Yugoslav Republic of Macedonia)", ISO2: "MK", ISO3: "MKD", IANA: ".mk", UN: "MK", IOC: "MKD", ISO:  807, ITU: "389");
		static public CountryCodes Madagascar { get; } =                  new (Name: "MADAGASCAR",                       ISO2: "MG",   ISO3: "MDG",   IANA: ".mg",   UN: "RM",     IOC: "MAD",  ISO:  450, ITU: "261");
		static public CountryCodes Malawi { get; } =                      new (Name: "MALAWI",                           ISO2: "MW",   ISO3: "MWI",   IANA: ".mw",   UN: "MW",     IOC: "MAW",  ISO:  454, ITU: "265");
		static public CountryCodes Malaysia { get; } =                    new (Name: "MALAYSIA",                         ISO2: "MY",   ISO3: "MYS",   IANA: ".my",   UN: "MAL",    IOC: "MAS",  ISO:  458, ITU: "60");
		static public CountryCodes Maldives { get; } =                    new (Name: "MALDIVES",                         ISO2: "MV",   ISO3: "MDV",   IANA: ".mv",   UN: "",       IOC: "MDV",  ISO:  462, ITU: "960");
		static public CountryCodes Mali { get; } =                        new (Name: "MALI",                             ISO2: "ML",   ISO3: "MLI",   IANA: ".ml",   UN: "RMM",    IOC: "MLI",  ISO:  466, ITU: "223");
		static public CountryCodes Malta { get; } =                       new (Name: "MALTA",                            ISO2: "MT",   ISO3: "MLT",   IANA: ".mt",   UN: "M",      IOC: "MLT",  ISO:  470, ITU: "356");
		static public CountryCodes MarshallIslands { get; } =             new (Name: "MARSHALL ISLANDS",                 ISO2: "MH",   ISO3: "MHL",   IANA: ".mh",   UN: "",       IOC: "MHL",  ISO:  584, ITU: "692");
		static public CountryCodes Martinique { get; } =                  new (Name: "MARTINIQUE",                       ISO2: "MQ",   ISO3: "MTQ",   IANA: ".mq",   UN: "",       IOC: "",     ISO:  474, ITU: "596");
		static public CountryCodes Mauritania { get; } =                  new (Name: "MAURITANIA",                       ISO2: "MR",   ISO3: "MRT",   IANA: ".mr",   UN: "RIM",    IOC: "MTN",  ISO:  478, ITU: "222");
		static public CountryCodes Mauritius { get; } =                   new (Name: "MAURITIUS",                        ISO2: "MU",   ISO3: "MUS",   IANA: ".mu",   UN: "MS",     IOC: "MRI",  ISO:  480, ITU: "230");
		/// <summary>
		/// ITU "269" is the same as Comoros, another case of a shared dialling value.
		/// </summary>
		static public CountryCodes Mayotte { get; } =                     new (Name: "MAYOTTE",                          ISO2: "YT",   ISO3: "MYT",   IANA: ".yt",   UN: "",       IOC: "",     ISO:  175, ITU: "269");
		static public CountryCodes Mexico { get; } =                      new (Name: "MEXICO",                           ISO2: "MX",   ISO3: "MEX",   IANA: ".mx",   UN: "MEX",    IOC: "MEX",  ISO:  484, ITU: "52");
		static public CountryCodes Micronesia { get; } =                  new (Name: "MICRONESIA (Federated States of Micronesia)", ISO2: "FM", ISO3: "FSM", IANA: ".fm", UN: "", IOC: "FSM", ISO:  583, ITU: "691");
		static public CountryCodes Moldova { get; } =                     new (Name: "MOLDOVA",                          ISO2: "MD",   ISO3: "MDA",   IANA: ".md",   UN: "MD",     IOC: "MDA",  ISO:  498, ITU: "373");
		static public CountryCodes Monaco { get; } =                      new (Name: "MONACO",                           ISO2: "MC",   ISO3: "MCO",   IANA: ".mc",   UN: "MC",     IOC: "MON",  ISO:  492, ITU: "377");
		static public CountryCodes Mongolia { get; } =                    new (Name: "MONGOLIA",                         ISO2: "MN",   ISO3: "MNG",   IANA: ".mn",   UN: "MGL",    IOC: "MGL",  ISO:  496, ITU: "976");
		static public CountryCodes Montenegro { get; } =                  new (Name: "MONTENEGRO",                       ISO2: "ME",   ISO3: "MNE",   IANA: ".me",   UN: "MNE",    IOC: "MNE",  ISO:  499, ITU: "382");
		static public CountryCodes Montserrat { get; } =                  new (Name: "MONTSERRAT",                       ISO2: "MS",   ISO3: "MSR",   IANA: ".ms",   UN: "",       IOC: "",     ISO:  500, ITU: "1-664");
		static public CountryCodes Morocco { get; } =                     new (Name: "MOROCCO",                          ISO2: "MA",   ISO3: "MAR",   IANA: ".ma",   UN: "MA",     IOC: "MAR",  ISO:  504, ITU: "212");
		static public CountryCodes Mozambique { get; } =                  new (Name: "MOZAMBIQUE (Moçambique)",          ISO2: "MZ",   ISO3: "MOZ",   IANA: ".mz",   UN: "MOC",    IOC: "MOZ",  ISO:  508, ITU: "258");
		static public CountryCodes Myanmar { get; } =                     new (Name: "MYANMAR (formerly Burma)",         ISO2: "MM",   ISO3: "MMR",   IANA: ".mm",   UN: "BUR",    IOC: "MYA",  ISO:  104, ITU: "95");
		static public CountryCodes Namibia { get; } =                     new (Name: "NAMIBIA",                          ISO2: "NA",   ISO3: "NAM",   IANA: ".na",   UN: "NAM",    IOC: "NAM",  ISO:  516, ITU: "264");
		static public CountryCodes Nauru { get; } =                       new (Name: "NAURU",                            ISO2: "NR",   ISO3: "NRU",   IANA: ".nr",   UN: "NAU",    IOC: "NRU",  ISO:  520, ITU: "674");
		static public CountryCodes Nepal { get; } =                       new (Name: "NEPAL",                            ISO2: "NP",   ISO3: "NPL",   IANA: ".np",   UN: "NEP",    IOC: "NEP",  ISO:  524, ITU: "977");
		static public CountryCodes Netherlands { get; } =                 new (Name: "NETHERLANDS",                      ISO2: "NL",   ISO3: "NLD",   IANA: ".nl",   UN: "NL",     IOC: "NED",  ISO:  528, ITU: "31");
		/// <summary>
		/// Its Name marks it obsolete, yet it is listed in Default like every other entry, and its
		/// ITU "599" overlaps the entries that replaced it in this table.
		/// </summary>
		static public CountryCodes NetherlandsAntilles { get; } =         new (Name: "NETHERLANDS ANTILLES (obsolete)",  ISO2: "AN",   ISO3: "ANT",   IANA: ".an",   UN: "NA",     IOC: "AHO",  ISO:  530, ITU: "599");
		static public CountryCodes NewCaledonia { get; } =                new (Name: "NEW CALEDONIA",                    ISO2: "NC",   ISO3: "NCL",   IANA: ".nc",   UN: "",       IOC: "",     ISO:  540, ITU: "687");
		static public CountryCodes NewZealand { get; } =                  new (Name: "NEW ZEALAND",                      ISO2: "NZ",   ISO3: "NZL",   IANA: ".nz",   UN: "NZ",     IOC: "NZL",  ISO:  554, ITU: "64");
		static public CountryCodes Nicaragua { get; } =                   new (Name: "NICARAGUA",                        ISO2: "NI",   ISO3: "NIC",   IANA: ".ni",   UN: "NIC",    IOC: "NCA",  ISO:  558, ITU: "505");
		static public CountryCodes Niger { get; } =                       new (Name: "NIGER",                            ISO2: "NE",   ISO3: "NER",   IANA: ".ne",   UN: "RN",     IOC: "NIG",  ISO:  562, ITU: "227");
		static public CountryCodes Nigeria { get; } =                     new (Name: "NIGERIA",                          ISO2: "NG",   ISO3: "NGA",   IANA: ".ng",   UN: "WAN",    IOC: "NGR",  ISO:  566, ITU: "234");
		static public CountryCodes Niue { get; } =                        new (Name: "NIUE",                             ISO2: "NU",   ISO3: "NIU",   IANA: ".nu",   UN: "",       IOC: "",     ISO:  570, ITU: "683");
		static public CountryCodes NorfolkIsland { get; } =               new (Name: "NORFOLK ISLAND",                   ISO2: "NF",   ISO3: "NFK",   IANA: ".nf",   UN: "",       IOC: "",     ISO:  574, ITU: "");
		static public CountryCodes NorthernMarianaIslands { get; } =      new (Name: "NORTHERN MARIANA ISLANDS",         ISO2: "MP",   ISO3: "MNP",   IANA: ".mp",   UN: "",       IOC: "",     ISO:  580, ITU: "1-670");
		static public CountryCodes Norway { get; } =                      new (Name: "NORWAY",                           ISO2: "NO",   ISO3: "NOR",   IANA: ".no",   UN: "N",      IOC: "NOR",  ISO:  578, ITU: "47");
		static public CountryCodes Oman { get; } =                        new (Name: "OMAN",                             ISO2: "OM",   ISO3: "OMN",   IANA: ".om",   UN: "",       IOC: "OMA",  ISO:  512, ITU: "968");
		static public CountryCodes Pakistan { get; } =                    new (Name: "PAKISTAN",                         ISO2: "PK",   ISO3: "PAK",   IANA: ".pk",   UN: "PK",     IOC: "PAK",  ISO:  586, ITU: "92");
		static public CountryCodes Palau { get; } =                       new (Name: "PALAU",                            ISO2: "PW",   ISO3: "PLW",   IANA: ".pw",   UN: "",       IOC: "PLW",  ISO:  585, ITU: "680");
		static public CountryCodes PalestinianTerritories { get; } =      new (Name: "PALESTINIAN TERRITORIES",          ISO2: "PS",   ISO3: "PSE",   IANA: ".ps",   UN: "",       IOC: "PLE",  ISO:  275, ITU: "970");
		static public CountryCodes Panama { get; } =                      new (Name: "PANAMA",                           ISO2: "PA",   ISO3: "PAN",   IANA: ".pa",   UN: "PA",     IOC: "PAN",  ISO:  591, ITU: "507");
		static public CountryCodes PapuaNewGuinea { get; } =              new (Name: "PAPUA NEW GUINEA",                 ISO2: "PG",   ISO3: "PNG",   IANA: ".pg",   UN: "PNG",    IOC: "PNG",  ISO:  598, ITU: "675");
		static public CountryCodes Paraguay { get; } =                    new (Name: "PARAGUAY",                         ISO2: "PY",   ISO3: "PRY",   IANA: ".py",   UN: "PY",     IOC: "PAR",  ISO:  600, ITU: "595");
		static public CountryCodes Peru { get; } =                        new (Name: "PERU",                             ISO2: "PE",   ISO3: "PER",   IANA: ".pe",   UN: "PE",     IOC: "PER",  ISO:  604, ITU: "51");
		static public CountryCodes Philippines { get; } =                 new (Name: "PHILIPPINES",                      ISO2: "PH",   ISO3: "PHL",   IANA: ".ph",   UN: "RP",     IOC: "PHI",  ISO:  608, ITU: "63");
		static public CountryCodes Pitcairn { get; } =                    new (Name: "PITCAIRN",                         ISO2: "PN",   ISO3: "PCN",   IANA: ".pn",   UN: "",       IOC: "",     ISO:  612, ITU: "");
		static public CountryCodes Poland { get; } =                      new (Name: "POLAND",                           ISO2: "PL",   ISO3: "POL",   IANA: ".pl",   UN: "PL",     IOC: "POL",  ISO:  616, ITU: "48");
		static public CountryCodes Portugal { get; } =                    new (Name: "PORTUGAL",                         ISO2: "PT",   ISO3: "PRT",   IANA: ".pt",   UN: "P",      IOC: "POR",  ISO:  620, ITU: "351");
		static public CountryCodes PuertoRico { get; } =                  new (Name: "PUERTO RICO",                      ISO2: "PR",   ISO3: "PRI",   IANA: ".pr",   UN: "",       IOC: "PUR",  ISO:  630, ITU: "1");
		static public CountryCodes Qatar { get; } =                       new (Name: "QATAR",                            ISO2: "QA",   ISO3: "QAT",   IANA: ".qa",   UN: "Q",      IOC: "QAT",  ISO:  634, ITU: "974");
		static public CountryCodes R_union { get; } =                     new (Name: "RÉUNION",                          ISO2: "RE",   ISO3: "REU",   IANA: ".re",   UN: "",       IOC: "",     ISO:  638, ITU: "262");
		/// <summary>
		/// ISO3 and IOC are "ROU", which is also the UN value of Uruguay; a search for "ROU"
		/// returns Romania or Uruguay depending on the column searched.
		/// </summary>
		static public CountryCodes Romania { get; } =                     new (Name: "ROMANIA",                          ISO2: "RO",   ISO3: "ROU",   IANA: ".ro",   UN: "RO",     IOC: "ROU",  ISO:  642, ITU: "40");
		static public CountryCodes RussianFederation { get; } =           new (Name: "RUSSIAN FEDERATION",               ISO2: "RU",   ISO3: "RUS",   IANA: ".ru",   UN: "RUS",    IOC: "RUS",  ISO:  643, ITU: "7");
		static public CountryCodes Rwanda { get; } =                      new (Name: "RWANDA",                           ISO2: "RW",   ISO3: "RWA",   IANA: ".rw",   UN: "RWA",    IOC: "RWA",  ISO:  646, ITU: "250");
		static public CountryCodes SaintBartholemy { get; } =             new (Name: "SAINT BARTHÉLEMY",                 ISO2: "BL",   ISO3: "BLM",   IANA: ".bl",   UN: "",       IOC: "",     ISO:  652, ITU: "");
		static public CountryCodes SaintHelena { get; } =                 new (Name: "SAINT HELENA",                     ISO2: "SH",   ISO3: "SHN",   IANA: ".sh",   UN: "",       IOC: "",     ISO:  654, ITU: "290");
		static public CountryCodes SaintKittsAndNevis { get; } =          new (Name: "SAINT KITTS AND NEVIS",            ISO2: "KN",   ISO3: "KNA",   IANA: ".kn",   UN: "",       IOC: "SKN",  ISO:  659, ITU: "1-869");
		static public CountryCodes SaintLucia { get; } =                  new (Name: "SAINT LUCIA",                      ISO2: "LC",   ISO3: "LCA",   IANA: ".lc",   UN: "WL",     IOC: "LCA",  ISO:  662, ITU: "1-758");
		static public CountryCodes SaintMartin { get; } =                 new (Name: "SAINT MARTIN (French portion)",    ISO2: "MF",   ISO3: "MAF",   IANA: ".mf",   UN: "",       IOC: "",     ISO:  663, ITU: "");
		static public CountryCodes SaintPierreAndMiquelon { get; } =      new (Name: "SAINT PIERRE AND MIQUELON",        ISO2: "PM",   ISO3: "SPM",   IANA: ".pm",   UN: "",       IOC: "",     ISO:  666, ITU: "508");
		static public CountryCodes SaintVincentAndTheGrenadines { get; } =new (Name: "SAINT VINCENT AND THE GRENADINES", ISO2: "VC",   ISO3: "VCT",   IANA: ".vc",   UN: "WV",     IOC: "VIN",  ISO:  670, ITU: "1-784");
		static public CountryCodes Samoa { get; } =                       new (Name: "SAMOA (formerly Western Samoa)",   ISO2: "WS",   ISO3: "WSM",   IANA: ".ws",   UN: "WS",     IOC: "SAM",  ISO:  882, ITU: "685");
		static public CountryCodes SanMarino { get; } =                   new (Name: "SAN MARINO (Republic of)",         ISO2: "SM",   ISO3: "SMR",   IANA: ".sm",   UN: "RSM",    IOC: "SMR",  ISO:  674, ITU: "378");
		static public CountryCodes SaoTomeAndPrincipe { get; } =          new (Name: "SAO TOME AND PRINCIPE",            ISO2: "ST",   ISO3: "STP",   IANA: ".st",   UN: "",       IOC: "STP",  ISO:  678, ITU: "239");
		static public CountryCodes SaudiArabia { get; } =                 new (Name: "SAUDI ARABIA (Kingdom of Saudi Arabia)", ISO2: "SA", ISO3: "SAU",  IANA: ".sa",   UN: "SA",     IOC: "KSA",  ISO:  682, ITU: "966");
		static public CountryCodes Senegal { get; } =                     new (Name: "SENEGAL",                          ISO2: "SN",   ISO3: "SEN",   IANA: ".sn",   UN: "SN",     IOC: "SEN",  ISO:  686, ITU: "221");
		static public CountryCodes Serbia { get; } =                      new (Name: "SERBIA (Republic of Serbia)",      ISO2: "RS",   ISO3: "SRB",   IANA: ".rs",   UN: "",       IOC: "SRB",  ISO:  688, ITU: "381");
		static public CountryCodes Seychelles { get; } =                  new (Name: "SEYCHELLES",                       ISO2: "SC",   ISO3: "SYC",   IANA: ".sc",   UN: "SY",     IOC: "SEY",  ISO:  690, ITU: "248");
		static public CountryCodes SierraLeone { get; } =                 new (Name: "SIERRA LEONE",                     ISO2: "SL",   ISO3: "SLE",   IANA: ".sl",   UN: "WAL",    IOC: "SLE",  ISO:  694, ITU: "232");
		static public CountryCodes Singapore { get; } =                   new (Name: "SINGAPORE",                        ISO2: "SG",   ISO3: "SGP",   IANA: ".sg",   UN: "SGP",    IOC: "SIN",  ISO:  702, ITU: "65");
		static public CountryCodes SintMaarten { get; } =                 new (Name: "SINT MAARTEN",                     ISO2: "SX",   ISO3: "SXM",   IANA: ".sx",   UN: "",       IOC: "",     ISO:  534, ITU: "599");
		static public CountryCodes Slovakia { get; } =                    new (Name: "SLOVAKIA (Slovak Republic)",       ISO2: "SK",   ISO3: "SVK",   IANA: ".sk",   UN: "SK",     IOC: "SVK",  ISO:  703, ITU: "421");
		static public CountryCodes Slovenia { get; } =                    new (Name: "SLOVENIA",                         ISO2: "SI",   ISO3: "SVN",   IANA: ".si",   UN: "SLO",    IOC: "SLO",  ISO:  705, ITU: "386");
		static public CountryCodes SolomonIslands { get; } =              new (Name: "SOLOMON ISLANDS",                  ISO2: "SB",   ISO3: "SLB",   IANA: ".sb",   UN: "",       IOC: "SOL",  ISO:   90, ITU: "677");
		static public CountryCodes Somalia { get; } =                     new (Name: "SOMALIA",                          ISO2: "SO",   ISO3: "SOM",   IANA: ".so",   UN: "SO",     IOC: "SOM",  ISO:  706, ITU: "252");
		static public CountryCodes SouthAfrica { get; } =                 new (Name: "SOUTH AFRICA (Zuid Afrika)",       ISO2: "ZA",   ISO3: "ZAF",   IANA: ".za",   UN: "ZA",     IOC: "RSA",  ISO:  710, ITU: "27");
		static public CountryCodes SouthGeorgiaAndTheSouthSandwichIslands { get; } = new (Name: "SOUTH GEORGIA AND THE SOUTH SANDWICH ISLANDS", ISO2: "GS", ISO3: "SGS", IANA: ".gs", UN: "", IOC: "", ISO:  239, ITU: "");
		static public CountryCodes SouthSudan { get; } =                  new (Name: "SOUTH SUDAN",                      ISO2: "SS",   ISO3: "SSD",   IANA: ".ss",   UN: "",       IOC: "",     ISO:    0, ITU: "");
		/// <summary>
		/// Only Name and IANA are set; ISO is 0.
		/// </summary>
		static public CountryCodes SovietUnion { get; } =                 new (Name: "SOVIET UNION (Internet code still used)", ISO2: "",ISO3: "",      IANA: ".su",   UN: "",       IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes Spain { get; } =                       new (Name: "SPAIN (España)",                   ISO2: "ES",   ISO3: "ESP",   IANA: ".es",   UN: "E",      IOC: "ESP",  ISO:  724, ITU: "34");
		static public CountryCodes SriLanka { get; } =                    new (Name: "SRI LANKA (formerly Ceylon)",      ISO2: "LK",   ISO3: "LKA",   IANA: ".lk",   UN: "CL",     IOC: "SRI",  ISO:  144, ITU: "94");
		static public CountryCodes Sudan { get; } =                       new (Name: "SUDAN",                            ISO2: "SD",   ISO3: "SDN",   IANA: ".sd",   UN: "SUD",    IOC: "SUD",  ISO:  736, ITU: "249");
		static public CountryCodes Suriname { get; } =                    new (Name: "SURINAME",                         ISO2: "SR",   ISO3: "SUR",   IANA: ".sr",   UN: "SME",    IOC: "SUR",  ISO:  740, ITU: "597");
		static public CountryCodes SvalbardAndJanMayen { get; } =         new (Name: "SVALBARD AND JAN MAYEN",           ISO2: "SJ",   ISO3: "SJM",   IANA: ".sj",   UN: "",       IOC: "",     ISO:  744, ITU: "");
		/// <summary>
		/// UN "SD" is the same text as Sudan's ISO2 "SD", another cross-column collision.
		/// </summary>
		static public CountryCodes Swaziland { get; } =                   new (Name: "SWAZILAND",                        ISO2: "SZ",   ISO3: "SWZ",   IANA: ".sz",   UN: "SD",     IOC: "SWZ",  ISO:  748, ITU: "268");
		static public CountryCodes Sweden { get; } =                      new (Name: "SWEDEN",                           ISO2: "SE",   ISO3: "SWE",   IANA: ".se",   UN: "S",      IOC: "SWE",  ISO:  752, ITU: "46");
		static public CountryCodes SyrianArabRepublic { get; } =          new (Name: "SYRIAN ARAB REPUBLIC",             ISO2: "SY",   ISO3: "SYR",   IANA: ".sy",   UN: "SYR",    IOC: "SYR",  ISO:  760, ITU: "963");
		/// <summary>
		/// The Name value itself contains double-quote characters from the escaped literal, and
		/// they pass through into any text built from the "Name" key.
		/// </summary>
		static public CountryCodes Taiwan { get; } =                      new (Name: "TAIWAN(\"Chinese Taipei\" for IOC)", ISO2: "TW", ISO3: "TWN", IANA: ".tw", UN: "",       IOC: "TPE",  ISO:  158, ITU: "886");
		static public CountryCodes Tajikistan { get; } =                  new (Name: "TAJIKISTAN",                       ISO2: "TJ",   ISO3: "TJK",   IANA: ".tj",   UN: "TJ",     IOC: "TJK",  ISO:  762, ITU: "992");
		/// <summary>
		/// Only Name and UN are set, so the "kfz" and "zeichen" aliases are the only non-empty keys
		/// besides "Name" and "ISO" (which holds "0").
		/// </summary>
		static public CountryCodes Tanganyika { get; } =                  new (Name: "TANGANYIKA",                       ISO2: "",     ISO3: "",      IANA: "",      UN: "EAT",    IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes Tanzania { get; } =                    new (Name: "TANZANIA",                         ISO2: "TZ",   ISO3: "TZA",   IANA: ".tz",   UN: "",       IOC: "TAN",  ISO:  834, ITU: "255");
		static public CountryCodes Thailand { get; } =                    new (Name: "THAILAND",                         ISO2: "TH",   ISO3: "THA",   IANA: ".th",   UN: "T",      IOC: "THA",  ISO:  764, ITU: "66");
		static public CountryCodes TimorLeste { get; } =                  new (Name: "TIMOR-LESTE (formerly East Timor)",ISO2: "TL",   ISO3: "TLS",   IANA: ".tl",   UN: "",       IOC: "TLS",  ISO:  626, ITU: "670");
		static public CountryCodes Togo { get; } =                        new (Name: "TOGO",                             ISO2: "TG",   ISO3: "TGO",   IANA: ".tg",   UN: "TG",     IOC: "TOG",  ISO:  768, ITU: "228");
		static public CountryCodes Tokelau { get; } =                     new (Name: "TOKELAU",                          ISO2: "TK",   ISO3: "TKL",   IANA: ".tk",   UN: "",       IOC: "",     ISO:  772, ITU: "690");
		static public CountryCodes Tonga { get; } =                       new (Name: "TONGA",                            ISO2: "TO",   ISO3: "TON",   IANA: ".to",   UN: "",       IOC: "TGA",  ISO:  776, ITU: "676");
		static public CountryCodes TrinidadAndTobago { get; } =           new (Name: "TRINIDAD AND TOBAGO",              ISO2: "TT",   ISO3: "TTO",   IANA: ".tt",   UN: "TT",     IOC: "TRI",  ISO:  780, ITU: "1-868");
		static public CountryCodes Tunisia { get; } =                     new (Name: "TUNISIA",                          ISO2: "TN",   ISO3: "TUN",   IANA: ".tn",   UN: "TN",     IOC: "TUN",  ISO:  788, ITU: "216");
		static public CountryCodes Turkey { get; } =                      new (Name: "TURKEY",                           ISO2: "TR",   ISO3: "TUR",   IANA: ".tr",   UN: "TR",     IOC: "TUR",  ISO:  792, ITU: "90");
		static public CountryCodes Turkmenistan { get; } =                new (Name: "TURKMENISTAN",                     ISO2: "TM",   ISO3: "TKM",   IANA: ".tm",   UN: "TM",     IOC: "TKM",  ISO:  795, ITU: "993");
		static public CountryCodes TurksAndCaicosIslands { get; } =       new (Name: "TURKS AND CAICOS ISLANDS",         ISO2: "TC",   ISO3: "TCA",   IANA: ".tc",   UN: "",       IOC: "",     ISO:  796, ITU: "1-649");
		static public CountryCodes Tuvalu { get; } =                      new (Name: "TUVALU",                           ISO2: "TV",   ISO3: "TUV",   IANA: ".tv",   UN: "",       IOC: "TUV",  ISO:  798, ITU: "688");
		static public CountryCodes Uganda { get; } =                      new (Name: "UGANDA",                           ISO2: "UG",   ISO3: "UGA",   IANA: ".ug",   UN: "EAU",    IOC: "UGA",  ISO:  800, ITU: "256");
		static public CountryCodes Ukraine { get; } =                     new (Name: "UKRAINE",                          ISO2: "UA",   ISO3: "UKR",   IANA: ".ua",   UN: "UA",     IOC: "UKR",  ISO:  804, ITU: "380");
		static public CountryCodes UnitedArabEmirates { get; } =          new (Name: "UNITED ARAB EMIRATES",             ISO2: "AE",   ISO3: "ARE",   IANA: ".ae",   UN: "",       IOC: "UAE",  ISO:  784, ITU: "971");
		/// <summary>
		/// Compare GreatBritain: identical except for Name and an empty UN, so the two are unequal
		/// and hash differently in practice.
		/// </summary>
		static public CountryCodes UnitedKingdom { get; } =               new (Name: "UNITED KINGDOM",                   ISO2: "GB",   ISO3: "GBR",   IANA: ".uk",   UN: "",       IOC: "GBR",  ISO:  826, ITU: "44");
		/// <summary>
		/// ITU "1" is shared with Canada and PuertoRico.
		/// </summary>
		static public CountryCodes UnitedStates { get; } =                new (Name: "UNITED STATES",                    ISO2: "US",   ISO3: "USA",   IANA: ".us",   UN: "USA",    IOC: "USA",  ISO:  840, ITU: "1");
		static public CountryCodes UnitedStatesMinorOutlyingIslands { get; } = new(Name: "UNITED STATES MINOR OUTLYING ISLANDS", ISO2: "UM", ISO3: "UMI", IANA: ".um", UN: "", IOC: "", ISO: 581, ITU: "");
		/// <summary>
		/// UN "ROU" equals Romania's ISO3 and IOC values.
		/// </summary>
		static public CountryCodes Uruguay { get; } =                     new (Name: "URUGUAY",                          ISO2: "UY",   ISO3: "URY",   IANA: ".uy",   UN: "ROU",    IOC: "URU",  ISO:  858, ITU: "598");
		static public CountryCodes Uzbekistan { get; } =                  new (Name: "UZBEKISTAN",                       ISO2: "UZ",   ISO3: "UZB",   IANA: ".uz",   UN: "UZ",     IOC: "UZB",  ISO:  860, ITU: "998");
		static public CountryCodes Vanuatu { get; } =                     new (Name: "VANUATU",                          ISO2: "VU",   ISO3: "VUT",   IANA: ".vu",   UN: "",       IOC: "VAN",  ISO:  548, ITU: "678");
		static public CountryCodes VaticanCity { get; } =                 new (Name: "VATICAN CITY (Holy See)",          ISO2: "VA",   ISO3: "VAT",   IANA: ".va",   UN: "V",      IOC: "VAT",  ISO:  336, ITU: "379");
		static public CountryCodes Venezuela { get; } =                   new (Name: "VENEZUELA",                        ISO2: "VE",   ISO3: "VEN",   IANA: ".ve",   UN: "YV",     IOC: "VEN",  ISO:  862, ITU: "58");
		static public CountryCodes VietNam { get; } =                     new (Name: "VIET NAM",                         ISO2: "VN",   ISO3: "VNM",   IANA: ".vn",   UN: "VN",     IOC: "VIE",  ISO:  704, ITU: "84");
		static public CountryCodes VirginIslandsBritish { get; } =        new (Name: "VIRGIN ISLANDS, BRITISH",          ISO2: "VG",   ISO3: "VGB",   IANA: ".vg",   UN: "BVI",    IOC: "IVB",  ISO:   92, ITU: "1-284");
		static public CountryCodes VirginIslandsUS { get; } =             new (Name: "VIRGIN ISLANDS, U.S.",             ISO2: "VI",   ISO3: "VIR",   IANA: ".vi",   UN: "",       IOC: "ISV",  ISO:  850, ITU: "1-340");
		/// <summary>
		/// Listed in Default between VirginIslandsUS and WallisAndFutuna, matching the order of
		/// these declarations rather than alphabetical order by name.
		/// </summary>
		static public CountryCodes Yugoslavia { get; } =                  new (Name: "YUGOSLAVIA (Internet code still used)", ISO2: "", ISO3: "",     IANA: ".yu",   UN: "",       IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes WallisAndFutuna { get; } =             new (Name: "WALLIS AND FUTUNA",                ISO2: "WF",   ISO3: "WLF",   IANA: ".wf",   UN: "",       IOC: "",     ISO:  876, ITU: "681");
		static public CountryCodes WesternSahara { get; } =               new (Name: "WESTERN SAHARA (formerly Spanish Sahara)", ISO2: "EH", ISO3: "ESH", IANA: ".eh", UN: "",       IOC: "",     ISO:  732, ITU: "");
		static public CountryCodes Yemen { get; } =                       new (Name: "YEMEN (Yemen Arab Republic)",      ISO2: "YE",   ISO3: "YEM",   IANA: ".ye",   UN: "YAR",    IOC: "YEM",  ISO:  887, ITU: "967");
		static public CountryCodes Zambia { get; } =                      new (Name: "ZAMBIA (formerly Northern Rhodesia)", ISO2: "ZM", ISO3: "ZMB",  IANA: ".zm",   UN: "RNR",    IOC: "ZAM",  ISO:  894, ITU: "260");
		static public CountryCodes Zanzibar { get; } =                    new (Name: "ZANZIBAR",                         ISO2: "",     ISO3: "",      IANA: "",      UN: "EAZ",    IOC: "",     ISO:    0, ITU: "");
		static public CountryCodes Zimbabwe { get; } =                    new (Name: "ZIMBABWE",                         ISO2: "ZW",   ISO3: "ZWE",   IANA: ".zw",   UN: "ZW",     IOC: "ZIM",  ISO:  716, ITU: "263");
		/// <summary>
		/// Static property initializers run in textual order, so this list must stay below every
		/// entry it names; moving it above them would fill it with nulls. The order is fixed: the
		/// six entries from Austria to CzechRepublic come first, then the rest in the order
		/// declared here. Because ISO2, ITU, ISO and other columns repeat across entries, a search
		/// that stops at the first match depends on this order; for example, ISO2 "GB" yields
		/// GreatBritain, not UnitedKingdom. Add or Remove on the returned IImmutableList return new
		/// lists and leave Default unchanged.
		/// </summary>
		static public IImmutableList<CountryCodes> Default { get; } = ImmutableArray.Create(Austria, Germany, Switzerland, Italy, Hungary, CzechRepublic, Afghanistan, AlandIslands, Albania, Alderney, Algeria, AmericanSamoa, Andorra, Angola, Anguilla, Antarctica, AntiguaAndBarbuda, Argentina, Armenia, Aruba, AscensionIsland, Australia, Azerbaijan, Bahamas, Bahrain, Bangladesh, Barbados, Belarus, Belgium, Belize, Benin, Bermuda, Bhutan, Bolivia, Bonaire, BosniaAndHerzegovina, Botswana, BouvetIsland, Brazil, BritishIndianOceanTerritory, BruneiDarussalam, Bulgaria, BurkinaFaso, Burundi, Cambodia, Cameroon, Canada, CapeVerde, CaymanIslands, CentralAfricanRepublic, Chad, ChannelIslands, Chile, China, ChristmasIsland, CocosIslands, Colombia, Comoros, RepublicOfCongo, TheDemocraticRepublicOfTheCongo, CookIslands, CostaRica, IvoryCoast, Croatia, Cuba, Curaçao, Cyprus, Denmark, Djibouti, Dominica, DominicanRepublic, Ecuador, Egypt, ElSalvador, EquatorialGuinea, Eritrea, Estonia, Ethiopia, EuropeanUnion, FaeroeIslands, FalklandIslands, Fiji, Finland, France, FrenchGuiana, FrenchPolynesia, FrenchSouthernTerritories, Gabon, Gambia, Georgia, Ghana, Gibraltar, GreatBritain, Greece, Greenland, Grenada, Guadeloupe, Guam, Guatemala, Guernsey, Guinea, GuineaBissau, Guyana, Haiti, HeardIslandAndMcdonaldIslands, Honduras, HongKong, Iceland, India, Indonesia, InternationalOrganizations, Iran, Iraq, Ireland, IsleOfMan, Israel, Jamaica, Japan, Jersey, Jordan, Kazakhstan, Kenya, Kiribati, NorthKorea, SouthKorea, Kuwait, Kyrgyzstan, Lao, Latvia, Lebanon, Lesotho, Liberia, Libya, Liechtenstein, Lithuania, Luxembourg, Macao, Macedonia, Madagascar, Malawi, Malaysia, Maldives, Mali, Malta, MarshallIslands, Martinique, Mauritania, Mauritius, Mayotte, Mexico, Micronesia, Moldova, Monaco, Mongolia, Montenegro, Montserrat, Morocco, Mozambique, Myanmar, Namibia, Nauru, Nepal, Netherlands, NetherlandsAntilles, NewCaledonia, NewZealand, Nicaragua, Niger, Nigeria, Niue, NorfolkIsland, NorthernMarianaIslands, Norway, Oman, Pakistan, Palau, PalestinianTerritories, Panama, PapuaNewGuinea, Paraguay, Peru, Philippines, Pitcairn, Poland, Portugal, PuertoRico, Qatar, R_union, Romania, RussianFederation, Rwanda, SaintBartholemy, SaintHelena, SaintKittsAndNevis, SaintLucia, SaintMartin, SaintPierreAndMiquelon, SaintVincentAndTheGrenadines, Samoa, SanMarino, SaoTomeAndPrincipe, SaudiArabia, Senegal, Serbia, Seychelles, SierraLeone, Singapore, SintMaarten, Slovakia, Slovenia, SolomonIslands, Somalia, SouthAfrica, SouthGeorgiaAndTheSouthSandwichIslands, SouthSudan, SovietUnion, Spain, SriLanka, Sudan, Suriname, SvalbardAndJanMayen, Swaziland, Sweden, SyrianArabRepublic, Taiwan, Tajikistan, Tanganyika, Tanzania, Thailand, TimorLeste, Togo, Tokelau, Tonga, TrinidadAndTobago, Tunisia, Turkey, Turkmenistan, TurksAndCaicosIslands, Tuvalu, Uganda, Ukraine, UnitedArabEmirates, UnitedKingdom, UnitedStates, UnitedStatesMinorOutlyingIslands, Uruguay, Uzbekistan, Vanuatu, VaticanCity, Venezuela, VietNam, VirginIslandsBritish, VirginIslandsUS, Yugoslavia, WallisAndFutuna, WesternSahara, Yemen, Zambia, Zanzibar, Zimbabwe);

		/// <summary>
		/// The first call runs the factory in mValuesDictionary and later calls return the same
		/// dictionary instance. Lazy&lt;T&gt; built from a factory alone uses
		/// ExecutionAndPublication mode, so concurrent first calls still build the table once.
		/// </summary>
		public ImmutableDictionary<string, string> GetValuesDictionary() => mValuesDictionary.Value;

		/// <summary>
		/// Copies the field values. The lookup table of the copy is built from its own values on
		/// first use.
		/// </summary>
		protected CountryCodes(CountryCodes original)
		{
			// Copies the eight values. This constructor runs for every `with` expression, and the
			// new values from the `with` initializer are assigned only after it returns.
			Name = original.Name;
			ISO2 = original.ISO2;
			ISO3 = original.ISO3;
			IANA = original.IANA;
			UN = original.UN;
			IOC = original.IOC;
			ISO = original.ISO;
			ITU = original.ITU;
			// The lambda reads the properties through this at first use, after any `with`
			// assignments, so Austria with { ISO2 = "XX" } maps "ISO2" and "code" to "XX". It
			// builds a temporary instance through the primary constructor to reuse that table
			// layout. If this assignment were left out, the compiler-generated copy constructor
			// would copy the original's Lazy and the copy would keep reporting the original's
			// values.
			mValuesDictionary = new(() => new CountryCodes(Name, ISO2, ISO3, IANA, UN, IOC, ISO, ITU).GetValuesDictionary());
		}

		/// <summary>
		/// Two entries are equal when all their field values are equal.
		/// </summary>
		public virtual bool Equals(CountryCodes? other) => other is not null && EqualityContract == other.EqualityContract
			&& Name == other.Name && ISO2 == other.ISO2 && ISO3 == other.ISO3 && IANA == other.IANA
			&& UN == other.UN && IOC == other.IOC && ISO == other.ISO && ITU == other.ITU;

		/// <summary>
		/// Hashes the same eight values that Equals compares, so equal entries get equal hashes.
		/// Both leave out mValuesDictionary; the compiler-generated members would include that
		/// field, and since each instance owns its own Lazy, two entries with identical values
		/// would then compare unequal.
		/// </summary>
		public override int GetHashCode() => (Name, ISO2, ISO3, IANA, UN, IOC, ISO, ITU).GetHashCode();

		/// <summary>
		/// Returns the column named by type with the same formatting as the lookup table:
		/// GetValue(CountryCodeType.ISO) on Germany gives "276" whatever the current culture. The
		/// aliases "code", "kfz" and "zeichen" are not reachable here. A value outside the named
		/// members, such as an integer cast to CountryCodeType, falls to the default arm and yields
		/// "".
		/// </summary>
		public string GetValue(CountryCodeType type) => type switch
		{
			CountryCodeType.Name =>    Name,
			CountryCodeType.ISO2 =>    ISO2,
			CountryCodeType.ISO3 =>    ISO3,
			CountryCodeType.IANA =>    IANA,
			CountryCodeType.UN =>      UN,
			CountryCodeType.IOC =>     IOC,
			CountryCodeType.ISO =>     ISO.ToString(CultureInfo.InvariantCulture),
			CountryCodeType.ITU =>     ITU,
			_ =>                       string.Empty
		};

		/// <summary>
		/// Each line is expected to hold eight tab-separated fields in constructor order: Name,
		/// ISO2, ISO3, IANA, UN, IOC, ISO, ITU. The result keeps file order and keeps duplicates;
		/// it does not merge with Default or replace it.
		/// </summary>
		public static IImmutableList<CountryCodes> LoadFromFile(string filename)
		{
			// The builder collects entries in file order; ToImmutable at the end freezes them into
			// one array.
			var builder = ImmutableArray.CreateBuilder<CountryCodes>();
			// The whole file is read at once with ReadAllLines, which detects UTF-8 by default and
			// strips line endings. A missing or unreadable file throws and no partial list is
			// returned. An empty file yields an empty list.
			foreach (var line in File.ReadAllLines(filename))
			{
				// Fields are not trimmed, so " AT" keeps its leading space and will not match "AT"
				// in later comparisons.
				var columns = line.Split('\t');
				// Lines with any other field count are skipped without error; this covers blank
				// lines and a line with a trailing tab, which splits into nine fields. A header
				// line with exactly eight fields is not skipped and becomes an entry whose ISO is
				// 0.
				if (columns.Length == 8)
				{
					// TryParse uses the current culture and accepts surrounding whitespace and a
					// sign, so " 40 " becomes 40. An empty or non-numeric field leaves iso at 0,
					// the same value the static table uses for entries without a number.
					if (!int.TryParse(columns[6], out var iso))
						iso = 0;
					// Example: the line "AUSTRIA\tAT\tAUT\t.at\tA\tAUT\t40\t43" produces an entry
					// equal to the static Austria, because Equals compares only the eight values.
					builder.Add(new CountryCodes(columns[0], columns[1], columns[2], columns[3], columns[4], columns[5], iso, columns[7]));
				}
			}
			// The returned list is independent of the file; reloading after the file changes gives
			// a new list and leaves earlier ones as they were.
			return builder.ToImmutable();
		}

		/// <summary>
		/// Hands the format string, this entry's lookup table and Prefix to
		/// RegexUtils.ReplaceFmppPlaceholders and returns its result unchanged. The placeholder
		/// names that can resolve are the eleven keys of the lookup table. Both overloads are
		/// virtual so a derived record can change formatting; neither replaces the record's
		/// parameterless ToString.
		/// </summary>
		public virtual string ToString(string fmt, string Prefix) => RegexUtils.ReplaceFmppPlaceholders(fmt, GetValuesDictionary(), Prefix);

		/// <summary>
		/// Same as the two-argument overload with string.Empty as the prefix.
		/// </summary>
		public virtual string ToString(string fmt) => RegexUtils.ReplaceFmppPlaceholders(fmt, GetValuesDictionary(), string.Empty);
	}
}
