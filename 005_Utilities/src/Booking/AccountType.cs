namespace Utilities.Booking;

/// <summary>
/// Kind of an account; AccountTypeUtils maps it to the numbers 0 to 3 and the letter codes.
/// </summary>
public enum AccountType
{
    None = 0,
    Ledger = 1,
    Debtor = 2,
    Creditor = 3,
}
