using System;
using Apex;

namespace MiviVan
{
	/// <summary>An IFC object with a GlobalId (the file's 22-character form decodes to this Guid).</summary>
	public interface IIfcGlobalID
	{
		Guid GlobalId { get; set; }

		string EncodedGlobalId { get; }
	}

	/// <summary>A product whose colour and alpha can be overridden in the view.</summary>
	public interface IIfcColoured
	{
		uint GetColourAndAlphaOverride(ColourUse use);

		uint GetColourOnlyOverride(ColourUse use);
	}

	/// <summary>A product that carries its quantities (volumes, areas, silhouettes).</summary>
	public interface IHasStats
	{
		ref IfcPreAndPostStats Stats { get; }
	}

	// Marker interfaces: what an entity class is, across the schema versions.
	public interface IIfcDontSave { }
	public interface IIfcDefaultToHidden { }
	public interface IIfcUsedToDefaultToTransparent { }
	public interface IIfcActor { }
	public interface IIfcBuilding { }
	public interface IIfcBuildingStorey { }
	public interface IIfcCompositeCurve { }
	public interface IIfcControl { }
	public interface IIfcElementQuantity { }
	public interface IIfcFeatureElement { }
	public interface IIfcGroup { }
	public interface IIfcProcess { }
	public interface IIfcProductDefinitionShape { }
	public interface IIfcProject { }
	public interface IIfcPropertyDefinition { }
	public interface IIfcPropertySetDefinition { }
	public interface IIfcRelationship { }
	public interface IIfcResource { }
	public interface IIfcShapeRepresentation { }
	public interface IIfcSpatialStructure { }
	public interface IIfcType { }
	public interface IIfcUnit { }
}
