/*
 * Deployment kinds, with Unknown as 0 so an unset value defaults to it.
 */
namespace ConnectedClientLib
{
    public enum EmsDeploymentType
    {
        Unknown = 0,
        CloudServedLease = 1,
        OnPremiseServed = 2,
        CloudServedConnected = 3
    }
}
