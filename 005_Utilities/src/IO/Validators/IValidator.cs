namespace Utilities.IO.Validators
{
    /// <summary>Checks a value; FailureMessage tells the user why a value was rejected.</summary>
    public interface IValidator
    {
        string FailureMessage { get; }

        bool Validate(object value);
    }
}
