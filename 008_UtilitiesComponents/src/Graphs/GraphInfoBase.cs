using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Newtonsoft.Json;
using QuikGraph;
using QuikGraph.Graphviz;
using QuikGraph.Graphviz.Dot;
using Utilities.Strings;

namespace Utilities.Components.Graphs
{
	public abstract partial class GraphInfoBase<TVertex, TEdge, TGraph> : IGraphInfo<TVertex, TEdge, TGraph>
		where TEdge : IEdge<TVertex>
		where TGraph : IEdgeListGraph<TVertex, TEdge>
	{


		private bool mUseClusterForRanking;

		#region Abstract Members
		public abstract Control GetVertexControl(TVertex vertex);
		public abstract long GetVertexId(TVertex vertex);
		public abstract Size GetVertexSize(TVertex vertex);

		public abstract string GetVertexLabel(TVertex vertex);
		#endregion

		/// <summary>
		/// Changing this value raises GraphLayoutChanged, which makes a subscribed viewer run dot
		/// again.
		/// </summary>
		public bool UseClusterForRanking
		{
			get => this.mUseClusterForRanking;
			set
			{
				if (this.mUseClusterForRanking != value)
				{
					this.mUseClusterForRanking = value;
					this.OnGraphLayoutChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets the actual graph to plot.
		/// </summary>
		/// <remarks>
		/// If you want to replace the graph, you'll need to
		/// replace this GraphInfo with a new one.</remarks>
		public TGraph Graph { get; }

		/// <summary>
		/// Gets or sets the direction of the graph: TopDown or LeftToRight.
		/// </summary>
		/// <remarks>Only use TopDown and LeftToRight (or their mirrors BottomUp and RightToLeft).
		/// No other values!</remarks>
		public FlowDirection Direction
		{
			get
			{
				return this.mDirection;
			}
			set
			{
				// Setting the same value again raises no event and does not trigger a new layout.
				if (this.mDirection != value)
				{
					this.mDirection = value;
					this.OnGraphLayoutChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>Event, raised if the layout of the graph has changed.</summary>
		public event EventHandler GraphLayoutChanged;

		protected virtual void OnGraphLayoutChanged(object? sender, EventArgs e)
		{
			this.GraphLayoutChanged?.Invoke(sender, e);
		}

		#region Construction
		// The direction of the arrows of the graph.
		private FlowDirection mDirection = FlowDirection.TopDown;

		protected GraphInfoBase(TGraph graph)
		{
			this.Graph = graph;
		}
		#endregion

		// converts this.Graph into Dot language
		public virtual string GetDot()
		{
			// Any cluster header line is replaced by an anonymous group with rank=same, so the
			// vertices of that cluster are placed in one row or column.
			var dot = this.Graph.ToGraphviz(this.FormatAlgorithm);
			if (this.UseClusterForRanking)
			{
				// convert subgraph clusters into rank=same
				dot = dot.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).
					Select(l =>
						l.StartsWith("subgraph cluster", StringComparison.OrdinalIgnoreCase) ? "{\nrank=\"same\";" : l)
					.JoinAsString("\n");
			}
			return dot;
		}

		private sealed class MyGraphvizAlgorithm : GraphvizAlgorithm<TVertex, TEdge>
		{
			/// <inheritdoc />
			public MyGraphvizAlgorithm(IEdgeListGraph<TVertex, TEdge> graph)
				: base(graph)
			{
			}
		}

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Defines how the Graph will be displayed in Dot (= GraphViz) language.
		/// </summary>
		public virtual void FormatAlgorithm(GraphvizAlgorithm<TVertex, TEdge> graphvizAlgorithm)
		{
			// Set the Vertex, Edge and Cluster format functions that define
			// how the item (Vertex, Edge or Cluster) will be displayed:
			graphvizAlgorithm.FormatVertex += this.OnFormatVertex;
			// Handlers are added again on every call, so each call should receive a fresh
			// algorithm instance.
			graphvizAlgorithm.FormatCluster += this.OnFormatCluster;
			graphvizAlgorithm.FormatEdge += this.OnFormatEdge;

			// You can define the direction of the graph:
			GraphvizGraph graphFormat = graphvizAlgorithm.GraphFormat;
			switch (this.Direction)
			{
				case FlowDirection.TopDown:
				case FlowDirection.BottomUp:
					graphFormat.RankDirection = GraphvizRankDirection.TB;
					break;
				case FlowDirection.LeftToRight:
				case FlowDirection.RightToLeft:
					graphFormat.RankDirection = GraphvizRankDirection.LR;
					break;
				default:
					// Only the four FlowDirection values are mapped; any other value throws here
					// while the dot text is built.
					throw new ArgumentException($"Direction contains a value not definied for {nameof(FlowDirection)}");
			}
		}

		public virtual void OnFormatEdge(Object sender, FormatEdgeEventArgs<TVertex, TEdge> args)
		{
			// default: nothing extra
		}
		public virtual void OnFormatCluster(Object sender, FormatClusterEventArgs<TVertex, TEdge> args)
		{
			// empty clusters: do nothing
			if (args.Cluster.IsVerticesEmpty)
			{
				return;
			}

			args.GraphFormat.BackgroundColor = GraphvizColor.Coral;
		}

		public virtual void OnFormatVertex(Object sender, FormatVertexEventArgs<TVertex> args)
		{
			args.VertexFormat.Shape = GraphvizVertexShape.Box;
			var id = this.GetVertexId(args.Vertex);
			// Only positive ids get a URL, so vertices with id zero or less have no image map
			// entry and get no control.
			if (id > 0)
			{
				args.VertexFormat.Url = id.ToString();
			}

			args.VertexFormat.Label = this.GetVertexLabel(args.Vertex);

			var size = this.GetVertexSize(args.Vertex);
			if (size != Size.Empty)
			{
				args.VertexFormat.FixedSize = true;
				// 96 pixels per inch converts pixels to Graphviz inches, e.g. 94x46 plus the 2
				// pixel margin gives 1.0 by 0.5 inches.
				size = new Size(size.Width + 2, size.Height + 2);   // added some margins
				args.VertexFormat.Size = new GraphvizSizeF(size.Width / 96f, size.Height / 96f);
			}
		}
	}
}
