/*
 * Draws a fixed-size circle around a center point, filled with Background and outlined in black.
 * Contains and IntersectsWith use a box widened by 45 on each side, so hits and overlap checks
 * also cover a band beside the circle.
 */
using System;
using System.Drawing;

namespace Monotree.Shapes
{
	internal class Circle : Shape
	{
		/// <summary>
		/// Bounds are the center plus or minus 30, so Width and Height are both 60.
		/// </summary>
		const int radius = 30;

		private Point center;

		public Circle(int x, int y, int layer)
		{
			center = new Point(x, y);
		    this.layer = layer;
		}

		public override int Left { get { return center.X - radius; } }
		public override int Right { get { return center.X + radius; } }
		public override int Top { get { return center.Y - radius; } }
		public override int Bottom { get { return center.Y + radius; } }

	    public override bool Contains(Point point)
		{
		    // Example: center (100,100) gives a hit box spanning X 25 to 175 and Y 70 to 130.
		    var rect = new System.Drawing.Rectangle(Left - 45, Top, Width + 90, Height);
            return rect.Contains(point);
		}

        public override void MoveToRight(int x) { center.X += x; }
        public override void MoveDown(int y) { center.Y += y; }

		public override bool IntersectsWith(Shape shape)
		{
            // Only this side is widened; the other shape contributes its plain bounds.
            var rect = new System.Drawing.Rectangle(Left - 45, Top, Width + 90, Height);
            var rect2 = new System.Drawing.Rectangle(shape.Left, shape.Top, shape.Width, shape.Height);
			return rect.IntersectsWith(rect2);
		}

        public override void Update() {}

		public override void Draw(Graphics g)
		{
			using (SolidBrush brush = new SolidBrush(background))
			using (Pen pen = new Pen(Color.Black, 2))
			{
				g.FillEllipse(brush, center.X-radius, center.Y-radius, radius*2, radius*2);
				// The full 0 to 360 degree arc outlines the fill drawn just before.
				g.DrawArc(pen, center.X-radius, center.Y-radius, radius*2, radius*2, 0, 360);
			}
		}
	}
}
