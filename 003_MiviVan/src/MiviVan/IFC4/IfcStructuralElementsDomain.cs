/*
 * Defines IFC4 surface and voiding features that each read one optional predefined type from
 * attribute 8 of their node, hold it as a nullable sbyte and append it to the archive after the
 * base class data. AssignAttributes calls the base without compression and compresses sub-nodes at
 * most once, after the attribute is read.
 */
using Apex;

namespace MiviVan.IFC4
{
  //-----------------------------------------------------------------------------

  [Apex.ApexResource(Apex.ClassID.IfcSurfaceFeature4)]
  public class IfcSurfaceFeature : IfcFeatureElement, IStructuralElementsDomain
  {
    public new const string TypeName = "IFCSURFACEFEATURE";

    /// <summary>
    /// Stays null when attribute 8 gives no value, so PredefinedType then returns null.
    /// </summary>
    private sbyte? predefinedType = null;
    [Apex.ApexResource(350)]
    public IfcSurfaceFeatureTypeEnum? PredefinedType { get { return (IfcSurfaceFeatureTypeEnum?)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      predefinedType = IfcNode.GetOptionalEnum<IfcSurfaceFeatureTypeEnum>(this, 8);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
    }
  }

  /// <summary>The void classification differentiates the void according to their role in the structure.</summary>
  /// <remarks>IFC4</remarks>
  [Apex.ApexResource(Apex.ClassID.IfcVoidingFeature4)]
  public class IfcVoidingFeature : IfcFeatureElementSubtraction, IStructuralElementsDomain
  {
    public new const string TypeName = "IFCVOIDINGFEATURE";

    private sbyte? predefinedType = null;
    [Apex.ApexResource(350)]
    public IfcVoidingFeatureTypeEnum? PredefinedType { get { return (IfcVoidingFeatureTypeEnum?)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      predefinedType = IfcNode.GetOptionalEnum<IfcVoidingFeatureTypeEnum>(this, 8);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      // Base data must come before the type so that the layout matches when the archive is read
      // back.
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
    }
  }
}
