/*
 * Wraps native handles from an IDC drawing context (meshes, fonts, silhouettes, textures, render
 * targets, depth-stencil buffers) in managed objects that know how to create, bind and free them.
 * The base constructor registers each wrapper in an optional list, then calls the virtual Create
 * and Use, so these run before any derived constructor body. Native release goes through
 * DisposeUnmanaged, alone or for a whole list through DeleteListContents, which clears the handle
 * so a second call does nothing. Render and depth targets skip Create and allocate in their own
 * constructors instead.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Windows.Forms;

namespace Apex
{

    public abstract class IWrapper<T> : IDisposable
    {
        public IDC dc {get;private set;}

        public T ptr;

        public string name;

        /// <summary>
        /// The wrapper is added to the list before creation, so it is tracked even if Create
        /// throws. A failing Create or Use shows a message box and construction carries on, leaving
        /// ptr at its default if Create failed.
        /// </summary>
        public IWrapper(IDC dc, string name, List<IWrapper<T>> list, bool create=true)
        {
            this.dc = dc;

            this.name = name;

            if(list!=null)
            list.Add(this); // Track ourselves

            // With create false, neither Create nor Use runs; the derived constructor must set ptr
            // itself.
            if (!create)
                return;

            try
            {
                this.ptr = Create(name); // call virtual function
            }
            catch (Exception ex)
            {
                MessageBox.Show("IWrapper construction exception (Create): " + ex.Message);
            }

            try
            {
                Use();
            }
            catch (Exception ex)
            {
                MessageBox.Show("IWrapper construction exception (Use): " + ex.Message);
            }
        }


        /// <summary>
        /// The list is emptied after every entry has released its handle, so the same list can be
        /// refilled afterwards.
        /// </summary>
        public static void DeleteListContents(List<IWrapper<T>> list)
        {
            // The list doesn't know too much about what a font or a mesh does,
            // so each wrapper deletes its own unmanaged resource.

            foreach (var w in list)
                w.DisposeUnmanaged();
            list.Clear();
        }


        #region IDisposable Members

        /// <summary>
        /// Dispose() calls Dispose(true).
        /// Unmanaged dtor also calls Dispose(false).
        /// So Dispose(bool) can be called two ways.
        /// 
        /// </summary>
        public void Dispose()
        {
            Dispose(true); // This is the only public interface to call Dispose(true) - then we tell GC not to finalise us.
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// The base does nothing here, so Dispose and the finaliser free no native handle;
        /// DisposeUnmanaged does that.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Checking against default(T) makes repeat calls harmless: after the first, ptr is default
        /// and DestroyUnmanaged is skipped.
        /// </summary>
        public void DisposeUnmanaged()
        {
            if (!EqualityComparer<T>.Default.Equals(ptr, default(T)))
            {
                DestroyUnmanaged();
                ptr = default(T);
            }
        }

        public abstract T Create(string name);


        public abstract void DestroyUnmanaged();

        ~IWrapper()
        {
            // This lets the finaliser call us
            Dispose(false);
        }

        public abstract void Use();
    }

    public class MeshWrapper : IWrapper<nint>
    {
        public MeshCollection Collection { get; private set; }


        public override void Use()
        {
        }

        public override nint Create(string name)
        {
            nint result = dc.NewMesh(name);
            return result;
        }

        public override string ToString()
        {
            return "Mesh: " + name;
        }
        public override void DestroyUnmanaged()
        {
            if (ptr != IntPtr.Zero)
                dc.DeleteMesh(ptr);
            ptr = IntPtr.Zero;
        }

        /// <summary>
        /// Returns -1 when there is no context or no mesh handle; otherwise it asks the context
        /// with LodMode.Max on every read.
        /// </summary>
        public int IndexCount
        {
            get
            {
                if (dc == null || ptr == IntPtr.Zero)
                    return -1;

                dc.GetMeshStats(ptr, out int indexCount, out int vertexCount, out int colourCount, Plan.View.LodMode.Max);

                return indexCount;
            }
        }

        public int VertexCount
        {
            get
            {
                if (dc == null || ptr == IntPtr.Zero)
                    return -1;

                dc.GetMeshStats(ptr, out int indexCount, out int vertexCount, out int colourCount, Plan.View.LodMode.Max);

                return vertexCount;
            }
        }

        public MeshWrapper(IDC dc, string name, System.Collections.Generic.List<IWrapper<nint>> list,MeshCollection collection) : base(dc, name, list, true)
        {
            Collection = collection;

        }

        /// <summary>
        /// Reads the mesh back from the context and builds a Geometry of triangles. It returns null
        /// when there are no indices, but hasColours is set before that check.
        /// </summary>
        public static Geometry ToGeometry(IDC dc, IntPtr meshPtr, out bool hasColours)
        {

            dc.GetMeshStats(meshPtr, out int indexCount, out int vertexCount, out int colourCount, Plan.View.LodMode.Max);

            hasColours = colourCount > 0;
            if (indexCount == 0)
                return null;

            uint[] indices = new uint[indexCount];
            Apex.Vector3[] positions = new Apex.Vector3[vertexCount];

            uint[] colours = hasColours ? new uint[colourCount] : null;

            dc.GetMeshData(meshPtr, indices, positions, colours, null);

            Geometry geo = new Geometry(indexCount / 3);
            // One face per three indices, taking vertices in the order tri, tri+2, tri+1. Colours
            // are read once per triangle: with six indices, faces 0 and 1 take colours[0] and
            // colours[1].
            for (int tri = 0, col=0; tri < indexCount;)
            {
                Geometry.LoopyFace face;
                        face = new Geometry.LoopyFace(new WideVector3(positions[indices[tri]]), new WideVector3(positions[indices[tri + 2]]), new WideVector3(positions[indices[tri + 1]]), uint.MaxValue);

                if (colourCount>0)
                {
                    face.Colour =  colours[col];
                }
                geo.Add(face);

                tri += 3;
                col++;
            }

            var now = new Geometry();

            // The faces are collected first in geo and then passed through AddFaces into a fresh
            // Geometry, which is what the caller gets.
            now.AddFaces(geo, null, 5, null);

            return now;
        }
    }


    public class FontWrapper : IWrapper<nint>
    {
        public override void Use()
        {
            // Runs from the base constructor, so a new font becomes the context's current font at
            // once.
            dc.Font = ptr;
        }

        public override nint Create(string name)
        {
            nint result = dc.NewFont(name);
            return result;
        }

        /// <summary>
        /// Neither checks nor resets ptr; DisposeUnmanaged does both around this call.
        /// </summary>
        public override void DestroyUnmanaged()
        {
            dc.DelFont(ptr);
        }
        public FontWrapper(IDC dc, string name, List<IWrapper<nint>> list) : base(dc, name, list)
        {

        }
    }

    public class SilhouetteWrapper : IWrapper<nint>
    {
        public override void Use()
        { }

        public override nint Create(string name)
        {
            return dc.NewSilhouette(name);
        }

        public override void DestroyUnmanaged()
        {
            dc.DelSilhouette(ptr);
            ptr = IntPtr.Zero;
        }

        /// <summary>
        /// Create has already run in the base constructor, so ptr holds a fresh silhouette for the
        /// triangle points to fill.
        /// </summary>
        public SilhouetteWrapper(IDC dc, string name, List<IWrapper<nint>> list, WideVector2[] triPoints,
            int count) : base(dc, name, list)
        {

            dc.InitSilhouetteFromTriangles(ptr, triPoints, (uint)count);

        }


        /// <summary>
        /// Builds this silhouette from the first count handles in ptrs.
        /// </summary>
        public SilhouetteWrapper(IDC dc, string name, List<IWrapper<nint>> list,nint[] ptrs, int count) : base(dc, name, list)
        {
            dc.InitSilhouetteFromOthers(ptr, ptrs, (uint)count);
        }
    }



    public class TextureWrapper : IWrapper<nint>
    {
        /// <summary>
        /// Binds as the diffuse texture; the other two methods bind the same handle to the normals
        /// or ambient slot.
        /// </summary>
        public override void Use()
        {
            dc.DiffuseTexture = ptr;
        }

        public void UseForNormals()
        {
            dc.NormalsTexture = ptr;
        }

        public void UseForAmbient()
        {
            dc.AmbientTexture = ptr;
        }

        public override nint Create(string name)
        {
            return dc.NewTexture(name);
        }

        public override void DestroyUnmanaged()
        {
            if (ptr != IntPtr.Zero)
                dc.DeleteTexture(ptr);
            ptr = IntPtr.Zero;
        }


        public override string ToString()
        {
            return "Tex: " + name;
        }
        public TextureWrapper(IDC dc, string name, List<IWrapper<nint>> list,bool create=true) : base(dc, name, list, create)
        {

        }
    }

    public class RenderTargetWrapper : TextureWrapper
    {


        // Distance to 'max' from origin
        // Not necessarily the same as the full size of the physical texture - only the utilised part.
        Vector2 writeArea;

        public Vector2 WriteArea
        {
            get
            {
                return writeArea;
            }
            private set
            {
                writeArea = value;
            }
        }

        /// <summary>
        /// Creates one just like us but without allocating any bits
        /// </summary>
        /// <returns></returns>
        public RenderTargetWrapper Copy()
        {
            RenderTargetWrapper o = (RenderTargetWrapper)this.MemberwiseClone();

            return o;
        }

        public override nint Create(string name)
        {
            return IntPtr.Zero; // Not valid for me; I have to be called with an explicit new definition
        }

        public override string ToString()
        {
            return string.Format("RT: {0}, area {1}", name, writeArea);
        }

        /// <summary>
        /// Passes create false, so the base runs neither Create nor Use. WriteArea starts as the
        /// full size: 1024 by 768 gives (1024, 768).
        /// </summary>
        public RenderTargetWrapper(IDC dc, string name, List<IWrapper<nint>> list, int width, int height, int samples, int nUsage) : base(dc, name, list,false)
        {
            try
            {
                ptr = dc.NewRenderTarget(name, width, height, samples, nUsage);

                WriteArea = new Vector2((float)width, (float)height);
            }
            catch (Exception ex)
            {
                // Any failure from the context is rethrown with the wrapper's name prefixed to the
                // message.
                throw new Exception("RenderTargetWrapper construct failure " + ex.Message);
            }


        }
    }

    public class DepthAndStencilWrapper : TextureWrapper
    {
        public override IntPtr Create(string name)
        {
            return IntPtr.Zero; // Not valid for me; I have to be called with an explicit new definition
        }

        public override string ToString()
        {
            return "D&S: " + name;
        }

        /// <summary>
        /// Like the render target, allocation happens here rather than in Create, which returns a
        /// zero handle.
        /// </summary>
        public DepthAndStencilWrapper(IDC dc, string name, List<IWrapper<IntPtr>> list, int width, int height, int samples) : base(dc, name, list,false)
        {
            try
            {
                ptr = dc.NewDepthAndStencil(name, width, height, samples);
            }
            catch (Exception ex)
            {
                throw new Exception("DepthAndStencilWrapper construct failure " + ex.Message);
            }


        }
    }
}
