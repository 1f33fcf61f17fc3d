/*
 * Entitlement lifecycle states; FailOverEntitlement.IsEnabled treats only ENABLE as active.
 */
namespace ConnectedClientLib
{
    public enum EntitlementState
    {
        DRAFT,
        ENABLE,
        DISABLE,
        CLOSED
    }
}
