/*
 * Tags where a FailOverFeature's licence was collected; Garbelio, numbered 1, is its only member.
 */
namespace ConnectedClientLib
{
    public enum CollectedLicenseFrom
    {
        Garbelio = 1,
    }
}
