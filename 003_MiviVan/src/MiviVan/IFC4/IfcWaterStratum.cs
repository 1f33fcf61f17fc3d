///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A layer of seawater, ground water, or surface water that is interpreted to be within a geotechnical domain. This inherits all the attributes of a geotechnical stratum.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcWaterStratum)]
    public class IfcWaterStratum : IfcGeotechnicalStratum
    {
        /// <summary>
        /// Adds no attributes. All parsing and serialization are inherited.
        /// </summary>
        public new const string TypeName = "IFCWATERSTRATUM";
    }
}
