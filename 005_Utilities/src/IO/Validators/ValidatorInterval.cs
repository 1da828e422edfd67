/*
 * Combines a minimum and a maximum validator into a range check. Its bounds and message come from
 * those two validators.
 */
using System;

namespace Utilities.IO.Validators
{
    public record ValidatorInterval : ValidatorBase
    {
        private readonly ValidatorMinimum mMin;
        private readonly ValidatorMaximum mMax;

        public IComparable MinValue => mMin.MinValue;

        public IComparable MaxValue => mMax.MaxValue;

        /// <summary>
        /// German user message showing both bounds through their ToString.
        /// </summary>
        public override string FailureMessage => $"Die Eingabe muss zwischen {MinValue} und {MaxValue} liegen";

        public ValidatorInterval(IComparable minValue, IComparable maxValue)
        {
            this.mMin = new ValidatorMinimum(minValue);
            this.mMax = new ValidatorMaximum(maxValue);
        }

        /// <summary>
        /// Passes only when both bound checks pass; the maximum is not checked if the minimum
        /// fails.
        /// </summary>
        public override bool Validate(object value) => mMin.Validate(value) && mMax.Validate(value);
    }
}
