using System;
using System.Collections.Generic;
using System.Drawing;

using Monotree.Shapes;
using Rectangle = Monotree.Shapes.Rectangle;

namespace Monotree
{
    /// <summary>
    /// One revision: a circle with its id on a dark box below it, linked to its parents and
    /// children. The side that named a relative owns the arrow of that link.
    /// </summary>
    internal class Revision
    {
        // A row holds the 60 pixel circle, the label box under it and room for the arrows.
        const int rowHeight = 120;
        const int labelWidth = 140;

        private string id;
        private List<Revision> parents = new List<Revision>();
        private List<Revision> children = new List<Revision>();
        // Owned links as parent and child pairs.
        private List<KeyValuePair<Revision, Revision>> arrows = new List<KeyValuePair<Revision, Revision>>();
        private int generation = -1;    // -1 until computed
        private bool aligned;

        private Circle circle;
        private Shapes<Shape> node;

        public Revision(string id)
        {
            this.id = id;
            circle = new Circle(labelWidth / 2, 30, 1);
            circle.Background = Color.SteelBlue;
            var box = new Rectangle(0, 64, labelWidth, 18, 1);
            box.Background = Color.FromArgb(64, 64, 64);
            node = new Shapes<Shape>(circle);
            node.Add(box);
            node.Add(new Label(2, 66, labelWidth - 4, 14, id, 2));
        }

        public string ID { get { return id; } }
        public List<Revision> Coevals { get; set; }

        public int Generation
        {
            get
            {
                if (generation < 0)
                {
                    generation = 0;
                    foreach (Revision parent in parents)
                        generation = Math.Max(generation, parent.Generation + 1);
                }
                return generation;
            }
        }

        public Shapes<Shape> Shapes
        {
            get
            {
                Shapes<Shape> shapes = new Shapes<Shape>();
                shapes.AddRange(node);
                foreach (KeyValuePair<Revision, Revision> link in arrows)
                    shapes.Add(Connect(link.Key.circle, link.Value.circle));
                return shapes;
            }
        }

        public void AddParent(Revision parent, bool ownsArrow)
        {
            parents.Add(parent);
            if (ownsArrow)
                arrows.Add(new KeyValuePair<Revision, Revision>(parent, this));
            ForgetGeneration();
        }

        public void AddChild(Revision child, bool ownsArrow)
        {
            children.Add(child);
            if (ownsArrow)
                arrows.Add(new KeyValuePair<Revision, Revision>(this, child));
        }

        // A new parent can change the generation of this revision and of all its descendants.
        private void ForgetGeneration()
        {
            if (generation < 0)
                return;
            generation = -1;
            foreach (Revision child in children)
                child.ForgetGeneration();
        }

        /// <summary>
        /// Moves into the row of its generation, under the middle of its parents, or to the left
        /// edge when it has none.
        /// </summary>
        public void MoveCloseToParents()
        {
            int x = labelWidth / 2;
            if (parents.Count > 0)
            {
                x = 0;
                foreach (Revision parent in parents)
                    x += parent.circle.Center.X;
                x /= parents.Count;
            }
            node.MoveToRight(x - circle.Center.X);
            node.MoveDown(Generation * rowHeight + 30 - circle.Center.Y);
            aligned = false;
        }

        /// <summary>
        /// Expects the rows above to be aligned; moves right past every aligned revision of its
        /// row that it overlaps.
        /// </summary>
        public void Align()
        {
            MoveCloseToParents();
            Revision other;
            while ((other = Coevals.Find(r => r.aligned && r.node.IntersectsWith(node))) != null)
                node.MoveToRight(other.node.Right - node.Left);
            aligned = true;
        }

        // From the edge of one circle to the edge of the other, along the line between centres.
        private static Arrow Connect(Circle from, Circle to)
        {
            Point start = from.Center, end = to.Center;
            double length = Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Y - start.Y, 2));
            int dx = (int)((end.X - start.X) * from.Width / 2 / length);
            int dy = (int)((end.Y - start.Y) * from.Width / 2 / length);
            return new Arrow(new Point(start.X + dx, start.Y + dy), new Point(end.X - dx, end.Y - dy), 0);
        }
    }
}
