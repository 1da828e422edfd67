/*
 * Runs XPath single-node queries that return None rather than null when nothing matches.
 */
using System;
using System.Xml;

namespace Utilities.Optional
{
   public static class OptionalXmlExtensions
   {
      public static Option<XmlNode> SelectSingleNodeOrNone(this XmlNode doc, string xpath)
      {
         if (doc == null)
            throw new ArgumentNullException(nameof(doc));

         var node = doc.SelectSingleNode(xpath);

         // A found node becomes a Some via the implicit conversion.
         return node is null ? None.Value : node;
      }

      public static Option<XmlElement> SelectSingleElementOrNone(this XmlNode doc, string xpath)
      {
         if (doc == null)
            throw new ArgumentNullException(nameof(doc));

         // A match that is not an element, such as an attribute or text node, also gives None.
         return (doc.SelectSingleNode(xpath) as XmlElement) is XmlElement element ? element : None.Value;
      }
   }
}
