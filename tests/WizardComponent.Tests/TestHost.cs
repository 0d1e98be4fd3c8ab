/*
 * Gives tests a Grasshopper document shown in an editor's canvas. It offers helpers to place
 * components and groups, solve, paint the active canvas to a bitmap, click context-menu items by
 * their text and read output values. Pixel checks depend on the places passed to Place.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Xunit;

// The host's Instances are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Does the host's part for the tests: an editor with its canvas and a document.</summary>
class TestHost
{
    public GH_Document Doc { get; } = new GH_Document();
    public GH_DocumentEditor Editor { get; } = new GH_DocumentEditor();

    public TestHost()
    {
        // Paint draws Instances.ActiveCanvas rather than this editor's canvas directly, so tests
        // lean on that shared state.
        Editor.Canvas.Document = Doc;
    }

    public T Place<T>(float x = 20, float y = 40) where T : GH_Component, new()
    {
        var component = new T();
        // The pivot is set before the component is added, putting it at a known canvas point for
        // pixel checks.
        component.Attributes.Pivot = new PointF(x, y);
        Doc.AddObject(component);
        return component;
    }

    public GH_Group Group(string nickname, params IGH_DocumentObject[] members)
    {
        var group = new GH_Group { NickName = nickname };
        // Members are added before the group joins the document; a group with no members is
        // allowed.
        foreach (var member in members) group.AddObject(member);
        Doc.AddObject(group);
        return group;
    }

    public void Solve() => Doc.NewSolution(false);

    public Bitmap Paint() => Instances.ActiveCanvas.PaintToBitmap();

    public static ContextMenuStrip Menu(GH_Component component)
    {
        var menu = new ContextMenuStrip();
        // Each call builds a fresh menu, so items show the component's current choices and check
        // marks.
        component.AppendAdditionalMenuItems(menu);
        return menu;
    }

    public static void Click(GH_Component component, string text)
    {
        // Single throws if no item, or more than one item, has the text, so a misspelt label fails
        // the test.
        Menu(component).Items.OfType<ToolStripMenuItem>().Single(item => item.Text == text).PerformClick();
    }

    public static List<object> Output(GH_Component component, int index = 0)
    {
        // Flattens all branches and unwraps each goo to its plain value, such as a Bitmap or a
        // string.
        return component.Params.Output[index].VolatileData.AllData().Select(goo => goo.ScriptVariable()).ToList();
    }
}
