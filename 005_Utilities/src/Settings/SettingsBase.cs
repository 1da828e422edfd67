using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using Utilities.IO.Parser;
using Utilities.Optional;
namespace Utilities.Settings { 
    /////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>   A settings base.    </summary>
	public abstract class SettingsBase : ISettings {
        /// <summary>   Gets true string values.    </summary>
        /// <value> true string values. </value>
        private static readonly string[] trueStringValues = { "true", "1", "j", "ja", "wahr" };

        /// <summary>   Gets false string values.   </summary>
        /// <value> false string values.    </value>
        private static readonly string[] falseStringValues = { "false", "0", "n", "nein", "falsch" };

        /// <summary>   Gets the location.   </summary>
        /// <value> An empty string is the location is not known or irrelevant.  </value>
        public abstract string Location {get;}

        /// <summary>   Gets the culture information.    </summary>
        /// <value> Information describing the culture.  </value>
        public CultureInfo CultureInfo { get; }

        /// <summary>   Initializes a new instance of the <see cref="SettingsBase"/> class.  </summary>
        /// <param name="cultureInfo">  Information describing the culture.    </param>
        protected SettingsBase (CultureInfo cultureInfo = null) =>
            CultureInfo = cultureInfo ?? CultureInfo.InvariantCulture;

        /// <summary>   Gets a string.    </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public abstract bool GetString(string section, string key, out string value, string defaultValue);

        /// <summary>   Removes the given section and key from the settings. </summary>
        /// <param name="section">  The section.    </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public abstract bool Remove(string section, string key);

        /// <summary>   Sets the string.  </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public abstract bool SetString(string section, string key, string value);

        /// <summary>   Gets a string.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   The string.  </returns>
        [Pure]
        public virtual Option<string> GetString(string section, string key) {
            // virtual for unit testing
            return GetString(section, key, out string LValue, string.Empty)
                ? LValue ?? string.Empty
                : None.Value;
        }

        /// <summary>   Gets an integer.   </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool GetInteger(string section, string key, out int value, int defaultValue) {
            value = defaultValue;
            // NumberStyles.Any accepts thousands separators, currency symbols and parentheses in
            // the given culture; a value that overflows int fails.
            bool LRet = GetString(section, key, out string LValue, string.Empty) && int.TryParse(LValue, NumberStyles.Any, CultureInfo, out value);
            // TryParse writes 0 on failure, so the default has to be restored here.
            if (!LRet)
                value = defaultValue;
            return LRet;
        }

        /// <summary>   Gets an integer.   </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   The integer.  </returns>
        [Pure]
        public virtual Option<int> GetInteger(string section, string key) {
            // virtual for unit testing
            return GetInteger(section, key, out int LValue, 0)
                ? LValue
                : None.Value;
        }

