/*
 * Declares a flat set of named value types, each a subclass of IfcReal, IfcInteger or IfcText, or
 * in two cases of another class declared here. Each class adds only a public constant TypeName,
 * which spells the class name in upper case. Every class is tagged with an ApexResource attribute
 * whose argument is the ClassID member of the same name, so the class, its ClassID entry and its
 * TypeName string form a triple that must be kept in step. All storage and behavior come from the
 * base classes. These types only give a value its own runtime type and name string. They share no
 * state and hold no logic, so no order of calls applies.
 */
using Apex;

namespace MiviVan
{
    #region IfcComplexNumber

    /// <summary>
    /// Derives straight from IfcReal, so any code that accepts an IfcReal also accepts this type;
    /// the class adds nothing but its name constant.
    /// </summary>
    [ApexResource(ClassID.IfcComplexNumber)]
    public class IfcComplexNumber : IfcReal
    {
        /// <summary>
        /// TypeName is a const, so its text is built into every caller that reads it; changing the
        /// string means rebuilding those callers too.
        /// </summary>
        public const string TypeName = "IFCCOMPLEXNUMBER";
    }

    #endregion

    #region IfcCompoundPlaneAngleMeasure

    /// <summary>
    /// Based on IfcInteger rather than IfcReal, so it takes IfcInteger's value handling, and a type
    /// test for IfcReal does not match it.
    /// </summary>
    [ApexResource(ClassID.IfcCompoundPlaneAngleMeasure)]
    public class IfcCompoundPlaneAngleMeasure : IfcInteger
    {
        /// <summary>
        /// Const members are static, so this is read as IfcCompoundPlaneAngleMeasure.TypeName; it
        /// cannot be reached through an instance or picked by the runtime type behind a base
        /// reference.
        /// </summary>
        public const string TypeName = "IFCCOMPOUNDPLANEANGLEMEASURE";
    }

    #endregion

    #region IfcContextDependentMeasure

    /// <summary>
    /// The attribute argument must name an existing ClassID member; adding a type to this file
    /// needs a matching ClassID entry, or the reference to ClassID does not compile.
    /// </summary>
    [ApexResource(ClassID.IfcContextDependentMeasure)]
    public class IfcContextDependentMeasure : IfcReal
    {
        /// <summary>
        /// Keep this string equal to the upper-cased class name, the pattern every TypeName in the
        /// file follows.
        /// </summary>
        public const string TypeName = "IFCCONTEXTDEPENDENTMEASURE";
    }

    #endregion

    #region IfcCurvatureMeasure

    /// <summary>
    /// No constructor is declared, so C# supplies a public parameterless one that calls the base's
    /// parameterless constructor; instances are created with new and filled through base members.
    /// </summary>
    [ApexResource(ClassID.IfcCurvatureMeasure)]
    public class IfcCurvatureMeasure : IfcReal
    {
        public const string TypeName = "IFCCURVATUREMEASURE";
    }

    #endregion

    #region IfcDayInMonthNumber

    /// <summary>
    /// Derives from IfcInteger, as IfcHourInDay, IfcMinuteInHour, IfcMonthInYearNumber and
    /// IfcYearNumber do; no range on the day is checked in this class.
    /// </summary>
    [ApexResource(ClassID.IfcDayInMonthNumber)]
    public class IfcDayInMonthNumber : IfcInteger
    {
        public const string TypeName = "IFCDAYINMONTHNUMBER";
    }

    #endregion

    #region IfcDaylightSavingHour

    [ApexResource(ClassID.IfcDaylightSavingHour)]
    public class IfcDaylightSavingHour : IfcInteger
    {
        public const string TypeName = "IFCDAYLIGHTSAVINGHOUR";
    }

    #endregion

    #region IfcDescriptiveMeasure

    /// <summary>
    /// Derives from IfcText, so despite the Measure suffix it is handled like the other string
    /// types here, not like IfcReal measures.
    /// </summary>
    [ApexResource(ClassID.IfcDescriptiveMeasure)]
    public class IfcDescriptiveMeasure : IfcText
    {
        public const string TypeName = "IFCDESCRIPTIVEMEASURE";
    }

    #endregion

    #region IfcDimensionCount

    /// <summary>
    /// An IfcInteger subtype with no bound on the count enforced here; any limit must come from
    /// IfcInteger or from callers.
    /// </summary>
    [ApexResource(ClassID.IfcDimensionCount)]
    public class IfcDimensionCount : IfcInteger
    {
        public const string TypeName = "IFCDIMENSIONCOUNT";
    }

    #endregion

    #region IfcDoseEquivalentMeasure

