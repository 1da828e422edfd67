/*
 * Provides load, save and save-as buttons that only pick a path through file dialogs, store it in
 * CurrentFile and raise LoadFile or SaveFile with that path. Subscribers do the actual reading and
 * writing. Save skips the dialog only when CurrentFile is set and its extension is accepted;
 * otherwise it falls back to the save-as dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cylanor
{
    public partial class FileOperationsButtons : UserControl
    {
        public FileOperationsButtons()
        {
            InitializeComponent();
            // Empty CurrentFile makes the first Save open the save-as dialog. The empty FileFilter
            // is passed to both dialogs unchanged.
            this.CurrentFile = string.Empty;
            this.FileFilter = string.Empty;
            Utils.ButtonImageMakeTransparent(this.buttonLoad);
            Utils.ButtonImageMakeTransparent(this.buttonSave);
            Utils.ButtonImageMakeTransparent(this.buttonSaveAs);
        }

        [Browsable(false)]
        public string CurrentFile { get; set; }

        public string FileFilter { get; set; }

        public event FileOperationEventHandler SaveFile;

        public event FileOperationEventHandler LoadFile;

        protected void OnSaveFile(FileOperationEventArgs args)
        {
            // Nothing happens when no handler is attached.
            if (SaveFile != null)
                SaveFile(this, args);
        }

        protected void OnLoadFile(FileOperationEventArgs args)
        {
            if (LoadFile != null)
                LoadFile(this, args);
        }

        private void ButtonLoadClick(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
            {
                openFileDialog1.Filter = this.FileFilter;
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                openFileDialog1.RestoreDirectory = true;

                // On cancel, CurrentFile keeps its old value and no event is raised.
                if (openFileDialog1.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    this.CurrentFile = openFileDialog1.FileName;
                    this.OnLoadFile(new FileOperationEventArgs(this.CurrentFile));
                }
            }
        }

        private void ButtonSaveClick(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.CurrentFile))
            {
                this.ButtonSaveAsClick(sender, e);
                return;
            }

            string extension = System.IO.Path.GetExtension(this.CurrentFile);

            // Accepted extensions are ".xml" in any case, or exactly five characters of the form
            // ".mv?x". For example, "daten.mvkx" saves directly, while "daten.mvx" (4 characters),
            // "daten.txt" or a name with no extension (empty extension) leads to the dialog.
            if (string.Equals(extension, ".xml", StringComparison.OrdinalIgnoreCase) ||
                (extension.Length == 5 && extension.StartsWith(".mv", StringComparison.OrdinalIgnoreCase) && extension.EndsWith("x", StringComparison.OrdinalIgnoreCase)))
            {
                this.OnSaveFile(new FileOperationEventArgs(this.CurrentFile));
                return;
            }

            this.ButtonSaveAsClick(sender, e);
        }

        private void ButtonSaveAsClick(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
            {
                saveFileDialog1.Filter = this.FileFilter;
                saveFileDialog1.RestoreDirectory = true;

                if (saveFileDialog1.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    // The chosen path replaces CurrentFile, so later Save clicks with an accepted
                    // extension reuse it without asking.
                    this.CurrentFile = saveFileDialog1.FileName;
                    this.OnSaveFile(new FileOperationEventArgs(this.CurrentFile));
                }
            }
        }
    }

    public class FileOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Gives an empty FileName, not null.
        /// </summary>
        public FileOperationEventArgs()
            : this(string.Empty)
        {
        }

        public FileOperationEventArgs(string fileName)
        {
            this.FileName = fileName;
        }

        public string FileName { get; set; }
    }
}
