/*
 * GraphInfo turns a QuikGraph graph into Graphviz DOT text using per-vertex callbacks. Vertices
 * are numbered from 0, labels have their quotes escaped, and the second callback's number becomes
 * a URL when it isn't 0. A non-empty size gives a fixed node size. Clusters become subgraphs, or
 * rank="same" groups when UseClusterForRanking is set.
 */
using System.Drawing;
using QuikGraph;
using Utilities.Components.Graphs;
using Xunit;

namespace Utilities.Components.Tests
{
    public class GraphInfoTests
    {
        [Fact]
        public void GetDot_WritesVerticesWithIdsLabelsSizesAndEdges()
        {
            var graph = new AdjacencyGraph<string, Edge<string>>();
            graph.AddVerticesAndEdge(new Edge<string>("Vertrag", "Mieter"));
            graph.AddVerticesAndEdge(new Edge<string>("Vertrag", "Objekt"));
            // "Vertrag" gives URL 7 (its length) and "Mieter" gives 6, while "Objekt" gives 0 and
            // gets no URL. Only "Vertrag" has a size.
            var info = new GraphInfo<string, Edge<string>, AdjacencyGraph<string, Edge<string>>>(graph,
                v => null, v => v == "Objekt" ? 0 : v.Length, v => v == "Vertrag" ? new Size(94, 46) : Size.Empty, v => v + " \"x\"")
            { Direction = System.Windows.Forms.FlowDirection.LeftToRight };

            var dot = info.GetDot();

            Assert.StartsWith("digraph G {", dot);
            Assert.Contains("rankdir=LR;", dot);
            // The 94×46 size comes out as fixedsize with width=1 and height=0.5, and each quote in
            // the label is escaped as \".
            Assert.Contains("0 [shape=box, fixedsize=true, width=1, height=0.5, URL=\"7\", label=\"Vertrag \\\"x\\\"\"];", dot);
            Assert.Contains("1 [shape=box, URL=\"6\", label=\"Mieter \\\"x\\\"\"];", dot);
            // With URL 0 and an empty size, "Objekt" gets neither a URL nor fixedsize.
            Assert.Contains("2 [shape=box, label=\"Objekt \\\"x\\\"\"];", dot);
            Assert.Contains("0 -> 1;", dot);
            Assert.Contains("0 -> 2;", dot);
            Assert.EndsWith("}", dot);
        }

        [Fact]
        public void UseClusterForRanking_TurnsClustersIntoRankSameGroups()
        {
            var graph = new ClusteredAdjacencyGraph<string, Edge<string>>(new AdjacencyGraph<string, Edge<string>>());
            graph.AddVertex("Vermieter");
            var tenants = graph.AddCluster();
            tenants.AddVertex("Mieter 1");
            tenants.AddVertex("Mieter 2");
            graph.AddEdge(new Edge<string>("Vermieter", "Mieter 1"));
            var info = new GraphInfo<string, Edge<string>, ClusteredAdjacencyGraph<string, Edge<string>>>(graph,
                v => null, v => 0, v => Size.Empty, v => v);
            int layoutChanges = 0;
            info.GraphLayoutChanged += (s, e) => layoutChanges++;

            // Before ranking is switched on, the cluster is written as subgraph cluster1 with its
            // background colour.
            Assert.Contains("subgraph cluster1 {\nbgcolor=\"#FF7F50FF\";\n1 [shape=box, label=\"Mieter 1\"];", info.GetDot());

            info.UseClusterForRanking = true;
            // Setting the same value again must not raise GraphLayoutChanged a second time, so the
            // count stays at 1.
            info.UseClusterForRanking = true;
            var dot = info.GetDot();

            Assert.Equal(1, layoutChanges);
            Assert.DoesNotContain("subgraph", dot);
            // The cluster becomes an anonymous group with rank="same" that keeps its colour and
            // holds both tenants.
            Assert.Contains("{\nrank=\"same\";\nbgcolor=\"#FF7F50FF\";\n1 [shape=box, label=\"Mieter 1\"];\n2 [shape=box, label=\"Mieter 2\"];\n}", dot);
        }
    }
}
