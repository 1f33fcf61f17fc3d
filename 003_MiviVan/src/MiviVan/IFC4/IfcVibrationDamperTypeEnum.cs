namespace MiviVan.IFC4 // IfcVibrationDamperTypeEnum
{

    /// <summary>
    /// Member order fixes each value's number, which GetEnum returns, so new members go at the end.
    /// </summary>
    public enum IfcVibrationDamperTypeEnum
    {
        AXIAL_YIELD,
        BENDING_YIELD,
        FRICTION,
        RUBBER,
        SHEAR_YIELD,
        VISCOUS,
        USERDEFINED,
        NOTDEFINED,
    }
}
