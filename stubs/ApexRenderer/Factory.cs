// Stands in for the native graphics library (GarbeLio.BIM.Graphics.NN.dll): its factory, its general services, and the mesh exports DirectX binds.
using System;
using System.Runtime.InteropServices;
using Apex;

namespace ApexRenderer
{
    public class Factory : IFactory
    {
        /// <summary>
        /// What DirectX.CreateFactory does where the native library can't be loaded: binds the
        /// managed mesh functions in place of the exports and hands out this factory.
        /// </summary>
        internal static IFactory Create()
        {
            DirectX.MeshClippedByPlanes = Mesh.ClippedByPlanes;
            DirectX.MeshClippedByPlanesWorldPlunger = Mesh.ClippedByPlanesWorldPlunger;
            DirectX.MeshGetStats = Mesh.GetStats;
            DirectX.MeshGetData = Mesh.GetData;
            DirectX.MeshAddLod = Mesh.AddLod;
            return new Factory();
        }

        public IMatrixProcessor CreateMatrixProcessor() => new MatrixProcessor();
        public IGeneral CreateGeneral() => new General();
        public IDC CreateBaseDC(IntPtr hWnd, IDCSink sink) => new DC(sink);
    }

    public class General : IGeneral
    {
        IPressureSink sink;

        public void ConsoleWriteLine(string message) => Console.WriteLine(message);

        /// <summary>Raw mouse input is a Windows device service; the drawing context reads the cursor's movement instead.</summary>
        public void InitRawMouseInput(IntPtr hWnd) { }

        public void SetPressureSink(IPressureSink sink) => this.sink = sink;

        public void ShowOutstandingAllocations() => Console.WriteLine($"meshes outstanding: {Mesh.Outstanding}");

        public double AdaptiveRungeKutta1D(double from, double to, odeFunction1D f, double maxStep, double eps)
            => Integrate(from, to, s => new[] { f(s) }, maxStep, eps)[0];

        public WideVector2 AdaptiveRungeKutta2D(double from, double to, Func<double, WideVector2> f, double maxStep, double eps)
        {
            var sum = Integrate(from, to, s => { var v = f(s); return new[] { v.X, v.Y }; }, maxStep, eps);
            return new WideVector2(sum[0], sum[1]);
        }

        /// <summary>
        /// Integrates f over [from, to] in equal steps no longer than maxStep, each by adaptive
        /// Simpson's rule until the halves agree within eps (scaled to the step's share).
        /// </summary>
        static double[] Integrate(double from, double to, Func<double, double[]> f, double maxStep, double eps)
        {
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(to - from) / maxStep));
            double h = (to - from) / steps;
            var total = new double[f(from).Length];
            for (int i = 0; i < steps; i++)
            {
                double a = from + i * h, b = a + h;
                double[] fa = f(a), fb = f(b), fm = f((a + b) / 2);
                var part = Simpson(f, a, b, fa, fm, fb, Whole(a, b, fa, fm, fb), eps / steps, 20);
                for (int k = 0; k < total.Length; k++)
                    total[k] += part[k];
            }
            return total;
        }

        static double[] Whole(double a, double b, double[] fa, double[] fm, double[] fb)
        {
            var r = new double[fa.Length];
            for (int k = 0; k < r.Length; k++)
                r[k] = (b - a) / 6 * (fa[k] + 4 * fm[k] + fb[k]);
            return r;
        }

        static double[] Simpson(Func<double, double[]> f, double a, double b, double[] fa, double[] fm, double[] fb, double[] whole, double eps, int depth)
        {
            double m = (a + b) / 2;
            double[] flm = f((a + m) / 2), frm = f((m + b) / 2);
            double[] left = Whole(a, m, fa, flm, fm), right = Whole(m, b, fm, frm, fb);
            double error = 0;
            for (int k = 0; k < whole.Length; k++)
                error = Math.Max(error, Math.Abs(left[k] + right[k] - whole[k]));
            if (depth <= 0 || error <= 15 * eps)
            {
                var r = new double[whole.Length];
                for (int k = 0; k < r.Length; k++)
                    r[k] = left[k] + right[k] + (left[k] + right[k] - whole[k]) / 15;
                return r;
            }
            var l = Simpson(f, a, m, fa, flm, fm, left, eps / 2, depth - 1);
            var rr = Simpson(f, m, b, fm, frm, fb, right, eps / 2, depth - 1);
            for (int k = 0; k < l.Length; k++)
                l[k] += rr[k];
            return l;
        }
    }
}
