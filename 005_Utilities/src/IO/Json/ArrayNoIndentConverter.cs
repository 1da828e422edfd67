/*
 * A Newtonsoft.Json converter that writes arrays and enumerables of primitive-like items on one
 * line, even inside indented output. CanConvert decides which types qualify by checking the
 * element type against a fixed set. WriteJson temporarily switches the writer's formatting off and
 * restores it afterwards. The converter is write-only, so reading falls back to the default
 * deserializer.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace Utilities.IO.Json
{
	public class ArrayNoIndentConverter : JsonConverter
	{
		static bool Implements(Type objectType, Type interfaceType)
		{
			return Array.IndexOf(objectType.GetInterfaces(), interfaceType) != -1;
		}

		/// <summary>
		/// Closes the open generic over each candidate item type. For example, List&lt;int&gt;
		/// matches because IEnumerable&lt;int&gt; appears among its interfaces.
		/// </summary>
		static bool Implements(Type objectType, Type genericType, IEnumerable<Type> parameterTypes)
		{
			foreach (var parameterType in parameterTypes)
			{
				var type = genericType.MakeGenericType(parameterType);
				if (Array.IndexOf(objectType.GetInterfaces(), type) != -1)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Nullable forms are listed separately because an int?[] has Nullable&lt;int&gt; as its
		/// element type.
		/// </summary>
		static readonly HashSet<Type> supportedItemTypes =
			new[]
				{
					typeof(char), typeof(char?),
					typeof(bool), typeof(bool?),
					typeof(sbyte), typeof(sbyte?),
					typeof(short), typeof(short?),
					typeof(ushort), typeof(ushort?),
					typeof(int), typeof(int?),
					typeof(byte), typeof(byte?),
					typeof(uint), typeof(uint?),
					typeof(long), typeof(long?),
					typeof(ulong), typeof(ulong?),
					typeof(float), typeof(float?),
					typeof(double), typeof(double?),
					typeof(decimal), typeof(decimal?),
					typeof(string),
					typeof(DateTime), typeof(DateTime?),
					typeof(DateOnly), typeof(DateOnly?),
					typeof(TimeOnly), typeof(TimeOnly?)
				}.ToHashSet();

		public override bool CanConvert(Type objectType)
		{
			if (objectType == null)
				throw new ArgumentNullException(nameof(objectType));
			if (!objectType.IsArray)
			{
				// Any non-array enumerable of a listed item type, such as List<int>, is accepted,
				// except string, which is written as a plain JSON string.
				// Collections of other item types are left to the default serializer.
				if (objectType == typeof(string))
					return false;
				return Implements(objectType, typeof(IEnumerable<>), supportedItemTypes);
			}
			var elementType = objectType.GetElementType();
			// Jagged arrays such as int[][] have the element type int[], which is not in the set,
			// so they are rejected.
			return supportedItemTypes.Contains(elementType);
		}

		/// <summary>
		/// With CanRead false, Json.NET does not call ReadJson when deserializing.
		/// </summary>
		public override bool CanRead => false;

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => throw new NotSupportedException();

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));
			if (serializer == null) throw new ArgumentNullException(nameof(serializer));

			if (value is not IEnumerable enumerable) throw new ArgumentException("value cannot be cast to IEnumerable", nameof(value));

			var Formatting = writer.Formatting;

			// The opening bracket is written under the outer formatting, so it is placed and
			// indented like any other value. The elements and the closing bracket then follow on
			// the same line, as in [1,2,3].
			writer.WriteStartArray();
			try
			{
				writer.Formatting = Formatting.None;

				foreach (object val in enumerable)
				{
					// Each item is serialized through the serializer, so its settings and
					// converters still apply to the items.
					serializer.Serialize(writer, val);
				}
			}
			finally
			{
				writer.WriteEndArray();
				// The finally block restores the formatting even if an item throws, so sibling
				// values are indented again.
				writer.Formatting = Formatting;
			}
		}
	}
}
