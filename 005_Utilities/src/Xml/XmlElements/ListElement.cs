/*
 * Holds an ordered list of child elements of one type T, each made by an optional factory or else
 * by T's constructor taking the list as parent. ToXml writes every item in list order, inside a
 * wrapper element when the list has a tag name or straight into the given parent when it has none;
 * FromXml builds one item per child element and drops those that fail to parse.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Utilities.Xml.XmlElements
{
  public class ListElement<T> : ElementBase<List<T>>
    where T : class, IElement
  {
    /// <summary>
    /// When null, items come from Activator, so T needs a public constructor taking one argument
    /// this list can be passed to.
    /// </summary>
    private readonly Func<ListElement<T>, T> CreateElement;

    public ListElement(IElement parent, Func<ListElement<T>, T> createElement = null)
      : this(parent, string.Empty, createElement) { }

    public ListElement(IElement parent, string name, Func<ListElement<T>, T> createElement = null)
      : base(parent, name, new List<T>())
    {
      CreateElement = createElement;
    }

    public virtual T Add(T newItem)
    {
      Value.Add(newItem);
      return newItem;
    }

    public virtual T Add()
    {
      var newItem = CreateElement != null
        ? CreateElement(this)
        : (T)Activator.CreateInstance(typeof(T), this);

      return Add(newItem);
    }

    public virtual T Add(Action<T> initialize)
    {
      if (initialize == null)
      {
        throw new ArgumentNullException(nameof(initialize));
      }

      var newItem = CreateElement != null
        ? CreateElement(this)
        : (T)Activator.CreateInstance(typeof(T), this);

      // The initializer runs before the item joins the list.
      initialize?.Invoke(newItem);

      return Add(newItem);
    }

    public override XmlNode ToXml(XmlNode parent, bool append)
    {
      if (parent == null)
      {
        throw new ArgumentNullException(nameof(parent));
      }

      var element = parent;
      // An unnamed list writes its items into parent itself, so append has no effect and parent is
      // returned.
      if (!string.IsNullOrEmpty(TagName))
      {
        element = parent.OwnerDocument.CreateElement(TagName);
      }

      foreach (var serializable in Value)
        serializable.ToXml(element, true);

      if (!string.IsNullOrEmpty(TagName))
        if (append)
          parent.AppendChild(element);

      return element;
    }

    public override void FromXml(XmlNode root)
    {
      FromXml(root, true);
    }

    public void FromXml(XmlNode root, bool clear)
    {
      if (root == null)
      {
        throw new ArgumentNullException(nameof(root));
      }

      if (!string.IsNullOrEmpty(TagName))
      {
        if (!root.Name.Equals(TagName, StringComparison.Ordinal))
        {
          throw new XmlException("wrong XML element");
        }

        // The node selected here is root itself, so a named list reads its items directly from
        // the element of its own name.
        root = XmlUtils.SelectSingleElement(root, "self::" + TagName) ?? throw new XmlException("wrong tag name");
      }

      // With clear false, parsed items follow the existing ones.
      if (clear)
        Value.Clear();

      foreach (XmlNode node in root.ChildNodes)
      {
        if (node is XmlElement element)
        {
          var newItem = CreateElement != null
            ? CreateElement(this)
            : (T)Activator.CreateInstance(typeof(T), this);

          try
          {
            // An item throwing XmlException or FormatException is skipped silently, e.g. three
            // child elements with one bad one yield two items; other exceptions propagate.
            newItem.FromXml(element);
            Add(newItem);
          }
          catch (Exception ex) when (ex is XmlException || ex is FormatException)
          { }
        }
      }
    }
  }
}
