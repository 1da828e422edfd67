using Utilities.Threading;

namespace Utilities.Optional.Results;

/// <summary>
/// What all results share: how the work they stand for ended.
/// </summary>
public interface IResult
{
    ExecutionOutcome Outcome { get; }
}
