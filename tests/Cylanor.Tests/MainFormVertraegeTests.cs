/*
 * Each test drives a real main window through its buttons and checks what opens, which window owns
 * it and what gets saved. A fresh MainForm is shown in the constructor and disposed in Dispose, so
 * xUnit's new class instance per test gives every test its own window. Ui.OnOpen wraps a block and
 * handles a dialog of the given type that opens inside it, and Click presses a control by its
 * text.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities.MigraDoc;
using TestSupport;
using Xunit;
using static Cylanor.Tests.Ui;

namespace Cylanor.Tests
{
    /// <summary>The main window's contract buttons, the opening of saved contracts and the licence information.</summary>
    public sealed class MainFormVertraegeTests : IDisposable
    {
        private readonly MainForm form = new MainForm();

        public MainFormVertraegeTests() => form.Show();

        public void Dispose() => form.Dispose();

        [UiFact]
        public void TheContractButtonsOpenTheirFormsOwnedByTheMainWindow()
        {
            // For each of the four contract buttons pressed inside the block, the scope dialog is
            // answered with the partial-scope button.
            using (OnOpen<FormSelectAnwendungsbereich>(dlg => Click(dlg, "btTeilanwendungsbereich")))
            {
                foreach (var text in new[] { "Richtwertmietzins", "Angemessener /\nfreier Mietzins", "Kategorie D", "Geschäftsraum" })
                    Click(form, text);
            }
            // The owned forms are expected in click order, which is the order of the button texts
            // above.
            Assert.Equal(new[] { typeof(FormRichtwert), typeof(FormAngemessen), typeof(FormKategorieD), typeof(FormGeschaeftsraum) },
                form.OwnedForms.Select(f => f.GetType()));
            // The extension differs per scope, so ".mvtx" checks that the partial-scope choice
            // reached the contract form.
            Assert.Equal(".mvtx", form.OwnedForms.OfType<FormAngemessen>().Single().Dateiendung);
        }

        [UiFact]
        public void ClosingTheScopeDialogOpensNoContract()
        {
            // Closing the dialog without a choice has to cancel the contract, leaving no owned
            // form.
            using (OnOpen<FormSelectAnwendungsbereich>(dlg => dlg.Close()))
            {
                Click(form, "Angemessener /\nfreier Mietzins");
            }
            Assert.Empty(form.OwnedForms);
        }

        [UiFact]
        public void AFileOpensInTheFormAndScopeItsExtensionNames()
        {
            // A unique temp name with the full-exception extension; OpenVertrag has to pick the
            // form and the scope from this extension.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Endungen.FreiVollausnahme);
            try
            {
                string saved;
                using (var vertrag = new FormAngemessen(Anwendungsbereich.Vollausnahmebereich))
                {
                    vertrag.Show();
                    vertrag.Controls.Find("edAufschreibungsnummer", true).Single().Text = "A-4711";
                    ((CtrlBeiblatt)vertrag.Controls.Find("ctrlBeiblatt", true).Single()).HausordnungDrucken = false;
                    vertrag.SaveToFile(file);
                    // The XML is taken before disposal and serves as the reference for the
                    // reopened form.
                    saved = vertrag.SaveToXml().OuterXml;
                }
                var opened = Assert.IsType<FormAngemessen>(form.OpenVertrag(file));
                Assert.Same(form, opened.Owner);
                Assert.Equal(Endungen.FreiVollausnahme, opened.Dateiendung);
                // The user turns to the Beiblatt, where its part loads.
                var beiblatt = (TabPage)opened.Controls.Find("ctrlBeiblatt", true).Single().Parent;
                ((TabControl)beiblatt.Parent).SelectedTab = beiblatt;
                Assert.Equal(saved, opened.SaveToXml().OuterXml);

                // Save writes to the opened file; a file dialog would be closed unanswered.
                opened.Controls.Find("edAufschreibungsnummer", true).Single().Text = "B-815";
                using (OnOpen<FormSelectAnwendungsbereich>(dlg => { }))
                {
                    Find<Button>(opened, b => b.Name == "buttonSave").PerformClick();
                }
                // Reading the file on disk proves the save went to the opened path.
                Assert.Contains("B-815", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [UiFact]
        public void TheLicenceInformationShowsInThePrintPreview()
        {
            SubstituteFontResolver.Install();
            string shown = null;
            // The handler records the preview's default file name and closes it.
            using (OnOpen<FormPdfPrintPreview>(preview =>
            {
                shown = preview.DefaultFileName;
                preview.Close();
            }))
            {
                Click(form, "Lizenzinformationen");
            }
            Assert.Equal("Lizenzinformationen.pdf", shown);
        }
    }
}
