/*
 * Runs the hide-and-disable component, whose inputs are a group name, a hide flag and a disable
 * flag. Only members of the named group must change, selection must be cleared, and painting must
 * outline a hidden group. Each Set call fills the inputs in order and then solves.
 */
using System.Drawing;
using System.Linq;
using WizardComponent;
using Xunit;

public class HideDisableGroupTests
{
    class Canvas
    {
        public TestHost Host = new TestHost();
        public GroupsNamesComp A1, Outside;
        public Grasshopper.Kernel.Special.GH_Group A;
        public HideDisableGroupComponent Component;

        public Canvas()
        {
            A1 = Host.Place<GroupsNamesComp>(40, 60);
            Outside = Host.Place<GroupsNamesComp>(300, 60);
            A = Host.Group("A", A1);
            Host.Group("B", Outside);
            Component = Host.Place<HideDisableGroupComponent>(300, 300);
        }

        public void Set(params object[] inputs)
        {
            for (int i = 0; i < inputs.Length; i++) Component.Params.Input[i].SetPersistentData(inputs[i]);
            Host.Solve();
        }
    }

    [Fact]
    public void HideAndDisableSetTheFlagsOfTheNamedGroupOnly()
    {
        var canvas = new Canvas();
        // Selecting a component outside the group first checks that applying the flags clears
        // selection across the whole document.
        canvas.Outside.Attributes.Selected = true;

        canvas.Set("A", true, true);
        Assert.True(canvas.A1.Hidden && canvas.A1.Locked);
        // A locked member gives no output. Once enabled again, it outputs the two group names in
        // its document, A and B.
        Assert.Equal(0, canvas.A1.Params.Output[0].VolatileData.DataCount);
        Assert.False(canvas.Outside.Hidden || canvas.Outside.Locked);
        Assert.DoesNotContain(canvas.Host.Doc.Objects, o => o.Attributes.Selected);

        canvas.Set("A", false, false);
        Assert.False(canvas.A1.Hidden || canvas.A1.Locked);
        Assert.Equal(2, canvas.A1.Params.Output[0].VolatileData.DataCount);
    }

    [Fact]
    public void NoGroupNamesChangeNothingAndStopTheOverlay()
    {
        var canvas = new Canvas();
        canvas.Set("A", true, false);
        // Empty data on the names input: with no names, the disable flag changes nothing, and the
        // component's isright field is expected to turn false.
        canvas.Component.Params.Input[0].SetPersistentData();
        canvas.Component.Params.Input[2].SetPersistentData(true);
        canvas.Host.Solve();

        Assert.False(canvas.A1.Locked);
        Assert.False(canvas.Component.isright);
    }

    [Fact]
    public void TheCanvasOutlinesAHiddenGroup()
    {
        var canvas = new Canvas();
        canvas.Set("A", true, false);
        var image = canvas.Host.Paint();
        var bounds = canvas.A.Attributes.Bounds;

        // Reads the pixels along the group's top edge. Gray must appear there, but must not fill
        // the whole row.
        var edge = Enumerable.Range((int)bounds.Left, (int)bounds.Width).Select(x => image.GetPixel(x, (int)bounds.Top)).ToList();
        Assert.Contains(edge, c => c.ToArgb() == Color.Gray.ToArgb());
        Assert.Contains(edge, c => c.ToArgb() != Color.Gray.ToArgb());
    }
}
