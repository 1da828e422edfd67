// Stands in for QuikGraph.Graphviz (package not served): the DOT attribute types Utilities.Components sets.
using System.Collections.Generic;
using System.Globalization;

namespace QuikGraph.Graphviz.Dot
{
    public enum GraphvizRankDirection { TB, LR, BT, RL }

    public enum GraphvizVertexShape { Unspecified, Box, Ellipse, Circle }

    public readonly struct GraphvizColor
    {
        public GraphvizColor(byte a, byte r, byte g, byte b) { this.A = a; this.R = r; this.G = g; this.B = b; }
        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public static GraphvizColor Coral => new GraphvizColor(255, 255, 127, 80);
        public string ToDot() => $"\"#{this.R:X2}{this.G:X2}{this.B:X2}{this.A:X2}\"";
    }

    public readonly struct GraphvizSizeF
    {
        public GraphvizSizeF(float width, float height) { this.Width = width; this.Height = height; }
        public float Width { get; }
        public float Height { get; }
    }

    public class GraphvizGraph
    {
        public GraphvizRankDirection RankDirection { get; set; } = GraphvizRankDirection.TB;
        public GraphvizColor? BackgroundColor { get; set; }

        /// <summary>
        /// Only rank direction and background colour are written; QuikGraph's GraphvizGraph has
        /// many more graph attributes.
        /// </summary>
        internal IEnumerable<string> ToDot()
        {
            if (this.RankDirection != GraphvizRankDirection.TB) yield return "rankdir=" + this.RankDirection + ";";
            if (this.BackgroundColor.HasValue) yield return "bgcolor=" + this.BackgroundColor.Value.ToDot() + ";";
        }
    }

    public class GraphvizVertex
    {
        public GraphvizVertexShape Shape { get; set; }
        public string Url { get; set; }
        public string Label { get; set; }
        public bool FixedSize { get; set; }
        public GraphvizSizeF Size { get; set; }

        internal string ToDot()
        {
            var attributes = new List<string>();
            if (this.Shape != GraphvizVertexShape.Unspecified) attributes.Add("shape=" + this.Shape.ToString().ToLowerInvariant());
            if (this.FixedSize)
            {
                attributes.Add("fixedsize=true");
                attributes.Add("width=" + this.Size.Width.ToString(CultureInfo.InvariantCulture));
                attributes.Add("height=" + this.Size.Height.ToString(CultureInfo.InvariantCulture));
            }
            if (this.Url != null) attributes.Add("URL=" + Quote(this.Url));
            if (this.Label != null) attributes.Add("label=" + Quote(this.Label));
            return attributes.Count == 0 ? "" : " [" + string.Join(", ", attributes) + "]";
        }

        internal static string Quote(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }

    public class GraphvizEdge
    {
        /// <summary>
        /// Edges get no attributes in this stub, whatever a FormatEdge handler sets; QuikGraph's
        /// GraphvizEdge writes its label, style and other settings.
        /// </summary>
        internal string ToDot() => "";
    }
}
