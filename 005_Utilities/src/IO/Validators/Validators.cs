/*
 * Input validators. The maximum and minimum validators compare any IComparable input against a
 * bound, and the null validator rejects null only when AllowNull is false. Each one supplies the
 * message shown on failure.
 */
using System;

namespace Utilities.IO.Validators
{
    public record ValidatorMaximum : ValidatorBase
    {
        private readonly IComparable mMaxValue;

        public ValidatorMaximum(IComparable MaxValue)
            : base()
        {
            this.mMaxValue = MaxValue;
        }

        #region Properties
        /// <summary>
        /// The init accessor writes the readonly field, so with-expressions can change the bound,
        /// and record equality compares that field.
        /// </summary>
        public IComparable MaxValue
        {
            get { return mMaxValue; }
            init { mMaxValue = value; }
        }
        #endregion

        public override string FailureMessage => $"Die Eingabe darf nicht über {this.MaxValue} liegen";

        public override bool Validate(object value)
        {
            // Null and non-comparable inputs throw instead of failing. The bound is inclusive:
            // with MaxValue 10, an input of 10 passes and 11 fails. The input's own CompareTo
            // decides, so mixed types such as an int checked against a long throw
            // ArgumentException.
            if (!(value is IComparable))
                throw new ArgumentException("Parameter des Validators müssen IComparable sein");

            IComparable comparable = (IComparable)value;
            return comparable.CompareTo(this.MaxValue) <= 0;
        }

        public void Deconstruct(out IComparable MaxValue)
        {
            MaxValue = this.MaxValue;
        }
    };

    public record ValidatorMinimum : ValidatorBase
    {
        private readonly IComparable mMinValue;

        public ValidatorMinimum(IComparable MinValue)
            : base()
        {
            this.mMinValue = MinValue;
        }

        #region Properties
        public IComparable MinValue
        {
            get { return mMinValue; }
            init { mMinValue = value; }
        }
        #endregion

        public override string FailureMessage => $"Die Eingabe darf nicht unter {this.MinValue} liegen";

        public override bool Validate(object value)
        {
            if (!(value is IComparable))
                throw new ArgumentException("Parameter des Validators müssen IComparable sein");

            IComparable comparable = (IComparable)value;
            // This bound is inclusive as well: with MinValue 0, an input of 0 passes and -1 fails.
            return comparable.CompareTo(this.MinValue) >= 0;
        }

        public void Deconstruct(out IComparable MinValue)
        {
            MinValue = this.MinValue;
        }
    };

    public record ValidatorNull(bool AllowNull) : ValidatorBase()
    {
        public static readonly ValidatorNull DoAllowNull = new ValidatorNull(true);
        public static readonly ValidatorNull DoNotAllowNull = new ValidatorNull(false);

        #region Properties
        /// <summary>
        /// No message is needed when null is allowed, because Validate then always returns true.
        /// </summary>
        public override string FailureMessage => AllowNull ? "" : "Keine Leereingabe erlaubt";
        #endregion

        public override bool Validate(object value)
        {
            if (!AllowNull && value == null)
                return false;

            return true;
        }
    }
}
