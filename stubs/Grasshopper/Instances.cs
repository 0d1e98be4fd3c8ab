// Stand-in for Grasshopper's Instances, DataTree<T> and GH_Path: the host's globals and data trees.
using System.Collections.Generic;
using System.Linq;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Data;

namespace Grasshopper
{
    public static class Instances
    {
        public static GH_Canvas ActiveCanvas { get; set; }
        public static GH_DocumentEditor DocumentEditor { get; set; }

        public static void RedrawCanvas()
        {
            ActiveCanvas?.Refresh();
        }
    }

    /// <summary>Items in branches, the branches in the order they were first added to.</summary>
    public class DataTree<T>
    {
        private readonly Dictionary<GH_Path, List<T>> branches = new Dictionary<GH_Path, List<T>>();

        public List<GH_Path> Paths { get; } = new List<GH_Path>();
        public int PathCount => Paths.Count;
        public int DataCount => branches.Values.Sum(b => b.Count);

        public List<T> Branch(GH_Path path)
        {
            // A path with no branch throws here, while Grasshopper's DataTree gives null.
            return branches[path];
        }

        public IEnumerable<T> AllData()
        {
            return Paths.SelectMany(p => branches[p]);
        }

        public void Add(T item, GH_Path path)
        {
            if (!branches.TryGetValue(path, out List<T> branch))
            {
                branches[path] = branch = new List<T>();
                Paths.Add(path);
            }
            branch.Add(item);
        }

        public void Clear()
        {
            branches.Clear();
            Paths.Clear();
        }
    }

}

namespace Grasshopper.Kernel.Data
{
    public class GH_Path
    {
        private readonly int[] indices;

        public GH_Path(params int[] indices)
        {
            this.indices = indices;
        }

        public override bool Equals(object obj)
        {
            return obj is GH_Path other && indices.SequenceEqual(other.indices);
        }

        public override int GetHashCode()
        {
            return indices.Aggregate(17, (h, i) => h * 31 + i);
        }

        public override string ToString()
        {
            return "{" + string.Join(";", indices) + "}";
        }
    }
}
