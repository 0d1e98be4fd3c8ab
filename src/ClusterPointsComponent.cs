/*
 * Groups input points into clusters with the Accord K-means or mean shift learners and outputs one
 * tree branch per cluster. Each context-menu handler sets one mode flag true and clears the other
 * two, and expires the solution. The K-means and mean-shift handlers also update the Message
 * label. SolveInstance reads the flags to pick a clustering method. Each method flattens the
 * points to X,Y pairs, learns a model, labels every point and files the original point under a
 * branch path equal to its label. Read and Write store the flags in the saved document so the
 * chosen mode comes back when it is reopened.
 */
using System;
using System.Collections.Generic;
using Accord.MachineLearning;
using Accord.Statistics.Distributions.DensityKernels;
using Grasshopper.Kernel;
using Grasshopper;
using Rhino.Geometry;
using Grasshopper.Kernel.Data;
using System.Windows.Forms;
using GH_IO.Serialization;

namespace WizardComponent
{
    public class ClusterPointsComponent : GH_Component
    {
        /// <summary>
        /// Mode flags tested by SolveInstance; the defaults make a freshly placed component use
        /// K-means.
        /// </summary>
        public bool kmeansEnabled = true;
        public bool miniEnabled = false;
        public bool shiftEnabled = false;
        public ClusterPointsComponent()
          : base("Cluster Points", "ClustPts",
              "Cluster spatial points using K-means algorithm",
              "Display", "Wizard")
        {
            Message = "K-means";
        }

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);
            Menu_AppendSeparator(menu);
            // Each item's check mark comes from its flag, so the menu shows the current mode when
            // it opens.
            ToolStripMenuItem kmeans = Menu_AppendItem(menu, "K-means", KmeansOrder, true, kmeansEnabled);
            ToolStripMenuItem meanShift = Menu_AppendItem(menu, "Mean Shift", ShiftKmeansOrder, true, shiftEnabled);


        }
        /// <summary>
        /// Switches to K-means, updates the label under the component, and ExpireSolution(true)
        /// schedules a new solution so the output is recomputed with the new method.
        /// </summary>
        public void KmeansOrder(object sender, EventArgs e)
        {
            kmeansEnabled = true;
            miniEnabled = false;
            shiftEnabled = false;
            Message = "K-means";
            ExpireSolution(true);
        }

        /// <summary>
        /// Selects the mini-batch flag, clears the other two and re-solves.
        /// </summary>
        public void MiniKmeansOrder(object sender, EventArgs e)
        {
            miniEnabled = true;
            kmeansEnabled = false;
            shiftEnabled = false;
            ExpireSolution(true);
        }

        /// <summary>
        /// Same pattern as KmeansOrder, for mean shift.
        /// </summary>
        public void ShiftKmeansOrder(object sender, EventArgs e)
        {
            shiftEnabled = true;
            kmeansEnabled = false;
            miniEnabled = false;
            Message = "Mean Shift";
            ExpireSolution(true);
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Points are optional, so an unconnected input makes GetDataList fail and
            // SolveInstance exits with no output rather than reporting missing data.
            pManager.AddPointParameter("Points", "", "Spatial points to cluster", GH_ParamAccess.list); //0
            pManager.AddIntegerParameter("Number", "", "Number of clusters to create", GH_ParamAccess.item, 3); //1
            pManager.AddNumberParameter("Bandwidth", "", "The bandwidth (also known as radius) to consider around samples, used only with Mean Shift", GH_ParamAccess.item, 2.0); //2
            pManager[0].Optional = true;
            pManager[2].MutableNickName = false;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Tree access lets each cluster occupy its own branch.
            pManager.AddPointParameter("Points", "", "Clusters of points", GH_ParamAccess.tree); //0
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Point3d> points = new List<Point3d>();
            int numberOfClusters = 3;
            double bandwidth = 2.0;
            // Any input that yields nothing ends the solve before clustering, leaving the output
            // empty.
            if (!DA.GetDataList(0, points)) return;
            if (!DA.GetData(1, ref numberOfClusters)) return;
            if (!DA.GetData(2, ref bandwidth)) return;
            // More clusters than points cannot be formed, so k-means returns and leaves the output
            // empty instead of clustering. Mean shift does not use the count.
            if (kmeansEnabled && numberOfClusters > points.Count)
                return;
            // A zero bandwidth is replaced by 1 before it reaches mean shift; other values pass
            // through unchanged.
            if (bandwidth == 0)
                bandwidth = 1;

            DataTree<Point3d> out_pts = new DataTree<Point3d>();

            // With neither the K-means nor the mean-shift flag set, the empty tree created above
            // is what reaches the output.
            if (kmeansEnabled)
            {
                out_pts = KmeansWay(points, numberOfClusters);
            }
            else if (shiftEnabled)
            {
                out_pts = MeanShiftWay(points, bandwidth);
            }

            DA.SetDataTree(0, out_pts);
        }

        private DataTree<Point3d> KmeansWay(List<Point3d> points,
            int numberOfClusters)
        {
            // Only X and Y feed the learner, so points that differ only in Z land in the same
            // spot; the output still carries the full original Point3d.
            double[][] input = new double[points.Count][];

            for (int i = 0; i < points.Count; i++)
            {
                input[i] = new double[] { points[i].X, points[i].Y };
            }

            // Guards a zero or negative count: a Number of -2 becomes 1, giving a single branch
            // {0} holding every point. Counts above the point total never get here because
            // SolveInstance returns first.
            if (numberOfClusters < 1)
                numberOfClusters = 1;

            var kmeans_clst = new KMeans(numberOfClusters);

            var clusters = kmeans_clst.Learn(input); // Compute the model (cluster centroids)

            // Decide returns one cluster index per input row, in input order, so labels[i] belongs
            // to points[i].
            int[] labels = clusters.Decide(input);

            DataTree<Point3d> out_pts = new DataTree<Point3d>();

            for (int i = 0; i < labels.Length; i++)
            {
                // The label becomes the branch path: labels [0,1,0] put points 0 and 2 in {0} and
                // point 1 in {1}.
                out_pts.Add(points[i], new GH_Path(labels[i]));
            }

            return out_pts;
        }

        private DataTree<Point3d> MiniKmeansWay(List<Point3d> points,
            int numberOfClusters, int batchSize)
        {
            double[][] input = new double[points.Count][];

            for (int i = 0; i < points.Count; i++)
            {
                input[i] = new double[] { points[i].X, points[i].Y };
            }

            if (numberOfClusters < 1)
                numberOfClusters = 1;

            // batchSize is the number of samples each mini-batch update draws.
            var minikmeans_clst = new MiniBatchKMeans(numberOfClusters, batchSize);

            var clusters = minikmeans_clst.Learn(input); // Compute the model (cluster centroids)

            int[] labels = clusters.Decide(input);

            DataTree<Point3d> out_pts = new DataTree<Point3d>();

            for (int i = 0; i < labels.Length; i++)
            {
                out_pts.Add(points[i], new GH_Path(labels[i]));
            }

            return out_pts;
        }

        private DataTree<Point3d> MeanShiftWay(List<Point3d> points,
            double bandwidth)
        {
            double[][] input = new double[points.Count][];

            for (int i = 0; i < points.Count; i++)
            {
                input[i] = new double[] { points[i].X, points[i].Y };
            }

            // With a uniform kernel every sample within Bandwidth counts equally; the number of
            // clusters comes from the data and the bandwidth, not from the Number input.
            var ms = new MeanShift()
            {
                Kernel = new UniformKernel(),
                Bandwidth = bandwidth
            };

            var clusters = ms.Learn(input);  // Compute the model (cluster centroids)

            int[] labels = clusters.Decide(input);

            DataTree<Point3d> out_pts = new DataTree<Point3d>();

            for (int i = 0; i < labels.Length; i++)
            {
                out_pts.Add(points[i], new GH_Path(labels[i]));
            }

            return out_pts;

        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.cluster;
            }
        }

        public override GH_Exposure Exposure
        {
            // Places the component in the seventh section of its toolbar panel.
            get { return GH_Exposure.septenary; }
    }

    public override Guid ComponentGuid
    {
        // This GUID identifies the component in saved documents, so it has to stay the same for
        // existing files to load it.
        get { return new Guid("C5046CDC-E071-4AF3-8A54-1EFCDE774814"); }
    }
        public override void CreateAttributes()
    {
        // This component and CurveToBitmapComponent both use AttributesCustomGorComp as their
        // attributes.
        m_attributes = new AttributesCustomGorComp(this);
    }
    public override bool Read(GH_IReader reader)
    {
        // Each flag is read only when its key exists, so a file without a key keeps the field's
        // current value. Message changes here only for mean shift; otherwise the constructor's
        // K-means label stays.
        if (reader.ItemExists("KmeansAlgorithm"))
            kmeansEnabled = reader.GetBoolean("KmeansAlgorithm");
        if (reader.ItemExists("MiniAlgorithm"))
            miniEnabled = reader.GetBoolean("MiniAlgorithm");
        if (reader.ItemExists("ShiftAlgorithm"))
            shiftEnabled = reader.GetBoolean("ShiftAlgorithm");
        if (shiftEnabled)
            Message = "Mean Shift";

        return base.Read(reader);
    }

    public override bool Write(GH_IWriter writer)
    {
        // Key names must match the ones tested in Read.
        writer.SetBoolean("KmeansAlgorithm", kmeansEnabled);
        writer.SetBoolean("MiniAlgorithm", miniEnabled);
        writer.SetBoolean("ShiftAlgorithm", shiftEnabled);

        return base.Write(writer);
    }
    }
}
