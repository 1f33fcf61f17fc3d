/*
 * Base for product representations: it reads the name at 0 and the description at 1, archives only
 * the description, and renders by passing all child representations to RenderNodes.
 */
using System;
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    public abstract class IfcProductRepresentation : IfcEntity
	{
        string description;

        [ApexResource(309)]
        public override string Name { get => base.Name; set => base.Name = value; }
        [ApexResource(310)]
        public string Description { get { return description; } }
        [ApexResource(311)]
        public IfcRepresentation[] Representations { get { return GetChilds<IfcRepresentation>(); } }
        /// <summary>
        /// Builds a new array on each read.
        /// </summary>
        public IfcRepresentation[] VettedRepresentations
		{
			get 
			{ 
				// Drops representations whose identifier is "Box" in any letter case, so "box" and
				// "BOX" are both excluded; Render does not use this filter.
				return GetChilds<IfcRepresentation>().Where(rep => !rep.RepresentationIdentifier.Equals("Box", StringComparison.OrdinalIgnoreCase)).ToArray();
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            Name = GetOptionalValue(0, "");
            description = GetOptionalValue(1, "");
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref description);
        }

		protected override void Render(RenderContext context)
		{
			RenderNodes(context, Representations);
		}
	}
}
