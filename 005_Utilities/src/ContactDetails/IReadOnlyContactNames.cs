using System.ComponentModel;

namespace Utilities.ContactDetails
{
    /// <summary>
    /// The names of a contact, as ContactNamesExtensions formats them.
    /// </summary>
    public interface IReadOnlyContactNames
    {
        string Salutation { get; }
        string Title { get; }
        string FirstName { get; }
        string Name1 { get; }
        string Name2 { get; }
        string Name3 { get; }
        string Credentials { get; }
        string LetterSalutation { get; }
    }

    /// <summary>
    /// Contact names that can be changed and tell about each change.
    /// </summary>
    public interface IMutableContactNames : IReadOnlyContactNames, INotifyPropertyChanged
    {
        new string Salutation { get; set; }
        new string Title { get; set; }
        new string FirstName { get; set; }
        new string Name1 { get; set; }
        new string Name2 { get; set; }
        new string Name3 { get; set; }
        new string Credentials { get; set; }
        new string LetterSalutation { get; set; }

        /// <summary>
        /// Copies all names from value; with invokePropertyChanged false no event is raised.
        /// </summary>
        void Assign(IReadOnlyContactNames value, bool invokePropertyChanged);
    }
}
