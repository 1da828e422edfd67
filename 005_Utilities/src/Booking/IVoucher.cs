namespace Utilities.Booking;

/// <summary>
/// Identifies a voucher by its type and number.
/// </summary>
public interface IVoucherId
{
    string Type { get; }
    string Number { get; }
}

/// <summary>
/// A voucher: its identifier plus the date it belongs to.
/// </summary>
public interface IVoucher : IVoucherId
{
    DateOnly Date { get; }
}

/// <summary>
/// A voucher identifier whose type and number can be changed.
/// </summary>
public interface IMutableVoucherId : IVoucherId
{
    new string Type { get; set; }
    new string Number { get; set; }
}

/// <summary>
/// A voucher whose date, type and number can be changed.
/// </summary>
public interface IMutableVoucher : IVoucher, IMutableVoucherId
{
    new DateOnly Date { get; set; }
}
