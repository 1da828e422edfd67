/*
 * Helpers that build value nodes and append them to a parent, either with date and time formats or
 * as derived number variants. CreateDocument serializes a tree into a temporary file and runs an
 * external batch file on it, judging success by a marker in the output. The extension methods
 * resolve dotted placeholder paths through nested hash nodes and expand ${...} placeholders in
 * text.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using Utilities.Optional;
using Utilities.Strings;

namespace Utilities.IO.Tdd
{
    public static class TddUtils
    {
        #region Untermethoden
        public static TddValueNode<DateTime> CreateNode(string name, DateTime value, bool date, bool time)
        {
            // Date only gives yyyy-MM-dd, and time only gives HH:mm:ss. Both are joined with a
            // space, and neither leaves the format empty.
            string format = "";
            if (date)
                format += "yyyy-MM-dd";
            if (time)
                format += (date ? " " : "") + "HH:mm:ss";

            return new TddValueNode<DateTime>(name, value, format);
        }

        public static TddValueNode<DateTime?> CreateNode(string name, DateTime? value, bool date, bool time)
        {
            string format = "";
            if (date)
                format += "yyyy-MM-dd";
            if (time)
                format += (date ? " " : "") + "HH:mm:ss";

            return new TddValueNode<DateTime?>(name, value, format);
        }

        public static TddValueNode<T> CreateNode<T>(string name, T value)
        {
            return new TddValueNode<T>(name, value, null);
        }

        /// <summary>
        /// Builds the node as the parentless overload does, appends it, and returns it so the
        /// caller keeps a reference.
        /// </summary>
        public static TddValueNode<DateTime> CreateNode(TddParentNode parent, string name, DateTime value, bool date, bool time)
        {
            if (parent is null)
                throw new ArgumentNullException(nameof(parent));

            TddValueNode<DateTime> result = TddUtils.CreateNode(name, value, date, time);
            parent.Append(result);
            return result;
        }

        public static TddValueNode<DateTime?> CreateNode(TddParentNode parent, string name, DateTime? value, bool date, bool time)
        {
            if (parent is null)
                throw new ArgumentNullException(nameof(parent));

            TddValueNode<DateTime?> result = TddUtils.CreateNode(name, value, date, time);
            parent.Append(result);
            return result;
        }

        public static TddValueNode<T> CreateNode<T>(TddParentNode parent, string name, T value)
        {
            if (parent is null)
                throw new ArgumentNullException(nameof(parent));

            TddValueNode<T> result = TddUtils.CreateNode(name, value);
            parent.Append(result);
            return result;
        }

        public static TddParentNode AppendDecimal(TddParentNode root, string basename, decimal value)
        {
            if (root is null)
                throw new ArgumentNullException(nameof(root));

            // Formats with the current culture, not with any TddOptions. For -1234.5 under comma
            // groups and dot decimals: the base name and _L give -1,234.50, _O gives -1,234.5, _A,
            // _AL and _N give 1,234.50, and _EDV keeps the raw decimal.
            CultureInfo culture = CultureInfo.CurrentCulture;
            root.Append(
                CreateNode(basename + "_EDV", value),
                CreateNode(basename, value.ToString("#,##0.00", culture)),
                CreateNode(basename + "_L", value.ToString("#,##0.00", culture)),
                CreateNode(basename + "_O", value.ToString("#,##0.##", culture)),
                CreateNode(basename + "_A", Math.Abs(value).ToString("#,##0.00", culture)),
                CreateNode(basename + "_AL", Math.Abs(value).ToString("###,0.00", culture)),
                CreateNode(basename + "_N", (-1 * value).ToString("###,0.00", culture))
                );
            return root;
        }

        public static TddParentNode AppendInteger(TddParentNode root, string basename, int value)
        {
            if (root is null)
                throw new ArgumentNullException(nameof(root));

            // Unlike AppendDecimal, a blank base name is rejected here. The seven nodes hold int
            // values, not formatted strings. Math.Abs throws OverflowException for int.MinValue.
            if (String.IsNullOrWhiteSpace(basename))
                throw new ArgumentNullException(nameof(basename));

            root.Append(
                CreateNode(basename + "_EDV", value),
                CreateNode(basename, value),
                CreateNode(basename + "_L", value),
                CreateNode(basename + "_O", value),
                CreateNode(basename + "_A", Math.Abs(value)),
                CreateNode(basename + "_AL", Math.Abs(value)),
                CreateNode(basename + "_N", -1 * value)
                );
            return root;
        }

        public static bool CreateDocument(TddNode root, string fmppBatchFile, string workingDirectory, string templateFile, string outputFile, out string resultMessage, TddOptions options = null)
        {
            if (root is null)
                throw new ArgumentNullException(nameof(root));

            options ??= new TddOptions(CultureInfo.CurrentCulture);

            // The tree is rendered at level 0 into a temp file. Its using scope encloses the
            // process run, so the file stays in place while the child reads it.
            using (TempFile tempFile = TempFile.CreateText(root.ToString(0, options, false), Encoding.Default))
            {
                // The arguments quote the template and output paths after stripping any quotes
                // from them, and pass the temp path with forward slashes inside tdd('...').
                using (Process process = Process.Start(new ProcessStartInfo(fmppBatchFile,
                    $"\"{templateFile?.Replace("\"", "")}\" -D tdd('{tempFile.FileName.Replace("\\", "/")}') -o \"{outputFile?.Replace("\"", "")}\"")
                {
                    CreateNoWindow = true,
                    RedirectStandardError = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    WorkingDirectory = workingDirectory,
                    UseShellExecute = false
                }))
                {
                    process.StandardInput.WriteLine();
                    process.StandardInput.WriteLine();
                    process.StandardInput.WriteLine();
                    // Both streams are drained while the child runs, so output large enough to fill
                    // a pipe buffer cannot stall the child before it ends.
                    var errorTask = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    resultMessage =
                        errorTask.Result + "\n" +
                        output;
                }
            }

            // Success is decided only by the text *** DONE *** in the combined error and standard
            // output; the exit code is not checked.
            return resultMessage.Contains("*** DONE ***");
        }

        /// <summary>
        /// Splits the path at dots and walks hash children by name. For a.b.c it looks up a, then b
        /// inside a, and returns the Content of c. A missing segment gives none. If an intermediate
        /// node is not a hash node, the remaining segments are skipped and none is returned.
        /// </summary>
        public static Option<object> GetValue(this TddHashNode root, string platzhalter)
        {
            TddNode node = root;
            string[] platzhalterunterteile = platzhalter.Split('.');

            for (int k = 0; k < platzhalterunterteile.Length; k++)
                if (node is TddHashNode hashNode)
                {
                    Option<TddNode> wert = hashNode[platzhalterunterteile[k]];
                    if (k == platzhalterunterteile.Length - 1)
                        return wert.MapNullToNone(n => n.Content);

                    node = wert.ReduceAllowingNull(() => null);
                    if (node is null)
                        return None.Value;
                }

            return None.Value;
        }

        public static string ExpandText(this TddHashNode root, string text)
        {
            string result = String.Empty;

            // Each pass finds the next ${, copies the text before it, resolves the name up to the
            // following }, and continues after that brace. For "Hi ${a.b}!" with a.b holding 5,
            // the result is "Hi 5!". An unknown name is written back as ${name}, and a null value
            // becomes empty text. Resolved values are not rescanned.
            for (int i = text.IndexOf("${"); i >= 0; i = text.IndexOf("${"))
            {
                int j = text.IndexOf("}", i + 2);
                if (j > i)
                {
                    result += text.SafeSubstring(0, i);
                    string platzhalter = text.SafeSubstring(i + 2, j - i - 2);
                    result += GetValue(root, platzhalter).MapAndReduce(
                        v => v?.ToString() ?? String.Empty,
                        () => $"${{{platzhalter}}}"
                        );
                    text = text.SafeSubstring(j + 1);
                }
                else
                    break;
            }

            // Without a closing brace the loop stops, and the rest of the text, including the ${,
            // is appended unchanged.
            result += text;

            return result;
        }
        #endregion
    }
}
