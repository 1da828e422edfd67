/*
 * Wraps decimal, string and bool values as records that convert implicitly from their raw values.
 * The string and bool wrappers each yield one (name, text) pair for output and ignore the format
 * argument; the string is passed through unchanged.
 */
using System.Collections.Generic;

namespace Utilities.IO.Tdd
{
    public record TddDecimalValue(decimal Value)
    {
        public static implicit operator TddDecimalValue(decimal value) => new(value);
    }
    public record TddStringValue(string Value) : TddValue
    {
        public override IEnumerable<(string, string)> GetOutputItems(string name, string format)
        {
            yield return (name, this.Value);
        }
        public static implicit operator TddStringValue(string value) => new(value);
    }
    public record TddBooleanValue(bool Value) : TddValue
    {
        public override IEnumerable<(string, string)> GetOutputItems(string name, string format)
        {
            // Lowercase literals are written because bool.ToString() would give True or False.
            yield return (name, this.Value ? "true" : "false");
        }
        public static implicit operator TddBooleanValue(bool value) => new(value);
    }
}
