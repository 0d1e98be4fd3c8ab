/*
 * Renders input curves as a raster image of the area covered by a rectangle. SolveInstance reads
 * the inputs and clamps scale and thickness. It then moves, mirrors and scales each curve so
 * rectangle coordinates become pixel coordinates, approximates each curve with a polyline and
 * collects them in a markup collection. The resulting GraphicsPath is drawn onto a bitmap sized to
 * the scaled rectangle. Valid first drops null curves and decides whether anything is drawn, and
 * exceptions while drawing become a warning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Geometry;

using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using System.Drawing.Drawing2D;

namespace WizardComponent
{
    public class CurveToBitmapComponent : GH_Component
    {
        public CurveToBitmapComponent()
          : base("Curve To Image", "C2I",
              "Convert curves to image",
              "Display", "Wizard")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Curves", "", "Curves to convert", GH_ParamAccess.list);
            pManager.AddRectangleParameter("Rectangle", "", "Rectangle", GH_ParamAccess.item);
            pManager.AddColourParameter("Curve Color", "", "Curve color", GH_ParamAccess.item, Color.Black);
            pManager.AddColourParameter("BackColor", "", "Background color", GH_ParamAccess.item, Color.White);
            pManager.AddNumberParameter("Scale", "", "Image resolution", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Thickness", "", "Curve Thickness", GH_ParamAccess.item, 1.0);
            pManager[0].Optional = true;
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Image", "", "Resulting image", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Curve> curves = new List<Curve>();
            Rectangle3d rect = new Rectangle3d();

            Color InnerC = Color.Black;
            Color BackC = Color.White;
            double scale = 1;
            double thickness = 1;

            // With no curves the size label is cleared and no image is produced.
            if (!DA.GetDataList(0, curves))
            {
                Message = "";
                return;
            }

            if (!DA.GetData(1, ref rect)) return;
            if (!DA.GetData(2, ref InnerC)) return;
            if (!DA.GetData(3, ref BackC)) return;
            if (!DA.GetData(4, ref scale)) return;
            if (!DA.GetData(5, ref thickness)) return;
            // Thickness 0 becomes 1 and any scale below 1 becomes 1, so one model unit never maps
            // to less than one pixel; a scale of 2.5 makes each unit 2.5 pixels.
            if (thickness == 0)
                thickness = 1;

            if (scale < 1) scale = 1;
            Pen pen = new Pen(InnerC, (float)thickness);
            GH_MarkupCollection markupCollection = new GH_MarkupCollection();
            // The rectangle's top-left corner is moved to the origin first, so the curves inside
            // it land inside the image.
            Transform move = Transform.Translation(Point3d.Origin - rect.Corner(3));
            // Mirroring in the world ZX plane negates Y, since image rows grow downward. For a
            // world-XY rectangle from (0,0) to (100,50), the top-left corner is (0,50). At scale 2
            // the point (10,40) moves to (10,-10), mirrors to (10,10) and scales to pixel (20,20)
            // in a 200 by 100 image.
            Transform mirror = Transform.Mirror(Plane.WorldZX);
            Transform trans = Transform.Scale(Point3d.Origin, scale);

            try
            {
                if (Valid(curves))
                {
                    foreach (Curve curve in curves)
                    {
                        // Moving comes first so the corner sits at the origin, where mirroring and
                        // scaling about the origin leave it in place.
                        curve.Transform(move);
                        curve.Transform(mirror);
                        curve.Transform(trans);
                        // Each curve becomes a polyline built with 0.01 tolerances, so curved
                        // segments are drawn as short straight lines.
                        markupCollection.Add(curve.ToPolyline(0.01, 0.01, 0, 0).ToPolyline());
                    }
                    // Only the rectangle's size is used from here on, so it is scaled but not
                    // moved.
                    rect.Transform(trans);
                    GraphicsPath path = markupCollection.ToGraphicsPath();

                    // Width and height are truncated to whole pixels. A zero size makes the Bitmap
                    // constructor throw, which the catch below turns into an empty output and a
                    // warning.
                    Bitmap img = new Bitmap((int)rect.Width, (int)rect.Height);
                    using (Graphics g = Graphics.FromImage(img))
                    {
                        g.Clear(BackC);
                        g.CompositingQuality = CompositingQuality.HighQuality;
                        g.DrawPath(pen, path);
                    }
                    path.Dispose();
                    if (img != null)
                    {
                        // The label shows the pixel size, for example 200x100.
                        Message = img.Width.ToString() + "x" + img.Height.ToString();
                        DA.SetData(0, img);
                    }
                    else Message = "";
                }
            }
            catch (Exception e)
            {
                Message = "";
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, e.Message);
            }
            pen.Dispose();
        }

        private bool Valid(List<Curve> curves)
        {
            bool point = false;
            // Walks backwards so RemoveAt does not shift entries still to be checked. The list is
            // changed in place, and the result is true when at least one curve remains and false
            // for an empty or all-null list.
            for (int i = curves.Count - 1; i >= 0; i--)
            {
                if (curves[i] == null)
                {
                    curves.RemoveAt(i);
                    continue;
                }
                point = true;
            }
            return point;
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("EF2825D2-D116-4C03-8837-8E2E173904DE"); }
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.ctoim;
            }
        }
        public override void CreateAttributes()
        {
            m_attributes = new AttributesCustomGorComp(this);
        }

    }
}
