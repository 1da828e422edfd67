using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows.Forms;

namespace Utilities.Components
{
    /// <summary>
    /// What BindingHelperDictionary sees of a binding helper of any value type.
    /// </summary>
    public interface IBindingHelper : IDisposable
    {
        IEnumerable<IBindableComponent> BindableComponents { get; }
        object? Value { get; }
        bool WasModified { get; set; }
        bool WasModifiedByUser { get; set; }
        bool ShowModifications { get; set; }
        event EventHandler? ValueChanged;
        event EventHandler? ValueChangedByUser;
        event EventHandler? WasModifiedChanged;
        event EventHandler? WasModifiedByUserChanged;
        event EventHandler? ShowModificationsChanged;
        void FlushToControl();
        void FlushToData();
    }

    /// <summary>
    /// Transient states of a binding helper while it validates or moves a value.
    /// </summary>
    [Flags]
    public enum BindingHelperStates
    {
        None = 0,
        IsDirty = 1,
        IsValidating = 2,
        ReadingValueFromBoundObject = 4,
        WritingValueToBoundObject = 8,
    }

    [Flags]
    public enum BindingHelperFlags
    {
        None = 0,
        PropagateOnValidate = 1,
        PropagateOnValidation = 2,
        AllowEmtpy = 4,
        TrimStart = 8,
        TrimEnd = 16,
    }

    public delegate void CheckValueEventHandler<T>(object sender, CheckValueEventArgs<T> e);

    /// <summary>
    /// A binding from a helper to a data object (or none).
    /// </summary>
    public interface IDataBinding
    {
    }

    /// <summary>
    /// Where the caret goes when a bound text control is entered.
    /// </summary>
    public enum SelectionMode
    {
        None,
        Start,
        End,
        All,
        Custom,
    }

    /// <summary>
    /// How a BindingHelper parses, formats and accepts empty input.
    /// </summary>
    public class BindingHelperOptions<T>
    {
        public BindingHelperOptions(bool allowEmptyText, T emptyText)
        {
            AllowEmpty = allowEmptyText;
            EmptyValue = emptyText;
        }

        public bool AllowEmpty { get; init; }
        public T EmptyValue { get; init; }
        public string DisplayFormat { get; init; } = string.Empty;
        public string EditFormat { get; init; } = string.Empty;
        public IImmutableList<object>? ParseParameters { get; init; }
        public SelectionMode SelectionMode { get; init; }
        public bool TrimStart { get; init; } = true;
        public bool TrimEnd { get; init; } = true;
    }

    /// <summary>
    /// A component that is not a control but stands for controls on a parent (e.g. a radio button group).
    /// </summary>
    public interface IHasParentControl
    {
        Control ParentControl { get; }
    }

    /// <summary>
    /// A form that keeps track of unsaved changes.
    /// </summary>
    public interface IHasChanged
    {
        bool HasChanged { get; set; }
    }
}
