namespace Utilities.MigraDoc
{
    /// <summary>
    /// What PrintOrSave does with a document. The program names the same modes in its own words:
    /// PDF asks for a file name, Quick prints on the default printer, PrintDialog asks for the
    /// printer, PrintPreview shows the preview.
    /// </summary>
    public enum PrintMode
    {
        None,
        Save,
        SaveDlg,
        Print,
        PrintDlg,
        Preview,

        PDF = SaveDlg,
        Quick = Print,
        PrintDialog = PrintDlg,
        PrintPreview = Preview,
    }
}
