/*
 * Holds a projected coordinate reference system. AssignAttributes copies two optional text
 * attributes into fields, and Serialize archives those fields after the base data. The map unit is
 * never stored: each read of MapUnit looks it up again among the child nodes. Compression of
 * sub-nodes runs last, after the attribute reads.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcProjectedCRS4 )]
  public class IfcProjectedCRS : IfcCoordinateReferenceSystem
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);
      // Attributes 4 and 5 may be absent; an empty string is passed as the fallback, so the fields
      // are not left null by a missing value.
      this.mapProjection = IfcNode.GetOptionalValue(this, 4, "");
      this.mapZone = IfcNode.GetOptionalValue(this, 5, "");
      if (compress)
      {
        IfcNode.CompressSubNodes(this);
      }
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref this.mapProjection);
      ar.Serialize(ref this.mapZone);
    }

    [ApexResource( 320 )]
    public string MapProjection
    {
      get
      {
        return this.mapProjection;
      }
    }

    [ApexResource( 321 )]
    public string MapZone
    {
      get
      {
        return this.mapZone;
      }
    }

    [ApexResource( 322 )]
    public IfcNamedUnit MapUnit
    {
      get
      {
        // Looked up on every access rather than cached, so the result reflects the current child
        // nodes.
        return IfcNode.GetOptionalChild<IfcNamedUnit>(this);
      }
    }

    public const string TypeName = "IFCPROJECTEDCRS" ;
    private string mapProjection;
    private string mapZone;
  }
}