    /// <summary>
    /// Like most types in this file, it is a bare IfcReal subtype that exists so a value carries a
    /// distinct runtime type and TypeName.
    /// </summary>
    [ApexResource(ClassID.IfcDoseEquivalentMeasure)]
    public class IfcDoseEquivalentMeasure : IfcReal
    {
        public const string TypeName = "IFCDOSEEQUIVALENTMEASURE";
    }

    #endregion

    #region IfcDynamicViscosityMeasure

    /// <summary>
    /// Not sealed, so further subtypes may derive from it in the same way
    /// IfcPositivePlaneAngleMeasure derives from IfcPlaneAngleMeasure.
    /// </summary>
    [ApexResource(ClassID.IfcDynamicViscosityMeasure)]
    public class IfcDynamicViscosityMeasure : IfcReal
    {
        public const string TypeName = "IFCDYNAMICVISCOSITYMEASURE";
    }

    #endregion

    #region IfcElectricCapacitanceMeasure

    [ApexResource(ClassID.IfcElectricCapacitanceMeasure)]
    public class IfcElectricCapacitanceMeasure : IfcReal
    {
        public const string TypeName = "IFCELECTRICCAPACITANCEMEASURE";
    }

    #endregion

    #region IfcElectricChargeMeasure

    [ApexResource(ClassID.IfcElectricChargeMeasure)]
    public class IfcElectricChargeMeasure : IfcReal
    {
        public const string TypeName = "IFCELECTRICCHARGEMEASURE";
    }

    #endregion

    #region IfcElectricConductanceMeasure

    [ApexResource(ClassID.IfcElectricConductanceMeasure)]
    public class IfcElectricConductanceMeasure : IfcReal
    {
        public const string TypeName = "IFCELECTRICCONDUCTANCEMEASURE";
    }

    #endregion

    #region IfcElectricCurrentMeasure

    [ApexResource(ClassID.IfcElectricCurrentMeasure)]
    public class IfcElectricCurrentMeasure : IfcReal
    {
        public const string TypeName = "IFCELECTRICCURRENTMEASURE";
    }

    #endregion

    #region IfcElectricResistanceMeasure

    [ApexResource(ClassID.IfcElectricResistanceMeasure)]
    public class IfcElectricResistanceMeasure : IfcReal
    {
        public const string TypeName = "IFCELECTRICRESISTANCEMEASURE";
    }

    #endregion

    #region IfcElectricVoltageMeasure

    /// <summary>
    /// A bare IfcReal subtype; two values of this type and of IfcElectricCurrentMeasure differ only
    /// by runtime type, not by stored data, since neither adds fields.
    /// </summary>
    [ApexResource(ClassID.IfcElectricVoltageMeasure)]
    public class IfcElectricVoltageMeasure : IfcReal
    {
        public const string TypeName = "IFCELECTRICVOLTAGEMEASURE";
    }

    #endregion

    #region IfcEnergyMeasure

    [ApexResource(ClassID.IfcEnergyMeasure)]
    public class IfcEnergyMeasure : IfcReal
    {
        public const string TypeName = "IFCENERGYMEASURE";
    }

    #endregion

    #region IfcFontStyle

    /// <summary>
    /// IfcFontStyle, IfcFontVariant, IfcFontWeight and IfcTextFontName all derive from IfcText, and
    /// none narrows the strings it allows in this class.
    /// </summary>
    [ApexResource(ClassID.IfcFontStyle)]
    public class IfcFontStyle : IfcText
    {
        public const string TypeName = "IFCFONTSTYLE";
    }

    #endregion

    #region IfcFontVariant

    [ApexResource(ClassID.IfcFontVariant)]
    public class IfcFontVariant : IfcText
    {
        public const string TypeName = "IFCFONTVARIANT";
    }

    #endregion

    #region IfcFontWeight

    [ApexResource(ClassID.IfcFontWeight)]
    public class IfcFontWeight : IfcText
    {
        public const string TypeName = "IFCFONTWEIGHT";
    }

    #endregion

    #region IfcForceMeasure

    /// <summary>
    /// Adds no fields, so the data held is exactly what IfcReal defines; only the runtime type and
    /// TypeName tell it apart from other IfcReal subtypes.
    /// </summary>
    [ApexResource(ClassID.IfcForceMeasure)]
    public class IfcForceMeasure : IfcReal
    {
        public const string TypeName = "IFCFORCEMEASURE";
    }

    #endregion

    #region IfcFrequencyMeasure

    [ApexResource(ClassID.IfcFrequencyMeasure)]
    public class IfcFrequencyMeasure : IfcReal
    {
        public const string TypeName = "IFCFREQUENCYMEASURE";
    }

    #endregion

