/*
 * Tests the XML-RPC client against a local HttpListener. A call is posted, the server task
 * captures the request body and returns a canned reply, and the test checks how each .NET argument
 * was encoded and how each reply value was decoded. Other facts check that a fault or an
 * unreachable server gives null, and that ListElement reads back the items it wrote to XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Utilities.Xml.XmlElements;
using Utilities.XmlRpc;
using Xunit;

namespace Utilities.Tests
{
    public class XmlRpcTests
    {
        /// <summary>
        /// Binds to port 0 so the system picks an unused port, reads that number and stops the
        /// listener so the port can be used again.
        /// </summary>
        private static int FreePort()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        [Fact]
        public async Task XmlRpcCall_PostsTheParametersAndTranslatesTheServersReply()
        {
            // The reply wraps one array holding a struct, an i4, a double, a boolean and an
            // untyped value; XML-RPC reads an untyped value as a string.
            const string reply = @"<?xml version=""1.0""?>
<methodResponse><params><param><value><array><data>
  <value><struct>
    <member><name>status</name><value><string>ok</string></value></member>
    <member><name>count</name><value><int>2</int></value></member>
  </struct></value>
  <value><i4>7</i4></value>
  <value><double>1.5</double></value>
  <value><boolean>1</boolean></value>
  <value>plain</value>
</data></array></value></param></params></methodResponse>";
            // The trailing slash is needed because HttpListener prefixes must end with one.
            var url = new Uri($"http://127.0.0.1:{FreePort()}/RPC2/");
            var listener = new HttpListener();
            listener.Prefixes.Add(url.ToString());
            listener.Start();
            try
            {
                // Runs on a worker thread because GetContext blocks; it answers a single request
                // and returns the root of that request's XML.
                var server = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    string request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        request = reader.ReadToEnd();
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "text/xml";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                    return XDocument.Parse(request).Root;
                });

                // Each argument type maps to an XML-RPC type: string to string, int to int,
                // decimal to double, bool to boolean 1, DateTime to dateTime.iso8601 without a
                // zone, object array to array and JObject to struct.
                var result = ManualXmlRpc.XmlRpcCall(url, "orders.add", "Müller", 3, 2.5m, true,
                    new DateTime(2024, 3, 5, 14, 5, 9), new object[] { 1, "a" }, new JObject { ["customer"] = "Müller" });

                // Waiting at most 30 seconds keeps a call that never reaches the server from
                // hanging the test.
                Assert.Same(server, await Task.WhenAny(server, Task.Delay(TimeSpan.FromSeconds(30))));
                var call = await server;
                Assert.Equal("orders.add", (string)call.Element("methodName"));
                Assert.Equal(
                    "<params>" +
                    "<param><value><string>Müller</string></value></param>" +
                    "<param><value><int>3</int></value></param>" +
                    "<param><value><double>2.5</double></value></param>" +
                    "<param><value><boolean>1</boolean></value></param>" +
                    "<param><value><dateTime.iso8601>2024-03-05T14:05:09</dateTime.iso8601></value></param>" +
                    "<param><value><array><data><value><int>1</int></value><value><string>a</string></value></data></array></value></param>" +
                    "<param><value><struct><member><name>customer</name><value><string>Müller</string></value></member></struct></value></param>" +
                    "</params>",
                    call.Element("params").ToString(SaveOptions.DisableFormatting));

                // The top-level array comes back as a List<object> of five values.
                var values = Assert.IsType<List<object>>(result);
                Assert.Equal(5, values.Count);
                // Of a struct only the string members come back.
                Assert.Equal(new JObject { ["status"] = "ok" }, Assert.IsType<JObject>(values[0]), JToken.EqualityComparer);
                // The i4 becomes an int, the double a double, boolean 1 becomes true and the
                // untyped text a string.
                Assert.Equal(new object[] { 7, 1.5, true, "plain" }, values.GetRange(1, 4));
            }
            finally
            {
                // Closing the listener in finally frees the port even when an assertion fails.
                listener.Close();
            }
        }

        [Fact]
        public void AFaultOrAnUnreachableServerGivesNull()
        {
            var fault = new XmlDocument();
            fault.LoadXml("<methodResponse><fault><value><struct><member><name>faultString</name><value><string>no such method</string></value></member></struct></value></fault></methodResponse>");
            // A fault response translates to null instead of throwing.
            Assert.Null(ManualXmlRpc.TranslateResponse(fault));

            // Nothing listens on the released port, so the connection fails and the call returns
            // null.
            Assert.Null(ManualXmlRpc.XmlRpcCall(new Uri($"http://127.0.0.1:{FreePort()}/RPC2"), "orders.add"));
        }

        [Fact]
        public void NamedListElementReadsWhatItWrote()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<root/>");
            // The factory creates each item with the list as its parent and "Item" as its element
            // name.
            var written = new ListElement<StringElement>(null, "Items", l => new StringElement(l, "Item", null));
            // Add appends a new item and returns it, so its value can be set.
            written.Add().Value = "a";
            written.Add().Value = "b";
            XmlNode node = written.ToXml(doc.DocumentElement, true);

            var read = new ListElement<StringElement>(null, "Items", l => new StringElement(l, "Item", null));
            read.FromXml(node);
            // The items come back in the order they were written.
            Assert.Equal(new[] { "a", "b" }, read.Value.ConvertAll(item => item.Value));
        }
    }
}
