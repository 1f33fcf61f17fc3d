/*
 * Draws a half-space solid by building the face list of its base surface and, when the agreement
 * flag is true, reversing every flat geometry in it. Every face's edges are then added to the
 * context's edge list so the outline is drawn as well.
 */
using Apex;

using System;
using System.Linq;
using System.Collections.Generic;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcHalfSpaceSolid4)]
	public class IfcHalfSpaceSolid : IfcGeometricRepresentationItem
	{
		public new const string TypeName = "IFCHALFSPACESOLID";

		// attributes
		private bool agreementFlag;
		

		// associated instances
		[ApexResource(310)]
		public IfcSurface BaseSurface { get { return GetChild<IfcSurface>(this); } }

		// properties
		[ApexResource(311)]
		public bool AgreementFlag { get { return agreementFlag; } }
		

		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			agreementFlag = GetValue(this, 1, false);
			
			if (compress)
				CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Written after the base data, so loading reads it back in the same order.
			ar.Serialize(ref agreementFlag);
		}

		public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
		{
			Geometry geom = BaseSurface.BuildFaceList(representationDiffuse, scaleGuideline, context);

			// A true flag reverses each face; with false the surface's own orientation is kept.
			if (AgreementFlag) {
				foreach (var flatgeom in geom)
					flatgeom.Reverse();
			}

			//*************************************************************************
			//   Fix for faces not rendering in some cases: drawing for each face the outline
			//
			foreach (FlatGeometry flatGeom in geom)
				context.EdgesOfInfinityObjectSpace.AddRange( flatGeom.Edges() );

			return geom;
		}
	}
}
