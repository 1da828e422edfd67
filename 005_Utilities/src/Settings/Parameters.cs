using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Utilities.Strings;
namespace Utilities.Settings {
   	/////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>   Parameters, usually set once per program. It's more or less a
    /// 			thread-specific singleton.  </summary>
	/// <remarks>   2021-10-01. </remarks>
	public sealed class Parameters {
        /// <summary>
        /// Fallback used when no instance has been pushed on the current thread's stack.
        /// </summary>
        private static readonly Lazy<Parameters> mDefaultInstance = new(() => new Parameters());
		/// <summary>
		/// Each thread has its own stack, so an instance pushed on one thread is never seen by
		/// another.
		/// </summary>
		private static readonly ThreadLocal<Stack<Parameters>> Instances = new(() => new Stack<Parameters>());

		/// <summary>   Gets the settings ini file, if any.    </summary>
        /// <value> The ini file settings.  </value>
		public SettingsIniFile IniFile { get; private set; }

        /// <summary>   Gets the settings registry, if any.   </summary>
        /// <value> The registry settings.  </value>
		public SettingsRegistry Registry { get; private set; }

		/// <summary>   Gets the settings commandline.    </summary>
        /// <value> The commandline settings.  </value>
		public SettingsCommandline Commandline { get; private set; }

        /// <summary>   Gets the applications settings.    </summary>
        /// <value> The settings.   </value>
		public SettingsCollection Settings { get; private set; } // note: always readonly collection

        /// <summary>   Gets or sets the start directory.   </summary>
        /// <value> The start directory.    </value>
        public string StartDirectory { get; set; }

        /// <summary>   Parameters.    </summary>
		/// <remarks> 2021-10-01. </remarks>
		private Parameters() {
			// Read once at construction; later changes to the current directory do not move
			// StartDirectory.
			StartDirectory = System.IO.Directory.GetCurrentDirectory();
			Commandline = SettingsCommandline.Standard;
			// IniFile and Registry are still null while these getters run, so the getters take the
			// fallback path instead of returning Location.
			IniFile = new SettingsIniFile(IniFileName, true);
			Registry = new SettingsRegistry(RegistryPath, true);
			// Order sets priority: the collection returns the first source that has the key, so
			// registry values win over the ini file.
			Settings = new() {
				Registry,
				IniFile,
			};
		}

        /// <summary>   Gets or sets the pathname of the registry.    </summary>
        /// <value> The full pathname of the registry key, e. g. "HKEY_CURRENT_USER\Software\CompanyName\ProductName"  </value>
		public string RegistryPath {
			get {
				if (Registry is not null) {
					return Registry.Location;
				}

				// Only reached while Registry is null, which happens only during construction.
				if (Commandline.GetString("", "-registryPath", out string Ret1, string.Empty)) {
					return Ret1;
				}
				if (Commandline.GetString("", "--registryPath", out string Ret2, string.Empty)) {
					return Ret2;
				}
				if (IniFile.GetString("Registry", "Location", out string Ret3, string.Empty)) {
					return Ret3;
				}
				// Built from the Windows Forms company and product names when nothing else gives a
				// path.
				return @"HKEY_CURRENT_USER\Software\" + Application.CompanyName + @"\" + Application.ProductName;
			}
			set {
				// Re-inserted at index 0 so the new registry keeps priority over the ini file.
				_ = Settings.Remove(Registry);
				Registry = new(value, true);
				Settings.Insert(0, Registry);
			}
		}

        /// <summary>   Gets or sets the filename of the ini file.   </summary>
        /// <value> The full pathname of the ini file.  </value>
		public string IniFileName {
			get {
				if (IniFile is not null) {
					return IniFile.Location;
				}

				if (Commandline.GetString("", "-ini", out string Ret1, string.Empty)) {
					return Ret1;
				}
				if (Commandline.GetString("", "--ini", out string Ret2, string.Empty)) {
					return Ret2;
				}
				var LAssemblyValuesAttribute = AssemblyValuesAttribute.GetFirst();
				if (LAssemblyValuesAttribute is not null && LAssemblyValuesAttribute.Data.ContainsKey("ini")) {
					string LRet= LAssemblyValuesAttribute.Data["ini"];
					if (!string.IsNullOrEmpty(LRet)) {
						// Placeholders are matched case-insensitively and end in a backslash; for
						// example "${startdir}app.ini" with start dir C:\Work gives
						// C:\Work\app.ini.
						LRet = LRet.Replace("${startdir}", StartDirectory.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase);
                        LRet = LRet.Replace("${programdir}", Application.StartupPath.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase);
                        // Removes doubled backslashes left by the placeholders; a leading UNC prefix
                        // such as \\server is kept.
                        bool LUnc = LRet.StartsWith(@"\\", StringComparison.Ordinal);
                        LRet = LRet.Replace(@"\\", @"\");
                        if (LUnc) {
                            LRet = @"\" + LRet;
                        }
						return LRet;
					}
				}
				return System.IO.Path.Combine(StartDirectory, "settings.ini");
			}
			set {
				// Appended at the end, so the ini file stays the lowest-priority source.
				_ = Settings.Remove(IniFile);
				IniFile = new(value, true);
				Settings.Add(IniFile);
			}
		}

        /// <summary>   Gets the instance.  </summary>
        /// <value> The instance. </value>
        public static Parameters Instance =>
			Instances.Value.Count > 0
				? Instances.Value.Peek()
				: mDefaultInstance.Value;
	}
}
