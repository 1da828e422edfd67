using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Utilities.Settings
{
    /// <summary>
    /// Windows-INI-Style Configuration File
    /// </summary>
    public class SettingsIniFile : SettingsBase
    {
        private readonly string Filename;
        /// <summary>
        /// Holds the raw file lines. The indexValue from GetString is an index into this list, and
        /// SetString and Remove edit it by that index before Write, so the index must come from the
        /// same file's Lines.
        /// </summary>
        private readonly List<string> Lines;
        private readonly List<SettingsIniFile> Includes;

        /// <summary>
        /// Null means the file has not been read yet, so the next ReRead reads it.
        /// </summary>
        private DateTime? Timestamp;

        public bool WritePersistent { get; }

        /// <summary>overridden property</summary>
        public override string Location
        {
            get
            {
                return Filename;
            }
        }

        /// <summary>
        /// Created only by the first write while WritePersistent is false. GetString consults it
        /// only once created, so reads never allocate it.
        /// </summary>
        readonly private Lazy<SettingsDictionary> SettingsOverride = new Lazy<SettingsDictionary>(() => new SettingsDictionary());
        /// <summary>
        /// Initialisiert das Objekt mit dem übergebenen Dateinamen
        /// </summary>
        /// <param name="filename">Name der INI-File die zum speichern und lesen von Werten verwendet werden soll</param>
        public SettingsIniFile(string filename, bool writePersistent = true)
            : base(null)
        {
            Filename = filename;
            Timestamp = null;
            Lines = new List<string>();
            Includes = new List<SettingsIniFile>();
            WritePersistent = writePersistent;
        }

        /// <summary>
        /// Includes are cached by exact Location string. A newly created include always has
        /// writePersistent true, whatever this file's setting is.
        /// </summary>
        public SettingsIniFile GetInclude(string location)
        {
            foreach (SettingsIniFile i in this.Includes)
            {
                if (i.Location == location) return i;
            }

            SettingsIniFile result = new SettingsIniFile(location);
            this.Includes.Add(result);
            return result;

        }
        /// <summary>
        /// Die Datei neu einlesen
        /// </summary>
        /// <returns>Gibt an, ob das Lesen erfolgreich war</returns>
        protected bool Read()
        {
            if (string.IsNullOrEmpty(Filename))
                return false;

            try
            {
                // The timestamp is taken before reading. A write that lands in between leaves the
                // stored time older, so the next ReRead reads again.
                Timestamp = File.GetLastWriteTime(Filename);
                Lines.Clear();

                // Read and Write both use Encoding.Default, so text written back uses the same
                // encoding it was read with.
                Lines.AddRange(File.ReadAllLines(Filename, Encoding.Default));
                return true;
            }
            catch (Exception ex) when (Utilities.IO.FileUtils.IsGetLastWriteTimeException(ex) || Utilities.IO.FileUtils.IsReadAllLinesException(ex))
            {
                return false;
            }
        }

        /// <summary>
        /// Die Datei wird erneut gelesen wenn sich das letzte Dateidatum verändert hat
        /// </summary>
        protected bool ReRead()
        {
            if (string.IsNullOrEmpty(Filename))
                return false;

            DateTime t = File.GetLastWriteTime(Filename);

            // Reads again only when the file was never read or its write time is newer. An equal
            // time keeps the cached Lines.
            return (Timestamp.HasValue && !(Timestamp.Value < t)) || Read();
        }

        /// <summary>
        /// Es werden alle bisherige Änderungen in die Datei zurück geschrieben
        /// </summary>
        /// <returns>Gibt an, ob das Zurückschreiben erfolgreich war</returns>
        protected bool Write()
        {
            if (string.IsNullOrEmpty(Filename))
                return false;

            try
            {
                File.WriteAllLines(Filename, Lines, Encoding.Default);
                // Schreibzeitpunkt der Datei ermitteln und merken, damit eine ReRead() funkioniert
                Timestamp = File.GetLastWriteTime(Filename);
                return true;
            }
            catch (Exception ex) when (Utilities.IO.FileUtils.IsGetLastWriteTimeException(ex) || Utilities.IO.FileUtils.IsWriteAllLinesException(ex))
            {
                return false;
            }
        }

        /// <summary>
        /// Diese von SettingsBase geerbte Methode implementiert den Zugriff auf eine INI-Datei
        /// </summary>
        /// <param name="section">Der Abschnitt/Gruppenname in der INI-Datei das den gesuchten Wert beinhaltet. Wird die Section leer angegeben wird nach dieser Option in der Datei gesucht. Dieser Wert sollte leer sein und nur in speziellen Fällen angegeben werden.</param>
        /// <param name="key">Der Name des Schlüssels nach dem gesucht werden soll.</param>
        /// <param name="value">In diese Referenz wird der Wert der in der Option gefunden wurde übergeben.</param>
        /// <param name="defaultValue">Der Standardwert der verwendet wird sollte die gesuchte Option nicht gefunden werden.</param>
        /// <returns>True: Wenn der Wert erfolgreich über den "value"-Parameter zurückgegeben werden konnte.
        /// False: Wenn irgendein Fehler aufgetreten ist bzw. kein Wert gesichert gelesen werden konnte.
        /// Wird bei "defaultValue" ein Wert übergeben, so wird dieser über den "value"-Aufrufparameter
        /// zurückgegeben, wenn im Rückgabeparameter "value" unter den Parameter "key" noch keine Daten hinterlegt sind.</returns>
        public override bool GetString(string section, string key, out string value, string defaultValue)
        {
            // Override values win. If the key is not found there, the lookup falls through to the
            // file.
            if (SettingsOverride.IsValueCreated && SettingsOverride.Value.GetString(section, key, out value, defaultValue))
                return true;

            int indexValue, indexSection;
            SettingsIniFile file;
            string subSection;
            return GetString(section, key, out value, defaultValue, out indexValue, out indexSection, out file, out subSection);
        }

        /// <summary>
        /// Lookup order: first this file's section. If the section contains a backslash, the part
        /// before the first backslash names a section whose Location key gives the include path
        /// (defaulting to that name), and the rest is looked up there recursively. Otherwise the
        /// global Location key names an include searched with the same section. The file and
        /// subSection outputs tell SetString and Remove where to act.
        /// </summary>
        protected bool GetString(string section, string key, out string value, string defaultValue, out int indexValue, out int indexSection, out SettingsIniFile file, out string subSection)
        {
            file = this;
            if (section == null)
                section = string.Empty;
            subSection = section;
            bool r = GetString(section, key, out value, defaultValue, out indexValue, out indexSection);
            // An empty section never consults includes.
            if (r || string.IsNullOrEmpty(section))
                return r;

            int index;
            if (section.Contains("\\")) // Subsection in der Hauptsection
            {
                index = section.IndexOf('\\');
                string second = section.Substring(0, index);
                subSection = section.Substring(index + 1, section.Length - index - 1);
                // For example, section "Net\Proxy" reads Location from [Net] (default "Net") and
                // then looks up [Proxy] in that file.
                GetString(second, "Location", out second, second);
                file = this.GetInclude(second);
                return file.GetString(subSection, key, out value, defaultValue, out indexValue, out indexSection, out file, out subSection);
            }


            string includeLocation;
            // The top-level include is searched with the non-include overload, so its own Location
            // keys are not followed.
            if (!GetString(string.Empty, "Location", out includeLocation, string.Empty)) return r;
            if (string.IsNullOrEmpty(includeLocation)) return r;

            SettingsIniFile includeFile = GetInclude(includeLocation);

            int includeIndexValue, includeIndexSection;
            if (includeFile.GetString(section, key, out value, defaultValue, out includeIndexValue, out includeIndexSection))
            {
                file = includeFile;
                indexValue = includeIndexValue;
                indexSection = includeIndexSection;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Mit dieser von SettingsBase geerbte Methode übergahbt einen Wert an eine bestimme Option in der INI-Datei
        /// </summary>
        /// <param name="section">Der Abschnitt/Gruppenname in der INI-Datei das den gesuchten Wert beinhaltet. Wird die Section leer angegeben wird nach dieser Option in der Datei gesucht. Dieser Wert sollte leer sein und nur in speziellen Fällen angegeben werden.</param>
        /// <param name="key">Der Name des Schlüssels nach dem gesucht werden soll.</param>
        /// <param name="value">Der zu speichernde Wert der erfolgreich gesetzt werden soll.</param>
        /// <returns>
        /// True: Wenn der übergebene Wert erfolgreich in die INI-Datei geschrieben werden konnte.
        /// False: Wenn irgendeine Art von Fehler beim Schreibvorgang aufgetreten ist.
        /// </returns>
        public override bool SetString(string section, string key, string value)
        {
            if (!WritePersistent)
                return SettingsOverride.Value.SetString(section, key, value);

            if (string.IsNullOrEmpty(Filename))
                return false;
            bool r;
            string oldValue;
            int indexValue, indexSection;
            SettingsIniFile file;
            string subSection;
            r = GetString(section, key, out oldValue, string.Empty, out indexValue, out indexSection, out file, out subSection);
            // An unchanged value returns without writing, so the file and its timestamp stay
            // untouched.
            if (r && oldValue == value)
                return true;

            if (file == null || string.IsNullOrEmpty(file.Location))
                return false;

            // The key belongs to an include, so the include writes it under the section name
            // relative to that file.
            if (!object.ReferenceEquals(file, this))
                return file.SetString(subSection, key, value);


            if (r)
                Lines[indexValue] = key + "=" + value;
            else
            {
                // indexSection is the last key line seen in the matching section, so the new line
                // goes right after it. When it is 0, the header and the line are appended at the
                // end of the file.
                if (indexSection > 0)
                    Lines.Insert(indexSection + 1, key + "=" + value);
                else
                {
                    // A null section appends the key without any header.
                    if (section != null)
                        this.Lines.Add("[" + section + "]");
                    Lines.Add(key + "=" + value);
                }
            }

            return Write();

        }

        public override bool Remove(string section, string key)
        {
            if (!WritePersistent)
                return SettingsOverride.Value.Remove(section, key);

            if (string.IsNullOrEmpty(Filename))
                return false;

            bool r;
            int pos;
            SettingsIniFile file;
            string subSection;
            string value;
            int indexSection;

            r = GetString(section, key, out value, string.Empty, out pos, out indexSection, out file, out subSection);

            // A missing key counts as success and nothing is written.
            if (!r)
                return true;

            if (file == null || string.IsNullOrEmpty(file.Location))
                return false;

            if (!object.ReferenceEquals(file, this))
                return file.Remove(subSection, key);


            if (r)
                Lines.RemoveAt(pos);

            return Write();
        }

        /// <summary>
        /// Diese von SettingsBase geerbte Methode implementiert den Zugriff auf eine Datei im INI-Format
        /// </summary>
        /// <param name="section">Der Abschnitt/Gruppenname in der INI-file das den gesuchten Wert beinhaltet. Wird
        /// die Section leer angegeben wird nach dieser Option in der Datei gesucht. Dieser Wert sollte
        /// leer sein und nur in speziellen Fällen angegeben werden.</param>
        /// <param name="key">Der Name des Schlüssels nach dem gesucht werden soll.</param>
        /// <param name="value">In diese Referenz wird der Wert der in der Option gefunden wurde
        /// übergeben.</param>
        /// <param name="defaultValue">Der Standardwert der verwendet wird sollte die gesuchte Option nicht gefunden werden.</param>
        /// <returns>
        /// True: Wenn der Wert erfolgreich über den "value"-Parameter zurückgegeben werden konnte.
        /// False: Wenn irgendein Fehler aufgetreten ist bzw. kein Wert gesichert gelesen werden konnte.
        /// Wird bei "defaultValue" ein Wert übergeben, so wird dieser über den "value"-Aufrufparameter
        /// zurückgegeben, wenn im Rückgabeparameter "value" unter den Parameter "key" noch keine Daten
        /// hinterlegt sind.
        /// </returns>
        protected bool GetString(string section, string key, out string value, string defaultValue, out int indexValue, out int indexSection)
        {
            // Scan rules: section headers are trimmed and compared case-insensitively. The key
            // matches case-insensitively at the start of a line and must be followed by '='. For
            // example, key "Port" matches "Port = 80" and gives "80", but not "PortX=1". An empty
            // section matches the first key in any section.
            if (key == null)
                throw new ArgumentNullException("key");

            indexValue = 0;
            indexSection = 0;
            value = defaultValue;

            // If the file cannot be read, this returns false with value set to defaultValue.
            if (!ReRead())
                return false;

            string currSection = string.Empty;

            foreach (var _line in Lines)
            {
                string sLine = _line.Trim();

                if (!string.IsNullOrEmpty(sLine))
                {
                    if (sLine.StartsWith("[", StringComparison.Ordinal) && sLine.EndsWith("]", StringComparison.Ordinal))
                    {
                        // For example, "[ Net ]" gives the section name "Net".
                        currSection = sLine.Substring(1, sLine.Length - 1 - 1).Trim();
                    }
                    // Es wird nur nach einer Section geprüft wenn der Sectionname gesetzt ist
                    // Ist der der Sectionname leer wird die erste Zeile die key=value enthält verwendet
                    else if (string.IsNullOrEmpty(section) || string.Equals(currSection, section, StringComparison.OrdinalIgnoreCase))
                    {
                        indexSection = indexValue;
                        if (sLine.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                        {
                            sLine = sLine.Substring(key.Length, sLine.Length - key.Length).Trim();
                            if (sLine.StartsWith("=", StringComparison.Ordinal))
                            {
                                sLine = sLine.Substring(1).Trim();
                                value = sLine;
                                return true;
                            }
                        }
                    }
                }

                // Blank lines are counted too, so indexValue stays a direct index into Lines.
                indexValue++;
            }

            return false;
        }
    }

}
