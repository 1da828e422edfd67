using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Utilities.XmlRpc
{
  /// <summary>
  ///   Minimal support for xml-rpc.
  ///   Supports basic data types.
  ///   Does not support named parameters.
  /// </summary>
  public static class ManualXmlRpc
  {
    /// <summary>
    /// Builds a chain of nested elements from a slash path; for example "value/int" creates value
    /// containing int, and the innermost element is returned.
    /// </summary>
    private static XmlElement CreateElement(XmlNode parent, string path, string value)
    {
      XmlDocument xdoc = parent.OwnerDocument;
      string[] pathParts = path.Split('/');
      XmlElement element = null;
      foreach (string Part in pathParts)
      {
        element = xdoc.CreateElement(Part);
        parent.AppendChild(element);
        parent = element;
      }
      // Empty or null text leaves the element with no content, so an empty string is written as an
      // empty string element.
      if (element != null && !string.IsNullOrEmpty(value))
      {
        element.InnerText = value;
      }
      return element;
    }

    private static XmlElement AddParameter(XmlNode parent, object objValue)
    {
      var param = CreateElement(parent, "param", null);
      return AddValue(param, objValue);
    }

    /// <summary>
    /// Dispatches on runtime type. A null value, or a type not listed, writes nothing, leaving an
    /// empty param or a member with no value.
    /// </summary>
    private static XmlElement AddValue(XmlNode parent, object o)
    {
      switch (o)
      {
        case null:
          return null;
        case string s:
          return AddValue(parent, s);
        case int vi:
          return AddValue(parent, vi);
        case decimal vd:
          return AddValue(parent, vd);
        // Float is widened to double, so both are sent as the double type.
        case double _ or float _:
          return AddValue(parent, Convert.ToDouble(o, CultureInfo.InvariantCulture));
        case bool vb:
          return AddValue(parent, vb);
        case DateTime dt:
          return AddValue(parent, dt);
        // JObject must be tested before JToken, because it is also a JToken and would otherwise
        // take the narrower path that only handles strings.
        case JObject jobj:
          return AddValue(parent, jobj);
        case JToken jt:
          return AddValue(parent, jt);
        case IList list:
          return AddValue(parent, list);
      }

      return null;
    }

    private static XmlElement AddValue(XmlNode parent, JToken objValue)
    {
      // Only string tokens are supported; numbers, arrays and nested objects held as JToken are
      // dropped.
      return objValue.Type switch
      {
        JTokenType.String => AddValue(parent, (string)objValue),
        _ => null,
      };
    }

    private static XmlElement AddValue(XmlNode parent, string sValue)
    {
      return CreateElement(parent, "value/string", sValue ?? string.Empty);
    }

    private static XmlElement AddValue(XmlNode parent, int iValue)
    {
      return CreateElement(parent, "value/int", iValue.ToString(CultureInfo.InvariantCulture));
    }

    private static XmlElement AddValue(XmlNode parent, decimal dValue)
    {
      // Decimal has no type of its own in the protocol, so it is sent as double; the invariant
      // text keeps the full decimal digits.
      return CreateElement(parent, "value/double", dValue.ToString(CultureInfo.InvariantCulture));
    }

    private static XmlElement AddValue(XmlNode parent, double dValue)
    {
      return CreateElement(parent, "value/double", dValue.ToString(CultureInfo.InvariantCulture));
    }

    private static XmlElement AddValue(XmlNode parent, bool bValue)
    {
      return CreateElement(parent, "value/boolean", bValue ? "1" : "0");
    }

    private static XmlElement AddValue(XmlNode parent, DateTime dtValue)
    {
      // The format carries no offset and no fractional seconds, so Kind and milliseconds are lost;
      // for example 2:05:09 PM becomes "T14:05:09".
      string dateValue = dtValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
      string timeValue = dtValue.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
      return CreateElement(parent, "value/dateTime.iso8601", dateValue + "T" + timeValue);
    }

    private static XmlElement AddValue(XmlNode parent, IList arrayValues)
    {
      XmlElement data = CreateElement(parent, "value/array/data", null);
      foreach (object value in arrayValues)
      {
        AddValue(data, value);
      }
      return data;
    }

    private static XmlElement AddValue(XmlNode parent, JObject oValue)
    {
      XmlElement value = CreateElement(parent, "value/struct", null);
      foreach (KeyValuePair<string, JToken> valueKvp in oValue)
      {
        XmlElement member = CreateElement(value, "member", null);
        _ = CreateElement(member, "name", valueKvp.Key);
        _ = AddValue(member, valueKvp.Value);
      }
      return value;
    }

    /// <summary>
    ///   Calls an XML-RPC method located at the specified <paramref name="url"/>.
    /// </summary>
    /// <param name="url">The url of the xml-rpc end point.</param>
    /// <param name="methodName">The method to call.</param>
    /// <param name="parameterValues">Any method parameters.</param>
    /// <returns>The object response converted from the XML response.</returns>
    public static object XmlRpcCall(Uri url, string methodName, params object[] parameterValues)
    {
      if (url == null)
      {
        throw new ArgumentNullException(nameof(url));
      }

      byte[] postData = CreateRequest(methodName, parameterValues);
      return TranslateResponse(SendRequest(url, postData));
    }

    /// <summary>
    ///   Creates an XML-RPC request, while allowing access to the final XML output.
    /// </summary>
    /// <remarks>
    ///   The server does not allow named parameters.
    /// </remarks>
    /// <param name="methodName">The RPC call to make.</param>
    /// <param name="parameterValues">Any method parameters to pass to the reuqest.</param>
    /// <returns>The byte-contents of the document ready to send to the server.</returns>
    public static byte[] CreateRequest(string methodName, params object[] parameterValues)
    {
      XmlDocument doc = CreateXmlRequest(methodName, parameterValues);
      // The document is never null here, so the result is always the UTF-8 encoding of the XML.
      return doc == null ? new byte[0] : Encoding.UTF8.GetBytes(doc.OuterXml);
    }

    /// <summary>
    ///   Creates an XML-RPC request.
    /// </summary>
    /// <remarks>
    ///   The server does not allow named parameters.
    /// </remarks>
    /// <param name="methodName">The RPC call to make.</param>
    /// <param name="parameterValues">Any method parameters to pass to the reuqest.</param>
    /// <returns>The XmlDocument containing the request.</returns>
    public static XmlDocument CreateXmlRequest(string methodName, params object[] parameterValues)
    {
      // A null resolver prevents external entities from being resolved.
      XmlDocument doc = new XmlDocument { XmlResolver = null };
      XmlDeclaration xmlDecl = doc.CreateXmlDeclaration("1.0", "utf-8", "");
      _ = doc.AppendChild(xmlDecl);
      XmlElement root = doc.CreateElement("methodCall");
      _ = doc.AppendChild(root);
      _ = CreateElement(root, "methodName", methodName);
      XmlElement parameters = CreateElement(root, "params", null);
      foreach (object parameterValue in parameterValues)
      {
        _ = AddParameter(parameters, parameterValue);
      }
      return doc;
    }

    /// <summary>
    ///   Sends an XML-RPC request to the specified end point.
    /// </summary>
    /// <param name="url">The url of the end point.</param>
    /// <param name="data">The pre-created XML-RPC request.</param>
    /// <returns>The XML-RPC response in Xml form.</returns>
    public static XmlDocument SendRequest(Uri url, byte[] data)
    {
      if (url == null)
      {
        // A null url yields null, matching the failure result, so callers cannot tell the two
        // cases apart.
        return null;
      }

      try
      {
        using (var wc = new WebClient())
        {
          using (MemoryStream ms = new MemoryStream(wc.UploadData(url, "POST", data)))
          {
            var doc = new XmlDocument() { XmlResolver = null };
            // DTDs are ignored and entities are not resolved while the server reply is parsed.
            using (var r = new XmlTextReader(ms) { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore })
              doc.Load(r);

            return doc;
          }
        }
      }
      catch (Exception ex) when (ex is WebException || ex is ArgumentNullException || ex is XmlException)
      {
        /* Copout "error handling", but avoids crash */
        return null;
      }
    }

    /// <summary>
    ///   Translates an XML response into a basic <see cref="object"/> response.
    /// </summary>
    /// <param name="doc">The XML response.</param>
    /// <returns>The response as an object.</returns>
    public static object TranslateResponse(XmlDocument doc)
    {
      if (doc == null)
      {
        return null;
      }

      /* We were provided with a complete document. */
      XmlNode parent = doc.SelectSingleNode("/methodResponse/params/param/value");
      if (parent == null)
      {
        return null;
      }

      return TranslateResponse(parent);
    }

    /// <summary>
    ///   Translates an XML response into a basic <see cref="object"/> response.
    /// </summary>
    /// <param name="parent">The XML response.</param>
    /// <returns>The response as an object.</returns>
    public static object TranslateResponse(XmlNode parent)
    {
      if (parent == null)
      {
        return null;
      }

      /* Check for a nested struct */
      XmlNode valueStruct = parent.SelectSingleNode("struct");
      if (valueStruct != null)
      {
        JObject jObj = new JObject();
        foreach (XmlNode member in valueStruct.SelectNodes("member"))
        {
          string key = member.SelectSingleNode("name").InnerText;
          // Only string members are kept; members with other value types are dropped from the
          // result object.
          XmlNode valueField = member.SelectSingleNode("value/string");
          if (valueField != null)
          {
            // The field passed in is the string node itself, so the recursion falls through to its
            // InnerText.
            jObj[key] = JToken.FromObject(TranslateResponse(valueField));
          }
        }

        // The object is round-tripped through JSON text so the caller gets a generic JSON object.
        return JsonConvert.DeserializeObject(jObj.ToString());
      }

      /* Check for a nested array */
      XmlNode valueArray = parent.SelectSingleNode("array/data");
      if (valueArray != null)
      {
        List<object> objArr = new List<object>();
        // Every child node is passed, including whitespace text nodes, which fall back to their
        // text.
        foreach (XmlNode valueData in valueArray.ChildNodes)
        {
          objArr.Add(TranslateResponse(valueData));
        }
        return objArr;
      }

      /* Check for a straight string value */
      XmlNode valueString = parent.SelectSingleNode("string");
      if (valueString != null)
      {
        return valueString.InnerText;
      }

      /* Check for a straight integer value */
      XmlNode valueInt = parent.SelectSingleNode("int") ?? parent.SelectSingleNode("i4");
      if (valueInt != null)
      {
        return int.Parse(valueInt.InnerText, CultureInfo.InvariantCulture);
      }

      /* Check for a straight double value */
      XmlNode valueDouble = parent.SelectSingleNode("double");
      if (valueDouble != null)
      {
        return double.Parse(valueDouble.InnerText, CultureInfo.InvariantCulture);
      }

      /* Check for a straight boolean value */
      XmlNode valueBoolean = parent.SelectSingleNode("boolean");
      if (valueBoolean != null)
      {
        // Accepts "true"/"false" as well as "1"/"0". Any other text throws FormatException.
        return bool.TryParse(valueBoolean.InnerText, out var value)
          ? (object)value
          : int.Parse(valueBoolean.InnerText, CultureInfo.InvariantCulture) != 0;
      }

      /* Final fall back */
      return parent.InnerText;
    }
  }
}
