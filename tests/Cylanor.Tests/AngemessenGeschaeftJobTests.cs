using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TestSupport;
using Xunit;

namespace Cylanor.Tests
{
    /// <summary>The angemessen contract in its three scopes and the Geschäftsraum contract: save and load, PDF, input checks.</summary>
    public class AngemessenGeschaeftJobTests
    {
        public static IEnumerable<object[]> Kinds()
        {
            // The scope, its file extension and texts only its PDF holds: 250,00 the 25 % Befristungsabschlag of 750 fixed-term rent;
            // the early-termination lines of the Vollausnahme, the landlord's ticked; the Geschäftsraum's fee in the costs (the
            // contract data print it as 1.234,50) and its yearly rent.
            yield return new object[] { Anwendungsbereich.Vollanwendungsbereich, ".mvax", new[] { "250,00" } };
            yield return new object[] { Anwendungsbereich.Teilanwendungsbereich, ".mvtx", new[] { "Mitverpflichtung zu Betriebskostenanteilen" } };
            yield return new object[] { Anwendungsbereich.Vollausnahmebereich, ".mvvx", new[] {
                "☒ " + MigraDocPrintTexte.VorzeitigeKuendigungVermieterText2a + " 01.07.2026", "☐ " + MigraDocPrintTexte.VorzeitigeKuendigungMieterText2a + " 01.10.2026" } };
            yield return new object[] { Anwendungsbereich.None, ".mvgx", new[] { "1234,50", "18.000,00" } };
        }

        private static FormVertrag Create(Anwendungsbereich scope)
            => scope == Anwendungsbereich.None ? new FormGeschaeftsraum() : (FormVertrag)new FormAngemessen(scope);

        [UiTheory]
        [MemberData(nameof(Kinds))]
        public void SavedFileLoadsBackIntoAFreshForm(Anwendungsbereich scope, string extension, string[] _)
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            using (var saved = Create(scope))
            using (var loaded = Create(scope))
            {
                // Shown first: a new contract is dated today when it shows.
                saved.Show();
                ContractJobs.Fill(saved);
                // The contract date as typed on the signature tab, which passes it on to the hidden reference.
                Type(saved.Controls.Find("ctrlKosten", true).Single(), "edDatum", "01.02.2024");
                var expected = ContractJobs.Snapshot(saved);
                ClickAnsweringFileDialog(saved, "buttonSaveAs", path);
                ClickAnsweringFileDialog(loaded, "buttonLoad", path);
                var actual = ContractJobs.Snapshot(loaded);
                // Not kept in the file: the fee, which loading takes from the reference, and the print option "Beiblatt".
                var diff = expected.Where(kv => !kv.Key.EndsWith("edGebuehren") && !kv.Key.EndsWith("cbPrintBeiblatt") && actual[kv.Key] != kv.Value);
                Assert.True(!diff.Any(), string.Join("\n", diff.Select(kv => kv.Key + ": " + kv.Value + " -> " + actual[kv.Key])));
            }
        }

