/*
 * Declares getter-only interfaces, one for each group of contract data, so code holding these
 * types can read the values but not set them. Amounts and most dates are nullable, so each can be
 * absent, while flags are plain booleans and free entries and some options are strings. Two
 * interfaces nest others: the shares carry their floor areas, and the contract parties carry an
 * object address. The reference month of the indexation uses YearMonth from Utilities.
 */
using System;
using Utilities;

namespace Cylanor
{
	/// <summary>
	/// Each rent component is a nullable decimal of its own, and several have a separate Hat flag
	/// beside them. Mietzins and Pauschalmietzins are values of their own, and nothing here derives
	/// them from the components.
	/// </summary>
	public interface IReadOnlyMietzinsZahlungUndBestandteile
	{
		string Zahlungsperiode { get; }
		decimal? Hauptmietzins { get; }
		decimal? SonstigeLeistungen { get; }
		decimal? Betriebskosten { get; }
		decimal? BesondereAufwendungen { get; }
		decimal? HeizWarmwasserKuehlkosten { get; }
		/// <summary>
		/// The tax flag for the components and the one for the flat rent are separate, so each
		/// amount can be marked without tax on its own.
		/// </summary>
		bool KeineUSt { get; }
		decimal? Umsatzsteuer { get; }
		bool HatSonstigeLeistungen { get; }
		bool HatBesondereAufwendungen { get; }
		bool HatHeizkosten { get; }
		bool HatWarmwasser { get; }
		bool HatKuehlkosten { get; }
		decimal? Pauschalmietzins { get; }
		bool KeineUStPauschalmietzins { get; }
		decimal? Mietzins { get; }
	}
	/// <summary>
	/// Most shares come as both a percentage and a euro amount, each nullable, so the two can be
	/// given apart from each other. The names spell that unit both as EUR and as Euro.
	/// </summary>
	public interface IReadOnlyMietzinsanteile
	{
		decimal? BetriebskostenanteilProzent { get; }
		decimal? BetriebskostenanteilEUR { get; }
		string AufzugskostenanteilVerteilungNach { get; }
		decimal? AufzugskostenanteilProzent { get; }
		decimal? AufzugskostenanteilEUR { get; }
		/// <summary>
		/// These are two independent flags, and this interface alone does not make them exclude
		/// each other.
		/// </summary>
		bool HeizkostengesetzNichtAnwendbar { get; }
		bool HeizkostengesetzAnwendbar { get; }
		decimal? HeizkostenanteilProzent { get; }
		decimal? HeizkostenanteilEuro { get; }
		decimal? KuehlkostenanteilProzent { get; }
		decimal? KuehlkostenanteilEuro { get; }
		string HeizkostenanteilSonderregelung { get; }
		decimal? Heizkosten { get; }
		decimal? Warmwasserkosten { get; }
		decimal? HeizungUndWarmwasserVerbrauchsabhaengig { get; }
		decimal? KuehlungVerbrauchsabhaengig { get; }
		bool NachNutzflaeche { get; }
		string NichtVerbrauchsabhaengigerAnteil { get; }
		string Aufwendungen1 { get; }
		string Aufwendungen2 { get; }
		string Aufwendungen3 { get; }
		string Aufteilung1 { get; }
		string Aufteilung2 { get; }
		string Verwaltungskosten1 { get; }
		string Verwaltungskosten2 { get; }
		/// <summary>
		/// The floor areas the shares refer to.
		/// </summary>
		IReadOnlyTopFlaechen TopFlaechen { get; }
	}
	public interface IReadOnlyReferenz
	{
		string Tuernummer { get; }
		string Aufschreibungsnummer { get; }
		decimal? Gebuehr { get; }
		DateTime? Datum { get; }
	}
	/// <summary>
	/// Repeats the address members of IReadOnlyObjektadresse as its own properties instead of
	/// nesting that interface, so the two addresses are read separately.
	/// </summary>
	public interface IReadOnlyBeiblatt
	{
		string Strasse1 { get; }
		string Strasse2 { get; }
		string Hausnummer { get; }
		string Stiege { get; }
		string Stock { get; }
		string Tuernummer { get; }
		DateTime? MietvertragGeschlossenAm { get; }
		bool HausordnungDrucken { get; }
		string Inventar { get; }
		DateTime? Datum { get; }
		string Ort { get; }
	}
	/// <summary>
	/// Keeps the term as separate flags, one for each notice period and each notice date, rather
	/// than as enums. The fixed term is split into whole years, months and days, which are
	/// non-nullable, unlike the start dates.
	/// </summary>
	public interface IReadOnlyVertragsdauer
	{
		bool IstBefristet { get; }
		DateTime? UnbefristetBeginntAm { get; }
		DateTime? BefristetBeginntAm { get; }
		int BefristetDauerJahre { get; }
		int BefristetDauerMonate { get; }
		int BefristetDauerTage { get; }
		bool KuendigungsfristIst1Monatig { get; }
		bool KuendigungsfristIst3Monatig { get; }
		bool KuendigungsfristIst6Monatig { get; }
		/// <summary>
		/// The user-defined notice period is a flag with a free text beside it, not a number.
		/// </summary>
		bool KuendigungsfristIstBenutzerdefiniert { get; }
		string KuendigungsfristBenutzerdefiniert { get; }
		bool KuendigungPerMonatsende { get; }
		bool KuendigungPerQuartalsende { get; }
		bool KuendigungPerHalbjahresende { get; }
		bool KuendigungsverzichtVermieter { get; }
		DateTime? KuendigungsverzichtVermieterDatum { get; }
		bool KuendigungsverzichtMieter { get; }
		DateTime? KuendigungsverzichtMieterDatum { get; }
		bool ShowKuendigungsgrund { get; }
		string Kuendigungsgrund1 { get; }
		string Kuendigungsgrund2 { get; }
		bool VorzeitigeKuendigungVermieter { get; }
		bool VorzeitigeKuendigungMieter { get; }
		DateTime? VorzeitigeKuendigungAbVermieter { get; }
		DateTime? VorzeitigeKuendigungAbMieter { get; }
		int? VorzeitigeKuendigungFristVermieter { get; }
		int? VorzeitigeKuendigungFristMieter { get; }
		bool ShowKuendigungsfristBenutzerdefiniert { get; }
		bool ShowKuendigungsfrist6Monatig { get; }
	}
	/// <summary>
	/// Three separate amounts, and nothing here computes one from the other two.
	/// </summary>
	public interface IReadOnlyBefristeterMietzins
	{
		decimal? HauptmietzinsUnbefristet { get; }
		decimal? HauptmietzinsAbschlag { get; }
		decimal? HauptmietzinsBefristet { get; }
	}
	/// <summary>
	/// The monthly and the yearly rent are both exposed, and neither is derived from the other
	/// here.
	/// </summary>
	public interface IReadOnlyKosten
	{
		decimal? Gebuehren { get; }
		decimal? MietzinsProMonat { get; }
		decimal? MietzinsProJahr { get; }
		bool MietzinsInklUSt { get; }
	}
	public interface IReadOnlyErhoehungLtPar18Und16
	{
		decimal? Paragraph18 { get; }
		decimal? Paragraph16 { get; }
		DateTime? Zeitraum { get; }
	}
	public interface IReadOnlyIndexierung
	{
		string Indexbezeichnung { get; }
		/// <summary>
		/// A YearMonth carries no day, so the reference is held to the month.
		/// </summary>
		YearMonth? Bezugsmonat { get; }
		decimal? Indexzahl { get; }
	}
	public interface IReadOnlyVersicherungen
	{
		bool Glasbruch { get; }
		bool Sturmschaeden { get; }
		string SonstigeVersicherungen { get; }
		string BestehendeVersicherungen { get; }
		decimal? Jahrespraemie { get; }
		/// <summary>
		/// Consent and refusal are two flags, and the interface does not force exactly one of them
		/// to be set.
		/// </summary>
		bool MieterStimmtNichtZu { get; }
		bool MieterStimmtZu { get; }
	}
	public interface IReadOnlyLage
	{
		string LageUndWohnumgebung { get; }
		string AnbindungOeffentlicheVerkehrmittel { get; }
		string VerkehrsguenstigeLage { get; }
		string NaeheErholungsgebiet { get; }
		string GuteInfrastruktur { get; }
		string Bildungseinrichtungen { get; }
		string MedizinischeVersorgungseinrichtungen { get; }
		string Weitere { get; }
	}
	public interface IReadOnlyObjektadresse
	{
		string Strasse1 { get; }
		string Strasse2 { get; }
		string Hausnummer { get; }
		string Stiege { get; }
		string Stock { get; }
		string Tuernummer { get; }
	}
	public interface IReadOnlyTopAusstattung
	{
		string Mitvermietet { get; }
		string AusgestattetMit { get; }
	}
	public interface IReadOnlyTopBestehtAus
	{
		/// <summary>
		/// Room counts are decimals, so fractional counts can be held.
		/// </summary>
		decimal? AnzahlZimmer { get; }
		decimal? AnzahlKabinette { get; }
		bool Kueche { get; }
		bool Kochnische { get; }
		bool Baderaum { get; }
		bool Badegelegenheit { get; }
		bool Vorraum { get; }
		bool Klosett { get; }
		bool Abstellraum { get; }
		bool Kellerabteil { get; }
		bool Garage { get; }
		bool Garten { get; }
		string BestehendAus2 { get; }
		string BestehendAus3 { get; }
	}
	public interface IReadOnlyTopFlaechen
	{
		decimal? Nutzflaeche { get; }
		decimal? Gesamtnutzflaeche { get; }
		decimal? Gartenflaeche { get; }
	}
	public interface IReadOnlyTopGemeinschaftsanlagen
	{
		bool Aufzug { get; }
		string Gemeinschaftsanlagen { get; }
	}
	public interface IReadOnlyTopHeizungUndWarmwasser
	{
		bool Zentralheizung { get; }
		bool Etagenheizung { get; }
		string Heizung { get; }
		string Warmwasser { get; }
		bool MitvermieteteHeiztherme { get; }
		bool MitvermieteterWarmwasserboiler { get; }
		bool MitvermietetesSonstigesWaermebereitungsgeraet { get; }
		string MitvermietetesSonstigesWaermebereitungsgeraetText { get; }
	}
	public interface IReadOnlyTopKategorie
	{
		string Kategorie { get; }
		bool Brauchbar { get; }
	}
	public interface IReadOnlyTopSchluessel
	{
		/// <summary>
		/// The key count is nullable, so no count can be told apart from zero.
		/// </summary>
		int? Schluesselanzahl { get; }
	}
	public interface IReadOnlyTopVerwendungszweck
	{
		string Geschaeftszweck { get; }
	}
	public interface IReadOnlyUnterschrift
	{
		string Ort { get; }
		DateTime? Datum { get; }
		int? Beilagen { get; }
	}
	public interface IReadOnlyVertragsparteien
	{
		string Vermieter { get; }
		string VertretenDurch { get; }
		string MieterName { get; }
		/// <summary>
		/// The birth date is a string, unlike the DateTime? dates elsewhere, so no date type checks
		/// it here.
		/// </summary>
		string MieterGeburtsdatum { get; }
		string MieterBeruf { get; }
		string DerzeitigeAnschrift { get; }
		bool IstEinfamilienhaus { get; }
		string Einfamilienhausadresse { get; }
		/// <summary>
		/// The object address is a nested interface of its own, not flat members.
		/// </summary>
		IReadOnlyObjektadresse Objektadresse { get; }
	}
	public interface IReadOnlyVertreter
	{
		string Vertreter1 { get; }
		string Vertreter2 { get; }
		string Vertreter3 { get; }
		string Vertreter4 { get; }
		string Zusatztext1 { get; }
		string Zusatztext2 { get; }
	}
	/// <summary>
	/// The ticked conditions of the flat: the first four for Teilanwendungsbereich, the others for
	/// Vollausnahmebereich.
	/// </summary>
	public interface IReadOnlyWohnungIst
	{
		bool NichtGefoerderterNeubau { get; }
		bool Dachausbau { get; }
		bool Zubau { get; }
		bool Wohnungseigentum { get; }
		bool Dienstwohnung { get; }
		bool Sechsmonatsvertrag { get; }
		bool Ferienwohnung { get; }
		bool EinOderZweiObjekthaus { get; }
	}
	public interface IReadOnlyWeitereVereinbarungen
	{
		string Vereinbarungen { get; }
	}
}
