/*
 * Holds a BIC as either the shared Empty instance or a checked ValidBIC. Create and the implicit
 * string conversion turn null or blank input into Empty. Any other input goes to ValidBIC, which
 * trims it, applies CompactInnerWhitespace and throws FormatException if the pattern fails.
 * IsValid and IsEmptyOrValid test the raw string without that cleanup.
 */
using System;
using System.Text.RegularExpressions;
using Utilities.Strings;

namespace Utilities.Banking
{
    public abstract record BIC
    {
        public static BIC Empty { get; } = new EmptyBIC();

        public static bool IsValid(string bic)
        {
            // Accepts exactly 8 or 11 characters: six capital letters, two restricted
            // alphanumerics, then an optional block of three; lowercase letters or inner spaces
            // fail.
            return Regex.IsMatch(bic, @"^[A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}$");
        }

        public static bool IsEmptyOrValid(string bic)
        {
            // Only null or "" count as empty here, so a whitespace-only string reaches IsValid and
            // fails even though Create maps it to Empty.
            if (string.IsNullOrEmpty(bic))
            {
                return true;
            }

            return IsValid(bic);
        }

        public static BIC Create(string bic)
        {
            if (string.IsNullOrWhiteSpace(bic))
            {
                return Empty;
            }
            else
            {
                return new ValidBIC(bic);
            }
        }

        public static implicit operator BIC(string bic)
        {
            return Create(bic);
        }
    }


    public record EmptyBIC : BIC
    {
        public override string ToString() => string.Empty;
    }


    public record ValidBIC : BIC
    {
        public string Value { get; }

        public ValidBIC(string bic)
        {
            if( bic is null )
            {
                throw new ArgumentNullException(nameof(bic));
            }

            bic = bic.Trim().CompactInnerWhitespace("[^\\S\\r\\n]", "");

            if (!BIC.IsValid(bic))
            {
                throw new FormatException("invalid BIC value: " + bic);
            }
            else
            {
                Value = bic;
            }
        }

        public override string ToString()
            => Value.ToString();

        /// <inheritdoc/>
        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            // The base returns true only when it wrote members, so the comma appears only then.
            if (base.PrintMembers(builder))
                builder.Append(", ");
            builder.Append("Value = ");
            builder.Append(Value);
            return true;
        }
    }
}
