/*
 * Declares the handler shape for file operation events, the scope of a rental contract as an enum,
 * and the file extension for each kind of saved contract.
 */
namespace Cylanor
{
	public delegate void FileOperationEventHandler(object sender, FileOperationEventArgs args);
	/// <summary>
	/// NormalerMietvertrag has the value 0, the same as None, so a stored or compared value cannot
	/// tell the two names apart.
	/// </summary>
	public enum Anwendungsbereich
	{
		None = 0,
		Vollanwendungsbereich = 1,
		Teilanwendungsbereich = 2,
		Vollausnahmebereich = 3,
		// Contracts without a scope (Richtwert, Kategorie D, Geschäftsraum) pass None.
		NormalerMietvertrag = None
	}
	public static class Endungen
	{
		public const string Xml = ".xml";
		public const string Richtwert = ".mvrx";
		public const string Angemessen = ".mvax";
		public const string Geschaeft = ".mvgx";
		public const string KatD = ".mvdx";
		public const string FreiTeilanwendung = ".mvtx";
		public const string FreiVollausnahme = ".mvvx";
	}
}
