// Stand-in for Rhino's document: the active viewport's construction plane and the picture frames added to it.
using System;
using System.Collections.Generic;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace Rhino
{
    public class RhinoDoc
    {
        /// <summary>The document the host has open.</summary>
        public static RhinoDoc ActiveDoc { get; set; }

        public ViewTable Views { get; } = new ViewTable();
        public ObjectTable Objects { get; } = new ObjectTable();
    }
}

namespace Rhino.Display
{
    public class RhinoView
    {
        public RhinoViewport ActiveViewport { get; } = new RhinoViewport();
    }

    public class RhinoViewport
    {
        public ConstructionPlane ConstructionPlane { get; set; } = new ConstructionPlane(Plane.WorldXY);

        public ConstructionPlane GetConstructionPlane() => ConstructionPlane;
    }
}

namespace Rhino.DocObjects
{
    public class ConstructionPlane
    {
        public ConstructionPlane(Plane plane)
        {
            Plane = plane;
        }

        public Plane Plane { get; }
    }

    public class ViewTable
    {
        public RhinoView ActiveView { get; } = new RhinoView();

        public int RedrawCount { get; private set; }

        /// <summary>Nothing is drawn here: the stand-in only counts the requests.</summary>
        public void Redraw() => RedrawCount++;
    }

    /// <summary>A picture frame object: an image file shown on a plane at a size.</summary>
    public class PictureFrame
    {
        public Guid Id { get; } = Guid.NewGuid();
        public Plane Plane { get; set; }
        public string FilePath { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class ObjectTable
    {
        public List<PictureFrame> PictureFrames { get; } = new List<PictureFrame>();

        public Guid AddPictureFrame(Plane plane, string texturePath, bool asMesh, double width, double height, bool selfIllumination, bool embedBitmap)
        {
            var frame = new PictureFrame { Plane = plane, FilePath = texturePath, Width = width, Height = height };
            PictureFrames.Add(frame);
            return frame.Id;
        }
    }
}
