using System;

namespace Utilities.RevisionControl
{
    /// <summary>A version under which a group of changes is written; disposing it ends the group.</summary>
    public interface IRevision : IDisposable
    {
        int Version { get; }
        IRevisionFactory Owner { get; }
        object Initiator { get; }
        bool InvokePropertyChanged { get; }
    }

    /// <summary>Hands out the revisions of one owner, one active revision at a time.</summary>
    public interface IRevisionFactory : IHasActiveRevision
    {
        int Version { get; }
        object Owner { get; }
        IRevision GetNextOrActiveRevision(bool invokePropertyChanged, out bool dispose);
        IRevision GetNextOrActiveRevision(object initiator, bool invokePropertyChanged, out bool dispose);
        IRevision GetNextRevision(bool invokePropertyChanged);
        IRevision GetNextRevision(object initiator, bool invokePropertyChanged);
        IRevision GetCurrentRevision(bool invokePropertyChanged);
        IRevision GetCurrentRevision(object initiator, bool invokePropertyChanged);
        IRevision GetRevision(int version, bool invokePropertyChanged);
        IRevision GetRevision(object initiator, int version, bool invokePropertyChanged);
    }

    public interface IHasActiveRevision
    {
        IRevision ActiveRevision { get; }
    }

    /// <summary>Who may write the properties of an object.</summary>
    public enum PropertyWriteMode
    {
        Everyone,
        Nobody
    }

    public interface IHasPropertyWriteMode
    {
        PropertyWriteMode PropertiesWriteMode { get; }
    }

    public interface IOnPropertyChanged
    {
        void OnPropertyChanged(string propertyName);
    }

    public delegate void OnRevisionDisposingDelegate(IRevision revision);
}
