///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using System;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An intersection curve is the result of a Boolean ‘intersection’ between a surface and an extruded face area solid or an extruded face area of a swept disk solid with same extruded direction. The 3D curve is performed by keeping the 3D geometry of A2 leaves the IfcSurfaceCurve. 
    /// If SameSense is true, the curve is constructed by the underlying surface of A1 (IfcPlane) and an area or disk boundary curve. If SameSense is false, the curve is constructed by the underlying surface of A2 (IfcSurfaceCurveSweptAreaSolid) and the swept area or swept disk curve.
    /// How to apply parameterization: defaults for IfcSurfaceCurve and the IfcSweptDiskSolid.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcIntersectionCurve)]
    internal class IfcIntersectionCurve : IfcSurfaceCurve
    {
        /// <summary>
        /// Only the type name is added. Geometry comes from IfcSurfaceCurve.
        /// </summary>
        public new const string TypeName = "IFCINTERSECTIONCURVE";
    }
}
