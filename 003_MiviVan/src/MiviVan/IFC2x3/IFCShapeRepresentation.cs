/*
 * Shape representations add only a type name and interface to the inherited representation
 * behaviour.
 */
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcShapeRepresentation)]
    public class IfcShapeRepresentation : IfcShapeModel, IIfcShapeRepresentation
    {
        public const string TypeName = "IFCSHAPEREPRESENTATION";
    }

    public abstract class IfcShapeModel : IfcRepresentation
    {
    }
}
