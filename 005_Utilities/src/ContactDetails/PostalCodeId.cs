using System;

namespace Utilities.ContactDetails
{
    /// <summary>
    /// Postal Code for use with model. Note: This cannot be extended as it is a C#9 record.
    /// </summary>
    public record PostalCodeId(string Code, int Index = 0)
    {
        /// <summary>
        /// Creats new with code and index = 0.
        /// </summary>
        /// <param name="code"></param>
        public static implicit operator PostalCodeId(string code)
        {

            // Null, empty and whitespace all map to an empty code with index 0.
            if (string.IsNullOrWhiteSpace(code))
            {
                return new PostalCodeId(string.Empty, 0);
            }

            // Input is "code/index", e.g. " 12345 / 2 " gives Code "12345" and Index 2;
            // RemoveEmptyEntries means "/3" yields Code "3" with index 0.
            var parts = code.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Reached only for input made of slashes, such as "//".
            if (parts.Length == 0)
            {
                return new PostalCodeId(string.Empty, 0);
            }

            // A non-numeric index part is ignored rather than rejected, e.g. "AB1/x" gives index
            // 0; parts after the second are always dropped.
            if ((parts.Length > 1) && int.TryParse(parts[1].Trim(), out var index))
            {
                return new PostalCodeId(parts[0].Trim(), index);
            }

            return new PostalCodeId(parts[0].Trim(), 0);
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <param name="postalCode"></param>
        public static implicit operator string(PostalCodeId postalCode) => postalCode.Code;

        /// <inheritdoc />
        public override string ToString() => Code;
    }
}
