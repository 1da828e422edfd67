using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using QuikGraph;

namespace Utilities.Components.Graphs
{
	/// <summary>
	/// The actual display</summary>
	/// <remarks>
	/// CtrlGraphVizViewer uses a <see cref="IGraphInfo{TVertex, TEdge, TGraph}"/>.
	/// This object is able to convert the TVertex, TEdge, and TGraph, into a .dot file.
	/// CtrlGraphVizViewer will calculate this .dot file, and add displays each vertex at
	/// the position in bitmap that GraphViz calculated.
	///
	/// When constructing the GraphInfo object you will probably need your own Vertex
	/// Display object which must have an event that is raised if the Content or Size
	/// of the display (= vertex content) change.
	///
	/// If this happens: CtrlGraphVizViewer automatically calls GraphViz to recalculate
	/// the positions of the vertices
	/// </remarks>
	public class CtrlGraphVizViewer : UserControl
	{
		/// <summary>
		/// Resolved by the usual process start rules, so without a full path dot.exe must be on the
		/// search path.
		/// </summary>
		public string DotExecutable { get; set; } = "dot.exe";

		public CtrlGraphVizViewer()
		{
			this.InitializeComponent();
			this.panelGraph.Location = Point.Empty;
			this.panelGraph.Text = string.Empty;
		}

		/// <summary>
		/// Sets a graphInfo to be displayed.
		/// </summary>
		/// <param name="graphInfo">GraphInfo to plot elsewhere.</param>
		/// <remarks>By setting a different GraphInfo, you change the graph to be displayed</remarks>
		public void SetGraph<TVertex, TEdge, TGraph>(IGraphInfo<TVertex, TEdge, TGraph> graphInfo)
			where TEdge : IEdge<TVertex>
			where TGraph : IEdgeListGraph<TVertex, TEdge>
		{
			// The handler is moved from the old graph info to the new one, so only the current
			// graph can trigger redraws.
			if (this.GraphInfo != null)
				this.GraphInfo.GraphLayoutChanged -= this.OnGraphLayoutChanged;

			this.GraphInfo = graphInfo;
			// The first layout is computed before subscribing, and each layout change later starts
			// the dot process again.
			this.UpdateGraph();

			this.GraphInfo.GraphLayoutChanged += this.OnGraphLayoutChanged;
		}

		// if graph changes event from graphInfo: recalculate
		protected virtual void OnGraphLayoutChanged(object? sender, EventArgs e)
		{
			this.UpdateGraph();
		}

		public void RefreshGraph()
		{
			// force a refresh, even if this.GraphInfo hasn't raised the event
			this.UpdateGraph();
		}

		// private GraphInfo is where the graph is kept, if no graph is set: there is no GraphInfo:
		private IGraphInfo? GraphInfo;

		/// <summary>
		/// Runs dot synchronously on the calling thread; returns false only when no graph has been
		/// set.
		/// </summary>
		private bool UpdateGraph()
		{
			if (this.GraphInfo == null)
			{
				return false;
			}

			string dot = this.GraphInfo.GetDot();


			var keepFiles = false;
			var outputs = new GraphVizDotToOutputs(this.DotExecutable, dot, keepFiles);

			this.SetGraph(this.GraphInfo, outputs);
			return true;
		}

		public virtual void SetGraph(IGraphInfo graphInfo, GraphVizDotToOutputs outputs)
		{
			// Present the controls that belong to this graph:
			// First get all controls that are:
			HashSet<Control> controlsOfThisGraph = new HashSet<Control>();

			// Image map keys are the vertex ids that OnFormatVertex writes into each node's URL.
			foreach (var imageMapItem in outputs.ImageMap)
			{
				var id = imageMapItem.Key;
				var control = graphInfo.GetVertexControlFromId(id);
				if (control != null)
				{
					controlsOfThisGraph.Add(control);
					// The one pixel inset on each side keeps the node border drawn by dot visible
					// around the control.
					control.Location = new Point(imageMapItem.Value.X + 1, imageMapItem.Value.Y + 1);
					control.Size = new Size(imageMapItem.Value.Width - 2, imageMapItem.Value.Height - 2);
				}
			}

			this.SuspendLayout();
			this.panelScroll.SuspendLayout();
			this.panelGraph.SuspendLayout();
			try
			{
				// place the image on the panelGraph:
				this.panelGraph.BackgroundImage = outputs.PngImage;
				// Throws when dot produced no PNG, because PngImage is then null.
				this.panelGraph.Size = outputs.PngImage.Size;

				List<Control> controlsToRemove = new List<Control>();
				// Controls are collected first and removed afterwards, because removing them while
				// enumerating Controls would change the collection.
				foreach (Control control in this.panelGraph.Controls)
				{
					if (!controlsOfThisGraph.Contains(control))
					{
						controlsToRemove.Add(control);
					}
				}

				foreach (Control control in controlsToRemove)
				{
					this.panelGraph.Controls.Remove(control);
				}

				// Add the controls in controlsOfThisGraph that are not yet in the panel:
				foreach (Control control in controlsOfThisGraph)
				{
					if (!this.panelGraph.Controls.Contains(control))
					{
						this.panelGraph.Controls.Add(control);
					}
				}
			}
			finally
			{
				this.panelGraph.ResumeLayout(true);
				this.panelScroll.ResumeLayout(true);
				this.ResumeLayout(true);
			}
		}

		private bool isDisposed;
		private IContainer components;

		protected override void Dispose(bool disposing)
		{
			try
			{
				// The guard makes repeated Dispose calls unsubscribe only once, while the base
				// Dispose still runs each time.
				if (this.isDisposed)
					return;

				if (!disposing)
					return;

				if (this.GraphInfo != null)
					this.GraphInfo.GraphLayoutChanged -= this.OnGraphLayoutChanged;

				this.components?.Dispose();

				this.isDisposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}

		}

		private Panel panelScroll;
		private Panel panelGraph;

		private void InitializeComponent()
		{
			this.panelScroll = new Panel();
			this.panelGraph = new Panel();
			this.panelScroll.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelScroll
			// 
			this.panelScroll.AutoScroll = true;
			this.panelScroll.Controls.Add(this.panelGraph);
			this.panelScroll.Dock = DockStyle.Fill;
			this.panelScroll.Location = new Point(0, 0);
			this.panelScroll.Name = "panelScroll";
			this.panelScroll.Size = new Size(150, 150);
			this.panelScroll.TabIndex = 1;
			// 
			// panelGraph
			// 
			this.panelGraph.AutoSize = true;
			this.panelGraph.Location = new Point(9, 10);
			this.panelGraph.Name = "panelGraph";
			this.panelGraph.Size = new Size(67, 13);
			this.panelGraph.TabIndex = 0;
			this.panelGraph.Text = "imageLabel1";
			// 
			// GraphVizViewer
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panelScroll);
			this.Name = "CtrlGraphVizViewer";
			this.panelScroll.ResumeLayout(false);
			this.panelScroll.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
