namespace Utilities.Collections
{
   public enum BoundType
   {
      Unbounded,
      Inclusive,
      Exclusive,
      // The names QueryBuilder uses.
      Standard = Inclusive,
      /// <summary>
      /// Unbouded has the same value as Unbounded, so both names compare equal.
      /// </summary>
      Unbouded = Unbounded
   }

   public interface IRange<T>
   {
      T Start { get; }

      T End { get; }

      BoundType LowerBoundType { get; }

      BoundType UpperBoundType { get; }
   }
}
