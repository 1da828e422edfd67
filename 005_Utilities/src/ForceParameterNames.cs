namespace Utilities
{
   /// <summary>
   /// Placed before optional parameters so that callers have to name the arguments that follow it.
   /// </summary>
   public enum ForceParameterNames
   {
      None,
      Value
   }
}
