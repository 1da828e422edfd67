using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text;

namespace Utilities.IO.Json
{
	public static class JsonUtils
	{
		/// <summary>
		/// compares source object to target - all properties in source must have matching properties in target (target can have more properties if it's a superset of source!).  Unmatched properties are reported in the returned StringBuilder as errors.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		public static StringBuilder CompareObjects(JObject source, JObject target, string path)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (target == null) throw new ArgumentNullException(nameof(target));

			if (path == null) path = string.Empty;

			if (!string.IsNullOrEmpty(path))
				path += ".";

			var sb = new StringBuilder();

			// Extra properties in target are never reported. Only source keys are checked.
			foreach (var prop in source)
			{
				if (prop.Value == null)
					continue;

				if (prop.Value.Type == JTokenType.Object)
				{
					// A JSON null in target counts as present here but fails the object type check
					// below.
					if (target.GetValue(prop.Key) == null)
					{
						sb.AppendLine("Key " + path + prop.Key + " not found");
					}
					else if (target.GetValue(prop.Key)?.Type != JTokenType.Object)
					{
						sb.AppendLine("Key " + path + prop.Key + " is not an object in target");
					}
					else
					{
						sb.Append(CompareObjects(prop.Value.ToObject<JObject>() ?? new JObject("<null>"), target.GetValue(prop.Key)?.ToObject<JObject>() ?? new JObject("<null>"), path + prop.Key));
					}
				}
				else if (prop.Value.Type == JTokenType.Array)
				{
					if (target.GetValue(prop.Key) == null)
					{
						sb.AppendLine("Key " + path + prop.Key + " not found");
					}
					else if (target.GetValue(prop.Key)?.Type != JTokenType.Array)
					{
						sb.AppendLine("Key " + path + prop.Key + " is not an array in target");
					}
					else
					{
						// The target value has been checked above for being an array.
						sb.Append(CompareArrays(prop.Value.ToObject<JArray>() ?? new JArray(), target.GetValue(prop.Key)?.ToObject<JArray>() ?? new JArray(), path + prop.Key));
					}
				}
				else
				{
					var sourceToken = prop.Value;
					// SelectToken reads the key as a path, so a key containing dots or brackets
					// may resolve to a nested token or to nothing.
					var targetToken = target.SelectToken(prop.Key);

					if (targetToken == null)
					{
						sb.AppendLine("Key " + path + prop.Key + " not found");
					}
					else if (!JToken.DeepEquals(sourceToken, targetToken))
					{
						// A differing value prints as, for example, "Key a.b: 1 != 2".
						sb.AppendLine("Key " + path + prop.Key + ": " + prop.Value + " != " + (target.Property(prop.Key)?.Value ?? "<null>"));
					}
				}
			}

			return sb;
		}

		/// <summary>
		/// compares source array to target - all elements in source must have matching properties in target (target can have more properties if it's a superset of source!). Will try to match source and target arrays by sequential number, so [0] and [2] of source has to be in position 0 and 2 of target.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <param name="arrayName"></param>
		/// <returns></returns>
		public static StringBuilder CompareArrays(JArray source, JArray target, string arrayName)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (target == null) throw new ArgumentNullException(nameof(target));

			var sb = new StringBuilder();

			for (var i = 0; i < source.Count; i++)
			{
				var sourceToken = source[i];

				if (sourceToken.Type == JTokenType.Object)
				{
					// A missing target element is compared as an empty object, so every source key
					// in it is reported as not found.
					var targetObject = i >= target.Count ? new JObject() : target[i];

					if (targetObject.Type != JTokenType.Object)
					{
						sb.AppendLine("Key " + arrayName + "[" + i + "] is not an object in target");
						continue;
					}

					// Nested paths are lost here. Property messages inside array elements show
					// only the bare key, without the array name or index.
					sb.Append(CompareObjects(sourceToken.ToObject<JObject>() ?? new JObject("<null>"), targetObject.ToObject<JObject>() ?? new JObject("<null>"), string.Empty));
				}
				else
				{
					// A missing element is compared against an empty string, so it shows as "!= "
					// with nothing after it.
					var targetToken = i >= target.Count ? "" : target[i];

					if (!JToken.DeepEquals(sourceToken, targetToken))
					{
						if (string.IsNullOrWhiteSpace(arrayName))
							sb.AppendLine("Index " + i + ": " + sourceToken + " != " + targetToken);
						else
							sb.AppendLine("Key " + arrayName + "[" + i + "]: " + sourceToken + " != " + targetToken);
					}
				}
			}

