namespace ConnectedClientLib
{
    /// <summary>
    /// Client of the licence server's administration service for the given settings.
    /// </summary>
    public class EmsClient
    {
        public EmsSettings Settings { get; }

        public EmsClient(EmsSettings settings)
        {
            Settings = settings;
        }
    }
}
