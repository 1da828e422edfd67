// Stands in for the update server that answers in the "PHP Update Format" read by
// Utilities.Web.WebUpdateUtils: GetRemoteXml(url, directory, out msg) posts the form field
// "directory", GetRemoteFiles(doc, directory, out msg) reads reply/errors, reply/remarks and the
// entries of reply/result/<directory> (name, url, size, modified, accessed). It listens on 127.0.0.1
// at the port given on its command line and lists the files of <folder>/<directory>, <folder> being
// the second argument (default: "updates" beside the exe); a GET of /files/<directory>/<name> sends
// that file. The version it offers is the one in a release file's name (updates/cylanor/Cylanor-1.1.0.txt).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;

namespace UpdateServer
{
  internal static class Program
  {
    private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

    private static int Main(string[] args)
    {
      if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out var port))
      {
        Console.Error.WriteLine("usage: UpdateServer.exe <port> [<folder with one subfolder per directory>]");
        return 2;
      }
      var folder = args.Length == 2 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updates");

      var listener = new HttpListener();
      listener.Prefixes.Add($"http://127.0.0.1:{port}/");
      listener.Start();
      Console.WriteLine($"UpdateServer listening on http://127.0.0.1:{port}/");

      while (true)
      {
        var context = listener.GetContext();
        var request = context.Request;
        Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath}");

        if (request.HttpMethod == "GET")
        {
          // /files/<directory>/<name>
          var m = Regex.Match(request.Url.AbsolutePath, @"^/files/(\w+)/([\w.-]+)$");
          var file = m.Success ? Path.Combine(folder, m.Groups[1].Value, m.Groups[2].Value) : null;
          if (file == null || !File.Exists(file))
          {
            context.Response.StatusCode = 404;
            context.Response.Close();
            continue;
          }
          Send(context, File.ReadAllBytes(file), "application/octet-stream");
          continue;
        }

        string body;
        using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
        {
          body = reader.ReadToEnd();
        }
        var directory = HttpUtility.ParseQueryString(body)["directory"] ?? string.Empty;

        XElement reply;
        if (!Regex.IsMatch(directory, @"^[A-Za-z_]\w*$") || !Directory.Exists(Path.Combine(folder, directory)))
        {
          reply = new XElement("reply", new XElement("errors", new XElement("error", $"Das Verzeichnis '{directory}' gibt es nicht.")));
        }
        else
        {
          var baseUrl = $"http://127.0.0.1:{port}/files/{directory}/";
          var files = new DirectoryInfo(Path.Combine(folder, directory)).GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal);
          reply = new XElement("reply", new XElement("result", new XElement(directory,
            files.Select(f => new XElement("file",
              new XElement("name", f.Name),
              new XElement("url", baseUrl + Uri.EscapeDataString(f.Name)),
              new XElement("size", f.Length),
              new XElement("modified", f.LastWriteTime.ToString(TimeFormat)),
              new XElement("accessed", f.LastAccessTime.ToString(TimeFormat)))))));
        }
        Send(context, Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting)), "text/xml; charset=utf-8");
      }
    }

    private static void Send(HttpListenerContext context, byte[] bytes, string contentType)
    {
      context.Response.ContentType = contentType;
      context.Response.ContentLength64 = bytes.Length;
      context.Response.OutputStream.Write(bytes, 0, bytes.Length);
      context.Response.Close();
    }
  }
}
