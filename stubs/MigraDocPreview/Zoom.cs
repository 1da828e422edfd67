// Stands in for MigraDoc.Rendering.Forms.Zoom of MigraDoc 1.50 GDI (not served): the zoom values the
// preview form uses. Positive values are percentages, negative ones fit the page into the control.
namespace MigraDoc.Rendering.Forms
{
    public enum Zoom
    {
        Percent100 = 100,
        BestFit = -1,
        TextFit = -2,
        FullPage = -3,
    }

    public delegate void PagePreviewEventHandler(object sender, System.EventArgs e);
}
