using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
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

        host.Group("C");
        var right = names.Attributes.RespondToMouseDoubleClick(host.Editor.Canvas, new GH_CanvasMouseEvent(MouseButtons.Right));
        Assert.Equal(GH_ObjectResponse.Ignore, right);
        Assert.Equal(new object[] { "A", "B", "A" }, TestHost.Output(names));

        var left = names.Attributes.RespondToMouseDoubleClick(host.Editor.Canvas, new GH_CanvasMouseEvent(MouseButtons.Left));
        Assert.Equal(GH_ObjectResponse.Handled, left);
        Assert.Equal(new object[] { "A", "B", "A", "C" }, TestHost.Output(names));
    }
}
