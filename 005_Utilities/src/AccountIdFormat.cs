/*
 * A record holding three format strings, with defaults "0", " / " and "00000"; Default carries
 * those same values.
 */
namespace Utilities {
	public record AccountIdFormat(string TypeFormat = "0", string Separator = " / ", string NumberFormat = "00000") {

		public static AccountIdFormat Default { get; } = new AccountIdFormat("0", " / ", "00000");
	}
}
