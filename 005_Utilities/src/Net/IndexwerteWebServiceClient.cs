using LumenWorks.Framework.IO.Csv;
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Utilities.Settings;
using Utilities.Strings;

namespace Utilities.Net
{
    /// <summary>
    /// Utility-Klasse, um Indexwerte herunterzuladen
    /// </summary>
    public class IndexwerteWebServiceClient
    {        
        /// <summary>
        /// Proxy (sofern verwendet wird)
        /// </summary>
        public string ProxyName { get; set; }
        /// <summary>
        /// der Download-Link für den KHI
        /// </summary>
        public Uri DownloadUrlKHI { get; protected set; }
        /// <summary>
        /// der Download-Link für den LHI38
        /// </summary>
        public Uri DownloadUrlLHI38 { get; protected set; }
        /// <summary>
        /// der Download-Link für den LHI45
        /// </summary>
        public Uri DownloadUrlLHI45 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI I
        /// </summary>
        public Uri DownloadUrlVPI_I { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI II
        /// </summary>
        public Uri DownloadUrlVPI_II { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 66
        /// </summary>
        public Uri DownloadUrlVPI66 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 76
        /// </summary>
        public Uri DownloadUrlVPI76 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 86
        /// </summary>
        public Uri DownloadUrlVPI86 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 96
        /// </summary>
        public Uri DownloadUrlVPI96 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 00
        /// </summary>
        public Uri DownloadUrlVPI00 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 05
        /// </summary>
        public Uri DownloadUrlVPI05 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 10
        /// </summary>
        public Uri DownloadUrlVPI10 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 15
        /// </summary>
        public Uri DownloadUrlVPI15 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 20
        /// </summary>
        public Uri DownloadUrlVPI20 { get; protected set; }
        /// <summary>
        /// der Download-Link für den VPI 25
        /// </summary>
        public Uri DownloadUrlVPI25 { get; protected set; }
        /// <summary>
        /// das Feld in den Downloads mit dem Monat
        /// </summary>
        public string DownloadColumnMonat { get; protected set; }
        /// <summary>
        /// das Feld in den Downloads mit der Typbeschreibung
        /// </summary>
        public IEnumerable<string> DownloadColumnArtRegexes { get; protected set; }
        /// <summary>
        /// das Feld in den Downloads mit dem Wert
        /// </summary>
        public string DownloadColumnWert { get; protected set; }
        /// <summary>
        /// RE-Filter(!) für DownloadColumnMonat
        /// </summary>
        public string DownloadColumnMonatRegex { get; protected set; }
        /// <summary>
        /// RE-Filter(!) für DownloadColumnMonat (monatlicher Durchschnitt im Jahr)
        /// </summary>
        public string DownloadColumnMonatRegexYearlyAverage { get; init; }
        /// <summary>
        /// die Bezeichnungen für den VPI, wie sie im Feld für die Typbezeichnung vorkommen
        /// </summary>
        public IEnumerable<string> DownloadColumnArtFilters { get; protected set; }
        /// <summary>
        /// der Download-Link für die Codes-Liste
        /// </summary>
        public IEnumerable<Uri> DownloadCodesUrls { get; protected set; }
        /// <summary>
        /// das Feld in den Codes-Listen mit dem Code
        /// </summary>
        public string DownloadCodesColumnCode { get; protected set; }
        /// <summary>
        /// das Feld in den Codes-Listen mit dem Namen
        /// </summary>
        public string DownloadCodesColumnName { get; protected set; }
        /// <summary>
        /// die Einstellungen, aus denen die Konfiguration geladen wird
        /// </summary>
        public ISettings Settings { get; protected set; }

        /// <summary>
        /// Konstruktor;
        /// </summary>
        /// <param name="settings">der Wert für <see cref="Settings"/>; vorbelegt mit <see cref="Parameters.Instance.Settings"/></param>
        public IndexwerteWebServiceClient(ISettings settings = null)
        {
            // Without explicit settings the global parameter store is used, so every key below may
            // still be overridden from the shared configuration.
            Settings = settings ?? Parameters.Instance.Settings;
            // This value becomes the suffix of the proxy section that ProxyWrapper looks up, for
            // example "Proxy statistik.gv.at", with the plain "Proxy" section as fallback.
            ProxyName = GetValue(Settings, "VpiDld.ProxyName", "statistik.gv.at");
            DownloadUrlKHI = new Uri(GetValue(Settings, "VpiDld.UrlKHI", "https://data.statistik.gv.at/data/OGD_vpikhpi_VPI_KHPI_1.csv"));
            DownloadUrlLHI38 = new Uri(GetValue(Settings, "VpiDld.UrlLHI38", "https://data.statistik.gv.at/data/OGD_vpilhki38_VPI_LHKI38_1.csv"));
            DownloadUrlLHI45 = new Uri(GetValue(Settings, "VpiDld.UrlLHI45", "https://data.statistik.gv.at/data/OGD_vpilhki45_VPI_LHKI45_1.csv"));
            DownloadUrlVPI_I = new Uri(GetValue(Settings, "VpiDld.UrlVPI_I", "https://data.statistik.gv.at/data/OGD_vpi58_VPI_1958_i_1.csv"));
            DownloadUrlVPI_II = new Uri(GetValue(Settings, "VpiDld.UrlVPI_II", "https://data.statistik.gv.at/data/OGD_vpi58ii_VPI_1958_ii_1.csv"));
            DownloadUrlVPI66 = new Uri(GetValue(Settings, "VpiDld.UrlVPI66", "https://data.statistik.gv.at/data/OGD_vpi66_VPI_1966_1.csv"));
            DownloadUrlVPI76 = new Uri(GetValue(Settings, "VpiDld.UrlVPI76", "https://data.statistik.gv.at/data/OGD_vpi76_VPI_1976_1.csv"));
            DownloadUrlVPI86 = new Uri(GetValue(Settings, "VpiDld.UrlVPI86", "https://data.statistik.gv.at/data/OGD_vpi86_VPI_1986_1.csv"));
            DownloadUrlVPI96 = new Uri(GetValue(Settings, "VpiDld.UrlVPI96", "https://data.statistik.gv.at/data/OGD_vpi96_VPI_1996_1.csv"));
            DownloadUrlVPI00 = new Uri(GetValue(Settings, "VpiDld.UrlVPI00", "https://data.statistik.gv.at/data/OGD_vpi00_VPI_2000_1.csv"));
            DownloadUrlVPI05 = new Uri(GetValue(Settings, "VpiDld.UrlVPI05", "https://data.statistik.gv.at/data/OGD_vpi05c18_VPI_2005COICOP18_1.csv"));
            DownloadUrlVPI10 = new Uri(GetValue(Settings, "VpiDld.UrlVPI10", "https://data.statistik.gv.at/data/OGD_vpi10c18_VPI_2010COICOP18_1.csv"));
            DownloadUrlVPI15 = new Uri(GetValue(Settings, "VpiDld.UrlVPI15", "https://data.statistik.gv.at/data/OGD_vpi15c18_VPI_2015COICOP18_1.csv"));
            DownloadUrlVPI20 = new Uri(GetValue(Settings, "VpiDld.UrlVPI20", "https://data.statistik.gv.at/data/OGD_vpi20c18_VPI_2020COICOP18_1.csv"));
            DownloadUrlVPI25 = new Uri(GetValue(Settings, "VpiDld.UrlVPI25", "https://data.statistik.gv.at/data/OGD_vpi25c18_VPI_2025COICOP18_1.csv"));
            DownloadColumnMonat = GetValue(Settings, "VpiDld.ColumnMonat", "C-VPIZR-0");
            // Both patterns read the same key "VpiDld.ColumnArt", so a configured value replaces
            // both entries with the same pattern. Only the built-in defaults differ: the first
            // matches the COICOP header names, the second the older VPI header names.
            DownloadColumnArtRegexes = new[] {
                GetValue(Settings, "VpiDld.ColumnArt", "C-VPICOICOP(\\d+)_(\\d+)(.*)-0"),
                GetValue(Settings, "VpiDld.ColumnArt", "C-VPI(\\d+)(.*)-0"),
            };
            DownloadColumnWert = GetValue(Settings, "VpiDld.ColumnWert", "F-VPIMZBM");
            // The pattern is not anchored and needs six digits after "VPIZR-". For example
            // "VPIZR-202301" yields year 2023 and month 1.
            DownloadColumnMonatRegex = GetValue(Settings, "VpiDld.ColumnMonatRegex", "VPIZR-(\\d\\d\\d\\d)(\\d\\d)");
            // This pattern is not anchored either, so it also matches monthly codes.
            // "VPIZR-202301" would match here as year 2023, which is why monthly parsing must
            // always be tried first.
            DownloadColumnMonatRegexYearlyAverage = GetValue(Settings, "VpiDld.ColumnMonatRegexYearlyAverage", "VPIZR-(\\d\\d\\d\\d)");
            // Both filters read the same key, so a configured value replaces both. A row is kept
            // only if its type field equals one of these strings exactly.
            DownloadColumnArtFilters = new[] { GetValue(Settings, "VpiDld.ColumnArtFilter", "VPICOICOP18-0"), GetValue(Settings, "VpiDld.ColumnArtFilter", "VPI-0") };
            // Both URLs read the same key "VpiDld.CodesUrl", so a configured value makes both
            // entries point to one file. The order matters: DownloadCodes keeps the first
            // description it sees for a period, so the 2020+ list takes precedence over the
            // 2010-2019 list.
            DownloadCodesUrls = new[]{
                new Uri(GetValue(Settings, "VpiDld.CodesUrl", "https://data.statistik.gv.at/data/OGD_vpi20c18_VPI_2020COICOP18_1_C-VPIZR-0.csv")),   // Codes 2020+
                new Uri(GetValue(Settings, "VpiDld.CodesUrl", "https://data.statistik.gv.at/data/OGD_vpi10_VPI_2010_1_C-VPIZR-0.csv"))                 // Codes 2010-2019
            };

            DownloadCodesColumnCode = GetValue(Settings, "VpiDld.CodesColumnCode", "code");
            DownloadCodesColumnName = GetValue(Settings, "VpiDld.CodesColumnName", "name");
        }

        protected static string GetValue(ISettings settings, string key, string defaultValue)
        {
            if (settings == null)
                return defaultValue;

            var result = default(string);
            // Every key is read from section "Contind". If GetString reports failure, the default
            // is used, so a missing key never yields null here.
            return settings.GetString("Contind", key, out result, defaultValue) ? result : defaultValue;
        }
        #region Downloads
#pragma warning disable S1075
        /// <summary>
        /// lädt die KHI-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteKHI() => DownloadIndexwerte(DownloadUrlKHI);
        /// <summary>
        /// lädt die LHI-38-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteLHI38() => DownloadIndexwerte(DownloadUrlLHI38);
        /// <summary>
        /// lädt die LHI-45-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteLHI45() => DownloadIndexwerte(DownloadUrlLHI45);
        /// <summary>
        /// lädt die VPI (I)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI_I() => DownloadIndexwerte(DownloadUrlVPI_I);
        /// <summary>
        /// lädt die VPI (II)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI_II() => DownloadIndexwerte(DownloadUrlVPI_II);
        /// <summary>
        /// lädt die VPI (66)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI66() => DownloadIndexwerte(DownloadUrlVPI66);
        /// <summary>
        /// lädt die VPI (76)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI76() => DownloadIndexwerte(DownloadUrlVPI76);
        /// <summary>
        /// lädt die VPI (86)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI86() => DownloadIndexwerte(DownloadUrlVPI86);
        /// <summary>
        /// lädt die VPI (96)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI96() => DownloadIndexwerte(DownloadUrlVPI96);
        /// <summary>
        /// lädt die VPI (00)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI00() => DownloadIndexwerte(DownloadUrlVPI00);
        /// <summary>
        /// lädt die VPI (05)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI05() => DownloadIndexwerte(DownloadUrlVPI05);
        /// <summary>
        /// lädt die VPI (10)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI10() => DownloadIndexwerte(DownloadUrlVPI10);
        /// <summary>
        /// lädt die VPI (15)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI15() => DownloadIndexwerte(DownloadUrlVPI15);
        /// <summary>
        /// lädt die VPI (20)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI20() => DownloadIndexwerte(DownloadUrlVPI20);
        /// <summary>
        /// lädt die VPI (25)-Zeitreihe aus dem Internet
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, decimal> DownloadIndexwerteVPI25() => DownloadIndexwerte(DownloadUrlVPI25);
#pragma warning restore S1075
        /// <summary>
        /// lädt eine Zeitreihe aus dem Internet
        /// </summary>
        /// <param name="downloadUrl"></param>
        /// <param name="settings">ein Schlüssel-Wert-Store für Konfigurationseinstellungen</param>
        /// <returns></returns>
#pragma warning disable S4423
        public Dictionary<YearMonth, decimal> DownloadIndexwerte(Uri downloadUrl, ISettings settings = null)
#pragma warning restore S4423
        {
            if (downloadUrl == null)
                throw new ArgumentNullException(nameof(downloadUrl));
            var ci = new CultureInfo("de-AT");
            // These ServicePointManager settings are process-wide. They change every later HTTP
            // connection in the application, not only this download, and limit them to TLS 1.2.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            using (var wc = new WebClient())
            {
                // The wrapper is created for its side effect: its constructor assigns the
                // configured proxy to wc. When no proxy is configured, wc keeps its default proxy.
                var pw = new ProxyWrapper(wc, ProxyName, Settings);
                try
                {
                    // The whole file is loaded into memory before parsing. StreamReader with false
                    // disables byte-order-mark detection, so the text is read as UTF-8. The fields
                    // are separated by semicolons, and the first row holds the headers.
                    using (var reader = new CsvReader(new StreamReader(new MemoryStream(wc.DownloadData(downloadUrl)), false), true, ';'))
                    {
                        var fh = reader.GetFieldHeaders();
                        // Column lookups are exact and case-sensitive. FindIndex returns -1 when a
                        // header is absent.
                        var iMonat = Array.FindIndex(fh, s => s == DownloadColumnMonat);
                        var iArt = Array.FindIndex(fh, s => DownloadColumnArtRegexes.Any(regex => System.Text.RegularExpressions.Regex.IsMatch(s, regex)));
                        var iWert = Array.FindIndex(fh, s => s == DownloadColumnWert);
                        // A missing column is only logged. The first reader[-1] access then
                        // throws, and the catch below turns that into a null result.
                        if (iMonat < 0 || iArt < 0 || iWert < 0)
                            log.Error("Spalte für Monat, Art und/oder Wert nicht gefunden");
                        var result = new Dictionary<YearMonth, decimal>();
                        while (reader.ReadNextRecord())
                        {
                            // Monthly parsing comes first because the yearly pattern also matches
                            // monthly codes. With the reverse order "VPIZR-202301" would be stored
                            // as year 2023, month 0. A yearly code such as "VPIZR-2023" fails the
                            // six-digit monthly pattern and falls through to the yearly parse.
                            if (ParseMonthlyValue(reader[iArt], reader[iMonat], reader[iWert], ci, out KeyValuePair<YearMonth, decimal> parsedValue)
                                || ParseYearlyAverage(reader[iArt], reader[iMonat], reader[iWert], ci, out parsedValue))
                            {
                                // Add throws on a duplicate period, and the catch then discards
                                // the whole series and returns null.
                                result.Add(parsedValue.Key, parsedValue.Value);
                            }
                        }
                        return result;
                    }
                }
                catch (Exception e)
                {
                    log.Error(e.Message, e);
                    // Callers get null for every failure, including network errors, TLS errors,
                    // missing columns and duplicate periods, so they must check for null. The
                    // details are only in the log.
                    return null;
                }
            }
        }

        #endregion

        #region Codes

        /// <summary>
        /// Parses a yearly-average row. Month 0 in the key marks the average, so a year's average
        /// never collides with a real month 1-12.
        /// </summary>
        internal bool ParseYearlyAverage(string sArt, string sMonth, string sWert, CultureInfo ciAustria, out KeyValuePair<YearMonth, decimal> parsedValue)
        {
            parsedValue = new KeyValuePair<YearMonth, decimal>(YearMonth.MinValue, 0);
            var m1 = System.Text.RegularExpressions.Regex.Match(sMonth, DownloadColumnMonatRegexYearlyAverage);
            // The type field must equal one of DownloadColumnArtFilters exactly, using ordinal,
            // case-sensitive comparison. Rows for other index components are skipped.
            if (m1 != null && m1.Success && DownloadColumnArtFilters.Any(art => string.Equals(art, sArt)))
            {
                // Group 1 of the yearly pattern must be the year. A configured pattern without a
                // capture group yields an empty string here, and the row is rejected.
                if (!int.TryParse(m1.Groups[1].Value, NumberStyles.Integer, ciAustria, out var iJahr)) return false;
                // The value is parsed with de-AT conventions: comma as the decimal separator and
                // group separators allowed. For example "1.234,5" becomes 1234.5. A blank or
                // unparsable value rejects the row instead of storing 0.
                if (!decimal.TryParse(sWert, NumberStyles.Number, ciAustria, out var dWert)) return false;
                parsedValue = new KeyValuePair<YearMonth, decimal>(new YearMonth(iJahr, 0), dWert);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Parses a monthly row. Group 1 must be the year and group 2 the month, as in
        /// "VPIZR-202301", which gives 2023 and 1. The month is not range-checked here.
        /// </summary>
        internal bool ParseMonthlyValue(string sArt, string sMonth, string sWert, CultureInfo ciAustria, out KeyValuePair<YearMonth, decimal> parsedValue)
        {
            parsedValue = new KeyValuePair<YearMonth, decimal>(YearMonth.MinValue, 0);
            var m = System.Text.RegularExpressions.Regex.Match(sMonth, DownloadColumnMonatRegex);
            if (m != null && m.Success && DownloadColumnArtFilters.Any(art => string.Equals(art, sArt)))
            {
                if (!int.TryParse(m.Groups[1].Value, NumberStyles.Integer, ciAustria, out var iJahr)) return false;
                if (!int.TryParse(m.Groups[2].Value, NumberStyles.Integer, ciAustria, out var iMonat)) return false;
                if (!decimal.TryParse(sWert, NumberStyles.Number, ciAustria, out var dWert)) return false;
                parsedValue = new KeyValuePair<YearMonth, decimal>(new YearMonth(iJahr, iMonat), dWert);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// ruft die Beschreibungen des Verbraucherpreisindex aus dem Internet ab
        /// </summary>
        /// <returns></returns>
        public Dictionary<YearMonth, KeyValuePair<string, bool>> DownloadCodes()
        {
            // Builds one dictionary from all code lists. A period appearing in several lists keeps
            // the entry from the earliest list in DownloadCodesUrls.
            var result = new Dictionary<YearMonth, KeyValuePair<string, bool>>();
            foreach (var downloadUrl in DownloadCodesUrls)
            {
                // Unlike DownloadIndexwerte, this method catches nothing, so download and parse
                // exceptions propagate to the caller.
                using (var wc = new WebClient())
                {
                    var pw = new ProxyWrapper(wc, ProxyName, Settings);
                    using (var ms = new MemoryStream(wc.DownloadData(downloadUrl)))
                    using (TextReader tr = new StreamReader(ms, false))
                    using (var reader = new CsvReader(tr, true, ';'))
                    {
                        var fh = reader.GetFieldHeaders();
                        var iCode = Array.FindIndex(fh, s => s == DownloadCodesColumnCode);
                        // A missing column in any list returns null for the whole call and
                        // discards entries already collected from earlier lists.
                        if (iCode < 0)
                        {
                            log.Error("Konnte die Spalte mit dem Code nicht finden");
                            return null;
                        }
                        var iName = Array.FindIndex(fh, s => s == DownloadCodesColumnName);
                        if (iName < 0)
                        {
                            log.Error("Konnte die Spalte mit dem Namen nicht finden");
                            return null;
                        }

                        while (reader.ReadNextRecord())
                        {
                            // Monthly codes are tried before yearly ones for the same reason as in
                            // DownloadIndexwerte, since the yearly pattern also matches monthly
                            // codes.
                            if (
                                    ParseMonthlyCode(reader[iCode], reader[iName], out KeyValuePair<YearMonth, KeyValuePair<string, bool>> parsedValue)
                                 || ParseYearlyAverageCode(reader[iCode], reader[iName], out parsedValue)
                               )
                            {
                                // Duplicates are skipped, not replaced, so the first occurrence
                                // wins. They are written only to the trace output, not to the log.
                                if (!result.ContainsKey(parsedValue.Key))
                                    result.Add(parsedValue.Key, parsedValue.Value);
                                else
                                    System.Diagnostics.Trace.WriteLine($"skipping duplicate code {parsedValue.Key}");
                            }
                        }
                    }
                }
            }
            return result;
        }

        private bool ParseMonthlyCode(string sCode, string sName, out KeyValuePair<YearMonth, KeyValuePair<string, bool>> parsedValue)
        {
            parsedValue = new KeyValuePair<YearMonth, KeyValuePair<string, bool>>(YearMonth.MinValue, new KeyValuePair<string, bool>(string.Empty, false));
            // Codes reuse the month patterns of the value download, so the code column must use
            // the same "VPIZR-yyyymm" or "VPIZR-yyyy" form as the values' month field.
            var m = Regex.Match(sCode, DownloadColumnMonatRegex);
            if (m != null && m.Success)
            {
                // Codes are parsed with the invariant culture, while values use de-AT. Both work
                // for plain digit groups.
                if (!int.TryParse(m.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var iJahr)) return false;
                if (!int.TryParse(m.Groups[2].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var iMonat)) return false;
                var sBezeichnung = sName;
                // A period counts as preliminary when its name contains "(vorl", compared
                // case-insensitively. A null name would throw here.
                var isVorl = sBezeichnung.Contains("(vorl", StringComparison.OrdinalIgnoreCase);
                parsedValue = new KeyValuePair<YearMonth, KeyValuePair<string, bool>>(new YearMonth(iJahr, iMonat), new KeyValuePair<string, bool>(sBezeichnung, isVorl));
                return true;
            }
            else
                return false;
        }
        private bool ParseYearlyAverageCode(string sCode, string sName, out KeyValuePair<YearMonth, KeyValuePair<string, bool>> parsedValue)
        {
            parsedValue = new KeyValuePair<YearMonth, KeyValuePair<string, bool>>(YearMonth.MinValue, new KeyValuePair<string, bool>(string.Empty, false));
            var m = Regex.Match(sCode, DownloadColumnMonatRegexYearlyAverage);
            if (m != null && m.Success)
            {
                if (!int.TryParse(m.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var iJahr)) return false;
                var sBezeichnung = sName;
                var isVorl = sBezeichnung.Contains("(vorl", StringComparison.OrdinalIgnoreCase);
                // Month 0 marks the yearly average, matching the keys produced by
                // ParseYearlyAverage, so codes and values can be joined by key.
                parsedValue = new KeyValuePair<YearMonth, KeyValuePair<string, bool>>(new YearMonth(iJahr, 0), new KeyValuePair<string, bool>(sBezeichnung, isVorl));
                return true;
            }
            else
                return false;
        }

        #endregion

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }

}
