/*
 * Checks the point-clustering component by giving it points and a cluster count, solving the
 * document and comparing the output tree's branches as sorted text. K-means is the mode in use
 * when no menu item has been clicked. The Mean Shift menu item switches to a mode whose branch
 * count comes from the spread of the points, not from the count input.
 */
using System.Linq;
using Rhino.Geometry;
using WizardComponent;
using Xunit;

public class ClusterPointsTests
{
    /// <summary>
    /// Two tight triangles of three points each, ten units apart on both axes, so a split into two
    /// groups has only one sensible answer.
    /// </summary>
    static readonly Point3d[] TwoGroups =
    {
        new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0),
        new Point3d(10, 10, 0), new Point3d(11, 10, 0), new Point3d(10, 11, 0)
    };

    static string[][] Branches(ClusterPointsComponent component)
    {
        var data = component.Params.Output[0].VolatileData;
        // Points inside each branch are sorted as strings, and branches are then sorted by their
        // first entry, so the assertions depend on neither path numbering nor point order within a
        // cluster.
        return data.Paths.Select(p => data.Branch(p).Select(g => g.ToString()).OrderBy(s => s).ToArray()).OrderBy(b => b[0]).ToArray();
    }

    [Fact]
    public void KMeansGivesOneBranchPerCluster()
    {
        var host = new TestHost();
        var cluster = host.Place<ClusterPointsComponent>();
        cluster.Params.Input[0].SetPersistentData(TwoGroups.Cast<object>().ToArray());
        cluster.Params.Input[1].SetPersistentData(2);
        host.Solve();

        Assert.Equal("K-means", cluster.Message);
        Assert.Equal(new[] { new[] { "0,0,0", "0,1,0", "1,0,0" }, new[] { "10,10,0", "10,11,0", "11,10,0" } }, Branches(cluster));
    }

    [Fact]
    public void MeanShiftFromTheMenuCountsClustersFromTheData()
    {
        var host = new TestHost();
        var cluster = host.Place<ClusterPointsComponent>();
        cluster.Params.Input[0].SetPersistentData(TwoGroups.Concat(new[] { new Point3d(0, 20, 0), new Point3d(1, 20, 0) }).Cast<object>().ToArray());
        // The count is 5, yet three branches are expected: one for each of the three separated
        // groups in the data.
        cluster.Params.Input[1].SetPersistentData(5);
        host.Solve();

        TestHost.Click(cluster, "Mean Shift");

        Assert.Equal("Mean Shift", cluster.Message);
        Assert.Equal(new[] { new[] { "0,0,0", "0,1,0", "1,0,0" }, new[] { "0,20,0", "1,20,0" }, new[] { "10,10,0", "10,11,0", "11,10,0" } }, Branches(cluster));
    }

    [Fact]
    public void MoreClustersThanPointsGiveNoOutput()
    {
        var host = new TestHost();
        var cluster = host.Place<ClusterPointsComponent>();
        cluster.Params.Input[0].SetPersistentData(TwoGroups.Cast<object>().ToArray());
        // Seven clusters are asked for but there are only six points.
        cluster.Params.Input[1].SetPersistentData(7);
        host.Solve();

        Assert.Equal(0, cluster.Params.Output[0].VolatileData.DataCount);
    }
}
