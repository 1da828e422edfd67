/*
 * Describes footer layout as left, center and right sequences of FooterElement, and lets any
 * MigraDoc DocumentObject act as a footer element appended to a paragraph.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using MigraDocCore.DocumentObjectModel;

using Utilities.Collections;

namespace Utilities.MigraDoc;

public record FooterDocumentObject(DocumentObject DocumentObject) : FooterElement {
    /// <summary>
    /// Lets a DocumentObject be passed directly wherever a FooterDocumentObject is expected.
    /// </summary>
    public static implicit operator FooterDocumentObject(DocumentObject documentObject) => new(documentObject);

    public override void AddToParagraph(Paragraph par) =>
        par.Elements.Add(DocumentObject);
}

public record FooterContents(
    IEnumerable<FooterElement> Left,
    IEnumerable<FooterElement> Right) {
    /// <summary>
    /// Unless overridden with init, the center holds just the
    /// FooterCurrentPageAndTotalPages.Default element.
    /// </summary>
    public IEnumerable<FooterElement> Center { get; init; } =
        FooterCurrentPageAndTotalPages.Default.AsSingleton();

    /// <summary>
    /// Each string becomes a one-element sequence through FooterText's explicit conversion.
    /// </summary>
    public FooterContents(string left, string right)
        : this(new[] { (FooterText)left }, new[] { (FooterText)right }) { }
}
