/*
 * Supplies the per-vertex control, numeric id, pixel size and label that GraphInfoBase needs by
 * forwarding each query to a delegate given to the constructor, so a graph can be shown without
 * writing a subclass. The optional formatting delegate replaces GraphInfoBase's default Dot
 * formatting.
 */
using log4net;
using QuikGraph;
using QuikGraph.Graphviz;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Utilities.Components.Graphs
{
	public class GraphInfo<TVertex, TEdge, TGraph> : GraphInfoBase<TVertex, TEdge, TGraph>
		where TEdge : IEdge<TVertex>
		where TGraph : IEdgeListGraph<TVertex, TEdge>
	{
		public override Control GetVertexControl(TVertex vertex)
		{
			return this.mGetVertexControl(vertex);
		}

		/// <summary>
		/// The id becomes the vertex URL in the Dot text only when it is above zero, so a vertex
		/// with id 0 or less gets no rectangle in GraphViz's image map.
		/// </summary>
		public override long GetVertexId(TVertex vertex)
		{
			return this.mGetVertexId(vertex);
		}

		/// <summary>
		/// Size.Empty lets GraphViz size the box. Any other size gets 2 pixels added and is turned
		/// into inches at 96 per inch, e.g. 94x46 becomes 96x48, which is 1.0 x 0.5 inches.
		/// </summary>
		public override Size GetVertexSize(TVertex vertex)
		{
			return this.mGetVertexSize(vertex);
		}

		public override string GetVertexLabel(TVertex vertex)
		{
			return this.mGetVertexLabel(vertex);
		}
		public override void FormatAlgorithm(GraphvizAlgorithm<TVertex, TEdge> graphvizAlgorithm)
		{
			if (this.mFormatAlgorithm != null)
			{
				this.mFormatAlgorithm(graphvizAlgorithm);
			}
			else
			{
				base.FormatAlgorithm(graphvizAlgorithm);
			}
		}

		#region Construction
		protected Func<TVertex, Control> mGetVertexControl { get; private set; }

		protected Func<TVertex, long> mGetVertexId { get; private set; }
		protected Func<TVertex, Size> mGetVertexSize { get; private set; }

		protected Func<TVertex, string> mGetVertexLabel { get; private set; }

		protected Action<GraphvizAlgorithm<TVertex, TEdge>> mFormatAlgorithm { get; }

		public GraphInfo
		(
			TGraph graph,
			Func<TVertex, Control> getControl,
			Func<TVertex, long> getId,
			Func<TVertex, Size> getSize,
			Func<TVertex, string> getLabel,
			Action<GraphvizAlgorithm<TVertex, TEdge>> formatAlgorithm = null
		)
		: base(graph)
		{
			this.mGetVertexControl = getControl;
			this.mGetVertexId = getId;
			this.mGetVertexSize = getSize;
			this.mGetVertexLabel = getLabel;
			// With no formatAlgorithm given, the base class formatting is used: box vertices,
			// coloured non-empty clusters and the rank direction from Direction.
			this.mFormatAlgorithm = formatAlgorithm ?? base.FormatAlgorithm;
		}
		#endregion

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
