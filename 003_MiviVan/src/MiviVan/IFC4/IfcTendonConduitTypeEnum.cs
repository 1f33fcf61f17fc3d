namespace MiviVan.IFC4 // IfcTendonConduitTypeEnum
{

    /// <summary>
    /// Member order fixes each value's number, which GetEnum returns, so new members go at the end.
    /// </summary>
    public enum IfcTendonConduitTypeEnum
    {
        COUPLER,
        DIABOLO,
        DUCT,
        GROUTING_DUCT,
        TRUMPET,
        USERDEFINED,
        NOTDEFINED,
    }
}
