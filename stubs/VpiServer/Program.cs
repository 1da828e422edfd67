// Stands in for the open-data server of the consumer price index (VPI) that Cylanor.CtrlIndexierung
// downloads from (GetIndexwerteFromStatistikAt: the VPI 2020 values, GetCodesFromStatistikAt: the
// list of months), both by HTTP POST with an empty form. It listens on 127.0.0.1 at the port given
// on its command line and answers /<name>.csv with the file <name>.csv from the folder given as a
// second argument (default: the exe's folder), else 404. The data files beside this one,
// OGD_vpi20_VPI_2020_1.csv (C-VPIZR-0;C-VPI5NEU-0;F-VPIMZBM, values with a decimal comma) and
// OGD_vpi10_VPI_2010_1_C-VPIZR-0.csv (code;name, "(vorläufig)" marks a provisional month), hold
// made-up but plausible values for 2020 to 2024, not the published index.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace VpiServer
{
  internal static class Program
  {
    private static int Main(string[] args)
    {
      if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out var port))
      {
        Console.Error.WriteLine("usage: VpiServer.exe <port> [<folder with the csv files>]");
        return 2;
      }
      var folder = args.Length == 2 ? args[1] : AppDomain.CurrentDomain.BaseDirectory;

      var listener = new HttpListener();
      listener.Prefixes.Add($"http://127.0.0.1:{port}/");
      listener.Start();
      Console.WriteLine($"VpiServer listening on http://127.0.0.1:{port}/");

      while (true)
      {
        var context = listener.GetContext();
        var name = Path.GetFileName(context.Request.Url.AbsolutePath);
        var file = Path.Combine(folder, name);
        Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath}");

        if (!Regex.IsMatch(name, @"^[\w.-]+\.csv$") || !File.Exists(file))
        {
          context.Response.StatusCode = 404;
          context.Response.Close();
          continue;
        }

        var bytes = File.ReadAllBytes(file);
        context.Response.ContentType = "text/csv; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
      }
    }
  }
}
