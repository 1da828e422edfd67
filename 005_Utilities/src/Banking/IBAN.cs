/*
 * Holds an IBAN as either the shared Empty instance or a checked ValidIBAN. Blank input always
 * yields Empty. Other input is trimmed, passed through CompactInnerWhitespace with a pattern for
 * whitespace other than line breaks and an empty replacement, and then checked with CheckIBAN. A
 * failed check surfaces as a FormatException from Create and the implicit conversion, as false
 * from the out-parameter TryCreate, or as None from the Option overload.
 */
using System;
using Utilities.Optional;
using Utilities.Strings;

namespace Utilities.Banking
{
    public abstract record IBAN
    {
        public static IBAN Empty { get; } = new EmptyIBAN();

        public static IBAN Create(string iban)
        {
            if (string.IsNullOrWhiteSpace(iban))
            {
                return Empty;
            }
            else
            {
                return new ValidIBAN(iban);
            }
        }

        public static bool TryCreate(string ibanString, out IBAN iban)
        {
            if (string.IsNullOrWhiteSpace(ibanString))
            {
                iban = Empty;
                // Blank input counts as success and yields Empty, so true does not imply a
                // ValidIBAN.
                return true;
            }

            try
            {
                iban = new ValidIBAN(ibanString);
                return true;
            }
            catch (FormatException)
            {
                // Only a FormatException from validation is caught; the out value is set to Empty
                // so callers never read an unassigned IBAN.
                iban = Empty;
                return false;
            }
        }

        public static Option<IBAN> TryCreate(string ibanString)
        {
            if (string.IsNullOrWhiteSpace(ibanString))
            {
                // Blank input is a present Empty value, kept apart from None, which marks invalid
                // input.
                return Empty;
            }

            try
            {
                return (IBAN)new ValidIBAN(ibanString);
            }
            catch (FormatException)
            {
                return None.Value;
            }
        }

        public static implicit operator IBAN(string iban)
        {
            return Create(iban);
        }

        public static bool IsValid(string iban)
        {
            return iban.CheckIBAN();
        }

        public static bool IsEmptyOrValid(string iban)
        {
            // Only null or "" count as empty; whitespace-only input reaches CheckIBAN, where a
            // space is neither a letter nor a digit, so it fails.
            if (string.IsNullOrEmpty(iban))
            {
                return true;
            }

            return IsValid(iban);
        }
    }


    public record EmptyIBAN : IBAN
    {
        public override string ToString() => string.Empty;
    }


    public record ValidIBAN : IBAN
    {
        public string Value { get; }

        public ValidIBAN(string iban)
        {
            if (iban is null)
            {
                throw new ArgumentNullException(nameof(iban));
            }

            // Lowercase letters survive this step and then fail CheckIBAN, whose table holds only
            // capital letters.
            iban = iban.Trim().CompactInnerWhitespace("[^\\S\\r\\n]", "");

            if (!IBAN.IsValid(iban))
            {
                throw new FormatException("invalid IBAN value: " + iban);
            }
            else
            {
                Value = iban;
            }
        }

        public override string ToString()
            => Value.ToString();

        /// <inheritdoc/>
        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
                builder.Append(", ");
            builder.Append("Value = ");
            builder.Append(Value);
            return true;
        }
    }
}
