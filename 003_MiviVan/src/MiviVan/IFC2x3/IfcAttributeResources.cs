namespace MiviVan.IFC2x3
{
	// ApexResource ids of the IFC attributes of single classes (see Apex.ResourceID): each class numbers its own
	// attributes after those of its base class; a type's own predefined type is 350.
	public enum IfcActuatorTypeResource { PredefinedType = 350 }
	public enum IfcAlarmTypeResource { PredefinedType = 350 }
	public enum IfcBuildingElementProxyTypeResource { PredefinedType = 350 }
	public enum IfcColumnTypeResource { PredefinedType = 350 }
	public enum IfcControllerTypeResource { PredefinedType = 350 }
	public enum IfcFlowInstrumentTypeResource { PredefinedType = 350 }
	public enum IfcSensorTypeResource { PredefinedType = 350 }
	public enum IfcFurnitureTypeResource { AssemblyPlace = 350 }
	public enum IfcChamferEdgeFeatureResource { Width = 340, Height = 341 }
	public enum IfcMechanicalFastenerResource { NominalDiameter = 340, NominalLength = 341 }
	public enum IfcMoveResource { MoveFrom = 330, MoveTo = 331, PunchList = 332 }
	public enum IfcOrderActionResource { ActionID = 330 }
	public enum IfcConditionCriterionResource { Criterion = 320, CriterionDateTime = 321 }
	public enum IfcConstructionMaterialResourceResource { Suppliers = 330, UsageRatio = 331 }
	public enum IfcStructuralAnalysisModelResource { PredefinedType = 320, OrientationOf2DPlane = 321, LoadedBy = 322, HasResults = 323 }
	public enum IfcStructuralResultGroupResource { TheoryType = 320, ResultForLoadGroup = 321, IsLinear = 322 }
}
