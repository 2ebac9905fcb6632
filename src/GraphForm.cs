/*
 * Shows the revisions in a scrollable window: the constructor shifts every shape in by a margin
 * and sizes the scroll area to fit them, painting offsets the drawing by the scroll position, and
 * a click is mapped back through that offset to the revision hit.
 */
using System.Drawing;
using System.Windows.Forms;

using Monotree.Shapes;

namespace Monotree
{
    /// <summary>
    /// The main window: draws the aligned revisions and shows the id of a clicked one in its title.
    /// </summary>
    internal class GraphForm : Form
    {
        const int margin = 20;

        private Revisions revisions;
        private Shapes<Shape> shapes;

        public GraphForm(Revisions revisions)
        {
            this.revisions = revisions;
            Text = "Monotree";
            BackColor = Color.FromArgb(32, 32, 32);
            DoubleBuffered = true;
            AutoScroll = true;
            shapes = revisions.Shapes;
            shapes.MoveToRight(margin);
            shapes.MoveDown(margin);
            // The scroll area ends one margin past the rightmost and lowest shape.
            AutoScrollMinSize = new Size(shapes.Right + margin, shapes.Bottom + margin);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            shapes.Update();
            shapes.Draw(e.Graphics);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Undoes the paint offset: scrolled down 100, AutoScrollPosition.Y is -100, so a click
            // at y 10 tests y 110.
            var point = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
            foreach (Revision rev in revisions)
            {
                if (rev.Shapes.Contains(point))
                {
                    Text = rev.ID;
                    return;
                }
            }
        }
    }
}
