using System;

namespace Utilities
{
   /// <summary>
   /// Thrown when a member that a method needs has not been set yet.
   /// </summary>
   [Serializable]
   public class MemberNotInitializedException : InvalidOperationException
   {
      public MemberNotInitializedException(string memberName) : base(memberName + " is not initialized")
      {
      }
   }
}
