/*
 * Runs the external fmpp program on a template and a tdd data file, and turns its output into
 * text, lines, dictionaries or XML. The output helpers write the template text to a temporary file
 * and call Start with a second temporary file as the output. They then read that file back and
 * delete both files. Start builds the command line with GetArguments and counts a run as
 * successful only when the "*** DONE ***" marker appears in the captured console text. The Prepare
 * and Edit methods keep an editable template and the prepared copy that fmpp reads in step.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Utilities;
using Utilities.IO;
using Utilities.Optional;
using Utilities.Settings;
using Utilities.Strings;
using log4net;

namespace Utilities.IO.Fmpp
{
    public static class FmppUtils
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string GetTddFileName(string CommandLine)
        {
            if (String.IsNullOrWhiteSpace(CommandLine))
            {
                return string.Empty;
            }
            // Three spellings are tried in turn: tdd("…"), tdd('…') and bare tdd(…). IndexOf
            // returns -1 when a prefix is absent, so von drops below the prefix length and the
            // next form is tried. Example: for "x tdd('a.tdd')" the double-quote form misses, von
            // becomes 2+5=7, bis finds "')" at 12, and Substring(7, 5) yields "a.tdd".
            int von = CommandLine.IndexOf("tdd(\"", StringComparison.Ordinal) + 5;
            int bis = CommandLine.IndexOf("\")", StringComparison.Ordinal);
            if ((von < 5) || (bis < 0))
            {
                von = CommandLine.IndexOf("tdd('", StringComparison.Ordinal) + 5;
                bis = CommandLine.IndexOf("')", StringComparison.Ordinal);
            }
            if ((von < 5) || (bis < 0))
            {
                von = CommandLine.IndexOf("tdd(", StringComparison.Ordinal) + 4;
                bis = CommandLine.IndexOf(")", StringComparison.Ordinal);
            }
            // Returns empty when no form matched or the closing text comes before the opening one,
            // which keeps Substring away from a negative length.
            if ((von < 4) || (bis < von))
            {
                return string.Empty;
            }
            return CommandLine.Substring(von, (bis - von));
        }

        public static string GetTddFileName()
        {
            return GetTddFileName(Environment.CommandLine);
        }
        public static string GetOutputFile(SettingsCommandline commandLine)
        {
            if (commandLine == null)
            {
                throw new ArgumentNullException(nameof(commandLine));
            }
            string output;
            // "-o" is tried before "--output-file" and || stops at the first hit, so the short
            // form wins when both are given.
            if (commandLine.GetString(string.Empty, "-o", out output, string.Empty) || commandLine.GetString(string.Empty, "--output-file", out output, string.Empty))
            {
                return output;
            }
            else
            {
                return string.Empty;
            }
        }
        public static string GetOutputFile(IEnumerable<string> args)
        {
            return GetOutputFile(new SettingsCommandline(args, CommandlineFormat.Auto, false));
        }
        public static string GetOutputFile()
        {
            return GetOutputFile(SettingsCommandline.Standard);
        }

        public static Option<string> GetOutput(string tddFileName, string templateText)
        {
            return GetOutput(tddFileName, templateText, Encoding.Default);
        }

        public static Option<string> GetOutput(string tddFileName, string templateText, Encoding encoding)
        {
            // Both temporary files exist empty on disk from here on. The finally block removes
            // them whether fmpp fails, the read throws or the method returns normally.
            var templateFile = Path.GetTempFileName();
            var outputFile = Path.GetTempFileName();
            try
            {
                File.WriteAllText(templateFile, templateText, encoding);
                if (!Start(templateFile, tddFileName, outputFile))
                {
                    // A failed run yields None rather than an empty string, so callers can tell a
                    // failed run from empty output.
                    return None.Value;
                }
                return File.ReadAllText(outputFile, encoding);
            }
            finally
            {
                FileUtils.SafeDelete(templateFile, Logging.LogSeverity.Warning);
                FileUtils.SafeDelete(outputFile, Logging.LogSeverity.Warning);
            }
        }
        public static string[] GetOutputLines(string tddFileName, string templateText)
        {
            var templateFile = Path.GetTempFileName();
            var outputFile = Path.GetTempFileName();
            try
            {
                File.WriteAllText(templateFile, templateText);
                if (!Start(templateFile, tddFileName, outputFile))
                {
                    // A failed run gives an empty array, and GetValues then maps every field to
                    // null.
                    return Array.Empty<string>();
                }
                return File.ReadAllLines(outputFile, Encoding.Default);
            }
            finally
            {
                FileUtils.SafeDelete(templateFile, Logging.LogSeverity.Warning);
                FileUtils.SafeDelete(outputFile, Logging.LogSeverity.Warning);
            }
        }

        public static Dictionary<string, string> GetValues(string tddfile, params string[] fields)
        {
            var dictionary = new Dictionary<string, string>();
            var templateText = string.Empty;
            // Each field becomes one template line "_${field?trim}", so output line j belongs to
            // fields[j]. Each value must therefore stay on one line. The leading underscore keeps
            // a line present even for an empty value, and Substring(1) strips it again. Example:
            // fields "A" and "B" with A = " x " and B empty give the lines "_x" and "_", hence A →
            // "x" and B → "". With no fields, fmpp still runs on an empty template.
            for (int j = 0, loopTo = fields.Length - 1; j <= loopTo; j++)
                templateText += "_${" + fields[j] + "?trim}" + Environment.NewLine;
            var lines = GetOutputLines(tddfile, templateText);
            for (int j = 0, loopTo1 = fields.Length - 1; j <= loopTo1; j++)
            {
                string zeile = null;
                // A field with no matching output line maps to null, and a repeated field name
                // keeps its last value.
                if (j < lines.Length && lines[j].Length >= 1)
                    zeile = lines[j].Substring(1);
                dictionary[fields[j]] = zeile;
            }

            return dictionary;
        }

        public static Option<XmlDocument> GetOutputXml(string tddFileName, string xmlTemplate)
        {
            return GetOutputXml(tddFileName, xmlTemplate, Encoding.Default);
        }

        public static Option<XmlDocument> GetOutputXml(string tddFile, string xmlTemplate, Encoding encoding)
        {
            return GetOutput(tddFile, xmlTemplate, encoding).Map(delegate (string xmlResult)
            {
                // The Map body runs only when output was produced. Whitespace-only output leaves a
                // document without a root element. With a null resolver and DtdProcessing.Ignore,
                // no external resources are fetched and any DOCTYPE is skipped instead of
                // rejected.
                XmlDocument doc = new XmlDocument
                {
                    XmlResolver = null
                };
                log.Debug("xmlResult = " + xmlResult);
                if (!string.IsNullOrWhiteSpace(xmlResult))
                {
                    using (var sr = new StringReader(xmlResult))
                    {
                        using (XmlReader aReader = XmlReader.Create(sr, new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore }))
                        {
                            doc.Load(aReader);
                        }
                    }
                }

                return doc;
            });
        }

        public static Dictionary<string, string> GetValuesXml(string tddfile, string xmlTemplate)
        {
            return GetValuesXml(tddfile, xmlTemplate, Encoding.Default);
        }

        public static Dictionary<string, string> GetValuesXml(string tddfile, string xmlTemplate, Encoding encoding)
        {
            // Expects a root whose Item children carry a key attribute; other children and Items
            // without a key are skipped. Example: <R><Item key="a"><![CDATA[1<2]]></Item><Item
            // key="b">x</Item></R> gives a → "1<2" and b → "x". Add throws on a repeated key. When
            // there is no output, the second lambda supplies an empty dictionary.
            return GetOutputXml(tddfile, xmlTemplate, encoding).MapAndReduce(
                (XmlDocument doc) =>
                {
                    var result = new Dictionary<string, string>();
                    foreach (XmlNode aNode in doc.DocumentElement.ChildNodes)
                    {
                        if (aNode.Name == "Item" && aNode.Attributes["key"] != null)
                        {
                            string key = aNode.Attributes["key"].Value;
                            string value = aNode.FirstChild is XmlCDataSection cData ? cData.Data : aNode.InnerText;
                            result.Add(key, value);
                        }
                    }
                    return result;
                },
                () => new Dictionary<string, string>());
        }

        public static string GetArguments(string templatefile, string inputfile, string outputfile)
        {
            if (String.IsNullOrWhiteSpace(templatefile))
            {
                throw new ArgumentNullException(nameof(templatefile));
            }
            if (String.IsNullOrWhiteSpace(inputfile))
            {
                throw new ArgumentNullException(nameof(inputfile));
            }
            if (String.IsNullOrWhiteSpace(outputfile))
            {
                throw new ArgumentNullException(nameof(outputfile));
            }
            // Example: template C:\t.ftl, input C:\d\x.tdd and output C:\o.txt give "C:\t.ftl" -D
            // "tdd('C:/d/x.tdd')" -o "C:\o.txt". Only the input path, which sits inside the
            // single-quoted tdd('…') expression that GetTddFileName parses, has its backslashes
            // turned into forward slashes.
            return "\"" + templatefile + "\" -D \"tdd('" + inputfile.Replace("\\", "/") + "')\" -o \"" + outputfile + "\"";
        }

        public static bool Start(string templatefile, string inputfile, string outputfile, string fmppExecuteable = null)
        {
            // Always passes the standard display callback, so errors reach the user while the
            // console output is discarded.
            return Start(templatefile, inputfile, outputfile, out string _, UserQueryUtils.StdDisplayMessage, fmppExecuteable);
        }

        public static bool Start(string templatefile, string inputfile, string outputfile, out string output, DisplayMessageCallback showError, string fmppExecuteable = null)
        {
            output = string.Empty;
            // A null or blank fmppExecuteable falls back to the configured
            // Parameters.FmppExecuteable.
            var fi = new ProcessStartInfo(fmppExecuteable.NullOrWhiteSpaceToDefault(Parameters.Instance.FmppExecuteable), GetArguments(templatefile, inputfile, outputfile));
            try
            {
                ProcessUtils.ExecuteAndCaptureOutput(fi, new string(' ', 16), out string errors, out string standardOut);
                // Standard output comes before the errors, and both streams feed the marker checks
                // below.
                output = standardOut + Environment.NewLine + errors;
            }
            catch (Exception e) when (e is InvalidOperationException || e is System.ComponentModel.Win32Exception || e is SystemException || e is IOException || e is PlatformNotSupportedException)
            {
                string lMessage = "Starting fmpp.bat: " + Environment.NewLine +
                                  "  FileName = " + fi.FileName + Environment.NewLine +
                                  "  StartDir = " + fi.WorkingDirectory + Environment.NewLine +
                                  "  Arguments = " + fi.Arguments + Environment.NewLine + "  Exception = " + e.Message;
                log.Error(lMessage, e);
                // A failure to start is always logged but shown only when a callback was given.
                // Unlike the marker failure below, there is no fallback to the configured
                // error-message flag.
                if (showError != null)
                    showError(new UserQueryInfos(lMessage, ForceParameterNames.Value, "Fehler beim Ausführen von fmpp.bat", UserQueryKind.Error));
                return false;
            }

            if (!output.Contains("*** DONE ***"))
            {
                // When ">>> ABORTED! <<<" is present, the message starts there and skips the
                // console text before it; otherwise the whole output is shown.
                int j = output.IndexOf(">>> ABORTED! <<<");
                var infos = new UserQueryInfos(j == -1 ? output : StrUtils.SafeSubstring(output, j), ForceParameterNames.Value, "Fehler beim Ausführen von fmpp.bat", UserQueryKind.Error);
                // A given callback wins. Without one, the message appears only when the configured
                // ShowErrorMessage flag, true by default, is set.
                if (showError != null)
                {
                    showError(infos);
                }
                else if (Parameters.Instance.FmppShowErrorMessage())
                {
                    UserQueryUtils.StdDisplayMessage(infos);
                }

                log.Error("Error while executing fmpp: " + output);
                return false;
            }

            // This dialog depends only on configuration and uses the standard display even when a
            // custom callback was passed.
            if (Parameters.Instance.FmppShowResultMessage())
            {
                UserQueryUtils.StdDisplayMessage(new UserQueryInfos(output, ForceParameterNames.Value, "Ergebnis der Ausführung von fmpp.bat", UserQueryKind.Information));
            }

            log.Debug("Finished executing fmpp: " + output);
            return true;
        }

        public static void PrepareRtf(string templateFile, string outputFile)
        {
            if (string.IsNullOrWhiteSpace(templateFile))
            {
                throw new ArgumentNullException(nameof(templateFile));
            }
            if (string.IsNullOrWhiteSpace(outputFile))
            {
                throw new ArgumentNullException(nameof(outputFile));
            }
            string dat = File.ReadAllText(templateFile);
            // Turns RTF-escaped braces back into template syntax: "$\{name\}" becomes "${name}". A
            // "$" separated from "\{" by a line break is joined first. The "\}" replacement
            // affects every escaped closing brace in the file, not only those inside expressions.
            dat = dat.Replace(@"$" + Environment.NewLine + @"\{", @"${");
            dat = dat.Replace(@"$\{", @"${");
            dat = dat.Replace(@"\}", @"}");
            File.WriteAllText(outputFile, dat);
        }

        public static void Prepare(string templateFile, string outputFile)
        {
            if (string.IsNullOrWhiteSpace(templateFile))
            {
                throw new ArgumentNullException(nameof(templateFile));
            }
            if (string.IsNullOrWhiteSpace(outputFile))
            {
                throw new ArgumentNullException(nameof(outputFile));
            }
            // Only an .rtf extension, in any letter case, is rewritten. Every other template is
            // copied unchanged, overwriting an existing target.
            if (string.Equals(Path.GetExtension(templateFile), ".rtf", StringComparison.OrdinalIgnoreCase))
            {
                PrepareRtf(templateFile, outputFile);
            }
            else
            {
                File.Copy(templateFile, outputFile, true);
            }
        }

        public static void Prepare(string templateFile)
        {
            // The prepared copy gets ".in" appended beside the original, e.g. a.txt → a.txt.in,
            // which is the name CreateFmppStarterForTemplateDirectory expects.
            Prepare(templateFile, templateFile + ".in");
        }

        public static void EditTemplate(string templateFile, DisplayMessageCallback showError = null)
        {
            EditTemplate(templateFile, Parameters.Instance.FmppTemplateEditor(Path.GetExtension(templateFile)), showError);
        }

        public static void EditTemplate(string templateFile, string editingProgram, DisplayMessageCallback showError = null)
        {
            if (showError == null)
            {
                showError = UserQueryUtils.StdDisplayMessage;
            }
            var programmArgs = '"' + templateFile + '"';
            try
            {
                ProcessUtils.StartProcessModal(editingProgram, programmArgs);
            }
            catch (Exception e) when (e is ObjectDisposedException || e is InvalidOperationException || e is ArgumentNullException || e is System.ComponentModel.Win32Exception || e is SystemException)
            {
                // The error is reported and swallowed, so EditAndPrepare goes on to prepare the
                // file even when the editor failed to start.
                showError(new UserQueryInfos(string.Format(CultureInfo.CurrentCulture, "Fehler beim Ausführen von {0} mit den Argumenten {1}: {2}\n{3}", editingProgram, programmArgs, e.Message, e.StackTrace), ForceParameterNames.Value, "Bearbeitungsfehler", UserQueryKind.Error));
            }
        }

        public static void EditAndPrepare(string templateFileName)
        {
            var param = Parameters.Instance;
            templateFileName = Path.GetFullPath(templateFileName);
            string envDir = Directory.GetParent(templateFileName).Name;
            // When the template sits in the editable subdirectory ("Vorlage"), the prepared copy
            // goes into the sibling prepared subdirectory ("M") under the same name. For example,
            // C:\b\Vorlage\a.rtf → C:\b\M\a.rtf, the layout
            // CreateFmppStarterForStructuredDirectory reads. The folder names are compared
            // exactly, with letter case.
            if (envDir == param.EditableTemplateSubDirectory)
            {
                // Editing comes before preparing so that the prepared copy is built from the
                // edited file.
                EditTemplate(templateFileName);
                string fileShort = Path.GetFileName(templateFileName);
                string compiledFileName = Path.Combine(Path.Combine(Directory.GetParent(Path.GetDirectoryName(templateFileName)).FullName, param.PreparedTemplateSubDirectory), fileShort);
                Prepare(templateFileName, compiledFileName);
            }
            else
            {
                EditTemplate(templateFileName);
                Prepare(templateFileName);
            }
        }
    }
}
