/*
 * Builds the fork and merge history by parents, by children in both orders and partially, aligns
 * it, and checks links, rows and overlaps through the circles and node bounds that Revision.Shapes
 * exposes; one test also checks a drawn bitmap pixel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Monotree;
using Monotree.Shapes;
using Xunit;

public class RevisionsTests
{
    // A fork at a2 and a merge at m, each child with its parents.
    static readonly string[][] history =
    {
        new[] { "m", "b2", "c1" }, new[] { "b2", "b1" }, new[] { "b1", "a2" },
        new[] { "c1", "a2" }, new[] { "a2", "a1" }, new[] { "a1" },
    };

    /// <summary>
    /// Single fails unless a revision exposes exactly one circle among its node and arrows.
    /// </summary>
    internal static Circle CircleOf(Revision rev) { return rev.Shapes.OfType<Circle>().Single(); }

    /// <summary>
    /// Bounds of the circle, box and label only, so arrows reaching into other rows do not count as
    /// overlap.
    /// </summary>
    static System.Drawing.Rectangle NodeOf(Revision rev)
    {
        var node = new Shapes<Shape>();
        node.AddRange(rev.Shapes.Where(s => !(s is Arrow)));
        return new System.Drawing.Rectangle(node.Left, node.Top, node.Width, node.Height);
    }

    static void AssertLinkedAsHistory(Revisions revisions)
    {
        var arrows = revisions.Shapes.OfType<Arrow>().ToList();
        // m has two parents and the other four non-root revisions one each.
        Assert.Equal(6, arrows.Count);
        foreach (var line in history)
            foreach (var parentId in line.Skip(1))
            {
                Revision child = revisions[line[0]], parent = revisions[parentId];
                Assert.True(child.Generation > parent.Generation);
                Point from = CircleOf(parent).Center, to = CircleOf(child).Center;
                // Connect trims equal lengths from both ends, so the midpoint of the centres lies
                // on the link's own arrow.
                var middle = new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2);
                var arrow = Assert.Single(arrows, a => a.Contains(middle));
                // The arrow lies strictly between the two centres vertically, so the parent row is
                // above the child row.
                Assert.True(arrow.Top > from.Y && arrow.Bottom < to.Y);
            }
    }

    [Fact]
    public void AlignedGraphHasRowsColumnsAndArrows()
    {
        var revisions = new Revisions();
        foreach (var line in history)
            revisions.AddWithParents(line[0], line.Skip(1).ToList());
        revisions.Align();

        AssertLinkedAsHistory(revisions);
        foreach (Revision rev in revisions)
            foreach (Revision other in revisions.Where(r => r != rev && r.Generation == rev.Generation))
            {
                Assert.Equal(CircleOf(rev).Center.Y, CircleOf(other).Center.Y);
                Assert.False(NodeOf(rev).IntersectsWith(NodeOf(other)));
            }
        Assert.True(CircleOf(revisions["b1"]).Center.Y > CircleOf(revisions["a2"]).Center.Y);
        // a2 has only a1 as parent, so it sits straight below it; likewise b2 below b1.
        Assert.Equal(CircleOf(revisions["a1"]).Center.X, CircleOf(revisions["a2"]).Center.X);
        Assert.Equal(CircleOf(revisions["b1"]).Center.X, CircleOf(revisions["b2"]).Center.X);

        Shapes<Shape> shapes = revisions.Shapes;
        // One pixel larger than the extent so the right and bottom edges fit in the bitmap.
        using (var bitmap = new Bitmap(shapes.Right + 1, shapes.Bottom + 1))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                shapes.Update();
                shapes.Draw(g);
            }
            Point center = CircleOf(revisions["m"]).Center;
            Assert.Equal(CircleOf(revisions["m"]).Background.ToArgb(), bitmap.GetPixel(center.X, center.Y).ToArgb());
        }
    }

    [Fact]
    public void LinksInEitherOrderAndSkipsMissingRevisions()
    {
        foreach (var order in new[] { history.Reverse().ToArray(), history })
        {
            var revisions = new Revisions();
            foreach (var line in order)
                revisions.AddWithChildren(line[0], history.Where(l => l.Skip(1).Contains(line[0])).Select(l => l[0]).ToList());
            revisions.Align();
            AssertLinkedAsHistory(revisions);
            Assert.Null(revisions["unknown"]);
        }

        var parentsFirst = new Revisions();
        foreach (var line in history.Reverse())
            parentsFirst.AddWithParents(line[0], line.Skip(1).ToList());
        parentsFirst.Align();
        AssertLinkedAsHistory(parentsFirst);

        var partial = new Revisions();
        partial.AddWithParents("y", new List<string> { "x" });
        // x names a parent not yet added, so x counts as a root and only the y to x arrow exists.
        partial.AddWithParents("x", new List<string> { "missing" });
        partial.Align();
        Assert.Equal(0, partial["x"].Generation);
        Assert.Single(partial.Shapes.OfType<Arrow>());

        // Aligning again after the missing parent arrives lays the graph out afresh.
        partial.AddWithParents("missing", new List<string>());
        partial.Align();
        // With missing at generation 0, x becomes 1 and y 2.
        Assert.Equal(2, partial["y"].Generation);
        Assert.Equal(2, partial.Shapes.OfType<Arrow>().Count());
        Assert.True(CircleOf(partial["y"]).Top > CircleOf(partial["x"]).Bottom);
    }
}
