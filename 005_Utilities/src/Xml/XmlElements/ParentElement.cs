/*
 * Groups named child elements of mixed types: Value holds those present, OptionalValue those known
 * but not set. The protected SetValue and GetValue move an item between the two lists and give it
 * a Position; ToXml sorts Value and writes only its items, and FromXml rereads Value and promotes
 * each optional child found in the input.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Diagnostics.CodeAnalysis;

namespace Utilities.Xml.XmlElements
{
  public class ParentElement : ElementBase<List<IElement>>
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    protected IList<IElement> OptionalValue { get { return mOptionalValue; } }
    private readonly List<IElement> mOptionalValue;

    public ParentElement(IElement parent, string name)
      : base(parent, name, new List<IElement>())
    {
      mOptionalValue = new List<IElement>();
    }

    public override XmlNode ToXml(XmlNode parent, bool append)
    {
      if (parent == null)
      {
        throw new ArgumentNullException(nameof(parent));
      }

      var element = parent.OwnerDocument.CreateElement(TagName);
      // Sort reorders Value in place with the items' default comparison, so the stored order
      // changes on every write.
      Value.Sort();

      foreach (var item in Value)
      {
        item.ToXml(element, true);
      }

      if (append)
        parent.AppendChild(element);

      return element;
    }

    public override void FromXml(XmlNode root)
    {
      if (root == null)
      {
        throw new ArgumentNullException(nameof(root));
      }

      if (!root.Name.Equals(TagName, StringComparison.Ordinal))
      {
        throw new XmlException("Wrong XML element, was Expecting " + TagName + " instead of " + root.Name);
      }

      // A tagged child missing from the input is left untouched.
      foreach (var item in Value)
      {
        FromXml(root, item);
      }
      
      foreach (var item in OptionalValue)
      {
        if (FromXml(root, item))
        {
          Value.Add(item);
        }
      }

      // Removal waits until here because changing OptionalValue inside the loop above would break
      // its enumeration.
      foreach (var item in Value)
      {
        OptionalValue.Remove(item);
      }
    }

    protected static bool FromXml(XmlNode root, IElement item)
    {
      if (root == null)
      {
        throw new ArgumentNullException(nameof(root));
      }

      if (item == null)
      {
        throw new ArgumentNullException(nameof(item));
      }

      if (string.IsNullOrWhiteSpace(item.TagName))
      {
        try
        {
          item.FromXml(root);
          return true;
        }
        catch (Exception ex) when (ex is XmlException || ex is FormatException)
        {
          log.Warn("item has no tag name; " + ex.Message);
          return false;
        }
      }

      // Only the first same-named child that parses counts; if one throws, later ones with that
      // name are still tried, e.g. Age children holding x then 5 yield true.
      foreach (var itemNode in root.ChildNodes)
      {
        if (itemNode is XmlElement element)
        {
          if (element.Name.Equals(item.TagName, StringComparison.Ordinal))
          {
            try
            {
              item.FromXml(element);
              return true;
            }
            catch (Exception ex) when (ex is XmlException || ex is FormatException)
            {
              log.Warn("could not parse sub-item: " + ex.Message, ex);
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Starting from a null item removes nothing: a non-null value joins Value, a null one makes a
    /// fresh TElement in OptionalValue.
    /// </summary>
    protected TElement SetValue<TElement>(TElement value)
      where TElement : class, IElement
    {
      TElement item = null;
      _ = SetValue<TElement>(ref item, value);
      return item;
    }

    protected TElement GetValue<TElement>([NotNull] ref TElement item, Func<TElement> createElement) 
      where TElement : class, IElement
    {
      // A missing item is created and, like an existing one, moved into Value, so reading a child
      // marks it present while its Position is kept.
      return SetValue(ref item, item ?? createElement());
    }

    [return: NotNullIfNotNull("value")]
    protected TElement SetValue<TElement>([NotNullIfNotNull("value")] ref TElement item, TElement value)
      where TElement : class, IElement
    {
      // Both lookups run before item is removed, so a value already registered keeps its Position.
      var position = value != null ? Value.IndexOf(value) : -1;
      if (position >= 0)
        position = Value[position].Position;

      var optionalPosition = value != null ? OptionalValue.IndexOf(value) : -1;
      if (optionalPosition >= 0)
        optionalPosition = OptionalValue[optionalPosition].Position;

      if (item != null)
      {
        Value.Remove(item);
        OptionalValue.Remove(item);
      }

      if (value != null)
      {
        item = value;
        Value.Add(item);
      }
      else
      {
        // Clearing reuses the existing item, or builds one whose constructor takes this parent,
        // and parks it in OptionalValue.
        item ??= Activator.CreateInstance(typeof(TElement), this) as TElement ?? throw new XmlException("could not create class of type TElement");
        OptionalValue.Add(item);
      }

      // An unregistered value gets Value.Count + OptionalValue.Count, e.g. 4 after joining two
      // present and one optional item; clearing takes this path too, since value is null.
      if (position >= 0)
        item.Position = position;
      else
        if (optionalPosition >= 0)
        item.Position = optionalPosition;
      else
        item.Position = Value.Count + OptionalValue.Count;

      item.Version = Version;
      return item;
    }
  }
}
