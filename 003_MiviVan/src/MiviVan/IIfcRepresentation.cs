/*
 * Interface for IFC representations that build their faces into a Geometry and expose their items
 * and style items.
 */
using Apex;
using System;
using System.Collections.Generic;

namespace MiviVan {
  /// <summary>For recognizing as IfcRepresentation</summary>
  public interface IIfcRepresentation : Apex.INode, Apex.ISerialize {
	/// <summary>
	/// transform is nullable, and fixNormals defaults to false.
	/// </summary>
	void BuildFaceList(
	  uint representationDiffuse, double scaleGuideline, Geometry geom,
	  RenderContext context, WideMatrix43? transform, Boolean fixNormals = false
	);
	IIfcRepresentationItem[] IItems { get; }
	List<IIfcStyledItem> FindStyleItems();
  }
}
