namespace ConnectedClientLib
{
    /// <summary>
    /// Client of the licence server's administration service for the given settings; nothing calls a member of it.
    /// </summary>
    public class EmsClient
    {
        public EmsClient(EmsSettings settings)
        {
        }
    }
}
