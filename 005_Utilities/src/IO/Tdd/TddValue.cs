/*
 * Values that turn themselves into named output text. An integer yields one name and text pair,
 * uses the format when it is not blank, and converts implicitly from int.
 */
using System;
using System.Collections.Generic;

namespace Utilities.IO.Tdd
{
    public abstract record TddValue
    {
        public abstract IEnumerable<(string, string)> GetOutputItems(string name, string format);
    }

    public record TddIntegerValue(int Value) : TddValue
    {
        public override IEnumerable<(string, string)> GetOutputItems(string name, string format)
        {
            yield return (name, String.IsNullOrWhiteSpace(format) ? Value.ToString() : Value.ToString(format));
        }

        public static implicit operator TddIntegerValue(int value)
        {
            return new TddIntegerValue(value);
        }
    }
}
