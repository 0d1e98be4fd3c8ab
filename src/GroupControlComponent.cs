/*
 * Shows or hides, and disables or enables, the children of canvas groups picked by nickname, but
 * acts only when a Hide or Disable input changes value. SolveInstance compares each toggle with
 * the value it last acted on. On a change it schedules a callback that selects the matching
 * groups' children, clicks a fixed item in the document editor's menu bar, then clears the
 * selection. Scheduling goes through the document stored by AddedToDocument, so that call must
 * come first. A pin flag saved with the file makes AttributesCustomGorCompHere keep the component
 * deselected and draw a padlock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Attributes;
using Grasshopper.GUI.Gradient;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;
using Grasshopper.Getters;
using Grasshopper.Documentation;
using Grasshopper;

using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.Geometry.Collections;

using GH_IO;
using GH_IO.Serialization;

using System.Windows.Forms;
using System.Drawing;

namespace WizardComponent
{
  public class GroupControlComponent : GH_Component
  {
    /// <summary>
    /// Pin flag toggled from the context menu and saved under PinLockPosition; the attributes class
    /// reads it on each render.
    /// </summary>
    public bool lockunlock;
    private GH_Document doc;
    /// <summary>
    /// Last toggle values acted on. Both start false, matching the input defaults, so a first solve
    /// with both toggles false schedules nothing.
    /// </summary>
    private bool previousHide = false;
    private bool previousDisable = false;

    public GroupControlComponent()
      : base("Group Control", "GrpCtrl", "Disable/Enable & Hide/Show Children of list of Groups", "Display", "Wizard")
    { }

    public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
    {
      base.AppendAdditionalMenuItems(menu);

      Menu_AppendSeparator(menu);
      ToolStripMenuItem lockunlockImageMenuItem = Menu_AppendItem(menu, "Pin", LockUnlock, true, lockunlock);

    }

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Groups", "", "Groups Names", GH_ParamAccess.list);
      pManager.AddBooleanParameter("Hide", "", "Hide/Show Groups children", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Disable", "", "Disable/Enable Groups children", GH_ParamAccess.item, false);
      pManager[0].Optional = true;
      pManager[0].MutableNickName = false;
    }

    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { }


    protected override void SolveInstance(IGH_DataAccess DA)
    {
      var groupNames = new List<string>();
      var inputNames = new List<string>();
      var hide = false;
      var disable = false;

      // An empty or unconnected Groups list ends the solve before any toggle is compared, so a
      // toggle change made then is picked up only on a later solve.
      if (!DA.GetDataList(0, inputNames))
        return;
      if (inputNames.Count == 0)
        return;
      if (!DA.GetData(1, ref hide))
        return;
      if (!DA.GetData(2, ref disable))
        return;

      // Handle Collections
      if (inputNames.Count == 1 && inputNames[0].Contains('\n'))
      {
        // A single text item holding line breaks, as from a multiline panel, becomes one name per
        // line; "A\r\nB" gives A and B because the empty entry between \r and \n is dropped.
        groupNames = inputNames[0].Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).ToList();
      }
      else
      {
        groupNames = inputNames;
      }


      // Only a transition acts. Example: Hide going from false to true schedules HideGroups(names,
      // false), which ends in RunMenu(4, 12); previousHide is updated now, before the callback
      // runs.
      if (hide != previousHide)
      {
        // The callback runs 10 ms later, outside this solve, with groupNames captured by the
        // closure.
        doc.ScheduleSolution(10, d => HideGroups(groupNames, !hide));
        previousHide = hide;
      }

      if (disable != previousDisable)
      {
        doc.ScheduleSolution(10, d => LockGroups(groupNames, !disable));
        previousDisable = disable;
      }
    }

    public override void AddedToDocument(GH_Document document)
    {
      base.AddedToDocument(document);
      this.doc = document;
    }

    public void LockUnlock(object sender, EventArgs e) { lockunlock = !lockunlock; ExpireSolution(true); }

    public override bool IconCapableUI { get { return false; } }
    public override Guid ComponentGuid => new Guid("94FA049D-44F1-45BE-AC4A-BB036C6556F9");
    public override GH_Exposure Exposure => GH_Exposure.quinary;
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.grp; } }

    public override void CreateAttributes()
    {
      m_attributes = new AttributesCustomGorCompHere(this);
    }

    // Commands 
    void HideGroups(List<string> names, bool hide)
    {
      // The children must be selected when the menu item is clicked, and the selection is cleared
      // afterwards.
      SelectObjsGroup(names);
      PreviewOnoff(hide);
      UnSelectObjs();
    }
    void LockGroups(List<string> names, bool disable)
    {
      SelectObjsGroup(names);
      DisableOnOff(disable);
      UnSelectObjs();
    }

    void SelectObjsGroup(List<string> names)
    {
      // Works on the active canvas's document, not the stored doc field.
      GH_Document doc = Instances.ActiveCanvas.Document;
      if (doc != null)
      {
        IEnumerable<IGH_DocumentObject> allignition = doc.Objects;
        // Objects are deselected as the loop passes them, so after a full pass only children of
        // matching groups stay selected; a null entry ends the loop at once.
        foreach (IGH_DocumentObject i in allignition)
        {
          if (i == null) return;
          i.Attributes.Selected = false;

          // Exact type test, so a class derived from GH_Group is not matched. Nicknames compare
          // with ==, so matching is case-sensitive, and duplicate names just reselect the same
          // children.
          if (i.GetType() == typeof(GH_Group))
          {
            GH_Group myGroup = (GH_Group)i;
            foreach (var name in names)
            {
              if (myGroup.NickName == name)
              {
                foreach (IGH_DocumentObject obj in myGroup.Objects())
                {
                  obj.Attributes.Selected = true;
                }
              }
            }
          }
        }
      }
    }

    void UnSelectObjs()
    {
      GH_Document doc = Instances.ActiveCanvas.Document;
      if (doc != null)
      {
        IEnumerable<IGH_DocumentObject> allignition = doc.Objects;
        // Clears the selection on each non-null object, then refreshes the canvas so the change is
        // drawn.
        foreach (IGH_DocumentObject obj in allignition)
        {
          if (obj == null)
            continue;
          obj.Attributes.Selected = false;
        }
      }
      Instances.ActiveCanvas.Refresh();
    }


    void PreviewOnoff(bool state)
    {
      // Nothing happens while solutions are globally disabled.
      if (GH_Document.EnableSolutions)
      {
        // Try run the menu command
        if (state)
          RunMenu(4, 11);
        else
          RunMenu(4, 12);
      }
    }

    void DisableOnOff(bool state)
    {
      if (GH_Document.EnableSolutions)
      {
        // Try run the menu command
        if (state)
          RunMenu(4, 15);
        else
          RunMenu(4, 16);
      }
    }

    /// <summary>
    /// Takes the fifth control of the document editor as the menu bar, then the item at index mnu
    /// and its drop-down entry at index id. The entry is clicked only if each step has the expected
    /// type and the entry is enabled; these positions are fixed.
    /// </summary>
    void RunMenu(int mnu, int id)
    {
      // Identify the GH_DocumentEditor's Controls
      GH_DocumentEditor editor = Instances.DocumentEditor;
      if (editor.Controls[4] is MenuStrip sz)
      {
        // Identify the menu selected
        if (sz.Items[mnu] is ToolStripMenuItem mn)
        {
          // Drill down.
          if (mn.DropDownItems[id] is ToolStripMenuItem itm)
          {
            // If it exists, and is Enabled, then click it!
            if (itm.Enabled)
            {
              itm.PerformClick();
            }
          }
        }
      }
    }


    public override bool Read(GH_IO.Serialization.GH_IReader reader)
    {
      // Files without the key keep the current pin value.
      if (reader.ItemExists("PinLockPosition")) lockunlock = reader.GetBoolean("PinLockPosition");
      return base.Read(reader);
    }

    public override bool Write(GH_IO.Serialization.GH_IWriter writer)
    {
      writer.SetBoolean("PinLockPosition", lockunlock);
      return base.Write(writer);
    }
  }

  /// <summary>
  /// The plug-in's colours, plus the pin: a pinned component is deselected on every draw, so it
  /// cannot be dragged, and shows the padlock at its top-left corner.
  /// </summary>
  public class AttributesCustomGorCompHere : AttributesCustomGorComp
  {
    public AttributesCustomGorCompHere(GH_Component owner) : base(owner) { }

    protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
    {
      var cmp = Owner as GroupControlComponent;
      // Cleared before base.Render so the frame is drawn unselected.
      if (cmp.lockunlock)
        Selected = false;
      base.Render(canvas, graphics, channel);
      // Drawn only on the Objects channel: a 14 by 14 padlock whose top sits 16 px above the
      // component's top-left corner.
      if (channel == GH_CanvasChannel.Objects && cmp.lockunlock)
        graphics.DrawImage(Properties.Resources.padlock, new Rectangle((int)Bounds.Left, (int)Bounds.Top - 16, 14, 14));
    }
  }
}
