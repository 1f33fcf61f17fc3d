/*
 * Eight recurrence patterns numbered 0 to 7, with no USERDEFINED or NOTDEFINED member, so the
 * default value 0 is DAILY.
 */
namespace MiviVan.IFC4 // IfcRecurrenceTypeEnum
{

    public enum IfcRecurrenceTypeEnum
    {
        DAILY,
        WEEKLY,
        MONTHLY_BY_DAY_OF_MONTH,
        MONTHLY_BY_POSITION,
        BY_DAY_COUNT,
        BY_WEEKDAY_COUNT,
        YEARLY_BY_DAY_OF_MONTH,
        YEARLY_BY_POSITION,
    }
}
