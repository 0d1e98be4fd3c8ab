/*
 * Draws extra information on the canvas rather than computing data: the component has no inputs or
 * outputs and an empty SolveInstance, and the work happens in AttributesComp.Render. With the
 * Names option on, Render writes each component's name in a tinted box above it, apart from a
 * short list of excluded component GUIDs. With Output Type on, it marks output parameters that
 * hold data with a short line, blue for one data path and red for more. Menu handlers toggle the
 * flags or pick the tint, then expire the solution so the canvas redraws. Read and Write persist
 * the flags and the colour with the document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI.Base;
using GH_IO.Serialization;

namespace WizardComponent
{
    public class CompNamesComponent : GH_Component
    {
        /// <summary>
        /// Tints derived from chosencolor at alpha 80 and 210; ColorChangedCallback rebuilds them
        /// when a new colour is picked.
        /// </summary>
        public Color colorA = Color.FromArgb(80, 100, 100, 50);
        public Color colorB = Color.FromArgb(210, 100, 100, 50);
        /// <summary>
        /// enabled controls the name labels and outtype the output markers; both start off.
        /// </summary>
        public bool enabled = false;
        public bool outtype = false;
        /// <summary>
        /// Base colour for the label tint; only its RGB is used, because the alpha is replaced
        /// whenever tints are built from it.
        /// </summary>
        public Color chosencolor = Color.FromArgb(255, 100, 100, 50);
        public bool nicknameshow = false;
        public CompNamesComponent()
          : base("Component Names", "CompName",
              "Show component Names",
              "Display", "Wizard")
        {
        }

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);
            Menu_AppendSeparator(menu);
            ToolStripMenuItem dorodRotate = Menu_AppendItem(menu, "Names", this.ShowNames, true, enabled);
            ToolStripMenuItem ToolOutType = Menu_AppendItem(menu, "Output Type", this.OutType, true, outtype);
            Menu_AppendSeparator(menu);
            // The picker starts at chosencolor and reports changes through ColorChangedCallback.
            Menu_AppendColourPicker(menu, chosencolor, new GH_DocumentObject.ColourEventHandler(ColorChangedCallback));
        }
        /// <summary>
        /// No parameters are registered, so the component takes and gives no data; its effect comes
        /// from the attributes' drawing.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
        }

        /// <summary>
        /// Opts out of the icon display mode.
        /// </summary>
        public override bool IconCapableUI
        {
            get { return false; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("9D86DCFE-9158-4BF9-AF7C-A88B6C3903DE"); }
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quinary; }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.show;
            }
        }
        public override void CreateAttributes()
        {
            // AttributesComp does all of this component's custom canvas drawing.
            m_attributes = new AttributesComp(this);
        }

        private void ColorChangedCallback(GH_ColourPicker sender, GH_ColourPickerEventArgs e)
        {
            // Stores the picked colour, redraws the canvas and rebuilds both tints from its RGB:
            // picking (10, 20, 30) gives fill (80, 10, 20, 30) and edge (210, 10, 20, 30).
            this.chosencolor = e.Colour;
            Instances.RedrawCanvas();
            int A = this.chosencolor.R;
            int B = this.chosencolor.G;
            int C = this.chosencolor.B;
            this.colorA = Color.FromArgb(80, A, B, C);
            this.colorB = Color.FromArgb(210, A, B, C);
            this.ExpireSolution(true);
        }

        /// <summary>
        /// Each menu click flips its flag; expiring the solution triggers a redraw so Render sees
        /// the new value.
        /// </summary>
        public void OutType(object sender, EventArgs e)
        {
            this.outtype = !this.outtype;
            this.ExpireSolution(true);
        }
        public void ShowNames(object sender, EventArgs e)
        {
            this.enabled = !this.enabled;
            this.ExpireSolution(true);
        }
        public override bool Read(GH_IReader reader)
        {
            // Keys are read only when present, so documents saved without them keep the defaults.
            // Only chosencolor is stored, and Render builds its tints from it directly.
            if (reader.ItemExists("ChosenColor"))
                this.chosencolor = reader.GetDrawingColor("ChosenColor");
            if (reader.ItemExists("OutType"))
                this.outtype = reader.GetBoolean("OutType");
            if (reader.ItemExists("ShowCompNames"))
                this.enabled = reader.GetBoolean("ShowCompNames");
            return base.Read(reader);
        }

        public override bool Write(GH_IWriter writer)
        {
            writer.SetDrawingColor("ChosenColor", this.chosencolor);
            writer.SetBoolean("OutType", this.outtype);
            writer.SetBoolean("ShowCompNames", this.enabled);
            return base.Write(writer);
        }
    }

    /// <summary>
    /// Attributes that restyle this component and, from its render calls, draw overlays for every
    /// component in the active document.
    /// </summary>
    public class AttributesComp : Grasshopper.Kernel.Attributes.GH_ComponentAttributes
    {
        public AttributesComp(GH_Component owner) : base(owner)
        {
        }

        protected override void PrepareForRender(GH_Canvas canvas)
        {
            base.PrepareForRender(canvas);
        }

        /// <summary>
        /// Locks the nickname on every layout pass.
        /// </summary>
        protected override void Layout()
        {
            base.Layout();
            CompNamesComponent component = base.Owner as CompNamesComponent;
            component.MutableNickName = false;
        }

        /// <summary>
        /// Called once per canvas channel. In the Objects channel it saves the ten GH_Skin
        /// palettes, installs its own, lets the base class draw this component with them and then
        /// puts the saved palettes back. Output markers are drawn on every channel this method
        /// receives. Name labels are drawn only in the Objects channel, after the base drawing.
        /// </summary>
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            CompNamesComponent component = base.Owner as CompNamesComponent;
            // Holders for the palettes in force before the swap; outside the Objects channel they
            // stay null and are neither installed nor restored.
            GH_PaletteStyle palette_normal_standard = null;
            GH_PaletteStyle palette_normal_selected = null;
            GH_PaletteStyle palette_hidden_standard = null;
            GH_PaletteStyle palette_hidden_selected = null;
            GH_PaletteStyle palette_locked_standard = null;
            GH_PaletteStyle palette_locked_selected = null;
            GH_PaletteStyle palette_error_standard = null;
            GH_PaletteStyle palette_error_selected = null;
            GH_PaletteStyle palette_warning_standard = null;
            GH_PaletteStyle palette_warning_selected = null;



            if (channel == GH_CanvasChannel.Objects)
            {
                palette_normal_standard = GH_Skin.palette_normal_standard;
                palette_normal_selected = GH_Skin.palette_normal_selected;
                palette_hidden_standard = GH_Skin.palette_hidden_standard;
                palette_hidden_selected = GH_Skin.palette_hidden_selected;
                palette_locked_standard = GH_Skin.palette_locked_standard;
                palette_locked_selected = GH_Skin.palette_locked_selected;
                palette_error_standard = GH_Skin.palette_error_standard;
                palette_error_selected = GH_Skin.palette_error_selected;
                palette_warning_standard = GH_Skin.palette_warning_standard;
                palette_warning_selected = GH_Skin.palette_warning_selected;


                // GH_Skin palettes are static and shared by every object on the canvas, which is
                // why the saved values are written back once the base render is done.
                GH_Skin.palette_normal_standard = new GH_PaletteStyle(
                    Color.FromArgb(80, 200, 200, 200),
                    Color.FromArgb(240, 50, 70, 100),
                    Color.Black);
                GH_Skin.palette_normal_selected = new GH_PaletteStyle(
                    Color.FromArgb(150, 80, 255, 0),
                    Color.FromArgb(240, 40, 100, 100), Color.Black);
                GH_Skin.palette_hidden_standard = new GH_PaletteStyle(
                    Color.FromArgb(80, 200, 200, 200),
                    Color.FromArgb(240, 50, 70, 100),
                    Color.Black);
                GH_Skin.palette_hidden_selected = new GH_PaletteStyle(
                    Color.FromArgb(140, 220, 250, 0),
                    Color.FromArgb(240, 40, 100, 100),
                    Color.FromArgb(200, 80, 80, 80));
                GH_Skin.palette_locked_standard = new GH_PaletteStyle(
                    Color.FromArgb(210, 120, 120, 120),
                    Color.FromArgb(240, 80, 80, 80),
                    Color.FromArgb(210, 100, 100, 100));
                GH_Skin.palette_locked_selected = new GH_PaletteStyle(
                    Color.FromArgb(210, 140, 160, 140),
                    Color.FromArgb(240, 30, 100, 100),
                    Color.FromArgb(210, 100, 100, 100));
                GH_Skin.palette_error_standard = new GH_PaletteStyle(
                    Color.FromArgb(210, 255, 10, 10),
                    Color.FromArgb(240, 80, 100, 100),
                    Color.FromArgb(210, 50, 50, 50));
                GH_Skin.palette_error_selected = new GH_PaletteStyle(
                    Color.FromArgb(200, 255, 30, 150),
                    Color.FromArgb(240, 80, 100, 100),
                    Color.FromArgb(210, 50, 50, 50));
                GH_Skin.palette_warning_standard = new GH_PaletteStyle(
                    Color.FromArgb(210, 255, 160, 20),
                    Color.FromArgb(240, 80, 100, 100),
                    Color.FromArgb(210, 50, 50, 50));
                GH_Skin.palette_warning_selected = new GH_PaletteStyle(
                    Color.FromArgb(200, 150, 255, 150),
                    Color.FromArgb(240, 80, 100, 100),
                    Color.FromArgb(210, 50, 50, 50));
            }
            // Takes the document from the active canvas rather than from the canvas argument and
            // scans all its objects, skipping anything that is not a GH_Component.
            var doc = Instances.ActiveCanvas.Document;
            if (doc == null) return;
            for (int i = 0; i < doc.Objects.Count; i++)
            {
                IGH_DocumentObject doc_obj = doc.Objects[i];
                if (!(doc_obj is Grasshopper.Kernel.GH_Component)) continue;
                Grasshopper.Kernel.GH_Component component_a = (Grasshopper.Kernel.GH_Component)doc_obj;
                if (component_a == null) return;


                foreach (IGH_Param param in component_a.Params.Output)
                {
                    // ItemX is Pivot.X minus half the parameter width; with pivot X 200 and width
                    // 40 it is 180, and the marker is a vertical stroke at x 177 from ItemY+4 to
                    // ItemY+16.
                    int width = (int)(param.Attributes.Bounds.Width);
                    int ItemX = (int)(param.Attributes.Pivot.X) - width / 2;
                    int ItemY = (int)(param.Attributes.Pivot.Y) - 10;
                    PointF pointA = new PointF(ItemX - 3, ItemY + 4);
                    PointF pointB = new PointF(ItemX - 3, ItemY + 16);
                    Pen p = new Pen(Color.Black, 5.0f);

                    Rectangle rect_sel = new Rectangle(ItemX, ItemY, (int)(param.Attributes.Bounds.Width), 20);

                    // Parameters without data get no marker. One path gives a 3-pixel blue line,
                    // and two or more paths keep the 5-pixel width and turn red. The line is drawn
                    // only when Output Type is on.
                    if (param.VolatileData.DataCount > 0)
                    {
                        if (param.VolatileData.PathCount == 1) { p.Color = Color.Blue; p.Width = 3.0f; }
                        else if (param.VolatileData.PathCount > 1) p.Color = Color.Red;
                        if (component.outtype) { graphics.DrawLine(p, pointA, pointB); }
                    }
                    p.Dispose();
                }
            }
            // The base class draws this component's capsule with whatever palettes GH_Skin holds
            // at this point, which in the Objects channel are the custom ones.
            base.Render(canvas, graphics, channel);

            if (channel == GH_CanvasChannel.Objects)
            {
                GH_Skin.palette_normal_standard = palette_normal_standard;
                GH_Skin.palette_normal_selected = palette_normal_selected;
                GH_Skin.palette_hidden_standard = palette_hidden_standard;
                GH_Skin.palette_hidden_selected = palette_hidden_selected;
                GH_Skin.palette_locked_standard = palette_locked_standard;
                GH_Skin.palette_locked_selected = palette_locked_selected;
                GH_Skin.palette_error_standard = palette_error_standard;
                GH_Skin.palette_error_selected = palette_error_selected;
                GH_Skin.palette_warning_standard = palette_warning_standard;
                GH_Skin.palette_warning_selected = palette_warning_selected;


                GH_PaletteStyle fill_style =
                    new GH_PaletteStyle(Color.Transparent, Color.FromArgb(200, 50, 50, 50), Color.Transparent);
                RectangleF CompBounds = new RectangleF(this.Bounds.Location, new SizeF(this.Bounds.Width + 4, this.Bounds.Height));
                GH_Capsule fill = GH_Capsule.CreateCapsule(CompBounds, GH_Palette.Normal, 0, 0);
                // Brush, pen, font and tints are built once per render and shared by every label below.
                Font label_font = new Font(System.Drawing.SystemFonts.SmallCaptionFont.FontFamily, 8);
                Brush label_color = Brushes.White;
                // Tints are computed here from chosencolor with the same alphas as
                // ColorChangedCallback.
                int r = component.chosencolor.R;
                int g = component.chosencolor.G;
                int b = component.chosencolor.B;
                Color colorA = Color.FromArgb(80, r, g, b);
                Color colorB = Color.FromArgb(210, r, g, b);
                Brush bGround = new SolidBrush(colorA);
                Pen edge = new Pen(colorB);

                for (int i = 0; i < doc.Objects.Count; i++)
                {
                    IGH_DocumentObject doc_obj = doc.Objects[i];
                    if (!(doc_obj is Grasshopper.Kernel.GH_Component)) continue;
                    Grasshopper.Kernel.GH_Component component_a = (Grasshopper.Kernel.GH_Component)doc_obj;
                    if (component_a == null) return;

                    // Components whose GUID matches any of these four values get no label; the
                    // second value is this component's own ComponentGuid.
                    if (component_a.ComponentGuid.ToString().ToUpper().CompareTo("3B863A7C-9266-49E9-B90D-0D87A1CB2B44") == 0
                        ||
                    component_a.ComponentGuid.ToString().ToUpper().CompareTo("9D86DCFE-9158-4BF9-AF7C-A88B6C3903DE") == 0
                    ||
                        component_a.ComponentGuid.ToString().ToUpper().CompareTo("BF5AD96F-380E-48C5-9114-5D4581093AC3") == 0
                        ||
                        component_a.ComponentGuid.ToString().ToUpper().CompareTo("53D6AB98-220A-46A0-89BF-F5B871BF3291") == 0) continue;
                    else
                    {
                        if (component_a.Name == null) return;

                        string message = component_a.Name;
                        // The label is centred over the component and sits above its top edge.
                        // With bounds left 100, width 60, top 200 and text 40 by 12, x = 100 + (60
                        // - 40) / 2 = 110 and y = 200 - 12 - 2 = 186, and the pivot moves up 6
                        // more to 180.
                        SizeF layout = graphics.MeasureString(message, label_font);
                        float x = component_a.Attributes.Bounds.Left + (component_a.Attributes.Bounds.Width - layout.Width)/2;
                        float y = component_a.Attributes.Bounds.Top - layout.Height-2;
                        PointF pivot = new PointF(x, y-6);

                        // The box is the text area in whole pixels grown by 2 on every side, so a
                        // 40 by 12 label at (110, 180) gets a 44 by 16 box at (108, 178).
                        Rectangle rec = new Rectangle(new Point((int)pivot.X, (int)pivot.Y), new Size((int)layout.Width, (int)layout.Height));
                        rec.Inflate(2, 2);

                        // The box, its edge and the white text are drawn only with the Names
                        // option on.
                        if (component.enabled)
                        {
                            graphics.FillRectangle(bGround, rec);
                            graphics.DrawRectangle(edge, rec);
                            graphics.DrawString(message, label_font, label_color, pivot);
                        }
                    }
                }
                fill.Dispose();
                label_font.Dispose();
                bGround.Dispose();
                edge.Dispose();
            }
        }
    }
}
