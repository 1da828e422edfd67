/*
 * Runs the dot program once on Dot text and asks for three outputs from that one run: a PNG image,
 * a JSON layout and an image map. The Dot text and the three outputs go through temporary files.
 * The results are read back from those files into PngImage, ImageMap and Json. Each output is read
 * only if its file exists, so a run that writes nothing leaves PngImage null, ImageMap empty and
 * Json an empty object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Utilities.IO;

namespace Utilities.Components.Graphs
{
	public class GraphVizDotToOutputs
	{
		/// <summary> Gets the result of the graphViz.</summary>
		public Image PngImage { get; }

		public Dictionary<long, Rectangle> ImageMap { get; } = new Dictionary<long, Rectangle>();

		/// <summary> Gets the Json output of GraphViz</summary>
		public JObject Json { get; } = new JObject();

		public GraphVizDotToOutputs(string dotExecutable, string dot, bool keepFiles = false)
		{
			var workingDir = string.Empty;


			using (var dotFile = TempFile.CreateText(dot, Encoding.Default, keepFiles, new TempFileOptions(workingDir,"graphviz",".dt")))
			using (var pngOutputFile = TempFile.Create(keepFiles, new TempFileOptions(workingDir, "graphviz", ".png")))
			using (var jsonOutputFile = TempFile.Create(keepFiles, new TempFileOptions(workingDir, "graphviz", ".json")))
			using (var imapOutputFile = TempFile.Create(keepFiles, new TempFileOptions(workingDir, "graphviz", ".imap")))
			{
				// create the arguments
				string arguments = "-Tpng -o \"" + pngOutputFile.FileName +
								   "\" -Tjson -o \"" + jsonOutputFile.FileName +
								   "\" -Timap -o \"" + imapOutputFile.FileName +
								   "\" \"" + dotFile.FileName + "\"";

				// create the process start info
				var processStartInfo = new System.Diagnostics.ProcessStartInfo(dotExecutable, arguments)
				{
					WorkingDirectory = workingDir,
				};

				// The captured output is only logged. Success is judged solely by which output
				// files exist afterwards.
				ProcessUtils.ExecuteAndCaptureOutput(
					processStartInfo,
					"",
					out string standardOutput,
					out string standardError);

				log.Debug(standardOutput + standardError);

				// read the resulting png file and create the Image:
				if (File.Exists(pngOutputFile.FileName))
				{
					// Image.FromFile keeps the file locked while the image lives, so the pixels
					// are copied into a new Bitmap and the original is disposed before the temp
					// file is.
					using (var pngImageOriginal = Image.FromFile(pngOutputFile.FileName))
					{
						this.PngImage = new Bitmap(pngImageOriginal);
					}
				}

				// read the map file to Image Map
				if (File.Exists(imapOutputFile.FileName))
				{
					var lines = System.IO.File.ReadAllLines(imapOutputFile.FileName);
					// Matches imap lines of the form "rect URL x1,y1 x2,y2", where the URL is the
					// vertex id. For example, "rect 17 10,20 110,68" becomes id 17 with a
					// rectangle at (10,20), 100 wide and 48 high.
					var regex = new Regex("rect (\\d+) (\\d+),(\\d+) (\\d+),(\\d+)");
					foreach (var line in lines)
					{
						var m = regex.Match(line);
						if (m.Success)
						{
							// Create rectangle:
							var imageMap = Rectangle.FromLTRB(
											int.Parse(m.Groups[2].Value), // left
											int.Parse(m.Groups[3].Value), // top
											int.Parse(m.Groups[4].Value), // right
											int.Parse(m.Groups[5].Value)); // bottom

							var vertexId = long.Parse(m.Groups[1].Value);

							// If a second line has the same id, it overwrites the first.
							this.ImageMap[vertexId] = imageMap;
						}
					}
				}

				if (File.Exists(jsonOutputFile.FileName))
				{
					// read the Json object:
					var jsonString = System.IO.File.ReadAllText(jsonOutputFile.FileName);
					try
					{
						// If the JSON does not parse, Json keeps its empty initial object and the
						// error and the raw text go to the trace output.
						this.Json = JsonConvert.DeserializeObject<JObject>(jsonString);
					}
					catch (Exception exc)
					{
						System.Diagnostics.Trace.WriteLine(exc.Message + exc.StackTrace);
						System.Diagnostics.Trace.WriteLine(jsonString);
					}
				}
			}
		}

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
