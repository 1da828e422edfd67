namespace Utilities.ContactDetails
{
    /// <summary>
    /// Immutable structure to hold a list of contact names.
    /// </summary>
    public record ImmutableContactNames(string Salutation, string Title, string FirstName, string Name1, string Name2, string Name3, string Credentials, string LetterSalutation) :
        IReadOnlyContactNames
    {
        /// <inheritdoc />
        public override string ToString() => this.ToStringDefault();

        /// <summary>
        /// An empty structure with all empty strings.
        /// </summary>
        /// <returns></returns>
        public static ImmutableContactNames Empty { get; } = new(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }
}
