/*
 * A transparent Windows Forms control that draws one black line with an arrowhead across its
 * client area, centred along one of four directions chosen by Direction. The background is never
 * painted, so whatever lies behind the control shows through around the line.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Utilities.Components
{
	[ToolboxItem(false)]
	public class Arrow : UserControl
	{
		public ArrowDirection Direction
		{
			get { return this.mDirection; }
			set
			{
				this.mDirection = value;
				// Invalidate queues a repaint, so the arrow is redrawn in the new direction.
				this.Invalidate();
			}
		}
		private ArrowDirection mDirection = ArrowDirection.CenterLeftToRight;


		protected override CreateParams CreateParams
		{
			[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
			get
			{
				CreateParams Params = base.CreateParams;
				// This style works together with the empty OnPaintBackground so that controls
				// underneath stay visible.
				Params.ExStyle |= 0x20; //WS_EX_TRANSPARENT
				return Params;
			}
		}

		public Arrow()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.CausesValidation = false;
			this.Name = "Arrow";

		}


		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (e == null)
				return;

			// These defaults draw a diagonal from the top-left to the bottom-right corner. They
			// are used only when Direction matches none of the four branches below.
			int beginX = 0, beginY = 0;
			int moveX = this.Width, moveY = this.Height;

			if (this.Direction == ArrowDirection.CenterTopToBottom)
			{
				// For example, a 40x100 control draws from (20,0) to (20,100).
				beginX = this.Width / 2;
				// To make it center
				beginY = 0;
				moveX = 0;
				moveY = this.Height;
			}
			else if (this.Direction == ArrowDirection.CenterBottomToTop)
			{
				// This one is the same, but draws from Bottom To Top
				beginX = this.Width / 2;
				beginY = this.Height;
				moveX = 0;
				// The move is negative so that the end point, where the cap sits, is at the top.
				// For height 100 the line runs from y=100 to y=0.
				moveY = -1 * this.Height;

			}
			else if (this.Direction == ArrowDirection.CenterLeftToRight)
			{
				// Left To Right, and Center
				beginX = 0;
				beginY = this.Height / 2;
				moveX = this.Width;
				moveY = 0;

			}
			else if (this.Direction == ArrowDirection.CenterRightToLeft)
			{
				// Right To Left, and Center
				beginX = this.Width;
				beginY = this.Height / 2;
				moveX = -1 * this.Width;
				moveY = 0;
			}

			using (Pen p = new Pen(System.Drawing.Color.Black, 1.0f))
			{
				// The cap is attached to the end of the line, so the arrowhead always points at
				// (beginX+moveX, beginY+moveY).
				p.CustomEndCap = new AdjustableArrowCap(5, 5);
				e.Graphics.DrawLine(p, beginX, beginY, beginX + moveX, beginY + moveY);
			}
		}

		/// <summary>
		/// This is left empty so that filling the background does not cover the transparent window.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Does nothing
		}
	}
}
