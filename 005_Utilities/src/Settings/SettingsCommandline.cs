using System;
using System.Collections.Generic;
namespace Utilities.Settings {
    /////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>   A settings commandline. </summary>
	public class SettingsCommandline : SettingsBase {
        /// <summary>
        /// When false, writes go to an in-memory override and the argument list is left as it is.
        /// </summary>
        private readonly bool WritePersistent;
        private readonly List<string> mArguments;
		/// <summary>
		/// Created only on the first write, so reads pay nothing for it until then.
		/// </summary>
		private readonly Lazy<SettingsDictionary> mSettingsOverride = new(() => new SettingsDictionary());
		private static readonly Lazy<SettingsCommandline> mStandard = new(() => new SettingsCommandline());

        /// <summary>   Initializes a new instance of the <see cref="SettingsCommandline"/> class.   </summary>
        public SettingsCommandline() : this(Environment.GetCommandLineArgs(), CommandlineFormat.Auto) {
        }

		/// <summary>   Gets the standard.   </summary>
        /// <value> The standard.   </value>
		public static SettingsCommandline Standard => mStandard.Value;

        /// <summary>   Initializes a new instance of the <see cref="SettingsCommandline"/> class.   </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null.   </exception>
        /// <param name="args">             An array of command-line argument strings.  </param>
        /// <param name="format">           The format.</param>
        /// <param name="writePersistent">  (Optional) True to write persistent.    </param>
        public SettingsCommandline(IEnumerable<string> args, CommandlineFormat format = CommandlineFormat.Auto, bool writePersistent = false) : base() {
            if (args is null)
                throw new ArgumentNullException(nameof(args));
            // The arguments are copied, so later changes to the caller's sequence do not show
            // here.
            mArguments = new List<string>(args);
            Format = format;
            WritePersistent = writePersistent;
        }

        /// <summary>   Gets the format.  </summary>
        /// <value> The format. </value>
        public CommandlineFormat Format { get; }

        /// <summary>   Gets the format of a commandline argumentium.  </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null.   </exception>
        /// <param name="name">     The name.   </param>
        /// <param name="fmt">      The format.</param>
        /// <param name="defaultFmt">The format.</param>
        /// <returns>   The commandline format.    </returns>
        public static CommandlineFormat GetCommandlineFormat(string name, CommandlineFormat fmt, CommandlineFormat defaultFmt) {
			_ = name ?? throw new ArgumentNullException(nameof(name));
			// An explicit format always wins over what the name looks like.
			if (fmt != CommandlineFormat.Auto) {
				return fmt;
			}
			// "--" has to be tested before "-", because every "--" name also starts with "-".
			if (name.StartsWith("--", StringComparison.Ordinal)) {
                return CommandlineFormat.Extended;
			}
			if (name.StartsWith("-", StringComparison.Ordinal)) {
                return CommandlineFormat.Simple;
			}
            return defaultFmt;
        }

        /// <summary>   Query if 'name' has option.  </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null.   </exception>
        /// <param name="args"> The arguments.  </param>
        /// <param name="name"> The name.   </param>
        /// <param name="format">The commandline format.    </param>
        /// <returns>   True if the option was found, false otherwise.   </returns>
        public static bool HasOption (IEnumerable<string> args, string name, CommandlineFormat format) {
            _ = args ?? throw new ArgumentNullException(nameof(args));
            _ = name ?? throw new ArgumentNullException(nameof(name));

            // A name with no dash prefix is matched as a simple flag.
            format = GetCommandlineFormat(name, format, CommandlineFormat.Simple);

            // Simple matches a whole argument; Extended needs the name followed by "="; neither
            // ignores case.
            foreach (string LElement in args) {
				switch (format) {
				case CommandlineFormat.Simple:
					if (string.Equals(LElement, name, StringComparison.OrdinalIgnoreCase)) {
						return true;
					}
					break;
				case CommandlineFormat.Extended:
    				if (LElement.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase)) {
						return true;
					}
					break;
				}
			}
			return false;
		}

