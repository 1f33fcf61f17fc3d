/*
 * Base for representations that group representation items under the representation context that
 * is their parent. AssignAttributes reads the identifier and type from attributes 1 and 2, then
 * compresses the item children together with any representation maps. BuildFaceList merges every
 * item's faces into one geometry. BuildFaceListPerItem gives each item a geometry of its own. Both
 * can turn closed shells outward through FixNormals before the transform is applied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace MiviVan.IFC2x3
{
    using Apex;

    public abstract class IfcRepresentation : IfcEntity, IIfcRepresentation
    {
        public const string TypeName = "IFCREPRESENTATION";

        [ApexResource(301)]
        public IfcRepresentationContext ContextOfItems
        {
            // ContextOfItems is null when the parent is not a representation context.
            get { return Parent as IfcRepresentationContext; }
        }

        string representationIdentifier;
        [ApexResource(302)]
        public string RepresentationIdentifier
        {
            get { return representationIdentifier; }
            set { representationIdentifier = value; }
        }
        string representationType;
        [ApexResource(303)]
        public string RepresentationType
        {
            get { return representationType; }
            set { representationType = value; }
        }

        [ApexResource(304)]
        public IfcRepresentationItem[] Items
        {
            get { return FlatChilds<IfcRepresentationItem>().ToArray(); }
        }

        public IIfcRepresentationItem[] IItems
        {
            get { var items = Items; return items; }
        }

        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcRepresentationContext) }; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            var items = ChildsForCompression<IfcRepresentationItem>();
            representationIdentifier = GetOptionalValue(this, 1, "");
            representationType = GetOptionalValue(this, 2, "");
            IfcNode[] maps = GetOptionalChilds<IfcRepresentationMap>(this);
            CompressSubNodes(this, items.Concat(maps).ToArray());
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref representationIdentifier);
            ar.Serialize(ref representationType);
        }

        public override string ToString()
        {
            return base.ToString() + "=" + ToString(representationType, representationIdentifier);
        }

        /// <summary>
        /// Turns all faces of a closed shell outwards: when the shell's signed volume, measured from
        /// the middle of its faces, is negative, every face is reversed.
        /// </summary>
        internal static void FixNormals(Geometry geometry)
        {
            // A null geometry, which the base item's BuildFaceList returns, ends the method at
            // once.
            var faces = geometry?.Cast<FlatGeometry>().ToList();
            if (faces == null || faces.Count == 0)
                return;
            var middle = new WideVector3();
            foreach (var face in faces)
                middle += face.AveragePoint();
            // The middle is the plain mean of the faces' average points, not weighted by area.
            middle = middle * (1.0 / faces.Count);
            // Each face gives six times the signed volume of the solid it spans with the middle
            // point. For a closed shell whose faces all point inward the sum is negative, so every
            // face is reversed. A sum of exactly 0 leaves the faces unchanged.
            if (faces.Sum(face => face.SignedTetrahedronVolumeX6(middle)) < 0)
                foreach (var face in faces)
                    face.Reverse();
        }

        /// <summary>
        /// The list grows by one new geometry per item, in Items order, and each carries its item
        /// and the transform.
        /// </summary>
        public void BuildFaceListPerItem(uint representationDiffuse, IList<Geometry> geometries, RenderContext context, WideMatrix43? transform, bool fixNormals = false)
        {
            foreach (var item in Items)
            {
                var tmp = item.BuildFaceList(representationDiffuse, context);
                if (fixNormals)
                    FixNormals(tmp);
                var tmp2 = new Geometry();
                tmp2.AddFaces(tmp, item, 1, transform);
                geometries.Add(tmp2);
            }
        }

        public void BuildFaceList(uint representationDiffuse, double scaleGuideline, Geometry geom, RenderContext context, WideMatrix43? transform, bool fixNormals = false)
        {
            foreach (var item in Items)
            {
                geom.EndSmoothingGroup(); // different items can't be in the same smoothing group, or we'd miss edges
                var tmp = item.BuildFaceList(representationDiffuse, context);
                if (fixNormals)
                    FixNormals(tmp);
                geom.AddFaces(tmp, item, 1, transform);
            }
            // The multicolour check runs once, after every item has been added.
            geom.CheckMulticoloured();
        }


        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            return ReactToPick(pick, chord);
        }

        public List<IIfcStyledItem> FindStyleItems()
        {
            List<IIfcStyledItem> items = new List<IIfcStyledItem>();
            foreach (var item in Items)
            {
                List<IIfcStyledItem> eachItem = item.FindStyleItems();
                items.AddRange(eachItem);
            }
            return items;
        }
    }
}
