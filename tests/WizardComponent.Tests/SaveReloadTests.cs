/*
 * Writes a component's menu choices to an in-memory Grasshopper chunk and reads them into a new
 * instance. Also checks that reading a chunk without the keys leaves every default in place.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using WizardComponent;
using Xunit;

public class SaveReloadTests
{
    static T Reload<T>(T component) where T : GH_Component, new()
    {
        var chunk = new GH_LooseChunk("component");
        component.Write(chunk);
        var reloaded = new T();
        reloaded.Read(chunk);
        return reloaded;
    }

    [Fact]
    public void MenuChoicesAreWrittenAndReadBack()
    {
        var preview = new PreviewImage();
        TestHost.Menu(preview);
        foreach (var item in new[] { "Zoom 25%", "Original Size", "HiRes", "Info", "Pin" }) TestHost.Click(preview, item);
        var cluster = new ClusterPointsComponent();
        TestHost.Click(cluster, "Mean Shift");

        var previewBack = Reload(preview);
        var clusterBack = Reload(cluster);

        // Tuple order is zoom, enabled, quality, msgEnabled, lockunlock. The clicks set zoom to 25
        // and flipped all four flags from their defaults, which are (100, false, false, true,
        // false) as the next test shows.
        Assert.Equal((25, true, true, false, true), (previewBack.zoom, previewBack.enabled, previewBack.quality, previewBack.msgEnabled, previewBack.lockunlock));
        // After Mean Shift, only shiftEnabled is set.
        Assert.Equal((false, false, true), (clusterBack.kmeansEnabled, clusterBack.miniEnabled, clusterBack.shiftEnabled));
    }

    [Fact]
    public void AChunkWithoutTheKeysKeepsTheDefaults()
    {
        var chunk = new GH_LooseChunk("empty");
        var preview = new PreviewImage();
        preview.Read(chunk);
        var names = new CompNamesComponent();
        names.Read(chunk);

        Assert.Equal((100, false, false, true, false), (preview.zoom, preview.enabled, preview.quality, preview.msgEnabled, preview.lockunlock));
        Assert.Equal((false, false), (names.enabled, names.outtype));
    }
}
