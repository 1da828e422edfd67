using System;
using System.Runtime.Versioning;
using System.Security;
namespace Utilities.Settings {
    /////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>   A settings environment. </summary>
	public class SettingsEnvironment : SettingsBase {
        /// <summary>
        /// Created only on the first non-persistent write, and read before the real environment.
        /// </summary>
        private readonly Lazy<SettingsDictionary> SettingsOverride = new(() => new SettingsDictionary());

        /// <summary>   Gets a value indicating whether the write persistent.   </summary>
        /// <value> True if write persistent, false if not. </value>
        public bool WritePersistent { get; }

        /// <summary>   Gets the storage target.  </summary>
        /// <value> The storage target. </value>
        public EnvironmentVariableTarget StorageTarget { get; }

        /// <summary>   Initializes a new instance of the <see cref="SettingsEnvironment"/> class. </summary>
        /// <param name="storageTarget">    (Optional) Target for the storage.  </param>
        /// <param name="writePersistent">  (Optional) True to write persistent.    </param>
        public SettingsEnvironment(EnvironmentVariableTarget storageTarget = EnvironmentVariableTarget.Process, bool writePersistent = true) : base() {
            StorageTarget = storageTarget;
            WritePersistent = writePersistent;
        }

        /// <summary>   Gets the location.   </summary>
        /// <value> This settings cannot be exported.   </value>
        public override string Location => string.Empty;

        /// <summary>   Gets a string.    </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
		public override bool GetString(string section, string key, out string value, string defaultValue) {
			if (SettingsOverride.IsValueCreated && SettingsOverride.Value.GetString(section, key, out value, defaultValue)) {
				return true;
			}
			
            // The section is ignored; only the key names the variable.
            value = Environment.GetEnvironmentVariable(key, StorageTarget);
			// An empty or missing variable counts as not found, so an empty value can never be
			// read back.
			if (string.IsNullOrEmpty(value)) {
				value = defaultValue;
				return false;
			}
			return true;
		}

        /// <summary>   Sets a string.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
		[ResourceExposure(ResourceScope.Machine)]
        public override bool SetString(string section, string key, string value) {
            if (!WritePersistent) {
    	    	return SettingsOverride.Value.SetString(section, key, value);
            }

			try {
    			// Writing an empty value deletes the variable, which is why such a value reads
    			// back as missing.
    			Environment.SetEnvironmentVariable(key, value, StorageTarget);
    			return true;
			} catch (Exception ex) when (ex is ArgumentNullException or ArgumentException or NotSupportedException or SecurityException) {
				return false;
			}
		}

        /// <summary>   Removes the given section and key.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        [ResourceExposure(ResourceScope.Machine)]
        public override bool Remove(string section, string key) {
            if (!WritePersistent) {
    	    	return SettingsOverride.Value.Remove(section, key);
            }

            try {
    			// A null value deletes the variable; an absent variable still returns true.
    			Environment.SetEnvironmentVariable(key, null, StorageTarget);
    			return true;
			} catch (Exception ex) when (ex is ArgumentNullException or ArgumentException or NotSupportedException or SecurityException) {
				return false;
			}
        }
    }
}