        /// <summary>   Gets an option.   </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null.   </exception>
        /// <param name="args">         The arguments.  </param>
        /// <param name="name">         The name.   </param>
        /// <param name="format">       Describes the format to use.    </param>
        /// <param name="value">        [out] The value.    </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if the option was found, false otherwise.  </returns>
        public static bool GetOption (IList<string> args, string name, CommandlineFormat format, out string value, string defaultValue) {
            _ = args ?? throw new ArgumentNullException(nameof(args));
            _ = name ?? throw new ArgumentNullException(nameof(name));

            format = GetCommandlineFormat(name, format, CommandlineFormat.Simple);

            value = defaultValue;
			// Check to apply potentially operlapping options correctly:
			int BoundaryForParameterOption = args.Count; // exclusive!
			if (format == CommandlineFormat.Simple) {
                BoundaryForParameterOption--; // exclusive
			}
            for (int i = 0; i < BoundaryForParameterOption; ++i) {
                if (format == CommandlineFormat.Simple) {
                    if (string.Compare(args[i], name, StringComparison.OrdinalIgnoreCase) == 0) {
                        // The next argument is taken as the value even if it looks like another
                        // option, for example "-a -b" gives "-b" for -a.
                        value = args[i + 1];
						return true;
                    }
                } else {
                    if (args[i].StartsWith(name + "=", StringComparison.OrdinalIgnoreCase)) {
                        // Everything after the first "=" is the value, so "--x=a=b" gives "a=b"
                        // and "--x=" gives an empty string.
                        value = args[i].Substring(name.Length+1, args[i].Length- name.Length-1);
                        return true;
					}
				}
			}
			return false;
        }

        /// <summary>   Gets an option.   </summary>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null.   </exception>
        /// <param name="args">         The arguments.  </param>
        /// <param name="name">         The name.   </param>
        /// <param name="format">       Describes the format to use.    </param>
        /// <param name="value">        [out] The value.    </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <param name="pos">          [out] The position where the given option was found.    </param>
        /// <returns>   True if the option was found, false otherwise.  </returns>
        public static bool GetOption (IList<string> args, string name, ref CommandlineFormat format, out string value, string defaultValue, out int pos) {
            _ = args ?? throw new ArgumentNullException(nameof(args));
            _ = name ?? throw new ArgumentNullException(nameof(name));

            // The resolved format is handed back through ref, so callers know how to rewrite or
            // remove the match.
            format = GetCommandlineFormat(name, format, CommandlineFormat.Simple);

            // -1 signals no match; the first match wins.
            pos = -1;
			value = defaultValue;
			// Check to apply potentially operlapping options correctly:
			int iEnd = args.Count; // exclusive!
			if (format == CommandlineFormat.Simple) {
				iEnd--; // exclusive
			}
			for (int i = 0; i < iEnd; ++i) {
				if (format == CommandlineFormat.Simple) {
					if (string.Compare(args[i], name, StringComparison.OrdinalIgnoreCase) == 0) {
						pos = i;
						value = args[i + 1];
						return true;
					}
				} else {
    				if (args[i].StartsWith(name + "=", StringComparison.OrdinalIgnoreCase)) {
						value = args[i].Substring(name.Length+1, args[i].Length- name.Length-1);
						pos = i;
						return true;
					}
				}
			}
			return false;
		}

