using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reflection;
namespace Utilities.Settings {
   	/////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>   The assembly values attribute.  </summary>
	/// <remarks>   2023-10-11. </remarks>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class AssemblyValuesAttribute : Attribute {
        /////////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>   Gets the data.  </summary>
		/// <value> Options for controlling the operation.  </value>
		public IReadOnlyDictionary<string, string> Data => mData;
        /// <summary>
        /// Immutable, so the data handed out through Data cannot be changed after the attribute is
        /// built.
        /// </summary>
        private readonly ImmutableDictionary<string, string> mData;

        /////////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>   Initializes a new instance of the &lt;see cref="AssemblyValuesAttribute"/&gt; class.  </summary>
		/// <remarks>   2023-10-11. </remarks>
		/// <param name="data"> The data.    </param>
		public AssemblyValuesAttribute(IDictionary<string, string> data) => mData = data.ToImmutableDictionary();

        /////////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>   Initializes a new instance of the &lt;see cref="AssemblyValuesAttribute"/&gt; class.  </summary>
		/// <remarks>   2023-10-11. </remarks>
		/// <param name="data"> A variable-length parameters list containing data: keys and values in turn, as an attribute
		/// argument takes only strings, e.g. [assembly: AssemblyValues("ini", "${startdir}app.ini")].  </param>
		public AssemblyValuesAttribute(params string[] data) {
			// Add throws on a duplicate key, so two pairs with the same key make the constructor
			// throw; an empty list gives an empty dictionary.
			mData = ImmutableDictionary<string, string>.Empty;
			for (int i = 0; i + 1 < data.Length; i += 2) {
				mData = mData.Add(data[i], data[i + 1]);
			}
		}

        /////////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>   Gets all.   </summary>
		/// <remarks>   2023-10-11. </remarks>
		/// <returns>   all.    </returns>
		public static IReadOnlyList<AssemblyValuesAttribute> GetAll() => GetAll(Assembly.GetEntryAssembly());

        /////////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>   Gets all.   </summary>
		/// <remarks>   2023-10-11. </remarks>
		/// <param name="assembly"> The assembly.   </param>
		/// <returns>   all.    </returns>
		public static IReadOnlyList<AssemblyValuesAttribute> GetAll(Assembly assembly) {
			// GetEntryAssembly can return null when there is no managed entry point; that case
			// yields an empty list rather than an exception.
			if (assembly is null) {
				return Array.Empty<AssemblyValuesAttribute>();
			}

			// Inherited attributes are not looked at; only attributes declared on this assembly
			// count.
			object[] LAttributes = assembly.GetCustomAttributes(typeof(AssemblyValuesAttribute), false);
			if (LAttributes is null) {
				return Array.Empty<AssemblyValuesAttribute>();
			}

			var Ret = new List<AssemblyValuesAttribute>();
			foreach (object LAssemblyAttribute in LAttributes) {
				// Items that are not of this type are skipped, so the result only holds real
				// attribute instances.
				if (LAssemblyAttribute is AssemblyValuesAttribute LAttribute) {
					Ret.Add(LAttribute);
				}
			}

			return Ret;
		}

        /////////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>   Gets the first.  </summary>
		/// <remarks>   2023-10-11. </remarks>
		/// <returns>   The first.  </returns>
		public static AssemblyValuesAttribute GetFirst() => GetFirst(Assembly.GetEntryAssembly());

        /////////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>   Gets the first.  </summary>
		/// <remarks>   2023-10-11. </remarks>
		/// <param name="assembly"> The assembly.   </param>
		/// <returns>   The first.  </returns>
		public static AssemblyValuesAttribute GetFirst(Assembly assembly) {
			// Returns null, not an exception, when the assembly has none of these attributes; with
			// several, the order is whatever reflection returns.
			IReadOnlyList<AssemblyValuesAttribute> LValues = GetAll(assembly);
			return (LValues is not null && LValues.Count >= 1)
				? LValues[0]
				: null;
		}
	}
}
