/*
 * Tests the image preview component when it is fed either a bitmap from a curve-to-image component
 * or a file path. It passes the bitmap through unchanged and keeps a scaled preview sized by the
 * zoom and Original Size menu items. It shows a caption and a dark strip above its body, and can
 * send the image to the Rhino document as a picture frame or copy it to the clipboard.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rhino;
using Rhino.Geometry;
using WizardComponent;
using Xunit;

public class PreviewImageTests
{
    /// <summary>Image Preview wired from a Curve To Image that gives a 1000 x 600 Bitmap.</summary>
    static PreviewImage Wired(TestHost host)
    {
        var curves = host.Place<CurveToBitmapComponent>(20, 40);
        curves.Params.Input[0].SetPersistentData(new LineCurve(new Point3d(0, 230, 0), new Point3d(300, 40, 0)));
        curves.Params.Input[1].SetPersistentData(new Rectangle3d(Plane.WorldXY, 400, 240));
        // A 400 by 240 rectangle at scale 2.5 gives the 1000 by 600 bitmap.
        curves.Params.Input[4].SetPersistentData(2.5);
        var preview = host.Place<PreviewImage>(300, 60);
        preview.Params.Input[0].AddSource(curves.Params.Output[0]);
        host.Solve();
        return preview;
    }

    static string Caption(TestHost host, PreviewImage preview)
    {
        host.Paint();
        // The canvas is painted first, then the caption is read from the attributes' private
        // message field by reflection.
        return (string)typeof(AttributesCustom).GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(preview.Attributes);
    }

    static int DarkAbove(Bitmap canvas, PreviewImage preview)
    {
        var b = preview.Attributes.Bounds;
        int count = 0;
        for (int x = (int)b.Left; x < b.Right; x++)
            for (int y = (int)b.Top - 16; y < b.Top - 1; y++)
                if (canvas.GetPixel(x, y).GetBrightness() < 0.3) count++;
        return count;
    }

    [Fact]
    public void AWiredBitmapIsPreviewedAt250PixelsWideAndPassedOn()
    {
        var host = new TestHost();
        var preview = Wired(host);

        Assert.Equal(new Size(1000, 600), ((Bitmap)Assert.Single(TestHost.Output(preview))).Size);
        // 1000 by 600 scaled to 250 wide keeps the 5:3 ratio, giving 150 high at 100% zoom.
        Assert.Equal(new Size(250, 150), preview.preview.Size);
        Assert.Equal("250x150  100%", Caption(host, preview));
        // The body is 14 larger than the preview in each direction: 250 + 14 = 264 and 150 + 14 =
        // 164.
        Assert.Equal(new SizeF(264, 164), preview.Attributes.Bounds.Size);
    }

    [Fact]
    public void ZoomOriginalSizeAndInfoChangeThePreviewAndCaption()
    {
        var host = new TestHost();
        var preview = Wired(host);
        Assert.True(DarkAbove(host.Paint(), preview) > 0);

        TestHost.Click(preview, "Zoom 50%");
        // 50% of 250 by 150.
        Assert.Equal(new Size(125, 75), preview.preview.Size);
        Assert.Equal("125x75  50%", Caption(host, preview));
        var zoomItems = TestHost.Menu(preview).Items.OfType<ToolStripMenuItem>().Where(i => i.Text.StartsWith("Zoom"));
        // Only the chosen zoom item is checked.
        Assert.Equal(new[] { "Zoom 50%" }, zoomItems.Where(i => i.Checked).Select(i => i.Text));

        TestHost.Click(preview, "Original Size");
        // With zoom still at 50%, Original Size gives 500 by 300, which is half of the 1000 by 600
        // bitmap.
        Assert.Equal(new Size(500, 300), preview.preview.Size);

        TestHost.Click(preview, "Info");
        // Clicking Info turns the strip off.
        Assert.Equal(0, DarkAbove(host.Paint(), preview));
    }

    [Fact]
    public void APathLoadsItsImageAndABadPathGivesThePlaceholder()
    {
        var host = new TestHost();
        var preview = host.Place<PreviewImage>();
        host.Solve();
        // With no input, the preview is a 300 by 200 placeholder.
        Assert.Equal(new Size(300, 200), preview.preview.Size);

        string path = Path.Combine(Path.GetTempPath(), "preview-test.png");
        new Bitmap(40, 30).Save(path);
        preview.Params.Input[0].SetPersistentData(path);
        host.Solve();
        Assert.Equal(new Size(40, 30), ((Bitmap)Assert.Single(TestHost.Output(preview))).Size);

        preview.Params.Input[0].SetPersistentData(path + ".missing");
        host.Solve();
        Assert.Equal(new Size(300, 200), ((Bitmap)Assert.Single(TestHost.Output(preview))).Size);
        // A missing file falls back to the placeholder and raises no runtime message.
        Assert.Empty(preview.RuntimeMessages);
    }

    [Fact]
    public void SendToRhinoAddsAFrameOfThePreviewSize()
    {
        var host = new TestHost();
        // A fresh active document, whose object table records each added picture frame.
        RhinoDoc.ActiveDoc = new RhinoDoc();
        var frames = RhinoDoc.ActiveDoc.Objects.PictureFrames;
        var preview = Wired(host);
        TestHost.Click(preview, "Zoom 50%");

        TestHost.Click(preview, "Send to Rhino");
        // HiRes is toggled between the two sends. The first frame's file holds the 125 by 75
        // preview and the second the full 1000 by 600 bitmap, yet both frames take the preview's
        // size.
        TestHost.Click(preview, "HiRes");
        TestHost.Click(preview, "Send to Rhino");

        Assert.Equal(2, frames.Count);
        Assert.All(frames, f => Assert.Equal((125.0, 75.0), (f.Width, f.Height)));
        // The frame lies on the active viewport's construction plane, which is world XY unless
        // changed.
        Assert.Equal(Plane.WorldXY.ToString(), frames[0].Plane.ToString());
        // Each send writes its own image file.
        Assert.NotEqual(frames[0].FilePath, frames[1].FilePath);
        Assert.Equal(new Size(125, 75), new Bitmap(frames[0].FilePath).Size);
        Assert.Equal(new Size(1000, 600), new Bitmap(frames[1].FilePath).Size);
    }

    [Fact]
    public void CopyToClipboardPutsTheImageOnTheClipboard()
    {
        var host = new TestHost();
        var preview = Wired(host);
        Clipboard.Clear();

        TestHost.Click(preview, "Copy to Clipboard");

        Assert.True(Clipboard.ContainsImage());
    }
}
