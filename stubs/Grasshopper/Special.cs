// Stand-in for Grasshopper's GH_Group and GH_MarkupCollection.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Attributes;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Special
{
    public class GH_Group : GH_DocumentObject
    {
        private readonly List<IGH_DocumentObject> members = new List<IGH_DocumentObject>();

        public GH_Group() : base("Group", "Group", "A group of objects", "Params", "Util")
        {
            CreateAttributes();
        }

        public override Guid ComponentGuid => new Guid("C552A431-AF5B-46A9-A8A4-CF4D2E5C3B0F");

        public override void CreateAttributes()
        {
            m_attributes = new GH_GroupAttributes(this);
        }

        /// <summary>
        /// Takes the object itself here; Grasshopper's group stores its members by instance GUID,
        /// and its AddObject takes that GUID.
        /// </summary>
        public void AddObject(IGH_DocumentObject obj)
        {
            members.Add(obj);
        }

        public List<IGH_DocumentObject> Objects()
        {
            return members.ToList();
        }
    }

    /// <summary>A group's box encloses its members; it is drawn on the Groups channel.</summary>
    public class GH_GroupAttributes : GH_Attributes
    {
        public GH_GroupAttributes(GH_Group owner) : base(owner) { }

        protected override void Layout()
        {
            var members = ((GH_Group)DocObject).Objects();
            if (members.Count == 0) return;
            members.ForEach(m => m.Attributes.PerformLayout());
            var box = members.Select(m => m.Attributes.Bounds).Aggregate(RectangleF.Union);
            box.Inflate(6, 6);
            box.Y -= 14;
            box.Height += 14;
            Bounds = box;
        }

        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            if (channel != GH_CanvasChannel.Groups) return;
            // The fill is a fixed colour here, whereas Grasshopper fills a group with the group's
            // own Colour.
            using (var fill = new SolidBrush(Color.FromArgb(120, 150, 190, 120)))
                graphics.FillRectangle(fill, Bounds);
            graphics.DrawString(DocObject.NickName, SystemFonts.DefaultFont, Brushes.Black, Bounds.Location);
        }
    }

    public class GH_MarkupCollection
    {
        private readonly List<Polyline> polylines = new List<Polyline>();

        public void Add(Polyline polyline)
        {
            polylines.Add(polyline);
        }

        /// <summary>Each polyline as one figure of connected lines, in X and Y.</summary>
        public GraphicsPath ToGraphicsPath()
        {
            var path = new GraphicsPath();
            foreach (var polyline in polylines)
            {
                path.StartFigure();
                path.AddLines(polyline.Select(p => new PointF((float)p.X, (float)p.Y)).ToArray());
            }
            return path;
        }
    }
}
