using MigraDocCore.DocumentObjectModel;
using Utilities.Resources;

namespace Utilities.MigraDoc
{
    /// <summary>
    /// Used to build the contents of footers in printed documents.
    /// </summary>
    public abstract record FooterElement
    {
        public abstract void AddToParagraph(Paragraph par);
    }

    /// <summary>
    /// Text that will be writen in the footer of a document.
    /// </summary>
    public record FooterText(System.String Text) : FooterElement
    {
        /// <summary>
        /// Lets a plain string be used wherever a footer text is expected.
        /// </summary>
        public static implicit operator FooterText(System.String text) => new FooterText(text);

        public override void AddToParagraph(Paragraph par) => par.AddText(this.Text);
    }

    /// <summary>
    /// Text written in the footer of a document whose style has been predefined. This can be useful when page
    /// specific rules apply, but they are difficult to control when elements are added to the footer, possibly with
    /// pieces of text each on a different paragraph.
    /// </summary>
    public record FooterFormattedText(System.String Text, System.String Style) : FooterElement
    {
        /// <summary>
        /// Style names a style expected to be defined in the document.
        /// </summary>
        public override void AddToParagraph(Paragraph par) => par.AddFormattedText(this.Text, this.Style);
    }

    /// <summary>
    /// Corresponds to the number of the current page.
    /// </summary>
    public record FooterCurrentPage(System.String TextBefore) : FooterElement
    {
        public FooterCurrentPage()
            : this(Labels.page)
        {
        }

        public override void AddToParagraph(Paragraph par)
        {
            if (!System.String.IsNullOrWhiteSpace(this.TextBefore))
            {
                // A space is appended so the label does not run into the page number; null, empty
                // or blank labels add nothing.
                par.AddText(this.TextBefore + " ");
            }

            // The page field is resolved to the actual page number when the document is rendered.
            par.AddPageField();
        }
    }

    /// <summary>
    /// Corresponds to the number of the current page, and the total page number.
    /// </summary>
    public record FooterCurrentPageAndTotalPages(System.String TextBefore, System.String TextBetween) : FooterElement
    {
        /// <summary>
        /// Shared instance with the localized default labels; records can't be changed in place, so
        /// sharing it is harmless.
        /// </summary>
        public static FooterCurrentPageAndTotalPages Default { get; } = new FooterCurrentPageAndTotalPages();

        public FooterCurrentPageAndTotalPages()
            : this(Labels.page, Labels.printFooterPageOf)
        {
        }

        public override void AddToParagraph(Paragraph par)
        {
            if (!System.String.IsNullOrWhiteSpace(this.TextBefore))
            {
                par.AddText(this.TextBefore + " ");
            }

            par.AddPageField();
            // No spaces are added around TextBetween, so any spacing must be part of the label
            // itself.
            par.AddText(this.TextBetween);
            par.AddNumPagesField();
        }
    }
}
