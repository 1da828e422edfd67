using System;
using System.ComponentModel;

namespace Utilities.Events;

/// <summary>
/// Event arguments holding a value and a cancel status.
/// </summary>
public class ValueCancelEventArgs<T> : CancelEventArgs
{
    /// <summary>
    /// Read-only payload; handlers signal through Cancel, not by replacing Value.
    /// </summary>
    public T Value { get; }

    public ValueCancelEventArgs(T value, bool cancel) : base(cancel)
    {
        Value = value;
    }
}

public static class ValueCancelEventArgs
{
    /// <summary>
    /// Lets the type argument be inferred from value.
    /// </summary>
    public static ValueCancelEventArgs<T> Create<T>(T value, bool cancel) => new(value, cancel);
}

/// <summary>
/// Event arguments holding a changing value.
/// </summary>
public class ValueEventArgs<T> : EventArgs
{
    public T Value { get; }

    public ValueEventArgs(T value)
    {
        Value = value;
    }
}

public static class ValueEventArgs
{
    public static ValueEventArgs<T> Create<T>(T value) => new(value);
}

/// <summary>
/// Event arguments holding a changing value and a handled status.
/// </summary>
public class ValueHandledEventArgs<T> : HandledEventArgs
{
    /// <summary>
    /// Handlers report through Handled, which starts at defaultHandledValue.
    /// </summary>
    public T Value { get; }

    public ValueHandledEventArgs(T value, bool defaultHandledValue) : base(defaultHandledValue)
    {
        Value = value;
    }
}

public static class ValueHandledEventArgs
{
    /// <summary>
    /// Lets the type argument be inferred from value.
    /// </summary>
    public static ValueHandledEventArgs<T> Create<T>(T value, bool defaultHandledValue) =>
        new(value, defaultHandledValue);
}
