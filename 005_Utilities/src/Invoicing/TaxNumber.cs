using System;
using System.Runtime.CompilerServices;
using Utilities.Strings;

namespace Utilities.Invoicing;

/// <summary>
/// A generalized representation of a tax number, allowing for static or dynamic formatting.
/// </summary>
/// <param name="Part1">The first part of the tax number, often capable of representing the generic type of the tax number.</param>
/// <param name="Part2">The second part of the tax number, often containing the unique identifier for the tax number.</param>
public record TaxNumber(string Part1, string Part2)
{
    /// <summary>
    /// Generates a string using this instance's <see cref="Part1"/> and <see cref="Part2"/> values.
    /// </summary>
    /// <returns>The combined string value of <see cref="Part1"/> and <see cref="Part2"/>, delimited by '/'.</returns>
    public override string ToString()
    {
        // Unpadded output, so parts appear exactly as stored.
        return ToString(false);
    }

    /// <summary>
    /// Generates a string using this instance's <see cref="Part1"/> and <see cref="Part2"/> values.
    /// </summary>
    /// <param name="padLengths">Determines if <see cref="Part1"/> and <see cref="Part2"/> should be padded before being concatenated.</param>
    /// <returns>The combined string value of <see cref="Part1"/> and <see cref="Part2"/>, delimited by '/'.</returns>
    public string ToString(bool padLengths)
    {
        // Padding only lengthens short parts, so "12"/"345" becomes "0012/000345"; parts already
        // at or over 4 and 6 characters are left as they are, never cut.
        return padLengths
            ? Part1.PadLeft(4, '0') + '/' + Part2.PadLeft(6, '0')
            : Part1 + '/' + Part2;
    }

    /// <summary>
    /// Generates a custom-formatted string of this instance's <see cref="Part1"/> and <see cref="Part2"/> values.
    /// </summary>
    /// <param name="format">The <see cref="string"/> format every part of <see cref="TaxNumber"/> should follow in the final result.</param>
    /// <returns>A custom-formatted string of this instance's <see cref="Part1"/> and <see cref="Part2"/> values.</returns>
    public string ToString(string format)
    {
        // Part1 is argument {0} and Part2 is {1}, so a format such as "{0}-{1}" yields "12-345"; a
        // format that names {2} or higher makes string.Format throw.
        return string.Format(System.Globalization.CultureInfo.CurrentCulture, format, Part1, Part2);
    }

    /// <summary>
    /// Generates a custom-formatted string of this instance's <see cref="Part1"/> and <see cref="Part2"/> values.
    /// </summary>
    /// <param name="format">The string format every part of <see cref="TaxNumber"/> should follow in the final result.</param>
    /// <param name="formatProvider">Provides culture-specific formatting for each individual property value when generating the result.</param>
    /// <returns>A custom-formatted string of this instance's <see cref="Part1"/> and <see cref="Part2"/> values.</returns>
    public string ToString(string format, IFormatProvider? formatProvider)
    {
        return string.Format(formatProvider, format, Part1, Part2);
    }

    /// <summary>
    /// A default instance of <see cref="TaxNumber"/> containing two empty strings.
    /// </summary>
    public static TaxNumber Empty { get; } = new TaxNumber(string.Empty, string.Empty);

    /// <summary>
    /// Attempts to parse the <see cref="string"/> representation of a <see cref="TaxNumber"/>.
    /// </summary>
    public static bool TryParse(string text, out TaxNumber taxNumber)
    {
        // The out value is set before any return, so callers get Empty on blank input rather than
        // an unassigned result.
        taxNumber = Empty;

        if (string.IsNullOrWhiteSpace(text))
            return false;

        //  Cleans the input of all spaces, to make the parsing process consistent.
        text = StrUtils.CompactInnerWhitespace(text.Trim(), @"[^\S\r\n]", string.Empty);

        //  Looks for a divider to split the text with.
        int indexOfDivider = text.IndexOf('/');
        // A divider takes priority over the fixed split: everything before the first '/' is Part1,
        // and any later '/' stays inside Part2.
        if (indexOfDivider != -1)
        {
            taxNumber = new TaxNumber(StrUtils.SafeSubstring(text, 0, indexOfDivider),
                                      StrUtils.SafeSubstring(text, indexOfDivider + 1));

            return true;
        }

        //  Looks for a clear-cut tax number substring.
        if (text.Length > 4)
        {
            // Without a divider, input longer than 4 characters is split after the fourth, so
            // "12345678" becomes "1234" and "5678".
            taxNumber = new TaxNumber(StrUtils.SafeSubstring(text, 0, 4),
                                      StrUtils.SafeSubstring(text, 4));

            return true;
        }

        // Input of 4 or fewer characters is kept in Part1 for the caller to inspect, even though
        // parsing reports failure.
        taxNumber = new TaxNumber(text, string.Empty);
        return false;
    }
}
