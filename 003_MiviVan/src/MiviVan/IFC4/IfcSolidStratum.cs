///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A layer of soil or rock material interpreted to be within the ground. An alternative to the use of soil layers is the definition of boreholes. This inherits all the attributes of a geotechnical stratum and provides no additional information. Section 4.6.9.
    /// Used By:
    /// * IfcBorehole.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcSolidStratum)]
    public class IfcSolidStratum : IfcGeotechnicalStratum
    {
        /// <summary>
        /// Adds no attributes, so parsing and serialization are fully inherited from
        /// IfcGeotechnicalStratum.
        /// </summary>
        public new const string TypeName = "IFCSOLIDSTRATUM";
    }
}
