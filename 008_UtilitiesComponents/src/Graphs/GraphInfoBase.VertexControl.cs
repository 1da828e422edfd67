using System.Linq;
using System.Windows.Forms;
using QuikGraph;

namespace Utilities.Components.Graphs
{
	public abstract partial class GraphInfoBase<TVertex, TEdge, TGraph>
	{
		/// <summary>
		/// The control of the vertex whose id dot wrote as its URL; null for an unknown id.
		/// </summary>
		public Control? GetVertexControlFromId(long id)
		{
			foreach (var vertex in this.Graph.Vertices.Where(v => this.GetVertexId(v) == id))
			{
				return this.GetVertexControl(vertex);
			}
			return null;
		}
	}
}
