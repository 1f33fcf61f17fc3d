namespace MiviVan.Api
{
	/// <summary>
	/// Names of the IFC attribute properties that the query and edit code reads by reflection.
	/// </summary>
	public static class IfcProperty
	{
		/// <summary>
		/// nameof makes each constant equal its own name. Renaming a constant changes its text, but
		/// renaming the entity property it looks up does not, so the two must be renamed together.
		/// </summary>
		public const string AmountOfSubstanceExponent = nameof(AmountOfSubstanceExponent);
		public const string AreaValue = nameof(AreaValue);
		public const string ConversionFactor = nameof(ConversionFactor);
		public const string CountValue = nameof(CountValue);
		public const string Currency = nameof(Currency);
		public const string Description = nameof(Description);
		public const string Dimensions = nameof(Dimensions);
		public const string Edition = nameof(Edition);
		public const string ElectricCurrentExponent = nameof(ElectricCurrentExponent);
		public const string Elements = nameof(Elements);
		public const string Elevation = nameof(Elevation);
		public const string HasProperties = nameof(HasProperties);
		public const string HasPropertySets = nameof(HasPropertySets);
		public const string Identification = nameof(Identification);
		public const string LengthExponent = nameof(LengthExponent);
		public const string LengthValue = nameof(LengthValue);
		public const string LuminousIntensityExponent = nameof(LuminousIntensityExponent);
		public const string MassExponent = nameof(MassExponent);
		public const string Name = nameof(Name);
		public const string NominalValue = nameof(NominalValue);
		public const string ObjectType = nameof(ObjectType);
		public const string PredefinedType = nameof(PredefinedType);
		public const string Prefix = nameof(Prefix);
		public const string Quantities = nameof(Quantities);
		public const string RelatedElements = nameof(RelatedElements);
		public const string RelatedObjects = nameof(RelatedObjects);
		public const string RelatingClassification = nameof(RelatingClassification);
		public const string RelatingConstraint = nameof(RelatingConstraint);
		public const string RelatingControl = nameof(RelatingControl);
		public const string RelatingDocument = nameof(RelatingDocument);
		public const string RelatingGroup = nameof(RelatingGroup);
		public const string RelatingLibrary = nameof(RelatingLibrary);
		public const string RelatingMaterial = nameof(RelatingMaterial);
		public const string RelatingObject = nameof(RelatingObject);
		public const string RelatingProduct = nameof(RelatingProduct);
		public const string RelatingPropertyDefinition = nameof(RelatingPropertyDefinition);
		public const string RelatingStructure = nameof(RelatingStructure);
		public const string RelatingType = nameof(RelatingType);
		public const string Source = nameof(Source);
		public const string ThermodynamicTemperatureExponent = nameof(ThermodynamicTemperatureExponent);
		public const string TimeExponent = nameof(TimeExponent);
		public const string TimeValue = nameof(TimeValue);
		public const string Unit = nameof(Unit);
		public const string UnitComponent = nameof(UnitComponent);
		public const string UnitType = nameof(UnitType);
		/// <summary>
		/// The lookup goes by text, so one constant serves every class that has a property of that
		/// name.
		/// </summary>
		public const string Value = nameof(Value);
		public const string VolumeValue = nameof(VolumeValue);
		public const string WeightValue = nameof(WeightValue);
	}
}
