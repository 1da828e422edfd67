using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utilities.IO;
using Utilities.Reflection;

namespace Utilities.Components;



/// <summary>
/// Exception that is thrown when a value check has rejected the input
/// </summary>
public class CheckValueException : ArgumentException, IUserQueryInfos
{
    /* IUserQueryInfos */

    public UserQueryKind Icon => UserQueryKind.Warning;

    /// <summary>
    /// The user can only acknowledge the message; there is no yes, no or cancel choice and no
    /// apply-to-all option.
    /// </summary>
    public UserQueryResponse Buttons => UserQueryResponse.Ok;

    public bool AllowYesToAll => false;

    public bool AllowNoToAll => false;

    /// <summary>
    /// Owner, title and control may be set by the catcher, for example to focus the offending
    /// control.
    /// </summary>
    public IWin32Window Owner { get; set; }

    public string Title { get; set; } = string.Empty;

    public Control Control { get; set; }

    /* ctor */

    public CheckValueException(string message) : base(message) { }
}



/// <summary>
/// Event arguments for a value check
/// </summary>
/// <typeparam name="T">The type of the value being processed</typeparam>
public class CheckValueEventArgs<T> : CancelEventArgs
{
    /// <summary>
    /// The value read from the source (typically the user interface). This value may not be altered.
    /// </summary>
    public T Value { get; }

    /// <summary>
    /// The value retrieved from the user interface and possible modifications made by the event handlers.
    /// This is the value that will be stored.
    /// </summary>
    public T CheckedValue { get; set; }

    /// <summary>
    /// Optional exception for event handlers to provide details on the error
    /// </summary>
    public CheckValueException Exception { get; set; }

    /// <summary>
    /// CheckedValue starts equal to Value, so handlers that change nothing store the value as read.
    /// </summary>
    public CheckValueEventArgs(T value, bool cancel) : base(cancel)
    {
        Value = value;
        CheckedValue = value;
        Exception = null;
    }

    /// <summary>
    /// The check starts out as not cancelled.
    /// </summary>
    public CheckValueEventArgs(T value) : this(value, cancel: false) { }
}
