/*
 * Maps AccountType values to and from the numeric codes 0 to 3, and parses them from text. Every
 * number conversion goes through TryFromNumber. The FromNumber overloads differ only in how they
 * treat an unknown code: they throw, return a fixed default, or call a callback.
 */
using System;

namespace Utilities.Booking;

public static class AccountTypeUtils
{
    /// <summary>
    /// On failure the out value is AccountType.None, the same value as for code 0, so callers must
    /// check the returned flag to tell the two apart.
    /// </summary>
    public static bool TryFromNumber(int accountTypeNumber, out AccountType accountType)
    {
        (bool ok, accountType) = accountTypeNumber switch
        {
            0 => (true, AccountType.None),
            1 => (true, AccountType.Ledger),
            2 => (true, AccountType.Debtor),
            3 => (true, AccountType.Creditor),
            _ => (false, AccountType.None)
        };

        return ok;
    }

    public static AccountType FromNumber(int accountTypeNumber)
    {
        if (!TryFromNumber(accountTypeNumber, out var accountType))
        {
            throw new ArgumentOutOfRangeException(nameof(accountTypeNumber), accountTypeNumber, "account type numbers must be within [0..3]");
        }

        return accountType;
    }

    public static AccountType FromNumber(int accountTypeNumber, AccountType defaultValue)
    {
        if (!TryFromNumber(accountTypeNumber, out var accountType))
        {
            return defaultValue;
        }

        return accountType;
    }

    /// <summary>
    /// The callback receives the rejected code, for example 7, and is called only when the code is
    /// outside 0 to 3.
    /// </summary>
    public static AccountType FromNumber(int accountTypeNumber, Func<int, AccountType> getDefaultValue)
    {
        if (!TryFromNumber(accountTypeNumber, out var accountType))
        {
            return getDefaultValue(accountTypeNumber);
        }

        return accountType;
    }

    /// <summary>
    /// Inverse of TryFromNumber for the four named members. Any other value cast to AccountType
    /// throws.
    /// </summary>
    public static int ToNumber(this AccountType accountType) => accountType switch
    {
        AccountType.None => 0,
        AccountType.Ledger => 1,
        AccountType.Debtor => 2,
        AccountType.Creditor => 3,
        _ => throw new ArgumentOutOfRangeException(nameof(accountType))
    };

    /// <summary>
    /// Despite the Try prefix, null input throws instead of returning false.
    /// </summary>
    public static bool TryParse(string sAccountType, out AccountType accountType)
    {
        if (sAccountType is null)
        {
            throw new ArgumentNullException(nameof(sAccountType));
        }

        // Trimming and upper-casing make " l " match "L" and return Ledger. Multi-character words
        // such as "LEDGER" fall through to false.
        sAccountType = sAccountType.Trim().ToUpperInvariant();
        (bool ok, accountType) = sAccountType switch
        {
            "0" => (true, AccountType.None),
            "1" or "L" or "S" => (true, AccountType.Ledger),
            "2" or "D" => (true, AccountType.Debtor),
            "3" or "C" or "K" => (true, AccountType.Creditor),
            _ => (false, AccountType.None)
        };

        return ok;
    }
}
