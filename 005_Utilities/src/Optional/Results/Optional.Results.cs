/*
 * Defines the generic and non-generic result bases and their success cases, which carry an outcome
 * and let callers chain work along the success path. Plain values convert implicitly into a
 * Success<T>, and a Failure or an exception converts into a Failure<T>, so methods can return any
 * of these directly. Success and Success<T> run the success callback in Map, MapResult and Pipe
 * and return their content from Reduce. Success instances compare equal by outcome, and Success<T>
 * instances by content.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Utilities.Threading;

namespace Utilities.Optional.Results;

/// <summary>
/// Base for results that carry a value; each case decides which callback runs. The explicit cast to
/// T goes through Reduce with a throwing fallback, so it yields the content of a success and throws
/// for any other case.
/// </summary>
public abstract class Result<T> : IResult
{
    public abstract ExecutionOutcome Outcome { get; }

    public abstract Result<TOutput> Map<TOutput>(Func<T, TOutput> map);

    public abstract Result<TOutput> MapResult<TOutput>(Func<T, Result<TOutput>> map);

    public abstract Result Map(Action map);

    public abstract T Reduce(T whenNonSuccess);

    public abstract T Reduce(Func<NonSuccess<T>, T> whenNonSuccess);

    public abstract Result<T> Pipe(Action<T> whenSuccess);

    public abstract Result<T> Pipe(Action<T> whenSuccess, Action<NonSuccess<T>> whenNonSuccess);

    public abstract Option<T> ToOption();

    public static implicit operator Result<T>(T value) => Success.Create(value);

    public static explicit operator T(Result<T> result) => result.Reduce(_ => throw new Exception("can only cast Result to its content type if it is a Success"));

    /// <summary>
    /// A Failure keeps its exceptions when it is retyped to this value type, and a single exception
    /// is wrapped in a Failure&lt;T&gt;.
    /// </summary>
    public static implicit operator Result<T>(Failure failure) => new Failure<T>(failure.Exceptions);
    public static implicit operator Result<T>(Exception exception) => new Failure<T>(exception);
}

/// <summary>
/// The counterpart without a value: success continuations take no input, and there is no Reduce or
/// ToOption.
/// </summary>
public abstract class Result : IResult
{
    public abstract ExecutionOutcome Outcome { get; }

    public abstract Result<TOutput> Map<TOutput>(Func<TOutput> map);

    public abstract Result<TOutput> MapResult<TOutput>(Func<Result<TOutput>> map);

    public abstract Result Map(Action map);

    public abstract Result Pipe(Action whenSuccess);

    public abstract Result Pipe(Action whenSuccess, Action<NonSuccess> whenNonSuccess);
}

/// <summary>
/// Plain records that pair an outcome with its exceptions, and optionally with an output, without
/// the chaining methods.
/// </summary>
public record SimpleResult(ExecutionOutcome Outcome, IEnumerable<Exception> Exceptions);

public record SimpleResult<T>(ExecutionOutcome Outcome, T Output, IEnumerable<Exception> Exceptions);

/// <summary>
/// Success without a value. Instance is shared, but Create builds new instances; equality and
/// hashing use only the outcome, so all of them compare equal.
/// </summary>
public sealed class Success : Result, IEquatable<Success>
{
    public static Success Instance { get; } = new();

    private Success() { }

    public override ExecutionOutcome Outcome => ExecutionOutcome.Success;

    public override Result<TOutput> Map<TOutput>(Func<TOutput> map)
    {
        if (map is null) throw new ArgumentNullException(nameof(map));

        // The cast resolves to the implicit conversion from a plain value, so whatever map
        // returns, null included, is wrapped in a new Success<TOutput>.
        return (Result<TOutput>)map.Invoke();
    }

    public override Result<TOutput> MapResult<TOutput>(Func<Result<TOutput>> map)
    {
        if (map is null) throw new ArgumentNullException(nameof(map));

        return map.Invoke();
    }

    public override Result Map(Action map)
    {
        if (map is null) throw new ArgumentNullException(nameof(map));

        map.Invoke();

        return this;
    }

    public override Result Pipe(Action whenSuccess)
    {
        if (whenSuccess is null) throw new ArgumentNullException(nameof(whenSuccess));

        whenSuccess.Invoke();

        return this;
    }

    public override Result Pipe(Action whenSuccess, Action<NonSuccess> whenNonSuccess)
    {
        if (whenSuccess is null) throw new ArgumentNullException(nameof(whenSuccess));
        // whenNonSuccess must be non-null even though a success never calls it.
        if (whenNonSuccess is null) throw new ArgumentNullException(nameof(whenNonSuccess));

        whenSuccess.Invoke();

        return this;
    }

    public override string ToString()
        => string.Format(CultureInfo.InvariantCulture, $"{nameof(Success)}");

    public bool Equals(Success? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other.Outcome == Outcome;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is Success other && Equals(other);
    }

    public override int GetHashCode()
        => Outcome.GetHashCode();

    public static Success Create()
        => new();

    public static Success<T> Create<T>(T value)
        => new(value);
}

/// <summary>
/// Success holding a value; because the constructor is internal, instances come from Success.Create
/// or the implicit conversions.
/// </summary>
public sealed class Success<T> : Result<T>, IEquatable<Success<T>>
{
    public override ExecutionOutcome Outcome => ExecutionOutcome.Success;

    public T Content { get; }

    internal Success(T value)
        => Content = value;

    public static implicit operator T(Success<T> success) => success.Content;

    public static implicit operator Success<T>(T value) => Success.Create(value);

    public override Result<TOutput> Map<TOutput>(Func<T, TOutput> map)
    {
        if (map is null) throw new ArgumentNullException(nameof(map));

        return (Result<TOutput>)map.Invoke(Content);
    }

    public override Result<TOutput> MapResult<TOutput>(Func<T, Result<TOutput>> map)
    {
        if (map is null) throw new ArgumentNullException(nameof(map));

        return map.Invoke(Content);
    }

    /// <summary>
    /// Runs the action and returns the shared Success without a value, dropping Content.
    /// </summary>
    public override Result Map(Action map)
    {
        if (map is null) throw new ArgumentNullException(nameof(map));

        map.Invoke();

        return Success.Instance;
    }

    public override T Reduce(T whenNonSuccess)
    {
        // A success never returns the fallback, so a null one is accepted, as a non-success does.
        return Content;
    }

    public override T Reduce(Func<NonSuccess<T>, T> whenNonSuccess)
    {
        // Unlike Reduce(T), a null fallback function throws here, though it is never called.
        if (whenNonSuccess is null) throw new ArgumentNullException(nameof(whenNonSuccess));

        return Content;
    }

    public override Result<T> Pipe(Action<T> whenSuccess)
    {
        if (whenSuccess is null) throw new ArgumentNullException(nameof(whenSuccess));

        whenSuccess.Invoke(Content);

        return this;
    }

    public override Result<T> Pipe(Action<T> whenSuccess, Action<NonSuccess<T>> whenNonSuccess)
    {
        if (whenSuccess is null) throw new ArgumentNullException(nameof(whenSuccess));
        if (whenNonSuccess is null) throw new ArgumentNullException(nameof(whenNonSuccess));

        whenSuccess.Invoke(Content);

        return this;
    }

    public override string ToString()
        => string.Format(CultureInfo.InvariantCulture, $"{nameof(Success)}({ContentToString})");

    /// <summary>
    /// Gives "&lt;null&gt;" for a null Content so that ToString never calls a method on null; a
    /// Success&lt;string?&gt; holding null prints Success(&lt;null&gt;).
    /// </summary>
    private string ContentToString
    {
        get
        {
            if (Content is not null)
            {
                return Content.ToString()!;
            }

            return "<null>";
        }
    }

    public bool Equals(Success<T>? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Two successes are equal when EqualityComparer<T>.Default says their contents are;
        // GetHashCode uses the same comparer, so equal successes hash alike.
        return EqualityComparer<T>.Default.Equals(Content, other.Content);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is Success<T> other && Equals(other);
    }

    public override int GetHashCode()
        => EqualityComparer<T>.Default.GetHashCode(Content);

    public override Option<T> ToOption()
        => Option.Create(Content);
}
