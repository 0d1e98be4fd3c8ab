/*
 * Hides and disables every object inside the canvas groups whose nicknames match the text inputs,
 * and draws a marker over those groups. SolveInstance stores the names and the two inverted flags
 * in public fields, then schedules a callback. The callback selects each member of the matching
 * groups and uses the document's selection-based flag setters to apply the flags.
 * HiDisGroupAttributes reads the same fields when it paints. It draws this component in its own
 * colours and marks the target groups with a dashed outline (Hide) and a diagonal hatch (Disable).
 */
using Grasshopper;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Special;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace WizardComponent
{
    /// <summary>
    /// Has no outputs; all of its effect comes from changing document objects through the scheduled
    /// callback.
    /// </summary>
    public class HideDisableGroupComponent : GH_Component
    {
        /// <summary>
        /// True only after a solve that received at least one name. The attributes draw group
        /// markers only while it is true, and only then is _names set.
        /// </summary>
        public bool isright;
        /// <summary>
        /// Holds the negation of the Hide input, in the form SetPreviewFlags expects: Hide = true
        /// stores false, which turns preview off.
        /// </summary>
        public bool _hide;
        public bool _disable;

        /// <summary>
        /// Stays null until the first solve with a non-empty list. The attributes read it only when
        /// isright is true.
        /// </summary>
        public List<string> _names;
        public HideDisableGroupComponent()
          : base("Hide Disable Group", "HideDisableGrp",
              "Hide, Disable a list of groups",
              "Display", "Wizard")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Groups", "", "Groups Names", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Hide", "", "", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Disable", "", "", GH_ParamAccess.item, false);

            // With no names connected, the component adds no error. SolveInstance just returns,
            // and flags set by an earlier run stay as they are.
            pManager[0].Optional = true;
            pManager[0].MutableNickName = false;

        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<string> names = new List<string> { };
            bool hide = false;
            bool disable = false; 

            // An empty or missing list clears isright and returns before any flags are read, so
            // nothing is scheduled and no markers are drawn.
            if (!DA.GetDataList(0, names) || names.Count == 0)
            {
                isright = false;
                return;
            }

            DA.GetData(1, ref hide);
            DA.GetData(2, ref disable);
            isright = true;
            // Inverted because the document setters take the wanted state. For example, Disable =
            // true gives _disable = false, so SetEnabledFlags(false) disables the group members.
            _hide = !hide;
            _disable = !disable;
            _names = names;
            GH_Document doc = OnPingDocument();
            // Document objects are changed in a callback that runs before the next solution, 5 ms
            // later, not inside this solve. The callback reads the fields as they are when it
            // runs.
            doc.ScheduleSolution(5, Callback);
        }

        private void Callback(GH_Document doc)
        {
            DisableHideGrpsNames(_names, _disable, _hide);
        }

        /// <summary>
        /// Works through the canvas selection. It clears every selection, selects the members of
        /// each matching group, applies both flags to that selection, then clears it again.
        /// </summary>
        private void DisableHideGrpsNames(List<string> names, bool disable, bool hide)
        {
            GH_Document doc = OnPingDocument();
            // Clearing first means only group members carry the new flags, not objects the user
            // had selected. The user's selection is not kept afterwards.
            UnselectAll(doc.Objects);
            foreach (IGH_DocumentObject obj in doc.Objects)
            {
                // Only objects whose exact type is GH_Group are checked, so subclasses of GH_Group
                // are skipped.
                if (obj == null) { continue; }
                else if (obj.GetType() == typeof(GH_Group))
                {
                    var group = (GH_Group)obj;
                    foreach (string name in names)
                    {
                        // Uses exact, case-sensitive string equality. A name listed twice selects
                        // the same members again, with no further effect.
                        if (group.NickName == name)
                        {
                            var objs_in_grp = group.Objects();
                            foreach(var obj2 in objs_in_grp)
                            {
                                obj2.Attributes.Selected = true;
                            }
                        }
                    }
                }
            }
            // Both setters act on the currently selected objects, which is why this step has to
            // follow the selection loop above.
            doc.SetEnabledFlags(disable);
            doc.SetPreviewFlags(hide);
            // Clears the selection made above, so the canvas is left with nothing selected.
            UnselectAll(doc.Objects);
        }

        private void UnselectAll(IList<IGH_DocumentObject> objects)
        {
            foreach(IGH_DocumentObject object2 in objects)
            {
                object2.Attributes.Selected = false;
            }
        }

        public override bool IconCapableUI => false;
        /// <summary>
        /// Saved definitions refer to the component by this id, so changing it breaks files that
        /// already contain it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("0D296CC1-E942-4527-A722-E7FAACFFDBB2");
        /// <summary>
        /// Places the component in the fifth section of the Wizard panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override Bitmap Icon => WizardComponent.Properties.Resources.dishid;

        public override void CreateAttributes()
        {
            m_attributes = new HiDisGroupAttributes(this);
        }
    }

    public class HiDisGroupAttributes : GH_ComponentAttributes
    {
        private readonly HideDisableGroupComponent comp;
        public HiDisGroupAttributes(GH_Component owner) : base(owner)
        {
            // The owner must be a HideDisableGroupComponent. Otherwise comp is null, and Layout
            // and Render throw on first use.
            comp = owner as HideDisableGroupComponent;
        }

        protected override void Layout()
        {
            base.Layout();
            // Reset on every layout, so the nickname cannot be edited from the canvas.
            comp.MutableNickName = false;
        }
        /// <summary>
        /// Paints this component with temporary palettes and overlays the target groups in the wire
        /// or default channel.
        /// </summary>
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            GH_PaletteStyle temp_pallete_normal_standard = null;
            GH_PaletteStyle temp_pallete_normal_selected = null;
            GH_PaletteStyle temp_pallete_hidden_standard = null;
            GH_PaletteStyle temp_pallete_hidden_selected = null;
            GH_PaletteStyle temp_pallete_locked_standard = null;
            GH_PaletteStyle temp_pallete_locked_selected = null;
            GH_PaletteStyle temp_pallete_GH_palette_error_standard = null;
            GH_PaletteStyle temp_pallete_GH_palette_error_selected = null;
            GH_PaletteStyle temp_pallete_GH_palette_warning_standard = null;
            GH_PaletteStyle temp_pallete_GH_palette_warning_selected = null;

            // Swapping happens only for the Objects channel, which draws the component body. The
            // same condition guards the restore below, so the swap and the restore always run as
            // a pair.
            if (channel == GH_CanvasChannel.Objects)
            {
                temp_pallete_normal_standard = GH_Skin.palette_normal_standard;
                temp_pallete_normal_selected = GH_Skin.palette_normal_selected;
                temp_pallete_hidden_standard = GH_Skin.palette_hidden_standard;
                temp_pallete_hidden_selected = GH_Skin.palette_hidden_selected;
                temp_pallete_locked_standard = GH_Skin.palette_locked_standard;
                temp_pallete_locked_selected = GH_Skin.palette_locked_selected;
                temp_pallete_GH_palette_error_standard = GH_Skin.palette_error_standard;
                temp_pallete_GH_palette_error_selected = GH_Skin.palette_error_selected;
                temp_pallete_GH_palette_warning_standard = GH_Skin.palette_warning_standard;
                temp_pallete_GH_palette_warning_selected = GH_Skin.palette_warning_selected;
                // GH_Skin palettes are static and shared by every object on the canvas. The saved
                // values are written back right after base.Render, so only this component's body
                // uses these colours.
                GH_Skin.palette_normal_standard = new GH_PaletteStyle(Color.FromArgb(80, 200, 200, 200), Color.FromArgb(240, 50, 70, 100), Color.Black);
                GH_Skin.palette_normal_selected = new GH_PaletteStyle(Color.FromArgb(150, 80, 255, 0), Color.FromArgb(240, 40, 100, 100), Color.Black);
                GH_Skin.palette_hidden_standard = new GH_PaletteStyle(Color.FromArgb(80, 200, 200, 200), Color.FromArgb(240, 50, 70, 100), Color.Black);
                GH_Skin.palette_hidden_selected = new GH_PaletteStyle(Color.FromArgb(140, 220, 250, 0), Color.FromArgb(240, 40, 100, 100), Color.FromArgb(200, 80, 80, 80));
                GH_Skin.palette_locked_standard = new GH_PaletteStyle(Color.FromArgb(210, 120, 120, 120), Color.FromArgb(240, 80, 80, 80), Color.FromArgb(210, 100, 100, 100));
                GH_Skin.palette_locked_selected = new GH_PaletteStyle(Color.FromArgb(210, 140, 160, 140), Color.FromArgb(240, 30, 100, 100), Color.FromArgb(210, 100, 100, 100));
                GH_Skin.palette_error_standard = new GH_PaletteStyle(Color.FromArgb(210, 255, 10, 10), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
                GH_Skin.palette_error_selected = new GH_PaletteStyle(Color.FromArgb(200, 255, 30, 150), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
                GH_Skin.palette_warning_standard = new GH_PaletteStyle(Color.FromArgb(210, 255, 160, 20), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
                GH_Skin.palette_warning_selected = new GH_PaletteStyle(Color.FromArgb(200, 150, 255, 150), Color.FromArgb(240, 80, 100, 100), Color.FromArgb(210, 50, 50, 50));
            }
            base.Render(canvas, graphics, channel);
            if (channel == GH_CanvasChannel.Objects)
            {
                GH_Skin.palette_normal_standard = temp_pallete_normal_standard;
                GH_Skin.palette_normal_selected = temp_pallete_normal_selected;
                GH_Skin.palette_hidden_standard = temp_pallete_hidden_standard;
                GH_Skin.palette_hidden_selected = temp_pallete_hidden_selected;
                GH_Skin.palette_locked_standard = temp_pallete_locked_standard;
                GH_Skin.palette_locked_selected = temp_pallete_locked_selected;
                GH_Skin.palette_error_standard = temp_pallete_GH_palette_error_standard;
                GH_Skin.palette_error_selected = temp_pallete_GH_palette_error_selected;
                GH_Skin.palette_warning_standard = temp_pallete_GH_palette_warning_standard;
                GH_Skin.palette_warning_selected = temp_pallete_GH_palette_warning_selected;
            }
            // The markers are drawn outside the Objects channel, so they do not depend on the
            // palette swap above. They reflect the field values from the last solve, not the
            // current input values.
            if (channel == GH_CanvasChannel.Wires || channel == default(GH_CanvasChannel))
            {
                Pen pen = new Pen(Color.Gray, 2f);
                float[] pattern = { 2.0f, 2.0f };
                // GDI+ scales dash entries by the pen width, so { 2, 2 } with a 2-pixel pen gives
                // 4-pixel dashes and 4-pixel gaps.
                pen.DashPattern = pattern;
                HatchBrush hb = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(128, Color.Gray), Color.FromArgb(40, Color.White));
                if (comp.isright)
                {
                    List<RectangleF> gp_boundaries = GroupBound(comp._names);
                    // _hide is the inverted input, so the outline appears when Hide is true.
                    // Likewise, the hatch at the next test appears when Disable is true.
                    if (!comp._hide)
                    {
                        graphics.DrawRectangles(pen, gp_boundaries.ToArray());
                    }
                    if (!comp._disable)
                    {
                        graphics.FillRectangles(hb, gp_boundaries.ToArray());
                    }
                }
                pen.Dispose();
                hb.Dispose();
            }
        }

        /// <summary>
        /// Returns the canvas bounds of each group whose nickname is in the list, in document
        /// order. A name listed twice adds the same rectangle twice, and its hatch is painted
        /// twice.
        /// </summary>
        private List<RectangleF> GroupBound(List<string> names)
        {
            List<RectangleF> boundaries = new List<RectangleF> { };
            // Searches the document shown on the active canvas, not the document returned by
            // OnPingDocument.
            GH_Document doc = Instances.ActiveCanvas.Document;
            foreach (IGH_DocumentObject obj in doc.Objects)
            {
                if (obj == null) { continue; }
                else if (obj.ComponentGuid != comp.ComponentGuid && obj.GetType() == typeof(GH_Group))
                {
                    var group = (GH_Group)obj;
                    foreach (string name in names)
                    {
                        if (group.NickName == name)
                        {
                            boundaries.Add(group.Attributes.Bounds);
                        }
                    }
                }
            }
            return boundaries;
        }
    }
}
