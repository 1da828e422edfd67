// Stands in for ActiveSharp.PropertyMapping.PropertyMap of the library ActiveSharp (not served):
// finds the property whose backing field an object passes by ref. The field is found by its offset
// in the object (measured with small dynamic methods), the property by the setter's (else the
// getter's) IL that loads that field.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace ActiveSharp.PropertyMapping
{
   public static class PropertyMap
   {
      private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

      private static readonly ConcurrentDictionary<Type, Delegate> RefOffsetReaders = new();
      private static readonly ConcurrentDictionary<FieldInfo, long> FieldOffsets = new();
      private static readonly ConcurrentDictionary<FieldInfo, PropertyInfo> Properties = new();

      private delegate long RefOffset<T>(object owner, ref T field);

      /// <summary>
      /// The property of <paramref name="owner"/> backed by <paramref name="field"/>, which must
      /// be a field of that very object. Throws ArgumentException when no field or no property
      /// matches.
      /// </summary>
      public static PropertyInfo GetProperty<T>(object owner, ref T field)
      {
         if (owner == null)
            throw new ArgumentNullException(nameof(owner));
         var reader = (RefOffset<T>)RefOffsetReaders.GetOrAdd(typeof(T), _ => CreateRefOffsetReader<T>());
         long offset = reader(owner, ref field);

         for (Type type = owner.GetType(); type != null; type = type.BaseType)
         {
            foreach (FieldInfo fi in type.GetFields(InstanceMembers))
            {
               if (fi.FieldType == typeof(T) && FieldOffsets.GetOrAdd(fi, f => GetFieldOffset(f, owner)) == offset)
                  return Properties.GetOrAdd(fi, FindProperty) ?? throw new ArgumentException("no property uses the field " + fi.Name + " of " + type.Name);
            }
         }
         throw new ArgumentException("the field is no field of the given " + owner.GetType().Name, nameof(field));
      }

      /// <summary>(address of the ref) - (address of the object), both read in one call so the GC cannot move them apart.</summary>
      private static Delegate CreateRefOffsetReader<T>()
      {
         var dm = new DynamicMethod("RefOffset", typeof(long), new[] { typeof(object), typeof(T).MakeByRefType() }, typeof(PropertyMap).Module, true);
         ILGenerator il = dm.GetILGenerator();
         il.Emit(OpCodes.Ldarg_1);
         il.Emit(OpCodes.Conv_U);
         il.Emit(OpCodes.Ldarg_0);
         il.Emit(OpCodes.Conv_U);
         il.Emit(OpCodes.Sub);
         il.Emit(OpCodes.Conv_I8);
         il.Emit(OpCodes.Ret);
         return dm.CreateDelegate(typeof(RefOffset<T>));
      }

      private static long GetFieldOffset(FieldInfo fi, object owner)
      {
         var dm = new DynamicMethod("FieldOffset", typeof(long), new[] { typeof(object) }, typeof(PropertyMap).Module, true);
         ILGenerator il = dm.GetILGenerator();
         il.Emit(OpCodes.Ldarg_0);
         il.Emit(OpCodes.Castclass, fi.DeclaringType);
         il.Emit(OpCodes.Ldflda, fi);
         il.Emit(OpCodes.Conv_U);
         il.Emit(OpCodes.Ldarg_0);
         il.Emit(OpCodes.Conv_U);
         il.Emit(OpCodes.Sub);
         il.Emit(OpCodes.Conv_I8);
         il.Emit(OpCodes.Ret);
         var offsetOf = (Func<object, long>)dm.CreateDelegate(typeof(Func<object, long>));
         return offsetOf(owner);
      }

      /// <summary>The property of the field's declaring type whose setter (else getter) uses the field.</summary>
      private static PropertyInfo FindProperty(FieldInfo fi)
      {
         PropertyInfo[] properties = fi.DeclaringType.GetProperties(InstanceMembers);
         return properties.FirstOrDefault(p => UsesField(p.GetSetMethod(true), fi))
             ?? properties.FirstOrDefault(p => UsesField(p.GetGetMethod(true), fi));
      }

      /// <summary>Looks for ldfld, ldflda or stfld of the field in the method's IL.</summary>
      private static bool UsesField(MethodInfo method, FieldInfo fi)
      {
         byte[] il = method?.GetMethodBody()?.GetILAsByteArray();
         if (il == null)
            return false;
         for (int i = 0; i + 4 < il.Length; i++)
         {
            if (il[i] != 0x7B && il[i] != 0x7C && il[i] != 0x7D)   // ldfld, ldflda, stfld
               continue;
            int token = BitConverter.ToInt32(il, i + 1);
            try
            {
               if (method.Module.ResolveField(token, fi.DeclaringType.GetGenericArguments(), null) == fi)
                  return true;
            }
            catch (Exception e) when (e is ArgumentException || e is BadImageFormatException)
            {
               // not a field token: the byte was part of another instruction
            }
         }
         return false;
      }
   }
}
