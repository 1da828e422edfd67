using System;
using System.Globalization;
using System.Reflection;

namespace Utilities.Collections
{
	/// <summary>
	/// Wrapper to use a vbs-Style Array of Class instances (similar to an array of pointers) wich are
	/// stored in fields of a specific object wich instance wo was passed in the constructor.
	/// 
	/// The indexer provides an easy way to write parts of code to read the fields via identical code bodies,
	/// but without using something like reflection.Sigh!
	/// </summary>
	public class FieldIndexerBase
	{
		protected Object Reference { get; }
		protected string FieldName { get; }

		/// <summary>
		/// the value for the first index
		/// </summary>
		public int FirstIndex { get; }

		/// <summary>
		/// the number of elements;
		/// write-only for accesses on objects which do not have properties list or length
		/// </summary>
		public int Length { get; }

		/// <summary>
		/// the number of leading zeros in the generated field names
		/// </summary>
		public int LeadingZeros { get; }

		/// <summary>
		/// create an indexer for fields
		/// </summary>
		/// <param name="obj">object wich has the fields</param>
		/// <param name="fieldName">name of a field</param>
		/// <param name="length">number of fields</param>
		/// <param name="firstIndex">value for the first index</param>
		/// <param name="leadingZeros">numbers of leading zeros in the generated fiueld names</param>
		public FieldIndexerBase(Object obj, string fieldName, int length = 0, int firstIndex = 0, int leadingZeros = 0)
		{
			Reference = obj;
			FieldName = fieldName;
			Length = length;
			FirstIndex = firstIndex;
			LeadingZeros = leadingZeros;
		}

		protected virtual string GetIndexNumber(int index)
		{
			if (LeadingZeros <= 0)
			{
				return index.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				// A format of zeros pads the number to that many digits, e.g. LeadingZeros 3 and
				// index 7 give "007", so the field name becomes FieldName + "007".
				return index.ToString(String.Empty.PadRight(LeadingZeros, '0'), CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// FirstIndex and Length are not checked here; the index is used unchanged in the field
		/// name.
		/// </summary>
		protected virtual string GetIndexedFieldName(int index) => FieldName + GetIndexNumber(index);

		/// <summary>
		/// Looks the field up by name on every access; a name that matches no field makes GetField
		/// return null and the access throws.
		/// </summary>
		public virtual object? this[int index]
		{
			// Fields are found whether public or not, but only instance fields; static fields are
			// never found.
			get => Reference.GetType().GetField(GetIndexedFieldName(index), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.GetValue(Reference);
			set => Reference.GetType().GetField(GetIndexedFieldName(index), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.SetValue(Reference, value);
		}
	}

	/// <summary>
	/// wrapper class for indexed fields which supports static types
	/// </summary>
	/// <example>
	/// <code>
	/// public class C1
	/// {
	///		public B FieldB1;
	///		public B FieldB2;
	/// }
	/// 
	/// public class B
	/// {
	///		public int Value {get; set;}
	/// }
	/// 
	/// C1 c1 = new C1();
	/// c1.FiledB1 = new B(){Value = 11};
	/// c1.FiledB2 = new B(){Value = 12};
	/// 
	/// FieldIndexer<B> indexer = new FieldIndexer<B>c1, "FieldB", 2, 1);
	/// 
	/// // --> value or indexer[1] == 11
	/// // --> value or indexer[2] == 12
	/// </code>
	/// </example>
	/// <typeparam name="TItem"></typeparam>
	public class FieldIndexer<TItem> : FieldIndexerBase
	{
		public FieldIndexer(Object obj, string fieldName, int length = 0, int firstIndex = 0, int leadingZeros = 0)
			:base(obj, fieldName, length, firstIndex, leadingZeros)
		{ }

		public new virtual TItem? this[int index]
		{
			// The cast throws if the field holds a value that is not a TItem.
			get => (TItem?)base[index];
			set => base[index] = value;
		}
	}

	/// <summary>
	/// wrapper class for indexed fields which supports single accesses to a property of a static type
	/// </summary>
	/// <typeparam name="TItem">type of fields</typeparam>
	/// <typeparam name="TProperty">property type</typeparam>
	/// <example>
	/// <code>
	/// public class C1
	/// {
	///		public int FieldB1;
	///		public int FieldB2;
	/// }
	/// 
	/// C1 c1 = new C1();
	/// c1.FiledB1 = 11);
	/// c1.FiledB2 = 12;
	/// 
	/// FieldPropertyIndexer<Int32, Int32> indexer = new FieldPropertyIndexer<Int32, Int32>(c1, "FieldB", "Value", 2, 1);
	/// 
	/// // --> value or indexer[1] == 11
	/// // --> value or indexer[2] == 12
	/// </code>
	/// </example>
	public class FieldPropertyIndexer<TItem, TProperty>
	{
		/// <summary>
		/// object wich provides the fields
		/// </summary>
		readonly FieldIndexer<TItem> Fields;

		/// <summary>
		/// name of the property - access to fields will use this name
		/// </summary>
		public string PropertyName { get; private set; }

		/// <summary>
		/// the value for the first index
		/// </summary>
		public virtual int FirstIndex => Fields.FirstIndex;

		/// <summary>
		/// the number of elements;
		/// write-only for accesses on objects which do not have properties list or length
		/// </summary>
		public virtual int Length => Fields.Length;

		/// <summary>
		/// the number of leading zeros in the generated field names
		/// </summary>
		public virtual int LeadingZeros => Fields.LeadingZeros;

		/// <summary>
		/// wrap an object
		/// </summary>
		/// <param name="obj">object reference wich has the fields</param>
		/// <param name="fieldName">name of a field</param>
		/// <param name="propertyName">name of the property to be accessed</param>
		/// <param name="length">number of fields</param>
		/// <param name="firstIndex">number to be added to the generated field name</param>
		/// <param name="leadingZeros">number of 0 wich are added as prefix to the field name</param>
		public FieldPropertyIndexer(Object obj, string fieldName, string propertyName, int length = 0, int firstIndex = 0, int leadingZeros = 0)
		{
			Fields = new FieldIndexer<TItem>(obj, fieldName, length, firstIndex, leadingZeros);
			PropertyName = propertyName;
		}

		/// <summary>
		/// Resolves the field each time, then reads or writes the named property on the object it
		/// holds.
		/// </summary>
		public TProperty this[int index]
		{
			get
			{
				var field = Fields[index];
				// A null field has no type to look the property up on, so this fails with a clear
				// message instead.
				if (field == null)
				{
					throw new InvalidOperationException("Fields[" + index.ToString() + "] is null");
				}

				// The property is looked up on the runtime type of the field's value, so derived
				// types may expose it even if TItem does not.
				var info = field.GetType().GetProperty(PropertyName);
				return (TProperty)info!.GetValue(field, null)!;
			}

			set
			{
				var field = Fields[index];
				if (field == null)
				{
					throw new InvalidOperationException("Fields[" + index.ToString() + "] is null");
				}

				var info = field.GetType().GetProperty(PropertyName);
				object boxed = field;
				info!.SetValue(boxed, value, null);
				Fields[index] = (TItem)boxed;
			}
		}
	}
}