			return sb;
		}

		/// <summary>
		/// compares source object to target - all properties in source must have matching properties in target (target can have more properties if it's a superset of source!). delegate functions are called depending on the errors.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <param name="path"></param>
		/// <param name="missingAction">Called for properties that are missing in the target</param>
		/// <param name="wrongTypeAction">Called for properties that are not of the same type as in the source</param>
		/// <param name="unequalAction">Called for properties that have different values in the target</param>
		public static void CompareObjects(JObject source, JObject target, string path, Action<string> missingAction, Action<string, string> wrongTypeAction, Action<string, object, object> unequalAction)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (target == null) throw new ArgumentNullException(nameof(target));

			if (path == null) path = string.Empty;

			if (!string.IsNullOrEmpty(path))
				path += ".";

			foreach (var prop in source)
			{
				// Ordinal key lookup, so keys that differ only in case count as missing.
				var targetValue = target.GetValue(prop.Key, StringComparison.Ordinal);
				var sourceValue = prop.Value;

				// Never true in practice, since an explicit JSON null is a token, not a C# null.
				// JSON nulls go to the value branch.
				if (sourceValue == null)
				{
					if (targetValue != null)
					{
						unequalAction?.Invoke(path + prop.Key, "<null>", targetValue);
					}
				}
				else if (sourceValue.Type == JTokenType.Object)
				{
					if (targetValue == null)
					{
						missingAction?.Invoke(path + prop.Key);
					}
					else if (targetValue.Type != JTokenType.Object)
					{
						wrongTypeAction?.Invoke(path + prop.Key, "is not an object in target");
					}
					else
					{
						CompareObjects(sourceValue.ToObject<JObject>(), targetValue.ToObject<JObject>(), path + prop.Key, missingAction, wrongTypeAction, unequalAction);
					}
				}
				else if (sourceValue.Type == JTokenType.Array)
				{
					if (targetValue == null)
					{
						missingAction?.Invoke(path + prop.Key);
					}
					else if (targetValue.Type != JTokenType.Array)
					{
						wrongTypeAction?.Invoke(path + prop.Key, "is not an array in target");
					}
					else
					{
						CompareArrays(sourceValue.ToObject<JArray>(), targetValue.ToObject<JArray>(), path + prop.Key, missingAction, wrongTypeAction, unequalAction);
					}
				}
				else
				{
					var sourceToken = prop.Value;
					// SelectToken here treats the key as a path, while targetValue came from a
					// plain lookup. The two can differ for keys with dots.
					var targetToken = target.SelectToken(prop.Key);

					if (targetToken == null)
					{
						missingAction?.Invoke(path + prop.Key);
					}
					else if (!JToken.DeepEquals(sourceToken, targetToken))
					{
						unequalAction?.Invoke(path + prop.Key, sourceValue, targetValue ?? "<null>");
					}
				}
			}
		}

		/// <summary>
		/// compares source array to target - all elements in source must have matching properties in target (target can have more properties if it's a superset of source!). Will try to match source and target arrays by sequential number, so [0] and [2] of source has to be in position 0 and 2 of target. delegate functions are called depending on the errors.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <param name="arrayName">used to show which array contains the issue</param>
		/// <param name="missingAction">Called for properties that are missing in the target</param>
		/// <param name="wrongTypeAction">Called for properties that are not of the same type as in the source</param>
		/// <param name="unequalAction">Called for properties that have different values in the target</param>
		static void CompareArrays(JArray source, JArray target, string arrayName, Action<string> missingAction, Action<string, string> wrongTypeAction, Action<string, object, object> unequalAction)
		{
			for (var i = 0; i < source.Count; i++)
			{
				var id = arrayName + "[" + i + "]";
				var sourceMemberValue = source[i];

				if (sourceMemberValue.Type == JTokenType.Object)
				{
					// A target element past the end becomes an empty object, so each source key is
					// reported as missing under "arr[i].key".
					var thisTargetToken = i >= target.Count ? new JObject() : target[i];

					if (thisTargetToken is not null && thisTargetToken.Type != JTokenType.Object && thisTargetToken.Type != JTokenType.Null)
					{
						wrongTypeAction?.Invoke(id, "is not an object in target");
						continue;
					}

					var thisTargetObject = thisTargetToken?.ToObject<JObject>();
					var thisSourceObject = sourceMemberValue.ToObject<JObject>();

					if (thisTargetObject is null && thisSourceObject is null)
					{
						// This ends the whole array comparison, not just the current element, so
						// later elements are skipped.
						return;
					}
					else if (thisTargetObject is null && thisSourceObject is not null)
					{
						missingAction?.Invoke(id + " (actual is null)");
					}
					else if (thisTargetObject is not null && thisSourceObject is null)
					{
						missingAction?.Invoke(id + " (expected is null)");
					}
					else if (thisTargetObject is not null && thisSourceObject is not null)
					{
						CompareObjects(thisSourceObject, thisTargetObject, id, missingAction, wrongTypeAction, unequalAction);
					}
				}
				else
				{
					// Extra target elements are never reported. Only source indexes are visited.
					if (i >= target.Count)
					{
						missingAction?.Invoke(id);
						continue;
					}

					var sourceToken = sourceMemberValue;
					var targetToken = target[i];

					if (!JToken.DeepEquals(sourceToken, targetToken))
					{
						unequalAction?.Invoke(id, sourceToken, targetToken);
					}
				}
			}
		}
	}
}