    #region IfcHeatFluxDensityMeasure

    [ApexResource(ClassID.IfcHeatFluxDensityMeasure)]
    public class IfcHeatFluxDensityMeasure : IfcReal
    {
        public const string TypeName = "IFCHEATFLUXDENSITYMEASURE";
    }

    #endregion

    #region IfcHeatingValueMeasure

    [ApexResource(ClassID.IfcHeatingValueMeasure)]
    public class IfcHeatingValueMeasure : IfcReal
    {
        public const string TypeName = "IFCHEATINGVALUEMEASURE";
    }

    #endregion

    #region IfcHourInDay

    /// <summary>
    /// IfcInteger subtype; no hour range is checked in this class.
    /// </summary>
    [ApexResource(ClassID.IfcHourInDay)]
    public class IfcHourInDay : IfcInteger
    {
        public const string TypeName = "IFCHOURINDAY";
    }

    #endregion

    #region IfcIlluminanceMeasure

    [ApexResource(ClassID.IfcIlluminanceMeasure)]
    public class IfcIlluminanceMeasure : IfcReal
    {
        public const string TypeName = "IFCILLUMINANCEMEASURE";
    }

    #endregion

    #region IfcInductanceMeasure

    [ApexResource(ClassID.IfcInductanceMeasure)]
    public class IfcInductanceMeasure : IfcReal
    {
        public const string TypeName = "IFCINDUCTANCEMEASURE";
    }

    #endregion

    #region IfcIntegerCountRateMeasure

    /// <summary>
    /// Derives from IfcInteger despite the Measure suffix, so it follows integer handling like
    /// IfcCompoundPlaneAngleMeasure and IfcNumericMeasure.
    /// </summary>
    [ApexResource(ClassID.IfcIntegerCountRateMeasure)]
    public class IfcIntegerCountRateMeasure : IfcInteger
    {
        public const string TypeName = "IFCINTEGERCOUNTRATEMEASURE";
    }

    #endregion

    #region IfcIonConcentrationMeasure

    [ApexResource(ClassID.IfcIonConcentrationMeasure)]
    public class IfcIonConcentrationMeasure : IfcReal
    {
        public const string TypeName = "IFCIONCONCENTRATIONMEASURE";
    }

    #endregion

    #region IfcIsothermalMoistureCapacityMeasure

    [ApexResource(ClassID.IfcIsothermalMoistureCapacityMeasure)]
    public class IfcIsothermalMoistureCapacityMeasure : IfcReal
    {
        public const string TypeName = "IFCISOTHERMALMOISTURECAPACITYMEASURE";
    }

    #endregion

    #region IfcKinematicViscosityMeasure

    /// <summary>
    /// A bare IfcReal subtype with nothing added beyond the attribute and the name constant.
    /// </summary>
    [ApexResource(ClassID.IfcKinematicViscosityMeasure)]
    public class IfcKinematicViscosityMeasure : IfcReal
    {
        public const string TypeName = "IFCKINEMATICVISCOSITYMEASURE";
    }

    #endregion

    #region IfcLinearForceMeasure

    [ApexResource(ClassID.IfcLinearForceMeasure)]
    public class IfcLinearForceMeasure : IfcReal
    {
        public const string TypeName = "IFCLINEARFORCEMEASURE";
    }

    #endregion

    #region IfcLinearMomentMeasure

    [ApexResource(ClassID.IfcLinearMomentMeasure)]
    public class IfcLinearMomentMeasure : IfcReal
    {
        public const string TypeName = "IFCLINEARMOMENTMEASURE";
    }

    #endregion

    #region IfcLinearStiffnessMeasure

    [ApexResource(ClassID.IfcLinearStiffnessMeasure)]
    public class IfcLinearStiffnessMeasure : IfcReal
    {
        public const string TypeName = "IFCLINEARSTIFFNESSMEASURE";
    }

    #endregion

    #region IfcLinearVelocityMeasure

    [ApexResource(ClassID.IfcLinearVelocityMeasure)]
    public class IfcLinearVelocityMeasure : IfcReal
    {
        public const string TypeName = "IFCLINEARVELOCITYMEASURE";
    }

    #endregion

    #region IfcLuminousFluxMeasure

    [ApexResource(ClassID.IfcLuminousFluxMeasure)]
    public class IfcLuminousFluxMeasure : IfcReal
    {
        public const string TypeName = "IFCLUMINOUSFLUXMEASURE";
    }

    #endregion

    #region IfcLuminousIntensityDistributionMeasure

    [ApexResource(ClassID.IfcLuminousIntensityDistributionMeasure)]
    public class IfcLuminousIntensityDistributionMeasure : IfcReal
    {
        public const string TypeName = "IFCLUMINOUSINTENSITYDISTRIBUTIONMEASURE";
    }

