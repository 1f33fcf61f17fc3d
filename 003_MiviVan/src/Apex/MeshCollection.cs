/*
 * Keeps a list of mesh wrappers bound to one DDC and lays them out for display. BBox unions the
 * range of each mesh. PlaceMeshes makes that union into a cube and uses it as the shared box.
 * DrawMeshAtBox then tiles the meshes into a 16-column grid, each one over a label with its index
 * and name. DrawMeshAtBox pushes a transform before drawing and pops it after, so the page
 * transform it reads is restored.
 */
#region Using Directives

using System;
using System.Collections.Generic;


#endregion

namespace Apex
{
    public partial class MeshCollection
    {
        private DDC ddc;
        List<IWrapper<IntPtr>> meshWrappers = new List<IWrapper<IntPtr>>();

        #region Constructor & Fields

        public MeshCollection(DDC ddc) { this.ddc = ddc; }

        #endregion

        #region Indexer
        /// <summary>
        /// The as cast gives null instead of throwing for an entry that is not a MeshWrapper, and
        /// IthMesh behaves the same way.
        /// </summary>
        public MeshWrapper this[int which] => meshWrappers[which] as MeshWrapper;
        #endregion

        #region Properties

        public Range3 BBox
        {
            get
            {
                // With no meshes the result stays Range3.Empty.
                Range3 result = Range3.Empty;

                // The foreach casts each entry to MeshWrapper, so an entry of another wrapper type
                // throws here.
                foreach (MeshWrapper mesh in meshWrappers)
                {
                    Range3 meshRange3 = new();
                    meshRange3 = new Range3(ddc.dc, mesh.ptr);
                    result.Include(in meshRange3);
                }

                return result;
            }
        }

        #endregion

        #region Mesh Management

        public MeshWrapper IthMesh(int i) => meshWrappers[i] as MeshWrapper;
        public MeshWrapper NewMesh(string name) => new(ddc.dc, name, meshWrappers, this);

        public void DeleteMeshes() => IWrapper<IntPtr>.DeleteListContents(meshWrappers);

        internal void DeleteMesh(MeshWrapper mesh)
        {
            // Unmanaged resources are released before the entry leaves the list.
            mesh.DisposeUnmanaged();
            meshWrappers.Remove(mesh);
        }

        #endregion

        /// <summary>
        /// Places a mesh in cell (column, row) of a page whose cells are the size of the box (with a
        /// quarter of spacing), its label under it. The mesh keeps its own position within the box,
        /// or with squashFit is scaled to fill the box.
        /// </summary>
        internal void DrawMeshAtBox(DisplayList displayList, int meshIndex, int column, int row, in Range3 box, string label, bool squashFit = false)
        {
            var mesh = IthMesh(meshIndex);
            // This adds a quarter of spacing on each axis, so a box of size 2 gives cells 2.5
            // wide.
            var cell = box.Size * 1.25f;
            // Rows run downward in Y, so column 3, row 1 with 2.5 cells puts the corner at (7.5,
            // -2.5, 0).
            var corner = new Vector3(column * cell.X, -row * cell.Y, 0);
            var place = Matrix.IdTranslate(-box.Min);
            if (squashFit)
            {
                var own = new Range3(ddc.dc, mesh.ptr);
                var ownSize = own.Size;
                // Each axis scales by box size over own size, so an own width of 4 in a box width
                // of 2 is halved. A flat axis keeps scale 1 so nothing is divided by zero.
                place = Matrix.IdTranslate(-own.Min).Scale(
                    ownSize.X == 0 ? 1 : box.Size.X / ownSize.X,
                    ownSize.Y == 0 ? 1 : box.Size.Y / ownSize.Y,
                    ownSize.Z == 0 ? 1 : box.Size.Z / ownSize.Z);
            }
            ddc.dc.PushTransform(41);
            var page = ddc.dc.Transform;
            // The placement moves the mesh to the cell corner and then applies the page transform.
            ddc.dc.Transform = place.Translate(corner) * page;
            displayList.PlaceMesh(mesh);
            // The label sits a tenth of a cell height below the cell corner.
            ddc.dc.Transform = Matrix.IdTranslate(corner + new Vector3(0, -0.1f * cell.Y, 0)) * page;
            displayList.PlaceString(label);
            ddc.dc.PopTransform(41);
        }

        #region Debugging Visualization

        internal void PlaceMeshes(DDC ddc, DisplayList displayList)
        {
            // This function is a poor man's zoom-extents for displaying meshes.
            // It displays them nicely but mitres the ground colour. Yuck!

            uint savedGC = ddc.dc.GroundColour;
            ddc.StackTransform(() => {
                void DrawMesh(nint ptr) {
                    Vector3 center = new();
                    float radius = 0f;
                    ddc.dc.GetMeshSphere(ptr, ref center, ref radius);
                    if (radius == 0) radius = 0.1f;
                    ddc.dc.PushTransform(TRANSMASK.TM_TOCAMERA);
                    ddc.dc.Transform *= Matrix.IdScale(8.0f / radius);
                    displayList.PlaceMesh(ptr, VXD.all);
                    ddc.dc.PopTransform(TRANSMASK.TM_TOCAMERA);
                }

                int nMeshes = meshWrappers.Count;

                const int nCols = 16;

                // Using one cube for every mesh keeps each mesh at its position relative to the
                // whole set.
                Range3 pageBox = BBox.ExpandedToCube;

                for (int i = 0; i < nMeshes; i++)
                {
                    // Because nCols is a power of two, the mask equals i modulo 16, so mesh 37
                    // lands in column 5, row 2.
                    DrawMeshAtBox(displayList, i, i & (nCols - 1), i / nCols, in pageBox, $"{i} {meshWrappers[i].name}", false);
                }
            });
            // Restores the ground colour that was read before drawing.
            ddc.Colour(savedGC);
        }

        #endregion
    }
}
