// The host's part, as Grasshopper does it: load the plug-in, place its components on a canvas,
// feed and wire them, solve, click their menus and paint the canvas into canvas.png.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Rhino;
using Rhino.Geometry;
using WizardComponent;

static class Program
{
    [STAThread]
    static void Main()
    {
        var editor = new GH_DocumentEditor();
        var doc = new GH_Document();
        editor.Canvas.Document = doc;
        RhinoDoc.ActiveDoc = new RhinoDoc();

        var components = typeof(ClusterPointsComponent).Assembly.GetTypes()
            .Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => (GH_Component)Activator.CreateInstance(t))
            .ToDictionary(c => c.GetType().Name);
        foreach (var c in components.Values)
            Console.WriteLine($"{c.Name} ({c.NickName}): {c.Category} > {c.SubCategory}, {c.Exposure}, icon {c.Icon_24x24.Width}x{c.Icon_24x24.Height}");

        var cluster = components["ClusterPointsComponent"];
        var curves = components["CurveToBitmapComponent"];
        var preview = components["PreviewImage"];
        var names = components["GroupsNamesComp"];
        var control = components["GroupControlComponent"];
        var hideDisable = components["HideDisableGroupComponent"];
        var labels = components["CompNamesComponent"];
        var places = new[] { (cluster, 40, 60), (curves, 40, 200), (preview, 320, 60), (names, 40, 460), (control, 320, 420), (hideDisable, 320, 540), (labels, 620, 480) };
        foreach (var (component, x, y) in places)
        {
            component.Attributes.Pivot = new PointF(x, y);
            doc.AddObject(component);
        }
        var groupA = new GH_Group { NickName = "A" };
        groupA.AddObject(cluster);
        groupA.AddObject(curves);
        var groupB = new GH_Group { NickName = "B" };
        groupB.AddObject(preview);
        doc.AddObject(groupA);
        doc.AddObject(groupB);

        cluster.Params.Input[0].SetPersistentData(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0), new Point3d(10, 10, 0), new Point3d(11, 10, 0), new Point3d(10, 11, 0));
        cluster.Params.Input[1].SetPersistentData(2);
        curves.Params.Input[0].SetPersistentData(new LineCurve(new Point3d(20, 80, 0), new Point3d(180, 20, 0)),
            new PolylineCurve(new[] { new Point3d(40, 40, 0), new Point3d(100, 90, 0), new Point3d(160, 40, 0), new Point3d(40, 40, 0) }));
        curves.Params.Input[1].SetPersistentData(new Rectangle3d(Plane.WorldXY, 200, 100));
        curves.Params.Input[2].SetPersistentData(Color.Red);
        curves.Params.Input[4].SetPersistentData(2.5);
        curves.Params.Input[5].SetPersistentData(3.0);
        preview.Params.Input[0].AddSource(curves.Params.Output[0]);
        control.Params.Input[0].AddSource(names.Params.Output[0]);
        hideDisable.Params.Input[0].AddSource(names.Params.Output[0]);
        hideDisable.Params.Input[1].SetPersistentData(true);

        doc.NewSolution(false);
        Click(labels, "Names");
        Click(labels, "Output Type");

        foreach (var (component, _, _) in places)
        {
            Console.WriteLine($"{component.NickName}: message \"{component.Message}\"{(component.Hidden ? ", hidden" : "")}");
            foreach (var output in component.Params.Output)
                foreach (var path in output.VolatileData.Paths)
                    Console.WriteLine($"  {output.Name} {path}: {string.Join(" | ", output.VolatileData.Branch(path).Select(Describe))}");
        }

        using (var bitmap = editor.Canvas.PaintToBitmap())
            bitmap.Save("canvas.png");
        Console.WriteLine("canvas.png written");
    }

    static string Describe(Grasshopper.Kernel.Types.IGH_Goo goo)
    {
        return goo.ScriptVariable() is Image image ? $"Bitmap {image.Width}x{image.Height}" : goo.ToString();
    }

    /// <summary>Opens the component's menu and clicks the item with that text.</summary>
    static void Click(GH_Component component, string text)
    {
        var menu = new ContextMenuStrip();
        component.AppendAdditionalMenuItems(menu);
        menu.Items.OfType<ToolStripMenuItem>().First(item => item.Text == text).PerformClick();
    }
}
