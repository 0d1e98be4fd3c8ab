/*
 * Checks that the group-names component lists group nicknames in the order the groups were added,
 * keeping duplicates. It refreshes only on a left double-click, reads its own document rather than
 * the one shown, and fills its body with a colour other than the standard palette fill.
 */
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using WizardComponent;
using Xunit;

public class GroupsNamesTests
{
    [Fact]
    public void ListsTheGroupsInCanvasOrderAndRefreshesOnALeftDoubleClick()
    {
        var host = new TestHost();
        var names = host.Place<GroupsNamesComp>();
        host.Group("A");
        host.Group("B");
        host.Group("A");
        host.Solve();
        Assert.Equal(new object[] { "A", "B", "A" }, TestHost.Output(names));

        // A group added after solving does not appear in the output until the component is
        // refreshed.
        host.Group("C");
        var right = names.Attributes.RespondToMouseDoubleClick(host.Editor.Canvas, new GH_CanvasMouseEvent(MouseButtons.Right));
        Assert.Equal(GH_ObjectResponse.Ignore, right);
        Assert.Equal(new object[] { "A", "B", "A" }, TestHost.Output(names));

        var left = names.Attributes.RespondToMouseDoubleClick(host.Editor.Canvas, new GH_CanvasMouseEvent(MouseButtons.Left));
        Assert.Equal(GH_ObjectResponse.Handled, left);
        Assert.Equal(new object[] { "A", "B", "A", "C" }, TestHost.Output(names));
    }

    [Fact]
    public void ListsTheGroupsOfItsOwnDocumentWhileAnotherIsShown()
    {
        var host = new TestHost();
        host.Group("Shown");
        // This document is never attached to the editor's canvas, so the component has to read
        // groups from the document that holds it.
        var own = new GH_Document();
        var names = new GroupsNamesComp();
        own.AddObject(names);
        own.AddObject(new GH_Group { NickName = "Own" });
        own.NewSolution(false);
        Assert.Equal(new object[] { "Own" }, TestHost.Output(names));
    }

    [Fact]
    public void ItsBodyIsDrawnInItsOwnPalette()
    {
        var host = new TestHost();
        var names = host.Place<GroupsNamesComp>();
        var canvas = host.Paint();
        var body = names.Attributes.Bounds;
        // Samples inside the body, 16 pixels from the left and 10 down, away from the outline.
        var pixel = canvas.GetPixel((int)body.Left + 16, (int)body.Top + 10);
        Assert.NotEqual(GH_Skin.palette_normal_standard.Fill.ToArgb(), pixel.ToArgb());
    }
}