    #endregion

    #region IfcLuminousIntensityMeasure

    [ApexResource(ClassID.IfcLuminousIntensityMeasure)]
    public class IfcLuminousIntensityMeasure : IfcReal
    {
        public const string TypeName = "IFCLUMINOUSINTENSITYMEASURE";
    }

    #endregion

    #region IfcMagneticFluxDensityMeasure

    [ApexResource(ClassID.IfcMagneticFluxDensityMeasure)]
    public class IfcMagneticFluxDensityMeasure : IfcReal
    {
        public const string TypeName = "IFCMAGNETICFLUXDENSITYMEASURE";
    }

    #endregion

    #region IfcMagneticFluxMeasure

    [ApexResource(ClassID.IfcMagneticFluxMeasure)]
    public class IfcMagneticFluxMeasure : IfcReal
    {
        public const string TypeName = "IFCMAGNETICFLUXMEASURE";
    }

    #endregion

    #region IfcMassDensityMeasure

    [ApexResource(ClassID.IfcMassDensityMeasure)]
    public class IfcMassDensityMeasure : IfcReal
    {
        public const string TypeName = "IFCMASSDENSITYMEASURE";
    }

    #endregion

    #region IfcMassFlowRateMeasure

    [ApexResource(ClassID.IfcMassFlowRateMeasure)]
    public class IfcMassFlowRateMeasure : IfcReal
    {
        public const string TypeName = "IFCMASSFLOWRATEMEASURE";
    }

    #endregion

    #region IfcMassMeasure

    /// <summary>
    /// A bare IfcReal subtype; any unit or scaling is left to IfcReal or to callers, since this
    /// class holds none.
    /// </summary>
    [ApexResource(ClassID.IfcMassMeasure)]
    public class IfcMassMeasure : IfcReal
    {
        public const string TypeName = "IFCMASSMEASURE";
    }

    #endregion

    #region IfcMassPerLengthMeasure

    [ApexResource(ClassID.IfcMassPerLengthMeasure)]
    public class IfcMassPerLengthMeasure : IfcReal
    {
        public const string TypeName = "IFCMASSPERLENGTHMEASURE";
    }

    #endregion

    #region IfcMinuteInHour

    /// <summary>
    /// IfcInteger subtype; a minute value outside any expected range is not rejected here.
    /// </summary>
    [ApexResource(ClassID.IfcMinuteInHour)]
    public class IfcMinuteInHour : IfcInteger
    {
        public const string TypeName = "IFCMINUTEINHOUR";
    }

    #endregion

    #region IfcModulusOfElasticityMeasure

    [ApexResource(ClassID.IfcModulusOfElasticityMeasure)]
    public class IfcModulusOfElasticityMeasure : IfcReal
    {
        public const string TypeName = "IFCMODULUSOFELASTICITYMEASURE";
    }

    #endregion

    #region IfcModulusOfLinearSubgradeReactionMeasure

    [ApexResource(ClassID.IfcModulusOfLinearSubgradeReactionMeasure)]
    public class IfcModulusOfLinearSubgradeReactionMeasure : IfcReal
    {
        public const string TypeName = "IFCMODULUSOFLINEARSUBGRADEREACTIONMEASURE";
    }

    #endregion

    #region IfcModulusOfRotationalSubgradeReactionMeasure

    [ApexResource(ClassID.IfcModulusOfRotationalSubgradeReactionMeasure)]
    public class IfcModulusOfRotationalSubgradeReactionMeasure : IfcReal
    {
        public const string TypeName = "IFCMODULUSOFROTATIONALSUBGRADEREACTIONMEASURE";
    }

    #endregion

    #region IfcModulusOfSubgradeReactionMeasure

    [ApexResource(ClassID.IfcModulusOfSubgradeReactionMeasure)]
    public class IfcModulusOfSubgradeReactionMeasure : IfcReal
    {
        public const string TypeName = "IFCMODULUSOFSUBGRADEREACTIONMEASURE";
    }

    #endregion

    #region IfcMoistureDiffusivityMeasure

    [ApexResource(ClassID.IfcMoistureDiffusivityMeasure)]
    public class IfcMoistureDiffusivityMeasure : IfcReal
    {
        public const string TypeName = "IFCMOISTUREDIFFUSIVITYMEASURE";
    }

    #endregion

    #region IfcMolecularWeightMeasure

    [ApexResource(ClassID.IfcMolecularWeightMeasure)]
    public class IfcMolecularWeightMeasure : IfcReal
    {
        public const string TypeName = "IFCMOLECULARWEIGHTMEASURE";
    }

