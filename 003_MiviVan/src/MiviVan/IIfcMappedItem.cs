namespace MiviVan {
  /// <summary>For recognizing IfcMappedItem</summary>
  public interface IIfcMappedItem : MiviVan.IIfcRepresentationItem, Apex.INode, Apex.ISerialize {
	/// <summary>Resolve the IfcMappedItem's relative placement from its enclosing target product</summary>
	Apex.WideMatrix43 TargetSourceTransform(Apex.RenderContext context);
  }
}
