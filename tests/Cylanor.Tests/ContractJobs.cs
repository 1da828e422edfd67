using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Cylanor.Tests
{
    /// <summary>What the contract kinds' job tests share: fill every field, read every field, answer the PDF save dialog.</summary>
    internal static class ContractJobs
    {
        /// <summary>Puts a distinct value into every enabled input of the form, as a user typing would.</summary>
        public static void Fill(Control parent)
        {
            var n = 0;
            foreach (var control in All(parent).Where(c => c.Enabled && !(c.Parent?.Parent is CtrlPrintButtons)))
            {
                n++;
                switch (control)
                {
                    case NumericUpDown nud: nud.Value = Math.Min(nud.Maximum, nud.Minimum + n % 7 + 1); break;
                    case TextBoxBase tb when !tb.ReadOnly: tb.Text = (10 + n).ToString(); break;
                    case ComboBox cb: if (cb.Items.Count > 1) cb.SelectedIndex = cb.Items.Count - 1; else if (cb.DropDownStyle != ComboBoxStyle.DropDownList) cb.Text = "C" + n; break;
                    case CheckBox chk: chk.Checked = !chk.Checked; break;
                    case RadioButton rb: rb.Checked = true; break;
                    case DateTimePicker dtp: dtp.Checked = true; dtp.Value = new DateTime(2024, 3, 1 + n % 28); break;
                }
            }
        }

        /// <summary>The file types the last PDF save dialog offered.</summary>
        public static string FileTypes;

        /// <summary>Presses the form's PDF/RTF button and answers Mono's save dialog with path; returns the text of the PDF, or of the RTF file
        /// for an .rtf path, as RichTextBox reads it.</summary>
        public static string PrintPdf(Form form, string path)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (dialog == null)
                    return;
                timer.Dispose();
                FileTypes = string.Join("|", Ui.Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDownList && c.Items.Count > 0).Items.Cast<object>());
                Ui.Find<ComboBox>(dialog, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            form.Show();
            Ui.Click(form, "btPDF");
            if (path.EndsWith(".rtf"))
                using (var box = new RichTextBox { Rtf = System.IO.File.ReadAllText(path) })
                    return box.Text;
            return PdfText(path, "");
        }

        /// <summary>The PDF's text as pdftotext gives it; with "-layout" in its printed lines.</summary>
        public static string PdfText(string path, string options)
        {
            using (var pdftotext = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", $"{options} \"{path}\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
                return pdftotext.StandardOutput.ReadToEnd();
        }

        /// <summary>The text of Mono's message box form, which draws it itself.</summary>
        public static string MessageText(Form messageBox)
            => messageBox.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Select(f => f.GetValue(messageBox)).OfType<string>().FirstOrDefault(t => t != messageBox.Text);

        /// <summary>Every input's value by its path of control names.</summary>
        public static Dictionary<string, string> Snapshot(Control parent)
            => All(parent).Where(c => c is TextBoxBase || c is NumericUpDown || c is ComboBox || c is ButtonBase || c is DateTimePicker)
                .Where(c => !(c is Button))
                .GroupBy(Path).ToDictionary(g => g.Key, g => string.Join("|", g.Select(Value)));

        private static string Value(Control c)
        {
            switch (c)
            {
                case CheckBox chk: return chk.Checked.ToString();
                case RadioButton rb: return rb.Checked.ToString();
                case DateTimePicker dtp: return dtp.Checked + " " + dtp.Value.Date.ToString("d");
                case NumericUpDown nud: return nud.Value.ToString();
                default: return c.Text;
            }
        }

        private static string Path(Control c) => c.Parent == null || c.Parent is Form ? c.Name : Path(c.Parent) + "/" + c.Name;

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                if (!(c is NumericUpDown || c is DateTimePicker))
                    foreach (var d in All(c))
                        yield return d;
            }
        }
    }
}
