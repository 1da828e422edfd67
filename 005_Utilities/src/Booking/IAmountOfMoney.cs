using Utilities.Globalization;

namespace Utilities.Booking;

/// <summary>
/// An amount with its currency, as the money records of AmountOfMoneyBase hold it.
/// </summary>
public interface IAmountOfMoney
{
    decimal Amount { get; }
    Currency Currency { get; }
    bool IsZero { get; }
}

public interface IAddable<T>
{
    T Add(T value);
}

public interface ISubtractable<T>
{
    T Subtract(T value);
}

public interface IMultiplyable<T, TFactor>
{
    T Multiply(TFactor multiplyer);
}
