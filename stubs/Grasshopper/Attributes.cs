// Stand-in for Grasshopper's object attributes: GH_Attributes and GH_ComponentAttributes (layout, grips, render).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;

namespace Grasshopper.Kernel
{
    /// <summary>Where an object sits on the canvas and how it is drawn.</summary>
    public class GH_Attributes
    {
        public GH_Attributes(IGH_DocumentObject owner)
        {
            DocObject = owner;
        }

        public IGH_DocumentObject DocObject { get; }
        public RectangleF Bounds { get; set; }
        public PointF Pivot { get; set; }
        public bool Selected { get; set; }
        public virtual bool AllowMessageBalloon => true;

        // The canvas's entry points to the protected members below.
        public void PerformLayout() => Layout();
        public void PerformPrepareForRender(GH_Canvas canvas) => PrepareForRender(canvas);
        public void RenderToCanvas(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel) => Render(canvas, graphics, channel);

        protected virtual void Layout() { }
        protected virtual void PrepareForRender(GH_Canvas canvas) { }
        protected virtual void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel) { }

        public virtual GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            return GH_ObjectResponse.Ignore;
        }
    }
}

namespace Grasshopper.Kernel.Attributes
{
    public class GH_ComponentAttributes : GH_Attributes
    {
        private const float GripWidth = 12;

        public GH_ComponentAttributes(GH_Component owner) : base(owner)
        {
            Owner = owner;
        }

        public GH_Component Owner { get; }

        /// <summary>A box at the pivot, tall enough for the params, with the grips on its edges.</summary>
        protected override void Layout()
        {
            int rows = System.Math.Max(1, System.Math.Max(Owner.Params.Input.Count, Owner.Params.Output.Count));
            var body = new RectangleF(Pivot.X + GripWidth, Pivot.Y, 100, rows * 20);
            LayoutInputParams(Owner, body);
            LayoutOutputParams(Owner, body);
            Bounds = RectangleF.FromLTRB(body.Left - GripWidth, body.Top, body.Right + GripWidth, body.Bottom);
        }

        public static void LayoutInputParams(GH_Component owner, RectangleF box)
        {
            LayoutParams(owner.Params.Input.Cast<IGH_DocumentObject>().ToList(), box, box.Left - GripWidth);
        }

        public static void LayoutOutputParams(GH_Component owner, RectangleF box)
        {
            LayoutParams(owner.Params.Output.Cast<IGH_DocumentObject>().ToList(), box, box.Right);
        }

        private static void LayoutParams(List<IGH_DocumentObject> parameters, RectangleF box, float left)
        {
            float height = parameters.Count == 0 ? 0 : box.Height / parameters.Count;
            for (int i = 0; i < parameters.Count; i++)
            {
                var bounds = new RectangleF(left, box.Top + i * height, GripWidth, height);
                parameters[i].Attributes.Bounds = bounds;
                parameters[i].Attributes.Pivot = new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            }
        }

        /// <summary>Wires into the inputs on the Wires channel; the capsule, name and message on the Objects channel.</summary>
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            if (channel == GH_CanvasChannel.Wires)
            {
                foreach (var input in Owner.Params.Input)
                    foreach (var source in input.Sources)
                        graphics.DrawLine(Pens.Black, source.Attributes.Pivot, input.Attributes.Pivot);
            }
            if (channel != GH_CanvasChannel.Objects) return;
            using (var capsule = GH_Capsule.CreateCapsule(Bounds, GH_Palette.Normal))
                capsule.Render(graphics, StateStyle());
            foreach (var param in Owner.Params.Input.Concat(Owner.Params.Output))
                graphics.FillEllipse(Brushes.Black, param.Attributes.Pivot.X - 3, param.Attributes.Pivot.Y - 3, 6, 6);
            using (var brush = new SolidBrush(StateStyle().Text))
            {
                var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                graphics.DrawString(Owner.NickName, SystemFonts.DefaultFont, brush, Bounds, format);
                if (!string.IsNullOrEmpty(Owner.Message))
                    graphics.DrawString(Owner.Message, SystemFonts.DefaultFont, Brushes.Black, Bounds.Left, Bounds.Bottom + 2);
            }
        }

        private GH_PaletteStyle StateStyle()
        {
            if (Owner.Locked) return Selected ? GH_Skin.palette_locked_selected : GH_Skin.palette_locked_standard;
            if (Owner.Hidden) return Selected ? GH_Skin.palette_hidden_selected : GH_Skin.palette_hidden_standard;
            if (Owner.RuntimeMessageLevel == GH_RuntimeMessageLevel.Error) return Selected ? GH_Skin.palette_error_selected : GH_Skin.palette_error_standard;
            if (Owner.RuntimeMessageLevel == GH_RuntimeMessageLevel.Warning) return Selected ? GH_Skin.palette_warning_selected : GH_Skin.palette_warning_standard;
            return Selected ? GH_Skin.palette_normal_selected : GH_Skin.palette_normal_standard;
        }
    }
}
