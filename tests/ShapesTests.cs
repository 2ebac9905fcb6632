/*
 * Checks hit testing of circles and arrows and the bounds and layer order of a shape group.
 */
using System.Drawing;
using System.Linq;

using Monotree.Shapes;
using Xunit;

public class ShapesTests
{
    [Fact]
    public void CircleCountsFortyFivePixelsBesideIt()
    {
        var circle = new Circle(100, 100, 0);
        // Points 74 pixels right of the centre hit and 76 miss; circles 100 apart intersect and
        // 150 apart do not.
        Assert.True(circle.Contains(new Point(174, 100)));
        Assert.False(circle.Contains(new Point(176, 100)));
        Assert.True(circle.IntersectsWith(new Circle(200, 100, 0)));
        Assert.False(circle.IntersectsWith(new Circle(250, 100, 0)));
    }

    [Fact]
    public void ArrowIsHitAlongItsWholeStroke()
    {
        var arrow = new Arrow(new Point(0, 0), new Point(100, 100), 0);
        Assert.True(arrow.Contains(new Point(50, 50)));
        Assert.True(arrow.Contains(new Point(97, 95)));
        // (60, 40) lies about 14 pixels off the diagonal.
        Assert.False(arrow.Contains(new Point(60, 40)));
    }

    [Fact]
    public void ShapesSpanTheirMembersAndSortByLayer()
    {
        var shapes = new Shapes<Shape>(new Circle(100, 100, 2));
        shapes.Add(new Monotree.Shapes.Rectangle(150, 20, 50, 10, 0));
        shapes.Add(new Label(0, 200, 10, 10, "id", 1));
        // The label gives left 0 and bottom 210, the rectangle top 20 and right 200.
        Assert.Equal(new[] { 0, 20, 200, 210 }, new[] { shapes.Left, shapes.Top, shapes.Right, shapes.Bottom });
        shapes.Sort();
        Assert.Equal(new[] { 0, 1, 2 }, shapes.Select(s => s.Layer));
    }
}
