// Replacement for Accord.NET's clusterers: KMeans, MiniBatchKMeans, MeanShift and the uniform density kernel.
using System;
using System.Collections.Generic;
using System.Linq;
using Accord.Statistics.Distributions.DensityKernels;

namespace Accord.MachineLearning
{
    /// <summary>Cluster centres; a sample belongs to the nearest one.</summary>
    public class KMeansClusterCollection
    {
        public KMeansClusterCollection(double[][] centroids)
        {
            Centroids = centroids;
        }

        public double[][] Centroids { get; }

        public int[] Decide(double[][] input)
        {
            return input.Select(x => Nearest(Centroids, x)).ToArray();
        }

        internal static double Distance2(double[] a, double[] b)
        {
            double sum = 0;
            for (int i = 0; i < a.Length; i++) sum += (a[i] - b[i]) * (a[i] - b[i]);
            return sum;
        }

        internal static int Nearest(double[][] centres, double[] x)
        {
            int best = 0;
            for (int c = 1; c < centres.Length; c++)
                if (Distance2(centres[c], x) < Distance2(centres[best], x)) best = c;
            return best;
        }

        /// <summary>k-means++ seeding: each next centre is drawn with a chance that grows with its squared distance.</summary>
        internal static double[][] Seed(double[][] x, int k, Random random)
        {
            var centres = new List<double[]> { (double[])x[random.Next(x.Length)].Clone() };
            while (centres.Count < k)
            {
                double[] d2 = x.Select(p => centres.Min(c => Distance2(c, p))).ToArray();
                double r = random.NextDouble() * d2.Sum();
                int i = 0;
                while (i < x.Length - 1 && (r -= d2[i]) > 0) i++;
                centres.Add((double[])x[i].Clone());
            }
            return centres.ToArray();
        }
    }

    /// <summary>Lloyd's k-means from a seeded k-means++ start, so runs repeat.</summary>
    public class KMeans
    {
        public KMeans(int k)
        {
            K = k;
        }

        public int K { get; }
        public int MaxIterations { get; set; } = 100;

        public KMeansClusterCollection Learn(double[][] x)
        {
            var centres = KMeansClusterCollection.Seed(x, K, new Random(0));
            for (int iteration = 0; iteration < MaxIterations; iteration++)
            {
                int[] labels = x.Select(p => KMeansClusterCollection.Nearest(centres, p)).ToArray();
                bool moved = false;
                for (int c = 0; c < K; c++)
                {
                    var members = x.Where((p, i) => labels[i] == c).ToList();
                    if (members.Count == 0) continue;
                    double[] mean = Enumerable.Range(0, x[0].Length).Select(d => members.Average(p => p[d])).ToArray();
                    moved |= KMeansClusterCollection.Distance2(mean, centres[c]) > 0;
                    centres[c] = mean;
                }
                if (!moved) break;
            }
            return new KMeansClusterCollection(centres);
        }
    }

    /// <summary>k-means updated from random batches of BatchSize samples, each centre moving by 1/its count.</summary>
    public class MiniBatchKMeans
    {
        public MiniBatchKMeans(int k, int batchSize)
        {
            K = k;
            BatchSize = batchSize;
        }

        public int K { get; }
        public int BatchSize { get; }
        public int MaxIterations { get; set; } = 100;

        public KMeansClusterCollection Learn(double[][] x)
        {
            var random = new Random(0);
            var centres = KMeansClusterCollection.Seed(x, K, random);
            var counts = new int[K];
            for (int iteration = 0; iteration < MaxIterations; iteration++)
            {
                var batch = Enumerable.Range(0, Math.Max(1, BatchSize)).Select(_ => x[random.Next(x.Length)]).ToList();
                foreach (var p in batch)
                {
                    int c = KMeansClusterCollection.Nearest(centres, p);
                    double rate = 1.0 / ++counts[c];
                    for (int d = 0; d < p.Length; d++) centres[c][d] += rate * (p[d] - centres[c][d]);
                }
            }
            return new KMeansClusterCollection(centres);
        }
    }

    /// <summary>The modes that mean shift found; a sample belongs to the mode it climbs to.</summary>
    public class MeanShiftClusterCollection
    {
        private readonly MeanShift owner;

        internal MeanShiftClusterCollection(MeanShift owner, double[][] modes)
        {
            this.owner = owner;
            Modes = modes;
        }

        public double[][] Modes { get; }

        public int[] Decide(double[][] input)
        {
            return input.Select(x => KMeansClusterCollection.Nearest(Modes, owner.Climb(x))).ToArray();
        }
    }

    /// <summary>Each sample climbs to the kernel-weighted mean of the samples within Bandwidth until it stops.</summary>
    public class MeanShift
    {
        private double[][] samples;

        public IRadiallySymmetricKernel Kernel { get; set; } = new UniformKernel();
        public double Bandwidth { get; set; } = 1;
        public int MaxIterations { get; set; } = 100;

        public MeanShiftClusterCollection Learn(double[][] x)
        {
            samples = x;
            var modes = new List<double[]>();
            foreach (var mode in x.Select(Climb))
                if (!modes.Any(m => Math.Sqrt(KMeansClusterCollection.Distance2(m, mode)) < Bandwidth))
                    modes.Add(mode);
            return new MeanShiftClusterCollection(this, modes.ToArray());
        }

        internal double[] Climb(double[] start)
        {
            double[] current = (double[])start.Clone();
            for (int iteration = 0; iteration < MaxIterations; iteration++)
            {
                var next = new double[current.Length];
                double total = 0;
                foreach (var s in samples)
                {
                    double w = Kernel.Function(KMeansClusterCollection.Distance2(s, current) / (Bandwidth * Bandwidth));
                    total += w;
                    for (int d = 0; d < s.Length; d++) next[d] += w * s[d];
                }
                if (total == 0) break;
                for (int d = 0; d < next.Length; d++) next[d] /= total;
                bool still = KMeansClusterCollection.Distance2(next, current) < 1e-12;
                current = next;
                if (still) break;
            }
            return current;
        }
    }
}

namespace Accord.Statistics.Distributions.DensityKernels
{
    /// <summary>A kernel of the squared distance over the squared bandwidth.</summary>
    public interface IRadiallySymmetricKernel
    {
        double Function(double z);
    }

    /// <summary>Every sample within the radius weighs the same.</summary>
    public class UniformKernel : IRadiallySymmetricKernel
    {
        public double Function(double z) => z <= 1 ? 1 : 0;
    }
}
