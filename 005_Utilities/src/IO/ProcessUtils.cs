using System;
using System.Diagnostics;
using System.Text;

namespace Utilities.IO
{
   public static class ProcessUtils
   {
      /// <summary>
      /// Runs the program, waits for it to end and returns its exit code; what it writes to
      /// standard error and standard output comes back line by line, each line prefixed by
      /// <paramref name="indent"/>.
      /// </summary>
      public static int ExecuteAndCaptureOutput(ProcessStartInfo startInfo, string indent, out string standardError, out string standardOutput)
      {
         if (startInfo == null)
            throw new ArgumentNullException(nameof(startInfo));
         startInfo.UseShellExecute = false;
         startInfo.CreateNoWindow = true;
         startInfo.RedirectStandardError = true;
         startInfo.RedirectStandardOutput = true;

         var err = new StringBuilder();
         var std = new StringBuilder();
         using var process = new Process { StartInfo = startInfo };
         process.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (err) err.Append(indent).AppendLine(e.Data); };
         process.OutputDataReceived += (_, e) => { if (e.Data != null) lock (std) std.Append(indent).AppendLine(e.Data); };
         process.Start();
         process.BeginErrorReadLine();
         process.BeginOutputReadLine();
         process.WaitForExit();
         standardError = err.ToString();
         standardOutput = std.ToString();
         return process.ExitCode;
      }

      /// <summary>Starts the program and waits until it ends; returns its exit code.</summary>
      public static int StartProcessModal(string fileName, string arguments, string workingDirectory = null)
      {
         var startInfo = new ProcessStartInfo(fileName, arguments);
         if (!string.IsNullOrEmpty(workingDirectory))
            startInfo.WorkingDirectory = workingDirectory;
         using var process = Process.Start(startInfo);
         process.WaitForExit();
         return process.ExitCode;
      }
   }
}
