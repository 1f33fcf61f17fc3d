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

        /// <summary>Raw mouse input is a Windows device service; the window's own mouse events stand.</summary>
        public void InitRawMouseInput(IntPtr hWnd) { }

        public void SetPressureSink(IPressureSink sink) => this.sink = sink;

        public void ShowOutstandingAllocations() => Console.WriteLine($"meshes outstanding: {Mesh.Outstanding}");
    }
}
