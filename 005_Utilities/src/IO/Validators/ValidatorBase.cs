/*
 * Abstract record base for validators: subclasses supply a check and failure message.
 */
namespace Utilities.IO.Validators
{
    public abstract record ValidatorBase : IValidator
    {
        public abstract string FailureMessage { get; }

        public abstract bool Validate(object value);
    }
}
