namespace MiviVan {
using System;
using System.Collections.Generic;
using Apex;
using MiviVan.IFC4;
using System.Linq;


[ApexResource( ClassID.IfcFileData)]
public class IfcFileData : IfcFileNode, IIfcDontSave
{
  public const string TypeName = "DATA";

  /// <summary>
  /// Per-type cache of grouping lookups. A null result is cached too, so a miss is not searched
  /// again.
  /// </summary>
  [DontSerializeTest] Dictionary<Type, IfcFileGroupingByClass> roots = new Dictionary<Type, IfcFileGroupingByClass>();
  [DontSerializeTest] int maxIDNumber = -1;
  [DontSerializeTest] int ifcObjectCount = -1;

  public int MaxIDNumber
  {
    get { return maxIDNumber; }
    set { maxIDNumber = value; }
  }

  public int IfcObjectCount
  {
    get { return ifcObjectCount; }
  }
 
  /// <summary>
  /// Cached on the first Render call, then reused.
  /// </summary>
  IfcNode Project
  {
    get { return project; }
    set { project = value; }
  }

  [DontSerializeTest] IfcNode project;

  [DontSerializeTest] internal Dictionary<string, IfcCurve> TagToCurve { get; set; }
  
  internal IfcFileGroupingByClass RootForRelationship(Type type)
  {
    IfcFileGroupingByClass gr;
    if (roots.TryGetValue(type, out gr))
      return gr;

    // this method is called a LOT when we're looking at relationships to XObject,
    // so we want it to be fast when it's not the first time. In the rare occasion
    // that an IFC file contains no relationships at all, it won't get cached but
    // that's not something we need to worry about.
    gr = Nodes.OfType<IfcFileRelations>().First().Nodes.OfType<IfcFileGroupingByClass>().Where(g => type.IsAssignableFrom(g.ContainsType)).FirstOrDefault();
    roots[type] = gr;
    return gr;
  }

  public override void Serialize( Archive ar)
  {
    base.Serialize( ar);

    // Only archives of version 8 or later carry the counters. Before writing, the counters are
    // refreshed from the archive.
    if ( ar.Version >= 8)
    {
      maxIDNumber = ar.MaxIfcIDNumber;
      ifcObjectCount = ar.IfcObjectCount;
      ar.Serialize( ref maxIDNumber);
      ar.Serialize( ref ifcObjectCount);
    }
  }

  protected override void Render( RenderContext context)
  {
    // render active project only
    if (Project == null)
    {
      // First() throws without an IfcFileObjects node. If no project is found, Project stays null
      // and a search runs again on every render.
      var objects = Nodes.OfType<IfcFileObjects>().First();
      Project = objects.FlatChildsDynamic( typeof( IIfcProject)).FirstOrDefault();
    }
    RenderAsSubNodes( context, new[] { Project });
  }
}
}
