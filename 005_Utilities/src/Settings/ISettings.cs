/*
 * Typed settings are addressed by section and key. Each type has two getters: one fills an out
 * value, taking defaultValue when it has no value to give, and returns a bool, while the other
 * returns an Option. Setters take a plain value or an Option and return a bool. Email Parameters
 * reads only through the out form and ignores the returned bool.
 */
using System;
using System.Globalization;
using Utilities.Optional;

namespace Utilities.Settings {
	/// <summary>
	/// Settings store read and written by section and key (ini file, registry, command line ...);
	/// see <see cref="SettingsBase"/>.
	/// </summary>
	public interface ISettings {
		string Location { get; }
		CultureInfo CultureInfo { get; }

		/// <summary>
		/// defaultValue is "" unless the caller gives one. Email Parameters passes its own
		/// defaults, such as "localhost" for SmtpHost, and 25 for SmtpPort through GetInteger.
		/// </summary>
		bool GetString(string section, string key, out string value, string defaultValue = "");
		bool Remove(string section, string key);
		bool SetString(string section, string key, string value);
		Option<string> GetString(string section, string key);
		bool GetInteger(string section, string key, out int value, int defaultValue = 0);
		Option<int> GetInteger(string section, string key);
		bool GetLong(string section, string key, out long value, long defaultValue = 0);
		Option<long> GetLong(string section, string key);
		bool GetDecimal(string section, string key, out decimal value, decimal defaultValue = 0);
		Option<decimal> GetDecimal(string section, string key);
		bool GetBoolean(string section, string key, out bool value, bool defaultValue = false);
		Option<bool> GetBoolean(string section, string key);
		/// <summary>
		/// From here on defaultValue has no default of its own, so callers of the DateTime, date,
		/// time and TimeSpan getters must always pass one, unlike the string, integer, long,
		/// decimal and boolean getters.
		/// </summary>
		bool GetDateTime(string section, string key, out DateTime value, DateTime defaultValue);
		Option<DateTime> GetDateTime(string section, string key);
		bool GetDate(string section, string key, out DateTime value, DateTime defaultValue);
		Option<DateTime> GetDate(string section, string key);
		bool GetTime(string section, string key, out TimeSpan value, TimeSpan defaultValue);
		Option<TimeSpan> GetTime(string section, string key);
		bool GetTimeSpan(string section, string key, out TimeSpan value, TimeSpan defaultValue);
		Option<TimeSpan> GetTimeSpan(string section, string key);
		/// <summary>
		/// Each Set method has a plain-value overload and an Option overload; what passing None
		/// writes or removes is left to the implementation.
		/// </summary>
		bool SetString(string section, string key, Option<string> value);
		bool SetInteger(string section, string key, int value);
		bool SetInteger(string section, string key, Option<int> value);
		bool SetLong(string section, string key, long value);
		bool SetLong(string section, string key, Option<long> value);
		bool SetDecimal(string section, string key, decimal value);
		bool SetDecimal(string section, string key, Option<decimal> value);
		bool SetBoolean(string section, string key, bool value);
		bool SetBoolean(string section, string key, Option<bool> value);
		bool SetDateTime(string section, string key, DateTime value);
		bool SetDateTime(string section, string key, Option<DateTime> value);
		bool SetDate(string section, string key, DateTime value);
		bool SetDate(string section, string key, Option<DateTime> value);
		bool SetTime(string section, string key, TimeSpan value);
		bool SetTime(string section, string key, Option<TimeSpan> value);
		bool SetTimeSpan(string section, string key, TimeSpan value);
		bool SetTimeSpan(string section, string key, Option<TimeSpan> value);
	}
}
