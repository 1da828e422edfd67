/*
 * Holds the fmpp settings as a lazily created, process-wide singleton. Template and subfolder
 * names are fixed. Paths, editors and flags are read on each call from the "fmpp" section of the
 * shared settings, with the start directory as the fallback location. The boolean flags look in a
 * per-category section "fmpp\<category>" first, then in "fmpp", and only then use a built-in
 * default.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Utilities.IO.Fmpp
{
    public sealed class Parameters
    {
        private const string SectionFmpp = "fmpp";

        private static readonly Lazy<Parameters> mInstance = new Lazy<Parameters>(() => new Parameters());
        public static Parameters Instance => mInstance.Value;

        /// <summary>
        /// Resolved on every access, so the shared settings object is always used as it currently
        /// stands.
        /// </summary>
        private Utilities.Settings.ISettings Settings => Utilities.Settings.Parameters.Instance.Settings;

        private string mFmppExecutable = string.Empty;

        private Parameters()
        {
        }

        public string EmailTemplateDefaultFileName => @"email.xml";
        public string ContwebTemplateDefaultFileName => @"contweb.xml";
        public string ArchiveTemplateDefaultFileName => @"archiv.xml";
        public string PrintTemplateDefaultFileName => @"print.xml";
        public string EditableTemplateSubDirectory => @"Vorlage";
        public string PreparedTemplateSubDirectory => "M";
        public string OutputSubDirectory => @"O";
        public string InputSubDirectory => @"I";

        public string FmppBaseDirectory()
        {
            return FmppBaseDirectory(null);
        }

        public string FmppBaseDirectory(string kategorie)
        {
            // A missing setting falls back to the start directory, and a category is appended as a
            // subfolder, e.g. C:\f with "s" → C:\f\s.
            Settings.GetString(SectionFmpp, @"Directory", out string value, Utilities.Settings.Parameters.Instance.StartDirectory);
            if (kategorie != null)
            {
                value = Path.Combine(value, kategorie);
            }
            return value;
        }

        public string FmppPrintProgram()
        {
            // Without a PrintProgram setting, print.exe in the start directory is used.
            return Settings.GetString(SectionFmpp, @"PrintProgram")
                .Reduce(() => Path.Combine(Utilities.Settings.Parameters.Instance.StartDirectory, "print.exe"));
        }

        [SuppressMessage("", "IDE0060")]
        public string FmppTemplateEditor(string extension)
        {
            // Normalizes the extension so that "rtf" and ".rtf" both look up the key
            // "TemplateEditor.rtf". A null or blank extension ends up with the plain
            // "TemplateEditor" key. After the settings, .txt and .xml fall back to notepad.exe,
            // and every other type to winword.bat in the start directory.
            if (extension == null)
            {
                extension = string.Empty;
            }

            extension = extension.TrimStart('.');
            if (!String.IsNullOrWhiteSpace(extension))
            {
                extension = '.' + extension;
            }
            else
            {
                extension = string.Empty;
            }

            if (Settings.GetString(SectionFmpp, @"TemplateEditor" + extension, out string result, string.Empty))
            {
                return result;
            }

            if (Settings.GetString(SectionFmpp, @"TemplateEditor", out result, string.Empty))
            {
                return result;
            }

            if (string.Equals(extension, ".txt", StringComparison.OrdinalIgnoreCase))
            {
                return "notepad.exe";
            }

            if (string.Equals(extension, ".xml", StringComparison.OrdinalIgnoreCase))
            {
                return "notepad.exe";
            }
            result = Path.Combine(Utilities.Settings.Parameters.Instance.StartDirectory, "winword.bat");
            return result;
        }

        public string FmppExecuteable
        {
            get
            {
                // A value set in code wins over the settings for the whole process, because this
                // object is shared; assigning null or empty clears it.
                if (!String.IsNullOrWhiteSpace(mFmppExecutable))
                {
                    return mFmppExecutable;
                }

                // Next comes the "Executeable" setting, and last fmpp.bat in the start directory.
                if (Settings.GetString(SectionFmpp, @"Executeable", out string value, string.Empty))
                {
                    return value;
                }
                value = Path.Combine(Utilities.Settings.Parameters.Instance.StartDirectory, FmppBatchFileName);
                return value;
            }

            set
            {
                mFmppExecutable = value ?? string.Empty;
            }
        }

        public bool FmppDeleteInputFile()
        {
            return FmppDeleteInputFile(null);
        }

        public bool FmppDeleteInputFile(string kategorie)
        {
            // A value found in the category section wins even when it is false. The "fmpp" section
            // comes next, and without either the input file is deleted.
            if (!String.IsNullOrWhiteSpace(kategorie) && Settings.GetBoolean(@"fmpp\" + kategorie, @"DeleteInputFile", out bool value, false))
            {
                return value;
            }

            if (Settings.GetBoolean(SectionFmpp, @"DeleteInputFile", out value, false))
            {
                return value;
            }
            return true;
        }

        public string FmppBatchFileName => "fmpp.bat";

        public bool FmppShowResultMessage()
        {
            return FmppShowResultMessage(null);
        }

        public bool FmppShowResultMessage(string kategorie)
        {
            // Same lookup order as FmppDeleteInputFile, but the result message is off by default.
            if (!String.IsNullOrWhiteSpace(kategorie) && Settings.GetBoolean(@"fmpp\" + kategorie, @"ShowResultMessage", out bool value, false))
            {
                return value;
            }

            if (Settings.GetBoolean(SectionFmpp, @"ShowResultMessage", out value, false))
            {
                return value;
            }
            return false;
        }

        public bool FmppShowErrorMessage()
        {
            return FmppShowErrorMessage(null);
        }

        public bool FmppShowErrorMessage(string kategorie)
        {
            // Same lookup order again; error messages are on unless a setting turns them off.
            if (!String.IsNullOrWhiteSpace(kategorie) && Settings.GetBoolean(@"fmpp\" + kategorie, @"ShowErrorMessage", out bool value, false))
            {
                return value;
            }

            if (Settings.GetBoolean(SectionFmpp, @"ShowErrorMessage", out value, false))
            {
                return value;
            }
            return true;
        }
    }
}
