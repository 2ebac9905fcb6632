/*
 * Draws white text inside a fixed box that moves, hit-tests and intersects like a plain rectangle.
 */
using System;
using System.Drawing;

namespace Monotree.Shapes
{
    internal class Label : Shape
    {
        /// <summary>
        /// Rectangle is a struct, so the move methods change this field in place.
        /// </summary>
        private System.Drawing.Rectangle rect;
        private string text;

        public Label(int x, int y, int width, int height, string text, int layer)
        {
            rect = new System.Drawing.Rectangle(x, y, width, height);
            this.text = text;
            this.layer = layer;
        }

        public override int Left { get { return rect.Left; } }
        public override int Right { get { return rect.Right; } }
        public override int Top { get { return rect.Top; } }
        public override int Bottom { get { return rect.Bottom; } }

        /// <summary>
        /// System.Drawing.Rectangle.Contains includes the left and top edges but excludes Right and
        /// Bottom.
        /// </summary>
        public override bool Contains(Point point) { return rect.Contains(point); }

        public override void MoveToRight(int x) { rect.X += x; }
        public override void MoveDown(int y) { rect.Y += y; }

        public override bool IntersectsWith(Shape shape) { return rect.IntersectsWith(new System.Drawing.Rectangle(shape.Left, shape.Top, shape.Width, shape.Height)); }

        /// <summary>
        /// Nothing is cached; Draw uses rect directly.
        /// </summary>
        public override void Update() {}

        /// <summary>
        /// The text is laid out inside rect. A new font is created on each draw and disposed of
        /// afterwards.
        /// </summary>
        public override void Draw(Graphics g)
        {
            // Where Verdana is not installed, GDI+ substitutes a default family.
            using (Font font = new Font("Verdana", 8))
                g.DrawString(text, font, Brushes.White, rect);
        }
    }
}
