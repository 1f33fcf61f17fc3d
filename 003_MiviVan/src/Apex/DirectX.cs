/*
 * Loads a native graphics library that matches the process bitness, binds its exported factory and
 * mesh functions to delegates, and builds per-thread factory, matrix-processor and general objects
 * the first time each thread asks for them. Loading tries up to three directories and stops at the
 * first one where the library file exists. If loading fails, it builds a problem report, copies it
 * to the clipboard and throws. CreateFactory catches that: interop not-found errors fall back to
 * the managed renderer factory, and any other error is shown in a message box. Native memory use
 * reported through PressureSink is passed on to the garbage collector, and Build3DMesh keeps
 * process-wide mesh counters.
 */
using MiviVan;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace Apex
{
    internal static class DirectX
    {
        // managed wrapper for manual memory management
        public class PressureSink : IPressureSink
        {
            /// <summary>
            /// Highest running total seen since the total last dropped to zero; only ApplyPressure
            /// changes it.
            /// </summary>
            long peakPressure = 0;

            public void CSharpSayHello()
            {
                MessageBox.Show("c# hello");
            }

            /// <summary>
            /// A positive byte count adds GC pressure and may raise the peak. A negative count
            /// removes the same amount, so bytes = -4096 removes 4096, and a running total of zero
            /// resets the peak. Zero does nothing.
            /// </summary>
            public void ApplyPressure(int bytes, long totalAfter)
            {
                if (bytes > 0)
                {
                    GC.AddMemoryPressure(bytes);
                    if (totalAfter > peakPressure)
                    {
                        peakPressure = totalAfter;
                    }
                }
                if (bytes < 0)
                {
                    GC.RemoveMemoryPressure(-bytes);
                    if (totalAfter == 0)
                    {
                        peakPressure = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Full path built by the latest AttemptLoad call, so after loading it names the last
        /// library file that was tried.
        /// </summary>
        public static string graphicsDLL;

        // for when any DirectX object will do, to prepare or own a device 
        internal static ThreadLocal<PerThreadCOMObjects> threadCOMObjects = new ThreadLocal<PerThreadCOMObjects>(() => new PerThreadCOMObjects());
        /// <summary>
        /// Each thread gets its own set, created lazily by threadCOMObjects on first access to
        /// Value; no object here is shared between threads.
        /// </summary>
        public class PerThreadCOMObjects
        {
            public IFactory Factory;
            public IMatrixProcessor MatrixProcessor;
            public IGeneral General;

            PressureSink sink;

            public PerThreadCOMObjects()
            {
                // In the designer nothing is created and every field stays null.
                if (Plan.View.IsDesignMode())
                    return;

                Factory = CreateFactory();
                MatrixProcessor = Factory.CreateMatrixProcessor();
                General = Factory.CreateGeneral();

                // The sink lives as long as this object, and registering it routes native
                // allocation reports into ApplyPressure.
                sink = new PressureSink();
                General.SetPressureSink(sink);

                StatsOptions.NoticePowerEvents();
            }
        }

        /// <summary>
        /// Matches the exported factory entry point: an int status is returned and the factory is
        /// written through the out parameter.
        /// </summary>
        delegate int CreateFactoryFn(out IFactory p);

        /// <summary>
        /// Returns the handle of the loaded library or throws. The first line of
        /// "&lt;bits&gt;R.txt" names an alternative directory, then
        /// "&lt;assemblyDir&gt;\&lt;bits&gt;", then the assembly directory itself; each fallback
        /// runs only while no candidate file has been found.
        /// </summary>
        private static IntPtr LoadGraphicsDLL()
        {
            string assemblyDir = Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(typeof(DirectX)).Location);
            // For example, a 64-bit process looks for "GarbeLio.BIM.Graphics.64.dll" and
            // "64R.txt".
            int nbBits = IntPtr.Size * 8;

            string nameOnly = "GarbeLio.BIM.Graphics." + nbBits + ".dll";
            IntPtr libPtr = IntPtr.Zero;
            int err = 0;
            List<string> attempts = new List<string>();

            string dir = null;
            bool loadedOk = false;

            // first we are looking for such a .txt in our own directory
            string txtName = string.Format("{0}\\{1}R.txt", assemblyDir, nbBits);
            if (File.Exists(txtName))
            {
                // which works as an alternate directory from this one to search in
                dir = AttemptLoad(File.ReadLines(txtName).FirstOrDefault(), out loadedOk, ref nameOnly, ref attempts, ref libPtr, ref err);
            }

            // for example for shipped libraries: no .txt needed if you put the treatise in a certain way
            if (string.IsNullOrEmpty(dir))
                dir = AttemptLoad(assemblyDir + "\\" + nbBits, out loadedOk, ref nameOnly, ref attempts, ref libPtr, ref err);

            // for developer's working directory
            if (string.IsNullOrEmpty(dir))
                dir = AttemptLoad(assemblyDir, out loadedOk, ref nameOnly, ref attempts, ref libPtr, ref err);

            // loadedOk reflects only the last attempt. A file that was found but failed to load
            // stops the search, so this reports "found but could not load" rather than trying the
            // next directory.
            if (!loadedOk)
            {
                // get ready to have a problem report copied to your clipboard for a later email to the developer, to make things easier than an unspecific "32/64 bit error" dialog box
                string oopsText;

                // An empty dir means no candidate file existed anywhere, so the report lists every
                // path that was tried, in order.
                if (string.IsNullOrEmpty(dir))
                {
                    oopsText = Assembly.GetExecutingAssembly().Location + "\n" + Language.Lookup("CouldntFindLibrary") + "\n";

                    foreach (string dirAttempt in attempts)
                        oopsText += dirAttempt + "\n";
                }
                else
                {
                    string template = Language.Lookup("XFoundYButCouldNotLoadIt");

                    // Guarantees a template that places the library path; a translation without
                    // {1} would leave the path out of the report.
                    if (!template.Contains("{1}"))
                        template = "{0} found {1} but could not load it.";

                    // attempts.Last() is the path that was found, because the search stops at that
                    // attempt.
                    oopsText = string.Format(template, Assembly.GetExecutingAssembly().Location, attempts.Last());

                    // Identify the two common errors that we can actually do something different about and explain things better
                    switch(err)
                    {
                        case 126: // module not found
                        case 193: // bad executable format
                            oopsText += "\n\n" + Language.Lookup("RedistributablesMayBeMissing") + "  " + string.Format(Language.Lookup("VersionNeedsToBeInSameDirectory"), nbBits, "d3dcompiler_47.dll");

                            // The name of the extra required library depends on bitness, and a
                            // line is added only when it is absent from the directory where the
                            // graphics library was found.
                            var amdRequired = nbBits == 64
                                ? "amd_ags_x64.dll"
                                : "amd_ags_x32.dll";

                            if (!File.Exists(dir + "\\" + amdRequired))
                            {
                                oopsText += "\n" + string.Format(Language.Lookup("SoDoesX"), amdRequired);
                            }

                            break;
                    }
                }

                // err is the Win32 error captured straight after the last LoadLibraryEx call.
                oopsText += "\n" + Language.Lookup("LastErrorCodeWas") + " " + err + ": " + new Win32Exception(err).Message;

                // The report goes to the clipboard before the throw, so it survives even though
                // CreateFactory only shows it in a message box.
                Clipboard.SetText(oopsText);                
                throw new Exception(oopsText);
            }

            return libPtr;
        }

        /// <summary>
        /// Records the candidate path, points the DLL search directory at dir so the library's own
        /// dependencies resolve there, and tries to load it. loadedOk and err are always set. The
        /// return value is dir only when the file exists, which is what tells the caller to stop
        /// searching.
        /// </summary>
        private static string AttemptLoad(string dir, out bool loadedOk, ref string nameOnly, ref List<string> attempts, ref IntPtr libPtr, ref int err)
        {
            graphicsDLL = dir + "\\" + nameOnly;
            bool fileExists = File.Exists(graphicsDLL);
            attempts.Add(graphicsDLL);

            // Make it so that any support loaded to satisfy dependencies such as DirectX and DirectX9 and Pix are put in the graphics directory
            Win32.SetDllDirectory(dir);

            libPtr = Win32.LoadLibraryEx(graphicsDLL, IntPtr.Zero, 0);

            err = Marshal.GetLastWin32Error();
            loadedOk = !libPtr.Equals(IntPtr.Zero);

            if (!fileExists)
                return null;

            return dir;
        }

        /// <summary>
        /// Resolves an export by name and wraps it as a delegate of type T; a missing export throws
        /// an exception that includes the name.
        /// </summary>
        public static T GetFn<T>(IntPtr library, string fnName) where T : Delegate
        {
            var fnRef = Win32.GetProcAddress(library, fnName);

            if (fnRef.Equals(IntPtr.Zero))
                throw new Exception("Couldn't get " + fnName + " address in graphics library");

            T managed = Marshal.GetDelegateForFunctionPointer<T>(fnRef);

            if (managed.Equals(IntPtr.Zero))
                throw new Exception("Couldn't get " + fnName + " delegate");

            return managed;
        }

        /// <summary>
        /// Assigned by LocateMeshFunctions on every successful CreateFactory call and null before
        /// the first one. The field names double as export names through nameof, so renaming a
        /// field changes which export is looked up.
        /// </summary>
        public static MeshClippedByPlanesFn MeshClippedByPlanes;
        public static MeshClippedByPlanesWorldPlungerFn MeshClippedByPlanesWorldPlunger;
        public static MeshGetStatsFn MeshGetStats;
        public static MeshGetDataFn MeshGetData;
        public static MeshAddLodFn MeshAddLod;

        private static void LocateMeshFunctions(IntPtr library)
        {
            MeshClippedByPlanes = GetFn<MeshClippedByPlanesFn>(library, nameof(MeshClippedByPlanes));
            MeshClippedByPlanesWorldPlunger = GetFn<MeshClippedByPlanesWorldPlungerFn>(library, nameof(MeshClippedByPlanesWorldPlunger));
            MeshGetStats = GetFn<MeshGetStatsFn>(library, nameof(MeshGetStats));
            MeshGetData = GetFn<MeshGetDataFn>(library, nameof(MeshGetData));
            MeshAddLod = GetFn<MeshAddLodFn>(library, nameof(MeshAddLod));
        }

        /// <summary>
        /// Order matters: the library is loaded, then the factory export and every mesh export are
        /// resolved, and only then is the factory created. A missing export therefore fails before
        /// any factory exists.
        /// </summary>
        public static IFactory CreateFactory()
        {
            try
            {
                IntPtr library = LoadGraphicsDLL();
                var fnCreateFactory = GetFn<CreateFactoryFn>(library, nameof(CreateFactory));
                
                LocateMeshFunctions(library);

                fnCreateFactory.Invoke(out IFactory f);
                return f;
            }
            catch (Exception x) when (x is DllNotFoundException || x is EntryPointNotFoundException)
            {
                // No Windows library loader (Mono off Windows): the managed stand-in renderer.
                return ApexRenderer.Factory.Create();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message + "\n\n" + x.StackTrace, x.GetType().ToString());
                return null;
            }
        }

        /// <summary>
        /// Unlike Factory, this does not catch, so errors from building the thread's objects
        /// propagate to the caller.
        /// </summary>
        public static IGeneral General
        {
            get
            {
                return threadCOMObjects.Value.General;
            }
        }

        /// <summary>
        /// Any exception while creating or reading this thread's objects is reported as null.
        /// </summary>
        public static IFactory Factory
        {
            get
            {
                try
                {
                    return threadCOMObjects.Value.Factory;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The fill is drawn first so the outline sits on top of it.
        /// </summary>
        public static void FillDrawRectangle(this IDC dc, float x, float y, float dx, float dy)
        {
            dc.FillRectangle(x, y, dx, dy);
            dc.DrawRectangle(x, y, dx, dy);
        }

        public static void FillDrawRectangle(this IDC dc, in Vector2 p, in Vector2 d)
        {
            dc.FillRectangle(p.X, p.Y, d.X, d.Y);
            dc.DrawRectangle(p.X, p.Y, d.X, d.Y);
        }

        public static void FillDrawRoundRect(this IDC dc, float x, float y, float dx, float dy, float r1, float r2)
        {
            dc.FillRoundRect(x, y, dx, dy, r1, r2);
            dc.DrawRoundRect(x, y, dx, dy, r1, r2);
        }

        /// <summary>
        /// Measures the whole string, from index 0 for s.Length characters; a null string throws.
        /// </summary>
        public static float FontMeasure(this IDC dc, string s)
        {
            return dc.FontMeasure(s, 0, s.Length);
        }

        /// <summary>
        /// Each delegate's calling convention must match its native export; the two clipping
        /// functions use Cdecl while the others use StdCall.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool MeshAddLodFn(IntPtr mesh, uint nIndices, [In, MarshalAs(UnmanagedType.LPArray)] uint[] indices, uint[] triColours);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void MeshGetStatsFn(IntPtr pMesh, ref int indCount, ref int vertCount, ref int faceCount);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void MeshGetDataFn(IntPtr mesh,
            [Out, MarshalAs(UnmanagedType.LPArray)] uint[] indices, 
            [Out, MarshalAs(UnmanagedType.LPArray)] Vector3[] positions, 
            [Out, MarshalAs(UnmanagedType.LPArray)] uint[] faceColours);

        /// <summary>
        /// Sequential layout with a position followed by a 4-byte packed normal; the field order
        /// and sizes define the marshalled layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public readonly struct Vertex
        {
            public readonly Vector3 Pos;
            private readonly uint Normal;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int MeshClippedByPlanesFn(IntPtr pMesh,
            [In, MarshalAs(UnmanagedType.LPArray)] Vector4[] objectPreClipPlanes, int nPreClipPlanes,
            [In, MarshalAs(UnmanagedType.LPArray)] Vector4[] objectSpacePlanes, int nPlanes,
            Vector4 plungerPlaneObjectSpace, ref Vector3 bestPos, ref Vector3 nonUnitNormal
            );

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int MeshClippedByPlanesWorldPlungerFn(IntPtr pMesh,
            [In, MarshalAs(UnmanagedType.LPArray)] Vector4[] objectPreClipPlanes, int nPreClipPlanes,
            [In, MarshalAs(UnmanagedType.LPArray)] Vector4[] objectSpacePlanes, int nPlanes,
            Vector4 plungerPlaneWorldSpace, ref Matrix44 objectToWorld, ref Vector3 bestPos, ref Vector3 nonUnitNormal);

        /// <summary>
        /// Updates the stats counters and then hands the buffers to the device context. Smooth
        /// meshes count their vertices once; angular meshes add verts.Length to both the before and
        /// after totals.
        /// </summary>
        public static void Build3DMesh(this IDC dc, MeshWrapper mesh, Vector3[] verts, uint[] indices,
            uint[] triColours, bool smooth)
        {
            if (smooth)
            {
                smoothVertsEver += verts.Length;
                smoothMeshesEver++;
            }
            else
            {
                angularVertsBeforeEver += verts.Length;
                angularMeshesEver++;
                angularVertsAfterEver += verts.Length;
            }

            dc.InitMeshBuffers(mesh.ptr, (uint)verts.Length, verts, (uint)indices.Length, indices, triColours, smooth);
        }

        // for stats gathering
        public static int smoothVertsEver = 0;
        public static int smoothMeshesEver = 0;
        public static int angularVertsBeforeEver = 0;
        public static int angularVertsAfterEver = 0;
        public static int angularMeshesEver = 0;
    }
}
