/*
 * A voucher identifier made of a type and a number, with value equality from the record.
 */
namespace Utilities.Booking
{
    public record VoucherId(string Type, string Number) : IVoucherId, System.IFormattable
    {
        public static VoucherId Empty { get; } = new VoucherId(string.Empty, string.Empty);

        public VoucherId(IVoucherId other)
            : this(other.Type, other.Number)
        { }

        public override string ToString() => Type + " / " + Number;

        /// <summary>
        /// The format sees Type as {0} and Number as {1}, so "{0}-{1}" gives "Type-Number".
        /// </summary>
        public virtual string ToString(string format, System.IFormatProvider formatProvider)
            => string.Format(formatProvider, format, this.Type, this.Number);
    }
}
