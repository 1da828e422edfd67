/*
 * Declares the nullable-analysis attributes MaybeNullWhen, NotNull, NotNullIfNotNull and
 * NotNullWhen as internal types in System.Diagnostics.CodeAnalysis. The compiler recognizes them
 * by full name, so they back this assembly's annotations, such as the NotNull on prepared command
 * parameters.
 */
using System;
using System.Diagnostics;

namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// MaybeNullWhen(false) on an out parameter says it may be null when the method returns false;
    /// NotNullWhen makes the opposite promise for the given return value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class MaybeNullWhenAttribute : Attribute
    {
        public bool ReturnValue { get; }

        public MaybeNullWhenAttribute(bool returnValue)
        {
            ReturnValue = returnValue;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.ReturnValue, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class NotNullAttribute : Attribute
    {
        public NotNullAttribute()
        {
        }
    }

    /// <summary>
    /// Only this attribute allows several uses, one per parameter name; its target is non-null when
    /// the named parameter is non-null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = true, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class NotNullIfNotNullAttribute : Attribute
    {
        public string ParameterName { get; }

        public NotNullIfNotNullAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }
    }

    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class NotNullWhenAttribute : Attribute
    {
        public bool ReturnValue { get; }

        public NotNullWhenAttribute(bool returnValue)
        {
            ReturnValue = returnValue;
        }
    }
}
