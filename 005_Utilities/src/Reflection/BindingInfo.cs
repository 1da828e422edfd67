/*
 * Describes a binding to a named property of an object, optionally at an integer index. It can be
 * recreated for another object type or rendered as text.
 */
#region Using Directives

using System.Globalization;

using Utilities.Optional;

#endregion

namespace Utilities.Reflection
{
  public class BindingInfo<TObject> : IBindingInfo<TObject>
  {
    public string PropertyName { get; }

    public Option<int> PropertyIndex { get; }

    public TObject BoundObject { get; set; }

    public BindingInfo(TObject objectRef, string name, Option<int> index)
    {
      PropertyName = name;
      PropertyIndex = index;
      BoundObject = objectRef;
    }

    public BindingInfo(TObject objectRef, string name) : this(objectRef, name, None.Value) {}
    public BindingInfo(string name, Option<int> index) : this(default, name, index) {}
    public BindingInfo(string name) : this(default, name, None.Value) {}

    public IBindingInfo<T> Cast<T>()
    {
      // Casts through object, so a bound object that isn't a T raises InvalidCastException.
      return new BindingInfo<T>((T)(object)BoundObject, PropertyName, PropertyIndex);
    }

    public override string ToString()
    {
      // Name Items with index 3 gives Items[3]; with no index, only the name is returned.
      return PropertyName + PropertyIndex.Map(index => "[" + index.ToString(CultureInfo.InvariantCulture) + "]").Reduce(string.Empty);
    }
  }
}
