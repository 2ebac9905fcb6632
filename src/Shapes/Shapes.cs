/*
 * A list of shapes that is itself a shape, so collections can nest. Its bounds are the union of
 * its members' bounds. Hit tests, moves, Update and Draw are passed to each member in list order.
 * Sort orders the members by Layer, so Draw paints lower layers first and higher ones on top.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace Monotree.Shapes
{
	internal class Shapes<T> : Shape, IList<T> where T : Shape
	{
        /// <summary>
        /// Initialized at declaration so that both constructors start with a usable list.
        /// </summary>
        private List<T> shapes = new List<T>();

	    public Shapes()
	    {
	    }

        public Shapes(T shape)
        {
            shapes.Add(shape);
        }

        public bool IsReadOnly { get { return false; } }

        public void Add(T shape) { shapes.Add(shape); }
        /// <summary>
        /// The parameter shadows the field, hence the explicit this.
        /// </summary>
        public void AddRange(IEnumerable<T> shapes) { this.shapes.AddRange(shapes); }
	    public void Clear() { shapes.Clear(); }
	    /// <summary>
	    /// A membership test on the list, separate from the Contains(Point) hit test below.
	    /// </summary>
	    public bool Contains(T shape) { return shapes.Contains(shape); }
	    public void CopyTo(T[] array, int arrayIndex) { shapes.CopyTo(array, arrayIndex); }
	    public bool Remove(T shape) { return shapes.Remove(shape); }
	    public int IndexOf(T shape) { return shapes.IndexOf(shape); }
	    public void Insert(int index, T shape) { shapes.Insert(index, shape); }
        public void RemoveAt(int index) { shapes.RemoveAt(index); }
	    
        public T this[int index]
        {
            get { return shapes[index]; }
            set { shapes[index] = value; }
        }

        public IEnumerator<T> GetEnumerator() { return shapes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public int Count { get { return shapes.Count; } }
        public override int Left
		{
			get
			{
				// Starts from the first member, so an empty collection makes the list indexer
				// throw. For example, members with Left 40 and Left 10 give 10.
				int left = shapes[0].Left;
				foreach(var shape in shapes)
					left = Math.Min(left, shape.Left);
				return left;
			}
		}
		public override int Right
		{
			get
			{
				int right = shapes[0].Right;
				foreach(var shape in shapes)
					right = Math.Max(right, shape.Right);
				return right;
			}
		}
		public override int Top
		{
			get
			{
				int top = shapes[0].Top;
				foreach(var shape in shapes)
					top = Math.Min(top, shape.Top);
				return top;
			}
		}
		public override int Bottom
		{
			get
			{
				int bottom = shapes[0].Bottom;
				foreach(var shape in shapes)
					bottom = Math.Max(bottom, shape.Bottom);
				return bottom;
			}
		}
		/// <summary>
		/// Returns true at the first member that is hit; an empty collection gives false.
		/// </summary>
		public override bool Contains(Point point)
		{
			foreach (var shape in shapes)
			    if(shape.Contains(point))
			        return true;
			return false;
		}
		public override void MoveToRight(int x)
		{
			foreach(var shape in shapes)
				shape.MoveToRight(x);
		}
		public override void MoveDown(int y)
		{
			foreach(var shape in shapes)
				shape.MoveDown(y);
		}
		public override bool IntersectsWith(Shape shape)
		{
			// Uses the union box, so the gaps between members count as intersecting.
			var rect = new System.Drawing.Rectangle(Left, Top, Width, Height);
			var rect2 = new System.Drawing.Rectangle(shape.Left, shape.Top, shape.Width, shape.Height);
			return rect.IntersectsWith(rect2);
		}

		public void Sort()
		{
            // List.Sort is unstable, so members on the same layer may change order.
            shapes.Sort((shape1, shape2) => shape1.Layer.CompareTo(shape2.Layer));
		}

        public override void Update()
        {
            foreach (var shape in shapes)
                shape.Update();
        }
        /// <summary>
        /// Later members paint over earlier ones.
        /// </summary>
        public override void Draw(Graphics g)
		{
			foreach(var shape in shapes)
				shape.Draw(g);
		}
	}
}
