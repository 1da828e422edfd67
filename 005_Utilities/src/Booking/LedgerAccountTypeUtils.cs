/*
 * Maps ledger account types to one-character codes and back, and classifies them as real or
 * nominal.
 */
namespace Utilities.Booking
{
    public static class LedgerAccountTypeUtils
    {
        /// <summary>
        /// Any other value, None included, maps to a space.
        /// </summary>
        public static char ToCode(this LedgerAccountType ledgerAccountType)
        => ledgerAccountType switch
        {
            LedgerAccountType.Real    => 'B',
            LedgerAccountType.Expense => 'A',
            LedgerAccountType.Revenue => 'E',
            _ => ' '
        };

        public static bool IsRealAccount (this LedgerAccountType ledgerAccountType)
        => ledgerAccountType == LedgerAccountType.Real;

        /// <summary>
        /// Expense and Revenue count as nominal. None is neither real nor nominal.
        /// </summary>
        public static bool IsNominalAccount (this LedgerAccountType ledgerAccountType)
        => ledgerAccountType == LedgerAccountType.Expense
        || ledgerAccountType == LedgerAccountType.Revenue;

        /// <summary>
        /// Unknown codes give None, so FromCode(ToCode(x)) round-trips for the three named types
        /// and for None.
        /// </summary>
        public static LedgerAccountType FromCode(char sachkontoart)
        => sachkontoart switch
        {
            'B' => LedgerAccountType.Real,
            'A' => LedgerAccountType.Expense,
            'E' => LedgerAccountType.Revenue,
            _   => LedgerAccountType.None
        };

        /// <summary>
        /// Matching is exact and case-sensitive: "b", " B" and null all fall to None.
        /// </summary>
        public static LedgerAccountType FromCode(string sachkontoart)
        => sachkontoart switch
        {
            "B" => LedgerAccountType.Real,
            "A" => LedgerAccountType.Expense,
            "E" => LedgerAccountType.Revenue,
            _   => LedgerAccountType.None
        };

        /// <summary>
        /// Works like the overload above, but returns defaultValue for any unmatched input, null
        /// included.
        /// </summary>
        public static LedgerAccountType FromCode(string sachkontoart, LedgerAccountType defaultValue)
        => sachkontoart switch
        {
            "B" => LedgerAccountType.Real,
            "A" => LedgerAccountType.Expense,
            "E" => LedgerAccountType.Revenue,
            _   => defaultValue
        };
    }
}
