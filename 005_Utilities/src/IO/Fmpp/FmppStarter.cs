/*
 * Runs fmpp once for a set of template, input and output paths and handles the files around that
 * run. The constructor fills defaults from Parameters, and the two factory methods lay out paths
 * either for a structured folder tree or for a single template folder. Callers may adjust the
 * public properties before calling Start. Start takes the data as text or serializes it, asks for
 * an output file when needed and refreshes the prepared template from the editable one. It then
 * writes the input file, runs fmpp in BaseDirectory and reports, prints or deletes files as the
 * flags say.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Utilities;
using Utilities.IO;
using Utilities.IO.Tdd;
using Utilities.Strings;
using System.Globalization;
using log4net;

namespace Utilities.IO.Fmpp
{
    public class FmppStarter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool Print { get; set; }
        public bool DeleteOutputFile { get; set; }
        public bool DeleteInputFile { get; set; }
        public bool ShowResultMessage { get; set; }
        public bool ShowErrorMessage { get; set; }
        public string ProgrammFile { get; set; }
        public string PrintProgramFile { get; set; }
        public string BaseDirectory { get; set; }
        public string HumanReadableTemplateFile { get; set; }
        public string TemplateFile { get; set; }
        public string OutputFile { get; set; }
        public string InputFile { get; set; }
        public string ResultMessageStandardOutput { get; set; }
        public string ResultMessageStandardError { get; set; }

        private readonly DisplayMessageCallback displayMessage;

        public FmppStarter(string templateFileName, string inputFileName, string outputFileName, DisplayMessageCallback displayMessage = null)
        {
            this.BaseDirectory = Parameters.Instance.FmppBaseDirectory();
            this.ProgrammFile = Parameters.Instance.FmppExecuteable;
            this.PrintProgramFile = Parameters.Instance.FmppPrintProgram();
            this.ShowResultMessage = Parameters.Instance.FmppShowResultMessage();
            this.ShowErrorMessage = Parameters.Instance.FmppShowErrorMessage();
            this.ResultMessageStandardError = string.Empty;
            this.ResultMessageStandardOutput = string.Empty;
            this.HumanReadableTemplateFile = default;
            this.TemplateFile = templateFileName;
            this.InputFile = inputFileName;
            this.OutputFile = outputFileName;
            // By default the input file is removed after a run, while the output is kept and not
            // printed.
            this.DeleteInputFile = true;
            this.Print = false;
            this.DeleteOutputFile = false;
            // The fallback to the standard display means displayMessage is never null, so Start
            // calls it without a check.
            this.displayMessage = displayMessage ?? UserQueryUtils.StdDisplayMessage;
        }

        public bool Start(TddNode root, out string outputFileName, TddOptions options = default)
        {
            if (root is null)
            {
                throw new ArgumentNullException(nameof(root));
            }

            if (options is null)
            {
                // Without options, values are formatted with the current culture and the
                // "#,##0.00" pattern.
                options = new TddOptions(CultureInfo.CurrentCulture, "#,##0.00");
            }

            string data = root.ToString(0, options, false);
            // Passing default makes the text overload write the data as UTF-8.
            return Start(data, out outputFileName, default);
        }

        public bool Start(string text, out string outputFileName, Encoding encoding = default)
        {
            if (encoding == default) { encoding = Encoding.UTF8; }
            outputFileName = OutputFile;

            // An empty OutputFile, or one naming an existing folder, opens a save dialog that
            // starts in that folder. Cancelling returns false before any file is written. The
            // chosen name goes only to the out parameter, and OutputFile keeps its value.
            if (string.IsNullOrWhiteSpace(outputFileName) || Directory.Exists(OutputFile))
            {
                using (SaveFileDialog dlg = new SaveFileDialog() { Title = @"Speichern unter..." })
                {
                    if (Directory.Exists(OutputFile))
                    {
                        dlg.InitialDirectory = OutputFile;
                    }

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        outputFileName = dlg.FileName;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // The prepared template is rebuilt when the editable one is newer. For a missing file,
            // File.GetLastWriteTime reports the earliest file time, so a missing TemplateFile is
            // created here as well.
            if (HumanReadableTemplateFile != default && !String.IsNullOrWhiteSpace(HumanReadableTemplateFile) && File.Exists(HumanReadableTemplateFile) && File.GetLastWriteTime(HumanReadableTemplateFile) > File.GetLastWriteTime(TemplateFile))
            {
                FmppUtils.Prepare(HumanReadableTemplateFile, TemplateFile);
            }

            var inputFile = InputFile;
            if (string.IsNullOrWhiteSpace(inputFile))
            {
                // Without an InputFile, a new temporary file holds the data; an existing InputFile
                // is overwritten.
                inputFile = Path.GetTempFileName();
            }
            File.WriteAllText(inputFile, text, encoding);

            var fi = new ProcessStartInfo(ProgrammFile, FmppUtils.GetArguments(TemplateFile, inputFile, outputFileName))
            {
                WorkingDirectory = BaseDirectory
            };

            string errors;
            string standardOut;
            try
            {
                ProcessUtils.ExecuteAndCaptureOutput(fi, new string(' ', 16), out errors, out standardOut);

                ResultMessageStandardError = errors;
                ResultMessageStandardOutput = standardOut;
            }
            catch (Exception e) when (e is ArgumentNullException || e is InvalidOperationException || e is System.ComponentModel.Win32Exception || e is PlatformNotSupportedException || e is IOException || e is SystemException)
            {
                log.Error(e.Message, e);
                displayMessage(new UserQueryInfos($"{e.Message}{Environment.NewLine}{e.StackTrace}", ForceParameterNames.Value, @"Fehler beim Ausführen von fmpp.bat", UserQueryKind.Error));
                // Returns before the input-file cleanup below, so the input file stays on disk
                // after a failure to start.
                return false;
            }

            // Errors come before standard output here, the reverse order of FmppUtils.Start; the
            // marker check sees both.
            string output = ResultMessageStandardError + Environment.NewLine + ResultMessageStandardOutput;

            if (ShowResultMessage)
            {
                displayMessage(new UserQueryInfos(output, ForceParameterNames.Value, @"Ergebnis der Ausführung von fmpp.bat", UserQueryKind.Information));
            }

            if (DeleteInputFile)
            {
                FileUtils.SafeDelete(inputFile, Logging.LogSeverity.Warning);
            }

            if (!output.Contains(@"*** DONE ***"))
            {
                log.Error(output);
                // A result dialog already shown contained this output, so no second dialog
                // follows. Otherwise the error is shown, and copied to the clipboard, only when
                // ShowErrorMessage is set.
                if (!ShowResultMessage)
                {
                    if (ShowErrorMessage)
                    {
                        System.Windows.Forms.Clipboard.SetText(output);
                        displayMessage(new UserQueryInfos(output, ForceParameterNames.Value, @"Fehler beim Ausführen von fmpp.bat", UserQueryKind.Error));
                    }
                }
                return false;
            }

            // Printing follows only a successful run. A print failure is reported, but Start still
            // returns true.
            if (Print)
            {
                try
                {
                    ProcessUtils.StartProcessModal(PrintProgramFile, @"""" + outputFileName + @"""", Path.GetDirectoryName(PrintProgramFile));
                }
                catch (Exception e) when (e is InvalidOperationException || e is ArgumentNullException || e is FileNotFoundException || e is System.ComponentModel.Win32Exception || e is PlatformNotSupportedException || e is SystemException)
                {
                    log.Error(e.Message, e);
                    displayMessage(new UserQueryInfos($"{e.Message}{Environment.NewLine}{e.StackTrace}", ForceParameterNames.Value, $@"Fehler beim Ausführen von {PrintProgramFile}", UserQueryKind.Error));
                }
            }

            if (DeleteOutputFile)
            {
                FileUtils.SafeDelete(outputFileName, Logging.LogSeverity.Warning);
                // Clearing the out parameter keeps callers from receiving the path of a deleted
                // file.
                outputFileName = default;
            }
            return true;
        }

        public static FmppStarter CreateFmppStarterForStructuredDirectory(string subDirectory, string templateFileName, string outputFileName)
        {
            var param = Parameters.Instance;
            string baseDirectory = param.FmppBaseDirectory(subDirectory);
            // Example: with the configured directory C:\f and subDirectory "s", template "t.rtf"
            // resolves to C:\f\s\M\t.rtf and the editable copy to C:\f\s\Vorlage\t.rtf. The output
            // goes under C:\f\s\O and the input becomes C:\f\s\I\data<timestamp>.tdd. The
            // timestamp uses local time down to 100-nanosecond ticks. BaseDirectory is set again
            // because the constructor used the directory without the subfolder.
            var result = new FmppStarter(
                PathUtils.Combine(baseDirectory, param.PreparedTemplateSubDirectory, templateFileName),
                PathUtils.Combine(baseDirectory, param.InputSubDirectory, @"data" + DateTime.Now.ToString("yyyy-MM-dd.HH.mm.ss-fffffff", CultureInfo.InvariantCulture) + @".tdd"),
                PathUtils.Combine(baseDirectory, param.OutputSubDirectory, outputFileName))
            {
                BaseDirectory = baseDirectory,
                HumanReadableTemplateFile = PathUtils.Combine(baseDirectory, param.EditableTemplateSubDirectory, templateFileName)
            };
            return result;
        }

        public static FmppStarter CreateFmppStarterForTemplateDirectory(string directory, string templateFileName, string outputFileOrDirecory)
        {
            // The prepared template is the editable name plus ".in", as FmppUtils.Prepare(string)
            // writes it. The empty input path makes Start use a temporary file, and a folder as
            // output brings up the save dialog.
            return new FmppStarter(
                Path.Combine(directory, templateFileName + ".in"),
                string.Empty,
                outputFileOrDirecory)
            {
                BaseDirectory = directory,
                HumanReadableTemplateFile = Path.Combine(directory, templateFileName)
            };
        }
    }
}
