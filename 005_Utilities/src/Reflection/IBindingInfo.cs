using Utilities.Optional;

namespace Utilities.Reflection
{
  /// <summary>A property (with an optional index) of a bound object.</summary>
  public interface IBindingInfo<TObject>
  {
    string PropertyName { get; }

    Option<int> PropertyIndex { get; }

    TObject BoundObject { get; set; }

    IBindingInfo<T> Cast<T>();
  }
}
