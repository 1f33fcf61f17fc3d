/*
 * Records which product ids have no mesh. A recursive walk of the quick-load tree treats each stub
 * with a non-empty id and a mesh as viewable. Every other product key is stored and serialized.
 */
namespace MiviVan
{
  using Apex;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  [Apex.ApexResource(ClassID.ProductData)]
  public class ProductData : Node
  {
    private Guid[] nonViewable;
    public Guid[] NonViewable
    {
      get
      { 
        return nonViewable;
      }
    }

    public void UpdateGraphicsData(IIfcProductRoot productRoot, IfcQuickLoad quickLoadNode)
    {
      HashSet<Guid> viewableItems = new HashSet<Guid>();
      GetViewableProducts(quickLoadNode.Nodes, viewableItems);

      nonViewable = productRoot.Keys().Where(g => !viewableItems.Contains(g)).ToArray();
    }

    /// <summary>
    /// Children of every node are visited, stubs included, so stubs nested at any depth are found.
    /// </summary>
    private void GetViewableProducts(INode[] nodes, HashSet<Guid> viewableItems)
    {
      foreach (var node in nodes)
      {
        var stub = node as IfcStub;
        if (stub != null)
        {
          if (stub.GlobalId != Guid.Empty && stub.HasMesh)
          {
            viewableItems.Add(stub.GlobalId);
          }
        }

        GetViewableProducts(node.Nodes, viewableItems);
      }
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);

      // The array is placed after the base node's data in the archive.
      ar.Serialize(ref nonViewable);
    }
  }
}
