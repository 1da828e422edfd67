/*
 * Exercises the Richtwert and Kategorie D contract forms end to end: every field saved and loaded
 * into a fresh form, a wrong extension refused, PDF and RTF output read back through pdftotext or
 * a RichTextBox, the operating-cost share and fixed-term discount computed on validation, and each
 * tab's layout. Every test but the tab check sets de-AT, because the asserted numbers use a
 * decimal comma (754,50; 75,00). Input is set through control properties, after which Validating
 * and Validated are raised by reflection, which is what runs the forms' checks and passes values
 * from one control to another. Output files get fresh Guid names in the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TestSupport;
using Xunit;

namespace Cylanor.Tests
{
    public class RichtwertKatDJobTests
    {
        // As at the program's start: the documents' fonts are drawn with DejaVu Sans Condensed.
        static RichtwertKatDJobTests() => Utilities.MigraDoc.SubstituteFontResolver.Install();

        /// <summary>
        /// Each kind comes with its own extension, which the test hands to LoadFromFile as the one
        /// expected.
        /// </summary>
        public static IEnumerable<object[]> Kinds()
        {
            yield return new object[] { (Func<FormVertrag>)(() => new FormRichtwert()), ".mvrx" };
            yield return new object[] { (Func<FormVertrag>)(() => new FormKategorieD()), ".mvdx" };
        }

        [UiTheory]
        [MemberData(nameof(Kinds))]
        public void EveryFieldLoadsBackAsSavedAndAWrongExtensionIsRefused(Func<FormVertrag> create, string extension)
        {
            // Fill's numbers and Snapshot's short dates are written and read back under the same
            // culture on both forms.
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + extension);
            using (var saved = create())
            using (var loaded = create())
            {
                // Unlike the Angemessen round trip, this form is filled without being shown.
                ContractJobs.Fill(saved);
                // SaveToFile and LoadFromFile are called directly, so no file dialog has to be
                // answered.
                saved.SaveToFile(file);
                loaded.LoadFromFile(file, extension);
                var expected = ContractJobs.Snapshot(saved);
                // Both snapshots are keyed by the path of control names; actual[kv.Key] throws if
                // the loaded form lacks a control the saved one has.
                var actual = ContractJobs.Snapshot(loaded);
                // Not kept in the file: the fee, which loading takes from the reference.
                var diff = expected.Where(kv => !kv.Key.EndsWith("edGebuehren"))
                    .Where(kv => actual[kv.Key] != kv.Value).Select(kv => kv.Key + ": " + kv.Value + " -> " + actual[kv.Key]);
                // The message lists each differing field as "path: saved -> loaded".
                Assert.True(!diff.Any(), string.Join("\n", diff));

                string message = null;
                // The path with ".txt" added is never written; the message box that refuses it is
                // read and closed by the handler.
                using (Ui.OnOpen<Form>(f => { message = ContractJobs.MessageText(f); f.Close(); }))
                    loaded.LoadFromFile(file + ".txt", extension);
                Assert.StartsWith("Ungültiges Dateiformat", message);
            }
        }

        [UiTheory]
        [MemberData(nameof(Kinds))]
        public void PdfHoldsTheEnteredValuesAndTheBeiblattWhenChosen(Func<FormVertrag> create, string extension)
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            using (var main = new MainForm())
            using (var form = create())
            {
                // Opened as the main window's buttons open it, owned by the main window, whose registration is an unregistered copy's.
                form.Show(main);
                // Enter sets the landlord, the tenant and the rent, the values the assertions
                // below look for.
                Enter(form);
                ((CtrlBeiblatt)form.Controls.Find("ctrlBeiblatt", true).Single()).Inventar = "Kuehlschrank";
                // Without PrintBeiblatt the inventory never reaches the PDF.
                Assert.DoesNotContain("Kuehlschrank", ContractJobs.PrintPdf(form, path));
                ((CtrlPrintButtons)form.Controls.Find("ctrlPrintButtons", true).Single()).PrintBeiblatt = true;
                // A second file name, so the second print does not reuse the first file.
                var text = ContractJobs.PrintPdf(form, path = path + ".pdf");
                Assert.Contains("Inventarliste", text);
                Assert.Contains("Kuehlschrank", text);
                Assert.Contains("Hausherr", text);
                Assert.Contains("Mieterin", text);
                // The rent of 754.5 prints with two decimals and a comma under de-AT.
                Assert.Contains("754,50", text);
                // An unregistered copy is offered no RTF.
                Assert.Equal("PDF-Dateien|Alle Dateien", ContractJobs.FileTypes);
            }
        }

        [UiFact]
        public void ALicensedCopySavesTheContractAsRtf()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var main = new MainForm())
            using (var form = new FormRichtwert())
            {
                // The registration of a full licence, as a copy that passed the licence check has.
                main.Registration.Seriennummer = "010000MUSTERXX";
                form.Show(main);
                Enter(form);
                // An .rtf path makes PrintPdf read the saved file back through a RichTextBox
                // instead of pdftotext.
                var text = ContractJobs.PrintPdf(form, System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".rtf"));
                // With a full licence the dialog offers RTF between PDF and all files.
                Assert.Equal("PDF-Dateien|RTF-Dateien|Alle Dateien", ContractJobs.FileTypes);
                Assert.Contains("Hausherr", text);
                Assert.Contains("Mieterin", text);
                Assert.Contains("754,50", text);
            }
        }

        /// <summary>Enters the landlord, the tenant and the rent, which the printed contract holds.</summary>
        private static void Enter(FormVertrag form)
        {
            // Controls.Find searches all nested controls, and Single throws if a name is missing
            // or found twice.
            form.Controls.Find("edVermieter", true).Single().Text = "Hausherr";
            form.Controls.Find("edMieter", true).Single().Text = "Mieterin";
            ((CtrlMietzinsZahlungUndBestandteile)form.Controls.Find("ctrlMietzinsZahlungUndBestandteile", true).Single()).Hauptmietzins = 754.5m;
        }

        [UiFact]
        public void PdfPrintsTheLandlordOnOneLineAndEachSurchargeBesideItsLabel()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            using (var form = new FormRichtwert())
            {
                // A long landlord name; the layout output must hold it whole, not split across
                // lines.
                form.Controls.Find("edVermieter", true).Single().Text = "Hausverwaltung Brunnhuber GmbH";
                form.Controls.Find("edLageUndWohnumgebung", true).Single().Text = "ruhige Wohngegend";
                ContractJobs.PrintPdf(form, path);
                var layout = ContractJobs.PdfText(path, "-layout");
                Assert.Contains("Hausverwaltung Brunnhuber GmbH", layout);
                // The regex asks for the label, one or more spaces, then the value on the same
                // layout line.
                Assert.Matches(System.Text.RegularExpressions.Regex.Escape(MigraDocPrintTexte.MietzinsRichtwertZuschlag1) + " +ruhige Wohngegend", layout);
            }
        }

        [UiFact]
        public void PdfHoldsAnAgreementTextOfFiveLines()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var form = new FormRichtwert())
            {
                // Five lines joined by Environment.NewLine; the check is that the last one still
                // prints.
                form.Controls.Find("edVereinbarungen", true).Single().Text = string.Join(Environment.NewLine, "Zeile 1", "Zeile 2", "Zeile 3", "Zeile 4", "Zeile 5");
                Assert.Contains("Zeile 5", ContractJobs.PrintPdf(form, System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".pdf")));
            }
        }

        [UiTheory]
        [MemberData(nameof(Kinds))]
        public void TheAreasGiveTheOperatingCostShareAndLettersAreRefused(Func<FormVertrag> create, string extension)
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var form = create())
            {
                var top = (CtrlTopBeschreibung)form.Controls.Find("ctrlTopBeschreibung", true).Single();
                var anteile = (CtrlMietzinsanteile)form.Controls.Find("ctrlMietzinsanteile", true).Single();
                // The areas are set as text; 75 of 300 gives a share of 25 %.
                top.Nutzflaeche = "75";
                top.Gesamtnutzflaeche = "300";
                // False means the entry is accepted, which also fills the share in the other
                // control.
                Assert.False(Validate(top, "edNutzflaeche"));
                Assert.Equal(25m, anteile.BetriebskostenanteilProzent);
                // Validation reformats the area with two decimals: "75" becomes "75,00".
                Assert.Equal("75,00", top.Nutzflaeche);

                // "75 m2" holds letters, so the check refuses it and shows a message box.
                top.Nutzflaeche = "75 m2";
                string message = null;
                // The handler reads and closes only the message box form, leaving any other form
                // that opens alone.
                using (Ui.OnOpen<Form>(f => { if (f.GetType().Name == "MessageBoxForm") { message = ContractJobs.MessageText(f); f.Close(); } }))
                    Assert.True(Validate(top, "edNutzflaeche"));
                Assert.Equal("Sie müssen eine gültige Nutzfläche eingeben", message);
            }
        }

        [UiFact]
        public void AFixedTermTakesA25PercentDiscountAndTheSignatureDateReachesBeiblattAndReferenz()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var form = new FormRichtwert())
            {
                ((RadioButton)form.Controls.Find("rbBefristet", true).Single()).Checked = true;
                var zahlung = (CtrlMietzinsZahlungUndBestandteile)form.Controls.Find("ctrlMietzinsZahlungUndBestandteile", true).Single();
                zahlung.Hauptmietzins = 750m;
                // Validating the fixed-term rent of 750 computes the open-ended rent 1000 and the
                // discount 250: 1000 less 25 % is 750.
                Assert.False(Validate(zahlung, "edMietzins"));
                var befristet = (CtrlBefristeterMietzins)form.Controls.Find("ctrlBefristeterMietzins", true).Single();
                Assert.Equal(1000m, befristet.HauptmietzinsUnbefristet);
                Assert.Equal(250m, befristet.HauptmietzinsAbschlag);

                var kosten = (CtrlKosten)form.Controls.Find("ctrlKosten", true).Single();
                // The contract date is set on the costs tab; validating it passes it on to the
                // reference and to the Beiblatt.
                kosten.Datum = new DateTime(2024, 3, 1);
                Assert.False(Validate(kosten, "edDatum"));
                Assert.Equal(kosten.Datum, ((CtrlReferenz)form.Controls.Find("ctrlReferenz", true).Single()).Datum);
                Assert.Equal(kosten.Datum, ((CtrlBeiblatt)form.Controls.Find("ctrlBeiblatt", true).Single()).MietvertragGeschlossenAm);
            }
        }

        [UiFact]
        public void AFixedTermTypedIntoTheSpinnersReachesTheFileTheReloadedFormAndThePdf()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".mvrx");
            using (var form = new FormRichtwert())
            using (var loaded = new FormRichtwert())
            {
                // Shown so the spinners sit in a displayed window while key messages are fed to
                // them.
                form.Show();
                ((RadioButton)form.Controls.Find("rbBefristet", true).Single()).Checked = true;
                // Typed as keystrokes rather than set through Value, so the value takes the
                // keyboard's path: 5 years, then 3 days.
                Type((NumericUpDown)form.Controls.Find("edBefristetDauerJahre", true).Single(), Keys.D5, '5');
                Type((NumericUpDown)form.Controls.Find("edBefristetDauerTage", true).Single(), Keys.D3, '3');
                form.SaveToFile(file);
                loaded.LoadFromFile(file, ".mvrx");
                var dauer = (CtrlVertragsdauer)loaded.Controls.Find("ctrlVertragsdauer", true).Single();
                Assert.Equal((5, 3), (dauer.BefristetDauerJahre, dauer.BefristetDauerTage));
                // The PDF is printed from the form that was typed into, not the reloaded one.
                Assert.Contains("5 Jahre und 3 Tage", ContractJobs.PrintPdf(form, file + ".pdf"));
            }
        }

        /// <summary>Types a key over the spinner's selected text as the keyboard does: key down, its character, key up.</summary>
        private static void Type(NumericUpDown spinner, Keys key, char c)
        {
            // Selecting the whole text lets the typed digit replace the current value.
            spinner.Select(0, spinner.Text.Length);
            foreach (var (msg, param) in new[] { (0x100, (int)key), (0x102, (int)c), (0x101, (int)key) }) // WM_KEYDOWN, WM_CHAR, WM_KEYUP
            {
                // OnMessage on WindowTarget hands each message straight to the control's window
                // procedure, without going through the message queue.
                var m = Message.Create(spinner.Handle, msg, (IntPtr)param, IntPtr.Zero);
                spinner.WindowTarget.OnMessage(ref m);
            }
        }

        /// <summary>
        /// Runs over all six forms listed by ContractFormTests.
        /// </summary>
        [UiTheory]
        [MemberData(nameof(ContractFormTests.ContractForms), MemberType = typeof(ContractFormTests))]
        public void EveryTabShowsItsFields(Func<Form> create)
        {
            using (var form = create())
            {
                form.Show();
                var tabs = (TabControl)form.Controls.Find("tabControl", true).Single();
                foreach (TabPage page in tabs.TabPages)
                {
                    tabs.SelectedTab = page;
                    // A visible TableLayoutPanel of zero width on the selected page fails the
                    // test, and its name shows in the message.
                    Assert.Null(Ui.Find<TableLayoutPanel>(page, t => t.Visible && t.Width == 0)?.Name);
                }
            }
        }

        /// <summary>Raises the field's Validating and Validated as leaving it does; true when the entry is refused.</summary>
        private static bool Validate(Control parent, string field)
        {
            // Same steps as leaving a field: Validating first, then Validated only when it was not
            // cancelled.
            var e = new System.ComponentModel.CancelEventArgs();
            var control = parent.Controls.Find(field, true).Single();
            typeof(Control).GetMethod("OnValidating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { e });
            if (!e.Cancel)
                typeof(Control).GetMethod("OnValidated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            // True means the field refused the entry and would keep the focus.
            return e.Cancel;
        }
    }
}
