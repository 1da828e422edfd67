namespace Utilities.Collections
{
   public enum BoundType
   {
      Unbounded,
      Inclusive,
      Exclusive
   }

   public interface IRange<T>
   {
      T Start { get; }

      T End { get; }

      BoundType LowerBoundType { get; }

      BoundType UpperBoundType { get; }
   }
}
