/*
 * Ties an optional representation item to a set of presentation styles; both are looked up as
 * child nodes on each access. Exposes a name and a colour taken from the first surface style. The
 * colour is computed once and cached, and the item reports itself as its only material style item.
 */
using System.Collections.Generic;
using System.Linq;
using MiviVan.IFC4;
using Apex;

namespace MiviVan.IFC4x3rc3
{
  [ApexCodeGen(functions: Filters.KeepHeader)]
  [ApexResource(ClassID.IfcStyledItem_4x3rc3)]
  public class IfcStyledItem : IfcRepresentationItem, IIfcStyledItem
  {
    public new const string TypeName = "IFCSTYLEDITEM";

    public IIfcRepresentationItem IItem => Item;

    [ApexResource(310)] public IfcRepresentationItem Item => GetOptionalChild<IfcRepresentationItem>();

    [ApexResource(311, NonNullArray = true)]
    public IfcPresentationStyle[] Styles => GetChilds<IfcPresentationStyle>();

    [ApexResource(312)]
    public override string Name { get => base.Name; set => base.Name = value;  }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = true)
    {
      base.AssignAttributes(parent, context, false);

      // Name comes from attribute 2 and is empty when absent. Serialize adds nothing beyond the
      // base data.
      Name = GetOptionalValue(2, "");

      if (compress)
        this.CompressSubNodes();
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
    }

    public double Opacity => 1;

    /// <summary>
    /// A separate flag is needed because null is a valid cached result, so diffuse alone can't tell
    /// computed from not computed.
    /// </summary>
    private bool searchedForDiffuse;
    private uint? diffuse;

    public uint? Diffuse()
    {
      if (!searchedForDiffuse)
      {
        searchedForDiffuse = true;
        // Only the first IfcSurfaceStyle counts. If there is none, null is passed to the IFC4
        // helper.
        var first_SurfaceRendering = Styles.OfType<IfcSurfaceStyle>().FirstOrDefault();
        diffuse = MiviVan.IFC4.IfcStyledItem.DiffuseFromSurfaceStyle(first_SurfaceRendering);
      }
      return diffuse;
    }

    internal override List<IIfcStyledItem> FindMaterialStyleItems()
    {
      return new List<IIfcStyledItem> {this};
    }
  }
}
