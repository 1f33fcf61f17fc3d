/*
 * An elementary surface whose dimension follows its placement, usable under representations,
 * half-space solids and curve-bounded planes.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource( ClassID.IfcPlane )]
    public class IfcPlane : IfcElementarySurface
	{
		public new const string TypeName = "IFCPLANE";

		public override int Dim => Position.Dim;

		public override Type[] ParentTypes => new [] { typeof( IfcRepresentation ), typeof( IfcHalfSpaceSolid ), typeof( IfcCurveBoundedPlane )};
	}
}
