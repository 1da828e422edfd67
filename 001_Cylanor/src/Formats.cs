/*
 * Holds .NET custom format strings for editing and showing amounts, dates, areas, counts,
 * quantities and percentages. Amounts and areas add group separators only for display, and
 * percentages show two to four decimals.
 */
namespace Cylanor
{
	public static class Formats
	{
		public const string BetragEdit = "0.00";
		public const string BetragDisplay = "#,##0.00";
		public const string DateEdit = "dd.MM.yyyy";
		public const string DateDisplay = "dd.MM.yyyy";
		public const string FlaecheEdit = "0.00";
		public const string FlaecheDisplay = "#,##0.00";
		public const string AnzahlEdit = "0";
		public const string AnzahlDisplay = "0";
		public const string MengeEdit = "0.00";
		public const string MengeDisplay = "0.00";
		public const string ProzentEdit = "0.00##";
		public const string ProzentDisplay = "0.00##";
	}
}
