/*
 * Draws a straight segment from start to end as a thick arrow. Its bounds are the box spanned by
 * the two endpoints. Contains hit-tests against the stroked line itself, while IntersectsWith
 * compares only the bounding boxes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Monotree.Shapes
{
    internal class Arrow : Shape
    {
        /// <summary>
        /// Point is a struct, so MoveToRight and MoveDown shift these fields in place.
        /// </summary>
        private Point start, end;

        public Arrow(Point start, Point end, int layer)
        {
            this.start = start;
            this.end = end;
            this.layer = layer;
        }

        /// <summary>
        /// Min and Max keep the bounds right whichever way the arrow points. For example, start
        /// (50,10) and end (20,40) give Left 20, Right 50, Top 10 and Bottom 40.
        /// </summary>
        public override int Left { get { return Math.Min(start.X, end.X); } }
        public override int Right { get { return Math.Max(start.X, end.X); } }
        public override int Top	{ get { return Math.Min(start.Y, end.Y); } }
        public override int Bottom { get { return Math.Max(start.Y, end.Y); } }

        public override bool Contains(Point point)
        {
            // Hit testing uses the outline of the same 8 pixel pen as Draw, so a click anywhere
            // on the visible stroke counts.
            using (GraphicsPath path = new GraphicsPath())
            using (Pen pen = new Pen(Color.Gainsboro, 8))
            {
                path.AddLine(start, end);
                return path.IsOutlineVisible(point, pen);
            }
        }

        public override void MoveToRight(int x) { start.X += x; end.X += x; }
        public override void MoveDown(int y) { start.Y += y; end.Y += y; }

        /// <summary>
        /// Compares bounding boxes. A shape in the empty corner of a diagonal arrow's box therefore
        /// still counts as intersecting.
        /// </summary>
        public override bool IntersectsWith(Shape shape)
        {
            var rect = new System.Drawing.Rectangle(Left, Top, Width, Height);
            var rect2 = new System.Drawing.Rectangle(shape.Left, shape.Top, shape.Width, shape.Height);
            return rect.IntersectsWith(rect2);
        }

        /// <summary>
        /// Nothing is cached; Draw reads the current points.
        /// </summary>
        public override void Update() {}

        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(Color.Gainsboro, 8))
            {
                // The arrow head is placed at end and the start has no anchor.
                pen.SetLineCap(LineCap.NoAnchor, LineCap.ArrowAnchor, DashCap.Round);
                g.DrawLine(pen, start, end);
            }
        }
    }
}
