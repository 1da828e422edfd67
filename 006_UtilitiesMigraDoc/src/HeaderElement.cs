using MigraDocCore.DocumentObjectModel;

namespace Utilities.MigraDoc
{
    /// <summary>
    /// Used to build the contents of headers in printed documents.
    /// </summary>
    public abstract record HeaderElement
    {
        /// <summary>
        /// Appends this element to the given paragraph; elements are added in list order.
        /// </summary>
        public abstract void AddToParagraph(Paragraph par);
    }

    /// <summary>
    /// Text that will be writen in the header of a document.
    /// </summary>
    public record HeaderText(System.String Text) : HeaderElement
    {
        /// <summary>
        /// Lets a plain string be used wherever a header text is expected, for example in arrays
        /// for HeaderContents.
        /// </summary>
        public static implicit operator HeaderText(System.String text) => new HeaderText(text);

        public override void AddToParagraph(Paragraph par) => par.AddText(this.Text);
    }

    /// <summary>
    /// Text written in the header of a document whose style has been predefined. This can be useful when page
    /// specific rules apply, but they are difficult to control when elements are added to the header, possibly with
    /// pieces of text each on a different paragraph.
    /// </summary>
    public record HeaderFormattedText(System.String Text, System.String Style) : HeaderElement
    {
        /// <summary>
        /// Style names a style expected to be defined in the document.
        /// </summary>
        public override void AddToParagraph(Paragraph par) => par.AddFormattedText(this.Text, this.Style);
    }

    /// <summary>
    /// Represents different objects that maybe used in the header, like a line, a spacer, etc.
    /// </summary>
    public record HeaderDocumentObject(DocumentObject DocumentObject) : HeaderElement
    {
        public static implicit operator HeaderDocumentObject(DocumentObject documentObject) => new HeaderDocumentObject(documentObject);

        /// <summary>
        /// The same object instance is added to the paragraph, so one instance should not be shared
        /// between several headers.
        /// </summary>
        public override void AddToParagraph(Paragraph par) => par.Elements.Add(this.DocumentObject);
    }

    /// <summary>
    /// Determines the content for a header in a document, as three lists of header elements to the left, right and
    /// center of a header.
    /// </summary>
    public record HeaderContents(
        System.Collections.Generic.IEnumerable<HeaderElement> Left,
        System.Collections.Generic.IEnumerable<HeaderElement> Center,
        System.Collections.Generic.IEnumerable<HeaderElement> Right)
    {
        /// <summary>
        /// Shortcut for one plain text piece in each part; a null string still produces a piece
        /// holding null.
        /// </summary>
        public HeaderContents(System.String left, System.String center, System.String right)
            : this(new HeaderText[] { new HeaderText(left) }, new HeaderText[] { new HeaderText(center) }, new HeaderText[] { new HeaderText(right) })
        {
        }
    }
}
