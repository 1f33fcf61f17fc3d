/*
 * Maps IFC4 footing and pile occurrences and their types onto node classes that read predefined
 * enum values from fixed attribute positions of their node. Each AssignAttributes calls the base
 * with compression off, reads its own attributes, and then compresses sub-nodes once if asked.
 * Serialize hands the base data to the archive first and then these fields, so the archive layout
 * depends on that order.
 */
using Apex;

namespace MiviVan.IFC4
{
  /// <summary>Aggregation class for element of type footing. It covers all kinds of elements using the IfcFooting as occurrence object.
  /// Building elements of this type make use of an application specific type definition by the IfcFootingType.</summary>
  [ApexResource(ClassID.IfcFooting4)]
  public class IfcFooting : IfcBuildingElement, IStructuralElementsDomain
  {
    public new const string TypeName = "IFCFOOTING";

    /// <summary>
    /// Null until AssignAttributes runs, and null when the optional attribute gives no value; it is
    /// stored as an sbyte and cast to the enum only in the getter.
    /// </summary>
    private sbyte? predefinedType = null;
    [ApexResource(350)]
    public IfcFootingTypeEnum? PredefinedType { get { return (IfcFootingTypeEnum?)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Passing false keeps the base class from compressing sub-nodes before this level has read
      // attribute 8.
      base.AssignAttributes(parent, context, false);

      predefinedType = IfcNode.GetOptionalEnum<IfcFootingTypeEnum>(this, 8);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
    }
  }

  //-----------------------------------------------------------------------------

  [ApexResource(ClassID.IfcFootingType4)]
  public class IfcFootingType : IfcBuildingElementType, IStructuralElementsDomain
  {
    public new const string TypeName = "IFCFOOTINGTYPE";

    /// <summary>
    /// Not nullable, so until AssignAttributes runs, PredefinedType returns the enum value for 0.
    /// </summary>
    private sbyte predefinedType;
    [ApexResource(350)]
    public IfcFootingTypeEnum PredefinedType { get { return (IfcFootingTypeEnum)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // Type classes read attribute 9 with GetEnum rather than GetOptionalEnum, which matches the
      // non-nullable field.
      predefinedType = IfcNode.GetEnum<IfcFootingTypeEnum>(this, 9);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>IFC2x Edition 3 - stationary occurence of piling foundation work.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcPile4)]
  public class IfcPile : IfcBuildingElement, IStructuralElementsDomain
  {
    public new const string TypeName = "IFCPILE";

    private sbyte? predefinedType = null;
    [ApexResource(350)]
    public IfcPileTypeEnum? PredefinedType { get { return (IfcPileTypeEnum?)predefinedType; } }

    /// <summary>
    /// A second optional enum, read from the attribute after the predefined type.
    /// </summary>
    private sbyte? constructionType = null;
    [ApexResource(351)]
    public IfcPileConstructionEnum? ConstructionType { get { return (IfcPileConstructionEnum?)constructionType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      predefinedType = IfcNode.GetOptionalEnum<IfcPileTypeEnum>(this, 8);
      // Attribute 9 holds the construction type, right after the predefined type at 8.
      constructionType = IfcNode.GetOptionalEnum<IfcPileConstructionEnum>(this, 9);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      // Read-back depends on this order: base data, then the predefined type, then the
      // construction type.
      ar.Serialize(ref predefinedType);
      ar.Serialize(ref constructionType);
    }
  }

  //-----------------------------------------------------------------------------

  [ApexResource(ClassID.IfcPileType4)]
  public class IfcPileType : IfcBuildingElementType, IStructuralElementsDomain
  {
    public new const string TypeName = "IFCPILETYPE";

    private sbyte predefinedType;
    [ApexResource(350)]
    public IfcPileTypeEnum PredefinedType { get { return (IfcPileTypeEnum)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // Like IfcFootingType, this reads a required value from attribute 9 into a non-nullable
      // field.
      predefinedType = IfcNode.GetEnum<IfcPileTypeEnum>(this, 9);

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
