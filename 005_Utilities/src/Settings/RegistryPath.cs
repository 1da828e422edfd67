/*
 * Models a registry path as an immutable list of key names, split on backslashes with empty
 * segments dropped. The text form is rebuilt by joining those names with a backslash. Appending
 * never changes an instance: Append and the + operators build a new RegistryPath from this
 * instance's parts plus the split sub-keys, or hand back an unchanged instance when there is
 * nothing to add. An implicit conversion to string and an explicit conversion from string connect
 * it to string-based code.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.Win32;
using Utilities.Collections;
using Utilities.Strings;

namespace Utilities.Settings
{
    /// <summary>
    /// Ein aus einzelnen Schlüsselnamen zusammengesetzter Registry-Pfad
    /// </summary>
    public class RegistryPath
    {
        public IImmutableList<string> Parts { get; }

        public string Value
        {
            get
            {
                return StrUtils.JoinAsString(Parts, "\\");
            }
        }

        public bool IsRoot
        {
            get
            {
                // True when the first segment matches one of the five hive names in rootKeys. The
                // dictionary uses the default case-sensitive string comparison, so
                // hkey_local_machine in lower case does not count.
                return Parts.Count > 0 && rootKeys.ContainsKey(Parts[0]);
            }
        }

        public RegistryPath(string path)
        {
            // Rejects only null and empty input; a string made solely of backslashes passes and
            // yields zero parts.
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path", "path may not be null or empty");

            // RemoveEmptyEntries collapses doubled, leading and trailing separators, so
            // HKEY_CURRENT_USER\\Software\ gives just the two parts HKEY_CURRENT_USER and
            // Software.
            string[] parts = path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            Parts = parts.ToImmutableArray();
        }

        public RegistryPath(params string[] subKeys) : this((IEnumerable<string>)subKeys)
        {
        }

        public RegistryPath(IEnumerable<string> subKeys)
        {
            if (subKeys == null)
                throw new ArgumentNullException("subKeys");

            List<string> parts = new List<string>();
            // Each element may itself contain backslashes and is split the same way, so the
            // elements A\B and C give three parts.
            foreach (string subKey in subKeys)
            {
                parts.AddRange(subKey.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries));
            }
            Parts = parts.ToImmutableArray();
        }

        protected RegistryPath(RegistryPath root, IEnumerable<string> subKeys)
        {
            if (root == null)
                throw new ArgumentNullException("root");

            // With no sub-keys, the root's immutable part list is shared directly instead of being
            // copied.
            if (subKeys == null || !subKeys.Any())
            {
                Parts = root.Parts;
                return;
            }

            List<string> parts = new List<string>(root.Parts);
            foreach (string subKey in subKeys)
            {
                parts.AddRange(subKey.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries));
            }
            Parts = parts.ToImmutableArray();
        }

        public RegistryPath Append(RegistryPath subKeys)
        {
            if (subKeys == null)
                return this;

            return new RegistryPath(this, subKeys.Parts);
        }

        public RegistryPath Append(params string[] subKeys)
        {
            return new RegistryPath(this, (IEnumerable<string>)subKeys);
        }

        public RegistryPath Append(IEnumerable<string> subKeys)
        {
            return new RegistryPath(this, subKeys);
        }

        /// <summary>
        /// A null path converts to an empty string rather than throwing.
        /// </summary>
        public static implicit operator string(RegistryPath path)
        {
            if (path == null)
                return string.Empty;

            return path.Value;
        }

        public static explicit operator RegistryPath(string path)
        {
            return new RegistryPath(path);
        }

        public static RegistryPath operator +(RegistryPath root, string subKey)
        {
            if (root == null)
                throw new ArgumentNullException("root");

            // Whitespace-only sub-keys are ignored and the root itself is returned, whereas Append
            // would keep a whitespace segment as a part.
            if (string.IsNullOrWhiteSpace(subKey))
                return root;

            return root.Append(new string[] { subKey });
        }

        public static RegistryPath operator +(RegistryPath root, RegistryPath subKey)
        {
            if (root == null)
                throw new ArgumentNullException("root");

            if (subKey == null)
                return root;

            return root.Append(subKey);
        }

        public override string ToString()
        {
            return Value;
        }

        public static RegistryPath ToRegistryPath(RegistryPath left, RegistryPath right)
        {
            return left + right;
        }

        /// <summary>
        /// Lookup table for IsRoot, mapping each hive's full name to its predefined RegistryKey.
        /// </summary>
        private static readonly ImmutableDictionary<string, RegistryKey> rootKeys = new KeyValuePairEnumerable<string, RegistryKey>()
        {
            { "HKEY_CURRENT_USER", Registry.CurrentUser },
            { "HKEY_LOCAL_MACHINE", Registry.LocalMachine },
            { "HKEY_CLASSES_ROOT", Registry.ClassesRoot },
            { "HKEY_USERS", Registry.Users },
            { "HKEY_CURRENT_CONFIG", Registry.CurrentConfig }
        }.ToImmutableDictionary();
    }
}
