/*
 * Reads the box's optional predefined type from attribute 8 of its node, holds it as a nullable
 * sbyte cast to the enum in the getter, and appends it to the archive after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource(ClassID.IfcAirTerminalBox4)]
  public class IfcAirTerminalBox : IfcFlowController, IHVACDomain
  {
    public new const string TypeName = "IFCAIRTERMINALBOX";

    private sbyte? predefinedType = null;
    [ApexResource(350)]
    public IfcAirTerminalBoxTypeEnum? PredefinedType { get { return (IfcAirTerminalBoxTypeEnum?)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      predefinedType = IfcNode.GetOptionalEnum<IfcAirTerminalBoxTypeEnum>(this, 8);

      // Compression happens only here, after the attribute is read, because the base call passes
      // false.
      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
    }
  }
}