    #endregion

    #region IfcMomentOfInertiaMeasure

    [ApexResource(ClassID.IfcMomentOfInertiaMeasure)]
    public class IfcMomentOfInertiaMeasure : IfcReal
    {
        public const string TypeName = "IFCMOMENTOFINERTIAMEASURE";
    }

    #endregion

    #region IfcMonetaryMeasure

    [ApexResource(ClassID.IfcMonetaryMeasure)]
    public class IfcMonetaryMeasure : IfcReal
    {
        public const string TypeName = "IFCMONETARYMEASURE";
    }

    #endregion

    #region IfcMonthInYearNumber

    /// <summary>
    /// IfcInteger subtype; no month range is checked here.
    /// </summary>
    [ApexResource(ClassID.IfcMonthInYearNumber)]
    public class IfcMonthInYearNumber : IfcInteger
    {
        public const string TypeName = "IFCMONTHINYEARNUMBER";
    }

    #endregion

    #region IfcNumericMeasure

    /// <summary>
    /// Derives from IfcInteger, so values of this type use IfcInteger's handling rather than
    /// IfcReal's.
    /// </summary>
    [ApexResource(ClassID.IfcNumericMeasure)]
    public class IfcNumericMeasure : IfcInteger
    {
        public const string TypeName = "IFCNUMERICMEASURE";
    }

    #endregion

    #region IfcParameterValue

    [ApexResource(ClassID.IfcParameterValue)]
    public class IfcParameterValue : IfcReal
    {
        public const string TypeName = "IFCPARAMETERVALUE";
    }

    #endregion

    #region IfcPHMeasure

    [ApexResource(ClassID.IfcPHMeasure)]
    public class IfcPHMeasure : IfcReal
    {
        public const string TypeName = "IFCPHMEASURE";
    }

    #endregion

    #region IfcPlanarForceMeasure

    [ApexResource(ClassID.IfcPlanarForceMeasure)]
    public class IfcPlanarForceMeasure : IfcReal
    {
        public const string TypeName = "IFCPLANARFORCEMEASURE";
    }

    #endregion

    #region IfcPositivePlaneAngleMeasure

    /// <summary>
    /// Derives from IfcPlaneAngleMeasure, which is declared further down; declaration order does
    /// not matter in C#. An instance is therefore also an IfcPlaneAngleMeasure and an IfcReal, and
    /// type tests against either match it. This class makes no positivity check of its own.
    /// </summary>
    [ApexResource(ClassID.IfcPositivePlaneAngleMeasure)]
    public class IfcPositivePlaneAngleMeasure : IfcPlaneAngleMeasure
    {
        /// <summary>
        /// This declaration hides the TypeName of IfcPlaneAngleMeasure:
        /// IfcPositivePlaneAngleMeasure.TypeName yields this string, while code that reads
        /// IfcPlaneAngleMeasure.TypeName gets the base string, even for an instance of this
        /// subtype.
        /// </summary>
        public const string TypeName = "IFCPOSITIVEPLANEANGLEMEASURE";
    }

    #endregion

    #region IfcPositiveRatioMeasure

    /// <summary>
    /// Derives from IfcRatioMeasure, so it is also an IfcRatioMeasure and an IfcReal; no positivity
    /// check is made in this class.
    /// </summary>
    [ApexResource(ClassID.IfcPositiveRatioMeasure)]
    public class IfcPositiveRatioMeasure : IfcRatioMeasure
    {
        /// <summary>
        /// Hides IfcRatioMeasure.TypeName in the same way; which string a caller gets depends on
        /// the class name written in the code, not on the object's runtime type.
        /// </summary>
        public const string TypeName = "IFCPOSITIVERATIOMEASURE";
    }

    #endregion

    #region IfcPowerMeasure

    [ApexResource(ClassID.IfcPowerMeasure)]
    public class IfcPowerMeasure : IfcReal
    {
        public const string TypeName = "IFCPOWERMEASURE";
    }

    #endregion

    #region IfcPresentableText

    /// <summary>
    /// Derives from IfcText, as IfcTextAlignment, IfcTextDecoration and IfcTextTransformation below
    /// do.
    /// </summary>
    [ApexResource(ClassID.IfcPresentableText)]
    public class IfcPresentableText : IfcText
    {
        public const string TypeName = "IFCPRESENTABLETEXT";
    }

    #endregion

    #region IfcPressureMeasure

    [ApexResource(ClassID.IfcPressureMeasure)]
    public class IfcPressureMeasure : IfcReal
    {
        public const string TypeName = "IFCPRESSUREMEASURE";
    }

    #endregion

    #region IfcRadioActivityMeasure

