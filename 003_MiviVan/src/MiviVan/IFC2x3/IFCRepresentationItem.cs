/*
 * Base for items inside a representation. An attached styled item's diffuse colour overrides the
 * colour passed down from the representation. BuildFaceList returns null unless a subclass
 * overrides it, and it records each type that reached it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviVan.IFC2x3
{
    using Apex;

    public abstract class IfcRepresentationItem : IfcEntity, IIfcRepresentationItem
    {
        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcRepresentation) }; }
        }

        public IIfcStyledItem StyledItem { get; set; }

        public uint DiffuseOr(uint representationDiffuse)
        {
            // With no style, or a style whose Diffuse gives null, the representation's colour is
            // used unchanged.
            return StyledItem?.Diffuse() ?? representationDiffuse;
        }

        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            return ReactToPick(pick, chord);
        }

        static HashSet<Type> warnings = new HashSet<Type>();
        public virtual Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            // The static set holds each item type at most once and is shared by all instances.
            if (!warnings.Contains(GetType()))
                warnings.Add(GetType());
            return null;
        }

        internal virtual List<IIfcStyledItem> FindStyleItems()
        {
            // A new list is returned on every call, so callers may add to it.
            if(this.StyledItem != null)
                return new List<IIfcStyledItem>() { StyledItem };
            return new List<IIfcStyledItem>();
        }

        internal override SubBucket SubBucket => SubBucket.Representations;
    }
}
