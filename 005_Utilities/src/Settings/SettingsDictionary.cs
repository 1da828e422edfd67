using System;
using System.Collections.Generic;
namespace Utilities.Settings {
    /////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>   A settings dictionary.  </summary>
	public class SettingsDictionary : SettingsBase {
        /// <summary>
        /// Keys join section and key, so lookups are exact and case-sensitive.
        /// </summary>
        private readonly Dictionary<string, string> Dictionary;

        /// <summary>   Initializes a new instance of the <see cref="SettingsDictionary"/> class.    </summary>
        public SettingsDictionary() : base() => Dictionary = new Dictionary<string, string>();

        /// <summary>   Initializes a new instance of the <see cref="SettingsDictionary"/> class.    </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null.   </exception>
        /// <param name="settings"> The settings.   </param>
        public SettingsDictionary(SettingsDictionary settings) : base() => 
            Dictionary = new Dictionary<string, string>(settings is not null ? settings.Dictionary : throw new ArgumentNullException(nameof(settings)));

        /// <summary>   Assigns.    </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null.   </exception>
        /// <param name="settings"> The settings.   </param>
        /// <param name="clear">    (Optional) True to clear.    </param>
        public void Assign(SettingsDictionary settings, bool clear = true) {
			if (settings is null) {
                throw new ArgumentNullException(nameof(settings));
            }
			if (clear) {
				Dictionary.Clear();
			}
			// Existing keys are overwritten; when clear is false, keys not in the source stay.
			foreach (KeyValuePair<string, string> LPair in settings.Dictionary) {
				Dictionary[LPair.Key] = LPair.Value;
			}
		}


        /// <summary>   Dictionary key.  </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   A string. </returns>
        protected virtual string DictionaryKey(string section, string key) => "["+(section??string.Empty)+"]."+(key??string.Empty);

        /// <summary>   Gets the location.   </summary>
        /// <value> This settings cannot be exported.   </value>
        public override string Location => string.Empty;

        /// <summary>   Sets a string.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool SetString(string section, string key, string value) {
			Dictionary[DictionaryKey(section, key)] = value;
			return true;
        }

        /// <summary>   Gets a string.    </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool GetString(string section, string key, out string value, string defaultValue) {
			bool LRet = Dictionary.TryGetValue(DictionaryKey(section, key), out value);
			if (!LRet) {
				value = defaultValue;
            }
            return LRet;
        }

        /// <summary>   Removes the given section and key.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool Remove(string section, string key) => Dictionary.Remove(DictionaryKey(section, key));
    }
}
