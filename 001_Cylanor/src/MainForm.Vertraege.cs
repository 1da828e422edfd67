/*
 * Adds the main window's contract buttons and opens contracts, either blank or from a file. Each
 * contract type gets its own form, shown with the main window as owner. The angemessen button
 * first asks for the scope in a modal dialog. Loading goes through OpenVertrag, which maps the
 * lower-cased extension to a form and scope, shows the form, loads the file into it and points its
 * save buttons at that file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Utilities.MigraDoc;

namespace Cylanor
{
    public partial class MainForm
    {
        partial void AddVertragButtons()
        {
            AddButton("Richtwertmietzins", Bitmaps.ButtonRichtwert, (sender, e) => new FormRichtwert().Show(this));
            AddButton("Angemessener /\nfreier Mietzins", Bitmaps.ButtonAngemessen, OnAngemessenClick);
            AddButton("Kategorie D", Bitmaps.ButtonKategorie_D, (sender, e) => new FormKategorieD().Show(this));
            AddButton("Geschäftsraum", Bitmaps.ButtonGeschaeftsraum, (sender, e) => new FormGeschaeftsraum().Show(this));
            AddButton("Vertrag öffnen", Bitmaps.ButtonLoad, OnLoadClick);
            AddButton("Lizenzinformationen", Bitmaps.ButtonPrint, (sender, e) => new PrintLizenzInfos().Print(PrintMode.PrintPreview));
        }

        /// <summary>
        /// The angemessen contract opens only once its scope is chosen.
        /// </summary>
        private void OnAngemessenClick(object sender, EventArgs e)
        {
            using (var dlg = new FormSelectAnwendungsbereich())
            {
                // Cancelling the scope dialog opens nothing. The scope is read before the using
                // block disposes the dialog.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    new FormAngemessen(dlg.Anwendungsbereich).Show(this);
                }
            }
        }

        private void OnLoadClick(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                // Joining with ";*" puts the separator only between the extensions, so the leading
                // "*" covers the first one: extensions A and B give "*A;*B".
                dlg.Filter = "Mietverträge|*" + String.Join(";*", Endungen.Richtwert, Endungen.Angemessen, Endungen.FreiTeilanwendung,
                    Endungen.FreiVollausnahme, Endungen.KatD, Endungen.Geschaeft);
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    OpenVertrag(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// Opens the contract form that the file's extension names (the angemessen contract in the
        /// extension's scope) and lets it load the file, which its Save then writes to.
        /// </summary>
        public FormVertrag OpenVertrag(string fileName)
        {
            FormVertrag form;
            // A switch compares strings exactly, so the extension is lower-cased before matching.
            // A name without an extension gives an empty string, which falls to default.
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            switch (extension)
            {
                case Endungen.Richtwert: form = new FormRichtwert(); break;
                // One angemessen form serves three extensions; only the scope passed to it
                // differs.
                case Endungen.Angemessen: form = new FormAngemessen(Anwendungsbereich.Vollanwendungsbereich); break;
                case Endungen.FreiTeilanwendung: form = new FormAngemessen(Anwendungsbereich.Teilanwendungsbereich); break;
                case Endungen.FreiVollausnahme: form = new FormAngemessen(Anwendungsbereich.Vollausnahmebereich); break;
                case Endungen.KatD: form = new FormKategorieD(); break;
                case Endungen.Geschaeft: form = new FormGeschaeftsraum(); break;
                default:
                    MessageBox.Show(this, "Ungültiges Dateiformat / Ungültige Dateierweiterung: " + fileName);
                    // Null tells callers that no form was opened for this file.
                    return null;
            }
            // The form is shown before LoadFromFile runs, so the file is loaded into a form that
            // is already open.
            form.Show(this);
            form.LoadFromFile(fileName, extension);
            // As after the form's own Load button, Save writes back to the opened file.
            foreach (FileOperationsButtons buttons in form.Controls.Find("fileOperationsButtons", true)) { buttons.CurrentFile = fileName; }
            return form;
        }
    }
}
