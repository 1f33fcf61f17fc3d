namespace Apex
{
    /// <summary>
    /// Circle fill modes; Hollow is the default zero value, followed by Solid and SolidLate.
    /// </summary>
    public enum CircleType
    {
        Hollow,
        Solid,
        SolidLate,
    }
}
