///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using System.Collections.Generic;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An infrastructure element that represents a mass of earthen material that is reinforced so that the mechanical strength of the resulting structure is greater than can be achieved with the increase in the compressive strength of the soil alone. If not additionally stated, the reinforcing elements are assumed to be non-extensible.
    /// Geometric Use
    /// The geometric setting out of the whole element shall be defined by one of the shape models capable of definition of polyhedral models: the swept area solid, the swept disk solids, the fixed reference swept area solid, a brep models, as well as, facet based surface models, or faceted brep models. The swept curve or polygon boundary of these shape models shall be solely defined in 3D. The following constraints apply: The item Axis representation shall be of the shape 3D polygon tracing the horizontal projected position of the wall, or, if the wall’s shape is based on the predefined type Rectangular (the material floor is to be inserted), will be the 3D centre line of the profile.
    /// The item Body representation shall be describing the extruded shape of the wall or a user defined extrusion, or if a Reference representation is provided, it will be assumed to be the shape projected by the Reference representation, onto the Body representation.
    /// The item FootPrint representation, if present, shall be of the shape 2D swept area solid, or 2D surface model.
    /// In addition, type Body shall be used for the definition of the product geometry (e.g. by IfcPresentationDefinition). The use of a 2D profile is restricted for the definition of the IfcProductDefinitionShape and could only be used for the FootPrint representation.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcReinforcedSoil)]
    public class IfcReinforcedSoil : IfcEarthworksElement
    {
        /// <summary>
        /// Record attribute 8 is the optional predefined type. The attributes before it are read by
        /// the base classes.
        /// </summary>
        public new const string TypeName = "IFCREINFORCEDSOIL";
        /// <summary>
        /// The enum is kept as a nullable sbyte so an absent attribute stays distinct from any enum
        /// value. The archive serializes this raw field.
        /// </summary>
        private sbyte? predefinedType;

        [Apex.ApexResource(350)]
        public IfcReinforcedSoilTypeEnum? PredefinedType { get { return predefinedType.HasValue ? (IfcReinforcedSoilTypeEnum?)predefinedType.GetValueOrDefault() : default(IfcReinforcedSoilTypeEnum?); } }

        /// <summary>
        /// The base is always called with compress false. This class never calls CompressSubNodes
        /// itself, so the compress argument has no effect here.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.predefinedType = GetOptionalEnum<IfcReinforcedSoilTypeEnum>(8);
        }

        /// <summary>
        /// The field order must match on write and read. Base fields come first, then the
        /// predefined type.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.predefinedType);
        }
    }
}
