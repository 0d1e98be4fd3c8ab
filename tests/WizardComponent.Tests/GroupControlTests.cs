/*
 * Builds a canvas with groups A and B of clustering components plus a group-control component. Its
 * first input takes group names, its second hides and its third disables the named groups. Each
 * input change re-solves the document before the flags are checked.
 */
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using WizardComponent;
using Xunit;

public class GroupControlTests
{
    class Canvas
    {
        public TestHost Host = new TestHost();
        public ClusterPointsComponent A1, A2, B1;
        public GroupControlComponent Control;

        public Canvas()
        {
            A1 = Host.Place<ClusterPointsComponent>(20, 40);
            A2 = Host.Place<ClusterPointsComponent>(20, 140);
            B1 = Host.Place<ClusterPointsComponent>(300, 40);
            // Three points with no count input give three output items. Later tests use this to
            // show that a disabled component produced nothing and a re-enabled one produces again.
            foreach (var c in new[] { A1, A2, B1 }) c.Params.Input[0].SetPersistentData(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(5, 0, 0));
            Host.Group("A", A1, A2);
            Host.Group("B", B1);
            Control = Host.Place<GroupControlComponent>(300, 300);
            Host.Solve();
        }

        public void Set(int input, object value)
        {
            Control.Params.Input[input].SetPersistentData(value);
            Host.Solve();
        }

        /// <summary>
        /// Used to check that hiding leaves nothing in the document selected.
        /// </summary>
        public bool AnySelected => Host.Doc.Objects.Any(o => o.Attributes.Selected);
    }

    [Fact]
    public void HideShowsAndHidesTheMembersOfTheNamedGroup()
    {
        var canvas = new Canvas();
        canvas.Set(0, "A");

        canvas.Set(1, true);
        Assert.True(canvas.A1.Hidden && canvas.A2.Hidden);
        Assert.False(canvas.B1.Hidden);
        Assert.False(canvas.AnySelected);

        canvas.Set(1, false);
        Assert.False(canvas.A1.Hidden || canvas.A2.Hidden);
    }

    [Fact]
    public void DisableTakesOneTextWithOneNameALine()
    {
        var canvas = new Canvas();
        // Both group names come in one string, separated by a newline.
        canvas.Set(0, "A\nB");

        canvas.Set(2, true);
        Assert.All(new[] { canvas.A1, canvas.A2, canvas.B1 }, c =>
        {
            Assert.True(c.Locked);
            // Locked components are not solved, so their outputs are empty.
            Assert.Equal(0, c.Params.Output[0].VolatileData.DataCount);
        });

        canvas.Set(2, false);
        Assert.All(new[] { canvas.A1, canvas.A2, canvas.B1 }, c =>
        {
            Assert.False(c.Locked);
            Assert.Equal(3, c.Params.Output[0].VolatileData.DataCount);
        });
    }

    [Fact]
    public void ANameThatMatchesNoGroupChangesNothing()
    {
        var canvas = new Canvas();
        // "C" matches no group, so neither flag may touch the members of A or B.
        canvas.Set(0, "C");
        canvas.Set(1, true);
        canvas.Set(2, true);

        Assert.All(new[] { canvas.A1, canvas.A2, canvas.B1 }, c => Assert.False(c.Hidden || c.Locked));
    }

    [Fact]
    public void APinnedComponentCannotStaySelected()
    {
        var canvas = new Canvas();
        TestHost.Click(canvas.Control, "Pin");
        // After Pin, the component is selected and the canvas painted; the selection must be
        // cleared by the time painting ends.
        canvas.Control.Attributes.Selected = true;
        canvas.Host.Paint();

        Assert.False(canvas.Control.Attributes.Selected);
    }
}
