namespace Utilities.Collections
{
   /// <summary>
   /// Objects that can take over the values of another object of their kind.
   /// </summary>
   public interface IAssignable
   {
      void Assign(object src, bool invokePropertyChanged);
   }
}
