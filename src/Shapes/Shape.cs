/*
 * Base for drawable items. Subclasses supply bounds, hit testing, moving, intersection, path
 * rebuilding and drawing. Width, Height and Center are derived from the bounds, Layer orders
 * drawing when a Shapes collection is sorted, and Background is the fill color subclasses use.
 */
using System.Drawing;

namespace Monotree.Shapes
{
	internal abstract class Shape
	{
	    protected int layer;
	    protected Color background;

		public int Width { get { return Right - Left; } }
		public int Height { get { return Bottom - Top; } }
		/// <summary>
		/// Integer division rounds down. For example, Left 10 and Width 5 give a center X of 12.
		/// </summary>
		public Point Center { get { return new Point(Left + Width/2, Top + Height/2); } }
	    public int Layer { get { return layer; } set { layer = value; } }
	    public Color Background { get { return background; } set { background = value; } }
		
		public abstract int Left { get; }
		public abstract int Right { get; }
		public abstract int Top { get; }
		public abstract int Bottom { get; }
		
		public abstract bool Contains(Point point);
		public abstract void MoveToRight(int x);
		public abstract void MoveDown(int y);
		public abstract bool IntersectsWith(Shape shape);

		public abstract void Update();
		public abstract void Draw(Graphics g);
	}
}