        /// <summary>   Appends an argument.    </summary>
        /// <param name="arg">  The argument.   </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public bool AppendArgument (string arg) {
			if (arg is null) {
				return false;
			}
			mArguments.Add(arg);
			return true;
		}

		/// <summary>   Gets the location.   </summary>
        /// <value> The location of the commandline arguments.    </value>
		public override string Location => string.Empty;

        /// <summary>   Gets a value.   </summary>
        /// <exception cref="ArgumentException">        Thrown when one or more arguments have unsupported or
        ///                                             illegal values. </exception>
        /// <exception cref="ArgumentNullException">    Thrown when one or more required arguments are
        ///                                             null.   </exception>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool GetString(string section, string key, out string value, string defaultValue) {
			// Values set in memory hide the real arguments.
			if (mSettingsOverride.IsValueCreated && mSettingsOverride.Value.GetString(section, key, out value, defaultValue)) {
                return true;
            }

            // Checked only after the override, so a blank key that is in the override still
            // succeeds.
            if (string.IsNullOrWhiteSpace(key)) {
				throw new ArgumentNullException(nameof(key));
			}
			// A key that already carries a dash is looked up as given; section is never used.
			if (key.StartsWith("-", StringComparison.Ordinal)) {
                return GetOption(mArguments, key, CommandlineFormat.Auto, out value, defaultValue);
			}

			// "--key=value" is tried before "-key value" when both appear.
			if (GetOption(mArguments, "--" + key, CommandlineFormat.Extended, out value, defaultValue)) {
                return true;
            }
            if (GetOption(mArguments, "-" + key, CommandlineFormat.Simple, out value, defaultValue)) {
                return true;
            }

            return false;
        }

        /// <summary>   Sets a value.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <param name="value">    The value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool SetString(string section, string key, string value) {
            if (!WritePersistent) {
    	    	return mSettingsOverride.Value.SetString(section, key, value);
            }

            CommandlineFormat fmt = Format;
			// A key with no dash gets the prefix of its format, so GetString can find it again.
			if (key != null && !key.StartsWith("-", StringComparison.Ordinal)) {
				key = (fmt == CommandlineFormat.Extended ? "--" : "-") + key;
			}
			if (GetOption(mArguments, key, ref fmt, out _, null, out int pos)) {
				switch (fmt) {
				case CommandlineFormat.Simple:
				    // The value replaces the argument after the key; GetOption only matches where
				    // such an argument exists.
				    mArguments[pos + 1] = value;
				    return true;
				case CommandlineFormat.Extended:
				    mArguments[pos] = key + "=" + value;
				    return true;
				}
			} else {
				switch (fmt) {
				case CommandlineFormat.Simple:
				    mArguments.Add(key);
				    mArguments.Add(value);
				    return true;
				case CommandlineFormat.Extended:
				    mArguments.Add(key + "=" + value);
				    return true;
				}
			}

			return false;
        }

        /// <summary>   Removes the given section and key.    </summary>
        /// <param name="section">  The section. </param>
        /// <param name="key">      The key.    </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool Remove (string section, string key) { 
            if (!WritePersistent) {
    	    	return mSettingsOverride.Value.Remove(section, key);
            }

            CommandlineFormat fmt = Format;
            if (key != null && !key.StartsWith("-", StringComparison.Ordinal)) {
                key = (fmt == CommandlineFormat.Extended ? "--" : "-") + key;
            }
            if (GetOption(mArguments, key, ref fmt, out _, null, out int pos)) {
				switch (fmt) {
				case CommandlineFormat.Simple:
					// Removes both the key and its value argument.
					mArguments.RemoveRange(pos, 2);
					return true;
				case CommandlineFormat.Extended:
					mArguments.RemoveAt(pos);
					return true;
				}
			}
            return false;
        }

        /// <summary>   Gets a boolean.    </summary>
        /// <param name="section">      The section. </param>
        /// <param name="key">          The key.    </param>
        /// <param name="value">        [out] The value. </param>
        /// <param name="defaultValue"> The default value.  </param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public override bool GetBoolean(string section, string key, out bool value, bool defaultValue) { 
            // A key that is present but not boolean falls through to the flag check below.
            if (base.GetBoolean(section, key, out value, defaultValue)) {
                return true;
            }

            // A bare flag such as "-verbose" counts as true even when it has no value; the key is
            // matched as given, so it needs its own dash.
            if (HasOption(mArguments, key, CommandlineFormat.Simple)) {
                value = true;
                return true;
            }
            return false;
        }
    }
}