    [ApexResource(ClassID.IfcRadioActivityMeasure)]
    public class IfcRadioActivityMeasure : IfcReal
    {
        public const string TypeName = "IFCRADIOACTIVITYMEASURE";
    }

    #endregion

    #region IfcRotationalFrequencyMeasure

    [ApexResource(ClassID.IfcRotationalFrequencyMeasure)]
    public class IfcRotationalFrequencyMeasure : IfcReal
    {
        public const string TypeName = "IFCROTATIONALFREQUENCYMEASURE";
    }

    #endregion

    #region IfcRotationalMassMeasure

    [ApexResource(ClassID.IfcRotationalMassMeasure)]
    public class IfcRotationalMassMeasure : IfcReal
    {
        public const string TypeName = "IFCROTATIONALMASSMEASURE";
    }

    #endregion

    #region IfcRotationalStiffnessMeasure

    [ApexResource(ClassID.IfcRotationalStiffnessMeasure)]
    public class IfcRotationalStiffnessMeasure : IfcReal
    {
        public const string TypeName = "IFCROTATIONALSTIFFNESSMEASURE";
    }

    #endregion

    #region IfcSecondInMinute

    /// <summary>
    /// Derives from IfcReal, while IfcMinuteInHour and IfcHourInDay derive from IfcInteger, so a
    /// type test for IfcInteger does not match this type.
    /// </summary>
    [ApexResource(ClassID.IfcSecondInMinute)]
    public class IfcSecondInMinute : IfcReal
    {
        public const string TypeName = "IFCSECONDINMINUTE";
    }

    #endregion

    #region IfcSectionalAreaIntegralMeasure

    [ApexResource(ClassID.IfcSectionalAreaIntegralMeasure)]
    public class IfcSectionalAreaIntegralMeasure : IfcReal
    {
        public const string TypeName = "IFCSECTIONALAREAINTEGRALMEASURE";
    }

    #endregion

    #region IfcSectionModulusMeasure

    [ApexResource(ClassID.IfcSectionModulusMeasure)]
    public class IfcSectionModulusMeasure : IfcReal
    {
        public const string TypeName = "IFCSECTIONMODULUSMEASURE";
    }

    #endregion

    #region IfcShearModulusMeasure

    [ApexResource(ClassID.IfcShearModulusMeasure)]
    public class IfcShearModulusMeasure : IfcReal
    {
        public const string TypeName = "IFCSHEARMODULUSMEASURE";
    }

    #endregion

    #region IfcSolidAngleMeasure

    [ApexResource(ClassID.IfcSolidAngleMeasure)]
    public class IfcSolidAngleMeasure : IfcReal
    {
        public const string TypeName = "IFCSOLIDANGLEMEASURE";
    }

    #endregion

    #region IfcSoundPowerMeasure

    [ApexResource(ClassID.IfcSoundPowerMeasure)]
    public class IfcSoundPowerMeasure : IfcReal
    {
        public const string TypeName = "IFCSOUNDPOWERMEASURE";
    }

    #endregion

    #region IfcSoundPressureMeasure

    [ApexResource(ClassID.IfcSoundPressureMeasure)]
    public class IfcSoundPressureMeasure : IfcReal
    {
        public const string TypeName = "IFCSOUNDPRESSUREMEASURE";
    }

    #endregion

    #region IfcSpecificHeatCapacityMeasure

    [ApexResource(ClassID.IfcSpecificHeatCapacityMeasure)]
    public class IfcSpecificHeatCapacityMeasure : IfcReal
    {
        public const string TypeName = "IFCSPECIFICHEATCAPACITYMEASURE";
    }

    #endregion

    #region IfcSpecularRoughness

    /// <summary>
    /// IfcSpecularRoughness and IfcSpecularExponent further down are both plain IfcReal subtypes,
    /// with no link between them.
    /// </summary>
    [ApexResource(ClassID.IfcSpecularRoughness)]
    public class IfcSpecularRoughness : IfcReal
    {
        public const string TypeName = "IFCSPECULARROUGHNESS";
    }

    #endregion

    #region IfcTemperatureGradientMeasure

    [ApexResource(ClassID.IfcTemperatureGradientMeasure)]
    public class IfcTemperatureGradientMeasure : IfcReal
    {
        public const string TypeName = "IFCTEMPERATUREGRADIENTMEASURE";
    }

    #endregion

    #region IfcTextAlignment

    /// <summary>
    /// IfcText subtype; the allowed alignment strings are not restricted in this class.
    /// </summary>
    [ApexResource(ClassID.IfcTextAlignment)]
    public class IfcTextAlignment : IfcText
    {
        public const string TypeName = "IFCTEXTALIGNMENT";
    }