        /// <summary>   Gets a long.   </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool GetLong(string section, string key, out long value, long defaultValue) {
            value = defaultValue;
            // Same rules as GetInteger, using the 64-bit range.
            bool LRet = GetString(section, key, out string LValue, string.Empty) && long.TryParse(LValue, NumberStyles.Any, CultureInfo, out value);
            if (!LRet)
                value = defaultValue;
            return LRet;
        }

        /// <summary>   Gets a long.   </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   The long.  </returns>
        [Pure]
        public virtual Option<long> GetLong(string section, string key) {
            // virtual for unit testing
            return GetLong(section, key, out long LValue, 0)
                ? LValue
                : None.Value;
        }

        /// <summary>   Gets a decimal.    </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool GetDecimal(string section, string key, out decimal value, decimal defaultValue) {
            value = defaultValue;
            // Invariant text as written by SetDecimal is tried first; otherwise the value is
            // parsed with this instance's culture.
            bool LRet = GetString(section, key, out string LValue, string.Empty)
                && (decimal.TryParse(LValue, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                    || decimal.TryParse(LValue, NumberStyles.Any, CultureInfo, out value));
            if (!LRet)
                value = defaultValue;
            return LRet;
        }

        /// <summary>   Gets a decimal.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   The decimal.  </returns>
        [Pure]
        public virtual Option<decimal> GetDecimal(string section, string key) {
            // virtual for unit testing
            return GetDecimal(section, key, out decimal LValue, 0)
                ? LValue
                : None.Value;
        }

        /// <summary>   Gets a boolean.   </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool GetBoolean(string section, string key, out bool value, bool defaultValue) {
            value = defaultValue;
            if (GetString(section, key, out string LValue, string.Empty)) {
                StringComparison sc = StringComparison.OrdinalIgnoreCase;
                // Matching ignores case, so "JA" and "True" both count as true; any other text,
                // including empty, fails and keeps the default.
                if (Array.FindIndex(trueStringValues, s => string.Equals(s, LValue, sc)) != -1) {
                    value = true;
                    return true;
                }
                if (Array.FindIndex(falseStringValues, s => string.Equals(s, LValue, sc)) != -1) {
                    value = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>   Gets a boolean.   </summary>
        /// <param name="section"> The section. </param>
        /// <param name="key">     The key.    </param>
        /// <returns>   The boolean.  </returns>
        [Pure]
        public virtual Option<bool> GetBoolean(string section, string key) {
            // virtual for unit testing
            return GetBoolean(section, key, out bool LValue, false)
                ? LValue
                : None.Value;
        }

        /// <summary>   Gets the date time.  </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool GetDateTime(string section, string key, out DateTime value, DateTime defaultValue) {
            // Parsed with this instance's culture and surrounding white space allowed; when
            // parsing fails the out value is the default.
            if (GetString(section, key, out string LValue, string.Empty) && DateTime.TryParse(LValue, CultureInfo, DateTimeStyles.AllowWhiteSpaces, out value))
                return true;
            value = defaultValue;
            return false;
        }

        /// <summary>   Gets the date time.  </summary>
        /// <param name="section"> The section. </param>
        /// <param name="key">     The key.    </param>
        /// <returns>   The date time.    </returns>
        [Pure]
        public virtual Option<DateTime> GetDateTime(string section, string key) {
            // virtual for unit testing
            return GetDateTime(section, key, out DateTime LValue, DateTime.MinValue)
                ? LValue
                : None.Value;
        }

        /// <summary>   Gets a date.  </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool GetDate(string section, string key, out DateTime value, DateTime defaultValue) {
            if (GetDateTime(section, key, out DateTime LValue, defaultValue)) {
                // The time part is dropped; for example 2020-05-01 13:45 gives 2020-05-01 00:00.
                value = LValue.Date;
                return true;
            }
            // The default is truncated to midnight too, so callers always get a date-only value.
            value = defaultValue.Date;
            return false;
        }

        /// <summary>   Gets a date.  </summary>
        /// <param name="section"> The section. </param>
        /// <param name="key">     The key.    </param>
        /// <returns>   The date. </returns>
        [Pure]
        public virtual Option<DateTime> GetDate(string section, string key) {
            // virtual for unit testing
            return GetDate(section, key, out DateTime LValue, DateTime.MinValue)
                ? LValue
                : None.Value;
        }

        /// <summary>   Gets a time.  </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool GetTime(string section, string key, out TimeSpan value, TimeSpan defaultValue) {
            // Any parsable date-time works and its date is ignored; for example "2020-05-01
            // 13:45:10" gives 13:45:10.
            if (GetDateTime(section, key, out DateTime LValue, DateTime.MinValue)) {
                value = LValue.TimeOfDay;
                return true;
            }
            value = defaultValue;
            return false;
        }

        /// <summary>   Gets a time.  </summary>
        /// <param name="section"> The section. </param>
        /// <param name="key">     The key.    </param>
        /// <returns>   The time. </returns>
        [Pure]
        public virtual Option<TimeSpan> GetTime(string section, string key) {
            // virtual for unit testing
            return GetTime(section, key, out TimeSpan LValue, TimeSpan.Zero)
                ? LValue
                : None.Value;
        }

        /// <summary>   Gets time span.    </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool GetTimeSpan(string section, string key, out TimeSpan value, TimeSpan defaultValue) {
            if (GetString(section, key, out string LValue, string.Empty)) {
                // A fresh parser on each call, set to this instance's culture.
                ParserTimeSpan LParser = new ParserTimeSpan() { CultureInfo = CultureInfo };
                if (LParser.Parse(LValue, out value, defaultValue))
                    return true;
            }
            value = defaultValue;
            return false;
        }

        /// <summary>   Gets a time span.   </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   The time span.  </returns>
        [Pure]
        public virtual Option<TimeSpan> GetTimeSpan(string section, string key) {
            // virtual for unit testing
            return GetTimeSpan(section, key, out TimeSpan LValue, TimeSpan.Zero)
                ? LValue
                : None.Value;
        }

        /// <summary>   Sets a string.   </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetString(string section, string key, Option<string> value) =>
            value.MapAndReduce(v => SetString(section, key, v), () => Remove(section, key));

        /// <summary>   Sets an integer.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetInteger(string section, string key, int value) =>
            SetString (section, key, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>   Sets an integer.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetInteger(string section, string key, Option<int> value) =>
            value.MapAndReduce(v => SetInteger(section, key, v), () => Remove(section, key));

        /// <summary>   Sets a long.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetLong(string section, string key, long value) =>
            SetString(section, key, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>   Sets a long.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetLong(string section, string key, Option<long> value) =>
            value.MapAndReduce(v => SetLong(section, key, v), () => Remove(section, key));

        /// <summary>   Sets a decimal.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetDecimal(string section, string key, decimal value) =>
            SetString(section, key, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>   Sets a decimal.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetDecimal(string section, string key, Option<decimal> value) =>
            value.MapAndReduce(v => SetDecimal(section, key, v), () => Remove(section, key));

        /// <summary>   Sets a boolean.   </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetBoolean(string section, string key, bool value) =>
            SetString(section, key, value ? "true" : "false");

        /// <summary>   Sets a boolean.   </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetBoolean(string section, string key, Option<bool> value) =>
            value.MapAndReduce(v => SetBoolean(section, key, v), () => Remove(section, key));

        /// <summary>   Sets the date time.  </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetDateTime(string section, string key, DateTime value) =>
            SetString(section, key, value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

        /// <summary>   Sets the date time.  </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetDateTime(string section, string key, Option<DateTime> value) =>
            value.MapAndReduce(v => SetDateTime(section, key, v), () => Remove(section, key));

        /// <summary>   Sets a date.  </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetDate(string section, string key, DateTime value) =>
            SetString(section, key, value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

        /// <summary>   Sets a date.  </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetDate(string section, string key, Option<DateTime> value) =>
            value.MapAndReduce(v => SetDate(section, key, v.Date), () => Remove(section, key));

        /// <summary>   Sets a time.  </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetTime(string section, string key, TimeSpan value) {
            // Days and milliseconds are dropped, so 1 day 02:03:04.5 is stored as 02:03:04.
            value = new TimeSpan(0, value.Hours, value.Minutes, value.Seconds, 0);
            return SetString(section, key, value.ToString());
        }

        /// <summary>   Sets a time.  </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetTime(string section, string key, Option<TimeSpan> value) =>
            value.MapAndReduce(v => SetTime(section, key, v), () => Remove(section, key));

        /// <summary>   Sets the time span.   </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetTimeSpan(string section, string key, TimeSpan value) =>
            SetString(section, key, string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", value.Days * 24 + value.Hours, value.Minutes, value.Seconds));

        /// <summary>   Sets the time span.   </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public virtual bool SetTimeSpan(string section, string key, Option<TimeSpan> value) =>
            value.MapAndReduce(v => SetTimeSpan(section, key, v), () => Remove(section, key));
    }

}
