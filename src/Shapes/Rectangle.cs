/*
 * Draws a rounded box with corner radius 8, filled with Background and outlined in black. Bounds,
 * hit tests and intersection use the plain rectangle, without the rounding. Update builds a cached
 * GraphicsPath from the current position, and Draw fills and strokes that path. Update has to run
 * before the first Draw, when gp is still null, and after every move, or the path is drawn at the
 * old position.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Monotree.Shapes
{
	internal class Rectangle : Shape
	{
		const int radius = 8;

		private System.Drawing.Rectangle rect;
        /// <summary>
        /// Owned by this shape; each Update disposes of the previous path before replacing it.
        /// </summary>
        private GraphicsPath gp;

        public Rectangle(int x, int y, int width, int height, int layer)
		{
			rect = new System.Drawing.Rectangle(x, y, width, height);
            this.layer = layer;
		}

		public override int Left { get { return rect.X; } }
		public override int Right { get { return rect.X + rect.Width; } }
		public override int Top { get { return rect.Y; } }
		public override int Bottom { get { return rect.Y + rect.Height; } }

		public override bool Contains(Point point) { return rect.Contains(point); }

		public override void MoveToRight(int x) { rect.X += x; }
		public override void MoveDown(int y) { rect.Y += y; }

		public override bool IntersectsWith(Shape shape)
		{
            return rect.IntersectsWith(new System.Drawing.Rectangle(shape.Left, shape.Top, shape.Width, shape.Height));
		}

        public override void Update()
        {
            if (gp != null)
                gp.Dispose();
            gp = new GraphicsPath();
            // The path runs clockwise: top edge, top-right arc starting at 270 degrees, right
            // edge, bottom-right arc, bottom edge, bottom-left arc, left edge and top-left arc.
            // Each arc lies in a 16-by-16 corner square. Within one figure, GraphicsPath joins
            // each new segment to the end of the previous one. Example: rect (0,0,100,40) starts
            // with a line from (8,0) to (84,0) and an arc boxed at (84,0,16,16).
            gp.AddLine(rect.X + radius, rect.Y, rect.X + rect.Width - radius*2, rect.Y);
            gp.AddArc(rect.X + rect.Width - radius*2, rect.Y, radius*2, radius*2, 270, 90);
            gp.AddLine(rect.X + rect.Width, rect.Y + radius, rect.X + rect.Width, rect.Y + rect.Height - radius*2);
            gp.AddArc(rect.X + rect.Width - radius*2, rect.Y + rect.Height - radius*2, radius*2, radius*2, 0, 90);
            gp.AddLine(rect.X + rect.Width - radius*2, rect.Y + rect.Height, rect.X + radius, rect.Y + rect.Height);
            gp.AddArc(rect.X, rect.Y + rect.Height - radius*2, radius*2, radius*2, 90, 90);
            gp.AddLine(rect.X, rect.Y + rect.Height - radius*2, rect.X, rect.Y + radius);
            gp.AddArc(rect.X, rect.Y, radius*2, radius*2, 180, 90);
            // Closes the outline back to the first point so FillPath fills a closed shape.
            gp.CloseFigure();
        }

        public override void Draw(Graphics g)
        {
            using (SolidBrush brush = new SolidBrush(background))
            using (Pen pen = new Pen(Color.Black, 2))
            {
                g.FillPath(brush, gp);
                g.DrawPath(pen, gp);
            }
        }
    }
}
