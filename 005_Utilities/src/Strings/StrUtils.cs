using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Utilities.Strings
{
    /// <summary>
    /// Provides utilities for performing actions on <see cref="string"/>s, etc.
    /// </summary>
    public static class StrUtils
    {
        /// <summary>
        /// Safely gets a sub string from an existing string if it exists.
        /// </summary>
        /// <param name="value">The <see cref="string" /> to obtain the substream from.</param>
        /// <param name="start">The start index of the wanted substring.</param>
        /// <param name="count">The length of the substring after the startindex.</param>
        /// <returns>The substring when it could be obtained, <c>string.Empty</c> otherwise.</returns>
        public static string SafeSubstring(this string value, int start, int count)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // Taking the minimum clamps the length to the characters that are available. Example:
            // "abcdef", start 4, count 10 gives Min(10, 2) = 2, so the result is "ef".
            int length = System.Math.Min(count, value.Length - start);
            // A negative start is rejected only after the length is computed. A start beyond the
            // end makes the length zero or negative and also yields empty.
            if (length <= 0 || start < 0)
            {
                return string.Empty;
            }

            return value.Substring(start, length);
        }

        /// <summary>
        /// Safely gets a sub string from an existing string if it exists.
        /// </summary>
        /// <param name="value">The <see cref="string" /> to obtain the substream from.</param>
        /// <param name="start">The start index of the wanted substring, it will be incremented by count if the substring does exist.</param>
        /// <param name="count">The length of the substring after the startindex.</param>
        /// <returns>The substring when it could be obtained, <c>string.Empty</c> otherwise.</returns>
        public static string SafeSubstring(this string value, ref int start, int count)
        {
            string result = value.SafeSubstring(start, count);
            // The start is advanced by count even when fewer characters, or none, were available,
            // so consecutive fixed-width reads keep their column positions.
            start += count;
            return result;
        }

        /// <summary>
        /// Safely gets a sub string from an existing string if it exists.
        /// </summary>
        /// <param name="value">The <see cref="string" /> to obtain the substream from.</param>
        /// <param name="start">The start index of the wanted substring.</param>
        /// <returns>The substring when it could be obtained, <c>string.Empty</c> otherwise.</returns>
        public static string SafeSubstring(this string value, int start)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // Unlike the three-argument overload, a negative start is not checked here and reaches
            // Substring, which throws.
            if (start >= value.Length)
            {
                return string.Empty;
            }

            return value.Substring(start);
        }

        /// <summary>
        /// Extracts a substring from the given text.
        /// </summary>
        /// <param name="text">The text to extract the substring from.</param>
        /// <param name="pos">The position where the substring begins. This value gets updated by the method to point to the end of the substring in <paramref name="text"/>.</param>
        /// <param name="length">The length of the substring.</param>
        /// <returns>The extracted substring.</returns>
        public static string Substring(this string text, ref int pos, int length)
        {
            string result = text.SafeSubstring(pos, length);
            pos += length;
            return result;
        }

        /// <summary>
        /// Safely trims a strings whitespaces in the beginning and end.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrim(this string value)
        {
            // Whitespace-only input also returns empty. That matches Trim, which would give an
            // empty result anyway.
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            return value.Trim();
        }

        /// <summary>
        /// Safely trims a strings whitespaces at the beginning.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrimStart(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            return value.TrimStart();
        }

        /// <summary>
        /// Safely trims a strings whitespaces at the end.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrimEnd(this string value)
        {
            // Only null or empty is tested here, unlike SafeTrim. Whitespace-only input still ends
            // up empty through TrimEnd.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return value.TrimEnd();
        }

        /// <summary>
        /// Safely trims a strings occurances of a sequence of characters at the beginning and end.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="trimChars">The chars.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrim(this string value, params char[] trimChars)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return value.Trim(trimChars);
        }

        /// <summary>
        /// Safely trims a strings occurances of a sequence of characters at the beginning.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="trimChars">The chars.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrimStart(this string value, params char[] trimChars)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return value.TrimStart(trimChars);
        }

        /// <summary>
        /// Safely trims a strings occurances of a sequence of characters at the end.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="trimChars">The chars.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrimEnd(this string value, params char[] trimChars)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return value.TrimEnd(trimChars);
        }

        /// <summary>
        /// Safely trims a strings occurances of a sequence of characters at the beginning and end.
        /// </summary>
        /// <param name="value">The string.</param>
        /// <param name="isWhiteSpace">A function indicating whether a character is a whitespace character and thus should be removed in the beginning or end.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrim(this string value, System.Func<char, bool> isWhiteSpace)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // The end is trimmed first. An all-whitespace value then becomes empty and
            // SafeTrimStart returns at once.
            return value.SafeTrimEnd(isWhiteSpace).SafeTrimStart(isWhiteSpace);
        }

        /// <summary>
        /// Safely trims a strings occurances of a sequence of characters at the beginning.
        /// </summary>
        /// <param name="value">The string.</param>
        /// <param name="isWhiteSpace">A function indicating whether a character is a whitespace character and thus should be removed in the beginning.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrimStart(this string value, System.Func<char, bool> isWhiteSpace)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            int startIndex;
            for (startIndex = 0; startIndex < value.Length; startIndex++)
            {
                if (isWhiteSpace(value[startIndex]) == false)
                {
                    break;
                }
            }

            // If every character matched, startIndex equals Length and Substring returns empty.
            return value.Substring(startIndex);
        }

        /// <summary>
        /// Safely trims a strings occurances of a sequence of characters at the end.
        /// </summary>
        /// <param name="value">The string.</param>
        /// <param name="isWhiteSpace">A function indicating whether a character is a whitespace character and thus should be removed at the end.</param>
        /// <returns>The trimmed string, <c>string.Empty</c> if it didn't exist.</returns>
        public static string SafeTrimEnd(this string value, System.Func<char, bool> isWhiteSpace)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            int lastIndex;
            for (lastIndex = value.Length; lastIndex > 0; lastIndex--)
            {
                if (isWhiteSpace(value[lastIndex - 1]) == false)
                {
                    break;
                }
            }

            // lastIndex is an exclusive end. When it reaches 0 the value was entirely whitespace.
            return value.Substring(0, lastIndex);
        }

        /// <summary>
        /// Replaces the beginning of a string if it starts with the specified value.
        /// </summary>
        /// <param name="str">The input string.</param>
        /// <param name="startsWith">The potential starting value.</param>
        /// <param name="replaceWith">The new starting value.</param>
        /// <returns>The replaced string or the unchanged input string if no replacement occurred.</returns>
        public static string ReplaceAtStart(this string str, string startsWith, string replaceWith)
        {
            // An empty or null prefix counts as always present, so the replacement is prepended.
            if (string.IsNullOrEmpty(startsWith))
            {
                return replaceWith + str;
            }

            // Ordinal comparison keeps the match independent of culture. A null str throws here
            // unless startsWith was empty.
            if (str.StartsWith(startsWith, System.StringComparison.Ordinal))
            {
                return replaceWith + str.Substring(startsWith.Length);
            }

            return str;
        }

        /// <summary>
        /// Replaces the end of a string if it ends with the specified value.
        /// </summary>
        /// <param name="str">The input string.</param>
        /// <param name="endsWith">The potential ending value.</param>
        /// <param name="replaceWith">The new ending value.</param>
        /// <returns>The replaced string or the unchanged input string if no replacement occurred.</returns>
        public static string ReplaceAtEnd(this string str, string endsWith, string replaceWith)
        {
            // An empty or null suffix counts as always present, so the replacement is appended.
            if (string.IsNullOrEmpty(endsWith))
            {
                return str + replaceWith;
            }

            if (str.EndsWith(endsWith, System.StringComparison.Ordinal))
            {
                return str.Substring(0, str.Length - endsWith.Length) + replaceWith;
            }

            return str;
        }

        /// <summary>
        /// Converts a <c>null</c> string to an empty string else returns its value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>If <paramref name="value" /> is <c>null</c> the <see cref="string.Empty" /> else <paramref name="value" /> is returned.</returns>
        public static string NullToEmpty(this string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// Converts a <c>null</c> string to the specified default value or return its value otherwise.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>If <paramref name="value" /> is <c>null</c> the <paramref name="defaultValue" /> else <paramref name="value" /> is returned.</returns>
        public static string NullToDefault(this string value, string defaultValue)
        {
            return value ?? defaultValue;
        }

        /// <summary>
        /// Converts a <c>null</c> or empty string to the specified default value or return its value otherwise.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>If <paramref name="value" /> is <c>null</c> or empty the <paramref name="defaultValue" /> else <paramref name="value" /> is returned.</returns>
        public static string NullOrEmptyToDefault(this string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// Converts a <c>null</c> or <paramref name="value" />Space string to the specified default value or return its value otherwise.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>If <paramref name="value" /> is <c>null</c> or white space the <paramref name="defaultValue" /> else <paramref name="value" /> is returned.</returns>
        public static string NullOrWhiteSpaceToDefault(this string value, string defaultValue)
        {
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }

        /// <summary>
        /// Emulates the COALESCE operation commonly used in databases.
        /// </summary>
        /// <param name="value1">The first value to check.</param>
        /// <param name="value2">The second value which is returned in case <paramref name="value1"/> is <c>null</c> or empty.</param>
        /// <returns>Returns <paramref name="value1"/> if it is neither <c>null</c> nor empty. Returns <paramref name="value2"/> otherwise.</returns>
        public static string Coalesce(string value1, string value2)
        {
            return Coalesce(CoalesceCondition.NotNullOrEmpty, value1, value2);
        }

        /// <summary>
        /// Emulates the COALESCE operation commonly used in databases.
        /// </summary>
        /// <param name="condition">The condition which determines which value to choose. Defaults to <see cref="CoalesceCondition.NotNullOrEmpty" />.</param>
        /// <param name="value1">The first value to check.</param>
        /// <param name="value2">The second value which is returned in case <paramref name="value1"/> is not to be chosen.</param>
        /// <returns>Returns <paramref name="value1"/> if the <paramref name="condition"/> does not hold for it. Returns <paramref name="value2"/> otherwise.</returns>
        public static string Coalesce(CoalesceCondition condition, string value1, string value2)
        {
            // An undefined enum value yields empty rather than either argument.
            string result = condition switch
            {
                CoalesceCondition.NotNull => value1 ?? value2,
                CoalesceCondition.NotNullOrEmpty => string.IsNullOrEmpty(value1) ? value2 : value1,
                CoalesceCondition.NotNullOrWhiteSpace => string.IsNullOrWhiteSpace(value1) ? value2 : value1,

                // ReSharper disable once AssignNullToNotNullAttribute
                _ => string.Empty
            };

            // ReSharper disable once AssignNullToNotNullAttribute
            return result ?? string.Empty;
        }

        /// <summary>
        /// Emulates the COALESCE operation commonly used in databases.
        /// </summary>
        /// <param name="values">The values to pick from.</param>
        /// <returns>Returns the first value from <paramref name="values" /> which is neither <c>null</c> nor empty. Returns <see cref="string.Empty" /> if no such value exists.</returns>
        public static string Coalesce(params string[] values)
        {
            return Coalesce(CoalesceCondition.NotNullOrEmpty, values);
        }

        /// <summary>
        /// Emulates the COALESCE operation commonly used in databases.
        /// </summary>
        /// <param name="condition">The condition which determines which value to choose. Defaults to <see cref="CoalesceCondition.NotNullOrEmpty" />.</param>
        /// <param name="values">The values to pick from.</param>
        /// <returns>The first value from <paramref name="values" /> which fulfills the given <paramref name="condition" />. Returns <see cref="string.Empty" /> if no such value exists.</returns>
        public static string Coalesce(CoalesceCondition condition, params string[] values)
        {
            // FirstOrDefault returns null when no value qualifies; that null is turned into empty
            // below. A null values array throws.
            string result = condition switch
            {
                CoalesceCondition.NotNull => values.FirstOrDefault(s => s != null),
                CoalesceCondition.NotNullOrEmpty => values.FirstOrDefault(s => string.IsNullOrEmpty(s) == false),
                CoalesceCondition.NotNullOrWhiteSpace => values.FirstOrDefault(s => string.IsNullOrWhiteSpace(s) == false),

                // ReSharper disable once AssignNullToNotNullAttribute
                _ => string.Empty
            };

            // ReSharper disable once AssignNullToNotNullAttribute
            return result ?? string.Empty;
        }

        /// <summary>
        /// Converts all <c>null</c> string to an empty string.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> strings should be converted.</param>
        /// <returns>A <see cref="System.Collections.Generic.IEnumerable&lt;T&gt;" /> where all <c>null</c> strings are replaced with <see cref="string.Empty" />.</returns>
        public static IEnumerable<string> NullToEmpty(this IEnumerable<string> source)
        {
            // The argument is checked eagerly in this wrapper. Putting the check inside the
            // iterator would delay the exception until enumeration begins.
            if (source == null)
            {
                throw new System.ArgumentNullException(nameof(source));
            }

            return NullToEmptyImpl(source);
        }

        /// <summary>
        /// Converts all <c>null</c> string to an empty string.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> strings should be converted.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> strings are replaced with <see cref="string.Empty" />.</returns>
        private static IEnumerable<string> NullToEmptyImpl(this IEnumerable<string> source)
        {
            foreach (string value in source)
            {
                yield return value.NullToEmpty();
            }
        }

        /// <summary>
        /// Converts all <c>null</c> string to a default value.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> strings should be converted.</param>
        /// <param name="defaultValue">The default value to use if the string is <c>null</c>.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> strings are replaced with <paramref name="defaultValue" />.</returns>
        public static IEnumerable<string> NullToDefault(this IEnumerable<string> source, string defaultValue)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException(nameof(source));
            }

            if (defaultValue == null)
            {
                throw new System.ArgumentNullException(nameof(defaultValue));
            }

            return NullToDefaultImpl(source, defaultValue);
        }

        /// <summary>
        /// Converts all <c>null</c> string to a default value.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> strings should be converted.</param>
        /// <param name="defaultValue">The default value to use if the string is <c>null</c>.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> strings are replaced with <paramref name="defaultValue" />.</returns>
        private static IEnumerable<string> NullToDefaultImpl(this IEnumerable<string> source, string defaultValue)
        {
            foreach (string value in source)
            {
                yield return value.NullToDefault(defaultValue);
            }
        }

        /// <summary>
        /// Converts all <c>null</c> string to a default value.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> strings should be converted.</param>
        /// <param name="defaultValueCreator">A function to create the default value to use if the string is <c>null</c>.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> strings are replaced with <paramref name="defaultValueCreator" />() .</returns>
        public static IEnumerable<string> NullToDefault(this IEnumerable<string> source, System.Func<string> defaultValueCreator)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException(nameof(source));
            }

            if (defaultValueCreator == null)
            {
                throw new System.ArgumentNullException(nameof(defaultValueCreator));
            }

            return NullToDefaultImpl(source, defaultValueCreator);
        }

        /// <summary>
        /// Converts all <c>null</c> string to a default value.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> strings should be converted.</param>
        /// <param name="defaultValueCreator">A function to create the default value to use if the string is <c>null</c>.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> strings are replaced with <paramref name="defaultValueCreator" />() .</returns>
        private static IEnumerable<string> NullToDefaultImpl(this IEnumerable<string> source, System.Func<string> defaultValueCreator)
        {
            foreach (string value in source)
            {
                // The creator runs for every element, including non-null ones, because its result
                // is built before NullToDefault checks the value.
                yield return value.NullToDefault(defaultValueCreator());
            }
        }

        /// <summary>
        /// Converts all <c>null</c> or empty string to a default value.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> or empty strings should be converted.</param>
        /// <param name="defaultValue">The default value to use if the string is <c>null</c> or empty.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> or empty strings are replaced with <paramref name="defaultValue" />.</returns>
        public static IEnumerable<string> NullOrEmptyToDefault(this IEnumerable<string> source, string defaultValue)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException(nameof(source));
            }

            if (defaultValue == null)
            {
                throw new System.ArgumentNullException(nameof(defaultValue));
            }

            return NullOrEmptyToDefaultImpl(source, defaultValue);
        }

        /// <summary>
        /// Converts all <c>null</c> or empty string to a default value.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> or empty strings should be converted.</param>
        /// <param name="defaultValue">The default value to use if the string is <c>null</c> or empty.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> or empty strings are replaced with <paramref name="defaultValue" />.</returns>
        private static IEnumerable<string> NullOrEmptyToDefaultImpl(this IEnumerable<string> source, string defaultValue)
        {
            foreach (string value in source)
            {
                yield return value.NullOrEmptyToDefault(defaultValue);
            }
        }

        /// <summary>
        /// Converts all <c>null</c> or empty string to a default value.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> or empty strings should be converted.</param>
        /// <param name="defaultValueCreator">A function to create the default value to use if the string is <c>null</c> or empty.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> or empty strings are replaced with <paramref name="defaultValueCreator" />().</returns>
        public static IEnumerable<string> NullOrEmptyToDefault(this IEnumerable<string> source, System.Func<string> defaultValueCreator)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException(nameof(source));
            }

            if (defaultValueCreator == null)
            {
                throw new System.ArgumentNullException(nameof(defaultValueCreator));
            }

            return NullOrEmptyToDefaultImpl(source, defaultValueCreator);
        }

        /// <summary>
        /// Converts all <c>null</c> or empty string to a default value.
        /// </summary>
        /// <param name="source">The sequence of strings where <c>null</c> or empty strings should be converted.</param>
        /// <param name="defaultValueCreator">A function to create the default value to use if the string is <c>null</c> or empty.</param>
        /// <returns>A <see cref="IEnumerable" /> where all <c>null</c> or empty strings are replaced with <paramref name="defaultValueCreator" />().</returns>
        private static IEnumerable<string> NullOrEmptyToDefaultImpl(this IEnumerable<string> source, System.Func<string> defaultValueCreator)
        {
            foreach (string value in source)
            {
                // The creator runs once per element whether or not the value is null or empty.
                yield return value.NullOrEmptyToDefault(defaultValueCreator());
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="string"/> is neither <c>null</c> nor <see langword="empty"/>.
        /// </summary>
        /// <param name="value">Indicates whether the specified <see cref="string"/> is neither <c>null</c> nor <see langword="empty"/>.</param>
        /// <returns><c>true</c> if it isn't <c>null</c> nor <see langword="empty"/> is; <c>false</c> otherwise.</returns>
        public static bool IsNotNullOrEmpty([NotNullWhen(true)] string value)
        {
            return string.IsNullOrEmpty(value) == false;
        }

        /// <summary>
        /// Determines whether the specified <see cref="string"/> is neither <c>null</c> nor <see langword="empty"/> nor whitespace.
        /// </summary>
        /// <param name="value">Indicates whether the specified <see cref="string"/> is neither <c>null</c> nor <see langword="empty"/> nor whitespace.</param>
        /// <returns><c>true</c> if it isn't <c>null</c> nor <see langword="empty"/> is nor whitespace; <c>false</c> otherwise.</returns>
        public static bool IsNotNullOrWhiteSpace([NotNullWhen(true)] string value)
        {
            return string.IsNullOrWhiteSpace(value) == false;
        }

        /// <summary>
        /// Executes the given action on the potentially null value if it is not <see langword="empty"/>.
        /// </summary>
        /// <param name="value">The potentially <see langword="empty"/> value to test.</param>
        /// <param name="action">The action which is invoked if the string is not <see langword="empty"/>.</param>
        public static void IfNotNullOrEmpty(string value, System.Action<string> action)
        {
            if (action == null)
            {
                throw new System.ArgumentNullException(nameof(action));
            }

            if (IsNotNullOrEmpty(value))
                action(value);
        }

        /// <summary>
        /// Executes the given action on the potentially null value if it is not <see langword="empty"/>.
        /// </summary>
        /// <param name="value">The potentially <see langword="empty"/> value to test.</param>
        /// <param name="action">The action which is invoked if the string is not <see langword="empty"/>.</param>
        public static void IfNotNullOrWhiteSpace(string value, System.Action<string> action)
        {
            if (action == null)
            {
                throw new System.ArgumentNullException(nameof(action));
            }

            if (IsNotNullOrWhiteSpace(value))
                action(value);
        }

        /// <summary>
        /// Executes the given action on the potentially null value if it is not <see langword="empty"/> and returns its result. Else, the specified default output is returned.
        /// </summary>
        /// <typeparam name="TOutput">The type of the output of the given action.</typeparam>
        /// <param name="value">The potentially <see langword="empty"/> value to test.</param>
        /// <param name="action">The action which is invoked if the string is not <see langword="empty"/>.</param>
        /// <param name="defaultOutput">The default output value to return if the string is <see langword="empty"/>.</param>
        /// <returns>The output of the executed action or the default value given by <paramref name="defaultOutput" />.</returns>
        public static TOutput IfNotNullOrEmpty<TOutput>(string value, System.Func<string, TOutput> action, TOutput defaultOutput)
        {
            if (action == null)
            {
                throw new System.ArgumentNullException(nameof(action));
            }

            return IsNotNullOrEmpty(value) ? action(value) : defaultOutput;
        }

        /// <summary>
        /// Executes the given action on the potentially null value if it is not <see langword="empty"/> and returns its result. Else, the specified default output is returned.
        /// </summary>
        /// <typeparam name="TOutput">The type of the output of the given action.</typeparam>
        /// <param name="value">The potentially <see langword="empty"/> value to test.</param>
        /// <param name="action">The action which is invoked if the string is not <see langword="empty"/>.</param>
        /// <param name="defaultOutput">The default output value to return if the string is <see langword="empty"/>.</param>
        /// <returns>The output of the executed action or the default value given by <paramref name="defaultOutput" />.</returns>
        public static TOutput IfNotNullOrWhiteSpace<TOutput>(string value, System.Func<string, TOutput> action, TOutput defaultOutput)
        {
            if (action == null)
            {
                throw new System.ArgumentNullException(nameof(action));
            }

            return IsNotNullOrWhiteSpace(value) ? action(value) : defaultOutput;
        }

        /// <summary>
        /// Executes the given action on the potentially null value if it is not <see langword="empty"/> and returns its result. Else, the default output as specified by the given default action, is returned.
        /// </summary>
        /// <typeparam name="TOutput">The type of the output of the given action.</typeparam>
        /// <param name="value">The potentially <see langword="empty"/> value to test.</param>
        /// <param name="action">The action which is invoked if the string is not <see langword="empty"/>.</param>
        /// <param name="defaultAction">The action to be performed if the string is <see langword="empty"/>.</param>
        /// <returns>The output of the executed action or the default value given by the result of <paramref name="defaultAction" />.</returns>
        public static TOutput IfNotNullOrEmpty<TOutput>(string value, System.Func<string, TOutput> action, System.Func<TOutput> defaultAction)
        {
            if (action == null)
            {
                throw new System.ArgumentNullException(nameof(action));
            }

            if (defaultAction == null)
            {
                throw new System.ArgumentNullException(nameof(defaultAction));
            }

            return IsNotNullOrEmpty(value) ? action(value) : defaultAction();
        }

        /// <summary>
        /// Executes the given action on the potentially null value if it is not <see langword="empty"/> and returns its result. Else, the default output as specified by the given default action, is returned.
        /// </summary>
        /// <typeparam name="TOutput">The type of the output of the given action.</typeparam>
        /// <param name="value">The potentially <see langword="empty"/> value to test.</param>
        /// <param name="action">The action which is invoked if the string is not <see langword="empty"/>.</param>
        /// <param name="defaultAction">The action to be performed if the string is <see langword="empty"/>.</param>
        /// <returns>The output of the executed action or the default value given by the result of <paramref name="defaultAction" />.</returns>
        public static TOutput IfNotNullOrWhiteSpace<TOutput>(string value, System.Func<string, TOutput> action, System.Func<TOutput> defaultAction)
        {
            if (action == null)
            {
                throw new System.ArgumentNullException(nameof(action));
            }

            if (defaultAction == null)
            {
                throw new System.ArgumentNullException(nameof(defaultAction));
            }

            return IsNotNullOrWhiteSpace(value) ? action(value) : defaultAction();
        }

        /// <summary>
        /// Converts all characters in the string to lower case, using the current culture. If the string is null, no exception is thrown.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   The lowercase string, <c>string.Empty</c> if it does not exist.
        /// </returns>
        public static string SafeToLower(this string value)
        {
            // Null becomes empty before lowering, so the result is never null.
            value ??= string.Empty;
            return value.ToLower(System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts all characters in the string to lower case, using the current culture. If the string is null, no exception is thrown.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="culture">An object that supplies culture-specific casing rules.</param>
        /// <returns>
        ///   The lowercase string, <c>string.Empty</c> if it does not exist.
        /// </returns>
        public static string SafeToLower(this string value, System.Globalization.CultureInfo culture)
        {
            value ??= string.Empty;
            return value.ToLower(culture);
        }

        /// <summary>
        /// Converts all characters in the string to upper case, using the current culture. If the string is null, no exception is thrown.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   The uppercase string, <c>string.Empty</c> if it does not exist.
        /// </returns>
        public static string SafeToUpper(this string value)
        {
            value ??= string.Empty;
            return value.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts all characters in the string to upper case, using the current culture. If the string is null, no exception is thrown.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="culture">An object that supplies culture-specific casing rules.</param>
        /// <returns>
        ///   The uppercase string, <c>string.Empty</c> if it does not exist.
        /// </returns>
        public static string SafeToUpper(this string value, System.Globalization.CultureInfo culture)
        {
            value ??= string.Empty;
            return value.ToUpper(culture);
        }

        /// <summary>
        /// Safely pads the left string if it is possible.
        /// </summary>
        /// <param name="value">The string to pad.</param>
        /// <param name="totalWidth">The total desired width of the string.</param>
        /// <returns>The padded string or <see cref="string.Empty"/> if no padding was possible.</returns>
        public static string SafePadLeft(this string value, int totalWidth)
        {
            // A negative totalWidth makes PadLeft throw; padding counts characters, not display
            // width.
            value ??= string.Empty;
            return value.PadLeft(totalWidth);
        }

        /// <summary>
        /// Safely pads the right string if it is possible.
        /// </summary>
        /// <param name="value">The string to pad.</param>
        /// <param name="totalWidth">The total desired width of the string.</param>
        /// <returns>The padded string or <see cref="string.Empty"/> if no padding was possible.</returns>
        public static string SafePadRight(this string value, int totalWidth)
        {
            value ??= string.Empty;
            return value.PadRight(totalWidth);
        }

        /// <summary>
        /// Safely determines whether a string contains a certain substring.
        /// </summary>
        /// <param name="value">The string to check.</param>
        /// <param name="containedString">The substring to look for.</param>
        /// <param name="comparison">How to compare the various strings.</param>
        /// <returns><c>true</c> if if the specified substring is within the string, <c>false</c> otherwise.</returns>
        public static bool SafeContains(this string value, string containedString, System.StringComparison comparison)
        {
            // Unlike Contains below, a null on either side yields false rather than an exception.
            if (value == null || containedString == null)
            {
                return false;
            }

            return value.Contains(containedString, comparison);
        }

        /// <summary>
        /// Safely determines whether a string starts with a certain substring.
        /// </summary>
        /// <param name="value">The string to check.</param>
        /// <param name="containedString">The substring to look for.</param>
        /// <param name="comparison">How to compare the various strings.</param>
        /// <returns><c>true</c> if if the specified substring is an start of the string, <c>false</c> otherwise.</returns>
        public static bool SafeStartsWith(this string value, string containedString, System.StringComparison comparison)
        {
            if (value == null || containedString == null)
            {
                return false;
            }

            return value.StartsWith(containedString, comparison);
        }

        /// <summary>
        /// Safely determines whether a string ends with a certain substring.
        /// </summary>
        /// <param name="value">The string to check.</param>
        /// <param name="containedString">The substring to look for.</param>
        /// <param name="comparison">How to compare the various strings.</param>
        /// <returns><c>true</c> if if the specified substring is an end of the string, <c>false</c> otherwise.</returns>
        public static bool SafeEndsWith(this string value, string containedString, System.StringComparison comparison)
        {
            if (value == null || containedString == null)
            {
                return false;
            }

            return value.EndsWith(containedString, comparison);
        }

        /// <summary>
        /// Concatenates all the elements of a sequence, using the specified separator between each element.
        /// </summary>
        /// <param name="items">The sequence of strings to concatenate.</param>
        /// <param name="separator">The separator to use between each item. If <c>null</c>, non is used.</param>
        /// <returns>The concatenation of all the strings.</returns>
        public static string JoinAsString(this IEnumerable<string> items, string separator)
        {
            return string.Join(separator, items);
        }

        /// <summary>
        /// Concatenates all the elements of a sequence, using the specified separator for all but the last element.
        /// </summary>
        /// <param name="items">The sequence of strings to concatenate.</param>
        /// <param name="separators">The separators to use between each item. The <see cref="System.Tuple{T1,T2}.Item1"/> is used for all but the last element. While <see cref="System.Tuple{T1,T2}.Item2"/> is used for the last element.</param>
        /// <returns>The concatenation of all the strings.</returns>
        public static string JoinAsString(this IEnumerable<string> items, System.Tuple<string, string> separators)
        {
            if (items == null)
            {
                throw new System.ArgumentNullException(nameof(items));
            }

            if (separators == null)
            {
                throw new System.ArgumentNullException(nameof(separators));
            }

            // The sequence is materialized so the last element can be found and given Item2.
            string[] array = items.ToArray();
            if (array.Length == 0)
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();
            result.Append(array[0]);
            for (int i = 1; i < array.Length; i++)
            {
                // Item2 is used only before the final element. Example: {"a","b","c"} with (", ",
                // " and ") gives "a, b and c"; a single item gets no separator.
                result.Append(i < array.Length - 1 ? separators.Item1 : separators.Item2);
                result.Append(array[i]);
            }

            return result.ToString();
        }

        /// <summary>
        /// Concatenates all the elements of a sequence, using the specified separator between each element. Each element is formatted using the specified format.
        /// </summary>
        /// <param name="items">The sequence of strings to concatenate.</param>
        /// <param name="separator">The separator to use between each item. If <c>null</c>, non is used.</param>
        /// <param name="format">The format used to format the items. If <c>null</c>, the standard format is used.</param>
        /// <param name="formatProvider">The format provider to use. If <c>null</c>, the current culture is used.</param>
        /// <returns>The concatenation of all the formatted strings.</returns>
        public static string JoinAsString(this IEnumerable<string> items, string separator, string format, System.IFormatProvider formatProvider = null)
        {
            // Without a format, the items are joined as they are. With one, each item is passed as
            // argument {0}, so the format must contain that placeholder for the item to appear.
            if (string.IsNullOrEmpty(format))
            {
                return string.Join(separator, items);
            }

            formatProvider ??= System.Globalization.CultureInfo.CurrentCulture;
            return string.Join(separator, items.Select(i => string.Format(formatProvider, format, i)));
        }

        /// <summary>
        /// Concatenates all the elements of a sequence, using the specified separator between each element. Each element is formatted using the specified format.
        /// </summary>
        /// <typeparam name="T">The type of the items to concatenate.</typeparam>
        /// <param name="items">The sequence of items to concatenate.</param>
        /// <param name="separator">The separator to use between each item. If <c>null</c>, non is used.</param>
        /// <param name="format">The format used to format the items. If <c>null</c>, the standard format is used.</param>
        /// <param name="formatProvider">The format provider to use. If <c>null</c>, the current culture is used.</param>
        /// <returns>The concatenation of all the formatted items.</returns>
        public static string JoinAsString<T>(this IEnumerable<T> items, string separator, string format = null, System.IFormatProvider formatProvider = null)
            where T : System.IFormattable
        {
            formatProvider ??= System.Globalization.CultureInfo.CurrentCulture;
            return string.Join(separator, items.Select(i => i.ToString(format, formatProvider)));
        }

        /// <summary>
        /// Concatenates all the elements of a sequence, using the specified separator between each element. Each element is formatted using the specified formatter function.
        /// </summary>
        /// <typeparam name="T">The type of the items to concatenate.</typeparam>
        /// <param name="items">The sequence of items to concatenate.</param>
        /// <param name="separator">The separator to use between each item. If <c>null</c>, non is used.</param>
        /// <param name="formatter">The formatter which is applied to each item e.g. <c>item => item.ToString()"</c>. If <c>null</c>, items are formatted with <c>item => item?.ToString() ?? string.Empty</c>.</param>
        /// <returns>The concatenation of all the formatted items.</returns>
        public static string JoinAsString<T>(this IEnumerable<T> items, string separator, System.Func<T, string> formatter)
        {
            if (items == null)
            {
                throw new System.ArgumentNullException(nameof(items));
            }

            // The default formatter turns null items into empty text rather than throwing.
            formatter ??= item => item?.ToString() ?? string.Empty;
            return string.Join(separator, items.Select(i => formatter(i)));
        }

        /// <summary>
        /// Repeats the string for the specified times.
        /// </summary>
        /// <param name="s">The string.</param>
        /// <param name="count">The count.</param>
        /// <returns>The string s, <c>count</c> times or <see cref="string.Empty"/> if the count was zero or negative or the string was null or empty.</returns>
        public static string Repeat(this string s, int count)
        {
            // Each pass concatenates a new string, so the cost grows quadratically with count.
            if (string.IsNullOrEmpty(s) || count <= 0)
            {
                return string.Empty;
            }

            string str = string.Empty;
            for (int i = 0; i < count; i++)
            {
                str += s;
            }
            return str;
        }

        /// <summary>
        /// Repeats the specified character for the specified times.
        /// </summary>
        /// <param name="c">The character.</param>
        /// <param name="count">The count.</param>
        /// <returns>The character c, <c>count</c> times or <see cref="string.Empty"/> if the count was zero or negative.</returns>
        public static string Repeat(this char c, int count)
        {
            if (count <= 0)
            {
                return string.Empty;
            }

            return new string(c, count);
        }

        /// <summary>
        /// Gets a part of a <see cref="string"/>, defined by the start position and the length.
        /// </summary>
        /// <param name="data">The string.</param>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        /// <returns>The value of from the string, which is trimmed at the end.</returns>
        public static string GetPart(this string data, int start, int length)
        {
            return data.SafeSubstring(start, length).TrimEnd();
        }

        /// <summary>
        /// Applies a <see cref="string"/> on a position in the original string, whereby it can override the previous content.
        /// </summary>
        /// <param name="data">The string.</param>
        /// <param name="value">The value.</param>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        /// <returns>The new string.</returns>
        public static string SetPart(this string data, string value, int start, int length)
        {
            return SetPart(ref data, value, start, length);
        }

        /// <summary>
        /// Applies a <see cref="char"/> on a position in the original string, whereby it can override the previous content.
        /// </summary>
        /// <param name="data">The string.</param>
        /// <param name="value">The value.</param>
        /// <param name="start">The start.</param>
        /// <returns>The new string.</returns>
        public static string SetPart(this string data, char value, int start)
        {
            return SetPart(ref data, value.ToString(), start, 1);
        }

        /// <summary>
        /// Applies a <see cref="string"/> on a position in the original string, whereby it can override the previous content.
        /// </summary>
        /// <param name="data">The string.</param>
        /// <param name="value">The value.</param>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        /// <returns>The new string.</returns>
        public static string SetPart(ref string data, string value, int start, int length)
        {
            // The beginning is padded with spaces to exactly start characters, so writing past the
            // end of a short string is allowed. Example: "ab".SetPart("X", 4, 1) gives "ab  X".
            string paddedBeginning = data.SafeSubstring(0, start).PadRight(start);
            // The value is cut or space-padded to exactly length characters, so the text after the
            // field keeps its column.
            string newValue = value.SafeSubstring(0, length).PadRight(length);
            // Starts at start + length, so the characters the new field replaces are skipped.
            string endString = data.SafeSubstring(start + length);
            data = paddedBeginning + newValue + endString;
            // Trailing spaces from padding are removed, so the result can be shorter than start +
            // length.
            data = data.TrimEnd();
            return data;
        }

        /// <summary>
        /// Splits the text into blocks of the specified length.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="blockSize">The maximum size.</param>
        /// <param name="separator">The separator string to insert after every block.</param>
        /// <returns>The split text with all elements separated by <paramref name="separator"/>.</returns>
        /// <remarks>Is taken from <a href="https://stackoverflow.com/a/12199478">this StackOverflow answer</a>.</remarks>
        public static string SplitIntoBlocks(this string text, int blockSize, string separator = " ")
        {
            // reference: https://stackoverflow.com/a/12199478
            string blockExpression = ".{" + blockSize.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}(?!$)";
            // blockSize is inserted into the pattern as-is. A value of zero or less makes an
            // invalid or useless quantifier.
            return Regex.Replace(text, blockExpression, "$0" + separator);
        }

        /// <summary>
        /// Compacts all successive inner whitespace (which can also consist of line breaks by default) till the next non whitespace character with the replacement whitespace characters.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="whiteSpaceCharacterRegex">A regex defining what characters not to compact.</param>
        /// <param name="replacement">What to replace the inner whitespace-characters with.</param>
        /// <returns>The processed text.</returns>
        public static string CompactInnerWhitespace(this string text, string whiteSpaceCharacterRegex = @"[^\S\r\n]", string replacement = " ")
        {
            // The default pattern matches whitespace other than CR and LF, so runs of spaces and
            // tabs collapse while line breaks survive. Example: "a \t b\n  c" becomes "a b\n c".
            // The leading run on each line is also replaced, not removed.
            return Regex.Replace(text, whiteSpaceCharacterRegex + "+", replacement, RegexOptions.Multiline);
        }

        /// <summary>
        /// Removes all non digits.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The text with all non-digits removed.</returns>
        public static string RemoveNonDigits(this string text)
        {
            string result = string.Empty;
            // Only the ASCII digits 0 to 9 are kept; other Unicode digits are dropped. A null text
            // throws.
            foreach (char c in text)
            {
                if ("0123456789".Contains(c))
                {
                    result += c.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a new string in which all occurrences of a specified string in the current instance are replaced with another specified string using the specified comparison type.
        /// </summary>
        /// <param name="str">The string of which some occurrences need to be replaced.</param>
        /// <param name="oldValue">The string to be replaced.</param>
        /// <param name="newValue">The string to replace all occurrences of <paramref name="oldValue"/>.
        /// If the value is <c>null</c> or empty, all occurrences of <paramref name="oldValue"/> are removed.</param>
        /// <param name="comparisonType">Specifies a culture-, case-, and sort-insensitive comparison.</param>
        /// <returns>A string that is equivalent to the current string except that all instances of <paramref name="oldValue"/> are replaced with <paramref name="newValue"/>.
        /// If <paramref name="oldValue"/> is not found in the current instance, the method returns the current instance unchanged.</returns>
        /// <seealso href="https://stackoverflow.com/a/6275403"/>
        /// <seealso href="https://referencesource.microsoft.com/#mscorlib/system/string.cs,ebd196c1ba9ac1f4"/>
        public static string Replace(this string str, string oldValue, string newValue, System.StringComparison comparisonType)
        {
            if (str == null)
            {
                throw new System.ArgumentNullException(nameof(str));
            }

            // An empty str is returned before oldValue is validated, so a null or empty oldValue
            // does not throw in that case.
            if (str.Length == 0)
            {
                return str;
            }

            if (oldValue == null)
            {
                throw new System.ArgumentNullException(nameof(oldValue));
            }

            if (oldValue.Length == 0)
            {
                throw new System.ArgumentException("String cannot be of zero length.", "oldValue");
            }

            // The capacity is set to the input length, which is exact when the replacement is the
            // same length as oldValue.
            StringBuilder resultStringBuilder = new StringBuilder(str.Length);

            bool isReplacementNullOrEmpty = string.IsNullOrEmpty(newValue);

            int foundAt;
            int startSearchFromIndex = 0;
            while ((foundAt = str.IndexOf(oldValue, startSearchFromIndex, comparisonType)) != -1)
            {
                int charsUntilReplacment = foundAt - startSearchFromIndex;
                bool isNothingToAppend = charsUntilReplacment == 0;
                if (!isNothingToAppend)
                {
                    resultStringBuilder.Append(str, startSearchFromIndex, charsUntilReplacment);
                }

                if (!isReplacementNullOrEmpty)
                {
                    resultStringBuilder.Append(newValue);
                }

                // The search resumes after the match, so matches never overlap. Example: replacing
                // "aa" in "aaa" gives one replacement and leaves the last "a".
                startSearchFromIndex = foundAt + oldValue.Length;
                // When a match ends the string there is no tail to append, so the method returns
                // early.
                if (startSearchFromIndex == str.Length)
                {
                    return resultStringBuilder.ToString();
                }
            }

            int charsUntilStringEnd = str.Length - startSearchFromIndex;
            resultStringBuilder.Append(str, startSearchFromIndex, charsUntilStringEnd);

            return resultStringBuilder.ToString();
        }

        /// <summary>
        /// Returns a new string in which all occurrences of a specified string in the current instance are replaced with another specified string using the specified comparison type.
        /// </summary>
        /// <param name="str">The string in which to replace occurences of `<paramref name="oldValue"/>` with the return value of `<paramref name="newValueFunc"/>`.</param>
        /// <param name="oldValue">The string to be replaced.</param>
        /// <param name="newValueFunc">The function to get the new value from. If the value is <c>null</c> or empty, all occurrences of <paramref name="oldValue"/> are removed.</param>
        /// <param name="comparisonType">Specifies a culture-, case-, and sort-insensitive comparison.</param>
        /// <param name="callOnlyOnce">Specifies, whether to call the <paramref name="newValueFunc"/> only once, for all occurences of <paramref name="oldValue"/>, or once per occurence.</param>
        /// <returns>A string that is equivalent to the current string except that all instances of <paramref name="oldValue"/> are replaced with the return value of <paramref name="newValueFunc"/>.
        /// If <paramref name="oldValue"/> is not found in the current instance, the method returns the current instance unchanged.</returns>
        /// <seealso href="https://stackoverflow.com/a/6275403"/>
        /// <seealso href="https://referencesource.microsoft.com/#mscorlib/system/string.cs,ebd196c1ba9ac1f4"/>
        public static string Replace(this string str,
                                     string oldValue,
                                     System.Func<string> newValueFunc,
                                     System.StringComparison comparisonType,
                                     bool callOnlyOnce = true)
        {
            if (str == null)
            {
                throw new System.ArgumentNullException(nameof(str));
            }

            if (str.Length == 0)
            {
                return str;
            }

            if (oldValue == null)
            {
                throw new System.ArgumentNullException(nameof(oldValue));
            }

            if (oldValue.Length == 0)
            {
                throw new System.ArgumentException("String cannot be of zero length.", nameof(oldValue));
            }

            StringBuilder resultStringBuilder = new StringBuilder(str.Length);

            string newValue = null;
            bool initialized = false;

            int foundAt;
            int startSearchFromIndex = 0;
            while ((foundAt = str.IndexOf(oldValue, startSearchFromIndex, comparisonType)) != -1)
            {
                int charsUntilReplacment = foundAt - startSearchFromIndex;
                bool isNothingToAppend = charsUntilReplacment == 0;
                if (isNothingToAppend == false)
                {
                    resultStringBuilder.Append(str, startSearchFromIndex, charsUntilReplacment);
                }

                // With callOnlyOnce, the function runs only at the first match and its value is
                // reused. If nothing matches, it is never called.
                if (!initialized || !callOnlyOnce)
                {
                    newValue = newValueFunc();
                    initialized = true;
                }

                // Appending a null string from the function appends nothing, which removes the
                // match.
                resultStringBuilder.Append(newValue);

                startSearchFromIndex = foundAt + oldValue.Length;
                if (startSearchFromIndex == str.Length)
                {
                    return resultStringBuilder.ToString();
                }
            }

            int charsUntilStringEnd = str.Length - startSearchFromIndex;
            resultStringBuilder.Append(str, startSearchFromIndex, charsUntilStringEnd);

            return resultStringBuilder.ToString();
        }

        /// <summary>
        /// Replaces the format item in a specified string with the string representation of a corresponding object in a specified array, while ignoring any occurence of the pattern within literal escape sequences or string literals.
        /// </summary>
        /// <param name="input">The format input string.</param>
        /// <param name="pattern">A formatting pattern to search for within the <paramref name="input"/>.</param>
        /// <param name="replacement">The string representation of an object or a formatting pattern to use instead of the <paramref name="pattern"/> formatting pattern.</param>
        /// <returns>A copy of format in which any occurences of <paramref name="pattern"/> found within literal escape sequences or string literals are replaced by the string representation of the corresponding object in args.</returns>
        public static string ReplaceInFormatString(this string input, string pattern, string replacement)
        {
            if (input == null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            if (pattern == null)
            {
                throw new System.ArgumentNullException(nameof(pattern));
            }

            if (replacement == null)
            {
                throw new System.ArgumentNullException(nameof(replacement));
            }

            int flushFrom = 0;
            string output = string.Empty;
            string patternBuffer = string.Empty;
            bool insideStringLiteral = false;
            bool insideEscapeSequence = false;

            for (int i = 0; i < input.Length; ++i)
            {
                if (insideEscapeSequence)
                {
                    insideEscapeSequence = false;
                    continue;
                }

                // +=================+============================+==============+
                // | Escape sequence | Character name             | Unicode      |
                // +=================+============================+==============+
                // | \'              | Single quote               | U+0027       |
                // +-----------------+----------------------------+--------------+
                // | \"              | Double quote               | U+0022       |
                // +-----------------+----------------------------+--------------+
                // | \\              | Backslash                  | U+005C       |
                // +-----------------+----------------------------+--------------+
                // | \0              | Unicode character U+0000   | U+0000       |
                // +-----------------+----------------------------+--------------+
                // | \a              | Alert                      | U+0007       |
                // +-----------------+----------------------------+--------------+
                // | \b              | Backspace                  | U+0008       |
                // +-----------------+----------------------------+--------------+
                // | \f              | Form feed                  | U+000C       |
                // +-----------------+----------------------------+--------------+
                // | \n              | New line                   | U+000A       |
                // +-----------------+----------------------------+--------------+
                // | \r              | Carriage return            | U+000D       |
                // +-----------------+----------------------------+--------------+
                // | \t              | Horizontal tab             | U+0009       |
                // +-----------------+----------------------------+--------------+
                // | \v              | Vertical tab               | U+000B       |
                // +=================+============================+==============+

                if (input[i] == '\\' && insideEscapeSequence == false)
                {
                    // The backslash is dropped from the output, and the escaped character is
                    // skipped by the next iteration yet still flushed later, because flushFrom
                    // points at it. So "\'" becomes "'" and does not toggle the literal state.
                    output += input.Substring(flushFrom, i - flushFrom);
                    flushFrom = i + 1;
                    insideEscapeSequence = true;
                    patternBuffer = string.Empty;
                }
                else if (input[i] == '\'')
                {
                    output += input.Substring(flushFrom, i - flushFrom);
                    flushFrom = i + 1;
                    // Quote characters are never copied, because flushFrom is moved past them.
                    // Text between quotes is copied verbatim without being searched for the
                    // pattern.
                    insideStringLiteral = !insideStringLiteral;
                    patternBuffer = string.Empty;
                }
                else if (insideStringLiteral == false)
                {
                    // The first check lets a buffer as long as the pattern reach the indexer, but
                    // a full match is cleared right after it is appended, so patternBuffer.Length
                    // stays below pattern.Length while a partial match is pending. On a mismatch
                    // the buffer is cleared without re-testing the current character, so "aab"
                    // against pattern "ab" is not matched: the second 'a' resets the buffer
                    // instead of starting a new match.
                    if (patternBuffer.Length <= pattern.Length &&
                        input[i] == pattern[patternBuffer.Length])
                    {
                        patternBuffer += input[i].ToString();
                        if (patternBuffer == pattern)
                        {
                            // Copies the text before the match, then the replacement. Example:
                            // flushFrom 0, i 4, pattern "ab" ending at 4 gives a prefix of 4 - 0 -
                            // 2 + 1 = 3 characters, indices 0 to 2.
                            output += input.Substring(flushFrom, i - flushFrom - pattern.Length + 1) + replacement;
                            flushFrom = i + 1;
                            patternBuffer = string.Empty;
                        }
                    }
                    else
                    {
                        patternBuffer = string.Empty;
                    }
                }
            }

            // Flushes whatever follows the last escape, quote or match. An incomplete pattern
            // prefix at the end is kept as plain text.
            if (flushFrom < input.Length)
            {
                output += input.Substring(flushFrom);
            }

            return output;
        }

        /// <summary>
        /// Replaces the specified placeholder in the input string with the output of the <paramref name="getFormattedReplacement"/>> function.
        /// </summary>
        /// <param name="input">The input string with potential placeholders.</param>
        /// <param name="placeholderName">The placholder name.</param>
        /// <param name="getFormattedReplacement">The function to create the replacement value with. The paramter is the text following an (optional) colon after the placeholder name.</param>
        /// <param name="defaultFormat">The default format to pass to the <paramref name="getFormattedReplacement" /> function if it is unspecified.</param>
        /// <returns>The input string with replacements.</returns>
        /// <remarks>The syntax of a placholder is: ${PlaceHolderName:Value} where Value is optional.</remarks>
        public static string ReplaceFormattedPlaceholder(this string input,
                                                         string placeholderName,
                                                         System.Func<string, string> getFormattedReplacement,
                                                         string defaultFormat = null)
        {
            // The placeholder name is escaped, so its characters match literally. Group 1 is the
            // text after an optional colon, up to the first closing brace. Example: "${Date:yyyy}"
            // passes "yyyy", and "${Date}" passes defaultFormat.
            return Regex.Replace(input,
                                 Regex.Escape("${" + placeholderName) + "(?:\\:([^}]*))?" + Regex.Escape("}"),
                                 match => getFormattedReplacement(match.Groups[1].Success ? match.Groups[1].Value : defaultFormat));
        }

        /// <summary>
        /// Changes the type of the specified string to the type of the specified type argument.
        /// </summary>
        /// <param name="value">The string.</param>
        /// <param name="targetType">The target type.</param>
        /// <returns>A string that contains the conversion of value as targetType.</returns>
        /// <remarks>The difference to the <see cref="System.Convert.ChangeType(object,System.Type)"/> function is that it can handle <see cref="string"/>s inside <see cref="System.Nullable{T}"/> and the Invariant Culture is used to parse the string.</remarks>
        public static object ChangeType(string value, System.Type targetType)
        {
            if (targetType == null)
            {
                throw new System.ArgumentNullException(nameof(targetType));
            }

            // For Nullable<T> targets, null or empty returns null, and other input is converted to
            // T. Convert.ChangeType alone cannot target Nullable<T>.
            if (targetType.IsGenericType &&
                targetType.GetGenericTypeDefinition().Equals(typeof(System.Nullable<>)))
            {
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                System.ComponentModel.NullableConverter converter = new System.ComponentModel.NullableConverter(targetType);
                targetType = converter.UnderlyingType;
            }

            // Invariant culture makes "1.5" parse the same under every current culture.
            return System.Convert.ChangeType(value, targetType, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits a command line into the path prefix (excluding paths with spaces that didn't have `&quot;`) and the arguments as they are supposed to be passed to <see cref="System.Diagnostics.Process.Start()" />.
        /// </summary>
        /// <param name="cmdline">The command line.</param>
        /// <param name="file">Outputs the path prefix (excluding paths with spaces that didn't have `&quot;`).</param>
        /// <param name="args">Outputs the arguments as they are supposed to be passed to <see cref="System.Diagnostics.Process.Start()" />.</param>
        public static void SplitCommandline(string cmdline, out string file, out string args)
        {
            file = string.Empty;
            args = string.Empty;

            // Information in this block is from
            // http://stackoverflow.com/a/1176217

            // Matches 1) quoted string 2) strings without spaces
            Match match = Regex.Match(cmdline, @"^((?:""[^""]+"")|(?:[^ ]+))(?: (.*))?$");

            // A Match always reports every group of the pattern, even when it fails, so these
            // counts are always met. A failed match leaves both values empty.
            if (match.Groups.Count >= 2)
            {
                file = match.Groups[1].Value;
                // The length check > 2 means "" is kept as is, and any quoted token with content
                // has its quotes removed.
                if (file.Length > 2 &&
                    file[0] == '"' &&
                    file[file.Length - 1] == '"')
                {
                    file = file.Substring(1, file.Length - 2);
                }
            }

            if (match.Groups.Count >= 3)
            {
                args = match.Groups[2].Value;
            }
        }

        /// <summary>
        /// Splits a command line into the path prefix (excluding paths with spaces that didn't have `&quot;`) and the arguments as they are supposed to be passed to <see cref="System.Diagnostics.Process.Start()" />.
        /// </summary>
        /// <param name="cmdline">The command line.</param>
        /// <returns>File and Argument, split up appropriately.</returns>
        public static System.Collections.Generic.KeyValuePair<string, string> SplitCommandline(this string cmdline)
        {
            SplitCommandline(cmdline, out string file, out string args);
            return new System.Collections.Generic.KeyValuePair<string, string>(file, args);
        }

        /// <summary>
        /// Gets whether the string is contained in the '<paramref name="values" />'.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="values">The supported values.</param>
        /// <returns><c>true</c> if the string is contained in <paramref name="values" />, <c>false</c> otherwise.</returns>
        public static bool IsIn(this string value, params string[] values)
        {
            // Array.IndexOf uses default, ordinal and case-sensitive equality, and a null value
            // matches a null entry.
            return System.Array.IndexOf(values, value) != -1;
        }

        /// <summary>
        /// Returns a value indicating whether the specified <see cref="string"/> object occurs within this string, using the specified comparison rules.
        /// </summary>
        /// <param name="value">The string to check.</param>
        /// <param name="containedString">A string to seek within this string.</param>
        /// <param name="comparison">One of the enumeration values that specifies the rules for the search.</param>
        /// <returns><c>true</c> if the <paramref name="containedString" /> parameter occurs within this string, or if <paramref name="containedString" /> is an empty string; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="value" /> is <c>null</c>.-or-<paramref name="containedString" /> is <c>null</c>.</exception>
        public static bool Contains(this string value, string containedString, System.StringComparison comparison)
        {
            if (value == null)
            {
                throw new System.ArgumentNullException(nameof(value));
            }

            // A null containedString makes IndexOf throw, and an empty one always matches.
            return value.IndexOf(containedString, comparison) != -1;
        }

        /// <summary>
        /// Strips empty lines from the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="treshold">
        /// Indicates after how many lines a new empty lines should be used.
        /// This value decreases the more empty lines are occurring.
        /// </param>
        /// <returns>A string with limited spacing.</returns>
        public static string StripEmptyLines(string text, int treshold = 3)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            // "\r\n" comes first so that it is split once and not into two
            // separators with an empty entry between them.
            string[] strings = text.Split(new[] {"\r\n", "\n", "\r"}, System.StringSplitOptions.None);

            // remove trailing whitespace
            for (int i = 0; i < strings.Length; i++)
            {
                strings[i] = strings[i].TrimEnd();
            }

            List<string> stringslist = new List<string>();
            int emptyLineCount = 0;
            foreach (string s in strings)
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    emptyLineCount = 0;
                    stringslist.Add(s);
                }
                else
                {
                    // Inside a run of empty lines, one empty line is kept at counts 0, treshold,
                    // 2*treshold and so on. With treshold 3, a run of 7 blank lines keeps 3 (at
                    // counts 0, 3 and 6). A treshold of 0 throws DivideByZeroException here.
                    if (emptyLineCount % treshold == 0)
                    {
                        stringslist.Add(string.Empty);
                    }
                    emptyLineCount++;
                }
            }

            // remove empty lines at the end
            while (stringslist.Count > 0 && string.IsNullOrEmpty(stringslist[stringslist.Count - 1]))
            {
                stringslist.RemoveAt(stringslist.Count - 1);
            }

            return string.Join(System.Environment.NewLine, stringslist);
        }

        /// <summary>
        /// Splits the text into lines and separates out the individual lines.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="trim">Indicates whether to trim the individual lines.</param>
        /// <param name="options">Indicates whether to remove empty entries.</param>
        /// <returns>All the seperated lines.</returns>
        public static IEnumerable<string> SplitLines(
            this string text,
            bool trim = true,
            System.StringSplitOptions options = System.StringSplitOptions.None)
        {
            if (string.IsNullOrEmpty(text))
            {
                // Empty or null input yields no lines, not one empty line.
                return Utilities.Collections.EnumerableUtils.AsEmpty<string>();
            }

            string[] strings = text.Split(new[] {"\r\n", "\n", "\r"}, System.StringSplitOptions.None);
            if (trim)
            {
                for (int i = 0; i < strings.Length; i++)
                {
                    strings[i] = strings[i].Trim();
                }
            }

            if (options == System.StringSplitOptions.RemoveEmptyEntries)
            {
                // The filter runs after trimming, so with trim enabled, whitespace-only lines are
                // also dropped.
                return strings.Where(s => !string.IsNullOrEmpty(s));
            }

            return strings;
        }

        /// <summary>
        /// Truncates text from the left, i.e. only the righmost part is returned.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="maxLength">The maximum length.</param>
        /// <returns>The truncated text and <see cref="string.Empty"/> if input was <c>null</c>.</returns>
        public static string TruncateLeft(this string text, int maxLength)
        {
            if (text == null)
            {
                return string.Empty;
            }

            // A negative maxLength gives a start beyond the length, and SafeSubstring then returns
            // empty.
            if (text.Length <= maxLength)
            {
                return text;
            }
            else
            {
                return text.SafeSubstring(text.Length - maxLength);
            }
        }

        /// <summary>
        /// Truncates text from the right, i.e. only the leftmost part is returned.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="maxLength">The maximum length.</param>
        /// <returns>The truncated text and <see cref="string.Empty"/> if input was <c>null</c>.</returns>
        public static string TruncateRight(this string text, int maxLength)
        {
            if (text == null)
            {
                return string.Empty;
            }

            if (text.Length <= maxLength)
            {
                return text;
            }
            else
            {
                // A negative maxLength makes SafeSubstring return empty.
                return text.SafeSubstring(0, maxLength);
            }
        }

        /// <summary>
        /// Converts a text into a label by appending a colon at the end if applicable.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The text as label.</returns>
        public static string AsLabel(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return text + ':';
        }

        /// <summary>
        /// Converts a text into a label by appending a colon at the end if applicable.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="options">The options.</param>
        /// <returns>The text as label.</returns>
        public static string AsLabel(this string text, LabelOptions options)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder(text);
            // Only the first character is upper-cased, using the current culture; the rest stays
            // unchanged.
            if (options.HasFlag(LabelOptions.AsSentence))
            {
                result[0] = char.ToUpper(text[0], System.Globalization.CultureInfo.CurrentCulture);
            }

            // The colon is appended before the optional space, giving "Name: ".
            if (options.HasFlag(LabelOptions.NoColon) == false)
            {
                result.Append(':');
            }

            if (options.HasFlag(LabelOptions.AddSpace))
            {
                result.Append(' ');
            }

            return result.ToString();
        }

        /// <summary>
        /// Converts a text into a label by appending a colon at the end if applicable.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="mnemonic">The mnemonic.</param>
        /// <param name="options">The options.</param>
        /// <returns>The text as label.</returns>
        public static string AsLabel(this string text, char mnemonic, LabelOptions options)
        {
            // The mnemonic is added after the colon, so a mnemonic missing from the text is
            // appended as " (&x)" after the colon.
            text = text.AsLabel(options);
            return text.AddMnemonic(mnemonic);
        }

        /// <summary>
        /// Int the shown text, marks the first char of a mnemonic with a '&amp;'.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="mnemonic">The mnemonic.</param>
        /// <returns>The adjusted string.</returns>
        public static string AddMnemonic(this string text, char mnemonic)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            string mnemonicString = mnemonic.ToString();
            // Only the first case-insensitive occurrence is marked. An existing '&' in the text is
            // not escaped.
            int position = text.IndexOf(mnemonicString, System.StringComparison.OrdinalIgnoreCase);
            if (position != -1)
            {
                return text.Insert(position, "&");
            }

            return text + " (&" + mnemonicString + ")";
        }

        /// <summary>
        /// Converts text into a (proper) sentence by making the first 
        /// letter upper case if applicable.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The text as a sentence.</returns>
        public static string AsSentence(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder(text);
            result[0] = char.ToUpper(text[0], System.Globalization.CultureInfo.CurrentCulture);
            return result.ToString();
        }

        /// <summary>
        /// Converts text into a string denoting a continuous operation by appending three dots.
        /// </summary>
        /// <param name="text">The text to append the ellipsis to.</param>
        /// <returns>The ellipsis string.</returns>
        public static string AddEllipsis(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return text + "...";
        }

        /// <summary>
        /// Distributes a sequence of strings to lines.
        /// </summary>
        /// <param name="tokens">The tokens to distribute.</param>
        /// <param name="lineLengths">The length of the lines.
        /// The last length is taken for all lines, which didn't have an individual length.</param>
        /// <returns>
        /// The distributed lines.
        /// </returns>
        public static List<string> DistributeLines(IList<string> tokens, IList<int> lineLengths)
        {
            // Each entry of lineLengths is used for exactly one line. When the list runs out,
            // distribution stops; the last length is not reused.
            List<string> resultList = new List<string>();

            int line = 0;
            int pos = 0;
            string currentLine = string.Empty;

            while (pos < tokens.Count &&
                   line < lineLengths.Count)
            {
                // A fresh line takes the token without a leading space when the whole token fits.
                // The next branch then adds one separator space, which is counted by the + 1.
                if (currentLine.Length == 0 &&
                    tokens[pos].Length <= lineLengths[line])
                {
                    currentLine = tokens[pos];
                    pos++;
                }
                else if (currentLine.Length + tokens[pos].Length + 1 <= lineLengths[line])
                {
                    // This branch can be reached only with a non-empty line, because a token that
                    // failed the first test on an empty line also fails here. The empty-line check
                    // is therefore never true here.
                    currentLine += (currentLine.Length == 0 ? string.Empty : " ") + tokens[pos];
                    pos++;
                }
                else
                {
                    // A token longer than its line length is never placed. Each such attempt
                    // pushes the current, possibly empty, line and moves on until the lengths run
                    // out, so the result stops early with that token and later ones dropped.
                    resultList.Add(currentLine);
                    currentLine = string.Empty;
                    line++;
                }
            }

            // The last partial line is added only when every token was placed and a line length
            // was still open. If the lengths run out first, the tokens that were not placed are
            // silently lost.
            bool allStringsFit = pos >= tokens.Count;
            bool allLinesFilled = line >= lineLengths.Count;
            if (allStringsFit &&
                !allLinesFilled)
            {
                resultList.Add(currentLine);
            }

            return resultList;
        }

        /// <summary>
        /// Distributes a sequence of strings to lines.
        /// </summary>
        /// <param name="tokens">The tokens to distribute.</param>
        /// <param name="lineLengths">The length of the lines.
        /// The last length is taken for all lines, which didn't have an individual length.</param>
        /// <returns>
        /// The distributed lines.
        /// </returns>
        public static List<string> DistributeLines(IReadOnlyList<string> tokens, IReadOnlyList<int> lineLengths)
        {
            // Same algorithm as the IList overload; both must be kept in step when either is
            // changed.
            List<string> resultList = new List<string>();

            int line = 0;
            int pos = 0;
            string currentLine = string.Empty;

            while (pos < tokens.Count &&
                   line < lineLengths.Count)
            {
                if (currentLine.Length == 0 &&
                    tokens[pos].Length <= lineLengths[line])
                {
                    currentLine = tokens[pos];
                    pos++;
                }
                else if (currentLine.Length + tokens[pos].Length + 1 <= lineLengths[line])
                {
                    currentLine += (currentLine.Length == 0 ? string.Empty : " ") + tokens[pos];
                    pos++;
                }
                else
                {
                    resultList.Add(currentLine);
                    currentLine = string.Empty;
                    line++;
                }
            }

            bool allStringsFit = pos >= tokens.Count;
            bool allLinesFilled = line >= lineLengths.Count;
            if (allStringsFit &&
                allLinesFilled == false)
            {
                resultList.Add(currentLine);
            }

            return resultList;
        }

        /// <summary>
        /// Distributes a sequence of strings to lines.
        /// </summary>
        /// <param name="tokens">The tokens to distribute.</param>
        /// <param name="lineLengths">The length of the lines.
        /// The last length is taken for all lines, which didn't have an individual length.</param>
        /// <returns>
        /// The distributed lines.
        /// </returns>
        public static IEnumerable<string> DistributeLines(IEnumerable<string> tokens, IEnumerable<int> lineLengths)
        {
            // Enumerator variant of the same algorithm. Both sequences are enumerated only once,
            // and the enumerators are disposed on return.
            List<string> resultList = new List<string>();

            using System.Collections.Generic.IEnumerator<string> tokensEnumerator = tokens.GetEnumerator();
            using System.Collections.Generic.IEnumerator<int> lineLengthsEnumerator = lineLengths.GetEnumerator();

            bool tokensRemaining = tokensEnumerator.MoveNext();
            bool linesRemaining = lineLengthsEnumerator.MoveNext();
            string currentLine = string.Empty;

            while (tokensRemaining && linesRemaining)
            {
                if (currentLine.Length == 0 &&
                    tokensEnumerator.Current.Length <= lineLengthsEnumerator.Current)
                {
                    currentLine = tokensEnumerator.Current;
                    tokensRemaining = tokensEnumerator.MoveNext();
                }
                else if (currentLine.Length + tokensEnumerator.Current.Length + 1 <= lineLengthsEnumerator.Current)
                {
                    currentLine += (currentLine.Length == 0 ? string.Empty : " ") + tokensEnumerator.Current;
                    tokensRemaining = tokensEnumerator.MoveNext();
                }
                else
                {
                    resultList.Add(currentLine);
                    currentLine = string.Empty;
                    linesRemaining = lineLengthsEnumerator.MoveNext();
                }
            }

            // Matches allStringsFit && !allLinesFilled in the list overloads. MoveNext returning
            // false marks the sequence as exhausted.
            if (!tokensRemaining &&
                linesRemaining)
            {
                resultList.Add(currentLine);
            }

            return resultList;
        }

        /// <summary>
        /// Conditions which determine which value a coalesce operation picks.
        /// </summary>
        public enum CoalesceCondition
        {
            /// <summary>The value must not be <c>null</c>.</summary>
            NotNull = 0,

            /// <summary>The value must be neither <c>null</c> nor empty.</summary>
            NotNullOrEmpty = 1,

            /// <summary>The value must be neither <c>null</c> nor empty nor whitespace.</summary>
            NotNullOrWhiteSpace = 2,
        }
    }
}
