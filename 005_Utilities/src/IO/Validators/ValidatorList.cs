/*
 * Checks a value against a fixed list of objects, treating the list as allowed values or as
 * forbidden values.
 */
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Utilities.IO.Validators
{
    public record ValidatorList : ValidatorBase
    {
        public ValidatorList(bool Inclusive, IImmutableList<object> ValueList)
        {
            this.Inclusive = Inclusive;
            this.ValueList = ValueList;
        }

        public bool Inclusive { get; init; }

        public IImmutableList<object> ValueList { get; init; }

        public override string FailureMessage => Inclusive ? "Wert ist nicht in der Liste der gültigen Werte enthalten" : "Wert ist in der Liste der ungültigen Werte enthalten";

        public override bool Validate(object value)
        {
            // Each item's Equals is called with the value, so types must match: a boxed int 3 in
            // the list does not match a long 3.
            var contained = ValueList.Any(item => item.Equals(value));

            // With Inclusive true the list holds allowed values; with false, a match means
            // failure.
            return Inclusive ? contained : !contained;
        }
    }
}
