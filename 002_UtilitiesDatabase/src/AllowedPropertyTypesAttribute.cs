using System;

namespace Utilities.Database;

/// <summary>
/// A marker class to attach to the XXXAttribute classes to indicate which types are currently legal.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class AllowedPropertyTypesAttribute : Attribute
{
    /// <summary>
    /// Gets the array of supported property types.
    /// </summary>
    public Type[] Types { get; }

    /// <summary>
    /// Constructs a new attribute with the specified types.
    /// </summary>
    public AllowedPropertyTypesAttribute(params Type[] types)
    {
        // The array is kept as given, so a caller could still change it afterwards.
        Types = types;
    }
}
