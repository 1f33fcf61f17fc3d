///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using System.Linq;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A seam curve shall represent a curve on a surface where the curve is the visible edge common to two contiguous faces (originating from the same underlying surface)
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcSeamCurve)]
    internal class IfcSeamCurve : IfcSurfaceCurve
    {
        /// <summary>
        /// Only the type name is added. Geometry comes from IfcSurfaceCurve.
        /// </summary>
        public new const string TypeName = "IFCSEAMCURVE";
    }
}
