using System;

namespace Utilities.Components
{
    /// <summary>
    /// How the start and end combo boxes of a range selector follow each other.
    /// </summary>
    [Flags]
    public enum RangeSelectorFlags
    {
        None = 0,
        /// <summary>Choosing a start also sets the end to it.</summary>
        StartSetsEnd = 1,
        /// <summary>Choosing a start sets the end only when the end is smaller.</summary>
        StartSetsEndIfGreater = 2,
        /// <summary>Choosing an end also sets the start to it.</summary>
        EndSetsStart = 4,
        /// <summary>Choosing an end sets the start only when the start is greater.</summary>
        EndSetsStartIfSmaller = 8,
        /// <summary>The end offers only entries from the chosen start on.</summary>
        StartSetsEndEntries = 16,
    }

    public delegate void AddFilterEventHandler(object sender, AddFilterEventArgs args);

    public delegate void AddFilterEventHandler<TItem>(object sender, AddFilterEventArgs<TItem> args);

    /// <summary>
    /// The comparisons a search filter row offers; the Is* values are the sets that fit a value type.
    /// </summary>
    [Flags]
    public enum FilterOperations
    {
        None = 0,
        Equal = 1 << 0,
        Unequal = 1 << 1,
        Greater = 1 << 2,
        GreaterOrEqual = 1 << 3,
        Less = 1 << 4,
        LessOrEqual = 1 << 5,
        Contains = 1 << 6,
        DoesNotContain = 1 << 7,
        StartsWith = 1 << 8,
        DoesNotStartWith = 1 << 9,
        EndsWith = 1 << 10,
        DoesNotEndWith = 1 << 11,
        MatchesRegex = 1 << 12,
        DoesNotMatchRegex = 1 << 13,
        IsEquatable = Equal | Unequal,
        IsComparable = IsEquatable | Greater | GreaterOrEqual | Less | LessOrEqual,
        IsString = IsComparable | Contains | DoesNotContain | StartsWith | DoesNotStartWith | EndsWith | DoesNotEndWith | MatchesRegex | DoesNotMatchRegex,
    }

    /// <summary>
    /// What the conditions of a DgvSearchFilter are meant for.
    /// </summary>
    public enum FilterTarget
    {
        Sql,
        DataView,
    }

    public delegate bool TryParseDelegate<in TIn, TOut>(TIn value, out TOut result);
}
