/*
 * Identifies a voucher by date, type and number. It extends the type-and-number identity with the
 * date, which takes part in equality, hashing, copying and deconstruction.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Booking
{
    public record Voucher (DateOnly Date, string Type, string Number)
        : VoucherId(Type, Number)
        , IVoucher
    {
        /// <summary>
        /// Initialised from the primary constructor's Date parameter.
        /// </summary>
        public DateOnly Date { get; init; } = Date;

        /// <summary>
        /// Copies any IVoucher into a concrete Voucher.
        /// </summary>
        public Voucher(IVoucher other) : this (other.Date, other.Type, other.Number)
        { }


        #region "ToString"-methods
        public override string ToString()
          => $"{Date.ToIsoString()} {Type} / {Number}";

        /// <summary>
        /// The format placeholders are {0} date, {1} type and {2} number, e.g. "{1}/{2}" prints
        /// only type and number.
        /// </summary>
        public override string ToString(string format, IFormatProvider formatProvider)
          => String.Format( formatProvider, format, Date, Type, Number);
        #endregion


        #region overriding baseclass's PrintMembers to include all supertype's and this type's members for a useful ToString override
        /// <summary>
        /// Adds a separator only when the base wrote members, then appends the date.
        /// </summary>
        protected override bool PrintMembers (System.Text.StringBuilder builder)
        {
            if (base.PrintMembers(builder))
                builder.Append(", ");

            builder.Append("Date = ");
            builder.Append(Date.ToString());

            return true;
        }
        #endregion


        #region IEquatable<Voucher>, aka  Equals(...)
        /// <summary>
        /// Extends the base hash with the date, so vouchers that are equal hash alike.
        /// </summary>
        public override int GetHashCode()
            => base.GetHashCode() * -1521134295
             + EqualityComparer<DateOnly>.Default.GetHashCode(Date);


        /// <summary>
        /// True for reference equality, or for base equality plus an equal date.
        /// </summary>
        public virtual bool Equals(Voucher? other)  =>    true
                                                      &&  ((object)this == other)
                                                      ||  (    base.Equals(other)
                                                          &&   (other is not null)
                                                          &&   (Date.Equals(other.Date))
                                                          );
        #endregion


        #region copy constructor to have a member-wise copy of data
        protected Voucher (Voucher original) : base (original)
            =>  Date = original.Date;
        #endregion

        #region Deconstructor to extract what is common to all vouchers, such as
        /// <summary>
        /// Deconstructs into date, type and number, as in var (d, t, n) = voucher.
        /// </summary>
        public void Deconstruct (out DateOnly Date, out string Type, out string Number)
        {
            Date   = this.Date;
            Type   = this.Type;
            Number = this.Number;
        }
        #endregion
    }
}
