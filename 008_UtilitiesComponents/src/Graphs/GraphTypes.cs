using System;
using System.Windows.Forms;
using QuikGraph;

namespace Utilities.Components.Graphs
{
    /// <summary>
    /// What CtrlGraphVizViewer needs of a graph: its dot text and the control of each vertex id.
    /// </summary>
    public interface IGraphInfo
    {
        event EventHandler GraphLayoutChanged;
        string GetDot();
        Control? GetVertexControlFromId(long id);
    }

    public interface IGraphInfo<TVertex, TEdge, TGraph> : IGraphInfo
        where TEdge : IEdge<TVertex>
        where TGraph : IEdgeListGraph<TVertex, TEdge>
    {
        TGraph Graph { get; }
    }
}
