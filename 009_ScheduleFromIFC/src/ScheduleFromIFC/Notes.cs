/*
 * Declares an empty Notes class that holds no members or behaviour.
 */
namespace ScheduleFromIFC
{
    class Notes
    {
    }
}
