/*
 * Fills placeholders of the form ${name} or ${name^before^after^ifEmpty} in text, and parses the
 * text of regular-expression groups into numbers and dates. ReplaceFmppPlaceholders runs the
 * single-placeholder replacement once per key, optionally under a dotted prefix. The group helpers
 * come in three shapes: a bool with an out value, an Option that is None on failure, and a Get
 * form that calls the Option form and falls back to a given default. Parsing uses the invariant
 * culture unless a format provider is given, and a null group throws ArgumentNullException.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

using Utilities.Optional;

#endregion

namespace Utilities.RegularExpressions
{
  public static class RegexUtils
  {
    public static string ReplaceFmppPlaceholder(string text, string placeholder, string value)
    {
      // Null arguments become empty strings, so null text yields an empty result rather than an
      // exception.
      text ??= string.Empty;
      placeholder ??= string.Empty;
      value ??= string.Empty;

      // The name is escaped so characters such as dots match literally, and matching ignores case,
      // so ${ID} also matches placeholder id. Group 1 is the name, followed by up to three
      // ^-separated parts: group 2 goes before the value, group 3 after it, and group 4 is used
      // alone when the value is empty.
      placeholder = Regex.Escape(placeholder);
      string fmppPlaceholderRegex = @"\${(?:(" + placeholder + @")(?:\^([^^}]*))?(?:\^([^^}]*))?(?:\^([^^}]*))?)}";
      MatchCollection matches = Regex.Matches(text, fmppPlaceholderRegex, RegexOptions.IgnoreCase);

      string result = string.Empty;
      // pos marks the end of the previous match, so the text between matches is copied unchanged.
      int pos = 0;
      foreach (Match match in matches) {
        result += text.Substring(pos, match.Index - pos);
        pos = match.Index + match.Length;
        // Example with ${X^(^)^none}: value 5 gives (5), an empty value gives none, and a missing
        // part contributes nothing.
        if (string.IsNullOrEmpty(value)) {
          result += match.Groups[4].Value;
        }
        else {
          result = result + (match.Groups[2].Value ?? string.Empty) + value + (match.Groups[3].Value ?? string.Empty);
        }
      }

      // Copies the tail after the last match, or the whole text when nothing matched.
      if (pos < text.Length) {
        result += text.Substring(pos);
      }
      return result;
    }

    public static string ReplaceFmppPlaceholders(string text, IEnumerable<KeyValuePair<string, string>> values)
    {
      return ReplaceFmppPlaceholders(text, values, string.Empty);
    }

    public static string ReplaceFmppPlaceholders(this string text, IEnumerable<KeyValuePair<string, string>> values, string prefix)
    {
      if (text == null) {
        return string.Empty;
      }
      if (values == null) {
        return text;
      }

      // A prefix of order makes key id match ${order.id}; an empty prefix uses the keys as they
      // are.
      if (string.IsNullOrEmpty(prefix)) {
        prefix = string.Empty;
      }
      else {
        prefix += ".";
      }

      // Replacements run in sequence on the growing result, so a value that contains a later key's
      // placeholder is replaced again by that later key.
      foreach (KeyValuePair<string, string> item in values) {
        text = ReplaceFmppPlaceholder(text, prefix + item.Key, item.Value);
      }
      return text;
    }

    public static bool TryGetInteger(this Group group, out int value, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      // NumberStyles.Integer allows surrounding whitespace and a leading sign but no decimal point
      // or group separators. A group that did not match has an empty Value, which fails to parse.
      return int.TryParse(group.Value, NumberStyles.Integer, formatProvider ?? CultureInfo.InvariantCulture, out value);
    }

    public static bool TryGetDecimal(this Group group, out decimal value, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      // NumberStyles.Float accepts a decimal point, a sign and an exponent such as 1.5e3, but not
      // thousands separators.
      return decimal.TryParse(group.Value, NumberStyles.Float, formatProvider ?? CultureInfo.InvariantCulture, out value);
    }

    public static bool TryGetDateTime(this Group group, out DateTime value, string format = null, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      // A non-blank format requires an exact match; otherwise any date form the provider
      // recognizes is accepted.
      return !string.IsNullOrWhiteSpace(format) ? DateTime.TryParseExact(group.Value, format, formatProvider ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                                                : DateTime.TryParse(group.Value, formatProvider ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
    }

    public static bool TryGetDateOnly(this Group group, out DateOnly value, string format = null, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      return !string.IsNullOrWhiteSpace(format) ? DateOnly.TryParseExact(group.Value, format, formatProvider ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                                                : DateOnly.TryParse(group.Value, formatProvider ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
    }

    public static Option<int> TryGetInteger(this Group group, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      // Returns None when parsing fails and the parsed value otherwise.
      return !int.TryParse(group.Value, NumberStyles.Integer, formatProvider ?? CultureInfo.InvariantCulture, out int value) ? None.Value : value;
    }

    public static Option<decimal> TryGetDecimal(this Group group, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      return !decimal.TryParse(group.Value, NumberStyles.Float, formatProvider ?? CultureInfo.InvariantCulture, out decimal value) ? None.Value : value;
    }

    public static Option<DateTime> TryGetDateTime(this Group group, string format = null, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      return !string.IsNullOrWhiteSpace(format)
        ? !DateTime.TryParseExact(group.Value, format, formatProvider ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime value) ? None.Value : value
        : !DateTime.TryParse(group.Value, formatProvider ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime value2) ? None.Value : value2;
    }

    public static Option<DateOnly> TryGetDateOnly(this Group group, string format = null, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      // value is declared up front only to receive the result of the format-free branch.
      DateOnly value = default;
      return !string.IsNullOrWhiteSpace(format)
        ? !DateOnly.TryParseExact(group.Value, format, formatProvider ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out DateOnly value2) ? None.Value : value2
        : !DateOnly.TryParse(group.Value, formatProvider ?? CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? None.Value : value;
    }

    public static Option<T> TryGetValue<T>(this Group group, Func<string, Option<T>> converter)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      if (converter == null) {
        throw new ArgumentNullException(nameof(converter));
      }
      // The converter decides what counts as failure; it receives the group's text as is, which is
      // empty when the group did not match.
      return converter(group.Value);
    }

    public static int GetInteger(this Group group, int defaultValue, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      // Falls back to defaultValue whenever parsing fails, so a missing group and a malformed one
      // look alike to the caller.
      return group.TryGetInteger(formatProvider).Reduce(defaultValue);
    }

    public static decimal GetDecimal(this Group group, decimal defaultValue, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      return group.TryGetDecimal(formatProvider).Reduce(defaultValue);
    }

    public static DateTime GetDateTime(this Group group, DateTime defaultValue, string format = null, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      return group.TryGetDateTime(format, formatProvider).Reduce(defaultValue);
    }

    public static DateOnly GetDateOnly(this Group group, DateOnly defaultValue, string format = null, IFormatProvider formatProvider = null)
    {
      if (group == null) {
        throw new ArgumentNullException(nameof(group));
      }
      return group.TryGetDateOnly(format, formatProvider).Reduce(defaultValue);
    }
  }
}
