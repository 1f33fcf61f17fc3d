///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A layer of air that is a void within a geotechnical domain. This inherits all the attributes of a geotechnical stratum and provides no additional information. Section 4.6.9.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcVoidStratum)]
    public class IfcVoidStratum : IfcGeotechnicalStratum
    {
        /// <summary>
        /// Adds no attributes. All parsing and serialization are inherited.
        /// </summary>
        public new const string TypeName = "IFCVOIDSTRATUM";
    }
}