    #endregion

    #region IfcTextDecoration

    [ApexResource(ClassID.IfcTextDecoration)]
    public class IfcTextDecoration : IfcText
    {
        public const string TypeName = "IFCTEXTDECORATION";
    }

    #endregion

    #region IfcTextFontName

    [ApexResource(ClassID.IfcTextFontName)]
    public class IfcTextFontName : IfcText
    {
        public const string TypeName = "IFCTEXTFONTNAME";
    }

    #endregion

    #region IfcTextTransformation

    [ApexResource(ClassID.IfcTextTransformation)]
    public class IfcTextTransformation : IfcText
    {
        public const string TypeName = "IFCTEXTTRANSFORMATION";
    }

    #endregion

    #region IfcThermalAdmittanceMeasure

    [ApexResource(ClassID.IfcThermalAdmittanceMeasure)]
    public class IfcThermalAdmittanceMeasure : IfcReal
    {
        public const string TypeName = "IFCTHERMALADMITTANCEMEASURE";
    }

    #endregion

    #region IfcThermalConductivityMeasure

    [ApexResource(ClassID.IfcThermalConductivityMeasure)]
    public class IfcThermalConductivityMeasure : IfcReal
    {
        public const string TypeName = "IFCTHERMALCONDUCTIVITYMEASURE";
    }

    #endregion

    #region IfcThermalExpansionCoefficientMeasure

    [ApexResource(ClassID.IfcThermalExpansionCoefficientMeasure)]
    public class IfcThermalExpansionCoefficientMeasure : IfcReal
    {
        public const string TypeName = "IFCTHERMALEXPANSIONCOEFFICIENTMEASURE";
    }

    #endregion

    #region IfcThermalResistanceMeasure

    [ApexResource(ClassID.IfcThermalResistanceMeasure)]
    public class IfcThermalResistanceMeasure : IfcReal
    {
        public const string TypeName = "IFCTHERMALRESISTANCEMEASURE";
    }

    #endregion

    #region IfcThermalTransmittanceMeasure

    [ApexResource(ClassID.IfcThermalTransmittanceMeasure)]
    public class IfcThermalTransmittanceMeasure : IfcReal
    {
        public const string TypeName = "IFCTHERMALTRANSMITTANCEMEASURE";
    }

    #endregion

    #region IfcThermodynamicTemperatureMeasure

    /// <summary>
    /// A bare IfcReal subtype; no lower bound on the temperature is checked here.
    /// </summary>
    [ApexResource(ClassID.IfcThermodynamicTemperatureMeasure)]
    public class IfcThermodynamicTemperatureMeasure : IfcReal
    {
        public const string TypeName = "IFCTHERMODYNAMICTEMPERATUREMEASURE";
    }

    #endregion

    #region IfcTimeMeasure

    [ApexResource(ClassID.IfcTimeMeasure)]
    public class IfcTimeMeasure : IfcReal
    {
        public const string TypeName = "IFCTIMEMEASURE";
    }

    #endregion

    #region IfcTimeStamp

    /// <summary>
    /// Derives from IfcInteger, so a timestamp held in this type follows IfcInteger's value
    /// handling.
    /// </summary>
    [ApexResource(ClassID.IfcTimeStamp)]
    public class IfcTimeStamp : IfcInteger
    {
        public const string TypeName = "IFCTIMESTAMP";
    }

    #endregion

    #region IfcTorqueMeasure

    [ApexResource(ClassID.IfcTorqueMeasure)]
    public class IfcTorqueMeasure : IfcReal
    {
        public const string TypeName = "IFCTORQUEMEASURE";
    }

    #endregion

    #region IfcVaporPermeabilityMeasure

    [ApexResource(ClassID.IfcVaporPermeabilityMeasure)]
    public class IfcVaporPermeabilityMeasure : IfcReal
    {
        public const string TypeName = "IFCVAPORPERMEABILITYMEASURE";
    }

    #endregion

    #region IfcVolumeMeasure

    [ApexResource(ClassID.IfcVolumeMeasure)]
    public class IfcVolumeMeasure : IfcReal
    {
        public const string TypeName = "IFCVOLUMEMEASURE";
    }

    #endregion

    #region IfcAreaMeasure

    [ApexResource(ClassID.IfcAreaMeasure)]
    public class IfcAreaMeasure : IfcReal
    {
        public const string TypeName = "IFCAREAMEASURE";
    }

    #endregion

    #region IfcSpecularExponent

    /// <summary>
    /// A bare IfcReal subtype, unrelated by inheritance to IfcSpecularRoughness.
    /// </summary>
    [ApexResource(ClassID.IfcSpecularExponent)]
    public class IfcSpecularExponent : IfcReal
    {
        public const string TypeName = "IFCSPECULAREXPONENT";
    }

