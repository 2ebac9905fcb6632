/*
 * Feeds a three-revision chain, a then b then c, through Program.Read and checks generations,
 * arrows and rows, then clicks GraphForm at b's circle through reflection, since OnMouseClick is
 * protected.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Monotree;
using Monotree.Shapes;
using Xunit;

public class ProgramTests
{
    const string history = "c b\nb a\na\n";

    [Fact]
    public void ReadsLinkedAlignedRevisions()
    {
        Revisions revisions = Program.Read(new StringReader(history));
        // Each revision sits one generation below its only parent.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { "a", "b", "c" }.Select(id => revisions[id].Generation));
        Assert.Equal(2, revisions.Shapes.OfType<Arrow>().Count());
        Assert.True(RevisionsTests.CircleOf(revisions["c"]).Top > RevisionsTests.CircleOf(revisions["b"]).Bottom);
    }

    [Fact]
    public void ClickOnRevisionShowsItsId()
    {
        Revisions revisions = Program.Read(new StringReader(history));
        using (var form = new GraphForm(revisions))
        {
            MethodInfo click = typeof(GraphForm).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // The centre is read after the form is built, so any moves its constructor makes are
            // included.
            var center = RevisionsTests.CircleOf(revisions["b"]).Center;
            click.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, center.X, center.Y, 0) });
            Assert.Equal("b", form.Text);
            // Five hundred pixels right of b no revision is hit, so the title stays b.
            click.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, center.X + 500, center.Y, 0) });
            Assert.Equal("b", form.Text);
        }
    }
}
