// Stands in for QuikGraph.Graphviz (package not served): turns a QuikGraph graph into DOT text,
// asking the Format* events for the attributes of each vertex, edge and cluster.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuikGraph.Graphviz.Dot;

namespace QuikGraph.Graphviz
{
    public class FormatVertexEventArgs<TVertex> : EventArgs
    {
        public FormatVertexEventArgs(TVertex vertex, GraphvizVertex vertexFormat) { this.Vertex = vertex; this.VertexFormat = vertexFormat; }
        public TVertex Vertex { get; }
        public GraphvizVertex VertexFormat { get; }
    }

    public class FormatEdgeEventArgs<TVertex, TEdge> : EventArgs where TEdge : IEdge<TVertex>
    {
        public FormatEdgeEventArgs(TEdge edge, GraphvizEdge edgeFormat) { this.Edge = edge; this.EdgeFormat = edgeFormat; }
        public TEdge Edge { get; }
        public GraphvizEdge EdgeFormat { get; }
    }

    public class FormatClusterEventArgs<TVertex, TEdge> : EventArgs where TEdge : IEdge<TVertex>
    {
        public FormatClusterEventArgs(IVertexAndEdgeListGraph<TVertex, TEdge> cluster, GraphvizGraph graphFormat) { this.Cluster = cluster; this.GraphFormat = graphFormat; }
        public IVertexAndEdgeListGraph<TVertex, TEdge> Cluster { get; }
        public GraphvizGraph GraphFormat { get; }
    }

    public delegate void FormatVertexEventHandler<TVertex>(object sender, FormatVertexEventArgs<TVertex> args);
    public delegate void FormatEdgeAction<TVertex, TEdge>(object sender, FormatEdgeEventArgs<TVertex, TEdge> args) where TEdge : IEdge<TVertex>;
    public delegate void FormatClusterEventHandler<TVertex, TEdge>(object sender, FormatClusterEventArgs<TVertex, TEdge> args) where TEdge : IEdge<TVertex>;

    public class GraphvizAlgorithm<TVertex, TEdge> where TEdge : IEdge<TVertex>
    {
        public GraphvizAlgorithm(IEdgeListGraph<TVertex, TEdge> graph)
        {
            this.VisitedGraph = graph ?? throw new ArgumentNullException(nameof(graph));
        }

        public IEdgeListGraph<TVertex, TEdge> VisitedGraph { get; }
        public GraphvizGraph GraphFormat { get; } = new GraphvizGraph();

        public event FormatVertexEventHandler<TVertex> FormatVertex;
        public event FormatEdgeAction<TVertex, TEdge> FormatEdge;
        public event FormatClusterEventHandler<TVertex, TEdge> FormatCluster;

        private Dictionary<TVertex, int> ids;

        /// <summary>
        /// Only returns the DOT text; QuikGraph also has a Generate overload that hands the text to
        /// an IDotEngine along with an output file name.
        /// </summary>
        public string Generate()
        {
            this.ids = new Dictionary<TVertex, int>();
            foreach (var vertex in this.VisitedGraph.Vertices)
                this.ids.Add(vertex, this.ids.Count);

            var dot = new StringBuilder();
            dot.Append(this.VisitedGraph.IsDirected ? "digraph G {" : "graph G {").Append('\n');
            foreach (var line in this.GraphFormat.ToDot())
                dot.Append(line).Append('\n');

            var written = new HashSet<TVertex>();
            int clusterCount = 0;
            if (this.VisitedGraph is IClusteredGraph clustered)
                this.WriteClusters(dot, clustered, written, ref clusterCount);
            foreach (var vertex in this.VisitedGraph.Vertices.Where(v => !written.Contains(v)))
                this.WriteVertex(dot, vertex);

            string arrow = this.VisitedGraph.IsDirected ? " -> " : " -- ";
            foreach (var edge in this.VisitedGraph.Edges)
            {
                var format = new GraphvizEdge();
                this.FormatEdge?.Invoke(this, new FormatEdgeEventArgs<TVertex, TEdge>(edge, format));
                dot.Append(this.ids[edge.Source]).Append(arrow).Append(this.ids[edge.Target]).Append(format.ToDot()).Append(";\n");
            }
            dot.Append("}");
            return dot.ToString();
        }

        private void WriteClusters(StringBuilder dot, IClusteredGraph parent, HashSet<TVertex> written, ref int clusterCount)
        {
            foreach (var cluster in parent.Clusters.OfType<IVertexAndEdgeListGraph<TVertex, TEdge>>())
            {
                dot.Append("subgraph cluster").Append(++clusterCount).Append(" {\n");
                var format = new GraphvizGraph();
                this.FormatCluster?.Invoke(this, new FormatClusterEventArgs<TVertex, TEdge>(cluster, format));
                foreach (var line in format.ToDot())
                    dot.Append(line).Append('\n');
                if (cluster is IClusteredGraph inner)
                    this.WriteClusters(dot, inner, written, ref clusterCount);
                foreach (var vertex in cluster.Vertices.Where(v => !written.Contains(v)))
                    this.WriteVertex(dot, vertex);
                dot.Append("}\n");
                foreach (var vertex in cluster.Vertices)
                    written.Add(vertex);
            }
        }

        private void WriteVertex(StringBuilder dot, TVertex vertex)
        {
            var format = new GraphvizVertex();
            this.FormatVertex?.Invoke(this, new FormatVertexEventArgs<TVertex>(vertex, format));
            dot.Append(this.ids[vertex]).Append(format.ToDot()).Append(";\n");
        }
    }

    public static class GraphvizExtensions
    {
        public static string ToGraphviz<TVertex, TEdge>(this IEdgeListGraph<TVertex, TEdge> graph, Action<GraphvizAlgorithm<TVertex, TEdge>> initAlgorithm)
            where TEdge : IEdge<TVertex>
        {
            var algorithm = new GraphvizAlgorithm<TVertex, TEdge>(graph);
            initAlgorithm?.Invoke(algorithm);
            return algorithm.Generate();
        }
    }
}
