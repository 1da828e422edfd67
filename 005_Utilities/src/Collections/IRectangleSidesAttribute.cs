namespace Utilities.Collections
{
   /// <summary>A value for each side of a rectangle (e.g. padding, borders).</summary>
   public interface IRectangleSidesAttribute<T>
   {
      T Left { get; }

      T Top { get; }

      T Right { get; }

      T Bottom { get; }
   }

   /// <summary>A value for each corner of a rectangle.</summary>
   public interface IRectangleCornersAttribute<T>
   {
      T TopLeft { get; }

      T TopRight { get; }

      T BottomLeft { get; }

      T BottomRight { get; }
   }
}
