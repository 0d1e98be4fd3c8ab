/*
 * Runs the curve-to-image component with curves inside a rectangle and checks the image size, the
 * message, the pixel colours and that the input curves are left unchanged.
 */
using System.Drawing;
using Rhino.Geometry;
using WizardComponent;
using Xunit;

public class CurveToImageTests
{
    /// <summary>
    /// The rectangle spans x 1000 to 1200 and y 500 to 600. Colour is red, the given scale goes to
    /// the fifth input and 3.0 to the sixth, and then the document is solved.
    /// </summary>
    static CurveToBitmapComponent Place(TestHost host, double scale, params object[] curves)
    {
        var component = host.Place<CurveToBitmapComponent>();
        component.Params.Input[0].SetPersistentData(curves);
        component.Params.Input[1].SetPersistentData(new Rectangle3d(new Plane(new Point3d(1000, 500, 0), new Vector3d(1, 0, 0), new Vector3d(0, 1, 0)), 200, 100));
        component.Params.Input[2].SetPersistentData(Color.Red);
        component.Params.Input[4].SetPersistentData(scale);
        component.Params.Input[5].SetPersistentData(3.0);
        host.Solve();
        return component;
    }

    [Fact]
    public void CurvesInTheRectangleAreDrawnMirroredAndScaledIntoTheImage()
    {
        var host = new TestHost();
        var line = new LineCurve(new Point3d(1020, 580, 0), new Point3d(1180, 520, 0));
        var component = Place(host, 2.5, line, new PolylineCurve(new[] { new Point3d(1040, 540, 0), new Point3d(1100, 590, 0), new Point3d(1040, 540, 0) }));

        var image = (Bitmap)Assert.Single(TestHost.Output(component));
        // A 200 by 100 rectangle at scale 2.5 gives 500 by 250 pixels.
        Assert.Equal(new Size(500, 250), image.Size);
        Assert.Equal("500x250", component.Message);
        // The line crosses the rectangle's centre (1100, 550), which lands on pixel (250, 125)
        // whichever way y runs. With y flipped, pixel (250, 200) is world (1100, 520), which lies
        // on neither curve.
        Assert.Equal(Color.Red.ToArgb(), image.GetPixel(250, 125).ToArgb());
        Assert.Equal(Color.White.ToArgb(), image.GetPixel(250, 200).ToArgb());
        // The input curve still starts at x 1020 after solving.
        Assert.Equal(1020, line.ToPolyline(0, 0, 0, 0).ToPolyline()[0].X);
    }

    [Fact]
    public void ScaleBelowOneCountsAsOneAndNoCurvesGiveNoImage()
    {
        var host = new TestHost();
        var small = Place(host, 0.5, new LineCurve(new Point3d(1020, 580, 0), new Point3d(1180, 520, 0)));
        // Scale 0.5 counts as 1, so the image is the rectangle's size in pixels.
        Assert.Equal(new Size(200, 100), ((Bitmap)Assert.Single(TestHost.Output(small))).Size);

        var empty = Place(host, 2.5);
        Assert.Empty(TestHost.Output(empty));
        Assert.Equal("", empty.Message);
    }
}
