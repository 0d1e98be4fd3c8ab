/*
 * A Grasshopper component with no inputs that outputs the nickname of each object named "Group" in
 * its own document, plus attributes that change how it looks and behaves on the canvas. A left
 * double-click calls ExpireSolution, which leads to SolveInstance, which rebuilds the list through
 * GrpNames. The attributes lock the nickname on every layout pass. While the body is drawn, they
 * swap the global GH_Skin palettes and then restore them. Those palettes are static and shared by
 * every object on the canvas, so each swap must be undone within the same Render call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI.Canvas.Interaction;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Special;

namespace WizardComponent
{
    public class GroupsNamesComp : GH_Component
    {
        /// <summary>
        /// The base constructor takes the name, nickname, an empty description, the category
        /// "Display" and the subcategory "Wizard".
        /// </summary>
        public GroupsNamesComp() : base("Groups Names", "GrpsNames", "", "Display", "Wizard")
        {
        }

        /// <summary>
        /// With no inputs, nothing upstream can expire this component, so the double-click handler
        /// is the component's own way to rerun the solve.
        /// </summary>
        protected override void RegisterInputParams
            (GH_Component.GH_InputParamManager pManager)
        {

        }

        protected override void RegisterOutputParams
           (GH_Component.GH_OutputParamManager pManager)
        {
            // List access sends all the names as one list on output 0, which SolveInstance writes
            // to.
            pManager.AddTextParameter("Groups", "", "", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            DA.SetDataList(0, GrpNames());
        }

        private List<string> GrpNames()
        {
            // This reads the component's own document. The list is rebuilt only when this
            // component expires, so new or renamed groups show up after a refresh.
            GH_Document canvas = OnPingDocument();
            List<string> groups = new List<string>();
            foreach (IGH_DocumentObject obj in canvas.Objects)
            {
                // Objects are matched by their Name string rather than by their type. Each match
                // adds its NickName in document order, so two groups with the same nickname appear
                // twice.
                if (obj.Name == "Group")
                {
                    GH_Group grp = obj as GH_Group;
                    groups.Add(grp.NickName);
                }
            }
            return groups;
        }

        /// <summary>
        /// Returning false keeps the component drawn with its text nickname instead of its icon.
        /// </summary>
        public override bool IconCapableUI => false;

        /// <summary>
        /// Saved documents find the component by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
           => new Guid("57DF5BDF-F324-44C1-902A-048EAC06A1A8");

        /// <summary>
        /// quinary places the component in the fifth section of its panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        protected override Bitmap Icon => Properties.Resources.names;

        public override void CreateAttributes()
        {
            // This replaces the default attributes, so the custom layout, double-click and render
            // behavior apply.
            m_attributes = new GrpComponentAttributes(this);
        }

    }

    /// <summary>
    /// Renders the custom UI
    /// </summary>
    public class GrpComponentAttributes : GH_ComponentAttributes
    {
        /// <summary>
        /// A typed reference to the owner, used by Layout and the double-click handler.
        /// </summary>
        private readonly GroupsNamesComp comp;

        public GrpComponentAttributes(GH_Component owner) : base(owner)
        {
            comp = Owner as GroupsNamesComp;
        }

        protected override void Layout()
        {
            base.Layout(); // maintain standard size and theme
            // This is set on each layout pass, so the nickname stays locked from the first layout
            // onward.
            comp.MutableNickName = false; // do not allow editing nickname
        }

        public override GH_ObjectResponse RespondToMouseDoubleClick
            (GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            // left double click recomputes the list of group names
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Passing true also asks the document to recompute, which runs SolveInstance and
                // scans the canvas again.
                comp.ExpireSolution(true);
                // Returning Handled means the base double-click handling never runs for the left
                // button.
                return GH_ObjectResponse.Handled;
            }
            // Every other button keeps the default behavior.
            return base.RespondToMouseDoubleClick(sender, e);
        }

        /// <summary>
        /// Render is called once per canvas channel. Only the Objects channel is affected here, so
        /// wires and other channels use the normal skin.
        /// </summary>
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            // These locals stay null on other channels. That is harmless, because the restore runs
            // only under the same channel check that fills them.
            GH_PaletteStyle normalstandard = null;
            GH_PaletteStyle normalselected = null;
            GH_PaletteStyle hiddenstandard = null;
            GH_PaletteStyle hiddenselected = null;
            GH_PaletteStyle lockedstandard = null;
            GH_PaletteStyle lockedselected = null;
            GH_PaletteStyle errorstandard = null;
            GH_PaletteStyle errorselected = null;
            GH_PaletteStyle warningstandard = null;
            GH_PaletteStyle warningselected = null;
            // Only the Objects pass, which draws the component body, swaps the palettes, and the
            // same condition gates the restore below, so a swap and its restore always happen in
            // the same call.
            if (channel == GH_CanvasChannel.Objects)
            {
                normalstandard = GH_Skin.palette_normal_standard; //-V101
                normalselected = GH_Skin.palette_normal_selected; //-V101
                hiddenstandard = GH_Skin.palette_hidden_standard; //-V101
                hiddenselected = GH_Skin.palette_hidden_selected; //-V101
                lockedstandard = GH_Skin.palette_locked_standard; //-V101
                lockedselected = GH_Skin.palette_locked_selected; //-V101
                errorstandard = GH_Skin.palette_error_standard; //-V101
                errorselected = GH_Skin.palette_error_selected; //-V101
                warningstandard = GH_Skin.palette_warning_standard; //-V101
                warningselected = GH_Skin.palette_warning_selected; //-V101
                // Each GH_PaletteStyle takes a fill, an edge and a text color, and the first
                // FromArgb value is alpha. For example, the normal fill has alpha 80, so it is
                // mostly transparent.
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
            // The base draws the body with whichever palettes are current, so on the Objects
            // channel it picks up the swapped colors.
            base.Render(canvas, graphics, channel);
            if (channel == GH_CanvasChannel.Objects)
            {
                // Putting back the saved palettes stops every other object from being drawn with
                // this component's colors.
                GH_Skin.palette_normal_standard = normalstandard;
                GH_Skin.palette_normal_selected = normalselected;
                GH_Skin.palette_hidden_standard = hiddenstandard;
                GH_Skin.palette_hidden_selected = hiddenselected;
                GH_Skin.palette_locked_standard = lockedstandard;
                GH_Skin.palette_locked_selected = lockedselected;
                GH_Skin.palette_error_standard = errorstandard;
                GH_Skin.palette_error_selected = errorselected;
                GH_Skin.palette_warning_standard = warningstandard;
                GH_Skin.palette_warning_selected = warningselected;
            }
        }

    }
}
