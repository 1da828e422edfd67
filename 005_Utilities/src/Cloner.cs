using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utilities
{
   public static class Cloner
   {
      /// <summary>
      /// A deep copy: null, strings and other immutable value types come back as they are,
      /// serializable objects are copied through binary serialization, others through ICloneable;
      /// an object that is neither comes back as it is.
      /// </summary>
      public static T Clone<T>(T source)
      {
         if (source is null || source is string || source.GetType().IsPrimitive || source is ValueType && !source.GetType().IsSerializable)
            return source;
         if (source.GetType().IsSerializable)
         {
            var formatter = new BinaryFormatter();
            using var stream = new MemoryStream();
            formatter.Serialize(stream, source);
            stream.Position = 0;
            return (T)formatter.Deserialize(stream);
         }
         return source is ICloneable cloneable ? (T)cloneable.Clone() : source;
      }
   }
}
