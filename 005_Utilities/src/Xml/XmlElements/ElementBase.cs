/*
 * Common base for typed XML elements: each holds a tag name, a value of type T, a parent link and
 * a position. Subclasses implement FromXml and usually replace ToXml. Version and Root walk up the
 * Parent chain. The base ToXml writes the value's ToString as text, plus each registered attribute
 * that reports a value, and the protected helpers give subclasses uniform string forms for
 * booleans and enums. The non-generic CompareTo orders by Position, while the subclasses' typed
 * CompareTo orders by value.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Utilities.Xml.XmlElements
{
	public abstract class ElementBase<T> : IElement, IComparable
	{
		/// <summary>
		/// Zero means the element has no version of its own; the Version getter then asks the
		/// parent.
		/// </summary>
		private int mVersion;
		private List<IAttributeInfos>? mAttributes;

		protected static StringEnumConverter StringEnumConverter { get; }
			= new StringEnumConverter();

		// process booleans in child classes
		protected string BooleanAttributeToString(bool? value)
		{
			if (value.HasValue)
				return value.Value ? "true" : "false";
			return string.Empty;
		}

		// process booleans in child classes
		protected string BooleanAttributeToString(bool value)
		{
			return value ? "true" : "false";
		}

		// process booleans in child classes
		protected string BooleanAttributeToIntString(bool? value)
		{
			if (value.HasValue)
				return value.Value ? "1" : "0";
			return string.Empty;
		}

		// process booleans in child classes
		protected string BooleanAttributeToIntString(bool value)
		{
			return value ? "1" : "0";
		}

		/// <summary>
		/// StringEnumConverter writes an enum as its member name inside JSON quotes, and Trim
		/// removes those quotes; a null value gives an empty string.
		/// </summary>
		protected string EnumAttributeToString<TEnum>(TEnum enumValue)
		{
			if (enumValue == null)
				return string.Empty;
			return JsonConvert.SerializeObject(enumValue, StringEnumConverter).Trim('"');
		}

		protected List<IAttributeInfos> Attributes
		{
			get
			{
				// Created only on first access, so elements that never add attributes keep the
				// field null and ToXml skips the attribute loop.
				mAttributes ??= new List<IAttributeInfos>();
				return mAttributes;
			}
		}

		protected interface IAttributeInfos
		{
			string Name { get; }
			bool HasValue { get; }
			string ValueString { get; }
		}

		protected class AttributeInfos<TValue> : IAttributeInfos
		{
			private readonly Func<TValue, string>? GetValueString;
			private readonly Func<TValue, bool> GetHasValue;

			public string Name { get; }
			public TValue Value { get; set; }
			public bool HasValue => GetHasValue(Value);
			public string ValueString => GetValueString != null
				? GetValueString(Value)
				: Value == null ? string.Empty : Value.ToString()!;

			public AttributeInfos(
				string name, TValue value,
				Func<TValue, string>? getValueString = null,
				Func<TValue, bool>? getHasValue = null)
			{
				Name = name;
				Value = value;
				GetValueString = getValueString;
				// The default presence test is non-null, so for a value-type TValue such as int
				// every value counts as present and is written.
				GetHasValue = getHasValue ?? ((v) => v != null);
			}
		}

		protected ElementBase(IElement parent, string name, T value)
		{
			Parent = parent;
			mVersion = 0;
			TagName = name;
			Value = value;
		}

		public abstract void FromXml(XmlNode root);

		public virtual int Version
		{
			// For example, a child with mVersion 0 under a parent reporting 3 returns 3, while a
			// root element with 0 returns 0.
			get => mVersion == 0 && Parent != null ? Parent.Version : mVersion;
			set => mVersion = value;
		}

		public virtual IElement Root => Parent != null ? Parent.Root : this;

		public virtual IElement? Parent { get; set; }
		public virtual int Position { get; set; }
		public virtual string TagName { get; protected set; }
		public virtual T Value { get; set; }

		public virtual TEnum ParseEnum<TEnum>(XmlNode root, string tagName)
		{
			if (root == null)
				throw new ArgumentNullException(nameof(root));

			CheckTagName(root);

			try
			{
				return (TEnum)Enum.Parse(typeof(TEnum), root.InnerText);
			}
			catch (Exception ex)
				when (ex is ArgumentException || ex is InvalidCastException)
			{
				throw new FormatException("invalid value");
			}
		}

		protected void CheckTagName(XmlNode root)
		{
			// This is an ordinal comparison of the full node name with any prefix included, so
			// 'x:Item' does not match 'Item'.
			if (root.Name != TagName)
				throw new XmlException($"invalid element: tag name '{TagName}' does not match node name '{root.Name}'");
		}

		public virtual XmlNode ToXml(XmlNode parent, bool append)
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));

			XmlElement node = parent.OwnerDocument.CreateElement(TagName);
			node.InnerText = Value?.ToString() ?? string.Empty;

			// write element attributes
			if (mAttributes != null)
			{
				foreach (IAttributeInfos attrInfo in mAttributes)
				{
					// Attributes without a value are left out rather than written as empty
					// attributes.
					if (attrInfo.HasValue)
						node.SetAttribute(attrInfo.Name, attrInfo.ValueString);
				}
			}

			if (append)
				parent.AppendChild(node);

			return node;
		}

		public virtual int CompareTo(object obj)
		{
			if (obj is not IElement other)
				throw new ArgumentException("Can only compare with IElement objects");
			return Position.CompareTo(other.Position);
		}
	}
}
