/*
 * Paints the canvas to a bitmap and reads pixels to check what the names component draws. With
 * Names on, it puts labels in the picked colour above components. With Output Type on, it puts
 * marks beside output grips: blue for one branch, red for several, and none for empty output.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.GUI.Base;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Rhino.Geometry;
using WizardComponent;
using Xunit;

public class CompNamesTests
{
    /// <summary>Pixels tinted by pure blue in the strip where a label sits above the component.</summary>
    static int BlueAbove(Bitmap canvas, GH_Component component)
    {
        var bounds = component.Attributes.Bounds;
        int count = 0;
        // Scans the band from 24 to 4 pixels above the component's top edge, across its full
        // width.
        for (int x = (int)bounds.Left; x < bounds.Right; x++)
            for (int y = (int)bounds.Top - 24; y < bounds.Top - 4; y++)
            {
                var c = canvas.GetPixel(x, y);
                // A pixel counts as blue when its blue channel beats both red and green by more
                // than 60, which still catches the softened edges of drawn text.
                if (c.B > c.R + 60 && c.B > c.G + 60) count++;
            }
        return count;
    }

    static Color BesideOutput(Bitmap canvas, GH_Component component)
    {
        var grip = component.Params.Output[0].Attributes;
        // Samples the pixel 3 pixels left of the output grip's left edge, at the grip's vertical
        // centre.
        return canvas.GetPixel((int)(grip.Pivot.X - grip.Bounds.Width / 2 - 3), (int)grip.Pivot.Y);
    }

    [Fact]
    public void NamesMenuLabelsComponentsInThePickedColour()
    {
        var host = new TestHost();
        var cluster = host.Place<ClusterPointsComponent>(20, 60);
        var preview = host.Place<PreviewImage>(300, 60);
        var names = host.Place<CompNamesComponent>(20, 300);
        host.Solve();
        var picker = (GH_ColourPicker)TestHost.Menu(names).Items.OfType<ToolStripControlHost>().Single().Control;
        picker.Colour = Color.Blue;
        // Kept so the test can check that drawing labels leaves the same standard palette instance
        // in place.
        var skin = GH_Skin.palette_normal_standard;

        TestHost.Click(names, "Names");
        var labelled = host.Paint();
        // The cluster component gets a blue label, but the preview component gets none.
        Assert.True(BlueAbove(labelled, cluster) > 50);
        Assert.Equal(0, BlueAbove(labelled, preview));
        Assert.Same(skin, GH_Skin.palette_normal_standard);

        // A second click turns the labels off again.
        TestHost.Click(names, "Names");
        Assert.Equal(0, BlueAbove(host.Paint(), cluster));
    }

    [Fact]
    public void OutputTypeMarksOneBranchBlueAndSeveralRed()
    {
        var host = new TestHost();
        var cluster = host.Place<ClusterPointsComponent>(20, 60);
        // Three points and no count input. The test expects this to give several output branches,
        // marked red.
        cluster.Params.Input[0].SetPersistentData(new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(20, 0, 0));
        var groups = host.Place<GroupsNamesComp>(20, 200);
        // Has no curves, so its output is empty and must be neither red nor blue.
        var empty = host.Place<CurveToBitmapComponent>(300, 60);
        // One group with no members, so the group-names component outputs a single name, marked
        // blue.
        host.Group("G");
        var names = host.Place<CompNamesComponent>(300, 300);
        host.Solve();

        TestHost.Click(names, "Output Type");
        var canvas = host.Paint();

        Assert.Equal(Color.Red.ToArgb(), BesideOutput(canvas, cluster).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), BesideOutput(canvas, groups).ToArgb());
        Assert.NotEqual(Color.Red.ToArgb(), BesideOutput(canvas, empty).ToArgb());
        Assert.NotEqual(Color.Blue.ToArgb(), BesideOutput(canvas, empty).ToArgb());
    }
}
