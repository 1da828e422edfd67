/*
 * Stores settings as registry values beneath the base key path held in Location. Each section
 * becomes a sub-key below that path, and each key becomes a value name. Paths are text whose first
 * segment names a hive; OpenKey and CreateKey split at the first backslash and open or create the
 * rest beneath that hive. When WritePersistent is false, writes and removals go to an in-memory
 * SettingsDictionary, and reads consult that dictionary first once it exists. Strings are stored
 * as REG_SZ and booleans as DWORD 1 or 0.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using Microsoft.Win32;
using System.Globalization;
using System.IO;

namespace Utilities.Settings
{
    /// <summary>
    /// Ist eine Implementierung für SettingsBase ...
    /// </summary>
    public class SettingsRegistry : SettingsBase
    {
        private readonly string mLocation;

        private static readonly CultureInfo ciInvariantCulture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Matches hive names case-insensitively and returns null for anything else; callers treat
        /// null as a failed open.
        /// </summary>
        private static RegistryKey GetRootKey(string name)
        {
            if (name.Equals("HKEY_CURRENT_USER", StringComparison.OrdinalIgnoreCase)) return Registry.CurrentUser;
            if (name.Equals("HKEY_LOCAL_MACHINE", StringComparison.OrdinalIgnoreCase)) return Registry.LocalMachine;
            if (name.Equals("HKEY_CLASSES_ROOT", StringComparison.OrdinalIgnoreCase)) return Registry.ClassesRoot;
            if (name.Equals("HKEY_USERS", StringComparison.OrdinalIgnoreCase)) return Registry.Users;
            if (name.Equals("HKEY_CURRENT_CONFIG", StringComparison.OrdinalIgnoreCase)) return Registry.CurrentConfig;

            return null;
        }

        /// <summary>
        /// The name needs at least one backslash, so a bare HKEY_CURRENT_USER returns null, while
        /// HKEY_CURRENT_USER\Software opens Software under the current-user hive. The key is opened
        /// read-only unless writable is set, and the result is also null when the sub-key does not
        /// exist.
        /// </summary>
        private static RegistryKey OpenKey(string name, bool writable = false)
        {
            int index = name.IndexOf('\\');
            if (index < 0) return null;

            RegistryKey key = GetRootKey(name.Substring(0, index));
            if (key == null) return null;

            return key.OpenSubKey(name.Substring(index + 1, name.Length - index - 1), writable);
        }

        /// <summary>
        /// Uses the same split as OpenKey but creates any missing sub-keys along the path and opens
        /// the final key for writing.
        /// </summary>
        private static RegistryKey CreateKey(string name)
        {
            int index = name.IndexOf('\\');
            if (index < 0) return null;

            RegistryKey key = GetRootKey(name.Substring(0, index));
            if (key == null) return null;

            return key.CreateSubKey(name.Substring(index + 1, name.Length - index - 1));
        }

        /// <summary>overridden property</summary>
        public override string Location
        {
            get
            {
                return mLocation;
            }
        }

        /// <summary>
        /// Created only on the first write or removal while WritePersistent is false. Reads check
        /// IsValueCreated first, so they skip it until then.
        /// </summary>
        readonly private Lazy<SettingsDictionary> SettingsOverride = new Lazy<SettingsDictionary>(() => new SettingsDictionary());

        public bool WritePersistent { get; } = true;

        /// <summary>
        /// Erzeugt diese Einstellungsklasse für on übergebenen Location-Pfad
        /// </summary>
        /// <param name="location">Der Ablageort für die Einstellungsinformationen.</param>
        public SettingsRegistry(string location, bool writePersistent = true) : base(null)
        {
            mLocation = location;
            WritePersistent = writePersistent;
        }

        /// <summary>
        /// With an empty location and persistent writing, every read, write and removal below
        /// returns false.
        /// </summary>
        public SettingsRegistry() : this("", true)
        {

        }

        /// <summary>
        /// A separator is inserted only when Location lacks a trailing one. For example, location
        /// HKEY_CURRENT_USER\Software\App with section Main gives
        /// HKEY_CURRENT_USER\Software\App\Main, and the same result comes from a location ending in
        /// a backslash.
        /// </summary>
        protected string GetFullPath(string section)
        {
            //Setzt sich der vollständige Pfad zusammen aus dem Standardpfad
            //und der Ressource die angefragt wurde zusammen
            if (!mLocation.EndsWith("\\", StringComparison.Ordinal))
            {
                return mLocation + "\\" + section;
            }
            return mLocation + section;
        }

        /// <summary>
        /// Returns true whenever the key opens, even if the value name is absent; GetValue then
        /// yields null. Only a missing or unopenable key, or one of the caught IO, security or
        /// access exceptions, gives false.
        /// </summary>
        protected bool GetRegistryValue(string section, string key, out object value)
        {
            value = null;

            section = GetFullPath(section);

            using (RegistryKey keyRoot = OpenKey(section))
            {
                if (keyRoot == null) return false;

                try
                {
                    value = keyRoot.GetValue(key);
                    return true;
                }
                catch (Exception ex) when (ex is System.IO.IOException || ex is SecurityException || ex is UnauthorizedAccessException)
                {
                    return false;

                }
            }
        }
        /// <summary>
        /// Lädt einen bestimmten Einstellungswert aus der Registry
        /// </summary>
        /// <param name="section">Der Standardpfad zu dem gesuchten Einstellungswert</param>
        /// <param name="key">Die Ressource die gesehen werden soll</param>
        /// <param name="value">Der geladene Einstellungswert</param>
        /// <param name="defaultValue">Falls für gewählten Einstellungswert kein Eintrag gefunden wurde wird dieser Wert verwendet</param>
        /// <returns>True: Falls die Ressource in der Registry gefunden wurde. False: Falls die Ressource nicht gefunden wurde</returns>
        public override bool GetString(string section, string key, out string value, string defaultValue)
        {
            // An override hit wins. On a miss, the out value the override produced is replaced
            // with defaultValue on the next step.
            if (SettingsOverride.IsValueCreated && SettingsOverride.Value.GetString(section, key, out value, defaultValue))
                return true;
            //Standardwert zuordnen
            value = defaultValue;

            if (string.IsNullOrEmpty(mLocation))
                return false;

            object result;
            if (GetRegistryValue(section, key, out result))
            {
                // Converts whatever registry type was stored using invariant culture. A missing
                // value converts to an empty string, and like a stored empty string it reports
                // false with defaultValue.
                value = Convert.ToString(result, ciInvariantCulture);
                if (!string.IsNullOrEmpty(value))
                    return true;
                else
                {
                    value = defaultValue;
                    return false;
                }
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }

        public override bool GetBoolean(string section, string key, out bool value, bool defaultValue)
        {
            if (SettingsOverride.IsValueCreated && SettingsOverride.Value.GetBoolean(section, key, out value, defaultValue))
                return true;
            value = defaultValue;

            if (string.IsNullOrEmpty(mLocation))
                return false;

            object result;
            bool r;
            if (GetRegistryValue(section, key, out result))
            {
                // A missing value returns false with value still set to defaultValue.
                if (result == null)
                    return false;

                try
                {
                    // Any numeric value converts, and nonzero means true: DWORD 1 gives true and
                    // the string 0 gives false. Text such as true fails conversion and falls back
                    // to the inherited GetBoolean, whose result is returned.
                    value = Convert.ToInt32(result, ciInvariantCulture) != 0;
                    r = true;
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                {
                    r = base.GetBoolean(section, key, out value, defaultValue);
                }
            }
            else
            {
                value = defaultValue;
                return false;
            }

            return r;
        }
        /// <summary>
        /// Creates the full section key path if needed before writing. Returns false for an unknown
        /// hive, a path without a backslash, or any of the listed exceptions.
        /// </summary>
        protected bool SetRegistryValue(string section, string key, object value, RegistryValueKind valueKind)
        {
            section = GetFullPath(section);

            using (RegistryKey keyRoot = CreateKey(section))
            {
                if (keyRoot == null) return false;

                try
                {
                    keyRoot.SetValue(key, value, valueKind);
                    return true;
                }
                catch (Exception ex) when (ex is ArgumentNullException || ex is ArgumentException || ex is UnauthorizedAccessException || ex is SecurityException || ex is IOException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Speichert den Wert "value" in der Registry unter der Ressource "section"
        /// </summary>
        /// <param name="section">Der Standardpfad zu dem der Einstellungswert hinzugefügt werden soll</param>
        /// <param name="key">Der Ressourcenwert unter dem dieser Einstellungswert gespeichert werden soll</param>
        /// <param name="value">Der Einstellungswert der zugeordnet werden soll</param>
        /// <returns>True: Falls der Einstellungswert erfolgreich in der Registry gespeichert wurde. False: Falls beim Erstellen/Speichern ein Fehler aufgetreten ist</returns>
        public override bool SetString(string section, string key, string value)
        {
            // Non-persistent mode never touches the registry, even when Location is empty.
            if (!WritePersistent)
                return SettingsOverride.Value.SetString(section, key, value);

            if (string.IsNullOrEmpty(mLocation))
                return false;

            return SetRegistryValue(section, key, value, RegistryValueKind.String);
        }

        public override bool SetBoolean(string section, string key, bool value)
        {
            if (!WritePersistent)
                return SettingsOverride.Value.SetBoolean(section, key, value);

            if (string.IsNullOrEmpty(mLocation))
                return false;

            // Stored as DWORD 1 or 0, which matches the nonzero check in GetBoolean.
            return SetRegistryValue(section, key, value ? 1 : 0, RegistryValueKind.DWord);
        }

        public override bool Remove(string section, string key)
        {
            if (!WritePersistent)
                return SettingsOverride.Value.Remove(section, key);

            if (string.IsNullOrEmpty(mLocation))
                return false;

            section = GetFullPath(section);

            // Opened writable because DeleteValue needs write access; a missing key returns false.
            using (RegistryKey keyRoot = OpenKey(section, true))
            {
                if (keyRoot == null) return false;

                try
                {
                    // DeleteValue with only a name throws ArgumentException when the value does
                    // not exist, so removing an absent value returns false.
                    keyRoot.DeleteValue(key);
                    return true;
                }
                catch (Exception ex) when (ex is ArgumentException || ex is UnauthorizedAccessException || ex is SecurityException)
                {
                    return false;
                }
            }
        }
    }
}
