using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Selction of either a simple number or a length.
    /// </summary>
    /// <remarks>This select allows the use of a length measure or a number width within the curve style.
    /// Limitations:
    /// The use of the curve style as defined in the IFC model is restrict to the following entities.
    /// IfcBooleanResult
    /// IfcCartesianPointList2D
    /// IfcCartesianPointList3D
    /// IfcCircle
    /// IfcCompositeCurve
    /// IfcCompositeCurveOnSurface
    /// IfcCurveBoundedPlane
    /// IfcEdgeCurve
    /// IfcPolyline
    /// IfcSectionedSurface
    /// IfcSectionedSpine
    /// IfcSweptAreaSolid
    /// IfcSweptDiskSolid
    /// IfcSweptSurface</remarks>
    [ApexResourceAttribute(ClassID.IfcSizeSelect)]
    public class IfcSizeSelect : IfcSelect
    {
        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        /// <remarks>>The optional ParentTypes for an entity provides an indicator of the legal uses of the entity in the context of other entities in the IFC specification. This includes the parent type for an entity, the type of entities to which an entity may aggregate, and the value type for a type definition.</remarks>
        public override Type[] ParentTypes
        {
            get
            {
                // A size select is legal under a curve style, a text style text model, or a text
                // style with box characteristics.
                return new Type[] { typeof(IfcCurveStyle) , typeof(IfcTextStyleTextModel) , typeof(IfcTextStyleWithBoxCharacteristics) };
            }
        }
   
        
    }
}
