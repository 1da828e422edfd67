/*
 * Validates an IBAN with the mod-97 check. CheckIBAN moves the first four characters to the end
 * and replaces each capital letter with its two-digit code. It passes the digit string to Modulo97
 * and accepts only remainder 1. Modulo97 reads the string in chunks of at most nine digits, so
 * each parsed number fits in a long.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

namespace Utilities.Banking
{
    /// <summary>
    /// Represents a simple Extensions for checking IBAN.
    /// </summary>
    public static class IBANExtensions
    {
        /// <summary>
        /// Maps 'A' to 10 through 'Z' to 35, built once on first access.
        /// </summary>
        private static readonly Lazy<Dictionary<char, int>> mReplacements = new Lazy<Dictionary<char, int>>(() =>
        {
            var charDict = new Dictionary<char, int>();
            int j = 10;
            for (char i = 'A'; i <= 'Z'; i++)
            {
                charDict.Add(i, j);
                j++;
            }
            return charDict;
        });

        private static Dictionary<char, int> Replacements { get => mReplacements.Value; }

        public static bool CheckIBAN(this string? iban)
        {
            if (string.IsNullOrEmpty(iban))
            {
                return false;
            }

            if (iban.Length < 5)
            {
                return false;
            }

            // Example: "AB123" becomes "3AB12", then "3101112", whose remainder is 22, so the
            // check fails.
            iban = iban.Substring(4) + iban.Substring(0, 4);
            StringBuilder? builder = new StringBuilder();
            for (int i = 0; i < iban.Length; i++)
            {
                if (Replacements.TryGetValue(iban[i], out int value))
                {
                    builder.Append(value);
                    continue;
                }

                if (iban[i] is >= '0' and <= '9')
                {
                    builder.Append(iban[i]);
                    continue;
                }

                return false;
            }

            return Modulo97(builder.ToString()) == 1;
        }

        private static long Modulo97(string zahl)
        {
            int pos = 0;
            long rest = 0;
            while (pos < zahl.Length)
            {
                var prepart = rest == 0 ? string.Empty : rest.ToString(CultureInfo.InvariantCulture);
                string toConvert = (prepart + zahl.Substring(pos));
                if (toConvert.Length > 9)
                {
                    toConvert = toConvert.Substring(0, 9);
                }

                // Only the newly taken digits advance pos, because the prefix is the previous
                // remainder; "123456789012" is read as 123456789 (rest 39) and then 39012 (rest
                // 18).
                pos += toConvert.Length - prepart.Length;
                rest = long.Parse(toConvert, CultureInfo.InvariantCulture) % 97;
            }

            return rest;
        }

    }
}
