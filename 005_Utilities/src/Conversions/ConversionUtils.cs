/*
 * Converts a value to a requested type. It first tries Convert.ChangeType and, only when that
 * throws InvalidCastException, falls back to the options in a fixed order: a public static
 * op_Implicit, then op_Explicit, then a one-argument constructor of the result type. The generic
 * overloads all route into the non-generic ChangeType, passing the static source type when they
 * know it. GetConverters collects matching operator methods from both types and orders them from
 * exact signature to loosest assignability.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Utilities.Conversions
{
	public static class ConversionUtils
	{
		/// <summary>
		/// When sourceType is null, the non-generic overload infers it from the runtime type of
		/// value.
		/// </summary>
		public static TResult ChangeType<TResult>(this object value, TypeConversionOptions options, Type sourceType = null)
		{
			return (TResult)ChangeType(value, typeof(TResult), options, sourceType);
		}

		public static TResult ChangeType<TSource, TResult>(this TSource value, TypeConversionOptions options)
		{
			return (TResult)ChangeType(value, typeof(TResult), options, typeof(TSource));
		}

		public static object ChangeType<TSource>(this TSource value, Type resultType, TypeConversionOptions options)
		{
			return ChangeType(value, resultType, options, typeof(TSource));
		}

		public static IEnumerable<MethodInfo> GetConverters(Type resultType, Type sourceType, string operationName)
		{
			// FlattenHierarchy adds public static members inherited from base classes. Candidates
			// from the result type come before those from the source type, and only methods with
			// the given operator name are kept.
			var all = resultType.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
				.Concat(sourceType.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy))
				.Where(i => i.Name == operationName);

			var exactMatches = all.Where(i =>
			{
				var parameters = i.GetParameters();
				return resultType == i.ReturnParameter.ParameterType &&
					parameters.Length == 1 &&
					parameters[0].ParameterType == sourceType;
			});
			var assignableReturnMatches = all.Where(i =>
			{
				var parameters = i.GetParameters();
				return resultType.IsAssignableFrom(i.ReturnParameter.ParameterType) &&
					parameters.Length == 1 &&
					parameters[0].ParameterType == sourceType;
			});
			var assignableParameterMatches = all.Where(i =>
			{
				var parameters = i.GetParameters();
				return resultType == i.ReturnParameter.ParameterType &&
					parameters.Length == 1 &&
					parameters[0].ParameterType.IsAssignableFrom(sourceType);
			});
			var looseMatches = all.Where(i =>
			{
				var parameters = i.GetParameters();
				return resultType.IsAssignableFrom(i.ReturnParameter.ParameterType) &&
					parameters.Length == 1 &&
					parameters[0].ParameterType.IsAssignableFrom(sourceType);
			});

			// The concatenation order sets the priority: exact signature first, then an assignable
			// return type, then an assignable parameter, then both loosened. An exact match also
			// satisfies every looser test, so one method can appear up to four times. Callers take
			// only the first element.
			return exactMatches.Concat(assignableReturnMatches).Concat(assignableParameterMatches).Concat(looseMatches);
		}

		public static object ChangeType(this object value, Type resultType, TypeConversionOptions options, Type sourceType = null)
		{
			try
			{
				// Only InvalidCastException leads to the fallbacks below. Other exceptions from
				// Convert.ChangeType, such as FormatException or OverflowException, propagate
				// unchanged.
				return Convert.ChangeType(value, resultType);
			}
			catch (InvalidCastException)
			{
				// With no option flags set, the original exception is rethrown with its stack
				// trace intact.
				if (options == TypeConversionOptions.None) { throw; }
				// Precedence is the explicit argument, then the runtime type, then object when
				// value is null.
				sourceType = sourceType ?? value?.GetType() ?? typeof(object);

				var types = new Type[] { sourceType };
				var values = new object[] { value };

				if (options.HasFlag(TypeConversionOptions.UseImplicitConverters))
				{
					// Takes the highest-priority candidate from GetConverters and invokes it as a
					// static method with the value as its only argument.
					var converter = GetConverters(resultType, sourceType, "op_Implicit").FirstOrDefault();
					if (converter != null)
					{
						return converter.Invoke(null, values);
					}
				}

				if (options.HasFlag(TypeConversionOptions.UseExplicitConverters))
				{
					var converter = GetConverters(resultType, sourceType, "op_Explicit").FirstOrDefault();
					if (converter != null)
					{
						return converter.Invoke(null, values);
					}
				}

				if (options.HasFlag(TypeConversionOptions.UseConstructors))
				{
					// The constructor is looked up by the single source-type parameter.
					var converter = resultType.GetConstructor(types);
					if (converter != null)
					{
						return converter.Invoke(values);
					}
				}
			}

			// Reached when flags were set but no converter or constructor was found. The new
			// exception carries no inner exception.
			throw new InvalidCastException();
		}
	}
}
