namespace Utilities.Booking;

/// <summary>
/// Kind of a ledger account; LedgerAccountTypeUtils maps it to the codes 'B', 'A' and 'E'.
/// </summary>
public enum LedgerAccountType
{
    None = 0,
    Real,
    Expense,
    Revenue,
}
