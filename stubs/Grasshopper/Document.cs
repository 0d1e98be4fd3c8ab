// Stand-in for Grasshopper's GH_Document: the objects on the canvas, the solution and the flags of the selection.
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel
{
    public class GH_Document
    {
        private readonly List<GH_ScheduleDelegate> scheduled = new List<GH_ScheduleDelegate>();
        private bool solving;

        public delegate void GH_ScheduleDelegate(GH_Document doc);

        public static bool EnableSolutions { get; set; } = true;

        public IList<IGH_DocumentObject> Objects { get; } = new List<IGH_DocumentObject>();

        public void AddObject(IGH_DocumentObject obj)
        {
            Objects.Add(obj);
            ((GH_DocumentObject)obj).AddedToDocument(this);
        }

        /// <summary>The callback runs once the current solution is over; the delay is not waited.</summary>
        public void ScheduleSolution(int delay, GH_ScheduleDelegate callback)
        {
            scheduled.Add(callback);
        }

        /// <summary>
        /// Solves every expired, enabled component in document order, its sources first, then runs
        /// the scheduled callbacks and solves again what they expired.
        /// </summary>
        public void NewSolution(bool expireAllObjects)
        {
            var components = Objects.OfType<GH_Component>().ToList();
            if (expireAllObjects) components.ForEach(c => c.ExpireSolution(false));
            if (solving || !EnableSolutions) return;
            solving = true;
            try
            {
                while (true)
                {
                    Objects.OfType<GH_Component>().ToList().ForEach(Solve);
                    if (scheduled.Count == 0) break;
                    var callbacks = scheduled.ToList();
                    scheduled.Clear();
                    callbacks.ForEach(callback => callback(this));
                }
            }
            finally
            {
                solving = false;
            }
        }

        private void Solve(GH_Component component)
        {
            if (!component.Expired || component.Locked) return;
            foreach (var source in component.Params.Input.SelectMany(p => p.Sources))
                Solve(source.Owner);
            component.ComputeData();
        }

        /// <summary>Enables or disables the selected components.</summary>
        public void SetEnabledFlags(bool enabled)
        {
            foreach (var component in SelectedComponents())
                component.Locked = !enabled;
            NewSolution(false);
        }

        /// <summary>Shows or hides the preview of the selected components.</summary>
        public void SetPreviewFlags(bool preview)
        {
            foreach (var component in SelectedComponents())
                component.Hidden = !preview;
        }

        private List<GH_Component> SelectedComponents()
        {
            return Objects.OfType<GH_Component>().Where(c => c.Attributes.Selected).ToList();
        }
    }
}
