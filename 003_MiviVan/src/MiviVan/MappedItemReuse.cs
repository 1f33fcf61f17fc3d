/*
 * Groups products whose shape is a single mapped item pointing at a shared representation map, so
 * that one mesh can serve several products. FindReusableMapItems walks the product class groups
 * enabled for mesh building, records each product against its map through AddProduct, and keeps
 * the maps that a second product reaches. It then points every product of a kept map at that map.
 * ClearReusableMapItems later releases the per-map state through ClearDown.
 */
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan
{
  using MiviVan;
  using System.Diagnostics;

  [DebuggerDisplay("{ToString()}")]
  public struct MappedItemReuse
  {
    private Geometry _untransformed;
    public Geometry Untransformed
    {
      get { return _untransformed; }
      set { _untransformed = value; }
    }

    private MeshWrapper _mesh;
    internal MeshWrapper Mesh
    {
      get { return _mesh; }
      set { _mesh = value; }
    }

    private MeshEmitter _emitter;
    internal MeshEmitter Emitter
    {
      get { return _emitter; }
      set { _emitter = value; }
    }

    private List<IIfcProduct> productsInterested;
    public IEnumerable<IIfcProduct> Products
    {
      get { return productsInterested; }
    }

    /// <summary>
    /// Counts calls to IncrementUseCount, and FullyUsed compares it with UseCount; for example, 3
    /// products and 3 increments make FullyUsed true.
    /// </summary>
    private int usedSoFar;

    public void IncrementUseCount()
    {
      this.usedSoFar++;
    }

    public bool FullyUsed
    {
      get { return this.usedSoFar == UseCount; }
    }

    public int UseCount
    {
      // Before any product is added the list is null, so the count is 0.
      get { return productsInterested?.Count ?? 0; }
    }

    public override string ToString()
    {
      return string.Format("{0} of {1} uses", this.usedSoFar, this.UseCount);
    }

    public void ClearDown()
    {
      // Nulling the list also drops UseCount back to 0, while usedSoFar keeps its value.
      Untransformed = null;
      Mesh = null;
      Emitter = null;
      productsInterested = null;
    }

    public void AddProduct(MiviVan.IIfcProduct product)
    {
      // The first product creates the list, so a map that no product reaches allocates nothing.
      if (this.productsInterested == null)
      {
        this.productsInterested = new List<IIfcProduct>() { product };
      }
      else
      {
        this.productsInterested.Add(product);
      }
    }
    
    public static List<MiviVan.IIfcRepresentationMap> FindReusableMapItems(MiviVan.IfcFileData fileData)
    {
      var objectGroup = fileData.Nodes.OfType<MiviVan.IfcFileObjects>().First();
      var productGroup = objectGroup?.Nodes.OfType<IfcFileProducts>().FirstOrDefault();
      if (productGroup == null)
      {
        return new List<IIfcRepresentationMap>();
      }

      List<IIfcRepresentationMap> repMaps = new List<IIfcRepresentationMap>();
      // Only class groups whose contained type is a product are scanned.
      foreach (var group in productGroup.Nodes.OfType<MiviVan.IfcFileGroupingByClass>().Where(group => typeof(MiviVan.IIfcProduct).IsAssignableFrom(group.ContainsType)))
      {
        // Whole groups are skipped when their class has mesh building switched off in the stats
        // options.
        if (Apex.StatsOptions.For(group.ClassID.ClassIDToStatsID()).Generating(Apex.StatsArea.BuildMesh))
        {
          foreach (IIfcProduct product in group.Nodes)
          {
            var repMap = FindReuseableRepMapForProduct(product);
            // Products whose shape is not a single mapped item are meshed on their own.
            if (repMap == null)
            {
              continue;
            }
            repMap.Reuse.AddProduct(product);
            if (repMap.Reuse.UseCount == 2)
            {
              repMaps.Add(repMap); // count 2 is first time we actually reuse
            }
          }
        }
      }

      // Back-links are set only after all counting is done, so a map reached by just one product
      // leaves that product's ReusableRepMap unset.
      foreach (var repMap in repMaps)
      {
        foreach (var product in repMap.Reuse.Products)
        {
          product.ReusableRepMap = repMap; // each product can be mapped onto zero, or one, reusable IfcRepresentationMap instances (the master)
        }
      }

      int reuseSaving = repMaps.Sum(repMap => repMap.Reuse.UseCount - 1);

      return repMaps;
    }

    public static IIfcRepresentationMap FindReuseableRepMapForProduct(MiviVan.IIfcProduct product)
    {
      // The chain followed is product, then definition shape, then shape representation, then its
      // only item, which must be a mapped item, then that item's representation map; any missing
      // link returns null.
      var defn = ((MiviVan.IfcNode)product).GetChild<MiviVan.IIfcProductDefinitionShape>();
      if (defn == null)
      {
        return null;
      }

      var shape = ((MiviVan.IfcNode)defn).GetChild<MiviVan.IIfcShapeRepresentation>();
      if (shape == null)
      {
        return null;
      }

      var items = ((MiviVan.IfcNode)shape).GetChilds<MiviVan.IIfcRepresentationItem>();
      if (items.Length != 1) // mapping things must have a single item inside (the representation)
      {
        return null;
      }

      if (!(items[0] is MiviVan.IIfcMappedItem))
      {
        return null; // not reusable, individual mapping to be done
      }

      return ((MiviVan.IfcNode)items[0]).GetChild<MiviVan.IIfcRepresentationMap>();
    }

    public static void ClearReusableMapItems(List<IIfcRepresentationMap> repMaps)
    {
      foreach (var repMap in repMaps)
      {
        repMap.Reuse.ClearDown();
      }
    }
  }
}