        [UiTheory]
        [MemberData(nameof(Kinds))]
        public void PdfHoldsTheEnteredAndComputedValues(Anwendungsbereich scope, string _, string[] scopeTexts)
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var form = Create(scope))
            {
                form.Controls.Find("edVermieter", true).Single().Text = "Hausherr";
                ((RadioButton)form.Controls.Find("rbBefristet", true).Single()).Checked = true;
                Type(form, "edMietzins", "750");
                Type(form, "edNutzflaeche", "60");
                Type(form, "edGesamtnutzflaeche", "240");
                Utilities.MigraDoc.SubstituteFontResolver.Install(); // as at the program's start under Mono
                Type(form, "edAnzahlZimmer", "12");
                Type(form, "edAnzahlKabinette", "2");
                form.Controls.Find("ctrlKosten", true).Single().Controls.Find("edOrt", true).Single().Text = "St. Johann im Pongau";
                if (scope == Anwendungsbereich.Vollausnahmebereich)
                {
                    // Early termination, which only this scope offers: the landlord's ticked, the tenant's not, each with its date.
                    ((CheckBox)form.Controls.Find("cbVorzeitigeKuendigungVermieter", true).Single()).Checked = true;
                    Type(form, "edVorzeitigeKuendigungAbVermieter", "01.07.2026");
                    Type(form, "edVorzeitigeKuendigungAbMieter", "01.10.2026");
                }
                if (scope == Anwendungsbereich.None)
                {
                    // The fee of the contract data (its row shows with --showGebuehren) is carried into the costs; a year is 12 monthly rents.
                    Type(form, "edGebuehr", "1234,5");
                    Type(form, "edMietzinsProMonat", "1500");
                    var kosten = (CtrlKosten)form.Controls.Find("ctrlKosten", true).Single();
                    Assert.Equal((1234.5m, 18000m), (kosten.Gebuehren, kosten.MietzinsProJahr));
                }
                var pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
                var text = Regex.Replace(ContractJobs.PrintPdf(form, pdf), @"\s+", " ");
                Assert.Contains("Hausherr", text);
                Assert.Contains("750,00", text);
                Assert.Contains("25,00", text); // the operating-cost share 60 of 240
                foreach (var scopeText in scopeTexts)
                    Assert.Contains(scopeText, text);
                // The place and the counts print apart from their neighbours only in a face as narrow as the documents' own.
                var lines = Regex.Replace(ContractJobs.PdfText(pdf, "-layout"), " +", " ");
                Assert.Contains("St. Johann im Pongau am", lines);
                if (scope == Anwendungsbereich.Vollausnahmebereich)
                    Assert.Contains("aus 12 Zimmer(n), 2 Kabinett(en)", lines);
            }
        }

        [UiTheory]
        [InlineData(Anwendungsbereich.Teilanwendungsbereich)]
        [InlineData(Anwendungsbereich.None)]
        public void AreasGiveTheOperatingCostShareAndLettersAreRefused(Anwendungsbereich scope)
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var form = Create(scope))
            {
                var anteile = (CtrlMietzinsanteile)form.Controls.Find("ctrlMietzinsanteile", true).Single();
                Assert.False(Type(form, "edNutzflaeche", "60"));
                Assert.False(Type(form, "edGesamtnutzflaeche", "240"));
                Assert.Equal(25m, anteile.BetriebskostenanteilProzent);
                Assert.False(anteile.BetreibskostenanteilEnabled);

                string message = null;
                using (AnswerMessageBox(text => message = text, DialogResult.OK))
                    Assert.True(Type(form, "edNutzflaeche", "6O"));
                Assert.Equal("Sie müssen eine gültige Nutzfläche eingeben", message);
                Assert.True(anteile.BetreibskostenanteilEnabled);
            }
        }

        [UiFact]
        public void TheVollausnahmeShowsTheLandlordsWaiverBesideItsLabelAlsoAfterSaving()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            using (var form = Create(Anwendungsbereich.Vollausnahmebereich))
            {
                form.Show();
                var label = form.Controls.Find("labelKuendigungsverzichtVermieter", true).Single();
                var options = form.Controls.Find("flpKuendigungsverzichtVermieter", true).Single();
                var page = label.Parent;
                while (!(page is TabPage))
                    page = page.Parent;
                ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                form.SaveToFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mvvx"));
                Assert.True(label.Visible && options.Visible);
                Assert.True(label.Right <= options.Left, label.Bounds + " " + options.Bounds);
            }
        }

        /// <summary>Types text into the named box and leaves it, as a user would; returns whether its check kept the focus there.</summary>
        private static bool Type(Control parent, string name, string text)
        {
            var box = parent.Controls.Find(name, true).Single();
            box.Text = text;
            var e = new CancelEventArgs();
            typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { e });
            if (!e.Cancel)
                typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
            return e.Cancel;
        }

        /// <summary>Clicks a file button of the shown form and answers Mono's file dialog with path.</summary>
        private static void ClickAnsweringFileDialog(Form form, string button, string path)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (dialog == null)
                    return;
                timer.Dispose();
                Ui.Find<ComboBox>(dialog, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            form.Show();
            Ui.Click(form, button);
        }

        /// <summary>Answers the next message box, handing its text to read.</summary>
        private static IDisposable AnswerMessageBox(Action<string> read, DialogResult answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return;
                timer.Stop();
                read((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.DialogResult = answer;
            };
            timer.Start();
            return timer;
        }
    }
}
