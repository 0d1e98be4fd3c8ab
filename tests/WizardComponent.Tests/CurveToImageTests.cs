using System.Drawing;
using Rhino.Geometry;
using WizardComponent;
using Xunit;

public class CurveToImageTests
{
    static CurveToBitmapComponent Place(TestHost host, double scale, params object[] curves)
    {
        var component = host.Place<CurveToBitmapComponent>();
        component.Params.Input[0].SetPersistentData(curves);
        component.Params.Input[1].SetPersistentData(new Rectangle3d(Plane.WorldXY, 200, 100));
        component.Params.Input[2].SetPersistentData(Color.Red);
        component.Params.Input[4].SetPersistentData(scale);
        component.Params.Input[5].SetPersistentData(3.0);
        host.Solve();
        return component;
    }

    [Fact]
    public void CurvesAreDrawnMirroredAndScaledIntoTheImage()
    {
        var host = new TestHost();
        var line = new LineCurve(new Point3d(20, -20, 0), new Point3d(180, -80, 0));
        var component = Place(host, 2.5, line, new PolylineCurve(new[] { new Point3d(40, -60, 0), new Point3d(100, -10, 0), new Point3d(40, -60, 0) }));

        var image = (Bitmap)Assert.Single(TestHost.Output(component));
        Assert.Equal(new Size(500, 250), image.Size);
        Assert.Equal("500x250", component.Message);
        Assert.Equal(Color.Red.ToArgb(), image.GetPixel(250, 125).ToArgb());
        Assert.Equal(Color.White.ToArgb(), image.GetPixel(250, 200).ToArgb());
        Assert.Equal(20, line.ToPolyline(0, 0, 0, 0).ToPolyline()[0].X);
    }

    [Fact]
    public void ScaleBelowOneCountsAsOneAndNoCurvesGiveNoImage()
    {
        var host = new TestHost();
        var small = Place(host, 0.5, new LineCurve(new Point3d(20, -20, 0), new Point3d(180, -80, 0)));
        Assert.Equal(new Size(200, 100), ((Bitmap)Assert.Single(TestHost.Output(small))).Size);

        var empty = Place(host, 2.5);
        Assert.Empty(TestHost.Output(empty));
        Assert.Equal("", empty.Message);
    }
}
