// Stand-in for RhinoCommon's geometry: points, vectors, planes, transforms, rectangles and polyline curves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// X, Y and Z are read-only on Vector3d and Point3d here, while RhinoCommon lets them be
        /// set.
        /// </summary>
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public static Vector3d operator *(Vector3d v, double t) => new Vector3d(v.X * t, v.Y * t, v.Z * t);
        public static Vector3d operator /(Vector3d v, double t) => new Vector3d(v.X / t, v.Y / t, v.Z / t);
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Point3d Origin => new Point3d(0, 0, 0);
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public override string ToString() => $"{X},{Y},{Z}";
    }

    public struct Plane
    {
        /// <summary>
        /// The axes are kept exactly as given here, whereas RhinoCommon's constructor unitizes them
        /// and makes the Y axis perpendicular to X. So ZAxis is a unit vector only when both axes
        /// are unit and perpendicular, which is why Mirror divides by its length.
        /// </summary>
        public Plane(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin;
            XAxis = xAxis;
            YAxis = yAxis;
        }

        public Point3d Origin { get; }
        public Vector3d XAxis { get; }
        public Vector3d YAxis { get; }
        public Vector3d ZAxis => new Vector3d(XAxis.Y * YAxis.Z - XAxis.Z * YAxis.Y, XAxis.Z * YAxis.X - XAxis.X * YAxis.Z, XAxis.X * YAxis.Y - XAxis.Y * YAxis.X);

        public static Plane WorldXY => new Plane(Point3d.Origin, new Vector3d(1, 0, 0), new Vector3d(0, 1, 0));
        public static Plane WorldZX => new Plane(Point3d.Origin, new Vector3d(0, 0, 1), new Vector3d(1, 0, 0));

        public override string ToString() => $"O({Origin}) X({XAxis.X},{XAxis.Y},{XAxis.Z}) Y({YAxis.X},{YAxis.Y},{YAxis.Z})";
    }

    /// <summary>An affine transform: a 3x3 linear part and a translation.</summary>
    public struct Transform
    {
        private readonly double[,] m;

        private Transform(double[,] m)
        {
            this.m = m;
        }

        /// <summary>The reflection in a plane: p - 2((p - o) . n) n.</summary>
        public static Transform Mirror(Plane plane)
        {
            var n = plane.ZAxis / plane.ZAxis.Length;
            double[] nv = { n.X, n.Y, n.Z };
            double[] o = { plane.Origin.X, plane.Origin.Y, plane.Origin.Z };
            var m = new double[3, 4];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    m[i, j] = (i == j ? 1 : 0) - 2 * nv[i] * nv[j];
                    m[i, 3] += 2 * nv[i] * nv[j] * o[j];
                }
            }
            return new Transform(m);
        }

        public static Transform Scale(Point3d anchor, double factor)
        {
            double[] a = { anchor.X, anchor.Y, anchor.Z };
            var m = new double[3, 4];
            for (int i = 0; i < 3; i++)
            {
                m[i, i] = factor;
                m[i, 3] = a[i] * (1 - factor);
            }
            return new Transform(m);
        }

        public static Transform Translation(Vector3d motion)
        {
            return new Transform(new double[,] { { 1, 0, 0, motion.X }, { 0, 1, 0, motion.Y }, { 0, 0, 1, motion.Z } });
        }

        public static Point3d operator *(Transform t, Point3d p)
        {
            double Row(int i) => t.m[i, 0] * p.X + t.m[i, 1] * p.Y + t.m[i, 2] * p.Z + t.m[i, 3];
            return new Point3d(Row(0), Row(1), Row(2));
        }
    }

    /// <summary>A rectangle on a plane, from the plane's origin along its X and Y axes.</summary>
    public struct Rectangle3d
    {
        public Rectangle3d(Plane plane, double width, double height)
        {
            Plane = plane;
            Width = width;
            Height = height;
        }

        public Plane Plane { get; private set; }
        public double Width { get; private set; }
        public double Height { get; private set; }

        /// <summary>0 at the origin, 1 along X, 2 opposite the origin, 3 along Y.</summary>
        public Point3d Corner(int index)
        {
            return Plane.Origin + Plane.XAxis * (index == 1 || index == 2 ? Width : 0) + Plane.YAxis * (index >= 2 ? Height : 0);
        }

        public bool Transform(Transform xform)
        {
            var origin = xform * Plane.Origin;
            var x = xform * (Plane.Origin + Plane.XAxis * Width) - origin;
            var y = xform * (Plane.Origin + Plane.YAxis * Height) - origin;
            Width = x.Length;
            Height = y.Length;
            Plane = new Plane(origin, Width > 0 ? x / Width : Plane.XAxis, Height > 0 ? y / Height : Plane.YAxis);
            return true;
        }
    }

    /// <summary>
    /// Derives from List&lt;Point3d&gt; here; RhinoCommon's Polyline derives from Point3dList.
    /// </summary>
    public class Polyline : List<Point3d>
    {
        public Polyline(IEnumerable<Point3d> points) : base(points) { }
    }

    /// <summary>A curve given by its vertices, joined by straight segments.</summary>
    public abstract class Curve
    {
        protected Curve(IEnumerable<Point3d> points)
        {
            Points = points.ToList();
        }

        protected List<Point3d> Points { get; private set; }

        public bool Transform(Transform xform)
        {
            Points = Points.Select(p => xform * p).ToList();
            return true;
        }

        /// <summary>The tolerances do not matter here: every curve is made of straight segments.</summary>
        public PolylineCurve ToPolyline(double tolerance, double angleTolerance, double minimumLength, double maximumLength)
        {
            return new PolylineCurve(Points);
        }

        public abstract Curve DuplicateCurve();
    }

    public class LineCurve : Curve
    {
        public LineCurve(Point3d from, Point3d to) : base(new[] { from, to }) { }

        public override Curve DuplicateCurve() => new LineCurve(Points[0], Points[1]);
    }

    public class PolylineCurve : Curve
    {
        public PolylineCurve(IEnumerable<Point3d> points) : base(points) { }

        public Polyline ToPolyline() => new Polyline(Points);

        public override Curve DuplicateCurve() => new PolylineCurve(Points);
    }
}