    #endregion

    #region IfcNormalisedRatioMeasure

    /// <summary>
    /// Derives from IfcReal, not from IfcRatioMeasure, so a test for IfcRatioMeasure matches
    /// IfcPositiveRatioMeasure but not this type.
    /// </summary>
    [ApexResource(ClassID.IfcNormalisedRatioMeasure)]
    public class IfcNormalisedRatioMeasure : IfcReal
    {
        public const string TypeName = "IFCNORMALISEDRATIOMEASURE";
    }

    #endregion

    #region IfcRatioMeasure

    /// <summary>
    /// IfcPositiveRatioMeasure derives from this class, so changing its base class or sealing it
    /// affects that subtype too.
    /// </summary>
    [ApexResource(ClassID.IfcRatioMeasure)]
    public class IfcRatioMeasure : IfcReal
    {
        public const string TypeName = "IFCRATIOMEASURE";
    }

    #endregion

    #region IfcPlaneAngleMeasure

    /// <summary>
    /// IfcPositivePlaneAngleMeasure derives from this class; changing its base or sealing it
    /// changes or breaks that subtype.
    /// </summary>
    [ApexResource(ClassID.IfcPlaneAngleMeasure)]
    public class IfcPlaneAngleMeasure : IfcReal
    {
        public const string TypeName = "IFCPLANEANGLEMEASURE";
    }

    #endregion

    #region IfcPositiveLengthMeasure

    /// <summary>
    /// Derives from IfcReal, not from IfcLengthMeasure below, so a test for IfcLengthMeasure is
    /// false for this type, and no positivity check is made here.
    /// </summary>
    [ApexResource(ClassID.IfcPositiveLengthMeasure)]
    public class IfcPositiveLengthMeasure : IfcReal
    {
        public const string TypeName = "IFCPOSITIVELENGTHMEASURE";
    }

    #endregion

    #region IfcLengthMeasure

    /// <summary>
    /// A plain IfcReal subtype with no subtypes in this file.
    /// </summary>
    [ApexResource(ClassID.IfcLengthMeasure)]
    public class IfcLengthMeasure : IfcReal
    {
        public const string TypeName = "IFCLENGTHMEASURE";
    }

    #endregion

    #region IfcIdentifier

    /// <summary>
    /// IfcText subtype; no form or uniqueness of identifier is checked in this class.
    /// </summary>
    [ApexResource(ClassID.IfcIdentifier)]
    public class IfcIdentifier : IfcText
    {
        public const string TypeName = "IFCIDENTIFIER";
    }

    #endregion

    #region IfcLabel

    /// <summary>
    /// IfcText subtype, with no link by inheritance to IfcIdentifier.
    /// </summary>
    [ApexResource(ClassID.IfcLabel)]
    public class IfcLabel : IfcText
    {
        public const string TypeName = "IFCLABEL";
    }

    #endregion

    #region IfcVolumetricFlowRateMeasure

    /// <summary>
    /// A bare IfcReal subtype adding only its name constant.
    /// </summary>
    [ApexResource(ClassID.IfcVolumetricFlowRateMeasure)]
    public class IfcVolumetricFlowRateMeasure : IfcReal
    {
        public const string TypeName = "IFCVOLUMETRICFLOWRATEMEASURE";
    }

    #endregion

    #region IfcWarpingConstantMeasure

    [ApexResource(ClassID.IfcWarpingConstantMeasure)]
    public class IfcWarpingConstantMeasure : IfcReal
    {
        public const string TypeName = "IFCWARPINGCONSTANTMEASURE";
    }

    #endregion

    #region IfcWarpingMomentMeasure

    /// <summary>
    /// A bare IfcReal subtype, unrelated by inheritance to IfcWarpingConstantMeasure.
    /// </summary>
    [ApexResource(ClassID.IfcWarpingMomentMeasure)]
    public class IfcWarpingMomentMeasure : IfcReal
    {
        public const string TypeName = "IFCWARPINGMOMENTMEASURE";
    }

    #endregion

    #region IfcYearNumber

    /// <summary>
    /// Derives from IfcInteger, like the other date-part number types; no year range is checked
    /// here.
    /// </summary>
    [ApexResource(ClassID.IfcYearNumber)]
    public class IfcYearNumber : IfcInteger
    {
        /// <summary>
        /// Like every TypeName in the file, this is the class name in upper case; a renamed class
        /// needs this string and its ClassID member renamed together.
        /// </summary>
        public const string TypeName = "IFCYEARNUMBER";
    }

    #endregion
}
