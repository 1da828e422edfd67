using MigraDocCore.DocumentObjectModel;

namespace Utilities.MigraDoc
{
    /// <summary>
    /// Sizing attributes of one table column or a set of columns, as AutoSizeColumns shares out the
    /// print width.
    /// </summary>
    public interface IColumnAttributes
    {
        Unit Width { get; set; }
        Unit MinWidth { get; set; }
        Unit MaxWidth { get; set; }
        SizeType SizeType { get; set; }
        double Percent { get; set; }

        Unit SetColWidth(Unit availableWidth, double factor);
    }
}
