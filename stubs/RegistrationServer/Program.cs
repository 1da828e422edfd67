// Stands in for the licence registration server that Utilities.OnlineRegistration.OnlineRegistrator
// posts to (SendRegistration with RegisterUrl or UnregisterUrl). It listens on 127.0.0.1 at the port
// given on its command line, reads the POSTed registration form and always refuses it: the reply
// <reply><operation/><errors><error>…</error></errors></reply> names the serial number it refuses
// and holds no validation code, so no licence can be had from it.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace RegistrationServer
{
  internal static class Program
  {
    private static int Main(string[] args)
    {
      if (args.Length != 1 || !int.TryParse(args[0], out var port))
      {
        Console.Error.WriteLine("usage: RegistrationServer.exe <port>");
        return 2;
      }

      var listener = new HttpListener();
      listener.Prefixes.Add($"http://127.0.0.1:{port}/");
      listener.Start();
      Console.WriteLine($"RegistrationServer listening on http://127.0.0.1:{port}/");

      while (true)
      {
        var context = listener.GetContext();
        var request = context.Request;

        if (request.HttpMethod != "POST")
        {
          context.Response.StatusCode = 405;
          context.Response.Close();
          continue;
        }

        string body;
        using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
        {
          body = reader.ReadToEnd();
        }

        var serial = HttpUtility.ParseQueryString(body)["seriennummer"];
        var error = string.IsNullOrEmpty(serial) ? "Keine Seriennummer angegeben." : $"Die Seriennummer {serial} ist nicht bekannt.";
        Console.WriteLine($"{request.Url.AbsolutePath}: {error}");

        var reply = new XDocument(new XElement("reply", new XElement("operation"), new XElement("errors", new XElement("error", error))));
        var bytes = Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
        context.Response.ContentType = "text/xml; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
      }
    }
  }
}
